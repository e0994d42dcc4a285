/*
 * Computes robust t statistics and bootstrap reference distributions for one- and two-sample
 * comparisons. The closed-form helpers take a location estimate, a variance and a weight sum per
 * sample, and the Satterthwaite helper turns the same inputs into degrees of freedom. Most
 * bootstrap routines resample each dataset with replacement through get_Bootstrap_Data_Vector and
 * run an RStat estimator (PROP, Huber, Tukey biweight or Lax-Kafadar biweight) on every resample;
 * the classical one-sample routine calls HT instead. Each routine turns the resample's results
 * into a t value centered on the caller's original estimate, redraws when a result is NaN, and
 * returns null once the failure budget is spent. The collected vector is passed to Sort.bobsort
 * before it is returned.
 */
using System;

namespace ScoutLib
{
    public class RobHT
    {

        public static double calc_Robust_Two_Sample_T_Test_Statistic(double Sample1Mean, double Sample1Variance, double Sample1wsum, double Sample2Mean, double Sample2Variance, double Sample2wsum)
        {
            // The weight sums stand in for sample sizes in the standard error. Example: means 10
            // and 7, variances 4 and 9, weight sums 5 and 10 give sqrt(0.8 + 0.9) = 1.304, so T is
            // 3 / 1.304 = 2.30. A weight sum of zero makes its term infinite, and both variances
            // at zero give a division by zero.
            return (Sample1Mean - Sample2Mean) / Math.Sqrt((Sample1Variance / Sample1wsum) + (Sample2Variance / Sample2wsum));
        }

        public static double calc_Robust_Two_Sample_Bootstrap_T_Test_Statistic(double BootSample1Mean, double BootSample1Variance, double BootSample1wsum, double RobustMean1, double BootSample2Mean, double BootSample2Variance, double BootSample2wsum, double RobustMean2)
        {
            // The difference of the original robust means is subtracted from the bootstrap
            // difference, so the resampled values are centered where the observed statistic is.
            // Their spread then serves as a reference distribution for the value from
            // calc_Robust_Two_Sample_T_Test_Statistic.
            return (BootSample1Mean - BootSample2Mean - (RobustMean1 - RobustMean2)) / Math.Sqrt((BootSample1Variance / BootSample1wsum) + (BootSample2Variance / BootSample2wsum));
        }

        public static double calc_Robust_Satterwaite_Degrees_Of_Freedom(double Sample1Variance, double Sample1wsum, double Sample2Variance, double Sample2wsum)
        {
            // Example: variances 4 and 9 with weight sums 5 and 10 give (0.8 + 0.9)^2 = 2.89.
            double numerator = Math.Pow((Sample1Variance / Sample1wsum) + (Sample2Variance / Sample2wsum), 2.0);
            // Each term is var^2 / (w^2 * (w - 1)), which is the same as (var/w)^2 / (w - 1). For
            // the example this is 16/100 + 81/900 = 0.25, so the result is 2.89 / 0.25 = 11.56. A
            // weight sum of exactly 1 divides by zero in its term.
            double denominator = (Math.Pow(Sample1Variance, 2.0) / (Math.Pow(Sample1wsum, 2.0) * (Sample1wsum - 1.0))) + (Math.Pow(Sample2Variance, 2.0) / (Math.Pow(Sample2wsum, 2.0) * (Sample2wsum - 1.0)));

            return numerator / denominator;
        }

