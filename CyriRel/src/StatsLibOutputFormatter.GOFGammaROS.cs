/*
 * Runs four goodness-of-fit checks on data that contain nondetects, and returns Q-Q plot series
 * plus legend text for each. Every routine follows the same path: it reads its confidence setting
 * and test flag from the VarValTable, filters the raw arrays through the ScoutLib fix-up calls,
 * and validates the result. It then replaces nondetects with ROS estimates (log-based for the
 * first routine, gamma-based for the three GROS routines), sorts them, builds Q-Q coordinates and
 * fit statistics, and formats a legend. The normal and lognormal checks choose between
 * Shapiro-Wilk and Lilliefors using the flag and the sample size. The gamma check chooses between
 * Anderson-Darling and Kolmogorov-Smirnov using the flag alone. No state is shared between calls;
 * all results leave through the four out parameters, and a rejected input gives empty x and y
 * arrays.
 */
using System;


namespace CyriRel
{
    public partial class StatsLibOutputFormatter
    {
        //
        // Goodness-of-Fit (for ROS Lognormal)
        //
        // Input: dataArray[i]: i-th quantification limit or quantitation limit.
        //        detectArray[i]: Reporting type (= N_DETECT/DETECT/ND/NA)
        //        varValTable:  Variable-Value Table.  Contains all user variables' values.
        //
        public void menuGOF_WND_LROS_Lognormal(double[] dataArray, double[] detectArray, VarValTable varValTable,    
                                               out double[] xArray, out double[] yArray, out double[] dxyArray, out string[] legendArray)
        {
            bool bln_F1;
            double f1, root;
            int n, m;
            int index;

            // index records which test branch ran (1 exact Shapiro-Wilk, 2 approximate
            // Shapiro-Wilk, 3 Lilliefors), and the switch at the end uses it to pick the legend
            // layout.
            index = 0;

            // These are unboxing casts, so the table entries must hold a boxed double and a boxed
            // bool; any other stored type throws InvalidCastException here. f1 feeds the
            // critical-value calls and the "1 - f1" label, and bln_F1 decides whether Shapiro-Wilk
            // is tried before Lilliefors.
            f1 = (double)varValTable[VAR.d_GOF_WND_LROS_LOG_CC];
            bln_F1 = (bool)varValTable[VAR.b_GOF_WND_LROS_LOG_SW_TEST];

            // n is the raw observation count and is used only to drive the fix-up calls below.
            n = ScoutLib.PStat.calc_Number_Observations(dataArray);

            //
            // NOTE - First, extract only valid data.  I.e., If an element has (1)'N_Detect', 
            // (2)'Detect' or (3)'ND' as its detection type. If an element has (4)'N/A', do not 
            // extract it from the given data array since it may include (not applicable) non-detects,
            // i.e., it will lead non-real non-detect elements, and we do not calculate anything
            // on this case. (March 16, 2005.)
            // Then, get an estimated Reporting Limit(ROS or Use_ND_as_X method) Array.
            // Remove NDs if their RL is missing. 
            // In CyriRel, we do not use '0' for RL since it may cause log(0)
            //

            double[] mod_dataArray;
            double[] mod_detectArray;

            mod_dataArray = ScoutLib.PStat.get_Scout_Fix_Data_Array(n, dataArray, detectArray);
            mod_detectArray = ScoutLib.PStat.get_Scout_Fix_Detect_Array(n, dataArray, detectArray);
            // m counts only the filtered observations, and every later step is sized by m, not n.
            // The sort bounds and the test-branch thresholds depend on it.
            m = ScoutLib.PStat.calc_Number_Observations(mod_dataArray);

            // C# requires every out parameter to be assigned on each return path, hence the four
            // assignments before each early return. x and y come back as empty arrays and dxy and
            // legend as null, so callers must handle both forms.
            if (ScoutLib.Test.Not_Valid_Data_With_NDS(m, mod_dataArray, mod_detectArray))
            {
                xArray = new double[0];
                yArray = new double[0];
                dxyArray = null;
                legendArray = null;
                return;
            }

            double[] estArray;

            estArray = null;
            // The filtered data must pass the log-transformable check before log-based ROS
            // estimates are requested. Otherwise the routine returns the same empty result as
            // invalid data.
            if (ScoutLib.Test.is_Log_Transformable(m, mod_dataArray))
            {
                // estArray holds the data with nondetects replaced by estimates and drives every
                // statistic below. dxyArray is returned to the caller as the third plot series.
                estArray = ScoutLib.ROS.get_ROS_Log_Estimated_Array(m, mod_dataArray, mod_detectArray);
                dxyArray = ScoutLib.ROS.get_ROS_Log_Estimated_Elements(m, mod_dataArray, mod_detectArray);
            }
            else
            {
                xArray = new double[0];
                yArray = new double[0];
                dxyArray = null;
                legendArray = null;
                return;
            }
            // The estimates are checked a second time because the log transform below needs them
            // in a log-transformable state; a null or failing estimate array ends the call with
            // empty output.
            if ((estArray == null) || !ScoutLib.Test.is_Log_Transformable(m, estArray))
            {
                xArray = new double[0];
                yArray = new double[0];
                dxyArray = null;
                legendArray = null;
                return;
            }

            // Sorts positions 0 through m - 1 with dxyArray passed alongside estArray. It runs
            // before the log transform and Q-Q arrays, so those are built from the sorted
            // estimates.
            ScoutLib.Sort.dualsort(0, m - 1, estArray, dxyArray);

            double[] loged_estArray;
            double Cest_Mean, Cest_StdDev;

            // Mean and standard deviation are taken on the logged estimates, so the legend's Mean
            // and Sd lines are on the log scale, not the data scale.
            loged_estArray = ScoutLib.Transform.get_Log_Transformed_Array(m, estArray);
            Cest_Mean = ScoutLib.GStat.calc_Mean(m, loged_estArray);
            Cest_StdDev = ScoutLib.GStat.calc_Standard_Deviation(m, Cest_Mean, loged_estArray);

            // The Q-Q x coordinates depend only on m, while the y coordinates come from the logged
            // estimates.
            xArray = ScoutLib.GOF.get_Full_QQ_Log_X_Array(m);
            yArray = ScoutLib.GOF.get_Full_QQ_Log_Y_Array(m, loged_estArray);

            double Cest_Slope, Cest_Intercept, Cest_Corr_Coef;

            // Slope, intercept and correlation are computed from m and yArray alone; xArray is not
            // passed to them.
            Cest_Slope = ScoutLib.GOF.calc_Raw_QQ_Slope(m, yArray);
            Cest_Intercept = ScoutLib.GOF.calc_Raw_QQ_Intercept(m, yArray);
            Cest_Corr_Coef = ScoutLib.GOF.calc_Raw_QQ_Correlation_Coefficient(m, yArray);

            string Cest_TestName, Cest_K_Critical, Cest_Result, Cest_Test, Cest_P_Value;
            double Cest_K_Critical_d, Cest_Test_d, Cest_P_Value_d = double.NaN;

            // These defaults give the strings a definite value, which the compiler requires
            // because it cannot link index to the branch that ran. Each legend layout reads only
            // the strings its own branch sets.
            Cest_Test = "NA";
            Cest_P_Value = "NA";
            Cest_K_Critical = "NA";


            // Branch choice, traced: flag on and m = 30 gives index 1; flag on and m = 120 gives
            // index 2; flag on and m = 2500, or flag off at any size, gives Lilliefors (index 3).
            if (bln_F1 && (m <= 50))
            {
                index = 1;
                Cest_TestName = "Shapiro-Wilk Test";
                // The critical value depends on m and f1 only, and the statistic is computed on
                // the logged estimates, not the raw ones.
                Cest_K_Critical_d = ScoutLib.GOF.calc_Shapiro_Wilk_Critical(m, f1);
                Cest_Test_d = ScoutLib.GOF.calc_Shapiro_Wilk_Test(m, loged_estArray);
                Cest_Test = "Exact Test Value = " + ScoutLib.SForm.get_Format_F3_String(Cest_Test_d);
                // root is the label shown beside the critical value. For example, f1 = 0.05 gives
                // "Critical Val(0.95) = ...".
                root = 1.0 - f1;

                // A NaN critical value is shown as N/A, and the check below then leaves the
                // verdict blank.
                if (Double.IsNaN(Cest_K_Critical_d))
                    Cest_K_Critical = "Critical Val(" + root.ToString("F3") + ") = " + "N/A";
                else
                    Cest_K_Critical = "Critical Val(" + root.ToString("F2") + ") = " +
                                      ScoutLib.SForm.get_Format_F3_String(Cest_K_Critical_d);
                // Shapiro-Wilk accepts when the statistic is at or above the critical value. For
                // example, 0.941 against 0.927 gives "Data Appear Lognormal", and equality also
                // counts as lognormal.
                if (Double.IsNaN(Cest_Test_d) || Double.IsNaN(Cest_K_Critical_d))
                    Cest_Result = "";
                else if (Cest_Test_d >= Cest_K_Critical_d)
                    Cest_Result = "Data Appear Lognormal";
                else
                    Cest_Result = "Data Not Lognormal";
                // This call overwrites Cest_Test_d with the approximate statistic and fills
                // Cest_P_Value_d. It must stay after the exact-value text and verdict are built,
                // so the legend can show the exact value and the approximate value with its
                // p-value.
                ScoutLib.GOF.Derive_Shapiro_Wilk(m, loged_estArray, out Cest_Test_d, out Cest_P_Value_d);
            }

            else if (bln_F1 && (m < 2001))
            {
                // Middle branch, flag on and m from 51 through 2000. Only the approximate
                // statistic and its p-value are produced; Cest_K_Critical keeps its "NA" default
                // and the verdict is blank.
                index = 2;
                Cest_TestName = "Shapiro-Wilk Test";
                ScoutLib.GOF.Derive_Shapiro_Wilk(m, loged_estArray, out Cest_Test_d, out Cest_P_Value_d);
                Cest_Test = "Approx. Test Value = " + ScoutLib.SForm.get_Format_F3_String(Cest_Test_d);
                Cest_P_Value = "p-Value = " + ScoutLib.SForm.get_Format_F3_String(Cest_P_Value_d);
                Cest_Result = "";
            }
            else
            {
                // Lilliefors runs when the Shapiro-Wilk flag is off or m is 2001 or more. It is
                // computed on the same logged estimates.
                index = 3;

                Cest_TestName = "Lilliefors Test";
                Cest_K_Critical_d = ScoutLib.GOF.calc_Lilliefors_Critical(m, f1);
                Cest_Test_d = ScoutLib.GOF.calc_Lilliefors_Test(m, loged_estArray);
                Cest_Test = "Test Value = " + ScoutLib.SForm.get_Format_F3_String(Cest_Test_d);
                root = 1.0 - f1;
                if (Double.IsNaN(Cest_K_Critical_d))
                    Cest_K_Critical = "Critical Val(" + root.ToString("F3") + ") = " + "N/A";
                else
                    Cest_K_Critical = "Critical Val(" + root.ToString("F2") + ") = " +
                                      ScoutLib.SForm.get_Format_F3_String(Cest_K_Critical_d);
                // The comparison is reversed from Shapiro-Wilk: a statistic at or below the
                // critical value is accepted. For example, statistic 0.12 against critical 0.15
                // gives "Data Appear Lognormal".
                if (Double.IsNaN(Cest_Test_d) || Double.IsNaN(Cest_K_Critical_d))
                    Cest_Result = "";
                else if (Cest_K_Critical_d >= Cest_Test_d)
                    Cest_Result = "Data Appear Lognormal";
                else
                    Cest_Result = "Data Not Lognormal";
            }

            // Layout sizes by branch: 12 lines for exact Shapiro-Wilk, 9 for the approximate form
            // and 10 for Lilliefors. Index 0 would leave the legend null.
            switch (index)
            {
                case 1:
                    legendArray = new string[12];
                    legendArray[0] = "n = " + m.ToString();
                    // get_String output is trimmed so each legend line has no padding between the
                    // label and its value.
                    legendArray[1] = "Mean = " + ScoutLib.SForm.get_String(false, Cest_Mean).Trim();
                    legendArray[2] = "Sd = " + ScoutLib.SForm.get_String(false, Cest_StdDev).Trim();
                    legendArray[3] = "Slope = " + ScoutLib.SForm.get_String(false, Cest_Slope).Trim();
                    legendArray[4] = "Intercept = " + ScoutLib.SForm.get_String(false, Cest_Intercept).Trim();
                    legendArray[5] = "Correlation, R = " + ScoutLib.SForm.get_String(false, Cest_Corr_Coef).Trim();
                    legendArray[6] = Cest_TestName;
                    legendArray[7] = Cest_Test;
                    legendArray[8] = Cest_K_Critical;
                    legendArray[9] = Cest_Result;
                    legendArray[10] = "Approx. Test Value = " + ScoutLib.SForm.get_Format_F3_String(Cest_Test_d);
                    legendArray[11] = "p-Value = " + ScoutLib.SForm.get_String(false, Cest_P_Value_d).Trim();
                    break;
                case 2:
                    legendArray = new string[9];
                    legendArray[0] = "n = " + m.ToString();
                    legendArray[1] = "Mean = " + ScoutLib.SForm.get_String(false, Cest_Mean).Trim();
                    legendArray[2] = "Sd = " + ScoutLib.SForm.get_String(false, Cest_StdDev).Trim();
                    legendArray[3] = "Slope = " + ScoutLib.SForm.get_String(false, Cest_Slope).Trim();
                    legendArray[4] = "Intercept = " + ScoutLib.SForm.get_String(false, Cest_Intercept).Trim();
                    legendArray[5] = "Correlation, R = " + ScoutLib.SForm.get_String(false, Cest_Corr_Coef).Trim();
                    legendArray[6] = Cest_TestName;
                    legendArray[7] = Cest_Test;
                    // Cest_P_Value was already formatted to three decimals in the middle branch,
                    // unlike the case-1 p-value line, which goes through get_String.
                    legendArray[8] = Cest_P_Value;
                    break;

                case 3:
                    legendArray = new string[10];
                    legendArray[0] = "n = " + m.ToString();
                    legendArray[1] = "Mean = " + ScoutLib.SForm.get_String(false, Cest_Mean).Trim();
                    legendArray[2] = "Sd = " + ScoutLib.SForm.get_String(false, Cest_StdDev).Trim();
                    legendArray[3] = "Slope = " + ScoutLib.SForm.get_String(false, Cest_Slope).Trim();
                    legendArray[4] = "Intercept = " + ScoutLib.SForm.get_String(false, Cest_Intercept).Trim();
                    legendArray[5] = "Correlation, R = " + ScoutLib.SForm.get_String(false, Cest_Corr_Coef).Trim();
                    legendArray[6] = Cest_TestName;
                    legendArray[7] = Cest_Test;
                    legendArray[8] = Cest_K_Critical;
                    legendArray[9] = Cest_Result;
                    break;
                default:
                    legendArray = null;
                    break;

            }
            return;
        }

