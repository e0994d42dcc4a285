/*
 * Tests the chart and trend menu handlers of a worksheet from end to end. Each test fills a
 * worksheet and queues a timer answer for the modal dialog it expects. It then clicks the handler
 * and checks the output window, the chart series and the log panel on main. Answer polls the open
 * forms from inside the modal loop, so it must be queued before the click that opens the dialog.
 * An answer for an Options dialog is queued inside the outer answer, just before the button that
 * opens it. Last, LastLogLine and Refused all read main's navigation list and log text, and Run
 * clears that list before each step.
 */
using System;
using System.Windows.Forms;
using Xunit;
using static CyriRel.Tests.ProgramTests;

namespace CyriRel.Tests
{
    /// <summary>
    /// The graph jobs (box plots, histogram) and the trend tests (OLS regression, Mann-Kendall,
    /// Theil-Sen, time-series plots), each run through its worksheet menu handler with the
    /// selection dialog answered as a user would. Every chart attaches the Statistical extension,
    /// whose licence the engine stand-in refuses: the jobs must log the refusal and keep running.
    /// </summary>
    public class JobsTrendTests
    {
        /// <summary>
        /// The log text each chart job is expected to write after "[Error] "; Refused looks for it
        /// only in the log text added by its own click.
        /// </summary>
        const string Refusal = "The Statistical add-on is not licensed for this chart.";

        /// <summary>Answers the next modal dialog of type T from a timer inside its modal loop.</summary>
        static void Answer<T>(Action<T> act) where T : Form
        {
            // Matches by runtime type, so a form derived from T is also answered; the cast cannot
            // fail because the predicate has already tested f is T.
            Answer(f => f is T, f => act((T)f));
        }

        /// <summary>
        /// A Windows Forms timer ticks from the message loop, including the loop of a modal dialog
        /// shown by ShowDialog, so it can act on a dialog while the click that opened it is still
        /// blocked. The timer is stopped on its first match, so one call answers at most one
        /// dialog; if no form ever matches, it keeps ticking. The timer is returned so a caller can
        /// stop it.
        /// </summary>
        internal static Timer Answer(Func<Form, bool> which, Action<Form> act)
        {
            Timer t = new Timer { Interval = 50 };
            t.Tick += delegate
            {
                // Only visible modal forms are matched, so output and graph windows that are
                // already open are passed over.
                foreach (Form f in Application.OpenForms)
                    if (f.Visible && f.Modal && which(f))
                    {
                        // The timer is stopped before act runs because act may block in a nested
                        // modal loop, for example after clicking Options. A timer still running
                        // would tick again from that loop and answer a second dialog with the same
                        // action.
                        t.Stop();
                        t.Dispose();
                        // If act throws, the form is hidden, which ends its modal loop; the
                        // handler click then returns and the test's own assertions report the
                        // outcome.
                        try { act(f); }
                        catch { f.Hide(); }
                        // Returns right after act, because act can open or close forms and so
                        // change Application.OpenForms while it is being enumerated.
                        return;
                    }
            };
            t.Start();
            return t;
        }

        /// <summary>
        /// Runs a step on the UI thread with an empty navigation list: under Mono the list throws
        /// when WindowGenerator adds its 17th item (selected before it is added).
        /// </summary>
        static void Run(Action step)
        {
            Ui(() =>
            {
                // The tests that compare window counts take their baseline after this clear,
                // inside the same step.
                main.listView1.Items.Clear();
                step();
            });
        }

        /// <summary>Selects the named variable in the dialog's left list and clicks the button.</summary>
        static void Move(Form f, string name, string button)
        {
            // Every item's Selected is set, true only for the matching text, so an earlier
            // selection is dropped. If no item has that text nothing is selected; if several share
            // it, all of them move.
            foreach (ListViewItem i in ((ListView)Field(f, "leftListView")).Items)
                i.Selected = i.Text == name;
            // The button is named by its handler, for example "btnSelectXAxis_Click", and not by
            // its control name.
            Click(f, button);
        }

