/*
 * Builds running summary vectors from period-ordered values, where slot k of a running vector
 * summarises periods 0 through k. The fixed-arity minimum, mean, maximum and standard-deviation
 * helpers receive the exact prefix values from hand-unrolled ten-slot builders, so those builders
 * stop at ten periods. The composite builders loop over inputs of any length and pass GStat or the
 * local helpers a prefix count. Pooled builders read the four group vectors together. The
 * coefficient-of-variation and upper-limit builders consume mean and deviation vectors, so those
 * must be built first, with the same Exclude setting and the same slot meaning. The class keeps no
 * state, and every vector method allocates and returns a new array.
 */
using System;


namespace ScoutLib
{
    /// <summary>
    /// Static helpers that turn per-period sample values into running summary vectors: minimum,
    /// mean, median, maximum, standard deviation, coefficient of variation and upper confidence
    /// limits. Plain vectors have one slot per period. Composite vectors have one slot per value.
    /// The Exclude overloads pool groups 1, 3 and 4 when Exclude is true, and all four groups when
    /// it is false.
    /// </summary>
    public class NansaStats
    {
        #region Minimum

        /// <summary>
        /// The fixed-arity minimum overloads let the vector builders pass the exact set of values
        /// for each running position without building arrays by hand.
        /// </summary>
        public static double calc_Minimum(double data1, double data2)
        {
            // If either value is NaN, the comparison is false and data2 is returned, so the result
            // depends on argument order.
            return (data1 < data2) ? data1 : data2;
        }


        /// <summary>
        /// Three-value minimum by scan. In this class it is called for single-series slot 2 and for
        /// pooled slot 0 when group 2 is excluded. Unlike the two-value overload, a NaN argument
        /// can never become the result here, because a NaN never passes the strict less-than test
        /// against the running minimum.
        /// </summary>
        public static double calc_Minimum(double data1, double data2, double data3)
        {
            // Packing the arguments into a local array lets one loop shape serve every arity. For
            // 7, 2, 5 the scan lowers min from double.MaxValue to 7, then to 2, and leaves it at 2
            // when 5 fails the test.
            double[] data = { data1, data2, data3 };
            // Starting at double.MaxValue means the first ordinary value always replaces it. NaN
            // entries never pass the < test and are skipped. If every entry is NaN, the result is
            // double.MaxValue, not NaN.
            double min = double.MaxValue;

            for (int i = 0; i < data.Length; i++)
            {
                // Strict less-than keeps the first of two equal values. For doubles this shows
                // only between 0.0 and -0.0, which compare equal, so whichever zero appears first
                // is the one returned.
                if (data[i] < min)
                    min = data[i];
            }
            // Positive infinity is not below double.MaxValue, so an input made only of positive
            // infinities and NaN returns double.MaxValue rather than infinity or NaN.
            return min;
        }


