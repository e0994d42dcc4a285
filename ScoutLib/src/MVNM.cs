/*
 * Wraps CenterSpace NMath for the matrix work of multivariate statistics: determinants, chi-square
 * probabilities, sample and KM-based covariance matrices, weighted skewness and eigenvalue checks.
 * Plain double arrays go in and become DoubleMatrix objects for products, LU factorizations and
 * symmetric eigen decompositions. Results are copied back out by get_Matrix_Array. Problems are
 * reported through out flags: SingularFlag for a singular LU factor and NegativeFlag for any
 * negative eigenvalue, the latter also returned on its own by OKM_Test.
 */
namespace ScoutLib
{
  using System;
  using CenterSpace.NMath.Core;
  using CenterSpace.NMath.Matrix;
  using CenterSpace.NMath.Stats;

  public class MVNM
  {
    /// <summary>
    /// A null matrix gives NaN; otherwise NMath computes the determinant of a DoubleMatrix built
    /// from it.
    /// </summary>
    public static double calc_Determinant(double[,] matrix)
    {
      if (matrix == null)
      {
        return double.NaN;
      }

      DoubleMatrix a = new DoubleMatrix(matrix);

      return NMathFunctions.Determinant(a);
    }

    /// <summary>
    /// A new distribution with DF degrees of freedom is built on each call.
    /// </summary>
    public static double calc_Chi_Square_CDF(double DF, double Value)
    {
      ChiSquareDistribution cs = new ChiSquareDistribution(DF);

      return cs.CDF(Value);
    }

    /// <summary>
    /// Returns the p-by-p sample covariance (X - mean)'(X - mean)/(n - 1), so n must be at least 2
    /// for a finite scale. A singular result, such as one from two identical columns, sets
    /// SingularFlag but the matrix is still returned.
    /// </summary>
    public static double[,] get_Covariance_S_Matrix(int n, int p, double[,] dataMatrix, out bool SingularFlag)
    {
      SingularFlag = false;

      if ((n < 1) || (p < 1))
      {
        return null;
      }

      double[] mean_vector = MatVec.get_Mean_Vector(n, p, dataMatrix);

      if (mean_vector == null)
      {
        return null;
      }

      double[,] mean_Subtracted_Matrix = new double[n, p];
      int i, j;

      for (i = 0; i < n; i++)
      {
        for (j = 0; j < p; j++)
        {
          mean_Subtracted_Matrix[i, j] = dataMatrix[i, j] - mean_vector[j];
        }
      }

      DoubleMatrix Matrix_mean_Subtracted = new DoubleMatrix(mean_Subtracted_Matrix);
      DoubleMatrix S_matrix = (1.0 / ((double)(n - 1))) * NMathFunctions.Product(Matrix_mean_Subtracted.Transpose(), Matrix_mean_Subtracted);
      DoubleLUFact LU_S_Matrix = new DoubleLUFact(S_matrix);

      if (LU_S_Matrix.IsSingular)
      {
        SingularFlag = true;
      }

      return get_Matrix_Array(p, p, S_matrix);
    }

    /// <summary>
    /// Xnp is n-by-p and Mnn is n-by-n; the product M*X is formed first, then X' times it, giving a
    /// p-by-p result.
    /// </summary>
    public static double[,] get_X_Transpose_Times_M_Times_X_Matrix(int p, double[,] Xnp, double[,] Mnn)
    {
      DoubleMatrix X = new DoubleMatrix(Xnp);
      DoubleMatrix M = new DoubleMatrix(Mnn);

      DoubleMatrix M_Times_X = NMathFunctions.Product(M, X);
      DoubleMatrix Xp = X.Transpose();

      DoubleMatrix Output = NMathFunctions.Product(Xp, M_Times_X);

      return get_Matrix_Array(p, p, Output);
    }

    /// <summary>
    /// Entry (i, j) of PM is w_i*d_i * w_j*d_j / stdv^2, with d the deviation from wtd_Mean; the
    /// cubes of all n^2 entries are summed and divided by the squared weight total. Two points with
    /// unit weights, deviations +1 and -1 and stdv 1 give entries 1, -1, -1, 1 and skewness 0.
    /// </summary>
    public static double calc_Weighted_Multivariate_Skewness(int n, double wtd_Mean, double wtd_stdv, double[] wts, double[] dataVector)
    {
      int i, j;
      double wtot = 0.0;
      double sum = 0.0;

      double[,] newMatrix = new double[n, 1];
      double[,] XT = new double[1, n];

      for (i = 0; i < n; i++)
      {
        newMatrix[i, 0] = (dataVector[i] - wtd_Mean) * wts[i];
        XT[0, i] = newMatrix[i, 0] / (wtd_stdv * wtd_stdv);
        wtot += wts[i];
      }

      DoubleMatrix NM = new DoubleMatrix(newMatrix);
      DoubleMatrix XTM = new DoubleMatrix(XT);
      DoubleMatrix PM = NMathFunctions.Product(NM, XTM);

      for (i = 0; i < n; i++)
      {
        for (j = 0; j < n; j++)
        {
          sum += Math.Pow(PM[i, j], 3);
        }
      }

      return (sum / (wtot * wtot));
    }

