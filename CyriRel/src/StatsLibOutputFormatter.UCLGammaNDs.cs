/*
 * Builds a text report of gamma-based upper confidence limit (UCL) statistics for one data column
 * that holds non-detects, and also prints the option header for the lognormal non-detect report.
 * The gamma body works in two phases. First it reads its options from the VarValTable and splits
 * the column into paired censored arrays. It then fills a set of local results that start as NaN:
 * statistics on detected values only, gamma ROS statistics on the imputed full data set, and
 * Kaplan-Meier estimates. Second, it writes these results row by row through the IOutputFormatter,
 * ending with a recommended UCL. Columns without non-detects are passed whole to
 * UCL_FULL_Gamma_Body, so this path only handles censored data.
 */
using System;
using System.IO;
using System.Drawing;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Timers;

using BlockA;       // LogMessage

using ScoutLib;
using CONSTANT = ScoutLib.CONSTANT;  // Collection of Program Constants here (always capitalized)

namespace CyriRel
{
    public partial class StatsLibOutputFormatter
    {
        /// <summary>
        /// Produces the report for one column in a fixed order: counts, detected-only gamma
        /// statistics, gamma goodness-of-fit tests, gamma ROS statistics, Kaplan-Meier UCLs, then a
        /// recommendation. Every value is computed before the first line is printed. The early-exit
        /// checks (length mismatch, no non-detects, too few or non-positive detected values, failed
        /// validation) each stop output at a different point, so moving them changes how much of
        /// the report appears.
        /// </summary>
        public void menuUCL_WND_Gamma_Body ( double[] raw_dataArray, double[] raw_detectArray, string columnName, IOutputFormatter outputF, VarValTable varValTable)
        {
            // These are unboxing casts, so the table must hold exactly a bool, an int and a double
            // under these keys, or the cast throws InvalidCastException.
            bool use_full_precision = (bool)varValTable[VAR.b_FULL_PRECISION];
            int nboot              = (int)varValTable[VAR.i_UCL_WND_GAMMA_NBOOT];
            double cc               = (double)varValTable[VAR.d_UCL_WND_GAMMA_CC];
            int all_number_obs = raw_dataArray.Length;

            double temp_double;
            // The four distribution flags are set from detected values only. They are read only at
            // the end, where they choose which recommendation block is printed.
            bool is_normal = false;
            bool is_gamma = false;
            bool is_app_gamma = false;
            bool is_log_norm = false;
            double[] unCen_dataArray, log_dataArray;
            string[] ND_Array = null;
            string[] tempArray = null;
            string ccString;
            bool done = false;
            int all_count, mostRightCensored,num_observed_data,num_uncensored;
            double minNonDetect,maxNonDetect, pctCensored;     
            double[] raw_censored_dataArray = null, raw_censoredArray = null,raw_censoredArray2 = null;

            // Every statistic starts as NaN. Any value whose calculation is skipped is still
            // passed through SForm.get_String. A NaN makes every <, <= and > comparison false,
            // which matters for the goodness-of-fit verdict and for the choice of recommended UCL.
            double all_Min = System.Double.NaN;
            double all_K_mle = System.Double.NaN, all_K_star = System.Double.NaN;
            double all_Theta_mle = System.Double.NaN, all_Theta_star = System.Double.NaN;
            double all_Nu_mle = System.Double.NaN, all_Nu_star = System.Double.NaN;
            double all_k_label = System.Double.NaN, all_theta_label = System.Double.NaN;
            double all_A2 = System.Double.NaN, all_AD_crit = System.Double.NaN;
            double all_KS_D = System.Double.NaN, all_KS_crit = System.Double.NaN;
            double rawMax = System.Double.NaN,rawMin = System.Double.NaN;
            double rawMean = System.Double.NaN,rawSD = System.Double.NaN;
            double rawMedian = System.Double.NaN,rawHighest_NDV = System.Double.NaN;

            double all_KM_mean = System.Double.NaN, all_KM_sem = System.Double.NaN;
            double all_KM_variance = System.Double.NaN, all_KM_SD  = System.Double.NaN;

            double all_KM_UCL_T = System.Double.NaN;
            double all_KM_UCL_Chebyshev = System.Double.NaN; 
            double all_KM_UCL_BCA = System.Double.NaN;       
            double all_KM_UCL_Percentile = System.Double.NaN;

            bool dataHasND = false;
            bool is_Rxd = false, bValid;
            double max_b_l  = System.Double.NaN;
            double cen_K_mle = System.Double.NaN, cen_K_star = System.Double.NaN;
            double cen_Theta_mle = System.Double.NaN, cen_Theta_star = System.Double.NaN;
            double cen_Nu_mle = System.Double.NaN, cen_Nu_star = System.Double.NaN;
            double cen_Max_b_l = System.Double.NaN,    cen_Min_b_l = System.Double.NaN;
            double cen_Mean_b_l = System.Double.NaN,   cen_SD_b_l = System.Double.NaN;
            double cen_Median_b_l = System.Double.NaN; 
            double cen_k_label = System.Double.NaN, cen_theta_label = System.Double.NaN;

            double cen_mean_theta = System.Double.NaN,  cen_SE_theta = System.Double.NaN;
            double cen_adjGammaUCL = System.Double.NaN, cen_gammaUCL = System.Double.NaN;
            double cen_approx_chi = System.Double.NaN, cen_chi_p = System.Double.NaN;

            // This first count is taken over the raw column. It feeds only the missing-value count
            // on the next line, and it is overwritten later with the number of detected values.
            num_observed_data = PStat.calc_Number_Observations(raw_dataArray);
            int num_Missing = PStat.get_No_Observation_Count(num_observed_data,raw_dataArray);
            // ScoutFix turns the raw values and detect flags into all_count and the paired arrays
            // raw_censoredArray and raw_censoredArray2. Every later censored-data routine takes
            // all_count and this pair together, and the non-detect count reads raw_censoredArray2.
            DC.ScoutFix(raw_dataArray, raw_detectArray, out all_count, out raw_censoredArray, out raw_censoredArray2, out tempArray);


            // If there are more data values than detect entries, an error is logged and nothing is
            // printed for this column, not even its name.
            if ( raw_dataArray.Length > raw_detectArray.Length)
            {
                LogMessage.LogError("Encountered problems with non-detects column: " + columnName + ". Check the data!");
                return;
            }

            int num_NDs = 0;
            num_NDs = NDStat.get_Nondetect_Count(all_count, raw_censoredArray2);
            // With zero non-detects the whole column goes to the full-data gamma routine with the
            // same precision, bootstrap and confidence settings. This method then prints nothing
            // itself.
            if (num_NDs == 0)
            {
                UCL_FULL_Gamma_Body(raw_dataArray, columnName, use_full_precision, nboot, cc, outputF);
                return;
            }

            // ccString is placed in front of "%" in every UCL label below, so those labels follow
            // the chosen confidence coefficient.
            ccString = SForm.get_Confidence_Coefficient_String(cc);

            // The smallest and largest non-detect values are shown only in the summary rows and
            // take no part in any estimate.
            minNonDetect = NDStat.calc_Minimum_Nondetect(all_count, raw_censoredArray, raw_censoredArray2);
            maxNonDetect = NDStat.calc_Maximum_Nondetect(all_count, raw_censoredArray, raw_censoredArray2);

            Test.is_Left_Censored_Dataset(all_count, raw_censoredArray, raw_censoredArray2);

            mostRightCensored = NDStat.get_Rightmost_Uncensored_Count(all_count, raw_censoredArray, raw_censoredArray2);
            num_uncensored = all_count - mostRightCensored;

            //this is to make sure only number ND's created here and not conflicting with raw file stuff
            num_NDs = NDStat.get_Nondetect_Count(all_count, raw_censoredArray2);
            // unCen_dataArray holds only the detected values. The detected-only statistics, the
            // distribution tests and rawMax, the limit checked by the recommendation, are all
            // computed from it.
            unCen_dataArray = Transform.get_Observed_Data_Array(all_count, raw_censoredArray, raw_censoredArray2);
            // From here on num_observed_data is the number of detected values. Both the
            // at-least-three test and the "Number of Detected Data" row depend on this
            // reassignment.
            num_observed_data = PStat.calc_Number_Observations(unCen_dataArray);
            // The percentage counts non-detects against all observations. For example, 6
            // non-detects among 24 values gives 100.0 * 6 / 24 = 25.0. The 100.0 forces
            // floating-point division before the int values are divided.
            pctCensored = 100.0 * num_NDs / all_count;

            // The normal and gamma checks run on the detected values directly. The lognormal check
            // below runs on their log transform, which is why log_dataArray is built first.
            is_normal = Test.is_Normal_Distribution(num_observed_data, unCen_dataArray);
            is_gamma = Test.is_Gamma_Distribution(num_observed_data, unCen_dataArray);
            is_app_gamma = Test.is_Approximate_Gamma_Distribution(num_observed_data, unCen_dataArray);
            log_dataArray = Transform.get_Log_Transformed_Array(num_observed_data, unCen_dataArray);
            is_log_norm = Test.is_Lognormal_Distribution(num_observed_data, log_dataArray);

            //Gamma Statistics for Non-Detect data set.
            if (num_observed_data > 2)
            {
                // Gamma statistics need at least three detected values and a censored array that
                // passes the log-transformable test. If either condition fails, done is set and
                // only an error line is printed.
                if (Test.is_Log_Transformable(all_count, raw_censoredArray)) 
                {
                    // rawMax is both the printed "Maximum Detected" value and the limit that a
                    // recommended UCL is compared against.
                    temp_double = GStat.calc_Maximum(num_observed_data, unCen_dataArray);
                    rawMax = temp_double;   //data might have been censored and out into a nd col

                    temp_double = GStat.calc_Minimum(num_observed_data, unCen_dataArray);
                    rawMin = temp_double;   //data might have been censored and out into a nd col

                    // all_Min receives the mean of the detected values. It is printed as "Mean of
                    // Detected Data" and is the mean passed to the variance and Theta
                    // calculations.
                    temp_double = GStat.calc_Mean(num_observed_data, unCen_dataArray);
                    all_Min = temp_double;

                    // The variance is computed around that mean, and the next call turns it into
                    // the standard deviation.
                    temp_double = GStat.calc_Variance(num_observed_data, all_Min, unCen_dataArray);

                    temp_double = GStat.calc_Standard_Deviation(temp_double);
                    rawSD = temp_double;  //data might have been censored and out into a nd col

                    temp_double = GStat.calc_Median(num_observed_data, unCen_dataArray);
                    rawMedian = temp_double;  //data might have been censored and out into a nd col

                    // When k hat cannot be computed, the k, Theta and nu values stay NaN. The A-D
                    // and K-S values are then not computed either, which later forces the "not
                    // Gamma Distributed" verdict.
                    if (Test.can_Calc_K_Hat(num_observed_data, unCen_dataArray)) 
                    {
                        all_K_mle = ScoutLib.GAM.calc_K_Hat(num_observed_data, unCen_dataArray);
                        all_K_star = ScoutLib.GAM.calc_K_Star(num_observed_data, all_K_mle);
                        // Each Theta estimate comes from the detected mean and the matching k, the
                        // MLE one from k hat and the bias-corrected one from k star.
                        all_Theta_mle = ScoutLib.GAM.calc_Theta_Hat(all_Min, all_K_mle);
                        all_Theta_star = ScoutLib.GAM.calc_Theta_Star(all_Min, all_K_star);
                        all_Nu_mle = ScoutLib.GAM.calc_NU_Hat(num_observed_data, all_K_mle);
                        all_Nu_star = ScoutLib.GAM.calc_NU_Star(num_observed_data, all_K_star);
                        // The bias-corrected gamma mean is k star times Theta star, and the SD is
                        // the square root of mean times Theta star. For example, k star 2 and
                        // Theta star 3 give a mean of 6 and an SD of sqrt(18), about 4.243.
                        all_k_label = all_K_star * all_Theta_star;
                        all_theta_label = System.Math.Sqrt(all_k_label * all_Theta_star);
                        all_A2 = ScoutLib.GOF.calc_Anderson_Darling_A_Square_Value(num_observed_data, unCen_dataArray);
                        // Both critical values are requested at 0.95 whatever the confidence
                        // coefficient is, which matches the fixed "5%" labels in the output.
                        all_AD_crit = ScoutLib.GOF.calc_Anderson_Darling_Critical_Value(num_observed_data, 0.95, all_K_mle);
                        all_KS_D = ScoutLib.GOF.calc_Kolmogorov_Smirnov_D_Value(num_observed_data, unCen_dataArray);
                        all_KS_crit = ScoutLib.GOF.calc_Kolmogorov_Smirnov_Critical_Value(num_observed_data, 0.95, all_K_mle);
                    } 
                    else 
                    {
                        all_Nu_star = all_Nu_mle = all_Theta_star = all_Theta_mle = all_K_star = all_K_mle = System.Double.NaN;
                    }
                    ScoutLib.GAM.calc_Approximate_Chi_Square_Value(num_observed_data, cc, unCen_dataArray);


                    // is_Rxd controls both whether the gamma ROS values are computed here and
                    // whether their rows are printed later. Both uses must stay in step.
                    is_Rxd = Test.can_Calc_Gamma_Regression_Estimates(all_count, raw_censoredArray, raw_censoredArray2);
                    if (is_Rxd) 
                    {
                        // The ROS array has all_count entries and includes estimates in place of
                        // the non-detects. Every statistic in this block therefore uses all_count,
                        // not the detected count.
                        raw_censored_dataArray = ROS.get_ROS_Gamma_Estimated_Array(all_count, CONSTANT.Default_Low_Gamma_ROS, raw_censoredArray, raw_censoredArray2);
                        temp_double = GStat.calc_Maximum(all_count, raw_censored_dataArray);
                        cen_Max_b_l = temp_double;

                        temp_double = GStat.calc_Minimum(all_count, raw_censored_dataArray);
                        cen_Min_b_l = temp_double;

                        // The ROS mean is computed before the variance and the Theta estimates
                        // because both take it as input.
                        temp_double = GStat.calc_Mean(all_count, raw_censored_dataArray);
                        cen_Mean_b_l = temp_double;

                        temp_double = GStat.calc_Variance(all_count, cen_Mean_b_l, raw_censored_dataArray);

                        temp_double = GStat.calc_Standard_Deviation(temp_double);
                        cen_SD_b_l = temp_double;

                        temp_double = GStat.calc_Median(all_count, raw_censored_dataArray);
                        cen_Median_b_l = temp_double;


                        // As with the detected data, a k hat that cannot be computed leaves every
                        // gamma parameter and both gamma UCLs of the ROS data as NaN.
                        if (Test.can_Calc_K_Hat(all_count, raw_censored_dataArray)) 
                        {
                            cen_K_mle = ScoutLib.GAM.calc_K_Hat(all_count, raw_censored_dataArray);
                            cen_K_star = ScoutLib.GAM.calc_K_Star(all_count, cen_K_mle);
                            cen_Theta_mle = ScoutLib.GAM.calc_Theta_Hat(cen_Mean_b_l, cen_K_mle);
                            cen_Theta_star = ScoutLib.GAM.calc_Theta_Star(cen_Mean_b_l, cen_K_star);
                            cen_Nu_mle = ScoutLib.GAM.calc_NU_Hat(all_count, cen_K_mle);
                            cen_Nu_star = ScoutLib.GAM.calc_NU_Star(all_count, cen_K_star);
                            cen_k_label = cen_K_star * cen_Theta_star;
                            cen_theta_label = System.Math.Sqrt(cen_k_label * cen_Theta_star);
                            // The approximate and adjusted gamma UCLs are both computed and both
                            // printed. The sample-size rule in their labels is left to the reader.
                            cen_gammaUCL = ScoutLib.UCL.calc_Approximate_Gamma_UCL(all_count, cc, raw_censored_dataArray);
                            // The chi-square percentile uses 2 * k star degrees of freedom,
                            // matching the "(2k)" label.
                            cen_chi_p = ScoutLib.GAM.calc_P_Chi_Square(cc, 2.0 * cen_K_star);
                            cen_adjGammaUCL = ScoutLib.UCL.calc_Adjusted_Gamma_UCL(all_count, cc, raw_censored_dataArray);
                        } 
                        else 
                        {
                            cen_theta_label = cen_k_label = cen_Theta_star = cen_Theta_mle = cen_K_star = cen_K_mle = System.Double.NaN;
                            cen_chi_p = cen_adjGammaUCL = cen_gammaUCL = cen_Nu_star = cen_Nu_mle = System.Double.NaN;
                        }
                        // The approximate chi-square value is computed outside the k hat check, so
                        // it is still filled when the k estimates are NaN.
                        cen_approx_chi = ScoutLib.GAM.calc_Approximate_Chi_Square_Value(all_count, cc, raw_censored_dataArray);
                    } 
                    else 
                    {
                        // Fields not listed here were never assigned on this path and keep their
                        // initial NaN. None of the ROS block is printed anyway when is_Rxd is
                        // false.
                        cen_SD_b_l = cen_Theta_star = cen_Theta_mle = cen_K_star = cen_K_mle = System.Double.NaN;
                        cen_Max_b_l = cen_gammaUCL = cen_k_label = cen_K_mle = cen_approx_chi = cen_Median_b_l = System.Double.NaN;
                        cen_chi_p = cen_adjGammaUCL = cen_Nu_star = cen_Nu_mle = cen_Theta_mle = System.Double.NaN;
                    }

                    // Kaplan-Meier estimates use the paired censored arrays over all_count values,
                    // non-detects included. They do not depend on is_Rxd or on k hat.
                    all_KM_mean = ScoutLib.KM.calc_Kaplan_Meier_Mean(all_count, raw_censoredArray, raw_censoredArray2);
                    all_KM_sem = ScoutLib.KM.calc_Kaplan_Meier_SEM(all_count, raw_censoredArray, raw_censoredArray2);
                    all_KM_variance = ScoutLib.KM.calc_Kaplan_Meier_Variance(all_count, raw_censoredArray, raw_censoredArray2);
                    all_KM_SD = ScoutLib.KM.calc_Kaplan_Meier_Standard_Deviation(all_count, raw_censoredArray, raw_censoredArray2);
                    all_KM_UCL_T = ScoutLib.UCL.calc_Kaplan_Meier_T_Cutoff_UCL(all_count, cc, raw_censoredArray, raw_censoredArray2);
                    all_KM_UCL_Chebyshev = ScoutLib.UCL.calc_Kaplan_Meier_Chebyshev_UCL(all_count, cc, raw_censoredArray, raw_censoredArray2);
                    // The BCA and percentile KM UCLs resample nboot times, so they are the slowest
                    // calls here and scale with that option.
                    all_KM_UCL_BCA = ScoutLib.UCL.calc_Kaplan_Meier_BCA_UCL(all_count, nboot, cc, raw_censoredArray, raw_censoredArray2);
                    all_KM_UCL_Percentile = ScoutLib.UCL.calc_Kaplan_Meier_Percentile_UCL(all_count, nboot, cc, raw_censoredArray, raw_censoredArray2);

                    double[] log_ros_Array = null;
                    double mean_ROS = System.Double.NaN, sd_ROS = System.Double.NaN;

                    log_ros_Array = ROS.get_ROS_Log_Estimated_Array(all_count, raw_censoredArray, raw_censoredArray2);

                    mean_ROS = GStat.calc_Mean(all_count, log_ros_Array);
                    sd_ROS = GStat.calc_Standard_Deviation(all_count, mean_ROS, log_ros_Array);

                    ScoutLib.UCL.calc_Percentile_Bootstrap_UCL(all_count, nboot, cc, log_ros_Array);
                    ScoutLib.UCL.calc_BCA_Bootstrap_UCL(all_count, nboot, cc, log_ros_Array);
                } 
                else 
                {
                    // Reached when at least three values are detected but the data fail the
                    // log-transformable test. The printed message then reports values <= 0.
                    done = true;        
                }
            } 
            else 
            {
                done = true;
            }


            // The title row arrays hold a single cell and are edited in place throughout the
            // method. A style, color or justification set here stays in effect for every later
            // title line until it is set again.
            object[] titleString = new object[1];
            int[] titleLengthArray = new int[1];
            FontStyle[] titleStyleArray;
            Color[] titleColorArray;
            char[] titleJustArray;
            titleLengthArray[0] = 6;
            titleStyleArray = new FontStyle[] { FontStyle.Bold};
            titleColorArray = new Color[] { Color.Black };
            titleJustArray = new char[] { 'l' };
            titleString[0] = "";
            // A blank line, the column name and another blank line separate each column's section.
            // These are left-justified, before justification changes.
            outputF.PrintLine(titleString, titleLengthArray, titleStyleArray, titleColorArray, titleJustArray);
            titleString[0] = columnName;
            outputF.PrintLine(titleString, titleLengthArray, titleStyleArray, titleColorArray, titleJustArray);
            titleString[0] = "";
            outputF.PrintLine(titleString, titleLengthArray, titleStyleArray, titleColorArray, titleJustArray);

            // Every title line after the column name is centered.
            titleJustArray[0] = 'c';
            object[] tbString = new object[2];
            // Data rows have two cells: a right-justified label with width 5 and a left-justified
            // value with width 1. Only tbString is rewritten between rows.
            int[] lengthArray = new int[] { 5, 1 };
            FontStyle[] styleArray = new FontStyle[] {FontStyle.Regular, FontStyle.Regular };
            Color[] colorArray = new Color[] { Color.Black, Color.Black};
            char[] justArray = new char[] { 'r', 'l' };

            // The message is chosen by the detected count. For example, 2 detected values give the
            // "Insufficient" message, while 5 detected values that fail the log test give the "<=
            // 0" message.
            if (done)
            {
                titleColorArray[0] = Color.Red;
                if (num_observed_data < 3)
                    titleString[0] = "Insufficient Detected observations - cannot derive gamma Statistics\r\n";
                else
                    titleString[0] = "Data Set Contains Values <= 0 - Cannot Derive Gamma Statistics";

                outputF.PrintLine(titleString, titleLengthArray, titleStyleArray, titleColorArray, titleJustArray);
                // The empty sub-heading closes this column's section, the same as at the normal
                // end of the method.
                outputF.PrintSubHeading("");
                return;
            }

            tbString[0] = "Total Number of Data";
            // Counts are passed as doubles so that they go through the same SForm.get_String
            // formatter as the statistics.
            tbString[1] = SForm.get_String(use_full_precision, (double)all_count);
            outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);
            // The missing-values row appears only when at least one value is missing.
            if (num_Missing > 0)
            {
                tbString[0] = "Number of Missing Values";
                tbString[1] = SForm.get_String(use_full_precision, (double)num_Missing);
                outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);
            }
            tbString[0] = "Number of Non-Detect Data";
            tbString[1] = SForm.get_String(use_full_precision, (double)num_NDs);
            outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

