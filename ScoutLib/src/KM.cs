using System;
using System.Linq;


namespace ScoutLib
{
    /// <summary>
    /// All methods take n as the count to read from the arrays, and every guard returns NaN rather
    /// than throwing.
    /// </summary>
    public class KM
    {
        /******************************************************************/

        /* Calculate the Kaplan-Meier (KM) mean estimate

        Methodology adapted from a paper by Dennis R. Helsel published in Ground Water
        in January-February 2010.
        Scout1 code ranKM.cpp line 7  */

        public static double calc_Kaplan_Meier_Mean(int n, double[] raw_data, double[] detects)
        {

            int i, j, k;
            int n_uniq = 0;
            int[] n_tot, n_ndet;
            bool[] is_det;
            bool fnd_tie;
            double tmp_mean, tmp_den, sum_of_prob;
            double[] data = new double[n];
            double[] prob_of_detect, surv, surv_int, p;
            double[] uniq_vals;
            double[] dets = new double[n];

            is_det = new bool[n];

            //Need at least 2 datum points to estimate
            if (n < 2)
            {
                return double.NaN;
            }

            //Chack to see if all of the data points are valid doubleing point numbers
            for (i = 0; i < n; i++)
            {
                // Any NaN in either array makes the whole estimate NaN. Values are copied so the
                // sort below never reorders the caller's arrays.
                if (double.IsNaN(raw_data[i]))
                {
                    return double.NaN;
                }
                else
                {
                    data[i] = raw_data[i];
                }

                if (double.IsNaN(detects[i]))
                {
                    return double.NaN;
                }
                else
                {
                    dets[i] = detects[i];
                }
            }


            //Check to see if we have only detects
            if (NDStat.get_Number_of_Censored(n, dets) == n)
            {
                return double.NaN;
            }

            //Check for no nondetects
            if (NDStat.get_Nondetect_Count(n, detects) == 0)
            {
                return GStat.calc_Mean(n, data);
            }

            //Sort the data from smallest to largest, indexes sorted too
            Sort.dualsort(0, n - 1, data, dets);

            //Set array values for censored data
            for (i = 0; i < n; i++)
            {
                // A flag of 0 marks a point as is_det here, and the intervals are closed at the
                // other points.
                if (dets[i] == 0d)
                {
                    is_det[i] = true;
                }
                else
                {
                    is_det[i] = false;
                }
            }


            /* Find out how many unique values there are in the data set */
            i = j = 0;
            // This pass only counts groups so the arrays can be sized. A group runs until a point
            // not marked is_det has been seen, and then ends at the next change in value, so ties
            // are never split.
            do
            {
                fnd_tie = false;

                while (i + 1 < n)
                {
                    if (!is_det[i])
                    {
                        fnd_tie = true;
                    }
                    if (data[i] == data[i + 1])
                    {
                        i++;
                    }
                    else
                    {
                        if (fnd_tie) break;
                        i++;
                    }
                }
                n_uniq++;
                i++;

            } while (i < n);

            // One extra slot is reserved for index 0, the interval from zero up to p[0].
            n_uniq++;

            n_tot = new int[n_uniq]; /* Total number per interval            */
            n_ndet = new int[n_uniq]; /* Number of non-detects per interval   */
            prob_of_detect = new double[n_uniq];
            surv = new double[n_uniq];
            surv_int = new double[n_uniq];
            uniq_vals = new double[n_uniq];
            p = new double[n_uniq];

            n_tot[0] = n_ndet[0] = 0;
            k = 1;
            uniq_vals[0] = 0d;

            /* Find the minimum nondetect */
            tmp_mean = 1e31;
            // The 1e31 sentinel is replaced by the smallest value not marked is_det. This requires
            // at least one such point.
            for (i = 0; i < n; i++)
            {
                if (!is_det[i] && (data[i] < tmp_mean)) tmp_mean = data[i];
            }

            p[0] = tmp_mean;
            i = 0;
            // This pass must group exactly as the counting pass did, or k would not match n_uniq.
            do
            {
                if (is_det[i]) tmp_den = 0;
                else tmp_den = 1;
                while (i + 1 < n)
                {
                    if (data[i] == data[i + 1])
                    {
                        i++;
                        if (!is_det[i]) tmp_den++;
                    }
                    else
                    {
                        // An interval is closed only once it holds at least one point not marked
                        // is_det, and only at a change in value.
                        if (tmp_den > 0) break;
                        i++;
                        if (!is_det[i]) tmp_den++;
                    }
                }

                // n_tot is the cumulative count up to this interval's last index, not the size of
                // the interval. For example, if the interval ends at sorted index 4, n_tot is 5
                // and uniq_vals is 5/n.
                n_tot[k] = (int)i + 1; /* Strictly speaking this should be i+1 */
                n_ndet[k] = (int)tmp_den;
                uniq_vals[k] = (double)(i + 1) / (double)(n);
                p[k] = data[i];
                // This is the conditional survival factor for the step, (at risk - events) / at
                // risk. It lies in [0, 1).
                prob_of_detect[k] = (double)(n_tot[k] - n_ndet[k]) / (double)(n_tot[k]);
                k++;
                i++;
            } while (i < n);

            tmp_den = 1;
            i = 0;
            j = k - 1;

            // The factors are multiplied from the last interval backward, so surv[0] holds the
            // factor of the top interval. Index 0, whose factor stays 0, is never reached.
            while (i < n_uniq - 1)
            {
                surv[i] = tmp_den * prob_of_detect[j];
                tmp_den = surv[i];
                i++;
                j--;
            }

            surv_int[0] = 0;

            /* rearrange survival probabilites so that they are assigned to the right intervals  */
            for (i = 1; i < n_uniq; i++)
            {
                surv_int[i] = surv[n_uniq - i - 1];
            }

            /* allocate arrays for new method of estimating the mean */

            double[] y_2;
            double[] surv_prob;
            double[] f;
            double[] y_1;
            f = new double[n_uniq];
            surv_prob = new double[n_uniq];
            y_2 = new double[n_uniq];
            y_1 = new double[n_uniq];

            /* test non-parametric estimation technique */
            y_2[0] = f[0] = p[0]; /* First interval is 0 to minimum detected value */

            // Each interval adds its width times (1 - survival). For example, with p = {2, 5} and
            // surv_int[1] = 0.4, the sum is 2 + 0.6*3 = 3.8.
            for (i = 1; (int)i < n_uniq; i++)
            {
                y_2[i] = f[i] = (1 - surv_int[i]) * (p[i] - p[i - 1]); /* f */
            }

            y_1[0] = surv_prob[0] = 0;

            for (i = 1; i < n_uniq; i++)
            {
                y_1[i] = surv_int[i] * (p[i] - p[i - 1]); /* survival probability */
                surv_prob[i] = uniq_vals[i - 1] * (p[i] - p[i - 1]); /* joint probability */
            }

            // The mean is the sum of the interval areas, with the first interval counted at its
            // full width p[0].
            tmp_mean = 0;
            for (i = 0; i < n_uniq; i++)
            {
                tmp_mean += f[i];
            }

            return (tmp_mean);
        }

