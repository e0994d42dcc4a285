using System;
using CenterSpace.NMath.Core;
using CenterSpace.NMath.Matrix;
using MathNet.Numerics.Distributions;

namespace ScoutLib
{
    /// <summary>
    /// Matrix, vector, index, group and bootstrap helpers. Sizes are passed explicitly, and only
    /// the first n (by p) entries of an argument are read. Where a helper already exists in
    /// another class, the call is handed on to it.
    /// </summary>
    public partial class MatVec
    {
        #region Computations held by other classes

        public static double calc_Determinant(double[,] matrix)
        {
            return MVNM.calc_Determinant(matrix);
        }

        public static double[,] get_Covariance_S_Matrix(int n, int p, double[,] dataMatrix, out bool SingularFlag)
        {
            return MVNM.get_Covariance_S_Matrix(n, p, dataMatrix, out SingularFlag);
        }

        public static double[] get_Mean_Vector(int n, int p, double[,] data_matrix)
        {
            return PLAYed.get_Mean_Vector(n, p, data_matrix);
        }

        public static double[] get_Median_Vector(int n, int p, double[,] data_matrix)
        {
            return PLAYed.get_Median_Vector(n, p, data_matrix);
        }

        public static double[] get_MAD06745_Vector(int n, int p, double[,] data_matrix)
        {
            return PLAYed.get_MAD06745_Vector(n, p, data_matrix);
        }

        public static double calc_Weighted_Mean(int n, double[] wts, double[] data)
        {
            return PLAYed.calc_Weighted_Mean(n, wts, data);
        }

        public static double[] get_Weighted_Mean_Vector(int n, int p, double[] weights, double[,] data_matrix)
        {
            return MOut.get_Weighted_Mean_Vector(n, p, weights, data_matrix);
        }

        public static double[,] get_Weighted_Covariance_Matrix(int n, int p, double[] weights, double[,] data_matrix)
        {
            return PLAYed.get_Weighted_Covariance_Matrix(n, p, weights, data_matrix);
        }

        public static double calc_ANOVA_P_Value(double F, double num_df, double den_df)
        {
            return REG.calc_ANOVA_P_Value(F, num_df, den_df);
        }

        /// <summary>
        /// t cutoff with n - p - 1 degrees of freedom.
        /// </summary>
        public static double calc_T_Cutoff_Regression(int n, int p, double ConfCoef)
        {
            return Calc.T_Cutoff_Regression(p, (double)n, ConfCoef);
        }

        public static double calc_Absolute_Correlation(double[] dataX, double[] dataY)
        {
            return Math.Abs(REG.calc_Classical_Correlation_Coefficient(dataX.Length, dataX, dataY));
        }

        public static double[,] get_Diagonal_Matrix_With_Inserted_Vector(int n, double[] vector)
        {
            return REG.get_Null_Matrix_With_Inserted_Diagonal(n, vector);
        }

        public static int[] get_Ordered_Index_Vector_From_Data_Vector(int n, double[] data)
        {
            return Sort.get_Sorted_Index(n, data);
        }

        public static int[] get_Index_Vector_Ordered_On_Data(int n, double[] data)
        {
            return Sort.get_Sorted_Index(n, data);
        }

        public static string[] get_Ordered_Group_Items_Vector(int n, string[] GroupVector)
        {
            return GraphLib.get_Ordered_Group_Items(get_Copy_String_Vector(n, GroupVector));
        }

        /// <summary>
        /// Keeps the finite values below the 1.0e+31 missing marker, the same rule as DC.ScoutFix.
        /// </summary>
        public static double[] get_Cleaned_Vector(double[] data)
        {
            int n;
            double[] cleaned;
            string[] obs;
            DC.ScoutFix(data, out n, out cleaned, out obs);
            return cleaned;
        }

        #endregion

        #region Distributions

