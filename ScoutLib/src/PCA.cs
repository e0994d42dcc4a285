/*
 * Builds principal component output from eigen decompositions: loadings are eigenvector columns
 * rearranged by descending eigenvalue, and scores are the data, raw or standardized by a
 * classical, MCD or robust rule, multiplied by those loadings. get_Classical_Scores_Matrix chains
 * the pieces: covariance, optional correlation, eigenvalues and eigenvectors, loadings, then
 * scores. Eigenvalue summaries feed a display table, text labels and screening tests, and
 * reduction helpers keep leading values or columns up to a 1e-4 share of the total. The Horn
 * methods return the observed eigenvalues sorted beside eigenvalues of random normal data of the
 * same n by p shape so the two can be compared.
 */
using System;
using CenterSpace.NMath.Core;
using CenterSpace.NMath.Stats;

namespace ScoutLib
{
  /// <summary>
  /// All members are static and share no state; most take the row count n and variable count p
  /// explicitly instead of reading array lengths.
  /// </summary>
  public class PCA
     {
     /// <summary>
     /// Column j of the result is column descendOrder[j] of EVD, so the first column holds the
     /// eigenvector paired with the eigenvalue that Sort.get_Descending_Ordered_Index places first;
     /// EV and the columns of EVD must correspond index by index. Only the first p entries of each
     /// column are copied, and n is passed only as the row count of EVD, which
     /// get_Classical_Scores_Matrix supplies as p.
     /// </summary>
     public static double[,] get_Principal_Components_Loadings_Matrix(int n, int p,double[] EV, double[,] EVD)
     {

          int i, j;
          int[] descendOrder = Sort.get_Descending_Ordered_Index(p,EV);
          double[,] LM = new double[p,p];

          for(j = 0; j < p; j++)
          {
                double[] immVec = MatVec.get_Column_From_Matrix(n,p,descendOrder[j],EVD);
                for(i =0; i < p; i++)
                      LM[i,j] = immVec[i];
          }

          return LM;
     }


    /// <summary>
    /// Scores are the n by p data times the p by p loadings, giving an n by p result; with
    /// Corr_Flag the data are first standardized by MatVec.get_Classicial_Standardized_Matrix,
    /// otherwise the values are multiplied as given. Corr_Flag should agree with the matrix the
    /// loadings came from so the data scale matches them.
    /// </summary>
    public static double[,] get_Classical_Principal_Components_Scores_Matrix(bool Corr_Flag, int n, int p,double[,] Load_Matrix,
                                                         double[,] data_matrix)
        {
            // Compute Scores using User Specified Data and
            // Loadings computed using COV or CORR

            // Eigenvectors
            DoubleMatrix LVM = new DoubleMatrix(Load_Matrix);

            DoubleMatrix TempDM;

            if(Corr_Flag == true)           
                  TempDM = new DoubleMatrix( MatVec.get_Classicial_Standardized_Matrix(n,p,data_matrix));
            else
                 TempDM =  new DoubleMatrix(data_matrix);

            // Compute scores

            DoubleMatrix SM = NMathFunctions.Product( TempDM, LVM);
            
            // Return as a 2-D Array

            return MatVec.get_Matrix_Array(n, p, SM);
        }



        /// <summary>
        /// Same product as the classical version, but with Corr_Flag the data are standardized by
        /// MatVec.get_MCD_Standardized_Matrix instead.
        /// </summary>
        public static double[,] get_MCD_Principal_Components_Scores_Matrix(bool Corr_Flag, int n, int p,double[,] Load_Matrix,
                                                         double[,] data_matrix)
        {
            // Compute Scores using User Specified Data and
            // Loadings computed using COV or CORR

            // Eigenvectors
            DoubleMatrix LVM = new DoubleMatrix(Load_Matrix);

            DoubleMatrix TempDM;

            if(Corr_Flag == true)           
                  TempDM = new DoubleMatrix( MatVec.get_MCD_Standardized_Matrix(n,p,data_matrix));
            else
                 TempDM =  new DoubleMatrix(data_matrix);

            // Compute scores

            DoubleMatrix SM = NMathFunctions.Product( TempDM, LVM);
            
            // Return as a 2-D Array

            return MatVec.get_Matrix_Array(n, p, SM);
        }



