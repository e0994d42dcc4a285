/*
 * Runs discriminant analysis on an nn by pp data matrix whose rows are labelled by a parallel
 * GroupVector. Classical and robust builders make the pooled, between-groups and within-groups
 * matrices, which feed three rules: a Fisher nearest-mean rule in discriminant space, a linear
 * rule and a quadratic rule. Each rule has a whole-sample version and a per-row version that
 * scores one row from precomputed parts. The validation drivers subset or resample the rows,
 * refit, and tally correct and incorrect labels. The Fisher path runs in a fixed order: pooled
 * matrix, B, W, W^-1 B, eigen decomposition, Fisher_Prediction, then calc_Fisher_Predicted_Group.
 * Failures come back as out flags and null results, and callers check them after each step.
 */
using System;

namespace ScoutLib
{
    /// <summary>
    /// Every member is static and the class has no fields, so each call depends only on its
    /// arguments. Fitted parts such as group means, inverse covariances and log priors pass between
    /// the fit step and the per-row scoring step only through return values and out parameters, so
    /// the caller must keep them.
    /// </summary>
    public class DA
    {
        /// <summary>
        /// Builds the pooled within-group covariance: each group's sample covariance is scaled back
        /// by (n_k - 1), the results are summed, and the sum is divided by (nn - g). Example:
        /// groups of 10 and 12 rows give a divisor of (9 + 11) = 20 = 22 - 2.
        /// </summary>
        public static double[,] get_Classical_Pooled_Covariance_Matrix(int g, int nn, int pp, string[] group, string[] GroupVector, double[,] dataMatrix, out bool NumObs_Flag, out bool SingularFlag)
        {
            // NO_Flag and its copy _NO_Flag only seed both out parameters with false. A caller
            // therefore sees false for each flag unless one of the checks below sets it.
            bool NO_Flag = false;
            int n1, n2;
            int i;
            double divisor;
            // btwnMatrix is declared null and never assigned, so both early returns below give
            // null. Callers must test the flags or the result for null before using the matrix.
            double[,] PooledMatrix, SDataMatrix, SGrpMatrix,SMatrix, btwnMatrix = null;
            bool _NO_Flag = NO_Flag;
            SingularFlag = NO_Flag;
            NumObs_Flag = _NO_Flag;
            // At least pp + g rows are required, so that nn - g stays above pp and the divisor
            // stays positive. With fewer rows the method sets NumObs_Flag and returns null.
            if (nn < pp + g)
            {
                NumObs_Flag = true;
                return btwnMatrix;
            }
            // find within group matrix
            PooledMatrix = MatVec.get_Square_Null_Matrix(pp);
            // The loop runs over group[0] to group[g - 1], so group must hold at least g labels.
            // No label is tested with isUnknown here, so every listed group, unknown ones
            // included, adds its scatter and counts in the nn - g divisor. This differs from
            // get_Classical_Within_Groups_Matrix, which skips unknown groups.
            for (i = 0; i < g; i++)
            {
                SDataMatrix = null;
                // The retrieval returns the rows labelled group[i] as SDataMatrix. n1 is then used
                // as that group's row count and n2 as its column count, and both feed the
                // covariance and scaling calls, so n2 has to equal pp for the sum into the pp by
                // pp PooledMatrix to line up.
                MatVec.retrieve_Group_Data_Matrix(nn, pp, group[i], GroupVector, dataMatrix, out n1,
                    out n2, out SDataMatrix);
                // A singular group covariance ends the loop at once and returns null with
                // SingularFlag set, so groups after it are never read.
                SGrpMatrix = MatVec.get_Covariance_S_Matrix(n1, n2, SDataMatrix, out SingularFlag);
                if (SingularFlag)
                    return btwnMatrix;
                // Multiplying by (n1 - 1) undoes the sample divisor and turns S_k back into that
                // group's scatter matrix. Scatter matrices can be summed across groups of
                // different sizes.
                divisor = n1 - 1;
                SGrpMatrix = MatVec.get_Scaler_Times_Matrix_Matrix(n2, n2, divisor, SGrpMatrix);
                // note: this sum is NOT normalized
                PooledMatrix = MatVec.get_Summed_Matrix(n2, n2, PooledMatrix, SGrpMatrix);
            }
            // Only one divisor is applied, to the total. Example: nn = 22 and g = 2 give a factor
            // of 1/20.
            divisor = (1.0 / (nn - g));
            // A single scalar product turns the summed scatter into the pooled covariance.
            // Example: scatter entries 40 and 10 with nn - g = 20 become 2 and 0.5. The divisor is
            // applied once to the total, never per group.
            SMatrix = MatVec.get_Scaler_Times_Matrix_Matrix(pp, pp, divisor, PooledMatrix);
            return SMatrix;
        }

        /// <summary>
        /// Divides the robust within-groups scatter by its effective degrees of freedom, which
        /// get_Robust_Within_Groups_Matrix returns as Wdenom. A null matrix or a Wdenom of zero or
        /// less returns null, so later inverses never divide by a nonpositive count.
        /// </summary>
        public static double[,] get_Robust_Pooled_Covariance_Matrix(int p, double Wdenom, double[,] Robust_W)
        {
            if (null == Robust_W || Wdenom <= 0)
                return null;
            int i, j;
            // The result is a new p by p array filled entry by entry, so Robust_W itself is not
            // changed. Example: Robust_W[0, 0] = 30 and Wdenom = 15 give 2. p must not exceed the
            // dimensions of Robust_W, or the indexing goes out of range.
            double[,] Robust_Pooled = new double[p, p];
            for (i = 0; i < p; i++)
                for (j = 0; j < p; j++)
                    Robust_Pooled[i, j] = Robust_W[i, j] / Wdenom;
            return Robust_Pooled;
        }

        /// <summary>
        /// Between-groups scatter is the sum over groups of n_k (m_k - m)(m_k - m)'. Here m is the
        /// mean of every row of dataMatrix, and groups named as unknown add nothing. Returns null
        /// when nn &lt; pp + number of groups.
        /// </summary>
        public static double[,] get_Classical_Between_Groups_Matrix(int nn, int pp, string[] Group_Items,
            string[] GroupVector, double[,] dataMatrix)
        {
            int p1, p2, gg;
            string sub;
            // The grand mean is taken over all nn rows, so rows of an unknown group still move m
            // even though their own group term is skipped.
            double[] Mean_Vector = MatVec.get_Mean_Vector(nn, pp, dataMatrix);
            double[,] DeviateVector;
            // Sigma_B_Matrix starts as the pp by pp zero matrix, so a group list with no known
            // group returns all zeros rather than null once the row check has passed.
            double[,] Sigma_B_Matrix = MatVec.get_Square_Null_Matrix(pp);
            // gg counts every listed group, unknown ones included, so the row check below asks for
            // room for them too, even though they add no term to the sum.
            gg = Group_Items.Length;
            // This guard returns null without setting any flag, unlike the within and pooled
            // builders that set NumObs_Flag. Callers therefore have to test the returned matrix
            // itself.
            if (nn < pp + gg)
                return null;
            int i;
            for (i = 0; i < gg; i++)
            {
                sub = Group_Items[i];
                // Only known groups contribute a term. An unknown group's rows still shifted
                // Mean_Vector above, but they get no term of their own here.
                if (!isUnknown(sub))
                {
                    double[,] SubMatrix = null;
                    MatVec.retrieve_Group_Data_Matrix(nn, pp, sub, GroupVector, dataMatrix,
                        out p1, out p2, out SubMatrix);
                    // The group mean averages only the p1 rows returned for this label, and p2 is
                    // the column count used for the vector and matrix sizes below.
                    double[] sub_Mean_Vector = MatVec.get_Mean_Vector(p1, p2, SubMatrix);
                    // DevVector = m_k - m, the group mean's offset from the grand mean. Example:
                    // m_k = (3, 1) and m = (2, 2) give (1, -1).
                    double[] DevVector = MatVec.get_Vector_Minus_Vector_Vector(p2, sub_Mean_Vector, Mean_Vector);
                    // The outer product of (1, -1) with itself is [[1, -1], [-1, 1]]. Every term
                    // added to B is rank one, so B has rank at most the number of known groups.
                    DeviateVector = MatVec.get_V_Transpose_V_Matrix(p2, DevVector);
                    // Each outer product is weighted by its group size p1, so larger groups pull
                    // the between matrix harder.
                    DeviateVector = MatVec.get_Scaler_Times_Matrix_Matrix(p2, p2, p1, DeviateVector);
                    Sigma_B_Matrix = MatVec.get_Summed_Matrix(p2, p2, Sigma_B_Matrix, DeviateVector);
                }
            }
            return Sigma_B_Matrix;
        }

        //Robust version of sigma_between is here

        public static double[,] get_Robust_Between_Groups_Matrix(bool Beta_Flag, int nn, int pp, int M_Code, int IE_Code,
            int NumbIter, double CritAlpha, double Alpha, double Trim, string[] Group_Items, string[] GroupVector,
            double[,] dataMatrix, out bool IQR_Fix, out bool PD_Flag, out bool SingularFlag,
            out bool OKG_SingularFlag)
        {
            // Builds a robust between-groups scatter. Leverage fits each known group and gives row
            // weights, and their sum is the group's effective size and the weight of its weighted
            // mean. The grand mean is the size-weighted average of those group means. B then sums
            // weights[i] (m_i - m)(m_i - m)'. A Leverage failure in any group returns null at
            // once, leaving the out flags as Leverage set them.
            int p1, p2, gg;
            int j;
            bool Group_OK;
            double dvalue;
            string sub;
            // Weight_Sums totals the effective sizes of the known groups, and U is divided by it
            // to give the robust grand mean.
            double Weight_Sums = 0.0;
            double[] weights, U;
            double[,] Sigma_B_Matrix;
            double[,] Mean_Correct_Matrix = null;
            Sigma_B_Matrix = MatVec.get_Square_Null_Matrix(pp);
            // U collects weights[i] times each group's robust mean. Example: weights 4 and 6 with
            // one-variable means 1 and 2 give U = 16, Weight_Sums = 10 and a grand mean of 1.6.
            U = new double[pp];
            gg = Group_Items.Length;
            IQR_Fix = false;
            PD_Flag = true;
            SingularFlag = false;
            OKG_SingularFlag = false;
            for (j = 0; j < pp; j++)
                U[j] = 0.0;
            weights = new double[gg];
            // Row i of Mean_Correct_Matrix holds group i's robust mean. The rows are kept because
            // the grand mean, and so every deviation, is known only after this first loop ends.
            Mean_Correct_Matrix = new double[gg, pp];
            int i;
            for (i = 0; i < gg; i++)
            {
                double[] TwoD = null, wvector;
                double[] STV = null, VecProduct;
                double[,] SDataMatrix = null, SGrpMatrix = null;

                sub = Group_Items[i];
                // Rows are retrieved before the unknown test, so each listed group, known or not,
                // is extracted once. p1 and p2 serve as the group's row and column counts below.
                MatVec.retrieve_Group_Data_Matrix(nn, pp, sub, GroupVector, dataMatrix, out p1, out p2,
                    out SDataMatrix);
                // An unknown group gets weight 0, so it is left out of both the grand mean and the
                // B sum in the second loop.
                if (isUnknown(sub))
                {
                    weights[i] = 0.0;
                    for (j = 0; j < p2; j++)
                        Mean_Correct_Matrix[i, j] = 0.0;
                }
                else
                {
                    // When a group has fewer than p + 2 rows, Beta_Flag is forced to false for
                    // that group only. Larger groups use the caller's Beta_Flag.
                    if (p1 < p2 + 2)
                    {
                        // Leverage writes IQR_Fix, SingularFlag and OKG_SingularFlag on every
                        // call, so after the loop these outputs describe the last group processed.
                        // A false return ends the method with null and the flags as Leverage left
                        // them.
                        if (!MOut.Leverage(p1, p2, M_Code, IE_Code, NumbIter, false, Alpha, Trim, CritAlpha, SDataMatrix,
                            out Group_OK, out IQR_Fix, out dvalue, out wvector, out STV, out SGrpMatrix,
                            out SingularFlag, out OKG_SingularFlag))
                            return null;
                    }
                    else
                    {
                        if (!MOut.Leverage(p1, p2, M_Code, IE_Code, NumbIter, Beta_Flag, Alpha, Trim, CritAlpha,
                            SDataMatrix, out Group_OK, out IQR_Fix, out dvalue, out wvector, out STV, out SGrpMatrix,
                            out SingularFlag, out OKG_SingularFlag))
                            return null;
                    }
                    // Group_OK false from any single group clears PD_Flag for the whole result,
                    // and nothing sets it back to true.
                    if (false == Group_OK)
                    {
                        PD_Flag = false;
                    }
                    // weights[i] is the sum of the robust row weights. It acts as the group's
                    // effective size, both in U and in the B outer product.
                    weights[i] = Calc.Weighted_Sum(p1, wvector);
                    // The weighted mean uses the same wvector that produced weights[i], so a
                    // group's mean and its effective size come from one set of weights.
                    TwoD = MOut.get_Weighted_Mean_Vector(p1, p2, wvector, SDataMatrix);
                    for (j = 0; j < p2; j++)
                        Mean_Correct_Matrix[i, j] = TwoD[j];
                    // VecProduct is this group's contribution to U. The grand mean cannot exist
                    // until every group has added to U, so the group means are stored here and the
                    // deviations are formed in a second pass.
                    VecProduct = MatVec.get_Scaler_Times_Vector_Vector(p2, weights[i], TwoD);
                    U = MatVec.get_Vector_Plus_Vector_Vector(p2, U, VecProduct);
                    Weight_Sums = Weight_Sums + weights[i];
                }
            } //end for()
            // Robust_Mean_Vector is the effective-size-weighted average of the known groups'
            // robust means.
            double[] Robust_Mean_Vector = new double[pp];
            for (j = 0; j < pp; j++)
            {
                // Weight_Sums is 0 when every group is unknown, and the double division then gives
                // NaN or infinity instead of raising an error.
                Robust_Mean_Vector[j] = U[j] / Weight_Sums;
            }
            // The weights[i] != 0.0 test skips unknown groups, and also any known group whose
            // robust weights all came back zero.
            for (i = 0; i < gg; i++)
                if (weights[i] != 0.0)
                {
                    double[] TwoD = new double[pp];
                    double[] dist;
                    double[,] DeviateVector;
                    for (j = 0; j < pp; j++)
                        TwoD[j] = Mean_Correct_Matrix[i, j];
                    // dist = m_i - grand mean, and its outer product scaled by weights[i] is the
                    // group's term in B. Example: weight 5 and dist (1, 0) add 5 to entry [0, 0]
                    // and nothing elsewhere.
                    dist = MatVec.get_Vector_Minus_Vector_Vector(pp, TwoD, Robust_Mean_Vector);
                    DeviateVector = MatVec.get_V_Transpose_V_Matrix(pp, dist);
                    DeviateVector = MatVec.get_Scaler_Times_Matrix_Matrix(pp, pp, weights[i], DeviateVector);
                    // The pair is summed in the reverse order from the other sums in this class.
                    // Matrix addition commutes, so the result is the same.
                    Sigma_B_Matrix = MatVec.get_Summed_Matrix(pp, pp, DeviateVector, Sigma_B_Matrix);
                }
            return Sigma_B_Matrix;
        }

        /// <summary>
        /// Unnormalized within-groups scatter W: the sum over known groups of (n_k - 1) S_k. It is
        /// the same sum as in the pooled matrix, without the division by (nn - g).
        /// </summary>
        public static double[,] get_Classical_Within_Groups_Matrix(int nn, int pp, string[] Group_Items,
            string[] GroupVector, double[,] dataMatrix, out bool NumObs_Flag, out bool SingularFlag)
        {
            int p1, p2;
            int gg = Group_Items.Length;
            string sub;
            double divisor;
            // Sigma_W_Matrix starts at zero, so a group list with no known group returns a zero
            // matrix rather than null once the row check has passed.
            double[,] Sigma_W_Matrix = MatVec.get_Square_Null_Matrix(pp);
            // Both flags start false, and at most one of them is set before an early return.
            NumObs_Flag = SingularFlag = false;
            // Same row-count rule as the pooled matrix. Both methods apply it, so W and Sp can
            // only exist together.
            if (nn < pp + gg)
            {
                NumObs_Flag = true;
                return null;
            }
            int i;
            for (i = 0; i < gg; i++)
            {
                sub = Group_Items[i];
                // Unknown groups add nothing to W, though gg counted them in the row check above.
                // The classical pooled builder, by contrast, includes every listed group.
                if (!isUnknown(sub))
                {
                    double[,] SubMatrix = null;
                    MatVec.retrieve_Group_Data_Matrix(nn, pp, sub, GroupVector, dataMatrix,
                        out p1, out p2, out SubMatrix);
                    double[,] SGrpMatrix = MatVec.get_Covariance_S_Matrix(p1, p2, SubMatrix, out SingularFlag);
                    // A singular group covariance returns null at once with SingularFlag set, and
                    // the partial sum built so far is dropped.
                    if (SingularFlag)
                        return null;
                    // Multiplying S_k by (p1 - 1) recovers the group's scatter matrix from its
                    // sample covariance. Example: a group of 8 rows scales its S_k by 7.
                    divisor = p1 - 1;
                    double[,] ValueMatrix = MatVec.get_Scaler_Times_Matrix_Matrix(p2, p2, divisor, SGrpMatrix);
                    Sigma_W_Matrix = MatVec.get_Summed_Matrix(p2, p2, Sigma_W_Matrix, ValueMatrix);
                }
            }
            return Sigma_W_Matrix;
        }

        //here we begin sigma within robust as a sum of the individual robust sigmas
        //and also the divisor nn - # of groups

        public static double[,] get_Robust_Within_Groups_Matrix(int nn, int pp, int M_Code, int IE_Code, int NumbIter,
            bool Beta_Flag,
            double CritAlpha, double Alpha, double Trim, string[] Group_Items, string[] GroupVector, double[,] dataMatrix,
            out bool PD_Flag, out bool IQR_Fix, out double Wdenom, out bool SingularFlag, out bool OKG_SingularFlag)
        {
            // Builds a robust within-groups scatter. For each known group, Leverage gives row
            // weights and a robust covariance SGrpMatrix, which is scaled by (squared-weight sum -
            // 1) and added to W. Wdenom collects the squared-weight sums and then subtracts the
            // number of listed groups, giving the divisor that get_Robust_Pooled_Covariance_Matrix
            // uses. Any Leverage failure returns null with the flags as Leverage set them.
            int p1, p2;
            int gg = Group_Items.Length;
            bool Group_OK;
            double dvalue;
            string sub;
            double[,] Sigma_W_Matrix = MatVec.get_Square_Null_Matrix(pp);
            // PD_Flag starts true and is cleared by any group whose Leverage fit reports Group_OK
            // false. Nothing sets it back.
            PD_Flag = true;
            IQR_Fix = false;
            // Wdenom starts at 0 and grows by each known group's squared-weight sum.
            Wdenom = 0.0;
            SingularFlag = false;
            OKG_SingularFlag = false;
            int i;
            for (i = 0; i < gg; i++)
            {
                double[] wvector = null, STV = null;
                double[,] SubMatrix = null;
                sub = Group_Items[i];
                // The group's rows are pulled for every listed label, and unknown ones are passed
                // over by the test below.
                MatVec.retrieve_Group_Data_Matrix(nn, pp, sub, GroupVector, dataMatrix, out p1, out p2,
                    out SubMatrix);
                // Unknown groups are skipped for the sum. gg still counts them when Wdenom is
                // reduced in the last step.
                if (!isUnknown(sub))
                {
                    double[,] SGrpMatrix = null;
                    // As in the between matrix, small groups (p1 < p2 + 2) run Leverage with
                    // Beta_Flag false.
                    if (p1 < p2 + 2)
                    {
                        if (!MOut.Leverage(p1, p2, M_Code, IE_Code, NumbIter, false, Alpha, Trim, CritAlpha, SubMatrix,
                            out Group_OK, out IQR_Fix, out dvalue, out wvector, out STV, out SGrpMatrix,
                            out SingularFlag, out OKG_SingularFlag))
                            return null;
                    }
                    else
                    {
                        if (!MOut.Leverage(p1, p2, M_Code, IE_Code, NumbIter, Beta_Flag, Alpha, Trim, CritAlpha,
                            SubMatrix, out Group_OK, out IQR_Fix, out dvalue, out wvector, out STV, out SGrpMatrix,
                            out SingularFlag, out OKG_SingularFlag))
                            return null;
                    }
                    // Only PD_Flag records a group that Leverage marks as not OK. That group's
                    // scatter is still added to W and its weights to Wdenom.
                    if (Group_OK == false)
                        PD_Flag = false;
                    // Welementsum - 1 plays the part of n_k - 1 from the classical formula. With
                    // all weights equal to 1 it would be n_k - 1 if Weighted_Sum_Squared returns
                    // n_k for unit weights.
                    double Welementsum = Calc.Weighted_Sum_Squared(p1, wvector);
                    // SGrpMatrix is scaled by Welementsum - 1 in place of n_k - 1. Example:
                    // Welementsum 12.5 scales it by 11.5.
                    double[,] ValueMatrix = MatVec.get_Scaler_Times_Matrix_Matrix(p2, p2, Welementsum - 1, SGrpMatrix);
                    Sigma_W_Matrix = MatVec.get_Summed_Matrix(p2, p2, Sigma_W_Matrix, ValueMatrix);
                    // Wdenom keeps the raw sums. The subtraction of 1 per group happens once, for
                    // all listed groups, after the loop.
                    Wdenom = Wdenom + Welementsum;
                }
            }
            // Wdenom can become zero or negative for tiny or heavily downweighted groups.
            // get_Robust_Pooled_Covariance_Matrix returns null in that case, and callers compare
            // Wdenom with pp + groups.
            Wdenom = Wdenom - gg;
            // The returned W and the out Wdenom belong together:
            // get_Robust_Pooled_Covariance_Matrix divides the first by the second.
            return Sigma_W_Matrix;
        }

        /// <summary>
        /// Forms W^-1 B, whose eigenvectors give the Fisher discriminant directions. SingularFlag
        /// reports a failed inverse of W, and the product is still attempted with whatever the
        /// inverse call returned.
        /// </summary>
        public static double[,] get_W_Inverse_B_Matrix(int p, double[,] W_Matrix, double[,] B_Matrix,
            out bool SingularFlag)
        {
            // p must match the order of both matrices. The product is W^-1 B in that order, which
            // is generally not symmetric, so its eigenvalues are taken elsewhere in this class
            // with the non-symmetric eigen routines.
            double[,] ForProduct1 = MatVec.get_Inversed_Square_Matrix(p, W_Matrix, out SingularFlag);
            double[,] Resultant = MatVec.get_Cross_Product_Square_Matrix(p, ForProduct1, B_Matrix);
            return Resultant;
        }

        /// <summary>
        /// A group label counts as unknown when its first three characters, case-insensitive, are
        /// "UNK". So "Unknown", "unk" and "UNK_2" all match. Labels shorter than three characters
        /// are never unknown.
        /// </summary>
        public static bool isUnknown(string GrpItem)
        {
            // A null label makes the Length read throw NullReferenceException, so every label
            // passed in must be set.
            bool Flag;
            if (GrpItem.Length < 3)
                return false;
            string temp = GrpItem.Substring(0, 3).ToUpper();
            if (temp == "UNK")
                Flag = true;
            else
                Flag = false;
            return Flag;
        }

        // removing unknown and setting up two new arrays and Group_Items
        public static void Remove_Unknown(int nn, string[] GroupVector, string[] PredStr,
            out int k, out int unknown, out string[] grpItems, out string[] grpVector, out string[] prdString)
        {
            // PredStr is indexed by the same row number as GroupVector, so it must hold at least
            // nn entries.
            if (null == GroupVector || null == PredStr)
            {
                // Null input arrays give null outputs and zero counts, so callers must check
                // grpItems before using it.
                grpItems = grpVector = prdString = null;
                k = unknown = 0;
                return;
            }
            int i;
            // Two passes go over the labels. The first counts known rows so the output arrays can
            // be sized exactly, and the second copies them in their original order. Example:
            // labels A, UNK, B give count 2 and unknown 1.
            int count = 0;
            for (i = 0; i < nn; i++)
                if (!isUnknown(GroupVector[i])) count++;
            unknown = nn - count;
            grpVector = new string[count];
            prdString = new string[count];
            // k indexes the next free output slot and ends equal to count.
            k = 0;
            for (i = 0; i < nn; i++)
                if (!isUnknown(GroupVector[i]))
                {
                    grpVector[k] = GroupVector[i];
                    // prdString[k] takes the PredStr entry from the same row as the label, so kept
                    // labels and predictions stay paired. PredStr must therefore hold at least nn
                    // entries.
                    prdString[k] = PredStr[i];
                    k++;
                }
            // grpItems is built from the kept labels only, so no label that isUnknown accepts
            // appears in it.
            grpItems = MatVec.get_Ordered_Group_Items_Vector(k, grpVector);
        }

        /// <summary>
        /// Names discriminants d1..ds. Example: s = 3 gives "d1", "d2", "d3".
        /// </summary>
        public static string[] get_Discriminant_Names(int s)
        {
            // s of zero gives an empty array, and a negative s throws on allocation.
            string[] ScoreNames = new string[s];
            for (int i = 0; i < s; i++)
                ScoreNames[i] = "d" + (i + 1).ToString();
            return ScoreNames;
        }

        // First we get the eigenvalues of the WiB matrix. Then we sort the eigenvalues and save
        // the first s =(s=#of groups-1) of them in a tmp array.
        public static double[] get_Discriminant_Eigen_Values_Vector(int pp, int s, double[] EigenValues)
        {
            if (null == EigenValues)
                return null;
            int i;
            double[] TmpSortEV, DF_EigenValues;
            // The sort puts the largest eigenvalue first, so DF_EigenValues holds the s strongest
            // discriminants in rank order. Example: eigenvalues (0.2, 3.1, 0.9) with s = 2 give
            // (3.1, 0.9). s must not exceed pp, or the copy reads past the sorted array.
            TmpSortEV = Sort.get_Descending_Ordered_Array(pp, EigenValues);
            // need the first s of the sorted eigenvalues = new EV's
            DF_EigenValues = new double[s];
            for (i = 0; i < s; i++)
                DF_EigenValues[i] = TmpSortEV[i];
            return DF_EigenValues;
        }

        /// <summary>
        /// Symmetric square root of B: V diag(sqrt(lambda)) V'. Eigenvalues with magnitude at or
        /// below 1e-8 are set to 1e-8 rather than their root, so the diagonal never holds a zero
        /// and Sqrt_B can still be inverted later.
        /// </summary>
        public static void Square_Root_B(int p, double[,] B_Matrix, out double[] EValues, out double[,] Tmp,
            out double[,] EVt, out double[,] EVectors, out double[,] Sqrt_B)
        {
            int i;
            // The diagonal matrix starts at zero, and only its diagonal is set below, so every
            // off-diagonal entry stays 0.
            double[,] Sqrt_B_Matrix_Diagonal = MatVec.get_Square_Null_Matrix(p);

            // Eigenvalues and eigenvectors come from two calls on the same B. Diagonal entry i is
            // paired with eigenvector column i, so both calls are relied on to list the eigenpairs
            // in the same order.
            EValues = Eigen.get_Symmetric_Eigen_Values_For_Calculations(p, B_Matrix);
            EVectors = Eigen.get_Symmetric_Eigen_Matrix(p, B_Matrix);

            for (i = 0; i < p; i++)
            {
                // A negative eigenvalue larger than 1e-8 in magnitude passes this test, and
                // Math.Sqrt then returns NaN for it.
                if (Math.Abs(EValues[i]) > 0.00000001)
                {
                    Sqrt_B_Matrix_Diagonal[i, i] = Math.Sqrt(EValues[i]);
                }
                else
                {
                    // Example: an eigenvalue of 1e-12 gets 1e-8 on the diagonal, not its square
                    // root 1e-6.
                    Sqrt_B_Matrix_Diagonal[i, i] = 0.00000001;
                }
            }
            // Tmp = V D scales each eigenvector column by its root, and multiplying by V' then
            // completes V D V'. Example: B = diag(4, 9) gives Sqrt_B = diag(2, 3). Tmp and EVt are
            // returned as well, so callers can reuse the pieces.
            Tmp = MatVec.get_Cross_Product_Square_Matrix(p, EVectors, Sqrt_B_Matrix_Diagonal);
            EVt = MatVec.get_Transpose_Matrix(p, p, EVectors);
            Sqrt_B = MatVec.get_Cross_Product_Square_Matrix(p, Tmp, EVt);
        }

        /// <summary>
        /// Forms B^(1/2) W^-1 B^(1/2), a symmetric matrix with the same eigenvalues as W^-1 B, so a
        /// symmetric eigen solver can be used on it.
        /// </summary>
        public static double[,] get_New_Matrix(int p, double[,] Sqrt_B, double[,] W, out bool SingularFlag)
        {
            // W is inverted by the covariance-inverse routine, and SingularFlag reports whether
            // that failed. The two products below run either way, so callers check the flag before
            // using the result.
            double[,] SqrtBWi = MatVec.get_Inverse_Covariance_S_Matrix(p, W, out SingularFlag);
            // At this point the product holds only Sqrt_B W^-1. The next line multiplies by Sqrt_B
            // on the right, which makes the form symmetric.
            double[,] SqrtBWiSqrtB = MatVec.get_Cross_Product_Square_Matrix(p, Sqrt_B, SqrtBWi);
            double[,] NewMatrix = MatVec.get_Cross_Product_Square_Matrix(p, SqrtBWiSqrtB, Sqrt_B);
            return NewMatrix;
        }

