/*
 * Static routines for ordinary, weighted and robust regression over data stored as double[row,
 * column], with rows as observations. The Leverage_* methods estimate a starting centre and
 * scatter (classical, median based, OKG, KG or MCD). Each turns the Mahalanobis distances of the
 * rows into weights, using one of five schemes picked by a code, then re-estimates a weighted mean
 * and covariance until the determinant settles. Drivers such as Robust_Regression_Line and the
 * get_Iterative_* methods start from those weights and fit weighted least squares by scaling X and
 * Y with a square-root weight matrix and inverting XᵀX through NMath LU factorization. They then
 * reweight rows from scaled residual distances for a fixed number of iterations. The remaining
 * methods build design matrices, ANOVA tables, t and p values, VIF, diagnostics and 400-point
 * confidence and prediction band curves; results come back as arrays and out parameters, and no
 * state is kept between calls.
 */
using System;

using CenterSpace.NMath.Core;
using CenterSpace.NMath.Stats;
using CenterSpace.NMath.Matrix;

namespace ScoutLib  {
    /// <summary>
    /// All members are static and the class has no fields. n is the row count; pp usually counts
    /// the intercept plus the predictors, so pp = p + 1 once get_X_Matrix has added the column of
    /// ones.
    /// </summary>
    public class REG {

	/// <summary>
	/// Copies column col of the first n rows into a new vector; for col = 2 the result is
	/// data[0,2], data[1,2], and so on.
	/// </summary>
	public static double[] get_Y_Vector(int n, int p, int col, double[,] data) {
	    int i;
	    double[] Y = new double[n];
	    for (i = 0; i < n; i++) {
		Y[i] = data[i, col];
	    }
	    return Y;
	}

	/// <summary>
	/// Returns a copy of data without column col, with the other columns kept in order; jj only
	/// advances when a column is copied. With p = 4 and col = 1, source columns 0, 2 and 3 land in
	/// columns 0, 1 and 2. col must lie in 0..p-1, otherwise the p-1 wide result is too narrow and
	/// indexing throws.
	/// </summary>
	public static double[,] get_Data_Minus_Y_Matrix(int n, int p, int col, double[,] data) {
	    int i, j, jj;
	    double[,] new_data = new double[n, p-1];
	    for (i = 0; i < n; i++) {
		jj = 0;
		for (j = 0; j < p; j++) {
		    if (j != col)
			new_data[i, jj++] = data[i, j];
		}
	    }
	    return new_data;
	}

	/// <summary>
	/// Builds the design matrix by putting a column of ones (the intercept) in front of the p data
	/// columns, giving n by p+1. The row [3, 5] becomes [1, 3, 5].
	/// </summary>
	public static double[,] get_X_Matrix(int n, int p, double[,] data) {
	    int i, j, jj;
	    double[,] X = new double[n, p + 1];
	    for (i = 0; i < n; i++) {
		X[i, 0] = 1.0;
		jj = 1;
		for (j = 0; j < p; j++) {
		    X[i, jj++] = data[i, j];
		}
	    }
	    return X;
	}
	/// <summary>
	/// Quadratic design with intercept, one row [1, x, x²] per value; x = 3 gives [1, 3, 9].
	/// </summary>
	public static double[,] get_Quadratic_X_Matrix(int n, double[] Xdata){
	    int i;
	    double[,] X = new double[n, 3];
	    for (i = 0; i < n; i++) {
		X[i, 0] = 1.0;
		X[i, 1] = Xdata[i];
		X[i, 2] = Xdata[i] * Xdata[i];
	    }
	    return X;
	}
	/// <summary>
	/// Cubic design with intercept, one row [1, x, x², x³] per value; x = 2 gives [1, 2, 4, 8].
	/// </summary>
	public static double[,] get_Cubic_X_Matrix(int n, double[] Xdata){
	    int i;
	    double[,] X = new double[n, 4];
	    for (i = 0; i < n; i++) {
		X[i, 0] = 1.0;
		X[i, 1] = Xdata[i];
		X[i, 2] = Xdata[i] * Xdata[i];
		X[i, 3] = Xdata[i] * Xdata[i] * Xdata[i];
	    }
	    return X;
	}
	/// <summary>
	/// Quadratic terms without the intercept column, [x, x²], so get_X_Matrix can add the ones
	/// afterwards.
	/// </summary>
	public static double[,] get_Quadratic_Matrix(int n, double[] Xdata) {
	    int i;
	    double[,] X = new double[n, 2];
	    for (i = 0; i < n; i++) {
		X[i, 0] = Xdata[i];
		X[i, 1] = Xdata[i] * Xdata[i];
	    }
	    return X;
	}
	/// <summary>
	/// Cubic terms without intercept, [x, x², x³]; x = 2 gives [2, 4, 8].
	/// </summary>
	public static double[,] get_Cubic_Matrix(int n, double[] Xdata) {
	    int i;
	    double[,] X = new double[n, 3];
	    for (i = 0; i < n; i++) {
		X[i, 0] = Xdata[i];
		X[i, 1] = Xdata[i] * Xdata[i];
		X[i, 2] = Xdata[i] * Xdata[i] * Xdata[i];
	    }
	    return X;
	}

	/// <summary>
	/// Iteratively reweighted classical location and scatter. Starting from unit weights, each pass
	/// computes the weighted mean and covariance, the Mahalanobis distance of every row, and new
	/// weights chosen by MW_Code (1 classical cutoff, 2 PROP, 3 Huber, 4 biweight, 5 MVT). It stops
	/// after 20 passes or when the determinant changes by less than 1e-8. On return det and dist
	/// belong to the last pass, and wts holds the weights computed from that pass's distances.
	/// </summary>
	public static void Leverage_Classical(int n, int p,
                                              int MW_Code, 
                                              bool Beta_Flag, 
                                              double DistAlpha,
                                              double Tuning_Constant,
                                              double Trim_Percent,
                                              double[,] data_Matrix,
					      out double det,
                                              out double[] wts,
                                              out double[] dist,
					      out bool SingularFlag) {
	    int i, j, k;
            // Cutoff for the PROP and Huber schemes, taken from Calc.D0_Beta or Calc.D0_Chi
            // according to Beta_Flag; it stays fixed across passes.
            double p_val;
	    // Starting at MaxValue makes the first convergence test fail, so at least two passes run
	    // unless a singular covariance returns early.
	    double last = double.MaxValue;
	    // Read only by the classical 0/1 weights (MW_Code 1).
	    double max_MD = Calc.D2_Cutoff_Max(n, p, DistAlpha);
	    double[] mvec;
            double[] dvec = new double[p];
                                              
	    // All rows start with weight 1, so the first pass uses the plain mean and covariance.
	    SingularFlag = false;
            wts = new double[n];
            for (i = 0; i < n; i++) {
                wts[i] = 1.0;
            }

            if (Beta_Flag) {
                p_val = Calc.D0_Beta(n, p, DistAlpha);
            }
            else {
                p_val = Calc.D0_Chi(n, p, DistAlpha);
            }

            // The out parameters det and dist get values before the loop because the method can
            // return from inside it.
            det = double.MinValue;
            dist = new double[n];
	    for (k = 0; k < 20; k++) {
                mvec = MatVec.get_Weighted_Mean_Vector(n, p, wts, data_Matrix);
                double[,] Cov = MatVec.get_Weighted_Covariance_Matrix(n, p, wts,
                    data_Matrix);
                // The determinant is the convergence measure for the loop, taken from this pass's
                // covariance.
                det = MatVec.calc_Determinant(Cov);
                double[,] invCov = 
                    MatVec.get_Inverse_Covariance_S_Matrix(p, Cov,
                    out SingularFlag);
                // A singular covariance ends the method at once: wts still holds the previous
                // pass's weights and dist the previous distances, which are all zeros if this
                // happens on the first pass.
                if (SingularFlag) {
                    return;
                }

	        // dvec is reused as a one-row buffer for each observation.
	        for (i = 0; i < n; i++) {
                    for (j = 0; j < p; j++) {
                        dvec[j] = data_Matrix[i, j];
                    }
                    dist[i] = MatVec.get_Mahalanobis_Distance(p, mvec, dvec, invCov);
                }

		// An MW_Code outside 1 to 5 leaves wts unchanged, so with unit weights the determinant
		// repeats and the loop stops on the second pass.
		switch (MW_Code) {
	            case 1:
                        wts = REG.get_Outlier_Classical_Weights(n, max_MD, dist);
	                break;
	            case 2:
                        wts = REG.get_Outlier_PROP_Weights(n, p_val, dist);
	                break;
	            case 3:
                        wts = REG.get_Outlier_Huber_Weights(n, p_val, dist);
	                break;
	            case 4:
                        wts = REG.get_Outlier_Biweight_Weights(n, 
                            Tuning_Constant, dist);
	                break;
	            case 5:
                        wts = REG.get_Outlier_MVT_Weights(n, 
                            Trim_Percent, dist);
	                break;
                }
		// The tolerance is absolute: with last = 2.50000000 and det = 2.500000005 the difference
		// is 5e-9 and the loop ends.
		if (Math.Abs(last - det) < 0.00000001)
		    break;
		last = det;
	    }
	    return;
	}

	/// <summary>
	/// Weight 1 for MD ≤ d0cut; above the cutoff the weight is sqrt(d0cut)·exp(−(sqrt(MD) −
	/// sqrt(d0cut)))/sqrt(MD), which equals 1 at the cutoff and decays exponentially in the root
	/// distance. With d0cut = 4 and MD = 9 the weight is 2·e⁻¹/3 ≈ 0.245.
	/// </summary>
	public static double[] get_Outlier_PROP_Weights(int n, double d0cut, 
                                                        double[] MD) {
	    int i;
            double[] wts = new double[n];

	    for (i = 0; i < n; i++) {
	 	if (MD[i] <= d0cut)
		    wts[i] = 1.0;
		else
		    wts[i] = Math.Sqrt(d0cut) *
 	    	    Math.Exp(-(Math.Sqrt(MD[i]) - Math.Sqrt(d0cut))) / Math.Sqrt(MD[i]);

	    }
	    return wts;
	}

	/// <summary>
	/// Hard 0/1 weights: a row keeps weight 1 only if its distance is at most Max_MD. A NaN
	/// distance fails the comparison and gets 0.
	/// </summary>
	public static double[] get_Outlier_Classical_Weights(int n, 
                                               double Max_MD, double[] MD) {
	    int i;
            double[] weights = new double[n];
	    for (i = 0; i < n; i++) {
		if (MD[i] <= Max_MD)
                    weights[i] = 1.0;
		else
		    weights[i] = 0.0;
	    }
	    return weights;
	}

	/// <summary>
	/// Biweight on the distances scaled by Tuning_Constant times the median of their absolute
	/// deviations from the median: u = RDist/(c·mad), weight (1 − u²)² when |u| ≤ 1, else 0. u =
	/// 0.5 gives 0.5625. If at least half the distances equal the median, mad is 0, u becomes
	/// infinite or NaN, and those rows get weight 0.
	/// </summary>
	public static double[] get_Outlier_Biweight_Weights(int n, 
                                               double Tuning_Constant, 
                                               double[] RDist) {
	    int i;
	    double med, mad;
	    double[] uvec = new double[n];
	    double[] absvec = new double[n];
	    double[] wts = new double[n];

	    med = GStat.calc_Median(n, RDist);
	    for (i = 0; i < n; i++) {
	 	absvec[i] = Math.Abs(RDist[i] - med);
	    }
	    mad = GStat.calc_Median(n, absvec);
	    for (i = 0; i < n; i++) {
		uvec[i] = RDist[i] / (Tuning_Constant * mad);
	    }
	    for (i = 0; i < n; i++) {
		wts[i] = 0.0;
		if (Math.Abs(uvec[i]) <= 1)
		    wts[i] = Math.Pow(1 - Math.Pow(uvec[i], 2), 2);
	    }
	    return wts;
	}

	/// <summary>
	/// Keeps weight 1 for the nnew smallest distances, with nnew from MOut.calc_Trim_New_Number,
	/// and 0 for the rest. Distances are sorted together with their row indices, the ones and zeros
	/// are laid out in sorted order, and Sort.IndexDataSort reorders the weights by the carried
	/// indices. Distances [5, 1, 3] with nnew = 2 give weights [0, 1, 1].
	/// </summary>
	public static double[] get_Outlier_MVT_Weights(int n, 
                                               double Trim_Percent, 
                                               double[] RDist) {
	    int i;
	    int nnew = MOut.calc_Trim_New_Number(n, Trim_Percent);
	    int[] indvec = new int[n];
	    double[] rankvec = new double[n];
	    double[] wts = new double[n];

	    for (i = 0; i < n; i++) {
	 	if (double.IsNaN(RDist[i])) {
		    // A NaN distance cannot be ranked, so the whole weight vector is abandoned and the
		    // caller receives null.
		    return null;
		}
		rankvec[i] = RDist[i];
		indvec[i] = i;
	    }
	    Sort.DataIndexSort(0, n - 1, rankvec, indvec);
	    for (i = 0; i < nnew; i++) {
		wts[i] = 1.0;
	    }
	    for (; i < n; i++) {
		wts[i] = 0.0;
	    }
	    Sort.IndexDataSort(0, n - 1, indvec, wts);
	    return wts;
	}

	/// <summary>
	/// Weight 1 up to d0cut, then sqrt(d0cut/MD), so the weight is continuous at the cutoff and
	/// falls off as the inverse root of the distance; d0cut = 4 and MD = 16 give 0.5.
	/// </summary>
	public static double[] get_Outlier_Huber_Weights(int n, 
                                               double d0cut, double[] MD) {
	    int i;
            double[] wts = new double[n];
	    for (i = 0; i < n; i++) {
	 	if (MD[i] <= d0cut)
		    wts[i] = 1.0;
		else
  		    wts[i] = Math.Sqrt(d0cut) / Math.Sqrt(MD[i]);
	    }
	    return wts;
	}

	/// <summary>
	/// Robust start followed by reweighting. The starting scatter is the sample covariance with
	/// each diagonal entry replaced by the square of the per-column value from
	/// MatVec.get_MAD06745_Vector, and the starting centre is the column median vector. One round
	/// of weights from those distances seeds up to 19 further weighted passes, as in
	/// Leverage_Classical. pd_Flag is Eigen.is_Positive_Definite applied to the eigenvalues of the
	/// starting scatter.
	/// </summary>
	public static void Leverage_MAD_Median(int n, int p,
                                               int MW_Code, 
                                               double DistAlpha,
                                               double Tuning_Constant,
                                               double Trim_Percent,
                                               double[,] data_Matrix,
					       out bool pd_Flag, 
					       out double det,
                                               out double[] wts,
                                               out double[] dist,
					       out bool SingularFlag) {
	    int i, j, k;
	    // dn starts as n but becomes the sum of the first-round weights before the loop, so the
	    // PROP and Huber cutoff used in the passes follows the effective sample size.
	    double dn = n;
	    double d0cut = calc_D0cut(DistAlpha, dn, p);
	    double max_MD = Calc.D2_Cutoff_Max(n, p, DistAlpha);
	    double last = double.MaxValue;
	    double[] eigenvector;
	    double[] mvec;
	    double[] madvec;
            double[] dvec = new double[p];
                                              
            wts = new double[n];
            for (i = 0; i < n; i++) {
                wts[i] = 1.0;
            }

            madvec = MatVec.get_MAD06745_Vector(n, p, data_Matrix);

	    double[,] Cov = MatVec.get_Covariance_S_Matrix(n, p, 
                                               data_Matrix, out SingularFlag);
            // Only the diagonal is replaced and the off-diagonal covariances stay as computed;
            // column values 1.5 and 2 put 2.25 and 4 on the diagonal.
            for (i = 0; i < p; i++) {
                Cov[i, i] = Math.Pow(madvec[i], 2.0);
            }
            // This det only describes the starting matrix; it is reset before the loop.
            det = MatVec.calc_Determinant(Cov);

            // Positive definiteness is checked on the modified matrix, because replacing the
            // diagonal of a covariance matrix can make it lose that property.
            eigenvector = Eigen.get_Symmetric_Eigen_Values_For_Calculations(p, Cov);
            pd_Flag = Eigen.is_Positive_Definite(p, eigenvector);

            // The centre is the per-column median rather than a mean.
            mvec = MatVec.get_Median_Vector(n, p, data_Matrix);

            // SingularFlag from the covariance call is replaced by the result of this inversion.
            double[,] invCov = MatVec.get_Inverse_Covariance_S_Matrix(p, Cov,
                                out SingularFlag);

            dist = new double[n];
	    for (i = 0; i < n; i++) {
		for (j = 0; j < p; j++) {
		    dvec[j] = data_Matrix[i, j];
		}
		dist[i] = MatVec.get_Mahalanobis_Distance(p, mvec, dvec, invCov);
            }

            // Same five schemes as Leverage_Classical, except that PROP and Huber take d0cut from
            // calc_D0cut instead of a Beta- or chi-based value.
            switch (MW_Code) {
	        case 1:
                    wts = REG.get_Outlier_Classical_Weights(n, max_MD, dist);
	            break;
	        case 2:
                    wts = REG.get_Outlier_PROP_Weights(n, d0cut, dist);
	            break;
	        case 3:
                    wts = REG.get_Outlier_Huber_Weights(n, d0cut, dist);
	            break;
	        case 4:
                    wts = REG.get_Outlier_Biweight_Weights(n, 
                        Tuning_Constant, dist);
	            break;
	        case 5:
                    wts = REG.get_Outlier_MVT_Weights(n, Trim_Percent, dist);
	            break;
            }

            // The cutoff is recomputed from the weight sum; with n = 50 and weights summing to
            // 42.3, calc_D0cut runs with wsum = 42.3. It is not updated again inside the loop.
            dn = calc_Weights_Sum(n, wts);
            d0cut = calc_D0cut(DistAlpha, dn, p);
            // Reset so that the first determinant in the loop is compared with MaxValue rather
            // than with the robust start.
            det = double.MinValue;
	    // k starts at 1, so at most 19 weighted passes follow the robust start.
	    for (k = 1; k < 20; k++) {
                mvec = MatVec.get_Weighted_Mean_Vector(n, p, wts, data_Matrix);
                Cov = MatVec.get_Weighted_Covariance_Matrix(n, p, wts,
                    data_Matrix);
                det = MatVec.calc_Determinant(Cov);
                // A singular inverse does not stop this loop; SingularFlag ends as the result of
                // the latest inversion.
                invCov = 
                    MatVec.get_Inverse_Covariance_S_Matrix(p, Cov,
                    out SingularFlag);
	        for (i = 0; i < n; i++) {
                    for (j = 0; j < p; j++) {
                        dvec[j] = data_Matrix[i, j];
                    }
                    dist[i] = MatVec.get_Mahalanobis_Distance(
                        p, mvec, dvec, invCov);
                }

		switch (MW_Code) {
	            case 1:
                        wts = get_Outlier_Classical_Weights(n, max_MD, dist);
	                break;
	            case 2:
                        wts = get_Outlier_PROP_Weights(n, d0cut, dist);
	                break;
	            case 3:
                        wts = get_Outlier_Huber_Weights(n, d0cut, dist);
	                break;
	            case 4:
                        wts = get_Outlier_Biweight_Weights(n, 
                            Tuning_Constant, dist);
	                break;
	            case 5:
                        wts = get_Outlier_MVT_Weights(n, 
                            Trim_Percent, dist);
	                break;
                }
		// Tolerance of 1e-4, looser than the 1e-8 used by Leverage_Classical.
		if (Math.Abs(last - det) < 0.0001)
		    break;
		last = det;
	    }
	    return;
	}

	/// <summary>
	/// Same scheme as Leverage_MAD_Median, but the starting centre and scatter come from
	/// OKG.OKG_Robust, which also sets IQR_Fix.
	/// </summary>
	public static void Leverage_OKG(int n, int p,
                                        int MW_Code, 
                                        double DistAlpha,
                                        double Tuning_Constant,
                                        double Trim_Percent,
                                        double[,] data_Matrix,
					out bool IQR_Fix, 
					out double det,
                                        out double[] wts,
                                        out double[] dist,
					out bool SingularFlag) {
	    int i, j, k;
	    double dn = n;
	    double d0cut = calc_D0cut(DistAlpha, dn, p);
	    double max_MD = Calc.D2_Cutoff_Max(n, p, DistAlpha);
	    double last = double.MaxValue;
	    double[] mvec;
            double[] dvec = new double[p];
                                              
            wts = new double[n];
            for (i = 0; i < n; i++) {
                wts[i] = 1.0;
            }

	    double[,] Cov;
	    // SingularFlag reported by OKG_Robust is overwritten by the inversion that follows.
	    OKG.OKG_Robust(n, p, data_Matrix, 
		           out mvec, out Cov, out IQR_Fix, out SingularFlag);
            double[,] invCov = MatVec.get_Inverse_Covariance_S_Matrix(p, Cov,
                                out SingularFlag);

            dist = new double[n];
	    for (i = 0; i < n; i++) {
		for (j = 0; j < p; j++) {
		    dvec[j] = data_Matrix[i, j];
		}
		dist[i] = MatVec.get_Mahalanobis_Distance(p, mvec, dvec, invCov);
            }

            switch (MW_Code) {
	        case 1:
                    wts = get_Outlier_Classical_Weights(n, max_MD, dist);
	            break;
	        case 2:
                    wts = get_Outlier_PROP_Weights(n, d0cut, dist);
	            break;
	        case 3:
                    wts = get_Outlier_Huber_Weights(n, d0cut, dist);
	            break;
	        case 4:
                    wts = get_Outlier_Biweight_Weights(n, Tuning_Constant, dist);
	            break;
	        case 5:
                    wts = get_Outlier_MVT_Weights(n, Trim_Percent, dist);
	            break;
            }

            // Effective sample size for the cutoff, as in Leverage_MAD_Median.
            dn = calc_Weights_Sum(n, wts);
            d0cut = calc_D0cut(DistAlpha, dn, p);
            det = double.MinValue;
	    // Up to 19 passes, with the same 1e-4 determinant test as the other robust variants.
	    for (k = 1; k < 20; k++) {
                mvec = MatVec.get_Weighted_Mean_Vector(n, p, wts, data_Matrix);
                Cov = MatVec.get_Weighted_Covariance_Matrix(n, p, wts,
                    data_Matrix);
                det = MatVec.calc_Determinant(Cov);
                invCov = 
                    MatVec.get_Inverse_Covariance_S_Matrix(p, Cov,
                    out SingularFlag);
	        for (i = 0; i < n; i++) {
                    for (j = 0; j < p; j++) {
                        dvec[j] = data_Matrix[i, j];
                    }
                    dist[i] = MatVec.get_Mahalanobis_Distance(p, mvec, dvec, invCov);
                }

		switch (MW_Code) {
	            case 1:
                        wts = get_Outlier_Classical_Weights(n, max_MD, dist);
	                break;
	            case 2:
                        wts = get_Outlier_PROP_Weights(n, d0cut, dist);
	                break;
	            case 3:
                        wts = get_Outlier_Huber_Weights(n, d0cut, dist);
	                break;
	            case 4:
                        wts = get_Outlier_Biweight_Weights(n, Tuning_Constant, dist);
	                break;
	            case 5:
                        wts = get_Outlier_MVT_Weights(n, Trim_Percent, dist);
	                break;
                }
		if (Math.Abs(last - det) < 0.0001)
		    break;
		last = det;
	    }
	    return;
	}

