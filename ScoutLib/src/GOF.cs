using System;
using MathNet.Numerics.Distributions;

namespace ScoutLib
{
    /// <summary>
    /// Goodness-of-fit tests: Shapiro-Wilk and Lilliefors for the normal (and, on logs, the
    /// lognormal) distribution, Anderson-Darling and Kolmogorov-Smirnov for the gamma. A
    /// ConfCoef argument is the confidence coefficient; the test level is 1 - ConfCoef.
    /// </summary>
    public partial class GOF
    {
        #region Shapiro-Wilk

        /// <summary>
        /// Shapiro-Wilk W; the computation is PLAYed.calc_Shapiro_Wilk_Test_Value (7 to 2000
        /// values, NaN otherwise).
        /// </summary>
        public static double calc_Shapiro_Wilk_Test(int n, double[] data)
        {
            if (data == null)
                return Double.NaN;
            return PLAYed.calc_Shapiro_Wilk_Test_Value(n, data);
        }

        /// <summary>
        /// Critical value of W at level 1 - ConfCoef: W below it rejects normality. Percentage
        /// points of W from Shapiro S.S. and Wilk M.B. (1965), An analysis of variance test for
        /// normality (complete samples), Biometrika 52, 591-611, Table 6, at the levels 0.01,
        /// 0.02, 0.05 and 0.10 (ConfCoef 0.99, 0.98, 0.95, 0.90), for the sample sizes W is
        /// computed for here (7 to 50). NaN for another level or size.
        /// </summary>
        public static double calc_Shapiro_Wilk_Critical(int n, double ConfCoef)
        {
            if (n < SW_TABLE_FIRST_N || n > SW_TABLE_FIRST_N + SW_TABLE.GetLength(0) - 1)
                return Double.NaN;
            if (Double.IsNaN(ConfCoef))
                return Double.NaN;

            int level;
            double alpha = 1.0 - ConfCoef;
            if (Math.Abs(alpha - 0.01) < 1e-9) level = 0;
            else if (Math.Abs(alpha - 0.02) < 1e-9) level = 1;
            else if (Math.Abs(alpha - 0.05) < 1e-9) level = 2;
            else if (Math.Abs(alpha - 0.10) < 1e-9) level = 3;
            else return Double.NaN;

            return SW_TABLE[n - SW_TABLE_FIRST_N, level];
        }

        private const int SW_TABLE_FIRST_N = 7;

        // Columns: levels 0.01, 0.02, 0.05, 0.10.
        private static readonly double[,] SW_TABLE =
        {
            { 0.730, 0.760, 0.803, 0.838 },   // n = 7
            { 0.749, 0.778, 0.818, 0.851 },   // n = 8
            { 0.764, 0.791, 0.829, 0.859 },   // n = 9
            { 0.781, 0.806, 0.842, 0.869 },   // n = 10
            { 0.792, 0.817, 0.850, 0.876 },   // n = 11
            { 0.805, 0.828, 0.859, 0.883 },   // n = 12
            { 0.814, 0.837, 0.866, 0.889 },   // n = 13
            { 0.825, 0.846, 0.874, 0.895 },   // n = 14
            { 0.835, 0.855, 0.881, 0.901 },   // n = 15
            { 0.844, 0.863, 0.887, 0.906 },   // n = 16
            { 0.851, 0.869, 0.892, 0.910 },   // n = 17
            { 0.858, 0.874, 0.897, 0.914 },   // n = 18
            { 0.863, 0.879, 0.901, 0.917 },   // n = 19
            { 0.868, 0.884, 0.905, 0.920 },   // n = 20
            { 0.873, 0.888, 0.908, 0.923 },   // n = 21
            { 0.878, 0.892, 0.911, 0.926 },   // n = 22
            { 0.881, 0.895, 0.914, 0.928 },   // n = 23
            { 0.884, 0.898, 0.916, 0.930 },   // n = 24
            { 0.888, 0.901, 0.918, 0.931 },   // n = 25
            { 0.891, 0.904, 0.920, 0.933 },   // n = 26
            { 0.894, 0.906, 0.923, 0.935 },   // n = 27
            { 0.896, 0.908, 0.924, 0.936 },   // n = 28
            { 0.898, 0.910, 0.926, 0.937 },   // n = 29
            { 0.900, 0.912, 0.927, 0.939 },   // n = 30
            { 0.902, 0.914, 0.929, 0.940 },   // n = 31
            { 0.904, 0.915, 0.930, 0.941 },   // n = 32
            { 0.906, 0.917, 0.931, 0.942 },   // n = 33
            { 0.908, 0.919, 0.933, 0.943 },   // n = 34
            { 0.910, 0.920, 0.934, 0.944 },   // n = 35
            { 0.912, 0.922, 0.935, 0.945 },   // n = 36
            { 0.914, 0.924, 0.936, 0.946 },   // n = 37
            { 0.916, 0.925, 0.938, 0.947 },   // n = 38
            { 0.917, 0.927, 0.939, 0.948 },   // n = 39
            { 0.919, 0.928, 0.940, 0.949 },   // n = 40
            { 0.920, 0.929, 0.941, 0.950 },   // n = 41
            { 0.922, 0.930, 0.942, 0.951 },   // n = 42
            { 0.923, 0.932, 0.943, 0.951 },   // n = 43
            { 0.924, 0.933, 0.944, 0.952 },   // n = 44
            { 0.926, 0.934, 0.945, 0.953 },   // n = 45
            { 0.927, 0.935, 0.945, 0.953 },   // n = 46
            { 0.928, 0.936, 0.946, 0.954 },   // n = 47
            { 0.929, 0.937, 0.947, 0.954 },   // n = 48
            { 0.929, 0.937, 0.947, 0.955 },   // n = 49
            { 0.930, 0.938, 0.947, 0.955 }    // n = 50
        };

