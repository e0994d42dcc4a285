/*
 * Computes descriptive statistics over the first n entries of double arrays, and signals bad input
 * by returning NaN instead of throwing. Null arrays, too small an n and any NaN entry are the
 * usual NaN cases. Many methods build on others: variance, skewness and kurtosis call calc_Mean
 * and the standard deviation methods, and MAD calls calc_Median. Overloads that take a mean,
 * median or stdv let a caller skip recomputing these values. Detect arrays mark rows with 1.0 for
 * detects and 0 for nondetects, and this decides what the count and nondetect methods see.
 */
using System;
using CenterSpace.NMath.Core;
using CenterSpace.NMath.Stats;

namespace ScoutLib
{
    // -------------------------------------------------------------------------
    // Environmental Statistics method library
    // -------------------------------------------------------------------------
    public class GStat
    {
        /// <summary>
        /// Scans from Double.MaxValue down, so {3,1,2} gives 1. data must hold at least n entries.
        /// If every entry equals Double.MaxValue, the sentinel is never replaced and the result is
        /// NaN.
        /// </summary>
        public static Double calc_Minimum(Int32 n, 
                                          Double[] data)
        {
            Int32 i;
            Double value = Double.MaxValue;

            if (data == null)
            {
                return Double.NaN;
            }
            if (n <= 0)
            {
                return Double.NaN;
            }

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i]))
                {
                    return Double.NaN;
                }
                if (data[i] < value)
                {
                    value = data[i];
                }
            }
            if (value == Double.MaxValue)
            {
                return Double.NaN;
            }
            return value;
        }

        /// <summary>
        /// Mirror of calc_Minimum, starting from Double.MinValue. If every entry equals
        /// Double.MinValue, the result is NaN.
        /// </summary>
        public static Double calc_Maximum(Int32     n, 
                                          Double[]  data)
        {
            Int32 i;
            Double value = Double.MinValue;

            if (data == null)
            {
                return Double.NaN;
            }
            if (n <= 0)
            {
                return Double.NaN;
            }
            if (Double.IsNaN(data[0]))
            {
                return Double.NaN;
            }

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i]))
                {
                    return Double.NaN;
                }
                if (data[i] > value)
                {
                    value = data[i];
                }
            }
            if (value == Double.MinValue)
            {
                return Double.NaN;
            }
            return value;
        }

        /// <summary>
        /// Only rows whose detects entry is exactly 0 take part. data {5,7,9} with detects {1,0,0}
        /// gives 9. A NaN in either array gives NaN even on a detect row, and no nondetect rows
        /// also gives NaN. Both arrays must hold at least n entries.
        /// </summary>
        public static Double calc_Maximum_Nondetect(Int32     n, 
                                                    Double[]  data,
                                                    Double[]  detects)
        {
            Int32 i;
            Double value = Double.MinValue;

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i]))
                {
                    return Double.NaN;
                }
                if (Double.IsNaN(detects[i]))
                {
                    return Double.NaN;
                }
                if (detects[i] == 0 && data[i] > value)
                {
                    value = data[i];
                }
            }
            if (value == Double.MinValue)
            {
                return Double.NaN;
            }
            return value;
        }

        /// <summary>
        /// Same rule as calc_Maximum_Nondetect, but keeps the smallest nondetect value: data
        /// {5,7,9} with detects {1,0,0} gives 7.
        /// </summary>
        public static Double calc_Minimum_Nondetect(Int32 n,
                                                    Double[] data,
                                                    Double[] detects)
        {
            Int32 i;
            Double value = Double.MaxValue;

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i]))
                {
                    return Double.NaN;
                }
                if (Double.IsNaN(detects[i]))
                {
                    return Double.NaN;
                }
                if (detects[i] == 0 && data[i] < value)
                {
                    value = data[i];
                }
            }
            if (value == Double.MaxValue)
            {
                return Double.NaN;
            }
            return value;
        }

        /// <summary>
        /// A NaN from either helper carries through the subtraction, so {4,10,7} gives 6, while any
        /// NaN entry gives NaN.
        /// </summary>
        public static Double calc_Range(Int32     n, 
                                        Double[]  data)
        {
            Double min = 0.0, 
                   max = 0.0;

            if (n <= 0)
            {
                return Double.NaN;
            }

            min = GStat.calc_Minimum(n, data);
            max = GStat.calc_Maximum(n, data);

            return (max - min);
        }

        /// <summary>
        /// Rejects a min above max, so a caller that swaps the arguments gets NaN rather than a
        /// negative range.
        /// </summary>
        public static Double calc_Range(Double min,
                                        Double max)
        {
            if (Double.IsNaN(min)) 
            { 
                return Double.NaN; 
            }
            if (Double.IsNaN(max)) 
            { 
                return Double.NaN; 
            }
            if (min > max)
            {
                return Double.NaN;
            }
            return (max - min);
        }

        /// <summary>
        /// Single-pass arithmetic mean over the first n entries; {2,4,6} gives 4.
        /// </summary>
        public static Double calc_Mean(Int32 n, 
                                       Double[] data)
        {
            Int32 i;
            Double sum = 0.0;

            if (n <= 0)
            {
                return Double.NaN;
            }

            if (data == null)
            {
                return Double.NaN;
            }

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i]))
                {
                    return Double.NaN;
                }
                sum += data[i];
            }

            return (sum / Convert.ToDouble(n));
        }

        /// <summary>
        /// exp of the mean of natural logs: {1,100} gives exp((0 + 4.605)/2) = 10. Math.Log returns
        /// negative infinity for 0, which makes the result 0, and NaN for a negative entry, which
        /// makes the result NaN.
        /// </summary>
        public static Double calc_Geometric_Mean(Int32 n,
                                                 Double[] data)
        {
            Int32 i;
            Double sum = 0.0;

            if (n <= 0)
            {
                return Double.NaN;
            }

            if (data == null)
            {
                return Double.NaN;
            }

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i]))
                {
                    return Double.NaN;
                }
                sum += Math.Log(data[i]);
            }

            return Math.Exp(sum / Convert.ToDouble(n));
        }

        /// <summary>
        /// Two-pass sample variance with n - 1 in the denominator. {2,4,6} has mean 4, squared
        /// deviations summing to 8, and variance 8/2 = 4. n of 1 or less gives NaN.
        /// </summary>
        public static Double calc_Variance(Int32     n, 
                                           Double[]  data)
        {
            Int32 i;
            Double mean = 0.0,
                   var_x = 0.0;

            if (n <= 1)
            {
                return Double.NaN;
            }

            mean = calc_Mean(n, data);

            if (Double.IsNaN(mean))
            {
                return Double.NaN;
            }

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i]))
                {
                    return Double.NaN;
                }
                var_x += Math.Pow((data[i] - mean), 2.0);
            }

            if (var_x == 0.0)
            {
                return 0.0;
            }

            return (var_x / (n - 1));
        }

        /// <summary>
        /// Uses the caller's mean as given, so a mean not taken from the same data biases the
        /// result. A data array shorter than n gives NaN rather than an index error.
        /// </summary>
        public static Double calc_Variance(Int32     n, 
                                           Double    mean,
                                           Double[]  data)
        {
            Int32 i;
            Double var_x = 0.0;

            if (n <= 1)
            {
                return Double.NaN;
            }

            if (Double.IsNaN(mean))
            {
                return Double.NaN;
            }

            if (data.Length < n)
            {
                return Double.NaN;
            }

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i]))
                {
                    return Double.NaN;
                }
                var_x += Math.Pow((data[i] - mean), 2.0);
            }

            if (var_x == 0.0)
            {
                return 0.0;
            }

            return (var_x / (n - 1));
        }

        /// <summary>
        /// Mean absolute deviation divided by n, not n - 1: {2,4,6} gives (2+0+2)/3 = 1.333.
        /// </summary>
        public static Double calc_Average_Deviation(Int32     n, 
                                                    Double[]  data)
        {
            Int32 i;
            Double mean;
            Double var_x = 0.0;

            if (n <= 1)
            {
                return Double.NaN;
            }

            mean = calc_Mean(n, data);
            if (Double.IsNaN(mean))
            {
                return Double.NaN;
            }

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i]))
                {
                    return Double.NaN;
                }
                var_x += Math.Abs(data[i] - mean);
            }

            return (var_x / n);
        }

        /// <summary>
        /// Same as the two-argument form, but measured about the supplied mean.
        /// </summary>
        public static Double calc_Average_Deviation(Int32     n,
                                           Double mean,
                                           Double[] data)
        {
            Int32 i;
            Double var_x = 0.0;

            if (n <= 1)
            {
                return Double.NaN;
            }

            if (Double.IsNaN(mean))
            {
                return Double.NaN;
            }

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i]))
                {
                    return Double.NaN;
                }
                var_x += Math.Abs(data[i] - mean);
            }

            return (var_x / n);
        }

        /// <summary>
        /// Averages absolute distances from the median instead of the mean: {1,2,9} has median 2
        /// and gives (1+0+7)/3 = 2.667.
        /// </summary>
        public static Double calc_Mean_Of_Absolute_Deviation_From_Median(
                                             Int32     n, Double[]  data)
        {
            Int32 i;
            Double med_x;
            Double var_x = 0.0;

            if (n <= 1)
            {
                return Double.NaN;
            }

            med_x = calc_Median(n, data);
            if (Double.IsNaN(med_x))
            {
                return Double.NaN;
            }

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i]))
                {
                    return Double.NaN;
                }
                var_x += Math.Abs(data[i] - med_x);
            }

            return (var_x / n);
        }

        /// <summary>
        /// Uses the supplied median as given, dividing by n.
        /// </summary>
        public static Double calc_Mean_Of_Absolute_Deviation_From_Median(
                                      Int32 n, Double median, Double[] data)
        {
            Int32 i;
            Double var_x = 0.0;

            if (n <= 1)
            {
                return Double.NaN;
            }

            if (Double.IsNaN(median))
            {
                return Double.NaN;
            }

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i]))
                {
                    return Double.NaN;
                }
                var_x += Math.Abs(data[i] - median);
            }

            return (var_x / n);
        }

        /// <summary>
        /// Square root of the n - 1 variance. Zero spread returns exactly 0, and {2,4,6} gives 2.
        /// </summary>
        public static Double calc_Standard_Deviation(Int32     n, 
                                                     Double[]  data)
        {
            Double var_x = 0.0;

            if (data == null || n <= 1)
            {
                return Double.NaN;
            }

            var_x = calc_Variance(n, data);

            if (Double.IsNaN(var_x) || var_x < 0)
            {
                return Double.NaN;
            }
            else if (var_x == 0)
            {
                return 0.0;
            }

            return Math.Sqrt(var_x);
        }

        public static Double calc_Standard_Deviation(Double variance)
        {
            if (Double.IsNaN(variance))
            {
                return Double.NaN;
            }

            if (variance < 0)
            {
                return Double.NaN;
            }
            else if (variance == 0)
            {
                return 0.0;
            }

            return Math.Sqrt( variance );
        }

        /// <summary>
        /// The variance is not checked for NaN here. A NaN still comes back, because it fails both
        /// comparisons and Math.Sqrt returns NaN.
        /// </summary>
        public static Double calc_Standard_Deviation(Int32     n, 
                                                     Double    mean,
                                                     Double[]  data)
        {
            Double var_x = 0.0;

            if (n <= 1)
            {
                return Double.NaN;
            }
            if (data == null)
            {
                return Double.NaN;
            }
            if (data.Length < n)
            {
                return Double.NaN;
            }

            var_x = calc_Variance(n, mean, data);

            if (var_x < 0)
            {
                return Double.NaN;
            }
            else if (var_x == 0)
            {
                return 0.0;
            }

            return Math.Sqrt(var_x);
        }

        /// <summary>
        /// Uses the n-denominator variance. Zero spread gives NaN here, while
        /// calc_Standard_Deviation gives 0.
        /// </summary>
        public static Double calc_Biased_Standard_Deviation(Int32     n, 
                                                            Double[]  data)
        {
            Double var_x = 0.0;

            if (n <= 1)
            {
                return Double.NaN;
            }

            var_x = calc_Biased_Variance(n, data);

            if (Double.IsNaN(var_x) || var_x <= 0)
            {
                return Double.NaN;
            }

            return Math.Sqrt(var_x);
        }

        /// <summary>
        /// A NaN variance fails the &lt;= 0 test, and Math.Sqrt passes it on as NaN.
        /// </summary>
        public static Double calc_Biased_Standard_Deviation(Int32     n, 
                                                            Double    mean, 
                                                            Double[]  data)
        {
            Double var_x = 0.0;

            if (n <= 1)
            {
                return Double.NaN;
            }

            var_x = calc_Biased_Variance(n, mean, data);

            if (var_x <= 0)
            {
                return Double.NaN;
            }

            return Math.Sqrt(var_x);
        }

        /// <summary>
        /// Sample standard deviation over mean: mean 10 and sd 2 give 0.2. A mean closer to zero
        /// than 0.0001 gives NaN, to avoid a huge or infinite ratio.
        /// </summary>
        public static Double calc_Coefficient_of_Variation(Int32     n, 
                                                           Double[]  data)
        {
            Double std_x = 0.0,
                   mean_x = 0.0;

            mean_x = calc_Mean(n, data);

            if (Double.IsNaN(mean_x))
            {
                return Double.NaN;
            }

            std_x = calc_Standard_Deviation(n, mean_x, data);

            if (Double.IsNaN(std_x))
            {
                return Double.NaN;
            }
            if (Math.Abs(mean_x) < 0.0001)
            {
                return Double.NaN;
            }

            return std_x / mean_x;
        }

        /// <summary>
        /// A stdv of 0 is allowed and gives 0, unlike calc_CV. The sign of the result follows the
        /// mean.
        /// </summary>
        public static Double calc_Coefficient_of_Variation(Double mean, 
                                                           Double stdv)
        {
            if (Double.IsNaN(mean))
            {
                return Double.NaN;
            }
            if (Double.IsNaN(stdv))
            {
                return Double.NaN;
            }
            if (Math.Abs(mean) < 0.0001)
            {
                return Double.NaN;
            }
            if (stdv < 0)
            {
                return Double.NaN;
            }

            return (stdv / mean);
        }

        /// <summary>
        /// Needs a positive stdv and then bounds the ratio: a magnitude below 1e-10 or above 1e10
        /// gives NaN. A zero mean makes stdv/0 infinite, so the upper bound rejects it.
        /// </summary>
        public static Double calc_CV(Double mean, Double stdv)
        {
            if (Double.IsNaN(mean))
            {
                return Double.NaN;
            }
            if (Double.IsNaN(stdv))
            {
                return Double.NaN;
            }
            if (stdv <= 0)
            {
                return Double.NaN;
            }

            Double cv = stdv / mean;

            if (Math.Abs(cv) < 1E-10 || Math.Abs(cv) > 1E10)
            {
                return Double.NaN;
            }
            return cv;
        }

        /// <summary>
        /// Has no bounds on the mean or the ratio, so a zero mean returns an infinity and a
        /// negative mean gives a negative CV.
        /// </summary>
        public static Double calc_All_CV(Double mean, Double stdv)
        {
            if (Double.IsNaN(mean))
            {
                return Double.NaN;
            }
            if (Double.IsNaN(stdv))
            {
                return Double.NaN;
            }
            if (stdv <= 0)
            {
                return Double.NaN;
            }

            Double cv = stdv / mean;

            return cv;
        }

        /// <summary>
        /// Adjusted skewness: n/((n-1)(n-2)) times the sum of cubed deviations, divided by the cube
        /// of the sample sd. For {1,2,6}, the mean is 3, the cubes sum to 18 and s = sqrt(7), so
        /// 1.5*18/18.52 = 1.458. n must exceed 2 because of the (n - 2) factor.
        /// </summary>
        public static Double calc_Skewness(Int32     n, 
                                           Double[]  data)
        {
            Int32 i;
            Double mean_x = 0.0,
                   stdv_x = 0.0,
                   skew_x = 0.0;

            if (data == null || n <= 2)
            {
                return Double.NaN;
            }

            mean_x = calc_Mean(n, data);
            if (Double.IsNaN(mean_x))
            {
                return Double.NaN;
            }

            stdv_x = calc_Standard_Deviation(n, mean_x, data);
            if (Double.IsNaN(stdv_x))
            {
                return Double.NaN;
            }
            if (stdv_x == 0)
            {
                return Double.NaN;
            }

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i]))
                {
                    return Double.NaN;
                }
                skew_x += Math.Pow((data[i] - mean_x), 3.0);
            }

            skew_x = ((Convert.ToDouble(n)) * skew_x) /
                ((n - 1.0) * (n - 2.0));
            return skew_x / (Math.Pow(stdv_x, 3.0));
        }

        /// <summary>
        /// stdv is compared with 0 before its NaN check. This order is harmless, since NaN == 0 is
        /// false.
        /// </summary>
        public static Double calc_Skewness(Int32     n, 
                                           Double    mean, 
                                           Double    stdv,
                                           Double[]  data)
        {
            Int32 i;
            Double skew_x = 0.0;

            if (n <= 2)
            {
                return Double.NaN;
            }

            if (stdv == 0.0)
            {
                return Double.NaN;
            }

            if (Double.IsNaN(mean))
            {
                return Double.NaN;
            }

            if (Double.IsNaN(stdv))
            {
                return Double.NaN;
            }

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i]))
                {
                    return Double.NaN;
                }

                skew_x += Math.Pow((data[i] - mean), 3.0);
            }

            skew_x = ((Convert.ToDouble(n)) * skew_x) /
                ((n - 1.0) * (n - 2.0));

            return skew_x / (Math.Pow(stdv, 3.0));
        }

        /// <summary>
        /// Excess kurtosis with population moments: the fourth central moment over n, divided by
        /// the n-denominator sd to the fourth, minus 3. A normal sample gives a value near 0.
        /// Constant data gives NaN through calc_Biased_Standard_Deviation.
        /// </summary>
        public static Double calc_Kurtosis_Biased_Sigma(Int32     n, 
                                                        Double[]  data)
        {
            Int32 i;
            Double mean_x = 0.0,
                   stdv_x = 0.0;
            Double kurt_x = 0.0;

            if (n <= 1)
            {
                return Double.NaN;
            }

            mean_x = calc_Mean(n, data);

            if (Double.IsNaN(mean_x))
            {
                return Double.NaN;
            }

            stdv_x = calc_Biased_Standard_Deviation(n, mean_x, data);
            if (Double.IsNaN(stdv_x))
            {
                return Double.NaN;
            }
            if (stdv_x == 0)
            {
                return Double.NaN;
            }

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i]))
                {
                    return Double.NaN;
                }

                kurt_x += Math.Pow((data[i] - mean_x), 4.0);
            }

            kurt_x = kurt_x / Convert.ToDouble(n);

            return (kurt_x / (Math.Pow(stdv_x, 4.0)) - 3.0);
        }

        /// <summary>
        /// Same as calc_Kurtosis_Biased_Sigma, but divides by the n - 1 sample sd, which makes the
        /// result somewhat smaller for the same data.
        /// </summary>
        public static Double calc_Kurtosis_Unbiased_Sigma(Int32     n, 
                                                          Double[]  data)
        {
            Int32 i;
            Double mean_x = 0.0,
                   stdv_x = 0.0;
            Double kurt_x = 0.0;

            if (n <= 1)
            {
                return Double.NaN;
            }

            mean_x = calc_Mean(n, data);

            if (Double.IsNaN(mean_x))
            {
                return Double.NaN;
            }

            stdv_x = calc_Standard_Deviation(n, mean_x, data);
            if (Double.IsNaN(stdv_x))
            {
                return Double.NaN;
            }
            if (stdv_x == 0)
            {
                return Double.NaN;
            }

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i]))
                {
                    return Double.NaN;
                }

                kurt_x += Math.Pow((data[i] - mean_x), 4.0);
            }

            kurt_x = kurt_x / Convert.ToDouble(n);

            return (kurt_x / (Math.Pow(stdv_x, 4.0)) - 3.0);
        }

        /// <summary>
        /// Bias-corrected excess kurtosis: term1 times the sum of fourth powers of standardized
        /// deviations, minus term3. For n = 4, term1 is 20/6 = 3.333 and term3 is 27/2 = 13.5. n
        /// below 4 gives NaN because of the (n - 3) factor.
        /// </summary>
        public static Double calc_Kurtosis(Int32     n, 
                                           Double[]  data)
        {
            Int32 i;
            Double mean_x = 0.0,
                   stdv_x = 0.0;
            Double sum_x = 0.0;

            if (n < 4)
            {
                return Double.NaN;
            }

            mean_x = calc_Mean(n, data);

            if (Double.IsNaN(mean_x))
            {
                return Double.NaN;
            }

            stdv_x = calc_Standard_Deviation(n, mean_x, data);
            if (Double.IsNaN(stdv_x))
            {
                return Double.NaN;
            }
            if (stdv_x == 0)
            {
                return Double.NaN;
            }

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i]))
                {
                    return Double.NaN;
                }

                sum_x += Math.Pow(((data[i] - mean_x) / stdv_x), 4.0);
            }

            Double term1 = (n * (n + 1.0)) / ((n - 1.0) * (n - 2.0) * (n - 3.0)),
                   term2 = sum_x,
                   term3 = (3.0 * Math.Pow((n - 1.0), 2.0)) / ((n - 2.0) * (n - 3.0));

            return (term1 * term2) - term3;
        }

        /// <summary>
        /// n times the sum of fourth powers over the squared sum of squares, minus 3. Constant data
        /// makes both sums 0, and 0/0 gives NaN.
        /// </summary>
        public static Double calc_Kurtosis_Uncorrected(Int32     n,
                                                       Double[]  data)
        {
            Int32 i;
            Double mean_x = 0.0;
            Double sum_x = 0.0,
                   sum_x2 = 0.0;

            if (n < 4)
            {
                return Double.NaN;
            }

            mean_x = calc_Mean(n, data);
            if (Double.IsNaN(mean_x))
            {
                return Double.NaN;
            }

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i]))
                {
                    return Double.NaN;
                }
                sum_x += Math.Pow((data[i] - mean_x), 4.0);
                sum_x2 += Math.Pow((data[i] - mean_x), 2.0);
            }

            Double term1 = n * sum_x,
                   term2 = Math.Pow(sum_x2, 2.0),
                   term3 = 3.0;

            return (term1 / term2) - term3;
        }

        /// <summary>
        /// Uses the same formula as calc_Kurtosis but admits n of 2 or 3. For those n, the zero
        /// factor in the denominators makes term1 and term3 infinite, and the result comes out NaN.
        /// </summary>
        public static Double calc_Kurtosis(Int32     n, 
                                           Double    mean, 
                                           Double    stdv,
                                           Double[]  data)
        {
            Int32 i;
            Double sum_x = 0.0;

            if (n < 2)
            {
                return Double.NaN;
            }
            if (Double.IsNaN(mean))
            {
                return Double.NaN;
            }
            if (Double.IsNaN(stdv))
            {
                return Double.NaN;
            }
            if (stdv <= 0)
            {
                return Double.NaN;
            }

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i]))
                {
                    return Double.NaN;
                }
                sum_x += Math.Pow(((data[i] - mean) / stdv), 4.0);
            }

            Double term1 = (n * (n + 1.0)) / ((n - 1.0) * (n - 2.0) * (n - 3.0)),
                   term2 = sum_x,
                   term3 = (3.0 * Math.Pow((n - 1.0), 2.0)) / ((n - 2.0) * (n - 3.0));

            return (term1 * term2) - term3;
        }

        /// <summary>
        /// Copies the first n entries so the caller's array keeps its order, then sorts the copy
        /// with Sort.bobsort. An odd n takes the middle element, and an even n averages the two
        /// middle elements: {7,1,5,3} sorts to {1,3,5,7} and gives (5+3)/2 = 4.
        /// </summary>
        public static Double calc_Median(Int32 n, 
                                         Double[] data)
        {
            if (n < 1)
            {
                return Double.NaN;
            }

            if (data == null)
            {
                return Double.NaN;
            }

            Int32 i;
            Double med;
            Double[] sorted_data = new Double[n];

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i]))
                {
                    return Double.NaN;
                }
                sorted_data[i] = data[i];
            }
            Sort.bobsort(sorted_data, 0, n - 1);
            med = sorted_data[n / 2];

            if (n % 2 == 0)
            {
                med = (med + sorted_data[n / 2 - 1]) / 2.0;
            }
            return med;
        }

        /// <summary>
        /// Median of absolute deviations from the median: {1,2,3,4,100} has median 3, deviations
        /// {2,1,0,1,97} and MAD 1. NaN entries are already rejected by the first calc_Median call.
        /// </summary>
        public static Double calc_MAD(Int32     n, 
                                      Double[]  data)
        {
            if (n < 1)
            {
                return Double.NaN;
            }
            Int32 i;
            Double med = calc_Median(n, data);

            if (Double.IsNaN(med))
            {
                return Double.NaN;
            }

            Double[] data_x = new Double[n];

            for (i = 0; i < n; i++)
            {
                data_x[i] = Math.Abs(data[i] - med);
            }

            return calc_Median(n, data_x);
        }

        /// <summary>
        /// Measures deviations from the caller's median, which is not checked against the data.
        /// </summary>
        public static Double calc_MAD(Int32     n,
                                      Double    median,
                                      Double[]  data)
        {
            if (n < 1)
            {
                return Double.NaN;
            }

            if (Double.IsNaN(median))
            {
                return Double.NaN;
            }

            Int32 i;
            Double[] data_x = new Double[n];

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i]))
                {
                    return Double.NaN;
                }
                data_x[i] = Math.Abs(data[i] - median);
            }

            return calc_Median(n, data_x);
        }

        /// <summary>
        /// Dividing by 0.6745 rescales MAD so that it estimates the standard deviation for normal
        /// data: a MAD of 1 becomes about 1.483.
        /// </summary>
        public static Double calc_MAD_6745(Int32     n, 
                                           Double[]  data)
        {
            Double mad_6745 = 0.0;

            if (n < 1)
            {
                return Double.NaN;
            }

            mad_6745 = calc_MAD(n, data);

            return mad_6745 / 0.6745;
        }

        public static Double calc_MAD_6745(Int32     n, 
                                           Double    median, 
                                           Double[]  data)
        {
            if (n < 1)
            {
                return Double.NaN;
            }

            if (Double.IsNaN(median))
            {
                return Double.NaN;
            }

            Double mad_6745 = calc_MAD( n, median, data );

            return mad_6745 / 0.6745;
        }

        /// <summary>
        /// Population variance about a supplied mean, dividing by n, so a single entry is allowed.
        /// </summary>
        public static Double calc_Biased_Variance(Int32     n, 
                                                  Double    mean, 
                                                  Double[]  data)
        {
            Int32 i;
            Double var_x = 0.0;

            if (n < 1)
            {
                return Double.NaN;
            }

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i]))
                {
                    return Double.NaN;
                }
                var_x += Math.Pow((data[i] - mean), 2.0);
            }

            return var_x / n;
        }

        /// <summary>
        /// Needs no NaN check in its loop, because calc_Mean has already returned NaN for any NaN
        /// entry. {2,4,6} gives 8/3.
        /// </summary>
        public static Double calc_Biased_Variance(Int32     n, 
                                                  Double[]  data)
        {
            Int32 i;
            Double var_x = 0.0, 
                   mean_x = 0.0;

            if (n < 1)
            {
                return Double.NaN;
            }

            mean_x = calc_Mean(n, data);
            if (Double.IsNaN(mean_x))
            {
                return Double.NaN;
            }

            for (i = 0; i < n; i++)
            {
                var_x += Math.Pow((data[i] - mean_x), 2.0);
            }
                
            return var_x / n;
        }

        /// <summary>
        /// q3 minus q1 as returned by Calc.Quartile at 0.25 and 0.75 over the array ordered by
        /// Transform.get_Ordered_Array.
        /// </summary>
        public static Double calc_IQR(Int32     n,
                                      Double[]  data)
        {
            if (n < 2)
            {
                return Double.NaN;
            }

            Double q1, q3;
            Double[] sorted_data = Transform.get_Ordered_Array(n, data);

            q1 = Calc.Quartile(n, 0.25, sorted_data);
            q3 = Calc.Quartile(n, 0.75, sorted_data);

            return q3 - q1;
        }
 
        /// <summary>
        /// Interpolates linearly between neighbouring order statistics at position p*(n-1). For n
        /// of 5 and p of 0.3, the position is 1.2, giving sorted[1] + 0.2*(sorted[2] - sorted[1]).
        /// A p of 0 or 1 lands exactly on the first or last value. p must lie in [0,1] to stay
        /// within the array.
        /// </summary>
        public static Double calc_Percentile(Int32     n, 
                                             Double    p, 
                                             Double[]  data)
        {
            if (n < 1 || data == null || data.Length < n)
            {
                return Double.NaN;
            }

            Double[] sorted_data;
            Double idx, interpfrac;
            Int32 iidx1, iidx2;

            sorted_data = Transform.get_Ordered_Array(n, data);
            idx = p * (n - 1);
            iidx1 = (int)idx;
            iidx2 = (int)idx;

            interpfrac = idx - iidx1;

            if (interpfrac == 0)
            {
                return sorted_data[iidx2];
            }
            return sorted_data[iidx2] +
                interpfrac * (sorted_data[iidx2 + 1] - sorted_data[iidx2]);
        }

        /// <summary>
        /// Counts entries equal to exactly 1.0. A NaN anywhere gives 0, the same as an empty input.
        /// </summary>
        public static Int32 calc_Detect_Count(Int32     n,
                                              Double[]  detects)
        {
            Int32 i;
            Int32 count = 0;

            if (n < 1)
            {
                return 0;
            }

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(detects[i]))
                {
                    return 0;
                }

                if (detects[i] == 1.0)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Counts every entry below 1.0 as a nondetect, so flag values other than 0 and 1 are split
        /// by this threshold. Values above 1.0 are counted here and in calc_Detect_Count by neither
        /// method.
        /// </summary>
        public static Int32 calc_Nondetect_Count(Int32     n,
                                              Double[]  detects)
        {
            Int32 i;
            Int32 count = 0;

            if (n < 1)
            {
                return 0;
            }

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(detects[i]))
                {
                    return 0;
                }

                if (detects[i] < 1.0)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Mean of the log-transformed values from Transform.get_Log_Transformed_Array. Every entry
        /// must be positive, and a zero, negative or NaN entry gives NaN before any transform.
        /// </summary>
        public static Double calc_Meanx(Int32     n, 
                                        Double[]  raw_data)
        {
            Int32 i;
            Double mean_x = 0.0;
            Double[] x;

            if (n <= 0 || raw_data == null)
            {
                return Double.NaN;
            }

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(raw_data[i]))
                {
                    return Double.NaN;
                }
                if (raw_data[i] <= 0.0)
                {
                    return Double.NaN;
                }
            }


            x = Transform.get_Log_Transformed_Array(n, raw_data);

            for (i = 0; i < n; i++)
            {
                mean_x += x[i];
            }

            return mean_x / Convert.ToDouble(n);
        }
        
        /// <summary>
        /// Sample variance, with n - 1 in the denominator, of Math.Log of each entry about
        /// calc_Meanx. n below 2 gives NaN.
        /// </summary>
        public static Double calc_Varx(Int32     n, 
                                       Double[]  raw_data)
        {
            Int32 i;
            Double var_x = 0.0,
                   mean_x = 0.0, 
                   x = 0.0;

            if (n < 2)
            {
                return Double.NaN;
            }

            mean_x = calc_Meanx(n, raw_data);
            if (Double.IsNaN(mean_x))
            {
                return Double.NaN;
            }

            for (i = 0; i < n; i++)
            {
                if (raw_data[i] <= 0.0)
                {
                    return Double.NaN;
                }
                x = Math.Log(raw_data[i]);
                var_x += Math.Pow((x - mean_x), 2.0);
            }

            return var_x / Convert.ToDouble(n - 1);
        }

        /// <summary>
        /// A NaN variance passes through Math.Sqrt as NaN.
        /// </summary>
        public static Double calc_Stdvx(Int32     n, 
                                        Double[]  raw_data)
        {
            return Math.Sqrt(GStat.calc_Varx(n, raw_data));
        }

        /// <summary>
        /// Sorts a copy and counts the changes between neighbours, starting at 1 for the first
        /// value: {3,1,3,2} sorts to {1,2,3,3} and gives 3. A NaN entry returns -1, while bad
        /// arguments return 0. Because -0.0 equals 0.0, the two count as one value.
        /// </summary>
        public static Int32 calc_Distinct_Count(Int32     n,
                                                Double[]  data)
        {
            Int32 i;
            Int32 count = 1;

            if (n < 1)
            {
                return 0;
            }

            if (data == null)
            {
                return 0;
            }

            if (n > data.Length )
            {
                return 0;
            }

            Double previous;
            Double[] distinct_x = new Double[n];

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i]))
                {
                    return -1;
                }
                distinct_x[i] = data[i];
            }

            Sort.bobsort(distinct_x, 0, n - 1);

            previous = distinct_x[0];

            for (i = 1; i < n; i++)
            {
                if (distinct_x[i] != previous)
                {
                    count++;
                    previous = distinct_x[i];
                }
            }

            return count;
        }

        /// <summary>
        /// The variable named variance holds the standard deviation, which is divided by sqrt(n):
        /// sd 4 with n of 16 gives 1.
        /// </summary>
        public static Double calc_Standard_Error_of_the_Mean(Int32     n,
                                                             Double[]  data)
        {
            if (n < 2)
            {
                return Double.NaN;
            }

            Double variance = calc_Standard_Deviation(n, data);
            return variance / (Math.Sqrt( Convert.ToDouble(n)));
        }

        /// <summary>
        /// Takes a precomputed standard deviation; a negative stdv is not rejected.
        /// </summary>
        public static Double calc_Standard_Error_of_the_Mean(Int32 n, 
                                                             Double stdv)
        {
            if (n < 2)
            {
                return Double.NaN;
            }

            if (Double.IsNaN(stdv))
            {
                return Double.NaN;
            }

            return stdv / (Math.Sqrt(Convert.ToDouble(n)));
        }

        /// <summary>
        /// Subtracts 1.5 IQR from the mean, not from the first quartile: a mean of 10 and an IQR of
        /// 4 give 4.
        /// </summary>
        public static Double calc_Lower_Hinge_Limit(Int32 n, Double[] data)
        {
            if (n < 2)
            {
                return Double.NaN;
            }

            Double iqr = calc_IQR(n, data), 
                   mean = calc_Mean(n, data);

            return mean - 1.5 * iqr;
        }

        /// <summary>
        /// Adds 1.5 IQR to the mean, not to the third quartile: a mean of 10 and an IQR of 4 give
        /// 16.
        /// </summary>
        public static Double calc_Upper_Hinge_Limit(Int32 n, Double[] data)
        {
            if (n < 2)
            {
                return Double.NaN;
            }

            Double iqr = calc_IQR(n, data), 
                   mean = calc_Mean(n, data);

            return mean + 1.5 * iqr;
        }
    }
}
