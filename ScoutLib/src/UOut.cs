/*
 * Screens a sample for outliers with two tests. The Dixon path orders the data, forms a
 * gap-to-spread ratio at one end and compares it with a tabulated critical value for the sample
 * size and confidence level. The Rosner path removes the value farthest from the mean one round at
 * a time, recomputing mean and standard deviation after each removal, and turns each round into
 * the ratio |value − mean| / std dev. It compares that ratio with a critical value taken from
 * size-banded tables, interpolated by sample size and by number of suspected outliers, or from a
 * closed-form formula for large samples. A second Rosner variant repeats the removal rounds on an
 * ordered array using GStat helpers. All members are static and the class has no fields, so
 * nothing carries over between calls.
 */
using System;

namespace ScoutLib
{
    /// <summary>
    /// Holds only static methods; every lookup table is built as a local on each call, so callers
    /// share no state.
    /// </summary>
    public class UOut
    {
        /// <summary>
        /// Runs r removal rounds and returns an r×4 matrix whose row i holds the mean, sample
        /// standard deviation, removed value and its 1-based position in data for round i. An r of
        /// zero throws when round 0 writes its slot. When n − r reaches zero, the last round
        /// divides by zero and its standard deviation comes out NaN or infinite rather than
        /// throwing.
        /// </summary>
        public static double[,] calc_Rosner_Suspected_Outlier_Values(int n, int r, double[] data)
        {

            double[,] suspected_outlier;
            // sum and sum_squared are running totals over the values still included; each later
            // round subtracts the previous round's outlier instead of rescanning data.
            double sum = 0;
            double sum_squared = 0;
            double sum_squared_deviation;
            // max starts at 0 and absolute deviations are never below it, so the first comparison
            // in each scan updates it.
            double max = 0;
            double[] mean = new double[r];
            double[] std_dev = new double[r];
            double[] outlier = new double[r];
            double[] outlier_index = new double[r];
            // include[j] turns false once data[j] is taken, so that position is never picked
            // twice, even when the same value occurs again elsewhere.
            bool[] include = new bool[n];

            for (int i = 0; i < n; ++i)
            {
                sum = sum + data[i];
                sum_squared = sum_squared + (data[i] * data[i]);
                include[i] = true;
            }

            mean[0] = sum / n;
            // Uses Σ(x − mean)² = Σx² − n·mean², so no second pass is needed. Example {1,2,3,10}:
            // sum 16, Σx² 114, mean 4, deviation sum 114 − 64 = 50, std dev √(50/3) ≈ 4.082.
            sum_squared_deviation = sum_squared - (n * System.Math.Pow(mean[0], 2));
            // Round 0 divides by (n - 1), and later rounds divide by (n - i - 1), so every row
            // uses the same sample divisor.
            std_dev[0] = System.Math.Sqrt(sum_squared_deviation / (n - 1));

            // First pass finds the largest absolute deviation; with <= an equal later deviation
            // overwrites max with the same value.
            for (int i = 0; i < n; ++i)
            {
                if (max <= System.Math.Abs(data[i] - mean[0]))
                {
                    max = System.Math.Abs(data[i] - mean[0]);
                }
            }

            // Second pass finds the first position whose deviation equals max, recomputing the
            // same expression so it can meet the stored double. With {1,2,3,10} the deviations are
            // 3, 2, 1, 6, so 10 at position 4 is taken.
            for (int j = 0; j < n; ++j)
            {
                if (max == System.Math.Abs(data[j] - mean[0]))
                {
                    outlier[0] = data[j];
                    include[j] = false;
                    outlier_index[0] = j + 1;
                    break;
                }
            }

            // Rounds 1 to r − 1 shrink the sample by one each time, so round i works on n − i
            // values.
            if (r > 1)
            {

                for (int i = 1; i < r; ++i)
                {
                    // Taking the previous round's value out of the totals gives the statistics of
                    // the remaining values. Continuing the example, round 1 has sum 6, Σx² 14,
                    // mean 2, deviation sum 14 − 3·4 = 2 and std dev √(2/2) = 1.
                    sum = sum - outlier[i - 1];
                    sum_squared = sum_squared - System.Math.Pow(outlier[i - 1], 2);
                    mean[i] = sum / (n - i);
                    sum_squared_deviation = sum_squared - ((n - i) * System.Math.Pow(mean[i], 2));
                    std_dev[i] = System.Math.Sqrt(sum_squared_deviation / (n - i - 1));
                    // max is reset because the previous maximum belonged to a value that is now
                    // excluded.
                    max = 0;

                    for (int j = 0; j < n; ++j)
                    {
                        // Only included positions take part; removed ones keep their data but are
                        // skipped.
                        if ((include[j]) && (max <= System.Math.Abs(data[j] - mean[i])))
                        {
                            max = System.Math.Abs(data[j] - mean[i]);
                        }
                    }

                    // Ties go to the lowest position. In round 1 of the example, 1 and 3 both lie
                    // 1 from the mean 2, and 1 at position 1 is taken because the loop breaks on
                    // the first match.
                    for (int j = 0; j < n; ++j)
                    {
                        if (include[j] && max == System.Math.Abs(data[j] - mean[i]))
                        {
                            outlier[i] = data[j];
                            include[j] = false;
                            outlier_index[i] = j + 1;
                            break;
                        }
                    }
                }
            }

            // Copies the per-round arrays into the result; column 3 holds the 1-based position
            // stored as a double.
            suspected_outlier = new double[r, 4];

            suspected_outlier[0, 0] = mean[0];
            suspected_outlier[0, 1] = std_dev[0];
            suspected_outlier[0, 2] = outlier[0];
            suspected_outlier[0, 3] = outlier_index[0];

            if (r > 1)
            {
                for (int i = 1; i < r; ++i)
                {
                    suspected_outlier[i, 0] = mean[i];
                    suspected_outlier[i, 1] = std_dev[i];
                    suspected_outlier[i, 2] = outlier[i];
                    suspected_outlier[i, 3] = outlier_index[i];
                }
            }

            return suspected_outlier;
        }

        /// <summary>
        /// Turns each round of calc_Rosner_Suspected_Outlier_Values into the statistic |value −
        /// mean| / std dev for that round, in removal order.
        /// </summary>
        public static double[] calc_Rosner_Test_Values(int n, int num_outliers, double[] data)
        {
            double[,] suspected_outliers = new double[num_outliers, 3];
            double[] rosner_test = new double[num_outliers];

            // The returned matrix has four columns per round; only mean, std dev and value are
            // read here.
            suspected_outliers = calc_Rosner_Suspected_Outlier_Values(n, num_outliers, data);

            for (int i = 0; i < num_outliers; ++i)
            {
                // Example {1,2,3,10}: round 0 gives |10 − 4| / 4.082 ≈ 1.470 and round 1 gives |1
                // − 2| / 1 = 1. A zero std dev yields infinity, or NaN when the deviation is also
                // zero, since double division does not throw.
                rosner_test[i] = System.Math.Abs(suspected_outliers[i, 2] - suspected_outliers[i, 0]) / suspected_outliers[i, 1];
            }

            return rosner_test;
        }