        /// <summary>
        /// Answers a two-list trend dialog: values to the X list, events to the Y list; with
        /// setOption, first opens the Options dialog, sets one of its text boxes and clicks OK.
        /// </summary>
        static void AnswerXY<T>(string values, string events, Action<TextBox> setOption = null, string box = "textBoxConfLevel") where T : Form
        {
            // The outer answer does its work while the selection dialog's modal loop is running,
            // after the menu handler has opened it.
            Answer<T>(f =>
            {
                if (setOption != null)
                {
                    // Queued before btnOptions is clicked because that click blocks in the Options
                    // dialog until this answer presses OK. The predicate takes the first modal
                    // form that is not the selection dialog, which here is the Options dialog.
                    Answer(o => !(o is T), o =>
                    {
                        setOption((TextBox)Field(o, box));
                        Click(o, "buttonOK_Click");
                    });
                    Click(f, "btnOptions_Click");
                }
                // The variables are moved only after the Options click has returned, so the
                // selection dialog is back in front when they are chosen.
                Move(f, values, "btnSelectXAxis_Click");
                // A null events name leaves the Y list empty; the Mann-Kendall test without events
                // relies on this.
                if (events != null)
                    Move(f, events, "btnSelectYAxis_Click");
                Click(f, "btnOK_Click");
            });
        }

        /// <summary>
        /// Answers the one-list dialog of the box plot and histogram by moving a single variable to
        /// the right and pressing OK.
        /// </summary>
        static void AnswerVariables(string name)
        {
            Answer<VariableSelectionForm>(f =>
            {
                Move(f, name, "btnRight_Click");
                Click(f, "btnOK_Click");
            });
        }

        /// <summary>
        /// Scans the navigation list from its end, so it returns the newest window whose Tag is a T
        /// (or derives from T). It returns null when there is none. Tests compare the result from
        /// before and after a click with Assert.Same to show that no new window was made.
        /// </summary>
        static T Last<T>() where T : class
        {
            ListView list = main.listView1;
            for (int i = list.Items.Count - 1; i >= 0; i--)
                if (list.Items[i].Tag is T)
                    return (T)list.Items[i].Tag;
            return null;
        }

        static string LastLogLine()
        {
            // Trailing newlines are trimmed so the last element is the last written line and not
            // an empty string; an empty log gives the single element "".
            string[] lines = main.richTextBox1.Text.TrimEnd('\n').Split('\n');
            return lines[lines.Length - 1];
        }

        /// <summary>
        /// Runs a handler that draws a chart and checks that the refusal reached the log panel
        /// and that a new, unshown graph window was made; returns that window.
        /// </summary>
        static Graph Refused(Worksheet ws, string handler)
        {
            // The log length is taken before the click so that Substring covers only this job's
            // text, and a refusal logged by an earlier test cannot satisfy the Contains check.
            int logged = main.richTextBox1.TextLength;
            Graph g = GraphMadeBy(() => Click(ws, handler));
            Assert.NotNull(g);
            Assert.False(g.Visible);
            Assert.Contains("[Error] " + Refusal, main.richTextBox1.Text.Substring(logged));
            return g;
        }

        /// <summary>
        /// Reads only series 0 of the chart, points 0 to count - 1, so a test can compare exactly
        /// the values it typed.
        /// </summary>
        static double[] ChartSeries(Graph g, int count)
        {
            double[] v = new double[count];
            for (int j = 0; j < count; j++)
                v[j] = g.Chart1.Value[0, j];
            return v;
        }

        /// <summary>
        /// Column 0 holds the events t = 1..6 and column 1 the values v. Of the 15 pairs of v, 13
        /// rise and 2 fall (3 to 2 and 7 to 6), which gives the S = 11 used by the Mann-Kendall
        /// tests.
        /// </summary>
        static Worksheet TrendSheet()
        {
            Worksheet ws = NewWorksheet("Trend");
            Type(ws, 0, "t", "1", "2", "3", "4", "5", "6");
            Type(ws, 1, "v", "1", "3", "2", "5", "7", "6");
            return ws;
        }

