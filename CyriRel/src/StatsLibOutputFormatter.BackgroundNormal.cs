/*
 * Builds a normal-distribution background-statistics report for one data column and writes it row
 * by row to an IOutputFormatter. It also prints the header for the matching gamma report and
 * forwards gamma settings to the gamma body. BS_FULL_Normal_Body first computes every value: it
 * drops missing entries, runs the distribution tests and the goodness-of-fit test, and derives the
 * limits and percentiles. Only then does it print, and it can stop early through
 * validate.Failed_No_NDs. The gamma header and body read the same VarValTable keys for confidence
 * coefficient and coverage, so the header echoes the options the body uses.
 */
using System;
using System.Windows.Forms;
using System.Drawing;			// Needed for Color
using FarPoint.Win.Spread;
using ScoutLib;

namespace CyriRel
{
	public partial class StatsLibOutputFormatter
	{
		/// <summary>
		/// Every statistic is computed before anything is printed, so the calculations also run on
		/// an empty data set. That is why NaN guards appear below. k is the number of future
		/// observations; the next-k prediction limits are printed only when k &gt; 1.
		/// </summary>
		private void BS_FULL_Normal_Body(
			double[]		dataArray,
			string			columnName,
			bool			fp_Flag,
			int			k,
			double			ConfCoef,
			double			Coverage,
			IOutputFormatter	outputF)
		{
			// CC and cov are preformatted percentage strings that are spliced into row labels such
			// as "95% UTL with 90% Coverage".
			String	CC, cov;
			int n, n_obs, nnd;
			double[]  data, log_data;
			bool	is_Normal = false;

			CC   = SForm.get_Confidence_Coefficient_String(ConfCoef);
			cov  = SForm.get_Coverage_String(Coverage);

			n = PStat.calc_Number_Observations(dataArray);

			// nnd counts the entries of the raw array that are missing values. It is printed only
			// when positive. The array data, not dataArray, feeds every later statistic.
			nnd = PStat.get_No_Observation_Count(n, dataArray);
			data = PStat.get_Scout_Fix_Data_Array(n, dataArray);

			int	n_No_ND;
			// n_No_ND is the size of data and bounds every index into data_ordered below.
			n_No_ND = PStat.calc_Number_Observations(data);

			// Ignore results. Just needed to fire calculations.
			Test.is_Normal_Distribution(n_No_ND, data);
			Test.is_Gamma_Distribution(n_No_ND, data);
			Test.is_Approximate_Gamma_Distribution(n_No_ND, data);

			// The log-transformed copy is used only by the lognormal test on the next call.
			log_data = Transform.get_Log_Transformed_Array(
				n_No_ND, data);

			// Ignore results. Just needed to fire calculations.
			Test.is_Lognormal_Distribution(n_No_ND, log_data);

			double[]	data_ordered;

			// The sorted copy supplies the minimum, the maximum, the second largest and the
			// quartiles. For example, an ordered array {1, 3, 5, 9} with n_No_ND = 4 gives a
			// minimum of 1, a maximum of 9 and a second largest of 5.
			data_ordered = Transform.get_Ordered_Array(n_No_ND, data);

			// This is the same call on the same array as n_No_ND, so the "Number of Valid
			// Observations" row equals the count used by the statistics.
			n_obs = PStat.calc_Number_Observations(data);
			int	distinctCount;
			distinctCount = Calc.Distinct_Count(
				n_No_ND, data);

			// An empty data set (e.g. a column of text) has no ordered array; NaN lets the report
			// reach validate.Failed_No_NDs, which stops it.
			double	dataMin   = (n_No_ND > 0) ? data_ordered[0] : System.Double.NaN;
			double	dataMax   = (n_No_ND > 0) ? data_ordered[n_No_ND - 1] : System.Double.NaN;
			double	nextMax;
			// A second-largest value needs at least two observations. With one observation the row
			// prints NaN.
			if (n_No_ND > 1)
				nextMax   = data_ordered[n_No_ND - 2];
			else
				nextMax   = System.Double.NaN;
			double mean    = GStat.calc_Mean(n_No_ND, data);
			double gmean   = GStat.calc_Geometric_Mean(n_No_ND, data);
			double Q1      = Calc.Quartile(n_No_ND, 0.25, data_ordered);
			double median  = GStat.calc_Median(n_No_ND, data);
			double Q3      = Calc.Quartile(n_No_ND, 0.75, data_ordered);
			double variance, std;
			variance = GStat.calc_Variance(n_No_ND, mean, data);
			std      = GStat.calc_Standard_Deviation(variance);
			double CV      = GStat.calc_Coefficient_of_Variation(mean, std);
			double skewness;
			bool	isSkewnessNA;
			// When the flag from n_No_ND and std is set, skewness is not computed, and the
			// Skewness row prints "N/A" instead of a number.
			if ((isSkewnessNA = Test.get_Skewness_NA_Flag(
				n_No_ND, std)))
				skewness   = System.Double.NaN;
			else
				skewness = GStat.calc_Skewness(
					n_No_ND, mean, std, data);

			double stat, sigCritValue;
			if (n_No_ND <= 50)
			{
				stat    = GOF.calc_Shapiro_Wilk_Test(n_No_ND, data);
				sigCritValue
					= GOF.calc_Shapiro_Wilk_Critical(n_No_ND, 0.95);
				is_Normal = stat > sigCritValue;
			}
			else
			{
				stat    = GOF.calc_Lilliefors_Test(n_No_ND, data);
				sigCritValue
					= GOF.calc_Lilliefors_Critical(n_No_ND, 0.95);
				is_Normal = stat < sigCritValue;
			}
			double K, UTL, UPL_K, UPL_Mean_k, UPL_delta, perc_CC, perc_90, perc_95, perc_99;
			// The tolerance factor comes back through the out parameter and is printed as
			// "Tolerance Factor K".
			UTL = UBS.calc_Normal_UTL(n_No_ND, mean, std, Coverage, ConfCoef,
				out K);
			UPL_delta = UBS.calc_Normal_UPL(n_No_ND, mean, std, ConfCoef);
			// Both next-k limits are computed for every k but are shown only when k > 1.
			UPL_K = UBS.calc_Normal_UPL_Next_K_Observations(n_No_ND, k,
				mean, std, ConfCoef);
			UPL_Mean_k = UBS.calc_Normal_UP_Mean_Next_K_Observations(n_No_ND,
				k, mean, std, ConfCoef);

			// perc_CC is the percentile at the user's confidence coefficient. The rows from 307 to
			// 353 place it in sorted order among the fixed 90, 95 and 99 percent rows.
			perc_CC = UBS.calc_Normal_Percentile(n_No_ND, mean, std, ConfCoef);
			perc_90 = UBS.calc_Normal_Percentile(n_No_ND, mean, std, 0.90);
			perc_95 = UBS.calc_Normal_Percentile(n_No_ND, mean, std, 0.95);
			perc_99 = UBS.calc_Normal_Percentile(n_No_ND, mean, std, 0.99);

			// This is the one-cell layout for headings: bold, black, left-aligned and spanning
			// width 6. That width matches the 5 + 1 widths of the two-cell rows.
			object[] param = new object[1];
			int[]		col1 = new int[1] { 6 };	// First column widths
			System.Drawing.FontStyle[]
				fStyle1 = new System.Drawing.FontStyle [1] {
					System.Drawing.FontStyle.Bold};
			Color[]		cStyle1 = new Color[1] {
				Color.Black};
			char[]		alignment1 = new char[1] { 'l' };

			// First Header Line
			param[0] = "";
			outputF.PrintLine(param, col1, fStyle1, cStyle1,
				alignment1);

			param[0] = columnName;
			outputF.PrintLine(param, col1, fStyle1, cStyle1, alignment1);

			param[0] = "";
			outputF.PrintLine(param, col1, fStyle1, cStyle1, alignment1);

			// Second Header Line
			alignment1[0] = 'c';

			object[]		lline;
			int[]			cols = new int[2];
			System.Drawing.FontStyle[]	fonts
							= new System.Drawing.FontStyle[2];
			Color[]			colors = new Color[2];
			char[]			alignment = new char[2];

			// Raw Statistics
			lline = new object[2];
			cols = new int[2] {5, 1};
			// These fonts stay at the default FontStyle value (Regular), so label-value rows print
			// unbolded.
			fonts = new System.Drawing.FontStyle[2];
			colors = new Color[2] { Color.Black, Color.Black };
			alignment = new char[2] { 'r', 'r' };

			param[0] = "Raw Statistics";
			outputF.PrintLine(param, col1, fStyle1, cStyle1, alignment1);

			lline[0] = "Number of Valid Observations";
			lline[1]
				= n_obs;
			outputF.PrintLine(lline, cols,
				fonts, colors, alignment);
			if (nnd > 0)
			{
				lline[0] = "Number of Missing Values";
				lline[1] = nnd;
				outputF.PrintLine(lline, cols,
					fonts, colors, alignment);
			}

			lline[0] = "Number of Distinct Observations";
			lline[1] = distinctCount;
			outputF.PrintLine(lline, cols,
				fonts, colors, alignment);

			lline[0] = "Minimum";
			lline[1]
				= SForm.get_String(fp_Flag,
					dataMin);
			outputF.PrintLine(lline, cols,
				fonts, colors, alignment);
			lline[0] = "Maximum";
			lline[1]
				= SForm.get_String(fp_Flag,
					dataMax);
			// This check sits between building the Maximum row and printing it. When the check
			// fails, the method returns and nothing further is printed.
			if (validate.Failed_No_NDs(
				n_No_ND, data, columnName, outputF))
				return;
			outputF.PrintLine(lline, cols,
				fonts, colors, alignment);
			lline[0] = "Second Largest";
			lline[1]
				= SForm.get_String(fp_Flag,
					nextMax);
			outputF.PrintLine(lline, cols,
				fonts, colors, alignment);

			lline[0] = "Mean";
			lline[1]
				= SForm.get_String(fp_Flag,
					mean);
			outputF.PrintLine(lline, cols,
				fonts, colors, alignment);
			lline[0] = "Geometric Mean";
			lline[1]
				= SForm.get_String(fp_Flag,
					gmean);
			outputF.PrintLine(lline, cols,
				fonts, colors, alignment);
			lline[0] = "First Quartile";
			lline[1]
				= SForm.get_String(fp_Flag,
					Q1);
			outputF.PrintLine(lline, cols,
				fonts, colors, alignment);
			lline[0] = "Median";
			lline[1]
				= SForm.get_String(
					fp_Flag, median);
			outputF.PrintLine(lline, cols,
				fonts, colors, alignment);
			lline[0] = "Third Quartile";
			lline[1]
				= SForm.get_String(fp_Flag,
					Q3);
			outputF.PrintLine(lline, cols,
				fonts, colors, alignment);
			lline[0] = "SD";
			lline[1]
				= SForm.get_String(fp_Flag,
					std);
			outputF.PrintLine(lline, cols,
				fonts, colors, alignment);
			lline[0] = "Coefficient of Variation";
			lline[1]
				= SForm.get_String(fp_Flag,
					CV);
			outputF.PrintLine(lline, cols,
				fonts, colors, alignment);
			lline[0] = "Skewness";
			if (isSkewnessNA)
				lline[1] = "N/A";
			else
				lline[1]
					= SForm.get_String(
						fp_Flag, skewness);
			outputF.PrintLine(lline, cols,
				fonts, colors, alignment);

			validate.Data_With_No_NDs(
				false,	// Print
				n_No_ND, data, outputF);

			// Third Header String
			param[0] = "";
			outputF.PrintLine(param, col1, fStyle1, cStyle1,
				alignment1);

			param[0] = "Normal Distribution Test";
			outputF.PrintLine(param, col1, fStyle1, cStyle1,
				alignment1);

			// This repeats the test's size threshold so that the printed names match the statistic
			// that was actually computed.
			if (n_No_ND <= 50)
			{
				lline[0] = "Shapiro Wilk Test Statistic";
				lline[1]
					= SForm.get_String(
						fp_Flag, stat);
				outputF.PrintLine(lline, cols,
					fonts, colors, alignment);
				// The critical-value row is built in either branch and printed once by the shared
				// call after the if/else.
				lline[0] = "5% Shapiro Wilk Critical Value";
				lline[1]
				= SForm.get_String(
					fp_Flag, sigCritValue);
			}
			else
			{
				lline[0] = "Lilliefors Test Statistic";
				lline[1]
					= SForm.get_String(
						fp_Flag, stat);
				outputF.PrintLine(lline, cols,
					fonts, colors, alignment);
				lline[0] = "5% Lilliefors Critical Value";
				lline[1]
					= SForm.get_String(
						fp_Flag, sigCritValue);
			}
			outputF.PrintLine(lline, cols, fonts, colors,
				alignment);

			// The verdict line is coloured blue when normality holds and red when it does not.
			if (is_Normal)
			{
				param[0] = "Data appear Normal at 5% Significance Level";
				cStyle1[0] = Color.Blue;
			}
			else
			{
				param[0] = "Data not Normal at 5% Significance Level";
				cStyle1[0] = Color.Red;
			}
			outputF.PrintLine(param, col1, fStyle1, cStyle1, alignment1);

			// cStyle1 is shared by every later heading, so it is reset to black after the coloured
			// verdict.
			cStyle1[0] = Color.Black;

			param[0] = "";
			outputF.PrintLine(param, col1, fStyle1, cStyle1, alignment1);

			param[0] = "Background Statistics Assuming Normal Distribution";
			outputF.PrintLine(param, col1, fStyle1, cStyle1, alignment1);

			// The strict comparisons keep a duplicate row from appearing. A ConfCoef of 0.975 adds
			// its row between the 95% and 99% rows. A ConfCoef of exactly 0.90, 0.95 or 0.99 adds
			// no row, because that value already has a fixed row.
			if (ConfCoef < 0.90)
			{
				lline[0] = CC + "% Percentile (z)";
				lline[1]
					= SForm.get_String(fp_Flag,
						perc_CC);
				outputF.PrintLine(lline, cols, fonts, colors,
					alignment);
			}
			lline[0] = "90% Percentile (z)";
			lline[1] = SForm.get_String(fp_Flag, perc_90);
			outputF.PrintLine(lline, cols, fonts, colors,
				alignment);

			if (ConfCoef > 0.90 && ConfCoef < 0.95)
			{
				lline[0] = CC + "% Percentile (z)";
				lline[1]
					= SForm.get_String(fp_Flag, perc_CC);
				outputF.PrintLine(lline, cols, fonts, colors,
					alignment);
			}
			lline[0] = "95% Percentile (z)";
			lline[1]
				= SForm.get_String(fp_Flag, perc_95);
			outputF.PrintLine(lline, cols, fonts, colors,
				alignment);

			if (ConfCoef > 0.95 && ConfCoef < 0.99)
			{
				lline[0] = CC + "% Percentile (z)";
				lline[1]
					= SForm.get_String(fp_Flag, perc_CC);
				outputF.PrintLine(lline, cols, fonts, colors,
					alignment);
			}
			lline[0] = "99% Percentile (z)";
			lline[1] = SForm.get_String(fp_Flag, perc_99);
			outputF.PrintLine(lline, cols, fonts, colors,
				alignment);

			if (ConfCoef > 0.99)
			{
				lline[0] = CC + "% Percentile (z)";
				lline[1]
					= SForm.get_String(fp_Flag, perc_CC);
				outputF.PrintLine(lline, cols, fonts, colors,
					alignment);
			}
			param[0] = "";
			outputF.PrintLine(param, col1, fStyle1, cStyle1,
				alignment1);

			lline[0] = "Tolerance Factor K";
			lline[1] = SForm.get_String(fp_Flag, K);
			outputF.PrintLine(lline, cols, fonts, colors,
				alignment);

			lline[0] = CC + "% UTL with " + cov + "% Coverage";
			lline[1] = SForm.get_String(fp_Flag, UTL);
			outputF.PrintLine(lline, cols, fonts, colors,
				alignment);

			param[0] = "";
			outputF.PrintLine(param, col1, fStyle1, cStyle1,
				alignment1);

			lline[0] = CC + "% UPL (t)";
			lline[1] = SForm.get_String(fp_Flag, UPL_delta);
			outputF.PrintLine(lline, cols, fonts, colors, alignment);

			// With k of 1 or less, only the single-observation UPL row appears.
			if (k > 1)
			{
				lline[0] = CC + "% UPL for Next " + k + " Observations";
				lline[1] = SForm.get_String(fp_Flag, UPL_K);
				outputF.PrintLine(lline, cols, fonts, colors,
					alignment);

				lline[0] = CC + "% UPL for Mean of " + k + " Observations";
				lline[1] = SForm.get_String(fp_Flag, UPL_Mean_k);
				outputF.PrintLine(lline, cols, fonts, colors,
					alignment);
			}

			param[0] = "";
			outputF.PrintLine(param, col1, fStyle1, cStyle1,
				alignment1);

			// The brown subheading closes this column's block of the report.
			outputF.PrintSubHeading("", 6, Color.Brown);
		} // End of BS_FULL_Normal_Body

