// FILE:            StatsLibOutputFormatter.GOFStatsNDs.cs
//
// CLASS:           StatsLibOutputFormatter
//
// ****************************************************************************

using System;
using System.Drawing;

namespace CyriRel
{
    public partial class StatsLibOutputFormatter
    {

        /// <summary>
        /// Computes and prints goodness-of-fit statistics for one column of values paired with
        /// detect/non-detect entries. It works in two phases. First every statistic, test and
        /// conclusion is stored in a local, which keeps its NaN, false or empty default when its
        /// branch is skipped. Then a long print phase writes rows to outputF, choosing rows by
        /// nondetect_count, detect_count, no_valid_data and cc. It returns before printing anything
        /// when raw_dataArray is longer than raw_detectArray.
        /// </summary>
        public void menuGOF_WND_Stats_Body(double[] raw_dataArray, double[] raw_detectArray, string columnName, IOutputFormatter outputF, VarValTable varValTable)
        {
            // Both settings are unboxed directly from varValTable. A null entry, or a value boxed
            // as another type (an int or float instead of a double, say), throws here rather than
            // falling back to a default.
            bool full_precision = (bool)varValTable[VAR.b_FULL_PRECISION];
            double CC_Alpha = (double)varValTable[VAR.d_GOF_STATS_WND_CC];

            // Alpha is the complement of CC_Alpha: with CC_Alpha = 0.95 it is 0.05. Only CC_Alpha
            // is passed to the ScoutLib critical-value and test calls; Alpha appears only in the
            // conclusion column headings.
            double Alpha = 1.0 - CC_Alpha;

            // no_data and no_m_data describe the raw column. no_valid_data, detect_count and
            // nondetect_count are taken from the arrays ScoutFix returns, and they are the lengths
            // passed with those arrays to every later ScoutLib call.
            int no_data, no_m_data, no_valid_data, detect_count, nondetect_count;

            //Array of messages used to store messages for observations on a distribution
            string[] messageArray = null;

            // cc keeps the result of is_Log_Transformable. It stays false when detect_count is
            // below 3 or no_valid_data is 3 or less, because the check never runs then. It gates
            // the gamma ROS branch, the gamma parameter table, the gamma and lognormal ROS rows
            // and the whole lognormal result section.
            bool cc = false;
            // Set only when detect_count is below 3, which skips the computation branch, so inside
            // that branch it is always still false.
            bool not_enough_detects = false;

            //Non-detect statistics
            double max_ND = Double.NaN, min_ND = Double.NaN, ND_Ave = Double.NaN, ND_Std_Dev = Double.NaN, ND_Med = Double.NaN;
            // Always assigned from the counts before the detect threshold is checked, so the % NDs
            // cell is filled even when every statistic is skipped.
            double nondetect_percent = Double.NaN;

            //Detect statistics
            double Dmax = Double.NaN, Dmin = Double.NaN, ave = Double.NaN, std = Double.NaN, med = Double.NaN;
            // Every statistic starts as NaN, so a value whose branch never runs still reaches
            // SForm.get_String in the print phase; how NaN is rendered is decided there.
            double K_hat = Double.NaN, K_star = Double.NaN, Theta_hat = Double.NaN;
            double LN_mean = Double.NaN, LN_stdev = Double.NaN, LN_CV = Double.NaN;

            //Statistics with NDs treated as DL
            double Max = Double.NaN, Min = Double.NaN, Average = Double.NaN, Std_Dev = Double.NaN, Median = Double.NaN;
            // Gamma parameters and log-scale summaries of the full observed array (NDs at their DL
            // values); assigned only in the cc branch.
            double k_hat = Double.NaN, k_star = Double.NaN, theta_hat = Double.NaN;
            double log_mean = Double.NaN, log_stdev = Double.NaN, log_CV = Double.NaN;

            //Statistics with NDs treated as DL/2
            double LAS_Max = Double.NaN, LAS_Min = Double.NaN, LAS_Average = Double.NaN, LAS_Std_Dev = Double.NaN, LAS_Med = Double.NaN;
            // DL/2 counterparts, assigned only in the gamma ROS branch, which needs cc, more than
            // 3 valid values and at least one ND.
            double k_hat_DL2 = Double.NaN, k_star_DL2 = Double.NaN, theta_hat_DL2 = Double.NaN;
            double log_mean_DL2 = Double.NaN, log_stdev_DL2 = Double.NaN, log_CV_DL2 = Double.NaN;

            //Normal ROS statistics
            double NROS_Max = Double.NaN, NROS_Min = Double.NaN, NROS_Average = Double.NaN, NROS_Std_Dev = Double.NaN, NROS_Med = Double.NaN;

            //Gamma ROS statistics
            double GROS_Max = Double.NaN, GROS_Min = Double.NaN, GROS_Average = Double.NaN, GROS_Std_Dev = Double.NaN, GROS_Med = Double.NaN;
            // Gamma parameters fitted to the gamma ROS estimates themselves rather than to the
            // observed data; set in the same branch as the GROS_ summaries.
            double kROS = Double.NaN, k_star_ROS = Double.NaN, theta_hat_ROS = Double.NaN;

            //Lognormal ROS statistics
            double Max_LROS = Double.NaN, min_LROS = Double.NaN, ROS_Average = Double.NaN, ROS_Std_Dev = Double.NaN, ROS_Med = Double.NaN;
            // min_LROS through ROS_Med summarise the lognormal ROS estimates before any transform,
            // while these three summarise their log transform, Log_ROS_Array.
            double LROS_Mean = Double.NaN, LROS_Std = Double.NaN, LROS_CV = Double.NaN;

            //Normal goodness-of-fit results
            double NW_Detects_Stat = Double.NaN, NW_Detects_Critical = Double.NaN;
            // Pass flags default to false and conclusions to empty. A test that never runs
            // therefore prints a blank conclusion coloured red, because the print phase colours
            // every conclusion by its Pass flag.
            bool NW_Detects_Pass = false;
            string NW_Detects_Conclusion = "";
            double NL_Detects_Stat = Double.NaN, NL_Detects_Critical = Double.NaN;
            bool NL_Detects_Pass = false;
            string NL_Detects_Conclusion = "";
            double NW_DL_Stat = Double.NaN, NW_DL_Critical = Double.NaN;
            bool NW_DL_Pass = false;
            string NW_DL_Conclusion = "";
            double NL_DL_Stat = Double.NaN, NL_DL_Critical = Double.NaN;
            bool NL_DL_Pass = false;
            string NL_DL_Conclusion = "";
            double NW_DL2_Stat = Double.NaN, NW_DL2_Critical = Double.NaN;
            bool NW_DL2_Pass = false;
            string NW_DL2_Conclusion = "";
            double NL_DL2_Stat = Double.NaN, NL_DL2_Critical = Double.NaN;
            bool NL_DL2_Pass = false;
            string NL_DL2_Conclusion = "";
            double NW_ROS_Stat = Double.NaN, NW_ROS_Critical = Double.NaN;
            bool NW_ROS_Pass = false;
            string NW_ROS_Conclusion = "";
            double NL_ROS_Stat = Double.NaN, NL_ROS_Critical = Double.NaN;
            bool NL_ROS_Pass = false;
            string NL_ROS_Conclusion = "";

            //Gamma goodness-of-fit results
            double G_Detects_A2 = Double.NaN, G_Detects_A2_Critical = Double.NaN, G_Detects_D = Double.NaN, G_Detects_D_Critical = Double.NaN;
            // For the gamma tests, Pass is true for an exact or an approximate fit; only the
            // conclusion text tells the two apart.
            bool G_Detects_Pass = false;
            string G_Detects_Conclusion = "";
            double G_DL_A2 = Double.NaN, G_DL_A2_Critical = Double.NaN, G_DL_D = Double.NaN, G_DL_D_Critical = Double.NaN;
            bool G_DL_Pass = false;
            string G_DL_Conclusion = "";
            double G_DL2_A2 = Double.NaN, G_DL2_A2_Critical = Double.NaN, G_DL2_D = Double.NaN, G_DL2_D_Critical = Double.NaN;
            bool G_DL2_Pass = false;
            string G_DL2_Conclusion = "";
            double G_ROS_A2 = Double.NaN, G_ROS_A2_Critical = Double.NaN, G_ROS_D = Double.NaN, G_ROS_D_Critical = Double.NaN;
            bool G_ROS_Pass = false;
            string G_ROS_Conclusion = "";

            //Lognormal goodness-of-fit results
            double LW_Detects_Stat = Double.NaN, LW_Detects_Critical = Double.NaN;
            bool LW_Detects_Pass = false;
            string LW_Detects_Conclusion = "";
            double LL_Detects_Stat = Double.NaN, LL_Detects_Critical = Double.NaN;
            bool LL_Detects_Pass = false;
            string LL_Detects_Conclusion = "";
            double LW_DL_Stat = Double.NaN, LW_DL_Critical = Double.NaN;
            bool LW_DL_Pass = false;
            string LW_DL_Conclusion = "";
            double LL_DL_Stat = Double.NaN, LL_DL_Critical = Double.NaN;
            bool LL_DL_Pass = false;
            string LL_DL_Conclusion = "";
            double LW_DL2_Stat = Double.NaN, LW_DL2_Critical = Double.NaN;
            bool LW_DL2_Pass = false;
            string LW_DL2_Conclusion = "";
            double LL_DL2_Stat = Double.NaN, LL_DL2_Critical = Double.NaN;
            bool LL_DL2_Pass = false;
            string LL_DL2_Conclusion = "";
            double LW_ROS_Stat = Double.NaN, LW_ROS_Critical = Double.NaN;
            bool LW_ROS_Pass = false;
            string LW_ROS_Conclusion = "";
            double LL_ROS_Stat = Double.NaN, LL_ROS_Critical = Double.NaN;
            bool LL_ROS_Pass = false;
            string LL_ROS_Conclusion = "";

            //Correlation coefficients
            double Normal_R_No_NDs = Double.NaN, Normal_R_With_NDs = Double.NaN, Normal_R_DL2 = Double.NaN, Normal_R_ROS = Double.NaN;
            // Normal coefficients are computed whenever detect_count reaches 3. The gamma and
            // lognormal ones are computed only when cc is true; otherwise they print as NaN.
            double Gamma_R_No_NDs = Double.NaN, Gamma_R_With_NDs = Double.NaN, Gamma_R_DL2 = Double.NaN, Gamma_R_ROS = Double.NaN;
            double Lognormal_R_No_NDs = Double.NaN, Lognormal_R_With_NDs = Double.NaN, Lognormal_R_DL2 = Double.NaN, Lognormal_R_ROS = Double.NaN;

            //Arrays required to calculate the stats
            double[] observed_columnArray;
            // Companion to observed_columnArray from ScoutFix. Every ND-aware ScoutLib call
            // receives both arrays with no_valid_data as their length, and the detect and
            // non-detect counts are read from this one.
            double[] detect_superset_columnArray;
            double[] nondetect_columnArray;
            double[] detect_columnArray;
            double[] log_detect_columnArray;
            double[] data_DL_Array;
            double[] log_DL_Array;
            double[] log_observed_columnArray;
            double[] normal_ROS_estimated_array;
            // Only these two arrays start as null; both are filled solely in the gamma ROS branch.
            double[] gamma_ROS_estimated_array = null;
            double[] log_ROS_estimated_array = null;
            double[] Log_ROS_Array;

            // Both counts come from the raw column before ScoutFix runs, and the Raw Statistics
            // row prints them unchanged.
            no_data = ScoutLib.PStat.calc_Number_Observations(raw_dataArray);
            no_m_data = ScoutLib.PStat.get_No_Observation_Count(no_data, raw_dataArray);

            // ScoutFix takes both raw arrays and returns no_valid_data, observed_columnArray and
            // detect_superset_columnArray. Every later step uses these instead of the raw arrays,
            // which are only read again for their lengths just below.
            ScoutLib.DC.ScoutFix(raw_dataArray, raw_detectArray, out no_valid_data, out observed_columnArray, out detect_superset_columnArray, out messageArray);

            // A data column longer than its detect column is rejected. For example, 20 values with
            // 18 detect entries are logged and the method ends. Equal or shorter data columns
            // pass.
            if (raw_dataArray.Length > raw_detectArray.Length)
            {
                // The message names the column. Because the method returns before any PrintLine,
                // this column adds nothing to the output.
                BlockA.LogMessage.LogError("Encountered problems with non-detects column: " + columnName + ". Check the data!");
                return;
            }

            // Both counts are read from detect_superset_columnArray over no_valid_data entries.
            // They decide which computations run and which rows appear later.
            detect_count = ScoutLib.NDStat.get_Detect_Count(no_valid_data, detect_superset_columnArray);
            nondetect_count = ScoutLib.NDStat.get_Nondetect_Count(no_valid_data, detect_superset_columnArray);
            // Multiplying by 100.0 makes this a double division, so 3 NDs among 12 valid values
            // give 25. When no_valid_data is 0 it yields NaN (no NDs) or positive infinity instead
            // of throwing.
            nondetect_percent = 100.0 * nondetect_count / no_valid_data;

            // With fewer than 3 detects, every statistic and test below is skipped. Printing still
            // runs, unless validate stops it, so the rows show NaN values and blank conclusions.
            // For example, 2 detects and 10 NDs still print the counts and section headings.
            if (detect_count < 3)
            {
                //Insufficient number of detects
                not_enough_detects = true;
            }
            else
            {
                // Non-detect summaries need at least two NDs. With exactly one they stay NaN, and
                // the print phase omits their row using the same > 1 test.
                if (nondetect_count > 1)
                {
                    min_ND = ScoutLib.NDStat.calc_Minimum_Nondetect(no_valid_data, observed_columnArray, detect_superset_columnArray);
                    max_ND = ScoutLib.NDStat.calc_Maximum_Nondetect(no_valid_data, observed_columnArray, detect_superset_columnArray);
                    // The ND values are gathered into their own array of nondetect_count entries
                    // for the mean, SD and median. Min and max are read straight from the paired
                    // arrays.
                    nondetect_columnArray = ScoutLib.NDStat.get_Non_Detect_Array(no_valid_data, observed_columnArray, detect_superset_columnArray);
                    // ND_Ave is passed into the SD call, so it must be computed first.
                    ND_Ave = ScoutLib.GStat.calc_Mean(nondetect_count, nondetect_columnArray);
                    ND_Std_Dev = ScoutLib.GStat.calc_Standard_Deviation(nondetect_count, ND_Ave, nondetect_columnArray);
                    ND_Med = ScoutLib.GStat.calc_Median(nondetect_count, nondetect_columnArray);
                }

                //Calculations for GOF tests
                //-- Calculate detects only
                detect_columnArray = ScoutLib.Transform.get_Observed_Data_Array(no_valid_data, observed_columnArray, detect_superset_columnArray);
                // detect_columnArray, built just above, holds only the detected values. It is
                // reused for the detect-only gamma fits and log transforms further down.
                Dmin = ScoutLib.NDStat.calc_Minimum_Detect(no_valid_data, observed_columnArray, detect_superset_columnArray);
                Dmax = ScoutLib.NDStat.calc_Maximum_Detect(no_valid_data, observed_columnArray, detect_superset_columnArray);

                // ave also feeds Theta_hat in both detect-only gamma fits, so it must be set
                // before those steps.
                ave = ScoutLib.GStat.calc_Mean(detect_count, detect_columnArray);
                std = ScoutLib.GStat.calc_Standard_Deviation(detect_count, ave, detect_columnArray);
                med = ScoutLib.GStat.calc_Median(detect_count, detect_columnArray);

                //-- 1: Shapiro_Wilk_Test
                if (!not_enough_detects && nondetect_count > 0)
                {
                    // The enclosing guard runs the detect-only normal tests only when NDs exist;
                    // because not_enough_detects is false here, nondetect_count alone decides.
                    // Shapiro-Wilk is also limited to 50 detects or fewer. With 51 its values stay
                    // NaN, and the print phase skips the row under the same limit.
                    if (detect_count <= 50)
                    {
                        NW_Detects_Stat = ScoutLib.GOF.calc_Shapiro_Wilk_Test(detect_count, detect_columnArray);
                        // The critical value is obtained from the sample size and CC_Alpha alone,
                        // not from the data.
                        NW_Detects_Critical = ScoutLib.GOF.calc_Shapiro_Wilk_Critical(detect_count, CC_Alpha);
                        // The Test helper turns the statistic and critical value into the pass
                        // flag, and the conclusion text below follows from that flag.
                        NW_Detects_Pass = ScoutLib.Test.is_Normal_Distribution_Shapiro_Wilk(NW_Detects_Stat, NW_Detects_Critical);
                        if (NW_Detects_Pass)
                        {
                            NW_Detects_Conclusion = "Data Appear Normal";
                        }
                        else
                        {
                            // A failed test splits two ways. If either number is NaN, the test is
                            // treated as not evaluated and the conclusion stays blank; otherwise
                            // the data are reported as not normal. The same three-way pattern is
                            // used for every normality and lognormality test below.
                            if (Double.IsNaN(NW_Detects_Stat) || Double.IsNaN(NW_Detects_Critical))
                            {
                                NW_Detects_Conclusion = "";
                            }
                            else
                            {
                                NW_Detects_Conclusion = "Data Not Normal";
                            }
                        }
                    }

                    //-- 2: Lilliefors_Test
                    NL_Detects_Stat = ScoutLib.GOF.calc_Lilliefors_Test(detect_count, detect_columnArray);
                    // Lilliefors runs for any number of detects, with no 50 limit, and its row
                    // prints whenever NDs exist.
                    NL_Detects_Critical = ScoutLib.GOF.calc_Lilliefors_Critical(detect_count, CC_Alpha);
                    NL_Detects_Pass = ScoutLib.Test.is_Normal_Distribution_Lilliefors(NL_Detects_Stat, NL_Detects_Critical);
                    if (NL_Detects_Pass)
                    {
                        NL_Detects_Conclusion = "Data Appear Normal";
                    }
                    else
                    {
                        if (Double.IsNaN(NL_Detects_Stat) || Double.IsNaN(NL_Detects_Critical))
                        {
                            NL_Detects_Conclusion = "";
                        }
                        else
                        {
                            NL_Detects_Conclusion = "Data Not Normal";
                        }
                    }
                }

                //-- Calculate detects and nondetects
                Min = ScoutLib.GStat.calc_Minimum(no_valid_data, observed_columnArray);
                // These full-data summaries use observed_columnArray as it stands. The print phase
                // labels them NDs treated as DL, or Full when there are no NDs.
                Max = ScoutLib.GStat.calc_Maximum(no_valid_data, observed_columnArray);
                Average = ScoutLib.GStat.calc_Mean(no_valid_data, observed_columnArray);
                // Average is passed into the SD call and reused later for theta_hat, so it is
                // computed first.
                Std_Dev = ScoutLib.GStat.calc_Standard_Deviation(no_valid_data, Average, observed_columnArray);
                Median = ScoutLib.GStat.calc_Median(no_valid_data, observed_columnArray);

                // All four normal coefficients take the same paired arrays. They fill the
                // correlation row columns headed No NDs, NDs = DL, NDs = DL/2 and Normal ROS, in
                // that order.
                Normal_R_No_NDs = ScoutLib.GOF.calc_Normal_Correlation_Coefficient_No_NDs(no_valid_data, observed_columnArray, detect_superset_columnArray);
                Normal_R_With_NDs = ScoutLib.GOF.calc_Normal_Correlation_Coefficient_With_NDs(no_valid_data, observed_columnArray, detect_superset_columnArray);
                Normal_R_DL2 = ScoutLib.GOF.calc_Normal_Correlation_Coefficient_With_DL2(no_valid_data, observed_columnArray, detect_superset_columnArray);
                Normal_R_ROS = ScoutLib.GOF.calc_Normal_Correlation_Coefficient_ROS(no_valid_data, observed_columnArray, detect_superset_columnArray);

                // Calculate Shapiro-Wilks and Lilliefors tests for full ND values
                if (no_valid_data > 2 && detect_count <= 50)
                {
                    // Runs only with more than 2 valid values and at most 50 detects, over all
                    // no_valid_data values. Otherwise NW_DL stays NaN and its conclusion blank.
                    NW_DL_Stat = ScoutLib.GOF.calc_Shapiro_Wilk_Test(no_valid_data, observed_columnArray);
                    NW_DL_Critical = ScoutLib.GOF.calc_Shapiro_Wilk_Critical(no_valid_data, CC_Alpha);
                    NW_DL_Pass = ScoutLib.Test.is_Normal_Distribution_Shapiro_Wilk(NW_DL_Stat, NW_DL_Critical);
                    if (NW_DL_Pass)
                    {
                        NW_DL_Conclusion = "Data Appear Normal";
                    }
                    else
                    {
                        if (Double.IsNaN(NW_DL_Stat) || Double.IsNaN(NW_DL_Critical))
                        {
                            NW_DL_Conclusion = "";
                        }
                        else
                        {
                            NW_DL_Conclusion = "Data Not Normal";
                        }
                    }
                }

                // Lilliefors on the full data needs more than 3 valid values and has no upper size
                // limit.
                if (no_valid_data > 3)
                {
                    NL_DL_Stat = ScoutLib.GOF.calc_Lilliefors_Test(no_valid_data, observed_columnArray);
                    NL_DL_Critical = ScoutLib.GOF.calc_Lilliefors_Critical(no_valid_data, CC_Alpha);
                    NL_DL_Pass = ScoutLib.Test.is_Normal_Distribution_Lilliefors(NL_DL_Stat, NL_DL_Critical);
                    if (NL_DL_Pass)
                    {
                        NL_DL_Conclusion = "Data Appear Normal";
                    }
                    else
                    {
                        if (Double.IsNaN(NL_DL_Stat) || Double.IsNaN(NL_DL_Critical))
                        {
                            NL_DL_Conclusion = "";
                        }
                        else
                        {
                            NL_DL_Conclusion = "Data Not Normal";
                        }
                    }
                }

                //Check log transformation
                if (no_valid_data > 3)
                {
                    // The assignment inside the condition stores the result in cc for the rest of
                    // the method. The gamma and lognormal work here, the gamma ROS branch later
                    // and most cc-guarded print rows depend on it.
                    if ((cc = ScoutLib.Test.is_Log_Transformable(no_valid_data, observed_columnArray)) == true)
                    {
                        //-- Calculate gamma and lognormal statistics for detects only
                        if (nondetect_count > 0)
                        {
                            // Detect-only gamma and log statistics are computed only when NDs
                            // exist, because their row in the parameter table is printed only
                            // then.
                            K_hat = ScoutLib.GAM.calc_K_Hat(detect_count, detect_columnArray);
                            K_star = ScoutLib.GAM.calc_K_Star(detect_count, K_hat);
                            // Theta_hat combines the detect mean ave with K_hat, so both must
                            // already be set.
                            Theta_hat = ScoutLib.GAM.calc_Theta_Hat(ave, K_hat);

                            //Transformation
                            log_detect_columnArray = ScoutLib.Transform.get_Log_Transformed_Array(detect_count, detect_columnArray);
                            LN_mean = ScoutLib.GStat.calc_Mean(detect_count, log_detect_columnArray);
                            // Unlike the other standard deviation calls in this method, this one
                            // is not passed a precomputed mean.
                            LN_stdev = ScoutLib.GStat.calc_Standard_Deviation(detect_count, log_detect_columnArray);
                            LN_CV = ScoutLib.GStat.calc_Coefficient_of_Variation(LN_mean, LN_stdev);
                        }
                        //-- Calculate gamma statistics with NDs treated as DL
                        k_hat = ScoutLib.GAM.calc_K_Hat(no_valid_data, observed_columnArray);
                        // k_star and theta_hat both derive from k_hat, which is fitted to the full
                        // observed array. theta_hat pairs it with the full-data Average computed
                        // earlier.
                        k_star = ScoutLib.GAM.calc_K_Star(no_valid_data, k_hat);
                        theta_hat = ScoutLib.GAM.calc_Theta_Hat(Average, k_hat);

                        // Calculate Correlation Cofficients for tests
                        Gamma_R_No_NDs = ScoutLib.GOF.calc_Gamma_Correlation_Coefficient_No_NDs(no_valid_data, observed_columnArray, detect_superset_columnArray);
                        // The gamma coefficients use the same four treatments as the normal ones
                        // and fill the gamma correlation row.
                        Gamma_R_With_NDs = ScoutLib.GOF.calc_Gamma_Correlation_Coefficient_With_NDs(no_valid_data, observed_columnArray, detect_superset_columnArray);
                        Gamma_R_DL2 = ScoutLib.GOF.calc_Gamma_Correlation_Coefficient_With_DL2(no_valid_data, observed_columnArray, detect_superset_columnArray);
                        Gamma_R_ROS = ScoutLib.GOF.calc_Gamma_Correlation_Coefficient_ROS(no_valid_data, observed_columnArray, detect_superset_columnArray);

                        // Calculate Anderson-Darling and Kolmogorov-Smirnov with NDs treated as DL
                        G_DL_A2 = ScoutLib.GOF.calc_Anderson_Darling_A_Square_Value(no_valid_data, observed_columnArray);
                        // The Anderson-Darling and Kolmogorov-Smirnov critical values also take
                        // k_hat, so they depend on the fitted shape as well as on the sample size
                        // and CC_Alpha.
                        G_DL_A2_Critical = ScoutLib.GOF.calc_Anderson_Darling_Critical_Value(no_valid_data, CC_Alpha, k_hat);
                        G_DL_D = ScoutLib.GOF.calc_Kolmogorov_Smirnov_D_Value(no_valid_data, observed_columnArray);
                        G_DL_D_Critical = ScoutLib.GOF.calc_Kolmogorov_Smirnov_Critical_Value(no_valid_data, CC_Alpha, k_hat);

                        // The gamma verdict is a chain. The exact test is tried first, then the
                        // approximate one. Only if both fail are the four numbers checked for NaN
                        // (blank conclusion) before the data are declared not gamma. The A2 and D
                        // values are displayed, but the verdict comes from these Test calls, which
                        // receive the data and k_hat.
                        if (ScoutLib.Test.is_Gamma_Distribution(no_valid_data, k_hat, CC_Alpha, observed_columnArray))
                        {
                            G_DL_Pass = true;
                            G_DL_Conclusion = "Data Appear Gamma Distributed";
                        }
                        else if (ScoutLib.Test.is_Approximate_Gamma_Distribution(no_valid_data, k_hat, CC_Alpha, observed_columnArray))
                        {
                            // An approximate fit still counts as a pass, so it prints in blue like
                            // an exact fit.
                            G_DL_Pass = true;
                            G_DL_Conclusion = "Data appear Approximate Gamma Distribution";
                        }
                        else if (Double.IsNaN(G_DL_A2) || Double.IsNaN(G_DL_A2_Critical) || Double.IsNaN(G_DL_D) || Double.IsNaN(G_DL_D_Critical))
                        {
                            // Any NaN among the four numbers leaves the conclusion blank. Pass
                            // stays false, so the empty cell is coloured red.
                            G_DL_Conclusion = "";
                        }
                        else
                        {
                            G_DL_Conclusion = "Data Not Gamma Distributed";
                        }

                        //-- Lognormally transform full dataset
                        log_observed_columnArray = ScoutLib.Transform.get_Log_Transformed_Array(no_valid_data, observed_columnArray);
                        // The full observed data are log transformed once, and that array is
                        // reused for log_mean, log_stdev and both lognormality tests below.
                        log_mean = ScoutLib.GStat.calc_Mean(no_valid_data, log_observed_columnArray);
                        log_stdev = ScoutLib.GStat.calc_Standard_Deviation(no_valid_data, log_mean, log_observed_columnArray);

                        // Calculate Lognormal Correlation Coefficients
                        Lognormal_R_No_NDs = ScoutLib.GOF.calc_Lognormal_Correlation_Coefficient_No_NDs(no_valid_data, observed_columnArray, detect_superset_columnArray);
                        // The lognormal coefficients are given the untransformed observed array,
                        // not log_observed_columnArray.
                        Lognormal_R_With_NDs = ScoutLib.GOF.calc_Lognormal_Correlation_Coefficient_With_NDs(no_valid_data, observed_columnArray, detect_superset_columnArray);
                        Lognormal_R_DL2 = ScoutLib.GOF.calc_Lognormal_Correlation_Coefficient_With_DL2(no_valid_data, observed_columnArray, detect_superset_columnArray);
                        Lognormal_R_ROS = ScoutLib.GOF.calc_Lognormal_Correlation_Coefficient_ROS(no_valid_data, observed_columnArray, detect_superset_columnArray);

                        // log_CV is formed from log_mean and log_stdev, so those two must be
                        // computed before it.
                        log_CV = ScoutLib.GStat.calc_Coefficient_of_Variation(log_mean, log_stdev);

                        // Shapiro-Wilk on the logged full data is limited by detect_count <= 50,
                        // like the normal full-data test.
                        if (detect_count <= 50)
                        {
                            // Lognormality is checked by applying the normality tests to
                            // log-transformed values, which is why a pass here produces the Data
                            // Appear Lognormal text.
                            LW_DL_Stat = ScoutLib.GOF.calc_Shapiro_Wilk_Test(no_valid_data, log_observed_columnArray);
                            LW_DL_Critical = ScoutLib.GOF.calc_Shapiro_Wilk_Critical(no_valid_data, CC_Alpha);
                            LW_DL_Pass = ScoutLib.Test.is_Normal_Distribution_Shapiro_Wilk(LW_DL_Stat, LW_DL_Critical);
                            if (LW_DL_Pass)
                            {
                                LW_DL_Conclusion = "Data Appear Lognormal";
                            }
                            else
                            {
                                if (Double.IsNaN(LW_DL_Stat) || Double.IsNaN(LW_DL_Critical))
                                {
                                    LW_DL_Conclusion = "";
                                }
                                else
                                {
                                    LW_DL_Conclusion = "Data Not Lognormal";
                                }
                            }
                        }

                        // Lilliefors on the logged full data runs with no size limit whenever cc
                        // is true.
                        LL_DL_Stat = ScoutLib.GOF.calc_Lilliefors_Test(no_valid_data, log_observed_columnArray);
                        LL_DL_Critical = ScoutLib.GOF.calc_Lilliefors_Critical(no_valid_data, CC_Alpha);
                        LL_DL_Pass = ScoutLib.Test.is_Normal_Distribution_Lilliefors(LL_DL_Stat, LL_DL_Critical);
                        if (LL_DL_Pass)
                        {
                            LL_DL_Conclusion = "Data Appear Lognormal";
                        }
                        else
                        {
                            if (Double.IsNaN(LL_DL_Stat) || Double.IsNaN(LL_DL_Critical))
                            {
                                LL_DL_Conclusion = "";
                            }
                            else
                            {
                                LL_DL_Conclusion = "Data Not Lognormal";
                            }
                        }
                    }
                }

                // Substitution and ROS methods
                if (no_valid_data > 3 && nondetect_count > 0)
                {
                    //NDs treated as DL/2
                    data_DL_Array = ScoutLib.Transform.get_DL_Over_2_Array(no_valid_data, observed_columnArray, detect_superset_columnArray);
                    // data_DL_Array, from get_DL_Over_2_Array, is what the print phase labels NDs
                    // treated as DL/2. It feeds these summaries and the DL/2 normality tests, and,
                    // when cc is true, the DL/2 gamma and lognormal work. This whole block needs
                    // more than 3 valid values and at least one ND.
                    LAS_Min = ScoutLib.GStat.calc_Minimum(no_valid_data, data_DL_Array);
                    LAS_Max = ScoutLib.GStat.calc_Maximum(no_valid_data, data_DL_Array);
                    LAS_Average = ScoutLib.GStat.calc_Mean(no_valid_data, data_DL_Array);
                    LAS_Std_Dev = ScoutLib.GStat.calc_Standard_Deviation(no_valid_data, LAS_Average, data_DL_Array);
                    LAS_Med = ScoutLib.GStat.calc_Median(no_valid_data, data_DL_Array);

                    // This Shapiro-Wilk test is limited by no_valid_data <= 50, the same test the
                    // print phase uses for its row.
                    if (no_valid_data <= 50)
                    {
                        NW_DL2_Stat = ScoutLib.GOF.calc_Shapiro_Wilk_Test(no_valid_data, data_DL_Array);
                        NW_DL2_Critical = ScoutLib.GOF.calc_Shapiro_Wilk_Critical(no_valid_data, CC_Alpha);
                        NW_DL2_Pass = ScoutLib.Test.is_Normal_Distribution_Shapiro_Wilk(NW_DL2_Stat, NW_DL2_Critical);
                        if (NW_DL2_Pass)
                        {
                            NW_DL2_Conclusion = "Data Appear Normal";
                        }
                        else
                        {
                            if (Double.IsNaN(NW_DL2_Stat) || Double.IsNaN(NW_DL2_Critical))
                            {
                                NW_DL2_Conclusion = "";
                            }
                            else
                            {
                                NW_DL2_Conclusion = "Data Not Normal";
                            }
                        }
                    }

                    // Calculate Lilliefor's goodness-of-fit test
                    NL_DL2_Stat = ScoutLib.GOF.calc_Lilliefors_Test(no_valid_data, data_DL_Array);
                    // Lilliefors on the DL/2 data has no size limit inside this block.
                    NL_DL2_Critical = ScoutLib.GOF.calc_Lilliefors_Critical(no_valid_data, CC_Alpha);
                    NL_DL2_Pass = ScoutLib.Test.is_Normal_Distribution_Lilliefors(NL_DL2_Stat, NL_DL2_Critical);
                    if (NL_DL2_Pass)
                    {
                        NL_DL2_Conclusion = "Data Appear Normal";
                    }
                    else
                    {
                        if (Double.IsNaN(NL_DL2_Stat) || Double.IsNaN(NL_DL2_Critical))
                        {
                            NL_DL2_Conclusion = "";
                        }
                        else
                        {
                            NL_DL2_Conclusion = "Data Not Normal";
                        }
                    }

                    //Normal ROS
                    normal_ROS_estimated_array = ScoutLib.ROS.get_ROS_Normal_Estimated_Array(no_valid_data, observed_columnArray, detect_superset_columnArray);
                    // The normal ROS estimates are summarised over no_valid_data entries and
                    // tested exactly like the DL/2 array, filling the Normal ROS Estimated Data
                    // row.
                    NROS_Min = ScoutLib.GStat.calc_Minimum(no_valid_data, normal_ROS_estimated_array);
                    NROS_Max = ScoutLib.GStat.calc_Maximum(no_valid_data, normal_ROS_estimated_array);
                    NROS_Average = ScoutLib.GStat.calc_Mean(no_valid_data, normal_ROS_estimated_array);
                    NROS_Std_Dev = ScoutLib.GStat.calc_Standard_Deviation(no_valid_data, NROS_Average, normal_ROS_estimated_array);
                    NROS_Med = ScoutLib.GStat.calc_Median(no_valid_data, normal_ROS_estimated_array);

                    // Same no_valid_data <= 50 limit as the DL/2 Shapiro-Wilk test and its printed
                    // row.
                    if (no_valid_data <= 50)
                    {
                        NW_ROS_Stat = ScoutLib.GOF.calc_Shapiro_Wilk_Test(no_valid_data, normal_ROS_estimated_array);
                        NW_ROS_Critical = ScoutLib.GOF.calc_Shapiro_Wilk_Critical(no_valid_data, CC_Alpha);
                        NW_ROS_Pass = ScoutLib.Test.is_Normal_Distribution_Shapiro_Wilk(NW_ROS_Stat, NW_ROS_Critical);
                        if (NW_ROS_Pass)
                        {
                            NW_ROS_Conclusion = "Data Appear Normal";
                        }
                        else
                        {
                            if (Double.IsNaN(NW_ROS_Stat) || Double.IsNaN(NW_ROS_Critical))
                            {
                                NW_ROS_Conclusion = "";
                            }
                            else
                            {
                                NW_ROS_Conclusion = "Data Not Normal";
                            }
                        }
                    }

                    // Calculate Lilliefor's goodness-of-fit test
                    NL_ROS_Stat = ScoutLib.GOF.calc_Lilliefors_Test(no_valid_data, normal_ROS_estimated_array);
                    // Lilliefors on the normal ROS estimates runs for any size within this block.
                    NL_ROS_Critical = ScoutLib.GOF.calc_Lilliefors_Critical(no_valid_data, CC_Alpha);
                    NL_ROS_Pass = ScoutLib.Test.is_Normal_Distribution_Lilliefors(NL_ROS_Stat, NL_ROS_Critical);
                    if (NL_ROS_Pass)
                    {
                        NL_ROS_Conclusion = "Data Appear Normal";
                    }
                    else
                    {
                        if (Double.IsNaN(NL_ROS_Stat) || Double.IsNaN(NL_ROS_Critical))
                        {
                            NL_ROS_Conclusion = "";
                        }
                        else
                        {
                            NL_ROS_Conclusion = "Data Not Normal";
                        }
                    }

                    //Gamma ROS
                    if (cc == true)
                    {
                        //-- Re-calculate K_Hat, K_Star and Theta_Hat
                        K_hat = ScoutLib.GAM.calc_K_Hat(detect_count, detect_columnArray);
                        // K_hat, K_star and Theta_hat are recomputed from the same detect_count,
                        // detect_columnArray and ave used in the cc branch above.
                        K_star = ScoutLib.GAM.calc_K_Star(detect_count, K_hat);
                        Theta_hat = ScoutLib.GAM.calc_Theta_Hat(ave, K_hat);

                        // The DL/2 gamma fit follows the full-data pattern: k_hat_DL2 from
                        // data_DL_Array, then k_star_DL2, then theta_hat_DL2 using LAS_Average
                        // from the top of this block.
                        k_hat_DL2 = ScoutLib.GAM.calc_K_Hat(no_valid_data, data_DL_Array);
                        k_star_DL2 = ScoutLib.GAM.calc_K_Star(no_valid_data, k_hat_DL2);
                        theta_hat_DL2 = ScoutLib.GAM.calc_Theta_Hat(LAS_Average, k_hat_DL2);

                        // The gamma ROS estimates take ScoutLib.CONSTANT.Default_Low_Gamma_ROS as
                        // an extra argument alongside the paired arrays. The result is summarised
                        // like the other estimated arrays.
                        gamma_ROS_estimated_array = ScoutLib.ROS.get_ROS_Gamma_Estimated_Array(no_valid_data, ScoutLib.CONSTANT.Default_Low_Gamma_ROS, observed_columnArray, detect_superset_columnArray);
                        GROS_Min = ScoutLib.GStat.calc_Minimum(no_valid_data, gamma_ROS_estimated_array);
                        GROS_Max = ScoutLib.GStat.calc_Maximum(no_valid_data, gamma_ROS_estimated_array);
                        GROS_Average = ScoutLib.GStat.calc_Mean(no_valid_data, gamma_ROS_estimated_array);
                        GROS_Std_Dev = ScoutLib.GStat.calc_Standard_Deviation(no_valid_data, GROS_Average, gamma_ROS_estimated_array);
                        GROS_Med = ScoutLib.GStat.calc_Median(no_valid_data, gamma_ROS_estimated_array);

                        // kROS and its derived values are fitted to the ROS estimates, and kROS is
                        // the shape passed to the gamma ROS critical values and tests below.
                        kROS = ScoutLib.GAM.calc_K_Hat(no_valid_data, gamma_ROS_estimated_array);
                        k_star_ROS = ScoutLib.GAM.calc_K_Star(no_valid_data, kROS);
                        theta_hat_ROS = ScoutLib.GAM.calc_Theta_Hat(GROS_Average, kROS);

                        // Compute the test values and critical values for detects only
                        G_Detects_A2 = ScoutLib.GOF.calc_Anderson_Darling_A_Square_Value(detect_count, detect_columnArray);
                        // The detect-only gamma tests use the detects' own K_hat and detect_count,
                        // not the full-data k_hat.
                        G_Detects_A2_Critical = ScoutLib.GOF.calc_Anderson_Darling_Critical_Value(detect_count, CC_Alpha, K_hat);
                        G_Detects_D = ScoutLib.GOF.calc_Kolmogorov_Smirnov_D_Value(detect_count, detect_columnArray);
                        G_Detects_D_Critical = ScoutLib.GOF.calc_Kolmogorov_Smirnov_Critical_Value(detect_count, CC_Alpha, K_hat);
                        // Same exact, approximate, NaN, not-gamma chain as the full-data verdict,
                        // applied to detects only.
                        if (ScoutLib.Test.is_Gamma_Distribution(detect_count, K_hat, CC_Alpha, detect_columnArray))
                        {
                            G_Detects_Pass = true;
                            G_Detects_Conclusion = "Data Appear Gamma Distributed";
                        }
                        else if (ScoutLib.Test.is_Approximate_Gamma_Distribution(detect_count, K_hat, CC_Alpha, detect_columnArray))
                        {
                            G_Detects_Pass = true;
                            G_Detects_Conclusion = "Data appear Approximate Gamma Distribution";
                        }
                        else if (Double.IsNaN(G_Detects_A2) || Double.IsNaN(G_Detects_A2_Critical) || Double.IsNaN(G_Detects_D) || Double.IsNaN(G_Detects_D_Critical))
                        {
                            G_Detects_Conclusion = "";
                        }
                        else
                        {
                            G_Detects_Conclusion = "Data Not Gamma Distributed";
                        }

                        //-- NDs treated as DL/2
                        G_DL2_A2 = ScoutLib.GOF.calc_Anderson_Darling_A_Square_Value(no_valid_data, data_DL_Array);
                        // The DL/2 gamma tests take k_hat_DL2 as the shape, so each data treatment
                        // is tested against its own fit.
                        G_DL2_A2_Critical = ScoutLib.GOF.calc_Anderson_Darling_Critical_Value(no_valid_data, CC_Alpha, k_hat_DL2);
                        G_DL2_D = ScoutLib.GOF.calc_Kolmogorov_Smirnov_D_Value(no_valid_data, data_DL_Array);
                        G_DL2_D_Critical = ScoutLib.GOF.calc_Kolmogorov_Smirnov_Critical_Value(no_valid_data, CC_Alpha, k_hat_DL2);
                        if (ScoutLib.Test.is_Gamma_Distribution(no_valid_data, k_hat_DL2, CC_Alpha, data_DL_Array))
                        {
                            G_DL2_Pass = true;
                            G_DL2_Conclusion = "Data Appear Gamma Distributed";
                        }
                        else if (ScoutLib.Test.is_Approximate_Gamma_Distribution(no_valid_data, k_hat_DL2, CC_Alpha, data_DL_Array))
                        {
                            G_DL2_Pass = true;
                            G_DL2_Conclusion = "Data appear Approximate Gamma Distribution";
                        }
                        else if (Double.IsNaN(G_DL2_A2) || Double.IsNaN(G_DL2_A2_Critical) || Double.IsNaN(G_DL2_D) || Double.IsNaN(G_DL2_D_Critical))
                        {
                            G_DL2_Conclusion = "";
                        }
                        else
                        {
                            G_DL2_Conclusion = "Data Not Gamma Distributed";
                        }

                        //-- Gamma ROS estimates
                        G_ROS_A2 = ScoutLib.GOF.calc_Anderson_Darling_A_Square_Value(no_valid_data, gamma_ROS_estimated_array);
                        // Gamma ROS tests pair gamma_ROS_estimated_array with kROS, following the
                        // same verdict chain.
                        G_ROS_A2_Critical = ScoutLib.GOF.calc_Anderson_Darling_Critical_Value(no_valid_data, CC_Alpha, kROS);
                        G_ROS_D = ScoutLib.GOF.calc_Kolmogorov_Smirnov_D_Value(no_valid_data, gamma_ROS_estimated_array);
                        G_ROS_D_Critical = ScoutLib.GOF.calc_Kolmogorov_Smirnov_Critical_Value(no_valid_data, CC_Alpha, kROS);
                        if (ScoutLib.Test.is_Gamma_Distribution(no_valid_data, kROS, CC_Alpha, gamma_ROS_estimated_array))
                        {
                            G_ROS_Pass = true;
                            G_ROS_Conclusion = "Data Appear Gamma Distributed";
                        }
                        else if (ScoutLib.Test.is_Approximate_Gamma_Distribution(no_valid_data, kROS, CC_Alpha, gamma_ROS_estimated_array))
                        {
                            G_ROS_Pass = true;
                            G_ROS_Conclusion = "Data appear Approximate Gamma Distribution";
                        }
                        else if (Double.IsNaN(G_ROS_A2) || Double.IsNaN(G_ROS_A2_Critical) || Double.IsNaN(G_ROS_D) || Double.IsNaN(G_ROS_D_Critical))
                        {
                            G_ROS_Conclusion = "";
                        }
                        else
                        {
                            G_ROS_Conclusion = "Data Not Gamma Distributed";
                        }

                        //-- Lognormal transform detects only
                        log_detect_columnArray = ScoutLib.Transform.get_Log_Transformed_Array(detect_count, detect_columnArray);

                        // The detect-only lognormality tests use log_detect_columnArray as just
                        // rebuilt. These tests run only in this branch, so they need cc, NDs and
                        // more than 3 valid values. Shapiro-Wilk also needs at most 50 detects,
                        // matching the print guard.
                        if (detect_count <= 50)
                        {
                            LW_Detects_Stat = ScoutLib.GOF.calc_Shapiro_Wilk_Test(detect_count, log_detect_columnArray);
                            LW_Detects_Critical = ScoutLib.GOF.calc_Shapiro_Wilk_Critical(detect_count, CC_Alpha);
                            LW_Detects_Pass = ScoutLib.Test.is_Normal_Distribution_Shapiro_Wilk(LW_Detects_Stat, LW_Detects_Critical);
                            if (LW_Detects_Pass)
                            {
                                LW_Detects_Conclusion = "Data Appear Lognormal";
                            }
                            else
                            {
                                if (Double.IsNaN(LW_Detects_Stat) || Double.IsNaN(LW_Detects_Critical))
                                {
                                    LW_Detects_Conclusion = "";
                                }
                                else
                                {
                                    LW_Detects_Conclusion = "Data Not Lognormal";
                                }
                            }
                        }

                        // Lilliefors on the logged detects has no size limit.
                        LL_Detects_Stat = ScoutLib.GOF.calc_Lilliefors_Test(detect_count, log_detect_columnArray);
                        LL_Detects_Critical = ScoutLib.GOF.calc_Lilliefors_Critical(detect_count, CC_Alpha);
                        LL_Detects_Pass = ScoutLib.Test.is_Normal_Distribution_Lilliefors(LL_Detects_Stat, LL_Detects_Critical);
                        if (LL_Detects_Pass)
                        {
                            LL_Detects_Conclusion = "Data Appear Lognormal";
                        }
                        else
                        {
                            if (Double.IsNaN(LL_Detects_Stat) || Double.IsNaN(LL_Detects_Critical))
                            {
                                LL_Detects_Conclusion = "";
                            }
                            else
                            {
                                LL_Detects_Conclusion = "Data Not Lognormal";
                            }
                        }

                        //-- Lognormal transform data with NDs treated as DL/2
                        log_DL_Array = ScoutLib.Transform.get_Log_Transformed_Array(no_valid_data, data_DL_Array);
                        // log_DL_Array is the log transform of the DL/2 array. Its mean, SD and CV
                        // form the NDs = DL/2 row of the parameter table.
                        log_mean_DL2 = ScoutLib.GStat.calc_Mean(no_valid_data, log_DL_Array);
                        log_stdev_DL2 = ScoutLib.GStat.calc_Standard_Deviation(no_valid_data, log_mean_DL2, log_DL_Array);
                        log_CV_DL2 = ScoutLib.GStat.calc_Coefficient_of_Variation(log_mean_DL2, log_stdev_DL2);

                        // The DL/2 lognormal Shapiro-Wilk test uses the no_valid_data <= 50 limit,
                        // like its printed row.
                        if (no_valid_data <= 50)
                        {
                            LW_DL2_Stat = ScoutLib.GOF.calc_Shapiro_Wilk_Test(no_valid_data, log_DL_Array);
                            LW_DL2_Critical = ScoutLib.GOF.calc_Shapiro_Wilk_Critical(no_valid_data, CC_Alpha);
                            LW_DL2_Pass = ScoutLib.Test.is_Normal_Distribution_Shapiro_Wilk(LW_DL2_Stat, LW_DL2_Critical);
                            if (LW_DL2_Pass)
                            {
                                LW_DL2_Conclusion = "Data Appear Lognormal";
                            }
                            else
                            {
                                if (Double.IsNaN(LW_DL2_Stat) || Double.IsNaN(LW_DL2_Critical))
                                {
                                    LW_DL2_Conclusion = "";
                                }
                                else
                                {
                                    LW_DL2_Conclusion = "Data Not Lognormal";
                                }
                            }
                        }

                        // Calculate Lilliefor's goodness-of-fit test
                        LL_DL2_Stat = ScoutLib.GOF.calc_Lilliefors_Test(no_valid_data, log_DL_Array);
                        // Lilliefors on the logged DL/2 data runs for any size.
                        LL_DL2_Critical = ScoutLib.GOF.calc_Lilliefors_Critical(no_valid_data, CC_Alpha);
                        LL_DL2_Pass = ScoutLib.Test.is_Normal_Distribution_Lilliefors(LL_DL2_Stat, LL_DL2_Critical);
                        if (LL_DL2_Pass)
                        {
                            LL_DL2_Conclusion = "Data Appear Lognormal";
                        }
                        else
                        {
                            if (Double.IsNaN(LL_DL2_Stat) || Double.IsNaN(LL_DL2_Critical))
                            {
                                LL_DL2_Conclusion = "";
                            }
                            else
                            {
                                LL_DL2_Conclusion = "Data Not Lognormal";
                            }
                        }

                        // Compute Log ROS
                        log_ROS_estimated_array = ScoutLib.ROS.get_ROS_Log_Estimated_Array(no_valid_data, observed_columnArray, detect_superset_columnArray);
                        // These summaries are taken on the lognormal ROS estimates before any
                        // transform and fill the Lognormal ROS Estimated Data row.
                        min_LROS = ScoutLib.GStat.calc_Minimum(no_valid_data, log_ROS_estimated_array);
                        Max_LROS = ScoutLib.GStat.calc_Maximum(no_valid_data, log_ROS_estimated_array);
                        ROS_Average = ScoutLib.GStat.calc_Mean(no_valid_data, log_ROS_estimated_array);
                        ROS_Std_Dev = ScoutLib.GStat.calc_Standard_Deviation(no_valid_data, ROS_Average, log_ROS_estimated_array);
                        ROS_Med = ScoutLib.GStat.calc_Median(no_valid_data, log_ROS_estimated_array);

                        // The estimates are then log transformed, so the LROS_ summaries and both
                        // lognormality tests work on the log scale, as the other lognormal checks
                        // do.
                        Log_ROS_Array = ScoutLib.Transform.get_Log_Transformed_Array(no_valid_data, log_ROS_estimated_array);
                        LROS_Mean = ScoutLib.GStat.calc_Mean(no_valid_data, Log_ROS_Array);
                        LROS_Std = ScoutLib.GStat.calc_Standard_Deviation(no_valid_data, LROS_Mean, Log_ROS_Array);
                        LROS_CV = ScoutLib.GStat.calc_Coefficient_of_Variation(LROS_Mean, LROS_Std);

                        // Same no_valid_data <= 50 limit as the other full-length Shapiro-Wilk
                        // tests in this block.
                        if (no_valid_data <= 50)
                        {
                            LW_ROS_Stat = ScoutLib.GOF.calc_Shapiro_Wilk_Test(no_valid_data, Log_ROS_Array);
                            LW_ROS_Critical = ScoutLib.GOF.calc_Shapiro_Wilk_Critical(no_valid_data, CC_Alpha);
                            LW_ROS_Pass = ScoutLib.Test.is_Normal_Distribution_Shapiro_Wilk(LW_ROS_Stat, LW_ROS_Critical);
                            if (LW_ROS_Pass)
                            {
                                LW_ROS_Conclusion = "Data Appear Lognormal";
                            }
                            else
                            {
                                if (Double.IsNaN(LW_ROS_Stat) || Double.IsNaN(LW_ROS_Critical))
                                {
                                    LW_ROS_Conclusion = "";
                                }
                                else
                                {
                                    LW_ROS_Conclusion = "Data Not Lognormal";
                                }
                            }
                        }

                        // Calculate Lilliefor's goodness-of-fit test
                        LL_ROS_Stat = ScoutLib.GOF.calc_Lilliefors_Test(no_valid_data, Log_ROS_Array);
                        // The last computation. All Pass and Conclusion values are fixed before
                        // any printing starts.
                        LL_ROS_Critical = ScoutLib.GOF.calc_Lilliefors_Critical(no_valid_data, CC_Alpha);
                        LL_ROS_Pass = ScoutLib.Test.is_Normal_Distribution_Lilliefors(LL_ROS_Stat, LL_ROS_Critical);
                        if (LL_ROS_Pass)
                        {
                            LL_ROS_Conclusion = "Data Appear Lognormal";
                        }
                        else
                        {
                            if (Double.IsNaN(LL_ROS_Stat) || Double.IsNaN(LL_ROS_Critical))
                            {
                                LL_ROS_Conclusion = "";
                            }
                            else
                            {
                                LL_ROS_Conclusion = "Data Not Lognormal";
                            }
                        }
                    }
                }
            }

            //Output layouts
            object[] textLine = new object[1];
            // Each layout is a set of parallel arrays, one entry per cell, passed together to
            // outputF.PrintLine. The widths of every layout sum to 10: text 10, stats
            // 4+1+1+1+1+1+1, test 4+1+1+4, corr 4+1+1+1+1+2.
            int[] textWidths = new int[] { 10 };
            FontStyle[] textStyles = new FontStyle[] { FontStyle.Bold };
            Color[] textColors = new Color[] { Color.Black };
            char[] textAlign = new char[] { 'l' };

            object[] statsLine = new object[7];
            int[] statsWidths = new int[] { 4, 1, 1, 1, 1, 1, 1 };
            // Arrays created without an initializer hold the enum default 0, which is
            // FontStyle.Regular. These cells therefore print in regular style, unlike the bold
            // text lines.
            FontStyle[] statsStyles = new FontStyle[7];
            Color[] statsColors = new Color[] { Color.Black, Color.Black, Color.Black, Color.Black, Color.Black, Color.Black, Color.Black };
            char[] statsHeaderAlign = new char[] { 'c', 'c', 'c', 'c', 'c', 'c', 'c' };
            // statsAlign is changed temporarily for the gamma ROS and lognormal ROS parameter rows
            // and set back after each one.
            char[] statsAlign = new char[] { 'r', 'l', 'l', 'l', 'l', 'l', 'l' };

            // The test layout holds label, test value, critical value and conclusion. Only the
            // conclusion colour, testColors[3], changes from row to row.
            object[] testLine = new object[4];
            int[] testWidths = new int[] { 4, 1, 1, 4 };
            FontStyle[] testStyles = new FontStyle[4];
            Color[] testColors = new Color[] { Color.Black, Color.Black, Color.Black, Color.Black };
            char[] testHeaderAlign = new char[] { 'c', 'c', 'c', 'c' };
            char[] testAlign = new char[] { 'r', 'l', 'l', 'l' };

            // The last correlation cell is always set to empty and only pads the row to the common
            // width.
            object[] corrLine = new object[6];
            int[] corrWidths = new int[] { 4, 1, 1, 1, 1, 2 };
            FontStyle[] corrStyles = new FontStyle[6];
            Color[] corrColors = new Color[] { Color.Black, Color.Black, Color.Black, Color.Black, Color.Black, Color.Black };
            char[] corrHeaderAlign = new char[] { 'c', 'c', 'c', 'c', 'c', 'c' };
            char[] corrAlign = new char[] { 'r', 'l', 'l', 'l', 'l', 'l' };

            // The column name prints bold between two blank lines while textAlign is still left.
            textLine[0] = "";
            outputF.PrintLine(textLine, textWidths, textStyles, textColors, textAlign);
            textLine[0] = columnName;
            outputF.PrintLine(textLine, textWidths, textStyles, textColors, textAlign);
            textLine[0] = "";
            outputF.PrintLine(textLine, textWidths, textStyles, textColors, textAlign);
            // From here until the closing note, every single-cell line (blank lines and section
            // titles) is centred.
            textAlign[0] = 'c';

            statsLine[0] = "";
            statsLine[1] = "Num Obs";
            statsLine[2] = "Num Miss";
            statsLine[3] = "Num Valid";
            statsLine[4] = "Detects";
            statsLine[5] = "NDs";
            statsLine[6] = "% NDs";
            // Header rows use the centred alignment arrays and data rows the right-label,
            // left-value ones. The same statsLine array is overwritten for each row.
            outputF.PrintLine(statsLine, statsWidths, statsStyles, statsColors, statsHeaderAlign);
            statsLine[0] = "Raw Statistics";
            // Counts are cast to double so they go through the same SForm.get_String formatting,
            // with full_precision, as every other value.
            statsLine[1] = ScoutLib.SForm.get_String(full_precision, (double)no_data);
            statsLine[2] = ScoutLib.SForm.get_String(full_precision, (double)no_m_data);
            statsLine[3] = ScoutLib.SForm.get_String(full_precision, (double)no_valid_data);
            statsLine[4] = ScoutLib.SForm.get_String(full_precision, (double)detect_count);
            statsLine[5] = ScoutLib.SForm.get_String(full_precision, (double)nondetect_count);
            // The percentage bypasses SForm. F2 always shows two decimals, so 25 prints as "
            // 25.00%" using the current culture's decimal separator. NaN or infinity from an empty
            // column go through the same ToString.
            statsLine[6] = "  " + nondetect_percent.ToString("F2").Trim() + "%";
            outputF.PrintLine(statsLine, statsWidths, statsStyles, statsColors, statsAlign);

            // validate.Failed_Data_With_NDs also receives outputF and the column name. When it
            // returns true the method ends here, after the column name and the two count rows, and
            // none of the statistics computed above are printed.
            if (validate.Failed_Data_With_NDs(no_valid_data, observed_columnArray, detect_superset_columnArray, columnName, outputF))
            {
                return;
            }

            textLine[0] = "";
            outputF.PrintLine(textLine, textWidths, textStyles, textColors, textAlign);
            statsLine[0] = "";
            statsLine[1] = "Number";
            statsLine[2] = "Minimum";
            statsLine[3] = "Maximum";
            statsLine[4] = "Mean";
            statsLine[5] = "Median";
            statsLine[6] = "SD";
            outputF.PrintLine(statsLine, statsWidths, statsStyles, statsColors, statsHeaderAlign);
            // The ND-only row uses the same nondetect_count > 1 test as its computation, so it
            // never shows values that were skipped for having a single ND.
            if (nondetect_count > 1)
            {
                statsLine[0] = "Statistics (Non-Detects Only)";
                statsLine[1] = ScoutLib.SForm.get_String(full_precision, (double)nondetect_count);
                statsLine[2] = ScoutLib.SForm.get_String(full_precision, min_ND);
                statsLine[3] = ScoutLib.SForm.get_String(full_precision, max_ND);
                statsLine[4] = ScoutLib.SForm.get_String(full_precision, ND_Ave);
                statsLine[5] = ScoutLib.SForm.get_String(full_precision, ND_Med);
                statsLine[6] = ScoutLib.SForm.get_String(full_precision, ND_Std_Dev);
                outputF.PrintLine(statsLine, statsWidths, statsStyles, statsColors, statsAlign);
            }
            // Detect-only summaries are computed whenever there are 3 or more detects but are
            // printed only when NDs exist.
            if (nondetect_count > 0)
            {
                statsLine[0] = "Statistics (Detects Only)";
                statsLine[1] = ScoutLib.SForm.get_String(full_precision, (double)detect_count);
                statsLine[2] = ScoutLib.SForm.get_String(full_precision, Dmin);
                statsLine[3] = ScoutLib.SForm.get_String(full_precision, Dmax);
                statsLine[4] = ScoutLib.SForm.get_String(full_precision, ave);
                statsLine[5] = ScoutLib.SForm.get_String(full_precision, med);
                statsLine[6] = ScoutLib.SForm.get_String(full_precision, std);
                outputF.PrintLine(statsLine, statsWidths, statsStyles, statsColors, statsAlign);
            }

            // The full-data row always prints. Only its label depends on whether NDs were present.
            if (nondetect_count == 0)
            {
                statsLine[0] = "Statistics (Full: no NDs)";
            }
            else
            {
                statsLine[0] = "Statistics (All: NDs treated as DL value)";
            }
            statsLine[1] = ScoutLib.SForm.get_String(full_precision, (double)no_valid_data);
            statsLine[2] = ScoutLib.SForm.get_String(full_precision, Min);
            statsLine[3] = ScoutLib.SForm.get_String(full_precision, Max);
            statsLine[4] = ScoutLib.SForm.get_String(full_precision, Average);
            statsLine[5] = ScoutLib.SForm.get_String(full_precision, Median);
            statsLine[6] = ScoutLib.SForm.get_String(full_precision, Std_Dev);
            outputF.PrintLine(statsLine, statsWidths, statsStyles, statsColors, statsAlign);

            // The DL/2 and normal ROS rows print whenever NDs exist. If the substitution block was
            // skipped (3 or fewer valid values), their cells show NaN.
            if (nondetect_count > 0)
            {
                statsLine[0] = "Statistics (All: NDs treated as DL/2 value)";
                statsLine[1] = ScoutLib.SForm.get_String(full_precision, (double)no_valid_data);
                statsLine[2] = ScoutLib.SForm.get_String(full_precision, LAS_Min);
                statsLine[3] = ScoutLib.SForm.get_String(full_precision, LAS_Max);
                statsLine[4] = ScoutLib.SForm.get_String(full_precision, LAS_Average);
                statsLine[5] = ScoutLib.SForm.get_String(full_precision, LAS_Med);
                statsLine[6] = ScoutLib.SForm.get_String(full_precision, LAS_Std_Dev);
                outputF.PrintLine(statsLine, statsWidths, statsStyles, statsColors, statsAlign);
            }

            if (nondetect_count > 0)
            {
                statsLine[0] = "Statistics (Normal ROS Estimated Data)";
                statsLine[1] = ScoutLib.SForm.get_String(full_precision, (double)no_valid_data);
                statsLine[2] = ScoutLib.SForm.get_String(full_precision, NROS_Min);
                statsLine[3] = ScoutLib.SForm.get_String(full_precision, NROS_Max);
                statsLine[4] = ScoutLib.SForm.get_String(full_precision, NROS_Average);
                statsLine[5] = ScoutLib.SForm.get_String(full_precision, NROS_Med);
                statsLine[6] = ScoutLib.SForm.get_String(full_precision, NROS_Std_Dev);
                outputF.PrintLine(statsLine, statsWidths, statsStyles, statsColors, statsAlign);
            }

            // Gamma and lognormal ROS rows also require cc, matching the branch that fills them.
            if (cc && nondetect_count > 0)
            {
                statsLine[0] = "Statistics (Gamma ROS Estimated Data)";
                statsLine[1] = ScoutLib.SForm.get_String(full_precision, (double)no_valid_data);
                statsLine[2] = ScoutLib.SForm.get_String(full_precision, GROS_Min);
                statsLine[3] = ScoutLib.SForm.get_String(full_precision, GROS_Max);
                statsLine[4] = ScoutLib.SForm.get_String(full_precision, GROS_Average);
                statsLine[5] = ScoutLib.SForm.get_String(full_precision, GROS_Med);
                statsLine[6] = ScoutLib.SForm.get_String(full_precision, GROS_Std_Dev);
                outputF.PrintLine(statsLine, statsWidths, statsStyles, statsColors, statsAlign);
            }

            if (cc && nondetect_count > 0)
            {
                statsLine[0] = "Statistics (Lognormal ROS Estimated Data)";
                statsLine[1] = ScoutLib.SForm.get_String(full_precision, (double)no_valid_data);
                statsLine[2] = ScoutLib.SForm.get_String(full_precision, min_LROS);
                statsLine[3] = ScoutLib.SForm.get_String(full_precision, Max_LROS);
                statsLine[4] = ScoutLib.SForm.get_String(full_precision, ROS_Average);
                statsLine[5] = ScoutLib.SForm.get_String(full_precision, ROS_Med);
                statsLine[6] = ScoutLib.SForm.get_String(full_precision, ROS_Std_Dev);
                outputF.PrintLine(statsLine, statsWidths, statsStyles, statsColors, statsAlign);
            }

            // The parameter table (K Hat through Log CV) appears only when cc is true, because
            // every value in it is set in cc branches.
            if (cc == true)
            {
                textLine[0] = "";
                outputF.PrintLine(textLine, textWidths, textStyles, textColors, textAlign);
                statsLine[0] = "";
                statsLine[1] = "K Hat";
                statsLine[2] = "K Star";
                statsLine[3] = "Theta Hat";
                statsLine[4] = "Log Mean";
                statsLine[5] = "Log Stdv";
                statsLine[6] = "Log CV";
                outputF.PrintLine(statsLine, statsWidths, statsStyles, statsColors, statsHeaderAlign);
                // The detect-only parameter row needs NDs, matching the guard around K_hat and
                // LN_mean.
                if (nondetect_count > 0)
                {
                    statsLine[0] = "Statistics (Detects Only) ";
                    statsLine[1] = ScoutLib.SForm.get_String(full_precision, K_hat);
                    statsLine[2] = ScoutLib.SForm.get_String(full_precision, K_star);
                    statsLine[3] = ScoutLib.SForm.get_String(full_precision, Theta_hat);
                    statsLine[4] = ScoutLib.SForm.get_String(full_precision, LN_mean);
                    statsLine[5] = ScoutLib.SForm.get_String(full_precision, LN_stdev);
                    statsLine[6] = ScoutLib.SForm.get_String(full_precision, LN_CV);
                    outputF.PrintLine(statsLine, statsWidths, statsStyles, statsColors, statsAlign);
                }

                // The full-data parameter row prints in every cc case. The DL/2 and ROS rows after
                // it need NDs.
                if (nondetect_count == 0)
                {
                    statsLine[0] = "Statistics (Full: no NDs)";
                }
                else
                {
                    statsLine[0] = "Statistics (NDs = DL) ";
                }
                statsLine[1] = ScoutLib.SForm.get_String(full_precision, k_hat);
                statsLine[2] = ScoutLib.SForm.get_String(full_precision, k_star);
                statsLine[3] = ScoutLib.SForm.get_String(full_precision, theta_hat);
                statsLine[4] = ScoutLib.SForm.get_String(full_precision, log_mean);
                statsLine[5] = ScoutLib.SForm.get_String(full_precision, log_stdev);
                statsLine[6] = ScoutLib.SForm.get_String(full_precision, log_CV);
                outputF.PrintLine(statsLine, statsWidths, statsStyles, statsColors, statsAlign);

                if (nondetect_count > 0)
                {
                    statsLine[0] = "Statistics (NDs = DL/2) ";
                    statsLine[1] = ScoutLib.SForm.get_String(full_precision, k_hat_DL2);
                    statsLine[2] = ScoutLib.SForm.get_String(full_precision, k_star_DL2);
                    statsLine[3] = ScoutLib.SForm.get_String(full_precision, theta_hat_DL2);
                    statsLine[4] = ScoutLib.SForm.get_String(full_precision, log_mean_DL2);
                    statsLine[5] = ScoutLib.SForm.get_String(full_precision, log_stdev_DL2);
                    statsLine[6] = ScoutLib.SForm.get_String(full_precision, log_CV_DL2);
                    outputF.PrintLine(statsLine, statsWidths, statsStyles, statsColors, statsAlign);

                    statsLine[0] = "Statistics (Gamma ROS Estimates) ";
                    statsLine[1] = ScoutLib.SForm.get_String(full_precision, kROS);
                    statsLine[2] = ScoutLib.SForm.get_String(full_precision, k_star_ROS);
                    statsLine[3] = ScoutLib.SForm.get_String(full_precision, theta_hat_ROS);
                    // The gamma ROS row has no log-scale values, so columns 4 to 6 get centred
                    // "--" placeholders. Their alignment goes back to 'l' right after printing.
                    statsAlign[4] = statsAlign[5] = statsAlign[6] = 'c';
                    statsLine[4] = "--";
                    statsLine[5] = "--";
                    statsLine[6] = "--";
                    outputF.PrintLine(statsLine, statsWidths, statsStyles, statsColors, statsAlign);
                    statsAlign[4] = statsAlign[5] = statsAlign[6] = 'l';

                    statsLine[0] = "Statistics (Lognormal ROS Estimates) ";
                    // The lognormal ROS row is the mirror case: it has no gamma parameters, so
                    // columns 1 to 3 are centred placeholders, and its log values come from
                    // LROS_Mean, LROS_Std and LROS_CV.
                    statsAlign[1] = statsAlign[2] = statsAlign[3] = 'c';
                    statsLine[1] = "--";
                    statsLine[2] = "--";
                    statsLine[3] = "--";
                    statsLine[4] = ScoutLib.SForm.get_String(full_precision, LROS_Mean);
                    statsLine[5] = ScoutLib.SForm.get_String(full_precision, LROS_Std);
                    statsLine[6] = ScoutLib.SForm.get_String(full_precision, LROS_CV);
                    outputF.PrintLine(statsLine, statsWidths, statsStyles, statsColors, statsAlign);
                    statsAlign[1] = statsAlign[2] = statsAlign[3] = 'l';
                }
            }

            //Normal Distribution Results
            textLine[0] = "";
            // The normal section prints whatever cc is. Its correlation row shows the four
            // Normal_R values.
            outputF.PrintLine(textLine, textWidths, textStyles, textColors, textAlign);
            textLine[0] = "Normal Distribution Test Results";
            outputF.PrintLine(textLine, textWidths, textStyles, textColors, textAlign);
            textLine[0] = "";
            outputF.PrintLine(textLine, textWidths, textStyles, textColors, textAlign);
            corrLine[0] = "";
            corrLine[1] = "No NDs";
            corrLine[2] = "NDs = DL";
            corrLine[3] = "NDs = DL/2";
            corrLine[4] = "Normal ROS";
            corrLine[5] = "";
            outputF.PrintLine(corrLine, corrWidths, corrStyles, corrColors, corrHeaderAlign);
            corrLine[0] = "Correlation Coefficient R";
            corrLine[1] = ScoutLib.SForm.get_String(full_precision, Normal_R_No_NDs);
            corrLine[2] = ScoutLib.SForm.get_String(full_precision, Normal_R_With_NDs);
            corrLine[3] = ScoutLib.SForm.get_String(full_precision, Normal_R_DL2);
            corrLine[4] = ScoutLib.SForm.get_String(full_precision, Normal_R_ROS);
            corrLine[5] = "";
            outputF.PrintLine(corrLine, corrWidths, corrStyles, corrColors, corrAlign);

            textLine[0] = "";
            outputF.PrintLine(textLine, textWidths, textStyles, textColors, textAlign);
            testLine[0] = "";
            testLine[1] = "Test value";
            // Both header cells show 1 - CC_Alpha: the critical column computes it inline and the
            // conclusion column uses Alpha. With CC_Alpha 0.95 each shows 0.05, as formatted by
            // get_String.
            testLine[2] = "Crit. (" + ScoutLib.SForm.get_String(full_precision, 1.0 - CC_Alpha).Trim() + ")";
            testLine[3] = "Conclusion with Alpha(" + ScoutLib.SForm.get_String(full_precision, Alpha).Trim() + ")";
            outputF.PrintLine(testLine, testWidths, testStyles, testColors, testHeaderAlign);
            // Detect-only normal rows appear only when NDs exist. The Shapiro-Wilk row also needs
            // 50 or fewer detects, the same limit as its computation.
            if (nondetect_count > 0)
            {
                if (detect_count <= 50)
                {
                    testLine[0] = "Shapiro-Wilks (Detects Only)";
                    testLine[1] = ScoutLib.SForm.get_String(full_precision, NW_Detects_Stat);
                    testLine[2] = ScoutLib.SForm.get_String(full_precision, NW_Detects_Critical);
                    testLine[3] = NW_Detects_Conclusion;
                    // Blue marks a pass and red anything else, including a blank conclusion from a
                    // test that was not evaluated. testColors[3] keeps the last colour set until
                    // it is changed again.
                    testColors[3] = NW_Detects_Pass ? Color.Blue : Color.Red;
                    outputF.PrintLine(testLine, testWidths, testStyles, testColors, testAlign);
                }
                testLine[0] = "Lilliefors (Detects Only)";
                testLine[1] = ScoutLib.SForm.get_String(full_precision, NL_Detects_Stat);
                testLine[2] = ScoutLib.SForm.get_String(full_precision, NL_Detects_Critical);
                testLine[3] = NL_Detects_Conclusion;
                testColors[3] = NL_Detects_Pass ? Color.Blue : Color.Red;
                outputF.PrintLine(testLine, testWidths, testStyles, testColors, testAlign);
            }

            //-- No NDs
            if (no_valid_data <= 50)
            {
                // The full-data Shapiro-Wilk row prints only for 50 or fewer valid values. The
                // Lilliefors row after it always prints, labelled by whether NDs exist.
                if (nondetect_count == 0)
                {
                    testLine[0] = "Shapiro-Wilks (Full: no NDs)";
                }
                else
                {
                    testLine[0] = "Shapiro-Wilks (NDs = DL)";
                }
                testLine[1] = ScoutLib.SForm.get_String(full_precision, NW_DL_Stat);
                testLine[2] = ScoutLib.SForm.get_String(full_precision, NW_DL_Critical);
                testLine[3] = NW_DL_Conclusion;
                testColors[3] = NW_DL_Pass ? Color.Blue : Color.Red;
                outputF.PrintLine(testLine, testWidths, testStyles, testColors, testAlign);
            }
            if (nondetect_count == 0)
            {
                testLine[0] = "Lilliefors (Full: no NDs)";
            }
            else
            {
                testLine[0] = "Lilliefors (NDs = DL)";
            }
            testLine[1] = ScoutLib.SForm.get_String(full_precision, NL_DL_Stat);
            testLine[2] = ScoutLib.SForm.get_String(full_precision, NL_DL_Critical);
            testLine[3] = NL_DL_Conclusion;
            testColors[3] = NL_DL_Pass ? Color.Blue : Color.Red;
            outputF.PrintLine(testLine, testWidths, testStyles, testColors, testAlign);

            // The DL/2 and normal ROS rows need NDs. Their Shapiro-Wilk rows stop above 50 valid
            // values, as their computations do, and their Lilliefors rows always print.
            if (nondetect_count > 0)
            {
                if (no_valid_data <= 50)
                {
                    testLine[0] = "Shapiro-Wilks (NDs = DL/2)";
                    testLine[1] = ScoutLib.SForm.get_String(full_precision, NW_DL2_Stat);
                    testLine[2] = ScoutLib.SForm.get_String(full_precision, NW_DL2_Critical);
                    testLine[3] = NW_DL2_Conclusion;
                    testColors[3] = NW_DL2_Pass ? Color.Blue : Color.Red;
                    outputF.PrintLine(testLine, testWidths, testStyles, testColors, testAlign);
                }
                testLine[0] = "Lilliefors (NDs = DL/2)";
                testLine[1] = ScoutLib.SForm.get_String(full_precision, NL_DL2_Stat);
                testLine[2] = ScoutLib.SForm.get_String(full_precision, NL_DL2_Critical);
                testLine[3] = NL_DL2_Conclusion;
                testColors[3] = NL_DL2_Pass ? Color.Blue : Color.Red;
                outputF.PrintLine(testLine, testWidths, testStyles, testColors, testAlign);
                if (no_valid_data <= 50)
                {
                    testLine[0] = "Shapiro-Wilks (Normal ROS Estimates)";
                    testLine[1] = ScoutLib.SForm.get_String(full_precision, NW_ROS_Stat);
                    testLine[2] = ScoutLib.SForm.get_String(full_precision, NW_ROS_Critical);
                    testLine[3] = NW_ROS_Conclusion;
                    testColors[3] = NW_ROS_Pass ? Color.Blue : Color.Red;
                    outputF.PrintLine(testLine, testWidths, testStyles, testColors, testAlign);
                }
                testLine[0] = "Lilliefors (Normal ROS Estimates)";
                testLine[1] = ScoutLib.SForm.get_String(full_precision, NL_ROS_Stat);
                testLine[2] = ScoutLib.SForm.get_String(full_precision, NL_ROS_Critical);
                testLine[3] = NL_ROS_Conclusion;
                testColors[3] = NL_ROS_Pass ? Color.Blue : Color.Red;
                outputF.PrintLine(testLine, testWidths, testStyles, testColors, testAlign);
            }

            // Gamma Goodness-Of-Fit
            textLine[0] = "";
            // testColors[3] still holds the last conclusion colour. It is reset to black so that
            // the gamma test header, and a first Anderson-Darling row with an empty conclusion,
            // are not tinted.
            testColors[3] = Color.Black;
            outputF.PrintLine(textLine, textWidths, textStyles, textColors, textAlign);
            textLine[0] = "Gamma Distribution Test Results";
            outputF.PrintLine(textLine, textWidths, textStyles, textColors, textAlign);
            textLine[0] = "";
            outputF.PrintLine(textLine, textWidths, textStyles, textColors, textAlign);

            corrLine[0] = "";
            corrLine[1] = "No NDs";
            corrLine[2] = "NDs = DL";
            corrLine[3] = "NDs = DL/2";
            corrLine[4] = "Gamma ROS";
            corrLine[5] = "";
            outputF.PrintLine(corrLine, corrWidths, corrStyles, corrColors, corrHeaderAlign);
            corrLine[0] = "Correlation Coefficient R";
            corrLine[1] = ScoutLib.SForm.get_String(full_precision, Gamma_R_No_NDs);
            corrLine[2] = ScoutLib.SForm.get_String(full_precision, Gamma_R_With_NDs);
            corrLine[3] = ScoutLib.SForm.get_String(full_precision, Gamma_R_DL2);
            corrLine[4] = ScoutLib.SForm.get_String(full_precision, Gamma_R_ROS);
            corrLine[5] = "";
            outputF.PrintLine(corrLine, corrWidths, corrStyles, corrColors, corrAlign);

            textLine[0] = "";
            outputF.PrintLine(textLine, textWidths, textStyles, textColors, textAlign);
            testLine[0] = "";
            testLine[1] = "Test value";
            testLine[2] = "Crit. (" + ScoutLib.SForm.get_String(full_precision, 1.0 - CC_Alpha).Trim() + ")";
            testLine[3] = "Conclusion with Alpha(" + ScoutLib.SForm.get_String(full_precision, Alpha).Trim() + ")";
            outputF.PrintLine(testLine, testWidths, testStyles, testColors, testHeaderAlign);

            // Each gamma treatment prints two rows: Anderson-Darling with an empty conclusion,
            // then Kolmogorov-Smirnov carrying the combined verdict and its colour.
            if (nondetect_count > 0)
            {
                testLine[0] = "Anderson-Darling (Detects Only)";
                testLine[1] = ScoutLib.SForm.get_String(full_precision, G_Detects_A2);
                testLine[2] = ScoutLib.SForm.get_String(full_precision, G_Detects_A2_Critical);
                testLine[3] = "";
                outputF.PrintLine(testLine, testWidths, testStyles, testColors, testAlign);
                testLine[0] = "Kolmogorov-Smirnov (Detects Only)";
                testLine[1] = ScoutLib.SForm.get_String(full_precision, G_Detects_D);
                testLine[2] = ScoutLib.SForm.get_String(full_precision, G_Detects_D_Critical);
                testLine[3] = G_Detects_Conclusion;
                testColors[3] = G_Detects_Pass ? Color.Blue : Color.Red;
                outputF.PrintLine(testLine, testWidths, testStyles, testColors, testAlign);
            }
            //-- No NDs
            if (nondetect_count == 0)
            {
                // Full-data gamma rows print regardless of cc and of NDs. Without cc they show NaN
                // and a blank red conclusion.
                testLine[0] = "Anderson-Darling (Full: no NDs)";
            }
            else
            {
                testLine[0] = "Anderson-Darling (NDs = DL)";
            }
            testLine[1] = ScoutLib.SForm.get_String(full_precision, G_DL_A2);
            testLine[2] = ScoutLib.SForm.get_String(full_precision, G_DL_A2_Critical);
            testLine[3] = "";
            outputF.PrintLine(testLine, testWidths, testStyles, testColors, testAlign);
            if (nondetect_count == 0)
            {
                testLine[0] = "Kolmogorov-Smirnov (Full: no NDs)";
            }
            else
            {
                testLine[0] = "Kolmogorov-Smirnov (NDs = DL)";
            }
            testLine[1] = ScoutLib.SForm.get_String(full_precision, G_DL_D);
            testLine[2] = ScoutLib.SForm.get_String(full_precision, G_DL_D_Critical);
            testLine[3] = G_DL_Conclusion;
            testColors[3] = G_DL_Pass ? Color.Blue : Color.Red;
            outputF.PrintLine(testLine, testWidths, testStyles, testColors, testAlign);

            // DL/2 and gamma ROS gamma rows print whenever NDs exist, even when cc was false and
            // the gamma ROS branch never ran.
            if (nondetect_count > 0)
            {
                testLine[0] = "Anderson-Darling (NDs = DL/2)";
                testLine[1] = ScoutLib.SForm.get_String(full_precision, G_DL2_A2);
                testLine[2] = ScoutLib.SForm.get_String(full_precision, G_DL2_A2_Critical);
                testLine[3] = "";
                outputF.PrintLine(testLine, testWidths, testStyles, testColors, testAlign);
                testLine[0] = "Kolmogorov-Smirnov (NDs = DL/2)";
                testLine[1] = ScoutLib.SForm.get_String(full_precision, G_DL2_D);
                testLine[2] = ScoutLib.SForm.get_String(full_precision, G_DL2_D_Critical);
                testLine[3] = G_DL2_Conclusion;
                testColors[3] = G_DL2_Pass ? Color.Blue : Color.Red;
                outputF.PrintLine(testLine, testWidths, testStyles, testColors, testAlign);

                testLine[0] = "Anderson-Darling (Gamma ROS Estimates)";
                testLine[1] = ScoutLib.SForm.get_String(full_precision, G_ROS_A2);
                testLine[2] = ScoutLib.SForm.get_String(full_precision, G_ROS_A2_Critical);
                testLine[3] = "";
                outputF.PrintLine(testLine, testWidths, testStyles, testColors, testAlign);
                testLine[0] = "Kolmogorov-Smirnov (Gamma ROS Est.)";
                testLine[1] = ScoutLib.SForm.get_String(full_precision, G_ROS_D);
                testLine[2] = ScoutLib.SForm.get_String(full_precision, G_ROS_D_Critical);
                testLine[3] = G_ROS_Conclusion;
                testColors[3] = G_ROS_Pass ? Color.Blue : Color.Red;
                outputF.PrintLine(testLine, testWidths, testStyles, testColors, testAlign);
            }
            // The lognormal section prints only when cc is true, the same condition under which
            // every lognormal value was computed.
            if (cc == true)
            {
                textLine[0] = "";
                outputF.PrintLine(textLine, textWidths, textStyles, textColors, textAlign);
                textLine[0] = "Lognormal Distribution Test Results";
                // This reset affects the test header printed below, not the title line, which uses
                // textColors.
                testColors[3] = Color.Black;
                outputF.PrintLine(textLine, textWidths, textStyles, textColors, textAlign);
                textLine[0] = "";
                outputF.PrintLine(textLine, textWidths, textStyles, textColors, textAlign);

                corrLine[0] = "";
                corrLine[1] = "No NDs";
                corrLine[2] = "NDs = DL";
                corrLine[3] = "NDs = DL/2";
                corrLine[4] = "Log ROS";
                corrLine[5] = "";
                outputF.PrintLine(corrLine, corrWidths, corrStyles, corrColors, corrHeaderAlign);
                corrLine[0] = "Correlation Coefficient R";
                corrLine[1] = ScoutLib.SForm.get_String(full_precision, Lognormal_R_No_NDs);
                corrLine[2] = ScoutLib.SForm.get_String(full_precision, Lognormal_R_With_NDs);
                corrLine[3] = ScoutLib.SForm.get_String(full_precision, Lognormal_R_DL2);
                corrLine[4] = ScoutLib.SForm.get_String(full_precision, Lognormal_R_ROS);
                corrLine[5] = "";
                outputF.PrintLine(corrLine, corrWidths, corrStyles, corrColors, corrAlign);

                textLine[0] = "";
                outputF.PrintLine(textLine, textWidths, textStyles, textColors, textAlign);
                testLine[0] = "";
                testLine[1] = "Test value";
                testLine[2] = "Crit. (" + ScoutLib.SForm.get_String(full_precision, 1.0 - CC_Alpha).Trim() + ")";
                testLine[3] = "Conclusion with Alpha(" + ScoutLib.SForm.get_String(full_precision, Alpha).Trim() + ")";
                outputF.PrintLine(testLine, testWidths, testStyles, testColors, testHeaderAlign);

                // Detect-only lognormal rows need NDs, and the Shapiro-Wilk row also needs 50 or
                // fewer detects, as in the normal section.
                if (nondetect_count > 0)
                {
                    if (detect_count <= 50)
                    {
                        testLine[0] = "Shapiro-Wilks (Detects Only)";
                        testLine[1] = ScoutLib.SForm.get_String(full_precision, LW_Detects_Stat);
                        testLine[2] = ScoutLib.SForm.get_String(full_precision, LW_Detects_Critical);
                        testLine[3] = LW_Detects_Conclusion;
                        testColors[3] = LW_Detects_Pass ? Color.Blue : Color.Red;
                        outputF.PrintLine(testLine, testWidths, testStyles, testColors, testAlign);
                    }
                    testLine[0] = "Lilliefors (Detects Only)";
                    testLine[1] = ScoutLib.SForm.get_String(full_precision, LL_Detects_Stat);
                    testLine[2] = ScoutLib.SForm.get_String(full_precision, LL_Detects_Critical);
                    testLine[3] = LL_Detects_Conclusion;
                    testColors[3] = LL_Detects_Pass ? Color.Blue : Color.Red;
                    outputF.PrintLine(testLine, testWidths, testStyles, testColors, testAlign);
                }

                // The full-data lognormal Shapiro-Wilk row prints only for 50 or fewer valid
                // values. The Lilliefors row after it always prints in this section.
                if (no_valid_data <= 50)
                {
                    if (nondetect_count == 0)
                    {
                        testLine[0] = "Shapiro-Wilks (Full: no NDs)";
                    }
                    else
                    {
                        testLine[0] = "Shapiro-Wilks (NDs = DL)";
                    }
                    testLine[1] = ScoutLib.SForm.get_String(full_precision, LW_DL_Stat);
                    testLine[2] = ScoutLib.SForm.get_String(full_precision, LW_DL_Critical);
                    testLine[3] = LW_DL_Conclusion;
                    testColors[3] = LW_DL_Pass ? Color.Blue : Color.Red;
                    outputF.PrintLine(testLine, testWidths, testStyles, testColors, testAlign);
                }
                if (nondetect_count == 0)
                {
                    testLine[0] = "Lilliefors (Full: no NDs)";
                }
                else
                {
                    testLine[0] = "Lilliefors (NDs = DL)";
                }
                testLine[1] = ScoutLib.SForm.get_String(full_precision, LL_DL_Stat);
                testLine[2] = ScoutLib.SForm.get_String(full_precision, LL_DL_Critical);
                testLine[3] = LL_DL_Conclusion;
                testColors[3] = LL_DL_Pass ? Color.Blue : Color.Red;
                outputF.PrintLine(testLine, testWidths, testStyles, testColors, testAlign);

                // DL/2 and lognormal ROS rows need NDs, and their Shapiro-Wilk rows again stop
                // above 50 valid values.
                if (nondetect_count > 0)
                {
                    if (no_valid_data <= 50)
                    {
                        testLine[0] = "Shapiro-Wilks (NDs = DL/2)";
                        testLine[1] = ScoutLib.SForm.get_String(full_precision, LW_DL2_Stat);
                        testLine[2] = ScoutLib.SForm.get_String(full_precision, LW_DL2_Critical);
                        testLine[3] = LW_DL2_Conclusion;
                        testColors[3] = LW_DL2_Pass ? Color.Blue : Color.Red;
                        outputF.PrintLine(testLine, testWidths, testStyles, testColors, testAlign);
                    }
                    testLine[0] = "Lilliefors (NDs = DL/2)";
                    testLine[1] = ScoutLib.SForm.get_String(full_precision, LL_DL2_Stat);
                    testLine[2] = ScoutLib.SForm.get_String(full_precision, LL_DL2_Critical);
                    testLine[3] = LL_DL2_Conclusion;
                    testColors[3] = LL_DL2_Pass ? Color.Blue : Color.Red;
                    outputF.PrintLine(testLine, testWidths, testStyles, testColors, testAlign);
                    if (no_valid_data <= 50)
                    {
                        testLine[0] = "Shapiro-Wilks (Lognormal ROS Estimates)";
                        testLine[1] = ScoutLib.SForm.get_String(full_precision, LW_ROS_Stat);
                        testLine[2] = ScoutLib.SForm.get_String(full_precision, LW_ROS_Critical);
                        testLine[3] = LW_ROS_Conclusion;
                        testColors[3] = LW_ROS_Pass ? Color.Blue : Color.Red;
                        outputF.PrintLine(testLine, testWidths, testStyles, testColors, testAlign);
                    }
                    testLine[0] = "Lilliefors (Lognormal ROS Estimates)";
                    testLine[1] = ScoutLib.SForm.get_String(full_precision, LL_ROS_Stat);
                    testLine[2] = ScoutLib.SForm.get_String(full_precision, LL_ROS_Critical);
                    testLine[3] = LL_ROS_Conclusion;
                    testColors[3] = LL_ROS_Pass ? Color.Blue : Color.Red;
                    outputF.PrintLine(testLine, testWidths, testStyles, testColors, testAlign);
                }
            }

            // Alignment goes back to left for the closing note, the only left-aligned single-cell
            // line after the column name.
            textAlign[0] = 'l';
            textLine[0] = "Note: Substitution methods such as DL or DL/2 are not recommended.";
            // Red is set only for this last line. textColors is a local array, so the change ends
            // with the call.
            textColors[0] = Color.Red;
            outputF.PrintLine(textLine, textWidths, textStyles, textColors, textAlign);
        }

    }
}
