/*
 * Builds normal Q-Q plot data for a data set with detect flags, picks a recommended UCL table
 * entry from the distribution family, sample size and spread, and prints a goodness-of-fit header.
 * The two plot methods clean the raw input with DC.ScoutFix, copy values and flags into new
 * arrays, sort them together, then take plot coordinates and summary statistics from GOF and GStat
 * and format them into an eight-line legend. The recommendation methods are static, private and
 * independent; each maps n and the data to a UCL_Table value, with NONE where a needed statistic
 * is NaN, not positive or cannot be computed. The header method writes the user's options as
 * two-column rows through an IOutputFormatter.
 */
using System;
using System.Drawing;

using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using ScoutLib;

namespace CyriRel
{
	public partial class StatsLibOutputFormatter
	{
		/// <summary>
		/// Non-detects are plotted at their reported value. xArray comes from GOF for n_full points
		/// and yArray from the sorted values. dxyArray returns the detect flags in the sorted
		/// order, so each point can be drawn by its detect status. varValTable is not read.
		/// </summary>
		public void menuMQQ_WND_DL(double[] raw_dataArray, double[] raw_detectArray, VarValTable varValTable, out double[] xArray, out double[] yArray, out double[] dxyArray, out string[] legendArray)
		{
			int i;
			int n_full;
			int nd, nn;
			double[] dataArray = null, idetectArray = null, full_qqy_forward_sorted_Array;
			double full_mean, full_standard_deviation;
			double full_slope, full_intercept, full_corr_coeff;
			string temp2, temp3, temp4, temp5, temp6;
			string[] noteArray = null;

			// ScoutFix supplies n_full and the cleaned arrays, and every later loop runs to n_full
			// rather than to the raw array length.
			DC.ScoutFix(raw_dataArray, raw_detectArray, out n_full, out dataArray, out idetectArray, out noteArray);
			nd = NDStat.get_Detect_Count(n_full, idetectArray);
			nn = NDStat.get_Nondetect_Count(n_full, idetectArray);
				
			dxyArray = new double[n_full];
			full_qqy_forward_sorted_Array = new double[n_full];

			// The copies keep dataArray in its original order, and dxyArray is filled here so the
			// flags can be reordered together with the values.
			for (i = 0; i < n_full; i++)
			{
				full_qqy_forward_sorted_Array[i] = dataArray[i];
				dxyArray[i] = idetectArray[i];
			}
			// Both arrays are passed together so that each flag stays with its own value once the
			// values are ordered, for example values {5, 2} with flags {1, 0} end up as {2, 5}
			// with {0, 1}.
			Sort.dualsort(0, n_full-1, full_qqy_forward_sorted_Array, dxyArray);

			xArray = GOF.get_Full_QQ_X_Array(n_full);
			yArray = GOF.get_Full_QQ_Y_Array(n_full, full_qqy_forward_sorted_Array);
			full_mean = GStat.calc_Mean(n_full, full_qqy_forward_sorted_Array);
			full_standard_deviation = GStat.calc_Standard_Deviation(n_full, full_mean, full_qqy_forward_sorted_Array);
			// Slope, intercept and correlation are computed from yArray and n_full alone, so they
			// rest on GOF's own choice of x positions for n_full points.
			full_slope = GOF.calc_Raw_QQ_Slope(n_full, yArray);
			full_intercept = GOF.calc_Raw_QQ_Intercept(n_full, yArray);
			full_corr_coeff = GOF.calc_Raw_QQ_Correlation_Coefficient(n_full, yArray);

			temp2 = "Mean = " + full_mean.ToString("F4");
			temp3 = "Sd = " + full_standard_deviation.ToString("F4");
			temp4 =	"Slope = "+ full_slope.ToString("F4");
			temp5 = "Intercept = " + full_intercept.ToString("F4");
			temp6 = "Correlation, R = " + full_corr_coeff.ToString("F4");

			// The legend has a fixed layout: counts in slots 0 to 2, then mean, sd, slope,
			// intercept and R with four decimals in slots 3 to 7.
			legendArray = new string[8];
			legendArray[0] = "Total Number of Data = " + n_full.ToString();
			legendArray[1] = "Number of Non-Detects = " + nn.ToString();
			legendArray[2] = "Number of Detects = " + nd.ToString();
			legendArray[3] = temp2;
			legendArray[4] = temp3;
			legendArray[5] = temp4;
			legendArray[6] = temp5;
			legendArray[7] = temp6;
		}