    /// <summary>
    /// For every ordered pair (i, j) this forms weighted deviation vectors, takes (S^-1 v_i) . v_j
    /// with S the weighted covariance, and sums the cubes; wtot is added once per i. A singular S
    /// sets SingularFlag and returns NaN. The work grows as n^2 matrix-vector products.
    /// </summary>
    public static double calc_Weighted_Multivariate_Skewness(int n, int p, double[] wts, double[,] dataMatrix, out bool SingularFlag)
    {
      int i, j, k;
      double temp, wtot = 0.0, sum = 0.0;
      double[] wtd_mean_vector = MatVec.get_Weighted_Mean_Vector(n, p, wts, dataMatrix);
      double[,] weighted_S_Matrix = MatVec.get_Weighted_Covariance_Matrix(n, p, wts, dataMatrix);
      DoubleMatrix Weighted_S_Matrix = new DoubleMatrix(weighted_S_Matrix);
      double[] wtd_Obs_i = new double[p];
      double[] wtd_Obs_j = new double[p];
      DoubleVector v;
      DoubleVector v_add;
      DoubleVector vCol;
      DoubleLUFact LU_weighted_S_matrix = new DoubleLUFact(Weighted_S_Matrix);

      SingularFlag = false;

      if (LU_weighted_S_matrix.IsSingular)
      {
        SingularFlag = true;
        return double.NaN;
      }

      DoubleMatrix Inverse_Weighted_S_Matrix = LU_weighted_S_matrix.Inverse();

      for (i = 0; i < n; i++)
      {
        for (j = 0; j < n; j++)
        {
          for (k = 0; k < p; k++)
          {
            wtd_Obs_i[k] = (dataMatrix[i, k] - wtd_mean_vector[k]) * wts[i];
            wtd_Obs_j[k] = (dataMatrix[j, k] - wtd_mean_vector[k]) * wts[j];
          }

          v = new DoubleVector(wtd_Obs_i);
          vCol = new DoubleVector(wtd_Obs_j);
          v_add = NMathFunctions.Product(Inverse_Weighted_S_Matrix, v);

          temp = NMathFunctions.Dot(v_add, vCol);

          sum += Math.Pow(temp, 3);
        }

        wtot += wts[i];
      }

      return (sum / (wtot * wtot));
    }

    /// <summary>
    /// Diagonal entries are the supplied KM_V; each upper entry is KM.calc_Kaplan_Meier_Mean over
    /// vectors built from columns i and j of the data and detects, minus KM_MV[i]*KM_MV[j].
    /// </summary>
    public static double[,] get_KM_Covariance_S_Matrix(int n, int p, double[] KM_MV, double[] KM_V, double[,] dataMatrix, double[,] detectMatrix)
    {
      int i, j;

      double[,] results = new double[p, p];

      for (i = 0; i < p; i++)
      {
        for (j = 0; j < p; j++)
        {
          if (i == j)
          {
            results[i, j] = KM_V[i];
          }
          else if (j < i)
          {
            // Row j < i was filled earlier in the loop, so the mirrored entry is already set.
            results[i, j] = results[j, i];
          }
          else
          {
            double[] column_i = MatVec.get_Column_From_Matrix(n, p, i, dataMatrix);
            double[] column_j = MatVec.get_Column_From_Matrix(n, p, j, dataMatrix);
            double[] detect_i = MatVec.get_Column_From_Matrix(n, p, i, detectMatrix);
            double[] detect_j = MatVec.get_Column_From_Matrix(n, p, j, detectMatrix);
            double[] XX_product = MatVec.get_Vector_Times_Vector_Dot_Product_Vector(n, column_i, column_j);
            double[] minminDetects = MatVec.get_Vector_Times_Vector_Dot_Product_Vector(n, detect_i, detect_j);
            double kmm = KM.calc_Kaplan_Meier_Mean(n, XX_product, minminDetects);
            results[i, j] = kmm - KM_MV[i] * KM_MV[j];
          }
        }
      }

      return results;
    }

    /// <summary>
    /// Eigenvalues come back in NMath's order, and NegativeFlag marks any below zero. A null matrix
    /// returns null with the flag false.
    /// </summary>
    public static double[] get_KM_Symmetric_Eigen_Values(int p, double[,] covariance_KM_S_Matrix, out bool NegativeFlag)
    {
      if (covariance_KM_S_Matrix == null)
      {
        NegativeFlag = false;
        return null;
      }

      DoubleMatrix M = new DoubleMatrix(covariance_KM_S_Matrix);

      DoubleSymEigDecomp symEigDecomp = new DoubleSymEigDecomp(M);
      DoubleVector eigenvalues = symEigDecomp.EigenValues;

      double[] temp_array = MatVec.get_Vector_Array(p, eigenvalues);

      NegativeFlag = false;

      for (int i = 0; i < temp_array.Length; i++)
      {
        if (temp_array[i] < 0)
        {
          NegativeFlag = true;
        }
      }

      return temp_array;
    }