        /// <summary>
        /// Maps eigenvectors of the symmetric form back to the original axes by multiplying each
        /// eigenvector column by the inverse of Sqrt_B. Row i of the result holds the mapped column
        /// i.
        /// </summary>
        public static double[,] get_New_Eigen_Vectors(int p, double[,] NMEvec, double[,] Sqrt_B, out bool SingularFlag)
        {
            SingularFlag = false;
            // Null eigenvectors or a null square root return null while SingularFlag stays false,
            // so callers must test the result as well as the flag.
            if (null == NMEvec || null == Sqrt_B)
                return null;
            int i, j;
            double[,] NEVec = new double[p, p];
            // Sqrt_B is inverted through the covariance-inverse routine, and a singular result
            // returns null with the flag set.
            double[,] SqrtBWii = MatVec.get_Inverse_Covariance_S_Matrix(p, Sqrt_B, out SingularFlag);
            if (SingularFlag == true)
                return null;
            for (i = 0; i < p; i++)
            {
                // Column i of NMEvec is an eigenvector v of the symmetric form. Multiplying it as
                // a row vector by the symmetric inverse of Sqrt_B gives Sqrt_B^-1 v, which is an
                // eigenvector of W^-1 B with the same eigenvalue.
                double[] B = MatVec.get_Column_From_Matrix(p, p, i, NMEvec);
                double[] T = MatVec.get_Vector_Times_Matrix_Vector(p, p, B, SqrtBWii);
                for (j = 0; j < p; j++)
                    NEVec[i, j] = T[j];
            }
            return NEVec;
        }

        /// <summary>
        /// Scales a discriminant direction a to a / (a' Sp a), where Sp is the pooled covariance.
        /// Example: a = (1, 0) and Sp = diag(4, 9) give a denominator of 4, and the result is
        /// (0.25, 0).
        /// </summary>
        public static double[] get_Scaled_Eigen_Vectors(int pp, double[] EV, double[,] Pooled_Matrix)
        {
            double denom;
            // First step of calc. of the denominator
            double[] upart = MatVec.get_Vector_Times_Matrix_Array(pp, EV, Pooled_Matrix);
            // denom is the quadratic form a' Sp a. For a positive definite Sp and a nonzero a it
            // is positive, and the vector is divided by it in the next call.
            denom = MatVec.calc_Vector_Times_Vector_Value(pp, upart, EV);
            double[] VectA = MatVec.get_Vector_DIV_Scaler_Vector(pp, denom, EV);
            return VectA;
        }

        // Get Discriminant Coefficients out of the eigenvectors per column number
        public static double[] get_DA_Vector(int pp, int col, double[] EV, double[,] EM)
        {
            if (null == EV || null == EM)
                return null;
            int i, j;
            double EigenValue;
            double[] TmpEv, Drow;

            // col is 1-based, so col 1 selects the largest eigenvalue. Example: EV = (0.5, 2.0,
            // 1.0) with col 2 picks 1.0, found at index 2, so column 2 of EM is returned. col must
            // lie between 1 and pp.
            TmpEv = Sort.get_Descending_Ordered_Array(pp, EV);
            // The value is copied from EV itself, so the exact == match below always finds at
            // least that entry.
            EigenValue = TmpEv[col - 1];

            Drow = new double[pp];
            // With a repeated eigenvalue the first matching index wins, so two ranks holding the
            // same value return the same column.
            for (i = 0; i < pp; i++)
            {
                // Eigenvectors are stored as columns of EM, so the loop copies column i into Drow.
                if (EV[i] == EigenValue)
                {
                    for (j = 0; j < pp; j++)
                        Drow[j] = EM[j, i];
                    return Drow;
                }
            }
            return null;
        }

        // Get DiscriminantVector out of the eigenvectors and the eigenvalue
        public static double[] get_DA_Vector(int pp, double Evalue, double[] EV, double[,] EM)
        {
            Sort.get_Descending_Ordered_Array(pp, EV);
            int i, j;
            // The loop returns column i of EM for the first index whose eigenvalue equals Evalue
            // exactly. Evalue is expected to be one of the entries of EV, as the values copied by
            // get_Discriminant_Eigen_Values_Vector are, and no match returns null.
            double[] Drow = new double[pp];
            for (i = 0; i < pp; i++)
            {
                if (EV[i] == Evalue)
                {
                    for (j = 0; j < pp; j++)
                    {
                        Drow[j] = EM[j, i];
                    }
                    return Drow;
                }
            }
            return null;
        }

        // Discrimination in original axis system
        public static double[,] get_Discriminant_Scores(int nn, int pp, int s, double[,] WiB,
            double[,] Pooled_Matrix, double[,] dataMatrix, out bool SingularFlag)
        {
            int i, j;
            SingularFlag = false;
            if (null == WiB || null == Pooled_Matrix)
                return null;
            double[] WiB_Eigen_Values = Eigen.get_Non_Symmetric_Eigen_Values(pp, WiB, out SingularFlag);
            if (SingularFlag || null == WiB_Eigen_Values)
                return null;
            // The eigenvector matrix is computed in a separate call on the same WiB, and its
            // column i is read as the eigenvector of eigenvalue i.
            double[,] WiB_Eigen_Matrix = Eigen.get_Non_Symmetric_Eigen_Matrix(pp, WiB);
            // DF_EigenValues holds the s largest eigenvalues in descending order, so score column
            // j uses the j-th strongest direction.
            double[] DF_EigenValues = get_Discriminant_Eigen_Values_Vector(pp, s, WiB_Eigen_Values);
            // since data matrix is correct orientation, do not transpose
            double[,] DataMatrix = dataMatrix;
            // Scores is nn by s: row i is observation i, and column j is its score on discriminant
            // j.
            double[,] Scores = new double[nn, s];
            for (j = 0; j < s; j++)
            {
                // Each direction is looked up by exact value in the unsorted eigenvalue list and
                // then divided by a' Sp a before scoring.
                double[] Drow = get_DA_Vector(pp, DF_EigenValues[j], WiB_Eigen_Values, WiB_Eigen_Matrix);
                double[] VectA = get_Scaled_Eigen_Vectors(pp, Drow, Pooled_Matrix);
                // dataMatrix is nn by pp, so multiplying the scaled vector against it gives one
                // score per row.
                double[] VectorScores = MatVec.get_Vector_Times_Matrix_Vector(nn, pp, VectA, DataMatrix);
                for (i = 0; i < nn; i++)
                    Scores[i, j] = VectorScores[i];
            }
            return Scores;
        }

        /// <summary>
        /// Same scoring as get_Discriminant_Scores, but with eigenvalues and eigenvectors already
        /// computed, for example from get_New_Eigen_Vectors.
        /// </summary>
        public static double[,] _get_New_Discriminant_Scores(int nn, int pp, int s, double[] NEv, double[,] NEVec, double[,] Pooled_Matrix, double[,] dataMatrix)
        {
            int i, j;
            // refer to instant EigenValues to get the first sorted s ones for DA scores as we did in scatterplots
            double[] DF_EigenValues = DA.get_Discriminant_Eigen_Values_Vector(pp, s, NEv);
            // since data matrix is correct orientation, do not transpose
            double[,] DataMatrix = dataMatrix;
            // Scores has one row per observation and one column per retained discriminant, as in
            // get_Discriminant_Scores.
            double[,] Scores = new double[nn, s];
            for (j = 0; j < s; j++)
            {
                // Do not approximate the Evalue, but directly get the correct Eigenvector
                double[] Drow = DA.get_DA_Vector(pp, DF_EigenValues[j], NEv, NEVec);
                // get scaled eigenvectors
                double[] VectA = DA.get_Scaled_Eigen_Vectors(pp, Drow, Pooled_Matrix);
                // Discriminant scores
                double[] VectorScores = MatVec.get_Vector_Times_Matrix_Vector(nn, pp, VectA, DataMatrix);
                for (i = 0; i < nn; i++)
                    Scores[i, j] = VectorScores[i];
            }
            return Scores;
        }

        // for pair plot, save # groups in Group_Items; also, form group_means_matrix
        public static string[] _get_OLD_Fisher_Predicted_Group_Vector(int nn, int pp, int s, string[] Group_Items,
            string[] GroupVector, double[,] WiB, double[,] Pooled_Matrix,
            double[,] dataMatrix, out bool SingularFlag)
        {
            // Assigns each row to the nearest group mean in discriminant space. The group means
            // and s scaled discriminant vectors are built first, and each row then goes to the
            // group with the smallest sum of squared projections of (x - m_k). Unlike
            // get_Fisher_Predicted_Group_Vector, it keeps no distance matrix and lets every listed
            // group win, unknown ones included.
            int i, j, k;
            int gg = Group_Items.Length;
            double[] WiB_Eigen_Values = Eigen.get_Non_Symmetric_Eigen_Values(pp, WiB, out SingularFlag);
            if (SingularFlag)
                return null;
            double[,] WiB_Eigen_Matrix = Eigen.get_Non_Symmetric_Eigen_Matrix(pp, WiB);
            // Row i of Matrix_Fisher will hold the scaled direction of rank i + 1, and Group_Means
            // row k the mean of Group_Items[k].
            double[,] Matrix_Fisher = new double[s, pp];
            double[,] Group_Means = new double[gg, pp];
            string[] pred_str = new string[nn];
            // vectors of means for each group
            k = 0;
            // k is set before the loop, which is why this for has an empty initializer. The same
            // pattern repeats for j below.
            for (; k < gg; k++)
            {
                int n1, n2;
                double[] MeanVector = null;
                double[,] TwoD = null;
                string grp = Group_Items[k];
                MatVec.retrieve_Group_Data_Matrix(nn, pp, grp, GroupVector, dataMatrix, out n1, out n2, out TwoD);
                MeanVector = MatVec.get_Mean_Vector(n1, n2, TwoD);
                j = 0;
                for (; j < pp; j++)
                    Group_Means[k, j] = MeanVector[j];
            }
            // vectors for SEV_Matrix
            for (i = 0; i < s; i++)
            {
                // The rank argument is 1-based, hence i + 1. Each direction is then divided by its
                // pooled quadratic form a' Sp a.
                double[] Drow = DA.get_DA_Vector(pp, i + 1, WiB_Eigen_Values, WiB_Eigen_Matrix);
                double[] VectA = DA.get_Scaled_Eigen_Vectors(pp, Drow, Pooled_Matrix);
                j = 0;
                for (; j < pp; j++)
                    Matrix_Fisher[i, j] = VectA[j];
            }
            // for each row of the data matrix, calculate the distances to each group
            for (i = 0; i < nn; i++)
            {
                // double.MaxValue seeds the running minimum, so the first finite distance replaces
                // it. MI stays 0, the first listed group, only if no distance does.
                double distance = double.MaxValue;
                int MI = 0;
                k = 0;
                for (; k < gg; k++)
                {
                    double sum = 0;
                    double[] GroupMeanRow = MatVec.get_Row_Vector_From_Matrix(gg, pp, k, Group_Means);
                    for (int jj = 0; jj < s; jj++)
                    {
                        double[] diff = new double[pp];
                        double[] sei = MatVec.get_Row_Vector_From_Matrix(s, pp, jj, Matrix_Fisher);
                        for (j = 0; j < pp; j++)
                            diff[j] = dataMatrix[i, j] - GroupMeanRow[j];
                        // Each term is the squared projection of (x - m_k) onto one direction.
                        // Example: projections 3 and 4 onto two directions give 9 + 16 = 25.
                        sum = sum + Math.Pow(MatVec.calc_Vector_Times_Vector_Value(pp, sei, diff), 2.0);
                    }
                    // The strict comparison keeps the earlier group when two distances tie.
                    if (sum < distance)
                    {
                        MI = k;
                        distance = sum;
                    }
                }
                pred_str[i] = Group_Items[MI];
            }
            return pred_str;
        }

        /// <summary>
        /// Nearest-group-mean Fisher rule on all nn rows. NNG[i, k] holds each row's squared
        /// discriminant distance to group k. SEV_Matrix holds the s scaled discriminant vectors as
        /// rows. Returns null when WiB or Pooled_Matrix is null or a discriminant vector cannot be
        /// built.
        /// </summary>
        public static string[] get_Fisher_Predicted_Group_Vector(int nn, int pp, int s, string[] Group_Items,
            string[] GroupVector, double[,] WiB, double[,] Pooled_Matrix, double[,] dataMatrix,
            out double[,] NNG, out double[,] SEV_Matrix)
        {
            if (null == WiB || null == Pooled_Matrix)
            {
                NNG = null;
                SEV_Matrix = null;
                return null;
            }
            int i, j, k;
            // gg counts every listed group. Group_Means rows, NNG columns and Count_Array entries
            // all follow the order of Group_Items.
            int gg = Group_Items.Length;
            double[,] Group_Means = new double[gg, pp];
            string[] pred_str = new string[nn];
            string[] info_vector = new string[nn];
            // Group counts decide below which groups may receive predictions.
            int[] Count_Array = MatVec.get_By_Group_Count_Vector(nn, Group_Items, GroupVector);
            // info_vector copies each row's label, with any unknown label replaced by the word
            // Unknown.
            for (i = 0; i < nn; i++)
            {
                if (isUnknown(GroupVector[i]))
                    info_vector[i] = "Unknown";
                else
                    info_vector[i] = GroupVector[i];
            }
            bool SingularFlag;
            double[] D, DF_EigenValues;
            double[,] ED, V;
            // Decomp supplies the eigenvalues D and eigenvectors ED of WiB that are used below.
            // Its SingularFlag is not checked here.
            Non_Symmetric_Eigen.Decomp(pp, WiB, out SingularFlag, out D, out DF_EigenValues, out ED, out V);
            // NNG is nn by gg: entry [i, k] is row i's squared distance to group k in discriminant
            // space. It is returned so callers can inspect every distance, not just the winner.
            NNG = new double[nn, gg];
            SEV_Matrix = new double[s, pp];
            // vectors of means for each group
            k = 0;
            // Means are taken over all rows of each listed group, unknown ones included, even
            // though unknown groups cannot be predicted below.
            for (; k < gg; k++)
            {
                int n1, n2;
                double[] MeanVector = null;
                double[,] TwoD = null;
                string grp = Group_Items[k];
                MatVec.retrieve_Group_Data_Matrix(nn, pp, grp, GroupVector, dataMatrix, out n1, out n2, out TwoD);
                MeanVector = MatVec.get_Mean_Vector(n1, n2, TwoD);
                j = 0;
                for (; j < pp; j++)
                    Group_Means[k, j] = MeanVector[j];
            }
            // vectors for SEV_Matrix
            for (i = 0; i < s; i++)
            {
                // i + 1 because get_DA_Vector takes a 1-based rank.
                double[] Drow = DA.get_DA_Vector(pp, i+ 1, D, ED); 
                double[] VectA = DA.get_Scaled_Eigen_Vectors(pp, Drow, Pooled_Matrix);
                // A missing direction clears both outputs and returns null, and the validation
                // callers treat that as a failed fit.
                if (null == VectA || null == Drow) {
                    NNG = null;
                    SEV_Matrix = null;
                    return null;
                }
                j = 0;
                for (; j < pp; j++)
                    SEV_Matrix[i, j] = VectA[j];
            }
            // for each row of the data matrix, calculate the distances to each group
            // NNG is an output argument for keeping track of the distances
            k = 0;
            // The outer loop runs over groups, so NNG is filled one column at a time, for every
            // row.
            for (; k < gg; k++)
            {
                double[] GroupMeanRow = MatVec.get_Row_Vector_From_Matrix(gg, pp, k, Group_Means);
                i = 0;
                for (; i < nn; i++)
                {
                    double vectordistance = 0;
                    double[] TRow = MatVec.get_Row_Vector_From_Matrix(nn, pp, i, dataMatrix);
                    double[] diff = new double[pp];
                    // Each term is the squared projection of (x - mean_k) onto one scaled
                    // discriminant vector. Example: projections 2 and -1 give a distance of 5.
                    for (int jj = 0; jj < s; jj++)
                    {
                        double[] sei = MatVec.get_Row_Vector_From_Matrix(s, pp, jj, SEV_Matrix);
                        for (j = 0; j < pp; j++)
                            diff[j] = TRow[j] - GroupMeanRow[j];
                        vectordistance = vectordistance + Math.Pow(
                            MatVec.calc_Vector_Times_Vector_Value(pp, sei, diff), 2);
                    }
                    NNG[i, k] = vectordistance;
                }
            }
            // predicted group is the group to which you have minimum distance
            i = 0;
            for (; i < nn; i++)
            {
                // Only known groups with at least pp + 2 rows can be predicted. Other groups keep
                // their NNG distances but cannot win. If none qualifies, min_index stays 0 and the
                // first listed group is returned. Example: pp = 3 needs 5 rows per group.
                double distance = double.MaxValue;
                int min_index = 0;
                k = 0;
                for (; k < gg; k++)
                    if (!isUnknown(Group_Items[k]) && Count_Array[k] >= (pp + 2))
                        if (NNG[i, k] < distance)
                        {
                            distance = NNG[i, k];
                            min_index = k;
                        }
                if (info_vector[i] != "Too Small Group")
                    pred_str[i] = Group_Items[min_index];
                else
                    pred_str[i] = "N/A";
            }
            return pred_str;
        }

        /// <summary>
        /// Nearest-mean Fisher rule with eigenvectors supplied by the caller. Their columns are
        /// used unscaled, with no pooled-covariance scaling, and every group is eligible.
        /// </summary>
        public static string[] get_New_Fisher_Predicted_Group_Vector(int nn, int pp, int s, string[] Group_Items,
            string[] GroupVector, double[] EV, double[,] EM, double[,] Pooled_Matrix, double[,] dataMatrix)
        {
            int i, j, k;
            int gg = Group_Items.Length;
            // NNG here is a local array and is dropped when the method returns. Only the labels
            // come back.
            double[,] NNG = new double[nn, gg];
            double[,] Matrix_Fisher = new double[s, pp];
            double[,] Group_Means = new double[gg, pp];
            string[] pred_str = new string[nn];
            // vectors of means for each group
            k = 0;
            for (; k < gg; k++)
            {
                int n1, n2;
                double[] MeanVector = null;
                double[,] TwoD = null;
                string grp = Group_Items[k];
                MatVec.retrieve_Group_Data_Matrix(nn, pp, grp, GroupVector, dataMatrix, out n1, out n2, out TwoD);
                MeanVector = MatVec.get_Mean_Vector(n1, n2, TwoD);
                j = 0;
                for (; j < pp; j++)
                    Group_Means[k, j] = MeanVector[j];
            }
            // vectors for SEV_Matrix
            for (i = 0; i < s; i++)
            {
                // Row i of Matrix_Fisher is the raw eigenvector column of rank i + 1, with no
                // pooled scaling.
                double[] Drow = DA.get_DA_Vector(pp, i + 1, EV, EM);
                j = 0;
                for (; j < pp; j++)
                    Matrix_Fisher[i, j] = Drow[j];
            }
            // NNG is an output argument for keeping track of the distances
            k = 0;
            for (; k < gg; k++)
            {
                double[] GroupMeanRow = MatVec.get_Row_Vector_From_Matrix(gg, pp, k, Group_Means);
                i = 0;
                for (; i < nn; i++)
                {
                    double vectordistance = 0;
                    double[] TRow = MatVec.get_Row_Vector_From_Matrix(nn, pp, i, dataMatrix);
                    double[] diff = new double[pp];
                    for (int jj = 0; jj < s; jj++)
                    {
                        double[] sei = MatVec.get_Row_Vector_From_Matrix(s, pp, jj, Matrix_Fisher);
                        for (j = 0; j < pp; j++)
                            diff[j] = TRow[j] - GroupMeanRow[j];
                        vectordistance = vectordistance + Math.Pow(
                            MatVec.calc_Vector_Times_Vector_Value(pp, sei, diff), 2);
                    }
                    NNG[i, k] = vectordistance;
                }
            }
            // predicted group is the group to which you have minimum distance
            i = 0;
            for (; i < nn; i++)
            {
                double distance = double.MaxValue;
                int min_index = 0;
                k = 0;
                // No group is excluded here, so unknown or small groups can be predicted, unlike
                // in get_Fisher_Predicted_Group_Vector. The strict comparison keeps the earlier
                // group on a tie.
                for (; k < gg; k++)
                    if (NNG[i, k] < distance)
                    {
                        distance = NNG[i, k];
                        min_index = k;
                    }
                pred_str[i] = Group_Items[min_index];
            }
            return pred_str;
        }

        /// <summary>
        /// Robust quadratic rule. Each group gets a robust weighted mean and covariance from
        /// Leverage. The score is -0.5 ln|S_k| - 0.5 d' S_k^-1 d + ln(prior_k), and the largest
        /// score wins. The best and second-best scores are returned per row.
        /// </summary>
        public static void Quadratic_Discriminant_Robust(int nn, int pp, int M_Code, int P_Code, int IE_Code,
            int NumbIter, bool Beta_Flag,
            double CritAlpha, double Alpha, double Trim, string[] Group_Items, string[] GroupVector,
            double[] PriorsVec, double[,] dataMatrix,
            out string[] PredStr, out double[] ScoresVector, out double[] Scores2Vector,
            out bool NENO_Flag, out bool SingularFlag, out bool OKG_SingularFlag)
        {
            int i, j, k;
            int gg = Group_Items.Length;
            bool Leverage_OK;
            double[] SiVector, LogP;
            double[,] MVMatrix;
            // SiMatrix stacks one pp by pp inverse covariance per group, indexed [group, row,
            // column], and is read back with get_Matrix_From_Holder.
            double[,,] SiMatrix;
            // SiVector holds each group's covariance determinant and LogP its log prior. Both are
            // filled in group order before any row is scored.
            SiVector = new double[gg];
            LogP = new double[gg];
            MVMatrix = new double[gg, pp];
            SiMatrix = new double[gg, pp, pp];
            SingularFlag = false;
            OKG_SingularFlag = false;
            NENO_Flag = false;
            for (k = 0; k < gg; k++)
            {
                double[,] SubGrpMatrix = null;
                int n1;
                int n2;
                string sub = Group_Items[k];
                MatVec.retrieve_Group_Data_Matrix(nn, pp, sub, GroupVector, dataMatrix, out n1, out n2,
                    out SubGrpMatrix);
                bool Group_OK, IQR_Fix;
                double dvalue;
                double[] WVector, STV;
                double[,] SBL;
                // Beta_Flag is passed unchanged for every group here, unlike the B and W builders,
                // which force it off for groups below p + 2 rows.
                Leverage_OK = MOut.Leverage(n1, n2, M_Code, IE_Code, NumbIter, Beta_Flag, Alpha, Trim, CritAlpha, SubGrpMatrix,
                    out Group_OK, out IQR_Fix, out dvalue, out WVector, out STV, out SBL, out SingularFlag, out OKG_SingularFlag);
                // Any failure leaves all three outputs null, so callers test PredStr for null to
                // detect it.
                if (SingularFlag || !Leverage_OK)
                {
                    PredStr = null;
                    ScoresVector = null;
                    Scores2Vector = null;
                    return;
                }

                // The robust weights of a group must sum to more than pp, or its covariance has
                // too little support. NENO_Flag marks that case apart from singularity.
                if (Calc.Sum_Of_Weights(n1, WVector) <= pp)
                {
                    NENO_Flag = true;
                    PredStr = null;
                    ScoresVector = null;
                    Scores2Vector = null;
                    return;
                }
                if (null == SBL)
                {
                    PredStr = null;
                    ScoresVector = null;
                    Scores2Vector = null;
                    return;
                }
                // The robust mean uses the same weights that produced the robust covariance SBL.
                double[] TwoD = MatVec.get_Weighted_Mean_Vector(n1, n2, WVector, SubGrpMatrix);
                // The SingularFlag from Leverage is overwritten by the inverse's flag, and the
                // check below tests the new value together with null results.
                double[,] SIMatrix = MatVec.get_Inverse_Covariance_S_Matrix(n2, SBL, out SingularFlag);
                if (SingularFlag || null == TwoD || null == SIMatrix)
                {
                    PredStr = null;
                    ScoresVector = null;
                    Scores2Vector = null;
                    return;
                }
                // Means and inverses are copied in only after every check has passed for this
                // group.
                for (j = 0; j < pp; j++)
                    MVMatrix[k, j] = TwoD[j];
                for (i = 0; i < pp; i++)
                    for (j = 0; j < pp; j++)
                        SiMatrix[k, i, j] = SIMatrix[i, j]; // this is SI at the kth group
                // SiVector keeps |S_k|, the determinant of the covariance itself, and the score
                // takes its log. Example: |S_k| = e^2 adds -1 to the score.
                SiVector[k] = MatVec.calc_Determinant(SBL);
                // PriorsVec[k] must be positive. A zero prior gives negative infinity, and that
                // group can then never win.
                LogP[k] = Math.Log(PriorsVec[k]);
            } // end for each group
            PredStr = new string[nn];
            ScoresVector = new double[nn];
            Scores2Vector = new double[nn];
            // Scoring starts only after every group has been fitted, so a failure in any group
            // gives no predictions at all.
            for (i = 0; i < nn; i++)
            {
                // Starting at double.MinValue lets any finite score replace the sentinel. A group
                // whose score is NaN never wins a comparison.
                double distance = double.MinValue;
                double distance2 = double.MinValue;
                int max_index = 0;
                for (k = 0; k < gg; k++)
                {
                    double sidet = SiVector[k];
                    double[] smvr = MatVec.get_Row_Vector_From_Matrix(gg, pp, k, MVMatrix);
                    double[,] sii = MatVec.get_Matrix_From_Holder(gg, pp, pp, k, SiMatrix);
                    double[] DRR = new double[pp];
                    for (j = 0; j < pp; j++)
                        DRR[j] = dataMatrix[i, j] - smvr[j];
                    // DtardSiv = d' S_k^-1, and dSiv is the Mahalanobis form d' S_k^-1 d for this
                    // row and group.
                    double[] DtardSiv = MatVec.get_Vector_Times_Matrix_Vector(pp, pp, DRR, sii);
                    double dSiv = MatVec.calc_Vector_Times_Vector_Value(pp, DtardSiv, DRR);
                    // Example: d = (1, 0), S_k^-1 = I, |S_k| = 1 and prior 0.5 give 0 - 0.5 -
                    // 0.693 = -1.193.
                    double dtemp = -0.5 * Math.Log(sidet) - 0.5 * dSiv + LogP[k];
                    // Keeps the top two scores in one pass. A new best pushes the old best down to
                    // second place, and a score between the two replaces only the second. Example:
                    // scores 3, 7 and 5 give 7 first and 5 second.
                    if (dtemp > distance2)
                    {
                        if (dtemp > distance)
                        {
                            max_index = k;
                            distance2 = distance;
                            distance = dtemp;
                        }
                        else
                        {
                            distance2 = dtemp;
                        }
                    }
                }
                // PredStr takes the top-scoring group, and the two score vectors keep the winning
                // and runner-up scores for the row. With only one group, Scores2Vector stays
                // double.MinValue.
                PredStr[i] = Group_Items[max_index];
                ScoresVector[i] = distance;
                Scores2Vector[i] = distance2;
            }
        }


        /// <summary>
        /// Classical quadratic rule with the same score as the robust one, using each group's
        /// sample mean and covariance. Any group with n1 &lt;= n2 (rows not above variables) sets
        /// NumObs_Flag and ends with null outputs.
        /// </summary>
        public static void Quadratic_Discriminant_Classical(int nn, int pp, string[] Group_Items, string[] GroupVector,
            double[] PriorsVec, double[,] dataMatrix,
            out string[] PredStr, out double[] ScoresVector, out double[] Scores2Vector,
            out bool NumObs_Flag, out bool SingularFlag)
        {
            int i, j, k;
            int gg = Group_Items.Length;
            double[] SiVector, LogP;
            double[,] MVMatrix;
            double[,,] SiMatrix;
            bool NO_Flag = false;

            SiVector = new double[gg];
            LogP = new double[gg];
            MVMatrix = new double[gg, pp];
            SiMatrix = new double[gg, pp, pp];
            NumObs_Flag = NO_Flag;
            SingularFlag = NO_Flag;
            // Groups are fitted in order, and the first failing group ends the method with null
            // outputs.
            for (k = 0; k < gg; k++)
            {
                double[,] SubGrpMatrix = null;
                int n1, n2;
                string sub = Group_Items[k];

                MatVec.retrieve_Group_Data_Matrix(nn, pp, sub, GroupVector, dataMatrix, out n1, out n2,
                    out SubGrpMatrix);
                // Mean and covariance are both computed before the size test, which reads only n1
                // and n2.
                double[] MeanVector = MatVec.get_Mean_Vector(n1, n2, SubGrpMatrix);
                double[,] SBL = MatVec.get_Covariance_S_Matrix(n1, n2, SubGrpMatrix, out SingularFlag);
                // Example: a group of 4 rows with 4 variables fails the n1 <= n2 test and sets
                // NumObs_Flag. A singular covariance alone leaves NumObs_Flag false.
                if (SingularFlag || n1 <= n2)
                {
                    if (n1 <= n2) NumObs_Flag = true;
                    PredStr = null;
                    ScoresVector = null;
                    Scores2Vector = null;
                    return;
                }
                // The inverse is taken with n2 as its order, which must equal pp for the copies
                // into the pp-sized holders to line up.
                double[,] SIMatrix = MatVec.get_Inverse_Covariance_S_Matrix(n2, SBL, out SingularFlag);
                // save the mean vector at the kth group
                for (j = 0; j < n2; j++)
                    MVMatrix[k, j] = MeanVector[j];

                // A null inverse is recorded as NaN entries and a NaN determinant, so the group's
                // score becomes NaN and cannot win a comparison.
                if(SIMatrix!=null) {
                    for (i = 0; i < n2; i++)
                        for (j = 0; j < n2; j++)
                            SiMatrix[k, i, j] = SIMatrix[i, j]; // save SI at the kth group
                    SiVector[k] = MatVec.calc_Determinant(SBL);
                    LogP[k] = Math.Log(PriorsVec[k]);
                } else {
                    for (i = 0; i < n2; i++)
                        for (j = 0; j < n2; j++)
                            SiMatrix[k, i, j] = double.NaN; // save SI at the kth group
                    SiVector[k] = double.NaN;
                    LogP[k] = Math.Log(PriorsVec[k]);
                }
            } // end for each group
            // Output arrays are allocated only after every group has been fitted.
            PredStr = new string[nn];
            ScoresVector = new double[nn];
            Scores2Vector = new double[nn];
            for (i = 0; i < nn; i++) // for each row determine max distance to each group
            {
                double distance = double.MinValue;
                double distance2 = double.MinValue;
                int max_index = 0;
                for (k = 0; k < gg; k++)
                {
                    // Each row is scored against every group with -0.5 ln|S_k| - 0.5 d' S_k^-1 d +
                    // ln(prior_k), and the best two scores are kept as in the robust version.
                    double sidet = SiVector[k];
                    double[] smvr = MatVec.get_Row_Vector_From_Matrix(gg, pp, k, MVMatrix);
                    double[,] sii = MatVec.get_Matrix_From_Holder(gg, pp, pp, k, SiMatrix);
                    if(sii[0,0]!=double.NaN) {
                        double[] DRR = new double[pp];
                        for (j = 0; j < pp; j++)
                            DRR[j] = dataMatrix[i, j] - smvr[j];
                        double[] DtardSiv = MatVec.get_Vector_Times_Matrix_Vector(pp, pp, DRR, sii);
                        double dSiv = MatVec.calc_Vector_Times_Vector_Value(pp, DtardSiv, DRR);
                        double dtemp = -0.5 * Math.Log(sidet) - 0.5 * dSiv + LogP[k];
                        if (dtemp > distance2)
                        {
                            if (dtemp > distance)
                            {
                                max_index = k;
                                distance2 = distance;
                                distance = dtemp;
                            }
                            else
                            {
                                distance2 = dtemp;
                            }
                        }
                    }
                }
                // With only one group Scores2Vector stays double.MinValue, since no second score
                // ever replaces the sentinel.
                PredStr[i] = Group_Items[max_index];
                ScoresVector[i] = distance;
                Scores2Vector[i] = distance2;
            }
        }