		/// <summary>
		/// Same as menuMQQ_WND_DL except that non-detects are halved before sorting, so the plotted
		/// points, mean, sd and fitted line all reflect half-detection-limit substitution.
		/// </summary>
		public void menuMQQ_WND_DL2(double[] raw_dataArray, double[] raw_detectArray, VarValTable varValTable, out double[] xArray, out double[] yArray, out double[] dxyArray, out string[] legendArray)
		{
			int i;
			int n_full;
			int nd, nn;
			double[] dataArray = null, idetectArray = null, full_qqy_forward_sorted_Array;
			double full_mean, full_standard_deviation;
			double full_slope, full_intercept, full_corr_coeff;
			string temp2, temp3, temp4, temp5, temp6;
			string[] noteArray = null;

			DC.ScoutFix(raw_dataArray, raw_detectArray, out n_full, out dataArray, out idetectArray, out noteArray);
			nd = NDStat.get_Detect_Count(n_full, idetectArray);
			nn = NDStat.get_Nondetect_Count(n_full, idetectArray);
				
			dxyArray = new double[n_full];
			full_qqy_forward_sorted_Array = new double[n_full];

			for (i = 0; i < n_full; i++)
			{
				dxyArray[i] = idetectArray[i];
				// Only a flag of exactly 1.0 keeps the value; any other flag halves it, so a
				// non-detect of 4.0 plots at 2.0. Halving before the sort can move such points
				// ahead of detects.
				if (idetectArray[i] == 1.0)
					full_qqy_forward_sorted_Array[i] = dataArray[i];
				else
					full_qqy_forward_sorted_Array[i] = dataArray[i] / 2.0;
			}
			Sort.dualsort(0, n_full-1, full_qqy_forward_sorted_Array, dxyArray);

			xArray = GOF.get_Full_QQ_X_Array(n_full);
			yArray = GOF.get_Full_QQ_Y_Array(n_full, full_qqy_forward_sorted_Array);
			full_mean = GStat.calc_Mean(n_full, full_qqy_forward_sorted_Array);
			full_standard_deviation = GStat.calc_Standard_Deviation(n_full, full_mean, full_qqy_forward_sorted_Array);
			full_slope = GOF.calc_Raw_QQ_Slope(n_full, yArray);
			full_intercept = GOF.calc_Raw_QQ_Intercept(n_full, yArray);
			full_corr_coeff = GOF.calc_Raw_QQ_Correlation_Coefficient(n_full, yArray);

			temp2 = "Mean = " + full_mean.ToString("F4");
			temp3 = "Sd = " + full_standard_deviation.ToString("F4");
			temp4 =	"Slope = "+ full_slope.ToString("F4");
			temp5 = "Intercept = " + full_intercept.ToString("F4");
			temp6 = "Correlation, R = " + full_corr_coeff.ToString("F4");

			legendArray = new string[8];
			legendArray[0] = "Total Number of Data = " + n_full.ToString();
			legendArray[1] = "Number of Non-Detects = " + nn.ToString();
			legendArray[2] = "Number of Detects = " + nd.ToString();
			legendArray[3] = temp2;
			legendArray[4] = temp3;
			legendArray[5] = temp4;
			legendArray[6] = temp5;
			legendArray[7] = temp6;
		}

