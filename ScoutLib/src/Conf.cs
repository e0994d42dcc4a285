/*
 * Computes confidence limits on a mean by many methods: t and normal critical values, an H
 * statistic, MVUE with Chebyshev, gamma chi-square, jackknife, several bootstraps, Kaplan-Meier
 * for censored data, and Winsorization. Each method is a separate static routine, usually an
 * upper/lower pair or one routine with two out parameters, and no state is shared between them.
 * Most turn the confidence coefficient into Cutoff = 1 - (1 - ConfCoef)/2, pass it with the data
 * to helpers in Calc, GStat, GAM, MVUE, KM and similar classes, and combine what comes back.
 * Failures found by their checks are returned as double.NaN rather than thrown. The bootstrap
 * routines draw with replacement using Utility.Rand(), keep only resamples that pass
 * Test.is_Difference, sort the kept statistics with Sort.bobsort and read limits at computed
 * indices.
 */
using System.Drawing;
using System;

namespace ScoutLib
{
	/// <summary>
	/// Stateless set of static routines. In each routine, n is the count of values read from the
	/// arrays passed with it.
	/// </summary>
	public class Conf
	{
		/// <summary>
		/// Returns mean plus the critical value from Calc.T_Cutoff for n and Cutoff times
		/// sqrt(vari/n). Returns NaN when n is below 2 or the critical value is NaN. The matching
		/// LCL subtracts the same margin, so the pair is symmetric about mean.
		/// </summary>
		public static double calc_Student_T_UCL(int n, double ConfCoef, double mean, double vari)
		{
			double CritT, UCL;
			// Converts a two-sided coefficient to an upper-tail probability: ConfCoef 0.95 gives 1
			// - 0.05/2 = 0.975. The same expression recurs in most routines below.
			double Cutoff = (1.0 - (1.0 - ConfCoef) / 2.0);

			if (n < 2) { return double.NaN; }

			CritT = Calc.T_Cutoff(n, Cutoff);
			if (double.IsNaN(CritT)) { return double.NaN; }
			UCL = mean + CritT * Math.Sqrt(vari / n);

			return UCL;
		}

		/// <summary>
		/// Mirror of the t UCL: the identical margin is subtracted instead of added.
		/// </summary>
		public static double calc_Student_T_LCL(int n, double ConfCoef, double mean, double vari)
		{
			double CritT, LCL;
			double Cutoff = (1.0 - (1.0 - ConfCoef) / 2.0);

			if (n < 2) { return double.NaN; }

			CritT = Calc.T_Cutoff(n, Cutoff);
			if (double.IsNaN(CritT)) { return double.NaN; }
			LCL = mean - CritT * Math.Sqrt(vari / n);

			return LCL;
		}

		/// <summary>
		/// Gets mean and variance from GStat.calc_Meanx and calc_Varx and an H value at Cutoff for
		/// that standard deviation. It returns Exp(Mean + Vari/2 + Stdv*h/sqrt(n - 1)), so the
		/// bound is on the exponentiated scale of those statistics. Only a NaN H value is checked
		/// here.
		/// </summary>
		public static double calc_Lands_H_UCL(int n, double ConfCoef, double[] data)
		{
			double Mean = GStat.calc_Meanx(n, data);
			double Vari = GStat.calc_Varx(n, data);
			double Stdv = Math.Sqrt(Vari);
			double Cutoff = (1.0 - (1.0 - ConfCoef) / 2.0);
			double hVal = 0.0;
			double UCL;

			hVal = H_Stat.calc_H_Value(n, Cutoff, Stdv);
			if (double.IsNaN(hVal)) { return double.NaN; }
			UCL = Math.Exp(Mean + Vari / 2.0 + Stdv * hVal / Math.Sqrt(n - 1.0));

			return UCL;
		}

		public static double calc_Lands_H_LCL(int n, double ConfCoef, double[] data)
		{
			double Mean = GStat.calc_Meanx(n, data);
			double Vari = GStat.calc_Varx(n, data);
			double Stdv = Math.Sqrt(Vari);
			double Cutoff = (1.0 - (1.0 - ConfCoef) / 2.0);
			double hVal = 0.0;
			double LCL;

			// The LCL keeps the UCL formula unchanged and takes the H value at 1 - Cutoff instead,
			// 0.025 for ConfCoef 0.95, rather than flipping a sign.
			hVal = H_Stat.calc_H_Value(n, (1.0 - Cutoff), Stdv);
			if (double.IsNaN(hVal)) { return double.NaN; }
			LCL = Math.Exp(Mean + Vari / 2.0 + Stdv * hVal / Math.Sqrt(n - 1.0));

			return LCL;
		}

		/// <summary>
		/// Mean and variance from calc_Meanx/calc_Varx feed MVUE, which gives a point estimate
		/// (Stde) and its standard error (SEMe). The bound adds Chebyshev_Cutoff standard errors to
		/// the estimate.
		/// </summary>
		public static double calc_MVUE_Chebyshev_UCL(int n, double ConfCoef, double[] raw_data)
		{
			double Mean = GStat.calc_Meanx(n, raw_data);
			double Vari = GStat.calc_Varx(n, raw_data);
			double Stde = MVUE.calc_MVUE_Mean(n, Mean, Vari);
			double SEMe = MVUE.calc_MVUE_SE_of_Mean(n, Mean, Vari);
			double UCL;

			double Chebyshev_Cutoff = Calc.Chebyshev_Two_Sided_Cutoff(ConfCoef);
			// The cutoff is computed before this range check, but it is only used after the check
			// passes, so a ConfCoef outside (0, 1) still returns NaN.
			if (ConfCoef <= 0.0 || ConfCoef >= 1.0) { return double.NaN; }
			if (double.IsNaN(Stde)) { return double.NaN; }
			if (double.IsNaN(SEMe)) { return double.NaN; }
			UCL = Stde + Chebyshev_Cutoff * SEMe;

			return UCL;
		}

		/// <summary>
		/// Same inputs as the MVUE UCL, with the Chebyshev margin subtracted from the MVUE
		/// estimate.
		/// </summary>
		public static double calc_MVUE_Chebyshev_LCL(int n, double ConfCoef, double[] raw_data)
		{
			double Mean = GStat.calc_Meanx(n, raw_data);
			double Vari = GStat.calc_Varx(n, raw_data);
			double Stde = MVUE.calc_MVUE_Mean(n, Mean, Vari);
			double SEMe = MVUE.calc_MVUE_SE_of_Mean(n, Mean, Vari);
			double LCL;

			double Chebyshev_Cutoff = Calc.Chebyshev_Two_Sided_Cutoff(ConfCoef);
			if (ConfCoef <= 0.0 || ConfCoef >= 1.0) { return double.NaN; }
			if (double.IsNaN(Stde)) { return double.NaN; }
			if (double.IsNaN(SEMe)) { return double.NaN; }
			LCL = Stde - Chebyshev_Cutoff * SEMe;

			return LCL;
		}

		/// <summary>
		/// Returns 2·n·mean·ChiK divided by a Calc.Chi_Quantile value for N_star. The probability
		/// passed is 1 - CritBeta, where CritBeta comes from GAM.calc_Crit_Beta for n and Cutoff.
		/// Because the quantile is the divisor, the UCL and LCL differ only in which probability is
		/// passed.
		/// </summary>
		public static double calc_Adjusted_Gamma_UCL(int n, double ConfCoef, double[] data)
		{
			double ChiK = 0.0;
			double N_star = 0.0;
			double CritBeta = 0.0;
			double ChiVal = 0.0;
			double xMean = 0.0;
			double UCL = 0.0;
			double Cutoff = (1.0 - (1.0 - ConfCoef) / 2.0);

			// A null array returns NaN before any helper runs.
			if (data == null) { return double.NaN; }
			xMean = GStat.calc_Mean(n, data);
			ChiK = GAM.calc_K_Star(n, data);
			N_star = GAM.calc_NU_Star(n, ChiK);
			CritBeta = GAM.calc_Crit_Beta(n, Cutoff);
			ChiVal = Calc.Chi_Quantile(N_star, (1.0 - CritBeta));
			UCL = 2.0 * n * xMean * ChiK / ChiVal;

			return UCL;
		}

