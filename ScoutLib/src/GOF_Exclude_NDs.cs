/*
 * Builds Q-Q plot coordinates for the normal, gamma and lognormal distributions from ranked data,
 * keeping only the points flagged as detects in ordered_detects. Each method computes a
 * theoretical quantile for every rank 0..n-1, so nondetects still occupy rank positions, but it
 * copies an (x, y, label) triple only where the flag equals 1.0. The outputs are new arrays of
 * length nn, the detect count. With fewer than four detects the arrays come back null while nn
 * still holds the count, so callers must test for null. The overloads that take grpVec carry a
 * group label through, parallel to the observation labels.
 */
using System;

namespace ScoutLib
{
    public class GOF_Exclude_NDs
    {
        /// <summary>
        /// Normal Q-Q points: x is the standard normal quantile of each rank's plotting position,
        /// and y is the detected value unchanged.
        /// </summary>
        public static void Normal(int n, Double[] ordered_data, Double[] ordered_detects, String[] obsStr,
                              out Int32 nn, out Double[] xArray, out Double[] yArray, out String[] ObsStr)
        {
            Int32 i, j;
            Double r;

            // The arrays are sized by this count, and j advances once per flag equal to 1.0, so
            // the two must agree for the copy loop to stay in bounds.
            nn = NDStat.get_Detect_Count(n, ordered_detects);

            if (nn < 4)
            {
                xArray = null;
                yArray = null;
                ObsStr = null;
                return;
            }

            xArray = new double[nn];
            yArray = new double[nn];
            ObsStr = new String[nn];

            i = 0;
            j = 0;

            for (; i < n; i++)
            {
                // The position (n - i - 0.375)/(n + 0.25) falls as i rises, so index 0 gets the
                // largest quantile. With n = 10, i = 0 gives 9.625/10.25 ≈ 0.939 and i = 9 gives
                // 0.625/10.25 ≈ 0.061. Computing it before the detect test keeps each detect at
                // its rank among all n values.
                r = Calc.Normal_Quantile((n - (i + 1) + 0.625) / (n + 0.25));
                if (ordered_detects[i] == 1.0)
                {
                    xArray[j] = r;
                    yArray[j] = ordered_data[i];
                    ObsStr[j] = obsStr[i];
                    j++;
                }
            }
        }
        /// <summary>
        /// Same as the first Normal overload, and it also copies grpVec[i] into GrpVec for each
        /// kept point.
        /// </summary>
        public static void Normal(int n, Double[] ordered_data, Double[] ordered_detects, String[] obsStr, String[] grpVec,
                              out Int32 nn, out Double[] xArray, out Double[] yArray, out String[] ObsStr, out String[] GrpVec)
        {
            Int32 i, j;
            Double r;

            nn = NDStat.get_Detect_Count(n, ordered_detects);

            if (nn < 4)
            {
                xArray = null;
                yArray = null;
                ObsStr = null;
                GrpVec = null;
                return;
            }

            xArray = new double[nn];
            yArray = new double[nn];
            ObsStr = new String[nn];
            GrpVec = new String[nn];

            i = 0;
            j = 0;

            for (; i < n; i++)
            {
                r = Calc.Normal_Quantile((n - (i + 1) + 0.625) / (n + 0.25));
                if (ordered_detects[i] == 1.0)
                {
                    xArray[j] = r;
                    yArray[j] = ordered_data[i];
                    ObsStr[j] = obsStr[i];
                    GrpVec[j] = grpVec[i];
                    j++;
                }
            }
        }
        /// <summary>
        /// Gamma Q-Q points: shape and scale are estimated from the detected values alone, and x is
        /// a gamma quantile built from a chi-square quantile.
        /// </summary>
        public static void Gamma(int n, Double[] ordered_data, Double[] ordered_detects, String[] obsStr, 
                             out Int32 nn, out Double[] xArray, out Double[] yArray, out String[] ObsStr)
        {
            Int32 i, j;
            Double sum1 = 0.0, sum2 = 0.0;
            Double[] temp;
            Double B, k_hat, k_tilde, maxLike, th_hat, quantile;

            nn = NDStat.get_Detect_Count(n, ordered_detects);

            if (nn < 4)
            {
                xArray = null;
                yArray = null;
                ObsStr = null;
                return;
            }

            // Only the first nn entries are read, so this array is taken to hold the detects
            // first.
            temp = NDStat.get_Detection_Array(n, ordered_data, ordered_detects);

            for (i = 0; i < nn; i++)
            {
                sum1 += temp[i];
                sum2 += Math.Log(temp[i]);
            }

            xArray = new Double[nn];
            yArray = new Double[nn];
            ObsStr = new String[nn];

            // th_hat is the arithmetic mean of the detects. B is the log of that mean minus the
            // mean of their logs. B is zero when all detects are equal, which leaves no shape to
            // estimate, so nulls are returned.
            th_hat = sum1 / nn;
            B = Math.Log(th_hat) - sum2 / nn;
            if (B == 0.0)
            {
                xArray = null;
                yArray = null;
                ObsStr = null;
                return;
            }

            k_hat = GAM.calc_A_Hat(B);
            // This small-sample shrinkage of the shape uses the earlier check nn ≥ 4, which keeps
            // the factor (nn - 3)/nn positive. With nn = 10 and k_hat = 2, k_tilde = 0.7 × 2 +
            // 2/30 ≈ 1.467.
            k_tilde = ((Double)(nn - 3) / (Double)nn) * k_hat + 2.0 / (3 * nn);
            // maxLike is the scale estimate, the mean divided by the adjusted shape.
            maxLike = th_hat / k_tilde;

            i = 0;
            j = 0;
            for (; i < n; i++)
            {
                // Unlike the normal case, the position (i + 0.5)/n rises with i, so index 0 gets
                // the smallest quantile. For n = 10 the positions run from 0.05 to 0.95. The
                // degrees of freedom are 2·k_tilde.
                quantile = Calc.Ppchi2((i + 0.5) / n, 2.0 * k_tilde);
                if (ordered_detects[i] == 1.0)
                {
                    // A chi-square variate with 2k degrees of freedom times θ/2 is gamma with
                    // shape k and scale θ, so this scaling turns the chi-square quantile into a
                    // gamma quantile.
                    xArray[j] = (maxLike / 2.0) * (quantile);
                    yArray[j] = ordered_data[i];
                    ObsStr[j] = obsStr[i];
                    j++;
                }
            }
        }
        /// <summary>
        /// Same as the first Gamma overload, and it also copies grpVec[i] into GrpVec for each kept
        /// point.
        /// </summary>
        public static void Gamma(int n, Double[] ordered_data, Double[] ordered_detects, String[] obsStr, String[] grpVec,
                             out Int32 nn, out Double[] xArray, out Double[] yArray, out String[] ObsStr, out String[] GrpVec)
        {
            Int32 i, j;
            Double sum1 = 0.0, sum2 = 0.0;
            Double[] temp;
            Double B, k_hat, k_tilde, maxLike, th_hat, quantile;

            nn = NDStat.get_Detect_Count(n, ordered_detects);

            if (nn < 4)
            {
                xArray = null;
                yArray = null;
                ObsStr = null;
                GrpVec = null;
                return;
            }

            temp = NDStat.get_Detection_Array(n, ordered_data, ordered_detects);

            for (i = 0; i < nn; i++)
            {
                sum1 += temp[i];
                sum2 += Math.Log(temp[i]);
            }

            xArray = new Double[nn];
            yArray = new Double[nn];
            ObsStr = new String[nn];
            GrpVec = new String[nn];

            th_hat = sum1 / nn;
            B = Math.Log(th_hat) - sum2 / nn;
            if (B == 0.0)
            {
                xArray = null;
                yArray = null;
                ObsStr = null;
                GrpVec = null;
                return;
            }

            k_hat = GAM.calc_A_Hat(B);
            k_tilde = ((Double)(nn - 3) / (Double)nn) * k_hat + 2.0 / (3 * nn);
            maxLike = th_hat / k_tilde;

            i = 0;
            j = 0;
            for (; i < n; i++)
            {
                quantile = Calc.Ppchi2((i + 0.5) / n, 2.0 * k_tilde);
                if (ordered_detects[i] == 1.0)
                {
                    xArray[j] = (maxLike / 2.0) * (quantile);
                    yArray[j] = ordered_data[i];
                    ObsStr[j] = obsStr[i];
                    GrpVec[j] = grpVec[i];
                    j++;
                }
            }
        }
        /// <summary>
        /// Lognormal Q-Q points: the normal plotting positions of Normal are reused, and y is the
        /// natural log of each detected value.
        /// </summary>
        public static void Lognormal(int n, Double[] ordered_data, Double[] ordered_detects, String[] obsStr,
                                 out Int32 nn, out Double[] xArray, out Double[] yArray, out String[] ObsStr)
        {
            Int32 i, j;
            Double r;

            nn = NDStat.get_Detect_Count(n, ordered_detects);

            if (nn < 4)
            {
                xArray = null;
                yArray = null;
                ObsStr = null;
                return;
            }

            xArray = new double[nn];
            yArray = new double[nn];
            ObsStr = new String[nn];

            i = 0;
            j = 0;

            for (; i < n; i++)
            {
                r = Calc.Normal_Quantile((n - (i + 1) + 0.625) / (n + 0.25));
                if (ordered_detects[i] == 1.0)
                {
                    xArray[j] = r;
                    // A detected value must be positive here for y to be finite.
                    yArray[j] = Math.Log(ordered_data[i]);
                    ObsStr[j] = obsStr[i];
                    j++;
                }
            }
        }
        /// <summary>
        /// Same as the first Lognormal overload, and it also copies grpVec[i] into GrpVec for each
        /// kept point.
        /// </summary>
        public static void Lognormal(int n, Double[] ordered_data, Double[] ordered_detects, String[] obsStr, String[] grpVec,
                                 out Int32 nn, out Double[] xArray, out Double[] yArray, out String[] ObsStr, out String[] GrpVec)
        {
            Int32 i, j;
            Double r;

            nn = NDStat.get_Detect_Count(n, ordered_detects);

            if (nn < 4)
            {
                xArray = null;
                yArray = null;
                ObsStr = null;
                GrpVec = null;
                return;
            }

            xArray = new double[nn];
            yArray = new double[nn];
            ObsStr = new String[nn];
            GrpVec = new String[nn];

            i = 0;
            j = 0;

            for (; i < n; i++)
            {
                r = Calc.Normal_Quantile((n - (i + 1) + 0.625) / (n + 0.25));
                if (ordered_detects[i] == 1.0)
                {
                    xArray[j] = r;
                    yArray[j] = Math.Log(ordered_data[i]);
                    ObsStr[j] = obsStr[i];
                    GrpVec[j] = grpVec[i];
                    j++;
                }
            }
        }
    }
}
