/*
 * Produces the report text for upper confidence limit (UCL) calculations on full data sets,
 * printing every line through an IOutputFormatter. Each header method prints a block of
 * user-selected options taken from a VarValTable. Each public body method reads the precision
 * flag, confidence coefficient and bootstrap count from that same table and passes them to a
 * worker. The nonparametric worker computes all summary statistics, distribution tests and UCLs
 * first, then prints them as labelled rows, followed by a recommendation or distribution hint and
 * closing warnings. The rows share a few parallel style arrays whose colors are changed in place
 * between rows, so the order of color changes and resets matters.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

namespace CyriRel
{
    public partial class StatsLibOutputFormatter
    {
        /// <summary>
        /// Prints the option block for the nonparametric run. Every PrintLine call passes five
        /// parallel arrays of length 2: text, width, font, color and justification. A label column
        /// of width 3 is right-justified and a value column of width 9 is left-justified. The casts
        /// from varValTable are unboxing conversions, so they throw InvalidCastException if the
        /// stored value is not exactly a bool, double or int.
        /// </summary>
        public void menuUCL_FULL_NonParametric_Header(String fileName, IOutputFormatter outputF, VarValTable varValTable)
        {
            object[] strArray = new object[2];
            int[] widthArray = new int[2] { 3, 9 };
            FontStyle[] fontStyleArray = new FontStyle[2] { FontStyle.Bold, FontStyle.Bold };
            // Left at default values, which for FontStyle is Regular, so the option rows print
            // unbolded while the two title rows use the bold array.
            FontStyle[] valueFontArray = new FontStyle[2];
            Color[] colorArray = new Color[2] { Color.Brown, Color.Brown };
            Color[] colorArray2 = new Color[2] { Color.Black, Color.Black };
            char[] just = new char[2] { 'r', 'l' };

            strArray[0] = "";
            strArray[1] = "Nonparametric UCL Statistics for Full Data Sets";
            outputF.PrintLine(strArray, widthArray, fontStyleArray, colorArray, just);

            strArray[0] = "User Selected Options";
            strArray[1] = "";
            outputF.PrintLine(strArray, widthArray, fontStyleArray, colorArray2, just);

            strArray[0] = "From File   ";
            strArray[1] = fileName;
            outputF.PrintLine(strArray, widthArray, valueFontArray, colorArray2, just);

            strArray[0] = "Full Precision   ";
            // Reads the shared full-precision option, the same key the body method later uses to
            // choose how numbers are formatted.
            strArray[1] = (bool)varValTable[VAR.b_FULL_PRECISION] ? "ON" : "OFF";
            outputF.PrintLine(strArray, widthArray, valueFontArray, colorArray2, just);

            double confCoef = (double)varValTable[VAR.d_UCL_FULL_NP_CC];
            // The coefficient is formatted by ScoutLib and given a percent sign, and TrimStart
            // then removes any leading spaces it carries before the value goes in the
            // left-justified column.
            string str = ScoutLib.SForm.get_Confidence_Coefficient_String(confCoef) + "%";
            strArray[0] = "Confidence Coefficient   ";
            strArray[1] = str.TrimStart(' ');
            outputF.PrintLine(strArray, widthArray, valueFontArray, colorArray2, just);

            // Uses the nonparametric-specific keys for the coefficient and the bootstrap count,
            // the same keys menuUCL_FULL_NonParametric_Body reads, so the header reports the
            // values the body computes with.
            int nboot = (int)varValTable[VAR.i_UCL_FULL_NP_NBOOT];
            strArray[0] = "Number of Bootstrap Operations   ";
            strArray[1] = nboot.ToString();
            outputF.PrintLine(strArray, widthArray, valueFontArray, colorArray2, just);

            outputF.PrintHeading("", 12, Color.Brown);
        }

        /// <summary>
        /// Reads the three options from varValTable and forwards them to the private worker, so the
        /// worker never sees the table. The argument order of the call must match the worker's
        /// parameter list, which takes nboot before confCoef.
        /// </summary>
        public void menuUCL_FULL_NonParametric_Body(
            double[] dataArray,
            String columnName,
            IOutputFormatter outputF, VarValTable varValTable)
        {
            bool FullPrecisionOptionFlag = (bool)varValTable[VAR.b_FULL_PRECISION];
            int nboot = (int)varValTable[VAR.i_UCL_FULL_NP_NBOOT];
            double confCoef = (double)varValTable[VAR.d_UCL_FULL_NP_CC];

            UCL_FULL_NonParametric_Body(
              dataArray,
              columnName,
              FullPrecisionOptionFlag,
              nboot,
              confCoef,
              outputF);
        }



        /// <summary>
        /// Computes everything from dataArray before printing anything, then writes the summary
        /// statistics, the evaluation output, three UCL groups, the distribution hint or
        /// recommendation, and the warnings. It can return early after the minimum and maximum rows
        /// if the validation check fails. In that case the trailing sub-heading is not printed,
        /// although all UCLs, including the bootstrap ones, have already been computed.
        /// </summary>
        private void UCL_FULL_NonParametric_Body(
          double[] dataArray,
          String columnName,
          bool fp_Flag,
          int nboot,
          double ConfCoef,
          IOutputFormatter outputF)
        {
            // Three flags steer the output. adjAssumedDistFlag turns off all blue highlighting and
            // the recommendation. The other two are raised inside the recommendation switch and
            // trigger red warning lines at the end.
            bool adjAssumedDistFlag = false;
            bool warningMsgUsedMaxFlag = false;
            bool warningHallsBootstrapFlag = false;

            // This is an exact floating-point comparison, so any coefficient other than 0.95, such
            // as 0.90 or 0.99, sets the flag. In that case no UCL row is highlighted and a red
            // notice replaces the recommendation.
            if (ConfCoef != 0.95)
            {
                adjAssumedDistFlag = true;
            }

            // cc is the formatted coefficient that prefixes most UCL row labels and group
            // headings.
            String cc = ScoutLib.SForm.get_Confidence_Coefficient_String(ConfCoef);

            int numObs = ScoutLib.PStat.calc_Number_Observations(dataArray);
            ScoutLib.PStat.get_No_Observation_Count(numObs, dataArray);
            // All later statistics are computed on the array returned here, and its own
            // observation count is used for every call below.
            double[] dataScoutFixArray =
              ScoutLib.PStat.get_Scout_Fix_Data_Array(numObs, dataArray);

            int count = ScoutLib.PStat.calc_Number_Observations(dataScoutFixArray);
            int validCount = ScoutLib.PStat.calc_Number_Observations(dataScoutFixArray);
            // The distinct count, minimum and maximum feed only printed rows, except that Max is
            // also the threshold for the exceeds-maximum warning.
            int distinctCount =
              ScoutLib.Calc.Distinct_Count(count, dataScoutFixArray);
            double Min =
              ScoutLib.GStat.calc_Minimum(count, dataScoutFixArray);
            double Max =
              ScoutLib.GStat.calc_Maximum(count, dataScoutFixArray);
            double mean =
              ScoutLib.GStat.calc_Mean(count, dataScoutFixArray);
            double g_mean =
              ScoutLib.GStat.calc_Geometric_Mean(count, dataScoutFixArray);
            double var =
              ScoutLib.GStat.calc_Variance(count, mean, dataScoutFixArray);
            double sd =
              ScoutLib.GStat.calc_Standard_Deviation(var);
            double med =
              ScoutLib.GStat.calc_Median(count, dataScoutFixArray);
            var = ScoutLib.GStat.calc_Variance(count, mean, dataScoutFixArray);
            sd = ScoutLib.GStat.calc_Standard_Deviation(var);
            // The coefficient of variation and the standard error are both derived from the
            // variance and SD recomputed just above.
            double CV =
              ScoutLib.GStat.calc_Coefficient_of_Variation(mean, sd);
            double SE_Mean =
              ScoutLib.GStat.calc_Standard_Error_of_the_Mean(count, sd);

            bool skew_NA_Flag;
            double Skew;
            // When the check says skewness cannot be computed for this count and SD, Skew is set
            // to NaN. Because every comparison with NaN is false, the closing Skew < 0 note is
            // then never printed, and the Skewness row shows N/A instead.
            if ((skew_NA_Flag = ScoutLib.Test.get_Skewness_NA_Flag(count, sd)) == true)
            {
                Skew = Double.NaN;
            }
            else
            {
                Skew = ScoutLib.GStat.calc_Skewness(count, mean, sd, dataScoutFixArray);
            }

            bool logXFormable_Flag;
            double[] logXFArray;
            // These default to NaN so that they stay NaN when the data cannot be log-transformed.
            // The log rows are then skipped, but the H-UCL branch of the recommendation switch
            // would still format approxChebUCL.
            double mean_logX = Double.NaN;
            double sd_logX = Double.NaN;
            double approxChebUCL = Double.NaN;
            if ((logXFormable_Flag = ScoutLib.Test.is_Log_Transformable(count, dataScoutFixArray)) == true)
            {
                logXFArray =
                  ScoutLib.Transform.get_Log_Transformed_Array(count, dataScoutFixArray);
                mean_logX =
                  ScoutLib.GStat.calc_Mean(count, logXFArray);
                sd_logX =
                  ScoutLib.GStat.calc_Standard_Deviation(count, mean_logX, logXFArray);
                // The H-UCL is computed only when ScoutLib allows it for this count, coefficient
                // and log SD. Otherwise the value stays NaN.
                if (ScoutLib.Test.can_Calc_H_UCL_For_Scout(count, ConfCoef, sd_logX) == true)
                {
                    approxChebUCL =
                      ScoutLib.UCL.calc_H_UCL(count, ConfCoef, mean_logX, sd_logX);
                }
                else
                {
                    approxChebUCL = Double.NaN;
                }
            }

            // Four independent goodness-of-fit tests run on the same data. The lognormal test
            // receives a log-transformed array built here whether or not the transformability
            // check above passed.
            bool normFlag = ScoutLib.Test.is_Normal_Distribution(count, dataScoutFixArray);
            bool gammaFlag = ScoutLib.Test.is_Gamma_Distribution(count, dataScoutFixArray);
            bool approxGammaFlag = ScoutLib.Test.is_Approximate_Gamma_Distribution(count, dataScoutFixArray);
            double[] logArray = ScoutLib.Transform.get_Log_Transformed_Array(count, dataScoutFixArray);
            bool LogNormFlag = ScoutLib.Test.is_Lognormal_Distribution(count, logArray);

            UCL_Table recommFlag;
            // A recommendation code is computed only when none of the four tests passes. Otherwise
            // it is NONE, and none of the UCL_Table comparisons used for highlighting can match,
            // so no row turns blue.
            if ((normFlag == false) && (gammaFlag == false) && (approxGammaFlag == false) && (LogNormFlag == false))
            {
                recommFlag =
                  calc_Recommendation_Code_NonParametric_Distribution(count, dataScoutFixArray);
            }
            else
            {
                recommFlag = UCL_Table.NONE;
            }


            // Every UCL is computed up front, so the printing section below only formats stored
            // values. The five bootstrap methods each take nboot as their resampling count.
            double studentUCL =
              ScoutLib.UCL.calc_Student_T_UCL(count, ConfCoef, mean, var);
            double adjUCL =
              ScoutLib.UCL.calc_Adjusted_CLT_UCL(count, ConfCoef, mean, sd, dataScoutFixArray);
            double modifiedTUCL =
              ScoutLib.UCL.calc_Modified_T_UCL(count, ConfCoef, mean, var, dataScoutFixArray);
            double clt_UCL =
              ScoutLib.UCL.calc_Central_Limit_Theorem_UCL(count, ConfCoef, mean, var);
            double jackknife_UCL =
              ScoutLib.UCL.calc_Jackknife_UCL(count, ConfCoef, dataScoutFixArray);
            double bootstrap_UCL =
              ScoutLib.UCL.calc_Standard_Bootstrap_UCL(count, nboot, ConfCoef, dataScoutFixArray);
            double boott_UCL =
              ScoutLib.UCL.calc_Bootstrap_T_UCL(count, nboot, ConfCoef, dataScoutFixArray);
            double hallsBoot_UCL =
              ScoutLib.UCL.calc_Halls_Bootstrap_UCL(count, nboot, ConfCoef, dataScoutFixArray);
            double perBoot_UCL =
              ScoutLib.UCL.calc_Percentile_Bootstrap_UCL(count, nboot, ConfCoef, dataScoutFixArray);
            double BCA_UCL =
              ScoutLib.UCL.calc_BCA_Bootstrap_UCL(count, nboot, ConfCoef, dataScoutFixArray);
            // The Chebyshev UCL is computed at the chosen coefficient and at fixed 0.95, 0.975 and
            // 0.99 levels. The fixed-level rows are always printed, and the chosen-level row is
            // added only where it falls between them.
            double chebyshev_UCL =
              ScoutLib.UCL.calc_Chebyshev_UCL(count, ConfCoef, mean, var);
            double chebyshev_UCL_95 =
              ScoutLib.UCL.calc_Chebyshev_UCL(count, 0.95, mean, var);
            double chebyshev_UCL_97_5 =
              ScoutLib.UCL.calc_Chebyshev_UCL(count, 0.975, mean, var);
            double chebyshev_UCL_99 =
              ScoutLib.UCL.calc_Chebyshev_UCL(count, 0.99, mean, var);

            // Four families of parallel style arrays are used below. strArray with its arrays
            // prints single-column lines of width 6. sArray with widthArray2 prints label/value
            // rows at widths 5 and 1, both right-justified. strArray3 prints bold centred group
            // headings. strArray4 with colorArray4 prints the red N/A notices.
            object[] strArray = new object[1];
            int[] widthArray;
            FontStyle[] titleFontArray;
            Color[] descriptColorArray;
            char[] just;
            object[] sArray;
            int[] widthArray2;
            FontStyle[] fontArray;
            Color[] colorArray2;
            char[] justArray2;
            object[] strArray3;
            int[] widthArray3;
            FontStyle[] fontStyleArray2;
            Color[] colorArray3;
            char[] charArray;
            object[] strArray4;
            Color[] colorArray4;

            // The column name is framed by two blank lines, all left-justified.
            widthArray = new int[1] { 6 };
            titleFontArray = new FontStyle[1] { FontStyle.Bold };
            descriptColorArray = new Color[1] { Color.Black };
            just = new char[1] { 'l' };
            strArray[0] = "";
            outputF.PrintLine(strArray, widthArray, titleFontArray, descriptColorArray, just);

            strArray[0] = columnName;
            outputF.PrintLine(strArray, widthArray, titleFontArray, descriptColorArray, just);

            strArray[0] = "";
            outputF.PrintLine(strArray, widthArray, titleFontArray, descriptColorArray, just);

            // From here on, single-column lines printed with strArray are centred, including the
            // distribution hints and warnings at the end.
            just = new char[1] { 'c' };

            sArray = new object[2];
            widthArray2 = new int[2] { 5, 1 };
            // Default FontStyle.Regular for both cells of every label/value row.
            fontArray = new FontStyle[2];
            colorArray2 = new Color[2] { Color.Black, Color.Black };
            justArray2 = new char[2] { 'r', 'r' };

            strArray3 = new object[1];
            widthArray3 = new int[1] { 6 };
            fontStyleArray2 = new FontStyle[1] { FontStyle.Bold };
            colorArray3 = new Color[1] { Color.Black };
            charArray = new char[1] { 'c' };
            strArray4 = new object[1];
            colorArray4 = new Color[1] { Color.Black };

            sArray[0] = "Number of Valid Observations";
            // The counts are boxed ints rather than strings from get_String, so the full-precision
            // flag does not affect how they print.
            sArray[1] = validCount;
            outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);

            sArray[0] = "Number of Distinct Observations";
            sArray[1] = distinctCount;
            outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);

            sArray[0] = "Minimum";
            sArray[1] = ScoutLib.SForm.get_String(fp_Flag, Min);
            outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);

            sArray[0] = "Maximum";
            sArray[1] = ScoutLib.SForm.get_String(fp_Flag, Max);
            outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);

            // If the validation check reports a failure, the method stops here. Only the count,
            // minimum and maximum rows will have been printed, and the closing sub-heading is
            // skipped.
            if (validate.Failed_No_NDs(count,
                                     dataScoutFixArray,
                                     columnName,
                                     outputF))
                return;

            sArray[0] = "Mean";
            sArray[1] = ScoutLib.SForm.get_String(fp_Flag, mean);
            outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);

            sArray[0] = "Geometric Mean";
            sArray[1] = ScoutLib.SForm.get_String(fp_Flag, g_mean);
            outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);

            sArray[0] = "Median";
            sArray[1] = ScoutLib.SForm.get_String(fp_Flag, med);
            outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);

            sArray[0] = "SD";
            sArray[1] = ScoutLib.SForm.get_String(fp_Flag, sd);
            outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);

            sArray[0] = "Variance";
            sArray[1] = ScoutLib.SForm.get_String(fp_Flag, var);
            outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);

            sArray[0] = "Std. Error of Mean";
            sArray[1] = ScoutLib.SForm.get_String(fp_Flag, SE_Mean);
            outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);

            sArray[0] = "Coefficient of Variation";
            sArray[1] = ScoutLib.SForm.get_String(fp_Flag, CV);
            outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);

            sArray[0] = "Skewness";
            // Uses the flag from the skewness check rather than testing Skew for NaN.
            if (skew_NA_Flag == true)
            {
                sArray[1] = "N/A";
            }
            else
            {
                sArray[1] = ScoutLib.SForm.get_String(fp_Flag, Skew);
            }
            outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);

            // The log-scale mean and SD appear only when the transformability test passed, which
            // is also the only case in which they were computed.
            if (logXFormable_Flag == true)
            {
                sArray[0] = "Mean of log data";
                sArray[1] = ScoutLib.SForm.get_String(fp_Flag, mean_logX);
                outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);

                sArray[0] = "SD of log data";
                sArray[1] = ScoutLib.SForm.get_String(fp_Flag, sd_logX);
                outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);
            }

            // Evaluation output for the no-non-detect data, including the bootstrap
            // checks, is printed between the summary statistics and the UCL tables.
            validate.Data_With_No_NDs(BS_Flag: true,
                                      n: count,
                                      raw_data: dataScoutFixArray,
                                      outputF: outputF);

            // This condition is the same one used to decide whether a recommendation code was
            // computed. The notice is blue, and colorArray3 is set back to black afterwards so
            // that later group headings print black.
            if ((normFlag == false) && (gammaFlag == false) && (approxGammaFlag == false) && (LogNormFlag == false))
            {
                strArray3[0] = "";
                colorArray3[0] = Color.Blue;
                outputF.PrintLine(strArray3, widthArray3, fontStyleArray2, colorArray3, charArray);

                strArray3[0] = "Data do not follow a Discernable Distribution";
                outputF.PrintLine(strArray3, widthArray3, fontStyleArray2, colorArray3, charArray);
                colorArray3[0] = Color.Black;
            }

            strArray3[0] = "";
            outputF.PrintLine(strArray3, widthArray3, fontStyleArray2, colorArray3, charArray);

            strArray3[0] = cc + "% Useful UCLs";
            outputF.PrintLine(strArray3, widthArray3, fontStyleArray2, colorArray3, charArray);

            // The Student's-t row turns blue only when the coefficient is exactly 0.95 and the
            // recommendation code is Student_T_OR_Modified_T. colorArray2 is shared by every
            // label/value row.
            if (adjAssumedDistFlag == false &&
                recommFlag == UCL_Table.Student_T_OR_Modified_T)
            {
                colorArray2[0] = colorArray2[1] = Color.Blue;
            }
            sArray[0] = "Student's-t UCL";
            sArray[1] = ScoutLib.SForm.get_String(fp_Flag, studentUCL);
            outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);
            // Resets both cells to black. Without this reset, every later UCL row would inherit
            // the blue highlight.
            colorArray2[0] = colorArray2[1] = colorArray2[0] = Color.Black;

            strArray3[0] = "";
            outputF.PrintLine(strArray3, widthArray3, fontStyleArray2, colorArray3, charArray);

            strArray3[0] = cc + "% UCLs (Adjusted for Skewness)";
            outputF.PrintLine(strArray3, widthArray3, fontStyleArray2, colorArray3, charArray);

            sArray[0] = cc + "% Adjusted-CLT UCL (Chen-1995)";
            sArray[1] = ScoutLib.SForm.get_String(fp_Flag, adjUCL);
            outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);

            // The modified-t row is highlighted under the same code as Student's t, so with that
            // code both rows print blue together.
            if (adjAssumedDistFlag == false &&
                (recommFlag == UCL_Table.Student_T_OR_Modified_T))
            {
                colorArray2[0] = colorArray2[1] = Color.Blue;
            }

            sArray[0] = cc + "% Modified-t UCL (Johnson-1978)";
            sArray[1] = ScoutLib.SForm.get_String(fp_Flag, modifiedTUCL);
            outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);

            colorArray2[0] = colorArray2[1] = colorArray2[0] = Color.Black;

            strArray3[0] = "";
            outputF.PrintLine(strArray3, widthArray3, fontStyleArray2, colorArray3, charArray);

            strArray3[0] = "Non-Parametric UCLs";
            outputF.PrintLine(strArray3, widthArray3, fontStyleArray2, colorArray3, charArray);

            sArray[0] = cc + "% CLT UCL";
            sArray[1] = ScoutLib.SForm.get_String(fp_Flag, clt_UCL);
            outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);

            sArray[0] = cc + "% Jackknife UCL";
            sArray[1] = ScoutLib.SForm.get_String(fp_Flag, jackknife_UCL);
            outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);

            sArray[0] = cc + "% Standard Bootstrap UCL";
            sArray[1] = ScoutLib.SForm.get_String(fp_Flag, bootstrap_UCL);
            outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);

            sArray[0] = cc + "% Bootstrap-t UCL";
            sArray[1] = ScoutLib.SForm.get_String(fp_Flag, boott_UCL);
            outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);

            // Only the Hall's bootstrap row can be highlighted within the nonparametric group, and
            // its color is reset to black right after it prints.
            if (adjAssumedDistFlag == false && recommFlag == UCL_Table.Halls_Bootstrap)
            {
                colorArray2[0] = colorArray2[1] = Color.Blue;
            }

            sArray[0] = cc + "% Hall's Bootstrap UCL";
            sArray[1] = ScoutLib.SForm.get_String(fp_Flag, hallsBoot_UCL);
            outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);

            colorArray2[0] = colorArray2[1] = colorArray2[0] = Color.Black;

            sArray[0] = cc + "% Percentile Bootstrap UCL";
            sArray[1] = ScoutLib.SForm.get_String(fp_Flag, perBoot_UCL);
            outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);

            sArray[0] = cc + "% BCA Bootstrap UCL";
            sArray[1] = ScoutLib.SForm.get_String(fp_Flag, BCA_UCL);
            outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);

            // The chosen-level Chebyshev row is slotted in by value between the fixed rows. For
            // example, 0.90 prints above the 95% row, 0.96 between 95% and 97.5%, 0.98 between
            // 97.5% and 99%, and 0.995 after 99%. At exactly 0.95, 0.975 or 0.99 the fixed row
            // already shows that level, so no extra row is printed.
            if (ConfCoef < 0.95)
            {
                sArray[0] = cc + "% Chebyshev(Mean, Sd) UCL";
                sArray[1] = ScoutLib.SForm.get_String(fp_Flag, chebyshev_UCL);
                outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);
            }

            // Each fixed Chebyshev row is highlighted when its own recommendation code was chosen,
            // and the color is reset to black after it prints.
            if (adjAssumedDistFlag == false && recommFlag == UCL_Table.Cheb_Mean_SD_95)
            {
                colorArray2[0] = colorArray2[1] = Color.Blue;
            }

            sArray[0] = "95% Chebyshev(Mean, Sd) UCL";
            sArray[1] = ScoutLib.SForm.get_String(fp_Flag, chebyshev_UCL_95);
            outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);

            colorArray2[0] = colorArray2[1] = colorArray2[0] = Color.Black;

            if (ConfCoef > 0.95 && ConfCoef < 0.975)
            {
                sArray[0] = cc + "% Chebyshev(Mean, Sd) UCL";
                sArray[1] = ScoutLib.SForm.get_String(fp_Flag, chebyshev_UCL);
                outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);
            }

            if (adjAssumedDistFlag == false && recommFlag == UCL_Table.Cheb_Mean_SD_975)
            {
                colorArray2[0] = colorArray2[1] = Color.Blue;
            }

            sArray[0] = "97.5% Chebyshev(Mean, Sd) UCL";
            sArray[1] = ScoutLib.SForm.get_String(fp_Flag, chebyshev_UCL_97_5);
            outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);

            colorArray2[0] = colorArray2[1] = colorArray2[0] = Color.Black;

            if (ConfCoef > 0.975 && ConfCoef < 0.99)
            {
                sArray[0] = cc + "% Chebyshev(Mean, Sd) UCL";
                sArray[1] = ScoutLib.SForm.get_String(fp_Flag, chebyshev_UCL);
                outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);
            }

            if (adjAssumedDistFlag == false && recommFlag == UCL_Table.Cheb_Mean_SD_99)
            {
                colorArray2[0] = colorArray2[1] = Color.Blue;
            }

            sArray[0] = "99% Chebyshev(Mean, Sd) UCL";
            sArray[1] = ScoutLib.SForm.get_String(fp_Flag, chebyshev_UCL_99);
            outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);

            colorArray2[0] = colorArray2[1] = colorArray2[0] = Color.Black;

            if (ConfCoef > 0.99)
            {
                sArray[0] = cc + "% Chebyshev(Mean, Sd) UCL";
                sArray[1] = ScoutLib.SForm.get_String(fp_Flag, chebyshev_UCL);
                outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);
            }


            // The blank line is centred because just was changed to 'c' earlier.
            strArray[0] = "";
            outputF.PrintLine(strArray, widthArray, titleFontArray, descriptColorArray, just);

            // From here the single-column lines print blue until a later step switches
            // descriptColorArray to red. It is never switched back.
            descriptColorArray[0] = Color.Blue;

            // The hints are checked in a fixed order: normal, gamma, approximate gamma, lognormal.
            // Only the first passing test is reported, so data that pass both the normal and the
            // lognormal tests get only the normal hint.
            if (normFlag == true)
            {
                strArray[0] = "Data appear Normal (0.05)";
                outputF.PrintLine(strArray, widthArray, titleFontArray, descriptColorArray, just);

                strArray[0] = "";
                outputF.PrintLine(strArray, widthArray, titleFontArray, descriptColorArray, just);

                strArray[0] = "May want to try Normal UCLs";
                outputF.PrintLine(strArray, widthArray, titleFontArray, descriptColorArray, just);
            }
            else if (gammaFlag == true)
            {
                strArray[0] = "Data appear Gamma Distributed (0.05)";
                outputF.PrintLine(strArray, widthArray, titleFontArray, descriptColorArray, just);

                strArray[0] = "";
                outputF.PrintLine(strArray, widthArray, titleFontArray, descriptColorArray, just);

                strArray[0] = "May want to try Gamma UCLs";
                outputF.PrintLine(strArray, widthArray, titleFontArray, descriptColorArray, just);

            }
            else if (approxGammaFlag == true)
            {
                strArray[0] = "Data follow Appr. Gamma Distribution (0.05)";
                outputF.PrintLine(strArray, widthArray, titleFontArray, descriptColorArray, just);

                strArray[0] = "";
                outputF.PrintLine(strArray, widthArray, titleFontArray, descriptColorArray, just);

                strArray[0] = "May want to try Gamma UCLs";
                outputF.PrintLine(strArray, widthArray, titleFontArray, descriptColorArray, just);
            }
            else if (LogNormFlag == true)
            {
                strArray[0] = "Data appear Lognormal (0.05)";
                outputF.PrintLine(strArray, widthArray, titleFontArray, descriptColorArray, just);

                strArray[0] = "";
                outputF.PrintLine(strArray, widthArray, titleFontArray, descriptColorArray, just);

                strArray[0] = "May want to try Lognormal UCLs";
                outputF.PrintLine(strArray, widthArray, titleFontArray, descriptColorArray, just);
            }
            else
            {
                // This branch runs only when all four tests failed, which is also the only case in
                // which recommFlag came from calc_Recommendation_Code_NonParametric_Distribution.
                strArray[0] = "Potential UCL to Use";
                outputF.PrintLine(strArray, widthArray, titleFontArray, descriptColorArray, just);

                // For any coefficient other than exactly 0.95, the red notice is printed instead
                // of a recommended UCL. The warning flags stay false on this path, so neither
                // closing warning can appear.
                if (adjAssumedDistFlag == true)
                {
                    strArray[0] = "";
                    outputF.PrintLine(strArray, widthArray, titleFontArray, descriptColorArray, just);

                    strArray[0] = "Recommendation Provided only for 95% Confidence Coefficient";
                    descriptColorArray[0] = Color.Red;
                    outputF.PrintLine(strArray, widthArray, titleFontArray, descriptColorArray, just);
                }
                else
                {
                    // The recommended row, or rows, print blue. colorArray2 is not used by any
                    // later row, so no reset follows.
                    colorArray2[0] = colorArray2[1] = Color.Blue;

                    switch (recommFlag)
                    {
                        case UCL_Table.Student_T_OR_Modified_T:
                            // In the Student_T_OR_Modified_T case, both printed values are checked
                            // against the maximum observation. For example, with Max 10 and
                            // studentUCL 10.4, the flag is raised and the red exceeds-maximum line
                            // is printed after the notes.
                            if (studentUCL > Max) { warningMsgUsedMaxFlag = true; }
                            sArray[0] = "Use 95% Student's-t UCL";
                            sArray[1] = ScoutLib.SForm.get_String(fp_Flag, studentUCL);
                            outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);
                            if (modifiedTUCL > Max) { warningMsgUsedMaxFlag = true; }
                            sArray[0] = "Or 95% Modified-t UCL";
                            sArray[1] = ScoutLib.SForm.get_String(fp_Flag, modifiedTUCL);
                            outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);
                            break;

                        case UCL_Table.Cheb_Mean_SD_95:
                            sArray[0] = "Use 95% Chebyshev (Mean, Sd) UCL";
                            sArray[1] = ScoutLib.SForm.get_String(fp_Flag, chebyshev_UCL_95);
                            if (chebyshev_UCL_95 > Max) { warningMsgUsedMaxFlag = true; }
                            outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);
                            break;

                        case UCL_Table.Cheb_Mean_SD_975:
                            sArray[0] = "Use 97.5% Chebyshev (Mean, Sd) UCL";
                            sArray[1] = ScoutLib.SForm.get_String(fp_Flag, chebyshev_UCL_97_5);
                            if (chebyshev_UCL_97_5 > Max) { warningMsgUsedMaxFlag = true; }
                            outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);
                            break;

                        case UCL_Table.Cheb_Mean_SD_99:
                            sArray[0] = "99% Chebyshev(Mean, Sd) UCL";
                            sArray[1] = ScoutLib.SForm.get_String(fp_Flag, chebyshev_UCL_99);
                            if (chebyshev_UCL_99 > Max) { warningMsgUsedMaxFlag = true; }
                            outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);
                            break;

                        // Shows the value computed by calc_H_UCL, which is still NaN if the data
                        // were not log-transformable or the H-UCL check failed.
                        case UCL_Table.HUCL:
                            sArray[0] = "H-UCL";
                            sArray[1] = ScoutLib.SForm.get_String(fp_Flag, approxChebUCL);
                            if (approxChebUCL > Max) { warningMsgUsedMaxFlag = true; }
                            outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);
                            break;

                        // Choosing Hall's bootstrap also raises a separate flag that adds a
                        // two-line red warning at the end.
                        case UCL_Table.Halls_Bootstrap:
                            sArray[0] = "Use Hall's Bootstrap UCL";
                            sArray[1] = ScoutLib.SForm.get_String(fp_Flag, hallsBoot_UCL);
                            warningHallsBootstrapFlag = true;
                            if (hallsBoot_UCL > Max) { warningMsgUsedMaxFlag = true; }
                            outputF.PrintLine(sArray, widthArray2, fontArray, colorArray2, justArray2);
                            break;

                        // In this case and the default case, strArray4 and colorArray4 are filled
                        // and printed as a single red notice.
                        case UCL_Table.NONE:
                            // Both N/A notices use the single-column centred layout in red,
                            // through their own arrays, so colorArray2 and colorArray3 are
                            // unaffected.
                            strArray4[0] = "Non-Parametric UCL N/A";
                            colorArray4[0] = Color.Red;
                            outputF.PrintLine(strArray4, widthArray3, fontStyleArray2, colorArray4, charArray);
                            break;

                        default:
                            strArray4[0] = "Proper Non-Parametric UCL N/A";
                            colorArray4[0] = Color.Red;
                            outputF.PrintLine(strArray4, widthArray3, fontStyleArray2, colorArray4, charArray);
                            break;
                    }
                    // The three notes are printed after every switch outcome at 0.95, including
                    // the N/A cases.
                    outputF.PrintBlankLine(6);
                    outputF.PrintWarningLine("Note: Suggestions regarding the selection of a 95% UCL are provided to help the user to select the most appropriate 95% UCL.");
                    outputF.PrintWarningLine("These recommendations are based upon the results of the simulation studies summarized in Doe, Doe, and Roe (2002)");
                    outputF.PrintWarningLine(" and Doe and Doe (2003).   For additional insight, the user may want to consult a statistician.");
                }
            }

            // Set only inside the switch when the chosen UCL is greater than Max. The line prints
            // red regardless of which branch set the color before it.
            if (warningMsgUsedMaxFlag == true)
            {
                descriptColorArray[0] = Color.Red;
                strArray[0] = "Recommended UCL exceeds the maximum observation";
                outputF.PrintLine(strArray, widthArray, titleFontArray, descriptColorArray, just);
            }

            // Printed only after a Hall's bootstrap recommendation.
            if (warningHallsBootstrapFlag == true)
            {
                descriptColorArray[0] = Color.Red;
                strArray[0] = "In Case Hall's Bootstrap method yields an unreasonably";
                outputF.PrintLine(strArray, widthArray, titleFontArray, descriptColorArray, just);
                strArray[0] = "large UCL Value, use 97.5% or 99% Chebyshev (Mean, Sd) UCL";
                outputF.PrintLine(strArray, widthArray, titleFontArray, descriptColorArray, just);
            }

            // Runs for any negative computed skewness, whichever branch produced the output above.
            // A NaN skewness never passes this test.
            if (Skew < 0)
            {
                outputF.PrintBlankLine(6);
                descriptColorArray[0] = Color.Red;
                strArray[0] = "Note: For highly negative-skewed data, confidence limits";
                outputF.PrintLine(strArray, widthArray, titleFontArray, descriptColorArray, just);
                strArray[0] = "(e.g., Chen, Johnson, Lognormal, and Gamma) may not be";
                outputF.PrintLine(strArray, widthArray, titleFontArray, descriptColorArray, just);
                strArray[0] = "reliable.  Chen's and Johnson's methods provide";
                outputF.PrintLine(strArray, widthArray, titleFontArray, descriptColorArray, just);
                strArray[0] = "adjustments for positvely skewed data sets.";
                outputF.PrintLine(strArray, widthArray, titleFontArray, descriptColorArray, just);
            }

            // Closes the column's output. This line is not reached when the method returned early
            // after the validation check.
            outputF.PrintSubHeading("", 6, Color.Brown);
        }


        /// <summary>
        /// Prints the same option block layout as the nonparametric header but with a different
        /// title. It reads the coefficient and bootstrap count from the ALL keys, the same ones
        /// menuUCL_FULL_All_Body uses.
        /// </summary>
        public void menuUCL_FULL_All_Header(String fileName, IOutputFormatter outputF, VarValTable varValTable)
        {
            object[] strArray = new object[2];
            int[] widthArray = new int[2] { 3, 9 };
            FontStyle[] fontStyleArray = new FontStyle[2] { FontStyle.Bold, FontStyle.Bold };
            FontStyle[] valueFontArray = new FontStyle[2];
            Color[] colorArray = new Color[2] { Color.Brown, Color.Brown };
            Color[] colorArray2 = new Color[2] { Color.Black, Color.Black };
            char[] just = new char[2] { 'r', 'l' };


            strArray[0] = "";
            strArray[1] = "General UCL Statistics for Full Data Sets";
            outputF.PrintLine(strArray, widthArray, fontStyleArray, colorArray, just);

            strArray[0] = "User Selected Options";
            strArray[1] = "";
            outputF.PrintLine(strArray, widthArray, fontStyleArray, colorArray2, just);

            strArray[0] = "From File   ";
            strArray[1] = fileName;
            outputF.PrintLine(strArray, widthArray, valueFontArray, colorArray2, just);

            strArray[0] = "Full Precision   ";
            strArray[1] = (bool)varValTable[VAR.b_FULL_PRECISION] ? "ON" : "OFF";
            outputF.PrintLine(strArray, widthArray, valueFontArray, colorArray2, just);

            double confCoef = (double)varValTable[VAR.d_UCL_FULL_ALL_CC];
            string str = ScoutLib.SForm.get_Confidence_Coefficient_String(confCoef) + "%";
            strArray[0] = "Confidence Coefficient   ";
            strArray[1] = str.TrimStart(' ');
            outputF.PrintLine(strArray, widthArray, valueFontArray, colorArray2, just);

            int nboot = (int)varValTable[VAR.i_UCL_FULL_ALL_NBOOT];
            strArray[0] = "Number of Bootstrap Operations   ";
            strArray[1] = nboot.ToString();
            outputF.PrintLine(strArray, widthArray, valueFontArray, colorArray2, just);

            outputF.PrintHeading("", 12, Color.Brown);
        }

        /// <summary>
        /// Reads the precision flag and the ALL-specific coefficient and bootstrap count, then
        /// forwards them to UCL_FULL_All_Body with nboot passed before confCoef, matching the call
        /// order used by the nonparametric body.
        /// </summary>
        public void menuUCL_FULL_All_Body(
            double[] dataArray,
            String columnName,
            IOutputFormatter outputF, VarValTable varValTable)
        {
            bool FullPrecisionOptionFlag = (bool)varValTable[VAR.b_FULL_PRECISION];
            double confCoef = (double)varValTable[VAR.d_UCL_FULL_ALL_CC];
            int nboot = (int)varValTable[VAR.i_UCL_FULL_ALL_NBOOT];

            UCL_FULL_All_Body(
                  dataArray,
                  columnName,
                  FullPrecisionOptionFlag,
                  nboot,
                  confCoef,
                  outputF);
        }
    }
}