            tbString[0] = "Number of Detected Data";
            tbString[1] = SForm.get_String(use_full_precision, (double)num_observed_data);
            outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

            tbString[0] = "Minimum Detected";
            tbString[1] = SForm.get_String(use_full_precision, rawMin);
            outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

            tbString[0] = "Maximum Detected";
            tbString[1] = SForm.get_String(use_full_precision, rawMax);
            outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

            tbString[0] = "Percent Non-Detects";
            // Unlike the other rows, the percentage is always printed with two decimals, whatever
            // the full-precision setting. For example, 25.0 prints as "25.00%".
            tbString[1] = pctCensored.ToString("F2") + "%";
            outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

            tbString[0] = "Minimum Non-detect";
            tbString[1] = SForm.get_String(use_full_precision, minNonDetect);
            outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

            tbString[0] = "Maximum Non-detect";
            tbString[1] = SForm.get_String(use_full_precision, maxNonDetect);
            outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

            // If this validation returns true, the method stops after the summary rows. The gamma
            // tables, the KM table and the recommendation are not printed, and no closing
            // sub-heading is written.
            if (validate.Failed_Data_With_NDs(all_count, raw_censoredArray, raw_censoredArray2, columnName, outputF)) return;

            titleString[0] = "";
            outputF.PrintLine(titleString, titleLengthArray, titleStyleArray, titleColorArray, titleJustArray);
            titleStyleArray[0] = FontStyle.Bold;
            titleString[0] = "Gamma Statistics with Detected Values Only";
            outputF.PrintLine(titleString, titleLengthArray, titleStyleArray, titleColorArray, titleJustArray);

