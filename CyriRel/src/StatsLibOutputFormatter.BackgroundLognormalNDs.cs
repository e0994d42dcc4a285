/*
 * Builds a printed report of background statistics, on the log scale, for one data column that
 * contains non-detects. It also prints a header block listing the options for the nonparametric
 * variant. The body method reads its settings from the VarValTable and normalizes the raw values
 * and detect flags through DC.ScoutFix. A column with no non-detect goes to BS_FULL_Lognormal_Body
 * instead. Otherwise the method computes every statistic first (detected-only log summaries with a
 * fit test, DL/2 substitution, log ROS and Kaplan-Meier) and only then writes rows through
 * IOutputFormatter.PrintLine, built from small parallel arrays that are changed in place and
 * reused.
 */
namespace CyriRel
{
    using System;
    using System.Drawing;
    using BlockA;
    using ScoutLib;

    public partial class StatsLibOutputFormatter
    {
        /// <summary>
        /// raw_detectArray should hold one detect flag for each value in raw_dataArray. If the data
        /// array is longer, the method logs an error naming columnName and prints nothing.
        /// columnName also heads the printed section.
        /// </summary>
        public void menuBS_WND_Lognormal_Body(double[] raw_dataArray, double[] raw_detectArray, string columnName, IOutputFormatter outputF, VarValTable varValTable)
        {
            // One-cell title rows use objArray1 with numArray1, styleArray1, colorArray1 and
            // chArray1. Two-cell label/value rows use objArray4 with numArray2, styleArray2,
            // colorArray2 and chArray3. Within a set, element i of each array describes cell i, so
            // the lengths must match. Because the arrays are reused, any element changed for one
            // row stays in effect for later rows until it is set back.
            object[] objArray1 = new object[] { "" };
            int[] numArray1 = new int[] { 6 };
            System.Drawing.FontStyle[] styleArray1 = new System.Drawing.FontStyle[] { System.Drawing.FontStyle.Bold };
            Color[] colorArray1 = new Color[] { System.Drawing.Color.Black };
            char[] chArray1 = new char[] { 'l' };
            object[] objArray4 = new object[2];
            int[] numArray2 = new int[] { 5, 1 };
            System.Drawing.FontStyle[] styleArray2 = new System.Drawing.FontStyle[2];
            Color[] colorArray2 = new Color[] { System.Drawing.Color.Black, System.Drawing.Color.Black };
            char[] chArray3 = new char[] { 'r', 'r' };

            // Each option is unboxed with a direct cast, so each key must be present in
            // varValTable holding exactly the cast type. For example, a boxed int stored under a
            // double key would throw InvalidCastException here.
            bool bPrecision = (bool) varValTable[VAR.b_FULL_PRECISION];
            int iBootstrap = (int) varValTable[VAR.i_BS_WND_LOG_NBOOT];
            int iFuture = (int) varValTable[VAR.i_BS_WND_LOG_K];
            double dConf = (double) varValTable[VAR.d_BS_WND_LOG_CC];
            double dCover = (double) varValTable[VAR.d_BS_WND_LOG_COVERAGE];

            int iOriginalCount = raw_dataArray.Length;

            bool bLND = false;

            int iCount;

            double[] scoutArray2 = null;
            double[] zArray = null;
            string[] namesArray5 = null;

            double[] doubleArray4;
            int iNondetectCount;
            int iDetectCount;
            double dNDPercent;
            double dMinND;
            double dMaxND;
            bool bNormalTest;
            bool bGammaTest;
            bool bWilsonHilferty;
            double[] doubleArray8;
            bool bLogTrans;
            double dMinOrg0;
            double dMaxOrg0;
            double dMeanOrg0;
            double dSDOrg0;
            // These start at 0.0 so the compiler sees them as definitely assigned, since they are
            // only computed inside the log-transformable branch. They are printed only when that
            // branch ran, because the report returns early otherwise.
            double dShapiroWilkCalc0 = 0.0; ;
            double dShapiroWilkCritical0 = 0.0;
            double[] zArray2;
            double dMeanDL2_Log = 0.0;
            double dSDDL2_Log = 0.0;
            double dUTL_DL2_Log = 0.0;
            double dUPL_DL2_Log = 0.0;
            double dPercentileDL2_Log = 0.0;
            double dPercDL2_9_Log = 0.0;
            double dPercDL2_95_Log = 0.0;
            double dPercDL2_99_Log = 0.0;
            double dUPL_NextK_DL2_Orig = 0.0;
            double dUPL_K_DL2_MeanK_Orig = 0.0;
            double[] doubleArray18;
            double[] doubleArray19;
            double dMean_ROS_Log = 0.0;
            double dSD_ROS_Log = 0.0;
            double dMean_ROS_Org = 0.0;
            double dSD_ROS_Org = 0.0;
            double dUTL_ROS_Log = 0.0;
            double dBCA_ROS_Log = 0.0;
            double dBooT_ROS_Log = 0.0;
            double dUPL_ROS_Log = 0.0;
            double dMink_ROS_Log = 0.0;
            double dPercROS_9_Log = 0.0;
            double dPercROS_95_Log = 0.0;
            double dPercROS_99_Log = 0.0;
            double dUPL_NextK_ROS_Orig = 0.0;
            double dUPL_K_ROS_MeanK_Orig = 0.0;
            double dMeanKM = 0.0;
            double dSDKM = 0.0;
            double dSEKM = 0.0;
            double dUTL_KM = 0.0;
            double dUPL_Chebyshev_KM = 0.0;
            double dUPL_KM = 0.0;
            double dPercKM9 = 0.0;
            double dUPL_NextK_KM = 0.0;
            double dUPL_K_MeanK_KM = 0.0;
            double dToleranceK_KM;

            string strConfidence = "" + SForm.get_Confidence_Coefficient_String(dConf);
            string strCoverage = "" + SForm.get_Coverage_String(dCover);
            int iTotal = PStat.calc_Number_Observations(raw_dataArray);
            PStat.get_No_Observation_Count(iTotal, raw_dataArray);
            // ScoutFix yields the working count iCount, the values scoutArray2 and the matching
            // flag array zArray. Everything after this works from these outputs rather than from
            // the raw arrays.
            DC.ScoutFix(raw_dataArray, raw_detectArray, out iCount, out scoutArray2, out zArray, out namesArray5);

            if (raw_dataArray.Length > raw_detectArray.Length)
            {
                LogMessage.LogError("Encountered problems with non-detects column: " + columnName + ". Check the data!");
                return;
            }
            // A column with zero non-detects is reported by the full-data lognormal routine with
            // the same options. This method then stops, so no output specific to non-detects is
            // produced.
            if (NDStat.get_Nondetect_Count(iCount, zArray) == 0)
            {
                this.BS_FULL_Lognormal_Body(raw_dataArray, columnName, bPrecision, iFuture, iBootstrap, dConf, dCover, outputF);
                return;
            }
            iNondetectCount = NDStat.get_Nondetect_Count(iCount, zArray);
            iDetectCount = NDStat.get_Detect_Count(iCount, zArray);
            double[] scoutArray = Transform.get_Observed_Data_Array(iCount, scoutArray2, zArray);
            // The non-detect percentage is taken over all iCount values. For example, 3
            // non-detects among 12 values gives 100 * 3 / 12.0 = 25.0, which is printed later as
            // "25.00%". The double cast prevents integer division.
            dNDPercent = 100.0 * iNondetectCount / ((double) iCount);
            // The non-detect extremes are stored as natural logs. The "Minimum/Maximum Non-detect"
            // rows therefore show log-scale values, matching the log-scale detected minimum and
            // maximum printed just above them.
            dMaxND = Math.Log(NDStat.calc_Maximum_Nondetect(iCount, scoutArray2, zArray));
            dMinND = Math.Log(NDStat.calc_Minimum_Nondetect(iCount, scoutArray2, zArray));
            bNormalTest = Test.is_Normal_Distribution(iDetectCount, scoutArray);
            bGammaTest = Test.is_Gamma_Distribution(iDetectCount, scoutArray);
            bWilsonHilferty = Test.is_Approximate_Gamma_Distribution(iDetectCount, scoutArray);
            // The lognormal verdict tests only the logs of the detected values. bLND later chooses
            // between the blue "appear Lognormal" line and the red "not Lognormal" line.
            double[] sampleY = Transform.get_Log_Transformed_Array(iDetectCount, scoutArray);
            bLND = Test.is_Lognormal_Distribution(iDetectCount, sampleY);
            // The assignment inside the condition does two jobs. It stores bLogTrans for the early
            // return before the log section, and it decides whether any log-scale statistic is
            // computed at all.
            if ((bLogTrans = Test.is_Log_Transformable(iCount, scoutArray2)) == true)
            {
                // doubleArray4 holds the log-transformed detected values. So the "Detected"
                // minimum, maximum, mean and SD that get printed are all on the log scale, as is
                // the fit test below.
                doubleArray4 = Transform.get_Log_Transformed_Array(iDetectCount, scoutArray);
                dMinOrg0 = GStat.calc_Minimum(iDetectCount, doubleArray4);
                dMaxOrg0 = GStat.calc_Maximum(iDetectCount, doubleArray4);
                dMeanOrg0 = GStat.calc_Mean(iDetectCount, doubleArray4);
                dSDOrg0 = GStat.calc_Standard_Deviation(iDetectCount, dMeanOrg0, doubleArray4);
                double[] doubleArray5 = Transform.get_Log_Transformed_Array(iDetectCount, doubleArray4);
                double[] doubleArray6 = Transform.get_Log_Transformed_Array(iCount, scoutArray2);
                // Up to 50 detects, the fit is judged by Shapiro-Wilk; above that, by Lilliefors.
                // Both use the 0.95 level and share one pair of result variables. The printing
                // code repeats the same 50 cutoff to pick matching labels, so the two checks must
                // stay in step.
                if (iDetectCount <= 50)
                {
                    dShapiroWilkCalc0 = GOF.calc_Shapiro_Wilk_Test(iDetectCount, doubleArray4);
                    dShapiroWilkCritical0 = GOF.calc_Shapiro_Wilk_Critical(iDetectCount, 0.95);
                }
                else
                {
                    dShapiroWilkCalc0 = GOF.calc_Lilliefors_Test(iDetectCount, doubleArray4);
                    dShapiroWilkCritical0 = GOF.calc_Lilliefors_Critical(iDetectCount, 0.95);
                }
                // For DL/2 substitution, get_DL_Over_2_Array builds a full array of iCount values,
                // which is then log-transformed. One log mean and SD from it feed every DL/2
                // bound: UTL, UPL, the three fixed percentiles, the dConf percentile and both
                // next-K limits. A change to either value moves all of these together.
                zArray2 = Transform.get_DL_Over_2_Array(iCount, scoutArray2, zArray);
                doubleArray8 = Transform.get_Log_Transformed_Array(iCount, zArray2);
                dMeanDL2_Log = GStat.calc_Mean(iCount, doubleArray8);
                dSDDL2_Log = GStat.calc_Standard_Deviation(iCount, dMeanDL2_Log, doubleArray8);
                dUTL_DL2_Log = UBS.calc_Log_UTL(iCount, dMeanDL2_Log, dSDDL2_Log, dCover, dConf);
                dUPL_DL2_Log = UBS.calc_Log_UPL(iCount, dMeanDL2_Log, dSDDL2_Log, dConf);
                dPercentileDL2_Log = UBS.calc_Log_Percentile(iCount, dMeanDL2_Log, dSDDL2_Log, dConf);
                dPercDL2_9_Log = UBS.calc_Log_Percentile(iCount, dMeanDL2_Log, dSDDL2_Log, 0.9);
                dPercDL2_95_Log = UBS.calc_Log_Percentile(iCount, dMeanDL2_Log, dSDDL2_Log, 0.95);
                dPercDL2_99_Log = UBS.calc_Log_Percentile(iCount, dMeanDL2_Log, dSDDL2_Log, 0.99);
                dUPL_NextK_DL2_Orig = UBS.calc_Log_UPL_Next_K_Observations(iCount, iFuture, dMeanDL2_Log, dSDDL2_Log, dConf);
                dUPL_K_DL2_MeanK_Orig = UBS.calc_Log_UP_Mean_Next_K_Observations(iCount, iFuture, dMeanDL2_Log, dSDDL2_Log, dConf);
                // Log ROS fills in values for the non-detects via ROS.get_ROS_Log_Estimated_Array.
                // That array is summarized in logs for the parametric limits and on its own scale
                // for the reported mean and SD. It is also the input to both bootstrap UTLs, which
                // draw iBootstrap resamples.
                doubleArray18 = ROS.get_ROS_Log_Estimated_Array(iCount, scoutArray2, zArray);
                doubleArray19 = Transform.get_Log_Transformed_Array(iCount, doubleArray18);
                dMean_ROS_Log = GStat.calc_Mean(iCount, doubleArray19);
                dSD_ROS_Log = GStat.calc_Standard_Deviation(iCount, dMean_ROS_Log, doubleArray19);
                dMean_ROS_Org = GStat.calc_Mean(iCount, doubleArray18);
                dSD_ROS_Org = GStat.calc_Standard_Deviation(iCount, dMean_ROS_Org, doubleArray18);
                dUTL_ROS_Log = UBS.calc_Log_UTL(iCount, dMean_ROS_Log, dSD_ROS_Log, dCover, dConf);
                dUPL_ROS_Log = UBS.calc_Log_UPL(iCount, dMean_ROS_Log, dSD_ROS_Log, dConf);
                dMink_ROS_Log = UBS.calc_Log_Percentile(iCount, dMean_ROS_Log, dSD_ROS_Log, dConf);
                dPercROS_9_Log = UBS.calc_Log_Percentile(iCount, dMean_ROS_Log, dSD_ROS_Log, 0.9);
                dPercROS_95_Log = UBS.calc_Log_Percentile(iCount, dMean_ROS_Log, dSD_ROS_Log, 0.95);
                dPercROS_99_Log = UBS.calc_Log_Percentile(iCount, dMean_ROS_Log, dSD_ROS_Log, 0.99);
                dUPL_NextK_ROS_Orig = UBS.calc_Log_UPL_Next_K_Observations(iCount, iFuture, dMean_ROS_Log, dSD_ROS_Log, dConf);
                dUPL_K_ROS_MeanK_Orig = UBS.calc_Log_UP_Mean_Next_K_Observations(iCount, iFuture, dMean_ROS_Log, dSD_ROS_Log, dConf);
                dBCA_ROS_Log = UBS.calc_BCA_Bootstrap_UTL(iCount, iBootstrap, dConf, dCover, doubleArray18);
                dBooT_ROS_Log = UBS.calc_Percentile_Bootstrap_UTL(iCount, iBootstrap, dConf, dCover, doubleArray18);
            }
            else
            {
                // When the data cannot be log-transformed, the chained assignment sets all four
                // detected summaries to NaN, working from right to left. The report returns before
                // printing them.
                double num2 = dSDOrg0 = dMeanOrg0 = dMaxOrg0 = dMinOrg0 = double.NaN;
            }
            // Kaplan-Meier estimates run for every column with non-detects, outside the log
            // branch. They feed normal-theory limits built on the KM mean and SD, and
            // calc_Normal_UTL also returns its tolerance factor through dToleranceK_KM.
            dMeanKM = KM.calc_Kaplan_Meier_Mean(iCount, scoutArray2, zArray);
            dSEKM = KM.calc_Kaplan_Meier_SEM(iCount, scoutArray2, zArray);
            dSDKM = KM.calc_Kaplan_Meier_Standard_Deviation(iCount, scoutArray2, zArray);
            dUTL_KM = UBS.calc_Normal_UTL(iCount, dMeanKM, dSDKM, dCover, dConf, out dToleranceK_KM);
            dUPL_KM = UBS.calc_Normal_UPL(iCount, dMeanKM, dSDKM, dConf);
            dPercKM9 = UBS.calc_Normal_Percentile(iCount, dMeanKM, dSDKM, dConf);
            UBS.calc_Normal_Percentile(iCount, dMeanKM, dSDKM, 0.9);
            UBS.calc_Normal_Percentile(iCount, dMeanKM, dSDKM, 0.95);
            UBS.calc_Normal_Percentile(iCount, dMeanKM, dSDKM, 0.99);
            dUPL_NextK_KM = UBS.calc_Normal_UPL_Next_K_Observations(iCount, iFuture, dMeanKM, dSDKM, dConf);
            dUPL_K_MeanK_KM = UBS.calc_Normal_UP_Mean_Next_K_Observations(iCount, iFuture, dMeanKM, dSDKM, dConf);
            dUPL_Chebyshev_KM = UBS.calc_KM_Chebyshev_UPL(iCount, dConf, scoutArray2, zArray);

            // These title rows print a blank line, the column name and another blank line.
            // chArray1 is then switched to 'c' and stays that way for later title rows until it is
            // changed again.
            objArray1[0] = "";
            outputF.PrintLine(objArray1, numArray1, styleArray1, colorArray1, chArray1);
            objArray1[0] = columnName;
            outputF.PrintLine(objArray1, numArray1, styleArray1, colorArray1, chArray1);
            objArray1[0] = "";
            outputF.PrintLine(objArray1, numArray1, styleArray1, colorArray1, chArray1);
            chArray1[0] = 'c';
            // A column that cannot be log-transformed ends here, right after its name is printed.
            // None of its zero or NaN log statistics reach the output.
            if (!bLogTrans)
            {
                return;
            }
            objArray1[0] = "Log-Transformed Statistics";
            outputF.PrintLine(objArray1, numArray1, styleArray1, colorArray1, chArray1);
            objArray4[0] = "Total Number of Data";
            objArray4[1] = iCount;
            outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            objArray4[0] = "Number of Non-Detect Data";
            objArray4[1] = iNondetectCount;
            outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            objArray4[0] = "Number of Detected Data";
            objArray4[1] = iDetectCount;
            outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            objArray4[0] = "Minimum Detected";
            objArray4[1] = SForm.get_String(bPrecision, dMinOrg0);
            outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            objArray4[0] = "Maximum Detected";
            objArray4[1] = SForm.get_String(bPrecision, dMaxOrg0);
            outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            objArray4[0] = "Percent Non-Detects";
            objArray4[1] = dNDPercent.ToString("F2") + "%";
            outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            objArray4[0] = "Minimum Non-detect";
            objArray4[1] = SForm.get_String(bPrecision, dMinND);
            outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            objArray4[0] = "Maximum Non-detect";
            objArray4[1] = SForm.get_String(bPrecision, dMaxND);
            outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            // If validation reports a failure for this column, the report stops after the counts
            // and ranges. The means, SDs and bounds are then not printed.
            if (this.validate.Failed_Data_With_NDs(iCount, scoutArray2, zArray, columnName, outputF))
            {
                return;
            }
            // The next two validation calls write to outputF, but their results do not affect
            // control flow, so the report continues past them.
            this.validate.Data_Has_Too_Few_Detects(iCount, scoutArray2, zArray, outputF);
            objArray4[0] = "Mean of Detected data";
            objArray4[1] = SForm.get_String(bPrecision, dMeanOrg0);
            outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            objArray4[0] = "SD of Detected data";
            objArray4[1] = SForm.get_String(bPrecision, dSDOrg0);
            outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            outputF.PrintSubHeading("", 6, System.Drawing.Color.Brown);
            this.validate.Data_With_NDs(iCount, scoutArray2, zArray, outputF);
            objArray1[0] = "Lognormal Distribution Test with Detected Values Only";
            outputF.PrintLine(objArray1, numArray1, styleArray1, colorArray1, chArray1);
            // In each branch, the statistic row is printed inside the branch and the
            // critical-value row by the shared PrintLine after the if/else. Each branch therefore
            // emits exactly two rows, labelled to match the test chosen by the same 50 cutoff
            // above.
            if (iDetectCount <= 50)
            {
                objArray4[0] = "Shapiro Wilk Test Statistic";
                objArray4[1] = SForm.get_String(bPrecision, dShapiroWilkCalc0);
                outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
                objArray4[0] = "5% Shapiro Wilk Critical Value";
                objArray4[1] = SForm.get_String(bPrecision, dShapiroWilkCritical0);
            }
            else
            {
                objArray4[0] = "Lilliefors Test Statistic";
                objArray4[1] = SForm.get_String(bPrecision, dShapiroWilkCalc0);
                outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
                objArray4[0] = "5% Lilliefors Critical Value";
                objArray4[1] = SForm.get_String(bPrecision, dShapiroWilkCritical0);
            }
            outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            if (bLND)
            {
                objArray1[0] = "Data appear Lognormal at 5% Significance Level";
                // colorArray1 is shared by every title row. The verdict color is reset to black
                // right after the verdict line, so later titles do not inherit blue or red.
                colorArray1[0] = System.Drawing.Color.Blue;
            }
            else
            {
                objArray1[0] = "Data not Lognormal at 5% Significance Level";
                colorArray1[0] = System.Drawing.Color.Red;
            }
            outputF.PrintLine(objArray1, numArray1, styleArray1, colorArray1, chArray1);
            colorArray1[0] = System.Drawing.Color.Black;
            objArray1[0] = "";
            outputF.PrintLine(objArray1, numArray1, styleArray1, colorArray1, chArray1);
            // Title color switches to brown here and stays brown for the "DL/2 Substitution
            // Method" line too.
            objArray1[0] = "Background Statistics Assuming Lognormal Distribution";
            colorArray1[0] = System.Drawing.Color.Brown;
            outputF.PrintLine(objArray1, numArray1, styleArray1, colorArray1, chArray1);
            objArray1[0] = "DL/2 Substitution Method";
            outputF.PrintLine(objArray1, numArray1, styleArray1, colorArray1, chArray1);
            objArray4[0] = "Mean (Log Scale)";
            objArray4[1] = SForm.get_String(bPrecision, dMeanDL2_Log);
            outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            objArray4[0] = "SD (Log Scale)";
            objArray4[1] = SForm.get_String(bPrecision, dSDDL2_Log);
            outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            objArray4[0] = "Tolerance Factor K";
            objArray4[1] = SForm.get_String(bPrecision, dToleranceK_KM);
            outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            objArray4[0] = strConfidence + "% UTL" + strCoverage + "% Coverage";
            objArray4[1] = SForm.get_String(bPrecision, dUTL_DL2_Log);
            outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            objArray4[0] = strConfidence + "% UPL";
            objArray4[1] = SForm.get_String(bPrecision, dUPL_DL2_Log);
            outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            objArray4[0] = "90% Percentile (z)";
            objArray4[1] = SForm.get_String(bPrecision, dPercDL2_9_Log);
            outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            objArray4[0] = "95% Percentile (z)";
            objArray4[1] = SForm.get_String(bPrecision, dPercDL2_95_Log);
            outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            objArray4[0] = "99% Percentile (z)";
            objArray4[1] = SForm.get_String(bPrecision, dPercDL2_99_Log);
            outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            // The extra confidence-level percentile row appears only when dConf matches none of
            // the three levels already printed, by exact double equality. For example, dConf 0.95
            // skips the row, while 0.975 adds a "% Percentile" row with dPercentileDL2_Log.
            if (((dConf != 0.9) && (dConf != 0.95)) && (dConf != 0.99))
            {
                objArray4[0] = strConfidence + "% Percentile";
                objArray4[1] = SForm.get_String(bPrecision, dPercentileDL2_Log);
                outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            }
            // The note is printed with the 'l' code in red. The code is then restored to 'c' and
            // the color to black before the next section.
            chArray1[0] = 'l';
            objArray1[0] = "Note: DL/2 is not a recommended method.";
            colorArray1[0] = System.Drawing.Color.Red;
            outputF.PrintLine(objArray1, numArray1, styleArray1, colorArray1, chArray1);
            chArray1[0] = 'c';
            objArray1[0] = "";
            colorArray1[0] = System.Drawing.Color.Black;
            outputF.PrintSubHeading("", 6, System.Drawing.Color.Brown);
            // Next-K rows are printed only when iFuture is 2 or more. With iFuture 1, the section
            // shows only the single-observation UPL.
            if (iFuture > 1)
            {
                objArray4[0] = strConfidence + "% UPL for Next " + iFuture + " Observations";
                objArray4[1] = SForm.get_String(bPrecision, dUPL_NextK_DL2_Orig);
                outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
                objArray4[0] = strConfidence + "% UPL for Mean of " + iFuture + " Observations";
                objArray4[1] = SForm.get_String(bPrecision, dUPL_K_DL2_MeanK_Orig);
                outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            }
            outputF.PrintSubHeading("", 6, System.Drawing.Color.Brown);
            // The ROS title is brown and still uses the 'c' code restored after the DL/2 note.
            objArray1[0] = "Log ROS Method";
            colorArray1[0] = System.Drawing.Color.Brown;
            outputF.PrintLine(objArray1, numArray1, styleArray1, colorArray1, chArray1);
            objArray4[0] = "Mean in Log Scale";
            objArray4[1] = SForm.get_String(bPrecision, dMean_ROS_Log);
            outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            objArray4[0] = "SD in Log Scale";
            objArray4[1] = SForm.get_String(bPrecision, dSD_ROS_Log);
            outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            objArray4[0] = "Mean in Orignal Scale";
            objArray4[1] = SForm.get_String(bPrecision, dMean_ROS_Org);
            outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            objArray4[0] = "SD in Original Scale";
            objArray4[1] = SForm.get_String(bPrecision, dSD_ROS_Org);
            outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            objArray4[0] = strConfidence + "% UTL" + strCoverage + "% Coverage";
            objArray4[1] = SForm.get_String(bPrecision, dUTL_ROS_Log);
            outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            objArray4[0] = strConfidence + "% BCA UTL with " + strCoverage + "% Coverage";
            objArray4[1] = SForm.get_String(bPrecision, dBCA_ROS_Log);
            outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            objArray4[0] = strConfidence + "% Bootstrap (%) UTL with " + strCoverage + "% Coverage";
            objArray4[1] = SForm.get_String(bPrecision, dBooT_ROS_Log);
            outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            objArray4[0] = strConfidence + "% UPL (t)";
            objArray4[1] = SForm.get_String(bPrecision, dUPL_ROS_Log);
            outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            if (iFuture > 1)
            {
                objArray4[0] = strConfidence + "% UPL for Next " + iFuture + " Observations";
                objArray4[1] = SForm.get_String(bPrecision, dUPL_NextK_ROS_Orig);
                outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            }
            objArray4[0] = "90% Percentile (z)";
            objArray4[1] = SForm.get_String(bPrecision, dPercROS_9_Log);
            outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            objArray4[0] = "95% Percentile (z)";
            objArray4[1] = SForm.get_String(bPrecision, dPercROS_95_Log);
            outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            objArray4[0] = "99% Percentile (z)";
            objArray4[1] = SForm.get_String(bPrecision, dPercROS_99_Log);
            outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            // This uses the same dConf rule as the DL/2 section, but prints the ROS percentile
            // held in dMink_ROS_Log.
            if (((dConf != 0.9) && (dConf != 0.95)) && (dConf != 0.99))
            {
                objArray4[0] = strConfidence + "% Percentile";
                objArray4[1] = SForm.get_String(bPrecision, dMink_ROS_Log);
                outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            }
            outputF.PrintSubHeading("", 6, System.Drawing.Color.Brown);
            if (iFuture > 1)
            {
                objArray4[0] = strConfidence + "% UPL for Next " + iFuture + " Observations";
                objArray4[1] = SForm.get_String(bPrecision, dUPL_NextK_ROS_Orig);
                outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
                objArray4[0] = strConfidence + "% UPL for Mean of " + iFuture + " Observations";
                objArray4[1] = SForm.get_String(bPrecision, dUPL_K_ROS_MeanK_Orig);
                outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            }
            outputF.PrintSubHeading("", 6, System.Drawing.Color.Brown);
            // The KM rows show the normal-theory results computed above plus a Chebyshev UPL.
            // calc_KM_Chebyshev_UPL works directly from the values and flags rather than from the
            // KM mean and SD.
            objArray1[0] = "Kaplan Meier (KM) Method";
            colorArray1[0] = System.Drawing.Color.Brown;
            outputF.PrintLine(objArray1, numArray1, styleArray1, colorArray1, chArray1);
            objArray4[0] = "Mean";
            objArray4[1] = SForm.get_String(bPrecision, dMeanKM);
            outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            objArray4[0] = "SD";
            objArray4[1] = SForm.get_String(bPrecision, dSDKM);
            outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            objArray4[0] = "SE of Mean";
            objArray4[1] = SForm.get_String(bPrecision, dSEKM);
            outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            objArray4[0] = strConfidence + "% UTL" + strCoverage + "% Coverage";
            objArray4[1] = SForm.get_String(bPrecision, dUTL_KM);
            outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            objArray4[0] = strConfidence + "% KM Chebyshev UPL";
            objArray4[1] = SForm.get_String(bPrecision, dUPL_Chebyshev_KM);
            outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            objArray4[0] = strConfidence + "% KM UPL (t)";
            objArray4[1] = SForm.get_String(bPrecision, dUPL_KM);
            outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            objArray4[0] = strConfidence + "% KM Percentile (z)";
            objArray4[1] = SForm.get_String(bPrecision, dPercKM9);
            outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            outputF.PrintSubHeading("", 6, System.Drawing.Color.Brown);
            // The KM next-K rows follow the same iFuture > 1 rule as the other methods and use the
            // KM mean and SD.
            if (iFuture > 1)
            {
                objArray4[0] = strConfidence + "% UPL for Next " + iFuture + " Observations";
                objArray4[1] = SForm.get_String(bPrecision, dUPL_NextK_KM);
                outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
                objArray4[0] = strConfidence + "% UPL for Mean of " + iFuture + " Observations";
                objArray4[1] = SForm.get_String(bPrecision, dUPL_K_MeanK_KM);
                outputF.PrintLine(objArray4, numArray2, styleArray2, colorArray2, chArray3);
            }
            objArray1[0] = "";
            objArray1[0] = "";
            outputF.PrintLine(objArray1, numArray1, styleArray1, colorArray1, chArray1);
            colorArray1[0] = System.Drawing.Color.Blue;
            outputF.PrintSubHeading("", 6, System.Drawing.Color.Brown);
        }

