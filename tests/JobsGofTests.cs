using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static CyriRel.Tests.ProgramTests;

namespace CyriRel.Tests
{
    /// <summary>
    /// The goodness-of-fit jobs (Q-Q plots with their test, the G.O.F. statistics tables) and the
    /// multi Q-Q graphs, run from the worksheet's menu items through the variable selection
    /// dialog. A graph job draws its points into the chart and then attaches the Statistical
    /// extension, which the engine stand-in refuses; the refusal goes to the log panel.
    /// </summary>
    public class JobsGofTests
    {
        // Blom positions (i - 0.375) / (n + 0.25) and their standard normal quantiles.
        // n = 5: p = 0.1190, 0.3095, 0.5, 0.6905, 0.8810.
        static readonly double[] Blom5 = { -1.17976, -0.49720, 0, 0.49720, 1.17976 };
        // n = 6: p = 0.10, 0.26, 0.42, 0.58, 0.74, 0.90.
        static readonly double[] Blom6 = { -1.28155, -0.64335, -0.20189, 0.20189, 0.64335, 1.28155 };

        const string Refused = "The Statistical add-on is not licensed for this chart.";
        const string Unusable = "Encountered problems with data in column: Lead. Check the data!";

        /// <summary>
        /// Answers the variable selection dialog from a timer: moves Lead to the selected
        /// list, picks the group variable when given and presses OK.
        /// </summary>
        static Timer SelectLead(string group = null)
        {
            Timer timer = new Timer { Interval = 20 };
            timer.Tick += delegate
            {
                VariableSelectionForm f = Application.OpenForms.OfType<VariableSelectionForm>().LastOrDefault(x => x.Visible);
                if (f == null)
                    return;
                timer.Dispose();
                ListView left = (ListView)f.Controls.Find("leftListView", true)[0];
                foreach (ListViewItem i in left.Items)
                    i.Selected = i.Text == "Lead";
                ((Button)f.Controls.Find("btnRight", true)[0]).PerformClick();
                if (group != null)
                {
                    ComboBox groups = (ComboBox)f.Controls.Find("comboBoxSelectedGroupVariable", true)[0];
                    groups.SelectedItem = groups.Items.Cast<Variable>().First(v => v.variableName == group);
                }
                ((Button)f.Controls.Find("btnOK", true)[0]).PerformClick();
            };
            timer.Start();
            return timer;
        }

        /// <summary>The graph window that the last Run made.</summary>
        static Graph graph;

        /// <summary>
        /// Types Lead (and D_Lead, and a group column G, when given) into a new worksheet, performs
        /// the menu item (grouped by G when given) and returns the log panel's text. The navigation
        /// list is emptied first (Mono fails when it grows past 16 items).
        /// </summary>
        static string Run(string menuItem, string lead, string dLead = null, string g = null)
        {
            main.listView1.Items.Clear();
            Worksheet ws = NewWorksheet("Gof");
            if (lead != null)
                Type(ws, 0, "Lead", lead.Split(' '));
            if (dLead != null)
                Type(ws, 1, "D_Lead", dLead.Split(' '));
            if (g != null)
                Type(ws, 2, "G", g.Split(' '));
            main.richTextBox1.Clear();
            using (SelectLead(g == null ? null : "G"))
                graph = GraphMadeBy(((MenuItem)Field(ws, menuItem)).PerformClick);
            return main.richTextBox1.Text;
        }

        static object LastWindow()
        {
            return main.listView1.Items.Count == 0 ? null : main.listView1.Items[main.listView1.Items.Count - 1].Tag;
        }

        /// <summary>
        /// Checks the refusal in the log and the one series of the graph window: its Y values
        /// against y, its X values against x ("gamma" for gamma quantiles, which are checked to
        /// be positive and rising). A y entry "?" is only checked to lie below the next value.
        /// </summary>
        static void AssertPlot(string log, string y, object x, string legend = "Lead")
        {
            Assert.Contains("[Error] " + Refused, log);
            SysaVo.ChartFX.Chart chart = graph.Chart1;
            string[] ys = y.Split(' ');
            Assert.Equal(1, chart.NSeries);
            Assert.Equal(legend, chart.SerLeg[0]);
            Assert.Equal(ys.Length, chart.NValues);
            for (int j = 0; j < ys.Length; j++)
            {
                if (ys[j] == "?")
                    Assert.InRange(chart.Value[0, j], 0, chart.Value[0, j + 1]);
                else
                    Assert.Equal(double.Parse(ys[j]), chart.Value[0, j], 3);
                if (x is double[])
                    Assert.Equal(((double[])x)[j], chart.XValue[0, j], 3);
                else if (j > 0)
                    Assert.InRange(chart.XValue[0, j], chart.XValue[0, j - 1], double.MaxValue);
            }
            if (!(x is double[]))
                Assert.True(chart.XValue[0, 0] > 0);
        }

