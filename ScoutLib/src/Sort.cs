/*
 * Sorts parallel arrays in place by ascending keys, and builds sorted-order, rank and
 * descending-order results from a vector of doubles. Every recursive sort uses the same quicksort
 * pattern. It moves the middle element of the inclusive range [left, right] to left as the pivot.
 * It gathers the rows whose key compares lower just after it, swaps the pivot into the gap between
 * the two sides, then recurses on each side. The swap helpers exchange the same two positions in
 * every array passed, so each row stays aligned across the arrays. The wrappers copy the input,
 * sort the copy and read results back from it.
 */
namespace ScoutLib
{
    public class Sort
    {
        /// <summary>
        /// Returns index such that index[k] is the original position of the k-th smallest of the
        /// first n values. Throws if data holds fewer than n entries. For n = 0 it returns an empty
        /// array, because the sort call gets right = -1 and returns at once.
        /// </summary>
        public static int[] get_Sorted_Index(int n, double[] data)
        {
            //  returns the sorted index vector
            int i;
            // index starts as the identity permutation and moves with dvec, so after the sort each
            // slot still names the position its value came from; data itself is only read.
            int[] index = new int[n];
            double[] dvec = new double[n];
            for (i = 0; i < n; i++)
            {
                index[i] = i;
                dvec[i] = data[i];
            }
            // Example: data {3,1,2} gives dvec {1,2,3} and index {1,2,0}.
            Sort.DataIndexSort(0, n - 1, dvec, index);
            return index;
        }
        /// <summary>
        /// Returns the 0-based rank of each of the first n values by repeated selection, costing
        /// about n squared comparisons. rank_index[i] is the rank of data[i], the inverse of the
        /// permutation get_Sorted_Index returns. Example: {3,1,2} gives {2,0,1}.
        /// </summary>
        public static int[] get_Ranked_Index(int n, double[] data)
        {
            int i, j, jpos, cnt;
            int[] rank_index = new int[n];
            double[] tmp_data;
            double min_dbl;
            bool[] used = new bool[n];

            cnt = 0;
            // The scan below reads this vector, not data, and each chosen slot is overwritten with
            // double.MaxValue.
            tmp_data = MatVec.get_Copy_Double_Vector(n, data);
            for (j = 0; j < n; j++)
            {
                min_dbl = double.MaxValue;
                // n is not a valid position, so it marks a pass that found no entry below
                // double.MaxValue.
                jpos = n;
                for (i = 0; i < n; i++)
                {
                    // The strict < keeps the first of equal values, so ties get consecutive ranks
                    // in position order: {5,5} gives {0,1}.
                    if (!used[i] && tmp_data[i] < min_dbl)
                    {
                        min_dbl = tmp_data[i];
                        jpos = i;
                    }
                }
                // Entries that never pass the < test take the earliest unused position.
                if (jpos == n)
                    for (i = 0; i < n; i++)
                        if (!used[i]) { jpos = i; break; }
                // cnt equals j, so the entry chosen on pass j gets rank j.
                rank_index[jpos] = cnt;
                // Marks this entry as used, so later passes skip it.
                used[jpos] = true;
                tmp_data[jpos] = double.MaxValue;
                cnt++;
            }
            return rank_index;
        }
        /// <summary>
        /// Sorts data ascending over [left, right] and carries obsStr along. Both arrays must have
        /// at least right + 1 entries. Rows with equal data have no tie-break, so their final order
        /// depends on pivot choices.
        /// </summary>
        public static void DataObsStrSort(int left, int right, double[] data, string[] obsStr)
        {
            if (left >= right)
                return;
            // The middle element becomes the pivot at left. For already sorted input this splits
            // each range near its centre.
            DataObsSwap(left, (left + right) / 2, data, obsStr);
            int i, last = left;
            // Invariant: positions left+1..last hold keys below the pivot and last+1..i-1 hold the
            // rest. Each lower key is swapped to ++last.
            for (i = left + 1; i <= right; i++)
                if (data[i] < data[left])
                    DataObsSwap(++last, i, data, obsStr);
            // This puts the pivot at last, its final place. Example: {2,3,1} gets pivot 3, and 2
            // and 1 both count as lower, so last = 2 and the swap gives {1,2,3}.
            DataObsSwap(left, last, data, obsStr);

            // The pivot at last is left out of both calls. If every key in the range is equal,
            // nothing moves, last stays at left, and each call is only one row shorter, so
            // recursion depth grows with the range length.
            DataObsStrSort(left, last - 1, data, obsStr);
            DataObsStrSort(last + 1, right, data, obsStr);
        }
        /// <summary>
        /// Exchanges rows i and j in both arrays. When i == j it leaves them as they are, which
        /// happens when the pivot is already in place.
        /// </summary>
        private static void DataObsSwap(int i, int j, double[] data, string[] obsStr)
        {
            string stemp;
            double dbl = data[i];
            data[i] = data[j];
            data[j] = dbl;
            stemp = obsStr[i];
            obsStr[i] = obsStr[j];
            obsStr[j] = stemp;
        }
        /// <summary>
        /// Sorts by the integer index ascending and carries data along. Run after a data sort whose
        /// index started as 0..n-1, this returns data to the order the index values record.
        /// </summary>
        public static void IndexDataSort(int left, int right, int[] index, double[] data)
        {
            if (left >= right)
                return;
            IndexSwap(left, (left + right) / 2, data, index);
            int i, last = left;
            for (i = left + 1; i <= right; i++)
                if (index[i] < index[left])
                    IndexSwap(++last, i, data, index);
            IndexSwap(left, last, data, index);

            IndexDataSort(left, last - 1, index, data);
            IndexDataSort(last + 1, right, index, data);
        }
        /// <summary>
        /// Sorts data ascending over [left, right] and moves index with it. get_Sorted_Index and
        /// get_Descending_Ordered_Index rely on it.
        /// </summary>
        public static void DataIndexSort(int left, int right, double[] data, int[] index)
        {
            if (left >= right)
                return;
            IndexSwap(left, (left + right) / 2, data, index);
            int i, last = left;
            for (i = left + 1; i <= right; i++)
                if (data[i] < data[left])
                    IndexSwap(++last, i, data, index);
            IndexSwap(left, last, data, index);

            DataIndexSort(left, last - 1, data, index);
            DataIndexSort(last + 1, right, data, index);
        }
        /// <summary>
        /// Uses the same comparisons and swaps as DataIndexSort, so it gives the same ordering for
        /// the same input.
        /// </summary>
        public static void DataIndex(int left, int right, double[] x, int[] indx)
        {
            if (left >= right)
                return;
            IndexSwap(left, (left + right) / 2, x, indx);
            int i, last = left;
            for (i = left + 1; i <= right; i++)
                if (x[i] < x[left])
                    IndexSwap(++last, i, x, indx);
            IndexSwap(left, last, x, indx);

            DataIndex(left, last - 1, x, indx);
            DataIndex(last + 1, right, x, indx);
        }
        /// <summary>
        /// Swaps row i with row j in data and index together. IndexDataSort, DataIndexSort and
        /// DataIndex all use it, whichever array holds the key.
        /// </summary>
        private static void IndexSwap(int i, int j, double[] data, int[] index)
        {
            int itemp;
            double dbl = data[i];
            data[i] = data[j];
            data[j] = dbl;
            itemp = index[i];
            index[i] = index[j];
            index[j] = itemp;
        }
        /// <summary>
        /// Sorts by index ascending and carries data and group along. Rows with equal index values
        /// have no tie-break.
        /// </summary>
        public static void IndexDataGroupSort(int left, int right, int[] index, double[] data, string[] group)
        {
            if (left >= right)
                return;
            IndexGroupSwap(left, (left + right) / 2, data, index, group);
            int i, last = left;
            for (i = left + 1; i <= right; i++)
                if (index[i] < index[left])
                    IndexGroupSwap(++last, i, data, index, group);
            IndexGroupSwap(left, last, data, index, group);

            IndexDataGroupSort(left, last - 1, index, data, group);
            IndexDataGroupSort(last + 1, right, index, data, group);
        }
        /// <summary>
        /// Keeps data, group and index aligned by exchanging the same two rows in all three.
        /// </summary>
        private static void IndexGroupSwap(int i, int j, double[] data, int[] index, string[] group)
        {
            int itemp;
            double dbl;
            string stemp;
            dbl = data[i];
            data[i] = data[j];
            data[j] = dbl;
            stemp = group[i];
            group[i] = group[j];
            group[j] = stemp;
            itemp = index[i];
            index[i] = index[j];
            index[j] = itemp;
        }
        /// <summary>
        /// Sorts a single double array ascending over [left, right].
        /// </summary>
        public static void bobsort(double[] x, int left, int right)
        {
            // A null array returns before any bounds are used.
            if (x == null)
                return;
            if (left >= right)
                return;
            swap(x, left, (left + right) / 2);
            int i, last = left;
            for (i = left + 1; i <= right; i++)
                if (x[i] < x[left])
                    swap(x, ++last, i);
            swap(x, left, last);

            bobsort(x, left, last - 1);
            bobsort(x, last + 1, right);
        }
        /// <summary>
        /// An overload of the int swap below, picked by the array type.
        /// </summary>
        private static void swap(double[] x, int i, int j)
        {
            double temp;
            temp = x[i];
            x[i] = x[j];
            x[j] = temp;
        }
        /// <summary>
        /// Sorts doubleVector ascending over [left, right]. It makes the same comparisons as the
        /// double bobsort but does no null check.
        /// </summary>
        public static void doubleVectorSort(int left, int right, double[] doubleVector)
        {
            if (left >= right)
                return;
            doubleSwap(left, (left + right) / 2, doubleVector);
            int i, last = left;
            for (i = left + 1; i <= right; i++)
                if (doubleVector[i] < doubleVector[left])
                    doubleSwap(++last, i, doubleVector);
            doubleSwap(left, last, doubleVector);

            doubleVectorSort(left, last - 1, doubleVector);
            doubleVectorSort(last + 1, right, doubleVector);
        }
        private static void doubleSwap(int i, int j, double[] doubleVec)
        {
            double temp;
            temp = doubleVec[i];
            doubleVec[i] = doubleVec[j];
            doubleVec[j] = temp;
        }
        /// <summary>
        /// Sorts an int array ascending over [left, right]. The argument order puts the array
        /// first, unlike doubleVectorSort.
        /// </summary>
        public static void IntVectorSort(int[] IntVector, int left, int right)
        {
            if (left >= right)
                return;
            IntSwap(IntVector, left, (left + right) / 2);
            int i, last = left;
            for (i = left + 1; i <= right; i++)
                if (IntVector[i] < IntVector[left])
                    IntSwap(IntVector, ++last, i);
            IntSwap(IntVector, left, last);

            IntVectorSort(IntVector, left, last - 1);
            IntVectorSort(IntVector, last + 1, right);
        }
        private static void IntSwap(int[] IntVec, int i, int j)
        {
            int IntTemp;
            IntTemp = IntVec[i];
            IntVec[i] = IntVec[j];
            IntVec[j] = IntTemp;
        }
        /// <summary>
        /// Sorts strings ascending over [left, right] in place.
        /// </summary>
        public static void StringVectorSort(string[] StrVector, int left, int right)
        {
            if (left >= right)
                return;
            StrSwap(StrVector, left, (left + right) / 2);
            int i, last = left;
            // string.Compare with two arguments compares by the current culture, and a null string
            // sorts before any non-null one.
            for (i = left + 1; i <= right; i++)
                if (string.Compare(StrVector[i], StrVector[left]) < 0)
                    StrSwap(StrVector, ++last, i);
            StrSwap(StrVector, left, last);

            StringVectorSort(StrVector, left, last - 1);
            StringVectorSort(StrVector, last + 1, right);
        }
        private static void StrSwap(string[] StrVector, int i, int j)
        {
            string StrTemp;
            StrTemp = StrVector[i];
            StrVector[i] = StrVector[j];
            StrVector[j] = StrTemp;
        }
        /// <summary>
        /// Sorts an int array ascending over [left, right]. It does no null check, so a null array
        /// throws once left &lt; right.
        /// </summary>
        public static void bobsort(int[] x, int left, int right)
        {
            if (left >= right)
                return;
            swap(x, left, (left + right) / 2);
            int i, last = left;
            for (i = left + 1; i <= right; i++)
                if (x[i] < x[left])
                    swap(x, ++last, i);
            swap(x, left, last);

            bobsort(x, left, last - 1);
            bobsort(x, last + 1, right);
        }
        private static void swap(int[] x, int i, int j)
        {
            int temp;
            temp = x[i];
            x[i] = x[j];
            x[j] = temp;
        }
        /// <summary>
        /// Sorts by data ascending, and among equal data by detects ascending. The two arrays are
        /// swapped together.
        /// </summary>
        public static void dualsort(int left, int right, double[] data, double[] detects)
        {
            if (left >= right)
                return;
            dualswap(left, (left + right) / 2, data, detects);
            int i, last = left;
            for (i = left + 1; i <= right; i++)
            {
                // Both branches move the row left of the pivot. Example: with pivot (4, 1), the
                // row (4, 0) goes left and (4, 2) stays right.
                if (data[i] < data[left])
                    dualswap(++last, i, data, detects);
                else if ((data[i] == data[left]) &&
                         (detects[i] < detects[left]))
                    dualswap(++last, i, data, detects);
            }
            dualswap(left, last, data, detects);

            dualsort(left, last - 1, data, detects);
            dualsort(last + 1, right, data, detects);
        }
        private static void dualswap(int i, int j, double[] data, double[] detects)
        {
            double temp;
            temp = data[i];
            data[i] = data[j];
            data[j] = temp;
            temp = detects[i];
            detects[i] = detects[j];
            detects[j] = temp;
        }
        /// <summary>
        /// Sorts by data, then detects, then group, all ascending, with the three double arrays
        /// kept aligned.
        /// </summary>
        public static void DataDetectGroupSort(int left, int right, double[] data, double[] detects, double[] group)
        {
            if (left >= right)
                return;
            triswap(left, (left + right) / 2, data, detects, group);
            int i, last = left;
            for (i = left + 1; i <= right; i++)
            {
                // The inner else binds to the detects test, so group is compared only when both
                // data and detects equal the pivot's.
                if (data[i] < data[left])
                    triswap(++last, i, data, detects, group);
                else if (data[i] == data[left])
                    if (detects[i] < detects[left])
                        triswap(++last, i, data, detects, group);
                    else if ((detects[i] == detects[left]) &&
                                (group[i] < group[left]))
                        triswap(++last, i, data, detects, group);
            }
            triswap(left, last, data, detects, group);

            DataDetectGroupSort(left, last - 1, data, detects, group);
            DataDetectGroupSort(last + 1, right, data, detects, group);
        }
        /// <summary>
        /// Ascending by data, then by detects, then by index. This ordering is identical to the
        /// five-argument SelnovelSort.
        /// </summary>
        public static void DataDetectIndexSort(int left, int right, double[] data, double[] detects, int[] index)
        {
            if (left >= right)
                return;
            triswap(left, (left + right) / 2, data, detects, index);
            int i, last = left;
            for (i = left + 1; i <= right; i++)
            {
                // When every index value is distinct, no two rows compare equal, so the result
                // does not depend on the pivot choices.
                if (data[i] < data[left])
                    triswap(++last, i, data, detects, index);
                else if ((data[i] == data[left]) &&
                         (detects[i] < detects[left]))
                    triswap(++last, i, data, detects, index);
                else if ((data[i] == data[left]) &&
                         (detects[i] == detects[left]) &&
                         (index[i] < index[left]))
                    triswap(++last, i, data, detects, index);
            }
            triswap(left, last, data, detects, index);

            DataDetectIndexSort(left, last - 1, data, detects, index);
            DataDetectIndexSort(last + 1, right, data, detects, index);
        }
        /// <summary>
        /// The int[] index overload of triswap. C# picks it over the double[] group overload below
        /// by the type of the last array.
        /// </summary>
        private static void triswap(int i, int j, double[] data, double[] detects, int[] index)
        {
            double temp;
            int itemp;
            temp = data[i];
            data[i] = data[j];
            data[j] = temp;
            temp = detects[i];
            detects[i] = detects[j];
            detects[j] = temp;
            itemp = index[i];
            index[i] = index[j];
            index[j] = itemp;
        }
        /// <summary>
        /// Sorts by data, then detects, then index, all ascending. Group is only carried along.
        /// </summary>
        public static void DataDetectGroupIndexSort(int left, int right, double[] data, double[] detects,
            string[] group, int[] index)
        {
            if (left >= right)
                return;
            quadswap(left, (left + right) / 2, data, detects, group, index);
            int i, last = left;
            for (i = left + 1; i <= right; i++)
            {
                // Group is never compared: two rows that differ only in group keep whatever order
                // partitioning leaves.
                if (data[i] < data[left])
                    quadswap(++last, i, data, detects, group, index);
                else if ((data[i] == data[left]) &&
                         (detects[i] < detects[left]))
                    quadswap(++last, i, data, detects, group, index);
                else if ((data[i] == data[left]) &&
                         (detects[i] == detects[left]) &&
                         (index[i] < index[left]))
                    quadswap(++last, i, data, detects, group, index);
            }
            quadswap(left, last, data, detects, group, index);

            DataDetectGroupIndexSort(left, last - 1, data, detects, group, index);
            DataDetectGroupIndexSort(last + 1, right, data, detects, group, index);
        }
        /// <summary>
        /// Exchanges rows i and j in all four arrays so each observation keeps its data, detects,
        /// group and index together.
        /// </summary>
        private static void quadswap(int i, int j, double[] data, double[] detects,
            string[] group, int[] index)
        {
            int itemp;
            double dtemp;
            string stemp;
            dtemp = data[i];
            data[i] = data[j];
            data[j] = dtemp;
            dtemp = detects[i];
            detects[i] = detects[j];
            detects[j] = dtemp;
            stemp = group[i];
            group[i] = group[j];
            group[j] = stemp;
            itemp = index[i];
            index[i] = index[j];
            index[j] = itemp;
        }
        /// <summary>
        /// Sorts by data ascending, and among equal data by index ascending.
        /// </summary>
        public static void SelnovelSort(int left, int right, double[] data, int[] index)
        {
            if (left >= right)
                return;
            SelnovelSwap(left, (left + right) / 2, data, index);
            int i, last = left;
            for (i = left + 1; i <= right; i++)
            {
                // The index tie-break makes the order of equal data values deterministic when the
                // index values are distinct.
                if (data[i] < data[left])
                    SelnovelSwap(++last, i, data, index);
                else if ((data[i] == data[left]) && (index[i] < index[left]))
                    SelnovelSwap(++last, i, data, index);
            }
            SelnovelSwap(left, last, data, index);

            SelnovelSort(left, last - 1, data, index);
            SelnovelSort(last + 1, right, data, index);
        }
        /// <summary>
        /// Swaps the same two rows in data and index.
        /// </summary>
        private static void SelnovelSwap(int i, int j, double[] data, int[] index)
        {
            int itemp;
            double dbl;
            dbl = data[i];
            data[i] = data[j];
            data[j] = dbl;
            itemp = index[i];
            index[i] = index[j];
            index[j] = itemp;
        }
        /// <summary>
        /// The same sorts as SelnovelSort: data ascending, the other arrays carried along.
        /// </summary>
        public static void JennieSort(int left, int right, double[] data, int[] index) { SelnovelSort(left, right, data, index); }
        public static void JennieSort(int left, int right, double[] data, double[] detects, int[] index) { SelnovelSort(left, right, data, detects, index); }
        /// <summary>
        /// Recurses into itself through triswap with the int[] index overload.
        /// </summary>
        public static void SelnovelSort(int left, int right, double[] data, double[] detects, int[] index)
        {
            if (left >= right)
                return;
            triswap(left, (left + right) / 2, data, detects, index);
            int i, last = left;
            for (i = left + 1; i <= right; i++)
            {
                if (data[i] < data[left])
                    triswap(++last, i, data, detects, index);
                else if ((data[i] == data[left]) &&
                         (detects[i] < detects[left]))
                    triswap(++last, i, data, detects, index);
                else if ((data[i] == data[left]) &&
                         (detects[i] == detects[left]) &&
                         (index[i] < index[left]))
                    triswap(++last, i, data, detects, index);
            }
            triswap(left, last, data, detects, index);

            SelnovelSort(left, last - 1, data, detects, index);
            SelnovelSort(last + 1, right, data, detects, index);
        }

