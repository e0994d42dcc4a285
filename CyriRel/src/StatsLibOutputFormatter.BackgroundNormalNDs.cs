/*
 * Formats background-statistics reports for one data column that may contain non-detects, writing
 * every row through an IOutputFormatter. The header methods read the user's options from a
 * VarValTable and print them as two-cell label/value rows. These options are full precision,
 * confidence coefficient, coverage and, for the normal report, the future-observation count k. The
 * normal body method reads the same options and cleans the data and detect flags with DC.ScoutFix.
 * A set without non-detects goes to BS_FULL_Normal_Body; otherwise DL/2 substitution, MLE and
 * Kaplan-Meier statistics are all computed first, then written as raw statistics, a normality test
 * on detected values and one block per method.
 */
using System;
using System.Drawing;

using FarPoint.Win.Spread;

using BlockA;
using ScoutLib;

namespace CyriRel
{
    public partial class StatsLibOutputFormatter
    {
        //============================================================
        //    BS_WND_Normal_Header
        //============================================================

        public void menuBS_WND_Normal_Header(string fileName, IOutputFormatter outputF, VarValTable varValTable)
        {
            // Prints the title and user-selected options for the normal report. pTab is reused for
            // every row, and both of its cells are overwritten before each PrintLine, so no row
            // keeps text from an earlier one. wTab, the style tables, the color tables and aliTab
            // each hold two entries, one per cell of pTab.
            object[] pTab = new object[2];

            int[] wTab = { 3, 9 };
            FontStyle[] styleTab = { FontStyle.Bold, FontStyle.Bold };
            // Left at the enum default, FontStyle.Regular, so the option rows print unbolded while
            // the title and "User Selected Options" rows use the Bold entries of styleTab.
            FontStyle[] normalTab = new FontStyle[2];
            Color[] headerColor = { Color.Brown, Color.Brown };
            Color[] color = { Color.Black, Color.Black };

            Char[] aliTab = { 'r', 'l' };

            pTab[0] = "";
            pTab[1] = "Normal Background Statistics for Data Sets with Non-Detects";
            // Only the title row uses the brown headerColor; every option row below is printed
            // with the black color table.
            outputF.PrintLine(pTab, wTab, styleTab, headerColor, aliTab);

            pTab[0] = "User Selected Options";
            pTab[1] = "";
            outputF.PrintLine(pTab, wTab, styleTab, color, aliTab);

            pTab[0] = "From File   ";
            pTab[1] = fileName;
            outputF.PrintLine(pTab, wTab, normalTab, color, aliTab);

            pTab[0] = "Full Precision   ";
            // Unboxes the stored flag; the cast throws if the table holds no Boolean under this
            // key, so the option must be set before the header is printed.
            pTab[1] = (Boolean)varValTable[VAR.b_FULL_PRECISION] ? "ON" : "OFF";
            outputF.PrintLine(pTab, wTab, normalTab, color, aliTab);

            // Formats the stored coefficient and appends "%". TrimStart with c1 then strips
            // leading spaces only, so the value sits flush in its cell while inner or trailing
            // spaces stay.
            double v1 = (double)varValTable[VAR.d_BS_WND_NORMAL_CC];
            string s = SForm.get_Confidence_Coefficient_String(v1) + "%";
            char[] c1 = { ' ' };
            pTab[0] = "Confidence Coefficient   ";
            pTab[1] = s.TrimStart(c1);
            outputF.PrintLine(pTab, wTab, normalTab, color, aliTab);

            // Coverage goes through the same confidence-coefficient formatter as the coefficient
            // above, while the body's labels use SForm.get_Coverage_String. A change to either
            // formatter therefore affects the header and the body differently.
            double v2 = (double)varValTable[VAR.d_BS_WND_NORMAL_COVERAGE];
            string s2 = SForm.get_Confidence_Coefficient_String(v2) + "%";
            pTab[0] = "Coverage   ";
            pTab[1] = s2.TrimStart(c1);
            outputF.PrintLine(pTab, wTab, normalTab, color, aliTab);

            // This k is the same value the body reads, and the body prints its next-k UPL rows
            // only when it exceeds 1.
            int v3 = (int)varValTable[VAR.i_BS_WND_NORMAL_K];
            pTab[0] = "Different or Future K Values   ";
            pTab[1] = v3.ToString();
            outputF.PrintLine(pTab, wTab, normalTab, color, aliTab);

            // An empty heading of size 12 closes the options block and separates it from the body
            // output that follows.
            outputF.PrintHeading("", 12, Color.Brown);
        }

        //============================================================
        //    BS_WND_Normal_Body
        //============================================================

