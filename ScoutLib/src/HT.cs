/*
 * Computes one-sample and two-sample hypothesis-test quantities, and turns the results into report
 * strings. The one-sample tests are proportion, sign, Wilcoxon signed rank, Student t and
 * tolerance limits. The two-sample tests are Satterthwaite and pooled t, F dispersion,
 * Wilcoxon-Mann-Whitney, Gehan, quantile tests and trimmed t. Every method is static and reads no
 * fields, so each call recomputes its counts, means, variances or ranks from the arrays passed in.
 * Only the first n (or m) entries are read, and detect arrays use 1 for a detect and 0 for a
 * nondetect. A caller usually pairs a test value with a critical value or p-value of the same Form
 * (Form 1 for site greater, Form 2 for site smaller, or two-sided), then passes the decision to a
 * do_ method or a string method.
 */
using System;

namespace ScoutLib
{
	public partial class HT
	{
		public static double calc_Gehan_P_Value(Double Gehan_Test) 
		{
			// Forwards to the two-sided form, so this entry point always returns the doubled
			// smaller tail.
			return calc_Gehan_Two_Sided_P_Value(Gehan_Test);
		}
		public static double calc_Gehan_Two_Sided_P_Value(Double Gehan_Test_Value) 
		{
			// Example: a Gehan value of 1.96 gives a CDF near 0.975, so right is about 0.025 and
			// the result is about 0.05.
			Double cdf = Calc.Normal_CDF(Gehan_Test_Value);
			Double right = 1 - cdf;
			Double left = cdf;
			// Doubles the smaller normal tail, so the result stays in [0,1].
			if (right < left) 
			{
				return 2 * right;
			} 
			else 
			{
				return 2 * left;
			}
		}
		/// <summary>
		/// Example: n=40 with p=0.10 gives n*p=4, so the check fails even though n &gt;= 30; n=40
		/// with p=0.5 passes because both expected counts are 20.
		/// </summary>
		public static bool can_Calc_Proportion_One_Sample_Large_Test(int n, Double AllowedProportion) 
		{
			// The normal approximation is used when n >= 100, or when n >= 30 and both expected
			// counts n*p and n*(1-p) are at least 5.
			return n >= 100 || (n >= 30 &&  
				n * (1 - AllowedProportion) >= 5 && 
				n * AllowedProportion >= 5);
		}
		public static double calc_Proportion_One_Sample_Proportion_Value(
			int n, 
			Double CompLimit, 
			Double[] data) 
		{
			int i;
			int x = 0;
			// Reads exactly n entries, so data must hold at least n values. NaN entries fail the
			// comparison and count as not exceeding.
			for (i = 0; i < n; i++) 
			{
				if (data[i] > CompLimit) 
				{
					x++;
				}
			}
			// The proportion of values strictly above the limit; values equal to it count as not
			// exceeding. n=0 gives NaN.
			return ((Double) x)/(Double) n;
		}
		/// <summary>
		/// Normal cutoff for the upper-tail proportion test, taken at area 1-ConfCoef; n does not
		/// enter. Example: ConfCoef 0.95 asks Calc for the quantile at 0.05.
		/// </summary>
		public static double calc_Proportion_One_Sample_Large_Critical_Value_Form1(
			int n, double ConfCoef) 
		{
			Double area = 1 - ConfCoef;
			return Calc.Normal_Quantile(area);
		}
		/// <summary>
		/// Mirror of Form 1: the quantile is taken at ConfCoef itself, for the lower-tail test.
		/// </summary>
		public static double calc_Proportion_One_Sample_Large_Critical_Value_Form2(
			int n, double ConfCoef) 
		{
			return Calc.Normal_Quantile(ConfCoef);
		}
		/// <summary>
		/// Splits the leftover area over both tails, so ConfCoef 0.95 asks for the quantile at
		/// 0.025.
		/// </summary>
		public static double calc_Proportion_One_Sample_Large_Critical_Value_2_Sided(
			int n, double ConfCoef) 
		{
			Double area = (1 - ConfCoef)/2;
			return Calc.Normal_Quantile(area);
		}
		public static double calc_Proportion_One_Sample_Large_Test_Value(
			int n, 
			Double CompLimit,
			Double SpecifiedProportion,
			Double[] data) 
		{
			// The observed proportion is recomputed from data on each call, so n=0 gives NaN here
			// and NaN in the result.
			Double p = calc_Proportion_One_Sample_Proportion_Value(n, CompLimit, data);
			// The 0.5/n continuity correction is applied toward the hypothesised proportion.
			Double leftOrRight = (p > SpecifiedProportion) ? -0.5 : 0.5;
			// Example: 60 of 100 values above the limit with a hypothesised 0.5 gives p=0.6 and
			// numerator 0.6-0.005-0.5=0.095. The denominator is sqrt(0.25/100)=0.05, so z=1.9.
			Double numerator = p + leftOrRight/n - SpecifiedProportion;
			// The standard error comes from the hypothesised proportion, not the observed one. A
			// proportion of 0 or 1 gives a zero denominator.
			Double denominator = Math.Sqrt(SpecifiedProportion*(1-SpecifiedProportion)/n);
			return numerator/denominator;
		}
		/// <summary>
		/// Upper-tail p-value for the Form 1 z score. Pair it with the test value from
		/// calc_Proportion_One_Sample_Large_Test_Value.
		/// </summary>
		public static double calc_Proportion_One_Sample_Large_P_Value_Form1(Double test) 
		{
			return 1 - Calc.Normal_CDF(test);
		}
		/// <summary>
		/// Lower-tail p-value for the Form 2 z score.
		/// </summary>
		public static double calc_Proportion_One_Sample_Large_P_Value_Form2(Double test) 
		{
			return Calc.Normal_CDF(test);
		}
        public static double calc_Proportion_One_Sample_Large_P_Value_2_Sided(Double test)
        {
            // The argument is made non-negative first, so the CDF is at least one half and right
            // is the smaller tail. The min below keeps that choice. Example: test -1.96 gives
            // right about 0.025 and a result about 0.05.
            Double right = 1 - Calc.Normal_CDF(Math.Abs(test));
            Double left = Calc.Normal_CDF(Math.Abs(test));
            Double raw = (right < left) ? right : left;
            return 2 * raw;
        }
        /// <summary>
        /// Same above-limit count as calc_Proportion_One_Sample_Proportion_Value, returned as a
        /// whole number for the exact binomial p-value methods.
        /// </summary>
        public static int calc_Proportion_One_Sample_xCalc_Value(int n,
            Double CompLimit, Double[] data)
        {
            int i;
            int x = 0;
            for (i = 0; i < n; i++)
            {
                if (data[i] > CompLimit)
                {
                    x++;
                }
            }
            return x;
        }
		public static double calc_Proportion_One_Sample_Small_P_Value_Form1(
			int n,
			int xCalc,
			Double SpecifiedProportion) 
		{
			int i;
			Double tmp, first, second;
			Double sum = 0;
			// Upper binomial tail P(X >= x) under the stated proportion.
			for (i = xCalc; i <= n; i++) 
			{
				tmp = Calc.Binomial_Coefficient(n, i);
				// Each term is C(n,i) p^i (1-p)^(n-i). Example: n=3, x=2, p=0.5 gives 3/8 + 1/8 =
				// 0.5. An xCalc above n leaves the loop empty and returns 0.
				first = Math.Pow(SpecifiedProportion, i);
				second = Math.Pow(1 - SpecifiedProportion, n - i);
				sum += tmp * first * second;
			}
			return sum;
		}
		public static double calc_Proportion_One_Sample_Small_P_Value_Form2(
			int n,
			int xCalc,
			Double SpecifiedProportion) 
		{
			int i;
			Double tmp, first, second;
			Double sum = 0;
			// Lower binomial tail P(X <= x). Example: n=3, x=0, p=0.5 gives 1/8 = 0.125.
			for (i = 0; i <= xCalc; i++) 
			{
				tmp = Calc.Binomial_Coefficient(n, i);
				first = Math.Pow(SpecifiedProportion, i);
				second = Math.Pow(1 - SpecifiedProportion, n - i);
				sum += tmp * first * second;
			}
			return sum;
		}
		public static double calc_Proportion_One_Sample_Small_P_Value_2_Sided(
			int n,
			int xCalc,
			Double SpecifiedProportion) 
		{
			int i;
			Double tmp, first, second;
			Double sum = 0;
			// The tail is picked by comparing x with its expected count n*p, then doubled; the
			// result can exceed 1.
			if (xCalc < SpecifiedProportion * n) 
			{
				for (i = 0; i <= xCalc; i++) 
				{
					// Example: n=10, x=2, p=0.5 takes this branch because 2 < 5. The lower tail
					// (1+10+45)/1024 = 0.0547 is doubled to about 0.109.
					tmp = Calc.Binomial_Coefficient(n, i);
					first = Math.Pow(SpecifiedProportion, i);
					second = Math.Pow(1 - SpecifiedProportion, n - i);
					sum += tmp * first * second;
				}
				return 2 * sum;
			} 
			else 
			{
				// An x exactly equal to n*p takes this upper branch, whose tail then includes x
				// itself.
				for (i = xCalc; i <= n; i++) 
				{
					tmp = Calc.Binomial_Coefficient(n, i);
					first = Math.Pow(SpecifiedProportion, i);
					second = Math.Pow(1 - SpecifiedProportion, n - i);
					sum += tmp * first * second;
				}
				return 2 * sum;
			}
		}
		/// <summary>
		/// n~ counts values that differ from the limit; values equal to it carry no sign and drop
		/// out. The test is exact floating equality, so a value that differs by rounding still
		/// counts.
		/// </summary>
		public static int calc_Sign_One_Sample_n_Value(
			int n, 
			Double CompLimit,
			Double[] data) 
		{
			int i;
			int myn = 0;
			for (i = 0; i < n; i++) 
			{
				if (data[i] != CompLimit) 
				{
					myn++;
				}
			}
			return myn;
		}
		/// <summary>
		/// Detect-aware count. detects must hold at least n entries, and it is read only for values
		/// above the limit.
		/// </summary>
		public static int calc_Sign_One_Sample_n_Value(
			int n, 
			Double CompLimit,
			Double[] data,
			Double[] detects) 
		{
			int i;
			int myn = 0;
			for (i = 0; i < n; i++) 
			{
				if (data[i] != CompLimit) 
				{
					// A nondetect above the limit cannot be signed, so it is left out of n~ as
					// well as B.
					if (data[i] > CompLimit && detects[i] == 0) 
					{
						// nothing happens
					} 
					else 
					{
						myn++;
					}
				}
			}
			return myn;
		}
		/// <summary>
		/// B is the number of values strictly above the limit; values equal to the limit and NaN
		/// values are not counted.
		/// </summary>
		public static int calc_Sign_One_Sample_B_Value(
			int n, Double CompLimit, Double[] data) 
		{
			int i;
			int b = 0;
			for (i = 0; i < n; i++) 
			{
				if (data[i] > CompLimit) 
				{
					b++;
				}
			}
			return b;
		}
		/// <summary>
		/// Only values above the limit whose flag is exactly 1 add to B. A flag that is neither 0
		/// nor 1 is still counted in the detect-aware n~, but not in B.
		/// </summary>
		public static int calc_Sign_One_Sample_B_Value(
			int n, Double CompLimit, Double[] data, Double[] detects) 
		{
			int i;
			int b = 0;
			for (i = 0; i < n; i++) 
			{
				if (data[i] > CompLimit) 
				{
					if (detects[i] == 1) 
					{
						b++;
					}
				}
			}
			return b;
		}
		public static double calc_Sign_One_Sample_Test_Value(
			int n, 
			Double CompLimit, 
			Double[] data) 
		{
			// B and n~ are recomputed from the data on every call, so the same n, limit and array
			// must be passed to the critical-value and p-value methods for the results to agree.
			int b = calc_Sign_One_Sample_B_Value(n, CompLimit, data);
			int n_tilde = calc_Sign_One_Sample_n_Value(n, CompLimit, data);
			// With fewer than 40 values unequal to the limit, the raw count B is returned for the
			// exact binomial or table path. From 40 up, the result is a z score for B about n~/2
			// with variance n~/4.
			if (n_tilde < 40) 
			{
				return b;
			}
			else 
			{
				// Example: B=30 and n~=40 gives (30-20)/sqrt(10) = 3.16.
				return ((b - n_tilde/2.0)/Math.Sqrt(n_tilde/4.0));
			}
		}
		/// <summary>
		/// Detect-aware twin of the method above, with the same switch at n~ = 40. B and n~ come
		/// from the detect-aware counts.
		/// </summary>
		public static double calc_Sign_One_Sample_Test_Value(
			int n, 
			Double CompLimit, 
			Double[] data,
			Double[] detects) 
		{
			int b = calc_Sign_One_Sample_B_Value(n, CompLimit, data, detects);
			int n_tilde = calc_Sign_One_Sample_n_Value(n, CompLimit, data, detects);
			if (n_tilde < 40) 
			{
				return b;
			}
			else 
			{
				return ((b - n_tilde/2.0)/Math.Sqrt(n_tilde/4.0));
			}
		}
		public static double calc_Sign_One_Sample_Critical_Value_Form1(
			int n,
			Double CompLimit,
			Double ConfCoef,
			Double[] data,
			out int Final_Val,
			out int Prev_Val,
			out Double Final_CDF,
			out Double Prev_CDF) 
		{
			int myB = calc_Sign_One_Sample_B_Value(n, CompLimit, data);
			int n_tilde = calc_Sign_One_Sample_n_Value(n, CompLimit, data);
			// The out values start at 0 and NaN. Because they are out parameters,
			// Calc.Inverse_Binomial_CDF must assign them all, so the caller always receives its
			// values.
			Final_Val = 0;
			Prev_Val = 0;
			Final_CDF = Double.NaN;
			Prev_CDF = Double.NaN;
			// The binomial inverse fills only the out values; the returned cutoff does not use it.
			Calc.Inverse_Binomial_CDF(n, 1 - ConfCoef, out Final_Val, 
				out Prev_Val, out Final_CDF, out Prev_CDF);
			if (n_tilde < 40) 
			{
				// The exact table is keyed by the two-sided area, so a one-sided 0.95 uses the
				// 0.10 column.
				if (ConfCoef == 0.90) 
				{
					Double area = 0.20;
					return TBL.get_Sign_Upper(n_tilde, area);
				} 
				else if (ConfCoef == 0.95) 
				{
					Double area = 0.10;
					return TBL.get_Sign_Upper(n_tilde, area);
				} 
				else if (ConfCoef == 0.99) 
				{
					Double area = 0.02;
					return TBL.get_Sign_Upper(n_tilde, area);
				} 
				else 
				{
					return Double.NaN;
				}
			}
			else 
			{
				// From n~ = 40 up, the cutoff is on the z scale of
				// calc_Sign_One_Sample_Test_Value: the normal quantile at 1-ConfCoef.
				Double area = 1 - ConfCoef;
				return Calc.Normal_Quantile(area);
			}
		}
		public static double calc_Sign_One_Sample_Critical_Value_Form2(
			int n,
			Double CompLimit,
			Double ConfCoef,
			Double[] data,
			out int Final_Val,
			out int Prev_Val,
			out Double Final_CDF,
			out Double Prev_CDF) 
		{
			int myB = calc_Sign_One_Sample_B_Value(n, CompLimit, data);
			int n_tilde = calc_Sign_One_Sample_n_Value(n, CompLimit, data);
			// Same preset-then-assign pattern for the out values as in Form 1.
			Final_Val = 0;
			Prev_Val = 0;
			Final_CDF = Double.NaN;
			Prev_CDF = Double.NaN;
			Calc.Inverse_Binomial_CDF(n, 1 - ConfCoef, out Final_Val, 
				out Prev_Val, out Final_CDF, out Prev_CDF);
			if (n_tilde < 40) 
			{
				// Uses the same exact-equality level match and the same table columns as Form 1,
				// but reads the lower table value.
				if (ConfCoef == 0.90) 
				{
					Double area = 0.20;
					// Subtracting 1 makes the table lower cutoff strict, so a B at or below the
					// result rejects.
					return TBL.get_Sign_Lower(n_tilde, area) - 1;
				} 
				else if (ConfCoef == 0.95) 
				{
					Double area = 0.10;
					return TBL.get_Sign_Lower(n_tilde, area) - 1;
				} 
				else if (ConfCoef == 0.99) 
				{
					Double area = 0.02;
					return TBL.get_Sign_Lower(n_tilde, area) - 1;
				} 
				else 
				{
					return Double.NaN;
				}
			}
			else 
			{
				// The large-sample cutoff is the quantile at ConfCoef, the mirror of Form 1's
				// quantile at 1-ConfCoef.
				return Calc.Normal_Quantile(ConfCoef);
			}
		}
		public static double calc_Sign_One_Sample_Critical_Value_2_Sided_Lower(
			int n,
			Double CompLimit,
			Double ConfCoef,
			Double[] data,
			out int Final_Val,
			out int Prev_Val,
			out Double Final_CDF,
			out Double Prev_CDF) 
		{
			int myB = calc_Sign_One_Sample_B_Value(n, CompLimit, data);
			int n_tilde = calc_Sign_One_Sample_n_Value(n, CompLimit, data);
			// area is the per-tail share, here passed to the binomial inverse and then reused in
			// the normal branch. The out values are assigned by that call without a preset.
			Double area = (1 - ConfCoef)/2;
			Calc.Inverse_Binomial_CDF(n, area, out Final_Val, 
				out Prev_Val, out Final_CDF, out Prev_CDF);
			if (n_tilde < 40) 
			{
				// For two-sided tests the table column equals 1-ConfCoef, so 0.90 reads the 0.10
				// column. That is the column a one-sided 0.95 uses. An untabled level returns 0
				// here.
				if (ConfCoef == 0.90) 
				{
					area = 0.10;
					return TBL.get_Sign_Lower(n_tilde, area) - 1;
				} 
				else if (ConfCoef == 0.95) 
				{
					area = 0.05;
					return TBL.get_Sign_Lower(n_tilde, area) - 1;
				} 
				else if (ConfCoef == 0.99) 
				{
					area = 0.01;
					return TBL.get_Sign_Lower(n_tilde, area) - 1;
				} 
				else 
				{
					return 0;
				}
			}
			else 
			{
				// Returns the negated quantile at the per-tail area; the matching upper method
				// returns the same quantile unnegated, so the two cutoffs differ only in sign.
				return -Calc.Normal_Quantile(area);
			}
		}
		public static double calc_Sign_One_Sample_Critical_Value_2_Sided_Upper(
			int n,
			Double CompLimit,
			Double ConfCoef,
			Double[] data,
			out int Final_Val,
			out int Prev_Val,
			out Double Final_CDF,
			out Double Prev_CDF) 
		{
			int myB = calc_Sign_One_Sample_B_Value(n, CompLimit, data);
			int n_tilde = calc_Sign_One_Sample_n_Value(n, CompLimit, data);
			// Same per-tail area and binomial inverse call as the lower method.
			Double area = (1 - ConfCoef)/2;
			Calc.Inverse_Binomial_CDF(n, area, out Final_Val, 
				out Prev_Val, out Final_CDF, out Prev_CDF);
			if (n_tilde < 40) 
			{
				if (ConfCoef == 0.90) 
				{
					area = 0.10;
					// The upper cutoff is the table value as is, with no -1 adjustment, unlike the
					// lower-cutoff methods.
					return TBL.get_Sign_Upper(n_tilde, area);
				} 
				else if (ConfCoef == 0.95) 
				{
					area = 0.05;
					return TBL.get_Sign_Upper(n_tilde, area);
				} 
				else if (ConfCoef == 0.99) 
				{
					area = 0.01;
					return TBL.get_Sign_Upper(n_tilde, area);
				} 
				else 
				{
					return 0;
				}
			}
			else 
			{
				return Calc.Normal_Quantile(area);
			}
		}
		/// <summary>
		/// Detect-aware twin of Form 1. B and n~ leave out nondetects above the limit, and an
		/// untabled ConfCoef returns 0 instead of NaN.
		/// </summary>
		public static double calc_Sign_One_Sample_Critical_Value_Form1(
			int n,
			Double CompLimit,
			Double ConfCoef,
			Double[] data,
			Double[] detects,
			out int Final_Val,
			out int Prev_Val,
			out Double Final_CDF,
			out Double Prev_CDF) 
		{
			int myB = calc_Sign_One_Sample_B_Value(n, CompLimit, data, detects);
			int n_tilde = calc_Sign_One_Sample_n_Value(n, CompLimit, data, detects);
			Final_Val = 0;
			Prev_Val = 0;
			Final_CDF = Double.NaN;
			Prev_CDF = Double.NaN;
			Calc.Inverse_Binomial_CDF(n, 1 - ConfCoef, out Final_Val, 
				out Prev_Val, out Final_CDF, out Prev_CDF);
			if (n_tilde < 40) 
			{
				if (ConfCoef == 0.90) 
				{
					Double area = 0.20;
					return TBL.get_Sign_Upper(n_tilde, area);
				} 
				else if (ConfCoef == 0.95) 
				{
					Double area = 0.10;
					return TBL.get_Sign_Upper(n_tilde, area);
				} 
				else if (ConfCoef == 0.99) 
				{
					Double area = 0.02;
					return TBL.get_Sign_Upper(n_tilde, area);
				} 
				else 
				{
					return 0;
				}
			}
			else 
			{
				Double area = 1 - ConfCoef;
				return Calc.Normal_Quantile(area);
			}
		}
		/// <summary>
		/// Detect-aware twin of Form 2. The table lower value is made strict by subtracting 1, and
		/// an untabled ConfCoef returns 0.
		/// </summary>
		public static double calc_Sign_One_Sample_Critical_Value_Form2(
			int n,
			Double CompLimit,
			Double ConfCoef,
			Double[] data,
			Double[] detects,
			out int Final_Val,
			out int Prev_Val,
			out Double Final_CDF,
			out Double Prev_CDF) 
		{
			int myB = calc_Sign_One_Sample_B_Value(n, CompLimit, data, detects);
			int n_tilde = calc_Sign_One_Sample_n_Value(n, CompLimit, data, detects);
			Final_Val = 0;
			Prev_Val = 0;
			Final_CDF = Double.NaN;
			Prev_CDF = Double.NaN;
			Calc.Inverse_Binomial_CDF(n, 1 - ConfCoef, out Final_Val, 
				out Prev_Val, out Final_CDF, out Prev_CDF);
			if (n_tilde < 40) 
			{
				if (ConfCoef == 0.90) 
				{
					Double area = 0.20;
					return TBL.get_Sign_Lower(n_tilde, area) - 1;
				} 
				else if (ConfCoef == 0.95) 
				{
					Double area = 0.10;
					return TBL.get_Sign_Lower(n_tilde, area) - 1;
				} 
				else if (ConfCoef == 0.99) 
				{
					Double area = 0.02;
					return TBL.get_Sign_Lower(n_tilde, area) - 1;
				} 
				else 
				{
					return 0;
				}
			}
			else 
			{
				return Calc.Normal_Quantile(ConfCoef);
			}
		}
		/// <summary>
		/// Detect-aware two-sided lower cutoff. Only the n~ used as the table key depends on the
		/// detect flags.
		/// </summary>
		public static double calc_Sign_One_Sample_Critical_Value_2_Sided_Lower(
			int n,
			Double CompLimit,
			Double ConfCoef,
			Double[] data,
			Double[] detects,
			out int Final_Val,
			out int Prev_Val,
			out Double Final_CDF,
			out Double Prev_CDF) 
		{
			int myB = calc_Sign_One_Sample_B_Value(n, CompLimit, data, detects);
			int n_tilde = calc_Sign_One_Sample_n_Value(n, CompLimit, data, detects);
			Double area = (1 - ConfCoef)/2;
			Calc.Inverse_Binomial_CDF(n, area, out Final_Val, 
				out Prev_Val, out Final_CDF, out Prev_CDF);
			if (n_tilde < 40) 
			{
				if (ConfCoef == 0.90) 
				{
					area = 0.10;
					return TBL.get_Sign_Lower(n_tilde, area) - 1;
				} 
				else if (ConfCoef == 0.95) 
				{
					area = 0.05;
					return TBL.get_Sign_Lower(n_tilde, area) - 1;
				} 
				else if (ConfCoef == 0.99) 
				{
					area = 0.01;
					return TBL.get_Sign_Lower(n_tilde, area) - 1;
				} 
				else 
				{
					return 0;
				}
			}
			else 
			{
				return -Calc.Normal_Quantile(area);
			}
		}
		/// <summary>
		/// Detect-aware two-sided upper cutoff. It reads the same columns as the overload without
		/// detects.
		/// </summary>
		public static double calc_Sign_One_Sample_Critical_Value_2_Sided_Upper(
			int n,
			Double CompLimit,
			Double ConfCoef,
			Double[] data,
			Double[] detects,
			out int Final_Val,
			out int Prev_Val,
			out Double Final_CDF,
			out Double Prev_CDF) 
		{
			int myB = calc_Sign_One_Sample_B_Value(n, CompLimit, data, detects);
			int n_tilde = calc_Sign_One_Sample_n_Value(n, CompLimit, data, detects);
			Double area = (1 - ConfCoef)/2;
			Calc.Inverse_Binomial_CDF(n, area, out Final_Val, 
				out Prev_Val, out Final_CDF, out Prev_CDF);
			if (n_tilde < 40) 
			{
				if (ConfCoef == 0.90) 
				{
					area = 0.10;
					return TBL.get_Sign_Upper(n_tilde, area);
				} 
				else if (ConfCoef == 0.95) 
				{
					area = 0.05;
					return TBL.get_Sign_Upper(n_tilde, area);
				} 
				else if (ConfCoef == 0.99) 
				{
					area = 0.01;
					return TBL.get_Sign_Upper(n_tilde, area);
				} 
				else 
				{
					return 0;
				}
			}
			else 
			{
				return Calc.Normal_Quantile(area);
			}
		}
		/// <summary>
		/// P(B=k) = C(n,k)/2^n for a fair sign.
		/// </summary>
		private static double calc_Sign_One_Sample_Pk_Value(
			int n, int k) 
		{
			Double tmp = Calc.Binomial_Coefficient(n, k);
			// Example: n=4 and k=2 give 6 * (1/16) = 0.375.
			Double full = 1/Math.Pow(2.0, n);
			return tmp * full;
		}
		public static double calc_Sign_One_Sample_P_Value_Form1(
			int n,
			Double CompLimit,
			Double ConfCoef,
			Double[] data) 
		{
			int k;
			int myB = calc_Sign_One_Sample_B_Value(n, CompLimit, data);
			int n_tilde = calc_Sign_One_Sample_n_Value(n, CompLimit, data);
			Double sum = 0;
			if (n_tilde < 40) 
			{
				// Exact binomial tail with p=1/2: P(B >= b) over n~ trials.
				for (k = myB; k <= n_tilde; k++) 
				{
					sum += calc_Sign_One_Sample_Pk_Value(
						n_tilde, k);
				}
				// Example: n~=5 and B=4 give (5+1)/32 = 0.1875.
				return sum;
			}
			else 
			{
				// Since n~ >= 40 on this branch, calc_Sign_One_Sample_Test_Value recomputes the
				// same counts and returns a z score, not B.
				Double result = calc_Sign_One_Sample_Test_Value(
					n, CompLimit, data);
				return 1 - Calc.Normal_CDF(result);
			}
		}
		public static double calc_Sign_One_Sample_P_Value_Form2(
			int n,
			Double CompLimit,
			Double ConfCoef,
			Double[] data) 
		{
			int k;
			int myB = calc_Sign_One_Sample_B_Value(n, CompLimit, data);
			int n_tilde = calc_Sign_One_Sample_n_Value(n, CompLimit, data);
			Double sum = 0;
			if (n_tilde < 40) 
			{
				// Lower tail P(B <= b). Example: n~=5 and B=1 give (1+5)/32 = 0.1875.
				for (k = 0; k <= myB; k++) 
				{
					sum += calc_Sign_One_Sample_Pk_Value(
						n_tilde, k);
				}
				return sum;
			}
			else 
			{
				Double result = calc_Sign_One_Sample_Test_Value(
					n, CompLimit, data);
				return Calc.Normal_CDF(result);
			}
		}
		public static double calc_Sign_One_Sample_P_Value_2_Sided(
			int n,
			Double CompLimit,
			Double ConfCoef,
			Double[] data) 
		{
			int k;
			int myB = calc_Sign_One_Sample_B_Value(n, CompLimit, data);
			int n_tilde = calc_Sign_One_Sample_n_Value(n, CompLimit, data);
			Double sum_left = 0;
			Double sum_right = 0;
			if (n_tilde < 40) 
			{
				for (k = 0; k <= myB; k++) 
				{
					sum_left += calc_Sign_One_Sample_Pk_Value(
						n_tilde, k);
				}
				for (k = myB; k <= n_tilde; k++) 
				{
					sum_right += calc_Sign_One_Sample_Pk_Value(
						n_tilde, k);
				}
				// Both tails include b, so doubling the smaller one can go above 1 when b is near
				// n~/2.
				return 2 * ((sum_left < sum_right) ? sum_left : sum_right);
			}
			else 
			{
				// Passing |z| to the proportion two-sided method doubles the upper tail of |z|.
				Double result = Math.Abs(calc_Sign_One_Sample_Test_Value(
					n, CompLimit, data));
				return calc_Proportion_One_Sample_Large_P_Value_2_Sided(result);
			}
		}
		/// <summary>
		/// Detect-aware Form 1 p-value. Nondetects above the limit are left out of both B and n~
		/// before the exact or normal tail is taken.
		/// </summary>
		public static double calc_Sign_One_Sample_P_Value_Form1(
			int n,
			Double CompLimit,
			Double ConfCoef,
			Double[] data,
			Double[] detects) 
		{
			int k;
			int myB = calc_Sign_One_Sample_B_Value(n, CompLimit, data, detects);
			int n_tilde = calc_Sign_One_Sample_n_Value(n, CompLimit, data, detects);
			Double sum = 0;
			if (n_tilde < 40) 
			{
				for (k = myB; k <= n_tilde; k++) 
				{
					sum += calc_Sign_One_Sample_Pk_Value(
						n_tilde, k);
				}
				return sum;
			}
			else 
			{
				Double result = calc_Sign_One_Sample_Test_Value(
					n, CompLimit, data, detects);
				return 1 - Calc.Normal_CDF(result);
			}
		}
		/// <summary>
		/// Detect-aware Form 2 p-value, the lower tail of the same detect-aware counts.
		/// </summary>
		public static double calc_Sign_One_Sample_P_Value_Form2(
			int n,
			Double CompLimit,
			Double ConfCoef,
			Double[] data,
			Double[] detects) 
		{
			int k;
			int myB = calc_Sign_One_Sample_B_Value(n, CompLimit, data, detects);
			int n_tilde = calc_Sign_One_Sample_n_Value(n, CompLimit, data, detects);
			Double sum = 0;
			if (n_tilde < 40) 
			{
				for (k = 0; k <= myB; k++) 
				{
					sum += calc_Sign_One_Sample_Pk_Value(
						n_tilde, k);
				}
				return sum;
			}
			else 
			{
				Double result = calc_Sign_One_Sample_Test_Value(
					n, CompLimit, data, detects);
				return Calc.Normal_CDF(result);
			}
		}
		/// <summary>
		/// Detect-aware two-sided p-value, with the same tail doubling as the overload without
		/// detects.
		/// </summary>
		public static double calc_Sign_One_Sample_P_Value_2_Sided(
			int n,
			Double CompLimit,
			Double ConfCoef,
			Double[] data,
			Double[] detects) 
		{
			int k;
			int myB = calc_Sign_One_Sample_B_Value(n, CompLimit, data, detects);
			int n_tilde = calc_Sign_One_Sample_n_Value(n, CompLimit, data, detects);
			Double sum_left = 0;
			Double sum_right = 0;
			if (n_tilde < 40) 
			{
				for (k = 0; k <= myB; k++) 
				{
					sum_left += calc_Sign_One_Sample_Pk_Value(
						n_tilde, k);
				}
				for (k = myB; k <= n_tilde; k++) 
				{
					sum_right += calc_Sign_One_Sample_Pk_Value(
						n_tilde, k);
				}
				return 2 * ((sum_left < sum_right) ? sum_left : sum_right);
			}
			else 
			{
				Double result = Math.Abs(calc_Sign_One_Sample_Test_Value(
					n, CompLimit, data, detects));
				return calc_Proportion_One_Sample_Large_P_Value_2_Sided(result);
			}
		}
		public static Double calc_Wilcoxon_Signed_Rank_Tplus_Value(
			int n, Double CompLimit, Double[] data) 
		{
			int i;
			int j;
			int n_tilde = 0;
			int[] signs;
			Double Tplus = 0;
			for (i = 0; i < n; i++) 
			{
				// The first pass only sizes the arrays, so it must use the same inequality as the
				// fill pass below. Otherwise j would overrun or leave gaps.
				if (data[i] != CompLimit) 
				{
					n_tilde++;
				}
			}
			Double[] difference = new Double[n_tilde];
			signs = new int[n_tilde];
			for (i = 0, j = 0; i < n; i++) 
			{
				if (data[i] != CompLimit) 
				{
					difference[j] = data[i] - CompLimit;
					// The sign is recorded before the absolute value replaces the difference,
					// because the sign is lost once the value is made positive.
					signs[j] = (difference[j] > 0) ? 1 : - 1;
					difference[j] = Math.Abs(difference[j]);
					j++;
				}
			}
			// The signs are sorted along with the absolute differences so that each rank stays
			// tied to its sign.
			Sort.JennieSort(0, n_tilde - 1, difference, signs);
			Double[] ranked = Transform.get_Ranked_Array(n_tilde, difference);
			// Example: data 1, 4, 6 with limit 3 give differences -2, +1, +3. Sorted by size they
			// are 1(+), 2(-), 3(+) with ranks 1, 2, 3, so T+ = 1+3 = 4.
			for (i = 0; i < n_tilde; i++) 
			{
				if (signs[i] > 0) 
				{
					Tplus += ranked[i];
				}
			}
			return Tplus;
		}
		/// <summary>
		/// Mirror of the T+ method, summing the ranks of negative differences. In the T+ example T-
		/// is 2, and with untied ranks T+ + T- = n~(n~+1)/2 = 6.
		/// </summary>
		public static Double calc_Wilcoxon_Signed_Rank_Tminus_Value(
			int n, Double CompLimit, Double[] data) 
		{
			int i;
			int j;
			int n_tilde = 0;
			int[] signs;
			Double Tminus = 0;
			for (i = 0; i < n; i++) 
			{
				if (data[i] != CompLimit) 
				{
					n_tilde++;
				}
			}
			Double[] difference = new Double[n_tilde];
			signs = new int[n_tilde];
			for (i = 0, j = 0; i < n; i++) 
			{
				if (data[i] != CompLimit) 
				{
					difference[j] = data[i] - CompLimit;
					signs[j] = (difference[j] > 0) ? 1 : - 1;
					difference[j] = Math.Abs(difference[j]);
					j++;
				}
			}
			Sort.JennieSort(0, n_tilde - 1, difference, signs);
			Double[] ranked = Transform.get_Ranked_Array(n_tilde, difference);
			for (i = 0; i < n_tilde; i++) 
			{
				if (signs[i] < 0) 
				{
					Tminus += ranked[i];
				}
			}
			return Tminus;
		}
		/// <summary>
		/// Counts values unequal to the limit; this is the n~ that the signed-rank table and normal
		/// methods expect as n.
		/// </summary>
		public static int calc_Wilcoxon_Signed_Rank_N_Value(
			int n, 
			Double CompLimit,
			Double[] data) 
		{
			int i;
			int myn = 0;
			for (i = 0; i < n; i++) 
			{
				if (data[i] != CompLimit) 
				{
					myn++;
				}
			}
			return myn;
		}
		public static double calc_Wilcoxon_Signed_Rank_varTplus(
			int n,
			Double CompLimit,
			Double[] data) 
		{
			int i, j;
			int count = 0;
			// myg counts the tie groups found, and sum gathers t(t^2-1) over those groups.
			int myg = 0;
			int myn = 0;
			int[] signs;
			Double sum = 0;
			for (i = 0; i < n; i++) 
			{
				if (data[i] != CompLimit) 
				{
					myn++;
				}
			}
			Double[] difference = new Double[myn];
			signs = new int[myn];
			for (i = 0, j = 0; i < n; i++) 
			{
				if (data[i] != CompLimit) 
				{
					difference[j] = data[i] - CompLimit;
					signs[j] = (difference[j] > 0) ? 1 : - 1;
					difference[j] = Math.Abs(difference[j]);
					j++;
				}
			}
			Sort.JennieSort(0, myn - 1, difference, signs);
			Double[] ranked = Transform.get_Ranked_Array(myn, difference);
			// uses the ranked values
			for (i = 1; i < myn; i++) 
			{
				// This reads ranked values that come out of a sort by absolute difference, so
				// equal neighbours mark one tie group. count counts the extra members, and the
				// increment below turns it into the group size.
				if (ranked[i-1] == ranked[i]) 
				{
					count++;
				} 
				else 
				{
					if (count > 0) 
					{
						count++;
						// Example: a tie group of 3 adds 3*(9-1)=24, which lowers the variance by
						// 0.5.
						sum += count * (Math.Pow(count, 2) - 1);
						count = 0;
						myg++;
					} 
				}
			}
			// A tie run that reaches the end of the array gets no closing unequal neighbour inside
			// the loop, so it is closed here.
			if (count > 0) // check the last group
			{
				count++;
				sum += count * (Math.Pow(count, 2) - 1);
				count = 0;
				myg++;
			}
			// The no-ties variance of T+ is n(n+1)(2n+1)/24. Each tie group of size t takes away
			// t(t^2-1)/48.
			Double varTplus = (myn * (myn + 1.0) * (2.0*myn + 1))/24.0;
			if (myg > 0) 
			{
				// Example: n~=5 with no ties gives 5*6*11/24 = 13.75. One tie group of 2 adds
				// 2*3=6 to sum and takes off 6/48 = 0.125.
				varTplus -= sum/48.0;
			}
			return varTplus;
		}
		public static Double calc_Wilcoxon_Signed_Rank_Large_Test_Statistic_Form_1(
			int n, Double Tplus, Double varTplus) 
		{
			// n must be the same n~ used for varTplus. Under H0 the mean of T+ is n(n+1)/4, and
			// subtracting 0.5 is the continuity correction for the upper tail. Example: n=10,
			// T+=40, var=96.25 gives (40-27.5-0.5)/9.81 = 1.22.
			Double num = Tplus - (n * (n + 1.0))/4 - 0.5;
			Double denom = Math.Sqrt(varTplus);
			return num/denom;
		}
		public static Double calc_Wilcoxon_Signed_Rank_Large_Test_Statistic_Form_2(
			int n, Double Tplus, Double varTplus) 
		{
			// Lower-tail form: the continuity correction adds 0.5, moving T+ toward its mean from
			// below.
			Double num = Tplus - (n * (n + 1.0))/4 + 0.5;
			Double denom = Math.Sqrt(varTplus);
			return num/denom;
		}
		public static Double calc_Wilcoxon_Signed_Rank_Large_Test_Statistic_2_Sided(
			int n, Double Tplus, Double varTplus) 
		{
			// Takes |T+ - mean| before subtracting 0.5, so the statistic is non-negative unless T+
			// is within 0.5 of its mean.
			Double num = Math.Abs(Tplus - (n * (n + 1.0))/4) - 0.5;
			Double denom = Math.Sqrt(varTplus);
			return num/denom;
		}
		public static Double calc_Wilcoxon_Signed_Rank_Small_Critical_Value_Form1(
			int n,
			Double ConfCoef) 
		{
			Double area = 1 - ConfCoef;
			// The table is read at the one-sided area 1-ConfCoef. Example: n=10 has a rank total
			// of 55, so a table value of 10 gives an upper cutoff of 45.
			Double W = TBL.Wilcoxon_Signed_Rank_W_Stat(n, area);
			// Upper cutoff by symmetry: n(n+1)/2 - W. The int division is exact because n(n+1) is
			// always even.
			return ((n * (n + 1))/2) - W;
		}
		public static Double calc_Wilcoxon_Signed_Rank_Small_Critical_Value_Form2(
			int n,
			Double ConfCoef) 
		{
			Double area = 1 - ConfCoef;
			// Form 2 uses the table value unchanged as the lower cutoff.
			Double W = TBL.Wilcoxon_Signed_Rank_W_Stat(n, area);
			return W;
		}
		public static Double calc_Wilcoxon_Signed_Rank_Small_Critical_Value_2_Sided_Upper(
			int n,
			Double ConfCoef) 
		{
			Double upper, lower;
			Double area = (1 - ConfCoef)/2;
			// Each tail gets half of 1-ConfCoef, so 0.95 reads the table at 0.025.
			Double W = TBL.Wilcoxon_Signed_Rank_W_Stat(n, area);
			lower = W;
			upper = (n * (n + 1))/2 - W;
			// Both tails are worked out from one table value; the larger is the upper cutoff and
			// the smaller the lower one.
			return (upper > lower) ? upper : lower;
		}
		public static Double calc_Wilcoxon_Signed_Rank_Small_Critical_Value_2_Sided_Lower(
			int n,
			Double ConfCoef) 
		{
			Double upper, lower;
			Double area = (1 - ConfCoef)/2;
			Double W = TBL.Wilcoxon_Signed_Rank_W_Stat(n, area);
			lower = W;
			upper = (n * (n + 1))/2 - W;
			// Forms the same two candidates as the upper method and keeps the smaller one.
			return (upper > lower) ? lower : upper;
		}
		public static Double calc_Wilcoxon_Signed_Rank_Large_Critical_Value_Form1(
			Double ConfCoef) 
		{
			Double area = 1 - ConfCoef;
			// Large-sample signed-rank cutoffs use the same normal quantiles as the proportion
			// tests: 1-ConfCoef for Form 1, ConfCoef for Form 2, and the per-tail area for
			// two-sided.
			return Calc.Normal_Quantile(area);
		}
		public static Double calc_Wilcoxon_Signed_Rank_Large_Critical_Value_Form2(
			Double ConfCoef) 
		{
			return Calc.Normal_Quantile(ConfCoef);
		}
		public static Double calc_Wilcoxon_Signed_Rank_Large_Critical_Value_2_Sided(
			Double ConfCoef) 
		{
			Double area = (1 - ConfCoef)/2;
			return Calc.Normal_Quantile(area);
		}
		public static Double calc_Wilcoxon_Signed_Rank_Small_P_Value_Form1(
			int n,
			Double CompLimit,
			Double[] data) 
		{
			// n~, T+ and T- are all derived from the same data and limit, so the table is keyed by
			// the number of nonzero differences.
			int n_tilde = calc_Wilcoxon_Signed_Rank_N_Value(n, CompLimit, data);
			// T+ and T- can be halves when ranks are tied. They are floored to whole values
			// because the table is keyed by int.
			int Tplus = (int) Math.Floor(calc_Wilcoxon_Signed_Rank_Tplus_Value(n, CompLimit, data));
			int Tminus = (int) Math.Floor(calc_Wilcoxon_Signed_Rank_Tminus_Value(n, CompLimit, data));
			// The smaller of T+ and T- is always the one looked up in the table; the larger side's
			// tail is one minus that.
			if (Tplus > Tminus) 
			{
				return TBL.WSR(n_tilde, Tminus);
			} 
			else 
			{
				// When T+ <= T-, including equal sums, the table is read at T+ and its complement
				// is returned as the upper-tail probability.
				return 1 - TBL.WSR(n_tilde, Tplus);
			}
		}
		public static Double calc_Wilcoxon_Signed_Rank_Small_P_Value_Form2(
			int n,
			Double CompLimit,
			Double[] data) 
		{
			int n_tilde = calc_Wilcoxon_Signed_Rank_N_Value(n, CompLimit, data);
			int Tplus = (int) Math.Floor(calc_Wilcoxon_Signed_Rank_Tplus_Value(n, CompLimit, data));
			int Tminus = (int) Math.Floor(calc_Wilcoxon_Signed_Rank_Tminus_Value(n, CompLimit, data));
			// Mirror of Form 1: the complement is taken when T+ is the larger sum, and the table
			// value itself when T+ is the smaller or equal sum.
			if (Tplus > Tminus) 
			{
				return 1 - TBL.WSR(n_tilde, Tminus);
			} 
			else 
			{
				return TBL.WSR(n_tilde, Tplus);
			}
		}
		public static Double calc_Wilcoxon_Signed_Rank_Small_P_Value_2_Sided(
			int n,
			Double CompLimit,
			Double[] data) 
		{
			int n_tilde = calc_Wilcoxon_Signed_Rank_N_Value(n, CompLimit, data);
			int Tplus = (int) Math.Floor(calc_Wilcoxon_Signed_Rank_Tplus_Value(n, CompLimit, data));
			int Tminus = (int) Math.Floor(calc_Wilcoxon_Signed_Rank_Tminus_Value(n, CompLimit, data));
			Double Bmp;
			if (Tplus > Tminus) 
			{
				// Bmp is always the table value at the smaller floored sum, whichever side it
				// belongs to.
				Bmp = TBL.WSR(n_tilde, Tminus);
			} 
			else 
			{
				Bmp = TBL.WSR(n_tilde, Tplus);
			}
			// Doubles the smaller tail. The result can go above 1 when neither tail is small.
			return 2 * Bmp;
		}
		public static Double calc_Wilcoxon_Signed_Rank_Large_P_Value_Form1(
			Double Test_Stat) 
		{
			return 1 - Calc.Normal_CDF(Test_Stat);
		}
		public static Double calc_Wilcoxon_Signed_Rank_Large_P_Value_Form2(
			Double Test_Stat) 
		{
			return Calc.Normal_CDF(Test_Stat);
		}
		public static Double calc_Wilcoxon_Signed_Rank_Large_P_Value_2_Sided(
			Double Test_Stat_Form_1,
			Double Test_Stat_Form_2) 
		{
			// Takes the upper tail of the Form 1 statistic and the lower tail of the Form 2
			// statistic, each with its own continuity correction, and doubles the smaller.
			Double form_1 = calc_Wilcoxon_Signed_Rank_Large_P_Value_Form1(
				Test_Stat_Form_1);
			Double form_2 = calc_Wilcoxon_Signed_Rank_Large_P_Value_Form2(
				Test_Stat_Form_2);
			Double raw = (form_1 < form_2) ? form_1 : form_2;
			return 2 * raw;
		}
		public static Double[] get_WSR_Detect_Array(
			int n, 
			Double Back_Max_ND,
			Double Site_Max_ND,
			Double[] data) 
		{
			int i;
			Double max;
			if (n < 1) 
			{
				// n < 1 gives null, and so does any NaN value in the data.
				return null;
			}
			// Starting at negative infinity lets a NaN limit on either side be skipped rather than
			// spread into the maximum. Example: limits 2 and NaN with data 1, 3 give 2, 3.
			max = Double.NegativeInfinity;
			if (!Double.IsNaN(Back_Max_ND)) 
			{
				max = Back_Max_ND;
			}
			if (!Double.IsNaN(Site_Max_ND)) 
			{
				if (Site_Max_ND > max) 
				{
					max = Site_Max_ND;
				}
			}
			Double[] output = new Double[n];
			for (i = 0; i < n; i++) 
			{
				if (Double.IsNaN(data[i])) 
				{
					return null;
				}
				// Each value is raised to at least the largest nondetect limit over both datasets.
				// When both limits are NaN, max stays at negative infinity and the data come back
				// unchanged.
				output[i] = data[i] > max ? data[i] : max;
			}
			return output;
		}
		public static Double calc_WSR_Max_ND(
			Double Back_Max_ND,
			Double Site_Max_ND) 
		{
			// Unlike get_WSR_Detect_Array, this returns NaN when both limits are NaN, and returns
			// the other limit when only one is known.
			Double max;
			max = Double.NaN;
			if (!Double.IsNaN(Back_Max_ND)) 
			{
				max = Back_Max_ND;
			}
			if (!Double.IsNaN(Site_Max_ND)) 
			{
				// If only the site limit is known, it becomes the result.
				if (Double.IsNaN(max) || Site_Max_ND > max) 
				{
					max = Site_Max_ND;
				}
			}
			return max;
		}
		/// <summary>
		/// Counts values strictly below the limit. With the equal and above counts it splits the
		/// first n values into three groups; NaN values fall in none of them.
		/// </summary>
		public static int calc_Single_Sample_Count_Below(int n, 
			Double CompLimit, Double[] data) 
		{
			int i;
			int below = 0;
			for (i = 0; i < n; i++) 
			{
				if (data[i] < CompLimit) 
				{
					below++;
				}
			}
			return below;
		}
		public static int calc_Single_Sample_Count_Equal(int n, 
			Double CompLimit, Double[] data) 
		{
			int i;
			int equal = 0;
			for (i = 0; i < n; i++) 
			{
				if (data[i] == CompLimit) 
				{
					equal++;
				}
			}
			return equal;
		}
		public static int calc_Single_Sample_Count_Above(int n, 
			Double CompLimit, Double[] data) 
		{
			int i;
			int above = 0;
			for (i = 0; i < n; i++) 
			{
				if (data[i] > CompLimit) 
				{
					above++;
				}
			}
			return above;
		}
		/// <summary>
		/// Counts by value only; the detect flags play no part in the below count.
		/// </summary>
		public static int calc_Single_Sample_Count_Below(int n, 
			Double CompLimit, Double[] data, 
			Double[] detects) 
		{
			int i;
			int below = 0;
			for (i = 0; i < n; i++) 
			{
				if (data[i] < CompLimit) 
				{
					below++;
				}
			}
			return below;
		}
		/// <summary>
		/// Counts by value only, whether each value is detected or not.
		/// </summary>
		public static int calc_Single_Sample_Count_Equal(int n, 
			Double CompLimit, Double[] data, 
			Double[] detects) 
		{
			int i;
			int equal = 0;
			for (i = 0; i < n; i++) 
			{
				if (data[i] == CompLimit) 
				{
					equal++;
				}
			}
			return equal;
		}
		/// <summary>
		/// Only detected values above the limit count. A nondetect above the limit goes to
		/// calc_Single_Sample_Count_Discard instead.
		/// </summary>
		public static int calc_Single_Sample_Count_Above(int n, 
			Double CompLimit, Double[] data, 
			Double[] detects) 
		{
			int i;
			int above = 0;
			for (i = 0; i < n; i++) 
			{
				if (data[i] > CompLimit) 
				{
					if (detects[i] == 1) 
					{
						above++;
					}
				}
			}
			return above;
		}
		public static int calc_Single_Sample_Count_Discard(
			int n, double CompLimit, Double[] data, 
			Double[] detects) 
		{
			int i;
			int numberDiscarded = 0;
			// Example: with limit 5, the values 5 (detect), 7 (nondetect) and 8 (detect) give 2
			// discards; the 8 alone counts as above.
			for (i = 0; i < n; i++) 
			{
				if (data[i] == CompLimit) 
				{
					numberDiscarded++;
				} 
				else 
				{
					// Discarded values are those equal to the limit plus nondetects above it, the
					// same rule the sign test n~ uses.
					if (data[i] > CompLimit && detects[i] == 0) 
					{
						numberDiscarded++;
					}
				}
			}
			return numberDiscarded;
		}
		public static Double[] get_WSR_DL_Over_2_Array(
			int n, Double[] data, Double[] detects) 
		{
			int i;
			if (n < 1) 
			{
				return null;
			}
			Double[] output = new Double[n];
			// Any NaN value or flag returns null before any halving, so a partial array is never
			// returned.
			for (i = 0; i < n; i++) 
			{
				if (Double.IsNaN(detects[i])) 
				{
					return null;
				}
				if (Double.IsNaN(data[i])) 
				{
					return null;
				}
				output[i] = data[i];
			}
			// The maximum nondetect is taken over the values before any halving.
			double max = NDStat.calc_Maximum_Nondetect(n, data, detects);
			for (i = 0; i < n; i++) 
			{
				// Nondetects are halved, and so are detects below the largest nondetect.
				if (detects[i] == 0 || output[i] < max) 
				{
					// Example: with the maximum at 6, a nondetect 4 becomes 2 and a detect 5
					// becomes 2.5, while a detect 7 stays 7.
					output[i] = output[i] / 2;
				}
			}
			return output;
		}
		/// <summary>
		/// Shifts every background value up by SubDiff for substantial-difference tests. A NaN
		/// anywhere returns null, and n=0 yields an empty array.
		/// </summary>
		public static Double[] get_Sunstantial_Difference_Adjusted_Array(
			int n, 
			Double SubDiff,
			Double[] backgroundData) 
		{
			int i;
			Double[] output = new Double[n];
			for (i = 0; i < n; i++) 
			{
				if (Double.IsNaN(backgroundData[i])) 
				{
					return null;
				}
				output[i] = backgroundData[i] + SubDiff;
			}
			return output;
		}
		public static double calc_Satterthwaite_Degrees_of_Freedom(
			int n,
			Double[] aoc_data,
			int m,
			Double[] back_data) 
		{
			Double nu;
			Double xbar1 = GStat.calc_Mean(n, aoc_data);
			Double xbar2 = GStat.calc_Mean(m, back_data);
			Double s_one_square = 
				GStat.calc_Variance(n, xbar1, aoc_data);
			Double s_two_square = 
				GStat.calc_Variance(m, xbar2, back_data);
			// Welch-Satterthwaite: nu = (s1^2/n + s2^2/m)^2 / sum((s_i^2/n_i)^2/(n_i-1)). If n or
			// m is 1 this divides by zero.
			Double top = Math.Pow(s_one_square/n + s_two_square/m, 2);
			Double bottom_one = Math.Pow(s_one_square/n, 2)/(n-1);
			Double bottom_two = Math.Pow(s_two_square/m, 2)/(m-1);
			Double bottom = bottom_one + bottom_two;
			// Example: s1^2=4, n=5, s2^2=9, m=10 give top=(0.8+0.9)^2=2.89 and
			// bottom=0.16+0.09=0.25, so nu=11.56.
			nu = top/bottom;
			return nu;
		}
		public static double calc_Satterthwaite_Degrees_of_Freedom(
			int n,
			Double[] aoc_data,
			int m,
			Double[] back_data,
			Double SubDiff) 
		{
			int i;
			Double nu, xbar1, xbar3, s_one_square, s_three_square,
				top, bottom, bottom_one, bottom_three;
			// A NaN in the background returns NaN at once; the site data go straight to GStat
			// unchecked.
			Double[] back_subdiff = new Double[m];
			for (i = 0; i < m; i++) 
			{
				if (Double.IsNaN(back_data[i])) 
				{
					return Double.NaN;
				}
				// Adding a constant does not change the variance, so this nu matches the unshifted
				// one. The shift is kept for symmetry with the test value.
				back_subdiff[i] = back_data[i] + SubDiff;
			}
			xbar1 = GStat.calc_Mean(n, aoc_data);
			xbar3 = GStat.calc_Mean(m, back_subdiff);
			s_one_square = 
				GStat.calc_Variance(n, xbar1, aoc_data);
			s_three_square = 
				GStat.calc_Variance(m, xbar3, back_subdiff);
			top = Math.Pow(s_one_square/n + s_three_square/m, 2);
			bottom_one = Math.Pow(s_one_square/n, 2)/(n-1);
			bottom_three = Math.Pow(s_three_square/m, 2)/(m-1);
			bottom = bottom_one + bottom_three;
			nu = top/bottom;
			return nu;
		}
		public static double calc_Pooled_Degrees_of_Freedom(
			int n,
			int m) 
		{
			// Each sample needs at least two values for its variance, or the result is NaN.
			// Example: n=5 and m=7 give 10.
			if (n < 2) 
			{
				return Double.NaN;
			}
			if (m < 2) 
			{
				return Double.NaN;
			}
			return n + m - 2;
		}
		public static double calc_Test_Of_Dispersion_Test_Value(
			int n,
			Double[] aoc_data,
			int m,
			Double[] back_data) 
		{
			Double result_one, result_two, result;
			Double xbar1 = GStat.calc_Mean(n, aoc_data);
			Double xbar2 = GStat.calc_Mean(m, back_data);
			Double s_one_square = 
				GStat.calc_Variance(n, xbar1, aoc_data);
			Double s_two_square = 
				GStat.calc_Variance(m, xbar2, back_data);
			// Both ratios are formed before the choice. A zero variance in one sample makes one
			// ratio infinite, and zero in both makes both NaN.
			result_one = s_one_square/s_two_square;
			result_two = s_two_square/s_one_square;
			// The larger variance always goes on top, so F >= 1. The Num_Df and Den_Df methods
			// must use the same comparison so the degrees of freedom match this order.
			if (s_one_square > s_two_square) 
			{
				result = result_one;
			} 
			else 
			{
				result = result_two;
			}
			return result;
		}
		public static double calc_Test_Of_Dispersion_Num_Df(
			int n,
			Double[] aoc_data,
			int m,
			Double[] back_data) 
		{
			Double result;
			Double xbar1 = GStat.calc_Mean(n, aoc_data);
			Double xbar2 = GStat.calc_Mean(m, back_data);
			Double s_one_square = 
				GStat.calc_Variance(n, xbar1, aoc_data);
			Double s_two_square = 
				GStat.calc_Variance(m, xbar2, back_data);
			// The numerator df belongs to the sample with the larger variance. Equal variances
			// pick the background's m-1, matching the test-value method, which then uses the
			// background-over-site ratio.
			if (s_one_square > s_two_square) 
			{
				result = n - 1;
			} 
			else 
			{
				result = m - 1;
			}
			return result;
		}
		public static double calc_Test_Of_Dispersion_Den_Df(
			int n,
			Double[] aoc_data,
			int m,
			Double[] back_data) 
		{
			Double result;
			Double xbar1 = GStat.calc_Mean(n, aoc_data);
			Double xbar2 = GStat.calc_Mean(m, back_data);
			Double s_one_square = 
				GStat.calc_Variance(n, xbar1, aoc_data);
			Double s_two_square = 
				GStat.calc_Variance(m, xbar2, back_data);
			// The reverse of the numerator rule: equal variances give n-1 here, so the two df
			// always come from different samples.
			if (s_one_square > s_two_square) 
			{
				result = m - 1;
			} 
			else 
			{
				result = n - 1;
			}
			return result;
		}
		public static double calc_T_Distribution_P_Value_Form_1(Double area, Double df)
		{
			if (Double.IsNaN(area)) 
			{
				return Double.NaN;
			}
			if (Double.IsNaN(df)) 
			{
				return Double.NaN;
			}
			if (df <= 0) 
			{
				return Double.NaN;
			}
			Double z, a, b;
			// The t tail comes from the regularised incomplete beta at df/(df+t^2). Half of it is
			// one tail, and the sign of t decides which.
			z = df / (df + area * area);
			a = df / 2.0;
			b = 0.5;
			// k is the log of the complete beta function B(a,b), computed once from log-gamma
			// values and passed to Calc.Incm_Beta.
			Double k = Calc.Gamma_Log(a) + Calc.Gamma_Log(b) - Calc.Gamma_Log(a + b);
			// area is used as the t value here. Example: t=0 gives z=1 and a regularised beta of
			// 1, so either branch returns 0.5.
			if (area < 0.0) 
			{
				return 1.0 - Calc.Incm_Beta(z, a, b, k) / 2.0;
			} 
			else 
			{
				return Calc.Incm_Beta(z, a, b, k) / 2.0;
			}
		}
		public static double calc_T_Distribution_P_Value_2_Sided(Double area, Double df)
		{
			if (Double.IsNaN(area)) 
			{
				return Double.NaN;
			}
			if (Double.IsNaN(df)) 
			{
				return Double.NaN;
			}
			if (df <= 0) 
			{
				return Double.NaN;
			}
			Double z, a, b;
			z = df / (df + area * area);
			a = df / 2.0;
			b = 0.5;
			Double k = Calc.Gamma_Log(a) + Calc.Gamma_Log(b) - Calc.Gamma_Log(a + b);
			// Only the square of the t value enters z, so its sign drops out, and the halving and
			// doubling cancel.
			return 2 * (Calc.Incm_Beta(z, a, b, k) / 2.0);
		}
		public static double calc_T_Distribution_P_Value_Form_2(Double area, Double df)
		{
			if (Double.IsNaN(area)) 
			{
				return Double.NaN;
			}
			if (Double.IsNaN(df)) 
			{
				return Double.NaN;
			}
			if (df <= 0) 
			{
				return Double.NaN;
			}
			Double z, a, b;
			z = df / (df + area * area);
			a = df / 2.0;
			b = 0.5;
			Double k = Calc.Gamma_Log(a) + Calc.Gamma_Log(b) - Calc.Gamma_Log(a + b);
			// Lower-tail mirror of Form 1: a negative t gives the small half-beta value, a
			// positive t its complement.
			if (area < 0.0) 
			{
				return Calc.Incm_Beta(z, a, b, k) / 2.0;
			} 
			else 
			{
				return 1.0 - Calc.Incm_Beta(z, a, b, k) / 2.0;
			}
		}
		public static double calc_F_Distribution_P_Value(
			Double area, Double num_df, Double den_df)
		{
			if (Double.IsNaN(area)) 
			{
				return Double.NaN;
			}
			if (Double.IsNaN(num_df)) 
			{
				return Double.NaN;
			}
			if (Double.IsNaN(den_df)) 
			{
				return Double.NaN;
			}
			// A ratio at or below zero returns 0 before the df are checked.
			if (area <= 0) 
			{
				return 0;
			}
			if (num_df <= 0) 
			{
				return Double.NaN;
			}
			if (den_df <= 0) 
			{
				return Double.NaN;
			}
			Double num = num_df * area;
			Double den = den_df + num;
			// zz = d1 F/(d2 + d1 F) maps F onto the beta scale. With a=d1/2 and b=d2/2 the
			// regularised beta at zz is the F CDF.
			Double zz = num/den;
			Double a = num_df/2.0;
			Double b = den_df/2.0;
			Double k = Calc.Gamma_Log(a) + Calc.Gamma_Log(b) - Calc.Gamma_Log(a + b);
			Double cdf, prob;
			cdf = Calc.beta_inc(zz, a, b, k);
			// The upper tail is doubled because the F ratio is always formed as the larger
			// variance over the smaller.
			prob = (1 - cdf)*2;
			// Rounding that puts cdf slightly above 1 would give a negative value, which is
			// clamped to 0.
			if (prob <= 0.0) 
			{
				prob = 0.0;
			}
			return prob;
		}
		/// <summary>
		/// Counts flags equal to 0 as nondetects. A NaN flag returns -1, a value a real count can
		/// never take.
		/// </summary>
		public static int calc_Gehan_Number_of_Nondetects(int n, double[] detects) 
		{
			int i;
			int sum = 0;
			for (i = 0; i < n; i++) 
			{
				if (Double.IsNaN(detects[i])) 
				{
					return -1;
				}
				if (detects[i] == 0) 
				{
					sum++;
				}
			}
			return sum;
		}
		public static double calc_Satterthwaite_Test_Value(
			int n,
			Double[] aoc_data,
			int m,
			Double[] back_data) 
		{
			Double xbar_one, xbar_two, s_one_square, s_two_square, num, den;
			xbar_one = GStat.calc_Mean(n, aoc_data);
			xbar_two = GStat.calc_Mean(m, back_data);
			s_one_square = GStat.calc_Variance(n, xbar_one, aoc_data);
			s_two_square = GStat.calc_Variance(m, xbar_two, back_data);
			num = xbar_one - xbar_two;
			// Welch standard error from the two sample variances, with no shift. Example: means 10
			// and 8, s1^2=4 with n=4, s2^2=9 with m=9 give 2/sqrt(1+1) = 1.41.
			den = Math.Sqrt(s_one_square/n + s_two_square/m);
			return num / den;
		}
		public static double calc_Two_Sample_Critical_Value(
			int n,
			Double[] aoc_data,
			int m,
			Double[] back_data,
			double ConfCoef) 
		{
			Double nu, xbar_one, xbar_two, s_one_square, 
				s_two_square, top, bottom_one, bottom_two, bottom;
			Double diff, den, test;
			xbar_one = GStat.calc_Mean(n, aoc_data);
			xbar_two = GStat.calc_Mean(m, back_data);
			s_one_square = GStat.calc_Variance(n, xbar_one, aoc_data);
			s_two_square = GStat.calc_Variance(m, xbar_two, back_data);
			diff = xbar_one - xbar_two;
			den = Math.Sqrt(s_one_square/n + s_two_square/m);
			test = diff / den;
			// nu here uses the same Welch-Satterthwaite formula as
			// calc_Satterthwaite_Degrees_of_Freedom, so both give the same df for the same data.
			top = Math.Pow(s_one_square/n + s_two_square/m, 2);
			bottom_one = Math.Pow(s_one_square/n, 2)/(n-1);
			bottom_two = Math.Pow(s_two_square/m, 2)/(m-1);
			bottom = bottom_one + bottom_two;
			den = Math.Sqrt(s_one_square/n + s_two_square/m);
			nu = top/bottom;
			// 1 - 2(1-ConfCoef) turns a one-sided confidence into the two-sided level that
			// Generic_T_Cutoff is given. Example: 0.95 becomes 0.90.
			return Calc.Generic_T_Cutoff(1 - 2 * (1 - ConfCoef), nu);
		}
		public static double calc_Pooled_Two_Sample_Critical_Value(
			int n,
			int m,
			double ConfCoef) 
		{
			Double nu;
			nu = n + m - 2.0;
			// Pooled df n+m-2 with the same one-sided-to-two-sided level conversion as
			// calc_Two_Sample_Critical_Value.
			return Calc.Generic_T_Cutoff(1 - 2 * (1 - ConfCoef), nu);
		}
		public static bool do_Satterthwaite_Form_1_Test(
			Double Satterthwaite_Test_Value,
			Double Two_Sample_Critical_Value) 
		{
			// Form 1 rejects when the Welch t is above the positive cutoff.
			return (Satterthwaite_Test_Value > Two_Sample_Critical_Value);
		}
		public static bool do_Satterthwaite_Form_1_Test(int n,
			Double[] aoc_data,
			int m,
			Double[] back_data,
			Double ConfCoef) 
		{
			// The cutoff is computed first. A NaN from it or from the test value is reported as
			// not rejecting.
			Double myCritical_Value = 
				calc_Two_Sample_Critical_Value(n, aoc_data, m, 
				back_data, ConfCoef);
			if (Double.IsNaN(myCritical_Value)) 
			{
				return false;
			}
			Double myTest_Value = calc_Satterthwaite_Test_Value(n,
				aoc_data, m, back_data);
			if (Double.IsNaN(myTest_Value)) 
			{
				return false;
			}
			return myTest_Value > myCritical_Value;
		}
		public static bool do_Satterthwaite_Form_2_Test(
			Double Satterthwaite_Test_Value,
			Double Two_Sample_Critical_Value) 
		{
			// Form 2 rejects at or below the negated cutoff, so one positive cutoff serves both
			// one-sided forms.
			return (Satterthwaite_Test_Value <= 
				-Two_Sample_Critical_Value);
		}
		public static bool do_Satterthwaite_Form_2_Test(int n,
			Double[] aoc_data,
			int m,
			Double[] back_data,
			Double ConfCoef) 
		{
			// Same flow as the Form 1 overload, with the decision on the lower side.
			Double myCritical_Value = 
				calc_Two_Sample_Critical_Value(n, aoc_data, m, 
				back_data, ConfCoef);
			if (Double.IsNaN(myCritical_Value)) 
			{
				return false;
			}
			Double myTest_Value = calc_Satterthwaite_Test_Value(n,
				aoc_data, m, back_data);
			if (Double.IsNaN(myTest_Value)) 
			{
				return false;
			}
			return myTest_Value <= -myCritical_Value;
		}
		public static bool do_Two_Sample_T_Test_Form_1_Test(
			Double T_Test_Value,
			Double Two_Sample_Critical_Value) 
		{
			// this is the Satterthwaite method, but since it's t it's the same
			return (T_Test_Value > Two_Sample_Critical_Value);
		}
		public static bool do_Pooled_Two_Sample_T_Test_Form_1_Test(int n,
			Double[] aoc_data,
			int m,
			Double[] back_data,
			Double ConfCoef) 
		{
			Double nu, myCritical_Value, myTest_Value;
			// nu comes from calc_Pooled_Degrees_of_Freedom and sets the row passed to
			// Calc.T_Cutoff below.
			nu = calc_Pooled_Degrees_of_Freedom(n , m);
			myCritical_Value = 
				calc_Pooled_Two_Sample_Critical_Value(n, m, ConfCoef);
			// This replaces the pooled cutoff just computed, using T_Cutoff with nu+1 rows.
			myCritical_Value = Calc.T_Cutoff(
				(int) (nu + 1), ConfCoef);
			if (Double.IsNaN(myCritical_Value)) 
			{
				return false;
			}
			myTest_Value = calc_Pooled_Two_Sample_T_Test_Value(n,
				aoc_data, m, back_data);
			if (Double.IsNaN(myTest_Value)) 
			{
				return false;
			}
			return myTest_Value > myCritical_Value;
		}
		public static bool do_Two_Sample_T_Test_Form_2_Test(
			Double T_Test_Value,
			Double Two_Sample_Critical_Value) 
		{
			// this is the Satterthwaite method, but since it's t it's the same
			return (T_Test_Value <= -Two_Sample_Critical_Value);
		}
		public static bool do_Pooled_Two_Sample_T_Test_Form_2_Test(int n,
			Double[] aoc_data,
			int m,
			Double[] back_data,
			Double ConfCoef) 
		{
			Double myCritical_Value, myTest_Value;
			// The Form 2 pooled test keeps the Generic_T_Cutoff value from
			// calc_Pooled_Two_Sample_Critical_Value.
			myCritical_Value = 
				calc_Pooled_Two_Sample_Critical_Value(n, m, ConfCoef);
			if (Double.IsNaN(myCritical_Value)) 
			{
				return false;
			}
			myTest_Value = calc_Pooled_Two_Sample_T_Test_Value(n,
				aoc_data, m, back_data);
			if (Double.IsNaN(myTest_Value)) 
			{
				return false;
			}
			return myTest_Value <= -myCritical_Value;
		}
		public static bool do_Wilcoxon_Mann_Whitney_Form_1_Test(int n,
			Double[] aoc_data,
			int m,
			Double[] back_data,
			Double ConfCoef) 
		{
			bool Test_Result = false;
			// alpha is the one-sided error rate passed down. On the table path it must match a
			// tabled level within 1e-7, or the test reports false.
			Double alpha = 1 - ConfCoef;
			// The table is used only when both samples have 20 or fewer values; if either sample
			// is larger, the normal approximation is used.
			if (n > 20 || m > 20) 
			{
				Test_Result = do_Wilcoxon_Mann_Whitney_Large_Test_Form_1(
					n, aoc_data, m, back_data, alpha);
			} 
			else 
			{
				Test_Result = do_Wilcoxon_Mann_Whitney_Table_Test_Form_1(
					n, aoc_data, m, back_data, alpha);
			}
			return Test_Result;
		}
		public static bool do_Wilcoxon_Mann_Whitney_Form_2_Test(int n,
			Double[] aoc_data,
			int m,
			Double[] back_data,
			Double ConfCoef) 
		{
			bool Test_Result = false;
			Double alpha = 1 - ConfCoef;
			if (n > 20 || m > 20) 
			{
				Test_Result = do_Wilcoxon_Mann_Whitney_Large_Test_Form_2(
					n, aoc_data, m, back_data, alpha);
			} 
			else 
			{
				Test_Result = do_Wilcoxon_Mann_Whitney_Table_Test_Form_2(
					n, aoc_data, m, back_data, alpha);
			}
			return Test_Result;
		}
		private static bool do_Wilcoxon_Mann_Whitney_Large_Test_Form_1(int n,
			Double[] aoc_data,
			int m,
			Double[] back_data,
			double alpha) 
		{
			Double test_value = 0;
			Double critical_value = 0;
			test_value = calc_Wilcoxon_Mann_Whitney_Large_Test_Value_Form_1(
				n, aoc_data, m, back_data);
			if (Double.IsNaN(test_value)) 
			{
				return false;
			}
			// Form 1 compares the z score with Calc.Normal_Quantile(alpha). A NaN from either
			// value returns false.
			critical_value = Calc.Normal_Quantile(alpha);
			if (Double.IsNaN(critical_value)) 
			{
				return false;
			}
			return (test_value > critical_value);
		}
		private static bool do_Wilcoxon_Mann_Whitney_Large_Test_Form_2(int n,
			Double[] aoc_data,
			int m,
			Double[] back_data,
			double alpha) 
		{
			Double test_value = 0;
			Double critical_value = 0;
			test_value = calc_Wilcoxon_Mann_Whitney_Large_Test_Value_Form_2(
				n, aoc_data, m, back_data);
			if (Double.IsNaN(test_value)) 
			{
				return false;
			}
			// Form 2 uses the quantile at 1-alpha and rejects below it.
			critical_value = Calc.Normal_Quantile(1 - alpha);
			if (Double.IsNaN(critical_value)) 
			{
				return false;
			}
			return (test_value < critical_value);
		}
		private static bool do_Wilcoxon_Mann_Whitney_Table_Test_Form_1(int n,
			Double[] aoc_data,
			int m,
			Double[] back_data,
			double alpha) 
		{
			Double test_value = 0;
			Double critical_value = 0;
			test_value = calc_Wilcoxon_Mann_Whitney_Table_Test_Value(
				n, aoc_data, m, back_data);
			if (Double.IsNaN(test_value)) 
			{
				return false;
			}
			critical_value = calc_Wilcoxon_Mann_Whitney_Table_Critical_Value(
				n, m, alpha);
			if (Double.IsNaN(critical_value)) 
			{
				return false;
			}
			// The table value is a lower-tail cutoff; nm minus it is the matching upper cutoff for
			// the site-greater test.
			critical_value = n * m - critical_value;
			return (test_value > critical_value);
		}
		private static bool do_Wilcoxon_Mann_Whitney_Table_Test_Form_2(int n,
			Double[] aoc_data,
			int m,
			Double[] back_data,
			double alpha) 
		{
			Double test_value = 0;
			Double critical_value = 0;
			test_value = calc_Wilcoxon_Mann_Whitney_Table_Test_Value(
				n, aoc_data, m, back_data);
			if (Double.IsNaN(test_value)) 
			{
				return false;
			}
			critical_value = calc_Wilcoxon_Mann_Whitney_Table_Critical_Value(
				n, m, alpha);
			if (Double.IsNaN(critical_value)) {
				return false;
			}
			// Form 2 compares the site U count with the lower table cutoff directly, rejecting
			// strictly below it.
			return (test_value < critical_value);
		}
		public static Double calc_Wilcoxon_Mann_Whitney_Large_Test_Value_Form_1(
			int n,
			Double[] aoc_data,
			int m,
			Double[] back_data) 
		{
			int i, j;
			int count = 0;
			int N = n + m;
			Double myTmp, W_star;
			// group is 1 for site rows and 0 for background rows. Sort.dualsort moves it with
			// data, so each rank keeps its sample label.
			Double[] group = new Double[N];
			Double[] data = new Double[N];
			Double[] rank = new Double[N];
			for (i = 0; i < n; i++) 
			{
				if (Double.IsNaN(aoc_data[i])) 
				{
					return Double.NaN;
				}
				data[i] = aoc_data[i];
				group[i] = 1;
			}
			for (i = 0, j = n; i < m; i++, j++) 
			{
				if (Double.IsNaN(back_data[i])) 
				{
					return Double.NaN;
				}
				data[j] = back_data[i];
				group[j] = 0;
			}
			Sort.dualsort(0, N - 1, data, group);
			for (i = 0; i < N; i++) 
			{
				// Positional ranks 1..N are assigned first; the next pass replaces each run of
				// equal values with the run's mean rank.
				rank[i] = i + 1;
			}
			// After the dual sort, tied values are given the mean of their positional ranks. The
			// inner loop moves i forward past the tie run, so the outer loop does not count the
			// same run twice. Example: data 3,5,5,7 get ranks 1,2.5,2.5,4.
			for (i = 0; i < N; i++) 
			{
				/* ties algorithm, adjusted
				 * for W = sum of array1 */
				if (i > 0) 
				{
					if (data[i - 1] == data[i]) 
					{
						myTmp = rank[i-1];
						// count starts at 1 because rank[i-1], the first element of the run, is
						// already in myTmp.
						for (j = i-1, count = 1; i < N && 
							data[i-1] == data[i];) 
						{
							count++;
							myTmp += rank[i];
							i++;
						}
						for (; j < i; j++) 
						{
							rank[j] = myTmp/count;
						}
					}
				}
			}
			myTmp = 0;
			for (i = 0; i < N; i++) 
			{
				// group is 1 for site and 0 for background, so this adds up the site ranks only
				// (W).
				myTmp += group[i] * rank[i];
			}
			// Example: site 5, 7 with background 3, 5 give W=2.5+4=6.5, since the tied 5s share
			// 2.5. The mean is 2*5/2=5 and the variance 2*2*5/12=1.667, so
			// z=(6.5-5-0.5)/1.29=0.77.
			W_star = myTmp;
			// Normal approximation with a 0.5 continuity correction. The mean of W is n(N+1)/2 and
			// its variance is nm(N+1)/12. There is no tie correction in the variance.
			return (W_star - n*(n + m + 1)/2.0 - 0.5)/
					Math.Sqrt(m*(n+m+1)/12.0 * n);
		}
		public static Double calc_Wilcoxon_Mann_Whitney_Large_Test_Value_Form_2(
			int n,
			Double[] aoc_data,
			int m,
			Double[] back_data) 
		{
			int i, j;
			int count = 0;
			int N = n + m;
			Double myTmp, W_star;
			Double[] group = new Double[N];
			Double[] data = new Double[N];
			Double[] rank = new Double[N];
			for (i = 0; i < n; i++) 
			{
				if (Double.IsNaN(aoc_data[i])) 
				{
					return Double.NaN;
				}
				data[i] = aoc_data[i];
				group[i] = 1;
			}
			for (i = 0, j = n; i < m; i++, j++) 
			{
				if (Double.IsNaN(back_data[i])) 
				{
					return Double.NaN;
				}
				data[j] = back_data[i];
				group[j] = 0;
			}
			// Same pooling, sort and tie averaging as Form 1; only the continuity correction at
			// the end differs.
			Sort.dualsort(0, N - 1, data, group);
			for (i = 0; i < N; i++) 
			{
				rank[i] = i + 1;
			}
			for (i = 0; i < N; i++) 
			{
				/* ties algorithm, adjusted
				 * for W = sum of array1 */
				if (i > 0) 
				{
					if (data[i - 1] == data[i]) 
					{
						myTmp = rank[i-1];
						for (j = i-1, count = 1; i < N && 
							data[i-1] == data[i];) 
						{
							count++;
							myTmp += rank[i];
							i++;
						}
						for (; j < i; j++) 
						{
							rank[j] = myTmp/count;
						}
					}
				}
			}
			myTmp = 0;
			for (i = 0; i < N; i++) 
			{
				myTmp += group[i] * rank[i];
			}
			W_star = myTmp;
			// Adds 0.5 instead of subtracting it, the continuity correction for the lower-tail
			// test.
			return (W_star - n*(n + m + 1)/2.0 + 0.5)/
				Math.Sqrt(m*(n+m+1)/12.0 * n);
		}
		public static Double calc_Wilcoxon_Mann_Whitney_Large_Test_Value_2_Sided(
			int n,
			Double[] aoc_data,
			int m,
			Double[] back_data) 
		{
			int i, j;
			int count = 0;
			int N = n + m;
			Double myTmp, W_star;
			Double[] group = new Double[N];
			Double[] data = new Double[N];
			Double[] rank = new Double[N];
			for (i = 0; i < n; i++) 
			{
				if (Double.IsNaN(aoc_data[i])) 
				{
					return Double.NaN;
				}
				data[i] = aoc_data[i];
				group[i] = 1;
			}
			for (i = 0, j = n; i < m; i++, j++) 
			{
				if (Double.IsNaN(back_data[i])) 
				{
					return Double.NaN;
				}
				data[j] = back_data[i];
				group[j] = 0;
			}
			Sort.dualsort(0, N - 1, data, group);
			for (i = 0; i < N; i++) 
			{
				rank[i] = i + 1;
			}
			for (i = 0; i < N; i++) 
			{
				/* ties algorithm, adjusted
				 * for W = sum of array1 */
				if (i > 0) 
				{
					if (data[i - 1] == data[i]) 
					{
						myTmp = rank[i-1];
						for (j = i-1, count = 1; i < N && 
							data[i-1] == data[i];) 
						{
							count++;
							myTmp += rank[i];
							i++;
						}
						for (; j < i; j++) 
						{
							rank[j] = myTmp/count;
						}
					}
				}
			}
			myTmp = 0;
			for (i = 0; i < N; i++) 
			{
				myTmp += group[i] * rank[i];
			}
			W_star = myTmp;
			// |W - mean| minus 0.5 is non-negative unless W lies within 0.5 of its mean.
			Double num = Math.Abs(W_star - n*(n + m + 1)/2.0) -
				0.5;
			Double den = Math.Sqrt(m*(n+m+1)/12.0 * n);
			return num/den;
		}
		public static Double calc_Wilcoxon_Mann_Whitney_Large_P_Value_Form_1(
			Double WMW_Test_Value) 
		{
			// Upper tail of the Form 1 z score; pair it with
			// calc_Wilcoxon_Mann_Whitney_Large_Test_Value_Form_1.
			return 1 - Calc.Normal_CDF(WMW_Test_Value);
		}
		public static Double calc_Wilcoxon_Mann_Whitney_Large_P_Value_Form_2(
			Double WMW_Test_Value) 
		{
			return Calc.Normal_CDF(WMW_Test_Value);
		}
		public static Double calc_Wilcoxon_Mann_Whitney_Large_P_Value_2_Sided(
			Double WMW_Test_Form_1,
			Double WMW_Test_Form_2) 
		{
			// Takes the upper tail of |Form 1| and the lower tail of Form 2, then doubles the
			// smaller.
			Double left = 1 - Calc.Normal_CDF(
				Math.Abs(WMW_Test_Form_1));
			Double right = Calc.Normal_CDF(WMW_Test_Form_2);
			Double raw = (left < right) ? left : right;
			return 2 * raw;
		}
		/// <summary>
		/// Returns the raw site rank sum W, with ties averaged, without centring or scaling.
		/// </summary>
		public static Double calc_Wilcoxon_Mann_Whitney_Large_Wstat(
			int n,
			Double[] aoc_data,
			int m,
			Double[] back_data) 
		{
			int i, j;
			int count = 0;
			int N = n + m;
			Double myTmp, W_star;
			Double[] group = new Double[N];
			Double[] data = new Double[N];
			Double[] rank = new Double[N];
			for (i = 0; i < n; i++) 
			{
				if (Double.IsNaN(aoc_data[i])) 
				{
					return Double.NaN;
				}
				data[i] = aoc_data[i];
				group[i] = 1;
			}
			for (i = 0, j = n; i < m; i++, j++) 
			{
				if (Double.IsNaN(back_data[i])) 
				{
					return Double.NaN;
				}
				data[j] = back_data[i];
				group[j] = 0;
			}
			Sort.dualsort(0, N - 1, data, group);
			for (i = 0; i < N; i++) 
			{
				rank[i] = i + 1;
			}
			for (i = 0; i < N; i++) 
			{
				/* ties algorithm, adjusted
				 * for W = sum of array1 */
				if (i > 0) 
				{
					if (data[i - 1] == data[i]) 
					{
						myTmp = rank[i-1];
						for (j = i-1, count = 1; i < N && 
							data[i-1] == data[i];) 
						{
							count++;
							myTmp += rank[i];
							i++;
						}
						for (; j < i; j++) 
						{
							rank[j] = myTmp/count;
						}
					}
				}
			}
			myTmp = 0;
			for (i = 0; i < N; i++) 
			{
				myTmp += group[i] * rank[i];
			}
			W_star = myTmp;
			return W_star;
		}	
		public static Double calc_Wilcoxon_Mann_Whitney_Table_Critical_Value(
			int n, int m, double alpha)
		{
			// alpha is matched within 1e-7 because 1 - ConfCoef is seldom exact in floating point.
			// Any level not tabled gives NaN, and the callers then report false.
			if (Math.Abs(alpha - 0.001) < 0.0000001) 
			{
				// Each tabled level has its own lookup keyed by the two sample sizes.
				return TBL.get_WMW_001_One_Sided_Critical_Value(n, m);
			}
			else if (Math.Abs(alpha - 0.005) < 0.0000001) 
			{
				return TBL.get_WMW_005_One_Sided_Critical_Value(n, m);
			}
			else if (Math.Abs(alpha - 0.01) < 0.0000001) 
			{
				return TBL.get_WMW_01_One_Sided_Critical_Value(n, m);
			}
			else if (Math.Abs(alpha - 0.025) < 0.0000001) 
			{
				return TBL.get_WMW_025_One_Sided_Critical_Value(n, m);
			}
			else if (Math.Abs(alpha - 0.05) < 0.0000001) 
			{
				return TBL.get_WMW_05_One_Sided_Critical_Value(n, m);
			}
			else if (Math.Abs(alpha - 0.1) < 0.0000001) 
			{
				return TBL.get_WMW_1_One_Sided_Critical_Value(n, m);
			}
			else 
			{
				return Double.NaN;
			}
		}
		public static Double calc_Wilcoxon_Mann_Whitney_Table_Test_Value(
			int n,
			Double[] aoc_data,
			int m,
			Double[] back_data) 
		{
			int i, j;
			int count = 0;
			int N = n + m;
			Double myTmp, W_star;
			Double[] group = new Double[N];
			Double[] data = new Double[N];
			Double[] rank = new Double[N];
			for (i = 0; i < n; i++) 
			{
				if (Double.IsNaN(aoc_data[i])) 
				{
					return Double.NaN;
				}
				data[i] = aoc_data[i];
				group[i] = 1;
			}
			for (i = 0, j = n; i < m; i++, j++) 
			{
				if (Double.IsNaN(back_data[i])) 
				{
					return Double.NaN;
				}
				data[j] = back_data[i];
				group[j] = 0;
			}
			// The same rank-sum steps as the large-sample methods produce W, which is then shifted
			// to the U scale.
			Sort.dualsort(0, N - 1, data, group);
			for (i = 0; i < N; i++) 
			{
				rank[i] = i + 1;
			}
			for (i = 0; i < N; i++) 
			{
				/* ties algorithm, adjusted
				 * for W = sum of array1 */
				if (i > 0) 
				{
					if (data[i - 1] == data[i]) 
					{
						myTmp = rank[i-1];
						for (j = i-1, count = 1; i < N && 
							data[i-1] == data[i];) 
						{
							count++;
							myTmp += rank[i];
							i++;
						}
						for (; j < i; j++) 
						{
							rank[j] = myTmp/count;
						}
					}
				}
			}
			myTmp = 0;
			for (i = 0; i < N; i++) 
			{
				myTmp += group[i] * rank[i];
			}
			// n*(n+1)/2 is integer arithmetic, exact because n(n+1) is even; W itself may be a
			// half when ranks are tied.
			W_star = myTmp;
			// W minus n(n+1)/2 is the Mann-Whitney U count for the site sample. Example: n=3 with
			// site ranks 4,5,6 gives W=15 and U=9.
			return (Double) (W_star - n*(n+1)/2);
		}
		/// <summary>
		/// Returns W for the table path: the same rank sum as
		/// calc_Wilcoxon_Mann_Whitney_Large_Wstat.
		/// </summary>
		public static Double calc_Wilcoxon_Mann_Whitney_Table_Wstat(
			int n,
			Double[] aoc_data,
			int m,
			Double[] back_data) 
		{
			int i, j;
			int count = 0;
			int N = n + m;
			Double myTmp, W_star;
			Double[] group = new Double[N];
			Double[] data = new Double[N];
			Double[] rank = new Double[N];
			for (i = 0; i < n; i++) 
			{
				if (Double.IsNaN(aoc_data[i])) 
				{
					return Double.NaN;
				}
				data[i] = aoc_data[i];
				group[i] = 1;
			}
			for (i = 0, j = n; i < m; i++, j++) 
			{
				if (Double.IsNaN(back_data[i])) 
				{
					return Double.NaN;
				}
				data[j] = back_data[i];
				group[j] = 0;
			}
			Sort.dualsort(0, N - 1, data, group);
			for (i = 0; i < N; i++) 
			{
				rank[i] = i + 1;
			}
			for (i = 0; i < N; i++) 
			{
				/* ties algorithm, adjusted
				 * for W = sum of array1 */
				if (i > 0) 
				{
					if (data[i - 1] == data[i]) 
					{
						myTmp = rank[i-1];
						for (j = i-1, count = 1; i < N && 
							data[i-1] == data[i];) 
						{
							count++;
							myTmp += rank[i];
							i++;
						}
						for (; j < i; j++) 
						{
							rank[j] = myTmp/count;
						}
					}
				}
			}
			myTmp = 0;
			for (i = 0; i < N; i++) 
			{
				myTmp += group[i] * rank[i];
			}
			W_star = myTmp;
			return W_star;
		}
		public static Double calc_Wilcoxon_Mann_Whitney_Large_Critical_Value_Form_1(
			Double alpha) 
		{
			Double critical_value;
			// Large-sample WMW cutoffs: the quantile at alpha for Form 1 and at 1-alpha for Form
			// 2.
			critical_value = Calc.Normal_Quantile(alpha);
			return critical_value;
		}
		public static Double calc_Wilcoxon_Mann_Whitney_Large_Critical_Value_Form_2(
			Double alpha) 
		{
			Double critical_value;
			critical_value = Calc.Normal_Quantile(1 - alpha);
			return critical_value;
		}
		// these are substantial difference
		public static bool do_Wilcoxon_Mann_Whitney_Form_2_Test(int n,
			Double[] aoc_data,
			int m,
			Double[] back_data,
			Double SubDiff, 
			Double ConfCoef) 
		{
			bool Test_Result = false;
			Double alpha = 1 - ConfCoef;
			// Same size switch as the unshifted Form 2 test. SubDiff reaches the test value
			// methods, which shift the background before ranking.
			if (n > 20 || m > 20) 
			{
				Test_Result = do_Wilcoxon_Mann_Whitney_Large_Test_Form_2(
					n, aoc_data, m, back_data, SubDiff, alpha);
			} 
			else 
			{
				Test_Result = do_Wilcoxon_Mann_Whitney_Table_Test_Form_2(
					n, aoc_data, m, back_data, SubDiff, alpha);
			}
			return Test_Result;
		}
		private static bool do_Wilcoxon_Mann_Whitney_Large_Test_Form_2(int n,
			Double[] aoc_data,
			int m,
			Double[] back_data,
			Double SubDiff, 
			double alpha) 
		{
			Double test_value = 0;
			Double critical_value = 0;
			// The shifted Form 2 z score is compared with the quantile at 1-alpha, and NaN from
			// either value gives false.
			test_value = calc_Wilcoxon_Mann_Whitney_Large_Test_Value_Form_2(
				n, aoc_data, m, back_data, SubDiff);
			if (Double.IsNaN(test_value)) 
			{
				return false;
			}
			critical_value = Calc.Normal_Quantile(1 - alpha);
			if (Double.IsNaN(critical_value)) 
			{
				return false;
			}
			return (test_value < critical_value);
		}
		private static bool do_Wilcoxon_Mann_Whitney_Table_Test_Form_2(int n,
			Double[] aoc_data,
			int m,
			Double[] back_data,
			Double SubDiff,
			double alpha) 
		{
			Double test_value = 0;
			Double critical_value = 0;
			// The shifted U count is compared with the lower table cutoff for the same n, m and
			// alpha.
			test_value = calc_Wilcoxon_Mann_Whitney_Table_Test_Value(
				n, aoc_data, m, back_data, SubDiff);
			if (Double.IsNaN(test_value)) 
			{
				return false;
			}
			critical_value = calc_Wilcoxon_Mann_Whitney_Table_Critical_Value(
				n, m, alpha);
			if (Double.IsNaN(critical_value)) 
			{
				return false;
			}
			return (test_value < critical_value);
		}
		public static Double calc_Wilcoxon_Mann_Whitney_Large_Test_Value_Form_1_OLD(
			int n,
			Double[] aoc_data,
			int m,
			Double[] back_data,
			Double SubDiff) 
		{
			int i, j;
			int count = 0;
			int N = n + m;
			Double myTmp, W_star;
			Double[] group = new Double[N];
			Double[] data = new Double[N];
			Double[] rank = new Double[N];
			for (i = 0; i < n; i++) 
			{
				if (Double.IsNaN(aoc_data[i])) 
				{
					return Double.NaN;
				}
				data[i] = aoc_data[i];
				group[i] = 1;
			}
			for (i = 0, j = n; i < m; i++, j++) 
			{
				if (Double.IsNaN(back_data[i])) 
				{
					return Double.NaN;
				}
				// Each background value is raised by SubDiff before pooling, so W tests the site
				// against background plus SubDiff.
				data[j] = back_data[i] + SubDiff;
				group[j] = 0;
			}
			Sort.dualsort(0, N - 1, data, group);
			for (i = 0; i < N; i++) 
			{
				rank[i] = i + 1;
			}
			for (i = 0; i < N; i++) 
			{
				/* ties algorithm, adjusted
				 * for W = sum of array1 */
				if (i > 0) 
				{
					if (data[i - 1] == data[i]) 
					{
						myTmp = rank[i-1];
						for (j = i-1, count = 1; i < N && 
							data[i-1] == data[i];) 
						{
							count++;
							myTmp += rank[i];
							i++;
						}
						for (; j < i; j++) 
						{
							rank[j] = myTmp/count;
						}
					}
				}
			}
			myTmp = 0;
			for (i = 0; i < N; i++) 
			{
				myTmp += group[i] * rank[i];
			}
			W_star = myTmp;
			// n*m*(n+m+1) is multiplied in int before the division by 12.0; it is the same
			// variance nm(N+1)/12 as in the other forms.
			return (W_star - n*(n + m + 1)/2.0 - 0.5)/
				Math.Sqrt(n*m*(n+m+1)/12.0);
		}
		public static Double calc_Wilcoxon_Mann_Whitney_Large_Test_Value_Form_2(
			int n,
			Double[] aoc_data,
			int m,
			Double[] back_data,
			Double SubDiff) 
		{
			int i, j;
			int count = 0;
			int N = n + m;
			Double myTmp, W_star;
			Double[] group = new Double[N];
			Double[] data = new Double[N];
			Double[] rank = new Double[N];
			for (i = 0; i < n; i++) 
			{
				if (Double.IsNaN(aoc_data[i])) 
				{
					return Double.NaN;
				}
				data[i] = aoc_data[i];
				group[i] = 1;
			}
			for (i = 0, j = n; i < m; i++, j++) 
			{
				if (Double.IsNaN(back_data[i])) 
				{
					return Double.NaN;
				}
				// Shifting before ranking means a site value equal to a shifted background value
				// shares the averaged rank.
				data[j] = back_data[i] + SubDiff;
				group[j] = 0;
			}
			Sort.dualsort(0, N - 1, data, group);
			for (i = 0; i < N; i++) 
			{
				rank[i] = i + 1;
			}
			for (i = 0; i < N; i++) 
			{
				/* ties algorithm, adjusted
				 * for W = sum of array1 */
				if (i > 0) 
				{
					if (data[i - 1] == data[i]) 
					{
						myTmp = rank[i-1];
						for (j = i-1, count = 1; i < N && 
							data[i-1] == data[i];) 
						{
							count++;
							myTmp += rank[i];
							i++;
						}
						for (; j < i; j++) 
						{
							rank[j] = myTmp/count;
						}
					}
				}
			}
			myTmp = 0;
			for (i = 0; i < N; i++) 
			{
				myTmp += group[i] * rank[i];
			}
			W_star = myTmp;
			return (W_star - n*(n + m + 1)/2.0 + 0.5)/
				Math.Sqrt(m*(n+m+1)/12.0 * n);
		}
		public static Double calc_Wilcoxon_Mann_Whitney_Large_Test_Value_2_Sided_OLD(
			int n,
			Double[] aoc_data,
			int m,
			Double[] back_data,
			Double SubDiff) 
		{
			int i, j;
			int count = 0;
			int N = n + m;
			Double myTmp, W_star;
			Double[] group = new Double[N];
			Double[] data = new Double[N];
			Double[] rank = new Double[N];
			for (i = 0; i < n; i++) 
			{
				if (Double.IsNaN(aoc_data[i])) 
				{
					return Double.NaN;
				}
				data[i] = aoc_data[i];
				group[i] = 1;
			}
			for (i = 0, j = n; i < m; i++, j++) 
			{
				if (Double.IsNaN(back_data[i])) 
				{
					return Double.NaN;
				}
				data[j] = back_data[i] + SubDiff;
				group[j] = 0;
			}
			Sort.dualsort(0, N - 1, data, group);
			for (i = 0; i < N; i++) 
			{
				rank[i] = i + 1;
			}
			for (i = 0; i < N; i++) 
			{
				/* ties algorithm, adjusted
				 * for W = sum of array1 */
				if (i > 0) 
				{
					if (data[i - 1] == data[i]) 
					{
						myTmp = rank[i-1];
						for (j = i-1, count = 1; i < N && 
							data[i-1] == data[i];) 
						{
							count++;
							myTmp += rank[i];
							i++;
						}
						for (; j < i; j++) 
						{
							rank[j] = myTmp/count;
						}
					}
				}
			}
			myTmp = 0;
			for (i = 0; i < N; i++) 
			{
				myTmp += group[i] * rank[i];
			}
			W_star = myTmp;
			// Two-sided shifted statistic: |W - mean| minus 0.5, over the same variance written
			// n*m*(n+m+1)/12.
			Double num = Math.Abs(W_star - n*(n + m + 1)/2.0) -
				0.5;
			Double den = Math.Sqrt(n*m*(n+m+1)/12.0);
			return num/den;
		}
		public static Double calc_Wilcoxon_Mann_Whitney_Large_Wstat(
			int n,
			Double[] aoc_data,
			int m,
			Double[] back_data,
			Double SubDiff) 
		{
			int i, j;
			int count = 0;
			int N = n + m;
			Double myTmp, W_star;
			Double[] group = new Double[N];
			Double[] data = new Double[N];
			Double[] rank = new Double[N];
			for (i = 0; i < n; i++) 
			{
				if (Double.IsNaN(aoc_data[i])) 
				{
					return Double.NaN;
				}
				data[i] = aoc_data[i];
				group[i] = 1;
			}
			for (i = 0, j = n; i < m; i++, j++) 
			{
				if (Double.IsNaN(back_data[i])) 
				{
					return Double.NaN;
				}
				// Returns the shifted-background rank sum W, with no centring.
				data[j] = back_data[i] + SubDiff;
				group[j] = 0;
			}
			Sort.dualsort(0, N - 1, data, group);
			for (i = 0; i < N; i++) 
			{
				rank[i] = i + 1;
			}
			for (i = 0; i < N; i++) 
			{
				/* ties algorithm, adjusted
				 * for W = sum of array1 */
				if (i > 0) 
				{
					if (data[i - 1] == data[i]) 
					{
						myTmp = rank[i-1];
						for (j = i-1, count = 1; i < N && 
							data[i-1] == data[i];) 
						{
							count++;
							myTmp += rank[i];
							i++;
						}
						for (; j < i; j++) 
						{
							rank[j] = myTmp/count;
						}
					}
				}
			}
			myTmp = 0;
			for (i = 0; i < N; i++) 
			{
				myTmp += group[i] * rank[i];
			}
			W_star = myTmp;
			return W_star;
		}
		public static bool do_Gehan_Form_1_Test(int n, 
			double[] aoc_data,
			double[] aoc_detects,
			int m, 
			double[] back_data, 
			double[] back_detects, 
			Double ConfCoef)
		{
			Double test_value = 0;
			Double critical_value = 0;
			// Form 1 uses the quantile at 1-ConfCoef and rejects when the Gehan statistic is above
			// it.
			Double area = 1 - ConfCoef;
			test_value = calc_Gehan_Statistic(n, aoc_data, 
				aoc_detects, m, back_data, back_detects);
			if (Double.IsNaN(test_value)) 
			{
				return false;
			}
			critical_value = Calc.Normal_Quantile(area);
			if (Double.IsNaN(critical_value)) 
			{
				return false;
			}
			return (test_value > critical_value);
		}
		public static bool do_Gehan_Form_2_Test(int n, 
			double[] aoc_data,
			double[] aoc_detects,
			int m, 
			double[] back_data, 
			double[] back_detects, 
			Double ConfCoef)
		{
			Double test_value = 0;
			Double critical_value = 0;
			test_value = calc_Gehan_Statistic(n, aoc_data, 
				aoc_detects, m, back_data, back_detects);
			if (Double.IsNaN(test_value)) 
			{
				return false;
			}
			// Form 2 uses the quantile at ConfCoef and rejects when the statistic is below it.
			critical_value = Calc.Normal_Quantile(ConfCoef);
			if (Double.IsNaN(critical_value)) 
			{
				return false;
			}
			return (test_value < critical_value);
		}
		public static bool do_Gehan_Form_2_Test(int n, 
			double[] aoc_data,
			double[] aoc_detects,
			int m, 
			double[] back_data, 
			double[] back_detects, 
			Double ConfCoef,
			Double SubDiff)
		{
			Double test_value = 0;
			Double critical_value = 0;
			// The background is shifted by SubDiff through the Gehan overload that takes it; the
			// cutoff is unchanged.
			test_value = calc_Gehan_Statistic(n, aoc_data, 
				aoc_detects, m, back_data, back_detects, SubDiff);
			if (Double.IsNaN(test_value)) 
			{
				return false;
			}
			critical_value = Calc.Normal_Quantile(ConfCoef);
			if (Double.IsNaN(critical_value)) 
			{
				return false;
			}
			return (test_value < critical_value);
		}
		public static bool do_Gehan_2_Sided_Test(int n, 
			double[] aoc_data,
			double[] aoc_detects,
			int m, 
			double[] back_data, 
			double[] back_detects, 
			Double ConfCoef)
		{
			Double test_value = 0;
			Double critical_value = 0;
			Double area = (1 - ConfCoef)/2;
			test_value = calc_Gehan_Statistic(n, aoc_data, 
				aoc_detects, m, back_data, back_detects);
			if (Double.IsNaN(test_value)) 
			{
				return false;
			}
			critical_value = Calc.Normal_Quantile(area);
			if (Double.IsNaN(critical_value)) 
			{
				return false;
			}
			// Returns true when the statistic is inside the acceptance band; this only works if
			// the quantile at area (1-ConfCoef)/2 is positive, which depends on Calc's quantile
			// sign.
			return (test_value < critical_value && test_value > -critical_value);
		}
		public static bool do_Pooled_Two_Sample_T_Test_Form_2_Test(int n,
			Double[] aoc_data,
			int m,
			Double[] back_data,
			Double SubDiff,
			Double ConfCoef) 
		{
			Double myCritical_Value, myTest_Value;
			// The cutoff depends only on n, m and ConfCoef; the shift enters through the test
			// value alone.
			myCritical_Value = 
				calc_Pooled_Two_Sample_Critical_Value(n, m, ConfCoef);
			if (Double.IsNaN(myCritical_Value)) 
			{
				return false;
			}
			myTest_Value = calc_Pooled_Two_Sample_T_Test_Value(n,
				aoc_data, m, back_data, SubDiff);
			if (Double.IsNaN(myTest_Value)) 
			{
				return false;
			}
			return myTest_Value <= -myCritical_Value;
		}
		public static Double calc_Pooled_Two_Sample_T_Test_Value(
			int n,
			Double[] aoc_data,
			int m,
			Double[] back_data,
			Double SubDiff) 
		{
			int i;
			Double Mean1, Mean2, VarA, VarB, TVarA, TVarB, t_value;
			Double[] back_subdiff = new Double[m];
			for (i = 0; i < m; i++) 
			{
				if (Double.IsNaN(back_data[i])) 
				{
					return Double.NaN;
				}
				back_subdiff[i] = back_data[i] + SubDiff;
			}
			Mean1 = GStat.calc_Mean(n, aoc_data);
			Mean2 = GStat.calc_Mean(m, back_subdiff);
			VarA = GStat.calc_Variance(n, Mean1, aoc_data);
			VarB = GStat.calc_Variance(m, Mean2, back_subdiff);
			// Example: n=m=5, variances 4 and 6, means 12 and 10 after the shift give TVarA=40 and
			// TVarB=400. The divisor is 25*8=200, so t=2/sqrt(2)=1.41.
			TVarA = (n - 1) * VarA + (m - 1) * VarB;
			// Pooled SE^2 = ((n-1)s1^2+(m-1)s2^2)(n+m)/(nm(n+m-2)). The background is shifted by
			// SubDiff first, so the test is of site against background + SubDiff.
			TVarB = (n + m) * TVarA;
			// n*m is multiplied in int before the cast.
			t_value = (Mean1 - Mean2) /
				Math.Sqrt(TVarB/ ((double) (n * m) * (double) (n + m - 2)));
			return t_value;
		}
		public static Double calc_Satterthwaite_Test_Value(
			int n,
			Double[] aoc_data,
			int m,
			Double[] back_data,
			Double SubDiff) 
		{
			int i;
			Double Test_Value, Mean1, Mean2, VarA, VarB, 
				Numerator, Denominator;
			Double[] back_subdiff = new Double[m];
			// A NaN background value returns NaN; the site array is passed to GStat unchecked.
			for (i = 0; i < m; i++) 
			{
				if (Double.IsNaN(back_data[i])) 
				{
					return Double.NaN;
				}
				back_subdiff[i] = back_data[i] + SubDiff;
			}
			Mean1 = GStat.calc_Mean(n, aoc_data);
			Mean2 = GStat.calc_Mean(m, back_subdiff);
			VarA = GStat.calc_Variance(n, Mean1, aoc_data);
			VarB = GStat.calc_Variance(m, Mean2, back_subdiff);
			Numerator = Mean1 - Mean2;
			Denominator = Math.Sqrt(VarA/n + VarB/m);
			Test_Value = Numerator/Denominator;
			return Test_Value;
		}
		public static bool do_Satterthwaite_Form_2_Test(int n,
			Double[] aoc_data,
			int m,
			Double[] back_data,
			Double SubDiff,
			Double ConfCoef) 
		{
			// The cutoff's df come from the unshifted background. Adding a constant leaves the
			// variances unchanged, so they equal the shifted df.
			Double myCritical_Value = 
				calc_Two_Sample_Critical_Value(n, aoc_data, m, 
				back_data, ConfCoef);
			if (Double.IsNaN(myCritical_Value)) 
			{
				return false;
			}
			Double myTest_Value = calc_Satterthwaite_Test_Value(n,
				aoc_data, m, back_data, SubDiff);
			if (Double.IsNaN(myTest_Value)) 
			{
				return false;
			}
			return myTest_Value <= -myCritical_Value;
		}
		public static Double calc_Pooled_Variance(int n,
			Double[] aoc_data,
			int m,
			Double[] back_data) 
		{
			Double result;
			Double xbar1 = GStat.calc_Mean(n, aoc_data);
			Double xbar2 = GStat.calc_Mean(m, back_data);
			Double s_one_square = 
				GStat.calc_Variance(n, xbar1, aoc_data);
			Double s_two_square = 
				GStat.calc_Variance(m, xbar2, back_data);
			// Example: n=m=5 with variances 4 and 6 give (16+24)/8 = 5.
			result = (n - 1) * s_one_square + (m - 1) * s_two_square;
			result /= m + n - 2;
			return result;
		}
		public static Double calc_Pooled_T_Test_Value(int n,
			Double[] aoc_data,
			int m,
			Double[] back_data) 
		{
			Double result;
			Double xbar1 = GStat.calc_Mean(n, aoc_data);
			Double xbar2 = GStat.calc_Mean(m, back_data);
			Double s_one_square = 
				GStat.calc_Variance(n, xbar1, aoc_data);
			Double s_two_square = 
				GStat.calc_Variance(m, xbar2, back_data);
			Double num = (n - 1) * s_one_square + (m -1) * s_two_square;
			num *= n + m;
			// n*m and n+m-2 are each formed in int before being widened; the result is the same
			// pooled t as calc_Pooled_Two_Sample_T_Test_Value.
			Double den = (double) (n * m) * (double) (n + m - 2);
			result = (xbar1 - xbar2) / 
				Math.Sqrt(num/den);
			return result;
		}
		public static Double calc_Another_Test_Value_1(int n,
			Double[] aoc_data,
			int m,
			Double[] back_data) 
		{
			Double xbar1 = GStat.calc_Mean(n, aoc_data);
			Double xbar2 = GStat.calc_Mean(m, back_data);
			Double s_one_square = GStat.calc_Variance(n, xbar1, aoc_data);
			Double s_two_square = GStat.calc_Variance(m, xbar2, back_data);
			// The same Welch t as calc_Satterthwaite_Test_Value: difference of means over
			// sqrt(s1^2/n + s2^2/m).
			Double top = xbar1 - xbar2;
			Double bottom = Math.Sqrt(s_one_square/n + s_two_square/m);
			Double result = top/bottom;
			return result;
		}
		public static Double calc_Gehan_Statistic(int n,
			Double[] aoc_data,
			Double[] aoc_detects,
			int m,
			Double[] back_data,
			Double[] back_detects) 
		{
			int i, j;
			int N = n + m;
			// The pooled arrays hold the site rows first (group 1), then the background rows
			// (group 0); GehanSort then reorders all three together.
			Double[] data = new Double[N];
			Double[] Navy_Detects = new Double[N];
			Double[] group = new Double[N];
			for (i = 0; i < n; i++) 
			{
				// Any NaN value or flag in either sample returns NaN before sorting.
				if (Double.IsNaN(aoc_data[i])) 
				{
					return Double.NaN;
				}
				data[i] = aoc_data[i];
				if (Double.IsNaN(aoc_detects[i])) 
				{
					return Double.NaN;
				}
				Navy_Detects[i] = aoc_detects[i];
				group[i] = 1;
			}
			for (i = 0, j = n; i < m; i++, j++) 
			{
				if (Double.IsNaN(back_data[i])) 
				{
					return Double.NaN;
				}
				data[j] = back_data[i];
				if (Double.IsNaN(back_detects[i])) 
				{
					return Double.NaN;
				}
				Navy_Detects[j] = back_detects[i];
				group[j] = 0;
			}
			// The detect flags are turned into the nondetect vector the sorter and scorer expect.
			// The sort order and the 1-means-nondetect meaning must match calc_Gehan_Statistic(N,
			// ...).
			Double[] nondetects = 
				MatVec.get_Navy_Non_Detect_Vector(N, Navy_Detects);
			Sort.GehanSort(0, N - 1, data, nondetects, group);
			// Site rows carry group 1, so aoc=1 gives the statistic for site ranks relative to
			// background.
			return calc_Gehan_Statistic(N, 
				n*m, 1, data, 
				nondetects, group);
		}

