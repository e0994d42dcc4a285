/*
 * Builds a lognormal-focused UCL report for one data column and writes it to an IOutputFormatter.
 * It first computes raw-data statistics, normal and gamma test results and nonparametric UCLs.
 * When the data pass the log-transformable test, it also computes log-scale summaries, a
 * goodness-of-fit statistic, ML and MVU estimates, and H and Chebyshev (MVUE) UCLs. It then prints
 * these as tables, followed by a closing section chosen by the first distribution test that
 * passes. Blue highlighting and the final recommendation depend on a table code from
 * calc_Recommendation_Code_Lognormal_Distribution, and both apply only when ConfCoef is exactly
 * 0.95.
 */
using System;
using ScoutLib;
using System.Drawing;

namespace CyriRel {
    public partial class StatsLibOutputFormatter {
        /// <summary>
        /// Writes the whole section for one column. fp_Flag goes to every SForm.get_String call
        /// that formats a number, and nboot is the resample count for the three bootstrap UCLs. The
        /// method can stop early when validate.Failed_No_NDs returns true, and then the closing
        /// subheading is not printed.
        /// </summary>
        private void UCL_FULL_Lognormal_Body(double[] dataArray,
             string columnName,
             bool fp_Flag,
             int nboot,
             double ConfCoef,
             IOutputFormatter outputF) {
            // Prefix for every label computed at the caller's level. Rows for the fixed levels use
            // the literal text "95%", "97.5%" and "99%" instead.
            String ConfCoefStr;
            // Set only when Hall's bootstrap is the recommended UCL, so that its extra red caution
            // is printed after the recommendation.
            bool recommended_Hall_Boostrap_Flag = false;
            // Set by any recommended UCL that is greater than the raw maximum. All recommendation
            // cases share this flag, so one exceedance is enough to print the warning. A NaN UCL
            // never sets it, because every comparison with NaN is false.
            bool ucl_Greater_Exist = false;
            bool non_Default_ConfCoef_Flag = false;

            // The comparison is exact. For example, ConfCoef = 0.90 sets the flag: no row is
            // highlighted blue, and the recommendation is replaced by a red note saying
            // recommendations exist only for 95%.
            if (ConfCoef != 0.95) {
                non_Default_ConfCoef_Flag = true;
            }
            // ConfCoefStr is the only one of these strings that the labels below use.
            ConfCoefStr = SForm.get_Confidence_Coefficient_String(ConfCoef);
            String ConfCoefStr_95 =
                SForm.get_Confidence_Coefficient_String(0.95);
            String ConfCoefStr_975 =
                SForm.get_Confidence_Coefficient_String(0.975);
            String ConfCoefStr_99 =
                SForm.get_Confidence_Coefficient_String(0.99);

            // scout raw stats
            int n_All = PStat.calc_Number_Observations(dataArray);
            int none_detects = PStat.get_No_Observation_Count(n_All, dataArray);
            double[] dataArray_Fixed = PStat.get_Scout_Fix_Data_Array(n_All,
                                                                      dataArray);
            int n = PStat.calc_Number_Observations(dataArray_Fixed);
            // Raw-scale mean, variance and maximum feed the Student's-t, Chebyshev (Mean, Sd) and
            // adjusted UCLs. The maximum is the threshold for the "exceeds the maximum
            // observation" warning.
            double mean = GStat.calc_Mean(n, dataArray_Fixed);
            double geometric_Mean = GStat.calc_Geometric_Mean(n,
                                                          dataArray_Fixed);
            double variance = GStat.calc_Variance(n,
                                                  mean,
                                                  dataArray_Fixed);
            double maximum = GStat.calc_Maximum(n,
                                                dataArray_Fixed);
            double stdv = GStat.calc_Standard_Deviation(variance);
            // Printed later as the raw-data coefficient of variation, even though it sits among
            // the log-data rows.
            double coefVariation = GStat.calc_Coefficient_of_Variation(mean,
                                                                    stdv);
            // When this flag is set, skewness stays NaN. The report then prints "N/A" for it, and
            // the negative-skew note at the end is skipped, because NaN < 0 is false.
            bool skewness_NA_Flag = Test.get_Skewness_NA_Flag(n,
                                                              stdv);
            double skewness;
            if (skewness_NA_Flag)
                skewness = double.NaN;
            else
                skewness = GStat.calc_Skewness(n,
                                               mean,
                                               stdv,
                                               dataArray_Fixed);
            // Student's-t UCL at the caller's level on raw data. It is printed in the
            // normal-assumption block and reused as a 95% recommendation, which is only reached
            // when ConfCoef is 0.95.
            double ucl_Student_T = UCL.calc_Student_T_UCL(n,
                                                          ConfCoef, 
                                                          mean, variance);

            // tests for normal, gamma for raw data
            bool normal_Tested = Test.is_Normal_Distribution(
                    n, dataArray_Fixed);
            bool gammaTested = Test.is_Gamma_Distribution(n, dataArray_Fixed);
            bool gamma_Approx_Tested =
                Test.is_Approximate_Gamma_Distribution(n, dataArray_Fixed);

            // log-stats
            double minimum_Log = double.NaN;
            double maximum_Log = double.NaN;
            double mean_Log = double.NaN;
            double variance_Log = double.NaN;
            double stdv_Log = double.NaN;
            double MLE_Mean_Log = double.NaN;
            double MLE_Stdv_Log = double.NaN;
            double MLE_CV_Log = double.NaN;
            double MLE_Skewness_Log = double.NaN;
            double MLE_Median_Log = double.NaN;
            double MLE_80Quantile_Log = double.NaN;
            double MLE_90Quantile_Log = double.NaN;
            double MLE_95Quantile_Log = double.NaN;
            double MLE_99Quantile_Log = double.NaN;
            double GOFTestStat_Log = double.NaN;
            double GOFTestCritical_Log = double.NaN;
            double MVUE_Median_Log = double.NaN;
            double MVUE_Stdv_Log = double.NaN;
            double MVUE_Mean_Log = double.NaN;
            double MVUE_SE_Log = double.NaN;
            double H_UCL = double.NaN;
            double ucl_MVUE_ChebMeanSd_95 = double.NaN;
            double ucl_MVUE_ChebMeanSd_95_Lower_Conf_Coef = double.NaN;
            double ucl_MVUE_ChebMeanSd_95_Higher_Conf_Coef = double.NaN;
            double ucl_MVUE_ChebMeanSd_95_Additional_Conf_Coef = double.NaN;
            bool H_UCL_Able_To_Calc = false;
            // Left unassigned here, so both branches below set it. C# definite-assignment rules
            // require a value before the later read.
            int nCtr_Log;
            int nonDistinct2_Count = 0;

            // The same log-transformable test guards the table code and the printed log section
            // further down, so the three decisions always agree. When it fails, the report prints
            // a message saying the data contain values <= 0.
            if (Test.is_Log_Transformable(n, dataArray_Fixed)) {
                double[] dataArray_Log =
                    Transform.get_Log_Transformed_Array(n, dataArray_Fixed);
                // scout log-stats

                nCtr_Log = PStat.calc_Number_Observations(dataArray_Log);
                // Distinct values are counted on the log-transformed data. It is printed as
                // "Number of Distinct Observations".
                nonDistinct2_Count =
                    Calc.Distinct_Count(n, dataArray_Log);
                minimum_Log = GStat.calc_Minimum(n,
                                             dataArray_Log);
                maximum_Log = GStat.calc_Maximum(n,
                                             dataArray_Log);
                mean_Log = GStat.calc_Mean(n,
                                        dataArray_Log);
                variance_Log = GStat.calc_Variance(n,
                                                dataArray_Log);
                stdv_Log = GStat.calc_Standard_Deviation(variance_Log);

                // Sample size selects the normality test on the log data. For example, n = 30 uses
                // Shapiro-Wilk and n = 51 uses Lilliefors, each with its critical value at 0.95.
                // The printing code repeats the same n <= 50 split so the labels match the values.
                if (n <= 50) {
                    GOFTestStat_Log =
                        GOF.calc_Shapiro_Wilk_Test(n, dataArray_Log);
                    GOFTestCritical_Log =
                        GOF.calc_Shapiro_Wilk_Critical(n, 0.95);
                } else {
                    GOFTestStat_Log =
                        GOF.calc_Lilliefors_Test(n, dataArray_Log);
                    GOFTestCritical_Log =
                        GOF.calc_Lilliefors_Critical(n, 0.95);
                }
                // ML estimates are computed only from the log mean and variance (the quantiles use
                // the log SD), not from the data array. They are printed as the lognormal mean,
                // SD, CV, skewness, median and quantiles.
                MLE_Mean_Log = MLE.calc_MLE_Mean(mean_Log, variance_Log);
                MLE_Stdv_Log = MLE.calc_MLE_Stdv(mean_Log, variance_Log);
                MLE_CV_Log = MLE.calc_MLE_CV(variance_Log);
                MLE_Skewness_Log = MLE.calc_MLE_Skewness(variance_Log);
                MLE_Median_Log = MLE.calc_MLE_Median(mean_Log);
                MLE_80Quantile_Log = MLE.calc_MLE_Quantile(80.0,
                                                           mean_Log,
                                                           stdv_Log);
                MLE_90Quantile_Log = MLE.calc_MLE_Quantile(90.0,
                                                           mean_Log,
                                                           stdv_Log);
                MLE_95Quantile_Log = MLE.calc_MLE_Quantile(95.0,
                                                           mean_Log,
                                                           stdv_Log);
                MLE_99Quantile_Log = MLE.calc_MLE_Quantile(99.0,
                                                           mean_Log,
                                                           stdv_Log);	

                // MVU estimates also take only n and the log mean and variance. MVUE_Mean_Log and
                // MVUE_SE_Log are the inputs to every Chebyshev (MVUE) UCL below.
                MVUE_Median_Log = MVUE.calc_MVUE_Median(n,
                                                        mean_Log, variance_Log);
                MVUE_Stdv_Log = MVUE.calc_MVUE_Stdv(n,
                                                    mean_Log, variance_Log);
                MVUE_Mean_Log =MVUE.calc_MVUE_Mean(n,
                                                   mean_Log, variance_Log);
                MVUE_SE_Log = MVUE.calc_MVUE_SE_of_Mean(n,
                                                        mean_Log, variance_Log);

                // The assignment inside the condition keeps the test result. The H-UCL row uses it
                // later to print "N/A" instead of the NaN left here when the test refuses the
                // combination of n, ConfCoef and the log SD.
                if (H_UCL_Able_To_Calc =
                    Test.can_Calc_H_UCL_For_Scout(n,
                                                  ConfCoef,
                                                  stdv_Log))
                    H_UCL = UCL.calc_H_UCL(n,
                                              ConfCoef,
                                              mean_Log,
                                              stdv_Log);
                else
                    H_UCL = double.NaN;
                // Despite its name, ucl_MVUE_ChebMeanSd_95 holds the UCL at the caller's ConfCoef.
                // The _Lower_, _Higher_ and _Additional_ variants hold the 0.95, 0.975 and 0.99
                // values, which fill the fixed 95%, 97.5% and 99% rows and the recommendations.
                ucl_MVUE_ChebMeanSd_95 =
                    UCL.calc_MVUE_Chebyshev_UCL(ConfCoef, MVUE_Mean_Log, MVUE_SE_Log);
                ucl_MVUE_ChebMeanSd_95_Lower_Conf_Coef =
                    UCL.calc_MVUE_Chebyshev_UCL(0.95, MVUE_Mean_Log, MVUE_SE_Log);
                ucl_MVUE_ChebMeanSd_95_Higher_Conf_Coef =
                    UCL.calc_MVUE_Chebyshev_UCL(0.975, MVUE_Mean_Log, MVUE_SE_Log);
                ucl_MVUE_ChebMeanSd_95_Additional_Conf_Coef =
                    UCL.calc_MVUE_Chebyshev_UCL(0.99, MVUE_Mean_Log, MVUE_SE_Log);
            } else { //no valid data
                // For data that cannot be log transformed, the counts become zero and every log
                // statistic and log-based UCL is NaN. None of them are printed on this path.
                nCtr_Log = nonDistinct2_Count = 0;
                H_UCL_Able_To_Calc = true;
                H_UCL = ucl_MVUE_ChebMeanSd_95 =
ucl_MVUE_ChebMeanSd_95_Additional_Conf_Coef =
ucl_MVUE_ChebMeanSd_95_Higher_Conf_Coef =
ucl_MVUE_ChebMeanSd_95_Lower_Conf_Coef =
MVUE_SE_Log = MVUE_Mean_Log = MVUE_Stdv_Log = MVUE_Median_Log =
MLE_99Quantile_Log = MLE_95Quantile_Log = MLE_90Quantile_Log =
MLE_80Quantile_Log = MLE_Median_Log = MLE_Skewness_Log = MLE_CV_Log =
MLE_Stdv_Log = MLE_Mean_Log= GOFTestCritical_Log = GOFTestStat_Log =
    stdv_Log = variance_Log = mean_Log = maximum_Log = minimum_Log  =double.NaN;
            }

            // The table code stays NONE unless four conditions all hold: the data can be log
            // transformed, the raw data fail all three normal and gamma tests, and the log data
            // pass the lognormal test. Only then does
            // calc_Recommendation_Code_Lognormal_Distribution choose which UCL to highlight and
            // recommend.
            UCL_Table lognormal_Table_Number = UCL_Table.NONE;
            if (Test.is_Log_Transformable(n, dataArray_Fixed) &&
                 (normal_Tested == false) && (gammaTested == false) &&
                 (gamma_Approx_Tested == false) &&
                 (Test.is_Lognormal_Distribution(n, Transform.get_Log_Transformed_Array(n, dataArray_Fixed)) != false))
                lognormal_Table_Number =
                    calc_Recommendation_Code_Lognormal_Distribution(n, dataArray_Fixed);

            // The remaining UCLs are computed from the raw fixed data on every path, including
            // data that cannot be log transformed. The three bootstrap methods each draw nboot
            // resamples.
            double ucl_Adjusted_CLT =
                UCL.calc_Adjusted_CLT_UCL(n, ConfCoef,
                                     mean, stdv, dataArray_Fixed);
            double ucl_Johnson =
                UCL.calc_Modified_T_UCL(n, ConfCoef,
                                     mean, variance, dataArray_Fixed);
            double ucl_Hall_Bootstrap =
                UCL.calc_Halls_Bootstrap_UCL(n, nboot,
                                        ConfCoef,
                                        dataArray_Fixed);
            double ucl_Bootstrap_T =
                UCL.calc_Bootstrap_T_UCL(n, nboot,
                                      ConfCoef,
                                      dataArray_Fixed);
            double ucl_BCA_Bootstrap =
                UCL.calc_BCA_Bootstrap_UCL(n, nboot,
                                      ConfCoef,
                                      dataArray_Fixed);
            // The Chebyshev (Mean, Sd) UCL is computed at the caller's level and at the three
            // fixed levels. The fixed rows are always printed, while the caller-level row is
            // printed only when its level falls strictly between the fixed ones or outside them.
            double ucl_Chebyshev =
                UCL.calc_Chebyshev_UCL(n, ConfCoef, mean, variance);
            double ucl_Chebyshev_95 =
                UCL.calc_Chebyshev_UCL(n, 0.95, mean, variance);
            double ucl_Chebyshev_975 =
                UCL.calc_Chebyshev_UCL(n, 0.975, mean, variance);
            double ucl_Chebyshev_99 =
                UCL.calc_Chebyshev_UCL(n, 0.99, mean, variance);

            // Build the print template
            object[] lineStr_Title = new object[1];
            int[] fontSize = { 6 };
            FontStyle[] fonts = { FontStyle.Bold };
            Color[] foreColors = { Color.Black };
            char[] columnSeps = { 'l' };
            lineStr_Title[0] = "";
            outputF.PrintLine(lineStr_Title, fontSize, fonts, foreColors, columnSeps);
            lineStr_Title[0] = columnName;
            outputF.PrintLine(lineStr_Title, fontSize, fonts, foreColors, columnSeps);
            lineStr_Title[0] = "";
            outputF.PrintLine(lineStr_Title, fontSize, fonts, foreColors, columnSeps);

            // This changes the shared columnSeps array in place. The negative-skew note at the end
            // reuses it, so those lines print with 'c' rather than the 'l' used for the title.
            columnSeps[0] = 'c';
            // Two-cell rows: label, then value. The value is a string from SForm.get_String,
            // "N/A", or a raw int for the two counts. Every two-cell PrintLine passes two-element
            // style arrays to match.
            object[] lineStr = new object[2];
            
            object[] lineStr_Head = new object[1];
            int[] fontSize_Head = { 6 };
            FontStyle[] fonts_Head = { FontStyle.Bold };
            char[] columnSeps_Head = { 'c' };

            int[] fontSize_Fsub = { 5, 1 };
            FontStyle[] fonts_Fsub = { FontStyle.Regular, FontStyle.Regular };
            char[] columnSeps_Fsub = { 'r', 'r' };

            // Single-cell lines used for subsection headings, blank spacers and the lognormal
            // verdict. Their color array is changed in place for the verdict and then reset.
            object[] lineStr_Sub = new object[1];
            int[] fontSize_Fsub_Not_Lognormal = { 6 };
            FontStyle[] fonts_Fsub_Not_Normal = { FontStyle.Regular };
            Color[] foreColors_Fsub_Not_Lognormal = { Color.Black };
            char[] columnSeps_Fsub_Not_Normal = { 'c' };

            // cols_Blue_Fsub starts black and is switched to blue only for the row matching the
            // table code, then set back to black. It is a separate array from cols_Black_Fsub, so
            // rows printed with cols_Black_Fsub are never highlighted.
            Color[] cols_Blue_Fsub = { Color.Black, Color.Black };
            Color[] cols_Black_Fsub = { Color.Black, Color.Black };

            Color[] foreColors_HUCL = { Color.Black };

            // The full set of log tables is printed only for log-transformable data. The other
            // branch prints a red message instead, and both branches end in the common closing
            // section.
            if (Test.is_Log_Transformable(n, dataArray_Fixed)) {
                lineStr[0] = "Number of Valid Observations";
                lineStr[1] = nCtr_Log;
                outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
          

                lineStr[0] = "Number of Distinct Observations";
                lineStr[1] = nonDistinct2_Count;
                outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);

                lineStr[0] = "Minimum of log data";
                lineStr[1] = SForm.get_String(fp_Flag, minimum_Log);
                outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                lineStr[0] = "Maximum of log data";
                lineStr[1] = SForm.get_String(fp_Flag,
                                              maximum_Log);
                outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);