		/// <summary>
		/// Lower counterpart of the adjusted gamma bound. It uses the same numerator with the
		/// chi-square value taken at CritBeta itself.
		/// </summary>
		public static double calc_Adjusted_Gamma_LCL(int n, double ConfCoef, double[] data)
		{
			double ChiK = 0.0;
			double N_star = 0.0;
			double CritBeta = 0.0;
			double ChiVal = 0.0;
			double xMean = 0.0;
			double LCL = 0.0;
			double Cutoff = (1.0 - (1.0 - ConfCoef) / 2.0);

			if (data == null) { return double.NaN; }
			xMean = GStat.calc_Mean(n, data);
			ChiK = GAM.calc_K_Star(n, data);
			N_star = GAM.calc_NU_Star(n, ChiK);
			CritBeta = GAM.calc_Crit_Beta(n, Cutoff);
			ChiVal = Calc.Chi_Quantile(N_star, CritBeta);
			LCL = 2.0 * n * xMean * ChiK / ChiVal;

			return LCL;
		}

		/// <summary>
		/// Same 2·n·mean·ChiK/ChiVal form as the adjusted version. The chi-square value is taken
		/// directly at Cutoff, with no calc_Crit_Beta step and no null check.
		/// </summary>
		public static double calc_Approximate_Gamma_UCL(int n, double ConfCoef, double[] data)
		{
			double ChiK = 0.0;
			double NU = 0.0;
			double ChiVal = 0.0;
			double xMean = 0.0;
			double UCL = 0.0;
			double Cutoff = (1.0 - (1.0 - ConfCoef) / 2.0);

			xMean = GStat.calc_Mean(n, data);
			ChiK = GAM.calc_K_Star(n, data);
			NU = GAM.calc_NU_Star(n, ChiK);
			ChiVal = Calc.Chi_Quantile(NU, Cutoff);
			UCL = 2.0 * n * xMean * ChiK / ChiVal;
			return UCL;
		}

		/// <summary>
		/// Lower counterpart: the chi-square value is taken at 1 - Cutoff, for example 0.025 when
		/// ConfCoef is 0.95.
		/// </summary>
		public static double calc_Approximate_Gamma_LCL(int n, double ConfCoef, double[] data)
		{
			double ChiK = 0.0;
			double NU = 0.0;
			double ChiVal = 0.0;
			double xMean = 0.0;
			double LCL = 0.0;
			double Cutoff = (1.0 - (1.0 - ConfCoef) / 2.0);

			xMean = GStat.calc_Mean(n, data);
			ChiK = GAM.calc_K_Star(n, data);
			NU = GAM.calc_NU_Star(n, ChiK);
			ChiVal = Calc.Chi_Quantile(NU, (1.0 - Cutoff));
			LCL = 2.0 * n * xMean * ChiK / ChiVal;
			return LCL;
		}

		/// <summary>
		/// Same shape as the t bound, but the multiplier is Calc.Z_Cutoff(Cutoff), which takes no
		/// n. No minimum n is enforced here.
		/// </summary>
		public static double calc_Central_Limit_Theorem_UCL(int n, double ConfCoef, double mean, double vari)
		{
			double CritZ, UCL;
			double Cutoff = (1.0 - (1.0 - ConfCoef) / 2.0);

			CritZ = Calc.Z_Cutoff(Cutoff);
			if (double.IsNaN(CritZ)) { return double.NaN; }
			UCL = mean + CritZ * Math.Sqrt(vari / n);

			return UCL;
		}

		/// <summary>
		/// Mirror of the CLT UCL, subtracting the same z margin.
		/// </summary>
		public static double calc_Central_Limit_Theorem_LCL(int n, double ConfCoef, double mean, double vari)
		{
			double CritZ, LCL;
			double Cutoff = (1.0 - (1.0 - ConfCoef) / 2.0);

			CritZ = Calc.Z_Cutoff(Cutoff);
			if (double.IsNaN(CritZ)) { return double.NaN; }
			LCL = mean - CritZ * Math.Sqrt(vari / n);

			return LCL;
		}

		/// <summary>
		/// Builds the mean of each leave-one-out sample and turns each into a pseudo-value. It then
		/// adds the t critical value times the standard error of the pseudo-values to their
		/// average. Each leave-one-out sum is recomputed from scratch, so the work grows with n².
		/// </summary>
		public static double calc_Jackknife_UCL(int n, double ConfCoef, double[] data)
		{
			//	EPA document 240-R-06-001
			//	"Calculating Upper Confidence Limits for Exposure Point Concentrations at Hazardous Waste Sites"
			int i;
			int j;
			double t_val = 0.0;
			double datbarn = 0.0;
			double term1;
			double term2;
			double term3;
			double term4;
			double term4sq;
			double tempsq;
			double thetan;
			double Cutoff = (1.0 - (1.0 - ConfCoef) / 2.0);
			double[] dat1 = new double[n];
			double[] thetai = new double[n];

			if (n < 3) { return double.NaN; }

			datbarn = GStat.calc_Mean(n, data);
			if (double.IsNaN(datbarn)) { return double.NaN; }
			t_val = Calc.T_Cutoff(n, Cutoff);
			if (double.IsNaN(t_val)) { return double.NaN; }

			for (i = 0; i < n; i++)
			{
				term1 = 0.0;
				for (j = 0; j < n; j++)
				{
					if (j != i)
					{
						term1 += data[j];
					}
				}
				// dat1[i] is the mean of the other n - 1 values.
				dat1[i] = term1 / (n - 1.0);
			}

			term2 = 0.0;
			for (i = 0; i < n; i++)
			{
				// Pseudo-value. For data {1, 2, 6} with datbarn equal to their mean 3, dat1 is {4,
				// 3.5, 1.5}, and thetai is 9-8=1, 9-7=2, 9-3=6: the original values.
				thetai[i] = (n * datbarn) - (n - 1.0) * dat1[i];
				term2 += dat1[i];
			}

			term3 = term2 / n;
			// Jackknife estimate. In the example, term3 = 9/3 = 3 and thetan = 9 - 2·3 = 3.
			thetan = n * datbarn - (n - 1.0) * term3;

			term4 = 0.0;
			for (i = 0; i < n; i++)
			{
				tempsq = Math.Pow((thetai[i] - thetan), 2.0);
				term4 += tempsq;
			}

			// Sample variance of the pseudo-values. The example gives (4+1+9)/2 = 7, so the margin
			// is t_val·sqrt(7/3).
			term4sq = term4 / (n - 1.0);

			return thetan + t_val * Math.Sqrt(term4sq / n);
		}

