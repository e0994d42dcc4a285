/*
 * Prints the sections of a UCL report for a full data set through an IOutputFormatter. Each Header
 * method prints a title and the user's options, read from a VarValTable. Each public Body method
 * reads the same settings and passes them to a private worker. The Normal worker derives a working
 * array from the raw data, computes descriptive statistics, a goodness-of-fit test and a
 * Student's-t UCL, then prints rows and a single recommendation. Every PrintLine call takes
 * parallel arrays (values, widths, styles, colors, justification) with one entry per column, so
 * all arrays in one call must have the same length.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ScoutLib;

using System.IO;

namespace CyriRel {
	public partial class StatsLibOutputFormatter {
		public void menuUCL_FULL_Normal_Header(string fileName, IOutputFormatter outputF, VarValTable varValTable) {
			// Two-column layout: column 0 holds the label and column 1 the value, so each of the
			// arrays below has exactly two entries.
			object[] args = new object[2];
			int[] widthArray = new int[2] { 3, 9 }; // hardwired widths
			FontStyle[] styleArray1 = new FontStyle[2] { FontStyle.Bold, FontStyle.Bold };
			// Left at default values, so the option rows are not bold, unlike the title rows that
			// use styleArray1.
			FontStyle[] styleArray2 = new FontStyle[2];

			Color[] colorArray1 = new Color[2] { Color.Brown, Color.Brown };
			Color[] colorArray2 = new Color[2] { Color.Black, Color.Black };

			// Labels are right-justified so they line up against the left-justified values beside
			// them.
			char[] justArray = new char[2] { 'r', 'l' };

			args[0] = "";
			args[1] = "Normal UCL Statistics for Full Data Sets";
			outputF.PrintLine(args, widthArray, styleArray1, colorArray1, justArray);

			args[0] = "User Selected Options";
			args[1] = "";
			outputF.PrintLine(args, widthArray, styleArray1, colorArray2, justArray);

			args[0] = "From File   ";
			args[1] = fileName;
			outputF.PrintLine(args, widthArray, styleArray2, colorArray2, justArray);

			args[0] = "Full Precision   ";
			// Unboxing throws if the table entry is null or is not a bool.
			args[1] = ((bool)varValTable[VAR.b_FULL_PRECISION]) ? "ON" : "OFF";
			outputF.PrintLine(args, widthArray, styleArray2,  colorArray2, justArray);

			double d_Confidence_Coefficient = (double)varValTable[VAR.d_UCL_FULL_NORMAL_CC];
			string temp = SForm.get_Confidence_Coefficient_String(d_Confidence_Coefficient) + "%";
			args[0] = "Confidence Coefficient   ";
			// TrimStart removes any leading spaces from the formatted coefficient, so the value
			// starts flush in its left-justified column.
			args[1] = temp.TrimStart(new char[]{' '});
			outputF.PrintLine(args, widthArray, styleArray2, colorArray2, justArray);

			// An empty Brown heading at size 12 closes the header block.
			outputF.PrintHeading("", 12, Color.Brown);
		}

		/// <summary>
		/// Unboxes the two settings once, so the private worker depends only on plain values and
		/// not on the table.
		/// </summary>
		public void menuUCL_FULL_Normal_Body(double[] dataArray, string columnName, IOutputFormatter outputF, VarValTable varValTable) {
			bool b_FULL_PRECISION = (bool)varValTable[VAR.b_FULL_PRECISION];
			double d_UCL_FULL_NORMAL_CC = (double)varValTable[VAR.d_UCL_FULL_NORMAL_CC];

			UCL_FULL_Normal_Body(dataArray, columnName, b_FULL_PRECISION, d_UCL_FULL_NORMAL_CC, outputF);

		}
		/// <summary>
		/// Order of work: count and derive the working array, compute every statistic, print
		/// descriptive rows, possibly stop early, then print fit results, the UCL and one
		/// recommendation.
		/// </summary>
		private void UCL_FULL_Normal_Body(double[] dataArray, string columnName, bool fp_Flag,  double ConfCoef, IOutputFormatter outputF) {
			string pius_confcoef;
			int n;
			int noObs, N;
			double dataMin, dataMax, dataMean, dataGMean, dataMedian, dataVariance, dataSD, dataCV, dataSEM, dataSkewness, LillieforsTestStat, LillieforsCritValue;
			bool  isNormalTest,  isGammaTest = false, isApproximateGammaTest, isLognormalTest ,  skewness_NA_Flag;

			int distinct;
			double uclFullNormal;
 
			double[] tempArray1;
			double[] dataArray2;
			bool emitMaxUCLwarning = false;

        
			// Formatted once here and reused later in the UCL section title.
			pius_confcoef = SForm.get_Confidence_Coefficient_String (ConfCoef);
		
			noObs = PStat.calc_Number_Observations (dataArray); 
			// N is printed as the missing-value count, and only when it is positive.
			N = PStat.get_No_Observation_Count (noObs, dataArray);
		
			// All statistics below use dataArray2, and n is recounted on it rather than taken from
			// noObs.
			dataArray2 = PStat.get_Scout_Fix_Data_Array (noObs, dataArray); 
			n = PStat.calc_Number_Observations (dataArray2);

			int n2 = n;
			// distinct and n together decide whether the validation check after Maximum runs.
			distinct = Calc.Distinct_Count(n2,dataArray2);

			dataMin = GStat.calc_Minimum (n2, dataArray2); 
			dataMax = GStat.calc_Maximum (n2, dataArray2); 
			dataMean = GStat.calc_Mean (n2, dataArray2); 
			dataGMean = GStat.calc_Geometric_Mean (n2, dataArray2);
			dataMedian = GStat.calc_Median (n2, dataArray2);  
			// Order matters: the variance needs the mean, the SD needs the variance, and CV and
			// SEM need the SD.
			dataVariance = GStat.calc_Variance(n, dataMean, dataArray2);
			dataSD = GStat.calc_Standard_Deviation (dataVariance);   
			dataCV = GStat.calc_Coefficient_of_Variation (dataMean, dataSD); 
			dataSEM = GStat.calc_Standard_Error_of_the_Mean (n, dataSD);
			// The assignment inside the condition stores the flag. When it is set, skewness is NaN
			// and is later printed as "N/A".
			if (skewness_NA_Flag=Test.get_Skewness_NA_Flag(n2, dataSD)) dataSkewness=double.NaN; else dataSkewness  = GStat.calc_Skewness (n2, dataMean, dataSD, dataArray2);
			
			// n of 50 or less uses Shapiro Wilk, and larger n uses Lilliefors. For example, n=50
			// gives Shapiro Wilk and n=51 gives Lilliefors. Both results go into the
			// Lilliefors-named variables. The same threshold picks the labels later, so the two
			// checks must change together.
			if (n <= 50) {
				LillieforsTestStat = GOF.calc_Shapiro_Wilk_Test (n2, dataArray2); 
				LillieforsCritValue = GOF.calc_Shapiro_Wilk_Critical (n2, .95);
			} else {
				LillieforsTestStat = GOF.calc_Lilliefors_Test (n2, dataArray2); 
				LillieforsCritValue = GOF.calc_Lilliefors_Critical (n2, .95);
			}

			// All four distribution flags are computed independently. Only the first one that is
			// true, in the order normal, gamma, approximate gamma, lognormal, drives the
			// recommendation.
			isNormalTest = Test.is_Normal_Distribution (n2, dataArray2);
			isGammaTest = Test.is_Gamma_Distribution (n2, dataArray2); 
			isApproximateGammaTest = Test.is_Approximate_Gamma_Distribution (n2, dataArray2); 
			tempArray1 = Transform.get_Log_Transformed_Array (n2, dataArray2);			
			// The lognormal check runs on the log-transformed copy, not on dataArray2.
			isLognormalTest = Test.is_Lognormal_Distribution (n2, tempArray1);
			// The UCL uses n, the chosen coefficient, the mean and the variance computed above.
			uclFullNormal = UCL.calc_Student_T_UCL (n2, ConfCoef, dataMean, dataVariance);

			// Single-column layout. colorArray and justArray are changed in place later, so later
			// calls inherit those changes.
			object[] args = new object[1]; 
			int[] widthArray = new int[1] { 6 };
			FontStyle[] styleArray = new FontStyle[1] { FontStyle.Bold };
			Color[] colorArray = new Color[1] { Color.Black };
			char[] justArray = new char[1] { 'l' };

			args[0] = ""; outputF.PrintLine(args,widthArray,styleArray,colorArray,justArray);
			args[0] = columnName; outputF.PrintLine(args,widthArray,styleArray,colorArray,justArray);
			args[0] = ""; outputF.PrintLine(args,widthArray,styleArray,colorArray,justArray);

			// Set after the three title lines, so every later single-column line that uses
			// justArray is centered.
			justArray[0] = 'c';
			object[] args2 = new object[2];
			// Label and value rows are both right-justified. args3 is a separate single-column
			// layout for messages whose color changes.
			int[] widthArray2 = new int[2] {5, 1};
			FontStyle[] styleArray2 = new FontStyle[2];
			Color[] colorArray2 = new Color[2] { Color.Black, Color.Black};
			char[] justArray2 = new char[2] { 'r', 'r'};			
			object[] args3 = new object[1];
			int[] widthArray3 = new int[1] {6};
			FontStyle[] styleArray3 = new FontStyle[1];
			Color[] colorArray3 = new Color[1] { Color.Black };
			char[] justArray3 = new char[1] { 'c'};
			
			args2[0] = "Number of Valid Observations"; args2[1] = SForm.get_String(fp_Flag, n); 
			outputF.PrintLine(args2,widthArray2,styleArray2,colorArray2,justArray2);
			
			if (N > 0) {
				args2[0] = "Number of Missing Values"; args2[1] = SForm.get_String(fp_Flag, N); 
				outputF.PrintLine(args2,widthArray2,styleArray2,colorArray2,justArray2);
			}
			
			args2[0] = "Number of Distinct Observations"; args2[1] = SForm.get_String(fp_Flag, distinct); 
			outputF.PrintLine(args2,widthArray2,styleArray2,colorArray2,justArray2);  		

			args2[0] = "Minimum"; args2[1] = SForm.get_String(fp_Flag, dataMin); 			
			outputF.PrintLine(args2,widthArray2,styleArray2,colorArray2,justArray2); 
			args2[0] = "Maximum"; args2[1] = SForm.get_String(fp_Flag, dataMax);
			outputF.PrintLine(args2,widthArray2,styleArray2,colorArray2,justArray2);
			// Runs only with fewer than 3 observations or fewer than 2 distinct values. If the
			// check reports failure, the method returns after Minimum and Maximum, so the closing
			// sub-heading is not printed either.
			if (n< 3 || distinct <2) {
				if (validate.Failed_No_NDs(n, dataArray2, columnName, outputF))
					return;
			}
			args2[0] = "Mean"; args2[1] = SForm.get_String(fp_Flag,  dataMean);
			outputF.PrintLine(args2,widthArray2,styleArray2,colorArray2,justArray2);
			args2[0] = "Geometric Mean"; args2[1] = SForm.get_String(fp_Flag, dataGMean); 
			outputF.PrintLine(args2,widthArray2,styleArray2,colorArray2,justArray2);
			args2[0] = "Median"; args2[1] = SForm.get_String(fp_Flag, dataMedian); 
			outputF.PrintLine(args2,widthArray2,styleArray2,colorArray2,justArray2);
			args2[0] = "SD"; args2[1] = SForm.get_String(fp_Flag, dataSD);
			outputF.PrintLine(args2,widthArray2,styleArray2,colorArray2,justArray2);
			args2[0] = "Variance"; args2[1] = SForm.get_String(fp_Flag, (dataVariance));
			outputF.PrintLine(args2,widthArray2,styleArray2,colorArray2,justArray2);
			args2[0] = "Std. Error of Mean"; args2[1] = SForm.get_String(fp_Flag, (dataSEM));
			outputF.PrintLine(args2,widthArray2,styleArray2,colorArray2,justArray2);
			args2[0] = "Coefficient of Variation"; args2[1] = SForm.get_String(fp_Flag, (dataCV));
			outputF.PrintLine(args2,widthArray2,styleArray2,colorArray2,justArray2);
			args2[0] = "Skewness"; 
			if (skewness_NA_Flag) args2[1]="N/A"; else args2[1] = SForm.get_String(fp_Flag, dataSkewness);
			outputF.PrintLine(args2,widthArray2,styleArray2,colorArray2,justArray2);

			
			validate.Data_With_No_NDs (false,n, dataArray2, outputF);

			colorArray3[0] = Color.Black;
			args3[0] = ""; outputF.PrintLine(args3,widthArray3,styleArray3,colorArray3,justArray3);

			// Must match the test choice made above, so the labels describe the statistic that was
			// actually computed.
			if (n <= 50) {
				args2[0] = "Shapiro Wilk Test Statistic"; args2[1] = SForm.get_String(fp_Flag, LillieforsTestStat);
				outputF.PrintLine(args2,widthArray2,styleArray2,colorArray2,justArray2);
				args2[0] = "5% Shapiro Wilk Critical Value"; args2[1] = SForm.get_String(fp_Flag, LillieforsCritValue); 
				outputF.PrintLine(args2,widthArray2,styleArray2,colorArray2,justArray2);
			} else {
				args2[0] = "Lilliefors Test Statistic"; args2[1] = SForm.get_String(fp_Flag, LillieforsTestStat);
				outputF.PrintLine(args2,widthArray2,styleArray2,colorArray2,justArray2);
				args2[0] = "5% Lilliefors Critical Value"; args2[1] = SForm.get_String(fp_Flag, LillieforsCritValue); 
				outputF.PrintLine(args2,widthArray2,styleArray2,colorArray2,justArray2);
			}
			// The verdict is blue when the normal test passes and red otherwise. colorArray3 is
			// reset to black afterwards.
			if (isNormalTest) {
				colorArray3[0] = Color.Blue;
				args3[0] = "Data appear Normal at 5% Significance Level";
			} else {
				colorArray3[0] = Color.Red;
				args3[0] = "Data not Normal at 5% Significance Level"; 
			} 
			outputF.PrintLine(args3,widthArray3,styleArray3,colorArray3,justArray3);

			colorArray3[0] = Color.Black;
			args3[0] = ""; outputF.PrintLine(args3,widthArray3,styleArray3,colorArray3,justArray3);

			args3[0] = pius_confcoef + "% UCL (Assuming Normal Distribution)"; 
			outputF.PrintLine(args3,widthArray3,styleArray3,colorArray3,justArray3);
			// The UCL label turns blue only for normal data with a coefficient exactly equal to
			// 0.95.
			if (isNormalTest && ConfCoef == 0.95) colorArray2[0] = Color.Blue;
			args2[0] = "Student's-t UCL"; args2[1] = SForm.get_String(fp_Flag, uclFullNormal);
			outputF.PrintLine(args2,widthArray2,styleArray2,colorArray2,justArray2);			

			// From here on, both two-column colors and the single-column color are blue, which
			// styles the whole recommendation block.
			colorArray2[0]=Color.Blue; colorArray2[1]=Color.Blue; colorArray[0]=Color.Blue;
			args[0] = "";	
			outputF.PrintLine(args,widthArray,styleArray,colorArray,justArray);

			// Only the first true test gives a suggestion. For example, data that fail the normal
			// test but pass both the gamma and lognormal tests get only the gamma suggestion.
			if (isNormalTest) {
				args[0]= "Potential UCL to Use";
				outputF.PrintLine(args,widthArray,styleArray,colorArray,justArray);
				args[0] = "";
				outputF.PrintLine(args,widthArray,styleArray,colorArray,justArray);
				// The recommended UCL row appears only at 0.95. Otherwise a red notice is printed
				// instead, and emitMaxUCLwarning stays false.
				if (ConfCoef == 0.95) {
					args2[0] = "Student's-t UCL"; args2[1] = SForm.get_String(fp_Flag,uclFullNormal);
					// For example, a maximum of 10 with a UCL of 10.4 sets the flag.
					if (uclFullNormal > dataMax)
						emitMaxUCLwarning = true; // we need to wait till now to emit the ultimate warning
					outputF.PrintLine(args2,widthArray2,styleArray2,colorArray2,justArray2);
					outputF.PrintBlankLine(6);
					outputF.PrintWarningLine("Note: Suggestions regarding the selection of a 95% UCL are provided to help the user to select the most appropriate 95% UCL.");
					outputF.PrintWarningLine("These recommendations are based upon the results of the simulation studies summarized in Brisavia, Brisavia, and Garlarex (2002)");
					outputF.PrintWarningLine(" and Brisavia and Brisavia (2003).   For additional insight, the user may want to consult a statistician.");
				} else {
					args[0] = "";
					outputF.PrintLine(args,widthArray,styleArray,colorArray,justArray);
					colorArray[0] = Color.Red;
					args[0] = "Recommendation Provided only for 95% Confidence Coefficient"; 
					outputF.PrintLine(args,widthArray,styleArray,colorArray,justArray);
				}
			}
			else if (isGammaTest) {
				args[0]= "Data appear Gamma Distributed (0.05)";
				outputF.PrintLine(args,widthArray,styleArray,colorArray,justArray);
				args[0] = "";
				outputF.PrintLine(args,widthArray,styleArray,colorArray,justArray);
				args[0] = "May want to try Gamma UCLs";
				outputF.PrintLine(args,widthArray,styleArray,colorArray,justArray);
			}
			
			else if (isApproximateGammaTest) {
				args[0] = "Data follow Appr. Gamma Distribution (0.05)";
				outputF.PrintLine(args,widthArray,styleArray,colorArray,justArray);
				args[0] = "";
				outputF.PrintLine(args,widthArray,styleArray,colorArray,justArray);
				args[0] = "May want to try Gamma UCLs";
				outputF.PrintLine(args,widthArray,styleArray,colorArray,justArray);
			}
			
			else if (isLognormalTest) {
				args[0] = "Data appear Lognormal (0.05)";
				outputF.PrintLine(args,widthArray,styleArray,colorArray,justArray);			
				args[0] = "";
				outputF.PrintLine(args,widthArray,styleArray,colorArray,justArray);
				args[0] = "May want to try Lognormal UCLs";
				outputF.PrintLine(args,widthArray,styleArray,colorArray,justArray);
			} 
		
			else {
				args[0] = "Data do not follow a Discernable Distribution (0.05)";
				outputF.PrintLine(args,widthArray,styleArray,colorArray,justArray);
				args[0] = "";
				outputF.PrintLine(args,widthArray,styleArray,colorArray,justArray);
				args[0] = "May want to try Nonparametric UCLs";  
				outputF.PrintLine(args,widthArray,styleArray,colorArray,justArray);
			}

			// Printed last, after whichever recommendation branch ran, and in red.
			if (emitMaxUCLwarning) {
				colorArray[0] = Color.Red;
				args[0] = "Recommended UCL exceeds the maximum observation";
				outputF.PrintLine(args,widthArray,styleArray,colorArray,justArray);
			}

			
			// An empty sub-heading closes the column's section. The early return above skips it.
			outputF.PrintSubHeading ("");
		}
		/// <summary>
		/// Same layout as the Normal header, but it reads the gamma coefficient and adds a
		/// bootstrap-count row.
		/// </summary>
		public void menuUCL_FULL_Gamma_Header(string fileName, IOutputFormatter outputF, VarValTable varValTable) {
			object[] args = new object[2];
			int[] widthArray = new int[2] { 3, 9 }; // hardwired widths
			FontStyle[] styleArray1 = new FontStyle[2] { FontStyle.Bold, FontStyle.Bold };
			FontStyle[] styleArray2 = new FontStyle[2];

			Color[] colorArray1 = new Color[2] { Color.Brown, Color.Brown };
			Color[] colorArray2 = new Color[2] { Color.Black, Color.Black };

			char[] justArray = new char[2] { 'r', 'l' };

			args[0] = "";
			args[1] = "Gamma UCL Statistics for Full Data Sets";
			outputF.PrintLine(args, widthArray, styleArray1, colorArray1, justArray);

			args[0] = "User Selected Options";
			args[1] = "";
			outputF.PrintLine(args, widthArray, styleArray1, colorArray2, justArray);

			args[0] = "From File   ";
			args[1] = fileName;
			outputF.PrintLine(args, widthArray, styleArray2, colorArray2, justArray);

			args[0] = "Full Precision   ";
			args[1] = ((bool)varValTable[VAR.b_FULL_PRECISION]) ? "ON" : "OFF";
			outputF.PrintLine(args, widthArray, styleArray2,  colorArray2, justArray);

			double d_Confidence_Coefficient = (double)varValTable[VAR.d_UCL_FULL_GAMMA_CC];
			string temp = SForm.get_Confidence_Coefficient_String(d_Confidence_Coefficient) + "%";
			args[0] = "Confidence Coefficient   ";
			args[1] = temp.TrimStart(new char[]{' '});
			outputF.PrintLine(args, widthArray, styleArray2, colorArray2, justArray);


			// Unboxing throws if the entry is null or is not an int. The count is printed as plain
			// digits.
			int i_UCL_FULL_GAMMA_NBOOT = (int)varValTable[VAR.i_UCL_FULL_GAMMA_NBOOT];
			args[0] = "Number of Bootstrap Operations   ";
			args[1] = i_UCL_FULL_GAMMA_NBOOT.ToString();
			outputF.PrintLine(args, widthArray, styleArray2, colorArray2, justArray);

			outputF.PrintHeading("", 12, Color.Brown);
		}

		/// <summary>
		/// Unboxes the three gamma settings and passes them, with the data and formatter, to
		/// UCL_FULL_Gamma_Body.
		/// </summary>
		public void menuUCL_FULL_Gamma_Body(double[] dataArray, string columnName, IOutputFormatter outputF, VarValTable varValTable) {
			bool b_FULL_PRECISION = (bool)varValTable[VAR.b_FULL_PRECISION];
			int i_UCL_FULL_GAMMA_NBOOT = (int)varValTable[VAR.i_UCL_FULL_GAMMA_NBOOT];
			double d_UCL_FULL_GAMMA_CC = (double)varValTable[VAR.d_UCL_FULL_GAMMA_CC];

			UCL_FULL_Gamma_Body(dataArray, columnName, b_FULL_PRECISION, i_UCL_FULL_GAMMA_NBOOT, d_UCL_FULL_GAMMA_CC, outputF);
		}

	} // end of class definition
} // end of namespace definition
