/*
 * Static helpers that turn raw numeric columns and group labels into values a chart can draw:
 * box-plot statistics and outliers, histogram bin edges and axis ranges, sampled points for fitted
 * curves and a conic contour, and "Layer N" labels with matching legend text and colors. Data
 * comes in as plain arrays, often with an explicit count n that must not exceed their lengths, and
 * leaves as new arrays or out parameters; the sorting helpers work on copies. The layer path has a
 * fixed order: get_Equal_Distribution_Group_Vector or get_Custom_Distribution_Group_Vector builds
 * ascending cut points ending in double.MaxValue and labels each value through
 * get_Derived_Group_Vector. get_Legend_Vector then takes the same cut vector to describe each
 * layer, and get_Group_Legend_Integer_Vector with Get_Marker_Color turns labels into colors. Every
 * method is static and no state is kept between calls.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ScoutLib
{
    /// <summary>Summary Lib for main graph generation.
    /// </summary>
    public class GraphLib 
    {

        /// <summary>
        /// Copies the first n entries of data and detects, returns null as soon as either holds a
        /// NaN, sorts the copies and returns the sorted data values as a new array. Both inputs
        /// need at least n entries. Example: data {3, 1, 2} gives {1, 2, 3}. The caller's arrays
        /// are not reordered because only the copies reach the sort.
        /// </summary>
        public static double[] get_WND_BoxPlot_Array(int n, double[] data, double[] detects)
        {
            int i = 0;
            double[] data_array = new double[n];
            double[] detect_array = new double[n];
            double[] analysis_array = new double[n];

            i = 0;
            while (i < n)
            {
                // The NaN checks run inside the copy loop, so a NaN at any position up to n-1
                // makes the whole call return null, not a partial array.
                if (System.Double.IsNaN(data[i]) == true) { return null; }
                data_array[i] = data[i];
                if (System.Double.IsNaN(detects[i]) == true) { return null; }
                detect_array[i] = detects[i];
                i++;
            }

            // Sort.dualsort receives both copies over the index range 0..n-1; only data_array is
            // read afterwards, so the ordering of detect_array has no effect on the result.
            Sort.dualsort(0, n - 1, data_array, detect_array);

            i = 0;
            while (i < n)
            {
                // The sorted values are copied into a third array, so the returned array is
                // distinct from the one that was sorted.
                analysis_array[i] = data_array[i];
                i++;
            }
            return analysis_array;
        }

        ////////////////////////////////////////////////////////////////////////////////////////
        // Group Vector Routines
        ////////////////////////////////////////////////////////////////////////////////////////

        /// <summary>Ensures order in the group items to be plotted
        /// </summary>
        public static string[] get_Ordered_Group_Items(string[] group_column)
        {
            // Returns the distinct labels of group_column sorted by Sort.StringVectorSort; both a
            // null and an empty column give null.
            if (group_column == null) { return null; }

            string[] nl_vec = get_Group_Items(group_column);
            // get_Group_Items returns null for an empty column, so that case is passed through
            // rather than sorted.
            if (nl_vec == null) { return null; }
            int g = nl_vec.Length;
            // The sort works on the fresh array from get_Group_Items, so group_column itself keeps
            // its order.
            Sort.StringVectorSort(nl_vec, 0, g - 1);
            return nl_vec;
        }

        /// <summary>Finds all the group names/items in a vector of strings
        /// </summary>
        public static string[] get_Group_Items(string[] group_column)
        {
            // Returns each distinct label once, in order of first appearance. Example: {"B", "A",
            // "B", "C"} gives {"B", "A", "C"}. Strings are compared by value with ==, and a null
            // entry counts as a label of its own. The work grows with n times the number of
            // distinct labels found.
            if (group_column == null) { return null; }

            int i = 0;
            int k = 1;
            int n = group_column.Length;
            if (n < 1) { return null; }
            bool found_flag = false;
            string group_nl_test = null;
            string[] group_items;
            string[] group_nl_vec = new string[n];

            // Seeding slot 0 with the first element lets k start at 1; the first loop pass then
            // finds it already present. This relies on the n < 1 check above.
            group_nl_vec[0] = group_column[0];
            for (i = 0; i < n; i++)
            {
                found_flag = false;
                group_nl_test = group_column[i];
                // Only the k slots filled so far are scanned, since the rest of group_nl_vec is
                // still null and could otherwise match a null label.
                for (int j = 0; j < k; j++)
                {
                    if (group_nl_test == group_nl_vec[j])
                    {
                        found_flag = true;
                    }
                }
                if (found_flag == false)
                {
                    // group_nl_vec has n slots, so k can never run past the end: at most every
                    // element is new.
                    group_nl_vec[k] = group_nl_test;
                    k++;
                }
            }
            // The result is trimmed to exactly k entries.
            group_items = new string[k];
            for (i = 0; i < k; i++) { group_items[i] = group_nl_vec[i]; }
            return group_items;
        }

        /// <summary>Gets the array of values for a group/array call.
        /// </summary>
        public static double[] get_Array_For_Group(string group, string[] group_column, double[] dataArray)
        {
            // Two passes: the first counts rows whose label equals group, the second copies their
            // values in original row order into an array of exactly that size. Example: group "A",
            // labels {"A", "B", "A"}, data {1, 2, 3} gives {1, 3}. Mismatched lengths return null;
            // a group that never appears gives an empty array.
            int i;
            int n1 = 0;
            int n = group_column.Length;
            if (n != dataArray.Length) { return null; }

            for (i = 0; i < n; i++)
            {
                if (group == group_column[i]) { n1++; }
            }
            int k = 0;
            double[] localArray = new double[n1];
            for (i = 0; i < n; i++)
            {
                if (group == group_column[i])
                {
                    localArray[k] = dataArray[i];
                    k++;
                }
            }
            return localArray;
        }


        /// <summary>
        /// Computes the mean X and mean Y of the rows labelled group through GStat.calc_Mean.
        /// groupVector must match the lengths of both Xdata and Ydata, because get_Array_For_Group
        /// returns null otherwise and .Length is read straight from its result.
        /// </summary>
        public static void Group_Mean_Position(string group, string[] groupVector, double[] Xdata, double[] Ydata, out double X, out double Y)
        {
            double[] Xvec = get_Array_For_Group(group, groupVector, Xdata);
            double[] Yvec = get_Array_For_Group(group, groupVector, Ydata);

            X = GStat.calc_Mean(Xvec.Length, Xvec);
            Y = GStat.calc_Mean(Yvec.Length, Yvec);

        }

        /// <summary> Gets the min and max and bin array for a histo from an object array of values
        /// First it finds the min and we from the set 
        /// Then it calculates the end of bin value array
        /// </summary>
        public static void get_Histo_Max_Bin_Array(int nBins, object[] objDataArray, out double min, out double max, out double[] binArray)
        {
            

            // The sentinels start inverted so that the first value read replaces both;
            // double.MinValue is the most negative finite double.
            min = double.MaxValue;
            max = double.MinValue;
            int m1;
            int i = 0;
            // Each element of objDataArray must be a double[], since the cast throws otherwise.
            // NaN entries never update min or max because every comparison with NaN is false.
            for (i = 0; i < objDataArray.Length; i++)
            {
                double[] dataSet = (double[])objDataArray[i];
                for (m1 = 0; m1 < dataSet.Length; m1++)
                {
                    if (dataSet[m1] > max) { max = dataSet[m1]; }
                    if (dataSet[m1] < min) { min = dataSet[m1]; }
                }
            }

            // binArray holds the upper edge of each of nBins equal-width bins, so its last entry
            // is max, up to rounding. Example: min 0, max 10, nBins 4 gives width 2.5 and edges
            // {2.5, 5, 7.5, 10}. If every dataset is empty, the sentinels stay in place and
            // bandwidth becomes negative infinity.
            double bandwidth = (max - min);
            double incrementalWidth = bandwidth / (double)nBins;
            binArray = new double[nBins];
            for (i = 0; i < nBins; i++)
            {
                binArray[i] = min + (incrementalWidth * (i + 1));
            }

        }

        /// <summary> Gets the maximum Y axis value for an array of Ys for a histogram.
        /// </summary>
        public static int get_Histo_Y_Maximum(int nBins, object[] Histo_Y_Arrays)
        {
           // Returns the largest count found in the first nBins entries of each int[] in
           // Histo_Y_Arrays. Each element must be an int[] with at least nBins entries. The
           // running maximum starts at 0, so 0 comes back when there are no arrays or no positive
           // counts.
           int i, z;
            int max = 0;

            for (i = 0; i < Histo_Y_Arrays.Length; i++)

            {
                int[] dataSet = (int[])Histo_Y_Arrays[i];
                for (z = 0; z < nBins; z++)
                {
                    if (dataSet[z] > max) { max = dataSet[z]; }
                }
            }
            return max;
        }

        /// <summary>Takes an object of data and turns it into a vector of doubles without missing values.
        /// A missing value is NaN or any value not less than 1E+31.
        /// </summary>
        public static double[] get_Dataset(object objData)
        {
            // objData must be a double[]. The method counts the kept values first, then copies
            // them in their original order into an array of exactly that size. Example: {1, NaN,
            // 1E+31, 2} gives {1, 2}. Positive infinity is dropped by the 1E+31 test, while
            // negative infinity is kept.
            int i, k;
            int n1 = 0;
            double[] dataset = (double[])objData;

            for (i = 0; i < dataset.Length; i++)
            {
                // This test and the one in the copy loop must stay identical, or new_data_vec
                // would be sized for a different number of values than the copy writes.
                if ((System.Double.IsNaN(dataset[i]) == false) && (dataset[i] < 1E+31)) { n1++; }
            }

            double[] new_data_vec = new double[n1];
            k = 0;
            for (i = 0; i < dataset.Length; i++)
            {
                if ((System.Double.IsNaN(dataset[i]) == false) && (dataset[i] < 1E+31))
                {
                    new_data_vec[k] = dataset[i];
                    k++;
                }
            }
            return new_data_vec;
        }

        /// <summary> Creates an ordered vector of data values for box plot calculations.
       /// </summary>
        private static double[] get_Ordered_Data(int n, double[] data)
        {
            // Copies the first n values so that the caller's array keeps its order, then sorts the
            // copy ascending with bobsort. calc_Boxplot_Values depends on this copy to leave
            // dataset unchanged for the outlier scan.
            int i;
            double[] ordered_data = new double[n];

            for (i = 0; i < n; i++) { ordered_data[i] = data[i]; }
            bobsort(ordered_data, 0, n - 1);
            return ordered_data;
        }

        /// <summary> Does an ordered sort into low to high
        /// </summary>
        private static void bobsort(double[] x, int left, int right)
        {
            // Recursive quicksort of x[left..right], ascending, in place. The middle element is
            // swapped to the left end as pivot. last marks the end of the region of values smaller
            // than the pivot, and the pivot is then swapped into position last and both sides are
            // sorted. Values equal to the pivot stay on the right side.
            if (left >= right) { return; }
            swap(x, left, (left + right) / 2);
            int last = left;
            for (int i = left + 1; i <= right; i++)
            {
                // The pre-increment grows the "smaller than pivot" region by one slot before the
                // smaller value is swapped into it.
                if (x[i] < x[left]) { swap(x, ++last, i); }
            }
            // Putting the pivot at last leaves everything left of it smaller and everything right
            // of it not smaller, so neither recursive call includes the pivot.
            swap(x, left, last);
            bobsort(x, left, last - 1);
            bobsort(x, last + 1, right);
        }

        /// <summary> Swaps values in a vector
        /// </summary>

        private static void swap(double[] x, int i, int j)
        {
            double temp = x[i];
            x[i] = x[j];
            x[j] = temp;
        }

        /// <summary> Calculates percentile values given an ordered (ascending) data set.
        /// </summary>

        private static double calc_Percentile(int n, double p, double[] ordered_data)
        {
            // Interpolates linearly between neighbouring order statistics at position p*(n-1). A
            // count below 1, a null array or p outside [0, 1] gives NaN. Example: n 5, p 0.25
            // gives position 1.0, so ordered_data[1] is returned. n 4, p 0.25 gives position 0.75,
            // so the result is ordered_data[0] + 0.75*(ordered_data[1] - ordered_data[0]).
            if ((n < 1) || (ordered_data == null) || (p < 0) || (p > 1)) { return double.NaN; }
            double index_value = p * (double)(n - 1);
            // Since index_value is never negative here, the int cast truncates to the floor, and
            // over is the fractional part in [0, 1).
            int iip1 = (Int32)index_value;
            int iival = (Int32)index_value;
            double over = index_value - (double)iip1;

            // Returning on an exact position also covers p = 1, where position n-1 has no element
            // after it to interpolate toward.
            if (over == 0.0) { return ordered_data[iival]; }

            return ordered_data[iival] + over * (ordered_data[iival + 1] - ordered_data[iival]);
        }

        /// <summary> Calculates the median value given ordered (ascending) data set.
        /// </summary>
        public static double calc_Median(int n, double[] ordered_Data)
        {
            // Takes the middle element for odd n and the mean of the two middle elements for even
            // n. Example: n 5 gives ordered_Data[2]; n 4 gives (ordered_Data[2] + ordered_Data[1])
            // / 2. The data must already be ascending and n at least 1.
            double median_value = ordered_Data[n / 2];
            if (n % 2 == 0) { median_value = (median_value + ordered_Data[(n / 2) - 1]) / 2.0; }
            return median_value;
        }

        /// <summary> Calcualtes for Box Plot
        /// </summary>
        public static void calc_Boxplot_Values(double[] dataset,
           out double Minimum, out double Low_Whisker, out double Q1, out double Median,
           out double Q3, out double High_Whisker, out double Maximum, out bool Outlier_Flag)
        {
            // dataset must be non-empty, because Minimum reads ordered_data[0]. The quartiles come
            // from calc_Percentile on the sorted copy and the median from calc_Median, so all
            // three use the same ordering.
            int n = dataset.Length;
            double[] ordered_data = get_Ordered_Data(n, dataset);
            Minimum = ordered_data[0];
            Q1 = calc_Percentile(n, 0.25, ordered_data);
            Median = calc_Median(n, ordered_data);
            Q3 = calc_Percentile(n, 0.75, ordered_data);
            Maximum = ordered_data[n - 1];

            // Fences sit 1.5 interquartile ranges beyond Q1 and Q3, and each whisker is clipped to
            // its fence, not moved to the nearest data point inside it. Example: Q1 2, Q3 6 give
            // hinge 6 and fences -4 and 12. With Minimum -10 and Maximum 9, Low_Whisker is -4,
            // High_Whisker is 9 and Outlier_Flag is true.
            double hinge = (Q3 - Q1) * 1.5;
            Low_Whisker = (Minimum < (Q1 - hinge)) ? Q1 - hinge : Minimum;
            High_Whisker = (Maximum > (Q3 + hinge)) ? Q3 + hinge : Maximum;
            // The flag is true exactly when at least one extreme lies beyond its fence.
            Outlier_Flag = (Minimum < Low_Whisker || Maximum > High_Whisker);
        }

        /// <summary>Findes the boxplot outliers to format graphics to show outliers as icons.
        /// </summary>
        public static double[] get_Boxplot_Outlier_Values(double[] dataset)
        {
            // Returns the values beyond the box-plot whiskers in their original order, or null
            // when none exist. dataset itself is never sorted because calc_Boxplot_Values works on
            // a copy.
            int i, z;
            int z1 = 0;
            int n = dataset.Length;

            double minimum;
            double max;
            double q1;
            double median;
            double q3;
            double lower;
            double upper;
            bool outlier_flag;

            calc_Boxplot_Values(dataset, out minimum, out lower,
            out q1, out median, out q3, out upper, out max, out outlier_flag);


            // The count is taken before the flag test. When the flag is false, every value lies
            // within [lower, upper], so z1 would be zero anyway.
            for (i = 0; i < n; i++)
            {
                if ((dataset[i] < lower) || (dataset[i] > upper)) { z1++; }
            }

            // The no-outlier case returns null, not an empty array, so callers must test for null.
            if (outlier_flag == false) { return null; }

            // The second loop applies the same bounds test as the counting loop, so it fills
            // outlier_vec exactly.
            double[] outlier_vec = new double[z1];
            z = 0;
            for (i = 0; i < n; i++)
            {
                if ((dataset[i] < lower) || (dataset[i] > upper))
                {
                    outlier_vec[z] = dataset[i];
                    z++;
                }
            }
            return outlier_vec;
        }

        /// <summary>Gets screen Y axis displaym minimum and maximum from a histo array of values.
        /// </summary>
        public static void calc_Boxplot_Yaxis_Range(object[] objDataArray, out double min, out double max)
        {
            // Scans every group's double[] for the smallest and largest values below 1E+31, the
            // same missing-value threshold used by get_Dataset. NaN fails the test and is skipped.
            // If no value qualifies, min stays at double.MaxValue and max at double.MinValue,
            // leaving min greater than max.
            int num_groups = objDataArray.Length;
            int m;

            min = double.MaxValue;
            max = double.MinValue;
            for (int p = 0; p < num_groups; p++)
            {
                double[] dataSet = (double[])objDataArray[p];
                for (m = 0; m < dataSet.Length; m++)
                {
                    if (dataSet[m] < 1E+31)
                    {
                        if (min > dataSet[m]) { min = dataSet[m]; }
                        if (max < dataSet[m]) { max = dataSet[m]; }
                    }
                }
            }
        }

        /// <summary> Gets a group vector but only for detect values
        /// </summary>
        public static string[] get_Detect_Only_Group_Vector(int n, double[] detects, string[] Group_Column)
        {
            // Keeps the group labels of rows whose detects entry is exactly 1.0, in row order.
            // Returns null when Group_Column is null or shorter than n.
            if ((Group_Column == null) || (Group_Column.Length < n)) { return null; }

            int i;

            int j;

            int n1 = 0;

            // The output size comes from NDStat.get_Detect_Count. The copy loop below fills it
            // correctly only when that count equals the number of entries equal to 1.0 among the
            // first n detects.
            n1 = NDStat.get_Detect_Count(n, detects);
            string[] new_Group_Column = new string[n1];

            j = 0;
            for (i = 0; i < n; i++)
            {
                if (detects[i] == 1.0)
                {
                    new_Group_Column[j] = Group_Column[i];
                    j++;
                }
            }

            return new_Group_Column;
        }

        /// <summary>
        /// CE_Vec must hold at least 12 values in the fixed layout read below. For a sweep value y,
        /// the points solve a1*t^2 + b1*t + c1 = 0 in t, with a1 = cov_00, b1 = Lin_0 + cov_01*y
        /// and c1 = cov_11*y^2 + Lin_1*y + Quad. A positive discriminant gives two points, zero
        /// gives one, and a negative one gives none. The method first finds a sweep range, then
        /// samples it, then orders the roots into a closed outline.
        /// </summary>
        public static void Contour_Ellipse_Plot_Points(double[] CE_Vec, out double[] Xvals, out double[] Yvals)
        {
            int i, j, z, q, t;
            double a1, b1, c1, det, dY, y, X1, X2;

            double cov_00 = CE_Vec[0];
            double cov_01 = CE_Vec[1];
            double cov_11 = CE_Vec[2];
            double Lin_0 = CE_Vec[3];
            double Lin_1 = CE_Vec[4];
            double Quad = CE_Vec[5];
            double min_X = CE_Vec[6];
            double max_X = CE_Vec[7];
            double min_Y = CE_Vec[8];
            double max_Y = CE_Vec[9];
            double Mean_X = CE_Vec[10];
            double Mean_Y = CE_Vec[11];

            // The fixed 2000-slot buffers start as NaN, so any slot never written is recognisable
            // later and dropped during compaction.
            double[] YVal = new double[2000];
            double[] XVal = new double[2000];

            for (i = 0; i < 2000; i++)
            {
                YVal[i] = double.NaN;
                XVal[i] = double.NaN;
            }

            t = 0;
            X1 = max_X;
            // The search step is one twentieth of min_Y - min_X, and both range searches below
            // move by this amount.
            dY = (min_Y - min_X) / 20.0;

            // Steps X1 away from max_X by -dY until the discriminant is no longer positive,
            // meaning no pair of real roots remains, and then moves one extra step past that
            // point.
            do
            {
                t++;
                X1 = X1 - dY;
                a1 = cov_00;
                b1 = Lin_0 + cov_01 * X1;
                c1 = (cov_11 * X1 * X1) + (Lin_1 * X1) + Quad;
                det = (b1 * b1) - 4.0 * a1 * c1;
            }
            while (det > 0.0);
            X1 = X1 - dY;
            // If the first step already failed (t is 1), the searched end is replaced by min_X -
            // 2*dY.
            if (t < 2) { X1 = min_X - 2.0 * dY; }

            t = 0;
            // Same search as for X1, but moving in the +dY direction from max_X. An immediate stop
            // falls back to min_Y + 2*dY.
            X2 = max_X;
            do
            {
                t++;
                X2 = X2 + dY;
                a1 = cov_00;
                b1 = Lin_0 + cov_01 * X2;
                c1 = (cov_11 * X2 * X2) + (Lin_1 * X2) + Quad;
                det = (b1 * b1) - 4.0 * a1 * c1;
            }
            while (det > 0.0);
            X2 = X2 + dY;
            if (t < 2) { X2 = min_Y + 2.0 * dY; }


            i = 0;
            q = 1999;
            y = X1;
            // dY is reused as the sampling step: the range X1..X2 is split into 999 steps, and y
            // is increased before each evaluation, so the first sample lies one step past X1.
            dY = (X2 - X1) / 999.0;
            do
            {
                y = y + dY;
                a1 = cov_00;
                b1 = Lin_0 + cov_01 * y;
                c1 = (cov_11 * y * y) + (Lin_1 * y) + Quad;
                det = (b1 * b1) - 4.0 * a1 * c1;
                // The negated test also lets a NaN discriminant through. It then fails the == 0
                // test and takes the two-root branch, where Math.Sqrt(NaN) gives NaN roots that
                // compaction later removes.
                if (!(det < 0.0))
                {
                    if (det == 0.0)
                    {
                        XVal[i] = y;
                        // A zero discriminant gives one repeated root, so only the front slot is
                        // used.
                        YVal[i] = -(b1 / (2.0 * a1));
                        i++;
                    }
                    else
                    {
                        XVal[i] = y;
                        // The larger root (with +sqrt when a1 is positive) is written from the
                        // front with i rising and the other from the back with q falling. After
                        // compaction the front block runs along one branch with y increasing, and
                        // the back block runs along the other branch with y decreasing, which
                        // traces the outline as one loop.
                        YVal[i] = (-b1 + Math.Sqrt(det)) / (2.0 * a1);
                        XVal[q] = y;
                        YVal[q] = (-b1 - Math.Sqrt(det)) / (2.0 * a1);
                        i++; q--;
                    }
                }
            }
            while (y < X2);

            // Compaction shifts every slot where both coordinates are set to the front, in place
            // and in index order; j ends as the number of points kept.
            j = 0;
            for (i = 0; i < 2000; i++)
            {
                if ((System.Double.IsNaN(YVal[i]) == false) && (System.Double.IsNaN(XVal[i]) == false))
                {
                    XVal[j] = XVal[i];
                    YVal[j] = YVal[i];
                    j++;
                }
            }

            // The axes are swapped on output: the sweep value y goes to Yvals and the root goes to
            // Xvals. The two extra entries repeat the first two points, so a polyline through them
            // ends by overlapping its start and closes the outline.
            Xvals = new double[j + 2];
            Yvals = new double[j + 2];
            for (i = 0; i < j; i++)
            {
                Yvals[i] = XVal[i];
                Xvals[i] = YVal[i];
            }
            Yvals[j] = XVal[0];
            Xvals[j] = YVal[0];
            Yvals[j + 1] = XVal[1];
            Xvals[j + 1] = YVal[1];
        }

        /// <summary>Calculates a set of 400 XY points for fitting a line cure
        /// to a XY data set
        /// </summary>
        public static void Fit_Quadratic_Curve_Line_To_Graph(double minDataX, double maxDataX, double minScreenY, double maxScreenY,
                                                             double FirstCoef, double SecondCoef, double Constant,
                                                             out double[] X_Vals, out double[] Y_Vals, out bool OutRange)
        {
            // Samples y = FirstCoef*x^2 + SecondCoef*x + Constant at 400 evenly spaced x values
            // from minDataX to maxDataX inclusive. OutRange reports whether any y falls outside
            // [minScreenY, maxScreenY]; all 400 points are returned either way. Example: range 0
            // to 399 gives x = 0, 1, ..., 399.
            int i;
            double dX, delta_X, y;

            dX = maxDataX - minDataX;
            // Dividing by 399 rather than 400 makes the last sample, i = 399, land exactly on
            // maxDataX.
            delta_X = dX / 399.0;
            OutRange = false;
            X_Vals = new double[400]; Y_Vals = new double[400];

            for (i = 0; i < 400; i++)
            {
                // dX first holds the range and is reused here as the current x. delta_X was
                // computed before the reuse, so the spacing is unaffected.
                X_Vals[i] = dX = minDataX + ((double)i * delta_X);
                Y_Vals[i] = y = FirstCoef * dX * dX + SecondCoef * dX + Constant;
                if (y < minScreenY) { OutRange = true; }
                if (y > maxScreenY) { OutRange = true; }
            }
        }



        /// <summary>Calculates a set of 400 XY points for fitting a line cure
        /// to a XY data set
        /// </summary>
        public static void Fit_Cubic_Curve_Line_To_Graph(double minDataX, double maxDataX, double minScreenY, double maxScreenY,
                                                         double FirstCoef, double SecondCoef,double ThirdCoef, double Constant,
                                                         out double[] X_Vals, out double[] Y_Vals, out bool OutRange)
        {
            // Same sampling and range flag as Fit_Quadratic_Curve_Line_To_Graph, but for y =
            // FirstCoef*x^3 + SecondCoef*x^2 + ThirdCoef*x + Constant.
            int i;
            double dX, delta_X, y;

            dX = maxDataX - minDataX;
            delta_X = dX / 399.0;
            OutRange = false;
            X_Vals = new double[400]; Y_Vals = new double[400];

            for (i = 0; i < 400; i++)
            {
                X_Vals[i] = dX = minDataX + ((double)i * delta_X);
                Y_Vals[i] = y = FirstCoef * dX * dX * dX + SecondCoef * dX * dX + ThirdCoef * dX + Constant;
                if (y < minScreenY) { OutRange = true; }
                if (y > maxScreenY) { OutRange = true; }
            }
        }

        public static System.Collections.ArrayList get_ArrayList(System.Collections.ArrayList analysisStudyList)
        {
            System.Collections.ArrayList vec = new System.Collections.ArrayList();
            return vec;
        }

        /// <summary>Calculates a set of XY points for fitting a line to a data set
        /// to a XY data set
        /// </summary>
        public static void Fit_Line_To_Data(int n, double MinX, double MaxX, double MinY, double MaxY, double slope,
            double intercept, double[] Xvec,
                                                            out double XX1, out double XX2, out double YY1, out double YY2)
        {
            // The segment spans exactly the x range of the first n values of Xvec, and both ends
            // lie on y = slope*x + intercept. Example: slope 2, intercept 1 and x values from 0 to
            // 3 give (0, 1) to (3, 7).
            XX1 = GStat.calc_Minimum(n, Xvec);
            XX2 = GStat.calc_Maximum(n, Xvec);
            YY1 = (slope * XX1) + intercept;
            YY2 = (slope * XX2) + intercept;
        }

        ////////////////////////////////////////////////////////////////////////////
        // Legend/Group Vectors.
        ///////////////////////////////////////////////////////////////////////////

        /// <summary>Finds a distribution based n count and derives legends.
        /// </summary>
        public static string[] get_Equal_Distribution_Group_Vector(int n, int number_bins, double[] data,
            out double[] valVec)
        {
            // Builds number_bins layers holding about equal numbers of values, then labels each
            // data value by layer. n_vals = n / number_bins uses integer division. Cut i is the
            // sorted value at (i+1)*n_vals, and the last cut is double.MaxValue. Example: n 10, 3
            // bins gives n_vals 3 and cuts {sorted[3], sorted[6], MaxValue}.
            int i, j;
            int n_vals = n / number_bins;
            double[] new_vec = new double[n];
            // valVec is allocated before the null and NaN checks, so on those early returns the
            // out parameter is a zero-filled array.
            valVec = new double[number_bins];
            if (data == null) { return null; }
            for (i = 0; i < n; i++) 
            {
                if (System.Double.IsNaN(data[i])) { return null; }
                // new_vec is a copy, so sorting it leaves data in row order for the final
                // labelling step.
                new_vec[i] = data[i];
            }

            // If anything in this block throws, the catch-all fallback rebuilds new_vec from
            // MatVec.get_Positive_Vector, sorts it, fixes the first cut at 0.00001 and takes the
            // remaining cuts from that vector.
            try
            {
                Sort.bobsort(new_vec, 0, n - 1);
                for (i = 0; i < number_bins - 1; i++)
                {
                    // The largest index read is (number_bins-1)*n_vals, which is below n because
                    // n_vals is n / number_bins rounded down.
                    valVec[i] = new_vec[(i + 1) * n_vals];
                }
            }
            catch
            {
                new_vec = MatVec.get_Positive_Vector(n, data);
                Sort.bobsort(new_vec, 0, new_vec.Length - 1);
                valVec[0] = 0.00001;
                // The spacing is recomputed from the fallback vector's own length, so the indexes
                // refer to that vector and not to n.
                n_vals = new_vec.Length / number_bins;
                // The loop starts at j = 1 because slot 0 already holds the fixed first cut.
                for (j = 1; j < number_bins - 1; j++)
                {
                    valVec[j] = new_vec[(j + 1) * n_vals];
                }
             }

            // The final cut double.MaxValue lets every finite value find a layer, and it is the
            // value get_Derived_Group_Vector relies on to stop its search.
            valVec[number_bins - 1] = Double.MaxValue;
            // The labels are assigned to the original data, so entry i of the result belongs to
            // row i of the input.
            return get_Derived_Group_Vector(n, valVec, data);

        }

        /// <summary>
        /// For 2 to 8 bins, takes the first number_bins-1 of val_1..val_7 in order as cuts and
        /// appends double.MaxValue; unused trailing values are ignored. Example: 3 bins with val_1
        /// 5 and val_2 10 gives {5, 10, MaxValue}. The cuts are expected in ascending order and are
        /// not checked.
        /// </summary>
        public static string[] get_Custom_Distribution_Group_Vector(int n, int number_bins, 
            double val_1, double val_2, double val_3, double val_4, double val_5, double val_6, double val_7,
            double[] data, out double[] valVec)
        {
            valVec = new double[number_bins];
            switch (number_bins)
            {
                case 2:
                    valVec[0] = val_1;
                    valVec[1] = double.MaxValue;
                    break;
                case 3:
                    valVec[0] = val_1;
                    valVec[1] = val_2;
                    valVec[2] = double.MaxValue;
                    break;
                case 4:
                    valVec[0] = val_1;
                    valVec[1] = val_2;
                    valVec[2] = val_3;
                    valVec[3] = double.MaxValue;
                    break;
                case 5:
                    valVec[0] = val_1;
                    valVec[1] = val_2;
                    valVec[2] = val_3;
                    valVec[3] = val_4;
                    valVec[4] = double.MaxValue;
                    break;
                case 6:
                    valVec[0] = val_1;
                    valVec[1] = val_2;
                    valVec[2] = val_3;
                    valVec[3] = val_4;
                    valVec[4] = val_5;
                    valVec[5] = double.MaxValue;
                    break;
                case 7:
                    valVec[0] = val_1;
                    valVec[1] = val_2;
                    valVec[2] = val_3;
                    valVec[3] = val_4;
                    valVec[4] = val_5;
                    valVec[5] = val_6;
                    valVec[6] = double.MaxValue;
                    break;
                case 8:
                    valVec[0] = val_1;
                    valVec[1] = val_2;
                    valVec[2] = val_3;
                    valVec[3] = val_4;
                    valVec[4] = val_5;
                    valVec[5] = val_6;
                    valVec[6] = val_7;
                    valVec[7] = double.MaxValue;
                    break;
                default:
                    // Any other bin count leaves valVec null, which get_Derived_Group_Vector turns
                    // into a null result.
                    valVec = null;
                    break;
            }

            return get_Derived_Group_Vector(n, valVec, data);
        }

        /// <summary>
        /// Labels each of the first n values "Layer q+1", where q is the first cut with val &lt;=
        /// valVec[q]. A value on a cut goes to the lower layer. Example: cuts {5, 10, MaxValue} put
        /// 3 and 5 in Layer 1, 7 in Layer 2 and 50 in Layer 3.
        /// </summary>
        private static string[] get_Derived_Group_Vector(int n, double[] valVec, double[] data)
        {
            int i, q;
            if (valVec == null) { return null; }
            int n_val = valVec.Length;
            string[] group_column = new string[n];

            for (i = 0; i < n; i++) 
            {
                // One NaN anywhere discards the whole result, even if earlier rows were already
                // labelled.
                if (Double.IsNaN(data[i])) { return null; }
                double val = data[i];
                // Infinite values are skipped and keep a null label.
                // get_Group_Legend_Integer_Vector later maps such labels to 8.
                if (Double.IsInfinity(val) == false)
                {
                    // The bound q <= n_val is never reached for finite values, because the last
                    // cut is double.MaxValue and every finite value is at or below it, so the
                    // break fires by q = n_val-1.
                    for (q = 0; q <= n_val; q++) { if (!(val > valVec[q])) { break; } }
                    group_column[i] = "Layer " + (q+1).ToString();
                }
            }
            return group_column;
        }

        /// <summary>
        /// Collects the values in the half-open interval (minVal, maxVal] and reports their count,
        /// mean, standard deviation and 75th percentile through GStat. The interval matches
        /// get_Derived_Group_Vector's boundary rule, so the counts agree with the labels. Any NaN
        /// among the first n values gives count 0 and NaN for all three statistics.
        /// </summary>
        private static void derive_Layer_Statistics(int n, double minVal, double maxVal, double[] data,
            out int count, out double mean, out double sd, out double p75)
        {
           int i;
            int j = 0;

            count = 0;
            for (i = 0; i < n; i++) 
            {
                if (double.IsNaN(data[i])) { count = 0; mean = double.NaN; sd = double.NaN; p75 = double.NaN; return; }
                double val = data[i];
                // Lower bound exclusive, upper bound inclusive, so a value equal to a cut counts
                // only in the layer below it.
                if (val > minVal)
                    {
                        if (val <= maxVal) {count++; }
                    }
            }
            
            // Second pass: the values in range are copied in data order into an array sized by the
            // count from the first pass.
            double[] y = new double[count];
            for (i = 0; i < n; i++) 
            {
                double val = data[i];
                if (val > minVal)
                    {
                        if (val <= maxVal) 
                        {
                            y[j] = data[i]; 
                            j++;
                        }
                    }                
            }

            mean = GStat.calc_Mean(count, y);
            sd = GStat.calc_Standard_Deviation(count, mean, y);
            p75 = GStat.calc_Percentile(count, 0.75, y);
        }

        /// <summary>
        /// Builds legend text for N = valVec.Length layers, from 2 to 8. Entry 0 is "n = ..." and
        /// each layer adds five strings: range label, count, mean, Sd and Q3, for 1 + 5N in all.
        /// Example: N 3 gives 16 strings. Layer 1 covers (double.MinValue, valVec[0]], middle layer
        /// k covers (valVec[k-2], valVec[k-1]], and the last layer runs above valVec[N-2]. Any
        /// other N returns null.
        /// </summary>
        public static string[] get_Legend_Vector(int n, double[] valVec, double[] data)
        {
            int N = valVec.Length;
            int j;
            double mean, sd, p75;

            // The data minimum and maximum are used only by the outer labels of the first and last
            // layers.
            double min = GStat.calc_Minimum(n, data);
            double max = GStat.calc_Maximum(n, data);
            string[] legend_vector = null;


            switch (N)
            {
                // Two layers: the single cut valVec[0] divides the data, and valVec[1] (the
                // double.MaxValue cut) is not read.
                case 2:
                    legend_vector = new string[11];
                    legend_vector[0] = "n = " + n;

                    derive_Layer_Statistics(n, double.MinValue, valVec[0], data, out j, out mean, out sd, out p75);            
                    legend_vector[1] = Lower_Range_Label(min, valVec[0]);
                    legend_vector[2] = "Layer 1 count = " + j.ToString();
                    legend_vector[3] = "Layer 1 Mean = " + SForm.get_String(false, mean).Trim();
                    legend_vector[4] = "Layer 1 Sd = " + SForm.get_String(false, sd).Trim();
                    legend_vector[5] = "Layer 1 Q3 = " + SForm.get_String(false, p75).Trim();
                    
                    derive_Layer_Statistics(n, valVec[0], double.MaxValue, data, out j, out mean, out sd, out p75);
                    legend_vector[6] = Upper_Range_Label(valVec[0], max);
                    legend_vector[7] = "Layer 2 count = " + j.ToString();
                    legend_vector[8] = "Layer 2 Mean = " + SForm.get_String(false, mean).Trim();
                    legend_vector[9] = "Layer 2 Sd = " + SForm.get_String(false, sd).Trim();
                    legend_vector[10] = "Layer 2 Q3 = " + SForm.get_String(false, p75).Trim();
                    break;

                // Three layers, 16 strings; the middle layer is (valVec[0], valVec[1]].
                case 3:
                    legend_vector = new string[16];
                    legend_vector[0] = "n = " + n.ToString();

                    derive_Layer_Statistics(n, Double.MinValue, valVec[0], data, out j, out mean, out sd, out p75);
                    legend_vector[1] = Lower_Range_Label(min, valVec[0]);
                    legend_vector[2] = "Layer 1 count = " + j.ToString();
                    legend_vector[3] = "Layer 1 Mean = " + SForm.get_String(false, mean).Trim();
                    legend_vector[4] = "Layer 1 Sd = " + SForm.get_String(false, sd).Trim();
                    legend_vector[5] = "Layer 1 Q3 = " + SForm.get_String(false, p75).Trim();
                    
                    derive_Layer_Statistics(n, valVec[0], valVec[1], data, out j, out mean, out sd, out p75);
                    legend_vector[6] = SForm.get_String(false, valVec[0]).Trim() + " - " + valVec[1].ToString();
                    legend_vector[7] = "Layer 2 count = " + j.ToString();
                    legend_vector[8] = "Layer 2 Mean = " + SForm.get_String(false, mean).Trim();
                    legend_vector[9] = "Layer 2 Sd = " + SForm.get_String(false, sd).Trim();
                    legend_vector[10] = "Layer 2 Q3 = " + SForm.get_String(false, p75).Trim();
                    
                    derive_Layer_Statistics(n, valVec[1], Double.MaxValue, data, out j, out mean, out sd, out p75);
                    legend_vector[11] = Upper_Range_Label(valVec[1],max);
                    legend_vector[12] = "Layer 3 count = " + j.ToString();
                    legend_vector[13] = "Layer 3 Mean = " + SForm.get_String(false, mean).Trim();
                    legend_vector[14] = "Layer 3 Sd = " + SForm.get_String(false, sd).Trim();
                    legend_vector[15] = "Layer 3 Q3 = " + SForm.get_String(false, p75).Trim();
                    break;

                // Four layers, 21 strings, following the same five-strings-per-layer pattern.
                case 4:
                    legend_vector = new string[21];
                    legend_vector[0] = "n = " + n.ToString();

                    derive_Layer_Statistics(n, Double.MinValue, valVec[0], data, out j, out mean, out sd, out p75);
                    legend_vector[1] = Lower_Range_Label(min, valVec[0]);
                    legend_vector[2] = "Layer 1 count = " + j.ToString();
                    legend_vector[3] = "Layer 1 Mean = " + SForm.get_String(false, mean).Trim();
                    legend_vector[4] = "Layer 1 Sd = " + SForm.get_String(false, sd).Trim();
                    legend_vector[5] = "Layer 1 Q3 = " + SForm.get_String(false, p75).Trim();
                    
                    derive_Layer_Statistics(n, valVec[0], valVec[1], data, out j, out mean, out sd, out p75);
                    legend_vector[6] = SForm.get_String(false, valVec[0]).Trim() + " - " + SForm.get_String(false, valVec[1]).Trim();
                    legend_vector[7] = "Layer 2 count = " + j.ToString();
                    legend_vector[8] = "Layer 2 Mean = " + SForm.get_String(false, mean).Trim();
                    legend_vector[9] = "Layer 2 Sd = " + SForm.get_String(false, sd).Trim();
                    legend_vector[10] = "Layer 2 Q3 = " + SForm.get_String(false, p75).Trim();
                    
                    derive_Layer_Statistics(n, valVec[1], valVec[2], data, out j, out mean, out sd, out p75);
                    legend_vector[11] = SForm.get_String(false, valVec[1]).Trim() + " - " + SForm.get_String(false, valVec[2]).Trim();
                    legend_vector[12] = "Layer 3 count = " + j.ToString();
                    legend_vector[13] = "Layer 3 Mean = " + SForm.get_String(false, mean).Trim();
                    legend_vector[14] = "Layer 3 Sd = " + SForm.get_String(false, sd).Trim();
                    legend_vector[15] = "Layer 3 Q3 = " + SForm.get_String(false, p75).Trim();
                    
                    derive_Layer_Statistics(n, valVec[2], Double.MaxValue, data, out j, out mean, out sd, out p75);
                    legend_vector[16] = Upper_Range_Label(valVec[2], max);
                    legend_vector[17] = "Layer 4 count = " + j.ToString();
                    legend_vector[18] = "Layer 4 Mean = " + SForm.get_String(false, mean).Trim();
                    legend_vector[19] = "Layer 4 Sd = " + SForm.get_String(false, sd).Trim();
                    legend_vector[20] = "Layer 4 Q3 = " + SForm.get_String(false, p75).Trim();
                    break;

                // Five layers, 26 strings; the final layer starts above valVec[3].
                case 5:
                    legend_vector = new string[26];
                    legend_vector[0] = "n = " + n.ToString();

                    derive_Layer_Statistics(n, double.MinValue, valVec[0], data, out j, out mean, out sd, out p75);
                    legend_vector[1] = Lower_Range_Label(min, valVec[0]);
                    legend_vector[2] = "Layer 1 count = " + j.ToString();
                    legend_vector[3] = "Layer 1 Mean = " + SForm.get_String(false, mean).Trim();
                    legend_vector[4] = "Layer 1 Sd = " + SForm.get_String(false, sd).Trim();
                    legend_vector[5] = "Layer 1 Q3 = " + SForm.get_String(false, p75).Trim();
                    
                    derive_Layer_Statistics(n, valVec[0], valVec[1], data, out j, out mean, out sd, out p75);
                    legend_vector[6] = SForm.get_String(false, valVec[0]).Trim() + " - " + SForm.get_String(false, valVec[1]).Trim(); 
                    legend_vector[7] = "Layer 2 count = " + j.ToString();
                    legend_vector[8] = "Layer 2 Mean = " + SForm.get_String(false, mean).Trim();
                    legend_vector[9] = "Layer 2 Sd = " + SForm.get_String(false, sd).Trim();
                    legend_vector[10] = "Layer 2 Q3 = " + SForm.get_String(false, p75).Trim();
                    
                    derive_Layer_Statistics(n, valVec[1], valVec[2], data, out j, out mean, out sd, out p75);
                    legend_vector[11] = SForm.get_String(false, valVec[1]).Trim() + " - " + SForm.get_String(false, valVec[2]).Trim();
                    legend_vector[12] = "Layer 3 count = " + j.ToString();
                    legend_vector[13] = "Layer 3 Mean = " + SForm.get_String(false, mean).Trim();
                    legend_vector[14] = "Layer 3 Sd = " + SForm.get_String(false, sd).Trim();
                    legend_vector[15] = "Layer 3 Q3 = " + SForm.get_String(false, p75).Trim();
                    
                    derive_Layer_Statistics(n, valVec[2], valVec[3], data, out j, out mean, out sd, out p75);
                    legend_vector[16] = SForm.get_String(false, valVec[2]).Trim() + " - " + SForm.get_String(false, valVec[3]).Trim();
                    legend_vector[17] = "Layer 4 count = " + j.ToString();
                    legend_vector[18] = "Layer 4 Mean = " + SForm.get_String(false, mean).Trim();
                    legend_vector[19] = "Layer 4 Sd = " + SForm.get_String(false, sd).Trim();
                    legend_vector[20] = "Layer 4 Q3 = " + SForm.get_String(false, p75).Trim();
                    
                    derive_Layer_Statistics(n, valVec[3], Double.MaxValue, data, out j, out mean, out sd, out p75);
                    legend_vector[21] = Upper_Range_Label(valVec[3],max);
                    legend_vector[22] = "Layer 5 count = " + j.ToString();
                    legend_vector[23] = "Layer 5 Mean = " + SForm.get_String(false, mean).Trim();
                    legend_vector[24] = "Layer 5 Sd = " + SForm.get_String(false, sd).Trim();
                    legend_vector[25] = "Layer 5 Q3 = " + SForm.get_String(false, p75).Trim();
                    break;

                // Six layers, 31 strings; the final layer starts above valVec[4].
                case 6:
                    legend_vector = new string[31];
                    legend_vector[0] = "n = " + n.ToString();
                    
                    derive_Layer_Statistics(n, Double.MinValue, valVec[0], data, out j, out mean, out sd, out p75);
                    legend_vector[1] = Lower_Range_Label(min, valVec[0]);
                    legend_vector[2] = "Layer 1 count = " + j.ToString();
                    legend_vector[3] = "Layer 1 Mean = " + SForm.get_String(false, mean).Trim();
                    legend_vector[4] = "Layer 1 Sd = " + SForm.get_String(false, sd).Trim();
                    legend_vector[5] = "Layer 1 Q3 = " + SForm.get_String(false, p75).Trim();
                    
                    derive_Layer_Statistics(n, valVec[0], valVec[1], data, out j, out mean, out sd, out p75);
                    legend_vector[6] = SForm.get_String(false, valVec[0]).Trim() + " - " + SForm.get_String(false, valVec[1]).Trim();
                    legend_vector[7] = "Layer 2 count = " + j.ToString();
                    legend_vector[8] = "Layer 2 Mean = " + SForm.get_String(false, mean).Trim();
                    legend_vector[9] = "Layer 2 Sd = " + SForm.get_String(false, sd).Trim();
                    legend_vector[10] = "Layer 2 Q3 = " + SForm.get_String(false, p75).Trim();
                    
                    derive_Layer_Statistics(n, valVec[1], valVec[2], data, out j, out mean, out sd, out p75);
                    legend_vector[11] = SForm.get_String(false, valVec[1]).Trim() + " - " + SForm.get_String(false, valVec[2]).Trim();
                    legend_vector[12] = "Layer 3 count = " + j.ToString();
                    legend_vector[13] = "Layer 3 Mean = " + SForm.get_String(false, mean).Trim();
                    legend_vector[14] = "Layer 3 Sd = " + SForm.get_String(false, sd).Trim();
                    legend_vector[15] = "Layer 3 Q3 = " + SForm.get_String(false, p75).Trim();
                    
                    derive_Layer_Statistics(n, valVec[2], valVec[3], data, out j, out mean, out sd, out p75);
                    legend_vector[16] = SForm.get_String(false, valVec[2]).Trim() + " - " + SForm.get_String(false, valVec[3]).Trim();
                    legend_vector[17] = "Layer 4 count = " + j.ToString();
                    legend_vector[18] = "Layer 4 Mean = " + SForm.get_String(false, mean).Trim();
                    legend_vector[19] = "Layer 4 Sd = " + SForm.get_String(false, sd).Trim();
                    legend_vector[20] = "Layer 4 Q3 = " + SForm.get_String(false, p75).Trim();
                    
                    derive_Layer_Statistics(n, valVec[3], valVec[4], data, out j, out mean, out sd, out p75);
                    legend_vector[21] = SForm.get_String(false, valVec[3]).Trim() + " - " + SForm.get_String(false, valVec[4]).Trim();
                    legend_vector[22] = "Layer 5 count = " + j.ToString();
                    legend_vector[23] = "Layer 5 Mean = " + SForm.get_String(false, mean).Trim();
                    legend_vector[24] = "Layer 5 Sd = " + SForm.get_String(false, sd).Trim();
                    legend_vector[25] = "Layer 5 Q3 = " + SForm.get_String(false, p75).Trim();
                    
                    derive_Layer_Statistics(n, valVec[4], Double.MaxValue, data, out j, out mean, out sd, out p75);
                    legend_vector[26] = Upper_Range_Label(valVec[4],max);
                    legend_vector[27] = "Layer 6 count = " + j.ToString();
                    legend_vector[28] = "Layer 6 Mean = " + SForm.get_String(false, mean).Trim();
                    legend_vector[29] = "Layer 6 Sd = " + SForm.get_String(false, sd).Trim();
                    legend_vector[30] = "Layer 6 Q3 = " + SForm.get_String(false, p75).Trim();
                    break;

                // Seven layers, 36 strings; the final layer starts above valVec[5].
                case 7:
                    legend_vector = new string[36];
                    legend_vector[0] = "n = " + n.ToString();

                    derive_Layer_Statistics(n, Double.MinValue, valVec[0], data, out j, out mean, out sd, out p75);
                    legend_vector[1] = Lower_Range_Label(min, valVec[0]);
                    legend_vector[2] = "Layer 1 count = " + j.ToString();
                    legend_vector[3] = "Layer 1 Mean = " + SForm.get_String(false, mean).Trim();
                    legend_vector[4] = "Layer 1 Sd = " + SForm.get_String(false, sd).Trim();
                    legend_vector[5] = "Layer 1 Q3 = " + SForm.get_String(false, p75).Trim();
                    
                    derive_Layer_Statistics(n, valVec[0], valVec[1], data, out j, out mean, out sd, out p75);
                    legend_vector[6] = SForm.get_String(false, valVec[0]).Trim() + " - " + SForm.get_String(false, valVec[1]).Trim();
                    legend_vector[7] = "Layer 2 count = " + j.ToString();
                    legend_vector[8] = "Layer 2 Mean = " + SForm.get_String(false, mean).Trim();
                    legend_vector[9] = "Layer 2 Sd = " + SForm.get_String(false, sd).Trim();
                    legend_vector[10] = "Layer 2 Q3 = " + SForm.get_String(false, p75).Trim();
                    
                    derive_Layer_Statistics(n, valVec[1], valVec[2], data, out j, out mean, out sd, out p75);
                    legend_vector[11] = SForm.get_String(false, valVec[1]).Trim() + " - " + SForm.get_String(false, valVec[2]).Trim();
                    legend_vector[12] = "Layer 3 count = " + j.ToString();
                    legend_vector[13] = "Layer 3 Mean = " + SForm.get_String(false, mean).Trim();
                    legend_vector[14] = "Layer 3 Sd = " + SForm.get_String(false, sd).Trim();
                    legend_vector[15] = "Layer 3 Q3 = " + SForm.get_String(false, p75).Trim();
                    
                    derive_Layer_Statistics(n, valVec[2], valVec[3], data, out j, out mean, out sd, out p75);
                    legend_vector[16] = SForm.get_String(false, valVec[2]).Trim() + " - " + SForm.get_String(false, valVec[3]).Trim();
                    legend_vector[17] = "Layer 4 count = " + j.ToString();
                    legend_vector[18] = "Layer 4 Mean = " + SForm.get_String(false, mean).Trim();
                    legend_vector[19] = "Layer 4 Sd = " + SForm.get_String(false, sd).Trim();
                    legend_vector[20] = "Layer 4 Q3 = " + SForm.get_String(false, p75).Trim();
                    
                    derive_Layer_Statistics(n, valVec[3], valVec[4], data, out j, out mean, out sd, out p75);
                    legend_vector[21] = SForm.get_String(false, valVec[3]).Trim() + " - " + SForm.get_String(false, valVec[4]).Trim();
                    legend_vector[22] = "Layer 5 count = " + j.ToString();
                    legend_vector[23] = "Layer 5 Mean = " + SForm.get_String(false, mean).Trim();
                    legend_vector[24] = "Layer 5 Sd = " + SForm.get_String(false, sd).Trim();
                    legend_vector[25] = "Layer 5 Q3 = " + SForm.get_String(false, p75).Trim();
                    
                    derive_Layer_Statistics(n, valVec[4], valVec[5], data, out j, out mean, out sd, out p75);
                    legend_vector[26] = SForm.get_String(false, valVec[4]).Trim() + " - " + SForm.get_String(false, valVec[5]).Trim();
                    legend_vector[27] = "Layer 6 count = " + j.ToString();
                    legend_vector[28] = "Layer 6 Mean = " + SForm.get_String(false, mean).Trim();
                    legend_vector[29] = "Layer 6 Sd = " + SForm.get_String(false, sd).Trim();
                    legend_vector[30] = "Layer 6 Q3 = " + SForm.get_String(false, p75).Trim();
                    
                    derive_Layer_Statistics(n, valVec[5], Double.MaxValue, data, out j, out mean, out sd, out p75);
                    legend_vector[31] = Upper_Range_Label(valVec[5], max);
                    legend_vector[32] = "Layer 7 count = " + j.ToString();
                    legend_vector[33] = "Layer 7 Mean = " + SForm.get_String(false, mean).Trim();
                    legend_vector[34] = "Layer 7 Sd = " + SForm.get_String(false, sd).Trim();
                    legend_vector[35] = "Layer 7 Q3 = " + SForm.get_String(false, p75).Trim();
                    break;


                // Eight layers, 41 strings, the largest layer count supported; the final layer
                // starts above valVec[6].
                case 8:
                    legend_vector = new string[41];
                    legend_vector[0] = "n = " + n.ToString();

                    derive_Layer_Statistics(n, double.MinValue, valVec[0], data, out j, out mean, out sd, out p75);
                    legend_vector[1] = Lower_Range_Label(min, valVec[0]);
                    legend_vector[2] = "Layer 1 count = " + j.ToString();
                    legend_vector[3] = "Layer 1 Mean = " + SForm.get_String(false, mean).Trim();
                    legend_vector[4] = "Layer 1 Sd = " + SForm.get_String(false, sd).Trim();
                    legend_vector[5] = "Layer 1 Q3 = " + SForm.get_String(false, p75).Trim();
                    
                    derive_Layer_Statistics(n, valVec[0], valVec[1], data, out j, out mean, out sd, out p75);
                    legend_vector[6] = SForm.get_String(false, valVec[0]).Trim() + " - " + SForm.get_String(false, valVec[1]).Trim();
                    legend_vector[7] = "Layer 2 count = " + j.ToString();
                    legend_vector[8] = "Layer 2 Mean = " + SForm.get_String(false, mean).Trim();
                    legend_vector[9] = "Layer 2 Sd = " + SForm.get_String(false, sd).Trim();
                    legend_vector[10] = "Layer 2 Q3 = " + SForm.get_String(false, p75).Trim();
                    
                    derive_Layer_Statistics(n, valVec[1], valVec[2], data, out j, out mean, out sd, out p75);
                    legend_vector[11] = SForm.get_String(false, valVec[1]).Trim() + " - " + SForm.get_String(false, valVec[2]).Trim();
                    legend_vector[12] = "Layer 3 count = " + j.ToString();
                    legend_vector[13] = "Layer 3 Mean = " + SForm.get_String(false, mean).Trim();
                    legend_vector[14] = "Layer 3 Sd = " + SForm.get_String(false, sd).Trim();
                    legend_vector[15] = "Layer 3 Q3 = " + SForm.get_String(false, p75).Trim();
                    
                    derive_Layer_Statistics(n, valVec[2], valVec[3], data, out j, out mean, out sd, out p75);
                    legend_vector[16] = SForm.get_String(false, valVec[2]).Trim() + " - " + SForm.get_String(false, valVec[3]).Trim();
                    legend_vector[17] = "Layer 4 count = " + j.ToString();
                    legend_vector[18] = "Layer 4 Mean = " + SForm.get_String(false, mean).Trim();
                    legend_vector[19] = "Layer 4 Sd = " + SForm.get_String(false, sd).Trim();
                    legend_vector[20] = "Layer 4 Q3 = " + SForm.get_String(false, p75).Trim();
                    
                    derive_Layer_Statistics(n, valVec[3], valVec[4], data, out j, out mean, out sd, out p75);
                    legend_vector[21] = SForm.get_String(false, valVec[3]).Trim() + " - " + SForm.get_String(false, valVec[4]).Trim();
                    legend_vector[22] = "Layer 5 count = " + j.ToString();
                    legend_vector[23] = "Layer 5 Mean = " + SForm.get_String(false, mean).Trim();
                    legend_vector[24] = "Layer 5 Sd = " + SForm.get_String(false, sd).Trim();
                    legend_vector[25] = "Layer 5 Q3 = " + SForm.get_String(false, p75).Trim();
                    
                    derive_Layer_Statistics(n, valVec[4], valVec[5], data, out j, out mean, out sd, out p75);
                    legend_vector[26] = SForm.get_String(false, valVec[4]).Trim() + " - " + SForm.get_String(false, valVec[5]).Trim();
                    legend_vector[27] = "Layer 6 count = " + j.ToString();
                    legend_vector[28] = "Layer 6 Mean = " + SForm.get_String(false, mean).Trim();
                    legend_vector[29] = "Layer 6 Sd = " + SForm.get_String(false, sd).Trim();
                    legend_vector[30] = "Layer 6 Q3 = " + SForm.get_String(false, p75).Trim();
                    
                    derive_Layer_Statistics(n, valVec[5], valVec[6], data, out j, out mean, out sd, out p75);
                    legend_vector[31] = SForm.get_String(false, valVec[5]).Trim() + " - " + SForm.get_String(false, valVec[6]).Trim();
                    legend_vector[32] = "Layer 7 count = " + j.ToString();
                    legend_vector[33] = "Layer 7 Mean = " + SForm.get_String(false, mean).Trim();
                    legend_vector[34] = "Layer 7 Sd = " + SForm.get_String(false, sd).Trim();
                    legend_vector[35] = "Layer 7 Q3 = " + SForm.get_String(false, p75).Trim();
                    
                    derive_Layer_Statistics(n, valVec[6], double.MaxValue, data, out j, out mean, out sd, out p75);
                    legend_vector[36] = Upper_Range_Label(valVec[6], max);
                    legend_vector[37] = "Layer 8 count = " + j.ToString();
                    legend_vector[38] = "Layer 8 Mean = " + SForm.get_String(false, mean).Trim();
                    legend_vector[39] = "Layer 8 Sd = " + SForm.get_String(false, sd).Trim();
                    legend_vector[40] = "Layer 8 Q3 = " + SForm.get_String(false, p75).Trim();
                    break;
                    


                // Unsupported layer counts leave legend_vector null.
                default:
                    break;
            }
            return legend_vector;
        }

        /// <summary>
        /// Labels the top layer: "val - max" when the data's maximum lies above the cut, otherwise
        /// " &gt; val". Example: cut 10 and maximum 25 give a "10 - 25" style label with both
        /// numbers formatted by SForm.get_String.
        /// </summary>
        private static string Upper_Range_Label(double val, double max)
        {
            if (val < max) { return SForm.get_String(false, val).Trim() + " - " + SForm.get_String(false, max).Trim(); }
            return " > " + SForm.get_String(false, val).Trim();
        }


        /// <summary>
        /// Labels the bottom layer: "min - val" when the data's minimum lies below the cut,
        /// otherwise " &lt; val".
        /// </summary>
        private static string Lower_Range_Label(double min, double val)
        {
            if (min < val) { return SForm.get_String(false, min).Trim() + " - " + SForm.get_String(false, val).Trim(); }
            return " < " + SForm.get_String(false, val).Trim();
        }
        ////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        public static System.Drawing.Color Get_Marker_Color(int index, int number_layers)
        {
            // Picks a layer color from a palette chosen by the layer count, where index is the
            // zero-based layer position. get_Group_Legend_Integer_Vector yields numbers starting
            // at 1. Palettes run from greens through yellow to reds, with purple and dark blue
            // added for larger counts. Unknown counts and indexes give Black.
            switch (number_layers)
            {
                case 2:
                    switch (index)
                    {
                        case 0: return System.Drawing.Color.Yellow;
                        case 1: return System.Drawing.Color.OrangeRed;
                        default: return System.Drawing.Color.Black;
                    }

                case 3:
                    switch (index)
                    {
                        case 0: return System.Drawing.Color.LightGreen;
                        case 1: return System.Drawing.Color.Yellow;
                        case 2: return System.Drawing.Color.OrangeRed;
                        default: return System.Drawing.Color.Black;
                    }

                case 4:
                    switch (index)
                    {
                        case 0: return System.Drawing.Color.LightGreen;
                        case 1: return System.Drawing.Color.Yellow;
                        case 2: return System.Drawing.Color.OrangeRed;
                        case 3: return System.Drawing.Color.DarkRed;
                        default: return System.Drawing.Color.Black;
                    }

                case 5:
                    switch (index)
                    {
                        case 0: return System.Drawing.Color.Green;
                        case 1: return System.Drawing.Color.LightGreen;
                        case 2: return System.Drawing.Color.Yellow;
                        case 3: return System.Drawing.Color.OrangeRed;
                        case 4: return System.Drawing.Color.DarkRed;
                        default: return System.Drawing.Color.Black;
                    }

                case 6:
                    switch (index)
                    {
                        case 0: return System.Drawing.Color.Green;
                        case 1: return System.Drawing.Color.LightGreen;
                        case 2: return System.Drawing.Color.Yellow;
                        case 3: return System.Drawing.Color.OrangeRed;
                        case 4: return System.Drawing.Color.DarkRed;
                        case 5: return System.Drawing.Color.Purple;
                        default: return System.Drawing.Color.Black;
                    }

                case 7:
                    switch (index)
                    {
                        case 0: return System.Drawing.Color.DarkGreen;
                        case 1: return System.Drawing.Color.Green;
                        case 2: return System.Drawing.Color.LightGreen;
                        case 3: return System.Drawing.Color.Yellow;
                        case 4: return System.Drawing.Color.OrangeRed;
                        case 5: return System.Drawing.Color.DarkRed;
                        case 6: return System.Drawing.Color.Purple;
                        default: return System.Drawing.Color.Black;
                    }

                case 8:
                    switch (index)
                    {
                        case 0: return System.Drawing.Color.DarkGreen;
                        case 1: return System.Drawing.Color.Green;
                        case 2: return System.Drawing.Color.LightGreen;
                        case 3: return System.Drawing.Color.Yellow;
                        case 4: return System.Drawing.Color.OrangeRed;
                        case 5: return System.Drawing.Color.DarkRed;
                        case 6: return System.Drawing.Color.Purple;
                        case 7: return System.Drawing.Color.DarkBlue;
                        default: return System.Drawing.Color.Black;
                    }
                
                
                
                default: return System.Drawing.Color.Black;
            }
        }

        /// <summary>
        /// Maps labels "Layer 1" to "Layer 7" to the integers 1 to 7. Every other value, including
        /// "Layer 8" and the null labels left for infinite values, maps to 8.
        /// </summary>
        public static int[] get_Group_Legend_Integer_Vector(int n, string[] GroupVector)
        {
            int i;
            int[] RVec = new int[n];
            string gVal;
            for (i = 0; i < n; i++)
            {
                gVal = GroupVector[i];
                if (gVal == "Layer 1") { RVec[i] = 1; }
                else if (gVal == "Layer 2") { RVec[i] = 2; }
                else if (gVal == "Layer 3") { RVec[i] = 3; }
                else if (gVal == "Layer 4") { RVec[i] = 4; }
                else if (gVal == "Layer 5") { RVec[i] = 5; }
                else if (gVal == "Layer 6") { RVec[i] = 6; }
                else if (gVal == "Layer 7") { RVec[i] = 7; }
                else { RVec[i] = 8; }
            }
            return RVec;
        }

        /// <summary>
        /// Gives each label its position within the names list from
        /// MatVec.get_Ordered_Group_Items_Vector. A label not found there gets 0, the same number
        /// as the first name. Example: names {"A", "B", "C"} map "B" to 1.
        /// </summary>
        public static int[] get_Group_Integer_Vector(int n, string[] GroupVector)
        {
            int i,j;
            int[] RVec = new int[n];
            string gVal;
            string[] names = MatVec.get_Ordered_Group_Items_Vector(n, GroupVector);
            for (i = 0; i < n; i++)
            {
                gVal = GroupVector[i];
                RVec[i] = 0;
                for (j = 0; j < names.Length; j++)
                {
                    // The break keeps the first matching position, which matters only if names
                    // holds duplicates.
                    if (gVal == names[j]) { RVec[i] = j; break; }
                }
            }
            return RVec;
        }

        /// <summary>
        /// Returns a color from a fixed 31-entry palette in which several colors repeat.
        /// </summary>
        public static System.Drawing.Color get_Group_Color(int index)
        {
            // Indexes above 30 are reduced by 30 until they fit, so 31 maps to 1 (Red) and 60 to
            // 30. Negative indexes are not adjusted and fall through to Black.
            while (index > 30) { index -= 30; }
            switch (index)
            {
                case 0: return System.Drawing.Color.Blue;
                case 1: return System.Drawing.Color.Red;
                case 2: return System.Drawing.Color.Orange;
                case 3: return System.Drawing.Color.Yellow;
                case 4: return System.Drawing.Color.OrangeRed;
                case 5: return System.Drawing.Color.DarkRed;
                case 6: return System.Drawing.Color.Purple;
                case 7: return System.Drawing.Color.DarkBlue;
                case 8: return System.Drawing.Color.Aquamarine;
                case 9: return System.Drawing.Color.AntiqueWhite;
                case 10: return System.Drawing.Color.Brown;
                case 11: return System.Drawing.Color.CornflowerBlue;
                case 12: return System.Drawing.Color.Orange;
                case 13: return System.Drawing.Color.Yellow;
                case 14: return System.Drawing.Color.OrangeRed;
                case 15: return System.Drawing.Color.DarkRed;
                case 16: return System.Drawing.Color.Purple;
                case 17: return System.Drawing.Color.DarkBlue;
                case 18: return System.Drawing.Color.DarkRed;
                case 19: return System.Drawing.Color.Purple;
                case 20: return System.Drawing.Color.DarkBlue;
                case 21: return System.Drawing.Color.Red;
                case 22: return System.Drawing.Color.Orange;
                case 23: return System.Drawing.Color.Yellow;
                case 24: return System.Drawing.Color.OrangeRed;
                case 25: return System.Drawing.Color.DarkRed;
                case 26: return System.Drawing.Color.Purple;
                case 27: return System.Drawing.Color.DarkBlue;
                case 28: return System.Drawing.Color.DarkRed;
                case 29: return System.Drawing.Color.Purple;
                case 30: return System.Drawing.Color.DarkBlue;
                default: return System.Drawing.Color.Black;
            }
        }

        /// <summary>
        /// Returns true when any entry differs from its one-based position. Example: {1, 2, 3}
        /// gives false and {1, 3, 2} gives true. An empty vector gives false.
        /// </summary>
        public static bool is_Not_Complete_Index_Vector(int[] ObsVec)
        {
            int i;
            int n = ObsVec.Length;
            for (i = 0; i < n; i++)
            {
                if (ObsVec[i] != (i + 1)) { return true; }
            }
            return false;
        }

        /// <summary>
        /// Evaluates the same line y = slope*x + intercept that Fit_Line_To_Data uses for its end
        /// points.
        /// </summary>
        public static double calc_Y_Coordinate(double X, double Slope, double Intercept)
        {
            return (X * Slope) + Intercept;
        }
    }
}
