/*
 * Fits a straight line y = intercept + slope·x by ordinary least squares and derives its
 * diagnostics: fitted values, residuals, error variance, coefficient standard errors, t and p
 * values, an ANOVA table with an F test, and R². The methods are static and share no state, so the
 * caller chains them, e.g. slope and intercept, then Yhat, then residuals, then MSE, then standard
 * errors, then t values, then p values. Loops run over indexes 0..n−1 and trust n rather than the
 * array lengths. Every two-element vector puts the intercept at index 0 and the slope at index 1.
 */
using System;

namespace ScoutLib
{
    public class OLS
    {

        /// <summary>
        /// Uses the raw-sum form slope = (Σxy − ΣxΣy/n)/(Σx² − (Σx)²/n). For x={1,2,3}, y={2,4,6}:
        /// diff_xy = 28 − 6·12/3 = 4 and diff_xsq = 14 − 36/3 = 2, so slope = 2. If every x is
        /// equal, diff_xsq is 0 and the slope becomes infinite or NaN.
        /// </summary>
        public static void OLS_Slope_Intercept(int n, double[] x, double[] y, out double slope, out double intercept)
        {
            double xbar, ybar;
            double xysum, xsum, ysum, xsqsum;
            double diff_xy, diff_xsq;
            xbar = GStat.calc_Mean(n, x);
            ybar = GStat.calc_Mean(n, y);
            xysum = 0;
            xsum = 0;
            ysum = 0;
            xsqsum = 0;
            for (int i = 0; i < n; ++i)
            {
                xysum += x[i] * y[i];
                xsum += x[i];
                ysum += y[i];
                xsqsum += x[i] * x[i];
            }

            /* Calculate OLS slope and intercept terms */

            diff_xy = xysum - xsum * ysum / n;
            diff_xsq = xsqsum - xsum * xsum / n;
            slope = diff_xy / diff_xsq;
            intercept = ybar - xbar * slope;
        }

        /// <summary>
        /// The parameters come in (y, x) order but are passed on as (x, y), so the fit is still y
        /// on x.
        /// </summary>
        public static double[] get_OLS_Beta_Vector(int n, double[] y, double[] x)
        {
            double slope = 0.0;
            double intercept = 0.0;
            double[] B = new double[2];
            OLS_Slope_Intercept(n, x, y, out slope, out intercept);
            B[0] = intercept;
            B[1] = slope;
            return B;
        }

        public static double[] get_OLS_Y_Hat_Vector(int n, double slope, double intercept, double[] x)
        {
            double[] yhat = new double[n];
            for (int i = 0; i < n; ++i)
            {
                yhat[i] = intercept + slope * x[i];
            }
            return yhat;
        }

        public static double[] get_OLS_Residuals_Vector(int n, double[] y, double[] yhat)
        {
            double[] resid = new double[n];
            for (int i = 0; i < n; ++i)
            {
                resid[i] = y[i] - yhat[i];
            }
            return resid;
        }
        public static double calc_OLS_MSE(int n, double[] y, double[] yhat)
        {
            double sum = 0.0;
            for (int i = 0; i < n; ++i)
            {
                sum += Math.Pow(y[i] - yhat[i], 2.0);
            }
            // Dividing by n − 2 accounts for the two fitted parameters, so n = 2 divides by zero
            // and gives infinity or NaN.
            return sum / (n - 2.0);
        }
        /// <summary>
        /// Both entries scale with 1/Σ(x − xbar)², so x values that are all equal give infinite or
        /// NaN errors. The intercept's error also grows with xbar² because it extrapolates to x =
        /// 0.
        /// </summary>
        public static double[] get_OLS_Stdv_Beta_Vector(int n, double OLS_MSE, double[] x)
        {
            double xbar = GStat.calc_Mean(n, x);
            double diff = 0.0;
            double[] stdv_beta = new double[2];
            for (int i = 0; i < n; ++i)
            {
                diff += Math.Pow(x[i] - xbar, 2.0);
            }
            stdv_beta[0] = Math.Sqrt((OLS_MSE * ((xbar * xbar) / diff + (1.0 / n))));
            stdv_beta[1] = Math.Sqrt(OLS_MSE / diff);
            return stdv_beta;
        }
        /// <summary>
        /// Returns the square root of SSE/(n − 2), so the result is on the residuals' own scale.
        /// This is the divisor that get_OLS_Standardized_Residual_Vector expects.
        /// </summary>
        public static double calc_OLS_Sigma2(int n, double[] Resid)
        {
            int i;
            double sum;
            sum = 0.0;
            for (i = 0; i < n; ++i)
            {
                sum += Math.Pow(Resid[i], 2.0);
            }
            return Math.Sqrt(sum / (n - 2));
        }
        public static double[] get_OLS_Standardized_Residual_Vector(int n, double Sigma2, double[] Resid)
        {
            double[] Stand = new double[n];
            for (int i = 0; i < n; ++i)
            {
                Stand[i] = Resid[i] / Sigma2;
            }
            return Stand;
        }