        //
        // Goodness-of-Fit (for GROS Normal)
        //
        // Input: dataArray[i]: i-th quantification limit or quantitation limit.
        //        detectArray[i]: Reporting type (= N_DETECT/DETECT/ND/NA)
        //        varValTable:  Variable-Value Table.  Contains all user variables' values.
        //
        public void menuGOF_WND_GROS_Normal(double[] dataArray, double[] detectArray, VarValTable varValTable,    
                                            out double[] xArray, out double[] yArray, out double[] dxyArray, out string[] legendArray)
        {
            bool bln_F1;
            double f1, root;

            // This routine reads its own pair of table keys, with the same unboxing rules as the
            // other routines.
            f1 = (double)varValTable[VAR.d_GOF_WND_GROS_NORMAL_CC];
            bln_F1 = (bool)varValTable[VAR.b_GOF_WND_GROS_NORMAL_SW_TEST];

            int n, m;

            // n is used only by the fix-up calls; m below is the filtered count used everywhere
            // else.
            n = ScoutLib.PStat.calc_Number_Observations(dataArray);

            //
            // NOTE - First, extract only valid data.  I.e., If an element has (1)'N_Detect', 
            // (2)'Detect' or (3)'ND' as its detection type. If an element has (4)'N/A', do not 
            // extract it from the given data array since it may include (not applicable) non-detects,
            // i.e., it will lead non-real non-detect elements, and we do not calculate anything
            // on this case. (March 16, 2005.)
            // Then, get an estimated Reporting Limit(ROS or Use_ND_as_X method) Array.
            //
            double[] mod_dataArray;
            double[] mod_detectArray;

            mod_dataArray = ScoutLib.PStat.get_Scout_Fix_Data_Array(n, dataArray, detectArray);
            mod_detectArray = ScoutLib.PStat.get_Scout_Fix_Detect_Array(n, dataArray, detectArray);
            m = ScoutLib.PStat.calc_Number_Observations(mod_dataArray);
            double max_d;
            max_d = ScoutLib.NDStat.calc_Maximum_Nondetect(m, mod_dataArray, mod_detectArray);

            // Invalid filtered data ends the call with empty x and y arrays and null dxy and
            // legend.
            if (ScoutLib.Test.Not_Valid_Data_With_NDS(m, mod_dataArray, mod_detectArray))
            {
                xArray = new double[0];
                yArray = new double[0];
                dxyArray = null;
                legendArray = null;
                return;
            }

            double[] estArray;
            estArray = null;
            // Gamma-based ROS estimates are requested only when the filtered data pass the
            // log-transformable check, and ScoutLib.CONSTANT.Default_Low_Gamma_ROS is passed as
            // the low-value setting.
            if (ScoutLib.Test.is_Log_Transformable(m, mod_dataArray)) //in this case, a gamma distibution using MLE.
            {
                estArray = ScoutLib.ROS.get_ROS_Gamma_Estimated_Array(m, ScoutLib.CONSTANT.Default_Low_Gamma_ROS,
                                                      mod_dataArray, mod_detectArray);
                dxyArray = ScoutLib.ROS.get_ROS_Gamma_Estimated_Elements(m, mod_dataArray, mod_detectArray);
            }
            else  //when it is not possible to derive a gamma distibution. mean is not positive definite of more than one ND.
            {
                // This branch does not return. estArray is set to null so control falls to the
                // final else, which assigns legendArray and reassigns x and y.
                xArray = new double[0];
                yArray = new double[0];
                estArray = null;
                dxyArray = null;
            }

            if (estArray != null)
            {

                // Sorts the first m estimates with dxyArray passed alongside, before the Q-Q
                // arrays are built.
                ScoutLib.Sort.dualsort(0, m - 1, estArray, dxyArray);

                // x depends only on m, while y is built from the raw sorted estimates; no log
                // transform is applied in this routine.
                xArray = ScoutLib.GOF.get_Full_QQ_Normal_X_Array(m);
                yArray = ScoutLib.GOF.get_Full_QQ_Normal_Y_Array(m, estArray); //Important: Use ROS estArray, not dxyArray

                double Cest_Mean, Cest_StdDev, Cest_Slope, Cest_Intercept, Cest_Corr_Coef;

                // Mean and standard deviation are on the data scale here, unlike in the two
                // lognormal routines.
                Cest_Mean = ScoutLib.GStat.calc_Mean(m, estArray);
                Cest_StdDev = ScoutLib.GStat.calc_Standard_Deviation(m, Cest_Mean, estArray);

                Cest_Slope = ScoutLib.GOF.calc_Raw_QQ_Slope(m, yArray);
                Cest_Intercept = ScoutLib.GOF.calc_Raw_QQ_Intercept(m, yArray);
                Cest_Corr_Coef = ScoutLib.GOF.calc_Raw_QQ_Correlation_Coefficient(m, yArray);

                string Cest_TestName, Cest_K_Critical, Cest_Result, Cest_Test, Cest_P_Value;
                double Cest_K_Critical_d, Cest_Test_d, Cest_P_Value_d = double.NaN;

                // Same branch codes as the lognormal routines: 1 exact Shapiro-Wilk, 2
                // approximate, 3 Lilliefors.
                int index = 0;

                // Cest_Test needs no default because every branch assigns it. These two defaults
                // cover the branches that leave the critical-value or p-value text unset.
                Cest_K_Critical = "NA";
                Cest_P_Value = "NA";

                // Same thresholds as before, applied to raw estimates. For example, flag on with m
                // = 40 gives the exact test, and m = 300 gives the approximate one.
                if (bln_F1 && (m <= 50))
                {
                    index = 1;
                    Cest_TestName = "Shapiro-Wilk Test";
                    Cest_K_Critical_d = ScoutLib.GOF.calc_Shapiro_Wilk_Critical(m, f1);
                    Cest_Test_d = ScoutLib.GOF.calc_Shapiro_Wilk_Test(m, estArray);
                    Cest_Test = "Exact Test Value = " + ScoutLib.SForm.get_Format_F3_String(Cest_Test_d);
                    root = 1.0 - f1;
                    // As in the lognormal routines, a NaN critical value prints as N/A, and the
                    // verdict below is then left blank.
                    if (Double.IsNaN(Cest_K_Critical_d))
                        Cest_K_Critical = "Critical Val(" + root.ToString("F3") + ") = " + "N/A";
                    else
                        Cest_K_Critical = "Critical Val(" + root.ToString("F2") + ") = " +
                                          ScoutLib.SForm.get_Format_F3_String(Cest_K_Critical_d);
                    // The statistic at or above the critical value gives "Data Appear Normal"; NaN
                    // in either value leaves the verdict blank.
                    if (Double.IsNaN(Cest_Test_d) || Double.IsNaN(Cest_K_Critical_d))
                        Cest_Result = "";
                    else if (Cest_Test_d >= Cest_K_Critical_d)
                        Cest_Result = "Data Appear Normal";
                    else
                        Cest_Result = "Data Not Normal";

                    ScoutLib.GOF.Derive_Shapiro_Wilk(m, estArray, out Cest_Test_d, out Cest_P_Value_d);
                }

                else if (bln_F1 && (m < 2001))
                {
                    // For m from 51 through 2000 only the approximate statistic and p-value are
                    // shown, and no verdict is given.
                    index = 2;
                    Cest_TestName = "Shapiro-Wilk Test";
                    ScoutLib.GOF.Derive_Shapiro_Wilk(m, estArray, out Cest_Test_d, out Cest_P_Value_d);
                    Cest_Test = "Approx. Test Value = " + ScoutLib.SForm.get_Format_F3_String(Cest_Test_d);
                    Cest_P_Value = "p-Value = " + ScoutLib.SForm.get_Format_F3_String(Cest_P_Value_d);
                    Cest_Result = "";
                }
                else
                {
                    index = 3;
		                    // Lilliefors handles a flag that is off and samples of 2001 or more,
		                    // with the statistic computed on raw estimates.
		                    Cest_TestName = "Lilliefors Test";

                    Cest_K_Critical_d = ScoutLib.GOF.calc_Lilliefors_Critical(m, f1);
                    Cest_Test_d = ScoutLib.GOF.calc_Lilliefors_Test(m, estArray);
                    Cest_Test = "Test Value = " + ScoutLib.SForm.get_Format_F3_String(Cest_Test_d);
                    root = 1.0 - f1;
                    if (Double.IsNaN(Cest_K_Critical_d))
                        Cest_K_Critical = "Critical Val(" + root.ToString("F3") + ") = " + "N/A";
                    else
                        Cest_K_Critical = "Critical Val(" + root.ToString("F2") + ") = " +
                                          ScoutLib.SForm.get_Format_F3_String(Cest_K_Critical_d);
                    // Accepts when the critical value is at least the statistic, the reverse of
                    // the Shapiro-Wilk comparison.
                    if (Double.IsNaN(Cest_Test_d) || Double.IsNaN(Cest_K_Critical_d))
                        Cest_Result = "";
                    else if (Cest_K_Critical_d >= Cest_Test_d)
                        Cest_Result = "Data Appear Normal";
                    else
                        Cest_Result = "Data Not Normal";
                }
                // Layouts are 17, 14 and 15 lines. Each adds a blank line and a four-line note
                // after the test lines.
                switch (index)
                {
                    case 1:
                        legendArray = new string[17];
                        legendArray[0] = "n = " + m.ToString();
                        legendArray[1] = "Mean = " + ScoutLib.SForm.get_String(false, Cest_Mean).Trim();
                        legendArray[2] = "Sd = " + ScoutLib.SForm.get_String(false, Cest_StdDev).Trim();
                        legendArray[3] = "Slope = " + ScoutLib.SForm.get_String(false, Cest_Slope).Trim();
                        legendArray[4] = "Intercept = " + ScoutLib.SForm.get_String(false, Cest_Intercept).Trim();
                        legendArray[5] = "Correlation, R = " + ScoutLib.SForm.get_String(false, Cest_Corr_Coef).Trim();
                        legendArray[6] = Cest_TestName;
                        legendArray[7] = Cest_Test;
                        legendArray[8] = Cest_K_Critical;
                        legendArray[9] = Cest_Result;
                        legendArray[10] = "Approx. Test Value = " + ScoutLib.SForm.get_Format_F3_String(Cest_Test_d);
                        legendArray[11] = "p-Value = " + ScoutLib.SForm.get_String(false, Cest_P_Value_d).Trim();
                        // The note lines are fixed text included in every successful layout of
                        // this routine, whatever values estArray holds.
                        legendArray[12] = "";
                        legendArray[13] = "Extrapolated negative";
                        legendArray[14] = "GROS NDs replaced by";
                        legendArray[15] = "0.0001.  GROS Statistics";
                        legendArray[16] = "may not be reliable.";
                        break;
                    case 2:
                        legendArray = new string[14];
                        legendArray[0] = "n = " + m.ToString();
                        legendArray[1] = "Mean = " + ScoutLib.SForm.get_String(false, Cest_Mean).Trim();
                        legendArray[2] = "Sd = " + ScoutLib.SForm.get_String(false, Cest_StdDev).Trim();
                        legendArray[3] = "Slope = " + ScoutLib.SForm.get_String(false, Cest_Slope).Trim();
                        legendArray[4] = "Intercept = " + ScoutLib.SForm.get_String(false, Cest_Intercept).Trim();
                        legendArray[5] = "Correlation, R = " + ScoutLib.SForm.get_String(false, Cest_Corr_Coef).Trim();
                        legendArray[6] = Cest_TestName;
                        legendArray[7] = Cest_Test;
                        legendArray[8] = Cest_P_Value;
                        legendArray[9] = "";
                        legendArray[10] = "Extrapolated negative";
                        legendArray[11] = "GROS NDs replaced by";
                        legendArray[12] = "0.0001.  GROS Statistics";
                        legendArray[13] = "may not be reliable.";
                        break;

                    case 3:
                        legendArray = new string[15];
                        legendArray[0] = "n = " + m.ToString();
                        legendArray[1] = "Mean = " + ScoutLib.SForm.get_String(false, Cest_Mean).Trim();
                        legendArray[2] = "Sd = " + ScoutLib.SForm.get_String(false, Cest_StdDev).Trim();
                        legendArray[3] = "Slope = " + ScoutLib.SForm.get_String(false, Cest_Slope).Trim();
                        legendArray[4] = "Intercept = " + ScoutLib.SForm.get_String(false, Cest_Intercept).Trim();
                        legendArray[5] = "Correlation, R = " + ScoutLib.SForm.get_String(false, Cest_Corr_Coef).Trim();
                        legendArray[6] = Cest_TestName;
                        legendArray[7] = Cest_Test;
                        legendArray[8] = Cest_K_Critical;
                        legendArray[9] = Cest_Result;
                        legendArray[10] = "";
                        legendArray[11] = "Extrapolated negative";
                        legendArray[12] = "GROS NDs replaced by";
                        legendArray[13] = "0.0001.  GROS Statistics";
                        legendArray[14] = "may not be reliable.";
                        break;
                    default:
                        legendArray = null;
                        break;

                }
            }
            else
            {
                // Reached when no estimates exist, so this routine returns empty plot arrays and a
                // null legend.
                xArray = new double[0];
                yArray = new double[0];
                legendArray = null;
            }

            return;
        }