        /// <summary>
        /// F quantile at probability ConfCoef.
        /// </summary>
        public static double F_Inverse_CDF(int num_DOF, int Den_DOF, double ConfCoef)
        {
            if (num_DOF < 1 || Den_DOF < 1 || ConfCoef <= 0.0 || ConfCoef >= 1.0)
                return double.NaN;
            return FisherSnedecor.InvCDF(num_DOF, Den_DOF, ConfCoef);
        }

        /// <summary>
        /// One upper tail of |t| with n - pp degrees of freedom; the caller doubles it.
        /// </summary>
        public static double calc_T_CDF_for_Regression(int n, int pp, double Value)
        {
            double df = n - pp;
            if (double.IsNaN(Value) || df <= 0.0)
                return double.NaN;
            return 1.0 - StudentT.CDF(0.0, 1.0, df, Math.Abs(Value));
        }

        #endregion

        #region Vectors

        public static double calc_Sum_of_Vector(int n, double[] vector)
        {
            double sum = 0.0;
            for (int i = 0; i < n; i++)
                sum += vector[i];
            return sum;
        }

        /// <summary>
        /// Dot product a'b; NaN when either vector is null.
        /// </summary>
        public static double calc_Vector_Times_Vector_Value(int n, double[] a, double[] b)
        {
            if (a == null || b == null)
                return double.NaN;
            double sum = 0.0;
            for (int i = 0; i < n; i++)
                sum += a[i] * b[i];
            return sum;
        }

        /// <summary>
        /// Element-by-element product.
        /// </summary>
        public static double[] get_Vector_Times_Vector_Dot_Product_Vector(int n, double[] a, double[] b)
        {
            double[] result = new double[n];
            for (int i = 0; i < n; i++)
                result[i] = a[i] * b[i];
            return result;
        }

        public static double[] get_Squared_Vector(int n, double[] vector)
        {
            double[] result = new double[n];
            for (int i = 0; i < n; i++)
                result[i] = vector[i] * vector[i];
            return result;
        }

        public static double[] get_Scaler_Times_Vector_Vector(int n, double scaler, double[] vector)
        {
            double[] result = new double[n];
            for (int i = 0; i < n; i++)
                result[i] = scaler * vector[i];
            return result;
        }

        /// <summary>
        /// Each entry divided by scaler; null for a null vector.
        /// </summary>
        public static double[] get_Vector_DIV_Scaler_Vector(int n, double scaler, double[] vector)
        {
            if (vector == null)
                return null;
            double[] result = new double[n];
            for (int i = 0; i < n; i++)
                result[i] = vector[i] / scaler;
            return result;
        }

        public static double[] get_Vector_Minus_Vector_Vector(int n, double[] a, double[] b)
        {
            double[] result = new double[n];
            for (int i = 0; i < n; i++)
                result[i] = a[i] - b[i];
            return result;
        }

        public static double[] get_Vector_Plus_Vector_Vector(int n, double[] a, double[] b)
        {
            double[] result = new double[n];
            for (int i = 0; i < n; i++)
                result[i] = a[i] + b[i];
            return result;
        }

        /// <summary>
        /// Row vector times matrix, v'M, for a square n by n M; null for a null input.
        /// </summary>
        public static double[] get_Vector_Times_Matrix_Array(int n, double[] vector, double[,] matrix)
        {
            if (vector == null || matrix == null)
                return null;
            double[] result = new double[n];
            for (int j = 0; j < n; j++)
                for (int i = 0; i < n; i++)
                    result[j] += vector[i] * matrix[i, j];
            return result;
        }

        /// <summary>
        /// M v for an n by p matrix M and a vector of length p; the result has n entries (one
        /// score per row).
        /// </summary>
        public static double[] get_Vector_Times_Matrix_Vector(int n, int p, double[] vector, double[,] matrix)
        {
            double[] result = new double[n];
            for (int i = 0; i < n; i++)
                for (int j = 0; j < p; j++)
                    result[i] += matrix[i, j] * vector[j];
            return result;
        }

