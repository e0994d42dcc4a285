using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BlockA;
using Xunit;
using static CyriRel.Tests.ProgramTests;

namespace CyriRel.Tests
{
    /// <summary>
    /// Summary statistics, ROS estimates of nondetects and outlier tests, each run from a worksheet
    /// menu item through the selection dialog to the output window or the new worksheet columns.
    /// Full data: X = 1, 2, 3, 4, 10. With NDs: X = 1..6, 10 with D_X = 0 1 0 1 1 1 1 (1 and 3
    /// are nondetects; the detects are 2, 4, 5, 6, 10).
    /// </summary>
    public class JobsSummaryTests
    {
        static Worksheet Full()
        {
            Worksheet ws = NewWorksheet("Full");
            Type(ws, 0, "X", "1", "2", "3", "4", "10");
            return ws;
        }

        static Worksheet WithNDs()
        {
            Worksheet ws = NewWorksheet("Nd");
            Type(ws, 0, "X", "1", "2", "3", "4", "5", "6", "10");
            Type(ws, 1, "D_X", "0", "1", "0", "1", "1", "1", "1");
            return ws;
        }

        /// <summary>Answers the first dialog of type T that shows, from a timer, as a user would.</summary>
        static Timer Answer<T>(Action<T> act) where T : Form
        {
            Timer t = new Timer { Interval = 50 };
            T seen = null;
            t.Tick += delegate
            {
                // acts one tick after the dialog shows, once its lists are laid out
                T f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible);
                if (f == null || f != seen) { seen = f; return; }
                t.Stop();
                act(f);
            };
            t.Start();
            return t;
        }

        static void Choose(VariableSelectionForm f, params string[] vars)
        {
            foreach (ListViewItem item in ((ListView)Field(f, "leftListView")).Items)
                if (vars.Contains(item.Text))
                    item.Selected = true;
            Click(f, "btnRight_Click");
        }

        /// <summary>
        /// Refreshes the menus as a cell click does, checks that the item is offered, then clicks
        /// it; the selection dialog gets the variables (and group) and OK.
        /// </summary>
        static void Run(Worksheet ws, string menuItem, string group, params string[] vars)
        {
            Run(ws, menuItem, f =>
            {
                Choose(f, vars);
                ComboBox groups = (ComboBox)Field(f, "comboBoxSelectedGroupVariable");
                if (group != null)
                    groups.SelectedItem = groups.Items.Cast<Variable>().First(v => v.variableName == group);
                Click(f, "btnOK_Click");
            });
        }

        static void Run(Worksheet ws, string menuItem, Action<VariableSelectionForm> answer)
        {
            ws.Update_Worksheet_Menu();
            for (Menu m = (MenuItem)Field(ws, menuItem); m is MenuItem; m = ((MenuItem)m).Parent)
                Assert.True(((MenuItem)m).Visible && ((MenuItem)m).Enabled, menuItem + " is not offered");
            Timer t = Answer(answer);
            ((MenuItem)Field(ws, menuItem)).PerformClick();
            t.Stop();
        }

        /// <summary>Clicks an item that must stop before its dialog; a dialog that opens is cancelled.</summary>
        static void Refused(Worksheet ws, string menuItem)
        {
            int windows = main.listView1.Items.Count;
            Timer t = Answer<VariableSelectionForm>(f => Click(f, "btnCancel_Click"));
            ((MenuItem)Field(ws, menuItem)).PerformClick();
            t.Stop();
            Assert.Equal(windows, main.listView1.Items.Count);
        }

        static string Text(Output o)
        {
            return string.Join("\n", Enumerable.Range(0, 100).Select(r => string.Join(" | ", Row(o, r))));
        }

        static string LastLog()
        {
            string[] lines = main.richTextBox1.Text.TrimEnd().Split('\n');
            return lines[lines.Length - 1];
        }

        static double[] Column(Worksheet ws, string name)
        {
            IDataAccessLayer dal = (IDataAccessLayer)Field(ws, "dal");
            int[] cols = dal.NEColIndices(true);
            int c = Array.IndexOf(dal.CNames(cols, false), name);
            if (c < 0) return null;
            double[] data; string n;
            dal.GetDataColumn(cols[c], out data, out n);
            return data;
        }

