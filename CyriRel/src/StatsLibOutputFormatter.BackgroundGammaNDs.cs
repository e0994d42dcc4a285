/*
 * Builds the gamma background-statistics report for one column that may hold non-detects, and
 * prints the option header for the lognormal variant. The gamma method reads its options from the
 * VarValTable and normalises the data and detect arrays through DC.ScoutFix. Data sets without
 * non-detects go to BS_FULL_Gamma_Body instead. Otherwise every statistic is first computed into
 * NaN-initialised locals, in three groups: a gamma fit on detected values, gamma ROS on an
 * extrapolated full array, and KM estimates. Only then are rows written through the
 * IOutputFormatter, with flags set during computation choosing which sections appear; the header
 * method just formats option values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ScoutLib;
using BlockA;
using FarPoint.Win.Spread;
using FarPoint.Win;

namespace CyriRel
{
    public partial class StatsLibOutputFormatter
    {
        /// <summary>
        /// Computes and prints the non-detect gamma background report for one column. raw_dataArray
        /// holds the values and raw_detectArray the matching detect flags; columnName heads the
        /// output and appears in the error log. The method either returns early (mismatched arrays,
        /// no non-detects, a failed validation) or writes its rows to outputF. It returns nothing
        /// and writes no fields of its own: every intermediate value is a local of this call.
        /// </summary>
        public void menuBS_WND_Gamma_Body(double[] raw_dataArray, double[] raw_detectArray, String columnName, IOutputFormatter outputF, VarValTable varValTable)
        {
            // Options are unboxed with casts that must match the stored types exactly. Unboxing a
            // boxed double with (int), or a boxed int with (double), throws InvalidCastException
            // rather than converting. The iteration count read under the full-gamma key is passed
            // on only to the no-non-detect path below.
            Boolean shIsFullPrecision          = (bool)varValTable[VAR.b_FULL_PRECISION];
            int     shIBootstrapOperations     =  (int)varValTable[VAR.i_BS_FULL_GAMMA_NBOOT];
            // shHowManyObserations is the k of the next-k prediction limits, and its rows are
            // printed only when it is greater than 1. The confidence coefficient is a fraction
            // such as 0.95: it is passed to percentile routines beside the fixed 0.90, 0.95 and
            // 0.99, and compared with those values when the extra percentile rows are placed.
            int     shHowManyObserations       =  (int)varValTable[VAR.i_BS_WND_GAMMA_K];
            double  shConfidenceCoefficient    = (double)varValTable[VAR.d_BS_WND_GAMMA_CC];
            double  shEstimatedPopulationCover = (double)varValTable[VAR.d_BS_WND_GAMMA_COVERAGE];

            int numberOfSamples = (int)raw_dataArray.Length;


            //Calculate the confidence coefficient & coverage, in string form
            String shConfidenceCoefficient_String  = SForm.get_Confidence_Coefficient_String(shConfidenceCoefficient);
            // Both strings are built once and used as prefixes of many row labels, each followed
            // by a literal "%", so how SForm formats the fraction decides the label text
            // throughout the report.
            String shEstimatedPopulationCoverString = SForm.get_Coverage_String(shEstimatedPopulationCover);
               
            //get the number of observations
            int shRaw_Data_Count = PStat.calc_Number_Observations(raw_dataArray);
            //get the number of no observations
            int shRaw_NODT_Count = PStat.get_No_Observation_Count(shRaw_Data_Count, raw_dataArray);
 
            // These are filled by DC.ScoutFix through out parameters. From then on every
            // non-detect computation uses the total_ arrays and total_DataCount, not the raw
            // inputs; the raw arrays serve only the length check and the full-data path.
            int total_DataCount;
            double[] total_dataArray;
            double[] total_detectArray;
            String[] total_codeArray;


            //initial fix
            DC.ScoutFix(raw_dataArray, raw_detectArray, out total_DataCount, out total_dataArray, out total_detectArray, out total_codeArray);

            // The data column must not be longer than its detect column. Only the lengths of the
            // raw arrays are compared, so a detect column at least as long as the data passes. On
            // failure the error is logged with the column name and the method returns before any
            // output is printed.
            if (raw_dataArray.Length > raw_detectArray.Length)
            {
                LogMessage.LogError("Encountered problems with non-detects column: " + columnName + ". Check the data!");
                return;
            }

            //without non-detects, run the analysis for a full data set
            if (NDStat.get_Nondetect_Count(total_DataCount, total_detectArray) == 0)
            {
                // With zero non-detects, the full-data gamma routine gets the raw data array, the
                // full-gamma iteration count and the other options, and does the whole job. This
                // method then returns, so none of the non-detect output below is printed. The
                // detect array is not passed on.
                BS_FULL_Gamma_Body(raw_dataArray, columnName, shIsFullPrecision, shIBootstrapOperations, shHowManyObserations,
                                   shConfidenceCoefficient, shEstimatedPopulationCover, outputF);
                return;
            }


            //get a few basic descriptions
            int     total_numberOfDetects    = NDStat.get_Detect_Count(total_DataCount, total_detectArray);
            // Detects and non-detects are counted over the ScoutFix arrays. The detected-value
            // array built just below is paired with total_numberOfDetects, not total_DataCount, in
            // the distribution tests, the raw mean and SD and the detected-value gamma fit.
            int     total_numberOfNonDetects = NDStat.get_Nondetect_Count(total_DataCount, total_detectArray);
            // Multiplying by 100.0 first makes the arithmetic floating point, so no integer
            // division truncates the ratio. For example, 3 non-detects of 12 values gives 300.0 /
            // 12 = 25.0, which is later printed as "25.00%". The value feeds only that row.
            double  percentOfNonDetects      = 100.0 * total_numberOfNonDetects / total_DataCount;

            //create an array of detected values, for the Anderson-Darling and Kolmogorov-Smirnov tests for Gamma Distribution
           double[] total_detectdataArray   = Transform.get_Observed_Data_Array(total_DataCount, total_dataArray, total_detectArray);
           double[] total_orderedDetectArray= Transform.get_Ordered_Array(total_DataCount, total_dataArray);
            
           //do test for Normal ------------------------------------------
            Test.is_Normal_Distribution(total_numberOfDetects, total_detectdataArray);

            //do test for Gamma
            Test.is_Gamma_Distribution(total_numberOfDetects, total_detectdataArray);

            //do test for App. Gamma
            Test.is_Approximate_Gamma_Distribution(total_numberOfDetects, total_detectdataArray);

            //do test for Lognormal ---------------------------------------
            double[] logTransformDetectdataArray = Transform.get_Log_Transformed_Array(total_numberOfDetects, total_detectdataArray);
            // The lognormal test runs on the logarithms of the detected values, built just above
            // with the same detect count. The normal, gamma and approximate gamma tests take the
            // detected values directly.
            Test.is_Lognormal_Distribution(total_numberOfDetects, logTransformDetectdataArray);


            // These flags steer the output phase. isAllZero is set only when the summary branch
            // below is skipped. gamma_Shape_Test and canCalc are assigned only inside that branch,
            // so both stay false whenever isAllZero is true. gamma_Shape_Test false hides every
            // gamma, ROS and KM row. canCalc false replaces the ROS rows with one N/A line.
            Boolean isAllZero        = false;
            Boolean gamma_Shape_Test = false;
            Boolean canCalc          = false;

            //raw statistics
            double rawMean   = double.NaN, rawSD     = double.NaN;
            // Every statistic starts as NaN. A value whose calculation is skipped by a branch
            // below is still defined, and any row that prints it shows whatever the variable
            // holds. Min/max pairs are split by non-detect and detect.
            double minND_Raw = double.NaN, maxND_Raw = double.NaN;
            double minD_Raw  = double.NaN, maxD_Raw  = double.NaN;

            //gamma statistics of the detected values
            double k_Hat = double.NaN, k_Star = double.NaN, theta_Hat = double.NaN, theta_Star = double.NaN, nu_Hat = double.NaN, nu_Star = double.NaN;
            // The gam_ values hold the bias-corrected gamma mean and SD of the detected data plus
            // the chi-square percentile. The test_/critical_ pairs hold the A-D and K-S statistics
            // and their critical values.
            double gam_Mean_MLE = double.NaN, gam_SD_MLE = double.NaN, gam_chiPerc = double.NaN;
            double test_GOF_AD = double.NaN, critical_GOF_AD = double.NaN, test_GOF_KS = double.NaN, critical_GOF_KS = double.NaN;

            //ROS gamma statistics
            double ros_Mean = double.NaN, median = double.NaN, ros_SD = double.NaN,
                   ros_k_Hat = double.NaN, ros_k_Star = double.NaN, ros_theta_Hat = double.NaN, ros_theta_Star = double.NaN,
                   ros_nu_Hat = double.NaN, ros_nu_Star = double.NaN, ros_gam_Mean_MLE = double.NaN, ros_gam_SD_MLE = double.NaN,
                   ros_gam_chiPerc = double.NaN,
                   ros_Perc_90 = double.NaN, ros_Perc_95 = double.NaN, ros_Perc_99 = double.NaN, ros_Perc_cc = double.NaN;
            // WH and HW approximate gamma limits, all from the ROS array: upper prediction limits,
            // upper tolerance limits, and (the _Obs pair) prediction limits for the next k
            // observations.
            double uplWH = double.NaN, uplHW = double.NaN, utlWH = double.NaN, utlHW = double.NaN, uplWH_Obs = double.NaN, uplHW_Obs = double.NaN;

            //KM statistics
            double km_Mean = double.NaN, km_SE = double.NaN, km_SD = double.NaN, t_Obs = double.NaN,
                   km_UTL = double.NaN, km_UPL = double.NaN, km_Perc_z = double.NaN,
                   km_Perc_90 = double.NaN, km_Perc_95 = double.NaN, km_Perc_99 = double.NaN, km_Chebyshev_UPL = double.NaN;

            //if this test is successful, calculate the daunting list of summary statistics
            if ( total_numberOfDetects > 2 &&  Test.is_Log_Transformable(total_DataCount, total_dataArray))
            {
                //Calculate RAW STATISTICS
                rawMean   = GStat.calc_Mean(total_numberOfDetects, total_detectdataArray);
                // This branch needs at least three detects and a full data set that passes
                // Test.is_Log_Transformable; any other data sets isAllZero instead. Mean and SD
                // cover the detected values only. The SD takes rawMean as an argument, so the mean
                // must be computed first.
                rawSD     = GStat.calc_Standard_Deviation(total_numberOfDetects, rawMean, total_detectdataArray);
                      /* median not used in output*/  GStat.calc_Median(total_numberOfDetects, total_detectdataArray);

                // The non-detect extremes are taken over the full ScoutFix arrays together with
                // their detect flags, just like the detect extremes below. They are printed in the
                // raw statistics section.
                minND_Raw = NDStat.calc_Minimum_Nondetect(total_DataCount, total_dataArray, total_detectArray);
                maxND_Raw = NDStat.calc_Maximum_Nondetect(total_DataCount, total_dataArray, total_detectArray);

                // minD_Raw and maxD_Raw are assigned only here. Every path that prints them has
                // passed through this branch, so they are never left at NaN when shown.
                minD_Raw  = NDStat.calc_Minimum_Detect(total_DataCount, total_dataArray, total_detectArray);
                maxD_Raw  = NDStat.calc_Maximum_Detect(total_DataCount, total_dataArray, total_detectArray);


                //calculate ALL Distribution Gamma statistics
                gamma_Shape_Test = Test.can_Calc_K_Hat(total_numberOfDetects, total_detectdataArray);
                // The detected-value gamma fit runs only when Test.can_Calc_K_Hat accepts the
                // detected values. The result is kept in gamma_Shape_Test because the output phase
                // tests the same flag before printing any gamma, ROS or KM section.
                if (gamma_Shape_Test)
                {
                    // k_Hat comes from the detected values alone. k_Star is derived from k_Hat and
                    // the detect count, and each theta takes rawMean with the matching k, so k_Hat
                    // must be computed before everything else in this block.
                    k_Hat     = GAM.calc_K_Hat(total_numberOfDetects, total_detectdataArray);
                    k_Star     = GAM.calc_K_Star(total_numberOfDetects, k_Hat);     //adjusted k
                    theta_Hat  = GAM.calc_Theta_Hat(rawMean, k_Hat);
                    theta_Star = GAM.calc_Theta_Star(rawMean, k_Star);    
                    // Both nu values are derived from the detect count and the matching k. They
                    // use the same unadjusted/adjusted split as k and theta.
                    nu_Hat     = GAM.calc_NU_Hat(total_numberOfDetects, k_Hat);
                    nu_Star    = GAM.calc_NU_Star(total_numberOfDetects, k_Star);     //adjusted nu

                    //now calculate the Mean(MLE) using Bias Correction for small sample sizes
                    gam_Mean_MLE     = k_Star * theta_Star;
                    // With the mean set to k·θ, sqrt(mean·θ) equals θ·sqrt(k), the gamma standard
                    // deviation. For example, k_Star = 2 and theta_Star = 3 give a mean of 6 and
                    // an SD of sqrt(18) ≈ 4.243.
                    gam_SD_MLE       = Math.Sqrt(gam_Mean_MLE * theta_Star);
                    // The chi-square percentile is taken at the confidence coefficient with
                    // 2·k_Star degrees of freedom. For example, k_Star = 1.5 gives 3 degrees of
                    // freedom.
                    gam_chiPerc      = GAM.calc_P_Chi_Square(shConfidenceCoefficient, (2.0 * k_Star));

                    //Get the Statistical Test for GOF
                    test_GOF_AD      = GOF.calc_Anderson_Darling_A_Square_Value(total_numberOfDetects, total_detectdataArray);
                    // Critical values use a fixed 0.95 level and k_Hat, not k_Star, matching the
                    // "5%" labels printed later. The test statistics themselves depend only on the
                    // detect count and the detected values.
                    critical_GOF_AD  = GOF.calc_Anderson_Darling_Critical_Value(total_numberOfDetects, 0.95, k_Hat);

                    // The K-S pair follows the same pattern as the A-D pair. The verdict printed
                    // later compares each statistic with its own critical value.
                    test_GOF_KS      = GOF.calc_Kolmogorov_Smirnov_D_Value(total_numberOfDetects, total_detectdataArray);
                    critical_GOF_KS  = GOF.calc_Kolmogorov_Smirnov_Critical_Value(total_numberOfDetects, 0.95, k_Hat);
                }
                else
                {
                    // A chained assignment evaluates right to left, setting all six parameters to
                    // NaN. Together with the lines below, it leaves every detected-value gamma
                    // result NaN whenever can_Calc_K_Hat rejects the detected data.
                    k_Star = theta_Hat = theta_Star = nu_Hat = nu_Star =
                    k_Hat = double.NaN;


                    gam_chiPerc = double.NaN;

                    critical_GOF_KS = double.NaN;
                    test_GOF_KS = double.NaN;
                    critical_GOF_AD = double.NaN;
                    test_GOF_AD = double.NaN;
                }


                //calculate ROS GAMMA statistics 
                canCalc = Test.can_Calc_Gamma_Regression_Estimates(total_DataCount, total_dataArray, total_detectArray);

                // canCalc comes from Test.can_Calc_Gamma_Regression_Estimates over the full data
                // set with its detect flags. theArray is assigned only when canCalc is true and
                // read only inside that same branch.
                double[] theArray;


                if (canCalc)
                {
                    //calculate ROS Gamma Statistics
                    theArray = ROS.get_ROS_Gamma_Estimated_Array(total_DataCount, CONSTANT.Default_Low_Gamma_ROS, total_dataArray, total_detectArray);
                    // theArray is treated as a complete sample of total_DataCount values: it is
                    // built from the full arrays with CONSTANT.Default_Low_Gamma_ROS, and every
                    // ROS statistic uses total_DataCount rather than the detect count.
                    ros_Mean = GStat.calc_Mean(total_DataCount, theArray);
                    // Like the raw SD, the ROS SD takes the ROS mean, so the order of these two
                    // calls matters. The median is printed only in the ROS section.
                    ros_SD = GStat.calc_Standard_Deviation(total_DataCount, ros_Mean, theArray);
                    median = GStat.calc_Median(total_DataCount, theArray);

                    //test for eligibity
                    if (Test.can_Calc_K_Hat(total_DataCount, theArray))
                    {
                        // The ROS gamma fit mirrors the detected-value fit step for step. The ROS
                        // array, its mean and total_DataCount take the place of the detected
                        // values, rawMean and the detect count.
                        ros_k_Hat          = GAM.calc_K_Hat(total_DataCount, theArray);
                        ros_k_Star         = GAM.calc_K_Star(total_DataCount, ros_k_Hat);
                        ros_theta_Hat      = GAM.calc_Theta_Hat(ros_Mean, ros_k_Hat);
                        ros_theta_Star     = GAM.calc_Theta_Star(ros_Mean, ros_k_Star);
                        // nu values for the ROS fit scale with total_DataCount, so they are
                        // comparable to the detected-value nu values only after allowing for the
                        // different counts.
                        ros_nu_Hat         = GAM.calc_NU_Hat(total_DataCount, ros_k_Hat);
                        ros_nu_Star        = GAM.calc_NU_Star(total_DataCount, ros_k_Star);
                        // These are the same identities as in the detected fit: mean k·θ and SD
                        // θ·sqrt(k), both from the bias-corrected parameters.
                        ros_gam_Mean_MLE               = ros_k_Star * ros_theta_Star;
                        ros_gam_SD_MLE                 = Math.Sqrt(ros_gam_Mean_MLE * ros_theta_Star);

                        // Percentiles come from a gamma with shape ros_k_Star and scale
                        // ros_theta_Star, at 0.90, 0.95, 0.99 and the confidence coefficient. The
                        // output prints ros_Perc_cc only when the coefficient differs from those
                        // three fixed levels.
                        ros_Perc_90        = UBS.calc_Gamma_Percentile(ros_k_Star, ros_theta_Star, 0.90);
                        ros_Perc_95        = UBS.calc_Gamma_Percentile(ros_k_Star, ros_theta_Star, 0.95);
                        ros_Perc_99        = UBS.calc_Gamma_Percentile(ros_k_Star, ros_theta_Star, 0.99);
                        ros_Perc_cc        = UBS.calc_Gamma_Percentile(ros_k_Star, ros_theta_Star, shConfidenceCoefficient);
                        // This is the same chi-square percentile as the detected fit, with
                        // 2·ros_k_Star degrees of freedom.
                        ros_gam_chiPerc    = GAM.calc_P_Chi_Square(shConfidenceCoefficient, (2.0 * ros_k_Star));
                    }
                    else
                    {
                        // When the ROS array fails the k check, these values are reset to NaN.
                        // ros_gam_SD_MLE and the four percentiles are not assigned on this path,
                        // so they keep their NaN initial values.
                        ros_theta_Star = 
                        ros_theta_Hat = 
                        ros_nu_Hat = 
                        ros_nu_Star = 
                        ros_k_Star = 
                        ros_k_Hat = 
                        ros_gam_Mean_MLE = 
                        ros_gam_chiPerc = double.NaN; 
                    }

                    //approximate gamma prediction and tolerance limits
                    uplWH = GAM.calc_Wilson_Hilferty_Approximate_Gamma_Rightsided_UPL(total_DataCount, shConfidenceCoefficient, theArray);
                    // The WH and HW limits depend only on theArray, the count and the options.
                    // They are computed whenever canCalc is true, even when the ROS k estimate was
                    // rejected just above.
                    uplHW = GAM.calc_Hawkins_Wixley_Approximate_Gamma_Rightsided_UPL(total_DataCount, shConfidenceCoefficient, theArray);
                    
                    // The tolerance limits also take the coverage, so they depend on both the
                    // confidence coefficient and the coverage option.
                    utlWH = GAM.calc_Wilson_Hilferty_Approximate_Gamma_Rightsided_UTL(total_DataCount, shConfidenceCoefficient, shEstimatedPopulationCover, theArray);
                    utlHW = GAM.calc_Hawkins_Wixley_Approximate_Gamma_Rightsided_UTL(total_DataCount, shConfidenceCoefficient, shEstimatedPopulationCover, theArray);

                    // Next-k prediction limits for shHowManyObserations future values. They are
                    // computed for any k, but printed only when k is greater than 1.
                    uplWH_Obs = GAM.calc_Wilson_Hilferty_Approximate_Gamma_Rightsided_Next_K_Prediction_Limits(total_DataCount, shHowManyObserations, shConfidenceCoefficient, theArray);
                    uplHW_Obs = GAM.calc_Hawkins_Wixley_Approximate_Gamma_Rightsided_Next_K_Prediction_Limits(total_DataCount, shHowManyObserations, shConfidenceCoefficient, theArray);
                }
                else
                {
                    // Without ROS estimates, every ROS value remains NaN. The output prints a
                    // single N/A line in place of the ROS section, so none of these values is
                    // shown.
                    ros_SD =
                    ros_Mean =
                    median = double.NaN;


                    ros_gam_Mean_MLE =
                    ros_gam_chiPerc =
                    ros_nu_Star =
                    ros_nu_Hat =
                    ros_theta_Star =
                    ros_theta_Hat =
                    ros_k_Star =
                    ros_k_Hat = double.NaN; 
                }

         
                //calculate KM 
                km_Mean = KM.calc_Kaplan_Meier_Mean(total_DataCount, total_dataArray, total_detectArray);
                // KM estimates use the full arrays with detect flags. They run whenever the
                // summary branch is taken, independent of both gamma checks.
                km_SE = KM.calc_Kaplan_Meier_SEM(total_DataCount, total_dataArray, total_detectArray);
                km_SD = KM.calc_Kaplan_Meier_Standard_Deviation(total_DataCount, total_dataArray, total_detectArray);

                // The normal UTL on the KM mean and SD also returns its tolerance factor through
                // t_Obs. That out value is the one later printed as "Tolerance Factor K".
                km_UTL = UBS.calc_Normal_UTL(total_DataCount, km_Mean, km_SD, shEstimatedPopulationCover, shConfidenceCoefficient, out t_Obs);
                // The KM UPL and percentiles treat the KM mean and SD as normal parameters over
                // total_DataCount values.
                km_UPL = UBS.calc_Normal_UPL( total_DataCount, km_Mean, km_SD, shConfidenceCoefficient);
                // km_Perc_z is the percentile at the confidence coefficient. In the output it is
                // placed among the three fixed percentiles the same way as the ROS percentile.
                km_Perc_z = UBS.calc_Normal_Percentile(total_DataCount, km_Mean, km_SD, shConfidenceCoefficient);
                km_Perc_90   = UBS.calc_Normal_Percentile(total_DataCount, km_Mean, km_SD, 0.90);
                km_Perc_95   = UBS.calc_Normal_Percentile(total_DataCount, km_Mean, km_SD, 0.95);
                km_Perc_99   = UBS.calc_Normal_Percentile(total_DataCount, km_Mean, km_SD, 0.99);
                // The KM Chebyshev UPL takes the full arrays and detect flags directly, not
                // km_Mean and km_SD.
                km_Chebyshev_UPL = UBS.calc_KM_Chebyshev_UPL(total_DataCount, shConfidenceCoefficient, total_dataArray, total_detectArray);

            }
            else
            {
                // Fewer than three detects, or data rejected by Test.is_Log_Transformable, lead
                // here. No statistic has been computed, and the output phase prints only an
                // explanation.
                isAllZero = true;
            }


            //**************
            //BEGIN OUTPUT *
            //**************

            int[] widths  = { 6   };

            // PrintLine takes parallel arrays with one entry per column: text, width, font style,
            // colour and an alignment char ('l', 'r' or 'c'). Every call in this file passes them
            // with equal lengths. The single width 6 gives one full-width column, used here for a
            // blank line, the column name and another blank line.
            outputF.PrintLine(new string[] { "" }, 
                                widths,
                               new FontStyle[] { FontStyle.Bold },
                                   new Color[] { Color.Black },
                                   new char[] { 'l' });
            outputF.PrintLine(new string[] { columnName }, 
                                widths,
                               new FontStyle[] { FontStyle.Bold },
                                   new Color[] { Color.Black },
                                   new char[] { 'l' });
            outputF.PrintLine(new string[] { "" }, 
                                widths,
                               new FontStyle[] { FontStyle.Bold },
                                   new Color[] { Color.Black },
                                   new char[] { 'l' });

            // widths2 and colors2 are shared by the two-column label/value rows. Both are mutated
            // in the isAllZero branch and reassigned later, so each row uses whatever they hold at
            // that point.
            int[] widths2  = { 5, 1 };
            Color[] colors2 = { Color.Black, Color.Black };

            
            //no data for summary stats
            if (isAllZero)
            {
                // Validation runs first, with the column name and formatter. If it reports
                // failure, the method returns without the explanatory message. The same call is
                // made again on the normal path.
                if (validate.Failed_Data_With_NDs(total_DataCount, total_dataArray, total_detectArray, columnName, outputF))
                   return;
                 
                // Widens the label column from 5 to 7 for the explanatory message. The change
                // matters only within this branch: gamma_Shape_Test is false here, so nothing
                // after the if-else prints.
                widths2[ 0] = 7;

                    outputF.PrintLine(new string[] { "", "" },
                                      widths2,
                                      new FontStyle[] { FontStyle.Regular, FontStyle.Regular },
                                      colors2,
                                      new char[] { 'l', 'r' });

                    // Setting colors2[0] changes the shared array in place. The message label
                    // prints in red while the empty value column stays black.
                    colors2[0] = Color.Red;

                    // A detect count below 3 is the first half of the summary condition failing.
                    // Otherwise Test.is_Log_Transformable rejected the data, which the message
                    // reports as values <= 0.
                    if (total_numberOfDetects < 3)
                    {
                        // The message text ends in a carriage return and line feed, so the extra
                        // line break is part of the printed label.
                        outputF.PrintLine(new string[] { "Insufficient Detected observations - cannot derive gamma Statistics\r\n", "" },
                                          widths2,
                                          new FontStyle[] { FontStyle.Regular, FontStyle.Regular },
                                          colors2,
                                          new char[] { 'l', 'r' });
                    }
                    else
                    {
                        outputF.PrintLine(new string[] { "Dataset Contains Values <= 0 - Cannot Derive Gamma Statistics", "" },
                                          widths2,
                                          new FontStyle[] { FontStyle.Regular, FontStyle.Regular },
                                          colors2,
                                          new char[] { 'l', 'r' });
                    }
            }
            else
            {
            //print the descriptive statistics
            outputF.PrintLine(new string[] { "Raw Statistics" },
                             widths,
                            new FontStyle[] { FontStyle.Bold },
                                new Color[] { Color.Black },
                                new char[] { 'c' });

            // A fresh black pair replaces colors2 for the descriptive rows. The gamma, ROS and KM
            // rows below reuse this same array.
            colors2  = new Color[] { Color.Black, Color.Black };

            // Counts and statistics go through SForm.get_String with the precision flag. Full
            // precision therefore affects every value column except the percent row, which is
            // formatted separately.
            outputF.PrintLine(new string[] { "Total Number of Data",                  SForm.get_String(shIsFullPrecision, total_DataCount) }, 
                                                        widths2, 
                                        new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                       colors2, 
                                              new char[] { 'r', 'r' });

            // Non-detect and detect counts come from the ScoutFix arrays, so together they
            // describe total_DataCount values.
            outputF.PrintLine(new string[] { "Number of Non-Detect Data",              SForm.get_String(shIsFullPrecision, total_numberOfNonDetects) }, 
                                                        widths2,
                                         new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                       colors2, 
                                              new char[] { 'r', 'r' });

            outputF.PrintLine(new string[] { "Number of Detected Data",                SForm.get_String(shIsFullPrecision, total_numberOfDetects) }, 
                                                        widths2,
                                        new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                       colors2, 
                                              new char[] { 'r', 'r' });

            outputF.PrintLine(new string[] { "Minimum Detected",                       SForm.get_String(shIsFullPrecision, minD_Raw) }, 
                                                      widths2,
                                       new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                      colors2, 
                                             new char[] { 'r', 'r' });

            outputF.PrintLine(new string[] { "Maximum Detected",                      SForm.get_String(shIsFullPrecision, maxD_Raw) }, 
                                                      widths2,
                                       new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                      colors2, 
                                              new char[] { 'r', 'r' });

            // The percent is formatted with a fixed two decimals ("{0:F2}") regardless of the
            // precision flag, using the current culture's decimal separator. For example, 25.0
            // prints as "25.00%".
            outputF.PrintLine(new string[] { "Percent Non-Detects",                    String.Format("{0:F2}",percentOfNonDetects) + "%" }, 
                                                      widths2,
                                        new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                      colors2,
                                              new char[] { 'r', 'r' });

            outputF.PrintLine(new string[] { "Minimum Non-detect",                    SForm.get_String(shIsFullPrecision, minND_Raw) }, 
                                                      widths2,
                                        new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                      colors2,
                                              new char[] { 'r', 'r' });

            // The non-detect extremes are the last rows printed before the second validation.
            outputF.PrintLine(new string[] { "Maximum Non-detect",                    SForm.get_String(shIsFullPrecision, maxND_Raw) }, 
                                                      widths2,
                                        new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                      colors2, 
                                              new char[] { 'r', 'r' });

            // A second validation sits between the non-detect extremes and the mean/SD rows. If it
            // fails, the counts and ranges already printed stay in the output, and the method
            // returns before the mean, the SD and every later section.
            if (validate.Failed_Data_With_NDs(total_DataCount, total_dataArray, total_detectArray, columnName, outputF))
                return;
                 
            // Mean and SD are of the detected values only. They are the same rawMean and rawSD
            // that fed the detected gamma fit.
            outputF.PrintLine(new string[] { "Mean of Detected Data",                 SForm.get_String(shIsFullPrecision, rawMean) }, 
                                                      widths2,
                                        new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                      colors2, 
                                              new char[] { 'r', 'r' });

            outputF.PrintLine(new string[] { "SD of Detected Data",                   SForm.get_String(shIsFullPrecision, rawSD) }, 
                                                      widths2,
                                        new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                      colors2,
                                              new char[] { 'r', 'r' });
            }

            

            //print the TEST OF GAMMA DISTRIBUTION and decide if the data is gamma distributed
            if (gamma_Shape_Test)
            {
                // Everything from here to the end of the method is gated on gamma_Shape_Test. When
                // the detected values fail Test.can_Calc_K_Hat, the ROS and KM results computed
                // above are not printed either.
                outputF.PrintLine(new string[] { "" }, 
                                    widths,
                                new FontStyle[] { FontStyle.Bold },
                                    new Color[] { Color.Black },
                                    new char[] { 'c' });

               
                // validate.Data_With_NDs receives the full arrays and the formatter just before
                // the gamma heading. Its return value is not used here.
                validate.Data_With_NDs(total_DataCount, total_dataArray, total_detectArray, outputF);


                outputF.PrintLine(new string[] { "Gamma Distribution Test with Detected Values Only" },
                                    widths,
                                new FontStyle[] { FontStyle.Bold },
                                    new Color[] { Color.Black },
                                    new char[] { 'c' });


                // Rows print the detected-value fit in computation order: the k and theta
                // estimates, the nu values, the bias-corrected mean and SD, the chi-square
                // percentile, then each goodness-of-fit statistic followed by its critical value.
                outputF.PrintLine(new string[] { "k hat (MLE)",                                         SForm.get_String(shIsFullPrecision, k_Hat) }, 
                                                                    widths2,
                                                    new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                    colors2, 
                                                          new char[] { 'r', 'r' });

                outputF.PrintLine(new string[] { "k star (bias corrected MLE)",                         SForm.get_String(shIsFullPrecision, k_Star) }, 
                                                                    widths2,
                                                    new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                    colors2, 
                                                          new char[] { 'r', 'r' });

                outputF.PrintLine(new string[] { "Theta Hat (MLE)",                                     SForm.get_String(shIsFullPrecision, theta_Hat) }, 
                                                                    widths2,
                                                    new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                    colors2, 
                                                          new char[] { 'r', 'r' });

                outputF.PrintLine(new string[] { "Theta star (bias corrected MLE)",                     SForm.get_String(shIsFullPrecision, theta_Star) }, 
                                                                    widths2,
                                                    new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                    colors2, 
                                                          new char[] { 'r', 'r' });

                outputF.PrintLine(new string[] { "nu hat (MLE)",                                        SForm.get_String(shIsFullPrecision, nu_Hat) }, 
                                                                    widths2,
                                                    new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                    colors2, 
                                                          new char[] { 'r', 'r' });

                outputF.PrintLine(new string[] { "nu star (based upon bias corrected estimates)",       SForm.get_String(shIsFullPrecision, nu_Star) }, 
                                                                    widths2,
                                                    new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                    colors2, 
                                                          new char[] { 'r', 'r' });

                outputF.PrintLine(new string[] { "MLE Mean (based upon bias corrected estimates)",      SForm.get_String(shIsFullPrecision, gam_Mean_MLE) }, 
                                                                    widths2,
                                                    new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                    colors2, 
                                                          new char[] { 'r', 'r' });
                
                outputF.PrintLine(new string[] { "MLE Sd (based upon bias corrected estimates)",        SForm.get_String(shIsFullPrecision, gam_SD_MLE) }, 
                                                                    widths2,
                                                    new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                    colors2,
                                                          new char[] { 'r', 'r' });

                // The label is the confidence string followed by "% Percentile of Chisquare (2k)".
                // The value uses 2·k_Star degrees of freedom, as computed above.
                outputF.PrintLine(new string[] { shConfidenceCoefficient_String + "% Percentile of Chisquare (2k)",    SForm.get_String(shIsFullPrecision, gam_chiPerc) }, 
                                                                    widths2,
                                                    new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                    colors2,
                                                          new char[] { 'r', 'r' });

                outputF.PrintLine(new string[] { "A-D Test Statistic",                                  SForm.get_String(shIsFullPrecision, test_GOF_AD) }, 
                                                                    widths2,
                                                    new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                    colors2,
                                                          new char[] { 'r', 'r' });
                
                // The "5%" in these labels matches the fixed 0.95 passed to both critical value
                // calls.
                outputF.PrintLine(new string[] { "5% A-D Critical Value",                               SForm.get_String(shIsFullPrecision, critical_GOF_AD) }, 
                                                                    widths2,
                                                    new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                    colors2,
                                                          new char[] { 'r', 'r' });

                outputF.PrintLine(new string[] { "K-S Test Statistic",                                  SForm.get_String(shIsFullPrecision, test_GOF_KS) }, 
                                                                    widths2,
                                                    new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                    colors2,
                                                          new char[] { 'r', 'r' });
                
                outputF.PrintLine(new string[] { "5% K-S Critical Value",                               SForm.get_String(shIsFullPrecision, critical_GOF_KS) }, 
                                                                    widths2,
                                                    new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                    colors2,
                                                          new char[] { 'r', 'r' });

                //based upon data and AD & KS values, print indication
                if ( (test_GOF_AD < critical_GOF_AD) && (test_GOF_KS < critical_GOF_KS))
                {
                    // If both statistics are below their critical values, the gamma verdict prints
                    // in blue. If exactly one is below, the approximate-gamma verdict prints. If
                    // neither is, the red rejection prints. A NaN on either side makes that
                    // comparison false, so it counts as a failed test.
                    outputF.PrintLine(new string[] { "Data appear Gamma Distributed at 5% Significance Level" }, 
                                                                    widths,
                                                    new FontStyle[] { FontStyle.Bold }, 
                                                                    new Color[] { Color.Blue }, 
                                                          new char[] { 'c' });
                }    
                else if ( (test_GOF_AD < critical_GOF_AD) || (test_GOF_KS < critical_GOF_KS))
                {
                    outputF.PrintLine(new string[] { "Data follow Appr. Gamma Distribution at 5% Significance Level" }, 
                                                                    widths,
                                                    new FontStyle[] { FontStyle.Bold }, 
                                                                    new Color[] { Color.Blue }, 
                                                          new char[] { 'c' });
                }
                else
                {
                    outputF.PrintLine(new string[] { "Data not Gamma Distributed at 5% Significance Level" }, 
                                                                    widths,
                                                    new FontStyle[] { FontStyle.Bold }, 
                                                                    new Color[] { Color.Red }, 
                                                          new char[] { 'c' });
                }


                //Print the Background summary stats
                outputF.PrintLine(new string[] { "" }, 
                                                                     widths,
                                                     new FontStyle[] { FontStyle.Bold },
                                                         new Color[] { Color.Black },
                                                         new char[] { 'c' });

                // A brown heading opens the background section. The ROS block, or its N/A line,
                // and then the KM block follow.
                outputF.PrintLine(new string[] { "Background Statistics Assuming Gamma Distribution" }, 
                                                                     widths,
                                                     new FontStyle[] { FontStyle.Bold },
                                                         new Color[] { Color.Brown },
                                                         new char[] { 'c' });

                // Restores the two-column widths to 5 and 1. Only the isAllZero branch changes
                // widths2, and that branch never reaches this point, so the ROS and KM rows keep
                // the standard layout.
                widths2 = new int[] { 5, 1 };


                // With canCalc, the full ROS block prints. Otherwise one "Gamma Regression
                // Estimation" N/A row stands in for it, and the KM section follows either way.
                if (canCalc)
                {
                    outputF.PrintLine(new string[] { "Gamma ROS Statistics with Extrapolated Data" }, 
                                                                     widths,
                                                     new FontStyle[] { FontStyle.Bold},
                                                         new Color[] { Color.Brown},
                                                         new char[] { 'c' });

                    // ROS rows follow the detected-value layout, but show the values fitted to
                    // theArray. If the ROS k check failed, the parameter rows show the NaN values
                    // left in place.
                    outputF.PrintLine(new string[] { "Mean",                                               SForm.get_String(shIsFullPrecision, ros_Mean) }, 
                                                                    widths2,
                                                    new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                    colors2, 
                                                          new char[] { 'r', 'r' });

                    outputF.PrintLine(new string[] { "Median",                                              SForm.get_String(shIsFullPrecision, median) }, 
                                                                    widths2,
                                                    new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                    colors2, 
                                                          new char[] { 'r', 'r' });

                    outputF.PrintLine(new string[] { "SD",                                                  SForm.get_String(shIsFullPrecision, ros_SD) }, 
                                                                    widths2,
                                                    new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                    colors2, 
                                                          new char[] { 'r', 'r' });

                             
                    outputF.PrintLine(new string[] { "k hat (MLE)",                                         SForm.get_String(shIsFullPrecision, ros_k_Hat) }, 
                                                                    widths2,
                                                    new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                    colors2, 
                                                          new char[] { 'r', 'r' });

                    outputF.PrintLine(new string[] { "k star (bias corrected MLE)",                         SForm.get_String(shIsFullPrecision, ros_k_Star) }, 
                                                                    widths2,
                                                    new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                    colors2, 
                                                          new char[] { 'r', 'r' });

                    outputF.PrintLine(new string[] { "Theta Hat (MLE)",                                     SForm.get_String(shIsFullPrecision, ros_theta_Hat) }, 
                                                                    widths2,
                                                    new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                    colors2, 
                                                          new char[] { 'r', 'r' });

                    outputF.PrintLine(new string[] { "Theta star (bias corrected MLE)",                     SForm.get_String(shIsFullPrecision, ros_theta_Star) }, 
                                                                    widths2,
                                                    new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                    colors2, 
                                                          new char[] { 'r', 'r' });

                    outputF.PrintLine(new string[] { "nu hat (MLE)",                                        SForm.get_String(shIsFullPrecision, ros_nu_Hat) }, 
                                                                    widths2,
                                                    new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                    colors2, 
                                                          new char[] { 'r', 'r' });
                    // nu star for the ROS fit is based on total_DataCount and ros_k_Star.
                    outputF.PrintLine(new string[] { "nu star (based upon bias corrected estimates)",       SForm.get_String(shIsFullPrecision, ros_nu_Star) }, 
                                                                    widths2,
                                                    new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                    colors2, 
                                                          new char[] { 'r', 'r' });
                    
                    outputF.PrintLine(new string[] { "MLE Mean (based upon bias corrected estimates)",      SForm.get_String(shIsFullPrecision, ros_gam_Mean_MLE) }, 
                                                                    widths2,
                                                    new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                    colors2, 
                                                          new char[] { 'r', 'r' });
                    
                    outputF.PrintLine(new string[] { "MLE Sd (based upon bias corrected estimates)",        SForm.get_String(shIsFullPrecision, ros_gam_SD_MLE) }, 
                                                                    widths2,
                                                    new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                    colors2, 
                                                          new char[] { 'r', 'r' });
                    
                    outputF.PrintLine(new string[] { shConfidenceCoefficient_String + "% Percentile of Chisquare (2k)",     SForm.get_String(shIsFullPrecision, ros_gam_chiPerc) }, 
                                                                    widths2,
                                                    new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                    colors2, 
                                                          new char[] { 'r', 'r' });
                    
                    // The confidence-coefficient percentile is slotted into the 90/95/99 ladder by
                    // value. Below 0.90 it precedes the 90% row; between 0.90 and 0.95 it sits
                    // between 90% and 95%, and so on. For example, 0.975 prints after 95% and
                    // before 99%. The bounds are strict, so a coefficient of exactly 0.90, 0.95 or
                    // 0.99 adds no row, since the fixed row already shows that percentile.
                    if (shConfidenceCoefficient < 0.90)
                    {
                        outputF.PrintLine(new string[] { shConfidenceCoefficient_String + "% Percentile",              SForm.get_String(shIsFullPrecision, ros_Perc_cc) }, 
                                                                        widths2,
                                                        new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                        colors2, 
                                                              new char[] { 'r', 'r' });
                    }
                    
                    outputF.PrintLine(new string[] { "90% Percentile",                                      SForm.get_String(shIsFullPrecision, ros_Perc_90) }, 
                                                                    widths2,
                                                    new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                    colors2, 
                                                          new char[] { 'r', 'r' });
                   
                    // Strictly between 0.90 and 0.95, so this row follows the 90% row.
                    if ((shConfidenceCoefficient > 0.90) && (shConfidenceCoefficient < 0.95))
                    {
                        outputF.PrintLine(new string[] { shConfidenceCoefficient_String + "% Percentile",              SForm.get_String(shIsFullPrecision, ros_Perc_cc) }, 
                                                                        widths2,
                                                        new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                        colors2, 
                                                              new char[] { 'r', 'r' });
                    }
                    
                    outputF.PrintLine(new string[] { "95% Percentile",                                      SForm.get_String(shIsFullPrecision, ros_Perc_95) }, 
                                                                    widths2,
                                                    new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                    colors2, 
                                                          new char[] { 'r', 'r' });
                   
                    // Strictly between 0.95 and 0.99, so this row follows the 95% row.
                    if ((shConfidenceCoefficient > 0.95) && (shConfidenceCoefficient < 0.99))
                    {
                        outputF.PrintLine(new string[] { shConfidenceCoefficient_String + "% Percentile",              SForm.get_String(shIsFullPrecision, ros_Perc_cc) }, 
                                                                        widths2,
                                                        new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                        colors2, 
                                                              new char[] { 'r', 'r' });
                    }
                    
                    outputF.PrintLine(new string[] { "99% Percentile",                                      SForm.get_String(shIsFullPrecision, ros_Perc_99) }, 
                                                                    widths2,
                                                    new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                    colors2, 
                                                          new char[] { 'r', 'r' });

                    // Above 0.99, the extra row comes last, after the 99% row.
                    if (shConfidenceCoefficient > 0.99)
                    {
                        outputF.PrintLine(new string[] { shConfidenceCoefficient_String + "% Percentile",          SForm.get_String(shIsFullPrecision, ros_Perc_cc) }, 
                                                                        widths2,
                                                        new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                        colors2, 
                                                              new char[] { 'r', 'r' });
                    }

                    // A blank brown line separates the percentiles from the prediction limits.
                    outputF.PrintLine(new string[] { "" }, 
                                                                     widths,
                                                     new FontStyle[] { FontStyle.Bold },
                                                         new Color[] { Color.Brown },
                                                         new char[] { 'c' });

                    // The WH and HW UPL rows print whenever canCalc is true, even if ros_k_Hat
                    // could not be computed, because those limits were derived from theArray
                    // directly.
                    outputF.PrintLine(new string[] { shConfidenceCoefficient_String + "% Wilson Hilferty (WH) Approx. Gamma UPL",    SForm.get_String(shIsFullPrecision, uplWH) }, 
                                                                    widths2,
                                                    new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                    colors2, 
                                                          new char[] { 'r', 'r' });
                    
                    outputF.PrintLine(new string[] { shConfidenceCoefficient_String + "% Hawkins Wixley (HW) Approx. Gamma UPL",    SForm.get_String(shIsFullPrecision, uplHW) }, 
                                                                    widths2,
                                                    new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                    colors2, 
                                                          new char[] { 'r', 'r' });

                    // The next-k rows appear only when k is greater than 1. The label embeds k:
                    // for example, k = 3 gives "...UPL for Next 3 Observations".
                    if (shHowManyObserations > 1)
                    {
                        outputF.PrintLine(new string[] { shConfidenceCoefficient_String + "% Wilson Hilferty (WH) UPL for Next " + shHowManyObserations.ToString() + " Observations",SForm.get_String(shIsFullPrecision, uplWH_Obs) }, 
                                                                        widths2,
                                                        new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                        colors2, 
                                                              new char[] { 'r', 'r' });

                        outputF.PrintLine(new string[] { shConfidenceCoefficient_String + "% Hawkins Wixley (HW) UPL for Next " + shHowManyObserations.ToString() + " Observations",SForm.get_String(shIsFullPrecision, uplHW_Obs) }, 
                                                                        widths2,
                                                        new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                        colors2, 
                                                              new char[] { 'r', 'r' });
                    }

                    outputF.PrintLine(new string[] { "" }, 
                                                                     widths,
                                                     new FontStyle[] { FontStyle.Bold },
                                                         new Color[] { Color.Brown },
                                                         new char[] { 'c' });

                    // t_Obs is the out value from UBS.calc_Normal_UTL in the KM step. It is
                    // printed here, inside the ROS block, so it appears only when canCalc is true.
                    outputF.PrintLine(new string[] { "Tolerance Factor K",                                                              SForm.get_String(shIsFullPrecision, t_Obs) }, 
                                                                   widths2,
                                                   new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                   colors2, 
                                                         new char[] { 'r', 'r' });

                    // UTL labels combine both preformatted strings: the confidence string, then
                    // the coverage string from SForm.get_Coverage_String, each followed by "%".
                    outputF.PrintLine(new string[] { shConfidenceCoefficient_String + "% Wilson Hilferty (WH) Approx. Gamma UTL with " + shEstimatedPopulationCoverString + "% Coverage" , SForm.get_String(shIsFullPrecision, utlWH) }, 
                                                        widths2,
                                        new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                        colors2, 
                                              new char[] { 'r', 'r' });

                    outputF.PrintLine(new string[] { shConfidenceCoefficient_String + "% Hawkins Wixley (HW) Approx. Gamma UTL with " + shEstimatedPopulationCoverString + "% Coverage" , SForm.get_String(shIsFullPrecision, utlHW) }, 
                                                         widths2,
                                         new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                         colors2, 
                                               new char[] { 'r', 'r' });

                }
                else
                {
                    // Stands in for the whole ROS block, including the WH/HW limits and the
                    // tolerance factor row, when canCalc is false.
                    outputF.PrintLine(new string[] { "Gamma Regression Estimation",         "N/A" }, 
                                         widths2,
                        new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                          colors2, 
                                new char[] { 'r', 'r' });

                }

                // A blank two-column row separates the ROS output, or its N/A line, from the KM
                // heading.
                outputF.PrintLine(new string[] { "", "" }, 
                                         widths2,
                        new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                          colors2, 
                                new char[] { 'r', 'r' });

                outputF.PrintLine(new string[] { "Kaplan Meier (KM) Method" }, 
                                                                     widths,
                                                     new FontStyle[] { FontStyle.Bold, },
                                                         new Color[] { Color.Brown },
                                                         new char[] { 'c' });


                // KM rows print whenever the gamma section does, regardless of canCalc, using the
                // values computed in the summary branch.
                outputF.PrintLine(new string[] { "Mean",                                                SForm.get_String(shIsFullPrecision, km_Mean) }, 
                                                        widths2,
                                        new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                        colors2, 
                                              new char[] { 'r', 'r' });
                
                outputF.PrintLine(new string[] { "SD",                                                  SForm.get_String(shIsFullPrecision, km_SD) }, 
                                                        widths2,
                                        new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                        colors2, 
                                              new char[] { 'r', 'r' });
                
                // The SE of the mean comes from KM.calc_Kaplan_Meier_SEM on the full arrays. It is
                // not derived from the SD printed above.
                outputF.PrintLine(new string[] { "SE of Mean",                                          SForm.get_String(shIsFullPrecision, km_SE) }, 
                                                        widths2,
                                        new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                        colors2, 
                                              new char[] { 'r', 'r' });

                // This label is the confidence string, "% UTL", the coverage string and "%
                // Coverage" joined directly. The value is the normal UTL on the KM mean and SD.
                outputF.PrintLine(new string[] { shConfidenceCoefficient_String + "% UTL" + shEstimatedPopulationCoverString + "% Coverage",    SForm.get_String(shIsFullPrecision, km_UTL) }, 
                                                        widths2,
                                        new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                        colors2, 
                                              new char[] { 'r', 'r' });
                
                // The KM Chebyshev UPL row prints the limit computed from the full arrays and
                // detect flags.
                outputF.PrintLine(new string[] { shConfidenceCoefficient_String + "% KM Chebyshev UPL",                                                 SForm.get_String(shIsFullPrecision, km_Chebyshev_UPL) }, 
                                                        widths2,
                                        new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                        colors2, 
                                              new char[] { 'r', 'r' });

                // The "(t)" UPL is the normal UPL built from km_Mean and km_SD, as opposed to the
                // Chebyshev value above.
                outputF.PrintLine(new string[] { shConfidenceCoefficient_String + "% KM UPL (t)",       SForm.get_String(shIsFullPrecision, km_UPL) }, 
                                                        widths2,
                                        new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                        colors2, 
                                              new char[] { 'r', 'r' });

                // The same ladder placement as the ROS percentiles, here for km_Perc_z among the
                // fixed 90, 95 and 99 percent normal percentiles. Strict bounds again suppress a
                // duplicate row at exactly 0.90, 0.95 or 0.99.
                if (shConfidenceCoefficient < 0.90)
                {
                    outputF.PrintLine(new string[] { shConfidenceCoefficient_String + "% Percentile (z)",SForm.get_String(shIsFullPrecision, km_Perc_z) }, widths2,
                                                    new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                    colors2, 
                                                          new char[] { 'r', 'r' });
                }

                outputF.PrintLine(new string[] { "90% Percentile",                                  SForm.get_String(shIsFullPrecision, km_Perc_90) }, 
                                                        widths2,
                                        new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                        colors2, 
                                              new char[] { 'r', 'r' });
                
                if ((shConfidenceCoefficient > 0.90) && (shConfidenceCoefficient < 0.95))
                {
                    outputF.PrintLine(new string[] { shConfidenceCoefficient_String + "% Percentile (z)",SForm.get_String(shIsFullPrecision, km_Perc_z) }, widths2,
                                                    new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                    colors2, 
                                                          new char[] { 'r', 'r' });
                }

                outputF.PrintLine(new string[] { "95% Percentile (z)",                              SForm.get_String(shIsFullPrecision, km_Perc_95) }, 
                                                        widths2,
                                        new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                        colors2, 
                                              new char[] { 'r', 'r' });

                if ((shConfidenceCoefficient > 0.95) && (shConfidenceCoefficient < 0.99))
                {
                    outputF.PrintLine(new string[] { shConfidenceCoefficient_String + "% Percentile (z)",SForm.get_String(shIsFullPrecision, km_Perc_z) }, widths2,
                                                    new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                    colors2, 
                                                          new char[] { 'r', 'r' });
                }

                outputF.PrintLine(new string[] { "99% Percentile (z)",                              SForm.get_String(shIsFullPrecision, km_Perc_99) }, 
                                                        widths2,
                                        new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                        colors2, 
                                              new char[] { 'r', 'r' });

                if (shConfidenceCoefficient > 0.99)
                {
                    outputF.PrintLine(new string[] { shConfidenceCoefficient_String + "% Percentile (z)",SForm.get_String(shIsFullPrecision, km_Perc_z) }, widths2,
                                                    new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, 
                                                                    colors2, 
                                                          new char[] { 'r', 'r' });
                }



                outputF.PrintLine(new string[] { "" }, 
                                                                     widths,
                                                     new FontStyle[] { FontStyle.Bold },
                                                         new Color[] { Color.Brown },
                                                         new char[] { 'c' });

                // Closes the gamma section with a brown sub-heading of width 6. It is the last
                // output of the method.
                outputF.PrintSubHeading("", 6, Color.Brown);
            }
        }


        /// <summary>
        /// Prints the option summary for the lognormal non-detect background report: a title, the
        /// source file name and each option read from varValTable under the lognormal keys. It
        /// computes no statistics and changes nothing in the table.
        /// </summary>
        public void menuBS_WND_Lognormal_Header(String fileName, IOutputFormatter outputF, VarValTable varValTable)
        {
            // Two columns: a right-aligned label of width 3 and a left-aligned value of width 9.
            // Every row shares these widths and alignments, switching only fonts and colours.
            int[] widths2 = { 3, 9 };

            FontStyle[] fonts = { FontStyle.Bold, FontStyle.Bold };
            FontStyle[] fonts2 = { FontStyle.Regular, FontStyle.Regular };

            Color[] color = { Color.Brown, Color.Brown };
            Color[] color2 = { Color.Black, Color.Black };

            char[] alignment = { 'r', 'l' };

            // The title sits in the value column with an empty label, in bold brown. The "User
            // Selected Options" row below reuses the bold fonts with black colours.
            outputF.PrintLine(new string[] { "", "Lognormal Background Statistics for Data Sets with Non-Detects" }, 
                                        widths2, fonts, color, alignment);
            outputF.PrintLine(new string[] { "User Selected Options", "" }, widths2, fonts, color2, alignment);
            outputF.PrintLine(new string[] { "From File   ", fileName }, widths2, fonts2, color2, alignment);
            // Full precision prints as ON or OFF. The (bool) unboxing throws if the table holds
            // another type under that key.
            outputF.PrintLine(new string[] { "Full Precision   ", (bool)varValTable[VAR.b_FULL_PRECISION] ? "ON" : "OFF"}, widths2, fonts2, color2, alignment);

            double confidenceCoefficient = (double)varValTable[VAR.d_BS_WND_LOG_CC];

            // The confidence string gets a trailing "%", and TrimStart then removes any leading
            // spaces SForm produced. This keeps the value flush with the left-aligned column.
            String cc_Value = SForm.get_Confidence_Coefficient_String(confidenceCoefficient) + "%";
            
            char[] trimSpace = {' '};
            outputF.PrintLine(new string[] { "Confidence Coefficient   ", cc_Value.TrimStart(trimSpace) }, widths2, fonts2, color2, alignment);
            
            double estCoverage = (double)varValTable[VAR.d_BS_WND_LOG_COVERAGE];

            // Coverage goes through the same SForm method as the confidence coefficient and is
            // trimmed the same way, so both rows share one format.
            String coverage_Value = SForm.get_Confidence_Coefficient_String(estCoverage) + "%";
            outputF.PrintLine(new string[] { "Coverage   ", coverage_Value.TrimStart(trimSpace) }, widths2, fonts2, color2, alignment);

            int how_many_observations_visitors_could_make = (int)varValTable[VAR.i_BS_WND_LOG_K];
            // The k value and the bootstrap count are printed with ToString as stored, so they
            // take no precision or percent formatting.
            outputF.PrintLine(new string[] { "Different or Future K Values   ", how_many_observations_visitors_could_make.ToString() }, widths2, fonts2, color2, alignment);

            int bootstrapOperations = (int)varValTable[VAR.i_BS_WND_LOG_NBOOT];
            outputF.PrintLine(new string[] { "Number of Bootstrap Operations   ", bootstrapOperations.ToString() }, widths2, fonts2, color2, alignment);

            // A brown heading of width 12 ends the header block, matching the sum of the two
            // column widths (3 + 9).
            outputF.PrintHeading("", 12, Color.Brown);
        }
    }
}
