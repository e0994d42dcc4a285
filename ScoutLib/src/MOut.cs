/*
 * Screens an n-row, p-column data matrix for outliers with Mahalanobis distances, and also
 * computes univariate biweight weights and weighted moment statistics. The distance routines share
 * one path. They validate the matrix, then build a starting center and covariance chosen by
 * IE_Code: classical, sequential classical, median with a MAD-based diagonal, OKG, KG or MCD. From
 * these they compute initial distances. They then repeat three steps: turn distances into weights,
 * recompute a weighted mean and covariance, and recompute distances, until the covariance
 * determinant settles or an iteration cap is reached. Failures come back as a null result with a
 * message in WhyFailed, or as a false return with out flags in Leverage. The class has no fields
 * and every method except the constructor is static, so calls share no state; the MAD-repair,
 * trimming and sequential classical helpers are called by the larger routines.
 */
using System;

namespace ScoutLib {
    /// <summary>
    /// Contains methods for calculating outlier counting scalar statistics.
    /// </summary>
    public class MOut
    {
        /// <summary>
        /// Returns true with final weights (wts), distances (MD), covariance (S) and determinant
        /// (det), or false if it cannot go on. False comes from a singular classical S, a
        /// non-positive-definite initial matrix, a null OKG matrix, null weights from an unknown
        /// L_Code, or a null S or MD inside the loop. L_Code picks the weighting scheme and IE_Code
        /// picks the initial center and covariance. D0 is built from Alpha, while critAlpha sizes
        /// the classical cutoffs and trim feeds the MVT weights. Beta_Flag picks beta-based over
        /// chi-based D0 only when p &lt; n.
        /// </summary>
        public static bool Leverage(int n, int p, int L_Code, int IE_Code, int NumbIter, 
            bool Beta_Flag, double Alpha, double trim, double critAlpha, double[,] dataMatrix, 
            out bool OK, out bool IQR_Fix, out double det, out double[] wts, out double[] MD, 
            out double[,] S, out bool SingularFlag, out bool OKG_SingularFlag)
        {
            int i;
            int j = 0;
            // Starts at n. For L_Code 1 it becomes the truncated weighted count of retained rows,
            // which sizes the classical cutoff on each pass.
            int tn = n;
            bool done = false;
            double old_det, D0, critvalue;
            double[] CP = null;
            double[] eigen;
            double[] mV;
            double[] MADv;
            double[] mixV;
            // Only the IE_Code 5 branch fills this. It then serves as the center for the initial
            // distances.
            double[] qV = null;
#region Set These Variables To Default Values
            // Defaults give the out values a known state on the early returns. S is not defaulted
            // because the covariance call below assigns it before any return.
            det = 0.0;
            SingularFlag = false;
            OKG_SingularFlag = false;
            IQR_Fix = false;
            MD = null;
            wts = null;
            OK = true;
#endregion  // Set These Variables To Default Values
            // Classical mean and covariance are computed for every IE_Code. They are the starting
            // point for codes 0 and 1 and the base whose off-diagonal terms code 2 keeps.
            mV = MatVec.get_Mean_Vector(n, p, dataMatrix);
            S = MatVec.get_Covariance_S_Matrix(n, p, dataMatrix, out SingularFlag);
            // A singular classical covariance ends the call. det stays 0 and wts and MD stay null.
            if (SingularFlag)
                return false;
            det = MatVec.calc_Determinant(S);
            eigen = Eigen.get_Symmetric_Eigen_Values_For_Calculations(p, S);
            // Coordinate-wise medians are the center used for the initial distances under IE_Code
            // 2, 3 and 4.
            mixV = MatVec.get_Median_Vector(n, p, dataMatrix);
            // The MAD vector is repaired before use. Any entry below 0.0001 is replaced by that
            // column's IQR divided by 1.35, so the squared values placed on the IE_Code 2 diagonal
            // cannot be exactly zero from that source.
            MADv = MatVec.get_MAD06745_Vector(n, p, dataMatrix);
            if (do_MAD06745_Fix(p, MADv))
                MADv = get_Adjusted_MAD06745_Vector(n, p, MADv, dataMatrix);
            // These classical distances become the output MD on the L_Code 0 path, which returns
            // before any robust step.
            MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, mV, dataMatrix, S, out SingularFlag);
            MatVec.get_Mahalanobis_Distances_Vector(n, p, mV, dataMatrix, S, out SingularFlag);
            // OK is set again to false only by the definiteness checks in the IE_Code 1, 2 and 4
            // branches. Codes 0, 3 and 5 pass the check below with OK still true.
            OK = true;
            // Beta-based D0 is used only when Beta_Flag is set and there are fewer columns than
            // rows. Otherwise the chi-based value is used even if Beta_Flag is true.
            if (Beta_Flag && p < n) {
                D0 = Calc.D0_Beta(n, p, Alpha);
            }
            else {
                D0 = Calc.D0_Chi(n, p, Alpha);
            }
            // L_Codes    0 - classical
            //            1 - subsequent classical
            //            2 - HUBER
            //            3 - PROP
            //            4 - MVT
            //            5 - HUH
            if (L_Code == 0) {
                // The cutoff is sized from the full n, because no rows have been down-weighted yet
                // on this path.
                critvalue = Calc.D2_Cutoff_Max(n, p, critAlpha);
                wts = Mah.get_MD_Classical_Weights(n, critvalue, MD);
                // L_Code 0 is a single classical pass. S and det are the classical ones, and the
                // weights come from one cutoff test on the classical distances.
                return true;
            }
            // IE_Code: 0 - Classical, 1 - Classical Sequential,
            //          2 - Median_S, 3 - OKG, 4 - KG, 5 - MCD
            if (IE_Code == 1) {
                // The sequential routine replaces mV, MD, wts and S with its converged values. The
                // distances it returns come from the estimates one step before its final update.
                Sequential_Classical_Initial_Method(n, p, critAlpha, dataMatrix,
                    out mV, out MD, out wts, out S, out SingularFlag);
                if (SingularFlag) {
                    // The outputs are cleared before reporting failure, so a caller never gets
                    // half-updated sequential results with a false return.
                    wts = null;
                    mV = MD = null;
                    S = null;
                    return false;
                }
                det = MatVec.calc_Determinant(S);
                eigen = Eigen.get_Symmetric_Eigen_Values_For_Calculations(p, S);
                // Definiteness is judged from the eigenvalues of the sequential covariance. If it
                // fails, the check after the IE_Code branches returns false.
                OK = Eigen.is_Positive_Definite(p, eigen);
            }
            if (IE_Code == 2) {
                SingularFlag = false;
                // The covariance is rebuilt so its diagonal can be overwritten without touching
                // the classical S values used elsewhere. The off-diagonal entries stay classical.
                S = MatVec.get_Covariance_S_Matrix(n, p, dataMatrix, out SingularFlag);
                if (SingularFlag)
                    return false;
                for (i = 0; i < p; i++)
                    S[i, i] = Math.Pow(MADv[i], 2.0);
                det = MatVec.calc_Determinant(S);
                eigen = Eigen.get_Symmetric_Eigen_Values_For_Calculations(p, S);
                OK = Eigen.is_Positive_Definite(p, eigen);
            }
            if (IE_Code == 3) {
                // OKG supplies S and the IQR_Fix and singular flags. The center it writes to CP is
                // not used for the distances; IE_Code 3 measures from the medians in mixV.
                OKG.OKG_Robust(n, p, dataMatrix, out CP, out S, out IQR_Fix, out OKG_SingularFlag);
                // A null OKG matrix ends the call with null weights. OKG_SingularFlag and IQR_Fix
                // keep whatever OKG set.
                if (S == null) {
                    wts = null;
                    return false;
                }
                det = MatVec.calc_Determinant(S);
                eigen = Eigen.get_Symmetric_Eigen_Values_For_Calculations(p, S);
            }
            if (IE_Code == 4) {
                // KG
                S = OKG.get_KG_S_Matrix(n, p, dataMatrix, out IQR_Fix);
                det = MatVec.calc_Determinant(S);
                eigen = Eigen.get_Symmetric_Eigen_Values_For_Calculations(p, S);
                OK = Eigen.is_Positive_Definite(p, eigen);
            }
            if (IE_Code == 5) {
                // MCD
                MCD.Derive_MCD_Values(n, p, dataMatrix, out qV, out S);
                det = MatVec.calc_Determinant(S);
                eigen = Eigen.get_Symmetric_Eigen_Values_For_Calculations(p, S);
            }

