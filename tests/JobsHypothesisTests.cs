using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static CyriRel.Tests.ProgramTests;

namespace CyriRel.Tests
{
    /// <summary>
    /// Single-sample and two-sample hypothesis tests and the one-way ANOVAs, each run from its
    /// worksheet menu item through the selection dialog and its options dialog to the output
    /// window. Single sample: X = 1, 2, 3, 4, 10 against action level 2 (Form 1); with NDs D_X =
    /// 0 1 1 1 1, so 1 is a nondetect. Two samples: Back = 1..5 and Site = 3, 5, 6, 8, 9; with NDs
    /// the 1 of Back and the 3 of Site are nondetects.
    /// </summary>
    public class JobsHypothesisTests
    {
        static Exception answerError;

        static Worksheet Sheet(string kind)
        {
            Worksheet ws = NewWorksheet("Ht" + kind);
            if (kind == "SS" || kind == "SSND")
                Type(ws, 0, "X", "1", "2", "3", "4", "10");
            if (kind == "SSND")
                Type(ws, 1, "D_X", "0", "1", "1", "1", "1");
            if (kind == "SS30")
                Type(ws, 0, "X", Enumerable.Range(1, 30).Select(i => i.ToString()).ToArray());
            if (kind == "TS" || kind == "TSND")
            {
                Type(ws, 0, "Back", "1", "2", "3", "4", "5");
                Type(ws, 1, "Site", "3", "5", "6", "8", "9");
            }
            if (kind == "TSND")
            {
                Type(ws, 2, "D_Back", "0", "1", "1", "1", "1");
                Type(ws, 3, "D_Site", "0", "1", "1", "1", "1");
            }
            if (kind == "AN")
            {
                Type(ws, 0, "Y", "1", "2", "3", "4", "5", "6", "7", "8", "12");
                Type(ws, 1, "G", "a", "a", "a", "b", "b", "b", "c", "c", "c");
            }
            if (kind == "AN0")
            {
                Type(ws, 0, "Y", "1", "2", "3", "1", "2", "3", "1", "2", "3");
                Type(ws, 1, "G", "a", "a", "a", "b", "b", "b", "c", "c", "c");
            }
            return ws;
        }

        /// <summary>
        /// Answers the next modal dialog of type T to open, one tick after it shows (once its lists
        /// are laid out), as a user would. A step that opens a further dialog answers it with When
        /// first.
        /// </summary>
        static Timer When<T>(Action<T> act) where T : Form
        {
            Form[] before = Application.OpenForms.Cast<Form>().ToArray();
            Timer t = new Timer { Interval = 50 };
            T seen = null;
            t.Tick += delegate
            {
                T f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible && x.Modal && !before.Contains(x));
                if (f == null || f != seen) { seen = f; return; }
                t.Stop();
                try { act(f); }
                catch (Exception e)
                {
                    // every dialog is let go, so the job returns and the error is thrown there
                    answerError = e;
                    foreach (Form d in Application.OpenForms.Cast<Form>().Where(x => x.Modal).ToArray())
                        d.Hide();
                }
            };
            t.Start();
            return t;
        }

        static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        static void Press(Form form, string button)
        {
            Find<Button>(form, button).PerformClick();
        }

        static void Pick(Form form, string variable)
        {
            foreach (ListViewItem item in Find<ListView>(form, "leftListView").Items)
                item.Selected = item.Text == variable;
        }

        static void PickGroup(Form form, string group)
        {
            ComboBox box = Find<ComboBox>(form, "comboBoxSelectedGroupVariable");
            box.SelectedItem = box.Items.OfType<Variable>().First(v => v.variableName == group);
        }

        /// <summary>Opens the options dialog, types "control=value" entries (a bare name checks that radio button) and presses OK.</summary>
        static void Options(Form selection, string options)
        {
            When<Form>(o =>
            {
                foreach (string entry in options.Split(';'))
                {
                    string[] kv = entry.Split('=');
                    Control c = o.Controls.Find(kv[0], true)[0];
                    if (c is RadioButton)
                        ((RadioButton)c).Checked = true;
                    else
                        c.Text = kv[1];
                }
                Press(o, "btnOK");
            });
            Press(selection, "btnOptions");
        }

        static Action<Form> SingleSample(string variable, string options)
        {
            return f => { Pick(f, variable); Options(f, options); Press(f, "btnOK"); };
        }

