/*
 * Writes the output-window report for two-sample site-versus-background hypothesis tests, sending
 * every row to an IOutputFormatter and reading the user's options from a VarValTable. Each test
 * has a header method and a body method. A header prints the title, the file name, the precision
 * flag and the test's option values. The quantile body for full data sets does the actual work. It
 * strips missing values from both samples and computes summary statistics for each. It then gets
 * the test's r, k, alpha and p-value from ScoutLib.HT, adjusts r and k for ties, and prints a
 * conclusion that depends on how many site values fall among the largest combined values.
 */
using System;
using System.Drawing;

using ScoutLib;

namespace CyriRel
{
	// This class contains methods to produce output to be displayed in
	// output window.  The output is provided to an instance of an IOutputFormatter
	// (the fmt parameter) which takes care of appropriate formatting.
	public partial class StatsLibOutputFormatter
	{
		//************************************************************************
		//                     menuHT_TS_FULL_Slippage
		//************************************************************************

		// Menu: Hypothesis Tests => Two Samples => Full Data Sets => Slippage..

		public void menuHT_TS_FULL_Slippage_Header(string fileName, 
			IOutputFormatter outputF, VarValTable varValTable) 
		{
			// Each PrintLine call takes parallel arrays with one entry per cell: the values, an
			// integer layout value, the font style, the colour and an alignment character ('r' or
			// 'l'). Every array must be extended together when a cell is added. The header rows
			// all use two cells laid out as 3 and 9.
			outputF.PrintLine(new Object[]{ "", "Non-parametric Slippage Hypothosis Test for Full Dataset (No NDs)" },
				new int[]{ 3, 9 },
				new FontStyle[]{ FontStyle.Bold, FontStyle.Bold },
				new Color[]{ Color.Brown, Color.Brown }, new char[]{ 'r', 'l' });

			// The section label keeps an empty second cell so the row has the same two-cell shape
			// as the option rows below it.
			outputF.PrintLine(new Object[]{ "User Selected Options", "" },
				new int[]{ 3, 9 },
				new FontStyle[]{ FontStyle.Bold, FontStyle.Bold },
				new Color[]{ Color.Black, Color.Black }, new char[]{ 'r', 'l' });

			outputF.PrintLine(new Object[]{ "From File   ", fileName }, 
				new int[]{ 3, 9 },
				new FontStyle[]{ FontStyle.Regular, FontStyle.Regular },
				new Color[]{ Color.Black, Color.Black }, new char[]{ 'r', 'l' });

			// The table entry is unboxed straight to bool. If the entry holds another type this
			// throws InvalidCastException, and if it holds null it throws NullReferenceException,
			// so the key must always store a boxed bool.
			outputF.PrintLine(new Object[]{ "Full Precision   ",
					  (  (bool)varValTable[VAR.b_FULL_PRECISION] ) ? "ON" : "OFF" },
				new int[]{ 3, 9 },
				new FontStyle[]{ FontStyle.Regular,FontStyle.Regular },
				new Color[]{ Color.Black, Color.Black }, new char[]{ 'r', 'l' });

			Double dou_CC;
			String str_CC;

			// Unboxing to Double only works when the entry holds a boxed double; a boxed int or
			// float under this key throws InvalidCastException.
			dou_CC = (Double)varValTable[VAR.d_HT_TS_FULL_SLIPPAGE_CC];
			// The percent sign is appended here, after formatting. TrimStart then removes any
			// leading spaces so the value prints flush against its label cell.
			str_CC = ScoutLib.SForm.get_Confidence_Coefficient_String( dou_CC ) + "%";

			outputF.PrintLine(new Object[]{ "Confidence Coefficient   ",
					str_CC.TrimStart(' ')}, 
					new int[]{ 3, 9 },
				new FontStyle[]{ FontStyle.Regular, FontStyle.Regular },
				new Color[]{ Color.Black, Color.Black },
				new char[]{ 'r', 'l' });

			Double dou_T;
			String str_T;

			dou_T = (Double)varValTable[VAR.d_HT_TS_FULL_SLIPPAGE_EPS];
			// The first argument of get_String is the full-precision flag, as the body methods
			// show by passing full_Precision. Passing false here formats epsilon the same way
			// whatever precision the user chose.
			str_T = SForm.get_String (false,dou_T);

			outputF.PrintLine(new Object[]{ "Epsilon   ",
					str_T.TrimStart(' ')}, 
					new int[]{ 3, 9 },
				new FontStyle[]{ FontStyle.Regular,FontStyle.Regular },
				new Color[]{ Color.Black, Color.Black },
				new char[]{ 'r', 'l' });

			Double dou_B;
			String str_B;

			// Beta is read from its own key and printed under the label "1 - Beta", using the same
			// fixed precision as epsilon.
			dou_B = (Double)varValTable[VAR.d_HT_TS_FULL_SLIPPAGE_BETA ];
			str_B = SForm.get_String (false,dou_B );

			outputF.PrintLine(new Object[]{ "1 - Beta   ",
					str_B.TrimStart(' ')}, 
					new int[]{ 3, 9 },
				new FontStyle[]{ FontStyle.Regular,FontStyle.Regular },
				new Color[]{ Color.Black, Color.Black },
				new char[]{ 'r', 'l' });

		}// end of menuHT_TS_FULL_Slippage_Header()