            // Reached only when a definiteness test above failed. wts is cleared and the earlier
            // det and S stay as computed.
            if (OK == false) {
                wts = null;
                return false;
            }
            // Calculate Mahadistance for L[0]
            switch (IE_Code) {
                case 0:
                    MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, mV,
                        dataMatrix, S, out SingularFlag);
                    break;
                case 1:
                    MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, mV,
                        dataMatrix, S, out SingularFlag);
                    break;
                case 2:
                    MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, mixV,
                        dataMatrix, S, out SingularFlag);
                    break;
                case 3:
                    MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, mixV,
                        dataMatrix, S, out SingularFlag);
                    break;
                case 4:
                    MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, mixV,
                        dataMatrix, S, out SingularFlag);
                    break;
                case 5:
                    MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, qV,
                        dataMatrix, S, out SingularFlag);
                    break;
                default:
                    MD = null;
                    break;
            }

            // Setting det to the largest double means the first pass's comparison against old_det
            // cannot meet the 1.0E-8 tolerance, so at least two passes run unless the cap stops
            // it.
            det = double.MaxValue;
            // The loop's classical case reads wts to count retained rows, so L_Code 1 needs these
            // weights before the first pass.
            if (L_Code == 1) {
                critvalue = Calc.D2_Cutoff_Max(n, p, critAlpha);
                wts = Mah.get_MD_Classical_Weights(n, critvalue, MD);
            }
            do {
                // j counts passes from 1. With NumbIter 3 the loop ends after the third pass at
                // the latest, and with NumbIter 0 or 1 it runs once.
                j++;
                old_det = det;
                switch (L_Code) {
                    case 1:  // Classical
                        // The cast truncates the weighted sum. A sum of 17.9 gives tn 17, and that
                        // smaller count sizes the next cutoff.
                        tn = (int)Calc.Weighted_Sum(n, wts);
                        critvalue = Calc.D2_Cutoff_Max(tn, p, critAlpha);
                        // Weights come from the current distances against a cutoff sized by the
                        // retained count. This is why the cutoff can shift from pass to pass.
                        wts = Mah.get_MD_Classical_Weights(n, critvalue, MD);
                        break;
                    case 2:  // Huber
                        wts = Mah.get_MD_Huber_Weights(n, D0, MD);
                        break;
                    case 3:  // Proportions
                        wts = Mah.get_MD_PROP_Weights(n, D0, MD);
                        break;
                    case 4:  // MVT
                        wts = Mah.get_MD_MVT_Weights(n, trim, MD);
                        break;
                    case 5:  // HUH
                        // Code 5 uses the same proportion weights with D0 as code 3, so the two
                        // codes differ only in their label.
                        wts = Mah.get_MD_PROP_Weights(n, D0, MD);
                        break;
                    default:
                        wts = null;
                        break;
                }
                // Any L_Code outside 1 to 5 reaches the default, which nulls the weights and
                // returns false.
                if (wts == null)
                    return false;
                // Weighted mean and covariance are rebuilt from all n rows with the new weights.
                // The distances that follow use them to drive the next weighting.
                mV = MatVec.get_Weighted_Mean_Vector(n, p, wts, dataMatrix);
                S = MatVec.get_Weighted_Covariance_Matrix(n, p, wts, dataMatrix);
                det = MatVec.calc_Determinant(S);
                MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, mV, dataMatrix, S, out SingularFlag);
                // A determinant below 0.1 in absolute value holds done at false. Such runs only
                // end at the NumbIter cap; for example, det 0.05 repeated exactly never counts as
                // converged.
                if (Math.Abs(det) < .1) {
                    done = false;   // get stuck usually with det = 0.0
                }
                else if (Math.Abs(det - old_det) < 1.0E-8) {
                    done = true;
                }
                // The null check comes after the determinant and distance calls. A null S or MD
                // from those calls returns false with whatever wts holds.
                if (S == null || MD == null)
                    return false;
                // The cap overrides the small-determinant rule, so the loop always ends by pass
                // NumbIter when NumbIter is at least 1.
                if (j >= NumbIter) {
                    done = true;
                }
            }
            while (!done);
            return true;
        }

        
        /// <summary>
        /// Gives each row a weight from its robust distance. The median of the distances and the
        /// median of their absolute deviations (mad) are computed first. Each distance itself, not
        /// its deviation from the median, is then divided by Tuning_Constant * mad, and the result
        /// is passed through the biweight (1 - u^2)^2 for |u| &lt;= 1, else 0. For example,
        /// distance 3, constant 4 and mad 1 give u 0.75 and weight (1 - 0.5625)^2, about 0.191. If
        /// mad is 0, every scaled value is infinite or NaN, the comparison fails, and every weight
        /// is 0.
        /// </summary>
        public static double[] get_Tukey_Biweight_Weights_Vector(int n, double Tuning_Constant, 
            double[] RDistances)
        {
            int i;
            double medianDistances, mad;
            double[] motd, mad1, mad2, wts;
#region Compute Median
            // Compute Median
            medianDistances = GStat.calc_Median(n, RDistances);
#endregion  // Compute Median
            // Working arrays all have length n, so RDistances must hold at least n entries.
            motd = new double[n];
            mad1 = new double[n];
            mad2 = new double[n];
            wts = new double[n];

            // Now compute absolute deviations
            for (i = 0; i < n; i++)
                mad1[i] = Math.Abs(RDistances[i] - medianDistances);
            // Compute Median of the absolute deviations.
            mad = GStat.calc_Median(n, mad1);
            // Now obtain scaled RDistances
            for (i = 0; i < n; i++)
                motd[i] = RDistances[i] / (Tuning_Constant * mad);
            // Assign weights to robust Tukey Biweights on these robust distances.
            for (i = 0; i < n; i++) {
                // The test is inclusive, so a scaled value of exactly 1 gets weight 0 through the
                // formula rather than the else branch.
                if (Math.Abs(motd[i]) <= 1) {
                    mad2[i] = Math.Pow(1 - Math.Pow(motd[i], 2), 2);
                }
                else {
                    mad2[i] = 0.0;
                }
            }
            for (i = 0; i < n; i++) {
                wts[i] = mad2[i];
            }
            return wts;
        }


        /// <summary>
        /// This function checks Mad_Vector for near zero values (&lt;0.001). If found,
        /// returns true.
        /// </summary>
        /// <param name="p">number of columns</param>
        /// <param name="MadVector">double array</param>
        /// <returns>bool</returns>
        public static bool do_MAD_Fix(int p, double[] MadVector)
        {
            // Scans every entry without stopping early. Any value below 0.001, negative values
            // included, makes the result true; for example, {0.5, 0.0005} gives true.
            bool ret = false;
            for (int j = 0; j < p; j++) {
                if (MadVector[j] < .001)
                    ret = true;
            }
            return ret;
        }
        /// <summary>
        /// This function adjusts zero or near-zero values in Mad_Vector; if the element is
        /// less than 0.001, the value is set equal to IQR(elements). else value is unadjusted.
        /// </summary>
        /// <param name="n">number of rows</param>
        /// <param name="p">number of columns</param>
        /// <param name="MadVector">double array</param>
        /// <param name="dataMatrix">double[,]</param>
        /// <returns>double[]</returns>
        public static double[] get_Adjusted_MAD_Vector(int n, int p, double[] MadVector, 
            double[,] dataMatrix)
        {
            // Builds a new array and leaves MadVector unchanged. Each entry below 0.001 is
            // replaced by the IQR of its column taken from dataMatrix. If that column's IQR is
            // also zero, the entry stays zero.
            int j;
            double[] testVector, adjustedMad;
            adjustedMad = new double[p];
            for (j = 0; j < p; j++) {
                if (MadVector[j] < .001) {
                    testVector = MatVec.get_Column_From_Matrix(n, p, j, dataMatrix);
                    adjustedMad[j] = GStat.calc_IQR(n, testVector);
                }
                else {
                    adjustedMad[j] = MadVector[j];
                }
            }
            return adjustedMad;
        }
        /// <summary>
        /// This function checks Mad_Vector for near zero values (&lt;0.0001). If found,
        /// returns true.
        /// </summary>
        /// <param name="p">number of columns</param>
        /// <param name="MadVector">double array</param>
        /// <returns>bool</returns>
        public static bool do_MAD06745_Fix(int p, double[] MadVector)
        {
            // Same scan as do_MAD_Fix with a tenfold smaller threshold. For example, {0.5, 0.0005}
            // gives false here but true there.
            bool ret = false;
            for (int j = 0; j < p; j++) {
                if (MadVector[j] < .0001)
                    ret = true;
            }
            return ret;
        }
        /// <summary>
        /// This function adjusts zero or near-zero values in Mad_Vector; if the element is
        /// less than 0.0001, the value is set equal to IQR(elements)/1.35. else value is unadjusted.
        /// </summary>
        /// <param name="n">number of rows</param>
        /// <param name="p">number of columns</param>
        /// <param name="MadVector">double array</param>
        /// <param name="dataMatrix">double[,]</param>
        /// <returns>double[]</returns>
        public static double[] get_Adjusted_MAD06745_Vector(int n, int p, double[] MadVector, 
            double[,] dataMatrix)
        {
            // Returns a new p-length array. Entries below 0.0001 become the column IQR divided by
            // 1.35 and all others are copied as they are. This is the repair the distance routines
            // apply to the vector from MatVec.get_MAD06745_Vector.
            int j;
            double[] testVector, adjustedMad;
            adjustedMad = new double[p];
            for (j = 0; j < p; j++) {
                if (MadVector[j] < .0001) {
                    testVector = MatVec.get_Column_From_Matrix(n, p, j, dataMatrix);
                    adjustedMad[j] = GStat.calc_IQR(n, testVector) / 1.35;
                }
                else {
                    adjustedMad[j] = MadVector[j];
                }
            }
            return adjustedMad;
        }

        /// <summary>
        /// Given n observations and a maximum cutoff value for Mahalanobis Distances,
        /// returns true if some weight value equals zero while its Mahalanobis Distance
        /// is less than the maximum cutoff; else, returns false.
        /// </summary>
        /// <param name="n">number of rows</param>
        /// <param name="maxCut">double value</param>
        /// <param name="wVec">double array</param>
        /// <param name="MD">double array</param>
        /// <returns>bool</returns>
        public static bool is_MVT_Trimmed_Too_Much(int n, double maxCut, double[] wVec, double[] MD)
        {
            // A weight must be exactly 0.0 to count, and the distance must be strictly below
            // maxCut. One such row is enough for true.
            bool ret = false;
            for (int i = 0; i < n; i++) {
                if (wVec[i] == 0.0 && MD[i] < maxCut) {
                    ret = true;
                }
            }
            return ret;
        }
        /// <summary>
        /// This function ensures that unstable weight values are changed from zero to 1.
        /// Given n observations and a maximum cutoff value for Mahalanobis Distances,
        /// returns a double array where weight values with zero are changed to 1 given that the
        /// weight value is zero and the Mahalanobis Distance is less than the maximum cutoff value.
        /// </summary>
        /// <param name="n">number of rows</param>
        /// <param name="maxCut">double value</param>
        /// <param name="wVec">double array</param>
        /// <param name="MD">double array</param>
        /// <returns>double[]</returns>
        public static double[] get_Corrected_MVT_Weights(int n, double maxCut, double[] wVec, double[] MD)
        {
            // Returns a new array and leaves wVec unchanged. For example, wVec {0, 0, 0.4}, MD {2,
            // 9, 1} and maxCut 5 give {1, 0, 0.4}: only the zero weight with a distance under the
            // cutoff is restored.
            double[] MVT_Weights;
            MVT_Weights = new double[n];
            for (int i = 0; i < n; i++) {
                if (wVec[i] == 0.0 && MD[i] < maxCut) {
                    MVT_Weights[i] = 1.0;
                }
                else {
                    MVT_Weights[i] = wVec[i];
                }
            }
            return MVT_Weights;
        }

        /// <summary>
        /// This function calculates the weighted mean vector.
        /// </summary>
        /// <param name="n">number of rows</param>
        /// <param name="p">number of columns</param>
        /// <param name="weights">weight value vector</param>
        /// <param name="data_matrix">data matrix</param>
        /// <returns>double[]</returns>
        public static double[] get_Weighted_Mean_Vector(int n, int p, double[] weights,
            double[,] data_matrix)
        {
            // Any empty size or null input gives null instead of an exception. The single | still
            // tests both nulls, just without short-circuiting.
            if (n < 1 || p < 1 || weights == null | data_matrix == null)
                return null;
            int i, j;
            double sum, denom;
            // The denominator is the value from Calc.Weighted_Sum over the n weights. If it is
            // zero, each entry is a double division by zero, giving NaN or infinity rather than an
            // exception.
            denom = Calc.Weighted_Sum(n, weights);
            double[] wmv = new double[p];
            for (i = 0; i < p; i++) {
                sum = 0.0;
                for (j = 0; j < n; j++) {
                    sum += data_matrix[j, i] * weights[j];
                }
                // Each column's entry is sum(x * w) / denom. For example, values {1, 3} with
                // weights {1, 0} give 1.
                wmv[i] = sum / denom;
            }
            return wmv;
        }
        public static double calc_Multivariate_Kurtosis(int n, double[] Mahalanobis_Distances_Vector)
        {
            // Delegates to Calc.Mardias_Kurtosis with the distances unchanged.
            return Calc.Mardias_Kurtosis(n, Mahalanobis_Distances_Vector);
        }
        /// <summary>
        /// Weighted mean of the squared distances: sum(w * MD^2) / sum(w). For example, weights {1,
        /// 1} and distances {1, 3} give (1 + 9) / 2 = 5.
        /// </summary>
        public static double calc_Weighted_Multivariate_Kurtosis(int n, double[] wts, double[] Mahalanobis_Distances_Vector)
        {
            int i;
            double kurt, denom;
            kurt = 0.0;
            denom = 0.0;
            for (i = 0; i < n; i++)
                denom += wts[i];
            for (i = 0; i < n; i++)
                kurt += wts[i] * Math.Pow(Mahalanobis_Distances_Vector[i], 2);
            kurt /= denom;
            return kurt;
        }
        /// <summary>
        /// Each term raises the weighted, standardized deviation to the sixth power, because the
        /// square is cubed. The sum is then divided by the squared weight total. For example, a
        /// deviation of 2 * Wtd_Sd with weight 1 contributes 64 before the division. Every term is
        /// non-negative, so the result cannot be negative.
        /// </summary>
        public static double calc_Weighted_Multivariate_Skewness(int n, double Wtd_Mean, double Wtd_Sd,
            double[] wts, double[] dataVector)
        {
            int i;
            double val, skew, denom;
            skew = 0.0;
            denom = 0.0;
            for (i = 0; i < n; i++) {
                val = (dataVector[i] - Wtd_Mean) * wts[i];
                skew += Math.Pow(Math.Pow(val / Wtd_Sd, 2), 3);
                denom += wts[i];
            }
            skew /= (denom * denom);
            return skew;
        }
        /// <summary>
        /// Weights each cubed distance by the squared weight and divides by the sum of squared
        /// weights. For example, weights {1, 1} and distances {1, 2} give (1 + 8) / 2 = 4.5.
        /// </summary>
        public static double _calc_Weighted_Multivariate_Skewness(int n, double[] wts, double[] Mahalanobis_Distances_Vector)
        {
            int i;
            double skew, Wnn;
            skew = 0.0;
            Wnn = 0.0;
            for (i = 0; i < n; i++)
                Wnn += Math.Pow(wts[i], 2);
            for (i = 0; i < n; i++)
                skew += Math.Pow(wts[i], 2) * Math.Pow(Mahalanobis_Distances_Vector[i], 3);
            skew /= Wnn;
            return skew;
        }

        public static double calc_Multivariate_Kurtosis_Of_Squared_Distances(int n, double[] Mahalanobis_Distances_Vector)
        {
            // Distances are squared into a new array before the Mardia computation, so the input
            // vector is left unchanged.
            double[] sqOS = new double[n];
            for (int i = 0; i < n; i++)
                sqOS[i] = Math.Pow(Mahalanobis_Distances_Vector[i], 2);
            return Calc.Mardias_Kurtosis(n, sqOS);
         }

        /// <summary>
        /// Returns the TN rows closest to a repeatedly refined center. It starts from medians with
        /// MAD-squared variances (robust_Flag) or from the classical mean and covariance. It keeps
        /// the TN rows with the smallest distances, then re-estimates the mean and covariance from
        /// only those rows and re-selects from all n rows. SingularFlag reflects the last
        /// covariance or distance call.
        /// </summary>
        public static double[,] get_Trim_Matrix(int n, int p, int num_Iterations, bool robust_Flag, 
            double Trim_Percentage, double[,] data_matrix, out bool SingularFlag) 
		{ 
			// Number of rows to keep, rounded as in calc_Trim_Matrix_Number_Rows. For example, n
			// 20 and 0.15 keep 17 rows.
			int TN              = calc_Trim_Matrix_Number_Rows(n, Trim_Percentage);
			int i = 0, j;
            double[] MD, qV, rV;
            double[,] TrimMatrix;
			double[,] Varcov;
			// Start with median and MAD_06745.
			if (robust_Flag == true) {
				qV = MatVec.get_Median_Vector(n, p, data_matrix);
                Varcov = MatVec.get_Covariance_S_Matrix(n, p, data_matrix, out SingularFlag);
                rV = MatVec.get_MAD06745_Vector(n, p, data_matrix);
				// Only the diagonal is replaced with squared MAD values; the covariances between
				// columns stay classical.
				for (j = 0; j < p; j++)
					Varcov[j, j] = Math.Pow(rV[j], 2);
			}
            // Use Mean_x_1_vec and x_Cov_Matrix					
			else {
                qV = MatVec.get_Mean_Vector(n, p, data_matrix);
                Varcov = MatVec.get_Covariance_S_Matrix(n, p, data_matrix, out SingularFlag);
			}
            // Initial distances are measured from the chosen start center for every row before the
            // first trim.
            MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, qV, data_matrix, Varcov, out SingularFlag);
            TrimMatrix = get_Trimmed_Matrix(n, p, TN, MD, data_matrix);
			do {
				// The estimates come from the TN kept rows only, while the distances that follow
				// are measured for all n rows against them. Rows dropped earlier can therefore
				// return.
				qV = MatVec.get_Mean_Vector(TN, p, TrimMatrix);
				Varcov = MatVec.get_Covariance_S_Matrix(TN, p, TrimMatrix, out SingularFlag);
				MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, qV, data_matrix, Varcov, out SingularFlag);
                TrimMatrix = get_Trimmed_Matrix(n, p, TN, MD, data_matrix);
			} while(i++ < num_Iterations);
			return TrimMatrix;
		}

        /// <summary>
        /// This function calculates a new cutoff value for a trimmed data set array
        /// with an adjusted number of rows.
        /// </summary>
        /// <param name="n">number of rows original data set</param>
        /// <param name="trim">percent or amount of data to be trimmed</param>
        /// <returns>integer</returns>
        public static int calc_Trim_New_Number(int n, double trim)
        {
            // Truncates the trimmed amount. For example, n 10 and trim 0.15 give 1.5, which
            // becomes 1, so 9 rows remain, where calc_Trim_Matrix_Number_Rows would round to 2 and
            // keep 8.
            int trimArchetype = n - (int)(trim * n);
            return trimArchetype;
        }
        /// <summary>
        /// This function returns a new data set array, a subset of the original data
        /// array holding the rows with the smallest Mahalanobis Distances. This array has
        /// tn rows.
        /// </summary>
        /// <param name="n">number of rows original data set</param>
        /// <param name="p">number of columns original data set</param>
        /// <param name="tn">integer, new number of rows of trimmed data set</param>
        /// <param name="MD">double array, Mahalanobis Distances values</param>
        /// <param name="data_matrix">original data set</param>
        /// <returns>double[,]</returns>
        public static double[,] get_Trimmed_Matrix(int n, int p, int tn, double[] MD,
            double[,] data_matrix)
		{
			int i, j;
			int[] iV;
			double[,] TM;
            // Index vector over the n rows, reordered by the sort together with MD so the first tn
            // entries name the rows to keep.
            iV = MatVec.get_Index_Vector(n);
			TM = new double[tn, p];
			// The sort covers positions 0 to n-1 of MD and iV. tn must not exceed n, or the copy
			// below reads past the index vector.
			Sort.DataIndexSort(0, n - 1, MD, iV);
			for(i = 0; i < tn; i++)
				for(j = 0; j < p; j++)
                    TM[i, j] = data_matrix[iV[i], j];
			return TM;
		}
        /// <summary>
        /// This function returns the new row number of the trimmed matrix given n and
        /// the percent value that was trimmed. Ex: 0.15 trimmed.
        /// </summary>
        /// <param name="n">number of original rows</param>
        /// <param name="Trim_Percentage">double value</param>
        /// <returns>integer</returns>
        public static int calc_Trim_Matrix_Number_Rows(int n, double Trim_Percentage)
        {
            // Rounds the trimmed count to the nearest integer before subtracting. For example, n
            // 10 and 0.15 give 1.5 + 0.5 = 2, so 8 rows remain.
            return (n - (int)(Trim_Percentage * n + 0.5));
        }

        /// <summary>
        /// This function calculates the original Tukey_Biweight estimates for location and scale.
        /// Specifically, this routine estimates location and scale with Bi-weights.
        /// The initial guesses for location and scale are either the mean and standard
        /// deviation or the median and MAD.
        /// </summary>
        /// <param name="n">number of rows</param>
        /// <param name="NumbIter">number of iterations</param>
        /// <param name="MeanStdv_Flag">bool, initial values: mean and sd, else med and mad</param>
        /// <param name="Tukey_Location_Constant">double, user defined constant</param>
        /// <param name="Tukey_Scale_Constant">double, user defined constant</param>
        /// <param name="data">data vector</param>
        /// <param name="One_Step_Location">double</param>
        /// <param name="One_Step_Scale">double</param>
        /// <param name="final_location">double</param>
        /// <param name="final_scale">double</param>
        /// <param name="final_wsum">double</param>
        public static void calc_Tukey_Biweight(int n, int NumbIter, bool MeanStdv_Flag, 
            double Tukey_Location_Constant, double Tukey_Scale_Constant, double[] data, 
            out double One_Step_Location, out double One_Step_Scale, out double final_location, 
            out double final_scale, out double final_wsum)
        {
            double l, s;
#region Determine Initial Values
            // Chooses the starting location and scale. Mean and standard deviation when the flag
            // is set, otherwise median and the MAD measured around that median.
            if (MeanStdv_Flag) {
                l = GStat.calc_Mean(n, data);
                s = GStat.calc_Standard_Deviation(n, data);
            }
            else {
                l = GStat.calc_Median(n, data);
                s = GStat.calc_MAD_6745(n, l, data);
            }
#endregion  // Determine Initial Values
            double trimmed_mean, trimmed_sd;
            // The outputs are passed in this order: One_Step_Location, One_Step_Scale, final_wsum,
            // final_location, final_scale. The trimmed mean and standard deviation it also returns
            // are dropped.
            RobIntervals.Tukey_Biweight(n, NumbIter, l, s, 
                Tukey_Location_Constant, Tukey_Scale_Constant, data, out  One_Step_Location, 
                out One_Step_Scale, out final_wsum, out final_location, out final_scale, 
                out trimmed_mean, out trimmed_sd);
        }
        /// <summary>
        /// This function calculates the original bi-weight Kafadar (1982) estimates for location
        /// and scale.
        /// </summary>
        /// <param name="n">number of rows</param>
        /// <param name="NumbIter">number of iterations</param>
        /// <param name="MeanStdv_Flag">bool, initial values: mean and sd, else med and mad</param>
        /// <param name="Kafadar_Location_Constant">double, user defined constant</param>
        /// <param name="Kafadar_Scale_Constant">double, user defined constant</param>
        /// <param name="data">data vector</param>
        /// <param name="k_location">double, processed constant</param>
        /// <param name="k_scale">double, processed constant</param>
        /// <param name="wsum">double, weighted sum</param>
        public static void calc_Lax_Kafadar_Biweight(int n, int NumbIter, bool MeanStdv_Flag,
            double Kafadar_Location_Constant, double Kafadar_Scale_Constant, double[] data,
            out double k_location, out double k_scale, out double wsum)
        {
            double l, s;
#region Determine Initial Values
            if (MeanStdv_Flag) {
                l = GStat.calc_Mean(n, data);
                s = GStat.calc_Standard_Deviation(n, data);
            }
            else {
                l = GStat.calc_Median(n, data);
                s = GStat.calc_MAD_6745(n, l, data);
            }
#endregion  // Determine Initial Values
            double trimmed_mean, trimmed_sd;
            // Here the weighted sum, location and scale come first, and the trimmed standard
            // deviation precedes the trimmed mean. This differs from the Tukey call above, so the
            // order must be kept when editing either call.
            RobIntervals.Lax_Kafadar_Biweight(n, NumbIter, l, s, Kafadar_Location_Constant,
                Kafadar_Scale_Constant, data, out wsum, out k_location, out k_scale,
                out trimmed_sd, out trimmed_mean);
        }

        /// <summary>
        /// This method returns a vector of the index values for all observations that
        /// are below the classical cutoff for a multivariate outlier.
        /// </summary>
        /// <param name="n">number of observations</param>
        /// <param name="MaxCut">double value</param>
        /// <param name="MD">double array</param>
        /// <returns>integer array</returns>
        public static int[] get_Sequential_Classical_Non_Outlier_Index_Vector(int n, double MaxCut, 
            double[] MD)
        {
            // Two passes over MD: the first counts the rows, so the result can be sized exactly,
            // and the second fills it with their indexes in ascending order.
            int i;
            int j = 0;
            int i1 = 0;
#region Count n-number of observations
            // count the n - number of observations
            for (i = 0; i < n; i++) {
                // The test is strict, so a distance equal to MaxCut counts as an outlier. For
                // example, MD {1, 5, 2} with MaxCut 3 gives {0, 2}, and MaxCut 5 would also
                // exclude index 1.
                if (MD[i] < MaxCut)
                    i1++;
            }
#endregion  // Count n-number of observations
            int[] NO = new int[i1];
#region Calculate and Order the index values -- Assign to Separate Vector
            for (i = 0; i < n; i++) {
                if (MD[i] < MaxCut) {
                    NO[j] = i;
                    j++;
                }
            }
#endregion  // Calculate and Order the index values -- Assign to Separate Vector
            return NO;
        }
        /// <summary>
        /// This method returns a matrix, a subsample of the original data matrix.
        /// It finds the max value of the MD vector and its index and returns the
        /// data matrix without that row; if the max value is below MaxCut, returns null.
        /// </summary>
        /// <param name="n">number of rows</param>
        /// <param name="p">number of columns</param>
        /// <param name="MaxCut">double value</param>
        /// <param name="MD">double array</param>
        /// <param name="dataMatrix">original data matrix</param>
        /// <returns>double[,]</returns>
        public static double[,] get_Sequential_Classical_Reduced_Data_Matrix(int n, int p, 
            double MaxCut, double[] MD, double[,] dataMatrix)
        {
            int k;
            int i1 = 0;
            // Double.MinValue is the most negative double, so the first distance always replaces
            // it.
            double MDMAX = Double.MinValue;
#region Find Max Value of MD Vector
            // Determine the largest value
            for (k = 0; k < n; k++)
                if (MD[k] > MDMAX) {
                    MDMAX = MD[k];
                    i1 = k;
                }
#endregion  // Find Max Value of MD Vector
            // Null means the largest distance is already under the cutoff, which signals to the
            // caller that no row needs removing. With n 0 the loop never runs and null is returned
            // as well.
            if (MDMAX < MaxCut)
                return null;
            // Shave the Matrix by the largest MD value
            return MatVec.get_Matrix_Minus_One_Row_From_Matrix(n, p, i1, dataMatrix);
        }
        /// <summary>
        /// This method returns the mahalanobis distance values left from subsequent
        /// MD values lower than the classical cutoff for outliers.
        /// </summary>
        /// <param name="n">number of rows</param>
        /// <param name="p">number of columns</param>
        /// <param name="Crit_Alpha">critical alpha used on chi-square function</param>
        /// <param name="dataMatrix">double[,]</param>
        /// <param name="SingularFlag">bool</param>
        /// <returns>double array</returns>
        public static double[] get_Sequential_Classical_Mahalanobis_Distances_Vector(int n, int p,
            double Crit_Alpha, double[,] dataMatrix, out bool SingularFlag)
        {
#region Declare/Initialize
            // Uses the same sequential classical scheme as Sequential_Classical_Initial_Method but
            // returns only the distances. The first cutoff is sized from all n rows.
            int i, NewN = n;
            bool done = false, MD_Is_Low_Flag = true;
            double Covariance_S_Determinant, MaxMDCut = Calc.D2_Cutoff_Max(n, p, Crit_Alpha), last_det = double.MaxValue;
            double[] wVec = null;
            double[] Mean_x_1_Vector = MatVec.get_Mean_Vector(n, p, dataMatrix);
            double[] Mahalanobis_Distances_Vector;
            double[,] Covariance_S = MatVec.get_Covariance_S_Matrix(n, p, dataMatrix, out SingularFlag);
            Covariance_S_Determinant = MatVec.calc_Determinant(Covariance_S);
            Mahalanobis_Distances_Vector = MatVec.get_Mahalanobis_Distances_Vector(n, p, 
                Mean_x_1_Vector, dataMatrix, Covariance_S, out SingularFlag);
            // If no distance reaches the cutoff, the classical distances are returned at once
            // without iterating.
            for (i = 0; i < n; i++)
                if (Mahalanobis_Distances_Vector[i] >= MaxMDCut)
                    MD_Is_Low_Flag = false;
            if (MD_Is_Low_Flag)
                return Mahalanobis_Distances_Vector;
#endregion  // Declare/Initialize
            // Each pass weights rows by the current cutoff and rebuilds the weighted mean and
            // covariance. The cutoff is then resized for the rounded retained count. The loop has
            // no pass cap; it ends only when the determinant changes by less than 1.0E-18.
            do {
                Mahalanobis_Distances_Vector = MatVec.get_Mahalanobis_Distances_Vector(n, p, 
                    Mean_x_1_Vector, dataMatrix, Covariance_S, out SingularFlag);
                wVec = Mah.get_MD_Classical_Weights(n, MaxMDCut, Mahalanobis_Distances_Vector);
                // Adding 0.5 before the cast rounds to the nearest integer. For example, 17.6
                // becomes 18.
                NewN = (int)(Calc.Weighted_Sum(n, wVec) + .5);  // change to an integer
                Mean_x_1_Vector = MatVec.get_Weighted_Mean_Vector(n, p, wVec, dataMatrix);
                Covariance_S = MatVec.get_Weighted_Covariance_Matrix(n, p, wVec, dataMatrix);
                Covariance_S_Determinant = MatVec.calc_Determinant(Covariance_S);
                if (Math.Abs(Covariance_S_Determinant - last_det) < 1.0E-18)
                    done = true;
                last_det = Covariance_S_Determinant;
                MaxMDCut = Calc.D2_Cutoff_Max(NewN, p, Crit_Alpha);
            }
            while (!done);
            // These distances come from the estimates at the start of the last pass, not the ones
            // rebuilt at its end.
            return Mahalanobis_Distances_Vector;
        }
        /// <summary>
        /// This method returns the Mahalanobis Distance vector, the mean vector, the weights
        /// vector, covariance S matrix and the Singular_Flag for a Sequential Classical.
        /// The number of observations vector is also calculated but not returned.
        /// </summary>
        /// <param name="n">number of rows</param>
        /// <param name="p">number of columns</param>
        /// <param name="Crit_Alpha">critical alpha to be used with chi-square function</param>
        /// <param name="dataMatrix">original data matrix</param>
        /// <param name="MV">double[]</param>
        /// <param name="MD">double[]</param>
        /// <param name="wts">double[]</param>
        /// <param name="S">double[,]</param>
        /// <param name="SingularFlag">bool</param>
        public static void Sequential_Classical_Initial_Method(int n, int p, 
            double Crit_Alpha, double[,] dataMatrix, out double[] MV, out double[] MD, 
            out double[] wts, out double[,] S, out bool SingularFlag)
        {
            // Fills MV, S, MD and wts for a sequential classical start. Callers use it as the
            // IE_Code 1 initial estimate.
            int i;
            int NewN = n;
            bool done = false, MD_Is_Low_Flag = true;
            double Covariance_S_Determinant;
            double MaxMDCut = Calc.D2_Cutoff_Max(n, p, Crit_Alpha), last_det = double.MaxValue;
            MV = MatVec.get_Mean_Vector(n, p, dataMatrix);
            S = MatVec.get_Covariance_S_Matrix(n, p, dataMatrix, out SingularFlag);
            Covariance_S_Determinant = MatVec.calc_Determinant(S);
            MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, MV, dataMatrix, S, out SingularFlag);
            // A single distance at or above the cutoff is enough to start the iteration. Otherwise
            // the classical estimates are returned with all weights 1.
            for (i = 0; i < n; i++)
                if (MD[i] >= MaxMDCut)
                    MD_Is_Low_Flag = false;
            // If any of the MD are greater than MaxMDCut, do the following.
            if (MD_Is_Low_Flag) {
                wts = new double[n];
                for (i = 0; i < n; i++)
                    wts[i] = 1.0;
                return;
            }
            do {
                // MD is measured from the MV and S of the previous pass, so on return MD lags MV
                // and S by one update.
                MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, MV, dataMatrix, S, out SingularFlag);
                wts = Mah.get_MD_Classical_Weights(n, MaxMDCut, MD);
                // Rounded retained count. For example, a weighted sum of 17.6 sizes the next
                // cutoff for 18 rows.
                NewN = (int)(Calc.Weighted_Sum(n, wts) + .5);  // change to an integer
                MV = MatVec.get_Weighted_Mean_Vector(n, p, wts, dataMatrix);
                S = MatVec.get_Weighted_Covariance_Matrix(n, p, wts, dataMatrix);
                Covariance_S_Determinant = MatVec.calc_Determinant(S);
                // done is set before the null check, but a null MD still returns at once.
                if (Math.Abs(Covariance_S_Determinant - last_det) < 1.0E-18)
                    done = true;
                // Returning on a null MD leaves MV, S and wts from this pass. SingularFlag is
                // forced true only when the weighted covariance is also null.
                if (MD == null) {
                    if (S == null)
                        SingularFlag = true;
                    return;
                }
                last_det = Covariance_S_Determinant;
                // The cutoff tightens or loosens with the retained count before the next pass
                // recomputes distances.
                MaxMDCut = Calc.D2_Cutoff_Max(NewN, p, Crit_Alpha);
            }
            while (!done);
        }
        /// <summary>
        /// This method calculates the weights values for a data vector using the Lax Kafadar
        /// method.
        /// </summary>
        /// <param name="n">number of rows</param>
        /// <param name="NumbIter">number of iterations</param>
        /// <param name="MeanStdv_Flag">bool, initial values: mean and sd, else mad and median</param>
        /// <param name="Kafadar_Location_Constant">double, user defined constant</param>
        /// <param name="Kafadar_Scale_Constant">double, user defined constant</param>
        /// <param name="data">double[]</param>
        /// <returns>double[]</returns>
        public static double[] get_Lax_Kafadar_Biweight_Weights(int n, int NumbIter, bool MeanStdv_Flag,
            double Kafadar_Location_Constant, double Kafadar_Scale_Constant, double[] data)
        {
            // Returns weights from the location iteration. Each row gets (1 - d^2)^2 when |d| < 1,
            // where d is its deviation from the current location divided by K1 times the estimated
            // scale, and 0 otherwise. For example, d 0.5 gives 0.5625.
            int i, j;
            double mnew;
            double[] wts = new double[n];
            double K1 = Kafadar_Location_Constant;
            double k_scale = 0.0;
            double Trimmed_ME = 0.0;
            double d, u, k, m, sum1, chi = 0.0, sum2, aMean, aSd, old_mean;
            if (MeanStdv_Flag) {
                aMean = GStat.calc_Mean(n, data);
                aSd = GStat.calc_Standard_Deviation(n, data);
            }
            else {
                aMean = GStat.calc_Median(n, data);
                aSd = GStat.calc_MAD_6745(n, aMean, data);
            }
            old_mean = aMean;
            // Beginning Values
            for (i = 0; i < n; i++)
                wts[i] = 0.0;
            // The first scale pass uses K1 times the starting spread as its window. Only points
            // inside the window add to sum1 and sum2.
            m = aSd * K1;
            sum1 = sum2 = 0.0;
            for (i = 0; i < n; i++) {
                d = (data[i] - aMean) / m;
                if (Math.Abs(d) < 1.0) {
                    u = d * d;
                    k = (1.0 - u) * (1.0 - u);
                    sum1 += (1.0 - u) * (1.0 - 5.0 * u);
                    sum2 += u * k * k;
                }
            }
            // When sum1 is positive enough, the scale is m * sqrt(n * sum2) / |sum1|; otherwise
            // the starting spread is kept as the scale.
            if (sum1 > 1.0E-6) {
                k_scale = m * Math.Sqrt(n * sum2) / Math.Abs(sum1);
                chi = m * Math.Sqrt(sum2) / Math.Abs(sum1);
            }
            else {
                k_scale = aSd;
                chi = aSd / Math.Sqrt((double)n);
            }
            // Iterate
            Trimmed_ME = aMean;
            // The iteration window is rebuilt from the estimated scale, so later weights depend on
            // k_scale and not on the starting spread.
            m = K1 * k_scale;
            // A near-zero scale skips the iteration and gives every row weight 1.
            if (k_scale > 1.0E-6) {
                j = 0;
                do {
                    mnew = old_mean;
                    sum1 = sum2 = 0.0;
                    for (i = 0; i < n; i++) {
                        wts[i] = 0.0;
                        d = (data[i] - old_mean) / m;
                        if (Math.Abs(d) < 1.0) {
                            wts[i] = (1.0 - d * d) * (1.0 - d * d);
                            sum1 += wts[i];
                            sum2 += data[i] * wts[i];
                        }
                    }
                    // New location is the weighted mean of the points inside the window. If no
                    // point is inside, sum1 is 0 and the result is NaN.
                    Trimmed_ME = sum2 / sum1;
                    // Stops when the location moved less than 1.0E-6 scale units. The
                    // post-increment loop test otherwise allows up to NumbIter + 1 passes.
                    if (Math.Abs(Trimmed_ME - mnew) / k_scale < 1.0E-6)
                        break;
                    // The returned weights are those computed around the location at the start of
                    // the final pass.
                    old_mean = Trimmed_ME;
                }
                while (j++ < NumbIter);
            }
            else {
                for (i = 0; i < n; i++)
                    wts[i] = 1.0;
            }
            return wts;
        }
        /// <summary>
        /// This method calculates the end outlier weights for the Tukey_Biweight methods.
        /// </summary>
        /// <param name="n">number of rows</param>
        /// <param name="NumbIter">number of iterations</param>
        /// <param name="MeanStdv_Flag">bool INITIAL values, mean and sd or med and mad</param>
        /// <param name="Tukey_Location_Constant">double user adjustable constant</param>
        /// <param name="Tukey_Scale_Constant">double user adjustable constant</param>
        /// <param name="data">double[]</param>
        /// <returns>double[]</returns>
        public static double[] get_Tukey_Biweight_Weights(int n, int NumbIter, bool MeanStdv_Flag,
            double Tukey_Location_Constant, double Tukey_Scale_Constant, double[] data)
        {
            // Returns Tukey biweight weights from a location iteration whose scale stays fixed at
            // the starting spread. br_M uses the location constant and br_S the scale constant. A
            // row's weight is (1 - br_M^2)^2 when |br_M| < 1, else 0.
            double mydiff;
            double aMean;
            double aSd;
            if (MeanStdv_Flag) {
                aMean = GStat.calc_Mean(n, data);
                aSd = GStat.calc_Standard_Deviation(n, data);
            }
            else {
                aMean = GStat.calc_Median(n, data);
                aSd = GStat.calc_MAD_6745(n, aMean, data);
            }

            double[] wts = new double[n];
            int i, j;
            double s1 = aSd;
            double[] br_M = new double[n];
            double[] br_S = new double[n];
            // Beginning Values
            if (s1 < 1.0E-5) {
                for (i = 0; i < n; i++)
                    wts[i] = 1.0;
                return wts;
            }
            for (i = 0; i < n; i++) {
                // For example, data 10, location 8, spread 1 and location constant 4 give br_M 0.5
                // and a later weight of 0.5625.
                br_M[i] = (data[i] - aMean) / (Tukey_Location_Constant * aSd);
                br_S[i] = (data[i] - aMean) / (Tukey_Scale_Constant * aSd);
            }
            double sb1, sb2, sum, su, oldMean;
            double a_span = Tukey_Scale_Constant * aSd;
            sum = su = sb2 = sb1 = 0.0;
            for (i = 0; i < n; i++) {
                if (Math.Abs(br_S[i]) < 1.0) {
                    sb2 += (Math.Pow(br_S[i], 2)) * (Math.Pow(1.0 - (br_S[i] * br_S[i]), 4));
                    sb1 += (1.0 - (br_S[i] * br_S[i])) * (1.0 - 5.0 * br_S[i] * br_S[i]);
                }
                if (Math.Abs(br_M[i]) < 1.0) {
                    su += data[i] * Math.Pow((1.0 - br_M[i] * br_M[i]), 2);
                    sum += Math.Pow((1.0 - br_M[i] * br_M[i]), 2);
                }
            }
            // The starting location for the loop is the biweighted mean, or the initial location
            // if too few points fall inside the window.
            if (sum > 1.0E-6) {
                oldMean = su / sum;
            }
            else {
                oldMean = aMean;
            }
            if (sb1 > 1.0E-6) {
                mydiff = n / Math.Sqrt(n - 1) * a_span * Math.Sqrt(sb2) / Math.Abs(sb1);
            }
            j = 0;
            double mnew;
            do {
                // Each pass recenters both scaled vectors on the location found by the previous
                // pass. aSd stays fixed throughout.
                mnew = oldMean;
                for (i = 0; i < n; i++) {
                    br_M[i] = (data[i] - mnew) / (Tukey_Location_Constant * aSd);
                    br_S[i] = (data[i] - mnew) / (Tukey_Scale_Constant * aSd);
                }
                double sb_S, sb_M, sum_M, sum_S;
                sb_M = sb_S = sum_S = sum_M = 0.0;
                for (i = 0; i < n; i++) {
                    if (Math.Abs(br_S[i]) < 1.0) {
                        sb_S += (Math.Pow(br_S[i], 2)) * (Math.Pow(1.0 - (br_S[i] * br_S[i]), 4));
                        sum_S += (1.0 - (br_S[i] * br_S[i])) * (1.0 - 5.0 * br_S[i] * br_S[i]);
                    }
                    // Weights are cleared each pass, so a row that leaves the window gets 0 rather
                    // than a stale value.
                    wts[i] = 0.0;
                    if (Math.Abs(br_M[i]) < 1.0) {
                        sb_M += data[i] * Math.Pow((1.0 - br_M[i] * br_M[i]), 2);
                        wts[i] = Math.Pow((1.0 - br_M[i] * br_M[i]), 2);
                        sum_M += Math.Pow((1.0 - br_M[i] * br_M[i]), 2);
                    }
                }
                a_span = Tukey_Scale_Constant * aSd;
                // If the window-weight total is near zero, the location is not updated and every
                // weight is reset to 1.
                if (sum_M > 1.0E-6) {
                    oldMean = sb_M / sum_M;
                }
                else {
                    for (i = 0; i < n; i++)
                        wts[i] = 1.0;
                }
                // A near-zero scale sum also resets every weight to 1, even after the location was
                // updated in this pass.
                if (sum_S > 1.0E-6) {
                    mydiff = n / Math.Sqrt(n - 1) * a_span * Math.Sqrt(sb_S) / Math.Abs(sum_S);
                }
                else {
                    for (i = 0; i < n; i++)
                        wts[i] = 1.0;
                }
            }
            while (j++ < NumbIter && Math.Abs(oldMean - mnew) > 1.0E-6);
            return wts;
        }

        /// <summary>
        /// This method calculates the classical Mahalanobis Distances.
        /// </summary>
        /// <param name="n">number of rows</param>
        /// <param name="p">number of columns</param>
        /// <param name="dataMatrix">double[,]</param>
        /// <param name="WhyFailed">string</param>
        /// <returns>double[]</returns>
        public static double[] get_Classical_Mahalanobis_Distances(int n, int p, double[,] dataMatrix, 
            out string WhyFailed)
        {
            // Returns classical distances from the mean and covariance after the shared input
            // checks, or null with a message.
            int i;
            bool status = false;
            double[] mV;
            double[] MD = null;
            double[,] S = null;
            WhyFailed = "";
#region Manage Errors
            // The checks run in this order: unequal column lengths, invalid data, fewer than 4
            // rows, then per-column variance. The first failure decides the message.
            if (MTest.matrix_Contains_Unequal_Columns(n, p, dataMatrix)) {
                WhyFailed = "Selected Variables have different number of observations!";
                return null;
            }
            if (MTest.is_Not_Valid_Matrix_Data(n, p, dataMatrix)) {
                WhyFailed = "One or More Variable(s) have missing observations (NoObs)!";
                return null;
            }
            // Must EXIST
            if (n < 4) {
                WhyFailed = "Not enough Observations!";
                return null;
            }
            // check the length and magnitude of the sd values per column
            double aSd;
            double[] vector, sdCheckVector;
            int ndV, DV;
            for (i = 0; i < p; i++) {
                vector = MatVec.get_Column_From_Matrix(n, p, i, dataMatrix);
                // Each column is passed through ProUCL.ScoutFix, and that result's own length is
                // used as the count rather than n.
                sdCheckVector = ProUCL.ScoutFix(vector);
                ndV = sdCheckVector.Length;
                DV = GStat.calc_Distinct_Count(ndV, sdCheckVector);
                // A column needs at least two distinct values; one distinct value is reported as
                // having no variance.
                if (DV < 2) {
                    WhyFailed = "A column of the selected data has no variance!";
                    return null;
                }
                aSd = GStat.calc_Standard_Deviation(ndV, sdCheckVector);
                // Columns with at least two distinct values but a standard deviation below 1.0E-10
                // are still rejected.
                if (aSd < 1.0E-10) {
                    WhyFailed = "Standard Deviation of a column is too small";
                    return null;
                }
            }
#endregion  // Manage Errors
#region 1st Get MD and MV estimates
            mV = MatVec.get_Mean_Vector(n, p, dataMatrix);
            S = MatVec.get_Covariance_S_Matrix(n, p, dataMatrix, out status);
            MatVec.calc_Determinant(S);
            // status is the singular flag from the covariance call; true means singular and ends
            // the call.
            if (status) {
                WhyFailed = "The classical covariance S matrix has become singular.";
                return null;
            }
            MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, mV, dataMatrix, S, out status);