        /// <summary>
        /// Dixon ratio for the largest value: the gap from data[n−1] to a value just below it,
        /// divided by the spread from data[n−1] down to a low value. The bands are n up to 7, 8–10,
        /// 11–13, and 14 and over; they widen the gap and leave more low values out of the spread
        /// as n grows. data must be ordered so that data[n−1] is largest. Example n=5,
        /// {1,2,3,4,10}: (10 − 4)/(10 − 1) ≈ 0.667. All-equal values give 0/0 = NaN, and n below 2
        /// indexes before the array and throws.
        /// </summary>
        public static double calc_Dixon_Test_High_Values(int n, double[] data)
        {

            double dixon_test_high_values=0;

            if (n < 8)
            {
                dixon_test_high_values = (data[n-1] - data[n -2])/(data[n-1] - data[0]);
            }

            if (n > 7 && n < 11)
            {
                dixon_test_high_values = (data[n -1] - data[n -2])/(data[n -1] - data[1]);
            }

            if (n > 10 && n < 14)
            {
                dixon_test_high_values = (data[n -1] - data[n -3])/(data[n -1] - data[1]);
            }

            if (n > 13)
            {
                dixon_test_high_values = (data[n -1] - data[n -3])/(data[n -1] - data[2]);
            }

            return dixon_test_high_values;
        }

        /// <summary>
        /// Mirror ratio for the smallest value: the gap from data[0] to data[1] or data[2], over
        /// the spread from data[0] to a high value that leaves out 0, 1, 1 or 2 top values in the
        /// same four bands. Example n=5, {1,2,3,4,10}: (2 − 1)/(10 − 1) ≈ 0.111.
        /// </summary>
        public static double calc_Dixon_Test_Low_Values(int n, double[] data)
        {
            double dixon_test_low_values=0;

            if (n < 8)
            {
                dixon_test_low_values = (data[1] - data[0]) / (data[n - 1] - data[0]);
            }

            if (n > 7 && n < 11)
            {
                dixon_test_low_values = (data[1] - data[0]) / (data[n - 2] - data[0]);
            }

            if (n > 10 && n < 14)
            {
                dixon_test_low_values = (data[2] - data[0]) / (data[n - 2] - data[0]);
            }

            if (n > 13)
            {
                dixon_test_low_values = (data[2] - data[0]) / (data[n - 3] - data[0]);
            }

            return dixon_test_low_values;
        }

        /// <summary>
        /// Looks up the Dixon critical value for sample size n at confidence ConfCoef. Row 0 is n=3
        /// and row 22 is n=25; any other n throws IndexOutOfRangeException at the final lookup.
        /// </summary>
        public static double get_Dixon_Test_Critical_Value(int n, double ConfCoef)
        {
            int column=0;

            double level_of_sig;

            // Rows are indexed by n − 3 and columns by the significance level chosen below.
            double[,] critical_values = new double[23,6] {
	            {0.781, 0.886, 0.941, 0.976, 0.988, 0.994},
	            {0.56, 0.679, 0.765, 0.846, 0.889, 0.926},
	            {0.451, 0.557, 0.642, 0.729, 0.78, 0.821},
	            {0.386, 0.482, 0.56, 0.644, 0.698, 0.74},
	            {0.344, 0.434, 0.507, 0.586, 0.637, 0.68},
	            {0.385, 0.479, 0.554, 0.631, 0.683, 0.725},
	            {0.352, 0.441, 0.512, 0.587, 0.635, 0.677},
	            {0.325, 0.409, 0.477, 0.551, 0.597, 0.639},
	            {0.442, 0.517, 0.576, 0.638, 0.679, 0.713},
	            {0.419, 0.49, 0.546, 0.605, 0.642, 0.675},
	            {0.399, 0.467, 0.521, 0.578, 0.615, 0.649},
	            {0.421, 0.492, 0.546, 0.602, 0.641, 0.674},
	            {0.402, 0.472, 0.525, 0.579, 0.616, 0.647},
	            {0.386, 0.454, 0.507, 0.559, 0.595, 0.624},
	            {0.373, 0.438, 0.49, 0.542, 0.577, 0.605},
	            {0.361, 0.424, 0.475, 0.527, 0.561, 0.589},
	            {0.35, 0.412, 0.462, 0.514, 0.547, 0.575},
	            {0.34, 0.401, 0.45, 0.502, 0.535, 0.562},
	            {0.331, 0.391, 0.44, 0.491, 0.524, 0.551},
	            {0.323, 0.382, 0.43, 0.481, 0.514, 0.541},
	            {0.316, 0.374, 0.421, 0.472, 0.505, 0.532},
	            {0.31, 0.367, 0.413, 0.464, 0.497, 0.524},
	            {0.304, 0.36, 0.406, 0.457, 0.489, 0.516}};

            // The column is picked by significance 1 − ConfCoef, compared within 1e-7 because 1 −
            // 0.95 evaluates to 0.050000000000000044, not 0.05. Levels 0.2, 0.1, 0.05, 0.02, 0.01
            // and 0.005 map to columns 0–5, and any other ConfCoef keeps column 0.
            level_of_sig = 1 - ConfCoef;

            if (System.Math.Abs(level_of_sig - 0.2) < 0.0000001)
            {
                column = 0;
            }

            if (System.Math.Abs(level_of_sig - 0.1) < 0.0000001)
            {
               column = 1;
            }

            if (System.Math.Abs(level_of_sig - 0.05) < 0.0000001)
            {
               column = 2;
            }

            if (System.Math.Abs(level_of_sig - 0.02) < 0.0000001)
            {
               column = 3;
            }

            if (System.Math.Abs(level_of_sig - 0.01) < 0.0000001)
            {
               column = 4;
            }

            if (System.Math.Abs(level_of_sig - 0.005) < 0.0000001)
            {
               column = 5;
            }

            // Example: n=5 at ConfCoef 0.95 reads row 2, column 2, giving 0.642.
            return critical_values[n - 3, column];
        }