		public void menuHT_TS_FULL_Slippage_Body
		(
			Double[] aocDataArray,
			Double[] backDataArray,
			String   aocColumnName,
			String   backColumnName,
			IOutputFormatter outputF, VarValTable varValTable) 
		{
		}// end of menuHT_TS_FULL_Slippage_Body()


		//************************************************************************
		//                     menuHT_TS_FULL_Quantile
		//************************************************************************

		// Menu: Hypothesis Tests => Two Samples => Full Data Sets => Quantile...

		public void menuHT_TS_FULL_Quantile_Header(string fileName, 
			IOutputFormatter outputF, VarValTable varValTable) 
		{
			// This header prints the same title, file and precision rows as the slippage header
			// but reads the quantile test's own confidence key. It adds fixed hypothesis text in
			// place of epsilon and beta.
			outputF.PrintLine(new Object[]{ "", "Non-parametric Quantile Hypothosis Test for Full Dataset (No NDs)" },
				new int[]{ 3, 9 },
				new FontStyle[]{ FontStyle.Bold, FontStyle.Bold },
				new Color[]{ Color.Brown, Color.Brown }, new char[]{ 'r', 'l' });

			outputF.PrintLine(new Object[]{ "User Selected Options", "" },
				new int[]{ 3, 9 },
				new FontStyle[]{ FontStyle.Bold, FontStyle.Bold },
				new Color[]{ Color.Black, Color.Black }, new char[]{ 'r', 'l' });

			outputF.PrintLine(new Object[]{ "From File   ", fileName }, 
				new int[]{ 3, 9 },
				new FontStyle[]{ FontStyle.Regular, FontStyle.Regular },
				new Color[]{ Color.Black, Color.Black }, new char[]{ 'r', 'l' });

			outputF.PrintLine(new Object[]{ "Full Precision   ",
					  (  (bool)varValTable[VAR.b_FULL_PRECISION] ) ? "ON" : "OFF" },
				new int[]{ 3, 9 },
				new FontStyle[]{ FontStyle.Regular,FontStyle.Regular },
				new Color[]{ Color.Black, Color.Black }, new char[]{ 'r', 'l' });

			Double dou_CC;
			String str_CC;

			dou_CC = (Double)varValTable[VAR.d_HT_TS_FULL_QUANTILE_CC];
			str_CC = ScoutLib.SForm.get_Confidence_Coefficient_String (dou_CC) + "%";

			outputF.PrintLine(new Object[]{ "Confidence Coefficient   ",

					str_CC.TrimStart(' ')}, 
					new int[]{ 3, 9 },
				new FontStyle[]{ FontStyle.Regular, FontStyle.Regular },
				new Color[]{ Color.Black, Color.Black },
				new char[]{ 'r', 'l' });

			String str_null;
			String str_alt;


			// Both hypothesis texts are fixed strings; no option read here changes them.
			str_null  = "Site or AOC Concentration Less Than or Equal to Background Concentration (Form 1)";
			str_alt   = "Site or AOC Concentration Greater Than Background Concentration";

			outputF.PrintLine(new Object[]
				{ "Null Hypothesis   ",str_null }, 
				new int[]{ 3, 9 },
				new FontStyle[]{ FontStyle.Regular, FontStyle.Regular },
				new Color[]{ Color.Black, Color.Black },
				new char[]{ 'r', 'l' });

			outputF.PrintLine(new Object[]
				{ "Alternative Hypothesis   ",str_alt }, 
				new int[]{ 3, 9 },
				new FontStyle[]{ FontStyle.Regular, FontStyle.Regular },
				new Color[]{ Color.Black, Color.Black },
				new char[]{ 'r', 'l' });

			// A heading with empty text, size 12 and brown colour closes the header block before
			// the body output.
			outputF.PrintHeading( "", 12, Color.Brown );

		}// end of menuHT_TS_FULL_Quantile_Header()