#endregion  // 1st Get MD and MV estimates
            // A null distance vector is reported in WhyFailed and the null is still returned.
            if (MD == null) {
                WhyFailed = "Failed in calculating Classical Mahalanobis Distances";
            }
            return MD;
        }

        /// <summary>
        /// This method returns the Mahalanobis Distance values for a Sequential_Classical
        /// distance method.
        /// </summary>
        /// <param name="n">number of rows</param>
        /// <param name="p">number of columns</param>
        /// <param name="NumbIter">number of iterations</param>
        /// <param name="Crit_Alpha">critical alpha used for chi-square funcion</param>
        /// <param name="dataMatrix">double[,]</param>
        /// <param name="WhyFailed">string</param>
        /// <returns></returns>
        public static double[] get_Sequential_Classical_Mahalanobis_Distances(int n, int p, 
            int NumbIter, double Crit_Alpha, double[,] dataMatrix, out string WhyFailed)
        {
            // Returns distances from an iterated classical weighting capped at NumbIter passes.
            // MahaOK receives the singular flags here, so true means failure.
            int i, j;
            int nj = 0;     // Weighted number retained after each iteration.
            bool done = false;
            bool MahaOK = false, mahdetFlag = false;
            double dummy, last_det = double.MaxValue;
#region Declare Variables
            double[] mV, MD;
            double[] MD_old = null;
            double[] wts = null;
            double[,] S = null;
#endregion  // Declare Variables
            WhyFailed = "";
#region Manage Errors
            if (MTest.matrix_Contains_Unequal_Columns(n, p, dataMatrix)) {
                WhyFailed = "Selected Variables have different number of observations!";
                return null;
            }
            if (MTest.is_Not_Valid_Matrix_Data(n, p, dataMatrix)) {
                WhyFailed = "One or More Variable(s) have missing observations (NoObs)!";
                return null;
            }
            // Must EXIST
            if (n < 4) {
                WhyFailed =  "Not enough Observations!";
                return null;
            }
            double aSd;
            double[] vector, sdCheckVector;
            int ndV, DV;
            for (i = 0; i < p; i++) {
                vector = MatVec.get_Column_From_Matrix(n, p, i, dataMatrix);
                sdCheckVector = ProUCL.ScoutFix(vector);
                ndV = sdCheckVector.Length;
                DV = GStat.calc_Distinct_Count(ndV, sdCheckVector);
                if (DV < 2) {
                    WhyFailed = "A column of the selected data has no variance!";
                    return null;
                }
                aSd = GStat.calc_Standard_Deviation(ndV, sdCheckVector);
                if (aSd < 1.0E-10) {
                    WhyFailed = "Standard Deviation of a column is too small";
                    return null;
                }
            }
#endregion  // Manage Errors
            // The first cutoff uses all n rows.
            double MaxCut = Calc.D2_Cutoff_Max(n, p, Crit_Alpha);
            mV = MatVec.get_Mean_Vector(n, p, dataMatrix);
            S = MatVec.get_Covariance_S_Matrix(n, p, dataMatrix, out MahaOK);
            dummy = MatVec.calc_Determinant(S);
            if (MahaOK) {
                WhyFailed = "The classical covariance S matrix has become singular.";
                return null;
            }
            MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, mV, dataMatrix, S, out MahaOK);
