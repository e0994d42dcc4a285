using System;

namespace ScoutLib
{
    /// <summary>
    /// Gnanadesikan-Kettenring (KG) robust scatter and its orthogonalised form (OKG, Maronna and
    /// Zamar 2002). The robust scale of a variable is its MAD/0.6745; where that is below 0.0001
    /// it is replaced by IQR/1.35 (the MOut fix) and IQR_Fix is set.
    /// </summary>
    public class OKG
    {
        /// <summary>
        /// OKG location and scatter. The columns are scaled, the KG correlation-type matrix U of
        /// the scaled data is decomposed, and the data projected on its eigenvectors E; the scatter
        /// is A G A' and the location A m, with A = D E, G the squared robust scales and m the
        /// medians of the projections. A zero scale or a singular result gives null outputs with
        /// OKG_SingularFlag set.
        /// </summary>
        public static void OKG_Robust(int n, int p, double[,] dataMatrix, out double[] Location,
            out double[,] S, out bool IQR_Fix, out bool OKG_SingularFlag)
        {
            int i, j, k;
            Location = null;
            S = null;
            IQR_Fix = false;
            OKG_SingularFlag = true;

            double[] D = get_Scale_Vector(n, p, dataMatrix, ref IQR_Fix);
            for (j = 0; j < p; j++)
                if (!(D[j] > 0.0))
                    return;
            double[,] Y = new double[n, p];
            for (i = 0; i < n; i++)
                for (j = 0; j < p; j++)
                    Y[i, j] = dataMatrix[i, j] / D[j];

            double[,] U = get_KG_Matrix(n, p, Y, ref IQR_Fix);
            for (j = 0; j < p; j++)
                U[j, j] = 1.0;
            double[,] E = Eigen.get_Symmetric_Eigen_Matrix(p, U);
            if (E == null)
                return;
            double[,] Z = MatVec.get_Matrix_Times_Matrix_Product(n, p, p, Y, E);
            double[] G = get_Scale_Vector(n, p, Z, ref IQR_Fix);
            double[] m = MatVec.get_Median_Vector(n, p, Z);

            double[,] A = new double[p, p];
            for (j = 0; j < p; j++)
                for (k = 0; k < p; k++)
                    A[j, k] = D[j] * E[j, k];
            Location = MatVec.get_Vector_Times_Matrix_Vector(p, p, m, A);
            S = new double[p, p];
            for (i = 0; i < p; i++)
                for (j = 0; j < p; j++)
                    for (k = 0; k < p; k++)
                        S[i, j] += A[i, k] * G[k] * G[k] * A[j, k];

            bool singular;
            MatVec.get_Inverse_Covariance_S_Matrix(p, S, out singular);
            if (singular)
            {
                Location = null;
                S = null;
                return;
            }
            OKG_SingularFlag = false;
        }

        /// <summary>
        /// KG scatter: squared robust scales on the diagonal and (s(x_j + x_k)^2 - s(x_j -
        /// x_k)^2) / 4 off it. Null when the matrix is singular.
        /// </summary>
        public static double[,] get_KG_S_Matrix(int n, int p, double[,] dataMatrix, out bool IQR_Fix)
        {
            IQR_Fix = false;
            double[,] S = get_KG_Matrix(n, p, dataMatrix, ref IQR_Fix);
            bool singular;
            MatVec.get_Inverse_Covariance_S_Matrix(p, S, out singular);
            if (singular)
                return null;
            return S;
        }

        private static double[,] get_KG_Matrix(int n, int p, double[,] X, ref bool IQR_Fix)
        {
            int i, j, k;
            double[,] S = new double[p, p];
            double[] scale = get_Scale_Vector(n, p, X, ref IQR_Fix);
            for (j = 0; j < p; j++)
                S[j, j] = scale[j] * scale[j];
            double[,] pair = new double[n, 2];
            for (j = 0; j < p; j++)
            {
                for (k = j + 1; k < p; k++)
                {
                    for (i = 0; i < n; i++)
                    {
                        pair[i, 0] = X[i, j] + X[i, k];
                        pair[i, 1] = X[i, j] - X[i, k];
                    }
                    double[] s = get_Scale_Vector(n, 2, pair, ref IQR_Fix);
                    S[j, k] = S[k, j] = (s[0] * s[0] - s[1] * s[1]) / 4.0;
                }
            }
            return S;
        }

        private static double[] get_Scale_Vector(int n, int p, double[,] X, ref bool IQR_Fix)
        {
            double[] mad = MatVec.get_MAD06745_Vector(n, p, X);
            if (MOut.do_MAD06745_Fix(p, mad))
            {
                IQR_Fix = true;
                mad = MOut.get_Adjusted_MAD06745_Vector(n, p, mad, X);
            }
            return mad;
        }
    }
}