        // The box plot and the histogram load the user's values into the chart before the attach.
        [Fact]
        public void Box_plot_full_loads_the_values_then_logs_the_refused_chart()
        {
            Run(() =>
            {
                // The flag is set before the handler runs so the job reads a known value, whatever
                // an earlier test left.
                Set(VAR.b_GF_BOXPLOT_FULL_GRP_FLAG, false);
                Worksheet ws = NewWorksheet("Box");
                Type(ws, 0, "a", "3", "1", "2", "6");
                // Queued before the click, which blocks in the selection dialog until the answer
                // presses OK.
                AnswerVariables("a");
                Graph g = Refused(ws, "menuG_BoxPlot_Full_Click");
                // The full box plot keeps the worksheet order 3 1 2 6, unlike the ND box plot,
                // which sorts.
                Assert.Equal(new double[] { 3, 1, 2, 6 }, ChartSeries(g, 4));
                // The series legend is the selected variable's name.
                Assert.Equal("a", g.Chart1.SerLeg[0]);
            });
        }

        // With NDs the box takes all values, sorted: 3 1 2 6 -> 1 2 3 6.
        [Fact]
        public void Box_plot_with_NDs_loads_the_sorted_values_then_logs_the_refused_chart()
        {
            Run(() =>
            {
                Set(VAR.b_GF_BOXPLOT_WND_GRP_FLAG, false);
                Worksheet ws = NewWorksheet("BoxND");
                Type(ws, 0, "a", "3", "1", "2", "6");
                // The D_ column marks each value: 1 for detected, 0 for nondetect. So 3 and 2 are
                // detected, and 1 and 6 are not. The box still takes all four values.
                Type(ws, 1, "D_a", "1", "0", "1", "0");
                AnswerVariables("a");
                Graph g = Refused(ws, "menuG_BoxPlot_WND_Click");
                Assert.Equal(new double[] { 1, 2, 3, 6 }, ChartSeries(g, 4));
            });
        }

        [Fact]
        public void Histogram_loads_the_values_then_logs_the_refused_chart()
        {
            Run(() =>
            {
                Set(VAR.b_HISTO_GRP_FLAG, false);
                Worksheet ws = NewWorksheet("Histo");
                Type(ws, 0, "a", "2.5", "4", "1");
                AnswerVariables("a");
                Graph g = Refused(ws, "menuHistogram_Click");
                // The histogram's series keeps the typed order and the fractional value 2.5.
                Assert.Equal(new double[] { 2.5, 4, 1 }, ChartSeries(g, 3));
            });
        }