            tbString[0] = "Mean  of Detected Data";
            // all_Min holds the detected mean computed earlier, which is why it fills the mean
            // row.
            tbString[1] = SForm.get_String(use_full_precision, all_Min);
            outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

            tbString[0] = "Median of Detected Data";
            tbString[1] = SForm.get_String(use_full_precision, rawMedian);
            outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

            tbString[0] = "SD of Detected Data";
            tbString[1] = SForm.get_String(use_full_precision, rawSD);
            outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

            tbString[0] = "k hat (MLE)";
            tbString[1] = SForm.get_String(use_full_precision, all_K_mle);
            outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

            tbString[0] = "k star (bias corrected MLE)";
            tbString[1] = SForm.get_String(use_full_precision, all_K_star);
            outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

            tbString[0] = "Theta Hat (MLE)";
            tbString[1] = SForm.get_String(use_full_precision, all_Theta_mle);
            outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

            tbString[0] = "Theta star (bias corrected MLE)";
            tbString[1] = SForm.get_String(use_full_precision, all_Theta_star);
            outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

            tbString[0] = "nu hat (MLE)";
            tbString[1] = SForm.get_String(use_full_precision, all_Nu_mle);
            outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

            tbString[0] = "nu star (based upon bias corrected estimates)";
            tbString[1] = SForm.get_String(use_full_precision, all_Nu_star);
            outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