		/// <summary>
		/// A recommended UCL equal to the maximum observation gives false; only a strictly larger
		/// UCL raises the warning.
		/// </summary>
		public static bool is_Max_Warning(double maximum_observation, double recommended_ucl_value)
		{
			return (recommended_ucl_value > maximum_observation);
		}

		#region Recommendation Code Methods
		/// <summary>
		/// Normal data yield Student_T whatever n and the values are.
		/// </summary>
		static UCL_Table calc_Recommendation_Code_Normal_Distribution(int n, double[] raw_data)
		{
			return UCL_Table.Student_T;
		}

		/// <summary>
		/// Chooses among gamma-based UCLs at 95% confidence using the shape estimate k_hat. For
		/// example k_hat 0.7 gives Approximate_Gamma when that UCL is positive, and k_hat 0.3 gives
		/// Adjusted_Gamma unless the NA flag for n is set.
		/// </summary>
		static UCL_Table calc_Recommendation_Code_Gamma_Distribution(int n, double[] raw_data)
		{
			double k_hat, approximate_gamma_UCL, adjusted_gamma_UCL, v_hat;
			bool no_adjusted_gamma_UCL = false;
			int distinct_count;

			distinct_count = Calc.Distinct_Count(n, raw_data);
				
			k_hat = GAM.calc_K_Hat(n, raw_data);
			if (double.IsNaN(k_hat)) 
				return UCL_Table.NONE;

			// With k_hat at 0.5 or above the adjusted UCL and its NA flag are never consulted.
			if (k_hat >= 0.5)
			{
				approximate_gamma_UCL = UCL.calc_Approximate_Gamma_UCL(n, 0.95, raw_data);
				if (double.IsNaN(approximate_gamma_UCL) || approximate_gamma_UCL <= 0.0)
				{
					return UCL_Table.NONE;
				}

				return UCL_Table.Approximate_Gamma;
			}

			// The flag depends only on n and the 0.95 level, not on the data, and is used by both
			// remaining branches.
			no_adjusted_gamma_UCL = Test.get_Adjusted_Gamma_UCL_NA_Flag(n, 0.95);

			if (k_hat >= 0.1)
			{
				if (no_adjusted_gamma_UCL)
				{
					approximate_gamma_UCL = UCL.calc_Approximate_Gamma_UCL(n, 0.95, raw_data);
					if (double.IsNaN(approximate_gamma_UCL) || approximate_gamma_UCL <= 0.0)
					{
						return UCL_Table.NONE;
					}

					return UCL_Table.Approximate_Gamma;
				}
				else
				{
					adjusted_gamma_UCL = UCL.calc_Adjusted_Gamma_UCL(n, 0.95, raw_data);
					if (double.IsNaN(adjusted_gamma_UCL) || adjusted_gamma_UCL <= 0.0)
					{
						return UCL_Table.NONE;
					}

					return UCL_Table.Adjusted_Gamma;
				}
			}

			else
			{
				// With k_hat below 0.1, fewer than 15 points lead to bootstrap choices, which need
				// at least 5 distinct values; a NaN or zero v_hat narrows the choice to
				// Bootstrap_T.
				v_hat = Calc.V_Hat(n, raw_data);
				if (n < 15)
				{
					if (distinct_count < 5)
					{
						return UCL_Table.NONE;
					}

					if (double.IsNaN(v_hat) || v_hat == 0.0)
					{
						return UCL_Table.Bootstrap_T;
					}

					return UCL_Table.Boot_T_OR_Halls;
				}

				else
				{
					// In this branch Adjusted_Gamma is returned without calculating the adjusted
					// UCL itself.
					if (no_adjusted_gamma_UCL)
					{
						approximate_gamma_UCL = UCL.calc_Approximate_Gamma_UCL(n, 0.95, raw_data);
						if (double.IsNaN(approximate_gamma_UCL) || approximate_gamma_UCL <= 0.0)
						{
							return UCL_Table.NONE;
						}

						return UCL_Table.Approximate_Gamma;
					}

					else
					{
						return UCL_Table.Adjusted_Gamma;
					}
				}
			}
		}

