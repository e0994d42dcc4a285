using System;

namespace ScoutLib
{
	/// <summary>
	/// Static collection of upper (and one lower) confidence limit routines; every method returns
	/// NaN rather than throwing when its inputs cannot support the statistic.
	/// </summary>
	public class UCL
	{
		/// <summary>
		/// Description: <br></br>
		/// Source: Manual Eqn 9-2<br></br>
		/// </summary>
		/// <param name="n">Number of Detected Values</param>
		/// <param name="ConfCoef">Confidence Coefficient</param>
		/// <param name="mean">Mean of the detects</param>
		/// <param name="vari">Variance of the detects</param>
		/// <returns>Calculates a Student t upper confidence limit.</returns>
		public static double calc_Student_T_UCL(int n, double ConfCoef,
				double mean, double vari)
		{
			double alpha = 0.0f;
			double upltl = 0.0f;

			if (n < 2)
			{
				// A t cutoff needs at least one degree of freedom.
				return (double.NaN);
			}

			alpha = Calc.T_Cutoff(n, ConfCoef);
			if (double.IsNaN(alpha))
			{
				return (double.NaN);
			}

			upltl = mean + alpha * Math.Sqrt(vari / n);
			return (upltl);
		} /* Original Source: Statpac */

		/// <summary>
		/// Description: Calculates a Central Limit Theorem Adjusted UCL.<br></br>
		/// Source: Code adapted from Calc_Adj Stats.
		/// </summary>
		/// <param name="n">Number of Detected Values</param>
		/// <param name="ConfCoef">Confidence Coefficient</param>
		/// <param name="mean">Mean of the detects</param>
		/// <param name="stdv">Standard deviation of the detects</param>
		/// <param name="data">Data array</param>
		/// <returns></returns>
		public static double calc_Adjusted_CLT_UCL(int n, double ConfCoef,
				double mean, double stdv, double[] data)
		{
			double z_criticalx = 0.0f;
			double model_coefx = 0.0f;
			double varix = 0.0f;
			double upltl = 0.0f;

			z_criticalx = Calc.Z_Cutoff(ConfCoef);
			if (double.IsNaN(z_criticalx))
			{
				return (double.NaN);
			}

			varix = stdv * stdv;
			model_coefx = Calc.ModCon_Value(n, stdv, z_criticalx, data);
			// The coefficient from Calc.ModCon_Value replaces the plain z cutoff to adjust for
			// skewness.
			upltl = mean + model_coefx * Math.Sqrt(varix / n);
			return (upltl);
		}

		/// <summary>
		/// Description: <br></br>
		/// Source: Code adapted from Calc_Adj_Stats.
		/// </summary>
		/// <param name="n">Number of Detected Values</param>
		/// <param name="ConfCoef">Confidence Coefficient</param>
		/// <param name="mean">Mean of the detects</param>
		/// <param name="vari">Variance of the detects</param>
		/// <param name="data">Data array</param>
		/// <returns></returns>
		public static double calc_Modified_T_UCL(int n, double ConfCoef,
				double mean, double vari, double[] data)
		{
			double alpha;
			double cuberootn = 0.0f;
			double meanhat;
			double upltl;

			alpha = Calc.T_Cutoff(n, ConfCoef);
			if (double.IsNaN(alpha))
			{
				return (double.NaN);
			}

			cuberootn = Calc.Sum_Cubed(n, data);
			if (double.IsNaN(cuberootn))
			{
				return (double.NaN);
			}

			// Skewness-adjusted mean: the third-moment term from Calc.Sum_Cubed divided by 6 *
			// variance * n; a zero variance makes it infinite.
			meanhat = mean + (cuberootn / (6.0 * vari * n));
			upltl = meanhat + alpha * Math.Sqrt(vari / n);
			return (upltl);
		}

		/// <summary>
		/// Description: Calculates the Chebyshev upper confidence limit on
		/// the minimum variance unbiased estimate of the mean. <br></br>
		/// Source: EPA Background sn nd Examples, Second Draft January 1992, 
		/// Volumne 2, p. 7-44 and Appendix F.
		/// </summary>
		/// <param name="ConfCoef">Confidence Coefficient</param>
		/// <param name="mvue_mean">M.V.U.E. Mean</param>
		/// <param name="mvue_sem">M.V.U.E. Standard Error of the Mean</param>
		/// <returns>Chebyshev Upper Confidence Limit</returns>
		public static double calc_MVUE_Chebyshev_UCL(double ConfCoef,
				double mvue_mean, double mvue_sem)
		{
			double kappax;
			double upltl;

			if ((ConfCoef <= 0) || (ConfCoef >= 1))
			{
				return (double.NaN);
			}

			if (double.IsNaN(mvue_mean))
			{
				return (double.NaN);
			}

			if (double.IsNaN(mvue_sem))
			{
				return (double.NaN);
			}

			// Chebyshev multiplier sqrt(1 / (1 - ConfCoef) - 1); 0.95 gives about 4.36, and the
			// range check above keeps the root real and finite.
			kappax = Math.Sqrt((1.0 / (1.0 - ConfCoef)) - 1.0);
			upltl = mvue_mean + kappax * mvue_sem;
			return (upltl);
		}

		/// <summary>
		/// Description: Calculates the Chebyshev upper confidence limit 
		/// from the raw data. <br></br>
		/// Source: EPA Background sn nd Examples, Second Draft January 1992, 
		/// Volumne 2, p. 7-44 and Appendix F.
		/// </summary>
		/// <param name="n">Number of Detected Values</param>
		/// <param name="ConfCoef">Confidence Coefficient</param>
		/// <param name="raw_data">Array of raw data values</param>
		/// <returns>Chebyshev Upper Confidence Limit</returns>
		public static double calc_MVUE_Chebyshev_UCL(int n, double ConfCoef, double[] raw_data)
		{
			double meanx = GStat.calc_Meanx(n, raw_data);
			double varix = GStat.calc_Varx(n, raw_data);
			double mvue_mean = MVUE.calc_MVUE_Mean(n, meanx, varix);
			double mvue_sem = MVUE.calc_MVUE_SE_of_Mean(n, meanx, varix);
			double kappax;
			double upltl;

			if ((ConfCoef <= 0) || (ConfCoef >= 1))
			{
				return (double.NaN);
			}

			if (double.IsNaN(mvue_mean))
			{
				return (double.NaN);
			}

			if (double.IsNaN(mvue_sem))
			{
				return (double.NaN);
			}

			kappax = Math.Sqrt((1.0 / (1.0 - ConfCoef)) - 1.0);
			upltl = mvue_mean + kappax * mvue_sem;
			return (upltl);
		} /* Original Source: EPA Background Document and Examples, 
			Second Draft January 1992, Volume 2, page 7-44 and Appendix F */