                // This check runs after the count, minimum and maximum rows are printed. When it
                // returns true, the method ends there, without the remaining tables, the closing
                // section or the final subheading.
                if (validate.Failed_No_NDs(n, dataArray_Fixed, columnName,
                                                outputF))
                    return;
                lineStr[0] = "Mean of log data";
                lineStr[1] = SForm.get_String(fp_Flag,
                                              mean_Log);
                outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                lineStr[0] = "SD of log data";
                lineStr[1] = SForm.get_String(fp_Flag,
                                              stdv_Log);
                outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                lineStr[0] = "Variance of log data";
                lineStr[1] = SForm.get_String(fp_Flag,
                                              variance_Log);
                outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                lineStr[0] = "Coefficient of Variation of raw data";
                lineStr[1] = SForm.get_String(fp_Flag,
                                              coefVariation);
                outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                // Prints "N/A" in place of the NaN skewness when the skewness flag is set.
                lineStr[0] = "Skewness of raw data";
                if (skewness_NA_Flag)
                    lineStr[1] = "N/A";
                else
                    lineStr[1] = SForm.get_String(fp_Flag,
                         skewness);
                outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                // The first argument is passed as true. This call's return value is not used, so
                // printing continues after it.
                validate.Data_With_No_NDs(true, 
                                               n,
                                               dataArray_Fixed,
                                               outputF);
                outputF.PrintLine(lineStr_Sub, fontSize_Fsub_Not_Lognormal, fonts_Fsub_Not_Normal, foreColors_Fsub_Not_Lognormal, columnSeps_Fsub_Not_Normal);
                // Shows the statistic and critical value from the test chosen earlier by n,
                // labelled to match it.
                if (n <= 50) {
                    lineStr[0] = "Shapiro Wilk Test Statistic";
                    lineStr[1] = SForm.get_String(fp_Flag,
                                                      GOFTestStat_Log);
                    outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                    lineStr[0] = "Shapiro Wilk 5% Critical Value";
                    lineStr[1] = SForm.get_String(fp_Flag,
                                                      GOFTestCritical_Log);
                    outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                } else {
                    lineStr[0] = "Lilliefors Test Statistic";
                    lineStr[1] = SForm.get_String(fp_Flag,
                                                      GOFTestStat_Log);
                    outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                    lineStr[0] = "Lilliefors 5% Critical Value";
                    lineStr[1] = SForm.get_String(fp_Flag,
                                                      GOFTestCritical_Log);
                    outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                }
                // The log data are transformed and tested again here. The verdict line is printed
                // blue when the log data pass and red when they fail.
                if (Test.is_Lognormal_Distribution(n, Transform.get_Log_Transformed_Array(n, dataArray_Fixed))) {
                    lineStr_Sub[0] =
                        "Data appear Lognormal at 5% Significance Level";
                    foreColors_Fsub_Not_Lognormal[0] = Color.Blue;
                } else {
                    lineStr_Sub[0] =
                        "Data not Lognormal at 5% Significance Level";
                    foreColors_Fsub_Not_Lognormal[0] = Color.Red;
                }
                