    /// <summary>
    /// Same product again; here the caller supplies the centers MuVec and scales SDvec used for
    /// standardization, and both are ignored when Corr_Flag is false.
    /// </summary>
    public static double[,] get_Robust_Principal_Components_Scores_Matrix(bool Corr_Flag, int n, int p,double[] MuVec, double[] SDvec,double[,] Load_Matrix,
                                                         double[,] data_matrix)
        {
            // Compute Scores using User Specified Data and
            // Loadings computed using COV or CORR

            // Eigenvectors
            DoubleMatrix LVM = new DoubleMatrix(Load_Matrix);

            DoubleMatrix TempDM;

            if(Corr_Flag == true)
                  TempDM = new DoubleMatrix( MatVec.get_Robust_Standardized_Matrix(n,p,MuVec, SDvec, data_matrix));
            else
                 TempDM =  new DoubleMatrix(data_matrix);

            // Compute scores

            DoubleMatrix SM = NMathFunctions.Product( TempDM, LVM);
            
            // Return as a 2-D Array

            return MatVec.get_Matrix_Array(n, p, SM);
        }


        /// <summary>
        /// Orders ascending with Transform.get_Ordered_Array and then reverses, giving largest
        /// first; it sorts values directly rather than through an index as
        /// get_Descending_Ordered_Eigen_Values does.
        /// </summary>
        public static double[] get_Ordered_Descending_Eigen_Values(int p, double[] EigenValuesVector)
        {
            double[] EigenResult = Transform.get_Ordered_Array(p,EigenValuesVector);
            return Transform.get_Reversed_Array(p,EigenResult);
        }

        /// <summary>
        /// Each row i describes the i-th largest eigenvalue: column 0 the value, column 1 its drop
        /// to the next value, column 2 its share of the total as a fraction, column 3 the running
        /// share as a percent. For eigenvalues 4, 3, 1 the total is 8, giving differences 1, 2,
        /// NaN, proportions 0.5, 0.375, 0.125 and cumulative 50, 87.5, 100. The columns match
        /// get_Eigen_Display_Matrix_Header.
        /// </summary>
        public static double[,] get_Eigen_Display_Matrix(int p, double[] EigenVector)
        {
            if (EigenVector == null) return null;

            int i;
            double Total=0;
            double cumValue = 0;
            double[] ev = Transform.get_Ordered_Array(p,EigenVector);

            double[,] EigenTable = new double[p,4];

         
            ev = Transform.get_Reversed_Array(p,ev);

            for (i = 0; i < p; i++)
            {
                EigenTable[i,0] = ev[i];
                Total += ev[i];
            }
            for (i = 0; i < p-1; i++)
                EigenTable[i,1] = ev[i] - ev[i+1];

            // After the loop i equals p-1, so the last row, which has no next eigenvalue, gets
            // NaN; with p of zero this index falls outside the 0 by 4 table, so p must be at least
            // one.
            EigenTable[i,1] = Double.NaN;

            for (i = 0; i < p; i++)
            {
                cumValue += ev[i];
                EigenTable[i,2] = ev[i] / Total;
                // The running share is scaled to percent while column 2 stays a fraction.
                EigenTable[i,3] = (cumValue / Total) * 100d;
            }
                 return EigenTable;
        }

        /// <summary>
        /// Returns true as soon as any score column is constant, has every absolute value below
        /// 1e-10, or has every absolute value above 1e+10; each column is checked on all three
        /// tests before moving on, and false means every column passed.
        /// </summary>
        public static bool Fails_Scores_Test(int n, int p, double[,] SM)
        {
         
            double[] PCvec;
            for (var i = 0; i < p; i++)
            {
               PCvec = MatVec.get_Column_From_Matrix(n, p, i, SM);
                if(Test.All_Values_Same(n,PCvec) == true) return true;
                if(Test.All_Absolute_Values_Small(n,1.0e-10,PCvec)== true)return true;
                if(Test.All_Absolute_Values_Large(n,1.0e+10,PCvec)== true)return true;
            }

            return false;
        }

