using System;

namespace ScoutLib
{
    /// <summary>
    /// Group, index, random subset and bootstrap helpers of MatVec.
    /// </summary>
    public partial class MatVec
    {
        #region Groups

        /// <summary>
        /// The values whose group label equals item, in their order; null when there are none.
        /// </summary>
        public static double[] get_Group_Data_Vector_From_Full_Data_Vector(int n, string item, string[] GroupVector, double[] data)
        {
            int[] rows = get_Group_Rows(n, item, GroupVector);
            if (rows.Length == 0)
                return null;
            return get_Subset_Vector_From_Vector(n, rows.Length, rows, data);
        }

        /// <summary>
        /// The values of group item with their entries of index (the original positions).
        /// </summary>
        public static void retrieve_Group_Index_Data(int n, string item, string[] GroupVector, double[] data, int[] index,
            out double[] groupData, out int[] groupIndex)
        {
            int[] rows = get_Group_Rows(n, item, GroupVector);
            groupData = get_Subset_Vector_From_Vector(n, rows.Length, rows, data);
            groupIndex = new int[rows.Length];
            for (int i = 0; i < rows.Length; i++)
                groupIndex[i] = index[rows[i]];
        }

        /// <summary>
        /// As retrieve_Group_Index_Data for two parallel vectors; each output matches the input
        /// in the same position.
        /// </summary>
        public static void retrieve_Group_Index_Detect_Data(int n, string item, string[] GroupVector, double[] first, double[] second,
            int[] index, out double[] groupFirst, out double[] groupSecond, out int[] groupIndex)
        {
            retrieve_Group_Index_Data(n, item, GroupVector, first, index, out groupFirst, out groupIndex);
            retrieve_Group_Index_Data(n, item, GroupVector, second, index, out groupSecond, out groupIndex);
        }

        /// <summary>
        /// The rows of group item: n1 rows by n2 = p columns (n1 may be 0).
        /// </summary>
        public static void retrieve_Group_Data_Matrix(int n, int p, string item, string[] GroupVector, double[,] dataMatrix,
            out int n1, out int n2, out double[,] groupMatrix)
        {
            int[] rows = get_Group_Rows(n, item, GroupVector);
            n1 = rows.Length;
            n2 = p;
            groupMatrix = get_Subset_Matrix_from_Matrix(n, p, n1, rows, dataMatrix);
        }

        /// <summary>
        /// Number of rows of each group item.
        /// </summary>
        public static int[] get_By_Group_Count_Vector(int n, string[] Group_Items, string[] GroupVector)
        {
            int[] count = new int[Group_Items.Length];
            for (int k = 0; k < Group_Items.Length; k++)
                count[k] = get_Group_Rows(n, Group_Items[k], GroupVector).Length;
            return count;
        }

        private static int[] get_Group_Rows(int n, string item, string[] GroupVector)
        {
            int i, k = 0;
            for (i = 0; i < n; i++)
                if (GroupVector[i] == item)
                    k++;
            int[] rows = new int[k];
            k = 0;
            for (i = 0; i < n; i++)
                if (GroupVector[i] == item)
                    rows[k++] = i;
            return rows;
        }

        #endregion

        #region Index vectors

        /// <summary>
        /// 0, 1, ..., n - 1.
        /// </summary>
        public static int[] get_Index_Vector(int n)
        {
            int[] index = new int[n];
            for (int i = 0; i < n; i++)
                index[i] = i;
            return index;
        }

        public static int[] get_Index_Vector_From_Index_Matrix(int rows, int cols, int row, int[,] matrix)
        {
            int[] index = new int[cols];
            for (int j = 0; j < cols; j++)
                index[j] = matrix[row, j];
            return index;
        }

        /// <summary>
        /// The indices 0 .. n - 1 missing from index, ascending.
        /// </summary>
        public static int[] get_Remainder_Index_Vector(int n, int[] index)
        {
            bool[] used = get_Drop_Flags(n, index);
            int i, k = 0;
            for (i = 0; i < n; i++)
                if (!used[i])
                    k++;
            int[] rest = new int[k];
            k = 0;
            for (i = 0; i < n; i++)
                if (!used[i])
                    rest[k++] = i;
            return rest;
        }

        /// <summary>
        /// The rows never drawn into a bootstrap sample (out of bag).
        /// </summary>
        public static int[] get_Index_Of_Missing_Indices_From_Bootstrap_Vector(int n, int[] Bootstrap_Indices)
        {
            return get_Remainder_Index_Vector(n, Bootstrap_Indices);
        }

        #endregion

        #region Random selections

        /// <summary>
        /// k distinct indices drawn at random from 0 .. n - 1.
        /// </summary>
        public static int[] get_Random_Exclusive_Index_Vector(int k, int n)
        {
            return get_Random_Exclusive_Index_Vector(k, get_Index_Vector(n));
        }

        public static int[] get_Random_Index_Subset_Vector(int k, int n)
        {
            return get_Random_Exclusive_Index_Vector(k, n);
        }

        /// <summary>
        /// k distinct entries drawn at random from index.
        /// </summary>
        public static int[] get_Random_Exclusive_Index_Vector(int k, int[] index)
        {
            int[] remainder;
            return get_Random_Exclusive_Index_Vector(k, index, out remainder);
        }

        /// <summary>
        /// Draws k entries of index at random (all of them when fewer are left); remainder holds
        /// the entries not drawn, or null when none are left.
        /// </summary>
        public static int[] get_Random_Exclusive_Index_Vector(int k, int[] index, out int[] remainder)
        {
            Random rand = Utility.Rand();
            int n = index.Length;
            int[] pool = get_Copy_Integer_Vector(n, index);
            if (k > n)
                k = n;
            // Partial Fisher-Yates shuffle: the first k slots become the draw.
            for (int i = 0; i < k; i++)
            {
                int j = i + rand.Next(n - i);
                int temp = pool[i];
                pool[i] = pool[j];
                pool[j] = temp;
            }
            int[] drawn = new int[k];
            Array.Copy(pool, drawn, k);
            remainder = null;
            if (n > k)
            {
                remainder = new int[n - k];
                Array.Copy(pool, k, remainder, 0, n - k);
            }
            return drawn;
        }

        /// <summary>
        /// n row indices drawn with replacement.
        /// </summary>
        public static int[] get_Bootstrap_Index_Vector(int n)
        {
            Random rand = Utility.Rand();
            int[] index = new int[n];
            for (int i = 0; i < n; i++)
                index[i] = rand.Next(n);
            return index;
        }

        /// <summary>
        /// Bootstrap within groups: row i is replaced by a row drawn with replacement from the
        /// rows of its own group, so every group keeps its size.
        /// </summary>
        public static int[] get_Bootstrap_By_Group_Index_Vector(int n, string[] GroupVector)
        {
            Random rand = Utility.Rand();
            int[] index = new int[n];
            for (int i = 0; i < n; i++)
            {
                int[] rows = get_Group_Rows(n, GroupVector[i], GroupVector);
                index[i] = rows[rand.Next(rows.Length)];
            }
            return index;
        }

        #endregion
    }
}
