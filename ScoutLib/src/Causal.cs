/*
 * Causal-screening helpers for a data matrix whose rows are observations and whose columns are
 * variables; row labels are the 1-based row numbers as strings. Outliers are removed one at a time
 * by Mahalanobis distance against a cutoff, or against a kurtosis limit. Removed rows are gathered
 * with their rows from a per-column distance matrix. That matrix is built by dropping each
 * variable in turn, and is then tested per column against a cutoff. get_Causal_Expected_Vector
 * replaces one variable of a row with its regression prediction from the other variables.
 */
using System;

namespace ScoutLib
{
    public class Causal
    {
#region Public Methods
        /// <summary>
        /// Treats n·distance/(n−1)² as a Beta(p/2, (n−p−1)/2) value, takes its upper tail and
        /// multiplies by n, capping the result at 1. For example, n=21, p=2 and distance=10 give
        /// a=1, b=9 and x=210/400=0.525.
        /// </summary>
        public static double calc_Generalized_Distance_P_Value(int n, int p, double distance)
        {
            double d = (double)p;

            double aa = d / 2.0;
            double bb = ((double)n - d - 1.0) / 2.0;
            double logGammaA = Calc.Gamma_Log(aa);
            double logGammaB = Calc.Gamma_Log(bb);
            // ln B(a, b) = lnG(a) + lnG(b) - lnG(a + b) is passed to incm_beta so it does not have
            // to be recomputed there.
            double dif = logGammaA + logGammaB - Calc.Gamma_Log(aa + bb);
            double sfbd = (double)n * distance / Math.Pow(((double)n - 1.0), 2.0);
            double pValue = (1.0 - Calc.incm_beta(sfbd, aa, bb, dif)) * (double)n;
            if (pValue > 1.0)
            {
                return 1.0;
            }
            return pValue;
        }
        /// <summary>
        /// Column j of the result holds each row's distance computed without variable j, using the
        /// other p−1 columns. A singular covariance for any column stops the loop and returns null
        /// with SingularFlag set.
        /// </summary>
        public static double[,] get_Causal_MD_Matrix(int n, int p, double[,] dataMatrix,
                                                out bool SingularFlag)
        {
            double[,] outMD_Matrix = new double[n, p];
            SingularFlag = false;
            for (int column = 0; column < p; column++)
            {
                double[,] ReducedMTX = get_Causal_Reduced_Data_Matrix(n, p, column, dataMatrix);
                double[] outMD = MatVec.get_Mahalanobis_Distances_Vector(n, p - 1, ReducedMTX, out SingularFlag);
                if (SingularFlag)
                {
                    return null;
                }
                for (int i = 0; i < n; i++)
                {
                    outMD_Matrix[i, column] = outMD[i];
                }
            }
            return outMD_Matrix;
        }
        public static double[] get_Causal_Vector(int n, int p, double MaxCut, double[,] MD_Matrix)
        {
            return null;
        }
        /// <summary>
        /// Copies every row and skips column `column`, shifting later columns left. For example,
        /// with p=4 and column=1, the source columns 0, 2 and 3 land in columns 0, 1 and 2.
        /// </summary>
        public static double[,] get_Causal_Reduced_Data_Matrix(int n, int p, int column, double[,] dataMatrix)
        {
            int counter;
            double[,] dataReducedMatrix = new double[n, p - 1];
            for (int i = 0; i < n; i++)
            {
                counter = 0;
                for (int j = 0; j < p; j++)
                {
                    if (j != column)
                    {
                        dataReducedMatrix[i, counter] = dataMatrix[i, j];
                        counter++;
                    }
                }
            }
            return dataReducedMatrix;
        }
        public static double[] get_Mean_Vector(int n, int p, double[,] data_matrix)
        {
            // temp is reused for each column, so only its first n entries matter.
            double[] temp = new double[n];
            double[] outMeanVector = new double[p];

            for (int j = 0; j < p; j++)
            {
                for (int i = 0; i < n; i++)
                {
                    temp[i] = data_matrix[i, j];
                }
                outMeanVector[j] = GStat.calc_Mean(n, temp);
            }
            return outMeanVector;
        }
        /// <summary>
        /// A column index at or beyond p gives false. With nNM=0 and a valid column the loop is
        /// empty, so the result is true.
        /// </summary>
        public static bool is_Causal_Variable(int nNM, int p, int column, double cutoff, double[,] newMD_Matrix)
        {
            if (column >= p)
            {
                return false;
            }
            // One distance above the cutoff in any of the first nNM rows is enough to reject the
            // variable.
            for (int i = 0; i < nNM; i++)
            {
                if (newMD_Matrix[i, column] > cutoff)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// The outlier rows go to NM, with their distance-matrix rows in NMD, in the order they
        /// were detected. The remaining rows go to RM with labels sRM. If no outlier is found or
        /// the data are singular, RM, NM and NMD stay null.
        /// </summary>
        public static void Split_Data_Using_Distances(int n, int p, double CritAlpha,
               double[,] MD_Matrix, double[,] dataMatrix, out int nRM, out int nNM,
               out string[] sRM, out string[] sNM, out double[] outMD_Vector,
               out double[,] RM, out double[,] NM, out double[,] NMD, out bool SingularFlag)
        {
            RM = null;
            sRM = null;
            nRM = 0;
            nNM = 0;
            NM = null;
            NMD = null;
            Mahalanobis_Distances_Outliers_Observation_Numbers(n, p, CritAlpha, dataMatrix,
                                                   out sNM, out outMD_Vector, out SingularFlag);
            if (SingularFlag)
            {
                return;
            }
            if (sNM == null)
            {
                return;
            }
            
            int counter;
            double[] newData;
            double[] newDistance;
            for (int i = 0; i < sNM.Length; i++)
            {
                // Labels are 1-based, so subtracting 1 gives the row in the original dataMatrix
                // and MD_Matrix.
                counter = Convert.ToInt32(sNM[i]) - 1;
                newData = MatVec.get_Row_Vector_From_Matrix(n, p, counter, dataMatrix);
                newDistance = MatVec.get_Row_Vector_From_Matrix(n, p, counter, MD_Matrix);
                NM = MatVec.get_Matrix_with_Added_Row(nNM, p, newData, NM);
                NMD = MatVec.get_Matrix_with_Added_Row(nNM, p, newDistance, NMD);
                nNM++;
            }
            // index lists the original 0-based rows of the outliers, so that they can be dropped
            // from the full matrix and the full label list.
            int[] index = new int[sNM.Length];
            string[] s1 = new string[n];
            for (int i = 0; i < n; i++)
            {
                s1[i] = (i + 1).ToString();
            }
            for (int i = 0; i < sNM.Length; i++)
            {
                index[i] = Convert.ToInt32(sNM[i]) - 1;
            }
            RM = MatVec.Remove_Rows_From_Matrix(n, p, index, dataMatrix);
            sRM = MatVec.Remove_Strings_From_String_Vector(n, index, s1);
            nRM = sRM.Length;
        }
        /// <summary>
        /// Repeatedly moves the row with the largest current distance out of RM into NM while
        /// Mardia's kurtosis of the current distances exceeds CritKurtosis. Each moved row also
        /// records its MD_Matrix row, its kurtosis value and its label. The parameter n is counted
        /// down locally as rows leave.
        /// </summary>
        public static void Split_Data_Using_Kurtosis(int n, int p, double ConfCoef, double CritKurtosis,
                double[] MD_Vector, double[,] MD_Matrix, double[,] dataMatrix, out int nRM, out int nNM,
                out string[] sRM, out string[] sNM, out double[,] RM, out double[,] NM, out double[,] NMD,
                out double[] NKurt, out bool SingularFlag)
        {
            bool Done = false;
            Calc.D2_Cutoff_Max(n, p, ConfCoef);
            double[,] local_dataMatrix = new double[n, p];
            sRM = new string[n];
            RM = new double[n, p];
            nRM = n;
            nNM = 0;
            sNM = null;
            NM = null;
            NMD = null;
            NKurt = null;

            // RM and local_dataMatrix start as identical copies and lose the same row each pass,
            // so counter indexes both, and sRM, alike.
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < p; j++)
                {
                    RM[i, j] = dataMatrix[i, j];
                    local_dataMatrix[i, j] = dataMatrix[i, j];
                }
                sRM[i] = (i + 1).ToString();
            }
            
            double[] md;
            double maxDist;
            int counter;

            double[] newData;
            double[] newDistance;

            double kurt;
            string s;

            do
            {
                md = MatVec.get_Mahalanobis_Distances_Vector(n, p, local_dataMatrix, out SingularFlag);
                if (SingularFlag)
                {
                    return;
                }

                // The first maximum wins ties, because only a strictly larger distance replaces
                // it.
                maxDist = md[0];
                counter = 0;
                for (int i = 1; i < n; i++)
                {
                    if (md[i] > maxDist)
                    {
                        counter = i;
                        maxDist = md[i];
                    }
                }

                newData = MatVec.get_Row_Vector_From_Matrix(nRM, p, counter, RM);
                // MD_Matrix keeps the original rows, so its row is found by the label's number.
                newDistance = MatVec.get_Row_Vector_From_Matrix(nRM, p, Convert.ToInt32(sRM[counter]) - 1, MD_Matrix);
                // Kurtosis is measured before removal, so the value stored in NKurt is the one
                // that triggered the removal.
                kurt = Calc.Mardias_Kurtosis(n, md);
                if (kurt > CritKurtosis)
                {
                    local_dataMatrix = MatVec.get_Matrix_Minus_Row(n, p, counter, local_dataMatrix);
                    --n;
                    Calc.D2_Cutoff_Max(n, p, ConfCoef);
                    s = sRM[counter];

                    sRM = MatVec.get_String_Index_Vector_Minus_Row(nRM, counter, sRM);
                    RM = MatVec.get_Matrix_Minus_Row(nRM, p, counter, RM);

                    NM = MatVec.get_Matrix_with_Added_Row(nNM, p, newData, NM);
                    NMD = MatVec.get_Matrix_with_Added_Row(nNM, p, newDistance, NMD);
                    NKurt = MatVec.get_Double_Vector_with_Added_Double(nNM, kurt, NKurt);
                    sNM = MatVec.get_String_Vector_with_Added_String(nNM, s, sNM);

                    --nRM;
                    ++nNM;
                }
                else
                {
                    // The loop ends on the first pass whose kurtosis does not exceed the limit.
                    // That row stays in RM.
                    Done = true;
                }
            } while (!Done);
        }
        /// <summary>
        /// Keeps only the rows of the outlier set whose distance in column col exceeds the cutoff,
        /// and carries their labels. If none qualify, RNM and sNObs stay null and nRNM is 0.
        /// </summary>
        public static void Reduced_New_Matrix(int nNM, int p, int col, string[] sNM, double cutoff,
                                              double[,] newMD, double[,] newMatrix,
                                              out int nRNM, out string[] sNObs, out double[,] RNM)
        {
            nRNM = 0;
            RNM = null;
            sNObs = null;

            for (int i = 0; i < nNM; i++)
            {
                if (newMD[i, col] > cutoff)
                {
                    double[] newData = MatVec.get_Row_Vector_From_Matrix(nNM, p, i, newMatrix);
                    RNM = MatVec.get_Matrix_with_Added_Row(nRNM, p, newData, RNM);
                    sNObs = MatVec.get_String_Vector_with_Added_String(nRNM, sNM[i], sNObs);
                    nRNM++;
                }
            }
        }
        /// <summary>
        /// Regresses column col of RM on the other columns. beta[0] is the intercept, and beta[1..]
        /// follow the remaining columns in their original order.
        /// </summary>
        public static double[] get_Causal_Expected_Vector(int nRM, int p, int col, double[] RowVec, double[,] RM)
        {
            int index;
            double[] Y = REG.get_Y_Vector(nRM, p, col, RM);
            double[,] D_Y = REG.get_Data_Minus_Y_Matrix(nRM, p, col, RM);
            double[,] X = REG.get_X_Matrix(nRM, p - 1, D_Y);
            double[,] XXTInverse = REG.get_Inverse_X_X_Transpose_Matrix(nRM, p, X);
            double[] beta = REG.get_Beta_Vector(nRM, p, Y, X, XXTInverse);

            double[] V = new double[p];

            for (int i = 0; i < p; i++)
            {
                index = 1;
                double sum = 0.0;
                // index steps through beta only for columns other than col. With p=3 and col=1,
                // the sum is beta[1]·RowVec[0] + beta[2]·RowVec[2], and beta[0] is added after the
                // loop.
                for (int j = 0; j < p; j++)
                {
                    if (j != col)
                    {
                        sum += beta[index++] * RowVec[j];
                    }
                }
                sum += beta[0];
                // Only col takes the prediction; the other variables keep the row's values.
                V[i] = i == col ? sum : RowVec[i];
            }
            return V;
        }
        /// <summary>
        /// Removes the row with the largest distance while that distance exceeds the cutoff,
        /// recomputing the distances and the cutoff for the smaller n after each removal. The
        /// removed labels are returned and also set in obsStr. outMD_Vector holds each row's
        /// distance at the moment it was removed. Both stay null when nothing exceeds the cutoff.
        /// </summary>
        public static string[] Mahalanobis_Distances_Outliers_Observation_Numbers(int n, int p, double CritAlpha, double[,] dataMatrix,
                                                                        out string[] obsStr, out double[] outMD_Vector, out bool SingularFlag)
        {
            int j;
            bool Done = false;
            double d2Cutoff = Calc.D2_Cutoff_Max(n, p, CritAlpha);
            string[] sOrig = new string[n];
            double[,] local_dataMatrix = new double[n, p];
            obsStr = null;
            outMD_Vector = null;
            for (int i = 0; i < n; i++)
            {
                for (int k = 0; k < p; k++)
                {
                    local_dataMatrix[i, k] = dataMatrix[i, k];
                }
                sOrig[i] = (i + 1).ToString();
            }
            j = 0;
            double[] md;
            double maxDist;
            int counter;
            string s;
            do
            {
                // Distances are recomputed from the remaining rows each pass, because removing a
                // row changes the mean and covariance.
                md = MatVec.get_Mahalanobis_Distances_Vector(n, p, local_dataMatrix, out SingularFlag);
                if (SingularFlag)
                {
                    return null;
                }

                maxDist = md[0];
                counter = 0;
                for (int i = 1; i < n; i++)
                {
                    if (md[i] > maxDist)
                    {
                        counter = i;
                        maxDist = md[i];
                    }
                }
                if (maxDist > d2Cutoff)
                {
                    s = sOrig[counter];
                    // The matrix and the label list drop the same row, which keeps each remaining
                    // row paired with its original 1-based label.
                    local_dataMatrix = MatVec.get_Matrix_Minus_Row(n, p, counter, local_dataMatrix);
                    sOrig = MatVec.get_String_Index_Vector_Minus_Row(n, counter, sOrig);
                    --n;
                    d2Cutoff = Calc.D2_Cutoff_Max(n, p, CritAlpha);
                    obsStr = MatVec.get_String_Vector_with_Added_String(j, s, obsStr);
                    outMD_Vector = MatVec.get_Double_Vector_with_Added_Double(j, maxDist, outMD_Vector);
                    ++j;
                }
                else
                {
                    Done = true;
                }
            } while (!Done);
            return obsStr;
        }
#endregion
    }
}