	/// <summary>
	/// Starts from the column medians and the scatter from OKG.get_KG_S_Matrix, reports positive
	/// definiteness of that scatter in pd_Flag, then reweights like the other robust variants.
	/// </summary>
	public static void Leverage_KG(int n, int p,
                                        int MW_Code, 
                                        double DistAlpha,
                                        double Tuning_Constant,
                                        double Trim_Percent,
                                        double[,] data_Matrix,
					out bool pd_Flag,
					out bool IQR_Fix, 
					out double det,
                                        out double[] wts,
                                        out double[] dist,
					out bool SingularFlag) {
	    int i, j, k;
	    double dn = n;
	    double d0cut = calc_D0cut(DistAlpha, dn, p);
	    double max_MD = Calc.D2_Cutoff_Max(n, p, DistAlpha);
	    double last = double.MaxValue;
	    double[] mvec;
            double[] dvec = new double[p];
                                              
            wts = new double[n];
            for (i = 0; i < n; i++) {
                wts[i] = 1.0;
            }

            // Median centre paired with the KG scatter for the starting distances.
            mvec = MatVec.get_Median_Vector(n, p, data_Matrix);
	    double[,] Cov = OKG.get_KG_S_Matrix(n, p, 
		                  data_Matrix, out IQR_Fix);
	    double[] eigenvector;
            // Eigenvalues of the starting scatter feed the positive-definiteness check.
            eigenvector = Eigen.get_Symmetric_Eigen_Values_For_Calculations(p, Cov);
            pd_Flag = Eigen.is_Positive_Definite(p, eigenvector);
            double[,] invCov = MatVec.get_Inverse_Covariance_S_Matrix(p, Cov,
                                out SingularFlag);

            dist = new double[n];
	    for (i = 0; i < n; i++) {
		for (j = 0; j < p; j++) {
		    dvec[j] = data_Matrix[i, j];
		}
		dist[i] = MatVec.get_Mahalanobis_Distance(p, mvec, dvec, invCov);
            }

            switch (MW_Code) {
	        case 1:
                    wts = get_Outlier_Classical_Weights(n, max_MD, dist);
	            break;
	        case 2:
                    wts = get_Outlier_PROP_Weights(n, d0cut, dist);
	            break;
	        case 3:
                    wts = get_Outlier_Huber_Weights(n, d0cut, dist);
	            break;
	        case 4:
                    wts = get_Outlier_Biweight_Weights(n, Tuning_Constant, dist);
	            break;
	        case 5:
                    wts = get_Outlier_MVT_Weights(n, Trim_Percent, dist);
	            break;
            }

            // Cutoff recomputed once from the first-round weight sum.
            dn = calc_Weights_Sum(n, wts);
            d0cut = calc_D0cut(DistAlpha, dn, p);
            det = double.MinValue;
	    for (k = 1; k < 20; k++) {
                mvec = MatVec.get_Weighted_Mean_Vector(n, p, wts, data_Matrix);
                Cov = MatVec.get_Weighted_Covariance_Matrix(n, p, wts,
                    data_Matrix);
                det = MatVec.calc_Determinant(Cov);
                invCov = 
                    MatVec.get_Inverse_Covariance_S_Matrix(p, Cov,
                    out SingularFlag);
	        for (i = 0; i < n; i++) {
                    for (j = 0; j < p; j++) {
                        dvec[j] = data_Matrix[i, j];
                    }
                    dist[i] = MatVec.get_Mahalanobis_Distance(p, mvec, dvec, invCov);
                }

		switch (MW_Code) {
	            case 1:
                        wts = get_Outlier_Classical_Weights(n, max_MD, dist);
	                break;
	            case 2:
                        wts = get_Outlier_PROP_Weights(n, d0cut, dist);
	                break;
	            case 3:
                        wts = get_Outlier_Huber_Weights(n, d0cut, dist);
	                break;
	            case 4:
                        wts = get_Outlier_Biweight_Weights(n, Tuning_Constant, dist);
	                break;
	            case 5:
                        wts = get_Outlier_MVT_Weights(n, Trim_Percent, dist);
	                break;
                }
		if (Math.Abs(last - det) < 0.0001)
		    break;
		last = det;
	    }
	    return;
	}

	/// <summary>
	/// Starts from the centre and scatter returned by MCD.Derive_MCD_Values, then reweights like
	/// the other robust variants.
	/// </summary>
	public static void Leverage_MCD(int n, int p,
                                        int MW_Code, 
                                        double DistAlpha,
                                        double Tuning_Constant,
                                        double Trim_Percent,
                                        double[,] data_Matrix,
					out double det,
                                        out double[] wts,
                                        out double[] dist,
					out bool SingularFlag) {
	    int i, j, k;
	    double dn = n;
	    double d0cut = calc_D0cut(DistAlpha, dn, p);
	    double max_MD = Calc.D2_Cutoff_Max(n, p, DistAlpha);
	    double last = double.MaxValue;
	    double[] mvec;
            double[] dvec = new double[p];
                                              
            wts = new double[n];
            for (i = 0; i < n; i++) {
                wts[i] = 1.0;
            }

	    double[,] Cov;
	    MCD.Derive_MCD_Values(n, p, data_Matrix, out mvec, out Cov);
            double[,] invCov = MatVec.get_Inverse_Covariance_S_Matrix(p, Cov,
                                out SingularFlag);
	    // Unlike the other variants, a singular starting scatter returns at once with det 0 and
	    // dist null; wts has already been filled with ones.
	    if (SingularFlag) {
		det = 0.0;
		dist = null;
		return;
	    }

            dist = new double[n];
	    for (i = 0; i < n; i++) {
		for (j = 0; j < p; j++) {
		    dvec[j] = data_Matrix[i, j];
		}
		dist[i] = MatVec.get_Mahalanobis_Distance(p, mvec, dvec, invCov);
            }

            switch (MW_Code) {
	        case 1:
                    wts = get_Outlier_Classical_Weights(n, max_MD, dist);
	            break;
	        case 2:
                    wts = get_Outlier_PROP_Weights(n, d0cut, dist);
	            break;
	        case 3:
                    wts = get_Outlier_Huber_Weights(n, d0cut, dist);
	            break;
	        case 4:
                    wts = get_Outlier_Biweight_Weights(n, Tuning_Constant, dist);
	            break;
	        case 5:
                    wts = get_Outlier_MVT_Weights(n, Trim_Percent, dist);
	            break;
            }

            // Cutoff recomputed once from the first-round weight sum.
            dn = calc_Weights_Sum(n, wts);
            d0cut = calc_D0cut(DistAlpha, dn, p);
            det = double.MinValue;
	    for (k = 1; k < 20; k++) {
                mvec = MatVec.get_Weighted_Mean_Vector(n, p, wts, data_Matrix);
                Cov = MatVec.get_Weighted_Covariance_Matrix(n, p, wts,
                    data_Matrix);
                det = MatVec.calc_Determinant(Cov);
                invCov = 
                    MatVec.get_Inverse_Covariance_S_Matrix(p, Cov,
                    out SingularFlag);
	        for (i = 0; i < n; i++) {
                    for (j = 0; j < p; j++) {
                        dvec[j] = data_Matrix[i, j];
                    }
                    dist[i] = MatVec.get_Mahalanobis_Distance(p, mvec, dvec, invCov);
                }

		switch (MW_Code) {
	            case 1:
                        wts = get_Outlier_Classical_Weights(n, max_MD, dist);
	                break;
	            case 2:
                        wts = get_Outlier_PROP_Weights(n, d0cut, dist);
	                break;
	            case 3:
                        wts = get_Outlier_Huber_Weights(n, d0cut, dist);
	                break;
	            case 4:
                        wts = get_Outlier_Biweight_Weights(n, Tuning_Constant, dist);
	                break;
	            case 5:
                        wts = get_Outlier_MVT_Weights(n, Trim_Percent, dist);
	                break;
                }
		if (Math.Abs(last - det) < 0.0001)
		    break;
		last = det;
	    }
	    return;
	}

	/// <summary>
	/// n by n identity matrix; the regression drivers use it as the all-ones weight matrix and then
	/// overwrite its diagonal.
	/// </summary>
	public static double[,] get_Identity_Matrix(int n) {
	    int i, j;
	    double[,] mat = new double[n, n];
	    for (i = 0; i < n; i++) {
	    	for (j = 0; j < n; j++) {
		    if (i != j)
			mat[i, j] = 0.0;
 		    else
			mat[i, j] = 1.0;
		}
	    }
	    return mat; 
	}

	/// <summary>
	/// Hat matrix H = X(XᵀX)⁻¹Xᵀ through NMath LU inversion; its diagonal holds the leverages h_ii.
	/// Returns null with SingularFlag set when XᵀX is singular, and null with the flag clear when
	/// X_Matrix is null, so callers must check both.
	/// </summary>
	public static double[,] get_Hat_Matrix(int n, int p, 
			                       double[,] X_Matrix, 
                                               out bool SingularFlag) {
	    SingularFlag = false;
	    if (X_Matrix == null)
		return null;

            DoubleMatrix XDM = new DoubleMatrix(X_Matrix);
            DoubleMatrix XTDM = XDM.Transpose();

            // XᵀX is pp by pp; it is singular when columns are collinear, for example when a
            // constant predictor duplicates the intercept column.
            DoubleMatrix DM = NMathFunctions.Product(XTDM, XDM);

            DoubleLUFact InvertMatrix = new DoubleLUFact(DM);

            if (InvertMatrix.IsSingular) {
                SingularFlag = true;
		return null;
	    }

            DoubleMatrix INVDM = InvertMatrix.Inverse();

            // X·(XᵀX)⁻¹ is formed first (n by pp) and then multiplied by Xᵀ, giving n by n.
            DoubleMatrix D1 = NMathFunctions.Product(XDM, INVDM);
            DoubleMatrix D2 = NMathFunctions.Product(D1, XTDM);

	    // Copies the NMath result back into an n by n array.
	    return MatVec.get_Matrix_Array(n, n, D2);
	}

	/// <summary>
	/// Element-wise square root. On a diagonal weight matrix this yields W^½ with the off-diagonal
	/// zeros unchanged; a negative entry yields NaN.
	/// </summary>
	public static double[,] get_Square_Root_Weights_Matrix(int n, 
			                     double[,] wts) {
	    if (wts == null)
		return null;
	    int i, j;
	    double[,] mat = new double[n, n];
	    for (i = 0; i < n; i++) {
	    	for (j = 0; j < n; j++) {
		    mat[i, j] = Math.Sqrt(wts[i, j]);
		}
	    }
	    return mat; 
	}

	/// <summary>
	/// Builds W^½ straight from a weight vector: zeros everywhere except sqrt(wts[i]) on the
	/// diagonal; weights [4, 1] give diag(2, 1).
	/// </summary>
	public static double[,] get_Square_Root_Diagonal_Matrix_From_Weights_Vector(int n, 
			                     double[] wts) {
	    int i, j;
	    double[,] mat = new double[n, n];
	    for (i = 0; i < n; i++) {
	    	for (j = 0; j < n; j++) {
		    mat[i, j] = 0.0;
		}
		mat[i, i] = Math.Sqrt(wts[i]);
	    }
	    return mat; 
	}

	/// <summary>
	/// Returns W^½·y. Scaling both y and X by W^½ turns ordinary least squares on the scaled data
	/// into weighted least squares, because (W^½X)ᵀ(W^½X) = XᵀWX.
	/// </summary>
	public static double[] get_Weights_Y_Vector(int n, double[] Y_Vector, 
			                     double[,] sqrt_wts) {
	    if (Y_Vector == null || sqrt_wts == null)
		return null;

            DoubleMatrix sqrt_wtsDM = new DoubleMatrix(sqrt_wts);
            DoubleVector YDV = new DoubleVector(Y_Vector);

            DoubleVector PDV = NMathFunctions.Product(sqrt_wtsDM, YDV);

	    return MatVec.get_Vector_Array(n, PDV);
	}

	/// <summary>
	/// Returns W^½·X, n by pp; see get_Weights_Y_Vector for why both sides are scaled.
	/// </summary>
	public static double[,] get_Weights_X_Matrix(int n, int pp,
			                     double[,] sqrt_wts, 
                                             double[,] X_Matrix) {
	    if (sqrt_wts == null || X_Matrix == null)
		return null;

            DoubleMatrix sqrt_wtsDM = new DoubleMatrix(sqrt_wts);
            DoubleMatrix XDM = new DoubleMatrix(X_Matrix);

            DoubleMatrix PDM = NMathFunctions.Product(sqrt_wtsDM, XDM);

	    return MatVec.get_Matrix_Array(n, pp, PDM);
	}

	/// <summary>
	/// Returns (XᵀX)⁻¹ of the given matrix, pp by pp, or null when the LU factorization reports it
	/// singular. For a W^½-scaled X this is (XᵀWX)⁻¹.
	/// </summary>
	public static double[,] get_InverseXX_Transpose_Matrix(int n, int pp, double[,] XW_Matrix) {
            DoubleMatrix XDM = new DoubleMatrix(XW_Matrix);
            DoubleMatrix XTDM = XDM.Transpose();

            DoubleMatrix DM = NMathFunctions.Product(XTDM, XDM);

            DoubleLUFact InvertMatrix = new DoubleLUFact(DM);
            if (InvertMatrix.IsSingular) {
		return null;
	    }

            DoubleMatrix INVDM = InvertMatrix.Inverse();

	    return MatVec.get_Matrix_Array(pp, pp, INVDM);
	}

	/// <summary>
	/// Same computation as get_InverseXX_Transpose_Matrix with a null check added, so a null from
	/// an earlier step passes through as null.
	/// </summary>
	public static double[,] get_Inverse_X_X_Transpose_Matrix(
                         int n, int pp, double[,] XW_Matrix) {

	    if (XW_Matrix == null)
		return null;

            DoubleMatrix XDM = new DoubleMatrix(XW_Matrix);
            DoubleMatrix XTDM = XDM.Transpose();

            DoubleMatrix DM = NMathFunctions.Product(XTDM, XDM);

            DoubleLUFact InvertMatrix = new DoubleLUFact(DM);
            if (InvertMatrix.IsSingular) {
		return null;
	    }

            DoubleMatrix INVDM = InvertMatrix.Inverse();

	    return MatVec.get_Matrix_Array(pp, pp, INVDM);
	}

	/// <summary>
	/// Least-squares coefficients β = (XᵀX)⁻¹Xᵀy from a precomputed inverse; any null input, such
	/// as a singular inverse, gives null. For the points (0,1), (1,3), (2,5) with an intercept
	/// column, β = [1, 2].
	/// </summary>
	public static double[] get_Beta_Vector(int n, int pp, double[] YW_Vector,
			double[,] XW_Matrix, double[,] InvXwtXw) {
	    if (YW_Vector == null || XW_Matrix == null || InvXwtXw == null)
		return null;

            DoubleMatrix XDM = new DoubleMatrix(XW_Matrix);
            DoubleMatrix XTDM = XDM.Transpose();

            DoubleMatrix IDM = new DoubleMatrix(InvXwtXw);

            DoubleVector YDV = new DoubleVector(YW_Vector);

            // (XᵀX)⁻¹Xᵀ is formed first (pp by n) and then applied to y.
            DoubleMatrix DM = NMathFunctions.Product(IDM, XTDM);

            DoubleVector PDV = NMathFunctions.Product(DM, YDV);

	    return MatVec.get_Vector_Array(pp, PDV);
	}

	/// <summary>
	/// Same formula as get_Beta_Vector; given W^½X and W^½y it yields the weighted coefficients
	/// (XᵀWX)⁻¹XᵀWy.
	/// </summary>
	public static double[] get_Weighted_Beta_Vector(int n, int pp,
					    double[] YW_Vector,
                                            double[,] XW_Matrix, 
                                            double[,] InvXwtXw) {
	    if (YW_Vector == null || XW_Matrix == null || InvXwtXw == null)
		return null;

            DoubleMatrix XDM = new DoubleMatrix(XW_Matrix);
            DoubleMatrix XTDM = XDM.Transpose();

            DoubleMatrix IDM = new DoubleMatrix(InvXwtXw);

            DoubleVector YDV = new DoubleVector(YW_Vector);

            DoubleMatrix DM = NMathFunctions.Product(IDM, XTDM);

            DoubleVector PDV = NMathFunctions.Product(DM, YDV);

	    return MatVec.get_Vector_Array(pp, PDV);
	}

	/// <summary>
	/// Fitted values Xβ; pass the unscaled design so the fit is on the original Y scale.
	/// </summary>
	public static double[] get_Y_Hat_Vector(int n, int pp, 
						double[] Beta_Vector,
                                                double[,] X_Matrix) {
	    if (Beta_Vector == null || X_Matrix == null)
		return null;

            DoubleMatrix XDM = new DoubleMatrix(X_Matrix);

            DoubleVector BDV = new DoubleVector(Beta_Vector);
            DoubleVector YDV = NMathFunctions.Product(XDM, BDV);

	    return MatVec.get_Vector_Array(n, YDV);
	}

    /// <summary>
    /// sqrt(1 − SSE/SST) with the sign of Slope (zero counts as positive). SSE = 2 and SST = 8 with
    /// a negative slope give −0.866. SSE above SST gives NaN, and a constant Y (SST = 0) divides by
    /// zero.
    /// </summary>
    public static double calc_R_Value(int n, double Slope, 
                                          double[] Y_Vector, double[] Yhat) {
        double Y_Vector_Mean = GStat.calc_Mean(n, Y_Vector);
        double sse = 0.0;
        double sst = 0.0;
        int i;
        for (i = 0; i < n; i++) {
            sse += Math.Pow((Y_Vector[i] - Yhat[i]), 2.0);
            sst += Math.Pow((Y_Vector[i] - Y_Vector_Mean), 2.0);
        }
        double value = Math.Sqrt(1 - (sse / sst));
        if (Slope >= 0.0)
            return value;
        return -value;
    }


	/// <summary>
	/// Fitted values of a straight line; intercept 1 and slope 2 turn x = 3 into 7.
	/// </summary>
	public static double[] get_Y_Hat_Vector(int n, double Slope, double Intercept, double[] X_Vector) {
	    int i;
	    double[] Y_Hat_Vector = new double[n];
	    for (i = 0; i < n; i++) {
		Y_Hat_Vector[i] = Intercept + (Slope * X_Vector[i]);
	    }
	    return Y_Hat_Vector;
	}

	/// <summary>
	/// Residuals y − ŷ; null if either input is null.
	/// </summary>
	public static double[] get_Residuals_Vector(int n, 
		double[] Y, double[] Yhat) {
	    if (Y == null || Yhat == null)
		return null;

	    int i;
	    double[] ResidVec = new double[n];
	    for (i = 0; i < n; i++) {
		ResidVec[i] = Y[i] - Yhat[i];
	    }
	    return ResidVec;
	}

	/// <summary>
	/// Robust scale estimate: GStat.calc_MAD_6745 of the residuals.
	/// </summary>
	public static double calc_Sigma(int n, double[] Resid) {
	    return GStat.calc_MAD_6745(n, Resid);
	}

	/// <summary>
	/// Weighted residual scale sqrt(Σ w_i r_i² / (Σ w_i − pp)), reading only the diagonal of wts.
	/// Residuals [1, −2, 2], weights [1, 1, 0.5] and pp = 1 give 7/1.5 ≈ 4.667 and a scale of about
	/// 2.16. The result is a standard deviation despite the 2 in the name; null input gives NaN.
	/// </summary>
	public static double calc_Sigma2(int n, int pp, 
                                         double[] Resid, double[,] wts) {
	    if (Resid == null || wts == null)
		return double.NaN;

	    int i;
	    double p, ss, sumweights;
	    ss = sumweights = 0.0;
	    for (i = 0; i < n; i++) {
		ss += wts[i, i] * Math.Pow(Resid[i], 2.0);
		sumweights += wts[i, i];
	    }
	    // If the weight sum does not exceed pp, the denominator is zero or negative and the result
	    // is infinite or NaN.
	    p = sumweights - pp;
	    return Math.Sqrt(ss / p);	    
	}

	/// <summary>
	/// Unweighted residual standard deviation sqrt(SSE/(n − pp)); residuals [1, −1, 2, 0] with pp =
	/// 2 give sqrt(6/2) ≈ 1.73.
	/// </summary>
	public static double calc_Sigma2(int n, int pp, double[] Resid) {
	    int i;
	    double ss = 0.0;
	    for (i = 0; i < n; i++) {
		ss += Math.Pow(Resid[i], 2.0);
	    }
	    return Math.Sqrt(ss / (n - pp));
	}

        /// <summary>
        /// Sum of a weight vector, the effective sample size used by the cutoff formulas. n &lt; 1
        /// or a null vector gives NaN, which makes the cutoffs NaN as well.
        /// </summary>
        public static double calc_Weights_Sum(int n, double[] wts) {
            if (n < 1 || wts == null) 
                return double.NaN;

            int i;
            double sum = 0.0;
            for (i = 0; i < n; i++) {
                sum += wts[i];
            }
            return sum;
        }

        /// <summary>
        /// Sum of the diagonal of a weight matrix. NaN marks a null matrix, and the iterative
        /// drivers test for it to detect a failed weighting step.
        /// </summary>
        public static double calc_Weights_Sum(int n, double[,] wts) {
            if (wts == null) 
                return double.NaN;

            int i;
            double sum = 0.0;
            for (i = 0; i < n; i++) {
                sum += wts[i, i];
            }
            return sum;
        }

	/// <summary>
	/// Σ w_i²; weights [1, 0.5] give 1.25.
	/// </summary>
	public static double calc_Weights_Squared_Sum(int n, double[] wts) {
	    int i;
	    double sum = 0.0;
	    for (i = 0; i < n; i++) {
		sum += wts[i] * wts[i];
	    }
	    return sum;
	}

	/// <summary>
	/// Residual cutoff sqrt((Wsum − pp)(n − pp)·q/n), where q is Calc.invr_beta at 1 − RegDistAlpha
	/// with shapes 0.5 and (Wsum − pp − 1)/2 and their log beta. Unlike the other calc_D0cut
	/// overloads it returns a square root; the drivers compare it with the absolute scaled
	/// residuals from get_Residual_Distance_Vector.
	/// </summary>
	public static double calc_D0cut(int n, int pp,
		                        double Wsum, 
                                        double RegDistAlpha) {
	    if (double.IsNaN(Wsum) || double.IsNaN(RegDistAlpha))
		return double.NaN;

	    double dummy1 = 0.5;
	    double dummy2 = (Wsum - pp - 1.0) / 2.0;
	    double cutoffvalue = (Wsum - pp) * (n - pp) *
		 Calc.invr_beta(1.0 - RegDistAlpha, dummy1, dummy2, Calc.lnbeta(dummy1, dummy2))/n;

	    return Math.Sqrt(cutoffvalue);
	}
	
	/// <summary>
	/// Hard cutoff for scaled residuals, (Wsum − 1)²·B/Wsum, where B is Calc.InverseCumulativeBeta
	/// at (Wsum − α)/Wsum with shapes 0.5 and (Wsum − 2)/2. Wsum = 20 and α = 0.05 pass the
	/// probability 19.95/20 = 0.9975. NaN in either argument gives NaN.
	/// </summary>
	public static double calc_D2max(double Wsum, double Reg_CritAlpha) {
	    if (double.IsNaN(Wsum) || double.IsNaN(Reg_CritAlpha))
		return double.NaN;
	    double dummy1 = 0.5;
	    double dummy2 = (Wsum - 2.0) / 2.0;
            double critvalue = (Wsum - Reg_CritAlpha) / Wsum;
            return ((Wsum - 1.0) * (Wsum - 1.0) * Calc.InverseCumulativeBeta(critvalue, dummy1, dummy2)) / Wsum;
	}

	/// <summary>
	/// Distance cutoff (n − 1)²·q/n, with q from Calc.invr_beta at alpha itself (not 1 − alpha) and
	/// shapes p/2 and (n − p − 1)/2. The value is on the squared-distance scale;
	/// calc_Leverage_D0cutMax takes its square root.
	/// </summary>
	public static double calc_D0cut(int n, int p, double alpha) {
	    double dummy1 = p / 2.0;
	    double dummy2 = (n - p - 1.0) / 2.0;
	    double cutoffvalue = (n - 1.0) * (n - 1.0) * Calc.invr_beta(alpha, dummy1, dummy2, Calc.lnbeta(dummy1, dummy2))/n;
	    return cutoffvalue;
	}

        /// <summary>
        /// Weight-sum form used by the leverage and Huber-distance iterations: wsum replaces n and
        /// the probability is 1 − alpha. wsum = 30 and p = 2 give shapes 1 and 13.5. A NaN weight
        /// sum gives NaN.
        /// </summary>
        public static double calc_D0cut(double alpha, double wsum, int p) {

            if (double.IsNaN(wsum))
                return double.NaN;

	    double dummy1 = p / 2.0;
	    double dummy2 = (wsum - p - 1.0) / 2.0;
	    double cutoffvalue = (wsum - 1.0) * (wsum - 1.0) *
		 Calc.invr_beta(1.0 - alpha, dummy1, dummy2, Calc.lnbeta(dummy1, dummy2))/wsum;
	    return cutoffvalue;
	}

	/// <summary>
	/// Absolute residuals divided by the scale: r = [2, −3] with Sigma2 = 2 gives [1, 1.5]. The
	/// regression weight functions compare these distances with maxcut or d0cut. Null residuals or
	/// a NaN scale give null, and a zero scale gives infinite or NaN distances.
	/// </summary>
	public static double[] get_Residual_Distance_Vector(int n, 
                                           double Sigma2, double[] Resid) {
	    if (Resid == null || double.IsNaN(Sigma2))
		return null;

	    int i;
	    double[] wts = new double[n];
	    for (i = 0; i < n; i++) {
		wts[i] = Math.Abs(Resid[i] / Sigma2);
	    }
	    return wts;
	}

	/// <summary>
	/// Rounds half away from zero by adding or subtracting 0.5 before the truncating int cast: 2.5
	/// → 3, −2.5 → −3, 2.4 → 2.
	/// </summary>
	public static int round(double x) {
            int y;
	    if (x < 0.0) {
		y = (int)(x - 0.5);
	    }
	    else {
		y = (int)(x + 0.5);
	    }
	    return y;
	}

	/// <summary>
	/// Element-wise square roots, which put leverage distances on the same scale as d0cutMax,
	/// itself returned as a square root by calc_Leverage_D0cutMax.
	/// </summary>
	public static double[] get_Leverage_Square_Root_Distances(int n, double[] Distances) {
	    int i;
	    double[] value = new double[n];
	    for (i = 0; i < n; i++) {
		value[i] = Math.Sqrt(Distances[i]);
	    }
	    return value;
	}