            tbString[0] = "MLE Mean (based upon bias corrected estimates)";
            tbString[1] = SForm.get_String(use_full_precision, all_k_label);
            outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

            tbString[0] = "MLE Sd (based upon bias corrected estimates)";
            tbString[1] = SForm.get_String(use_full_precision, all_theta_label);
            outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

            // Validation messages for the data set are written between the detected-only gamma
            // table and the goodness-of-fit table.
            validate.Data_With_NDs(all_count, raw_censoredArray, raw_censoredArray2, outputF);

            titleString[0] = "";
            outputF.PrintLine(titleString, titleLengthArray, titleStyleArray, titleColorArray, titleJustArray);
            titleStyleArray[0] = FontStyle.Bold;
            titleString[0] = "Gamma Distribution Test with Detected Values Only";
            outputF.PrintLine(titleString, titleLengthArray, titleStyleArray, titleColorArray, titleJustArray);

            tbString[0] = "A-D Test Statistic";
            tbString[1] = SForm.get_String(use_full_precision, all_A2);
            outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

            tbString[0] = "5% A-D Critical Value";
            tbString[1] = SForm.get_String(use_full_precision, all_AD_crit);
            outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

            tbString[0] = "K-S Test Statistic";
            tbString[1] = SForm.get_String(use_full_precision, all_KS_D);
            outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

