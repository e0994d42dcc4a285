/*
 * Runs the worksheet's trend analyses and writes each report to an output window, opening a chart
 * beside it when one is wanted. The two menu handlers shown first check that the worksheet holds
 * data and ask the user for variables. They then pull one column or one column per group, clean it
 * through ScoutLib.DC, and pass the cleaned arrays to a body method. The Mann-Kendall and
 * Theil-Sen bodies print a general-statistics block, then their test figures. Each reduces its
 * result to Test (+1 increasing, -1 decreasing, 0 no trend), which picks both the coloured
 * conclusion and the text placed in the chart's AnalysisStudy panel. Settings come from the shared
 * varValTable keyed by VAR, and every chart is built inside a block that catches LicenseException.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace CyriRel
{
    /// <summary>
    /// Summary description for Worksheet.
    /// </summary>
    public partial class Worksheet : System.Windows.Forms.Form
    {
        /// <summary>
        /// Prints one variable's Mann-Kendall report to outF and, when Graphics is set and the
        /// event count equals the value count, opens a chart of Values against Events. S is
        /// computed from Values in the order the caller passes them. Events and obsNumber are used
        /// only for the chart and must be parallel to Values. m is the event count, and zero means
        /// no event variable was chosen. The significance level used throughout is 1 - ConfCoef.
        /// </summary>
        private void Mann_Kendall_Body(
            bool Fp_Flag,
            bool Graphics,
            bool TS_Line,
            bool OLS_Line,
            int n,
            int m,
            double ConfCoef,
            double[] Values,
            double[] Events,
            string TitleStr,
            string ValueName,
            string EventName,
            string[] obsNumber,
            IOutputFormatter outF)
        {
            // The same alignment array is passed to every two-column row so that labels and
            // numbers line up across both sections of the report.
            int[]	two_col_align   = new int[] { 4, 1 };
            // Significance text used in labels, always formatted with the full-precision flag off
            // regardless of Fp_Flag; ConfCoef 0.95 builds it from 0.05.
            string AlphaStr         = ScoutLib.SForm.get_String(false, 1.0 - ConfCoef).Trim();

            // These summaries read only the first n entries of Values; nothing here screens out
            // non-positive values before the geometric mean is taken.
            double Xmin             = ScoutLib.GStat.calc_Minimum(n, Values);
            double Xmax             = ScoutLib.GStat.calc_Maximum(n, Values);
            double Xmean            = ScoutLib.GStat.calc_Mean(n, Values);
            double GeoMean          = ScoutLib.GStat.calc_Geometric_Mean(n, Values);
            double XMedian          = ScoutLib.GStat.calc_Median(n, Values);
            double XSD              = ScoutLib.GStat.calc_Standard_Deviation(n, Values);
            // SEM is derived from n and the XSD already computed rather than from Values, so it
            // has to follow the standard deviation line.
            double XSEM             = ScoutLib.GStat.calc_Standard_Error_of_the_Mean(n, XSD);

            outF.PrintTitleLine(5, ValueName);
            outF.PrintBlankLine(5);
            outF.PrintTitleLine(5, "General Statistics");
            // The event-count row is printed only when an event variable supplied a positive
            // count.
            if(m > 0) {
                outF.PrintTwoColumnLine(two_col_align, "Number of Events", ScoutLib.SForm.get_String(Fp_Flag, (double) m));
            }
                outF.PrintTwoColumnLine(two_col_align, "Number of Values", ScoutLib.SForm.get_String(Fp_Flag, (double) n));
                outF.PrintTwoColumnLine(two_col_align, "Minimum", ScoutLib.SForm.get_String(Fp_Flag, Xmin));
                outF.PrintTwoColumnLine(two_col_align, "Maximum", ScoutLib.SForm.get_String(Fp_Flag, Xmax));
                outF.PrintTwoColumnLine(two_col_align, "Mean", ScoutLib.SForm.get_String(Fp_Flag, Xmean));
                outF.PrintTwoColumnLine(two_col_align, "Geometric Mean", ScoutLib.SForm.get_String(Fp_Flag, GeoMean));
            outF.PrintTwoColumnLine(two_col_align, "Median", ScoutLib.SForm.get_String(Fp_Flag, XMedian));
            outF.PrintTwoColumnLine(two_col_align, "Standard Deviation", ScoutLib.SForm.get_String(Fp_Flag, XSD));
            outF.PrintTwoColumnLine(two_col_align, "SEM", ScoutLib.SForm.get_String(Fp_Flag, XSEM));

            //=====================================================

            int[]   Ranks       = null;
            
            // Test holds the conclusion as +1 for increasing, -1 for decreasing and 0 for no
            // significant trend; it drives both the printed message and the chart panel text.
            int     Test        = 0;

            // S is taken from Values before the graphics branch sorts them by event, so it
            // reflects the caller's order. Ranks is returned alongside S and, with n, is the only
            // input to the standard deviation on the next line.
            int     S_Val       = ScoutLib.MannKendall.calc_S_Value(n, Values, out Ranks);

            double  SD_of_S     = ScoutLib.MannKendall.calc_SD_of_S(n, Ranks);

            // The standardized value combines S with its standard deviation. It is the quantity
            // compared with the large-sample threshold and fed to the normal CDF for the p-value.
            double  std_SD_S    = ScoutLib.MannKendall.calc_Standardized_S_Value(S_Val, SD_of_S);

            // approx_p stays NaN whenever S is zero, because neither branch below assigns it.
            // Crit_Val stays NaN only when n is 23 or more and S is zero.
            double  Crit_Val    = double.NaN;
            double  approx_p    = double.NaN;

            // Below 23 observations the library returns a tabulated p-value for (n, S) rather than
            // a threshold. Crit_Val therefore holds a probability for small samples and a critical
            // value for large ones, and the decision further down has to use the matching
            // comparison.
            if(n < 23) {
                Crit_Val    = ScoutLib.MannKendall.Mann_Kendall_Value(n, S_Val);
            } else if(S_Val < 0) {
                // The large-sample threshold is negated for a negative S so the decision can
                // compare std_SD_S on the same side. A threshold t becomes -t, and std_SD_S must
                // then fall below -t.
                Crit_Val    = -ScoutLib.MannKendall.MK_Large_Sample_Critical_Value(ConfCoef);
            } else if(S_Val > 0) {
                Crit_Val    = ScoutLib.MannKendall.MK_Large_Sample_Critical_Value(ConfCoef);
            }   //  End of if else n < 23

            // The p-value is one-tailed in the direction of S: the lower tail of the standardized
            // value for a negative S, and one minus the CDF for a positive S.
            if(S_Val < 0) {
                approx_p    = ScoutLib.Calc.Normal_CDF(std_SD_S);
            } else if(S_Val > 0) {
                approx_p    = 1.0 - ScoutLib.Calc.Normal_CDF(std_SD_S);
            }   //  End of if else (S_Val < 0) or (S_Val > 0)

            outF.PrintBlankLine(5);
            outF.PrintTitleLine(5, "Mann-Kendall Test");
                outF.PrintTwoColumnLine(two_col_align, "Test Value (S)", ScoutLib.SForm.get_String(Fp_Flag, (double) S_Val));
                // The label follows the same sample-size split, so the printed number is named a
                // tabulated p-value for small samples and a critical value for large ones.
                if(n < 23) {
                    outF.PrintTwoColumnLine(two_col_align, "Tabulated p-value", ScoutLib.SForm.get_String(Fp_Flag, Crit_Val));
                } else {
            outF.PrintTwoColumnLine(two_col_align, "Critical Value (" + AlphaStr + ")", ScoutLib.SForm.get_String(Fp_Flag, Crit_Val));
                }   //  End of if else n < 23
            outF.PrintTwoColumnLine(two_col_align, "Standard Deviation of S", ScoutLib.SForm.get_String(Fp_Flag, SD_of_S));
            outF.PrintTwoColumnLine(two_col_align, "Standardized Value of S", ScoutLib.SForm.get_String(Fp_Flag, std_SD_S));
            outF.PrintTwoColumnLine(two_col_align, "Approximate p-value", ScoutLib.SForm.get_String(Fp_Flag, approx_p));

            // n > 22 is the same split as n < 23 above; the two must stay in step or Crit_Val
            // would be read with the wrong meaning.
            if(n > 22) {
                // For a large sample, a trend is significant only when the standardized S lies
                // beyond the signed threshold on the side of S. A NaN threshold makes both
                // comparisons false, which gives 0.
                if((S_Val > 0) && (std_SD_S > Crit_Val)) {
                    Test = 1;
                } else if((S_Val < 0) && (std_SD_S < Crit_Val)) {
                    Test = -1;
                } else {
                    Test = 0;
                }
            } else {
                // For a small sample, a trend is significant when the tabulated p-value is at most
                // the significance level, and the sign of S alone chooses the direction. With
                // ConfCoef 0.95 and a tabulated value of 0.03, 0.05 >= 0.03 holds, so Test is 1
                // for a positive S.
                if((S_Val > 0) && ((1.0 - ConfCoef) >= Crit_Val)) {
                    Test = 1;
                } else if((S_Val < 0) && ((1.0 - ConfCoef) >= Crit_Val)) {
                    Test = -1;
                } else {
                    Test = 0;
                }   //  End of if(S_Val > 0) or if(S_Val < 0) or else
            }   //  End of if else n > 22

            outF.PrintBlankLine(5);

            // Red marks no significant trend; blue marks a significant trend in either direction.
            if(Test == 0) {
                outF.PrintMessageLine(5, FontStyle.Bold, Color.Red,         'l', "Insufficient evidence to identify a significant");
                outF.PrintMessageLine(5, FontStyle.Bold, Color.Red,         'l', " trend at the specified level of significance.");
            } else if(Test < 0) {
                outF.PrintMessageLine(5, FontStyle.Bold, Color.Blue,        'l', "Statistically significant evidence of a decreasing");
                outF.PrintMessageLine(5, FontStyle.Bold, Color.Blue,        'l', "trend at the specified level of significance.");
            } else {
                outF.PrintMessageLine(5, FontStyle.Bold, Color.Blue,        'l', "Statistically significant evidence of an increasing");
                outF.PrintMessageLine(5, FontStyle.Bold, Color.Blue,        'l', "trend at the specified level of significance.");
            }   //  End of if(Test = 0) or if(Test < 0) or else
            //====================================================================================
            if(Graphics == true) {
                // The chart needs one event per value. Equal counts draw it, a positive but
                // different event count logs an error, and no event variable logs a warning
                // instead.
                if(m == n) {
                    // Events, obsNumber and Values are handed to the sort together over indices 0
                    // to n-1. This runs only after every Mann-Kendall figure above has been
                    // printed.
                    ScoutLib.Sort.DataObsDoubleSort(0, n - 1, Events, obsNumber, Values);

                    double  TS_Slope, TS_Intercept;
                    double  OLS_Slope, OLS_Intercept;
                    double[] TS_values;
                    // Both fits are computed whatever TS_Line and OLS_Line say; the flags only
                    // decide which lines are drawn and which coefficients are listed in the panel.
                    ScoutLib.TheilSen.Theil_Sen(n, Events, Values, out TS_Slope, out TS_Intercept, out TS_values);
                    ScoutLib.NR.Narains_Slope_Intercept(n, Events, Values, out OLS_Slope, out OLS_Intercept);

                    // The plot constructor takes object arrays of series, and each holds a single
                    // series here.
                    object[]    event_object    = new object[] { Events };
                    object[]    value_object    = new object[] { Values };

                    // The panel is filled from results already computed above, so it repeats the
                    // report's figures without recalculating them.
                    BlockC.AnalysisStudy[]  GraphicsVector  = get_AnalysisStudy_Vector_For_Mann_Kendall_Graphic(
                                                                TS_Line, OLS_Line, n, Test, S_Val, 
                                                                AlphaStr, ConfCoef, Crit_Val, SD_of_S, std_SD_S, approx_p,
                                                                TS_Slope, TS_Intercept, OLS_Slope, OLS_Intercept);
                        
                        //----------------------------------------------------
                        //  Create Graphics Window
                    try
                    {
                        // Window creation, plotting and Show all sit in the try block. If a
                        // LicenseException is thrown anywhere inside it, the window is not shown,
                        // the success message is not logged, and Graph.Refused reports the
                        // refusal.
                        Graph   w = (Graph) WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, "Trend Test");

                        CTrendPlot  TrendPlot   = new CTrendPlot(w.Chart1, TitleStr,
                                                    EventName, ValueName, obsNumber, 
                                                    GraphicsVector, event_object, value_object, 
                                                    false);

                        TrendPlot.set_Graph(w);
                        
                        if(OLS_Line == true) {
                            // The OLS line is drawn solid in dark blue, which the panel calls
                            // blue. The Theil-Sen line below is drawn dashed in red.
                            TrendPlot.draw_Trend_Line(w.Chart1, OLS_Slope, OLS_Intercept, 
                                                        System.Drawing.Drawing2D.DashStyle.Solid,
                                                        System.Drawing.Color.DarkBlue,
                                                        "OLS Regression Line");
                        }   //  End of if(OLS_Line == true)

                        if(TS_Line == true) {
                            TrendPlot.draw_Theil_Sen_Line(w.Chart1, TS_Slope, TS_Intercept, 
                                                        System.Drawing.Drawing2D.DashStyle.Dash,
                                                        System.Drawing.Color.Red,
                                                        "Theil-Sen Trend Line");
                        }   //  End of if(TS_Line == true)
                        //----------------------------------------------------

                    w.Show();
                    // This message is reached only when no exception was thrown while building and
                    // showing the chart.
                    BlockA.LogMessage.LogInformation("Mann-Kendall trend test graph was produced!");
                    }
                    catch (System.ComponentModel.LicenseException ex)
                    {
                        Graph.Refused(this, ex);
                    }
                } else if(m > 0) {
                    BlockA.LogMessage.LogError("Number of events does not match number of values - No Mann-Kendall trend test graphics produced!");
                } else{
                    BlockA.LogMessage.LogWarning("No events variable was selected so Mann-Kendall trend test graphics could not be produced!");
                }   //  End of if(m == n) or if else m > 0
            }

            // The completion message is logged on every path, including when graphics were
            // skipped, refused or not requested.
            BlockA.LogMessage.LogInformation("Mann-Kendall Trend Test Performed!");
            return;
        }

        /// <summary>
        /// Builds the one-element AnalysisStudy array shown beside the Mann-Kendall chart. The test
        /// inputs and results come first, then the OLS and Theil-Sen coefficients only when their
        /// lines are drawn, then a three-line conclusion chosen by Test. Callers have to pass the
        /// same n, Crit_Val and Test used in the printed report for the panel and the report to
        /// agree.
        /// </summary>
        private BlockC.AnalysisStudy[] get_AnalysisStudy_Vector_For_Mann_Kendall_Graphic(
            bool TS_Line,
            bool OLS_Line,
            int n,      int Test,       int Test_Val, 
            string AlphaStr, double ConfCoef, double Crit_Val, double SD_S, double std_SD_S, double app_p, 
            double TS_Slope, double TS_Intercept,  double OLS_Slope, double OLS_Intercept)
        {
        BlockC.AnalysisStudy[] rVector  = new BlockC.AnalysisStudy[1];
        rVector[0]      = new BlockC.AnalysisStudy();
        rVector[0].AddTitle ("Mann-Kendall Trend Analysis");
        rVector[0].AddNameValue("n", n);
        rVector[0].AddNameValue("Confidence Coefficient", ConfCoef);
        rVector[0].AddNameValue("Level of Significance", (1.0 - ConfCoef));
        rVector[0].AddNameInteger("Test Value (S)", Test_Val);
        // This uses the same n < 23 split as the report, so the label matches whether Crit_Val
        // holds a tabulated p-value or a critical value.
        if(n < 23) {
            rVector[0].AddNameValue("Tabulated p-value", Crit_Val);
        } else {
            rVector[0].AddNameValue("Critical Value (" + AlphaStr + ")", Crit_Val);
        }
        rVector[0].AddNameValue("Standard Deviation of S", SD_S);
        rVector[0].AddNameValue("Standardized Value of S", std_SD_S);
        rVector[0].AddNameValue("Approximate p-value", app_p);
        // Empty messages act as spacers between blocks and are added whether or not the optional
        // block after them is present.
        rVector[0].AddMessage("");
        if(OLS_Line == true) {
            rVector[0].AddTitle ("OLS Regression Line = Blue");
            rVector[0].AddNameValue("OLS Regression Slope", OLS_Slope);
            rVector[0].AddNameValue("OLS Regression Intercept", OLS_Intercept);
        }   //  End of if(OLS_Line == true)
        rVector[0].AddMessage("");
        if(TS_Line == true) {
            rVector[0].AddTitle ("Theil-Sen Trend Line = Red");
            rVector[0].AddNameValue("Theil-Sen Slope", TS_Slope);
            rVector[0].AddNameValue("Theil-Sen Intercept", TS_Intercept);
        }   //  End of if(TS_Line == true)
        rVector[0].AddMessage("");

            // These are the same three outcomes as the report, worded across three shorter lines
            // to fit the panel.
            if(Test == 0) {
                rVector[0].AddMessage("Insufficient statistical evidence");
                rVector[0].AddMessage("of a significant trend at the");
                rVector[0].AddMessage("specified level of significance.");
            } else if(Test < 0) {
                rVector[0].AddMessage("Statistically significant evidence");
                rVector[0].AddMessage("of a decreasing trend at the");
                rVector[0].AddMessage("specified level of significance.");
            } else {
                rVector[0].AddMessage("Statistically significant evidence");
                rVector[0].AddMessage("of an increasing trend at the");
                rVector[0].AddMessage("specified level of significance.");
            }   //  End of if(Test == 0) or if(Test < 0) or else

    return(rVector);
    }

        /// <summary>
        /// Handles the Theil-Sen menu command. An empty worksheet gets a warning and nothing else,
        /// and a cancelled selection (null) does nothing. Without a group column, one event column
        /// and one measurement column are cleaned and reported in a window of their own. With a
        /// group column, one window receives the header once and then a section for each group.
        /// </summary>
        private void menuTheilSen_Click(object sender, System.EventArgs e)
        {
            if (dal.isWorksheetEmpty(true) == true)
            {
                BlockA.LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }
            ISelectedData selData = GetUserVariablesSelection(SELECTION_FORM.VAR_X_Y_FORM, GUITYPE.TREND_TESTS_THEIL_SEN);

            if (selData != null)
            {
                // The casts assume varValTable holds a bool and a double under these keys.
                bool	    Fp_Flag             = (bool)    varValTable[VAR.b_FULL_PRECISION];
                double      ConfCoef            = (double)  varValTable[VAR.d_TREND_TESTS_THEIL_SEN_CONFCOEF];

                int         g_colIndex          = selData.GetSelectedGroupIndex();
                int         x_colIndex          = selData.GetSelectedXIndex();
                int         y_colIndex          = selData.GetSelectedYIndex();

                double[]    Event               = null;
                double[]    Measurement         = null;
                double []   fEvent              = null;
                double []   fMeasurement        = null;
                string      Event_variableName  = "";
                string      Meas_variableName   = "";
                string      Data_File_Name      = wioh.FileName;
                string[]    obs_eventFact       = null;
                string[]    obs_fEvent          = null;


                // A negative group index means no group variable was selected.
                if (g_colIndex < 0)
                {
                    dal.GetDataColumn(x_colIndex, out Event, out Event_variableName);
                    dal.GetDataColumn(y_colIndex, out Measurement, out Meas_variableName);

                    int n           = 0;
                    int m           = 0;
                    // ScoutFix returns a count, a new array and observation labels for each
                    // column. Only the measurement labels are passed on, as point labels;
                    // obs_fEvent is not used again.
                    ScoutLib.DC.ScoutFix(Measurement,   out n,     out fMeasurement,   out obs_eventFact);
                    ScoutLib.DC.ScoutFix(Event,         out m,     out fEvent,         out obs_fEvent);

                    // The header is written before the body so that the options block comes ahead
                    // of the results in the window.
                    Output outF         = (Output)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "TheilSen");
                    IOutputFormatter    outf  = outF;

                    this.Theil_Sen_Header(Fp_Flag, ConfCoef, Data_File_Name, outf);
                    this.Theil_Sen_Body(     m, n, ConfCoef, 
                                             fEvent,            fMeasurement, 
                                             Event_variableName, Meas_variableName, 
                                             obs_eventFact, outf);
                    outF.Show();
                    return;
                }

                Output mkOut                = (Output)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "MannKendall");
                IOutputFormatter    mkf     = mkOut;
                // The header is written once, before the loop; each group then appends its section
                // to the same formatter.
                this.Theil_Sen_Header(Fp_Flag, ConfCoef, Data_File_Name, mkf);

                string[]    groups  = Extract.Group_Items(dal, selData, g_colIndex);

                for (int i = 0; i < groups.Length; ++i)
                {
                    // Each group's two vectors are extracted and cleaned independently, so their
                    // counts can differ. When they do, Theil_Sen_Body logs an error for that group
                    // and prints nothing for it.
                    Extract.Group_Data_Y_Vector(dal, selData, groups[i], out g_colIndex,
                                                out Measurement,  out Meas_variableName);

                    Extract.Group_Data_X_Vector(dal, selData, groups[i], out x_colIndex,
                                                out Event,    out Event_variableName);

                    int n               = 0;
                    int m               = 0;
                    ScoutLib.DC.ScoutFix(Measurement,   out n,      out fMeasurement,   out obs_eventFact);
                    ScoutLib.DC.ScoutFix(Event,         out m,      out fEvent,         out obs_fEvent);

                    Theil_Sen_Body(m, n, ConfCoef, 
                                             fEvent,            fMeasurement, 
                                             Event_variableName, Meas_variableName, 
                                             obs_eventFact, mkf);
                } //  End of for i=0 

                // The window is shown only after every group has been written.
                mkOut.Show();
            }   //  End of if(selData != null)
            return;
        }

        /// <summary>
        /// Writes the options header for a Theil-Sen report. Fp_Flag formats the numbers, but the
        /// ON/OFF text is read again from varValTable, so the two agree only when the caller passed
        /// that same setting.
        /// </summary>
        private void Theil_Sen_Header(bool Fp_Flag, double ConfCoef, string fileName, IOutputFormatter outF)
        {
            outF.PrintHeaderTitle(3, 9, "Theil-Sen Trend Test Analysis");
            outF.PrintHeaderLine("User Selected Options", "");
            outF.PrintHeaderLine("Date/Time of Computation", ScoutLib.SForm.get_Date_Time_String());
            outF.PrintHeaderLine("From File", fileName);
     
            //  Analysis Options
            //  Create full precision flag text
                string Full_Precision_Flag = (((bool)varValTable[VAR.b_FULL_PRECISION] == true) ? "ON" : "OFF"); 

            outF.PrintHeaderLine("Full Precision", Full_Precision_Flag);
            outF.PrintHeaderLine("Confidence Coefficient", ScoutLib.SForm.get_String(Fp_Flag, ConfCoef).Trim());
            // ConfCoef 0.95 prints a significance level built from 0.05.
            outF.PrintHeaderLine("Level of Significance",  ScoutLib.SForm.get_String(Fp_Flag, 1.0 - ConfCoef).Trim());
            outF.PrintBlankLine(12);
        }

        /// <summary>
        /// Prints one Theil-Sen section and opens its chart. The two counts must be equal;
        /// otherwise an error is logged and nothing is printed. Output follows this order: general
        /// statistics, then a sort by Events, the Theil-Sen fit, Mann-Kendall S and a two-sided
        /// slope interval. When that interval does not straddle zero, a one-sided interval at the
        /// full alpha decides the direction. The line flags and title come from varValTable, and
        /// the chart is attempted on every call.
        /// </summary>
        private void Theil_Sen_Body(
            int n, int m,
            double ConfCoef,
            double[] Values,
            double[] Events,
            string ValueName, string EventName,
            string[] obsNumber,
            IOutputFormatter outF)
        {
            // This check runs before any output so that a mismatched group leaves no partial
            // section behind.
            if(n != m) {
                BlockA.LogMessage.LogError("Number of events does not match number of values - No Theil-Sen trend test graphics produced!");
                return;
            }

            //================================================================================================

            bool    Fp_Flag     = (bool)    varValTable[VAR.b_FULL_PRECISION];
            // Both line flags and the chart title are read from settings here rather than taken as
            // parameters.
            bool    TS_Line     = (bool)    varValTable[VAR.b_TREND_TESTS_THEIL_SEN_TS_LINE];
            bool    OLS_Line    = (bool)    varValTable[VAR.b_TREND_TESTS_THEIL_SEN_OLS_LINE];
            string TitleStr     = (string)  varValTable[VAR.s_TREND_TESTS_THEIL_SEN_TITLE_STRING];

            int[]	two_col_align   = new int[] { 4, 1 };
            string AlphaStr         = ScoutLib.SForm.get_String(false, 1.0 - ConfCoef).Trim();

            double Xmin             = ScoutLib.GStat.calc_Minimum(n, Values);
            double Xmax             = ScoutLib.GStat.calc_Maximum(n, Values);
            double Xmean            = ScoutLib.GStat.calc_Mean(n, Values);
            double GeoMean          = ScoutLib.GStat.calc_Geometric_Mean(n, Values);
            double XMedian          = ScoutLib.GStat.calc_Median(n, Values);
            double XSD              = ScoutLib.GStat.calc_Standard_Deviation(n, Values);
            double XSEM             = ScoutLib.GStat.calc_Standard_Error_of_the_Mean(n, XSD);

            outF.PrintTitleLine(5, ValueName);
            outF.PrintBlankLine(5);
            outF.PrintTitleLine(5, "General Statistics");
            // Past the equality check n equals m, so this row appears only when n is positive.
            if(m > 0) {
                outF.PrintTwoColumnLine(two_col_align, "Number of Events", ScoutLib.SForm.get_String(Fp_Flag, (double) m));
            }
                outF.PrintTwoColumnLine(two_col_align, "Number of Values", ScoutLib.SForm.get_String(Fp_Flag, (double) n));
                outF.PrintTwoColumnLine(two_col_align, "Minimum", ScoutLib.SForm.get_String(Fp_Flag, Xmin));
                outF.PrintTwoColumnLine(two_col_align, "Maximum", ScoutLib.SForm.get_String(Fp_Flag, Xmax));
                outF.PrintTwoColumnLine(two_col_align, "Mean", ScoutLib.SForm.get_String(Fp_Flag, Xmean));
                outF.PrintTwoColumnLine(two_col_align, "Geometric Mean", ScoutLib.SForm.get_String(Fp_Flag, GeoMean));
            outF.PrintTwoColumnLine(two_col_align, "Median", ScoutLib.SForm.get_String(Fp_Flag, XMedian));
            outF.PrintTwoColumnLine(two_col_align, "Standard Deviation", ScoutLib.SForm.get_String(Fp_Flag, XSD));
            outF.PrintTwoColumnLine(two_col_align, "SEM", ScoutLib.SForm.get_String(Fp_Flag, XSEM));

            //==============================================================
            //  Theil-Sen analysis
            //==============================================================
            ScoutLib.Sort.DataObsDoubleSort(      0, n-1, Events,  obsNumber, Values);

            double    TS_Slope, TS_Intercept;
            double[]  TS_Values;

            // The arrays were sorted by event just before this call, so the fit and S below both
            // see values in event order. TS_Values is an output reused by both interval calls
            // further down.
            ScoutLib.TheilSen.Theil_Sen(n, Events, Values, out TS_Slope, out TS_Intercept, out TS_Values);


            int        Test        = 0;
            double     MK_Stat     = 0.0;
            int[]       Ranks       = null;
            // This is the count of pairwise slopes, n(n-1)/2; n = 10 gives 45.
            int        maxPairs    = (int)((n*(n-1))/2.0);
            // ConfCoef 0.95 gives alpha 0.05 and oneside 0.025. The two-sided interval uses
            // oneside, and the one-sided check further down uses alpha.
            double     alpha       = (1.0 - ConfCoef); 
            double     oneside     = alpha/2.0;
            double     approx_SD_S = 0.0;

            // S is computed on Values after the event sort, so pairs are compared in event order.
            // Ranks is produced but not read again in this method.
            MK_Stat                 = ScoutLib.MannKendall.calc_S_Value(n, Values, out Ranks);

            // The standard deviation of S comes from TheilSen.SD_of_S on the values, a different
            // call from the one the Mann-Kendall report uses.
            approx_SD_S             = ScoutLib.TheilSen.SD_of_S(n, Values);

            // k_alpha depends only on oneside and the standard deviation of S, and it feeds the M
            // values on the next call.
            double k_alpha          = ScoutLib.TheilSen.C_Alpha(oneside, approx_SD_S);
            // This is the percentage text for labels; ConfCoef 0.95 builds it from 95.
            string s_conf_coef      = ScoutLib.SForm.get_String(false, 100.0 * ConfCoef).Trim();

            double M1 = 0.0;    // Two Sided
            double M2 = 0.0;    // Two Sided

            // M1 and M2 come from n and k_alpha alone; the interval call then receives only M1, M2
            // and TS_Values.
            ScoutLib.TheilSen.Theil_Sen_M_Values(n, k_alpha, out M1, out M2);
            
            double LCL  = 0.0;  // Two Sided
            double UCL  = 0.0;  // Two Sided
            ScoutLib.TheilSen.Theil_Sen_Slope_Confidence_Interval(M1, M2, TS_Values, out LCL, out UCL);

            outF.PrintBlankLine(5);
            outF.PrintTitleLine(5, "Approximate inference for Theil-Sen Trend Test");
                outF.PrintTwoColumnLine(two_col_align, "Mann-Kendall Statistic (S)", ScoutLib.SForm.get_String(Fp_Flag, MK_Stat));
                outF.PrintTwoColumnLine(two_col_align, "Standard Deviation of S", ScoutLib.SForm.get_String(Fp_Flag, approx_SD_S));
                outF.PrintTwoColumnLine(two_col_align, "Number of Slopes", ScoutLib.SForm.get_String(Fp_Flag, (double) maxPairs));
                outF.PrintTwoColumnLine(two_col_align, "Theil-Sen Slope", ScoutLib.SForm.get_String(Fp_Flag, TS_Slope));
                outF.PrintTwoColumnLine(two_col_align, "Theil-Sen Intercept", ScoutLib.SForm.get_String(Fp_Flag, TS_Intercept));
                outF.PrintTwoColumnLine(two_col_align, "M1", ScoutLib.SForm.get_String(Fp_Flag, M1));
                outF.PrintTwoColumnLine(two_col_align, "M2", ScoutLib.SForm.get_String(Fp_Flag, M2));
                // The limit labels combine the percentage with the tail probability, built from 95
                // and 0.025 for the lower limit and from 0.975 for the upper limit.
                outF.PrintTwoColumnLine(two_col_align, (s_conf_coef + "% LCL of Slope (" + ScoutLib.SForm.get_String(Fp_Flag, oneside).Trim() + ")"), ScoutLib.SForm.get_String(Fp_Flag, LCL));
                outF.PrintTwoColumnLine(two_col_align, (s_conf_coef + "% UCL of Slope (" + ScoutLib.SForm.get_String(Fp_Flag, 1.0 - oneside).Trim() + ")"), ScoutLib.SForm.get_String(Fp_Flag, UCL));

            // A negative product means the limits have opposite signs, so the two-sided interval
            // contains zero and Test is 0. A limit exactly at zero gives a product of zero, which
            // does not count and falls through to the one-sided branch.
            if((LCL * UCL) < 0.0) {  //    LCL < 0.0 and UCL > 0.0
                Test = 0;
            } else {
                // The second pass repeats the same three calls with alpha in place of alpha/2,
                // giving one-sided limits; ConfCoef 0.95 uses 0.05 here.
                double k_alpha1 = ScoutLib.TheilSen.C_Alpha(alpha, approx_SD_S);
                
                double M11= 0.0;      // One Sided
                double M22= 0.0;      // One Sided
                ScoutLib.TheilSen.Theil_Sen_M_Values(n, k_alpha1, out M11, out M22);
                
                double LCL1 = 0.0;    // One Sided
                double UCL1 = 0.0;    // One Sided
                ScoutLib.TheilSen.Theil_Sen_Slope_Confidence_Interval(M11, M22, TS_Values, out LCL1, out UCL1);

                outF.PrintBlankLine(5);

                // A positive lower limit means an increasing trend, and a negative upper limit
                // means a decreasing one. The lower limit is checked first.
                if(LCL1 > 0.0) {
                    Test = 1;
                } else if(UCL1 < 0.0) {
                    Test = -1;
                } else {
                    Test = 0;
                }

                // Only the limit that supports the conclusion is printed: a decreasing trend shows
                // M2' and the upper limit, and every other case, including no trend, shows M1' and
                // the lower limit.
                if(Test < 0) {
                outF.PrintTwoColumnLine(two_col_align, "M2'", ScoutLib.SForm.get_String(Fp_Flag, M22));
                outF.PrintTwoColumnLine(two_col_align, ("One-sided " + s_conf_coef + "% upper limit of Slope"), ScoutLib.SForm.get_String(Fp_Flag, UCL1));
                } else {
                outF.PrintTwoColumnLine(two_col_align, "M1'", ScoutLib.SForm.get_String(Fp_Flag, M11));
                outF.PrintTwoColumnLine(two_col_align, ("One-sided " + s_conf_coef + "% lower limit of Slope"), ScoutLib.SForm.get_String(Fp_Flag, LCL1));
                }
                
                outF.PrintBlankLine(5);
            }   //  End of if(LCL * UCL < 0.0) 

            if(Test == 0) {
                outF.PrintMessageLine(5, FontStyle.Bold, Color.Red,         'l', "Insufficient evidence to identify a significant");
                outF.PrintMessageLine(5, FontStyle.Bold, Color.Red,         'l', " trend at the specified level of significance.");
            } else if(Test < 0) {
                outF.PrintMessageLine(5, FontStyle.Bold, Color.Blue,        'l', "Statistically significant evidence of a decreasing");
                outF.PrintMessageLine(5, FontStyle.Bold, Color.Blue,        'l', "trend at the specified level of significance.");
            } else {
                outF.PrintMessageLine(5, FontStyle.Bold, Color.Blue,        'l', "Statistically significant evidence of an increasing");
                outF.PrintMessageLine(5, FontStyle.Bold, Color.Blue,        'l', "trend at the specified level of significance.");
            }   //  End of if(Test = 0) or if(Test < 0) or else
            
            //===============================================================================
            double  OLS_Slope, OLS_Intercept;

            // The OLS fit is computed unconditionally on the sorted arrays; OLS_Line only controls
            // whether it is drawn and listed.
            ScoutLib.NR.Narains_Slope_Intercept(n, Events, Values, out OLS_Slope, out OLS_Intercept);

            // Only the two-sided M values and limits go to the panel; the one-sided figures appear
            // in the text report alone.
            BlockC.AnalysisStudy[] GraphicsVector = get_AnalysisStudy_Vector_For_Theil_Sen_Graphic(
                                                    n, Test, 
                                                    TS_Line, OLS_Line, ConfCoef, 
                                                    OLS_Slope,  OLS_Intercept, 
                                                    TS_Slope,   TS_Intercept, 
                                                    M1, M2, LCL, UCL);
                          
            object[]    event_object    = new object[] { Events };
            object[]    value_object    = new object[] { Values };

            // If a LicenseException is thrown while building the chart, it is reported through
            // Graph.Refused and the window is not shown.
            try
            {
            Graph graphWindow = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, "Trend Test");
            CTrendPlot TrendPlot = new CTrendPlot(graphWindow.Chart1, TitleStr,
                                        EventName, ValueName, obsNumber,
                                        GraphicsVector, event_object, value_object,
                                        false);
            
            TrendPlot.set_Graph(graphWindow);

            if(OLS_Line == true) {
                // The line is drawn solid in dark blue to match the 'Blue' title in the panel.
                TrendPlot.draw_Trend_Line(graphWindow.Chart1, OLS_Slope, OLS_Intercept, 
                                            System.Drawing.Drawing2D.DashStyle.Solid,
                                            System.Drawing.Color.DarkBlue,
                                            "Regression Line");
            }   //  End of if if(OLS_Line == true)

            if(TS_Line == true) {
                TrendPlot.draw_Theil_Sen_Line(graphWindow.Chart1, TS_Slope, TS_Intercept, 
                                            System.Drawing.Drawing2D.DashStyle.Dash,
                                            System.Drawing.Color.Red,
                                            "Theil-Sen Trend Line");
            }   //  End of if(TS_Line == true)

                    graphWindow.Show();
            }
            catch (System.ComponentModel.LicenseException ex)
            {
                Graph.Refused(this, ex);
            }
        }

        /// <summary>
        /// Builds the one-element panel for the Theil-Sen chart. It holds n as an integer, the
        /// significance level, and the OLS and Theil-Sen blocks, each only when its flag is set and
        /// each preceded by a spacer. The two-sided M values and limits follow, then the two-line
        /// conclusion chosen by Test.
        /// </summary>
        private BlockC.AnalysisStudy[] get_AnalysisStudy_Vector_For_Theil_Sen_Graphic(
                        int n, int Test, 
                        bool TS_Line, bool OLS_Line, double ConfCoef, 
                        double OLS_Slope,  double OLS_Intercept, 
                        double TS_Slope,   double TS_Intercept, 
                        double M1, double M2, double LCL, double UCL)
        {

        BlockC.AnalysisStudy[] rVector  = new BlockC.AnalysisStudy[1];
        rVector[0]      = new BlockC.AnalysisStudy();
        rVector[0].AddTitle ("Theil-Sen Trend Analysis");
        rVector[0].AddNameInteger("n", n);
        rVector[0].AddNameValue("Level of Significance", (1.0 - ConfCoef));
        if(OLS_Line == true) {
            rVector[0].AddMessage("");
            rVector[0].AddTitle ("OLS Regression Line = Blue");
            rVector[0].AddNameValue("OLS Regression Slope", OLS_Slope);
            rVector[0].AddNameValue("OLS Regression Intercept", OLS_Intercept);
        }   //  End of if(OLS_Line == true)
        if(TS_Line == true) {
            rVector[0].AddMessage("");
            rVector[0].AddTitle ("Theil-Sen Trend Line = Red");
            rVector[0].AddNameValue("Theil-Sen Slope", TS_Slope);
            rVector[0].AddNameValue("Theil-Sen Intercept", TS_Intercept);
        }   //  End of if(TS_Line == true)
        rVector[0].AddMessage("");
        rVector[0].AddNameValue("M1", M1);
        rVector[0].AddNameValue("M2", M2);
        rVector[0].AddNameValue("LCL of Slope", LCL);
        rVector[0].AddNameValue("UCL of Slope", UCL);
        
        if(Test == 0) {
            rVector[0].AddMessage("Insufficient evidence to identify a significant");
            rVector[0].AddMessage("trend at the specified level of significance.");
        } else if(Test < 0) {
            rVector[0].AddMessage("Statistically significant evidence of a decreasing");
            rVector[0].AddMessage("trend at the specified level of significance.");
        } else {
            rVector[0].AddMessage("Statistically significant evidence of an increasing");
            rVector[0].AddMessage("trend at the specified level of significance.");
        }   //  End of if(Test == 0) or if(Test < 0) or else
    return(rVector);

    }

        /// <summary>
        /// Handles the data-only time-series plot command and does all of its plotting through
        /// Time_Series_Plots_Data_Only_Body. Without a group it plots one series. With a group and
        /// the one-graph setting, it makes one call with the whole column and the group vector.
        /// With a group and no one-graph setting, it makes one call per group with a null group
        /// vector.
        /// </summary>
        private void menuTrendTestTimeSeriesDataOnly_Click(object sender, System.EventArgs e)
        {
            if (dal.isWorksheetEmpty(true) == true)
            {
                BlockA.LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }

            ISelectedData selData = GetUserVariablesSelection(SELECTION_FORM.VAR_TREND_TEST_TIME_SERIES, GUITYPE.TREND_TESTS_TIME_SERIES_DATA_ONLY);
            int g_colIndex;
            int x_colIndex;
            if (selData != null)
            {
                g_colIndex              = selData.GetSelectedGroupIndex();
                x_colIndex              = selData.GetSelectedXIndex();
                // one_Graph is read even when no group is selected, but only the grouped path uses
                // it.
                Boolean one_Graph       = (Boolean) varValTable[VAR.b_TREND_TESTS_TIME_SERIES_DATA_ONLY_ONE_GRAPH];

                //  Rank Parameters
                    bool isMissing      = false;
                    int     n           = 0;
                    double[] Values     = null;
                    double[] Ranks      = null;
                    // fileName receives the second output of GetDataColumn or Group_Data_X_Vector,
                    // the same output the Theil-Sen handler stores as the variable name.
                    string   fileName   = "";
                    string[]            Obs_ID      = null;
                    string[]            Group_Vec   = null;

                if(g_colIndex < 0) {
                    dal.GetDataColumn(x_colIndex, out Values, out fileName);
                    // TimeSeriesFix returns whether values were missing, the count, the Ranks
                    // array and observation labels, all passed straight to the body.
                    ScoutLib.DC.TimeSeriesFix(Values, out isMissing, out n, out Ranks, out Obs_ID);
                    // The ungrouped path passes a constant true where the one-graph path passes
                    // the flag reported by the group-aware overload.
                    Time_Series_Plots_Data_Only_Body(true, isMissing, n, Ranks, fileName, Obs_ID, Group_Vec);
                } else {
                    if(one_Graph == true) {
                        // This initial value is always replaced, because the variable is passed as
                        // an out argument below.
                        bool false_missvalues = true;

                        Group_Vec           = Extract.Get_Group_String_Vector(dal, selData);

                        dal.GetDataColumn(x_colIndex, out Values, out fileName);
                        // The overload that takes Group_Vec also reports false_missvalues, which
                        // is forwarded in place of the constant true.
                        ScoutLib.DC.TimeSeriesFix(Values, Group_Vec, out false_missvalues, out isMissing, out n, out Ranks, out Obs_ID);
                        Time_Series_Plots_Data_Only_Body(false_missvalues, isMissing, n, Ranks, fileName, Obs_ID, Group_Vec);
                    } else {
                        string[]    groups  = Extract.Group_Items(dal, selData, g_colIndex);
                        for (int i = 0; i < groups.Length; ++i) {
                            // The n returned here is overwritten by TimeSeriesFix on the next
                            // line, so the body receives the cleaned count.
                            Extract.Group_Data_X_Vector(dal, selData, groups[i], out n,
                                                        out Values, out fileName);

                            ScoutLib.DC.TimeSeriesFix(Values, out isMissing, out n, out Ranks, out Obs_ID);
                            // Each group is plotted in its own call with no group vector.
                            Time_Series_Plots_Data_Only_Body(true, isMissing, n, Ranks, fileName, Obs_ID, null);
                        } //  End of for i=0
                    }   //  End of if else one_Graph == true
                }   //  End of if else g_colIndex < 0
            }   //  End of if(selData != null)
        }
    }
}