        /// <summary>
        /// Outer product v v'.
        /// </summary>
        public static double[,] get_V_Transpose_V_Matrix(int n, double[] vector)
        {
            double[,] result = new double[n, n];
            for (int i = 0; i < n; i++)
                for (int j = 0; j < n; j++)
                    result[i, j] = vector[i] * vector[j];
            return result;
        }

        public static double[] get_Copy_Double_Vector(int n, double[] vector)
        {
            double[] result = new double[n];
            for (int i = 0; i < n; i++)
                result[i] = vector[i];
            return result;
        }

        public static int[] get_Copy_Integer_Vector(int n, int[] vector)
        {
            int[] result = new int[n];
            for (int i = 0; i < n; i++)
                result[i] = vector[i];
            return result;
        }

        public static string[] get_Copy_String_Vector(int n, string[] vector)
        {
            string[] result = new string[n];
            for (int i = 0; i < n; i++)
                result[i] = vector[i];
            return result;
        }

        /// <summary>
        /// Copy of the vector, or null for a null vector.
        /// </summary>
        public static double[] get_New_Double_Vector(int n, double[] vector)
        {
            if (vector == null)
                return null;
            return get_Copy_Double_Vector(n, vector);
        }

        /// <summary>
        /// Appends value after the first n entries; vector may be null when n is 0.
        /// </summary>
        public static double[] get_Double_Vector_with_Added_Double(int n, double value, double[] vector)
        {
            double[] result = new double[n + 1];
            for (int i = 0; i < n; i++)
                result[i] = vector[i];
            result[n] = value;
            return result;
        }

        /// <summary>
        /// Appends value after the first n entries; vector may be null when n is 0.
        /// </summary>
        public static string[] get_String_Vector_with_Added_String(int n, string value, string[] vector)
        {
            string[] result = new string[n + 1];
            for (int i = 0; i < n; i++)
                result[i] = vector[i];
            result[n] = value;
            return result;
        }

        /// <summary>
        /// Puts value at position index of vector (in place) and returns the vector.
        /// </summary>
        public static string[] get_String_Vector_with_Replaced_String(int n, int index, string value, string[] vector)
        {
            if (index >= 0 && index < n)
                vector[index] = value;
            return vector;
        }

        /// <summary>
        /// The first n strings without the one at row.
        /// </summary>
        public static string[] get_String_Index_Vector_Minus_Row(int n, int row, string[] vector)
        {
            string[] result = new string[n - 1];
            int k = 0;
            for (int i = 0; i < n; i++)
                if (i != row)
                    result[k++] = vector[i];
            return result;
        }

        public static string[] Remove_Strings_From_String_Vector(int n, int[] index, string[] vector)
        {
            bool[] drop = get_Drop_Flags(n, index);
            int k = 0;
            for (int i = 0; i < n; i++)
                if (!drop[i])
                    k++;
            string[] result = new string[k];
            k = 0;
            for (int i = 0; i < n; i++)
                if (!drop[i])
                    result[k++] = vector[i];
            return result;
        }

        public static double[] get_Subset_Vector_From_Vector(int n, int k, int[] index, double[] vector)
        {
            double[] result = new double[k];
            for (int i = 0; i < k; i++)
                result[i] = vector[index[i]];
            return result;
        }

        public static string[] get_Subset_Vector_From_Vector(int n, int k, int[] index, string[] vector)
        {
            string[] result = new string[k];
            for (int i = 0; i < k; i++)
                result[i] = vector[index[i]];
            return result;
        }

        /// <summary>
        /// The vectors laid end to end.
        /// </summary>
        public static double[] get_Merged_Vectors(params double[][] vectors)
        {
            int n = 0, k = 0;
            foreach (double[] v in vectors)
                n += v.Length;
            double[] result = new double[n];
            foreach (double[] v in vectors)
                for (int i = 0; i < v.Length; i++)
                    result[k++] = v[i];
            return result;
        }