        static Action<Form> TwoSample(string back, string site, string options)
        {
            return f =>
            {
                Pick(f, back);
                Press(f, "btnSelectBackVarNoGroup");
                Pick(f, site);
                Press(f, "btnSelectAocNoGroup");
                Options(f, options);
                Press(f, "btnOK");
            };
        }

        /// <summary>
        /// Refreshes the menus as a cell click does, checks that the item is offered, clicks it and
        /// answers its selection dialog; returns the output window it opened, or null.
        /// </summary>
        static Output Run(Worksheet ws, string menuItem, Action<Form> answer)
        {
            ws.Update_Worksheet_Menu();
            for (Menu m = (MenuItem)Field(ws, menuItem); m is MenuItem; m = ((MenuItem)m).Parent)
                Assert.True(((MenuItem)m).Visible && ((MenuItem)m).Enabled, menuItem + " is not offered");
            int windows = main.listView1.Items.Count;
            answerError = null;
            Timer t = When<Form>(answer);
            ((MenuItem)Field(ws, menuItem)).PerformClick();
            t.Stop();
            if (answerError != null)
                throw answerError;
            return main.listView1.Items.Count == windows ? null : LastOutput();
        }

        /// <summary>The message of the rule that the selection dialog found broken.</summary>
        static string Rule(Form f)
        {
            for (Type t = f.GetType(); ; t = t.BaseType)
            {
                var field = t.GetField("errorMessage", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                if (field != null)
                    return (string)field.GetValue(f);
            }
        }

        static string Text(Output o)
        {
            return "\n" + string.Join("\n", Enumerable.Range(0, 100).Select(r => string.Join(" | ", Row(o, r)))) + "\n";
        }

        static void AssertLines(Output o, string[] lines)
        {
            string text = Text(o);
            foreach (string line in lines)
                Assert.Contains("\n" + line + "\n", text);
        }

        // X - 2 = -1 0 1 2 8. t: mean 4, SD sqrt(50/4) = 3.536, t = 2/(3.536/sqrt 5) = 1.265,
        // P(t4 > 1.265) = 0.137. Proportion: 3 of 5 exceed 2, P(B(5, .5) >= 3) = 16/32. Sign: the
        // tie drops, 3 of 4 above, P(B(4, .5) >= 3) = 5/16 = 0.313. WSR: |d| 1 1 2 8 rank 1.5 1.5
        // 3 4, T+ = 8.5, P(T+ >= 9 | n = 4) = 2/16. With NDs the nondetect 1 counts as 0.5 in WSR:
        // |d| 1.5 1 2 8 rank 2 1 3 4, T+ = 8, P(T+ >= 8) = 3/16 = 0.188. X = 1..30 against 21:
        // 9 exceed, p-hat = 0.3, large sample z = (0.3 + 0.5/30 - 0.5) / sqrt(0.25/30) = -2.008,
        // upper tail P = 1 - Phi(-2.008) = 0.978.
        [Theory]
        [InlineData("SS", "menuHT_SS_T_Test", "textBox2=2;textBox1=0;radioButton7", "Test Value | 1.265", "Degrees of Freedom | 4", "P-Value | 0.137")]
        [InlineData("SS", "menuHT_SS_Proportion", "d_HT_SS_FULL_PROP_COMPLIMIT=2;d_HT_SS_FULL_PROP_PROPORTION=0.5;i_HT_SS_FULL_PROP_FORM_CODE_0", "Number of Exceedances | 3", "Exact P-Value | 0.5")]
        [InlineData("SS30", "menuHT_SS_Proportion", "d_HT_SS_FULL_PROP_COMPLIMIT=21;d_HT_SS_FULL_PROP_PROPORTION=0.5;i_HT_SS_FULL_PROP_FORM_CODE_0", "Number of Exceedances | 9", "Large Sample z-Test Value | -2.008", "P-Value | 0.978")]
        [InlineData("SS", "menuHT_SS_Sign", "d_HT_SS_FULL_SIGN_COMPLIMIT=2;d_HT_SS_FULL_SIGN_SUBDIFF=0;i_HT_SS_FULL_SIGN_FORM_CODE_0", "Number Above Action Level | 3", "Test Value | 3", "P-Value | 0.313")]
        [InlineData("SS", "menuHT_SS_WSR", "d_HT_SS_FULL_WSR_COMPLIMIT=2;d_HT_SS_FULL_WSR_SUBDIFF=0;i_HT_SS_FULL_WSR_FORM_CODE_0", "T-plus | 8.5", "T-minus | 1.5", "P-Value | 0.125")]
        [InlineData("SSND", "menuHT_SS_WND_Proportion", "d_HT_SS_WND_PROP_COMPLIMIT=2;d_HT_SS_WND_PROP_PROPORTION=0.5;i_HT_SS_WND_PROP_FORM_CODE_0", "Number of Non-Detect Data | 1", "Number of Exceedances | 3", "Exact P-Value | 0.5")]
        [InlineData("SSND", "menuHT_SS_WND_Sign_Test", "d_HT_SS_WND_SIGN_COMPLIMIT=2;d_HT_SS_WND_SIGN_SUBDIFF=0;i_HT_SS_WND_SIGN_FORM_CODE_0", "Number of Non-Detect Data | 1", "Test Value | 3", "P-Value | 0.313")]
        [InlineData("SSND", "menuHT_SS_WND_WSR", "d_HT_SS_WND_WSR_COMPLIMIT=2;d_HT_SS_WND_WSR_SUBDIFF=0;i_HT_SS_WND_WSR_FORM_CODE_0", "T-plus | 8", "T-minus | 2", "P-Value | 0.188")]
        public void Single_sample_tests_print_the_hand_worked_statistics(string sheet, string menuItem, string options, params string[] lines)
        {
            Ui(() => AssertLines(Run(Sheet(sheet), menuItem, SingleSample("X", options)), lines));
        }

        // X = 1..25 with the 1 a nondetect (0.5), against 10: the 10 drops, |d| of 11..25 and of
        // 9..2 tie in pairs 1..8 (ranks 1.5 3.5 .. 15.5), then 9 (17), the ND's 9.5 (18), 10..15
        // (19..24). T+ = 68 + 17 + 19 + 20 + 21 + 22 + 23 + 24 = 214. var = 24*25*49/24 - 8 tie
        // pairs * 6/48 = 1224, sd 34.99; Form 1 z = (214 - 25*26/4 - 0.5) / 34.99 = 1.458,
        // P = 1 - Phi(1.458) = 0.0725.
        [Fact]
        public void Single_sample_WSR_with_NDs_on_a_large_sample_prints_the_Form_1_z()
        {
            Ui(() =>
            {
                Worksheet ws = NewWorksheet("HtWsrLarge");
                Type(ws, 0, "X", Enumerable.Range(1, 25).Select(i => i.ToString()).ToArray());
                Type(ws, 1, "D_X", Enumerable.Range(1, 25).Select(i => i == 1 ? "0" : "1").ToArray());
                Output o = Run(ws, "menuHT_SS_WND_WSR", SingleSample("X", "d_HT_SS_WND_WSR_COMPLIMIT=10;d_HT_SS_WND_WSR_SUBDIFF=0;i_HT_SS_WND_WSR_FORM_CODE_0"));
                AssertLines(o, new[] { "T-plus | 214", "Large Sample z-Test Value | 1.458", "P-Value | 0.0725" });
            });
        }

        // Site 3 5 6 8 9 (mean 6.2, variance 5.7), Back 1..5 (mean 3, variance 2.5): pooled
        // variance 4.1, t = 3.2 / sqrt(4.1 * 0.4) = 2.499, P(t8 > 2.499) = 0.019. WMW: Site ranks
        // 3.5 6.5 8 9 10, W = 37, U = 22, P = 1 - Phi((22 - 12.5 - 0.5) / sqrt(25 * 11 / 12)) =
        // 0.0301. Quantile: no more than 4 of the 5 largest (9 8 6 5 5) are Site; alpha =
        // C(5,4)/C(10,4) = 0.0238. With NDs (Back <1, Site <3) all values <= 3 share rank 2.5,
        // W = 2.5 + 6.5 + 8 + 9 + 10 = 36, U = 21, P = 1 - Phi(8 / 4.787) = 1 - Phi(1.671) = 0.0473. Gehan scores
        // 2C - 11 of the sorted <1 2 <3 3 4 5s 5 6 8 9 are -8 -6 -7 -3 -1 1 3 5 7 9: Site sum 15,
        // sum of squares 324, z = 15 / sqrt(25 * 324 / 90) = 1.581, P = 0.0569. Two-sided:
        // t(0.975; 8) = 2.306, P = 2 * 0.019 = 0.037.
        [Theory]
        [InlineData("TS", "menuHT_TS_T_Test", "i_HT_TS_FULL_T_TEST_FORM_CODE_0;d_HT_TS_FULL_T_TEST_SUBDIFF=0", "Pooled (Equal Variance) | 8 | 2.499 | 1.860 | 0.019")]
        [InlineData("TS", "menuHT_TS_T_Test", "i_HT_TS_FULL_T_TEST_FORM_CODE_3;d_HT_TS_FULL_T_TEST_SUBDIFF=0", "Pooled (Equal Variance) | 8 | 2.499 | 2.306 | 0.037")]
        [InlineData("TS", "menuHT_TS_WMW", "i_HT_TS_FULL_WMW_FORM_CODE_0;d_HT_TS_FULL_WMW_SUBDIFF=0", "Site Rank Sum W-Stat | 37", "WMW Test U-Stat | 22", "Approximate P-Value | 0.0301")]
        [InlineData("TS", "menuHT_TS_Quantile", "i_HT_TS_FULL_QUANTILE_FORM_CODE_0", "Number of Site Observations in 'R' Largest | 4", "Calculated Alpha | 0.0238")]
        [InlineData("TSND", "menuHT_TS_WND_WMW", "i_HT_TS_WND_WMW_FORM_CODE_0;d_HT_TS_WND_WMW_SUBDIFF=0", "All observations <= 3 (Max DL) are ranked the same", "Site Rank Sum W-Stat | 36", "WMW Test U-Stat | 21", "Approximate P-Value | 0.0473")]
        [InlineData("TSND", "menuHT_TS_WND_Gehan", "i_HT_TS_WND_Gehan_FORM_CODE_0;d_HT_TS_WND_Gehan_SUBDIFF=0", "Gehan z Test Value | 1.581", "P-Value | 0.0569")]
        [InlineData("TSND", "menuHT_TS_WND_Quantile", "i_HT_TS_WND_QUANTILE_FORM_CODE_0", "Number of Non-Detect Data | 1 | 1", "Number of Site Observations in 'R' Largest | 4", "Calculated Alpha | 0.0238")]
        public void Two_sample_tests_print_the_hand_worked_statistics(string sheet, string menuItem, string options, params string[] lines)
        {
            Ui(() =>
            {
                Output o = Run(Sheet(sheet), menuItem, TwoSample("Back", "Site", options));
                AssertLines(o, new[] { "Area of Concern Data: Site", "Background Data: Back" }.Concat(lines).ToArray());
            });
        }

        // Groups a 1 2 3, b 4 5 6, c 7 8 12: means 2 5 9, grand mean 48/9; SSB = 3 * 24.667 = 74,
        // SSW = 2 + 2 + 14 = 18, F = 37 / 3 = 12.33, P = (1 + 2 * 12.33 / 6)^-3 = 0.00749,
        // R-Sq = 74/92. Kruskal-Wallis: mean ranks 2 5 8, H = 12/90 * 279 - 30 = 7.2, P = e^-3.6 =
        // 0.0273; z of c = 3 / sqrt(10/12 * 2) = 2.324. Groups of 1 2 3 each (AN0): all means 2,
        // SSB = 0, F = 0, P(F(2, 6) >= 0) = 1; SSW = 3 * 2 = 6.
        [Theory]
        [InlineData("AN", "menuANOVA_Classical", "c | 3 | 9 | 2.646 | 7", "Between Groups | 74 | 2 | 37 | 12.33 | 0.00749", "Within Groups | 18 | 6 | 3", "R-Sq | 0.804")]
        [InlineData("AN", "menuANOVA_Nonparametric", "c | 3 | 8 | 8 | 2.324", "7.2 | 2 | 0.0273")]
        [InlineData("AN0", "menuANOVA_Classical", "Between Groups | 0 | 2 | 0 | 0 | 1", "Within Groups | 6 | 6 | 1")]
        public void Anova_prints_the_hand_worked_table(string sheet, string menuItem, params string[] lines)
        {
            Ui(() => AssertLines(Run(Sheet(sheet), menuItem, f => { Pick(f, "Y"); PickGroup(f, "G"); Press(f, "btnOK"); }), lines));
        }

        /// <summary>
        /// OK with the rule broken shows the rule in a message box and keeps the dialog open; the
        /// user then cancels and no window opens.
        /// </summary>
        [Theory]
        [InlineData("SS", "menuHT_SS_T_Test", "Rule: At least one variable must be selected.")]
        [InlineData("TS", "menuHT_TS_WMW", "Rule: Background variable must be selected.")]
        [InlineData("AN", "menuANOVA_Classical", "Rule: A group variable must be selected.")]
        public void Selection_dialogs_keep_to_their_rules(string sheet, string menuItem, string rule)
        {
            Ui(() =>
            {
                string shown = null;
                Output o = Run(Sheet(sheet), menuItem, f =>
                {
                    Pick(f, sheet == "AN" ? "Y" : "");
                    When<Form>(box => { shown = Rule(f); box.Close(); });
                    Press(f, "btnOK");
                    Assert.True(f.Visible);
                    Press(f, "btnCancel");
                });
                Assert.Equal(rule, shown);
                Assert.Null(o);
            });
        }

        // A detect column D_Zinc with no Zinc column matches no variable: the two-sample dialog
        // still opens, with nothing to pick.
        [Fact]
        public void Two_sample_dialog_with_no_matching_detect_column_shows_no_variables()
        {
            Ui(() =>
            {
                Worksheet ws = NewWorksheet("HtNoZinc");
                Type(ws, 0, "Background", "1", "2", "3");
                Type(ws, 1, "D_Zinc", "0", "1", "1");
                int shown = -1;
                Output o = Run(ws, "menuHT_TS_WND_Gehan", f =>
                {
                    shown = Find<ListView>(f, "leftListView").Items.Count;
                    Press(f, "btnCancel");
                });
                Assert.Equal(0, shown);
                Assert.Null(o);
            });
        }

        [Theory]
        [InlineData("", "menuHT_SS_Full_T_Test", "Worksheet is empty.")]
        [InlineData("", "menuHT_TS_Full_WMW", "Worksheet is empty.")]
        [InlineData("", "menuANOVA_Nonparametric", "Worksheet is empty.")]
        [InlineData("SS", "menuHT_SS_WND_WSR", "Worksheet does not have a valid ND column with data.")]
        [InlineData("TS", "menuHT_TS_WND_Gehan", "Worksheet does not have a valid ND column with data.")]
        public void Jobs_stop_with_a_warning_before_their_dialog(string sheet, string menuItem, string warning)
        {
            Ui(() =>
            {
                Worksheet ws = Sheet(sheet);
                int windows = main.listView1.Items.Count;
                answerError = null;
                Timer t = When<Form>(f => { Press(f, "btnCancel"); throw new Exception("a dialog opened"); });
                ((MenuItem)Field(ws, menuItem)).PerformClick();
                t.Stop();
                Assert.Null(answerError);
                Assert.Equal(windows, main.listView1.Items.Count);
                string[] log = main.richTextBox1.Text.TrimEnd().Split('\n');
                Assert.Contains("[Warning] " + warning, log[log.Length - 1]);
            });
        }

        // A nondetect of 5 is above the action level 2 (proportion), and among the 5 largest of the
        // pooled samples (quantile): both print why they stop instead of a conclusion.
        [Theory]
        [InlineData("menuHT_SS_WND_Proportion", "Unable to do Proportion Test with such parameters")]
        [InlineData("menuHT_TS_WND_Quantile", "Non-Detect Values in the 'R' Largest - Cannot complete Quantile Test")]
        public void Tests_with_nondetects_in_the_way_say_why_they_stop(string menuItem, string message)
        {
            Ui(() =>
            {
                Worksheet ws = NewWorksheet("HtStop");
                Type(ws, 0, "Back", "1", "2", "3", "4", "5");
                Type(ws, 1, "Site", "3", "5", "6", "8", "9");
                Type(ws, 2, "D_Back", "1", "1", "1", "1", "1");
                Type(ws, 3, "D_Site", "1", "0", "1", "1", "1");
                Output o = menuItem.Contains("_SS_")
                    ? Run(ws, menuItem, SingleSample("Site", "d_HT_SS_WND_PROP_COMPLIMIT=2;d_HT_SS_WND_PROP_PROPORTION=0.5;i_HT_SS_WND_PROP_FORM_CODE_0"))
                    : Run(ws, menuItem, TwoSample("Back", "Site", "i_HT_TS_WND_QUANTILE_FORM_CODE_0"));
                string text = Text(o);
                Assert.Contains("\n" + message + "\n", text);
                Assert.DoesNotContain("Conclusion", text);
            });
        }
    }
}
