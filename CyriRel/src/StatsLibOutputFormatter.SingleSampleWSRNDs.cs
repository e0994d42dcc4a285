/*
 * Builds report blocks for single-sample hypothesis tests on data with non-detects, writing each
 * row through an IOutputFormatter as parallel arrays of cell text, integers, font styles, colours
 * and lOrR characters. The Wilcoxon signed rank body reads its settings from a VarValTable and
 * derives counts and summary values through ScoutLib. It then picks the test statistic, critical
 * value and p-value by sample size and Form_Code, and prints raw statistics followed by the
 * hypothesis block and its conclusion. The percentile header prints the user's options for the
 * percentile test from its own VarValTable keys. The only state is in local arrays that are reused
 * and changed between PrintLine calls, so the order of the prints decides the colour and lOrR
 * value each row gets.
 */
using System;
using System.Drawing;
using ScoutLib;

namespace CyriRel
{
	/// <summary>
	/// Output block formatter for the GUI GeoStat analyses.
	/// </summary>
	public partial class StatsLibOutputFormatter
	{
        /// <summary>
        /// Output body for the single sample Wilcoxon Signed Rank Test output
        /// </summary>
        /// <param name="DataArray">Original Raw Data</param>
        /// <param name="DetectArray">Original Detect Data</param>
        /// <param name="ColumnName">Name of the Variable</param>
        /// <param name="outputF">Output stream</param>
        /// <param name="varValTable">Table of Variable Values</param>
        public void menuHT_SS_WND_WSR_Body(double[] DataArray,
                                           double[] DetectArray,
                                           string ColumnName,
                                           IOutputFormatter outputF,
                                           VarValTable varValTable)
        {
            // These casts unbox the table entries, so each key must hold a boxed value of exactly
            // that type (bool, double or int). A boxed int under a double key, for example, throws
            // InvalidCastException.
            bool b_Full_Precision = (bool)varValTable[VAR.b_FULL_PRECISION];

            // cc feeds alpha (alpha = 1 - cc, so cc = 0.95 gives alpha = 0.05) and is passed to
            // every critical-value call below.
            double cc     = (double)varValTable[VAR.d_HT_SS_WND_WSR_CC];
            // p is the limit that the counts, T-plus, T-minus and variance are measured against,
            // and it is printed in every H0 line. Form_Code 2 shifts it to p + s.
            double p      = (double)varValTable[VAR.d_HT_SS_WND_WSR_COMPLIMIT];
            double s      = (double)varValTable[VAR.d_HT_SS_WND_WSR_SUBDIFF];
            // Form_Code chooses the hypothesis form: 0 tests H0 median <= p, 1 tests median >= p,
            // 2 tests median >= p + s, and 3 is two-sided. Each later block tests it with a
            // separate if, so a value outside 0 to 3 runs none of them and leaves the test values
            // NaN.
            int Form_Code = (int)varValTable[VAR.i_HT_SS_WND_WSR_FORM_CODE];

            //
            // Local variables.
            //
            double alpha              = 1.0 - cc;   // ALPHA used in the calculations

            // Local variables.
            //
            int    no_Data_Count     = 0;
            // distinct_Count is printed only and plays no part in the test itself.
            int    distinct_Count    = 0;
            // nData is assigned twice below. The second value, taken from the fixed array, is the
            // one every statistic, the n > 20 split and the report use.
            int    nData             = 0;   // Number of observations.
            int    nDetect           = 0;
            int    nNondetect        = 0;

            // These counts and the T values are taken against p, or against p + s when Form_Code
            // is 2. The report labels them accordingly.
            int    nAbove            = 0; // compliance analysis Number above compliance limit
            int    nBelow            = 0; //                    Number below
            int    nEqual            = 0; //                    Number equal

            // True means H0 is not rejected; each branch below sets it by comparing the test value
            // with the critical value.
            bool   bDoNotRejectH0    = false;     // do not reject H0
            // Set from minND < maxND. When true, a closing note about non-detects is printed at
            // the end of the output.
            bool   bHaveNonDetect    = false;    // multiple Non-Detect values

            // All statistics start as NaN, so any value that no branch assigns keeps NaN when
            // printed.
            double mean              = Double.NaN;
            double sd                = Double.NaN;
            double med               = Double.NaN;    // median of the sample.
            double minND             = Double.NaN;    // minimum non-detect.
            double maxND             = Double.NaN;    // maximum non-detect.
            double minD              = Double.NaN;    // minimum detect.
            double maxD              = Double.NaN;    // maximum detect.
            double percND            = Double.NaN;    // percent nondetects in the case of left censored data.

            // tmpStat receives the varTplus result that each large-sample z statistic is built
            // from. but and tau hold the values printed as T-plus and T-minus.
            double tmpStat           = Double.NaN;
            double but               = Double.NaN;
            double tau               = Double.NaN;

            // criticalValue serves the one-sided forms and the large-sample two-sided form. Only
            // the small-sample two-sided case fills criticalValLow and criticalValUpper instead.
            double testStatistic     = Double.NaN;
            double criticalValue     = Double.NaN;
            double pValue            = Double.NaN;
            double criticalValLow    = Double.NaN;
            double criticalValUpper  = Double.NaN;

            //
            // Setup and logic for reporting
            //
            int[] intArray = { 6 };
            // The single-cell row arrays are shared by every one-cell PrintLine in the method.
            // Writes to colorArray[0] and lOrR[0] further down therefore carry over to all
            // following one-cell lines.
            FontStyle[] styleArray = { FontStyle.Bold };
            Color[] colorArray = { Color.Black };
            char[] lOrR = { 'l' };

            //
            // Sample with non-detects
            //
            nData = ScoutLib.PStat.calc_Number_Observations(DataArray);
            // This first nData is the count over the raw DataArray and is used only to get the
            // missing-value count.
            no_Data_Count = ScoutLib.PStat.get_No_Observation_Count(nData, DataArray);
            ScoutLib.PStat.get_No_Observation_Count(nData, DataArray);
            // The fixed data and detect arrays are built in parallel from the raw pair, and every
            // later call works on them rather than on DataArray and DetectArray.
            double[] dataArray_YNoData = ScoutLib.PStat.get_Scout_Fix_Data_Array(nData, DataArray, DetectArray);
            double[] detectArray_YNoData = ScoutLib.PStat.get_Scout_Fix_Detect_Array(nData, DataArray, DetectArray);
            // nData is recomputed from the fixed array. This value is the n behind percND, the
            // large/small split and the "Number of Valid Data" row.
            nData = ScoutLib.PStat.calc_Number_Observations(dataArray_YNoData);
            // DataArray2 is passed with nDetect rather than nData to the mean, SD and median
            // calls, and the report labels those three as detected-data statistics.
            double[] DataArray2 = ScoutLib.Transform.get_Observed_Data_Array(nData, dataArray_YNoData, detectArray_YNoData);
            nDetect = ScoutLib.NDStat.get_Detect_Count(nData, detectArray_YNoData);
            nNondetect = ScoutLib.NDStat.get_Nondetect_Count(nData, detectArray_YNoData);
            distinct_Count = ScoutLib.Calc.Distinct_Count(nData, dataArray_YNoData);

            mean = ScoutLib.GStat.calc_Mean(nDetect, DataArray2);      // mean of detected data
            // The SD call takes the mean computed on the line above, so the mean must be computed
            // first.
            sd = ScoutLib.GStat.calc_Standard_Deviation(nDetect, mean, DataArray2);      // standard deviation of detected data
            med = ScoutLib.GStat.calc_Median(nDetect, DataArray2);      // median of detected data

            // The non-detect and detect extremes are printed as raw statistics. minND and maxND
            // also decide bHaveNonDetect, and maxND is quoted in the closing note.
            minND = ScoutLib.NDStat.calc_Minimum_Nondetect(nData, dataArray_YNoData, detectArray_YNoData); // minimum non-detect
            maxND = ScoutLib.NDStat.calc_Maximum_Nondetect(nData, dataArray_YNoData, detectArray_YNoData); // maximum non-detect
            minD = ScoutLib.NDStat.calc_Minimum_Detect(nData, dataArray_YNoData, detectArray_YNoData);     // minimum detected
            maxD = ScoutLib.NDStat.calc_Maximum_Detect(nData, dataArray_YNoData, detectArray_YNoData);     // maximum detected

            // 100.0 makes this a floating division: 1 non-detect in 3 observations gives 33.333…,
            // printed as "33.33%". With integer arithmetic it would be 33.
            percND = (100.0 * nNondetect) / nData;
            // True only when at least two different non-detect values exist. Equal values, or NaN
            // from either call, make the comparison false.
            bHaveNonDetect = minND < maxND;

            //
            // Array operators on the data
            //
            double[] WSR_DL_Over_2_Array = ScoutLib.HT.get_WSR_DL_Over_2_Array(nData, dataArray_YNoData, detectArray_YNoData);

            // Form_Code 2 measures everything against p + s: with p = 10 and s = 2, the counts and
            // T values compare each observation with 12. Every other code uses p.
            if (Form_Code == 2)
            {
                // The below, equal and above counts, T-plus and T-minus all come from the same
                // threshold and the same WSR_DL_Over_2_Array, so they describe one consistent
                // comparison.
                nBelow = ScoutLib.HT.calc_Single_Sample_Count_Below(nData, (p + s), WSR_DL_Over_2_Array);
                nEqual = ScoutLib.HT.calc_Single_Sample_Count_Equal(nData, (p + s), WSR_DL_Over_2_Array);
                nAbove = ScoutLib.HT.calc_Single_Sample_Count_Above(nData, (p + s), WSR_DL_Over_2_Array);
                but = ScoutLib.HT.calc_Wilcoxon_Signed_Rank_Tplus_Value(nData, (p + s), WSR_DL_Over_2_Array);
                tau = ScoutLib.HT.calc_Wilcoxon_Signed_Rank_Tminus_Value(nData, (p + s), WSR_DL_Over_2_Array);
            }
            else
            {
                nBelow = ScoutLib.HT.calc_Single_Sample_Count_Below(nData, p, WSR_DL_Over_2_Array);
                nEqual = ScoutLib.HT.calc_Single_Sample_Count_Equal(nData, p, WSR_DL_Over_2_Array);
                nAbove = ScoutLib.HT.calc_Single_Sample_Count_Above(nData, p, WSR_DL_Over_2_Array);
                but = ScoutLib.HT.calc_Wilcoxon_Signed_Rank_Tplus_Value(nData, p, WSR_DL_Over_2_Array);
                tau = ScoutLib.HT.calc_Wilcoxon_Signed_Rank_Tminus_Value(nData, p, WSR_DL_Over_2_Array);
            }

            //
            // Sample sizes and results
            //
            if (nData > 20)   // large sample size
            {
                // The large-sample path is taken only for n > 20, so n = 21 lands here and n = 20
                // takes the small-sample path. Each form standardises T-plus with the varTplus
                // result into a z value and compares it with a critical value derived from cc.
                if (Form_Code == 0)     // or LC_FORM_1_CODE
                {
                    tmpStat = ScoutLib.HT.calc_Wilcoxon_Signed_Rank_varTplus(nData, p, WSR_DL_Over_2_Array);
                    testStatistic = ScoutLib.HT.calc_Wilcoxon_Signed_Rank_Large_Test_Statistic_Form_1(nData, but, tmpStat);
                    criticalValue = ScoutLib.HT.calc_Wilcoxon_Signed_Rank_Large_Critical_Value_Form1(cc);
                    pValue = ScoutLib.HT.calc_Wilcoxon_Signed_Rank_Large_P_Value_Form1(testStatistic);
                    // Code 0 keeps H0 only when z is strictly below the critical value; equality
                    // rejects.
                    bDoNotRejectH0 = testStatistic < criticalValue;
                }
                if (Form_Code == 1)     // LC_FORM_2_CODE
                {
                    tmpStat = ScoutLib.HT.calc_Wilcoxon_Signed_Rank_varTplus(nData, p, WSR_DL_Over_2_Array);
                    testStatistic = ScoutLib.HT.calc_Wilcoxon_Signed_Rank_Large_Test_Statistic_Form_2(nData, but, tmpStat);
                    criticalValue = ScoutLib.HT.calc_Wilcoxon_Signed_Rank_Large_Critical_Value_Form2(cc);
                    pValue = ScoutLib.HT.calc_Wilcoxon_Signed_Rank_Large_P_Value_Form2(testStatistic);
                    // Codes 1 and 2 mirror code 0: H0 is kept only when z is strictly above the
                    // critical value.
                    bDoNotRejectH0 = testStatistic > criticalValue;
                }
                if (Form_Code == 2)     // LC_FORM_3_CODE
                {
                    // The variance for code 2 uses p + s, the same shifted limit that but was
                    // computed with, so the statistic and its variance refer to one threshold.
                    tmpStat = ScoutLib.HT.calc_Wilcoxon_Signed_Rank_varTplus(nData, (p + s), WSR_DL_Over_2_Array);
                    testStatistic = ScoutLib.HT.calc_Wilcoxon_Signed_Rank_Large_Test_Statistic_Form_2(nData, but, tmpStat);
                    criticalValue = ScoutLib.HT.calc_Wilcoxon_Signed_Rank_Large_Critical_Value_Form2(cc);
                    pValue = ScoutLib.HT.calc_Wilcoxon_Signed_Rank_Large_P_Value_Form2(testStatistic);
                    bDoNotRejectH0 = testStatistic > criticalValue;
                }
                if (Form_Code == 3)     // LC_2_SIDED_CODE
                {
                    tmpStat = ScoutLib.HT.calc_Wilcoxon_Signed_Rank_varTplus(nData, p, WSR_DL_Over_2_Array);
                    testStatistic = ScoutLib.HT.calc_Wilcoxon_Signed_Rank_Large_Test_Statistic_2_Sided(nData, but, tmpStat);
                    criticalValue = ScoutLib.HT.calc_Wilcoxon_Signed_Rank_Large_Critical_Value_2_Sided(cc);
                    // The two-sided p-value is computed from both one-sided z statistics (the Form
                    // 1 and Form 2 functions), not from the testStatistic assigned just above.
                    pValue = ScoutLib.HT.calc_Wilcoxon_Signed_Rank_Large_P_Value_2_Sided(
                                      ScoutLib.HT.calc_Wilcoxon_Signed_Rank_Large_Test_Statistic_Form_1(nData, but, tmpStat),
                                      ScoutLib.HT.calc_Wilcoxon_Signed_Rank_Large_Test_Statistic_Form_2(nData, but, tmpStat));
                    // H0 is kept when the absolute z value is strictly below the two-sided
                    // critical value.
                    bDoNotRejectH0 = Math.Abs(testStatistic) < criticalValue;
                }
            }
            else    // small to medium sample size
            {
                // Small samples use T-plus itself as the test value for every form, so no variance
                // is computed on this path.
                testStatistic = but;
                if (Form_Code == 0)     // LC_FORM_1_CODE
                {
                    criticalValue = ScoutLib.HT.calc_Wilcoxon_Signed_Rank_Small_Critical_Value_Form1(nData, cc);
                    // The small-sample p-value calls take p, except for code 2, which passes p + s
                    // to match its shifted T-plus.
                    pValue = ScoutLib.HT.calc_Wilcoxon_Signed_Rank_Small_P_Value_Form1(nData, p, WSR_DL_Over_2_Array);
                    bDoNotRejectH0 = testStatistic < criticalValue;
                }
                if (Form_Code == 1)     // LC_FORM_2_CODE
                {
                    criticalValue = ScoutLib.HT.calc_Wilcoxon_Signed_Rank_Small_Critical_Value_Form2(nData, cc);
                    pValue = ScoutLib.HT.calc_Wilcoxon_Signed_Rank_Small_P_Value_Form2(nData, p, WSR_DL_Over_2_Array);
                    bDoNotRejectH0 = testStatistic > criticalValue;
                }
                if (Form_Code == 2)     // LC_FORM_3_CODE
                {
                    criticalValue = ScoutLib.HT.calc_Wilcoxon_Signed_Rank_Small_Critical_Value_Form2(nData, cc);
                    pValue = ScoutLib.HT.calc_Wilcoxon_Signed_Rank_Small_P_Value_Form2(nData, (p + s), WSR_DL_Over_2_Array);
                    bDoNotRejectH0 = testStatistic > criticalValue;
                }
                if (Form_Code == 3)     // LC_2_SIDED_CODE
                {
                    // The two-sided small-sample case needs a lower and an upper bound instead of
                    // a single criticalValue, which stays NaN here.
                    criticalValLow = ScoutLib.HT.calc_Wilcoxon_Signed_Rank_Small_Critical_Value_2_Sided_Lower(nData, cc);
                    criticalValUpper = ScoutLib.HT.calc_Wilcoxon_Signed_Rank_Small_Critical_Value_2_Sided_Upper(nData, cc);
                    pValue = ScoutLib.HT.calc_Wilcoxon_Signed_Rank_Small_P_Value_2_Sided(nData, p, WSR_DL_Over_2_Array);
                    // H0 is kept only when T-plus lies strictly between the bounds; a value equal
                    // to either bound rejects.
                    bDoNotRejectH0 = (criticalValLow < testStatistic) && (testStatistic < criticalValUpper);
                }
            }

            //
            // Print the output.
            //
            object[] lineArray = new object[1];

            // The heading is a blank line, the column name and another blank line, printed with
            // the single-cell settings (bold, black, lOrR 'l').
            lineArray[0] = "";
            outputF.PrintLine(lineArray, intArray, styleArray, colorArray, lOrR);
            lineArray[0] = ColumnName;
            outputF.PrintLine(lineArray, intArray, styleArray, colorArray, lOrR);
            lineArray[0] = "";
            outputF.PrintLine(lineArray, intArray, styleArray, colorArray, lOrR);

            //
            // Print the output.
            //
            lOrR[0] = 'c';
            // lOrR[0] was just set to 'c', and single-cell lines keep that value until a
            // hypothesis block sets it back to 'l'.
            lineArray[0] = "Single Sample Wilcoxon Signed Rank Test";
            outputF.PrintLine(lineArray, intArray, styleArray, colorArray, lOrR);
            lineArray[0] = "";
            outputF.PrintLine(lineArray, intArray, styleArray, colorArray, lOrR);

            lineArray[0] = "Raw Statistics";
            outputF.PrintLine(lineArray, intArray, styleArray, colorArray, lOrR);

            //
            // Setup and logic for reporting
            //
            object[] stringArray = new object[2];
            // The two-cell name/value rows use their own arrays. styleArray2 keeps the default
            // enum value 0 (FontStyle.Regular) for both cells.
            int[] intArray2 = new int[2] { 4, 1 };
            FontStyle[] styleArray2 = new FontStyle[2];
            Color[] colorArray2 = new Color[2] { Color.Black, Color.Black };
            char[] lOrR2 = new char[2] { 'r', 'l' };

            //
            // Print the output.
            //
            stringArray[0] = "Number of Valid Data";
            // Counts are cast to double so SForm.get_String formats them through the same
            // b_Full_Precision path as the measured values.
            stringArray[1] = ScoutLib.SForm.get_String(b_Full_Precision, (double)nData);
            outputF.PrintLine(stringArray, intArray2, styleArray2, colorArray2, lOrR2);

            // The missing-values row appears only when the raw array had missing entries.
            if (no_Data_Count > 0)
            {
                stringArray[0] = "Number of Missing Values";
                stringArray[1] = ScoutLib.SForm.get_String(b_Full_Precision, (double)no_Data_Count);
                outputF.PrintLine(stringArray, intArray2, styleArray2, colorArray2, lOrR2);
            }

            stringArray[0] = "Number of Distinct Data";
            stringArray[1] = ScoutLib.SForm.get_String(b_Full_Precision, (double)distinct_Count);
            outputF.PrintLine(stringArray, intArray2, styleArray2, colorArray2, lOrR2);

            stringArray[0] = "Number of Non-Detect Data";
            stringArray[1] = ScoutLib.SForm.get_String(b_Full_Precision, (double)nNondetect);
            outputF.PrintLine(stringArray, intArray2, styleArray2, colorArray2, lOrR2);

            stringArray[0] = "Number of Detected Data";
            stringArray[1] = ScoutLib.SForm.get_String(b_Full_Precision, (double)nDetect);
            outputF.PrintLine(stringArray, intArray2, styleArray2, colorArray2, lOrR2);

            stringArray[0] = "Percent Non-Detects";
            // Percent non-detects always uses two fixed decimals, whatever b_Full_Precision is set
            // to.
            stringArray[1] = percND.ToString("F2") + "%";
            outputF.PrintLine(stringArray, intArray2, styleArray2, colorArray2, lOrR2);

            stringArray[0] = "Minimum Non-detect";
            stringArray[1] = ScoutLib.SForm.get_String(b_Full_Precision, minND);
            outputF.PrintLine(stringArray, intArray2, styleArray2, colorArray2, lOrR2);

            stringArray[0] = "Maximum Non-detect";
            stringArray[1] = ScoutLib.SForm.get_String(b_Full_Precision, maxND);
            outputF.PrintLine(stringArray, intArray2, styleArray2, colorArray2, lOrR2);

            stringArray[0] = "Minimum Detected";
            stringArray[1] = ScoutLib.SForm.get_String(b_Full_Precision, minD);
            outputF.PrintLine(stringArray, intArray2, styleArray2, colorArray2, lOrR2);

            stringArray[0] = "Maximum Detected";
            stringArray[1] = ScoutLib.SForm.get_String(b_Full_Precision, maxD);
            outputF.PrintLine(stringArray, intArray2, styleArray2, colorArray2, lOrR2);

            stringArray[0] = "Mean of Detected Data";
            stringArray[1] = ScoutLib.SForm.get_String(b_Full_Precision, mean);
            outputF.PrintLine(stringArray, intArray2, styleArray2, colorArray2, lOrR2);

            stringArray[0] = "Median of Detected Data";
            stringArray[1] = ScoutLib.SForm.get_String(b_Full_Precision, med);
            outputF.PrintLine(stringArray, intArray2, styleArray2, colorArray2, lOrR2);

            stringArray[0] = "SD of Detected Data";
            stringArray[1] = ScoutLib.SForm.get_String(b_Full_Precision, sd);
            outputF.PrintLine(stringArray, intArray2, styleArray2, colorArray2, lOrR2);

            // For code 2 the labels gain "+ S" because the counts were taken against p + s.
            if (Form_Code == 2)
            {
                stringArray[0] = "Number Above Limit + S";
            }
            else
            {
                stringArray[0] = "Number Above Limit";
            }
            stringArray[1] = ScoutLib.SForm.get_String(b_Full_Precision, (double)nAbove);
            outputF.PrintLine(stringArray, intArray2, styleArray2, colorArray2, lOrR2);

            if (Form_Code == 2)
            {
                stringArray[0] = "Number Equal Limit + S";
            }
            else
            {
                stringArray[0] = "Number Equal Limit";
            }
            stringArray[1] = ScoutLib.SForm.get_String(b_Full_Precision, (double)nEqual);
            outputF.PrintLine(stringArray, intArray2, styleArray2, colorArray2, lOrR2);

            if (Form_Code == 2)
            {
                stringArray[0] = "Number Below Limit + S";
            }
            else
            {
                stringArray[0] = "Number Below Limit";
            }
            stringArray[1] = ScoutLib.SForm.get_String(b_Full_Precision, (double)nBelow);
            outputF.PrintLine(stringArray, intArray2, styleArray2, colorArray2, lOrR2);

            // T-plus and T-minus are printed for every form and sample size.
            stringArray[0] = "T-plus";
            stringArray[1] = ScoutLib.SForm.get_String(b_Full_Precision, but);
            outputF.PrintLine(stringArray, intArray2, styleArray2, colorArray2, lOrR2);

            stringArray[0] = "T-minus";
            stringArray[1] = ScoutLib.SForm.get_String(b_Full_Precision, tau);
            outputF.PrintLine(stringArray, intArray2, styleArray2, colorArray2, lOrR2);

            // Report the conclusion at alpha.
            //
            lineArray[0] = "";
            // This blank line still prints with lOrR 'c'.
            outputF.PrintLine(lineArray, intArray, styleArray, colorArray, lOrR);
            // Each of the four blocks prints H0, the test value, the critical value(s), the
            // p-value and a colour-coded conclusion. They share one layout and differ in H0 text,
            // inequality signs and, for code 3, the critical rows.
            if (Form_Code == 0)     // LC_FORM_1_CODE
            {
                // lOrR returns to 'l' here. Because the array is shared, the p-value comparison
                // and the non-detect note also print with 'l'.
                lOrR[0] = 'l';
                lineArray[0] = "H0: Site Median <= " + ScoutLib.SForm.get_String(b_Full_Precision, p).Trim() + "   (Form 1)";
                outputF.PrintLine(lineArray, intArray, styleArray, colorArray, lOrR);
                lineArray[0] = "";
                outputF.PrintLine(lineArray, intArray, styleArray, colorArray, lOrR);

                // The label switches at the same n > 20 cut as the computation, so "Large Sample
                // z-Test Value" appears only when testStatistic is a z value.
                if (nData > 20)   // large sample size
                {
                    stringArray[0] = "Large Sample z-Test Value";
                }
                else   // small to medium sample size
                {
                    stringArray[0] = "Test Value";
                }
                stringArray[1] = ScoutLib.SForm.get_String(b_Full_Precision, testStatistic);
                outputF.PrintLine(stringArray, intArray2, styleArray2, colorArray2, lOrR2);

                //
                // tell the critical value.
                stringArray[0] = "Critical Value (" + ScoutLib.SForm.get_String(false, alpha).Trim() + ")";
                // The label formats alpha with get_String(false, …), ignoring b_Full_Precision,
                // while the critical value itself follows that setting.
                stringArray[1] = ScoutLib.SForm.get_String(b_Full_Precision, criticalValue);
                outputF.PrintLine(stringArray, intArray2, styleArray2, colorArray2, lOrR2);

                // tell the P value.
                stringArray[0] = "P-Value";
                stringArray[1] = ScoutLib.SForm.get_String(b_Full_Precision, pValue);
                outputF.PrintLine(stringArray, intArray2, styleArray2, colorArray2, lOrR2);
                lineArray[0] = "";
                outputF.PrintLine(lineArray, intArray, styleArray, colorArray, lOrR);

                // tell the conclusion at alpha.
                lineArray[0] = "Conclusion with Alpha = " + ScoutLib.SForm.get_String(false, alpha).Trim();
                outputF.PrintLine(lineArray, intArray, styleArray, colorArray, lOrR);
                if (bDoNotRejectH0)     //  Do Not Reject H0
                {
                    // Blue marks a kept H0 and red a rejection. colorArray[0] stays set, so the
                    // following single-cell lines print in that colour until it is changed again.
                    colorArray[0] = Color.Blue;
                    lineArray[0] = "   Do Not Reject H0, Conclude Mean/Median <= " + ScoutLib.SForm.get_String(b_Full_Precision, p).Trim();
                }
                else
                {
                    colorArray[0] = Color.Red;
                    lineArray[0] = "   Reject H0, Conclude Mean/Median > " + ScoutLib.SForm.get_String(b_Full_Precision, p).Trim();
                }
                outputF.PrintLine(lineArray, intArray, styleArray, colorArray, lOrR);
            }

            if (Form_Code == 1)     // LC_FORM_2_CODE
            {
                lOrR[0] = 'l';
                // Code 1 reverses the direction: H0 is median >= p, and rejection concludes median
                // < p.
                lineArray[0] = "H0: Site Median >= " + ScoutLib.SForm.get_String(b_Full_Precision, p).Trim() + "   (Form 2)";
                outputF.PrintLine(lineArray, intArray, styleArray, colorArray, lOrR);
                lineArray[0] = "";
                outputF.PrintLine(lineArray, intArray, styleArray, colorArray, lOrR);

                if (nData > 20)   // large sample size
                {
                    stringArray[0] = "Large Sample z-Test Value";
                }
                else   // small to medium sample size
                {
                    stringArray[0] = "Test Value";
                }
                stringArray[1] = ScoutLib.SForm.get_String(b_Full_Precision, testStatistic);
                outputF.PrintLine(stringArray, intArray2, styleArray2, colorArray2, lOrR2);

                //
                // tell the critical value.
                stringArray[0] = "Critical Value (" + ScoutLib.SForm.get_String(false, alpha).Trim() + ")";
                stringArray[1] = ScoutLib.SForm.get_String(b_Full_Precision, criticalValue);
                outputF.PrintLine(stringArray, intArray2, styleArray2, colorArray2, lOrR2);

                // tell the P value.
                stringArray[0] = "P-Value";
                stringArray[1] = ScoutLib.SForm.get_String(b_Full_Precision, pValue);
                outputF.PrintLine(stringArray, intArray2, styleArray2, colorArray2, lOrR2);
                lineArray[0] = "";
                outputF.PrintLine(lineArray, intArray, styleArray, colorArray, lOrR);

                // tell the conclusion at alpha.
                lineArray[0] = "Conclusion with Alpha = " + ScoutLib.SForm.get_String(false, alpha).Trim();
                outputF.PrintLine(lineArray, intArray, styleArray, colorArray, lOrR);
                if (bDoNotRejectH0)     //  Do Not Reject H0
                {
                    colorArray[0] = Color.Blue;
                    lineArray[0] = "   Do Not Reject H0, Conclude Mean/Median >= " + ScoutLib.SForm.get_String(b_Full_Precision, p).Trim();
                }
                else
                {
                    colorArray[0] = Color.Red;
                    lineArray[0] = "   Reject H0, Conclude Mean/Median < " + ScoutLib.SForm.get_String(b_Full_Precision, p).Trim();
                }
                outputF.PrintLine(lineArray, intArray, styleArray, colorArray, lOrR);
            }

            if (Form_Code == 2)     // LC_FORM_3_CODE
            {
                lOrR[0] = 'l';
                // Code 2 shows the limit and S as two separate numbers rather than their sum, and
                // it shares the "(Form 2)" tag with code 1.
                lineArray[0] = "H0: Site Median >= " + ScoutLib.SForm.get_String(b_Full_Precision, p).Trim() + " + " + ScoutLib.SForm.get_String(b_Full_Precision, s).Trim() + " (Form 2)";
                outputF.PrintLine(lineArray, intArray, styleArray, colorArray, lOrR);
                lineArray[0] = "";
                outputF.PrintLine(lineArray, intArray, styleArray, colorArray, lOrR);

                if (nData > 20)   // large sample size
                {
                    stringArray[0] = "Large Sample z-Test Value";
                }
                else      // small to medium sample size
                {
                    stringArray[0] = "Test Value";
                }
                stringArray[1] = ScoutLib.SForm.get_String(b_Full_Precision, testStatistic);
                outputF.PrintLine(stringArray, intArray2, styleArray2, colorArray2, lOrR2);

                //
                // tell the critical value.
                stringArray[0] = "Critical Value (" + ScoutLib.SForm.get_String(false, alpha).Trim() + ")";
                stringArray[1] = ScoutLib.SForm.get_String(b_Full_Precision, criticalValue);
                outputF.PrintLine(stringArray, intArray2, styleArray2, colorArray2, lOrR2);

                // tell the P value.
                stringArray[0] = "P-Value";
                stringArray[1] = ScoutLib.SForm.get_String(b_Full_Precision, pValue);
                outputF.PrintLine(stringArray, intArray2, styleArray2, colorArray2, lOrR2);
                lineArray[0] = "";
                outputF.PrintLine(lineArray, intArray, styleArray, colorArray, lOrR);

                // tell the conclusion at alpha.
                lineArray[0] = "Conclusion with Alpha = " + ScoutLib.SForm.get_String(false, alpha).Trim();
                outputF.PrintLine(lineArray, intArray, styleArray, colorArray, lOrR);
                if (bDoNotRejectH0)     //  Do Not Reject H0
                {
                    colorArray[0] = Color.Blue;
                    lineArray[0] = "  Do Not Reject H0, Conclude Mean/Median >= " + ScoutLib.SForm.get_String(b_Full_Precision, p).Trim() + " + " + ScoutLib.SForm.get_String(b_Full_Precision, s).Trim();
                }
                else
                {
                    colorArray[0] = Color.Red;
                    lineArray[0] = "  Reject H0, Conclude Mean/Median < " + ScoutLib.SForm.get_String(b_Full_Precision, p).Trim() + " + " + ScoutLib.SForm.get_String(b_Full_Precision, s).Trim();
                }
                outputF.PrintLine(lineArray, intArray, styleArray, colorArray, lOrR);
            }

            if (Form_Code == 3)     // LC_2_SIDED_CODE
            {
                lOrR[0] = 'l';
                // Code 3 has no form tag. Its conclusion reports equality, or "<>" when H0 is
                // rejected.
                lineArray[0] = "H0: Site Median = " + ScoutLib.SForm.get_String(b_Full_Precision, p).Trim();
                outputF.PrintLine(lineArray, intArray, styleArray, colorArray, lOrR);
                lineArray[0] = "";
                outputF.PrintLine(lineArray, intArray, styleArray, colorArray, lOrR);

                if (nData > 20)  // large sample size
                {
                    stringArray[0] = "Large Sample z-Test Value";
                }
                else   // small to medium sample size
                {
                    stringArray[0] = "Test Value";
                }
                stringArray[1] = ScoutLib.SForm.get_String(b_Full_Precision, testStatistic);
                outputF.PrintLine(stringArray, intArray2, styleArray2, colorArray2, lOrR2);

                //
                // tell the critical value.
                if (nData > 20)   // large sample size
                {
                    // A large two-sided test prints a single critical value for |z| under alpha.
                    stringArray[0] = "Two-Sided Critical Value (" + ScoutLib.SForm.get_String(false, alpha).Trim() + ")";
                    stringArray[1] = ScoutLib.SForm.get_String(b_Full_Precision, criticalValue);
                    outputF.PrintLine(stringArray, intArray2, styleArray2, colorArray2, lOrR2);
                }
                else   // small to medium sample size
                {
                    //
                    // Small sample size special
                    stringArray[0] = "Lower Critical Value (" + ScoutLib.SForm.get_String(false, (alpha / 2.0)).Trim() + ")";
                    // A small two-sided test prints both bounds and labels each with alpha / 2:
                    // for alpha = 0.05 both labels read 0.025.
                    stringArray[1] = ScoutLib.SForm.get_String(b_Full_Precision, criticalValLow);
                    outputF.PrintLine(stringArray, intArray2, styleArray2, colorArray2, lOrR2);

                    stringArray[0] = "Upper Critical Value (" + ScoutLib.SForm.get_String(false, (alpha / 2.0)).Trim() + ")";
                    stringArray[1] = ScoutLib.SForm.get_String(b_Full_Precision, criticalValUpper);
                    outputF.PrintLine(stringArray, intArray2, styleArray2, colorArray2, lOrR2);
                }

                // tell the P value.
                stringArray[0] = "P-Value";
                stringArray[1] = ScoutLib.SForm.get_String(b_Full_Precision, pValue);
                outputF.PrintLine(stringArray, intArray2, styleArray2, colorArray2, lOrR2);
                lineArray[0] = "";
                outputF.PrintLine(lineArray, intArray, styleArray, colorArray, lOrR);

                // tell the conclusion at alpha.
                lineArray[0] = "Conclusion with Alpha = " + ScoutLib.SForm.get_String(false, alpha).Trim();
                outputF.PrintLine(lineArray, intArray, styleArray, colorArray, lOrR);
                if (bDoNotRejectH0)     //  Do Not Reject H0
                {
                    colorArray[0] = Color.Blue;
                    lineArray[0] = "   Do Not Reject H0, Conclude Mean/Median = " + ScoutLib.SForm.get_String(b_Full_Precision, p).Trim();
                }
                else
                {
                    colorArray[0] = Color.Red;
                    lineArray[0] = "   Reject H0, Conclude Mean/Median <> " + ScoutLib.SForm.get_String(b_Full_Precision, p).Trim();
                }
                outputF.PrintLine(lineArray, intArray, styleArray, colorArray, lOrR);
            }

            // The p-value is compared with alpha independently of bDoNotRejectH0. Blue is used for
            // > and =, red for <. Here alpha follows b_Full_Precision, unlike the conclusion
            // label.
            if (pValue > alpha)
            {
                colorArray[0] = Color.Blue;
                lineArray[0] = "   P-Value > Alpha (" + ScoutLib.SForm.get_String(b_Full_Precision, alpha).Trim() + ")";
            }
            if (pValue < alpha)
            {
                colorArray[0] = Color.Red;
                lineArray[0] = "   P-Value < Alpha (" + ScoutLib.SForm.get_String(b_Full_Precision, alpha).Trim() + ")";
            }
            if (pValue == alpha)
            {
                colorArray[0] = Color.Blue;
                lineArray[0] = "   P-Value = Alpha (" + ScoutLib.SForm.get_String(b_Full_Precision, alpha).Trim() + ")";
            }
            outputF.PrintLine(lineArray, intArray, styleArray, colorArray, lOrR);
            // This blank line inherits whatever colour the comparison just set.
            lineArray[0] = "";
            outputF.PrintLine(lineArray, intArray, styleArray, colorArray, lOrR);

            // The note prints first in blue, then a red line quoting maxND. The arrays are local,
            // so these colour changes end with the call.
            if (bHaveNonDetect)
            {
                lineArray[0] = "";
                outputF.PrintLine(lineArray, intArray, styleArray, colorArray, lOrR);
                colorArray[0] = Color.Blue;
                lineArray[0] = "Dataset contains multiple Non-Detect values!";
                outputF.PrintLine(lineArray, intArray, styleArray, colorArray, lOrR);
                colorArray[0] = Color.Red;
                lineArray[0] = "    All Observations < " + ScoutLib.SForm.get_String(b_Full_Precision, maxND).Trim() + " are treated as Non-Detects";
                outputF.PrintLine(lineArray, intArray, styleArray, colorArray, lOrR);
            }
        }

