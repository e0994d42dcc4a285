/*
 * Tests the UCL and background-limit jobs from the worksheet menus through the variable selection
 * dialog, the optional confidence dialog and the output window. When polls for the newest visible
 * dialog of a type. Any exception thrown inside its timer is kept in answerError, and Run rethrows
 * it on the test's own call stack once the menu click returns. Run records the last navigation
 * item before the click and returns the new Output, if any. It also disposes the timer still
 * pending. Job and NotProcessed clear the navigation list, build a sheet, queue Select, call Run,
 * and check labelled values or warning rows. The expected numbers in the comments are worked by
 * hand from the typed data.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static CyriRel.Tests.ProgramTests;

namespace CyriRel.Tests
{
    /// <summary>
    /// The UCL and background (UPL/UTL) jobs, run from the worksheet's menu items through the
    /// variable selection dialog and its options dialog to the output window.
    /// </summary>
    public class JobsUclTests
    {
        /// <summary>
        /// Set by a timer callback when an answer throws, and cleared at the start of each Run;
        /// only the latest error is kept.
        /// </summary>
        static Exception answerError;
        /// <summary>
        /// Holds the most recently queued timer; each When overwrites it, so Run disposes only that
        /// one.
        /// </summary>
        static Timer pending;

        /// <summary>Answers the next visible dialog of type T from a timer, as a user would.</summary>
        internal static void When<T>(Action<T> act) where T : Form
        {
            // Unlike the trend tests' Answer, modality is not checked: the newest visible form of
            // type T or a derived type is taken.
            Timer timer = pending = new Timer { Interval = 20 };
            timer.Tick += delegate
            {
                T form = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible);
                if (form == null)
                    return;
                // Disposed before act runs, because act may block in a nested modal dialog and a
                // live timer would tick again from that loop.
                timer.Dispose();
                try { act(form); }
                catch (Exception e) { answerError = e; form.Hide(); }
            };
            timer.Start();
        }

        static Control Find(Form form, string name)
        {
            // The search covers nested controls. If no control has the name, indexing [0] throws,
            // and that error reaches the test through answerError.
            return form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Picks the variables in the selection dialog, sets the options dialog's boxes (named by
        /// their VAR keys) when given, and presses OK.
        /// </summary>
        internal static void Select(string[] variables, params string[] options)
        {
            When<VariableSelectionForm>(f =>
            {
                ListView left = (ListView)Find(f, "leftListView");
                // Every variable whose name is in the array is selected and the rest are cleared,
                // so one click of btnRight moves them all.
                foreach (ListViewItem i in left.Items)
                    i.Selected = variables.Contains(i.Text);
                ((Button)Find(f, "btnRight")).PerformClick();
                // The options come in name and value pairs. The options dialog's answer is queued
                // before btnOptions is clicked, because that click blocks in the dialog until OK
                // is pressed.
                if (options.Length > 0)
                {
                    When<ConfLevelBaseForm>(o =>
                    {
                        // An odd count of strings would make options[i + 1] throw on the last
                        // name.
                        for (int i = 0; i < options.Length; i += 2)
                            Find(o, options[i]).Text = options[i + 1];
                        ((Button)Find(o, "btnOK")).PerformClick();
                    });
                    ((Button)Find(f, "btnOptions")).PerformClick();
                }
                ((Button)Find(f, "btnOK")).PerformClick();
            });
        }

        /// <summary>Performs the worksheet's menu item and returns the output window it opened, or null.</summary>
        internal static Output Run(Worksheet ws, string menuItem)
        {
            // Cleared so that an error from an earlier job is not rethrown by this one.
            answerError = null;
            // Windows are compared by their Tag object, so an equal reference afterwards means
            // that no navigation item was added.
            object before = main.listView1.Items.Count > 0 ? main.listView1.Items[main.listView1.Items.Count - 1].Tag : null;
            ((MenuItem)Field(ws, menuItem)).PerformClick();
            // Disposes a timer that never fired, for example when the job refuses the worksheet
            // before any dialog opens. Otherwise it could answer a dialog in a later test.
            pending?.Dispose();
            // Rethrown after the click has returned, so a failed assertion or missing control
            // inside a dialog answer fails the test.
            if (answerError != null)
                throw answerError;
            object last = main.listView1.Items.Count > 0 ? main.listView1.Items[main.listView1.Items.Count - 1].Tag : null;
            // Returns null both when no window was added and when the newest window is not an
            // Output, such as a graph.
            return last == before ? null : last as Output;
        }

        /// <summary>
        /// Sum 55 and squared deviations 82.5, so the mean is 5.5 and the SD is sqrt(82.5 / 9) =
        /// 3.02765.
        /// </summary>
        static readonly string[] OneToTen = { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" };

        /// <summary>
        /// The values go in column 0 as "X"; when flags are given they go in column 1 as "D_X",
        /// where 0 marks a nondetect.
        /// </summary>
        static Worksheet Sheet(string name, string[] x, string[] d = null)
        {
            Worksheet ws = NewWorksheet(name);
            Type(ws, 0, "X", x);
            if (d != null)
                Type(ws, 1, "D_X", d);
            return ws;
        }

        /// <summary>1 to 12 with 1 and 3 nondetects.</summary>
        static Worksheet WithNDs()
        {
            return Sheet("Nd", new[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12" },
                new[] { "0", "1", "0", "1", "1", "1", "1", "1", "1", "1", "1", "1" });
        }

        /// <summary>
        /// Runs the menu item on a fresh worksheet, selecting X (and setting the options when
        /// given), and checks the value printed after each label of the output window. The
        /// navigation list is emptied first: under Mono it throws when WindowGenerator adds its
        /// 17th item, which it marks selected before adding.
        /// </summary>
        static void Job(Func<Worksheet> data, string menuItem, string[] options, params string[] labelsAndValues)
        {
            // The labels and values alternate; a trailing label with no value would make
            // labelsAndValues[i + 1] throw.
            Ui(() =>
            {
                main.listView1.Items.Clear();
                Worksheet ws = data();
                Select(new[] { "X" }, options);
                Output o = Run(ws, menuItem);
                for (int i = 0; i < labelsAndValues.Length; i += 2)
                    Assert.Equal(labelsAndValues[i + 1], ValueAfter(o, labelsAndValues[i]));
            });
        }

        /// <summary>
        /// An empty array makes Select skip the options dialog, so the job runs with its current
        /// confidence settings.
        /// </summary>
        static readonly string[] NoOptions = new string[0];

        // Full data 1..10: mean 5.5, SD 3.02765, SE 0.957427; t(0.90; 9) = 1.383029,
        // t(0.95; 9) = 1.833113, z(0.95) = 1.644854, z(0.90) = 1.281552.
        [Fact]
        public void UCL_Normal_takes_the_confidence_level_from_its_options_dialog()
        {
            // 5.5 + 1.383029 * 0.957427 = 6.824
            Job(() => Sheet("Full", OneToTen), "menuUCL_Normal", new[] { "d_UCL_FULL_NORMAL_CC", "0.90" },
                "Confidence Coefficient", "90%", "Student's-t UCL", "6.824");
        }

        [Fact]
        public void UCL_Gamma_fits_k_by_maximum_likelihood()
        {
            // k hat solves ln k - psi(k) = ln 5.5 - 1.51044: 2.7284; k* = 0.7 k + 2/30 = 1.9766;
            // nu* = 39.53; chi2(0.05; 39.53) = 26.13; 39.53 * 5.5 / 26.13 = 8.322
            Job(() => Sheet("Full", OneToTen), "menuUCL_Gamma", NoOptions,
                "k hat (MLE)", "2.728", "k star (bias corrected MLE)", "1.977",
                "95% Approximate Gamma UCL", "8.322");
            // 1, 0.1, ..., 1E-11: ln(1.11111111111 / 12) + 5.5 ln 10 = -2.3795 + 12.6642 = 10.2847
            // gives k hat 0.081 < 0.1; with n = 12 < 15 and 12 distinct values the suggestion is
            // the bootstrap-t and Hall's UCLs (their values vary from run to run)
            Ui(() =>
            {
                main.listView1.Items.Clear();
                // The format prints up to eleven decimals, so even 1E-11 is typed as a plain
                // decimal and not in exponent form.
                Worksheet ws = Sheet("Skewed", Enumerable.Range(0, 12).Select(i => (1.0 / Math.Pow(10, i)).ToString("0.###########")).ToArray());
                Select(new[] { "X" });
                Output o = Run(ws, "menuUCL_Gamma");
                Assert.Equal("0.081", ValueAfter(o, "k hat (MLE)"));
                // The suggestion is looked for as a two-cell row anywhere in the first 100 rows,
                // since its position depends on the printed sections.
                Assert.Contains(Enumerable.Range(0, 100).Select(r => Row(o, r)), row => row.Length == 2 && row[0] == "Use Bootstrap-T UCL");
            });
        }

        [Fact]
        public void UCL_Lognormal_works_on_the_log_data()
        {
            // ln 10! / 10 = 1.51044; SD of the logs 0.73302; exp(1.51044 + 1.644854 * 0.73302) = 15.12
            Job(() => Sheet("Full", OneToTen), "menuUCL_Lognormal", NoOptions,
                "Mean of log data", "1.51", "SD of log data", "0.733", "95% Quantile", "15.12");
        }

        [Fact]
        public void UCL_NonParametric_gives_the_CLT_and_Chebyshev_limits()
        {
            // 5.5 + 1.644854 * 0.957427 = 7.075; 5.5 + sqrt(19) * 0.957427 = 9.673
            Job(() => Sheet("Full", OneToTen), "menuUCL_NonParametric", NoOptions,
                "95% CLT UCL", "7.075", "95% Chebyshev(Mean, Sd) UCL", "9.673");
            // 1 (eight times) and 1000 fit no distribution; SD of the logs 6.9078 / 3 = 2.303 lies in
            // [2, 2.5), and with n = 9 < 10 and 2 < 5 distinct values no UCL can be suggested
            Ui(() =>
            {
                main.listView1.Items.Clear();
                Worksheet ws = Sheet("Outlier", new[] { "1", "1", "1", "1", "1", "1", "1", "1", "1000" });
                Select(new[] { "X" });
                Output o = Run(ws, "menuUCL_NonParametric");
                // Matched as a single-cell row, the whole line of the output.
                Assert.Contains(new[] { "Non-Parametric UCL N/A" }, Enumerable.Range(0, 100).Select(r => Row(o, r)));
            });
        }

        [Fact]
        public void UCL_All_recommends_the_Student_t_limit_for_normal_data()
        {
            // Jackknife UCL of the mean equals Student's t: 5.5 + 1.833113 * 0.957427 = 7.255
            Job(() => Sheet("Full", OneToTen), "menuUCL_All", NoOptions,
                "95% Jackknife UCL", "7.255", "Potential UCL to Use", "Use 95% Student's-t UCL");
        }

        [Fact]
        public void Background_Normal_gives_UPL_UTL_and_percentile()
        {
            // 5.5 + 1.833113 * 3.02765 * sqrt(1.1) = 11.32; K(10; 0.95; 0.90) = 2.355:
            // 5.5 + 2.355 * 3.02765 = 12.63; 5.5 + 1.281552 * 3.02765 = 9.38
            Job(() => Sheet("Full", OneToTen), "menuBS_Normal", NoOptions,
                "95% UPL (t)", "11.32", "95% UTL with", "12.63", "90% Percentile (z)", "9.38");
        }

        [Fact]
        public void Background_Gamma_gives_gamma_percentiles_and_power_transform_UPLs()
        {
            // chi2(0.95; 2k*) = 9.412; theta* chi2(0.90; 2k*) / 2 = 10.73; UPL of x^(1/3) and
            // x^(1/4) by t, transformed back: 14.11 and 14.85
            Job(() => Sheet("Full", OneToTen), "menuBS_Gamma", NoOptions,
                "95% Percentile of Chisquare (2k)", "9.412", "90% Percentile", "10.73",
                "95% Wilson Hilferty (WH) Approx. Gamma UPL", "14.11", "95% Hawkins Wixley (HW) Approx. Gamma UPL", "14.85");
        }

        [Fact]
        public void Background_Lognormal_transforms_the_log_limits_back()
        {
            // exp(1.51044 + 1.833113 * 0.73302 * sqrt(1.1)) = 18.54; exp(1.51044 + 2.355 * 0.73302) = 25.45
            Job(() => Sheet("Full", OneToTen), "menuBS_Lognormal", NoOptions,
                "95% UPL", "18.54", "95% UTL with", "25.45");
        }

        [Fact]
        public void Background_NonParametric_gives_Chebyshev_UPL_and_IQR_limit()
        {
            // 5.5 + sqrt(19) * 3.02765 * sqrt(1.1) = 19.34; Q3 + 1.5 IQR = 7.75 + 1.5 * 4.5 = 14.5
            Job(() => Sheet("Full", OneToTen), "menuBS_NonParametric", NoOptions,
                "95% Chebyshev UPL", "19.34", "Upper Limit Based upon IQR", "14.5");
        }

        [Fact]
        public void Background_All_puts_normal_and_lognormal_limits_side_by_side()
        {
            Ui(() =>
            {
                main.listView1.Items.Clear();
                Worksheet ws = Sheet("Full", OneToTen);
                Select(new[] { "X" });
                Output o = Run(ws, "menuBS_All");
                // Both UPLs share one row: 11.32 from the normal section and 18.54 from the
                // lognormal section.
                Assert.Contains(new[] { "95% UPL (t)", "11.32", "95% UPL (t)", "18.54" }, Enumerable.Range(0, 80).Select(r => Row(o, r)));
                // This label differs from the nonparametric job's wording, but it carries the same
                // 14.5.
                Assert.Equal("14.5", ValueAfter(o, "Upper Threshold Limit Based upon IQR"));
            });
        }

        // With nondetects, 1..12 with 1 and 3 below their limits. KM: each of 4..12 carries 1/12,
        // 2 carries 1/4: mean 6.5, SD sqrt(11.75) = 3.428; SE by Greenwood over the 10 detects,
        // times sqrt(10/9): 1.043. DL/2: 0.5, 2, 1.5, 4..12: mean 6.333, SD 3.828. Detected: mean
        // 7.4. t(0.95; 11) = 1.795885, K(12; 0.95; 0.90) = 2.21.
        [Fact]
        public void UCL_WND_Normal_gives_DL2_and_Kaplan_Meier_estimates()
        {
            // 6.333 + 1.795885 * 3.828 / sqrt(12) = 8.318; 6.5 + 1.795885 * 1.043 = 8.373
            Job(WithNDs, "menuUCL_WND_Normal", NoOptions,
                "Number of Non-Detect Data", "2", "Percent Non-Detects", "16.67%",
                "95% DL/2 (t) UCL", "8.318", "95% KM (t) UCL", "8.373");
        }

        [Fact]
        public void UCL_WND_Gamma_fits_the_detected_values()
        {
            // detects 2, 4..12: ln 7.4 - mean ln = 0.11286 gives k hat 4.6
            Job(WithNDs, "menuUCL_WND_Gamma", NoOptions, "Mean  of Detected Data", "7.4", "k hat (MLE)", "4.6");
        }

        [Fact]
        public void UCL_WND_Lognormal_gives_log_statistics_of_detects_and_DL2()
        {
            // mean ln of the detects (ln 12! - ln 3) / 10 = 1.889; logs of the DL/2 values: 1.55, 0.962
            Job(WithNDs, "menuUCL_WND_Lognormal", NoOptions,
                "Mean of Detected Data", "7.4", "Mean (in Log Scale)", "1.55", "SD (in Log Scale)", "0.962");
        }

        [Fact]
        public void UCL_WND_NonParametric_treats_values_below_the_largest_limit_as_nondetects()
        {
            // 1, 2 and 3 lie at or below the largest detection limit 3
            Job(WithNDs, "menuUCL_WND_Non_Parametric", NoOptions,
                "Number treated as Non-Detect", "3", "Number treated as Detected", "9", "Standard Error of Mean", "1.043");
        }

        [Fact]
        public void UCL_WND_All_gives_the_Kaplan_Meier_limits()
        {
            // 6.5 + 1.644854 * 1.043 = 8.216; 6.5 + sqrt(19) * 1.043 = 11.05
            Job(WithNDs, "menuUCL_WND_All", NoOptions, "95% KM (z) UCL", "8.216", "95% KM (Chebyshev) UCL", "11.05");
        }

        [Fact]
        public void Background_WND_Normal_gives_Kaplan_Meier_UTL_and_UPL()
        {
            // 6.5 + 2.21 * 3.428 = 14.08; 6.5 + 1.795885 * 3.428 * sqrt(13/12) = 12.91
            Job(WithNDs, "menuBS_WND_Normal", NoOptions, "95% UTL with 90% Coverage", "14.08", "95% KM UPL (t)", "12.91");
        }

        [Fact]
        public void Background_WND_Gamma_gives_the_Kaplan_Meier_Chebyshev_UPL()
        {
            // 6.5 + sqrt(19) * 3.428 * sqrt(13/12) = 22.05
            Job(WithNDs, "menuBS_WND_Gamma", NoOptions, "k hat (MLE)", "4.6", "95% KM Chebyshev UPL", "22.05");
        }

        [Fact]
        public void Background_WND_Lognormal_gives_DL2_limits_in_the_log_scale()
        {
            // exp(1.55 + 2.21 * 0.962) = 39.49; exp(1.55 + 1.795885 * 0.962 * sqrt(13/12)) = 28.45
            Job(WithNDs, "menuBS_WND_Lognormal", NoOptions, "95% UTL 90% Coverage", "39.49", "95% UPL", "28.45");
        }

        [Fact]
        public void Background_WND_NonParametric_gives_the_order_statistic_UTL()
        {
            // With 12 values, the largest order statistic, 12 itself, is the UTL. The largest
            // nondetect, 3, stands at order 3.
            Job(WithNDs, "menuBS_WND_NonParametric", NoOptions,
                "Order Statistic", "12", "UTL", "12", "Largest Non-detect at Order", "3");
        }

        [Fact]
        public void Background_WND_All_gives_DL2_and_Kaplan_Meier_UTLs()
        {
            // 6.333 + 2.21 * 3.828 = 14.79
            Job(WithNDs, "menuBS_WND_All", NoOptions, "95% UTL", "14.79", "95% KM UTL with", "14.08");
            // 0..60 with 5 a nondetect: 60 detects, so Lilliefors. Mean 1825 / 60 = 30.417, SD 17.599;
            // at 44, 43 / 60 = 0.7167 and Phi((44 - 30.417) / 17.599) = 0.7799: D = 0.0632 below the
            // critical value 0.886 / sqrt(60) = 0.114, so normal
            Ui(() =>
            {
                main.listView1.Items.Clear();
                string[] x = Enumerable.Range(0, 61).Select(i => i.ToString()).ToArray();
                // Every value gets flag 1 except 5, which gets 0, giving 60 detects and one
                // nondetect.
                Worksheet ws = Sheet("Many", x, x.Select(v => v == "5" ? "0" : "1").ToArray());
                Select(new[] { "X" });
                Output o = Run(ws, "menuBS_WND_All");
                Assert.Equal("0.0632", ValueAfter(o, "Lilliefors Test Statistic"));
                Assert.Equal("0.114", ValueAfter(o, "5% Lilliefors Critical Value"));
                Assert.Contains(new[] { "Data appear Normal at 5% Significance Level" }, Enumerable.Range(0, 100).Select(r => Row(o, r)));
            });
        }

        static string LastLogLine()
        {
            // Trailing newlines are trimmed so the last element is the last written line; an empty
            // log gives "".
            string[] lines = main.richTextBox1.Text.TrimEnd('\n').Split('\n');
            return lines[lines.Length - 1];
        }

        [Theory]
        [InlineData("menuUCL_Normal")]
        [InlineData("menuUCL_Gamma")]
        [InlineData("menuUCL_Lognormal")]
        [InlineData("menuUCL_NonParametric")]
        [InlineData("menuUCL_All")]
        [InlineData("menuBS_FULL_Normal")]
        [InlineData("menuBS_FULL_Gamma")]
        [InlineData("menuBS_FULL_Lognormal")]
        [InlineData("menuBS_FULL_NonParametric")]
        [InlineData("menuBS_FULL_All")]
        [InlineData("menuUCL_WND_Normal")]
        [InlineData("menuUCL_WND_Gamma")]
        [InlineData("menuUCL_WND_Lognormal")]
        [InlineData("menuUCL_WND_Non_Parametric")]
        [InlineData("menuUCL_WND_All")]
        [InlineData("menuBS_WND_Normal")]
        [InlineData("menuBS_WND_Gamma")]
        [InlineData("menuBS_WND_Lognormal")]
        [InlineData("menuBS_WND_NonParametric")]
        [InlineData("menuBS_WND_All")]
        public void Empty_worksheet_is_refused_before_the_selection_dialog(string menuItem)
        {
            Ui(() =>
            {
                main.listView1.Items.Clear();
                // A refused job adds no window, so Run returns null; its pending selection answer
                // is disposed unused.
                Assert.Null(Run(NewWorksheet("Empty"), menuItem));
                Assert.EndsWith("Worksheet is empty. Please add data before executing the statistical methods.", LastLogLine());
            });
        }

        [Theory]
        [InlineData("menuUCL_WND_Normal")]
        [InlineData("menuUCL_WND_Gamma")]
        [InlineData("menuUCL_WND_Lognormal")]
        [InlineData("menuUCL_WND_Non_Parametric")]
        [InlineData("menuUCL_WND_All")]
        [InlineData("menuBS_WND_Normal")]
        [InlineData("menuBS_WND_Gamma")]
        [InlineData("menuBS_WND_Lognormal")]
        [InlineData("menuBS_WND_NonParametric")]
        [InlineData("menuBS_WND_All")]
        public void Nondetect_jobs_refuse_a_worksheet_without_a_detect_column(string menuItem)
        {
            Ui(() =>
            {
                main.listView1.Items.Clear();
                // The ten values have no D_X column, so each nondetect job must stop before any
                // dialog opens.
                Assert.Null(Run(Sheet("Full", OneToTen), menuItem));
                Assert.EndsWith("Worksheet does not have a valid ND column with data. For example: If variable = 'X', ND column could be 'D_X' or 'd_X'.", LastLogLine());
            });
        }

        /// <summary>Runs the job on a column and checks that the output carries the warning that stops it.</summary>
        static void NotProcessed(string menuItem, string[] x, string[] d, string warning)
        {
            Ui(() =>
            {
                main.listView1.Items.Clear();
                Worksheet ws = Sheet("Few", x, d);
                Select(new[] { "X" });
                Output o = Run(ws, menuItem);
                // Only the first 40 rows are searched. The warning must fill a single-cell row and
                // begin with the given text.
                Assert.Contains(Enumerable.Range(0, 40).Select(r => Row(o, r)), row => row.Length == 1 && row[0].StartsWith(warning));
            });
        }

        [Theory]
        [InlineData("menuUCL_Normal")]
        [InlineData("menuUCL_Gamma")]
        [InlineData("menuUCL_Lognormal")]
        [InlineData("menuUCL_NonParametric")]
        [InlineData("menuUCL_All")]
        [InlineData("menuBS_Normal")]
        [InlineData("menuBS_Gamma")]
        [InlineData("menuBS_Lognormal")]
        [InlineData("menuBS_NonParametric")]
        [InlineData("menuBS_All")]
        public void Too_few_values_or_a_column_of_text_is_not_processed(string menuItem)
        {
            // Two numbers are too few. Six text cells read as no numbers at all, so the same
            // warning reports 0 observations.
            NotProcessed(menuItem, new[] { "1", "2" }, null, "Warning: This data set only has 2 observations!");
            NotProcessed(menuItem, new[] { "a", "b", "c", "d", "e", "f" }, null, "Warning: This data set only has 0 observations!");
        }

        /// <summary>
        /// The gamma and nonparametric UCL jobs report the empty detect set in their own words; the
        /// others share one warning.
        /// </summary>
        [Theory]
        [InlineData("menuUCL_WND_Normal", "Warning: All observations are Non-Detects (NDs)")]
        [InlineData("menuUCL_WND_Gamma", "Insufficient Detected observations - cannot derive gamma Statistics")]
        [InlineData("menuUCL_WND_Lognormal", "Warning: All observations are Non-Detects (NDs)")]
        [InlineData("menuUCL_WND_Non_Parametric", "Dataset has no Detected Values.")]
        [InlineData("menuUCL_WND_All", "Warning: All observations are Non-Detects (NDs)")]
        [InlineData("menuBS_WND_Normal", "Warning: All observations are Non-Detects (NDs)")]
        [InlineData("menuBS_WND_Gamma", "Warning: All observations are Non-Detects (NDs)")]
        [InlineData("menuBS_WND_Lognormal", "Warning: All observations are Non-Detects (NDs)")]
        [InlineData("menuBS_WND_NonParametric", "Warning: All observations are Non-Detects (NDs)")]
        [InlineData("menuBS_WND_All", "Warning: All observations are Non-Detects (NDs)")]
        public void Nondetect_jobs_stop_on_a_column_of_nondetects_only(string menuItem, string warning)
        {
            // All six flags are 0, so every value is a nondetect and no detected data are left.
            NotProcessed(menuItem, new[] { "1", "2", "3", "4", "5", "6" }, new[] { "0", "0", "0", "0", "0", "0" }, warning);
        }
    }
}