        /// <summary>
        /// Sorts by index ascending only, and carries data and detects along. It can restore an
        /// order the index values record after one of the data-keyed sorts.
        /// </summary>
        public static void IndexSort(int left, int right, double[] data, double[] detects, int[] index)
        {
            if (left >= right)
                return;
            triswap(left, (left + right) / 2, data, detects, index);
            int i, last = left;
            for (i = left + 1; i <= right; i++)
            {
                if (index[i] < index[left])
                    triswap(++last, i, data, detects, index);
            }
            triswap(left, last, data, detects, index);

            IndexSort(left, last - 1, data, detects, index);
            IndexSort(last + 1, right, data, detects, index);
        }
        /// <summary>
        /// Uses the same three-level comparison as DataDetectGroupSort: data, then detects, then
        /// group, all ascending.
        /// </summary>
        public static void _trisort(int left, int right, double[] data, double[] detects, double[] group)
        {
            if (left >= right)
                return;
            triswap(left, (left + right) / 2, data, detects, group);
            int i, last = left;
            for (i = left + 1; i <= right; i++)
            {
                if (data[i] < data[left])
                    triswap(++last, i, data, detects, group);
                else if (data[i] == data[left])
                    if (detects[i] < detects[left])
                        triswap(++last, i, data, detects, group);
                    else if ((detects[i] == detects[left]) &&
                                (group[i] < group[left]))
                        triswap(++last, i, data, detects, group);
            }
            triswap(left, last, data, detects, group);

            _trisort(left, last - 1, data, detects, group);
            _trisort(last + 1, right, data, detects, group);
        }
        /// <summary>
        /// Sorts data ascending, but among equal data it places larger NavyDetects first and then
        /// larger group first.
        /// </summary>
        public static void GehanSort(int left, int right, double[] data, double[] NavyDetects, double[] group)
        {
            if (left >= right)
                return;
            triswap(left, (left + right) / 2, data, NavyDetects, group);
            int i, last = left;
            for (i = left + 1; i <= right; i++)
            {
                // Among equal data values the > tests reverse the tie-break order. Example: with
                // pivot (4, 0, 1), the row (4, 1, 0) moves left of it, and (4, 0, 2) moves left
                // too because its group is larger.
                if (data[i] < data[left])
                    triswap(++last, i, data, NavyDetects, group);
                else if (data[i] == data[left])
                    if (NavyDetects[i] > NavyDetects[left])
                        triswap(++last, i, data, NavyDetects, group);
                    else if ((NavyDetects[i] == NavyDetects[left]) &&
                                (group[i] > group[left]))
                        triswap(++last, i, data, NavyDetects, group);
            }
            triswap(left, last, data, NavyDetects, group);

            GehanSort(left, last - 1, data, NavyDetects, group);
            GehanSort(last + 1, right, data, NavyDetects, group);
        }
        /// <summary>
        /// The double[] group overload of triswap, used by DataDetectGroupSort, _trisort and
        /// GehanSort.
        /// </summary>
        private static void triswap(int i, int j, double[] data, double[] detects, double[] group)
        {
            double temp;
            temp = data[i];
            data[i] = data[j];
            data[j] = temp;
            temp = detects[i];
            detects[i] = detects[j];
            detects[j] = temp;
            temp = group[i];
            group[i] = group[j];
            group[j] = temp;
        }
        /// <summary>
        /// Returns the first n values of data in descending order in a new array. A null input
        /// returns null; a shorter input throws.
        /// </summary>
        public static double[] get_Descending_Ordered_Array(int n, double[] data)
        {
            //   data - n x 1 vector
            //   returns ordered in ascending order rearranged in a descending order
            if (data == null)
                return null;
            int i;
            double[] dblvec = new double[n];
            double[] ordered_dblvec = new double[n];
            for (i = 0; i < n; i++)
                dblvec[i] = data[i];
            // The copy is sorted ascending and then read back from its end. Example: {2,3,1} sorts
            // to {1,2,3}, which gives {3,2,1}.
            Sort.bobsort(dblvec, 0, n - 1);
            for (i = 0; i < n; i++)
                ordered_dblvec[i] = dblvec[n - 1 - i];
            return ordered_dblvec;
        }
        /// <summary>
        /// Returns positions ordered from largest value to smallest, reading the ascending index
        /// vector backwards.
        /// </summary>
        public static int[] get_Descending_Ordered_Index(int n, double[] data)
        {
            //  returns the sorted index vector in descending order
            int i;
            int[] index = new int[n];
            int[] index1 = new int[n];
            double[] dvec = new double[n];
            for (i = 0; i < n; i++)
            {
                dvec[i] = data[i];
                index[i] = i;
            }
            Sort.DataIndexSort(0, n - 1, dvec, index);

            // Example: {3,1,2} gives the ascending index {1,2,0}, which becomes {0,2,1}.
            for (i = 0; i < n; i++)
                index1[i] = index[n - 1 - i];
            return index1;
        }