        /// <summary>
        /// n and m set how many values are drawn from Data1 and Data2. Each array must hold at
        /// least that many entries, because draws index only its first n (or m) positions. NumbBoot
        /// must be at least 1: the do-while body runs before any check, and its first success
        /// writes index 0.
        /// </summary>
        public static double[] get_PROP_Bootstrap_Two_Sample_T_Test_Vector(bool MuSd_Flag, bool Beta_Flag, int n, int m, int NumbIter, int NumbBoot, double InfluAlpha, double RobustMean1, double RobustMean2, double[] Data1, double[] Data2)
        {
            int i = 0;
            int numerr = 0;
            double mean1, mean2, var1, var2, kappaT;
            double[] Boot_S_Vector = new double[NumbBoot];

            // i counts only successful replicates. A NaN draw loops again without advancing i, so
            // exactly NumbBoot valid statistics are stored unless the method gives up.
            do
            {
                double[] BootData1 = get_Bootstrap_Data_Vector(n, Data1);

                double[] BootData2 = get_Bootstrap_Data_Vector(m, Data2);

                // Each resample is handed to the PROP estimator with the same flags, iteration
                // count and InfluAlpha. Only the mean, variance and weight sum it returns feed the
                // statistic.
                RStat.PROP_Results(n, NumbIter, MuSd_Flag, Beta_Flag, InfluAlpha, BootData1, out double scale, out double location, out double wsum1, out mean1, out kappaT, out var1);

                RStat.PROP_Results(m, NumbIter, MuSd_Flag, Beta_Flag, InfluAlpha, BootData2, out double scale2, out double location2, out double wsum2, out mean2, out kappaT, out var2);

                // Only NaN is rejected. An infinite result, such as one from a zero variance,
                // passes this test and is stored.
                if ((double.IsNaN(mean1)) || (double.IsNaN(mean2)) || (double.IsNaN(var1)) || (double.IsNaN(var2)))
                {
                    numerr++;
                    // The failure budget grows with NumbBoot. For NumbBoot = 1000, the 3001st NaN
                    // draw makes the method return null instead of a partial vector.
                    if (numerr > (2 * NumbBoot) + 1000)
                    {
                        return null;
                    }
                    continue;
                }

                Boot_S_Vector[i] = calc_Robust_Two_Sample_Bootstrap_T_Test_Statistic(mean1, var1, wsum1, RobustMean1, mean2, var2, wsum2, RobustMean2);

                i++;
            } while (i < NumbBoot);

            // The sort covers the full index range 0 to NumbBoot-1. The same array reference is
            // then returned.
            Sort.bobsort(Boot_S_Vector, 0, NumbBoot - 1);

            return Boot_S_Vector;
        }

        /// <summary>
        /// Same resampling loop as the PROP two-sample version, but each resample goes through
        /// RStat.Huber_Results with the same flag and InfluAlpha arguments.
        /// </summary>
        public static double[] get_Huber_Bootstrap_Two_Sample_T_Test_Vector(bool MuSd_Flag, bool Beta_Flag, int n, int m, int NumbIter, int NumbBoot, double InfluAlpha, double RobustMean1, double RobustMean2, double[] Data1, double[] Data2)
        {
            int i = 0;
            int numerr = 0;
            double mean1, mean2, var1, var2, kappaT;
            double[] Boot_S_Vector = new double[NumbBoot];

            do
            {
                double[] BootData1 = get_Bootstrap_Data_Vector(n, Data1);

                double[] BootData2 = get_Bootstrap_Data_Vector(m, Data2);

                RStat.Huber_Results(n, NumbIter, MuSd_Flag, Beta_Flag, InfluAlpha, BootData1, out double scale, out double location, out double wsum1, out mean1, out kappaT, out var1);

                RStat.Huber_Results(m, NumbIter, MuSd_Flag, Beta_Flag, InfluAlpha, BootData2, out double scale2, out double location2, out double wsum2, out mean2, out kappaT, out var2);

                if ((double.IsNaN(mean1)) || (double.IsNaN(mean2)) || (double.IsNaN(var1)) || (double.IsNaN(var2)))
                {
                    numerr++;
                    if (numerr > (2 * NumbBoot) + 1000)
                    {
                        return null;
                    }
                    continue;
                }

                Boot_S_Vector[i] = calc_Robust_Two_Sample_Bootstrap_T_Test_Statistic(mean1, var1, wsum1, RobustMean1, mean2, var2, wsum2, RobustMean2);

                i++;
            } while (i < NumbBoot);

            Sort.bobsort(Boot_S_Vector, 0, NumbBoot - 1);

            return Boot_S_Vector;
        }