        /// <summary>
        /// Four-value minimum, called for single-series slot 3 and for pooled slot 0 when all four
        /// groups are included. In the pooled call the arguments are period 0 of groups 1 to 4 in
        /// that order.
        /// </summary>
        public static double calc_Minimum(double data1, double data2, double data3, double data4)
        {
            // For 6, 1, 9, 1 the scan moves min from double.MaxValue to 6, then to 1, and keeps
            // the earlier 1 because the later one is not strictly smaller.
            double[] data = { data1, data2, data3, data4 };
            double min = double.MaxValue;

            // The bound is data.Length, so the loop covers exactly the four packed values and
            // never reads past them.
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] < min)
                    min = data[i];
            }
            // The result is one of the four arguments unless none of them compares below
            // double.MaxValue, in which case the starting value comes back.
            return min;
        }


        /// <summary>
        /// Five-value minimum, called only for single-series slot 4 in this class, since every
        /// pooled slot holds a multiple of three or four values.
        /// </summary>
        public static double calc_Minimum(double data1, double data2, double data3, double data4, double data5)
        {
            // For -2, 0, -7, 3, -7 the result is -7. Negative inputs need no special handling
            // because the scan starts from the largest finite double rather than from zero.
            double[] data = { data1, data2, data3, data4, data5 };
            double min = double.MaxValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] < min)
                    min = data[i];
            }
            return min;
        }


        /// <summary>
        /// Six-value minimum, called for single-series slot 5 and for Exclude slot 1. That pooled
        /// slot covers periods 0 and 1 of groups 1, 3 and 4.
        /// </summary>
        public static double calc_Minimum(double data1, double data2, double data3, double data4, double data5, double data6)
        {
            // In the Exclude call the values arrive period by period: groups 1, 3 and 4 for period
            // 0, then the same groups for period 1. The order affects only which of two equal
            // zeros is kept.
            double[] data = { data1, data2, data3, data4, data5, data6 };
            double min = double.MaxValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] < min)
                    min = data[i];
            }
            return min;
        }


        /// <summary>
        /// Seven-value minimum, used for single-series slot 6. Seven is not a multiple of three or
        /// four, so no pooled slot calls it.
        /// </summary>
        public static double calc_Minimum(double data1, double data2, double data3, double data4, double data5, double data6, double data7)
        {
            // A run such as 3, 3, 3, 3, 3, 3, 3 returns 3 after one replacement, because later
            // equal values do not pass the strict test.
            double[] data = { data1, data2, data3, data4, data5, data6, data7 };
            double min = double.MaxValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] < min)
                    min = data[i];
            }
            return min;
        }


        /// <summary>
        /// Eight-value minimum, called for single-series slot 7 and for all-groups slot 1. That
        /// pooled slot covers periods 0 and 1 of all four groups.
        /// </summary>
        public static double calc_Minimum(double data1, double data2, double data3, double data4, double data5, double data6, double data7, double data8)
        {
            // In the all-groups call the eight values are period 0 of groups 1 to 4 followed by
            // period 1 of groups 1 to 4. For 9, 8, 7, 6, 5, 4, 3, 2 the scan lowers min at every
            // step and returns 2.
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8 };
            double min = double.MaxValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] < min)
                    min = data[i];
            }
            return min;
        }


        /// <summary>
        /// Nine-value minimum, called for single-series slot 8 and for Exclude slot 2, which covers
        /// periods 0 to 2 of groups 1, 3 and 4.
        /// </summary>
        public static double calc_Minimum(double data1, double data2, double data3, double data4, double data5, double data6, double data7, double data8, double data9)
        {
            // Nine comparisons are made whatever the values are. The loop has no early exit,
            // because no value can be known to be the smallest until every value has been seen.
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9 };
            double min = double.MaxValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] < min)
                    min = data[i];
            }
            return min;
        }


        /// <summary>
        /// Ten-value minimum, called for single-series slot 9, the last slot. Its result is the
        /// minimum of MeanVec[0..9].
        /// </summary>
        public static double calc_Minimum(double data1, double data2, double data3, double data4, double data5,
                    double data6, double data7, double data8, double data9, double data10)
        {
            // Because the ten values are passed individually, each call builds a fresh ten-element
            // array. Across one single-series vector, the scanning overloads allocate arrays of
            // sizes 3 to 10.
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9, data10 };
            double min = double.MaxValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] < min)
                    min = data[i];
            }
            return min;
        }


        /// <summary>
        /// Twelve-value minimum shared by two pooled slots: Exclude slot 3, which is four periods
        /// of three groups, and all-groups slot 2, which is three periods of four groups.
        /// </summary>
        public static double calc_Minimum(double data1, double data2, double data3, double data4, double data5,
                    double data6, double data7, double data8, double data9, double data10,
                    double data11, double data12)
        {
            // The array literal lists the arguments in parameter order, so the first value scanned
            // is the first value passed.
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9, data10,
                    data11, data12 };
            double min = double.MaxValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] < min)
                    min = data[i];
            }
            return min;
        }


        /// <summary>
        /// Fifteen-value minimum for Exclude slot 4, which pools periods 0 to 4 of groups 1, 3 and
        /// 4.
        /// </summary>
        public static double calc_Minimum(double data1, double data2, double data3, double data4, double data5,
                    double data6, double data7, double data8, double data9, double data10,
                    double data11, double data12, double data13, double data14, double data15)
        {
            // For fifteen values that are all 4.5, min drops once from double.MaxValue to 4.5 and
            // the function returns 4.5.
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9, data10,
                    data11, data12, data13, data14, data15};
            double min = double.MaxValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] < min)
                    min = data[i];
            }
            return min;
        }


        /// <summary>
        /// Sixteen-value minimum for all-groups slot 3, which pools periods 0 to 3 of all four
        /// groups.
        /// </summary>
        public static double calc_Minimum(double data1, double data2, double data3, double data4, double data5,
                    double data6, double data7, double data8, double data9, double data10,
                    double data11, double data12, double data13, double data14, double data15,
                    double data16)
        {
            // Over a full pooled minimum vector this overload family allocates ten arrays, one per
            // slot, of 3 to 30 or 4 to 40 elements depending on Exclude.
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9, data10,
                    data11, data12, data13, data14, data15, data16};
            double min = double.MaxValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] < min)
                    min = data[i];
            }
            return min;
        }


        /// <summary>
        /// Eighteen-value minimum for Exclude slot 5, which pools periods 0 to 5 of groups 1, 3 and
        /// 4.
        /// </summary>
        public static double calc_Minimum(double data1, double data2, double data3, double data4, double data5,
                    double data6, double data7, double data8, double data9, double data10,
                    double data11, double data12, double data13, double data14, double data15,
                    double data16, double data17, double data18)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9, data10,
                    data11, data12, data13, data14, data15, data16, data17, data18};
            double min = double.MaxValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] < min)
                    min = data[i];
            }
            return min;
        }


        /// <summary>
        /// Twenty-value minimum for all-groups slot 4, which pools periods 0 to 4 of all four
        /// groups.
        /// </summary>
        public static double calc_Minimum(double data1, double data2, double data3, double data4, double data5,
                    double data6, double data7, double data8, double data9, double data10,
                    double data11, double data12, double data13, double data14, double data15,
                    double data16, double data17, double data18, double data19, double data20)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9, data10,
                    data11, data12, data13, data14, data15, data16, data17, data18, data19, data20};
            double min = double.MaxValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] < min)
                    min = data[i];
            }
            return min;
        }

        /// <summary>
        /// Twenty-one-value minimum for Exclude slot 6, which pools periods 0 to 6 of groups 1, 3
        /// and 4.
        /// </summary>
        public static double calc_Minimum(double data1, double data2, double data3, double data4, double data5,
                    double data6, double data7, double data8, double data9, double data10,
                    double data11, double data12, double data13, double data14, double data15,
                    double data16, double data17, double data18, double data19, double data20,
                    double data21)
        {
            // A NaN anywhere among the twenty-one values is skipped. The slot is NaN-free unless
            // every value fails the test, in which case double.MaxValue is returned.
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9, data10,
                    data11, data12, data13, data14, data15, data16, data17, data18, data19, data20,
                    data21};
            double min = double.MaxValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] < min)
                    min = data[i];
            }
            return min;
        }


        /// <summary>
        /// Twenty-four-value minimum, called by two pooled slots: Exclude slot 7, which is eight
        /// periods times three groups, and all-groups slot 5, which is six periods times four
        /// groups.
        /// </summary>
        public static double calc_Minimum(double data1, double data2, double data3, double data4, double data5,
                    double data6, double data7, double data8, double data9, double data10,
                    double data11, double data12, double data13, double data14, double data15,
                    double data16, double data17, double data18, double data19, double data20,
                    double data21, double data22, double data23, double data24)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9, data10,
                    data11, data12, data13, data14, data15, data16, data17, data18, data19, data20,
                    data21, data22, data23, data24};
            double min = double.MaxValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] < min)
                    min = data[i];
            }
            return min;
        }

        /// <summary>
        /// Twenty-seven-value minimum for Exclude slot 8, which pools periods 0 to 8 of groups 1, 3
        /// and 4.
        /// </summary>
        public static double calc_Minimum(double data1, double data2, double data3, double data4, double data5,
                    double data6, double data7, double data8, double data9, double data10,
                    double data11, double data12, double data13, double data14, double data15,
                    double data16, double data17, double data18, double data19, double data20,
                    double data21, double data22, double data23, double data24, double data25,
                    double data26, double data27)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9, data10,
                    data11, data12, data13, data14, data15, data16, data17, data18, data19, data20,
                    data21, data22, data23, data24, data25, data26, data27};
            double min = double.MaxValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] < min)
                    min = data[i];
            }
            return min;
        }


        /// <summary>
        /// Twenty-eight-value minimum for all-groups slot 6, which pools periods 0 to 6 of all four
        /// groups.
        /// </summary>
        public static double calc_Minimum(double data1, double data2, double data3, double data4, double data5,
                    double data6, double data7, double data8, double data9, double data10,
                    double data11, double data12, double data13, double data14, double data15,
                    double data16, double data17, double data18, double data19, double data20,
                    double data21, double data22, double data23, double data24, double data25,
                    double data26, double data27, double data28)
        {
            // If every group recorded the same value in every period, say 4, the scan lowers min
            // once to 4 and returns it unchanged.
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9, data10,
                    data11, data12, data13, data14, data15, data16, data17, data18, data19, data20,
                    data21, data22, data23, data24, data25, data26, data27, data28};
            double min = double.MaxValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] < min)
                    min = data[i];
            }
            return min;
        }

        /// <summary>
        /// Thirty-value minimum for Exclude slot 9, the last pooled slot when group 2 is left out.
        /// It is the minimum over the whole ten-period span of three groups.
        /// </summary>
        public static double calc_Minimum(double data1, double data2, double data3, double data4, double data5,
                    double data6, double data7, double data8, double data9, double data10,
                    double data11, double data12, double data13, double data14, double data15,
                    double data16, double data17, double data18, double data19, double data20,
                    double data21, double data22, double data23, double data24, double data25,
                    double data26, double data27, double data28, double data29, double data30)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9, data10,
                    data11, data12, data13, data14, data15, data16, data17, data18, data19, data20,
                    data21, data22, data23, data24, data25, data26, data27, data28, data29, data30};
            double min = double.MaxValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] < min)
                    min = data[i];
            }
            return min;
        }


        /// <summary>
        /// Thirty-two-value minimum for all-groups slot 7, which pools periods 0 to 7 of all four
        /// groups.
        /// </summary>
        public static double calc_Minimum(double data1, double data2, double data3, double data4, double data5,
                    double data6, double data7, double data8, double data9, double data10,
                    double data11, double data12, double data13, double data14, double data15,
                    double data16, double data17, double data18, double data19, double data20,
                    double data21, double data22, double data23, double data24, double data25,
                    double data26, double data27, double data28, double data29, double data30,
                    double data31, double data32)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9, data10,
                    data11, data12, data13, data14, data15, data16, data17, data18, data19, data20,
                    data21, data22, data23, data24, data25, data26, data27, data28, data29, data30,
                    data31, data32};
            double min = double.MaxValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] < min)
                    min = data[i];
            }
            return min;
        }

        /// <summary>
        /// Thirty-six-value minimum for all-groups slot 8, which pools periods 0 to 8 of all four
        /// groups.
        /// </summary>
        public static double calc_Minimum(double data1, double data2, double data3, double data4, double data5,
                    double data6, double data7, double data8, double data9, double data10,
                    double data11, double data12, double data13, double data14, double data15,
                    double data16, double data17, double data18, double data19, double data20,
                    double data21, double data22, double data23, double data24, double data25,
                    double data26, double data27, double data28, double data29, double data30,
                    double data31, double data32, double data33, double data34, double data35,
                    double data36)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9, data10,
                    data11, data12, data13, data14, data15, data16, data17, data18, data19, data20,
                    data21, data22, data23, data24, data25, data26, data27, data28, data29, data30,
                    data31, data32, data33, data34, data35, data36};
            double min = double.MaxValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] < min)
                    min = data[i];
            }
            return min;
        }


        /// <summary>
        /// Forty-value minimum for all-groups slot 9. This is the widest overload in the family and
        /// covers every value the all-groups branch reads.
        /// </summary>
        public static double calc_Minimum(double data1, double data2, double data3, double data4, double data5,
                    double data6, double data7, double data8, double data9, double data10,
                    double data11, double data12, double data13, double data14, double data15,
                    double data16, double data17, double data18, double data19, double data20,
                    double data21, double data22, double data23, double data24, double data25,
                    double data26, double data27, double data28, double data29, double data30,
                    double data31, double data32, double data33, double data34, double data35,
                    double data36, double data37, double data38, double data39, double data40)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9, data10,
                    data11, data12, data13, data14, data15, data16, data17, data18, data19, data20,
                    data21, data22, data23, data24, data25, data26, data27, data28, data29, data30,
                    data31, data32, data33, data34, data35, data36, data37, data38, data39, data40};
            double min = double.MaxValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] < min)
                    min = data[i];
            }
            // If all forty pooled values are NaN, the slot receives double.MaxValue. The pooled
            // mean treats the same input differently: a single NaN makes its slot NaN.
            return min;
        }


        /// <summary>
        /// Running minimum over the first ten values: slot k holds the minimum of MeanVec[0..k].
        /// MeanVec must hold at least ten values, or the indexing throws. For example, {5, 3, 4,
        /// ...} gives {5, 3, 3, ...}.
        /// </summary>
        public static double[] get_Minimum_Vector(double[] MeanVec)
        {
            // The output is ten slots long however long MeanVec is, and values past index 9 have
            // no effect on it.
            double[] MinVec = new double[10];

            // A minimum over one value is that value, so slot 0 is a copy.
            MinVec[0] = MeanVec[0];

            // Slot 1 goes through the two-value overload. calc_Minimum(NaN, 4) returns 4 while
            // calc_Minimum(4, NaN) returns NaN, so whether a NaN shows here depends on its
            // position.
            MinVec[1] = calc_Minimum(MeanVec[0], MeanVec[1]);

            // From slot 2 on, the scanning overloads skip NaN. For {NaN, 4, 1, ...} the slots read
            // NaN, 4, 1, and no later slot can return to NaN.
            MinVec[2] = calc_Minimum(MeanVec[0], MeanVec[1], MeanVec[2]);

            // Each slot rescans its whole prefix instead of comparing the new value with the
            // previous slot, so slot k costs k + 1 comparisons and the vector costs 54 in total.
            MinVec[3] = calc_Minimum(MeanVec[0], MeanVec[1], MeanVec[2], MeanVec[3]);

            MinVec[4] = calc_Minimum(MeanVec[0], MeanVec[1], MeanVec[2], MeanVec[3], MeanVec[4]);

            MinVec[5] = calc_Minimum(MeanVec[0], MeanVec[1], MeanVec[2], MeanVec[3], MeanVec[4],
                                                MeanVec[5]);
            MinVec[6] = calc_Minimum(MeanVec[0], MeanVec[1], MeanVec[2], MeanVec[3], MeanVec[4],
                                                MeanVec[5], MeanVec[6]);

            MinVec[7] = calc_Minimum(MeanVec[0], MeanVec[1], MeanVec[2], MeanVec[3], MeanVec[4],
                                                MeanVec[5], MeanVec[6], MeanVec[7]);


            MinVec[8] = calc_Minimum(MeanVec[0], MeanVec[1], MeanVec[2], MeanVec[3], MeanVec[4],
                                                MeanVec[5], MeanVec[6], MeanVec[7], MeanVec[8]);

            // For {5, 3, 4, 2, 6, 6, 6, 6, 6, 1} the slots are 5, 3, 3, 2, 2, 2, 2, 2, 2, 1.
            MinVec[9] = calc_Minimum(MeanVec[0], MeanVec[1], MeanVec[2], MeanVec[3], MeanVec[4],
                                                MeanVec[5], MeanVec[6], MeanVec[7], MeanVec[8],
                                                MeanVec[9]);
            return MinVec;
        }

        /// <summary>
        /// Running minimum over the whole input, with one slot per element. The output is as long
        /// as MeanVec, which must hold at least one value, because slot 0 is read unconditionally.
        /// </summary>
        public static double[] get_Composite_Minimum_Vector(double[] MeanVec)
        {
            int j;
            // A null MeanVec fails here with NullReferenceException, before any output is
            // allocated.
            int num = MeanVec.Length;
            // The output is as long as the input, so a 30- or 40-value interleaved vector from
            // get_Composite_Mean_Vector yields 30 or 40 running slots.
            double[] MinVec = new double[num];

            // Slot 0 is copied so that the loop can start at 1. An empty MeanVec throws
            // IndexOutOfRangeException on this line.
            MinVec[0] = MeanVec[0];

            // The last iteration has j = num - 1 and asks for all num values, so the final slot
            // covers the whole input.
            for (j = 1; j < num; j++)
            {
                // The j + 1 argument is the count of leading values to include, so slot j covers
                // MeanVec[0..j].
                MinVec[j] = GStat.calc_Minimum(j + 1, MeanVec);
            }
            return MinVec;
        }

        /// <summary>
        /// Pooled running minimum across groups. Slot k covers periods 0..k of every included
        /// group. Each group vector must hold at least ten values.
        /// </summary>
        public static double[] get_Minimum_Vector(bool Exclude,
                                                double[] Mean1Vec, double[] Mean2Vec,
                                                double[] Mean3Vec, double[] Mean4Vec)
        {

            // In the Exclude branch Mean2Vec is never read, so it may be null there. Every vector
            // that is read must have at least ten elements, or a slot throws partway through.
            double[] MinVec = new double[10];

            // Exclude selects the branch once for the whole call, so no slot mixes the three-group
            // and four-group pooling rules.
            if (Exclude)
            {
                // With Exclude set, group 2 is left out, so slot k pools 3 × (k + 1) values. For
                // example, slot 0 pools 3 values and slot 9 pools 30.
                MinVec[0] = calc_Minimum(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0]);

                // Slot 1 adds period 1 of groups 1, 3 and 4 to the period-0 values. The six
                // arguments go to the six-value scan, which skips NaN.
                MinVec[1] = calc_Minimum(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0],
                                        Mean1Vec[1], Mean3Vec[1], Mean4Vec[1]);

                // Slot 2 reaches the nine-value overload. For periods 0 to 2 holding 8, 6, 7 / 5,
                // 9, 4 / 3, 7, 6, the result is 3.
                MinVec[2] = calc_Minimum(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0],
                                        Mean1Vec[1], Mean3Vec[1], Mean4Vec[1],
                                        Mean1Vec[2], Mean3Vec[2], Mean4Vec[2]);

                MinVec[3] = calc_Minimum(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean3Vec[3], Mean4Vec[3]);
                // Slot 4 passes fifteen values, so the fifteen-value overload is chosen. The
                // argument lists grow by three values per slot in this branch.
                MinVec[4] = calc_Minimum(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean3Vec[3], Mean4Vec[3],
                                            Mean1Vec[4], Mean3Vec[4], Mean4Vec[4]);

                MinVec[5] = calc_Minimum(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean3Vec[3], Mean4Vec[3],
                                            Mean1Vec[4], Mean3Vec[4], Mean4Vec[4],
                                            Mean1Vec[5], Mean3Vec[5], Mean4Vec[5]);
                MinVec[6] = calc_Minimum(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean3Vec[3], Mean4Vec[3],
                                            Mean1Vec[4], Mean3Vec[4], Mean4Vec[4],
                                            Mean1Vec[5], Mean3Vec[5], Mean4Vec[5],
                                            Mean1Vec[6], Mean3Vec[6], Mean4Vec[6]);
                MinVec[7] = calc_Minimum(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean3Vec[3], Mean4Vec[3],
                                            Mean1Vec[4], Mean3Vec[4], Mean4Vec[4],
                                            Mean1Vec[5], Mean3Vec[5], Mean4Vec[5],
                                            Mean1Vec[6], Mean3Vec[6], Mean4Vec[6],
                                            Mean1Vec[7], Mean3Vec[7], Mean4Vec[7]);
                MinVec[8] = calc_Minimum(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean3Vec[3], Mean4Vec[3],
                                            Mean1Vec[4], Mean3Vec[4], Mean4Vec[4],
                                            Mean1Vec[5], Mean3Vec[5], Mean4Vec[5],
                                            Mean1Vec[6], Mean3Vec[6], Mean4Vec[6],
                                            Mean1Vec[7], Mean3Vec[7], Mean4Vec[7],
                                            Mean1Vec[8], Mean3Vec[8], Mean4Vec[8]);
                // Slot 9 takes all thirty values, periods 0 to 9 of the three included groups.
                MinVec[9] = calc_Minimum(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean3Vec[3], Mean4Vec[3],
                                            Mean1Vec[4], Mean3Vec[4], Mean4Vec[4],
                                            Mean1Vec[5], Mean3Vec[5], Mean4Vec[5],
                                            Mean1Vec[6], Mean3Vec[6], Mean4Vec[6],
                                            Mean1Vec[7], Mean3Vec[7], Mean4Vec[7],
                                            Mean1Vec[8], Mean3Vec[8], Mean4Vec[8],
                                            Mean1Vec[9], Mean3Vec[9], Mean4Vec[9]);
            }
            else
            {
                // With all four groups, slot k pools 4 × (k + 1) values, up to 40 at slot 9. This
                // is the largest overload provided, so the ten-period limit follows from it.
                MinVec[0] = calc_Minimum(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0]);

                // Slot 1 pools periods 0 and 1 of all four groups, eight values in all, so the
                // eight-value overload is used.
                MinVec[1] = calc_Minimum(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0],
                                        Mean1Vec[1], Mean2Vec[1], Mean3Vec[1], Mean4Vec[1]);

                MinVec[2] = calc_Minimum(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0],
                                        Mean1Vec[1], Mean2Vec[1], Mean3Vec[1], Mean4Vec[1],
                                        Mean1Vec[2], Mean2Vec[2], Mean3Vec[2], Mean4Vec[2]);

                // Slot 3 pools sixteen values, periods 0 to 3 of each group. The argument lists
                // grow by four values per slot in this branch.
                MinVec[3] = calc_Minimum(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean2Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean2Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean2Vec[3], Mean3Vec[3], Mean4Vec[3]);
                MinVec[4] = calc_Minimum(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean2Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean2Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean2Vec[3], Mean3Vec[3], Mean4Vec[3],
                                            Mean1Vec[4], Mean2Vec[4], Mean3Vec[4], Mean4Vec[4]);

                MinVec[5] = calc_Minimum(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean2Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean2Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean2Vec[3], Mean3Vec[3], Mean4Vec[3],
                                            Mean1Vec[4], Mean2Vec[4], Mean3Vec[4], Mean4Vec[4],
                                            Mean1Vec[5], Mean2Vec[5], Mean3Vec[5], Mean4Vec[5]);
                MinVec[6] = calc_Minimum(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean2Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean2Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean2Vec[3], Mean3Vec[3], Mean4Vec[3],
                                            Mean1Vec[4], Mean2Vec[4], Mean3Vec[4], Mean4Vec[4],
                                            Mean1Vec[5], Mean2Vec[5], Mean3Vec[5], Mean4Vec[5],
                                            Mean1Vec[6], Mean2Vec[6], Mean3Vec[6], Mean4Vec[6]);
                MinVec[7] = calc_Minimum(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean2Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean2Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean2Vec[3], Mean3Vec[3], Mean4Vec[3],
                                            Mean1Vec[4], Mean2Vec[4], Mean3Vec[4], Mean4Vec[4],
                                            Mean1Vec[5], Mean2Vec[5], Mean3Vec[5], Mean4Vec[5],
                                            Mean1Vec[6], Mean2Vec[6], Mean3Vec[6], Mean4Vec[6],
                                            Mean1Vec[7], Mean2Vec[7], Mean3Vec[7], Mean4Vec[7]);
                MinVec[8] = calc_Minimum(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean2Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean2Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean2Vec[3], Mean3Vec[3], Mean4Vec[3],
                                            Mean1Vec[4], Mean2Vec[4], Mean3Vec[4], Mean4Vec[4],
                                            Mean1Vec[5], Mean2Vec[5], Mean3Vec[5], Mean4Vec[5],
                                            Mean1Vec[6], Mean2Vec[6], Mean3Vec[6], Mean4Vec[6],
                                            Mean1Vec[7], Mean2Vec[7], Mean3Vec[7], Mean4Vec[7],
                                            Mean1Vec[8], Mean2Vec[8], Mean3Vec[8], Mean4Vec[8]);
                // Slot 9 pools all forty values, periods 0 to 9 of groups 1 to 4.
                MinVec[9] = calc_Minimum(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean2Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean2Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean2Vec[3], Mean3Vec[3], Mean4Vec[3],
                                            Mean1Vec[4], Mean2Vec[4], Mean3Vec[4], Mean4Vec[4],
                                            Mean1Vec[5], Mean2Vec[5], Mean3Vec[5], Mean4Vec[5],
                                            Mean1Vec[6], Mean2Vec[6], Mean3Vec[6], Mean4Vec[6],
                                            Mean1Vec[7], Mean2Vec[7], Mean3Vec[7], Mean4Vec[7],
                                            Mean1Vec[8], Mean2Vec[8], Mean3Vec[8], Mean4Vec[8],
                                            Mean1Vec[9], Mean2Vec[9], Mean3Vec[9], Mean4Vec[9]);
            }
            // Each pooled slot's argument list contains all of the previous slot's values and
            // every pooled call uses a scanning overload, so the returned vector never increases
            // from one slot to the next.
            return MinVec;
        }



        #endregion

        #region Mean


        /// <summary>
        /// Returns the mean of the given data, or <see cref="double.NaN"/> if there is not enough data.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static double calc_Mean(double[] data)
        {
            // A null array yields NaN rather than throwing, so callers can chain results without a
            // guard.
            if (data == null) return double.NaN;

            int i;
            // j is both the loop bound and the divisor, so the count that is summed and the count
            // that divides always agree.
            int j = data.Length;
            double sum = 0.0;

            // An array length is never negative. An empty array reaches the final division as 0.0
            // / 0, which gives NaN, so empty input still returns NaN.
            if (j < 0) return double.NaN;

            // The loop can return early: for {1, NaN, 3} it returns NaN at index 1 and never reads
            // index 2. Infinite values are not rejected, so {1, infinity} gives infinity and
            // {infinity, -infinity} gives NaN.
            for (i = 0; i < j; i++)
            {
                // One NaN sample makes the whole mean NaN. A partial mean over fewer values is
                // never returned.
                if (double.IsNaN(data[i]))
                {
                    return double.NaN;
                }
                else
                {
                    // For {1, 5, 6} the sum grows 1, 6, 12, and the result is 12 / 3 = 4.
                    sum = sum + data[i];
                }
            }
            // This is a plain sum divided by the count. Very large values can overflow the sum to
            // infinity before the division.
            return ((sum / j));
        }

        /// <summary>
        /// The fixed-arity mean overloads wrap their arguments in an array so that all of them
        /// share the NaN and empty rules of calc_Mean(double[]).
        /// </summary>
        public static double calc_Mean(double data1, double data2)
        {
            // For 3 and 8 this gives 5.5. The two-value form is used for single-series slot 1.
            double[] data = { data1, data2 };
            // Because this delegates to the array overload, a NaN in either argument makes the
            // result NaN. calc_Minimum(double, double) behaves differently: there a NaN first
            // argument is passed over.
            double mean = calc_Mean(data);
            return mean;
        }

        /// <summary>
        /// Three-value mean for single-series slot 2 and for Exclude pooled slot 0. For 2, 5 and 8
        /// it returns 5.
        /// </summary>
        public static double calc_Mean(double data1, double data2, double data3)
        {
            double[] data = { data1, data2, data3 };
            double mean = calc_Mean(data);
            return mean;
        }

        /// <summary>
        /// Four-value mean for single-series slot 3 and for all-groups pooled slot 0. For 1, 2, 3
        /// and 6 it returns 3.
        /// </summary>
        public static double calc_Mean(double data1, double data2, double data3, double data4)
        {
            double[] data = { data1, data2, data3, data4 };
            double mean = calc_Mean(data);
            return mean;
        }

        /// <summary>
        /// Five-value mean, called only for single-series slot 4 in this class.
        /// </summary>
        public static double calc_Mean(double data1, double data2, double data3, double data4,
                double data5)
        {
            double[] data = { data1, data2, data3, data4, data5 };
            double mean = calc_Mean(data);
            return mean;
        }

        /// <summary>
        /// Six-value mean for single-series slot 5 and for Exclude slot 1, which covers periods 0
        /// and 1 of three groups.
        /// </summary>
        public static double calc_Mean(double data1, double data2, double data3, double data4,
                double data5, double data6)
        {
            double[] data = { data1, data2, data3, data4, data5, data6 };
            double mean = calc_Mean(data);
            return mean;
        }

        /// <summary>
        /// Seven-value mean for single-series slot 6. For 1 to 7 it returns 28 / 7 = 4.
        /// </summary>
        public static double calc_Mean(double data1, double data2, double data3, double data4,
                double data5, double data6, double data7)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7 };
            double mean = calc_Mean(data);
            return mean;
        }

        /// <summary>
        /// Eight-value mean for single-series slot 7 and for all-groups slot 1, which covers
        /// periods 0 and 1 of four groups.
        /// </summary>
        public static double calc_Mean(double data1, double data2, double data3, double data4,
                double data5, double data6, double data7, double data8)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8 };
            double mean = calc_Mean(data);
            return mean;
        }

        /// <summary>
        /// Nine-value mean for single-series slot 8 and for Exclude slot 2, which covers periods 0
        /// to 2 of three groups.
        /// </summary>
        public static double calc_Mean(double data1, double data2, double data3, double data4,
                double data5, double data6, double data7, double data8, double data9)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9 };
            double mean = calc_Mean(data);
            return mean;
        }

        /// <summary>
        /// Ten-value mean for single-series slot 9. For the values 1 to 10 it returns 55 / 10 =
        /// 5.5.
        /// </summary>
        public static double calc_Mean(double data1, double data2, double data3, double data4,
                double data5, double data6, double data7, double data8, double data9,
                double data10)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9,
                        data10 };
            double mean = calc_Mean(data);
            return mean;
        }

        /// <summary>
        /// Twelve-value mean shared by Exclude slot 3 and all-groups slot 2. Both pool twelve
        /// values, from different numbers of periods.
        /// </summary>
        public static double calc_Mean(double data1, double data2, double data3, double data4,
                double data5, double data6, double data7, double data8, double data9,
                double data10, double data11, double data12)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9,
                        data10, data11, data12 };
            double mean = calc_Mean(data);
            return mean;
        }

        /// <summary>
        /// Fifteen-value mean for Exclude slot 4, which covers periods 0 to 4 of three groups.
        /// </summary>
        public static double calc_Mean(double data1, double data2, double data3, double data4,
                double data5, double data6, double data7, double data8, double data9,
                double data10, double data11, double data12, double data13, double data14,
                double data15)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9,
                        data10, data11, data12, data13, data14, data15};
            double mean = calc_Mean(data);
            return mean;
        }


        /// <summary>
        /// Sixteen-value mean for all-groups slot 3, which covers periods 0 to 3 of four groups.
        /// </summary>
        public static double calc_Mean(double data1, double data2, double data3, double data4,
                double data5, double data6, double data7, double data8, double data9,
                double data10, double data11, double data12, double data13, double data14,
                double data15, double data16)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9,
                        data10, data11, data12, data13, data14, data15, data16};
            double mean = calc_Mean(data);
            return mean;
        }

        /// <summary>
        /// Eighteen-value mean for Exclude slot 5, which covers periods 0 to 5 of three groups.
        /// </summary>
        public static double calc_Mean(double data1, double data2, double data3, double data4,
                double data5, double data6, double data7, double data8, double data9,
                double data10, double data11, double data12, double data13, double data14,
                double data15, double data16, double data17, double data18)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9,
                        data10, data11, data12, data13, data14, data15, data16, data17, data18};
            double mean = calc_Mean(data);
            return mean;
        }

        /// <summary>
        /// Twenty-value mean for all-groups slot 4, which covers periods 0 to 4 of four groups.
        /// </summary>
        public static double calc_Mean(double data1, double data2, double data3, double data4,
                double data5, double data6, double data7, double data8, double data9,
                double data10, double data11, double data12, double data13, double data14,
                double data15, double data16, double data17, double data18, double data19,
                double data20)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9,
                        data10, data11, data12, data13, data14, data15, data16, data17, data18,
                        data19, data20};
            double mean = calc_Mean(data);
            return mean;
        }

        /// <summary>
        /// Twenty-one-value mean for Exclude slot 6, which covers periods 0 to 6 of three groups.
        /// </summary>
        public static double calc_Mean(double data1, double data2, double data3, double data4,
                double data5, double data6, double data7, double data8, double data9,
                double data10, double data11, double data12, double data13, double data14,
                double data15, double data16, double data17, double data18, double data19,
                double data20, double data21)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9,
                        data10, data11, data12, data13, data14, data15, data16, data17, data18,
                        data19, data20, data21};
            double mean = calc_Mean(data);
            return mean;
        }

        /// <summary>
        /// Twenty-four-value mean shared by Exclude slot 7 and all-groups slot 5.
        /// </summary>
        public static double calc_Mean(double data1, double data2, double data3, double data4,
                double data5, double data6, double data7, double data8, double data9,
                double data10, double data11, double data12, double data13, double data14,
                double data15, double data16, double data17, double data18, double data19,
                double data20, double data21, double data22, double data23, double data24)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9,
                        data10, data11, data12, data13, data14, data15, data16, data17, data18,
                        data19, data20, data21, data22, data23, data24};
            double mean = calc_Mean(data);
            return mean;
        }

        /// <summary>
        /// Twenty-seven-value mean for Exclude slot 8, which covers periods 0 to 8 of three groups.
        /// </summary>
        public static double calc_Mean(double data1, double data2, double data3, double data4,
                double data5, double data6, double data7, double data8, double data9,
                double data10, double data11, double data12, double data13, double data14,
                double data15, double data16, double data17, double data18, double data19,
                double data20, double data21, double data22, double data23, double data24,
                double data25, double data26, double data27)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9,
                        data10, data11, data12, data13, data14, data15, data16, data17, data18,
                        data19, data20, data21, data22, data23, data24, data25, data26, data27};
            double mean = calc_Mean(data);
            return mean;
        }

        /// <summary>
        /// Twenty-eight-value mean for all-groups slot 6, which covers periods 0 to 6 of four
        /// groups.
        /// </summary>
        public static double calc_Mean(double data1, double data2, double data3, double data4,
                double data5, double data6, double data7, double data8, double data9,
                double data10, double data11, double data12, double data13, double data14,
                double data15, double data16, double data17, double data18, double data19,
                double data20, double data21, double data22, double data23, double data24,
                double data25, double data26, double data27, double data28)
        {
            // The element order differs from the parameter order here. A mean does not depend on
            // order, so the result is unaffected.
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9,
                        data28, data10, data11, data12, data13, data14, data15, data16, data17,
                        data18, data19, data20, data21, data22, data23, data24, data25, data26,
                        data27};
            double mean = calc_Mean(data);
            return mean;
        }

        /// <summary>
        /// Thirty-value mean for Exclude slot 9, the last slot when group 2 is left out.
        /// </summary>
        public static double calc_Mean(double data1, double data2, double data3, double data4,
                double data5, double data6, double data7, double data8, double data9,
                double data10, double data11, double data12, double data13, double data14,
                double data15, double data16, double data17, double data18, double data19,
                double data20, double data21, double data22, double data23, double data24,
                double data25, double data26, double data27, double data28, double data29,
                double data30)
        {
            double[] data = {  data1, data2, data3, data4, data5, data6, data7, data8, data9,
                        data10, data11, data12, data13, data14, data15, data16, data17, data18,
                        data19, data20, data21, data22, data23, data24, data25, data26, data27,
                        data28, data29, data30};
            double mean = calc_Mean(data);
            return mean;
        }

        /// <summary>
        /// Thirty-two-value mean for all-groups slot 7, which covers periods 0 to 7 of four groups.
        /// </summary>
        public static double calc_Mean(double data1, double data2, double data3, double data4,
                double data5, double data6, double data7, double data8, double data9,
                double data10, double data11, double data12, double data13, double data14,
                double data15, double data16, double data17, double data18, double data19,
                double data20, double data21, double data22, double data23, double data24,
                double data25, double data26, double data27, double data28, double data29,
                double data30, double data31, double data32)
        {
            double[] data = {  data1, data2, data3, data4, data5, data6, data7, data8, data9,
                        data10, data11, data12, data13, data14, data15, data16, data17, data18,
                        data19, data20, data21, data22, data23, data24, data25, data26, data27,
                        data28, data29, data30, data31, data32};
            double mean = calc_Mean(data);
            return mean;
        }

        /// <summary>
        /// Thirty-six-value mean for all-groups slot 8, which covers periods 0 to 8 of four groups.
        /// </summary>
        public static double calc_Mean(double data1, double data2, double data3, double data4,
                double data5, double data6, double data7, double data8, double data9,
                double data10, double data11, double data12, double data13, double data14,
                double data15, double data16, double data17, double data18, double data19,
                double data20, double data21, double data22, double data23, double data24,
                double data25, double data26, double data27, double data28, double data29,
                double data30, double data31, double data32, double data33, double data34,
                double data35, double data36)
        {
            double[] data = {  data1, data2, data3, data4, data5, data6, data7, data8, data9,
                        data10, data11, data12, data13, data14, data15, data16, data17, data18,
                        data19, data20, data21, data22, data23, data24, data25, data26, data27,
                        data28, data29, data30, data31, data32, data33, data34,
                        data35, data36};
            double mean = calc_Mean(data);
            return mean;
        }

        /// <summary>
        /// Forty-value mean for all-groups slot 9. It is the mean of every value the all-groups
        /// branch reads.
        /// </summary>
        public static double calc_Mean(double data1, double data2, double data3, double data4,
                double data5, double data6, double data7, double data8, double data9,
                double data10, double data11, double data12, double data13, double data14,
                double data15, double data16, double data17, double data18, double data19,
                double data20, double data21, double data22, double data23, double data24,
                double data25, double data26, double data27, double data28, double data29,
                double data30, double data31, double data32, double data33, double data34,
                double data35, double data36, double data37, double data38, double data39,
                double data40)
        {
            double[] data = {  data1, data2, data3, data4, data5, data6, data7, data8, data9,
                        data10, data11, data12, data13, data14, data15, data16, data17, data18,
                        data19, data20, data21, data22, data23, data24, data25, data26, data27,
                        data28, data29, data30, data31, data32, data33, data34,
                        data35, data36, data37, data38, data39, data40};
            // The forty values are summed in order from 0.0 and divided by 40. For forty copies of
            // 2.5 the sum is 100 and the result is 2.5.
            double mean = calc_Mean(data);
            return mean;
        }

        #endregion

        #region Mean Vector


        /// <summary>
        /// Running mean over the first ten values: slot k is the mean of MeanVec[0..k]. For
        /// example, {2, 4, 6, ...} gives {2, 3, 4, ...}. A NaN at position p makes every slot from
        /// p onward NaN.
        /// </summary>
        public static double[] get_Mean_Vector(double[] MeanVec)
        {
            // Ten slots regardless of MeanVec length. A MeanVec shorter than ten throws
            // IndexOutOfRangeException partway through, and the partly filled array is not
            // returned.
            double[] arr1 = new double[10];

            arr1[0] = MeanVec[0];

            // Each slot resums its prefix from scratch, so the ten slots add 54 elements in total.
            // get_Composite_Mean_Vector needs only one addition per slot.
            arr1[1] = calc_Mean(MeanVec[0], MeanVec[1]);

            arr1[2] = calc_Mean(MeanVec[0], MeanVec[1], MeanVec[2]);

            arr1[3] = calc_Mean(MeanVec[0], MeanVec[1], MeanVec[2], MeanVec[3]);

            arr1[4] = calc_Mean(MeanVec[0], MeanVec[1], MeanVec[2], MeanVec[3], MeanVec[4]);

            arr1[5] = calc_Mean(MeanVec[0], MeanVec[1], MeanVec[2], MeanVec[3], MeanVec[4],
                                                    MeanVec[5]);
            arr1[6] = calc_Mean(MeanVec[0], MeanVec[1], MeanVec[2], MeanVec[3], MeanVec[4],
                                                    MeanVec[5], MeanVec[6]);

            arr1[7] = calc_Mean(MeanVec[0], MeanVec[1], MeanVec[2], MeanVec[3], MeanVec[4],
                                                    MeanVec[5], MeanVec[6], MeanVec[7]);


            arr1[8] = calc_Mean(MeanVec[0], MeanVec[1], MeanVec[2], MeanVec[3], MeanVec[4],
                                                    MeanVec[5], MeanVec[6], MeanVec[7], MeanVec[8]);

            // Slot 9 is the mean of all ten values. For 1 to 10 it is 5.5.
            arr1[9] = calc_Mean(MeanVec[0], MeanVec[1], MeanVec[2], MeanVec[3], MeanVec[4],
                                                    MeanVec[5], MeanVec[6], MeanVec[7], MeanVec[8],
                                                    MeanVec[9]);

            return arr1;
        }


        /// <summary>
        /// Calculates the Quadratic Mean of the Trend Analysis means.
        /// </summary>
        /// <param name="MeanVec"></param>
        /// <returns></returns>
        public static double calc_Quad_Mean(double[] MeanVec)
        {
            // The count passed is the full length, so every element is averaged.
            int num = MeanVec.Length;
            // A null MeanVec throws on the Length read, whereas calc_Mean in this class returns
            // NaN for null.
            return GStat.calc_Mean(num, MeanVec);
        }


        /// <summary>
        /// Running mean computed in one pass from a cumulative sum, for input of any length. For
        /// example, {2, 4, 9} gives accum 2, 6, 15 and means 2, 3, 5.
        /// </summary>
        public static double[] get_Composite_Mean_Vector(double[] MeanVec)
        {
            int j;
            // A null input throws here. An empty input returns an empty array, because the loop
            // body never runs and nothing is written outside the loop.
            int num1 = MeanVec.Length;
            // accum carries the prefix sum from one slot to the next, so each slot costs one
            // addition and one division instead of a full resum.
            double accum = 0.0;
            double[] Comp_Mean_Vec = new double[num1];

            for (j = 0; j < num1; j++)
            {
                // The additions happen in the same order and from the same 0.0 start as in
                // calc_Mean. For j of 1 or more and NaN-free input, slot j therefore equals the
                // matching get_Mean_Vector slot.
                accum = accum + MeanVec[j];
                // Dividing by j + 1 gives the count of values seen so far. Unlike calc_Mean, a NaN
                // is not tested for; it simply propagates through the sum into every later slot.
                Comp_Mean_Vec[j] = accum / (j + 1);
            }
            return Comp_Mean_Vec;
        }


        /// <summary>
        /// Interleaves the group vectors period by period instead of concatenating them. Because of
        /// this, the first 3k (Exclude) or 4k (all groups) entries hold exactly the first k periods
        /// of every included group, which lets composite running statistics line up with period
        /// boundaries.
        /// </summary>
        public static double[] get_Composite_Mean_Vector(bool Exclude,
                                                double[] Mean1Vec, double[] Mean2Vec,
                                                double[] Mean3Vec, double[] Mean4Vec)
        {
            double[] MeanVec = null;


            // This allocation is always replaced by one of the branches below.
            MeanVec = new double[10];

            // Exclude decides both the length of the result and which groups appear in it.
            // Mean2Vec is not read in this branch, so it may be null.
            if (Exclude)
            {
                // The layout is 3 groups × 10 periods: index 3p + g holds period p of the g-th
                // included group (1, 3, 4).
                MeanVec = new double[30];

                // Period 0 fills indices 0 to 2 in group order 1, 3, 4.
                MeanVec[0] = Mean1Vec[0];
                MeanVec[1] = Mean3Vec[0];
                MeanVec[2] = Mean4Vec[0];

                // Period 1 starts at index 3. For example, index 4 = 3 × 1 + 1 holds Mean3Vec[1].
                MeanVec[3] = Mean1Vec[1];
                MeanVec[4] = Mean3Vec[1];
                MeanVec[5] = Mean4Vec[1];

                MeanVec[6] = Mean1Vec[2];
                MeanVec[7] = Mean3Vec[2];
                MeanVec[8] = Mean4Vec[2];

                MeanVec[9] = Mean1Vec[3];
                MeanVec[10] = Mean3Vec[3];
                MeanVec[11] = Mean4Vec[3];

                MeanVec[12] = Mean1Vec[4];
                MeanVec[13] = Mean3Vec[4];
                MeanVec[14] = Mean4Vec[4];

                MeanVec[15] = Mean1Vec[5];
                MeanVec[16] = Mean3Vec[5];
                MeanVec[17] = Mean4Vec[5];

                MeanVec[18] = Mean1Vec[6];
                MeanVec[19] = Mean3Vec[6];
                MeanVec[20] = Mean4Vec[6];

                MeanVec[21] = Mean1Vec[7];
                MeanVec[22] = Mean3Vec[7];
                MeanVec[23] = Mean4Vec[7];

                MeanVec[24] = Mean1Vec[8];
                MeanVec[25] = Mean3Vec[8];
                MeanVec[26] = Mean4Vec[8];

                // Period 9 fills the last three indices, 27 to 29. Elements of the group vectors
                // past index 9 are not copied.
                MeanVec[27] = Mean1Vec[9];
                MeanVec[28] = Mean3Vec[9];
                MeanVec[29] = Mean4Vec[9];
            }
            else
            {

                // The layout is 4 groups × 10 periods: index 4p + g holds period p of group g + 1.
                MeanVec = new double[40];

                // Period 0 fills indices 0 to 3. Later, index 6 = 4 × 1 + 2 holds Mean3Vec[1].
                MeanVec[0] = Mean1Vec[0];
                MeanVec[1] = Mean2Vec[0];
                MeanVec[2] = Mean3Vec[0];
                MeanVec[3] = Mean4Vec[0];

                MeanVec[4] = Mean1Vec[1];
                MeanVec[5] = Mean2Vec[1];
                MeanVec[6] = Mean3Vec[1];
                MeanVec[7] = Mean4Vec[1];

                MeanVec[8] = Mean1Vec[2];
                MeanVec[9] = Mean2Vec[2];
                MeanVec[10] = Mean3Vec[2];
                MeanVec[11] = Mean4Vec[2];

                MeanVec[12] = Mean1Vec[3];
                MeanVec[13] = Mean2Vec[3];
                MeanVec[14] = Mean3Vec[3];
                MeanVec[15] = Mean4Vec[3];

                MeanVec[16] = Mean1Vec[4];
                MeanVec[17] = Mean2Vec[4];
                MeanVec[18] = Mean3Vec[4];
                MeanVec[19] = Mean4Vec[4];

                MeanVec[20] = Mean1Vec[5];
                MeanVec[21] = Mean2Vec[5];
                MeanVec[22] = Mean3Vec[5];
                MeanVec[23] = Mean4Vec[5];

                MeanVec[24] = Mean1Vec[6];
                MeanVec[25] = Mean2Vec[6];
                MeanVec[26] = Mean3Vec[6];
                MeanVec[27] = Mean4Vec[6];

                MeanVec[28] = Mean1Vec[7];
                MeanVec[29] = Mean2Vec[7];
                MeanVec[30] = Mean3Vec[7];
                MeanVec[31] = Mean4Vec[7];

                MeanVec[32] = Mean1Vec[8];
                MeanVec[33] = Mean2Vec[8];
                MeanVec[34] = Mean3Vec[8];
                MeanVec[35] = Mean4Vec[8];

                // Period 9 fills indices 36 to 39, completing the forty-element layout.
                MeanVec[36] = Mean1Vec[9];
                MeanVec[37] = Mean2Vec[9];
                MeanVec[38] = Mean3Vec[9];
                MeanVec[39] = Mean4Vec[9];
            }
            // When this layout is passed to a composite builder, periods 0..k sit in the first 3(k
            // + 1) or 4(k + 1) entries, so composite slot 3k + 2 or 4k + 3 covers exactly those
            // periods. For k = 1 that is slot 5 or slot 7.
            return MeanVec;
        }

        /// <summary>
        /// Pooled running mean across groups. Slot k averages periods 0..k of every included group,
        /// which means 3(k + 1) or 4(k + 1) values. Each group counts equally per period.
        /// </summary>
        public static double[] get_Mean_Vector(bool Exclude,
                                                double[] Mean1Vec, double[] Mean2Vec,
                                                double[] Mean3Vec, double[] Mean4Vec)
        {

            // Ten slots. The groups read in each branch must hold at least ten elements, and
            // Mean2Vec may be null when Exclude is set because that branch never reads it.
            double[] MeanVec = new double[10];

            if (Exclude)
            {
                // For 2, 5 and 8, slot 0 is 5.
                MeanVec[0] = calc_Mean(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0]);

                // Slot 1 averages six values. Because each period contributes three values, it
                // also equals the average of the two per-period pooled means. With period 1
                // holding 4, 4, 4, the result is 27 / 6 = 4.5 = (5 + 4) / 2.
                MeanVec[1] = calc_Mean(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0],
                                        Mean1Vec[1], Mean3Vec[1], Mean4Vec[1]);

                // A NaN in any included group at period p makes that slot and every later slot
                // NaN, because each later argument list still contains it. A NaN in Mean2Vec has
                // no effect in this branch.
                MeanVec[2] = calc_Mean(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0],
                                        Mean1Vec[1], Mean3Vec[1], Mean4Vec[1],
                                        Mean1Vec[2], Mean3Vec[2], Mean4Vec[2]);

                MeanVec[3] = calc_Mean(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean3Vec[3], Mean4Vec[3]);
                MeanVec[4] = calc_Mean(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean3Vec[3], Mean4Vec[3],
                                            Mean1Vec[4], Mean3Vec[4], Mean4Vec[4]);

                MeanVec[5] = calc_Mean(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean3Vec[3], Mean4Vec[3],
                                            Mean1Vec[4], Mean3Vec[4], Mean4Vec[4],
                                            Mean1Vec[5], Mean3Vec[5], Mean4Vec[5]);
                MeanVec[6] = calc_Mean(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean3Vec[3], Mean4Vec[3],
                                            Mean1Vec[4], Mean3Vec[4], Mean4Vec[4],
                                            Mean1Vec[5], Mean3Vec[5], Mean4Vec[5],
                                            Mean1Vec[6], Mean3Vec[6], Mean4Vec[6]);
                MeanVec[7] = calc_Mean(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean3Vec[3], Mean4Vec[3],
                                            Mean1Vec[4], Mean3Vec[4], Mean4Vec[4],
                                            Mean1Vec[5], Mean3Vec[5], Mean4Vec[5],
                                            Mean1Vec[6], Mean3Vec[6], Mean4Vec[6],
                                            Mean1Vec[7], Mean3Vec[7], Mean4Vec[7]);
                MeanVec[8] = calc_Mean(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean3Vec[3], Mean4Vec[3],
                                            Mean1Vec[4], Mean3Vec[4], Mean4Vec[4],
                                            Mean1Vec[5], Mean3Vec[5], Mean4Vec[5],
                                            Mean1Vec[6], Mean3Vec[6], Mean4Vec[6],
                                            Mean1Vec[7], Mean3Vec[7], Mean4Vec[7],
                                            Mean1Vec[8], Mean3Vec[8], Mean4Vec[8]);
                // Slot 9 averages all thirty values, periods 0 to 9 of groups 1, 3 and 4.
                MeanVec[9] = calc_Mean(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean3Vec[3], Mean4Vec[3],
                                            Mean1Vec[4], Mean3Vec[4], Mean4Vec[4],
                                            Mean1Vec[5], Mean3Vec[5], Mean4Vec[5],
                                            Mean1Vec[6], Mean3Vec[6], Mean4Vec[6],
                                            Mean1Vec[7], Mean3Vec[7], Mean4Vec[7],
                                            Mean1Vec[8], Mean3Vec[8], Mean4Vec[8],
                                            Mean1Vec[9], Mean3Vec[9], Mean4Vec[9]);
            }
            else
            {
                // For 1, 2, 3 and 6, slot 0 is 3.
                MeanVec[0] = calc_Mean(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0]);

                // Slot 1 averages eight values, periods 0 and 1 of all four groups. Every group
                // counts equally, so one group cannot outweigh another within a period.
                MeanVec[1] = calc_Mean(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0],
                                        Mean1Vec[1], Mean2Vec[1], Mean3Vec[1], Mean4Vec[1]);

                MeanVec[2] = calc_Mean(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0],
                                        Mean1Vec[1], Mean2Vec[1], Mean3Vec[1], Mean4Vec[1],
                                        Mean1Vec[2], Mean2Vec[2], Mean3Vec[2], Mean4Vec[2]);

                MeanVec[3] = calc_Mean(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean2Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean2Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean2Vec[3], Mean3Vec[3], Mean4Vec[3]);
                MeanVec[4] = calc_Mean(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean2Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean2Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean2Vec[3], Mean3Vec[3], Mean4Vec[3],
                                            Mean1Vec[4], Mean2Vec[4], Mean3Vec[4], Mean4Vec[4]);

                MeanVec[5] = calc_Mean(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean2Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean2Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean2Vec[3], Mean3Vec[3], Mean4Vec[3],
                                            Mean1Vec[4], Mean2Vec[4], Mean3Vec[4], Mean4Vec[4],
                                            Mean1Vec[5], Mean2Vec[5], Mean3Vec[5], Mean4Vec[5]);
                MeanVec[6] = calc_Mean(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean2Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean2Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean2Vec[3], Mean3Vec[3], Mean4Vec[3],
                                            Mean1Vec[4], Mean2Vec[4], Mean3Vec[4], Mean4Vec[4],
                                            Mean1Vec[5], Mean2Vec[5], Mean3Vec[5], Mean4Vec[5],
                                            Mean1Vec[6], Mean2Vec[6], Mean3Vec[6], Mean4Vec[6]);
                MeanVec[7] = calc_Mean(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean2Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean2Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean2Vec[3], Mean3Vec[3], Mean4Vec[3],
                                            Mean1Vec[4], Mean2Vec[4], Mean3Vec[4], Mean4Vec[4],
                                            Mean1Vec[5], Mean2Vec[5], Mean3Vec[5], Mean4Vec[5],
                                            Mean1Vec[6], Mean2Vec[6], Mean3Vec[6], Mean4Vec[6],
                                            Mean1Vec[7], Mean2Vec[7], Mean3Vec[7], Mean4Vec[7]);
                MeanVec[8] = calc_Mean(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean2Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean2Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean2Vec[3], Mean3Vec[3], Mean4Vec[3],
                                            Mean1Vec[4], Mean2Vec[4], Mean3Vec[4], Mean4Vec[4],
                                            Mean1Vec[5], Mean2Vec[5], Mean3Vec[5], Mean4Vec[5],
                                            Mean1Vec[6], Mean2Vec[6], Mean3Vec[6], Mean4Vec[6],
                                            Mean1Vec[7], Mean2Vec[7], Mean3Vec[7], Mean4Vec[7],
                                            Mean1Vec[8], Mean2Vec[8], Mean3Vec[8], Mean4Vec[8]);
                // Slot 9 averages all forty values, so it equals the overall mean of the four
                // ten-period vectors.
                MeanVec[9] = calc_Mean(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean2Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean2Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean2Vec[3], Mean3Vec[3], Mean4Vec[3],
                                            Mean1Vec[4], Mean2Vec[4], Mean3Vec[4], Mean4Vec[4],
                                            Mean1Vec[5], Mean2Vec[5], Mean3Vec[5], Mean4Vec[5],
                                            Mean1Vec[6], Mean2Vec[6], Mean3Vec[6], Mean4Vec[6],
                                            Mean1Vec[7], Mean2Vec[7], Mean3Vec[7], Mean4Vec[7],
                                            Mean1Vec[8], Mean2Vec[8], Mean3Vec[8], Mean4Vec[8],
                                            Mean1Vec[9], Mean2Vec[9], Mean3Vec[9], Mean4Vec[9]);
            }
            return MeanVec;
        }

        #endregion

        #region Median


        /// <summary>
        /// Median of the first n entries of data. Entries past n are ignored, so data may be longer
        /// than n but not shorter, or the indexing throws.
        /// </summary>
        public static double calc_Median(int n, double[] data)
        {
            // An n below 1 would give an empty copy and an invalid middle index, so it yields NaN.
            if (n < 1) return double.NaN;
            if (data == null) return double.NaN;

            int i;
            double Median;

            // The sort works on a copy, so the caller's array keeps its order. This matters
            // because the vector builders call this repeatedly on the same input with growing n.
            double[] testarr = new double[n];

            // The copy loop stops at n, so NaN entries beyond the first n are neither copied nor
            // checked.
            for (i = 0; i < n; i++)
            {
                // One NaN among the first n entries gives a NaN median before any sorting. For n =
                // 3 and {1, NaN, 5} the result is NaN.
                if (double.IsNaN(data[i]))
                {
                    return double.NaN;
                }

                testarr[i] = data[i];
            }


            // The middle-index lookup below relies on testarr being in ascending order after this
            // call.
            Sort.bobsort(testarr, 0, (n - 1));
            // For odd n, n / 2 is the exact middle. For example, with n = 5, index 2 is the
            // middle.
            Median = testarr[(n / 2)];

            // For even n, the two middle values are averaged. For example, sorted {1, 2, 5, 9}
            // with n = 4 takes index 2 (value 5) and index 1 (value 2), giving 3.5.
            if (((n % 2) == 0))
            {
                // For n = 2 this averages sorted indices 1 and 0, so {3, 7} gives 5, the same as
                // the two-value mean.
                Median = ((Median + testarr[((n / 2) - 1)]) / 2);
            }
            return Median;

        }


        /// <summary>
        /// Running median over the first ten values: slot k is the median of MeanVec[0..k]. MeanVec
        /// must hold at least ten values.
        /// </summary>
        public static double[] get_Median_Vector(double[] MeanVec)
        {
            double[] arr1 = new double[10];

            // Slot 0 copies the value without the NaN check. This gives the same result as
            // calc_Median(1, MeanVec), which also returns the single value, NaN included.
            arr1[0] = MeanVec[0];

            // Two values are averaged, so for {4, 10, ...} slot 1 is 7.
            arr1[1] = calc_Median(2, MeanVec);

            // Three values take the middle one after sorting: {4, 10, 1} sorts to {1, 4, 10} in
            // the copy, giving 4.
            arr1[2] = calc_Median(3, MeanVec);

            arr1[3] = calc_Median(4, MeanVec);

            arr1[4] = calc_Median(5, MeanVec);

            arr1[5] = calc_Median(6, MeanVec);

            arr1[6] = calc_Median(7, MeanVec);

            arr1[7] = calc_Median(8, MeanVec);

            arr1[8] = calc_Median(9, MeanVec);

            // Ten is even, so slot 9 averages the fifth and sixth smallest of the ten values.
            arr1[9] = calc_Median(10, MeanVec);

            return arr1;
        }

        /// <summary>
        /// Running median over the whole input. Each slot re-sorts a fresh prefix copy, so the cost
        /// grows roughly with the square of the length or worse, depending on the sort.
        /// </summary>
        public static double[] get_Composite_Median_Vector(double[] MeanVec)
        {
            int j;
            // A null input throws here, and an empty input throws at slot 0 below, so at least one
            // value is needed.
            int num = MeanVec.Length;

            double[] MedianVec = new double[num];

            MedianVec[0] = MeanVec[0];

            for (j = 1; j < num; j++)
            {
                // j + 1 never exceeds num, so calc_Median reads only within MeanVec. Unlike the
                // ten-slot median, this works for any length.
                MedianVec[j] = calc_Median(j + 1, MeanVec);
            }
            return MedianVec;
        }

        /// <summary>
        /// Pooled running median across groups. Slot k takes the median of the first 3(k + 1) or
        /// 4(k + 1) merged values. It reads prefixes of the merged vector, so the merged layout
        /// must put earlier periods first for each slot to cover periods 0..k.
        /// </summary>
        public static double[] get_Median_Vector(bool Exclude,
                                                double[] Mean1Vec, double[] Mean2Vec,
                                                double[] Mean3Vec, double[] Mean4Vec)
        {
            // Ten slots. Each branch builds one merged vector and reads growing prefixes of it,
            // instead of passing explicit values as the pooled mean and minimum do.
            double[] MedianVec = new double[10];

            if (Exclude)
            {
                // The counts 3, 6, ... 30 here match the Exclude sizes returned by
                // get_Quad_Run_Vector.
                double[] Merged_Vec = MatVec.get_Merged_Vectors(Mean1Vec, Mean3Vec, Mean4Vec);
                // Three is odd, so slot 0 is the single middle value. If the first three merged
                // values are 7, 2 and 5, the result is 5.
                MedianVec[0] = calc_Median(3, Merged_Vec);
                // Six is even, so slot 1 averages the third and fourth smallest of the first six
                // merged values.
                MedianVec[1] = calc_Median(6, Merged_Vec);
                MedianVec[2] = calc_Median(9, Merged_Vec);
                MedianVec[3] = calc_Median(12, Merged_Vec);
                MedianVec[4] = calc_Median(15, Merged_Vec);
                MedianVec[5] = calc_Median(18, Merged_Vec);
                MedianVec[6] = calc_Median(21, Merged_Vec);
                MedianVec[7] = calc_Median(24, Merged_Vec);
                MedianVec[8] = calc_Median(27, Merged_Vec);
                // Slot 9 averages the fifteenth and sixteenth smallest of thirty values, so the
                // merged vector must hold at least thirty values.
                MedianVec[9] = calc_Median(30, Merged_Vec);
            }
            else
            {
                // The counts 4, 8, ... 40 here match the all-group sizes returned by
                // get_Quad_Run_Vector.
                double[] Merged_Vec = MatVec.get_Merged_Vectors(Mean1Vec, Mean2Vec,
                                                                Mean3Vec, Mean4Vec);
                // Four is even, so if the first merged values are 1, 2, 3 and 6, slot 0 is (2 + 3)
                // / 2 = 2.5.
                MedianVec[0] = calc_Median(4, Merged_Vec);
                MedianVec[1] = calc_Median(8, Merged_Vec);
                MedianVec[2] = calc_Median(12, Merged_Vec);
                MedianVec[3] = calc_Median(16, Merged_Vec);
                MedianVec[4] = calc_Median(20, Merged_Vec);
                MedianVec[5] = calc_Median(24, Merged_Vec);
                MedianVec[6] = calc_Median(28, Merged_Vec);
                MedianVec[7] = calc_Median(32, Merged_Vec);
                MedianVec[8] = calc_Median(36, Merged_Vec);
                // Slot 9 averages the twentieth and twenty-first smallest of forty values, so the
                // merged vector must hold at least forty.
                MedianVec[9] = calc_Median(40, Merged_Vec);
            }
            return MedianVec;
        }
        #endregion

        #region Maximum

        /// <summary>
        /// When data1 is NaN, the comparison is false and data2 is returned, so NaN handling
        /// depends on argument order.
        /// </summary>
        public static double calc_Maximum(double data1, double data2)
        {
            // Called by get_Maximum_Vector for slot 1. When the two values are equal, data2 is
            // returned, which is visible only for 0.0 and -0.0.
            return (data1 > data2) ? data1 : data2;
        }


        /// <summary>
        /// Three-value maximum for single-series slot 2 and for Exclude pooled slot 0.
        /// </summary>
        public static double calc_Maximum(double data1, double data2, double data3)
        {
            // For 2, 9, 4 the scan raises max from double.MinValue to 2, then to 9, and keeps 9
            // when 4 fails the test.
            double[] data = { data1, data2, data3 };
            // double.MinValue is the most negative finite double, so any ordinary value replaces
            // it. NaN entries are skipped. If every entry is NaN, the result is double.MinValue.
            double max = double.MinValue;

            for (int i = 0; i < data.Length; i++)
            {
                // Strict greater-than keeps the first of two equal values. Negative infinity is
                // never above double.MinValue, so an input made only of negative infinities and
                // NaN returns double.MinValue.
                if (data[i] > max)
                    max = data[i];
            }
            return max;
        }


        /// <summary>
        /// Four-value maximum for single-series slot 3 and for all-groups pooled slot 0.
        /// </summary>
        public static double calc_Maximum(double data1, double data2, double data3, double data4)
        {
            // For -5, -1, -8, -1 the result is -1. Negative inputs work because the scan starts
            // from the most negative finite double rather than from zero.
            double[] data = { data1, data2, data3, data4 };
            double max = double.MinValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] > max)
                    max = data[i];
            }
            return max;
        }


        /// <summary>
        /// Five-value maximum, called only for single-series slot 4 in this class.
        /// </summary>
        public static double calc_Maximum(double data1, double data2, double data3, double data4, double data5)
        {
            double[] data = { data1, data2, data3, data4, data5 };
            double max = double.MinValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] > max)
                    max = data[i];
            }
            return max;
        }


        /// <summary>
        /// Six-value maximum for single-series slot 5 and for Exclude slot 1.
        /// </summary>
        public static double calc_Maximum(double data1, double data2, double data3, double data4, double data5, double data6)
        {
            double[] data = { data1, data2, data3, data4, data5, data6 };
            double max = double.MinValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] > max)
                    max = data[i];
            }
            return max;
        }


        /// <summary>
        /// Seven-value maximum for single-series slot 6. No pooled slot holds seven values.
        /// </summary>
        public static double calc_Maximum(double data1, double data2, double data3, double data4, double data5, double data6, double data7)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7 };
            double max = double.MinValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] > max)
                    max = data[i];
            }
            return max;
        }


        /// <summary>
        /// Eight-value maximum for single-series slot 7 and for all-groups slot 1.
        /// </summary>
        public static double calc_Maximum(double data1, double data2, double data3, double data4, double data5, double data6, double data7, double data8)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8 };
            double max = double.MinValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] > max)
                    max = data[i];
            }
            return max;
        }


        /// <summary>
        /// Nine-value maximum for single-series slot 8 and for Exclude slot 2.
        /// </summary>
        public static double calc_Maximum(double data1, double data2, double data3, double data4, double data5, double data6, double data7, double data8, double data9)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9 };
            double max = double.MinValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] > max)
                    max = data[i];
            }
            return max;
        }


        /// <summary>
        /// Ten-value maximum for single-series slot 9, the maximum of MeanVec[0..9].
        /// </summary>
        public static double calc_Maximum(double data1, double data2, double data3, double data4, double data5,
                    double data6, double data7, double data8, double data9, double data10)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9, data10 };
            double max = double.MinValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] > max)
                    max = data[i];
            }
            return max;
        }


        /// <summary>
        /// Twelve-value maximum shared by Exclude slot 3 and all-groups slot 2.
        /// </summary>
        public static double calc_Maximum(double data1, double data2, double data3, double data4, double data5,
                    double data6, double data7, double data8, double data9, double data10,
                    double data11, double data12)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9, data10,
                    data11, data12 };
            double max = double.MinValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] > max)
                    max = data[i];
            }
            return max;
        }


        /// <summary>
        /// Fifteen-value maximum for Exclude slot 4.
        /// </summary>
        public static double calc_Maximum(double data1, double data2, double data3, double data4, double data5,
                    double data6, double data7, double data8, double data9, double data10,
                    double data11, double data12, double data13, double data14, double data15)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9, data10,
                    data11, data12, data13, data14, data15};
            double max = double.MinValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] > max)
                    max = data[i];
            }
            return max;
        }


        /// <summary>
        /// Sixteen-value maximum for all-groups slot 3.
        /// </summary>
        public static double calc_Maximum(double data1, double data2, double data3, double data4, double data5,
                    double data6, double data7, double data8, double data9, double data10,
                    double data11, double data12, double data13, double data14, double data15,
                    double data16)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9, data10,
                    data11, data12, data13, data14, data15, data16};
            double max = double.MinValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] > max)
                    max = data[i];
            }
            return max;
        }


        /// <summary>
        /// Eighteen-value maximum for Exclude slot 5.
        /// </summary>
        public static double calc_Maximum(double data1, double data2, double data3, double data4, double data5,
                    double data6, double data7, double data8, double data9, double data10,
                    double data11, double data12, double data13, double data14, double data15,
                    double data16, double data17, double data18)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9, data10,
                    data11, data12, data13, data14, data15, data16, data17, data18};
            double max = double.MinValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] > max)
                    max = data[i];
            }
            return max;
        }


        /// <summary>
        /// Twenty-value maximum for all-groups slot 4.
        /// </summary>
        public static double calc_Maximum(double data1, double data2, double data3, double data4, double data5,
                    double data6, double data7, double data8, double data9, double data10,
                    double data11, double data12, double data13, double data14, double data15,
                    double data16, double data17, double data18, double data19, double data20)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9, data10,
                    data11, data12, data13, data14, data15, data16, data17, data18, data19, data20};
            double max = double.MinValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] > max)
                    max = data[i];
            }
            return max;
        }

        /// <summary>
        /// Twenty-one-value maximum for Exclude slot 6.
        /// </summary>
        public static double calc_Maximum(double data1, double data2, double data3, double data4, double data5,
                    double data6, double data7, double data8, double data9, double data10,
                    double data11, double data12, double data13, double data14, double data15,
                    double data16, double data17, double data18, double data19, double data20,
                    double data21)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9, data10,
                    data11, data12, data13, data14, data15, data16, data17, data18, data19, data20,
                    data21};
            double max = double.MinValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] > max)
                    max = data[i];
            }
            return max;
        }


        /// <summary>
        /// Twenty-four-value maximum shared by Exclude slot 7 and all-groups slot 5.
        /// </summary>
        public static double calc_Maximum(double data1, double data2, double data3, double data4, double data5,
                    double data6, double data7, double data8, double data9, double data10,
                    double data11, double data12, double data13, double data14, double data15,
                    double data16, double data17, double data18, double data19, double data20,
                    double data21, double data22, double data23, double data24)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9, data10,
                    data11, data12, data13, data14, data15, data16, data17, data18, data19, data20,
                    data21, data22, data23, data24};
            double max = double.MinValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] > max)
                    max = data[i];
            }
            return max;
        }

        /// <summary>
        /// Twenty-seven-value maximum for Exclude slot 8.
        /// </summary>
        public static double calc_Maximum(double data1, double data2, double data3, double data4, double data5,
                    double data6, double data7, double data8, double data9, double data10,
                    double data11, double data12, double data13, double data14, double data15,
                    double data16, double data17, double data18, double data19, double data20,
                    double data21, double data22, double data23, double data24, double data25,
                    double data26, double data27)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9, data10,
                    data11, data12, data13, data14, data15, data16, data17, data18, data19, data20,
                    data21, data22, data23, data24, data25, data26, data27};
            double max = double.MinValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] > max)
                    max = data[i];
            }
            return max;
        }


        /// <summary>
        /// Twenty-eight-value maximum for all-groups slot 6.
        /// </summary>
        public static double calc_Maximum(double data1, double data2, double data3, double data4, double data5,
                    double data6, double data7, double data8, double data9, double data10,
                    double data11, double data12, double data13, double data14, double data15,
                    double data16, double data17, double data18, double data19, double data20,
                    double data21, double data22, double data23, double data24, double data25,
                    double data26, double data27, double data28)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9, data10,
                    data11, data12, data13, data14, data15, data16, data17, data18, data19, data20,
                    data21, data22, data23, data24, data25, data26, data27, data28};
            double max = double.MinValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] > max)
                    max = data[i];
            }
            return max;
        }

        /// <summary>
        /// Thirty-value maximum for Exclude slot 9, covering all ten periods of groups 1, 3 and 4.
        /// </summary>
        public static double calc_Maximum(double data1, double data2, double data3, double data4, double data5,
                    double data6, double data7, double data8, double data9, double data10,
                    double data11, double data12, double data13, double data14, double data15,
                    double data16, double data17, double data18, double data19, double data20,
                    double data21, double data22, double data23, double data24, double data25,
                    double data26, double data27, double data28, double data29, double data30)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9, data10,
                    data11, data12, data13, data14, data15, data16, data17, data18, data19, data20,
                    data21, data22, data23, data24, data25, data26, data27, data28, data29, data30};
            double max = double.MinValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] > max)
                    max = data[i];
            }
            return max;
        }


        /// <summary>
        /// Thirty-two-value maximum for all-groups slot 7.
        /// </summary>
        public static double calc_Maximum(double data1, double data2, double data3, double data4, double data5,
                    double data6, double data7, double data8, double data9, double data10,
                    double data11, double data12, double data13, double data14, double data15,
                    double data16, double data17, double data18, double data19, double data20,
                    double data21, double data22, double data23, double data24, double data25,
                    double data26, double data27, double data28, double data29, double data30,
                    double data31, double data32)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9, data10,
                    data11, data12, data13, data14, data15, data16, data17, data18, data19, data20,
                    data21, data22, data23, data24, data25, data26, data27, data28, data29, data30,
                    data31, data32};
            double max = double.MinValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] > max)
                    max = data[i];
            }
            return max;
        }

        /// <summary>
        /// Thirty-six-value maximum for all-groups slot 8.
        /// </summary>
        public static double calc_Maximum(double data1, double data2, double data3, double data4, double data5,
                    double data6, double data7, double data8, double data9, double data10,
                    double data11, double data12, double data13, double data14, double data15,
                    double data16, double data17, double data18, double data19, double data20,
                    double data21, double data22, double data23, double data24, double data25,
                    double data26, double data27, double data28, double data29, double data30,
                    double data31, double data32, double data33, double data34, double data35,
                    double data36)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9, data10,
                    data11, data12, data13, data14, data15, data16, data17, data18, data19, data20,
                    data21, data22, data23, data24, data25, data26, data27, data28, data29, data30,
                    data31, data32, data33, data34, data35, data36};
            double max = double.MinValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] > max)
                    max = data[i];
            }
            return max;
        }


        /// <summary>
        /// Forty-value maximum for all-groups slot 9, the widest overload in the family.
        /// </summary>
        public static double calc_Maximum(double data1, double data2, double data3, double data4, double data5,
                    double data6, double data7, double data8, double data9, double data10,
                    double data11, double data12, double data13, double data14, double data15,
                    double data16, double data17, double data18, double data19, double data20,
                    double data21, double data22, double data23, double data24, double data25,
                    double data26, double data27, double data28, double data29, double data30,
                    double data31, double data32, double data33, double data34, double data35,
                    double data36, double data37, double data38, double data39, double data40)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8, data9, data10,
                    data11, data12, data13, data14, data15, data16, data17, data18, data19, data20,
                    data21, data22, data23, data24, data25, data26, data27, data28, data29, data30,
                    data31, data32, data33, data34, data35, data36, data37, data38, data39, data40};
            double max = double.MinValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] > max)
                    max = data[i];
            }
            // If all forty values are NaN, the slot receives double.MinValue, a very large
            // negative finite number, not NaN.
            return max;
        }
        #endregion

        #region Maximum Vector



        /// <summary>
        /// Running maximum over the first ten values: slot k holds the maximum of MeanVec[0..k].
        /// For example, {1, 4, 2, ...} gives {1, 4, 4, ...}.
        /// </summary>
        public static double[] get_Maximum_Vector(double[] MeanVec)
        {
            double[] MaxVec = new double[10];

            MaxVec[0] = MeanVec[0];

            // Slot 1 uses the two-value overload: calc_Maximum(NaN, 4) returns 4 and
            // calc_Maximum(4, NaN) returns NaN.
            MaxVec[1] = calc_Maximum(MeanVec[0], MeanVec[1]);

            // From slot 2 on, NaN is skipped, so a NaN can show only in slot 0 or slot 1. In the
            // running mean, by contrast, a NaN spreads to every later slot.
            MaxVec[2] = calc_Maximum(MeanVec[0], MeanVec[1], MeanVec[2]);

            MaxVec[3] = calc_Maximum(MeanVec[0], MeanVec[1], MeanVec[2], MeanVec[3]);

            MaxVec[4] = calc_Maximum(MeanVec[0], MeanVec[1], MeanVec[2], MeanVec[3], MeanVec[4]);

            MaxVec[5] = calc_Maximum(MeanVec[0], MeanVec[1], MeanVec[2], MeanVec[3], MeanVec[4],
                                                MeanVec[5]);
            MaxVec[6] = calc_Maximum(MeanVec[0], MeanVec[1], MeanVec[2], MeanVec[3], MeanVec[4],
                                                MeanVec[5], MeanVec[6]);

            MaxVec[7] = calc_Maximum(MeanVec[0], MeanVec[1], MeanVec[2], MeanVec[3], MeanVec[4],
                                                MeanVec[5], MeanVec[6], MeanVec[7]);


            MaxVec[8] = calc_Maximum(MeanVec[0], MeanVec[1], MeanVec[2], MeanVec[3], MeanVec[4],
                                                MeanVec[5], MeanVec[6], MeanVec[7], MeanVec[8]);

            // For {1, 4, 2, 8, 3, 3, 3, 3, 3, 5} the slots are 1, 4, 4, 8, 8, 8, 8, 8, 8, 8.
            MaxVec[9] = calc_Maximum(MeanVec[0], MeanVec[1], MeanVec[2], MeanVec[3], MeanVec[4],
                                                MeanVec[5], MeanVec[6], MeanVec[7], MeanVec[8],
                                                MeanVec[9]);
            return MaxVec;
        }


        /// <summary>
        /// Running maximum over the whole input. Slot j asks for the maximum of the first j + 1
        /// values. MeanVec must hold at least one value.
        /// </summary>
        public static double[] get_Composite_Maximum_Vector(double[] MeanVec)
        {
            int j;
            // A null input throws here, and an empty input throws when slot 0 is written.
            int num = MeanVec.Length;
            double[] MaxVec = new double[num];

            MaxVec[0] = MeanVec[0];

            for (j = 1; j < num; j++)
            {
                // Each slot is requested separately with its own count rather than compared with
                // the previous slot, so the prefix is rescanned for every j.
                MaxVec[j] = GStat.calc_Maximum(j + 1, MeanVec);
            }
            return MaxVec;
        }

        /// <summary>
        /// Pooled running maximum across groups. Its slot sizes are the same as those of the pooled
        /// minimum: 3(k + 1) values with Exclude, 4(k + 1) without.
        /// </summary>
        public static double[] get_Maximum_Vector(bool Exclude,
                                                double[] Mean1Vec, double[] Mean2Vec,
                                                double[] Mean3Vec, double[] Mean4Vec)
        {

            // Mean2Vec is not read when Exclude is set. Every other vector that is read must hold
            // ten or more elements.
            double[] MaxVec = new double[10];

            if (Exclude)
            {
                // For 7, 2, 5, slot 0 is 7.
                MaxVec[0] = calc_Maximum(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0]);

                // Slot 1 adds period 1 of the three groups, six values in all, and uses the
                // six-value scan.
                MaxVec[1] = calc_Maximum(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0],
                                        Mean1Vec[1], Mean3Vec[1], Mean4Vec[1]);

                MaxVec[2] = calc_Maximum(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0],
                                        Mean1Vec[1], Mean3Vec[1], Mean4Vec[1],
                                        Mean1Vec[2], Mean3Vec[2], Mean4Vec[2]);

                MaxVec[3] = calc_Maximum(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean3Vec[3], Mean4Vec[3]);
                MaxVec[4] = calc_Maximum(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean3Vec[3], Mean4Vec[3],
                                            Mean1Vec[4], Mean3Vec[4], Mean4Vec[4]);

                MaxVec[5] = calc_Maximum(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean3Vec[3], Mean4Vec[3],
                                            Mean1Vec[4], Mean3Vec[4], Mean4Vec[4],
                                            Mean1Vec[5], Mean3Vec[5], Mean4Vec[5]);
                MaxVec[6] = calc_Maximum(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean3Vec[3], Mean4Vec[3],
                                            Mean1Vec[4], Mean3Vec[4], Mean4Vec[4],
                                            Mean1Vec[5], Mean3Vec[5], Mean4Vec[5],
                                            Mean1Vec[6], Mean3Vec[6], Mean4Vec[6]);
                MaxVec[7] = calc_Maximum(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean3Vec[3], Mean4Vec[3],
                                            Mean1Vec[4], Mean3Vec[4], Mean4Vec[4],
                                            Mean1Vec[5], Mean3Vec[5], Mean4Vec[5],
                                            Mean1Vec[6], Mean3Vec[6], Mean4Vec[6],
                                            Mean1Vec[7], Mean3Vec[7], Mean4Vec[7]);
                MaxVec[8] = calc_Maximum(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean3Vec[3], Mean4Vec[3],
                                            Mean1Vec[4], Mean3Vec[4], Mean4Vec[4],
                                            Mean1Vec[5], Mean3Vec[5], Mean4Vec[5],
                                            Mean1Vec[6], Mean3Vec[6], Mean4Vec[6],
                                            Mean1Vec[7], Mean3Vec[7], Mean4Vec[7],
                                            Mean1Vec[8], Mean3Vec[8], Mean4Vec[8]);
                // Slot 9 is the largest of all thirty values.
                MaxVec[9] = calc_Maximum(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean3Vec[3], Mean4Vec[3],
                                            Mean1Vec[4], Mean3Vec[4], Mean4Vec[4],
                                            Mean1Vec[5], Mean3Vec[5], Mean4Vec[5],
                                            Mean1Vec[6], Mean3Vec[6], Mean4Vec[6],
                                            Mean1Vec[7], Mean3Vec[7], Mean4Vec[7],
                                            Mean1Vec[8], Mean3Vec[8], Mean4Vec[8],
                                            Mean1Vec[9], Mean3Vec[9], Mean4Vec[9]);
            }
            else
            {
                // For 1, 2, 3 and 6, slot 0 is 6.
                MaxVec[0] = calc_Maximum(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0]);

                // Slot 1 pools eight values, periods 0 and 1 of all four groups.
                MaxVec[1] = calc_Maximum(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0],
                                        Mean1Vec[1], Mean2Vec[1], Mean3Vec[1], Mean4Vec[1]);

                MaxVec[2] = calc_Maximum(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0],
                                        Mean1Vec[1], Mean2Vec[1], Mean3Vec[1], Mean4Vec[1],
                                        Mean1Vec[2], Mean2Vec[2], Mean3Vec[2], Mean4Vec[2]);

                MaxVec[3] = calc_Maximum(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean2Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean2Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean2Vec[3], Mean3Vec[3], Mean4Vec[3]);
                MaxVec[4] = calc_Maximum(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean2Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean2Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean2Vec[3], Mean3Vec[3], Mean4Vec[3],
                                            Mean1Vec[4], Mean2Vec[4], Mean3Vec[4], Mean4Vec[4]);

                MaxVec[5] = calc_Maximum(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean2Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean2Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean2Vec[3], Mean3Vec[3], Mean4Vec[3],
                                            Mean1Vec[4], Mean2Vec[4], Mean3Vec[4], Mean4Vec[4],
                                            Mean1Vec[5], Mean2Vec[5], Mean3Vec[5], Mean4Vec[5]);
                MaxVec[6] = calc_Maximum(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean2Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean2Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean2Vec[3], Mean3Vec[3], Mean4Vec[3],
                                            Mean1Vec[4], Mean2Vec[4], Mean3Vec[4], Mean4Vec[4],
                                            Mean1Vec[5], Mean2Vec[5], Mean3Vec[5], Mean4Vec[5],
                                            Mean1Vec[6], Mean2Vec[6], Mean3Vec[6], Mean4Vec[6]);
                MaxVec[7] = calc_Maximum(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean2Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean2Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean2Vec[3], Mean3Vec[3], Mean4Vec[3],
                                            Mean1Vec[4], Mean2Vec[4], Mean3Vec[4], Mean4Vec[4],
                                            Mean1Vec[5], Mean2Vec[5], Mean3Vec[5], Mean4Vec[5],
                                            Mean1Vec[6], Mean2Vec[6], Mean3Vec[6], Mean4Vec[6],
                                            Mean1Vec[7], Mean2Vec[7], Mean3Vec[7], Mean4Vec[7]);
                MaxVec[8] = calc_Maximum(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean2Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean2Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean2Vec[3], Mean3Vec[3], Mean4Vec[3],
                                            Mean1Vec[4], Mean2Vec[4], Mean3Vec[4], Mean4Vec[4],
                                            Mean1Vec[5], Mean2Vec[5], Mean3Vec[5], Mean4Vec[5],
                                            Mean1Vec[6], Mean2Vec[6], Mean3Vec[6], Mean4Vec[6],
                                            Mean1Vec[7], Mean2Vec[7], Mean3Vec[7], Mean4Vec[7],
                                            Mean1Vec[8], Mean2Vec[8], Mean3Vec[8], Mean4Vec[8]);
                // Slot 9 is the largest of all forty values.
                MaxVec[9] = calc_Maximum(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0],
                                            Mean1Vec[1], Mean2Vec[1], Mean3Vec[1], Mean4Vec[1],
                                            Mean1Vec[2], Mean2Vec[2], Mean3Vec[2], Mean4Vec[2],
                                            Mean1Vec[3], Mean2Vec[3], Mean3Vec[3], Mean4Vec[3],
                                            Mean1Vec[4], Mean2Vec[4], Mean3Vec[4], Mean4Vec[4],
                                            Mean1Vec[5], Mean2Vec[5], Mean3Vec[5], Mean4Vec[5],
                                            Mean1Vec[6], Mean2Vec[6], Mean3Vec[6], Mean4Vec[6],
                                            Mean1Vec[7], Mean2Vec[7], Mean3Vec[7], Mean4Vec[7],
                                            Mean1Vec[8], Mean2Vec[8], Mean3Vec[8], Mean4Vec[8],
                                            Mean1Vec[9], Mean2Vec[9], Mean3Vec[9], Mean4Vec[9]);
            }
            // Each pooled slot's argument list contains all of the previous slot's values, so the
            // returned vector never decreases from one slot to the next.
            return MaxVec;
        }
        #endregion

        #region Standard Deviation

        /// <summary>
        /// Calculates the Standard Deviation with n.
        /// </summary>
        /// <param name="n"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static double calc_Standard_Deviation(int n, double[] data)
        {
            // A null array yields NaN rather than throwing.
            if (data == null) return double.NaN;
            double variance = 0.0;

            // A deviation is not defined from one value, so n of 0 or 1 yields NaN before the
            // variance is requested.
            if ((n <= 1))
            {
                return double.NaN;
            }
            else
            {

                // Only the first n entries are meant to be used, so data may be longer than n.
                variance = GStat.calc_Variance(n, data);
                if ((double.IsNaN(variance) || (variance < 0.0)))
                {
                    return double.NaN;
                }
                else
                {
                    // An exact zero variance returns 0.0 directly. Any positive variance goes
                    // through the square root. For example, a variance of 4 gives 2.
                    if ((variance == 0.0))
                    {
                        return 0.0;
                    }
                    else
                    {
                        // A positive infinite variance passes both checks and gives an infinite
                        // deviation.
                        return System.Math.Sqrt(variance);
                    }
                }
            }
        }


        /// <summary>
        /// Calculates the Standard Deviation.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static double calc_Standard_Deviation(double[] data)
        {
            // Same rules as the n-based overload, applied to the whole array.
            if (data == null) return double.NaN;

            /*
            =================================================
             Returns the standard deviation of the data array.
            =================================================
           */
            double variance = 0.0;

            // The whole array counts, so this follows the same path as the n-based overload with n
            // = data.Length and gives the same result for the same array.
            int n = data.Length;

            // Empty and one-element arrays both stop here with NaN, without calling GStat.
            if ((n <= 1))
            {
                return double.NaN;
            }
            else
            {
                variance = GStat.calc_Variance(n, data);
                if ((double.IsNaN(variance) || variance < 0))
                {
                    return double.NaN;
                }
                else
                {
                    if ((variance == 0.0))
                    {
                        return 0.0;
                    }
                    else
                    {
                        return System.Math.Sqrt(variance);
                    }
                }
            }
        }

        /// <summary>
        /// The fixed-arity deviation overloads wrap their arguments so that two or more values are
        /// always passed. One value would give NaN.
        /// </summary>
        public static double calc_Stdv(double data1, double data2)
        {
            // Two values pass the n <= 1 gate, so the result depends on the variance GStat reports
            // for the pair. Used for single-series slot 1.
            double[] data = { data1, data2 };
            // The call goes through the array overload, so the null, count and variance checks are
            // the same as for any array.
            double stdv = calc_Standard_Deviation(data);
            return stdv;
        }

        /// <summary>
        /// Three-value deviation for single-series slot 2 and for Exclude pooled slot 0.
        /// </summary>
        public static double calc_Stdv(double data1, double data2, double data3)
        {
            double[] data = { data1, data2, data3 };
            double stdv = calc_Standard_Deviation(data);
            return stdv;
        }

        /// <summary>
        /// Four-value deviation for single-series slot 3 and for all-groups pooled slot 0.
        /// </summary>
        public static double calc_Stdv(double data1, double data2, double data3, double data4)
        {
            double[] data = { data1, data2, data3, data4 };
            double stdv = calc_Standard_Deviation(data);
            return stdv;
        }

        /// <summary>
        /// Five-value deviation, called only for single-series slot 4 in this class.
        /// </summary>
        public static double calc_Stdv(double data1, double data2, double data3, double data4,
                double data5)
        {
            double[] data = { data1, data2, data3, data4, data5 };
            double stdv = calc_Standard_Deviation(data);
            return stdv;
        }

        /// <summary>
        /// Six-value deviation for single-series slot 5 and for Exclude slot 1.
        /// </summary>
        public static double calc_Stdv(double data1, double data2, double data3, double data4,
                double data5, double data6)
        {
            double[] data = { data1, data2, data3, data4, data5, data6 };
            double stdv = calc_Standard_Deviation(data);
            return stdv;
        }

        /// <summary>
        /// Seven-value deviation for single-series slot 6.
        /// </summary>
        public static double calc_Stdv(double data1, double data2, double data3, double data4,
                double data5, double data6, double data7)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7 };
            double stdv = calc_Standard_Deviation(data);
            return stdv;
        }

        /// <summary>
        /// Eight-value deviation for single-series slot 7 and for all-groups slot 1.
        /// </summary>
        public static double calc_Stdv(double data1, double data2, double data3, double data4,
                double data5, double data6, double data7, double data8)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8 };
            double stdv = calc_Standard_Deviation(data);
            return stdv;
        }

        /// <summary>
        /// Nine-value deviation for single-series slot 8 and for Exclude slot 2.
        /// </summary>
        public static double calc_Stdv(double data1, double data2, double data3, double data4,
                double data5, double data6, double data7, double data8, double data9)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8,
                        data9 };
            double stdv = calc_Standard_Deviation(data);
            return stdv;
        }

        /// <summary>
        /// Ten-value deviation for single-series slot 9.
        /// </summary>
        public static double calc_Stdv(double data1, double data2, double data3, double data4,
                double data5, double data6, double data7, double data8, double data9,
                double data10)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8,
                        data9, data10 };
            double stdv = calc_Standard_Deviation(data);
            return stdv;
        }

        /// <summary>
        /// Twelve-value deviation shared by Exclude slot 3 and all-groups slot 2.
        /// </summary>
        public static double calc_Stdv(double data1, double data2, double data3, double data4,
                double data5, double data6, double data7, double data8, double data9,
                double data10, double data11, double data12)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8,
                        data9, data10, data11, data12 };
            double stdv = calc_Standard_Deviation(data);
            return stdv;
        }

        /// <summary>
        /// Fifteen-value deviation for Exclude slot 4.
        /// </summary>
        public static double calc_Stdv(double data1, double data2, double data3, double data4,
                double data5, double data6, double data7, double data8, double data9,
                double data10, double data11, double data12, double data13, double data14,
                double data15)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8,
                        data9, data10, data11, data12, data13, data14, data15};
            double stdv = calc_Standard_Deviation(data);
            return stdv;
        }

        /// <summary>
        /// Sixteen-value deviation for all-groups slot 3.
        /// </summary>
        public static double calc_Stdv(double data1, double data2, double data3, double data4,
                double data5, double data6, double data7, double data8, double data9,
                double data10, double data11, double data12, double data13, double data14,
                double data15, double data16)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8,
                        data9, data10, data11, data12, data13, data14, data15, data16};
            double stdv = calc_Standard_Deviation(data);
            return stdv;
        }

        /// <summary>
        /// Eighteen-value deviation for Exclude slot 5.
        /// </summary>
        public static double calc_Stdv(double data1, double data2, double data3, double data4,
                double data5, double data6, double data7, double data8, double data9,
               double data10, double data11, double data12, double data13, double data14,
                double data15, double data16, double data17, double data18)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8,
                        data9, data10, data11, data12, data13, data14, data15, data16, data17,
                        data18};
            double stdv = calc_Standard_Deviation(data);
            return stdv;
        }

        /// <summary>
        /// Twenty-value deviation for all-groups slot 4.
        /// </summary>
        public static double calc_Stdv(double data1, double data2, double data3, double data4,
                double data5, double data6, double data7, double data8, double data9,
                double data10, double data11, double data12, double data13, double data14,
                double data15, double data16, double data17, double data18, double data19,
                double data20)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8,
                        data9, data10, data11, data12, data13, data14, data15, data16, data17,
                        data18, data19, data20};
            double stdv = calc_Standard_Deviation(data);
            return stdv;
        }

        /// <summary>
        /// Twenty-one-value deviation for Exclude slot 6.
        /// </summary>
        public static double calc_Stdv(double data1, double data2, double data3, double data4,
                double data5, double data6, double data7, double data8, double data9,
                double data10, double data11, double data12, double data13, double data14,
               double data15, double data16, double data17, double data18, double data19,
                double data20, double data21)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8,
                        data9, data10, data11, data12, data13, data14, data15, data16, data17,
                        data18, data19, data20, data21};
            double stdv = calc_Standard_Deviation(data);
            return stdv;
        }

        /// <summary>
        /// Twenty-four-value deviation shared by Exclude slot 7 and all-groups slot 5.
        /// </summary>
        public static double calc_Stdv(double data1, double data2, double data3, double data4,
                double data5, double data6, double data7, double data8, double data9,
                double data10, double data11, double data12, double data13, double data14,
               double data15, double data16, double data17, double data18, double data19,
               double data20, double data21, double data22, double data23, double data24)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8,
                        data9, data10, data11, data12, data13, data14, data15, data16, data17,
                        data18, data19, data20, data21, data22, data23, data24};
            double stdv = calc_Standard_Deviation(data);
            return stdv;
        }

        /// <summary>
        /// Twenty-seven-value deviation for Exclude slot 8.
        /// </summary>
        public static double calc_Stdv(double data1, double data2, double data3, double data4,
                double data5, double data6, double data7, double data8, double data9,
                double data10, double data11, double data12, double data13, double data14,
                double data15, double data16, double data17, double data18, double data19,
                double data20, double data21, double data22, double data23, double data24,
                double data25, double data26, double data27)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8,
                        data9, data10, data11, data12, data13, data14, data15, data16, data17,
                        data18, data19, data20, data21, data22, data23, data24,
                        data25, data26, data27};
            double stdv = calc_Standard_Deviation(data);
            return stdv;
        }

        /// <summary>
        /// Twenty-eight-value deviation for all-groups slot 6.
        /// </summary>
        public static double calc_Stdv(double data1, double data2, double data3, double data4,
                double data5, double data6, double data7, double data8, double data9,
                double data10, double data11, double data12, double data13, double data14,
                double data15, double data16, double data17, double data18, double data19,
                double data20, double data21, double data22, double data23, double data24,
                double data25, double data26, double data27, double data28)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8,
                        data9, data10, data11, data12, data13, data14, data15, data16, data17,
                        data18, data19, data20, data21, data22, data23, data24,
                        data25, data26, data27, data28};
            double stdv = calc_Standard_Deviation(data);
            return stdv;
        }

        /// <summary>
        /// Thirty-value deviation for Exclude slot 9.
        /// </summary>
        public static double calc_Stdv(double data1, double data2, double data3, double data4,
                double data5, double data6, double data7, double data8, double data9,
                double data10, double data11, double data12, double data13, double data14,
                double data15, double data16, double data17, double data18, double data19,
                double data20, double data21, double data22, double data23, double data24,
                double data25, double data26, double data27, double data28, double data29,
                double data30)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8,
                        data9, data10, data11, data12, data13, data14, data15, data16, data17,
                        data18, data19, data20, data21, data22, data23, data24,
                        data25, data26, data27, data28, data29, data30};
            double stdv = calc_Standard_Deviation(data);
            return stdv;
        }

        /// <summary>
        /// Thirty-two-value deviation for all-groups slot 7.
        /// </summary>
        public static double calc_Stdv(double data1, double data2, double data3, double data4,
                double data5, double data6, double data7, double data8, double data9,
                double data10, double data11, double data12, double data13, double data14,
                double data15, double data16, double data17, double data18, double data19,
                double data20, double data21, double data22, double data23, double data24,
                double data25, double data26, double data27, double data28, double data29,
                double data30, double data31, double data32)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8,
                        data9, data10, data11, data12, data13, data14, data15, data16, data17,
                        data18, data19, data20, data21, data22, data23, data24,
                        data25, data26, data27, data28, data29, data30, data31, data32};
            double stdv = calc_Standard_Deviation(data);
            return stdv;
        }

        /// <summary>
        /// Thirty-six-value deviation for all-groups slot 8.
        /// </summary>
        public static double calc_Stdv(double data1, double data2, double data3, double data4,
                double data5, double data6, double data7, double data8, double data9,
                double data10, double data11, double data12, double data13, double data14,
                double data15, double data16, double data17, double data18, double data19,
                double data20, double data21, double data22, double data23, double data24,
                double data25, double data26, double data27, double data28, double data29,
                double data30, double data31, double data32, double data33, double data34,
                double data35, double data36)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8,
                        data9, data10, data11, data12, data13, data14, data15, data16, data17,
                        data18, data19, data20, data21, data22, data23, data24,
                        data25, data26, data27, data28, data29, data30, data31, data32,
                        data33, data34, data35, data36};
            double stdv = calc_Standard_Deviation(data);
            return stdv;
        }

        /// <summary>
        /// Forty-value deviation for all-groups slot 9.
        /// </summary>
        public static double calc_Stdv(double data1, double data2, double data3, double data4,
                double data5, double data6, double data7, double data8, double data9,
                double data10, double data11, double data12, double data13, double data14,
                double data15, double data16, double data17, double data18, double data19,
                double data20, double data21, double data22, double data23, double data24,
                double data25, double data26, double data27, double data28, double data29,
                double data30, double data31, double data32, double data33, double data34,
                double data35, double data36, double data37, double data38, double data39,
                double data40)
        {
            double[] data = { data1, data2, data3, data4, data5, data6, data7, data8,
                        data9, data10, data11, data12, data13, data14, data15, data16, data17,
                        data18, data19, data20, data21, data22, data23, data24, data25, data26, data27,
                        data28, data29, data30, data31, data32, data33, data34, data35, data36,
                        data37, data38, data39, data40};
            double stdv = calc_Standard_Deviation(data);
            // The array goes to calc_Standard_Deviation(double[]), which takes n from its length,
            // here 40.
            return stdv;
        }

        #endregion

        #region Standard Deviation Vector


        /// <summary>
        /// Running standard deviation over the first ten values: slot k uses MeanVec[0..k]. MeanVec
        /// must hold at least ten values.
        /// </summary>
        public static double[] get_Standard_Deviation_Vector(double[] MeanVec)
        {
            // Ten slots. MeanVec is read only at indices 1 to 9 by the deviation calls, since slot
            // 0 reads nothing.
            double[] arr1 = new double[10];

            // A deviation needs at least two values, so slot 0 is marked undefined. Later ratios
            // and limits inherit this NaN.
            arr1[0] = double.NaN;

            // Slot 1 is the first slot with enough values, and it is computed from MeanVec[0] and
            // MeanVec[1] alone.
            arr1[1] = calc_Stdv(MeanVec[0], MeanVec[1]);

            arr1[2] = calc_Stdv(MeanVec[0], MeanVec[1], MeanVec[2]);

            arr1[3] = calc_Stdv(MeanVec[0], MeanVec[1], MeanVec[2], MeanVec[3]);

            arr1[4] = calc_Stdv(MeanVec[0], MeanVec[1], MeanVec[2], MeanVec[3], MeanVec[4]);

            arr1[5] = calc_Stdv(MeanVec[0], MeanVec[1], MeanVec[2], MeanVec[3], MeanVec[4],
                                                        MeanVec[5]);
            arr1[6] = calc_Stdv(MeanVec[0], MeanVec[1], MeanVec[2], MeanVec[3], MeanVec[4],
                                                        MeanVec[5], MeanVec[6]);

            arr1[7] = calc_Stdv(MeanVec[0], MeanVec[1], MeanVec[2], MeanVec[3], MeanVec[4],
                                                        MeanVec[5], MeanVec[6], MeanVec[7]);

            arr1[8] = calc_Stdv(MeanVec[0], MeanVec[1], MeanVec[2], MeanVec[3], MeanVec[4],
                                                        MeanVec[5], MeanVec[6], MeanVec[7], MeanVec[8]);

            // Slot 9 uses all ten values, MeanVec[0..9].
            arr1[9] = calc_Stdv(MeanVec[0], MeanVec[1], MeanVec[2], MeanVec[3], MeanVec[4],
                                                        MeanVec[5], MeanVec[6], MeanVec[7], MeanVec[8],
                                                        MeanVec[9]);
            // get_CV_Vector and the ConfCoef-first get_UCL_Vector and get_CUCL_Vector set their
            // own slot 0 without reading this NaN.
            return arr1;
        }


        /// <summary>
        /// Calculates the Quadratic Standard Deviation of the Trend Analysis standard deviations.
        /// </summary>
        /// <param name="MeanVec"></param>
        /// <returns></returns>
        public static double calc_Quad_Standard_Deviation(double[] MeanVec)
        {
            // Uses every element. Fewer than two elements yields NaN through the n <= 1 rule.
            int n = MeanVec.Length;
            // n is the full length, so for a non-null array this matches
            // calc_Standard_Deviation(MeanVec). A null MeanVec throws on Length before the null
            // check there is reached.
            return GStat.calc_Standard_Deviation(n, MeanVec);
        }


        /// <summary>
        /// Running standard deviation over the whole input. Slot j covers the first j + 1 values.
        /// Slot 0 is always NaN.
        /// </summary>
        public static double[] get_Composite_Standard_Deviation_Vector(double[] MeanVec)
        {
            int j;
            // A null input throws here, and an empty input throws when slot 0 is written.
            int num = MeanVec.Length;
            double[] Stdv_Vec = new double[num];

            // A single value has no spread, so slot 0 is NaN, as in the ten-slot version.
            Stdv_Vec[0] = double.NaN;

            for (j = 1; j < num; j++)
            {
                // j + 1 is at least 2 inside the loop, so the n <= 1 gate never fires here and a
                // NaN can come only from the variance.
                Stdv_Vec[j] = calc_Standard_Deviation(j + 1, MeanVec);
            }

            return Stdv_Vec;
        }

        /// <summary>
        /// Pooled running standard deviation across groups. Slot k pools 3(k + 1) or 4(k + 1)
        /// values.
        /// </summary>
        public static double[] get_Standard_Deviation_Vector(bool Exclude,
                                                double[] Mean1Vec, double[] Mean2Vec,
                                                double[] Mean3Vec, double[] Mean4Vec)
        {

            // Ten slots. Mean2Vec is not read when Exclude is set.
            double[] StdVec = new double[10];

            if (Exclude)
            {
                // Unlike the single-series version, slot 0 already pools three or four values, so
                // it is normally defined.
                StdVec[0] = calc_Stdv(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0]);

                // Slot 1 pools six values, periods 0 and 1 of groups 1, 3 and 4.
                StdVec[1] = calc_Stdv(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0],
                                        Mean1Vec[1], Mean3Vec[1], Mean4Vec[1]);

                StdVec[2] = calc_Stdv(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0],
                                        Mean1Vec[1], Mean3Vec[1], Mean4Vec[1],
                                        Mean1Vec[2], Mean3Vec[2], Mean4Vec[2]);

                StdVec[3] = calc_Stdv(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0],
                                        Mean1Vec[1], Mean3Vec[1], Mean4Vec[1],
                                        Mean1Vec[2], Mean3Vec[2], Mean4Vec[2],
                                        Mean1Vec[3], Mean3Vec[3], Mean4Vec[3]);

                StdVec[4] = calc_Stdv(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0],
                                        Mean1Vec[1], Mean3Vec[1], Mean4Vec[1],
                                        Mean1Vec[2], Mean3Vec[2], Mean4Vec[2],
                                        Mean1Vec[3], Mean3Vec[3], Mean4Vec[3],
                                        Mean1Vec[4], Mean3Vec[4], Mean4Vec[4]);

                StdVec[5] = calc_Stdv(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0],
                                        Mean1Vec[1], Mean3Vec[1], Mean4Vec[1],
                                        Mean1Vec[2], Mean3Vec[2], Mean4Vec[2],
                                        Mean1Vec[3], Mean3Vec[3], Mean4Vec[3],
                                        Mean1Vec[4], Mean3Vec[4], Mean4Vec[4],
                                        Mean1Vec[5], Mean3Vec[5], Mean4Vec[5]);

                StdVec[6] = calc_Stdv(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0],
                                        Mean1Vec[1], Mean3Vec[1], Mean4Vec[1],
                                        Mean1Vec[2], Mean3Vec[2], Mean4Vec[2],
                                        Mean1Vec[3], Mean3Vec[3], Mean4Vec[3],
                                        Mean1Vec[4], Mean3Vec[4], Mean4Vec[4],
                                        Mean1Vec[5], Mean3Vec[5], Mean4Vec[5],
                                        Mean1Vec[6], Mean3Vec[6], Mean4Vec[6]);

                StdVec[7] = calc_Stdv(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0],
                                        Mean1Vec[1], Mean3Vec[1], Mean4Vec[1],
                                        Mean1Vec[2], Mean3Vec[2], Mean4Vec[2],
                                        Mean1Vec[3], Mean3Vec[3], Mean4Vec[3],
                                        Mean1Vec[4], Mean3Vec[4], Mean4Vec[4],
                                        Mean1Vec[5], Mean3Vec[5], Mean4Vec[5],
                                        Mean1Vec[6], Mean3Vec[6], Mean4Vec[6],
                                        Mean1Vec[7], Mean3Vec[7], Mean4Vec[7]);

                StdVec[8] = calc_Stdv(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0],
                                        Mean1Vec[1], Mean3Vec[1], Mean4Vec[1],
                                        Mean1Vec[2], Mean3Vec[2], Mean4Vec[2],
                                        Mean1Vec[3], Mean3Vec[3], Mean4Vec[3],
                                        Mean1Vec[4], Mean3Vec[4], Mean4Vec[4],
                                        Mean1Vec[5], Mean3Vec[5], Mean4Vec[5],
                                        Mean1Vec[6], Mean3Vec[6], Mean4Vec[6],
                                        Mean1Vec[7], Mean3Vec[7], Mean4Vec[7],
                                        Mean1Vec[8], Mean3Vec[8], Mean4Vec[8]);

                // Slot 9 pools all thirty values.
                StdVec[9] = calc_Stdv(Mean1Vec[0], Mean3Vec[0], Mean4Vec[0],
                                        Mean1Vec[1], Mean3Vec[1], Mean4Vec[1],
                                        Mean1Vec[2], Mean3Vec[2], Mean4Vec[2],
                                        Mean1Vec[3], Mean3Vec[3], Mean4Vec[3],
                                        Mean1Vec[4], Mean3Vec[4], Mean4Vec[4],
                                        Mean1Vec[5], Mean3Vec[5], Mean4Vec[5],
                                        Mean1Vec[6], Mean3Vec[6], Mean4Vec[6],
                                        Mean1Vec[7], Mean3Vec[7], Mean4Vec[7],
                                        Mean1Vec[8], Mean3Vec[8], Mean4Vec[8],
                                        Mean1Vec[9], Mean3Vec[9], Mean4Vec[9]);
            }
            else
            {
                // All-groups slot 0 pools four values, enough to pass the two-value minimum of the
                // deviation method.
                StdVec[0] = calc_Stdv(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0]);

                StdVec[1] = calc_Stdv(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0],
                                        Mean1Vec[1], Mean2Vec[1], Mean3Vec[1], Mean4Vec[1]);

                StdVec[2] = calc_Stdv(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0],
                                        Mean1Vec[1], Mean2Vec[1], Mean3Vec[1], Mean4Vec[1],
                                        Mean1Vec[2], Mean2Vec[2], Mean3Vec[2], Mean4Vec[2]);

                StdVec[3] = calc_Stdv(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0],
                                        Mean1Vec[1], Mean2Vec[1], Mean3Vec[1], Mean4Vec[1],
                                        Mean1Vec[2], Mean2Vec[2], Mean3Vec[2], Mean4Vec[2],
                                        Mean1Vec[3], Mean2Vec[3], Mean3Vec[3], Mean4Vec[3]);

                StdVec[4] = calc_Stdv(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0],
                                        Mean1Vec[1], Mean2Vec[1], Mean3Vec[1], Mean4Vec[1],
                                        Mean1Vec[2], Mean2Vec[2], Mean3Vec[2], Mean4Vec[2],
                                        Mean1Vec[3], Mean2Vec[3], Mean3Vec[3], Mean4Vec[3],
                                        Mean1Vec[4], Mean2Vec[4], Mean3Vec[4], Mean4Vec[4]);

                StdVec[5] = calc_Stdv(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0],
                                        Mean1Vec[1], Mean2Vec[1], Mean3Vec[1], Mean4Vec[1],
                                        Mean1Vec[2], Mean2Vec[2], Mean3Vec[2], Mean4Vec[2],
                                        Mean1Vec[3], Mean2Vec[3], Mean3Vec[3], Mean4Vec[3],
                                        Mean1Vec[4], Mean2Vec[4], Mean3Vec[4], Mean4Vec[4],
                                        Mean1Vec[5], Mean2Vec[5], Mean3Vec[5], Mean4Vec[5]);

                StdVec[6] = calc_Stdv(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0],
                                        Mean1Vec[1], Mean2Vec[1], Mean3Vec[1], Mean4Vec[1],
                                        Mean1Vec[2], Mean2Vec[2], Mean3Vec[2], Mean4Vec[2],
                                        Mean1Vec[3], Mean2Vec[3], Mean3Vec[3], Mean4Vec[3],
                                        Mean1Vec[4], Mean2Vec[4], Mean3Vec[4], Mean4Vec[4],
                                        Mean1Vec[5], Mean2Vec[5], Mean3Vec[5], Mean4Vec[5],
                                        Mean1Vec[6], Mean2Vec[6], Mean3Vec[6], Mean4Vec[6]);

                StdVec[7] = calc_Stdv(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0],
                                        Mean1Vec[1], Mean2Vec[1], Mean3Vec[1], Mean4Vec[1],
                                        Mean1Vec[2], Mean2Vec[2], Mean3Vec[2], Mean4Vec[2],
                                        Mean1Vec[3], Mean2Vec[3], Mean3Vec[3], Mean4Vec[3],
                                        Mean1Vec[4], Mean2Vec[4], Mean3Vec[4], Mean4Vec[4],
                                        Mean1Vec[5], Mean2Vec[5], Mean3Vec[5], Mean4Vec[5],
                                        Mean1Vec[6], Mean2Vec[6], Mean3Vec[6], Mean4Vec[6],
                                        Mean1Vec[7], Mean2Vec[7], Mean3Vec[7], Mean4Vec[7]);

                StdVec[8] = calc_Stdv(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0],
                                        Mean1Vec[1], Mean2Vec[1], Mean3Vec[1], Mean4Vec[1],
                                        Mean1Vec[2], Mean2Vec[2], Mean3Vec[2], Mean4Vec[2],
                                        Mean1Vec[3], Mean2Vec[3], Mean3Vec[3], Mean4Vec[3],
                                        Mean1Vec[4], Mean2Vec[4], Mean3Vec[4], Mean4Vec[4],
                                        Mean1Vec[5], Mean2Vec[5], Mean3Vec[5], Mean4Vec[5],
                                        Mean1Vec[6], Mean2Vec[6], Mean3Vec[6], Mean4Vec[6],
                                        Mean1Vec[7], Mean2Vec[7], Mean3Vec[7], Mean4Vec[7],
                                        Mean1Vec[8], Mean2Vec[8], Mean3Vec[8], Mean4Vec[8]);

                // Slot 9 pools all forty values.
                StdVec[9] = calc_Stdv(Mean1Vec[0], Mean2Vec[0], Mean3Vec[0], Mean4Vec[0],
                                        Mean1Vec[1], Mean2Vec[1], Mean3Vec[1], Mean4Vec[1],
                                        Mean1Vec[2], Mean2Vec[2], Mean3Vec[2], Mean4Vec[2],
                                        Mean1Vec[3], Mean2Vec[3], Mean3Vec[3], Mean4Vec[3],
                                        Mean1Vec[4], Mean2Vec[4], Mean3Vec[4], Mean4Vec[4],
                                        Mean1Vec[5], Mean2Vec[5], Mean3Vec[5], Mean4Vec[5],
                                        Mean1Vec[6], Mean2Vec[6], Mean3Vec[6], Mean4Vec[6],
                                        Mean1Vec[7], Mean2Vec[7], Mean3Vec[7], Mean4Vec[7],
                                        Mean1Vec[8], Mean2Vec[8], Mean3Vec[8], Mean4Vec[8],
                                        Mean1Vec[9], Mean2Vec[9], Mean3Vec[9], Mean4Vec[9]);
            }
            return StdVec;
        }
        #endregion

        #region Coefficient of Variation

        /// <summary>
        /// Running coefficient of variation: the running deviation divided by the running mean,
        /// slot by slot. For example, a deviation of 2 over a mean of 8 gives 0.25.
        /// </summary>
        public static double[] get_CV_Vector(double[] MeanVec)
        {
            double[] CV_Vec = new double[10];
            // Both helper vectors have ten slots, the same as CV_Vec, so the loop indexes all
            // three with the same i.
            double[] stdv_Vec = get_Standard_Deviation_Vector(MeanVec);
            // Slot i of the deviation and mean vectors both cover MeanVec[0..i], so each ratio
            // compares the spread and the centre of the same values.
            double[] Mean_Vec = get_Mean_Vector(MeanVec);

            // Slot 0 has no deviation, so the ratio is left undefined.
            CV_Vec[0] = double.NaN;

            // A negative running mean gives a negative ratio, because the deviation is never
            // negative. A deviation of 3 over a mean of -15 gives -0.2.
            for (int i = 1; i < 10; i++)
            {
                // A zero running mean yields infinity, or NaN if the deviation is also zero. No
                // exception is raised because this is floating-point division.
                CV_Vec[i] = stdv_Vec[i] / Mean_Vec[i];
            }
            return CV_Vec;
        }

        /// <summary>
        /// Calculates the Quadratic Coefficient of Variation of the Trend Analysis coefficients of variation.
        /// </summary>
        /// <param name="MeanVec"></param>
        /// <returns></returns>
        public static double calc_Quad_CV(double[] MeanVec)
        {
            // Mean and deviation are taken over the same full set of values before the ratio is
            // formed.
            int num = MeanVec.Length;
            // Because num is read from MeanVec.Length first, a null MeanVec throws before this
            // call is made.
            double MeanAll = GStat.calc_Mean(num, MeanVec);
            double stdvAll = GStat.calc_Standard_Deviation(num, MeanVec);
            return GStat.calc_CV(MeanAll, stdvAll);
        }

        /// <summary>
        /// Running coefficient of variation for input of any length. Its deviation and mean vectors
        /// come from the composite builders, so they have the same length as MeanVec.
        /// </summary>
        public static double[] get_Composite_CV_Vector(double[] MeanVec)
        {
            int j;
            // A null input throws on Length. An empty input throws inside
            // get_Composite_Standard_Deviation_Vector when its slot 0 is written.
            int num = MeanVec.Length;
            double[] CV_Vec = new double[num];
            // Both helper vectors have length num, so every index j below num is valid for them.
            double[] stdv_Vec = get_Composite_Standard_Deviation_Vector(MeanVec);
            double[] Mean_Vec = get_Composite_Mean_Vector(MeanVec);

            // This matches get_CV_Vector. Dividing the NaN in stdv_Vec[0] would give NaN as well.
            CV_Vec[0] = double.NaN;

            for (j = 1; j < num; j++)
            {
                // A zero running mean gives infinity or NaN in this slot only. For a deviation of
                // 2 and a mean of 5, the slot is 0.4.
                CV_Vec[j] = stdv_Vec[j] / Mean_Vec[j];
            }
            return CV_Vec;
        }

        /// <summary>
        /// Pooled coefficient of variation. Slot 0 is computed here, because pooled slot 0 already
        /// has three or four values.
        /// </summary>
        public static double[] get_CV_Vector(bool Exclude,
                                        double[] Mean1Vec, double[] Mean2Vec,
                                        double[] Mean3Vec, double[] Mean4Vec)
        {
            double[] CV_Vec = new double[10];
            // The same Exclude flag goes to both builders, so the deviation and the mean in each
            // slot pool the same groups and periods.
            double[] stdv_Vec = get_Standard_Deviation_Vector(Exclude, Mean1Vec, Mean2Vec,
                                                                Mean3Vec, Mean4Vec);
            double[] Mean_Vec = get_Mean_Vector(Exclude, Mean1Vec, Mean2Vec,
                                                    Mean3Vec, Mean4Vec);
            // A mean of zero in any slot gives infinity or NaN in that slot only.
            for (int i = 0; i < 10; i++)
            {
                // Slot i divides over 3(i + 1) or 4(i + 1) pooled values. A pooled deviation of 3
                // over a pooled mean of 15 gives 0.2.
                CV_Vec[i] = stdv_Vec[i] / Mean_Vec[i];
            }
            return CV_Vec;
        }
        #endregion

        #region UCL

        /// <summary>
        /// One-sided upper limit: mean + T × stdv / sqrt(n). For example, with mean 10, stdv 2 and
        /// n = 4, the result is 10 + T × 1.
        /// </summary>
        public static double calc_Student_T_UCL(int n, double ConfCoef, double mean,
                                                double stdv)
        {
            double T = 0.0;
            double UCL = 0.0;


            // Zero or negative n returns NaN before any lookup. Together with the n == 1 return
            // below, this means Calc.T_Cutoff is called only with n of 2 or more.
            if (n < 1) return double.NaN;

            // With one value there is no spread to widen by, so the mean itself is the limit.
            if (n == 1) return mean;

            // The cutoff depends on n as well as ConfCoef. The Chebyshev limit differs here: its
            // cutoff uses ConfCoef alone.
            T = Calc.T_Cutoff(n, ConfCoef);
            // A NaN cutoff short-circuits the formula and is passed on as NaN.
            if (double.IsNaN(T))
            {
                return double.NaN;
            }

            // stdv is squared, so its sign does not matter. A NaN stdv makes the limit NaN.
            UCL = mean + (T * System.Math.Sqrt(((stdv * stdv) / n)));
            // With n = 9, stdv 6, mean 20 and a cutoff of 2, the limit is 20 + 2 × sqrt(36 / 9) =
            // 24.
            return UCL;
        }


        /// <summary>
        /// Chebyshev limits for the ten running positions. Slot k uses n = k + 1, which must match
        /// how meanVec and stdvVec were built.
        /// </summary>
        public static double[] get_CUCL_Vector(double ConfCoef, double[] meanVec, double[] stdvVec)
        {
            // Ten slots. meanVec and stdvVec must hold at least ten values.
            double[] UCLvec = new double[10];


            // Slot 0 has no deviation, so the mean is used as the limit.
            UCLvec[0] = meanVec[0];

            // Slot 1 pairs meanVec[1] and stdvVec[1] with n = 2. This matches the single-series
            // mean and deviation vectors, whose slot 1 covers two values.
            UCLvec[1] = calc_Chebyshev_UCL(2, ConfCoef, meanVec[1], stdvVec[1]);

            UCLvec[2] = calc_Chebyshev_UCL(3, ConfCoef, meanVec[2], stdvVec[2]);

            UCLvec[3] = calc_Chebyshev_UCL(4, ConfCoef, meanVec[3], stdvVec[3]);

            UCLvec[4] = calc_Chebyshev_UCL(5, ConfCoef, meanVec[4], stdvVec[4]);

            UCLvec[5] = calc_Chebyshev_UCL(6, ConfCoef, meanVec[5], stdvVec[5]);

            UCLvec[6] = calc_Chebyshev_UCL(7, ConfCoef, meanVec[6], stdvVec[6]);

            UCLvec[7] = calc_Chebyshev_UCL(8, ConfCoef, meanVec[7], stdvVec[7]);

            UCLvec[8] = calc_Chebyshev_UCL(9, ConfCoef, meanVec[8], stdvVec[8]);

            // Slot 9 uses n = 10, so the half-width is T × |stdv| / sqrt(10).
            UCLvec[9] = calc_Chebyshev_UCL(10, ConfCoef, meanVec[9], stdvVec[9]);
            return UCLvec;
        }

        /// <summary>
        /// The count is the length of meanVec, which should be the number of values that mean and
        /// stdv were computed from.
        /// </summary>
        public static double calc_Quad_CUCL(double ConfCoef, double stdv, double mean, double[] meanVec)
        {
            // calc_Quad_CUCL takes stdv before mean, while calc_Chebyshev_UCL takes mean before
            // stdv, so this call passes them in the callee's order. A null meanVec throws on
            // Length.
            int n = meanVec.Length;
            return calc_Chebyshev_UCL(n, ConfCoef, mean, stdv);
        }

        /// <summary>
        /// Chebyshev limit per composite position, with n = j + 1. stdvVec must be at least as long
        /// as meanVec.
        /// </summary>
        public static double[] get_Composite_CUCL_Vector(double ConfCoef, double[] meanVec, double[] stdvVec)
        {
            int j;
            // An empty meanVec throws when slot 0 is written, and a null one throws on Length.
            int num = meanVec.Length;
            double[] UCLvec = new double[num];

            UCLvec[0] = meanVec[0];

            for (j = 1; j < num; j++)
            {
                // n = j + 1 assumes slot j of both vectors summarises the first j + 1 values, as
                // the composite mean and deviation builders produce.
                UCLvec[j] = calc_Chebyshev_UCL(j + 1, ConfCoef, meanVec[j], stdvVec[j]);
            }
            return UCLvec;
        }

        /// <summary>
        /// mean + T × sqrt(stdv² / n). The cutoff depends only on the confidence coefficient, not
        /// on n. An n of zero makes the division give infinity or NaN.
        /// </summary>
        public static double calc_Chebyshev_UCL(int n, double ConfCoef, double mean, double stdv)
        {
            double T = 0.0;
            double variance = 0.0;
            double UCL = 0.0;

            // Squaring makes the sign of stdv irrelevant, so the half-width works out to T ×
            // |stdv| / sqrt(n).
            variance = stdv * stdv;

            // The cutoff is looked up before n is used, so a NaN cutoff returns NaN for any n.
            T = Calc.Chebyshev_Cutoff(ConfCoef);
            if (double.IsNaN(T))
            {
                return double.NaN;
            }

            // For example, with stdv 3 and n = 9, sqrt(9 / 9) = 1, so the limit is mean + T.
            UCL = mean + (T * System.Math.Sqrt(variance / n));
            // There is no n == 1 shortcut here, unlike the Student-t limit: n = 1 gives mean + T ×
            // |stdv|.
            return UCL;
        }


        /// <summary>
        /// Student-t limits for the ten running positions. Slot k uses n = k + 1.
        /// </summary>
        public static double[] get_UCL_Vector(double ConfCoef, double[] meanVec, double[] stdvVec)
        {
            // Ten slots with n = k + 1 in slot k. Both input vectors need at least ten values.
            double[] UCLvec = new double[10];


            // calc_Student_T_UCL returns the mean for n = 1, so copying meanVec[0] gives the same
            // result without reading stdvVec[0].
            UCLvec[0] = meanVec[0];

            // Slot 1 is the first slot that reaches the cutoff lookup, with n = 2.
            UCLvec[1] = calc_Student_T_UCL(2, ConfCoef, meanVec[1], stdvVec[1]);

            UCLvec[2] = calc_Student_T_UCL(3, ConfCoef, meanVec[2], stdvVec[2]);

            UCLvec[3] = calc_Student_T_UCL(4, ConfCoef, meanVec[3], stdvVec[3]);

            UCLvec[4] = calc_Student_T_UCL(5, ConfCoef, meanVec[4], stdvVec[4]);

            UCLvec[5] = calc_Student_T_UCL(6, ConfCoef, meanVec[5], stdvVec[5]);

            UCLvec[6] = calc_Student_T_UCL(7, ConfCoef, meanVec[6], stdvVec[6]);

            UCLvec[7] = calc_Student_T_UCL(8, ConfCoef, meanVec[7], stdvVec[7]);

            UCLvec[8] = calc_Student_T_UCL(9, ConfCoef, meanVec[8], stdvVec[8]);

            // Slot 9 uses n = 10, and both the cutoff and the sqrt(10) divisor come from that
            // count.
            UCLvec[9] = calc_Student_T_UCL(10, ConfCoef, meanVec[9], stdvVec[9]);
            return UCLvec;

        }

        /// <summary>
        /// The count comes from meanVec, not from the mean and stdv arguments.
        /// </summary>
        public static double calc_Quad_UCL(double ConfCoef, double stdv, double mean, double[] meanVec)
        {
            // A null meanVec throws here. An empty one gives n = 0 and a NaN result, and a
            // one-element one returns mean unchanged.
            int n = meanVec.Length;
            // stdv and mean are passed in the callee's order, mean first.
            return calc_Student_T_UCL(n, ConfCoef, mean, stdv);
        }

        /// <summary>
        /// Student-t limit at each position with n = j + 1. Slot 0 copies the mean, which is the
        /// value calc_Student_T_UCL returns for n = 1. stdvVec must be at least as long as meanVec.
        /// </summary>
        public static double[] get_Composite_UCL_Vector(double ConfCoef, double[] meanVec, double[] stdvVec)
        {
            int j;
            // A null meanVec throws here, and an empty one throws when slot 0 is written.
            int num = meanVec.Length;
            double[] UCLvec = new double[num];

            UCLvec[0] = meanVec[0];

            for (j = 1; j < num; j++)
            {
                UCLvec[j] = calc_Student_T_UCL(j + 1, ConfCoef, meanVec[j], stdvVec[j]);
            }
            return UCLvec;
        }


        /// <summary>
        /// Like get_UCL_Vector, except that each slot's sample count comes from nVec instead of
        /// being implied by the slot index.
        /// </summary>
        public static double[] get_UCL_Vector(double[] nVec, double ConfCoef, double[] meanVec, double[] stdvVec)
        {
            // Ten slots. nVec, meanVec and stdvVec need ten values each. Slot 0 also goes through
            // calc_Student_T_UCL here, so stdvVec[0] is used whenever the rounded count exceeds 1.
            double[] UCLvec = new double[10];

            // Adding 0.5 before the int cast rounds a non-negative count to the nearest integer.
            // For example, 3.6 becomes 4 and 3.4 becomes 3. A rounded count below 1 yields NaN.
            UCLvec[0] = calc_Student_T_UCL((int)(nVec[0] + 0.5), ConfCoef, meanVec[0], stdvVec[0]);

            // With nVec from get_Quad_Run_Vector the counts are whole numbers such as 6, and
            // adding 0.5 then truncating leaves them unchanged.
            UCLvec[1] = calc_Student_T_UCL((int)(nVec[1] + 0.5), ConfCoef, meanVec[1], stdvVec[1]);

            UCLvec[2] = calc_Student_T_UCL((int)(nVec[2] + 0.5), ConfCoef, meanVec[2], stdvVec[2]);

            UCLvec[3] = calc_Student_T_UCL((int)(nVec[3] + 0.5), ConfCoef, meanVec[3], stdvVec[3]);

            UCLvec[4] = calc_Student_T_UCL((int)(nVec[4] + 0.5), ConfCoef, meanVec[4], stdvVec[4]);

            UCLvec[5] = calc_Student_T_UCL((int)(nVec[5] + 0.5), ConfCoef, meanVec[5], stdvVec[5]);

            UCLvec[6] = calc_Student_T_UCL((int)(nVec[6] + 0.5), ConfCoef, meanVec[6], stdvVec[6]);

            UCLvec[7] = calc_Student_T_UCL((int)(nVec[7] + 0.5), ConfCoef, meanVec[7], stdvVec[7]);

            UCLvec[8] = calc_Student_T_UCL((int)(nVec[8] + 0.5), ConfCoef, meanVec[8], stdvVec[8]);

            // With the Exclude counts slot 9 uses n = 30, and with the all-group counts it uses n
            // = 40.
            UCLvec[9] = calc_Student_T_UCL((int)(nVec[9] + 0.5), ConfCoef, meanVec[9], stdvVec[9]);
            return UCLvec;
        }
        #endregion
        #region Number Vector

        /// <summary>
        /// Number of pooled values behind each pooled running slot: 3(k + 1) when group 2 is
        /// excluded, 4(k + 1) otherwise. This matches the median counts and the interleaved layout.
        /// </summary>
        public static double[] get_Quad_Run_Vector(bool Exclude)
        {
            // A new array is created on every call, so a caller may modify the result without
            // affecting later calls.
            double[] QuadRunVec = { 3, 6, 9, 12, 15, 18, 21, 24, 27, 30 };
            // Each entry here is four times one more than its slot number. For slot 4 that is 4 ×
            // 5 = 20.
            double[] AllRunVec = { 4, 8, 12, 16, 20, 24, 28, 32, 36, 40 };

            if (Exclude)
            {
                // Returns the counts 3, 6, ... 30, which match the argument counts of the Exclude
                // pooled builders slot by slot.
                return QuadRunVec;
            }
            else
            {
                // Returns the counts 4, 8, ... 40, which match the all-groups pooled builders.
                return AllRunVec;
            }
        }
        #endregion
    }
}
