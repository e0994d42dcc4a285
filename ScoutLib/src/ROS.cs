using System;

namespace ScoutLib
{
    public partial class ROS
    {
        /// <summary>
        /// Returns the detect flags reordered by the same ascending sort the estimation routines
        /// apply, so callers can line flags up with an estimated array. Returns null if any value
        /// or flag is NaN.
        /// </summary>
        public static double[] get_ROS_Log_Estimated_Elements(int n, double[] raw_data, double[] detect)
        {
            int i;
            // These copies are what gets sorted, so raw_data and detect keep the caller's order;
            // only the reordered flag copy is returned, and the sorted values are discarded.
            double[] sorted_data = new double[n];
            double[] sorted_detect = new double[n];

            for (i = 0; i < n; i++)
            {
                // A NaN in either array returns null before the sort, so a partly filled copy is
                // never sorted or returned.
                if (double.IsNaN(raw_data[i])) { return null; }
                sorted_data[i] = raw_data[i];

                if (double.IsNaN(detect[i])) { return null; }
                sorted_detect[i] = detect[i];
            }
            // The values drive the ordering, and this call must match the one in
            // get_ROS_Log_Estimated_Array so that index i refers to the same entry in both
            // results. Example: values {5, 1, 3} with flags {1, 0, 1} sort to values {1, 3, 5} and
            // return flags {0, 1, 1}.
            Sort.dualsort(0, n - 1, sorted_data, sorted_detect);

            return sorted_detect;
        }

        /// <summary>
        /// Lognormal ROS: regresses the logs of the values flagged 1 on normal quantiles of their
        /// plotting positions, then fills each entry flagged 0 with exp(intercept + slope *
        /// quantile). The result is in sorted order, not input order.
        /// </summary>
        public static double[] get_ROS_Log_Estimated_Array(int n, double[] raw_data, double[] detect)
        {
            int i;
            int m = 0;
            // Counts entries flagged 1, the points that will enter the regression.
            int num_non_detects = 0;
            double sum_X = 0, sum_Y = 0, sum_Z = 0, sum_Z2 = 0, sum_Y2 = 0, sum_ZY = 0, temp, temp2, Slope, Intercept;
            // Both arrays are sized by raw_data.Length rather than n; only indices 0..n-1 are
            // written, so if raw_data is longer, the trailing entries of the returned array stay
            // 0.0.
            double[] log_transformed = new double[raw_data.Length];
            double[] Detects = new double[raw_data.Length];
            // tmp is the working copy that gets sorted; raw_data itself is only read.
            double[] tmp = new double[n];
            double[] sorted_detect = new double[n];
            for (i = 0; i < n; i++)
            {
                if (double.IsNaN(raw_data[i])) { return null; }
                tmp[i] = raw_data[i];

                if (double.IsNaN(detect[i])) { return null; }
                sorted_detect[i] = detect[i];

                if (sorted_detect[i] == 1) { num_non_detects++; }
            }
            // Fewer than three entries flagged 1 leaves the regression underdetermined, so null is
            // returned.
            if (num_non_detects < 3) { return null; }
            // Sorting keeps each value paired with its flag, and the plotting positions below
            // assume this ascending order.
            Sort.dualsort(0, n - 1, tmp, sorted_detect);

            // Transforms the sorted copy, so log_transformed[i] belongs to the same entry as
            // tmp[i] and sorted_detect[i]; a null result is passed on to the caller as null.
            log_transformed = Transform.get_Log_Transformed_Array(n, tmp);
            if (log_transformed == null) { return null; }

            // When the count is zero, the else branch copies the sorted values through unchanged.
            if (NDStat.get_Nondetect_Count(n, sorted_detect) > 0)
            {
                // One percentile per sorted position goes through get_Normal_Quantiles, so
                // temp_array[i] is the x value for sorted entry i, both in the regression and when
                // imputing.
                double[] percentiles = get_Percentiles_With_Non_Detects(n, tmp, sorted_detect);
                double[] temp_array = get_Normal_Quantiles(n, percentiles);

                // In these formulas sum_X, sum_Y2 and sum_ZY hold the quantile terms x, x squared
                // and x times y, where y is the log value summed in sum_Y.
                sum_Z2 = sum_Y2 = sum_ZY = sum_Z = sum_Y = sum_X = 0.0;
                for (i = 0; i < n; i++)
                {
                    // Only entries flagged exactly 1 are summed. A flag other than 0 or 1 is
                    // neither regressed nor imputed, and the else branch below copies its value
                    // through.
                    if (sorted_detect[i] == 1)
                    {
                        sum_X += temp_array[i];
                        sum_Y += log_transformed[i];
                        sum_Y2 += temp_array[i] * temp_array[i];
                        sum_Z2 += Math.Pow(log_transformed[i], 2);
                        sum_ZY += temp_array[i] * log_transformed[i];
                        m++;
                    }
                }
                // Ordinary least squares of y on x. The denominator is zero if every regressed
                // quantile is equal, which gives NaN or infinity.
                Slope = (m * sum_ZY - sum_X * sum_Y) / (m * sum_Y2 - sum_X * sum_X);
                // The intercept is the mean of y minus Slope times the mean of x, so the line
                // passes through the centroid of the regressed points. Example: quantiles {-1, 0,
                // 1} with log values {0, 1, 2} give m=3, sum_X=0, sum_Y=3, sum_Y2=2, sum_ZY=2, so
                // Slope=(6-0)/(6-0)=1 and Intercept=1.
                Intercept = (sum_Y / m) - ((Slope * sum_X) / m);

                for (i = 0; i < n; i++)
                {
                    // Each entry flagged 0 is evaluated at its own quantile. Continuing the
                    // example, an entry at quantile -2 would get exp(1 - 2) = exp(-1), about
                    // 0.368.
                    if (sorted_detect[i] == 0)
                    {
                        // Back-transforms from the log scale, so every imputed value is positive.
                        Detects[i] = Math.Exp(Intercept + Slope * temp_array[i]);
                    }
                    else
                    {
                        // Entries kept here take the sorted raw value, not the log value used in
                        // the fit.
                        Detects[i] = tmp[i];
                    }
                }
            }
            else
            {
                for (i = 0; i < n; i++)
                {
                    Detects[i] = tmp[i];
                }
            }

            // Index i of this result matches index i of get_ROS_Log_Estimated_Elements for the
            // same inputs.
            return Detects;
        }