        /// <summary>
        /// The Tukey variant takes no Beta_Flag or InfluAlpha. Instead, the caller's Location and
        /// Scale are passed unchanged to the estimator for every resample of both groups.
        /// </summary>
        public static double[] get_Tukey_Bootstrap_Two_Sample_T_Test_Vector(bool MuSd_Flag, int n, int m, int NumbIter, int NumbBoot, double Location, double Scale, double RobustMean1, double RobustMean2, double[] Data1, double[] Data2)
        {
            int i = 0;
            int numerr = 0;
            double mean1, mean2, var1, var2, kappaT;
            double[] Boot_S_Vector = new double[NumbBoot];

            do
            {
                double[] BootData1 = get_Bootstrap_Data_Vector(n, Data1);

                double[] BootData2 = get_Bootstrap_Data_Vector(m, Data2);

                RStat.Tukey_Biweight_Results(n, NumbIter, MuSd_Flag, Location, Scale, BootData1, out double scale1, out double Location1, out double wsum1, out mean1, out kappaT, out var1);

                RStat.Tukey_Biweight_Results(m, NumbIter, MuSd_Flag, Location, Scale, BootData2, out double scale2, out double Location2, out double wsum2, out mean2, out kappaT, out var2);

                // Resamples with a NaN mean or variance in either group are redrawn together. The
                // pair is discarded as a unit, so the two groups stay matched one to one in the
                // stored statistics.
                if ((double.IsNaN(mean1)) || (double.IsNaN(mean2)) || (double.IsNaN(var1)) || (double.IsNaN(var2)))
                {
                    numerr++;
                    if (numerr > (2 * NumbBoot) + 1000)
                    {
                        return null;
                    }
                    continue;
                }

                Boot_S_Vector[i] = calc_Robust_Two_Sample_Bootstrap_T_Test_Statistic(mean1, var1, wsum1, RobustMean1, mean2, var2, wsum2, RobustMean2);

                i++;
            } while (i < NumbBoot);

            Sort.bobsort(Boot_S_Vector, 0, NumbBoot - 1);

            return Boot_S_Vector;
        }

        /// <summary>
        /// Mirrors the Tukey two-sample routine, including the fixed Location and Scale passed for
        /// every resample. The only difference is that the estimator is
        /// RStat.Lax_Kafadar_Biweight_Results.
        /// </summary>
        public static double[] get_Lax_Kafadar_Bootstrap_Two_Sample_T_Test_Vector(bool MuSd_Flag, int n, int m, int NumbIter, int NumbBoot, double Location, double Scale, double RobustMean1, double RobustMean2, double[] Data1, double[] Data2)
        {
            int i = 0;
            int numerr = 0;
            double mean1, mean2, var1, var2, kappaT;
            double[] Boot_S_Vector = new double[NumbBoot];

            do
            {
                double[] BootData1 = get_Bootstrap_Data_Vector(n, Data1);

                double[] BootData2 = get_Bootstrap_Data_Vector(m, Data2);

                RStat.Lax_Kafadar_Biweight_Results(n, NumbIter, MuSd_Flag, Location, Scale, BootData1, out double scale1, out double Location1, out double wsum1, out mean1, out kappaT, out var1);

                RStat.Lax_Kafadar_Biweight_Results(m, NumbIter, MuSd_Flag, Location, Scale, BootData2, out double scale2, out double Location2, out double wsum2, out mean2, out kappaT, out var2);

                if ((double.IsNaN(mean1)) || (double.IsNaN(mean2)) || (double.IsNaN(var1)) || (double.IsNaN(var2)))
                {
                    numerr++;
                    if (numerr > (2 * NumbBoot) + 1000)
                    {
                        return null;
                    }
                    continue;
                }

                Boot_S_Vector[i] = calc_Robust_Two_Sample_Bootstrap_T_Test_Statistic(mean1, var1, wsum1, RobustMean1, mean2, var2, wsum2, RobustMean2);

                i++;
            } while (i < NumbBoot);

            Sort.bobsort(Boot_S_Vector, 0, NumbBoot - 1);

            return Boot_S_Vector;
        }

        /// <summary>
        /// Draws n values with replacement from positions 0..n-1 of DataVector, so any element may
        /// repeat or be absent. n = 0 yields an empty array, and a DataVector shorter than n throws
        /// once a draw lands past its end.
        /// </summary>
        public static double[] get_Bootstrap_Data_Vector(int n, double[] DataVector)
        {
            int randnumb;
            var BootData = new double[n];

            for (var i = 0; i < n; i++)
            {
                // A fresh call to Utility.Rand() is made for each draw. The resample depends on
                // whatever generator that returns.
                randnumb = Utility.Rand().Next(n); // int between 0 and (n-1).
                BootData[i] = DataVector[randnumb];
            }
            return BootData;
        }