		/// <summary>
		/// Identical jackknife computation to the UCL, with the margin subtracted at the end.
		/// </summary>
		public static double calc_Jackknife_LCL(int n, double ConfCoef, double[] data)
		{
			//	EPA document 240-R-06-001
			//	"Calculating Upper Confidence Limits for Exposure Point Concentrations at Hazardous Waste Sites"
			int i;
			int j;
			double t_val = 0.0;
			double datbarn = 0.0;
			double term1;
			double term2;
			double term3;
			double term4;
			double term4sq;
			double tempsq;
			double thetan;
			double Cutoff = (1.0 - (1.0 - ConfCoef) / 2.0);
			double[] dat1 = new double[n];
			double[] thetai = new double[n];

			if (n < 3) { return double.NaN; }

			datbarn = GStat.calc_Mean(n, data);
			if (double.IsNaN(datbarn)) { return double.NaN; }
			t_val = Calc.T_Cutoff(n, Cutoff);
			if (double.IsNaN(t_val)) { return double.NaN; }

			for (i = 0; i < n; i++)
			{
				term1 = 0.0;
				for (j = 0; j < n; j++)
				{
					if (j != i)
					{
						term1 += data[j];
					}
				}
				dat1[i] = term1 / (n - 1.0);
			}

			term2 = 0.0;
			for (i = 0; i < n; i++)
			{
				thetai[i] = (n * datbarn) - (n - 1.0) * dat1[i];
				term2 += dat1[i];
			}

			term3 = term2 / n;
			thetan = n * datbarn - (n - 1.0) * term3;

			term4 = 0.0;
			for (i = 0; i < n; i++)
			{
				tempsq = Math.Pow((thetai[i] - thetan), 2.0);
				term4 += tempsq;
			}

			term4sq = term4 / (n - 1.0);

			return thetan - t_val * Math.Sqrt(term4sq / n);
		}

		/// <summary>
		/// Resamples data nboot times with replacement and records the mean of each accepted
		/// resample in thetaj. It takes the variance of those means and combines its square root
		/// with Calc.Normal_Quantile(1 - Cutoff) around the original mean. It requires nboot of at
		/// least 100, ConfCoef strictly inside (0, 1), n of at least 5, and data that passes
		/// Test.is_Difference.
		/// </summary>
		public static double _calc_Standard_Bootstrap_UCL(int n, int nboot, double ConfCoef, double[] data)
		{
			int s = 0;
			int i;
			int pos;
			double Term1;
			double Term2;
			double xMean;
			double Vari;
			double UCL;
			double zVal;
			double Cutoff = (1.0 - (1.0 - ConfCoef) / 2.0);
			double[] data1 = new double[n];
			double[] thetaj = new double[nboot];
			Random gen = Utility.Rand();

			if (nboot < 100) { return double.NaN; }
			if (ConfCoef <= 0.0 || ConfCoef >= 1.0) { return double.NaN; }
			if (n < 5) { return double.NaN; }

			xMean = GStat.calc_Mean(n, data);
			if (double.IsNaN(xMean)) { return double.NaN; }
			if (!Test.is_Difference(n, data)) { return double.NaN; }

			do
			{
				thetaj[s] = 0.0;
				for (i = 0; i < n; i++)
				{
					// Random.Next(0, n) returns an index from 0 to n-1, so every draw is valid and
					// repeats are expected.
					pos = gen.Next(0, n);
					data1[i] = data[pos];
				}

				// Resamples are kept only if is_Difference passes. Rejected draws are redrawn, and
				// s advances only on acceptance. Data that cannot pass, for example when all values
				// are equal, returns NaN before this loop.
				if (Test.is_Difference(n, data1))
				{
					Term1 = 0.0;
					for (i = 0; i < n; i++)
					{
						Term1 += data1[i];
					}
					thetaj[s] = Term1 / n;
					s++;
				}

			} while (s < nboot);

			Term1 = 0.0;
			for (i = 0; i < nboot; i++)
			{
				Term1 += thetaj[i];
			}
			Term2 = Term1 / nboot;

			Term1 = 0.0;
			for (i = 0; i < nboot; i++)
			{
				Term1 += Math.Pow(thetaj[i] - Term2, 2);
			}
			// Variance of the nboot resample means, with divisor nboot - 1.
			Vari = Term1 / (nboot - 1.0);
			zVal = Calc.Normal_Quantile(1.0 - Cutoff);
			UCL = xMean + zVal * Math.Sqrt(Vari);

			return UCL;
		}

		/// <summary>
		/// Same resampling and variance as the one-sided version. The two limits are xMean minus
		/// and plus one shared margin, so they are symmetric about xMean.
		/// </summary>
		public static void calc_Standard_Bootstrap_Confidence_Limits(int n, int nboot, double ConfCoef, double[] data, out double LowerLimit, out double UpperLimit)
		{
			int s = 0;
			int i;
			int pos;
			double Term1;
			double Term2;
			double xMean;
			double Vari;
			double zVal;
			double Cutoff = (1.0 - (1.0 - ConfCoef) / 2.0);
			double[] data1 = new double[n];
			double[] thetaj = new double[nboot];
			Random gen = Utility.Rand();

			if (nboot < 100)
			{
				LowerLimit = UpperLimit = double.NaN;
				return;
			}

			if (ConfCoef <= 0.0 || ConfCoef >= 1.0)
			{
				LowerLimit = UpperLimit = double.NaN;
				return;
			}

			if (n < 5)
			{
				LowerLimit = UpperLimit = double.NaN;
				return;
			}

			xMean = GStat.calc_Mean(n, data);
			if (double.IsNaN(xMean) || !Test.is_Difference(n, data))
			{
				LowerLimit = UpperLimit = double.NaN;
				return;
			}

			do
			{
				thetaj[s] = 0.0;
				for (i = 0; i < n; i++)
				{
					pos = gen.Next(0, n);
					data1[i] = data[pos];
				}

				if (Test.is_Difference(n, data1))
				{
					Term1 = 0.0;
					for (i = 0; i < n; i++)
					{
						Term1 += data1[i];
					}
					thetaj[s] = Term1 / n;
					s++;
				}

			} while (s < nboot);

			Term1 = 0.0;
			for (i = 0; i < nboot; i++)
			{
				Term1 += thetaj[i];
			}
			Term2 = Term1 / nboot;

			Term1 = 0.0;
			for (i = 0; i < nboot; i++)
			{
				Term1 += Math.Pow(thetaj[i] - Term2, 2);
			}
			Vari = Term1 / (nboot - 1.0);
			zVal = Calc.Normal_Quantile(1.0 - Cutoff);
			LowerLimit = xMean - zVal * Math.Sqrt(Vari);
			UpperLimit = xMean + zVal * Math.Sqrt(Vari);
		}

		/// <summary>
		/// For each accepted resample it computes sqrt(n)·(resample mean - xMean)/resample standard
		/// deviation. It sorts these values and takes the one at the lower-tail index. It scales
		/// that value by xStdv/sqrt(n) and subtracts it from xMean; subtracting the lower-tail
		/// statistic is what places the result on the upper side.
		/// </summary>
		public static double _calc_Bootstrap_T_UCL(int n, int nboot, double ConfCoef, double[] data)
		{
			int i;
			int pos;
			int s = 0;
			int rank;
			double xMean = 0.0;
			double xStdv = 0.0;
			double Term1 = 0.0;
			double Term2 = 0.0;
			double xSum = 0.0;
			double t_Stat;
			double t_Star;
			double UCL;
			double Cutoff = (1.0 - (1.0 - ConfCoef) / 2.0);
			double[] data1 = new double[n];
			double[] t_Boot = new double[nboot];
			Random gen = Utility.Rand();

			if (nboot < 100) { return double.NaN; }
			if (ConfCoef <= 0.0 || ConfCoef >= 1.0) { return double.NaN; }
			if (n < 5) { return double.NaN; }

			xMean = GStat.calc_Mean(n, data);
			if (double.IsNaN(xMean) || !Test.is_Difference(n, data)) { return double.NaN; }

			xStdv = GStat.calc_Standard_Deviation(n, xMean, data);
			if (double.IsNaN(xStdv)) { return double.NaN; }

			do
			{
				t_Boot[s] = 0.0;
				for (i = 0; i < n; i++)
				{
					pos = gen.Next(0, n);
					data1[i] = data[pos];
				}

				if (Test.is_Difference(n, data1))
				{
					xSum = 0.0;
					Term2 = 0.0;
					for (i = 0; i < n; i++)
					{
						xSum += data1[i];
						Term2 += data1[i] * data1[i];
					}

					Term1 = xSum / n;
					// Resample standard deviation from running sums: sqrt((Σx² - n·mean²)/(n -
					// 1)).
					Term2 = Math.Sqrt((Term2 - n * Term1 * Term1) / (n - 1.0));
					t_Boot[s] = Math.Sqrt(n) * (Term1 - xMean) / Term2;
					s++;
				}

			} while (s < nboot);

			Sort.bobsort(t_Boot, 0, nboot - 1);
			// Lower-tail index. With nboot 1000 and Cutoff 0.975 it is about 1000·0.025 - 1 = 24,
			// the 25th smallest value; the cast truncates toward zero.
			rank = (int)(nboot * (1.0 - Cutoff) - 1.0);
			t_Stat = t_Boot[rank];
			t_Star = t_Stat * xStdv / Math.Sqrt(n);

			UCL = xMean - t_Star;
			return UCL;
		}