        // Full: mean 4, deviations -3 -2 -1 0 6, SS 50, variance 12.5, SD 3.536; |x - 3| = 2 1 0 1 7,
        // median 1 / 0.6745 = 1.483; skewness 5/(4*3) * 180/3.536^3 = 1.697; kurtosis
        // 30/24 * 1394/156.25 - 3*16/6 = 3.152; CV 0.884. Percentiles at 1 + 4p: 5% 1.2, 80% 5.2, 99% 9.76.
        // Logs 0 .693 1.099 1.386 2.303: mean 1.096, median 1.099, 5% 0.2 * .693 = 0.139.
        // With NDs, detects 2 4 5 6 10: mean 5.4, SS 35.2, SD 2.966, |x - 5| median 1 -> 1.483,
        // skewness 5/12 * 55.44/2.966^3 = 0.885, CV 0.549; logs .693 1.386 1.609 1.792 2.303 mean
        // 1.557, SD sqrt(1.3893/4) = 0.589, CV 0.379.
        [Theory]
        [InlineData(false, "menuSS_Raw_Statistics", "X | 5 | 1 | 10 | 4 | 3 | 12.5 | 3.536 | 1.483 | 1.697 | 3.152 | 0.884",
            "X | 5 | 1.2 | 1.4 | 1.8 | 2 | 3 | 4 | 5.2 | 7.6 | 8.8 | 9.76")]
        [InlineData(false, "menuSS_Log_Transformed", "X | 5 | 0 | 2.303 | 1.096 | 1.099 | 0.726 | 0.852 | 0.601 | 0.268 | 0.53 | 0.777",
            "X | 5 | 0.139 | 0.277 | 0.555 | 0.693 | 1.099 | 1.386 | 1.57 | 1.936 | 2.119 | 2.266")]
        [InlineData(true, "menuSS_WND_Raw_Statistics", "X | 5 | 2 | 28.57% | 2 | 10 | 5.4 | 5 | 2.966 | 1.483 | 0.885 | 0.549", null)]
        [InlineData(true, "menuSS_WND_Log_Transformed", "X | 5 | 2 | 28.57% | 0.693 | 2.303 | 1.557 | 1.609 | 0.589 | 0.331 | -0.449 | 0.379", null)]
        public void Summary_statistics_print_the_hand_worked_rows(bool nds, string menuItem, string stats, string percentiles)
        {
            Ui(() =>
            {
                Run(nds ? WithNDs() : Full(), menuItem, null, "X");
                string text = Text(LastOutput());
                Assert.Contains("\n" + stats + "\n", text);
                if (percentiles != null)
                    Assert.Contains("\n" + percentiles + "\n", text);
            });
        }

        // A second detect column for X, d_x, differing from D_X only in case: the first, D_X, is
        // used, so the row is the With NDs row above (5 detects, 2 NDs); d_x, all detects, would
        // give 7 detects and no NDs.
        [Fact]
        public void Summary_statistics_with_NDs_use_the_first_of_two_detect_columns_of_a_variable()
        {
            Ui(() =>
            {
                Worksheet ws = WithNDs();
                Type(ws, 2, "d_x", "1", "1", "1", "1", "1", "1", "1");
                Run(ws, "menuSS_WND_Raw_Statistics", null, "X");
                Assert.Contains("\nX | 5 | 2 | 28.57% | 2 | 10 | 5.4 | 5 | 2.966 | 1.483 | 0.885 | 0.549\n", Text(LastOutput()));
            });
        }

        [Fact]
        public void Summary_statistics_by_group_print_one_row_per_group_item()
        {
            Ui(() =>
            {
                Worksheet ws = NewWorksheet("Grouped");
                Type(ws, 0, "X", "1", "2", "3", "4", "5", "9");
                Type(ws, 1, "G", "A", "A", "A", "B", "B", "B");
                Run(ws, "menuSS_Raw_Statistics", "G", "X");
                string text = Text(LastOutput());
                // A: 1 2 3, mean 2, variance 1; B: 4 5 9, mean 6, variance (4 + 1 + 9) / 2 = 7;
                // group items are named in lower case
                Assert.Contains("\nX (a) | 3 | 1 | 3 | 2 | 2 | 1 |", text);
                Assert.Contains("\nX (b) | 3 | 4 | 9 | 6 | 5 | 7 |", text);
            });
        }

        // Plotting positions (detection limits 1 and 3): Pe(3) = 4/7, Pe(1) = 4/7 + 1/2 * 3/7 = 11/14.
        // Detects 2 4 5 6 10 at 0.3214, 0.5429, 0.6571, 0.7714, 0.8857; nondetects at 1 at 3/28 = 0.1071,
        // at 3 at 3/14 = 0.2143. Normal: x = 3.587 + 4.542 z gives -2.0536 and -0.0088; lognormal:
        // ln x = 1.187 + 0.925 z gives 1.0393 and 1.5762; gamma: k hat 4.0125, k* = 2/5 k hat + 2/15 =
        // 1.7383, x regressed on the gamma(k*) quantiles gives 0.1567 and 1.0130.
        [Theory]
        [InlineData("menuROS_Normal", "NROS_X", -2.0536, -0.0088)]
        [InlineData("menuROS_Gamma", "GROS_X", 0.1567, 1.0130)]
        [InlineData("menuROS_Lognormal", "LnROS_X", 1.0393, 1.5762)]
        public void ROS_estimates_replace_the_nondetects_in_a_new_column(string menuItem, string column, double nd1, double nd3)
        {
            Ui(() =>
            {
                Worksheet ws = WithNDs();
                Run(ws, menuItem, null, "X");
                double[] ros = Column(ws, column);
                Assert.Equal(new[] { nd1, 2, nd3, 4, 5, 6, 10 }, ros.Select(v => Math.Round(v, 4)).ToArray());
            });
        }

