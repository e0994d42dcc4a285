/*
 * Supplies Benford's-law reference proportions for first and second digits, turns observed digit
 * counts into proportions and fixed-width strings, and extracts leading digits from numbers. A
 * caller gets digits from the find methods and tallies them into a ten-slot count array indexed by
 * digit. It then compares get_Actual_Percentage_Vector with the matching Benford vector. All
 * methods are static and keep no state.
 */
using System;

namespace ScoutLib
{
    public class BENFORD
    {
        /// <summary>
        /// Reads exactly the first ten counts and divides each by their total. An all-zero array
        /// gives 0/0 and so NaN in every slot. Example: counts totalling 200 with 60 at index 1
        /// give 0.30 there.
        /// </summary>
        public static double[] get_Actual_Percentage_Vector(int[] Count_Vector)
        {
            int i;
            double tot = 0.0;
            double[] Act_Percent = new double[10];
            for (i = 0; i < 10; i++)
            {
                tot = tot + Count_Vector[i];
            }
            for (i = 0; i < 10; i++)
            {
                Act_Percent[i] = Count_Vector[i] / tot;
            }
            return Act_Percent;
        }
        /// <summary>
        /// Index 0 stays zero because a first digit cannot be 0. Indices 1 to 9 hold log10(1 +
        /// 1/d), and these sum to one.
        /// </summary>
        public static double[] get_Benford_First_Digit_Percentage_Vector()
        {
            int i;
            double[] Ben_Percent = new double[10];
            Ben_Percent[0] = 0.00;
            for (i = 1; i < 10; i++)
            {
                Ben_Percent[i] = calc_Benford_Percent(i);
            }
            return Ben_Percent;
        }
        /// <summary>
        /// Dividing natural logs gives log10(1 + 1/d). Example: d = 1 yields log10 2 ≈ 0.30103, and
        /// d = 9 about 0.0458.
        /// </summary>
        private static double calc_Benford_Percent(int d)
        {
            double logterm = Math.Log((1.0 + 1.0 / ((double)d)));
            return (logterm / Math.Log(10.0));
        }
        /// <summary>
        /// Each slot, for second digits 0 to 9, sums nine natural logs of fixed ratios and divides
        /// by ln 10, so each entry is a sum of base-10 logarithms.
        /// </summary>
        public static double[] get_Benford_Second_Digit_Percentage_Vector()
        {
            double[] Ben_Percent = new double[10];
            Ben_Percent[0] = (Math.Log(1.1) + Math.Log(1.05) + Math.Log(1.0333333333333334) + Math.Log(1.025) + Math.Log(1.02) + Math.Log(1.0166666666666666) + Math.Log(1.0142857142857142) + Math.Log(1.0125) + Math.Log(1.011111111111111)) / Math.Log(10.0);
            Ben_Percent[1] = (Math.Log(1.0909090909090908) + Math.Log(1.0476190476190477) + Math.Log(1.032258064516129) + Math.Log(1.024390243902439) + Math.Log(1.0196078431372548) + Math.Log(1.0163934426229508) + Math.Log(1.0140845070422535) + Math.Log(1.0123456790123457) + Math.Log(1.010989010989011)) / Math.Log(10.0);
            Ben_Percent[2] = (Math.Log(1.0833333333333333) + Math.Log(1.0454545454545454) + Math.Log(1.03125) + Math.Log(1.0238095238095237) + Math.Log(1.0192307692307692) + Math.Log(1.0161290322580645) + Math.Log(1.0138888888888888) + Math.Log(1.0121951219512195) + Math.Log(1.0108695652173914)) / Math.Log(10.0);
            Ben_Percent[3] = (Math.Log(1.0769230769230769) + Math.Log(1.0434782608695652) + Math.Log(1.0303030303030303) + Math.Log(1.0232558139534884) + Math.Log(1.0188679245283019) + Math.Log(1.0158730158730158) + Math.Log(1.0136986301369864) + Math.Log(1.0120481927710843) + Math.Log(1.010752688172043)) / Math.Log(10.0);
            Ben_Percent[4] = (Math.Log(1.0714285714285714) + Math.Log(1.0416666666666667) + Math.Log(1.0294117647058822) + Math.Log(1.0227272727272727) + Math.Log(1.0185185185185186) + Math.Log(1.015625) + Math.Log(1.0135135135135136) + Math.Log(1.0119047619047619) + Math.Log(1.0106382978723405)) / Math.Log(10.0);
            Ben_Percent[5] = (Math.Log(1.0666666666666667) + Math.Log(1.04) + Math.Log(1.0285714285714285) + Math.Log(1.0222222222222221) + Math.Log(1.018181818181818) + Math.Log(1.0153846153846153) + Math.Log(1.0133333333333334) + Math.Log(1.011764705882353) + Math.Log(1.0105263157894737)) / Math.Log(10.0);
            Ben_Percent[6] = (Math.Log(1.0625) + Math.Log(1.0384615384615385) + Math.Log(1.0277777777777777) + Math.Log(1.0217391304347827) + Math.Log(1.0178571428571428) + Math.Log(1.0151515151515151) + Math.Log(1.013157894736842) + Math.Log(1.0116279069767442) + Math.Log(1.0104166666666667)) / Math.Log(10.0);
            Ben_Percent[7] = (Math.Log(1.0588235294117647) + Math.Log(1.037037037037037) + Math.Log(1.027027027027027) + Math.Log(1.0212765957446808) + Math.Log(1.0175438596491229) + Math.Log(1.0149253731343284) + Math.Log(1.0129870129870129) + Math.Log(1.0114942528735633) + Math.Log(1.0103092783505154)) / Math.Log(10.0);
            Ben_Percent[8] = (Math.Log(1.0555555555555556) + Math.Log(1.0357142857142858) + Math.Log(1.0263157894736843) + Math.Log(1.0208333333333333) + Math.Log(1.0172413793103448) + Math.Log(1.0147058823529411) + Math.Log(1.0128205128205128) + Math.Log(1.0113636363636365) + Math.Log(1.010204081632653)) / Math.Log(10.0);
            Ben_Percent[9] = (Math.Log(1.0526315789473684) + Math.Log(1.0344827586206897) + Math.Log(1.0256410256410255) + Math.Log(1.0204081632653061) + Math.Log(1.0169491525423728) + Math.Log(1.0144927536231885) + Math.Log(1.0126582278481013) + Math.Log(1.0112359550561798) + Math.Log(1.0101010101010102)) / Math.Log(10.0);
            return Ben_Percent;
        }
        /// <summary>
        /// Labels 0 to n-1 as strings, for display beside the ten-slot vectors.
        /// </summary>
        public static string[] get_Digit_String_Vector(int n)
        {
            string[] temp_Digit_Str = new string[n];
            for (int i = 0; i < n; i++)
            {
                temp_Digit_Str[i] = i.ToString();
            }
            return temp_Digit_Str;
        }
        /// <summary>
        /// Formats the first ten proportions with five decimals. Values at or below 0 or at or
        /// above 1 get fixed strings; NaN fails both tests, so it goes to ToString with the current
        /// culture like the other values.
        /// </summary>
        public static string[] get_Percentage_String_Vector(double[] Percent)
        {
            int i;
            string[] temp_Percent_Str = new string[10];
            for (i = 0; i < 10; i++)
            {
                if (Percent[i] <= 0.0)
                {
                    temp_Percent_Str[i] = "0.00000";
                }
                else if (Percent[i] >= 1.0)
                {
                    temp_Percent_Str[i] = "1.00000";
                }
                else
                {
                    temp_Percent_Str[i] = Percent[i].ToString("F5");
                }
            }
            return temp_Percent_Str;
        }
        /// <summary>
        /// Scales |x| into [1, 10) by powers of ten and truncates. Example: 0.0472 becomes 4.72 and
        /// returns 4. Zero returns 0, which no nonzero input produces.
        /// </summary>
        public static int find_Benford_First_Digit(double x)
        {
            if (x == 0.0)
            {
                return (0);
            }

            if (x < 0.0)
            {
                x = System.Math.Abs(x);
            }

            while (x < 1.0) { x = x * 10.0; }

            while (x >= 10.0) { x = x / 10.0; }

            return ((int)x % 10);
        }
        /// <summary>
        /// Scales |x| into [10, 100) and keeps the ones digit. Example: 0.0472 becomes 47.2, which
        /// gives 47 and then 7; a single digit 5 becomes 50 and gives 0.
        /// </summary>
        public static int find_Benford_Second_Digit(double x)
        {
            if (x == 0.0)
            {
                return 0;
            }

            if (x < 0.0)
            {
                x = System.Math.Abs(x);
            }

            while (x >= 100.0) { x = x / 10.0; }

            while (x < 10.0) { x = x * 10.0; }

            int i;

            i = ((int)x);

            return (i % 10);
        }
        /// <summary>
        /// Same scaling, returning the two-digit prefix from 10 to 99; the modulus leaves it
        /// unchanged. Example: 3815 becomes 38.15 and returns 38.
        /// </summary>
        public static int find_Benford_First_Two_digits(double x)
        {
            if (x == 0.0)
            {
                return 0;
            }

            if (x < 0.0)
            {
                x = System.Math.Abs(x);
            }

            while (x >= 100.0) { x = x / 10.0; }

            while (x < 10.0) { x = x * 10.0; }

            return ((int)x % (100));
        }
    }
}