        /// <summary>
        /// True when any eigenvalue is less than 1e-4 of the summed eigenvalues; for example 5, 3
        /// and 0.0005 total 8.0005, and 0.0005/8.0005 is about 6.2e-5, so the test fails. The sort
        /// changes neither the sum nor the outcome.
        /// </summary>
        public static bool Fails_Proportion_Test(int p, double[] EigenVector)
        {
            int i;
            double Total=0;
            double[] ev = Transform.get_Ordered_Array(p,EigenVector);
            ev = Transform.get_Reversed_Array(p,ev);
            for (i = 0; i < p; i++)
                Total += ev[i];

            for (i = 0; i < p; i++)
            {
                if(ev[i] / Total < 1.0e-04)return true;
            }
            
         

            return false;
        }

        /// <summary>
        /// Builds one label per eigenvalue, largest first, showing the value formatted by
        /// SForm.get_String and its percent of the total to two decimals; with eigenvalues 3 and 1
        /// the first label shows 75.00%.
        /// </summary>
        public static string[] get_Eigenvalue_Stuff(int p, double[] EigenVector)
        {
            int i;
            double Total=0;

            double[] ev = Transform.get_Ordered_Array(p,EigenVector);
            string[] Values = new string[p];
            ev = Transform.get_Reversed_Array(p,ev);
            for (i = 0; i < p; i++)
            {
                Total += ev[i];
            }

            for (i = 0; i < p; i++)
            {
                Values[i] = "[Eigenvalue = " + SForm.get_String(false,ev[i]).Trim() +
                            ", % Variability = " + (ev[i] / Total * 100d).ToString("F2").Trim() + "%]";
            }
            return Values;
        }

        /// <summary>
        /// Keeps the leading descending eigenvalues up to, but not including, the first whose share
        /// of the total is below 1e-4; for 5, 3, 0.0001 the total is 8.0001, the third share is
        /// about 1.25e-5, so k stops at 2 and two values are returned. The total is summed over the
        /// unsorted input, which gives the same sum.
        /// </summary>
        public static double[] get_Reduced_Eigenvector(int p, double[] EigenVector)
        {
            int i; int k = 0;
            double Total=0;
            double[] ev = get_Descending_Ordered_Eigen_Values(p,EigenVector);
            for (i = 0; i < p; i++)
                Total += EigenVector[i];
            // The do-while reads ev[0] before testing k, so p must be at least one; if no share is
            // small, k reaches p and every value is kept.
            do
            {
                if ((ev[k] / Total) < 1.0e-04)
                      break;
                k++;
            }
            while (k < p);
            double[] RedEigenVector = new double[k];
            for (i = 0; i < k; i++)
                RedEigenVector[i] = ev[i];
            return RedEigenVector;
        }

        /// <summary>
        /// Copies the first np columns of the p by p loadings matrix, keeping every row; np must
        /// not exceed the column count of LM.
        /// </summary>
        public static double[,] get_Reduced_Load_Matrix(int p, int np, double[,] LM)
        {
            double[,] rlm = new double[p,np];
            for (int i = 0; i < p; i++)
            {
                  for(int j =0; j < np; j++)
                  {
                        rlm[i,j] = LM[i,j];
                  }
              }
            return rlm;
        }

        /// <summary>
        /// Same column truncation for the n by p scores, keeping all n rows.
        /// </summary>
        public static double[,] get_Reduced_Scores_Matrix(int n, int np, double[,] SM)
        {
            double[,] rsm = new double[n,np];
            for (int i = 0; i < n; i++)
            {
                  for(int j =0; j < np; j++)
                  {
                        rsm[i,j] = SM[i,j];
                  }
              }
            return rsm;
        }

        /// <summary>
        /// Labels, in order, for the four columns produced by get_Eigen_Display_Matrix.
        /// </summary>
        public static string[] get_Eigen_Display_Matrix_Header()
        {
            var screeHeaderList = new string[] { "Eigen Value", "Difference", "Proportion", "Cumulative" };
            return screeHeaderList;          
        }