        [Fact]
        public void ROS_adds_no_second_column_of_the_same_name()
        {
            Ui(() =>
            {
                Worksheet ws = WithNDs();
                Run(ws, "menuROS_Normal", null, "X");
                Run(ws, "menuROS_Normal", null, "X");
                Assert.EndsWith("NROS_X already exists in this worksheet!", LastLog());
                Assert.Equal(3, ((IDataAccessLayer)Field(ws, "dal")).NEColIndices(true).Length);
            });
        }

        [Theory]
        // gamma ROS needs n >= 4 and 3 detects; lognormal ROS needs positive values; the handler
        // itself refuses a detect column shorter than the data
        [InlineData("menuROS_Gamma", "GROS_X", new[] { "1", "2", "3" }, new[] { "0", "1", "1" }, "Could not generated  Gamma ROS Estimated ND Data for GROS_X")]
        [InlineData("menuROS_Gamma", "GROS_X", new[] { "1", "2", "3", "4" }, new[] { "0", "0", "1", "1" }, "Could not generated  Gamma ROS Estimated ND Data for GROS_X")]
        [InlineData("menuROS_Lognormal", "LnROS_X", new[] { "0", "2", "3", "4" }, new[] { "0", "1", "1", "1" }, "Could not generated Lognormal ROS Estimated ND Data for LnROS_X")]
        [InlineData("menuROS_Normal", "NROS_X", new[] { "1", "2", "3", "4", "5" }, new[] { "0", "1", "1", "1" }, "Unable to generate ROS Data.  Please Check Data for X")]
        public void ROS_that_cannot_be_computed_adds_no_column(string menuItem, string column, string[] x, string[] d, string message)
        {
            Ui(() =>
            {
                Worksheet ws = NewWorksheet("Few");
                Type(ws, 0, "X", x);
                Type(ws, 1, "D_X", d);
                Run(ws, menuItem, null, "X");
                Assert.EndsWith(message, LastLog());
                Assert.Null(Column(ws, column));
            });
        }

        // Dixon r10 for n <= 7: (x(n) - x(n-1)) / (x(n) - x(1)), low tail (x(2) - x(1)) / (x(n) - x(1)).
        // Full 1 2 3 4 10: 6/9 = 0.667 > 0.642 (n = 5, 5%) but < 0.780 (1%).
        // Exclude NDs, 2 4 5 6 10: 4/8 = 0.500 < 0.557 (10%); low 2/8 = 0.250.
        // DL/2, 0.5 1.5 2 4 5 6 10: 4/9.5 = 0.421 < 0.434 (n = 7, 10%); low 1/9.5 = 0.105.
        [Theory]
        [InlineData(false, "menuOT_Test", 5, "0.667", "For 5% significance level, 10 is an outlier.", "For 1% significance level, 10 is not an outlier.")]
        [InlineData(true, "menuOT_WND_ExcludeNDs", 5, "0.500", "For 10% significance level, 10 is not an outlier.", "Test Statistic: 0.250")]
        [InlineData(true, "menuOT_WND_DL2", 7, "0.421", "For 10% significance level, 10 is not an outlier.", "Test Statistic: 0.105")]
        public void Outlier_tests_of_fewer_than_25_values_are_Dixon_tests(bool nds, string menuItem, int n, string statistic, string line1, string line2)
        {
            Ui(() =>
            {
                Run(nds ? WithNDs() : Full(), menuItem, null, "X");
                string text = Text(LastOutput());
                Assert.Contains("Dixon's Outlier Test for X", text);
                Assert.Contains("Number of data = " + n, text);
                Assert.Contains("Data Value 10 is a Potential Outlier (Upper Tail)?\n\nTest Statistic: " + statistic, text);
                Assert.Contains(line1, text);
                Assert.Contains(line2, text);
            });
        }