        /******************************************************************/

        /* Gets the Kaplan-Meier SEM from the KM estimate and the data.

        Methodology adapted from a paper by Dennis R. Helsel published in Ground Water
        in January-February 2010.
        Scout1 code ranKM.cpp line 296  */

        public static double calc_Kaplan_Meier_SEM(int n, double[] raw_data, double[] detects )
        {
            int n_det;
            int n_is_det;
            int i, j, k;
            int n_uniq = 0;
            int[] n_tot, n_ndet;
            bool[] is_det;
            bool fnd_tie;
            double tmp_mean, tmp_den, sum_of_prob, new_1, new_2, new_tmp;
            double SEstimate = 0d;
            double[] data = new double[n];
            double[] prob_of_detect, surv, surv_int, p;
            double[] uniq_vals;
            double[] detected = new double[n];
            double[] fx, y_22, surv_prob, y_1, y_2, curr_est;

            is_det = new bool[n];

            //Need at least 2 samples to estimate
            if (n < 2)
            {
                return double.NaN;
            }

            //Check to make sure we do have valid detects and data values, from 0.0 to 1.0
            for (i = 0; i < n; i++)
            {
                // Only exact 0 or 1 flags are accepted here. Any other value returns NaN.
                if (double.IsNaN(detects[i]))
                {
                    return double.NaN;
                }
                else
                {
                    if ((detects[i] == 1d) || (detects[i] == 0d))
                    {
                        detected[i] = detects[i];
                    }
                    else
                    {
                        return double.NaN;
                    }
                }

                if (double.IsNaN(raw_data[i]))
                {
                    return double.NaN;
                }
                else
                {
                    data[i] = raw_data[i];
                }
            }

            
            //Check to see if we have only detects
            if (NDStat.get_Number_of_Censored(n, detected) == n)
            {
                return double.NaN;
            }

            //Check for no nondetects
            if (NDStat.get_Nondetect_Count(n, detects) == 0)
            {
                // With no nondetects, the ordinary standard error of the mean is returned.
                return GStat.calc_Standard_Error_of_the_Mean(n,data);
            }

            //Sort the data from smallest to largest, indexes sorted too
            Sort.dualsort(0, n - 1, data, detected);

            j = n_det = n_is_det = 0;

            //Loop and count the number of censored data points
            for (i = 0; i < n; i++)
            {
                // A flag of 1 marks a point as not is_det. n_is_det counts the rest, and npts
                // below is taken from what remains.
                if (detected[i] == 1d)
                {
                    is_det[i] = false;
                }
                else
                {
                    is_det[i] = true;
                    n_is_det++;
                }
            }

            //Get all the unique values in the censored data set
            i = k = 0;
            // The grouping must match the mean routine so that the intervals line up with it.
            do
            {
                fnd_tie = false;

                while (i + 1 < n)
                {
                    if (!is_det[i])
                    {
                        fnd_tie = true;
                    }

                    if (data[i] == data[i + 1])
                    {
                        i++;
                    }
                    else
                    {
                        if (fnd_tie) break;
                        i++;
                    }
                }
                k++; //Number of unique datum points

                i++;

            } while (i < n);

            k++;

            n_tot = new int[k]; //Total number per interval
            n_ndet = new int[k]; //Number of non-detects per interval
            prob_of_detect = new double[k]; //Probability of detection
            surv = new double[k]; //Survivor function
            surv_int = new double[k];
            uniq_vals = new double[k];
            p = new double[k];

            // Slot 0 is reserved for the interval below p[0], so filling starts at 1.
            n_det = 1; // Start n_det at 1 instead of 0
            prob_of_detect[0] = n_tot[0] = n_ndet[0] = 0;
            uniq_vals[0] = 0d;

            // Find the minimum nondetect
            new_2 = 1e31;
            for (i = 0; i < n; i++)
            {
                if (!is_det[i] && (data[i] < new_2)) new_2 = data[i];
            }
            p[0] = new_2;
            i = 0;
            // After this loop, n_det equals k, and j = n_det - 1 walks back from the top interval.
            do
            {
                if (is_det[i])
                    tmp_den = 0;
                else
                    tmp_den = 1;

                while (i + 1 < n)
                {
                    if (data[i] == data[i + 1])
                    {
                        i++;
                        if (!is_det[i])
                            tmp_den++;
                    }
                    else
                    {
                        if(tmp_den > 0)
                            break;
                        i++;
                        if(!is_det[i])
                            tmp_den++;
                    }
                }

                n_tot[n_det] = (int)(i + 1); /* Strictly speaking this should be i+1 */
                n_ndet[n_det] = (int)tmp_den;
                uniq_vals[n_det] = (double)(i + 1) / (double)n;
                p[n_det] = data[i];
                prob_of_detect[n_det] = (double)(n_tot[n_det] - n_ndet[n_det]) / (double)(n_tot[n_det]);

                n_det++;
                i++;
            } while (i < n);

            new_2 = 1;
            i = 0;
            j = n_det - 1;

            while (i < k - 1)
            {
                surv[i] = new_2 * prob_of_detect[j];
                new_2 = surv[i];
                i++;
                j--;
            }
            surv_int[0] = 0;

            /* rearrange survival probabilites so that they are assigned to the right intervals  */
            for (i = 1; i < k; i++)
            {
                surv_int[i] = surv[k - i - 1];
            }

            /* allocate arrays for new method of estimating the mean */

            y_2 = new double[k];
            y_1 = new double[k];
            y_22 = new double[k];
            surv_prob = new double[k];

            y_22[0] = y_2[0] = p[0]; /* First interval is 0 to minimum detected value */

            for (i = 1; (int)i < k; i++)
            {
                y_22[i] = y_2[i] = (1d - surv_int[i]) * (p[i] - p[i - 1]); /* f(x) PDF x dependent */
            }

            y_1[0] = surv_prob[0] = 0;

            for (i = 1; i < k; i++)
            {
                y_1[i] = surv_int[i] * (p[i] - p[i - 1]); /* survival probability */
                surv_prob[i] = uniq_vals[i - 1] * (p[i] - p[i - 1]); /* joint probability */
            }

            new_tmp = 0d;
            for (i = 0; i < k; i++)
            {
                new_tmp += y_22[i];
            }


            curr_est = new double[k];

            /* calculate joint prob between censored periods */
            if (is_det[0])
            {
                sum_of_prob = 0d;
                curr_est[0] = curr_est[1] = 0d;
                for (i = 2; i < k; i++)
                {
                    sum_of_prob += y_1[i];
                    curr_est[i] = sum_of_prob;
                }
            }
            else
            {
                sum_of_prob = 0d;
                curr_est[0] = 0d;
                for (i = 1; i < k; i++)
                {
                    sum_of_prob += y_1[i];
                    curr_est[i] = sum_of_prob;
                }
            }

            // Each cumulative survival area is squared before it is weighted by its interval's
            // counts.
            for (i = 0; i < k; i++)
            {
                curr_est[i] = Math.Pow(curr_est[i], 2d);
            }

            fx = new double[k];
            for (i = 0; i < k; i++)
            {
                // An interval where every point at risk is a nondetect has a zero denominator. Its
                // term is set to 0 to avoid dividing by zero.
                tmp_den = n_tot[i] * (n_tot[i] - n_ndet[i]);
                if (tmp_den != 0)
                    fx[i] = curr_est[i] / tmp_den;
                else
                    fx[i] = 0d;
            }


            new_tmp = 0d;
            for (i = 0; i < k; i++)
            {
                new_tmp += (double)n_ndet[i] * fx[i];
            }

            // npts counts the points flagged 1. The npts/(npts-1) factor rescales the variance, so
            // at least two such points are needed. Otherwise the method returns 0, not NaN.
            int npts = n - n_is_det;

            if (npts > 1)
            {
                new_1 = new_tmp * npts / ((double)(npts) - 1.0);
                SEstimate = Math.Sqrt(new_1);
            }

            return (SEstimate);
        }