        public void menuBS_WND_Normal_Body(double[] raw_dataArray,
                                           double[] raw_detectArray,
                                           string columnName,
                                           IOutputFormatter outputF,
                                           VarValTable varValTable)
        {
            // The body method reads its options once, up front. poe mirrors the full-precision
            // flag and goes to every SForm.get_String call, so all numeric cells follow that one
            // setting. v2 is k, v3 the confidence coefficient and v4 the coverage, and these three
            // feed every limit calculation below.
            Boolean v1 = (Boolean)varValTable[VAR.b_FULL_PRECISION];
            Boolean poe = v1;
            int v2 = (int)varValTable[VAR.i_BS_WND_NORMAL_K];
            double v3 = (double)varValTable[VAR.d_BS_WND_NORMAL_CC];
            double v4 = (double)varValTable[VAR.d_BS_WND_NORMAL_COVERAGE];

            // The raw length is kept for the second data/detect length check made just before the
            // statistics rows are printed.
            int raw_count = raw_dataArray.Length;

            Boolean ok_normal = false;

            double[] xArray;
            int count, non_detect_count;
            double[] pData = null;
            double[] pDetect = null;

            double var_1;
            double DL_min, DL_max;
            double[] data_array;
            double var_2, data_min, data_max, mean, sd;
            double var_6;

            double Shapiro_Wilk_Statistic;
            double Shapiro_Wilk_Critical;

            string CC_String = SForm.get_Confidence_Coefficient_String(v3);
            string Coverage_String = SForm.get_Coverage_String(v4);

            // Both counts come from the raw array. non_detect_count is recomputed from the cleaned
            // flags once non-detects are known to be present, and that later value is the one
            // printed.
            count = PStat.calc_Number_Observations(raw_dataArray);
            non_detect_count = PStat.get_No_Observation_Count(count, raw_dataArray);

            int fix_count;
            string[] messageArray;
            // ScoutFix yields fix_count, pData and pDetect, and every later statistic uses these
            // cleaned arrays and fix_count. The raw arrays serve only the length checks and the
            // hand-off for data without non-detects; messageArray is not read here.
            DC.ScoutFix(
                                raw_dataArray,
                                raw_detectArray,
                                out fix_count,
                                out pData,
                                out pDetect,
                                out messageArray);

            // A data column longer than its detect-flag column cannot be paired element by
            // element. The method logs an error naming the column and returns before writing any
            // output.
            if (raw_dataArray.Length > raw_detectArray.Length)
            {
                LogMessage.LogError(
                "Encountered problems with non-detects column: " + columnName + ". Check the data!");
                return;
            }

            // If no nondetect
            //
            if (NDStat.get_Nondetect_Count(fix_count, pDetect) == 0)
            {
                // With zero non-detects the whole report comes from BS_FULL_Normal_Body, which
                // receives the raw data array rather than the ScoutFix output. Nothing from this
                // method is printed in that case.
                BS_FULL_Normal_Body(raw_dataArray, columnName,
                    poe, v2, v3, v4, outputF);

                return;
            }


            //------------- Data set contains Non-Detects --------------

            non_detect_count = NDStat.get_Nondetect_Count(fix_count, pDetect);

            int detect_n = NDStat.get_Detect_Count(fix_count, pDetect);
            // Percentage of non-detects among the cleaned observations. For example, 3 non-detects
            // with fix_count 12 gives 25.0, printed later as "25.00%".
            double percent_Non_Detect = (100.0 * non_detect_count) / fix_count;

            // These are the smallest and largest values among the non-detect entries of the
            // cleaned data. They are reported as the non-detect range in the raw statistics block.
            DL_min = NDStat.calc_Minimum_Nondetect(fix_count, pData, pDetect);
            DL_max = NDStat.calc_Maximum_Nondetect(fix_count, pData, pDetect);

            // data_array holds detected values only. Its minimum, maximum, mean and SD, and all
            // distribution tests below, are therefore sized by detect_n, not fix_count.
            data_array = Transform.get_Observed_Data_Array(fix_count, pData, pDetect);
            data_min = GStat.calc_Minimum(detect_n, data_array);
            data_max = GStat.calc_Maximum(detect_n, data_array);
            mean = GStat.calc_Mean(detect_n, data_array);
            sd = GStat.calc_Standard_Deviation(detect_n, mean, data_array);
            // The result of the normality test on the detected values drives the "appear Normal /
            // not Normal" line further down.
            ok_normal = Test.is_Normal_Distribution(detect_n, data_array);

            Boolean ok_gamma = Test.is_Gamma_Distribution(detect_n, data_array);
            Boolean ok_app_gamma = Test.is_Approximate_Gamma_Distribution(detect_n, data_array);

            xArray = Transform.get_Log_Transformed_Array(detect_n, data_array);

            Boolean ok_lognormal = Test.is_Lognormal_Distribution(detect_n, xArray);
            // Sample size picks the goodness-of-fit test: 50 or fewer detects use Shapiro-Wilk,
            // more use Lilliefors, both at 0.95, which the report labels "5%". The Shapiro_Wilk_*
            // variables hold whichever test ran. The printing code repeats the same detect_n <= 50
            // test to choose matching labels, so detect_n 51 prints Lilliefors rows.
            if (detect_n <= 50)
            {
                Shapiro_Wilk_Statistic = GOF.calc_Shapiro_Wilk_Test(detect_n, data_array);
                Shapiro_Wilk_Critical = GOF.calc_Shapiro_Wilk_Critical(detect_n, 0.95);
            }
            else
            {
                Shapiro_Wilk_Statistic = GOF.calc_Lilliefors_Test(detect_n, data_array);
                Shapiro_Wilk_Critical = GOF.calc_Lilliefors_Critical(detect_n, 0.95);
            }


            // DL/2 Substitution Method
            //
            double[] DL_Over_2_Array =
                     Transform.get_DL_Over_2_Array(fix_count, pData, pDetect);
            // The DL/2 array covers all fix_count entries, detects and non-detects alike. Its mean
            // and SD are therefore based on the full cleaned sample, unlike the detected-only mean
            // and SD above.
            double mean_DL_Over_2 =
                     GStat.calc_Mean(fix_count, DL_Over_2_Array);
            double sd_DL_Over_2 =
                     GStat.calc_Standard_Deviation(fix_count, mean_DL_Over_2, DL_Over_2_Array);

            // Holders for the DL/2 results. var_3 is the percentile at the chosen coefficient, and
            // var_1, var_2 and var_6 are the 90, 95 and 99 percent percentiles. var_4 and var_5
            // are the next-k limits. var_7 is the out value written by every calc_Normal_UTL call
            // in this method, so it holds whatever the latest of those calls produced.
            double upl_val, var_3;
            double var_4, utl_val;
            double var_5, var_7;

            // (1 - alpha) % UTL with selected coverage
            //
            utl_val = UBS.calc_Normal_UTL(fix_count,
                    mean_DL_Over_2, sd_DL_Over_2, v4, v3, out var_7);

            // (1-alpha) % UPL
            //
            upl_val = UBS.calc_Normal_UPL(fix_count,
                    mean_DL_Over_2, sd_DL_Over_2, v3);

            // Percentile at the user's own coefficient. It is printed only when that coefficient
            // differs from the three fixed levels computed next.
            var_3 = UBS.calc_Normal_Percentile(fix_count,
                    mean_DL_Over_2, sd_DL_Over_2, v3);

            // 90, 95, 99%
            //
            var_1 = UBS.calc_Normal_Percentile(fix_count,
                    mean_DL_Over_2, sd_DL_Over_2, 0.90);
            var_2 = UBS.calc_Normal_Percentile(fix_count,
                    mean_DL_Over_2, sd_DL_Over_2, 0.95);
            var_6 = UBS.calc_Normal_Percentile(fix_count,
                    mean_DL_Over_2, sd_DL_Over_2, 0.99);

            // Next k observations
            //
            var_4 = UBS.calc_Normal_UPL_Next_K_Observations(fix_count, v2, mean_DL_Over_2, sd_DL_Over_2, v3);
            // Limit for the mean of the next v2 observations, alongside var_4 for each single one
            // of them. Both are computed whatever v2 is, but they are printed only when v2 exceeds
            // 1.
            var_5 = UBS.calc_Normal_UP_Mean_Next_K_Observations(fix_count, v2, mean_DL_Over_2, sd_DL_Over_2, v3);



            // MLE Method
            //

            // Default values
            //

            Boolean can_do_MLE = false;

            // MLE results start as NaN and stay NaN when can_Calc_MLE returns false. The printing
            // code tests can_do_MLE and writes a single not-applicable row instead, so these NaNs
            // are never formatted.
            double mean_MLE = Double.NaN;
            double sd_MLE = Double.NaN;

            double MLE_UTL = Double.NaN, MLE_UPL = Double.NaN;
            double MLE_Z_Percentile = Double.NaN;
            double MLE_Next_K_UPL = Double.NaN;
            double MLE_Next_K_UPL_Mean_Future = Double.NaN;

            double MLE_Z_90 = Double.NaN;
            double MLE_Z_95 = Double.NaN;
            double MLE_Z_99 = Double.NaN;

            // checking whether MLE can be calculated.
            //
            if (can_do_MLE = Test.can_Calc_MLE(fix_count,
                                                   pData, pDetect))
            {
                // Calculated values
                //

                mean_MLE = MLE.calc_MLE_Mean(fix_count,
                                                    pData, pDetect);
                // Inside this branch the MLE mean and SD take the place of the DL/2 estimates in
                // the same UBS calls. Each MLE row therefore matches a DL/2 row computed from
                // different estimates.
                sd_MLE = MLE.calc_MLE_Stdv(fix_count,
                                                  pData, pDetect);

                MLE_UTL = UBS.calc_Normal_UTL(fix_count,
                                   mean_MLE, sd_MLE, v4, v3, out var_7);

                MLE_UPL = UBS.calc_Normal_UPL(
                                   fix_count, mean_MLE, sd_MLE, v3);

                MLE_Z_Percentile = UBS.calc_Normal_Percentile(
                                   fix_count, mean_MLE, sd_MLE, v3);

                MLE_Z_90 = UBS.calc_Normal_Percentile(
                                   fix_count, mean_MLE, sd_MLE, 0.90);
                MLE_Z_95 = UBS.calc_Normal_Percentile(
                                   fix_count, mean_MLE, sd_MLE, 0.95);
                MLE_Z_99 = UBS.calc_Normal_Percentile(
                                   fix_count, mean_MLE, sd_MLE, 0.99);

                MLE_Next_K_UPL =
                   UBS.calc_Normal_UPL_Next_K_Observations(fix_count,
                                       v2, mean_MLE, sd_MLE, v3);

                MLE_Next_K_UPL_Mean_Future =
                   UBS.calc_Normal_UP_Mean_Next_K_Observations(fix_count,
                                       v2, mean_MLE, sd_MLE, v3);
            }

            // KM Method
            //

            double mean_KM = KM.calc_Kaplan_Meier_Mean(fix_count,
                                                 pData, pDetect);

            // Kaplan-Meier estimates are computed with no applicability check, unlike MLE, and
            // feed the same UBS limit and percentile calls. KM_SEM is only printed and enters no
            // limit.
            double sd_KM = KM.calc_Kaplan_Meier_Standard_Deviation(fix_count,
                                                 pData, pDetect);

            double KM_SEM = KM.calc_Kaplan_Meier_SEM(fix_count,
                                                 pData, pDetect);

            double KM_UTL = UBS.calc_Normal_UTL(fix_count,
                                   mean_KM, sd_KM, v4, v3, out var_7);

            double KM_UPL = UBS.calc_Normal_UPL(
                                   fix_count, mean_KM, sd_KM, v3);

            double KM_Z_Percentile = UBS.calc_Normal_Percentile(
                                   fix_count, mean_KM, sd_KM, v3);

            double KM_Z_90 = UBS.calc_Normal_Percentile(
                               fix_count, mean_KM, sd_KM, 0.90);
            double KM_Z_95 = UBS.calc_Normal_Percentile(
                               fix_count, mean_KM, sd_KM, 0.95);
            double KM_Z_99 = UBS.calc_Normal_Percentile(
                               fix_count, mean_KM, sd_KM, 0.99);

            double KM_Next_K_UPL =
                  UBS.calc_Normal_UPL_Next_K_Observations(fix_count,
                                 v2, mean_KM, sd_KM, v3);

            double KM_Next_K_UPL_Mean_Future =
                  UBS.calc_Normal_UP_Mean_Next_K_Observations(fix_count,
                                 v2, mean_KM, sd_KM, v3);

            // The Chebyshev UPL is the only limit taken straight from pData and pDetect rather
            // than from a mean and SD computed here. It appears only in the KM block.
            double KM_Chebyshev_UPL = UBS.calc_KM_Chebyshev_UPL(
                                        fix_count, v3,
                                        pData, pDetect);
            //==============================================================
            //                     Write Out Results
            //==============================================================

            object[] pTab = new object[1];

            // There are two layouts: wTab1 and the *1 tables for one-cell title rows, and wTab2
            // and the *2 tables for two-cell label/value rows. headerColor1 and aliTab1 are
            // changed in place further down, and each change holds for every later title until it
            // is changed again.
            int[] wTab1 = { 6 };
            FontStyle[] style1 = { FontStyle.Bold };
            Color[] headerColor1 = { Color.Black };
            Char[] aliTab1 = { 'l' };

            int[] wTab2 = { 5, 1 };
            FontStyle[] style2 = new FontStyle[2];
            Color[] headerColor2 = { Color.Black, Color.Black };
            Char[] aliTab2 = { 'r', 'l' };
            aliTab1[0] = 'l';

            object[] pTab2 = new object[2];

            // The column name is framed by blank bold rows so each column's report starts visibly
            // apart.
            pTab[0] = "";
            outputF.PrintLine(pTab, wTab1, style1, headerColor1, aliTab1);

            // Column name
            //
            pTab[0] = columnName;
            outputF.PrintLine(pTab, wTab1, style1, headerColor1, aliTab1);

            pTab[0] = "";
            outputF.PrintLine(pTab, wTab1, style1, headerColor1, aliTab1);


            // For regular background stats
            //
            aliTab1[0] = 'c';
            // From here section titles print centered, because aliTab1 was switched to 'c' just
            // before. The *2a tables repeat the values of the *2 tables but are separate arrays,
            // used for the raw-statistics rows.
            pTab2 = new object[2];
            int[] wTab2a = { 5, 1 };
            FontStyle[] style2a = new FontStyle[2];
            Color[] headerColor2a = { Color.Black, Color.Black };
            Char[] aliTab2a = { 'r', 'l' };


            if (raw_count > raw_detectArray.Length)
            {
                LogMessage.LogError(
                   "Encountered problems with non-detects column: " + columnName + ". Check the data!");
                return;
            }

            pTab[0] = "Raw Statistics";
            outputF.PrintLine(pTab, wTab1, style1, headerColor1, aliTab1);

            pTab2[0] = "Total Number of Data";
            // The total is the cleaned count from ScoutFix, which may differ from the raw array
            // length.
            pTab2[1] = fix_count;
            outputF.PrintLine(pTab2, wTab2a, style2a, headerColor2a, aliTab2a);

            pTab2[0] = "Number of Non-Detect Data";
            pTab2[1] = non_detect_count;
            outputF.PrintLine(pTab2, wTab2a, style2a, headerColor2a, aliTab2a);

            pTab2[0] = "Number of Detected Data";
            pTab2[1] = detect_n;
            outputF.PrintLine(pTab2, wTab2a, style2a, headerColor2a, aliTab2a);

            pTab2[0] = "Minimum Detected";
            pTab2[1] = SForm.get_String(poe, data_min);
            outputF.PrintLine(pTab2, wTab2a, style2a, headerColor2a, aliTab2a);

            pTab2[0] = "Maximum Detected";
            pTab2[1] = SForm.get_String(poe, data_max);
            outputF.PrintLine(pTab2, wTab2a, style2a, headerColor2a, aliTab2a);

            pTab2[0] = "Percent Non-Detects";
            // "F2" gives two fixed decimals, e.g. 25 becomes "25.00%". The decimal separator
            // follows the current culture, because no culture is passed.
            pTab2[1] = (percent_Non_Detect.ToString("F2")) + "%";
            outputF.PrintLine(pTab2, wTab2a, style2a, headerColor2a, aliTab2a);

            pTab2[0] = "Minimum Non-detect";
            pTab2[1] = SForm.get_String(poe, DL_min);
            outputF.PrintLine(pTab2, wTab2a, style2a, headerColor2a, aliTab2a);

            pTab2[0] = "Maximum Non-detect";
            pTab2[1] = SForm.get_String(poe, DL_max);
            outputF.PrintLine(pTab2, wTab2a, style2a, headerColor2a, aliTab2a);

            // validate.Failed_Data_With_NDs receives the column name and outputF. When it returns
            // true the method stops here, so the counts and ranges are printed but the mean, SD,
            // test and method blocks are not.
            if (validate.Failed_Data_With_NDs(fix_count, pData, pDetect, columnName, outputF))
            {
                return;
            }

            pTab2[0] = "Mean of Detected Data";
            pTab2[1] = SForm.get_String(poe, mean);
            outputF.PrintLine(pTab2, wTab2a, style2a, headerColor2a, aliTab2a);

            pTab2[0] = "SD of Detected Data";
            pTab2[1] = SForm.get_String(poe, sd);
            outputF.PrintLine(pTab2, wTab2a, style2a, headerColor2a, aliTab2a);


            // Additional test results
            //
            outputF.PrintSubHeading("", 6, Color.Brown);
            // Further checks on the data with non-detects are written by validate.Data_With_NDs
            // between a brown subheading and a blank row.
            validate.Data_With_NDs(fix_count, pData, pDetect, outputF);

            pTab[0] = "";
            outputF.PrintLine(pTab, wTab1, style1, headerColor1, aliTab1);

            // Normality test results
            //
            pTab[0] = "Normal Distribution Test with Detected Values Only";
            outputF.PrintLine(pTab, wTab1, style1, headerColor1, aliTab1);

            // Shapiro-Wilk / Lilliefors Test
            //
            if (detect_n <= 50)
            {
                pTab2[0] = "Shapiro Wilk Test Statistic";
                pTab2[1] = SForm.get_String(poe, Shapiro_Wilk_Statistic);
                outputF.PrintLine(pTab2, wTab2, style2, headerColor2, aliTab2);
            }
            else
            {
                pTab2[0] = "Lilliefors Test Statistic";
                pTab2[1] = SForm.get_String(poe, Shapiro_Wilk_Statistic);
                outputF.PrintLine(pTab2, wTab2, style2, headerColor2, aliTab2);
            }

            if (detect_n <= 50)
            {
                pTab2[0] = "5% Shapiro Wilk Critical Value";
                pTab2[1] = SForm.get_String(poe, Shapiro_Wilk_Critical);
            }
            else
            {
                pTab2[0] = "5% Lilliefors Critical Value";
                pTab2[1] = SForm.get_String(poe, Shapiro_Wilk_Critical);
            }

            outputF.PrintLine(pTab2, wTab2, style2, headerColor2, aliTab2);

            // The verdict comes from the detected-only normality test computed earlier. Its color
            // is set by writing headerColor1[0], and that color stays until the next title resets
            // it to brown.
            if (ok_normal == true)
            {
                pTab[0] = "Data appear Normal at 5% Significance Level";
                headerColor1[0] = Color.Blue;
            }
            else
            {
                pTab[0] = "Data not Normal at 5% Significance Level";
                headerColor1[0] = Color.Red;
            }

            outputF.PrintLine(pTab, wTab1, style1, headerColor1, aliTab1);

            //     DL/2 Substitution Method and MLE Method Stats
            //
            outputF.PrintSubHeading("", 6, Color.Brown);

            pTab[0] = "Background Statistics Assuming Normal Distribution";
            // The colour is reset to brown for the section title and the DL/2 title below it.
            // After the DL/2 note it is set to black, so the MLE and KM titles print black.
            headerColor1[0] = Color.Brown;
            outputF.PrintLine(pTab, wTab1, style1, headerColor1, aliTab1);

            outputF.PrintSubHeading("", 6, Color.Brown);

            //     DL/2 Substitution Method Stats
            //
            pTab[0] = "DL/2 Substitution Method";
            outputF.PrintLine(pTab, wTab1, style1, headerColor1, aliTab1);

            pTab2[0] = "Mean";
            pTab2[1] = SForm.get_String(poe, mean_DL_Over_2);
            outputF.PrintLine(pTab2, wTab2, style2, headerColor2, aliTab2);

            pTab2[0] = "SD";
            pTab2[1] = SForm.get_String(poe, sd_DL_Over_2);
            outputF.PrintLine(pTab2, wTab2, style2, headerColor2, aliTab2);

            pTab2[0] = "Tolerance Factor K";
            pTab2[1] = SForm.get_String(poe, var_7);
            outputF.PrintLine(pTab2, wTab2, style2, headerColor2, aliTab2);

            // Label parts are joined with no separators, so any spacing between the coefficient,
            // "% UTL" and the coverage comes from the strings SForm returns.
            pTab2[0] = CC_String + "% UTL" + Coverage_String + "% Coverage";
            pTab2[1] = SForm.get_String(poe, utl_val);
            outputF.PrintLine(pTab2, wTab2, style2, headerColor2, aliTab2);

            pTab2[0] = CC_String + "% UPL (t)";
            pTab2[1] = SForm.get_String(poe, upl_val);
            outputF.PrintLine(pTab2, wTab2, style2, headerColor2, aliTab2);

            pTab2[0] = "90% Percentile (z)";
            pTab2[1] = SForm.get_String(poe, var_1);
            outputF.PrintLine(pTab2, wTab2, style2, headerColor2, aliTab2);

            pTab2[0] = "95% Percentile (z)";
            pTab2[1] = SForm.get_String(poe, var_2);
            outputF.PrintLine(pTab2, wTab2, style2, headerColor2, aliTab2);

            pTab2[0] = "99% Percentile (z)";
            pTab2[1] = SForm.get_String(poe, var_6);
            outputF.PrintLine(pTab2, wTab2, style2, headerColor2, aliTab2);

            // The DL/2 note prints left-aligned in red, then alignment goes back to 'c' and the
            // color to black. Later titles depend on this restore.
            aliTab1[0] = 'l';
            pTab[0] = "Note: DL/2 is not a recommended method.";
            headerColor1[0] = Color.Red;
            outputF.PrintLine(pTab, wTab1, style1, headerColor1, aliTab1);
            aliTab1[0] = 'c';

            pTab[0] = "";
            headerColor1[0] = Color.Black;

            // This is an exact double comparison. The extra percentile row appears only when v3 is
            // not exactly one of the three fixed levels already printed. For example, 0.975 adds a
            // row while 0.95 does not.
            if (v3 != 0.90 && v3 != 0.95 && v3 != 0.99)
            {
                pTab2[0] = CC_String + "% Percentile (z)";
                pTab2[1] = SForm.get_String(poe, var_3);
                outputF.PrintLine(pTab2, wTab2, style2, headerColor2, aliTab2);
            }

            // Next-k rows are skipped when k is 1 or less; the same gate is repeated in the MLE
            // and KM blocks.
            if (v2 > 1)
            {
                pTab2[0] = CC_String + "% UPL for Next " + v2.ToString() + " Observations";
                pTab2[1] = SForm.get_String(poe, var_4);
                outputF.PrintLine(pTab2, wTab2, style2, headerColor2, aliTab2);

                pTab2[0] = CC_String + "% UPL for Mean of " + v2.ToString() + " Observations";
                pTab2[1] = SForm.get_String(poe, var_5);
                outputF.PrintLine(pTab2, wTab2, style2, headerColor2, aliTab2);
            }


            //     MLE Method Stats
            //
            outputF.PrintSubHeading("", 6, Color.Brown);

            pTab[0] = "Maximum Likelihood Estimate (MLE) Method";
            outputF.PrintLine(pTab, wTab1, style1, headerColor1, aliTab1);

            // The MLE block's content depends on the applicability check made during computation.
            // It is either the full set of rows or one row with an empty value cell.
            if (can_do_MLE)
            {
                pTab2[0] = "Mean";
                pTab2[1] = SForm.get_String(poe, mean_MLE);
                outputF.PrintLine(pTab2, wTab2, style2, headerColor2, aliTab2);

                pTab2[0] = "SD";
                pTab2[1] = SForm.get_String(poe, sd_MLE);
                outputF.PrintLine(pTab2, wTab2, style2, headerColor2, aliTab2);

                pTab2[0] = CC_String + "% UTL" + Coverage_String + "% Coverage";
                pTab2[1] = SForm.get_String(poe, MLE_UTL);
                outputF.PrintLine(pTab2, wTab2, style2, headerColor2, aliTab2);

                pTab2[0] = CC_String + "% UPL (t)";
                pTab2[1] = SForm.get_String(poe, MLE_UPL);
                outputF.PrintLine(pTab2, wTab2, style2, headerColor2, aliTab2);

                pTab2[0] = "90% Percentile (z)";
                pTab2[1] = SForm.get_String(poe, MLE_Z_90);
                outputF.PrintLine(pTab2, wTab2, style2, headerColor2, aliTab2);

                pTab2[0] = "95% Percentile (z)";
                pTab2[1] = SForm.get_String(poe, MLE_Z_95);
                outputF.PrintLine(pTab2, wTab2, style2, headerColor2, aliTab2);

                pTab2[0] = "99% Percentile (z)";
                pTab2[1] = SForm.get_String(poe, MLE_Z_99);
                outputF.PrintLine(pTab2, wTab2, style2, headerColor2, aliTab2);


                if (v3 != 0.90 && v3 != 0.95 && v3 != 0.99)
                {
                    pTab2[0] = CC_String + "% Percentile (z)";
                    pTab2[1] = SForm.get_String(poe, MLE_Z_Percentile);
                    outputF.PrintLine(pTab2, wTab2, style2, headerColor2, aliTab2);
                }

                if (v2 > 1)
                {
                    pTab2[0] = CC_String + "% UPL for Next " + v2.ToString() + " Observations";
                    pTab2[1] = SForm.get_String(poe, MLE_Next_K_UPL);
                    outputF.PrintLine(pTab2, wTab2, style2, headerColor2, aliTab2);

                    pTab2[0] = CC_String + "% UPL for Mean of " + v2.ToString() + " Observations";
                    pTab2[1] = SForm.get_String(poe, MLE_Next_K_UPL_Mean_Future);
                    outputF.PrintLine(pTab2, wTab2, style2, headerColor2, aliTab2);
                }
            }
            else
            {
                pTab2[0] = "MLE Method is Not Appliable for This Data";
                pTab2[1] = "";
                outputF.PrintLine(pTab2, wTab2, style2, headerColor2, aliTab2);
            }

            // KM Method
            //
            outputF.PrintSubHeading("", 6, Color.Brown);
            // The KM block is always printed and adds an SE of Mean row and a Chebyshev UPL row
            // that the other methods lack.
            pTab[0] = "Kaplan-Meier (KM) Method";
            outputF.PrintLine(pTab, wTab1, style1, headerColor1, aliTab1);

            pTab2[0] = "Mean";
            pTab2[1] = SForm.get_String(poe, mean_KM);
            outputF.PrintLine(pTab2, wTab2, style2, headerColor2, aliTab2);

            pTab2[0] = "SD";
            pTab2[1] = SForm.get_String(poe, sd_KM);
            outputF.PrintLine(pTab2, wTab2, style2, headerColor2, aliTab2);

            pTab2[0] = "SE of Mean";
            pTab2[1] = SForm.get_String(poe, KM_SEM);
            outputF.PrintLine(pTab2, wTab2, style2, headerColor2, aliTab2);


            // Unlike the DL/2 and MLE UTL labels, this one inserts "with" between "% UTL" and the
            // coverage string.
            pTab2[0] = CC_String + "% UTL with" + Coverage_String + "% Coverage";
            pTab2[1] = SForm.get_String(poe, KM_UTL);
            outputF.PrintLine(pTab2, wTab2, style2, headerColor2, aliTab2);

            pTab2[0] = CC_String + "% KM UPL (t)";
            pTab2[1] = SForm.get_String(poe, KM_UPL);
            outputF.PrintLine(pTab2, wTab2, style2, headerColor2, aliTab2);

            pTab2[0] = CC_String + "% KM Chebyshev UPL";
            pTab2[1] = SForm.get_String(poe, KM_Chebyshev_UPL);
            outputF.PrintLine(pTab2, wTab2, style2, headerColor2, aliTab2);

            pTab2[0] = "90% Percentile (z)";
            pTab2[1] = SForm.get_String(poe, KM_Z_90);
            outputF.PrintLine(pTab2, wTab2, style2, headerColor2, aliTab2);

            pTab2[0] = "95% Percentile (z)";
            pTab2[1] = SForm.get_String(poe, KM_Z_95);
            outputF.PrintLine(pTab2, wTab2, style2, headerColor2, aliTab2);

            pTab2[0] = "99% Percentile (z)";
            pTab2[1] = SForm.get_String(poe, KM_Z_99);
            outputF.PrintLine(pTab2, wTab2, style2, headerColor2, aliTab2);

            if (v3 != 0.90 && v3 != 0.95 && v3 != 0.99)
            {
                pTab2[0] = CC_String + "% Percentile (z)";
                pTab2[1] = SForm.get_String(poe, KM_Z_Percentile);
                outputF.PrintLine(pTab2, wTab2, style2, headerColor2, aliTab2);
            }

            if (v2 > 1)
            {
                pTab2[0] = CC_String + "% UPL for Next " + v2.ToString() + " Observations";
                pTab2[1] = SForm.get_String(poe, KM_Next_K_UPL);
                outputF.PrintLine(pTab2, wTab2, style2, headerColor2, aliTab2);

                pTab2[0] = CC_String + "% UPL for Mean of " + v2.ToString() + " Observations";
                pTab2[1] = SForm.get_String(poe, KM_Next_K_UPL_Mean_Future);
                outputF.PrintLine(pTab2, wTab2, style2, headerColor2, aliTab2);
            }

            pTab[0] = "";
            pTab[0] = "";
            // Closes the column's report with a blank title row and a brown subheading, separating
            // it from whatever is written next.
            outputF.PrintLine(pTab, wTab1, style1, headerColor1, aliTab1);

            headerColor1[0] = Color.Blue;
            outputF.PrintSubHeading("", 6, Color.Brown);
        }