        /// <summary>
        /// Sorts by data, then detects, both ascending, and carries obsStr and group. Rows equal in
        /// both keys have no further tie-break.
        /// </summary>
        public static void DataDetectObsStrGroupSort(int left, int right, double[] data, double[] detects,
            string[] obsStr, string[] group)
        {
            if (left >= right)
                return;
            DataDetectObsGroupSwap(left, (left + right) / 2, data, detects, obsStr, group);
            int i, last = left;
            for (i = left + 1; i <= right; i++)
            {
                if (data[i] < data[left])
                    DataDetectObsGroupSwap(++last, i, data, detects, obsStr, group);
                else if ((data[i] == data[left]) &&
                         (detects[i] < detects[left]))
                    DataDetectObsGroupSwap(++last, i, data, detects, obsStr, group);
            }
            DataDetectObsGroupSwap(left, last, data, detects, obsStr, group);

            DataDetectObsStrGroupSort(left, last - 1, data, detects, obsStr, group);
            DataDetectObsStrGroupSort(last + 1, right, data, detects, obsStr, group);
        }

        /// <summary>
        /// Exchanges row i and row j in all four arrays.
        /// </summary>
        private static void DataDetectObsGroupSwap(int i, int j, double[] data, double[] detects,
            string[] obsStr, string[] group)
        {
            string stemp;
            double dbl = data[i];
            data[i] = data[j];
            data[j] = dbl;
            dbl = detects[i];
            detects[i] = detects[j];
            detects[j] = dbl;
            stemp = obsStr[i];
            obsStr[i] = obsStr[j];
            obsStr[j] = stemp;
            stemp = group[i];
            group[i] = group[j];
            group[j] = stemp;
        }

