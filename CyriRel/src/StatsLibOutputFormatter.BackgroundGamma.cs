/*
 * Builds text reports of background statistics for one data column: a gamma report body, plus a
 * lognormal header and a lognormal body entry point. The gamma body first computes every number it
 * might print. These are raw summaries, gamma maximum-likelihood and bias-corrected estimates,
 * goodness-of-fit statistics, percentiles, prediction and tolerance limits, and nonparametric
 * bootstrap limits; only then does it write rows through the supplied IOutputFormatter. Printing
 * reuses a few small arrays whose text, color and alignment are changed in place between calls, so
 * each row inherits whatever the previous step left in them. The lognormal methods read their
 * options from a VarValTable keyed by VAR constants and either print them or pass them on.
 */
using System;
using ScoutLib;
using System.Drawing;

namespace CyriRel
{ 
	public partial class StatsLibOutputFormatter
	{
		/// <summary>
		/// Computes and prints the gamma background report for dataArray. ConfCoef and Coverage are
		/// the fractions used by the limits, nboot is the bootstrap resample count, and nextk is
		/// the number of future observations for the next-k limits. fp_Flag is handed to
		/// SForm.get_String to choose how each value is formatted.
		/// </summary>
		private void BS_FULL_Gamma_Body(double[] dataArray, string columnName, bool fp_Flag, 
			int nboot, int nextk, double ConfCoef, double Coverage, IOutputFormatter outputF)
		{
			// temp variable to save calculations
			int k, m, n, p;
	
			// Cov and cmConf are label text only; every calculation below uses the numeric
			// Coverage and ConfCoef.
			String Cov = SForm.get_Coverage_String(Coverage);
			String cmConf = SForm.get_Confidence_Coefficient_String(ConfCoef);

			// phase I get rid of NaN, Inf, -Inf etc
			k = PStat.calc_Number_Observations(dataArray);
			// k counts the observations in the raw array and m the entries without one; m is
			// printed only when it is positive.
			m = PStat.get_No_Observation_Count(k, dataArray);
			
			// All later statistics work on da_fixed, the array left after cleaning, so n is
			// recounted from it rather than reusing k.
			double[] da_fixed = PStat.get_Scout_Fix_Data_Array(k, dataArray);

			n = PStat.calc_Number_Observations (da_fixed);

			// The return values of these distribution tests are not kept or used anywhere in this
			// method.
			Test.is_Normal_Distribution(n, da_fixed);
			Test.is_Gamma_Distribution(n, da_fixed);
			Test.is_Approximate_Gamma_Distribution(n, da_fixed);

			// The log-transformed copy is used only by the lognormal test on the next line.
			double [] da_log = Transform.get_Log_Transformed_Array (n, da_fixed);

			Test.is_Lognormal_Distribution (n, da_log);
			// da holds the same values sorted ascending. Min, max, second largest, the quartiles
			// and the bootstrap UTLs computed after the K_Flag branch read this ordered copy;
			// everything else uses da_fixed.
			double[] da = Transform.get_Ordered_Array(n, da_fixed);

			n =  PStat.calc_Number_Observations(da_fixed);

			// p is the count of distinct values, reported as Number of Distinct Observations.
			p = Calc.Distinct_Count(n, da_fixed);
		
			// da is sorted ascending; with no valid observation (e.g. a column of text) it is null,
			// and NaN lets the report reach validate.Failed_No_NDs, which stops it.
			double Y_Min = (n > 0) ? da[0] : Double.NaN;
			double Y_Max = (n > 0) ? da[n-1] : Double.NaN;
			double Y_Max_2;

			// Second largest needs at least two values. With n = 5 it is da[3]; with n = 1,
			// da[n-2] would be da[-1], so NaN is stored instead.
			if(n > 1)
			{
		 		Y_Max_2 = da[n-2];
			}
			else
			{
				Y_Max_2 = Double.NaN;
			}

			// Calculates basic stats
			double Y_Mean      = GStat.calc_Mean(n, da_fixed);
			double Y_Geo_Mean  = GStat.calc_Geometric_Mean(n, da_fixed);
			double Y_Quart_1   = Calc.Quartile(n, 0.25, da);
			double Y_Median    = GStat.calc_Median(n, da_fixed);
			double Y_Quart_3   = Calc.Quartile(n, 0.75, da);

			// The variance is taken around the already computed Y_Mean, so the mean must be
			// calculated first.
			double Y_Variance  = GStat.calc_Variance(n, Y_Mean, da_fixed);
			double Y_SD        = GStat.calc_Standard_Deviation(Y_Variance);

			// The tolerance factor depends only on n, Coverage and ConfCoef, but it is printed
			// only inside the gamma section.
			double Y_Tolerance_K  = Tol.calc_Tolerance_K_Factor(n, Coverage, ConfCoef);

/* Bootstrap Methods */

			double Y_K_Hat_MLE, Y_K_Star_BC, Y_Theta_Hat_MLE, Y_Theta_Star_BC, Y_NU_Hat_MLE,Y_NU_Star_BC, 

				Y_MLE_Mean, Y_MLE_SD, Y_WH_MLE_Precentile, 

				Y_Gamma_AD_Statistic, Y_AD_Critical_Value,

				Y_Gamma_KS_Statistic, Y_KS_Critical_Value;

			double Y_90_WH_MLE_Percentile, Y_95_WH_MLE_Percentile, Y_99_WH_MLE_Percentile,
				Y_Conf_Coef_WH_MLE_Percentile;

			double Y_RightSided_Wilson_Hilferty_Gamma_UTL, Y_RightSided_Hawkins_Wixley_Gamma_UTL;

			double Y_NONPARA_UPL, Y_NONPARA_UTL;

			double Y_RightSided_Wilson_Hilferty_Gamma_UPL;
			double Y_RightSided_Hawkins_Wixley_Gamma_UPL;

			double Y_WH_NEXT_K_UPL;

			double Y_HW_NEXT_K_UPL;

			double A;

			// K_Flag says whether a gamma shape estimate can be formed from da_fixed. It gates
			// both the estimate block below and the whole gamma section of the printed report.
			bool K_Flag = Test.can_Calc_K_Hat(n, da_fixed);

			if (K_Flag)
			{
				Y_K_Hat_MLE =  	GAM.calc_K_Hat(n, da_fixed);

				Y_K_Star_BC = 	GAM.calc_K_Star(n, Y_K_Hat_MLE);

				// Scale comes from the sample mean and a shape: theta hat from k hat, and theta
				// star from k star. The bias correction of the shape therefore carries into the
				// scale.
				Y_Theta_Hat_MLE =  GAM.calc_Theta_Hat(Y_Mean, Y_K_Hat_MLE);

				Y_Theta_Star_BC =  GAM.calc_Theta_Star(Y_Mean, Y_K_Star_BC);

				// A gamma mean is k·θ and its variance k·θ², so SD = sqrt(mean·θ). For example, k*
				// = 2 and θ* = 3 give a mean of 6 and an SD of sqrt(18) ≈ 4.24.
				Y_MLE_Mean = Y_K_Star_BC * Y_Theta_Star_BC;

				Y_MLE_SD =  Math.Sqrt(Y_MLE_Mean * Y_Theta_Star_BC);

				Y_NU_Hat_MLE = GAM.calc_NU_Hat(n, Y_K_Hat_MLE);

				Y_NU_Star_BC = GAM.calc_NU_Star(n, Y_K_Star_BC);

				// This is the chi-square percentile at ConfCoef with 2k* degrees of freedom,
				// printed as the cmConf% Percentile of Chisquare (2k) row.
				Y_WH_MLE_Precentile = GAM.calc_P_Chi_Square(ConfCoef, 2 * Y_K_Star_BC);

				Y_Gamma_AD_Statistic = GOF.calc_Anderson_Darling_A_Square_Value(n, da_fixed);

				// Both critical values are taken at 0.95, whatever ConfCoef is, which matches the
				// fixed 5% labels printed later. Both also depend on k hat.
				Y_AD_Critical_Value = GOF.calc_Anderson_Darling_Critical_Value(n, 0.95, Y_K_Hat_MLE);

				Y_Gamma_KS_Statistic =  GOF.calc_Kolmogorov_Smirnov_D_Value(n, da_fixed);

				Y_KS_Critical_Value = GOF.calc_Kolmogorov_Smirnov_Critical_Value(n, 0.95, Y_K_Hat_MLE);

				// The three fixed percentiles and the ConfCoef percentile all use the
				// bias-corrected k* and θ*.
				Y_90_WH_MLE_Percentile = UBS.calc_Gamma_Percentile(Y_K_Star_BC, Y_Theta_Star_BC, 0.90);

				Y_95_WH_MLE_Percentile = UBS.calc_Gamma_Percentile(Y_K_Star_BC, Y_Theta_Star_BC, 0.95);

				Y_99_WH_MLE_Percentile = UBS.calc_Gamma_Percentile(Y_K_Star_BC, Y_Theta_Star_BC, 0.99);

				Y_Conf_Coef_WH_MLE_Percentile = UBS.calc_Gamma_Percentile(Y_K_Star_BC, Y_Theta_Star_BC,ConfCoef);

				Y_NONPARA_UPL = UBS.calc_Chebyshev_UPL(n, ConfCoef, da_fixed);

				A = UBS.calc_Bootstrap_T_UPL(n, nboot, ConfCoef, da_fixed);

				Y_NONPARA_UTL = UBS.calc_BCA_Bootstrap_UTL(n, nboot, ConfCoef, Coverage, da_fixed);

			}
			else
			{
				// Without a shape estimate every gamma quantity is set to NaN. None of them
				// reaches the report, because the gamma section is skipped when K_Flag is false.
				Y_MLE_SD = Y_MLE_Mean = Y_WH_MLE_Precentile = Y_NU_Star_BC = Y_NU_Hat_MLE = Y_Theta_Star_BC =
					Y_Theta_Hat_MLE = Y_K_Star_BC = Y_K_Hat_MLE = Double.NaN ;

				Y_95_WH_MLE_Percentile = Y_99_WH_MLE_Percentile = Y_90_WH_MLE_Percentile =

					Y_AD_Critical_Value = Y_Gamma_AD_Statistic = Y_KS_Critical_Value = Y_Gamma_KS_Statistic = 
						Y_Conf_Coef_WH_MLE_Percentile = Double.NaN;


			}



			// These nonparametric limits are set outside the K_Flag test, so the nonparametric
			// section always has values whichever branch ran.
			Y_NONPARA_UPL  = UBS.calc_Chebyshev_UPL(n, ConfCoef, da_fixed);

			A = UBS.calc_Bootstrap_T_UPL(n, nboot, ConfCoef, da_fixed);

			Y_NONPARA_UTL = UBS.calc_BCA_Bootstrap_UTL(n, nboot, ConfCoef, Coverage, da);

			double Y_NONPARA_Boot_Perc_UTL;
			// The percentile bootstrap UTL uses nboot resamples of the sorted copy at ConfCoef and
			// Coverage.
			Y_NONPARA_Boot_Perc_UTL = UBS.calc_Percentile_Bootstrap_UTL(n, nboot, ConfCoef, Coverage, da);

			// The WH and HW limits read the cleaned data directly and are computed even when
			// K_Flag is false, but they are printed only inside the gamma section.
			Y_RightSided_Wilson_Hilferty_Gamma_UTL =  
				GAM.calc_Wilson_Hilferty_Approximate_Gamma_Rightsided_UTL(n, ConfCoef, Coverage, da_fixed);

			Y_RightSided_Hawkins_Wixley_Gamma_UTL = 
				GAM.calc_Hawkins_Wixley_Approximate_Gamma_Rightsided_UTL(n, ConfCoef, Coverage, da_fixed);

			
			Y_RightSided_Wilson_Hilferty_Gamma_UPL =  
				GAM.calc_Wilson_Hilferty_Approximate_Gamma_Rightsided_UPL(n, ConfCoef, da_fixed);

			Y_RightSided_Hawkins_Wixley_Gamma_UPL = 
				GAM.calc_Hawkins_Wixley_Approximate_Gamma_Rightsided_UPL(n, ConfCoef, da_fixed);

			Y_WH_NEXT_K_UPL = 
				GAM.calc_Wilson_Hilferty_Approximate_Gamma_Rightsided_Next_K_Prediction_Limits(n, nextk, ConfCoef, da_fixed);
			Y_HW_NEXT_K_UPL = 
				GAM.calc_Hawkins_Wixley_Approximate_Gamma_Rightsided_Next_K_Prediction_Limits(n, nextk, ConfCoef, da_fixed);


			// These are the single-column heading settings: indent 7, bold, black, left aligned.
			// The arrays are reused and changed in place for every heading below.
			int i_indent = 7;
			FontStyle f_bold = FontStyle.Bold;
			Color c_black = Color.Black;
			char a_left = 'l';

			int[] idIndentArr = {i_indent};
			FontStyle[] idFormatStr = {f_bold};
			Color[] idColor = {c_black};
			char[] idIndentForm = {a_left};
			object[] idPrintOutput = {""};

			// A blank line, the column name and another blank line frame the start of this
			// column's report.
			outputF.PrintLine(idPrintOutput, idIndentArr, idFormatStr, idColor, idIndentForm);

			idPrintOutput[0] = columnName;
			outputF.PrintLine(idPrintOutput, idIndentArr, idFormatStr, idColor, idIndentForm);

			idPrintOutput[0] = "";
			outputF.PrintLine(idPrintOutput, idIndentArr, idFormatStr, idColor, idIndentForm);

			// From here on, headings are centered, because idIndentForm is changed in place and
			// never set back.
			idIndentForm[0] = 'c';
			object[] printOutput = {"", ""};
			// Two-column row layout: the label is right aligned at indent 6 and the value left
			// aligned at indent 1, in regular black text.
			int[] indentArr = {6,1};
			FontStyle[] formatStr = {FontStyle.Regular, FontStyle.Regular};
			Color[] color = {c_black, c_black};
			char[] indentForm = {'r', 'l'};

			idPrintOutput[0] = "Raw Statistics";
			outputF.PrintLine(idPrintOutput, idIndentArr, idFormatStr, idColor, idIndentForm);

			printOutput[0] = "Number of Valid Observations";
			// Counts go into the row as boxed ints and bypass SForm.get_String.
			printOutput[1] = n;
			outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);