        /// <summary>
        /// Checks one end of the sample with Dixon's ratio. It counts observations with PStat,
        /// takes ordered values from Transform.get_Ordered_Array, computes the high or low ratio
        /// and compares it with the critical value. It returns true when the ratio is strictly
        /// below the critical value, so the end value is not flagged. Example: ordered values
        /// 1,2,3,4,10, high end, 0.95: 0.667 is not below 0.642, so the result is false.
        /// </summary>
        public static bool do_Dixon_Test(double[] data, double ConfCoef, bool high)
        {
            int n;
            double dixon_test_value = 0, dixon_critical_value=0;
            n = PStat.calc_Number_Observations(data);
            double[] ordered_data = Transform.get_Ordered_Array(n, data);
            if (high)
            {
                dixon_test_value = calc_Dixon_Test_High_Values(n, ordered_data);
            }
            else
            {
                dixon_test_value = calc_Dixon_Test_Low_Values(n, ordered_data);
            }
            // The critical value depends only on n and ConfCoef, not on which end is tested.
            dixon_critical_value = get_Dixon_Test_Critical_Value(n, ConfCoef);
            return (dixon_test_value < dixon_critical_value);
        }

        /// <summary>
        /// Rosner decision for up to num_outliers suspects. It returns one flag per removal round,
        /// in removal order; a flag stays true unless the backward scan below clears it.
        /// </summary>
        public static bool[] calc_Rosner_Test(double[] data, double ConfCoef, int num_outliers)
        {
            int n;
            double[] rosner_value = new double[num_outliers];
            double[] critical_value = new double[num_outliers];
            bool[] outlier_test = new bool[num_outliers];

            n = PStat.calc_Number_Observations(data);
            // Statistics come back in removal order, so round 0 belongs to the value farthest from
            // the full-sample mean.
            rosner_value = calc_Rosner_Test_Values(n, num_outliers, data);

            // Critical values are looked up only when ConfCoef equals 0.95 or 0.99 exactly; any
            // other value leaves every critical value at 0.
            if(ConfCoef == 0.95)
            {
                for(int i = 0;i < num_outliers;++i)
                {
                    // Round i uses the entry for i + 1 suspected outliers; get_R95 returns NaN for
                    // n below 25 or above 5000.
                    critical_value[i] = get_R95(n, i + 1);
                }
            }
            else if(ConfCoef == 0.99)
            {
                for(int i = 0;i < num_outliers;++i)
                {
                    critical_value[i] = get_R99(n, i + 1);
                }
            }

            // Every round starts flagged, and the scan below clears flags from the end.
            for(int i = 0;i < num_outliers;++i)
            {
                outlier_test[i] = true;
            }

            // Clears flags from the last round backward while the statistic stays below its
            // critical value. The first round whose statistic reaches its critical value stops the
            // scan, so that round and all earlier ones stay flagged. A zero or NaN critical value
            // never satisfies the test, because the statistic is never negative, so all flags stay
            // true. Example: statistics 3.5, 2.9, 2.8 against 3.0 each clear rounds 3 and 2 and
            // keep round 1.
            for(int i = num_outliers;i > 0;--i)
            {
                if(!(rosner_value[i - 1] < critical_value[i - 1]))
                {
                    break;
                }
                else
                {
                    outlier_test[i - 1] = false;
                }
            }


            return outlier_test;
        }

        /// <summary>
        /// Alternative Rosner rounds on an ordered array. Each round gets mean and standard
        /// deviation from GStat, picks the value farthest from the mean, removes one copy of it and
        /// continues on n − 1 values. It returns r×3 rows of mean, std dev and removed value,
        /// without positions. n is a value parameter, so decrementing it leaves the caller's count
        /// unchanged.
        /// </summary>
        public static double[,] calc_Bob_Rosner_Suspected_Outlier_Values(int n, int r, double[] data)
        {
            int i;
            double mean;
            double std_dev;
            double outlier;
            double[,] bob_rosner = new double[r, 3];
            double[] ordered_data = Transform.get_Ordered_Array(n, data);
            for(i = 0;i < r;++i)
            {
                // Mean and standard deviation are recomputed from scratch on the shrinking array
                // each round, unlike the running totals in calc_Rosner_Suspected_Outlier_Values.
                bob_rosner[i, 0] = mean = GStat.calc_Mean(n, ordered_data);
                bob_rosner[i, 1] = std_dev = GStat.calc_Standard_Deviation(n, mean, ordered_data);
                bob_rosner[i, 2] = outlier = calc_Outlier(n, mean, ordered_data);
                // The outlier is found before removal, and n drops only after it, because
                // get_Removed_Element_Array needs the old length.
                ordered_data = get_Removed_Element_Array(n, outlier, ordered_data);
                --n;
            }
            
            return bob_rosner;
        }

        /// <summary>
        /// Returns the first of data[0..n−1] with the largest absolute distance from mean. The
        /// strict &gt; keeps the earliest value on ties, and if every value equals mean it returns
        /// data[0]. Example: mean 2 over {1,2,3} gives deviations 1, 0, 1 and returns 1.
        /// </summary>
        public static double calc_Outlier(int n, double mean, double[] data)
        {
            int i;
            int index=0;
            double max=0;
            for(i = 0;i < n;++i)
            {
                if(System.Math.Abs(data[i] - mean) > max)
                {
                    index = i;
                    max = System.Math.Abs(data[i] - mean);
                }
            }
            return data[index];
        }

        /// <summary>
        /// Returns a new array of n − 1 values without the first occurrence of element, keeping the
        /// rest in order. element is matched by exact equality, which holds for a value
        /// calc_Outlier took from the same array. element must occur among the first n entries;
        /// otherwise the first loop writes past the n − 1 slots and throws
        /// IndexOutOfRangeException. Example: removing 3 from {1,3,3,5} gives {1,3,5}.
        /// </summary>
        public static double[] get_Removed_Element_Array(int n, double element, double[] data)
        {
            int i = 0;
            int j = 0;
            double[] new_data = new double[n - 1];
            while(i < n && data[i] != element)
            {
                new_data[j++] = data[i++];
            }
            // Steps over the matched element; both indices then advance together through the rest.
            ++i;
            while(i < n)
            {
                new_data[j++] = data[i++];
            }
            return new_data;
        }

        /// <summary>
        /// Rosner critical value at 5% significance, chosen by sample size. Tables cover 25–50,
        /// 51–200 and 201–500, the get_R4 formula covers 501–5000, and anything outside 25–5000
        /// gives NaN.
        /// </summary>
        public static double get_R95(int n, int num_outliers)
        {
            if (n < 25)
            { return double.NaN; }
            if (n < 51)
            { return get_R95_1(n, num_outliers); }
            if (n < 201)
            { return get_R95_2(n, num_outliers); }
            if (n < 501)
            { return get_R95_3(n, num_outliers); }
            if (n < 5001)
            { return get_R4(n, num_outliers,.05); }
            return double.NaN;
        }

