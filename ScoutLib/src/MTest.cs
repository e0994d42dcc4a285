using System;

namespace ScoutLib
{
    /// <summary>
    /// Checks on a data matrix before multivariate work. A value is missing (NoObs) when it is
    /// NaN, infinite or at or above the 1.0e+31 marker, the rule DC.ScoutFix uses.
    /// </summary>
    public class MTest
    {
        /// <summary>
        /// True when the matrix is null, smaller than n by p, or holds a missing value.
        /// </summary>
        public static bool is_Not_Valid_Matrix_Data(int n, int p, double[,] dataMatrix)
        {
            if (dataMatrix == null || dataMatrix.GetLength(0) < n || dataMatrix.GetLength(1) < p)
                return true;
            for (int j = 0; j < p; j++)
                if (count_Observations(n, j, dataMatrix) != n)
                    return true;
            return false;
        }

        /// <summary>
        /// True when the columns do not all hold the same number of observations.
        /// </summary>
        public static bool matrix_Contains_Unequal_Columns(int n, int p, double[,] dataMatrix)
        {
            if (dataMatrix == null || dataMatrix.GetLength(0) < n || dataMatrix.GetLength(1) < p)
                return false;
            for (int j = 1; j < p; j++)
                if (count_Observations(n, j, dataMatrix) != count_Observations(n, 0, dataMatrix))
                    return true;
            return false;
        }

        private static int count_Observations(int n, int col, double[,] dataMatrix)
        {
            int count = 0;
            for (int i = 0; i < n; i++)
                if (!double.IsNaN(dataMatrix[i, col]) && !double.IsInfinity(dataMatrix[i, col]) &&
                    dataMatrix[i, col] < 1.0e+31)
                    count++;
            return count;
        }
    }

    /// <summary>
    /// Shapes of a contaminant target in the sampling simulations (NansaTools).
    /// </summary>
    public enum TARGETCODES
    {
        FULL,
        SQUARE,
        CIRCLE,
        MIXED
    }
}