        /// <summary>
        /// Labels are one-based: p of 3 gives PC1, PC2, PC3.
        /// </summary>
        public static string[] get_Principal_Components_String_Vector(int p)
        {
         int i;

            // Create Strings for Row/Col Labels for Output

            string[] StringVector = new string[p];
            for (i = 0; i < p; i++)
                StringVector[i] = "PC" + (i + 1).ToString();

            return StringVector;
        }

    public static string[] get_Principal_Components_String_Vector_With_Weights(int p)
    {
         int i;

            // Create Strings for Row/Col Labels for Output

            string[] StringVector = new string[p+1];
            for (i = 0; i < p; i++)
                StringVector[i] = "PC" + (i + 1).ToString();
            // After the loop i equals p, so the extra last slot holds the Weights label.
            StringVector[i] = "Weights";
            return StringVector;
        }

        /// <summary>
        /// One-based observation labels, Obs 1 through Obs n.
        /// </summary>
        public static string[] get_Observation_String_Vector(int n)
        {
            int i;

            // Create Strings for Row/Col Labels for Output


            string[] StringVector = new string[n];
            for (i = 0; i < n; i++)
                StringVector[i] = "Obs " + (i + 1).ToString();

            return StringVector;
        }

        /// <summary>
        /// Fills an n by p matrix with standard normal draws, one column per call to
        /// GEN.get_Normal_Distribution, and returns the correlation eigenvalues of that random
        /// matrix as HornVector beside the observed eigenvalues EV sorted descending as
        /// ScreeVector; the two are meant to be compared position by position.
        /// </summary>
        public static void Horn_Correlation(int n,int p,double[] EV, 
            out double[] ScreeVector, out double[] HornVector, out bool SingularFlag)
         {
                       int j, i;
            double Mean = 0.0, Stdev = 1.0;
            double[,] NormalMatrix;
            double[] NormalVector;

            // Generate Input matrix Z
            // Compute correlation eigenvalues of Z

            NormalMatrix = new double[n, p];
            // Generate P Vectors of Length N

            for (j = 0; j < p; j++)
            {
                NormalVector = GEN.get_Normal_Distribution(n, Mean, Stdev);

                for (i = 0; i < n; i++)
                {
                    NormalMatrix[i, j] = NormalVector[i];
                }
            }
            
            // Sort Eigen Values Wanted for Screeplot

            ScreeVector = get_Descending_Ordered_Eigen_Values(p, EV);

            // Compute Eigen Values of Normal Generated Data
            HornVector = get_Descending_Ordered_Correlation_Eigen_Values(n, p, NormalMatrix, out SingularFlag);
        }

        /// <summary>
        /// Like Horn_Correlation, but the random matrix is multiplied by the square root of the p
        /// by p covariance matrix S before its covariance eigenvalues are computed, so the
        /// simulated data are shaped by S rather than by unit variances.
        /// </summary>
        public static void Horn_Covariance(int n,int p, double[] EV, double[,] S, 
            out double[] ScreeVector,out double[] HornVector, out bool SingularFlag)
         {
                       int j, i;
            double Mean = 0.0, Stdev = 1.0;
            double [,]NormalMatrix;
            double[,] GMatrix;

            double[] NormalVector;

            // Generate n x p random normal matrix Z with mean 0 and variance 1 (Stdv = 1)
            // Find Square Root of input Covariance Matrix S %X% G = SQRT( S)
            // Compute ZG == > n x p

            NormalMatrix = new double[n, p];
            // Generate P Vectors of Length N

            for (j = 0; j < p; j++)
            {
                NormalVector = GEN.get_Normal_Distribution(n, Mean, Stdev);

                for (i = 0; i < n; i++)
                {
                    NormalMatrix[i, j] = NormalVector[i];
                }
            }
            double[,] TransMat = MatVec.get_SquareRootSquareMatrix(p,S);
            GMatrix = MatVec.get_Matrix_Times_Matrix(
                n,p,NormalMatrix,p,p,TransMat);
            // A null product is reported as singular with both output vectors null, so callers
            // must check SingularFlag or the vectors before use.
            if (GMatrix == null)
            {
                  SingularFlag = true;
                  ScreeVector = null;
                  HornVector = null;
                  return;
            }

            // Sort Eigen Values Wanted for Screeplot
            ScreeVector = get_Descending_Ordered_Eigen_Values(p,EV);

            // Compute Eigen Values of Normal Generated Data
            HornVector = get_Descending_Ordered_Covariance_Eigen_Values(n,p, GMatrix,out SingularFlag);
        }

