/*
 * Builds a text report of background statistics for one data column that contains non-detects,
 * plus a header listing the options the user chose. The body method reads its settings from a
 * VarValTable, cleans the raw values and detect flags through ScoutLib.DC.ScoutFix, and then works
 * only on the cleaned arrays. If the cleaned data has no non-detects, it hands off to
 * BS_FULL_NonParametric_Body and prints nothing of its own. Otherwise it computes all statistics
 * first, then prints them in a fixed order through an IOutputFormatter. The header method is
 * independent and prints only configuration values.
 */
using System;
using System.Drawing;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using BlockA;

namespace CyriRel
{
    public partial class StatsLibOutputFormatter
    {
        /// <summary>
        /// Computes every value before printing any of it. Output can stop early in three places:
        /// the length check, the hand-off when there are no non-detects, and the validation after
        /// the summary rows. raw_dataArray holds values and raw_detectArray their detect flags.
        /// varValTable must hold each key below, boxed as exactly the type it is cast to.
        /// </summary>
        public void menuBS_WND_NonParametric_Body(double[] raw_dataArray, double[] raw_detectArray, string columnName, IOutputFormatter outputF, VarValTable varValTable)
        {
            // Each unboxing cast throws InvalidCastException if the stored object has another
            // type, for example an int stored under a double key.
            bool bFullPrecision = (bool)varValTable[VAR.b_FULL_PRECISION];
            int iBoot = (int)varValTable[VAR.i_BS_FULL_NP_NBOOT];
            double dCC = (double)varValTable[VAR.d_BS_WND_NP_CC];
            double dCV = (double)varValTable[VAR.d_BS_WND_NP_COVERAGE];
            int iK = (int)varValTable[VAR.i_BS_WND_NP_K];

            bool isData_Normal = false;
            bool isData_Gamma = false;
            bool isData_App_Gamma = false;
            bool isData_Lognormal = false;

            double[] ln_dataArray;
            int length, j;
            double[] varData = null;
            double[] dtData = null;

            double[] detect, nonDetect;
            bool isLogTransformable = false;
            int detectLength, nonDetectLength;
            double nd_pct, maxNonDetect, minND;
            double minDetected, maxDetected, mean, sd, lnMean, lnSD;
            string dCC_String, dCV_String;
            string[] output = null;

            // Formatted once here and reused in every row label below that names the confidence
            // level or the coverage.
            dCC_String = ScoutLib.SForm.get_Confidence_Coefficient_String(dCC);
            dCV_String = ScoutLib.SForm.get_Coverage_String(dCV);


            int n = ScoutLib.PStat.calc_Number_Observations(raw_dataArray);
            ScoutLib.PStat.get_No_Observation_Count(n, raw_dataArray);

            // From here on the cleaned length, varData and dtData are used instead of the raw
            // arrays. The one exception is the no-non-detect hand-off below, which gets
            // raw_dataArray.
            ScoutLib.DC.ScoutFix(raw_dataArray, raw_detectArray, out length, out varData, out dtData, out output);

            // Compares the raw inputs, not the cleaned ones: a values array longer than its flag
            // array is logged as an error and nothing is printed.
            if (raw_dataArray.Length > raw_detectArray.Length)
            {
                LogMessage.LogError("Encountered problems with non-detects column: " + columnName + ". Check the data!");
                return;
            }

            // With zero non-detects the whole report comes from the full-data nonparametric body,
            // using the same precision, bootstrap count, confidence and coverage settings. The K
            // value and the varValTable are not passed on.
            if (ScoutLib.NDStat.get_Nondetect_Count(length, dtData) == 0)
            {
                BS_FULL_NonParametric_Body(raw_dataArray, columnName, bFullPrecision, iBoot, dCC, dCV, outputF);
                return;
            }

            // Copies into new arrays, so the sort below reorders only these copies. varData and
            // dtData keep their original order for the Kaplan-Meier and summary calls that follow.
            // detect holds every cleaned value, not only detected ones.
            detect = new double[length];
            nonDetect = new double[length];
            for (j = 0; j < length; j++)
            {
                detect[j] = varData[j];
                nonDetect[j] = dtData[j];
            }
            // Both arrays are passed over the index range 0 to length-1 so each value stays paired
            // with its flag.
            ScoutLib.Sort.dualsort(0, length - 1, detect, nonDetect);

            nonDetectLength = ScoutLib.NDStat.get_Nondetect_Count(length, dtData);
            detectLength = ScoutLib.NDStat.get_Detect_Count(length, dtData);

            // Percentage of all cleaned observations. For example, 3 non-detects out of 12 gives
            // 25.0, printed as "25.00%".
            nd_pct = (100.0 * nonDetectLength) / length;
            minND = ScoutLib.NDStat.calc_Minimum_Nondetect(length, varData, dtData);
            maxNonDetect = ScoutLib.NDStat.calc_Maximum_Nondetect(length, varData, dtData);
            // The minimum, maximum, mean, SD and distribution tests below all use detectLength as
            // the count over this array, so they describe detected values only.
            double[] rawDetectedArray = ScoutLib.Transform.get_Observed_Data_Array(length, varData, dtData);
            minDetected = ScoutLib.GStat.calc_Minimum(detectLength, rawDetectedArray);
            maxDetected = ScoutLib.GStat.calc_Maximum(detectLength, rawDetectedArray);
            mean = ScoutLib.GStat.calc_Mean(detectLength, rawDetectedArray);
            sd = ScoutLib.GStat.calc_Standard_Deviation(detectLength, mean, rawDetectedArray);

            isData_Normal = ScoutLib.Test.is_Normal_Distribution(detectLength, rawDetectedArray);
            isData_Gamma = ScoutLib.Test.is_Gamma_Distribution(detectLength, rawDetectedArray);
            isData_App_Gamma = ScoutLib.Test.is_Approximate_Gamma_Distribution(detectLength, rawDetectedArray);
            ln_dataArray = ScoutLib.Transform.get_Log_Transformed_Array(detectLength, rawDetectedArray);
            isData_Lognormal = ScoutLib.Test.is_Lognormal_Distribution(detectLength, ln_dataArray);
            // The assignment inside the condition stores the test result for the print step later
            // on. When the test fails, lnMean and lnSD become NaN so they are definitely assigned,
            // but they are never printed in that case.
            if ((isLogTransformable = ScoutLib.Test.is_Log_Transformable(detectLength, rawDetectedArray)))
            {
                ln_dataArray = ScoutLib.Transform.get_Log_Transformed_Array(detectLength, rawDetectedArray);
                lnMean = ScoutLib.GStat.calc_Mean(detectLength, ln_dataArray);
                lnSD = ScoutLib.GStat.calc_Standard_Deviation(detectLength, lnMean, ln_dataArray);
            }
            else
            {
                ln_dataArray = new double[0];
                lnMean = lnSD = double.NaN;
            }

            // order is 1-based, so the UTL is the order-th entry of the sorted copy. For example,
            // order 3 reads detect[2]. An order of 0 or less gives NaN instead of an index error.
            int order = ScoutLib.UBS.calc_UTL_Order(length, dCV, dCC);
            // achievedCC is printed next to the order statistic so the reader can compare it with
            // the requested dCC.
            double achievedCC = ScoutLib.UBS.calc_UTL_Achieve(length, dCV, dCC);
            double utl;
            if (detect != null && order > 0)
            {
                utl = detect[order - 1];
            }
            else
            {
                utl = double.NaN;
            }
            // orderND is compared with order during printing to decide whether a warning is shown.
            int orderND = ScoutLib.UBS.calc_ND_Order(length, nonDetect);
            double nd_upl = ScoutLib.UBS.calc_Nonparametric_UPL(length, dCC, detect);
            double km_mean = ScoutLib.KM.calc_Kaplan_Meier_Mean(length, varData, dtData);
            double km_SD = ScoutLib.KM.calc_Kaplan_Meier_Standard_Deviation(length, varData, dtData);
            double km_SEM = ScoutLib.KM.calc_Kaplan_Meier_SEM(length, varData, dtData);
            double tolFactorK;
            double upl_km_chebyshev = ScoutLib.UBS.calc_KM_Chebyshev_UPL(length, dCC, varData, dtData);
            // tolFactorK is filled only through this out parameter. It is printed in the
            // nonparametric section even though it comes from the Kaplan-Meier normal UTL call.
            double utl_km_z = ScoutLib.UBS.calc_Normal_UTL(length, km_mean, km_SD, dCV, dCC, out tolFactorK);
            double upl_km_z = ScoutLib.UBS.calc_Normal_UPL(length, km_mean, km_SD, dCC);
            double upl_km_z_Next_K = ScoutLib.UBS.calc_Normal_UPL_Next_K_Observations(length, iK, km_mean, km_SD, dCC);
            double up_Mean_km_z_Next_K = ScoutLib.UBS.calc_Normal_UP_Mean_Next_K_Observations(length, iK, km_mean, km_SD, dCC);
            // The percentile at dCC is always computed, but it is printed only when dCC falls
            // strictly between or beyond the fixed 90/95/99 levels.
            double p_km_z = ScoutLib.UBS.calc_Normal_Percentile(length, km_mean, km_SD, dCC);
            double p_km_90 = ScoutLib.UBS.calc_Normal_Percentile(length, km_mean, km_SD, 0.90);
            double p_km_95 = ScoutLib.UBS.calc_Normal_Percentile(length, km_mean, km_SD, 0.95);
            double p_km_99 = ScoutLib.UBS.calc_Normal_Percentile(length, km_mean, km_SD, 0.99);


            // Every PrintLine call takes parallel arrays with one entry per cell: the value, an
            // integer size, a font style, a color and an alignment char ('l', 'r' or 'c').
            // Two-cell rows use sizes 5 and 1, and one-cell rows use 6.
            outputF.PrintLine(new object[] { "" }, new int[] { 6 }, new FontStyle[] { FontStyle.Bold }, new Color[] { Color.Black }, new char[] { 'l' });
            outputF.PrintLine(new object[] { columnName }, new int[] { 6 }, new FontStyle[] { FontStyle.Bold }, new Color[] { Color.Black }, new char[] { 'l' });
            outputF.PrintLine(new object[] { "" }, new int[] { 6 }, new FontStyle[] { FontStyle.Bold }, new Color[] { Color.Black }, new char[] { 'l' });
            // These summary rows are printed before validation, so they appear even when
            // validation below ends the report.
            outputF.PrintLine(new object[] { "Total Number of Data", length }, new int[] { 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });
            outputF.PrintLine(new object[] { "Number of Non-Detect Data", nonDetectLength }, new int[] { 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });
            outputF.PrintLine(new object[] { "Number of Detected Data", detectLength }, new int[] { 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });
            outputF.PrintLine(new object[] { "Minimum Detected", ScoutLib.SForm.get_String(bFullPrecision, minDetected) }, new int[] { 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });
            outputF.PrintLine(new object[] { "Maximum Detected", ScoutLib.SForm.get_String(bFullPrecision, maxDetected) }, new int[] { 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });
            outputF.PrintLine(new object[] { "Percent Non-Detects", nd_pct.ToString("F2") + "%" }, new int[] { 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });
            outputF.PrintLine(new object[] { "Minimum Non-detect", ScoutLib.SForm.get_String(bFullPrecision, minND) }, new int[] { 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });
            outputF.PrintLine(new object[] { "Maximum Non-detect", ScoutLib.SForm.get_String(bFullPrecision, maxNonDetect) }, new int[] { 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });

            // When this check reports a failure, it handles its own output and the rest of the
            // report is skipped, including means, the distribution verdict and all limits.
            if (validate.Failed_Data_With_NDs(length, varData, dtData, columnName, outputF))
            {
                return;
            }

            outputF.PrintLine(new object[] { "Mean of Detected Data", ScoutLib.SForm.get_String(bFullPrecision, mean) }, new int[] { 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });
            outputF.PrintLine(new object[] { "SD of Detected Data", ScoutLib.SForm.get_String(bFullPrecision, sd) }, new int[] { 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });

            // The log-scale rows appear only when the log-transform test passed. This keeps the
            // NaN placeholders out of the output.
            if (isLogTransformable)
            {
                outputF.PrintLine(new object[] { "Mean of Log-Transformed Detected Data", ScoutLib.SForm.get_String(bFullPrecision, lnMean) }, new int[] { 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });
                outputF.PrintLine(new object[] { "SD of Log-Transformed Detected Data", ScoutLib.SForm.get_String(bFullPrecision, lnSD) }, new int[] { 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });
            }

            // display data.
            outputF.PrintSubHeading("", 6, Color.Brown);
            // Prints its view of the data under a blank brown sub-heading, before the distribution
            // verdict.
            validate.Data_With_NDs(length, varData, dtData, outputF);

            // Only the first test that passed is reported, in the order normal, gamma, approximate
            // gamma, lognormal. Data passing both the normal and gamma tests is reported as
            // normal. The gamma line alone is printed in red.
            if (isData_Normal)
            {
                outputF.PrintLine(new object[] { "Data appear Normal at 5% Significance Level" }, new int[] { 6 }, new FontStyle[] { FontStyle.Bold }, new Color[] { Color.Blue }, new char[] { 'c' });
            }
            else if (isData_Gamma)
            {
                outputF.PrintLine(new object[] { "Data appear Gamma Distributed at 5% Significance Level" }, new int[] { 6 }, new FontStyle[] { FontStyle.Bold }, new Color[] { Color.Red }, new char[] { 'c' });
            }
            else if (isData_App_Gamma)
            {
                outputF.PrintLine(new object[] { "Data Follow Appr. Gamma Distribution at 5% Significance Level" }, new int[] { 6 }, new FontStyle[] { FontStyle.Bold }, new Color[] { Color.Blue }, new char[] { 'c' });
            }
            else if (isData_Lognormal)
            {
                outputF.PrintLine(new object[] { "Data appear Lognormal at 5% Significance Level" }, new int[] { 6 }, new FontStyle[] { FontStyle.Bold }, new Color[] { Color.Blue }, new char[] { 'c' });
            }
            else
            {
                outputF.PrintLine(new object[] { "Data do not follow a Discernable Distribution (0.05)" }, new int[] { 6 }, new FontStyle[] { FontStyle.Bold }, new Color[] { Color.Blue }, new char[] { 'c' });
            }

            outputF.PrintLine(new object[] { "" }, new int[] { 6 }, new FontStyle[] { FontStyle.Bold }, new Color[] { Color.Black }, new char[] { 'c' });
            outputF.PrintLine(new object[] { "Nonparametric Background Statistics" }, new int[] { 6 }, new FontStyle[] { FontStyle.Bold }, new Color[] { Color.Black }, new char[] { 'c' });
            outputF.PrintLine(new object[] { "" }, new int[] { 6 }, new FontStyle[] { FontStyle.Bold }, new Color[] { Color.Black }, new char[] { 'c' });
            // Printed unconditionally, so it relies on the out parameter set in the KM normal UTL
            // call above.
            outputF.PrintLine(new object[] { "Tolerance Factor K", ScoutLib.SForm.get_String(bFullPrecision, tolFactorK) }, new int[] { 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });
            outputF.PrintLine(new object[] { dCC_String + "% UTL with" + dCV_String + "% Coverage" }, new int[] { 6 }, new FontStyle[] { FontStyle.Bold }, new Color[] { Color.Brown }, new char[] { 'c' });

            // order is an int but goes through the same get_String formatter as the doubles.
            outputF.PrintLine(new object[] { "Order Statistic", ScoutLib.SForm.get_String(bFullPrecision, order) }, new int[] { 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });
            outputF.PrintLine(new object[] { "Achieved CC", ScoutLib.SForm.get_String(bFullPrecision, achievedCC) }, new int[] { 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });
            outputF.PrintLine(new object[] { "UTL", ScoutLib.SForm.get_String(bFullPrecision, utl) }, new int[] { 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });
            // A non-detect at or above the order used for the UTL is flagged in bold red. For
            // example, with order 10, an orderND of 10 or 11 triggers the warning and 9 does not.
            if (orderND >= order)
            {
                outputF.PrintLine(new object[] { "Warning: Largest Non-detect at Order", ScoutLib.SForm.get_String(bFullPrecision, orderND) }, new int[] { 5, 1 }, new FontStyle[] { FontStyle.Bold, FontStyle.Regular }, new Color[] { Color.Red, Color.Red }, new char[] { 'r', 'l' });
            }
            else
            {
                outputF.PrintLine(new object[] { "Largest Non-detect at Order", ScoutLib.SForm.get_String(bFullPrecision, orderND) }, new int[] { 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });
            }

            outputF.PrintLine(new object[] { "" }, new int[] { 6 }, new FontStyle[] { FontStyle.Bold }, new Color[] { Color.Black }, new char[] { 'c' });
            outputF.PrintLine(new object[] { dCC_String + "% UPL" }, new int[] { 6 }, new FontStyle[] { FontStyle.Bold }, new Color[] { Color.Brown }, new char[] { 'c' });
            // The nonparametric UPL was computed from the sorted copy detect, which holds every
            // value including non-detects.
            outputF.PrintLine(new object[] { dCC_String + "% UPL", ScoutLib.SForm.get_String(bFullPrecision, nd_upl) }, new int[] { 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });

            outputF.PrintLine(new object[] { "" }, new int[] { 6 }, new FontStyle[] { FontStyle.Bold }, new Color[] { Color.Black }, new char[] { 'c' });
            // The KM rows all derive from km_mean and km_SD, which were computed from the unsorted
            // varData and dtData.
            outputF.PrintLine(new object[] { "Kaplan-Meier (KM) Method" }, new int[] { 6 }, new FontStyle[] { FontStyle.Bold }, new Color[] { Color.Brown }, new char[] { 'c' });
            outputF.PrintLine(new object[] { "Mean", ScoutLib.SForm.get_String(bFullPrecision, km_mean) }, new int[] { 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });
            outputF.PrintLine(new object[] { "SD", ScoutLib.SForm.get_String(bFullPrecision, km_SD) }, new int[] { 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });
            outputF.PrintLine(new object[] { "Standard Error of Mean", ScoutLib.SForm.get_String(bFullPrecision, km_SEM) }, new int[] { 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });
            outputF.PrintLine(new object[] { dCC_String + "% UTL" + dCV_String + "% Coverage", ScoutLib.SForm.get_String(bFullPrecision, utl_km_z) }, new int[] { 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });
            outputF.PrintLine(new object[] { dCC_String + "% KM Chebyshev UPL", ScoutLib.SForm.get_String(bFullPrecision, upl_km_chebyshev) }, new int[] { 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });
            outputF.PrintLine(new object[] { dCC_String + "% KM UPL (t)", ScoutLib.SForm.get_String(bFullPrecision, upl_km_z) }, new int[] { 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });
            // The next-K rows appear only for K greater than 1. With K equal to 1 they would
            // repeat the single-observation UPL above, so they are left out.
            if (iK > 1)
            {
                outputF.PrintLine(new object[] { dCC_String + "% KM UPL for Next " + iK.ToString() + " Observations", ScoutLib.SForm.get_String(bFullPrecision, upl_km_z_Next_K) }, new int[] { 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });
                outputF.PrintLine(new object[] { dCC_String + "% KM UPL for Mean of Next " + iK.ToString() + " Observations", ScoutLib.SForm.get_String(bFullPrecision, up_Mean_km_z_Next_K) }, new int[] { 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });
            }

            // These guards slot the dCC percentile row into ascending order among the fixed 90, 95
            // and 99 rows. For example, dCC 0.925 lands between the 90% and 95% rows. Because
            // every comparison is strict, a dCC of exactly 0.90, 0.95 or 0.99 adds no row, since
            // the fixed row already covers that level.
            if (dCC < 0.90)
            {
                outputF.PrintLine(new object[] { dCC_String + "% Percentile (z)", ScoutLib.SForm.get_String(bFullPrecision, p_km_z) }, new int[] { 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });
            }

            outputF.PrintLine(new object[] { "90% KM Percentile (z)", ScoutLib.SForm.get_String(bFullPrecision, p_km_90) }, new int[] { 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });
            if (dCC > 0.90 && dCC < 0.95)
            {
                outputF.PrintLine(new object[] { dCC_String + "% Percentile (z)", ScoutLib.SForm.get_String(bFullPrecision, p_km_z) }, new int[] { 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });
            }

            outputF.PrintLine(new object[] { "95% KM Percentile (z)", ScoutLib.SForm.get_String(bFullPrecision, p_km_95) }, new int[] { 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });
            if (dCC > 0.95 && dCC < 0.99)
            {
                outputF.PrintLine(new object[] { dCC_String + "% Percentile (z)", ScoutLib.SForm.get_String(bFullPrecision, p_km_z) }, new int[] { 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });
            }

            outputF.PrintLine(new object[] { "99% KM Percentile (z)", ScoutLib.SForm.get_String(bFullPrecision, p_km_99) }, new int[] { 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });
            // Any dCC above 0.99 puts its percentile row last, after the 99% row.
            if (dCC > 0.99)
            {
                outputF.PrintLine(new object[] { dCC_String + "% Percentile (z)", ScoutLib.SForm.get_String(bFullPrecision, p_km_z) }, new int[] { 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });
            }
            // A blank row and a brown sub-heading close this column's block, so the next column's
            // output starts separately.
            outputF.PrintLine(new object[] { "" }, new int[] { 6 }, new FontStyle[] { FontStyle.Bold }, new Color[] { Color.Brown }, new char[] { 'c' });
            outputF.PrintSubHeading("", 6, Color.Brown);
        }

