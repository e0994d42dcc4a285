using System;
using MathNet.Numerics;

namespace ScoutLib
{
    /// <summary>
    /// Gamma distribution estimates (shape k, scale theta, nu = 2nk) and the limits built on them.
    /// Source: Singh A., Singh A.K. and Iaci R.J. (2002), Estimation of the Exposure Point
    /// Concentration Term Using a Gamma Distribution, EPA/600/R-02/084; Wilson and Hilferty (1931)
    /// and Hawkins and Wixley (1986) for the cube-root and fourth-root normal approximations.
    /// </summary>
    public class GAM
    {
        /// <summary>
        /// Maximum likelihood shape for the statistic A = ln(mean) - mean(ln x): the root of
        /// ln(k) - psi(k) = A, by Newton steps from Thom's approximation
        /// (1 + sqrt(1 + 4A/3)) / (4A). NaN unless A &gt; 0.
        /// </summary>
        public static double calc_A_Hat(double A)
        {
            if (Double.IsNaN(A) || A <= 0.0)
                return Double.NaN;

            double k = (1.0 + Math.Sqrt(1.0 + 4.0 * A / 3.0)) / (4.0 * A);

            // For very large k, Thom's value is already exact to rounding and ln(k) - psi(k)
            // cannot be formed any better by subtraction.
            if (k > 1.0e6)
                return k;

            for (int iter = 0; iter < 100; iter++)
            {
                double f = Math.Log(k) - Calc.Psi(k) - A;
                double df = 1.0 / k - Calc.Psi_Prime(k);
                double step = f / df;
                double next = k - step;
                // Newton may overshoot below zero for small k; halve toward zero instead.
                if (next <= 0.0)
                    next = k / 2.0;
                if (Math.Abs(next - k) <= 1.0e-12 * k)
                    return next;
                k = next;
            }
            return k;
        }