		/// <summary>
		/// Description: <br></br>
		/// </summary>
		/// <param name="n"></param>
		/// <param name="nboot"></param>
		/// <param name="ConfCoef"></param>
		/// <param name="data"></param>
		/// <returns></returns>
		public static double calc_Halls_Bootstrap_UCL(int n, int nboot, double ConfCoef,
			double[] data)
		{
			int boot_count = 0;
			int i;
			int idx;
			int point;
			double array_sum = 0;
			double cube_root_total = 0;
			double mean;
			double boot_mean;
			double stdv = 0;
			double ts_hall = 0;
			double v_hat;
			double boot_n_1;
			double g_hall = 0;
			double stdv_hall;
			double m_hall = 0;
			double x_sq_total = 0;
			double xx;
			double xx_2;
			double signx;
			double ucl;
			double[] array = new double[n];
			double[] ts_array = new double[nboot];

			Random rand = Utility.Rand();

			// Fewer than 100 resamples make the tail index below too coarse, and with nboot under
			// 20 at ConfCoef 0.95 the index would go negative.
			if (nboot < 100)
			{
				return (Double.NaN);
			}

			if ((ConfCoef <= 0) || (ConfCoef >= 1))
			{
				return (Double.NaN);
			}

			if (n < 5)
			{
				return (Double.NaN);
			}

			// At least four distinct values are required so resamples can vary and the skewness
			// terms are defined.
			if (Calc.Distinct_Count(n, data) < 4)
			{
				return (Double.NaN);
			}

			mean = GStat.calc_Mean(n, data);
			if (double.IsNaN(mean))
			{
				return (double.NaN);
			}

			stdv = GStat.calc_Standard_Deviation(n, mean, data);
			if (double.IsNaN(stdv))
			{
				return (double.NaN);
			}

			v_hat = Calc.V_Hat(n, data);
			if (double.IsNaN(v_hat))
			{
				return (double.NaN);
			}

			// Computed once outside the loop because it depends only on n; with n = 5 it is 4 * 3
			// = 12.
			boot_n_1 = (n - 1.0) * (double)(n - 2);

			// Only resamples that pass Test.is_Difference are counted, so the loop repeats until
			// nboot accepted samples exist; a data set that can never pass would keep this loop
			// running, which the distinct-count check above is meant to rule out.
			do
			{
				ts_array[boot_count] = 0;

				for (i = 0; i < n; ++i)
				{
					idx = rand.Next(0, n);
					array[i] = data[idx];
				} /* for i = 0 */

				if (Test.is_Difference(n, array) == true)
				{
					array_sum = 0;

					for (i = 0; i < n; ++i)
					{
						array_sum = array_sum + array[i];
					}

					boot_mean = array_sum / n;
					x_sq_total = 0;
					cube_root_total = 0;

					for (i = 0; i < n; ++i)
					{
						x_sq_total = x_sq_total + Math.Pow(array[i] - boot_mean, 2.0);
						cube_root_total = cube_root_total + Math.Pow(array[i] - boot_mean, 3.0);
					} /* for i */

					stdv_hall = Math.Sqrt(x_sq_total / (n - 1.0));
					// Skewness of the resample, scaled by n / ((n - 1)(n - 2)) and then by the
					// cubed resample standard deviation.
					m_hall = cube_root_total * n / boot_n_1;
					m_hall = m_hall / Math.Pow(stdv_hall, 3.0);

					if (boot_mean != mean)
					{
						ts_hall = (boot_mean - mean) / stdv_hall;
					} /* if boot_mean != mean */
					else
					{
						// An exact match between the resample mean and the sample mean would give
						// a zero statistic; a tiny positive value is stored instead so the
						// correction terms stay defined.
						ts_hall = 1e-08;
					} /* else set ts_hall to a very small number so that the program 
					   doesn't crash */

					ts_array[boot_count] = ts_hall +
							(m_hall * ts_hall * ts_hall / 3.0) +
							(m_hall * m_hall * ts_hall * ts_hall * ts_hall / 27.0) +
							(m_hall / (6.0 * n));

					++boot_count;
				} /* if Test.is_Difference == true */

			} while (boot_count < nboot);

			// The bootstrap statistics are sorted ascending so a lower-tail order statistic can be
			// picked by index; e.g. nboot = 1000 and ConfCoef = 0.95 gives point = (int)(1000 *
			// 0.05 - 1) = 49, the 50th smallest value.
			Sort.bobsort(ts_array, 0, nboot - 1);

			/* there's no real good way to verify this adjustment - 1 formula
					always seems to work */
			point = (int)(nboot * (1.0 - ConfCoef) - 1);
			g_hall = ts_array[point];
			xx = 1 + v_hat * (g_hall - (v_hat / (6.0 * n)));

			// Math.Pow returns NaN for a negative base with a fractional exponent, so the cube
			// root is taken of the absolute value and the sign restored; e.g. xx = -8 gives -2,
			// and xx_2 = -3.
			signx = (xx > 0) ? (1) : (-1);
			xx_2 = signx * Math.Pow(Math.Abs(xx), 1.0 / 3.0) - 1;
			stdv_hall = 3 * xx_2 / v_hat;
			if (v_hat == 0)
			{
				return 0; /* over ride for old data sets that only have 1
							detect */
			}

			// The lower-tail quantile is subtracted, so a negative transformed value raises the
			// limit above the mean.
			ucl = mean - stdv_hall * stdv;
			return (ucl);
		}

		/// <summary>
		/// Description: Calculates the approximate UCL for a Gamma distribution. <br></br>
		/// Source: Singh A., Singh A.K., and Engelhardt M., (1997), 
		/// The lognormal Distribution in Environmental Applications, EPA/600 Revision 0, EPA/600/R-97/006,December 1997
		/// </summary>
		/// <param name="n">Integer number of measurements</param>
		/// <param name="ConfCoef">Confidence Coefficient</param>
		/// <param name="data">Data array of size n</param>
		/// <returns>A upper confidence limit based on a gamma distribution.</returns>
		public static double calc_Approximate_Gamma_UCL(int n, double ConfCoef, double[] data)
		{
			double nu_star;
			double k_star;
			double mean;
			double percentile;
			double ucl;

			mean = GStat.calc_Mean(n, data);
			k_star = GAM.calc_K_Star(n, data);
			nu_star = GAM.calc_NU_Star(n, k_star);
			percentile = 0.0;

			percentile = Calc.Chi_Quantile(nu_star, ConfCoef);

			// Gamma limit 2 n mean k / chi-square quantile with nu degrees of freedom.
			ucl = 2.0 * n * mean * k_star / percentile;
			return (ucl);
		}

		/// <summary>
		/// Description: Calculates the adjusted UCL for a Gamma distribution. <br></br>
		/// Source: Singh A., Singh A.K., and Engelhardt M., (1997), 
		/// The lognormal Distribution in Environmental Applications, EPA/600 Revision 0, EPA/600/R-97/006,December 1997
		/// </summary>
		/// <param name="n">Integer number of measurements</param>
		/// <param name="ConfCoef">Confidence Coefficient</param>
		/// <param name="data">Data array of size n</param>
		/// <returns>A upper confidence limit based on a gamma distribution.</returns>
		public static double calc_Adjusted_Gamma_UCL(int n, double ConfCoef, double[] data)
		{
			double k_star = 0.0f;
			double nu_star = 0.0f;
			double beta = 0.0f;
			double mean = 0.0f;
			double percentile = 0.0f;
			double ucl = 0.0f;

			if (data == null)
			{
				return double.NaN;
			}

			mean = GStat.calc_Mean(n, data);
			k_star = GAM.calc_K_Star(n, data);
			nu_star = GAM.calc_NU_Star(n, k_star);
			beta = Calc.Crit_Beta(n, ConfCoef);
			// The adjusted form uses the critical level beta for this n instead of ConfCoef
			// itself.
			percentile = Calc.Chi_Quantile(nu_star, 1.0 - beta);

			ucl = 2.0 * n * mean * k_star / percentile;
			return (ucl);  /* Original Source: Singh */
		}

		/// <summary>
		/// Description: <br></br>
		/// Source: Nonparametric Statistical Methods, 2nd edition, Section 9.3, page 269.
		/// </summary>
		/// <param name="n">Integer number of measurements</param>
		/// <param name="nboot">Integer number of bootstrap simulations</param>
		/// <param name="ConfCoef">Confidence Coefficient</param>
		/// <param name="data">Data array of size n</param>
		/// <returns></returns>
		public static double calc_BCA_Bootstrap_UCL(int n, int nboot, double ConfCoef, double[] data)
		{
			int nlow = 0;
			int kk;
			int point;
			int i, j;
			int ii = 0;
			double theta, x, jknife_mean, boot_sum;
			double tmp1, tmp2;
			double z0, zalpha_prime;
			double alpha_prime_low;
			double skewness = 0.0f;
			double sqr_sum = 0.0f;
			double sum_cube = 0.0f;
			double tmp_diff;
			double[] array = new double[n];
			double[] jarray = new double[n];
			double[] boot_mean = new double[nboot];
			Random rand = Utility.Rand();

			if (nboot < 100)
			{
				return (Double.NaN);
			}

			if ((ConfCoef <= 0) || (ConfCoef >= 1))
			{
				return (Double.NaN);
			}

			if (n < 5)
			{
				return (Double.NaN);
			}

			if (Calc.Distinct_Count(n, data) < 4)
			{
				return (Double.NaN);
			}

			theta = GStat.calc_Mean(n, data);
			if (double.IsNaN(theta))
			{
				return (double.NaN);
			}

			/* skewness code */
			for (i = 0; i < n; ++i)
			{
				x = 0;
				for (j = 0; j < n; ++j)
				{
					// Leave-one-out means: jarray[i] is the mean of all values except data[i],
					// giving the jackknife estimate of acceleration.
					if (j != i)
					{
						x = x + data[j];
					}
				} /* for j */

				jarray[i] = x / (n - 1);
			} /* for i */

			x = 0;
			for (i = 0; i < n; ++i)
			{
				x = x + jarray[i];
			}

			jknife_mean = x / n;

			for (i = 0; i < n; ++i)
			{
				tmp_diff = jknife_mean - jarray[i];
				sum_cube = sum_cube + Math.Pow(tmp_diff, 3.0);
				sqr_sum = sqr_sum + Math.Pow(tmp_diff, 2.0);
			}

			// Acceleration estimate a = sum(d^3) / (6 * (sum(d^2))^1.5); if every leave-one-out
			// mean is equal this divides 0 by 0 and yields NaN.
			sqr_sum = 6.0 * Math.Pow(sqr_sum, 1.5);

			skewness = sum_cube / sqr_sum;

			/* skewness code */
			kk = 0;
			do
			{
				boot_mean[kk] = 0;
				boot_sum = 0;

				for (i = 0; i < n; ++i)
				{
					ii = rand.Next(0, n);
					array[i] = data[ii];
					boot_sum = boot_sum + array[i];
				} /* for i 
				 ** generate a bootstrap sample
				 */

				if (Test.is_Difference(n, array))
				{
					boot_mean[kk] = boot_sum / n;

					// Counts resamples whose mean falls below the sample mean; the proportion
					// drives the bias correction z0.
					if (boot_mean[kk] < theta)
					{
						++nlow;
					}
					++kk;
				} /* if Test.is_Difference == true */
			} while (kk < nboot);

			// With nlow / nboot = 0.5 the quantile is 0 and no bias correction is applied.
			z0 = Calc.Normal_Quantile(1.0 - (nlow / (double)nboot));

			tmp1 = Calc.Normal_Quantile(1.0 - ConfCoef);
			tmp2 = z0 + tmp1;
			// BCa adjusted quantile z0 + (z0 + z) / (1 - a(z0 + z)); tmp1 is the lower-tail normal
			// quantile for 1 - ConfCoef.
			zalpha_prime = z0 + tmp2 * (1.0 / (1.0 - skewness * tmp2));

			// Both branches give the normal CDF of zalpha_prime; the negative branch uses
			// symmetry, 1 - CDF(-z).
			alpha_prime_low = zalpha_prime >= 0 ?
				Calc.Normal_CDF(zalpha_prime) :
				1.0 - Calc.Normal_CDF(-zalpha_prime);

			Sort.bobsort(boot_mean, 0, nboot - 1);

			/* there's no real good way to verify this adjustment - 1 formula
					always seems to work */
			point = (int)(nboot * alpha_prime_low - 1);
			// A small adjusted probability can make the index negative, for example
			// alpha_prime_low below 1 / nboot; NaN is returned instead of indexing out of range.
			if (point < 0)
			{
				return double.NaN;
			}
			return (boot_mean[point]);
		}