        /// <summary>
        /// Uses the same data-then-detects ordering as DataDetectObsStrGroupSort, carrying only
        /// obsStr.
        /// </summary>
        public static void DataDetectObservation(int left, int right, double[] data, double[] detects, string[] obsStr)
        {
            if (left >= right)
                return;
            DataDetectObsSwap(left, (left + right) / 2, data, detects, obsStr);
            int i, last = left;
            for (i = left + 1; i <= right; i++)
            {
                if (data[i] < data[left])
                    DataDetectObsSwap(++last, i, data, detects, obsStr);
                else if ((data[i] == data[left]) &&
                         (detects[i] < detects[left]))
                    DataDetectObsSwap(++last, i, data, detects, obsStr);
            }
            DataDetectObsSwap(left, last, data, detects, obsStr);

            DataDetectObservation(left, last - 1, data, detects, obsStr);
            DataDetectObservation(last + 1, right, data, detects, obsStr);
        }
        private static void DataDetectObsSwap(int i, int j, double[] data, double[] detects, string[] obsStr)
        {
            string stemp;
            double dbl = data[i];
            data[i] = data[j];
            data[j] = dbl;
            dbl = detects[i];
            detects[i] = detects[j];
            detects[j] = dbl;
            stemp = obsStr[i];
            obsStr[i] = obsStr[j];
            obsStr[j] = stemp;
        }
        /// <summary>
        /// Sorts by data ascending and carries obsStr and dblVec along. Equal data values have no
        /// tie-break.
        /// </summary>
        public static void DataObsDoubleSort(int left, int right, double[] data, string[] obsStr, double[] dblVec)
        {
            if (left >= right)
                return;
            DataObsDoubleSwap(left, (left + right) / 2, data, obsStr, dblVec);
            int i, last = left;
            for (i = left + 1; i <= right; i++)
                if (data[i] < data[left])
                    DataObsDoubleSwap(++last, i, data, obsStr, dblVec);
            DataObsDoubleSwap(left, last, data, obsStr, dblVec);

            DataObsDoubleSort(left, last - 1, data, obsStr, dblVec);
            DataObsDoubleSort(last + 1, right, data, obsStr, dblVec);
        }
        private static void DataObsDoubleSwap(int i, int j, double[] data, string[] obsStr, double[] dblVec)
        {
            string stemp;
            double dbl = data[i];
            data[i] = data[j];
            data[j] = dbl;
            stemp = obsStr[i];
            obsStr[i] = obsStr[j];
            obsStr[j] = stemp;
            dbl = dblVec[i];
            dblVec[i] = dblVec[j];
            dblVec[j] = dbl;
        }
        /// <summary>
        /// Sorts by data ascending and carries obsStr and group. The strings are never compared.
        /// </summary>
        public static void DataObsStrGroupSort(int left, int right, double[] data, string[] obsStr, string[] group)
        {
            if (left >= right)
                return;
            DataObsGroupSwap(left, (left + right) / 2, data, obsStr, group);
            int i, last = left;
            for (i = left + 1; i <= right; i++)
                if (data[i] < data[left])
                    DataObsGroupSwap(++last, i, data, obsStr, group);
            DataObsGroupSwap(left, last, data, obsStr, group);

            DataObsStrGroupSort(left, last - 1, data, obsStr, group);
            DataObsStrGroupSort(last + 1, right, data, obsStr, group);
        }
        private static void DataObsGroupSwap(int i, int j, double[] data, string[] obsStr, string[] group)
        {
            string stemp;
            double dbl = data[i];
            data[i] = data[j];
            data[j] = dbl;
            stemp = obsStr[i];
            obsStr[i] = obsStr[j];
            obsStr[j] = stemp;
            stemp = group[i];
            group[i] = group[j];
            group[j] = stemp;
        }
        /// <summary>
        /// Sorts data ascending over [left, right] and moves grpVec with it. grpVec must have at
        /// least right + 1 entries.
        /// </summary>
        public static void DataGroupSort(int left, int right, double[] data, string[] grpVec)
        {
            if (left >= right)
                return;
            DataGroupSwap(left, (left + right) / 2, data, grpVec);
            int i, last = left;
            for (i = left + 1; i <= right; i++)
                if (data[i] < data[left])
                    DataGroupSwap(++last, i, data, grpVec);
            DataGroupSwap(left, last, data, grpVec);

            DataGroupSort(left, last - 1, data, grpVec);
            DataGroupSort(last + 1, right, data, grpVec);
        }
        /// <summary>
        /// Swaps the same two rows in data and grpVec so each value keeps its group label.
        /// </summary>
        private static void DataGroupSwap(int i, int j, double[] data, string[] grpVec)
        {
            string stemp;
            double dbl = data[i];
            data[i] = data[j];
            data[j] = dbl;
            stemp = grpVec[i];
            grpVec[i] = grpVec[j];
            grpVec[j] = stemp;
        }
    }
}