#region Set-up Initial queries
            // nj here counts rows at or above the cutoff. The loop then reuses nj for the retained
            // weighted count.
            i = 0;
            for (; i < n; i++) {
                if (MD[i] >= MaxCut) {
                    mahdetFlag = true;
                    nj++;
                }
            }
            // With no flagged row, the classical distances are returned without iterating.
            if (mahdetFlag == false) {
                wts = new double[n];
                for (i = 0; i < n; i++)
                    wts[i] = 1.0;
                return MD;
            }
#endregion  // Set-up Initial queries
            j = 0;
            do {
                MD_old = MatVec.get_Mahalanobis_Distances_Vector(n, p, mV, dataMatrix, S, out MahaOK);
                wts = Mah.get_MD_Classical_Weights(n, MaxCut, MD_old);
                // The cast truncates, unlike the +0.5 rounding in
                // Sequential_Classical_Initial_Method. A weighted sum of 17.6 gives 17 here.
                nj = (int)Calc.Weighted_Sum(n, wts);
                mV = MatVec.get_Weighted_Mean_Vector(n, p, wts, dataMatrix);
                S = MatVec.get_Weighted_Covariance_Matrix(n, p, wts, dataMatrix);
                dummy = MatVec.calc_Determinant(S);
                // done is set when the determinant changes by less than 1.0E-18. A null MD_old
                // breaks out before the pass counter and cutoff are updated.
                if (Math.Abs(dummy - last_det) < 1.0E-18) {
                    done = true;
                }
                if (MD_old == null) {
                    break;
                }
                j++;
                // j counts completed passes. With NumbIter 1 only one weighting pass runs.
                if (j >= NumbIter) {
                    done = true;
                }
                last_det = dummy;
                MaxCut = Calc.D2_Cutoff_Max(nj, p, Crit_Alpha);
            }
            while (!done);
            if (MD_old == null) {
                WhyFailed = "Failed in calculating Subsequent Classical Mahalanobis Distances - Covariance_S Matrix went Singular";
            }
            // The result is measured from the estimates at the start of the final pass. A null
            // result carries the singular message.
            return MD_old;
        }

        /// <summary>
        /// Runs the shared validation and the IE_Code start, then iterates with weights chosen by
        /// M_Code. Codes 1 to 4 are classical, Huber, proportion and MVT, and any other code falls
        /// back to classical. Crit_value sizes the classical cutoff from all n rows.
        /// Influence_Value from LevAlpha sizes the Huber and proportion weights.
        /// </summary>
        public static double[] get_HUH_Mahalanobis_Distances(int n, int p, int IE_Code, 
            int NumbIter, int M_Code, bool Beta_Flag, double LevAlpha, double Crit_Alpha, 
            double trim, double[,] dataMatrix, out string WhyFailed)
        {
#region Declare Variables
            int i, j = 0;
            double last_det;
            double Crit_value, Influence_Value;
            double det = double.MaxValue;
            double[] MD;
            double[] eigen = null, qV = null, wts, mV, mixV;
            double[] mM = null, madV = null;
            double[] MadOldDist = null;
            bool MahaOK = false, done = false;
            // Beginning Values
            bool IQR_Fix = false, OKG_SingularFlag, SingularFlag;
            double[,] S = null;
#endregion  // Declare Variables
            WhyFailed = "";
#region Manage Errors
            if (MTest.matrix_Contains_Unequal_Columns(n, p, dataMatrix)) {
                WhyFailed = "Selected Variables have different number of observations!";
                return null;
            }
            if (MTest.is_Not_Valid_Matrix_Data(n, p, dataMatrix)) {
                WhyFailed = "One or More Variable(s) have missing observations (NoObs)!";
                return null;
            }
            // Must EXIST
            if (n < 4) {
                WhyFailed = "Not enough Observations!";
                return null;
            }
            double aSd;
            double[] vector, sdCheckVector;
            int ndV, DV;
            for (i = 0; i < p; i++) {
                vector = MatVec.get_Column_From_Matrix(n, p, i, dataMatrix);
                sdCheckVector = ProUCL.ScoutFix(vector);
                ndV = sdCheckVector.Length;
                DV = GStat.calc_Distinct_Count(ndV, sdCheckVector);
                if (DV < 2) {
                    WhyFailed = "A column of the selected data has no variance!";
                    return null;
                }
                aSd = GStat.calc_Standard_Deviation(ndV, sdCheckVector);
                if (aSd < 1.0E-10) {
                    WhyFailed = "Standard Deviation of a column is too small";
                    return null;
                }
            }
#endregion  // Manage Errors
#region Part 1 & 2 - Get Weights and Evaluate Them
            // PROCESS Alpha's
            Crit_value = Calc.D2_Cutoff_Max(n, p, Crit_Alpha);
            if (Beta_Flag) {
                Calc.D0_Beta(n, p, Crit_Alpha);
            }
            else {
                Calc.D0_Chi(n, p, Crit_Alpha);
            }
            // The influence value uses beta-based D0 when Beta_Flag is set and chi-based D0
            // otherwise. Unlike Leverage, no p < n condition is applied.
            if (Beta_Flag) {
                Influence_Value = Calc.D0_Beta(n, p, LevAlpha);
            }
            else {
                Influence_Value = Calc.D0_Chi(n, p, LevAlpha);
            }
            // Construct_Prelim_Var_Cov - Classical
            mV = MatVec.get_Mean_Vector(n, p, dataMatrix);
            S = MatVec.get_Covariance_S_Matrix(n, p, dataMatrix, out SingularFlag);
            if (SingularFlag) {
                WhyFailed = "Classical covariance S matrix is singular!";
                return null;
            }
            // This row-count test runs after the classical covariance was formed. A singular
            // covariance is reported first even when n < p + 2.
            if (n < p + 2) {
                WhyFailed = "The number of Observations and Variables fails! (n < p + 2)";
                return null;
            }
            if (n < p + 5)
                WhyFailed = "";
            // These classical eigenvalues stay in eigen for IE_Code 0 and 1, whose branches do not
            // recompute them. The definiteness check below then tests the classical matrix for
            // those codes.
            eigen = Eigen.get_Symmetric_Eigen_Values_For_Display(p, S);
            if (Eigen.Vector_Has_Negative_Value(p, eigen)) {
                WhyFailed = "Some of the Classical Eigenvalues were Negative";
                return null;
            }
            mixV = MatVec.get_Median_Vector(n, p, dataMatrix);
            madV = MatVec.get_MAD06745_Vector(n, p, dataMatrix);
            if (do_MAD06745_Fix(p, madV))
                madV = get_Adjusted_MAD06745_Vector(n, p, madV, dataMatrix);
            MatVec.get_Mahalanobis_Distances_Vector(n, p, mV, dataMatrix, S, out MahaOK);
            if (IE_Code == 1)  // Classical Sequential
            {
                // MadOldDist receives the sequential distances, which case 1 below copies as the
                // starting distances.
                Sequential_Classical_Initial_Method(n, p, Crit_Alpha, dataMatrix, 
                    out mV, out MadOldDist, out wts, out S, out MahaOK);
            }
            if (IE_Code == 2)			// Huber_S_Matrix
            {
                madV = MatVec.get_MAD06745_Vector(n, p, dataMatrix);
                if (do_MAD06745_Fix(p, madV))
                    madV = get_Adjusted_MAD06745_Vector(n, p, madV, dataMatrix);
                S = MatVec.get_Covariance_S_Matrix(n, p, dataMatrix, out MahaOK);
                for (i = 0; i < p; i++)
                    S[i, i] = Math.Pow(madV[i], 2.0);
                eigen = Eigen.get_Symmetric_Eigen_Values_For_Display(p, S);
            }
            if (IE_Code == 3)			// OKG
            {
                OKG.OKG_Robust(n, p, dataMatrix, out mM, out S, out IQR_Fix, out OKG_SingularFlag);
                // The IQR note is appended, but a null matrix below replaces WhyFailed with the
                // singular message.
                if (IQR_Fix)
                    WhyFailed = WhyFailed + "IQR Fix Applied";
                if (S == null) {
                    WhyFailed = "Initial OKG Covariance Matrix is Singular! Cannot Invert It!";
                    return null;
                }
                eigen = Eigen.get_Symmetric_Eigen_Values_For_Display(p, S);
            }
            if (IE_Code == 4)			// KG
            {
                S = OKG.get_KG_S_Matrix(n, p, dataMatrix, out IQR_Fix);
                if (IQR_Fix)
                    WhyFailed = WhyFailed + "IQR Fix Applied";
                if (S == null) {
                    WhyFailed = "Initial KG Covariance Matrix is Singular! Cannot Invert It!";
                    return null;
                }
                eigen = Eigen.get_Symmetric_Eigen_Values_For_Display(p, S);
            }
            if (IE_Code == 5)           // MCD
            {
                // The MCD center qV is what case 5 below measures distances from.
                MCD.Derive_MCD_Values(n, p, dataMatrix, out qV, out S);
                eigen = Eigen.get_Symmetric_Eigen_Values_For_Display(p, S);
            }						
            // Any IE_Code that reaches here must give a positive definite initial matrix, judged
            // from the eigen vector last assigned.
            if (Eigen.is_Not_Positive_Definite(p, eigen)) {
                WhyFailed = "Initial Covariance Matrix is Not Positive Definite!";
                return null;
            }
            // Calculate Mahadistance for L[0]
            switch (IE_Code) {
                case 0:
                    MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, mV, dataMatrix, S, out MahaOK);
                    break;
                case 1:
                    // Case 1 copies the sequential distances instead of recomputing them from mV
                    // and S.
                    MD = MatVec.get_New_Double_Vector(n, MadOldDist);
                    break;
                case 2:
                    MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, mixV, dataMatrix, S, out MahaOK);
                    break;
                case 3:
                    MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, mixV, dataMatrix, S, out MahaOK);
                    break;
                case 4:
                    MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, mixV, dataMatrix, S, out MahaOK);
                    break;
                case 5:
                    MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, qV, dataMatrix, S, out MahaOK);
                    break;
                default:
                    MD = null;
                    break;
            }
            MadOldDist = MatVec.get_New_Double_Vector(n, MD);
            // Resetting det keeps the first pass from meeting the convergence tolerance.
            det = double.MaxValue;
