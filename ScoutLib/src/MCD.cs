/*
 * Estimates a robust location and scatter by the Minimum Covariance Determinant method, and
 * reweights that estimate. Public entry points pick h, the number of rows a candidate subset
 * keeps. They send data with more than one column to EvaluateMultivariate and a single column to
 * EvaluateUnivariate. Both paths draw many random starts and keep the nBest with the smallest
 * determinant or standard deviation. Each of those is then refined by repeated steps that
 * re-select the h rows nearest the current fit, and the best converged fit wins.
 * get_Scaled_MCD_S_Matrix and the derive_Final overloads then rescale the winning matrix by a
 * chi-square median ratio and recompute mean and covariance from 0/1 weights.
 */
using System;

namespace ScoutLib
    {
    public class MCD
        {
        /// <summary>
        /// Default entry point using h = (n + p + 1) / 2, 500 random starts, 10 kept candidates and
        /// search mode 1. For one column, the 1x1 matrix holds the converged standard deviation
        /// from EvaluateUnivariate, not its square. For p &lt; 1 both outputs are null.
        /// </summary>
        public static void Derive_MCD_Values(int n, int p, double[,] dataMatrix,
                                            out double[] MCD_Mean_Vector, out double[,] MCD_S_Matrix)
            {
            // Integer division floors: n = 20, p = 3 gives h = 24 / 2 = 12.
            int h = (n + p + 1) / 2;
            int nSets = 500;
            int nBest = 10;
            int[] hVector;

            if (p > 1)
                {
                EvaluateMultivariate(n, p, h, nSets, nBest, 1,
                    dataMatrix, out MCD_Mean_Vector, out MCD_S_Matrix, out hVector);

                return;
                }

            if (p == 1)
                {
                double MCD_Mean;
                double MCD_Sigma;
                // The univariate search takes a flat vector, so column 0 is copied out of the
                // matrix.
                double[] dataVector = new double[n];
                for (int i = 0; i < n; i++)
                    {
                    dataVector[i] = dataMatrix[i, 0];
                    }

                EvaluateUnivariate(n, h, nSets, nBest,
                    dataVector, out MCD_Mean, out MCD_Sigma, out hVector);

                MCD_Mean_Vector = new double[] { MCD_Mean };
                MCD_S_Matrix = new double[1, 1];
                MCD_S_Matrix[0, 0] = MCD_Sigma;

                return;
                }

            // Only p < 1 reaches here, and both outputs must still be assigned before returning.
            MCD_Mean_Vector = null;
            MCD_S_Matrix = null;

            return;
            }

        /// <summary>
        /// The h, nSets and nBest arguments are overwritten on entry, so the result depends only on
        /// n and dataVector: h = (n + 2) / 2, 500 starts and 10 kept candidates.
        /// </summary>
        public static void Derive_MCD_Values(int n, int h, int nSets, int nBest, 
                                            double[] dataVector,
                                            out double MCD_Mean, out double MCD_Sigma)
            {

            // For n = 9 this gives h = 11 / 2 = 5.
            h = (n + 2) / 2;
            nSets = 500;
            nBest = 10;
            int[] hVector = null;

            EvaluateUnivariate(n, h, nSets, nBest, 
                dataVector,
                out MCD_Mean, out MCD_Sigma, out hVector);
            }

        /// <summary>
        /// Full entry point. It also reports the breakdown value for the chosen h and lets the
        /// caller set the start count, kept count and search mode (ppCode). hVector returns the row
        /// indices of the winning h-subset. For p &lt; 1 every array output is null, but
        /// breakdown_value is still set.
        /// </summary>
        public static void Minimum_Covariance_Determinant(int n, int p,
                                                            int nSets, int nBest, int ppCode,
                                                            bool Pct_Flag, double User_Pct,
                                                            double[,] dataMatrix,
                                                            out double breakdown_value,
                                                            out double[] MCD_Mean_Vector,
                                                            out double[,] MCD_S_Matrix,
                                                            out int[] hVector)
            {
            int h;
            if (Pct_Flag) // % is specified
                {
                // The cast truncates n * User_Pct. With n = 10 and User_Pct = 0.75, h = 7, and the
                // fraction 7.5 - 7 is non-zero, so breakdown = (10 - 7) / 10 = 0.3. With User_Pct
                // = 0.5 the product is exactly 5, so the else branch gives (10 - 5 + 1) / 10 =
                // 0.6.
                h = (int)(n * User_Pct);
                if (Math.Abs(h - (n * User_Pct)) > 0.0)
                    {
                    breakdown_value = (double)(n - h) / n;
                    }
                else
                    {
                    breakdown_value = (double)(n - h + 1) / n;
                    }
                }
            else //default (n + p + 1)/2, floor integer division
                {
                // Examples: n = 10, p = 3 gives 14 / 2 = 7 with an even sum, so breakdown = (10 -
                // 7 + 1) / 10 = 0.4. n = 10, p = 2 gives 13 / 2 = 6 with an odd sum, so breakdown
                // = (10 - 6) / 10 = 0.4.
                h = (n + p + 1) / 2;
                if ((n + p + 1) % 2 == 0)
                    {
                    breakdown_value = (double)(n - h + 1) / n;
                    }
                else
                    {
                    breakdown_value = (double)(n - h) / n;
                    }
                }

            if (p > 1)
                {
                EvaluateMultivariate(n, p, h, nSets, nBest, ppCode,
                    dataMatrix, out MCD_Mean_Vector, out MCD_S_Matrix, out hVector);

                return;
                }

            if (p == 1)
                {
                double MCD_Mean;
                double MCD_Sigma;
                double[] dataVector = new double[n];
                for (int i = 0; i < n; i++)
                    {
                    dataVector[i] = dataMatrix[i, 0];
                    }

                EvaluateUnivariate(n, h, nSets, nBest, dataVector, out MCD_Mean, out MCD_Sigma, out hVector);

                MCD_Mean_Vector = new double[] { MCD_Mean };
                MCD_S_Matrix = new double[1, 1];
                MCD_S_Matrix[0, 0] = MCD_Sigma;

                return;
                }

            MCD_Mean_Vector = null;
            MCD_S_Matrix = null;
            hVector = null;

            return;
            }

        /// <summary>
        /// Builds nBest candidate index sets, either directly or, for large n, by merging
        /// candidates found on disjoint random blocks. Each candidate's first hh indices seed
        /// Multivariate_Converge. The converged fit with the smallest determinant fills the
        /// outputs.
        /// </summary>
        private static void EvaluateMultivariate(int n, int p, int h, int nSets, int nBest, int ppCode,
                                                double[,] dataMatrix,
                                                out double[] MCD_Mean_Vector, out double[,] MCD_S_Matrix, 
                                                out int[] hVector)
            {
            // Forces the random-start search when n or p is large, so mode 3, which walks every (p
            // + 1)-row combination, is only reached for n of at most 1500 and p of at most 9.
            if (n > 1500 || p > 9) ppCode = 1;

            int hh;
            int[,] bMat;
            // n equal to exactly 1500 takes the subsampling branch, with fak = 1500 / 1500 + 1 =
            // 2.
            if (n < 1500)
                {
                hh = h;

                //Find nBest best subsets of hh distinct points
                // More exhaustive approach - ppCode = 3
                // Otherwise default - ppCode = 1
                switch (ppCode)
                    {
                    case 1:
                        bMat = get_Best_Index_Vectors(n, p, hh, nSets, nBest, dataMatrix);
                        break;
                    case 2:
                        bMat = get_Best_Index_Vectors_Initial_hh(n, p, hh, nSets, nBest, dataMatrix);
                        break;
                    case 3:
                        bMat = get_Best_Index_Vectors_Initial_All(n, p, hh, nBest, dataMatrix);
                        break;
                    default:
                        bMat = get_Best_Index_Vectors(n, p, hh, nSets, nBest, dataMatrix);
                        break;
                    }
                }

            else
                {
                // For n = 3200: fak = 3200 / 1500 + 1 = 3, k_pnw = 10 * 3 = 30 candidate rows, hh
                // = h / 3, and each block holds m = 3200 / 3 = 1066 rows.
                int fak = (n / 1500 + 1);
                int k_pnw = nBest * fak;

                hh = h / fak;

                // temp has room for fak blocks of nBest rows, so the block loop below must fill at
                // most fak blocks.
                int[,] temp = new int[k_pnw, hh];
                int count = 0;
                int m = n / fak;

                int[] indexVec = MatVec.get_Index_Vector(n);
                int[] inVec;

                // Each pass draws m indices from the remaining pool indexVec and receives the
                // reduced pool back. The loop ends when the helper returns a null pool.
                do
                    {
                    inVec = MatVec.get_Random_Exclusive_Index_Vector(m, indexVec, out indexVec);

                    double[,] newMat = MatVec.get_Subset_Matrix_from_Matrix(n, p, inVec.Length, inVec, dataMatrix);
                    // Candidates are found on the block's own m-row matrix, so their indices are
                    // positions within the block.
                    int[,] itemp = get_Best_Index_Vectors(inVec.Length, p, hh, nSets, nBest, newMat);
                    for (int j = 0; j < nBest; j++)
                        {
                        for (int k = 0; k < hh; k++)
                            {
                            // Maps block positions back to rows of the full matrix through inVec,
                            // storing block count's nBest rows at offset count * nBest.
                            temp[count * nBest + j, k] = inVec[itemp[j, k]];
                            }
                        }

                    count++;
                    } while (indexVec != null);

                // Re-ranks all pooled hh-row candidates against the full data, extending each to h
                // rows and keeping the nBest lowest determinants.
                bMat = get_Best_Index_Vectors(n, p, h, hh, k_pnw, nBest, temp, dataMatrix);
                }

            MCD_Mean_Vector = new double[p];
            MCD_S_Matrix = new double[p, p];
            hVector = new int[h];

            // Starts at MaxValue so the first candidate that converges replaces it. A candidate
            // whose covariance fails returns MaxValue and never wins.
            double Det = double.MaxValue;

            //Find globally best
            for (int i = 0; i < nBest; i++)
                {
                // Only the first hh indices of each candidate row seed convergence. In the n <
                // 1500 branch, hh equals h.
                int[] hhVector = MatVec.get_Index_Vector_From_Index_Matrix(nBest, hh, i, bMat);

                double[] Xbar = null;
                double[,] dataa = MatVec.get_Subset_Matrix_from_Matrix(n, p, hh, hhVector, dataMatrix);
                double[,] SS = null;

                int[] inVector;
                double newDet = Multivariate_Converge(n, p, h, hh, 
                                        dataa, dataMatrix, out Xbar, out SS, out inVector);

                // A strictly smaller determinant is required, so on ties the earlier,
                // better-ranked candidate is kept.
                if (newDet < Det)
                    {
                    for (int j = 0; j < p; j++)
                        {
                        MCD_Mean_Vector[j] = Xbar[j];
                        for (int k = 0; k < p; k++)
                            {
                            MCD_S_Matrix[j, k] = SS[j, k];
                            }
                        Det = newDet;
                        }

                    for (int k = 0; k < h; k++)
                        {
                        hVector[k] = inVector[k];
                        }
                    }
                }

            return;
            }

        /// <summary>
        /// Draws p + 1 distinct random rows as an elementary start subset and returns their indices
        /// through inVec. It returns null when n &lt; p + 2, leaving room for at least one extra
        /// row to be added later.
        /// </summary>
        public static double[,] get_Initial_Random_Subset(int n, int p, double[,] dataMatrix, out int[] inVec)
            {
            if (n < p + 2)
                {
                inVec = null;
                return null;
                }

            int i, j;
            int pp = p + 1;

            double[,] subset = new double[pp, p];
            inVec = MatVec.get_Random_Index_Subset_Vector(pp, n);
            for (i = 0; i < pp; i++)
                {
                double[] rowVec = MatVec.get_Row_Vector_From_Matrix(n, p, inVec[i], dataMatrix);
                for (j = 0; j < p; j++)
                    {
                    subset[i, j] = rowVec[j];
                    }
                }

            return subset;
            }

        /// <summary>
        /// Same as the p + 1 overload but draws hh rows. The size guard still tests p + 2, not hh.
        /// </summary>
        public static double[,] get_Initial_Random_Subset(int n, int p, int hh, double[,] dataMatrix, out int[] inVec)
            {
            if (n < p + 2)
                {
                inVec = null;
                return null;
                }

            int i, j;

            double[,] subset = new double[hh, p];
            inVec = MatVec.get_Random_Index_Subset_Vector(hh, n);
            for (i = 0; i < hh; i++)
                {
                double[] rowVec = MatVec.get_Row_Vector_From_Matrix(n, p, inVec[i], dataMatrix);
                for (j = 0; j < p; j++)
                    {
                    subset[i, j] = rowVec[j];
                    }
                }

            return subset;
            }

        /// <summary>
        /// Returns a vector of length pp that keeps pVec's first pp - 1 indices in slots 1..pp-1
        /// and puts one new random index, not already present, in slot 0. Example: pVec = [4, 7,
        /// 2], pp = 4, n = 10 gives [r, 4, 7, 2] with r any of 0..9 except 4, 7 and 2. It returns
        /// null when n &lt;= pp, so there is never an attempt to draw from an exhausted range.
        /// </summary>
        public static int[] get_Random_Index_Vector_Plus_One(int n, int pp, int[] pVec)
            {
            if (n <= pp) return null;

            int i, j, val;
            int[] inVec = new int[pp];
            for (i = 1; i < pp; i++)
                {
                inVec[i] = pVec[i - 1];
                }

            bool go;
            // Rejection sampling: redraws until val matches none of the kept indices. Since n >
            // pp, a free index always exists.
            do
                {
                val = Utility.Rand().Next(n);
                go = false;
                for (j = 1; j < pp; j++)
                    {
                    if (val == inVec[j])
                        {
                        go = true; // rerandomize
                        }
                    }
                }
            while (go);

            inVec[0] = val;

            return inVec;
            }

        /// <summary>
        /// Grows a subset by one random new row, copying the pp chosen rows of dataMatrix into a pp
        /// x p matrix. It returns null when pVec or dataMatrix is null, or when no larger index
        /// vector can be formed.
        /// </summary>
        public static double[,] get_Random_Subset_Plus_Row(int n, int p, 
            int pp, int[] pVec, double[,] dataMatrix, out int[] inVec)
            {
            if (pVec == null || dataMatrix == null)
                {
                inVec = null;
                return null;
                }

            int i, j;

            double[,] subset = new double[pp, p];
            inVec = get_Random_Index_Vector_Plus_One(n, pp, pVec);
            if (inVec == null) return null;
            for (i = 0; i < pp; i++)
                {
                double[] rowVec = MatVec.get_Row_Vector_From_Matrix(n, p, inVec[i], dataMatrix);
                for (j = 0; j < p; j++)
                    {
                    subset[i, j] = rowVec[j];
                    }
                }

            return subset;
            }

        /// <summary>
        /// Computes the distance of every row from the mean and covariance of a random (p + 1)-row
        /// start. If that covariance comes back null, rows are added one at a time until a
        /// covariance is obtained or the subset reaches n rows. It returns null when growth fails
        /// or the subset reaches n rows.
        /// </summary>
        private static double[] get_Initial_MCD_Mahalanobis_Distances_Vector(int n, int p, double[,] dataMatrix)
            {
            int pp = p + 1;
            int[] inSub = null;
            bool singular;

            double[,] newData = get_Initial_Random_Subset(n, p, dataMatrix, out inSub);
            double[,] newS = MatVec.get_Covariance_S_Matrix(pp, p, newData, out singular);

            // Each retry keeps the earlier rows and adds one, so the start stays nested rather
            // than being redrawn.
            if (newS == null)
                {
                do
                    {
                    pp++;

                    newData = get_Random_Subset_Plus_Row(n, p, pp, inSub, dataMatrix, out inSub);
                    if (newData == null) return null;
                    newS = MatVec.get_Covariance_S_Matrix(pp, p, newData, out singular);
                    }
                while (newS == null && pp < n);
                }

            // A start that had to grow to all n rows is rejected rather than used.
            if (n <= pp) return null;

            double[] XBar = MatVec.get_Mean_Vector(pp, p, newData);
            double[] mVec = MatVec.get_Mahalanobis_Distances_Vector(n, p, XBar, dataMatrix,
                                                newS, out singular);

            return mVec;
            }

        /// <summary>
        /// Same growth and rejection logic as the (p + 1)-row version, but the start begins with h
        /// random rows.
        /// </summary>
        private static double[] get_Initial_MCD_Mahalanobis_Distances_Vector(int n, int p, int h, double[,] dataMatrix)
            {
            int pp = h;
            int[] inSub = null;
            bool singular;

            double[,] newData = get_Initial_Random_Subset(n, p, pp, dataMatrix, out inSub);
            double[,] newS = MatVec.get_Covariance_S_Matrix(pp, p, newData, out singular);

            if (newS == null)
                {
                do
                    {
                    pp++;

                    newData = get_Random_Subset_Plus_Row(n, p, pp, inSub, dataMatrix, out inSub);
                    if (newData == null) return null;
                    newS = MatVec.get_Covariance_S_Matrix(pp, p, newData, out singular);
                    }
                while (newS == null && pp < n);
                }

            if (n <= pp) return null;

            double[] XBar = MatVec.get_Mean_Vector(pp, p, newData);
            double[] mVec = MatVec.get_Mahalanobis_Distances_Vector(n, p, XBar, dataMatrix,
                                                newS, out singular);

            return mVec;
            }

        /// <summary>
        /// One concentration step: takes the h rows ordered first on MD, fits their mean and
        /// h-subset covariance, and returns every row's distance to that fit. It returns null when
        /// that covariance is null, and the caller treats that as a failed start.
        /// </summary>
        public static double[] get_MCD_MDs_Vector_Using_Best_H_Rows(int n, int p, int h,
                                            double[] MD, double[,] dataMatrix, out bool SingularFlag)
            {
            int[] index = MatVec.get_Index_Vector_Ordered_On_Data(n, MD);
            double[,] newData = MatVec.get_Subset_Matrix_from_Matrix(n, p, h, index, dataMatrix);
            double[,] newS = MatVec.get_MCD_H_Covariance_S_Matrix(h, p, newData, out SingularFlag);
            if (newS == null) return null;

            double[] XBar = MatVec.get_Mean_Vector(h, p, newData);
            double[] mVec = MatVec.get_Mahalanobis_Distances_Vector(n, p, XBar, dataMatrix,
                                                newS, out SingularFlag);

            return mVec;
            }

        /// <summary>
        /// Distances of all n rows to the mean and covariance of a given hh-row subset. It returns
        /// null when the covariance is null.
        /// </summary>
        private static double[] get_MCD_MDs_Vector_Using_Subset_Data(int n, int p, int hh,
                                            double[,] subsetData, double[,] dataMatrix, out bool SingularFlag)
            {
            double[,] newS = MatVec.get_MCD_H_Covariance_S_Matrix(hh, p, subsetData, out SingularFlag);
            if (newS == null) return null;

            double[] XBar = MatVec.get_Mean_Vector(hh, p, subsetData);
            double[] mVec = MatVec.get_Mahalanobis_Distances_Vector(n, p, XBar, dataMatrix,
                                                newS, out SingularFlag);

            return mVec;
            }

        /// <summary>
        /// Random-start search: for each of nSets starts, it takes initial distances, applies two
        /// concentration steps, and scores the h nearest rows by their covariance determinant. A
        /// failed start keeps MaxValue and an all-zero row in bMat, so it orders last. The rows of
        /// the nBest lowest scores are returned as an nBest x h matrix.
        /// </summary>
        private static int[,] get_Best_Index_Vectors(int n, int p, int h, int nSets, int nBest, 
                                                     double[,] dataMatrix)
            {
            int i;
            int j;
            bool singular;

            int[,] bMat = new int[nSets, h];
            double[] dVec = new double[nSets];

            for (i = 0; i < nSets; i++)
                {
                //Initial p + 1 points, mahal dist based on these
                double[] imdVec = get_Initial_MCD_Mahalanobis_Distances_Vector(n, p, dataMatrix);
                if (imdVec == null)
                    {
                    dVec[i] = double.MaxValue;
                    continue;
                    }

                //new mahal dist based on best h
                double [] updMD = get_MCD_MDs_Vector_Using_Best_H_Rows(n, p, h, imdVec, dataMatrix, out singular);
                if (updMD == null)
                    {
                    dVec[i] = double.MaxValue;
                    continue;
                    }

                // The second concentration step starts from the first step's distances. The h rows
                // it ranks nearest are then scored below.
                double[] updMD1 = get_MCD_MDs_Vector_Using_Best_H_Rows(n, p, h, updMD, dataMatrix, out singular);
                if (updMD1 == null)
                    {
                    dVec[i] = double.MaxValue;
                    continue;
                    }

                // The first h entries of this ordering are the rows whose determinant becomes this
                // start's score.
                int[] index = MatVec.get_Ordered_Index_Vector_From_Data_Vector(n, updMD1);
                double[,] newData = MatVec.get_Subset_Matrix_from_Matrix(n, p, h, index, dataMatrix);

                double[,] newS = MatVec.get_MCD_H_Covariance_S_Matrix(h, p, newData, out singular);
                if (newS == null)
                    {
                    dVec[i] = double.MaxValue;
                    continue;
                    }

                dVec[i] = MatVec.calc_Determinant(newS);
                for (j = 0; j < h; j++)
                    {
                    bMat[i, j] = index[j];
                    }
                }

            //Sort dVec
            int[] dIndex = MatVec.get_Ordered_Index_Vector_From_Data_Vector(nSets, dVec);

            // assume that Utility.nBEST <= Utility.nSETS
            int[,] nbMat = new int[nBest, h];

            // dIndex[i] is the start with the i-th position in the determinant ordering, so row i
            // of nbMat holds that start's h indices. nBest must not exceed nSets.
            for (i = 0; i < nBest; i++)
                {
                MatVec.get_Index_Vector_From_Index_Matrix(nSets, h, dIndex[i], bMat);
                for (j = 0; j < h; j++)
                    {
                    nbMat[i, j] = bMat[dIndex[i], j];
                    }
                }

            return nbMat;
            }

        /// <summary>
        /// Exhaustive search: every (p + 1)-row combination, as produced in turn by
        /// LMS.get_Next_All_Combinations, is used as a start and refined like a random start. A
        /// running list of the nBest smallest determinants is kept in ascending order by insertion.
        /// Slots never filled keep MaxValue and all-zero indices.
        /// </summary>
        private static int[,] get_Best_Index_Vectors_Initial_All(int n, int p, int h, int nBest, double[,] dataMatrix)
            {
            int i;
            int j;
            int k;

            int ibest = 0;

            int pp = p + 1;
            // nk is the count of (p + 1)-row combinations of n rows, which grows fast. This is why
            // EvaluateMultivariate falls back to mode 1 for large n or p.
            int nk = LMS.calc_Choose(n, pp);

            int[,] bMat = new int[nBest, h];
            bool foundFlag;
            bool singular;
            double val;
            double[] dVec = new double[nBest];
            int[] xx = null;

            for (i = 0; i < nBest; i++)
                {
                dVec[i] = double.MaxValue;
                }

            for (i = 0; i < nk; i++)
                {
                //Initial p + 1 points, mahal dist based on these
                xx = LMS.get_Next_All_Combinations(n, p, xx);
                double[,] newdata = MatVec.get_Subset_Matrix_from_Matrix(n, p, pp, xx, dataMatrix);
                double[,] newS = MatVec.get_Covariance_S_Matrix(pp, p, newdata, out singular);
                double[] newmeans = MatVec.get_Mean_Vector(pp, p, newdata);
                double[] imdVec = MatVec.get_Mahalanobis_Distances_Vector(n, p, newmeans, dataMatrix, newS, out singular);
                if (imdVec == null)
                    {
                    continue;
                    }

                //new mahal dist based on best h
                double[] updMD = get_MCD_MDs_Vector_Using_Best_H_Rows(n, p, h, imdVec, dataMatrix, out singular);
                if (updMD == null)
                    {
                    continue;
                    }

                double[] updMD1 = get_MCD_MDs_Vector_Using_Best_H_Rows(n, p, h, updMD, dataMatrix, out singular);
                if (updMD1 == null)
                    {
                    continue;
                    }

                int[] index = MatVec.get_Ordered_Index_Vector_From_Data_Vector(n, updMD1);
                double[,] newData = MatVec.get_Subset_Matrix_from_Matrix(n, p, h, index, dataMatrix);
                double[,] newS1 = MatVec.get_MCD_H_Covariance_S_Matrix(h, p, newData, out singular);
                if (newS1 == null)
                    {
                    continue;
                    }

                val = MatVec.calc_Determinant(newS1);

                //Search among nBest
                foundFlag = false;
                // Finds the first slot whose stored determinant exceeds val. Equal values do not
                // displace, so earlier combinations win ties.
                for (j = 0; j < nBest; j++)
                    {
                    if (val < dVec[j])
                        {
                        //Shift
                        foundFlag = true;
                        ibest = j;
                        break;
                        }
                    }

                if (foundFlag) //SHIFT
                    {
                    // Shifts slots ibest..nBest-2 down by one and drops the last. Example with
                    // nBest = 4, dVec = [1, 3, 5, Max] and val = 2: ibest = 1, and after the shift
                    // and insert dVec = [1, 2, 3, 5].
                    for (j = (nBest - 1); j > 0 && j > ibest; j--)
                        {
                        dVec[j] = dVec[j - 1];
                        for (k = 0; k < h; k++)
                            {
                            bMat[j, k] = bMat[j - 1, k];
                            }
                        }

                    //Insert index vector and det into best
                    dVec[ibest] = val;
                    for (k = 0; k < h; k++)
                        {
                        bMat[ibest, k] = index[k];
                        }
                    }
                }

            // The insertion already keeps dVec ascending, so this reordering mainly normalises
            // ties.
            int[] bIndex = MatVec.get_Ordered_Index_Vector_From_Data_Vector(nBest, dVec);

            // assume that Utility.nBEST <= Utility.nSETS
            int[,] nbMat = new int[nBest, h];

            for (i = 0; i < nBest; i++)
                {
                MatVec.get_Index_Vector_From_Index_Matrix(nBest, h, bIndex[i], bMat);
                for (j = 0; j < h; j++)
                    {
                    nbMat[i, j] = bMat[bIndex[i], j];
                    }
                }

            return nbMat;
            }

        /// <summary>
        /// Same as the random-start search, except each start is a random h-row subset, grown if
        /// its covariance is null, instead of p + 1 rows.
        /// </summary>
        private static int[,] get_Best_Index_Vectors_Initial_hh(int n, int p, int h, int nSets, int nBest,
                                            double[,] dataMatrix)
            {
            int i;
            int j;
            bool singular;

            int[,] bMat = new int[nSets, h];
            double[] dVec = new double[nSets];

            // Each pass is independent. A failed start scores MaxValue and keeps an all-zero index
            // row.
            for (i = 0; i < nSets; i++)
                {
                //Initial hh points, mahal dist based on these
                double[] imdVec = get_Initial_MCD_Mahalanobis_Distances_Vector(n, p, h, dataMatrix);
                if (imdVec == null)
                    {
                    dVec[i] = double.MaxValue;
                    continue;
                    }

                //new mahal dist based on best h
                double[] updMD = get_MCD_MDs_Vector_Using_Best_H_Rows(n, p, h, imdVec, dataMatrix, out singular);
                if (updMD == null)
                    {
                    dVec[i] = double.MaxValue;
                    continue;
                    }

                double[] updMD1 = get_MCD_MDs_Vector_Using_Best_H_Rows(n, p, h, updMD, dataMatrix, out singular);
                if (updMD1 == null)
                    {
                    dVec[i] = double.MaxValue;
                    continue;
                    }

                int[] index = MatVec.get_Ordered_Index_Vector_From_Data_Vector(n, updMD1);
                double[,] newData = MatVec.get_Subset_Matrix_from_Matrix(n, p, h, index, dataMatrix);

                double[,] newS = MatVec.get_MCD_H_Covariance_S_Matrix(h, p, newData, out singular);
                if (newS == null)
                    {
                    dVec[i] = double.MaxValue;
                    continue;
                    }

                dVec[i] = MatVec.calc_Determinant(newS);
                for (j = 0; j < h; j++)
                    {
                    bMat[i, j] = index[j];
                    }
                }

            //Sort dVec
            int[] dIndex = MatVec.get_Ordered_Index_Vector_From_Data_Vector(nSets, dVec);

            // assume that Utility.nBEST <= Utility.nSETS
            int[,] nbMat = new int[nBest, h];

            for (i = 0; i < nBest; i++)
                {
                MatVec.get_Index_Vector_From_Index_Matrix(nSets, h, dIndex[i], bMat);
                for (j = 0; j < h; j++)
                    {
                    nbMat[i, j] = bMat[dIndex[i], j];
                    }
                }

            return nbMat;
            }

        //Best hh
        private static int[,] get_Best_Index_Vectors(int n, int p, int h, int hh, int nk, int nBest,
                                                    int[,] bMat, double[,] dataMatrix)
            {
            // Re-ranks nk supplied candidates, each given as the first hh indices of a row of
            // bMat. Each is fitted directly, put through two h-row concentration steps and scored
            // by determinant. The nBest lowest-scoring h-row index sets are returned.
            int i;
            int j;
            bool singular;

            int[,] bestMat = new int[nk, h];
            double[] dVec = new double[nk];

            for (i = 0; i < nk; i++)
                {
                //Initial hh points, mahal dist based on these
                int[] ivec = MatVec.get_Index_Vector_From_Index_Matrix(nk, hh, i, bMat);
                // Rows are looked up in the full dataMatrix, so bMat must hold full-data indices,
                // as the merged blocks do.
                double[,] newData = MatVec.get_Subset_Matrix_from_Matrix(n, p, hh, ivec, dataMatrix);
                // As in the other searches, a candidate with a singular covariance gets MaxValue
                // and is skipped.
                double[] imdVec = get_MCD_MDs_Vector_Using_Subset_Data(n, p, hh, newData, dataMatrix, out singular);
                if (imdVec == null)
                    {
                    dVec[i] = double.MaxValue;
                    continue;
                    }

                //new mahal dist based on best h
                double[] updMD = get_MCD_MDs_Vector_Using_Best_H_Rows(n, p, h, imdVec, dataMatrix, out singular);
                if (updMD == null)
                    {
                    dVec[i] = double.MaxValue;
                    continue;
                    }

                double[] updMD1 = get_MCD_MDs_Vector_Using_Best_H_Rows(n, p, h, updMD, dataMatrix, out singular);
                if (updMD1 == null)
                    {
                    dVec[i] = double.MaxValue;
                    continue;
                    }

                int[] index = MatVec.get_Ordered_Index_Vector_From_Data_Vector(n, updMD1);
                double[,] newData2 = MatVec.get_Subset_Matrix_from_Matrix(n, p, h, index, dataMatrix);

                double[,] newS = MatVec.get_MCD_H_Covariance_S_Matrix(h, p, newData2, out singular);
                if (newS == null)
                    {
                    dVec[i] = double.MaxValue;
                    continue;
                    }

                // Scores and indices are stored at the same position i so that the reordering
                // below keeps them paired.
                dVec[i] = MatVec.calc_Determinant(newS);
                for (j = 0; j < h; j++)
                    {
                    bestMat[i, j] = index[j];
                    }
                }

            //Sort dVec
            int[] dIndex = MatVec.get_Ordered_Index_Vector_From_Data_Vector(nk, dVec);

            // assume that Utility.nBEST <= Utility.nSETS
            int[,] nbMat = new int[nBest, h];

            for (i = 0; i < nBest; i++)
                {
                MatVec.get_Index_Vector_From_Index_Matrix(nk, h, dIndex[i], bestMat);
                for (j = 0; j < h; j++)
                    {
                    nbMat[i, j] = bestMat[dIndex[i], j];
                    }
                }

            return nbMat;
            }

        /// <summary>
        /// Concentration loop: starting from the mean and covariance of the hh seed rows, it
        /// repeatedly ranks all n rows by distance, refits on the h nearest and recomputes the
        /// determinant. It stops once the determinant changes by at most 1e-6. It returns that
        /// determinant and the chosen h indices, or MaxValue with a null hVector if a covariance
        /// comes back null.
        /// </summary>
        private static double Multivariate_Converge(int n, int p, int h, int hh,
                                                double[,] data, double[,] dataMatrix,
                                                out double[] Xbar, out double[,] Sb, out int[] hVector)
            {
            double Det = double.MaxValue;
            double oldDet = double.MaxValue;

            int[] iVec;

            bool singular;
            Xbar = MatVec.get_Mean_Vector(hh, p, data);
            Sb = MatVec.get_MCD_H_Covariance_S_Matrix(hh, p, data, out singular);
            double dd = MatVec.calc_Determinant(Sb);

            hVector = null;

            if (Sb == null) return double.MaxValue;

            // Det starts at MaxValue, so the first pass always differs from it and at least two
            // passes run.
            do
                {
                // A fresh identity index vector each pass, so the sort reorders it alongside the
                // distances and iVec[j] ends as the row with the j-th entry in distance order.
                iVec = MatVec.get_Index_Vector(n);
                double[] dVec = MatVec.get_Mahalanobis_Distances_Vector(n, p, 
                                    Xbar, dataMatrix, Sb, out singular);

                //index sort
                Sort.DataIndexSort(0, n - 1, dVec, iVec);

                // From here on subsets have h rows, even when the seed had only hh.
                data = MatVec.get_Subset_Matrix_from_Matrix(n, p, h, iVec, dataMatrix);
                Xbar = MatVec.get_Mean_Vector(h, p, data);
                Sb = MatVec.get_MCD_H_Covariance_S_Matrix(h, p, data, out singular);
                if (Sb == null) return double.MaxValue;

                oldDet = Det;
                Det = MatVec.calc_Determinant(Sb);
                }
            while (Math.Abs(oldDet - Det) > 1e-6);

            hVector = new int[h];
            for (int j = 0; j < h; j++)
                {
                hVector[j] = iVec[j];
                }

            return Det;
            }

        /// <summary>
        /// Turns squared distances into hard 0/1 weights: a row gets 1 when the square root of its
        /// distance is at most the square root of calc_MCD_Chi_Quantile(p), and 0 otherwise.
        /// Because both sides are square-rooted, this is the same as comparing the distance
        /// directly against the quantile.
        /// </summary>
        public static double[] get_MCD_Weights(int n, int p, double[] MCD_Distances)
            {
            double[] wts = new double[n];
            double ChiV = Math.Sqrt(calc_MCD_Chi_Quantile(p));
            for (int i = 0; i < n; i++)
                {
                if (Math.Sqrt(MCD_Distances[i]) <= ChiV)
                    {
                    wts[i] = 1.0;
                    }
                else
                    {
                    wts[i] = 0.0;
                    }
                }

            return wts;
            }

        /// <summary>
        /// returns a tabulated value approximating the chi-square quantile
        /// for df = 0..50; NaN otherwise.
        /// </summary>
        /// <param name="df"></param>
        /// <returns></returns>
        public static double calc_Bob_Chi_Quantile(int df)
            {
            // Out-of-range degrees of freedom return NaN instead of indexing past the 51-entry
            // table.
            if (df < 0 || (df > 50)) // chi-square quantiles above df=50 are not approximated
                {
                return double.NaN;
                }

            double[] val = new double[]{0.0000000,   5.02389,   7.37776,   9.34840,  11.14330,  12.83250,  14.44940,  16.01280,
                                        17.53460,  19.02280,  20.48310,  21.92000,  23.33700,  24.73600,  26.11900,  27.48800,
                                        28.84500,  30.19100,  31.52600,  32.85200,  34.17000,  35.47900,  36.78100,  38.07600,
                                        39.36400,  40.64600,  41.92300,  43.19400,  44.46100,  45.72200,  46.97900,  48.23200,
                                        49.48100,  50.72500,  51.96600,  53.20300,  54.43700,  55.66800,  56.89600,  58.12000,
                                        59.34200,  60.56100,  61.77700,  62.99000,  64.20100,  65.41000,  66.61700,  67.82100,
                                        69.02200,  70.22200,  71.42000};

            // Index df picks the entry directly, so df = 0 returns the first entry.
            return val[df];
            }

        /// <summary>
        /// Returns a tabulated value for df = 0..50, or NaN otherwise.
        /// </summary>
        public static double calc_Bob_Chi_Median(int df)
            {
            if (df < 0 || (df > 50)) // chi-square medians above df=50 are not approximated
                {
                return double.NaN;
                }

            // 51 entries indexed directly by df.
            double[] val = new double[] { 0.0, 0.454937, 1.38629, 2.36597, 3.35670, 4.35146, 5.34812, 6.34581, 7.34412,
                                        8.34283, 9.34182, 10.34000, 11.34000, 12.34000, 13.34000, 14.34000, 15.34000,
                                        16.34000, 17.34000, 18.34000, 19.34000, 20.34000, 21.34000, 22.34000, 23.34000,
                                        24.34000, 25.34000, 26.34000, 27.34000, 28.34000, 29.34000, 30.34000, 31.34000,
                                        32.34000, 33.34000, 34.34000, 35.34000, 36.34000, 37.34000, 38.34000, 39.34000,
                                        40.34000, 41.34000, 42.34000, 43.34000, 44.34000, 45.34000, 46.34000, 47.33000,
                                        48.33000, 49.33000};

            return val[df];
            }

        /// <summary>
        /// Chi-square median from Calc.Chi_Quantile at probability .5. df of zero or below returns
        /// NaN.
        /// </summary>
        public static double calc_MCD_Chi_Median(int df)
            {
            if (df <= 0)
                {
                return double.NaN;
                }

            return Calc.Chi_Quantile(df, .5);
            }

        /// <summary>
        /// Chi-square value from Calc.Chi_Quantile at probability .025. get_MCD_Weights uses it as
        /// the weighting cutoff, and df of zero or below returns NaN.
        /// </summary>
        public static double calc_MCD_Chi_Quantile(int df)
            {
            if (df <= 0)
                {
                return double.NaN;
                }

            return Calc.Chi_Quantile(df, .025);
            }

        /// <summary>
        /// Rescales the MCD scatter matrix so that the median of its squared distances matches the
        /// chi-square median for p degrees of freedom. It also returns that median and the scaling
        /// factor.
        /// </summary>
        public static double[,] get_Scaled_MCD_S_Matrix(int n, int p, double[] MCD_Mean, 
            double[,] MCD_S_Matrix, double[,] dataMatrix, out double MCD_Median, out double Scaler_Value)
            {
            bool singular;
            double[] MCD_Distances = MatVec.get_Mahalanobis_Distances_Vector(
                    n, p, MCD_Mean, dataMatrix, MCD_S_Matrix, out singular);
            MCD_Median = GStat.calc_Median(n, MCD_Distances);
            // Example: a median distance of 3.0 and a chi-square median of 1.5 give Scaler_Value =
            // 2.0, doubling every entry of the matrix. For p <= 0 the chi median is NaN, so the
            // scaled matrix becomes NaN.
            Scaler_Value = MCD_Median / calc_MCD_Chi_Median(p);

            return MatVec.get_Scaler_Times_Matrix_Matrix(p, p, Scaler_Value, MCD_S_Matrix);
            }

        /// <summary>
        /// Univariate shortcut with h = (n + 2) / 2, 500 starts and 10 kept candidates.
        /// </summary>
        public static void Derive_MCD_Values(int n, double[] dataVector, 
                                            out double MCD_Mean, out double MCD_Sigma)
            {
            int h = (n + 2) / 2;
            int[] hVector;

            EvaluateUnivariate(n, h, 500, 10, dataVector, out MCD_Mean, out MCD_Sigma, out hVector);
            }

        /// <summary>
        /// Runs the full univariate search and returns only the mean, so calling this and
        /// calc_MCD_Sigma separately runs two independent random searches.
        /// </summary>
        public static double calc_MCD_Mean(int n, double[] dataVector)
            {
            int h = (n + 2) / 2;
            int[] hVector;

            double MCD_Mean;
            double MCD_Sigma;

            EvaluateUnivariate(n, h, 500, 10, dataVector, out MCD_Mean, out MCD_Sigma, out hVector);
            return MCD_Mean;
            }

        /// <summary>
        /// Same search as calc_MCD_Mean but returns the standard deviation. Random starts mean a
        /// separate call may converge to a different subset.
        /// </summary>
        public static double calc_MCD_Sigma(int n, double[] dataVector)
            {
            int h = (n + 2) / 2;
            int[] hVector;

            double MCD_Mean;
            double MCD_Sigma;

            EvaluateUnivariate(n, h, 500, 10, dataVector, out MCD_Mean, out MCD_Sigma, out hVector);
            return MCD_Sigma;
            }

        /// <summary>
        /// Univariate MCD: picks nBest random h-subsets with the smallest standard deviations and
        /// converges each. It keeps the converged fit with the smallest standard deviation and
        /// records that fit's h row indices in hVector.
        /// </summary>
        private static void EvaluateUnivariate(int n, int h, int nSets, int nBest, double[] dataVector,
                                                out double MCD_Mean, out double MCD_Sigma, out int[] hVector)
            {
            // MaxValue makes the first converged candidate always replace these. They stay
            // MaxValue only if every sigma is MaxValue or NaN.
            MCD_Mean = MCD_Sigma = double.MaxValue;

            hVector = new int[h];

            double Mean;
            double Sigma;

            double[] Means;
            double[] Sigmas;

            //Find nBest best subsets of h distinct points
            Univariate_Best(n, h, nSets, nBest, dataVector, out Means, out Sigmas);

            //Find globally best
            for (int i = 0; i < nBest; i++)
                {
                int[] iVec;
                Sigma = Univariate_Converge(n, h, Means[i], Sigmas[i], 
                    dataVector, out Mean, out iVec);
                // A strict less-than test keeps the earlier candidate on ties. NaN sigmas never
                // win.
                if (Sigma < MCD_Sigma)
                    {
                    MCD_Sigma = Sigma;
                    MCD_Mean = Mean;
                    for (int j = 0; j < h; j++)
                        {
                        hVector[j] = iVec[j];
                        }
                    }
                }

            return;
            }

        /// <summary>
        /// Draws nSets random h-row subsets and computes each one's mean and standard deviation.
        /// Sort.dualsort orders the pairs on Sigmas, carrying Means along. The first nBest pairs
        /// are returned, so nBest must not exceed nSets.
        /// </summary>
        private static void Univariate_Best(int n, int h, int nSets, int nBest, double[] dataVector,
                                        out double[] Best_Means, out double[] Best_Sigmas)
            {
            //h distinct points

            double[] Means = new double[nSets];
            double[] Sigmas = new double[nSets];
            for (int i = 0; i < nSets; i++)
                {
                int[] jVec = MatVec.get_Random_Index_Subset_Vector(h, n);
                double[] iVec = MatVec.get_Subset_Vector_From_Vector(n, h, jVec, dataVector);

                Means[i] = GStat.calc_Mean(h, iVec);
                Sigmas[i] = GStat.calc_Standard_Deviation(h, Means[i], iVec);
                }

            // Sorting both arrays together keeps each mean paired with its own standard deviation.
            Sort.dualsort(0, nSets - 1, Sigmas, Means);

            Best_Means = new double[nBest];
            Best_Sigmas = new double[nBest];
            for (int i = 0; i < nBest; i++)
                {
                Best_Means[i] = Means[i];
                Best_Sigmas[i] = Sigmas[i];
                }
            }

        /// <summary>
        /// Univariate concentration: repeatedly takes the h values nearest the current mean in
        /// standardised squared distance and recomputes mean and standard deviation. It stops when
        /// sigma changes by at most 1e-6 or after 10000 passes, and returns the final sigma with
        /// the chosen h indices.
        /// </summary>
        private static double Univariate_Converge(int n, int h, double iMean, double iSigma, double[] dataVector, 
                                                 out double cMean, out int[] hVector)
            {
            int count = 0;

            int[] nVec;
            double SigmaOld;

            double cSigma = iSigma;
            cMean = iMean;

            // count caps the loop at 10000 passes, so a sigma that keeps oscillating still
            // terminates.
            do
                {
                count++;
                SigmaOld = cSigma;

                double[] mVec;
                Univariate_Mahalanobis_Distances(n, cMean, cSigma, dataVector, out nVec, out mVec);

                //Retain best h distances -> new subset
                double[] newV = MatVec.get_Subset_Vector_From_Vector(n, h, nVec, dataVector);

                cMean = GStat.calc_Mean(h, newV);
                // This overload is called without the mean, unlike Univariate_Best, which passes
                // it in.
                cSigma = GStat.calc_Standard_Deviation(h, newV);
                }
            while (Math.Abs(cSigma - SigmaOld) > 1e-6 && count < 10000);

            hVector = new int[h];
            for (int i = 0; i < h; i++)
                {
                hVector[i] = nVec[i];
                }

            return cSigma;
            }

        /// <summary>
        /// Computes (x - mean)^2 / sigma^2 for every value and sorts the distances together with an
        /// identity index vector, so nVector lists rows from nearest to farthest as ordered by
        /// Sort.DataIndexSort.
        /// </summary>
        private static void Univariate_Mahalanobis_Distances(int n, double MCD_Mean, double MCD_Sigma, 
                                        double[] dataVector, out int[] nVector, out double[] MD_Vector)
            {
            // With sigma = 0 the double division yields Infinity, or NaN for values equal to the
            // mean.
            double vv = MCD_Sigma * MCD_Sigma;

            nVector = MatVec.get_Index_Vector(n);
            MD_Vector = new double[n];
            for (int i = 0; i < n; i++)
                {
                // Example: x = 5, mean = 3, sigma = 2 gives (2^2) / 4 = 1.
                MD_Vector[i] = Math.Pow(dataVector[i] - MCD_Mean, 2.0) / vv;
                }

            Sort.DataIndexSort(0, n - 1, MD_Vector, nVector);

            return;
            }

        /// <summary>
        /// Reweighting step: rescales the MCD matrix, computes each row's distance to the MCD mean
        /// under it and weights rows 0/1 by the chi-square cutoff. It recomputes the mean and
        /// covariance from the rows weighted 1. SingularFlag reports the distance computation's
        /// flag.
        /// </summary>
        public static void derive_Final_MCD_Reweighted_Mean_Vector_And_Covariance_S_Matrix(
                int n, int p, double[] MCD_Mean_Vector, double[,] MCD_S_Matrix, double[,] dataMatrix,
                out double[] Final_Reweighted_MCD_MV, out double[,] Final_Reweighted_MCD_S, out bool SingularFlag)
            {
            double MCD_Median;
            double Scaler_Value;
            // The scaling factor and median are computed but only the scaled matrix is used
            // afterwards.
            double[,] MCD_SS = get_Scaled_MCD_S_Matrix(n, p, MCD_Mean_Vector, MCD_S_Matrix, 
                                                            dataMatrix, out MCD_Median, out Scaler_Value);

            // derive mahaldistvector based on mcd mean vectder and SS
            double[] MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, MCD_Mean_Vector, dataMatrix, MCD_SS, out SingularFlag);

            

            //Set new weights to 1 for each d_i <= sqrt(Chi-square quantile for p) or 0 otherwise
            double[] wts = get_MCD_Weights(n, p, MD);

            //Derive mean vector by weights
            Final_Reweighted_MCD_MV = MatVec.get_Weighted_Mean_Vector(n, p, wts, dataMatrix);

            //Derive S matrix by weights
            Final_Reweighted_MCD_S = MatVec.get_Weighted_Covariance_Matrix(n, p, wts, dataMatrix);
            }

        /// <summary>
        /// Same reweighting as the overload above, but also returns the 0/1 weight per row so
        /// callers can see which rows were kept.
        /// </summary>
        public static void derive_Final_MCD_Reweighted_Mean_Vector_And_Covariance_S_Matrix(int n, int p, double[] MCD_Mean_Vector,
               double[,] MCD_S_Matrix,  double[,] dataMatrix, out double[]wts, 
               out double[] Final_Reweighted_MCD_MV, out double[,] Final_Reweighted_MCD_S, out bool SingularFlag)
        {
            double MCD_Median;
            double Scaler_Value;
            double[,] MCD_SS = get_Scaled_MCD_S_Matrix(n, p, MCD_Mean_Vector, MCD_S_Matrix,
                                                            dataMatrix, out MCD_Median, out Scaler_Value);

            // derive mahaldistvector based on mcd mean vectder and SS
            double[] MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, MCD_Mean_Vector, dataMatrix, MCD_SS, out SingularFlag);

            //Set new weights to 1 for each d_i <= sqrt(Chi-square quantile for p) or 0 otherwise
            wts = get_MCD_Weights(n, p, MD);

            //Derive mean vector by weights
            Final_Reweighted_MCD_MV = MatVec.get_Weighted_Mean_Vector(n, p, wts, dataMatrix);

            //Derive S matrix by weights
            Final_Reweighted_MCD_S = MatVec.get_Weighted_Covariance_Matrix(n, p, wts, dataMatrix);
        }
        }
    }