        //
        // Goodness-of-Fit (for GROS Gamma)
        //
        // Input: dataArray[i]: i-th quantification limit or quantitation limit.
        //        detectArray[i]: Reporting type (= N_DETECT/DETECT/ND/NA)
        //        varValTable:  Variable-Value Table.  Contains all user variables' values.
        //
        public void menuGOF_WND_GROS_Gamma(double[] dataArray, double[] detectArray, VarValTable varValTable,   
                                           out double[] xArray, out double[] yArray, out double[] dxyArray, out string[] legendArray)
        {
            bool bln_F1;
            double f1;

            // The flag selects Anderson-Darling when set and Kolmogorov-Smirnov otherwise. Sample
            // size plays no part in the choice here.
            f1 = (double)varValTable[VAR.d_GOF_WND_GROS_GAMMA_CC];
            bln_F1 = (bool)varValTable[VAR.b_GOF_WND_GROS_GAMMA_AD_TEST];

            int n, m;

            // n is used for the fix-up calls and is later reused as the loop counter in the
            // failure path.
            n = ScoutLib.PStat.calc_Number_Observations(dataArray);

            //
            // NOTE - First, extract only valid data.  I.e., If an element has (1)'N_Detect', 
            // (2)'Detect' or (3)'ND' as its detection type. If an element has (4)'N/A', do not 
            // extract it from the given data array since it may include (not applicable) non-detects,
            // i.e., it will lead non-real non-detect elements, and we do not calculate anything
            // on this case. (March 16, 2005.)
            // Then, get an estimated Reporting Limit(ROS or Use_ND_as_X method) Array.
            //
            double[] mod_dataArray;
            double[] mod_detectArray;

            mod_dataArray = ScoutLib.PStat.get_Scout_Fix_Data_Array(n, dataArray, detectArray);
            mod_detectArray = ScoutLib.PStat.get_Scout_Fix_Detect_Array(n, dataArray, detectArray);
            m = ScoutLib.PStat.calc_Number_Observations(mod_dataArray);

            double[] estArray;
            // Invalid filtered data returns at once. estArray is assigned only because it is
            // declared above this check.
            if (ScoutLib.Test.Not_Valid_Data_With_NDS(m, mod_dataArray, mod_detectArray))
            {
                xArray = new double[0];
                yArray = new double[0];
                estArray = null;
                dxyArray = null;
                legendArray = null;
                return;
            }

            // Gamma-based ROS estimates are produced only for log-transformable filtered data;
            // otherwise estArray stays null.
            if (ScoutLib.Test.is_Log_Transformable(m, mod_dataArray)) //in this case, a gamma distibution using MLE.
            {
                estArray = ScoutLib.ROS.get_ROS_Gamma_Estimated_Array(m, ScoutLib.CONSTANT.Default_Low_Gamma_ROS,
                                                      mod_dataArray, mod_detectArray);
                dxyArray = ScoutLib.ROS.get_ROS_Gamma_Estimated_Elements(m, mod_dataArray, mod_detectArray);
            }
            else  //when it is not possible to derive a gamma distibution. mean is not positive definite of more than one ND.
            {
                // This branch does not return, so the final else fills the 15-line "N/A" legend.
                xArray = new double[0];
                yArray = new double[0];
                estArray = null;
                dxyArray = null;
            }

            if (estArray != null)
            {
                // Sorts the first m estimates with dxyArray passed alongside before the gamma Q-Q
                // arrays are built.
                ScoutLib.Sort.dualsort(0, m - 1, estArray, dxyArray);

                double Cest_Mean, Cest_Slope, Cest_Intercept, Cest_Corr_Coef;
                double Cest_K_hat, Cest_K_Star, Cest_K_Critical_d, Test_d;

                // The mean is on the data scale. This routine shows k star in the legend in place
                // of a standard deviation.
                Cest_Mean = ScoutLib.GStat.calc_Mean(m, estArray);
                // Unlike the normal and lognormal routines, the x coordinates also take estArray,
                // so both axes depend on the estimates.
                xArray = ScoutLib.GOF.get_Full_QQ_Gamma_X_Array(m, estArray);
                yArray = ScoutLib.GOF.get_Full_QQ_Gamma_Y_Array(m, estArray);

                // Slope, intercept and correlation use the gamma-specific routines, fed from m and
                // yArray.
                Cest_Slope = ScoutLib.GOF.calc_Gamma_QQ_Slope(m, yArray);
                Cest_Intercept = ScoutLib.GOF.calc_Gamma_QQ_Intercept(m, yArray);
                Cest_Corr_Coef = ScoutLib.GOF.calc_Gamma_QQ_Correlation_Coefficient(m, yArray);

                // K_hat is computed from yArray and feeds both critical-value calls below, so the
                // test threshold depends on the fitted shape. K_Star is derived from m and K_hat
                // and is used only for display.
                Cest_K_hat = ScoutLib.GAM.calc_K_Hat(m, yArray);
                Cest_K_Star = ScoutLib.GAM.calc_K_Star(m, Cest_K_hat);

                string Cest_TestName, Cest_K_Critical, Cest_Result, Cest_Test;

                if (bln_F1)
                {
                    // Critical value and statistic come from m, f1, K_hat and yArray; the label is
                    // fixed as the Anderson-Darling name.
                    Cest_K_Critical_d = ScoutLib.GOF.calc_Anderson_Darling_Critical_Value(m, f1, Cest_K_hat);
                    Test_d = ScoutLib.GOF.calc_Anderson_Darling_A_Square_Value(m, yArray);
                    Cest_TestName = "Anderson-Darling Test";
                    // ToString("F3") rounds to three decimals using the current culture's decimal
                    // separator.
                    Cest_Test = "Test Statistic = " + Test_d.ToString("F3");
                }
                else
                {
                    // With the flag off, the Kolmogorov-Smirnov D value is compared against a
                    // critical value that also depends on K_hat.
                    Cest_K_Critical_d = ScoutLib.GOF.calc_Kolmogorov_Smirnov_Critical_Value(m, f1, Cest_K_hat);
                    Test_d = ScoutLib.GOF.calc_Kolmogorov_Smirnov_D_Value(m, yArray);
                    Cest_TestName = "Kolmogorov-Smirnov Test";
                    Cest_Test = "Test Statistic = " + Test_d.ToString("F3");
                }

                double root;
                // For example, f1 = 0.05 gives "Critical Value(0.95) = ...". There is no N/A
                // substitution here, so a NaN critical value prints as the culture's NaN text.
                root = 1.0 - f1;
                Cest_K_Critical = "Critical Value(" + root.ToString("F2") + ") = " + Cest_K_Critical_d.ToString("F3");

                // A gamma fit is accepted only when the statistic is strictly below the critical
                // value. For example, 0.61 against 0.75 gives "Data appear Gamma Distributed",
                // while equality gives "Data not Gamma Distributed".
                if (Double.IsNaN(Test_d) || Double.IsNaN(Cest_K_Critical_d))
                    Cest_Result = "";
                else if (Test_d < Cest_K_Critical_d)
                    Cest_Result = "Data appear Gamma Distributed";
                else
                    Cest_Result = "Data not Gamma Distributed";

                // The single layout has 15 lines, and every number is formatted with F4; for
                // example, a mean of 12.345678 shows as "12.3457".
                legendArray = new string[15];
                legendArray[0] = "N = " + m.ToString();
                legendArray[1] = "Mean = " + Cest_Mean.ToString("F4");
                legendArray[2] = "k star = " + Cest_K_Star.ToString("F4");
                legendArray[3] = "Slope = " + Cest_Slope.ToString("F4");
                legendArray[4] = "Intercept = " + Cest_Intercept.ToString("F4");
                legendArray[5] = "Correlation, R = " + Cest_Corr_Coef.ToString("F4");
                legendArray[6] = Cest_TestName;
                legendArray[7] = Cest_Test;
                legendArray[8] = Cest_K_Critical;
                legendArray[9] = Cest_Result;
                legendArray[10] = "";
                legendArray[11] = "Extrapolated negative";
                legendArray[12] = "GROS NDs replaced by";
                legendArray[13] = "0.0001.  GROS Statistics";
                legendArray[14] = "may not be reliable.";
            }
            else
            {
                // The failure path returns a 15-line legend of "N/A" strings instead of null, the
                // same length as the success layout, with empty x and y arrays and null dxy.
                xArray = new double[0];
                yArray = new double[0];
                string legendString;
                legendString = "N/A";
                legendArray = new string[15];
                // n is reused as the index; its observation count is not read again after this
                // point.
                for (n = 0; n <= 14; n++)
                    legendArray[n] = legendString;
                dxyArray = null;
            }
            return;
        }