        /// <summary>
        /// Same routing at 1% significance, with table bands 25–50, 51–250 and 251–750 and the
        /// formula for 751–5000.
        /// </summary>
        public static double get_R99(int n, int num_outliers)
        {
            if (n < 25)
            { return double.NaN; }
            if (n < 51)
            { return get_R99_1(n, num_outliers); }
            if (n < 251)
            { return get_R99_2(n, num_outliers); }
            if (n < 751)
            { return get_R99_3(n, num_outliers); }
            if (n < 5001)
            { return get_R4(n, num_outliers,.01); }
            return double.NaN;
        }

        /// <summary>
        /// Exact-n table for 25 ≤ n ≤ 50, using row N = n − 25. Columns 1–5 are read directly for
        /// 1–5 suspects. For 6–10 suspects the value is interpolated linearly from column 5 (at 5)
        /// to column 0 (at 10); counts outside 1–10 return NaN.
        /// </summary>
        private static double get_R95_1(int n, int num_outliers)
        {
            int N = n - 25;
            double result, range;
            double[,] R95 = new double[26,6]
        {
{2.59, 2.82, 2.8, 2.78, 2.76, 2.73},
{2.62, 2.84, 2.82, 2.8, 2.78, 2.76},
{2.65, 2.86, 2.84, 2.82, 2.8, 2.78},
{2.68, 2.88, 2.86, 2.84, 2.82, 2.8},
{2.71, 2.89, 2.88, 2.86, 2.84, 2.82},
{2.73, 2.91, 2.89, 2.88, 2.86, 2.84},
{2.76, 2.92, 2.91, 2.89, 2.88, 2.86},
{2.78, 2.94, 2.92, 2.91, 2.89, 2.88},
{2.8, 2.95, 2.94, 2.92, 2.91, 2.89},
{2.82, 2.97, 2.95, 2.94, 2.91, 2.91},
{2.84, 2.98, 2.97, 2.95, 2.94, 2.92},
{2.86, 2.99, 2.98, 2.97, 2.95, 2.94},
{2.88, 3.0, 2.99, 2.98, 2.97, 2.95},
{2.89, 3.01, 3.0, 2.99, 2.98, 2.97},
{2.91, 3.03, 3.01, 3.0, 2.99, 2.98},
{2.92, 3.04, 3.03, 3.01, 3.0, 2.99},
{2.94, 3.05, 3.04, 3.03, 3.01, 3.0},
{2.95, 3.06, 3.05, 3.04, 3.03, 3.01},
{2.97, 3.07, 3.06, 3.05, 3.04, 3.03},  
{2.98, 3.08, 3.07, 3.06, 3.05, 3.04},
{2.99, 3.09, 3.08, 3.07, 3.06, 3.05},
{3.00, 3.09, 3.09, 3.08, 3.07, 3.06},
{3.01, 3.10, 3.09, 3.09, 3.08, 3.07},
{3.03, 3.11, 3.10, 3.09, 3.09, 3.08},
{3.04, 3.12, 3.11, 3.10, 3.09, 3.09},
{3.05, 3.13, 3.12, 3.11, 3.10, 3.09}
};
            
            if (n < 25 ||n > 50)
            { return double.NaN; }
            if (num_outliers < 1 || num_outliers > 10)
            { return double.NaN; }
            // Example n=30, 3 suspects: row 5, column 3, giving 2.88.
            if (n <= 50 && num_outliers < 6)
            { return R95[N,num_outliers]; }
         
            
            // Example n=30, 7 suspects: range 2.84 − 2.73 = 0.11 and fraction (5 − 3)/5 = 0.4, so
            // the result is 2.84 − 0.044 = 2.796. At 10 suspects the fraction is 1 and column 0 is
            // returned.
            range = R95[N, 5] - R95[N, 0];
            result = (5 - (10 - num_outliers))/5.0;
            return R95[N, 5] - result * range;
        }

        /// <summary>
        /// 1% counterpart of get_R95_1, with the same row and column layout and the same
        /// interpolation for 6–10 suspects.
        /// </summary>
        private static double get_R99_1(int n, int num_outliers)
        {
            int N = n - 25;
            double result, range;
            double[,] R99 = new double[26,6]
        {
{2.85, 3.14, 3.11, 3.09, 3.06, 3.03},
{2.89, 3.16, 3.14, 3.11, 3.09, 3.06},
{2.93, 3.18, 3.16, 3.14, 3.11, 3.09},
{2.97, 3.20, 3.18, 3.16, 3.14, 3.11},
{3.00, 3.22, 3.20, 3.18, 3.16, 3.14},
{3.03, 3.24, 3.22, 3.20, 3.18, 3.16},
{3.06, 3.25, 3.24, 3.22, 3.20, 3.18},
{3.09, 3.27, 3.25, 3.24, 3.22, 3.20},
{3.11, 3.29, 3.27, 3.25, 3.24, 3.22},
{3.14, 3.30, 3.29, 3.27, 3.25, 3.24},
{3.16, 3.32, 3.30, 3.29, 3.27, 3.25},
{3.18, 3.33, 3.32, 3.30, 3.29, 3.27},
{3.20, 3.34, 3.33, 3.32, 3.30, 3.29},
{3.22, 3.36, 3.34, 3.33, 3.32, 3.30},
{3.24, 3.37, 3.36, 3.34, 3.33, 3.32},
{3.25, 3.38, 3.37, 3.36, 3.34, 3.33},
{3.27, 3.39, 3.38, 3.37, 3.36, 3.34},
{3.29, 3.40, 3.39, 3.38, 3.37, 3.36},
{3.30, 3.41, 3.40, 3.39, 3.38, 3.37},
{3.32, 3.43, 3.41, 3.40, 3.39, 3.38},  
{3.33, 3.44, 3.43, 3.41, 3.40, 3.39},
{3.34, 3.45, 3.44, 3.43, 3.41, 3.40},
{3.36, 3.46, 3.45, 3.44, 3.43, 3.41},
{3.37, 3.46, 3.46, 3.45, 3.44, 3.43},
{3.38, 3.47, 3.46, 3.46, 3.45, 3.44},
{3.39, 3.48, 3.47, 3.46, 3.46, 3.45}
};
            if (n < 25 || n > 50)
            { return double.NaN; }
            if (num_outliers < 1 || num_outliers > 10)
            { return double.NaN; }
            if (n <= 50 && num_outliers < 6)
            { return R99[N,num_outliers]; }


            // Example n=25, 8 suspects: row 0, range 3.03 − 2.85 = 0.18, fraction 0.6, result 3.03
            // − 0.108 = 2.922.
            range = R99[N, 5] - R99[N, 0];
            result = (5 - (10 - num_outliers)) / 5.0;
            return R99[N, 5] - result * range;
        }