        // x = 1..5, y = 2 4 5 4 5: Sxy = 6, Sxx = 10, slope 0.6, intercept 4 - 0.6 * 3 = 2.2;
        // SST = 6, SSR = 0.6 * 6 = 3.6, R-square 0.6, MSE = 2.4 / 3 = 0.8.
        [Fact]
        public void Regression_prints_the_OLS_fit_in_full_and_logs_the_refused_graph()
        {
            Run(() =>
            {
                Set(VAR.b_REGRESSION_XY_GRAPH, false);
                Worksheet ws = NewWorksheet("Reg");
                Type(ws, 0, "x", "1", "2", "3", "4", "5");
                Type(ws, 1, "y", "2", "4", "5", "4", "5");
                // Both answers are queued inside the outer one, so the Options dialog is answered
                // first and the variables are moved after it closes.
                Answer<VariableRegressionForm>(f =>
                {
                    Answer<OptionsRegression>(o =>
                    {
                        ((CheckBox)Field(o, "checkBoxXY")).Checked = true;
                        Click(o, "buttonOK_Click");
                    });
                    Click(f, "btnOptions_Click");
                    Move(f, "y", "btnSelectYAxis_Click");
                    Move(f, "x", "btnSelectXAxis_Click");
                    Click(f, "btnOK_Click");
                });
                Graph g = Refused(ws, "menuRegression_Click");
                Output o = Last<Output>();
                Assert.True(o.Visible);
                // With MSE 0.8, the SE of the intercept is sqrt(0.8 * (1/5 + 9/10)) = 0.938, and
                // 2.2 / 0.938 = 2.345. The SE of the slope is sqrt(0.8 / 10) = 0.283, and 0.6 /
                // 0.283 = 2.121.
                Assert.Equal(new[] { "intercept", "2.2", "0.938", "2.345", "0.101" }, Row(o, 18));
                Assert.Equal(new[] { "x", "0.6", "0.283", "2.121", "0.124" }, Row(o, 19));
                Assert.Equal("0.6", ValueAfter(o, "R Square"));
                Assert.Equal("0.894", ValueAfter(o, "Sqrt(MSE)"));
                // Row 45 is x = 5, with fit 0.6 * 5 + 2.2 = 5.2. Its SE is sqrt(0.8 * (1/5 +
                // 4/10)) = 0.693, and 1.131 with the residual variance added. With t(0.975; 3) =
                // 3.182 this gives 2.995 to 7.405 and 1.599 to 8.801. The residual is 5 - 5.2 =
                // -0.2.
                Assert.Equal(new[] { "5", "5", "5", "5.2", "0.693", "1.131", "2.995", "7.405", "1.599", "8.801", "-0.2" }, Row(o, 45));
                Assert.Equal("Classical Regression", g.Chart1.Titles[0].Text);
            });
        }

        // x = 1..5, y = 1 2 3 2 1: Sxy = 1.6 - 0.2 + 0 + 0.2 - 1.6 = 0, so the slope, SSR and F
        // are 0, and P(F(1, 3) >= 0) = 1.
        [Fact]
        public void Regression_with_a_zero_slope_prints_an_F_p_value_of_one()
        {
            Run(() =>
            {
                Set(VAR.b_REGRESSION_XY_GRAPH, false);
                Worksheet ws = NewWorksheet("RegFlat");
                Type(ws, 0, "x", "1", "2", "3", "4", "5");
                Type(ws, 1, "y", "1", "2", "3", "2", "1");
                Answer<VariableRegressionForm>(f =>
                {
                    Move(f, "y", "btnSelectYAxis_Click");
                    Move(f, "x", "btnSelectXAxis_Click");
                    Click(f, "btnOK_Click");
                });
                // The handler is clicked directly here because only the printed table is checked.
                Click(ws, "menuRegression_Click");
                // Row 20 is the regression line of the table, with the p-value printed to four
                // decimals.
                Assert.Equal(new[] { "Regression", "0", "1", "0", "0", "1.0000" }, Row(Last<Output>(), 20));
            });
        }

        // v = 1 3 2 5 7 6 over t = 1..6: S = 5 + 2 + 3 + 2 - 1 = 11; var S = 6*5*17/18 = 28.33,
        // sd 5.323; z = (11 - 1) / 5.323 = 1.879, p = 1 - Phi(1.879) = 0.0301; table p(6, 11) = 0.028.
        [Fact]
        public void Mann_Kendall_prints_the_test_in_full_and_logs_the_refused_graph()
        {
            Run(() =>
            {
                Set(VAR.b_TREND_TESTS_MANN_KENDALL_GRAPHICS, true);
                Worksheet ws = TrendSheet();
                // The Options box sets the confidence coefficient to 0.9, so the significance
                // level printed below is 1 - 0.9 = 0.1.
                AnswerXY<VariableMannKendallForm>("v", "t", (TextBox box) => box.Text = "0.9");
                Refused(ws, "menuMannKendall_Click");
                Output o = Last<Output>();
                Assert.True(o.Visible);
                Assert.Equal("0.9", ValueAfter(o, "Confidence Coefficient"));
                Assert.Equal("0.1", ValueAfter(o, "Level of Significance"));
                Assert.Equal("11", ValueAfter(o, "Test Value (S)"));
                Assert.Equal("0.0278", ValueAfter(o, "Tabulated p-value"));
                Assert.Equal("5.323", ValueAfter(o, "Standard Deviation of S"));
                Assert.Equal("1.879", ValueAfter(o, "Standardized Value of S"));
                Assert.Equal("0.0301", ValueAfter(o, "Approximate p-value"));
                // The approximate p-value 0.0301 is below 0.1, so the conclusion reports an
                // increasing trend.
                Assert.Equal("Statistically significant evidence of an increasing", Row(o, 28)[0]);
            });
        }