        public static double calc_Robust_One_Sample_T_Test_Statistic(double SampleMean, double SampleVariance, double ActionLevel, double wsum)
        {
            // Example: mean 12, action level 10, variance 16 and weight sum 4 give (12 - 10) /
            // sqrt(4) = 1.0. The sign shows on which side of the action level the estimate lies.
            return (SampleMean - ActionLevel) / Math.Sqrt(SampleVariance / wsum);
        }

        public static double calc_Robust_One_Sample_Bootstrap_T_Test_Statistic(double BootSampleMean, double BootSampleVariance, double BootWsum, double RobustMean)
        {
            // Centering on the original-sample RobustMean, not the action level, is what makes
            // these bootstrap values a reference distribution for
            // calc_Robust_One_Sample_T_Test_Statistic.
            return (BootSampleMean - RobustMean) / Math.Sqrt(BootSampleVariance / BootWsum);
        }

        /// <summary>
        /// Classical counterpart of the robust one-sample routines. Each resample's statistic comes
        /// from HT.calc_Student_t_One_Sample_tCalc, with the caller's mean passed as the reference
        /// value. The NaN retry budget is the same as elsewhere.
        /// </summary>
        public static double[] get_Classical_Bootstrap_One_Sample_T_Test_Vector(int n, int NumbBoot, double mean, double[] Data)
        {
            int i = 0;
            int numerr = 0;
            double T;
            var Boot_S_Vector = new double[NumbBoot];

            do
            {
                double[] BootData = get_Bootstrap_Data_Vector(n, Data);

                // Only the resampled data changes between iterations, while n and mean stay fixed.
                // T therefore measures each resample against the original mean.
                T = HT.calc_Student_t_One_Sample_tCalc(n, mean, BootData);

                if (double.IsNaN(T))
                {
                    numerr++;
                    if (numerr > (2 * NumbBoot) + 1000)
                    {
                        return null;
                    }
                    continue;
                }

                Boot_S_Vector[i] = T;

                i++;
            } while (i < NumbBoot);

            Sort.bobsort(Boot_S_Vector, 0, NumbBoot - 1);

            return Boot_S_Vector;
        }

        /// <summary>
        /// One-sample form of the PROP bootstrap. Only the mean, variance and weight sum of each
        /// resample are kept, and discards are used for the scale and location outputs.
        /// </summary>
        public static double[] get_PROP_Bootstrap_One_Sample_T_Test_Vector(bool MuSd_Flag, bool Beta_Flag, int n, int NumbIter, int NumbBoot, double InfluAlpha, double RobustMean, double[] Data)
        {
            int i = 0;
            int numerr = 0;
            double mean1, var1, kappaT;
            var Boot_S_Vector = new double[NumbBoot];

            do
            {
                double[] BootData = get_Bootstrap_Data_Vector(n, Data);
                RStat.PROP_Results(n, NumbIter, MuSd_Flag, Beta_Flag, InfluAlpha, BootData, out _, out _, out double wsum1, out mean1, out kappaT, out var1);

                if ((double.IsNaN(mean1)) || (double.IsNaN(var1)))
                {
                    numerr++;
                    if (numerr > (2 * NumbBoot) + 1000)
                    {
                        return null;
                    }
                    continue;
                }

                // The stored value is measured against RobustMean, which the caller supplies from
                // the full data.
                Boot_S_Vector[i] = calc_Robust_One_Sample_Bootstrap_T_Test_Statistic(mean1, var1, wsum1, RobustMean);

                i++;
            } while (i < NumbBoot);

            Sort.bobsort(Boot_S_Vector, 0, NumbBoot - 1);

            return Boot_S_Vector;
        }

