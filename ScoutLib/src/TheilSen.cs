/*
 * Theil-Sen trend: the slope is the median of all pairwise slopes, and the intercept passes
 * through the medians. For a confidence interval, Theil_Sen returns the sorted pairwise slopes,
 * and SD_of_S gives the tie-corrected standard deviation of the Mann-Kendall S statistic. C_Alpha
 * scales that by a normal quantile, Theil_Sen_M_Values turns it into two ranks, and the interval
 * routine reads those ranks from the sorted slopes.
 */
using System;

namespace ScoutLib
{
    public class TheilSen
    {
        public static void Theil_Sen(int n, double[] Events, double[] Values, out double Slope,
                                     out double Intercept, out double[] SlopeVec)
        {
            int i, j;
            int k = 0;

            double[] _events = new double[n];
            double[] _values = new double[n];

            SlopeVec = new double[(n * (n - 1) / 2)];

            for (i = 0; i < n; i++)
            {
                _events[i] = Events[i];
                _values[i] = Values[i];
            }

            // Sorting copies of the inputs, with events as the key, leaves the caller's arrays
            // untouched.
            Sort.dualsort(0, (n - 1), _events, _values);

            for (i = 0; i < n; i++)
            {
                for (j = i + 1; j < n; j++)
                {
                    SlopeVec[k] = (_values[j] - _values[i]) / (_events[j] - _events[i]);
                    k++;
                }
            }

            double median_events = GStat.calc_Median(n, _events);
            double median_values = GStat.calc_Median(n, _values);

            Slope = GStat.calc_Median(k, SlopeVec);
            Intercept = median_values - Slope * median_events;
            // The slopes are sorted after the median is taken, so SlopeVec comes back ascending
            // for the interval routine.
            Sort.bobsort(SlopeVec, 0, (SlopeVec.Length - 1));
        }
        public static double C_Alpha(double Alpha, double SD_S)
        {
            double Z = Calc.Normal_Quantile(Alpha);
            return Z * SD_S;
        }

        public static void Theil_Sen_M_Values(int n, double C_Alpha, out double M1, out double M2)
        {
            // For example, n = 10 gives M = 45, and a C_Alpha of 10 gives M1 = 17.5 and M2 = 27.5.
            int M = n * (n - 1) / 2;
            M1 = (M - C_Alpha) / 2.0;
            M2 = (M + C_Alpha) / 2.0;
        }
        public static void Theil_Sen_Slope_Confidence_Interval(double M1, double M2, double[] SlopeVec,
                                                               out double LCL, out double UCL)
        {
            if (SlopeVec == null || SlopeVec.Length == 0)
            {
                LCL = UCL = Double.NaN;
                return;
            }

            // M1 is a 1-based rank, and its fractional part interpolates to the next slope. For
            // example, M1 = 17.5 gives LCL halfway between SlopeVec[16] and SlopeVec[17].
            int m1_low = ((int)M1) - 1;
            if (m1_low < 0) m1_low = 0;
            int m1_high = m1_low + 1;
            if (m1_high >= SlopeVec.Length) m1_high = m1_low;

            double m1_span = SlopeVec[m1_high] - SlopeVec[m1_low];

            int m2_low = ((int)M2) - 1;
            int m2_high = m2_low + 1;
            if (m2_high >= SlopeVec.Length) m2_high = m2_low;

            double m2_span = SlopeVec[m2_high] - SlopeVec[m2_low];

            LCL = SlopeVec[m1_low] + (M1 - ((int)M1)) * m1_span;
            UCL = SlopeVec[m2_low] + (M2 - ((int)M2)) * m2_span;
        }

        public static double SD_of_S(int n, double[] data)
        {
            // Double arithmetic here avoids integer overflow for large n.
            double SigmaS = ((double)n * (n - 1) * (2.0 * n + 5));
            int[] Ties = Calc.get_Ties_Vector(n, data);

            if (Ties == null)
            {
                return System.Math.Sqrt(SigmaS / 18.0);
            }
            else
            {
                // Each tie group of size t subtracts t(t-1)(2t+5) from the numerator before the
                // division by 18.
                int num_ties = Ties.Length;
                double sum = 0;
                int ti;

                for (int i = 0; i < num_ties; i++)
                {
                    ti = Ties[i];
                    sum += (double)(ti) * (ti - 1) * (2.0 * ti + 5);
                }

                return System.Math.Sqrt((SigmaS - sum) / 18.0);
            }
        }
    }
}