		/// <summary>
		/// Both limits use xMean - t·xStdv/sqrt(n). The statistic at the Cutoff index, from the
		/// upper tail, gives the lower limit. The one at the 1 - Cutoff index gives the upper
		/// limit.
		/// </summary>
		public static void calc_Bootstrap_T_Confidence_Levels(int n, int nboot, double ConfCoef, double[] data, out double LowerLimit, out double UpperLimit)
		{
			int i;
			int pos;
			int s = 0;
			int rank;
			double xMean = 0.0;
			double xStdv = 0.0;
			double Term1 = 0.0;
			double Term2 = 0.0;
			double xSum = 0.0;
			double t_Stat;
			double t_Star;
			double Cutoff = (1.0 - (1.0 - ConfCoef) / 2.0);
			double[] data1 = new double[n];
			double[] t_Boot = new double[nboot];
			Random gen = Utility.Rand();

			if (nboot < 100)
			{
				LowerLimit = UpperLimit = double.NaN;
				return;
			}
			// Checks Cutoff, not ConfCoef. Since Cutoff = (1 + ConfCoef)/2, this passes any
			// ConfCoef strictly between -1 and 1.
			if (Cutoff <= 0.0 || Cutoff >= 1.0)
			{
				LowerLimit = UpperLimit = double.NaN;
				return;
			}
			if (n < 5)
			{
				LowerLimit = UpperLimit = double.NaN;
				return;
			}

			xMean = GStat.calc_Mean(n, data);
			if (double.IsNaN(xMean) || !Test.is_Difference(n, data))
			{
				LowerLimit = UpperLimit = double.NaN;
				return;
			}

			xStdv = GStat.calc_Standard_Deviation(n, xMean, data);
			if (double.IsNaN(xStdv))
			{
				LowerLimit = UpperLimit = double.NaN;
				return;
			}

			do
			{
				t_Boot[s] = 0.0;
				for (i = 0; i < n; i++)
				{
					pos = gen.Next(0, n);
					data1[i] = data[pos];
				}

				if (Test.is_Difference(n, data1))
				{
					xSum = 0.0;
					Term2 = 0.0;
					for (i = 0; i < n; i++)
					{
						xSum += data1[i];
						Term2 += data1[i] * data1[i];
					}

					Term1 = xSum / n;
					Term2 = Math.Sqrt((Term2 - n * Term1 * Term1) / (n - 1.0));
					t_Boot[s] = Math.Sqrt(n) * (Term1 - xMean) / Term2;
					s++;
				}

			} while (s < nboot);

			Sort.bobsort(t_Boot, 0, nboot - 1);

			rank = (int)(nboot * Cutoff - 1.0);
			t_Stat = t_Boot[rank];
			t_Star = t_Stat * xStdv / Math.Sqrt(n);
			LowerLimit = xMean - t_Star;

			rank = (int)(nboot * (1.0 - Cutoff) - 1.0);
			t_Stat = t_Boot[rank];
			t_Star = t_Stat * xStdv / Math.Sqrt(n);
			UpperLimit = xMean - t_Star;
		}

		/// <summary>
		/// Sorts the accepted resample means and returns the one at index (int)(nboot·Cutoff - 1).
		/// With nboot 1000 and Cutoff 0.975 that is about index 974, the 975th smallest.
		/// </summary>
		public static double calc_Percentile_Bootstrap_UCL(int n, int nboot, double ConfCoef, double[] data)
		{
			int s = 0, i, pos, rank;
			double xMean, xSum;
			double Cutoff = (1.0 - (1.0 - ConfCoef) / 2.0);
			double[] data1 = new double[n];
			double[] thetaj = new double[nboot];
			Random gen = Utility.Rand();

			if (nboot < 100) { return double.NaN; }
			if (Cutoff <= 0.0 || Cutoff >= 1.0) { return double.NaN; }
			if (n < 5) { return double.NaN; }

			xMean = GStat.calc_Mean(n, data);
			if (double.IsNaN(xMean) || !Test.is_Difference(n, data)) { return double.NaN; }

			do
			{
				thetaj[s] = 0.0;
				// The sum is built while drawing and reset on every attempt, so a rejected
				// resample never adds to the next one.
				xSum = 0.0;
				for (i = 0; i < n; i++)
				{
					pos = gen.Next(0, n);
					data1[i] = data[pos];
					xSum += data1[i];
				}

				if (Test.is_Difference(n, data1))
				{
					thetaj[s] = xSum / n;
					s++;
				}
			} while (s < nboot);

			//	Bobsort thetaj
			Sort.bobsort(thetaj, 0, nboot - 1);

			rank = (int)(nboot * (Cutoff) - 1);
			return thetaj[rank];
		}

		/// <summary>
		/// Reads one sorted array of resample means twice. The lower limit comes from the (1 -
		/// Cutoff) index and the upper limit from the Cutoff index.
		/// </summary>
		public static void Percentile_Bootstrap_Confidence_Limits(int n, int nboot, double ConfCoef, double[] data, out double LowerLimit, out double UpperLimit)
		{
			int s = 0, i, pos, rank;
			double xMean, xSum;
			double Cutoff = (1.0 - (1.0 - ConfCoef) / 2.0);
			double[] data1 = new double[n];
			double[] thetaj = new double[nboot];
			Random gen = Utility.Rand();

			if (nboot < 100)
			{
				LowerLimit = UpperLimit = double.NaN;
				return;
			}

			if (Cutoff <= 0.0 || Cutoff >= 1.0)
			{
				LowerLimit = UpperLimit = double.NaN;
				return;
			}

			if (n < 5)
			{
				LowerLimit = UpperLimit = double.NaN;
				return;
			}

			xMean = GStat.calc_Mean(n, data);
			if (double.IsNaN(xMean) || !Test.is_Difference(n, data))
			{
				LowerLimit = UpperLimit = double.NaN;
				return;
			}

			do
			{
				thetaj[s] = 0.0;
				xSum = 0.0;
				for (i = 0; i < n; i++)
				{
					pos = gen.Next(0, n);
					data1[i] = data[pos];
					xSum += data1[i];
				}

				if (Test.is_Difference(n, data1))
				{
					thetaj[s] = xSum / n;
					s++;
				}
			} while (s < nboot);

			//	Bobsort thetaj
			Sort.bobsort(thetaj, 0, nboot - 1);

			rank = (int)(nboot * (1.0 - Cutoff) - 1);
			LowerLimit = thetaj[rank];
			rank = (int)(nboot * (Cutoff) - 1);
			UpperLimit = thetaj[rank];
		}