        /// <summary>
        /// Royston's approximate Shapiro-Wilk W and its p-value (Royston P. (1995), Remark AS R94,
        /// Applied Statistics 44, 547-551), for 3 to 5000 values; NaN otherwise or for constant
        /// data.
        /// </summary>
        public static void Derive_Shapiro_Wilk(int n, double[] data, out double W, out double pValue)
        {
            double m, s;
            Derive_Shapiro_Wilk(n, data, out W, out m, out s, out pValue);
        }

        /// <summary>
        /// As above, also giving the mean m and standard deviation s of the normal that the
        /// transformed W follows (ln(1 - W) for n &gt;= 12, -ln(gamma - ln(1 - W)) for 4 to 11);
        /// NaN for n = 3, whose p-value is exact.
        /// </summary>
        public static void Derive_Shapiro_Wilk(int n, double[] data, out double W, out double m, out double s, out double pValue)
        {
            W = m = s = pValue = Double.NaN;

            if (data == null || n < 3 || n > 5000)
                return;

            double[] x = Transform.get_Ordered_Array(n, data);
            if (x == null)
                return;
            for (int i = 0; i < n; i++)
            {
                if (Double.IsNaN(x[i]))
                    return;
            }
            if (x[n - 1] - x[0] <= 0.0)
                return;

            double[] a = get_Royston_Coefficients(n);

            double mean = GStat.calc_Mean(n, x);
            double ss = 0.0, sa = 0.0;
            for (int i = 0; i < n; i++)
            {
                ss += (x[i] - mean) * (x[i] - mean);
                sa += a[i] * x[i];
            }
            W = sa * sa / ss;
            if (W > 1.0)
                W = 1.0;

            if (n == 3)
            {
                pValue = Math.Max(0.0, 6.0 / Math.PI * (Math.Asin(Math.Sqrt(W)) - Math.PI / 3.0));
                return;
            }

            double gamma;
            get_Royston_Moments(n, out m, out s, out gamma);
            double y = Math.Log(1.0 - W);
            if (n <= 11)
            {
                if (y >= gamma)
                {
                    pValue = 1e-99;
                    return;
                }
                y = -Math.Log(gamma - y);
            }
            pValue = 1.0 - Calc.Normal_CDF((y - m) / s);
        }

        /// <summary>
        /// Royston's coefficients a, antisymmetric and of unit length, for the ordered sample.
        /// </summary>
        private static double[] get_Royston_Coefficients(int n)
        {
            double[] a = new double[n];
            int half = n / 2;

            if (n == 3)
            {
                a[0] = -Math.Sqrt(0.5);
                a[2] = Math.Sqrt(0.5);
                return a;
            }

            double[] c1 = { 0.0, 0.221157, -0.147981, -2.07119, 4.434685, -2.706056 };
            double[] c2 = { 0.0, 0.042981, -0.293762, -1.752461, 5.682633, -3.582633 };

            // Lower-half normal scores m_i = Phi^-1((i - 0.375) / (n + 0.25)), all negative.
            double[] mm = new double[half];
            double summ2 = 0.0;
            for (int i = 0; i < half; i++)
            {
                mm[i] = Calc.Normal_CDF_Inverse((i + 1 - 0.375) / (n + 0.25));
                summ2 += mm[i] * mm[i];
            }
            summ2 *= 2.0;
            double ssumm2 = Math.Sqrt(summ2);
            double rsn = 1.0 / Math.Sqrt((double)n);

            double[] lower = new double[half];
            double a1 = get_Polynomial(c1, rsn) - mm[0] / ssumm2;
            double fac;
            int first;
            if (n > 5)
            {
                double a2 = -mm[1] / ssumm2 + get_Polynomial(c2, rsn);
                fac = Math.Sqrt((summ2 - 2.0 * mm[0] * mm[0] - 2.0 * mm[1] * mm[1])
                              / (1.0 - 2.0 * a1 * a1 - 2.0 * a2 * a2));
                lower[1] = a2;
                first = 2;
            }
            else
            {
                fac = Math.Sqrt((summ2 - 2.0 * mm[0] * mm[0]) / (1.0 - 2.0 * a1 * a1));
                first = 1;
            }
            lower[0] = a1;
            for (int i = first; i < half; i++)
                lower[i] = -mm[i] / fac;

            for (int i = 0; i < half; i++)
            {
                a[i] = -lower[i];
                a[n - 1 - i] = lower[i];
            }
            return a;
        }

