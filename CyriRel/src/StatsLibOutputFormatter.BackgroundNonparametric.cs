/*
 * Builds text reports of background statistics for one data column through an IOutputFormatter,
 * pulling every number from ScoutLib. The header method prints the title and the options read from
 * a VarValTable. The public body method reads the same options and hands them to BS_FULL_All_Body.
 * The private nonparametric body first computes all of its statistics, tests, percentiles and
 * limits from a cleaned copy of the column, and then prints them row by row. It stops early if
 * validate.Failed_No_NDs reports failure. Each print call reuses the same row, style and colour
 * arrays, and changes made to them carry into later rows, so the order of those changes matters.
 */
using System;
using System.Drawing;

namespace CyriRel
{
	public partial class StatsLibOutputFormatter
	{
        /// <summary>
        /// All values are computed before any output, so a failed check later only cuts the
        /// printing short, not the work. ConfCoef and Coverage are fractions (compared against
        /// 0.90, 0.95, 0.99). nboot sets the resample count for the bootstrap limits. fp_Flag is
        /// handed to every SForm.get_String call to choose the number formatting.
        /// </summary>
        private void BS_FULL_NonParametric_Body(double[] dataArray, string columnName, bool fp_Flag, int nboot, double ConfCoef, double Coverage, IOutputFormatter outputF)
        {
            // These strings are only used as prefixes in row labels, as in confString + "% UPL".
            string confString = ScoutLib.SForm.get_Confidence_Coefficient_String(ConfCoef);
            string coverageString = ScoutLib.SForm.get_Coverage_String(Coverage);
            int total_No_Observations;
            // The raw array is counted first so that missingCount can be taken against it.
            // Everything after the fix-up step works on temp_dataArray and its own count,
            // total_No_Observations.
            int total_No_Observations_2 = ScoutLib.PStat.calc_Number_Observations(dataArray);
            int missingCount = ScoutLib.PStat.get_No_Observation_Count(total_No_Observations_2, dataArray);
            int valid_No_Observations, distinctCount;
            double[] log_Transformed_dataArray;
            double[] temp_dataArray = ScoutLib.PStat.get_Scout_Fix_Data_Array(total_No_Observations_2, dataArray);
            total_No_Observations = ScoutLib.PStat.calc_Number_Observations(temp_dataArray);
            // Min, Max and the second largest value are read by position from this array, which
            // assumes it is in ascending order. The quartiles, the UTL order statistic, the
            // percentiles and several limits also take it.
            double[] ordered_Array = ScoutLib.Transform.get_Ordered_Array(total_No_Observations, temp_dataArray);

            bool normal_Flag = ScoutLib.Test.is_Normal_Distribution(total_No_Observations, temp_dataArray);
            bool gamma_Flag = ScoutLib.Test.is_Gamma_Distribution(total_No_Observations, temp_dataArray);
            bool app_gamma = ScoutLib.Test.is_Approximate_Gamma_Distribution(total_No_Observations, temp_dataArray);
            double[] log_big_dataArray = ScoutLib.Transform.get_Log_Transformed_Array(total_No_Observations, temp_dataArray);
            bool lognormal_Flag = ScoutLib.Test.is_Lognormal_Distribution(total_No_Observations, log_big_dataArray);

            // Makes the same call on the same array as total_No_Observations. This is the count
            // printed as valid observations.
            valid_No_Observations = ScoutLib.PStat.calc_Number_Observations(temp_dataArray);
            distinctCount = ScoutLib.Calc.Distinct_Count(total_No_Observations, temp_dataArray);
            // An empty column (e.g. text) has no ordered array; NaN lets the report reach
            // validate.Failed_No_NDs, which stops it.
            double Min = (total_No_Observations > 0) ? ordered_Array[0] : double.NaN;
            double Max = (total_No_Observations > 0) ? ordered_Array[total_No_Observations - 1] : double.NaN;
            double secondMax;
            // A single observation has no second largest value, so NaN is passed to the formatter
            // instead of indexing before the array start.
            if (total_No_Observations > 1) secondMax = ordered_Array[total_No_Observations - 2]; else secondMax = double.NaN;
            double Mean = ScoutLib.GStat.calc_Mean(total_No_Observations, temp_dataArray);
            double GeoMean = ScoutLib.GStat.calc_Geometric_Mean(total_No_Observations, temp_dataArray);
            double q1 = ScoutLib.Calc.Quartile(total_No_Observations, 0.25, ordered_Array);
            double med = ScoutLib.GStat.calc_Median(total_No_Observations, temp_dataArray);
            double q3 = ScoutLib.Calc.Quartile(total_No_Observations, 0.75, ordered_Array);
            double Var = ScoutLib.GStat.calc_Variance(total_No_Observations, Mean, temp_dataArray);
            double Sd = ScoutLib.GStat.calc_Standard_Deviation(Var);
            double Cv = ScoutLib.GStat.calc_Coefficient_of_Variation(Mean, Sd);
            // The flag depends on the count and Sd. When it is set, Skew stays NaN and the report
            // prints "N/A" rather than formatting a number.
            bool skew_NA_Flag = ScoutLib.Test.get_Skewness_NA_Flag(total_No_Observations, Sd);
            double Skew;
            if (skew_NA_Flag)
                Skew = double.NaN;
            else
                Skew = ScoutLib.GStat.calc_Skewness(total_No_Observations, Mean, Sd, temp_dataArray);
            // Only log-transformable data gets a log array and log mean and SD. Otherwise the
            // array is empty and both values are NaN, and the log rows are not printed.
            bool f_Log_Transformable_Flag = ScoutLib.Test.is_Log_Transformable(total_No_Observations, temp_dataArray);
            double Mean_log, Sd_log;
            if (f_Log_Transformable_Flag)
            {
                log_Transformed_dataArray = ScoutLib.Transform.get_Log_Transformed_Array(total_No_Observations, temp_dataArray);
                Mean_log = ScoutLib.GStat.calc_Mean(total_No_Observations, log_Transformed_dataArray);
                Sd_log = ScoutLib.GStat.calc_Standard_Deviation(total_No_Observations, log_Transformed_dataArray);
            }
            else
            {
                log_Transformed_dataArray = new double[0];
                Mean_log = Sd_log = double.NaN;
            }
            // UTL_Order is a 1-based order statistic. For example, order 19 picks
            // ordered_Array[18], the 19th smallest value. An order below 1 means no order
            // statistic exists for this n, Coverage and ConfCoef, and the UTL becomes NaN.
            int UTL_Order = ScoutLib.UBS.calc_UTL_Order(total_No_Observations, Coverage, ConfCoef);
            double UTL_Achieve = ScoutLib.UBS.calc_UTL_Achieve(total_No_Observations, Coverage, ConfCoef);
            double UTL;
            if (UTL_Order < 1) UTL = double.NaN; else UTL = ordered_Array[UTL_Order - 1];
            // The BCA and percentile bootstrap limits and the nonparametric UPL work from the
            // sorted array. The bootstrap-t and Chebyshev limits are given the unsorted cleaned
            // data.
            double BCA_UTL = ScoutLib.UBS.calc_BCA_Bootstrap_UTL(total_No_Observations, nboot, ConfCoef, Coverage, ordered_Array);
            double Per_UTL = ScoutLib.UBS.calc_Percentile_Bootstrap_UTL(total_No_Observations, nboot, ConfCoef, Coverage, ordered_Array);
            double N_UPL = ScoutLib.UBS.calc_Nonparametric_UPL(total_No_Observations, ConfCoef, ordered_Array);
            double TBN_UPL = ScoutLib.UBS.calc_Bootstrap_T_UPL(total_No_Observations, nboot, ConfCoef, temp_dataArray);
            double CHEBY_UPL = ScoutLib.UBS.calc_Chebyshev_UPL(total_No_Observations, ConfCoef, temp_dataArray);
            // This holds the percentile at ConfCoef. It is printed
            // below in whichever slot keeps the percentile list in ascending order.
            double prctile_cc = ScoutLib.UBS.calc_Nonparametric_Percentile(total_No_Observations, ConfCoef, ordered_Array);
            // Fixed percentiles that always appear in the report. The ConfCoef percentile is
            // slotted in between them when it differs.
            double prctile_0_90 = ScoutLib.UBS.calc_Nonparametric_Percentile(total_No_Observations, 0.90, ordered_Array);
            double prctile_0_95 = ScoutLib.UBS.calc_Nonparametric_Percentile(total_No_Observations, 0.95, ordered_Array);
            double prctile_0_99 = ScoutLib.UBS.calc_Nonparametric_Percentile(total_No_Observations, 0.99, ordered_Array);
            double S_q1 = ScoutLib.UBS.calc_Percentile(total_No_Observations, 0.25, ordered_Array);
            double S_q3 = ScoutLib.UBS.calc_Percentile(total_No_Observations, 0.75, ordered_Array);
            double IQR_UL;
            // The IQR-based upper limit is computed only for more than three observations. For
            // three or fewer it is NaN.
            if (total_No_Observations > 3) IQR_UL = ScoutLib.UBS.calc_IQR_Upper_Limit(total_No_Observations, ordered_Array); else IQR_UL = double.NaN;
            // These one-column arrays describe a full-width row. Later code changes their entries
            // in place (justification and colour), and every later PrintLine with them uses
            // whatever they hold at that moment.
            object[] line = new object[] { "" };
            int[] width = new int[] { 6 }; // Each Value has space for the value
            FontStyle[] fStyle = new FontStyle[] { FontStyle.Bold }; // 0 is bold
            Color[] fColor = new Color[] { Color.Black };
            char[] justification = new char[] { 'l' };
            // Prints the column name in bold between two blank rows, still left-justified.
            outputF.PrintLine(line, width, fStyle, fColor, justification);
            line[0] = columnName;
            outputF.PrintLine(line, width, fStyle, fColor, justification);
            line[0] = "";
            outputF.PrintLine(line, width, fStyle, fColor, justification);

            // From here on, every one-column row (section titles, blanks, distribution messages)
            // is centred.
            justification[0] = 'c';

            // Two-column rows hold a label and its value, both right-justified in regular black
            // type.
            object[] line2 = new object[] { "", "" };
            int[] width2 = new int[] { 5, 1 };
            FontStyle[] fStyle2 = new FontStyle[] { FontStyle.Regular, FontStyle.Regular };
            Color[] fColor2 = new Color[] { Color.Black, Color.Black };
            char[] justification2 = new char[] { 'r', 'r' };
            line[0] = "Some Non-Parametric Statistics";
            outputF.PrintLine(line, width, fStyle, fColor, justification);
            line2[0] = "Number of Valid Observations";
            // The count is converted to double so it goes through the same formatter as the
            // statistics. The distinct count below is placed in the row as a raw int.
            line2[1] = ScoutLib.SForm.get_String(fp_Flag, (double)valid_No_Observations);
            outputF.PrintLine(line2, width2, fStyle2, fColor2, justification2);
            // The missing-values row appears only when at least one entry was missing.
            if (missingCount > 0)
            {
                line2[0] = "Number of Missing Values";
                line2[1] = ScoutLib.SForm.get_String(fp_Flag, (double)missingCount);
                outputF.PrintLine(line2, width2, fStyle2, fColor2, justification2);
            }
            line2[0] = "Number of Distinct Observations";
            line2[1] = distinctCount;
            outputF.PrintLine(line2, width2, fStyle2, fColor2, justification2);
            line2[0] = "Minimum";
            line2[1] = ScoutLib.SForm.get_String(fp_Flag, Min);
            outputF.PrintLine(line2, width2, fStyle2, fColor2, justification2);
            line2[0] = "Maximum";
            line2[1] = ScoutLib.SForm.get_String(fp_Flag, Max);
            outputF.PrintLine(line2, width2, fStyle2, fColor2, justification2);

            // The counts, Min and Max are printed for every column, even when Min and Max are NaN.
            // If this check returns true, the method returns here and nothing further is printed.
            if (validate.Failed_No_NDs(total_No_Observations, temp_dataArray, columnName, outputF)) return;

            line2[0] = "Second Largest";
            line2[1] = ScoutLib.SForm.get_String(fp_Flag, secondMax);
            outputF.PrintLine(line2, width2, fStyle2, fColor2, justification2);
            line2[0] = "Mean";
            line2[1] = ScoutLib.SForm.get_String(fp_Flag, Mean);
            outputF.PrintLine(line2, width2, fStyle2, fColor2, justification2);
            line2[0] = "Geometric Mean";
            line2[1] = ScoutLib.SForm.get_String(fp_Flag, GeoMean);
            outputF.PrintLine(line2, width2, fStyle2, fColor2, justification2);
            line2[0] = "First Quartile";
            line2[1] = ScoutLib.SForm.get_String(fp_Flag, q1);
            outputF.PrintLine(line2, width2, fStyle2, fColor2, justification2);
            line2[0] = "Median";
            line2[1] = ScoutLib.SForm.get_String(fp_Flag, med);
            outputF.PrintLine(line2, width2, fStyle2, fColor2, justification2);
            line2[0] = "Third Quartile";
            line2[1] = ScoutLib.SForm.get_String(fp_Flag, q3);
            outputF.PrintLine(line2, width2, fStyle2, fColor2, justification2);
            line2[0] = "SD";
            line2[1] = ScoutLib.SForm.get_String(fp_Flag, Sd);
            outputF.PrintLine(line2, width2, fStyle2, fColor2, justification2);
            line2[0] = "Variance";
            line2[1] = ScoutLib.SForm.get_String(fp_Flag, Var);
            outputF.PrintLine(line2, width2, fStyle2, fColor2, justification2);
            line2[0] = "Coefficient of Variation";
            line2[1] = ScoutLib.SForm.get_String(fp_Flag, Cv);
            outputF.PrintLine(line2, width2, fStyle2, fColor2, justification2);
            line2[0] = "Skewness";
            // Prints the literal "N/A" when skewness was flagged as not available, matching the
            // NaN stored above.
            if (skew_NA_Flag) line2[1] = "N/A"; else line2[1] = ScoutLib.SForm.get_String(fp_Flag, Skew);
            outputF.PrintLine(line2, width2, fStyle2, fColor2, justification2);
            // Uses the flag set during computation, so Mean_log and Sd_log are printed only when
            // they hold real values.
            if (f_Log_Transformable_Flag)
            {
                line2[0] = "Mean of Log-Transformed data";
                line2[1] = ScoutLib.SForm.get_String(fp_Flag, Mean_log);
                outputF.PrintLine(line2, width2, fStyle2, fColor2, justification2);
                line2[0] = "SD of Log-Transformed data";
                line2[1] = ScoutLib.SForm.get_String(fp_Flag, Sd_log);
                outputF.PrintLine(line2, width2, fStyle2, fColor2, justification2);
            }
            validate.Data_With_No_NDs(true, total_No_Observations, temp_dataArray, outputF);
            line[0] = "";
            outputF.PrintLine(line, width, fStyle, fColor, justification);
            // Tests the distributions in order: normal, then gamma, approximate gamma and
            // lognormal. Only the first match is reported. A fitted distribution is shown in red,
            // and no fit is shown in blue.
            if (ScoutLib.Test.is_Normal_Distribution(total_No_Observations, temp_dataArray))
            {
                line[0] = "Data appear Normal at 5% Significance Level";
                fColor[0] = Color.Red;
                outputF.PrintLine(line, width, fStyle, fColor, justification);
            }
            else
            {
                // This is the same test that filled log_Transformed_dataArray. The lognormal test
                // inside this branch therefore always receives the non-empty log array, never the
                // empty one.
                if (ScoutLib.Test.is_Log_Transformable(total_No_Observations, temp_dataArray))
                {
                    if (ScoutLib.Test.is_Gamma_Distribution(total_No_Observations, temp_dataArray))
                    {
                        line[0] = "Data appear Gamma Distributed at 5% Significance Level";
                        fColor[0] = Color.Red;
                        outputF.PrintLine(line, width, fStyle, fColor, justification);
                    }
                    else
                    {
                        if (ScoutLib.Test.is_Approximate_Gamma_Distribution(total_No_Observations, temp_dataArray))
                        {
                            line[0] = "Data Follow Appr. Gamma Distribution at 5% Significance Level)";
                            fColor[0] = Color.Red;
                            outputF.PrintLine(line, width, fStyle, fColor, justification);
                        }
                        else
                        {
                            if (ScoutLib.Test.is_Lognormal_Distribution(total_No_Observations, log_Transformed_dataArray))
                            {
                                line[0] = "Data appear Lognormal at 5% Significance Level";
                                fColor[0] = Color.Red;
                                outputF.PrintLine(line, width, fStyle, fColor, justification);
                            }
                            else
                            {
                                line[0] = "Data do not follow a Discernable Distribution (0.05)";
                                fColor[0] = Color.Blue;
                                outputF.PrintLine(line, width, fStyle, fColor, justification);
                            }
                        }
                    }
                }
                else
                {
                    // Data that cannot be log-transformed and is not normal skips the gamma and
                    // lognormal tests entirely.
                    fColor[0] = Color.Blue;
                    line[0] = "Data do not follow a Discernable Distribution (0.05)";
                    outputF.PrintLine(line, width, fStyle, fColor, justification);
                }
            }
            // Resets the colour left red or blue by the distribution message. Without this, the
            // section titles below would inherit that colour.
            fColor[0] = Color.Black;
            line[0] = "";
            outputF.PrintLine(line, width, fStyle, fColor, justification);
            line[0] = "Non-Parametric Background Statistics";
            outputF.PrintLine(line, width, fStyle, fColor, justification);
            // Keeps the percentile rows ascending by inserting the ConfCoef row in its slot. For
            // example, 0.975 is printed between the 95% and 99% rows. Because every test is
            // strict, a ConfCoef of exactly 0.90, 0.95 or 0.99 adds no extra row, since the fixed
            // row already shows it.
            if (ConfCoef < 0.90)
            {
                line2[0] = confString + "% Percentile";
                line2[1] = ScoutLib.SForm.get_String(fp_Flag, prctile_cc);
                outputF.PrintLine(line2, width2, fStyle2, fColor2, justification2);
            }
            line2[0] = "90% Percentile";
            line2[1] = ScoutLib.SForm.get_String(fp_Flag, prctile_0_90);
            outputF.PrintLine(line2, width2, fStyle2, fColor2, justification2);
            if (ConfCoef > 0.90 && ConfCoef < 0.95)
            {
                line2[0] = confString + "% Percentile";
                line2[1] = ScoutLib.SForm.get_String(fp_Flag, prctile_cc);
                outputF.PrintLine(line2, width2, fStyle2, fColor2, justification2);
            }
            line2[0] = "95% Percentile";
            line2[1] = ScoutLib.SForm.get_String(fp_Flag, prctile_0_95);
            outputF.PrintLine(line2, width2, fStyle2, fColor2, justification2);
            if (ConfCoef > 0.95 && ConfCoef < 0.99)
            {
                line2[0] = confString + "% Percentile";
                line2[1] = ScoutLib.SForm.get_String(fp_Flag, prctile_cc);
                outputF.PrintLine(line2, width2, fStyle2, fColor2, justification2);
            }
            line2[0] = "99% Percentile";
            line2[1] = ScoutLib.SForm.get_String(fp_Flag, prctile_0_99);
            outputF.PrintLine(line2, width2, fStyle2, fColor2, justification2);
            if (ConfCoef > 0.99)
            {
                line2[0] = confString + "% Percentile";
                line2[1] = ScoutLib.SForm.get_String(fp_Flag, prctile_cc);
                outputF.PrintLine(line2, width2, fStyle2, fColor2, justification2);
            }
            line[0] = "";
            outputF.PrintLine(line, width, fStyle, fColor, justification);
            // Section title for the order-statistic UTL, in bold, centred and black.
            line[0] = confString + "% UTL with" + coverageString + "% Coverage";
            outputF.PrintLine(line, width, fStyle, fColor, justification);
            line2[0] = "Order Statistic";
            // The order statistic is shown as a raw integer, and can be below 1 when no order
            // statistic exists.
            line2[1] = UTL_Order;
            outputF.PrintLine(line2, width2, fStyle2, fColor2, justification2);
            line2[0] = "Achieved CC";
            line2[1] = ScoutLib.SForm.get_String(fp_Flag, UTL_Achieve);
            outputF.PrintLine(line2, width2, fStyle2, fColor2, justification2);
            line2[0] = "UTL";
            // NaN when UTL_Order is below 1, as set during computation.
            line2[1] = ScoutLib.SForm.get_String(fp_Flag, UTL);
            outputF.PrintLine(line2, width2, fStyle2, fColor2, justification2);
            fColor[0] = Color.Black;
            line[0] = "";
            outputF.PrintLine(line, width, fStyle, fColor, justification);
            // Bootstrap UTL rows for the same confidence and coverage. These labels carry both
            // strings, so they tend to be long.
            line2[0] = confString + "% BCA Bootstrap UTL with" + coverageString + "% Coverage";
            line2[1] = ScoutLib.SForm.get_String(fp_Flag, BCA_UTL);
            outputF.PrintLine(line2, width2, fStyle2, fColor2, justification2);
            line2[0] = confString + "% Percentile Bootstrap UTL with" + coverageString + "% Coverage";
            line2[1] = ScoutLib.SForm.get_String(fp_Flag, Per_UTL);
            outputF.PrintLine(line2, width2, fStyle2, fColor2, justification2);
            fColor[0] = Color.Black;
            line[0] = "";
            outputF.PrintLine(line, width, fStyle, fColor, justification);
            // Nonparametric UPL from the sorted data, followed by the Chebyshev UPL from the
            // unsorted data.
            line2[0] = confString + "% UPL";
            line2[1] = ScoutLib.SForm.get_String(fp_Flag, N_UPL);
            outputF.PrintLine(line2, width2, fStyle2, fColor2, justification2);
            line2[0] = confString + "% Chebyshev UPL";
            line2[1] = ScoutLib.SForm.get_String(fp_Flag, CHEBY_UPL);
            outputF.PrintLine(line2, width2, fStyle2, fColor2, justification2);
            fColor[0] = Color.Black;
            line[0] = "";
            outputF.PrintLine(line, width, fStyle, fColor, justification);
            line2[0] = "Upper Limit Based upon IQR";
            // Formats NaN for columns with three or fewer observations.
            line2[1] = ScoutLib.SForm.get_String(fp_Flag, IQR_UL);
            outputF.PrintLine(line2, width2, fStyle2, fColor2, justification2);
            line[0] = "";
            outputF.PrintLine(line, width, fStyle, fColor, justification);
            fColor[0] = Color.Blue;
            line[0] = "Note: UPL represents a preferred estimate of BTV";
            // Closes the column's report with an empty brown sub-heading.
            outputF.PrintSubHeading("", 6, Color.Brown);
        }