#endregion  // Part 1 & 2 - Get Weights and Evaluate Them
            ////////////////////Part 3 - Iterations ////////////////////
            do {
                j++;
                last_det = det;
                switch (M_Code) {
                    case 1:     // Classical Weights
                        // Classical weights use the fixed Crit_value sized from all n rows. Unlike
                        // Leverage's L_Code 1, the cutoff is not resized per pass.
                        wts = Mah.get_MD_Classical_Weights(n, Crit_value, MD);
                        break;
                    case 2:     // Huber Weights
                        wts = Mah.get_MD_Huber_Weights(n, Influence_Value, MD);
                        break;
                    case 3:     //	Proportion selectors Weights
                        wts = Mah.get_MD_PROP_Weights(n, Influence_Value, MD);
                        break;
                    case 4:     // MVT
                        wts = Mah.get_MD_MVT_Weights(n, trim, MD);
                        break;
                    default:
                        wts = Mah.get_MD_Classical_Weights(n, Crit_value, MD);
                        break;
                }
                mV = MatVec.get_Weighted_Mean_Vector(n, p, wts, dataMatrix);
                S = MatVec.get_Weighted_Covariance_Matrix(n, p, wts, dataMatrix);
                det = MatVec.calc_Determinant(S);
                MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, mV, dataMatrix, S, out MahaOK);
                // A singular weighted covariance ends the call with null. The message includes the
                // pass number, for example "#3".
                if (MahaOK) {
                    WhyFailed = "Weighted Covariance Matrix is Singular at iteration #" + j;
                    return null;
                }
                // Determinants under 0.1 in absolute value never count as converged, so such runs
                // go to the NumbIter cap.
                if (Math.Abs(det) < .1) {
                    done = false;   // get stuck usually with det = 0.0
                }
                else if (Math.Abs(det - last_det) < 1.0E-8) {
                    done = true;
                }
                if (j >= NumbIter) {
                    done = true;
                }
            }
            while (!done);
			// The returned distances are measured from the final weighted mean and covariance.
			return MD;
		}
        /// <summary>
        /// This method calculates a single-set Huber Method Mahalanobis Distances vector.
        /// </summary>
        /// <param name="n">number of rows</param>
        /// <param name="p">number of columns</param>
        /// <param name="IE_Code">Initial Estimate Code</param>
        /// <param name="NumbIter">number of allowable iterations</param>
        /// <param name="Beta_Flag">bool, Beta_Criticals used true, Chi_Critical used false</param>
        /// <param name="Critical_Alpha">double, Crit_Alpha for chi-squares</param>
        /// <param name="Influence_Alpha">double, Lev_Alpha for chi-squares</param>
        /// <param name="dataMatrix">double[,]</param>
        /// <param name="WhyFailed">string</param>
        /// <returns>double[]</returns>
        public static double[] get_Huber_Mahalanobis_Distances(int n, int p, int IE_Code, 
            int NumbIter, bool Beta_Flag, double Critical_Alpha, double Influence_Alpha, 
            double[,] dataMatrix, out string WhyFailed)
        {
#region Declare Variables
            // Follows the same start as get_HUH_Mahalanobis_Distances but always uses Huber
            // weights with the influence value from Influence_Alpha. Critical_Alpha only sizes the
            // sequential start when IE_Code is 1.
            int i, j = 0;
            double last_det;
            double  Influence_Value;
            double det = double.MaxValue;
            double[] MD;
            double[] eigen, qV = null, wts, mV, mixV;
            double[] mM = null, madV = null;
            double[] MadOldDist = null;
            bool MahaOK = false, Result, done = false;
            // Beginning Values
            bool IQR_Fix = false, OKG_SingularFlag, SingularFlag;
            double[,] S = null;
#endregion  // Declare Variables
            WhyFailed = "";
#region Manage Errors
            if (MTest.matrix_Contains_Unequal_Columns(n, p, dataMatrix)) {
                WhyFailed = "Selected Variables have different number of observations!";
                return null;
            }
            if (MTest.is_Not_Valid_Matrix_Data(n, p, dataMatrix)) {
                WhyFailed = "One or More Variable(s) have missing observations (NoObs)!";
                return null;
            }
            // Must EXIST
            if (n < 4) {
                WhyFailed = "Not enough Observations!";
                return null;
            }
            double aSd;
            double[] vector, sdCheckVector;
            int ndV, DV;
            for (i = 0; i < p; i++) {
                vector = MatVec.get_Column_From_Matrix(n, p, i, dataMatrix);
                sdCheckVector = ProUCL.ScoutFix(vector);
                ndV = sdCheckVector.Length;
                DV = GStat.calc_Distinct_Count(ndV, sdCheckVector);
                if (DV < 2) {
                    WhyFailed = "A column of the selected data has no variance!";
                    return null;
                }
                aSd = GStat.calc_Standard_Deviation(ndV, sdCheckVector);
                if (aSd < 1.0E-10) {
                    WhyFailed = "Standard Deviation of a column is too small";
                    return null;
                }
            }
#endregion  // Manage Errors
#region Part 1 & 2 - Get Weights and Evaluate Them
            // Beta-based D0 when Beta_Flag is set, chi-based otherwise, with no p < n condition.
            if (Beta_Flag) {
                Influence_Value = Calc.D0_Beta(n, p, Influence_Alpha);
            }
            else {
                Influence_Value = Calc.D0_Chi(n, p, Influence_Alpha);
            }
            // Construct_Prelim_Var_Cov - Classical
            mV = MatVec.get_Mean_Vector(n, p, dataMatrix);
            S = MatVec.get_Covariance_S_Matrix(n, p, dataMatrix, out SingularFlag);
            if (SingularFlag) {
                WhyFailed = "Classical covariance S matrix is singular!";
                return null;
            }
            if (n < p + 2) {
                WhyFailed = "The number of Observations and Variables fails! (n < p + 2)";
                return null;
            }
            if (n < p + 5)
                WhyFailed = "";
            eigen = Eigen.get_Symmetric_Eigen_Values_For_Display(p, S);
            // Negative classical eigenvalues are rejected before any robust start is built.
            Result = Eigen.Vector_Has_Negative_Value(p, eigen);
            if (Result) {
                WhyFailed = "Some of the Classical Eigenvalues were Negative";
                return null;
            }
            mixV = MatVec.get_Median_Vector(n, p, dataMatrix);
            madV = MatVec.get_MAD06745_Vector(n, p, dataMatrix);
            if (do_MAD06745_Fix(p, madV)) {
                madV = get_Adjusted_MAD06745_Vector(n, p, madV, dataMatrix);
            }
            MatVec.get_Mahalanobis_Distances_Vector(n, p, mV, dataMatrix, S, out MahaOK);
            if (IE_Code == 1)  // Classical Sequential
            {
                // The sequential distances land in MadOldDist for the IE_Code 1 case below.
                Sequential_Classical_Initial_Method(n, p, Critical_Alpha, dataMatrix, 
                    out mV, out MadOldDist, out wts, out S, out MahaOK);
            }
            if (IE_Code == 2)			// Huber_S_Matrix
            {
                madV = MatVec.get_MAD06745_Vector(n, p, dataMatrix);
                if (do_MAD06745_Fix(p, madV))
                    madV = get_Adjusted_MAD06745_Vector(n, p, madV, dataMatrix);
                S = MatVec.get_Covariance_S_Matrix(n, p, dataMatrix, out MahaOK);
                for (i = 0; i < p; i++)
                    S[i, i] = Math.Pow(madV[i], 2.0);
                eigen = Eigen.get_Symmetric_Eigen_Values_For_Display(p, S);
            }
            if (IE_Code == 3)			// OKG
            {
                OKG.OKG_Robust(n, p, dataMatrix, out mM, out S, out IQR_Fix, out OKG_SingularFlag);
                if (IQR_Fix)
                    WhyFailed = WhyFailed + "IQR Fix Applied";
                if (S == null) {
                    WhyFailed = "Initial OKG Covariance Matrix is Singular! Cannot Invert It!";
                    return null;
                }
                eigen = Eigen.get_Symmetric_Eigen_Values_For_Display(p, S);
            }
            if (IE_Code == 4)			// KG
            {
                S = OKG.get_KG_S_Matrix(n, p, dataMatrix, out IQR_Fix);
                if (IQR_Fix)
                    WhyFailed = WhyFailed + "IQR Fix Applied";
                if (S == null) {
                    WhyFailed = "Initial KG Covariance Matrix is Singular! Cannot Invert It!";
                    return null;
                }
                eigen = Eigen.get_Symmetric_Eigen_Values_For_Display(p, S);
            }
            if (IE_Code == 5)           // MCD
            {
                MCD.Derive_MCD_Values(n, p, dataMatrix, out qV, out S);
                eigen = Eigen.get_Symmetric_Eigen_Values_For_Display(p, S);
            }						
            // After the IE_Code branches, negative eigenvalues are tested before definiteness. The
            // negative-eigenvalue message can therefore appear for a robust start matrix too.
            if (Eigen.Vector_Has_Negative_Value(p, eigen)) {
                WhyFailed = "Some of the Classical Eigenvalues were Negative";
                return null;
            }
            if (Eigen.is_Not_Positive_Definite(p, eigen)) {
                WhyFailed = "Initial Covariance Matrix is Not Positive Definite!";
                return null;
            }
            // Calculate Mahadistance for L[0]
            switch (IE_Code) {
                case 0:
                    MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, mV, dataMatrix, S, out MahaOK);
                    break;
                case 1:
                    // IE_Code 1 starts from a copy of the sequential distances.
                    MD = MatVec.get_New_Double_Vector(n, MadOldDist);
                    break;
                case 2:
                    MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, mixV, dataMatrix, S, out MahaOK);
                    break;
                case 3:
                    MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, mixV, dataMatrix, S, out MahaOK);
                    break;
                case 4:
                    MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, mixV, dataMatrix, S, out MahaOK);
                    break;
                case 5:
                    MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, qV, dataMatrix, S, out MahaOK);
                    break;
                default:
                    MD = null;
                    break;
            }
            MadOldDist = MatVec.get_New_Double_Vector(n, MD);
            det = double.MaxValue;