		/// <summary>
		/// Description: <br></br>
		/// Source: Nonparametric Statistical Methods, section 9.3, page 269.
		/// </summary>
		/// <param name="n">Integer number of measurements</param>
		/// <param name="nboot">Integer number of bootstrap simulations</param>
		/// <param name="ConfCoef">Confidence Coefficient</param> 
		/// <param name="data">Data array of size n</param>
		/// <param name="detects">Censorship array of size n</param>
		/// <returns></returns>
		public static double calc_Kaplan_Meier_BCA_UCL(int n, int nboot,
				double ConfCoef, double[] data, double[] detects)
		{
			int nlow = 0;
			int kk, temp;
			int point;
			int i, j;
			double theta, temp_mean, boot_sum;
			double tmp1, tmp2;
			double z0, zalpha_prime;
			double alpha_prime_low;
			double skewness = 0.0f;
			double sqr_sum = 0.0f;
			double sum_cube = 0.0f;
			double jknife_mean = 0;
			double[] boot_mean = new double[nboot];
			double tmp_diff;

			Random rand = Utility.Rand();

			if (nboot < 100)
			{
				return (Double.NaN);
			}

			if ((ConfCoef <= 0) || (ConfCoef >= 1))
			{
				return (Double.NaN);
			}

			if (n < 5)
			{
				return (Double.NaN);
			}

			// Allocated after the n < 5 check, so an n of 0 or 1 never reaches the n - 1 length
			// arrays.
			double[] array = new double[n];
			double[] detects_array = new double[n];
			double[] jarray = new double[n - 1];
			double[] jdetect = new double[n - 1];
			double[] jkmars = new double[n];

			/* 
			 * 1. get the KM mean
			 */
			if (Calc.Distinct_Count(n, data) < 4)
			{
				return (Double.NaN);
			}

			theta = KM.calc_Kaplan_Meier_Mean(n, data, detects);
			if (double.IsNaN(theta))
			{
				return (double.NaN);
			}

			/* 
			 * skewness code 
			 * 2. get the KM mean of the jackkknife samples
			 */
			jknife_mean = 0;
			// Each jackknife sample drops observation i together with its detect flag, so the
			// pairs stay aligned for the Kaplan-Meier mean.
			for (i = 0; i < n; ++i)
			{
				temp = 0;
				for (j = 0; j < n; ++j)
				{
					if (j != i)
					{
						jarray[temp] = data[j];
						jdetect[temp] = detects[j];
						temp = temp + 1;
					}
				} /* for j */

				jkmars[i] = KM.calc_Kaplan_Meier_Mean((n - 1), jarray, jdetect);
				jknife_mean = jknife_mean + jkmars[i];
			} /* for i */

			jknife_mean = jknife_mean / n;

			/*
			 * 3. get the sum_cube and sqr_sum
			 */
			for (i = 0; i < n; ++i)
			{
				tmp_diff = jknife_mean - jkmars[i];
				sum_cube = sum_cube + Math.Pow(tmp_diff, 3.0);
				sqr_sum = sqr_sum + Math.Pow(tmp_diff, 2.0);
			}

			sqr_sum = 6.0 * Math.Pow(sqr_sum, 1.5);

			/*
			 * 4. get the skewness estimate
			 */
			skewness = sum_cube / sqr_sum;

			/* 
			 * skewness code */
			kk = 0;
			do
			{
				boot_mean[kk] = 0;
				boot_sum = 0;

				for (i = 0; i < n; ++i)
				{
					// Values and detect flags are drawn with the same index so each resampled
					// value keeps its own censoring status.
					temp = rand.Next(0, n);
					array[i] = data[temp];
					detects_array[i] = detects[temp];

				} /* for i */

				if (Test.is_Difference(n, array) == true)
				{
					temp_mean = KM.calc_Kaplan_Meier_Mean(n, array, detects_array);
					boot_mean[kk] = temp_mean;

					// The comparison here runs the same way as the uncensored BCA routine:
					// resamples whose mean falls below theta are counted.
					if (temp_mean < theta)
					{
						++nlow;
					}

					++kk;
				} /* if Test.is_Difference == true */

			} while (kk < nboot);

			/*
			 * 5. get the alpha low
			 */
			z0 = Calc.Normal_Quantile(1.0 - (nlow / (double)nboot));
			tmp1 = Calc.Normal_Quantile(1.0 - ConfCoef);
			tmp2 = z0 + tmp1;
			zalpha_prime = z0 + tmp2 * (1.0 / (1.0 - skewness * tmp2));

			alpha_prime_low = zalpha_prime >= 0 ?
				Calc.Normal_CDF(zalpha_prime) :
				1.0 - Calc.Normal_CDF(-zalpha_prime);

			/*
			 * 6. get the UCL
			 */

			Sort.bobsort(boot_mean, 0, nboot - 1);

			/* there's no good way to verify this adjustment - 1 always seems to work */
			point = (int)(nboot * alpha_prime_low - 1);

			if (point < 0)
			{
				return double.NaN;
			}

			return (boot_mean[point]);
		}

		/// <summary>
		/// Description: <br></br>
		/// Source: Nonparametric Statistical Methods, section 8.5, p. 259-260, equation (14)
		/// </summary>
		/// <param name="n">Integer number of measurements</param>
		/// <param name="ConfCoef">Confidence Coefficient </param>
		/// <param name="data">Data array of size n</param>
		/// <param name="detects">Censorship array of size n</param>
		/// <returns></returns>
		public static double calc_Kaplan_Meier_Jackknife_UCL(int n,
				double ConfCoef, double[] data, double[] detects)
		{
			int i, j, temp;
			double alpha = 0.0f;
			double ucl, kaplan_mean;
			double tot, mean, denom;

			if ((ConfCoef <= 0) || (ConfCoef >= 1))
			{
				return (Double.NaN);
			}

			if (n < 5)
			{
				return (Double.NaN);
			}

			if (Calc.Distinct_Count(n, data) < 4)
			{
				return (Double.NaN);
			}

			double[] jkmary = new double[n];
			double[] jack = new double[n - 1];
			double[] jdetect = new double[n - 1];

			alpha = Calc.T_Cutoff(n, ConfCoef);
			if (double.IsNaN(alpha))
			{
				return (double.NaN);
			}

			kaplan_mean = KM.calc_Kaplan_Meier_Mean(n, data, detects);
			if (double.IsNaN(kaplan_mean))
			{
				return (double.NaN);
			}

			for (i = 0; i < n; ++i)
			{
				temp = 0;
				for (j = 0; j < n; ++j)
				{
					if (j != i)
					{
						jack[temp] = data[j];
						jdetect[temp] = detects[j];
						temp = temp + 1;
					}
				} /* for j */

				tot = KM.calc_Kaplan_Meier_Mean((n - 1), jack, jdetect);
				// Jackknife pseudo-value n * theta - (n - 1) * theta_(-i); e.g. n = 5, theta = 10,
				// leave-one-out mean 9 gives 50 - 36 = 14.
				jkmary[i] = n * kaplan_mean - (n - 1) * tot;
			} /* for i */

			tot = 0;
			for (i = 0; i < n; ++i)
			{
				tot = tot + jkmary[i];
			}

			mean = tot / n;

			tot = 0;
			for (i = 0; i < n; ++i)
			{
				tot = tot + Math.Pow(jkmary[i] - mean, 2.0);
			}

			// Standard error of the pseudo-value mean: sqrt(sum of squared deviations / (n(n -
			// 1))).
			denom = Math.Sqrt(tot / (n * (n - 1)));
			ucl = mean + alpha * denom;

			return (ucl);
		}