		public static Double calc_Pooled_Two_Sample_T_Test_Value(
			int n,
			Double[] aoc_data,
			int m,
			Double[] back_data) 
		{
			Double Mean1, Mean2, VarA, VarB, TVarA, TVarB, t_value;
			Mean1 = GStat.calc_Mean(n, aoc_data);
			Mean2 = GStat.calc_Mean(m, back_data);
			VarA = GStat.calc_Variance(n, Mean1, aoc_data);
			VarB = GStat.calc_Variance(m, Mean2, back_data);
			TVarA = (n - 1) * VarA + (m - 1) * VarB;
			TVarB = (n + m) * TVarA;
			t_value = (Mean1 - Mean2) /
				Math.Sqrt(TVarB/ ((double) (n * m) * (double) (n + m - 2)));
			return t_value;
		}
		/// <summary>
		/// Gehan statistic computed on pooled data that is already sorted by GehanSort. N is the
		/// pooled size, mn is n*m, and aoc marks which group value counts as the site. In
		/// NavyDetects a value of 1 marks a nondetect (see the caller), and each element gets a
		/// score C from running counts of detects and nondetects.
		/// </summary>
		private static Double calc_Gehan_Statistic(
			int N,
			int mn,
			Double aoc,
			Double[] data,
			Double[] NavyDetects,
			Double[] group) 
		{
			int i;
			int cnondetects = 0;
			int cdetects = 0;
			int sum_nondect = 0;
			int sum_non_dect;
			int[] detects = new int[N];
			int[] nondetects = new int[N];
			int[] cd = new int[N];
			int[] cnd = new int[N];
			int[] group_num = new int[N];
			Double myTmp, numerator, denominator;
			Double[] C = new Double[N];
			Double[] s = new Double[N];
			// group_num turns the group label into a 0/1 weight, so the numerator sums the site
			// scores only.
			for (i = 0; i < N; i++) 
			{
				group_num[i] = 0;
				if (group[i] == aoc) 
				{
					group_num[i] = 1;
				}
				// The flag is truncated to int, so it must be exactly 0 or 1; any other value
				// breaks both counts below.
				cd[i] = (int) NavyDetects[i];
				detects[i] = cd[i];
				sum_nondect += cd[i];
			}
			// sum_non_dect is the flag total over the whole pooled array, fixed before the scoring
			// pass, so every score uses the same total.
			sum_non_dect = sum_nondect;
			for (i = 0; i < N; i++) 
			{
				if (cd[i] == 1.0) 
				{
					cnondetects ++;
				} 
				else 
				{
					cdetects ++;
				}
				nondetects[i] = cnondetects;
				cnd[i] = cdetects;
				if (cd[i] == 1.0) 
				{
					// For a nondetect the score is the midpoint between the total nondetect count
					// plus one and the running detect count. For a detect, half the nondetect
					// count is added to the running detect count. The order of the sorted data
					// therefore decides every score.
					C[i] = ((sum_non_dect+1) + cdetects) /2.0;
				} 
				else 
				{
					// Example: sorted flags 0, 1, 0 give a total of 1 and scores 1+(1+0)/2=1.5,
					// (2+1)/2=1.5 and 2+(1+1)/2=3.
					C[i] = cdetects + (sum_non_dect+cnondetects)/2.0;
				}
			}
			for (i = 0; i < N; i++) 
			{
				// Centres each score about zero. Example: with N=4 and C=1, s = 2*1 - 5 = -3.
				s[i] = 2.0 * C[i] - (N + 1);
			}
			myTmp = 0;
			for (i = 0; i < N; i++) 
			{
				// The numerator weights each centred score by site membership, so it is the sum of
				// s over site rows.
				myTmp += group_num[i] * s[i];
			}
			numerator = myTmp;
			myTmp = 0;
			for (i = 0; i < N; i++) 
			{
				myTmp += Math.Pow(s[i], 2);
			}
			// Permutation variance: sqrt(mn * sum(s^2) / (N*(N-1))). When N=1 this divides by
			// zero, and when every s is zero the statistic is NaN.
			denominator = Math.Sqrt(mn*myTmp /(N * (N-1)));
			return numerator/denominator;
		}
		public static Double calc_Gehan_Statistic(int n,
			Double[] aoc_data,
			Double[] aoc_detects,
			int m,
			Double[] back_data,
			Double[] back_detects,
			Double SubDiff) 
		{
			// Shifts a copy of the background, then reuses the unshifted pooling path; back_data
			// itself is not changed.
			Double[] back_subdiff = new Double[m];
			for (int i = 0; i < m; i++) 
			{
				if (Double.IsNaN(back_data[i])) 
				{
					return Double.NaN;
				}
				back_subdiff[i] = back_data[i] + SubDiff;
			}
			return calc_Gehan_Statistic(n, aoc_data, aoc_detects, 
				m, back_subdiff, back_detects);
		}
		public static Double _calc_Gehan_Statistic(int n,
			Double[] aoc_data,
			Double[] aoc_detects,
			int m,
			Double[] back_data,
			Double[] back_detects,
			Double SubDiff) 
		{
			int i, j;
			int N = n + m;
			Double[] back_subdiff = new Double[m];
			// The shifted copy is built first. The background loop below then stores the shifted
			// values while its NaN check still reads the raw ones.
			for (i = 0; i < m; i++) 
			{
				if (Double.IsNaN(back_data[i])) 
				{
					return Double.NaN;
				}
				back_subdiff[i] = back_data[i] + SubDiff;
			}
			Double[] data = new Double[N];
			Double[] Navy_Detects = new Double[N];
			Double[] group = new Double[N];
			for (i = 0; i < n; i++) 
			{
				if (Double.IsNaN(aoc_data[i])) 
				{
					return Double.NaN;
				}
				data[i] = aoc_data[i];
				if (Double.IsNaN(aoc_detects[i])) 
				{
					return Double.NaN;
				}
				Navy_Detects[i] = aoc_detects[i];
				group[i] = 1;
			}
			for (i = 0, j = n; i < m; i++, j++) 
			{
				if (Double.IsNaN(back_data[i])) 
				{
					return Double.NaN;
				}
				data[j] = back_subdiff[i];
				if (Double.IsNaN(back_detects[i])) 
				{
					return Double.NaN;
				}
				Navy_Detects[j] = back_detects[i];
				group[j] = 0;
			}
			// Unlike calc_Gehan_Statistic, this passes the raw detect flags with no conversion
			// through MatVec, so the same inputs can give a different statistic.
			Sort.GehanSort(0, N - 1, data, Navy_Detects, group);
			return calc_Gehan_Statistic(N, 
				n*m, 1, data, 
				Navy_Detects, group);
		}