        // The 15 pairwise slopes sorted: -1 -1 .5 .5 .75 1 1 1.333 1.333 1.333 1.5 2 2 2.5 3;
        // median 1.333, intercept median(v) - 1.333 * median(t) = 4 - 4.667 = -0.667.
        // C = 1.96 * 5.323 = 10.43: M1 = (15 - C) / 2 = 2.284, M2 = (15 + C) / 2 + 1 = 12.72;
        // LCL = -1 + 0.284 * 1.5 = -0.575, UCL = 2; the interval holds 0, so no trend.
        [Fact]
        public void Theil_Sen_prints_the_test_in_full_and_logs_the_refused_graph()
        {
            Run(() =>
            {
                Worksheet ws = TrendSheet();
                // No options are set, so the default 95% limits are used.
                AnswerXY<VariableXYForm>("v", "t");
                Graph g = Refused(ws, "menuTheilSen_Click");
                Output o = Last<Output>();
                Assert.True(o.Visible);
                // Six points give 6 * 5 / 2 = 15 pairwise slopes.
                Assert.Equal("15", ValueAfter(o, "Number of Slopes"));
                Assert.Equal("1.333", ValueAfter(o, "Theil-Sen Slope"));
                Assert.Equal("-0.667", ValueAfter(o, "Theil-Sen Intercept"));
                Assert.Equal("2.284", ValueAfter(o, "M1"));
                Assert.Equal("12.72", ValueAfter(o, "M2"));
                Assert.Equal("-0.575", ValueAfter(o, "95% LCL of Slope"));
                Assert.Equal("2", ValueAfter(o, "95% UCL of Slope"));
                // The interval from -0.575 to 2 contains 0, so the conclusion is that the evidence
                // is insufficient.
                Assert.Equal("Insufficient evidence to identify a significant", Row(o, 31)[0]);
                Assert.Equal("t", g.Chart1.AxisX.Title.Text);
                Assert.Equal("v", g.Chart1.AxisY.Title.Text);
            });
        }

        [Fact]
        public void Time_series_data_only_logs_the_refused_graph()
        {
            Run(() =>
            {
                Worksheet ws = TrendSheet();
                // Only the values list is filled, because the data-only plot takes no events
                // variable.
                Answer<VariableTimeSeriesForm>(f =>
                {
                    Move(f, "v", "btnSelectXAxis_Click");
                    Click(f, "btnOK_Click");
                });
                Graph g = Refused(ws, "menuTrendTestTimeSeriesDataOnly_Click");
                Assert.Equal("Time-Series Trend Analysis", g.Chart1.Titles[0].Text);
                Assert.Equal("v", g.Chart1.AxisY.Title.Text);
            });
        }

        // The plot takes its title from its own Options dialog, not from the Theil-Sen options.
        [Fact]
        public void Time_series_event_and_data_uses_its_own_options_and_logs_the_refused_graph()
        {
            Run(() =>
            {
                Worksheet ws = TrendSheet();
                // The option box is named explicitly because this Options dialog sets a title, not
                // a confidence level.
                AnswerXY<VariableXYForm>("v", "t", (TextBox title) => title.Text = "Events and data", "textBoxTitleStr");
                Graph g = Refused(ws, "menuTrendTestTimeSeriesEventAndData_Click");
                Assert.Equal("Events and data", g.Chart1.Titles[0].Text);
                Assert.Equal("t", g.Chart1.AxisX.Title.Text);
            });
        }