#endregion  // Part 1 & 2 - Get Weights and Evaluate Them
            /////////////////////Part 3 - Huber Iterations ////////////////////
            do {
                j++;
                last_det = det;
                // Each pass weights the current distances with the fixed influence value, then
                // rebuilds the weighted mean, covariance and distances.
                wts = Mah.get_MD_Huber_Weights(n, Influence_Value, MD);
                mV = MatVec.get_Weighted_Mean_Vector(n, p, wts, dataMatrix);
                S = MatVec.get_Weighted_Covariance_Matrix(n, p, wts, dataMatrix);
                det = MatVec.calc_Determinant(S);
                MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, mV, dataMatrix, S, out MahaOK);
                if (MahaOK) {
                    WhyFailed = "Weighted Covariance Matrix is Singular at iteration #" + j;
                    return null;
                }
                // Small determinants hold the loop open until NumbIter; otherwise a change under
                // 1.0E-8 ends it.
                if (Math.Abs(det) < .1) {
                    done = false;   // get stuck usually with det = 0.0
                }
                else if (Math.Abs(det - last_det) < 1.0E-8) {
                    done = true;
                }
                if (j >= NumbIter) {
                    done = true;
                }
            }
            while (!done);
            // The null check covers a null distance vector that did not raise the singular flag.
            if (MD == null) {
                WhyFailed = "Failed in calculating Huber Mahalanobis Distances";
            }
            return MD;
        }

        /// <summary>
        /// This function calculates a single union-set Mahalanobis Distance values for the
        /// MVT method.
        /// </summary>
        /// <param name="n">number of rows</param>
        /// <param name="p">number of columns</param>
        /// <param name="IE_Code">initial estimate method for Sigma0 and Mu0</param>
        /// <param name="NumbIter">Number of iterations allowed</param>
        /// <param name="Beta_Flag">bool, Beta_Criticals (true) or Chi-Square criticals (false)</param>
        /// <param name="Critical_Alpha">double, Crit_Alpha for chi-square</param>
        /// <param name="trim">trim amount double value</param>
        /// <param name="dataMatrix">double[,]</param>
        /// <param name="WhyFailed">string</param>
        /// <returns>double[]</returns>
        public static double[] get_MVT_Mahalanobis_Distances(int n, int p, int IE_Code,
            int NumbIter, bool Beta_Flag, double Critical_Alpha, double trim, 
            double[,] dataMatrix, out string WhyFailed)
        {
#region Declare Variables
            // Uses the shared start, then iterates with MVT weights that depend only on trim and
            // the current distances. Beta_Flag does not enter the computation, and Critical_Alpha
            // is used only by the IE_Code 1 sequential start.
            int i, j = 0;
            double last_det;
            double det = double.MaxValue;
            double[] MD;
            double[] eigen, qV = null, wts, mV, mixV;
            double[] mM = null, madV = null;
            double[] MadOldDist = null;
            bool MahaOK = false, Result, done = false;
            // Beginning Values
            bool IQR_Fix = false, OKG_SingularFlag, SingularFlag;
            double[,] S = null;
#endregion  // Declare Variables
            WhyFailed = "";
#region Manage Errors
            if (MTest.matrix_Contains_Unequal_Columns(n, p, dataMatrix)) {
                WhyFailed = "Selected Variables have different number of observations!";
                return null;
            }
            if (MTest.is_Not_Valid_Matrix_Data(n, p, dataMatrix)) {
                WhyFailed = "One or More Variable(s) have missing observations (NoObs)!";
                return null;
            }
            // Must EXIST
            if (n < 4) {
                WhyFailed = "Not enough Observations!";
                return null;
            }
            double aSd;
            double[] vector, sdCheckVector;
            int ndV, DV;
            for (i = 0; i < p; i++) {
                vector = MatVec.get_Column_From_Matrix(n, p, i, dataMatrix);
                sdCheckVector = ProUCL.ScoutFix(vector);
                ndV = sdCheckVector.Length;
                DV = GStat.calc_Distinct_Count(ndV, sdCheckVector);
                if (DV < 2) {
                    WhyFailed = "A column of the selected data has no variance!";
                    return null;
                }
                aSd = GStat.calc_Standard_Deviation(ndV, sdCheckVector);
                if (aSd < 1.0E-10) {
                    WhyFailed = "Standard Deviation of a column is too small";
                    return null;
                }
            }
#endregion  // Manage Errors
#region Part 1 & 2 - Get Weights and Evaluate Them
            // Unlike the Huber and proportion routines, no influence value is computed before the
            // classical estimates.
            mV = MatVec.get_Mean_Vector(n, p, dataMatrix);
            S = MatVec.get_Covariance_S_Matrix(n, p, dataMatrix, out SingularFlag);
            if (SingularFlag) {
                WhyFailed = "Classical covariance S matrix is singular!";
                return null;
            }
            if (n < p + 2) {
                WhyFailed = "The number of Observations and Variables fails! (n < p + 2)";
                return null;
            }
            if (n < p + 5)
                WhyFailed = "";
            eigen = Eigen.get_Symmetric_Eigen_Values_For_Display(p, S);
            Result = Eigen.Vector_Has_Negative_Value(p, eigen);
            if (Result) {
                WhyFailed = "Some of the Classical Eigenvalues were Negative";
                return null;
            }
            mixV = MatVec.get_Median_Vector(n, p, dataMatrix);
            madV = MatVec.get_MAD06745_Vector(n, p, dataMatrix);
            if (do_MAD06745_Fix(p, madV))
                madV = get_Adjusted_MAD06745_Vector(n, p, madV, dataMatrix);
            MatVec.get_Mahalanobis_Distances_Vector(n, p, mV, dataMatrix, S, out MahaOK);
            if (IE_Code == 1)  // Classical Sequential
            {
                // MadOldDist receives the sequential distances for the IE_Code 1 start.
                Sequential_Classical_Initial_Method(n, p, Critical_Alpha, dataMatrix, 
                    out mV, out MadOldDist, out wts, out S, out MahaOK);
            }
            if (IE_Code == 2)			// Huber_S_Matrix
            {
                madV = MatVec.get_MAD06745_Vector(n, p, dataMatrix);
                if (do_MAD06745_Fix(p, madV))
                    madV = get_Adjusted_MAD06745_Vector(n, p, madV, dataMatrix);
                S = MatVec.get_Covariance_S_Matrix(n, p, dataMatrix, out MahaOK);
                for (i = 0; i < p; i++)
                    S[i, i] = Math.Pow(madV[i], 2.0);
                eigen = Eigen.get_Symmetric_Eigen_Values_For_Display(p, S);
            }
            if (IE_Code == 3)			// OKG
            {
                OKG.OKG_Robust(n, p, dataMatrix, out mM, out S, out IQR_Fix, out OKG_SingularFlag);
                if (IQR_Fix)
                    WhyFailed = WhyFailed + "IQR Fix Applied";
                if (S == null) {
                    WhyFailed = "Initial OKG Covariance Matrix is Singular! Cannot Invert It!";
                    return null;
                }
                eigen = Eigen.get_Symmetric_Eigen_Values_For_Display(p, S);
            }
            if (IE_Code == 4)			// KG
            {
                S = OKG.get_KG_S_Matrix(n, p, dataMatrix, out IQR_Fix);
                if (IQR_Fix)
                    WhyFailed = WhyFailed + "IQR Fix Applied";
                if (S == null) {
                    WhyFailed = "Initial KG Covariance Matrix is Singular! Cannot Invert It!";
                    return null;
                }
                eigen = Eigen.get_Symmetric_Eigen_Values_For_Display(p, S);
            }
            if (IE_Code == 5)           // MCD
            {
                MCD.Derive_MCD_Values(n, p, dataMatrix, out qV, out S);
                eigen = Eigen.get_Symmetric_Eigen_Values_For_Display(p, S);
            }						
            // Only definiteness is checked after the IE_Code branches. The negative-eigenvalue
            // test applies to the classical matrix above.
            if (Eigen.is_Not_Positive_Definite(p, eigen)) {
                WhyFailed = "Initial Covariance Matrix is Not Positive Definite!";
                return null;
            }
            // Calculate Mahadistance for L[0]
            switch (IE_Code) {
                case 0:
                    MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, mV, dataMatrix, S, out MahaOK);
                    break;
                case 1:
                    MD = MatVec.get_New_Double_Vector(n, MadOldDist);
                    break;
                case 2:
                    MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, mixV, dataMatrix, S, out MahaOK);
                    break;
                case 3:
                    MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, mixV, dataMatrix, S, out MahaOK);
                    break;
                case 4:
                    MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, mixV, dataMatrix, S, out MahaOK);
                    break;
                case 5:
                    MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, qV, dataMatrix, S, out MahaOK);
                    break;
                default:
                    MD = null;
                    break;
            }
            MadOldDist = MatVec.get_New_Double_Vector(n, MD);
            det = double.MaxValue;
