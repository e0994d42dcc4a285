/*
 * Predicates that decide whether the statistical procedures elsewhere in ScoutLib can run on a
 * dataset and which distribution it fits. Most methods take a count n with one or two parallel
 * arrays and read only the first n entries, so n must not exceed either array's length.
 * Non-detects are marked by detects[i] == 0; any other flag counts as a detect. The distribution
 * checks use Shapiro-Wilk for n up to 50 and Lilliefors above that. The gamma checks need both
 * Anderson-Darling and Kolmogorov-Smirnov statistics, and unusable input or a NaN from a helper
 * gives false rather than an exception.
 */
using System;

namespace ScoutLib
{
    public class Test
    {
        /// <summary>
        /// True only when n is at least 1, the array is non-null and each of the first n values is
        /// a number strictly above zero. For example {1, 0.5} passes, while {1, 0} fails because
        /// log(0) is undefined. Entries past n are never read.
        /// </summary>
        public static bool is_Log_Transformable(int n, double[] data)
        {
            if (n < 1)
                return false;

            if (data == null)
                return false;

            for (int i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i]))
                    return false;

                if (data[i] <= 0)
                    return false;
            }

            return true;
        }
        /// <summary>
        /// Exact negation of is_Log_Transformable for every input, so n &lt; 1 and a null array
        /// both give true here.
        /// </summary>
        public static bool is_Not_Log_Transformable(int n, double[] data)
        {
            if (n < 1)
                return true;

            if (data == null)
                return true;

            for (int i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i]))
                    return true;

                if (data[i] <= 0)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// True when the smallest detected value is at or above the largest non-detect, so that no
        /// detect falls inside the non-detect range. For example, detects {5, 7} with non-detects
        /// {3, 4} give 5 &gt;= 4 and return true, while a detect of 2 returns false. A tie counts
        /// as left-censored. A null detect-only array or a NaN maximum from NDStat gives false.
        /// </summary>
        public static bool is_Left_Censored_Dataset(int n, double[] data, double[] detects)
        {
            int k;
            double max_ND, min_UD;

            double[] detectOnlyData = Transform.get_Observed_Data_Array(n, data, detects);
            if (detectOnlyData == null)
                return false;

            max_ND = NDStat.calc_Maximum_Nondetect(n, data, detects);
            if (Double.IsNaN(max_ND))
                return false;

            // k is the number of detects, taken from the filtered array's length rather than from
            // n.
            k = detectOnlyData.GetLength(0);
            min_UD = GStat.calc_Minimum(k, detectOnlyData);
            if (min_UD < max_ND)
                return false;

            return true;
        }

        /// <summary>
        /// Flags the MLE mean as unreliable when there are fewer than 3 values above the highest
        /// non-detect, when the rest, treated as non-detects, are more than 40% of n, or when the
        /// MLE mean is negative, NaN or more than twice the mean of that group.
        /// </summary>
        public static bool is_Suspect_MLE_Estimate(int n, double[] data, double[] detects)
        {
            // r is the number of values above the highest non-detect. It is checked before
            // anything else, so fewer than 3 flags the estimate without computing the MLE.
            int r = NDStat.get_Rightmost_Uncensored_Count(n, data, detects);
            if (r < 3)
                return true;

            double mle_mean, uncmean;

            double[] rightData = NDStat.get_Rightmost_Uncensored_Array(n, data, detects);
            if (rightData == null)
                return true;

            // The casts avoid integer division, which would give 0 for any r above 0. For example,
            // n = 10 and r = 5 give 0.5 > 0.40, which flags the estimate. n = 10 and r = 6 give
            // exactly 0.4, which does not.
            if (((double)(n - r) / (double)n) > 0.40)
                return true;

            uncmean = GStat.calc_Mean(r, rightData);
            if (Double.IsNaN(uncmean))
                return true;

            // The MLE mean is computed last because it is the most expensive step, and it is only
            // reached when every cheaper rule has passed.
            mle_mean = MLE.calc_MLE_Mean(n, data, detects);
            if (Double.IsNaN(mle_mean) || mle_mean < 0)
                return true;

            // The test is strict. With an upper-group mean of 10, an MLE mean of 21 is suspect and
            // 20 is not.
            if (mle_mean > (2 * uncmean))
                return true;

            return false;
        }
        /// <summary>
        /// Uses an MLE mean the caller has already computed. It drops the r &lt; 3 rule and the 40%
        /// share rule. r is the length of the returned array, and the estimate is flagged only for
        /// a NaN or negative mean, a missing or empty upper group, a NaN group mean, or a mean
        /// above twice the group mean.
        /// </summary>
        public static bool is_Suspect_MLE_Estimate(double mle_mean, int n, double[] data, double[] detects)
        {
            if (Double.IsNaN(mle_mean) || mle_mean < 0)
                return true;

            int r;
            double uncmean;

            double[] rightData = NDStat.get_Rightmost_Uncensored_Array(n, data, detects);
            if (rightData == null)
                return true;

            r = rightData.GetLength(0);
            if (r <= 0)
                return true;

            uncmean = GStat.calc_Mean(r, rightData);
            if (Double.IsNaN(uncmean))
                return true;

            if (mle_mean > ((2) * uncmean))
                return true;

            return false;
        }
        /// <summary>
        /// Applies only the share rule from is_Suspect_MLE_Estimate: flagged when the values above
        /// the highest non-detect are missing or empty, or the rest are more than 40% of n.
        /// </summary>
        public static bool is_Suspect_MLE_Non_Detect_Percentage(int n, double[] data, double[] detects)
        {
            int r;

            double[] rightData = NDStat.get_Rightmost_Uncensored_Array(n, data, detects);
            if (rightData == null)
                return true;

            r = rightData.GetLength(0);
            if (r <= 0)
                return true;

            // n is the total count, so n - r is everything at or below the highest non-detect. For
            // example, n = 20 with r = 12 gives 0.40 and is not flagged, while r = 11 gives 0.45
            // and is flagged.
            if (((double)(n - r) / (double)n) > 0.40)
                return true;

            return false;
        }
        /// <summary>
        /// Log-scale counterpart. The MLE mean and the data are both log values, so a negative mean
        /// is allowed. The estimate is flagged when it exceeds the plain mean of the log values
        /// above the highest non-detect, with no factor of two. The count r comes from
        /// PStat.calc_Number_Observations on that array.
        /// </summary>
        public static bool is_Suspect_Log_MLE_Estimate(int n, double[] log_data, double[] detects, double mle_meanx)
        {
            if (Double.IsNaN(mle_meanx))
                return true;

            int r;
            double uncmeanx;

            double[] rightData = NDStat.get_Rightmost_Uncensored_Array(n, log_data, detects);
            if (rightData == null)
                return true;

            r = PStat.calc_Number_Observations(rightData);
            if (r <= 0)
                return true;

            uncmeanx = GStat.calc_Mean(r, rightData);
            if (Double.IsNaN(uncmeanx))
                return true;

            if (mle_meanx > uncmeanx)
                return true;

            return false;
        }

        /// <summary>
        /// True when the first n values are not all equal. The loop advances k while values match
        /// data[0], so stopping before n means a different value was found. For example, {3, 3, 4}
        /// stops at k = 2 and returns true, while {3, 3, 3} reaches k = 3 and returns false. n &lt;
        /// 1 gives false. Because NaN never equals itself, a NaN first value makes the result true.
        /// </summary>
        public static bool is_Difference(int n, double[] data)
        {
            if (n < 1)
                return false;

            int k = 1;
            double first = data[0];
            for (; k < n && data[k] == first; k++) ;
            if (k < n || first != data[n - 1])
                return true;
            else
                return false;
        }

        #region Normal

        /// <summary>
        /// Shapiro-Wilk accepts normality only when the statistic is strictly above the critical
        /// value, so a tie rejects. A NaN in either argument rejects.
        /// </summary>
        public static bool is_Normal_Distribution_Shapiro_Wilk(double test, double crit)
        {
            if (Double.IsNaN(test))
                return false;

            if (Double.IsNaN(crit))
                return false;

            return (test > crit);
        }
        /// <summary>
        /// Lilliefors works the other way round from Shapiro-Wilk: normality is accepted only when
        /// the statistic is strictly below the critical value.
        /// </summary>
        public static bool is_Normal_Distribution_Lilliefors(double test, double crit)
        {
            if (Double.IsNaN(test))
                return false;

            if (Double.IsNaN(crit))
                return false;

            return (test < crit);
        }
        /// <summary>
        /// Picks the test by sample size: n &lt;= 50 uses Shapiro-Wilk and n = 51 or more uses
        /// Lilliefors. The same threshold chooses the comparison direction further down, so both
        /// places must change together. Unlike the lognormal version, there is no null check on
        /// data here.
        /// </summary>
        public static bool is_Normal_Distribution(int n, double ConfCoef, double[] data)
        {
            double test = 0, crit = 0;

            if (n <= 50)
            {
                test = GOF.calc_Shapiro_Wilk_Test(n, data);
                crit = GOF.calc_Shapiro_Wilk_Critical(n, ConfCoef);
            }
            else
            {
                test = GOF.calc_Lilliefors_Test(n, data);
                crit = GOF.calc_Lilliefors_Critical(n, ConfCoef);
            }
            if (Double.IsNaN(test))
                return false;
            if (Double.IsNaN(crit))
                return false;

            if (n <= 50)
                return test > crit;
            else
                return test < crit;
        }
        /// <summary>
        /// Same test at a fixed confidence coefficient of 0.95.
        /// </summary>
        public static bool is_Normal_Distribution(int n, double[] data)
        {
            bool normal = is_Normal_Distribution(n, 0.95, data);

            return normal;
        }

        #endregion

        #region Lognormal

        /// <summary>
        /// Same decision rule as the normal Shapiro-Wilk check, applied to statistics computed from
        /// log data.
        /// </summary>
        public static bool is_Lognormal_Distribution_Shapiro_Wilk(double test, double crit)
        {
            if (Double.IsNaN(test))
                return false;

            if (Double.IsNaN(crit))
                return false;

            return (test > crit);
        }
        /// <summary>
        /// Same rule as the normal Lilliefors check: accept only when the statistic is below the
        /// critical value.
        /// </summary>
        public static bool is_Lognormal_Distribution_Lilliefors(double test, double crit)
        {
            if (Double.IsNaN(test))
                return false;

            if (Double.IsNaN(crit))
                return false;

            return (test < crit);
        }
        /// <summary>
        /// Expects data that has already been log-transformed. It does not take logs itself, and a
        /// null array returns false before any statistic is computed.
        /// </summary>
        public static bool is_Lognormal_Distribution(int n, double ConfCoef, double[] log_data)
        {
            double test = 0, crit = 0;

            if (log_data == null)
                return false;

            if (n <= 50)
            {
                test = GOF.calc_Shapiro_Wilk_Test(n, log_data);
                crit = GOF.calc_Shapiro_Wilk_Critical(n, ConfCoef);
            }
            else
            {
                test = GOF.calc_Lilliefors_Test(n, log_data);
                crit = GOF.calc_Lilliefors_Critical(n, ConfCoef);
            }

            if (Double.IsNaN(test) || Double.IsNaN(crit))
                return false;

            if (n <= 50)
                return test > crit;
            else
                return test < crit;
        }
        /// <summary>
        /// Fixed 0.95 confidence. The null check repeats the one in the overload it calls.
        /// </summary>
        public static bool is_Lognormal_Distribution(int n, double[] log_data)
        {
            if (log_data == null)
                return false;

            bool lognormal = is_Lognormal_Distribution(n, 0.95, log_data);

            return lognormal;
        }

        #endregion

        #region Gamma

        /// <summary>
        /// Gamma fit at the caller's confidence coefficient with a supplied shape estimate. The
        /// statistics are computed only when can_Calc_Gamma_Test passes, and the critical values
        /// only when can_Calc_Gamma_Critical passes. A gamma fit needs both Anderson-Darling and
        /// Kolmogorov-Smirnov to be strictly below their critical values.
        /// </summary>
        public static bool is_Gamma_Distribution(int n, double K_hat, double ConfCoef, double[] data)
        {
            double ad_test = 0, ad_crit = 0, ks_test = 0, ks_crit = 0;
            bool null_data = false;

            if (can_Calc_Gamma_Test(n, data))
            {
                ad_test = GOF.calc_Anderson_Darling_A_Square_Value(n, data);
                ks_test = GOF.calc_Kolmogorov_Smirnov_D_Value(n, data);
            }
            else
            {
                null_data = true;
            }

            if (can_Calc_Gamma_Critical(n, ConfCoef, K_hat))
            {
                ad_crit = GOF.calc_Anderson_Darling_Critical_Value(n, ConfCoef, K_hat);
                ks_crit = GOF.calc_Kolmogorov_Smirnov_Critical_Value(n, ConfCoef, K_hat);
            }
            else
            {
                null_data = true;
            }

            // The flag is needed because skipped statistics stay at 0. Without it, 0 < crit would
            // report a fit for data that was never tested.
            if (null_data || Double.IsNaN(ad_test) || Double.IsNaN(ad_crit) || Double.IsNaN(ks_test) || Double.IsNaN(ks_crit))
                return false;

            return (ad_test < ad_crit) && (ks_test < ks_crit);
        }
        /// <summary>
        /// Same accept rule, applied to statistics and critical values the caller has already
        /// computed.
        /// </summary>
        public static bool is_Gamma_Distribution(double ad_test, double ad_crit, double ks_test, double ks_crit)
        {
            if (Double.IsNaN(ad_test))
                return false;

            if (Double.IsNaN(ad_crit))
                return false;

            if (Double.IsNaN(ks_test))
                return false;

            if (Double.IsNaN(ks_crit))
                return false;

            return (ad_test < ad_crit) && (ks_test < ks_crit);
        }
        /// <summary>
        /// Uses the caller's K_Hat at 0.95 confidence. Input checks are left to the overload it
        /// calls.
        /// </summary>
        public static bool is_Gamma_Distribution(int n, double K_Hat, double[] data)
        {
            bool gamma = false;

            gamma = is_Gamma_Distribution(n, K_Hat, 0.95, data);

            return gamma;
        }
        /// <summary>
        /// K_Hat is estimated only after can_Calc_Gamma_Test passes. That way GAM.calc_K_Hat only
        /// sees positive data whose log of the mean differs from its mean of logs.
        /// </summary>
        public static bool is_Gamma_Distribution(int n, double[] data)
        {
            bool gamma = false;
            double K_Hat = 0;

            if (!can_Calc_Gamma_Test(n, data))
                return false;

            K_Hat = GAM.calc_K_Hat(n, data);

            gamma = is_Gamma_Distribution(n, K_Hat, 0.95, data);

            return gamma;
        }

        #endregion

        #region Approximate Gamma

        /// <summary>
        /// Approximate gamma means exactly one of the two tests accepts. Anderson-Darling passing
        /// with Kolmogorov-Smirnov failing gives true, and the reverse does too. Both passing gives
        /// false, because that is the full gamma case, and both failing gives false. So this method
        /// and is_Gamma_Distribution never both return true for the same inputs.
        /// </summary>
        public static bool is_Approximate_Gamma_Distribution(int n, double K_hat, double ConfCoef, double[] data)
        {
            double ad_test = 0, ad_crit = 0, ks_test = 0, ks_crit = 0;
            bool null_flag = false;

            if (can_Calc_Gamma_Test(n, data))
            {
                ad_test = GOF.calc_Anderson_Darling_A_Square_Value(n, data);
                ks_test = GOF.calc_Kolmogorov_Smirnov_D_Value(n, data);
            }
            else
            {
                null_flag = true;
            }

            if (can_Calc_Gamma_Critical(n, ConfCoef, K_hat))
            {
                ad_crit = GOF.calc_Anderson_Darling_Critical_Value(n, ConfCoef, K_hat);
                ks_crit = GOF.calc_Kolmogorov_Smirnov_Critical_Value(n, ConfCoef, K_hat);
            }
            else
            {
                null_flag = true;
            }

            if (null_flag || Double.IsNaN(ad_test) || Double.IsNaN(ad_crit) || Double.IsNaN(ks_test) || Double.IsNaN(ks_crit))
                return false;

            return ((ad_test < ad_crit && ks_test >= ks_crit) || (ad_test >= ad_crit && ks_test < ks_crit));
        }
        /// <summary>
        /// Same exactly-one-test rule, applied to precomputed values. A NaN in any argument returns
        /// false.
        /// </summary>
        public static bool is_Approximate_Gamma_Distribution(double ad_test, double ad_crit, double ks_test, double ks_crit)
        {
            if (Double.IsNaN(ad_test))
                return false;

            if (Double.IsNaN(ad_crit))
                return false;

            if (Double.IsNaN(ks_test))
                return false;

            if (Double.IsNaN(ks_crit))
                return false;

            return ((ad_test < ad_crit && ks_test >= ks_crit) || (ad_test >= ad_crit && ks_test < ks_crit));
        }
        /// <summary>
        /// Fixed 0.95 confidence with the caller's K_Hat.
        /// </summary>
        public static bool is_Approximate_Gamma_Distribution(int n, double K_Hat, double[] data)
        {
            bool approx_Gamma = false;

            approx_Gamma = is_Approximate_Gamma_Distribution(n, K_Hat, 0.95, data);
            return approx_Gamma;
        }
        /// <summary>
        /// Estimates K_Hat from the data only after can_Calc_Gamma_Test passes, as the gamma
        /// overload does.
        /// </summary>
        public static bool is_Approximate_Gamma_Distribution(int n, double[] data)
        {
            bool approx_Gamma = false;
            double K_Hat = 0;

            if (!can_Calc_Gamma_Test(n, data))
                return false;

            K_Hat = GAM.calc_K_Hat(n, data);

            approx_Gamma = is_Approximate_Gamma_Distribution(n, K_Hat, 0.95, data);
            return approx_Gamma;
        }

        #endregion

        /// <summary>
        /// True when none of the normal, gamma, approximate gamma or lognormal checks accepts the
        /// data. Data that cannot be log-transformed skips the three log-based checks, which stay
        /// false, so normality alone decides.
        /// </summary>
        public static bool is_Nonparametric_Distribution(int n, double ConfCoef, double[] data)
        {
            bool isNormal = false, isKsGamma = false, isAdGamma = false, isLognormal = false;

            if (is_Log_Transformable(n, data))
            {
                // K_Hat is estimated from the data, and the gamma fit is evaluated with the
                // caller's confidence coefficient.
                double K_Hat = can_Calc_Gamma_Test(n, data) ? GAM.calc_K_Hat(n, data) : Double.NaN;
                // When K_Hat is NaN, can_Calc_Gamma_Critical rejects it, so both gamma checks
                // return false instead of reading a critical value.
                isKsGamma = is_Gamma_Distribution(n, K_Hat, ConfCoef, data);
                isAdGamma = is_Approximate_Gamma_Distribution(n, K_Hat, ConfCoef, data);

                // The log array is passed on directly. is_Lognormal_Distribution returns false for
                // null, so a failed transform counts as not lognormal.
                double[] log_data = Transform.get_Log_Transformed_Array(n, data);
                isLognormal = is_Lognormal_Distribution(n, ConfCoef, log_data);
            }
            isNormal = is_Normal_Distribution(n, ConfCoef, data);

            return !isNormal && !isKsGamma && !isAdGamma && !isLognormal;
        }

        #region Calc

        /// <summary>
        /// Needs n of at least 5 and a ConfCoef exactly equal to 0.90, 0.95, 0.975 or 0.99. The
        /// comparisons are exact floating-point equality, so a coefficient produced by arithmetic
        /// that differs in the last bit is rejected.
        /// </summary>
        public static bool can_Calc_Crit_Beta(int n, double ConfCoef)
        {
            if (n < 5)
                return false;

            if (Double.IsNaN(ConfCoef))
                return false;

            if (ConfCoef == 0.900)
                return true;
            if (ConfCoef == 0.950)
                return true;
            if (ConfCoef == 0.975)
                return true;
            if (ConfCoef == 0.990)
                return true;

            return false;
        }
        /// <summary>
        /// Needs a non-null array, n of at least 2, and all values positive and not NaN. It also
        /// needs log(mean) minus mean(log) to be nonzero. That gap is zero when all values are
        /// equal: for example, {2, 2} gives log 2 - log 2 = 0 and returns false.
        /// </summary>
        public static bool can_Calc_K_Hat(int n, double[] data)
        {
            int i;
            double arithAvg, arithLogAvg, logArithAvg = 0;
            double sum = 0, sumlog = 0, term = 0;
            double[] dc = new double[n];

            if (data == null)
                return false;

            if (n < 2)
                return false;

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i]))
                    return false;

                if (data[i] <= 0.0)
                    return false;

                dc[i] = data[i];

                sum += data[i];
                sumlog += System.Math.Log(data[i]);
            }

            Sort.bobsort(dc, 0, (n - 1));
            arithAvg = sum / n;
            arithLogAvg = System.Math.Log(arithAvg);
            logArithAvg = sumlog / n;
            term = arithLogAvg - logArithAvg;

            if (term == 0.0)
                return false;

            return true;
        }
        /// <summary>
        /// Log-transformable data with at least 4 values and a nonzero gap between log(mean) and
        /// mean(log). For example, {1, 2, 3, 4} gives ln 2.5 - ln 24 / 4, about 0.916 - 0.795 =
        /// 0.12, which passes, while {1, 1, 1, 1} gives 0 and fails.
        /// </summary>
        public static bool can_Calc_Gamma_Test(int n, double[] data)
        {
            int i;
            bool isLogTrans = true;
            double sum = 0, sumlog = 0;

            isLogTrans = is_Log_Transformable(n, data);
            if (!isLogTrans)
                return false;

            if (n < 4)
                return false;

            for (i = 0; i < n; i++)
            {
                sum += data[i];
                sumlog += System.Math.Log(data[i]);
            }

            double Mean = sum / n;
            double term = System.Math.Log(Mean) - (sumlog / n);
            if (term == 0)
                return false;

            return true;
        }
        /// <summary>
        /// ConfCoef must be one of the confidence coefficients 0.9, 0.95 and 0.99. K_hat below
        /// 0.01 and n below 4 are outside the supported range.
        /// </summary>
        public static bool can_Calc_Gamma_Critical(int n, double ConfCoef, double khat)
        {
            // The NaN check on khat must come before khat < 0.01. A comparison with NaN is false,
            // so NaN would otherwise pass the range check and reach the ConfCoef tests.
            if (n < 4)
            {
                return false;
            }
            else if (Double.IsNaN(khat))
            {
                return false;
            }
            else if (khat < 0.01)
            {
                return false;
            }
            else if (Double.IsNaN(ConfCoef))
            {
                return false;
            }
            else if (ConfCoef == 0.9)
            {
                return true;
            }
            else if (ConfCoef == 0.95)
            {
                return true;
            }
            else if (ConfCoef == 0.99)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// H-statistic UCL needs n between 3 and 1001, log-transformable data, a log-scale standard
        /// deviation between 0.1 and 10 with both ends accepted, and ConfCoef exactly 0.90 or 0.95.
        /// For example, a log standard deviation of 0.05 fails even when everything else passes.
        /// </summary>
        public static bool can_Calc_H_UCL(int n, double ConfCoef, double[] raw_data)
        {
            double stdx;

            if (n < 3)
            {
                return false;
            }
            else if (n > 1001)
            {
                return false;
            }

            if (!is_Log_Transformable(n, raw_data))
            {
                return false;
            }

            double[] log_data = Transform.get_Log_Transformed_Array(n, raw_data);
            // The standard deviation is taken on the log values, and a NaN result rejects.
            stdx = GStat.calc_Standard_Deviation(n, log_data);
            if (Double.IsNaN(stdx))
            {
                return false;
            }
            else if (stdx < 0.100)
            {
                return false;
            }
            else if (stdx > 10.000)
            {
                return false;
            }

            if (Double.IsNaN(ConfCoef))
            {
                return false;
            }
            else if (ConfCoef == 0.90)
            {
                return true;
            }
            else if (ConfCoef == 0.95)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same limits using a standard deviation the caller has already computed. It skips the
        /// log-transform check, so the caller must pass the standard deviation of the log data.
        /// </summary>
        public static bool can_Calc_H_UCL(int n, double ConfCoef, double stdx)
        {
            if (n < 3)
            {
                return false;
            }
            else if (n > 1001)
            {
                return false;
            }

            if (Double.IsNaN(stdx))
            {
                return false;
            }
            else if (stdx < 0.100)
            {
                return false;
            }
            else if (stdx > 10.000)
            {
                return false;
            }

            if (Double.IsNaN(ConfCoef))
            {
                return false;
            }
            else if (ConfCoef == 0.90)
            {
                return true;
            }
            else if (ConfCoef == 0.95)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same rules as can_Calc_H_UCL, but ConfCoef may also be 0.975, 0.99 or 0.995.
        /// </summary>
        public static bool can_Calc_H_UCL_For_Scout(int n, double ConfCoef, double[] raw_data)
        {
            double stdx;

            if (n < 3)
            {
                return false;
            }
            else if (n > 1001)
            {
                return false;
            }

            if (!Test.is_Log_Transformable(n, raw_data))
            {
                return false;
            }

            double[] log_data = Transform.get_Log_Transformed_Array(n, raw_data);
            stdx = GStat.calc_Standard_Deviation(n, log_data);
            if (Double.IsNaN(stdx))
            {
                return false;
            }
            else if (stdx < 0.100)
            {
                return false;
            }
            else if (stdx > 10.000)
            {
                return false;
            }

            if (Double.IsNaN(ConfCoef))
            {
                return false;
            }
            else if (ConfCoef == 0.90)
            {
                return true;
            }
            else if (ConfCoef == 0.95)
            {
                return true;
            }
            else if (ConfCoef == 0.975)
            {
                return true;
            }
            else if (ConfCoef == 0.99)
            {
                return true;
            }
            else if (ConfCoef == 0.995)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Precomputed-standard-deviation form of the wider ConfCoef set. As with the other
        /// overload, stdx must be on the log scale.
        /// </summary>
        public static bool can_Calc_H_UCL_For_Scout(int n, double ConfCoef, double stdx)
        {
            if (n < 3)
            {
                return false;
            }
            else if (n > 1001)
            {
                return false;
            }

            if (Double.IsNaN(stdx))
            {
                return false;
            }
            else if (stdx < 0.100)
            {
                return false;
            }
            else if (stdx > 10.000)
            {
                return false;
            }

            if (Double.IsNaN(ConfCoef))
            {
                return false;
            }
            else if (ConfCoef == 0.90)
            {
                return true;
            }
            else if (ConfCoef == 0.95)
            {
                return true;
            }
            else if (ConfCoef == 0.975)
            {
                return true;
            }
            else if (ConfCoef == 0.99)
            {
                return true;
            }
            else if (ConfCoef == 0.995)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Checks n between 3 and 1001 and ConfCoef of 0.90 or 0.95 first. It then takes logs of
        /// the ROS-estimated array, which fills in non-detects, and requires that standard
        /// deviation to lie between 0.1 and 10. A null ROS array or a NaN standard deviation
        /// rejects.
        /// </summary>
        public static bool can_Calc_ROS_Land_UCL(int n, double ConfCoef, double[] raw_data, double[] detects)
        {
            double stdx;

            if (n < 3)
            {
                return false;
            }
            else if (n > 1001)
            {
                return false;
            }

            if (Double.IsNaN(ConfCoef))
            {
                return false;
            }
            else if (ConfCoef != 0.90 && ConfCoef != 0.95)
            {
                return false;
            }

            if (!is_Log_Transformable(n, raw_data))
            {
                return false;
            }

            double[] ros_data = ROS.get_ROS_Log_Estimated_Array(n, raw_data, detects);
            double[] log_data = Transform.get_Log_Transformed_Array(n, ros_data);
            stdx = GStat.calc_Standard_Deviation(n, log_data);
            if (ros_data == null || Double.IsNaN(stdx))
            {
                return false;
            }
            else if (stdx < 0.100)
            {
                return false;
            }
            else if (stdx > 10.000)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// cen counts every value at or below the highest non-detect, and the check requires 2 *
        /// cen + 2 &lt; n. For example, n = 10 with r = 7 gives cen = 3 and 8 &lt; 10, which
        /// passes, while r = 6 gives cen = 4 and 10 &gt;= 10, which fails. An r of zero or less
        /// rejects before this check.
        /// </summary>
        public static bool can_Calc_Winsor(int n, double[] data, double[] detects)
        {
            int r = 0, cen = 0;

            r = NDStat.get_Rightmost_Uncensored_Count(n, data, detects);
            if (r <= 0)
                return false;

            cen = n - r;
            if ((2 * (cen) + 2) >= n)
                return false;

            return true;
        }
        /// <summary>
        /// Gamma regression needs positive data and at least 4 detects.
        /// </summary>
        public static bool can_Calc_Gamma_Regression_Estimates(int n, double[] raw_data, double[] detects)
        {
            int dt = 0;

            if (!is_Log_Transformable(n, raw_data))
                return false;

            dt = NDStat.get_Detect_Count(n, detects);
            if (dt < 4)
                return false;

            return true;
        }

        /// <summary>
        /// Builds the DL/2 dataset by halving each non-detect (detects[i] == 0) and keeping detects
        /// as they are; a non-detect of 4 becomes 2. It then requires the standard deviation of its
        /// logs to lie between 0.1 and 10, with n between 3 and 1001 and ConfCoef 0.90 or 0.95.
        /// detects must hold at least n entries.
        /// </summary>
        public static bool can_Calc_Log_DL_Over_2_H_Stat_UCL(int n, double ConfCoef, double[] data, double[] detects)
        {
            int i;
            double stdx;
            double[] dl_over_2 = new double[n];

            if (n < 3)
            {
                return false;
            }
            else if (n > 1001)
            {
                return false;
            }

            if (Double.IsNaN(ConfCoef))
            {
                return false;
            }
            else if (ConfCoef != 0.90 && ConfCoef != 0.95)
            {
                return false;
            }

            if (!is_Log_Transformable(n, data))
            {
                return false;
            }
            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i]))
                {
                    return false;
                }
                if (Double.IsNaN(detects[i]))
                {
                    return false;
                }

                if (data[i] <= 0)
                {
                    return false;
                }

                if (detects[i] == 0)
                {
                    // Halving happens before the log, so each non-detect's log value drops by ln
                    // 2.
                    dl_over_2[i] = data[i] / 2.00;
                }
                else
                {
                    dl_over_2[i] = data[i];
                }
            }

            double[] log_data = Transform.get_Log_Transformed_Array(n, dl_over_2);
            stdx = GStat.calc_Standard_Deviation(n, log_data);

            if (stdx < 0.100)
            {
                return false;
            }
            else if (stdx > 10.000)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Same DL/2 check as the method above, but ConfCoef may also be 0.975, 0.99 or 0.995.
        /// </summary>
        public static bool can_Calc_Log_DL_Over_2_H_Stat_UCL_For_Scout(int n, double ConfCoef, double[] data, double[] detects)
        {
            int i;
            double stdx;
            double[] dl_over_2 = new double[n];

            if (n < 3)
            {
                return false;
            }
            else if (n > 1001)
            {
                return false;
            }

            if (Double.IsNaN(ConfCoef))
            {
                return false;
            }
            else if (ConfCoef != 0.90 && ConfCoef != 0.95 && ConfCoef != 0.975 && ConfCoef != 0.99 && ConfCoef != 0.995)
            {
                return false;
            }

            if (!is_Log_Transformable(n, data))
            {
                return false;
            }
            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i]))
                {
                    return false;
                }
                if (Double.IsNaN(detects[i]))
                {
                    return false;
                }

                if (data[i] <= 0)
                {
                    return false;
                }

                if (detects[i] == 0)
                {
                    dl_over_2[i] = data[i] / 2.00;
                }
                else
                {
                    dl_over_2[i] = data[i];
                }
            }

            double[] log_data = Transform.get_Log_Transformed_Array(n, dl_over_2);
            stdx = GStat.calc_Standard_Deviation(n, log_data);

            if (stdx < 0.100)
            {
                return false;
            }
            else if (stdx > 10.000)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// MLE needs at least 3 values above the highest non-detect and at least one non-detect. A
        /// dataset with no non-detects returns false.
        /// </summary>
        public static bool can_Calc_MLE(int n, double[] data, double[] detects)
        {
            int r = 0;

            r = NDStat.get_Rightmost_Uncensored_Count(n, data, detects);
            if (r < 3)
                return false;

            for (int j = 0; j < n; j++)
            {
                if (detects[j] == 0)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Only the detect count matters here, at least 4; the data values are not examined.
        /// </summary>
        public static bool can_Plot_Censored_Normal_QQ(int n, double[] data, double[] detects)
        {
            int dt = 0;

            dt = NDStat.get_Detect_Count(n, detects);
            if (dt < 4)
                return false;

            return true;
        }
        /// <summary>
        /// The gamma Q-Q plot also needs positive data, because it calls is_Log_Transformable.
        /// </summary>
        public static bool can_Plot_Censored_Gamma_QQ(int n, double[] data, double[] detects)
        {
            int dt = 0;

            dt = NDStat.get_Detect_Count(n, detects);
            if (!is_Log_Transformable(n, data))
                return false;

            if (dt < 4)
                return false;

            return true;
        }
        /// <summary>
        /// Same rule as the gamma plot: positive data and at least 4 detects.
        /// </summary>
        public static bool can_Plot_Censored_Log_QQ(int n, double[] data, double[] detects)
        {
            int dt = 0;

            dt = NDStat.get_Detect_Count(n, detects);
            if (!is_Log_Transformable(n, data))
                return false;

            if (dt < 4)
                return false;

            return true;
        }

        /// <summary>
        /// Same acceptance rule as is_Log_Transformable.
        /// </summary>
        public static bool can_Log_Transform(int n, double[] data)
        {
            if (n < 1)
                return false;

            if (data == null)
                return false;

            for (int i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i]))
                    return false;

                if (data[i] <= 0)
                    return false;
            }

            return true;
        }
        #endregion

        #region Get

        /// <summary>
        /// Kurtosis is not available when n &lt; 4 or when the biased standard deviation is exactly
        /// zero. For example, {5, 5, 5, 5} has zero spread and is flagged.
        /// </summary>
        public static bool get_Kurtosis_NA_Flag(int n, double[] data)
        {
            if (n < 4)
                return true;

            if (GStat.calc_Biased_Standard_Deviation(n, data) == 0)
                return true;

            return false;
        }
        /// <summary>
        /// Overload that takes the biased standard deviation already computed.
        /// </summary>
        public static bool get_Kurtosis_NA_Flag(int n, double biased_stdv)
        {
            if (n < 4)
                return true;

            if (biased_stdv == 0)
                return true;

            return false;
        }

        /// <summary>
        /// Skewness needs one value fewer than kurtosis: n &lt; 3 or a zero biased standard
        /// deviation flags it.
        /// </summary>
        public static bool get_Skewness_NA_Flag(int n, double[] data)
        {
            if (n < 3)
                return true;

            if (GStat.calc_Biased_Standard_Deviation(n, data) == 0)
                return true;

            return false;
        }
        /// <summary>
        /// The caller supplies the spread, and only an exact zero flags it.
        /// </summary>
        public static bool get_Skewness_NA_Flag(int n, double stdv)
        {
            if (n < 3)
                return true;

            if (stdv == 0)
                return true;

            return false;
        }

        /// <summary>
        /// Flags when the order-statistic position ConfCoef * (n + 1) reaches n, the largest
        /// observation. At 0.95, n = 10 gives 10.45 &gt;= 10 and is flagged, while n = 20 gives
        /// 19.95 &lt; 20 and is not.
        /// </summary>
        public static bool get_UPL_Exceeds_Upper_Flag(int n, double ConfCoef)
        {
            double index = ConfCoef * (n + 1);
            return (index >= n);
        }

        /// <summary>
        /// Not available exactly when can_Calc_Crit_Beta rejects the inputs.
        /// </summary>
        public static bool get_Adjusted_Gamma_UCL_NA_Flag(int n, double ConfCoef)
        {
            return !can_Calc_Crit_Beta(n, ConfCoef);
        }

        /// <summary>
        /// Runs the same checks, in the same order, as can_Calc_Log_DL_Over_2_H_Stat_UCL, and
        /// returns a message naming the first check that fails, or a success message. A NaN
        /// ConfCoef has no separate check here: NaN != 0.90 is true, so it gets the
        /// unsupported-coefficient message.
        /// </summary>
        public static string get_Calc_Log_DL2_UCL_Info_String(int n, double ConfCoef, double[] data, double[] detects)
        {
            int i;
            double stdx;
            double[] dl_over_2 = new double[n];

            if (n < 3)
            {
                return "Too few observations for H Statistic Look Up Tables";
            }
            else if (n > 1001)
            {
                return "Too many observations for H Statistic Look Up Tables";
            }

            if (ConfCoef != 0.90 && ConfCoef != 0.95)
            {
                return "Confidence Coefficient not supported in H Statistic Look Up Tables";
            }

            if (!is_Log_Transformable(n, data))
            {
                return "Dataset not log transformable - can derive H Statistic";
            }

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i]))
                {
                    return "Undetermined error in the original dataset";
                }
                if (Double.IsNaN(detects[i]))
                {
                    return "Undetermined error in the original detection mapping array";
                }

                if (detects[i] == 0)
                {
                    dl_over_2[i] = data[i] / 2.00;
                }
                else
                {
                    dl_over_2[i] = data[i];
                }
            }

            // Non-detects are halved before the log standard deviation is taken, matching the
            // boolean DL/2 check.
            double[] log_data = Transform.get_Log_Transformed_Array(n, dl_over_2);
            stdx = GStat.calc_Standard_Deviation(n, log_data);

            if (stdx < 0.100)
            {
                return "Standard Deviation of Log-transformed Data too small for H Statistic Look Up Tables";
            }
            else if (stdx > 10.000)
            {
                return "Standard Deviation of Log-transformed Data too large for H Statistic Look Up Tables";
            }
            return "Can derived a Log_DL/2 UCL";
        }

        #endregion

        #region Not_Valid

        /// <summary>
        /// Invalid when n is below 5 or the first n values hold fewer than 2 distinct values.
        /// </summary>
        public static bool Not_Valid_Data_No_NDS(int n, double[] data)
        {
            int distinct_count = GStat.calc_Distinct_Count(n, data);

            if (n < 5)
                return true;

            if (distinct_count < 2)
                return true;

            return false;
        }
        /// <summary>
        /// The distinct count covers detects only, while the size rule uses the total n. For
        /// example, n = 8 with every detect equal to 3.0 gives a distinct count of 1, which is
        /// invalid.
        /// </summary>
        public static bool Not_Valid_Data_With_NDS(int n, double[] data, double[] detects)
        {
            double[] DetectOnlyData = Transform.get_Observed_Data_Array(n, data, detects);
            int k = PStat.calc_Number_Observations(DetectOnlyData);
            int distinct_count = GStat.calc_Distinct_Count(k, DetectOnlyData);

            if (n < 5)
                return true;

            if (distinct_count < 2)
                return true;

            return false;
        }

        /// <summary>
        /// True when any of the first n entries is NaN; n &lt;= 0 gives false.
        /// </summary>
        public static bool is_Not_Valid_Data_Vector(int n, double[] dataVector)
        {
            for (int i = 0; i < n; i++)
            {
                if (Double.IsNaN(dataVector[i]))
                    return true;
            }

            return false;
        }
        /// <summary>
        /// Linear search of the first n entries for an exact match.
        /// </summary>
        public static bool Integer_Within_Vector(int n, int integer, int[] IntVector)
        {
            for (int i = 0; i < n; i++)
            {
                if (integer == IntVector[i])
                    return true;
            }

            return false;
        }
        /// <summary>
        /// Invalid when any entry is NaN or at least 1e+31.
        /// </summary>
        public static bool is_Not_Valid_Intercept_Vector(int n, double[] dataVector)
        {
            for (int i = 0; i < n; i++)
            {
                if (Double.IsNaN(dataVector[i]))
                    return true;

                if (dataVector[i] >= 1e+31)
                    return true;
            }

            return false;
        }
        /// <summary>
        /// True when test is strictly greater than the sample standard deviation from GStat.
        /// </summary>
        public static bool Too_Small_Standard_Deviation(int n, double test, double[] DataVector)
        {
            double stdv = GStat.calc_Standard_Deviation(n, DataVector);
            if (test > stdv)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Zero counts as non-negative, and n &lt;= 0 gives true. A NaN entry does not fail the
        /// &lt; 0 test, so it does not make the result false.
        /// </summary>
        public static bool All_Elements_In_Vector_Non_Negative(int n, double[] Vector)
        {
            for (int k = 0; k < n; k++)
            {
                if (Vector[k] < 0)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// True when no value is strictly above test, so values equal to test count as small. The
        /// loop scans every entry without stopping early, and n &lt;= 0 gives true.
        /// </summary>
        public static bool All_Values_Small(int n, double test, double[] Vector)
        {
            bool small = true;

            for (int j = 0; j < n; j++)
            {
                if (Vector[j] > test)
                    small = false;
            }

            return small;
        }
        /// <summary>
        /// Element-wise exact equality over the first n entries. A NaN in either array at the same
        /// position makes the result false.
        /// </summary>
        public static bool Two_Vectors_Same(int n, double[] Vector1, double[] Vector2)
        {
            for (int i = 0; i < n; i++)
            {
                if (Vector1[i] != Vector2[i])
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Same rule as All_Values_Small, applied to absolute values.
        /// </summary>
        public static bool All_Absolute_Values_Small(int n, double test, double[] Vector)
        {
            bool small = true;

            for (int j = 0; j < n; j++)
            {
                if (System.Math.Abs(Vector[j]) > test)
                    small = false;
            }

            return small;
        }
        public static bool All_Values_Same(int n, double[] Vector)
        {
            // returns true if all the values are the same

            bool same = true;
            // Compares each neighbouring pair. n < 2 gives true, and a NaN anywhere makes the
            // result false.
            for (int k = 1; k < n; k++)
            {
                if (Vector[k - 1] != Vector[k])
                    same = false;
            }
            return same;
        }
        public static bool Two_Vector_Values_Same(int n, double[] Vector)
        {
            // returns true if any two values are the same

            double[] orderedVector = MatVec.get_Ordered_Vector(n, Vector);
            // After sorting, equal values sit next to each other, so one pass over neighbours is
            // enough. For example, {3, 1, 3} sorts to {1, 3, 3} and matches at k = 2.
            for (int k = 1; k < n; k++)
            {
                if (orderedVector[k - 1] == orderedVector[k])
                    return true;
            }
            return false;
        }
        /// <summary>
        /// True when no value is strictly below test, so values equal to test pass. The variable
        /// named small holds this large result.
        /// </summary>
        public static bool All_Values_Large(int n, double test, double[] Vector)
        {
            bool small = true;

            for (int j = 0; j < n; j++)
            {
                if (Vector[j] < test)
                    small = false;
            }

            return small;
        }
        /// <summary>
        /// Same rule as All_Values_Large, applied to absolute values.
        /// </summary>
        public static bool All_Absolute_Values_Large(int n, double test, double[] Vector)
        {
            bool small = true;

            for (int j = 0; j < n; j++)
            {
                if (System.Math.Abs(Vector[j]) < test)
                    small = false;
            }

            return small;
        }

        #endregion

        #region Scout

        /// <summary>
        /// Casts both objects directly, so a non-null object that is not a double[] throws
        /// InvalidCastException, while null passes through to the null check. Valid input has both
        /// arrays present, equal in length, and at least 3 long.
        /// </summary>
        public static bool ScoutTest(object objData, object objDetect)
        {
            double[] rawData, rawDetects;
            rawData = (double[])objData;
            rawDetects = (double[])objDetect;

            if (rawData == null || rawDetects == null)
                return false;

            if (rawData.Length != rawDetects.Length)
                return false;

            if (rawData.Length < 3)
                return false;

            return true;
        }
        /// <summary>
        /// Same rules as the object overload, without the casts.
        /// </summary>
        public static bool ScoutTest(double[] raw_Data, double[] raw_Detects)
        {
            if (raw_Data == null || raw_Detects == null)
                return false;

            if (raw_Data.Length != raw_Detects.Length)
                return false;

            if (raw_Data.Length < 3)
                return false;

            return true;
        }

        #endregion
    }
}