        /// <summary>
        /// The strictly positive values, in their order.
        /// </summary>
        public static double[] get_Positive_Vector(int n, double[] data)
        {
            int i, k = 0;
            for (i = 0; i < n; i++)
                if (data[i] > 0.0)
                    k++;
            double[] result = new double[k];
            k = 0;
            for (i = 0; i < n; i++)
                if (data[i] > 0.0)
                    result[k++] = data[i];
            return result;
        }

        /// <summary>
        /// Ascending copy of the first n values.
        /// </summary>
        public static double[] get_Ordered_Vector(int n, double[] data)
        {
            double[] result = get_Copy_Double_Vector(n, data);
            Array.Sort(result);
            return result;
        }

        /// <summary>
        /// Sorts the first n entries in place, ascending.
        /// </summary>
        public static void get_Ordered_Vector(int n, int[] data)
        {
            Array.Sort(data, 0, n);
        }

        /// <summary>
        /// Detect flags (1 detect, 0 nondetect) turned into nondetect flags (1 nondetect).
        /// </summary>
        public static double[] get_Navy_Non_Detect_Vector(int n, double[] detects)
        {
            double[] result = new double[n];
            for (int i = 0; i < n; i++)
                result[i] = 1.0 - detects[i];
            return result;
        }

        #endregion

        #region Matrices

        public static double[,] get_Square_Null_Matrix(int p)
        {
            return new double[p, p];
        }

        public static double[] get_Row_Vector_From_Matrix(int n, int p, int row, double[,] matrix)
        {
            double[] result = new double[p];
            for (int j = 0; j < p; j++)
                result[j] = matrix[row, j];
            return result;
        }

        public static double[] get_Column_From_Matrix(int n, int p, int col, double[,] matrix)
        {
            double[] result = new double[n];
            for (int i = 0; i < n; i++)
                result[i] = matrix[i, col];
            return result;
        }

        public static double[] get_Vector_From_Matrix_Diagonal(int n, double[,] matrix)
        {
            double[] result = new double[n];
            for (int i = 0; i < n; i++)
                result[i] = matrix[i, i];
            return result;
        }

        public static double[] get_Diagonal_Vector_From_Square_Matrix(int n, double[,] matrix)
        {
            return get_Vector_From_Matrix_Diagonal(n, matrix);
        }

        public static double[] get_Maximum_Vector_by_Column(int n, int p, double[,] matrix)
        {
            double[] result = new double[p];
            for (int j = 0; j < p; j++)
                result[j] = GStat.calc_Maximum(n, get_Column_From_Matrix(n, p, j, matrix));
            return result;
        }

        public static double[] get_Minimum_Vector_by_Column(int n, int p, double[,] matrix)
        {
            double[] result = new double[p];
            for (int j = 0; j < p; j++)
                result[j] = GStat.calc_Minimum(n, get_Column_From_Matrix(n, p, j, matrix));
            return result;
        }

        /// <summary>
        /// The p by n transpose of an n by p matrix.
        /// </summary>
        public static double[,] get_Transpose_Matrix(int n, int p, double[,] matrix)
        {
            double[,] result = new double[p, n];
            for (int i = 0; i < n; i++)
                for (int j = 0; j < p; j++)
                    result[j, i] = matrix[i, j];
            return result;
        }

        public static double[,] get_Summed_Matrix(int n, int p, double[,] a, double[,] b)
        {
            double[,] result = new double[n, p];
            for (int i = 0; i < n; i++)
                for (int j = 0; j < p; j++)
                    result[i, j] = a[i, j] + b[i, j];
            return result;
        }

        public static double[,] get_Scaler_Times_Matrix_Matrix(int n, int p, double scaler, double[,] matrix)
        {
            double[,] result = new double[n, p];
            for (int i = 0; i < n; i++)
                for (int j = 0; j < p; j++)
                    result[i, j] = scaler * matrix[i, j];
            return result;
        }