        // linear disc. function of the form y= c'x + ln f(x) with unequal case excluded; also, for each obs, 2 distances are calc'd
        // a singular pooled matrix sets the flag instead of ending the program
        public static void Linear_Discriminant_Function(int nn, int pp, string[] Group_Items, string[] GroupVector,
            double[] PriorsVec, double[,] Pooled_Matrix, double[,] dataMatrix,
            out string[] PredStr, out double[] DisConst, out double[] ScoresVector, out double[] Scores2Vec,
            out double[,] DisCoef_Matrix, out bool SingularFlag)
        {
            int i, j, k;
            int gg = Group_Items.Length;
            double[] LogP = new double[gg];
            double[,] Group_Mean_Matrix = new double[gg, pp];
            // U_Matrix refers to the caller's pooled matrix itself, and it is only read here.
            double[,] U_Matrix = Pooled_Matrix;
            // Sp is inverted once and reused for every group constant, every coefficient and every
            // row score below.
            double[,] I_Matrix = MatVec.get_Inverse_Covariance_S_Matrix(pp, U_Matrix, out SingularFlag);
            if (SingularFlag == true)
            {
                PredStr = null;
                ScoresVector = null;
                Scores2Vec = null;
                DisConst = null;
                DisCoef_Matrix = null;
                return;
            }
            // The first loop gathers each group's mean and log prior. A null group matrix ends the
            // method with every output null.
            k = 0;
            for (; k < gg; k++)
            {
                int n1, n2;
                double[] MeanVector = null;
                double[,] SubGrpMatrix = null;
                string sub = Group_Items[k];
                MatVec.retrieve_Group_Data_Matrix(nn, pp, sub, GroupVector, dataMatrix, out n1, out n2,
                    out SubGrpMatrix);
                if(SubGrpMatrix == null) {
                    PredStr = null;
                    ScoresVector = null;
                    Scores2Vec = null;
                    DisConst = null;
                    DisCoef_Matrix = null;
                    return;
                }
                MeanVector = MatVec.get_Mean_Vector(n1, n2, SubGrpMatrix);
                j = 0;
                for (; j < pp; j++)
                    Group_Mean_Matrix[k, j] = MeanVector[j];
                // A zero prior gives a log of negative infinity, so that group's score can never
                // win, and a negative prior gives NaN.
                LogP[k] = Math.Log(PriorsVec[k]);
            }
            double[] TwoD = new double[gg];
            k = 0;
            // DisConst[k] = -0.5 m_k' Sp^-1 m_k + ln(prior_k), the part of the linear score that
            // does not depend on the row.
            for (; k < gg; k++)
            {
                double[] vector = MatVec.get_Row_Vector_From_Matrix(gg, pp, k, Group_Mean_Matrix);
                // Tempx holds m_k' Sp^-1, and the next line dots it with m_k.
                double[] Tempx = MatVec.get_Vector_Times_Matrix_Vector(pp, pp, vector, I_Matrix);
                double denominator = MatVec.calc_Vector_Times_Vector_Value(pp, Tempx, vector);
                // Example: m'Sp^-1 m = 4 and prior 0.5 give -2 + ln 0.5, which is about -2.693.
                TwoD[k] = -0.5 * denominator + LogP[k];
            }
            // DisConst is the same array as TwoD, and it is returned to the caller.
            DisConst = TwoD;
            // calc. coefficients
            double[,] W = MatVec.get_Transpose_Matrix(gg, pp, Group_Mean_Matrix);
            // Stacks Sp^-1 m_k as columns, giving pp rows by gg columns.
            double[,] Tmp = MatVec.get_Matrix_Times_Matrix(pp, pp, I_Matrix, pp, gg, W);
            DisCoef_Matrix = Tmp;
            // linear score vector function
            PredStr = new string[nn];
            ScoresVector = new double[nn];
            Scores2Vec = new double[nn];
            // Each row gets x' Sp^-1 m_k + DisConst[k] for every group and keeps the best two
            // scores.
            for (i = 0; i < nn; i++)
            {
                double distance = double.MinValue;
                double distance2 = double.MinValue;
                int max_index = 0;
                k = 0;
                for (; k < gg; k++)
                {
                    double[] DRow = MatVec.get_Row_Vector_From_Matrix(gg, pp, k, Group_Mean_Matrix);
                    double[] TargetRow = new double[pp];
                    for (j = 0; j < pp; j++)
                        TargetRow[j] = dataMatrix[i, j];
                    double[] inverseD = MatVec.get_Vector_Times_Matrix_Vector(pp, pp, DRow, I_Matrix);
                    // Scalar1 is x' Sp^-1 m_k. Example: Scalar1 = 3 with DisConst[k] = -2.693
                    // gives a score of about 0.307.
                    double Scalar1 = MatVec.calc_Vector_Times_Vector_Value(pp, inverseD, TargetRow);
                    double dtemp = Scalar1 + DisConst[k];
                    if (dtemp > distance2)
                    {
                        if (dtemp > distance)
                        {
                            max_index = k;
                            distance2 = distance;
                            distance = dtemp;
                        }
                        else
                        {
                            distance2 = dtemp;
                        }
                    }
                }
                // With only one group Scores2Vec stays double.MinValue.
                PredStr[i] = Group_Items[max_index];
                ScoresVector[i] = distance;
                Scores2Vec[i] = distance2;
            }
        }

        /// <summary>
        /// Precomputes what calc_Fisher_Predicted_Group needs: group mean rows in MV_Matrix and s
        /// discriminant rows in SEV_Matrix. Here the rows are the raw eigenvector columns, not
        /// scaled by the pooled matrix, so Pooled_Matrix is only checked for null.
        /// </summary>
        public static void Fisher_Prediction(int nn, int pp, int s, string[] Group_Items, string[] GroupVector,
            double[] EV, double[,] EM, double[,] Pooled_Matrix, double[,] dataMatrix,
            out double[,] MV_Matrix, out double[,] SEV_Matrix)
        {
            if (null == EV || null == EM || null == Pooled_Matrix)
            {
                MV_Matrix = SEV_Matrix = null;
                return;
            }
            int i, j, k;
            int gg = Group_Items.Length;
            // SEV_Matrix is s by pp and MV_Matrix gg by pp, the shapes that
            // calc_Fisher_Predicted_Group reads.
            SEV_Matrix = new double[s, pp];
            MV_Matrix = new double[gg, pp];

            // vectors of means for each group
            k = 0;
            // Group means cover every listed group in Group_Items order, and
            // calc_Fisher_Predicted_Group maps a winning index back to a label through that same
            // order.
            for (; k < gg; k++)
            {
                int n1, n2;
                double[] MeanVector = null;
                double[,] TwoD = null;
                string grp = Group_Items[k];
                MatVec.retrieve_Group_Data_Matrix(nn, pp, grp, GroupVector, dataMatrix, out n1, out n2, out TwoD);
                MeanVector = MatVec.get_Mean_Vector(n1, n2, TwoD);
                j = 0;
                for (; j < pp; j++)
                    MV_Matrix[k, j] = MeanVector[j];
            }
            // vectors for SEV_Matrix
            for (i = 0; i < s; i++)
            {
                // The rank is 1-based, hence i + 1. EV and EM must come from the same eigen
                // decomposition for the exact-value lookup to pick the right column.
                double[] Drow = DA.get_DA_Vector(pp, i + 1, EV, EM);
                j = 0;
                for (; j < pp; j++)
                    SEV_Matrix[i, j] = Drow[j];
            }
        }

        /// <summary>
        /// Group mean vectors, one row per entry of Group_Items, for the linear rule. Returns null
        /// on any null input.
        /// </summary>
        public static double[,] get_LDA_Prediction_Matrix(int nn, int pp, string[] Group_Items, string[] GroupVector,
            double[,] dataMatrix)
        {
            if (null == Group_Items || null == GroupVector || null == dataMatrix)
                return null;
            int i, j;
            int gg = Group_Items.Length;
            double[,] MV_Matrix = new double[gg, pp];
            // vectors of means for each group
            for (j = 0; j < gg; j++)
            {
                int n1, n2;
                double[] MeanVector = null;
                double[,] TwoD = null;
                string grp = Group_Items[j];
                MatVec.retrieve_Group_Data_Matrix(nn, pp, grp, GroupVector, dataMatrix, out n1, out n2, out TwoD);
                MeanVector = MatVec.get_Mean_Vector(n1, n2, TwoD);
                for (i = 0; i < pp; i++)
                    MV_Matrix[j, i] = MeanVector[i];
            }
            return MV_Matrix;
        }

        /// <summary>
        /// Fits the robust quadratic rule without scoring rows: it returns per-group determinants,
        /// log priors, robust means and inverse covariances for calc_QDA_Prediction_Group. It
        /// leaves early on Leverage failure, or with NENO_Flag when the weights sum to less than
        /// n2.
        /// </summary>
        public static void QDA_Robust_Prediction(int nn, int pp, int M_Code, int P_Code, int IE_Code,
            int NumbIter, bool Beta_Flag, double CritAlpha, double Alpha, double Trim,
            string[] Group_Items, string[] GroupVector, double[] PriorsVec, double[,] dataMatrix, out double[] Sdet,
            out double[] LogP, out double[,] MV_Matrix, out double[,,] SI_Holder, out bool NENO_Flag, out bool SingularFlag, out bool OKG_SingularFlag)
        {
            int i, j, k;
            int gg = Group_Items.Length;
            // Outputs are allocated before the loop, so an early return leaves zeros in the slots
            // of groups not yet reached, and callers must check the flags.
            Sdet = new double[gg];
            LogP = new double[gg];
            MV_Matrix = new double[gg, pp];
            SI_Holder = new double[gg, pp, pp];
            NENO_Flag = false;
            SingularFlag = false;
            OKG_SingularFlag = false;
            for (k = 0; k < gg; k++)
            {
                double[,] SubGrpMatrix = null;
                int n1, n2;
                string sub = Group_Items[k];
                MatVec.retrieve_Group_Data_Matrix(nn, pp, sub, GroupVector, dataMatrix, out n1, out n2,
                    out SubGrpMatrix);
                bool Group_OK, IQR_Fix;
                double dvalue;
                double[] WVector, STV;
                double[,] SBL;
                // A Leverage failure returns with only the flags that Leverage itself set, and
                // NENO_Flag stays false.
                if (!MOut.Leverage(n1, n2, M_Code, IE_Code, NumbIter, Beta_Flag, Alpha, Trim, CritAlpha, SubGrpMatrix,
                    out Group_OK, out IQR_Fix, out dvalue, out WVector, out STV, out SBL, out SingularFlag, out OKG_SingularFlag))
                {
                    return;
                }
                // The threshold here is weight sum < n2. Quadratic_Discriminant_Robust rejects sum
                // <= pp, so a group whose weights sum to exactly pp passes here but not there.
                if (Calc.Weighted_Sum(n1, WVector) < n2)
                {
                    NENO_Flag = true;
                    return;
                }
                // The robust mean and the inverse use the same weights and SBL that Leverage
                // produced.
                double[] TwoD = MatVec.get_Weighted_Mean_Vector(n1, n2, WVector, SubGrpMatrix);
                double[,] SIMatrix = MatVec.get_Inverse_Covariance_S_Matrix(n2, SBL, out SingularFlag);
                // A singular or null inverse returns with SingularFlag as the inverse call set it.
                if (SingularFlag || null == SIMatrix)
                    return;
                for (j = 0; j < pp; j++)
                    MV_Matrix[k, j] = TwoD[j];
                for (i = 0; i < pp; i++)
                    for (j = 0; j < pp; j++)
                        SI_Holder[k, i, j] = SIMatrix[i, j]; // this is SI at the kth group
                // Sdet[k] is |S_k| and LogP[k] is ln(prior_k), the per-group constants that
                // calc_QDA_Prediction_Group adds to each score.
                Sdet[k] = MatVec.calc_Determinant(SBL);
                LogP[k] = Math.Log(PriorsVec[k]);
            }
        }

        /// <summary>
        /// Fits the classical quadratic rule for later scoring. The LogP out argument holds
        /// ln(prior) per group, although callers name it after eigenvalues. Any group with n1 &lt;=
        /// n2 sets NENO_Flag and returns.
        /// </summary>
        public static void QDA_Prediction(int nn, int pp, string[] Group_Items, string[] GroupVector,
            double[] PriorsVec, double[,] dataMatrix, out double[] Sdet,
            out double[] LogP, out double[,] MV_Matrix, out double[,,] SI_Holder,
            out bool NENO_Flag, out bool SingularFlag)
        {
            int i, j, k;
            int gg = Group_Items.Length;
            NENO_Flag = false;
            SingularFlag = false;
            Sdet = new double[gg];
            LogP = new double[gg];
            MV_Matrix = new double[gg, pp];
            SI_Holder = new double[gg, pp, pp];
            for (k = 0; k < gg; k++)
            {
                double[,] SubGrpMatrix = null;
                int n1, n2;
                string sub = Group_Items[k];
                MatVec.retrieve_Group_Data_Matrix(nn, pp, sub, GroupVector, dataMatrix, out n1, out n2,
                    out SubGrpMatrix);
                // Size is tested before any covariance work. Example: 4 rows and 4 variables fail
                // and set NENO_Flag.
                if (n1 <= n2)
                {
                    NENO_Flag = true;
                    return;
                }
                double[] MeanVector = MatVec.get_Mean_Vector(n1, n2, SubGrpMatrix);
                double[,] SBL = MatVec.get_Covariance_S_Matrix(n1, n2, SubGrpMatrix, out SingularFlag);
                if (SingularFlag)
                    return;
                // The SingularFlag from the covariance is overwritten here by the inverse's
                // result.
                double[,] SIMatrix = MatVec.get_Inverse_Covariance_S_Matrix(n2, SBL, out SingularFlag);
                if (SingularFlag)
                    return;
                // With a null inverse, the group's mean, inverse and constants all become NaN. The
                // score calc_QDA_Prediction_Group forms for that group is then NaN, and NaN never
                // wins a greater-than test.
                if(SIMatrix != null) {
                for (j = 0; j < n2; j++)
                    MV_Matrix[k, j] = MeanVector[j];
                for (i = 0; i < n2; i++)
                    for (j = 0; j < n2; j++)
                        SI_Holder[k, i, j] = SIMatrix[i, j]; // this is SI at the kth group
                Sdet[k] = MatVec.calc_Determinant(SBL);
                LogP[k] = Math.Log(PriorsVec[k]);
                } else {
                for (j = 0; j < n2; j++)
                    MV_Matrix[k, j] = double.NaN;
                for (i = 0; i < n2; i++)
                    for (j = 0; j < n2; j++)
                        SI_Holder[k, i, j] = double.NaN; // this is SI at the kth group
                Sdet[k] = double.NaN;
                LogP[k] = double.NaN;
                }
            }
        }

        /// <summary>
        /// Scores one row against precomputed Fisher means and directions, and returns the group
        /// with the smallest summed squared projection. The first group wins a tie. Null matrices
        /// return a message string instead of a group label, and it then counts as a wrong
        /// prediction wherever it is compared with labels.
        /// </summary>
        public static string calc_Fisher_Predicted_Group(int nn, int pp, int s, string[] Group_Items,
            double[] RowVector, double[,] MV_Matrix, double[,] SEV_Matrix)
        {
            if (null == MV_Matrix || null == SEV_Matrix)
                return "Failed because of null matrix";
            int i, j, k;
            int gg = Group_Items.Length;
            double distance = double.MaxValue;
            int min_index = 0;
            // distances[k] is the summed squared projection for group k, and the minimum is found
            // in a second pass.
            double[] distances = new double[gg];
            k = 0;
            for (; k < gg; k++)
            {
                double[] grpmvrow = MatVec.get_Row_Vector_From_Matrix(gg, pp, k, MV_Matrix);
                double vectordistance = 0;
                double[] diff = new double[pp];
                // Example: projections 2 and 1 onto two directions give 4 + 1 = 5 for that group.
                for (i = 0; i < s; i++)
                {
                    double[] sei = MatVec.get_Row_Vector_From_Matrix(s, pp, i, SEV_Matrix);
                    for (j = 0; j < pp; j++)
                        diff[j] = RowVector[j] - grpmvrow[j];
                    vectordistance = vectordistance + Math.Pow(MatVec.calc_Vector_Times_Vector_Value(pp, sei, diff), 2);
                }
                distances[k] = vectordistance;
            }
            k = 0;
            for (; k < gg; k++)
                if (distances[k] < distance)
                {
                    distance = distances[k];
                    min_index = k;
                }
            return Group_Items[min_index];
        }

        /// <summary>
        /// Linear score for one row against precomputed group means: x' Sp^-1 m_k - 0.5 m_k' Sp^-1
        /// m_k + ln(p_k). The pooled matrix is inverted again on every call. g must match the row
        /// count of LDA_Prediction_Matrix and the length of PriorsVec.
        /// </summary>
        public static string calc_LDA_Prediction_Group(int g, int nn, int pp,
            string[] Group_Items, double[] PriorsVec, double[] RowVector, double[,] Pooled_Matrix,
            double[,] LDA_Prediction_Matrix, out bool SingularFlag)
        {
            int k = 0;
            double distance = double.MinValue;
            // A singular Sp returns null instead of a label, so callers must check SingularFlag
            // before using the result.
            double[,] I_Matrix = MatVec.get_Inverse_Covariance_S_Matrix(pp, Pooled_Matrix, out SingularFlag);
            if (SingularFlag)
                return null;
            // g rows of LDA_Prediction_Matrix and g priors are read, both in Group_Items order.
            for (int i = 0; i < g; i++)
            {
                double[] TwoD = MatVec.get_Row_Vector_From_Matrix(g, pp, i, LDA_Prediction_Matrix);
                double[] TVector = MatVec.get_Vector_Times_Matrix_Vector(pp, pp, TwoD, I_Matrix);
                // S1 = m_i' Sp^-1 x and S2 = m_i' Sp^-1 m_i. Example: S1 = 3, S2 = 4 and prior 0.5
                // give 3 - 2 - 0.693 = 0.307.
                double S1 = MatVec.calc_Vector_Times_Vector_Value(pp, TVector, RowVector);
                double S2 = MatVec.calc_Vector_Times_Vector_Value(pp, TVector, TwoD);
                double val = S1 - 0.5 * S2 + Math.Log(PriorsVec[i]);
                // The strict greater-than keeps the earlier group on a tie, and k stays 0 when no
                // score beats double.MinValue.
                if (val > distance)
                {
                    k = i;
                    distance = val;
                }
            }
            return Group_Items[k];
        }

        /// <summary>
        /// Quadratic score for one row from the parts made by QDA_Prediction or
        /// QDA_Robust_Prediction. The largest score wins, and a NaN score never wins.
        /// </summary>
        public static string calc_QDA_Prediction_Group(int nn, int pp, string[] Group_Items,
            double[] RowVector, double[] Sdet, double[] LogP, double[,] MV_Matrix, double[,,] SI_Holder)
        {
            int i, j;
            int gg = Group_Items.Length;
            double distance = double.MinValue;
            int k = 0;
            for (j = 0; j < gg; j++)
            {
                // Sdet, LogP, MV_Matrix and SI_Holder are all indexed by the same group position j
                // as Group_Items.
                double Sidet = Sdet[j];
                double[] Sum_MVrow = MatVec.get_Row_Vector_From_Matrix(gg, pp, j, MV_Matrix);
                double[,] Sii = MatVec.get_Matrix_From_Holder(gg, pp, pp, j, SI_Holder);
                double[] DiffRow = new double[pp];
                for (i = 0; i < pp; i++)
                    DiffRow[i] = RowVector[i] - Sum_MVrow[i];
                double[] DtardSii = MatVec.get_Vector_Times_Matrix_Vector(pp, pp, DiffRow, Sii);
                double DSii = MatVec.calc_Vector_Times_Vector_Value(pp, DtardSii, DiffRow);
                // Example: |S| = 1, d' S^-1 d = 2 and ln(prior) = -0.693 give -1.693.
                double Score = -0.5 * Math.Log(Sidet) - 0.5 * DSii + LogP[j];
                // The strict greater-than keeps the earlier group on a tie, and k stays 0 if every
                // score is NaN.
                if (Score > distance)
                {
                    k = j;
                    distance = Score;
                }
            }
            return Group_Items[k];
        }

        /// <summary>
        /// Keeps only labelled rows, which must all come before any unknown row. A known label
        /// after an unknown one sets BadOrderFlag and returns null. Example: labels A, A, UNK, B
        /// fail, while A, B, UNK, UNK keep the first 2 rows.
        /// </summary>
        public static double[,] get_DA_Matrix(int n, int p, string[] dalGroupVec, double[,] dalDataMatrix, out int nn, out bool BadOrderFlag, out int[] ObsVector, out string[] GroupVector)
        {

            // get new nn and dal matrix
            bool UnkFlag = false;
            // x holds the first three characters of the label being tested.
            string x = "";
            // nn counts known labels, and when the pass finishes it is the length of the leading
            // known block.
            nn = 0;
            BadOrderFlag = false;
            GroupVector = null;
            ObsVector = null;

            int i;
            for (i = 0; i < n; i++)
            {
                // Labels shorter than three characters always count as known, the same rule
                // isUnknown uses.
                if (dalGroupVec[i].Length >= 3)
                {
                    // The comparison ignores case, as in isUnknown.
                    x = dalGroupVec[i].Substring(0, 3);
                    if (x.ToUpper() == "UNK")
                        UnkFlag = true;
                    else
                    {
                        if (UnkFlag)
                        {
                            BadOrderFlag = true;
                            return null;
                        }
                        nn++;
                    }
                }
                else
                {
                    if (UnkFlag)
                    {
                        BadOrderFlag = true;
                        return null;
                    }
                    else
                        nn++;
                }
            }

            // removed unknown data matrix, GroupVector and Observation vector
            double[,] DataMatrix = new double[nn, p];
            // ObsVector and GroupVector are sized to the kept rows only.
            ObsVector = new int[nn];
            GroupVector = new string[nn];
            int ii;
            int jj;
            // The first nn rows can be copied directly because the order check guarantees that all
            // unknown rows follow them.
            for (ii = 0; ii < nn; ii++)
            {
                for (jj = 0; jj < p; jj++)
                    DataMatrix[ii, jj] = dalDataMatrix[ii, jj];
                GroupVector[ii] = dalGroupVec[ii];
                // ObsVector numbers kept rows from 1, and these are also their positions in the
                // input, since only a trailing block is dropped.
                ObsVector[ii] = ii + 1;
            }
            return DataMatrix;
        }

        /// <summary>
        /// Scores fail when any discriminant column is constant, all below 1e-10 in magnitude, or
        /// all above 1e10, since such columns cannot separate groups.
        /// </summary>
        public static bool Fails_Scores_Test(int n, int s, double[,] Scores)
        {
            // Each of the s score columns is tested in turn, and the first failing test in any
            // column returns true.
            for (int i = 0; i < s; i++)
            {
                double[] Column = new double[n];
                Column = MatVec.get_Column_From_Matrix(n, s, i, Scores);
                if (Test.All_Values_Same(n, Column))
                    return true;
                // 1.0 / 10000000000.0 is 1e-10, the smallness threshold, and 10000000000.0 below
                // is 1e10.
                if (Test.All_Absolute_Values_Small(n, (1.0 / 10000000000.0), Column))
                    return true;
                if (Test.All_Absolute_Values_Large(n, 10000000000.0, Column))
                    return true;

            }
            return false;
        }

        /// <summary>
        /// The same three tests applied to the best and second-best score vectors. Either vector
        /// failing fails the whole check.
        /// </summary>
        public static bool Fails_Scores_Test(int n, double[] ScoresVector, double[] ScoresVector2)
        {
            if (Test.All_Values_Same(n, ScoresVector))
                return true;
            if (Test.All_Absolute_Values_Small(n, (1.0 / 10000000000.0), ScoresVector))
                return true;
            if (Test.All_Absolute_Values_Large(n, 10000000000.0, ScoresVector))
                return true;
            if (Test.All_Values_Same(n, ScoresVector2))
                return true;
            if (Test.All_Absolute_Values_Small(n, (1.0 / 10000000000.0), ScoresVector2))
                return true;
            if (Test.All_Absolute_Values_Large(n, 10000000000.0, ScoresVector2))
                return true;
            return false;
        }

        /// <summary>
        /// P_Code 1 gives equal priors 1/gg. 2 gives priors proportional to group counts (example:
        /// 30 of 100 rows gives 0.3). 3 copies the caller's priors. Any other code leaves all
        /// priors 0, and their logarithms become negative infinity in the scoring rules.
        /// </summary>
        private static double[] get_PriorsVector(int nn, int P_Code, string[] Group_Items,
            string[] GroupVector, double[] PriorsVector)
        {
            int i;
            int gg = Group_Items.Length;
            // Count_Array[i] is the number of rows labelled Group_Items[i], and only P_Code 2
            // reads it.
            int[] Count_Array = MatVec.get_By_Group_Count_Vector(nn, Group_Items, GroupVector);
            double[] PriorsVec = new double[gg];
            switch (P_Code)
            {
                case 1:
                    // Example: 4 groups give 0.25 each.
                    for (i = 0; i < gg; i++)
                        PriorsVec[i] = 1.0 / gg;
                    break;
                case 2:
                    // The counts are divided by nn, so the priors sum to 1 only when every row
                    // belongs to a listed group.
                    for (i = 0; i < gg; i++)
                        PriorsVec[i] = (double)Count_Array[i] / (double)nn;
                    break;
                case 3:
                    // With P_Code 3, a caller vector longer than the group list returns null. A
                    // shorter one makes the copy loop read past its end.
                    if (gg < PriorsVector.Length)
                        return null;
                    for (i = 0; i < gg; i++)
                        PriorsVec[i] = PriorsVector[i];
                    break;
                default:
                    break;
            }
            return PriorsVec;
        }

        // Distance wighted flag computation 
        public static double[] get_Updated_Weights(int n, string Group, string[] GroupVector,
            double[] GroupWeights, double[] PreviousWeights)
        {
            int i, j;
            // j walks GroupWeights in step with the rows labelled Group, so GroupWeights must list
            // that group's weights in row order, one per matching row. Example: labels A, B, A
            // with Group A and GroupWeights (0.9, 0.4) give (0.9, PreviousWeights[1], 0.4).
            j = 0;
            if (null == GroupWeights || null == PreviousWeights)
                return null;
            double[] UpdatedWeights = new double[n];
            for (i = 0; i < n; i++)
            {
                // Labels are compared by ordinal equality, so case matters.
                if (Group != GroupVector[i])
                    UpdatedWeights[i] = PreviousWeights[i];
                else
                {
                    UpdatedWeights[i] = GroupWeights[j];
                    j++;
                }
            }
            return UpdatedWeights;
        }

        // classical validation
        public static void Validate_FDA_Classical(int nn, int pp, string[] GroupVector, double[,] dataMatrix, out int Number_Correct, out int Number_Incorrect, out bool NumObs_Flag, out bool SingularFlag)
        {
            // Checks the classical Fisher rule by resubstitution. Pooled, B and W are fitted on
            // all rows, W^-1 B is formed, every row is predicted with
            // get_Fisher_Predicted_Group_Vector, and each prediction is compared with the row's
            // own label.
            int i;
            double[,] WMatrix = null;
            double[,] BMatrix = null;
            double[,] SigmaPooled = null;
            double[,] WBMatrix = null;
            double[,] MeanMatrix = null;
            double[,] ScoreMatrix = null;
            string[] PredStr = null;
            int p;
            // next the group items vector which still contains "Unknowns"
            string[] Group_Items = MatVec.get_Ordered_Group_Items_Vector(nn, GroupVector);
            int gg = Group_Items.Length;
            // At most min(pp, groups - 1) discriminants exist. Example: pp = 4 and 3 groups give s
            // = 2.
            if (pp >= gg)
                p = gg - 1;
            else
                p = pp;
            // s is the number of discriminant directions passed on to prediction.
            int s = p;



            bool NO_Flag = false;

            NumObs_Flag = NO_Flag;
            SingularFlag = NO_Flag;

            int incorrect_validate_count = 0;
            int correct_validate_count = 0;

            // Counts start at 0, so an early return on a flag reports no classifications.
            Number_Incorrect = incorrect_validate_count;
            Number_Correct = correct_validate_count;

            // get the pooled covariance matrix
            SigmaPooled = DA.get_Classical_Pooled_Covariance_Matrix(gg, nn, pp, Group_Items, GroupVector, dataMatrix,
                out NumObs_Flag, out SingularFlag);
            if (NumObs_Flag || SingularFlag)
                return;

            // get B Matrix
            BMatrix = DA.get_Classical_Between_Groups_Matrix(nn, pp, Group_Items, GroupVector, dataMatrix);

            // get W Matrix
            WMatrix = DA.get_Classical_Within_Groups_Matrix(nn, pp, Group_Items, GroupVector, dataMatrix,
                out NumObs_Flag, out SingularFlag);
            if (NumObs_Flag || SingularFlag)
                return;

            // get W(Inverse)B->WiB
            WBMatrix = DA.get_W_Inverse_B_Matrix(pp, WMatrix, BMatrix, out SingularFlag);

            // Fisher Prediction			
            PredStr = DA.get_Fisher_Predicted_Group_Vector(nn, pp, s, Group_Items, GroupVector,
                WBMatrix, SigmaPooled, dataMatrix, out ScoreMatrix, out MeanMatrix);
            // A null prediction vector sets both counts to Int32.MinValue, which callers can tell
            // apart from the zeros left by a flagged early return. Otherwise each row's label is
            // compared with its prediction by ordinal string equality.
            if (null == PredStr)
            {
                incorrect_validate_count = Int32.MinValue;
                correct_validate_count = incorrect_validate_count;
                Number_Incorrect = incorrect_validate_count;
                Number_Correct = correct_validate_count;
                return;
            }

            // count how many were correctly classified
            for (i = 0; i < nn; i++)
                if (GroupVector[i] == PredStr[i])
                    Number_Correct++;
                else
                    Number_Incorrect++;
        }