		public static Double calc_Student_t_One_Sample_Critical_Value_Form1(
			int n,
			double ConfCoef) 
		{
			// n must be at least 2 for n-1 df, and ConfCoef must lie strictly between 0.5 and 1.
			// Example: 0.95 asks Generic_T_Cutoff for level 0.90 at n-1 df.
			if (n < 2) 
			{
				return Double.NaN;
			}
			if (ConfCoef <= 0.5 || ConfCoef >= 1.0) 
			{
				return Double.NaN;
			}
			return Calc.Generic_T_Cutoff(1 - 2 * (1 - ConfCoef), n - 1);
		}
		public static Double calc_Student_t_One_Sample_Critical_Value_Form2(
			int n,
			double ConfCoef) 
		{
			if (n < 2) 
			{
				return Double.NaN;
			}
			if (ConfCoef <= 0.5 || ConfCoef >= 1.0) 
			{
				return Double.NaN;
			}
			// Form 2 returns the Form 1 cutoff negated, for the lower-tail test.
			return -Calc.Generic_T_Cutoff(1 - 2 * (1 - ConfCoef), n - 1);
		}
		public static Double calc_Student_t_One_Sample_Critical_Value_2_Sided(
			int n,
			double ConfCoef) 
		{
			if (n < 2) 
			{
				return Double.NaN;
			}
			if (ConfCoef <= 0.5 || ConfCoef >= 1.0) 
			{
				return Double.NaN;
			}
			Double area = (1 - ConfCoef)/2;
			// 1-2*area equals ConfCoef, so Generic_T_Cutoff receives the two-sided level itself.
			return Calc.Generic_T_Cutoff(1 - 2 * area, n - 1);
		}
		public static Double calc_Student_t_One_Sample_tCalc(
			int n,
			Double CompLimit,
			Double[] data) 
		{
			Double Mean, StdDev, StdErrorOfMean, myTest;
			Mean = GStat.calc_Mean(n, data);
			StdDev = GStat.calc_Standard_Deviation(n, Mean, data);
			// The standard error of the mean is s/sqrt(n); zero spread gives an infinite or NaN t.
			StdErrorOfMean = StdDev/Math.Sqrt(n);
			// Example: mean 12, s 4, n 16 and limit 10 give a standard error of 1 and t = 2.
			myTest = (Mean - CompLimit)/StdErrorOfMean;
			return myTest;
		}
		public static Double calc_Student_t_One_Sample_tCalc(
			int n,
			Double CompLimit,
			Double SubDiff,
			Double[] data) 
		{
			Double Mean, StdDev, StdErrorOfMean, myTest;
			Mean = GStat.calc_Mean(n, data);
			StdDev = GStat.calc_Standard_Deviation(n, Mean, data);
			StdErrorOfMean = StdDev/Math.Sqrt(n);
			// The t is for the mean against the limit plus SubDiff.
			myTest = (Mean - CompLimit - SubDiff)/StdErrorOfMean;
			return myTest;
		}
		public static Double calc_Student_t_One_Sample_P_Value_Form1(int n,
			double area) 
		{
			Double z, a, b;
			// area is used as the t value. df is n-1, so n < 2 returns NaN through the df check.
			Double df = n - 1.0;
			if (Double.IsNaN(area)) 
			{
				return Double.NaN;
			}
			if (Double.IsNaN(df)) 
			{
				return Double.NaN;
			}
			if (df <= 0) 
			{
				return Double.NaN;
			}
			z = df / (df + area * area);
			a = df / 2.0;
			b = 0.5;
			Double k = Calc.Gamma_Log(a) + Calc.Gamma_Log(b) - Calc.Gamma_Log(a + b);
			if (area < 0.0) 
			{
				return 1.0 - Calc.Incm_Beta(z, a, b, k) / 2.0;
			} 
			else 
			{
				return Calc.Incm_Beta(z, a, b, k) / 2.0;
			}
		}
		public static Double calc_Student_t_One_Sample_P_Value_Form2(int n,
			double area) 
		{
			Double z, a, b;
			Double df = n - 1.0;
			if (Double.IsNaN(area)) 
			{
				return Double.NaN;
			}
			if (Double.IsNaN(df)) 
			{
				return Double.NaN;
			}
			if (df <= 0) 
			{
				return Double.NaN;
			}
			z = df / (df + area * area);
			a = df / 2.0;
			b = 0.5;
			Double k = Calc.Gamma_Log(a) + Calc.Gamma_Log(b) - Calc.Gamma_Log(a + b);
			// Lower-tail mirror of Form 1: a negative t returns the half-beta value, a positive t
			// its complement.
			if (area < 0.0) 
			{
				return Calc.Incm_Beta(z, a, b, k) / 2.0;
			} 
			else 
			{
				return 1.0 - Calc.Incm_Beta(z, a, b, k) / 2.0;
			}
		}
		public static double calc_Student_t_One_Sample_P_Value_2_Sided(int n,
			double area) 
		{
			Double z, a, b;
			Double df = n - 1.0;
			// The absolute value is taken first, so the two-sided p is the full incomplete beta
			// value, within [0,1].
			area = Math.Abs(area);
			if (Double.IsNaN(area)) 
			{
				return Double.NaN;
			}
			if (Double.IsNaN(df)) 
			{
				return Double.NaN;
			}
			if (df <= 0) 
			{
				return Double.NaN;
			}
			z = df / (df + area * area);
			a = df / 2.0;
			b = 0.5;
			Double k = Calc.Gamma_Log(a) + Calc.Gamma_Log(b) - Calc.Gamma_Log(a + b);
			return 2 * (Calc.Incm_Beta(z, a, b, k) / 2.0);
		}
		public static Double calc_One_Sample_Upper_Tolerance_Limit(
			int n,
			Double Proportion,
			Double ConfCoef,
			Double[] data) 
		{
			Double a, b, k, answer;
			Double Normal_Quantile;
			Double Upper_Normal_Quantile;
			// Only the squares of the two quantiles enter a and b; the sign of
			// Upper_Normal_Quantile matters only in the leading term of k.
			Normal_Quantile = Calc.Normal_Quantile(1 - ConfCoef);
			// Proportion is the coverage; Normal_Quantile(1-Proportion) is used as z_p, so the
			// sign of z_p depends on how Calc defines its quantile.
			Upper_Normal_Quantile = Calc.Normal_Quantile(1 - Proportion);
			Double xbar = GStat.calc_Mean(n, data);
			Double s = GStat.calc_Standard_Deviation(n, xbar, data);
			// Normal-theory tolerance factor. a and b come from the two normal quantiles, and k =
			// (z_p + sqrt(z_p^2 - ab))/a. If a <= 0 (small n with high confidence) or the root is
			// negative, the result is not finite.
			a = 1 - (Normal_Quantile * Normal_Quantile) / (2 * (n - 1));
			b = Upper_Normal_Quantile * Upper_Normal_Quantile - 
				(Normal_Quantile * Normal_Quantile) / n;
			k = 	( Upper_Normal_Quantile + 
				Math.Sqrt(Upper_Normal_Quantile * Upper_Normal_Quantile -
				a * b))/a;
			// The limit is the mean plus k standard deviations. k does not depend on the data,
			// only on n and the two levels.
			answer = xbar + k * s;
			return answer;
		}
		public static Double calc_One_Sample_Lower_Tolerance_Limit(
			int n,
			Double Proportion,
			Double ConfCoef,
			Double[] data) 
		{
			Double a, b, k, answer;
			Double Normal_Quantile;
			Double Upper_Normal_Quantile;
			// Builds the same quantiles, a, b and k as the upper limit for the same inputs.
			Normal_Quantile = Calc.Normal_Quantile(1 - ConfCoef);
			Upper_Normal_Quantile = Calc.Normal_Quantile(1 - Proportion);
			Double xbar = GStat.calc_Mean(n, data);
			Double s = GStat.calc_Standard_Deviation(n, xbar, data);
			a = 1 - (Normal_Quantile * Normal_Quantile) / (2 * (n - 1));
			b = Upper_Normal_Quantile * Upper_Normal_Quantile - 
				(Normal_Quantile * Normal_Quantile) / n;
			k = 	( Upper_Normal_Quantile + 
				Math.Sqrt(Upper_Normal_Quantile * Upper_Normal_Quantile -
				a * b))/a;
			// Same factor k as the upper limit, taken off the mean.
			answer = xbar - k * s;
			return answer;
		}

