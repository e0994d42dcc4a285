/*
 * Builds transformed copies of numeric sample arrays: standardising, power and log re-expressions,
 * ranks and normal scores, nondetect substitution and regression-on-order-statistics imputation,
 * random samples, element-wise arithmetic on two arrays, and trimming. Each method allocates a new
 * output array and reads only the first n entries of its inputs. Most single-array transforms copy
 * the 1e+31 marker value through unchanged instead of transforming it. The ROS methods work on
 * sorted copies with an index array that moves with the values, then call Sort.IndexDataSort on
 * that index before returning. The grouped overloads use MatVec.retrieve_Group_Index_Data or
 * retrieve_Group_Index_Detect_Data to pull out each group with its original positions, run the
 * ungrouped method on it, and write the results back to those positions.
 */
using System;

namespace ScoutLib
{
   /// <summary>
   /// Transform Classes
   /// </summary>
   public class Transform {
      #region Subroutines

      /// <summary>
      /// Subtracts the mean and divides by the standard deviation, both from GStat and computed
      /// over the first n values, giving each entry's distance from the mean in standard
      /// deviations.
      /// </summary>
      public static double[] get_Z_Transform(int n, double[] data) {
         double[] Ztrans = new double[n];
         double Mean = GStat.calc_Mean(n, data);
         double StDev = GStat.calc_Standard_Deviation(n, Mean, data);
         // A NaN deviation means no usable scale exists, so the whole result is dropped rather
         // than filled with NaN entries.
         if (double.IsNaN(StDev)) {
            return null;
         }
         for (int i = 0; i < n; i++) {
            // The 1e+31 marker is copied through unchanged. Every per-element transform below uses
            // the same test, so the marker keeps its position in the output.
            if (data[i] == 1e+31) {
               Ztrans[i] = 1e+31;
            }
            else {
               Ztrans[i] = (data[i] - Mean) / StDev;
            }
         }
         return Ztrans;
      }
      /// <summary>
      /// Subtracts the GStat mean from every non-marker value, so the centred values sum to roughly
      /// zero. For example, {1, 2, 6} with mean 3 becomes {-2, -1, 3}.
      /// </summary>
      public static double[] get_Centered_Array(int n, double[] data) {
         double[] Ctrans = new double[n];
         double Mean = GStat.calc_Mean(n, data);
         for (int i = 0; i < n; i++) {
            if (data[i] == 1e+31) {
               Ctrans[i] = 1e+31;
            }
            else {
               Ctrans[i] = data[i] - Mean;
            }
         }
         return Ctrans;
      }
      /// <summary>
      /// Divides each non-marker value by the standard deviation from the one-argument GStat
      /// overload, without centring first, so the sign and the zero point of the data are kept.
      /// </summary>
      public static double[] get_Scaled_Array(int n, double[] data) {
         double[] Strans = new double[n];
         double StdDev = GStat.calc_Standard_Deviation(n, data);
         for (int i = 0; i < n; i++) {
            if (data[i] == 1e+31) {
               Strans[i] = 1e+31;
            }
            else {
               Strans[i] = data[i] / StdDev;
            }
         }
         return Strans;
      }
      /// <summary>
      /// Replaces each non-marker value with its magnitude.
      /// </summary>
      public static double[] get_Absolute_Array(int n, double[] data) {
         double[] Atrans = new double[n];
         for (int i = 0; i < n; i++) {
            if (data[i] == 1e+31) {
               Atrans[i] = 1e+31;
            }
            else {
               Atrans[i] = System.Math.Abs(data[i]);
            }
         }
         return Atrans;
      }
      /// <summary>
      /// Applies A*x + B to each non-marker value. For example, A = 2 and B = 1 map 3 to 7.
      /// </summary>
      public static double[] get_Linear_Transform(int n, double A, double B, double[] data) {
         double[] LTrans = new double[n];
         for (int i = 0; i < n; i++) {
            if (data[i] == 1e+31) {
               LTrans[i] = 1e+31;
            }
            else {
               LTrans[i] = A * data[i] + B;
            }
         }
         return LTrans;
      }
      /// <summary>
      /// Math.Log returns negative infinity for 0 and NaN for negative input, and those results are
      /// stored as they are. get_Log_Transformed_Array instead rejects such input with null.
      /// </summary>
      public static double[] get_Natural_Log_Transform(int n, double[] data) {
         double[] Lntrans = new double[n];
         for (int i = 0; i < n; i++) {
            if (data[i] == 1e+31) {
               Lntrans[i] = 1e+31;
            }
            else {
               Lntrans[i] = System.Math.Log(data[i]);
            }
         }
         return Lntrans;
      }
      /// <summary>
      /// Base-10 log per value, with the same handling of zero and negative input as the
      /// natural-log version.
      /// </summary>
      public static double[] get_Log10_Transform(int n, double[] data) {
         double[] Log10trans = new double[n];
         for (int i = 0; i < n; i++) {
            if (data[i] == 1e+31) {
               Log10trans[i] = 1e+31;
            }
            else {
               Log10trans[i] = System.Math.Log10(data[i]);
            }
         }
         return Log10trans;
      }
      /// <summary>
      /// Math.Exp overflows to positive infinity for inputs above about 709.78, and such entries
      /// are stored as infinity.
      /// </summary>
      public static double[] get_Exp_Transform(int n, double[] data) {
         double[] Exptrans = new double[n];
         for (int i = 0; i < n; i++) {
            if (data[i] == 1e+31) {
               Exptrans[i] = 1e+31;
            }
            else {
               Exptrans[i] = System.Math.Exp(data[i]);
            }
         }
         return Exptrans;
      }
      /// <summary>
      /// Raises each non-marker value to the power Lamda. For example, Lamda = 0.5 gives square
      /// roots, and a negative base with a fractional power yields NaN from Math.Pow.
      /// </summary>
      public static double[] get_Pow_Transform(int n, double Lamda, double[] data) {
         double[] Pext = new double[n];
         for (int i = 0; i < n; i++) {
            if (data[i] == 1e+31) {
               Pext[i] = 1e+31;
            }
            else {
               Pext[i] = System.Math.Pow(data[i], Lamda);
            }
         }
         return Pext;
      }
      /// <summary>
      /// Box-Cox power transform: natural log when Lambda is exactly 0, otherwise (x^Lambda -
      /// 1)/Lambda. For example, Lambda = 0.5 and x = 4 give (2 - 1)/0.5 = 2.
      /// </summary>
      public static double[] get_Box_Cox_Transform(int n, double Lambda, double[] data) {
         double[] Box_cox = new double[n];
         for (int i = 0; i < n; i++) {
            if (data[i] == 1e+31) {
               Box_cox[i] = 1e+31;
            }
            else if (Lambda == 0.0) {
               Box_cox[i] = System.Math.Log(data[i]);
            }
            else {
               Box_cox[i] = (System.Math.Pow(data[i], Lambda) - 1.0) / Lambda;
            }
         }
         return Box_cox;
      }
      /// <summary>
      /// Adds 1 to each entry of the index array from Sort.get_Ranked_Index, turning it into
      /// 1-based values. Marker values are not treated specially here.
      /// </summary>
      public static double[] get_Ranked_Transform(int n, double[] data) {
         int i;
         double[] Rtrans = new double[n];
         int[] Ranks = Sort.get_Ranked_Index(n, data);
         for (i = 0; i < n; i++) {
            Rtrans[i] = Ranks[i] + 1;
         }
         return Rtrans;
      }
      /// <summary>
      /// Produces random normal scores in the rank order of the data. It sorts a copy of the data
      /// while carrying original positions, draws n standard normal deviates, sorts them, and gives
      /// the k-th smallest draw to the position of the k-th smallest data value. Results differ
      /// between calls because the scores are fresh random draws.
      /// </summary>
      public static double[] get_Rankit_Transform(int n, double[] data) {
         int i;
         int[] Ranks = new int[n];
         double[] DVector = new double[n];
         double[] Rankit = new double[n];
         for (i = 0; i < n; i++) {
            DVector[i] = data[i];
            Ranks[i] = i;
         }
         Sort.DataIndexSort(0, n - 1, DVector, Ranks);
         // The sorted data copy is no longer needed once Ranks holds the order, so DVector is
         // reused for the n random deviates that become the scores.
         DVector = Transform.get_Normal_Distribution(n, 0.0, 1.0);
         Sort.bobsort(DVector, 0, n - 1);
         for (i = 0; i < n; i++) {
            // Ranks[i] holds the original index of the i-th smallest value, so the i-th value of
            // the sorted sample is written to that index. Which value gets which normal score depends on how
            // DataIndexSort leaves Ranks.
            Rankit[Ranks[i]] = DVector[i];
         }
         return Rankit;
      }
      /// <summary>
      /// Copies the data, keeping nondetect values (detects == 0) at their reported value. n &lt; 1
      /// returns null.
      /// </summary>
      public static double[] get_DL_Array(int n, double[] data, double[] detects) {
         if (n < 1) {
            return null;
         }
         int i;
         double[] DL = new double[n];
         for (i = 0; i < n; i++) {
            // A NaN in either array abandons the whole result, even if earlier entries were
            // already filled.
            if (double.IsNaN(detects[i])) {
               return null;
            }
            if (double.IsNaN(data[i])) {
               return null;
            }
            if (data[i] == 1e+31) {
               DL[i] = 1e+31;
            }
            else if (detects[i] == 0.0) {
               DL[i] = data[i];
            }
            else {
               DL[i] = data[i];
            }
         }

         return DL;
      }
      /// <summary>
      /// Halves each nondetect (detects == 0) and copies detects and markers as they are. For
      /// example, a nondetect of 4 becomes 2. Any NaN in either array, or n &lt; 1, returns null.
      /// </summary>
      public static double[] get_DL_Over_2_Array(int n, double[] data, double[] detects) {
         if (n < 1) {
            return null;
         }
         int i;
         double[] DLOV2 = new double[n];
         for (i = 0; i < n; i++) {
            if (double.IsNaN(detects[i])) {
               return null;
            }
            if (double.IsNaN(data[i])) {
               return null;
            }
            if (data[i] == 1e+31) {
               DLOV2[i] = 1e+31;
            }
            else if (detects[i] == 0.0) {
               DLOV2[i] = data[i] / 2.0;
            }
            else {
               DLOV2[i] = data[i];
            }
         }

         return DLOV2;
      }
      /// <summary>
      /// Sets each nondetect (detects == 0) to zero and copies every other value. NaN in either
      /// array, or n &lt; 1, returns null.
      /// </summary>
      public static double[] get_DL_To_Zero_Array(int n, double[] data, double[] detects) {
         if (n < 1) {
            return null;
         }
         int i;
         double[] DL2zero = new double[n];
         for (i = 0; i < n; i++) {
            if (double.IsNaN(detects[i])) {
               return null;
            }
            if (double.IsNaN(data[i])) {
               return null;
            }
            if (data[i] == 1e+31) {
               DL2zero[i] = 1e+31;
            }
            else if (detects[i] == 0.0) {
               DL2zero[i] = 0.0;
            }
            else {
               DL2zero[i] = data[i];
            }
         }

         return DL2zero;
      }
      /// <summary>
      /// Normal-scale regression on order statistics. It sorts the values with their detect flags
      /// and original indices, gets plotting percentiles and normal quantiles for all n positions
      /// from Derive, fits a least-squares line of detected values on their quantiles, and replaces
      /// each nondetect with the line's value at its quantile. It needs at least three entries
      /// whose flag is exactly 1.0. Entries whose flag is exactly 0 are imputed.
      /// </summary>
      public static double[] get_ROS_Normal_Estimated_Array(int n, double[] raw_data, double[] detects) {

         int i;
         int not_det = 0;
         int detect_count = 0;
         int[] ordered_index = new int[n];
         double temp2, temp3, temp4, m, b;
         double[] ROS_data = new double[n];
         double[] temp_data = new double[n];
         double[] temp_detects = new double[n];

         // Make data vector
         for (i = 0; i < n; i++) {
            if (double.IsNaN(raw_data[i])) {
               return null;
            }
            temp_data[i] = raw_data[i];
            if (double.IsNaN(detects[i])) {
               return null;
            }
            temp_detects[i] = detects[i];
            if (temp_detects[i] == 1.0) {
               detect_count += 1;
            }
            ordered_index[i] = i;
         }
         // Three detected points is the minimum this method accepts for the fit; fewer returns
         // null.
         if (detect_count < 3) {
            return null;
         }

         // Sort by increasing value, ranks correspond
         // to lowest censored + low detects, > ranks for censored > detects
         Sort.DataDetectIndexSort(0, n - 1, temp_data, temp_detects, ordered_index);

         // With no nondetects the sorted data is copied unchanged and only the final reordering
         // runs.
         if (GStat.calc_Nondetect_Count(n, temp_detects) > 0) {
            double[] PPO = Derive.get_Percentiles_With_Non_Detects(n, temp_data, temp_detects);
            double[] ND_Q = Derive.get_Normal_Quantiles(n, PPO);

            temp4 = temp3 = temp2 = b = m = 0;
            // Accumulates sums over detected rows only: b = sum of quantiles, m = sum of values,
            // temp3 = sum of squared quantiles, temp2 = sum of quantile*value. not_det ends up as
            // the count of detected rows.
            for (i = 0; i < n; i++) {
               if (temp_detects[i] == 1.0) {
                  b = b + ND_Q[i];
                  m = m + temp_data[i];
                  temp3 = temp3 + ND_Q[i] * ND_Q[i];
                  temp4 = temp4 + Math.Pow(temp_data[i], 2);
                  temp2 = temp2 + ND_Q[i] * temp_data[i];
                  not_det = not_det + 1;
               }
            }
            // Ordinary least-squares slope and intercept. Example: quantiles {-1, 0, 1} with
            // values {2, 4, 6} give b = 0, m = 12, temp3 = 2, temp2 = 4 and count 3, so Beta =
            // (3*4 - 0)/(3*2 - 0) = 2 and Alpha = 12/3 - 0 = 4.
            double Beta = (not_det * temp2 - b * m) / (not_det * temp3 - b * b);
            double Alpha = m / not_det - Beta * b / not_det;

            // Continuing the example, a nondetect at quantile -1.5 becomes 4 + 2*(-1.5) = 1.
            // Detected values are copied as they are.
            for (i = 0; i < n; i++) {
               if (temp_detects[i] == 0.0) {
                  ROS_data[i] = Alpha + Beta * ND_Q[i];
               }
               else {
                  ROS_data[i] = temp_data[i];
               }
            }
         }
         else {
            for (i = 0; i < n; i++) {
               ROS_data[i] = temp_data[i];
            }
         }
         // Re-sort data by ordered index
         Sort.IndexDataSort(0, n - 1, ordered_index, ROS_data);
         return ROS_data;
      }
      /// <summary>
      /// Gamma-scale regression on order statistics. It fits gamma shape and scale (GAM.calc_K_Star
      /// and calc_Theta_Star) to the detected values, maps the plotting percentiles of all
      /// positions to gamma quantiles, regresses detected values on those quantiles, and imputes
      /// nondetects from the line. Imputed values that are not positive are replaced by
      /// Low_ROS_Constant.
      /// </summary>
      public static double[] get_ROS_Gamma_Estimated_Array(int n, double Low_ROS_Constant,
         double[] raw_data, double[] detects) {

         int i, j, detect_count;
         int detect_index = 0;
         int[] ordered_index = new int[n];
         double adjust, K_Star, Mean, Theta_Star, temp2, temp3, temp4, temp5, temp6, m, b;
         double[] temp_data = new double[n];
         double[] temp_detects = new double[n];

         // Fewer than four values returns null before any input is read.
         if (n < 4) {
            return null;
         }
         // Create  vectors
         for (i = 0; i < n; i++) {
            if (double.IsNaN(raw_data[i])) {
               return null;
            }
            // Values must be strictly positive and flags must lie in [0, 1]; any violation returns
            // null.
            if (raw_data[i] <= 0) {
               return null;
            }
            if (double.IsNaN(detects[i])) {
               return null;
            }
            if (detects[i] < 0 || detects[i] > 1) {
               return null;
            }
            temp_data[i] = raw_data[i];
            temp_detects[i] = detects[i];
            if (temp_detects[i] == 0.0) {
               detect_index += 1;
            }
            ordered_index[i] = i;
         }
         // No ND data
         if (detect_index == 0) {
            return temp_data;
         }
         Sort.DataDetectIndexSort(0, n - 1, temp_data, temp_detects, ordered_index);
         // sorted increasing by value, ranks correspond
         // rank = 0 equals lowest censored + low detects
         // rank = n-1 equals greatest detect
         detect_count = GStat.calc_Detect_Count(n, temp_detects);
         // At least three detected values are required for the gamma fit and the regression.
         if (detect_count < 3) {
            return null;
         }
         // No ND data
         if (detect_count == n) {
            return temp_data;
         }
         // The gamma parameters are estimated from detected values only, gathered here in sorted
         // order.
         double[] Detected_Data = new double[detect_count];

         j = 0;
         for (i = 0; i < n; i++) {
            if (temp_detects[i] == 1.0) {
               Detected_Data[j++] = temp_data[i];
            }
         }

         K_Star = GAM.calc_K_Star(detect_count, Detected_Data);
         Mean = GStat.calc_Mean(detect_count, Detected_Data);
         Theta_Star = GAM.calc_Theta_Star(Mean, K_Star);

         // Percentiles use the sorted values and flags, so ND_Q[i] lines up with temp_data[i].
         double[] PPO = Derive.get_Percentiles_With_Non_Detects(n, temp_data, temp_detects);
         double[] ND_Q = Derive.get_Gamma_Quantiles(n, K_Star, Theta_Star, PPO);

         temp6 = temp5 = temp4 = temp3 = temp2 = b = m = 0;
         for (i = 0; i < n; i++) {
            if (temp_detects[i] == 1.0) {
               b = b + ND_Q[i];
               m = m + temp_data[i];
               temp3 = temp3 + ND_Q[i] * ND_Q[i];
               temp4 = temp4 + temp_data[i] * temp_data[i];
               temp2 = temp2 + ND_Q[i] * temp_data[i];
            }
         }

         // Slope numerator (count*sum qy - sum q*sum y) and denominator (count*sum q^2 - (sum
         // q)^2), built in steps and reusing the temp variables.
         temp5 = detect_count * temp2;
         temp6 = b * m;
         adjust = temp5 - temp6;
         temp5 = detect_count * temp3;
         temp6 = b * b;
         temp4 = temp5 - temp6;

         double Beta = adjust / temp4;
         double Alpha = (m - Beta * b) / detect_count;
         // An intercept with magnitude at or below 1e-7 is set to exactly 0.
         Alpha = Math.Abs(Alpha) > (1.0E-07) ? Alpha : 0;
         for (i = 0; i < n; i++) {
            if (temp_detects[i] == 0.0) {
               adjust = Alpha + Beta * ND_Q[i];
               // A fitted value at or below zero is replaced by Low_ROS_Constant, which keeps
               // every imputed value on the constant's side when the line crosses zero.
               if (adjust > 0.0) {
                  temp_data[i] = adjust;
               }
               else {
                  temp_data[i] = Low_ROS_Constant;
               }
            }
         }
         // ordered_index moved with the values during the sort, so sorting on it returns the
         // values to input order.
         Sort.IndexDataSort(0, n - 1, ordered_index, temp_data);
         return temp_data;
      }
      /// <summary>
      /// Lognormal regression on order statistics: the same steps as the normal version, but the
      /// line is fitted to natural logs of the detected values, and imputed nondetects are
      /// exponentiated back to the data scale.
      /// </summary>
      public static double[] get_ROS_Log_Estimated_Array(int n, double[] raw_data, double[] detect) {

         int i;
         int not_det = 0;
         int detect_count = 0;
         int[] ordered_index = new int[n];
         double temp2, temp3, temp4, m, b, Beta, Alpha;
         double[] log_transform_data = new double[raw_data.Length];
         double[] ROS_data = new double[raw_data.Length];
         double[] temp_data = new double[n];
         double[] temp_detects = new double[n];


         // Make data vector
         for (i = 0; i < n; i++) {
            if (double.IsNaN(raw_data[i])) {
               return null;
            }
            temp_data[i] = raw_data[i];
            if (double.IsNaN(detect[i])) {
               return null;
            }
            temp_detects[i] = detect[i];
            if (temp_detects[i] == 1.0) {
               detect_count += 1;
            }
            ordered_index[i] = i;
         }
         if (detect_count < 3) {
            return null;
         }

         // Sort by increasing value, ranks correspond
         // to lowest censored + low detects, > ranks for censored > detects
         Sort.DataDetectIndexSort(0, n - 1, temp_data, temp_detects, ordered_index);
         // Any value that is zero or negative makes get_Log_Transformed_Array return null, which
         // fails the whole method.
         log_transform_data = Transform.get_Log_Transformed_Array(n, temp_data);
         if (log_transform_data == null) {
            return null;
         }
         else if (NDStat.get_Nondetect_Count(n, temp_detects) > 0) {
            double[] PPO = Derive.get_Percentiles_With_Non_Detects(n, temp_data, temp_detects);
            double[] ND_Q = Derive.get_Normal_Quantiles(n, PPO);

            temp4 = temp3 = temp2 = b = m = 0;
            for (i = 0; i < n; i++) {
               if (temp_detects[i] == 1.0) {
                  b = b + ND_Q[i];
                  m = m + log_transform_data[i];
                  temp3 = temp3 + ND_Q[i] * ND_Q[i];
                  temp4 = temp4 + Math.Pow(log_transform_data[i], 2);
                  temp2 = temp2 + ND_Q[i] * log_transform_data[i];
                  not_det = not_det + 1;
               }
            }
            // Same least-squares formulas as the normal version, applied to log values. For
            // example, a fitted log value of 0 gives an imputed value of e^0 = 1.
            Beta = (not_det * temp2 - b * m) / (not_det * temp3 - b * b);
            Alpha = m / not_det - Beta * b / not_det;

            for (i = 0; i < n; i++) {
               if (temp_detects[i] == 0.0) {
                  // Exponentiating keeps every imputed value positive whatever the fitted line
                  // gives.
                  ROS_data[i] = Math.Exp(Alpha + Beta * ND_Q[i]);
               }
               else {
                  ROS_data[i] = temp_data[i];
               }
            }
         }
         else {
            for (i = 0; i < n; i++) {
               ROS_data[i] = temp_data[i];
            }
         }
         // Re-sort data by ordered index
         Sort.IndexDataSort(0, n - 1, ordered_index, ROS_data);
         return ROS_data;
      }
      /// <summary>
      /// Replaces each nondetect (detects == 0) with its value times a draw from
      /// Utility.Rand().NextDouble(). Treating that draw as uniform on [0,1), a nondetect of 10
      /// becomes some value from 0 up to but not including 10. Results change between calls.
      /// </summary>
      public static double[] get_Uniform_Estimated_NDs_Array(int n, double[] data, double[] detects) {
         if (n < 1) {
            return null;
         }
         int i;
         double[] Uniform_est_NDs = new double[n];
         for (i = 0; i < n; i++) {
            if (double.IsNaN(detects[i])) {
               return null;
            }
            if (double.IsNaN(data[i])) {
               return null;
            }
            if (data[i] == 1e+31) {
               Uniform_est_NDs[i] = 1e+31;
            }
            else if (detects[i] == 0.0) {
               // Each nondetect gets its own independent draw.
               Uniform_est_NDs[i] = data[i] * Utility.Rand().NextDouble();
            }
            else {
               Uniform_est_NDs[i] = data[i];
            }
         }
         return Uniform_est_NDs;
      }
      /// <summary>
      /// Same per-entry rule as the ungrouped overload, with an independent random scale for each
      /// nondetect. The result is computed over all n entries in one pass.
      /// </summary>
      public static double[] get_Uniform_Estimated_NDs_Array(int n, int g, string[] grp_Items,
         string[] groupVector, double[] data, double[] detects) {
         if (n < 1) {
            return null;
         }
         int i;
         double[] Uniform_est_NDs = new double[n];
         for (i = 0; i < n; i++) {
            if (double.IsNaN(detects[i])) {
               return null;
            }
            if (double.IsNaN(data[i])) {
               return null;
            }
            if (data[i] == 1e+31) {
               Uniform_est_NDs[i] = 1e+31;
            }
            else if (detects[i] == 0.0) {
               Uniform_est_NDs[i] = data[i] * Utility.Rand().NextDouble();
            }
            else {
               Uniform_est_NDs[i] = data[i];
            }
         }
         return Uniform_est_NDs;
      }
      /// <summary>
      /// Arcsine of each value. Values above 1, including the 1e+31 marker, become 1e+31. Math.Asin
      /// returns NaN for values below -1.
      /// </summary>
      public static double[] get_ArcSine_Transform(int n, double[] data) {
         double[] Asintrans = new double[n];
         for (int i = 0; i < n; i++) {
            if (data[i] > 1.0) {
               Asintrans[i] = 1e+31;
            }
            else {
               Asintrans[i] = System.Math.Asin(data[i]);
            }
         }
         return Asintrans;
      }
      #endregion