        /******************************************************************/

        /* This function calculates the Kaplan-Meier method for estimating the standard deviation directly.
           The standard deviation is the standard error multiplied by the square root of n.

            Methodology adapted from a paper by Dennis R. Helsel published in Ground Water
            in January-February 2010.*/

        public static double calc_Kaplan_Meier_Ad_Hoc_SD(int n, double km_se)
        {
            // For example, an SE of 0.5 with n = 16 gives 0.5 * 4 = 2.
            if (n < 2)
            {
                return double.NaN;
            }
            return km_se * Math.Sqrt(n);
        }

        /******************************************************************/

        /* This function calculates the Kaplan-Meier variance estimate
           from the Kaplan-Meier mean.

            Methodology adapted from a paper by Dennis R. Helsel published in Ground Water
            in January-February 2010.*/

        public static double calc_Kaplan_Meier_Variance(int n, double[] data, double[] detects)
        {
            double mean = 0d;
            double variance = 0d;
            double[] squares = new double[n];
            int i;

            //Need at least 2 data points to estimate
            if(n < 2)
            {
                return double.NaN;
            }

            //Check for no nondetects
            if (NDStat.get_Nondetect_Count(n, detects) == 0)
            {
                return GStat.calc_Variance(n,data);
            }

            //Calc the KM mean
            mean = KM.calc_Kaplan_Meier_Mean(n, data, detects);

            //Squared value of the calculated KM mean
            if (double.IsNaN(mean))
            {
                return double.NaN;
            }
            else
            {
                // The squares keep the original order and flags, so the second KM mean is taken
                // over the same detect pattern.
                for(i = 0; i < n; i++)
                {
                    squares[i] = Math.Pow(data[i],2d);
                }
            }

            //Calc the KM mean of the squared values
            variance = KM.calc_Kaplan_Meier_Mean(n, squares, detects);

            if(double.IsNaN(variance))
            {
                return double.NaN;
            }
            else
            {
                // This is E[X^2] - E[X]^2, with both terms being KM means. For example, means of
                // 10 and 3 give 10 - 9 = 1.
                return variance - Math.Pow(mean,2d);
            }
        }