		/// <summary>
		/// Prints the report header once, with the title and the user-selected options read from
		/// varValTable. Each row has a right-justified label and a left-justified value.
		/// </summary>
		public void menuBS_FULL_All_Header(string fileName, IOutputFormatter outputF, VarValTable varValTable)
		{
			object[] line = new object[2];
			int[] width = new int[2] { 3, 9 }; // Each Value has space for the value
			FontStyle[] fStyle = new FontStyle[2] { FontStyle.Bold, FontStyle.Bold }; // 0 is bold
			// Its entries are left at default(FontStyle), which is FontStyle.Regular, so the
			// option rows print in regular type.
			FontStyle[] fStyle2 = new FontStyle[2];
			Color[] fColor = new Color[2] { Color.Brown, Color.Brown };
			Color[] fColor2 = new Color[2] { Color.Black, Color.Black };
			char[] justification = new char[2] { 'r', 'l' };

			// Heading
			line[0] = "";
			// The title sits in the wide second column, with an empty first column, in bold brown.
			line[1] = "General Background Statistics for Full Data Sets";
			outputF.PrintLine(line, width, fStyle, fColor, justification);

			line[0] = "User Selected Options";
			line[1] = "";
			// The same bold style as the title, but in black (fColor2).
			outputF.PrintLine(line, width, fStyle, fColor2, justification);

			line[0] = "From File   ";
			line[1] = fileName;
			outputF.PrintLine(line, width, fStyle2, fColor2, justification);

			line[0] = "Full Precision   ";
			// Unboxes the stored setting. An InvalidCastException is thrown if the table holds
			// anything other than a bool for this key.
			line[1] = (bool)varValTable[(VAR)VAR.b_FULL_PRECISION] ? "ON" : "OFF";
			outputF.PrintLine(line, width, fStyle2, fColor2, justification);

			// Coefficients
			double d = (double)varValTable[(VAR)VAR.d_BS_FULL_ALL_CC];
			// Coverage is formatted with the same confidence-coefficient formatter. A "%" is
			// appended, and leading spaces are trimmed with c so the value sits flush in its
			// left-justified column.
			string allS = ScoutLib.SForm.get_Confidence_Coefficient_String(d) + "%";
			char[] c = new char[1] { ' ' };
			line[0] = "Confidence Coefficient   ";
			line[1] = allS.TrimStart(c);
			outputF.PrintLine(line, width, fStyle2, fColor2, justification);

			d = (double)varValTable[(VAR)VAR.d_BS_FULL_ALL_COVERAGE];
			string allS2 = ScoutLib.SForm.get_Confidence_Coefficient_String(d) + "%";
			line[0] = "Coverage   ";
			line[1] = allS2.TrimStart(c);
			outputF.PrintLine(line, width, fStyle2, fColor2, justification);

			// Number of Bootstraps
			int i = (int)varValTable[(VAR)VAR.i_BS_FULL_ALL_K];
			// Prints the K setting alongside the bootstrap count. Both are shown with int.ToString
			// and no precision formatting.
			line[0] = "Different or Future K Values   ";
			line[1] = i.ToString();
			outputF.PrintLine(line, width, fStyle2, fColor2, justification);

			int j = (int)varValTable[(VAR)VAR.i_BS_FULL_ALL_NBOOT];
			line[0] = "Number of Bootstrap Operations   ";
			line[1] = j.ToString();
			outputF.PrintLine(line, width, fStyle2, fColor2, justification);

			// Ends the header block with an empty brown heading.
			outputF.PrintHeading("", 12, Color.Brown);
		}