        /// <summary>
        /// 5% values for 50 ≤ n ≤ 200 from rows at n = 50, 60, 70, 80, 90, 100, 150 and 200. Each
        /// band interpolates linearly between two rows by n. Within a row, columns 1–5 serve 1–5
        /// suspects, and 6–10 fall between column 5 and column 0 as in get_R95_1.
        /// </summary>
        private static double get_R95_2(int n, int num_outliers)
            {
            double ending_value, starting_value;
            double adjustment = 0;
            double result, range;
            double[,] R95 = new double[8,6]
        {
{3.05, 3.13, 3.12, 3.11, 3.10, 3.09},
{3.14, 3.20, 3.19, 3.19, 3.18, 3.17},
{3.21, 3.26, 3.25, 3.25, 3.24, 3.24},
{3.26, 3.31, 3.30, 3.30, 3.29, 3.29},
{3.31, 3.35, 3.34, 3.34, 3.34, 3.33},
{3.35, 3.38, 3.38, 3.38, 3.37, 3.37},
{3.50, 3.52, 3.51, 3.51, 3.51, 3.51},
{3.59, 3.61, 3.60, 3.60, 3.60, 3.60},
            };

            if (n < 50 || n > 200)
            { return double.NaN; }
            if (num_outliers < 1 || num_outliers > 10)
            { return double.NaN; }
     
            // adjustment is the share of the way from column 5 toward column 0: 0.2 per suspect
            // above 5, reaching 1 at 10 suspects.
            if (num_outliers > 5)
            { adjustment = .20 * (num_outliers - 5); }

            if (n < 60)
            {
                if (num_outliers < 6)
                {
                    starting_value = R95[0, num_outliers];
                    ending_value = R95[1, num_outliers];
                }
                else
                {
                    range = R95[0, 5] - R95[0, 0];
                    starting_value = R95[0, 5] - adjustment * range;
                    range = R95[1, 5] - R95[1, 0];
                    ending_value = R95[1, 5] - adjustment * range;
                }
                // Example n=55, 2 suspects: start 3.12, end 3.19, fraction 0.5, giving 3.155.
                result = (n - 50) / 10.0;
                range = ending_value - starting_value;
                return starting_value + range * result;

            }
            if (n < 70)
            {
                if (num_outliers < 6)
                {
                    starting_value = R95[1, num_outliers];
                    ending_value = R95[2, num_outliers];
                }
                else
                {
                    range = R95[1, 5] - R95[1, 0];
                    starting_value = R95[1, 5] - adjustment * range;
                    range = R95[2, 5] - R95[2, 0];
                    ending_value = R95[2, 5] - adjustment * range;
                }
                result = (n - 60) / 10.0;
                range = ending_value - starting_value;
                return starting_value + range * result;
            }
            if (n < 80)
            {
                if (num_outliers < 6)
                {
                    starting_value = R95[2, num_outliers];
                    ending_value = R95[3, num_outliers];
                }
                else
                {
                    range = R95[2, 5] - R95[2, 0];
                    starting_value = R95[2, 5] - adjustment * range;
                    range = R95[3, 5] - R95[3, 0];
                    ending_value = R95[3, 5] - adjustment * range;
                }
                result = (n - 70) / 10.0;
                range = ending_value - starting_value;
                return starting_value + range * result;
            }
            if (n < 90)
            {
                if (num_outliers < 6)
                {
                    starting_value = R95[3, num_outliers];
                    ending_value = R95[4, num_outliers];
                }
                else
                {
                    range = R95[3, 5] - R95[3, 0];
                    starting_value = R95[3, 5] - adjustment * range;
                    range = R95[4, 5] - R95[4, 0];
                    ending_value = R95[4, 5] - adjustment * range;
                }
                result = (n - 80) / 10.0;
                range = ending_value - starting_value;
                return starting_value + range * result;
            }
            if (n < 100)
            {
                if (num_outliers < 6)
                {
                    starting_value = R95[4, num_outliers];
                    ending_value = R95[5, num_outliers];
                }
                else
                {
                    range = R95[4, 5] - R95[4, 0];
                    starting_value = R95[4, 5] - adjustment * range;
                    range = R95[5, 5] - R95[5, 0];
                    ending_value = R95[5, 5] - adjustment * range;
                }
                result = (n - 90) / 10.0;
                range = ending_value - starting_value;
                return starting_value + range * result;
            }
            // From here the rows are 50 apart, so the fraction divides by 50.0 instead of 10.0.
            if (n < 150)
            {
                if (num_outliers < 6)
                {
                    starting_value = R95[5, num_outliers];
                    ending_value = R95[6, num_outliers];
                }
                else
                {
                    range = R95[5, 5] - R95[5, 0];
                    starting_value = R95[5, 5] - adjustment * range;
                    range = R95[6, 5] - R95[6, 0];
                    ending_value = R95[6, 5] - adjustment * range;
                }
                result = (n - 100) / 50.0;
                range = ending_value - starting_value;
                return starting_value + range * result;
            }
            else
            {
                if (num_outliers < 6)
                {
                    starting_value = R95[6, num_outliers];
                    ending_value = R95[7, num_outliers];
                }
               else
                {
                    range = R95[6, 5] - R95[6, 0];
                    starting_value = R95[6, 5] - adjustment * range;
                    range = R95[7, 5] - R95[7, 0];
                    ending_value = R95[7, 5] - adjustment * range;
                }
                // Covers 150 ≤ n ≤ 200; n=200 gives fraction 1 and returns the row-7 value.
                result = (n - 150) / 50.0;
                range = ending_value - starting_value;
                return starting_value + range * result;
            }
        }
        