        /// <summary>
        /// Variant that takes the regression quantiles from the caller instead of computing them.
        /// quantile[i] must match the i-th position after sorting, not the input order.
        /// </summary>
        public static double[] get_ROS_Log_Estimated_Array(int n, double[] raw_data, double[] detect, double[] quantile)
        {
            int i;
            int m = 0;
            double sum_X = 0, sum_Y = 0, sum_Y2 = 0, sum_Z2 = 0, sum_ZY = 0, sum_Z = 0, temp, Slope, Intercept;
            double[] sorted_raw_data = new double[n];
            double[] sorted_detect = new double[n];
            double[] log_transformed = new double[n];
            double[] Detects = new double[n];

            for (i = 0; i < n; i++)
            {
                if (double.IsNaN(raw_data[i])) { return null; }
                sorted_raw_data[i] = raw_data[i];

                if (double.IsNaN(detect[i])) { return null; }
                sorted_detect[i] = detect[i];

                // quantile is neither copied nor sorted, so it must hold at least n entries
                // already arranged by sorted position.
                if (double.IsNaN(quantile[i])) { return null; }
            }
            // Only the values and flags are reordered, and the quantile array keeps its indexing.
            Sort.dualsort(0, n - 1, sorted_raw_data, sorted_detect);
            // The result of the log transform is not checked for null here.
            log_transformed = Transform.get_Log_Transformed_Array(n, sorted_raw_data);
            // This form has no minimum-count check. With no entries flagged 1, m stays 0, Slope
            // and Intercept come out as NaN, and every imputed entry is NaN.
            for (i = 0; i < n; i++)
            {
                if (sorted_detect[i] == 1)
                {
                    sum_X += quantile[i];
                    sum_Y += log_transformed[i];
                    sum_Y2 += quantile[i] * quantile[i];
                    sum_Z2 += Math.Pow(log_transformed[i], 2);
                    sum_ZY += quantile[i] * log_transformed[i];
                    m++;
                }
            }
            // Uses the same least-squares formulas as the overload above, with the caller's
            // quantiles as x.
            Slope = (m * sum_ZY - sum_X * sum_Y) / (m * sum_Y2 - sum_X * sum_X);
            Intercept = (sum_Y / m) - ((Slope * sum_X) / m);

            for (i = 0; i < n; i++)
            {
                if (sorted_detect[i] == 0)
                {
                    // Back-transforms from the log scale. Every entry not flagged 0 keeps its
                    // sorted raw value in the else branch.
                    Detects[i] = Math.Exp(Intercept + Slope * quantile[i]);
                }
                else
                {
                    Detects[i] = sorted_raw_data[i];
                }
            }
            // The result is in sorted order; get_ROS_Log_Position_Array with the same quantiles
            // returns the input-order form.
            return Detects;
        }

