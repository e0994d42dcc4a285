using System;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Factorization;

namespace ScoutLib
{
    /// <summary>
    /// Eigen decomposition of a general (non-symmetric) square matrix such as W^-1 B in
    /// discriminant analysis, done by MathNet.Numerics.
    /// </summary>
    public class Non_Symmetric_Eigen
    {
        /// <summary>
        /// D holds the real parts of the eigenvalues and column k of ED the real part of the
        /// eigenvector of D[k], scaled to unit length (the LAPACK convention). DF_EigenValues holds
        /// the same eigenvalues in descending order and column k of V the eigenvector of
        /// DF_EigenValues[k]. A null, bad or undecomposable matrix gives null outputs with
        /// SingularFlag set.
        /// </summary>
        public static void Decomp(int p, double[,] Square_Matrix, out bool SingularFlag, out double[] D,
            out double[] DF_EigenValues, out double[,] ED, out double[,] V)
        {
            int i, j, k;
            D = DF_EigenValues = null;
            ED = V = null;
            SingularFlag = true;
            if (MatVec.is_Bad_Matrix(p, p, Square_Matrix))
                return;

            Evd<double> evd;
            try
            {
                evd = Matrix<double>.Build.DenseOfArray(Square_Matrix).Evd(Symmetricity.Asymmetric);
            }
            catch
            {
                return;
            }

            D = new double[p];
            ED = new double[p, p];
            for (k = 0; k < p; k++)
            {
                D[k] = evd.EigenValues[k].Real;
                // A complex pair k, k + 1 is packed as real part in column k and imaginary part
                // in column k + 1, so the second member of a pair takes its real part from k - 1.
                int col = (evd.EigenValues[k].Imaginary < 0.0) ? k - 1 : k;
                double norm = 0.0;
                for (i = 0; i < p; i++)
                    norm += evd.EigenVectors[i, col] * evd.EigenVectors[i, col];
                norm = Math.Sqrt(norm);
                for (i = 0; i < p; i++)
                    ED[i, k] = evd.EigenVectors[i, col] / norm;
            }

            int[] order = Sort.get_Sorted_Index(p, D);
            DF_EigenValues = new double[p];
            V = new double[p, p];
            for (j = 0; j < p; j++)
            {
                DF_EigenValues[j] = D[order[p - 1 - j]];
                for (i = 0; i < p; i++)
                    V[i, j] = ED[i, order[p - 1 - j]];
            }
            SingularFlag = false;
        }
    }
}