        /// <summary>
        /// Null input is reported as singular and returns null. Otherwise SingularFlag comes from
        /// the covariance step, but eigenvalues are still computed and sorted whatever its value,
        /// so the caller must check it.
        /// </summary>
        public static double[] get_Descending_Ordered_Covariance_Eigen_Values(int n, int p, double[,] dataMatrix, out bool SingularFlag)
        {
            // Called From Horn_Covariance

            if (dataMatrix == null)
            {
                  SingularFlag =true;
                  return null;
            }
            double[,] S = MatVec.get_Covariance_S_Matrix(n, p, dataMatrix, out SingularFlag);
            double[] EigenVals = Eigen.get_Symmetric_Eigen_Values_For_Calculations(p, S);
            double[] temp = new double[p];
            int[] order = Sort.get_Descending_Ordered_Index(p,EigenVals);

            for (var i = 0; i < p; i++)
                  temp[i] = EigenVals[order[i]];
            return temp;
        }

         /// <summary>
         /// dataMatrix must not be null; eigenvalues of the correlation matrix derived from the
         /// covariance are returned largest first, and SingularFlag is set only by the covariance
         /// step.
         /// </summary>
         public static double[] get_Descending_Ordered_Correlation_Eigen_Values(int n, int p, double[,] dataMatrix, out bool SingularFlag)
         {
               // Used By Horn_Correlation

               double[,] S = MatVec.get_Covariance_S_Matrix(n, p, dataMatrix, out SingularFlag);
                     
               double[,] R = MatVec.get_Correlation_R_Matrix(p, S);
               double[] EigenVals = Eigen.get_Symmetric_Eigen_Values_For_Calculations(p, R);

               double[] result = new double[p];
         
                int[] order = Sort.get_Descending_Ordered_Index(p,EigenVals);

                for(int i = 0; i < p ; i++)
                {
                    result[i] = EigenVals[order[i]];
                }

              return result;

         }

        /// <summary>
        /// Copies EV into a new array in the index order from Sort.get_Descending_Ordered_Index,
        /// leaving EV itself unchanged.
        /// </summary>
        public static double[] get_Descending_Ordered_Eigen_Values(int p, double[] EV)
        {
            // Sort the eigenvalues
            double[] temp = new double[p];
            int[] order = Sort.get_Descending_Ordered_Index(p,EV);

            for (var i = 0; i < p; i++)
                temp[i] = EV[order[i]];
            return temp;
        }

        /// <summary>
        /// Runs the full classical pipeline: covariance, correlation when Corr_Flag is true,
        /// eigenvalues and eigenvectors of the chosen matrix, loadings ordered by eigenvalue, and
        /// scores of dataMatrix. SingularFlag is only passed out; the steps continue whatever it
        /// holds.
        /// </summary>
        public static double[,] get_Classical_Scores_Matrix(int n, int p,bool Corr_Flag,double[,] dataMatrix, out bool SingularFlag)
        {
            double[,] S = MatVec.get_Covariance_S_Matrix(n, p, dataMatrix, out SingularFlag);
            double[,] M = null;
            double[] EV;
            
            if (Corr_Flag == true)
            {
                  M = MatVec.get_Correlation_R_Matrix(p, S);
                  EV = Eigen.get_Symmetric_Eigen_Values_For_Calculations(p, M);
                  // M is reused: it first holds R, then the eigenvector matrix of R, so EV must be
                  // taken from R before M is overwritten.
                  M = Eigen.get_Symmetric_Eigen_Matrix(p, M);
            }
            else
            {
                  EV = Eigen.get_Symmetric_Eigen_Values_For_Calculations(p, S);
                  M = Eigen.get_Symmetric_Eigen_Matrix(p, S);
            }

            double[,] LM = get_Principal_Components_Loadings_Matrix(p,p,EV,M);
            double[,] SM = get_Classical_Principal_Components_Scores_Matrix(Corr_Flag,n, p, LM, dataMatrix);
            return SM;
        }
    }
}