		public static bool is_Valid_Hypothesis_Test_Dataset(
			int n, Double CompLimit, Double[] data, Double[] detects) 
		{
			// The comparison limit must be above every nondetect limit; otherwise the dataset is
			// reported as not valid.
			Double max = NDStat.calc_Maximum_Nondetect(n, data,
				detects);
			return (CompLimit > max);
		}
		public static bool is_Valid_Hypothesis_Test_Dataset(
			int n, Double CompLimit, Double[] aocData, Double[] aocDetects,
			int m, Double[] backData, Double[] backDetects) 
		{
			// Two-sample version: the limit must be above the largest nondetect of both samples.
			Double max_aoc = NDStat.calc_Maximum_Nondetect(n, aocData,
				aocDetects);
			Double max_back = NDStat.calc_Maximum_Nondetect(m, backData, backDetects);
			return (CompLimit > max_aoc && CompLimit > max_back);
		}

		/// <summary>
		/// Only ConfCoef 0.90, 0.95 and 0.99 are tabled, matched exactly. Any other value gives
		/// k=0.
		/// </summary>
		public static int calc_Quantile_K_Value(int n, int m,
			Double ConfCoef) 
		{
			Double myk;
			if (ConfCoef == 0.90) 
			{
				myk = TBL.get_Quantile_K_10(n, m);
			} 
			else if (ConfCoef == 0.95) 
			{
				myk = TBL.get_Quantile_K_05(n, m);
			} 
			else if (ConfCoef == 0.99) 
			{
				myk = TBL.get_Quantile_K_01(n, m);
			} 
			else 
			{
				myk = 0;
			}
			// The table value is truncated to int on return.
			return (int) myk;
		}
		public static int calc_Quantile_R_Value(int n, int m,
			Double ConfCoef) 
		{
			Double myr;
			// Same exact-match rule as the K lookup. An untabled level gives r=0, which
			// calc_Quantile_Largest then raises to 1.
			if (ConfCoef == 0.90) 
			{
				myr = TBL.get_Quantile_R_10(n, m);
			} 
			else if (ConfCoef == 0.95) 
			{
				myr = TBL.get_Quantile_R_05(n, m);
			} 
			else if (ConfCoef == 0.99) 
			{
				myr = TBL.get_Quantile_R_01(n, m);
			} 
			else 
			{
				myr = 0;
			}
			return (int)myr;
		}
		public static int calc_Quantile_Adjusted_K_Value(int k,
			int r, int new_r) 
		{
			// k is moved by the same amount as r after tie widening.
			return k + (new_r - r);
		}
		public static double calc_Quantile_Alpha_Value(int n, int m,
			Double ConfCoef) 
		{
			Double alpha;
			// Same three exact levels; any other ConfCoef returns alpha 0.
			if (ConfCoef == 0.90) 
			{
				alpha = TBL.get_Quantile_Alpha_10(n, m);
			} 
			else if (ConfCoef == 0.95) 
			{
				alpha = TBL.get_Quantile_Alpha_05(n, m);
			} 
			else if (ConfCoef == 0.99) 
			{
				alpha = TBL.get_Quantile_Alpha_01(n, m);
			} 
			else 
			{
				alpha = 0;
			}
			return alpha;
		}
		public static double calc_Quantile_P_Value(int r,
			int k,
			int n,
			int m) 
		{
			int i, j;
			Double result, test, tmp, tmp1, tmp2, denominator;
			// these are big numbers, let's try Double
			if (r > 20) 
			{
				// For r above 20, the count of site values among the r largest is treated as
				// normal, with mean n r/(n+m) and a 0.5 continuity correction on k.
				Double mean1 = (Double) (n * r)/(Double) (m + n);
				// These products are made in double, so large n, m or r cannot overflow.
				Double var1 = (double) n * m * r * (m + n - r);
				Double var2 = (double) (m + n) * (m + n) * (m + n - 1);
				Double var = var1/var2;
				test = (k - 0.5 - mean1)/Math.Sqrt(var);
				return 1 - Calc.Normal_CDF(test);
			} 
			else if (r == k) 
			{
				// r == k is the probability that all r largest are site values: C(N-r, n-k)
				// C(r,k)/C(N,n). Example: n=m=3, r=k=2 gives 4*1/20 = 0.2.
				i = n + m - r; j = n - k;
				tmp1 = calc_A_Choose_B(i, j);
				i = r; j = k;
				tmp2 = calc_A_Choose_B(i, j);
				i = m + n; j = n;
				tmp = calc_A_Choose_B(i, j);
				return tmp1*tmp2/tmp;
			} 
			else 
			{
				result = 0;
				i = m + n; j = n;
				denominator = calc_A_Choose_B(i, j);
				// Adds the hypergeometric probabilities for k..r site values among the r largest.
				// k is changed here, so the caller's copy is unaffected only because k is passed
				// by value.
				for (; k <= r; k++) 
				{
					i = n + m - r; j = n - k;
					tmp1 = calc_A_Choose_B(i, j);
					i = r; j = k;
					tmp2 = calc_A_Choose_B(i, j);
					result += tmp1*tmp2;
				}
				return result/denominator;
			}
		}