      /// <summary>
      /// Returns an ascending copy of the first n values, leaving data untouched. It returns null
      /// for null data, n &lt; 1, or n larger than the array.
      /// </summary>
      public static double[] get_Ordered_Array(int n, double[] data) {
         if (data == null || n < 1 || n > data.Length) {
            return null;
         }
         int i;
         double[] OData = new double[n];
         for (i = 0; i < n; i++) {
            OData[i] = data[i];
         }
         Sort.bobsort(OData, 0, n - 1);
         return OData;
      }
      /// <summary>
      /// Output position i takes input position n-1-i. For example, {1, 2, 3} becomes {3, 2, 1}. n
      /// must not exceed data.Length.
      /// </summary>
      public static double[] get_Reversed_Array(int n, double[] data) {
         if (n < 1 || data == null) {
            return null;
         }
         int i;
         double[] ReverseArray = new double[n];
         for (i = 0; i < n; i++) {
            ReverseArray[i] = data[n - 1 - i];
         }
         return ReverseArray;
      }
      /// <summary>
      /// Computes tie-averaged ranks in original order. It sorts a copy while tracking positions,
      /// ranks the sorted copy with get_Ranked_Array, then sorts the ranks on the saved positions
      /// so each rank returns to its own value's position.
      /// </summary>
      public static double[] get_Unordered_Ranked_Array(int n, double[] data) {
         int i;
         int[] indx = new int[n];
         double[] xdata = new double[n];
         for (i = 0; i < n; i++) {
            indx[i] = i;
            xdata[i] = data[i];
         }
         Sort.DataIndexSort(0, n - 1, xdata, indx);
         double[] rank = Transform.get_Ranked_Array(n, xdata);
         Sort.IndexDataSort(0, n - 1, indx, rank);
         return rank;
      }
      /// <summary>
      /// Assigns 1-based ranks to already sorted data, giving tied runs the average of their
      /// positions. For example, {1, 2, 2, 5} gives {1, 2.5, 2.5, 4}. Fewer than two values returns
      /// null.
      /// </summary>
      public static double[] get_Ranked_Array(int n, double[] ordered_data) {
         int x = 0, i = 0;
         double rank, last;

         double[] ranked = new double[n];
         if (n < 2) {
            return null;
         }

         do {
            rank = 1;
            last = x + 1;
            // Extends the tie run while the next value is equal. rank counts the run length and
            // last sums the 1-based positions: for the 2s, last = 2 + 3 = 5 and rank = 2.
            while ((x + 1 < n) && (ordered_data[x] == ordered_data[x + 1])) {
               x++;
               rank++;
               last = last + x + 1;
            }
            // Writes last/rank, the mean position of the run, to every member of the run (5/2 =
            // 2.5 above). i then starts the next run.
            while (i <= x) {
               ranked[i] = last / rank;
               i++;
            }
            x++;
         } while (x < n);
         return ranked;
      }
      /// <summary>
      /// Extracts the detected values (flag exactly 1.0) in input order into an array sized by
      /// NDStat.get_Detect_Count. It returns null when that count is not positive or any value or
      /// flag is NaN.
      /// </summary>
      public static double[] get_Observed_Data_Array(int n, double[] data, double[] detects) {
         int i;
         int j = 0;
         int cnt = 0;
         double[] xData = null;
         cnt = NDStat.get_Detect_Count(n, detects);
         if (cnt <= 0) {
            return null;
         }
         xData = new double[cnt];
         for (i = 0; i < n; i++) {
            if (double.IsNaN(data[i])) {
               return null;
            }
            if (double.IsNaN(detects[i])) {
               return null;
            }
            if (detects[i] == 1.0) {
               xData[j++] = data[i];
            }
         }
         return xData;
      }
      /// <summary>
      /// Natural log of each value. It returns null for n &lt; 1, null data, or any NaN, zero or
      /// negative value, so a non-null result always holds finite logs or markers.
      /// </summary>
      public static double[] get_Log_Transformed_Array(int n, double[] raw_data) {
         if (n < 1) {
            return null;
         }
         if (raw_data == null) {
            return null;
         }

         int i;
         double[] log_transform_data = new double[n];
         for (i = 0; i < n; i++) {
            if (double.IsNaN(raw_data[i])) {
               return null;
            }
            if (raw_data[i] <= 0) {
               return null;
            }
            // The marker passes the positivity test, so it is copied unchanged here rather than
            // logged.
            if (raw_data[i] == 1e+31) {
               log_transform_data[i] = 1e+31;
            }
            else {
               log_transform_data[i] = System.Math.Log(raw_data[i]);
            }
         }
         return log_transform_data;
      }
      /// <summary>
      /// Copies each string reference into an object array of the same length.
      /// </summary>
      public static object[] get_Column_Objects(string[] stringVector) {
         int i;
         int n = stringVector.Length;
         object[] obj = new object[n];
         for (i = 0; i < n; i++) {
            obj[i] = stringVector[i];
         }
         return obj;
      }
      /// <summary>
      /// Draws n values as mean + stdv*z, where z comes from normal_distributed_deviate.
      /// </summary>
      public static double[] get_Normal_Distribution(int n, double mean, double stdv) {
         int i;
         double[] ndist = new double[n];
         for (i = 0; i < n; i++) {
            ndist[i] = mean + stdv * Transform.normal_distributed_deviate();
         }
         return ndist;
      }
      /// <summary>
      /// Exponentiates mean + stdv*z, so mean and stdv describe the natural log of the values, not
      /// the values themselves.
      /// </summary>
      public static double[] get_Lognormal_Distribution(int n, double mean, double stdv) {
         int i;
         double[] lndist = new double[n];
         for (i = 0; i < n; i++) {
            lndist[i] = System.Math.Exp(mean + stdv * Transform.normal_distributed_deviate());
         }
         return lndist;
      }
      /// <summary>
      /// Polar method: it picks a point uniformly in the square [-1,1)^2 and retries until the
      /// point is inside the unit circle and not the origin. Only the deviate from v1 is returned;
      /// the one from v2 is not kept.
      /// </summary>
      static double normal_distributed_deviate() {
         double vsq;
         double fac, v1, v2;
         do {
            v1 = (double)2 * Utility.Rand().NextDouble() - (double)1;
            v2 = (double)2 * Utility.Rand().NextDouble() - (double)1;
            vsq = v1 * v1 + v2 * v2;
         } while (vsq == (double)0 || vsq >= (double)1);
         // With s = v1^2 + v2^2 in (0,1), the factor sqrt(-2 ln s / s) turns the point into a
         // standard normal deviate. s = 0 is excluded above because ln 0 is infinite.
         fac = System.Math.Sqrt(-2 * System.Math.Log(vsq) / vsq);
         return v1 * fac;
      }
      /// <summary>
      /// Draws n gamma values with shape alpha and scale beta. The integer part of the shape
      /// contributes -beta*ln of a product of uniforms, and the fractional part contributes a
      /// rejection draw using u/(u+v) times an exponential.
      /// </summary>
      public static double[] get_Gamma_Distribution(int n, double alpha, double beta) {
         int i, j1;
         int cnt = 0;
         double r, s, t, u, v, w;
         double[] xdist = new double[n];
         // j1 is the whole part of alpha and r its fraction. For example, alpha = 2.3 gives j1 = 2
         // and r = 0.3 (up to rounding).
         j1 = (int)alpha;
         r = alpha - j1;
         do {
            // If alpha is a whole number, r is 0 and 1/r is infinite, so u becomes 0 for any draw
            // below 1. t is then 0 and each sample is w alone.
            u = (System.Math.Pow(Utility.Rand().NextDouble(), ((double) 1 / r)));
            v = (System.Math.Pow(Utility.Rand().NextDouble(), ((double) 1 / ((double) 1 - r))));
            // The pair is accepted only when u + v < 1; otherwise new draws are taken without
            // producing a sample.
            if (u + v < (double)1) {
               s = 1;
               if (j1 > 0) {
                  for (i = 0; i < j1; i++) {
                     s = s * Utility.Rand().NextDouble();
                  }
               }
               w = -beta * System.Math.Log(s);
               t = -beta * (u * (System.Math.Pow((u + v), (double)-1))) * System.Math.Log(Utility.Rand().NextDouble());
               // Samples outside (1e-9, 1e+31) are discarded, and so is NaN because its
               // comparisons are false. The loop runs until n samples are accepted.
               if ((t + w > 0.000000001) && (t + w < 1E+31)) {
                  xdist[cnt++] = t + w;
               }
            }
         } while (cnt < n);
         return xdist;
      }
      /// <summary>
      /// Element-wise sum. NaN in either input, or any value at or above 1e+31, gives NaN for that
      /// entry instead of a number or marker.
      /// </summary>
      public static double[] get_Bivariate_Plus_Data_Vector(int n, double[] A_Data, double[] B_Data) {
         double[] C_Data = new double[n];
         for (int i = 0; i < n; i++) {
            if (double.IsNaN(A_Data[i]) ||
                double.IsNaN(B_Data[i]) ||

                A_Data[i] >= 1e+31 ||
                B_Data[i] >= 1e+31) {

               C_Data[i] = double.NaN;
            }
            else {
               C_Data[i] = A_Data[i] + B_Data[i];
            }
         }
         return C_Data;
      }
      /// <summary>
      /// Element-wise A minus B, with the same NaN rule for NaN or marker-sized inputs.
      /// </summary>
      public static double[] get_Bivariate_Minus_Data_Vector(int n, double[] A_Data, double[] B_Data) {
         double[] C_Data = new double[n];
         for (int i = 0; i < n; i++) {
            if (double.IsNaN(A_Data[i]) ||
                double.IsNaN(B_Data[i]) ||

                A_Data[i] >= 1e+31 ||
                B_Data[i] >= 1e+31) {

               C_Data[i] = double.NaN;
            }
            else {
               C_Data[i] = A_Data[i] - B_Data[i];
            }
         }
         return C_Data;
      }
      /// <summary>
      /// Element-wise product, with the same NaN rule for NaN or marker-sized inputs.
      /// </summary>
      public static double[] get_Bivariate_Times_Data_Vector(int n, double[] A_Data, double[] B_Data) {
         double[] C_Data = new double[n];

         for (int i = 0; i < n; i++) {
            if (double.IsNaN(A_Data[i]) ||
                double.IsNaN(B_Data[i]) ||

                A_Data[i] >= 1e+31 ||
                B_Data[i] >= 1e+31) {

               C_Data[i] = double.NaN;
            }
            else {
               C_Data[i] = A_Data[i] * B_Data[i];
            }
         }
         return C_Data;
      }
      /// <summary>
      /// Element-wise A/B. A zero divisor also yields NaN, so the output holds no infinities from
      /// division by zero.
      /// </summary>
      public static double[] get_Bivariate_Divide_Data_Vector(int n, double[] A_Data, double[] B_Data) {
         double[] C_Data = new double[n];

         for (int i = 0; i < n; i++) {
            if (double.IsNaN(A_Data[i]) ||
                double.IsNaN(B_Data[i]) ||

                A_Data[i] >= 1e+31 ||
                B_Data[i] >= 1e+31) {

               C_Data[i] = double.NaN;
            }
            else if (B_Data[i] == 0) {
               C_Data[i] = double.NaN;
            }
            else {
               C_Data[i] = A_Data[i] / B_Data[i];
            }
         }
         return C_Data;
      }
      /// <summary>
      /// Element-wise A^B. Results at or above 1e+31, or infinite, are capped at the 1e+31 marker.
      /// For example, 10^40 becomes 1e+31. A NaN from a negative base with a fractional exponent
      /// fails both tests and is stored as NaN.
      /// </summary>
      public static double[] get_Bivariate_Power_Data_Vector(int n, double[] A_Data, double[] B_Data) {
         double t;
         double[] C_Data = new double[n];

         for (int i = 0; i < n; i++) {
            t = Math.Pow(A_Data[i], B_Data[i]);
            if (double.IsNaN(A_Data[i]) ||
                double.IsNaN(B_Data[i]) ||

                A_Data[i] >= 1e+31 ||
                B_Data[i] >= 1e+31) {

               C_Data[i] = double.NaN;
            }
            else if (t >= 1e+31 || double.IsInfinity(t)) {
               C_Data[i] = 1e+31;
            }
            else {
               C_Data[i] = Math.Pow(A_Data[i], B_Data[i]);
            }
         }
         return C_Data;
      }
      /// <summary>
      /// Runs normal ROS separately for each group named in grp_Items and writes the imputed values
      /// back to the group's original positions. Positions in groups not listed keep their raw
      /// values.
      /// </summary>
      public static double[] get_ROS_Normal_Estimated_Array(int n, int g, string[] grp_Items,
         string[] groupVector, double[] raw_data, double[] detects) {

         int i, j, index;
         int not_det = 0;
         int[] ordered_index = new int[n];
         string[] temp_string = new string[n];
         double[] temp_data = new double[n];
         double[] temp_detects = new double[n];


         for (i = 0; i < n; i++) {
            if (double.IsNaN(raw_data[i])) {
               return null;
            }
            if (raw_data[i] <= 0) {
               return null;
            }
            if (double.IsNaN(detects[i])) {
               return null;
            }
            if (detects[i] < 0 || detects[i] > 1) {
               return null;
            }
            temp_string[i] = groupVector[i];
            temp_data[i] = raw_data[i];
            temp_detects[i] = detects[i];
            if (temp_detects[i] == 0.0) {
               not_det++;
            }
            ordered_index[i] = i;
         }
         // Without any nondetect the raw copy is returned and no group is processed.
         if (not_det == 0) {
            return temp_data;
         }
         // Perform or Query regression by groups
         for (j = 0; j < g; j++) {
            double[] detected_data = null;
            double[] all_data = null;
            int[] index_data = null;
            // For each group this yields all_data, detected_data and index_data, with index_data
            // giving the position in the full array of each returned entry.
            MatVec.retrieve_Group_Index_Detect_Data(n, grp_Items[j], temp_string,
               temp_detects, temp_data, ordered_index, out all_data, out detected_data, out index_data);

            // detected_data is passed as the value array and all_data as the detect flags of the
            // ungrouped method. Any group it rejects, for example one with fewer than three
            // detects, makes the whole result null.
            double[] QROS_Array = Transform.get_ROS_Normal_Estimated_Array(
               detected_data.Length, detected_data, all_data);
            if (QROS_Array == null) {
               return null;
            }
            // The k-th group result goes back to position index_data[k], overwriting that value in
            // temp_data.
            for (i = 0; i < detected_data.Length; i++) {
               index = index_data[i];
               temp_data[index] = QROS_Array[i];
            }
         }
         return temp_data;
      }
      /// <summary>
      /// Per-group gamma ROS, following the same extract, impute and write-back steps as the normal
      /// grouped version. Low_ROS_Constant is passed to each group's fit, and each group must meet
      /// the ungrouped method's minimum of four values.
      /// </summary>
      public static double[] get_ROS_Gamma_Estimated_Array(int n, int g, string[] grp_Items,
         double Low_ROS_Constant, string[] groupVector, double[] raw_data, double[] detects) {

         int i, j, index;
         int not_det = 0;
         int[] ordered_index = new int[n];
         string[] temp_string = new string[n];
         double[] temp_data = new double[n];
         double[] temp_detects = new double[n];


         for (i = 0; i < n; i++) {
            if (double.IsNaN(raw_data[i])) {
               return null;
            }
            if (raw_data[i] <= 0) {
               return null;
            }
            if (double.IsNaN(detects[i])) {
               return null;
            }
            if (detects[i] < 0 || detects[i] > 1) {
               return null;
            }
            temp_string[i] = groupVector[i];
            temp_data[i] = raw_data[i];
            temp_detects[i] = detects[i];
            if (temp_detects[i] == 0.0) {
               not_det += 1;
            }
            ordered_index[i] = i;
         }
         if (not_det == 0) {
            return temp_data;
         }
         // Perform or Query regression by groups
         for (j = 0; j < g; j++) {
            double[] detected_data = null;
            double[] all_data = null;
            int[] index_data = null;
            MatVec.retrieve_Group_Index_Detect_Data(n, grp_Items[j], temp_string,
               temp_detects, temp_data, ordered_index, out all_data, out detected_data, out index_data);

            double[] QROS_Array = Transform.get_ROS_Gamma_Estimated_Array(
               detected_data.Length, Low_ROS_Constant, detected_data, all_data);
            if (QROS_Array == null) {
               return null;
            }
            for (i = 0; i < detected_data.Length; i++) {
               index = index_data[i];
               temp_data[index] = QROS_Array[i];
            }
         }
         return temp_data;
      }
      /// <summary>
      /// Per-group lognormal ROS with the same extract, impute and write-back steps. Values must be
      /// positive, which the ungrouped log transform also requires.
      /// </summary>
      public static double[] get_ROS_Log_Estimated_Array(int n, int g, string[] grp_Items,
         string[] groupVector, double[] raw_data, double[] detects) {

         int i, j, index;
         int not_det = 0;
         int[] ordered_index = new int[n];
         string[] temp_string = new string[n];
         double[] temp_data = new double[n];
         double[] temp_detects = new double[n];

         for (i = 0; i < n; i++) {
            if (double.IsNaN(raw_data[i])) {
               return null;
            }
            if (raw_data[i] <= 0) {
               return null;
            }
            if (double.IsNaN(detects[i])) {
               return null;
            }
            if (detects[i] < 0 || detects[i] > 1) {
               return null;
            }
            temp_string[i] = groupVector[i];
            temp_data[i] = raw_data[i];
            temp_detects[i] = detects[i];
            temp_detects[i] = detects[i];
            if (temp_detects[i] == 0.0) {
               not_det += 1;
            }
            ordered_index[i] = i;
         }
         if (not_det == 0) {
            return temp_data;
         }
         // Perform or Query regression by groups
         for (j = 0; j < g; j++) {
            double[] detected_data = null;
            double[] all_data = null;
            int[] index_data = null;
            MatVec.retrieve_Group_Index_Detect_Data(n, grp_Items[j], temp_string,
               temp_detects, temp_data, ordered_index, out all_data, out detected_data, out index_data);
            double[] QROS_Array = Transform.get_ROS_Log_Estimated_Array(detected_data.Length, detected_data, all_data);

            if (QROS_Array == null) {
               return null;
            }
            for (i = 0; i < detected_data.Length; i++) {
               index = index_data[i];
               temp_data[index] = QROS_Array[i];
            }
         }
         return temp_data;
      }
      /// <summary>
      /// Centres each group on its own mean and places results at the group's original positions.
      /// Positions not in any listed group stay 0 in the output.
      /// </summary>
      public static double[] get_Centered_Array(int n, int g, string[] grp_Items, string[] Group, double[] data) {
         int i, j, sn;
         int[] ordered_index = new int[n];
         double[] obs_data = new double[n];

         for (i = 0; i < n; i++) {
            if (double.IsNaN(data[i])) {
               return null;
            }
            ordered_index[i] = i;
         }
         // Each pass of the loop handles one group name; the ungrouped method sees only that
         // group's values.
         for (i = 0; i < g; i++) {
            double[] iString = null;
            int[] index_data = null;
            MatVec.retrieve_Group_Index_Data(n, grp_Items[i], Group, data, ordered_index, out iString, out index_data);
            double[] obs_data_sorted = Transform.get_Centered_Array(iString.Length, iString);

            if (obs_data_sorted == null) {
               return null;
            }
            // index_data maps each group entry back to its place in the full-length output.
            for (j = 0; j < iString.Length; j++) {
               sn = (int)index_data[j];
               obs_data[sn] = obs_data_sorted[j];
            }
         }
         return obs_data;
      }
      /// <summary>
      /// Sorts each group's values and writes the k-th smallest to the group's k-th position from
      /// index_data, so values move only among their own group's positions.
      /// </summary>
      public static double[] get_Ordered_Array(int n, int g, string[] grp_Items, string[] Group, double[] data) {
         if (data == null || n < 1 || n > data.Length) {
            return null;
         }
         int i, j, sn;
         int[] ordered_index = new int[n];
         double[] obs_data = new double[n];

         for (i = 0; i < n; i++) {
            if (double.IsNaN(data[i])) {
               return null;
            }
            ordered_index[i] = i;
         }
         for (i = 0; i < g; i++) {
            double[] iString = null;
            int[] index_data = null;
            MatVec.retrieve_Group_Index_Data(n, grp_Items[i], Group, data, ordered_index, out iString, out index_data);

            double[] obs_data_sorted = Transform.get_Ordered_Array(iString.Length, iString);

            if (obs_data_sorted == null) {
               return null;
            }
            for (j = 0; j < iString.Length; j++) {
               sn = (int)index_data[j];
               obs_data[sn] = obs_data_sorted[j];
            }
         }
         return obs_data;
      }
      /// <summary>
      /// Ranks values within each group using the ungrouped rank method, so each group's ranks
      /// start at 1.
      /// </summary>
      public static double[] get_Ranked_Transform(int n, int g, string[] grp_Items, string[] Group, double[] data) {
         int i, j, sn;
         int[] ordered_index = new int[n];
         double[] obs_data = new double[n];

         for (i = 0; i < n; i++) {
            if (double.IsNaN(data[i])) {
               return null;
            }
            ordered_index[i] = i;
         }
         for (i = 0; i < g; i++) {
            double[] iString = null;
            int[] index_data = null;
            MatVec.retrieve_Group_Index_Data(n, grp_Items[i], Group, data, ordered_index, out iString, out index_data);
            double[] obs_data_sorted = Transform.get_Ranked_Transform(iString.Length, iString);

            if (obs_data_sorted == null) {
               return null;
            }
            for (j = 0; j < iString.Length; j++) {
               sn = (int)index_data[j];
               obs_data[sn] = obs_data_sorted[j];
            }
         }
         return obs_data;
      }
      /// <summary>
      /// Random normal scores computed within each group, so each group gets its own draws in its
      /// own rank order.
      /// </summary>
      public static double[] get_Rankit_Transform(int n, int g, string[] grp_Items, string[] Group, double[] data) {
         int i, j, sn;
         int[] ordered_index = new int[n];
         double[] obs_data = new double[n];

         for (i = 0; i < n; i++) {
            if (double.IsNaN(data[i])) {
               return null;
            }
            ordered_index[i] = i;
         }
         for (i = 0; i < g; i++) {
            double[] iString = null;
            int[] index_data = null;
            MatVec.retrieve_Group_Index_Data(n, grp_Items[i], Group, data, ordered_index, out iString, out index_data);
            double[] obs_data_sorted = Transform.get_Rankit_Transform(iString.Length, iString);

            if (obs_data_sorted == null) {
               return null;
            }
            for (j = 0; j < iString.Length; j++) {
               sn = (int)index_data[j];
               obs_data[sn] = obs_data_sorted[j];
            }
         }
         return obs_data;
      }
      /// <summary>
      /// Divides each group's values by that group's own standard deviation.
      /// </summary>
      public static double[] get_Scaled_Array(int n, int g, string[] grp_Items, string[] Group, double[] data) {
         int i, j, sn;
         int[] ordered_index = new int[n];
         double[] obs_data = new double[n];

         for (i = 0; i < n; i++) {
            if (double.IsNaN(data[i])) {
               return null;
            }
            ordered_index[i] = i;
         }
         for (i = 0; i < g; i++) {
            double[] iString = null;
            int[] index_data = null;
            MatVec.retrieve_Group_Index_Data(n, grp_Items[i], Group, data, ordered_index, out iString, out index_data);
            double[] obs_data_sorted = Transform.get_Scaled_Array(iString.Length, iString);

            if (obs_data_sorted == null) {
               return null;
            }
            for (j = 0; j < iString.Length; j++) {
               sn = (int)index_data[j];
               obs_data[sn] = obs_data_sorted[j];
            }
         }
         return obs_data;
      }
      /// <summary>
      /// Standardises each group against its own mean and deviation. A group whose deviation is NaN
      /// makes the whole result null.
      /// </summary>
      public static double[] get_Z_Transform(int n, int g, string[] grp_Items, string[] Group, double[] data) {
         int i, j, sn;
         int[] ordered_index = new int[n];
         double[] obs_data = new double[n];

         for (i = 0; i < n; i++) {
            if (double.IsNaN(data[i])) {
               return null;
            }
            ordered_index[i] = i;
         }
         for (i = 0; i < g; i++) {
            double[] iString = null;
            int[] index_data = null;
            MatVec.retrieve_Group_Index_Data(n, grp_Items[i], Group, data, ordered_index, out iString, out index_data);
            double[] obs_data_sorted = Transform.get_Z_Transform(iString.Length, iString);

            if (obs_data_sorted == null) {
               return null;
            }
            for (j = 0; j < iString.Length; j++) {
               sn = (int)index_data[j];
               obs_data[sn] = obs_data_sorted[j];
            }
         }
         return obs_data;
      }
      /// <summary>
      /// Sorts a copy, removes g values from each end and returns the middle new_n values.
      /// TrimPercent is the total fraction removed, split evenly between the two ends.
      /// </summary>
      public static double[] get_Two_Sided_Trimmed_Vector(int n, double TrimPercent, double[] data, out int g, out int new_n) {
         g = 0;
         new_n = 0;
         if (n < 3 || data == null) {
            return null;
         }
         double[] data_ordered = new double[n];
         for (int i = 0; i < n; i++) {
            if (double.IsNaN(data[i])) {
               return null;
            }
            data_ordered[i] = data[i];
         }
         Sort.bobsort(data_ordered, 0, n - 1);
         // The truncating cast rounds toward zero. For example, TrimPercent = 0.5 and n = 10 give
         // g = (int)2.5 = 2 and new_n = 6, keeping sorted positions 2 through 7.
         g = (int)((TrimPercent / 2.0) * (double)n);		// Number trimmed off each end
         new_n = n - 2 * g;
         double[] TrimArray = new double[new_n];
         for (int i = 0; i < new_n; i++) {
            TrimArray[i] = data_ordered[i + g];
         }
         return TrimArray;
      }
   }
}
