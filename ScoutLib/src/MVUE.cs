/*
 * Computes estimators from a sample size, a mean (meanx) and a variance (varx): a mean, standard
 * deviation, standard error of the mean and median. Each is exp(meanx) or exp(2 * meanx) times
 * values from Calc.Psi_Computations_Value. Each method returns NaN when n < 2 or either input is
 * NaN.
 */
using System;

namespace ScoutLib
    {
    public class MVUE
        {
        /// <summary>
        /// Returns exp(meanx) * Psi(varx / 2, n).
        /// </summary>
        public static double calc_MVUE_Mean
               (int n, double meanx, double varx)
            {
            if (n < 2) return double.NaN;
            if (double.IsNaN(meanx)) return double.NaN;
            if (double.IsNaN(varx)) return double.NaN;

            double val1 = 0.0;
            double val2 = 0.0;

            val1 = Calc.Psi_Computations_Value(varx / 2.0, n);
            val2 = Math.Exp(meanx) * val1;

            return val2;
            }

        /// <summary>
        /// Returns sqrt(exp(2 * meanx) * (Psi(2 * varx, n) - Psi((n - 2) * varx / (n - 1), n))). A
        /// negative difference makes Math.Sqrt return NaN.
        /// </summary>
        public static double calc_MVUE_Stdv
               (int n, double meanx, double varx)
            {
            if (n < 2) return double.NaN;
            if (double.IsNaN(meanx)) return double.NaN;
            if (double.IsNaN(varx)) return double.NaN;

            double val1 = 0.0;
            double val2 = 0.0;
            double val3 = 0.0;
            double val4 = 0.0;

            // The n < 2 guard keeps the n - 1 denominator non-zero.
            val1 = Calc.Psi_Computations_Value((n - 2.0) * varx / (n - 1.0), n);
            val2 = Calc.Psi_Computations_Value(2.0 * varx, n);
            val3 = val2 - val1;
            val4 = Math.Exp(2 * meanx) * val3;

            return Math.Sqrt(val4);
            }

        /// <summary>
        /// Returns sqrt(exp(2 * meanx) * (Psi(varx / 2, n)^2 - Psi((n - 2) * varx / (n - 1), n))).
        /// val3 is computed but not used in the result.
        /// </summary>
        public static double calc_MVUE_SE_of_Mean
            (int n, double meanx, double varx)
            {
            if (n < 2) return double.NaN;
            if (double.IsNaN(meanx)) return double.NaN;
            if (double.IsNaN(varx)) return double.NaN;

            double val1 = 0.0;
            double val2 = 0.0;
            double val3 = 0.0;
            double val4 = 0.0;
            double val6 = 0.0;

            val1 = Calc.Psi_Computations_Value(varx / 2.0, n);
            val2 = Calc.Psi_Computations_Value(((n - 2.0) * varx / (n - 1.0)), n);
            val3 = Calc.Psi_Computations_Value(2.0 * varx, n);
            val4 = val1 * val1;
            val6 = Math.Exp(2 * meanx) * (val4 - val2);

            return Math.Sqrt(val6);
            }

        /// <summary>
        /// Returns exp(meanx) * Psi(-varx / (2 * (n - 1)), n). The n &lt; 2 guard keeps the
        /// denominator non-zero.
        /// </summary>
        public static double calc_MVUE_Median
            (int n, double meanx, double varx)
            {
            if (n < 2) return double.NaN;
            if (double.IsNaN(meanx)) return double.NaN;
            if (double.IsNaN(varx)) return double.NaN;

            double denominator = 2.0 * (n - 1.0);
            double value3 = Math.Exp(meanx) * Calc.Psi_Computations_Value(-varx / denominator, n);

            return value3;
            }
        }
    }