		/// <summary>
		/// Built from whole factorials in double. Past about 170! these overflow to infinity, and
		/// the ratio is then NaN or infinity. Example: 5 choose 2 = 120/(6*2) = 10.
		/// </summary>
		public static double calc_A_Choose_B(int a, int b) 
		{
			int i;
			// c = a-b. A b greater than a makes c negative, so its loop never runs and prodC stays
			// 1.
			int c = a - b;
			Double prodA = 1;
			Double prodB = 1;
			Double prodC = 1;
			for (i = 1; i <= a; i++) 
			{
				prodA *= i;
			}
			for (i = 1; i <= b; i++) 
			{
				prodB *= i;
			}
			for (i = 1; i <= c; i++) 
			{	
				prodC *= i;
			}
			return ((Double) prodA/((Double) prodC * (Double) prodB));
		}
		public static int calc_Quantile_Largest(int r, int n,
			Double[] aoc_data, int m, Double[] back_data,
			out Double[] largest,
			out int[] code) 
		{
			// Returns -1 with both outputs null on any NaN; otherwise it returns the widened r,
			// which is also the length of both outputs.
			int i, j;
			int N = n + m;
			Double[] group = new Double[N];
			Double[] data = new Double[N];
			for (i = 0; i < n; i++) 
			{
				if (Double.IsNaN(aoc_data[i])) 
				{
					code = null;
					largest = null;
					return -1;
				}
				data[i] = aoc_data[i];
				group[i] = 1;
			}
			for (i = 0, j = n; i < m; i++, j++) 
			{
				if (Double.IsNaN(back_data[i])) 
				{
					code = null;
					largest = null;
					return -1;
				}
				data[j] = back_data[i];
				group[j] = 0;
			}
			Sort.dualsort(0, N - 1, data, group);
			// r is at least 1 from here on, so at least one largest value is returned.
			if (r <= 0) 
			{
				r++;
			}
			// r grows while the value at the cutoff is tied with the one below it, so a tie is
			// never split. The result can therefore hold more than the requested r values.
			for (i = N - r; i > 0; i--) 
			{
				if (data[i] != data[i - 1]) 
				{
					break;
				} 
				else 
				{
					r++;
				}
			}
			largest = new Double[r];
			code = new int[r];
			// Fills from the top down, so largest[0] is the maximum and code[j] marks site (1) or
			// background (0).
			for (i = N - 1, j = 0; i >= N - r; i--, j++) 
			{
				largest[j] = data[i];
				code[j] = (int) group[i];
			}
			return r;
		}
		public static int calc_Quantile_Site_Observations_in_R(int r,
			int[] code, Double[] largest) 
		{
			// r should be the count returned by calc_Quantile_Largest, so the loop stays within
			// code.
			int i;
			int sum = 0;
			for (i = 0; i < r; i++) 
			{
				if (code[i] == 1) 
				{
					sum ++;
				}
			}
			return sum;
		}
		public static Double calc_Quantile_C_Value(int n, int m,
			Double B1, Double[] aoc_data, Double[] back_data) 
		{
			int N = n + m;
			// C = N - floor((N-1)*B1) - 1. Example: N=20 and B1=0.95 gives 20-18-1=1.
			return n + m - Math.Floor((N - 1) * B1) - 1;
		}

