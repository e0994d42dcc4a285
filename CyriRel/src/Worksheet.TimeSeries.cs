/*
 * Turns a value column into a time-series trend plot. The data-only body cleans the values, fits
 * Theil-Sen and OLS lines, and tests the Theil-Sen slope for a trend when ungrouped. It then
 * builds a text legend and draws everything in a new graph window. Time positions come from the
 * start and step settings rather than from a worksheet column. With a group vector the fits are
 * made per group item, and the legend lists each group's slopes and intercepts instead of a trend
 * verdict. The two legend builders here are also called by the event-data body in the sibling
 * partial file.
 */
using System.Windows.Forms;

using BlockA;
using BlockC;
using ScoutLib;

namespace CyriRel {
    public partial class Worksheet : Form {
        // -------------------------------------------------------------------------
        private void Time_Series_Plots_Data_Only_Body(bool GoodGroup, bool BadData,
			                          int n, double[] Values, string ValueName,
			                          string[] obsNumber, string[] GroupVector)
        // -------------------------------------------------------------------------
        {
            // Settings come from the data-only option table, separate from the event-data
            // procedure's own settings, so the two plots can be configured independently.
            bool Theil_Sen_Line_Option = (bool)varValTable[VAR.b_TREND_TESTS_TIME_SERIES_DATA_ONLY_TS_LINE];
            // Each setting is unboxed with a cast, so a table entry of another type throws
            // InvalidCastException here.
            bool OLS_Line_Option = (bool)varValTable[VAR.b_TREND_TESTS_TIME_SERIES_DATA_ONLY_OLS_LINE];
            double Step_Value = (double)varValTable[VAR.d_TREND_TESTS_TIME_SERIES_DATA_ONLY_STEP_VALUE];
            double Start_Value = (double)varValTable[VAR.d_TREND_TESTS_TIME_SERIES_DATA_ONLY_START_VALUE];
            double Confidence_Coeff = (double)varValTable[VAR.d_TREND_TESTS_TIME_SERIES_DATA_ONLY_CONFCOEF];
            string EventName = (string)varValTable[VAR.s_TREND_TESTS_TIME_SERIES_DATA_ONLY_EVENT_NAME];
            string title_string = (string)varValTable[VAR.s_TREND_TESTS_TIME_SERIES_DATA_ONLY_TITLE_STRING];
            // -------------------------------------------------------------------------
            if (!GoodGroup) {
                BlockA.LogMessage.LogError("Number of observation within the groups didn't match - No Time Series Plot graphics produced!");
                return;
            }
            // -------------------------------------------------------------------------
            double[] r, dataValues;
            // The slope and intercept variables start as NaN so they are definitely assigned for
            // the drawing code below; the grouped path overwrites them once per group.
            double S_dt = double.NaN, I_dt = double.NaN, High_Slope, Low_Slope, High_Int, Low_Int, OLS_Slope = double.NaN, OLS_Int = double.NaN;
            // N keeps the row count as received, because n is overwritten with the count left
            // after cleaning; the legend reports N - n as missing values.
            int var_GT_Zero, N = n;  double[] time;
            string[] tmpGroupVector = null;
            AnalysisStudy[] myLegend = null;
            // -------------------------------------------------------------------------
            if (GroupVector == null) {
                // Cleaning returns the kept count in n and matching time and value arrays.
                // Start_Value and Step_Value are passed in, so the time axis comes from those
                // settings.
                DC.Build_Clean_Time_Series_Data(N, Start_Value, Step_Value, Values,
				  out n, out time, out dataValues);
                // Theil_Sen yields the slope and intercept used for the red line, plus r, which
                // the confidence-interval calls below read.
                TheilSen.Theil_Sen(n, time, dataValues, out S_dt, out I_dt, out r);
                var_GT_Zero = 0;  int[] T;
                MannKendall.calc_S_Value(n, dataValues, out T);
                // Example: Confidence_Coeff 0.95 gives alpha 0.05 and Q 0.025; the first interval
                // is built from Q, the second from alpha.
                double alpha = 1.0 - Confidence_Coeff;
                double Q = alpha / 2.0;
                double SD_of_S = TheilSen.SD_of_S(n, dataValues);
                double Calpha = TheilSen.C_Alpha(Q, SD_of_S);
                TheilSen.Theil_Sen_M_Values(n, Calpha, out Low_Int, out High_Int);
                TheilSen.Theil_Sen_Slope_Confidence_Interval(Low_Int, High_Int, r,
				  out Low_Slope, out High_Slope);
                // Bounds of opposite sign give a negative product, meaning the interval contains
                // zero and the verdict is 0. A bound of exactly zero gives product 0 and falls
                // through to the second check.
                if (Low_Slope * High_Slope < 0.0) {
                    var_GT_Zero = 0;
                } else {
                    double Low_Int2, High_Int2, Low_Slope2, High_Slope2;
                    // Repeats the interval with the full alpha instead of alpha / 2; the
                    // first-pass bounds are kept unchanged for the legend.
                    Calpha = TheilSen.C_Alpha(alpha, SD_of_S);
                    TheilSen.Theil_Sen_M_Values(n, Calpha, out Low_Int2, out High_Int2);
                    TheilSen.Theil_Sen_Slope_Confidence_Interval(Low_Int2, High_Int2, r,
				      out Low_Slope2, out High_Slope2);
                    // Example: second-pass bounds 0.1 and 0.4 give 1, -0.4 and -0.1 give -1, and
                    // -0.1 and 0.2 give 0; the lower bound is checked first.
                    if (Low_Slope2 > 0.0)
                        var_GT_Zero = 1;
                    else if (High_Slope2 < 0.0)
                        var_GT_Zero = -1;
                    else
                        var_GT_Zero = 0;
                }
                // OLS slope and intercept for the blue line come from the same cleaned series as
                // the Theil-Sen fit.
                NR.Narains_Slope_Intercept(n, time, dataValues, out OLS_Slope, out OLS_Int);
                // The legend shows the first-pass bounds (alpha / 2) as M1, M2, LCL and UCL, while
                // var_GT_Zero may come from the second pass.
                myLegend = get_Single_Event_Data_Time_Series_Legend(N, n,
				  var_GT_Zero, Theil_Sen_Line_Option, OLS_Line_Option, Confidence_Coeff,
				  OLS_Slope, OLS_Int, S_dt, I_dt, Low_Int, High_Int, Low_Slope, High_Slope);
            } else {
                // Group items are collected from the uncleaned GroupVector, and their count K
                // sizes the four per-group result vectors.
                string[] grpItems = MatVec.get_Ordered_Group_Items_Vector(n, GroupVector);
                int N0 = n, K = grpItems.Length;
                double[] Int_Vec = new double[K]; double[] S_Vec = new double[K];
                double[] O_Int_Vec = new double[K]; double[] O_S_Vec = new double[K];
                // This overload also returns tmpGroupVector, the labels of the rows kept by
                // cleaning, so labels stay aligned with time and dataValues.
                DC.Build_Clean_Time_Series_Data(N0, Start_Value, Step_Value, Values, GroupVector,
			      out n, out time, out dataValues, out tmpGroupVector);
                // Each group's rows are picked by label from the cleaned arrays and fitted on
                // their own; slot i of each vector belongs to grpItems[i].
                for (int i = 0; i < K; i++) {
                    double[] time1 = MatVec.get_Group_Data_Vector_From_Full_Data_Vector(n,
					  grpItems[i], tmpGroupVector, time);
                    double[] dataValues1 = MatVec.get_Group_Data_Vector_From_Full_Data_Vector
					  (n, grpItems[i], tmpGroupVector, dataValues);
                    int n1 = time1.Length;
                    TheilSen.Theil_Sen(n1, time1, dataValues1, out S_dt, out I_dt, out r);
                    NR.Narains_Slope_Intercept(n1, time1, dataValues1, out OLS_Slope, out OLS_Int);
                    S_Vec[i] = S_dt;
                    Int_Vec[i] = I_dt;
                    O_Int_Vec[i] = OLS_Int;
                    O_S_Vec[i] = OLS_Slope;
                }  // i
                // Only per-group slopes and intercepts go to the legend, in grpItems order; N0 and
                // the cleaned n give the missing-value count.
                myLegend = get_Multi_Event_Data_Time_Series_Legend(N0, n,
				  K, Theil_Sen_Line_Option, OLS_Line_Option, O_S_Vec, O_Int_Vec,
				  S_Vec, Int_Vec, grpItems);
            }  // else
            // -------------------------------------------------------------------------
            object[] valArray = new object[1];  valArray[0] = dataValues;
            object[] timeArray = new object[1]; timeArray[0] = time;
            // A LicenseException thrown from here on is passed to Graph.Refused, and g1.Show is
            // skipped.
            try {
            Graph g1 = (Graph)WindowGenerator.GetInstance().
			  CreateWindow(WINDOW_TYPE.GRAPH, "Time Series");

            // The legend and observation labels built above are handed to the chart when it is
            // constructed.
            CTimeSeries timeSeries = new CTimeSeries(g1.Chart1, title_string,
			  EventName, ValueName, GroupVector, obsNumber, myLegend, timeArray, valArray, false);
            timeSeries.set_Graph(g1);
            // Ungrouped: draws one line per enabled option, using the fits already computed above.
            if (GroupVector == null) {
                if (OLS_Line_Option)
                    timeSeries.draw_Trend_Line(g1.Chart1, OLS_Slope, OLS_Int, System.Drawing.Drawing2D.DashStyle.Solid,
					  System.Drawing.Color.DarkBlue, "Regression Line");
                if (Theil_Sen_Line_Option)
                    timeSeries.draw_Trend_Line(g1.Chart1, S_dt, I_dt, System.Drawing.Drawing2D.DashStyle.Dash,
					  System.Drawing.Color.Red, "Theil-Sen Trend Line");
            } else {
                // Grouped: group labels are gathered again and each group's fits are redone here,
                // rather than read from S_Vec or O_S_Vec.
                string[] tmpGrp = MatVec.get_Ordered_Group_Items_Vector(n, GroupVector);
                int K = tmpGrp.Length;
                timeSeries.Display_User_Legend_Box(g1.Chart1, K, tmpGrp);
                // All groups share one style per method, red dashed for Theil-Sen and dark blue
                // solid for OLS, matching the legend's color headings.
                for (int i = 0; i < K; i++) {   // dim obs for this for subset i
                    double[] time1 = MatVec.get_Group_Data_Vector_From_Full_Data_Vector(n,
					  tmpGrp[i], tmpGroupVector, time);
                    double[] dataValues1 = MatVec.get_Group_Data_Vector_From_Full_Data_Vector(n,
					  tmpGrp[i], tmpGroupVector, dataValues);
                    int n1 = time1.Length;
                    TheilSen.Theil_Sen(n1, time1, dataValues1, out S_dt, out I_dt, out r);
                    if (Theil_Sen_Line_Option)
                        timeSeries.draw_Trend_Line(g1.Chart1, S_dt, I_dt, System.Drawing.Drawing2D.DashStyle.Dash,
						  System.Drawing.Color.Red, "Theil-Sen Trend Line");
                    NR.Narains_Slope_Intercept(n1, time1, dataValues1, out OLS_Slope, out OLS_Int);
                    if (OLS_Line_Option)
                        timeSeries.draw_Trend_Line(g1.Chart1, OLS_Slope, OLS_Int, System.Drawing.Drawing2D.DashStyle.Solid,
						  System.Drawing.Color.DarkBlue, "Regression Line");
                }  // i
            }
            // Reached only after every line is drawn and only if no LicenseException was thrown.
            g1.Show();
            } catch (System.ComponentModel.LicenseException ex) {
                Graph.Refused(this, ex);
            }
        }  // Time_Series_Plots_Data_Only_Body