	/// <summary>
	/// n by n zero matrix with the vector on its diagonal, with no square root taken, unlike
	/// get_Square_Root_Diagonal_Matrix_From_Weights_Vector.
	/// </summary>
	public static double[,] get_Null_Matrix_With_Inserted_Diagonal(int n, double[] Diagonal_Vector) {
	    int i, j;
	    double[,] newM = new double[n, n];
	    for (i = 0; i < n; i++) {
		for (j = 0; j < n; j++) {
		    newM[i, j] = 0.0;
		}
		newM[i, i] = Diagonal_Vector[i];
	    }
	    return newM;
	}
	/// <summary>
	/// Iterated Huber distances: each pass computes the weighted mean, covariance and distances,
	/// recomputes d0cut from the current weight sum, and sets each weight to 1 within d0cut or
	/// sqrt(d0cut/d) beyond it. Stops after max_Iterations passes or when the determinant changes
	/// by less than 1e-8, and returns the distances of the last pass.
	/// </summary>
	public static double[] get_Robust_Huber_Distance_Vector(int n, int p, 
				int max_Iterations,
				double DistAlpha,
				double[,] data_Matrix) {
	    int i, j, k;
	    bool wflag;
	    double d0cut, det, lastdet, SUM, SUM_SQUARED;
	    lastdet = double.MaxValue;
	    double[] new_wts = new double[n];
	    double[] distvector = new double[n];
	    double[] mvec;
	    double[] data = new double [p];

            for (i = 0; i < n; i++) {
		new_wts[i] = 1.0;
	    }
	    for (k = 0; k < max_Iterations; k++) {
		SUM = Calc.Weighted_Sum(n, new_wts);
		SUM_SQUARED = Calc.Weighted_Sum_Squared(n, new_wts);
		mvec = MatVec.get_Weighted_Mean_Vector(
	    		        n, p, new_wts, data_Matrix);
                double[,] Cov = MatVec.get_Weighted_Covariance_Matrix(n, p, 
                                     new_wts, data_Matrix);
                det = MatVec.calc_Determinant(Cov);
                double[,] invCov = 
                    MatVec.get_Inverse_Covariance_S_Matrix(p, Cov, out wflag);
		// d0cut follows the sum of the weights that produced this pass's mean and covariance, so
		// the cutoff moves as rows are downweighted.
		d0cut = calc_D0cut(DistAlpha, SUM, p);
	        for (i = 0; i < n; i++) {
		    for (j = 0; j < p; j++) {
			data[j] = data_Matrix[i, j];
		    }
                    distvector[i] = MatVec.get_Mahalanobis_Distance(
                                    p, mvec, data, invCov);
		    // Updating the weights in place during the scan does not change this pass, because
		    // mvec and invCov were computed before it.
		    if (distvector[i] <= d0cut) {
                        new_wts[i] = 1.0;
		    }
		    else {
			new_wts[i] = Math.Sqrt(d0cut / distvector[i]);
		    }
                }

		// max_Iterations of 0 or less skips the loop and returns all-zero distances.
		if (Math.Abs(lastdet - det) < 0.00000001)
		    break;
		lastdet = det;
	    }
            return distvector;
	}
	/// <summary>
	/// Median of |r|; GStat.calc_Median receives a new array, so the caller's Residuals are not
	/// passed to it.
	/// </summary>
	public static double calc_Median_Residuals_Absolute_Values(int n,
					double[] Residuals) {
            int i;
            double[] newresids = new double[n];
	    for (i = 0; i < n; i++) {
		newresids[i] = Math.Abs(Residuals[i]);
	    }
	    return GStat.calc_Median(n, newresids);
	}
	/// <summary>
	/// 1 − (median|r| / GStat.calc_MAD(Y))²; median|r| = 1 and a Y value of 2 give 0.75. A zero
	/// value for Y divides by zero.
	/// </summary>
	public static double calc_COD2(int n, double[] Y, double[] Residuals) {
	    double medabsvalues = calc_Median_Residuals_Absolute_Values(n, 
				   Residuals);
	    double medabsY = GStat.calc_MAD(n, Y);
	    return 1.0 - Math.Pow(medabsvalues / medabsY, 2.0);
	}

	/// <summary>
	/// SSR = SST − SSE about the plain mean of Y. Y = [1, 2, 3] and Ŷ = [1, 2, 2] give SST = 2, SSE
	/// = 1 and SSR = 1.
	/// </summary>
	public static double get_SSR(int n, int pp, double[] Y, double[] Yhat) {
	    int i;
	    double sum;

	    sum = 0.0;
	    for (i = 0; i < n; i++) {
		sum += Y[i];
	    }
	    double Y_Vector_Mean = sum / n;
	    sum = 0.0;
	    for (i = 0; i < n; i++) {
		sum += Math.Pow(Y[i] - Y_Vector_Mean, 2.0);
	    }
	    double sst = sum;
	    sum = 0.0;
	    for (i = 0; i < n; i++) {
		sum += Math.Pow(Y[i] - Yhat[i], 2.0);
	    }
	    double sse = sum;
	    double ssr = sst - sse;
	    return ssr;
	}

	/// <summary>
	/// Unweighted ANOVA table as a 9-entry array: [0] n, [1] mean of Y, [2] SST, [3] SSE, [4] SSR,
	/// [5] MSR = SSR/(pp − 1), [6] MSE = SSE/(n − pp), [7] F, [8] p-value from
	/// MatVec.calc_ANOVA_P_Value with pp − 1 and n − pp degrees of freedom.
	/// </summary>
	public static double[] get_ANOVA_Table(int n, int pp, double[] Y, 
			double[] Yhat) {
	    int i;
	    double sum;
	    double[] ANOVA_Table = new double[9];

	    sum = 0.0;
	    for (i = 0; i < n; i++) {
		sum += Y[i];
	    }
	    double Y_Vector_Mean = sum / n;
	    sum = 0.0;
	    for (i = 0; i < n; i++) {
		sum += Math.Pow(Y[i] - Y_Vector_Mean, 2.0);
	    }
	    double sst = sum;
	    sum = 0.0;
	    for (i = 0; i < n; i++) {
		sum += Math.Pow(Y[i] - Yhat[i], 2.0);
	    }
	    double sse = sum;
	    double ssr = sst - sse;
            // pp counts the intercept, so the regression has pp − 1 degrees of freedom; pp = 1
            // divides by zero.
            double msr = ssr / (pp - 1);
	    double mse = sse / (n - pp);
	    double F, p_val;
	    // For an almost perfect fit (MSE below 1e-10) F would be huge or infinite, so F and its
	    // p-value are set to NaN.
	    if (mse < 0.0000000001) {
	        F = p_val = double.NaN;
	    }
	    else {
	        F = msr / mse;
		p_val = MatVec.calc_ANOVA_P_Value(F, pp - 1, n - pp);
	    }

	    ANOVA_Table[0] = (double)n;
	    ANOVA_Table[1] = Y_Vector_Mean;
	    ANOVA_Table[2] = sst;
	    ANOVA_Table[3] = sse;
	    ANOVA_Table[4] = ssr;
	    ANOVA_Table[5] = msr;
	    ANOVA_Table[6] = mse;
	    ANOVA_Table[7] = F;
	    ANOVA_Table[8] = p_val;

	    return ANOVA_Table;
	}

	/// <summary>
	/// Weighted ANOVA table in the same 9-entry layout: entry 0 is Σw instead of n, the mean of Y
	/// is weighted, and Σw replaces n in the error degrees of freedom. Null inputs give a table of
	/// NaN.
	/// </summary>
	public static double[] get_ANOVA_Table(int n, int pp, double[] Y, 
			double[] Yhat, double[] wts) {
	    int i;
	    double sum;
	    double[] ANOVA_Table = new double[9];

	    if (wts == null || Y == null || Yhat == null) {
		ANOVA_Table[0] = double.NaN;
		ANOVA_Table[1] = double.NaN;
		ANOVA_Table[2] = double.NaN;
		ANOVA_Table[3] = double.NaN;
		ANOVA_Table[4] = double.NaN;
		ANOVA_Table[5] = double.NaN;
		ANOVA_Table[6] = double.NaN;
		ANOVA_Table[7] = double.NaN;
		ANOVA_Table[8] = double.NaN;
		return ANOVA_Table;
	    }

	    double Sum_Weights = calc_Weights_Sum(n, wts);
	    sum = 0.0;
	    for (i = 0; i < n; i++) {
		sum += Y[i] * wts[i];
	    }
	    // Weighted mean Σ w·y / Σw: Y = [1, 3] with w = [1, 0.5] gives 2.5/1.5 ≈ 1.667.
	    double Y_Vector_Mean = sum / Sum_Weights;
	    sum = 0.0;
	    for (i = 0; i < n; i++) {
		// The squared deviations are multiplied by w, matching the plain weight sum used for
		// entry 0 and the degrees of freedom.
		sum += Math.Pow((Y[i] - Y_Vector_Mean), 2.0) * wts[i];
	    }
	    double sst = sum;
	    sum = 0.0;
	    for (i = 0; i < n; i++) {
		sum += Math.Pow(Y[i] - Yhat[i], 2.0) * wts[i];
	    }
	    double sse = sum;
	    double ssr = sst - sse;
            double msr = ssr / (pp - 1);
	    // The error degrees of freedom Σw − pp may be fractional; with all weights 1 they equal n
	    // − pp.
	    double mse = sse / (Sum_Weights - pp);
	    double F = msr / mse;
	    // The p-value routine receives a real-valued denominator degrees of freedom.
	    double p_val = MatVec.calc_ANOVA_P_Value(F, pp - 1, Sum_Weights - pp);

	    ANOVA_Table[0] = Sum_Weights;
	    ANOVA_Table[1] = Y_Vector_Mean;
	    ANOVA_Table[2] = sst;
	    ANOVA_Table[3] = sse;
	    ANOVA_Table[4] = ssr;
	    ANOVA_Table[5] = msr;
	    ANOVA_Table[6] = mse;
	    ANOVA_Table[7] = F;
	    ANOVA_Table[8] = p_val;

	    return ANOVA_Table;
	}

       /// <summary>
       /// (n − DistAlpha)/n; n = 20 and DistAlpha = 0.05 give 0.9975, which serves as the
       /// probability for the leverage cutoff.
       /// </summary>
       public static double calc_Leverage_Alpha(int n, double DistAlpha) {
           return (n - DistAlpha) / n;
       }

       /// <summary>
       /// Square root of calc_D0cut(n, p, ·) at that probability, on the same scale as
       /// get_Leverage_Square_Root_Distances.
       /// </summary>
       public static double calc_Leverage_D0cutMax(int n, int p, double DistAlpha) {
	   double Calibration_Alpha = calc_Leverage_Alpha(n, DistAlpha);
           return Math.Sqrt(calc_D0cut(n, p, Calibration_Alpha));
       }

       /// <summary>
       /// Same formula as calc_Leverage_Alpha: (n − α)/n.
       /// </summary>
       public static double calc_N_Cutoff(int n, double Alpha_Significance_Level) {
           return (n - Alpha_Significance_Level) / n;
       }

       /// <summary>
       /// Same formula as calc_D0cut(n, p, calc_N_Cutoff(n, α)) with no square root taken, except
       /// that the log beta is built here from Calc.Gamma_Log as lnΓ(a) + lnΓ(b) − lnΓ(a + b).
       /// </summary>
       public static double calc_D0_Cutoff_Max(int n, int p, double Alpha_Significance_Level) {
           double dummy1 = p / 2.0;
           double dummy2 = (n - p - 1.0)/ 2.0;

           double lnb = Calc.Gamma_Log(dummy1) + Calc.Gamma_Log(dummy2) 
						- Calc.Gamma_Log(dummy1 + dummy2);

           double cov = calc_N_Cutoff(n, Alpha_Significance_Level);

           return (n - 1.0) * (n - 1.0) * 
		  Calc.invr_beta(cov, dummy1, dummy2, lnb) / n;
       }

	/// <summary>
	/// Diagonal weights combining a residual check and a leverage check. The weight is 1 when RDist
	/// ≤ d0cut and sqrt(LDist) ≤ d0cutMax. It is (d0cut/RDist)·exp(d0cut − RDist) when the residual
	/// is too large, whatever the leverage, and exp(d0cutMax − sqrt(LDist)) when only the leverage
	/// is too large.
	/// </summary>
	public static double[,] get_Leverage_PROP_Weights_Matrix(int n, 
				double d0cut, 
				double d0cutMax, 
				double[] LDist, double[] RDist) {
	    int i, j;
	    double[] sld = get_Leverage_Square_Root_Distances(n, LDist);
	    double[,] wts = new double[n, n];
	    for (i = 0; i < n; i++) {
	    	for (j = 0; j < n; j++) {
		    wts[i, j] = 0.0;
		}

	 	// Worked cases: d0cut = 2 and RDist = 3 give (2/3)e⁻¹ ≈ 0.245; a small residual with
	 	// sqrt(LDist) = d0cutMax + 1 gives e⁻¹ ≈ 0.368.
	 	if (RDist[i] <= d0cut && sld[i] <= d0cutMax)
		    wts[i, i] = 1.0;
		else if (RDist[i] > d0cut) {
		    wts[i, i] = (d0cut / RDist[i]) * 
				Math.Exp(d0cut - RDist[i]);
		}
		else {
		    wts[i, i] = Math.Exp(-sld[i] + d0cutMax);
		}
	    }
	    return wts;
	}

	/// <summary>
	/// Combined Huber weights. A point within both the residual cutoff and the leverage cutoff gets
	/// weight 1. A point beyond the residual cutoff gets sqrt(d0cut / RDist), and that case takes
	/// priority over leverage. Otherwise the weight is sqrt(d0cutMax / sqrt(LDist)).
	/// </summary>
	public static double[,] get_Leverage_Huber_Weights_Matrix(int n, int p, 
			double RegAlpha, double DistAlpha, double[] LDist, double[] RDist) {
	    int i, j;
	    double dn = (double)n;
	    // d0cut uses n as the weight sum, because no downweighting has taken place at this stage.
	    double d0cut = calc_D0cut(n, p, dn, RegAlpha);
	    double d0cutMax = calc_Leverage_D0cutMax(n, p, DistAlpha);
	    double[] sld = get_Leverage_Square_Root_Distances(n, LDist);
	    double[,] wts = new double[n, n];
	    for (i = 0; i < n; i++) {
	    	for (j = 0; j < n; j++) {
		    wts[i, j] = 0.0;
		}

		// The middle branch is reached only when RDist ≤ d0cut and sqrt(LDist) > d0cutMax, so its
		// ratio is below 1 and the weight is under 1.
		if (RDist[i] <= d0cut && sld[i] <= d0cutMax)
		    wts[i, i] = 1.0;
		else if (d0cut >= RDist[i])
		    wts[i, i] = Math.Sqrt(d0cutMax / sld[i]);
		else
		    wts[i, i] = Math.Sqrt(d0cut / RDist[i]);
	    }
	    return wts;
	}

	/// <summary>
	/// Hard leverage weights: 1 when LDist ≤ Calc.D2_Cutoff_Max(n, p, DistAlpha), else 0. Unlike
	/// the PROP and Huber matrices, LDist is compared without taking a square root.
	/// </summary>
	public static double[,] get_Leverage_Classical_Weights_Matrix(int n, int p, 
			double DistAlpha, double[] LDist) {
	    int i, j;
	    // A NaN leverage distance fails the comparison and keeps weight 0.
	    double maxd = Calc.D2_Cutoff_Max(n, p, DistAlpha);
	    double[,] wts = new double[n, n];
	    for (i = 0; i < n; i++) {
	    	for (j = 0; j < n; j++) {
		    wts[i, j] = 0.0;
		}

	 	if (LDist[i] <= maxd)
		    wts[i, i] = 1.0;
	    }
	    return wts;
	}

	/// <summary>
	/// Diagonal-matrix form of get_Outlier_Biweight_Weights: same median, absolute-deviation median
	/// and (1 − u²)² rule, with the weights placed on the diagonal.
	/// </summary>
	public static double[,] get_Leverage_Biweight_Weights_Matrix(int n, int p, 
				        double Tuning_Constant, 
				        double[] RDist) {
	    int i, j;
	    double med, mad;
	    double[] uvec = new double[n];
	    double[] absvec = new double[n];
	    double[,] wts = new double[n, n];

	    med = GStat.calc_Median(n, RDist);
	    for (i = 0; i < n; i++) {
	 	absvec[i] = Math.Abs(RDist[i] - med);
	    }
	    mad = GStat.calc_Median(n, absvec);
	    for (i = 0; i < n; i++) {
		uvec[i] = RDist[i] / (Tuning_Constant * mad);
	    }
	    for (i = 0; i < n; i++) {
	    	for (j = 0; j < n; j++) {
		    wts[i, j] = 0.0;
		}
		if (Math.Abs(uvec[i]) <= 1)
		    wts[i, i] = Math.Pow(1 - Math.Pow(uvec[i], 2), 2);
	    }
	    return wts;
	}

	/// <summary>
	/// Diagonal-matrix form of get_Outlier_MVT_Weights: the nnew smallest distances get 1 and the
	/// rest 0; any NaN distance gives null.
	/// </summary>
	public static double[,] get_Leverage_MVT_Weights_Matrix(int n, int p,
					double Trim_Percent,
					double[] RDist) {
	    int i, j;
	    int nnew = MOut.calc_Trim_New_Number(n, Trim_Percent);
	    int[] indvec = new int[n];
	    double[] rankvec = new double[n];
	    double[] wts = new double[n];
	    double[,] wtsm = new double[n, n];

	    for (i = 0; i < n; i++) {
	 	if (double.IsNaN(RDist[i])) {
		    return null;
		}
		rankvec[i] = RDist[i];
		indvec[i] = i;
	    }
	    Sort.DataIndexSort(0, n - 1, rankvec, indvec);
	    for (i = 0; i < nnew; i++) {
		wts[i] = 1.0;
	    }
	    for (; i < n; i++) {
		wts[i] = 0.0;
	    }
	    Sort.IndexDataSort(0, n - 1, indvec, wts);
	    for (i = 0; i < n; i++) {
	    	for (j = 0; j < n; j++) {
		    wtsm[i, j] = 0.0;
		}
		wtsm[i, i] = wts[i];
	    }
	    return wtsm;
	}

	/// <summary>
	/// Regression PROP weights on absolute scaled residuals: 1 up to d0cut, then
	/// (d0cut/d)·exp(d0cut − d). This form works on the distances themselves, unlike
	/// get_Outlier_PROP_Weights, which uses square roots. d0cut = 2 and d = 4 give 0.5·e⁻² ≈ 0.068.
	/// </summary>
	public static double[,] get_Regression_PROP_Weights_Matrix(int n, double d0cut, double[] Distances) {
	    if (Distances == null)
		return null;
	    int i, j;
	    double[,] wts = new double[n, n];
	    for (i = 0; i < n; i++) {
	    	for (j = 0; j < n; j++) {
		    wts[i, j] = 0.0;
		}
	 	if (Distances[i] <= d0cut)
		    wts[i, i] = 1.0;
		else
		    wts[i, i] = (d0cut / Distances[i]) * 
				Math.Exp(d0cut - Distances[i]);
	    }
	    return wts;
	}


	/// <summary>
	/// Hard 0/1 regression weights: a row keeps weight 1 only when its residual distance is at most
	/// maxcut.
	/// </summary>
	public static double[,] get_Regression_IRLS_Weights_Matrix(int n, double maxcut, double[] Distances) {
	    if (Distances == null)
		return null;
	    int i, j;
	    double[,] wts = new double[n, n];
	    for (i = 0; i < n; i++) {
	    	for (j = 0; j < n; j++) {
		    wts[i, j] = 0.0;
		}
	 	if (Distances[i] <= maxcut)
		    wts[i, i] = 1.0;
	    }
	    return wts;
	}

	/// <summary>
	/// 1 up to d0cut, then sqrt(d0cut/d); d0cut = 1 and d = 4 give 0.5.
	/// </summary>
	public static double[,] get_Regression_Huber_Weights_Matrix(int n, double d0cut, double[] Distances) {
	    if (Distances == null)
		return null;
	    int i, j;
	    double[,] wts = new double[n, n];
	    for (i = 0; i < n; i++) {
	    	for (j = 0; j < n; j++) {
		    wts[i, j] = 0.0;
		}
	 	if (Distances[i] <= d0cut)
		    wts[i, i] = 1.0;
		else
		    wts[i, i] = Math.Sqrt(d0cut / Distances[i]);
	    }
	    return wts;
	}

	/// <summary>
	/// Tukey biweight on residual distances scaled by Tuning_Constant times GStat.calc_MAD_6745
	/// taken about their median: weight (1 − u²)² when |u| ≤ 1, else 0. A scale c·mad of 4 with d =
	/// 2 gives u = 0.5 and weight 0.5625.
	/// </summary>
	public static double[,] get_Regression_Tukey_Biweight_Weights_Matrix(int n,
			double Tuning_Constant, double[] RDistances) {
	    if (RDistances == null)
		return null;
	    int i, j;
	    double med = GStat.calc_Median(n, RDistances);
	    double mad = GStat.calc_MAD_6745(n, med, RDistances);
	    double[] uvec = new double[n];
	    double[,] Weights = new double[n, n];
	    for (i = 0; i < n; i++) {
		uvec[i] = RDistances[i] / (Tuning_Constant * mad);
	    }
	    for (i = 0; i < n; i++) {
	    	for (j = 0; j < n; j++) {
		    Weights[i, j] = 0.0;
		}
		if (Math.Abs(uvec[i]) <= 1)
		    Weights[i, i] = Math.Pow(1 - Math.Pow(uvec[i], 2), 2);
	    }
	    return Weights;
	}
	
	/// <summary>
	/// Trimmed 0/1 weights as in get_Outlier_MVT_Weights, returned as a diagonal matrix; null or
	/// NaN distances give null.
	/// </summary>
	public static double[,] get_Regression_MVT_Weights_Matrix(int n,
			double Ttimming_Percentage,
			double[] RDistances) {
	    if (RDistances == null)
		return null;
	    int i, j;
	    int wnew = MOut.calc_Trim_New_Number(n, Ttimming_Percentage);
	    int[] indvec = new int[n];
	    double[] distvec = new double[n];
	    double[] wts = new double[n];
	    double[,] Weights = new double[n, n];
	    for (i = 0; i < n; i++) {
	 	if (double.IsNaN(RDistances[i])) {
		    return null;
		}
		distvec[i] = RDistances[i];
		indvec[i] = i;
	    }
	    Sort.DataIndexSort(0, n - 1, distvec, indvec);
	    for (i = 0; i < wnew; i++) {
		wts[i] = 1.0;
	    }
	    for (; i < n; i++) {
		wts[i] = 0.0;
	    }
	    Sort.IndexDataSort(0, n - 1, indvec, wts);
	    for (i = 0; i < n; i++) {
	    	for (j = 0; j < n; j++) {
		    Weights[i, j] = 0.0;
		}
		Weights[i, i] = wts[i];
	    }
	    return Weights;
	}

	/// <summary>
	/// r_i / σ with the standard-deviation scale from calc_Sigma2. Null for n &lt; 1, a NaN scale
	/// or null residuals.
	/// </summary>
	public static double[] get_Standardized_Residuals(int n, double Sigma2, double[] Residuals) {
	
	    if (n < 1 || double.IsNaN(Sigma2) || Residuals == null)
		return null;
	    int i;
	    double[] SResiduals = new double[n];
	    for (i = 0; i < n; i++) {
		SResiduals[i] = Residuals[i] / Sigma2;
	    }
	    return SResiduals;
	}

	/// <summary>
	/// r_i / (σ·sqrt(1 − h_ii)) using the diagonal of the hat matrix; h_ii = 0.75 doubles the
	/// standardized value, and h_ii = 1 divides by zero.
	/// </summary>
	public static double[] get_Studentized_Residuals(int n, double Sigma2,
		                                      double[] Residuals, 
	       					      double[,] Hat) {
	    if (n < 1 || double.IsNaN(Sigma2) || Residuals == null || Hat == null)
		return null;
	    int i;
	    double[] SResiduals = new double[n];
	    for (i = 0; i < n; i++) {
		SResiduals[i] = Residuals[i] / (Sigma2 * Math.Sqrt(1.0 - Hat[i, i]));
	    }
	    return SResiduals;
	}

	/// <summary>
	/// Labels for ANOVA entries 0 to 7, padded on the left to a common width; entry 8, the p-value,
	/// has no title.
	/// </summary>
	public static string[] get_ANOVA_Title_Vector() {
	    string[] temp = new string[8];
            temp[0] = "           Sum of Weights";
            temp[1] = "         Mean of Y Column";
            temp[2] = "     Total Sum of Squares";
            temp[3] = "     Error Sum of Squares";
            temp[4] = "Regression Sum of Squares";
            temp[5] = "Mean Square of Regression";
            temp[6] = "     Mean Square of Error";
            temp[7] = "                  F-Value";
	    return temp;
	}



	/// <summary>
	/// 1 − SSE/SST; SSE = 2 and SST = 10 give 0.8. A constant Y (SST = 0) divides by zero.
	/// </summary>
	public static double calc_R_Square(double sse, double sst) {
	    return 1 - (sse / sst);
	}