        /// <summary>
        /// Prints the title and the user-chosen options as two-cell rows: a right-aligned label and
        /// a left-aligned value. It takes its confidence, coverage, K and bootstrap settings from
        /// the BS_WND_ALL keys, not the BS_WND_NP keys the body reads. The values in varValTable
        /// must be boxed as double, int and bool to match the casts.
        /// </summary>
        public void menuBS_WND_All_Header(string fileName, IOutputFormatter outputF, VarValTable varValTable)
        {
            object[] data;
            int[] template;
            System.Drawing.FontStyle[] fontStyleArray;
            System.Drawing.FontStyle[] dataOneFontStyleArray;

            System.Drawing.Color[] colorArray;
            System.Drawing.Color[] dataOneColorArray;
            char[] charArray;
            double dCC;
            string dCC_String;
            string tS;
            double dCV;
            string dCV_String;
            int v_K;
            int v_B;


            // All rows share this two-cell layout with sizes 3 and 9. Only the font and color
            // arrays change between the title rows and the option rows.
            template = new int[] { 3, 9 };
            fontStyleArray = new System.Drawing.FontStyle[] { FontStyle.Bold, FontStyle.Bold };
            dataOneFontStyleArray = new System.Drawing.FontStyle[] { FontStyle.Regular, FontStyle.Regular };
            colorArray = new System.Drawing.Color[] { Color.Brown, Color.Brown };
            dataOneColorArray = new System.Drawing.Color[] { Color.Black, Color.Black };
            charArray = new char[] { 'r', 'l' };

            // The title row has an empty label cell, so the text sits in the wide value cell in
            // bold brown.
            data = new object[] { "", "General Background Statistics for Data Sets with Non-Detects" };
            outputF.PrintLine(data, template, fontStyleArray, colorArray, charArray);
            data = new object[] { "User Selected Options", "" };
            // Bold like the title but in black, because it pairs fontStyleArray with
            // dataOneColorArray.
            outputF.PrintLine(data, template, fontStyleArray, dataOneColorArray, charArray);
            data = new object[] { "From File   ", fileName };
            outputF.PrintLine(data, template, dataOneFontStyleArray, dataOneColorArray, charArray);
            // Shows the precision flag as ON or OFF instead of the bool's own text.
            data = new object[] { "Full Precision   ", (bool)varValTable[VAR.b_FULL_PRECISION] ? "ON" : "OFF" };
            outputF.PrintLine(data, template, dataOneFontStyleArray, dataOneColorArray, charArray);

            dCC = (double)varValTable[VAR.d_BS_WND_ALL_CC];
            // TrimStart drops any leading spaces from the formatted number before it goes into its
            // left-aligned cell. The "%" is appended first, so only the front of the string is
            // affected.
            dCC_String = ScoutLib.SForm.get_Confidence_Coefficient_String(dCC) + "%";
            char[] chArray = new char[] { ' ' };
            data = new object[] { "Confidence Coefficient   ", dCC_String.TrimStart(chArray) };
            outputF.PrintLine(data, template, dataOneFontStyleArray, dataOneColorArray, charArray);
            dCV = (double)varValTable[VAR.d_BS_WND_ALL_COVERAGE];
            // Coverage goes through the same confidence-coefficient formatter and the same
            // trimming, so both rows are written in one style.
            dCV_String = ScoutLib.SForm.get_Confidence_Coefficient_String(dCV) + "%";
            data = new object[] { "Coverage   ", dCV_String.TrimStart(chArray) };
            outputF.PrintLine(data, template, dataOneFontStyleArray, dataOneColorArray, charArray);
            v_K = (int)varValTable[VAR.i_BS_WND_ALL_K];
            tS = v_K.ToString();
            data = new object[] { "Different or Future K Values   ", tS };
            outputF.PrintLine(data, template, dataOneFontStyleArray, dataOneColorArray, charArray);
            v_B = (int)varValTable[VAR.i_BS_WND_ALL_NBOOT];
            tS = v_B.ToString();
            data = new object[] { "Number of Bootstrap Operations   ", tS };
            outputF.PrintLine(data, template, dataOneFontStyleArray, dataOneColorArray, charArray);
            // A blank brown heading with size 12, matching the 3 + 9 row layout, closes the header
            // block.
            outputF.PrintHeading("", 12, Color.Brown);
        }
    }
}