		public void menuHT_TS_FULL_Quantile_Body
		(
			Double[] aocDataArray,
			Double[] backDataArray,
			String   aocColumnName,
			String   backColumnName,
			IOutputFormatter outputF, VarValTable varValTable
		)
		{
			// All four option reads unbox directly, so each key must hold a boxed value of exactly
			// the cast type or the body throws before printing anything.
			Boolean  full_Precision          = (Boolean) varValTable[VAR.b_FULL_PRECISION];
			Double   cc                      = (Double)  varValTable[VAR.d_HT_TS_FULL_QUANTILE_CC];
			Double   subDiffMinimumValue     = (Double)  varValTable[VAR.d_HT_TS_FULL_QUANTILE_SUBDIFF];
			Int32    subdiff_Code            = (Int32)   varValTable[VAR.i_HT_TS_FULL_QUANTILE_FORM_CODE];

			Int32     aocValidCount, aocMissingValueCount;
			Int32     backValidCount, backMissingValueCount;
			Double[]  aocValidArray, backValidArray;
			Int32     aocDataDistinctCount, backDataDistinctCount;
			Double    aocDataMinimum, aocDataMax;
			Double    backDataMinimum, backDataMax;
			Double    aocMean, backMean;
			Double    aocMedian, backMedian;
			Double    aocVariance, backVariance;
			Double    aocSD, backSD;
			Double    aocSE, backSE;

			Int32  r;
			Int32  k;
			Double alpha;
			Double pValue;

			Double[] combinedLargestArray;
			int[] groupLargestArray;

			Int32  adjustedR;
			Int32  adjustedK;
			Int32  obsInLargest;

			Boolean nullIsNotRejected;

			// The AOC sample is cleaned in three steps. First its observations are counted, then
			// the missing-value count is derived from that count, then an array holding only the
			// usable values is built.
			aocValidCount = PStat.calc_Number_Observations (aocDataArray);

			aocMissingValueCount = 
				PStat.get_No_Observation_Count (aocValidCount, aocDataArray);
            aocValidArray        =
				PStat.get_Scout_Fix_Data_Array (aocValidCount, aocDataArray);

			// The parameter is replaced by the cleaned array and recounted. Every later statistic
			// therefore works on valid values only, and aocValidCount matches the array the later
			// calls receive.
			aocDataArray = aocValidArray;
			aocValidCount = PStat.calc_Number_Observations (aocDataArray);

			// The background sample goes through the same count, missing-count, clean and recount
			// steps as the AOC sample.
			backValidCount = PStat.calc_Number_Observations (backDataArray);
			backMissingValueCount = 
				PStat.get_No_Observation_Count (backValidCount, backDataArray);
			backValidArray        = 
				PStat.get_Scout_Fix_Data_Array (backValidCount,backDataArray);

			backDataArray = backValidArray;
			backValidCount = PStat.calc_Number_Observations (backDataArray);

			// Distinct counts use the cleaned arrays and their recounted sizes.
			aocDataDistinctCount = 
				ScoutLib.Calc.Distinct_Count (aocValidCount, aocDataArray);
			backDataDistinctCount = 
				ScoutLib.Calc.Distinct_Count (backValidCount, backDataArray);

	
			aocDataMinimum  = GStat.calc_Minimum (aocValidCount,aocDataArray);
			backDataMinimum = GStat.calc_Minimum (backValidCount,backDataArray);

			aocDataMax  = GStat.calc_Maximum (aocValidCount,aocDataArray);
			backDataMax = GStat.calc_Maximum (backValidCount,backDataArray);

			aocMean  = GStat.calc_Mean (aocValidCount,aocDataArray);
			backMean = GStat.calc_Mean (backValidCount,backDataArray);

			aocMedian  = GStat.calc_Median (aocValidCount,aocDataArray);
			backMedian = GStat.calc_Median (backValidCount,backDataArray);

			// Variance takes the mean as an input, so the mean must be computed first. SD is
			// derived from the variance, and SE from the count and the SD, so these steps have to
			// stay in this order.
			aocVariance  = GStat.calc_Variance (aocValidCount,aocMean,aocDataArray);
			backVariance = GStat.calc_Variance (backValidCount,backMean,backDataArray);

			aocSD  = GStat.calc_Standard_Deviation (aocVariance);
			backSD = GStat.calc_Standard_Deviation (backVariance);

			aocSE  = GStat.calc_Standard_Error_of_the_Mean (aocValidCount,aocSD);
			backSE = GStat.calc_Standard_Error_of_the_Mean (backValidCount,backSD);

			// determine r and k Values for the Quantile Test

			r      = ScoutLib.HT.calc_Quantile_R_Value (aocValidCount,backValidCount,cc);
			// r, k and alpha come only from the two valid counts and the confidence coefficient;
			// the data values play no part in them.
			k      = ScoutLib.HT.calc_Quantile_K_Value (aocValidCount,backValidCount,cc);
			// The p-value uses the unadjusted r and k, so the tie adjustment below never changes
			// it.
			pValue = ScoutLib.HT.calc_Quantile_P_Value (r, k, aocValidCount, backValidCount);
			alpha  = ScoutLib.HT.calc_Quantile_Alpha_Value (aocValidCount, backValidCount, cc);

			// This call returns the tie-adjusted R. Through its out parameters it also fills the
			// combined largest values and a parallel array of group labels, and both arrays feed
			// the site count below.
			adjustedR = ScoutLib.HT.calc_Quantile_Largest 
				(r,aocValidCount,aocValidArray,backValidCount,backValidArray, 
					out combinedLargestArray, out groupLargestArray);

			// k moves up by the same amount the tie adjustment added to r. For example, r = 10, k
			// = 6 and adjustedR = 12 give adjustedK = 6 + (12 - 10) = 8.
			adjustedK  = k + (adjustedR - r);

			// This counts how many site observations fall among the adjustedR largest combined
			// values, using the group labels to tell site values from background values.
			obsInLargest = ScoutLib.HT.calc_Quantile_Site_Observations_in_R 
				(adjustedR, groupLargestArray, combinedLargestArray);

			// H0 is rejected only when the site count reaches adjustedK. With adjustedK = 8, a
			// count of 7 keeps H0, while a count of 8 or more rejects it.
			nullIsNotRejected = obsInLargest < adjustedK;

			// Single-cell rows with an empty value print as blank spacer lines around the section
			// titles.
			outputF.PrintLine( new Object[]{ "" }, new int[]{ 7 },
				new FontStyle[]{ FontStyle.Bold },
				new Color[]{ Color.Black },new char[]{ 'l' } );

			outputF.PrintLine( new Object[]{ "Area of Concern Data: " + aocColumnName }, new int[]{ 7 },
				new FontStyle[]{ FontStyle.Bold },
				new Color[]{ Color.Black },new char[]{ 'l' } );

			outputF.PrintLine( new Object[]{ "Background Data: " + backColumnName }, new int[]{ 7 },
				new FontStyle[]{ FontStyle.Bold },
				new Color[]{ Color.Black },new char[]{ 'l' } );

			outputF.PrintLine( new Object[]{ "" }, new int[]{ 7 },
				new FontStyle[]{ FontStyle.Bold },
				new Color[]{ Color.Black },new char[]{ 'l' } );

			outputF.PrintLine( new Object[]{ "Raw Statistics" }, new int[]{ 7 },
				new FontStyle[]{ FontStyle.Bold },
				new Color[]{ Color.Black },new char[]{ 'c' } );

			// The column-title row has three cells laid out as 4, 1 and 2. The data rows below use
			// four cells laid out as 4, 1, 1 and 1, with a trailing empty cell.
			outputF.PrintLine(new Object[]{ "", "Site", "Background" },
				new int[]{ 4, 1, 2 },
				new FontStyle[]{ FontStyle.Regular, FontStyle.Regular, FontStyle.Regular },
				new Color[]{  Color.Black, Color.Black, Color.Black },
				new char[]{ 'r', 'l', 'l' });

			// Counts are passed as Int32 and the statistics as Double, so get_String is called for
			// both numeric types with the same precision flag.
			outputF.PrintLine(new Object[]{
				"Number of Valid Observations    ", 
				SForm.get_String(full_Precision,aocValidCount), 
				SForm.get_String(full_Precision,backValidCount), "" }, 
				new int[]{ 4, 1, 1, 1 },
				new FontStyle[]{ FontStyle.Regular,FontStyle.Regular,FontStyle.Regular,FontStyle.Regular },
				new Color[]{ Color.Black,Color.Black,Color.Black,Color.Black },
				new char[]{ 'r', 'l', 'l', 'l' });

			// The missing-values row is printed only when at least one sample had a missing value;
			// otherwise it is left out of the table.
			if ( (aocMissingValueCount > 0) || (backMissingValueCount > 0) )
			outputF.PrintLine(new Object[]{ 
				"Number of Missing Values    ", 
				SForm.get_String(full_Precision,aocMissingValueCount), 
				SForm.get_String(full_Precision,backMissingValueCount), "" }, 
				new int[]{ 4, 1, 1, 1 },
				new FontStyle[]{ FontStyle.Regular,FontStyle.Regular,FontStyle.Regular,FontStyle.Regular },
				new Color[]{ Color.Black,Color.Black,Color.Black,Color.Black },
				new char[]{ 'r', 'l', 'l', 'l' });

			outputF.PrintLine(new Object[]{ 
				"Number of Distinct Observations    ", 
				SForm.get_String(full_Precision,aocDataDistinctCount), 
				SForm.get_String(full_Precision,backDataDistinctCount), "" }, 
				new int[]{ 4, 1, 1, 1 },
				new FontStyle[]{ FontStyle.Regular,FontStyle.Regular,FontStyle.Regular,FontStyle.Regular },
				new Color[]{ Color.Black,Color.Black,Color.Black,Color.Black },
				new char[]{ 'r', 'l', 'l', 'l' });

			outputF.PrintLine(new Object[]{ 
				"Minimum    ", 
				SForm.get_String(full_Precision,aocDataMinimum), 
				SForm.get_String(full_Precision,backDataMinimum), "" }, 
				new int[]{ 4, 1, 1, 1 },
				new FontStyle[]{ FontStyle.Regular,FontStyle.Regular,FontStyle.Regular,FontStyle.Regular },
				new Color[]{ Color.Black,Color.Black,Color.Black,Color.Black },
				new char[]{ 'r', 'l', 'l', 'l' });

			outputF.PrintLine(new Object[]{ 
				"Maximum    ", 
				SForm.get_String(full_Precision,aocDataMax), 
				SForm.get_String(full_Precision,backDataMax), "" }, 
				new int[]{ 4, 1, 1, 1 },
				new FontStyle[]{ FontStyle.Regular,FontStyle.Regular,FontStyle.Regular,FontStyle.Regular },
				new Color[]{ Color.Black,Color.Black,Color.Black,Color.Black },
				new char[]{ 'r', 'l', 'l', 'l' });

			outputF.PrintLine(new Object[]{ 
				"Mean    ", 
				SForm.get_String(full_Precision,aocMean),
				SForm.get_String(full_Precision,backMean), "" }, 
				new int[]{ 4, 1, 1, 1 },
				new FontStyle[]{ FontStyle.Regular,FontStyle.Regular,FontStyle.Regular,FontStyle.Regular },
				new Color[]{ Color.Black,Color.Black,Color.Black,Color.Black },
				new char[]{ 'r', 'l', 'l', 'l' });

			outputF.PrintLine(new Object[]{ 
				"Median    ", 
				SForm.get_String(full_Precision,aocMedian), 
				SForm.get_String(full_Precision,backMedian), "" }, 
				new int[]{ 4, 1, 1, 1 },
				new FontStyle[]{ FontStyle.Regular,FontStyle.Regular,FontStyle.Regular,FontStyle.Regular },
				new Color[]{ Color.Black,Color.Black,Color.Black,Color.Black },
				new char[]{ 'r', 'l', 'l', 'l' });

			outputF.PrintLine(new Object[]{ 
				"SD    ", 
				SForm.get_String(full_Precision,aocSD), 
				SForm.get_String(full_Precision,backSD), "" }, 
				new int[]{ 4, 1, 1, 1 },
				new FontStyle[]{ FontStyle.Regular,FontStyle.Regular,FontStyle.Regular,FontStyle.Regular },
				new Color[]{ Color.Black,Color.Black,Color.Black,Color.Black },
				new char[]{ 'r', 'l', 'l', 'l' });

			outputF.PrintLine(new Object[]{ 
				"SE of Mean    ", 
				SForm.get_String(full_Precision,aocSE), 
				SForm.get_String(full_Precision,backSE), "" }, 
				new int[]{ 4, 1, 1, 1 },
				new FontStyle[]{ FontStyle.Regular,FontStyle.Regular,FontStyle.Regular,FontStyle.Regular },
				new Color[]{ Color.Black,Color.Black,Color.Black,Color.Black },
				new char[]{ 'r', 'l', 'l', 'l' });

			outputF.PrintLine( new Object[]{ "" }, new int[]{ 7 },
				new FontStyle[]{ FontStyle.Bold },
				new Color[]{ Color.Black },new char[]{ 'c' } );

			// The test section is centred ('c'), unlike the left-aligned data-column lines above
			// it.
			outputF.PrintLine( new Object[]{ "Quantile Test" }, new int[]{ 7 },
				new FontStyle[]{ FontStyle.Bold },
				new Color[]{ Color.Black },new char[]{ 'c' } );

			outputF.PrintLine( new Object[]{ "" }, new int[]{ 7 },
				new FontStyle[]{ FontStyle.Bold },
				new Color[]{ Color.Black },new char[]{ 'c' } );

			// This H0 line is fixed text matching the header's null hypothesis.
			outputF.PrintLine( new Object[]{ "H0: Site Concentration <= Background Concentration (Form 1)" },
				new int[]{ 7 },
				new FontStyle[]{ FontStyle.Bold },
				new Color[]{ Color.Black },new char[]{ 'l' } );

			outputF.PrintLine( new Object[]{ "" }, new int[]{ 7 },
				new FontStyle[]{ FontStyle.Bold },
				new Color[]{ Color.Black },new char[]{ 'l' } );

			// Alpha is always formatted with the precision flag off and trimmed before being
			// embedded in the label. The R value beside it follows the user's precision setting.
			outputF.PrintLine(new Object[]{ 
				"Approximate R Value (" + SForm.get_String(false,alpha).Trim() + ")", 
				SForm.get_String(full_Precision,r) }, 
				new int[]{ 4, 1 },
				new FontStyle[]{ FontStyle.Regular,FontStyle.Regular },
				new Color[]{ Color.Black,Color.Black },
				new char[]{ 'r', 'l' });

			outputF.PrintLine(new Object[]{ 
				"Approximate K Value (" + SForm.get_String(false,alpha).Trim() + ")", 
				SForm.get_String(full_Precision,k) }, 
				new int[]{ 4, 1 },
				new FontStyle[]{ FontStyle.Regular,FontStyle.Regular },
				new Color[]{ Color.Black,Color.Black },
				new char[]{ 'r', 'l' });

			// The adjusted rows are printed only when the tie adjustment increased R; when
			// adjustedR equals r they would only repeat the approximate values.
			if ( r < adjustedR )
			{

			outputF.PrintLine(new Object[]{ 
				"R Value Adjusted for Ties in Data", 
				SForm.get_String(full_Precision,adjustedR) }, 
				new int[]{ 4, 1 },
				new FontStyle[]{ FontStyle.Regular,FontStyle.Regular },
				new Color[]{ Color.Black,Color.Black },
				new char[]{ 'r', 'l' });

			outputF.PrintLine(new Object[]{ 
				"K Value Adjusted for Ties in Data",
				SForm.get_String(full_Precision,adjustedK) }, 
				new int[]{ 4, 1 },
				new FontStyle[]{ FontStyle.Regular,FontStyle.Regular },
				new Color[]{ Color.Black,Color.Black },
				new char[]{ 'r', 'l' });

			}// end of outputting adjusted r and k

		// The site count is always based on adjustedR, even when the adjusted rows above were not
		// printed because no adjustment happened.
		outputF.PrintLine(new Object[]{ 
				"Number of Site Observations in 'R' Largest",
				SForm.get_String(full_Precision,obsInLargest) }, 
				new int[]{ 4, 1 },
				new FontStyle[]{ FontStyle.Regular,FontStyle.Regular },
				new Color[]{ Color.Black,Color.Black },
				new char[]{ 'r', 'l' });

		// The row labelled "Calculated Alpha" shows pValue, which was computed from the unadjusted
		// r and k.
		outputF.PrintLine(new Object[]{ 
				"Calculated Alpha",
				SForm.get_String(full_Precision,pValue) }, 
				new int[]{ 4, 1 },
				new FontStyle[]{ FontStyle.Regular,FontStyle.Regular },
				new Color[]{ Color.Black,Color.Black },
				new char[]{ 'r', 'l' });

			outputF.PrintLine( new Object[]{ "" }, new int[]{ 7 },
				new FontStyle[]{ FontStyle.Bold },
				new Color[]{ Color.Black },new char[]{ 'l' } );

			// The conclusion label repeats alpha, formatted the same way as in the R and K labels.
			outputF.PrintLine( new Object[]{ 
				"Conclusion with Alpha = " + SForm.get_String(false,alpha).Trim() }, 
				new int[]{ 7 },
				new FontStyle[]{ FontStyle.Bold },
				new Color[]{ Color.Black },new char[]{ 'l' } );


			// Not rejecting prints in blue and points the user to the rank-sum test; rejecting
			// prints in red. The choice rests only on nullIsNotRejected.
			if ( nullIsNotRejected )
				outputF.PrintLine( new Object[]{ 
					"   Do Not Reject H0, Perform Wilcoxon-Mann-Whitney Ranked Sum Test" }, 
					new int[]{ 7 },
				    new FontStyle[]{ FontStyle.Bold },
					new Color[]{ Color.Blue },new char[]{ 'l' } );

			else
				outputF.PrintLine( new Object[]{ 
					"   Reject H0, Conclude Site Concentration > Background Concentration" }, 
					new int[]{ 7 },
				    new FontStyle[]{ FontStyle.Bold },
					new Color[]{ Color.Red },new char[]{ 'l' } );

			// A brown sub-heading with empty text closes the body block.
			outputF.PrintSubHeading( "", 7, Color.Brown );

		}// end of menuHT_TS_FULL_Quantile_Body()


