/*
 * Produces the full UCL report for one data column. The raw array is cleaned first, and
 * descriptive statistics, goodness-of-fit results and UCL values under normal, gamma, lognormal
 * and nonparametric assumptions are all computed into locals before any printing starts. A chain
 * of distribution checks picks a UCL_Table code. That code selects the suggested UCL values and
 * also decides which printed rows are coloured blue. Rows are written through the supplied
 * IOutputFormatter with a few reusable parallel-array layouts, and suggestions are only made when
 * the confidence coefficient is exactly 0.95.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ScoutLib;
namespace CyriRel
{
	public partial class StatsLibOutputFormatter
	{
		/// <summary>
		/// The method returns nothing; its whole effect is the calls it makes on outputF, plus
		/// whatever the validate calls write there. fp_Flag is passed to every SForm.get_String
		/// call, nboot to each bootstrap UCL, and ConfCoef to most UCL calculations.
		/// Goodness-of-fit critical values always use a fixed 0.95 instead.
		/// </summary>
		private void UCL_FULL_All_Body(double[] dataArray, string columnName, bool fp_Flag, int nboot, double ConfCoef, IOutputFormatter outputF)
		{
			int n0_total, n0_missing, n, n_Observations, n_unique;
			// Set for any coefficient other than exactly 0.95. It skips the suggestion switch and
			// every blue highlight keyed on Table_of_UCL, and it changes the closing rows to the
			// notice that suggestions exist only for 95%.
			bool ConfCoef_OTHER = false;
			bool Normal, LogNormal, Gamma_OR_Appr_Gamma;
			bool show_H_UCL = false;
			double Min, Max, Mean, GeoMean, Median, SD, Variance, CV, SE_of_Mean, Skewness;
			bool NA_Skewness;
			double Shapiro_Wilk_Test, Shapiro_Wilk_CV;
			double Student_t_UCL, H_UCL;
			double k_Hat, k_Star, Theta_Hat, Theta_Star, Alpha, Beta, NU_Hat, NU_Star;
			double ChiSquare_UCL_a;
			double AD_Test, AD_CV, KS_Test, KS_CV;
			double NU_CLT_UCL, NU_Central_Limit_Theorem_UCL, NU_Jackknife_UCL, NU_Standard_Bootstrap_UCL, NU_Bootstrap_t_UCL, NU_Hall_Bootstrap_UCL, NU_Percentile_Bootstrap_UCL, NU_BCA_UCL;
			double Adj_NU_Gamma_UCL;
			bool ADJ_NU_Gamma_NA = false;
			double Log_Min, Log_Max, Log_Mean, Log_Variance, Log_SD;
			double[] LDA;
			double Log_Mean_MVUE, Log_SE_of_Mean_MVUE;
			double Log_Shapiro_Wilk_Test, Log_Shapiro_Wilk_CV;
			bool Log_Statistics_NA = false;
			bool Can_Calc_H_UCL = false;
			double NU_MVUE_Chebyshev_UCL, NU_MVUE_Chebyshev_UCL_95, NU_MVUE_Chebyshev_UCL_975, NU_MVUE_Chebyshev_UCL_99;
			double NU_Modified_T_UCL;
			double[] Transformed_Data;
			double Crit_Beta_Value;
			double Adj_ChiSquare_UCL_b;
			double NU_Approximate_Gamma_UCL;
			double NU_Chebyshev_Mean_Sd_UCL, NU_Chebyshev_Mean_Sd_UCL_95, NU_Chebyshev_Mean_Sd_UCL_975, NU_Chebyshev_Mean_Sd_UCL_99;
			string str1 = null;
			string str2 = "";
			string Rec_Str1, Rec_Str2, Rec_Str3;
			// default(UCL_Table) is the enum's zero value. One of the calc_Recommendation_Code_*
			// calls below always overwrites it, because the distribution chain ends in an
			// unconditional else.
			UCL_Table Table_of_UCL = default(UCL_Table);
			// This is an exact floating-point comparison. The literal 0.95 matches, but a value
			// such as 0.9500001 counts as another level and loses all suggestions and highlights.
			if (ConfCoef != 0.95)
			{
				ConfCoef_OTHER = true;
			}
			// The label strings are built once. The fixed 95, 97.5 and 99 strings label the
			// Chebyshev rows that are always listed, and ConfCoef_Str labels the rows at the
			// caller's level.
			string ConfCoef_Str = SForm.get_Confidence_Coefficient_String(ConfCoef);
			string ConfCoef_95_Str = SForm.get_Confidence_Coefficient_String(0.95);
			string ConfCoef_975_Str = SForm.get_Confidence_Coefficient_String(0.975);
			string ConfCoef_99_Str = SForm.get_Confidence_Coefficient_String(0.99);
			// n0_total counts the entries of the raw array, and n0_missing is how many of them the
			// helper treats as missing. Only the array returned by get_Scout_Fix_Data_Array feeds
			// the statistics, so n can be smaller than n0_total.
			n0_total = PStat.calc_Number_Observations(dataArray);
			n0_missing = PStat.get_No_Observation_Count(n0_total, dataArray);
			double[] Data = PStat.get_Scout_Fix_Data_Array(n0_total, dataArray);
			// n and n_Observations always hold the same count. n appears only in the printed
			// "Number of Valid Observations" row, and n_Observations is passed to every
			// calculation.
			n = (n_Observations = PStat.calc_Number_Observations(Data));
			// The distinct count is only printed. No later decision reads it.
			n_unique = Calc.Distinct_Count(n_Observations, Data);

			Min = GStat.calc_Minimum(n_Observations, Data);
			Max = GStat.calc_Maximum(n_Observations, Data);
			Mean = GStat.calc_Mean(n_Observations, Data);
			GeoMean = GStat.calc_Geometric_Mean(n_Observations, Data);
			Median = GStat.calc_Median(n_Observations, Data);
			Variance = GStat.calc_Variance(n_Observations, Mean, Data);
			SD = GStat.calc_Standard_Deviation(Variance);
			CV = GStat.calc_Coefficient_of_Variation(Mean, SD);
			SE_of_Mean = GStat.calc_Standard_Error_of_the_Mean(n_Observations, SD);
			// The helper decides from n and SD whether skewness can be reported. When it cannot,
			// Skewness is NaN and the report shows "N/A". NaN also makes the closing Skewness < 0
			// test false, so no negative-skew note is printed for such data.
			NA_Skewness = Test.get_Skewness_NA_Flag(n_Observations, SD);
			if (NA_Skewness)
			{
				Skewness = double.NaN;
			}
			else
			{
				Skewness = GStat.calc_Skewness(n_Observations, Mean, SD, Data);
			}
			// The normality test is chosen by sample size. With 30 observations the Shapiro_Wilk
			// pair is computed; with 60 the Lilliefors pair is stored in the same variables. The
			// print section repeats this 50-observation split to choose matching labels, so both
			// checks must change together. Critical values are always taken at 0.95.
			if (n_Observations <= 50)
			{
				Shapiro_Wilk_Test = GOF.calc_Shapiro_Wilk_Test(n_Observations, Data);
				Shapiro_Wilk_CV = GOF.calc_Shapiro_Wilk_Critical(n_Observations, 0.95);
			}
			else
			{
				Shapiro_Wilk_Test = GOF.calc_Lilliefors_Test(n_Observations, Data);
				Shapiro_Wilk_CV = GOF.calc_Lilliefors_Critical(n_Observations, 0.95);
			}
			// Student_t_UCL is computed for every data set because the normal-assumption row
			// always shows it. It can also become a suggested value.
			Student_t_UCL = UCL.calc_Student_T_UCL(n_Observations, ConfCoef, Mean, Variance);
			// All four distribution flags are computed before any branching. Normal and both gamma
			// flags test the raw Data, while LogNormal tests the log-transformed copy. The order
			// in which they are consulted later decides the recommendation code.
			Normal = Test.is_Normal_Distribution(n_Observations, Data);
			Gamma_OR_Appr_Gamma = Test.is_Gamma_Distribution(n_Observations, Data);
			bool Appr_Gamma_OR_Gamma = Test.is_Approximate_Gamma_Distribution(n_Observations, Data);
			// This log array is used only by the lognormal test on the next line. The printed log
			// statistics come from a second transform inside the Log_Statistics_NA check further
			// down.
			Transformed_Data = Transform.get_Log_Transformed_Array(n_Observations, Data);
			LogNormal = Test.is_Lognormal_Distribution(n_Observations, Transformed_Data);
			// Gamma estimates exist only when can_Calc_K_Hat allows them. Otherwise the else
			// branch sets every gamma-related local to NaN, and the report later replaces the
			// gamma column with a shorter nonparametric layout.
			bool Can_Calc_K_Hat = Test.can_Calc_K_Hat(n_Observations, Data);
			if (Can_Calc_K_Hat)
			{
				k_Hat = GAM.calc_K_Hat(n_Observations, Data);
				k_Star = GAM.calc_K_Star(n_Observations, k_Hat);
				Theta_Hat = GAM.calc_Theta_Hat(Mean, k_Hat);
				Theta_Star = GAM.calc_Theta_Star(Mean, k_Star);
				// Alpha is k_Star times Theta_Star. Beta is the square root of Alpha times
				// Theta_Star, which equals sqrt(k_Star) times Theta_Star. They are printed as the
				// MLE mean and MLE standard deviation. Example: k_Star 2 and Theta_Star 3 give
				// Alpha 6 and Beta sqrt(18), about 4.24.
				Alpha = k_Star * Theta_Star;
				Beta = Math.Sqrt(Alpha * Theta_Star);
				NU_Hat = GAM.calc_NU_Hat(n_Observations, k_Hat);
				NU_Star = GAM.calc_NU_Star(n_Observations, k_Star);
				ChiSquare_UCL_a = GAM.calc_Approximate_Chi_Square_Value(n_Observations, ConfCoef, Data);
				// The adjusted level and the adjusted chi-square value are only computed when
				// can_Calc_Crit_Beta accepts this n and coefficient. Otherwise both become NaN and
				// are still passed to SForm.get_String in the gamma rows.
				if (Test.can_Calc_Crit_Beta(n_Observations, ConfCoef))
				{
					Crit_Beta_Value = Calc.Crit_Beta(n_Observations, ConfCoef);
					Adj_ChiSquare_UCL_b = GAM.calc_Adjusted_Chi_Square_Value(n_Observations, ConfCoef, Data);
				}
				else
				{
					Crit_Beta_Value = (Adj_ChiSquare_UCL_b = double.NaN);
				}
				// Both critical values are built from k_Hat rather than k_Star, at a fixed 0.95.
				// They are printed as the 5% critical values and are passed again to the gamma
				// verdict test before the Chebyshev rows.
				AD_CV = GOF.calc_Anderson_Darling_Critical_Value(n_Observations, 0.95, k_Hat);
				AD_Test = GOF.calc_Anderson_Darling_A_Square_Value(n_Observations, Data);
				KS_CV = GOF.calc_Kolmogorov_Smirnov_Critical_Value(n_Observations, 0.95, k_Hat);
				KS_Test = GOF.calc_Kolmogorov_Smirnov_D_Value(n_Observations, Data);
				NU_Approximate_Gamma_UCL = UCL.calc_Approximate_Gamma_UCL(n_Observations, ConfCoef, Data);
				// The adjusted gamma UCL can be unavailable even when k_Hat exists. The flag both
				// skips the calculation and makes the report print "    N/A" instead of the NaN.
				ADJ_NU_Gamma_NA = Test.get_Adjusted_Gamma_UCL_NA_Flag(n_Observations, ConfCoef);
				if (ADJ_NU_Gamma_NA)
				{
					Adj_NU_Gamma_UCL = double.NaN;
				}
				else
				{
					Adj_NU_Gamma_UCL = UCL.calc_Adjusted_Gamma_UCL(n_Observations, ConfCoef, Data);
				}
			}
			else
			{
				ADJ_NU_Gamma_NA = true;
				// The chained assignment sets every gamma local to NaN. C# definite-assignment
				// rules need each of them to have a value on this path, because later reads sit
				// behind Can_Calc_K_Hat checks that flow analysis cannot link to this branch. The
				// flag is forced true so that any N/A test also holds.
				Adj_NU_Gamma_UCL = (ChiSquare_UCL_a = (NU_Star = (Theta_Star = (k_Star = (k_Hat = (Theta_Hat = (NU_Hat = (Beta = (Alpha = (NU_Approximate_Gamma_UCL = (KS_Test = (KS_CV = (AD_Test = (AD_CV = (Adj_ChiSquare_UCL_b = (Crit_Beta_Value = double.NaN))))))))))))))));
			}
			// Log statistics are gated separately from the LogNormal flag. This block recomputes
			// the log array as LDA and feeds the printed log statistics, the MVUE values, H_UCL
			// and the MVUE Chebyshev UCLs.
			Log_Statistics_NA = !Test.is_Log_Transformable(n_Observations, Data);
			if (!Log_Statistics_NA)
			{
				LDA = Transform.get_Log_Transformed_Array(n_Observations, Data);
				Log_Min = GStat.calc_Minimum(n_Observations, LDA);
				Log_Max = GStat.calc_Maximum(n_Observations, LDA);
				Log_Mean = GStat.calc_Mean(n_Observations, LDA);
				Log_Variance = GStat.calc_Variance(n_Observations, LDA);
				Log_SD = GStat.calc_Standard_Deviation(Log_Variance);
				// This uses the same 50-observation split as the raw data, so the raw and log
				// columns always show the same kind of test.
				if (n_Observations <= 50)
				{
					Log_Shapiro_Wilk_Test = GOF.calc_Shapiro_Wilk_Test(n_Observations, LDA);
					Log_Shapiro_Wilk_CV = GOF.calc_Shapiro_Wilk_Critical(n_Observations, 0.95);
				}
				else
				{
					Log_Shapiro_Wilk_Test = GOF.calc_Lilliefors_Test(n_Observations, LDA);
					Log_Shapiro_Wilk_CV = GOF.calc_Lilliefors_Critical(n_Observations, 0.95);
				}
				// The MVUE mean and its standard error come from the log mean and log variance.
				// All four MVUE Chebyshev UCLs below depend on them, so these two lines must run
				// first.
				Log_Mean_MVUE = MVUE.calc_MVUE_Mean(n_Observations, Log_Mean, Log_Variance);
				Log_SE_of_Mean_MVUE = MVUE.calc_MVUE_SE_of_Mean(n_Observations, Log_Mean, Log_Variance);
				// Can_Calc_H_UCL records whether H_UCL holds a real value. The print section shows
				// "N/A" in place of the number when it is false.
				if (Test.can_Calc_H_UCL_For_Scout(n_Observations, ConfCoef, Log_SD))
				{
					Can_Calc_H_UCL = true;
					H_UCL = UCL.calc_H_UCL(n_Observations, ConfCoef, Log_Mean, Log_SD);
				}
				else
				{
					Can_Calc_H_UCL = false;
					H_UCL = double.NaN;
				}
				// Four MVUE Chebyshev UCLs are kept: one at ConfCoef and three at the fixed
				// levels. The report always lists 95, 97.5 and 99, and adds the caller's level
				// only when it falls outside or between them.
				NU_MVUE_Chebyshev_UCL = UCL.calc_MVUE_Chebyshev_UCL(ConfCoef, Log_Mean_MVUE, Log_SE_of_Mean_MVUE);
				NU_MVUE_Chebyshev_UCL_95 = UCL.calc_MVUE_Chebyshev_UCL(0.95, Log_Mean_MVUE, Log_SE_of_Mean_MVUE);
				NU_MVUE_Chebyshev_UCL_975 = UCL.calc_MVUE_Chebyshev_UCL(0.975, Log_Mean_MVUE, Log_SE_of_Mean_MVUE);
				NU_MVUE_Chebyshev_UCL_99 = UCL.calc_MVUE_Chebyshev_UCL(0.99, Log_Mean_MVUE, Log_SE_of_Mean_MVUE);
			}
			else
			{
				Can_Calc_H_UCL = false;
				// Without log statistics, every log-derived value becomes NaN and Can_Calc_H_UCL
				// stays false. The report then uses the layout that has no log columns and no MVUE
				// list.
				Log_SE_of_Mean_MVUE = (Log_Mean_MVUE = (Log_Shapiro_Wilk_CV = (Log_Shapiro_Wilk_Test = (Log_Variance = (Log_Mean = (Log_Max = (Log_Min = double.NaN)))))));
				H_UCL = (NU_MVUE_Chebyshev_UCL_99 = (NU_MVUE_Chebyshev_UCL_975 = (NU_MVUE_Chebyshev_UCL_95 = (NU_MVUE_Chebyshev_UCL = (Log_SD = double.NaN)))));
			}
			// The skew-adjusted, nonparametric and Chebyshev (Mean, Sd) UCLs below are computed
			// for every data set, whatever distribution is chosen. The report prints all of them
			// in the normal, nonparametric or gamma sections.
			NU_CLT_UCL = UCL.calc_Adjusted_CLT_UCL(n_Observations, ConfCoef, Mean, SD, Data);
			NU_Modified_T_UCL = UCL.calc_Modified_T_UCL(n_Observations, ConfCoef, Mean, Variance, Data);
			NU_Central_Limit_Theorem_UCL = UCL.calc_Central_Limit_Theorem_UCL(n_Observations, ConfCoef, Mean, Variance);
			NU_Jackknife_UCL = UCL.calc_Jackknife_UCL(n_Observations, ConfCoef, Data);
			// Each bootstrap UCL is a separate call that receives nboot. None of them reuses
			// another's result, so they can be reordered freely.
			NU_Standard_Bootstrap_UCL = UCL.calc_Standard_Bootstrap_UCL(n_Observations, nboot, ConfCoef, Data);
			NU_Bootstrap_t_UCL = UCL.calc_Bootstrap_T_UCL(n_Observations, nboot, ConfCoef, Data);
			NU_Hall_Bootstrap_UCL = UCL.calc_Halls_Bootstrap_UCL(n_Observations, nboot, ConfCoef, Data);
			NU_Percentile_Bootstrap_UCL = UCL.calc_Percentile_Bootstrap_UCL(n_Observations, nboot, ConfCoef, Data);
			NU_BCA_UCL = UCL.calc_BCA_Bootstrap_UCL(n_Observations, nboot, ConfCoef, Data);
			// These follow the same pattern as the MVUE Chebyshev values: one UCL at the caller's
			// level and three at the fixed levels for the ascending list.
			NU_Chebyshev_Mean_Sd_UCL = UCL.calc_Chebyshev_UCL(n_Observations, ConfCoef, Mean, Variance);
			NU_Chebyshev_Mean_Sd_UCL_95 = UCL.calc_Chebyshev_UCL(n_Observations, 0.95, Mean, Variance);
			NU_Chebyshev_Mean_Sd_UCL_975 = UCL.calc_Chebyshev_UCL(n_Observations, 0.975, Mean, Variance);
			NU_Chebyshev_Mean_Sd_UCL_99 = UCL.calc_Chebyshev_UCL(n_Observations, 0.99, Mean, Variance);
			// The first true test wins, in the order Normal, gamma, approximate gamma, lognormal,
			// then nonparametric. A data set that passes both the normal and the lognormal tests
			// therefore gets the normal recommendation code. str1 holds the verdict text printed
			// in the distribution column; str2 is always empty after this chain.
			if (Normal)
			{
				Table_of_UCL = calc_Recommendation_Code_Normal_Distribution(n_Observations, Data);
				str1 = "Data appear Normal at 5% Significance Level";
				str2 = "";
			}
			else
			{
				if (Gamma_OR_Appr_Gamma)
				{
					Table_of_UCL = calc_Recommendation_Code_Gamma_Distribution(n_Observations, Data);
					str1 = "Data appear Gamma Distributed at 5% Significance Level";
					str2 = "";
				}
				else
				{
					if (Appr_Gamma_OR_Gamma)
					{
						Table_of_UCL = calc_Recommendation_Code_Gamma_Distribution(n_Observations, Data);
						str1 = "Data Follow Appr. Gamma Distribution at 5% Significance Level";
						str2 = "";
					}
					else
					{
						if (LogNormal)
						{
							Table_of_UCL = calc_Recommendation_Code_Lognormal_Distribution(n_Observations, Data);
							str1 = "Data appear Lognormal at 5% Significance Level";
							str2 = "";
						}
						else
						{
							Table_of_UCL = calc_Recommendation_Code_NonParametric_Distribution(n_Observations, Data);
							str1 = "Data do not follow a Discernable Distribution (0.05)";
							str2 = "";
						}
					}
				}
			}
			// The suggestion outputs default to zero and empty strings. They stay that way when
			// ConfCoef_OTHER is set or the code is NONE. Later, an empty Rec_Str2 or Rec_Str3
			// means there is no second or third suggestion.
			bool UCL_Exceeds_Max = false;
			bool Show_Bootstrap_Warning = false;
			double Rec_UCL1 = 0.0;
			double Rec_UCL2 = 0.0;
			double Rec_UCL3 = 0.0;
			Rec_Str3 = (Rec_Str2 = (Rec_Str1 = ""));

			// Maps the table code to up to three suggested UCLs and their labels. Every candidate
			// is compared with the sample Max, and any value above it sets UCL_Exceeds_Max. A NaN
			// candidate compares false and never raises that warning. Codes involving bootstrap
			// methods also set Show_Bootstrap_Warning.
			if (!ConfCoef_OTHER)
			{
				switch (Table_of_UCL)
				{
				case UCL_Table.NONE:
					break;
				case UCL_Table.Adjusted_Gamma:
					Rec_UCL1 = Adj_NU_Gamma_UCL;
					if (Adj_NU_Gamma_UCL > Max)
					{
						UCL_Exceeds_Max = true;
					}
					Rec_Str1 = "Use 95% Adjusted Gamma UCL";
					break;
				case UCL_Table.Approximate_Gamma:
					Rec_UCL1 = NU_Approximate_Gamma_UCL;
					if (NU_Approximate_Gamma_UCL > Max)
					{
						UCL_Exceeds_Max = true;
					}
					Rec_Str1 = "Use 95% Approximate Gamma UCL";
					break;
				// There are two alternatives here: Bootstrap t in slot 1 and Hall's bootstrap in
				// slot 2. Either one exceeding Max raises the warning.
				case UCL_Table.Boot_T_OR_Halls:
					Rec_UCL1 = NU_Bootstrap_t_UCL;
					if (NU_Bootstrap_t_UCL > Max)
					{
						UCL_Exceeds_Max = true;
					}
					Rec_Str1 = "Use 95% Bootstrap t UCL";
					Rec_UCL2 = NU_Hall_Bootstrap_UCL;
					if (NU_Hall_Bootstrap_UCL > Max)
					{
						UCL_Exceeds_Max = true;
					}
					Rec_Str2 = "or 95% Halls Bootstrap UCL";
					Show_Bootstrap_Warning = true;
					break;
				case UCL_Table.Bootstrap_T:
					Rec_Str1 = "Use 95% Bootstrap t UCL";
					Rec_UCL1 = NU_Bootstrap_t_UCL;
					if (NU_Bootstrap_t_UCL > Max)
					{
						UCL_Exceeds_Max = true;
					}
					Show_Bootstrap_Warning = true;
					break;
				case UCL_Table.Cheb_Mean_SD_95:
					Rec_UCL1 = NU_Chebyshev_Mean_Sd_UCL_95;
					if (NU_Chebyshev_Mean_Sd_UCL_95 > Max)
					{
						UCL_Exceeds_Max = true;
					}
					Rec_Str1 = "Use 95% Chebyshev (Mean, Sd) UCL";
					break;
				case UCL_Table.Cheb_Mean_SD_975:
					Rec_UCL1 = NU_Chebyshev_Mean_Sd_UCL_975;
					if (NU_Chebyshev_Mean_Sd_UCL_975 > Max)
					{
						UCL_Exceeds_Max = true;
					}
					Rec_Str1 = "Use 97.5% Chebyshev (Mean, Sd) UCL";
					break;
				case UCL_Table.Cheb_Mean_SD_99:
					Rec_UCL1 = NU_Chebyshev_Mean_Sd_UCL_99;
					if (NU_Chebyshev_Mean_Sd_UCL_99 > Max)
					{
						UCL_Exceeds_Max = true;
					}
					Rec_Str1 = "Use 99% Chebyshev (Mean, Sd) UCL";
					break;
				case UCL_Table.Cheb_MUVE_95:
					Rec_UCL1 = NU_MVUE_Chebyshev_UCL_95;
					if (NU_MVUE_Chebyshev_UCL_95 > Max)
					{
						UCL_Exceeds_Max = true;
					}
					Rec_Str1 = "Use 95% Chebyshev (MVUE) UCL";
					break;
				case UCL_Table.Cheb_MUVE_975:
					Rec_UCL1 = NU_MVUE_Chebyshev_UCL_975;
					if (NU_MVUE_Chebyshev_UCL_975 > Max)
					{
						UCL_Exceeds_Max = true;
					}
					Rec_Str1 = "Use 97.5% Chebyshev (MVUE) UCL";
					break;
				case UCL_Table.Cheb_MUVE_99:
					Rec_UCL1 = NU_MVUE_Chebyshev_UCL_99;
					if (NU_MVUE_Chebyshev_UCL_99 > Max)
					{
						UCL_Exceeds_Max = true;
					}
					Rec_Str1 = "Use 99% Chebyshev (MVUE) UCL";
					break;
				case UCL_Table.Halls_Bootstrap:
					Rec_UCL1 = NU_Hall_Bootstrap_UCL;
					Show_Bootstrap_Warning = true;
					if (NU_Hall_Bootstrap_UCL > Max)
					{
						UCL_Exceeds_Max = true;
					}
					Rec_Str1 = "Use 95% Hall's Bootstrap UCL";
					break;
				// HUCL, and the three-way code below, also set show_H_UCL. That flag appends the
				// H-statistic caution lines at the end of the report.
				case UCL_Table.HUCL:
					show_H_UCL = true;
					Rec_UCL1 = H_UCL;
					if (H_UCL > Max)
					{
						UCL_Exceeds_Max = true;
					}
					Rec_Str1 = "Use 95% H-UCL";
					break;
				case UCL_Table.Student_T:
					Rec_UCL1 = Student_t_UCL;
					if (Student_t_UCL > Max)
					{
						UCL_Exceeds_Max = true;
					}
					Rec_Str1 = "Use 95% Student's-t UCL";
					break;
				case UCL_Table.Student_T_OR_Modified_T:
					Rec_UCL1 = Student_t_UCL;
					if (Student_t_UCL > Max)
					{
						UCL_Exceeds_Max = true;
					}
					Rec_Str1 = "Use 95% Student's-t UCL";
					Rec_UCL2 = NU_Modified_T_UCL;
					if (NU_Modified_T_UCL > Max)
					{
						UCL_Exceeds_Max = true;
					}
					Rec_Str2 = "or 95% Modified-t UCL";
					break;
				// Three suggestions fill slots 1 to 3 in order. Each is checked against Max
				// separately, so UCL_Exceeds_Max is set if any one of them is too large.
				case UCL_Table.Student_T_OR_Modified_T_OR_HUCL:
					show_H_UCL = true;
					Rec_UCL1 = Student_t_UCL;
					if (Student_t_UCL > Max)
					{
						UCL_Exceeds_Max = true;
					}
					Rec_Str1 = "Use 95% Student's-t UCL";
					Rec_UCL2 = NU_Modified_T_UCL;
					if (NU_Modified_T_UCL > Max)
					{
						UCL_Exceeds_Max = true;
					}
					Rec_Str2 = "or 95% Modified-t UCL";
					Rec_UCL3 = H_UCL;
					if (H_UCL > Max)
					{
						UCL_Exceeds_Max = true;
					}
					Rec_Str3 = "or 95% H-UCL";
					break;
				default:
					break;
				}
			}
			// Row layouts for PrintLine. Each call passes five parallel arrays: values, integer
			// sizes, font styles, colours and justification characters 'l', 'c' or 'r'. Each
			// family keeps them the same length. This first family is a single bold cell, used for
			// blank lines, the column name, headings and red notes.
			object[] VALARRAY = new object[1];
			int[] IARRAY = new int[]
			{
				12
			};
			FontStyle[] FARRAY = new FontStyle[]
			{
				FontStyle.Bold
			};
			Color[] CARRAY = new Color[]
			{
				Color.Black
			};
			char[] JUSTARRAY = new char[]
			{
				'l'
			};
			VALARRAY[0] = "";
			outputF.PrintLine(VALARRAY, IARRAY, FARRAY, CARRAY, JUSTARRAY);
			VALARRAY[0] = columnName;
			outputF.PrintLine(VALARRAY, IARRAY, FARRAY, CARRAY, JUSTARRAY);
			VALARRAY[0] = "";
			outputF.PrintLine(VALARRAY, IARRAY, FARRAY, CARRAY, JUSTARRAY);
			// From here on, single-cell rows are centred. The blank line, column name and blank
			// line above are the only left-aligned ones.
			JUSTARRAY = new char[]
			{
				'c'
			};
			// Four cells: right-aligned label and left-aligned value, twice, in the default
			// Regular font. CARRAY2 entries are switched to Blue for highlighted pairs and must be
			// set back to Black afterwards, because the same array serves every later four-cell
			// row.
			object[] VALARRAY2 = new object[4];
			int[] IARRAY2 = new int[]
			{
				5,
				1,
				5,
				1
			};
			FontStyle[] FARRAY2 = new FontStyle[4];
			Color[] CARRAY2 = new Color[]
			{
				Color.Black,
				Color.Black,
				Color.Black,
				Color.Black
			};
			char[] JUSTARRAY2 = new char[]
			{
				'r',
				'l',
				'r',
				'l'
			};
			// Two bold, centred cells, used for paired section headings and for the blue or red
			// verdict lines.
			object[] VALARRAY3 = new object[2];
			int[] IARRAY3 = new int[]
			{
				6,
				6
			};
			FontStyle[] FARRAY3 = new FontStyle[]
			{
				FontStyle.Bold,
				FontStyle.Bold
			};
			Color[] CARRAY3 = new Color[]
			{
				Color.Black,
				Color.Black
			};
			char[] JUSTARRAY3 = new char[]
			{
				'c',
				'c'
			};
			// Three cells: label and value on the left, bold centred text on the right. Used for
			// the gamma estimates, with the distribution verdict beside them.
			object[] VALARRAY4 = new object[3];
			int[] IARRAY4 = new int[]
			{
				5,
				1,
				6
			};
			FontStyle[] FARRAY4 = new FontStyle[]
			{
				FontStyle.Regular,
				FontStyle.Regular,
				FontStyle.Bold
			};
			Color[] CARRAY4 = new Color[]
			{
				Color.Black,
				Color.Black,
				Color.Black
			};
			char[] JUSTARRAY4 = new char[]
			{
				'r',
				'l',
				'c'
			};
			// Three cells: bold centred text first, then a label and value. Used when a heading,
			// verdict or suggestion shares a row with one UCL.
			object[] VALARRAY5 = new object[3];
			int[] IARRAY5 = new int[]
			{
				6,
				5,
				1
			};
			FontStyle[] FARRAY5 = new FontStyle[]
			{
				FontStyle.Bold,
				FontStyle.Regular,
				FontStyle.Regular
			};
			Color[] CARRAY5 = new Color[]
			{
				Color.Black,
				Color.Black,
				Color.Black
			};
			char[] JUSTARRAY5 = new char[]
			{
				'c',
				'r',
				'l'
			};
			VALARRAY[0] = "General Statistics";
			outputF.PrintLine(VALARRAY, IARRAY, FARRAY, CARRAY, JUSTARRAY);
			VALARRAY2[0] = "Number of Valid Observations";
			VALARRAY2[1] = SForm.get_String(fp_Flag, (double)n);
			VALARRAY2[2] = "Number of Distinct Observations";
			VALARRAY2[3] = SForm.get_String(fp_Flag, (double)n_unique);
			outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
			// The missing-value row appears only when the fix-up step dropped entries. Its right
			// pair is blanked so the distinct-count text from the previous row is not repeated.
			if (n0_missing > 0)
			{
				VALARRAY2[0] = "Number of Missing Values";
				VALARRAY2[1] = SForm.get_String(fp_Flag, (double)n0_missing);
				VALARRAY2[2] = (VALARRAY2[3] = "");
				outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
			}
			VALARRAY[0] = "";
			outputF.PrintLine(VALARRAY, IARRAY, FARRAY, CARRAY, JUSTARRAY);
			// Failed_No_NDs gates everything after the general statistics. When it returns true,
			// no further rows are printed, even though every statistic above has already been
			// computed.
			bool Failed_No_NDs = validate.Failed_No_NDs(n_Observations, Data, columnName, outputF);
			if (!Failed_No_NDs)
			{
				VALARRAY3[0] = "Raw Statistics";
				VALARRAY3[1] = "Log-transformed Statistics";
				outputF.PrintLine(VALARRAY3, IARRAY3, FARRAY3, CARRAY3, JUSTARRAY3);
				// Two layouts: log values beside the raw ones, or a single "not available" note on
				// the first row with blank right cells after it.
				if (!Log_Statistics_NA)
				{
					VALARRAY2[0] = "Minimum";
					VALARRAY2[1] = SForm.get_String(fp_Flag, Min);
					VALARRAY2[2] = "Minimum of Log Data";
					VALARRAY2[3] = SForm.get_String(fp_Flag, Log_Min);
					outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
					VALARRAY2[0] = "Maximum";
					VALARRAY2[1] = SForm.get_String(fp_Flag, Max);
					VALARRAY2[2] = "Maximum of Log Data";
					VALARRAY2[3] = SForm.get_String(fp_Flag, Log_Max);
					outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
					VALARRAY2[0] = "Mean";
					VALARRAY2[1] = SForm.get_String(fp_Flag, Mean);
					VALARRAY2[2] = "Mean of log Data";
					VALARRAY2[3] = SForm.get_String(fp_Flag, Log_Mean);
					outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
					VALARRAY2[0] = "Geometric Mean";
					VALARRAY2[1] = SForm.get_String(fp_Flag, GeoMean);
					VALARRAY2[2] = "SD of log Data";
					VALARRAY2[3] = SForm.get_String(fp_Flag, Log_SD);
					outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
					VALARRAY2[0] = "Median";
					VALARRAY2[1] = SForm.get_String(fp_Flag, Median);
					VALARRAY2[2] = "";
					VALARRAY2[3] = "";
					outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
				}
				else
				{
					VALARRAY2[0] = "Minimum";
					VALARRAY2[1] = SForm.get_String(fp_Flag, Min);
					VALARRAY2[2] = "Log Statistics Not Avaliable";
					VALARRAY2[3] = "";
					outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
					VALARRAY2[0] = "Maximum";
					VALARRAY2[1] = SForm.get_String(fp_Flag, Max);
					VALARRAY2[2] = "";
					VALARRAY2[3] = "";
					outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
					VALARRAY2[0] = "Mean";
					VALARRAY2[1] = SForm.get_String(fp_Flag, Mean);
					VALARRAY2[2] = "";
					VALARRAY2[3] = "";
					outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
					VALARRAY2[0] = "Geometric Mean";
					VALARRAY2[1] = SForm.get_String(fp_Flag, GeoMean);
					VALARRAY2[2] = "";
					VALARRAY2[3] = "";
					outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
					VALARRAY2[0] = "Median";
					VALARRAY2[1] = SForm.get_String(fp_Flag, Median);
					VALARRAY2[2] = "";
					VALARRAY2[3] = "";
					outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
				}
				// The right pair is blanked on the SD row. It stays blank for the next three rows
				// because VALARRAY2[2] and [3] are not reassigned until after the Skewness row.
				VALARRAY2[0] = "SD";
				VALARRAY2[1] = SForm.get_String(fp_Flag, SD);
				VALARRAY2[2] = "";
				VALARRAY2[3] = "";
				outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
				VALARRAY2[0] = "Std. Error of Mean";
				VALARRAY2[1] = SForm.get_String(fp_Flag, SE_of_Mean);
				outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
				VALARRAY2[0] = "Coefficient of Variation";
				VALARRAY2[1] = SForm.get_String(fp_Flag, CV);
				outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
				VALARRAY2[0] = "Skewness";
				// NA_Skewness is checked here rather than formatting the NaN, so the cell reads
				// "N/A".
				if (NA_Skewness)
				{
					VALARRAY2[1] = "N/A";
				}
				else
				{
					VALARRAY2[1] = SForm.get_String(fp_Flag, Skewness);
				}
				outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
				VALARRAY[0] = "";
				outputF.PrintLine(VALARRAY, IARRAY, FARRAY, CARRAY, JUSTARRAY);
				// Called between the raw statistics and the UCL section, with outputF, so anything
				// it writes appears at this point in the report.
				validate.Data_With_No_NDs(true, n_Observations, Data, outputF);
				VALARRAY[0] = "Relevant UCL Statistics";
				outputF.PrintLine(VALARRAY, IARRAY, FARRAY, CARRAY, JUSTARRAY);
				VALARRAY3[0] = "Normal Distribution Test";
				VALARRAY3[1] = "Lognormal Distribution Test";
				outputF.PrintLine(VALARRAY3, IARRAY3, FARRAY3, CARRAY3, JUSTARRAY3);
				// The normal and lognormal test results are shown side by side, labelled by the
				// same 50-observation split. Without log statistics, the right column reads "Not
				// Available" and the lognormal verdict cell is left empty.
				if (!Log_Statistics_NA)
				{
					if (n_Observations <= 50)
					{
						VALARRAY2[0] = "Shapiro Wilk Test Statistic";
						VALARRAY2[1] = SForm.get_String(fp_Flag, Shapiro_Wilk_Test);
						VALARRAY2[2] = "Shapiro Wilk Test Statistic";
						VALARRAY2[3] = SForm.get_String(fp_Flag, Log_Shapiro_Wilk_Test);
					}
					else
					{
						VALARRAY2[0] = "Lilliefors Test Statistic";
						VALARRAY2[1] = SForm.get_String(fp_Flag, Shapiro_Wilk_Test);
						VALARRAY2[2] = "Lilliefors Test Statistic";
						VALARRAY2[3] = SForm.get_String(fp_Flag, Log_Shapiro_Wilk_Test);
					}
					outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
					if (n_Observations <= 50)
					{
						VALARRAY2[0] = "Shapiro Wilk Critical Value";
						VALARRAY2[1] = SForm.get_String(fp_Flag, Shapiro_Wilk_CV);
						VALARRAY2[2] = "Shapiro Wilk Critical Value";
						VALARRAY2[3] = SForm.get_String(fp_Flag, Log_Shapiro_Wilk_CV);
					}
					else
					{
						VALARRAY2[0] = "Lilliefors Critical Value";
						VALARRAY2[1] = SForm.get_String(fp_Flag, Shapiro_Wilk_CV);
						VALARRAY2[2] = "Lilliefors Critical Value";
						VALARRAY2[3] = SForm.get_String(fp_Flag, Log_Shapiro_Wilk_CV);
					}
					outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
					// A verdict is Blue when the test passes and Red when it fails.
					if (Normal)
					{
						CARRAY3[0] = Color.Blue;
						VALARRAY3[0] = "Data appear Normal at 5% Significance Level";
					}
					else
					{
						CARRAY3[0] = Color.Red;
						VALARRAY3[0] = "Data not Normal at 5% Significance Level";
					}
					if (LogNormal)
					{
						VALARRAY3[1] = "Data appear Lognormal at 5% Significance Level";
						CARRAY3[1] = Color.Blue;
					}
					else
					{
						VALARRAY3[1] = "Data not Lognormal at 5% Significance Level";
						CARRAY3[1] = Color.Red;
					}
					outputF.PrintLine(VALARRAY3, IARRAY3, FARRAY3, CARRAY3, JUSTARRAY3);
				}
				else
				{
					if (n_Observations <= 50)
					{
						VALARRAY2[0] = "Shapiro Wilk Test Statistic";
						VALARRAY2[1] = SForm.get_String(fp_Flag, Shapiro_Wilk_Test);
					}
					else
					{
						VALARRAY2[0] = "Lilliefors Test Statistic";
						VALARRAY2[1] = SForm.get_String(fp_Flag, Shapiro_Wilk_Test);
					}
					VALARRAY2[2] = "Not Available";
					VALARRAY2[3] = "";
					outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
					if (n_Observations <= 50)
					{
						VALARRAY2[0] = "Shapiro Wilk Critical Value";
						VALARRAY2[1] = SForm.get_String(fp_Flag, Shapiro_Wilk_CV);
					}
					else
					{
						VALARRAY2[0] = "Lilliefors Critical Value";
						VALARRAY2[1] = SForm.get_String(fp_Flag, Shapiro_Wilk_CV);
					}
					VALARRAY2[2] = "";
					VALARRAY2[3] = "";
					outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
					if (Normal)
					{
						VALARRAY3[0] = "Data appear Normal at 5% Significance Level";
						CARRAY3[0] = Color.Blue;
					}
					else
					{
						VALARRAY3[0] = "Data not Normal at 5% Significance Level";
						CARRAY3[0] = Color.Red;
					}
					VALARRAY3[1] = "";
					outputF.PrintLine(VALARRAY3, IARRAY3, FARRAY3, CARRAY3, JUSTARRAY3);
				}
				// Both colours go back to Black before the blank spacer, because the verdict row
				// left CARRAY3 Blue or Red.
				CARRAY3[0] = (CARRAY3[1] = Color.Black);
				VALARRAY3[0] = (VALARRAY3[1] = "");
				outputF.PrintLine(VALARRAY3, IARRAY3, FARRAY3, CARRAY3, JUSTARRAY3);
				VALARRAY3[0] = "Assuming Normal Distribution";
				VALARRAY3[1] = "Assuming Lognormal Distribution";
				outputF.PrintLine(VALARRAY3, IARRAY3, FARRAY3, CARRAY3, JUSTARRAY3);
				// At exactly 0.95, the Student's-t pair is highlighted when the code involves
				// Student's t, and the H-UCL pair when it involves H-UCL.
				if (!ConfCoef_OTHER)
				{
					UCL_Table table = Table_of_UCL;
					if (table == UCL_Table.Student_T || table == UCL_Table.Student_T_OR_Modified_T || table == UCL_Table.Student_T_OR_Modified_T_OR_HUCL)
					{
						CARRAY2[0] = (CARRAY2[1] = Color.Blue);
					}
					if (table == UCL_Table.HUCL || table == UCL_Table.Student_T_OR_Modified_T_OR_HUCL)
					{
						CARRAY2[2] = (CARRAY2[3] = Color.Blue);
					}
				}
				VALARRAY2[0] = ConfCoef_Str + "% Student's-t UCL";
				VALARRAY2[1] = SForm.get_String(fp_Flag, Student_t_UCL);
				VALARRAY2[2] = ConfCoef_Str + "% H-UCL";
				if (Can_Calc_H_UCL)
				{
					VALARRAY2[3] = SForm.get_String(fp_Flag, H_UCL);
				}
				else
				{
					VALARRAY2[3] = "N/A";
				}
				outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
				// All four colours are reset, because the highlighted pair may be on either side.
				CARRAY2[0] = (CARRAY2[1] = (CARRAY2[2] = (CARRAY2[3] = Color.Black)));
				// The MVUE rows keep levels in ascending order and place Adjusted-CLT and
				// Modified-t on the left exactly once. Traces: 0.90 gives own level, then 95 with
				// the "Adjusted for Skewness" heading, 97.5 with CLT, 99 with Modified-t. 0.97
				// gives 95, heading with own level, 97.5 with CLT, 99 with Modified-t. 0.98 gives
				// 95, heading with 97.5, own level with CLT, 99 with Modified-t. 0.995 gives 95,
				// heading with 97.5, 99 with CLT, own level with Modified-t.
				if (!Log_Statistics_NA)
				{
					VALARRAY5[0] = "";
					if (ConfCoef < 0.95)
					{
						VALARRAY5[1] = ConfCoef_Str + "% Chebyshev (MVUE) UCL";
						VALARRAY5[2] = SForm.get_String(fp_Flag, NU_MVUE_Chebyshev_UCL);
						outputF.PrintLine(VALARRAY5, IARRAY5, FARRAY5, CARRAY5, JUSTARRAY5);
					}
					// The heading sits on the 95% row for levels up to 0.95 and for exactly 0.975
					// or 0.99, since no own-level row needs it first. Otherwise this row gets a
					// blank label and the heading moves down.
					if (ConfCoef <= 0.95 || ConfCoef == 0.975 || ConfCoef == 0.99)
					{
						if (!ConfCoef_OTHER && Table_of_UCL == UCL_Table.Cheb_MUVE_95)
						{
							CARRAY5[1] = (CARRAY5[2] = Color.Blue);
						}
						VALARRAY5[0] = ConfCoef_Str + "% UCLs (Adjusted for Skewness)";
						VALARRAY5[1] = ConfCoef_95_Str + "% Chebyshev (MVUE) UCL";
						VALARRAY5[2] = SForm.get_String(fp_Flag, NU_MVUE_Chebyshev_UCL_95);
						outputF.PrintLine(VALARRAY5, IARRAY5, FARRAY5, CARRAY5, JUSTARRAY5);
						CARRAY5[1] = (CARRAY5[2] = Color.Black);
					}
					else
					{
						if (!ConfCoef_OTHER && Table_of_UCL == UCL_Table.Cheb_MUVE_95)
						{
							CARRAY5[1] = (CARRAY5[2] = Color.Blue);
						}
						VALARRAY5[0] = "";
						VALARRAY5[1] = ConfCoef_95_Str + "% Chebyshev (MVUE) UCL";
						VALARRAY5[2] = SForm.get_String(fp_Flag, NU_MVUE_Chebyshev_UCL_95);
						outputF.PrintLine(VALARRAY5, IARRAY5, FARRAY5, CARRAY5, JUSTARRAY5);
						CARRAY5[1] = (CARRAY5[2] = Color.Black);
					}
					// Between 0.95 and 0.975 the own-level row carries the heading, followed by
					// Adjusted-CLT beside the 97.5% value.
					if (ConfCoef > 0.95 && ConfCoef < 0.975)
					{
						VALARRAY5[0] = ConfCoef_Str + "% UCLs (Adjusted for Skewness)";
						VALARRAY5[1] = ConfCoef_Str + "% Chebyshev (MVUE) UCL";
						VALARRAY5[2] = SForm.get_String(fp_Flag, NU_MVUE_Chebyshev_UCL);
						outputF.PrintLine(VALARRAY5, IARRAY5, FARRAY5, CARRAY5, JUSTARRAY5);
						if (!ConfCoef_OTHER && Table_of_UCL == UCL_Table.Cheb_MUVE_975)
						{
							CARRAY2[2] = (CARRAY2[3] = Color.Blue);
						}
						VALARRAY2[0] = ConfCoef_Str + "% Adjusted-CLT UCL (Chen-1995)";
						VALARRAY2[1] = SForm.get_String(fp_Flag, NU_CLT_UCL);
						VALARRAY2[2] = ConfCoef_975_Str + "% Chebyshev (MVUE) UCL";
						VALARRAY2[3] = SForm.get_String(fp_Flag, NU_MVUE_Chebyshev_UCL_975);
						outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
						CARRAY2[2] = (CARRAY2[3] = Color.Black);
					}
					else if (ConfCoef > 0.975 && ConfCoef < 0.99 || ConfCoef > 0.99)
					{
						if (!ConfCoef_OTHER && Table_of_UCL == UCL_Table.Cheb_MUVE_975)
						{
							CARRAY5[1] = (CARRAY5[2] = Color.Blue);
						}
						VALARRAY5[0] = ConfCoef_Str + "% UCLs (Adjusted for Skewness)";
						VALARRAY5[1] = ConfCoef_975_Str + "% Chebyshev (MVUE) UCL";
						VALARRAY5[2] = SForm.get_String(fp_Flag, NU_MVUE_Chebyshev_UCL_975);
						outputF.PrintLine(VALARRAY5, IARRAY5, FARRAY5, CARRAY5, JUSTARRAY5);
						CARRAY5[1] = (CARRAY5[2] = Color.Black);
					}
					else
					{
						// Levels up to 0.95, plus exactly 0.975 and 0.99, end up here:
						// Adjusted-CLT paired with the 97.5% MVUE value.
						if (!ConfCoef_OTHER && Table_of_UCL == UCL_Table.Cheb_MUVE_975)
						{
							CARRAY2[2] = (CARRAY2[3] = Color.Blue);
						}
						VALARRAY2[0] = ConfCoef_Str + "% Adjusted-CLT UCL (Chen-1995)";
						VALARRAY2[1] = SForm.get_String(fp_Flag, NU_CLT_UCL);
						VALARRAY2[2] = ConfCoef_975_Str + "% Chebyshev (MVUE) UCL";
						VALARRAY2[3] = SForm.get_String(fp_Flag, NU_MVUE_Chebyshev_UCL_975);
						outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
						CARRAY2[2] = (CARRAY2[3] = Color.Black);
					}
					// Between 0.975 and 0.99, the own-level row pairs with Adjusted-CLT and the
					// 99% row with Modified-t. Above 0.99, 99% pairs with Adjusted-CLT and the
					// own-level row with Modified-t. Any other level pairs 99% with Modified-t.
					if (ConfCoef > 0.975 && ConfCoef < 0.99)
					{
						VALARRAY2[0] = ConfCoef_Str + "% Adjusted-CLT UCL (Chen-1995)";
						VALARRAY2[1] = SForm.get_String(fp_Flag, NU_CLT_UCL);
						VALARRAY2[2] = ConfCoef_Str + "% Chebyshev (MVUE) UCL";
						VALARRAY2[3] = SForm.get_String(fp_Flag, NU_MVUE_Chebyshev_UCL);
						outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
						if (!ConfCoef_OTHER)
						{
							if (Table_of_UCL == UCL_Table.Student_T_OR_Modified_T)
							{
								CARRAY2[0] = (CARRAY2[1] = Color.Blue);
							}
							if (Table_of_UCL == UCL_Table.Cheb_MUVE_99)
							{
								CARRAY2[2] = (CARRAY2[3] = Color.Blue);
							}
						}
						VALARRAY2[0] = ConfCoef_Str + "% Modified-t UCL (Johnson-1978)";
						VALARRAY2[1] = SForm.get_String(fp_Flag, NU_Modified_T_UCL);
						VALARRAY2[2] = ConfCoef_99_Str + "% Chebyshev (MVUE) UCL";
						VALARRAY2[3] = SForm.get_String(fp_Flag, NU_MVUE_Chebyshev_UCL_99);
						outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
						CARRAY2[2] = (CARRAY2[3] = Color.Black);
						CARRAY2[0] = (CARRAY2[1] = Color.Black);
					}
					else if (ConfCoef > 0.99)
					{
						if (!ConfCoef_OTHER && Table_of_UCL == UCL_Table.Cheb_MUVE_99)
						{
							CARRAY2[2] = (CARRAY2[3] = Color.Blue);
						}
						VALARRAY2[0] = ConfCoef_Str + "% Adjusted-CLT UCL (Chen-1995)";
						VALARRAY2[1] = SForm.get_String(fp_Flag, NU_CLT_UCL);
						VALARRAY2[2] = ConfCoef_99_Str + "% Chebyshev (MVUE) UCL";
						VALARRAY2[3] = SForm.get_String(fp_Flag, NU_MVUE_Chebyshev_UCL_99);
						outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
						CARRAY2[2] = (CARRAY2[3] = Color.Black);
						if (!ConfCoef_OTHER && Table_of_UCL == UCL_Table.Student_T_OR_Modified_T)
						{
							CARRAY2[0] = (CARRAY2[1] = Color.Blue);
						}
						VALARRAY2[0] = ConfCoef_Str + "% Modified-t UCL (Johnson-1978)";
						VALARRAY2[1] = SForm.get_String(fp_Flag, NU_Modified_T_UCL);
						VALARRAY2[2] = ConfCoef_Str + "% Chebyshev (MVUE) UCL";
						VALARRAY2[3] = SForm.get_String(fp_Flag, NU_MVUE_Chebyshev_UCL);
						outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
						CARRAY2[0] = (CARRAY2[1] = Color.Black);
					}
					else
					{
						if (!ConfCoef_OTHER)
						{
							if (Table_of_UCL == UCL_Table.Cheb_MUVE_99)
							{
								CARRAY2[2] = (CARRAY2[3] = Color.Blue);
							}
							if (Table_of_UCL == UCL_Table.Student_T_OR_Modified_T)
							{
								CARRAY2[0] = (CARRAY2[1] = Color.Blue);
							}
						}
						VALARRAY2[0] = ConfCoef_Str + "% Modified-t UCL (Johnson-1978)";
						VALARRAY2[1] = SForm.get_String(fp_Flag, NU_Modified_T_UCL);
						VALARRAY2[2] = ConfCoef_99_Str + "% Chebyshev (MVUE) UCL";
						VALARRAY2[3] = SForm.get_String(fp_Flag, NU_MVUE_Chebyshev_UCL_99);
						outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
						CARRAY2[2] = (CARRAY2[3] = Color.Black);
						CARRAY2[0] = (CARRAY2[1] = Color.Black);
					}
				}
				else
				{
					// Without log statistics, the right column becomes the skew-adjusted list
					// instead: Adjusted-CLT beside Student's t, then Modified-t on its own row.
					VALARRAY3[0] = "Assuming Normal Distribution";
					VALARRAY3[1] = ConfCoef_Str + "% UCLs (Adjusted for Skewness)";
					outputF.PrintLine(VALARRAY3, IARRAY3, FARRAY3, CARRAY3, JUSTARRAY3);
					if (!ConfCoef_OTHER)
					{
						UCL_Table table = Table_of_UCL;
						if (table == UCL_Table.Student_T || table == UCL_Table.Student_T_OR_Modified_T || table == UCL_Table.Student_T_OR_Modified_T_OR_HUCL)
						{
							CARRAY2[0] = (CARRAY2[1] = Color.Blue);
						}
					}
					VALARRAY2[0] = ConfCoef_Str + "% Student's-t UCL";
					VALARRAY2[1] = SForm.get_String(fp_Flag, Student_t_UCL);
					VALARRAY2[2] = ConfCoef_Str + "% Adjusted-CLT UCL (Chen 1995)";
					VALARRAY2[3] = SForm.get_String(fp_Flag, NU_CLT_UCL);
					outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
					if (!ConfCoef_OTHER && Table_of_UCL == UCL_Table.Student_T_OR_Modified_T)
					{
						CARRAY2[2] = (CARRAY2[3] = Color.Blue);
					}
					VALARRAY2[0] = "";
					VALARRAY2[1] = "";
					VALARRAY2[2] = ConfCoef_Str + "% Modified-t UCL (Johnson-1978)";
					VALARRAY2[3] = SForm.get_String(fp_Flag, NU_Modified_T_UCL);
					outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
					CARRAY2[0] = (CARRAY2[1] = Color.Black);
					CARRAY2[2] = (CARRAY2[3] = Color.Black);
				}
				// A blank row separates the normal/lognormal section from the gamma and
				// distribution section.
				VALARRAY3[0] = (VALARRAY3[1] = "");
				outputF.PrintLine(VALARRAY3, IARRAY3, FARRAY3, CARRAY3, JUSTARRAY3);
				VALARRAY3[0] = "Gamma Distribution Test";
				VALARRAY3[1] = "Data Distribution";
				outputF.PrintLine(VALARRAY3, IARRAY3, FARRAY3, CARRAY3, JUSTARRAY3);
				// With gamma estimates, the left column lists the gamma statistics and the right
				// column shows the verdict str1, then the nonparametric UCLs. Without them, a
				// shorter layout shows the verdict and the nonparametric list only.
				if (Can_Calc_K_Hat)
				{
					// The right cell is Blue for the str1 and str2 verdict rows. It turns Black
					// below for the "Nonparametric Statistics" heading.
					CARRAY4[2] = Color.Blue;
					VALARRAY4[0] = "k star (bias corrected)";
					VALARRAY4[1] = SForm.get_String(fp_Flag, k_Star);
					VALARRAY4[2] = str1;
					outputF.PrintLine(VALARRAY4, IARRAY4, FARRAY4, CARRAY4, JUSTARRAY4);
					VALARRAY4[0] = "Theta Star";
					VALARRAY4[1] = SForm.get_String(fp_Flag, Theta_Star);
					VALARRAY4[2] = str2;
					outputF.PrintLine(VALARRAY4, IARRAY4, FARRAY4, CARRAY4, JUSTARRAY4);
					VALARRAY4[0] = "MLE of Mean";
					VALARRAY4[1] = SForm.get_String(fp_Flag, Alpha);
					VALARRAY4[2] = "";
					outputF.PrintLine(VALARRAY4, IARRAY4, FARRAY4, CARRAY4, JUSTARRAY4);
					VALARRAY4[0] = "MLE of Standard Deviation";
					VALARRAY4[1] = SForm.get_String(fp_Flag, Beta);
					VALARRAY4[2] = "";
					outputF.PrintLine(VALARRAY4, IARRAY4, FARRAY4, CARRAY4, JUSTARRAY4);
					VALARRAY4[0] = "nu star";
					VALARRAY4[1] = SForm.get_String(fp_Flag, NU_Star);
					VALARRAY4[2] = "";
					outputF.PrintLine(VALARRAY4, IARRAY4, FARRAY4, CARRAY4, JUSTARRAY4);
					// The right cell was already Bold. With its colour switched to Black, it now
					// serves as the heading over the nonparametric rows.
					FARRAY4[2] = FontStyle.Bold;
					CARRAY4[2] = Color.Black;
					VALARRAY4[0] = "Approximate Chi Square Value (.05)";
					VALARRAY4[1] = SForm.get_String(fp_Flag, ChiSquare_UCL_a);
					VALARRAY4[2] = "Nonparametric Statistics";
					outputF.PrintLine(VALARRAY4, IARRAY4, FARRAY4, CARRAY4, JUSTARRAY4);
					VALARRAY2[0] = "Adjusted Level of Significance";
					VALARRAY2[1] = SForm.get_String(fp_Flag, Crit_Beta_Value);
					VALARRAY2[2] = ConfCoef_Str + "% CLT UCL";
					VALARRAY2[3] = SForm.get_String(fp_Flag, NU_Central_Limit_Theorem_UCL);
					outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
					VALARRAY2[0] = "Adjusted Chi Square Value";
					VALARRAY2[1] = SForm.get_String(fp_Flag, Adj_ChiSquare_UCL_b);
					VALARRAY2[2] = ConfCoef_Str + "% Jackknife UCL";
					VALARRAY2[3] = SForm.get_String(fp_Flag, NU_Jackknife_UCL);
					outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
					VALARRAY2[0] = "";
					VALARRAY2[1] = "";
					VALARRAY2[2] = ConfCoef_Str + "% Standard Bootstrap UCL";
					VALARRAY2[3] = SForm.get_String(fp_Flag, NU_Standard_Bootstrap_UCL);
					outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
					// At 0.95, the Bootstrap-t pair is highlighted for either bootstrap code. The
					// reset right after the row stops Hall's row from inheriting the colour.
					if (!ConfCoef_OTHER && (Table_of_UCL == UCL_Table.Boot_T_OR_Halls || Table_of_UCL == UCL_Table.Bootstrap_T))
					{
						CARRAY2[2] = (CARRAY2[3] = Color.Blue);
					}
					VALARRAY2[0] = "Anderson-Darling Test Statistic";
					VALARRAY2[1] = SForm.get_String(fp_Flag, AD_Test);
					VALARRAY2[2] = ConfCoef_Str + "% Bootstrap-t UCL";
					VALARRAY2[3] = SForm.get_String(fp_Flag, NU_Bootstrap_t_UCL);
					outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
					CARRAY2[2] = (CARRAY2[3] = Color.Black);
					if (!ConfCoef_OTHER && (Table_of_UCL == UCL_Table.Halls_Bootstrap || Table_of_UCL == UCL_Table.Boot_T_OR_Halls))
					{
						CARRAY2[2] = (CARRAY2[3] = Color.Blue);
					}
					VALARRAY2[0] = "Anderson-Darling 5% Critical Value";
					VALARRAY2[1] = SForm.get_String(fp_Flag, AD_CV);
					VALARRAY2[2] = ConfCoef_Str + "% Hall's Bootstrap UCL";
					VALARRAY2[3] = SForm.get_String(fp_Flag, NU_Hall_Bootstrap_UCL);
					outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
					CARRAY2[2] = (CARRAY2[3] = Color.Black);
					VALARRAY2[0] = "Kolmogorov-Smirnov Test Statistic";
					VALARRAY2[1] = SForm.get_String(fp_Flag, KS_Test);
					VALARRAY2[2] = ConfCoef_Str + "% Percentile Bootstrap UCL";
					VALARRAY2[3] = SForm.get_String(fp_Flag, NU_Percentile_Bootstrap_UCL);
					outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
					VALARRAY2[0] = "Kolmogorov-Smirnov 5% Critical Value";
					VALARRAY2[1] = SForm.get_String(fp_Flag, KS_CV);
					VALARRAY2[2] = ConfCoef_Str + "% BCA Bootstrap UCL";
					VALARRAY2[3] = SForm.get_String(fp_Flag, NU_BCA_UCL);
					outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
					// This verdict uses the overload that takes the printed AD and KS statistics
					// and critical values, so it agrees with the numbers shown above it. It stands
					// apart from str1, which came from the data-based chain.
					if (Test.is_Gamma_Distribution(AD_Test, AD_CV, KS_Test, KS_CV))
					{
						VALARRAY5[0] = "Data appear Gamma Distributed at 5% Significance Level";
						CARRAY5[0] = Color.Blue;
					}
					else if (Test.is_Approximate_Gamma_Distribution(AD_Test, AD_CV, KS_Test, KS_CV))
					{
						VALARRAY5[0] = "Data follow Appr. Gamma Distribution at 5% Significance Level";
						CARRAY5[0] = Color.Blue;
					}
					else
					{
						VALARRAY5[0] = "Data not Gamma Distributed at 5% Significance Level";
						CARRAY5[0] = Color.Red;
					}
					// The Chebyshev (Mean, Sd) rows follow the same ascending order as the MVUE
					// list. The gamma verdict rides on the first row printed, either the own-level
					// row below 0.95 or the 95% row, and is cleared afterwards so it is not
					// repeated.
					if (ConfCoef < 0.95)
					{
						VALARRAY5[1] = ConfCoef_Str + "% Chebyshev(Mean, Sd) UCL";
						VALARRAY5[2] = SForm.get_String(fp_Flag, NU_Chebyshev_Mean_Sd_UCL);
						outputF.PrintLine(VALARRAY5, IARRAY5, FARRAY5, CARRAY5, JUSTARRAY5);
						VALARRAY5[0] = "";
					}
					if (!ConfCoef_OTHER && Table_of_UCL == UCL_Table.Cheb_Mean_SD_95)
					{
						CARRAY5[1] = (CARRAY5[2] = Color.Blue);
					}
					VALARRAY5[1] = "95% Chebyshev(Mean, Sd) UCL";
					VALARRAY5[2] = SForm.get_String(fp_Flag, NU_Chebyshev_Mean_Sd_UCL_95);
					outputF.PrintLine(VALARRAY5, IARRAY5, FARRAY5, CARRAY5, JUSTARRAY5);
					CARRAY5[1] = (CARRAY5[2] = Color.Black);
					VALARRAY5[0] = "";
					// Own-level rows are inserted only when the caller's level falls strictly
					// between two fixed levels. At exactly 0.975, for example, only the fixed row
					// is shown.
					if (ConfCoef > 0.95 && ConfCoef < 0.975)
					{
						VALARRAY5[0] = "";
						VALARRAY5[1] = ConfCoef_Str + "% Chebyshev(Mean, Sd) UCL";
						VALARRAY5[2] = SForm.get_String(fp_Flag, NU_Chebyshev_Mean_Sd_UCL);
						outputF.PrintLine(VALARRAY5, IARRAY5, FARRAY5, CARRAY5, JUSTARRAY5);
					}
					if (!ConfCoef_OTHER && Table_of_UCL == UCL_Table.Cheb_Mean_SD_975)
					{
						CARRAY2[2] = (CARRAY2[3] = Color.Blue);
					}
					VALARRAY2[0] = "";
					VALARRAY2[1] = "";
					VALARRAY2[2] = "97.5% Chebyshev(Mean, Sd) UCL";
					VALARRAY2[3] = SForm.get_String(fp_Flag, NU_Chebyshev_Mean_Sd_UCL_975);
					outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
					CARRAY2[2] = (CARRAY2[3] = Color.Black);
					if (ConfCoef > 0.975 && ConfCoef < 0.99)
					{
						VALARRAY2[0] = "";
						VALARRAY2[1] = "";
						VALARRAY2[2] = ConfCoef_Str + "% Chebyshev(Mean, Sd) UCL";
						VALARRAY2[3] = SForm.get_String(fp_Flag, NU_Chebyshev_Mean_Sd_UCL);
						outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
					}
					// Above 0.99, the 99% row uses the four-cell layout and the own-level row
					// carries "Assuming Gamma Distribution". Otherwise that heading sits beside
					// the 99% row. Either way it introduces the two gamma UCL rows that follow.
					if (ConfCoef > 0.99)
					{
						if (!ConfCoef_OTHER && Table_of_UCL == UCL_Table.Cheb_Mean_SD_99)
						{
							CARRAY2[2] = (CARRAY2[3] = Color.Blue);
						}
						VALARRAY2[0] = "";
						VALARRAY2[1] = "";
						VALARRAY2[2] = "99% Chebyshev(Mean, Sd) UCL";
						VALARRAY2[3] = SForm.get_String(fp_Flag, NU_Chebyshev_Mean_Sd_UCL_99);
						outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
						CARRAY2[2] = (CARRAY2[3] = Color.Black);
						CARRAY5[0] = Color.Black;
						VALARRAY5[0] = "Assuming Gamma Distribution";
						VALARRAY5[1] = ConfCoef_Str + "% Chebyshev(Mean, Sd) UCL";
						VALARRAY5[2] = SForm.get_String(fp_Flag, NU_Chebyshev_Mean_Sd_UCL);
						outputF.PrintLine(VALARRAY5, IARRAY5, FARRAY5, CARRAY5, JUSTARRAY5);
					}
					else
					{
						CARRAY5[0] = Color.Black;
						VALARRAY5[0] = "Assuming Gamma Distribution";
						VALARRAY5[1] = "99% Chebyshev(Mean, Sd) UCL";
						VALARRAY5[2] = SForm.get_String(fp_Flag, NU_Chebyshev_Mean_Sd_UCL_99);
						outputF.PrintLine(VALARRAY5, IARRAY5, FARRAY5, CARRAY5, JUSTARRAY5);
					}
					// The approximate and adjusted gamma UCLs are both printed, with their
					// sample-size guidance in the labels. Only the one matching the code is
					// highlighted at 0.95.
					if (!ConfCoef_OTHER && Table_of_UCL == UCL_Table.Approximate_Gamma)
					{
						CARRAY2[0] = (CARRAY2[1] = Color.Blue);
					}
					VALARRAY2[0] = ConfCoef_Str + "% Approximate Gamma UCL (Use when n >= 40)";
					VALARRAY2[1] = SForm.get_String(fp_Flag, NU_Approximate_Gamma_UCL);
					VALARRAY2[2] = "";
					VALARRAY2[3] = "";
					outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
					CARRAY2[0] = (CARRAY2[1] = Color.Black);
					if (!ConfCoef_OTHER && Table_of_UCL == UCL_Table.Adjusted_Gamma)
					{
						CARRAY2[0] = (CARRAY2[1] = Color.Blue);
					}
					VALARRAY2[0] = ConfCoef_Str + "% Adjusted Gamma UCL (Use when n < 40)";
					// ADJ_NU_Gamma_NA is checked rather than formatting the NaN directly, so
					// either kind of unavailability prints as "    N/A".
					if (ADJ_NU_Gamma_NA)
					{
						VALARRAY2[1] = "    N/A";
					}
					else
					{
						VALARRAY2[1] = SForm.get_String(fp_Flag, Adj_NU_Gamma_UCL);
					}
					outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
					CARRAY2[0] = (CARRAY2[1] = Color.Black);
					VALARRAY2[0] = (VALARRAY2[1] = (VALARRAY2[2] = (VALARRAY2[3] = "")));
					outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
					// For a level other than 0.95, the closing row only states that suggestions
					// are limited to 95%. Otherwise the first suggestion prints beside "Potential
					// UCL to Use", and the second and third follow only if their labels are
					// non-empty. For example, Student_T_OR_Modified_T_OR_HUCL prints three rows
					// and Student_T one.
					if (ConfCoef_OTHER)
					{
						CARRAY3[0] = Color.Blue;
						VALARRAY3[0] = "Potential UCL to Use";
						CARRAY3[1] = Color.Red;
						VALARRAY3[1] = "Recommendation Provided only for 95% Confidence Coefficient";
						outputF.PrintLine(VALARRAY3, IARRAY3, FARRAY3, CARRAY3, JUSTARRAY3);
					}
					else
					{
						CARRAY5[0] = (CARRAY5[1] = (CARRAY5[2] = Color.Blue));
						VALARRAY5[0] = "Potential UCL to Use";
						VALARRAY5[1] = Rec_Str1;
						VALARRAY5[2] = SForm.get_String(fp_Flag, Rec_UCL1);
						outputF.PrintLine(VALARRAY5, IARRAY5, FARRAY5, CARRAY5, JUSTARRAY5);
						if (Rec_Str2 != "")
						{
							VALARRAY5[0] = "";
							VALARRAY5[1] = Rec_Str2;
							VALARRAY5[2] = SForm.get_String(fp_Flag, Rec_UCL2);
							outputF.PrintLine(VALARRAY5, IARRAY5, FARRAY5, CARRAY5, JUSTARRAY5);
						}
						if (Rec_Str3 != "")
						{
							VALARRAY5[0] = "";
							VALARRAY5[1] = Rec_Str3;
							VALARRAY5[2] = SForm.get_String(fp_Flag, Rec_UCL3);
							outputF.PrintLine(VALARRAY5, IARRAY5, FARRAY5, CARRAY5, JUSTARRAY5);
						}
					}
				}
				else
				{
					// Without gamma estimates, the verdict str1 is shown in blue on the right and
					// the suggestions are merged into the nonparametric list on the left.
					CARRAY3[1] = Color.Blue;
					FARRAY3[1] = FontStyle.Bold;
					VALARRAY3[0] = "Gamma Statistics Not Available";
					VALARRAY3[1] = str1;
					outputF.PrintLine(VALARRAY3, IARRAY3, FARRAY3, CARRAY3, JUSTARRAY3);
					VALARRAY3[0] = "";
					VALARRAY3[1] = str2;
					outputF.PrintLine(VALARRAY3, IARRAY3, FARRAY3, CARRAY3, JUSTARRAY3);
					CARRAY3[0] = Color.Blue;
					VALARRAY3[0] = "Potential UCL to Use";
					VALARRAY3[1] = "";
					outputF.PrintLine(VALARRAY3, IARRAY3, FARRAY3, CARRAY3, JUSTARRAY3);
					CARRAY3[1] = Color.Black;
					VALARRAY3[0] = "";
					VALARRAY3[1] = "Nonparametric Statistics";
					// For a level other than 0.95, the red notice sits beside the CLT UCL. At
					// 0.95, the first suggestion sits there in the four-cell layout instead.
					if (ConfCoef_OTHER)
					{
						CARRAY5[0] = Color.Red;
						VALARRAY5[0] = "Recommendation Provided only for 95% Confidence Coefficient";
						VALARRAY5[1] = ConfCoef_Str + "% CLT UCL";
						VALARRAY5[2] = SForm.get_String(fp_Flag, NU_Central_Limit_Theorem_UCL);
						outputF.PrintLine(VALARRAY5, IARRAY5, FARRAY5, CARRAY5, JUSTARRAY5);
					}
					else
					{
						CARRAY2[0] = Color.Blue;
						VALARRAY2[0] = Rec_Str1;
						VALARRAY2[1] = SForm.get_String(fp_Flag, Rec_UCL1);
						VALARRAY2[2] = ConfCoef_Str + "% CLT UCL";
						VALARRAY2[3] = SForm.get_String(fp_Flag, NU_Central_Limit_Theorem_UCL);
						outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
					}
					// Each further row uses the four-cell layout when a second or third suggestion
					// exists, so that the suggestion appears on the left. Otherwise it uses the
					// three-cell layout with a blank left cell. Under ConfCoef_OTHER the labels
					// are empty, so the three-cell form is used every time.
					if (Rec_Str2 == "")
					{
						CARRAY5[0] = Color.Black;
						VALARRAY5[0] = "";
						VALARRAY5[1] = ConfCoef_Str + "% Jackknife UCL";
						VALARRAY5[2] = SForm.get_String(fp_Flag, NU_Jackknife_UCL);
						outputF.PrintLine(VALARRAY5, IARRAY5, FARRAY5, CARRAY5, JUSTARRAY5);
					}
					else
					{
						CARRAY2[0] = Color.Blue;
						VALARRAY2[0] = Rec_Str2;
						VALARRAY2[1] = SForm.get_String(fp_Flag, Rec_UCL2);
						VALARRAY2[2] = ConfCoef_Str + "% Jackknife UCL";
						VALARRAY2[3] = SForm.get_String(fp_Flag, NU_Jackknife_UCL);
						outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
					}
					if (Rec_Str3 == "")
					{
						CARRAY5[0] = Color.Black;
						VALARRAY5[0] = "";
						VALARRAY5[1] = ConfCoef_Str + "% Standard Bootstrap UCL";
						VALARRAY5[2] = SForm.get_String(fp_Flag, NU_Standard_Bootstrap_UCL);
						outputF.PrintLine(VALARRAY5, IARRAY5, FARRAY5, CARRAY5, JUSTARRAY5);
					}
					else
					{
						CARRAY2[0] = Color.Blue;
						VALARRAY2[0] = Rec_Str3;
						VALARRAY2[1] = SForm.get_String(fp_Flag, Rec_UCL3);
						VALARRAY2[2] = ConfCoef_Str + "% Standard Bootstrap UCL";
						VALARRAY2[3] = SForm.get_String(fp_Flag, NU_Standard_Bootstrap_UCL);
						outputF.PrintLine(VALARRAY2, IARRAY2, FARRAY2, CARRAY2, JUSTARRAY2);
					}
					CARRAY5[0] = Color.Black;
					// At 0.95, the Bootstrap-t and Hall's rows are highlighted for the bootstrap
					// codes. Each is reset to Black before the next row is printed.
					if (!ConfCoef_OTHER && (Table_of_UCL == UCL_Table.Bootstrap_T || Table_of_UCL == UCL_Table.Boot_T_OR_Halls))
					{
						CARRAY5[1] = (CARRAY5[2] = Color.Blue);
					}
					VALARRAY5[1] = "";
					VALARRAY5[1] = ConfCoef_Str + "% Bootstrap-t UCL";
					VALARRAY5[2] = SForm.get_String(fp_Flag, NU_Bootstrap_t_UCL);
					outputF.PrintLine(VALARRAY5, IARRAY5, FARRAY5, CARRAY5, JUSTARRAY5);
					CARRAY5[1] = (CARRAY5[2] = Color.Black);
					if (!ConfCoef_OTHER && (Table_of_UCL == UCL_Table.Halls_Bootstrap || Table_of_UCL == UCL_Table.Boot_T_OR_Halls))
					{
						CARRAY5[1] = (CARRAY5[2] = Color.Blue);
					}
					VALARRAY5[0] = "";
					VALARRAY5[1] = ConfCoef_Str + "% Hall's Bootstrap UCL";
					VALARRAY5[2] = SForm.get_String(fp_Flag, NU_Hall_Bootstrap_UCL);
					outputF.PrintLine(VALARRAY5, IARRAY5, FARRAY5, CARRAY5, JUSTARRAY5);
					CARRAY2[1] = (CARRAY2[3] = Color.Black);
					VALARRAY5[1] = ConfCoef_Str + "% Percentile Bootstrap UCL";
					VALARRAY5[2] = SForm.get_String(fp_Flag, NU_Percentile_Bootstrap_UCL);
					outputF.PrintLine(VALARRAY5, IARRAY5, FARRAY5, CARRAY5, JUSTARRAY5);
					VALARRAY5[1] = ConfCoef_Str + "% BCA Bootstrap UCL";
					VALARRAY5[2] = SForm.get_String(fp_Flag, NU_BCA_UCL);
					outputF.PrintLine(VALARRAY5, IARRAY5, FARRAY5, CARRAY5, JUSTARRAY5);
					// This follows the same ascending Chebyshev (Mean, Sd) order as the gamma
					// layout, but with no verdict text in the first cell.
					if (ConfCoef < 0.95)
					{
						CARRAY5[0] = Color.Black;
						VALARRAY5[0] = "";
						VALARRAY5[1] = ConfCoef_Str + "% Chebyshev(Mean, Sd) UCL";
						VALARRAY5[2] = SForm.get_String(fp_Flag, NU_Chebyshev_Mean_Sd_UCL);
						outputF.PrintLine(VALARRAY5, IARRAY5, FARRAY5, CARRAY5, JUSTARRAY5);
					}
					CARRAY5[0] = Color.Black;
					VALARRAY5[0] = "";
					VALARRAY5[1] = "95% Chebyshev(Mean, Sd) UCL";
					VALARRAY5[2] = SForm.get_String(fp_Flag, NU_Chebyshev_Mean_Sd_UCL_95);
					outputF.PrintLine(VALARRAY5, IARRAY5, FARRAY5, CARRAY5, JUSTARRAY5);
					if (ConfCoef > 0.95 && ConfCoef < 0.975)
					{
						VALARRAY5[1] = ConfCoef_Str + "% Chebyshev(Mean, Sd) UCL";
						VALARRAY5[2] = SForm.get_String(fp_Flag, NU_Chebyshev_Mean_Sd_UCL);
						outputF.PrintLine(VALARRAY5, IARRAY5, FARRAY5, CARRAY5, JUSTARRAY5);
					}
					if (!ConfCoef_OTHER && Table_of_UCL == UCL_Table.Cheb_Mean_SD_975)
					{
						CARRAY5[1] = (CARRAY5[2] = Color.Blue);
					}
					VALARRAY5[1] = "97.5% Chebyshev(Mean, Sd) UCL";
					VALARRAY5[2] = SForm.get_String(fp_Flag, NU_Chebyshev_Mean_Sd_UCL_975);
					outputF.PrintLine(VALARRAY5, IARRAY5, FARRAY5, CARRAY5, JUSTARRAY5);
					CARRAY5[1] = (CARRAY5[2] = Color.Black);
					if (ConfCoef > 0.975 && ConfCoef < 0.99)
					{
						VALARRAY5[1] = ConfCoef_Str + "% Chebyshev(Mean, Sd) UCL";
						VALARRAY5[2] = SForm.get_String(fp_Flag, NU_Chebyshev_Mean_Sd_UCL);
						outputF.PrintLine(VALARRAY5, IARRAY5, FARRAY5, CARRAY5, JUSTARRAY5);
					}
					if (!ConfCoef_OTHER && Table_of_UCL == UCL_Table.Cheb_Mean_SD_99)
					{
						CARRAY5[1] = (CARRAY5[2] = Color.Blue);
					}
					VALARRAY5[1] = "99% Chebyshev(Mean, Sd) UCL";
					VALARRAY5[2] = SForm.get_String(fp_Flag, NU_Chebyshev_Mean_Sd_UCL_99);
					outputF.PrintLine(VALARRAY5, IARRAY5, FARRAY5, CARRAY5, JUSTARRAY5);
					CARRAY5[1] = (CARRAY5[2] = Color.Black);
					if (ConfCoef > 0.99)
					{
						VALARRAY5[1] = ConfCoef_Str + "% Chebyshev(Mean, Sd) UCL";
						VALARRAY5[2] = SForm.get_String(fp_Flag, NU_Chebyshev_Mean_Sd_UCL);
						outputF.PrintLine(VALARRAY5, IARRAY5, FARRAY5, CARRAY5, JUSTARRAY5);
					}
				}
				// These warnings depend on flags set only in the suggestion switch, so they can
				// appear only at exactly 0.95. UCL_Exceeds_Max covers every suggested value, not
				// just the first.
				if (UCL_Exceeds_Max)
				{
					CARRAY[0] = Color.Red;
					VALARRAY[0] = "Recommended UCL exceeds the maximum observation";
					outputF.PrintLine(VALARRAY, IARRAY, FARRAY, CARRAY, JUSTARRAY);
				}
				if (Show_Bootstrap_Warning)
				{
					CARRAY[0] = Color.Red;
					VALARRAY[0] = "In Case Bootstrap t and/or Hall's Bootstrap yields an unreasonably large UCL value, use 97.5% or 99% Chebyshev (Mean, Sd) UCL";
					outputF.PrintLine(VALARRAY, IARRAY, FARRAY, CARRAY, JUSTARRAY);
				}
				// Printed only for the two codes that include H-UCL.
				if (show_H_UCL)
				{
					outputF.PrintBlankLine(6);
					outputF.PrintWarningLine("ProUCL computes and outputs H-statistic based UCLs for historical reasons only.");
					outputF.PrintWarningLine("H-statistic often results in unstable (both high and low) values of UCL95 as shown in examples in the Technical Guide.");
					outputF.PrintWarningLine("It is therefore recommended to avoid the use of H-statistic based 95% UCLs.");
					outputF.PrintWarningLine("Use of nonparametric methods are preferred to compute UCL95 for skewed data sets which do not follow a gamma distribution.");
				}
				// This note about the 95% suggestions is printed for every column that passes the
				// check, whatever the level.
				outputF.PrintBlankLine(6);
				outputF.PrintWarningLine("Note: Suggestions regarding the selection of a 95% UCL are provided to help the user to select the most appropriate 95% UCL.");
				outputF.PrintWarningLine("These recommendations are based upon the results of the simulation studies summarized in Singh, Singh, and Iaci (2002)");
				outputF.PrintWarningLine(" and Singh and Singh (2003).   For additional insight, the user may want to consult a statistician.");
				// Negative skewness adds a red note. A NaN skewness compares false, so the note is
				// skipped whenever skewness was reported as N/A.
				if (Skewness < 0.0)
				{
					outputF.PrintBlankLine(6);
					CARRAY[0] = Color.Red;
					VALARRAY[0] = "Note: For highly negative-skewed data, confidence limits";
					outputF.PrintLine(VALARRAY, IARRAY, FARRAY, CARRAY, JUSTARRAY);
					VALARRAY[0] = "(e.g., Chen, Johnson, Lognormal, and Gamma) may not be";
					outputF.PrintLine(VALARRAY, IARRAY, FARRAY, CARRAY, JUSTARRAY);
					VALARRAY[0] = "reliable.  Chen's and Johnson's methods provide";
					outputF.PrintLine(VALARRAY, IARRAY, FARRAY, CARRAY, JUSTARRAY);
					VALARRAY[0] = "adjustments for positvely skewed data sets.";
					outputF.PrintLine(VALARRAY, IARRAY, FARRAY, CARRAY, JUSTARRAY);
				}
				// The empty brown subheading closes this column's report. It is printed only in
				// the validated branch, so a column that fails the check ends with the blank line
				// after the general statistics.
				outputF.PrintSubHeading("", 12, Color.Brown);
			}
		}
	}
}