        //
        // Goodness-of-Fit (for GROS Lognormal)
        //
        // Input: dataArray[i]: i-th quantification limit or quantitation limit.
        //        detectArray[i]: Reporting type (= N_DETECT/DETECT/ND/NA)
        //        varValTable:  Variable-Value Table.  Contains all user variables' values.
        //
        public void menuGOF_WND_GROS_Lognormal(double[] dataArray, double[] detectArray, VarValTable varValTable,     
                                               out double[] xArray, out double[] yArray, out double[] dxyArray, out string[] legendArray)
        {
            bool bln_F1;
            double f1, root;
            int n, m;
            // index is 0 until a test branch sets it, and selects the legend layout at the end.
            int index = 0;

            // These are this routine's own keys, and the stored types must match the unboxing
            // casts.
            f1 = (double)varValTable[VAR.d_GOF_WND_GROS_LOG_CC];
            bln_F1 = (bool)varValTable[VAR.b_GOF_WND_GROS_LOG_SW_TEST];
            n = ScoutLib.PStat.calc_Number_Observations(dataArray);

            //
            // NOTE - First, extract only valid data.  I.e., If an element has (1)'N_Detect', 
            // (2)'Detect' or (3)'ND' as its detection type. If an element has (4)'N/A', do not 
            // extract it from the given data array since it may include (not applicable) non-detects,
            // i.e., it will lead non-real non-detect elements, and we do not calculate anything
            // on this case. (March 16, 2005.)
            // Then, get an estimated Reporting Limit(ROS or Use_ND_as_X method) Array.
            //
            double[] mod_dataArray;
            double[] mod_detectArray;

            mod_dataArray = ScoutLib.PStat.get_Scout_Fix_Data_Array(n, dataArray, detectArray);
            mod_detectArray = ScoutLib.PStat.get_Scout_Fix_Detect_Array(n, dataArray, detectArray);
            m = ScoutLib.PStat.calc_Number_Observations(mod_dataArray);

            double[] estArray;
            estArray = null;

            // Invalid filtered data ends the call with empty x and y arrays and null dxy and
            // legend.
            if (ScoutLib.Test.Not_Valid_Data_With_NDS(m, mod_dataArray, mod_detectArray))
            {
                xArray = new double[0];
                yArray = new double[0];
                dxyArray = null;
                legendArray = null;
                return;
            }

            // Estimates come from the gamma-based ROS and are log-transformed below, so both the
            // gamma step and the log step must succeed.
            if (ScoutLib.Test.is_Log_Transformable(m, mod_dataArray)) //in this case, a gamma distibution using MLE.
            {
                estArray = ScoutLib.ROS.get_ROS_Gamma_Estimated_Array(m, ScoutLib.CONSTANT.Default_Low_Gamma_ROS,
                                                      mod_dataArray, mod_detectArray);
                dxyArray = ScoutLib.ROS.get_ROS_Gamma_Estimated_Elements(m, mod_dataArray, mod_detectArray);
            }
            else  //when it is not possible to derive a gamma distibution. mean is not positive definite of more than one ND.
            {
                // Unlike the GROS normal and gamma routines, this path returns at once.
                xArray = new double[0];
                yArray = new double[0];
                dxyArray = null;
                legendArray = null;
                return;
            }

            // The gamma estimates must themselves pass the log-transformable check before the log
            // transform; otherwise the call ends with empty output.
            if ((estArray == null) || !ScoutLib.Test.is_Log_Transformable(m, estArray))
            {
                xArray = new double[0];
                yArray = new double[0];
                dxyArray = null;
                legendArray = null;
                return;
            }

            // Sorts the first m estimates with dxyArray passed alongside before the log transform
            // and Q-Q arrays are built.
            ScoutLib.Sort.dualsort(0, m - 1, estArray, dxyArray);

            double[] loged_estArray;
            double Cest_Mean, Cest_StdDev;

            // Mean and standard deviation are on the log scale, as in the ROS lognormal routine.
            loged_estArray = ScoutLib.Transform.get_Log_Transformed_Array(m, estArray);
            Cest_Mean = ScoutLib.GStat.calc_Mean(m, loged_estArray);
            Cest_StdDev = ScoutLib.GStat.calc_Standard_Deviation(m, Cest_Mean, loged_estArray);

            // x depends only on m, and y is built from the logged gamma estimates.
            xArray = ScoutLib.GOF.get_Full_QQ_Log_X_Array(m);
            yArray = ScoutLib.GOF.get_Full_QQ_Log_Y_Array(m, loged_estArray);

            double Cest_Slope, Cest_Intercept, Cest_Corr_Coef;

            // These fit values come from m and yArray only.
            Cest_Slope = ScoutLib.GOF.calc_Raw_QQ_Slope(m, yArray);
            Cest_Intercept = ScoutLib.GOF.calc_Raw_QQ_Intercept(m, yArray);
            Cest_Corr_Coef = ScoutLib.GOF.calc_Raw_QQ_Correlation_Coefficient(m, yArray);

            string Cest_TestName, Cest_K_Critical, Cest_Result, Cest_Test, Cest_P_Value;
            double Cest_K_Critical_d, Cest_Test_d, Cest_P_Value_d = double.NaN;

            // These defaults satisfy definite assignment for the legend switch, since each branch
            // fills only the strings its layout reads.
            Cest_Test = "NA";
            Cest_P_Value = "NA";
            Cest_K_Critical = "NA";


            // Flag on with m at most 50 runs the exact test. For example, m = 50 takes this branch
            // and m = 51 takes the next.
            if (bln_F1 && (m <= 50))
            {
                index = 1;
                Cest_TestName = "Shapiro-Wilk Test";
                // Both the critical value and the statistic use the logged estimates and the
                // current m.
                Cest_K_Critical_d = ScoutLib.GOF.calc_Shapiro_Wilk_Critical(m, f1);
                Cest_Test_d = ScoutLib.GOF.calc_Shapiro_Wilk_Test(m, loged_estArray);
                Cest_Test = "Exact Test Value = " + ScoutLib.SForm.get_Format_F3_String(Cest_Test_d);
                root = 1.0 - f1;

                // A NaN critical value prints as N/A, and the verdict check below leaves the
                // result blank.
                if (Double.IsNaN(Cest_K_Critical_d))
                    Cest_K_Critical = "Critical Val(" + root.ToString("F3") + ") = " + "N/A";
                else
                    Cest_K_Critical = "Critical Val(" + root.ToString("F2") + ") = " +
                                      ScoutLib.SForm.get_Format_F3_String(Cest_K_Critical_d);
                // The statistic at or above the critical value means the logged estimates are
                // accepted as lognormal.
                if (Double.IsNaN(Cest_Test_d) || Double.IsNaN(Cest_K_Critical_d))
                    Cest_Result = "";
                else if (Cest_Test_d >= Cest_K_Critical_d)
                    Cest_Result = "Data Appear Lognormal";
                else
                    Cest_Result = "Data Not Lognormal";
                ScoutLib.GOF.Derive_Shapiro_Wilk(m, loged_estArray, out Cest_Test_d, out Cest_P_Value_d);
            }

            else if (bln_F1 && (m < 2001))
            {
                // Here the approximate statistic and p-value are computed first and formatted
                // immediately; the verdict stays blank.
                ScoutLib.GOF.Derive_Shapiro_Wilk(m, loged_estArray, out Cest_Test_d, out Cest_P_Value_d);
                index = 2;
                Cest_TestName = "Shapiro-Wilk Test";
                Cest_Test = "Approx. Test Value = " + ScoutLib.SForm.get_Format_F3_String(Cest_Test_d);
                Cest_P_Value = "p-Value = " + ScoutLib.SForm.get_Format_F3_String(Cest_P_Value_d);
                Cest_Result = "";
            }
            else
            {
                // Lilliefors runs when the flag is off or m is 2001 or more.
                index = 3;
                Cest_TestName = "Lilliefors Test";
                Cest_K_Critical_d = ScoutLib.GOF.calc_Lilliefors_Critical(m, f1);
                Cest_Test_d = ScoutLib.GOF.calc_Lilliefors_Test(m, loged_estArray);
                Cest_Test = "Test Value = " + ScoutLib.SForm.get_Format_F3_String(Cest_Test_d);
                root = 1.0 - f1;
                if (Double.IsNaN(Cest_K_Critical_d))
                    Cest_K_Critical = "Critical Val(" + root.ToString("F3") + ") = " + "N/A";
                else
                    Cest_K_Critical = "Critical Val(" + root.ToString("F2") + ") = " +
                                      ScoutLib.SForm.get_Format_F3_String(Cest_K_Critical_d);
                // Acceptance here means the critical value is at least the statistic.
                if (Double.IsNaN(Cest_Test_d) || Double.IsNaN(Cest_K_Critical_d))
                    Cest_Result = "";
                else if (Cest_K_Critical_d >= Cest_Test_d)
                    Cest_Result = "Data Appear Lognormal";
                else
                    Cest_Result = "Data Not Lognormal";
            }


            // Layouts are 17, 14 and 15 lines, each ending with a blank line and the four-line
            // note.
            switch (index)
            {
                case 1:
                    legendArray = new string[17];
                    legendArray[0] = "n = " + m.ToString();
                    legendArray[1] = "Mean = " + ScoutLib.SForm.get_String(false, Cest_Mean).Trim();
                    legendArray[2] = "Sd = " + ScoutLib.SForm.get_String(false, Cest_StdDev).Trim();
                    legendArray[3] = "Slope = " + ScoutLib.SForm.get_String(false, Cest_Slope).Trim();
                    legendArray[4] = "Intercept = " + ScoutLib.SForm.get_String(false, Cest_Intercept).Trim();
                    legendArray[5] = "Correlation, R = " + ScoutLib.SForm.get_String(false, Cest_Corr_Coef).Trim();
                    legendArray[6] = Cest_TestName;
                    legendArray[7] = Cest_Test;
                    legendArray[8] = Cest_K_Critical;
                    legendArray[9] = Cest_Result;
                    // Uses the approximate Cest_Test_d left by Derive_Shapiro_Wilk, with the
                    // p-value formatted through get_String.
                    legendArray[10] = "Approx. Test Value = " + ScoutLib.SForm.get_Format_F3_String(Cest_Test_d);
                    legendArray[11] = "p-Value = " + ScoutLib.SForm.get_String(false, Cest_P_Value_d).Trim();
                    legendArray[12] = "";
                    legendArray[13] = "Extrapolated negative";
                    legendArray[14] = "GROS NDs replaced by";
                    legendArray[15] = "0.0001.  GROS Statistics";
                    legendArray[16] = "may not be reliable.";
                    break;
                case 2:
                    legendArray = new string[14];
                    legendArray[0] = "n = " + m.ToString();
                    legendArray[1] = "Mean = " + ScoutLib.SForm.get_String(false, Cest_Mean).Trim();
                    legendArray[2] = "Sd = " + ScoutLib.SForm.get_String(false, Cest_StdDev).Trim();
                    legendArray[3] = "Slope = " + ScoutLib.SForm.get_String(false, Cest_Slope).Trim();
                    legendArray[4] = "Intercept = " + ScoutLib.SForm.get_String(false, Cest_Intercept).Trim();
                    legendArray[5] = "Correlation, R = " + ScoutLib.SForm.get_String(false, Cest_Corr_Coef).Trim();
                    legendArray[6] = Cest_TestName;
                    legendArray[7] = Cest_Test;
                    legendArray[8] = Cest_P_Value;
                    legendArray[9] = "";
                    legendArray[10] = "Extrapolated negative";
                    legendArray[11] = "GROS NDs replaced by";
                    legendArray[12] = "0.0001.  GROS Statistics";
                    legendArray[13] = "may not be reliable.";
                    break;

                case 3:
                    legendArray = new string[15];
                    legendArray[0] = "n = " + m.ToString();
                    legendArray[1] = "Mean = " + ScoutLib.SForm.get_String(false, Cest_Mean).Trim();
                    legendArray[2] = "Sd = " + ScoutLib.SForm.get_String(false, Cest_StdDev).Trim();
                    legendArray[3] = "Slope = " + ScoutLib.SForm.get_String(false, Cest_Slope).Trim();
                    legendArray[4] = "Intercept = " + ScoutLib.SForm.get_String(false, Cest_Intercept).Trim();
                    legendArray[5] = "Correlation, R = " + ScoutLib.SForm.get_String(false, Cest_Corr_Coef).Trim();
                    legendArray[6] = Cest_TestName;
                    legendArray[7] = Cest_Test;
                    legendArray[8] = Cest_K_Critical;
                    legendArray[9] = Cest_Result;
                    legendArray[10] = "";
                    legendArray[11] = "Extrapolated negative";
                    legendArray[12] = "GROS NDs replaced by";
                    legendArray[13] = "0.0001.  GROS Statistics";
                    legendArray[14] = "may not be reliable.";
                    break;

                default:
                    legendArray = null;
                    break;
            }
            return;
        }
    }
}
