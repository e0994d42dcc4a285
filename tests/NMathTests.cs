/*
 * Tests that check ScoutLib's Eigen, MVNM and REG routines on matrices whose answers are worked
 * out by hand. Arrays are compared with the Close comparer at 1e-12, and single values with
 * xUnit's decimal-places precision.
 */
using System;
using ScoutLib;
using Xunit;

namespace CyriRel.Tests
{
    // ScoutLib's matrix work through the NMath stand-in (stubs/NMath), on matrices worked by hand.
    public class NMathTests
    {
        [Fact]
        public void Symmetric_eigenvalues_pair_with_their_eigenvector_columns_and_display_descending()
        {
            // The eigenvalues of [[2, 1], [1, 2]] are 1 and 3. The calculation order is ascending,
            // while the display order is descending.
            double[,] a = { { 2, 1 }, { 1, 2 } };
            double[] values = Eigen.get_Symmetric_Eigen_Values_For_Calculations(2, a);
            double[,] vectors = Eigen.get_Symmetric_Eigen_Matrix(2, a);

            Assert.Equal(new[] { 1.0, 3.0 }, values, new Close(1e-12));
            // For each column j, A times column j must equal the value j times column j, row by
            // row.
            for (int j = 0; j < 2; j++)
                for (int i = 0; i < 2; i++)
                    Assert.Equal(values[j] * vectors[i, j], a[i, 0] * vectors[0, j] + a[i, 1] * vectors[1, j], 12);
            Assert.Equal(new[] { 3.0, 1.0 }, Eigen.get_Symmetric_Eigen_Values_For_Display(2, a), new Close(1e-12));
        }

        [Fact]
        public void Non_symmetric_eigenvectors_are_unit_columns_in_eigenvalue_order_with_complex_pairs_unpacked()
        {
            // Real eigenvalues 2 and 3.
            double[,] a = { { 2, 0 }, { 1, 3 } };
            // Because the matrix is lower triangular, its eigenvalues are its diagonal entries 2
            // and 3.
            bool singular;
            double[] values = Eigen.get_Non_Symmetric_Eigen_Values(2, a, out singular);
            double[,] vectors = Eigen.get_Non_Symmetric_Eigen_Matrix(2, a);
            Assert.False(singular);
            for (int j = 0; j < 2; j++)
            {
                // Each column must have unit length and satisfy A v = λ v, where rows (2, 0) and
                // (1, 3) give the right-hand sides.
                Assert.Equal(1.0, vectors[0, j] * vectors[0, j] + vectors[1, j] * vectors[1, j], 12);
                Assert.Equal(values[j] * vectors[0, j], 2 * vectors[0, j], 12);
                Assert.Equal(values[j] * vectors[1, j], vectors[0, j] + 3 * vectors[1, j], 12);
            }

            // 1 +- 2i: the vectors are (1, +-i/2)/sqrt(1.25), so both real parts are (0.894, 0).
            double[,] rotation = { { 1, 4 }, { -1, 1 } };
            // Only the real parts come back, and they are both 1.
            Assert.Equal(new[] { 1.0, 1.0 }, Eigen.get_Non_Symmetric_Eigen_Values(2, rotation, out singular), new Close(1e-12));
            double[,] real = Eigen.get_Non_Symmetric_Eigen_Matrix(2, rotation);
            // The matrix is flattened row by row: the first row holds both real parts 2/sqrt(5) =
            // 1/sqrt(1.25), and the second row is 0.
            Assert.Equal(new[] { 2 / Math.Sqrt(5), 2 / Math.Sqrt(5), 0, 0 },
                new[] { real[0, 0], real[0, 1], real[1, 0], real[1, 1] }, new Close(1e-12));
        }

        [Fact]
        public void A_singular_matrix_takes_the_branch_each_caller_checks()
        {
            // Column 2 is twice column 1, so S = [[1, 2], [2, 4]] and X'X are singular.
            double[,] data = { { 1, 2 }, { 2, 4 }, { 3, 6 } };
            bool singular;
            double[,] s = MVNM.get_Covariance_S_Matrix(3, 2, data, out singular);
            Assert.True(singular);
            // The column means are 2 and 4 and the deviations are (-1, 0, 1) and (-2, 0, 2).
            // Dividing by n - 1 = 2 gives 1, 2, 2 and 4.
            Assert.Equal(new[] { 1.0, 2.0, 2.0, 4.0 }, new[] { s[0, 0], s[0, 1], s[1, 0], s[1, 1] }, new Close(1e-12));

            // On singular input, both the eigenvalue routine and the hat matrix routine return
            // null and set the flag.
            Assert.Null(Eigen.get_Non_Symmetric_Eigen_Values(2, s, out singular));
            Assert.True(singular);
            Assert.Null(REG.get_Hat_Matrix(3, 2, data, out singular));
            Assert.True(singular);
        }

        [Fact]
        public void Determinant_and_chi_square_cdf()
        {
            // The determinant is 2 * 3 - 1 * 1 = 5.
            Assert.Equal(5.0, MVNM.calc_Determinant(new double[,] { { 2, 1 }, { 1, 3 } }), 12);
            // With 2 degrees of freedom the CDF is 1 - exp(-x/2).
            Assert.Equal(0.5, MVNM.calc_Chi_Square_CDF(2, 2 * Math.Log(2)), 12);
        }

        [Fact]
        public void Regression_coefficients_of_an_exact_line()
        {
            // The first column of ones carries the intercept. Since y = 1 + 2x holds exactly on x
            // = 0, 1, 2, beta is (1, 2).
            double[,] x = { { 1, 0 }, { 1, 1 }, { 1, 2 } };
            double[] y = { 1, 3, 5 };
            double[,] inverse = REG.get_Inverse_X_X_Transpose_Matrix(3, 2, x);
            Assert.Equal(new[] { 1.0, 2.0 }, REG.get_Beta_Vector(3, 2, y, x, inverse), new Close(1e-12));
        }

        /// <summary>
        /// Two values are equal when they differ by at most tol. GetHashCode always returns 0, so
        /// the hash never separates two values that Equals treats as equal.
        /// </summary>
        private class Close : System.Collections.Generic.IEqualityComparer<double>
        {
            private readonly double tol;
            public Close(double tol) { this.tol = tol; }
            public bool Equals(double a, double b) { return Math.Abs(a - b) <= tol; }
            public int GetHashCode(double d) { return 0; }
        }
    }
}