		/// <summary>
		/// Bias-corrected and accelerated bootstrap. The acceleration b comes from leave-one-out
		/// means, and the bias correction z0 from how many resample means fall below xMean. Both
		/// shift the probabilities at which the sorted resample means are read.
		/// </summary>
		public static void BCA_Bootstrap_Confidence_Limits(int n, int nboot, double ConfCoef, double[] data, out double LowerLimit, out double UpperLimit)
		{
			//	EPA document 240-R-06-001
			//	Calculating Upper Confidence Limits for Exposure Point Concentrations at Hazardous Waste Sites"

			int i, j, pos, s = 0;
			int less = 0;
			double xTemp;
			double Term1;
			double Term2;
			double xMean = 0.0;
			double Diff, TheSum, AAA, BBB, b;
			double z0, alpha, z_Quant, BCa_low, BCa_hi, BCa_NUM;
			double Cutoff = (1.0 - (1.0 - ConfCoef) / 2.0);
			double[] thetai = new double[n];
			double[] data1 = new double[n];
			double[] thetaj = new double[nboot];

			Random gen = Utility.Rand();

			// Both outputs are set to NaN first, so every early return leaves them defined.
			LowerLimit = UpperLimit = double.NaN;

			if (nboot < 100) { return; }
			if (Cutoff <= 0.0 || Cutoff >= 1.0) { return; }
			if (n < 5) { return; }
			// Besides the usual nboot, Cutoff and n checks, Calc.Distinct_Count on the data must
			// be at least 4.
			if (Calc.Distinct_Count(n, data) < 4) { return; }

			xMean = GStat.calc_Mean(n, data);
			if (double.IsNaN(xMean)) { return; }

			AAA = 0.0;
			for (i = 0; i < n; i++)
			{
				xTemp = 0.0;
				for (j = 0; j < n; j++)
				{
					if (j != i)
					{
						xTemp += data[j];
					}
				}
				// Mean of the other n - 1 values. AAA sums these so their average, TheSum, can be
				// formed.
				thetai[i] = xTemp / (n - 1.0);
				AAA += thetai[i];
			}

			TheSum = AAA / n;
			Term1 = 0.0;
			Term2 = 0.0;
			for (i = 0; i < n; i++)
			{
				Diff = TheSum - thetai[i];
				Term1 += Math.Pow(Diff, 3.0);
				Term2 += Math.Pow(Diff, 2.0);
			}
			// With d = TheSum - thetai[i], b = Σd³ / (6·(Σd²)^1.5). If every leave-one-out mean is
			// equal, both sums are 0 and b is NaN.
			Term2 = 6.0 * Math.Pow(Term2, 1.5);

			b = Term1 / Term2;

			i = 0;
			do
			{
				thetaj[i] = 0.0;
				xTemp = 0.0;
				for (j = 0; j < n; j++)
				{
					pos = gen.Next(0, n);
					data1[j] = data[pos];
					xTemp += data1[j];
				}

				if (Test.is_Difference(n, data1))
				{
					thetaj[i] = xTemp / n;
					if (thetaj[i] < xMean)
					{
						less++;
					}
					i++;
				}
			} while (i < nboot);

			// BBB is the share of accepted resample means not below xMean. For example, less = 400
			// of 1000 gives 0.6, and z0 is Normal_Quantile of that share.
			BBB = 1.0 - ((double)less / nboot);
			z0 = Calc.Normal_Quantile(BBB);
			// A single quantile at 1 - Cutoff, 0.025 for ConfCoef 0.95, is added to z0 for one
			// adjusted point and subtracted from it for the other.
			z_Quant = Calc.Normal_Quantile(1.0 - Cutoff);

			alpha = z0 + z_Quant;
			// Adjusted point z0 + alpha/(1 - b·alpha), turned into a probability by the normal
			// CDF. That probability times nboot picks the index read after sorting.
			BCa_NUM = z0 + alpha / (1.0 - b * alpha);
			// A negative argument is handled as 1 - Normal_CDF(-x), so Normal_CDF is called only
			// with non-negative values.
			BCa_hi = (BCa_NUM >= 0.0) ? Calc.Normal_CDF(BCa_NUM) : 1 - Calc.Normal_CDF(-BCa_NUM);

			alpha = z0 - z_Quant;
			BCa_NUM = z0 + alpha / (1.0 - b * alpha);
			BCa_low = (BCa_NUM >= 0.0) ? Calc.Normal_CDF(BCa_NUM) : 1 - Calc.Normal_CDF(-BCa_NUM);

			Sort.bobsort(thetaj, 0, nboot - 1);
			// The index is (int)(nboot*p - 1). If p is below 1/nboot, this goes negative, so it
			// is clamped at 0.
			s = (int)(nboot * BCa_hi - 1);
			if (s < 0) { s = 0; }
			UpperLimit = thetaj[s];
			s = (int)(nboot * BCa_low - 1);
			if (s < 0) { s = 0; }
			LowerLimit = thetaj[s];
		}

		/// <summary>
		/// Returns the sample mean plus Calc.Chebyshev_Two_Sided_Cutoff(ConfCoef)·sqrt(Vari/n).
		/// There is no explicit range check on ConfCoef; a NaN from any of the three helpers
		/// returns NaN.
		/// </summary>
		public static double _calc_Chebyshev_UCL(int n, double ConfCoef, double[] raw_data)
		{
			double Mean = GStat.calc_Mean(n, raw_data);
			double Vari = GStat.calc_Variance(n, raw_data);
			double Chebyshev_Cutoff = Calc.Chebyshev_Two_Sided_Cutoff(ConfCoef);

			if (double.IsNaN(Mean)) { return double.NaN; }
			if (double.IsNaN(Vari)) { return double.NaN; }
			if (double.IsNaN(Chebyshev_Cutoff)) { return double.NaN; }

			return Mean + Chebyshev_Cutoff * Math.Sqrt(Vari / n);
		}

		/// <summary>
		/// Mirror of the plain Chebyshev UCL, with the margin subtracted.
		/// </summary>
		public static double _calc_Chebyshev_LCL(int n, double ConfCoef, double[] raw_data)
		{
			double Mean = GStat.calc_Mean(n, raw_data);
			double Vari = GStat.calc_Variance(n, raw_data);
			double Chebyshev_Cutoff = Calc.Chebyshev_Two_Sided_Cutoff(ConfCoef);

			if (double.IsNaN(Mean)) { return double.NaN; }
			if (double.IsNaN(Vari)) { return double.NaN; }
			if (double.IsNaN(Chebyshev_Cutoff)) { return double.NaN; }

			return Mean - Chebyshev_Cutoff * Math.Sqrt(Vari / n);
		}

		/// <summary>
		/// Computes mean, variance and cutoff once and returns both Chebyshev limits. A NaN in any
		/// of them sets both outputs to NaN.
		/// </summary>
		public static void calc_Chebyshev_Limits(int n, double ConfCoef, double[] raw_data, out double LCL, out double UCL)
		{
			double Mean = GStat.calc_Mean(n, raw_data);
			double Vari = GStat.calc_Variance(n, raw_data);
			double Chebyshev_Cutoff = Calc.Chebyshev_Two_Sided_Cutoff(ConfCoef);

			if (double.IsNaN(Mean) || double.IsNaN(Vari) || double.IsNaN(Chebyshev_Cutoff))
			{
				LCL = UCL = double.NaN;
				return;
			}

			LCL = Mean - Chebyshev_Cutoff * Math.Sqrt(Vari / n);
			UCL = Mean + Chebyshev_Cutoff * Math.Sqrt(Vari / n);
		}