        /// <summary>
        /// Resubstitution check of the linear rule. Other_Flag reports a failure of the rule
        /// itself, apart from too few rows or a singular pooled matrix.
        /// </summary>
        public static void Validate_LDA_Classical(int nn, int pp, int P_Code, string[] GroupVector,
            double[] PriorsVector, double[,] dataMatrix,
            out int Number_Correct, out int Number_Incorrect, out bool Other_Flag, out bool NumObs_Flag, out bool SingularFlag)
        {
            int cgg;
            double[] DisConst = null;
            double[] ScoresVector = null;
            double[] Scores2Vector = null;
            double[,] DisCoef_Matrix = null;
            double[,] Pooled_Matrix = null;
            string[] PredStr;

            // Group_Items is built from every label in GroupVector, so the priors must follow its
            // order.
            string[] Group_Items = MatVec.get_Ordered_Group_Items_Vector(nn, GroupVector);

            bool NO_Flag = false;

            Other_Flag = NO_Flag;

            NumObs_Flag = NO_Flag;
            SingularFlag = NO_Flag;

            int incorrect_validate_count = 0;
            int correct_validate_count = 0;

            Number_Incorrect = incorrect_validate_count;
            Number_Correct = correct_validate_count;

            int i;
            cgg = Group_Items.Length;
            // get the classical pooled
            Pooled_Matrix = DA.get_Classical_Pooled_Covariance_Matrix(cgg, nn, pp, Group_Items, GroupVector, dataMatrix,
                out NumObs_Flag, out SingularFlag);
            if (NumObs_Flag || SingularFlag)
                return;

            // PriorsVector passes straight through, so it must hold one prior per entry of
            // Group_Items, in the same order.
            DA.Linear_Discriminant_Function(nn, pp, Group_Items, GroupVector, PriorsVector, Pooled_Matrix, dataMatrix,
                out PredStr, out DisConst, out ScoresVector, out Scores2Vector, out DisCoef_Matrix, out SingularFlag);
            if (null == PredStr)
            {
                Other_Flag = true;
                return;
            }
            for (i = 0; i < nn; i++)
                if (GroupVector[i] == PredStr[i])
                    Number_Correct++;
                else
                    Number_Incorrect++;
        }

        /// <summary>
        /// Resubstitution check of the quadratic rule. Failure sets both counts to -1.
        /// </summary>
        public static void Validate_QDA_Classical(int nn, int pp, int P_Code, string[] GroupVector, double[] PriorsVector,
            double[,] dataMatrix, out int Number_Correct, out int Number_Incorrect, out bool NumObs_Flag, out bool SingularFlag)
        {
            string[] PredStr;
            string[] Group_Items = MatVec.get_Ordered_Group_Items_Vector(nn, GroupVector);
            double[] ScoresVector = null;
            double[] Scores2Vector = null;

            SingularFlag = false;

            Number_Incorrect = Number_Correct = 0;

            // NumObs_Flag and SingularFlag come straight from the quadratic fit.
            DA.Quadratic_Discriminant_Classical(nn, pp, Group_Items, GroupVector, PriorsVector, dataMatrix,
                out PredStr, out ScoresVector, out Scores2Vector, out NumObs_Flag, out SingularFlag);
            if (null == ScoresVector || null == PredStr)
            {
                Number_Incorrect = Number_Correct = -1;
                return;
            }
            int i;
            for (i = 0; i < nn; i++)
                if (GroupVector[i] == PredStr[i]) Number_Correct++;
                else Number_Incorrect++;
        }

        // CLASSICAL CROSS_VALIDATION 
        public static void Cross_Validation_Leave_One_Out_Classical(int nn, int pp, int G_Code,
            string[] GroupVector, double[] PriorsVector, double[,] dataMatrix,
            out int Number_Correct, out int Number_Incorrect, out int[] F_Code_Array, out string[] LOO_PredStr, out bool NumObs_Flag)
        {
            // Leave-one-out validation. Each row i is removed, the rule chosen by G_Code (1
            // Fisher, 2 linear, 3 quadratic) is refitted on the other nn - 1 rows, and row i is
            // classified by the refit. Group_Items is built once from all rows, so a group whose
            // only row is held out still appears in the refit.
            int i, cgg;
            bool SingularFlag;
            string random_predicted = "";
            string[] PredStr = new string[nn];
            string[] Group_Items = MatVec.get_Ordered_Group_Items_Vector(nn, GroupVector);
            cgg = Group_Items.Length;
            double[] RowVector;
            // MeanMatrix and ScoreMatrix receive the group means and the discriminant rows from
            // Fisher_Prediction, in that order.
            double[,] DataMatrix_Minus_One_Row, SigmaPooled, BMatrix, WMatrix, WBMatrix, MeanMatrix = null, ScoreMatrix = null;
            double[] EigenValues;
            double[,] EigenVectors;
            double[,] LDA_Prediction_Matrix;
            double[] Sdet = null;
            double[,] MV_Matrix = null;
            double[,,] SI_Holder = null;

            NumObs_Flag = false;
            Number_Correct = Number_Incorrect = 0;

            // F_Code_Array[i] is 0 for a row that was classified, 1 for too few observations and 2
            // for a singular step. Failed rows get an empty prediction.
            F_Code_Array = new int[nn];
            for (i = 0; i < nn; i++)
            {
                // RowVector is the held-out row, and the next two calls build the training matrix
                // and labels without it.
                RowVector = MatVec.get_Row_Vector_From_Matrix(nn, pp, i, dataMatrix);
                DataMatrix_Minus_One_Row = MatVec.get_Matrix_Minus_One_Row_From_Matrix(nn, pp, i, dataMatrix);
                string[] GroupVector_Minus_One_Row =
                    MatVec.get_String_Index_Vector_Minus_Row(nn, i, GroupVector);
                F_Code_Array[i] = 0;
                switch (G_Code)
                {
                    case 1:
                        // This check uses the full nn. The refit on nn - 1 rows is checked again
                        // inside get_Classical_Pooled_Covariance_Matrix.
                        if (nn < pp + cgg)
                        {
                            NumObs_Flag = true;
                            LOO_PredStr = null;
                            return;
                        }
                        // Fisher directions are capped at groups - 1, as in
                        // Validate_FDA_Classical.
                        int p = (pp < cgg) ? pp : (cgg - 1);
                        // The refit passes nn - 1 with the full Group_Items list, so every group
                        // still counts in the row check and in the divisor.
                        SigmaPooled = get_Classical_Pooled_Covariance_Matrix(cgg, nn - 1, pp, Group_Items,
                            GroupVector_Minus_One_Row, DataMatrix_Minus_One_Row, out NumObs_Flag, out SingularFlag);
                        if (NumObs_Flag)
                        {
                            random_predicted = "";
                            F_Code_Array[i] = 1;
                            // break leaves only the switch, so the loop still records the empty
                            // prediction for this row.
                            break;
                        }
                        if (SingularFlag)
                        {
                            random_predicted = "";
                            F_Code_Array[i] = 2;
                            break;
                        }
                        // B sets no flag of its own. The W builder right after it repeats the row
                        // check and sets the flags this switch tests.
                        BMatrix = get_Classical_Between_Groups_Matrix(nn - 1, pp, Group_Items,
                            GroupVector_Minus_One_Row, DataMatrix_Minus_One_Row);
                        WMatrix = get_Classical_Within_Groups_Matrix(nn - 1, pp, Group_Items,
                            GroupVector_Minus_One_Row, DataMatrix_Minus_One_Row, out NumObs_Flag, out SingularFlag);
                        if (NumObs_Flag)
                        {
                            random_predicted = "";
                            F_Code_Array[i] = 1;
                            break;
                        }
                        if (SingularFlag)
                        {
                            random_predicted = "";
                            F_Code_Array[i] = 2;
                            break;
                        }

                        // Each failing step records code 2 and leaves the switch, so the remaining
                        // rows are still processed.
                        WBMatrix = get_W_Inverse_B_Matrix(pp, WMatrix, BMatrix, out SingularFlag);
                        if (SingularFlag)
                        {
                            random_predicted = "";
                            F_Code_Array[i] = 2;
                            break;
                        }
                        EigenValues = Eigen.get_Non_Symmetric_Eigen_Values(pp, WBMatrix, out SingularFlag);
                        if (SingularFlag)
                        {
                            random_predicted = "";
                            F_Code_Array[i] = 2;
                            break;
                        }
                        EigenVectors = Eigen.get_Non_Symmetric_Eigen_Matrix(pp, WBMatrix);
                        Fisher_Prediction(nn - 1, pp, p, Group_Items, GroupVector_Minus_One_Row,
                            EigenValues, EigenVectors, SigmaPooled, DataMatrix_Minus_One_Row, out MeanMatrix, out ScoreMatrix);
                        // The held-out row is scored against the means and directions of the
                        // refit.
                        random_predicted = calc_Fisher_Predicted_Group(nn - 1, pp, p, Group_Items, RowVector,
                            MeanMatrix, ScoreMatrix);
                        break;
                    case 2:
                        // The linear case checks the full nn first, as the Fisher case does.
                        if (nn < pp + cgg)
                        {
                            NumObs_Flag = true;
                            LOO_PredStr = null;
                            return;
                        }
                        SigmaPooled = get_Classical_Pooled_Covariance_Matrix(cgg, nn - 1, pp, Group_Items,
                            GroupVector_Minus_One_Row, DataMatrix_Minus_One_Row, out NumObs_Flag, out SingularFlag);
                        if (NumObs_Flag)
                        {
                            random_predicted = "";
                            F_Code_Array[i] = 1;
                            break;
                        }
                        if (SingularFlag)
                        {
                            random_predicted = "";
                            F_Code_Array[i] = 2;
                            break;
                        }
                        LDA_Prediction_Matrix = get_LDA_Prediction_Matrix(nn - 1, pp, Group_Items,
                            GroupVector_Minus_One_Row, DataMatrix_Minus_One_Row);
                        // cgg is the length of Group_Items and matches the row count of
                        // LDA_Prediction_Matrix.
                        random_predicted = calc_LDA_Prediction_Group(cgg, nn - 1, pp, Group_Items, PriorsVector,
                            RowVector, SigmaPooled, LDA_Prediction_Matrix, out SingularFlag);
                        if (SingularFlag)
                        {
                            random_predicted = "";
                            F_Code_Array[i] = 2;
                            break;
                        }
                        break;
                    // The quadratic case has no full-nn row check. Instead, QDA_Prediction's
                    // per-group n1 <= n2 test reports too few rows through NumObs_Flag.
                    case 3:
                        // The refit's LogP output is stored in EigenValues and passed on to
                        // calc_QDA_Prediction_Group as log priors.
                        QDA_Prediction(nn - 1, pp, Group_Items, GroupVector_Minus_One_Row, PriorsVector,
                            DataMatrix_Minus_One_Row, out Sdet, out EigenValues, out MV_Matrix,
                            out SI_Holder, out NumObs_Flag, out SingularFlag);
                        if (NumObs_Flag)
                        {
                            random_predicted = "";
                            F_Code_Array[i] = 1;
                            break;
                        }
                        if (SingularFlag)
                        {
                            random_predicted = "";
                            F_Code_Array[i] = 2;
                            break;
                        }

                        // The parts of the quadratic refit score only the held-out row.
                        random_predicted =
                            calc_QDA_Prediction_Group(nn - 1, pp, Group_Items, RowVector, Sdet, EigenValues, MV_Matrix,
                                SI_Holder);
                        break;
                    // An unrecognized G_Code leaves random_predicted empty for every row, so every
                    // row is left out of the tally.
                    default:
                        break;
                }
                // PredStr[i] keeps the value set in this iteration, which is empty when a step
                // failed.
                PredStr[i] = random_predicted;
            }
            // LOO_PredStr is a copy of the predictions, returned along with the tallies. Empty
            // predictions count neither way, so Number_Correct + Number_Incorrect can be less than
            // nn.
            LOO_PredStr = new string[nn];
            for (i = 0; i < nn; i++)
            {
                LOO_PredStr[i] = PredStr[i];
                if (GroupVector[i] == PredStr[i])
                    Number_Correct++;
                else if (PredStr[i] != "")
                    Number_Incorrect++;
            }
        } // end of LOO_CLASSICAL