        // Lead = 1..5. ln 2 = 0.69315, ln 3 = 1.09861, ln 4 = 1.38629, ln 5 = 1.60944.
        [Theory]
        [InlineData("menuGOF_FULL_Normal", "1 2 3 4 5", true)]
        [InlineData("menuGOF_FULL_Gamma", "1 2 3 4 5", false)]
        [InlineData("menuGOF_FULL_Lognormal", "0 0.69315 1.09861 1.38629 1.60944", true)]
        [InlineData("menuMQQ_FULL", "1 2 3 4 5", true)]
        public void Full_data_QQ_plots_plot_the_ordered_data_against_the_quantiles(string menuItem, string y, bool normal)
        {
            Ui(() => AssertPlot(Run(menuItem, "1 2 3 4 5"), y, normal ? Blom5 : (object)"gamma"));
        }

        // Lead = 2..7, the 2 a nondetect. Excluding NDs plots the detects 3..7 at their places
        // 2..6 of n = 6. DL/2 puts the ND at 1.
        // ROS: the ND at plotting position (1/6) / 2 = 0.0833 (z = -1.3830); the detects at
        // 1/6 + (5/6) r / 6, r = 1..5, z = -0.5085, -0.1397, 0.2104, 0.5895, 1.0853 (mean 0.2474,
        // Sxx 1.5417). Normal ROS: 3..7 on z gives slope 3.9168 / 1.5417 = 2.5406, intercept
        // 5 - 2.5406 * 0.2474 = 4.3715, ND 4.3715 - 2.5406 * 1.3830 = 0.8579 (ln -0.15328).
        // Log ROS: ln 3..7 on z gives slope 0.81683 / 1.5417 = 0.52983, intercept 1.43532,
        // ND exp(1.43532 - 0.52983 * 1.3830) = exp(0.70260) = 2.0190.
        // ln 3..7 = 1.09861 1.38629 1.60944 1.79176 1.94591.
        [Theory]
        [InlineData("menuGOF_WND_Normal", "3 4 5 6 7", "normal from 2")]
        [InlineData("menuGOF_WND_Gamma", "3 4 5 6 7", "gamma")]
        [InlineData("menuGOF_WND_Lognormal", "1.09861 1.38629 1.60944 1.79176 1.94591", "normal from 2")]
        [InlineData("menuGOF_WND_DL2_Normal", "1 3 4 5 6 7", "normal")]
        [InlineData("menuGOF_WND_DL2_Gamma", "1 3 4 5 6 7", "gamma")]
        [InlineData("menuGOF_WND_DL2_Lognormal", "0 1.09861 1.38629 1.60944 1.79176 1.94591", "normal")]
        [InlineData("menuGOF_WND_NROS_Normal", "0.8579 3 4 5 6 7", "normal")]
        [InlineData("menuGOF_WND_NROS_Gamma", "0.8579 3 4 5 6 7", "gamma")]
        [InlineData("menuGOF_WND_NROS_Lognormal", "-0.15328 1.09861 1.38629 1.60944 1.79176 1.94591", "normal")]
        [InlineData("menuGOF_WND_ROS_Normal", "2.0190 3 4 5 6 7", "normal")]
        [InlineData("menuGOF_WND_ROS_Gamma", "2.0190 3 4 5 6 7", "gamma")]
        [InlineData("menuGOF_WND_ROS_Lognormal", "0.70260 1.09861 1.38629 1.60944 1.79176 1.94591", "normal")]
        [InlineData("menuGOF_WND_GROS_Normal", "? 3 4 5 6 7", "normal")]
        [InlineData("menuGOF_WND_GROS_Gamma", "? 3 4 5 6 7", "gamma")]
        [InlineData("menuGOF_WND_GROS_Lognormal", "? 1.09861 1.38629 1.60944 1.79176 1.94591", "normal")]
        public void QQ_plots_with_nondetects_plot_the_detects_and_the_ND_values_of_their_method(string menuItem, string y, string x)
        {
            object quantiles = x == "gamma" ? "gamma" : x == "normal" ? Blom6 : (object)Blom6.Skip(1).ToArray();
            Ui(() => AssertPlot(Run(menuItem, "2 3 4 5 6 7", "0 1 1 1 1 1"), y, quantiles));
        }

