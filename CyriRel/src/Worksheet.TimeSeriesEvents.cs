/*
 * Handles the menu command for a time-series trend plot whose time axis is a worksheet column. The
 * handler checks the worksheet, asks for X, Y and optional group columns, and reads them through
 * the data access layer. It then aligns and validates them with DC.TimeSeriesFix and calls the
 * event-data body once, or once per group item. The body checks the counts and cleans the series.
 * It fits Theil-Sen and OLS lines, with a trend test when ungrouped, builds the legend with the
 * shared builders, and draws a graph window.
 */
using System.Windows.Forms;
using BlockA;
using BlockC;
using ScoutLib;

namespace CyriRel {
    public partial class Worksheet : Form {
        // -------------------------------------------------------------------------
        private void menuTrendTestTimeSeriesEventAndData_Click(object sender, System.EventArgs e)
        // -------------------------------------------------------------------------
        {
            // Passing true asks for fresh worksheet state before the check; an empty sheet only
            // logs a warning.
            if (dal.isWorksheetEmpty(true)) {
                LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }
            ISelectedData selectedData = GetUserVariablesSelection(SELECTION_FORM.VAR_X_Y_FORM, GUITYPE.TREND_TESTS_TIME_SERIES_EVENT_DATA);
            // A null selection ends the handler with nothing done.
            if (selectedData != null) {
                int Group_Col;
                // X supplies the plotted values and Y the event/time column, as the GetDataColumn
                // calls below show.
                int x_Var_Col = selectedData.GetSelectedXIndex();
                int y_Var_Col = selectedData.GetSelectedYIndex();
                Group_Col = selectedData.GetSelectedGroupIndex();
                // OneGraph is read for every run but only matters when a group column was chosen.
                bool OneGraph = (bool)varValTable[VAR.b_TREND_TESTS_TIME_SERIES_EVENT_DATA_ONE_GRAPH];
                bool GoodData1 = false, GoodGroup = false;
                double[] dataValues = null, myTime = null, Events, time;
                string dataName = "", timeName = "";
                string[] obsNumber = null, tmpGroupVector = null;
                // A negative group index means no group column; GoodGroup is passed as literal
                // true, so the body's group check cannot fail on this path.
                if (Group_Col < 0) {
                    dal.GetDataColumn(x_Var_Col, out dataValues, out dataName);
                    dal.GetDataColumn(y_Var_Col, out myTime, out timeName);
                    int n, m;
                    // Argument mapping into the body: TimeSeriesFix's Events array becomes the
                    // body's Values and its time array the body's Events, and m and n arrive as
                    // the body's n and m.
                    DC.TimeSeriesFix(myTime, dataValues, out GoodData1, out GoodGroup, out m, out n, out time, out Events, out obsNumber);
                    Time_Series_Plots_Event_Data_Body(true, GoodData1, m, n, Events, time, dataName, timeName, obsNumber, tmpGroupVector);
                } else {
                    // One window for all groups: the row-aligned group labels are passed so the
                    // body splits and colors-by-legend per group.
                    if (OneGraph) {
                        tmpGroupVector = Extract.Get_Group_String_Vector(dal, selectedData);
                        dal.GetDataColumn(x_Var_Col, out dataValues, out dataName);
                        dal.GetDataColumn(y_Var_Col, out myTime, out timeName);
                        int n, m;
                        DC.TimeSeriesFix(myTime, dataValues, tmpGroupVector, out GoodGroup, out GoodData1, out m, out n, out time, out Events, out obsNumber);
                        Time_Series_Plots_Event_Data_Body(GoodGroup, GoodData1, m, n, Events, time, dataName, timeName, obsNumber, tmpGroupVector);
                    } else {
                        // Otherwise each group item gets its own window; tmpGroupVector stays
                        // null, so every call is treated as a single ungrouped series.
                        string[] groupItems = Extract.Group_Items(dal, selectedData, Group_Col);
                        int numberOfItems = groupItems.Length;
                        for (int k = 0; k < numberOfItems; k++) {
                            int n, m;  // extract the data for the selected group item
                            // The n and m returned by extraction are overwritten by TimeSeriesFix
                            // on the next line.
                            Extract.Group_Data_Y_Vector(dal, selectedData, groupItems[k], out n, out myTime, out timeName);
                            Extract.Group_Data_X_Vector(dal, selectedData, groupItems[k], out m, out dataValues, out dataName);
                            DC.TimeSeriesFix(myTime, dataValues, out GoodData1, out GoodGroup, out m, out n, out time, out Events, out obsNumber);
                            Time_Series_Plots_Event_Data_Body(true, GoodData1, m, n, Events, time, dataName, timeName, obsNumber, tmpGroupVector);
                        }  // k  - groupItems loop
                    }
                }
            }
        }  // menuTrendTestTimeSeriesEventAndData_Click