		/// <summary>
		/// Moves the centre from mean by SumCubed/(6·vari·n), using HUH.calc_Sum_Cubed, then adds
		/// the ordinary t margin. For example, mean 10, vari 4, n 5 and SumCubed 120 move the
		/// centre by 120/120 = 1, to 11.
		/// </summary>
		public static double calc_Modified_T_UCL(int n, double ConfCoef, double mean, double vari, double[] data)
		{
			double Quant;
			double SumCubed;
			double Interm;
			double UCL;

			double Cutoff = (1.0 - (1.0 - ConfCoef) / 2.0);

			Quant = Calc.T_Cutoff(n, Cutoff);
			if (double.IsNaN(Quant)) { return double.NaN; }

			SumCubed = HUH.calc_Sum_Cubed(n, data);
			if (double.IsNaN(SumCubed)) { return double.NaN; }


			Interm = mean + SumCubed / (6.0 * vari * n);

			UCL = Interm + Quant * Math.Sqrt(vari / (n));


			return UCL;
		}

		public static double calc_Modified_T_LCL(int n, double ConfCoef, double mean, double vari, double[] data)
		{
			double Quant;
			double SumCubed;
			double Interm;
			double LCL;

			double Cutoff = (1.0 - (1.0 - ConfCoef) / 2.0);

			// The LCL negates the critical value and adds it. The same shifted centre Interm is
			// used with the margin below it, so the pair is symmetric about Interm rather than
			// about mean.
			Quant = -Calc.T_Cutoff(n, Cutoff);
			if (double.IsNaN(Quant)) { return double.NaN; }

			SumCubed = HUH.calc_Sum_Cubed(n, data);
			if (double.IsNaN(SumCubed)) { return double.NaN; }


			Interm = mean + SumCubed / (6.0 * vari * n);

			LCL = Interm + Quant * Math.Sqrt(vari / (n));


			return LCL;
		}

		/// <summary>
		/// The margin multiplier is HUH.calc_ModCon_Value for n, the standard deviation, the z
		/// critical value and the data, in place of the z value itself. The centre stays at mean.
		/// </summary>
		public static double calc_Adjusted_CLT_UCL(int n, double ConfCoef, double mean, double vari, double[] data)
		{
			double Quant;
			double ModCon;
			double SD;
			double UCL;

			double Cutoff = (1.0 - (1.0 - ConfCoef) / 2.0);
			Quant = Calc.Z_Cutoff(Cutoff);
			if (double.IsNaN(Quant)) { return double.NaN; }

			SD = Math.Sqrt(vari);
			ModCon = HUH.calc_ModCon_Value(n, SD, Quant, data);
			UCL = mean + ModCon * Math.Sqrt(vari / n);

			return UCL;
		}

		public static double calc_Adjusted_CLT_LCL(int n, double ConfCoef, double mean, double vari, double[] data)
		{
			double Quant;
			double ModCon;
			double SD;
			double LCL;

			double Cutoff = (1.0 - (1.0 - ConfCoef) / 2.0);
			Quant = Calc.Z_Cutoff(Cutoff);
			if (double.IsNaN(Quant)) { return double.NaN; }

			SD = Math.Sqrt(vari);
			vari = SD * SD;
			ModCon = HUH.calc_ModCon_Value(n, SD, Quant, data);
			LCL = mean - ModCon * Math.Sqrt(vari / n);

			return LCL;
		}

		/// <summary>
		/// Mean and standard deviation come from MLE using data together with the parallel detects
		/// array, and the bound is Mean + t·Stdv/sqrt(n). The t value is fetched first, so a NaN
		/// there returns before the MLE helpers run.
		/// </summary>
		public static double calc_MLE_T_Cutoff_UCL(int n, double ConfCoef, double[] data, double[] detects)
		{
			double Mean;
			double Stdv;
			double t_Star;
			double UCL;
			double Cutoff = (1.0 - (1.0 - ConfCoef) / 2.0);

			t_Star = Calc.T_Cutoff(n, Cutoff);
			if (double.IsNaN(t_Star)) { return double.NaN; }

			Mean = MLE.calc_MLE_Mean(n, data, detects);
			if (double.IsNaN(Mean)) { return double.NaN; }

			Stdv = MLE.calc_MLE_Stdv(n, data, detects);
			if (double.IsNaN(Stdv)) { return double.NaN; }

			UCL = Mean + t_Star * (Stdv / Math.Sqrt(n));

			return UCL;
		}

		/// <summary>
		/// Mirror of the MLE UCL, with the t margin subtracted from the MLE mean.
		/// </summary>
		public static double calc_MLE_T_Cutoff_LCL(int n, double ConfCoef, double[] data, double[] detects)
		{
			double Mean;
			double Stdv;
			double t_Star;
			double LCL;
			double Cutoff = (1.0 - (1.0 - ConfCoef) / 2.0);

			t_Star = Calc.T_Cutoff(n, Cutoff);
			if (double.IsNaN(t_Star)) { return double.NaN; }

			Mean = MLE.calc_MLE_Mean(n, data, detects);
			if (double.IsNaN(Mean)) { return double.NaN; }

			Stdv = MLE.calc_MLE_Stdv(n, data, detects);
			if (double.IsNaN(Stdv)) { return double.NaN; }

			LCL = Mean - t_Star * (Stdv / Math.Sqrt(n));

			return LCL;
		}

		/// <summary>
		/// Uses the Kaplan-Meier mean and standard error from KM, with data and detects indexed
		/// together. The SEM is used as the margin's scale directly, with no further division by
		/// sqrt(n).
		/// </summary>
		public static double calc_Kaplan_Meier_T_Cutoff_UCL(int n, double ConfCoef, double[] data, double[] detects)
		{
			double kmMean;
			double kmSEM;
			double t_Star;
			double UCL;
			double Cutoff = 1.0 - (1.0 - ConfCoef) / 2.0;

			if (n < 2) { return double.NaN; }
			if (Cutoff <= 0.0 || Cutoff >= 1.0) { return double.NaN; }

			kmMean = KM.calc_Kaplan_Meier_Mean(n, data, detects);
			if (double.IsNaN(kmMean)) { return double.NaN; }
			kmSEM = KM.calc_Kaplan_Meier_SEM(n, data, detects);
			if (double.IsNaN(kmSEM)) { return double.NaN; }
			t_Star = Calc.T_Cutoff(n, Cutoff);
			if (double.IsNaN(t_Star)) { return double.NaN; }

			UCL = kmMean + t_Star * kmSEM;

			return UCL;
		}

		public static double calc_Kaplan_Meier_T_Cutoff_LCL(int n, double ConfCoef, double[] data, double[] detects)
		{
			double kmMean;
			double kmSEM;
			double t_Star;
			double LCL;
			double Cutoff = 1.0 - (1.0 - ConfCoef) / 2.0;

			if (n < 2) { return double.NaN; }
			if (Cutoff <= 0.0 || Cutoff >= 1.0) { return double.NaN; }

			kmMean = KM.calc_Kaplan_Meier_Mean(n, data, detects);
			if (double.IsNaN(kmMean)) { return double.NaN; }
			kmSEM = KM.calc_Kaplan_Meier_SEM(n, data, detects);
			if (double.IsNaN(kmSEM)) { return double.NaN; }
			t_Star = Calc.T_Cutoff(n, Cutoff);
			if (double.IsNaN(t_Star)) { return double.NaN; }

			LCL = kmMean - t_Star * kmSEM;

			return LCL;
		}