        /// <summary>
        /// Mean m and standard deviation s of Royston's normalizing transformation of W, and the
        /// bound gamma used for 4 to 11 values.
        /// </summary>
        private static void get_Royston_Moments(int n, out double m, out double s, out double gamma)
        {
            double[] c3 = { 0.544, -0.39978, 0.025054, -6.714e-4 };
            double[] c4 = { 1.3822, -0.77857, 0.062767, -0.0020322 };
            double[] c5 = { -1.5861, -0.31082, -0.083751, 0.0038915 };
            double[] c6 = { -0.4803, -0.082676, 0.0030302 };
            double[] g = { -2.273, 0.459 };

            if (n <= 11)
            {
                gamma = get_Polynomial(g, n);
                m = get_Polynomial(c3, n);
                s = Math.Exp(get_Polynomial(c4, n));
            }
            else
            {
                double ln = Math.Log((double)n);
                gamma = Double.NaN;
                m = get_Polynomial(c5, ln);
                s = Math.Exp(get_Polynomial(c6, ln));
            }
        }

        private static double get_Polynomial(double[] c, double x)
        {
            double sum = 0.0;
            for (int i = c.Length - 1; i >= 0; i--)
                sum = sum * x + c[i];
            return sum;
        }

        #endregion

        #region Lilliefors

        /// <summary>
        /// Lilliefors statistic: the largest distance between the empirical distribution of the
        /// data and the normal with the sample mean and standard deviation. NaN for fewer than 2
        /// values, a NaN value or constant data.
        /// </summary>
        public static double calc_Lilliefors_Test(int n, double[] data)
        {
            double[] x = Transform.get_Ordered_Array(n, data);
            if (x == null || n < 2)
                return Double.NaN;

            double mean = GStat.calc_Mean(n, x);
            double sd = GStat.calc_Standard_Deviation(n, mean, x);
            if (Double.IsNaN(sd) || sd <= 0.0)
                return Double.NaN;

            double D = 0.0;
            for (int i = 0; i < n; i++)
            {
                double F = Calc.Normal_CDF((x[i] - mean) / sd);
                D = Math.Max(D, Math.Max((i + 1.0) / n - F, F - (double)i / n));
            }
            return D;
        }

        /// <summary>
        /// Critical value of the Lilliefors statistic at level 1 - ConfCoef, from the Dallal and
        /// Wilkinson (1986) approximation (An analytic approximation to the distribution of
        /// Lilliefors's test statistic for normality, The American Statistician 40, 294-296):
        /// p = exp(-7.01256 D^2 (n + 2.78019) + 2.99587 D sqrt(n + 2.78019) - 0.122119
        /// + 0.974598 / sqrt(n) + 1.67997 / n), with D scaled by (n / 100)^0.49 and n set to 100
        /// above 100. The approximation holds for levels up to 0.10 and n &gt;= 5; NaN otherwise.
        /// </summary>
        public static double calc_Lilliefors_Critical(int n, double ConfCoef)
        {
            if (n < 5)
                return Double.NaN;
            if (Double.IsNaN(ConfCoef) || ConfCoef >= 1.0)
                return Double.NaN;

            double alpha = 1.0 - ConfCoef;
            if (alpha > 0.10 + 1e-12)
                return Double.NaN;

            double nd = Math.Min(n, 100);
            double c = nd + 2.78019;
            double rhs = Math.Log(alpha) - (-0.122119 + 0.974598 / Math.Sqrt(nd) + 1.67997 / nd);
            // Larger root of 7.01256 c D^2 - 2.99587 sqrt(c) D + rhs = 0.
            double qa = 7.01256 * c;
            double qb = 2.99587 * Math.Sqrt(c);
            double Dd = (qb + Math.Sqrt(qb * qb - 4.0 * qa * rhs)) / (2.0 * qa);

            if (n > 100)
                Dd /= Math.Pow(n / 100.0, 0.49);
            return Dd;
        }