        /// <summary>
        /// 1% counterpart for 50 ≤ n ≤ 250, with one extra row so the last band, 200 to 250, ends
        /// on row 8.
        /// </summary>
        private static double get_R99_2(int n, int num_outliers)
        {
            double ending_value, starting_value;
            double adjustment = 0;
            double result, range;
            double[,] R99 = new double[9,6]
        {
{3.39, 3.48, 3.47, 3.46, 3.46, 3.45},
{3.49, 3.56, 3.55, 3.55, 3.54, 3.53},
{3.57, 3.62, 3.62, 3.61, 3.60, 3.60},
{3.63, 3.67, 3.67, 3.66, 3.66, 3.65},
{3.68, 3.72, 3.71, 3.71, 3.70, 3.70},
{3.72, 3.75, 3.75, 3.75, 3.74, 3.74},
{3.87, 3.89, 3.89, 3.89, 3.88, 3.88},
{3.96, 3.98, 3.98, 3.97, 3.97, 3.97},
{4.03, 4.04, 4.04, 4.04, 4.04, 4.04}
            };
            if (n < 50 || n > 250)
            { return double.NaN; }
            if (num_outliers < 1 || num_outliers > 10)
            { return double.NaN; }

            // Uses the same 0.2-per-suspect step from column 5 toward column 0 as get_R95_2.
            if (num_outliers > 5)
            { adjustment = .20 * (num_outliers - 5); }

            if (n < 60)
            {
                if (num_outliers < 6)
                {
                    starting_value = R99[0, num_outliers];
                    ending_value = R99[1, num_outliers];
                }
                else
                {
                    range = R99[0, 5] - R99[0, 0];
                    starting_value = R99[0, 5] - adjustment * range;
                    range = R99[1, 5] - R99[1, 0];
                    ending_value = R99[1, 5] - adjustment * range;
                }
                // Example n=50, 1 suspect: fraction 0 returns row 0, column 1, which is 3.48.
                result = (n - 50) / 10.0;
                range = ending_value - starting_value;
                return starting_value + range * result;

            }
            if (n < 70)
            {
                if (num_outliers < 6)
                {
                    starting_value = R99[1, num_outliers];
                    ending_value = R99[2, num_outliers];
                }
                else
                {
                    range = R99[1, 5] - R99[1, 0];
                    starting_value = R99[1, 5] - adjustment * range;
                    range = R99[2, 5] - R99[2, 0];
                    ending_value = R99[2, 5] - adjustment * range;
                }
                result = (n - 60) / 10.0;
                range = ending_value - starting_value;
                return starting_value + range * result;
            }
            if (n < 80)
            {
                if (num_outliers < 6)
                {
                    starting_value = R99[2, num_outliers];
                    ending_value = R99[3, num_outliers];
                }
                else
                {
                    range = R99[2, 5] - R99[2, 0];
                    starting_value = R99[2, 5] - adjustment * range;
                    range = R99[3, 5] - R99[3, 0];
                    ending_value = R99[3, 5] - adjustment * range;
                }
                result = (n - 70) / 10.0;
                range = ending_value - starting_value;
                return starting_value + range * result;
            }
            if (n < 90)
            {
                if (num_outliers < 6)
                {
                    starting_value = R99[3, num_outliers];
                    ending_value = R99[4, num_outliers];
                }
                else
                {
                    range = R99[3, 5] - R99[3, 0];
                    starting_value = R99[3, 5] - adjustment * range;
                    range = R99[4, 5] - R99[4, 0];
                    ending_value = R99[4, 5] - adjustment * range;
                }
                result = (n - 80) / 10.0;
                range = ending_value - starting_value;
                return starting_value + range * result;
            }
            if (n < 100)
            {
                if (num_outliers < 6)
                {
                    starting_value = R99[4, num_outliers];
                    ending_value = R99[5, num_outliers];
                }
                else
                {
                    range = R99[4, 5] - R99[4, 0];
                    starting_value = R99[4, 5] - adjustment * range;
                    range = R99[5, 5] - R99[5, 0];
                    ending_value = R99[5, 5] - adjustment * range;
                }
                result = (n - 90) / 10.0;
                range = ending_value - starting_value;
                return starting_value + range * result;
            }
            if (n < 150)
            {
                if (num_outliers < 6)
                {
                    starting_value = R99[5, num_outliers];
                    ending_value = R99[6, num_outliers];
                }
                else
                {
                    range = R99[5, 5] - R99[5, 0];
                    starting_value = R99[5, 5] - adjustment * range;
                    range = R99[6, 5] - R99[6, 0];
                    ending_value = R99[6, 5] - adjustment * range;
                }
                // Example n=125, 4 suspects: start 3.74, end 3.88, fraction 0.5, giving 3.81.
                result = (n - 100) / 50.0;
                range = ending_value - starting_value;
                return starting_value + range * result;
            }
             if (n < 200)
            {
                if (num_outliers < 6)
                {
                    starting_value = R99[6, num_outliers];
                    ending_value = R99[7, num_outliers];
                }
                else
                {
                    range = R99[6, 5] - R99[6, 0];
                    starting_value = R99[6, 5] - adjustment * range;
                    range = R99[7, 5] - R99[7, 0];
                    ending_value = R99[7, 5] - adjustment * range;
                }
                result = (n - 150) / 50.0;
                range = ending_value - starting_value;
                return starting_value + range * result;
            }
            else
            {
                if (num_outliers < 6)
                {
                    starting_value = R99[7, num_outliers];
                    ending_value = R99[8, num_outliers];
                }
                else
                {
                    range = R99[7, 5] - R99[7, 0];
                    starting_value = R99[7, 5] - adjustment * range;
                    range = R99[8, 5] - R99[8, 0];
                    ending_value = R99[8, 5] - adjustment * range;
                }
                // n=250 yields fraction 1 and the row-8 value.
                result = (n - 200) / 50.0;
                range = ending_value - starting_value;
                return starting_value + range * result;
            }
        }