        /// <summary>
        /// A (n by m) times B (m by p).
        /// </summary>
        public static double[,] get_Matrix_Times_Matrix_Product(int n, int m, int p, double[,] a, double[,] b)
        {
            double[,] result = new double[n, p];
            for (int i = 0; i < n; i++)
                for (int j = 0; j < p; j++)
                    for (int k = 0; k < m; k++)
                        result[i, j] += a[i, k] * b[k, j];
            return result;
        }

        /// <summary>
        /// A (n1 by m1) times B (n2 by m2); null when a matrix is null or m1 differs from n2.
        /// </summary>
        public static double[,] get_Matrix_Times_Matrix(int n1, int m1, double[,] a, int n2, int m2, double[,] b)
        {
            if (a == null || b == null || m1 != n2)
                return null;
            return get_Matrix_Times_Matrix_Product(n1, m1, m2, a, b);
        }

        public static double[,] get_Cross_Product_Square_Matrix(int p, double[,] a, double[,] b)
        {
            return get_Matrix_Times_Matrix_Product(p, p, p, a, b);
        }

        /// <summary>
        /// Slice k of a holder of g matrices, each n by p.
        /// </summary>
        public static double[,] get_Matrix_From_Holder(int g, int n, int p, int k, double[,,] holder)
        {
            double[,] result = new double[n, p];
            for (int i = 0; i < n; i++)
                for (int j = 0; j < p; j++)
                    result[i, j] = holder[k, i, j];
            return result;
        }

        /// <summary>
        /// n by 2 matrix with a in column 0 and b in column 1.
        /// </summary>
        public static double[,] get_Matrix_From_Two_Vectors(int n, double[] a, double[] b)
        {
            double[,] result = new double[n, 2];
            for (int i = 0; i < n; i++)
            {
                result[i, 0] = a[i];
                result[i, 1] = b[i];
            }
            return result;
        }

        /// <summary>
        /// Appends row after the first n rows; matrix may be null when n is 0.
        /// </summary>
        public static double[,] get_Matrix_with_Added_Row(int n, int p, double[] row, double[,] matrix)
        {
            double[,] result = new double[n + 1, p];
            for (int i = 0; i < n; i++)
                for (int j = 0; j < p; j++)
                    result[i, j] = matrix[i, j];
            for (int j = 0; j < p; j++)
                result[n, j] = row[j];
            return result;
        }