        /// <summary>
        /// Gamma quantiles obtained through the chi-square relation: a chi-square quantile with 2k
        /// degrees of freedom, scaled by theta/2, is a gamma(k, theta) quantile.
        /// </summary>
        public static double[] get_Gamma_Quantiles(int n, double kstar, double tstar, double[] percentile)
        {
            // Both guards return null before any allocation, and get_ROS_Gamma_Estimated_Array
            // checks for that null.
            if (n < 1) { return null; }
            if (percentile == null) { return null; }

            int i;
            double[] quantile = new double[n];

            for (i = 0; i < n; i++)
            {
                // percentile must hold at least n entries. Example: k=1 and theta=2 at p=0.5 give
                // the 2-degree chi-square median 2 ln 2, about 1.386, times 2/2, which is the
                // median of an exponential with mean 2.
                quantile[i] = Calc.Ppchi2(percentile[i], 2.0 * kstar) * tstar / 2.0;
            }

            return quantile;
        }

        /// <summary>
        /// Gamma ROS: fits k* and theta* from the values flagged 1, regresses those values on gamma
        /// quantiles, and fills the entries flagged 0. Requires n &gt;= 4, all values &gt; 0 and
        /// flags in [0,1]; otherwise returns null.
        /// </summary>
        public static double[] get_ROS_Gamma_Estimated_Array(int n, double Low_ROS_Constant, double[] raw_data, double[] detects)
        {
            int i, j, num_detects;
            int num_non_detects = 0;
            double nv, alpha, beta, Est;
            double sum_X = 0, sum_Y = 0, sum_XX = 0, sum_YY = 0, sum_XY = 0, slope, intercept;
            double[] non_detect_values;
            double[] percentiles;
            double[] quantiles;
            double[] sorted_raw_data = new double[n];
            double[] sorted_detect = new double[n];

            // Fewer than four entries return null before either input array is read.
            if (n < 4) { return null; }

            for (i = 0; i < n; i++)
            {
                if (double.IsNaN(raw_data[i])) { return null; }
                // Values must be strictly positive, and flags must lie in 0..1. A fractional flag
                // such as 0.5 passes, but it is neither gathered, regressed nor imputed below, so
                // it keeps its raw value.
                if (raw_data[i] <= 0) { return null; }

                if (double.IsNaN(detects[i])) { return null; }
                if (detects[i] < 0 || detects[i] > 1) { return null; }

                sorted_raw_data[i] = raw_data[i];

                sorted_detect[i] = detects[i];
                if (sorted_detect[i] == 1) { num_non_detects++; }
            }
            // At least three entries flagged 1 are needed before the gamma fit is attempted.
            if (num_non_detects < 3) { return null; }

            Sort.dualsort(0, n - 1, sorted_raw_data, sorted_detect);
            // With no nondetects the input array itself is returned, not a sorted copy, so the
            // caller receives its own reference.
            if (NDStat.get_Nondetect_Count(n, sorted_detect) == 0) { return raw_data; }

            // num_detects sizes the array filled next with one value per entry flagged 1, and it
            // is the point count in the regression, so it must equal the number of entries flagged
            // 1.
            num_detects = NDStat.get_Detect_Count(n, sorted_detect);
            if (num_detects < 3) { return null; }
            non_detect_values = new double[num_detects];

            j = 0;
            for (i = 0; i < n; i++)
            {
                if (sorted_detect[i] == 1)
                {
                    // The values are copied in sorted order, so non_detect_values is ascending.
                    non_detect_values[j++] = sorted_raw_data[i];
                }
            }
            // Gamma shape and scale are estimated only from the values flagged 1, which are
            // gathered in sorted order.
            alpha = GAM.calc_K_Star(num_detects, non_detect_values);
            nv = GStat.calc_Mean(num_detects, non_detect_values);
            beta = GAM.calc_Theta_Star(nv, alpha);
            // Percentiles and gamma quantiles cover all n sorted entries, so quantiles[i] lines up
            // with sorted_raw_data[i].
            percentiles = get_Percentiles_With_Non_Detects(n, sorted_raw_data, sorted_detect);
            quantiles = get_Gamma_Quantiles(n, alpha, beta, percentiles);
            if (quantiles == null) { return null; }

            for (i = 0; i < n; i++)
            {
                if (sorted_detect[i] == 1)
                {
                    // This form regresses raw values, not logs, on the gamma quantiles.
                    sum_X += quantiles[i];
                    sum_Y += sorted_raw_data[i];
                    sum_XX += quantiles[i] * quantiles[i];
                    sum_YY += sorted_raw_data[i] * sorted_raw_data[i];
                    sum_XY += quantiles[i] * sorted_raw_data[i];
                }
            }
            // Example: quantiles {1, 2, 3} with values {2, 4, 6} give sum_XY=28 and sum_XX=14, so
            // slope=(84-72)/(42-36)=2 and intercept=(12-2*6)/3=0.
            slope = (num_detects * sum_XY - sum_X * sum_Y) / (num_detects * sum_XX - sum_X * sum_X);
            intercept = ((sum_Y - slope * sum_X) / num_detects);
            // An intercept with |intercept| <= 1e-7 is snapped to zero, to remove rounding noise
            // in the fit.
            intercept = (Math.Abs(intercept) > 0.0000001) ? intercept : 0;

            for (i = 0; i < n; i++)
            {
                if (sorted_detect[i] == 0)
                {
                    // Each entry flagged 0 is estimated from the fitted line at its own gamma
                    // quantile.
                    Est = intercept + slope * quantiles[i];
                    // A linear fit can predict zero or negative values. Those entries take
                    // Low_ROS_Constant instead, so the output stays positive.
                    if (Est > 0)
                    {
                        // Estimates overwrite the sorted copy in place, so the returned array
                        // mixes sorted raw values with estimates and need not stay ascending.
                        sorted_raw_data[i] = Est;
                    }
                    else
                    {
                        sorted_raw_data[i] = Low_ROS_Constant;
                    }
                }
            }
            // Index i matches index i of get_ROS_Gamma_Estimated_Elements for the same inputs.
            return sorted_raw_data;
        }