        /// <summary>
        /// 5% values for 200 ≤ n ≤ 500 from three-column rows at n = 200, 250, …, 500. Suspect
        /// counts lie along the columns: 1–5 between column 0 and column 1, and 6–10 between column
        /// 1 and column 2, each step moving a fifth of the gap.
        /// </summary>
        private static double get_R95_3(int n, int num_outliers)
        {
            double ending_value, starting_value;
            double adjustment;
            double result, range;
            double[,] R95 = new double[7,3]
        {
{3.61, 3.60, 3.59},
{3.67, 3.67, 3.66},
{3.72, 3.72, 3.71},
{3.77, 3.76, 3.76},
{3.80, 3.80, 3.80},
{3.84, 3.83, 3.83},
{3.86, 3.86, 3.86}
            };
            if (n < 200 || n > 500)
            { return double.NaN; }
            if (num_outliers < 1 || num_outliers > 10)
            { return double.NaN; }

            // For 1–5 suspects adjustment runs from 0.2 to 1.0 from column 0 toward column 1; for
            // 6–10 it restarts at 0.2 from column 1 toward column 2.
            if (num_outliers < 6)
            { adjustment = .20 * num_outliers; }
            else { adjustment = .20 * (num_outliers - 5); }
          
            if (n < 250)
            {
                if (num_outliers < 6)
                {
                    range = R95[0, 0] - R95[0, 1];
                    starting_value = R95[0, 0] - adjustment * range;
                    range = R95[1, 0] - R95[1, 1];
                    ending_value = R95[1, 0] - adjustment * range;
                }
                else
                {
                    range = R95[0, 1] - R95[0, 2];
                    starting_value = R95[0, 1] - adjustment * range;
                    range = R95[1, 1] - R95[1, 2];
                    ending_value = R95[1, 1] - adjustment * range;
                }
                // Example n=225, 5 suspects: adjustment 1 gives start 3.61 − (3.61 − 3.60) = 3.60
                // and end 3.67; fraction 0.5 gives 3.635.
                result = (n - 200) / 50.0;
                range = ending_value - starting_value;
                return starting_value + range * result;
            }
            else if (n < 300)
            {
                if (num_outliers < 6)
                {
                    range = R95[1, 0] - R95[1, 1];
                    starting_value = R95[1, 0] - adjustment * range;
                    range = R95[2, 0] - R95[2, 1];
                    ending_value = R95[2, 0] - adjustment * range;
                }
                else
                {
                    range = R95[1, 1] - R95[1, 2];
                    starting_value = R95[1, 1] - adjustment * range;
                    range = R95[2, 1] - R95[2, 2];
                    ending_value = R95[2, 1] - adjustment * range;
                }
                result = (n - 250) / 50.0;
                range = ending_value - starting_value;
                return starting_value + range * result;
            }
            else if (n < 350)
            {
                if (num_outliers < 6)
                {
                    range = R95[2, 0] - R95[2, 1];
                    starting_value = R95[2, 0] - adjustment * range;
                    range = R95[3, 0] - R95[3, 1];
                    ending_value = R95[3, 0] - adjustment * range;
                }
                else
                {
                    range = R95[2, 1] - R95[2, 2];
                    starting_value = R95[2, 1] - adjustment * range;
                    range = R95[3, 1] - R95[3, 2];
                    ending_value = R95[3, 1] - adjustment * range;
                }
                result = (n - 300) / 50.0;
                range = ending_value - starting_value;
                return starting_value + range * result;
            }
            else if (n < 400)
            {
                if (num_outliers < 6)
                {
                    range = R95[3, 0] - R95[3, 1];
                    starting_value = R95[3, 0] - adjustment * range;
                    range = R95[4, 0] - R95[4, 1];
                    ending_value = R95[4, 0] - adjustment * range;
                }
                else
                {
                    range = R95[3, 1] - R95[3, 2];
                    starting_value = R95[3, 1] - adjustment * range;
                    range = R95[4, 1] - R95[4, 2];
                    ending_value = R95[4, 1] - adjustment * range;
                }
                result = (n - 350) / 50.0;
                range = ending_value - starting_value;
                return starting_value + range * result;
            }
            else if (n < 450)
            {
                if (num_outliers < 6)
                {
                    range = R95[4, 0] - R95[4, 1];
                    starting_value = R95[4, 0] - adjustment * range;
                    range = R95[5, 0] - R95[5, 1];
                    ending_value = R95[5, 0] - adjustment * range;
                }
                else
                {
                    range = R95[4, 1] - R95[4, 2];
                    starting_value = R95[4, 1] - adjustment * range;
                    range = R95[5, 1] - R95[5, 2];
                    ending_value = R95[5, 1] - adjustment * range;
                }
                result = (n - 400) / 50.0;
                range = ending_value - starting_value;
                return starting_value + range * result;
            }
            else
            {
                if (num_outliers < 6)
                {
                    range = R95[5, 0] - R95[5, 1];
                    starting_value = R95[5, 0] - adjustment * range;
                    range = R95[6, 0] - R95[6, 1];
                    ending_value = R95[6, 0] - adjustment * range;
                }
                else
                {
                    range = R95[5, 1] - R95[5, 2];
                    starting_value = R95[5, 1] - adjustment * range;
                    range = R95[6, 1] - R95[6, 2];
                    ending_value = R95[6, 1] - adjustment * range;
                }
                // n=500 gives fraction 1 and the row-6 value.
                result = (n - 450) / 50.0;
                range = ending_value - starting_value;
                return starting_value + range * result;
            }
        }

        /// <summary>
        /// 1% values for 250 ≤ n ≤ 750, using the same column scheme as get_R95_3. Bands run in
        /// steps of 50 from 250 to 500, starting at row 1. The last band spans 500 to 750, between
        /// rows 6 and 7.
        /// </summary>
        private static double get_R99_3(int n, int num_outliers)
        {
            double ending_value, starting_value;
            double adjustment;
            double result, range;
            double[,] R99 = new double[8,3]
        {
{3.98, 3.97, 3.96},
{4.04, 4.04, 4.03},
{4.09, 4.09, 4.09},
{4.14, 4.13, 4.13},
{4.17, 4.17, 4.16},
{4.20, 4.20, 4.20},
{4.23, 4.23, 4.22},
{4.30, 4.30, 4.30}
            };

            if (n < 250 || n > 750)
            { return double.NaN; }
            if (num_outliers < 1 || num_outliers > 10)
            { return double.NaN; }

            if (num_outliers < 6)
            { adjustment = .20 * num_outliers; }
            else { adjustment = .20 * (num_outliers - 5); }

            if (n < 300)
            {
                if (num_outliers < 6)
                {
                    range = R99[1, 0] - R99[1, 1];
                    starting_value = R99[1, 0] - adjustment * range;
                    range = R99[2, 0] - R99[2, 1];
                    ending_value = R99[2, 0] - adjustment * range;
                }
                else
                {
                    range = R99[1, 1] - R99[1, 2];
                    starting_value = R99[1, 1] - adjustment * range;
                    range = R99[2, 1] - R99[2, 2];
                    ending_value = R99[2, 1] - adjustment * range;
                }
                // Example n=275, 6 suspects: adjustment 0.2 gives start 4.04 − 0.2·0.01 = 4.038
                // and end 4.09; fraction 0.5 gives 4.064.
                result = (n - 250) / 50.0;
                range = ending_value - starting_value;
                return starting_value + range * result;
            }
            else if (n < 350)
            {
                if (num_outliers < 6)
                {
                    range = R99[2, 0] - R99[2, 1];
                    starting_value = R99[2, 0] - adjustment * range;
                    range = R99[3, 0] - R99[3, 1];
                    ending_value = R99[3, 0] - adjustment * range;
                }
                else
                {
                    range = R99[2, 1] - R99[2, 2];
                    starting_value = R99[2, 1] - adjustment * range;
                    range = R99[3, 1] - R99[3, 2];
                    ending_value = R99[3, 1] - adjustment * range;
                }
                result = (n - 300) / 50.0;
                range = ending_value - starting_value;
                return starting_value + range * result;
            }
            else if (n < 400)
            {
                if (num_outliers < 6)
                {
                    range = R99[3, 0] - R99[3, 1];
                    starting_value = R99[3, 0] - adjustment * range;
                    range = R99[4, 0] - R99[4, 1];
                    ending_value = R99[4, 0] - adjustment * range;
                }
                else
                {
                    range = R99[3, 1] - R99[3, 2];
                    starting_value = R99[3, 1] - adjustment * range;
                    range = R99[4, 1] - R99[4, 2];
                    ending_value = R99[4, 1] - adjustment * range;
                }
                result = (n - 350) / 50.0;
                range = ending_value - starting_value;
                return starting_value + range * result;
            }
            else if (n < 450)
            {
                if (num_outliers < 6)
                {
                    range = R99[4, 0] - R99[4, 1];
                    starting_value = R99[4, 0] - adjustment * range;
                    range = R99[5, 0] - R99[5, 1];
                    ending_value = R99[5, 0] - adjustment * range;
                }
                else
                {
                    range = R99[4, 1] - R99[4, 2];
                    starting_value = R99[4, 1] - adjustment * range;
                    range = R99[5, 1] - R99[5, 2];
                    ending_value = R99[5, 1] - adjustment * range;
                }
                result = (n - 400) / 50.0;
                range = ending_value - starting_value;
                return starting_value + range * result;
            }
            else if (n < 500)
            {
                if (num_outliers < 6)
                {
                    range = R99[5, 0] - R99[5, 1];
                    starting_value = R99[5, 0] - adjustment * range;
                    range = R99[6, 0] - R99[6, 1];
                    ending_value = R99[6, 0] - adjustment * range;
                }
                else
                {
                    range = R99[5, 1] - R99[5, 2];
                    starting_value = R99[5, 1] - adjustment * range;
                    range = R99[6, 1] - R99[6, 2];
                    ending_value = R99[6, 1] - adjustment * range;
                }
                result = (n - 450) / 50.0;
                range = ending_value - starting_value;
                return starting_value + range * result;
            }
            else
            {
                if (num_outliers < 6)
                {
                    range = R99[6, 0] - R99[6, 1];
                    starting_value = R99[6, 0] - adjustment * range;
                    range = R99[7, 0] - R99[7, 1];
                    ending_value = R99[7, 0] - adjustment * range;
                }
                else
                {
                    range = R99[6, 1] - R99[6, 2];
                    starting_value = R99[6, 1] - adjustment * range;
                    range = R99[7, 1] - R99[7, 2];
                    ending_value = R99[7, 1] - adjustment * range;
                }
                // This band is 250 wide, so the divisor is 250.0; n=750 returns the row-7 value.
                result = (n - 500) / 250.0;
                range = ending_value - starting_value;
                return starting_value + range * result;
            }
        }