        /******************************************************************/

        /* Calculates the Kaplan-Meier standard deviation estimate.

            Methodology adapted from a paper by Dennis R. Helsel published in Ground Water
            in January-February 2010.*/

        public static double calc_Kaplan_Meier_Standard_Deviation(int n, double[] data, double[] detects)
        {
            double km_variance = 0d;

            if (n < 2)
            {
                return double.NaN;
            }

            km_variance = KM.calc_Kaplan_Meier_Variance(n, data, detects);

            if (double.IsNaN(km_variance))
            {
                return double.NaN;
            }

            // Math.Sqrt returns NaN for a negative variance.
            return Math.Sqrt(km_variance);
        }

        /// <summary>
        /// This overload takes an already computed variance and performs no n or NaN checks.
        /// </summary>
        public static double calc_Kaplan_Meier_Standard_Deviation(double km_variance)
        {
            return Math.Sqrt(km_variance);
        }

        /******************************************************************/

        /* Calculates the 100*ConfCoef percentile of the one-sided KM-Chebyshev UPL.
           Where n and the data are assumed to come from independent, normally-distributed random variables.
           Scout1 code ucl.cpp line 505*/

        public static double calc_KM_Chebyshev_UPL(int n, double ConfCoef, double[] data, double[] detects)
        {
            double mean = 0d;
            double std = 0d;
            double cutoff = 0d;
            double uplCalc = 0d;

            //Calc Chebyshev cutoff
            cutoff = Calc.Chebyshev_Cutoff(ConfCoef);

            //Are the data valid
            if (double.IsNaN(cutoff))
            {
                return double.NaN;
            }

            //Calc KM mean
            mean = calc_Kaplan_Meier_Mean(n,data,detects);

            //Calc KM std
            std = calc_Kaplan_Meier_Standard_Deviation(n,data,detects);

            //Calc KM-Chebyshev one-sided UPL
            uplCalc = mean + (cutoff) * std * Math.Sqrt(1d + 1d / n);

            return uplCalc;
        }
    }
}