        /// <summary>
        /// Members carry explicit codes 0 to 15, so reordering them does not change their numeric
        /// values. NONE = 0 is also the value an unassigned UCL_Table field holds.
        /// </summary>
        public enum UCL_Table
        {
            NONE            =  0,
            Student_T       =  1,
            Approximate_Gamma =  2,
            Adjusted_Gamma  =  3,
            Bootstrap_T     =  4,
            Boot_T_OR_Halls =  5,
            Student_T_OR_Modified_T     =  6,
            Student_T_OR_Modified_T_OR_HUCL =  7,
            Halls_Bootstrap =  8,
            HUCL            =  9,
            Cheb_MUVE_95    = 10,
            Cheb_MUVE_975   = 11,
            Cheb_MUVE_99   =  12,
            Cheb_Mean_SD_95 = 13,
            Cheb_Mean_SD_975 =14,
            Cheb_Mean_SD_99  =15
        }

        /// <summary>
        /// Prints the percentile test's title and selected options as two-cell rows. It reads the
        /// PERC keys of the VarValTable, not the WSR keys the body above uses.
        /// </summary>
        public void menuHT_SS_WND_Percentile_Header(string fileName,
                                                    IOutputFormatter outputF,
                                                    VarValTable varValTable)
        {
            //
            // Setup and logic for reporting
            //
            object[] stringArray = new object[2];
            int[] intArray = { 3, 9 };
            FontStyle[] styleArray1 = { FontStyle.Bold, FontStyle.Bold };
            FontStyle[] styleArray2 = new FontStyle[2];
            // Brown is used only for the title row. The "User Selected Options" row is bold but
            // black, and the option rows use the default style with black.
            Color[] colorArray1 = { Color.Brown, Color.Brown };
            Color[] colorArray2 = { Color.Black, Color.Black };
            char[] lOrR = { 'r', 'l' };

            //
            // Print the output.
            //
            stringArray[0] = "";
            stringArray[1] = "Single Sample Percentile Hypothesis Test for Data Sets with Non-Detects";
            outputF.PrintLine(stringArray, intArray, styleArray1, colorArray1, lOrR);

            stringArray[0] = "User Selected Options";
            stringArray[1] = "";
            outputF.PrintLine(stringArray, intArray, styleArray1, colorArray2, lOrR);

            stringArray[0] = "From File   ";
            stringArray[1] = fileName;
            outputF.PrintLine(stringArray, intArray, styleArray2, colorArray2, lOrR);

            stringArray[0] = "Full Precision   ";
            // This unboxes like the body does, so the key must hold a bool, which is shown as ON
            // or OFF.
            stringArray[1] = ((bool)varValTable[VAR.b_FULL_PRECISION]) ? "ON" : "OFF";
            outputF.PrintLine(stringArray, intArray, styleArray2, colorArray2, lOrR);

            double cc = (double)varValTable[VAR.d_HT_SS_WND_PERC_CC];
            // The formatted coefficient gets "%" appended, and leading spaces are trimmed before
            // printing.
            string tmp = (ScoutLib.SForm.get_Confidence_Coefficient_String(cc) + "%");
            stringArray[0] = "Confidence Coefficient   ";
            stringArray[1] = tmp.TrimStart(' ');
            outputF.PrintLine(stringArray, intArray, styleArray2, colorArray2, lOrR);

            double percentile = (double)varValTable[VAR.d_HT_SS_WND_PERC_PERCENTILE];
            stringArray[0] = "Percentile   ";
            // Percentile, S and the action level use three fixed decimals regardless of
            // b_Full_Precision, so 0.95 prints as "0.950".
            stringArray[1] = percentile.ToString("F3");
            outputF.PrintLine(stringArray, intArray, styleArray2, colorArray2, lOrR);

            double substantial_Difference = (double)varValTable[VAR.d_HT_SS_WND_PERC_SUBDIFF];
            stringArray[0] = "Substantial Difference (S)   ";
            stringArray[1] = substantial_Difference.ToString("F3");
            outputF.PrintLine(stringArray, intArray, styleArray2, colorArray2, lOrR);

            double action_Level = (double)varValTable[VAR.d_HT_SS_WND_PERC_COMPLIMIT];
            stringArray[0] = "Action Level   ";
            stringArray[1] = action_Level.ToString("F3");
            outputF.PrintLine(stringArray, intArray, styleArray2, colorArray2, lOrR);

            int Form_Code = (int)varValTable[VAR.i_HT_SS_WND_PERC_FORM_CODE];
            stringArray[0] = "Selected Null Hypothesis   ";
            // For a given Form_Code the null line and the alternative line below are
            // complementary: 0 pairs <= with >, 1 and 2 pair >= with <, and 3 pairs = with !=.
            if (Form_Code == 0) { stringArray[1] = "Selected Percentile <= Action Level (Form 1)"; }
            if (Form_Code == 1) { stringArray[1] = "Selected Percentile >= Action Level (Form 2)"; }
            if (Form_Code == 2) { stringArray[1] = "Selected Percentile >= Action Level + Substantial Difference (Form 2)"; }
            if (Form_Code == 3) { stringArray[1] = "Selected Percentile = Action Level (2 Sided)"; }
            outputF.PrintLine(stringArray, intArray, styleArray2, colorArray2, lOrR);

            stringArray[0] = "Alternative Hypothesis   ";
            if (Form_Code == 0) { stringArray[1] = "Selected Percentile > Action Level (Form 1)"; }
            if (Form_Code == 1) { stringArray[1] = "Selected Percentile < Action Level (Form 2)"; }
            if (Form_Code == 2) { stringArray[1] = "Selected Percentile < Action Level + Substantial Difference (Form 2)"; }
            if (Form_Code == 3) { stringArray[1] = "Selected Percentile != Action Level (2 Sided)"; }
            outputF.PrintLine(stringArray, intArray, styleArray2, colorArray2, lOrR);

        }

        public void menuHT_SS_WND_Percentile_Body(double[] DataArray,
                                                  double[] DetectArray,
                                                  string ColumnName,
                                                  IOutputFormatter outputF,
                                                  VarValTable varValTable)
        {
            // The body reads the same PERC keys as the header plus b_FULL_PRECISION, with the same
            // exact-type unboxing rule.
            bool b_Full_Precision = (bool)varValTable[VAR.b_FULL_PRECISION];

            double cc             = (double)varValTable[VAR.d_HT_SS_WND_PERC_CC];
            double p              = (double)varValTable[VAR.d_HT_SS_WND_PERC_COMPLIMIT];
            double tD             = (double)varValTable[VAR.d_HT_SS_WND_PERC_SUBDIFF];
            double w              = (double)varValTable[VAR.d_HT_SS_WND_PERC_PERCENTILE];
            int Form_Code         = (int)varValTable[VAR.i_HT_SS_WND_PERC_FORM_CODE];
        }
    }
}