		public static string get_Form_1_SS_Bootstrap_String(bool Test_Result,
			double ActionLevel) 
		{
			// SForm.get_String formats the action level, and Trim removes surrounding white space
			// before it is appended.
			if (!Test_Result) 
			{
				return "Do Not Reject H0, Conclude Mean <= " + 
					SForm.get_String(false, ActionLevel).Trim();
			} 
			else 
			{
				return "Reject H0, Conclude Mean > " +
					SForm.get_String(false, ActionLevel).Trim();
			}
		}
		public static string get_Form_2_SS_Bootstrap_String(
			bool Test_Result, double ActionLevel) 
		{
			// Form 2 wording: a true result rejects H0 in favour of a mean below the action level.
			if (!Test_Result) 
			{
				return "Do Not Reject H0, Conclude Mean >= " + 
					SForm.get_String(false, ActionLevel).Trim();
			} 
			else 
			{
				return "Reject H0, Conclude Mean < " +
					SForm.get_String(false, ActionLevel).Trim();
			}
		}
		public static string get_2_Sided_SS_Bootstrap_String(
			bool Test_Result, double ActionLevel) 
		{
			// Here true means not rejected, the opposite of the one-sided string methods.
			if (Test_Result) 
			{
				return "Do Not Reject H0, Conclude Mean = " + 
					SForm.get_String(false, ActionLevel).Trim();
			} 
			else 
			{
				return "Reject H0, Conclude Mean <> " +
					SForm.get_String(false, ActionLevel).Trim();
			}
		}
		public static string get_Form_1_String(bool Test_Result) 
		{
			// Form 1 wording: true means H0 is rejected and the site is concluded greater.
			if (Test_Result) 
			{
				return "Reject H0, Conclude Site > Background";
			} 
			else 
			{
				return "Do Not Reject H0, Conclude Site <= Background";
			}
		}
		public static string get_Form_2_String(bool Test_Result) 
		{
			// Form 2 wording: true means the site is concluded smaller than background.
			if (Test_Result) 
			{
				return "Reject H0, Conclude Site < Background";
			} 
			else 
			{
				return "Do Not Reject H0, Conclude Site >= Background";
			}
		}
		public static string get_2_Sided_Test_String(bool Test_Result) 
		{
			// As for the other two-sided strings, a true result is reported as not rejecting H0.
			if (Test_Result) 
			{
				return "Do Not Reject H0, Conclude Site = Background";
			} 
			else 
			{
				return "Reject H0, Conclude Site <> Background";
			}
		}
		public static string get_Form_2_String(
			bool Test_Result, double SubDiff) 
		{
			string output;
			// SubDiff is printed with two decimals using format F2 under the current culture.
			if (Test_Result) 
			{
				output = "Reject H0, Conclude Site < " +
					"Background + " + SubDiff.ToString("F2");
			} 
			else 
			{
				output = "Do Not Reject H0, Conclude Site >= " +
					"Background + " + SubDiff.ToString("F2");
			}
			return output;
		}

