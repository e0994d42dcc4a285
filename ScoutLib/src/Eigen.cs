using System;
using CenterSpace.NMath.Core;   // Data Types
using CenterSpace.NMath.Matrix; // Symmetric Eigen Decomposition


namespace ScoutLib
{
    /// <summary>
    /// Static wrappers over NMath eigen decompositions. Every method returns null for a null
    /// matrix, and p is taken as the matrix order without being checked against it.
    /// </summary>
    public class Eigen
    {
        // SEPARATED OUT HERE FOR CALCULATION REASONS ---- KEEP ALL VALUES
        public static double[] get_Symmetric_Eigen_Values_For_Calculations(int p, double[,] covariance_S_matrix)
        {
            // Recommend calling is_bad_matrix before calling here to
            // make sure that there are no non real numbers in matrix.

            if (covariance_S_matrix == null) { return null; }

            // Pass over to NMath.Net Dataype
            DoubleMatrix A = new DoubleMatrix(covariance_S_matrix);

            // Perform symmetric decomposition.
            DoubleSymEigDecomp v = new DoubleSymEigDecomp(A);
            // Values stay in the order the decomposition gives, so entry i pairs with eigenvector
            // column i from get_Symmetric_Eigen_Matrix and get_Symmetric_Eigen_Vector.
            DoubleVector myEigenValues = v.EigenValues;

            // Transfer eigenvalues to a double array
            double[] OK_EIGS = MatVec.get_Vector_Array(p, myEigenValues);

            return OK_EIGS;
        }

        // USED FOR DISPLAY REASONS --- REORDER VECTOR
        public static double[] get_Symmetric_Eigen_Values_For_Display(int p, double[,] covariance_S_matrix)
        {
            // Recommend calling is_bad_matrix before calling here to
            // make sure that there are no non real numbers in matrix.

            if (covariance_S_matrix == null) { return null; }

            // Pass over to NMath.Net Dataype
            DoubleMatrix A = new DoubleMatrix(covariance_S_matrix);

            // Perform symmetric decomposition.
            DoubleSymEigDecomp v = new DoubleSymEigDecomp(A);
            // After this sort, entry i no longer pairs with eigenvector column i, so these values
            // must not be used to pick eigenvectors.
            DoubleVector myEigenValues = v.EigenValues;

            // Transfer eigenvalues to a double array
            double[] OK_EIGS = MatVec.get_Vector_Array(p, myEigenValues);

            // SORT THE VALUES BEFORE DISPLAYING
            double[] NEW_OK_EIGS = Sort.get_Descending_Ordered_Array(p, OK_EIGS); return NEW_OK_EIGS;

        }

        // DOES NOT REORDER VALUES HERE FOR DISPLAY --- USED TO CALC OTHERS
        public static double[] get_Non_Symmetric_Eigen_Values(int p, double[,] Square_Matrix, out bool SingularFlag)
        {
            // Recommend calling is_bad_matrix before calling here to
            // make sure that there are no non real numbers in matrix.
            SingularFlag = false;

            if (Square_Matrix == null) { return null; }
            // A bad matrix also returns null but leaves SingularFlag false, so callers need the
            // flag to tell the two cases apart.
            if (MatVec.is_Bad_Matrix(p, p, Square_Matrix)) { return null; } // BAD NEWS

            // Pass over to NMath.Net Dataype
            DoubleMatrix A = new DoubleMatrix(Square_Matrix);

            DoubleLUFact TestSingular = new DoubleLUFact(A);

            // A singular matrix has a zero eigenvalue. It is rejected here without being
            // decomposed, and this is the only path that sets the flag.
            if (TestSingular.IsSingular) { SingularFlag = true; return null; }

            // Create an output array in 1D
            double[] RealEigVals = new double[p];

            DoubleEigDecomp v;
            try
            {
                v = new DoubleEigDecomp(A);
            }
            catch
            {
                // Any decomposition failure becomes a null result with SingularFlag still false.
                return null;
            }

            // COMPLEX DATA TYPE
            DoubleComplexVector myEigenValues = v.EigenValues;
            // Imaginary parts are dropped, so a complex conjugate pair shows up as two equal real
            // values.
            DoubleComplex myComplexEigValue;

            // LOOP THRU AND COLLECT EIGEN VALUES OF INTEREST
            for (int i = 0; i < p; i++)
            {
                // GET THE EIGEN VALUE. Data Type DoubleComplex
                myComplexEigValue = myEigenValues[i];

                // EXTRACT THE REAL VALUE
                RealEigVals[i] = NMathFunctions.Real(myComplexEigValue);
            }

            return RealEigVals;
        }