        // -------------------------------------------------------------
        private void Time_Series_Plots_Event_Data_Body(bool GoodGroup, bool BadEventData,
		      int n, int m, double[] Values, double[] Events, string ValueName, string EventName,
		      string[] obsNumber, string[] GroupVector)
        // -------------------------------------------------------------
        {
            // Settings come from the event-data option table; there is no start or step value
            // because time comes from the Events column.
            bool Theil_Sen_Line_Option = (bool)varValTable[VAR.b_TREND_TESTS_TIME_SERIES_EVENT_DATA_TS_LINE];
            bool OLS_Line_Option = (bool)varValTable[VAR.b_TREND_TESTS_TIME_SERIES_EVENT_DATA_OLS_LINE];
            double Confidence_Coeff = (double)varValTable[VAR.d_TREND_TESTS_TIME_SERIES_EVENT_DATA_CONFCOEF];
            string title_string = (string)varValTable[VAR.s_TREND_TESTS_TIME_SERIES_EVENT_DATA_TITLE_STRING];
            // -------------------------------------------------------------
            if (n != m) {
                LogMessage.LogError("Number of events does not match number of values - No Time Series Plot graphics produced!");
                return;
            }
            if (BadEventData) {
                LogMessage.LogError("There was missing or bad event data - No Time Series Plot graphics produced!");
                return;
            }
            if (!GoodGroup) {
                LogMessage.LogError("Number of events within the groups didn't match - No Time Series Plot graphics produced!");
                return;
            }
            double S_dt = double.NaN, I_dt = double.NaN, M1, M2, LCL, UCL, OLS_Slope = double.NaN, OLS_Int = double.NaN;
            double[] r, time, dataValues;
            // N keeps the incoming count while n becomes the cleaned count, so the legend's
            // missing-value line shows N - n.
            int var_GT_Zero, N = n;
            string[] tmpGroupVector = null;
            AnalysisStudy[] myLegend = null;
            // -------------------------------------------------------------
            if (GroupVector == null) {   // single group
                // Clean_Time_Series_Data takes the Events values as the time positions instead of
                // building them from settings.
                DC.Clean_Time_Series_Data(N, Events, Values, out n, out time, out dataValues);
                TheilSen.Theil_Sen(n, time, dataValues, out S_dt, out I_dt, out r);
                var_GT_Zero = 0;  int[] T;
                MannKendall.calc_S_Value(n, dataValues, out T);
                // Example: Confidence_Coeff 0.90 gives alpha 0.10 and Q 0.05 for the first
                // interval.
                double alpha = 1.0 - Confidence_Coeff;
                double Q = alpha / 2.0;
                double SD_of_S = TheilSen.SD_of_S(n, dataValues);
                double Calpha = TheilSen.C_Alpha(Q, SD_of_S);
                TheilSen.Theil_Sen_M_Values(n, Calpha, out M1, out M2);
                TheilSen.Theil_Sen_Slope_Confidence_Interval(M1, M2, r, out LCL, out UCL);
                // Same two-pass test as the data-only body: an interval spanning zero gives 0,
                // otherwise the full-alpha interval decides 1, -1 or 0.
                if (LCL * UCL < 0.0) {
                    var_GT_Zero = 0;
                } else {
                    double M1_2, M2_2, LCL2, UCL2;
                    Calpha = TheilSen.C_Alpha(alpha, SD_of_S);
                    TheilSen.Theil_Sen_M_Values(n, Calpha, out M1_2, out M2_2);
                    TheilSen.Theil_Sen_Slope_Confidence_Interval(M1_2, M2_2, r, out LCL2, out UCL2);
                    if (LCL2 > 0.0)
                        var_GT_Zero = 1;
                    else if (UCL2 < 0.0)
                        var_GT_Zero = -1;
                    else
                        var_GT_Zero = 0;
                }
                NR.Narains_Slope_Intercept(n, time, dataValues, out OLS_Slope, out OLS_Int);
                // The first-pass M1, M2, LCL and UCL go into the legend.
                myLegend = get_Single_Event_Data_Time_Series_Legend(N, n,
				  var_GT_Zero, Theil_Sen_Line_Option, OLS_Line_Option, Confidence_Coeff,
				  OLS_Slope, OLS_Int, S_dt, I_dt, M1, M2, LCL, UCL);
            } else {
                string[] grpItems = MatVec.get_Ordered_Group_Items_Vector(n, GroupVector);
                int N0 = n, K = grpItems.Length;
                double[] Int_Vec = new double[K]; double[] S_Vec = new double[K];
                double[] O_Int_Vec = new double[K]; double[] O_S_Vec = new double[K];
                // Grouped rows are cleaned together, and tmpGroupVector keeps the label of each
                // kept row.
                DC.Build_Clean_Time_Series_Data(N0, Events, Values, GroupVector,
				  out n, out time, out dataValues, out tmpGroupVector);
                for (int i = 0; i < K; i++) {
                    double[] time1 = MatVec.get_Group_Data_Vector_From_Full_Data_Vector
					  (n, grpItems[i], tmpGroupVector, time);
                    double[] dataValues1 = MatVec.get_Group_Data_Vector_From_Full_Data_Vector
					  (n, grpItems[i], tmpGroupVector, dataValues);
                    int n1 = time1.Length;
                    // LCL and UCL hold the Theil-Sen outputs here. Int_Vec receives the first
                    // output (the one named S_dt elsewhere) and S_Vec the second. The legend call
                    // below passes Int_Vec in the slope position.
                    TheilSen.Theil_Sen(n1, time1, dataValues1, out LCL, out UCL, out r);
                    NR.Narains_Slope_Intercept(n1, time1, dataValues1, out OLS_Slope, out OLS_Int);
                    S_Vec[i] = UCL;
                    Int_Vec[i] = LCL;
                    O_Int_Vec[i] = OLS_Int;
                    O_S_Vec[i] = OLS_Slope;
                }  // i
                myLegend = get_Multi_Event_Data_Time_Series_Legend(N0, n,
				  K, Theil_Sen_Line_Option, OLS_Line_Option, O_S_Vec, O_Int_Vec,
				  Int_Vec, S_Vec, grpItems);
            }  // else
            // -------------------------------------------------------------
            object[] valArray = new object[1];  valArray[0] = Values;
            object[] timeArray = new object[1]; timeArray[0] = Events;
            // A LicenseException while creating or drawing the graph goes to Graph.Refused, and no
            // window is shown.
            try {
            Graph g1 = (Graph)WindowGenerator.GetInstance().
			  CreateWindow(WINDOW_TYPE.GRAPH, "Time Series");

            CTimeSeries timeSeries = new CTimeSeries(g1.Chart1, title_string,
			  EventName, ValueName, GroupVector, obsNumber, myLegend, timeArray, valArray, false);
            timeSeries.set_Graph(g1);
            if (GroupVector == null) {
                if (OLS_Line_Option)
                    timeSeries.draw_Trend_Line(g1.Chart1, OLS_Slope, OLS_Int, System.Drawing.Drawing2D.DashStyle.Solid,
					  System.Drawing.Color.DarkBlue, "Regression Line");
                if (Theil_Sen_Line_Option)
                    timeSeries.draw_Trend_Line(g1.Chart1, S_dt, I_dt, System.Drawing.Drawing2D.DashStyle.Dash,
					  System.Drawing.Color.Red, "Theil-Sen Trend Line");
            } else {
                // Each group's lines are refitted from the cleaned arrays and drawn in the shared
                // red dashed and dark blue solid styles.
                string[] tmpGrp = MatVec.get_Ordered_Group_Items_Vector(n, GroupVector);
                int K = tmpGrp.Length;
                timeSeries.Display_User_Legend_Box(g1.Chart1, K, tmpGrp);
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
            // Shown only when every line was drawn without a LicenseException.
            g1.Show();
            } catch (System.ComponentModel.LicenseException ex) {
                Graph.Refused(this, ex);
            }
        }  // Time_Series_Plots_Event_Data_Body
    }  // Worksheet class
}  // CyriRel