		/// <summary>
		/// Description: <br></br>
		/// Source: Johhson, 'Nonparametric Statistical Methods, Section 9.3, page 269.
		/// </summary>
		/// <param name="n">Integer number of measurements</param>
		/// <param name="nboot">Integer number of boot strap simmulations</param>
		/// <param name="ConfCoef">Confidence Coefficient</param>
		/// <param name="data"> Data array of size n </param>
		/// <param name="detects"> Censorship array of size n </param>
		/// <returns></returns>
		public static double calc_Kaplan_Meier_Bootstrap_T_UCL(int n, int nboot,
			double ConfCoef, double[] data, double[] detects)
		{
			int kk = 0;
			int temp, point;
			int i;
			double descriptive_mean, descriptive_sem;
			double boot_mean, boot_sem;
			double kstat, upper_limit;
			double[] array = new double[n];
			double[] detects_array = new double[n];
			double[] kstat_array = new double[nboot];
			Random rand = Utility.Rand();

			if (nboot < 100)
			{
				return (Double.NaN);
			}

			if ((ConfCoef <= 0) || (ConfCoef >= 1))
			{
				return (Double.NaN);
			}

			if (n < 5)
			{
				return (Double.NaN);
			}

			if (Calc.Distinct_Count(n, data) < 4)
			{
				return (Double.NaN);
			}

			descriptive_mean = KM.calc_Kaplan_Meier_Mean(n, data, detects);
			if (double.IsNaN(descriptive_mean))
			{
				return (double.NaN);
			}

			descriptive_sem = KM.calc_Kaplan_Meier_SEM(n, data, detects);
			if (double.IsNaN(descriptive_sem))
			{
				return (double.NaN);
			}

			do
			{
				kstat_array[kk] = 0;
				for (i = 0; i < n; ++i)
				{
					for (i = 0; i < n; ++i)
					{
						temp = rand.Next(0, n);
						array[i] = data[temp];
						detects_array[i] = detects[temp];
					}
				} /* for i */

				// Resamples with fewer than four detects are rejected in addition to those failing
				// Test.is_Difference, so heavily censored data can need many draws per accepted
				// sample.
				if (n - NDStat.get_Nondetect_Count(n, detects_array) >= 4 &&
							Test.is_Difference(n, array) == true)
				{
					boot_mean = KM.calc_Kaplan_Meier_Mean(n, array, detects_array);
					boot_sem = KM.calc_Kaplan_Meier_SEM(n, array, detects_array);
					// Studentized statistic for the resample; it is compared against the original
					// Kaplan-Meier mean, not the resample mean.
					kstat_array[kk] = (boot_mean - descriptive_mean) / boot_sem;

					++kk;
				} /* if Test.is_Difference */

			} while (kk < nboot);

			Sort.bobsort(kstat_array, 0, nboot - 1);

			// The lower-tail order statistic is subtracted below, so it acts as the upper critical
			// value of the bootstrap-t distribution.
			point = (int)(nboot * (1.0 - ConfCoef) - 1);
			kstat = kstat_array[point];
			upper_limit = descriptive_mean - kstat * descriptive_sem;

			return (upper_limit);
		}

		/// <summary>
		/// Description: <br></br>
		/// Source: DataAnalysis for Censored Data, p. 260, equation (8-8)
		/// </summary>
		/// <param name="n">Integer number of measurements</param>
		/// <param name="ConfCoef">Confidence Coefficient</param>
		/// <param name="data">Data array of size n</param>
		/// <param name="detects">Censorship array of size n</param>
		/// <returns></returns>
		public static double calc_Censored_Approximate_Gamma_UCL(int n, double ConfCoef,
			double[] data, double[] detects)
		{
			int j;
			double sum_x, sum_lnx, kinf, u, d, nu_hat, g, ucl;

			if ((ConfCoef <= 0) || (ConfCoef >= 1))
			{
				return (Double.NaN);
			}

			double[] prar = Transform.get_ROS_Gamma_Estimated_Array(n, CONSTANT.Default_Low_Gamma_ROS, data, detects);
			if (prar == null)
			{
				return Double.NaN;
			}

			sum_x = GStat.calc_Mean(n, prar);

			/* equation (8-9) */
			sum_lnx = 0.0;
			for (j = 0; j < n; ++j)
			{
				// Math.Log of a zero or negative estimate gives -Infinity or NaN, which then
				// propagates into the result.
				sum_lnx = sum_lnx + Math.Log(prar[j]);
			}

			// d is the log of the arithmetic mean minus the mean of the logs; it is never
			// negative, and it is 0 when all values are equal, which would make the shape estimate
			// blow up, so a tiny positive floor is used.
			d = Math.Log(sum_x) - sum_lnx / n;
			if (d == 0)
			{
				d = 1E-10; /* over ride for very small d */
			}

			/* equation (8-10) */
			u = GAM.calc_A_Hat(d);
			// Small-sample shape correction ((n - 3) / n) * u + 2 / (3n); e.g. n = 10, u = 2 gives
			// 1.4 + 0.0667 = 1.4667.
			kinf = (((n - 3.0) / n) * u) + (2.0 / (3 * n));

			/* equation (8-11) */
			nu_hat = 2.0 * n * kinf;
			// The chi-square quantile at 1 - ConfCoef with 2 n k degrees of freedom sits in the
			// denominator, so a lower tail quantile makes the limit exceed the mean.
			g = Calc.Ppchi2(1.0 - ConfCoef, nu_hat);
			ucl = (2.0 * n * sum_x * kinf / g);
			return (ucl);
		}

		/// <summary>
		/// Description: <br></br>
		/// Source: Data Analysis for Censored Data, page 242.
		/// </summary>
		/// <param name="n">Integer number of measurements</param>
		/// <param name="ConfCoef">Confidence Coefficient</param>
		/// <param name="data">Data array of size n</param>
		/// <param name="detects">Censorship array of size n</param>
		/// <returns>Calculates the Upper Confidence Limit on the Normal distribution derived by Tiku</returns>
		public static double calc_MLE_Tiku_UCL(int n, double ConfCoef,
				double[] data, double[] detects)
		{
			int nmisng;
			double ucl, alpha, mean, varix, d;
			double trunc_point_by_stdx, s1_star, s2_star;
			double mills, mills_prime;
			double info_star, denom, var_factor;

			alpha = Calc.T_Cutoff(n, ConfCoef);
			if (double.IsNaN(alpha))
			{
				return double.NaN;
			}

			mean = MLE.calc_MLE_Mean(n, data, detects);
			if (double.IsNaN(mean))
			{
				return double.NaN;
			}

			varix = MLE.calc_MLE_Stdv(n, data, detects);
			if (double.IsNaN(varix))
			{
				return double.NaN;
			}

			trunc_point_by_stdx = NDStat.calc_Maximum_Nondetect(n, data, detects);
			if (double.IsNaN(trunc_point_by_stdx))
			{
				return double.NaN;
			}

			nmisng = NDStat.get_Rightmost_Uncensored_Count(n, data, detects);
			if (nmisng <= 0)
			{
				return Double.NaN;
			}

			// Standardised truncation point: (maximum nondetect - MLE mean) / MLE standard
			// deviation.
			d = (trunc_point_by_stdx - mean) / varix;

			// equation (5.29)
			mills = Calc.Normal_PDF(d) / (1.0 - Calc.Normal_CDF(d));
			mills_prime = Calc.Normal_PDF(-d) / (1.0 - Calc.Normal_CDF(-d));
			s1_star = 1.0 + mills * (mills_prime + d);
			s2_star = mills * (1.0 + d * (mills_prime + d));

			// equation (5.28)
			info_star = 2 + d * s2_star;

			// equation (5.30)
			denom = s1_star * info_star - Math.Pow(s2_star, 2.0);

			// equation (5.31)
			var_factor = info_star / denom;

			// equation (5.32)
			ucl = mean + alpha * (varix / Math.Sqrt(nmisng)) * Math.Sqrt(var_factor);
			// The standard error divides by the square root of the uncensored count from NDStat,
			// not of n, which is why a count of zero or less is rejected above.
			return ucl;
		}