		public static string get_Scout_Form_1_String(bool Test_Result) 
		{
			// Same wording as the Site and Background strings, with the samples named Sample 2 and
			// Sample 1.
			if (Test_Result) 
			{
				return "Reject H0, Conclude Sample 2 > Sample 1";
			} 
			else 
			{
				return "Do Not Reject H0, Conclude Sample 2 <= Sample 1";
			}
		}
		public static string get_Scout_Form_2_String(bool Test_Result) 
		{
			if (Test_Result) 
			{
				return "Reject H0, Conclude Sample 2 < Sample 1";
			} 
			else 
			{
				return "Do Not Reject H0, Conclude Sample 2 >= Sample 1";
			}
		}
		public static string get_Scout_2_Sided_Test_String(bool Test_Result) 
		{
			// As in the other two-sided strings, true reports H0 as not rejected.
			if (Test_Result) 
			{
				return "Do Not Reject H0, Conclude Sample 2 = Sample 1";
			} 
			else 
			{
				return "Reject H0, Conclude Sample 2 <> Sample 1";
			}
		}
		public static string get_Scout_Form_2_String(
			bool Test_Result, double SubDiff) 
		{
			string output;
			// Same layout as the Site and Background SubDiff string, with SubDiff printed in F2.
			if (Test_Result) 
			{
				output = "Reject H0, Conclude Sample 2 < " +
					"Sample 1 + " + SubDiff.ToString("F2");
			} 
			else 
			{
				output = "Do Not Reject H0, Conclude Sample 2 >= " +
					"Sample 1 + " + SubDiff.ToString("F2");
			}
			return output;
		}

