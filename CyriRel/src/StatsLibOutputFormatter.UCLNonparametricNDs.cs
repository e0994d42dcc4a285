/*
 * Builds the text report of nonparametric upper confidence limits (UCLs) for one data column that
 * contains non-detects, and prints the header that lists the options the user picked. The body
 * method reads its options from varValTable and cleans the raw arrays with ScoutFix. It hands
 * columns that have no non-detects to UCL_FULL_NonParametric_Body. Otherwise it computes every
 * statistic first: descriptive statistics and distribution tests on the detected values, then
 * Winsorized and Kaplan-Meier (KM) estimates on all cleaned observations. It then prints them
 * through outputF and stops early at several guard checks. For 95% confidence it ends with a
 * suggested UCL, picked by a decision tree on the log SD, the percent of non-detects and the
 * sample size.
 */
using System;
using System.IO;
using System.Drawing;

namespace CyriRel
{
	public partial class StatsLibOutputFormatter
	{
		/// <summary>
		/// Writes the report for one column to outputF, and writes errors to the log. All
		/// statistics are computed before anything is printed, so moving print blocks or early
		/// returns does not change any value. The KM and bootstrap work still runs even when a
		/// later guard stops the report.
		/// </summary>
		public void menuUCL_WND_Non_Parametric_Body(double[] raw_dataArray, double[] raw_detectArray, string columnName,
			IOutputFormatter outputF, VarValTable varValTable)
		{
			// Calculate the statistics for the Kaplan-Meier method in the Non-Parameter Analysis

			bool higher_precision = (bool)varValTable[VAR.b_FULL_PRECISION],
				normal, gamma, approx_gamma, lognormal,
				ucl_exceeds_max_data_flag = false;
			int nboot = (int)varValTable[VAR.i_UCL_WND_NP_NBOOT],
				number_observation,
				number_observations;
			double confidence_coefficient = (double)varValTable[VAR.d_UCL_WND_NP_CC],
				minimum, maximum;

			// This string becomes the prefix of the UCL labels below, such as confidence_cString +
			// "% KM (t) UCL".
			string confidence_cString = ScoutLib.SForm.get_Confidence_Coefficient_String(confidence_coefficient);

			number_observation = ScoutLib.PStat.calc_Number_Observations(raw_dataArray);
			ScoutLib.PStat.get_No_Observation_Count(number_observation, raw_dataArray);
			int nondetect_Count2 = 0;
			double[] dataArray;
			double[] detectArray;
			string[] dataSource;
			// From here on, computations use the cleaned count number_observations and the out
			// arrays. The raw arrays are used only in the length check and the no-non-detect
			// fallback.
			ScoutLib.DC.ScoutFix(raw_dataArray, raw_detectArray, out number_observations, out dataArray,
				out detectArray, out dataSource);
			// When the raw data array is longer than the detect array, the column is rejected: an
			// error goes to the log and nothing is printed to outputF.
			if (raw_dataArray.Length > raw_detectArray.Length)
			{
				BlockA.LogMessage.LogError("Encountered problems with non-detects column: " + columnName +
					". Check the data!");
				return;
			}
			nondetect_Count2 = ScoutLib.NDStat.get_Nondetect_Count(number_observations, detectArray);
			// With zero non-detects, the full-data nonparametric report handles the column
			// instead, and it receives the raw data array rather than the cleaned one.
			if (nondetect_Count2 == 0)
			{
				UCL_FULL_NonParametric_Body(raw_dataArray, columnName,
					higher_precision, nboot, confidence_coefficient, outputF);
				return;
			}

			double minimum_nondetect = ScoutLib.NDStat.calc_Minimum_Nondetect(number_observations, dataArray, detectArray);
			double maximum_nondetect = ScoutLib.NDStat.calc_Maximum_Nondetect(number_observations, dataArray, detectArray);
			// do_left_zero picks which multiple-detection-limit notes are printed, and whether the
			// "treated as" counts are shown.
			bool do_left_zero = ScoutLib.Test.is_Left_Censored_Dataset(number_observations, dataArray, detectArray);
			// The "treated" counts split the observations at the rightmost uncensored count. The
			// 100d makes the percentage double arithmetic, so there is no integer division. For
			// example, with 20 observations and 15 treated as detected, 5 are treated as
			// non-detects and the percentage is 25.00%.
			int number_treated_detected = ScoutLib.NDStat.get_Rightmost_Uncensored_Count(number_observations, dataArray, detectArray);
			int number_treated_nondetect = number_observations - number_treated_detected;
			double single_dl_percent = 100d * number_treated_nondetect / number_observations;
			// detectedArray holds only the detected values, and number_detects is its length. All
			// descriptive statistics and distribution tests below use this pair, while the Winsor
			// and KM estimates use the full cleaned arrays.
			double[] detectedArray = ScoutLib.Transform.get_Observed_Data_Array(number_observations, dataArray, detectArray);
			int number_nondetects = ScoutLib.NDStat.get_Nondetect_Count(number_observations, detectArray);
			int number_detects = ScoutLib.PStat.calc_Number_Observations(detectedArray);
			// For example, 3 non-detects among 12 observations gives 25.00%. This value also
			// drives the recommendation tree.
			double percent_nondetects = 100d * number_nondetects / number_observations;

			// Every test is run once here. Both printing blocks later check the results in the
			// same order (normal, gamma, approximate gamma, lognormal), and the first true one
			// wins.
			normal = ScoutLib.Test.is_Normal_Distribution(number_detects, detectedArray);
			gamma = ScoutLib.Test.is_Gamma_Distribution(number_detects, detectedArray);
			approx_gamma = ScoutLib.Test.is_Approximate_Gamma_Distribution(number_detects, detectedArray);
			double[] logTestArray = ScoutLib.Transform.get_Log_Transformed_Array(number_detects, detectedArray);
			lognormal = ScoutLib.Test.is_Lognormal_Distribution(number_detects, logTestArray);

			minimum = ScoutLib.GStat.calc_Minimum(number_detects, detectedArray);
			maximum = ScoutLib.GStat.calc_Maximum(number_detects, detectedArray);
			double mean = ScoutLib.GStat.calc_Mean(number_detects, detectedArray);
			double variance = ScoutLib.GStat.calc_Variance(number_detects, mean, detectedArray);
			double sd = ScoutLib.GStat.calc_Standard_Deviation(variance);
			double median = ScoutLib.GStat.calc_Median(number_detects, detectedArray);
			double cv = ScoutLib.GStat.calc_Coefficient_of_Variation(mean, sd);
			double skewness;
			// When the flag reports that skewness cannot be computed from this count and SD, NaN
			// is stored and printed through get_String.
			if (ScoutLib.Test.get_Skewness_NA_Flag(number_detects, sd))
			{
				skewness = double.NaN;
			}
			else
			{
				skewness = ScoutLib.GStat.calc_Skewness(number_detects, mean, sd, detectedArray);
			}

			double log_mean, log_sd;
			double[] logArray = new double[0];
			// log_mean and log_sd become NaN when the detected values cannot be log-transformed. A
			// NaN log_sd fails every <= test in the recommendation tree, so it falls through to
			// the final branch.
			if (ScoutLib.Test.is_Log_Transformable(number_detects, detectedArray))
			{
				logArray = ScoutLib.Transform.get_Log_Transformed_Array(number_detects, detectedArray);
				log_mean = ScoutLib.GStat.calc_Mean(number_detects, logArray);
				log_sd = ScoutLib.GStat.calc_Standard_Deviation(number_detects, log_mean, logArray);
			}
			else
			{
				log_mean = log_sd = double.NaN;
			}

			bool can_winsor;
			double winsor_mean, winsor_sd, winsor_ucl;
			// The assignment inside the condition keeps the test result in can_winsor, which later
			// picks between the Winsor rows and an "N/A" row.
			if (can_winsor = ScoutLib.Test.can_Calc_Winsor(number_observations, dataArray, detectArray))
			{
				winsor_mean = ScoutLib.WINSOR.calc_Winsor_Mean(number_observations, dataArray, detectArray);
				winsor_sd = ScoutLib.WINSOR.calc_Winsor_Stdv(number_observations, dataArray, detectArray);
				winsor_ucl = ScoutLib.UCL.calc_Winsor_T_Cutoff_UCL(number_observations, confidence_coefficient, dataArray, detectArray);
			}
			else
			{
				winsor_mean = winsor_sd = winsor_ucl = double.NaN;
			}

			// The KM estimates use every cleaned observation together with its detect flag. The
			// BCA and percentile UCLs draw nboot bootstrap resamples.
			double km_mean = ScoutLib.KM.calc_Kaplan_Meier_Mean(number_observations, dataArray, detectArray);
			double km_sem = ScoutLib.KM.calc_Kaplan_Meier_SEM(number_observations, dataArray, detectArray);
			ScoutLib.KM.calc_Kaplan_Meier_Variance(number_observations, dataArray, detectArray);
			double km_sd = ScoutLib.KM.calc_Kaplan_Meier_Standard_Deviation(number_observations, dataArray, detectArray);
			double km_t_ucl = ScoutLib.UCL.calc_Kaplan_Meier_T_Cutoff_UCL(number_observations, confidence_coefficient, dataArray, detectArray);
			double km_z_ucl = ScoutLib.UCL.calc_Kaplan_Meier_Z_UCL(number_observations, confidence_coefficient, dataArray, detectArray);
			double km_bca_ucl = ScoutLib.UCL.calc_Kaplan_Meier_BCA_UCL(number_observations, nboot, confidence_coefficient, dataArray, detectArray);
			double km_chebyshev_ucl = ScoutLib.UCL.calc_Kaplan_Meier_Chebyshev_UCL(number_observations, confidence_coefficient, dataArray, detectArray);
			// The Chebyshev UCL is computed at the fixed levels 0.95, 0.975 and 0.99 whatever the
			// chosen coefficient is, because those rows are always printed and the recommendation
			// tree refers to them.
			double km_chebyshev_95 = ScoutLib.UCL.calc_Kaplan_Meier_Chebyshev_UCL(number_observations, 0.95, dataArray, detectArray);
			double km_chebyshev_975 = ScoutLib.UCL.calc_Kaplan_Meier_Chebyshev_UCL(number_observations, 0.975, dataArray, detectArray);
			double km_chebyshev_99 = ScoutLib.UCL.calc_Kaplan_Meier_Chebyshev_UCL(number_observations, 0.99, dataArray, detectArray);
			double km_percentile_ucl = ScoutLib.UCL.calc_Kaplan_Meier_Percentile_UCL(number_observations, nboot, confidence_coefficient, dataArray, detectArray);

			// These single-cell row settings are reused for the rest of the method. Later code
			// changes lineAligns and lineColors in place, so each row takes the last values set,
			// and colored blocks reset the color to black afterward.
			object[] line = new object[1];
			int[] lineWidths = new int[] { 6 };
			FontStyle[] lineStyles = new FontStyle[] { FontStyle.Bold };
			Color[] lineColors = new Color[] { Color.Black };
			char[] lineAligns = new char[] { 'l' };

			line[0] = "";
			outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);
			line[0] = columnName;
			outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);
			line[0] = "";
			outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);
			// After the column-name heading, all later single-cell rows are centered.
			lineAligns[0] = 'c';

			// Label/value rows use a 5:1 width split. pairStyles is left at the default FontStyle
			// value, Regular, so these rows are not bold.
			object[] pair = new object[2];
			int[] pairWidths = new int[] { 5, 1 };
			FontStyle[] pairStyles = new FontStyle[2];
			Color[] pairColors = new Color[] { Color.Black, Color.Black };
			char[] pairAligns = new char[] { 'r', 'r' };

			pair[0] = "Total Number of Data";
			pair[1] = number_observations;
			outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);

			// Datasets with fewer than 5 cleaned observations end after the total count, with a
			// closing heading.
			if (number_observations < 5)
			{
				line[0] = "Insufficent Number of Observations to produce Meaningful Statistics.";
				outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);
				outputF.PrintHeading(String.Empty, 12, Color.Brown);
				return;
			}

			// When no value is detected, the report explains this and gives maximum_nondetect as
			// the bound, then ends. The minimum and maximum computed over zero detects are never
			// printed.
			if (number_detects == 0)
			{
				outputF.PrintHeading(String.Empty, 12, Color.Brown);
				line[0] = "Dataset has no Detected Values.";
				outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);
				line[0] = "No reliable or meaningful statistics and estimates can be computed using such a data set.";
				outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);
				line[0] = "All relevant statistics such as background statistics (UPLs, UTLs) and UCLs should also be nondetects";
				outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);
				line[0] = "Specifically, UPLs, UCLs, UTLs are all less than the maximum detection limit = " +
					ScoutLib.SForm.get_String(higher_precision, maximum_nondetect);
				outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);
				outputF.PrintHeading(String.Empty, 12, Color.Brown);
				return;
			}

			// When every detected value is the same, the variance is zero. The minimum value is
			// printed as the constant value and the maximum non-detect as the bound.
			if (ScoutLib.Calc.Distinct_Count(number_detects, detectedArray) < 2)
			{
				outputF.PrintHeading(String.Empty, 12, Color.Brown);
				// Trim strips the whitespace around the formatted number so it reads flush inside
				// the sentence.
				outputF.PrintWarningLine("Data set has all detected values equal to = " +
					ScoutLib.SForm.get_String(higher_precision, minimum).Trim() + ", having ‘0’ variation.");
				outputF.PrintWarningLine("No reliable or meaningful statistics and estimates can be computed using such a data set.");
				outputF.PrintWarningLine("All relevant statistics such as background statistics (UPLs, UTLs) and UCLs should also be nondetects");
				outputF.PrintWarningLine("Specifically, UPLs, UCLs, UTLs are all less than the maximum detection limit = " +
					ScoutLib.SForm.get_String(higher_precision, maximum_nondetect).Trim());
				outputF.PrintHeading(String.Empty, 12, Color.Brown);
				return;
			}

			// These summary rows are printed only after the column has passed the size, no-detect
			// and constant-value guards.
			pair[0] = "Number of Non-Detect Data";
			pair[1] = number_nondetects;
			outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
			pair[0] = "Number of Detected Data";
			pair[1] = number_detects;
			outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
			pair[0] = "Minimum Detected";
			pair[1] = ScoutLib.SForm.get_String(higher_precision, minimum);
			outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
			pair[0] = "Maximum Detected";
			pair[1] = ScoutLib.SForm.get_String(higher_precision, maximum);
			outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
			pair[0] = "Percent Non-Detects";
			pair[1] = percent_nondetects.ToString("F2") + "%";
			outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
			pair[0] = "Minimum Non-detect";
			pair[1] = ScoutLib.SForm.get_String(higher_precision, minimum_nondetect);
			outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
			pair[0] = "Maximum Non-detect";
			pair[1] = ScoutLib.SForm.get_String(higher_precision, maximum_nondetect);
			outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);

			// When this validation reports failure, the report stops after the summary rows,
			// before the descriptive statistics, and no closing subheading is printed.
			if (validate.Failed_Data_With_NDs(number_observations, dataArray, detectArray, columnName, outputF))
			{
				return;
			}

			// Blanking both cells prints an empty spacer row. The pair arrays keep whatever was
			// last written, so every cell must be set before each print.
			pair[0] = "";
			pair[1] = "";
			outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
			pair[0] = "Mean of Detected Data";
			pair[1] = ScoutLib.SForm.get_String(higher_precision, mean);
			outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
			pair[0] = "Median of Detected Data";
			pair[1] = ScoutLib.SForm.get_String(higher_precision, median);
			outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
			pair[0] = "Variance of Detected Data";
			pair[1] = ScoutLib.SForm.get_String(higher_precision, variance);
			outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
			pair[0] = "SD of Detected Data";
			pair[1] = ScoutLib.SForm.get_String(higher_precision, sd);
			outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
			pair[0] = "CV of Detected Data";
			pair[1] = ScoutLib.SForm.get_String(higher_precision, cv);
			outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
			pair[0] = "Skewness of Detected Data";
			pair[1] = ScoutLib.SForm.get_String(higher_precision, skewness);
			outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
			pair[0] = "Mean of Detected log data";
			pair[1] = ScoutLib.SForm.get_String(higher_precision, log_mean);
			outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
			pair[0] = "SD of Detected Log data";
			pair[1] = ScoutLib.SForm.get_String(higher_precision, log_sd);
			outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);

			// More than one detection limit exists when the smallest non-detect is below the
			// largest. The notes are printed in red, and the color is reset to black at the end of
			// this block.
			if (minimum_nondetect < maximum_nondetect)
			{
				line[0] = "";
				outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);
				lineColors[0] = Color.Red;
				line[0] = "Note: Data have multiple DLs - Use of KM Method is recommended";
				outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);
				if (do_left_zero)
				{
					line[0] = "For all methods (except KM, DL/2, and ROS Methods),";
					outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);
					line[0] = " the Largest DL value is used for all NDs";
					outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);
				}
				else
				{
					line[0] = "For all methods (except KM, DL/2, and ROS Methods),";
					outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);
					line[0] = "Observations < Largest DL are treated as NDs";
					outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);
				}
				// This condition matches the else branch above, so the "treated as" counts appear
				// only with the "Observations < Largest DL" wording.
				if (!do_left_zero)
				{
					pair[0] = "Number treated as Non-Detect";
					pair[1] = number_treated_nondetect;
					outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
					pair[0] = "Number treated as Detected";
					pair[1] = number_treated_detected;
					outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
					pair[0] = "Single DL Non-Detect Percentage";
					pair[1] = single_dl_percent.ToString("F2") + "%";
					outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
				}
				lineColors[0] = Color.Black;
			}

			// The result of this check is not used, and the report continues whatever it finds.
			validate.Data_With_NDs(number_observations, dataArray, detectArray, outputF);

			line[0] = "";
			outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);
			line[0] = "Data Dsitribution Test with Detected Values Only";
			outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);
			// Only the first passing test in the fixed order is printed, in blue. The color is
			// reset to black right after.
			lineColors[0] = Color.Blue;
			if (normal)
			{
				line[0] = "Data appear Normal at 5% Significance Level";
				outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);
			}
			else if (gamma)
			{
				line[0] = "Data appear Gamma Distributed at 5% Significance Level";
				outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);
			}
			else if (approx_gamma)
			{
				line[0] = "Data Follow Appr. Gamma Distribution at 5% Significance Level";
				outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);
			}
			else if (lognormal)
			{
				line[0] = "Data appear Lognormal at 5% Significance Level";
				outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);
			}
			else
			{
				line[0] = "Data do not follow a Discernable Distribution (0.05)";
				outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);
			}
			lineColors[0] = Color.Black;
			line[0] = "";
			outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);

			// In both branches the last label/value pair is printed by the shared PrintLine after
			// the if/else. That line is either the Winsor UCL row or "Winsorization Method" with
			// "N/A".
			if (can_winsor)
			{
				pair[0] = "Winsorization Method";
				// The heading row prints with a blank value column.
				pair[1] = "";
				outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
				pair[0] = "Mean";
				pair[1] = ScoutLib.SForm.get_String(higher_precision, winsor_mean);
				outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
				pair[0] = "SD";
				pair[1] = ScoutLib.SForm.get_String(higher_precision, winsor_sd);
				outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
				pair[0] = confidence_cString + "% Winsor (t) UCL";
				pair[1] = ScoutLib.SForm.get_String(higher_precision, winsor_ucl);
			}
			else
			{
				pair[0] = "Winsorization Method";
				pair[1] = "N/A";
			}
			outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);

			pair[0] = "";
			pair[1] = "";
			outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
			// pair[1] is still "" from the spacer row, so this KM heading prints with a blank
			// value cell.
			pair[0] = "Kaplan Meier (KM) Method";
			outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
			pair[0] = "Mean";
			pair[1] = ScoutLib.SForm.get_String(higher_precision, km_mean);
			outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
			pair[0] = "SD";
			pair[1] = ScoutLib.SForm.get_String(higher_precision, km_sd);
			outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
			pair[0] = "Standard Error of Mean";
			pair[1] = ScoutLib.SForm.get_String(higher_precision, km_sem);
			outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
			pair[0] = confidence_cString + "% KM (t) UCL";
			pair[1] = ScoutLib.SForm.get_String(higher_precision, km_t_ucl);
			outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
			pair[0] = confidence_cString + "% KM (z) UCL";
			pair[1] = ScoutLib.SForm.get_String(higher_precision, km_z_ucl);
			outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
			pair[0] = confidence_cString + "% KM (BCA) UCL";
			pair[1] = ScoutLib.SForm.get_String(higher_precision, km_bca_ucl);
			outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
			pair[0] = confidence_cString + "% KM (Percentile Bootstrap) UCL";
			pair[1] = ScoutLib.SForm.get_String(higher_precision, km_percentile_ucl);
			outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
			pair[0] = "95% KM (Chebyshev) UCL";
			pair[1] = ScoutLib.SForm.get_String(higher_precision, km_chebyshev_95);
			outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
			pair[0] = "97.5% KM (Chebyshev) UCL";
			pair[1] = ScoutLib.SForm.get_String(higher_precision, km_chebyshev_975);
			outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
			pair[0] = "99% KM (Chebyshev) UCL";
			pair[1] = ScoutLib.SForm.get_String(higher_precision, km_chebyshev_99);
			outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
			// This adds a row for the chosen coefficient when it is not exactly one of the
			// literals 0.9, 0.95 or 0.99. The test uses exact double equality, so a value such as
			// 0.8 adds a row labeled with confidence_cString.
			if (confidence_coefficient != 0.9 && confidence_coefficient != 0.95 && confidence_coefficient != 0.99)
			{
				pair[0] = confidence_cString + "% K-M (Chebyshev) UCL";
				pair[1] = ScoutLib.SForm.get_String(higher_precision, km_chebyshev_ucl);
				outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
			}

			// From here on, both row kinds print in blue, and that includes the recommendation
			// rows.
			pairColors[0] = Color.Blue;
			pairColors[1] = Color.Blue;
			lineColors[0] = Color.Blue;
			line[0] = "";
			outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);

			// When any distribution test passed, only a pointer to the matching parametric UCLs is
			// printed, and the KM recommendation tree is skipped.
			if (normal)
			{
				line[0] = "Data appear Normal (0.05)";
				outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);
				line[0] = "";
				outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);
				line[0] = "May want to try Normal UCLs";
				outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);
			}
			else if (gamma)
			{
				line[0] = "Data appear Gamma Distributed (0.05)";
				outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);
				line[0] = "";
				outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);
				line[0] = "May want to try Gamma UCLs";
				outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);
			}
			else if (approx_gamma)
			{
				line[0] = "Data follow Appr. Gamma Distribution (0.05)";
				outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);
				line[0] = "";
				outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);
				line[0] = "May want to try Gamma UCLs";
				outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);
			}
			else if (lognormal)
			{
				line[0] = "Data appear Lognormal (0.05)";
				outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);
				line[0] = "";
				outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);
				line[0] = "May want to try Lognormal UCLs";
				outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);
			}
			else
			{
				line[0] = "Potential UCL to Use";
				outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);
				// The nonparametric suggestion is made only when the coefficient is exactly 0.95.
				// Any other value prints a red notice instead.
				if (confidence_coefficient != 0.95)
				{
					line[0] = "";
					outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);
					lineColors[0] = Color.Red;
					line[0] = "Recommendation Provided only for 95% Confidence Coeficient";
					outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);
				}
				else
				{
					// Each leaf of the tree loads one UCL into pair and flags it when it exceeds
					// the maximum detected value. For example, log_sd 0.8 with 10% non-detects and
					// 30 observations gives 95% KM Chebyshev, and log_sd 1.2 with 60% non-detects
					// gives KM BCA.
					if (log_sd <= 1d)
					{
						if (percent_nondetects < 20d)
						{
							if (number_observations < 70)
							{
								pair[0] = "95% KM (Chebyshev) UCL";
								pair[1] = ScoutLib.SForm.get_String(higher_precision, km_chebyshev_95);
								if (km_chebyshev_95 > maximum)
								{
									ucl_exceeds_max_data_flag = true;
								}
							}
							else
							{
								// The label prefix comes from confidence_cString. This branch is
								// reached only when the coefficient is 0.95, so the label reads as
								// a 95% value.
								pair[0] = confidence_cString + "% KM (BCA) UCL";
								pair[1] = ScoutLib.SForm.get_String(higher_precision, km_bca_ucl);
								if (km_bca_ucl > maximum)
								{
									ucl_exceeds_max_data_flag = true;
								}
							}
						}
						else if (percent_nondetects < 40d)
						{
							pair[0] = confidence_cString + "% KM (BCA) UCL";
							pair[1] = ScoutLib.SForm.get_String(higher_precision, km_bca_ucl);
							if (km_bca_ucl > maximum)
							{
								ucl_exceeds_max_data_flag = true;
							}
						}
						else
						{
							// With 40% or more non-detects, two rows are given. The KM t row
							// prints here, and the percentile row prints at the shared PrintLine
							// after the branch. Either one can set the exceed flag.
							pair[0] = confidence_cString + "% KM (t) UCL";
							pair[1] = ScoutLib.SForm.get_String(higher_precision, km_t_ucl);
							if (km_t_ucl > maximum)
							{
								ucl_exceeds_max_data_flag = true;
							}
							outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
							pair[0] = confidence_cString + "% KM (% Bootstrap) UCL";
							pair[1] = ScoutLib.SForm.get_String(higher_precision, km_percentile_ucl);
							if (km_percentile_ucl > maximum)
							{
								ucl_exceeds_max_data_flag = true;
							}
						}
						outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
					}
					else if (log_sd <= 1.5)
					{
						if (percent_nondetects <= 50d)
						{
							if (number_observations < 40)
							{
								pair[0] = "97.5% KM (Chebyshev) UCL";
								pair[1] = ScoutLib.SForm.get_String(higher_precision, km_chebyshev_975);
								if (km_chebyshev_975 > maximum)
								{
									ucl_exceeds_max_data_flag = true;
								}
							}
							else
							{
								pair[0] = "95% KM (Chebyshev) UCL";
								pair[1] = ScoutLib.SForm.get_String(higher_precision, km_chebyshev_95);
								if (km_chebyshev_95 > maximum)
								{
									ucl_exceeds_max_data_flag = true;
								}
							}
						}
						else
						{
							pair[0] = confidence_cString + "% KM (BCA) UCL";
							pair[1] = ScoutLib.SForm.get_String(higher_precision, km_bca_ucl);
							if (km_bca_ucl > maximum)
							{
								ucl_exceeds_max_data_flag = true;
							}
						}
						outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
					}
					else if (log_sd <= 2d)
					{
						// For example, log_sd 1.8 with 60% non-detects and 50 observations reaches
						// the last else and suggests 95% KM Chebyshev.
						if (percent_nondetects <= 50d)
						{
							if (number_observations < 40)
							{
								pair[0] = "99% KM (Chebyshev) UCL";
								pair[1] = ScoutLib.SForm.get_String(higher_precision, km_chebyshev_99);
								if (km_chebyshev_99 > maximum)
								{
									ucl_exceeds_max_data_flag = true;
								}
							}
							else
							{
								pair[0] = "97.5% KM (Chebyshev) UCL";
								pair[1] = ScoutLib.SForm.get_String(higher_precision, km_chebyshev_975);
								if (km_chebyshev_975 > maximum)
								{
									ucl_exceeds_max_data_flag = true;
								}
							}
						}
						else if (number_observations < 40)
						{
							pair[0] = "97.5% KM (Chebyshev) UCL";
							pair[1] = ScoutLib.SForm.get_String(higher_precision, km_chebyshev_975);
							if (km_chebyshev_975 > maximum)
							{
								ucl_exceeds_max_data_flag = true;
							}
						}
						else
						{
							pair[0] = "95% KM (Chebyshev) UCL";
							pair[1] = ScoutLib.SForm.get_String(higher_precision, km_chebyshev_95);
							if (km_chebyshev_95 > maximum)
							{
								ucl_exceeds_max_data_flag = true;
							}
						}
						outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
					}
					else
					{
						// This branch is reached when log_sd is above 2 or is NaN. For example, 45
						// observations give the 99% KM Chebyshev UCL.
						if (number_observations < 60)
						{
							pair[0] = "99% KM (Chebyshev) UCL";
							pair[1] = ScoutLib.SForm.get_String(higher_precision, km_chebyshev_99);
							if (km_chebyshev_99 > maximum)
							{
								ucl_exceeds_max_data_flag = true;
							}
						}
						else
						{
							pair[0] = "97.5% KM (Chebyshev) UCL";
							pair[1] = ScoutLib.SForm.get_String(higher_precision, km_chebyshev_975);
							if (km_chebyshev_975 > maximum)
							{
								ucl_exceeds_max_data_flag = true;
							}
						}
						outputF.PrintLine(pair, pairWidths, pairStyles, pairColors, pairAligns);
					}

					// The red warning is printed when the suggested UCL, or either of the two in
					// the high non-detect case, exceeds the maximum detected value.
					if (ucl_exceeds_max_data_flag)
					{
						lineColors[0] = Color.Red;
						line[0] = "Warning: Recommended UCL exceeds the maximum observation";
						outputF.PrintLine(line, lineWidths, lineStyles, lineColors, lineAligns);
					}
					// These notes are printed only on the 95% nonparametric recommendation path.
					outputF.PrintBlankLine(6);
					outputF.PrintWarningLine("Note: Suggestions regarding the selection of a 95% UCL are provided to help the user to select the most appropriate 95% UCL.");
					outputF.PrintWarningLine("These recommendations are based upon the results of the simulation studies summarized in Smith, Jones, and Brown (2006).");
					outputF.PrintWarningLine("For additional insight, the user may want to consult a statistician.");
				}
			}
			// The empty subheading closes the column's block. Every early return above skips it:
			// some print a brown heading instead, and others print nothing more.
			outputF.PrintSubHeading("");
		}

		/// <summary>
		/// Prints the title and the user's options: the file name, full precision ON/OFF, the
		/// confidence coefficient and the bootstrap count. It reads the VAR keys with _ALL_ in
		/// their names, not the _NP_ keys that the body uses. Each row uses a 3:9 split with a
		/// right-aligned label and a left-aligned value.
		/// </summary>
		public void menuUCL_WND_All_Header(string fileName, IOutputFormatter outputF, VarValTable varValTable)
		{
			outputF.PrintLine(new object[2] {"", "General UCL Statistics for Data Sets with Non-Detects"},
				new int[] { 3, 9 }, new FontStyle[2] { FontStyle.Bold, FontStyle.Bold },
				new Color[] { Color.Brown, Color.Brown }, new char[] { 'r', 'l' });

			outputF.PrintLine(new object[2] {"User Selected Options", ""},
				new int[2] { 3, 9 }, new FontStyle[2] { FontStyle.Bold, FontStyle.Bold },
				new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });

			outputF.PrintLine(new object[2] { "From File   ", fileName }, new int[2] { 3, 9 },
				new FontStyle[2], new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });

			outputF.PrintLine(new object[2] { "Full Precision   ",
					(bool)varValTable[VAR.b_FULL_PRECISION]?"ON":"OFF" },
				new int[2] { 3, 9 },
				new FontStyle[2], new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });

			double confidence_coefficient = (double)varValTable[VAR.d_UCL_WND_ALL_CC];
			// A percent sign is appended, and TrimStart removes any leading spaces from the
			// formatted coefficient before it is printed.
			string confidence_cString = ScoutLib.SForm.get_Confidence_Coefficient_String(confidence_coefficient) + "%";
			outputF.PrintLine(new object[2] { "Confidence Coefficient   ", confidence_cString.TrimStart(' ') },
				new int[2] { 3, 9 },
				new FontStyle[2], new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });

			int nboot = (int)varValTable[VAR.i_UCL_WND_ALL_NBOOT];
			outputF.PrintLine(new object[2] { "Number of Bootstrap Operations   ", nboot.ToString() },
				new int[2] { 3, 9 },
				new FontStyle[2], new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });

			// The brown heading with empty text ends the header block before the column reports
			// follow.
			outputF.PrintHeading(String.Empty, 12, Color.Brown);
		}
	}
}
