// A stand-in for the commercial numeric library CenterSpace NMath (Core, Matrix and Stats), which no
// package registry serves. It holds only the types and members that ScoutLib calls, and hands the
// work on to MathNet.Numerics. Symmetric eigenvalues come in ascending order, each paired with the
// eigenvector column of the same index; non-symmetric right eigenvectors are complex columns of unit
// length whose largest component is real, in the order of their eigenvalues.
using System;
using System.Numerics;
using MathNet.Numerics.LinearAlgebra;

namespace CenterSpace.NMath.Core
{
    public class DoubleMatrix
    {
        internal readonly Matrix<double> M;

        internal DoubleMatrix(Matrix<double> m) { M = m; }

        public DoubleMatrix(double[,] data) { M = Matrix<double>.Build.DenseOfArray(data); }

        public DoubleMatrix(int rows, int cols, double value) { M = Matrix<double>.Build.Dense(rows, cols, value); }

        public double this[int row, int col]
        {
            get { return M[row, col]; }
            set { M[row, col] = value; }
        }

        public DoubleMatrix Transpose() { return new DoubleMatrix(M.Transpose()); }

        public static DoubleMatrix operator *(DoubleMatrix a, double s) { return new DoubleMatrix(a.M * s); }

        public static DoubleMatrix operator *(double s, DoubleMatrix a) { return new DoubleMatrix(s * a.M); }
    }

    public class DoubleVector
    {
        internal readonly Vector<double> V;

        internal DoubleVector(Vector<double> v) { V = v; }

        public DoubleVector(double[] data) { V = Vector<double>.Build.DenseOfArray(data); }

        public DoubleVector(int n) { V = Vector<double>.Build.Dense(n); }

        public double this[int i]
        {
            get { return V[i]; }
            set { V[i] = value; }
        }

        public static DoubleVector operator +(DoubleVector a, DoubleVector b) { return new DoubleVector(a.V + b.V); }
    }

    public struct DoubleComplex
    {
        public double Real;
        public double Imag;

        public DoubleComplex(double real, double imag) { Real = real; Imag = imag; }
    }

    public class DoubleComplexVector
    {
        internal readonly Complex[] C;

        internal DoubleComplexVector(Complex[] c) { C = c; }

        public DoubleComplex this[int i] { get { return new DoubleComplex(C[i].Real, C[i].Imaginary); } }
    }

    public class DoubleComplexMatrix
    {
        internal readonly Complex[,] C;

        internal DoubleComplexMatrix(Complex[,] c) { C = c; }

        public DoubleComplex this[int row, int col] { get { return new DoubleComplex(C[row, col].Real, C[row, col].Imaginary); } }
    }

    public static class NMathFunctions
    {
        public static DoubleMatrix Product(DoubleMatrix a, DoubleMatrix b) { return new DoubleMatrix(a.M * b.M); }

        public static DoubleVector Product(DoubleMatrix a, DoubleVector v) { return new DoubleVector(a.M * v.V); }

        public static double Dot(DoubleVector a, DoubleVector b) { return a.V.DotProduct(b.V); }

        public static double Determinant(DoubleMatrix a) { return a.M.Determinant(); }

        public static double Real(DoubleComplex c) { return c.Real; }
    }
}

namespace CenterSpace.NMath.Matrix
{
    using CenterSpace.NMath.Core;

    public class DoubleLUFact
    {
        private readonly MathNet.Numerics.LinearAlgebra.Factorization.LU<double> lu;

        public DoubleLUFact(DoubleMatrix a) { lu = a.M.LU(); }

        // Singular when the factor U has an exact zero on its diagonal.
        public bool IsSingular
        {
            get
            {
                Vector<double> d = lu.U.Diagonal();
                for (int i = 0; i < d.Count; i++) { if (d[i] == 0.0) { return true; } }
                return false;
            }
        }

        public DoubleMatrix Inverse() { return new DoubleMatrix(lu.Inverse()); }
    }

    public class DoubleSymEigDecomp
    {
        private readonly MathNet.Numerics.LinearAlgebra.Factorization.Evd<double> evd;

        public DoubleSymEigDecomp(DoubleMatrix a) { evd = a.M.Evd(Symmetricity.Symmetric); }

        public DoubleVector EigenValues { get { return new DoubleVector(evd.EigenValues.Map(c => c.Real)); } }

        public DoubleMatrix EigenVectors { get { return new DoubleMatrix(evd.EigenVectors.Clone()); } }
    }

    public class DoubleEigDecomp
    {
        private readonly Complex[] values;
        private readonly Complex[,] vectors;

        public DoubleEigDecomp(DoubleMatrix a)
        {
            var evd = a.M.Evd(Symmetricity.Asymmetric);
            int n = a.M.RowCount;
            values = evd.EigenValues.ToArray();
            vectors = new Complex[n, n];
            Matrix<double> V = evd.EigenVectors;

            // A complex pair k, k+1 is packed as its real part in column k and its imaginary part in
            // column k+1; column k + i * column k+1 belongs to values[k], its conjugate to values[k+1].
            for (int k = 0; k < n; k++)
            {
                bool pair = values[k].Imaginary != 0.0 && k + 1 < n;
                for (int i = 0; i < n; i++)
                {
                    vectors[i, k] = pair ? new Complex(V[i, k], V[i, k + 1]) : new Complex(V[i, k], 0.0);
                    if (pair) { vectors[i, k + 1] = Complex.Conjugate(vectors[i, k]); }
                }
                Normalize(n, k);
                if (pair) { Normalize(n, k + 1); k++; }
            }
        }

        // Unit Euclidean length, with the largest component turned real.
        private void Normalize(int n, int k)
        {
            double norm = 0.0;
            int big = 0;
            for (int i = 0; i < n; i++)
            {
                norm += vectors[i, k].Magnitude * vectors[i, k].Magnitude;
                if (vectors[i, k].Magnitude > vectors[big, k].Magnitude) { big = i; }
            }
            if (norm == 0.0) { return; }
            Complex scale = Complex.Conjugate(vectors[big, k]) / (vectors[big, k].Magnitude * Math.Sqrt(norm));
            for (int i = 0; i < n; i++) { vectors[i, k] *= scale; }
        }

        public DoubleComplexVector EigenValues { get { return new DoubleComplexVector(values); } }

        public DoubleComplexMatrix RightEigenVectors { get { return new DoubleComplexMatrix(vectors); } }
    }
}

namespace CenterSpace.NMath.Stats
{
    public class ChiSquareDistribution
    {
        private readonly double df;

        public ChiSquareDistribution(double degreesOfFreedom) { df = degreesOfFreedom; }

        public double CDF(double x) { return MathNet.Numerics.Distributions.ChiSquared.CDF(df, x); }
    }
}