		/// <summary>
		/// The header prints the title and the user-selected gamma options. Labels are
		/// right-aligned in a width-3 column, and values are left-aligned in a width-9 column.
		/// </summary>
		public void menuBS_FULL_Gamma_Header(
			String			fileName,
			IOutputFormatter	outputF,
			VarValTable		varValTable)
		{
			object[]		lline;
			int[]			cols
							= new int[] {3, 9};
			System.Drawing.FontStyle[]	fonts1
							= new System.Drawing.FontStyle[]
							{
				System.Drawing.FontStyle.Bold,
				System.Drawing.FontStyle.Bold
							};
			System.Drawing.FontStyle[]	fonts
							= new System.Drawing.FontStyle[2];
			Color[]		colors1
							= new Color[]
							{
				Color.Brown, Color.Brown
							};
			Color[]		colors
							= new Color[]
							{
				Color.Black, Color.Black
							};
			char[]			alignment
							= new char[]
							{
					'r', 'l'
							};

			lline = new object[2];
			lline[0] = "";
			lline[1] = "Gamma Background Statistics for Full Data Sets";
			// The title row uses bold brown styling. "User Selected Options" uses bold black. The
			// remaining option rows use the default unbolded font array.
			outputF.PrintLine(lline, cols, fonts1, colors1, alignment);

			lline[0] = "User Selected Options";
			lline[1] = "";
			outputF.PrintLine(lline, cols, fonts1, colors, alignment);

			lline[0] = "From File   ";
			lline[1] = fileName;
			outputF.PrintLine(lline, cols, fonts, colors, alignment);


			lline[0] = "Full Precision   ";
			// The cast unboxes the stored value, so the entry must hold a bool or the cast throws.
			lline[1] = ((bool)varValTable[VAR.b_FULL_PRECISION]) ?
				"ON" : "OFF";
			outputF.PrintLine(lline, cols, fonts, colors, alignment);


			double	cc;
			cc   = (double)varValTable[VAR.d_BS_FULL_GAMMA_CC];
			string	str;
			str  = SForm.get_Confidence_Coefficient_String(cc) + "%";
			lline[0] = "Confidence Coefficient   ";
			// Leading spaces are trimmed so the left-aligned value sits against its label.
			lline[1] = str.TrimStart(' ');
			outputF.PrintLine(lline, cols, fonts, colors, alignment);


			double	coverage;
			coverage = (double)varValTable[VAR.d_BS_FULL_GAMMA_COVERAGE];
			string	coverageString;
			// The coverage fraction goes through the same formatter as the confidence coefficient,
			// and "%" is appended.
			coverageString  = SForm.get_Confidence_Coefficient_String(
				coverage) + "%";
			lline[0] = "Coverage   ";
			lline[1] = coverageString.TrimStart(' ');
			outputF.PrintLine(lline, cols, fonts, colors, alignment);


			int	nboot;
			nboot = (int)varValTable[VAR.i_BS_FULL_GAMMA_NBOOT];
			lline[0] = "Number of Bootstrap Operations   ";
			lline[1] = nboot.ToString();
			outputF.PrintLine(lline, cols, fonts, colors, alignment);

			// The brown heading of width 12 closes the header block.
			outputF.PrintHeading("", 12, Color.Brown);
		} // End of menuBS_FULL_Gamma_Header

		/// <summary>
		/// This reads the precision flag, the bootstrap count, k, the confidence coefficient and
		/// the coverage from the same keys the header prints, then forwards them unchanged to
		/// BS_FULL_Gamma_Body.
		/// </summary>
		public void menuBS_FULL_Gamma_Body(
			double[]		dataArray,
			String			columnName,
			IOutputFormatter	outputF,
			VarValTable		varValTable)
		{
			bool	fp_Flag;
			int	nboot, k;
			double	confCoef, coverage;

			fp_Flag = (bool)varValTable[VAR.b_FULL_PRECISION];
			nboot   = (int)varValTable[VAR.i_BS_FULL_GAMMA_NBOOT];
			k       = (int)varValTable[VAR.i_BS_FULL_GAMMA_K];

			confCoef= (double)varValTable[VAR.d_BS_FULL_GAMMA_CC];
			coverage= (double)varValTable[VAR.d_BS_FULL_GAMMA_COVERAGE];

			BS_FULL_Gamma_Body(dataArray, columnName,
				fp_Flag, nboot, k, confCoef,
				coverage, outputF);
		} // End of menuBS_FULL_Gamma_Body
	}
}