        /// <summary>
        /// Returns the flags under the same dualsort as get_ROS_Gamma_Estimated_Array. It applies
        /// only the NaN checks, not that method's positivity, range or count checks.
        /// </summary>
        public static double[] get_ROS_Gamma_Estimated_Elements(int n, double[] raw_data, double[] detect)
        {
            int i;
            double[] sorted_data = new double[n];
            double[] sorted_detect = new double[n];

            for (i = 0; i < n; i++)
            {
                if (double.IsNaN(raw_data[i])) { return null; }
                sorted_data[i] = raw_data[i];
                if (double.IsNaN(detect[i])) { return null; }
                sorted_detect[i] = detect[i];
            }
            Sort.dualsort(0, n - 1, sorted_data, sorted_detect);

            return sorted_detect;
        }

        /// <summary>
        /// Normal ROS: same regression as the lognormal form, but on the raw scale, so imputed
        /// values may be negative. The output is in sorted order.
        /// </summary>
        public static double[] get_ROS_Normal_Estimated_Array(int n, double[] raw_data, double[] detect)
        {
            int i;
            int m = 0;
            // Counts entries flagged 1, the regression points.
            int num_non_detects = 0;
            double sum_X = 0, sum_Y = 0, sum_Z = 0, sum_Z2 = 0, sum_Y2 = 0, sum_ZY = 0, Slope, Intercept;
            double[] tmp = new double[n];
            double[] Data = new double[n];  // the array containing detects and imputted values
            double[] sorted_detect = new double[n];   // the detect indicator

            for (i = 0; i < n; i++)
            {
                if (double.IsNaN(raw_data[i])) { return null; }
                tmp[i] = raw_data[i];

                if (double.IsNaN(detect[i])) { return null; }
                sorted_detect[i] = detect[i];

                if (sorted_detect[i] == 1) { num_non_detects++; }
            }
            // Three entries flagged 1 are required, as in the lognormal form. There is no log
            // step, so zero and negative values are accepted.
            if (num_non_detects < 3) { return null; }

            Sort.dualsort(0, n - 1, tmp, sorted_detect);

            if (NDStat.get_Nondetect_Count(n, sorted_detect) > 0)
            {
                double[] percentiles = get_Percentiles_With_Non_Detects(n, tmp, sorted_detect);
                double[] temp_array = get_Normal_Quantiles(n, percentiles);

                sum_Z2 = sum_Y2 = sum_ZY = sum_Z = sum_Y = sum_X = 0.0;
                for (i = 0; i < n; i++)
                {
                    if (sorted_detect[i] == 1)
                    {
                        sum_X += temp_array[i];
                        // y is the raw value here, which is where this regression differs from the
                        // lognormal one.
                        sum_Y += tmp[i];
                        sum_Y2 += temp_array[i] * temp_array[i];
                        sum_Z2 += Math.Pow(tmp[i], 2);
                        sum_ZY += temp_array[i] * tmp[i];
                        m++;
                    }
                }
                Slope = (m * sum_ZY - sum_X * sum_Y) / (m * sum_Y2 - sum_X * sum_X);
                Intercept = (sum_Y / m) - ((Slope * sum_X) / m);

                for (i = 0; i < n; i++)
                {
                    if (sorted_detect[i] == 0)
                    {
                        // The line is evaluated directly, with no back-transform. Example:
                        // Intercept 5 and Slope 2 at quantile -3 give -1.
                        Data[i] = Intercept + Slope * temp_array[i];
                    }
                    else
                    {
                        Data[i] = tmp[i];
                    }
                }
            }
            else
            {
                for (i = 0; i < n; i++)
                {
                    Data[i] = tmp[i];
                }
            }
            return Data;
        }