        /// <summary>
        /// Prints the header for the nonparametric report on data with non-detects: the title, the
        /// source file name and the chosen options. The options come from the nonparametric keys of
        /// varValTable, which are separate from the lognormal keys the body method reads.
        /// </summary>
        public void menuBS_WND_NonParametric_Header(string fileName, IOutputFormatter outputF, VarValTable varValTable)
        {
            object[] objArray1 = new object[2];
            // In two-cell rows, the first cell is an option label padded with trailing spaces and
            // the second holds its value. styleArray2 keeps the default FontStyle.Regular, so
            // option rows print unbolded, while the title row uses the bold, brown array pair.
            int[] numArray1 = new int[] { 3, 9 };
            System.Drawing.FontStyle[] styleArray1 = new System.Drawing.FontStyle[] { System.Drawing.FontStyle.Bold, System.Drawing.FontStyle.Bold };
            System.Drawing.FontStyle[] styleArray2 = new System.Drawing.FontStyle[2];
            Color[] colorArray1 = new Color[] { System.Drawing.Color.Brown, System.Drawing.Color.Brown };
            Color[] colorArray2 = new Color[] { System.Drawing.Color.Black, System.Drawing.Color.Black };
            char[] chArray1 = new char[] { 'r', 'l' };
            objArray1[0] = "";
            objArray1[1] = "Nonparametric Background Statistics for Data Sets with Non-Detects";
            outputF.PrintLine(objArray1, numArray1, styleArray1, colorArray1, chArray1);
            objArray1[0] = "User Selected Options";
            objArray1[1] = "";
            // This row pairs the bold style array with the black color array, so the "User
            // Selected Options" label is bold but not brown.
            outputF.PrintLine(objArray1, numArray1, styleArray1, colorArray2, chArray1);
            objArray1[0] = "From File   ";
            objArray1[1] = fileName;
            outputF.PrintLine(objArray1, numArray1, styleArray2, colorArray2, chArray1);
            objArray1[0] = "Full Precision   ";
            bool bFULL_PRECISION = (bool)varValTable[VAR.b_FULL_PRECISION];
            objArray1[1] = bFULL_PRECISION ? "ON" : "OFF";
            outputF.PrintLine(objArray1, numArray1, styleArray2, colorArray2, chArray1);
            double dConf = (double)varValTable[VAR.d_BS_WND_NP_CC];
            // TrimStart with the single-space array strips any leading spaces from the formatted
            // string before it is shown; other characters are kept.
            string strConf = SForm.get_Confidence_Coefficient_String(dConf) + "%";
            char[] anyof = new char[] { ' ' };
            objArray1[0] = "Confidence Coefficient   ";
            objArray1[1] = strConf.TrimStart(anyof);
            outputF.PrintLine(objArray1, numArray1, styleArray2, colorArray2, chArray1);
            double dCover = (double)varValTable[VAR.d_BS_WND_NP_COVERAGE];
            // Coverage is formatted through the same confidence-coefficient formatter as dConf,
            // then trimmed the same way.
            string strCover = SForm.get_Confidence_Coefficient_String(dCover) + "%";
            objArray1[0] = "Coverage   ";
            objArray1[1] = strCover.TrimStart(anyof);
            outputF.PrintLine(objArray1, numArray1, styleArray2, colorArray2, chArray1);
            int iFuture = (int)varValTable[VAR.i_BS_WND_NP_K];
            objArray1[0] = "Different or Future K Values   ";
            objArray1[1] = iFuture.ToString();
            outputF.PrintLine(objArray1, numArray1, styleArray2, colorArray2, chArray1);
            // The closing heading separates the option block from the per-column output that
            // follows.
            outputF.PrintHeading("", 12, System.Drawing.Color.Brown);
        }
    }
}