        // The Non-Detects choice of the options dialog: 1 leaves the ND out (detects at Blom5),
        // 2 plots it at its DL, 3 at DL/2.
        [Theory]
        [InlineData(1, "3 4 5 6 7")]
        [InlineData(2, "2 3 4 5 6 7")]
        [InlineData(3, "1 3 4 5 6 7")]
        public void Multi_QQ_with_nondetects_shows_them_as_the_options_dialog_says(int ndCode, string y)
        {
            Ui(() =>
            {
                Set(VAR.i_MQQ_WND_ND_CODE, ndCode);
                AssertPlot(Run("menuMQQ_WND", "2 3 4 5 6 7", "0 1 1 1 1 1"), y, ndCode == 1 ? Blom5 : Blom6);
                Set(VAR.i_MQQ_WND_ND_CODE, 2);
            });
        }

        // The test text of the plot (a study box drawn after the extension attaches), on
        // Lead = 2..8 with the 2 a nondetect. W(0.05; 7) = 0.803; W as the program computes it
        // (7 to 2000 values): twice the Blom scores for n = 7 (0, 0.7058, 1.5164 and their
        // negatives), the end ones replaced by w with w^2 = p2 S / (1 - 2 p2), S = 5.5953 the
        // sum of squares of the inner ones, p2 = 49/55 sqrt(e/9 (8/9)^5) = 0.36473, so w = 2.7465;
        // scaled to unit length: 0.6039, 0.3334, 0.1552, 0 (and negatives).
        // DL/2, 1 3..8: b = 0.6039 * 7 + 0.3334 * 4 + 0.1552 * 2 = 5.8713, SS = 34.857, W = 0.989.
        // Normal ROS: the ND at (1/7) / 2 (z = -1.4652), the detects at 1/7 + (6/7) r / 7,
        // z = -0.6271 -0.2851 0.0256 0.3387 0.6911 1.1628; 3..8 on z: slope 6.0956 / 2.1354 =
        // 2.8546, intercept 4.8786, ND 0.6961; b = 0.6039 * 7.3039 + 1.3336 + 0.3104 = 6.0548,
        // SS = 37.283, W = 0.983.
        [Theory]
        [InlineData("DL2", "Exact Test Value = 0.989", 14)]
        [InlineData("NROS", "Exact Test Value = 0.983", 12)]
        public void QQ_plots_with_nondetects_carry_the_Shapiro_Wilk_test_of_their_values(string method, string exact, int lines)
        {
            double[] data = { 2, 3, 4, 5, 6, 7, 8 }, detects = { 0, 1, 1, 1, 1, 1, 1 }, x, y, dxy;
            string[] legend;
            StatsLibOutputFormatter slof = new StatsLibOutputFormatter();
            if (method == "DL2")
                slof.menuGOF_WND_DL2_Normal(data, detects, VarValTable.CreateInstance(), out x, out y, out dxy, out legend);
            else
                slof.menuGOF_WND_NROS_Normal(data, detects, VarValTable.CreateInstance(), out x, out y, out dxy, out legend);
            Assert.Equal(lines, legend.Length);
            Assert.Equal(new[] { "n = 7", "Shapiro-Wilk Test", exact, "Critical Val(0.05) = 0.803", "Data Appear Normal" },
                new[] { legend[0], legend[6], legend[7], legend[8], legend[9] });
            // the approximate test and its p-value follow the exact one
            Assert.StartsWith("Approx. Test Value = 0.9", legend[10]);
            Assert.InRange(double.Parse(legend[11].Substring("p-Value = ".Length)), 0.5, 1);
        }