        /// <summary>
        /// Returns the flags reordered by the same dualsort as get_ROS_Normal_Estimated_Array, so
        /// its output can be aligned with them.
        /// </summary>
        public static double[] get_ROS_Normal_Estimated_Elements(int n, double[] raw_data, double[] detect)
        {
            int i;
            double[] sorted_data = new double[n];
            double[] sorted_detect = new double[n];

            for (i = 0; i < n; i++)
            {
                if (double.IsNaN(raw_data[i])) { return null; }
                sorted_data[i] = raw_data[i];

                if (double.IsNaN(detect[i])) { return null; }
                sorted_detect[i] = detect[i];
            }
            Sort.dualsort(0, n - 1, sorted_data, sorted_detect);

            return sorted_detect;
        }

        /// <summary>
        /// Same as the normal ROS, but the result is returned in the caller's original order.
        /// </summary>
        public static double[] get_ROS_Normal_Position_Array(int n, double[] raw_data, double[] detect)
        {
            int i;
            int m = 0;
            double sum_X = 0, sum_Y = 0, sum_Z = 0, sum_Z2 = 0, sum_Y2 = 0, sum_ZY = 0, Slope, Intercept;
            // Each slot starts as its own index and is permuted with the values, so after sorting
            // index_array[i] says where sorted entry i came from.
            int[] index_array = new int[n];
            double[] tmp = new double[n];
            double[] Data = new double[n];  // the array containing detects and imputted values
            double[] sorted_detect = new double[n];   // the detect indicator

            for (i = 0; i < n; i++)
            {
                if (double.IsNaN(raw_data[i])) { return null; }
                tmp[i] = raw_data[i];
                if (double.IsNaN(detect[i])) { return null; }
                sorted_detect[i] = detect[i];

                // Records each value's original index so the final IndexSort can undo the sort.
                index_array[i] = i;
            }
            // Sorts values and flags together and carries the original indices along with them.
            Sort.JennieSort(0, n - 1, tmp, sorted_detect, index_array);
            // This form checks no minimum count of entries flagged 1. If this branch runs with
            // none, m stays 0 and Slope and Intercept are NaN.
            if (NDStat.get_Nondetect_Count(n, sorted_detect) > 0)
            {
                double[] percentiles = get_Percentiles_With_Non_Detects(n, tmp, sorted_detect);
                double[] temp_array = get_Normal_Quantiles(n, percentiles);

                sum_Z2 = sum_Y2 = sum_ZY = sum_Z = sum_Y = sum_X = 0.0;
                for (i = 0; i < n; i++)
                {
                    if (sorted_detect[i] == 1)
                    {
                        sum_X += temp_array[i];
                        sum_Y += tmp[i];
                        sum_Y2 += temp_array[i] * temp_array[i];
                        sum_Z2 += Math.Pow(tmp[i], 2);
                        sum_ZY += temp_array[i] * tmp[i];
                        m++;
                    }
                }
                Slope = (m * sum_ZY - sum_X * sum_Y) / (m * sum_Y2 - sum_X * sum_X);
                Intercept = (sum_Y / m) - ((Slope * sum_X) / m);

                for (i = 0; i < n; i++)
                {
                    if (sorted_detect[i] == 0)
                    {
                        Data[i] = Intercept + Slope * temp_array[i];
                    }
                    else
                    {
                        Data[i] = tmp[i];
                    }
                }
            }
            else
            {
                for (i = 0; i < n; i++)
                {
                    Data[i] = tmp[i];
                }
            }

            // Reorders Data and the flags back to input order using the saved indices.
            Sort.IndexSort(0, n - 1, Data, sorted_detect, index_array);
            // sorted_detect is also put back in input order, but only Data is returned, so index k
            // holds raw_data[k] or its estimate.
            return Data;
        }