		// this method is to trim the trimmed data I'll need for T tests
		public static Double[] get_Trimmed_Vector_For_T_Test(int n,
			Double TrimPercent,
			Double[] data,
			out int g,
			out int new_n) 
		{
			int i;
			g = 0;
			new_n = 0;
			// Fewer than 3 values or a null array return null, with g and new_n left at 0.
			if (n < 3 || data == null) 
			{
				return null;
			}
			Double[] myCopyOfData = new Double[n];
			for (i = 0; i < n; i++) 
			{
				if (Double.IsNaN(data[i])) 
				{
					return null;
				}
				myCopyOfData[i] = data[i];
			}
			// Sorting a copy lets trimming drop the g smallest and g largest values without
			// reordering the caller's array.
			Sort.bobsort(myCopyOfData, 0, n - 1);

			// g values are cut from each end, with TrimPercent split over both tails. Example:
			// n=20 and 0.2 gives g=2, leaving 16.
			g = (int) (TrimPercent / 2.0 * n);
			// The cast truncates toward zero, so small samples or small percents may trim nothing,
			// with g=0 and new_n=n.
			new_n = n - (2 * g);
			Double[] Actual = new Double[new_n];
			for (i = 0; i < new_n; i++) 
			{
				Actual[i] = myCopyOfData[i+g];
			}
			return Actual;
		}
		/// <summary>
		/// Example: n=20 and g=2 give h=16, so the sum of squares is divided by 240.
		/// </summary>
		public static Double calc_Trimmed_Standard_Error_Of_Mean_For_T_Test(
			int n,
			int g,
			Double TrimSS) 
		{
			// Standard error of the trimmed mean from the sum of squares over h(h-1), where h =
			// n-2g.
			return Math.Sqrt(TrimSS/
				( (double) ((n-2*g)*(n-2*g-1)))
				);
		}
		public static Double calc_Winsorized_Trimmed_T_Stat(
			int h1, 
			int h2,
			Double Mean1,
			Double Mean2,
			Double TrimSS1,
			Double TrimSS2) 
		{
			// Pooled trimmed t. Example: SS 30 and 30 with h1=h2=16 and a mean difference of 1
			// give sqrt(2)=1.414 and sqrt(0.125)=0.354, so t=2.0.
			Double My_E1 = Mean1 - Mean2;
	      	Double My_E2 = Math.Sqrt(
				(TrimSS1 + TrimSS2) / 
				(h1 + h2 - 2) );
	      	Double My_E3 = Math.Sqrt(
				((Double) 1) / ((Double) h1) +
				((Double) 1) / ((Double) h2));
			return My_E1 / (My_E2 * My_E3);
		}
		public static Double calc_Welch_Trimmed_T_Stat(
			int h1, 
			int h2,
			Double Mean1,
			Double Mean2,
			Double TrimSS1,
			Double TrimSS2) 
		{
			Double My_E1 = Mean1 - Mean2;
	      	// Each sample's variance is its sum of squares over h-1; the standard error adds the
	      	// two over their h.
	      	Double My_E2 = TrimSS1 / ((Double) (h1 - 1));
	      	Double My_E3 = TrimSS2 / ((Double) (h2 - 1));
	     	Double My_E4 = Math.Sqrt( My_E2 / 
				((Double) h1) + My_E3 / ((Double) h2) );
			return My_E1 / My_E4;
		}
		private static double calc_Welch_C_Factor(
			int h1, 
			int h2,
			Double TrimSS1,
			Double TrimSS2) 
		{
			Double My_E1 = TrimSS1 / ((Double) (h1 - 1));
			Double My_E2 = TrimSS2 / ((Double) (h2 - 1));
			Double My_E3 = My_E1/((Double) h1);
			// c is the site share of the Welch variance sum; the degrees of freedom are
			// 1/(c^2/(h1-1) + (1-c)^2/(h2-1)).
			Double My_E4 = My_E1/((Double) h1) + 
				My_E2 / ((Double) h2);
			// Example: equal sums of squares and equal h give c = 0.5.
			return My_E3/My_E4;
		}
		public static Double calc_Welch_Degrees_Of_Freedom(
			int h1, 
			int h2,
			Double TrimSS1,
			Double TrimSS2) 
		{
			// c comes from calc_Welch_C_Factor. Example: h1=h2=16 with equal sums of squares give
			// c=0.5, top=0.25/15+0.25/15=1/30, and df=30.
			Double myC = calc_Welch_C_Factor(h1, h2, TrimSS1, TrimSS2);
			Double top = (myC*myC)/((Double) (h1 - 1)) + 
				Math.Pow(1 - myC, 2) / ((Double) (h2 - 1));
			return 1/top;
		}
	}
}