        /// <summary>
        /// Table layout: 0 n, 1 Ybar, 2 SST, 3 SSE, 4 SSR, 5 MSR, 6 MSE, 7 F, 8 p value. SSR is
        /// taken as SST − SSE and is not summed directly.
        /// </summary>
        public static double[] get_OLS_ANOVA_Table(int n, double[] Y, double[] Yhat)
        {
            int i;
            double sum, Ybar, SST, SSE, SSR, MSR, MSE, F, Prob;
            double[] Table = new double[9];

            sum = 0.0;
            for (i = 0; i < n; ++i)
            {
                sum += Y[i];
            }
            Ybar = sum / n;
            sum = 0.0;
            for (i = 0; i < n; ++i)
            {
                sum += Math.Pow(Y[i] - Ybar, 2.0);
            }
            SST = sum;
            sum = 0.0;
            for (i = 0; i < n; ++i)
            {
                sum += Math.Pow(Y[i] - Yhat[i], 2.0);
            }
            SSE = sum;
            SSR = SST - SSE;
            // The regression has one degree of freedom because there is a single predictor.
            MSR = SSR / 1.0;

            /* Calculate F test statistic */

            MSE = SSE / (n - 2.0);
            // A near-perfect fit would make F explode, so F and its p value are reported as NaN
            // instead.
            if (MSE < 1.0E-10)
            {
                F = Prob = double.NaN;
            }
            else
            {
                F = MSR / MSE;
                Prob = calc_F_Distribution_P_Value(F, 1.0, n - 2.0);
            }

            /* Fill Table */

            Table[0] = n;
            Table[1] = Ybar;
            Table[2] = SST;
            Table[3] = SSE;
            Table[4] = SSR;
            Table[5] = MSR;
            Table[6] = MSE;
            Table[7] = F;
            Table[8] = Prob;
            return Table;
        }

        private static double calc_F_Distribution_P_Value(double area, double num_df, double den_df)
        {
            if (double.IsNaN(area))
            {
                return double.NaN;
            }
            if (double.IsNaN(num_df))
            {
                return double.NaN;
            }
            if (double.IsNaN(den_df))
            {
                return double.NaN;
            }
            // A non-positive F has upper-tail probability 1.
            if (area <= 0.0)
            {
                return 1.0;
            }
            if (num_df <= 0.0)
            {
                return double.NaN;
            }
            if (den_df <= 0.0)
            {
                return double.NaN;
            }
            double Z_hat;
            double x, a, b;
            // Maps F onto [0, 1) as d1·F/(d2 + d1·F), with a = d1/2 and b = d2/2. For example, F =
            // 4, d1 = 1, d2 = 8 gives x = 4/12 = 0.333.
            x = num_df * area;
            x /= (den_df + x);
            a = num_df / 2.0;
            b = den_df / 2.0;
            double ln_beta;
            // Log of the beta function of a and b, built from Gamma_Log values.
            ln_beta = Calc.Gamma_Log(a) + Calc.Gamma_Log(b) - Calc.Gamma_Log(a + b);
            double dis;
            dis = Calc.beta_inc(x, a, b, ln_beta);

            // The result is the complement of what Calc.beta_inc returns. It is floored at 0 so
            // that rounding cannot yield a negative probability.
            Z_hat = 1.0 - dis;
            if (Z_hat <= 0.0)
            {
                return 0.0;
            }
            return Z_hat;
        }

        public static double calc_OLS_R_Square(double sse, double sst)
        {
            double rsq = 1.0 - sse / sst;
            return rsq;
        }