        /// <summary>
        /// Lognormal ROS with caller-supplied quantiles, returned in input order. The quantiles
        /// must be indexed by sorted position.
        /// </summary>
        public static double[] get_ROS_Log_Position_Array(int n, double[] raw_data, double[] detect, double[] quantile)
        {
            int i;
            int m = 0;
            double sum_X = 0, sum_Y = 0, sum_Y2 = 0, sum_Z2 = 0, sum_ZY = 0, sum_Z = 0, temp, Slope, Intercept;
            // The index array is carried through the sort so that IndexSort can return results to
            // input order.
            int[] index_array = new int[n];
            double[] sorted_raw_data = new double[n];
            double[] sorted_detect = new double[n];
            double[] log_transformed = new double[n];
            double[] Detects = new double[n];

            for (i = 0; i < n; i++)
            {
                if (double.IsNaN(raw_data[i])) { return null; }
                sorted_raw_data[i] = raw_data[i];

                if (double.IsNaN(detect[i])) { return null; }
                sorted_detect[i] = detect[i];

                // quantile is not permuted with the values, so quantile[i] must belong to the i-th
                // smallest value.
                if (double.IsNaN(quantile[i])) { return null; }

                index_array[i] = i;
            }
            // JennieSort moves values, flags and indices together and leaves the quantile array as
            // it is.
            Sort.JennieSort(0, n - 1, sorted_raw_data, sorted_detect, index_array);
            // log_transformed[i] pairs with sorted_raw_data[i] and with quantile[i].
            log_transformed = Transform.get_Log_Transformed_Array(n, sorted_raw_data);
            for (i = 0; i < n; i++)
            {
                if (sorted_detect[i] == 1)
                {
                    sum_X += quantile[i];
                    sum_Y += log_transformed[i];
                    sum_Y2 += quantile[i] * quantile[i];
                    sum_Z2 += Math.Pow(log_transformed[i], 2);
                    sum_ZY += quantile[i] * log_transformed[i];
                    m++;
                }
            }
            // Uses the same least-squares formulas as the other lognormal forms, with the caller's
            // quantiles as x.
            Slope = (m * sum_ZY - sum_X * sum_Y) / (m * sum_Y2 - sum_X * sum_X);
            Intercept = (sum_Y / m) - ((Slope * sum_X) / m);

            for (i = 0; i < n; i++)
            {
                if (sorted_detect[i] == 0)
                {
                    Detects[i] = Math.Exp(Intercept + Slope * quantile[i]);
                }
                else
                {
                    Detects[i] = sorted_raw_data[i];
                }
            }

            // Moves each result back to its original slot, so the estimate for raw_data[k] ends up
            // at index k.
            Sort.IndexSort(0, n - 1, Detects, sorted_detect, index_array);
            return Detects;
        }
        /// <summary>
        /// Lognormal ROS returned in input order, with the quantiles computed internally.
        /// </summary>
        public static double[] get_ROS_Log_Position_Array(int n, double[] raw_data, double[] detect)
        {
            int i;
            int m = 0;
            double sum_X = 0, sum_Y = 0, sum_Y2 = 0, sum_Z2 = 0, sum_ZY = 0, sum_Z = 0, temp, Slope, Intercept;
            int[] index_array = new int[n];
            // Both arrays are sized by raw_data.Length; only indices 0..n-1 are written and
            // reordered by the IndexSort at the end.
            double[] log_transformed = new double[raw_data.Length];
            double[] Detects = new double[raw_data.Length];
            double[] tmp = new double[n];
            double[] sorted_detect = new double[n];
            for (i = 0; i < n; i++)
            {
                if (double.IsNaN(raw_data[i])) { return null; }
                tmp[i] = raw_data[i];
                if (double.IsNaN(detect[i])) { return null; }
                sorted_detect[i] = detect[i];
                index_array[i] = i;
            }
            // Values, flags and indices move together, so index_array keeps track of each sorted
            // entry's origin.
            Sort.JennieSort(0, n - 1, tmp, sorted_detect, index_array);

            log_transformed = Transform.get_Log_Transformed_Array(n, tmp);
            // A null from the log transform is returned before any regression is done.
            if (log_transformed == null) { return null; }
            if (NDStat.get_Nondetect_Count(n, sorted_detect) > 0)
            {
                double[] percentiles;
                double[] temp_array = null;
                // Percentiles come from the sorted values and flags, and the normal quantiles
                // follow the same sorted positions.
                percentiles = get_Percentiles_With_Non_Detects(n, tmp, sorted_detect);
                temp_array = get_Normal_Quantiles(n, percentiles);

                sum_Z2 = sum_Y2 = sum_ZY = sum_Z = sum_Y = sum_X = 0.0;
                for (i = 0; i < n; i++)
                {
                    if (sorted_detect[i] == 1)
                    {
                        sum_X += temp_array[i];
                        sum_Y += log_transformed[i];
                        sum_Y2 += temp_array[i] * temp_array[i];
                        sum_Z2 += Math.Pow(log_transformed[i], 2);
                        sum_ZY += temp_array[i] * log_transformed[i];
                        m++;
                    }
                }
                Slope = (m * sum_ZY - sum_X * sum_Y) / (m * sum_Y2 - sum_X * sum_X);
                Intercept = (sum_Y / m) - ((Slope * sum_X) / m);

                for (i = 0; i < n; i++)
                {
                    if (sorted_detect[i] == 0)
                    {
                        Detects[i] = Math.Exp(Intercept + Slope * temp_array[i]);
                    }
                    else
                    {
                        Detects[i] = tmp[i];
                    }
                }
            }
            else
            {
                for (i = 0; i < n; i++)
                {
                    Detects[i] = tmp[i];
                }
            }
            // Restores input order for both the results and the flags before returning.
            Sort.IndexSort(0, n - 1, Detects, sorted_detect, index_array);
            return Detects;
        }