		/// <summary>
		/// Same as the KM t bound, except the multiplier is Calc.Normal_Quantile(1 - Cutoff)
		/// instead of a t value.
		/// </summary>
		public static double calc_Kaplan_Meier_Z_UCL(int n, double ConfCoef, double[] data, double[] detects)
		{
			double kmMean;
			double kmSEM;
			double z_Star;
			double UCL;
			double Cutoff = 1.0 - (1.0 - ConfCoef) / 2.0;

			if (Cutoff <= 0.0 || Cutoff >= 1.0) { return double.NaN; }
			if (n < 2) { return double.NaN; }

			kmMean = KM.calc_Kaplan_Meier_Mean(n, data, detects);
			if (double.IsNaN(kmMean)) { return double.NaN; }
			kmSEM = KM.calc_Kaplan_Meier_SEM(n, data, detects);
			if (double.IsNaN(kmSEM)) { return double.NaN; }
			z_Star = Calc.Normal_Quantile(1.0 - Cutoff);

			UCL = kmMean + z_Star * kmSEM;

			return UCL;
		}

		public static double calc_Kaplan_Meier_Z_LCL(int n, double ConfCoef, double[] data, double[] detects)
		{
			double kmMean;
			double kmSEM;
			double z_Star;
			double LCL;
			double Cutoff = 1.0 - (1.0 - ConfCoef) / 2.0;

			if (Cutoff <= 0.0 || Cutoff >= 1.0) { return double.NaN; }
			if (n < 2) { return double.NaN; }

			kmMean = KM.calc_Kaplan_Meier_Mean(n, data, detects);
			if (double.IsNaN(kmMean)) { return double.NaN; }
			kmSEM = KM.calc_Kaplan_Meier_SEM(n, data, detects);
			if (double.IsNaN(kmSEM)) { return double.NaN; }
			z_Star = Calc.Normal_Quantile(1.0 - Cutoff);

			LCL = kmMean - z_Star * kmSEM;

			return LCL;
		}

		/// <summary>
		/// Draws value/detect pairs with one shared index and computes a KM mean for each accepted
		/// resample. It returns the sorted mean at the Cutoff index. The is_Difference test looks
		/// only at the resampled values, not the detect flags.
		/// </summary>
		public static double calc_Kaplan_Meier_Percentile_UCL(int n, int nboot, double ConfCoef, double[] data, double[] detects)
		{
			int s = 0, i, pos, rank;
			double km1;
			double Cutoff = (1.0 - (1.0 - ConfCoef) / 2.0);
			double[] data1 = new double[n];
			double[] detects1 = new double[n];
			double[] thetaj = new double[nboot];
			Random gen = Utility.Rand();

			if (nboot < 100) { return double.NaN; }
			if (Cutoff <= 0.0 || Cutoff >= 1.0) { return double.NaN; }
			if (n < 5) { return double.NaN; }

			km1 = KM.calc_Kaplan_Meier_Mean(n, data, detects);
			if (double.IsNaN(km1) || !Test.is_Difference(n, data)) { return double.NaN; }

			do
			{
				thetaj[s] = 0.0;
				for (i = 0; i < n; i++)
				{
					pos = gen.Next(0, n);
					data1[i] = data[pos];
					// Using the same pos for both arrays keeps each value paired with its own
					// detect flag.
					detects1[i] = detects[pos];
				}

				if (Test.is_Difference(n, data1))
				{
					thetaj[s] = KM.calc_Kaplan_Meier_Mean(n, data1, detects1);
					s++;
				}

			} while (s < nboot);

			//	Bobsort thetaj
			Sort.bobsort(thetaj, 0, nboot - 1);

			rank = (int)(nboot * Cutoff - 1);
			return thetaj[rank];
		}

		/// <summary>
		/// Same paired resampling as the KM percentile UCL. The lower limit is read at the (1 -
		/// Cutoff) index and the upper at the Cutoff index of the sorted KM means.
		/// </summary>
		public static void calc_Kaplan_Meier_Percentile_Confidence_Limits(int n, int nboot, double ConfCoef, double[] data, double[] detects, out double LowerLimit, out double UpperLimit)
		{
			int s = 0, i, pos, rank;
			double km1;
			double Cutoff = (1.0 - (1.0 - ConfCoef) / 2.0);
			double[] data1 = new double[n];
			double[] detects1 = new double[n];
			double[] thetaj = new double[nboot];
			Random gen = Utility.Rand();

			if (nboot < 100)
			{
				LowerLimit = UpperLimit = double.NaN;
				return;
			}
			if (Cutoff <= 0.0 || Cutoff >= 1.0)
			{
				LowerLimit = UpperLimit = double.NaN;
				return;
			}
			if (n < 5)
			{
				LowerLimit = UpperLimit = double.NaN;
				return;
			}

			km1 = KM.calc_Kaplan_Meier_Mean(n, data, detects);
			if (double.IsNaN(km1) || !Test.is_Difference(n, data))
			{
				LowerLimit = UpperLimit = double.NaN;
				return;
			}

			do
			{
				thetaj[s] = 0.0;
				for (i = 0; i < n; i++)
				{
					pos = gen.Next(0, n);
					data1[i] = data[pos];
					detects1[i] = detects[pos];
				}

				if (Test.is_Difference(n, data1))
				{
					thetaj[s] = KM.calc_Kaplan_Meier_Mean(n, data1, detects1);
					s++;
				}

			} while (s < nboot);

			//	Bobsort thetaj
			Sort.bobsort(thetaj, 0, nboot - 1);

			rank = (int)(nboot * (1.0 - Cutoff) - 1);
			LowerLimit = thetaj[rank];

			rank = (int)(nboot * Cutoff - 1);
			UpperLimit = thetaj[rank];
		}