        /// <summary>
        /// Same loop as the PROP one-sample routine, but it uses RStat.Huber_Results with the same
        /// flag, iteration and InfluAlpha inputs.
        /// </summary>
        public static double[] get_Huber_Bootstrap_One_Sample_T_Test_Vector(bool MuSd_Flag, bool Beta_Flag, int n, int NumbIter, int NumbBoot, double InfluAlpha, double RobustMean, double[] Data)
        {
            int i = 0;
            int numerr = 0;
            double mean1, var1, kappaT;
            var Boot_S_Vector = new double[NumbBoot];

            do
            {
                double[] BootData = get_Bootstrap_Data_Vector(n, Data);

                RStat.Huber_Results(n, NumbIter, MuSd_Flag, Beta_Flag, InfluAlpha, BootData, out _, out _, out double wsum1, out mean1, out kappaT, out var1);

                if ((double.IsNaN(mean1)) || (double.IsNaN(var1)))
                {
                    numerr++;
                    if (numerr > (2 * NumbBoot) + 1000)
                    {
                        return null;
                    }
                    continue;
                }

                Boot_S_Vector[i] = calc_Robust_One_Sample_Bootstrap_T_Test_Statistic(mean1, var1, wsum1, RobustMean);

                i++;
            } while (i < NumbBoot);

            Sort.bobsort(Boot_S_Vector, 0, NumbBoot - 1);

            return Boot_S_Vector;
        }

        /// <summary>
        /// Uses the Tukey biweight estimator with caller-supplied Location and Scale, which are
        /// reused for every resample rather than taken from the resample itself.
        /// </summary>
        public static double[] get_Tukey_Bootstrap_One_Sample_T_Test_Vector(bool MuSd_Flag, int n, int NumbIter, int NumbBoot, double Location, double Scale, double RobustMean, double[] Data)
        {
            int i = 0;
            int numerr = 0;
            double mean1, var1, kappaT;
            var Boot_S_Vector = new double[NumbBoot];

            do
            {
                double[] BootData = get_Bootstrap_Data_Vector(n, Data);

                RStat.Tukey_Biweight_Results(n, NumbIter, MuSd_Flag, Location, Scale, BootData, out _, out _, out double wsum1, out mean1, out kappaT, out var1);

                if ((double.IsNaN(mean1)) || (double.IsNaN(var1)))
                {
                    numerr++;
                    if (numerr > (2 * NumbBoot) + 1000)
                    {
                        return null;
                    }
                    continue;
                }

                Boot_S_Vector[i] = calc_Robust_One_Sample_Bootstrap_T_Test_Statistic(mean1, var1, wsum1, RobustMean);

                i++;
            } while (i < NumbBoot);

            Sort.bobsort(Boot_S_Vector, 0, NumbBoot - 1);

            return Boot_S_Vector;
        }

        /// <summary>
        /// Lax-Kafadar counterpart of the Tukey one-sample routine. It has the same fixed Location
        /// and Scale, the same retry budget of 2*NumbBoot + 1000 NaN draws, and the same null
        /// result once that budget is exceeded.
        /// </summary>
        public static double[] get_Lax_Kafadar_Bootstrap_One_Sample_T_Test_Vector(bool MuSd_Flag, int n, int NumbIter, int NumbBoot, double Location, double Scale, double RobustMean, double[] Data)
        {
            int i = 0;
            int numerr = 0;
            double mean1, var1, kappaT;
            var Boot_S_Vector = new double[NumbBoot];

            do
            {
                double[] BootData = get_Bootstrap_Data_Vector(n, Data);

                RStat.Lax_Kafadar_Biweight_Results(n, NumbIter, MuSd_Flag, Location, Scale, BootData, out _, out _, out double wsum1, out mean1, out kappaT, out var1);

                if ((double.IsNaN(mean1)) || (double.IsNaN(var1)))
                {
                    numerr++;
                    if (numerr > (2 * NumbBoot) + 1000)
                    {
                        return null;
                    }
                    continue;
                }

                Boot_S_Vector[i] = calc_Robust_One_Sample_Bootstrap_T_Test_Statistic(mean1, var1, wsum1, RobustMean);

                i++;
            } while (i < NumbBoot);

            // As in the other routines, the whole vector of NumbBoot statistics is passed to
            // Sort.bobsort and the same array is returned.
            Sort.bobsort(Boot_S_Vector, 0, NumbBoot - 1);

            return Boot_S_Vector;
        }
    }
}
