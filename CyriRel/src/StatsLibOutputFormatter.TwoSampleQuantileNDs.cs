/*
 * Builds a text report for a two-sample quantile test that compares site data with background data
 * containing non-detects, and separately prints the options header for a single-sample t-test. The
 * quantile method reads its options from the VarValTable, rebuilds each sample's value and detect
 * arrays through ScoutLib, and computes summary statistics. It then derives the R and K values,
 * the alpha level and the tie-adjusted counts, and writes everything row by row. Every row goes
 * through IOutputFormatter.PrintLine as parallel per-column arrays of text, width, font style,
 * colour and alignment. The header method only formats option values and shares no state with the
 * quantile method.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using ScoutLib;


namespace CyriRel
{	
	public partial class StatsLibOutputFormatter
	{	
		/// <summary>
		/// Reads options, computes both samples' statistics up front, then prints them. It may stop
		/// early, before the conclusion, when non-detects could fall among the R largest values.
		/// </summary>
		public void menuHT_TS_WND_Quantile_Body(double[] aocDataArray, double[] aocDetectArray, double[] backDataArray, double[] backDetectArray, string aocColumnName, string backColumnName, IOutputFormatter outputF, VarValTable varValTable)
		{
			// These are unboxing casts, so the table must hold exactly a bool, double or int under
			// each key, or an InvalidCastException is thrown before anything is printed.
			bool fullPrecision = (bool)varValTable[VAR.b_FULL_PRECISION];
			double confCoef = (double)varValTable[VAR.d_HT_TS_WND_QUANTILE_CC];
			double subDiff = (double)varValTable[VAR.d_HT_TS_WND_QUANTILE_SUBDIFF];
			int formCode = (int)varValTable[VAR.i_HT_TS_WND_QUANTILE_FORM_CODE];

			int aocCount, backCount, aocMissing, backMissing, aocNDCount, backNDCount, aocDetectCount, backDetectCount;
			double aocMinND, backMinND, aocMaxND, backMaxND, aocMinDetect, backMinDetect, aocMaxDetect, backMaxDetect;
			double aocMeanDetect, backMeanDetect, aocMedianDetect, backMedianDetect, aocVarDetect, backVarDetect;
			double aocSDDetect, backSDDetect, aocPercentND, backPercentND;
			int rValue = 0;
			int kValue = 0;
			int rAdjusted = 0;
			int kAdjusted = 0;
			int siteInLargest = 0;
			int largestCount;
			bool doNotReject;
			bool nonDetectInLargest = false;
			double pValue = double.NaN;
			double alphaValue, largestMinimum;
			int[] largestSource;
			double[] largestData;

			// The missing count is taken from the raw count. Both fix calls read the original data
			// and detect arrays, so the detect fix must run before either parameter is reassigned.
			// The count is then taken again from the rebuilt data array so later statistics use
			// the rebuilt sample's size.
			aocCount = ScoutLib.PStat.calc_Number_Observations(aocDataArray);
			aocMissing = ScoutLib.PStat.get_No_Observation_Count(aocCount, aocDataArray);
			double[] fixData = ScoutLib.PStat.get_Scout_Fix_Data_Array(aocCount, aocDataArray, aocDetectArray);
			double[] fixDetect = ScoutLib.PStat.get_Scout_Fix_Detect_Array(aocCount, aocDataArray, aocDetectArray);
			aocDataArray = fixData;
			aocDetectArray = fixDetect;
			aocCount = ScoutLib.PStat.calc_Number_Observations(aocDataArray);

			// Same rebuild for the background sample, reusing the fixData and fixDetect locals
			// after the site arrays have already been replaced.
			backCount = ScoutLib.PStat.calc_Number_Observations(backDataArray);
			backMissing = ScoutLib.PStat.get_No_Observation_Count(backCount, backDataArray);
			fixData = ScoutLib.PStat.get_Scout_Fix_Data_Array(backCount, backDataArray, backDetectArray);
			fixDetect = ScoutLib.PStat.get_Scout_Fix_Detect_Array(backCount, backDataArray, backDetectArray);
			backDataArray = fixData;
			backDetectArray = fixDetect;
			backCount = ScoutLib.PStat.calc_Number_Observations(backDataArray);

			ScoutLib.Calc.Distinct_Count(aocCount, aocDataArray);
			ScoutLib.Calc.Distinct_Count(backCount, backDataArray);

			aocNDCount = ScoutLib.HT.calc_Gehan_Number_of_Nondetects(aocCount, aocDetectArray);
			backNDCount = ScoutLib.HT.calc_Gehan_Number_of_Nondetects(backCount, backDetectArray);
			// Detect counts are the complement of the non-detect counts within the rebuilt sample
			// size.
			aocDetectCount = aocCount - aocNDCount;
			backDetectCount = backCount - backNDCount;
			// The division is in double. For example, 3 non-detects out of 12 gives 25.0, which
			// prints as 25.00%. A zero count gives NaN instead of throwing.
			aocPercentND = (double)aocNDCount / (double)aocCount * 100.0d;
			backPercentND = (double)backNDCount / (double)backCount * 100.0d;

			// The maximum non-detect of each sample is reused below to decide whether the R
			// largest values may contain non-detects.
			aocMinND = ScoutLib.NDStat.calc_Minimum_Nondetect(aocCount, aocDataArray, aocDetectArray);
			backMinND = ScoutLib.NDStat.calc_Minimum_Nondetect(backCount, backDataArray, backDetectArray);
			aocMinDetect = ScoutLib.NDStat.calc_Minimum_Detect(aocCount, aocDataArray, aocDetectArray);
			backMinDetect = ScoutLib.NDStat.calc_Minimum_Detect(backCount, backDataArray, backDetectArray);
			aocMaxND = ScoutLib.NDStat.calc_Maximum_Nondetect(aocCount, aocDataArray, aocDetectArray);
			backMaxND = ScoutLib.NDStat.calc_Maximum_Nondetect(backCount, backDataArray, backDetectArray);
			aocMaxDetect = ScoutLib.NDStat.calc_Maximum_Detect(aocCount, aocDataArray, aocDetectArray);
			backMaxDetect = ScoutLib.NDStat.calc_Maximum_Detect(backCount, backDataArray, backDetectArray);
			aocMedianDetect = ScoutLib.NDStat.calc_Median_Detect(aocCount, aocDataArray, aocDetectArray);
			backMedianDetect = ScoutLib.NDStat.calc_Median_Detect(backCount, backDataArray, backDetectArray);

			ScoutLib.GStat.calc_Mean(aocCount, aocDataArray);
			ScoutLib.GStat.calc_Mean(backCount, backDataArray);
			ScoutLib.GStat.calc_Median(aocCount, aocDataArray);
			ScoutLib.GStat.calc_Median(backCount, backDataArray);

			aocMeanDetect = ScoutLib.NDStat.calc_Observed_Mean(aocCount, aocDataArray, aocDetectArray);
			backMeanDetect = ScoutLib.NDStat.calc_Observed_Mean(backCount, backDataArray, backDetectArray);
			aocVarDetect = ScoutLib.NDStat.calc_Observed_Variance(aocCount, aocDataArray, aocDetectArray);
			backVarDetect = ScoutLib.NDStat.calc_Observed_Variance(backCount, backDataArray, backDetectArray);
			// Standard deviations are derived from the detect-only variances, not from the full
			// samples.
			aocSDDetect = ScoutLib.GStat.calc_Standard_Deviation(aocVarDetect);
			backSDDetect = ScoutLib.GStat.calc_Standard_Deviation(backVarDetect);

			// R, K and alpha depend only on the two sample sizes and the confidence coefficient,
			// not on the data values. The p-value combines R and K with the same sizes.
			rValue = ScoutLib.HT.calc_Quantile_R_Value(aocCount, backCount, confCoef);
			kValue = ScoutLib.HT.calc_Quantile_K_Value(aocCount, backCount, confCoef);
			pValue = ScoutLib.HT.calc_Quantile_P_Value(rValue, kValue, aocCount, backCount);
			alphaValue = ScoutLib.HT.calc_Quantile_Alpha_Value(aocCount, backCount, confCoef);
			// Returns the R count enlarged for ties and fills largestData and largestSource
			// through out parameters. Both arrays are then passed together to count the site
			// observations.
			rAdjusted = ScoutLib.HT.calc_Quantile_Largest(rValue, aocCount, aocDataArray, backCount, backDataArray, out largestData, out largestSource);
			// K is shifted by the same amount R grew. For example, R = 5, K = 4 and an adjusted R
			// of 7 give an adjusted K of 6.
			kAdjusted = kValue + (rAdjusted - rValue);
			siteInLargest = ScoutLib.HT.calc_Quantile_Site_Observations_in_R(rAdjusted, largestSource, largestData);
			// The pooled largest values are counted again here so their minimum can be found over
			// exactly that set.
			largestCount = ScoutLib.PStat.calc_Number_Observations(largestData);
			largestMinimum = ScoutLib.GStat.calc_Minimum(largestCount, largestData);

			// Uses <=, so ties also count. For example, a smallest pooled value of 4.0 against a
			// site maximum non-detect of 5.0 or of 4.0 flags the set, because a non-detect might
			// rank among the R largest.
			if (largestMinimum <= aocMaxND || largestMinimum <= backMaxND)
				nonDetectInLargest = true;

			// H0 is kept only when fewer site values than the adjusted K are among the R largest.
			// With an adjusted K of 6, exactly 6 site values leads to rejection.
			doNotReject = siteInLargest < kAdjusted;

			// A single-column row spanning width 7. Its alignment and colour arrays are mutated in
			// place later, so each change carries over to every following single-column print.
			object[] rowData = new object[1];
			int[] rowWidth = {7};
			FontStyle[] rowFontStyle = {FontStyle.Bold};
			Color[] rowColor = {Color.Black};
			char[] rowAlign = {'l'};

			// Empty single-column rows act as blank spacer lines throughout the report.
			rowData[0] = "";
			outputF.PrintLine(rowData, rowWidth, rowFontStyle, rowColor, rowAlign);	

			rowData[0] = "Area of Concern Data: " + aocColumnName;
			outputF.PrintLine(rowData, rowWidth, rowFontStyle, rowColor, rowAlign);	

			rowData[0] = "Background Data: " + backColumnName;
			outputF.PrintLine(rowData, rowWidth, rowFontStyle, rowColor, rowAlign);	

			rowData[0] = "";
			outputF.PrintLine(rowData, rowWidth, rowFontStyle, rowColor, rowAlign);	

			// Centres the section titles "Raw Statistics" and "Quantile Test" until alignment is
			// set back to left before the hypothesis text.
			rowAlign[0] = 'c';

			// Three-column row for the Site/Background heading. A new FontStyle array holds the
			// default value, which is FontStyle.Regular.
			object[] rowData3 = new object[3];
			int[] rowWidth3 = {4, 1, 2};
			FontStyle[] rowFontStyle3 = new FontStyle[3];
			Color[] rowColor3 = {Color.Black, Color.Black, Color.Black};
			char[] rowAlign3 = {'r', 'l', 'l'};

			// Four-column statistic rows: a right-aligned label, site value, background value and
			// an empty trailing cell.
			object[] rowData4 = new object[4];
			int[] rowWidth4 = {4, 1, 1, 1};
			FontStyle[] rowFontStyle4 = new FontStyle[4];
			Color[] rowColor4 = {Color.Black, Color.Black, Color.Black, Color.Black};
			char[] rowAlign4 = {'r', 'l', 'l', 'l'};

			// Two-column label/value rows used for the quantile test results.
			object[] rowData2 = new object[2];
			int[] rowWidth2 = {4, 1};
			FontStyle[] rowFontStyle2 = new FontStyle[2];
			Color[] rowColor2 = {Color.Black, Color.Black};
			char[] rowAlign2 = {'r', 'l'};

			rowData[0] = "Raw Statistics";
			outputF.PrintLine(rowData, rowWidth, rowFontStyle, rowColor, rowAlign);	

			rowData3[0] = "";
			rowData3[1] = "Site";
			rowData3[2] = "Background";
			outputF.PrintLine(rowData3, rowWidth3, rowFontStyle3, rowColor3, rowAlign3);	

			rowData4[0] = "Number of Valid Data   ";
			rowData4[1] = aocCount.ToString();
			rowData4[2] = backCount.ToString();
			rowData4[3] = "";
			outputF.PrintLine(rowData4, rowWidth4, rowFontStyle4, rowColor4, rowAlign4);	

			// The missing-values row appears only when at least one sample had missing entries.
			if (aocMissing > 0 || backMissing > 0)
			{
				rowData4[0] = "Number of Missing Values    ";
				rowData4[1] = aocMissing.ToString();
				rowData4[2] = backMissing.ToString();
				rowData4[3] = "";
				outputF.PrintLine(rowData4, rowWidth4, rowFontStyle4, rowColor4, rowAlign4);	
			}

			rowData4[0] = "Number of Non-Detect Data    ";
			rowData4[1] = aocNDCount.ToString();
			rowData4[2] = backNDCount.ToString();
			rowData4[3] = "";
			outputF.PrintLine(rowData4, rowWidth4, rowFontStyle4, rowColor4, rowAlign4);	

			rowData4[0] = "Number of Detect Data    ";
			rowData4[1] = aocDetectCount.ToString();
			rowData4[2] = backDetectCount.ToString();
			rowData4[3] = "";
			outputF.PrintLine(rowData4, rowWidth4, rowFontStyle4, rowColor4, rowAlign4);	

			// These rows leave the trailing cell untouched and rely on it still holding the empty
			// string set by an earlier row.
			rowData4[0] = "Minimum Non-Detect    ";
			rowData4[1] = ScoutLib.SForm.get_String(fullPrecision, aocMinND);
			rowData4[2] = ScoutLib.SForm.get_String(fullPrecision, backMinND);
			outputF.PrintLine(rowData4, rowWidth4, rowFontStyle4, rowColor4, rowAlign4);	

			rowData4[0] = "Maximum Non-Detect    ";
			rowData4[1] = ScoutLib.SForm.get_String(fullPrecision, aocMaxND);
			rowData4[2] = ScoutLib.SForm.get_String(fullPrecision, backMaxND);
			outputF.PrintLine(rowData4, rowWidth4, rowFontStyle4, rowColor4, rowAlign4);	

			// F2 gives two decimal places before the percent sign is appended.
			rowData4[0] = "Percent Non detects    ";
			rowData4[1] = aocPercentND.ToString("F2") + "%";
			rowData4[2] = backPercentND.ToString("F2") + "%";
			rowData4[3] = "";
			outputF.PrintLine(rowData4, rowWidth4, rowFontStyle4, rowColor4, rowAlign4);	

			rowData4[0] = "Minimum Detected    ";
			rowData4[1] = ScoutLib.SForm.get_String(fullPrecision, aocMinDetect);
			rowData4[2] = ScoutLib.SForm.get_String(fullPrecision, backMinDetect);
			outputF.PrintLine(rowData4, rowWidth4, rowFontStyle4, rowColor4, rowAlign4);	

			rowData4[0] = "Maximum Detected    ";
			rowData4[1] = ScoutLib.SForm.get_String(fullPrecision, aocMaxDetect);
			rowData4[2] = ScoutLib.SForm.get_String(fullPrecision, backMaxDetect);
			outputF.PrintLine(rowData4, rowWidth4, rowFontStyle4, rowColor4, rowAlign4);	

			rowData4[0] = "Mean of Detected Data    ";
			rowData4[1] = ScoutLib.SForm.get_String(fullPrecision, aocMeanDetect);
			rowData4[2] = ScoutLib.SForm.get_String(fullPrecision, backMeanDetect);
			outputF.PrintLine(rowData4, rowWidth4, rowFontStyle4, rowColor4, rowAlign4);	

			rowData4[0] = "Median of Detected Data    ";
			rowData4[1] = ScoutLib.SForm.get_String(fullPrecision, aocMedianDetect);
			rowData4[2] = ScoutLib.SForm.get_String(fullPrecision, backMedianDetect);
			outputF.PrintLine(rowData4, rowWidth4, rowFontStyle4, rowColor4, rowAlign4);	

			rowData4[0] = "SD of Detected Data    ";
			rowData4[1] = ScoutLib.SForm.get_String(fullPrecision, aocSDDetect);
			rowData4[2] = ScoutLib.SForm.get_String(fullPrecision, backSDDetect);
			outputF.PrintLine(rowData4, rowWidth4, rowFontStyle4, rowColor4, rowAlign4);	

			rowData[0] = "";
			outputF.PrintLine(rowData, rowWidth, rowFontStyle, rowColor, rowAlign);	

			rowData[0] = "Quantile Test";
			outputF.PrintLine(rowData, rowWidth, rowFontStyle, rowColor, rowAlign);	

			rowData[0] = "";
			outputF.PrintLine(rowData, rowWidth, rowFontStyle, rowColor, rowAlign);	

			rowAlign[0] = 'l';

			rowData[0] = "H0: Site Concentration <= Background Concentration (Form 1)";
			outputF.PrintLine(rowData, rowWidth, rowFontStyle, rowColor, rowAlign);	

			rowData[0] = "";
			outputF.PrintLine(rowData, rowWidth, rowFontStyle, rowColor, rowAlign);	

			// Alpha is always formatted with full precision off and trimmed, so the label text
			// does not depend on the precision option. R is cast to double only to reuse the
			// numeric formatter.
			rowData2[0] = "Approximate R Value (" + ScoutLib.SForm.get_String(false, alphaValue).Trim() + ")";
			rowData2[1] = ScoutLib.SForm.get_String(fullPrecision, (double)rValue);
			outputF.PrintLine(rowData2, rowWidth2, rowFontStyle2, rowColor2, rowAlign2);	

			rowData2[0] = "Approximate K Value (" + ScoutLib.SForm.get_String(false, alphaValue).Trim() + ")";
			rowData2[1] = ScoutLib.SForm.get_String(fullPrecision, (double)kValue);
			outputF.PrintLine(rowData2, rowWidth2, rowFontStyle2, rowColor2, rowAlign2);	

			// The adjusted R and K rows are printed only when tie handling actually enlarged R.
			if (rValue < rAdjusted)
			{
				rowData2[0] = "R Value Adjusted for Ties in Data";
				rowData2[1] = ScoutLib.SForm.get_String(fullPrecision, (double)rAdjusted);
				outputF.PrintLine(rowData2, rowWidth2, rowFontStyle2, rowColor2, rowAlign2);	

				rowData2[0] = "K Value Adjusted for Ties in Data";
				rowData2[1] = ScoutLib.SForm.get_String(fullPrecision, (double)kAdjusted);
				outputF.PrintLine(rowData2, rowWidth2, rowFontStyle2, rowColor2, rowAlign2);	
			}

			rowData2[0] = "Number of Site Observations in 'R' Largest";
			rowData2[1] = ScoutLib.SForm.get_String(fullPrecision, (double)siteInLargest);
			outputF.PrintLine(rowData2, rowWidth2, rowFontStyle2, rowColor2, rowAlign2);	

			// When non-detects may be among the R largest, a red notice is printed and the method
			// returns. That skips the calculated alpha, the conclusion and the closing subheading.
			if (nonDetectInLargest)
			{
				rowData[0] = "";
				outputF.PrintLine(rowData, rowWidth, rowFontStyle, rowColor, rowAlign);	

				// Changing the colour here affects only the notice, because the method returns
				// right after it.
				rowColor[0] = Color.Red;
				rowData[0] = "   Non-Detect Values in the 'R' Largest - Cannot complete Quantile Test";
				outputF.PrintLine(rowData, rowWidth, rowFontStyle, rowColor, rowAlign);	
				return;
			}

			// The value printed as "Calculated Alpha" is the p-value computed from R, K and the
			// sample sizes.
			rowData2[0] = "Calculated Alpha";
			rowData2[1] = ScoutLib.SForm.get_String(fullPrecision, pValue);
			outputF.PrintLine(rowData2, rowWidth2, rowFontStyle2, rowColor2, rowAlign2);	

			rowData[0] = "";
			outputF.PrintLine(rowData, rowWidth, rowFontStyle, rowColor, rowAlign);	

			rowData[0] = "Conclusion with Alpha = " + ScoutLib.SForm.get_String(false, alphaValue).Trim();
			outputF.PrintLine(rowData, rowWidth, rowFontStyle, rowColor, rowAlign);	

			// Blue marks the non-rejection outcome and red the rejection. The colour is set just
			// before the single print that uses it.
			if (doNotReject)
			{
				rowColor[0] = Color.Blue;
				rowData[0] = "   Do Not Reject H0, Perform Wilcoxon-Mann-Whitney or Gehan Test";
			}
			else
			{
				rowColor[0] = Color.Red;
				rowData[0] = "   Reject H0, Conclude Site Concentration > Background Concentration";
			}
			outputF.PrintLine(rowData, rowWidth, rowFontStyle, rowColor, rowAlign);	

			// The width 7 passed here matches the single-column rows above.
			outputF.PrintSubHeading("", 7, Color.Brown);
		}

		/// <summary>
		/// Prints the user-selected options for the single-sample t-test as two-column rows: a
		/// right-aligned label of width 3 and a left-aligned value of width 9.
		/// </summary>
		public void menuHT_SS_FULL_t_Test_Header(string fileName, IOutputFormatter outputF, VarValTable varValTable)
		{
			object[] rowData = new object[2];
			int[] rowWidth = {3, 9};
			// The bold styles are used for the title and the "User Selected Options" line, and the
			// regular styles for the option rows. Brown is used only on the title line.
			FontStyle[] rowFontStyle = {FontStyle.Bold, FontStyle.Bold};
			FontStyle[] rowFontStyle1 = {FontStyle.Regular, FontStyle.Regular};
			Color[] rowColor = {Color.Brown, Color.Brown};
			Color[] rowColor1 = {Color.Black, Color.Black};
			char[] rowAlign = {'r','l'};

			rowData[0] = "";
			rowData[1] = "Single Sample t-Test for Full Data Sets without NDs";
			outputF.PrintLine(rowData, rowWidth, rowFontStyle, rowColor, rowAlign);	

			rowData[0] = "User Selected Options";
			rowData[1] = "";
			outputF.PrintLine(rowData, rowWidth, rowFontStyle, rowColor1, rowAlign);	

			rowData[0] = "From File   ";
			rowData[1] = fileName;
			outputF.PrintLine(rowData, rowWidth, rowFontStyle1, rowColor1, rowAlign);	

			rowData[0] = "Full Precision   ";
			bool fullPrecision = (bool)varValTable[VAR.b_FULL_PRECISION];
			// Shows the precision option as ON or OFF rather than as a boolean literal.
			if (fullPrecision==true)
				rowData[1] = "ON";
			else
				rowData[1] = "OFF";
			outputF.PrintLine(rowData, rowWidth, rowFontStyle1, rowColor1, rowAlign);	

			double confCoef = (double)varValTable[VAR.d_HT_SS_FULL_T_TEST_CC];
			// The percent sign is appended before any leading spaces are trimmed from the
			// formatted coefficient.
			string temp = ScoutLib.SForm.get_Confidence_Coefficient_String(confCoef) + "%";
			rowData[0] = "Confidence Coefficient   ";
			rowData[1] = temp.TrimStart(new char[]{' '});
			outputF.PrintLine(rowData, rowWidth, rowFontStyle1, rowColor1, rowAlign);	

			double subDiff = (double)varValTable[VAR.d_HT_SS_FULL_T_TEST_SUBDIFF];
			rowData[0] = "Substantial Difference   ";
			// F3 prints three decimals, so 0.5 appears as 0.500.
			rowData[1] = subDiff.ToString("F3");
			outputF.PrintLine(rowData, rowWidth, rowFontStyle1, rowColor1, rowAlign);	

			double compLimit = (double)varValTable[VAR.d_HT_SS_FULL_T_TEST_COMPLIMIT];
			rowData[0] = "Action Level   ";
			rowData[1] = compLimit.ToString("F3");
			outputF.PrintLine(rowData, rowWidth, rowFontStyle1, rowColor1, rowAlign);	

			int formCode = (int)varValTable[VAR.i_HT_SS_FULL_T_TEST_FORM_CODE];

			rowData[0] = "Selected Null Hypothesis   ";

			// Form codes 0 to 3 each select a null hypothesis here, and the chain below prints the
			// matching alternative for the same code.
			if (formCode==0)
				rowData[1] = "Mean Less Than or Equal to Action Level (Form 1)";
			else if (formCode==1)
				rowData[1] = "Mean Greater Than or Equal to Action Level (Form 2)";
			else if (formCode==2)
				rowData[1] = "Mean Greater Than or Equal to Action Level + Substantial Difference (Form 2)";
			else if (formCode==3)
				rowData[1] = "Mean Equal to Action Level (2 Sided Alternative)";

			outputF.PrintLine(rowData, rowWidth, rowFontStyle1, rowColor1, rowAlign);	

			rowData[0] = "Alternative Hypothesis   ";

			if (formCode==0)
				rowData[1] = "Mean Greater Than the Action Level";
			else if (formCode==1)
				rowData[1] = "Mean Less Than the Action Level";
			else if (formCode==2)
				rowData[1] = "Mean Less Than the Action Level + Substantial Difference";
			else if (formCode==3)
				rowData[1] = "Mean Not Equal to Action Level";

			outputF.PrintLine(rowData, rowWidth, rowFontStyle1, rowColor1, rowAlign);	
		}
	}
}