		/// <summary>
		/// BCa on the Kaplan-Meier mean. The acceleration comes from leave-one-out KM means, and
		/// the bias correction from the count of resample KM means below the full-sample km1.
		/// </summary>
		public static void calc_Kaplan_Meier_BCA_Confidence_Limits(int n, int nboot, double ConfCoef, double[] data, double[] detects,
			out double LowerLimit, out double UpperLimit)
		{
			//	EPA document 240-R-06-001
			//	Calculating Upper Confidence Limits for Exposure Point Concentrations at Hazardous Waste Sites"

			int i, j, pos, loc;
			int less = 0;
			double km1, kmBoot, Diff, TheSum, AAA, BBB, b;
			double z0, alpha, z_low, z_hi, BCa_low, BCa_hi, BCa_UPPER, BCa_LOWER;
			double Term1;
			double Term2;
			double Cutoff = 1.0 - (1.0 - ConfCoef) / 2.0;
			// Scratch arrays of size n - 1 hold each leave-one-out sample and are overwritten for
			// every i.
			double[] datj = new double[n - 1];
			double[] detj = new double[n - 1];
			double[] thetai = new double[n];
			double[] data1 = new double[n];
			double[] detects1 = new double[n];
			double[] thetaj = new double[nboot];
			Random gen = Utility.Rand();

			LowerLimit = UpperLimit = double.NaN;

			if (nboot < 100) { return; }
			if (Cutoff <= 0.0 || Cutoff >= 1.0) { return; }
			if (n < 5) { return; }

			km1 = KM.calc_Kaplan_Meier_Mean(n, data, detects);
			if (double.IsNaN(km1) || !Test.is_Difference(n, data)) { return; }

			AAA = 0.0;
			for (i = 0; i < n; i++)
			{
				loc = 0;
				for (j = 0; j < n; j++)
				{
					if (j != i)
					{
						datj[loc] = data[j];
						detj[loc] = detects[j];
						loc++;
					}
				}
				// KM mean of the n - 1 remaining pairs. loc packs them so there is no gap where
				// index i was dropped.
				thetai[i] = KM.calc_Kaplan_Meier_Mean(n - 1, datj, detj);
				AAA += thetai[i];
			}

			TheSum = AAA / n;
			Term1 = 0.0;
			Term2 = 0.0;
			for (i = 0; i < n; i++)
			{
				Diff = TheSum - thetai[i];
				Term1 += Math.Pow(Diff, 3.0);
				Term2 += Math.Pow(Diff, 2.0);
			}
			Term2 = 6.0 * Math.Pow(Term2, 1.5);

			b = Term1 / Term2;

			i = 0;
			do
			{
				thetaj[i] = 0.0;
				for (j = 0; j < n; j++)
				{
					pos = gen.Next(0, n);
					data1[j] = data[pos];
					detects1[j] = detects[pos];
				}

				if (Test.is_Difference(n, data1))
				{
					kmBoot = KM.calc_Kaplan_Meier_Mean(n, data1, detects1);
					thetaj[i] = kmBoot;

					// Counts resample means below km1, as the uncensored BCa does.
					if (kmBoot < km1)
					{
						less++;
					}
					i++;
				}
			} while (i < nboot);

			BBB = 1.0 - ((double)less / nboot);
			z0 = Calc.Normal_Quantile(BBB);

			// Unlike the uncensored BCa, the lower point starts from the quantile at Cutoff and
			// the upper from the quantile at 1 - Cutoff. Both are added to z0, rather than one
			// quantile being added and subtracted.
			z_low = Calc.Normal_Quantile(Cutoff);
			alpha = z0 + z_low;
			BCa_LOWER = z0 + alpha / (1.0 - b * alpha);
			BCa_low = (BCa_LOWER >= 0.0) ? Calc.Normal_CDF(BCa_LOWER) : 1 - Calc.Normal_CDF(-BCa_LOWER);

			z_hi = Calc.Normal_Quantile(1 - Cutoff);
			alpha = z0 + z_hi;
			BCa_UPPER = z0 + alpha / (1.0 - b * alpha);
			BCa_hi = (BCa_UPPER >= 0.0) ? Calc.Normal_CDF(BCa_UPPER) : 1 - Calc.Normal_CDF(-BCa_UPPER);

			Sort.bobsort(thetaj, 0, nboot - 1);
			pos = (int)(nboot * BCa_hi - 1);
			if (pos < 0) { pos = 0; }
			UpperLimit = thetaj[pos];
			pos = (int)(nboot * BCa_low - 1);
			// The lower index is clamped to [0, nboot-1], the upper one at 0.
			if (pos < 0) { pos = 0; }
			if (pos >= nboot) { pos = nboot - 1; }
			LowerLimit = thetaj[pos];
		}

		/// <summary>
		/// The multiplier is computed from ConfCoef itself, not Cutoff, as sqrt(1/(1 - ConfCoef)).
		/// ConfCoef 0.95 gives sqrt(20), about 4.47 standard errors above the KM mean.
		/// </summary>
		public static double calc_Kaplan_Meier_Chebyshev_UCL(int n, double ConfCoef, double[] data, double[] detects)
		{
			if (ConfCoef <= 0.0 || ConfCoef >= 1.0) { return double.NaN; }
			if (n < 2) { return double.NaN; }

			double kmMean = KM.calc_Kaplan_Meier_Mean(n, data, detects);
			if (double.IsNaN(kmMean)) { return double.NaN; }

			double kmSEM = KM.calc_Kaplan_Meier_SEM(n, data, detects);
			if (double.IsNaN(kmSEM)) { return double.NaN; }

			double Cheby = Math.Sqrt(1.0 / (1.0 - ConfCoef));
			double UCL = kmMean + Cheby * kmSEM;

			return UCL;
		}

		/// <summary>
		/// Mirror of the KM Chebyshev UCL, subtracting the same multiple of the KM standard error.
		/// </summary>
		public static double calc_Kaplan_Meier_Chebyshev_LCL(int n, double ConfCoef, double[] data, double[] detects)
		{
			if (ConfCoef <= 0.0 || ConfCoef >= 1.0) { return double.NaN; }
			if (n < 2) { return double.NaN; }

			double kmMean = KM.calc_Kaplan_Meier_Mean(n, data, detects);
			if (double.IsNaN(kmMean)) { return double.NaN; }

			double kmSEM = KM.calc_Kaplan_Meier_SEM(n, data, detects);
			if (double.IsNaN(kmSEM)) { return double.NaN; }

			double Cheby = Math.Sqrt(1.0 / (1.0 - ConfCoef));
			double LCL = kmMean - Cheby * kmSEM;

			return LCL;
		}

		/// <summary>
		/// The t critical value is looked up at n - 2·c_cen, where c_cen is n minus the count from
		/// NDStat.get_Rightmost_Uncensored_Count. For example, n 10 and count 8 give c_cen 2 and a
		/// lookup at 6. The bound is the Winsorized mean plus t times the scaled deviation over
		/// sqrt(n).
		/// </summary>
		public static double calc_Winsor_T_Cutoff_UCL(int n, double ConfCoef, double[] data, double[] detects)
		{
			int j, c_cen, c_num;
			double xMean, xStde;
			double t_Star, UCL;
			double Cutoff = (1.0 - (1.0 - ConfCoef) / 2.0);

			c_num = NDStat.get_Rightmost_Uncensored_Count(n, data, detects);
			if (c_num <= 0) { return double.NaN; }

			c_cen = n - c_num;
			j = n - 2 * c_cen;	//	Num of values - 2*numCensor
			t_Star = Calc.T_Cutoff(j, Cutoff);
			if (double.IsNaN(t_Star)) { return double.NaN; }

			// j is overwritten by the out parameter of get_Winsorized_Data_Array. That new value,
			// not the one used for the t lookup, sets the scale factor below.
			double[] Win_Data = WINSOR.get_Winsorized_Data_Array(n, data, detects, out j);
			if (Win_Data == null) { return double.NaN; }

			xMean = GStat.calc_Mean(n, Win_Data);
			// Standard deviation of the Winsorized array scaled by (n - 1)/(j - 1). With n 10 and
			// j 6 the factor is 9/5 = 1.8.
			xStde = GStat.calc_Standard_Deviation(n, xMean, Win_Data) * ((double)(n - 1) / (double)(j - 1));

			UCL = xMean + t_Star * (xStde / Math.Sqrt(n));
			return UCL;
		}

		/// <summary>
		/// Mirror of the Winsorized UCL: same t lookup, array and scaling, with the margin
		/// subtracted.
		/// </summary>
		public static double calc_Winsor_T_Cutoff_LCL(int n, double ConfCoef, double[] data, double[] detects)
		{
			int j, c_cen, c_num;
			double xMean, xStde;
			double t_Star, LCL;
			double Cutoff = (1.0 - (1.0 - ConfCoef) / 2.0);

			c_num = NDStat.get_Rightmost_Uncensored_Count(n, data, detects);
			if (c_num <= 0) { return double.NaN; }

			c_cen = n - c_num;
			j = n - 2 * c_cen;	//	Num of values - 2*numCensor
			t_Star = Calc.T_Cutoff(j, Cutoff);
			if (double.IsNaN(t_Star)) { return double.NaN; }

			double[] Win_Data = WINSOR.get_Winsorized_Data_Array(n, data, detects, out j);
			if (Win_Data == null) { return double.NaN; }

			xMean = GStat.calc_Mean(n, Win_Data);
			xStde = GStat.calc_Standard_Deviation(n, xMean, Win_Data) * ((double)(n - 1) / (double)(j - 1));

			LCL = xMean - t_Star * (xStde / Math.Sqrt(n));
			return LCL;
		}
	}
}