	/// <summary>
	/// 1 − (n − 1)/(n − pp)·SSE/SST. n = 10, pp = 2 and SSE/SST = 0.2 give 1 − 1.125·0.2 = 0.775.
	/// The result can be negative; OLS_Regression clamps it at 0.
	/// </summary>
	public static double calc_Adjusted_R_Square(int n, int pp, double sse, double sst) {
	    double bottom = ((double)n - 1.0) / ((double)n - (double)pp);
	    double yin = bottom * sse / sst;
	    return 1.0 - yin;
	}

        /// <summary>
        /// Standard errors sqrt(σ²·[(XᵀX)⁻¹]_ii). Sigma2 is squared here because calc_Sigma2
        /// returns a standard deviation. Null when XᵀX is singular.
        /// </summary>
        public static double[] get_Stdv_Beta_Vector(int n, int pp, 
			double Sigma2, double[,] X_Matrix) {
	    int i;
	    double var;
            double[] StdvBeta = new double[pp];

            DoubleMatrix XDM = new DoubleMatrix(X_Matrix);
            DoubleMatrix XTDM = XDM.Transpose();

            DoubleMatrix DM = NMathFunctions.Product(XTDM, XDM);

            DoubleLUFact InvertMatrix = new DoubleLUFact(DM);
            if (InvertMatrix.IsSingular) {
		return null;
	    }

            DoubleMatrix INVDM = InvertMatrix.Inverse();

	    DoubleMatrix NewSD = INVDM * Math.Pow(Sigma2, 2);

	    for (i = 0; i < pp; i++) {
		var = NewSD[i, i];
		StdvBeta[i] = Math.Sqrt(var);
	    }

	    return StdvBeta;
	}

        /// <summary>
        /// Weighted standard errors from (XᵀWX)⁻¹, built directly from the full weight matrix
        /// rather than from W^½-scaled inputs. Null for null inputs, a NaN scale or a singular
        /// XᵀWX.
        /// </summary>
        public static double[] get_Stdv_Beta_Vector(int n, int pp, double Sigma2, 
                       double[,] wts, double[,] X_Matrix) {
	    int i;
	    double var;

	    if (wts == null || X_Matrix == null || double.IsNaN(Sigma2))
		return null;

            double[] StdvBeta = new double[pp];

            DoubleMatrix XDM = new DoubleMatrix(X_Matrix);
            DoubleMatrix XTDM = XDM.Transpose();

            DoubleMatrix wtsDM = new DoubleMatrix(wts);

            DoubleMatrix DM0 = NMathFunctions.Product(XTDM, wtsDM);
            DoubleMatrix DM = NMathFunctions.Product(DM0, XDM);

            DoubleLUFact InvertMatrix = new DoubleLUFact(DM);
            if (InvertMatrix.IsSingular) {
		return null;
	    }

            DoubleMatrix INVDM = InvertMatrix.Inverse();

	    DoubleMatrix NewSD = INVDM * Math.Pow(Sigma2, 2);

	    for (i = 0; i < pp; i++) {
		var = NewSD[i, i];
		StdvBeta[i] = Math.Sqrt(var);
	    }

	    return StdvBeta;
	}

	/// <summary>
	/// Per-observation output table with 11 columns: 1-based index, Y, Ŷ, residual, hat value,
	/// standardized, studentized, weight, residual distance, leverage distance and OLS residual
	/// distance.
	/// </summary>
	public static double[,] get_Regression_Matrix(int n, double[] Yvec,
						  double[] Yhat, double[] Resid, 
						  double[] Hvec, 
                                                  double[] Standard, 
						  double[] Student,
                                                  double[] Wvec, 
                                                  double[] RDist, 
                                                  double[] LDist,
                                                  double[] OLS_RDist) {
	    int i;
	    double[,] mat = new double[n, 11];
	    for (i = 0; i < n; i++) {
		mat[i, 0] = (double)(i + 1);
		mat[i, 1] = Yvec[i];
		mat[i, 2] = Yhat[i];
		mat[i, 3] = Resid[i];
		mat[i, 4] = Hvec[i];
		mat[i, 5] = Standard[i];
		mat[i, 6] = Student[i];
		mat[i, 7] = Wvec[i];
		mat[i, 8] = RDist[i];
		mat[i, 9] = LDist[i];
		mat[i, 10] = OLS_RDist[i];
	    }
	    return mat;
	}

	/// <summary>
	/// Same 11-column layout, but columns 5 and 6 repeat the raw residual where the other overload
	/// places standardized and studentized residuals.
	/// </summary>
	public static double[,] get_SAS_Regression_Matrix(int n, double[] Yvec,
						  double[] Yhat, double[] Resid, 
						  double[] Hvec, 
                                                  double[] Wvec, 
                                                  double[] RDist, 
                                                  double[] LDist,
                                                  double[] OLS_RDist) {
	    int i;
	    double[,] mat = new double[n, 11];
	    for (i = 0; i < n; i++) {
		mat[i, 0] = (double)(i + 1);
		mat[i, 1] = Yvec[i];
		mat[i, 2] = Yhat[i];
		mat[i, 3] = Resid[i];
		mat[i, 4] = Hvec[i];
		mat[i, 5] = Resid[i];
		mat[i, 6] = Resid[i];
		mat[i, 7] = Wvec[i];
		mat[i, 8] = RDist[i];
		mat[i, 9] = LDist[i];
		mat[i, 10] = OLS_RDist[i];
	    }
	    return mat;
	}

	/// <summary>
	/// Nine-column form of the regression table, without the leverage distance and OLS residual
	/// distance columns.
	/// </summary>
	public static double[,] get_Regression_Matrix(int n, double[] Yvec, 
						  double[] Yhat, double[] Resid, 
						  double[] Hvec, 
                                                  double[] Standard, 
						  double[] Student,
                                                  double[] Wvec, 
                                                  double[] RDist) {
	    int i;
	    double[,] mat = new double[n, 9];
	    for (i = 0; i < n; i++) {
		mat[i, 0] = (double)(i + 1);
		mat[i, 1] = Yvec[i];
		mat[i, 2] = Yhat[i];
		mat[i, 3] = Resid[i];
		mat[i, 4] = Hvec[i];
		mat[i, 5] = Standard[i];
		mat[i, 6] = Student[i];
		mat[i, 7] = Wvec[i];
		mat[i, 8] = RDist[i];
	    }
	    return mat;
	}

	/// <summary>
	/// Nine-column form in which columns 5 and 6 repeat the raw residual.
	/// </summary>
	public static double[,] get_SAS_Regression_Matrix(int n, double[] Yvec, 
						  double[] Yhat, double[] Resid, 
						  double[] Hvec, 
                                                  double[] Wvec, 
                                                  double[] RDist) {
	    int i;
	    double[,] mat = new double[n, 9];
	    for (i = 0; i < n; i++) {
		mat[i, 0] = (double)(i + 1);
		mat[i, 1] = Yvec[i];
		mat[i, 2] = Yhat[i];
		mat[i, 3] = Resid[i];
		mat[i, 4] = Hvec[i];
		mat[i, 5] = Resid[i];
		mat[i, 6] = Resid[i];
		mat[i, 7] = Wvec[i];
		mat[i, 8] = RDist[i];
	    }
	    return mat;
	}

	/// <summary>
	/// Seven columns: index, Y, Ŷ, residual, h_ii read from the diagonal of the hat matrix,
	/// standardized and studentized residuals.
	/// </summary>
	public static double[,] get_OLS_Regression_Matrix(int n, double[] Y, 
						    double[] Yhat, double[] Resid, 
						    double[] Stand, 
						    double[] Stud, double[,] Hat) {
	    int i;
	    double[,] mat = new double[n, 7];
	    for (i = 0; i < n; i++) {
		mat[i, 0] = (double)(i + 1);
		mat[i, 1] = Y[i];
		mat[i, 2] = Yhat[i];
		mat[i, 3] = Resid[i];
		mat[i, 4] = Hat[i, i];
 		mat[i, 5] = Stand[i];
 		mat[i, 6] = Stud[i];
	    }
	    return mat;
	}

	/// <summary>
	/// Five columns: index, Y, Ŷ, residual and h_ii.
	/// </summary>
	public static double[,] get_Reduced_OLS_Regression_Matrix(int n, double[] Y, 
						    double[] Yhat, double[] Resid, 
						    double[,] Hat) {
	    int i;
	    double[,] mat = new double[n, 5];
	    for (i = 0; i < n; i++) {
		mat[i, 0] = (double)(i + 1);
		mat[i, 1] = Y[i];
		mat[i, 2] = Yhat[i];
		mat[i, 3] = Resid[i];
		mat[i, 4] = Hat[i, i];
	    }
	    return mat;
	}



	/// <summary>
	/// Ordinary least-squares pipeline: inverse of XᵀX, coefficients, fitted values, residuals, σ
	/// from calc_Sigma2, standard errors, ANOVA table, standardized and studentized residuals
	/// (using the caller's Hat), R² and adjusted R². X_Matrix must already contain the intercept
	/// column.
	/// </summary>
	public static void OLS_Regression(int n,
                                          int pp, 
                                          double[] Y, 
                                          double[,] X_Matrix, 
                                          double[,] Hat, 
			       out double Rsquare,
			       out double AdjRxR,
                               out double[] DiXX, 
                               out double[] BVec, 
                               out double[] Yhat, 
                               out double[] StdvBeta,
                               out double[] Resid, 
                               out double[] Stand, 
                               out double[] Stud, 
			       out double[] A_Tab) {
	    int i;
	    double[,] InvX_wXw = get_Inverse_X_X_Transpose_Matrix(n, pp, X_Matrix);
	    double[] wts = new double[n];
	    // Unit weights let the weighted ANOVA overload serve for a plain fit, with entry 0 equal
	    // to n and n − pp error degrees of freedom.
	    for (i = 0; i < n; i++) {
		wts[i] = 1.0;
	    }
	    // Diagonal of (XᵀX)⁻¹, returned to the caller as DiXX.
	    DiXX = MatVec.get_Vector_From_Matrix_Diagonal(pp, InvX_wXw);
	    BVec = get_Beta_Vector(n, pp, Y, X_Matrix, InvX_wXw);
	    Yhat = get_Y_Hat_Vector(n, pp, BVec, X_Matrix);
	    Resid = get_Residuals_Vector(n, Y, Yhat);
	    double Sigma2 = calc_Sigma2(n, pp, Resid);
	    StdvBeta = get_Stdv_Beta_Vector(n, pp, Sigma2, X_Matrix);
	    A_Tab = get_ANOVA_Table(n, pp, Y, Yhat, wts);
	    Stand = get_Standardized_Residuals(n, Sigma2, Resid);
 	    Stud = get_Studentized_Residuals(n, Sigma2, Resid, Hat);
	    // A_Tab[3] is SSE and A_Tab[2] is SST.
	    Rsquare = calc_R_Square(A_Tab[3], A_Tab[2]);
	    AdjRxR = calc_Adjusted_R_Square(n, pp, A_Tab[3], A_Tab[2]);
	    // A negative adjusted R² is reported as 0.
	    if (AdjRxR < 0.0)
		AdjRxR = 0.0;
	}

	/// <summary>
	/// Straight-line least-squares fit of Ydata on Xdata through the weighted path with identity
	/// weights. Returns intercept, slope, R², the residual standard deviation sqrt(MSE) and the
	/// ANOVA p-value.
	/// </summary>
	public static void Classical_Regression_Line(int n,
                                          double[] Ydata, 
                                          double[] Xdata, 
			       out double Classical_Intercept,
			       out double Classical_Value,
			       out double Rsquare,
			       out double Scale,
			       out double Pvalue,
                               out bool SingularFlag) {
	    int i, j;
	    int p = 1;
	    double[] wts = null;
	    double[] y_vec, lswew_hat;
	    double[] Yvec = new double[n];
	    double[,] InvX_wXw, X_tot, X_vec;
	    double[,] sqrt_wts = null;
	    double[,] XMat = new double [n, 1];
	    SingularFlag = false;
	    for (i = 0; i < n; i++) {
		XMat[i, 0] = Xdata[i];
		Yvec[i] = Ydata[i];
	    }
	    j = p + 1;

	    // Design matrix with rows [1, x].
	    X_tot = REG.get_X_Matrix(n, p, XMat);
            // SingularFlag reports whether XᵀX is singular, as happens when every x is equal.
            double[,] H = REG.get_Hat_Matrix(n, j, X_tot, out SingularFlag);
            double[] Mdist = MatVec.get_Vector_From_Matrix_Diagonal(n, H);
            
            // Identity weights reduce the weighted estimator to ordinary least squares.
            double[,] I = REG.get_Identity_Matrix(n);
	    sqrt_wts = REG.get_Square_Root_Weights_Matrix(n, I);
	    X_vec = REG.get_Weights_X_Matrix(n, j, sqrt_wts, X_tot);
	    InvX_wXw = REG.get_Inverse_X_X_Transpose_Matrix(n, j, X_vec);
	    y_vec = REG.get_Weights_Y_Vector(n, Yvec, sqrt_wts);
	    // wts receives the coefficient vector [intercept, slope], not weights.
	    wts = REG.get_Weighted_Beta_Vector(n, j, y_vec, X_vec, InvX_wXw);

	    lswew_hat = REG.get_Y_Hat_Vector(n, j, wts, X_tot);
            // Unweighted ANOVA with pp = 2, intercept and slope.
            double[] XArray = REG.get_ANOVA_Table(n, j, Yvec, lswew_hat);

	    // R² from entries 3 (SSE) and 2 (SST), and Scale is the square root of MSE in entry 6.
	    Rsquare = 1.0 - (XArray[3] / XArray[2]);
	    Scale = Math.Sqrt(XArray[6]);
	    Pvalue = XArray[8];
	    Classical_Intercept = wts[0];
	    Classical_Value = wts[1];
	    return;
	}

	/// <summary>
	/// Straight-line fit through the LMS routines: get_Best_B_Vector_Extensive picks a starting
	/// coefficient vector, LMS_Regression refines it, Scale_Estimates_And_Weights turns the
	/// residuals into Wvec, and LMS_Final_Regression refits with those weights. Intercept and slope
	/// come from lsod1, and scale and p-value from the final ANOVA table.
	/// </summary>
	public static void LMS_Regression_Line(int n,
                                          double[] Ydata, 
                                          double[] Xdata, 
			       out double LMS_Intercept,
			       out double LMS_Slope,
			       out double Rsquare,
			       out double Scale,
			       out double Pvalue,
			       out double[] Wvec,
                               out bool SingularFlag) {
	    int i;
	    int xmid, ymid;
	    int[] centre;
	    double min, min_val, max_val, fit_val;
	    int p = 1;
	    int pp = 2;
	    double[] w, Tol, y, y_hat, Y_Res, lsod1, lsod2, lsod3, A_Tab;
	    double[,] X_tot, Yvec;
	    double[,] XTotal = new double [n, p];
	    SingularFlag = false;
	    for (i = 0; i < n; i++) {
		XTotal[i, 0] = Xdata[i];
	    }

	    X_tot = REG.get_X_Matrix(n, p, XTotal);
            // The hat matrix of the [1, x] design is handed to both LMS regression calls;
            // SingularFlag comes from it.
            double[,] H = REG.get_Hat_Matrix(n, pp, X_tot, out SingularFlag);
            // Two-column matrix of Y and X from MatVec.get_Matrix_From_Two_Vectors, passed to
            // LMS_Regression.
            Yvec = MatVec.get_Matrix_From_Two_Vectors(n, Ydata, Xdata);
            w = LMS.get_Best_B_Vector_Extensive(n, 1, 2, 0.75, Ydata, XTotal, out xmid, out ymid, out centre);
            LMS.LMS_Regression(n, pp, w, Ydata, X_tot, H, Yvec, 
                                  out min, out lsod1, out lsod2, out Y_Res, out y_hat, out y);

            LMS.Scale_Estimates_And_Weights(n, pp, Y_Res, out min_val, out max_val, out Wvec);
	    
	    LMS.LMS_Final_Regression(n, pp, Wvec, Ydata, H, X_tot, 
                                  out Rsquare, out fit_val, out Tol, out lsod1, out lsod2, out lsod3, 
				    out Y_Res, out y_hat, out y, out A_Tab);

	    LMS_Intercept = lsod1[0];
	    LMS_Slope = lsod1[1];
	    Scale = Math.Sqrt(A_Tab[6]);
	    Pvalue = A_Tab[8];
	}

	/// <summary>
	/// Same call sequence as LMS_Regression_Line; only the arguments to get_Best_B_Vector_Extensive
	/// differ (4 and Reg_LPS instead of 2 and 0.75). The out parameters keep the LMS prefix.
	/// </summary>
	public static void LPS_Regression_Line(int n,
					double Reg_LPS,
                                          double[] Ydata, 
                                          double[] Xdata, 
			       out double LMS_Intercept,
			       out double LMS_Slope,
			       out double Rsquare,
			       out double Scale,
			       out double Pvalue,
			       out double[] Wvec,
                               out bool SingularFlag) {
	    int i;
	    int xmid, ymid;
	    int[] centre;
	    double min, min_val, max_val, fit_val;
	    int p = 1;
	    int pp = 2;
	    double[] w, Tol, y, y_hat, Y_Res, lsod1, lsod2, lsod3, A_Tab;
	    double[,] X_tot, Yvec;
	    double[,] XTotal = new double [n, p];
	    SingularFlag = false;
	    for (i = 0; i < n; i++) {
		XTotal[i, 0] = Xdata[i];
	    }

	    X_tot = REG.get_X_Matrix(n, p, XTotal);
            double[,] H = REG.get_Hat_Matrix(n, pp, X_tot, out SingularFlag);
            Yvec = MatVec.get_Matrix_From_Two_Vectors(n, Ydata, Xdata);
            w = LMS.get_Best_B_Vector_Extensive(n, 1, 4, Reg_LPS, Ydata, XTotal, out xmid, out ymid, out centre);
            LMS.LMS_Regression(n, pp, w, Ydata, X_tot, H, Yvec, 
                                  out min, out lsod1, out lsod2, out Y_Res, out y_hat, out y);

            LMS.Scale_Estimates_And_Weights(n, pp, Y_Res, out min_val, out max_val, out Wvec);
	    
	    LMS.LMS_Final_Regression(n, pp, Wvec, Ydata, H, X_tot, 
                                  out Rsquare, out fit_val, out Tol, out lsod1, out lsod2, out lsod3, 
				    out Y_Res, out y_hat, out y, out A_Tab);

	    LMS_Intercept = lsod1[0];
	    LMS_Slope = lsod1[1];
	    Scale = Math.Sqrt(A_Tab[6]);
	    Pvalue = A_Tab[8];
	}

	/// <summary>
	/// Robust straight-line fit. A leverage step on x sets the starting row weights, and the first
	/// iteration is a weighted least-squares fit with them. Each later iteration replaces the
	/// weights with a function of the previous fit's absolute scaled residuals, chosen by
	/// Reg_M_Code (1 hard cutoff maxcut, 2 PROP, 3 Huber, 4 Tukey biweight, 5 MVT). Reg_NumbIter
	/// fits run with no convergence test, and Drat carries a message when the method fails.
	/// </summary>
	public static void Robust_Regression_Line(int n,
                                          int Reg_M_Code,
                                          int Reg_NumbIter,
                                          int Lev_M_Code,
                                          int Lev_NumbIter,
                                          int Lev_IE_Code,
                                          bool Leverage_Flag,
                                          bool Reg_Beta_Flag,
                                          bool Lev_Beta_Flag,
                                          double Reg_CritAlpha,
                                          double Reg_InfluAlpha,
                                          double Reg_MVT_Trim,
                                          double Reg_BiWt_TC,
                                          double Lev_CritAlpha,
                                          double Lev_InfluAlpha,
                                          double Lev_MVT_Trim,
                                          double[] Ydata, 
                                          double[] Xdata, 
			       out double Robust_Intercept,
			       out double Robust_Value,
			       out double Rsquare,
			       out double Scale,
			       out double Pvalue,
                               out double[] Wvec,
			       out string Drat) {

	    int i, j, k;
	    int p = 1;
	    bool pd_Flag, SingularFlag, IQR_Fix, OKG_Fix;
	    // maxcut and d0cut start at 0 but are only read from the second iteration on, after the
	    // first fit has set them.
	    double max_MD = 0, d0cut = 0, maxcut = 0, det, SUM;
	    double[] lswew_Yhat = null, y_vec, lswew_Yres = null;
	    double[] Resid_Vec = null, RDist_Vector = null;
	    double[] Y = new double[n];
	    double[] mwts, mdist;
	    double[,] InvX_wXw, X_tot, X_vec, orgWmat;
	    double[,] new_wts_matrix = null;
	    double[,] sqrt_wts = null;
	    double[,] X_Data = new double [n, p];
	    MatVec.get_Matrix_From_Two_Vectors(n, Ydata, Xdata);
	    double[,] XTotal = new double [n, p];
	    Drat = "";
	    for (i = 0; i < n; i++) {
		XTotal[i, 0] = Xdata[i];
	    }
	    Wvec = null;

	    // Leverage_Flag decides whether x outliers are downweighted before the first fit.
	    if (Leverage_Flag) {
		if (Lev_M_Code == 0) {
                    // Lev_M_Code 0 gives hard weights: rows whose Mahalanobis distance in x
                    // exceeds calc_D2max(n, Lev_CritAlpha) get weight 0.
                    max_MD = calc_D2max(n, Lev_CritAlpha);
		    mwts = new double[n];
		    mdist = MatVec.get_Mahalanobis_Distances_Vector(n, p, XTotal, out SingularFlag);
		    for (i = 0; i < n; i++) {
			if (mdist[i] <= max_MD) {
			    mwts[i] = 1.0;
			}
			else {
			    mwts[i] = 0;
			}
		    }
		}
		else {
                    // Any other code delegates to MOut.Leverage, which fills mwts; its flags are
                    // not examined here.
                    MOut.Leverage(n, p, Lev_M_Code, Lev_IE_Code, Lev_NumbIter,
                              Lev_Beta_Flag, Lev_InfluAlpha, Lev_MVT_Trim,
                              Lev_CritAlpha, XTotal, out pd_Flag, 
			      out IQR_Fix, out det,
			      out mwts, out mdist, out orgWmat, out SingularFlag, out OKG_Fix);
		}
	    }
	    else {
		// Without the leverage step every row starts with weight 1, so the first fit is ordinary
		// least squares.
		mwts = new double[n];
		for (i = 0; i < n; i++) {
		    mwts[i] = 1.0;
		}
	    }
	    for (i = 0; i < n; i++) {
		X_Data[i, 0] = Xdata[i];
		Y[i] = Ydata[i];
	    }

	    j = p + 1;
	    X_tot = REG.get_X_Matrix(n, p, X_Data);
	    for (k = 1; k <= Reg_NumbIter; k++) {
	        if (k == 1) {
		    // If the leverage step produced no weights, every numeric output is NaN and Drat
		    // explains the failure.
		    if (mwts == null) {
			Wvec = null;
		        Robust_Intercept = Robust_Value = Rsquare = Scale = Pvalue =
                            double.NaN;
			Drat = "Leverage Method Failed!";
			return;
		    }
		    // Identity matrix whose diagonal is overwritten with the leverage weights.
		    new_wts_matrix = REG.get_Identity_Matrix(n);
		    for (i = 0; i < n; i++) {
		        new_wts_matrix[i, i] = mwts[i];
		    }
		}
		else {
		    // Here case 2 is PROP and case 3 is Huber; get_Iterative_Standardized_Residual_Vector
		    // and get_Iterative_Y_Hat_Vector number them the other way round. Any other code keeps
		    // the previous iteration's weights.
		    switch (Reg_M_Code) {
		        case 1:
		            new_wts_matrix = REG.get_Regression_IRLS_Weights_Matrix(n, 
		                 maxcut, RDist_Vector);
		            break;
		        case 2:
		            new_wts_matrix = REG.get_Regression_PROP_Weights_Matrix(n, 
		                 d0cut, RDist_Vector);
		            break;
		        case 3:
		            new_wts_matrix = REG.get_Regression_Huber_Weights_Matrix(n, 
		                  d0cut, RDist_Vector);
		            break;
		        case 4:
		            new_wts_matrix = REG.get_Regression_Tukey_Biweight_Weights_Matrix(n, 
		                Reg_BiWt_TC, RDist_Vector);
		            break;
		        case 5:
		            new_wts_matrix = REG.get_Regression_MVT_Weights_Matrix(n, 
		                Reg_MVT_Trim,
		                RDist_Vector);
		            break;
		    }
		}
		// Weighted least squares: scale X and Y by W^½, invert XᵀWX, solve for the coefficients
		// and compute fitted values on the unscaled design.
		sqrt_wts = REG.get_Square_Root_Weights_Matrix(n, new_wts_matrix);
		SUM = REG.calc_Weights_Sum(n, new_wts_matrix);
		X_vec = REG.get_Weights_X_Matrix(n, j, sqrt_wts, X_tot);
		InvX_wXw = REG.get_Inverse_X_X_Transpose_Matrix(n, j, X_vec);
		y_vec = REG.get_Weights_Y_Vector(n, Y, sqrt_wts);
		// lswew_Yhat receives the coefficients [intercept, slope] and lswew_Yres the fitted
		// values.
		lswew_Yhat = REG.get_Weighted_Beta_Vector(n, j, 
		                            y_vec, X_vec, InvX_wXw);
		lswew_Yres = REG.get_Y_Hat_Vector(n, j, lswew_Yhat, X_tot);
		Resid_Vec = REG.get_Residuals_Vector(n, Y, lswew_Yres);
		// Weighted residual standard deviation with the current weights; it scales the distances
		// for the next iteration.
		Scale = REG.calc_Sigma2(n, j, Resid_Vec, new_wts_matrix);
	        // Only the cutoff of the chosen scheme is refreshed, from the current weight sum;
	        // codes 4 and 5 need no cutoff.
	        if (Reg_M_Code == 1) {
			maxcut = calc_D2max(SUM, Reg_CritAlpha);
		}
	        if (Reg_M_Code == 2 ||
		    Reg_M_Code == 3) {
			// calc_D0cut with pp = 1 and the weight sum, while n stays the row count.
			d0cut = calc_D0cut(n, 1, SUM, Reg_InfluAlpha);
		}
		// These distances drive the weight function at the start of the next iteration.
		RDist_Vector = REG.get_Residual_Distance_Vector(n, 
		       Scale, Resid_Vec);
	    }
	    // Reg_NumbIter below 1 skips the loop and leaves no weight matrix. A weighting step that
	    // returned null (MVT on NaN distances, for example) is carried as null through the helpers
	    // to this point. Both cases are reported as a regression failure.
	    if (new_wts_matrix == null) {
		Wvec = null;
	        Robust_Intercept = Robust_Value = Rsquare = Scale = Pvalue =
                            double.NaN;
		Drat = "Regression Failed = Please Check Data!";
		return;
	    }
	    // Final weights taken from the diagonal for the caller and the weighted ANOVA.
	    Wvec = new double[n];
	    for (i = 0; i < n; i++) {
		Wvec[i] = new_wts_matrix[i, i];
	    }
	    // Weighted ANOVA with pp = 2; Scale is then replaced by the square root of its weighted
	    // MSE.
	    double[] A_Tab = get_ANOVA_Table(n, j, 
		       Y, lswew_Yres, Wvec);
	    Rsquare = 1.0 - (A_Tab[3] / A_Tab[2]);
	    Scale = Math.Sqrt(A_Tab[6]);
	    Pvalue = A_Tab[8];
	    Robust_Intercept = lswew_Yhat[0];
	    Robust_Value = lswew_Yhat[1];
	}