        [Theory]
        [InlineData("menuG_BoxPlot_Full_Click")]
        [InlineData("menuG_BoxPlot_WND_Click")]
        [InlineData("menuHistogram_Click")]
        [InlineData("menuRegression_Click")]
        [InlineData("menuMannKendall_Click")]
        [InlineData("menuTheilSen_Click")]
        [InlineData("menuTrendTestTimeSeriesDataOnly_Click")]
        [InlineData("menuTrendTestTimeSeriesEventAndData_Click")]
        public void An_empty_worksheet_is_refused_with_a_warning_before_any_dialog(string handler)
        {
            Run(() =>
            {
                Worksheet ws = NewWorksheet("Empty");
                // Taken after Run's clear, so an equal count afterwards shows that the handler
                // opened no window.
                int windows = main.listView1.Items.Count;
                Click(ws, handler);
                // The warning must be the last log line, which shows that nothing was logged after
                // it and no dialog ran.
                Assert.EndsWith("[Warning] Worksheet is empty. Please add data before executing the statistical methods.", LastLogLine());
                Assert.Equal(windows, main.listView1.Items.Count);
            });
        }

        [Fact]
        public void Box_plot_with_NDs_needs_a_detect_column()
        {
            Run(() =>
            {
                Worksheet ws = NewWorksheet("NoD");
                // Only column "a" is typed, with no D_ column, so the ND box plot has no detect
                // flags to read.
                Type(ws, 0, "a", "1", "2");
                int windows = main.listView1.Items.Count;
                Click(ws, "menuG_BoxPlot_WND_Click");
                Assert.Contains("[Warning] Worksheet does not have a valid ND column", LastLogLine());
                Assert.Equal(windows, main.listView1.Items.Count);
            });
        }

        // A trend dialog keeps itself open while a required list is empty; Cancel then runs nothing.
        [Theory]
        [InlineData("menuRegression_Click", typeof(VariableRegressionForm))]
        [InlineData("menuMannKendall_Click", typeof(VariableMannKendallForm))]
        [InlineData("menuTheilSen_Click", typeof(VariableXYForm))]
        [InlineData("menuTrendTestTimeSeriesDataOnly_Click", typeof(VariableTimeSeriesForm))]
        public void A_trend_dialog_with_no_variable_selected_stays_open_and_cancel_runs_nothing(string handler, System.Type form)
        {
            Run(() =>
            {
                Worksheet ws = TrendSheet();
                int windows = main.listView1.Items.Count;
                bool stayedOpen = false;
                // The predicate is the form type's IsInstanceOfType, so derived dialogs are
                // answered too.
                Answer(form.IsInstanceOfType, f =>
                {
                    Click(f, "btnOK_Click");
                    // Read straight after OK: a dialog that accepted the empty selection would
                    // already be hidden.
                    stayedOpen = f.Visible;
                    Click(f, "btnCancel_Click");
                    // Hiding after Cancel ends the modal loop, whatever Cancel does, so the
                    // handler click returns.
                    f.Hide();
                });
                Click(ws, handler);
                Assert.True(stayedOpen);
                Assert.Equal(windows, main.listView1.Items.Count);
            });
        }

        [Fact]
        public void Mann_Kendall_without_events_prints_the_test_and_warns_that_no_graph_is_drawn()
        {
            Run(() =>
            {
                Set(VAR.b_TREND_TESTS_MANN_KENDALL_GRAPHICS, true);
                Worksheet ws = TrendSheet();
                AnswerXY<VariableMannKendallForm>("v", null);
                // Taken after the answer is queued but before the click, so only this job's log
                // text is searched.
                int logged = main.richTextBox1.TextLength;
                Click(ws, "menuMannKendall_Click");
                Assert.Equal("11", ValueAfter(Last<Output>(), "Test Value (S)"));
                Assert.Contains("[Warning] No events variable was selected", main.richTextBox1.Text.Substring(logged));
            });
        }

