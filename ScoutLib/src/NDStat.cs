using System;

namespace ScoutLib
{
    /// <summary>
    /// Statistics of data with nondetects. A detect flag of 1 marks a detected value and a flag of
    /// 0 marks a nondetect, whose value is its detection limit. Counts and nondetect extremes are
    /// handed on to GStat; the detect-only array is the one Transform builds.
    /// </summary>
    public class NDStat
    {
        public static int get_Detect_Count(int n, double[] detects)
        {
            return GStat.calc_Detect_Count(n, detects);
        }

        public static int get_Nondetect_Count(int n, double[] detects)
        {
            return GStat.calc_Nondetect_Count(n, detects);
        }

        /// <summary>
        /// Number of censored values (the nondetects), as a double.
        /// </summary>
        public static double get_Number_of_Censored(int n, double[] detects)
        {
            return (double)GStat.calc_Nondetect_Count(n, detects);
        }

        /// <summary>
        /// Detected values in input order; null when there are none or a value is NaN.
        /// </summary>
        public static double[] get_Detection_Array(int n, double[] data, double[] detects)
        {
            return Transform.get_Observed_Data_Array(n, data, detects);
        }

        /// <summary>
        /// Nondetect values (detection limits) in input order; null when there are none or a value
        /// is NaN.
        /// </summary>
        public static double[] get_Non_Detect_Array(int n, double[] data, double[] detects)
        {
            int i;
            int j = 0;
            int cnt = GStat.calc_Nondetect_Count(n, detects);

            if (cnt <= 0)
                return null;

            double[] ndData = new double[cnt];
            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i]) || Double.IsNaN(detects[i]))
                    return null;
                if (detects[i] < 1.0)
                    ndData[j++] = data[i];
            }
            return ndData;
        }

        public static double calc_Minimum_Nondetect(int n, double[] data, double[] detects)
        {
            return GStat.calc_Minimum_Nondetect(n, data, detects);
        }

        public static double calc_Maximum_Nondetect(int n, double[] data, double[] detects)
        {
            return GStat.calc_Maximum_Nondetect(n, data, detects);
        }

        public static double calc_Minimum_Detect(int n, double[] data, double[] detects)
        {
            double[] detected = get_Detection_Array(n, data, detects);
            if (detected == null)
                return Double.NaN;
            return GStat.calc_Minimum(detected.Length, detected);
        }

        public static double calc_Maximum_Detect(int n, double[] data, double[] detects)
        {
            double[] detected = get_Detection_Array(n, data, detects);
            if (detected == null)
                return Double.NaN;
            return GStat.calc_Maximum(detected.Length, detected);
        }

        public static double calc_Median_Detect(int n, double[] data, double[] detects)
        {
            double[] detected = get_Detection_Array(n, data, detects);
            if (detected == null)
                return Double.NaN;
            return GStat.calc_Median(detected.Length, detected);
        }

        /// <summary>
        /// Mean of the detected values only.
        /// </summary>
        public static double calc_Observed_Mean(int n, double[] data, double[] detects)
        {
            double[] detected = get_Detection_Array(n, data, detects);
            if (detected == null)
                return Double.NaN;
            return GStat.calc_Mean(detected.Length, detected);
        }

        /// <summary>
        /// Sample variance (n - 1 divisor) of the detected values only; NaN with fewer than two.
        /// </summary>
        public static double calc_Observed_Variance(int n, double[] data, double[] detects)
        {
            double[] detected = get_Detection_Array(n, data, detects);
            if (detected == null)
                return Double.NaN;
            return GStat.calc_Variance(detected.Length, detected);
        }

        /// <summary>
        /// Number of detected values above the largest nondetect: the uncensored values to the
        /// right of every detection limit. With no nondetects every value counts; when all are
        /// nondetects, or a value is NaN, the count is 0.
        /// </summary>
        public static int get_Rightmost_Uncensored_Count(int n, double[] data, double[] detects)
        {
            double[] right = get_Rightmost_Uncensored_Array(n, data, detects);
            if (right == null)
                return 0;
            return right.Length;
        }

        /// <summary>
        /// Detected values above the largest nondetect, in input order. With no nondetects all
        /// detected values are returned. Null when there are none or a value is NaN.
        /// </summary>
        public static double[] get_Rightmost_Uncensored_Array(int n, double[] data, double[] detects)
        {
            int i;
            int cnt = 0;

            if (n < 1 || data == null || detects == null)
                return null;

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(data[i]) || Double.IsNaN(detects[i]))
                    return null;
            }

            double maxND = GStat.calc_Maximum_Nondetect(n, data, detects);
            bool noND = Double.IsNaN(maxND);

            for (i = 0; i < n; i++)
            {
                if (detects[i] == 1.0 && (noND || data[i] > maxND))
                    cnt++;
            }
            if (cnt == 0)
                return null;

            double[] right = new double[cnt];
            cnt = 0;
            for (i = 0; i < n; i++)
            {
                if (detects[i] == 1.0 && (noND || data[i] > maxND))
                    right[cnt++] = data[i];
            }
            return right;
        }
    }
}