		/// <summary>
		/// Uses the standard deviation of the log data in bands 0.5 wide: within each band, smaller
		/// n gives a higher Chebyshev level (99, then 97.5, then 95), and large n gives H-UCL.
		/// Where Test.can_Calc_H_UCL reports false, each H-UCL or Hall's bootstrap outcome becomes
		/// NONE.
		/// </summary>
		static UCL_Table calc_Recommendation_Code_Lognormal_Distribution(int n, double[] raw_data)
		{
			bool no_HUCL;
			int distinct_count;
			double sd;
			double[] pos_log_data;

			distinct_count = Calc.Distinct_Count(n, raw_data);
			no_HUCL = !Test.can_Calc_H_UCL(n, 0.95, raw_data);

			pos_log_data = Transform.get_Log_Transformed_Array(n, raw_data);
			sd = GStat.calc_Standard_Deviation(n, pos_log_data);
			
			// A failed log transform or a NaN standard deviation ends the selection with NONE.
			if (pos_log_data == null || double.IsNaN(sd)) 
			{
				return UCL_Table.NONE;
			}

			// Bands are tested in rising order with strict bounds, so sd 0.5 falls in the second
			// band. For example sd 2.2 with n 45 passes the bands below 2.5, is not under 20 and
			// is under 50, giving Cheb_Mean_SD_975.
			if (sd < 0.5)
			{
				if (no_HUCL)
				{
					return UCL_Table.Student_T_OR_Modified_T;
				}

				return UCL_Table.Student_T_OR_Modified_T_OR_HUCL;
			}

			if (sd < 1.0)
			{
				if (no_HUCL)
				{
					return UCL_Table.NONE;
				}

				return UCL_Table.HUCL;
			}

			if (sd < 1.5)
			{
				if (n < 25)
				{
					return UCL_Table.Cheb_Mean_SD_95;
				}

				if (no_HUCL)
				{
					return UCL_Table.NONE;
				}

				return UCL_Table.HUCL;
			}

			if (sd < 2.0)
			{
				if (n < 20)
				{
					return UCL_Table.Cheb_Mean_SD_99;
				}

				if (n < 50)
				{
					return UCL_Table.Cheb_Mean_SD_95;
				}

				if (no_HUCL)
				{
					return UCL_Table.NONE;
				}

				return UCL_Table.HUCL;
			}

			if (sd < 2.5)
			{
				if (n < 20)
				{
					return UCL_Table.Cheb_Mean_SD_99;
				}

				if (n < 50)
				{
					return UCL_Table.Cheb_Mean_SD_975;
				}

				if (n < 70)
				{
					return UCL_Table.Cheb_Mean_SD_95;
				}

				if (no_HUCL)
				{
					return UCL_Table.NONE;
				}

				return UCL_Table.HUCL;
			}

			if (sd < 3.0)
			{
				if (n < 30)
				{
					return UCL_Table.Cheb_Mean_SD_99;
				}

				if (n < 70)
				{
					return UCL_Table.Cheb_Mean_SD_975;
				}

				if (n < 100)
				{
					return UCL_Table.Cheb_Mean_SD_95;
				}

				if (no_HUCL)
				{
					return UCL_Table.NONE;
				}

				return UCL_Table.HUCL;
			}

			// In this band fewer than 15 points switch to Hall's bootstrap rather than a Chebyshev
			// bound.
			if (sd < 3.5)
			{
				if (n < 15)
				{
					if (no_HUCL)
					{
						return UCL_Table.NONE;
					}

					return UCL_Table.Halls_Bootstrap;
				}

				if (n < 50)
				{
					return UCL_Table.Cheb_Mean_SD_99;
				}

				if (n < 100)
				{
					return UCL_Table.Cheb_Mean_SD_975;
				}

				if (n < 150)
				{
					return UCL_Table.Cheb_Mean_SD_95;
				}

				if (no_HUCL)
				{
					return UCL_Table.NONE;
				}

				return UCL_Table.HUCL;
			}

			// For sd of 3.5 or more, under 100 points gives Hall's bootstrap when H-UCL can be
			// computed, otherwise NONE; 100 points or more give Cheb_Mean_SD_99.
			if (n < 100)
			{
				if (no_HUCL)
				{
					return UCL_Table.NONE;
				}

				return UCL_Table.Halls_Bootstrap;
			}

			return UCL_Table.Cheb_Mean_SD_99;
		}