        // 1..6 with the 1 a nondetect: Normal ROS puts the ND at -0.142 (see below), so the gamma
        // fit of the estimates is refused, with no legend of gamma statistics.
        [Fact]
        public void Gamma_QQ_of_Normal_ROS_estimates_refuses_a_negative_estimate()
        {
            double[] x, y, dxy;
            string[] legend;
            new StatsLibOutputFormatter().menuGOF_WND_NROS_Gamma(new double[] { 1, 2, 3, 4, 5, 6 }, new double[] { 0, 1, 1, 1, 1, 1 },
                VarValTable.CreateInstance(), out x, out y, out dxy, out legend);
            Assert.Null(legend);
            Assert.Empty(y);
        }

        static string[] RowOf(Output o, string label)
        {
            for (int r = 0; r < 200; r++)
            {
                string[] row = Row(o, r);
                if (row.Length > 0 && row[0] == label)
                    return row;
            }
            return null;
        }

        // Lead = 1..7: mean 4, SD sqrt(28 / 6) = 2.160. Shapiro-Wilk with the coefficients above:
        // b = 0.6039 * 6 + 0.3334 * 4 + 0.1552 * 2 = 5.2674, W = 27.745 / 28 = 0.991,
        // W(0.05; 7) = 0.803. Lilliefors: the
        // largest gap is 2/7 - Phi(-2 / 2.160) = 0.2857 - 0.1773 = 0.108. Gamma: A = ln 4 -
        // ln(5040) / 7 = 0.168414; k hat solves ln k - psi(k) = A, with ln k - psi(k) =
        // 1/(2k) + 1/(12k^2) - 1/(120k^4) + ...: k hat = 3.1256; k* = 4/7 k hat + 2/21 = 1.881.
        [Fact]
        public void GOF_statistics_for_full_data_list_the_tests_of_each_distribution()
        {
            Ui(() =>
            {
                Assert.Contains("Goodness-of-Fit Statistics for Full Data", Run("menuGOF_FULL_GOF_Stats", "1 2 3 4 5 6 7"));
                Output o = (Output)LastWindow();
                Assert.Equal("4", ValueAfter(o, "Mean of Raw Data"));
                Assert.Equal("2.16", ValueAfter(o, "Standard Deviation of Raw Data"));
                Assert.Equal("0.991", ValueAfter(o, "Shapiro Wilk Test Statistic"));
                Assert.Equal("0.803", ValueAfter(o, "Shapiro Wilk Critical (0.95) Value"));
                Assert.Equal("0.108", ValueAfter(o, "Lilliefors Test Statistic"));
                Assert.Equal("1.881", ValueAfter(o, "Kstar"));
                Assert.NotNull(RowOf(o, "Data appear Normal at (0.05) Significance Level"));
            });
        }

        // Lead = 2..8, the 2 a nondetect: detects 3..8 (mean 5.5, median 5.5, SD 1.871; six
        // values, too few for Shapiro-Wilk); NDs = DL/2 gives 1 3..8, mean 34 / 7 = 4.857, W = 0.989;
        // Normal ROS gives 0.6961 3..8, mean 33.696 / 7 = 4.814, W = 0.983; W(0.05; 7) = 0.803.
        [Fact]
        public void GOF_statistics_with_nondetects_compare_the_ways_of_treating_them()
        {
            Ui(() =>
            {
                Assert.Contains("Goodness-of-Fit Statistics for data with Non-Detects", Run("menuGOF_WND_GOF_Stats", "2 3 4 5 6 7 8", "0 1 1 1 1 1 1"));
                Output o = (Output)LastWindow();
                Assert.Equal(new[] { "Raw Statistics", "7", "0", "7", "6", "1", "14.29%" }, RowOf(o, "Raw Statistics"));
                Assert.Equal(new[] { "Statistics (Detects Only)", "6", "3", "8", "5.5", "5.5", "1.871" }, RowOf(o, "Statistics (Detects Only)"));
                Assert.Equal("4.857", RowOf(o, "Statistics (All: NDs treated as DL/2 value)")[4]);
                Assert.Equal("4.814", RowOf(o, "Statistics (Normal ROS Estimated Data)")[4]);
                Assert.Equal(new[] { "Shapiro-Wilks (Detects Only)", "N/A", "N/A" }, RowOf(o, "Shapiro-Wilks (Detects Only)"));
                Assert.Equal(new[] { "Shapiro-Wilks (NDs = DL/2)", "0.989", "0.803", "Data Appear Normal" }, RowOf(o, "Shapiro-Wilks (NDs = DL/2)"));
                Assert.Equal(new[] { "Shapiro-Wilks (Normal ROS Estimates)", "0.983", "0.803", "Data Appear Normal" }, RowOf(o, "Shapiro-Wilks (Normal ROS Estimates)"));
            });
        }