        #endregion

        #region Gamma: Anderson-Darling and Kolmogorov-Smirnov

        /// <summary>
        /// Anderson-Darling A^2 of the data against the gamma with the maximum likelihood shape k
        /// hat and scale mean / k hat. NaN when k hat cannot be estimated.
        /// </summary>
        public static double calc_Anderson_Darling_A_Square_Value(int n, double[] data)
        {
            double[] F = get_Fitted_Gamma_CDF(n, data);
            if (F == null)
                return Double.NaN;

            double sum = 0.0;
            for (int i = 0; i < n; i++)
                sum += (2.0 * i + 1.0) * (Math.Log(F[i]) + Math.Log(1.0 - F[n - 1 - i]));
            return -n - sum / n;
        }

        /// <summary>
        /// Kolmogorov-Smirnov D of the data against the fitted gamma, as for Anderson-Darling.
        /// </summary>
        public static double calc_Kolmogorov_Smirnov_D_Value(int n, double[] data)
        {
            double[] F = get_Fitted_Gamma_CDF(n, data);
            if (F == null)
                return Double.NaN;

            double D = 0.0;
            for (int i = 0; i < n; i++)
                D = Math.Max(D, Math.Max((i + 1.0) / n - F[i], F[i] - (double)i / n));
            return D;
        }

        /// <summary>
        /// Critical value of A^2 at level 1 - ConfCoef for a gamma with shape k (k hat of the
        /// data) when shape and scale are estimated.
        /// </summary>
        public static double calc_Anderson_Darling_Critical_Value(int n, double ConfCoef, double k)
        {
            return get_Simulated_Critical_Value(n, ConfCoef, k, true);
        }

        /// <summary>
        /// Critical value of D at level 1 - ConfCoef for a gamma with shape k (k hat of the data)
        /// when shape and scale are estimated.
        /// </summary>
        public static double calc_Kolmogorov_Smirnov_Critical_Value(int n, double ConfCoef, double k)
        {
            return get_Simulated_Critical_Value(n, ConfCoef, k, false);
        }

        // The null distributions of A^2 and D with estimated parameters depend on n and on the
        // shape k and have no closed form; they are simulated with a fixed seed, so a given n,
        // level and k always give the same value. Beyond SIMULATION_MAX_N values A^2 has reached
        // its limiting distribution and sqrt(n) D nearly so; D is then scaled by sqrt(N / n).
        private const int SIMULATION_SEED = 20021;
        private const int SIMULATION_COUNT = 2000;
        private const int SIMULATION_MAX_N = 200;

        private static double get_Simulated_Critical_Value(int n, double ConfCoef, double k, bool andersonDarling)
        {
            if (n < 4)
                return Double.NaN;
            if (Double.IsNaN(ConfCoef) || ConfCoef <= 0.0 || ConfCoef >= 1.0)
                return Double.NaN;
            if (Double.IsNaN(k) || Double.IsInfinity(k) || k < 0.01)
                return Double.NaN;

            int m = Math.Min(n, SIMULATION_MAX_N);
            Random rng = new Random(SIMULATION_SEED);
            double[] stats = new double[SIMULATION_COUNT];
            double[] sample = new double[m];
            int count = 0;

            for (int rep = 0; rep < SIMULATION_COUNT; rep++)
            {
                for (int i = 0; i < m; i++)
                    sample[i] = Gamma.Sample(rng, k, 1.0);
                double stat = andersonDarling ? calc_Anderson_Darling_A_Square_Value(m, sample)
                                              : calc_Kolmogorov_Smirnov_D_Value(m, sample);
                if (!Double.IsNaN(stat))
                    stats[count++] = stat;
            }
            if (count < SIMULATION_COUNT / 2)
                return Double.NaN;

            Array.Sort(stats, 0, count);
            int index = (int)Math.Ceiling(ConfCoef * count) - 1;
            if (index < 0) index = 0;
            double crit = stats[index];

            if (!andersonDarling && n > m)
                crit *= Math.Sqrt((double)m / n);
            return crit;
        }

        /// <summary>
        /// Fitted gamma CDF at the ordered data, or null when k hat cannot be estimated.
        /// </summary>
        private static double[] get_Fitted_Gamma_CDF(int n, double[] data)
        {
            double[] x = Transform.get_Ordered_Array(n, data);
            if (x == null)
                return null;

            double k = GAM.calc_K_Hat(n, x);
            if (Double.IsNaN(k))
                return null;
            double theta = GAM.calc_Theta_Hat(GStat.calc_Mean(n, x), k);

            double[] F = new double[n];
            for (int i = 0; i < n; i++)
                F[i] = GAM.calc_Incomplete_Gamma_P(k, x[i] / theta);
            return F;
        }

        #endregion
    }
}