    /// <summary>
    /// Runs the same eigenvalue check without the null guard and returns only whether any
    /// eigenvalue is negative.
    /// </summary>
    public static bool OKM_Test(int p, double[,] covariance_KM_S_Matrix)
    {
      DoubleMatrix M = new DoubleMatrix(covariance_KM_S_Matrix);

      DoubleSymEigDecomp symEigDecomp = new DoubleSymEigDecomp(M);
      DoubleVector eigenvalues = symEigDecomp.EigenValues;

      double[] temp_array = MatVec.get_Vector_Array(p, eigenvalues);

      bool NegativeFlag = false;

      for (int i = 0; i < temp_array.Length; i++)
      {
        if (temp_array[i] < 0)
        {
          NegativeFlag = true;
        }
      }

      return NegativeFlag;
    }

    /// <summary>
    /// Works like get_KM_Symmetric_Eigen_Values, but returns the values in descending order.
    /// </summary>
    public static double[] get_KM_Symmetric_Eigen_Values_For_Display(int p, double[,] covariance_KM_S_Matrix, out bool NegativeFlag)
    {
      if (covariance_KM_S_Matrix == null)
      {
        NegativeFlag = false;
        return null;
      }

      DoubleMatrix M = new DoubleMatrix(covariance_KM_S_Matrix);

      DoubleSymEigDecomp symEigDecomp = new DoubleSymEigDecomp(M);
      DoubleVector eigenvalues = symEigDecomp.EigenValues;

      double[] temp_array = MatVec.get_Vector_Array(p, eigenvalues);

      NegativeFlag = false;

      for (int i = 0; i < temp_array.Length; i++)
      {
        if (temp_array[i] < 0)
        {
          NegativeFlag = true;
        }
      }

      return Sort.get_Descending_Ordered_Array(p, temp_array);
    }

    /// <summary>
    /// Projects updatedMatrix onto the eigenvectors of the KM covariance. It puts the variance of
    /// each projected column on a diagonal D and rebuilds the matrix as Q D Q'.
    /// </summary>
    public static double[,] get_OKM_Covariance_S_Matrix(int n, int p, double[,] covariance_KM_S_Matrix, double[,] updatedMatrix)
    {
      DoubleMatrix cS = new DoubleMatrix(covariance_KM_S_Matrix);
      DoubleMatrix uM = new DoubleMatrix(updatedMatrix);

      DoubleSymEigDecomp symEigDecomp = new DoubleSymEigDecomp(cS);

      DoubleMatrix Q = symEigDecomp.EigenVectors;

      DoubleMatrix uQ = NMathFunctions.Product(uM, Q);

      double[,] temp_Matrix = get_Matrix_Array(n, p, uQ);
      double[,] temp_Matrix2 = new double[p, p];

      int i, j;

      for (i = 0; i < p; i++)
      {
        for (j = 0; j < p; j++)
        {
          temp_Matrix2[i, j] = 0.0;
        }
      }

      // Only the diagonal of D is set, from GStat.calc_Variance of each projected column;
      // off-diagonal entries stay zero.
      for (j = 0; j < p; j++)
      {
        double[] cyclecolumn = MatVec.get_Column_From_Matrix(n, p, j, temp_Matrix);
        double cyclestdv = GStat.calc_Variance(n, cyclecolumn);

        temp_Matrix2[j, j] = cyclestdv;
      }

      DoubleMatrix D = new DoubleMatrix(temp_Matrix2);
      DoubleMatrix Qp = Q.Transpose();
      DoubleMatrix Q2 = NMathFunctions.Product(D, Qp);

      // Q from a symmetric eigen decomposition is orthonormal, so Q D Q' is symmetric with
      // eigenvalues equal to D's diagonal, the variances computed above.
      DoubleMatrix cG = NMathFunctions.Product(Q, Q2);

      return get_Matrix_Array(p, p, cG);
    }

    /// <summary>
    /// Copies the top-left n-by-p block; n and p must not exceed the matrix's dimensions.
    /// </summary>
    private static double[,] get_Matrix_Array(int n, int p, DoubleMatrix NMath_matrix)
    {
      int i, j;
      double[,] temp_array = new double[n, p];

      for (i = 0; i < n; i++)
      {
        for (j = 0; j < p; j++)
        {
          temp_array[i, j] = NMath_matrix[i, j];
        }
      }

      return temp_array;
    }

    /// <summary>
    /// Copies the first n entries of an NMath vector into a new array.
    /// </summary>
    private static double[] get_Vector_Array(int n, DoubleVector NMath_vector)
    {
      double[] temp_array = new double[n];

      for (int i = 0; i < n; i++)
      {
        temp_array[i] = NMath_vector[i];
      }

      return temp_array;
    }
  }
}