		/// <summary>
		/// Description: <br></br>
		/// Source: 
		/// </summary>
		/// <param name="n">Integer number of measurements</param>
		/// <param name="ConfCoef">Confidence Coefficient</param>
		/// <param name="data">Data array of size n</param>
		/// <param name="detects">Censorship array of size n</param>
		/// <returns>Calculates a upper confidence limit on the t-distribution with MLE values for the mean and variance</returns>
		public static double calc_MLE_T_Cutoff_UCL(int n, double ConfCoef,
				double[] data, double[] detects)
		{
			double alpha, mean, varix, ucl;

			alpha = Calc.T_Cutoff(n, ConfCoef);
			if (double.IsNaN(alpha))
			{
				return double.NaN;
			}

			mean = MLE.calc_MLE_Mean(n, data, detects);
			if (double.IsNaN(mean))
			{
				return double.NaN;
			}

			varix = MLE.calc_MLE_Stdv(n, data, detects);
			if (double.IsNaN(varix))
			{
				return double.NaN;
			}

			ucl = mean + alpha * (varix / Math.Sqrt(n));
			return ucl;
		}

		/// <summary>
		/// Description: <br></br>
		/// Source: EPA. 1992. "Background Document and Supporting Information for Three Statistical Procedures:
		/// Shapiro-Wilk, Censored Probability Plot, Slippage." Volume 2, Office of Solid Waste and Emergency Response, U.S. EPA, October 1992
		/// </summary>
		/// <param name="n">Integer number of measurements</param>
		/// <param name="ConfCoef">Confidence Coefficien</param> 
		/// <param name="data">Data array of size n</param>
		/// <param name="detects">Censorship array of size n</param>
		/// <returns>Calculates the upper confidence limit of the mean using t statistics and all values</returns>
		public static double calc_Censored_DL_Over_2_UCL(int n, double ConfCoef, double[] data, double[] detects)
		{
			int j;
			double mean = 0.0;
			double stdv = 0.0;
			double alpha = 0.0;
			double[] dl_over_2 = new double[n];

			if (n < 2)
			{
				return (Double.NaN);
			}

			for (j = 0; j < n; ++j)
			{
				if (Double.IsNaN(detects[j]))
				{
					return (Double.NaN);
				}
				if (Double.IsNaN(data[j]))
				{
					return (Double.NaN);
				}
				// A detect flag of exactly 0 marks a nondetect, which is replaced by half its
				// reported limit; any other flag keeps the value.
				dl_over_2[j] = detects[j] == 0 ? data[j] / 2 : data[j];
			} /* for j */

			alpha = Calc.T_Cutoff(n, ConfCoef);
			if (Double.IsNaN(alpha))
				return Double.NaN;

			mean = GStat.calc_Mean(n, dl_over_2);
			if (Double.IsNaN(mean))
				return Double.NaN;

			stdv = GStat.calc_Standard_Deviation(n, mean, dl_over_2);
			if (Double.IsNaN(stdv))
				return Double.NaN;

			double upper_limit = mean + alpha * (stdv / Math.Sqrt(n));
			return (upper_limit);
		}

		/// <summary>
		/// Description: Calculates an UCL on the mean of the truncated data set with detection limits replaced by DL/2<br></br>
		/// Source: EPA Background Document and Supporting Information for Three Statistical Procedures: 
		/// Shapiro-Wilk, Censored Probability Plot, Slippage, Volume 2 
		/// Appendix C.6.2 pg 25 - 27<br></br>
		/// </summary>
		/// <param name="n">Integer number of measurements</param>
		/// <param name="ConfCoef">Confidence Coefficient</param>
		/// <param name="raw_data">Raw data values</param>
		/// <param name="detects">Censorship array of size n</param>
		/// <returns></returns>
		public static double calc_EPA_Delta_UCL(int n, double ConfCoef, double[] raw_data, double[] detects)
		{
			int m;
			int nondetect;
			double prct_nondetects;
			double delta;
			double meanx;
			double stdx;
			double maximum_nondetect_limit;
			double upper_limit;

			// Only the uncensored values returned by NDStat take part in the lognormal H-UCL; the
			// nondetects enter only through their share and the maximum nondetect limit.
			double[] rm_data = NDStat.get_Rightmost_Uncensored_Array(n, raw_data, detects);
			if (rm_data == null)
			{
				return (Double.NaN);
			}
			m = rm_data.GetLength(0);
			double[] ldf = Transform.get_Log_Transformed_Array(m, rm_data);
			if (ldf == null)
			{
				return Double.NaN;
			}

			meanx = GStat.calc_Mean(m, ldf);
			stdx = GStat.calc_Standard_Deviation(m, meanx, ldf);

			nondetect = n - NDStat.get_Rightmost_Uncensored_Count(n, raw_data, detects);
			maximum_nondetect_limit = NDStat.calc_Maximum_Nondetect(n, raw_data, detects);

			upper_limit = calc_Lands_H_UCL(m, ConfCoef, meanx, stdx);
			if (double.IsNaN(upper_limit))
			{
				return (double.NaN);
			}

			prct_nondetects = (double)nondetect / (double)n;
			// Weighted mix of the maximum detection limit and the H-UCL; e.g. 20% nondetects,
			// limit 2, H-UCL 10 gives 0.2 * 2 + 0.8 * 10 = 8.4.
			delta = prct_nondetects * maximum_nondetect_limit + (1.0 - prct_nondetects) * upper_limit;
			return delta;
		}

		/// <summary>
		/// Description: <br></br>
		/// Source: Singh A., Singh A.K., and Engelhardt M., (1997), 
		/// The lognormal Distribution in Environmental Applications, EPA/600 Revision 0, EPA/600/R-97/006,December 1997
		/// </summary>
		/// <param name="n">Integer number of measurements</param>
		/// <param name="ConfCoef">Confidence Coefficient</param>
		/// <param name="raw_data">Data array of size n</param>
		/// <param name="detects">Censorship array of size n</param>
		/// <returns>Calculates a upper confidence limit on a log Delta distribution where the mean and standard deviation of all values equal DL/2 when censored.</returns>
		public static double calc_Log_DL_Over_2_H_Stat_UCL(int n, double ConfCoef, double[] raw_data, double[] detects)
		{
			int i;
			double meanx;
			double stdx;
			double[] ldf;
			double[] tmp_array = new double[n];

			// The H-statistic is accepted only for these sample sizes and the confidence levels
			// listed below; any other value yields NaN.
			if ((n < 3) || (n > 1001))
			{
				return (double.NaN);
			}

			// Exact floating-point equality, so a value such as 0.950000001 fails.
			if ((ConfCoef != 0.90) && (ConfCoef != 0.95) && (ConfCoef != 0.975)
					&& (ConfCoef != 0.99) && (ConfCoef != 0.995))
			{
				return (double.NaN);
			}

			for (i = 0; i < n; ++i)
			{
				if (Double.IsNaN(raw_data[i]))
					return Double.NaN;

				if (Double.IsNaN(detects[i]))
					return Double.NaN;

				// Zero or negative values cannot be log-transformed.
				if (raw_data[i] <= 0)
					return Double.NaN;

				tmp_array[i] = detects[i] == 0 ? raw_data[i] / 2 : raw_data[i];

			} /* for i */


			ldf = Transform.get_Log_Transformed_Array(n, tmp_array);
			if (ldf == null)
			{
				return double.NaN;
			}

			meanx = GStat.calc_Mean(n, ldf);
			stdx = GStat.calc_Standard_Deviation(n, meanx, ldf);

			return (calc_Lands_H_UCL(n, ConfCoef, meanx, stdx));
		}