        // A blank value cell leaves 5 values against 6 events: the test is printed, the graph is not.
        [Fact]
        public void Mann_Kendall_and_Theil_Sen_with_fewer_values_than_events_log_the_mismatch()
        {
            Run(() =>
            {
                Worksheet ws = TrendSheet();
                // Retyping column 1 with a blank third cell leaves 5 numeric values against 6
                // events.
                Type(ws, 1, "v", "1", "3", "", "5", "7", "6");
                AnswerXY<VariableMannKendallForm>("v", "t");
                Click(ws, "menuMannKendall_Click");
                Assert.Equal("5", ValueAfter(Last<Output>(), "Number of Values"));
                Assert.Equal("6", ValueAfter(Last<Output>(), "Number of Events"));
                Assert.Contains("[Error] Number of events does not match number of values - No Mann-Kendall", main.richTextBox1.Text);
                // The second answer is queued only after the Mann-Kendall job has returned, so it
                // cannot be taken by the first dialog.
                AnswerXY<VariableXYForm>("v", "t");
                Click(ws, "menuTheilSen_Click");
                Assert.EndsWith("[Error] Number of events does not match number of values - No Theil-Sen trend test graphics produced!", LastLogLine());
                Assert.Null(ValueAfter(Last<Output>(), "Number of Values"));
            });
        }

        // A column of text reads as all missing: no values against four events.
        [Fact]
        public void Mann_Kendall_on_a_column_of_text_prints_no_values_and_draws_no_graph()
        {
            Run(() =>
            {
                Worksheet ws = NewWorksheet("Text");
                Type(ws, 0, "t", "1", "2", "3", "4");
                Type(ws, 1, "w", "a", "b", "c", "d");
                AnswerXY<VariableMannKendallForm>("w", "t");
                // Taken before the click; Assert.Same below shows that the job added no graph
                // window.
                Graph before = Last<Graph>();
                Click(ws, "menuMannKendall_Click");
                Assert.Equal("0", ValueAfter(Last<Output>(), "Number of Values"));
                Assert.Equal("N/A", ValueAfter(Last<Output>(), "Mean"));
                Assert.Same(before, Last<Graph>());
            });
        }

        [Fact]
        public void Time_series_event_and_data_with_fewer_events_than_values_logs_the_mismatch()
        {
            Run(() =>
            {
                Worksheet ws = TrendSheet();
                // A blank last event leaves 5 events against 6 values, the reverse of the mismatch
                // tested above.
                Type(ws, 0, "t", "1", "2", "3", "4", "5", "");
                AnswerXY<VariableXYForm>("v", "t");
                Graph before = Last<Graph>();
                Click(ws, "menuTrendTestTimeSeriesEventAndData_Click");
                Assert.EndsWith("[Error] Number of events does not match number of values - No Time Series Plot graphics produced!", LastLogLine());
                Assert.Same(before, Last<Graph>());
            });
        }

        // The selection dialog of the box plot and histogram answers an empty choice with a message.
        [Fact]
        public void Box_plot_with_no_variable_selected_shows_the_rule_and_cancel_runs_nothing()
        {
            Run(() =>
            {
                Worksheet ws = TrendSheet();
                int windows = main.listView1.Items.Count;
                bool ruleShown = false, stayedOpen = false;
                Answer<VariableSelectionForm>(f =>
                {
                    // Queued before OK, because OK blocks in the message box it raises. Any modal
                    // form other than the selection dialog counts as that message, and closing it
                    // returns control to the answer.
                    Answer(m => m != f, m => { ruleShown = true; m.Close(); });
                    Click(f, "btnOK_Click");
                    stayedOpen = f.Visible;
                    Click(f, "btnCancel_Click");
                });
                // The full box plot stands for the selection dialog that it shares with the ND box
                // plot and the histogram.
                Click(ws, "menuG_BoxPlot_Full_Click");
                Assert.True(ruleShown);
                Assert.True(stayedOpen);
                Assert.Equal(windows, main.listView1.Items.Count);
            });
        }
    }
}
