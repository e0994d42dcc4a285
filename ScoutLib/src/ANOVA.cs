/*
 * Builds the parts of a one-way analysis of variance: sums of squares, the classical table, Welch,
 * James and trimmed-mean statistics for unequal variances, and a rank-based Kruskal-Wallis test
 * with tie correction and p-values. It also computes robust weight sums for a single sample by
 * repeatedly reweighting it with PROP, Huber, MVT or biweight rules. Callers compute group sizes,
 * means and weights, pass them to the statistic and degrees-of-freedom methods, then to a p-value
 * routine. All methods are static, share no state and read only the first n or g entries of each
 * array.
 */
using System;

namespace ScoutLib
{
    public partial class ANOVA
    {
        /// <summary>
        /// Gets the plain mean from GStat and passes it to the overload that takes a precomputed
        /// centre.
        /// </summary>
        public static double calc_SSTotal(int n, double[] data)
        {
            double avg = GStat.calc_Mean(n, data);
            return calc_SSTotal(n, avg, data);
        }
        /// <summary>
        /// Only the centre is weighted; the sum itself stays unweighted, so every observation adds
        /// its full squared deviation from the weighted mean.
        /// </summary>
        public static double calc_SSTotal(int n, double[] wts, double[] data)
        {
            double avg = MatVec.calc_Weighted_Mean(n, wts, data);
            return calc_SSTotal(n, avg, data);
        }
        /// <summary>
        /// Sums squared deviations from the given centre over the first n entries, so data must
        /// hold at least n values. Example: data {2,4,6} with centre 4 gives 4 + 0 + 4 = 8.
        /// </summary>
        public static double calc_SSTotal(int n, double grandMean, double[] data)
        {
            double total = 0.0;
            for (int i = 0; i < n; i++)
                total = total + Math.Pow(data[i] - grandMean, 2.0);
            return total;
        }
        /// <summary>
        /// Weighted average of the g group means. SumOfWts comes from the caller and is not
        /// recomputed here, so it must match the wts passed in or the result is scaled.
        /// </summary>
        public static double calc_Welch_Weighted_Grand_Mean(int g, double SumOfWts, double[] MeanVec, double[] wts)
        {
            double w_sum = 0.0;
            for (int i = 0; i < g; i++)
                w_sum = w_sum + MeanVec[i] * wts[i];
            return w_sum / SumOfWts;
        }
        /// <summary>
        /// Welch's statistic for unequal variances: the weighted spread of group means over g - 1,
        /// divided by a correction factor built from each group's share of the total weight. It
        /// needs g &gt;= 2 and every group size above one; a size of one makes that term infinite
        /// through double division by zero.
        /// </summary>
        public static double calc_Welch_Generalized_Statistic(int g, int[] ngVec, double SumOfWts, double wtdGrandMean, double[] MeanVec, double[] wts)
        {
            int i;
            double dsum;
            double numer;

            dsum = 0.0;
            numer = 0.0;
            for (i = 0; i < g; i++)
            {
                numer = numer + wts[i] * Math.Pow(MeanVec[i] - wtdGrandMean, 2.0);

                // Accumulates the sum of (1 - w_i/W)^2 / (n_i - 1) for the correction factor; the
                // degrees-of-freedom method recomputes the same sum on its own.
                dsum = dsum + Math.Pow(1.0 - (wts[i] / SumOfWts), 2.0) / (ngVec[i] - 1); // ADJUSTMENT
            }
            numer = numer / (g - 1);

            // With g = 2 the factor 2(g-2)/(g^2-1) is zero, so the denominator is exactly 1. With
            // g = 3 the factor is 2/8 = 0.25, so dsum = 0.4 gives a denominator of 1.1.
            double denom = 1.0 + 2.0 * (g - 2) / (g * g - 1.0) * dsum; // used to adjust the F stat

            return numer / denom;
        }
        /// <summary>
        /// Returns (g^2 - 1) / (3 * sum), the denominator degrees of freedom paired with the Welch
        /// statistic. Example: g = 3 and a sum of 0.5 give 8 / 1.5 ≈ 5.33.
        /// </summary>
        public static double calc_Welch_Denom_Degrees_Of_Freedom(int g, int[] ngVec, double SumOfWts, double[] wts)
        {
            int i;
            double dsum;
            dsum = 0.0;
            for (i = 0; i < g; i++)
                dsum = dsum + Math.Pow(1.0 - (wts[i] / SumOfWts), 2.0) / (ngVec[i] - 1);
            dsum = dsum / (g * g - 1.0);
            return (1.0 / (3.0 * dsum));
        }
        /// <summary>
        /// The same weighted sum of squared mean deviations as the Welch numerator, with no
        /// division by g - 1 and no correction factor, so its scale differs from the Welch
        /// statistic by those factors.
        /// </summary>
        public static double calc_James_Generalized_Statistic(int g, double wtdGrandMean, double[] MeanVec, double[] wts)
        {
            int i;
            double jamesSum = 0.0;
            for (i = 0; i < g; i++)
                jamesSum = jamesSum + wts[i] * Math.Pow(MeanVec[i] - wtdGrandMean, 2.0);
            return jamesSum;
        }
        /// <summary>
        /// Weights each squared mean deviation by the integer group size. Example: sizes {2,3},
        /// means {1,4} and grand mean 2.8 give 2*3.24 + 3*1.44 = 10.8.
        /// </summary>
        public static double calc_SSBetween(int g, int[] ngVec, double grandMean, double[] meanVector)
        {
            double total = 0.0;
            for (int i = 0; i < g; i++)
                total = total + ngVec[i] * Math.Pow(meanVector[i] - grandMean, 2.0);
            return total;
        }
        /// <summary>
        /// Same sum with real-valued group weights in place of integer sizes.
        /// </summary>
        public static double calc_SSBetween(int g, double grandMean, double[] ngWtVec, double[] wtdMeanVector)
        {
            double total = 0.0;
            for (int i = 0; i < g; i++)
                total = total + ngWtVec[i] * Math.Pow(wtdMeanVector[i] - grandMean, 2.0);
            return total;
        }
        /// <summary>
        /// Fills ten slots: 0 between SS, 1 within SS (SST - SSB), 2 total SS, 3 to 5 the between,
        /// within and total degrees of freedom, 6 and 7 the two mean squares, 8 the F ratio, 9 its
        /// p-value from MatVec. Example: n = 12, g = 3, SST = 30, SSB = 12 give SSW 18, df 2/9/11,
        /// mean squares 6 and 2, F = 3.
        /// </summary>
        public static double[] get_Classical_ANOVA_Table_Scout(int n, int g, double SST, double SSB)
        {
            double[] vect = new double[10];
            vect[0] = SSB;
            vect[1] = SST - SSB;
            vect[2] = SST;
            vect[3] = g - 1;
            vect[4] = n - g;
            vect[5] = n - 1;
            vect[6] = (vect[0] / vect[3]);
            vect[7] = (vect[1] / vect[4]);
            vect[8] = (vect[6] / vect[7]);
            vect[9] = MatVec.calc_ANOVA_P_Value(vect[8], vect[3], vect[4]);
            return vect;
        }
        /// <summary>
        /// Same layout and arithmetic; only slot 9 differs, using the local incomplete-beta F tail
        /// instead of the MatVec routine.
        /// </summary>
        public static double[] get_Classical_ANOVA_Table_ProUCL(int n, int g, double SST, double SSB)
        {
            double[] vect = new double[10];
            vect[0] = SSB;
            vect[1] = SST - SSB;
            vect[2] = SST;
            vect[3] = g - 1;
            vect[4] = n - g;
            vect[5] = n - 1;
            vect[6] = (vect[0] / vect[3]);
            vect[7] = (vect[1] / vect[4]);
            vect[8] = (vect[6] / vect[7]);
            vect[9] = calc_F_Distribution_P_Value(vect[8], vect[3], vect[4]);
            return vect;
        }
        /// <summary>
        /// Upper tail of the F distribution through the regularized incomplete beta at z = df1*F /
        /// (df2 + df1*F). A NaN input gives NaN, F &lt;= 0 gives 1, and df &lt;= 0 gives NaN.
        /// </summary>
        private static double calc_F_Distribution_P_Value(double area, double num_df, double den_df)
        {
            if (double.IsNaN(area))
            { return double.NaN; }

            if (double.IsNaN(num_df))
            { return double.NaN; }

            if (double.IsNaN(den_df))
            { return double.NaN; }

            // This test runs before the degrees-of-freedom checks, so a non-positive F returns 1
            // even when a degree of freedom is also non-positive.
            if (area <= 0.0)
            {
                return (1.0);
            }
            if (num_df <= 0.0)
            {
                return (double.NaN);
            }
            if (den_df <= 0.0)
            {
                return (double.NaN);
            }

            double M, N;

            // Maps F to the beta variable z = df1*F / (df2 + df1*F) in (0,1). Example: df1 = 2,
            // df2 = 10, F = 2.5 give 5/15 = 1/3, with shape parameters M = 1 and N = 5.
            double Z = num_df * area;
            Z = Z / (den_df + Z);

            M = num_df / 2.0;
            N = den_df / 2.0;

            // Log of the complete beta function B(M, N) from log-gammas, passed to beta_inc
            // together with z.
            double A_Natural = Calc.Gamma_Log(M) + Calc.Gamma_Log(N) - Calc.Gamma_Log(M + N);

            double Alpha_Value;

            double tmp1 = (Calc.beta_inc(Z, M, N, A_Natural));

            Alpha_Value = 1.0 - tmp1;

            // Rounding can push 1 - tmp1 slightly below zero; clamping keeps the p-value from
            // going negative.
            if (Alpha_Value <= 0.0)
            {
                return 0.0;
            }

            return Alpha_Value;
        }
        /// <summary>
        /// Robust weight sum for one sample. Starting distances are taken around the mean and SD
        /// (MuSd_Flag) or around the median and MAD; the routine then alternates weights, weighted
        /// mean and weighted SD. The do-while runs at least once, so NumbIter &lt;= 0 still gives
        /// one refinement. It returns the sum of the final weights, not a location.
        /// </summary>
        public static double calc_PROP_Wsum(int n, int NumbIter, bool MuSd_Flag, bool Beta_Flag, double Alpha, double[] data)
        {
            int iter = 0;

            double eThresh;
            double sigma = 0.0;
            double mu = 0.0;
            double wsum;
            double[] wts = null;
            double[] mah = null; // Mahalanobis vector

            if (MuSd_Flag)
            {
                mah = get_Mean_Stdv_Mahalanobis_Distances(n, data);
            }
            else
            {
                mah = get_Median_MAD_Mahalanobis_Distances(n, data);
            }

            if (Beta_Flag)
            {
                // The cutoff comes from Calc.D0_Beta or Calc.D0_Chi with dimension 1 and Alpha,
                // and stays fixed for the whole iteration; only the distances and weights change.
                eThresh = Calc.D0_Beta(n, 1, Alpha);
            }
            else
            {
                eThresh = Calc.D0_Chi(n, 1, Alpha);
            }

            wts = Mah.get_MD_PROP_Weights(n, eThresh, mah);

            mu = Calc.Weighted_Mean(n, wts, data);
            sigma = Calc.Weighted_Stdv(n, mu, wts, data);

            do
            {
                iter++;

                // Distances are recomputed from the latest weighted mean and SD, so each pass
                // weights points against the previous fit rather than the starting one.
                mah = get_Mahalanobis_Distances(n, mu, sigma, data); //i.e.,  Wts using (rOBS - meanW)/(sdW)

                wts = Mah.get_MD_PROP_Weights(n, eThresh, mah);

                mu = Calc.Weighted_Mean(n, wts, data);
                sigma = Calc.Weighted_Stdv(n, mu, wts, data);

            } while (iter < NumbIter);

            wsum = Calc.Sum_Of_Weights(n, wts);

            return wsum;
        }
        /// <summary>
        /// Same loop as the PROP version; only the weight function taken from Mah differs.
        /// </summary>
        public static double calc_Huber_Wsum(int n, int NumbIter, bool MuSd_Flag, bool Beta_Flag, double Alpha, double[] data)
        {
            int iter = 0;

            double eThresh;
            double sigma = 0.0;
            double mu = 0.0;
            double wsum;
            double[] wts = null;
            double[] mah = null; // Mahalanobis vector

            if (MuSd_Flag)
            {
                mah = get_Mean_Stdv_Mahalanobis_Distances(n, data);
            }
            else
            {
                mah = get_Median_MAD_Mahalanobis_Distances(n, data);
            }

            if (Beta_Flag)
            {
                eThresh = Calc.D0_Beta(n, 1, Alpha); //--- Set M using Beta
            }
            else
            {
                eThresh = Calc.D0_Chi(n, 1, Alpha);  //--- Set M using Chi_square
            }

            wts = Mah.get_MD_Huber_Weights(n, eThresh, mah); //--- compute Wts using M and current data

            mu = Calc.Weighted_Mean(n, wts, data);
            sigma = Calc.Weighted_Stdv(n, mu, wts, data);

            do
            {
                iter++;

                mah = get_Mahalanobis_Distances(n, mu, sigma, data); //i.e.,  Wts using (rOBS - meanW)/(sdW)

                wts = Mah.get_MD_Huber_Weights(n, eThresh, mah);

                mu = Calc.Weighted_Mean(n, wts, data);
                sigma = Calc.Weighted_Stdv(n, mu, wts, data);

            } while (iter < NumbIter);

            wsum = Calc.Sum_Of_Weights(n, wts);

            return wsum;
        }
        /// <summary>
        /// Same iteration, but the weights come from a trimming fraction instead of a distance
        /// cutoff, so there is no beta or chi-square choice.
        /// </summary>
        public static double calc_MVT_Wsum(int n, int NumbIter, bool MuSd_Flag, double trimPct, double[] data)
        {
            int iter = 0;

            double sigma = 0.0;
            double mu = 0.0;
            double[] wts = null;
            double[] mah = null;
            double wsum;

            if (MuSd_Flag)
            {
                mah = get_Mean_Stdv_Mahalanobis_Distances(n, data);
            }
            else
            {
                mah = get_Median_MAD_Mahalanobis_Distances(n, data);
            }

            wts = Mah.get_MD_MVT_Weights(n, trimPct, mah);

            mu = Calc.Weighted_Mean(n, wts, data);
            sigma = Calc.Weighted_Stdv(n, mu, wts, data);

            do
            {
                iter++;

                mah = get_Mahalanobis_Distances(n, mu, sigma, data);

                wts = Mah.get_MD_MVT_Weights(n, trimPct, mah);

                mu = Calc.Weighted_Mean(n, wts, data);
                sigma = Calc.Weighted_Stdv(n, mu, wts, data);

            } while (iter < NumbIter);

            wsum = Calc.Sum_Of_Weights(n, wts);

            return wsum;
        }
        /// <summary>
        /// Picks a starting centre and scale, hands the whole iteration to
        /// RobIntervals.Tukey_Biweight and returns only its weight-sum output; the other outputs
        /// are dropped.
        /// </summary>
        public static double calc_Tukey_Biweight_Wsum(int n, int NumbIter, bool MuSd_Flag, double Location_Tuning_Constant, double Scale_Tuning_Constant, double[] data)
        {
            double tbar, tnbar, twss, tsdW, wsumt, twt0, twt1;
            double mu, sigma;

            if (MuSd_Flag)
            {
                mu = GStat.calc_Mean(n, data);
                sigma = GStat.calc_Standard_Deviation(n, mu, data);
                RobIntervals.Tukey_Biweight(n, NumbIter, mu, sigma, Location_Tuning_Constant, Scale_Tuning_Constant, data, out tbar, out tnbar, out wsumt, out twss, out tsdW, out twt0, out twt1);
            }
            else
            {
                mu = GStat.calc_Median(n, data);
                sigma = GStat.calc_MAD_6745(n, mu, data);
                // A MAD below 0.001, as when more than half the values equal the median, would
                // make the scaled distances explode, so IQR/1.35 is used instead.
                if (sigma < 0.001)
                {
                    sigma = GStat.calc_IQR(n, data) / 1.35;
                }
                RobIntervals.Tukey_Biweight(n, NumbIter, mu, sigma, Location_Tuning_Constant, Scale_Tuning_Constant, data, out tbar, out tnbar, out wsumt, out twss, out tsdW, out twt0, out twt1);
            }
            return wsumt;
        }
        /// <summary>
        /// The outs of Lax_Kafadar_Biweight come in wsum, mean, stdv order, so lkbar holds the weight sum.
        /// </summary>
        public static double calc_Lax_Kafadar_Biweight_Wsum(int n, int NumbIter, bool MuSd_Flag, double Location_Tuning_Constant, double Scale_Tuning_Constant, double[] data)
        {
            double mu, sigma, lkbar, lksd, lkswt;
            if (MuSd_Flag)
            {
                mu = GStat.calc_Mean(n, data);
                sigma = GStat.calc_Standard_Deviation(n, mu, data);
                RobIntervals.Lax_Kafadar_Biweight(n, NumbIter, mu, sigma, Location_Tuning_Constant, Scale_Tuning_Constant, data, out lkbar, out lksd, out lkswt, out double sdw0, out double sdw1);
            }
            else
            {
                // Same median/MAD start as the Tukey version, with the same IQR/1.35 fallback when
                // MAD is nearly zero.
                mu = GStat.calc_Median(n, data);
                sigma = GStat.calc_MAD_6745(n, mu, data);
                if (sigma < 0.001)
                {
                    sigma = GStat.calc_IQR(n, data) / 1.35;
                }
                RobIntervals.Lax_Kafadar_Biweight(n, NumbIter, mu, sigma, Location_Tuning_Constant, Scale_Tuning_Constant, data, out lkbar, out lksd, out lkswt, out double sdw0, out double sdw1);
            }
            return lkbar;
        }
        /// <summary>
        /// Squared standardized distance (x - mean)^2 / stdv^2 per point, the one-dimensional
        /// Mahalanobis distance. Example: mean 5, stdv 2 and x = 9 give 16/4 = 4. A zero stdv gives
        /// infinite or NaN entries.
        /// </summary>
        private static double[] get_Mahalanobis_Distances(int n, double mean, double stdv, double[] data)
        {
            double sigma_Sq_t = Math.Pow(stdv, 2.0);
            double[] mah = new double[n];

            for (int i = 0; i < n; i++)
                mah[i] = Math.Pow(data[i] - mean, 2.0) / sigma_Sq_t;
            return mah;
        }
        /// <summary>
        /// The variance is used directly as the denominator, so no squaring is needed.
        /// </summary>
        private static double[] get_Mean_Stdv_Mahalanobis_Distances(int n, double[] data)
        {
            double mu = GStat.calc_Mean(n, data);
            double sigmaSq = GStat.calc_Variance(n, mu, data);
            double[] mah = new double[n];
            for (int i = 0; i < n; i++)
                mah[i] = Math.Pow(data[i] - mu, 2.0) / sigmaSq;
            return mah;
        }
        /// <summary>
        /// Same distances taken around the median with MAD scale, falling back to IQR/1.35 when MAD
        /// is under 0.001.
        /// </summary>
        private static double[] get_Median_MAD_Mahalanobis_Distances(int n, double[] data)
        {
            double mu = GStat.calc_Median(n, data);
            double sigma = GStat.calc_MAD_6745(n, mu, data);
            double[] mah = new double[n];
            if (sigma < 0.001)
            {
                sigma = GStat.calc_IQR(n, data) / 1.35;
            }
            double sigmaSq = Math.Pow(sigma, 2.0);
            for (int i = 0; i < n; i++)
                mah[i] = Math.Pow(data[i] - mu, 2.0) / sigmaSq;
            return mah;
        }
        /// <summary>
        /// Ranks all values together, splits them by group label and reports each group's size,
        /// median, average rank and standardized rank z, plus the tie groups used for the adjusted
        /// H. Invalid input (n &lt; 1, length mismatch, empty label, NaN) sets a flag instead of
        /// returning early. If the method reaches its end, every array output is set to null while
        /// g, NumberTies and MeanRank keep computed values, so callers should test Sites for null.
        /// </summary>
        public static void get_Nonparametric_ANOVA_Table(int n, string[] GroupVector, double[] data, out string[] Sites, out int g, out int NumberTies, out int[] nVector, out int[] TiesVector, out double MeanRank, out double[] MedianVector, out double[] AverageRankVector, out double[] Z_Vector)
        {
            bool Error_Flag = false;
            int i, FT;
            string[] Data1 = new string[n];
            double[] Data2 = new double[n];

            if (n < 1 || GroupVector.Length != n || data.Length != n)
            {
                Error_Flag = true;
            }
            else
            {
                for (i = 0; i < n; i++)
                {
                    if (GroupVector[i] == "")
                    {
                        Error_Flag = true;
                    }
                    else
                    {
                        Data1[i] = GroupVector[i];
                    }

                    if (double.IsNaN(data[i]))
                    {
                        Error_Flag = true;
                    }
                    else
                    {
                        Data2[i] = data[i];
                    }
                }
            }
            // Both arrays go to the sort together, and every later step indexes Data1, Data2 and
            // Ranked_Array in parallel, so they must stay aligned.
            Sort.DataGroupSort(0, (n - 1), Data2, Data1);

            Sites = MatVec.get_Ordered_Group_Items_Vector(n, Data1);

            g = Sites.Length;
            nVector = new int[g];
            Z_Vector = new double[g];
            MedianVector = new double[g];
            AverageRankVector = new double[g];

            double[] Ranked_Array = Transform.get_Ranked_Array(n, Data2);

            // Only the tie vector feeds the outputs. A null vector means NumberTies is 0, and the
            // H adjustment later returns H unchanged.
            Ranked_Statistics(Ranked_Array, out FT, out TiesVector);

            if (TiesVector == null)
            {
                NumberTies = 0;
            }
            else
            {
                NumberTies = TiesVector.Length;
            }

            for (i = 0; i < g; i++)
            {
                // Values and ranks for one site are pulled with the same label, giving the raw
                // median and the mean rank.
                double[] someValues1 = MatVec.get_Group_Data_Vector_From_Full_Data_Vector(n, Sites[i], Data1, Data2);
                double[] someValues2 = MatVec.get_Group_Data_Vector_From_Full_Data_Vector(n, Sites[i], Data1, Ranked_Array);

                nVector[i] = someValues1.Length;
                MedianVector[i] = GStat.calc_Median(someValues1.Length, someValues1);
                AverageRankVector[i] = GStat.calc_Mean(someValues2.Length, someValues2);
            }

            MeanRank = GStat.calc_Mean(n, Ranked_Array);

            for (i = 0; i < g; i++)
            {
                // Standardizes the group's average rank by sqrt((n+1)/12 * (n/n_i - 1)). Example:
                // n = 10 and n_i = 5 give sqrt(11/12) ≈ 0.957, so an average rank of 7 against a
                // mean of 5.5 gives z ≈ 1.57. A group holding all n values makes the denominator
                // zero.
                Z_Vector[i] = (AverageRankVector[i] - MeanRank) / Math.Sqrt((n + 1) / 12.0 * ((n / (double)nVector[i]) - 1.0));
            }

            if (Error_Flag)
            {
                Sites = null;
                nVector = null;
                Z_Vector = null;
                MedianVector = null;
                AverageRankVector = null;
                TiesVector = null;
            }
        }
        /// <summary>
        /// Approximates the standard normal CDF. A sixth-degree polynomial in |x| is raised to the
        /// 16th power by four squarings, the tail is taken as 1/(2e), and the complement is
        /// returned for x &gt;= 0. Example: x = 0 gives e = 1 and a result of 0.5.
        /// </summary>
        private static double NormalP(double x)
        {
            double i;
            const double p = 0.049867347;
            const double q = 0.0211410061;
            const double r = 0.0032776263;
            const double s = 0.0000380036;
            const double t = 0.0000488906;
            const double u = 0.000005383;

            double a1 = Math.Abs(x);

            double e = 1.0 + a1 * (p + a1 * (q + a1 * (r + a1 * (s + a1 * (t + a1 * u)))));

            e *= e;
            e *= e;
            e *= e;
            e *= e;

            i = 1 / (e + e);

            if (x >= 0.0) i = 1.0 - i;

            return i;
        }
        /// <summary>
        /// Normal approximation that ChiSqP uses for 50 or more degrees of freedom; it turns the
        /// chi-square value into a z for NormalP. When x2 is within 0.1 of df - 1, the general form
        /// would divide by a near-zero gap, so a fixed z is used instead.
        /// </summary>
        private static double ChiSqPN(double degfree, double x2)
        {
            double Z;
            const double M = .08;

            double df2 = degfree - 1.0;

            if (Math.Abs(x2 - df2) < .1)
            {
                Z = 0.0 + M / degfree;
                Z = -Z / Math.Sqrt(df2 + df2);
            }
            else
            {
                double A = x2 - degfree + 0.0 - M / degfree;
                Z = Math.Sqrt(df2 * Math.Log(df2 / x2) + x2 - df2);
                Z = A * Z / Math.Abs(x2 - df2);
            }
            return NormalP(Z);
        }
        /// <summary>
        /// Series evaluation for rounded df below 50. The first term combines exp(-x/2), an extra
        /// sqrt(2x/pi) factor for odd df, and factors x/k for k = df, df-2, ... down to 2 or 3.
        /// Further terms multiply by x/(df+2), x/(df+4), ... until one falls below 1e-7 of the
        /// running sum.
        /// </summary>
        public static double ChiSqP(double degfree, double x2)
        {
            double term, sum;
            double degs = Math.Round(degfree);

            if (degs >= 50.0) return ChiSqPN(degfree, x2);

            term = Math.Exp(-x2 / 2.0);

            if ((int)degs % 2 == 1)
                term = term * Math.Sqrt((x2 + x2) / Math.PI);

            for (double k = degs; k >= 2; k = k - 2)
                term = term * x2 / k;

            sum = term;

            double a = degs; //a and k are the same type

            while (term > sum * (1.0e-7))
            {
                a = a + 2;
                term = term * x2 / a;
                sum = sum + term;
            }
            return sum;
        }
        /// <summary>
        /// Kruskal-Wallis H = 12/(n(n+1)) * sum of n_i (Rbar_i - Rbar)^2, looping over nVec's
        /// length. Example: n = 6 in two groups of 3 with average ranks 2 and 5 and mean rank 3.5
        /// gives 12/42 * 13.5 ≈ 3.857.
        /// </summary>
        public static double Nonparametric_ANOVA_H_Stat(int n, int[] nVec, double MeanRank, double[] AverageRankVector)
        {
            double denom = 12.0 / (n * (n + 1.0));

            double Numer = 0.0;
            for (int i = 0; i < nVec.Length; i++)
            {
                Numer = Numer + nVec[i] * Math.Pow((AverageRankVector[i] - MeanRank), 2.0);
            }

            return denom * Numer;
        }
        /// <summary>
        /// Divides H by 1 - sum(t^3 - t)/(n^3 - n) over the tie-group sizes t. Example: one tied
        /// pair among n = 6 gives 6/210, so H is divided by about 0.971.
        /// </summary>
        public static double Nonparametric_ANOVA_H_Adjusted_Stat(int n, double H_Stat, int[] TiesVector)
        {
            double sum_Val = 0.0;

            if (TiesVector == null)
            {
                return H_Stat;
            }

            for (int i = 0; i < TiesVector.Length; i++)
            {
                sum_Val = sum_Val + (Math.Pow(TiesVector[i], 3.0) - TiesVector[i]);
            }

            return H_Stat / (1.0 - sum_Val / (((double)n * n * n) - n));
        }
        /// <summary>
        /// Upper tail of the chi-square distribution with g - 1 degrees of freedom, taken from
        /// MVNM.
        /// </summary>
        public static double Nonparametric_ANOVA_H_P_Value(int g, double H_Stat)
        {
            //******** Note that H_Stat is Chi Square *******//

            return (1.0 - MVNM.calc_Chi_Square_CDF(g - 1.0, H_Stat));
        }
        /// <summary>
        /// Same tail, computed locally through the regularized lower incomplete gamma P(df/2, H/2),
        /// which equals the chi-square CDF.
        /// </summary>
        public static double Nonparametric_ANOVA_H_P_Value_ProUCL(int g, double H_Stat)
        {
            return (1d - calc_Chi_Square_CDF(g - 1.0, H_Stat));
        }
        private static double calc_Chi_Square_CDF(double df, double H_Stat)
        { 
            return GAM.calc_Incomplete_Gamma_P((df / 2.0), (H_Stat / 2.0));
        }
        /// <summary>
        /// Per-group weight h_i(h_i - 1) / ((n_i - 1) * winsorized variance), where h_i is the
        /// trimmed size from newNVec. Example: n_i = 10, h_i = 6 and variance 2 give 30/18 ≈ 1.667.
        /// A zero winsorized variance gives an infinite weight.
        /// </summary>
        public static double[] get_Trimmed_ANOVA_Weights(int g, int[] nVec, int[] newNVec, double[] WinsorVarianceVec)
        {
            double Numer, Denom;
            double[] ANOVA_Weights = new double[g];
            for (int i = 0; i < g; i++)
            {
                Denom = (newNVec[i] * (newNVec[i] - 1.0));
                Numer = ((nVec[i] - 1.0) * WinsorVarianceVec[i]);
                ANOVA_Weights[i] = Denom / Numer;
            }
            return ANOVA_Weights;
        }
        /// <summary>
        /// Welch-type statistic on trimmed means, with trimmed sizes and weights in place of the
        /// usual ones. The out parameters return the between-group term, already divided by g - 1,
        /// and the correction factor, so callers can report both.
        /// </summary>
        public static double calc_Trimmed_ANOVA_F_Test_Statistic(int g, int[] newNVec, double[] wts, double[] MeanVec, out double Numer, out double Denom)
        {
            double wtdGrandMean = 0.0;
            double wsum = 0.0;

            wsum = MatVec.calc_Sum_of_Vector(g, wts);

            // Weighted grand mean of the group means, the same quantity
            // calc_Welch_Weighted_Grand_Mean computes.
            wtdGrandMean = calc_Mystery_Value_X(g, wsum, wts, MeanVec);

            Numer = 0.0;
            Denom = 0.0;

            for (int i = 0; i < g; i++)
            {
                Numer = Numer + wts[i] * Math.Pow(MeanVec[i] - wtdGrandMean, 2.0);//-->NUMERATOR

                Denom = Denom + Math.Pow(1.0 - wts[i] / wsum, 2.0) / (newNVec[i] - 1.0); //-->TEMP USED IN DENOMINATOR
            }

            Numer = Numer / (g - 1.0);

            // Turns the sum into the factor 1 + 2(g-2)/(g^2-1) * sum; with g = 2 it is exactly 1.
            Denom = Denom * ((g - 2) * 2.0 / (g * g - 1.0)) + 1.0;
            //-->DENOMINATOR, USED TO ADJUST THE F STATISTIC

            return Numer / Denom;
        }
        /// <summary>
        /// Sum of w_i * mean_i divided by the weight total wsum; a zero total gives NaN or
        /// infinity.
        /// </summary>
        private static double calc_Mystery_Value_X(int g, double wsum, double[] wts, double[] MeanVec)
        {
            double Mystery_Sum = 0.00;
            for (int i = 0; i < g; i++)
            {
                Mystery_Sum = Mystery_Sum + wts[i] * MeanVec[i];
            }
            return Mystery_Sum / wsum;
        }
        /// <summary>
        /// Denominator degrees of freedom (g^2 - 1)/(3 * sum) over trimmed sizes; the weight total
        /// is summed here rather than passed in.
        /// </summary>
        public static double calc_Trimmed_ANOVA_F_Stat_Denom_Degrees_Of_Freedom(int g, int[] newNVec, double[] wts)
        {
            double denom;
            double dsum = 0.0; //denominator
            double wsum = MatVec.calc_Sum_of_Vector(g, wts);

            for (int i = 0; i < g; i++)
            {
                dsum = dsum + Math.Pow(1.0 - (wts[i] / wsum), 2.0) / (newNVec[i] - 1.0);
            }
            denom = 3.0 * dsum / (g * g - 1.0);
            return 1.0 / denom;
        }
    }
}