	/// <summary>
	/// Clips the line y = Intercept + Slope·x to the box [MinX, MaxX] × [MinY, MaxY] for drawing.
	/// Each end first tries the vertical edge at MinX or MaxX; if y there falls outside the box, it
	/// uses the crossing with the bottom or top edge, picked by the sign of Slope. Returns false
	/// when the line misses the box at either end.
	/// </summary>
	public static bool Fit_Regression_Line(double MinX, double MaxX, 
					       double MinY, double MaxY, 
					       double Slope, double Intercept, 
					       out double X1, out double X2,
					       out double Y1, out double Y2) {
	    double y1, x1, y2, x2;
	    y1 = Intercept + (Slope * MinX);
	    y2 = Intercept + (Slope * MaxX);
	    // Box [0,10]×[0,10] with intercept −5 and slope 1: y1 = −5 is outside, x1 = 5 is inside,
	    // so the first end is (5, 0); y2 = 5 is inside, so the second end is (10, 5). Slope 0
	    // divides by zero here, leaving only the vertical-edge tests able to succeed.
	    x1 = ((Slope >= 0.0 ? MinY : MaxY) - Intercept) / Slope;
	    x2 = ((Slope >= 0.0 ? MaxY : MinY) - Intercept) / Slope;
	    // Outputs start as NaN, so an end that fails keeps NaN in its coordinates.
	    X1 = X2 = Y1 = Y2 = double.NaN;
	    if (y1 <= MaxY && y1 >= MinY) {
		Y1 = y1;
		X1 = MinX;
	    }
	    else if (x1 <= MaxX && x1 >= MinX) {
		if (Slope >= 0.0)
		    Y1 = MinY;
		else
		    Y1 = MaxY;
		X1 = x1;
	    }
	    else {
		return false;
	    }
	    if (y2 <= MaxY && y2 >= MinY) {
		Y2 = y2;
		X2 = MaxX;
	    }
	    else if (x2 <= MaxX && x2 >= MinX) {
		if (Slope >= 0.0)
		    Y2 = MaxY;
		else
		    Y2 = MinY;
		X2 = x2;
	    }
	    else {
		return false;
	    }
	    return true;
	}

	/// <summary>
	/// Upper-tail probability of an F statistic via the incomplete beta: x = ν₁F/(ν₂ + ν₁F), result
	/// 1 − Calc.Incm_Beta(x, ν₁/2, ν₂/2) with the log beta from Calc.Gamma_Log. F = 2, ν₁ = 1 and
	/// ν₂ = 10 give x = 2/12 ≈ 0.167. NaN or non-positive inputs, including F = 0, give NaN.
	/// </summary>
	public static double calc_ANOVA_P_Value(double area,            
                                            double num_df, 
                                            double den_df) { 
	if (double.IsNaN(area))
	    return double.NaN;

	if (double.IsNaN(num_df))
	    return double.NaN;

	if (double.IsNaN(den_df))
	    return double.NaN;

	if (area <= 0)
	    return double.NaN;

	if (num_df <= 0)
	    return double.NaN;

	if (den_df <= 0)
	    return double.NaN;

        double x, a, b, val;
        x = num_df * area;
        x /= den_df + x;
        a = num_df / 2.0;
        b = den_df / 2.0;

        double bet = Calc.Gamma_Log(a) + Calc.Gamma_Log(b) -
                     Calc.Gamma_Log(a + b);

        val = 1.0 - Calc.Incm_Beta(x, a, b, bet);
        // A zero or negative result from rounding is reported as 0.
        if (val <= 0.0)
            return 0.0;
        return val;
    }

	/// <summary>
	/// Reduces a multiple regression to a line in predictor Xindex by holding every other predictor
	/// at its column minimum: intercept = β₀ + Σ_{i≠Xindex} β_{i+1}·min_i, slope = β_{Xindex+1}. β
	/// = [1, 2, 3] with Xindex 0 and a second-column minimum of 4 give intercept 13 and slope 2.
	/// </summary>
	public static void Derive_Minimum_Regression_Line(int n, int p, int Xindex,
		double[] BetaVec, double[,] dataMatrix, out double slope, out double intercept) {
	    int i;
	    slope = double.NaN;
	    intercept = BetaVec[0];
	    double[] minbetavec = MatVec.get_Minimum_Vector_by_Column(n, p, 
				                                  dataMatrix);
	    slope = BetaVec[Xindex + 1];
	    for (i = 0; i < p; i++) {
	        if (i != Xindex) {
			intercept = intercept + BetaVec[i + 1] * minbetavec[i];
	        }
	    }
	    return;	
	}

	/// <summary>
	/// Same reduction with the other predictors held at their column means.
	/// </summary>
	public static void Derive_Mean_Regression_Line(int n, int p, int Xindex,
		double[] BetaVec, double[,] dataMatrix, out double slope, out double intercept) {
	    int i;
	    slope = double.NaN;
	    intercept = BetaVec[0];
	    double[] mbetavec = MatVec.get_Mean_Vector(n, p, 
				                                  dataMatrix);
	    slope = BetaVec[Xindex + 1];
	    for (i = 0; i < p; i++) {
	        if (i != Xindex) {
			intercept = intercept + BetaVec[i + 1] * mbetavec[i];
	        }
	    }
	    return;	
	}

	/// <summary>
	/// Same reduction with the other predictors held at their column maxima.
	/// </summary>
	public static void Derive_Maximum_Regression_Line(int n, int p, int Xindex,
		double[] BetaVec, double[,] dataMatrix, out double slope, out double intercept) {
	    int i;
	    slope = double.NaN;
	    intercept = BetaVec[0];
	    double[] maxbetavec = MatVec.get_Maximum_Vector_by_Column(n, p, 
				                                  dataMatrix);
	    slope = BetaVec[Xindex + 1];
	    for (i = 0; i < p; i++) {
	        if (i != Xindex) {
			intercept = intercept + BetaVec[i + 1] * maxbetavec[i];
	        }
	    }
	    return;	
	}

	/// <summary>
	/// Other predictors held at 0: intercept β₀ and slope β_{Xindex+1}, with the index shifted by
	/// one for the intercept.
	/// </summary>
	public static void Derive_Zero_Regression_Line(int Xindex,
		double[] BetaVec, out double slope, out double intercept) {
	    intercept = BetaVec[0];
	    slope = BetaVec[Xindex + 1];
	    return;	
	}

	/// <summary>
	/// Pearson-type correlation of column 1 (x) with column 0 (y), centred on means weighted by
	/// Wvec while the cross and squared sums are unweighted. n &lt; 2, null data or any NaN value
	/// gives NaN.
	/// </summary>
	public static double _calc_Correlation_Coefficient(int n,
			double[] Wvec,
	    	        double[,] dataMatrix) {
	    double temp1 = 0;
	    double temp2 = 0;
	    double temp3 = 0;
	    double temp4 = 0;
	    int i;

	    if (n < 2) {
	 	return double.NaN;
	    }

	    if (dataMatrix == null) {
	 	return double.NaN;
	    }

	    for (i = 0; i < n; i++) {
	 	if (double.IsNaN(dataMatrix[i, 0])) {
		    return double.NaN;
		}
		if (double.IsNaN(dataMatrix[i, 1])) {
		    return double.NaN;
		}
	    }

	    double[] MeanVec = MatVec.get_Weighted_Mean_Vector(n, 2, 
			              Wvec, dataMatrix);
	    double Xmean = MeanVec[1];
	    double Ymean = MeanVec[0];


	    for (i = 0; i < n; i++) {
		temp1 += (dataMatrix[i, 1] - Xmean) * (dataMatrix[i, 0] - Ymean);
		temp3 += Math.Pow(dataMatrix[i, 1] - Xmean, 2.0);
		temp4 += Math.Pow(dataMatrix[i, 0] - Ymean, 2.0);
	    }

	    temp2 = Math.Sqrt(temp3 * temp4);

	    return temp1 / temp2;
	}

	/// <summary>
	/// Plain Pearson correlation Σ(dx·dy)/sqrt(Σdx²·Σdy²). x = [1, 2, 3] and y = [2, 4, 7] give
	/// Σdxdy = 5, Σdx² = 2, Σdy² ≈ 12.67 and r ≈ 0.993. A constant x or y gives 0/0 = NaN.
	/// </summary>
	public static double calc_Classical_Correlation_Coefficient(int n,
		        double[] Xvec, double[] Yvec) {
	    double temp1 = 0;
	    double temp2 = 0;
	    double temp3 = 0;
	    double temp4 = 0;
	    int i;

	    if (n < 2) {
	 	return double.NaN;
	    }

	    if (Xvec == null || Yvec == null) {
	 	return double.NaN;
	    }

	    for (i = 0; i < n; i++) {
	 	if (double.IsNaN(Xvec[i])) {
		    return double.NaN;
		}
		if (double.IsNaN(Yvec[i])) {
		    return double.NaN;
		}
	    }

	    double Xmean = GStat.calc_Mean(n, Xvec);
	    double Ymean = GStat.calc_Mean(n, Yvec);


	    for (i = 0; i < n; i++) {
		temp1 += (Xvec[i] - Xmean) * (Yvec[i] - Ymean);
		temp3 += Math.Pow(Xvec[i] - Xmean, 2.0);
		temp4 += Math.Pow(Yvec[i] - Ymean, 2.0);
	    }

	    temp2 = Math.Sqrt(temp3 * temp4);

	    return temp1 / temp2;
	}
	
	/// <summary>
	/// Correlation about unweighted means in which the weight multiplies each cross product once
	/// but enters the squared sums squared. Weights of 1 reproduce
	/// calc_Classical_Correlation_Coefficient.
	/// </summary>
	public static double _calc_Dumb_Correlation_Coefficient(int n,
			double[] Wvec,
		        double[] Xvec, double[] Yvec) {
	    double temp1 = 0;
	    double temp2 = 0;
	    double temp3 = 0;
	    double temp4 = 0;
	    int i;

	    if (n < 2) {
	 	return double.NaN;
	    }

	    if (Xvec == null || Yvec == null) {
	 	return double.NaN;
	    }

	    for (i = 0; i < n; i++) {
	 	if (double.IsNaN(Xvec[i])) {
		    return double.NaN;
		}
		if (double.IsNaN(Yvec[i])) {
		    return double.NaN;
		}
	    }

	    double Xmean = GStat.calc_Mean(n, Xvec);
	    double Ymean = GStat.calc_Mean(n, Yvec);

	    for (i = 0; i < n; i++) {
		temp1 += Wvec[i] * (Xvec[i] - Xmean) * (Yvec[i] - Ymean);
		temp3 += Math.Pow(Wvec[i] * (Xvec[i] - Xmean), 2.0);
		temp4 += Math.Pow(Wvec[i] * (Yvec[i] - Ymean), 2.0);
	    }

	    temp2 = Math.Sqrt(temp3 * temp4);

	    return temp1 / temp2;
	}

	/// <summary>
	/// Weighted correlation: MatVec.get_Weighted_Covariance_Matrix of the two-column [x, y] matrix
	/// is converted with get_Correlation_R_Matrix and its off-diagonal entry returned, or NaN when
	/// the conversion yields null.
	/// </summary>
	public static double calc_Correlation_Coefficient(int n,
			double[] Wvec,
		        double[] Xvec, double[] Yvec) {
	    int i;
	    double[,] V = new double[n, 2];
	    for (i = 0; i < n; i++) {
		V[i, 0] = Xvec[i];
		V[i, 1] = Yvec[i];
	    }
	    double[,] Cov = MatVec.get_Weighted_Covariance_Matrix(n, 
                                2, Wvec, V);
	    double[,] Corr = MatVec.get_Correlation_R_Matrix(
                                2, Cov); 

	    if (Corr == null) {
	 	return double.NaN;
	    }

	    return Corr[0, 1];
	}

	/// <summary>
	/// For each column i, regresses it on the other p − 1 columns plus an intercept and sets VIF_i
	/// = 1/(1 − R_i²); R² = 0.8 gives 5 and R² = 1 gives infinity. Needs p ≥ 2, and a singular
	/// design in any of these regressions makes the whole result null.
	/// </summary>
	public static double[] get_OLS_Variation_Inflation_Factor_Vector(int n, int p,
                                                           double[,] dataMatrix) {
	    int i, j;
	    
            if (p < 2) {
                return null;
            }
            if (dataMatrix == null) {
                return null;
            }

	    double[] VIF = new double[p];
	    for (i = 0; i < p; i++) {
		double[] YVec = MatVec.get_Column_From_Matrix(n, p, i, dataMatrix);
		double[,] XMat = MatVec.get_Matrix_Minus_Column(n, p, i, dataMatrix);
		// The intercept plus p − 1 columns makes exactly p columns, which is why p is passed as pp
		// below; despite its name this variable holds the design matrix.
		double[,] InvX_wXw = REG.get_X_Matrix(n, p - 1, XMat);
		double[,] IxX = get_Inverse_X_X_Transpose_Matrix(n, p, InvX_wXw);
		if (IxX == null)
		    return null;
		double[] BVec = get_Beta_Vector(n, p, YVec, 
					InvX_wXw, IxX);
		if (BVec == null)
		    return null;
		double[] Yhat = get_Y_Hat_Vector(n, p, BVec, InvX_wXw);
		double mean = GStat.calc_Mean(n, YVec);
		double sst = 0.0;
		for (j = 0; j < n; j++) {
		    sst += Math.Pow(YVec[j] - mean, 2.0);
		}
		double sse = 0.0;
		for (j = 0; j < n; j++) {
		    sse += Math.Pow(YVec[j] - Yhat[j], 2.0);
		}
		double R_Square = calc_R_Square(sse, sst);
		VIF[i] = 1.0 / (1.0 - R_Square);
	    }
	    return VIF;
	}

        /// <summary>
        /// Forms DM5 = Aᵀ·W·A, with A from MatVec.get_X_Xbar_Matrix and W the diagonal matrix of
        /// Weights, then multiplies each diagonal entry i ≥ 1 by DiXX[i]. Entry 0 is skipped, so
        /// the result has p − 1 values starting at predictor 1.
        /// </summary>
        public static double[] get_Robust_Variation_Inflation_Factor_Vector(int n, int p,
		double[] DiXX,
		double[] Weights, 
                double[,] Matrix) {
            if (p < 2 || Matrix == null)
		return null;
                double[,] DM1 = MatVec.get_Diagonal_Matrix_With_Inserted_Vector(n, Weights);
                double[,] DM2 = MatVec.get_X_Xbar_Matrix(n, p, Matrix);
                double[,] DM3 = MatVec.get_Transpose_Matrix(n, p, DM2);
                double[,] DM4 = MatVec.get_Matrix_Times_Matrix_Product(n, n, p, DM1, DM2);
                double[,] DM5 = MatVec.get_Matrix_Times_Matrix_Product(p, n, p, DM3, DM4);
                double[] out_vec = new double[p - 1];
                for (int i = 1; i < p; i++) {
                    out_vec[i - 1] = DM5[i, i] * DiXX[i];
                }
                return out_vec;
        }

        /// <summary>
        /// Robust multiple-regression driver that returns the standardized residuals of the final
        /// fit. An optional MOut.Leverage step supplies starting weights. Then R_NumbIter weighted
        /// fits run; from the second on, the weights come from the previous fit's scaled residual
        /// distances according to R_Code (1 hard maxcut, 2 Huber, 3 PROP, 4 Tukey biweight, 5 MVT).
        /// P_Value and Rsquare come from a weighted ANOVA with the final weights.
        /// </summary>
        public static double[] get_Iterative_Standardized_Residual_Vector(int n, int p,
						int L_Code,
						int L_IE_Code,
						int L_NumbIter,
						int R_Code,
						int R_NumbIter,
                                                bool L_Beta,
                                                bool Leverage_Flag,
                                                double L_DistAlpha,
                                                double L_Trim,
                                                double L_CritAlpha,
                                                double R_CritAlpha,
                                                double R_DistAlpha,
                                                double R_Trim,
                                                double R_Tuning,
						double[] Y, double[,] dataMatrix, 
						    out double P_Value,
						    out double Rsquare,
						    out string WhyFailed) {
	    int i, j;
	    int pp = p + 1;
	    bool pd_Flag, SingularFlag, IQR_Fix, OKG_Fix;
	    double det, Sum_Weights, Scale, d0cut, maxcut;
	    double[] mwts, mdist;
	    double[] new_wts = new double[n];
	    double[] wts = null;
	    double[] y_vec, ANOVA_Weights;
	    double[] Y_Hat = null;
	    double[] Resid_Vec = null;
	    double[] Rdist_Vector = null;
	    double[,] new_wts_matrix, sqrt_wts, InvX_wXw;
	    double[,] X_vec;
	    double[,] X_Matrix;
	    double[,] orgWmat;

	    WhyFailed = "";
	    P_Value = double.NaN;
	    Rsquare = double.NaN;
	    // Leverage failures end the method with null and a WhyFailed message.
	    if (Leverage_Flag) {
                MOut.Leverage(n, p, L_Code, L_IE_Code, L_NumbIter, L_Beta, 
	        L_DistAlpha, L_Trim, L_CritAlpha, dataMatrix, 
		out pd_Flag, out IQR_Fix, 
		out det, out mwts, out mdist, out orgWmat, 
		out SingularFlag, out OKG_Fix);
		// The checks run in this order, so a singular scatter is reported even when the other
		// flags are set as well.
		if (SingularFlag) {
		    WhyFailed = "Leverage Operation resulted in Singular Covariance Matrix";
		    return null;
		}
		if (OKG_Fix) {
		    WhyFailed = "Leverage Operation resulted in a Singular matrix within OKG computations";
		    return null;
		}
		if (!pd_Flag) {
		    WhyFailed = "Leverage Operation resulted in a Non-Postive Definite Covariance Matrix";
		    return null;
		}
		for (i = 0; i < n; i++) {
		    new_wts[i] = mwts[i];
		}
	    }
	    // Design with an intercept column, giving pp = p + 1 columns.
	    X_Matrix = REG.get_X_Matrix(n, p, dataMatrix);
	    new_wts_matrix = REG.get_Identity_Matrix(n);
	    if (Leverage_Flag) {
	        for (i = 0; i < n; i++) {
		    new_wts_matrix[i, i] = new_wts[i];
	        }
	    }
	    // Both cutoffs are first computed with n as the weight sum.
	    maxcut = calc_D2max(n, R_CritAlpha);
	    d0cut = calc_D0cut(n, 1, n, R_DistAlpha);
	    // Scale starts at n and is replaced by the first fit; it survives only when R_NumbIter <
	    // 1, and then the null residuals make the result null anyway.
	    Scale = n;
	    for (j = 1; j <= R_NumbIter; j++) {
	        if (j > 1) {
		    switch (R_Code) {
		        case 1:
		            new_wts_matrix = REG.get_Regression_IRLS_Weights_Matrix(n, 
		                 maxcut, Rdist_Vector);
		            break;
		        case 2:
		            new_wts_matrix = REG.get_Regression_Huber_Weights_Matrix(n, 
		                 d0cut, Rdist_Vector);
		            break;
		        case 3:
		            new_wts_matrix = REG.get_Regression_PROP_Weights_Matrix(n, 
		                 d0cut, Rdist_Vector);
		            break;
		        case 4:
		            new_wts_matrix = REG.get_Regression_Tukey_Biweight_Weights_Matrix(n, 
		                R_Tuning, Rdist_Vector);
		            break;
		        case 5:
		            new_wts_matrix = REG.get_Regression_MVT_Weights_Matrix(n, R_Trim,
		                Rdist_Vector);
		            break;
		    }
		}
		// Weighted least squares with the current weight matrix, as in Robust_Regression_Line.
		sqrt_wts = REG.get_Square_Root_Weights_Matrix(n, new_wts_matrix);
		Sum_Weights = REG.calc_Weights_Sum(n, new_wts_matrix);
		X_vec = REG.get_Weights_X_Matrix(n, pp, sqrt_wts, X_Matrix);
		InvX_wXw = REG.get_Inverse_X_X_Transpose_Matrix(n, pp, X_vec);
		double[] InvDiag = MatVec.get_Vector_From_Matrix_Diagonal(pp, InvX_wXw);

		y_vec = REG.get_Weights_Y_Vector(n, Y, sqrt_wts);
		wts = REG.get_Weighted_Beta_Vector(n, pp, y_vec, X_vec, InvX_wXw);
		Y_Hat = REG.get_Y_Hat_Vector(n, pp, wts, X_Matrix);
		Resid_Vec = REG.get_Residuals_Vector(n, Y, Y_Hat);
		// Weighted residual standard deviation with the current weights.
		Scale = REG.calc_Sigma2(n, pp, Resid_Vec, new_wts_matrix);

		// A null weight matrix (MVT weights after a NaN distance, for example) makes the weight
		// sum NaN, and the method returns null without setting WhyFailed.
		if (double.IsNaN(Sum_Weights)) {
		    return null;
		}
		// Cutoffs for the next iteration use the current weight sum in place of n.
		maxcut = calc_D2max(Sum_Weights, R_CritAlpha);
		d0cut = calc_D0cut(n, 1, Sum_Weights, R_DistAlpha);

		Rdist_Vector = REG.get_Residual_Distance_Vector(n, Scale, Resid_Vec);
            }

            // Weights from the last matrix drive the weighted ANOVA.
            ANOVA_Weights = MatVec.get_Diagonal_Vector_From_Square_Matrix(n,
                        new_wts_matrix);
            double[] A_Tab = get_ANOVA_Table(n, pp,
		       Y, Y_Hat, ANOVA_Weights);
            P_Value = A_Tab[8];
            Rsquare = calc_R_Square(A_Tab[3], A_Tab[2]);
            // Residuals are standardized with the weighted scale of the last fit, not with the
            // ANOVA MSE.
            return get_Standardized_Residuals(n, Scale, Resid_Vec);

	}