        /// <summary>
        /// Closed-form critical value for large samples. m = n − num_suspected_outliers, p = 1 −
        /// alpha/(2m) and t = Calc.Normal_Quantile(p); the result is t(m − 1) / √((m − 2 + t²)·m).
        /// Example n=1000, one suspect, alpha 0.05: m = 999 and p = 1 − 0.05/1998 ≈ 0.999975.
        /// </summary>
        private static double get_R4(int n, int num_suspected_outliers, double alpha)
        {
            double m = n - num_suspected_outliers;
            double p = 1 - alpha / (2 * m);
            double t = Calc.Normal_Quantile(p);
            double numerator = t * (m - 1);
            double denominator =System.Math.Sqrt((m - 2 + t * t) * m);
            return numerator / denominator;
        }

        /// <summary>
        /// Interpolates a 5% value for 500 ≤ n ≤ 5000 from single entries at n = 500, 750, 1000,
        /// 2000, 3000, 4000 and 5000; it takes no suspect count. Any n outside that range returns
        /// NaN.
        /// </summary>
        private static double get_R95_4(int n)
        {
            double ending_value, starting_value;
            double result, range;
            double[] R95 = {3.86, 3.95, 4.02, 4.20, 4.29, 4.36, 4.41};

            if ((n < 500) || (n > 5000))
            { return double.NaN; }
           
            if (n < 750)
            {
                starting_value = R95[0];
                ending_value = R95[1];
                result = (n - 500) / 250.0;
                range = ending_value - starting_value;
                return starting_value + range * result;
            }

            else if (n < 1000)
            {
                starting_value = R95[1];
                ending_value = R95[2];
                result = (n - 750) / 250.0;
                range = ending_value - starting_value;
                return starting_value + range * result;
            }

            else if (n < 2000)
            {
                starting_value = R95[2];
                ending_value = R95[3];
                // Example n=1500: 4.02 + (4.20 − 4.02)·0.5 = 4.11.
                result = (n - 1000) / 1000.0;
                range = ending_value - starting_value;
                return starting_value + range * result;
            }

            else if (n < 3000)
            {
                starting_value = R95[3];
                ending_value = R95[4];
                result = (n - 2000) / 1000.0;
                range = ending_value - starting_value;
                return starting_value + range * result;
            }
            
            else if (n < 4000)
            {
                starting_value = R95[4];
                ending_value = R95[5];
                result = (n - 3000) / 1000.0;
                range = ending_value - starting_value;
                return starting_value + range * result;
            }
            


            else
            {
                starting_value = R95[5];
                ending_value = R95[6];
                // Covers 4000 ≤ n ≤ 5000; n=5000 gives fraction 1 and 4.41.
                result = (n - 4000) / 1000.0;
                range = ending_value - starting_value;
                return starting_value + range * result;
            }
        }

        /// <summary>
        /// 1% counterpart for 750 ≤ n ≤ 5000. Its first band starts at n=750, so interpolation
        /// begins between R99[1] and R99[2].
        /// </summary>
        private static double get_R99_4(int n)
        {
            double ending_value, starting_value;
            double result, range;
            double[] R99 = {4.22, 4.3, 4.37, 4.54, 4.63, 4.7, 4.75};

            if ((n < 750) || (n > 5000))
            { return double.NaN; }

            if (n < 1000)
            {
                starting_value = R99[1];
                ending_value = R99[2];
                // Example n=875: 4.3 + 0.07·0.5 = 4.335.
                result = (n - 750) / 250.0;
                range = ending_value - starting_value;
                return starting_value + range * result;
            }
            else if (n < 2000)
            {
                starting_value = R99[2];
                ending_value = R99[3];
                result = (n - 1000) / 1000.0;
                range = ending_value - starting_value;
                return starting_value + range * result;
            }
            else if (n < 3000)
            {
                starting_value = R99[3];
                ending_value = R99[4];
                result = (n - 2000) / 1000.0;
                range = ending_value - starting_value;
                return starting_value + range * result;
            }

            else if (n < 4000)
            {
                starting_value = R99[4];
                ending_value = R99[5];
                result = (n - 3000) / 1000.0;
                range = ending_value - starting_value;
                return starting_value + range * result;
            }
 
            else
            {
                starting_value = R99[5];
                ending_value = R99[6];
                // n=5000 gives fraction 1 and 4.75.
                result = (n - 4000) / 1000.0;
                range = ending_value - starting_value;
                return starting_value + range * result;
            }
            
        }
        
    }
}