        /// <summary>
        /// Appends column after the first p columns; matrix may be null when p is 0.
        /// </summary>
        public static double[,] get_Matrix_with_Added_Column(int n, int p, double[] column, double[,] matrix)
        {
            double[,] result = new double[n, p + 1];
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < p; j++)
                    result[i, j] = matrix[i, j];
                result[i, p] = column[i];
            }
            return result;
        }

        public static double[,] get_Matrix_Minus_Row(int n, int p, int row, double[,] matrix)
        {
            double[,] result = new double[n - 1, p];
            int k = 0;
            for (int i = 0; i < n; i++)
            {
                if (i == row)
                    continue;
                for (int j = 0; j < p; j++)
                    result[k, j] = matrix[i, j];
                k++;
            }
            return result;
        }

        public static double[,] get_Matrix_Minus_One_Row_From_Matrix(int n, int p, int row, double[,] matrix)
        {
            return get_Matrix_Minus_Row(n, p, row, matrix);
        }

        public static double[,] get_Matrix_Minus_Column(int n, int p, int col, double[,] matrix)
        {
            double[,] result = new double[n, p - 1];
            for (int i = 0; i < n; i++)
            {
                int k = 0;
                for (int j = 0; j < p; j++)
                    if (j != col)
                        result[i, k++] = matrix[i, j];
            }
            return result;
        }

        /// <summary>
        /// Drops every row listed in index.
        /// </summary>
        public static double[,] Remove_Rows_From_Matrix(int n, int p, int[] index, double[,] matrix)
        {
            bool[] drop = get_Drop_Flags(n, index);
            int i, j, k = 0;
            for (i = 0; i < n; i++)
                if (!drop[i])
                    k++;
            double[,] result = new double[k, p];
            k = 0;
            for (i = 0; i < n; i++)
            {
                if (drop[i])
                    continue;
                for (j = 0; j < p; j++)
                    result[k, j] = matrix[i, j];
                k++;
            }
            return result;
        }

        private static bool[] get_Drop_Flags(int n, int[] index)
        {
            bool[] drop = new bool[n];
            foreach (int i in index)
                if (i >= 0 && i < n)
                    drop[i] = true;
            return drop;
        }

        /// <summary>
        /// The k rows named by the first k entries of index.
        /// </summary>
        public static double[,] get_Subset_Matrix_from_Matrix(int n, int p, int k, int[] index, double[,] matrix)
        {
            double[,] result = new double[k, p];
            for (int i = 0; i < k; i++)
                for (int j = 0; j < p; j++)
                    result[i, j] = matrix[index[i], j];
            return result;
        }

        /// <summary>
        /// Each column minus its mean.
        /// </summary>
        public static double[,] get_X_Xbar_Matrix(int n, int p, double[,] matrix)
        {
            double[] mean = get_Mean_Vector(n, p, matrix);
            double[,] result = new double[n, p];
            for (int i = 0; i < n; i++)
                for (int j = 0; j < p; j++)
                    result[i, j] = matrix[i, j] - mean[j];
            return result;
        }

        /// <summary>
        /// (x - Mu) / SD column by column.
        /// </summary>
        public static double[,] get_Robust_Standardized_Matrix(int n, int p, double[] MuVec, double[] SDvec, double[,] matrix)
        {
            double[,] result = new double[n, p];
            for (int i = 0; i < n; i++)
                for (int j = 0; j < p; j++)
                    result[i, j] = (matrix[i, j] - MuVec[j]) / SDvec[j];
            return result;
        }

        /// <summary>
        /// Standardized with the column means and sample standard deviations.
        /// </summary>
        public static double[,] get_Classicial_Standardized_Matrix(int n, int p, double[,] matrix)
        {
            double[] mean = get_Mean_Vector(n, p, matrix);
            double[] sd = new double[p];
            for (int j = 0; j < p; j++)
                sd[j] = GStat.calc_Standard_Deviation(n, mean[j], get_Column_From_Matrix(n, p, j, matrix));
            return get_Robust_Standardized_Matrix(n, p, mean, sd, matrix);
        }

        /// <summary>
        /// Standardized with the MCD location and the square roots of the MCD scatter diagonal.
        /// For one column MCD returns the standard deviation itself.
        /// </summary>
        public static double[,] get_MCD_Standardized_Matrix(int n, int p, double[,] matrix)
        {
            double[] mean;
            double[,] S;
            MCD.Derive_MCD_Values(n, p, matrix, out mean, out S);
            double[] sd = new double[p];
            for (int j = 0; j < p; j++)
                sd[j] = (p == 1) ? S[0, 0] : Math.Sqrt(S[j, j]);
            return get_Robust_Standardized_Matrix(n, p, mean, sd, matrix);
        }

        /// <summary>
        /// R = S[i, j] / sqrt(S[i, i] S[j, j]); null for a null S.
        /// </summary>
        public static double[,] get_Correlation_R_Matrix(int p, double[,] S)
        {
            if (S == null)
                return null;
            double[,] R = new double[p, p];
            for (int i = 0; i < p; i++)
                for (int j = 0; j < p; j++)
                    R[i, j] = S[i, j] / Math.Sqrt(S[i, i] * S[j, j]);
            return R;
        }

        /// <summary>
        /// True when the matrix is null or holds NaN or infinity.
        /// </summary>
        public static bool is_Bad_Matrix(int n, int p, double[,] matrix)
        {
            if (matrix == null)
                return true;
            for (int i = 0; i < n; i++)
                for (int j = 0; j < p; j++)
                    if (double.IsNaN(matrix[i, j]) || double.IsInfinity(matrix[i, j]))
                        return true;
            return false;
        }

        /// <summary>
        /// Inverse of a square p by p matrix. A null or singular matrix returns null with
        /// SingularFlag set.
        /// </summary>
        public static double[,] get_Inverse_Covariance_S_Matrix(int p, double[,] S, out bool SingularFlag)
        {
            SingularFlag = true;
            if (S == null)
                return null;
            DoubleLUFact LU = new DoubleLUFact(new DoubleMatrix(S));
            if (LU.IsSingular)
                return null;
            SingularFlag = false;
            return get_Matrix_Array(p, p, LU.Inverse());
        }

        public static double[,] get_Inversed_Square_Matrix(int p, double[,] matrix, out bool SingularFlag)
        {
            return get_Inverse_Covariance_S_Matrix(p, matrix, out SingularFlag);
        }

        /// <summary>
        /// Covariance of the h rows kept by MCD; null when it is singular.
        /// </summary>
        public static double[,] get_MCD_H_Covariance_S_Matrix(int h, int p, double[,] data, out bool SingularFlag)
        {
            double[,] S = get_Covariance_S_Matrix(h, p, data, out SingularFlag);
            if (SingularFlag)
                return null;
            return S;
        }

        /// <summary>
        /// Symmetric square root V diag(sqrt(lambda)) V' of S.
        /// </summary>
        public static double[,] get_SquareRootSquareMatrix(int p, double[,] S)
        {
            double[] values = Eigen.get_Symmetric_Eigen_Values_For_Calculations(p, S);
            double[,] V = Eigen.get_Symmetric_Eigen_Matrix(p, S);
            if (values == null || V == null)
                return null;
            double[,] result = new double[p, p];
            for (int i = 0; i < p; i++)
                for (int j = 0; j < p; j++)
                    for (int k = 0; k < p; k++)
                        result[i, j] += V[i, k] * Math.Sqrt(values[k]) * V[j, k];
            return result;
        }

        public static double[,] get_Matrix_Array(int n, int p, DoubleMatrix NMath_matrix)
        {
            double[,] result = new double[n, p];
            for (int i = 0; i < n; i++)
                for (int j = 0; j < p; j++)
                    result[i, j] = NMath_matrix[i, j];
            return result;
        }

        public static double[] get_Vector_Array(int n, DoubleVector NMath_vector)
        {
            double[] result = new double[n];
            for (int i = 0; i < n; i++)
                result[i] = NMath_vector[i];
            return result;
        }

        #endregion

        #region Mahalanobis distances

        /// <summary>
        /// Squared distance (x - m)' Sinv (x - m); NaN when an input is null.
        /// </summary>
        public static double get_Mahalanobis_Distance(int p, double[] mean, double[] x, double[,] invS)
        {
            if (mean == null || x == null || invS == null)
                return double.NaN;
            double[] d = get_Vector_Minus_Vector_Vector(p, x, mean);
            return calc_Vector_Times_Vector_Value(p, get_Vector_Times_Matrix_Vector(p, p, d, invS), d);
        }

        /// <summary>
        /// Squared distances of the n rows from mean under the covariance S. Returns null with
        /// SingularFlag set when S cannot be inverted.
        /// </summary>
        public static double[] get_Mahalanobis_Distances_Vector(int n, int p, double[] mean, double[,] data, double[,] S, out bool SingularFlag)
        {
            double[,] invS = get_Inverse_Covariance_S_Matrix(p, S, out SingularFlag);
            if (SingularFlag || mean == null)
                return null;
            double[] result = new double[n];
            for (int i = 0; i < n; i++)
                result[i] = get_Mahalanobis_Distance(p, mean, get_Row_Vector_From_Matrix(n, p, i, data), invS);
            return result;
        }

        /// <summary>
        /// Classical squared distances, from the mean and sample covariance of the data itself.
        /// </summary>
        public static double[] get_Mahalanobis_Distances_Vector(int n, int p, double[,] data, out bool SingularFlag)
        {
            double[,] S = get_Covariance_S_Matrix(n, p, data, out SingularFlag);
            if (SingularFlag)
                return null;
            return get_Mahalanobis_Distances_Vector(n, p, get_Mean_Vector(n, p, data), data, S, out SingularFlag);
        }

        #endregion

        #region Regression intervals

        /// <summary>
        /// For the rows of X: sqrt(mse h) and sqrt(mse (1 + h)), h = x'(X'X)^-1 x, the standard
        /// errors of the fitted mean and of a new observation. Null outputs when X'X is singular.
        /// </summary>
        public static void Derive_Regression_Vectors_For_Sqrt_of_s(int n, int pp, double mse, double[,] X_Matrix,
            out double[] YHatMinusEst, out double[] BoundedPlusYHat)
        {
            Derive_Regression_Vectors_For_Sqrt_of_s(n, n, pp, mse, X_Matrix, X_Matrix, out YHatMinusEst, out BoundedPlusYHat);
        }

        /// <summary>
        /// The same for the g rows of New_Matrix, with (X'X)^-1 from the n rows of X_Matrix.
        /// </summary>
        public static void Derive_Regression_Vectors_For_Sqrt_of_s(int n, int g, int pp, double mse, double[,] X_Matrix,
            double[,] New_Matrix, out double[] YHatMinusEst, out double[] BoundedPlusYHat)
        {
            double[,] inv = REG.get_Inverse_X_X_Transpose_Matrix(n, pp, X_Matrix);
            get_Sqrt_of_s_Vectors(g, pp, mse, inv, New_Matrix, out YHatMinusEst, out BoundedPlusYHat);
        }

        /// <summary>
        /// Weighted version: h = x'(X'WX)^-1 x.
        /// </summary>
        public static void Derive_Robust_Regression_Vectors_For_Sqrt_of_s(int n, int pp, double mse, double[] Wvec,
            double[,] X_Matrix, out double[] YHatMinusEst, out double[] BoundedPlusYHat)
        {
            Derive_Robust_Regression_Vectors_For_Sqrt_of_s(n, n, pp, mse, Wvec, X_Matrix, X_Matrix,
                out YHatMinusEst, out BoundedPlusYHat);
        }

        public static void Derive_Robust_Regression_Vectors_For_Sqrt_of_s(int n, int g, int pp, double mse, double[] Wvec,
            double[,] X_Matrix, double[,] New_Matrix, out double[] YHatMinusEst, out double[] BoundedPlusYHat)
        {
            double[,] sqrt_wts = REG.get_Square_Root_Diagonal_Matrix_From_Weights_Vector(n, Wvec);
            double[,] XW = REG.get_Weights_X_Matrix(n, pp, sqrt_wts, X_Matrix);
            double[,] inv = REG.get_Inverse_X_X_Transpose_Matrix(n, pp, XW);
            get_Sqrt_of_s_Vectors(g, pp, mse, inv, New_Matrix, out YHatMinusEst, out BoundedPlusYHat);
        }

        private static void get_Sqrt_of_s_Vectors(int g, int pp, double mse, double[,] inv, double[,] X,
            out double[] YHatMinusEst, out double[] BoundedPlusYHat)
        {
            YHatMinusEst = BoundedPlusYHat = null;
            if (inv == null)
                return;
            YHatMinusEst = new double[g];
            BoundedPlusYHat = new double[g];
            for (int i = 0; i < g; i++)
            {
                double[] x = get_Row_Vector_From_Matrix(g, pp, i, X);
                double h = calc_Vector_Times_Vector_Value(pp, get_Vector_Times_Matrix_Vector(pp, pp, x, inv), x);
                YHatMinusEst[i] = Math.Sqrt(mse * h);
                BoundedPlusYHat[i] = Math.Sqrt(mse * (1.0 + h));
            }
        }

        #endregion
    }
}