            tbString[0] = "5% K-S Critical Value";
            tbString[1] = SForm.get_String(use_full_precision, all_KS_crit);
            outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

            // The verdict line is printed in regular style, and it stays regular for the ROS and
            // KM titles until the recommendation sets bold again.
            titleStyleArray[0] = FontStyle.Regular;

            // Both tests passing gives "Gamma", one passing gives "Appr. Gamma", and neither gives
            // "not Gamma". If k hat could not be computed, all four values are NaN, every
            // comparison is false, and the verdict is "not Gamma".
            if ((all_A2 < all_AD_crit) && (all_KS_D < all_KS_crit))
            {
                titleString[0] = "Data appear Gamma Distributed at 5% Significance Level";
                titleColorArray[0] = Color.Blue;
            }
            else if ((all_A2 < all_AD_crit) || (all_KS_D < all_KS_crit))
            {
                titleString[0] = "Data follow Appr. Gamma Distribution at 5% Significance Level";
                titleColorArray[0] = Color.Blue;
            }
            else
            {
                titleString[0] = "Data not Gamma Distributed at 5% Significance Level";
                titleColorArray[0] = Color.Red;
            }
            outputF.PrintLine(titleString, titleLengthArray, titleStyleArray, titleColorArray, titleJustArray);
            // The color is reset so that the following section titles return to black after the
            // blue or red verdict.
            titleColorArray[0] = Color.Black;