        /// <summary>
        /// Adjusts by (n − 1)/(n − 2). For n = 10, sse = 20, sst = 100: plain R² is 0.8, and
        /// adjusted R² is 1 − 1.125·0.2 = 0.775.
        /// </summary>
        public static double calc_OLS_Adjusted_R_Square(int n, double sse, double sst)
        {
            double dummy = (n - 1.0) / (n - 2.0);
            double arsq = 1.0 - dummy * sse / sst;
            return arsq;
        }

        public static double[] get_OLS_T_Value_For_Regression_Parameters_Vector(double[] Bvec, double[]
            StdvBeta)
        {
            if (Bvec == null || StdvBeta == null)
            {
                return null;
            }
            double[] TVec = new double[2];
            for (int i = 0; i < 2; ++i)
            {
                // The division happens before the guard, so a zero standard error briefly produces
                // infinity or NaN. The next check then overwrites it with NaN.
                TVec[i] = Bvec[i] / StdvBeta[i];
                if (StdvBeta[i] < 1.0E-10)
                {
                    TVec[i] = double.NaN;
                }

            }
            return TVec;
        }
        public static double[] get_OLS_P_Vector_For_T_Value_Vector(int n, double[] T_Vec)
        {
            if (T_Vec == null)
            {
                return null;
            }
            double[] PVec = new double[2];
            for (int i = 0; i < 2; ++i)
            {
                if (double.IsNaN(T_Vec[i]))
                {
                    PVec[i] = double.NaN;
                }
                else
                {
                    // The helper's result is doubled to give a two-sided p value, so NaN t values
                    // pass through as NaN.
                    PVec[i] = 2.0 * calc_OLS_T_CDF_for_Regression(n, T_Vec[i]);
                }
            }
            return PVec;
        }

        private static double calc_OLS_T_CDF_for_Regression(int n, double Value)
        {
            double df;
            double x, a, b, ln_beta;
            // Uses n − 2 degrees of freedom, matching calc_OLS_MSE. With n ≤ 2 the result is NaN.
            df = n - 2.0;
            // Taking the absolute value makes the result the same for ±t.
            Value = Math.Abs(Value);
            if (double.IsNaN(Value))
            {
                return double.NaN;
            }
            if (double.IsNaN(df))
            {
                return double.NaN;
            }
            if (df <= 0.0)
            {
                return double.NaN;
            }

            // With x = df/(df + t²), a = df/2, b = 0.5, and a halved return, this result is half
            // of what Calc.Incm_Beta returns. The caller then doubles it back.
            x = df / (df + Value * Value);
            a = df / 2.0;
            b = 0.5;
            ln_beta = Calc.Gamma_Log(a) + Calc.Gamma_Log(b) - Calc.Gamma_Log(a + b);

            return Calc.Incm_Beta(x, a, b, ln_beta) / 2.0;
        }

        public static double[,] get_OLS_Regression_Matrix(int n, double[] Y, double[] Yhat, double[]
            Resid, double[] Stand)
        {
            int i;
            double[,] RegM = new double[n, 5];
            /* Columns are Obs#, Y, Yhat, Resid, Stand */
            for (i = 0; i < n; ++i)
            {
                // Observation numbers start at 1, not 0.
                RegM[i, 0] = i + 1;
                RegM[i, 1] = Y[i];
                RegM[i, 2] = Yhat[i];
                RegM[i, 3] = Resid[i];
                RegM[i, 4] = Stand[i];
            }
            return RegM;
        }
        /// <summary>
        /// The layout matches get_OLS_Regression_Matrix but drops the standardized-residual column.
        /// </summary>
        public static double[,] get_Reduced_OLS_Regression_Matrix(int n, double[] Y, double[] Yhat, double[]
            Resid)
        {
            int i;
            double[,] RegM = new double[n, 4];
            /* Columns are Obs#, Y, Yhat, Resid */
            for (i = 0; i < n; ++i)
            {
                RegM[i, 0] = i + 1;
                RegM[i, 1] = Y[i];
                RegM[i, 2] = Yhat[i];
                RegM[i, 3] = Resid[i];
            }
            return RegM;
        }
        public static double calc_W_Value(int n, double ConfCoef)
        {
            double W;
            // Passes n − 2 degrees of freedom and the confidence coefficient through unchanged to
            // Calc.T_Cutoff_Regression.
            W = Calc.T_Cutoff_Regression(n - 2, ConfCoef);
            return W;
        }

    }
}