                outputF.PrintLine(lineStr_Sub, fontSize_Fsub_Not_Lognormal , fonts_Fsub_Not_Normal, foreColors_Fsub_Not_Lognormal, columnSeps_Fsub_Not_Normal );
                // Resets the shared color so the blank line and the headings after it print black.
                foreColors_Fsub_Not_Lognormal[0] = Color.Black;
                lineStr_Sub[0] = "";
                outputF.PrintLine(lineStr_Sub, fontSize_Fsub_Not_Lognormal, fonts_Fsub_Not_Normal, foreColors_Fsub_Not_Lognormal, columnSeps_Fsub_Not_Normal);
                // Normal-assumption block: only the Student's-t UCL at the caller's level.
                lineStr_Sub[0] = ConfCoefStr + "% UCL (Assuming Normal Distribution)";
                outputF.PrintLine(lineStr_Sub, fontSize_Fsub_Not_Lognormal, fonts_Fsub_Not_Normal, foreColors_Fsub_Not_Lognormal, columnSeps_Fsub_Not_Normal);
                lineStr[0] = ConfCoefStr + "% Student's-t UCL";
                lineStr[1] = SForm.get_String(fp_Flag, ucl_Student_T);
                outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                
                lineStr_Sub[0] = "";
                outputF.PrintLine(lineStr_Sub, fontSize_Fsub_Not_Lognormal, fonts_Fsub_Not_Normal, foreColors_Fsub_Not_Lognormal, columnSeps_Fsub_Not_Normal);
                // Lognormal ML estimates, printed in the order computed: mean, SD, CV, skewness,
                // median, then the 80/90/95/99% quantiles.
                lineStr_Sub[0] = "ML Estimates Assuming Lognormal Distribution";
                outputF.PrintLine(lineStr_Sub, fontSize_Fsub_Not_Lognormal, fonts_Fsub_Not_Normal, foreColors_Fsub_Not_Lognormal, columnSeps_Fsub_Not_Normal);
                lineStr[0] = "Mean";
                lineStr[1] = SForm.get_String(fp_Flag,
                                              MLE_Mean_Log);
                outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                lineStr[0] = "SD";
                lineStr[1] = SForm.get_String(fp_Flag,
                                              MLE_Stdv_Log);
                outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                lineStr[0] = "Coefficient of Variation";
                lineStr[1] = SForm.get_String(fp_Flag,
                                              MLE_CV_Log);
                outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                lineStr[0] = "Skewness";
                lineStr[1] = SForm.get_String(fp_Flag,
                                              MLE_Skewness_Log);
                outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                lineStr[0] = "Median";
                lineStr[1] = SForm.get_String(fp_Flag,
                                              MLE_Median_Log);
                outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                lineStr[0] = "80% Quantile";
                lineStr[1] = SForm.get_String(fp_Flag,
                                              MLE_80Quantile_Log);
                outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                lineStr[0] = "90% Quantile";
                lineStr[1] = SForm.get_String(fp_Flag,
                                              MLE_90Quantile_Log);
                outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                lineStr[0] = "95% Quantile";
                lineStr[1] = SForm.get_String(fp_Flag,
                                              MLE_95Quantile_Log);
                outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                lineStr[0] = "99% Quantile";
                lineStr[1] = SForm.get_String(fp_Flag,
                                              MLE_99Quantile_Log);
                outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);

