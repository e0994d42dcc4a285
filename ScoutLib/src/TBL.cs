using System;
using MathNet.Numerics;

namespace ScoutLib
{
    /// <summary>
    /// Critical values of the sign, Wilcoxon signed-rank, Wilcoxon-Mann-Whitney and quantile tests,
    /// worked out from their exact null distributions (binomial, signed-rank, rank-sum and
    /// hypergeometric). A probability equal to the level counts as within it. Where no value of the
    /// statistic can reach the level, the cutoff lies outside its range, so the test never rejects.
    /// </summary>
    public class TBL
    {
        // Relative slack so that a tail probability exactly equal to the level is kept despite rounding.
        private const double LEVEL_SLACK = 1.0 + 1e-9;

        /// <summary>
        /// Sign test on n values, B ~ Binomial(n, 1/2). area is the two-sided level, half in each
        /// tail: the smallest u with P(B >= u) &lt;= area/2, or n + 1 when there is none.
        /// Example: n = 10, area = 0.05 gives 9.
        /// </summary>
        public static double get_Sign_Upper(int n, double area)
        {
            double tail = 0.0;
            int u = n + 1;
            for (int b = n; b >= 0; b--)
            {
                tail += Math.Exp(SpecialFunctions.BinomialLn(n, b) - n * Math.Log(2.0));
                if (tail > area / 2.0 * LEVEL_SLACK) { break; }
                u = b;
            }
            return u;
        }

        /// <summary>
        /// The mirror of get_Sign_Upper: B below this value (B &lt;= lower - 1) rejects in the lower
        /// tail. Example: n = 10, area = 0.05 gives 2.
        /// </summary>
        public static double get_Sign_Lower(int n, double area)
        {
            return n - get_Sign_Upper(n, area) + 1;
        }

        /// <summary>
        /// P(T &lt;= t) for the signed-rank statistic T of n nonzero differences.
        /// </summary>
        public static double WSR(int n, int t)
        {
            double[] counts = get_Signed_Rank_Counts(n);
            double sum = 0.0;
            for (int i = 0; i <= t && i < counts.Length; i++) { sum += counts[i]; }
            return sum / Math.Pow(2.0, n);
        }

        /// <summary>
        /// Lower critical value of the signed-rank statistic: the largest w with P(T &lt;= w) &lt;= area,
        /// or -1 when there is none. Example: n = 10, area = 0.05 gives 10.
        /// </summary>
        public static double Wilcoxon_Signed_Rank_W_Stat(int n, double area)
        {
            double[] counts = get_Signed_Rank_Counts(n);
            double total = Math.Pow(2.0, n), sum = 0.0;
            int w = -1;
            for (int t = 0; t < counts.Length; t++)
            {
                sum += counts[t];
                if (sum > area * total * LEVEL_SLACK) { break; }
                w = t;
            }
            return w;
        }

        // counts[t] = number of the 2^n sign patterns whose positive ranks sum to t.
        private static double[] get_Signed_Rank_Counts(int n)
        {
            if (n < 0) { n = 0; }
            double[] counts = new double[n * (n + 1) / 2 + 1];
            counts[0] = 1.0;
            for (int k = 1; k <= n; k++)
            {
                for (int t = k * (k + 1) / 2; t >= k; t--) { counts[t] += counts[t - k]; }
            }
            return counts;
        }

        // One-sided lower-tail critical values of the Mann-Whitney U of a site sample of n against a
        // background of m: U below the value rejects, and n*m minus it bounds the upper tail.
        public static double get_WMW_001_One_Sided_Critical_Value(int n, int m) { return get_WMW_Critical_Value(n, m, 0.001); }
        public static double get_WMW_005_One_Sided_Critical_Value(int n, int m) { return get_WMW_Critical_Value(n, m, 0.005); }
        public static double get_WMW_01_One_Sided_Critical_Value(int n, int m) { return get_WMW_Critical_Value(n, m, 0.01); }
        public static double get_WMW_025_One_Sided_Critical_Value(int n, int m) { return get_WMW_Critical_Value(n, m, 0.025); }
        public static double get_WMW_05_One_Sided_Critical_Value(int n, int m) { return get_WMW_Critical_Value(n, m, 0.05); }
        public static double get_WMW_1_One_Sided_Critical_Value(int n, int m) { return get_WMW_Critical_Value(n, m, 0.1); }

