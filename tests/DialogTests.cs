/*
 * Drives the program's option dialogs, variable selection forms, Extract's group splitting and the
 * header-name box on the UI thread through ProgramTests.Ui, and checks what each one writes. Each
 * option dialog gets a table of its own, built by reflection. Every nested control is then given a
 * valid value chosen by control type and name prefix, and the dialog is closed with Cancel or OK.
 * The keys whose values then differ from a second default table show what the dialog wrote. The
 * selection forms and Extract run against small in-memory caches and data access layers with fixed
 * columns, so indices and values can be checked exactly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CyriRel.Tests
{
    public class DialogTests
    {
        // A table of the defaults of its own, so the shared instance is left alone.
        static VarValTable FreshTable()
        {
            // The true argument lets Activator use a non-public constructor, and each call builds
            // a separate table that holds only defaults.
            return (VarValTable)Activator.CreateInstance(typeof(VarValTable), true);
        }

        /// <summary>
        /// Walks the control tree depth first, yielding each control before its children, so text
        /// boxes and radio buttons nested in group boxes are reached too.
        /// </summary>
        static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in All(c))
                    yield return d;
            }
        }

        /// <summary>
        /// Searches every nested control by name and clicks the first match; a form without that
        /// button fails here with an index error.
        /// </summary>
        static void Click(Form form, string button)
        {
            ((Button)form.Controls.Find(button, true)[0]).PerformClick();
        }

        /// <summary>
        /// Compares the table key by key with a fresh default table using object.Equals and returns
        /// the names of the keys that differ. The names are sorted to match the space-separated
        /// lists in the test data. Only keys the default table holds are compared.
        /// </summary>
        static string[] Changed(VarValTable table)
        {
            VarValTable defaults = FreshTable();
            return defaults.Keys.Cast<object>().Where(k => !Equals(defaults[k], table[k]))
                .Select(k => k.ToString()).OrderBy(k => k).ToArray();
        }

        // Gives every control of the dialog a new valid value: each text box a number or label by
        // its key's type, each line switched on, each radio group another choice.
        static Form OpenAndEdit(Type dialog, VarValTable table, GUITYPE guiType)
        {
            // Uses the dialog's (VarValTable, GUITYPE) constructor and shows the dialog before any
            // control is edited.
            Form form = (Form)Activator.CreateInstance(dialog, table, guiType);
            form.Show();
            // The walk is copied to a list first, so it covers a fixed set of controls even if an
            // edit's handlers change the tree.
            foreach (Control c in All(form).ToList())
            {
                // A text box's name prefix picks the value: i_ names get the whole number 500, t_
                // names the label Background, and all others 0.75. Each check box is switched on,
                // and in each group box the first unchecked radio button is chosen. A group box
                // with no unchecked radio button makes First throw.
                if (c is TextBox)
                    c.Text = c.Name.StartsWith("i_") ? "500" : c.Name.StartsWith("t_") ? "Background" : "0.75";
                else if (c is CheckBox)
                    ((CheckBox)c).Checked = true;
                else if (c is GroupBox)
                    c.Controls.OfType<RadioButton>().First(r => !r.Checked).Checked = true;
            }
            return form;
        }

        /// <summary>
        /// Each row gives a dialog, the analysis type it is opened for, and the exact keys OK must
        /// write, sorted and space-separated. The same dialog can write different keys by type:
        /// ConfLevel_SubDiffForm writes three keys for HT_TS_WND_Gehan but only the confidence key
        /// for HT_TS_WND_Slippage.
        /// </summary>
        [Theory]
        [InlineData(typeof(ConfLevel_ADForm), GUITYPE.GOF_WND_LROS_Gamma, "b_GOF_WND_LROS_GAMMA_AD_TEST b_GOF_WND_LROS_GAMMA_BW_FLAG b_GOF_WND_LROS_GAMMA_GRP_FLAG b_GOF_WND_LROS_GAMMA_REGRESS_LINE d_GOF_WND_LROS_GAMMA_CC")]
        [InlineData(typeof(GOF_ConfLevelForm), GUITYPE.GOF_STATS_WND, "d_GOF_STATS_WND_CC")]
        [InlineData(typeof(ConfLevelForm), GUITYPE.UCL_FULL_Normal, "d_UCL_FULL_NORMAL_CC")]
        [InlineData(typeof(ConfLevel_NBootForm), GUITYPE.UCL_WND_NonParametric, "d_UCL_WND_NP_CC i_UCL_WND_NP_NBOOT")]
        [InlineData(typeof(ConfLevel_Cover_KForm), GUITYPE.BS_WND_Gamma, "d_BS_WND_GAMMA_CC d_BS_WND_GAMMA_COVERAGE i_BS_WND_GAMMA_K")]
        [InlineData(typeof(ConfLevel_Cover_K_NbootForm), GUITYPE.BS_FULL_All, "d_BS_FULL_ALL_CC d_BS_FULL_ALL_COVERAGE i_BS_FULL_ALL_K i_BS_FULL_ALL_NBOOT")]
        [InlineData(typeof(ConfLevel_Cover_NbootForm), GUITYPE.BS_FULL_NonParametric, "d_BS_FULL_NP_CC d_BS_FULL_NP_COVERAGE i_BS_FULL_NP_NBOOT")]
        [InlineData(typeof(ConfLevel_Action_Proportion_Form), GUITYPE.HT_SS_WND_Proportion, "d_HT_SS_WND_PROP_CC d_HT_SS_WND_PROP_COMPLIMIT d_HT_SS_WND_PROP_PROPORTION i_HT_SS_WND_PROP_FORM_CODE")]
        [InlineData(typeof(ConfLevel_Action_SubDiff_Form), GUITYPE.HT_SS_FULL_Sign, "d_HT_SS_FULL_SIGN_CC d_HT_SS_FULL_SIGN_COMPLIMIT d_HT_SS_FULL_SIGN_SUBDIFF i_HT_SS_FULL_SIGN_FORM_CODE")]
        [InlineData(typeof(ConfLevel_SubDiff_CompLimit_WSR_Form), GUITYPE.HT_SS_WND_WSR, "d_HT_SS_WND_WSR_CC d_HT_SS_WND_WSR_COMPLIMIT d_HT_SS_WND_WSR_SUBDIFF i_HT_SS_WND_WSR_FORM_CODE")]
        [InlineData(typeof(ConfLevel_Percentile_SubDiff_CompLimit_Form), GUITYPE.HT_SS_FULL_Percentile, "d_HT_SS_FULL_PERC_CC d_HT_SS_FULL_PERC_COMPLIMIT d_HT_SS_FULL_PERC_PERCENTILE d_HT_SS_FULL_PERC_SUBDIFF i_HT_SS_FULL_PERC_FORM_CODE")]
        [InlineData(typeof(ConfLevel_SubDiffForm), GUITYPE.HT_TS_WND_Gehan, "d_HT_TS_WND_Gehan_CC d_HT_TS_WND_Gehan_SUBDIFF i_HT_TS_WND_Gehan_FORM_CODE")]
        [InlineData(typeof(ConfLevel_SubDiffForm), GUITYPE.HT_TS_WND_Slippage, "d_HT_TS_WND_SLIPPAGE_CC")]
        [InlineData(typeof(ConfLevel_Epsilon_BetaForm), GUITYPE.HT_TS_FULL_Slippage, "d_HT_TS_FULL_SLIPPAGE_BETA d_HT_TS_FULL_SLIPPAGE_CC d_HT_TS_FULL_SLIPPAGE_EPS")]
        [InlineData(typeof(ConfLevel_Quantile_Form), GUITYPE.HT_TS_FULL_Quantile, "d_HT_TS_FULL_QUANTILE_CC d_HT_TS_FULL_QUANTILE_SUBDIFF i_HT_TS_FULL_QUANTILE_FORM_CODE")]
        [InlineData(typeof(BoxPlot_AddLineForm), GUITYPE.G_BOX_PLOT_WND, "b_GF_BOXPLOT_WND_BW_FLAG b_GF_BOXPLOT_WND_CheckBox1 b_GF_BOXPLOT_WND_CheckBox2 b_GF_BOXPLOT_WND_CheckBox3 b_GF_BOXPLOT_WND_CheckBox4 b_GF_BOXPLOT_WND_GRP_FLAG d_GF_BOXPLOT_WND_Value1 d_GF_BOXPLOT_WND_Value2 d_GF_BOXPLOT_WND_Value3 d_GF_BOXPLOT_WND_Value4 t_GF_BOXPLOT_WND_Label1 t_GF_BOXPLOT_WND_Label2 t_GF_BOXPLOT_WND_Label3 t_GF_BOXPLOT_WND_Label4")]
        [InlineData(typeof(GroupForm), GUITYPE.HISTOGRAM, "b_HISTO_BW_FLAG b_HISTO_GRP_FLAG")]
        [InlineData(typeof(SlopeLineForm), GUITYPE.MQQ_FULL, "b_MQQ_FULL_BW_FLAG b_MQQ_FULL_SLOPELINE")]
        [InlineData(typeof(DL2_SlopelineForm), GUITYPE.MQQ_WND, "b_MQQ_WND_BW_FLAG b_MQQ_WND_SLOPELINE i_MQQ_WND_ND_CODE")]
        public void Ok_writes_exactly_the_keys_of_its_jobs_and_Cancel_writes_none(Type dialog, GUITYPE guiType, string keys)
        {
            ProgramTests.Ui(() =>
            {
                VarValTable table = FreshTable();
                using (Form form = OpenAndEdit(dialog, table, guiType))
                {
                    // Cancel runs first, on the same table the OK pass reuses, so the OK pass
                    // starts from defaults only if Cancel wrote nothing.
                    Click(form, "btnCancel");
                    Assert.Empty(Changed(table));
                }
                using (Form form = OpenAndEdit(dialog, table, guiType))
                {
                    Click(form, "btnOK");
                    // After a valid OK the dialog is hidden, whereas the next test expects it to
                    // stay visible on bad input.
                    Assert.False(form.Visible);
                    // Both lists are in the same sorted order, so element-wise equality fails on a
                    // missing key as well as on any extra one.
                    Assert.Equal(keys.Split(' '), Changed(table));
                }
            });
        }

        /// <summary>
        /// Each row leaves every other control valid and puts one bad value into a single field.
        /// The values expected to be refused are a confidence coefficient of 1.00 or 0.5, 99
        /// bootstraps, a negative difference, a proportion of 1.5, a k of 2.5 and a blank label.
        /// </summary>
        [Theory]
        [InlineData(typeof(ConfLevel_NBootForm), GUITYPE.UCL_FULL_Gamma, "d_UCL_FULL_GAMMA_CC", "1.00")]
        [InlineData(typeof(ConfLevel_NBootForm), GUITYPE.UCL_FULL_Gamma, "d_UCL_FULL_GAMMA_CC", "0.5")]
        [InlineData(typeof(ConfLevel_NBootForm), GUITYPE.UCL_FULL_Gamma, "i_UCL_FULL_GAMMA_NBOOT", "99")]
        [InlineData(typeof(ConfLevel_Action_SubDiff_Form), GUITYPE.HT_SS_WND_Sign, "d_HT_SS_WND_SIGN_SUBDIFF", "-0.1")]
        [InlineData(typeof(ConfLevel_Action_Proportion_Form), GUITYPE.HT_SS_FULL_Proportion, "d_HT_SS_FULL_PROP_PROPORTION", "1.5")]
        [InlineData(typeof(ConfLevel_Cover_KForm), GUITYPE.BS_FULL_Normal, "i_BS_FULL_NORMAL_K", "2.5")]
        [InlineData(typeof(BoxPlot_AddLineForm), GUITYPE.G_BOX_PLOT_FULL, "t_GF_BOXPLOT_FULL_Label2", " ")]
        public void A_value_out_of_range_keeps_the_dialog_open_and_writes_nothing(Type dialog, GUITYPE guiType, string key, string text)
        {
            ProgramTests.Ui(() =>
            {
                VarValTable table = FreshTable();
                using (Form form = OpenAndEdit(dialog, table, guiType))
                {
                    // The controls are named after the keys they write, which lets Find look a
                    // field up by its key.
                    form.Controls.Find(key, true)[0].Text = text;
                    Click(form, "btnOK");
                    Assert.True(form.Visible);
                    // Nothing may be written although every other field is valid, so the dialog
                    // must check all fields before storing any.
                    Assert.Empty(Changed(table));
                }
            });
        }

        // Mono widens the rows 1.28 times (to the dialog's font) before OnLoad sizes the dialog:
        // the group boxes (16 + 304) end at 410 and each line's value box (232 + 80) at 399,
        // past the 336 the dialog had.
        [Fact]
        public void The_box_plot_options_dialog_holds_all_its_controls()
        {
            ProgramTests.Ui(() =>
            {
                using (Form form = new BoxPlot_AddLineForm(FreshTable(), GUITYPE.G_BOX_PLOT_FULL))
                {
                    form.Show();
                    // Only the dialog's direct children are checked; controls nested inside them
                    // are not.
                    foreach (Control c in form.Controls)
                        Assert.True(form.ClientRectangle.Contains(c.Bounds), c.Name + " " + c.Bounds + " outside " + form.ClientSize);
                }
            });
        }

        /// <summary>
        /// A fixed data cache of three variables at columns 0, 1 and 2. Each of its variable lists
        /// returns the same three variables, so Well can be chosen as a group.
        /// </summary>
        class Cache : IDataCache
        {
            public Variable[] vars = {
                new Variable("As", 0, 5), new Variable("Cu", 1, 5), new Variable("Well", 2, 5) };
            public void Refresh() { }
            public string[] GetFullNameArray() { return null; }
            public int[] GetFullColIndicesArray() { return null; }
            public Variable[] GetVariableArrayForListView() { return vars; }
            public Variable[] GetPossibleGroupVariableArray() { return vars; }
            public Variable[] GetVariablesWithMatchingDetects() { return vars; }
            public string[] GetGroupVariableItemsFromAColumn(int col) { return null; }
            /// <summary>
            /// Each detect column is its data column plus 10, so detect indices can be told from
            /// data indices: Cu at column 1 has its detects at 11.
            /// </summary>
            public int[] GetMatchingDetectColumnIndices(int[] cols) { return cols.Select(c => c + 10).ToArray(); }
        }

        /// <summary>
        /// List items are selected by exact text, while the group combo item is matched by its
        /// starting text. A group name with no matching item makes First throw.
        /// </summary>
        static ISelectedData Select(SingleVariableSelectionForm form, string[] names, string group)
        {
            form.LoadData(new Cache());
            form.Show();
            ListView list = (ListView)form.Controls.Find("leftListView", true)[0];
            foreach (ListViewItem item in list.Items)
                item.Selected = names.Contains(item.Text);
            ComboBox groups = (ComboBox)form.Controls.Find("comboBoxSelectedGroupVariable", true)[0];
            groups.SelectedItem = groups.Items.Cast<object>().First(o => o.ToString().StartsWith(group));
            Click(form, "btnOK");
            return form.GetSelectedData();
        }

        [Fact]
        public void The_selection_forms_return_the_chosen_columns_their_detects_and_the_group()
        {
            ProgramTests.Ui(() =>
            {
                // Choosing Cu alone gives data column 1, detect column 11 by the cache's plus-10
                // rule, and -1 as the group column for no group.
                ISelectedData single = Select(new SingleVariableSelectionForm("p", "Select Variable", GUITYPE.HT_SS_WND_Sign, true), new[] { "Cu" }, "<No Group>");
                Assert.Equal(new[] { 1 }, single.GetXSelectedColIndices());
                Assert.Equal(new[] { 11 }, single.GetDetectColIndices());
                Assert.Equal(-1, single.GetGroupColVar());

                ISelectedData anova = Select(new GroupRequiredVariableSelectionForm("p", GUITYPE.ANOVA_CLASSICAL), new[] { "As", "Cu" }, "Well");
                // The columns are sorted before comparing, so only which columns came back is
                // checked, not their order.
                Assert.Equal(new[] { 0, 1 }, anova.GetXSelectedColIndices().OrderBy(c => c));
                Assert.Equal(2, anova.GetGroupColVar());
            });
        }

        /// <summary>
        /// A data access layer whose column 0 holds 1 to 5 and any other column 10 to 40, with a
        /// group column that reads a, b, a, b, a. The members that throw NotSupportedException fail
        /// the test if Extract calls them.
        /// </summary>
        class Dal : BlockA.IDataAccessLayer
        {
            public string[] group = { "a", "b", "a", "b", "a" };
            public void GetDataColumn(int column, out double[] data, out string name)
            {
                data = column == 0 ? new double[] { 1, 2, 3, 4, 5 } : new double[] { 10, 20, 30, 40 };
                name = column == 0 ? "Time" : "Value";
            }
            public void GetGroupColumn(int column, out string[] groupArray, out string name) { groupArray = group; name = "Well"; }
            public string[] GrpItms(int grpCol, out int[][] rArray, bool doRefresh) { rArray = null; return new[] { "a", "b" }; }
            public int[] NEColIndices(bool doRefresh) { throw new NotSupportedException(); }
            public string[] CNames(int[] cArray, bool doRefresh) { throw new NotSupportedException(); }
            public int[] CArray(int[] cArray, bool doRefresh) { throw new NotSupportedException(); }
            public void GetData(int[] c, int g, out object[] d, out string[] m, out string[] s, bool r) { throw new NotSupportedException(); }
            public void GetData(int[] c, int[] dd, int g, out object[] d, out object[] e, out string[] m, out string[] s, bool r) { throw new NotSupportedException(); }
            public void GetData(int col, int detCol, int grpCol, string i1, string i2, out string n, out double[] d1, out double[] e1, out double[] d2, out double[] e2, bool r) { throw new NotSupportedException(); }
            public void GetData(int col, int grpCol, string i1, string i2, out double[] d1, out string n1, out double[] d2, out string n2, bool r) { throw new NotSupportedException(); }
            public void AddColumn(string columnName, double[] columnData) { }
            public bool isValidColumnName(string columnName) { return true; }
            public bool isWorksheetEmpty(bool doRefresh) { return false; }
            public bool hasDetData(bool doRefresh) { return false; }
            public void GetDetectColumn(int column, out double[] dataArray) { dataArray = null; }
        }

        [Fact]
        public void Extract_splits_the_x_and_y_columns_of_an_xy_selection_by_group_item()
        {
            ProgramTests.Ui(() =>
            {
                Dal dal = new Dal();
                // The asserts below treat column 0 as x and column 1 as y.
                ISelectedData xy = new SelectedData(0, 1, 2);
                Assert.Equal(dal.group, Extract.Get_Group_String_Vector(dal, xy));
                Assert.Equal(new[] { "a", "b" }, Extract.Group_Items(dal, xy, 2));

                // Group a sits at rows 0, 2 and 4, so x keeps 1, 3 and 5, and its name gets the
                // group item in parentheses.
                Extract.Group_Data_X_Vector(dal, xy, "a", out int xCol, out double[] x, out string xName);
                Extract.Group_Data_Y_Vector(dal, xy, "a", out int yCol, out double[] y, out string yName);
                Assert.Equal(new double[] { 1, 3, 5 }, x);
                Assert.Equal("Time(a)", xName);
                // Row 5 lies past the end of the Y column and is left out.
                Assert.Equal(new double[] { 10, 30 }, y);
                Assert.Equal(1, yCol);
            });
        }

        [Fact]
        public void HeaderNameBox_renames_the_active_column_and_refuses_an_empty_name()
        {
            ProgramTests.Ui(() =>
            {
                // HeaderNameBox reaches this spread through the SpreadHead, and CHName reads the
                // column name back from it.
                var spread = new FarPoint.Win.Spread.FpSpread();
                var sheet = new FarPoint.Win.Spread.SheetView();
                spread.Sheets.AddRange(new[] { sheet });
                sheet.ColumnCount = 3;
                sheet.ColumnHeader.RowCount = 2;
                var head = new BlockA.SpreadHead();
                head.FpSpread1 = spread;

                using (var box = new HeaderNameBox(head))
                {
                    box.Show();
                    // The surrounding spaces are trimmed, so the column is named Arsenic.
                    box.Controls.Find("textBoxHeaderName", true)[0].Text = "  Arsenic ";
                    Click(box, "btnOK");
                }
                Assert.Equal("Arsenic", head.CHName());

                using (var box = new HeaderNameBox(head))
                {
                    box.Show();
                    // A name of only spaces is refused: the box stays open and the column keeps
                    // the name from the first pass.
                    box.Controls.Find("textBoxHeaderName", true)[0].Text = " ";
                    Click(box, "btnOK");
                    Assert.True(box.Visible);
                }
                Assert.Equal("Arsenic", head.CHName());
            });
        }
    }
}