        /// <summary>
        /// Split-sample validation: a random nn * Split_Percent rows (truncated) train the rule and
        /// the rest test it. Example: nn = 50 and 0.7 give 35 training and 15 test rows. Training
        /// counts come from resubstitution on the training part.
        /// </summary>
        public static void Cross_Validation_Split_Data_Classical(int nn, int pp, int G_Code, int P_Code,
            string[] GroupVector, double Split_Percent,
            double[] PriorsVector, double[,] dataMatrix, out int num_Correct_Train, out int num_Wrong_Train,
            out int num_Correct_Test, out int num_Wrong_Test, out bool Other_Flag, out bool NumObs_Flag, out bool SingularFlag)
        {
            // num_Correct_Train various ints are odometers for keeping track of successes and failures
            // nn_forsplit = # of obs. to break into training and test
            int nn_forsplit = (int)(nn * Split_Percent);
            int i, j, cgg;
            // numberfortest takes the rows left after truncation, so the two parts always add up
            // to nn.
            int numberfortest = nn - nn_forsplit;
            int[] index_vector = MatVec.get_Index_Vector(nn);
            // The test indices are derived from the training draw, so a single random draw fixes
            // both sets.
            int[] index_of_train = MatVec.get_Random_Exclusive_Index_Vector(nn_forsplit, index_vector);
            int[] index_of_test = MatVec.get_Remainder_Index_Vector(nn, index_of_train);
            // predicted_string is filled only by the chosen case, and entries never set stay null.
            string[] predicted_string = new string[numberfortest];
            string[] test_set_Vector = MatVec.get_Subset_Vector_From_Vector(nn, numberfortest,
                index_of_test, GroupVector);
            string[] train_set_Vector = MatVec.get_Subset_Vector_From_Vector(nn, nn_forsplit,
                index_of_train, GroupVector);

            // Group items come from the training part only, so a label found only in the test part
            // can never be predicted and always counts as wrong.
            string[] train_grp_items_Vector = MatVec.get_Ordered_Group_Items_Vector(nn_forsplit, train_set_Vector);
            double[,] train_set_Matrix = MatVec.get_Subset_Matrix_from_Matrix(nn, pp, nn_forsplit, index_of_train,
                dataMatrix);
            double[,] test_set_Matrix = MatVec.get_Subset_Matrix_from_Matrix(nn, pp, numberfortest, index_of_test,
                dataMatrix);
            double[,] sigma_pooled = null;
            double[,] bmatrix;
            double[,] wmatrix;
            double[,] wbmatrix = null;
            double[] evalue;
            double[,] evector;

            double[,] svarVec_matrix = null;
            double[,] mvVec_matrix = null;

            double[] RowVector;
            // cgg counts only the groups present in the training part.
            cgg = train_grp_items_Vector.Length;

            num_Wrong_Train = num_Correct_Train = num_Wrong_Test = num_Correct_Test = 0;
            Other_Flag = false;

            NumObs_Flag = false;
            SingularFlag = false;
            // get a correct positional Group Items Vector from the training set, and get the predicted string vector from the test set
            switch (G_Code)
            {
                case 1:
                    // Training counts come from a full Fisher resubstitution on the training part.
                    // The same fit is then rebuilt below to score the test rows.
                    Validate_FDA_Classical(nn_forsplit, pp, train_set_Vector, train_set_Matrix,
                        out num_Correct_Train, out num_Wrong_Train, out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;
                    // p caps the directions at groups - 1. Example: pp = 4 and 3 training groups
                    // give 2.
                    int p = (pp < cgg) ? pp : (cgg - 1);

                    sigma_pooled = get_Classical_Pooled_Covariance_Matrix(cgg, nn_forsplit, pp, train_grp_items_Vector,
                      train_set_Vector, train_set_Matrix, out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;
                    bmatrix = get_Classical_Between_Groups_Matrix(nn_forsplit, pp, train_grp_items_Vector,
                        train_set_Vector, train_set_Matrix);
                    wmatrix = get_Classical_Within_Groups_Matrix(nn_forsplit, pp, train_grp_items_Vector,
                        train_set_Vector, train_set_Matrix, out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;
                    wbmatrix = get_W_Inverse_B_Matrix(pp, wmatrix, bmatrix, out SingularFlag);
                    evalue = Eigen.get_Non_Symmetric_Eigen_Values(pp, wbmatrix, out SingularFlag);
                    if (SingularFlag)
                        return;
                    evector = Eigen.get_Non_Symmetric_Eigen_Matrix(pp, wbmatrix);

                    // svarVec_matrix receives the group means and mvVec_matrix the discriminant
                    // rows, the order in which calc_Fisher_Predicted_Group takes them.
                    Fisher_Prediction(nn_forsplit, pp, p, train_grp_items_Vector, train_set_Vector, evalue, evector,
                        sigma_pooled, train_set_Matrix, out svarVec_matrix, out mvVec_matrix);
                    for (i = 0; i < numberfortest; i++)
                    {
                        RowVector = MatVec.get_Row_Vector_From_Matrix(numberfortest, pp, i, test_set_Matrix);
                        // Each test row is scored against the training fit only.
                        predicted_string[i] = calc_Fisher_Predicted_Group(nn_forsplit, pp, p,
                            train_grp_items_Vector, RowVector, svarVec_matrix, mvVec_matrix);
                    }
                    break;
                case 2:
                    // Other_Flag from the linear resubstitution is kept but does not stop the test
                    // scoring.
                    Validate_LDA_Classical(nn_forsplit, pp, P_Code, train_set_Vector,
                        PriorsVector, train_set_Matrix, out num_Correct_Train, out num_Wrong_Train, out Other_Flag, out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;
                    sigma_pooled = get_Classical_Pooled_Covariance_Matrix(cgg, nn_forsplit, pp, train_grp_items_Vector,
                      train_set_Vector, train_set_Matrix, out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;
                    mvVec_matrix = DA.get_LDA_Prediction_Matrix(nn_forsplit, pp, train_grp_items_Vector, train_set_Vector,
                        train_set_Matrix);
                    for (i = 0; i < numberfortest; i++)
                    {
                        RowVector = MatVec.get_Row_Vector_From_Matrix(numberfortest, pp, i, test_set_Matrix);
                        // A singular inverse returns at once, leaving later test rows unscored and
                        // the test counts at 0.
                        predicted_string[i] = calc_LDA_Prediction_Group(cgg, nn_forsplit, pp,
                            train_grp_items_Vector, PriorsVector,
                            RowVector, sigma_pooled, mvVec_matrix, out SingularFlag);
                        if (SingularFlag)
                            return;
                    }
                    break;
                case 3:
                    double[] Sdet = null;
                    double[] evptr = null;
                    double[,] MV_Matrix;
                    double[,,] SI_Holder;
                    // evptr receives the per-group log priors from QDA_Prediction, and
                    // calc_QDA_Prediction_Group reads them as LogP.
                    QDA_Prediction(nn_forsplit, pp, train_grp_items_Vector, train_set_Vector, PriorsVector,
                        train_set_Matrix, out Sdet, out evptr, out MV_Matrix, out SI_Holder, out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;
                    for (i = 0; i < numberfortest; i++)
                    {
                        RowVector = MatVec.get_Row_Vector_From_Matrix(numberfortest, pp, i, test_set_Matrix);
                        predicted_string[i] = calc_QDA_Prediction_Group(nn_forsplit, pp, train_grp_items_Vector,
                            RowVector, Sdet, evptr, MV_Matrix, SI_Holder);
                    }
                    break;
                default:
                    break;
            }

            // The tally runs for any G_Code, and each null prediction counts as wrong.
            for (j = 0; j < numberfortest; j++)
                if (test_set_Vector[j] == predicted_string[j])
                    num_Correct_Test = num_Correct_Test + 1;
                else
                    num_Wrong_Test = num_Wrong_Test + 1;
        }

        /// <summary>
        /// m-fold validation. Each fold draws nn / m test rows without replacement from the indices
        /// not yet used and trains on all other rows. Integer division leaves nn mod m rows out of
        /// every test fold. Example: nn = 23 and m = 5 give folds of 4, and 3 rows are never
        /// tested.
        /// </summary>
        public static void Cross_Validation_M_Fold_Classical(int nn, int pp, int m,
            int G_Code, int P_Code, string[] GroupVector,
            double[] PriorsVector, double[,] dataMatrix, out int[] Correct_Train, out int[] Correct_Test,
            out int[] Wrong_Train, out int[] Wrong_Test, out double[] ErrorPercent, out bool[] Other_Flag,
            out bool[] NumObs_Array, out bool[] SingularArray)
        {
            int i, j, nn_forsplit, numberfortest;
            // m must be positive, since m = 0 throws DivideByZeroException on this integer
            // division.
            int index_length = nn / m;
            int[] index_vector = MatVec.get_Index_Vector(nn);
            SingularArray = new bool[m];
            NumObs_Array = new bool[m];
            Other_Flag = new bool[m];
            Correct_Test = new int[m];
            Correct_Train = new int[m];
            Wrong_Test = new int[m];
            Wrong_Train = new int[m];
            ErrorPercent = new double[m];

            // The folds share nothing except the shrinking pool of test indices.
            for (i = 0; i < m; i++)
            {
                // sets up a random index for the test fold and a remainder index for training
                int[] index_of_test = MatVec.get_Random_Exclusive_Index_Vector(index_length, index_vector, out index_vector);
                // The out argument replaces index_vector with the indices not yet drawn, so later
                // folds draw from a smaller pool and no row is tested twice. The training indices
                // are derived from this fold's test draw.
                int[] index_of_train = MatVec.get_Remainder_Index_Vector(nn, index_of_test);
                // sets properties from the index vectors and subsets the matrix
                nn_forsplit = index_of_train.Length;
                numberfortest = index_of_test.Length;
                string[] train_set_Vector = MatVec.get_Subset_Vector_From_Vector(nn, nn_forsplit,
                    index_of_train, GroupVector);
                // creates groups item vector of training set
                string[] train_grp_items_Vector = MatVec.get_Ordered_Group_Items_Vector(nn_forsplit,
                    train_set_Vector);
                double[,] train_set_Matrix = MatVec.get_Subset_Matrix_from_Matrix(nn, pp, nn_forsplit,
                    index_of_train, dataMatrix);
                // cgg counts only the groups seen in this fold's training rows.
                int cgg = train_grp_items_Vector.Length;
                double[,] sigma_pooled = null;
                double[,] bmatrix;
                double[,] wmatrix;
                double[,] wbmatrix;
                double[] evalue;
                double[,] evector;
                // for fisher
                double[,] svarVec_matrix = null;
                double[,] mvVec_matrix = null;
                // for QDA
                double[] Sdet = null;
                double[] evptr = null;
                double[,] MV_Matrix = null;
                double[,,] SI_Holder = null;

                double[] RowVector;
                // Each fold's counts are reset before its fits, so a skipped fold reports zeros.
                Correct_Train[i] = Correct_Test[i] = Wrong_Test[i] = Wrong_Train[i] = 0;
                NumObs_Array[i] = false;
                int training_success_count = 0, training_failure_count = 0;
                switch (G_Code)
                {
                    case 1:
                        // Flag outputs go straight into this fold's array slots, which the test
                        // below reads.
                        Validate_FDA_Classical(nn_forsplit, pp, train_set_Vector, train_set_Matrix, out training_success_count,
                            out training_failure_count, out NumObs_Array[i], out SingularArray[i]);
                        break;
                    case 2:
                        Validate_LDA_Classical(nn_forsplit, pp, P_Code, train_set_Vector, PriorsVector,
                            train_set_Matrix, out training_success_count, out training_failure_count, out Other_Flag[i], out NumObs_Array[i], out SingularArray[i]);
                        break;
                    case 3:
                        Validate_QDA_Classical(nn_forsplit, pp, P_Code, train_set_Vector, PriorsVector,
                            train_set_Matrix, out training_success_count, out training_failure_count, out NumObs_Array[i],
                            out SingularArray[i]);
                        break;
                    default:
                        break;
                }
                // Test scoring runs only when the training fit raised neither flag. Otherwise the
                // fold keeps zero counts and a zero error percent.
                if (!SingularArray[i] && !NumObs_Array[i])
                {
                    // Training counts are stored only when the training fit raised no flag.
                    Correct_Train[i] = training_success_count;
                    Wrong_Train[i] = training_failure_count;

                    string[] predicted_string = new string[numberfortest];
                    string[] test_set_Vector1 = MatVec.get_Subset_Vector_From_Vector(nn, numberfortest,
                        index_of_test, GroupVector);
                    double[,] test_set_Matrix = MatVec.get_Subset_Matrix_from_Matrix(nn, pp, numberfortest,
                        index_of_test, dataMatrix);
                    switch (G_Code)
                    {
                        case 1:
                            // next is the meat of training set
                            int p = (pp < cgg) ? pp : (cgg - 1);
                            // The Fisher fit is rebuilt from the training part to score the test
                            // rows, and its flags overwrite the fold's slots.
                            sigma_pooled = get_Classical_Pooled_Covariance_Matrix(cgg, nn_forsplit, pp,
                                train_grp_items_Vector, train_set_Vector, train_set_Matrix,
                                out NumObs_Array[i], out SingularArray[i]);

                            // continue moves on to the next fold. This fold's test counts and
                            // ErrorPercent stay at 0, while its training counts remain stored.
                            if (SingularArray[i] || NumObs_Array[i])
                                continue;
                            bmatrix = get_Classical_Between_Groups_Matrix(nn_forsplit, pp, train_grp_items_Vector,
                                train_set_Vector, train_set_Matrix);
                            wmatrix = get_Classical_Within_Groups_Matrix(nn_forsplit, pp, train_grp_items_Vector,
                                train_set_Vector, train_set_Matrix, out NumObs_Array[i], out SingularArray[i]);
                            if (SingularArray[i] || NumObs_Array[i])
                                continue;
                            wbmatrix = get_W_Inverse_B_Matrix(pp, wmatrix, bmatrix, out SingularArray[i]);
                            if (SingularArray[i])
                                continue;
                            evalue = Eigen.get_Non_Symmetric_Eigen_Values(pp, wbmatrix, out SingularArray[i]);
                            if (SingularArray[i])
                                continue;
                            evector = Eigen.get_Non_Symmetric_Eigen_Matrix(pp, wbmatrix);

                            // As in the split method, svarVec_matrix gets the means and
                            // mvVec_matrix the directions.
                            Fisher_Prediction(nn_forsplit, pp, p, train_grp_items_Vector,
                                train_set_Vector, evalue, evector, sigma_pooled, train_set_Matrix,
                                out svarVec_matrix, out mvVec_matrix);
                            for (j = 0; j < numberfortest; j++)
                            {
                                RowVector = MatVec.get_Row_Vector_From_Matrix(numberfortest, pp, j, test_set_Matrix);
                                predicted_string[j] = calc_Fisher_Predicted_Group(nn_forsplit, pp, p,
                                    train_grp_items_Vector,
                                    RowVector, svarVec_matrix, mvVec_matrix);
                            }
                            break;
                        case 2:
                            sigma_pooled = get_Classical_Pooled_Covariance_Matrix(cgg, nn_forsplit, pp,
                                train_grp_items_Vector, train_set_Vector, train_set_Matrix,
                                out NumObs_Array[i], out SingularArray[i]);

                            if (SingularArray[i] || NumObs_Array[i])
                                continue;
                            mvVec_matrix = get_LDA_Prediction_Matrix(nn_forsplit, pp, train_grp_items_Vector,
                                train_set_Vector, train_set_Matrix);
                            for (j = 0; j < numberfortest; j++)
                            {
                                RowVector = MatVec.get_Row_Vector_From_Matrix(numberfortest, pp, j,
                                    test_set_Matrix);
                                predicted_string[j] = calc_LDA_Prediction_Group(cgg, nn_forsplit, pp, train_grp_items_Vector,
                                    PriorsVector, RowVector, sigma_pooled, mvVec_matrix, out SingularArray[i]);
                            }
                            break;
                        case 3:
                            // evptr receives the log priors from the quadratic fit.
                            QDA_Prediction(nn_forsplit, pp, train_grp_items_Vector, train_set_Vector, PriorsVector,
                                train_set_Matrix, out Sdet, out evptr, out MV_Matrix, out SI_Holder, out NumObs_Array[i],
                                out SingularArray[i]);
                            if (SingularArray[i] || NumObs_Array[i])
                                continue;
                            for (j = 0; j < numberfortest; j++)
                            {
                                RowVector = MatVec.get_Row_Vector_From_Matrix(numberfortest, pp, j, test_set_Matrix);
                                predicted_string[j] = calc_QDA_Prediction_Group(nn_forsplit, pp, train_grp_items_Vector,
                                    RowVector, Sdet, evptr, MV_Matrix, SI_Holder);
                            }
                            break;
                        default:
                            break;
                    }

                    // The training counters are reused to tally the test rows.
                    training_success_count = training_failure_count = 0;
                    for (j = 0; j < numberfortest; j++)
                        if (test_set_Vector1[j] == predicted_string[j])
                            training_success_count++;
                        else
                            training_failure_count++;
                    Correct_Test[i] = training_success_count;
                    Wrong_Test[i] = training_failure_count;
                    // Fraction of test rows misclassified. Example: 1 wrong out of 4 gives 0.25.
                    ErrorPercent[i] = training_failure_count / (double)numberfortest;
                }
            }
        }

        /// <summary>
        /// Simple bootstrap: draw nn rows with replacement, then fit and score on that same sample
        /// by resubstitution.
        /// </summary>
        public static void Cross_Validation_Simple_Bootstrap_Classical_By_Data(int nn, int pp, int P_Code, int G_Code,
            string[] GroupVector, double[] PriorsVector,
            double[,] dataMatrix, out int Number_Correct, out int Number_Incorrect, out bool Other_Flag, out bool NumObs_Flag, out bool SingularFlag)
        {
            // The bootstrap sample has nn rows drawn by index, so some rows may repeat and others
            // may be absent.
            int[] Bootstrap_Indices = MatVec.get_Bootstrap_Index_Vector(nn);
            string[] Bootstrap_GroupVector = MatVec.get_Subset_Vector_From_Vector(nn, nn, Bootstrap_Indices,
                GroupVector);
            double[,] Bootstrap_dataMatrix = MatVec.get_Subset_Matrix_from_Matrix(nn, pp, nn, Bootstrap_Indices,
                dataMatrix);
            // Only training counts are produced, and no held-out rows are scored.
            SingularFlag = NumObs_Flag = Other_Flag = false;
            Number_Incorrect = Number_Correct = 0;
            // G_Code picks the rule: 1 Fisher, 2 linear, 3 quadratic. Any other code leaves the
            // counts at 0.
            switch (G_Code)
            {
                case 1:
                    Validate_FDA_Classical(nn, pp, Bootstrap_GroupVector, Bootstrap_dataMatrix, out Number_Correct,
                        out Number_Incorrect, out NumObs_Flag, out SingularFlag);
                    break;
                case 2:
                    Validate_LDA_Classical(nn, pp, P_Code, Bootstrap_GroupVector, PriorsVector, Bootstrap_dataMatrix,
                        out Number_Correct, out Number_Incorrect, out Other_Flag, out NumObs_Flag, out SingularFlag);
                    break;
                case 3:
                    Validate_QDA_Classical(nn, pp, P_Code, Bootstrap_GroupVector, PriorsVector, Bootstrap_dataMatrix,
                        out Number_Correct, out Number_Incorrect, out NumObs_Flag, out SingularFlag);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Same as the by-data version, except the resampling call also receives the group labels.
        /// </summary>
        public static void Cross_Validation_Simple_Bootstrap_Classical_By_Groups(int nn, int pp, int P_Code, int G_Code,
            string[] GroupVector, double[] PriorsVector,
            double[,] dataMatrix, out int Number_Correct, out int Number_Incorrect, out bool Other_Flag, out bool NumObs_Flag, out bool SingularFlag)
        {
            // The index vector comes from the group-aware bootstrap routine, which is given the
            // labels. The sample is still taken as nn rows by the subset calls.
            int[] Bootstrap_Indices = MatVec.get_Bootstrap_By_Group_Index_Vector(nn, GroupVector);
            string[] Bootstrap_GroupVector = MatVec.get_Subset_Vector_From_Vector(nn, nn, Bootstrap_Indices,
                GroupVector);
            double[,] Bootstrap_dataMatrix = MatVec.get_Subset_Matrix_from_Matrix(nn, pp, nn, Bootstrap_Indices,
                dataMatrix);
            SingularFlag = NumObs_Flag = Other_Flag = false;
            Number_Incorrect = Number_Correct = 0;
            switch (G_Code)
            {
                case 1:
                    Validate_FDA_Classical(nn, pp, Bootstrap_GroupVector, Bootstrap_dataMatrix, out Number_Correct,
                        out Number_Incorrect, out NumObs_Flag, out SingularFlag);
                    break;
                case 2:
                    Validate_LDA_Classical(nn, pp, P_Code, Bootstrap_GroupVector, PriorsVector, Bootstrap_dataMatrix,
                        out Number_Correct, out Number_Incorrect, out Other_Flag, out NumObs_Flag, out SingularFlag);
                    break;
                case 3:
                    Validate_QDA_Classical(nn, pp, P_Code, Bootstrap_GroupVector, PriorsVector, Bootstrap_dataMatrix,
                        out Number_Correct, out Number_Incorrect, out NumObs_Flag, out SingularFlag);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Standard bootstrap: train on a with-replacement sample of nn rows, then test on the rows
        /// that were never drawn.
        /// </summary>
        public static void Cross_Validation_Standard_Bootstrap_Classical_By_Data(int nn, int pp, int P_Code, int G_Code,
            string[] GroupVector, double[] PriorsVector,
            double[,] dataMatrix, out int Correct_Train, out int Incorrect_Train, out int Correct_Test,
            out int Incorrect_Test, out bool Other_Flag, out bool NumObs_Flag, out bool SingularFlag)
        {
            int i;
            int[] Bootstrap_Indices = MatVec.get_Bootstrap_Index_Vector(nn);
            string[] Bootstrap_GroupVector = MatVec.get_Subset_Vector_From_Vector(nn, nn, Bootstrap_Indices,
                GroupVector);
            // The bootstrap sample can miss a group that was never drawn, and then that group's
            // undrawn rows can only be mispredicted.
            string[] Bootstrap_Group_Items = MatVec.get_Ordered_Group_Items_Vector(nn, Bootstrap_GroupVector);
            double[,] Bootstrap_dataMatrix = MatVec.get_Subset_Matrix_from_Matrix(nn, pp, nn, Bootstrap_Indices,
                dataMatrix);
            // missing_points_array lists rows never drawn. mgg can be 0, and then no test row is
            // scored and the test counts stay 0.
            int[] missing_points_array = MatVec.get_Index_Of_Missing_Indices_From_Bootstrap_Vector(nn,
                Bootstrap_Indices);
            int cgg = Bootstrap_Group_Items.Length;
            int mgg = missing_points_array.Length;

            double[,] test_dataMatrix = MatVec.get_Subset_Matrix_from_Matrix(nn, pp, mgg, missing_points_array,
                dataMatrix);
            string[] test_GroupVector = MatVec.get_Subset_Vector_From_Vector(nn, mgg, missing_points_array,
                GroupVector);

            string[] Predicted_GroupVector = new string[mgg];
            Other_Flag = false;

            NumObs_Flag = false;
            SingularFlag = false;

            Incorrect_Train = Correct_Train = Incorrect_Test = Correct_Test = 0;
            double[] OverAllRowVector;
            switch (G_Code)
            {
                case 1:
                    int p;
                    // Training counts come from resubstitution on the bootstrap sample.
                    Validate_FDA_Classical(nn, pp, Bootstrap_GroupVector, Bootstrap_dataMatrix, out Correct_Train,
                        out Incorrect_Train, out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;
                    p = (pp < cgg) ? pp : (cgg - 1);
                    double[,] sigma_pooled = get_Classical_Pooled_Covariance_Matrix(cgg, nn, pp, Bootstrap_Group_Items,
                        Bootstrap_GroupVector, Bootstrap_dataMatrix, out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;
                    double[,] bmatrix = get_Classical_Between_Groups_Matrix(nn, pp, Bootstrap_Group_Items,
                        Bootstrap_GroupVector, Bootstrap_dataMatrix);
                    double[,] wmatrix = get_Classical_Within_Groups_Matrix(nn, pp, Bootstrap_Group_Items,
                        Bootstrap_GroupVector, Bootstrap_dataMatrix,
                        out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;
                    double[,] wbmatrix = get_W_Inverse_B_Matrix(pp, wmatrix, bmatrix, out SingularFlag);
                    if (SingularFlag)
                        return;
                    double[] evalue = Eigen.get_Non_Symmetric_Eigen_Values(pp, wbmatrix, out SingularFlag);
                    if (SingularFlag)
                        return;
                    double[,] evector = Eigen.get_Non_Symmetric_Eigen_Matrix(pp, wbmatrix);

                    double[,] svarVec_matrix;
                    double[,] mvVec_matrix;
                    // svarVec_matrix gets the means and mvVec_matrix the directions, the order
                    // calc_Fisher_Predicted_Group takes.
                    Fisher_Prediction(nn, pp, p, Bootstrap_Group_Items, Bootstrap_GroupVector, evalue,
                        evector, sigma_pooled, Bootstrap_dataMatrix, out svarVec_matrix, out mvVec_matrix);
                    for (i = 0; i < mgg; i++)
                    {
                        OverAllRowVector = MatVec.get_Row_Vector_From_Matrix(mgg, pp, i, test_dataMatrix);
                        Predicted_GroupVector[i] = calc_Fisher_Predicted_Group(nn, pp, p, Bootstrap_Group_Items,
                            OverAllRowVector, svarVec_matrix, mvVec_matrix);
                    }
                    break;
                case 2:
                    Validate_LDA_Classical(nn, pp, P_Code, Bootstrap_GroupVector, PriorsVector, Bootstrap_dataMatrix,
                       out Correct_Train, out Incorrect_Train, out Other_Flag, out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;
                    double[,] sigma_pooled_LDA = get_Classical_Pooled_Covariance_Matrix(cgg, nn, pp,
                        Bootstrap_Group_Items, Bootstrap_GroupVector, Bootstrap_dataMatrix, out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;
                    double[,] mvVec_matrix_LDA = get_LDA_Prediction_Matrix(nn, pp, Bootstrap_Group_Items,
                        Bootstrap_GroupVector, Bootstrap_dataMatrix);
                    for (i = 0; i < mgg; i++)
                    {
                        OverAllRowVector = MatVec.get_Row_Vector_From_Matrix(mgg, pp, i, test_dataMatrix);
                        Predicted_GroupVector[i] = calc_LDA_Prediction_Group(cgg, nn, pp, Bootstrap_Group_Items,
                            PriorsVector, OverAllRowVector, sigma_pooled_LDA, mvVec_matrix_LDA, out SingularFlag);
                    }
                    break;
                case 3:
                    Validate_QDA_Classical(nn, pp, P_Code, Bootstrap_GroupVector, PriorsVector, Bootstrap_dataMatrix,
                        out Correct_Train, out Incorrect_Train, out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;
                    double[] Sdet_QDA;
                    double[] ePtr_QDA;
                    double[,] MV_Matrix_QDA;
                    double[,,] SI_Holder_QDA;
                    QDA_Prediction(nn, pp, Bootstrap_Group_Items, Bootstrap_GroupVector, PriorsVector,
                        Bootstrap_dataMatrix, out Sdet_QDA, out ePtr_QDA, out MV_Matrix_QDA, out SI_Holder_QDA, out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;
                    for (i = 0; i < mgg; i++)
                    {
                        OverAllRowVector = MatVec.get_Row_Vector_From_Matrix(mgg, pp, i, test_dataMatrix);
                        Predicted_GroupVector[i] = calc_QDA_Prediction_Group(nn, pp, Bootstrap_Group_Items,
                            OverAllRowVector, Sdet_QDA, ePtr_QDA, MV_Matrix_QDA, SI_Holder_QDA);
                    }
                    break;
                default:
                    break;
            }


            // Each undrawn row's original label is compared with its prediction.
            for (i = 0; i < mgg; i++)
                if (test_GroupVector[i] == Predicted_GroupVector[i])
                    Correct_Test = Correct_Test + 1;
                else
                    Incorrect_Test = Incorrect_Test + 1;
        }

        /// <summary>
        /// Standard bootstrap with the sample drawn through the group-aware index routine. Training
        /// counts come from resubstitution on the sample, and test counts from the rows never
        /// drawn, as in the by-data version.
        /// </summary>
        public static void Cross_Validation_Standard_Bootstrap_Classical_By_Groups(int nn, int pp, int P_Code, int G_Code,
            string[] GroupVector, double[] PriorsVector,
            double[,] dataMatrix, out int Correct_Train, out int Incorrect_Train, out int Correct_Test,
            out int Incorrect_Test, out bool Other_Flag, out bool NumObs_Flag, out bool SingularFlag)
        {
            int i;
            // The group-aware draw receives GroupVector, and every step after it matches the
            // by-data version.
            int[] Bootstrap_Indices = MatVec.get_Bootstrap_By_Group_Index_Vector(nn, GroupVector);
            string[] Bootstrap_GroupVector = MatVec.get_Subset_Vector_From_Vector(nn, nn, Bootstrap_Indices,
                GroupVector);
            string[] Bootstrap_Group_Items = MatVec.get_Ordered_Group_Items_Vector(nn, Bootstrap_GroupVector);
            double[,] Bootstrap_dataMatrix = MatVec.get_Subset_Matrix_from_Matrix(nn, pp, nn, Bootstrap_Indices,
                dataMatrix);
            int[] missing_points_array = MatVec.get_Index_Of_Missing_Indices_From_Bootstrap_Vector(nn,
                Bootstrap_Indices);
            int cgg = Bootstrap_Group_Items.Length;
            int mgg = missing_points_array.Length;

            double[,] test_dataMatrix = MatVec.get_Subset_Matrix_from_Matrix(nn, pp, mgg, missing_points_array,
                dataMatrix);
            string[] test_GroupVector = MatVec.get_Subset_Vector_From_Vector(nn, mgg, missing_points_array,
                GroupVector);

            string[] Predicted_GroupVector = new string[mgg];


            int p;
            double[] OverAllRowVector;
            Incorrect_Train = Correct_Train = Incorrect_Test = Correct_Test = 0;
            Other_Flag = false;

            NumObs_Flag = false;
            SingularFlag = false;

            switch (G_Code)
            {
                case 1:
                    Validate_FDA_Classical(nn, pp, Bootstrap_GroupVector, Bootstrap_dataMatrix, out Correct_Train,
                        out Incorrect_Train, out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;
                    // p caps the directions at groups - 1 for the groups in the bootstrap sample.
                    p = (pp < cgg) ? pp : (cgg - 1);
                    double[,] sigma_pooled = get_Classical_Pooled_Covariance_Matrix(cgg, nn, pp, Bootstrap_Group_Items,
                        Bootstrap_GroupVector, Bootstrap_dataMatrix, out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;
                    double[,] bmatrix = get_Classical_Between_Groups_Matrix(nn, pp, Bootstrap_Group_Items,
                        Bootstrap_GroupVector, Bootstrap_dataMatrix);
                    double[,] wmatrix = get_Classical_Within_Groups_Matrix(nn, pp, Bootstrap_Group_Items,
                      Bootstrap_GroupVector, Bootstrap_dataMatrix, out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;
                    double[,] wbmatrix = get_W_Inverse_B_Matrix(pp, wmatrix, bmatrix, out SingularFlag);
                    if (SingularFlag)
                        return;
                    double[] evalue = Eigen.get_Non_Symmetric_Eigen_Values(pp, wbmatrix, out SingularFlag);
                    if (SingularFlag)
                        return;
                    double[,] evector = Eigen.get_Non_Symmetric_Eigen_Matrix(pp, wbmatrix);

                    double[,] svarVec_matrix;
                    double[,] mvVec_matrix;
                    Fisher_Prediction(nn, pp, p, Bootstrap_Group_Items, Bootstrap_GroupVector, evalue,
                        evector, sigma_pooled, Bootstrap_dataMatrix, out svarVec_matrix, out mvVec_matrix);
                    for (i = 0; i < mgg; i++)
                    {
                        OverAllRowVector = MatVec.get_Row_Vector_From_Matrix(mgg, pp, i, test_dataMatrix);
                        Predicted_GroupVector[i] = calc_Fisher_Predicted_Group(nn, pp, p, Bootstrap_Group_Items,
                            OverAllRowVector, svarVec_matrix, mvVec_matrix);
                    }
                    break;
                case 2:
                    Validate_LDA_Classical(nn, pp, P_Code, Bootstrap_GroupVector, PriorsVector, Bootstrap_dataMatrix,
                      out Correct_Train, out Incorrect_Train, out Other_Flag, out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;
                    double[,] sigma_pooled_LDA = get_Classical_Pooled_Covariance_Matrix(cgg, nn, pp, Bootstrap_Group_Items,
                      Bootstrap_GroupVector, Bootstrap_dataMatrix, out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;
                    double[,] mvVec_matrix_LDA = get_LDA_Prediction_Matrix(nn, pp, Bootstrap_Group_Items,
                        Bootstrap_GroupVector, Bootstrap_dataMatrix);
                    for (i = 0; i < mgg; i++)
                    {
                        OverAllRowVector = MatVec.get_Row_Vector_From_Matrix(mgg, pp, i, test_dataMatrix);
                        Predicted_GroupVector[i] = calc_LDA_Prediction_Group(cgg, nn, pp, Bootstrap_Group_Items,
                            PriorsVector, OverAllRowVector, sigma_pooled_LDA, mvVec_matrix_LDA, out SingularFlag);
                    }
                    break;
                case 3:
                    Validate_QDA_Classical(nn, pp, P_Code, Bootstrap_GroupVector, PriorsVector, Bootstrap_dataMatrix,
                        out Correct_Train, out Incorrect_Train, out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;
                    double[] Sdet_QDA;
                    double[] ePtr_QDA;
                    double[,] MV_Matrix_QDA;
                    double[,,] SI_Holder_QDA;
                    QDA_Prediction(nn, pp, Bootstrap_Group_Items, Bootstrap_GroupVector, PriorsVector,
                        Bootstrap_dataMatrix, out Sdet_QDA, out ePtr_QDA, out MV_Matrix_QDA, out SI_Holder_QDA, out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;
                    for (i = 0; i < mgg; i++)
                    {
                        OverAllRowVector = MatVec.get_Row_Vector_From_Matrix(mgg, pp, i, test_dataMatrix);
                        Predicted_GroupVector[i] = calc_QDA_Prediction_Group(nn, pp, Bootstrap_Group_Items,
                            OverAllRowVector, Sdet_QDA, ePtr_QDA, MV_Matrix_QDA, SI_Holder_QDA);
                    }
                    break;
                default:
                    break;
            }

            for (i = 0; i < mgg; i++)
                if (test_GroupVector[i] == Predicted_GroupVector[i])
                    Correct_Test = Correct_Test + 1;
                else
                    Incorrect_Test = Incorrect_Test + 1;
        }

        /// <summary>
        /// Bias-adjusted bootstrap: train on a with-replacement sample, then test on every original
        /// row, drawn ones included.
        /// </summary>
        public static void Cross_Validation_Bias_Adjusted_Bootstrap_Classical_By_Data(int nn, int pp, int P_Code,
            int G_Code, string[] GroupVector, double[] PriorsVector, double[,] dataMatrix,
            out int Correct_Train, out int Incorrect_Train, out int Correct_Test, out int Incorrect_Test,
            out bool Other_Flag, out bool NumObs_Flag, out bool SingularFlag)
        {
            int i;
            // One bootstrap draw per call supplies both the fit and the group list.
            int[] Bootstrap_Indices = MatVec.get_Bootstrap_Index_Vector(nn);

            string[] Bootstrap_GroupVector = MatVec.get_Subset_Vector_From_Vector(nn, nn, Bootstrap_Indices,
                GroupVector);
            string[] Bootstrap_Group_Items = MatVec.get_Ordered_Group_Items_Vector(nn, Bootstrap_GroupVector);
            double[,] Bootstrap_dataMatrix = MatVec.get_Subset_Matrix_from_Matrix(nn, pp, nn, Bootstrap_Indices,
                dataMatrix);
            int cgg = Bootstrap_Group_Items.Length;



            // Predictions cover all nn original rows, so the test tally compares them with the
            // full GroupVector.
            string[] Predicted_GroupVector = new string[nn];

            Other_Flag = false;

            NumObs_Flag = false;
            SingularFlag = false;

            Incorrect_Train = Correct_Train = Incorrect_Test = Correct_Test = 0;
            switch (G_Code)
            {
                case 1:
                    // get the evalue and evectors

                    Validate_FDA_Classical(nn, pp, Bootstrap_GroupVector, Bootstrap_dataMatrix,
                        out Correct_Train, out Incorrect_Train, out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;
                    int p = (pp < cgg) ? pp : (cgg - 1);
                    double[,] sigma_pooled = get_Classical_Pooled_Covariance_Matrix(cgg, nn, pp, Bootstrap_Group_Items,
                        Bootstrap_GroupVector, Bootstrap_dataMatrix, out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;
                    double[,] bmatrix = get_Classical_Between_Groups_Matrix(nn, pp, Bootstrap_Group_Items,
                        Bootstrap_GroupVector, Bootstrap_dataMatrix);
                    double[,] wmatrix = get_Classical_Within_Groups_Matrix(nn, pp, Bootstrap_Group_Items,
                        Bootstrap_GroupVector, Bootstrap_dataMatrix, out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;
                    double[,] wbmatrix = get_W_Inverse_B_Matrix(pp, wmatrix, bmatrix, out SingularFlag);
                    if (SingularFlag)
                        return;
                    double[] evalue = Eigen.get_Non_Symmetric_Eigen_Values(pp, wbmatrix, out SingularFlag);
                    if (SingularFlag)
                        return;
                    double[,] evector = Eigen.get_Non_Symmetric_Eigen_Matrix(pp, wbmatrix);

                    // set up the matrices

                    double[,] svarVec_matrix;
                    double[,] mvVec_matrix;
                    Fisher_Prediction(nn, pp, p, Bootstrap_Group_Items, Bootstrap_GroupVector, evalue,
                        evector, sigma_pooled, Bootstrap_dataMatrix, out svarVec_matrix, out mvVec_matrix);

                    // Every original row, drawn or not, is scored against the bootstrap fit.
                    for (i = 0; i < nn; i++)
                    {
                        double[] Row = MatVec.get_Row_Vector_From_Matrix(nn, pp, i, dataMatrix);
                        Predicted_GroupVector[i] = calc_Fisher_Predicted_Group(nn, pp, p, Bootstrap_Group_Items, Row,
                            svarVec_matrix, mvVec_matrix);
                    }
                    break;
                case 2:
                    Validate_LDA_Classical(nn, pp, P_Code, Bootstrap_GroupVector, PriorsVector, Bootstrap_dataMatrix,
                      out Correct_Train, out Incorrect_Train, out Other_Flag, out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;
                    double[,] sigma_pooled_LDA = get_Classical_Pooled_Covariance_Matrix(cgg, nn, pp,
                        Bootstrap_Group_Items, Bootstrap_GroupVector, Bootstrap_dataMatrix, out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;
                    double[,] mvVec_matrix_LDA = DA.get_LDA_Prediction_Matrix(nn, pp, Bootstrap_Group_Items,
                        Bootstrap_GroupVector, Bootstrap_dataMatrix);
                    for (i = 0; i < nn; i++)
                    {
                        double[] Row = MatVec.get_Row_Vector_From_Matrix(nn, pp, i, dataMatrix);
                        Predicted_GroupVector[i] = calc_LDA_Prediction_Group(cgg, nn, pp, Bootstrap_Group_Items,
                            PriorsVector, Row, sigma_pooled_LDA, mvVec_matrix_LDA, out SingularFlag);
                        if (SingularFlag)
                            return;
                    }
                    break;
                case 3:
                    Validate_QDA_Classical(nn, pp, P_Code, Bootstrap_GroupVector, PriorsVector, Bootstrap_dataMatrix,
                        out Correct_Train, out Incorrect_Train, out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;

                    double[] Sdet_QDA;
                    double[] ePtr_QDA;
                    double[,] MV_Matrix_QDA;
                    double[,,] SI_Holder_QDA;
                    QDA_Prediction(nn, pp, Bootstrap_Group_Items, Bootstrap_GroupVector, PriorsVector,
                        Bootstrap_dataMatrix, out Sdet_QDA, out ePtr_QDA, out MV_Matrix_QDA, out SI_Holder_QDA, out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;
                    for (i = 0; i < nn; i++)
                    {
                        double[] Row = MatVec.get_Row_Vector_From_Matrix(nn, pp, i, dataMatrix);
                        Predicted_GroupVector[i] = calc_QDA_Prediction_Group(nn, pp, Bootstrap_Group_Items,
                            Row, Sdet_QDA, ePtr_QDA, MV_Matrix_QDA, SI_Holder_QDA);
                    }
                    break;
                default:
                    break;
            }
            // The test counts always total nn here, since the loop visits every row, and a null
            // prediction counts as incorrect.
            for (i = 0; i < nn; i++)
                if (GroupVector[i] == Predicted_GroupVector[i])
                    Correct_Test = Correct_Test + 1;
                else
                    Incorrect_Test = Incorrect_Test + 1;
        }

        /// <summary>
        /// Bias-adjusted bootstrap with the group-aware draw. The rule is fitted on the sample, and
        /// every original row is then scored.
        /// </summary>
        public static void Cross_Validation_Bias_Adjusted_Bootstrap_Classical_By_Groups(int nn, int pp, int P_Code,
            int G_Code, string[] GroupVector, double[] PriorsVector,
            double[,] dataMatrix, out int Correct_Train, out int Incorrect_Train, out int Correct_Test,
            out int Incorrect_Test, out bool Other_Flag, out bool NumObs_Flag, out bool SingularFlag)
        {
            int i;
            int[] Bootstrap_Indices = MatVec.get_Bootstrap_By_Group_Index_Vector(nn, GroupVector);

            string[] Bootstrap_GroupVector = MatVec.get_Subset_Vector_From_Vector(nn, nn, Bootstrap_Indices,
                GroupVector);
            string[] Bootstrap_Group_Items = MatVec.get_Ordered_Group_Items_Vector(nn, Bootstrap_GroupVector);
            double[,] Bootstrap_dataMatrix = MatVec.get_Subset_Matrix_from_Matrix(nn, pp, nn, Bootstrap_Indices,
                dataMatrix);
            int cgg = Bootstrap_Group_Items.Length;

            string[] Predicted_GroupVector = new string[nn];


            Incorrect_Train = Correct_Train = Incorrect_Test = Correct_Test = 0;
            Other_Flag = false;

            NumObs_Flag = false;
            SingularFlag = false;

            switch (G_Code)
            {
                case 1:
                    // get the evalue and evectors

                    Validate_FDA_Classical(nn, pp, Bootstrap_GroupVector, Bootstrap_dataMatrix,
                        out Correct_Train, out Incorrect_Train, out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;
                    int p = (pp < cgg) ? pp : (cgg - 1);
                    double[,] sigma_pooled = get_Classical_Pooled_Covariance_Matrix(cgg, nn, pp, Bootstrap_Group_Items,
                        Bootstrap_GroupVector, Bootstrap_dataMatrix, out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;
                    double[,] bmatrix = get_Classical_Between_Groups_Matrix(nn, pp, Bootstrap_Group_Items,
                        Bootstrap_GroupVector, Bootstrap_dataMatrix);
                    double[,] wmatrix = get_Classical_Within_Groups_Matrix(nn, pp, Bootstrap_Group_Items,
                        Bootstrap_GroupVector, Bootstrap_dataMatrix, out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;
                    double[,] wbmatrix = get_W_Inverse_B_Matrix(pp, wmatrix, bmatrix, out SingularFlag);
                    if (SingularFlag)
                        return;
                    double[] evalue = Eigen.get_Non_Symmetric_Eigen_Values(pp, wbmatrix, out SingularFlag);
                    double[,] evector = Eigen.get_Non_Symmetric_Eigen_Matrix(pp, wbmatrix);

                    // set up the matrices

                    double[,] svarVec_matrix;
                    double[,] mvVec_matrix;
                    Fisher_Prediction(nn, pp, p, Bootstrap_Group_Items, Bootstrap_GroupVector, evalue,
                        evector, sigma_pooled, Bootstrap_dataMatrix, out svarVec_matrix, out mvVec_matrix);

                    for (i = 0; i < nn; i++)
                    {
                        double[] Row = MatVec.get_Row_Vector_From_Matrix(nn, pp, i, dataMatrix);
                        Predicted_GroupVector[i] = calc_Fisher_Predicted_Group(nn, pp, p, Bootstrap_Group_Items, Row,
                            svarVec_matrix, mvVec_matrix);
                    }
                    break;
                case 2:
                    Validate_LDA_Classical(nn, pp, P_Code, Bootstrap_GroupVector, PriorsVector, Bootstrap_dataMatrix,
                      out Correct_Train, out Incorrect_Train, out Other_Flag, out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;
                    double[,] sigma_pooled_LDA = get_Classical_Pooled_Covariance_Matrix(cgg, nn, pp,
                        Bootstrap_Group_Items, Bootstrap_GroupVector, Bootstrap_dataMatrix, out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;
                    double[,] mvVec_matrix_LDA = DA.get_LDA_Prediction_Matrix(nn, pp, Bootstrap_Group_Items,
                        Bootstrap_GroupVector, Bootstrap_dataMatrix);
                    for (i = 0; i < nn; i++)
                    {
                        double[] Row = MatVec.get_Row_Vector_From_Matrix(nn, pp, i, dataMatrix);
                        Predicted_GroupVector[i] = calc_LDA_Prediction_Group(cgg, nn, pp, Bootstrap_Group_Items,
                            PriorsVector, Row, sigma_pooled_LDA, mvVec_matrix_LDA, out SingularFlag);
                        if (SingularFlag)
                            return;
                    }
                    break;
                case 3:
                    Validate_QDA_Classical(nn, pp, P_Code, Bootstrap_GroupVector, PriorsVector, Bootstrap_dataMatrix,
                        out Correct_Train, out Incorrect_Train, out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;

                    double[] Sdet_QDA;
                    double[] ePtr_QDA;
                    double[,] MV_Matrix_QDA;
                    double[,,] SI_Holder_QDA;
                    QDA_Prediction(nn, pp, Bootstrap_Group_Items, Bootstrap_GroupVector, PriorsVector,
                        Bootstrap_dataMatrix, out Sdet_QDA, out ePtr_QDA, out MV_Matrix_QDA, out SI_Holder_QDA, out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;

                    for (i = 0; i < nn; i++)
                    {
                        double[] Row = MatVec.get_Row_Vector_From_Matrix(nn, pp, i, dataMatrix);
                        Predicted_GroupVector[i] = calc_QDA_Prediction_Group(nn, pp, Bootstrap_Group_Items,
                            Row, Sdet_QDA, ePtr_QDA, MV_Matrix_QDA, SI_Holder_QDA);
                    }
                    break;
                default:
                    break;
            }

            for (i = 0; i < nn; i++)
                if (GroupVector[i] == Predicted_GroupVector[i])
                    Correct_Test = Correct_Test + 1;
                else
                    Incorrect_Test = Incorrect_Test + 1;
        }

        /// <summary>
        /// Resubstitution check of the robust Fisher rule, built from robust B and W matrices and a
        /// pooled covariance scaled by Wdenom. Wdenom &lt; pp + groups sets NENO_Flag before
        /// prediction.
        /// </summary>
        public static void Validate_FDA_Robust(int nn, int pp, int P_Code, int M_Code, int IE_Code, int NumbIter, bool Beta_Flag, double CritAlpha, double Alpha, double Trim, string[] GroupVector, double[] PriorsVector, double[,] dataMatrix, out int Number_Correct, out int Number_Incorrect, out bool NENO_Flag, out bool SingularFlag, out bool OKG_SingularFlag)
        {
            int p, gg;
            bool IQR_Fix, PD_Flag;
            double W_Denom;
            string[] predict_str;
            // Group_Items lists every label in GroupVector, and both robust builders receive the
            // same list.
            string[] Group_Items = MatVec.get_Ordered_Group_Items_Vector(nn, GroupVector);
            SingularFlag = false;
            OKG_SingularFlag = false;
            NENO_Flag = false;
            Number_Correct = Number_Incorrect = 0;
            double[,] SBMatrix;
            double[,] SWMatrix;

            // The out arguments are passed in PD_Flag, IQR_Fix order into parameters declared
            // IQR_Fix, PD_Flag. Neither value is read afterwards.
            SBMatrix = DA.get_Robust_Between_Groups_Matrix(Beta_Flag, nn, pp, M_Code, IE_Code, NumbIter, CritAlpha,
                Alpha, Trim, Group_Items, GroupVector, dataMatrix,
                out PD_Flag, out IQR_Fix, out SingularFlag, out OKG_SingularFlag);
            // A Leverage failure inside the between builder returns here with its flags set and
            // the counts left at 0.
            if (SingularFlag || OKG_SingularFlag)
                return;
            SWMatrix = DA.get_Robust_Within_Groups_Matrix(nn, pp, M_Code, IE_Code, NumbIter, Beta_Flag, CritAlpha,
                Alpha, Trim, Group_Items, GroupVector, dataMatrix,
                out IQR_Fix, out PD_Flag, out W_Denom, out SingularFlag, out OKG_SingularFlag);
            if (SingularFlag || OKG_SingularFlag)
                return;
            OKG_SingularFlag = false;
            if (null == SWMatrix)
            {
                // A null W sets both counts to Int32.MinValue, the same failure marker the
                // classical Fisher validation uses.
                Number_Correct = Number_Incorrect = Int32.MinValue;
                return;
            }
            // If W_Denom is 0 or less, SigmaPooled is null. The W_Denom test below returns first
            // in that case, so a null pooled matrix never reaches prediction.
            double[,] SigmaPooled = DA.get_Robust_Pooled_Covariance_Matrix(pp, W_Denom, SWMatrix);
            double[,] WBMatrix = DA.get_W_Inverse_B_Matrix(pp, SWMatrix, SBMatrix, out SingularFlag);
            if (SingularFlag)
                return;
            // Fisher Prediction
            gg = Group_Items.Length;
            // p caps the directions at groups - 1.
            p = (pp < gg) ? pp : (gg - 1);
            double[,] Scores, Means;

            // Example: pp = 3 with 2 groups needs W_Denom of at least 5.
            if (W_Denom < pp + gg)
            {
                NENO_Flag = true;
                return;
            }
            predict_str = DA.get_Fisher_Predicted_Group_Vector(nn, pp, p, Group_Items, GroupVector,
                WBMatrix, SigmaPooled, dataMatrix, out Means, out Scores);
            if (null == predict_str)
            {
                Number_Correct = Number_Incorrect = Int32.MinValue;
                return;
            }

            // count how many were correctly classified
            int i;
            // GroupVector.Length serves as the row count here, and it equals nn when labels and
            // data match.
            for (i = 0; i < GroupVector.Length; i++)
                if (GroupVector[i] == predict_str[i])
                    Number_Correct = Number_Correct + 1;
                else
                    Number_Incorrect = Number_Incorrect + 1;
        }

        /// <summary>
        /// Resubstitution check of the linear rule with a robust pooled covariance. A null pooled
        /// matrix leads Linear_Discriminant_Function to report singularity.
        /// </summary>
        public static void Validate_LDA_Robust(int nn, int pp, int P_Code, int M_Code, int IE_Code, int NumbIter, bool Beta_Flag, double CritAlpha, double Alpha, double Trim, string[] GroupVector, double[] PriorsVector, double[,] dataMatrix, out int Number_Correct, out int Number_Incorrect, out bool Other_Flag, out bool NENO_Flag, out bool SingularFlag, out bool OKG_SingularFlag)
        {
            bool IQR_Fix, PD_Flag;
            double Wdenom;
            double[,] Pooled_Matrix = null, Within_Matrix = null;
            double[,] DisCoef_Matrix = null;
            double[] DisConst = null, ScoresVector = null, Scores2Vector = null;
            string[] PredStr;
            string[] Group_Items = MatVec.get_Ordered_Group_Items_Vector(nn, GroupVector);
            int cgg;

            Other_Flag = false;
            NENO_Flag = false;
            SingularFlag = false;


            Number_Incorrect = Number_Correct = 0;
            cgg = Group_Items.Length;

            // The robust W and its Wdenom come from one call, and the pooled matrix below divides
            // one by the other.
            Within_Matrix = DA.get_Robust_Within_Groups_Matrix(nn, pp, M_Code, IE_Code, NumbIter, Beta_Flag, CritAlpha, Alpha, Trim, Group_Items, GroupVector, dataMatrix, out PD_Flag, out IQR_Fix, out Wdenom, out SingularFlag, out OKG_SingularFlag);
            if (SingularFlag || NENO_Flag)
                return;
            Pooled_Matrix = DA.get_Robust_Pooled_Covariance_Matrix(pp, Wdenom, Within_Matrix);
            // Linear_Discriminant_Function inverts the robust pooled matrix and scores every row.
            DA.Linear_Discriminant_Function(nn, pp, Group_Items, GroupVector, PriorsVector, Pooled_Matrix, dataMatrix,
                out PredStr, out DisConst, out ScoresVector, out Scores2Vector, out DisCoef_Matrix, out SingularFlag);
            if (SingularFlag)
                return;

            if (null == PredStr)
            {
                return;
            }
            // Each row's label is compared with its prediction.
            int i;
            for (i = 0; i < nn; i++)
                if (GroupVector[i] == PredStr[i])
                    Number_Correct = Number_Correct + 1;
                else
                    Number_Incorrect = Number_Incorrect + 1;
        }

        /// <summary>
        /// Resubstitution check of the robust quadratic rule. Counts stay 0 on any failure.
        /// </summary>
        public static void Validate_QDA_Robust(int nn, int pp, int P_Code, int M_Code, int IE_Code, int NumbIter, bool Beta_Flag, double CritAlpha, double Alpha, double Trim, string[] GroupVector, double[] PriorsVector, double[,] dataMatrix, out int Number_Correct, out int Number_Incorrect, out bool NENO_Flag, out bool SingularFlag, out bool OKG_SingularFlag)
        {
            string[] PredStr;
            string[] Group_Items = MatVec.get_Ordered_Group_Items_Vector(nn, GroupVector);
            double[] ScoresVector = null;
            double[] Scores2Vector = null;

            Number_Correct = Number_Incorrect = 0;
            // NENO_Flag and the singular flags come straight from the robust quadratic fit.
            DA.Quadratic_Discriminant_Robust(nn, pp, M_Code, P_Code, IE_Code, NumbIter, Beta_Flag, CritAlpha, Alpha,
                Trim, Group_Items, GroupVector, PriorsVector, dataMatrix,
                out PredStr, out ScoresVector, out Scores2Vector, out NENO_Flag, out SingularFlag, out OKG_SingularFlag);
            if (SingularFlag || NENO_Flag || null == PredStr)
                return;
            int i;
            for (i = 0; i < nn; i++)
                if (GroupVector[i] == PredStr[i]) Number_Correct++;
                else Number_Incorrect++;
        }

        /// <summary>
        /// Robust leave-one-out, built like the classical version. F code 1 marks too little
        /// effective weight (Wdenom &lt; pp + groups, or NENO from the quadratic fit) and 2 marks
        /// singularity. Rows with empty predictions count as neither correct nor incorrect.
        /// </summary>
        public static void Cross_Validation_Leave_One_Out_Robust(int nn, int pp, int G_Code, int M_Code,
            int P_Code, int IE_Code, int NumbIter, bool Beta_Flag,
            double CritAlpha, double Alpha, double Trim, string[] GroupVector, double[] PriorsVector,
            double[,] dataMatrix, out int Number_Correct, out int Number_Incorrect, out int[] F_Code_Array,
            out string[] PredStr, out bool NENO_Flag, out bool SingularFlag, out bool OKG_SingularFlag)
        {
            int i, cgg;
            string random_predicted = "";
            string[] temp_PredStr = new string[nn];
            string[] Group_Items = MatVec.get_Ordered_Group_Items_Vector(nn, GroupVector);
            cgg = Group_Items.Length;
            double[] RowVector;
            double[,] DataMatrix_Minus_One_Row;
            double[,] Pooled, Within, SigmaBtwn;
            double[] EigenValues;
            double[,] MV, SEV;
            double[] Sdet = null;
            double[,] MV_Matrix = null;
            double[,,] SI_Holder = null;
            bool IQR_Fix, PD_Flag;
            double Wdenom;
            int p;
            // Each row's entry in F_Code_Array is reset to 0 at the top of its iteration.
            F_Code_Array = new int[nn];
            NENO_Flag = false;
            SingularFlag = false;
            OKG_SingularFlag = false;
            Number_Incorrect = Number_Correct = 0;
            for (i = 0; i < nn; i++)
            {
                F_Code_Array[i] = 0;
                RowVector = MatVec.get_Row_Vector_From_Matrix(nn, pp, i, dataMatrix);
                DataMatrix_Minus_One_Row = MatVec.get_Matrix_Minus_One_Row_From_Matrix(nn, pp, i, dataMatrix);
                string[] GroupVector_Minus_One_Row = MatVec.get_String_Index_Vector_Minus_Row(nn, i, GroupVector);
                switch (G_Code)
                {
                    case 1:
                        // p caps the directions at groups - 1.
                        p = (pp < cgg) ? pp : (cgg - 1);
                        // The robust B is refitted without the held-out row, and only SingularFlag
                        // stops the row here.
                        SigmaBtwn = get_Robust_Between_Groups_Matrix(Beta_Flag, nn - 1, pp, M_Code, IE_Code, NumbIter, CritAlpha, Alpha, Trim, Group_Items, GroupVector_Minus_One_Row, DataMatrix_Minus_One_Row, out IQR_Fix, out PD_Flag, out SingularFlag, out OKG_SingularFlag);
                        if (SingularFlag)
                        {
                            random_predicted = "";
                            F_Code_Array[i] = 2;
                            break;
                        }
                        // The robust W comes with its Wdenom, which the next test compares with pp
                        // + cgg.
                        Within = get_Robust_Within_Groups_Matrix(nn - 1, pp, M_Code, IE_Code, NumbIter,
                            Beta_Flag, CritAlpha, Alpha, Trim, Group_Items,
                            GroupVector_Minus_One_Row, DataMatrix_Minus_One_Row, out PD_Flag, out IQR_Fix, out Wdenom, out SingularFlag, out OKG_SingularFlag);
                        // The weight check comes before the singularity check, so a fit that fails
                        // both is recorded as code 1.
                        if (Wdenom < pp + cgg)
                        {
                            random_predicted = "";
                            F_Code_Array[i] = 1;
                            break;
                        }
                        if (SingularFlag)
                        {
                            random_predicted = "";
                            F_Code_Array[i] = 2;
                            break;
                        }
                        // Wdenom is positive here, so a null pooled matrix can only come from a
                        // null Within.
                        Pooled = DA.get_Robust_Pooled_Covariance_Matrix(pp, Wdenom, Within);
                        double[,] WBMatrix = get_W_Inverse_B_Matrix(pp, Within, SigmaBtwn, out SingularFlag);
                        if (SingularFlag)
                        {
                            random_predicted = "";
                            F_Code_Array[i] = 2;
                            break;
                        }
                        double[] evalue = Eigen.get_Non_Symmetric_Eigen_Values(pp, WBMatrix, out SingularFlag);
                        if (SingularFlag)
                        {
                            random_predicted = "";
                            F_Code_Array[i] = 2;
                            break;
                        }
                        double[,] evector = Eigen.get_Non_Symmetric_Eigen_Matrix(pp, WBMatrix);
                        // Fisher_Prediction reads the robust pooled matrix only for its null test,
                        // and the directions are the raw eigenvectors of WBMatrix.
                        Fisher_Prediction(nn - 1, pp, p, Group_Items,
                            GroupVector_Minus_One_Row, evalue, evector,
                            Pooled, DataMatrix_Minus_One_Row, out MV, out SEV);
                        random_predicted = calc_Fisher_Predicted_Group(nn - 1, pp, p, Group_Items,
                            RowVector, MV, SEV);
                        break;
                    case 2:
                        // The linear case refits only the robust W, since it does not need B.
                        Within = get_Robust_Within_Groups_Matrix(nn - 1, pp, M_Code, IE_Code, NumbIter, Beta_Flag, CritAlpha, Alpha, Trim, Group_Items, GroupVector_Minus_One_Row, DataMatrix_Minus_One_Row, out PD_Flag, out IQR_Fix, out Wdenom, out SingularFlag, out OKG_SingularFlag);
                        if (Wdenom < pp + cgg)
                        {
                            random_predicted = "";
                            F_Code_Array[i] = 1;
                            break;
                        }
                        if (SingularFlag)
                        {
                            random_predicted = "";
                            F_Code_Array[i] = 2;
                            break;
                        }
                        Pooled = DA.get_Robust_Pooled_Covariance_Matrix(pp, Wdenom, Within);
                        // Group means come from the rows without the held-out row.
                        double[,] LDA_Prediction_Matrix = DA.get_LDA_Prediction_Matrix(nn - 1, pp, Group_Items,
                            GroupVector_Minus_One_Row, DataMatrix_Minus_One_Row);
                        random_predicted = DA.calc_LDA_Prediction_Group(cgg, nn - 1, pp, Group_Items, PriorsVector,
                            RowVector, Pooled, LDA_Prediction_Matrix, out SingularFlag);
                        if (SingularFlag)
                        {
                            random_predicted = "";
                            F_Code_Array[i] = 2;
                            break;
                        }
                        break;
                    case 3:
                        // EigenValues receives the log priors from the robust quadratic fit.
                        DA.QDA_Robust_Prediction(nn - 1, pp, M_Code, P_Code, IE_Code, NumbIter, Beta_Flag, CritAlpha,
                            Alpha, Trim, Group_Items,
                            GroupVector_Minus_One_Row, PriorsVector, DataMatrix_Minus_One_Row, out Sdet, out EigenValues,
                            out MV_Matrix, out SI_Holder, out NENO_Flag, out SingularFlag, out OKG_SingularFlag);
                        // NENO_Flag and SingularFlag are overwritten by each row's fit, so after
                        // the loop they describe only the last row.
                        if (NENO_Flag)
                        {
                            random_predicted = "";
                            F_Code_Array[i] = 1;
                            break;
                        }
                        if (SingularFlag)
                        {
                            random_predicted = "";
                            F_Code_Array[i] = 2;
                            break;
                        }
                        random_predicted = DA.calc_QDA_Prediction_Group(nn - 1, pp, Group_Items, RowVector, Sdet,
                            EigenValues, MV_Matrix, SI_Holder);
                        break;
                    default:
                        break;
                }
                temp_PredStr[i] = random_predicted;
            }

            // PredStr copies the per-row predictions, which are empty where a fit failed.
            PredStr = new string[nn];
            for (i = 0; i < nn; i++)
            {
                PredStr[i] = temp_PredStr[i];
                if (GroupVector[i] == temp_PredStr[i])
                    Number_Correct = Number_Correct + 1;
                else if (temp_PredStr[i] != "")
                    Number_Incorrect = Number_Incorrect + 1;
            }
        } // end of LOO_ROBUST

        /// <summary>
        /// Robust split-sample validation. The split arithmetic is the same as the classical
        /// version: the training part is nn * Split_Percent rows, truncated.
        /// </summary>
        public static void Cross_Validation_Split_Data_Robust(int nn, int pp, int G_Code, int M_Code, int P_Code,
            int IE_Code, int NumbIter, bool Beta_Flag, double CritAlpha, double Alpha, double Trim,
            double Split_Percent, string[] GroupVector, double[] PriorsVector, double[,] dataMatrix,
            out int num_Correct_Train, out int num_Wrong_Train, out int num_Correct_Test, out int num_Wrong_Test,
            out bool Other_Flag, out bool NENO_Flag, out bool SingularFlag, out bool OKG_SingularFlag)
        {
            // num_Correct_Train various ints are odometers for keeping track of successes and failures
            // nn_forsplit = # of obs. to break into training and test
            int nn_forsplit = (int)(nn * Split_Percent);
            int i, j, cgg;
            int numberfortest = nn - nn_forsplit;
            int[] index_vector = MatVec.get_Index_Vector(nn);
            // One random draw fixes the training rows, and the test rows are derived from it.
            int[] index_of_train = MatVec.get_Random_Exclusive_Index_Vector(nn_forsplit, index_vector);
            int[] index_of_test = MatVec.get_Remainder_Index_Vector(nn, index_of_train);
            bool IQR_Fix, PD_Flag;
            double Wdenom;
            string[] predicted_string = new string[numberfortest];
            string[] test_set_Vector = MatVec.get_Subset_Vector_From_Vector(nn, numberfortest,
                index_of_test, GroupVector);
            string[] train_set_Vector = MatVec.get_Subset_Vector_From_Vector(nn, nn_forsplit,
                index_of_train, GroupVector);
            string[] train_grp_items_Vector = MatVec.get_Ordered_Group_Items_Vector(nn_forsplit, train_set_Vector);
            double[,] train_set_Matrix = MatVec.get_Subset_Matrix_from_Matrix(nn, pp, nn_forsplit, index_of_train,
                dataMatrix);
            double[,] test_set_Matrix = MatVec.get_Subset_Matrix_from_Matrix(nn, pp, numberfortest, index_of_test,
                dataMatrix);
            // cgg counts the groups in the training part only.
            cgg = train_grp_items_Vector.Length;

            double[,] sigma_pooled = null;
            double[,] bmatrix;
            double[,] wmatrix;
            double[,] wbmatrix;
            double[] evalue;
            double[,] evector;

            double[,] svarVec_matrix;
            double[,] mvVec_matrix;

            // for QDA
            double[] Sdet = null;
            double[] evptr = null;
            double[,] MV_Matrix = null;
            double[,,] SI_Holder = null;

            double[] RowVector;
            num_Wrong_Train = num_Correct_Train = num_Wrong_Test = num_Correct_Test = 0;

            Other_Flag = false;
            NENO_Flag = false;
            SingularFlag = false;
            OKG_SingularFlag = false;
            // get a correct positional Group Items Vector from the training set, and get the predicted string vector from the test set
            switch (G_Code)
            {
                case 1:
                    // The training part is first validated by resubstitution, and the robust B and
                    // W are then rebuilt for test scoring.
                    DA.Validate_FDA_Robust(nn_forsplit, pp, P_Code, M_Code, IE_Code, NumbIter, Beta_Flag, CritAlpha,
                        Alpha, Trim,
                        train_set_Vector, PriorsVector, train_set_Matrix, out num_Correct_Train,
                        out num_Wrong_Train, out NENO_Flag, out SingularFlag, out OKG_SingularFlag);
                    if (SingularFlag || NENO_Flag)
                        return;
                    int p = (pp < cgg) ? pp : (cgg - 1);
                    bmatrix = get_Robust_Between_Groups_Matrix(Beta_Flag, nn_forsplit, pp, M_Code, IE_Code, NumbIter,
                        CritAlpha, Alpha, Trim,
                        train_grp_items_Vector, train_set_Vector, train_set_Matrix,
                        out PD_Flag, out IQR_Fix, out SingularFlag, out OKG_SingularFlag);
                    if (SingularFlag)
                        return;

                    wmatrix = get_Robust_Within_Groups_Matrix(nn_forsplit, pp, M_Code, IE_Code, NumbIter, Beta_Flag,
                        CritAlpha, Alpha, Trim,
                        train_grp_items_Vector, train_set_Vector, train_set_Matrix,
                        out PD_Flag, out IQR_Fix, out Wdenom, out SingularFlag, out OKG_SingularFlag);
                    if (SingularFlag)
                        return;
                    // If Wdenom is 0 or less, sigma_pooled is null. Fisher_Prediction then returns
                    // null matrices, and every test row gets the failure message, which counts as
                    // wrong.
                    sigma_pooled = DA.get_Robust_Pooled_Covariance_Matrix(pp, Wdenom, wmatrix);
                    wbmatrix = get_W_Inverse_B_Matrix(pp, wmatrix, bmatrix, out SingularFlag);
                    if (SingularFlag)
                        return;
                    evalue = Eigen.get_Non_Symmetric_Eigen_Values(pp, wbmatrix, out SingularFlag);
                    if (SingularFlag)
                        return;
                    evector = Eigen.get_Non_Symmetric_Eigen_Matrix(pp, wbmatrix);

                    // svarVec_matrix gets the group means and mvVec_matrix the directions.
                    Fisher_Prediction(nn_forsplit, pp, p, train_grp_items_Vector, train_set_Vector,
                        evalue, evector,
                        sigma_pooled, train_set_Matrix, out svarVec_matrix, out mvVec_matrix);

                    for (i = 0; i < numberfortest; i++)
                    {
                        RowVector = MatVec.get_Row_Vector_From_Matrix(numberfortest, pp, i, test_set_Matrix);
                        predicted_string[i] = calc_Fisher_Predicted_Group(nn_forsplit, pp, p,
                            train_grp_items_Vector,
                            RowVector, svarVec_matrix, mvVec_matrix);
                    }
                    break;
                case 2:
                    Validate_LDA_Robust(nn_forsplit, pp, P_Code, M_Code, IE_Code, NumbIter, Beta_Flag, CritAlpha, Alpha,
                        Trim, train_set_Vector, PriorsVector, train_set_Matrix,
                        out num_Correct_Train, out num_Wrong_Train, out Other_Flag, out NENO_Flag, out SingularFlag, out OKG_SingularFlag);
                    if (SingularFlag || NENO_Flag)
                        return;
                    // The robust W is refitted here to build the pooled matrix.
                    wmatrix = get_Robust_Within_Groups_Matrix(nn_forsplit, pp, M_Code, IE_Code, NumbIter, Beta_Flag,
                        CritAlpha, Alpha, Trim,
                        train_grp_items_Vector, train_set_Vector, train_set_Matrix,
                        out IQR_Fix, out PD_Flag, out Wdenom, out SingularFlag, out OKG_SingularFlag);
                    if (SingularFlag || OKG_SingularFlag)
                        return;
                    // A nonpositive Wdenom gives a null sigma_pooled here.
                    sigma_pooled = DA.get_Robust_Pooled_Covariance_Matrix(pp, Wdenom, wmatrix);
                    mvVec_matrix = DA.get_LDA_Prediction_Matrix(nn_forsplit, pp, train_grp_items_Vector,
                        train_set_Vector, train_set_Matrix);
                    for (i = 0; i < numberfortest; i++)
                    {
                        RowVector = MatVec.get_Row_Vector_From_Matrix(numberfortest, pp, i, test_set_Matrix);
                        // Each test row is scored with the robust pooled matrix, and a singular
                        // inverse returns at once with the test counts at 0.
                        predicted_string[i] = calc_LDA_Prediction_Group(cgg, nn_forsplit, pp, train_grp_items_Vector,
                            PriorsVector, RowVector, sigma_pooled, mvVec_matrix, out SingularFlag);
                        if (SingularFlag)
                            return;
                    }
                    break;
                case 3:

                    DA.Validate_QDA_Robust(nn_forsplit, pp, P_Code, M_Code, IE_Code, NumbIter, Beta_Flag, CritAlpha,
                        Alpha, Trim, train_set_Vector, PriorsVector,
                        train_set_Matrix, out num_Correct_Train, out num_Wrong_Train, out NENO_Flag, out SingularFlag, out OKG_SingularFlag);
                    if (NENO_Flag || SingularFlag)
                        return;
                    // evptr receives the log priors from the robust quadratic fit.
                    QDA_Robust_Prediction(nn_forsplit, pp, M_Code, P_Code, IE_Code, NumbIter, Beta_Flag, CritAlpha,
                        Alpha, Trim, train_grp_items_Vector,
                        train_set_Vector, PriorsVector, train_set_Matrix, out Sdet, out evptr, out MV_Matrix,
                        out SI_Holder, out NENO_Flag, out SingularFlag, out OKG_SingularFlag);
                    if (NENO_Flag || SingularFlag)
                        return;
                    // Null fit parts leave predicted_string empty, and every test row then counts
                    // as wrong in the tally below.
                    if (null == MV_Matrix || null == SI_Holder) return;
                    for (i = 0; i < numberfortest; i++)
                    {
                        RowVector = MatVec.get_Row_Vector_From_Matrix(numberfortest, pp, i, test_set_Matrix);
                        predicted_string[i] = calc_QDA_Prediction_Group(nn_forsplit, pp, train_grp_items_Vector,
                            RowVector, Sdet, evptr, MV_Matrix, SI_Holder);
                    }
                    break;
                default:
                    break;
            }
            // The tally compares each test row's label with its prediction, and nulls count as
            // wrong.
            for (j = 0; j < numberfortest; j++)
                if (test_set_Vector[j] == predicted_string[j])
                    num_Correct_Test = num_Correct_Test + 1;
                else
                    num_Wrong_Test = num_Wrong_Test + 1;
        }

        /// <summary>
        /// Robust m-fold validation with the same fold sizes as the classical version. Folds whose
        /// training fit fails keep zero counts.
        /// </summary>
        public static void Cross_Validation_M_Fold_Robust(int nn, int pp, int m, int G_Code, int M_Code,
            int P_Code, int IE_Code, int NumbIter, bool Beta_Flag,
            double CritAlpha, double Alpha, double Trim, string[] GroupVector, double[] PriorsVector,
            double[,] dataMatrix, out int[] Correct_Train, out int[] Correct_Test, out int[] Wrong_Train,
            out int[] Wrong_Test, out double[] ErrorPercent, out bool[] NENO_Array, out bool[] Other_Flag,
            out bool[] SingularArray, out bool[] OKG_SingularArray)
        {
            int i, j, nn_forsplit, numberfortest, cgg;
            // m must be positive, since m = 0 throws DivideByZeroException here.
            int index_length = nn / m;
            int[] index_vector = MatVec.get_Index_Vector(nn);
            Other_Flag = new bool[m];
            NENO_Array = new bool[m];
            SingularArray = new bool[m];
            OKG_SingularArray = new bool[m];
            Correct_Test = new int[m];
            Correct_Train = new int[m];
            Wrong_Test = new int[m];
            Wrong_Train = new int[m];
            ErrorPercent = new double[m];
            bool IQR_Fix, PD_Flag;
            double Wdenom;
            for (i = 0; i < m; i++)
            {
                // sets up a random index for the test fold and a remainder index for training
                int[] index_of_test = MatVec.get_Random_Exclusive_Index_Vector(index_length,
                    index_vector, out index_vector);
                // index_vector shrinks by each fold's draw through the out argument, so no row is
                // tested twice. The training indices are derived from the test draw.
                int[] index_of_train = MatVec.get_Remainder_Index_Vector(nn, index_of_test);
                // sets properties from the index vectors and subsets the matrix
                nn_forsplit = index_of_train.Length;
                numberfortest = index_of_test.Length;
                string[] train_set_Vector = MatVec.get_Subset_Vector_From_Vector(nn, nn_forsplit,
                    index_of_train, GroupVector);
                // creates groups item vector of training set
                string[] train_grp_items_Vector = MatVec.get_Ordered_Group_Items_Vector(nn_forsplit,
                    train_set_Vector);
                double[,] train_set_Matrix = MatVec.get_Subset_Matrix_from_Matrix(nn, pp, nn_forsplit,
                    index_of_train, dataMatrix);
                cgg = train_grp_items_Vector.Length;
                double[,] sigma_pooled = null;
                double[,] bmatrix;
                double[,] wmatrix;
                double[,] wbmatrix;
                double[] evalue;
                double[,] evector;
                // for fisher
                double[,] svarVec_matrix = null
                , mvVec_matrix = null;
                // for QDA
                double[] Sdet = null;
                double[] evptr = null;
                double[,] MV_Matrix = null;
                double[,,] SI_Holder = null;

                double[] RowVector;
                // Counts are reset for each fold, so a skipped fold reports zeros.
                Correct_Train[i] = Correct_Test[i] = Wrong_Test[i] = Wrong_Train[i] = 0;
                NENO_Array[i] = false;
                int training_success_count = 0, training_failure_count = 0;
                switch (G_Code)
                {
                    case 1:
                        // Training flags go straight into the fold's slots and decide whether the
                        // test part runs.
                        Validate_FDA_Robust(nn_forsplit, pp, P_Code, M_Code, IE_Code, NumbIter, Beta_Flag, CritAlpha,
                            Alpha, Trim, train_set_Vector,
                            PriorsVector, train_set_Matrix, out training_success_count, out training_failure_count,
                            out NENO_Array[i], out SingularArray[i], out OKG_SingularArray[i]);

                        break;
                    case 2:
                        Validate_LDA_Robust(nn_forsplit, pp, P_Code, M_Code, IE_Code, NumbIter, Beta_Flag, CritAlpha,
                            Alpha, Trim, train_set_Vector,
                            PriorsVector, train_set_Matrix, out training_success_count, out training_failure_count,
                            out Other_Flag[i], out NENO_Array[i], out SingularArray[i], out OKG_SingularArray[i]);
                        break;
                    case 3:
                        Validate_QDA_Robust(nn_forsplit, pp, P_Code, M_Code, IE_Code, NumbIter, Beta_Flag, CritAlpha,
                            Alpha, Trim, train_set_Vector,
                            PriorsVector, train_set_Matrix, out training_success_count, out training_failure_count,
                            out NENO_Array[i], out SingularArray[i], out OKG_SingularArray[i]);
                        break;
                    default:
                        break;
                }
                // Test scoring runs only when the training fit set neither SingularArray nor
                // NENO_Array for this fold. Otherwise the fold keeps zero counts.
                if (!SingularArray[i] && !NENO_Array[i])
                {
                    Correct_Train[i] = training_success_count;
                    Wrong_Train[i] = training_failure_count;

                    string[] predicted_string = new string[numberfortest];
                    string[] test_set_Vector1 = MatVec.get_Subset_Vector_From_Vector(nn, numberfortest,
                        index_of_test, GroupVector);
                    double[,] test_set_Matrix = MatVec.get_Subset_Matrix_from_Matrix(nn, pp, numberfortest,
                        index_of_test, dataMatrix);
                    switch (G_Code)
                    {
                        case 1:
                            // if FDA, switch
                            int p = (pp < cgg) ? pp : (cgg - 1);
                            // The robust B is rebuilt for test scoring, and its flags overwrite
                            // the fold's slots.
                            bmatrix = get_Robust_Between_Groups_Matrix(Beta_Flag, nn_forsplit, pp, M_Code, IE_Code,
                                NumbIter, CritAlpha, Alpha, Trim,
                                train_grp_items_Vector, train_set_Vector, train_set_Matrix,
                                out PD_Flag, out IQR_Fix, out SingularArray[i], out OKG_SingularArray[i]);
                            if (SingularArray[i])
                                continue;

                            wmatrix = get_Robust_Within_Groups_Matrix(nn_forsplit, pp, M_Code, IE_Code, NumbIter,
                                Beta_Flag, CritAlpha, Alpha, Trim,
                                train_grp_items_Vector, train_set_Vector, train_set_Matrix,
                                out PD_Flag, out IQR_Fix, out Wdenom, out SingularArray[i], out OKG_SingularArray[i]);
                            if (SingularArray[i])
                                continue;
                            // sigma_pooled is null when Wdenom is 0 or less. Fisher_Prediction
                            // then returns null matrices, and the test rows get the failure
                            // message.
                            sigma_pooled = DA.get_Robust_Pooled_Covariance_Matrix(pp, Wdenom, wmatrix);
                            wbmatrix = get_W_Inverse_B_Matrix(pp, wmatrix, bmatrix, out SingularArray[i]);
                            if (SingularArray[i])
                                continue;
                            evalue = Eigen.get_Non_Symmetric_Eigen_Values(pp, wbmatrix, out SingularArray[i]);
                            if (SingularArray[i])
                                continue;
                            evector = Eigen.get_Non_Symmetric_Eigen_Matrix(pp, wbmatrix);
                            Fisher_Prediction(nn_forsplit, pp, p, train_grp_items_Vector,
                                train_set_Vector, evalue, evector, sigma_pooled, train_set_Matrix, out svarVec_matrix,
                                out mvVec_matrix);
                            for (j = 0; j < numberfortest; j++)
                            {
                                RowVector = MatVec.get_Row_Vector_From_Matrix(numberfortest, pp, j, test_set_Matrix);
                                predicted_string[j] = calc_Fisher_Predicted_Group(nn_forsplit, pp, p,
                                    train_grp_items_Vector, RowVector, svarVec_matrix, mvVec_matrix);
                            }
                            break;
                        case 2:
                            wmatrix = get_Robust_Within_Groups_Matrix(nn_forsplit, pp, M_Code, IE_Code, NumbIter,
                                Beta_Flag, CritAlpha, Alpha, Trim,
                                train_grp_items_Vector, train_set_Vector, train_set_Matrix,
                                out IQR_Fix, out PD_Flag, out Wdenom, out SingularArray[i], out OKG_SingularArray[i]);
                            // A null W or a singular flag skips the fold. This path also compares
                            // Wdenom with pp + cgg and marks NENO_Array.
                            if (SingularArray[i] || null == wmatrix)
                                continue;
                            if (Wdenom < pp + cgg)
                            {
                                NENO_Array[i] = true;
                                continue;
                            }
                            sigma_pooled = DA.get_Robust_Pooled_Covariance_Matrix(pp, Wdenom, wmatrix);
                            mvVec_matrix = get_LDA_Prediction_Matrix(nn_forsplit, pp, train_grp_items_Vector,
                                train_set_Vector, train_set_Matrix);
                            for (j = 0; j < numberfortest; j++)
                            {
                                RowVector = MatVec.get_Row_Vector_From_Matrix(numberfortest, pp, j, test_set_Matrix);
                                predicted_string[j] = calc_LDA_Prediction_Group(cgg, nn_forsplit, pp,
                                    train_grp_items_Vector, PriorsVector, RowVector, sigma_pooled, mvVec_matrix,
                                    out SingularArray[i]);
                                // break leaves only the row loop, and the check after it then
                                // skips the fold.
                                if (SingularArray[i])
                                    break;
                            }
                            if (SingularArray[i])
                                continue;
                            break;
                        case 3:
                            // evptr receives the log priors.
                            QDA_Robust_Prediction(nn_forsplit, pp, M_Code, P_Code, IE_Code, NumbIter, Beta_Flag,
                                CritAlpha, Alpha, Trim, train_grp_items_Vector,
                                train_set_Vector, PriorsVector, train_set_Matrix, out Sdet, out evptr, out MV_Matrix,
                                out SI_Holder, out NENO_Array[i], out SingularArray[i], out OKG_SingularArray[i]);
                            if (NENO_Array[i] || SingularArray[i])
                                continue;
                            for (j = 0; j < numberfortest; j++)
                            {
                                RowVector = MatVec.get_Row_Vector_From_Matrix(numberfortest, pp, j, test_set_Matrix);

                                predicted_string[j] = calc_QDA_Prediction_Group(nn_forsplit, pp,
                                    train_grp_items_Vector, RowVector, Sdet, evptr, MV_Matrix, SI_Holder);
                            }
                            break;
                        default:
                            break;
                    }

                    training_success_count = training_failure_count = 0;
                    for (j = 0; j < numberfortest; j++)
                        if (test_set_Vector1[j] == predicted_string[j])
                            training_success_count++;
                        else
                            training_failure_count++;
                    Correct_Test[i] = training_success_count;
                    Wrong_Test[i] = training_failure_count;
                    // Example: 2 wrong out of 8 test rows give 0.25.
                    ErrorPercent[i] = training_failure_count / (double)numberfortest;
                }
            }
        }

        /// <summary>
        /// Robust simple bootstrap: resubstitution on one with-replacement sample of nn rows.
        /// </summary>
        public static void Cross_Validation_Simple_Bootstrap_Robust_By_Data(int nn, int pp, int G_Code, int M_Code,
            int P_Code, int IE_Code, int NumbIter, bool Beta_Flag,
            double CritAlpha, double Alpha, double Trim, string[] GroupVector, double[] PriorsVector,
            double[,] dataMatrix, out int Number_Correct, out int Number_Incorrect, out bool Other_Flag,
            out bool NENO_Flag, out bool SingularFlag, out bool OKG_SingularFlag)
        {
            // The robust resubstitution runs on one sample of nn rows drawn with replacement.
            int[] Bootstrap_Indices = MatVec.get_Bootstrap_Index_Vector(nn);

            string[] Bootstrap_GroupVector = MatVec.get_Subset_Vector_From_Vector(nn, nn, Bootstrap_Indices,
                GroupVector);
            double[,] Bootstrap_dataMatrix = MatVec.get_Subset_Matrix_from_Matrix(nn, pp, nn, Bootstrap_Indices,
                dataMatrix);
            Number_Incorrect = Number_Correct = 0;
            Other_Flag = false;

            NENO_Flag = false;
            SingularFlag = false;
            OKG_SingularFlag = false;
            switch (G_Code)
            {
                case 1:
                    Validate_FDA_Robust(nn, pp, P_Code, M_Code, IE_Code, NumbIter, Beta_Flag, CritAlpha, Alpha,
                        Trim, Bootstrap_GroupVector, PriorsVector, Bootstrap_dataMatrix,
                        out Number_Correct, out Number_Incorrect, out NENO_Flag, out SingularFlag, out OKG_SingularFlag);
                    break;
                case 2:
                    Validate_LDA_Robust(nn, pp, P_Code, M_Code, IE_Code, NumbIter, Beta_Flag, CritAlpha, Alpha,
                        Trim, Bootstrap_GroupVector, PriorsVector, Bootstrap_dataMatrix,
                        out Number_Correct, out Number_Incorrect, out Other_Flag, out NENO_Flag, out SingularFlag, out OKG_SingularFlag);
                    break;
                case 3:
                    Validate_QDA_Robust(nn, pp, P_Code, M_Code, IE_Code, NumbIter, Beta_Flag, CritAlpha, Alpha,
                        Trim, Bootstrap_GroupVector, PriorsVector, Bootstrap_dataMatrix,
                        out Number_Correct, out Number_Incorrect, out NENO_Flag, out SingularFlag, out OKG_SingularFlag);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Robust simple bootstrap with the group-aware draw. The sample is then used for
        /// resubstitution, as in the by-data version.
        /// </summary>
        public static void Cross_Validation_Simple_Bootstrap_Robust_By_Group(int nn, int pp, int G_Code, int M_Code,
            int P_Code, int IE_Code, int NumbIter, bool Beta_Flag,
            double CritAlpha, double Alpha, double Trim, string[] GroupVector, double[] PriorsVector,
            double[,] dataMatrix, out int Number_Correct, out int Number_Incorrect, out bool Other_Flag,
            out bool NENO_Flag, out bool SingularFlag, out bool OKG_SingularFlag)
        {
            int[] Bootstrap_Indices = MatVec.get_Bootstrap_By_Group_Index_Vector(nn, GroupVector);

            string[] Bootstrap_GroupVector = MatVec.get_Subset_Vector_From_Vector(nn, nn, Bootstrap_Indices,
                GroupVector);
            double[,] Bootstrap_dataMatrix = MatVec.get_Subset_Matrix_from_Matrix(nn, pp, nn, Bootstrap_Indices,
                dataMatrix);
            Number_Incorrect = Number_Correct = 0;
            Other_Flag = false;

            NENO_Flag = false;
            SingularFlag = false;
            OKG_SingularFlag = false;
            switch (G_Code)
            {
                case 1:
                    Validate_FDA_Robust(nn, pp, P_Code, M_Code, IE_Code, NumbIter, Beta_Flag, CritAlpha, Alpha,
                        Trim, Bootstrap_GroupVector, PriorsVector, Bootstrap_dataMatrix,
                        out Number_Correct, out Number_Incorrect, out NENO_Flag, out SingularFlag, out OKG_SingularFlag);
                    break;
                case 2:
                    Validate_LDA_Robust(nn, pp, P_Code, M_Code, IE_Code, NumbIter, Beta_Flag, CritAlpha, Alpha,
                        Trim, Bootstrap_GroupVector, PriorsVector, Bootstrap_dataMatrix,
                        out Number_Correct, out Number_Incorrect, out Other_Flag, out NENO_Flag, out SingularFlag, out OKG_SingularFlag);
                    break;
                case 3:
                    Validate_QDA_Robust(nn, pp, P_Code, M_Code, IE_Code, NumbIter, Beta_Flag, CritAlpha, Alpha,
                        Trim, Bootstrap_GroupVector, PriorsVector, Bootstrap_dataMatrix,
                        out Number_Correct, out Number_Incorrect, out NENO_Flag, out SingularFlag, out OKG_SingularFlag);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Robust standard bootstrap: train on the bootstrap sample and test on the undrawn rows.
        /// </summary>
        public static void Cross_Validation_Standard_Bootstrap_Robust_By_Data(int nn, int pp, int G_Code, int M_Code,
            int P_Code, int IE_Code, int NumbIter, bool Beta_Flag,
            double CritAlpha, double Alpha, double Trim, string[] GroupVector, double[] PriorsVector,
            double[,] dataMatrix, out int Correct_Train, out int Incorrect_Train, out int Correct_Test,
            out int Incorrect_Test, out bool Other_Flag, out bool NENO_Flag, out bool SingularFlag, out bool OKG_SingularFlag)
        {
            int i;
            int[] Bootstrap_Indices = MatVec.get_Bootstrap_Index_Vector(nn);

            string[] Bootstrap_GroupVector = MatVec.get_Subset_Vector_From_Vector(nn, nn, Bootstrap_Indices,
                GroupVector);
            string[] Bootstrap_Group_Items = MatVec.get_Ordered_Group_Items_Vector(nn, Bootstrap_GroupVector);
            double[,] Bootstrap_dataMatrix = MatVec.get_Subset_Matrix_from_Matrix(nn, pp, nn, Bootstrap_Indices,
                dataMatrix);
            int[] missing_points_array = MatVec.get_Index_Of_Missing_Indices_From_Bootstrap_Vector(nn,
                Bootstrap_Indices);
            int cgg = Bootstrap_Group_Items.Length;
            int mgg = missing_points_array.Length;
            bool IQR_Fix, PD_Flag;
            double Wdenom;
            double[,] test_dataMatrix = MatVec.get_Subset_Matrix_from_Matrix(nn, pp, mgg, missing_points_array,
                dataMatrix);
            string[] test_GroupVector = MatVec.get_Subset_Vector_From_Vector(nn, mgg, missing_points_array,
                GroupVector);

            string[] Predicted_GroupVector = new string[mgg];

            Other_Flag = false;
            NENO_Flag = false;
            SingularFlag = false;
            OKG_SingularFlag = false;
            Incorrect_Train = Correct_Train = Incorrect_Test = Correct_Test = 0;
            switch (G_Code)
            {
                case 1:
                    Validate_FDA_Robust(nn, pp, P_Code, M_Code, IE_Code, NumbIter, Beta_Flag, CritAlpha, Alpha,
                        Trim, Bootstrap_GroupVector, PriorsVector, Bootstrap_dataMatrix,
                        out Correct_Train, out Incorrect_Train, out NENO_Flag, out SingularFlag, out OKG_SingularFlag);
                    if (SingularFlag || NENO_Flag)
                        return;
                    // p caps the directions at groups - 1.
                    int p = (pp < cgg) ? pp : (cgg - 1);
                    double[,] bmatrix = get_Robust_Between_Groups_Matrix(Beta_Flag, nn, pp, M_Code, IE_Code, NumbIter,
                        CritAlpha, Alpha, Trim, Bootstrap_Group_Items, Bootstrap_GroupVector, Bootstrap_dataMatrix,
                        out PD_Flag, out IQR_Fix, out SingularFlag, out OKG_SingularFlag);
                    if (SingularFlag)
                        return;
                    double[,] wmatrix = get_Robust_Within_Groups_Matrix(nn, pp, M_Code, IE_Code, NumbIter, Beta_Flag,
                        CritAlpha, Alpha, Trim, Bootstrap_Group_Items, Bootstrap_GroupVector, Bootstrap_dataMatrix,
                        out PD_Flag, out IQR_Fix, out Wdenom, out SingularFlag, out OKG_SingularFlag);
                    // Wdenom is tested before SingularFlag here, so too little weight reports
                    // NENO_Flag even when the fit was also singular.
                    if (Wdenom < pp + cgg)
                    {
                        NENO_Flag = true;
                        return;
                    }
                    if (SingularFlag)
                        return;
                    double[,] sigma_pooled = DA.get_Robust_Pooled_Covariance_Matrix(pp, Wdenom, wmatrix);
                    double[,] wbmatrix = get_W_Inverse_B_Matrix(pp, wmatrix, bmatrix, out SingularFlag);
                    if (SingularFlag)
                        return;
                    double[] evalue = Eigen.get_Non_Symmetric_Eigen_Values(pp, wbmatrix, out SingularFlag);
                    if (SingularFlag)
                        return;
                    double[,] evector = Eigen.get_Non_Symmetric_Eigen_Matrix(pp, wbmatrix);
                    double[,] svarVec_matrix;
                    double[,] mvVec_matrix;
                    // svarVec_matrix gets the means and mvVec_matrix the directions.
                    Fisher_Prediction(nn, pp, p, Bootstrap_Group_Items, Bootstrap_GroupVector, evalue,
                        evector, sigma_pooled, Bootstrap_dataMatrix, out svarVec_matrix, out mvVec_matrix);
                    for (i = 0; i < mgg; i++)
                    {
                        double[] OverAllRowVector = MatVec.get_Row_Vector_From_Matrix(mgg, pp, i, test_dataMatrix);
                        Predicted_GroupVector[i] = calc_Fisher_Predicted_Group(nn, pp, p, Bootstrap_Group_Items,
                            OverAllRowVector, svarVec_matrix, mvVec_matrix);
                    }
                    break;
                case 2:
                    Validate_LDA_Robust(nn, pp, P_Code, M_Code, IE_Code, NumbIter, Beta_Flag, CritAlpha, Alpha,
                        Trim, Bootstrap_GroupVector, PriorsVector, Bootstrap_dataMatrix,
                        out Correct_Train, out Incorrect_Train, out Other_Flag, out NENO_Flag, out SingularFlag, out OKG_SingularFlag);
                    if (SingularFlag || NENO_Flag)
                        return;
                    // The robust W is refitted to build the pooled matrix that scores the undrawn
                    // rows.
                    double[,] wmatrix_LDA = get_Robust_Within_Groups_Matrix(nn, pp, M_Code, IE_Code, NumbIter, Beta_Flag,
                        CritAlpha, Alpha, Trim, Bootstrap_Group_Items, Bootstrap_GroupVector, Bootstrap_dataMatrix,
                        out IQR_Fix, out PD_Flag, out Wdenom, out SingularFlag, out OKG_SingularFlag);
                    if (Wdenom < pp + cgg)
                    {
                        NENO_Flag = true;
                        return;
                    }
                    if (SingularFlag)
                        return;
                    double[,] sigma_pooled_LDA = DA.get_Robust_Pooled_Covariance_Matrix(pp, Wdenom, wmatrix_LDA);
                    double[,] mvVec_matrix_LDA = DA.get_LDA_Prediction_Matrix(nn, pp, Bootstrap_Group_Items,
                        Bootstrap_GroupVector, Bootstrap_dataMatrix);
                    for (i = 0; i < mgg; i++)
                    {
                        double[] OverAllRowVector = MatVec.get_Row_Vector_From_Matrix(mgg, pp, i, test_dataMatrix);
                        Predicted_GroupVector[i] = calc_LDA_Prediction_Group(cgg, nn, pp, Bootstrap_Group_Items,
                            PriorsVector, OverAllRowVector, sigma_pooled_LDA, mvVec_matrix_LDA, out SingularFlag);
                        if (SingularFlag)
                            return;
                    }
                    break;
                case 3:
                    Validate_QDA_Robust(nn, pp, P_Code, M_Code, IE_Code, NumbIter, Beta_Flag, CritAlpha, Alpha,
                        Trim, Bootstrap_GroupVector, PriorsVector, Bootstrap_dataMatrix,
                        out Correct_Train, out Incorrect_Train, out NENO_Flag, out SingularFlag, out OKG_SingularFlag);
                    double[] Sdet_QDA;
                    double[] ePtr_QDA;
                    double[,] MV_Matrix_QDA;
                    double[,,] SI_Holder_QDA;
                    // The robust quadratic fit runs after the resubstitution whatever the latter's
                    // flags were, and this fit's own flags decide whether test rows are scored.
                    QDA_Robust_Prediction(nn, pp, M_Code, P_Code, IE_Code, NumbIter, Beta_Flag, CritAlpha, Alpha,
                        Trim, Bootstrap_Group_Items, Bootstrap_GroupVector, PriorsVector,
                        Bootstrap_dataMatrix, out Sdet_QDA, out ePtr_QDA, out MV_Matrix_QDA,
                        out SI_Holder_QDA, out NENO_Flag, out SingularFlag, out OKG_SingularFlag);
                    if (NENO_Flag || SingularFlag)
                        return;
                    for (i = 0; i < mgg; i++)
                    {
                        double[] OverAllRowVector = MatVec.get_Row_Vector_From_Matrix(mgg, pp, i, test_dataMatrix);
                        Predicted_GroupVector[i] = calc_QDA_Prediction_Group(nn, pp, Bootstrap_Group_Items,
                            OverAllRowVector, Sdet_QDA, ePtr_QDA, MV_Matrix_QDA, SI_Holder_QDA);
                    }
                    break;
                default:
                    break;
            }




            // Each undrawn row's label is compared with its prediction.
            for (i = 0; i < mgg; i++)
                if (test_GroupVector[i] == Predicted_GroupVector[i])
                    Correct_Test = Correct_Test + 1;
                else
                    Incorrect_Test = Incorrect_Test + 1;
        }

        /// <summary>
        /// Robust standard bootstrap with the group-aware draw. Here SingularFlag is tested before
        /// Wdenom, the reverse of the by-data version.
        /// </summary>
        public static void Cross_Validation_Standard_Bootstrap_Robust_By_Group(int nn, int pp, int G_Code, int M_Code,
            int P_Code, int IE_Code, int NumbIter, bool Beta_Flag,
            double CritAlpha, double Alpha, double Trim, string[] GroupVector, double[] PriorsVector,
            double[,] dataMatrix, out int Correct_Train, out int Incorrect_Train, out int Correct_Test,
            out int Incorrect_Test, out bool Other_Flag, out bool NENO_Flag, out bool SingularFlag, out bool OKG_SingularFlag)
        {
            int i;
            int[] Bootstrap_Indices = MatVec.get_Bootstrap_By_Group_Index_Vector(nn, GroupVector);

            string[] Bootstrap_GroupVector = MatVec.get_Subset_Vector_From_Vector(nn, nn, Bootstrap_Indices,
                GroupVector);
            string[] Bootstrap_Group_Items = MatVec.get_Ordered_Group_Items_Vector(nn, Bootstrap_GroupVector);
            double[,] Bootstrap_dataMatrix = MatVec.get_Subset_Matrix_from_Matrix(nn, pp, nn, Bootstrap_Indices,
                dataMatrix);
            int[] missing_points_array = MatVec.get_Index_Of_Missing_Indices_From_Bootstrap_Vector(nn,
                Bootstrap_Indices);
            int cgg = Bootstrap_Group_Items.Length;
            int mgg = missing_points_array.Length;
            bool IQR_Fix, PD_Flag;
            double Wdenom;

            double[,] test_dataMatrix = MatVec.get_Subset_Matrix_from_Matrix(nn, pp, mgg, missing_points_array,
                dataMatrix);
            string[] test_GroupVector = MatVec.get_Subset_Vector_From_Vector(nn, mgg, missing_points_array,
                GroupVector);

            string[] Predicted_GroupVector = new string[mgg];


            Other_Flag = false;
            NENO_Flag = false;
            SingularFlag = false;
            OKG_SingularFlag = false;
            Incorrect_Train = Correct_Train = Incorrect_Test = Correct_Test = 0;
            switch (G_Code)
            {
                case 1:
                    Validate_FDA_Robust(nn, pp, P_Code, M_Code, IE_Code, NumbIter, Beta_Flag, CritAlpha, Alpha,
                        Trim, Bootstrap_GroupVector, PriorsVector, Bootstrap_dataMatrix,
                        out Correct_Train, out Incorrect_Train, out NENO_Flag, out SingularFlag, out OKG_SingularFlag);
                    if (SingularFlag || NENO_Flag)
                        return;
                    int p = (pp < cgg) ? pp : (cgg - 1);
                    double[,] bmatrix = get_Robust_Between_Groups_Matrix(Beta_Flag, nn, pp, M_Code, IE_Code, NumbIter,
                        CritAlpha, Alpha, Trim, Bootstrap_Group_Items, Bootstrap_GroupVector, Bootstrap_dataMatrix,
                        out PD_Flag, out IQR_Fix, out SingularFlag, out OKG_SingularFlag);
                    if (SingularFlag)
                        return;
                    double[,] wmatrix = get_Robust_Within_Groups_Matrix(nn, pp, M_Code, IE_Code, NumbIter, Beta_Flag,
                        CritAlpha, Alpha, Trim, Bootstrap_Group_Items, Bootstrap_GroupVector, Bootstrap_dataMatrix,
                        out PD_Flag, out IQR_Fix, out Wdenom, out SingularFlag, out OKG_SingularFlag);
                    if (SingularFlag)
                        return;
                    if (Wdenom < pp + cgg)
                    {
                        NENO_Flag = true;
                        return;
                    }
                    // Wdenom is at least pp + cgg here, so the pooled matrix is built from a
                    // positive divisor.
                    double[,] sigma_pooled = DA.get_Robust_Pooled_Covariance_Matrix(pp, Wdenom, wmatrix);
                    double[,] wbmatrix = get_W_Inverse_B_Matrix(pp, wmatrix, bmatrix, out SingularFlag);
                    double[] evalue = Eigen.get_Non_Symmetric_Eigen_Values(pp, wbmatrix, out SingularFlag);
                    if (SingularFlag)
                        return;
                    double[,] evector = Eigen.get_Non_Symmetric_Eigen_Matrix(pp, wbmatrix);
                    double[,] svarVec_matrix;
                    double[,] mvVec_matrix;
                    Fisher_Prediction(nn, pp, p, Bootstrap_Group_Items, Bootstrap_GroupVector, evalue,
                        evector, sigma_pooled, Bootstrap_dataMatrix, out svarVec_matrix, out mvVec_matrix);
                    // The undrawn rows are scored against the bootstrap fit.
                    for (i = 0; i < mgg; i++)
                    {
                        double[] OverAllRowVector = MatVec.get_Row_Vector_From_Matrix(mgg, pp, i, test_dataMatrix);
                        Predicted_GroupVector[i] = calc_Fisher_Predicted_Group(nn, pp, p, Bootstrap_Group_Items,
                            OverAllRowVector, svarVec_matrix, mvVec_matrix);
                    }
                    break;
                case 2:
                    Validate_LDA_Robust(nn, pp, P_Code, M_Code, IE_Code, NumbIter, Beta_Flag, CritAlpha, Alpha,
                        Trim, Bootstrap_GroupVector, PriorsVector, Bootstrap_dataMatrix,
                         out Correct_Train, out Incorrect_Train, out Other_Flag, out NENO_Flag, out SingularFlag, out OKG_SingularFlag);
                    if (SingularFlag || NENO_Flag)
                        return;
                    double[,] wmatrix_LDA = get_Robust_Within_Groups_Matrix(nn, pp, M_Code, IE_Code, NumbIter, Beta_Flag,
                        CritAlpha, Alpha, Trim, Bootstrap_Group_Items, Bootstrap_GroupVector, Bootstrap_dataMatrix,
                        out IQR_Fix, out PD_Flag, out Wdenom, out SingularFlag, out OKG_SingularFlag);
                    if (SingularFlag)
                        return;
                    if (Wdenom < pp + cgg)
                    {
                        NENO_Flag = true;
                        return;
                    }
                    double[,] sigma_pooled_LDA = DA.get_Robust_Pooled_Covariance_Matrix(pp, Wdenom, wmatrix_LDA);
                    double[,] mvVec_matrix_LDA = DA.get_LDA_Prediction_Matrix(nn, pp, Bootstrap_Group_Items,
                        Bootstrap_GroupVector, Bootstrap_dataMatrix);
                    for (i = 0; i < mgg; i++)
                    {
                        double[] OverAllRowVector = MatVec.get_Row_Vector_From_Matrix(mgg, pp, i, test_dataMatrix);
                        Predicted_GroupVector[i] = calc_LDA_Prediction_Group(cgg, nn, pp, Bootstrap_Group_Items,
                            PriorsVector, OverAllRowVector, sigma_pooled_LDA, mvVec_matrix_LDA, out SingularFlag);
                        if (SingularFlag)
                            return;
                    }
                    break;
                case 3:
                    Validate_QDA_Robust(nn, pp, P_Code, M_Code, IE_Code, NumbIter, Beta_Flag, CritAlpha, Alpha,
                        Trim, Bootstrap_GroupVector, PriorsVector, Bootstrap_dataMatrix,
                        out Correct_Train, out Incorrect_Train, out NENO_Flag, out SingularFlag, out OKG_SingularFlag);
                    if (SingularFlag || NENO_Flag)
                        return;
                    double[] Sdet_QDA;
                    double[] ePtr_QDA;
                    double[,] MV_Matrix_QDA;
                    double[,,] SI_Holder_QDA;
                    QDA_Robust_Prediction(nn, pp, M_Code, P_Code, IE_Code, NumbIter, Beta_Flag, CritAlpha, Alpha,
                        Trim, Bootstrap_Group_Items, Bootstrap_GroupVector, PriorsVector,
                        Bootstrap_dataMatrix, out Sdet_QDA, out ePtr_QDA, out MV_Matrix_QDA,
                        out SI_Holder_QDA, out NENO_Flag, out SingularFlag, out OKG_SingularFlag);
                    if (SingularFlag || NENO_Flag)
                        return;
                    for (i = 0; i < mgg; i++)
                    {
                        double[] OverAllRowVector = MatVec.get_Row_Vector_From_Matrix(mgg, pp, i, test_dataMatrix);
                        Predicted_GroupVector[i] = calc_QDA_Prediction_Group(nn, pp, Bootstrap_Group_Items,
                            OverAllRowVector, Sdet_QDA, ePtr_QDA, MV_Matrix_QDA, SI_Holder_QDA);
                    }
                    break;
                default:
                    break;
            }

            for (i = 0; i < mgg; i++)
                if (test_GroupVector[i] == Predicted_GroupVector[i])
                    Correct_Test = Correct_Test + 1;
                else
                    Incorrect_Test = Incorrect_Test + 1;
        }

        /// <summary>
        /// Robust bias-adjusted bootstrap: train on the bootstrap sample and test on all original
        /// rows.
        /// </summary>
        public static void Cross_Validation_Bias_Adjusted_Bootstrap_Robust_By_Data(int nn, int pp, int G_Code,
            int M_Code, int P_Code, int IE_Code, int NumbIter, bool Beta_Flag,
            double CritAlpha, double Alpha, double Trim, string[] GroupVector, double[] PriorsVector,
            double[,] dataMatrix, out int Correct_Train, out int Incorrect_Train, out int Correct_Test,
            out int Incorrect_Test, out bool Other_Flag, out bool NENO_Flag, out bool SingularFlag, out bool OKG_SingularFlag)
        {
            int i;
            int[] Bootstrap_Indices = MatVec.get_Bootstrap_Index_Vector(nn);

            string[] Bootstrap_GroupVector = MatVec.get_Subset_Vector_From_Vector(nn, nn, Bootstrap_Indices,
                GroupVector);
            string[] Bootstrap_Group_Items = MatVec.get_Ordered_Group_Items_Vector(nn, Bootstrap_GroupVector);
            double[,] Bootstrap_dataMatrix = MatVec.get_Subset_Matrix_from_Matrix(nn, pp, nn, Bootstrap_Indices,
                dataMatrix);
            int cgg = Bootstrap_Group_Items.Length;

            // Predictions cover all nn original rows.
            string[] Predicted_GroupVector = new string[nn];

            Other_Flag = false;
            NENO_Flag = false;
            SingularFlag = false;
            OKG_SingularFlag = false;
            bool IQR_Fix, PD_Flag;
            double Wdenom;
            Incorrect_Train = Correct_Train = Incorrect_Test = Correct_Test = 0;
            switch (G_Code)
            {
                case 1:
                    // get the evalue and evectors

                    DA.Validate_FDA_Robust(nn, pp, P_Code, M_Code, IE_Code, NumbIter, Beta_Flag, CritAlpha, Alpha,
                        Trim, Bootstrap_GroupVector, PriorsVector, Bootstrap_dataMatrix,
                        out Correct_Train, out Incorrect_Train, out NENO_Flag, out SingularFlag, out OKG_SingularFlag);
                    if (SingularFlag || NENO_Flag)
                        return;
                    int p = (pp < cgg) ? pp : (cgg - 1);
                    double[,] bmatrix = get_Robust_Between_Groups_Matrix(Beta_Flag, nn, pp, M_Code, IE_Code, NumbIter,
                        CritAlpha, Alpha, Trim, Bootstrap_Group_Items, Bootstrap_GroupVector, Bootstrap_dataMatrix,
                        out PD_Flag, out IQR_Fix, out SingularFlag, out OKG_SingularFlag);
                    if (SingularFlag)
                        return;
                    double[,] wmatrix = get_Robust_Within_Groups_Matrix(nn, pp, M_Code, IE_Code, NumbIter, Beta_Flag,
                        CritAlpha, Alpha, Trim, Bootstrap_Group_Items, Bootstrap_GroupVector, Bootstrap_dataMatrix,
                        out PD_Flag, out IQR_Fix, out Wdenom, out SingularFlag, out OKG_SingularFlag);
                    // Wdenom is tested before SingularFlag in this version.
                    if (Wdenom < pp + cgg)
                    {
                        NENO_Flag = true;
                        return;
                    }
                    if (SingularFlag)
                        return;
                    double[,] sigma_pooled = DA.get_Robust_Pooled_Covariance_Matrix(pp, Wdenom, wmatrix);
                    double[,] wbmatrix = get_W_Inverse_B_Matrix(pp, wmatrix, bmatrix, out SingularFlag);
                    double[] evalue = Eigen.get_Non_Symmetric_Eigen_Values(pp, wbmatrix, out SingularFlag);
                    if (SingularFlag)
                        return;
                    double[,] evector = Eigen.get_Non_Symmetric_Eigen_Matrix(pp, wbmatrix);

                    // set up the matrices

                    double[,] svarVec_matrix;
                    double[,] mvVec_matrix;
                    Fisher_Prediction(nn, pp, p, Bootstrap_Group_Items, Bootstrap_GroupVector, evalue,
                        evector, sigma_pooled, Bootstrap_dataMatrix, out svarVec_matrix, out mvVec_matrix);

                    // Every original row, drawn or not, is scored against the bootstrap fit.
                    for (i = 0; i < nn; i++)
                    {
                        double[] Row = MatVec.get_Row_Vector_From_Matrix(nn, pp, i, dataMatrix);
                        Predicted_GroupVector[i] = calc_Fisher_Predicted_Group(nn, pp, p, Bootstrap_Group_Items, Row,
                            svarVec_matrix, mvVec_matrix);
                    }
                    break;
                case 2:
                    Validate_LDA_Robust(nn, pp, P_Code, M_Code, IE_Code, NumbIter, Beta_Flag, CritAlpha, Alpha,
                        Trim, Bootstrap_GroupVector, PriorsVector, Bootstrap_dataMatrix,
                         out Correct_Train, out Incorrect_Train, out Other_Flag, out NENO_Flag, out SingularFlag, out OKG_SingularFlag);
                    if (SingularFlag || NENO_Flag)
                        return;
                    double[,] wmatrix_LDA = get_Robust_Within_Groups_Matrix(nn, pp, M_Code, IE_Code, NumbIter, Beta_Flag,
                        CritAlpha, Alpha, Trim, Bootstrap_Group_Items, Bootstrap_GroupVector, Bootstrap_dataMatrix,
                        out IQR_Fix, out PD_Flag, out Wdenom, out SingularFlag, out OKG_SingularFlag);
                    if (Wdenom < pp + cgg)
                    {
                        NENO_Flag = true;
                        return;
                    }
                    if (SingularFlag)
                        return;
                    double[,] sigma_pooled_LDA = DA.get_Robust_Pooled_Covariance_Matrix(pp, Wdenom, wmatrix_LDA);
                    double[,] mvVec_matrix_LDA = DA.get_LDA_Prediction_Matrix(nn, pp, Bootstrap_Group_Items,
                        Bootstrap_GroupVector, Bootstrap_dataMatrix);
                    for (i = 0; i < nn; i++)
                    {
                        double[] Row = MatVec.get_Row_Vector_From_Matrix(nn, pp, i, dataMatrix);
                        Predicted_GroupVector[i] = calc_LDA_Prediction_Group(cgg, nn, pp, Bootstrap_Group_Items,
                            PriorsVector, Row, sigma_pooled_LDA, mvVec_matrix_LDA, out SingularFlag);
                        if (SingularFlag)
                            return;
                    }
                    break;
                case 3:
                    Validate_QDA_Robust(nn, pp, P_Code, M_Code, IE_Code, NumbIter, Beta_Flag, CritAlpha, Alpha,
                        Trim, Bootstrap_GroupVector, PriorsVector, Bootstrap_dataMatrix,
                        out Correct_Train, out Incorrect_Train, out NENO_Flag, out SingularFlag, out OKG_SingularFlag);

                    double[] Sdet_QDA;
                    double[] ePtr_QDA;
                    double[,] MV_Matrix_QDA;
                    double[,,] SI_Holder_QDA;
                    QDA_Robust_Prediction(nn, pp, M_Code, P_Code, IE_Code, NumbIter, Beta_Flag, CritAlpha, Alpha,
                        Trim,
                        Bootstrap_Group_Items, Bootstrap_GroupVector, PriorsVector, Bootstrap_dataMatrix,
                        out Sdet_QDA, out ePtr_QDA, out MV_Matrix_QDA, out SI_Holder_QDA, out NENO_Flag, out SingularFlag, out OKG_SingularFlag);
                    if (NENO_Flag || SingularFlag)
                        return;
                    for (i = 0; i < nn; i++)
                    {
                        double[] Row = MatVec.get_Row_Vector_From_Matrix(nn, pp, i, dataMatrix);
                        Predicted_GroupVector[i] = calc_QDA_Prediction_Group(nn, pp, Bootstrap_Group_Items,
                            Row, Sdet_QDA, ePtr_QDA, MV_Matrix_QDA, SI_Holder_QDA);
                    }
                    break;
                default:
                    break;
            }
            for (i = 0; i < nn; i++)
                if (GroupVector[i] == Predicted_GroupVector[i])
                    Correct_Test = Correct_Test + 1;
                else
                    Incorrect_Test = Incorrect_Test + 1;
        }

        /// <summary>
        /// Robust bias-adjusted bootstrap with the group-aware draw. The fit uses the bootstrap
        /// sample, and every original row is scored.
        /// </summary>
        public static void Cross_Validation_Bias_Adjusted_Bootstrap_Robust_By_Group(int nn, int pp, int G_Code,
            int M_Code, int P_Code, int IE_Code, int NumbIter, bool Beta_Flag,
            double CritAlpha, double Alpha, double Trim, string[] GroupVector, double[] PriorsVector,
            double[,] dataMatrix, out int Correct_Train, out int Incorrect_Train, out int Correct_Test,
            out int Incorrect_Test, out bool Other_Flag, out bool NENO_Flag, out bool SingularFlag, out bool OKG_SingularFlag)
        {
            int i;
            int[] Bootstrap_Indices = MatVec.get_Bootstrap_By_Group_Index_Vector(nn, GroupVector);

            string[] Bootstrap_GroupVector = MatVec.get_Subset_Vector_From_Vector(nn, nn, Bootstrap_Indices,
                GroupVector);
            string[] Bootstrap_Group_Items = MatVec.get_Ordered_Group_Items_Vector(nn, Bootstrap_GroupVector);
            double[,] Bootstrap_dataMatrix = MatVec.get_Subset_Matrix_from_Matrix(nn, pp, nn, Bootstrap_Indices,
                dataMatrix);
            int cgg = Bootstrap_Group_Items.Length;

            string[] Predicted_GroupVector = new string[nn];

            Other_Flag = false;
            NENO_Flag = false;
            SingularFlag = false;
            OKG_SingularFlag = false;
            bool IQR_Fix, PD_Flag;
            double Wdenom;
            Incorrect_Train = Correct_Train = Incorrect_Test = Correct_Test = 0;
            switch (G_Code)
            {
                case 1:
                    // get the evalue and evectors

                    DA.Validate_FDA_Robust(nn, pp, P_Code, M_Code, IE_Code, NumbIter, Beta_Flag, CritAlpha, Alpha,
                        Trim, Bootstrap_GroupVector, PriorsVector, Bootstrap_dataMatrix,
                        out Correct_Train, out Incorrect_Train, out NENO_Flag, out SingularFlag, out OKG_SingularFlag);
                    if (SingularFlag || NENO_Flag)
                        return;
                    int p = (pp < cgg) ? pp : (cgg - 1);
                    double[,] bmatrix = get_Robust_Between_Groups_Matrix(Beta_Flag, nn, pp, M_Code, IE_Code, NumbIter,
                        CritAlpha, Alpha, Trim, Bootstrap_Group_Items, Bootstrap_GroupVector, Bootstrap_dataMatrix,
                        out PD_Flag, out IQR_Fix, out SingularFlag, out OKG_SingularFlag);
                    if (SingularFlag)
                        return;
                    double[,] wmatrix = get_Robust_Within_Groups_Matrix(nn, pp, M_Code, IE_Code, NumbIter, Beta_Flag,
                        CritAlpha, Alpha, Trim, Bootstrap_Group_Items, Bootstrap_GroupVector, Bootstrap_dataMatrix,
                        out PD_Flag, out IQR_Fix, out Wdenom, out SingularFlag, out OKG_SingularFlag);
                    if (SingularFlag)
                        return;
                    if (Wdenom < pp + cgg)
                    {
                        NENO_Flag = true;
                        return;
                    }
                    double[,] sigma_pooled = DA.get_Robust_Pooled_Covariance_Matrix(pp, Wdenom, wmatrix);
                    double[,] wbmatrix = get_W_Inverse_B_Matrix(pp, wmatrix, bmatrix, out SingularFlag);
                    if (SingularFlag)
                        return;
                    double[] evalue = Eigen.get_Non_Symmetric_Eigen_Values(pp, wbmatrix, out SingularFlag);
                    if (SingularFlag)
                        return;
                    double[,] evector = Eigen.get_Non_Symmetric_Eigen_Matrix(pp, wbmatrix);

                    // set up the matrices

                    double[,] svarVec_matrix;
                    double[,] mvVec_matrix;
                    Fisher_Prediction(nn, pp, p, Bootstrap_Group_Items, Bootstrap_GroupVector, evalue,
                        evector, sigma_pooled, Bootstrap_dataMatrix, out svarVec_matrix, out mvVec_matrix);

                    for (i = 0; i < nn; i++)
                    {
                        double[] Row = MatVec.get_Row_Vector_From_Matrix(nn, pp, i, dataMatrix);
                        Predicted_GroupVector[i] = calc_Fisher_Predicted_Group(nn, pp, p, Bootstrap_Group_Items, Row,
                            svarVec_matrix, mvVec_matrix);
                    }
                    break;
                case 2:
                    Validate_LDA_Robust(nn, pp, P_Code, M_Code, IE_Code, NumbIter, Beta_Flag, CritAlpha, Alpha,
                        Trim, Bootstrap_GroupVector, PriorsVector, Bootstrap_dataMatrix,
                         out Correct_Train, out Incorrect_Train, out Other_Flag, out NENO_Flag, out SingularFlag, out OKG_SingularFlag);
                    if (SingularFlag || NENO_Flag)
                        return;
                    double[,] wmatrix_LDA = get_Robust_Within_Groups_Matrix(nn, pp, M_Code, IE_Code, NumbIter, Beta_Flag,
                        CritAlpha, Alpha, Trim, Bootstrap_Group_Items, Bootstrap_GroupVector, Bootstrap_dataMatrix,
                        out IQR_Fix, out PD_Flag, out Wdenom, out SingularFlag, out OKG_SingularFlag);
                    if (Wdenom < pp + cgg)
                    {
                        NENO_Flag = true;
                        return;
                    }
                    if (SingularFlag)
                        return;
                    double[,] sigma_pooled_LDA = DA.get_Robust_Pooled_Covariance_Matrix(pp, Wdenom, wmatrix_LDA);
                    double[,] mvVec_matrix_LDA = DA.get_LDA_Prediction_Matrix(nn, pp, Bootstrap_Group_Items,
                        Bootstrap_GroupVector, Bootstrap_dataMatrix);
                    for (i = 0; i < nn; i++)
                    {
                        double[] Row = MatVec.get_Row_Vector_From_Matrix(nn, pp, i, dataMatrix);
                        Predicted_GroupVector[i] = calc_LDA_Prediction_Group(cgg, nn, pp, Bootstrap_Group_Items,
                            PriorsVector, Row, sigma_pooled_LDA, mvVec_matrix_LDA, out SingularFlag);
                        if (SingularFlag)
                            return;
                    }
                    break;
                case 3:
                    Validate_QDA_Robust(nn, pp, P_Code, M_Code, IE_Code, NumbIter, Beta_Flag, CritAlpha, Alpha,
                        Trim, Bootstrap_GroupVector, PriorsVector, Bootstrap_dataMatrix,
                        out Correct_Train, out Incorrect_Train, out NENO_Flag, out SingularFlag, out OKG_SingularFlag);
                    if (SingularFlag || NENO_Flag)
                        return;

                    double[] Sdet_QDA;
                    double[] ePtr_QDA;
                    double[,] MV_Matrix_QDA;
                    double[,,] SI_Holder_QDA;
                    QDA_Robust_Prediction(nn, pp, M_Code, P_Code, IE_Code, NumbIter, Beta_Flag, CritAlpha, Alpha,
                        Trim,
                        Bootstrap_Group_Items, Bootstrap_GroupVector, PriorsVector, Bootstrap_dataMatrix,
                        out Sdet_QDA, out ePtr_QDA, out MV_Matrix_QDA, out SI_Holder_QDA, out NENO_Flag, out SingularFlag, out OKG_SingularFlag);
                    if (SingularFlag || NENO_Flag)
                        return;
                    for (i = 0; i < nn; i++)
                    {
                        double[] Row = MatVec.get_Row_Vector_From_Matrix(nn, pp, i, dataMatrix);
                        Predicted_GroupVector[i] = calc_QDA_Prediction_Group(nn, pp, Bootstrap_Group_Items,
                            Row, Sdet_QDA, ePtr_QDA, MV_Matrix_QDA, SI_Holder_QDA);
                    }
                    break;
                default:
                    break;
            }

            // The test counts always total nn, since the loop visits every original row.
            for (i = 0; i < nn; i++)
                if (GroupVector[i] == Predicted_GroupVector[i])
                    Correct_Test = Correct_Test + 1;
                else
                    Incorrect_Test = Incorrect_Test + 1;
        }

        /// <summary>
        /// Predicts labels for unlabelled rows with a classical rule fitted on the labelled data.
        /// G_Code 1 is Fisher, 2 linear, 3 quadratic. PredictVector keeps null entries when the fit
        /// fails.
        /// </summary>
        public static void Unknown_Prediction_Classical(int nn, int pp, int G_Code, int P_Code,
                    string[] GroupVector, double[] PriorsVector,
                    double[,] dataMatrix, double[,] UnknownMatrix, out bool NumObs_Flag, out bool SingularFlag, out string[] PredictVector)
        {
            int i;
            int pgg;
            // Length of a 2-D array counts every element, so dividing by pp gives the row count.
            // Example: a 6 by 3 matrix gives 18 / 3 = 6.
            int ug = UnknownMatrix.Length / pp;
            // Group_Items comes from the labelled rows only, so UnknownMatrix rows never take part
            // in the fit.
            string[] Group_Items = MatVec.get_Ordered_Group_Items_Vector(nn, GroupVector);
            NumObs_Flag = false;
            SingularFlag = false;
            pgg = Group_Items.Length;
            PredictVector = new string[ug];
            double[] EigenValues;
            double[,] EigenVectors;
            switch (G_Code)
            {
                case 1:

                    // p caps the directions at groups - 1.
                    int p = (pp < pgg) ? pp : (pgg - 1);
                    double[,] sigma_pooled = get_Classical_Pooled_Covariance_Matrix(pgg, nn, pp, Group_Items,
                        GroupVector, dataMatrix, out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;
                    double[,] bmatrix = get_Classical_Between_Groups_Matrix(nn, pp, Group_Items, GroupVector,
                        dataMatrix);
                    double[,] wmatrix = get_Classical_Within_Groups_Matrix(nn, pp, Group_Items, GroupVector,
                        dataMatrix, out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;
                    double[,] wbmatrix = get_W_Inverse_B_Matrix(pp, wmatrix, bmatrix, out SingularFlag);
                    if (SingularFlag)
                        return;
                    EigenValues = Eigen.get_Non_Symmetric_Eigen_Values(pp, wbmatrix, out SingularFlag);
                    if (SingularFlag)
                        return;
                    EigenVectors = Eigen.get_Non_Symmetric_Eigen_Matrix(pp, wbmatrix);

                    double[,] svarVec_matrix;
                    double[,] mvVec_matrix;
                    // Fisher_Prediction only tests sigma_pooled for null, and the directions are
                    // the raw eigenvectors.
                    Fisher_Prediction(nn, pp, p, Group_Items, GroupVector, EigenValues, EigenVectors,
                        sigma_pooled, dataMatrix, out svarVec_matrix, out mvVec_matrix);
                    for (i = 0; i < ug; i++)
                    {
                        double[] Row = MatVec.get_Row_Vector_From_Matrix(ug, pp, i, UnknownMatrix);
                        // svarVec_matrix holds the group means and mvVec_matrix the directions.
                        PredictVector[i] = calc_Fisher_Predicted_Group(nn, pp, p, Group_Items, Row, svarVec_matrix,
                            mvVec_matrix);
                    }
                    break;
                case 2:
                    double[,] sigma_pooled_LDA = get_Classical_Pooled_Covariance_Matrix(pgg, nn, pp, Group_Items,
                        GroupVector, dataMatrix, out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;
                    double[,] mvVec_matrix_LDA = get_LDA_Prediction_Matrix(nn, pp, Group_Items, GroupVector, dataMatrix);
                    for (i = 0; i < ug; i++)
                    {
                        double[] Row = MatVec.get_Row_Vector_From_Matrix(ug, pp, i, UnknownMatrix);
                        // A singular inverse returns at once, leaving later unknown rows null.
                        PredictVector[i] = calc_LDA_Prediction_Group(pgg, nn, pp, Group_Items, PriorsVector, Row,
                            sigma_pooled_LDA, mvVec_matrix_LDA, out SingularFlag);
                        if (SingularFlag)
                            return;
                    }
                    break;
                case 3:
                    double[] Sdet_QDA;
                    double[] ePtr_QDA;
                    double[,] MV_Matrix_QDA;
                    double[,,] SI_Holder;

                    // ePtr_QDA receives the log priors.
                    QDA_Prediction(nn, pp, Group_Items, GroupVector, PriorsVector, dataMatrix, out Sdet_QDA,
                        out ePtr_QDA, out MV_Matrix_QDA, out SI_Holder, out NumObs_Flag, out SingularFlag);
                    if (SingularFlag || NumObs_Flag)
                        return;
                    for (i = 0; i < ug; i++)
                    {
                        double[] Row = MatVec.get_Row_Vector_From_Matrix(ug, pp, i, UnknownMatrix);
                        PredictVector[i] = calc_QDA_Prediction_Group(nn, pp, Group_Items, Row, Sdet_QDA, ePtr_QDA,
                            MV_Matrix_QDA, SI_Holder);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Robust counterpart of Unknown_Prediction_Classical. The Fisher and linear rules also
        /// require Wdenom &gt;= pp + groups.
        /// </summary>
        public static void Unknown_Prediction_Robust(int nn, int pp, int G_Code, int M_Code, int P_Code, int IE_Code,
            int NumbIter, bool Beta_Flag, double CritAlpha, double Alpha, double Trim,
            string[] GroupVector, double[] PriorsVector, double[,] dataMatrix, double[,] UnknownMatrix,
            out bool NENO_Flag, out bool SingularFlag, out bool OKG_SingularFlag, out string[] PredictVector)
        {
            int i;
            int pgg;
            // The same element-count division as in the classical version gives the unknown row
            // count.
            int ug = UnknownMatrix.Length / pp;
            string[] Group_Items = MatVec.get_Ordered_Group_Items_Vector(nn, GroupVector);

            NENO_Flag = false;
            SingularFlag = false;
            pgg = Group_Items.Length;
            SingularFlag = false;
            OKG_SingularFlag = false;
            PredictVector = new string[ug];
            bool IQR_Fix, PD_Flag;
            double Wdenom;
            switch (G_Code)
            {
                case 1:
                    // p caps the directions at groups - 1.
                    int p = (pp < pgg) ? pp : (pgg - 1);
                    double[,] bmatrix = get_Robust_Between_Groups_Matrix(Beta_Flag, nn, pp, M_Code, IE_Code, NumbIter,
                        CritAlpha, Alpha, Trim, Group_Items, GroupVector, dataMatrix,
                        out PD_Flag, out IQR_Fix, out SingularFlag, out OKG_SingularFlag);
                    if (SingularFlag)
                        return;
                    double[,] wmatrix = get_Robust_Within_Groups_Matrix(nn, pp, M_Code, IE_Code, NumbIter, Beta_Flag,
                        CritAlpha, Alpha, Trim, Group_Items, GroupVector, dataMatrix,
                        out PD_Flag, out IQR_Fix, out Wdenom, out SingularFlag, out OKG_SingularFlag);
                    // Too little effective weight sets NENO_Flag before any pooled matrix is
                    // built.
                    if (Wdenom < pp + pgg)
                    {
                        NENO_Flag = true;
                        return;
                    }
                    if (SingularFlag || OKG_SingularFlag) return;


                    double[,] sigma_pooled = DA.get_Robust_Pooled_Covariance_Matrix(pp, Wdenom, wmatrix);
                    double[,] wbmatrix = get_W_Inverse_B_Matrix(pp, wmatrix, bmatrix, out SingularFlag);
                    if (SingularFlag)
                        return;
                    double[] evalue = Eigen.get_Non_Symmetric_Eigen_Values(pp, wbmatrix, out SingularFlag);
                    if (SingularFlag)
                        return;
                    double[,] evector = Eigen.get_Non_Symmetric_Eigen_Matrix(pp, wbmatrix);
                    double[,] svarVec_matrix;
                    double[,] mvVec_matrix;
                    Fisher_Prediction(nn, pp, p, Group_Items, GroupVector, evalue, evector, sigma_pooled,
                        dataMatrix, out svarVec_matrix, out mvVec_matrix);
                    for (i = 0; i < ug; i++)
                    {
                        double[] Row = MatVec.get_Row_Vector_From_Matrix(ug, pp, i, UnknownMatrix);
                        PredictVector[i] = calc_Fisher_Predicted_Group(nn, pp, p, Group_Items, Row, svarVec_matrix,
                            mvVec_matrix);
                    }
                    break;
                case 2:
                    double[,] wmatrix_LDA = get_Robust_Within_Groups_Matrix(nn, pp, M_Code, IE_Code, NumbIter, Beta_Flag,
                        CritAlpha, Alpha, Trim, Group_Items, GroupVector, dataMatrix,
                        out PD_Flag, out IQR_Fix, out Wdenom, out SingularFlag, out OKG_SingularFlag);
                    if (Wdenom < pp + pgg)
                    {
                        NENO_Flag = true;
                        return;
                    }
                    if (SingularFlag)
                        return;
 
                    double[,] sigma_pooled_LDA = DA.get_Robust_Pooled_Covariance_Matrix(pp, Wdenom, wmatrix_LDA);
                    double[,] mvVec_matrix_LDA = get_LDA_Prediction_Matrix(nn, pp, Group_Items, GroupVector, dataMatrix);
                    for (i = 0; i < ug; i++)
                    {
                        double[] Row = MatVec.get_Row_Vector_From_Matrix(ug, pp, i, UnknownMatrix);
                        PredictVector[i] = calc_LDA_Prediction_Group(pgg, nn, pp, Group_Items, PriorsVector, Row,
                            sigma_pooled_LDA, mvVec_matrix_LDA, out SingularFlag);
                        if (SingularFlag)
                            return;
                    }
                    break;
                case 3:
                    double[] Sdet_QDA;
                    double[] ePtr_QDA;
                    double[,] MV_Matrix_QDA;
                    double[,,] SI_Holder;
                    // ePtr_QDA receives the log priors from the robust quadratic fit.
                    QDA_Robust_Prediction(nn, pp, M_Code, P_Code, IE_Code, NumbIter, Beta_Flag, CritAlpha, Alpha,
                        Trim, Group_Items, GroupVector,
                        PriorsVector, dataMatrix, out Sdet_QDA, out ePtr_QDA, out MV_Matrix_QDA, out SI_Holder,
                        out NENO_Flag, out SingularFlag, out OKG_SingularFlag);
                    if (NENO_Flag || SingularFlag)
                        return;
                    for (i = 0; i < ug; i++)
                    {
                        double[] Row = MatVec.get_Row_Vector_From_Matrix(ug, pp, i, UnknownMatrix);
                        PredictVector[i] = calc_QDA_Prediction_Group(nn, pp, Group_Items, Row, Sdet_QDA, ePtr_QDA,
                            MV_Matrix_QDA, SI_Holder);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Drops every row that has any value of 1E+31 or more, the missing-value marker, and keeps
        /// labels and observation numbers aligned with the rows that remain. nn returns the kept
        /// count.
        /// </summary>
        public static double[,] get_Repaired_Matrix(int n, int p, string[] GroupVector, int[] ObsVector,
            double[,] oldDataMatrix, out int nn, out string[] newGroupVector, out int[] newObsVector)
        {
            int i, j;
            int k = 0;
            // Labels and observation numbers are read from copies, and none of the inputs is
            // written.
            int[] temp_ObsVector = MatVec.get_Copy_Integer_Vector(n, ObsVector);
            string[] temp_GroupVector = MatVec.get_Copy_String_Vector(n, GroupVector);
            bool MissFlag = false;
            int count = 0;
            newGroupVector = null;
            newObsVector = null;
            // Two passes use the same test. The first counts complete rows to size the outputs,
            // and the second copies them in order.
            for (i = 0; i < n; i++)
            {
                MissFlag = false;
                // Example: a row holding 2.5 and 1E+31 is dropped, while 9.9E+30 is kept. A NaN
                // never passes the >= test, so a row with NaN is kept.
                for (j = 0; j < p; j++)
                    if (oldDataMatrix[i, j] >= 1E+31)
                        MissFlag = true;
                if (!MissFlag) count++;
            }
            double[,] newDataMatrix = new double[count, p];
            newObsVector = new int[count];
            newGroupVector = new string[count];
            for (i = 0; i < n; i++)
            {
                MissFlag = false;
                for (j = 0; j < p; j++)
                    if (oldDataMatrix[i, j] >= 1E+31)
                        MissFlag = true;
                if (!MissFlag)
                {
                    for (j = 0; j < p; j++)
                        newDataMatrix[k, j] = oldDataMatrix[i, j];
                    newGroupVector[k] = temp_GroupVector[i];
                    newObsVector[k] = temp_ObsVector[i];
                    k++;
                }
            }
            // nn equals the number of rows kept, and the outputs are sized to it.
            nn = count;
            return newDataMatrix;
        }

        /// <summary>
        /// Drops every row whose label equals Bad_Group (ordinal, case-sensitive), keeping labels
        /// and observation numbers aligned. nn returns the kept count.
        /// </summary>
        public static double[,] get_Repaired_Matrix(int n, int p, string Bad_Group, string[] GroupVector,
            int[] ObsVector, double[,] oldDataMatrix, out int nn, out string[] newGroupVector, out int[] newObsVector)
        {
            int i, j;
            int k = 0;
            int[] temp_ObsVector = MatVec.get_Copy_Integer_Vector(n, ObsVector);
            string[] temp_GroupVector = MatVec.get_Copy_String_Vector(n, GroupVector);
            int count = 0;
            newGroupVector = null;
            newObsVector = null;
            // Counting reads GroupVector and copying reads its copy. Both hold the same labels, so
            // the count and the copies agree.
            for (i = 0; i < n; i++)
                if (Bad_Group != GroupVector[i]) count++;
            double[,] newDataMatrix = new double[count, p];
            newObsVector = new int[count];
            newGroupVector = new string[count];
            for (i = 0; i < n; i++)
            {
                // A null Bad_Group matches only null labels.
                if (Bad_Group != temp_GroupVector[i])
                {
                    for (j = 0; j < p; j++)
                        newDataMatrix[k, j] = oldDataMatrix[i, j];
                    newGroupVector[k] = temp_GroupVector[i];
                    newObsVector[k] = temp_ObsVector[i];
                    k++;
                }
            }
            nn = count;
            return newDataMatrix;
        }
    }
}