		//************************************************************************
		//                     menuHT_TS_WND_Slippage
		//************************************************************************

		// Menu: Hypothesis Tests => Two Samples => Data Sets with Non-Detects => 
		//         Slippage test..

		public void menuHT_TS_WND_Slippage_Header(
			string fileName, 
			IOutputFormatter outputF, VarValTable varValTable) 
		{
			// This header for data sets with non-detects prints only the confidence coefficient
			// among the test options, read from its own key.
			outputF.PrintLine(new Object[]{ "", "Slippage Site vs Background Comparison Hypothesis Test for Data Sets with Non-Detects" },
				new int[]{ 3, 9 },
				new FontStyle[]{ FontStyle.Bold, FontStyle.Bold },
				new Color[]{ Color.Brown, Color.Brown }, new char[]{ 'r', 'l' });

			outputF.PrintLine(new Object[]{ "User Selected Options", "" },
				new int[]{ 3, 9 },
				new FontStyle[]{ FontStyle.Bold, FontStyle.Bold },
				new Color[]{ Color.Black, Color.Black }, new char[]{ 'r', 'l' });

			outputF.PrintLine(new Object[]{ "From File   ", fileName }, 
				new int[]{ 3, 9 },
				new FontStyle[]{ FontStyle.Regular, FontStyle.Regular },
				new Color[]{ Color.Black, Color.Black }, new char[]{ 'r', 'l' });

			outputF.PrintLine(new Object[]{ "Full Precision   ",
					  (  (bool)varValTable[VAR.b_FULL_PRECISION] ) ? "ON" : "OFF" },
				new int[]{ 3, 9 },
				new FontStyle[]{ FontStyle.Regular,FontStyle.Regular },
				new Color[]{ Color.Black, Color.Black }, new char[]{ 'r', 'l' });

			Double dou_CC;
			String str_CC;

			dou_CC = (Double)varValTable[VAR.d_HT_TS_WND_SLIPPAGE_CC];
			str_CC = ScoutLib.SForm.get_Confidence_Coefficient_String( dou_CC ) + "%";

			// This row uses the same percent suffix and leading-space trim as the other confidence
			// rows.
			outputF.PrintLine(new Object[]{ "Confidence Coefficient   ",
					str_CC.TrimStart(' ') }, 
					new int[]{ 3, 9 },
				new FontStyle[]{ FontStyle.Regular, FontStyle.Regular },
				new Color[]{ Color.Black, Color.Black },
				new char[]{ 'r', 'l' });

		}// end of menuHT_TS_WND_Slippage_Header()