#endregion  // Part 1 & 2 - Get Weights and Evaluate Them
            /////////////////////Part 3 - MVT Iterations ////////////////////
            do {
                j++;
                last_det = det;
                // Each pass recomputes MVT weights from the latest distances with the same trim.
                // Weight corrections such as get_Corrected_MVT_Weights are not applied here.
                wts = Mah.get_MD_MVT_Weights(n, trim, MD);
                mV = MatVec.get_Weighted_Mean_Vector(n, p, wts, dataMatrix);
                S = MatVec.get_Weighted_Covariance_Matrix(n, p, wts, dataMatrix);
                det = MatVec.calc_Determinant(S);
                MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, mV, dataMatrix, S, out MahaOK);
                if (MahaOK) {
                    WhyFailed = "Weighted Covariance Matrix is Singular at iteration #" + j;
                    return null;
                }
                // Same stopping rules as the other iterations: small determinants run to the cap,
                // otherwise a change under 1.0E-8 stops.
                if (Math.Abs(det) < .1) {
                    done = false;   // get stuck usually with det = 0.0
                }
                else if (Math.Abs(det - last_det) < 1.0E-8) {
                    done = true;
                }
                if (j >= NumbIter) {
                    done = true;
                }
            }
            while (!done);
            if (MD == null) {
                WhyFailed = "Failed in calculating MVT Mahalanobis Distances";
            }
            return MD;
        }

        /// <summary>
        /// This method calculates the PROP Mahalanobis Distances.
        /// </summary>
        /// <param name="n">number of rows</param>
        /// <param name="p">number of columns</param>
        /// <param name="IE_Code">int; initial estimates method</param>
        /// <param name="NumbIter">number of iterations</param>
        /// <param name="Beta_Flag">bool, Beta_Criticals - true or Chi_squares() - false</param>
        /// <param name="Influence_Alpha">double, user alpha for beta or chi-square calcs</param>
        /// <param name="Critical_Alpha">double, user alpha for chi-square function</param>
        /// <param name="dataMatrix">double[,]</param>
        /// <param name="WhyFailed">string</param>
        /// <returns>double[]</returns>
        public static double[] get_PROP_Mahalanobis_Distances(int n, int p, int IE_Code, 
            int NumbIter, bool Beta_Flag, double Influence_Alpha, double Critical_Alpha, 
            double[,] dataMatrix, out string WhyFailed)
		{
			// Uses the shared start, then iterates with proportion weights sized by the influence
			// value from Influence_Alpha. Critical_Alpha only reaches the IE_Code 1 sequential
			// start.
			int    i, j = 0;
            double last_det;
            double  Influence_Value;
            double det = double.MaxValue;
            double[]   MD;
            double[]   eigen, qV = null, wts, mV, mixV;
            double[]   mM = null, madV = null;
            double[]   MadOldDist = null;
            bool   MahaOK = false, Result, done = false;
            // Beginning Values
            bool   IQR_Fix = false, OKG_SingularFlag, SingularFlag;
            double[,] S = null;
            WhyFailed = "";
#region Manage Errors
            if (MTest.matrix_Contains_Unequal_Columns(n, p, dataMatrix)) {
                WhyFailed = "Selected Variables have different number of observations!";
                return null;
            }
            if (MTest.is_Not_Valid_Matrix_Data(n, p, dataMatrix)) {
                WhyFailed = "One or More Variable(s) have missing observations (NoObs)!";
                return null;
            }
            // Must EXIST
            if (n < 4) {
                WhyFailed = "Not enough Observations!";
                return null;
            }
            double aSd;
            double[] vector, sdCheckVector;
            int ndV, DV;
            for (i = 0; i < p; i++) {
                vector = MatVec.get_Column_From_Matrix(n, p, i, dataMatrix);
                sdCheckVector = ProUCL.ScoutFix(vector);
                ndV = sdCheckVector.Length;
                DV = GStat.calc_Distinct_Count(ndV, sdCheckVector);
                if (DV < 2) {
                    WhyFailed = "A column of the selected data has no variance!";
                    return null;
                }
                aSd = GStat.calc_Standard_Deviation(ndV, sdCheckVector);
                if (aSd < 1.0E-10) {
                    WhyFailed = "Standard Deviation of a column is too small";
                    return null;
                }
            }
            #endregion  // Manage Errors

#region Part 1 & 2 - Get Weights and Evaluate Them
            // Beta-based D0 when Beta_Flag is set, chi-based otherwise.
            if (Beta_Flag) {
                Influence_Value = Calc.D0_Beta(n, p, Influence_Alpha);
            }
            else  {
                Influence_Value = Calc.D0_Chi(n, p, Influence_Alpha);
            }
            // Construct_Prelim_Var_Cov - Classical
            mV = MatVec.get_Mean_Vector(n, p, dataMatrix);
            S = MatVec.get_Covariance_S_Matrix(n, p, dataMatrix, out SingularFlag);
            if (SingularFlag) {
                WhyFailed = "Classical covariance S matrix is singular!";
                return null;
            }
            if (n < p + 2) {
                WhyFailed = "The number of Observations and Variables fails! (n < p + 2)";
                return null;
            }
            if (n < p + 5)
                WhyFailed = "";
            eigen = Eigen.get_Symmetric_Eigen_Values_For_Display(p, S);
            Result = Eigen.Vector_Has_Negative_Value(p, eigen);
            if (Result) {
                WhyFailed = "Some of the Classical Eigenvalues were Negative";
                return null;
            }
            mixV = MatVec.get_Median_Vector(n, p, dataMatrix);
            madV = MatVec.get_MAD06745_Vector(n, p, dataMatrix);
            if (do_MAD06745_Fix(p, madV))
                madV = get_Adjusted_MAD06745_Vector(n, p, madV, dataMatrix);
            MatVec.get_Mahalanobis_Distances_Vector(n, p, mV, dataMatrix, S, out MahaOK);
            // Without braces, only the sequential call depends on this condition, which is the
            // same effect the braced forms in the sibling routines have.
            if (IE_Code == 1)  // Classical Sequential
                Sequential_Classical_Initial_Method(n, p, Critical_Alpha, dataMatrix, 
                    out mV, out MadOldDist, out wts, out S, out MahaOK);
            if (IE_Code == 2)			// Huber_S_Matrix
            {
                madV = MatVec.get_MAD06745_Vector(n, p, dataMatrix);
                if (do_MAD06745_Fix(p, madV))
                    madV = get_Adjusted_MAD06745_Vector(n, p, madV, dataMatrix);
                S = MatVec.get_Covariance_S_Matrix(n, p, dataMatrix, out MahaOK);
                for (i = 0; i < p; i++)
                    S[i, i] = Math.Pow(madV[i], 2.0);
                eigen = Eigen.get_Symmetric_Eigen_Values_For_Display(p, S);
            }
            if (IE_Code == 3)			// OKG
            {
                OKG.OKG_Robust(n, p, dataMatrix, out mM, out S, out IQR_Fix, out OKG_SingularFlag);
                if (IQR_Fix)
                    WhyFailed = WhyFailed + "IQR Fix Applied";
                if (S == null) {
                    WhyFailed = "Initial OKG Covariance Matrix is Singular! Cannot Invert It!";
                    return null;
                }
                eigen = Eigen.get_Symmetric_Eigen_Values_For_Display(p, S);
            }
            if (IE_Code == 4)			// KG
            {
                S = OKG.get_KG_S_Matrix(n, p, dataMatrix, out IQR_Fix);
                if (IQR_Fix)
                    WhyFailed = WhyFailed + "IQR Fix Applied";
                if (S == null) {
                    WhyFailed = "Initial KG Covariance Matrix is Singular! Cannot Invert It!";
                    return null;
                }
                eigen = Eigen.get_Symmetric_Eigen_Values_For_Display(p, S);
            }
            if (IE_Code == 5)           // MCD
            {
                MCD.Derive_MCD_Values(n, p, dataMatrix, out qV, out S);
                eigen = Eigen.get_Symmetric_Eigen_Values_For_Display(p, S);
            }						
            // Here definiteness is checked before negative eigenvalues, the reverse of the Huber
            // routine's order, so the two routines can report different messages for the same
            // matrix.
            if (Eigen.is_Not_Positive_Definite(p, eigen)) {
                WhyFailed = "Initial Covariance Matrix is Not Positive Definite!";
                return null;
            }
            if (Eigen.Vector_Has_Negative_Value(p, eigen)) {
                WhyFailed = "Some of the Classical Eigenvalues were Negative";
                return null;
            }
            // Calculate Mahadistance for L[0]
            switch (IE_Code) {
                case 0:
                    MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, mV, dataMatrix, S, out MahaOK);
                    break;
                case 1:
                    MD = MatVec.get_New_Double_Vector(n, MadOldDist);
                    break;
                case 2:
                    MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, mixV, dataMatrix, S, out MahaOK);
                    break;
                case 3:
                    MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, mixV, dataMatrix, S, out MahaOK);
                    break;
                case 4:
                    MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, mixV, dataMatrix, S, out MahaOK);
                    break;
                case 5:
                    MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, qV, dataMatrix, S, out MahaOK);
                    break;
                default:
                    MD = null;
                    break;
            }
            MadOldDist = MatVec.get_New_Double_Vector(n, MD);
            det = double.MaxValue;
            #endregion  // Part 1 & 2 - Get Weights and Evaluate Them