		/// <summary>
		/// Description: <br></br>
		/// Source: Singh A., Singh A.K., and Engelhardt M., (1997), 
		/// The lognormal Distribution in Environmental Applications, EPA/600 Revision 0, EPA/600/R-97/006,December 1997
		/// </summary>
		/// <param name="n">Integer number of measurements</param>
		/// <param name="ConfCoef">Confidence Coefficient</param>
		/// <param name="meanx">Mean of the detects</param>
		/// <param name="stdx">Standard deviation of the detects</param>
		/// <returns></returns>
		public static double calc_Lands_H_UCL(int n, double ConfCoef, double meanx, double stdx)
		{
			double varix = stdx * stdx;
			double h_stat = 0.0f;
			double upper_limit;

			h_stat = H_Stat.calc_H_Value(n, ConfCoef, stdx);
			if (double.IsNaN(h_stat))
			{
				return double.NaN;
			}

			// Land's H limit exp(mean + s^2 / 2 + s * H / sqrt(n - 1)) on the log scale; n must be
			// at least 2 for the divisor.
			upper_limit = Math.Exp(meanx + varix / 2.0 + stdx * h_stat / Math.Sqrt(n - 1));
			return (upper_limit);
		}

		/// <summary>
		/// Description: <br></br>
		/// Source: Chambers J. M., Cleveland W. S., Kleiner B., and Tukey P. A., (1983), Graphical Methods for Data Analysis, A. Gupta.
		/// </summary>
		/// <param name="n">Integer number of measurements</param>
		/// <param name="ConfCoef">Confidence Coefficient</param>
		/// <param name="meanx">Mean of the detects (x - log transformed data</param>
		/// <param name="stdx">Standard Deviation of the detects (x - log transformed data)</param>
		/// <returns>Calcuates a lower confidence limit using Land's H Statistic</returns>
		public static double calc_Lands_H_LCL(int n, double ConfCoef, double meanx, double stdx)
		{
			double varix = stdx * stdx;
			double h_stat = 0.0f;
			double ucl;

			// The H value is looked up at (1 - ConfCoef) / 2, so 0.95 asks for 0.025.
			h_stat = H_Stat.calc_H_Value(n, (1.0 - ConfCoef) / 2.0, stdx);
			if (double.IsNaN(h_stat))
			{
				return double.NaN;
			}

			// Same form as the upper limit but with the H term subtracted.
			ucl = Math.Exp(meanx + varix / 2.0 - stdx * h_stat / Math.Sqrt(n - 1));
			return (ucl);
		}

		/// <summary>
		/// Description: Calculates the Jackknife upper confidence limit to
		/// the mean.<br></br>
		/// Source: Gilbert Eq 13.10 p. 169.
		/// </summary>
		/// <param name="n">The number of observations.</param>
		/// <param name="ConfCoef">
		///	User specified confidence confidence level: confidence levels represent
		///	the alpha  associated with this type of limit. 95% confidence implies
		///	that 5% false positives are tolerated and 95% of the
		///	population must be below this UCL.
		///     A confidence coefficient of 0.95 selects the Critical Values
		///	corresponding to 95% confidence that the true population
		///	parameter sampled will be less than the calculated UCL.
		///	</param>
		/// <param name="data">Data array.</param>
		/// <returns>Jackknife upper confidence limit on the mean.</returns>
		public static double calc_Jackknife_UCL(int n, double ConfCoef, double[] data)
		{
			int i, j;
			double alpha, jksum, jdsum, ucl;
			double jkmean, m2jkmn, jkvari, jkstdv;
			double[] jk_arr = new double[n];
			double[] m2jk = new double[n];

			if (n < 3)
			{
				return (Double.NaN);
			}

			if (Calc.Distinct_Count(n, data) < 3)
			{
				return (Double.NaN);
			}

			double mean = GStat.calc_Mean(n, data);
			if (Double.IsNaN(mean))
				return Double.NaN;

			alpha = Calc.T_Cutoff(n, ConfCoef);
			if (double.IsNaN(alpha))
				return double.NaN;

			for (j = 0; j < n; j++)
			{
				jksum = 0;
				for (i = 0; i < n; i++)
				{
					if (i != j)
					{
						jksum = jksum + data[i];
					}
				} /* for i */

				jk_arr[j] = jksum / (n - 1); // equation 13.10 in Gilbert
			} /* for j */

			jksum = 0.0;
			for (i = 0; i < n; i++)
			{
				m2jk[i] = n * mean - (n - 1) * jk_arr[i];
				jksum = jksum + jk_arr[i];
			} /* for i */

			jkmean = jksum / n;
			// Mean of the pseudo-values, which for the plain mean equals the sample mean.
			m2jkmn = n * mean - ((n - 1) * jkmean);

			jdsum = 0.0;
			for (i = 0; i < n; i++)
			{
				jdsum = jdsum + Math.Pow((m2jk[i] - m2jkmn), 2.0);
			} /* for i */

			jkvari = jdsum / (n - 1);
			jkstdv = Math.Sqrt(jkvari);
			// The t cutoff uses the same degrees of freedom setting as the Student t routine via
			// Calc.T_Cutoff(n, ...).
			ucl = m2jkmn + alpha * Math.Sqrt(jkvari / n);
			return (ucl);
		}

		/// <summary>
		/// Description: <br></br>
		/// Source: Chambers J. M., Cleveland W. S., Kleiner B., and Tukey P. A., Graphical Methods for Data Analysis, A. Gupta
		/// </summary>
		/// <param name="n">Integer number of measurements</param>
		/// <param name="ConfCoef">Confidence Coefficient</param>
		/// <param name="meanx">Mean of the logged detects</param>
		/// <param name="stdx">Standard deviation of the logged detects</param>
		/// <returns>Calcuates the upper confidence limit using Land's H Statistic</returns>
		public static double calc_H_UCL(int n, double ConfCoef,
			double meanx, double stdx)
		{
			double varix = stdx * stdx;
			double h_stat = 0.0f;
			double ucl;

			h_stat = H_Stat.calc_H_Value(n, ConfCoef, stdx);
			if (double.IsNaN(h_stat))
			{
				return double.NaN;
			}

			ucl = Math.Exp(meanx + varix / 2.0 + stdx * h_stat / Math.Sqrt(n - 1));
			return (ucl);
		}

		/// <summary>
		/// Description: <br></br>
		/// Source: Nonparametric Statistical Methods, Section 9.3, page 269-270.
		/// </summary>
		/// <param name="n">Integer number of measurements.</param>
		/// <param name="nboot">Integer number of bootstrap simulations</param>
		/// <param name="ConfCoef">Confidence Coefficient</param>
		/// <param name="data">Data array of size n</param>
		/// <returns>Calculates a percentile bootstrap confidence limit.</returns>
		public static double calc_Percentile_Bootstrap_UCL(int n, int nboot, double ConfCoef,
			double[] data)
		{
			int kk = 0;
			int temp, point;
			int i;
			int nlow = 0;
			double theta, boot_sum;
			double[] array = new double[n];
			double[] boot_mean_array = new double[nboot];
			Random rand = Utility.Rand();

			if (nboot < 100)
			{
				return (Double.NaN);
			}

			if ((ConfCoef <= 0) || (ConfCoef >= 1))
			{
				return (Double.NaN);
			}

			if (n < 5)
			{
				return (Double.NaN);
			}

			if (Calc.Distinct_Count(n, data) < 4)
			{
				return (Double.NaN);
			}

			theta = GStat.calc_Mean(n, data);
			if (double.IsNaN(theta))
			{
				return double.NaN;
			}

			do
			{
				boot_mean_array[kk] = 0;
				boot_sum = 0;
				//Generate a bootstrap sample of size n
				for (i = 0; i < n; ++i)
				{
					temp = rand.Next(0, n);
					array[i] = data[temp];
					boot_sum = boot_sum + array[i];
				} /* for i */

				if (Test.is_Difference(n, array) == true)
				{
					boot_mean_array[kk] = boot_sum / n;

					if (boot_mean_array[kk] < theta)
					{
						++nlow;
					}
					++kk;
				} /* if Test.is_Difference */
			} while (kk < nboot);

			Sort.bobsort(boot_mean_array, 0, nboot - 1);

			// Upper percentile taken directly: nboot = 1000 and ConfCoef = 0.95 give index 949,
			// the 950th smallest resample mean.
			point = (int)(nboot * ConfCoef - 1);

			return (boot_mean_array[point]);
		}