        /// <summary>
        /// Gamma ROS returned in input order. It imposes the same preconditions as
        /// get_ROS_Gamma_Estimated_Array.
        /// </summary>
        public static double[] get_ROS_Gamma_Position_Array(int n, double Low_ROS_Constant, double[] raw_data, double[] detects)
        {
            int i, j, num_detects;
            int num_non_detects = 0;
            double nv, alpha, beta, Est;
            double sum_X = 0, sum_Y = 0, sum_XX = 0, sum_YY = 0, sum_XY = 0, slope, intercept;
            double[] non_detect_values;
            double[] percentiles;
            double[] quantiles;
            int[] index_array = new int[n];
            double[] sorted_raw_data = new double[n];
            double[] sorted_detect = new double[n];

            // Fewer than four entries return null before either input array is read.
            if (n < 4) { return null; }

            for (i = 0; i < n; i++)
            {
                if (double.IsNaN(raw_data[i])) { return null; }
                if (raw_data[i] <= 0) { return null; }

                if (double.IsNaN(detects[i])) { return null; }
                if (detects[i] < 0 || detects[i] > 1) { return null; }

                // This form counts flags equal to 0, whereas the estimated-array forms count flags
                // equal to 1.
                if (detects[i] == 0) { num_non_detects++; }

                sorted_raw_data[i] = raw_data[i];
                sorted_detect[i] = detects[i];

                // The identity index list is built in the same pass that checks and copies the
                // inputs.
                index_array[i] = i;
            }
            // With no entries flagged 0, an unsorted copy is returned, which is already in input
            // order.
            if (num_non_detects == 0) { return sorted_raw_data; }

            // DataDetectIndexSort reorders values, flags and indices together; the final IndexSort
            // depends on index_array having followed the values.
            Sort.DataDetectIndexSort(0, n - 1, sorted_raw_data, sorted_detect, index_array);
            num_detects = NDStat.get_Detect_Count(n, sorted_detect);
            // Three entries are required for the gamma fit, and num_detects also sizes the array
            // gathered next.
            if (num_detects < 3) { return null; }
            non_detect_values = new double[num_detects];

            j = 0;
            for (i = 0; i < n; i++)
            {
                if (sorted_detect[i] == 1)
                {
                    non_detect_values[j++] = sorted_raw_data[i];
                }
            }
            // k* comes from the values flagged 1 only, and theta* comes from their mean together
            // with k*.
            alpha = GAM.calc_K_Star(num_detects, non_detect_values);
            nv = GStat.calc_Mean(num_detects, non_detect_values);
            beta = GAM.calc_Theta_Star(nv, alpha);
            percentiles = get_Percentiles_With_Non_Detects(n, sorted_raw_data, sorted_detect);
            // quantiles[i] matches sorted entry i, since the percentiles span all n sorted
            // positions.
            quantiles = get_Gamma_Quantiles(n, alpha, beta, percentiles);

            for (i = 0; i < n; i++)
            {
                // Any nonzero flag enters the sums here, whereas the gathering loop above takes
                // only flags equal to 1. The two sets are the same when every flag is exactly 0 or
                // 1.
                if (sorted_detect[i] != 0)
                {
                    sum_X += quantiles[i];
                    sum_Y += sorted_raw_data[i];
                    sum_XX += quantiles[i] * quantiles[i];
                    sum_YY += sorted_raw_data[i] * sorted_raw_data[i];
                    sum_XY += quantiles[i] * sorted_raw_data[i];
                }
            }
            slope = (num_detects * sum_XY - sum_X * sum_Y) / (num_detects * sum_XX - sum_X * sum_X);
            intercept = ((sum_Y - slope * sum_X) / num_detects);
            // Any intercept whose magnitude is at most 1e-7 is treated as zero, as in
            // get_ROS_Gamma_Estimated_Array.
            intercept = (Math.Abs(intercept) > 0.0000001) ? intercept : 0;

            for (i = 0; i < n; i++)
            {
                if (sorted_detect[i] == 0)
                {
                    Est = intercept + slope * quantiles[i];
                    if (Est > 0)
                    {
                        sorted_raw_data[i] = Est;
                    }
                    else
                    {
                        // A fitted value of zero or below is replaced by Low_ROS_Constant, so
                        // every estimate is positive whenever that constant is.
                        sorted_raw_data[i] = Low_ROS_Constant;
                    }
                }
            }
            Sort.IndexSort(0, n - 1, sorted_raw_data, sorted_detect, index_array);
            // The result is in input order: index k holds raw_data[k] or the estimate made for it.
            return sorted_raw_data;
        }

        //Supporting Subroutines
        private static double[] get_Normal_Quantiles(int n, double[] percentile)
        {
            // The output length follows percentile.Length.
            double[] quantile = new double[percentile.Length];
            for (int i = 0; i < percentile.Length; i++)
            {
                // Produces one output per input in the same order, so position i stays tied to
                // sorted entry i.
                quantile[i] = Calc.Normal_CDF_Inverse(percentile[i]);
            }
            return quantile;
        }

        /// <summary>
        /// Hazen plotting positions (i+0.5)/n. For example, n=4 gives 0.125, 0.375, 0.625, 0.875.
        /// </summary>
        private static double[] get_Percentiles(int n)
        {
            int i;
            // The count is converted once, so every division in the loop is done in floating
            // point.
            double dn = (double) n;
            // An n below 1 returns null before the array is allocated.
            if (n < 1) { return null; }
            double[] percentile = new double[n];

            for (i = 0; i < n; i++)
            {
                // Each position lies strictly between 0 and 1, since 0 <= i < n, so a quantile
                // function applied to these values never receives 0 or 1.
                percentile[i] = ((double)i + 0.5) / dn;
            }
            return percentile;
        }
    }
}