        /// <summary>
        /// Reads the precision flag, K, the bootstrap count, the confidence coefficient and the
        /// coverage, then passes them all to BS_FULL_All_Body for this column.
        /// </summary>
        public void menuBS_FULL_All_Body(double[] dataArray, string columnName, IOutputFormatter outputF, VarValTable varValTable)
        {
            // Each read unboxes a value from the table. The stored type must match the cast
            // exactly (bool, int or double), or an InvalidCastException is thrown.
            bool fp_Flag = (bool)varValTable[(VAR)VAR.b_FULL_PRECISION];
            int BS_FULL_ALL_K = (int)varValTable[(VAR)VAR.i_BS_FULL_ALL_K];
            int BS_FULL_ALL_NBOOT = (int)varValTable[(VAR)VAR.i_BS_FULL_ALL_NBOOT];
            double BS_FULL_ALL_CC = (double)varValTable[(VAR)VAR.d_BS_FULL_ALL_CC];
            double BS_FULL_ALL_COVERAGE = (double)varValTable[(VAR)VAR.d_BS_FULL_ALL_COVERAGE];
            BS_FULL_All_Body(dataArray, columnName, fp_Flag, BS_FULL_ALL_K, BS_FULL_ALL_NBOOT, BS_FULL_ALL_CC, BS_FULL_ALL_COVERAGE, outputF);
        }
    }
}