		/// <summary>
		/// Description: calculates a standard bootstrap UCL on the mean.<br></br>
		/// Source: Nonparametric Statistical Methods, 2nd Edition page 270, section 9.3 
		/// 'Standard Bootstrap' using ConfCoef property for tolerence factor 
		/// </summary>
		/// <param name="n">Integer number of measurements</param>
		/// <param name="nboot">Integer number of bootstrap simulations</param>
		/// <param name="data">Data array of size n</param>
		/// <param name="ConfCoef">Confidence Coefficient</param>
		/// <returns>A standard bootstrap upper confidence limit on the mean.</returns>
		public static double calc_Standard_Bootstrap_UCL(int n, int nboot, double ConfCoef, double[] data)
		{
			int kk = 0;
			int temp;
			int i;
			double theta, boot_sum1, boot_sum2;
			double tmp_boot_mean, overall_mean, sample_var;
			double alpha, ucl;
			double[] array = new double[n];
			double[] boot_mean_array = new double[nboot];
			Random rand = Utility.Rand();

			if (nboot < 100)
			{
				return (Double.NaN);
			}

			if ((ConfCoef <= 0) || (ConfCoef >= 1))
			{
				return (Double.NaN);
			}

			if (n < 5)
			{
				return (Double.NaN);
			}

			if (Calc.Distinct_Count(n, data) < 4)
			{
				return (Double.NaN);
			}

			theta = GStat.calc_Mean(n, data);
			if (double.IsNaN(theta))
			{
				return double.NaN;
			}

			do
			{
				boot_mean_array[kk] = 0;

				for (i = 0; i < n; ++i)
				{
					temp = rand.Next(0, n);
					array[i] = data[temp];
				} /* for i */

				if (Test.is_Difference(n, array) == true)
				{
					boot_sum1 = 0;
					boot_sum2 = 0;
					for (i = 0; i < n; ++i)
					{
						boot_sum1 = boot_sum1 + array[i];
						boot_sum2 = boot_sum2 + array[i] * array[i];
					} /* for i */

					boot_mean_array[kk] = boot_sum1 / n;
					++kk;
				} /* if Test.is_Difference == true */

			} while (kk < nboot);

			overall_mean = 0;
			for (i = 0; i < nboot; ++i)
			{
				overall_mean = overall_mean + boot_mean_array[i];
			}
			tmp_boot_mean = overall_mean / nboot;

			sample_var = 0;
			for (i = 0; i < nboot; ++i)
			{
				sample_var = sample_var + Math.Pow((boot_mean_array[i] - tmp_boot_mean), 2.0);
			}

			sample_var = sample_var / (nboot - 1);
			// Lower-tail normal quantile at 1 - ConfCoef, added to theta as written.
			alpha = Calc.Normal_Quantile(1.0 - ConfCoef);
			// Standard deviation of the nboot resample means serves as the bootstrap standard
			// error.
			ucl = theta + alpha * Math.Sqrt(sample_var);
			return (ucl);
		}

		/// <summary>
		/// Description: <br></br>
		/// Source: Data Analysis and Non-Detects
		/// </summary>
		/// <param name="n">Integer number of measurements</param>
		/// <param name="nboot">Integer number of bootstrap simulations</param>
		/// <param name="ConfCoef">Confidence Coefficient</param>
		/// <param name="data">Data array of size n</param>
		/// <returns>Calculates a bootstrap t upper confidence limit on the mean.</returns>
		public static double calc_Bootstrap_T_UCL(int n, int nboot, double ConfCoef, double[] data)
		{
			int kk = 0;
			int temp;
			int i;
			double theta, boot_sum1, boot_sum2;
			double tmp_boot_mean;
			double boot_sample_var, boot_sample_sqrt_var, ts_boot;
			double sample_stdv;
			double alpha, ucl;
			double[] array = new double[n];
			double[] ts_array = new double[nboot];
			Random rand = Utility.Rand();

			if (nboot < 100)
			{
				return (Double.NaN);
			}

			if ((ConfCoef <= 0) || (ConfCoef >= 1))
			{
				return (Double.NaN);
			}

			if (n < 5)
			{
				return (Double.NaN);
			}

			if (Calc.Distinct_Count(n, data) < 4)
			{
				return (Double.NaN);
			}

			theta = GStat.calc_Mean(n, data);
			if (double.IsNaN(theta))
			{
				return double.NaN;
			}

			sample_stdv = GStat.calc_Standard_Deviation(n, theta, data);
			if (double.IsNaN(sample_stdv))
			{
				return double.NaN;
			}

			do
			{
				ts_array[kk] = 0;

				for (i = 0; i < n; ++i)
				{
					temp = rand.Next(0, n);
					array[i] = data[temp];
				} /* for i */

				if (Test.is_Difference(n, array))
				{
					boot_sum1 = 0;
					boot_sum2 = 0;
					for (i = 0; i < n; ++i)
					{
						boot_sum1 = boot_sum1 + array[i];
						boot_sum2 = boot_sum2 + array[i] * array[i];
					} /* for i */

					tmp_boot_mean = boot_sum1 / n;

					// Resample variance from the computational form (sum x^2 - n mean^2) / (n -
					// 1).
					boot_sample_var = (boot_sum2 - n * tmp_boot_mean * tmp_boot_mean) / (n - 1);

					boot_sample_sqrt_var = Math.Sqrt(boot_sample_var);
					// Studentized resample statistic sqrt(n)(resample mean - theta) / resample
					// standard deviation.
					ts_boot = Math.Sqrt((double)n) * (tmp_boot_mean - theta) / boot_sample_sqrt_var;

					ts_array[kk] = ts_boot;
					++kk;
				} /* if Test.is_Difference == true */
			} while (kk < nboot);

			Sort.bobsort(ts_array, 0, nboot - 1);

			alpha = ts_array[(int)(nboot * (1.0 - ConfCoef) - 1)];

			// Subtracting the lower-tail quantile of the studentized statistic, scaled by the
			// original standard error, gives the upper limit.
			ucl = theta - alpha * sample_stdv / Math.Sqrt((double)n);
			return (ucl);
		}

		/// <summary>
		/// Description: Calculates the Chebyshev upper confidence limit about a mean
		/// of n observations.<br></br>
		/// Source: Gilbert Technical Guidance Manual Sec. 8.3.2.4 p. 88.
		/// </summary>
		/// <param name="n">Number of Observations</param>
		/// <param name="ConfCoef">
		///	User specified confidence confidence level: confidence levels represent
		///	the alpha  associated with this type of limit. 95% confidence implies
		///	that 5% false positives are tolerated and 95% of the
		///	population must be below this UCL.
		///     A confidence coefficient of 0.95 selects the Critical Values
		///	corresponding to 95% confidence that the true population
		///	parameter sampled will be less than the calculated UCL.
		///	</param>
		/// <param name="mean">Mean of the sample.</param>
		/// <param name="vari">Variance of the sample.</param>
		/// <returns></returns>
		public static double calc_Chebyshev_UCL(int n, double ConfCoef,
				double mean, double vari)
		{
			double kappax;
			double upltl;

			kappax = Calc.Chebyshev_Cutoff(ConfCoef);
			if (double.IsNaN(kappax))
			{
				return (double.NaN);
			}

			upltl = mean + kappax * Math.Sqrt(vari / n);
			return (upltl);
		} /* Original Source: Manual, Eqn 8-10 */

		/// <summary>
		/// Description: Calculates the Chebyshev upper confidence limit about a mean
		/// of n observations.<br></br>
		/// Source: Gilbert Technical Guidance Manual Sec. 8.3.2.4 p. 88.
		/// </summary>
		/// <param name="n"></param>
		/// <param name="ConfCoef"></param>
		/// <param name="raw_data"></param>
		/// <returns></returns>
		public static double calc_Chebyshev_UCL(int n, double ConfCoef, double[] raw_data)
		{
			double meanx = GStat.calc_Mean(n, raw_data);
			double varix = GStat.calc_Variance(n, raw_data);
			double kappax;
			double upltl;

			kappax = Calc.Chebyshev_Cutoff(ConfCoef);
			if (Double.IsNaN(meanx) || Double.IsNaN(varix) || Double.IsNaN(kappax))
			{
				return (double.NaN);
			}

			upltl = meanx + kappax * Math.Sqrt(varix / n);
			return (upltl);
		} /* Original Source: Manual, Eqn 8-10 */

		/// <summary>
		/// Description: Calculates the Central Limit Theorem upper confidence limit
		/// about the mean of n observations.<br></br>
		/// Source: EPA Supplemental Guidance to RAGS
		/// </summary>
		/// <param name="n">Number of Detected Values</param>
		/// <param name="ConfCoef">Confidence Coefficient</param>
		/// <param name="mean">Mean of the detects</param>
		/// <param name="vari">Variance of the detects</param>
		/// <returns></returns>
		public static double calc_Central_Limit_Theorem_UCL(int n, double ConfCoef,
				double mean, double vari)
		{
			double alpha;
			double upltl;

			alpha = Calc.Z_Cutoff(ConfCoef);
			if (double.IsNaN(alpha))
			{
				return double.NaN;
			}

			upltl = mean + alpha * Math.Sqrt(vari / n);
			return (upltl);
		}