            titleString[0] = "";
            outputF.PrintLine(titleString, titleLengthArray, titleStyleArray, titleColorArray, titleJustArray);
            titleString[0] = "Gamma ROS Statistics with Extrapolated Data";
            outputF.PrintLine(titleString, titleLengthArray, titleStyleArray, titleColorArray, titleJustArray);

            // This uses the same is_Rxd test that decided whether the ROS values were computed, so
            // the printed values match what was calculated.
            if (is_Rxd)
            {
                tbString[0] = "Minimum";
                tbString[1] = SForm.get_String(use_full_precision, cen_Min_b_l);
                outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

                tbString[0] = "Maximum";
                tbString[1] = SForm.get_String(use_full_precision, cen_Max_b_l);
                outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

                tbString[0] = "Mean";
                tbString[1] = SForm.get_String(use_full_precision, cen_Mean_b_l);
                outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

                tbString[0] = "Median";
                tbString[1] = SForm.get_String(use_full_precision, cen_Median_b_l);
                outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

                tbString[0] = "SD";
                tbString[1] = SForm.get_String(use_full_precision, cen_SD_b_l);
                outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

                tbString[0] = "k hat (MLE)";
                tbString[1] = SForm.get_String(use_full_precision, cen_K_mle);
                outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

                tbString[0] = "k star (bias corrected MLE)";
                tbString[1] = SForm.get_String(use_full_precision, cen_K_star);
                outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

                tbString[0] = "Theta Hat (MLE)";
                tbString[1] = SForm.get_String(use_full_precision, cen_Theta_mle);
                outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

                tbString[0] = "Theta star (bias corrected MLE)";
                tbString[1] = SForm.get_String(use_full_precision, cen_Theta_star);
                outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

                tbString[0] = "nu hat (MLE)";
                tbString[1] = SForm.get_String(use_full_precision, cen_Nu_mle);
                outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

                tbString[0] = "nu star (based upon bias corrected estimates)";
                tbString[1] = SForm.get_String(use_full_precision, cen_Nu_star);
                outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

                tbString[0] = "MLE Mean (based upon bias corrected estimates)";
                tbString[1] = SForm.get_String(use_full_precision, cen_k_label);
                outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

                tbString[0] = "MLE Sd (based upon bias corrected estimates)";
                tbString[1] = SForm.get_String(use_full_precision, cen_theta_label);
                outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

                outputF.PrintLine (tbString, lengthArray, styleArray, colorArray, justArray);
                tbString[0] = ccString + "% Percentile of Chisquare (2k)";
                tbString[1] = SForm.get_String(use_full_precision, cen_chi_p);
                outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

                tbString[0] = "AppChi2";
                tbString[1] = SForm.get_String(use_full_precision, cen_approx_chi);
                outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

                // The approximate and adjusted UCLs are printed together. The n >= 40 and n < 40
                // notes in the labels are the only guidance on which one applies.
                tbString[0] = ccString + "% Gamma Approximate UCL (Use when n >= 40)";
                tbString[1] = SForm.get_String(use_full_precision, cen_gammaUCL);
                outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

                tbString[0] = ccString + "% Gamma Adjusted UCL (Use when n < 40)";
                tbString[1] = SForm.get_String(use_full_precision, cen_adjGammaUCL);
                outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);
            }
            else
            {
                // Without gamma regression estimates, one N/A row stands in for the whole ROS
                // table.
                tbString[0] = "Gamma ROS Statistics";
                tbString[1] = "N/A";
                outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);
            }

            titleString[0] = "";
            outputF.PrintLine(titleString, titleLengthArray, titleStyleArray, titleColorArray, titleJustArray);
            titleString[0] = "Kaplan Meier(KM) Method";
            outputF.PrintLine(titleString, titleLengthArray, titleStyleArray, titleColorArray, titleJustArray);

            // The KM rows are printed whenever the report reaches this point, because the KM
            // values are computed on every path that does not set done.
            tbString[0] = "Mean";
            tbString[1] = SForm.get_String(use_full_precision, all_KM_mean);
            outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

            tbString[0] = "SD";
            tbString[1] = SForm.get_String(use_full_precision, all_KM_SD);
            outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

            tbString[0] = "Standard Error of Mean";
            tbString[1] = SForm.get_String(use_full_precision, all_KM_sem);
            outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

            tbString[0] = ccString + "% KM (t) UCL";
            tbString[1] = SForm.get_String(use_full_precision, all_KM_UCL_T);
            outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

            tbString[0] = ccString + "% KM (BCA) UCL";
            tbString[1] = SForm.get_String(use_full_precision, all_KM_UCL_BCA);
            outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

            tbString[0] = ccString + "% KM (Percentile Bootstrap) UCL";
            tbString[1] = SForm.get_String(use_full_precision, all_KM_UCL_Percentile);
            outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

            tbString[0] = ccString + "% KM (Chebyshev) UCL";
            tbString[1] = SForm.get_String(use_full_precision, all_KM_UCL_Chebyshev);
            outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);
            titleString[0] = "";
            outputF.PrintLine(titleString, titleLengthArray, titleStyleArray, titleColorArray, titleJustArray);

            // The flag is set when the chosen UCL is larger than rawMax, the maximum detected
            // value. It adds a red warning after the recommendation.
            bool MaximumObsGreaterFlag = false;

            tbString[0] = "" ;
            tbString[1] = "";
            // These blue colors are not reset, so every recommendation row and title below is blue
            // unless it is changed to red explicitly.
            colorArray[0] = Color.Blue;
            colorArray[1] = Color.Blue;
            titleColorArray[0] = Color.Blue;
            titleStyleArray[0] = FontStyle.Bold;
            // The branches are checked in order. Data that pass the normal test get the normal
            // advice even if they also pass a gamma test, and the gamma table is reached only when
            // the normal test fails.
            if (is_normal == true)
            {
                titleString[0] = "Data appear Normal (0.05)";
                outputF.PrintLine(titleString, titleLengthArray, titleStyleArray, titleColorArray, titleJustArray);
                titleString[0] = "";
                outputF.PrintLine(titleString, titleLengthArray, titleStyleArray, titleColorArray, titleJustArray);
                titleString[0] = "May want to try Normal UCLs";
                outputF.PrintLine(titleString, titleLengthArray, titleStyleArray, titleColorArray, titleJustArray);
            }
            else if ((is_gamma == true) || (is_app_gamma == true))
            {
                titleString[0] = "Potential UCL to Use";
                outputF.PrintLine(titleString, titleLengthArray, titleStyleArray, titleColorArray, titleJustArray);

                //Recommendation is only valid for a 0.95 CC; tell the user
                if (cc != 0.95)
                {
                    titleString[0] = "";
                    outputF.PrintLine(titleString, titleLengthArray, titleStyleArray, titleColorArray, titleJustArray);

                    // cc is compared exactly with 0.95. Any other coefficient, such as 0.90,
                    // prints this red notice in place of a recommended UCL and skips the closing
                    // notes.
                    titleString[0] = "Recommendation Provided only for 95% Confidence Coefficient";
                    titleColorArray[0] = Color.Red;
                    outputF.PrintLine(titleString, titleLengthArray, titleStyleArray, titleColorArray, titleJustArray);
                    
                }
                else
                {
                    // The choice depends on k star of the detected data and on the percent of
                    // non-detects. If k star is NaN, both k comparisons are false and the last (k
                    // > 2) table is used.
                    if (all_K_star <= 1.0)             //k star of detected data
                    {
                        // With k star <= 1: below 30% non-detects gives Chebyshev, below 50% gives
                        // BCA, and otherwise the t UCL is used. For example, 35% gives the BCA
                        // UCL.
                        if (pctCensored < 30.0)   //percent nondetects
                        {
                            // Each branch compares the UCL it is about to print with the maximum
                            // detected value, so the flag always describes the UCL that is shown.
                            if (all_KM_UCL_Chebyshev > rawMax)
                                MaximumObsGreaterFlag = true;
                            tbString[0] = ccString + "% KM (Chebyshev) UCL";
                            tbString[1] = SForm.get_String(use_full_precision, all_KM_UCL_Chebyshev);
                        }
                        else if (pctCensored < 50.0)
                        {
                            if (all_KM_UCL_BCA > rawMax)
                                MaximumObsGreaterFlag = true;
                            tbString[0] = ccString + "% KM (BCA) UCL";
                            tbString[1] = SForm.get_String(use_full_precision, all_KM_UCL_BCA);
                        }
                        else
                        {
                            if (all_KM_UCL_T > rawMax)
                                MaximumObsGreaterFlag = true;
                            tbString[0] = ccString + "% KM (t) UCL";
                            tbString[1] = SForm.get_String(use_full_precision, all_KM_UCL_T);
                        }
                        outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);
                    }
                    else if (all_K_star <= 2.0)
                    {
                        // With 1 < k star <= 2, the limits mix inclusive and exclusive
                        // comparisons: up to 10% gives Chebyshev, below 25% gives BCA, below 40%
                        // gives percentile bootstrap, and otherwise t is used. For example,
                        // exactly 25% gives the percentile bootstrap UCL.
                        if (pctCensored <= 10.0)
                        {
                            if (all_KM_UCL_Chebyshev > rawMax)
                                MaximumObsGreaterFlag = true;
                            tbString[0] = ccString + "% KM (Chebyshev) UCL";
                            tbString[1] = SForm.get_String(use_full_precision, all_KM_UCL_Chebyshev);
                        }
                        else if (pctCensored < 25.0)
                        {
                            if (all_KM_UCL_BCA > rawMax)
                                MaximumObsGreaterFlag = true;
                            tbString[0] = ccString + "% KM (BCA) UCL";
                            tbString[1] = SForm.get_String(use_full_precision, all_KM_UCL_BCA);
                        }
                        else if (pctCensored < 40.0)
                        {
                            if (all_KM_UCL_Percentile > rawMax)
                                MaximumObsGreaterFlag = true;
                            tbString[0] = ccString + "% KM (Percentile Bootstrap) UCL";
                            tbString[1] = SForm.get_String(use_full_precision, all_KM_UCL_Percentile);
                        }
                        else
                        {
                            if (all_KM_UCL_T > rawMax)
                                MaximumObsGreaterFlag = true;
                            tbString[0] = ccString + "% KM (t) UCL";
                            tbString[1] = SForm.get_String(use_full_precision, all_KM_UCL_T);
                        }
                        outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);
                    }
                    else  //k values > 2.0
                    {
                        // With k star > 2, or k star NaN: up to 20% gives BCA, below 40% gives
                        // percentile bootstrap, and otherwise t is used.
                        if (pctCensored <= 20.0)
                        {
                            if (all_KM_UCL_BCA > rawMax)
                                MaximumObsGreaterFlag = true;
                            tbString[0] = ccString + "% KM (BCA) UCL";
                            tbString[1] = SForm.get_String(use_full_precision, all_KM_UCL_BCA);
                        }
                        else if (pctCensored < 40.0)
                        {
                            if (all_KM_UCL_Percentile > rawMax)
                                MaximumObsGreaterFlag = true;
                            tbString[0] = ccString + "% KM (Percentile Bootstrap) UCL";
                            tbString[1] = SForm.get_String(use_full_precision, all_KM_UCL_Percentile);
                        }
                        else
                        {
                            if (all_KM_UCL_T > rawMax)
                                MaximumObsGreaterFlag = true;
                            tbString[0] = ccString + "% KM (t) UCL";
                            tbString[1] = SForm.get_String(use_full_precision, all_KM_UCL_T);
                        }
                        outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);
                    }
                    // The warning is printed in red below the recommended row. The title color is
                    // not reset afterwards, but no title line follows it in this branch.
                    if (MaximumObsGreaterFlag == true)
                    {
                        titleColorArray[0]= Color.Red;
                        titleString[0] = "Recommended UCL exceeds the maximum observation";
                        outputF.PrintLine(titleString, titleLengthArray, titleStyleArray, titleColorArray, titleJustArray);
                    }
                    // The notes follow only an actual recommendation, that is, only when the data
                    // pass a gamma test and cc is 0.95.
                    outputF.PrintBlankLine(6);
                    outputF.PrintWarningLine("Note: Suggestions regarding the selection of a 95% UCL are provided to help the user to select the most appropriate 95% UCL.");
                    outputF.PrintWarningLine("These recommendations are based upon the results of the simulation studies summarized in Harper, Lindqvist, and Moreau (2006)."); 
                    outputF.PrintWarningLine("For additional insight, the user may want to consult a statistician.");
                }
            }
            else if (is_log_norm == true) 
            {
                // The lognormal test on log-transformed detected values is checked only after the
                // normal and both gamma tests have failed.
                titleString[0] = "Data appear Lognormal (0.05)";
                outputF.PrintLine(titleString, titleLengthArray, titleStyleArray, titleColorArray, titleJustArray);
                titleString[0] = "";
                outputF.PrintLine(titleString, titleLengthArray, titleStyleArray, titleColorArray, titleJustArray);
                titleString[0] = "May want to try Lognormal UCLs";
                outputF.PrintLine(titleString, titleLengthArray, titleStyleArray, titleColorArray, titleJustArray);
            } 
            else 
            {
                // Reached when none of the four distribution tests pass on the detected values.
                titleString[0] = "Data do not follow a Discernable Distribution (0.05)";
                outputF.PrintLine(titleString, titleLengthArray, titleStyleArray, titleColorArray, titleJustArray);
                titleString[0] = "";
                outputF.PrintLine(titleString, titleLengthArray, titleStyleArray, titleColorArray, titleJustArray);
                titleString[0] = "May want to try Nonparametric UCLs";
                outputF.PrintLine(titleString, titleLengthArray, titleStyleArray, titleColorArray, titleJustArray);
            }
            // The empty sub-heading closes the column's section, matching the early exit taken
            // when done is set.
            outputF.PrintSubHeading("");
        }

        /// <summary>
        /// Prints the title block and the chosen options for the lognormal non-detect report. It
        /// reads the lognormal option keys, not the gamma ones, and ends with an empty brown
        /// heading.
        /// </summary>
        public void menuUCL_WND_Lognormal_Header(   string fileName, IOutputFormatter outputF, VarValTable varValTable)
        {
            object[] tbString = new object[2];
             
            // The header uses its own widths of 3 and 9. The title row is bold brown, and the
            // option rows are black.
            int[] lengthArray = new int[]{3, 9};
            FontStyle[] styleArray = new FontStyle[]{FontStyle.Bold, FontStyle.Bold};
            // An array created with new FontStyle[2] holds zeros, which is FontStyle.Regular, so
            // the option rows print in regular style.
            FontStyle[] style2Array = new FontStyle[2];
            Color[] colorArray = new Color[]{Color.Brown, Color.Brown};
            Color[] color2Array = new Color[]{Color.Black, Color.Black};
            char[] justArray = new char[]{'r', 'l'};

            tbString[0] = ""; 
            tbString[1] = "Lognormal UCL Statistics for Data Sets with Non-Detects";
            outputF.PrintLine(tbString, lengthArray, styleArray, colorArray, justArray);

            tbString[0] = "User Selected Options";
            tbString[1] = "";
            outputF.PrintLine(tbString, lengthArray, styleArray, color2Array, justArray);

            tbString[0] = "From File   ";
            tbString[1] = fileName;
            outputF.PrintLine(tbString, lengthArray, style2Array, color2Array, justArray);

            tbString[0] = "Full Precision   ";
            // The value must be stored as a bool, or this unboxing cast throws.
            if ((bool)varValTable[VAR.b_FULL_PRECISION])
                tbString[1] = "ON";
            else
                tbString[1] = "OFF";
            outputF.PrintLine(tbString, lengthArray, style2Array, color2Array, justArray);

            double cc = (double)varValTable [VAR.d_UCL_WND_LOG_CC];
            // The confidence string may start with spaces, so they are trimmed before the value is
            // printed next to its label.
            string ccString = SForm.get_Confidence_Coefficient_String(cc) + "%";
            char[] toTrim = {' '};
            tbString[0] = "Confidence Coefficient   ";
            tbString[1] = ccString.TrimStart(toTrim);
            outputF.PrintLine(tbString, lengthArray, style2Array, color2Array, justArray);

            // The bootstrap count is printed exactly as stored, with no range check.
            int nboot = (int)varValTable [VAR.i_UCL_WND_LOG_NBOOT];
            tbString[0] = "Number of Bootstrap Operations   ";
            tbString[1] = nboot.ToString();
            outputF.PrintLine(tbString, lengthArray, style2Array, color2Array, justArray);

            // The empty brown heading closes the header block before the per-column bodies are
            // printed.
            outputF.PrintHeading ("", 12, Color.Brown);
        }
    }
}