		/// <summary>
		/// Log-transformable data with more than one distinct value are classified by the standard
		/// deviation of their logs, much as in the lognormal case but without H-UCL. Small samples
		/// in the wider bands get Hall's bootstrap, or NONE with fewer than 5 distinct values or a
		/// zero v_hat.
		/// </summary>
		static UCL_Table calc_Recommendation_Code_NonParametric_Distribution(int n, double[] raw_data)
		{
			bool no_HUCL_UCL;
			int distinct_count;
			double sd;
			double v_hat;

			distinct_count = Calc.Distinct_Count(n, raw_data);
			no_HUCL_UCL = !Test.can_Calc_H_UCL(n, 0.95, raw_data);
			v_hat = Calc.V_Hat(n, raw_data);

			// A single distinct value skips the log branch.
			if (Test.is_Log_Transformable(n, raw_data) && distinct_count > 1)
			{
				double[] temp;
				temp = Transform.get_Log_Transformed_Array(n, raw_data);
				if (temp == null)
				{
					return UCL_Table.NONE;
				}

				sd = GStat.calc_Standard_Deviation(n, temp);
				// Bounds at 0.5 and 1.0 are inclusive here, unlike the lognormal rule, so sd
				// exactly 0.5 gives Student_T_OR_Modified_T and sd 1.0 gives Cheb_Mean_SD_95.
				if (sd <= 0.5)
				{
					return UCL_Table.Student_T_OR_Modified_T;
				}

				if (sd <= 1.0)
				{
					return UCL_Table.Cheb_Mean_SD_95;
				}

				if (sd < 1.5)
				{
					if (n < 10)
					{
						if (distinct_count < 5 || v_hat == 0.0)
						{
							return UCL_Table.NONE;
						}

						return UCL_Table.Halls_Bootstrap;
					}

					if (n < 25)
					{
						return UCL_Table.Cheb_Mean_SD_95;
					}

					return UCL_Table.Cheb_Mean_SD_95;
				}

				if (sd < 2.0)
				{
					if (n < 10)
					{
						if (distinct_count < 5  || v_hat == 0.0)
						{
							return UCL_Table.NONE;
						}

						return UCL_Table.Halls_Bootstrap;
					}

					if (n < 20)
					{
						return UCL_Table.Cheb_Mean_SD_99;
					}

					if (n < 50)
					{
						return UCL_Table.Cheb_Mean_SD_95;
					}

					return UCL_Table.Cheb_Mean_SD_95;
				}

				if (sd < 2.5)
				{
					if (n < 10)
					{
						if (distinct_count < 5 || v_hat == 0.0)
						{
							return UCL_Table.NONE;
						}

						return UCL_Table.Halls_Bootstrap;
					}

					if (n < 20)
					{
						return UCL_Table.Cheb_Mean_SD_99;
					}

					if (n < 50)
					{
						return UCL_Table.Cheb_Mean_SD_975;
					}

					if (n < 70)
					{
						return UCL_Table.Cheb_Mean_SD_95;
					}

					return UCL_Table.Cheb_Mean_SD_95;
				}

				if (sd < 3.0)
				{
					if (n < 10)
					{
						if (distinct_count < 5 || v_hat == 0.0)
						{
							return UCL_Table.NONE;
						}

						return UCL_Table.Halls_Bootstrap;
					}

					if (n < 30)
					{
						return UCL_Table.Cheb_Mean_SD_99;
					}

					if (n < 70)
					{
						return UCL_Table.Cheb_Mean_SD_975;
					}

					if (n < 100)
					{
						return UCL_Table.Cheb_Mean_SD_95;
					}

					return UCL_Table.Cheb_Mean_SD_95;
				}

				// In this band the bootstrap cutoff rises from 10 to 15 points.
				if (sd < 3.5)
				{
					if (n < 15)
					{
						if (distinct_count < 5 || v_hat == 0.0)
						{
							return UCL_Table.NONE;
						}

						return UCL_Table.Halls_Bootstrap;
					}

					if (n < 50)
					{
						return UCL_Table.Cheb_Mean_SD_99;
					}

					if (n < 100)
					{
						return UCL_Table.Cheb_Mean_SD_975;
					}

					if (n < 150)
					{
						return UCL_Table.Cheb_Mean_SD_95;
					}

					return UCL_Table.Cheb_Mean_SD_95;
				}

				if (n < 100)
				{
					if (distinct_count < 5 || v_hat == 0.0)
					{
						return UCL_Table.NONE;
					}

					return UCL_Table.Halls_Bootstrap;
				}

				return UCL_Table.Cheb_Mean_SD_99;
			}

			// Data that cannot be log-transformed, or that hold a single distinct value, get
			// Cheb_Mean_SD_95.
			return UCL_Table.Cheb_Mean_SD_95;
		}
		#endregion