        // -------------------------------------------------------------------------
        private AnalysisStudy[] get_Single_Event_Data_Time_Series_Legend(int N, int n,
		      int Test, bool TS_Line, bool OLS_Line, double ConfCoef,
		      double OLS_Slope, double OLS_Intercept, double TS_Slope, double TS_Intercept,
		      double M1, double M2, double LCL, double UCL)
        // -------------------------------------------------------------------------
        {
            // Builds a single legend panel as a one-element array; entries appear in the order
            // they are added.
            AnalysisStudy[] myLegend = new AnalysisStudy[] { new AnalysisStudy() };
            // -------------------------------------------------------------------------
            myLegend[0].AddTitle("Time-Series Trend Analysis");
            myLegend[0].AddNameInteger("# Events/Time Periods", N);
            // Example: N = 20 rows with 17 kept after cleaning adds "# Missing Values" 3; nothing
            // is added when no row was dropped.
            if (n < N)
                myLegend[0].AddNameInteger("# Missing Values", N - n);
            // Each section opens with an empty message as a spacer before its title.
            if (OLS_Line) {
                myLegend[0].AddMessage("");
                myLegend[0].AddTitle("OLS Regression Line = Blue");
                myLegend[0].AddNameValue("OLS Regression Slope", OLS_Slope);
                myLegend[0].AddNameValue("OLS Regression Intercept", OLS_Intercept);
            }
            // The trend-test block depends on the Theil-Sen line option, so turning that line off
            // also hides M1, M2, the slope bounds and the verdict.
            if (TS_Line) {
                myLegend[0].AddMessage("");
                myLegend[0].AddTitle("Theil-Sen Trend Line = Red");
                myLegend[0].AddNameValue("Theil-Sen Slope", TS_Slope);
                myLegend[0].AddNameValue("Theil-Sen Intercept", TS_Intercept);
                myLegend[0].AddMessage("");
                myLegend[0].AddTitle("Theil-Sen Trend Analysis");
                // Example: ConfCoef 0.95 is shown as level of significance 0.05.
                myLegend[0].AddNameValue("Level of Significance", 1.0 - ConfCoef);
                myLegend[0].AddNameValue("M1", M1);
                myLegend[0].AddNameValue("M2", M2);
                myLegend[0].AddNameValue("LCL of Slope", LCL);
                myLegend[0].AddNameValue("UCL of Slope", UCL);
                // Test carries the caller's verdict: 0 means no significant trend, negative means
                // decreasing, positive means increasing.
                if (Test == 0) {
                    myLegend[0].AddMessage("Insufficient evidence to identify a significant");
                    myLegend[0].AddMessage("trend at the specified level of significance.");
                } else if (Test < 0) {
                    myLegend[0].AddMessage("Statistically significant evidence of a decreasing");
                    myLegend[0].AddMessage("trend at the specified level of significance.");
                } else {
                    myLegend[0].AddMessage("Statistically significant evidence of an increasing");
                    myLegend[0].AddMessage("trend at the specified level of significance.");
                }
            }
            return myLegend;
        }  // get_Single_Event_Data_Time_Series_Legend