        public static double[,] get_Symmetric_Eigen_Matrix(int p, double[,] covariance_S_matrix)
        {
            // Recommend calling is_bad_matrix before calling here to
            // make sure that there are no non real numbers in matrix.

            if (covariance_S_matrix == null) { return null; }

            // Pass over to NMath.Net Dataype
            DoubleMatrix A = new DoubleMatrix(covariance_S_matrix);

            // Perform symmetric decomposition.
            DoubleSymEigDecomp v = new DoubleSymEigDecomp(A);
            DoubleMatrix myEigenVectors = v.EigenVectors;

            // Transfer Eigenvectors to a double
            double[,] OK_EIGMatrix = MatVec.get_Matrix_Array(p, p, myEigenVectors);

            return OK_EIGMatrix;
        }


        // DOES NOT REORDER EIGEN VECTORS HERE FOR DISPLAY
        public static double[,] get_Non_Symmetric_Eigen_Matrix(int p, double[,] Square_Matrix)
        {
            // Recommend calling is_bad_matrix before calling here to
            // make sure that there are no non real numbers in matrix.

            if (Square_Matrix == null) { return null; }

            // Pass over to NMath.Net Dataype
            DoubleMatrix A = new DoubleMatrix(Square_Matrix);

            // Create an output array in 2D
            double[,] RealEigVectors = new double[p, p];

            DoubleEigDecomp v;
            try
            {
                // Unlike get_Non_Symmetric_Eigen_Values, no bad-matrix or singularity check runs
                // first. A failing decomposition just returns null.
                v = new DoubleEigDecomp(A);
            }
            catch
            {
                return null;
            }

            //RightEigenVectors on BOTH S and Sinv give sensible results.
            //LeftEigenVectors give utter garbage results.
            DoubleComplexMatrix myEigenVectors = v.RightEigenVectors;


            // COMPLEX DATA TYPE
            DoubleComplex myComplexEigVector;


            // LOOP THRU AND COLLECT EIGEN VECTORS OF INTEREST
            for (int i = 0; i < p; i++)
            {
                // Eigenvectors are the columns: RealEigVectors[i, j] is component i of eigenvector
                // j, real part only.
                for (int j = 0; j < p; j++)
                {
                    // GET THE EIGEN VECTOR. Data Type DoubleComplex
                    myComplexEigVector = myEigenVectors[i, j];

                    // EXTRACT THE REAL VALUE
                    RealEigVectors[i, j] = NMathFunctions.Real(myComplexEigVector);
                }
            }

            return RealEigVectors;
        }

        /// <summary>
        /// column picks one eigenvector, from 0 to p-1, indexed like the unsorted values from
        /// get_Symmetric_Eigen_Values_For_Calculations.
        /// </summary>
        public static double[] get_Symmetric_Eigen_Vector(int column, int p, double[,] covariance_S_matrix)
        {
            // Recommend calling is_bad_matrix before calling here to
            // make sure that there are no non real numbers in matrix.

            if (covariance_S_matrix == null) { return null; }

            // Pass over to NMath.Net Dataype
            DoubleMatrix A = new DoubleMatrix(covariance_S_matrix);

            // Perform symmetric decomposition.
            DoubleSymEigDecomp v = new DoubleSymEigDecomp(A);
            DoubleMatrix myEigenVectors = v.EigenVectors;

            // Transfer Eigenvector to a double
            double[] OK_EIGVector = new double[p];

            for (int i = 0; i < p; i++) { OK_EIGVector[i] = myEigenVectors[i, column]; }

            return OK_EIGVector;
        }