        /// <summary>
        /// The largest c with P(U &lt; c) &lt;= alpha. The table covers 1 to 20 values in each sample,
        /// as HT uses it; outside that it gives NaN. Example: n = m = 5, alpha = 0.05 gives 5.
        /// </summary>
        private static double get_WMW_Critical_Value(int n, int m, double alpha)
        {
            if (n < 1 || m < 1 || n > 20 || m > 20) { return Double.NaN; }

            // counts[u] = number of the C(n+m, n) orderings with U = u: the coefficients of the
            // Gaussian binomial, the product over i of (1 - q^(m+i)) / (1 - q^i).
            double[] counts = new double[n * m + n + 1];
            counts[0] = 1.0;
            for (int i = 1; i <= n; i++)
            {
                for (int u = counts.Length - 1; u >= m + i; u--) { counts[u] -= counts[u - m - i]; }
                for (int u = i; u < counts.Length; u++) { counts[u] += counts[u - i]; }
            }

            double total = Math.Exp(SpecialFunctions.BinomialLn(n + m, n)), sum = 0.0;
            int c = 0;
            for (int u = 0; u <= n * m; u++)
            {
                sum += counts[u];
                if (sum > alpha * total * LEVEL_SLACK) { break; }
                c = u + 1;
            }
            return c;
        }

        // Quantile test of a site sample of n against a background of m: H0 is rejected when K or
        // more of the R largest combined values are site values; Alpha is the exact level reached.
        public static double get_Quantile_K_01(int n, int m) { int r, k; double a; get_Quantile_Design(n, m, 0.01, out r, out k, out a); return k; }
        public static double get_Quantile_K_05(int n, int m) { int r, k; double a; get_Quantile_Design(n, m, 0.05, out r, out k, out a); return k; }
        public static double get_Quantile_K_10(int n, int m) { int r, k; double a; get_Quantile_Design(n, m, 0.10, out r, out k, out a); return k; }
        public static double get_Quantile_R_01(int n, int m) { int r, k; double a; get_Quantile_Design(n, m, 0.01, out r, out k, out a); return r; }
        public static double get_Quantile_R_05(int n, int m) { int r, k; double a; get_Quantile_Design(n, m, 0.05, out r, out k, out a); return r; }
        public static double get_Quantile_R_10(int n, int m) { int r, k; double a; get_Quantile_Design(n, m, 0.10, out r, out k, out a); return r; }
        public static double get_Quantile_Alpha_01(int n, int m) { int r, k; double a; get_Quantile_Design(n, m, 0.01, out r, out k, out a); return a; }
        public static double get_Quantile_Alpha_05(int n, int m) { int r, k; double a; get_Quantile_Design(n, m, 0.05, out r, out k, out a); return a; }
        public static double get_Quantile_Alpha_10(int n, int m) { int r, k; double a; get_Quantile_Design(n, m, 0.10, out r, out k, out a); return a; }

        /// <summary>
        /// The number of site values among the r largest is hypergeometric under H0. For each r up to
        /// half the combined count (the upper part of the data, which the test is about) the smallest
        /// k with P(K &gt;= k) &lt;= level is found; the pair whose exact level comes closest to the
        /// nominal one without passing it is kept, the smaller r on a tie. When no pair reaches
        /// the level, r = 0, k = 1 and alpha = 0, a count no sample can reach.
        /// Example: n = m = 10 at 0.05 gives r = 4, k = 4, alpha = 0.0433.
        /// </summary>
        private static void get_Quantile_Design(int n, int m, double level, out int r, out int k, out double alpha)
        {
            r = 0; k = 1; alpha = 0.0;
            int N = n + m;
            for (int rr = 1; rr <= N / 2; rr++)
            {
                double tail = 0.0;
                int kk = -1;
                double reached = 0.0;
                for (int j = Math.Min(rr, n); j >= Math.Max(0, rr - m); j--)
                {
                    tail += Math.Exp(SpecialFunctions.BinomialLn(n, j) + SpecialFunctions.BinomialLn(m, rr - j)
                                     - SpecialFunctions.BinomialLn(N, rr));
                    if (tail > level * LEVEL_SLACK) { break; }
                    kk = j; reached = tail;
                }
                if (kk > 0 && reached > alpha)
                {
                    r = rr; k = kk; alpha = reached;
                }
            }
        }
    }
}