                lineStr_Sub[0] = "";
                outputF.PrintLine(lineStr_Sub, fontSize_Fsub_Not_Lognormal, fonts_Fsub_Not_Normal, foreColors_Fsub_Not_Lognormal, columnSeps_Fsub_Not_Normal);
                // MVU estimates of median, mean, SD and standard error of the mean, all from the
                // log branch.
                lineStr[0] = "MVU Estimate of Median";
                lineStr[1] = SForm.get_String(fp_Flag,
                                              MVUE_Median_Log);
                outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                lineStr[0] = "MVU Estimate of Mean";
                lineStr[1] = SForm.get_String(fp_Flag,
                                              MVUE_Mean_Log);
                outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                lineStr[0] = "MVU Estimate of SD";
                lineStr[1] = SForm.get_String(fp_Flag,
                                              MVUE_Stdv_Log);
                outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                lineStr[0] = "MVU Estimate of Standard Error of Mean";
                lineStr[1] = SForm.get_String(fp_Flag,
                                              MVUE_SE_Log);

                outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                lineStr_Sub[0] = "";
                outputF.PrintLine(lineStr_Sub, fontSize_Fsub_Not_Lognormal, fonts_Fsub_Not_Normal, foreColors_Fsub_Not_Lognormal, columnSeps_Fsub_Not_Normal);
                // Nonparametric rows use cols_Blue_Fsub so that whichever row the table code
                // selects can be turned blue. The Adjusted-CLT row is printed before any switch,
                // so it stays black.
                lineStr_Sub[0] = "Non-Parametric UCLs";
                outputF.PrintLine(lineStr_Sub, fontSize_Fsub_Not_Lognormal, fonts_Fsub_Not_Normal, foreColors_Fsub_Not_Lognormal, columnSeps_Fsub_Not_Normal);
                lineStr[0] = ConfCoefStr + "% Adjusted-CLT UCL (Adjusted for Skewness, Chen-1995)" ;              
                lineStr[1] = SForm.get_String(fp_Flag,
                                              ucl_Adjusted_CLT);
                outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Blue_Fsub, columnSeps_Fsub);

                // Modified-t is highlighted for both table codes that recommend it, and only at
                // the default 0.95 level.
                if (!non_Default_ConfCoef_Flag && ( lognormal_Table_Number == UCL_Table.Student_T_OR_Modified_T ||
                    lognormal_Table_Number == UCL_Table.Student_T_OR_Modified_T_OR_HUCL)) {
                    cols_Blue_Fsub[0] = cols_Blue_Fsub[1] = Color.Blue;
                }
                lineStr[0] = ConfCoefStr + "% Modified-t UCL (Adjusted for Skewness, Johnson-1978))";
                lineStr[1] = SForm.get_String(fp_Flag,
                                              ucl_Johnson);
                outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Blue_Fsub, columnSeps_Fsub);
                // The reset after each highlighted row keeps blue from carrying into the next
                // rows.
                cols_Blue_Fsub[0] = cols_Blue_Fsub[1] = Color.Black;
                if (!non_Default_ConfCoef_Flag && lognormal_Table_Number == UCL_Table.Halls_Bootstrap) {
                    cols_Blue_Fsub[0] = cols_Blue_Fsub[1] = Color.Blue;
                }
                // Highlighted only when the table code is Halls_Bootstrap.
                lineStr[0] = ConfCoefStr + "% Hall's Bootstrap UCL";
                lineStr[1] = SForm.get_String(fp_Flag,
                                              ucl_Hall_Bootstrap);
                outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Blue_Fsub, columnSeps_Fsub);
                cols_Blue_Fsub[0] = cols_Blue_Fsub[1] = Color.Black;
                
                // No table code switches on blue before these two rows, so Bootstrap-t and BCA
                // always print black.
                lineStr[0] = ConfCoefStr + "% Bootstrap t UCL";
                lineStr[1] = SForm.get_String(fp_Flag,
                                              ucl_Bootstrap_T);
                outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Blue_Fsub, columnSeps_Fsub);
                lineStr[0] = ConfCoefStr + "% BCA Bootstrap UCL";
                lineStr[1] = SForm.get_String(fp_Flag,
                                              ucl_BCA_Bootstrap);

                outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Blue_Fsub, columnSeps_Fsub);
                // The caller-level Chebyshev row is slotted into ascending order among the fixed
                // 95/97.5/99% rows. For example, 0.90 goes before 95%, 0.96 between 95% and 97.5%,
                // 0.98 between 97.5% and 99%, and 0.995 after 99%. Values exactly equal to a fixed
                // level get no extra row.
                if (ConfCoef < 0.95) {
                    lineStr[0] = ConfCoefStr + "% Chebyshev (Mean, Sd) UCL";
                    lineStr[1] =
                        SForm.get_String(fp_Flag,
                                              ucl_Chebyshev);
                    outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Blue_Fsub, columnSeps_Fsub);
                }
                // Each fixed Chebyshev (Mean, Sd) row has its own table code for highlighting.
                if (!non_Default_ConfCoef_Flag && lognormal_Table_Number == UCL_Table.Cheb_Mean_SD_95) {
                    cols_Blue_Fsub[0] = cols_Blue_Fsub[1] = Color.Blue;
                }
                lineStr[0] = "95% Chebyshev (Mean, Sd) UCL";
                lineStr[1] = SForm.get_String(fp_Flag,
                                              ucl_Chebyshev_95);
                outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Blue_Fsub, columnSeps_Fsub);
                cols_Blue_Fsub[0] = cols_Blue_Fsub[1] = Color.Black;
                // Strict bounds at both ends mean that 0.95 and 0.975 fall to the fixed rows and
                // are not printed twice.
                if (ConfCoef > 0.95 && ConfCoef < 0.975) {
                    lineStr[0] = ConfCoefStr + "% Chebyshev (Mean, Sd) UCL";
                    lineStr[1] =
                        SForm.get_String(fp_Flag,
                                              ucl_Chebyshev);
                    outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Blue_Fsub, columnSeps_Fsub);
                }
                if (!non_Default_ConfCoef_Flag && lognormal_Table_Number == UCL_Table.Cheb_Mean_SD_975) {
                    cols_Blue_Fsub[0] = cols_Blue_Fsub[1] = Color.Blue;
                }
                lineStr[0] = "97.5% Chebyshev (Mean, Sd) UCL";
                lineStr[1] =
                    SForm.get_String(fp_Flag,
                                          ucl_Chebyshev_975);
                outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Blue_Fsub, columnSeps_Fsub);
                cols_Blue_Fsub[0] = cols_Blue_Fsub[1] = Color.Black;
                // A value of 0.99 itself gets no extra row; only values above 0.99 do, in the next
                // block.
                if (ConfCoef > 0.975 && ConfCoef < 0.99) {
                    lineStr[0] = ConfCoefStr + "% Chebyshev (Mean, Sd) UCL";
                    lineStr[1] =
                        SForm.get_String(fp_Flag,
                                              ucl_Chebyshev);
                    outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Blue_Fsub, columnSeps_Fsub);
                }
                if (!non_Default_ConfCoef_Flag && lognormal_Table_Number == UCL_Table.Cheb_Mean_SD_99) {
                    cols_Blue_Fsub[0] = cols_Blue_Fsub[1] = Color.Blue;
                }
                lineStr[0] = "99% Chebyshev (Mean, Sd) UCL";
                lineStr[1] =
                    SForm.get_String(fp_Flag,
                                          ucl_Chebyshev_99);
                outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Blue_Fsub, columnSeps_Fsub);
                cols_Blue_Fsub[0] = cols_Blue_Fsub[1] = Color.Black;
                if (ConfCoef > 0.99) {
                    lineStr[0] = ConfCoefStr + "% Chebyshev (Mean, Sd) UCL";
                    lineStr[1] =
                        SForm.get_String(fp_Flag,
                                              ucl_Chebyshev);
                    outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Blue_Fsub, columnSeps_Fsub);
                }

                lineStr_Sub[0] = "";
                outputF.PrintLine(lineStr_Sub, fontSize_Fsub_Not_Lognormal, fonts_Fsub_Not_Normal, foreColors_Fsub_Not_Lognormal, columnSeps_Fsub_Not_Normal);
                lineStr_Sub[0] = "UCLs (Assuming Lognormal Distribution)";
                outputF.PrintLine(lineStr_Sub, fontSize_Fsub_Not_Lognormal, fonts_Fsub_Not_Normal, foreColors_Fsub_Not_Lognormal, columnSeps_Fsub_Not_Normal);
                
                // H-UCL is highlighted both when it is recommended alone and when it is the third
                // option after Student's-t and Modified-t.
                if (!non_Default_ConfCoef_Flag && (lognormal_Table_Number == UCL_Table.HUCL ||
                    lognormal_Table_Number == UCL_Table.Student_T_OR_Modified_T_OR_HUCL)) {
                    cols_Blue_Fsub[0] = cols_Blue_Fsub[1] = Color.Blue;
                }
                lineStr[0] = ConfCoefStr + "% H-UCL";
                // Uses the flag kept from the H-UCL calculation. "N/A" appears when the test
                // refused the calculation, while the label still shows the caller's level.
                if (H_UCL_Able_To_Calc)
                    lineStr[1] =
                        SForm.get_String(fp_Flag, H_UCL);
                else
                    lineStr[1] = "N/A";
                outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Blue_Fsub, columnSeps_Fsub);

                cols_Blue_Fsub[0] = cols_Blue_Fsub[1] = Color.Black;
                // The caller-level Chebyshev (MVUE) rows follow the same ordering as the Mean, Sd
                // rows. They print with cols_Black_Fsub, so they are never highlighted.
                if (ConfCoef < 0.95) {
                    lineStr[0] = ConfCoefStr + "% Chebyshev (MVUE) UCL";
                    lineStr[1] =
                        SForm.get_String(fp_Flag,
                                              ucl_MVUE_ChebMeanSd_95);
                    outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                }
                // The table code spells this MUVE. Each fixed MVUE row has its own code.
                if (!non_Default_ConfCoef_Flag && lognormal_Table_Number == UCL_Table.Cheb_MUVE_95) {
                    cols_Blue_Fsub[0] = cols_Blue_Fsub[1] = Color.Blue;
                }
                lineStr[0] = "95% Chebyshev (MVUE) UCL";
                lineStr[1] =
                    SForm.get_String(fp_Flag,
                                          ucl_MVUE_ChebMeanSd_95_Lower_Conf_Coef);
                outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Blue_Fsub, columnSeps_Fsub);
                cols_Blue_Fsub[0] = cols_Blue_Fsub[1] = Color.Black;
                if (ConfCoef > 0.95 && ConfCoef < 0.975) {
                    lineStr[0] = ConfCoefStr + "% Chebyshev (MVUE) UCL";
                    lineStr[1] =
                        SForm.get_String(fp_Flag,
                                              ucl_MVUE_ChebMeanSd_95);
                    outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                }
                if (!non_Default_ConfCoef_Flag && lognormal_Table_Number == UCL_Table.Cheb_MUVE_975) {
                    cols_Blue_Fsub[0] = cols_Blue_Fsub[1] = Color.Blue;
                }
                lineStr[0] = "97.5% Chebyshev (MVUE) UCL";
                lineStr[1] =
                    SForm.get_String(fp_Flag,
                                          ucl_MVUE_ChebMeanSd_95_Higher_Conf_Coef);
                outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Blue_Fsub, columnSeps_Fsub);
                cols_Blue_Fsub[0] = cols_Blue_Fsub[1] = Color.Black;
                if (ConfCoef > 0.975 && ConfCoef < 0.99) {
                    lineStr[0] = ConfCoefStr + "% Chebyshev (MVUE) UCL";
                    lineStr[1] =
                        SForm.get_String(fp_Flag,
                                              ucl_MVUE_ChebMeanSd_95);
                    outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                }
                if (!non_Default_ConfCoef_Flag && lognormal_Table_Number == UCL_Table.Cheb_MUVE_99) {
                    cols_Blue_Fsub[0] = cols_Blue_Fsub[1] = Color.Blue;
                }
                lineStr[0] = "99% Chebyshev (MVUE) UCL";
                lineStr[1] =
                    SForm.get_String(fp_Flag,
                                          ucl_MVUE_ChebMeanSd_95_Additional_Conf_Coef);
                outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Blue_Fsub, columnSeps_Fsub);

                cols_Blue_Fsub[0] = cols_Blue_Fsub[1] = Color.Black;
                if (ConfCoef > 0.99) {
                    lineStr[0] = ConfCoefStr + "% Chebyshev (MVUE) UCL";
                    lineStr[1] =
                        SForm.get_String(fp_Flag,
                                              ucl_MVUE_ChebMeanSd_95);
                    outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                }
            } else {
                // Branch for data that fail the log-transformable test. The red color set here is
                // not reset, and no later line reuses this array.
                lineStr_Sub[0] = "";
                foreColors_Fsub_Not_Lognormal[0] = Color.Red;
                outputF.PrintLine(lineStr_Sub, fontSize_Fsub_Not_Lognormal, fonts_Fsub_Not_Normal, foreColors_Fsub_Not_Lognormal, columnSeps_Fsub_Not_Normal);
                lineStr_Sub[0] = "Data contains <= 0 Values.  Unable to derive log transformed statistics";
                outputF.PrintLine(lineStr_Sub, fontSize_Fsub_Not_Lognormal, fonts_Fsub_Not_Normal, foreColors_Fsub_Not_Lognormal, columnSeps_Fsub_Not_Normal);
                // The same early-return check as on the log path. When it passes, the report
                // continues straight to the closing section.
                if (validate.Failed_No_NDs(n,
                                           dataArray_Fixed,
                                           columnName,
                                           outputF))
                    return;
            }
            // The closing section prints single bold lines in blue by default. Individual cases
            // below turn the color red for notes and warnings.
            foreColors_HUCL[0] = Color.Blue;
            columnSeps_Head[0] = 'c';
          
            fonts_Head[0] = FontStyle.Bold;
            lineStr_Head[0] = "";
            outputF.PrintLine(lineStr_Head, fontSize_Head, fonts_Head, foreColors_HUCL, columnSeps_Head);

            // The first passing test wins: normal, then gamma, then approximate gamma, then
            // lognormal on the log data. Only the lognormal branch prints an actual UCL
            // recommendation; the others point to a different UCL type.
            if (normal_Tested) {
                lineStr_Head[0] = "Data appear Normal (0.05)";
                outputF.PrintLine(lineStr_Head, fontSize_Head, fonts_Head, foreColors_HUCL, columnSeps_Head);
                lineStr_Head[0] = "";
                outputF.PrintLine(lineStr_Head, fontSize_Head, fonts_Head, foreColors_HUCL, columnSeps_Head);
                lineStr_Head[0] = "May want to try Normal UCLs";
                outputF.PrintLine(lineStr_Head, fontSize_Head, fonts_Head, foreColors_HUCL, columnSeps_Head);
            } else if (gammaTested) {
                lineStr_Head[0] = "Data appear Gamma Distributed (0.05)";
                outputF.PrintLine(lineStr_Head, fontSize_Head, fonts_Head, foreColors_HUCL, columnSeps_Head);
                lineStr_Head[0] = "";
                outputF.PrintLine(lineStr_Head, fontSize_Head, fonts_Head, foreColors_HUCL, columnSeps_Head);
                lineStr_Head[0] = "May want to try Gamma UCLs";
                foreColors_HUCL[0] = Color.Blue;
                outputF.PrintLine(lineStr_Head, fontSize_Head, fonts_Head, foreColors_HUCL, columnSeps_Head);
            } else if (gamma_Approx_Tested) {
                lineStr_Head[0] = "Data follow Appr. Gamma Distribution (0.05)";
                outputF.PrintLine(lineStr_Head, fontSize_Head, fonts_Head, foreColors_HUCL, columnSeps_Head);
                lineStr_Head[0] = "";
                outputF.PrintLine(lineStr_Head, fontSize_Head, fonts_Head, foreColors_HUCL, columnSeps_Head);
                lineStr_Head[0] = "May want to try Gamma UCLs";
                outputF.PrintLine(lineStr_Head, fontSize_Head, fonts_Head, foreColors_HUCL, columnSeps_Head);
            } else if (Test.is_Lognormal_Distribution(n,
                                                      Transform.get_Log_Transformed_Array(n, dataArray_Fixed))) {
                lineStr_Head[0] = "Potential UCL to Use";
                foreColors_HUCL[0] = Color.Blue;
                outputF.PrintLine(lineStr_Head, fontSize_Head, fonts_Head, foreColors_HUCL, columnSeps_Head);
                // At a non-default level, only the "Potential UCL to Use" heading and a red note
                // are printed. The recommendation, exceedance check and warnings are skipped.
                if (non_Default_ConfCoef_Flag) {
                    lineStr_Head[0] = "";
                    columnSeps_Head[0] = 'c';
                    outputF.PrintLine(lineStr_Head, fontSize_Head, fonts_Head, foreColors_HUCL, columnSeps_Head);
                    lineStr_Head[0] = "Recommendation Provided only for 95% Confidence Coefficient";
                    foreColors_HUCL[0] = Color.Red;
                    outputF.PrintLine(lineStr_Head, fontSize_Head, fonts_Head, foreColors_HUCL, columnSeps_Head);
                } else {
                    // Set by the two cases that recommend an H-UCL, so the H-statistic warnings
                    // follow them.
                    bool lognormal_H_UCL_Flag = false;
                    // Each case prints the UCL or UCLs that its code names and compares each of
                    // them with the raw maximum. Because this path requires ConfCoef = 0.95, the
                    // caller-level values such as ucl_Student_T and H_UCL are 95% values, which
                    // matches their fixed "95%" labels.
                    switch (lognormal_Table_Number) {
                        case UCL_Table.Cheb_Mean_SD_95:
                            if (ucl_Chebyshev_95 > maximum)
                                ucl_Greater_Exist = true;
                            lineStr[0] = "Use 95% Chebyshev (Mean, Sd) UCL";
                            lineStr[1] =
                                SForm.get_String(fp_Flag, ucl_Chebyshev_95);
                            outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                            break;
                        case UCL_Table.Cheb_Mean_SD_975:
                            if (ucl_Chebyshev_975 > maximum)
                                ucl_Greater_Exist = true;
                            lineStr[0] = "Use 97.5% Chebyshev (Mean, Sd) UCL";
                            lineStr[1] =
                                SForm.get_String(fp_Flag, ucl_Chebyshev_975);
                            outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                            break;
                        case UCL_Table.Cheb_Mean_SD_99:
                            if (ucl_Chebyshev_99 > maximum)
                                ucl_Greater_Exist = true;
                            lineStr[0] = "Use 99% Chebyshev (Mean, Sd) UCL";
                            lineStr[1] =
                                SForm.get_String(fp_Flag, ucl_Chebyshev_99);
                            outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                            break;
                        // The MVUE cases read the fixed-level variables, not
                        // ucl_MVUE_ChebMeanSd_95, which holds the caller-level value.
                        case UCL_Table.Cheb_MUVE_95:
                            if (ucl_MVUE_ChebMeanSd_95_Lower_Conf_Coef > maximum)
                                ucl_Greater_Exist = true;
                            lineStr[0] = "Use 95% Chebyshev (MVUE) UCL";
                            lineStr[1] =
                                SForm.get_String(fp_Flag, ucl_MVUE_ChebMeanSd_95_Lower_Conf_Coef);
                            outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                            break;
                        case UCL_Table.Cheb_MUVE_975:
                            if (ucl_MVUE_ChebMeanSd_95_Higher_Conf_Coef > maximum)
                                ucl_Greater_Exist = true;
                            lineStr[0] = "Use 97.5% Chebyshev (MVUE) UCL";
                            lineStr[1] =
                                SForm.get_String(fp_Flag, ucl_MVUE_ChebMeanSd_95_Higher_Conf_Coef);
                            outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                            break;
                        case UCL_Table.Cheb_MUVE_99:
                            if (ucl_MVUE_ChebMeanSd_95_Additional_Conf_Coef > maximum)
                                ucl_Greater_Exist = true;
                            lineStr[0] = "Use 99% Chebyshev (MVUE) UCL";
                            lineStr[1] =
                                SForm.get_String(fp_Flag, ucl_MVUE_ChebMeanSd_95_Additional_Conf_Coef);
                            outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                            break;
                        case UCL_Table.Halls_Bootstrap:
                            if (ucl_Hall_Bootstrap > maximum)
                                ucl_Greater_Exist = true;
                            recommended_Hall_Boostrap_Flag = true;
                            lineStr[0] = "Use Hall's Bootstrap UCL";
                            lineStr[1] =
                                SForm.get_String(fp_Flag, ucl_Hall_Bootstrap);
                            outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                            break;
                        // A NaN H_UCL is formatted as is here. The "N/A" substitution only applies
                        // in the table row above.
                        case UCL_Table.HUCL:
                            lognormal_H_UCL_Flag = true;
                            if (H_UCL > maximum)
                                ucl_Greater_Exist = true;
                            lineStr[0] = "Use 95% H-UCL";
                            lineStr[1] =
                                SForm.get_String(fp_Flag, H_UCL);
                            outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                            break;
                        // Both alternatives are printed and each is checked against the maximum,
                        // so either one can trigger the exceedance warning.
                        case UCL_Table.Student_T_OR_Modified_T:
                            if (ucl_Student_T > maximum)
                                ucl_Greater_Exist = true;
                            lineStr[0] = "Use 95% Student's-t UCL";
                            lineStr[1] =
                                SForm.get_String(fp_Flag, ucl_Student_T);
                            outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                            if (ucl_Johnson > maximum)
                                ucl_Greater_Exist = true;
                            lineStr[0] = "Or 95% Modified-t UCL";
                            lineStr[1] =
                                SForm.get_String(fp_Flag, ucl_Johnson);
                            outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                            break;
                        // Three alternatives, each checked against the maximum. This case also
                        // triggers the H-statistic warnings.
                        case UCL_Table.Student_T_OR_Modified_T_OR_HUCL:
                            lognormal_H_UCL_Flag = true;
                            if (ucl_Student_T > maximum)
                                ucl_Greater_Exist = true;
                            lineStr[0] = "Use 95% Student's-t UCL";
                            lineStr[1] =
                                SForm.get_String(fp_Flag, ucl_Student_T);
                            outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                            if (ucl_Johnson > maximum)
                                ucl_Greater_Exist = true;
                            lineStr[0] = "Or 95% Modified-t UCL";
                            lineStr[1] =
                                SForm.get_String(fp_Flag, ucl_Johnson);
                            outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                            if (H_UCL > maximum)
                                ucl_Greater_Exist = true;
                            lineStr[0] = "Or 95% H-UCL";
                            lineStr[1] =
                                SForm.get_String(fp_Flag, H_UCL);
                            outputF.PrintLine(lineStr, fontSize_Fsub, fonts_Fsub, cols_Black_Fsub, columnSeps_Fsub);
                            break;
                        // NONE gives one red line. Any other code not listed above falls to
                        // default, which uses a different message.
                        case UCL_Table.NONE:
                            lineStr_Head[0] = "Lognormal UCL N/A";
                            foreColors_HUCL[0] = Color.Red;
                            outputF.PrintLine(lineStr_Head, fontSize_Head, fonts_Head, foreColors_HUCL, columnSeps_Head);
                            break;

                        default:
                            lineStr_Head[0] = "Proper Lognormal UCL N/A";
                            foreColors_HUCL[0] = Color.Red;
                            outputF.PrintLine(lineStr_Head, fontSize_Head, fonts_Head, foreColors_HUCL, columnSeps_Head);
                            break;
                    }
                    // Printed once after the recommended value or values when at least one of them
                    // exceeded the raw maximum.
                    if (ucl_Greater_Exist) {
                        foreColors_HUCL[0] = Color.Red;
                        lineStr_Head[0] = "Recommended UCL exceeds the maximum observation";
                        outputF.PrintLine(lineStr_Head, fontSize_Head, fonts_Head, foreColors_HUCL, columnSeps_Head);
                    }

                    // An extra red caution for the Hall's bootstrap case, pointing to the 97.5% or
                    // 99% Chebyshev (Mean, Sd) rows above.
                    if (recommended_Hall_Boostrap_Flag) {
                        foreColors_HUCL[0] = Color.Red;
                        lineStr_Head[0] = "In Case Hall's Bootstrap method yields an unreasonably";
                        outputF.PrintLine(lineStr_Head, fontSize_Head, fonts_Head, foreColors_HUCL, columnSeps_Head);
                        lineStr_Head[0] = "large UCL Value, use 97.5% or 99% Chebyshev (Mean, Sd) UCL";
                        outputF.PrintLine(lineStr_Head, fontSize_Head, fonts_Head, foreColors_HUCL, columnSeps_Head);
                    }

                    // The blank line keeps these warnings apart from the recommendation lines.
                    if (lognormal_H_UCL_Flag) {
                        outputF.PrintBlankLine(6);
                        outputF.PrintWarningLine("ProUCL computes and outputs H-statistic based UCLs for historical reasons only.");
                        outputF.PrintWarningLine("H-statistic often results in unstable (both high and low) values of UCL95 as shown in examples in the Technical Guide.");
                        outputF.PrintWarningLine("It is therefore recommended to avoid the use of H-statistic based 95% UCLs.");
                        outputF.PrintWarningLine("Use of nonparametric methods are preferred to compute UCL95 for skewed data sets which do not follow a gamma distribution.");

                    }
                    // This general note is printed for every table code, including NONE and
                    // default, but only on the default-level lognormal path.
                    outputF.PrintBlankLine(6);
                    outputF.PrintWarningLine("Note: Suggestions regarding the selection of a 95% UCL are provided to help the user to select the most appropriate 95% UCL.");
                    outputF.PrintWarningLine("These recommendations are based upon the results of the simulation studies summarized in Singh, Singh, and Iaci (2002)");
                    outputF.PrintWarningLine(" and Singh and Singh (2003).   For additional insight, the user may want to consult a statistician.");
                }
            } else {
                lineStr_Head[0] = "Data do not follow a Discernable Distribution (0.05)";
                outputF.PrintLine(lineStr_Head, fontSize_Head, fonts_Head, foreColors_HUCL, columnSeps_Head);
                lineStr_Head[0] = "";
                outputF.PrintLine(lineStr_Head, fontSize_Head, fonts_Head, foreColors_HUCL, columnSeps_Head);
                lineStr_Head[0] = "May want to try Non-Parametric UCLs";
                outputF.PrintLine(lineStr_Head, fontSize_Head, fonts_Head, foreColors_HUCL, columnSeps_Head);
            }

            // Runs on every path that reaches this point. A NaN skewness compares false, so the
            // note is skipped when skewness was not computed. The lines reuse the title arrays
            // with their color set red.
            if (skewness < 0) {
                outputF.PrintBlankLine(6);
                foreColors[0] = Color.Red;
                lineStr_Title[0] = "Note: For highly negative-skewed data, confidence limits";
                outputF.PrintLine(lineStr_Title, fontSize, fonts, foreColors, columnSeps);
                lineStr_Title[0] = "(e.g., Chen, Johnson, Lognormal, and Gamma) may not be";
                outputF.PrintLine(lineStr_Title, fontSize, fonts, foreColors, columnSeps);
                lineStr_Title[0] = "reliable.  Chen's and Johnson's methods provide";
                outputF.PrintLine(lineStr_Title, fontSize, fonts, foreColors, columnSeps);
                lineStr_Title[0] = "adjustments for positvely skewed data sets.";
                outputF.PrintLine(lineStr_Title, fontSize, fonts, foreColors, columnSeps);
            }

            // The final subheading is printed only when neither early-return check stopped the
            // method.
            outputF.PrintSubHeading("", 6, Color.Brown);
        }
    }
}