        /// <summary>
        /// Same procedure and R_Code numbering as get_Iterative_Standardized_Residual_Vector, but
        /// it returns the final fitted values and reports Scale as the square root of the weighted
        /// ANOVA MSE. Here the NaN weight-sum check comes before the fit.
        /// </summary>
        public static double[] get_Iterative_Y_Hat_Vector(int n, int p,
						int L_Code,
						int L_IE_Code,
						int L_NumbIter,
						int R_Code,
						int R_NumbIter,
                                                bool L_Beta,
                                                bool Leverage_Flag,
                                                double L_DistAlpha,
                                                double L_Trim,
                                                double L_CritAlpha,
                                                double R_CritAlpha,
                                                double R_DistAlpha,
                                                double R_Trim,
                                                double R_Tuning,
						double[] Y, double[,] dataMatrix, 
						    out double Scale,
						    out double Rsquare,
						    out string WhyFailed) {
	    int i, j;
	    int pp = p + 1;
	    bool pd_Flag, SingularFlag, IQR_Fix, OKG_Fix;
	    double det, Sum_Weights, d0cut, maxcut;
	    double[] mwts, mdist;
	    double[] new_wts = new double[n];
	    double[] wts = null;
	    double[] y_vec;
	    double[] Y_Hat = null;
	    double[] Resid_Vec = null;
	    double[] Rdist_Vector = null;
	    double[,] new_wts_matrix, sqrt_wts, InvX_wXw;
	    double[,] X_vec;
	    double[,] X_Matrix;
	    double[,] orgWmat;

	    WhyFailed = "";
	    Rsquare = double.NaN;
	    Scale = double.NaN;
	    if (Leverage_Flag) {
                MOut.Leverage(n, p, L_Code, L_IE_Code, L_NumbIter, L_Beta, 
	        L_DistAlpha, L_Trim, L_CritAlpha, dataMatrix, 
		out pd_Flag, out IQR_Fix, 
		out det, out mwts, out mdist, out orgWmat, 
		out SingularFlag, out OKG_Fix);
		if (SingularFlag) {
		    WhyFailed = "Leverage Operation resulted in Singular Covariance Matrix";
		    return null;
		}
		if (OKG_Fix) {
		    WhyFailed = "Leverage Operation resulted in a Singular Matrix within OKG Computations";
		    return null;
		}
		if (!pd_Flag) {
		    WhyFailed = "Leverage Operation resulted in a Non-Postive Definite Covariance Matrix";
		    return null;
		}
		for (i = 0; i < n; i++) {
		    new_wts[i] = mwts[i];
		}
	    }
	    X_Matrix = REG.get_X_Matrix(n, p, dataMatrix);
	    new_wts_matrix = REG.get_Identity_Matrix(n);
	    if (Leverage_Flag) {
	        for (i = 0; i < n; i++) {
		    new_wts_matrix[i, i] = new_wts[i];
	        }
	    }
	    // Starting cutoffs use n as the weight sum; they are refreshed after every fit.
	    maxcut = calc_D2max(n, R_CritAlpha);
	    d0cut = calc_D0cut(n, 1, n, R_DistAlpha);
	    for (j = 1; j <= R_NumbIter; j++) {
	        if (j > 1) {
		    switch (R_Code) {
		        case 1:
		            new_wts_matrix = REG.get_Regression_IRLS_Weights_Matrix(n, 
		                 maxcut, Rdist_Vector);
		            break;
		        case 2:
		            new_wts_matrix = REG.get_Regression_Huber_Weights_Matrix(n, 
		                 d0cut, Rdist_Vector);
		            break;
		        case 3:
		            new_wts_matrix = REG.get_Regression_PROP_Weights_Matrix(n, 
		                 d0cut, Rdist_Vector);
		            break;
		        case 4:
		            new_wts_matrix = REG.get_Regression_Tukey_Biweight_Weights_Matrix(n, 
		                R_Tuning, Rdist_Vector);
		            break;
		        case 5:
		            new_wts_matrix = REG.get_Regression_MVT_Weights_Matrix(n, R_Trim,
		                Rdist_Vector);
		            break;
		    }
		}
		sqrt_wts = REG.get_Square_Root_Weights_Matrix(n, new_wts_matrix);
		Sum_Weights = REG.calc_Weights_Sum(n, new_wts_matrix);
		// A null weight matrix stops the method before any fitting, returning null.
		if (double.IsNaN(Sum_Weights)) {
		    return null;
		}
		X_vec = REG.get_Weights_X_Matrix(n, pp, sqrt_wts, X_Matrix);
		InvX_wXw = REG.get_Inverse_X_X_Transpose_Matrix(n, pp, X_vec);
		double[] InvDiag = MatVec.get_Vector_From_Matrix_Diagonal(pp, InvX_wXw);

		y_vec = REG.get_Weights_Y_Vector(n, Y, sqrt_wts);
		wts = REG.get_Weighted_Beta_Vector(n, pp, y_vec, X_vec, InvX_wXw);
		Y_Hat = REG.get_Y_Hat_Vector(n, pp, wts, X_Matrix);
		Resid_Vec = REG.get_Residuals_Vector(n, Y, Y_Hat);

		Scale = REG.calc_Sigma2(n, pp, Resid_Vec, new_wts_matrix);
		maxcut = calc_D2max(Sum_Weights, R_CritAlpha);
		d0cut = calc_D0cut(n, 1, Sum_Weights, R_DistAlpha);

		Rdist_Vector = REG.get_Residual_Distance_Vector(n, Scale, Resid_Vec);
            }

            double[] ANOVA_Weights = MatVec.get_Diagonal_Vector_From_Square_Matrix(n,
	                 new_wts_matrix);
            double[] A_Tab = get_ANOVA_Table(n, pp,
		       Y, Y_Hat, ANOVA_Weights);
            // Scale from the weighted ANOVA MSE replaces the residual scale used in the loop.
            Scale = Math.Sqrt(A_Tab[6]);
            Rsquare = calc_R_Square(A_Tab[3], A_Tab[2]);
            return Y_Hat;

	}

	public static double F_Value(int num_DOF, int Den_DOF, double ConfCoef) {

	    double dummy1 = Calc.Chi_Quantile(num_DOF, ConfCoef);
	    double dummy2 = Calc.Chi_Quantile(Den_DOF, ConfCoef);

	    return double.NaN;
	}

        /// <summary>
        /// F quantile from MatVec.F_Inverse_CDF for the given degrees of freedom and probability.
        /// </summary>
        public static double calc_F_Value(int num_DOF, int Den_DOF, double ConfCoef) {
            return MatVec.F_Inverse_CDF(num_DOF, Den_DOF, ConfCoef);
        }

	/// <summary>
	/// Working–Hotelling multiplier sqrt(2F) for a straight-line band; F = 4 gives W ≈ 2.83.
	/// </summary>
	public static double calc_Working_Hotelling_W_Value(double F_Val) {
	    return Math.Sqrt(2.0 * F_Val);
	}

	/// <summary>
	/// t cutoff from Calc.T_Cutoff_Regression with n − p − 1 degrees of freedom.
	/// </summary>
	public static double calc_W_Value(int n, int p, double ConfCoef) {
 	    double W_Value = Calc.T_Cutoff_Regression(n - p - 1, ConfCoef);
	    return W_Value;
	}

	/// <summary>
	/// Weighted variant that passes p and the weight sum to Calc.T_Cutoff_Regression.
	/// </summary>
	public static double calc_W_Value(int p, double wsum, double ConfCoef) {
	    double W_Value = Calc.T_Cutoff_Regression(p, wsum, ConfCoef);
	    return W_Value;
	}

	/// <summary>
	/// MSE = SSE/(n − pp); Y = [1, 2, 3], Ŷ = [1, 2, 2] and pp = 2 give 1/1 = 1.
	/// </summary>
	public static double calc_MSE(int n, int pp, double[] Y, double[] Yhat) {
	    int i;
	    double sse = 0.0;
	    for (i = 0; i < n; i++) {
		sse += Math.Pow((Y[i] - Yhat[i]),2.0);
	    }
	    double mse = sse;
	    return mse / (n - pp);
	}

        /// <summary>
        /// Standard error of the fitted mean at each of 400 x values: sqrt(MSE·(1/n + (x₀ −
        /// x̄)²/Sxx)), with x̄ and Sxx from the n observed x. X400 must hold at least 400 values
        /// and the result always has 400. n = 10, MSE = 4, x₀ − x̄ = 2 and Sxx = 40 give
        /// sqrt(4·0.2) ≈ 0.894; all x equal makes Sxx 0 and divides by zero.
        /// </summary>
        public static double[] calc_Stdv_Of_Y_Hats_Vector(int n, double mse, double[] Xvec, double[] X400) {
            int i;
            double value1, tss, estX400;
            double[] valvec = new double[400];
            // Xvec_Avg holds 1/n, not an average.
            double Xvec_Avg = 1.0 / n;
            double Xvec_Mean = GStat.calc_Mean(n, Xvec);

            tss = 0.0;
            for (i = 0; i < n; i++) {
                tss += Math.Pow((Xvec[i] - Xvec_Mean), 2.0);
	    }

            for (i = 0; i < 400; i++) {
                estX400 = Math.Pow(X400[i] - Xvec_Mean, 2.0);
                value1 = mse * (Xvec_Avg + (estX400/ tss));
                valvec[i] = Math.Sqrt(value1);
            }
	    return valvec;
	}

        /// <summary>
        /// Multiplies each standard error by the band multiplier W_Value; only the first n entries
        /// of sY are read.
        /// </summary>
        private static double[] get_Offset_Vector(int n, double W_Value, double[] sY) {
	    int i;
	    double[] offsetvector = new double[n];

	    for (i = 0; i < n; i++) {
	        offsetvector[i] = W_Value * sY[i];
	    }
	    return offsetvector;
	}

        /// <summary>
        /// Lower confidence limit along the fitted line over the observed x range. Out_Of_Range is set
        /// if any limit leaves [minY, maxY], so callers can tell the band will not fit the plot.
        /// </summary>
        public static void Fit_Lower_Limit_For_Confidence_Band(int n, double minY, double maxY,
                                              double MSE, double W_Value,
                                              double Slope, double Intercept,
                                              double[] Xvec,
                                              out double[] X_Values, 
                                              out double[] Y_Values, 
					      out bool Out_Of_Range) {
            int i;
            double value1, minX, maxX;
	    double[] x400, y400;
            // The band spans the observed x range, sampled at 400 points along the fitted line by
            // Derive_400_Points_Along_Line.
            minX = GStat.calc_Minimum(n, Xvec);
            maxX = GStat.calc_Maximum(n, Xvec);
            Derive_400_Points_Along_Line(minX, maxX, Slope, Intercept, out x400, out y400);
	    X_Values = null;
	    Y_Values = null;
	    bool flag = false;
	    double[] eY400 = calc_Stdv_Of_Y_Hats_Vector(n, MSE, Xvec, x400);
 	    double[] offsetvec = get_Offset_Vector(x400.Length, W_Value, eY400);
 	    X_Values = new double[x400.Length];
 	    Y_Values = new double[x400.Length];
	    for (i = 0; i < x400.Length; i++) {
		X_Values[i] = x400[i];
		// Lower limit = fitted value − W·se; a point outside [minY, maxY] sets the flag but is
		// still returned.
		Y_Values[i] = value1 = y400[i] - offsetvec[i];
		if (value1 < minY)
		    flag = true;
		if (value1 > maxY)
		    flag = true;
	    }
	    Out_Of_Range = flag;
	    return;
	}

        /// <summary>
        /// Lower confidence limit at caller-supplied points. X_vals must have exactly 400 entries,
        /// because calc_Stdv_Of_Y_Hats_Vector reads and returns 400 values and the offsets are read
        /// for X_vals.Length of them.
        /// </summary>
        public static void Fit_Lower_Limit_For_Confidence_Band(int n, double minY, double maxY,
                                              double MSE, double W_Value,
                                              double[] X_vals,
                                              double[] Y_vals,
                                              double[] Xvec,
                                              out double[] X_Values, 
                                              out double[] Y_Values, 
					      out bool Out_Of_Range) {
	    X_Values = null;
	    Y_Values = null;
	    int i;
	    double value1;
	    bool flag = false;
	    double[] eY400 = calc_Stdv_Of_Y_Hats_Vector(n, MSE, Xvec, X_vals);
 	    double[] offsetvec = get_Offset_Vector(X_vals.Length, W_Value, eY400);
 	    X_Values = new double[X_vals.Length];
 	    Y_Values = new double[X_vals.Length];
	    for (i = 0; i < X_vals.Length; i++) {
		X_Values[i] = X_vals[i];
		Y_Values[i] = value1 = Y_vals[i] - offsetvec[i];
		if (value1 < minY)
		    flag = true;
		if (value1 > maxY)
		    flag = true;
	    }
	    Out_Of_Range = flag;
	    return;
	}

        /// <summary>
        /// Lower confidence limit along the line through (X1, Y1) and (X2, Y2), sampled at 400 x
        /// values from X1 to X2 inclusive; X1 = X2 makes the slope infinite or NaN.
        /// </summary>
        public static void Fit_Lower_Limit_For_Confidence_Band(int n, double minY, double maxY, 
                                              double X1, double X2, double Y1, double Y2,
                                              double MSE, double W_Value,
					      double[] Xvec,
                                              out double[] X_Vals, 
                                              out double[] Y_Vals, 
					      out bool Out_Of_Range) {
            X_Vals = null;
            Y_Vals = null;
	    bool flag = false;
	    int i;
	    double value1;
	    double range, step;
	    range = X2 - X1;
	    step = range / 399.0;
	    double slope = calc_Slope(X1, Y1, X2, Y2);
	    double intercept = calc_Intercept(X1, Y1, X2, Y2);
	    double[] x400 = new double[400];
	    double[] y400 = new double[400];
	    for (i = 0; i < 400; i++) {
		x400[i] = (X1 + i * step);
		y400[i] = (slope * x400[i]) + intercept;
	    }
	    double[] eY400 = calc_Stdv_Of_Y_Hats_Vector(n, MSE, Xvec, x400);
 	    double[] offsetvec = get_Offset_Vector(x400.Length, W_Value, eY400);
 	    X_Vals = new double[400];
 	    Y_Vals = new double[400];
	    for (i = 0; i < 400; i++) {
		X_Vals[i] = x400[i];
		Y_Vals[i] = value1 = y400[i] - offsetvec[i];
		if (value1 < minY)
		    flag = true;
		if (value1 > maxY)
		    flag = true;
	    }
	    Out_Of_Range = flag;
	    return;	
	}

        /// <summary>
        /// Lower confidence limit over [minX, maxX]. An endpoint off minX or maxX is replaced by a
        /// point that Fix_New_Y_Point places on the same line, so the line through the two given
        /// points is kept and then sampled at 400 x values from minX to maxX.
        /// </summary>
        public static void Fit_Lower_Limit_For_Confidence_Band(int n,
					      double minX, double maxX, 
					      double minY, double maxY, 
                                              double X1, double X2, double Y1, double Y2,
                                              double MSE, double W_Value,
					      double[] Xvec,
                                              out double[] X_Vals, 
                                              out double[] Y_Vals, 
					      out bool Out_Of_Range) {
            X_Vals = null;
            Y_Vals = null;
	    double newY1, newY2;

	    if (X1 != minX) {
 	        Fix_New_Y_Point(X1, Y1, X2, Y2, minX, out newY1);
		X2 = minX;
		Y2 = newY1;
	    }
	    if (X2 != maxX) {
		Fix_New_Y_Point(X1, Y1, X2, Y2, maxX, out newY2);
		X2 = maxX;
		Y2 = newY2;
	    }

	    bool flag = false;
	    int i;
	    double value1;
	    double stretchx, xstep;
	    stretchx = maxX - minX;
	    xstep = stretchx / 399.0;
	    double slope = calc_Slope(X1, Y1, X2, Y2);
	    double intercept = calc_Intercept(X1, Y1, X2, Y2);
	    double[] x400 = new double[400];
	    double[] y400 = new double[400];
	    for (i = 0; i < 400; i++) {
		x400[i] = (minX + i * xstep);
		y400[i] = (slope * x400[i]) + intercept;
	    }
	    double[] eY400 = calc_Stdv_Of_Y_Hats_Vector(n, MSE, Xvec, x400);
 	    double[] offsetvec = get_Offset_Vector(x400.Length, W_Value, eY400);
 	    X_Vals = new double[400];
 	    Y_Vals = new double[400];
	    for (i = 0; i < 400; i++) {
		X_Vals[i] = x400[i];
		Y_Vals[i] = value1 = y400[i] - offsetvec[i];
		if (value1 < minY)
		    flag = true;
		if (value1 > maxY)
		    flag = true;
	    }
	    Out_Of_Range = flag;
	    return;
	}

        /// <summary>
        /// Upper confidence limit over the observed x range: fitted value plus W times the standard
        /// error of the mean.
        /// </summary>
        public static void Fit_Upper_Limit_For_Confidence_Band(int n, double minY, double maxY,
                                              double MSE, double W_Value,
                                              double Slope, double Intercept,
                                              double[] Xvec,
                                              out double[] X_Values, 
                                              out double[] Y_Values, 
					      out bool Out_Of_Range) {
            int i;
            double value1, minX, maxX;
	    double[] x400, y400;
            minX = GStat.calc_Minimum(n, Xvec);
            maxX = GStat.calc_Maximum(n, Xvec);
            Derive_400_Points_Along_Line(minX, maxX, Slope, Intercept, out x400, out y400);
	    X_Values = null;
	    Y_Values = null;
	    bool flag = false;
	    double[] eY400 = calc_Stdv_Of_Y_Hats_Vector(n, MSE, Xvec, x400);
 	    double[] offsetvec = get_Offset_Vector(x400.Length, W_Value, eY400);
 	    X_Values = new double[x400.Length];
 	    Y_Values = new double[x400.Length];
	    for (i = 0; i < x400.Length; i++) {
		X_Values[i] = x400[i];
		Y_Values[i] = value1 = y400[i] + offsetvec[i];
		if (value1 < minY)
		    flag = true;
		if (value1 > maxY)
		    flag = true;
	    }
	    Out_Of_Range = flag;
	    return;
	}
	
        /// <summary>
        /// Upper confidence limit at caller-supplied points; X_vals needs exactly 400 entries, as
        /// in the matching lower overload.
        /// </summary>
        public static void Fit_Upper_Limit_For_Confidence_Band(int n, double minY, double maxY,
                                              double MSE, double W_Value,
                                              double[] X_vals,
                                              double[] Y_vals,
                                              double[] Xvec,
                                              out double[] X_Values, 
                                              out double[] Y_Values, 
					      out bool Out_Of_Range) {
	    X_Values = null;
	    Y_Values = null;
	    int i;
	    double value1;
	    bool flag = false;
	    double[] eY400 = calc_Stdv_Of_Y_Hats_Vector(n, MSE, Xvec, X_vals);
 	    double[] offsetvec = get_Offset_Vector(X_vals.Length, W_Value, eY400);
 	    X_Values = new double[X_vals.Length];
 	    Y_Values = new double[X_vals.Length];
	    for (i = 0; i < X_vals.Length; i++) {
		X_Values[i] = X_vals[i];
		Y_Values[i] = value1 = Y_vals[i] + offsetvec[i];
		if (value1 < minY)
		    flag = true;
		if (value1 > maxY)
		    flag = true;
	    }
	    Out_Of_Range = flag;
	    return;
	}

        /// <summary>
        /// Upper limit at 400 x values from X1 to X2; the centre line is interpolated from Y1 to Y2
        /// in equal steps, which gives the same points as the line through both ends.
        /// </summary>
        public static void Fit_Upper_Limit_For_Confidence_Band(int n, double minY, double maxY, 
                                              double X1, double X2, double Y1, double Y2,
                                              double MSE, double W_Value,
					      double[] Xvec,
                                              out double[] X_Vals, 
                                              out double[] Y_Vals, 
					      out bool Out_Of_Range) {
            X_Vals = null;
            Y_Vals = null;
	    bool flag = false;
	    int i;
	    double value1;
	    double range, step;
	    range = X2 - X1;
	    step = range / 399.0;
	    double[] x400 = new double[400];
	    double[] y400 = new double[400];
	    for (i = 0; i < 400; i++) {
		x400[i] = (X1 + i * step);
	    }
	    // Both branches step from Y1 toward Y2 and the comparison only fixes the sign of the step;
	    // Y1 = 1 and Y2 = 5 give upward steps of 4/399.
	    if (Y1 < Y2) {
	    	range = Y2 - Y1;
	        step = range / 399.0;
	        for (i = 0; i < 400; i++) {
		    y400[i] = Y1 + i * step;
	        }
	    }
	    else {
		range = Y1 - Y2;
	        step = range / 399.0;
	        for (i = 0; i < 400; i++) {
		    y400[i] = Y1 - i * step;
	        }
	    }
	    double[] eY400 = calc_Stdv_Of_Y_Hats_Vector(n, MSE, Xvec, x400);
 	    double[] offsetvec = get_Offset_Vector(x400.Length, W_Value, eY400);
 	    X_Vals = new double[400];
 	    Y_Vals = new double[400];
	    for (i = 0; i < 400; i++) {
		X_Vals[i] = x400[i];
		Y_Vals[i] = value1 = y400[i] + offsetvec[i];
		if (value1 < minY)
		    flag = true;
		if (value1 > maxY)
		    flag = true;
	    }
	    Out_Of_Range = flag;
	    return;	
	}

        /// <summary>
        /// Upper limit over [minX, maxX]. Both ends are moved onto the line at minX and maxX, so
        /// the y values running linearly from Y1 to Y2 line up with x over minX to maxX.
        /// </summary>
        public static void Fit_Upper_Limit_For_Confidence_Band(int n,
				      double minX, double maxX, 
				      double minY, double maxY, 
                                      double X1, double X2, double Y1, double Y2,
                                      double MSE, double W_Value,
			      	      double[] Xvec,
                                      out double[] X_Vals, 
                                      out double[] Y_Vals, 
				      out bool Out_Of_Range) {
            X_Vals = null;
            Y_Vals = null;
	    double newY1, newY2;

	    // Each endpoint off the x range is moved along the current line to minX or maxX before the
	    // y values are interpolated.
	    if (X1 != minX) {
		Fix_New_Y_Point(X1, Y1, X2, Y2, minX, out newY1);
		X1 = minX;
		Y1 = newY1;
	    }
	    if (X2 != maxX) {
		Fix_New_Y_Point(X1, Y1, X2, Y2, maxX, out newY2);
		X2 = maxX;
		Y2 = newY2;
	    }

	    bool flag = false;
	    int i;
	    double value1;
	    double stretchx, xstep;
	    double range, step;
	    stretchx = maxX - minX;
	    xstep = stretchx / 399.0;
	    double[] x400 = new double[400];
	    double[] y400 = new double[400];
	    for (i = 0; i < 400; i++) {
		x400[i] = (minX + i * xstep);
	    }
	    if (Y1 < Y2) {
	    	range = Y2 - Y1;
	        step = range / 399.0;
	        for (i = 0; i < 400; i++) {
		    y400[i] = Y1 + i * step;
	        }
	    }
	    else {
		range = Y1 - Y2;
	        step = range / 399.0;
	        for (i = 0; i < 400; i++) {
		    y400[i] = Y1 - i * step;
	        }
	    }
	    double[] eY400 = calc_Stdv_Of_Y_Hats_Vector(n, MSE, Xvec, x400);
 	    double[] offsetvec = get_Offset_Vector(x400.Length, W_Value, eY400);
 	    X_Vals = new double[400];
 	    Y_Vals = new double[400];
	    for (i = 0; i < 400; i++) {
		X_Vals[i] = x400[i];
		Y_Vals[i] = value1 = y400[i] + offsetvec[i];
		if (value1 < minY)
		    flag = true;
		if (value1 > maxY)
		    flag = true;
	    }
	    Out_Of_Range = flag;
	    return;
	}

	/// <summary>
	/// y on the line through two points at New_X: m = (Y2 − Y1)/(X2 − X1), b = Y1 − m·X1. (0,1),
	/// (2,5) and New_X = 3 give 7. Equal X1 and X2 give infinite or NaN.
	/// </summary>
	private static void Fix_New_Y_Point(double X1, double Y1,
			                    double X2, double Y2, 
                                            double New_X, out double New_Y) {
	    double m = (Y2 - Y1) / (X2 - X1);
	    double b = Y1 - m * X1;
	    New_Y = (New_X * m) + b;
	    return;
	}

	/// <summary>
	/// Inverse of Fix_New_Y_Point: the x where the line reaches New_Y; a horizontal line (m = 0)
	/// gives infinite or NaN.
	/// </summary>
	private static void Fix_New_X_Point(double X1, double Y1,
			                    double X2, double Y2, 
                                            double New_Y, out double New_X) {
	    double m = (Y2 - Y1) / (X2 - X1);
	    double b = Y1 - m * X1;
	    New_X = (New_Y - b) / m;
	    return;
	}

	/// <summary>
	/// Intercept of the line through two points; (0,1) and (2,5) give 1.
	/// </summary>
	public static double calc_Intercept(double X1, double Y1,    
                                     double X2, double Y2) {
	    double m = (Y2 - Y1) / (X2 - X1);
	    double b = Y1 - m * X1;
	    return b;
	}

	/// <summary>
	/// Slope of the line through two points; (0,1) and (2,5) give 2. Equal x values divide by zero.
	/// </summary>
	public static double calc_Slope(double X1, double Y1,    
                                     double X2, double Y2) {
	    double m = (Y2 - Y1) / (X2 - X1);
	    return m;
	}