		public void menuHT_TS_WND_Slippage_Body
		(
			Double[] aocDataArray,
			Double[] aocDetectArray,
 			Double[] backDataArray,
			Double[] backDetectArray,
			String   aocColumnName,
			String   backColumnName,
			IOutputFormatter outputF, VarValTable varValTable
		)
		{
			Boolean  full_Precision      = (Boolean) varValTable[VAR.b_FULL_PRECISION];
			Double   cc                  = (Double)  varValTable[VAR.d_HT_TS_WND_SLIPPAGE_CC];

		}// end of menuHT_TS_WND_Slippage_Body()

		//************************************************************************
		//                     menuHT_TS_WND_Quantile
		//************************************************************************

		// Menu: Hypothesis Tests => Two Samples => Data Sets with Non-Detects => 
		//         Quantile test..

		public void menuHT_TS_WND_Quantile_Header(
			string fileName, 
			IOutputFormatter outputF, VarValTable varValTable) 
		{
			// This header repeats the full-data quantile header row for row but reads the
			// confidence coefficient from the key for data sets with non-detects.
			outputF.PrintLine(new Object[]{ "", "Quantile Site vs Background Comparison Hypothesis Test for Data Sets with Non-Detects" },
				new int[]{ 3, 9 },
				new FontStyle[]{ FontStyle.Bold, FontStyle.Bold },
				new Color[]{ Color.Brown, Color.Brown }, new char[]{ 'r', 'l' });

			outputF.PrintLine(new Object[]{ "User Selected Options", "" },
				new int[]{ 3, 9 },
				new FontStyle[]{ FontStyle.Bold, FontStyle.Bold },
				new Color[]{ Color.Black, Color.Black }, new char[]{ 'r', 'l' });

			outputF.PrintLine(new Object[]{ "From File   ", fileName }, 
				new int[]{ 3, 9 },
				new FontStyle[]{ FontStyle.Regular, FontStyle.Regular },
				new Color[]{ Color.Black, Color.Black }, new char[]{ 'r', 'l' });

			outputF.PrintLine(new Object[]{ "Full Precision   ",
					  (  (bool)varValTable[VAR.b_FULL_PRECISION] ) ? "ON" : "OFF" },
				new int[]{ 3, 9 },
				new FontStyle[]{ FontStyle.Regular,FontStyle.Regular },
				new Color[]{ Color.Black, Color.Black }, new char[]{ 'r', 'l' });

			Double dou_CC;
			String str_CC;

			dou_CC = (Double)varValTable[VAR.d_HT_TS_WND_QUANTILE_CC];
			str_CC = ScoutLib.SForm.get_Confidence_Coefficient_String (dou_CC) + "%";

			outputF.PrintLine(new Object[]{ "Confidence Coefficient   ",

					str_CC.TrimStart(' ')}, 
					new int[]{ 3, 9 },
				new FontStyle[]{ FontStyle.Regular, FontStyle.Regular },
				new Color[]{ Color.Black, Color.Black },
				new char[]{ 'r', 'l' });

			String str_null;
			String str_alt;


			// The hypothesis texts are identical to those in the full-data quantile header, so a
			// wording change must be made in both places.
			str_null  = "Site or AOC Concentration Less Than or Equal to Background Concentration (Form 1)";
			str_alt   = "Site or AOC Concentration Greater Than Background Concentration";

			outputF.PrintLine(new Object[]
				{ "Null Hypothesis   ",str_null }, 
				new int[]{ 3, 9 },
				new FontStyle[]{ FontStyle.Regular, FontStyle.Regular },
				new Color[]{ Color.Black, Color.Black },
				new char[]{ 'r', 'l' });

			outputF.PrintLine(new Object[]
				{ "Alternative Hypothesis   ",str_alt }, 
				new int[]{ 3, 9 },
				new FontStyle[]{ FontStyle.Regular, FontStyle.Regular },
				new Color[]{ Color.Black, Color.Black },
				new char[]{ 'r', 'l' });

			// As in the full-data quantile header, an empty brown size-12 heading ends the header
			// block.
			outputF.PrintHeading( "", 12, Color.Brown );

		}// end of menuHT_TS_WND_Quantile_Header()
	}
}