        //============================================================
        //    BS_WND_Gamma_Header
        //============================================================

        public void menuBS_WND_Gamma_Header(string fileName, IOutputFormatter outputF, VarValTable varValTable)
        {
            // Same layout and formatting rules as the normal header: regular-style option rows and
            // leading-space trimming. It reads the gamma coefficient and coverage keys and prints
            // no k row.
            object[] pTab = new object[2];

            int[] wTab = { 3, 9 };
            FontStyle[] styleTab = { FontStyle.Bold, FontStyle.Bold };
            FontStyle[] normalTab = new FontStyle[2];
            Color[] headerColor = { Color.Brown, Color.Brown };
            Color[] color = { Color.Black, Color.Black };

            Char[] aliTab = { 'r', 'l' };

            pTab[0] = "";
            pTab[1] = "Gamma Background Statistics for Data Sets with Non-Detects";
            outputF.PrintLine(pTab, wTab, styleTab, headerColor, aliTab);

            pTab[0] = "User Selected Options";
            pTab[1] = "";
            outputF.PrintLine(pTab, wTab, styleTab, color, aliTab);

            pTab[0] = "From File   ";
            pTab[1] = fileName;
            outputF.PrintLine(pTab, wTab, normalTab, color, aliTab);

            pTab[0] = "Full Precision   ";
            pTab[1] = (Boolean)varValTable[VAR.b_FULL_PRECISION] ? "ON" : "OFF";
            outputF.PrintLine(pTab, wTab, normalTab, color, aliTab);

            // Gamma settings are stored under their own keys, so the normal and gamma reports can
            // use different coefficients and coverages.
            double v1 = (double)varValTable[VAR.d_BS_WND_GAMMA_CC];
            string s = SForm.get_Confidence_Coefficient_String(v1) + "%";
            char[] c1 = { ' ' };
            pTab[0] = "Confidence Coefficient   ";
            pTab[1] = s.TrimStart(c1);
            outputF.PrintLine(pTab, wTab, normalTab, color, aliTab);

            double v2 = (double)varValTable[VAR.d_BS_WND_GAMMA_COVERAGE];
            string s2 = SForm.get_Confidence_Coefficient_String(v2) + "%";
            pTab[0] = "Coverage   ";
            pTab[1] = s2.TrimStart(c1);
            outputF.PrintLine(pTab, wTab, normalTab, color, aliTab);

            // The same size-12 empty heading as in the normal header ends the options block.
            outputF.PrintHeading("", 12, Color.Brown);
        }

    }

}