        // -------------------------------------------------------------------------
        private AnalysisStudy[] get_Multi_Event_Data_Time_Series_Legend(int N, int n,
		      int K, bool TS_Line, bool OLS_Line, double[] OLS_S_Vec,
		      double[] OLS_I_Vec, double[] TS_S_Vec, double[] TS_I_Vec, string[] Grp_Items)
        // -------------------------------------------------------------------------
        {
            // Multi-group variant: same header and missing-value count, then one block per group
            // without a trend test.
            AnalysisStudy[] myLegend = new AnalysisStudy[] { new AnalysisStudy() };
            // -------------------------------------------------------------------------
            myLegend[0].AddTitle("Time-Series Trend Analysis");
            myLegend[0].AddNameInteger("# Events/Time Periods", N);
            if (n < N)
                myLegend[0].AddNameInteger("# Missing Values", N - n);
            // The color headings appear once, above the per-group blocks.
            if (OLS_Line)
                myLegend[0].AddTitle("OLS Regression Line = Blue");
            if (TS_Line)
                myLegend[0].AddTitle("Theil-Sen Trend Line = Red");
            // With both line options off, no per-group section is written at all.
            if (OLS_Line || TS_Line) {
                // All four vectors are read in step with Grp_Items, so each must hold at least K
                // entries.
                for (int k = 0; k < K; k++) {
                    myLegend[0].AddMessage("");
                    myLegend[0].AddTitle(Grp_Items[k]);
                    if (OLS_Line) {
                        myLegend[0].AddNameValue("OLS Regression Slope", OLS_S_Vec[k]);
                        myLegend[0].AddNameValue("OLS Regression Intercept", OLS_I_Vec[k]);
                    }
                    if (TS_Line) {
                        myLegend[0].AddNameValue("Theil-Sen Slope", TS_S_Vec[k]);
                        myLegend[0].AddNameValue("Theil-Sen Intercept", TS_I_Vec[k]);
                    }
                }  // k
            }
            return myLegend;
        }  // get_Multi_Event_Data_Time_Series_Legend
    }  // Worksheet class
}