        /// <summary>
        /// This version has no try block, so a failing decomposition throws to the caller instead
        /// of returning null. It runs no bad-matrix or singularity check.
        /// </summary>
        public static double[] get_Non_Symmetric_Eigen_Vector(int column, int p, double[,] Square_Matrix)
        {
            // Recommend calling is_bad_matrix before calling here to
            // make sure that there are no non real numbers in matrix.

            if (Square_Matrix == null) { return null; }

            // Pass over to NMath.Net Dataype
            DoubleMatrix A = new DoubleMatrix(Square_Matrix);


            // Create an output array in 1D
            double[] RealEigVector = new double[p];

            // COMPLEX DATA TYPE
            DoubleComplex myComplexEigVector;
            DoubleComplexMatrix myEigenVectors;

            // RightEigenVectors on BOTH S and Sinv give sensible results.
            // LeftEigenVectors give utter garbage results.
            DoubleEigDecomp v = new DoubleEigDecomp(A);
            myEigenVectors = v.RightEigenVectors;

            // GET THE EIGEN VECTORS
            for (int i = 0; i < p; i++)
            {
                myComplexEigVector = myEigenVectors[i, column];

                // EXTRACT THE REAL PART ALONE
                RealEigVector[i] = NMathFunctions.Real(myComplexEigVector);

            }

            return RealEigVector;
        }

        public static string[] get_Eigen_Names(int p)
        {
            string[] sOut = new string[p];
            // Labels are 1-based: p = 3 gives "Eval 1", "Eval 2", "Eval 3".
            for (int i = 0; i < p; i++) { sOut[i] = "Eval " + (i + 1).ToString(); }
            return sOut;
        }

        /// <summary>
        /// Produces the same labels as get_Eigen_Names.
        /// </summary>
        public static string[] get_Eigen_Value_Names(int p)
        {
            string[] sOut = new string[p];
            for (int i = 0; i < p; i++) { sOut[i] = "Eval " + (i + 1).ToString(); }
            return sOut;
        }

        public static bool is_Positive_Definite(int p, double[] EigenValues)
        {
            // Strict test: a zero eigenvalue already fails. Only the first p entries are read.
            if (EigenValues == null) { return false; }

            for (int i = 0; i < p; i++)
            {
                if (EigenValues[i] <= 0.0) { return false; }
            }

            return true;
        }

        public static bool Vector_Has_Negative_Value(int p, double[] EigenValues)
        {
            // Null counts as having a negative value, the opposite default of the other checks.
            // Zero is not negative.
            if (EigenValues == null) { return true; }

            for (int i = 0; i < p; i++)
            {
                if (EigenValues[i] < 0.0) { return true; }
            }

            return false;
        }

        public static bool is_Not_Positive_Definite(int p, double[] EigenValues)
        {
            // Null gives false here and in is_Positive_Definite, so the two are not complements
            // for a null input.
            if (EigenValues == null) { return false; }

            for (int i = 0; i < p; i++)
            {
                if (EigenValues[i] <= 0.0) { return true; }
            }

            return false;
        }

        public static bool is_Not_Positive_Semi_Definite(int p, double[] EigenValues)
        {
            if (EigenValues == null) { return false; }

            for (int i = 0; i < p; i++)
            {
                // A value of exactly zero passes, so a singular but semi-definite matrix is not
                // flagged.
                if ((EigenValues[i] + 0.0) < 0.0) { return true; }
            }

            return false;
        }
    }
}