		/// <summary>
		/// Each row is two cells 3 and 9 units wide, with a right-aligned label and a left-aligned
		/// value. The casts require varValTable to hold a bool under b_FULL_PRECISION and a double
		/// under d_GOF_STATS_FULL_CC; other types make the unboxing throw.
		/// </summary>
		public void menuGOF_FULL_Stats_Header(string fileName, IOutputFormatter outputF, VarValTable varValTable)
		{
			// The one object array is refilled and reused for every printed row.
			object[] o = new object[2];
			int[] widthArray = new int[] { 3, 9 };

			FontStyle[] headerFontArray = new FontStyle[] { FontStyle.Bold, FontStyle.Bold };
			FontStyle[] optionsFontArray = new FontStyle[] { FontStyle.Regular, FontStyle.Regular };
			Color[] headerColorArray = new Color[] { Color.Brown, Color.Brown };
			Color[] optionsColorArray = new Color[] { Color.Black, Color.Black };

			double gof_stats_full_cc;

			char[] alignArray = new char[2];
			alignArray[0] = 'r';
			alignArray[1] = 'l';

			o[0] = "";
			o[1] = "Goodness-of-Fit Test Statistics for Full Data Sets without Non-Detects";
			outputF.PrintLine(o, widthArray, headerFontArray, headerColorArray, alignArray);

			// This row uses the bold header fonts with black text, marking the options section
			// apart from the brown title.
			o[0] = "User Selected Options";
			o[1] = "";
			outputF.PrintLine(o, widthArray, headerFontArray, optionsColorArray, alignArray);

			o[0] = "From File   ";
			o[1] = fileName;
			outputF.PrintLine(o, widthArray, optionsFontArray, optionsColorArray, alignArray);

			o[0] = "Full Precision   ";
			o[1] = (bool)varValTable[VAR.b_FULL_PRECISION] ? "ON" : "OFF";
			outputF.PrintLine(o, widthArray, optionsFontArray, optionsColorArray, alignArray);

			gof_stats_full_cc = (double)varValTable[VAR.d_GOF_STATS_FULL_CC];
			o[0] = "Confidence Coefficient   ";
			// Trim removes any padding SForm adds around the number, so the value sits flush with
			// the left-aligned column.
			o[1] = SForm.get_String(false, gof_stats_full_cc).Trim();
			outputF.PrintLine(o, widthArray, optionsFontArray, optionsColorArray, alignArray);
			// The empty brown heading closes the header block before further output.
			outputF.PrintHeading("", 12, Color.Brown);
		}
	}
}