        /// <summary>
        /// Lower prediction limit over the observed x range. It matches the confidence version
        /// except that the standard errors come from get_Stdv_Of_Y_Hats_For_Prediction_Vector,
        /// which adds the variance of a new observation.
        /// </summary>
        public static void Fit_Lower_Limit_For_Prediction_Band(int n, double minY, double maxY,
                                              double MSE, double W_Value,
                                              double Slope, double Intercept,
                                              double[] Xvec,
                                              out double[] X_Values, 
                                              out double[] Y_Values, 
					      out bool Out_Of_Range) {
            int i;
            double value1, minX, maxX;
	    double[] x400, y400;
            minX = GStat.calc_Minimum(n, Xvec);
            maxX = GStat.calc_Maximum(n, Xvec);
            Derive_400_Points_Along_Line(minX, maxX, Slope, Intercept, out x400, out y400);
	    X_Values = null;
	    Y_Values = null;
	    bool flag = false;
	    double[] eY400 = get_Stdv_Of_Y_Hats_For_Prediction_Vector(n, 
                             MSE, Xvec, x400);
 	    double[] offsetvec = get_Offset_Vector(x400.Length, W_Value, eY400);
 	    X_Values = new double[x400.Length];
 	    Y_Values = new double[x400.Length];
	    for (i = 0; i < x400.Length; i++) {
		X_Values[i] = x400[i];
		Y_Values[i] = value1 = y400[i] - offsetvec[i];
		if (value1 < minY)
		    flag = true;
		if (value1 > maxY)
		    flag = true;
	    }
	    Out_Of_Range = flag;
	    return;
	}

        /// <summary>
        /// Lower prediction limit at caller-supplied points; X_vals needs exactly 400 entries.
        /// </summary>
        public static void Fit_Lower_Limit_For_Prediction_Band(int n, double minY, double maxY,
                                              double MSE, double W_Value,
                                              double[] X_vals,
                                              double[] Y_vals,
                                              double[] Xvec,
                                              out double[] X_Values, 
                                              out double[] Y_Values, 
					      out bool Out_Of_Range) {
	    X_Values = null;
	    Y_Values = null;
	    int i;
	    double value1;
	    bool flag = false;
	    double[] eY400 = 
                get_Stdv_Of_Y_Hats_For_Prediction_Vector(n, MSE, 
                          Xvec, X_vals);
 	    double[] offsetvec = get_Offset_Vector(X_vals.Length, W_Value, 
	                      eY400);
 	    X_Values = new double[X_vals.Length];
 	    Y_Values = new double[X_vals.Length];
	    for (i = 0; i < X_vals.Length; i++) {
		X_Values[i] = X_vals[i];
		Y_Values[i] = value1 = Y_vals[i] - offsetvec[i];
		if (value1 < minY)
		    flag = true;
		if (value1 > maxY)
		    flag = true;
	    }
	    Out_Of_Range = flag;
	    return;
	}

        /// <summary>
        /// Lower prediction limit along the line through (X1, Y1) and (X2, Y2), sampled at 400 x
        /// values from X1 to X2.
        /// </summary>
        public static void Fit_Lower_Limit_For_Prediction_Band(int n, double minY, double maxY, 
                                              double X1, double X2, double Y1, double Y2,
                                              double MSE, double W_Value,
					      double[] Xvec,
                                              out double[] X_Vals, 
                                              out double[] Y_Vals, 
					      out bool Out_Of_Range) {
            X_Vals = null;
            Y_Vals = null;
	    bool flag = false;
	    int i;
	    double value1;
	    double range, step;
	    range = X2 - X1;
	    step = range / 399.0;
	    double slope = calc_Slope(X1, Y1, X2, Y2);
	    double intercept = calc_Intercept(X1, Y1, X2, Y2);
	    double[] x400 = new double[400];
	    double[] y400 = new double[400];
	    for (i = 0; i < 400; i++) {
		x400[i] = (X1 + i * step);
		y400[i] = (slope * x400[i]) + intercept;
	    }
	    double[] eY400 = get_Stdv_Of_Y_Hats_For_Prediction_Vector(n, MSE, 
	                                 Xvec, x400);
 	    double[] offsetvec = get_Offset_Vector(x400.Length, W_Value, eY400);
 	    X_Vals = new double[400];
 	    Y_Vals = new double[400];
	    for (i = 0; i < 400; i++) {
		X_Vals[i] = x400[i];
		Y_Vals[i] = value1 = y400[i] - offsetvec[i];
		if (value1 < minY)
		    flag = true;
		if (value1 > maxY)
		    flag = true;
	    }
	    Out_Of_Range = flag;
	    return;	
	}

        /// <summary>
        /// Lower prediction limit over [minX, maxX], with endpoints moved along the same line as in
        /// the matching confidence overload.
        /// </summary>
        public static void Fit_Lower_Limit_For_Prediction_Band(int n,
					      double minX, double maxX, 
					      double minY, double maxY, 
                                              double X1, double X2, double Y1, double Y2,
                                              double MSE, double W_Value,
					      double[] Xvec,
                                              out double[] X_Vals, 
                                              out double[] Y_Vals, 
					      out bool Out_Of_Range) {
            X_Vals = null;
            Y_Vals = null;
	    double newY1, newY2;

	    if (X1 != minX) {
 	        Fix_New_Y_Point(X1, Y1, X2, Y2, minX, out newY1);
		X2 = minX;
		Y2 = newY1;
	    }
	    if (X2 != maxX) {
		Fix_New_Y_Point(X1, Y1, X2, Y2, maxX, out newY2);
		X2 = maxX;
		Y2 = newY2;
	    }

	    bool flag = false;
	    int i;
	    double value1;
	    double stretchx, xstep;
	    stretchx = maxX - minX;
	    xstep = stretchx / 399.0;
	    double slope = calc_Slope(X1, Y1, X2, Y2);
	    double intercept = calc_Intercept(X1, Y1, X2, Y2);
	    double[] x400 = new double[400];
	    double[] y400 = new double[400];
	    for (i = 0; i < 400; i++) {
		x400[i] = (minX + i * xstep);
		y400[i] = (slope * x400[i]) + intercept;
	    }
	    double[] eY400 = get_Stdv_Of_Y_Hats_For_Prediction_Vector(n, MSE, 
	                                  Xvec, x400);
 	    double[] offsetvec = get_Offset_Vector(x400.Length, W_Value, 
	                                  eY400);
 	    X_Vals = new double[400];
 	    Y_Vals = new double[400];
	    for (i = 0; i < 400; i++) {
		X_Vals[i] = x400[i];
		Y_Vals[i] = value1 = y400[i] - offsetvec[i];
		if (value1 < minY)
		    flag = true;
		if (value1 > maxY)
		    flag = true;
	    }
	    Out_Of_Range = flag;
	    return;
	}

        /// <summary>
        /// Upper prediction limit over the observed x range: fitted value plus W times the
        /// prediction standard error.
        /// </summary>
        public static void Fit_Upper_Limit_For_Prediction_Band(int n, double minY, double maxY,
                                              double MSE, double W_Value,
                                              double Slope, double Intercept,
                                              double[] Xvec,
                                              out double[] X_Values, 
                                              out double[] Y_Values, 
					      out bool Out_Of_Range) {
            int i;
            double value1, minX, maxX;
	    double[] x400, y400;
            minX = GStat.calc_Minimum(n, Xvec);
            maxX = GStat.calc_Maximum(n, Xvec);
            Derive_400_Points_Along_Line(minX, maxX, Slope, Intercept, 
                    out x400, out y400);
	    X_Values = null;
	    Y_Values = null;
	    bool flag = false;
	    double[] eY400 = 
                get_Stdv_Of_Y_Hats_For_Prediction_Vector(n, MSE, Xvec, x400);
 	    double[] offsetvec = get_Offset_Vector(x400.Length, W_Value, eY400);
 	    X_Values = new double[x400.Length];
 	    Y_Values = new double[x400.Length];
	    for (i = 0; i < x400.Length; i++) {
		X_Values[i] = x400[i];
		Y_Values[i] = value1 = y400[i] + offsetvec[i];
		if (value1 < minY)
		    flag = true;
		if (value1 > maxY)
		    flag = true;
	    }
	    Out_Of_Range = flag;
	    return;
	}
	
        /// <summary>
        /// Upper prediction limit at caller-supplied points; X_vals needs exactly 400 entries.
        /// </summary>
        public static void Fit_Upper_Limit_For_Prediction_Band(int n, double minY, double maxY,
                                              double MSE, double W_Value,
                                              double[] X_vals,
                                              double[] Y_vals,
                                              double[] Xvec,
                                              out double[] X_Values, 
                                              out double[] Y_Values, 
					      out bool Out_Of_Range) {
	    X_Values = null;
	    Y_Values = null;
	    int i;
	    double value1;
	    bool flag = false;
	    double[] eY400 = 
                get_Stdv_Of_Y_Hats_For_Prediction_Vector(n, MSE, Xvec, X_vals);
 	    double[] offsetvec = get_Offset_Vector(X_vals.Length, W_Value, 
	    	    eY400);
 	    X_Values = new double[X_vals.Length];
 	    Y_Values = new double[X_vals.Length];
	    for (i = 0; i < X_vals.Length; i++) {
		X_Values[i] = X_vals[i];
		Y_Values[i] = value1 = Y_vals[i] + offsetvec[i];
		if (value1 < minY)
		    flag = true;
		if (value1 > maxY)
		    flag = true;
	    }
	    Out_Of_Range = flag;
	    return;
	}

        /// <summary>
        /// Upper prediction limit at 400 x values from X1 to X2, with the centre interpolated from
        /// Y1 to Y2.
        /// </summary>
        public static void Fit_Upper_Limit_For_Prediction_Band(int n, double minY, double maxY, 
                                              double X1, double X2, double Y1, double Y2,
                                              double MSE, double W_Value,
					      double[] Xvec,
                                              out double[] X_Vals, 
                                              out double[] Y_Vals, 
					      out bool Out_Of_Range) {
            X_Vals = null;
            Y_Vals = null;
	    bool flag = false;
	    int i;
	    double value1;
	    double range, step;
	    range = X2 - X1;
	    step = range / 399.0;
	    double[] x400 = new double[400];
	    double[] y400 = new double[400];
	    for (i = 0; i < 400; i++) {
		x400[i] = (X1 + i * step);
	    }
	    if (Y1 < Y2) {
	    	range = Y2 - Y1;
	        step = range / 399.0;
	        for (i = 0; i < 400; i++) {
		    y400[i] = Y1 + i * step;
	        }
	    }
	    else {
		range = Y1 - Y2;
	        step = range / 399.0;
	        for (i = 0; i < 400; i++) {
		    y400[i] = Y1 - i * step;
	        }
	    }
	    double[] eY400 = 
                get_Stdv_Of_Y_Hats_For_Prediction_Vector(n, MSE, Xvec, x400);
 	    double[] offsetvec = get_Offset_Vector(x400.Length, W_Value, 
	    		    eY400);
 	    X_Vals = new double[400];
 	    Y_Vals = new double[400];
	    for (i = 0; i < 400; i++) {
		X_Vals[i] = x400[i];
		Y_Vals[i] = value1 = y400[i] + offsetvec[i];
		if (value1 < minY)
		    flag = true;
		if (value1 > maxY)
		    flag = true;
	    }
	    Out_Of_Range = flag;
	    return;	
	}

        /// <summary>
        /// Upper prediction limit over [minX, maxX], with endpoints moved onto minX and maxX before
        /// the centre is interpolated from Y1 to Y2.
        /// </summary>
        public static void Fit_Upper_Limit_For_Prediction_Band(int n,
				      double minX, double maxX, 
				      double minY, double maxY, 
                                      double X1, double X2, double Y1, double Y2,
                                      double MSE, double W_Value,
			      	      double[] Xvec,
                                      out double[] X_Vals, 
                                      out double[] Y_Vals, 
				      out bool Out_Of_Range) {
            X_Vals = null;
            Y_Vals = null;
	    double newY1, newY2;

	    if (X1 != minX) {
		Fix_New_Y_Point(X1, Y1, X2, Y2, minX, out newY1);
		X1 = minX;
		Y1 = newY1;
	    }
	    if (X2 != maxX) {
		Fix_New_Y_Point(X1, Y1, X2, Y2, maxX, out newY2);
		X2 = maxX;
		Y2 = newY2;
	    }

	    bool flag = false;
	    int i;
	    double value1;
	    double stretchx, xstep;
	    double range, step;
	    stretchx = maxX - minX;
	    xstep = stretchx / 399.0;
	    double[] x400 = new double[400];
	    double[] y400 = new double[400];
	    for (i = 0; i < 400; i++) {
		x400[i] = (minX + i * xstep);
	    }
	    if (Y1 < Y2) {
	    	range = Y2 - Y1;
	        step = range / 399.0;
	        for (i = 0; i < 400; i++) {
		    y400[i] = Y1 + i * step;
	        }
	    }
	    else {
		range = Y1 - Y2;
	        step = range / 399.0;
	        for (i = 0; i < 400; i++) {
		    y400[i] = Y1 - i * step;
	        }
	    }
	    double[] eY400 = 
                     get_Stdv_Of_Y_Hats_For_Prediction_Vector(n, MSE, Xvec, x400);
 	    double[] offsetvec = get_Offset_Vector(x400.Length, 
                                                  W_Value, eY400);
 	    X_Vals = new double[400];
 	    Y_Vals = new double[400];
	    for (i = 0; i < 400; i++) {
		X_Vals[i] = x400[i];
		Y_Vals[i] = value1 = y400[i] + offsetvec[i];
		if (value1 < minY)
		    flag = true;
		if (value1 > maxY)
		    flag = true;
	    }
	    Out_Of_Range = flag;
	    return;
	}



        /// <summary>
        /// Prediction standard error sqrt(MSE·(1 + 1/n + (x₀ − x̄)²/Sxx)), always 400 values. With
        /// the confidence example's n = 10, MSE = 4, x₀ − x̄ = 2 and Sxx = 40 it gives sqrt(4.8) ≈
        /// 2.19.
        /// </summary>
        public static double[] get_Stdv_Of_Y_Hats_For_Prediction_Vector(int n, double mse, 
                                  double[] Xvec, double[] X400) {
            int i;
            double value1, tss, estX400;
            double[] valvec = new double[400];
            double Xvec_Avg = 1.0 / n;
            double Xvec_Mean = GStat.calc_Mean(n, Xvec);

            tss = 0.0;
            for (i = 0; i < n; i++) {
                tss += Math.Pow((Xvec[i] - Xvec_Mean), 2.0);
	    }

            for (i = 0; i < 400; i++) {
                estX400 = Math.Pow(X400[i] - Xvec_Mean, 2.0);
                value1 = mse * (1 + Xvec_Avg + (estX400/ tss));
                valvec[i] = Math.Sqrt(value1);
            }
	    return valvec;
	}

        /// <summary>
        /// 400 evenly spaced x values from minimum to maximum inclusive (step = range/399), with y
        /// on the given line; minimum 0 and maximum 399 give x = 0, 1, …, 399.
        /// </summary>
        private static void Derive_400_Points_Along_Line(
            double minimum_X_Value, double maximum_X_Value,
            double slope, double intercept,
            out double[] X_Points, out double[] Y_Points) {
            int i;
            double range = maximum_X_Value - minimum_X_Value;
            double step = range / 399.0;
            X_Points = new double[400];
            Y_Points = new double[400];
            for (i = 0; i < 400; i++) {
                X_Points[i] = minimum_X_Value + (i * step);
                Y_Points[i] = slope * X_Points[i] + intercept;
            }
	    return;
        }

        /// <summary>
        /// t statistics β_i / se_i; a standard error below 1e-10, including zero, replaces the
        /// ratio with NaN.
        /// </summary>
        public static double[] get_T_Value_For_Regression_Parameters_Vector(
                                         int pp, double[] Bvec, 
                                         double[] StdvBeta) {
            if (Bvec == null || StdvBeta == null)
                return null;
            int i;
            double[] T_Vec = new double[pp];
            for (i = 0; i < pp; i++) {
                T_Vec[i] = Bvec[i] / StdvBeta[i];
                if (StdvBeta[i] < 0.0000000001) {
                    T_Vec[i] = double.NaN;
                }
            }
            return T_Vec;
        }

        /// <summary>
        /// p-values as twice MatVec.calc_T_CDF_for_Regression(n, pp, t); NaN t values stay NaN.
        /// </summary>
        public static double[] get_P_Vector_For_T_Value_Vector(
                                   int n, int pp, double[] T_Vec) {
            if (T_Vec == null)
                return null;
            int i;
            double[] P_Vec = new double[pp];
            for (i = 0; i < pp; i++) {
		if (double.IsNaN(T_Vec[i])) {
		    P_Vec[i] = double.NaN;
		}
		else {
                    P_Vec[i] = 2.0 * MatVec.calc_T_CDF_for_Regression(n, pp, T_Vec[i]);
                }
            }
            return P_Vec;
        }

        /// <summary>
        /// Tolerance 1/VIF aligned with the coefficient vector: entry 0 (the intercept) is NaN and
        /// entry i uses VIFvec[i − 1]; VIF 5 gives 0.2.
        /// </summary>
        public static double[] get_Tolerance_From_VIF_Vector(int pp, double[] VIFvec) {
            if (VIFvec == null)
                return null;
            int i;
            double[] Val_Vec = new double[pp];
            Val_Vec[0] = double.NaN;
            for (i = 1; i < pp; i++) {
                Val_Vec[i] = 1.0 / VIFvec[i-1];
            }
            return Val_Vec;
        }

        /// <summary>
        /// Pads the VIF vector to pp entries, with 0.0 for the intercept.
        /// </summary>
        public static double[] get_Full_VIF_Vector(int pp, double[] VIFvec) {
            int i;
            double[] Val_Vec = new double[pp];
            Val_Vec[0] = 0.0;
            for (i = 1; i < pp; i++) {
                Val_Vec[i] = VIFvec[i-1];
            }
            return Val_Vec;
        }

        public static double[,] _get_Estimates_Inference_Table(int n,
                                                    double ConfCoef,
                                                    double[] Y,
                                                    double[] Yhat,
                                                    double[] Resid, 
                                                    double[] Wts, double[,] Xmat)
	{
            double[,] mat = new double[8, n];
	    return mat;
   	}

        /// <summary>
        /// Straight-line inference table with 11 columns per row: index, x, Y, Ŷ, standard error of
        /// the mean, standard error of prediction, confidence limits (6, 7) and prediction limits
        /// (8, 9) using the t cutoff for n − 2 degrees of freedom, and the residual. MSE is
        /// computed with pp = 2.
        /// </summary>
        public static double[,] get_Estimates_Inference_Table_With_Xvector(int n,
                                                    double ConfCoef,
                                                    double[] Y,
                                                    double[] Yhat,
                                                    double[] Xvec)
	{
            int i;
            double value1;
            double sumx2 = 0.0;
            double temp;
            double mse = REG.calc_MSE(n, 2, Y, Yhat);

            double Xvec_Avg = 1.0 / n;
            double Xvec_Mean = GStat.calc_Mean(n, Xvec);
            double Critical_T_Value = Calc.T_Cutoff_Regression(n - 2, ConfCoef);
            double[,] mat = new double[n, 11];

            sumx2 = 0.0;
            for (i = 0; i < n; i++) {
                sumx2 += Math.Pow(Xvec[i] - Xvec_Mean,2.0);
	    }

            for (i = 0; i < n; i ++)
            {
                mat[i, 0] = i + 1;
                mat[i, 1] = Xvec[i];
                mat[i, 2] = Y[i];
                mat[i, 3] = Yhat[i];
                temp = Math.Pow(Xvec[i] - Xvec_Mean,2.0);

                // With MSE = 4, n = 10, a squared deviation of 4 and Sxx = 40, column 4 is
                // sqrt(0.8) ≈ 0.894 and column 5 sqrt(4.8) ≈ 2.19.
                value1 = mse * (Xvec_Avg + (temp / sumx2));
                mat[i, 4] = Math.Sqrt(value1);

                value1 = mse * (1 + Xvec_Avg + (temp / sumx2));
                mat[i, 5] = Math.Sqrt(value1);

                mat[i, 6] = Yhat[i] - (Critical_T_Value * mat[i, 4]);
                mat[i, 7] = Yhat[i] + Critical_T_Value * mat[i, 4];
                mat[i, 8] = Yhat[i] - Critical_T_Value * mat[i, 5];
                mat[i, 9] = Yhat[i] + Critical_T_Value * mat[i, 5];
                mat[i, 10] = Y[i] - Yhat[i];
            }

            return mat;
        }

        /// <summary>
        /// Multiple-regression inference table with 10 columns: index, Y, Ŷ, the two standard-error
        /// vectors from MatVec.Derive_Regression_Vectors_For_Sqrt_of_s, limits built from each with
        /// the n − pp t cutoff, and the residual.
        /// </summary>
        public static double[,] get_Estimates_Inference_Table(int n, int p,
                                                   double ConfCoef,
                                                   double mse,
                                                   double[] Resid, 
                                                   double[] Y,
                                                   double[] Yhat, 
                                                   double[,] dataMatrix)
	{
            int i;
            int pp = p + 1;
            double Critical_T_Value = Calc.T_Cutoff_Regression(n - pp, ConfCoef);
            double Critical_T_Value_For_Leverage = MatVec.calc_T_Cutoff_Regression(n, p, ConfCoef);
            double[] YHatMinusEst;
            double[] BoundedPlusYHat;
            double[,] mat = new double[n, 10];
	    double [,] X_Matrix = get_X_Matrix(n, p, dataMatrix);
	    MatVec.Derive_Regression_Vectors_For_Sqrt_of_s(n, pp, mse, X_Matrix,
			                      out YHatMinusEst,
					      out BoundedPlusYHat);

            for (i = 0; i < n; i++)
            {
                mat[i, 0] = i + 1;
                mat[i, 1] = Y[i];
                mat[i, 2] = Yhat[i];
                mat[i, 3] = YHatMinusEst[i];
                mat[i, 4] = BoundedPlusYHat[i];
                mat[i, 5] = Yhat[i] - Critical_T_Value * mat[i, 3];
                mat[i, 6] = Yhat[i] + Critical_T_Value * mat[i, 3];
                mat[i, 7] = Yhat[i] - Critical_T_Value * mat[i, 4];
                mat[i, 8] = Yhat[i] + Critical_T_Value * mat[i, 4];
                mat[i, 9] = Resid[i];
            }
            return mat;
        }

        /// <summary>
        /// Weighted straight-line intervals using the weighted x mean, 1/Σw in place of 1/n, and
        /// Sxx with each squared deviation multiplied by its weight.
        /// </summary>
        public static double[,] get_Robust_Estimates_Inference_Table(int n,
                                                    double ConfCoef,
                                                    double mse,
                                                    double[] Wvec,
                                                    double[] Resid,
                                                    double[] Y,
                                                    double[] Yhat,
                                                    double[] Xvec)
	{
            int i;
            double value1;
            double sumeX2 = 0.0;
            double temp;

            // Weighted mean of x from MatVec.calc_Weighted_Mean, and 1/Σw for the leading term of
            // both standard errors.
            double Xvec_Avg = MatVec.calc_Weighted_Mean(n, Wvec, Xvec);
            double weight_Inverse = 1.0 / MatVec.calc_Sum_of_Vector(n, Wvec);
            double Critical_T_Value = Calc.T_Cutoff_Regression(n - 2, ConfCoef);
            double[,] mat = new double[n, 11];

            sumeX2 = 0.0;
            for (i = 0; i < n; i++) {
                sumeX2 += Wvec[i] * Math.Pow(Xvec[i] - Xvec_Avg,2.0);
	    }

            // Same 11-column layout as get_Estimates_Inference_Table_With_Xvector; the t cutoff
            // uses n − 2 degrees of freedom.
            for (i = 0; i < n; i ++)
            {
                mat[i, 0] = i + 1;
                mat[i, 1] = Xvec[i];
                mat[i, 2] = Y[i];
                mat[i, 3] = Yhat[i];
                temp = Math.Pow(Xvec[i] - Xvec_Avg,2.0);

                value1 = mse * (weight_Inverse + (temp / sumeX2));
                mat[i, 4] = Math.Sqrt(value1);

                value1 = mse * (1 + weight_Inverse + (temp / sumeX2));
                mat[i, 5] = Math.Sqrt(value1);

                mat[i, 6] = Yhat[i] - Critical_T_Value * mat[i, 4];
                mat[i, 7] = Yhat[i] + Critical_T_Value * mat[i, 4];
                mat[i, 8] = Yhat[i] - Critical_T_Value * mat[i, 5];
                mat[i, 9] = Yhat[i] + Critical_T_Value * mat[i, 5];
                mat[i, 10] = Resid[i];
            }
            return mat;
        }

        /// <summary>
        /// Weighted multiple-regression table in the 10-column layout of
        /// get_Estimates_Inference_Table, with standard errors from
        /// MatVec.Derive_Robust_Regression_Vectors_For_Sqrt_of_s and the t cutoff from p and the
        /// weight sum.
        /// </summary>
        public static double[,] get_Robust_Estimates_Inference_Table(int n, int p, 
                                                   double ConfCoef,
                                                   double mse,
						   double[] Wvec, double[] Resid, 
                                                   double[] Y,
                                                   double[] Yhat, 
                                                   double[,] dataMatrix)
	{
            int i;
            int pp = p + 1;
	    double weights = MatVec.calc_Sum_of_Vector(n, Wvec);
            double Critical_T_Value = Calc.T_Cutoff_Regression(p, weights, ConfCoef);
            double[] YHatMinusEst;
            double[] BoundedPlusYHat;
            double[,] mat = new double[n, 10];
	    double [,] X_Matrix = get_X_Matrix(n, p, dataMatrix);
	    MatVec.Derive_Robust_Regression_Vectors_For_Sqrt_of_s(n, pp, mse, Wvec, X_Matrix,
			                      out YHatMinusEst,
					      out BoundedPlusYHat);

            for (i = 0; i < n; i++)
            {
                mat[i, 0] = i + 1;
                mat[i, 1] = Y[i];
                mat[i, 2] = Yhat[i];
                mat[i, 3] = YHatMinusEst[i];
                mat[i, 4] = BoundedPlusYHat[i];
                mat[i, 5] = Yhat[i] - Critical_T_Value * mat[i, 3];
                mat[i, 6] = Yhat[i] + Critical_T_Value * mat[i, 3];
                mat[i, 7] = Yhat[i] - Critical_T_Value * mat[i, 4];
                mat[i, 8] = Yhat[i] + Critical_T_Value * mat[i, 4];
                mat[i, 9] = Resid[i];
            }
            return mat;
        }