		/// <summary>
		/// Description: <br></br>
		/// Source: Guidance for Data Quality Assessment, Practical Methods
		/// for Data Analysis, QA/G-9, EPA/600/R-96/084, July 1997, Example Problem III, p. 431-434.
		/// </summary>
		/// <param name="n">Integer number of measurements</param>
		/// <param name="ConfCoef">Confidence Coefficient</param>
		/// <param name="data">Data array of size n</param>
		/// <param name="detects">Censorship array of size n</param>
		/// <returns></returns>
		public static double calc_Kaplan_Meier_Chebyshev_UCL(int n, double ConfCoef, double[] data, double[] detects)
		{
			if ((ConfCoef <= 0) || (ConfCoef >= 1))
			{
				return (Double.NaN);
			}

			/*
			 * 1. determine if there is a descriptive value to calculate the
			 *    ucl from. I  have determined that at lease 2 values are necessary.
			 */
			if (n < 2)
			{
				return (Double.NaN);
			}

			double kaplan_mean = KM.calc_Kaplan_Meier_Mean(n, data, detects);
			if (double.IsNaN(kaplan_mean))
				return double.NaN;

			double kaplan_sem = KM.calc_Kaplan_Meier_SEM(n, data, detects);
			if (double.IsNaN(kaplan_sem))
				return double.NaN;

			// Chebyshev multiplier sqrt(1 / (1 - ConfCoef) - 1); ConfCoef = 0.95 gives sqrt(19),
			// about 4.36.
			double kappax = Math.Sqrt(1.0 / (1.0 - ConfCoef) - 1.0);
			double kaplan_ucl = kaplan_mean + kappax * kaplan_sem;
			return (kaplan_ucl);
		}

		/// <summary>
		/// Description: <br></br>
		/// Source: Guidance for Data Quality Assessment, Practical Methods for
		/// Data Analysis, EPA QA/G-9, appendix D.4, p. 431-434.
		/// </summary>
		/// <param name="n">Integer number of measurements</param>
		/// <param name="ConfCoef">Confidence Coefficient</param>
		/// <param name="data">Data array of size n</param>
		/// <param name="detects">Censorship array of size n</param>
		/// <returns></returns>
		public static double calc_Kaplan_Meier_T_Cutoff_UCL(int n, double ConfCoef, double[] data, double[] detects)
		{
			double alpha;

			/*
				1. determine if there is a descriptive value to calculate the
				ucl from. I  have determined that at lease 2 values are necessary.
			*/
			if (n < 2)
			{
				return (Double.NaN);
			}

			if ((ConfCoef <= 0) || (ConfCoef >= 1))
			{
				return (Double.NaN);
			}

			double kaplan_mean = KM.calc_Kaplan_Meier_Mean(n, data, detects);
			if (double.IsNaN(kaplan_mean))
				return double.NaN;

			double kaplan_sem = KM.calc_Kaplan_Meier_SEM(n, data, detects);
			if (double.IsNaN(kaplan_sem))
				return double.NaN;

			alpha = Calc.T_Cutoff(n, ConfCoef);
			if (double.IsNaN(alpha))
				return double.NaN;

			double kaplan_ucl = kaplan_mean + alpha * kaplan_sem;
			return (kaplan_ucl);
		}

		/// <summary>
		/// Description: <br></br>
		/// Source: Guidance for Data Quality Assessment, Practical Methods
		/// for Data Analysis, EPA QA/G-9, appendix D.4, p. 431-434.
		/// </summary>
		/// <param name="n">Integer number of measurements</param>
		/// <param name="ConfCoef">Confidence Coefficient</param>
		/// <param name="data">Data array of size n</param>
		/// <param name="detects">Censorship array of size n</param>
		/// <returns></returns>
		public static double calc_Kaplan_Meier_Z_UCL(int n, double ConfCoef, double[] data, double[] detects)
		{
			if ((ConfCoef <= 0) || (ConfCoef >= 1))
			{
				return (Double.NaN);
			}

			/*
			 1. determine if there is a descriptive value to calculate the
			ucl from. I  have determined that at lease 2 values are necessary.
			*/
			if (n < 2)
			{
				return (Double.NaN);
			}

			double kaplan_mean = KM.calc_Kaplan_Meier_Mean(n, data, detects);
			if (double.IsNaN(kaplan_mean))
				return double.NaN;

			double kaplan_sem = KM.calc_Kaplan_Meier_SEM(n, data, detects);
			if (double.IsNaN(kaplan_sem))
				return double.NaN;

			double kaplan_ucl = kaplan_mean + Calc.Normal_Quantile(1.0 - ConfCoef) * kaplan_sem;
			return kaplan_ucl;
		}

		/// <summary>
		/// Description: <br></br>
		/// Source: Nonparametric Statistical Methods, Chapter 9, Section 9.3, Page 270, Eqn 9.26.
		/// </summary>
		/// <param name="n">Integer number of measurements</param>
		/// <param name="nboot">Integer number of bootstrap simulations</param>
		/// <param name="ConfCoef">Confidence Coefficient</param>
		/// <param name="data">Data array of size n</param>
		/// <param name="detects">Censorship array of size n</param>
		/// <returns>Calculates a percentile bootstrap upper confidence limit of the mean using a Kaplan-Meier descriptive statistic to determine its value.</returns>
		public static double calc_Kaplan_Meier_Percentile_UCL(int n, int nboot,
				double ConfCoef, double[] data, double[] detects)
		{
			int kk = 0;
			int temp, point;
			int i;
			double theta;
			double[] array = new double[n];
			double[] detects_array = new double[n];
			double[] boot_mean_array = new double[nboot];
			Random rand = Utility.Rand();

			if (nboot < 100)
			{
				return (Double.NaN);
			}

			if ((ConfCoef <= 0) || (ConfCoef >= 1))
			{
				return (Double.NaN);
			}

			if (Calc.Distinct_Count(n, data) < 4)
			{
				return (Double.NaN);
			}

			theta = KM.calc_Kaplan_Meier_Mean(n, data, detects);
			if (double.IsNaN(theta))
			{
				return double.NaN;
			}

			do
			{
				boot_mean_array[kk] = 0;
				for (i = 0; i < n; ++i)
				{
					temp = rand.Next(0, n);
					array[i] = data[temp];
					detects_array[i] = detects[temp];  /* added detects for KM */
				} /* for i */

				if (Test.is_Difference(n, array) == true)
				{
					boot_mean_array[kk] = KM.calc_Kaplan_Meier_Mean(n, array,
							detects_array);
					++kk;
				} /* if Test.is_Difference == true */

			} while (kk < nboot);

			Sort.bobsort(boot_mean_array, 0, nboot - 1);

			// Upper percentile of the Kaplan-Meier resample means, indexed the same way as the
			// uncensored percentile bootstrap.
			point = (int)(nboot * ConfCoef - 1);

			return (boot_mean_array[point]);
		}

		/// <summary>
		/// Description: <br></br>
		/// Source: DataAnalysis for Censored Data, Gilliam & Helsel
		/// </summary>
		/// <param name="n"></param>
		/// <param name="ConfCoef"></param>
		/// <param name="data"></param>
		/// <param name="detects"></param>
		/// <returns></returns>
		public static double calc_Winsor_T_Cutoff_UCL(int n, double ConfCoef, double[] data, double[] detects)
		{
			int m, q, w;
			double alpha;
			double winsor_mean, winsor_sem, upper_limit;

			m = NDStat.get_Rightmost_Uncensored_Count(n, data, detects);
			if (m <= 0) // This condition implies that all values are NonDetects
			{
				return double.NaN;
			}
			// q is the number of censored values; winsorizing replaces q values at each end,
			// leaving w = n - 2q for the t degrees of freedom.
			q = n - m;

			w = n - 2 * q;
			alpha = Calc.T_Cutoff(w, ConfCoef);
			if (Double.IsNaN(alpha))
				return Double.NaN;

			// The out argument overwrites w with the count from WINSOR, which then drives the
			// standard deviation scaling below.
			double[] win_array = WINSOR.get_Winsorized_Data_Array(n, data, detects, out w);
			if (win_array == null)
				return Double.NaN;


			winsor_mean = GStat.calc_Mean(n, win_array);
			// Winsorized standard deviation inflated by (n - 1) / (w - 1); w = 1 makes this divide
			// by zero.
			winsor_sem = GStat.calc_Standard_Deviation(n, winsor_mean, win_array) * (n - 1) / (w - 1);
			upper_limit = winsor_mean + alpha * (winsor_sem / Math.Sqrt(n));

			return (upper_limit);
		}
	}
}