			// The missing-value row appears only when the raw data held at least one entry without
			// an observation.
			if(m>0)
			{
				printOutput[0] = "Number of Missing Values";
				printOutput[1] = m;
				outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);
			}

			printOutput[0] = "Number of Distinct Observations";
			printOutput[1] = p;
			outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);

			printOutput[0] = "Minimum";
			printOutput[1] = SForm.get_String(fp_Flag, Y_Min);
			outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);

			printOutput[0] = "Maximum";
			printOutput[1] = SForm.get_String(fp_Flag, Y_Max);
			outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);
			// Min and max are printed before this check, so a column that fails still shows them.
			// On failure the method returns before writing any further row.
			if (validate.Failed_No_NDs(n, da_fixed, columnName, outputF))
			{ // There are no detects in the data
				return;
			}
			printOutput[0] = "Second Largest";
			printOutput[1] = SForm.get_String(fp_Flag, Y_Max_2);
			outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);

			printOutput[0] = "Mean";
			printOutput[1] = SForm.get_String(fp_Flag, Y_Mean);
			outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);

			printOutput[0] = "Geometric Mean";
			printOutput[1] = SForm.get_String(fp_Flag, Y_Geo_Mean);
			outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);

			printOutput[0] = "First Quartile";
			printOutput[1] = SForm.get_String(fp_Flag, Y_Quart_1);
			outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);

			printOutput[0] = "Median";
			printOutput[1] = SForm.get_String(fp_Flag, Y_Median);
			outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);

			printOutput[0] = "Third Quartile";
			printOutput[1] = SForm.get_String(fp_Flag, Y_Quart_3);
			outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);

			printOutput[0] = "SD";
			printOutput[1] = SForm.get_String(fp_Flag, Y_SD);
			outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);


			// This is called after the raw-statistics rows and before the gamma section, so
			// anything it writes appears between the two.
			validate.Data_With_No_NDs(true, n, da_fixed, outputF);

			if(K_Flag)
			{
				idPrintOutput[0] = "";
				outputF.PrintLine(idPrintOutput, idIndentArr, idFormatStr, idColor, idIndentForm);
				idPrintOutput[0] = "Gamma Distribution Test";
				outputF.PrintLine(idPrintOutput, idIndentArr, idFormatStr, idColor, idIndentForm);
				printOutput[0] = "k hat (MLE)";
				printOutput[1] = SForm.get_String(fp_Flag, Y_K_Hat_MLE);
				outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);
	
				printOutput[0] = "k star (bias corrected MLE)";
				printOutput[1] = SForm.get_String(fp_Flag, Y_K_Star_BC);
				outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);
	
				printOutput[0] = "Theta Hat (MLE)";				
				printOutput[1] = SForm.get_String(fp_Flag, Y_Theta_Hat_MLE);
				outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);
	
				printOutput[0] = "Theta star (bias corrected MLE)";				
				printOutput[1] = SForm.get_String(fp_Flag, Y_Theta_Star_BC);
				outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);
	
				printOutput[0] = "nu hat (MLE)";
				printOutput[1] = SForm.get_String(fp_Flag, Y_NU_Hat_MLE);
				outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);
 
				printOutput[0] = "nu star (based upon bias corrected estimates)";
				printOutput[1] = SForm.get_String(fp_Flag, Y_NU_Star_BC);
				outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);
	
				printOutput[0] = "MLE Mean (based upon bias corrected estimates)";
				printOutput[1] = SForm.get_String(fp_Flag, Y_MLE_Mean);
				outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);
	
				printOutput[0] = "MLE Sd (based upon bias corrected estimates)";
				printOutput[1] = SForm.get_String(fp_Flag, Y_MLE_SD);
				outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);
	
				printOutput[0] = cmConf + "% Percentile of Chisquare (2k)";
				printOutput[1] = SForm.get_String(fp_Flag, Y_WH_MLE_Precentile);
				outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);
	
				idPrintOutput[0] = "";
				outputF.PrintLine(idPrintOutput, idIndentArr, idFormatStr, idColor, idIndentForm);


				printOutput[0] = "A-D Test Statistic";
				printOutput[1] = SForm.get_String(fp_Flag, Y_Gamma_AD_Statistic);
				outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);
	
				printOutput[0] = "5% A-D Critical Value";
				printOutput[1] = SForm.get_String(fp_Flag, Y_AD_Critical_Value);
				outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);

				printOutput[0] = "K-S Test Statistic";
				printOutput[1] = SForm.get_String(fp_Flag, Y_Gamma_KS_Statistic);
				outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);
	
				printOutput[0] = "5% K-S Critical Value";
				printOutput[1] = SForm.get_String(fp_Flag, Y_KS_Critical_Value);
				outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);

				// The verdict combines both tests. If both statistics are below their 5% critical
				// values the data appear gamma, if exactly one is the data are approximately
				// gamma, and if neither is they are not. Example: A-D 0.4 against 0.75 passes and
				// K-S 0.2 against 0.15 fails, so the approximate line is printed.
				if((Y_Gamma_AD_Statistic < Y_AD_Critical_Value) && (Y_Gamma_KS_Statistic < Y_KS_Critical_Value))
				{
					idPrintOutput[0] = "Data appear Gamma Distributed at 5% Significance Level";
					// The verdict color is written into the shared idColor array, which every
					// later heading also uses.
					idColor[0] = Color.Blue;
					outputF.PrintLine(idPrintOutput, idIndentArr, idFormatStr, idColor, idIndentForm);
				}
				else if((Y_Gamma_AD_Statistic < Y_AD_Critical_Value) || (Y_Gamma_KS_Statistic < Y_KS_Critical_Value))
				{
					idPrintOutput[0] = "Data follow Appr. Gamma Distribution at 5% Significance Level";
					idColor[0] = Color.Blue;
					outputF.PrintLine(idPrintOutput, idIndentArr, idFormatStr, idColor, idIndentForm);
				}
				else
				{
					idPrintOutput[0] = "Data not Gamma Distributed at 5% Significance Level";
					idColor[0] = Color.Red;
					outputF.PrintLine(idPrintOutput, idIndentArr, idFormatStr, idColor, idIndentForm);
				}
				
				// This resets the shared heading color. Without it, the headings that follow would
				// keep the verdict's blue or red.
				idColor[0] = Color.Black;

				idPrintOutput[0] = "";
				outputF.PrintLine(idPrintOutput, idIndentArr, idFormatStr, idColor, idIndentForm);
			    idPrintOutput[0] = "Background Statistics Assuming Gamma Distribution";
				outputF.PrintLine(idPrintOutput, idIndentArr, idFormatStr, idColor, idIndentForm);

				// The ConfCoef percentile is slotted among the fixed 90/95/99 rows to keep them in
				// ascending order. Below 0.90 it comes first, between 0.90 and 0.95 it follows the
				// 90% row, and so on; ConfCoef 0.975, for example, prints after the 95% row.
				// Exactly 0.90, 0.95 or 0.99 matches no test, so no extra row appears.
				if(ConfCoef < 0.90)
				{
					printOutput[0] = cmConf + "% Percentile";
					printOutput[1] = SForm.get_String(fp_Flag, Y_Conf_Coef_WH_MLE_Percentile);
					outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);
				}
				printOutput[0] = "90% Percentile";
				printOutput[1] = SForm.get_String(fp_Flag, Y_90_WH_MLE_Percentile);
				outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);

				if((ConfCoef >0.90) && (ConfCoef < 0.95))
				{
					printOutput[0] = cmConf + "% Percentile";
					printOutput[1] = SForm.get_String(fp_Flag, Y_Conf_Coef_WH_MLE_Percentile);
					outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);
				}

				printOutput[0] = "95% Percentile";
				printOutput[1] = SForm.get_String(fp_Flag, Y_95_WH_MLE_Percentile);
				outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);

				if((ConfCoef >0.95) && (ConfCoef < 0.99))
				{
					printOutput[0] = cmConf + "% Percentile";
					printOutput[1] = SForm.get_String(fp_Flag, Y_Conf_Coef_WH_MLE_Percentile);
					outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);
				}

				
				printOutput[0] = "99% Percentile";
				printOutput[1] = SForm.get_String(fp_Flag, Y_99_WH_MLE_Percentile);
				outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);

				if(ConfCoef > 0.99)
				{
					printOutput[0] = cmConf + "% Percentile";
					printOutput[1] = SForm.get_String(fp_Flag, Y_Conf_Coef_WH_MLE_Percentile);
					outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);
				}


				idPrintOutput[0] = "";
				outputF.PrintLine(idPrintOutput, idIndentArr, idFormatStr, idColor, idIndentForm);

				printOutput[0] = cmConf + "% Wilson Hilferty (WH) Approx. Gamma UPL";
				printOutput[1] = SForm.get_String(fp_Flag, Y_RightSided_Wilson_Hilferty_Gamma_UPL);
				outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);

				printOutput[0] = cmConf + "% Hawkins Wixley (HW) Approx. Gamma UPL";
				printOutput[1] = SForm.get_String(fp_Flag, Y_RightSided_Hawkins_Wixley_Gamma_UPL);
				outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);


				// The next-k limits are printed only when nextk exceeds 1, even though they are
				// always computed above.
				if(nextk > 1)
				{
					printOutput[0] = cmConf + "% Wilson Hilferty (WH) UPL for Next " + nextk + " Observations";
					printOutput[1] = SForm.get_String(fp_Flag, Y_WH_NEXT_K_UPL);
					outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);
				
					printOutput[0] = cmConf + "% Hawkins Wixley (HW) UPL for Next " + nextk + " Observations";
					printOutput[1] = SForm.get_String(fp_Flag, Y_HW_NEXT_K_UPL);
					outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);
				}

				idPrintOutput[0] = "";
				outputF.PrintLine(idPrintOutput, idIndentArr, idFormatStr, idColor, idIndentForm);


				printOutput[0] = "Tolerance Factor K";
				printOutput[1] = SForm.get_String(fp_Flag, Y_Tolerance_K);
				outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);
	
				printOutput[0] = cmConf + "% Wilson Hilferty (WH) Approx. Gamma UTL with " + Cov + "% Coverage";
				printOutput[1] = SForm.get_String(fp_Flag, Y_RightSided_Wilson_Hilferty_Gamma_UTL);
				outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);

				printOutput[0] = cmConf + "% Hawkins Wixley (HW) Approx. Gamma UTL with " + Cov + "% Coverage";
				printOutput[1] = SForm.get_String(fp_Flag, Y_RightSided_Hawkins_Wixley_Gamma_UTL);
				outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);



			}
			else
			{
				// When K_Flag is false, the whole gamma section is replaced by this one heading,
				// including the WH/HW limits and the tolerance factor.
				idPrintOutput[0] = "";
				outputF.PrintLine(idPrintOutput, idIndentArr, idFormatStr, idColor, idIndentForm);
				idPrintOutput[0] = "Cannot derive Gamma Statistics";
				outputF.PrintLine(idPrintOutput, idIndentArr, idFormatStr, idColor, idIndentForm);
			}
			
			//Boot strap methods
			idPrintOutput[0] = "";
			outputF.PrintLine(idPrintOutput, idIndentArr, idFormatStr, idColor, idIndentForm);
			// This section is printed whether or not gamma statistics could be derived.
			idPrintOutput[0] = "Nonparametic Background Statistics";
			outputF.PrintLine(idPrintOutput, idIndentArr, idFormatStr, idColor, idIndentForm);

			printOutput[0] = cmConf + "% Chebyshev UPL";
			printOutput[1] = SForm.get_String(fp_Flag, Y_NONPARA_UPL);
			outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);

			// The BCA value shown is the one set after the K_Flag branch, computed from the sorted
			// copy da.
			printOutput[0] = cmConf + "% BCA Bootstrap UTL with " + Cov + "% Coverage";
			printOutput[1] = SForm.get_String(fp_Flag, Y_NONPARA_UTL);
			outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);

			printOutput[0] = cmConf + "% Bootstrap (%) UTL with " + Cov + "% Coverage";
			printOutput[1] = SForm.get_String(fp_Flag, Y_NONPARA_Boot_Perc_UTL);
			outputF.PrintLine(printOutput, indentArr, formatStr, color, indentForm);

			idPrintOutput[0] = "";
			outputF.PrintLine(idPrintOutput, idIndentArr, idFormatStr, idColor, idIndentForm);

			idColor[0] = Color.Blue;
			idPrintOutput[0] = "Note: UPL represents a preferred estimate of BTV  ";
			outputF.PrintSubHeading("");

		}

		/// <summary>
		/// Prints the lognormal report header: a brown bold title row, then one row per user option
		/// read from varValTable, ending with a brown heading call.
		/// </summary>
		public void menuBS_FULL_Lognormal_Header(string fileName, 
			IOutputFormatter outputF, VarValTable varValTable)
		{


			// create the indentation format
			int[] indentArr = {3,9};
			FontStyle[] formatStr = {FontStyle.Bold, FontStyle.Bold};
			FontStyle[] fs = {FontStyle.Regular, FontStyle.Regular};

			Color[] colorArr1 = {Color.Brown, Color.Brown};



			char[] indentForm = {'r', 'l'};
			Color[] c = {Color.Black, Color.Black};

			//Output the header.
			object[] printOutput = {"", "Lognormal Background Statistics for Full Data Sets"};
			
			outputF.PrintLine(printOutput, indentArr, formatStr, colorArr1, indentForm);

			printOutput[0] = "User Selected Options";
			printOutput[1] = "";
			outputF.PrintLine(printOutput, indentArr, formatStr, c, indentForm);
				
			printOutput[0] = "From File   ";
			printOutput[1] = fileName;
			outputF.PrintLine(printOutput, indentArr, fs, c, indentForm);
				
			printOutput[0] = "Full Precision   ";
			printOutput[1] = 
				(bool)varValTable[VAR.b_FULL_PRECISION] ? "ON": "OFF";
			outputF.PrintLine(printOutput, indentArr, fs, c, indentForm);
				
			double BS_Full_Log_CC = (double)varValTable[VAR.d_BS_FULL_LOG_CC]; 
			String s_Conf_Coef = SForm.get_Confidence_Coefficient_String(BS_Full_Log_CC) + "%";
			
			printOutput[0] = "Confidence Coefficient   ";
			// TrimStart removes any leading spaces in the formatted percentage, so the value
			// starts flush in its left-aligned column.
			printOutput[1] = s_Conf_Coef.TrimStart(' ');
			outputF.PrintLine(printOutput, indentArr, fs, c, indentForm);
				
			double BS_Full_Log_Coverage = 
				(double)varValTable[VAR.d_BS_FULL_LOG_COVERAGE]; 
			String s_Coverage = SForm.get_Confidence_Coefficient_String(BS_Full_Log_Coverage) + "%";
				
			printOutput[0] = "Coverage   ";
			printOutput[1] = s_Coverage.TrimStart(' ');
			outputF.PrintLine(printOutput, indentArr, fs, c, indentForm);
				
			int BS_Full_Log_K = 
				(int)varValTable[VAR.i_BS_FULL_LOG_K];  
				
			printOutput[0] = "Different or Future K Values   ";
			printOutput[1] = BS_Full_Log_K.ToString();
			outputF.PrintLine(printOutput, indentArr, fs, c, indentForm);
				
			int BS_Full_Log_nBoot = 
				(int)varValTable[VAR.i_BS_FULL_LOG_NBOOT];
				
			printOutput[0] = "Number of Bootstrap Operations   ";
			printOutput[1] = BS_Full_Log_nBoot.ToString();
			outputF.PrintLine(printOutput, indentArr, fs, c, indentForm);
			outputF.PrintHeading("", 12, Color.Brown);
				
		}

		/// <summary>
		/// Reads the full-precision flag, K, bootstrap count, confidence coefficient and coverage
		/// from varValTable and passes them on; nothing is computed here.
		/// </summary>
		public void menuBS_FULL_Lognormal_Body(double[] dataArray, string columnName,
			IOutputFormatter outputF, VarValTable varValTable)
		{
			bool fp_Flag = (bool)varValTable[VAR.b_FULL_PRECISION];
			int nextk, nboot;
			double Cov, ConfCoef;

			nextk = (int)varValTable[VAR.i_BS_FULL_LOG_K];
			nboot = (int)varValTable[VAR.i_BS_FULL_LOG_NBOOT];
			ConfCoef = (double)varValTable[VAR.d_BS_FULL_LOG_CC]; 
			Cov = (double)varValTable[VAR.d_BS_FULL_LOG_COVERAGE]; 

			// The arguments are positional, so their order must match the callee's parameter list;
			// here nextk comes before nboot.
			BS_FULL_Lognormal_Body(dataArray, columnName, 
				fp_Flag, nextk, nboot,
				ConfCoef, Cov, outputF);
					
		}
	}

	
}