        /// <summary>
        /// Cook's distance r²/(pp·MSE) · h/(1 − h)². r = 2, MSE = 1, pp = 2 and h = 0.5 give
        /// (4/2)·(0.5/0.25) = 4; h = 1 divides by zero.
        /// </summary>
        public static double[] get_Cooks_Distances_Vector(int n, int pp, double mse,
                                                         double[] Resid, double[] hat) {
            int i;
	    double[] CD = new double[n];
            double pp_mse = (double)pp * mse;
            for (i = 0; i < n; i++) {
                CD[i] = (Math.Pow(Resid[i], 2.0) / pp_mse) *
                          (hat[i] / Math.Pow((1.0 - hat[i]), 2.0));
            }
            return CD;
        }

        /// <summary>
        /// Externally studentized residuals t_i = r_i sqrt((n − pp − 1) / (SSE(1 − h_i) − r_i²)). The
        /// expression becomes infinite or NaN when the denominator reaches 0.
        /// </summary>
        public static double[] get_Studentuzed_Deleted_Residuals_Vector(int n, int pp,
                             double sse, double[] Resid, double[] hat) {
            int i;
	    double[] SD_Resid = new double[n];
            double temp;
            for (i = 0; i < n; i++) {
                // n − pp − 1 is the error degrees of freedom once observation i is removed.
                temp = ((double)(n - pp - 1)) / (sse * (1.0 - hat[i]) - 
                                      (Math.Pow(Resid[i], 2.0)));
                SD_Resid[i] = Resid[i] * Math.Sqrt(temp);
            }
            return SD_Resid;
        }

        /// <summary>
        /// DFFITS t_i·sqrt(h/(1 − h)); h = 0.2 makes the factor 0.5, so t = 3 gives 1.5.
        /// </summary>
        public static double[] get_DFFits_Vector(int n, double[] SD_Resid,
                                                        double[] hat) {
            int i;
            double[] DFFits = new double[n];
            double temp;
            for (i = 0; i < n; i++) {
                temp = hat[i] / (1.0 - hat[i]);
                DFFits[i] = SD_Resid[i] * Math.Sqrt(temp);
            }
            return DFFits;
        }

        /// <summary>
        /// Six-column diagnostics table with titles: index, residual, h_ii, Cook's distance,
        /// deleted residual and DFFITS; every vector needs n entries.
        /// </summary>
        public static void Derive_Regression_Diagnostics_Table(int n, 
                                double[] Resid, double[] hat, double[] CDvec, 
                                double[] SD_Resid, double[] DFFits, 
                                out string[] Title, out double[,] Table) {
            int i;
	    Table = new double[n, 6];
            Title = new string[6];
            Title[0] = "Obs. #";
            Title[1] = "Residuals";
            Title[2] = "H[i,i]";
            Title[3] = "CD[i]";
            Title[4] = "t[i]";
            Title[5] = "DFFITS";
            for (i = 0; i < n; i++) {
                Table[i, 0] = (double)(i + 1);
                Table[i, 1] = Resid[i];
                Table[i, 2] = hat[i];
                Table[i, 3] = CDvec[i];
                Table[i, 4] = SD_Resid[i];
                Table[i, 5] = DFFits[i];
            }
            return;
        }

        /// <summary>
        /// Builds the same titles and table as Derive_Regression_Diagnostics_Table.
        /// </summary>
        public static void Derive_Regression_Mumble_Table(int n, 
                                double[] Resid, double[] hat, double[] CDvec, 
                                double[] SD_Resid, double[] DFFits, 
                                out string[] Title, out double[,] Table) {
            int i;
	    Table = new double[n, 6];
            Title = new string[6];
            Title[0] = "Obs. #";
            Title[1] = "Residuals";
            Title[2] = "H[i,i]";
            Title[3] = "CD[i]";
            Title[4] = "t[i]";
            Title[5] = "DFFITS";
            for (i = 0; i < n; i++) {
                Table[i, 0] = (double)(i + 1);
                Table[i, 1] = Resid[i];
                Table[i, 2] = hat[i];
                Table[i, 3] = CDvec[i];
                Table[i, 4] = SD_Resid[i];
                Table[i, 5] = DFFits[i];
            }
            return;
        }

    /// <summary>
    /// Coefficient table with rows for the intercept and then XvarName[0..pp−2]; Table columns are
    /// estimate, standard error, t and p, plus tolerance and VIF when both Tol_Vec and VIFvec are
    /// given. ColNames has one more entry than Table has columns because ColNames[0] labels the
    /// row-name column, and nc is that name count (5 or 7). A null among the first four vectors
    /// returns null outputs with nc 0.
    /// </summary>
    public static void Derive_Regression_Estimates_Table(int pp,
                                     double[] Bvec, double[] StdvBeta, 
                                     double[] T_Vec, double[] P_Vec,
                                     double[] Tol_Vec, double[] VIFvec,
                                     string[] XvarName,
                                     out int nc, out string[] ColNames, 
                                     out string[] RowNames, 
                                     out double[,] Table) {
	    if (Bvec == null || 
                T_Vec == null || 
                StdvBeta == null || 
                P_Vec == null) {
		nc = 0;
		ColNames = null;
		RowNames = null;
		Table = null;
		return;
	    }
	    bool rflag = false;
            if (Tol_Vec == null || VIFvec == null) {
                Table = new double[pp, 4];
                ColNames = new string[5];
	        nc = 5;
            }
            else {
	        nc = 7;
                Table = new double[pp, 6];
                ColNames = new string[7];
                ColNames[5] = "Tol Values";
                ColNames[6] = "VIF";
		rflag = true;
            }
            ColNames[0] = "Paramater";
            ColNames[1] = "Estimates";
            ColNames[2] = "Std. Error";
            ColNames[3] = "T-values";
            ColNames[4] = "p-values";
            RowNames = new string[pp];
            RowNames[0] = "intercept";
            for (int i = 1; i < pp; i++) {
                RowNames[i] = XvarName[i - 1];
            }
            for (int i = 0; i < pp; i++) {
                Table[i, 0] = Bvec[i];
                Table[i, 1] = StdvBeta[i];
                Table[i, 2] = T_Vec[i];
                Table[i, 3] = P_Vec[i];
                if (rflag) {
                    Table[i, 4] = Tol_Vec[i];
                    // VIFvec has no intercept entry, hence NaN in row 0 and the i − 1 shift.
                    if (i == 0)
                        Table[i, 5] = double.NaN;
                    else
                        Table[i, 5] = VIFvec[i - 1];
                }
            }
            return;
        }

        /// <summary>
        /// Replaces each Y with the mean of Y over all rows that share its non-negative group id,
        /// while rows with a negative id keep their own value. ids [0, 0, −1] with Y [2, 4, 7] give
        /// [3, 3, 7]. Each row scans all rows, so the cost grows with n².
        /// </summary>
        public static double[] get_Means_Vector(int n, int[] indVec, double[] Yvec) {
            int i, j, k;
            double sum, cnt;
            double[] Y = new double[n];
            for (i = 0; i < n; i++) {
                if (indVec[i] < 0) {
                    Y[i] = Yvec[i];
                    continue;
                }
                cnt = 0.0;
                sum = 0.0;
                k = indVec[i];
                for (j = 0; j < n; j++) {
                    if (indVec[j] != k)
                        continue;
                    cnt += 1.0;
                    sum += Yvec[j];
                }
                Y[i] = sum / cnt;
            }
            return Y;
        }

        /// <summary>
        /// Counts groups: each negative id counts on its own and each distinct non-negative id
        /// counts once, so ids [−1, −1, 3] give 3. A sorted copy is used and indVec is left
        /// unchanged.
        /// </summary>
        public static int calc_C_Count(int n, int[] indVec) {
            int i, Count;
            Count = 0;
   	    if (n < 1)
		return 0;
	    if (indVec == null)
		return 0;

            int k;
            int[] indexed = new int[n];
            for (i = 0; i < n; i++) {
                indexed[i] = indVec[i];
            }
            Sort.IntVectorSort(indexed, 0, n - 1);
            // k starts below every non-negative id, so the first non-negative group is always
            // counted. For [2, 2, 5] this gives 2.
            k = -1;
            // After sorting, the negative ids come first; each is counted separately.
            for (i = 0; i < n && indexed[i] < 0; i++) {
                Count++;
            }
            for (; i < n; i++) {
                if (indexed[i] != k) {
                    Count++;
                    k = indexed[i];
                }
            }
           return Count;
        }

        /// <summary>
        /// Counts distinct non-negative ids and skips negative ones. For ids [−1, 2, 2, 5] the
        /// sorted scan starts at 2, passes the run of 2s, then counts 5, giving 2.
        /// </summary>
        public static int calc_R_Count(int n, int[] indVec) {
            int i, Count;
            Count = 0;
   	    if (n < 1)
		return 0;
	    if (indVec == null)
		return 0;

            int k;
            int[] indexed = new int[n];
            for (i = 0; i < n; i++) {
                indexed[i] = indVec[i];
            }
            Sort.IntVectorSort(indexed, 0, n - 1);
            for (i = 0; i < n; i++) {
		if (indexed[i] >= 0)
		    break;
            }
	    // If every id is negative, i equals n and the counting loop never runs, so the count is 0.
	    if (i < n)
		k = indexed[i];
	    else
		k = indexed[0];
            for (; i < n; i++) {
                if (indexed[i] == k) {
                    Count++;
                    for (; i < n; i++) {
                        if (k != indexed[i])
                            break;
                    }
		    if (i < n) {
		        k = indexed[i];
		        // Stepping back one lets the outer i++ land on the first element of the next run,
		        // which then matches the updated k.
		        i--;
		    }
                }
            }
           return Count;
        }

        /// <summary>
        /// Σ(a − b)²; with a taken from get_Means_Vector it measures how far the values sit from
        /// their group means.
        /// </summary>
        public static double calc_Sum_of_Squares_LOF(int n, double[] Avec, double[] Bvec) {
            double sum = 0.0;
            for (int i = 0; i < n; i++) {
                sum += Math.Pow((Avec[i] - Bvec[i]), 2.0);
            }
            return sum;
        }


	/// <summary>
	/// Prediction intervals for g new rows at once: Ŷ = x·β, s = sqrt(MSE·(1 + x(XᵀX)⁻¹xᵀ)) and
	/// limits Ŷ ± t·s. t uses n − p − 1 degrees of freedom at 1 − α/(2g), a Bonferroni split of α
	/// over the g intervals; ConfCoef 0.95 with g = 5 gives 0.995. All outputs are null when XᵀX is
	/// singular.
	/// </summary>
	public static void Prediction_New_Simultaneous_Observations(int n, int p,
                                                    int g,
                                                    double MSE,
                                                    double ConfCoef,
                                                    double[] BetaVec,
                                                    double[,] dataMatrix,
                                                    double[,] predMatrix,

                                                    out double [] yHat,
                                                    out double[] s_pred,
                                                    out double[] lpl,
                                                    out double[] upl)
	{
        int i, j;
        double alpha = 1.0 - ConfCoef;
        double critval = Calc.T_Cutoff_Regression(n - p - 1, 1.0 - (alpha / (2.0 * g)));
        double[,] X_Matrix = get_X_Matrix(n, p, dataMatrix);
        // predMatrix rows get the same leading 1 as the fitting data, so each new x has p + 1
        // entries matching BetaVec.
        double[,] X_Total = get_X_Matrix(g, p, predMatrix);

        DoubleMatrix XmatrixDM = new DoubleMatrix(X_Matrix);
        DoubleMatrix XtransposeDM = XmatrixDM.Transpose();
        DoubleMatrix DDM = NMathFunctions.Product(XtransposeDM, XmatrixDM);

        DoubleLUFact InvertMatrix = new DoubleLUFact(DDM);
        if (InvertMatrix.IsSingular) {
            yHat = null;
            s_pred = null;
            lpl = null;
            upl = null;
            return;
        }

        DoubleMatrix  DM2  = InvertMatrix.Inverse();
        DoubleVector BetaVecDV= new DoubleVector(BetaVec);

        s_pred = new double[g];
        yHat = new double[g];
        lpl = new double[g];
        upl = new double[g];
        for (i = 0; i < g; i++) {
            double[] smallX_Matrix = new double[p + 1];
            for (j = 0; j < p + 1; j++)
                smallX_Matrix[j] = X_Total[i, j];
            DoubleVector XSmallDV = new DoubleVector(smallX_Matrix);
            DoubleVector DV2 = NMathFunctions.Product(DM2, XSmallDV);
            // The variance term adds 1 for the new observation's own variance.
            s_pred[i] = Math.Sqrt(MSE * (1.0 + NMathFunctions.Dot(XSmallDV, DV2)));
            yHat[i] = NMathFunctions.Dot(XSmallDV, BetaVecDV);
            lpl[i] = yHat[i] - critval * s_pred[i];
            upl[i] = yHat[i] + critval * s_pred[i];
        }
    }

	/// <summary>
	/// Interval table for g new rows from BetaVec, using the two standard-error vectors from
	/// MatVec.Derive_Regression_Vectors_For_Sqrt_of_s and the n − pp t cutoff. There are three
	/// layouts: 8 columns with NaN where either vector is null, 9 columns with the x value in
	/// column 1 when p = 1, and 8 columns otherwise. Pred_X is always the first predictor column.
	/// </summary>
	public static double[,] get_Limits_New_Observations_Table(int n, int p,
                                        int g, double ConfCoef, double mse,
                                        double[] BetaVec,
                                        double[,] predMatrix,
                                        double[,] dataMatrix,
                                        out double[] Pred_X,
                                        out double[] Pred_Y)
	{
            int i, j;
            int pp = p + 1;
            double Critical_T_Value = Calc.T_Cutoff_Regression(n - pp, ConfCoef);
            double[] YHatMinusEst;
            double[] BoundedPlusYHat;
            double[,] mat = null;
	    double [,] data_Matrix = get_X_Matrix(n, p, dataMatrix);
	    double [,] new_Matrix = get_X_Matrix(g, p, predMatrix);
	    MatVec.Derive_Regression_Vectors_For_Sqrt_of_s(n, g, pp, mse, data_Matrix, new_Matrix,
			                      out YHatMinusEst,
					      out BoundedPlusYHat);
	    // In this layout Pred_Y holds the first standard-error vector (or NaN) rather than Ŷ, as
	    // it does in the other two.
	    if (YHatMinusEst == null || BoundedPlusYHat == null) {
	        mat = new double [g, 8];
		Pred_X = new double[g];
		Pred_Y = new double[g];
                for (i = 0; i < g; i++)
                {
                    double YHat = 0.0;
                    // Ŷ = Σ β_j x_j over the intercept and the p predictors.
                    for (j = 0; j < pp; j++)
                    {
                        YHat += BetaVec[j] * new_Matrix[i, j];
                    }
                    mat[i, 0] = i + 1;
                    mat[i, 1] = YHat;
		    Pred_X[i] = predMatrix[i, 0];
		    if (YHatMinusEst == null) {
			mat[i, 2] = double.NaN;
		        mat[i, 4] = double.NaN;
		        mat[i, 5] = double.NaN;
			Pred_Y[i] = double.NaN;
		    }
		    else {
			mat[i, 2] = YHatMinusEst[i];
			Pred_Y[i] = YHatMinusEst[i];
                        mat[i, 4] = YHat - Critical_T_Value * mat[i, 2];
                        mat[i, 5] = YHat + Critical_T_Value * mat[i, 2];
		    }
		    if (BoundedPlusYHat == null) {
			mat[i, 3] = double.NaN;
                        mat[i, 6] = double.NaN;
                        mat[i, 7] = double.NaN;
		    }
		    else {
			mat[i, 3] = BoundedPlusYHat[i];
                        mat[i, 6] = YHat - Critical_T_Value * mat[i, 3];
                        mat[i, 7] = YHat + Critical_T_Value * mat[i, 3];
		    }

                }
		return mat;
	    }
	    // For a single predictor the x value is shown in column 1, moving every later column one
	    // place right.
	    if (p == 1) {
	        mat = new double [g, 9];
            	Pred_X = new double[g];
           	Pred_Y = new double[g];
                for (i = 0; i < g; i++)
                {
                    double YHat = 0.0;
                    for (j = 0; j < pp; j++)
                    {
                        YHat += BetaVec[j] * new_Matrix[i, j];
                    }
                    mat[i, 0] = i + 1;
                    mat[i, 1] = predMatrix[i, 0];
		    Pred_X[i] = predMatrix[i, 0];
                    mat[i, 2] = YHat;
                    mat[i, 3] = YHatMinusEst[i];
		    Pred_Y[i] = YHat;
                    mat[i, 4] = BoundedPlusYHat[i];
                    mat[i, 5] = YHat - Critical_T_Value * mat[i, 3];
                    mat[i, 6] = YHat + Critical_T_Value * mat[i, 3];
                    mat[i, 7] = YHat - Critical_T_Value * mat[i, 4];
                    mat[i, 8] = YHat + Critical_T_Value * mat[i, 4];
                }
		return mat;
	    }
	    mat = new double [g, 8];
            Pred_X = new double[g];
            Pred_Y = new double[g];
            for (i = 0; i < g; i++)
            {
                double YHat = 0.0;
                for (j = 0; j < pp; j++)
                {
                    YHat += BetaVec[j] * new_Matrix[i, j];
                }
                mat[i, 0] = i + 1;
                mat[i, 1] = YHat;
		Pred_X[i] = predMatrix[i, 0];
                mat[i, 2] = YHatMinusEst[i];
		Pred_Y[i] = YHat;
                mat[i, 3] = BoundedPlusYHat[i];
                mat[i, 4] = YHat - Critical_T_Value * mat[i, 2];
                mat[i, 5] = YHat + Critical_T_Value * mat[i, 2];
                mat[i, 6] = YHat - Critical_T_Value * mat[i, 3];
                mat[i, 7] = YHat + Critical_T_Value * mat[i, 3];
            }
            return mat;
        }

	/// <summary>
	/// Weighted counterpart with standard errors from
	/// MatVec.Derive_Robust_Regression_Vectors_For_Sqrt_of_s and the t cutoff from p and the weight
	/// sum; it uses the 9-column layout for p = 1 and 8 columns otherwise.
	/// </summary>
	public static double[,] get_Robust_Limits_New_Observations_Table(int n,
                                        int p, int g, double ConfCoef,
                                        double mse, double[] BetaVec,
					double[] Wvec,
                                        double[,] predMatrix,
                                        double[,] dataMatrix,
                                        out double[] Pred_X,
                                        out double[] Pred_Y)
	{
            int i, j;
            int pp = p + 1;
            double weights = MatVec.calc_Sum_of_Vector(n, Wvec);
            double Critical_T_Value = Calc.T_Cutoff_Regression(p, weights, ConfCoef);
            double[] YHatMinusEst;
            double[] BoundedPlusYHat;
            double[,] mat = new double[g, 8];
	    double [,] data_Matrix = get_X_Matrix(n, p, dataMatrix);
	    double [,] new_Matrix = get_X_Matrix(g, p, predMatrix);
	    MatVec.Derive_Robust_Regression_Vectors_For_Sqrt_of_s(n, g, pp, mse, Wvec,
					     data_Matrix, new_Matrix,
			                      out YHatMinusEst,
					      out BoundedPlusYHat);

	    if (p == 1) {
	        mat = new double [g, 9];
            	Pred_X = new double[g];
           	Pred_Y = new double[g];
                for (i = 0; i < g; i++)
                {
                    double YHat = 0.0;
                    for (j = 0; j < pp; j++)
                    {
                        YHat += BetaVec[j] * new_Matrix[i, j];
                    }
                    mat[i, 0] = i + 1;
                    mat[i, 1] = predMatrix[i, 0];
		    Pred_X[i] = predMatrix[i, 0];
                    mat[i, 2] = YHat;
                    mat[i, 3] = YHatMinusEst[i];
		    Pred_Y[i] = YHat;
                    mat[i, 4] = BoundedPlusYHat[i];
                    mat[i, 5] = YHat - Critical_T_Value * mat[i, 3];
                    mat[i, 6] = YHat + Critical_T_Value * mat[i, 3];
                    mat[i, 7] = YHat - Critical_T_Value * mat[i, 4];
                    mat[i, 8] = YHat + Critical_T_Value * mat[i, 4];
                }
		return mat;
	    }
	    mat = new double [g, 8];
            Pred_X = new double[g];
            Pred_Y = new double[g];
            for (i = 0; i < g; i++)
            {
                double YHat = 0.0;
                for (j = 0; j < pp; j++)
                {
                    YHat += BetaVec[j] * new_Matrix[i, j];
                }
                mat[i, 0] = i + 1;
		Pred_X[i] = predMatrix[i, 0];
                mat[i, 1] = YHat;
		Pred_Y[i] = YHat;
                mat[i, 2] = YHatMinusEst[i];
                mat[i, 3] = BoundedPlusYHat[i];
                mat[i, 4] = YHat - Critical_T_Value * mat[i, 2];
                mat[i, 5] = YHat + Critical_T_Value * mat[i, 2];
                mat[i, 6] = YHat - Critical_T_Value * mat[i, 3];
                mat[i, 7] = YHat + Critical_T_Value * mat[i, 3];
            }
            return mat;
        }

    	/// <summary>
    	/// SSR of an ordinary least-squares fit of Y on X_Matrix, which must already contain the
    	/// intercept column (pp columns).
    	/// </summary>
    	public static double calc_SSR_using_OLS_Regression(int n,
                                          int pp, 
                                          double[] Y, 
                                          double[,] X_Matrix) {
	    double[] Beta_Vec;
	    double[] Y_Hat;
	    double[,] InvX_wXw = get_Inverse_X_X_Transpose_Matrix(n, pp, X_Matrix);
	    Beta_Vec = get_Beta_Vector(n, pp, Y, X_Matrix, InvX_wXw);
	    Y_Hat = get_Y_Hat_Vector(n, pp, Beta_Vec, X_Matrix);
	    return get_SSR(n, pp, Y, Y_Hat);
	}

	/// <summary>
	/// Sequential sums of squares: entry 0 is SSR with the first predictor alone, and entry j is
	/// the increase in SSR when predictor j joins predictors 0..j−1. If SSR is 10 with x₀ and 14
	/// with x₀ and x₁, entry 1 is 4.
	/// </summary>
	public static double[] get_Sequential_SSR_Vector(int n, int p, double[] Y,
			                                      double[,] dataMatrix) {
	    double sum1, sum2;
	    double[] SEQ_SSR = new double[p];
	    
	    double[] xvec = MatVec.get_Column_From_Matrix(n, p, 0, dataMatrix);
	    double[,] mat = new double[n, 1];
	    int i;
	    for (i = 0; i < n; i++) {
		mat[i, 0] = xvec[i];
	    }
	    double[,] X_Matrix = get_X_Matrix(n, 1, mat);
	    // One predictor plus the intercept gives pp = 2.
	    sum2 = REG.calc_SSR_using_OLS_Regression(n, 1 + 1, Y, X_Matrix);
	    SEQ_SSR[0] = sum2;
	    for (int j = 1; j < p; j++) {
	 	xvec = MatVec.get_Column_From_Matrix(n, p, j, dataMatrix);
		// mat grows by one column per step and get_X_Matrix adds the intercept, so pp is j + 2.
		mat = MatVec.get_Matrix_with_Added_Column(n, j, xvec, mat);
		X_Matrix = get_X_Matrix(n, j + 1, mat);
		sum1 = REG.calc_SSR_using_OLS_Regression(n, j + 1 + 1, Y, X_Matrix);
		SEQ_SSR[j] = sum1 - sum2;
		sum2 = sum1;
	    }
	    return SEQ_SSR;
	}

	/// <summary>
	/// Signed sqrt(R²); R² = 0.49 with a negative slope gives −0.7. NaN inputs or a negative R²
	/// give NaN.
	/// </summary>
	public static double calc_Coefficient_Of_Correlation(
               double Slope, double R_sq) {
	    if (double.IsNaN(Slope))
		return double.NaN;
	    if (double.IsNaN(R_sq))
		return double.NaN;
	    if (R_sq < 0.0)
		return double.NaN;
            if (Slope >= 0.0)
		return Math.Sqrt(R_sq);
            return -Math.Sqrt(R_sq);
	}


	public static double calc_R_Square(int M_Code, int n, double[] Ydata, double[] Xdata) {

	    return double.NaN;
	}
    }
}
