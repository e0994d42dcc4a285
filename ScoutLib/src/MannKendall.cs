using System;

namespace ScoutLib
{
    /// <summary>
    /// Mann-Kendall trend test on values taken in time order.
    /// </summary>
    public class MannKendall
    {
        /// <summary>
        /// S = sum over i &lt; j of sign(x_j - x_i). Ranks receives the rank of each value, tied
        /// values sharing the lowest rank of their group, so the tie groups can be counted from it.
        /// Example: {1, 3, 2, 2} gives S = 1 and ranks {1, 4, 2, 2}.
        /// </summary>
        public static int calc_S_Value(int n, double[] data, out int[] Ranks)
        {
            int S = 0;
            Ranks = new int[n];
            for (int i = 0; i < n; i++)
            {
                Ranks[i] = 1;
                for (int j = 0; j < n; j++)
                {
                    if (data[j] < data[i]) { Ranks[i]++; }
                    if (j > i) { S += Math.Sign(data[j] - data[i]); }
                }
            }
            return S;
        }

        /// <summary>
        /// The tie-corrected standard deviation of S; ranks carry the same tie groups as the data.
        /// </summary>
        public static double calc_SD_of_S(int n, int[] Ranks)
        {
            double[] ranks = new double[n];
            for (int i = 0; i < n; i++) { ranks[i] = Ranks[i]; }
            return TheilSen.SD_of_S(n, ranks);
        }

        /// <summary>
        /// Normal score of S with the continuity correction: (S - 1)/sd, 0 or (S + 1)/sd.
        /// </summary>
        public static double calc_Standardized_S_Value(int S, double SD_of_S)
        {
            if (S > 0) { return (S - 1) / SD_of_S; }
            if (S < 0) { return (S + 1) / SD_of_S; }
            return 0.0;
        }

        /// <summary>
        /// Exact one-sided probability P(S &gt;= |S|) for n untied values, from the counts of
        /// permutations by their number of inversions (S = n(n-1)/2 - 2 * inversions).
        /// Example: n = 4, S = 6 gives 1/24.
        /// </summary>
        public static double Mann_Kendall_Value(int n, int S)
        {
            int pairs = n * (n - 1) / 2;
            double[] counts = new double[pairs + 1];
            counts[0] = 1.0;
            // Adding the k-th value spreads each count over 0 .. k-1 new inversions.
            for (int k = 2; k <= n; k++)
            {
                double[] next = new double[pairs + 1];
                for (int t = 0; t <= pairs; t++)
                {
                    for (int d = 0; d < k && d <= t; d++) { next[t] += counts[t - d]; }
                }
                counts = next;
            }
            double sum = 0.0, total = 0.0;
            for (int t = 0; t <= pairs; t++)
            {
                total += counts[t];
                if (pairs - 2 * t >= Math.Abs(S)) { sum += counts[t]; }
            }
            return sum / total;
        }

        /// <summary>
        /// Upper normal critical value: 1.645 for ConfCoef = 0.95.
        /// </summary>
        public static double MK_Large_Sample_Critical_Value(double ConfCoef)
        {
            return Calc.Normal_Quantile(1.0 - ConfCoef);
        }
    }
}