#region PROP - Iterations
            /////////////////////Part 3 - Proportion Iterations ////////////////////
            do {
                j++;
                last_det = det;
                // Proportion weights come from the current distances and the fixed influence value
                // on every pass.
                wts = Mah.get_MD_PROP_Weights(n, Influence_Value, MD);
                mV = MatVec.get_Weighted_Mean_Vector(n, p, wts, dataMatrix);
                S = MatVec.get_Weighted_Covariance_Matrix(n, p, wts, dataMatrix);
                det = MatVec.calc_Determinant(S);
                MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, mV, dataMatrix, S, out MahaOK);
                if (MahaOK) {
                    WhyFailed = "Weighted Covariance Matrix is Singular at iteration #" + j;
                    return null;
                }
                // A determinant below 0.1 keeps iterating until NumbIter; otherwise a change under
                // 1.0E-8 stops.
                if (Math.Abs(det) < .1) {
                    done = false;   // get stuck usually with det = 0.0
                }
                else if (Math.Abs(det - last_det) < 1.0E-8) {
                    done = true;
                }
                if (j >= NumbIter) {
                    done = true;
                }
            }
            while (!done);
            // A null vector without the singular flag is reported here and still returned as null.
            if (MD == null) {
                WhyFailed = "Failed in calculating PROP Mahalanobis Distances";
            }
			return MD;
#endregion  // PROP - Iterations
		}

        /// <summary>
        /// This method calculates a multivariate minimum covariance determinant (MCD)
        /// outlier method.
        /// </summary>
        /// <param name="n">number of rows</param>
        /// <param name="p">number of columns</param>
        /// <param name="ppCode">Int; point process code for PP rated method (1, 2 or 3)</param>
        /// <param name="nSets">number of sets integer value</param>
        /// <param name="nBest">number of best sets integer value</param>
        /// <param name="ElemFlag">bool; elemental set flag</param>
        /// <param name="H_Flag">bool; hold flag</param>
        /// <param name="Pct_Flag">bool; percentage flag, true when percentage specified selected</param>
        /// <param name="UserFlag">bool; user specified number of sets and best sets</param>
        /// <param name="Percent">double; user percentage value</param>
        /// <param name="dataMatrix">double[,]</param>
        /// <param name="WhyFailed">string, why function would fail</param>
        /// <returns>double[]</returns>
        public static double[] get_MCD_Mahalanobis_Distances(int n, int p, int ppCode, 
            int nSets, int nBest, bool ElemFlag, bool H_Flag, bool Pct_Flag, bool UserFlag,
            double Percent, double[,] dataMatrix, out string WhyFailed)
        {
            // Finds an MCD subset, scales its covariance, and weights rows by the scaled
            // distances. It then returns distances from the weighted mean and covariance of those
            // weights. Both the raw MCD matrix and the final weighted matrix must have eigenvalues
            // between 1.0E-20 and 1.0E+20.
            int i;
#region Declare default or initial values
            bool SingularFlag = false;
            int[] H_MCD;
            // Chi quantile sized by p alone.
            double H_Chi_Quantile = MCD.calc_MCD_Chi_Quantile(p);
            double[] MD;
            double[] wts;
            double[,] MCD_Scaled_S;
            MatVec.get_Mahalanobis_Distances_Vector(n, p, dataMatrix, out SingularFlag);
            double[] md_MCD_Scaled = null;
            double[,] MCD_S = null;
            double[] x_1_MCD = MatVec.get_Mean_Vector(n, p, dataMatrix);
            // The classical covariance is formed before the input checks. Its singular flag is
            // only acted on after those checks pass.
            double[,] Varcov = MatVec.get_Covariance_S_Matrix(n, p, dataMatrix, out SingularFlag);
            double det = MatVec.calc_Determinant(Varcov);
            WhyFailed = "";
#endregion  // Declare default or initial values
#region Manage Errors
            if (MTest.matrix_Contains_Unequal_Columns(n, p, dataMatrix)) {
                WhyFailed = "Selected Variables have different number of observations!";
                return null;
            }
            if (MTest.is_Not_Valid_Matrix_Data(n, p, dataMatrix)) {
                WhyFailed = "One or More Variable(s) have missing observations (NoObs)!";
                return null;
            }
            // Must EXIST
            if (n < 4) {
                WhyFailed = "Not enough Observations!";
                return null;
            }
            double aSd;
            double[] vector, sdCheckVector;
            int ndV, DV; 
            for (i = 0; i < p; i++) {
                vector = MatVec.get_Column_From_Matrix(n, p, i, dataMatrix);
                sdCheckVector = ProUCL.ScoutFix(vector);
                ndV = sdCheckVector.Length;
                DV = GStat.calc_Distinct_Count(ndV, sdCheckVector);
                if (DV < 2) {
                    WhyFailed = "A column of the selected data has no variance!";
                    return null;
                }
                aSd = GStat.calc_Standard_Deviation(ndV, sdCheckVector);
                if (aSd < 1.0E-10) {
                    WhyFailed = "Standard Deviation of a column is too small";
                    return null;
                }
            }
            // This flag comes from the classical covariance call above, so a singular classical
            // matrix is reported only after the data checks succeed.
            if (SingularFlag) {
                WhyFailed = "The classical covariance S matrix has become singular.";
                return null;
            }
#endregion  // Manage Errors
            double[] another_one = Eigen.get_Symmetric_Eigen_Values_For_Display(p, Varcov);
            // Without a user choice, 500 sets and 10 best sets are used, overriding the arguments
            // passed in.
            if (UserFlag == false) {
                nBest = 10;
                nSets = 500; 
            }
            double Best_Subset_Value;
            // Outputs the best subset value, the MCD center, its covariance and the subset indexes
            // H_MCD. The center replaces the classical mean stored in x_1_MCD.
            MCD.Minimum_Covariance_Determinant(n, p, nSets, nBest, ppCode, Pct_Flag, Percent,
                dataMatrix, out Best_Subset_Value, out x_1_MCD, out MCD_S, out H_MCD);
            // Subset size passed to LMS.calc_Choose: p + 1, or the MCD subset length for ppCode 2.
            i = p + 1;
            if (ppCode == 2) {          // for PP2
                i = H_MCD.Length; 
            }
            if (ppCode == 3 && p < 10) {   // for PP3
                LMS.calc_Choose(n, i); 
            }
            LMS.calc_Choose(n, i);
            another_one = Eigen.get_Symmetric_Eigen_Values_For_Display(p, Varcov);
            int length = H_MCD.Length;
            MatVec.get_Ordered_Vector(length, H_MCD);
            det = MatVec.calc_Determinant(MCD_S);
            // A near-zero determinant only sets a message and does not stop the call, so a
            // successful result can still carry this text in WhyFailed.
            if (det < 1.0E-30) {
                WhyFailed = "The determinant of the MCD covariance matrix using the selected options is " +
                    SForm.get_String(true, det) + " which is almost zero.";
            }
            double[] eigen = Eigen.get_Symmetric_Eigen_Values_For_Display(p, MCD_S);
            double mineigen = GStat.calc_Minimum(p, eigen);
            double maxeigen = GStat.calc_Maximum(p, eigen);
            // An MCD eigenvalue below 1.0E-20 or above 1.0E+20 ends the call with null and the
            // offending value in the message.
            if (mineigen < 1.0E-20) {
                WhyFailed = "The lowest Eigenvalue of the MCD covariance matrix using the selected options is " +
                    SForm.get_String(true, mineigen).Trim() + " which is very small (almost zero).";
                return null;
            }
            if (maxeigen > 1.0E+20) {
                WhyFailed = "The Largest Eigenvalue of the MCD covariance matrix using the selected options is " +
                    SForm.get_String(true, maxeigen).Trim() + " which is very large.";
                return null;
            }

            double alpha, consistency_factor;
            // Rescales the MCD covariance using the data and the MCD center. The alpha and
            // consistency factor outputs are not used further here.
            MCD_Scaled_S = MCD.get_Scaled_MCD_S_Matrix(n, p, x_1_MCD, MCD_S, dataMatrix, out alpha, out consistency_factor);
            double scaled_det = MatVec.calc_Determinant(MCD_Scaled_S);
            another_one = Eigen.get_Symmetric_Eigen_Values_For_Display(p, MCD_Scaled_S);

            md_MCD_Scaled = MatVec.get_Mahalanobis_Distances_Vector(n, p, x_1_MCD,
                dataMatrix, MCD_Scaled_S, out SingularFlag);
            // Weights come from distances measured against the scaled MCD covariance around the
            // MCD center.
            wts = MCD.get_MCD_Weights(n, p, md_MCD_Scaled);
            double[] x_1_WMCD = MatVec.get_Weighted_Mean_Vector(n, p, wts, dataMatrix);

            // COVARNCE S W_MCD
            double[,] Weighted_Covariance_Matrix = MatVec.get_Weighted_Covariance_Matrix(n, p, wts, dataMatrix);

            another_one = Eigen.get_Symmetric_Eigen_Values_For_Display(p, Weighted_Covariance_Matrix);
            mineigen = GStat.calc_Minimum(p, another_one);
            maxeigen = GStat.calc_Maximum(p, another_one);
            // The weighted covariance gets the same eigenvalue bounds as the MCD matrix before it
            // is used for distances.
            if (mineigen < 1.0E-20) {
                WhyFailed = "The lowest Eigenvalue of the weighted covariance matrix using the selected options is " +
                    SForm.get_String(true, mineigen).Trim() + " which is very small (almost zero).";
                return null;
            }
            if (maxeigen > 1.0E+20) {
                WhyFailed = "The Largest Eigenvalue of the weighted covariance matrix using the selected options is " +
                    SForm.get_String(true, maxeigen).Trim() + " which is very large.";
                return null;
            }
            MD = MatVec.get_Mahalanobis_Distances_Vector(n, p, x_1_WMCD, dataMatrix,
                    Weighted_Covariance_Matrix, out SingularFlag);
            // A singular weighted covariance during the final distances ends the call with null.
            if (SingularFlag) {
                WhyFailed = "Weighted Covariance S Matrix was Singular!";
                return null;
            }
            if (MD == null) {
                WhyFailed = "Failed in calculating MCD Mahalanobis Distances";
            }
            // The distances are measured from the weighted MCD mean and covariance. WhyFailed may
            // still hold the determinant warning.
            return MD;
        }
        public MOut()
        {
        }
	}
}