        [Theory]
        [InlineData("menuGOF_FULL_Normal")]
        [InlineData("menuGOF_WND_DL2_Normal")]
        [InlineData("menuGOF_FULL_GOF_Stats")]
        [InlineData("menuMQQ_WND")]
        public void Jobs_on_an_empty_worksheet_only_warn(string menuItem)
        {
            Ui(() =>
            {
                Assert.Contains("[Warning] Worksheet is empty.", Run(menuItem, null));
                Assert.IsType<Worksheet>(LastWindow());
            });
        }

        [Theory]
        [InlineData("menuGOF_WND_NROS_Normal")]
        [InlineData("menuGOF_WND_GOF_Stats")]
        [InlineData("menuMQQ_WND")]
        public void Jobs_with_nondetects_need_a_D_column(string menuItem)
        {
            Ui(() =>
            {
                Assert.Contains("[Warning] Worksheet does not have a valid ND column with data.", Run(menuItem, "2 3 4 5 6 7"));
                Assert.IsType<Worksheet>(LastWindow());
            });
        }

        // Too few values for a fit (3 < 5); a column of text (no valid values); and Normal ROS estimates a fit cannot take: with
        // 1..6 and the 1 a nondetect, the ND's estimate is 3.3715 - 2.5406 * 1.3830 - 1 = -0.142,
        // below zero, so neither gamma nor lognormal can be fitted.
        [Theory]
        [InlineData("menuGOF_FULL_Normal", "1 2 3", null, Unusable)]
        [InlineData("menuGOF_FULL_Lognormal", "a b c d e", null, "Unable to create output for Lead")]
        [InlineData("menuGOF_WND_NROS_Gamma", "1 2 3 4 5 6", "0 1 1 1 1 1", Unusable)]
        [InlineData("menuGOF_WND_NROS_Lognormal", "1 2 3 4 5 6", "0 1 1 1 1 1", Unusable)]
        public void Columns_a_fit_cannot_use_are_reported_and_not_plotted(string menuItem, string lead, string dLead, string warning)
        {
            Ui(() =>
            {
                string log = Run(menuItem, lead, dLead);
                Assert.Contains("[Warning] " + warning, log);
                Assert.DoesNotContain(Refused, log);
                Assert.IsType<Worksheet>(LastWindow());
            });
        }

        // One plot per group: group a (1 2 3) is too few for a fit (3 < 5) and is reported; group b
        // is the Lead = 2..7 above with the 2 a nondetect, plotted with DL/2 as 1 3..7 at Blom6.
        [Fact]
        public void A_group_a_fit_cannot_use_is_reported_and_the_next_group_is_still_plotted()
        {
            Ui(() =>
            {
                string log = Run("menuGOF_WND_DL2_Normal", "1 2 3 2 3 4 5 6 7", "1 1 1 0 1 1 1 1 1", "a a a b b b b b b");
                Assert.Contains("[Warning] Encountered problems with data in column: Lead (a). Check the data!", log);
                AssertPlot(log, "1 3 4 5 6 7", Blom6, "Lead (b)");
            });
        }

        [Fact]
        public void GOF_statistics_of_a_column_of_text_say_it_was_not_processed()
        {
            Ui(() =>
            {
                Run("menuGOF_FULL_GOF_Stats", "a b c d e");
                Output o = (Output)LastWindow();
                Assert.Equal("0", ValueAfter(o, "Number of Valid Observations"));
                Assert.NotNull(RowOf(o, "The data set for variable Lead was not processed!"));
                Assert.Null(RowOf(o, "Normal Distribution Test Results"));
            });
        }
    }
}