        // 1..24, 60, 100: sum 460, mean 17.69, sum of squares 18500, SS 10361.5; the first step
        // divides by n - 1: sd sqrt(10361.5 / 25) = 20.36, R1 = (100 - 17.69) / 20.36 = 4.043 against
        // the Rosner table for n = 26, k = 1: 2.84 (5%) and 3.16 (1%).
        [Fact]
        public void Outlier_test_of_25_or_more_values_is_Rosner_with_the_count_set_in_the_options()
        {
            Ui(() =>
            {
                Worksheet ws = NewWorksheet("Rosner");
                Type(ws, 0, "X", Enumerable.Range(1, 24).Select(i => i.ToString()).Concat(new[] { "60", "100" }).ToArray());
                try
                {
                    Run(ws, "menuOT_Test", f =>
                    {
                        Answer<OutlierForm>(o =>
                        {
                            ((TextBox)Field(o, "textBoxNumber_Outliers")).Text = "2";
                            Click(o, "btnOK_Click");
                        });
                        Click(f, "btnOptions_Click");
                        Choose(f, "X");
                        Click(f, "btnOK_Click");
                    });
                    string text = Text(LastOutput());
                    Assert.Contains("Test for Suspected Outliers with Rosner test | 2", text);
                    Assert.Contains("\n1 | 17.69 | 20.36 | 100 | 26 | 4.043 | 2.84 | 3.16\n", text);
                    Assert.Contains("For 5% significance level, there are 2 Potential Outliers", text);
                    Assert.Contains("\n100, 60\n", text);
                }
                finally { Set(VAR.i_OT_FULL_NUM_OUTLIERS, 1); }
            });
        }

        [Fact]
        public void Text_columns_and_too_few_values_give_NA_statistics_and_no_outlier_test()
        {
            Ui(() =>
            {
                Worksheet ws = NewWorksheet("Few");
                Type(ws, 0, "T", "a", "b", "c");
                Type(ws, 1, "Y", "5", "7");
                Run(ws, "menuSS_Raw_Statistics", null, "T", "Y");
                string text = Text(LastOutput());
                Assert.Contains("\nT | 0 | N/A | N/A | N/A | N/A | N/A | N/A | N/A | N/A | N/A | N/A\n", text);
                // two values: mean 6, variance 2, no skewness or kurtosis
                Assert.Contains("\nY | 2 | 5 | 7 | 6 | 6 | 2 | 1.414 | 1.483 | N/A | N/A | 0.236\n", text);
                Run(ws, "menuOT_Test", null, "T", "Y");
                text = Text(LastOutput());
                Assert.Contains("No Outlier Test for T", text);
                Assert.Contains("No Outlier Test for Y", text);
            });
        }

        [Theory]
        [InlineData("menuSS_Raw_Statistics")]
        [InlineData("menuSS_Log_Transformed")]
        [InlineData("menuSS_WND_Raw_Statistics")]
        [InlineData("menuSS_WND_Log_Transformed")]
        [InlineData("menuROS_Normal")]
        [InlineData("menuROS_Gamma")]
        [InlineData("menuROS_Lognormal")]
        [InlineData("menuOT_Test")]
        [InlineData("menuOT_WND_ExcludeNDs")]
        [InlineData("menuOT_WND_DL2")]
        public void Empty_worksheet_is_refused_before_the_selection_dialog(string menuItem)
        {
            Ui(() =>
            {
                Refused(NewWorksheet("Empty"), menuItem);
                Assert.EndsWith("Worksheet is empty. Please add data before executing the statistical methods.", LastLog());
            });
        }

        [Theory]
        [InlineData("menuSS_WND_Raw_Statistics")]
        [InlineData("menuSS_WND_Log_Transformed")]
        [InlineData("menuROS_Normal")]
        [InlineData("menuROS_Gamma")]
        [InlineData("menuROS_Lognormal")]
        public void Nondetect_jobs_refuse_a_worksheet_without_a_detect_column(string menuItem)
        {
            Ui(() =>
            {
                Refused(Full(), menuItem);
                Assert.EndsWith("Worksheet does not have a valid ND column with data. For example: If variable = 'X', ND column could be 'D_X' or 'd_X'.", LastLog());
            });
        }

        [Fact]
        public void OK_with_no_variable_selected_is_refused_and_Cancel_gives_no_output()
        {
            Ui(() =>
            {
                Worksheet ws = Full();
                int windows = main.listView1.Items.Count;
                string message = null;
                Run(ws, "menuSS_Raw_Statistics", f =>
                {
                    // the refusal's message box, a form under Mono
                    Timer t = new Timer { Interval = 50 };
                    t.Tick += delegate
                    {
                        Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && x.GetType().Name == "MessageBoxForm");
                        if (box == null) return;
                        t.Stop();
                        message = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                        box.Close();
                    };
                    t.Start();
                    Click(f, "btnOK_Click");
                    Assert.True(f.Visible);
                    Click(f, "btnCancel_Click");
                });
                Assert.Equal("Rule: At least one variable must be selected.", message);
                Assert.Equal(windows, main.listView1.Items.Count);
            });
        }
    }
}