        /// <summary>
        /// Maximum likelihood estimate k hat of the gamma shape. Needs n &gt;= 2 positive values
        /// that are not all equal; otherwise NaN.
        /// </summary>
        public static double calc_K_Hat(int n, double[] data)
        {
            if (data == null || n < 2)
                return Double.NaN;

            double sum = 0.0, sumlog = 0.0;
            for (int i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i]) || data[i] <= 0.0)
                    return Double.NaN;
                sum += data[i];
                sumlog += Math.Log(data[i]);
            }
            return calc_A_Hat(Math.Log(sum / n) - sumlog / n);
        }

        /// <summary>
        /// Bias-corrected shape k* = (n - 3) k hat / n + 2 / (3n).
        /// </summary>
        public static double calc_K_Star(int n, double k_hat)
        {
            if (n < 1)
                return Double.NaN;
            return ((n - 3.0) / n) * k_hat + 2.0 / (3.0 * n);
        }

        public static double calc_K_Star(int n, double[] data)
        {
            return calc_K_Star(n, calc_K_Hat(n, data));
        }

        /// <summary>
        /// Scale estimate theta hat = mean / k hat.
        /// </summary>
        public static double calc_Theta_Hat(double mean, double k_hat)
        {
            return mean / k_hat;
        }

        /// <summary>
        /// Scale estimate theta* = mean / k*.
        /// </summary>
        public static double calc_Theta_Star(double mean, double k_star)
        {
            return mean / k_star;
        }

        /// <summary>
        /// nu hat = 2 n k hat.
        /// </summary>
        public static double calc_NU_Hat(int n, double k_hat)
        {
            return 2.0 * n * k_hat;
        }

        /// <summary>
        /// nu* = 2 n k*, the degrees of freedom of the gamma UCL chi-square.
        /// </summary>
        public static double calc_NU_Star(int n, double k_star)
        {
            return 2.0 * n * k_star;
        }

        /// <summary>
        /// Chi-square with 2 n k* degrees of freedom, lower tail 1 - ConfCoef: the divisor of the
        /// approximate gamma UCL (printed as "Approximate Chi Square Value (.05)" at 95%).
        /// </summary>
        public static double calc_Approximate_Chi_Square_Value(int n, double ConfCoef, double[] data)
        {
            double nu_star = calc_NU_Star(n, calc_K_Star(n, data));
            return Calc.Chi_Quantile(nu_star, ConfCoef);
        }

        /// <summary>
        /// Chi-square with 2 n k* degrees of freedom at the adjusted level beta(n, ConfCoef): the
        /// divisor of the adjusted gamma UCL.
        /// </summary>
        public static double calc_Adjusted_Chi_Square_Value(int n, double ConfCoef, double[] data)
        {
            double nu_star = calc_NU_Star(n, calc_K_Star(n, data));
            double beta = calc_Crit_Beta(n, ConfCoef);
            if (Double.IsNaN(beta))
                return Double.NaN;
            return Calc.Chi_Quantile(nu_star, 1.0 - beta);
        }

        /// <summary>
        /// Percentile p of the chi-square distribution with df degrees of freedom.
        /// </summary>
        public static double calc_P_Chi_Square(double p, double df)
        {
            return Calc.Ppchi2(p, df);
        }

        /// <summary>
        /// Adjusted significance level for the adjusted gamma UCL; the table is Calc.Crit_Beta.
        /// </summary>
        public static double calc_Crit_Beta(int n, double ConfCoef)
        {
            return Calc.Crit_Beta(n, ConfCoef);
        }

        /// <summary>
        /// Regularized lower incomplete gamma function P(a, x).
        /// </summary>
        public static double calc_Incomplete_Gamma_P(double a, double x)
        {
            if (Double.IsNaN(a) || Double.IsNaN(x) || a <= 0.0 || x < 0.0)
                return Double.NaN;
            return SpecialFunctions.GammaLowerRegularized(a, x);
        }

        public static double calc_Wilson_Hilferty_Approximate_Gamma_Rightsided_UPL(int n, double ConfCoef, double[] data)
        {
            double[] y = get_Root_Array(n, 3.0, data);
            if (y == null)
                return Double.NaN;
            return get_Power(UBS.calc_Normal_UPL(n, ConfCoef, y), 3.0);
        }

        public static double calc_Hawkins_Wixley_Approximate_Gamma_Rightsided_UPL(int n, double ConfCoef, double[] data)
        {
            double[] y = get_Root_Array(n, 4.0, data);
            if (y == null)
                return Double.NaN;
            return get_Power(UBS.calc_Normal_UPL(n, ConfCoef, y), 4.0);
        }

        public static double calc_Wilson_Hilferty_Approximate_Gamma_Rightsided_UTL(int n, double ConfCoef, double Coverage, double[] data)
        {
            double[] y = get_Root_Array(n, 3.0, data);
            if (y == null)
                return Double.NaN;
            return get_Power(UBS.calc_Normal_UTL(n, ConfCoef, Coverage, y), 3.0);
        }

        public static double calc_Hawkins_Wixley_Approximate_Gamma_Rightsided_UTL(int n, double ConfCoef, double Coverage, double[] data)
        {
            double[] y = get_Root_Array(n, 4.0, data);
            if (y == null)
                return Double.NaN;
            return get_Power(UBS.calc_Normal_UTL(n, ConfCoef, Coverage, y), 4.0);
        }

        public static double calc_Wilson_Hilferty_Approximate_Gamma_Rightsided_Next_K_Prediction_Limits(int n, int k, double ConfCoef, double[] data)
        {
            double[] y = get_Root_Array(n, 3.0, data);
            if (y == null)
                return Double.NaN;
            return get_Power(UBS.calc_Normal_UPL_Next_K_Observations(n, k, ConfCoef, y), 3.0);
        }

        public static double calc_Hawkins_Wixley_Approximate_Gamma_Rightsided_Next_K_Prediction_Limits(int n, int k, double ConfCoef, double[] data)
        {
            double[] y = get_Root_Array(n, 4.0, data);
            if (y == null)
                return Double.NaN;
            return get_Power(UBS.calc_Normal_UPL_Next_K_Observations(n, k, ConfCoef, y), 4.0);
        }

        /// <summary>
        /// x^(1/root) for each value (cube root: Wilson-Hilferty, fourth root: Hawkins-Wixley).
        /// Null for a NaN or negative value, since gamma data are not negative.
        /// </summary>
        private static double[] get_Root_Array(int n, double root, double[] data)
        {
            if (data == null || n < 1)
                return null;
            double[] y = new double[n];
            for (int i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i]) || data[i] < 0.0)
                    return null;
                y[i] = Math.Pow(data[i], 1.0 / root);
            }
            return y;
        }

        /// <summary>
        /// Back-transform of a limit on the root scale; a negative limit there means zero.
        /// </summary>
        private static double get_Power(double limit, double power)
        {
            if (Double.IsNaN(limit))
                return Double.NaN;
            return Math.Pow(Math.Max(0.0, limit), power);
        }
    }
}
