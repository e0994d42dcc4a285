using System;

namespace ScoutLib
{
    /// <summary>
    /// Classical, Prop, and Huber parameter intervals.
    /// </summary>
    public class RobIntervals
    {
        #region CLASSICAL Intervals

        /// <summary>
        /// Calculates the statistics required for constructing Classical confidence intervals on the mean.
        /// </summary>
        /// <param name="n">Number of observations.</param>
        /// <param name="ConfCoef">Confidence coefficient for the interval.</param>
        /// <param name="data">The Data vector for the interval calculation.</param>
        /// <param name="mean">The mean of the Data vector.</param>
        /// <param name="median">The median of the Data vector.</param>
        /// <param name="stdv">The standard deviation of the Data vector.</param>
        /// <param name="mad6745">The normalized median of the absolute deviations from the median (MAD) of the Data vector.</param>
        /// <param name="sem">The standard error of the mean of the Data vector.</param>
        /// <param name="t_value">The t-cutoff value used in the interval calculation.</param>
        /// <param name="lcl">The lower confidence limit for the interval.</param>
        /// <param name="ucl">The upper confidence limit for the interval.</param>
        public static void Classical_Confidence_Intervals(int n, double ConfCoef, double[] data,
            out double mean, out double median, out double stdv, out double mad6745,
            out double sem, out double t_value, out double lcl, out double ucl)
        {
            // The two-sided lookup takes ConfCoef directly. The t limits below get the variance,
            // not the sd.
            t_value = ScoutLib.Calc.T_Cutoff_Two_Sided(n, ConfCoef);
            mean = GStat.calc_Mean(n, data);
            double var = GStat.calc_Variance(n, mean, data);
            stdv = GStat.calc_Standard_Deviation(var);
            median = GStat.calc_Median(n, data);
            mad6745 = GStat.calc_MAD_6745(n, data);
            sem = GStat.calc_Standard_Error_of_the_Mean(n, data);
            lcl = Conf.calc_Student_T_LCL(n, ConfCoef, mean, var);
            ucl = Conf.calc_Student_T_UCL(n, ConfCoef, mean, var);
        }

        /// <summary>
        /// Calculates the statistics required for constructing Classical prediction intervals on the mean.
        /// </summary>
        /// <param name="n">Number of observations.</param>
        /// <param name="next_k">Number of future means to predict based on sample mean and standard deviation.</param>
        /// <param name="ConfCoef">Confidence coefficient for the interval.</param>
        /// <param name="data">The Data vector for the interval calculation.</param>
        /// <param name="mean">The mean of the Data vector.</param>
        /// <param name="median">The median of the Data vector.</param>
        /// <param name="stdv">The standard deviation of the Data vector.</param>
        /// <param name="mad6745">The normalized median of the absolute deviations from the median (MAD) of the Data vector.</param>
        /// <param name="sem">The standard error of the mean of the Data vector.</param>
        /// <param name="t_value">The t-cutoff value used in the interval calculation.</param>
        /// <param name="lpl">The lower prediction limit for the interval.</param>
        /// <param name="upl">The upper prediction limit for the interval.</param>
        public static void Classical_Prediction_Intervals(int n, int next_k, double ConfCoef, double[] data, 
            out double mean, out double median, out double stdv, out double mad6745,
            out double sem, out double t_value, out double lpl, out double upl)
        {
            //     Dixon and Massey (p. 118)

            double var, wary;
            // This converts the two-sided confidence to the upper-tail probability passed to
            // T_Cutoff. Example: 0.95 gives 0.975.
            double alpha = 1.0 - (1.0 - ConfCoef) / 2.0;

            // The t cutoff depends on next_k and on n, and is taken at alpha, not at ConfCoef.
            t_value = ScoutLib.Calc.T_Cutoff(n, next_k, alpha);

            mean = GStat.calc_Mean(n, data);
            var = GStat.calc_Variance(n, mean, data);
            stdv = GStat.calc_Standard_Deviation(var);
            median = GStat.calc_Median(n, data);
            mad6745 = GStat.calc_MAD_6745(n, data);
            // This overload takes stdv, whereas the confidence routine passes the data array.
            sem = GStat.calc_Standard_Error_of_the_Mean(n, stdv);
            // The prediction sd is s·sqrt(1+1/n). Example: s 2, n 4 gives 2·sqrt(1.25) ≈ 2.236.
            wary = stdv * System.Math.Sqrt(1.0 + 1.0 / ((double)n));
            lpl = mean - t_value * wary;
            upl = mean + t_value * wary;
        }

        /// <summary>
        /// Calculates the statistics required for constructing Classical Simultaneous intervals on the mean.
        /// </summary>
        /// <param name="n">Number of observations.</param>
        /// <param name="ConfCoef">Confidence coefficient for the interval.</param>
        /// <param name="data">The Data vector for the interval calculation.</param>
        /// <param name="mean">The mean of the Data vector.</param>
        /// <param name="median">The median of the Data vector.</param>
        /// <param name="stdv">The standard deviation of the Data vector.</param>
        /// <param name="mad6745">The normalized median of the absolute deviations from the median (MAD) of the Data vector.</param>
        /// <param name="d2max">The D2-cutoff value used in the interval calculation.</param>
        /// <param name="lsl">The lower simultaneous limit for the interval.</param>
        /// <param name="usl">The upper simultaneous limit for the interval.</param>
        public static void Classical_Simultaneous_Intervals(int n, double ConfCoef, double[] data,
            out double mean, out double median, out double stdv, out double mad6745,
            out double d2max, out double lsl, out double usl)
        {
            mean = GStat.calc_Mean(n, data);
            double var = GStat.calc_Variance(n, mean, data);
            stdv = GStat.calc_Standard_Deviation(var);
            median = GStat.calc_Median(n, data);
            mad6745 = GStat.calc_MAD_6745(n, data);
            // D2Max returns a squared distance, so sqrt turns it into a multiple of stdv. With n <
            // 2.5 this is NaN and both limits are NaN.
            d2max = System.Math.Sqrt(ScoutLib.RobIntervals.calc_Two_Sided_D2Max(n, ConfCoef));
            lsl = mean - d2max * stdv;
            usl = mean + d2max * stdv;
        }

        /// <summary>
        /// Calculates the statistics required for constructing Classical Tolerance intervals on the mean.
        /// </summary>
        /// <param name="n">Number of observations.</param>
        /// <param name="ConfCoef">Confidence coefficient for the interval.</param>
        /// <param name="Coverage">Coverage level for the distribution between the tolerance limits.</param>
        /// <param name="data">The Data vector for the interval calculation.</param>
        /// <param name="mean">The mean of the Data vector.</param>
        /// <param name="median">The median of the Data vector.</param>
        /// <param name="stdv">The standard deviation of the Data vector.</param>
        /// <param name="mad6745">The normalized median of the absolute deviations from the median (MAD) of the Data vector.</param>
        /// <param name="k2">K2 Factor value.</param>
        /// <param name="ltl">The lower tolerance limit for the interval.</param>
        /// <param name="utl">The upper tolerance limit for the interval.</param>
        public static void Classical_Tolerance_Intervals(int n, double ConfCoef, double Coverage, double[] data,
            out double mean, out double median, out double stdv, out double mad6745,
            out double k2, out double ltl, out double utl)
        {
            mean = GStat.calc_Mean(n, data);
            double var = GStat.calc_Variance(n, mean, data);
            stdv = GStat.calc_Standard_Deviation(var);
            median = GStat.calc_Median(n, data);
            mad6745 = GStat.calc_MAD_6745(n, data);
            // The K2 factor comes from the integer n. Coverage and ConfCoef are passed in that
            // order.
            k2 = Tol.calc_Tolerance_K2_Factor(n, Coverage, ConfCoef);
            ltl = mean - k2 * stdv;
            utl = mean + k2 * stdv;
        }

        /// <summary>
        /// Calculates the statistics required for constructing Classical Individual observations intervals.
        /// </summary>
        /// <param name="n">Number of observations.</param>
        /// <param name="Class_Beta">getting the distribution-free Beta quantiles (true), else using chi-square quantiles.</param>
        /// <param name="ConfCoef">Confidence coefficient for the interval.</param>
        /// <param name="data">The Data vector for the interval calculation.</param>
        /// <param name="mean">The mean of the Data vector.</param>
        /// <param name="median">The median of the Data vector.</param>
        /// <param name="stdv">The standard deviation of the Data vector.</param>
        /// <param name="mad6745">The normalized median of the absolute deviations from the median (MAD) of the Data vector.</param>
        /// <param name="d0cut">The D0-cutoff value used in the interval calculation.</param>
        /// <param name="lil">The lower indiviudal limit for the interval.</param>
        /// <param name="uil">The upper individual limit for the interval.</param>
        public static void Classical_Individual_Intervals(int n, bool Class_Beta, double ConfCoef, double[] data,
            out double mean, out double median, out double stdv, out double mad6745,
            out double d0cut, out double lil, out double uil)
        {
            mean = GStat.calc_Mean(n, data);
            double var = GStat.calc_Variance(n, mean, data);
            stdv = GStat.calc_Standard_Deviation(var);
            median = GStat.calc_Median(n, data);
            mad6745 = GStat.calc_MAD_6745(n, data);
            // The D0 cutoff is also squared. sqrt gives the multiplier, and n below 2.5 gives NaN.
            d0cut = System.Math.Sqrt(ScoutLib.RobIntervals.calc_D0Cut(Class_Beta, n, ConfCoef));
            lil = mean - d0cut * stdv;
            uil = mean + d0cut * stdv;
        }

        #endregion

        #region PROP Robust Intervals

        /// <summary>
        /// Calculates the statistics required for constructing Proportional Influence robust confidence intervals.
        /// </summary>
        /// <param name="n">Number of observations.</param>
        /// <param name="ConfCoef">Confidence coefficient for the interval.</param>
        /// <param name="NumbIter">Number of iterations to use in the calculation,</param>
        /// <param name="MuSd_flag">True if the initial locatio and scale values will be the mean and stdv respectively</param>
        /// <param name="Beta_Flag">True if the D0-cutoff value will be calculated using the Beta distribution.</param>
        /// <param name="Alpha">The quantile parameter for the D0-cutoff.</param>
        /// <param name="data">The Data vector for the interval calculation.</param>
        /// <param name="init_location">The initial location parameter.</param>
        /// <param name="init_scale">The initial scale parameter.</param>
        /// <param name="fin_mean">The final mean estimate.</param>
        /// <param name="fin_stdv">The final standard deviation estimate.</param>
        /// <param name="wsum">The sum of the weights calculated in the routine.</param>
        /// <param name="sem">The standard error of the mean using the sum of the weights.</param>
        /// <param name="t">The t-cutoff value used in the interval calculation.</param>
        /// <param name="lcl">The lower confidence limit for the interval.</param>
        /// <param name="ucl">The upper confidence limit for the interval.</param>
        public static void PROP_Robust_Confidence_Intervals(int n, double ConfCoef, int NumbIter, bool MuSd_flag, bool Beta_Flag, double Alpha, double[] data,
            out double init_location, out double init_scale,
            out double fin_mean, out double fin_stdv, out double wsum,
            out double sem, out double t, out double lcl, out double ucl)
        {
            // Find out of robust estimates.
            PROP_Results(n, NumbIter, MuSd_flag, Beta_Flag, Alpha, data,
                 out init_location, out init_scale, out wsum, out  fin_mean, out fin_stdv);

            // Get t-test values and construct confidence interval using weighted sums.
            sem = ((fin_stdv) / System.Math.Sqrt(wsum));
            // The t lookup uses the fractional weight sum as the effective size, not n. Heavily
            // downweighted data widen the interval.
            t = ScoutLib.Calc.T_Cutoff_Two_Sided(wsum, ConfCoef);
            lcl = fin_mean - t * sem;
            ucl = fin_mean + t * sem;
        }

        /// <summary>
        /// Calculates the statistics required for constructing Proportional Influence robust prediction intervals.
        /// </summary>
        /// <param name="n">Number of observations.</param>
        /// <param name="next_k">Number of future means to predict based on sample mean and standard deviation.</param>
        /// <param name="ConfCoef">Confidence coefficient for the interval.</param>
        /// <param name="NumbIter">Number of iterations to use in the calculation,</param>
        /// <param name="MuSd_flag">True if the initial locatio and scale values will be the mean and stdv respectively</param>
        /// <param name="Beta_Flag">True if the D0-cutoff value will be calculated using the Beta distribution.</param>
        /// <param name="Alpha">The quantile parameter for the D0-cutoff.</param>
        /// <param name="data">The Data vector for the interval calculation.</param>
        /// <param name="init_location">The initial location parameter.</param>
        /// <param name="init_scale">The initial scale parameter.</param>
        /// <param name="fin_mean">The final mean estimate.</param>
        /// <param name="fin_stdv">The final standard deviation estimate.</param>
        /// <param name="wsum">The sum of the weights calculated in the routine.</param>
        /// <param name="sem">The standard error of the mean using the sum of the weights.</param>
        /// <param name="t_value">The t-cutoff value used in the interval calculation.</param>
        /// <param name="lpl">The lower predicion limit for the interval.</param>
        /// <param name="upl">The upper prediction limit for the interval.</param>
        public static void PROP_Robust_Prediction_Intervals(int n, int next_k, double ConfCoef, int NumbIter, bool MuSd_flag, bool Beta_Flag, double Alpha, double[] data,
            out double init_location, out double init_scale,
            out double fin_mean, out double fin_stdv, out double wsum,
            out double sem, out double t_value, out double lpl, out double upl)
        {
            double wary, alpha;
            // Upper-tail probability for the t cutoff. Example: 0.90 gives 0.95.
            alpha = 1.0 - (1.0 - ConfCoef) / 2.0;

            // Find out of robust estimates.
            PROP_Results(n, NumbIter, MuSd_flag, Beta_Flag, Alpha, data,
                 out init_location, out init_scale, out wsum, out  fin_mean, out fin_stdv);

            // Get t-test values and construct confidence interval using weighted sums.
            sem = ((fin_stdv) / System.Math.Sqrt(wsum));
            // Uses 1/wsum, whereas the next_k > 1 branch below uses 1/n.
            wary = fin_stdv * System.Math.Sqrt(1.0 + 1.0 / wsum);
            t_value = ScoutLib.Calc.T_Cutoff(wsum, next_k, alpha);

            // Calculate the prediction limits.
            if (next_k == 1)
            {
                lpl = fin_mean - t_value * wary;
                upl = fin_mean + t_value * wary;
            }
            else
            {
                //     Dixon and Massey (p. 118)

                lpl = fin_mean - t_value * fin_stdv * System.Math.Sqrt(1.0 + 1.0 / ((double)n));
                // The same factor as the single-value case, but with n in place of wsum.
                upl = fin_mean + t_value * fin_stdv * System.Math.Sqrt(1.0 + 1.0 / ((double)n));
            }
        }

        /// <summary>
        /// Calculates the statistics required for constructing Proportional Influence robust simultaneous intervals.
        /// </summary>
        /// <param name="n">Number of observations.</param>
        /// <param name="ConfCoef">Confidence coefficient for the interval.</param>
        /// <param name="NumbIter">Number of iterations to use in the calculation,</param>
        /// <param name="MuSd_flag">True if the initial locatio and scale values will be the mean and stdv respectively</param>
        /// <param name="Beta_Flag">True if the D0-cutoff value will be calculated using the Beta distribution.</param>
        /// <param name="Alpha">The quantile parameter for the D0-cutoff.</param>
        /// <param name="data">The Data vector for the interval calculation.</param>
        /// <param name="init_location">The initial location parameter.</param>
        /// <param name="init_scale">The initial scale parameter.</param>
        /// <param name="fin_mean">The final mean estimate.</param>
        /// <param name="fin_stdv">The final standard deviation estimate.</param>
        /// <param name="wsum">The sum of the weights calculated in the routine.</param>
        /// <param name="d2max">The D2-cutoff value used in the interval calculation.</param>
        /// <param name="lsl">The lower simultaneous limit for the interval.</param>
        /// <param name="usl">The upper simultaneous limit for the interval.</param>
        public static void PROP_Robust_Simultaneous_Intervals(int n, double ConfCoef, int NumbIter, bool MuSd_flag, bool Beta_Flag, double Alpha, double[] data,
            out double init_location, out double init_scale,
            out double fin_mean, out double fin_stdv, out double wsum,
            out double d2max, out double lsl, out double usl)
        {
            // Find out of robust estimates.
            PROP_Results(n, NumbIter, MuSd_flag, Beta_Flag, Alpha, data,
                 out init_location, out init_scale, out wsum, out  fin_mean, out fin_stdv);

            // Get t-test values and construct confidence interval using weighted sums.
            d2max = System.Math.Sqrt(ScoutLib.RobIntervals.calc_Two_Sided_D2Max(wsum, ConfCoef));
            lsl = fin_mean - d2max * fin_stdv;
            usl = fin_mean + d2max * fin_stdv;
        }

        /// <summary>
        /// Calculates the statistics required for constructing Proportional Influence robust tolerance intervals.
        /// </summary>
        /// <param name="n">Number of observations.</param>
        /// <param name="ConfCoef">Confidence coefficient for the interval.</param>
        /// <param name="Coverage">Coverage level for the distribution between the tolerance limits.</param>
        /// <param name="NumbIter">Number of iterations to use in the calculation,</param>
        /// <param name="MuSd_flag">True if the initial locatio and scale values will be the mean and stdv respectively</param>
        /// <param name="Beta_Flag">True if the D0-cutoff value will be calculated using the Beta distribution.</param>
        /// <param name="Alpha">The quantile parameter for the D0-cutoff.</param>
        /// <param name="data">The Data vector for the interval calculation.</param>
        /// <param name="init_location">The initial location parameter.</param>
        /// <param name="init_scale">The initial scale parameter.</param>
        /// <param name="fin_mean">The final mean estimate.</param>
        /// <param name="fin_stdv">The final standard deviation estimate.</param>
        /// <param name="wsum">The sum of the weights calculated in the routine.</param>
        /// <param name="k2">K2 Factor value.</param>
        /// <param name="ltl">The lower tolerance limit for the interval.</param>
        /// <param name="utl">The upper tolerance limit for the interval.</param>
        public static void PROP_Robust_Tolerance_Intervals(int n, double ConfCoef, double Coverage, int NumbIter, bool MuSd_flag, bool Beta_Flag, double Alpha, double[] data,
            out double init_location, out double init_scale,
            out double fin_mean, out double fin_stdv, out double wsum,
            out double k2, out double ltl, out double utl)
        {
            // Find out of robust estimates.
            PROP_Results(n, NumbIter, MuSd_flag, Beta_Flag, Alpha, data,
                 out init_location, out init_scale, out wsum, out  fin_mean, out fin_stdv);

            // Get k2-Factor values and construct tolerance interval using weighted sums.
            if (wsum < 30.0)
                k2 = Tol.calc_Tolerance_K2_Factor(((int)(wsum + 0.5)), Coverage, ConfCoef);
            else k2 = Tol.Calc_K2(wsum, Coverage, ConfCoef);
            ltl = fin_mean - k2 * fin_stdv;
            utl = fin_mean + k2 * fin_stdv;
        }

        /// <summary>
        /// Calculates the statistics required for constructing Proportional Influence robust individual observations intervals.
        /// </summary>
        /// <param name="n">Number of observations.</param>
        /// <param name="ConfCoef">Confidence coefficient for the interval.</param>
        /// <param name="NumbIter">Number of iterations to use in the calculation,</param>
        /// <param name="MuSd_flag">True if the initial locatio and scale values will be the mean and stdv respectively</param>
        /// <param name="Beta_Flag">True if the D0-cutoff value will be calculated using the Beta distribution.</param>
        /// <param name="Alpha">The quantile parameter for the D0-cutoff.</param>
        /// <param name="data">The Data vector for the interval calculation.</param>
        /// <param name="init_location">The initial location parameter.</param>
        /// <param name="init_scale">The initial scale parameter.</param>
        /// <param name="fin_mean">The final mean estimate.</param>
        /// <param name="fin_stdv">The final standard deviation estimate.</param>
        /// <param name="wsum">The sum of the weights calculated in the routine.</param>
        /// <param name="d0cut">The D0-cutoff value used in the interval calculation.</param>
        /// <param name="lil">The lower indiviudal limit for the interval.</param>
        /// <param name="uil">The upper individual limit for the interval.</param>
        public static void PROP_Robust_Individual_Intervals(int n, double ConfCoef, int NumbIter, bool MuSd_flag, bool Beta_Flag, double Alpha, double[] data,
            out double init_location, out double init_scale,
            out double fin_mean, out double fin_stdv, out double wsum,
            out double d0cut, out double lil, out double uil)
        {
            // Find out of robust estimates.
            PROP_Results(n, NumbIter, MuSd_flag, Beta_Flag, Alpha, data,
                 out init_location, out init_scale, out wsum, out  fin_mean, out fin_stdv);

            // Get individual observationvalues and construct confidence interval using weighted sums.
            d0cut = System.Math.Sqrt(ScoutLib.RobIntervals.calc_D0Cut(Beta_Flag, wsum, ConfCoef));
            lil = fin_mean - d0cut * fin_stdv;
            uil = fin_mean + d0cut * fin_stdv;
        }

        #endregion

        #region HUBER Robust Intervals

        /// <summary>
        /// Calculates the statistics required for constructing Huber robust confidence intervals.
        /// </summary>
        /// <param name="n">Number of observations.</param>
        /// <param name="ConfCoef">Confidence coefficient for the interval.</param>
        /// <param name="NumbIter">Number of iterations to use in the calculation,</param>
        /// <param name="MuSd_flag">True if the initial locatio and scale values will be the mean and stdv respectively</param>
        /// <param name="Beta_Flag">True if the D0-cutoff value will be calculated using the Beta distribution.</param>
        /// <param name="Alpha">The quantile parameter for the D0-cutoff.</param>
        /// <param name="data">The Data vector for the interval calculation.</param>
        /// <param name="init_location">The initial location parameter.</param>
        /// <param name="init_scale">The initial scale parameter.</param>
        /// <param name="fin_mean">The final mean estimate.</param>
        /// <param name="fin_stdv">The final standard deviation estimate.</param>
        /// <param name="wsum">The sum of the weights calculated in the routine.</param>
        /// <param name="sem">The standard error of the mean using the sum of the weights.</param>
        /// <param name="t">The t-cutoff value used in the interval calculation.</param>
        /// <param name="lcl">The lower confidence limit for the interval.</param>
        /// <param name="ucl">The upper confidence limit for the interval.</param>
        public static void Huber_Robust_Confidence_Intervals(int n, double ConfCoef, int NumbIter, bool MuSd_flag, bool Beta_Flag, double Alpha, double[] data,
            out double init_location, out double init_scale,
            out double fin_mean, out double fin_stdv, out double wsum,
            out double sem, out double t, out double lcl, out double ucl)
        {
            // Find out of robust estimates.
            Huber_Results(n, NumbIter, MuSd_flag, Beta_Flag, Alpha, data,
                 out  init_location, out  init_scale, out  wsum, out  fin_mean, out  fin_stdv);

            // Get t-test values and construct confidence interval using weighted sums.
            sem = ((fin_stdv) / System.Math.Sqrt(wsum));
            // Same effective-size t lookup as the PROP form.
            t = ScoutLib.Calc.T_Cutoff_Two_Sided(wsum, ConfCoef);
            lcl = fin_mean - t * sem;
            ucl = fin_mean + t * sem;
        }

        /// <summary>
        /// Calculates the statistics required for constructing Huber robust prediction intervals.
        /// </summary>
        /// <param name="n">Number of observations.</param>
        /// <param name="next_k">Number of future means to predict based on sample mean and standard deviation.</param>
        /// <param name="ConfCoef">Confidence coefficient for the interval.</param>
        /// <param name="NumbIter">Number of iterations to use in the calculation,</param>
        /// <param name="MuSd_flag">True if the initial locatio and scale values will be the mean and stdv respectively</param>
        /// <param name="Beta_Flag">True if the D0-cutoff value will be calculated using the Beta distribution.</param>
        /// <param name="Alpha">The quantile parameter for the D0-cutoff.</param>
        /// <param name="data">The Data vector for the interval calculation.</param>
        /// <param name="init_location">The initial location parameter.</param>
        /// <param name="init_scale">The initial scale parameter.</param>
        /// <param name="fin_mean">The final mean estimate.</param>
        /// <param name="fin_stdv">The final standard deviation estimate.</param>
        /// <param name="wsum">The sum of the weights calculated in the routine.</param>
        /// <param name="sem">The standard error of the mean using the sum of the weights.</param>
        /// <param name="t_value">The t-cutoff value used in the interval calculation.</param>
        /// <param name="lpl">The lower predicion limit for the interval.</param>
        /// <param name="upl">The upper prediction limit for the interval.</param>
        public static void Huber_Robust_Prediction_Intervals(int n, int next_k, double ConfCoef, int NumbIter, bool MuSd_flag, bool Beta_Flag, double Alpha, double[] data,
            out double init_location, out double init_scale,
            out double fin_mean, out double fin_stdv, out double wsum,
            out double sem, out double t_value, out double lpl, out double upl)
        {
            double wary, alpha;
            // Upper-tail probability for T_Cutoff, e.g. 0.95 gives 0.975.
            alpha = 1.0 - (1.0 - ConfCoef) / 2.0;

            // Find out of robust estimates.
            Huber_Results(n, NumbIter, MuSd_flag, Beta_Flag, Alpha, data,
                 out  init_location, out  init_scale, out  wsum, out  fin_mean, out  fin_stdv);

            // Get t-test values and construct confidence interval using weighted sums.
            sem = ((fin_stdv) / System.Math.Sqrt(wsum));
            t_value = ScoutLib.Calc.T_Cutoff(wsum, next_k, alpha);

            // Calculate the prediction limits.
            if (next_k == 1)
            {
                // Here the spread is computed only in the single-value branch.
                wary = fin_stdv * System.Math.Sqrt(1.0 + 1.0 / wsum);
                lpl = fin_mean - t_value * wary;
                upl = fin_mean + t_value * wary;
            }
            else
            {
                // Dixon and Massey (p. 118)

                lpl = fin_mean - t_value * fin_stdv * System.Math.Sqrt(1.0 + 1.0 / ((double)n));
                upl = fin_mean + t_value * fin_stdv * System.Math.Sqrt(1.0 + 1.0 / ((double)n));
            }
        }

        /// <summary>
        /// Calculates the statistics required for constructing Huber robust simultaneous intervals.
        /// </summary>
        /// <param name="n">Number of observations.</param>
        /// <param name="ConfCoef">Confidence coefficient for the interval.</param>
        /// <param name="NumbIter">Number of iterations to use in the calculation,</param>
        /// <param name="MuSd_flag">True if the initial locatio and scale values will be the mean and stdv respectively</param>
        /// <param name="Beta_Flag">True if the D0-cutoff value will be calculated using the Beta distribution.</param>
        /// <param name="Alpha">The quantile parameter for the D0-cutoff.</param>
        /// <param name="data">The Data vector for the interval calculation.</param>
        /// <param name="init_location">The initial location parameter.</param>
        /// <param name="init_scale">The initial scale parameter.</param>
        /// <param name="fin_mean">The final mean estimate.</param>
        /// <param name="fin_stdv">The final standard deviation estimate.</param>
        /// <param name="wsum">The sum of the weights calculated in the routine.</param>
        /// <param name="d2max">The D2-cutoff value used in the interval calculation.</param>
        /// <param name="lsl">The lower simultaneous limit for the interval.</param>
        /// <param name="usl">The upper simultaneous limit for the interval.</param>
        public static void Huber_Robust_Simultaneous_Intervals(int n, double ConfCoef, int NumbIter, bool MuSd_flag, bool Beta_Flag, double Alpha, double[] data,
            out double init_location, out double init_scale,
            out double fin_mean, out double fin_stdv, out double wsum,
            out double d2max, out double lsl, out double usl)
        {
            // Find out of robust estimates.
            Huber_Results(n, NumbIter, MuSd_flag, Beta_Flag, Alpha, data,
                 out  init_location, out  init_scale, out  wsum, out  fin_mean, out  fin_stdv);

            // Get t-test values and construct confidence interval using weighted sums.
            d2max = System.Math.Sqrt(ScoutLib.RobIntervals.calc_Two_Sided_D2Max(wsum, ConfCoef));
            lsl = fin_mean - d2max * fin_stdv;
            usl = fin_mean + d2max * fin_stdv;
        }

        /// <summary>
        /// Calculates the statistics required for constructing Huber robust tolerance intervals.
        /// </summary>
        /// <param name="n">Number of observations.</param>
        /// <param name="ConfCoef">Confidence coefficient for the interval.</param>
        /// <param name="Coverage">Coverage level for the distribution between the tolerance limits.</param>
        /// <param name="NumbIter">Number of iterations to use in the calculation,</param>
        /// <param name="MuSd_flag">True if the initial locatio and scale values will be the mean and stdv respectively</param>
        /// <param name="Beta_Flag">True if the D0-cutoff value will be calculated using the Beta distribution.</param>
        /// <param name="Alpha">The quantile parameter for the D0-cutoff.</param>
        /// <param name="data">The Data vector for the interval calculation.</param>
        /// <param name="init_location">The initial location parameter.</param>
        /// <param name="init_scale">The initial scale parameter.</param>
        /// <param name="fin_mean">The final mean estimate.</param>
        /// <param name="fin_stdv">The final standard deviation estimate.</param>
        /// <param name="wsum">The sum of the weights calculated in the routine.</param>
        /// <param name="k2">K2 Factor value.</param>
        /// <param name="ltl">The lower tolerance limit for the interval.</param>
        /// <param name="utl">The upper tolerance limit for the interval.</param>
        public static void Huber_Robust_Tolerance_Intervals(int n, double ConfCoef, double Coverage, int NumbIter, bool MuSd_flag, bool Beta_Flag, double Alpha, double[] data,
            out double init_location, out double init_scale,
            out double fin_mean, out double fin_stdv, out double wsum,
            out double k2, out double ltl, out double utl)
        {
            // Find out of robust estimates.
            Huber_Results(n, NumbIter, MuSd_flag, Beta_Flag, Alpha, data,
                 out  init_location, out  init_scale, out  wsum, out  fin_mean, out  fin_stdv);

            // Get k2-Factor values and construct tolerance interval using weighted sums.
            if (wsum < 30.0)
                k2 = Tol.calc_Tolerance_K2_Factor(((int)(wsum + 0.5)), Coverage, ConfCoef);
            else k2 = Tol.Calc_K2(wsum, Coverage, ConfCoef);
            ltl = fin_mean - k2 * fin_stdv;
            utl = fin_mean + k2 * fin_stdv;
        }

        /// <summary>
        /// Calculates the statistics required for constructing Huber robust individual observations intervals.
        /// </summary>
        /// <param name="n">Number of observations.</param>
        /// <param name="ConfCoef">Confidence coefficient for the interval.</param>
        /// <param name="NumbIter">Number of iterations to use in the calculation,</param>
        /// <param name="MuSd_flag">True if the initial locatio and scale values will be the mean and stdv respectively</param>
        /// <param name="Beta_Flag">True if the D0-cutoff value will be calculated using the Beta distribution.</param>
        /// <param name="Alpha">The quantile parameter for the D0-cutoff.</param>
        /// <param name="data">The Data vector for the interval calculation.</param>
        /// <param name="init_location">The initial location parameter.</param>
        /// <param name="init_scale">The initial scale parameter.</param>
        /// <param name="fin_mean">The final mean estimate.</param>
        /// <param name="fin_stdv">The final standard deviation estimate.</param>
        /// <param name="wsum">The sum of the weights calculated in the routine.</param>
        /// <param name="d0cut">The D0-cutoff value used in the interval calculation.</param>
        /// <param name="lil">The lower indiviudal limit for the interval.</param>
        /// <param name="uil">The upper individual limit for the interval.</param>
        public static void Huber_Robust_Individual_Intervals(int n, double ConfCoef, int NumbIter, bool MuSd_flag, bool Beta_Flag, double Alpha, double[] data,
            out double init_location, out double init_scale,
            out double fin_mean, out double fin_stdv, out double wsum,
            out double d0cut, out double lil, out double uil)
        {
            // Find out of robust estimates.
            Huber_Results(n, NumbIter, MuSd_flag, Beta_Flag, Alpha, data,
                 out  init_location, out  init_scale, out  wsum, out  fin_mean, out  fin_stdv);

            // Get individual observationvalues and construct confidence interval using weighted sums.
            d0cut = System.Math.Sqrt(ScoutLib.RobIntervals.calc_D0Cut(Beta_Flag, wsum, ConfCoef));
            lil = fin_mean - d0cut * fin_stdv;
            uil = fin_mean + d0cut * fin_stdv;
        }

        #endregion

        #region TUKEY Robust Intervals

        /// <summary>
        /// Calculates the statistics required for Tukey Biweight robust confidence intervals.
        ///     Default Location_Tuning_Constant = 4.685 and
        ///     Scale_Tuning_Constant = 4.685 * 1.45
        /// </summary>
        /// <param name="n">Number of observations.</param>
        /// <param name="NumbIter">Number of iterations to use in the calculation,</param>
        /// <param name="ConfCoef">The confidence coefficient for the interval.</param>
        /// <param name="MuSd_Flag">True if the initial locatio and scale values will be the mean and stdv respectively</param>
        /// <param name="Tukey_Location_Constant">The location constant for the Tukey procedure.</param>
        /// <param name="Tukey_Scale_Constant">The scale constant for the Tukey procedure.</param>
        /// <param name="data">The Data vector for the interval calculation.</param>
        /// <param name="init_location">The initial location parameter.</param>
        /// <param name="init_scale">The initial scale parameter.</param>
        /// <param name="fin_mean">The final mean estimate.</param>
        /// <param name="fin_stdv">The final standard deviation estimate.</param>
        /// <param name="wsum">The sum of the weights calculated in the routine.</param>
        /// <param name="sem">The standard error of the mean using the sum of the weights.</param>
        /// <param name="t_value">The t-cutoff value used in the interval calculation.</param>
        /// <param name="lcl">The lower confidence limit for the interval.</param>
        /// <param name="ucl">The upper confidence limit for the interval.</param>
        public static void Tukey_Robust_Confidence_Intervals(int n, double ConfCoef, int NumbIter, bool MuSd_Flag, double Tukey_Location_Constant, double Tukey_Scale_Constant, double[] data,
            out double init_location, out double init_scale,
            out double fin_mean, out double fin_stdv, out double wsum,
            out double sem, out double t_value, out double lcl, out double ucl)
        {
            // Tukey_Biweight_Results returns fin_pred before fin_mean_stdv, so fms receives the
            // predictive sd and fpm the standard error.
            double fpm, fms;

            // Find out of robust estimates.
            ScoutLib.RobIntervals.Tukey_Biweight_Results(n, NumbIter, MuSd_Flag, Tukey_Location_Constant, Tukey_Scale_Constant, data,
                 out  init_location, out  init_scale,
                 out  wsum, out  fin_mean, out  fin_stdv,
                 out  fms, out  fpm);

            // Get t-test values and construct confidence interval using weighted sums.
            sem = ((fin_stdv) / System.Math.Sqrt(wsum));
            t_value = ScoutLib.Calc.T_Cutoff_Two_Sided(wsum, ConfCoef);
            // The limits use fpm, the biweight standard error (fin_stdv/sqrt(n)), not the sem
            // computed just above from wsum.
            lcl = fin_mean - t_value * fpm;
            ucl = fin_mean + t_value * fpm;
        }

        /// <summary>
        /// Calculates the statistics required for Tukey Biweight robust prediction intervals.
        ///     Default Location_Tuning_Constant = 4.685 and
        ///     Scale_Tuning_Constant = 4.685 * 1.45
        /// </summary>
        /// <param name="n">Number of observations.</param>
        /// <param name="NumbIter">Number of iterations to use in the calculation,</param>
        /// <param name="next_k">Number of future means to predict based on sample mean and standard deviation.</param>
        /// <param name="ConfCoef">The confidence coefficient for the interval.</param>
        /// <param name="MuSd_Flag">True if the initial locatio and scale values will be the mean and stdv respectively</param>
        /// <param name="Tukey_Location_Constant">The location constant for the Tukey procedure.</param>
        /// <param name="Tukey_Scale_Constant">The scale constant for the Tukey procedure.</param>
        /// <param name="data">The Data vector for the interval calculation.</param>
        /// <param name="init_location">The initial location parameter.</param>
        /// <param name="init_scale">The initial scale parameter.</param>
        /// <param name="fin_mean">The final mean estimate.</param>
        /// <param name="fin_stdv">The final standard deviation estimate.</param>
        /// <param name="wsum">The sum of the weights calculated in the routine.</param>
        /// <param name="sem">The standard error of the mean using the sum of the weights.</param>
        /// <param name="t_value">The t-cutoff value used in the interval calculation.</param>
        /// <param name="lpl">The lower predicion limit for the interval.</param>
        /// <param name="upl">The upper prediction limit for the interval.</param>
        public static void Tukey_Robust_Prediction_Intervals(int n, int next_k, double ConfCoef, int NumbIter, bool MuSd_Flag, double Tukey_Location_Constant, double Tukey_Scale_Constant, double[] data,
            out double init_location, out double init_scale,
            out double fin_mean, out double fin_stdv, out double wsum,
            out double sem, out double t_value, out double lpl, out double upl)
        {
            double fpm, fms;
            double alpha = 1.0 - (1.0 - ConfCoef) / 2.0;

            // Find out of robust estimates.
            Tukey_Biweight_Results(n, NumbIter, MuSd_Flag, Tukey_Location_Constant, Tukey_Scale_Constant, data,
                 out  init_location, out  init_scale, out  wsum, out  fin_mean, out  fin_stdv, out  fms, out  fpm);

            // Get t-test values and construct confidence interval using weighted sums.
            sem = ((fin_stdv) / System.Math.Sqrt(wsum));

            // The t cutoff is looked up with wsum, which for Tukey is the sum of location weights.
            t_value = ScoutLib.Calc.T_Cutoff(wsum, next_k, alpha);

            // One future value uses sqrt(1+1/wsum). Several use sqrt(1+1/n).
            if (next_k == 1)
            {
                double wary;
                wary = fin_stdv * System.Math.Sqrt(1.0 + 1.0 / wsum);
                lpl = fin_mean - t_value * wary;
                upl = fin_mean + t_value * wary;
            }
            else
            {
                //     Dixon and Massey (p. 118)
                lpl = fin_mean - t_value * fin_stdv * System.Math.Sqrt(1.0 + 1.0 / ((double)n));
                upl = fin_mean + t_value * fin_stdv * System.Math.Sqrt(1.0 + 1.0 / ((double)n));
            }
        }

        /// <summary>
        /// Calculates the statistics required for Tukey Biweight robust simultaneous intervals.
        ///     Default Location_Tuning_Constant = 4.685 and
        ///     Scale_Tuning_Constant = 4.685 * 1.45
        /// </summary>
        /// <param name="n">Number of observations.</param>
        /// <param name="ConfCoef">Confidence coefficient for the interval.</param>
        /// <param name="NumbIter">Number of iterations to use in the calculation,</param>
        /// <param name="MuSd_Flag">True if the initial locatio and scale values will be the mean and stdv respectively</param>
        /// <param name="Tukey_Location_Constant">The location constant for the Tukey procedure.</param>
        /// <param name="Tukey_Scale_Constant">The scale constant for the Tukey procedure.</param>
        /// <param name="data">The Data vector for the interval calculation.</param>
        /// <param name="init_location">The initial location parameter.</param>
        /// <param name="init_scale">The initial scale parameter.</param>
        /// <param name="fin_mean">The final mean estimate.</param>
        /// <param name="fin_stdv">The final standard deviation estimate.</param>
        /// <param name="wsum">The sum of the weights calculated in the routine.</param>
        /// <param name="d2max">The D2-cutoff value used in the interval calculation.</param>
        /// <param name="lsl">The lower simultaneous limit for the interval.</param>
        /// <param name="usl">The upper simultaneous limit for the interval.</param>
        public static void Tukey_Robust_Simultaneous_Intervals(int n, double ConfCoef, int NumbIter, bool MuSd_Flag, double Tukey_Location_Constant, double Tukey_Scale_Constant, double[] data,
            out double init_location, out double init_scale,
            out double fin_mean, out double fin_stdv, out double wsum,
            out double d2max, out double lsl, out double usl)
        {
            double fpm, fms;

            // Find out of robust estimates.
            Tukey_Biweight_Results(n, NumbIter, MuSd_Flag, Tukey_Location_Constant, Tukey_Scale_Constant, data,
                 out  init_location, out  init_scale, out  wsum, out  fin_mean, out  fin_stdv, out  fms, out  fpm);

            // Get Tolerance-Factor-Values and construct simultaneous interval using weighted sums.
            d2max = System.Math.Sqrt(ScoutLib.RobIntervals.calc_Two_Sided_D2Max(wsum, ConfCoef));
            lsl = fin_mean - d2max * fin_stdv;
            usl = fin_mean + d2max * fin_stdv;
        }

        /// <summary>
        /// Calculates the statistics required for Tukey Biweight robust tolerance intervals.
        ///     Default Location_Tuning_Constant = 4.685 and
        ///     Scale_Tuning_Constant = 4.685 * 1.45
        /// </summary>
        /// <param name="n">Number of observations.</param>
        /// <param name="ConfCoef">Confidence coefficient for the interval.</param>
        /// <param name="Coverage">Coverage level for the distribution between the tolerance limits.</param>
        /// <param name="NumbIter">Number of iterations to use in the calculation,</param>
        /// <param name="MuSd_Flag">True if the initial locatio and scale values will be the mean and stdv respectively</param>
        /// <param name="Tukey_Location_Constant">The location constant for the Tukey procedure.</param>
        /// <param name="Tukey_Scale_Constant">The scale constant for the Tukey procedure.</param>
        /// <param name="data">The Data vector for the interval calculation.</param>
        /// <param name="init_location">The initial location parameter.</param>
        /// <param name="init_scale">The initial scale parameter.</param>
        /// <param name="fin_mean">The final mean estimate.</param>
        /// <param name="fin_stdv">The final standard deviation estimate.</param>
        /// <param name="wsum">The sum of the weights calculated in the routine.</param>
        /// <param name="k2">K2 Factor value.</param>
        /// <param name="ltl">The lower tolerance limit for the interval.</param>
        /// <param name="utl">The upper tolerance limit for the interval.</param>
        public static void Tukey_Robust_Tolerance_Intervals(int n, double ConfCoef, double Coverage, int NumbIter, bool MuSd_Flag, double Tukey_Location_Constant, double Tukey_Scale_Constant, double[] data,
            out double init_location, out double init_scale,
            out double fin_mean, out double fin_stdv, out double wsum,
            out double k2, out double ltl, out double utl)
        {
            double fpm, fms;

            // Find out of robust estimates.
            ScoutLib.RobIntervals.Tukey_Biweight_Results(n, NumbIter, MuSd_Flag, Tukey_Location_Constant, Tukey_Scale_Constant, data,
                 out  init_location, out  init_scale, out  wsum,
                 out  fin_mean, out  fin_stdv, out  fms, out  fpm);

            // Get k2-Factor values and construct tolerance interval using weighted sums.
            if (wsum < 30.0)
                k2 = Tol.calc_Tolerance_K2_Factor(((int)(wsum + 0.5)), Coverage, ConfCoef);
            else k2 = Tol.Calc_K2(wsum, Coverage, ConfCoef);
            ltl = fin_mean - k2 * fin_stdv;
            utl = fin_mean + k2 * fin_stdv;
        }

        #endregion

        #region LAX-KAFADAR Robust Intervals

        /// <summary>
        /// Calculates the statistics required for Lax-Kafadar Biweight robust confidence intervals.
        ///     Default Location and Scale constants are 9.0 and 1.0
        /// </summary>
        /// <param name="n">Number of observations.</param>
        /// <param name="ConfCoef">Confidence coefficient for the interval.</param>
        /// <param name="NumbIter">Number of iterations to use in the calculation,</param>
        /// <param name="MuSd_Flag">True if the initial locatio and scale values will be the mean and stdv respectively</param>
        /// <param name="Kafadar_Location_Constant">The location constant for the Lax-Kafadar procedure.</param>
        /// <param name="Kafadar_Scale_Constant">The scale constant for the Lax-Kafadar procedure.</param>
        /// <param name="data">The Data vector for the interval calculation.</param>
        /// <param name="init_location">The initial location parameter.</param>
        /// <param name="init_scale">The initial scale parameter.</param>
        /// <param name="fin_mean">The final mean estimate.</param>
        /// <param name="fin_stdv">The final standard deviation estimate.</param>
        /// <param name="wsum">The sum of the weights calculated in the routine.</param>
        /// <param name="sem">The standard error of the mean using the sum of the weights.</param>
        /// <param name="t_value">The t-cutoff value used in the interval calculation.</param>
        /// <param name="lcl">The lower confidence limit for the interval.</param>
        /// <param name="ucl">The upper confidence limit for the interval.</param>
        public static void Lax_Kafadar_Robust_Confidence_Intervals(int n, double ConfCoef, int NumbIter, bool MuSd_Flag, double Kafadar_Location_Constant, double Kafadar_Scale_Constant, double[] data,
            out double init_location, out double init_scale,
            out double fin_mean, out double fin_stdv, out double wsum,
            out double sem, out double t_value, out double lcl, out double ucl)
        {
            // fms receives fin_pred and fpm receives fin_mean_stdv, in the order of the out
            // parameters.
            double fpm, fms;

            // Find out of robust estimates.
            ScoutLib.RobIntervals.Lax_Kafadar_Biweight_Results(n, NumbIter, MuSd_Flag, Kafadar_Location_Constant, Kafadar_Scale_Constant, data,
                 out  init_location, out  init_scale, out  wsum, out  fin_mean, out  fin_stdv, out  fms, out  fpm);

            // Get t-test values and construct confidence interval using weighted sums.
            sem = ((fin_stdv) / System.Math.Sqrt(wsum));
            t_value = ScoutLib.Calc.T_Cutoff_Two_Sided(wsum, ConfCoef);
            // The confidence limits use the biweight standard error fpm.
            lcl = fin_mean - t_value * fpm;
            ucl = fin_mean + t_value * fpm;
        }

        /// <summary>
        /// Calculates the statistics required for Lax-Kafadar Biweight robust prediction intervals.
        ///     Default Location and Scale constants are 9.0 and 1.0
        /// </summary>
        /// <param name="n">Number of observations.</param>
        /// <param name="NumbIter">Number of iterations to use in the calculation,</param>
        /// <param name="next_k">Number of future means to predict based on sample mean and standard deviation.</param>
        /// <param name="ConfCoef">Confidence coefficient for the interval.</param>
        /// <param name="MuSd_Flag">True if the initial locatio and scale values will be the mean and stdv respectively</param>
        /// <param name="Kafadar_Location_Constant">The location constant for the Lax-Kafadar procedure.</param>
        /// <param name="Kafadar_Scale_Constant">The scale constant for the Lax-Kafadar procedure.</param>
        /// <param name="data">The Data vector for the interval calculation.</param>
        /// <param name="init_location">The initial location parameter.</param>
        /// <param name="init_scale">The initial scale parameter.</param>
        /// <param name="fin_mean">The final mean estimate.</param>
        /// <param name="fin_stdv">The final standard deviation estimate.</param>
        /// <param name="wsum">The sum of the weights calculated in the routine.</param>
        /// <param name="sem">The standard error of the mean using the sum of the weights.</param>
        /// <param name="t_value">The t-cutoff value used in the interval calculation.</param>
        /// <param name="lpl">The lower predicion limit for the interval.</param>
        /// <param name="upl">The upper prediction limit for the interval.</param>
        public static void Lax_Kafadar_Robust_Prediction_Intervals(int n, int next_k, double ConfCoef, int NumbIter, bool MuSd_Flag, double Kafadar_Location_Constant, double Kafadar_Scale_Constant, double[] data,
            out double init_location, out double init_scale,
            out double fin_mean, out double fin_stdv, out double wsum,
            out double sem, out double t_value, out double lpl, out double upl)
        {
            double fpm, fms;
            double alpha = 1.0 - (1.0 - ConfCoef) / 2.0;

            // Find out of robust estimates.
            Lax_Kafadar_Biweight_Results(n, NumbIter, MuSd_Flag, Kafadar_Location_Constant, Kafadar_Scale_Constant, data,
                 out  init_location, out  init_scale, out  wsum, out  fin_mean, out  fin_stdv, out  fms, out  fpm);

            // Get t-test values and construct confidence interval using weighted sums.
            sem = ((fin_stdv) / System.Math.Sqrt(wsum));

            // The size is wsum, the location-weight sum from the last pass.
            t_value = ScoutLib.Calc.T_Cutoff(wsum, next_k, alpha);

            if (next_k == 1)
            {
                double wary;
                wary = fin_stdv * System.Math.Sqrt(1.0 + 1.0 / wsum);
                lpl = fin_mean - t_value * wary;
                upl = fin_mean + t_value * wary;
            }
            else
            {
                //     Dixon and Massey (p. 118)
                lpl = fin_mean - t_value * fin_stdv * System.Math.Sqrt(1.0 + 1.0 / ((double)n));
                upl = fin_mean + t_value * fin_stdv * System.Math.Sqrt(1.0 + 1.0 / ((double)n));
            }
        }

        /// <summary>
        /// Calculates the statistics required for Lax-Kafadar Biweight robust simultaneous intervals.
        ///     Default Location and Scale constants are 9.0 and 1.0
        /// </summary>
        /// <param name="n">Number of observations.</param>
        /// <param name="ConfCoef">Confidence coefficient for the interval.</param>
        /// <param name="NumbIter">Number of iterations to use in the calculation,</param>
        /// <param name="MuSd_Flag">True if the initial locatio and scale values will be the mean and stdv respectively</param>
        /// <param name="Kafadar_Location_Constant">The location constant for the Lax-Kafadar procedure.</param>
        /// <param name="Kafadar_Scale_Constant">The scale constant for the Lax-Kafadar procedure.</param>
        /// <param name="data">The Data vector for the interval calculation.</param>
        /// <param name="init_location">The initial location parameter.</param>
        /// <param name="init_scale">The initial scale parameter.</param>
        /// <param name="fin_mean">The final mean estimate.</param>
        /// <param name="fin_stdv">The final standard deviation estimate.</param>
        /// <param name="wsum">The sum of the weights calculated in the routine.</param>
        /// <param name="d2max">The D2-cutoff value used in the interval calculation.</param>
        /// <param name="lsl">The lower simultaneous limit for the interval.</param>
        /// <param name="usl">The upper simultaneous limit for the interval.</param>
        public static void Lax_Kafadar_Robust_Simultaneous_Intervals(int n, double ConfCoef, int NumbIter, bool MuSd_Flag, double Kafadar_Location_Constant, double Kafadar_Scale_Constant, double[] data,
            out double init_location, out double init_scale,
            out double fin_mean, out double fin_stdv, out double wsum,
            out double d2max, out double lsl, out double usl)
        {
            double fpm, fms;

            // Find out of robust estimates.
            Lax_Kafadar_Biweight_Results(n, NumbIter, MuSd_Flag, Kafadar_Location_Constant, Kafadar_Scale_Constant, data,
                 out  init_location, out  init_scale, out  wsum, out  fin_mean, out  fin_stdv, out  fms, out  fpm);

            // Get Tolerance-Factor-Values and construct simultaneous interval using weighted sums.
            d2max = System.Math.Sqrt(ScoutLib.RobIntervals.calc_Two_Sided_D2Max(wsum, ConfCoef));
            lsl = fin_mean - d2max * fin_stdv;
            usl = fin_mean + d2max * fin_stdv;
        }

        /// <summary>
        /// Calculates the statistics required for Lax-Kafadar Biweight robust tolerance intervals.
        ///     Default Location and Scale constants are 9.0 and 1.0
        /// </summary>
        /// <param name="n">Number of observations.</param>
        /// <param name="ConfCoef">Confidence coefficient for the interval.</param>
        /// <param name="Coverage">Coverage level for the distribution between the tolerance limits.</param>
        /// <param name="NumbIter">Number of iterations to use in the calculation,</param>
        /// <param name="MuSd_Flag">True if the initial locatio and scale values will be the mean and stdv respectively</param>
        /// <param name="Kafadar_Location_Constant">The location constant for the Lax-Kafadar procedure.</param>
        /// <param name="Kafadar_Scale_Constant">The scale constant for the Lax-Kafadar procedure.</param>
        /// <param name="data">The Data vector for the interval calculation.</param>
        /// <param name="init_location">The initial location parameter.</param>
        /// <param name="init_scale">The initial scale parameter.</param>
        /// <param name="fin_mean">The final mean estimate.</param>
        /// <param name="fin_stdv">The final standard deviation estimate.</param>
        /// <param name="wsum">The sum of the weights calculated in the routine.</param>
        /// <param name="k2">K2 Factor value.</param>
        /// <param name="ltl">The lower tolerance limit for the interval.</param>
        /// <param name="utl">The upper tolerance limit for the interval.</param>
        public static void Lax_Kafadar_Robust_Tolerance_Intervals(int n, double ConfCoef, double Coverage, int NumbIter, bool MuSd_Flag, double Kafadar_Location_Constant, double Kafadar_Scale_Constant, double[] data,
            out double init_location, out double init_scale,
            out double fin_mean, out double fin_stdv, out double wsum,
            out double k2, out double ltl, out double utl)
        {
            double fpm, fms;

            // Find out of robust estimates.
            ScoutLib.RobIntervals.Lax_Kafadar_Biweight_Results(n, NumbIter, MuSd_Flag, Kafadar_Location_Constant, Kafadar_Scale_Constant, data,
                 out  init_location, out  init_scale, out  wsum,
                 out  fin_mean, out  fin_stdv, out  fms, out  fpm);

            // Get k2-Factor values and construct tolerance interval using weighted sums.
            if (wsum < 30.0)
                k2 = Tol.calc_Tolerance_K2_Factor(((int)(wsum + 0.5)), Coverage, ConfCoef);
            else k2 = Tol.Calc_K2(wsum, Coverage, ConfCoef);
            ltl = fin_mean - k2 * fin_stdv;
            utl = fin_mean + k2 * fin_stdv;
        }

     #endregion

        #region MVT ROBUST Intervals

        /// <summary>
        /// Calculates the statistics required for constructing Maximum Variance Trimming Mahalanobis distances 
        ///     robust confidence intervals.
        /// </summary>
        /// <param name="n">Number of observations.</param>
        /// <param name="ConfCoef">Confidence coefficient for the interval.</param>
        /// <param name="NumbIter">Number of iterations to use in the calculation,</param>
        /// <param name="MuSd_flag">True if the initial locatio and scale values will be the mean and stdv respectively</param>
        /// <param name="trimPct">The percent of the data distribution to trim.</param>
        /// <param name="MaxMD">The maximum Mahalanobis distance to consider.</param>
        /// <param name="data">The Data vector for the interval calculation.</param>
        /// <param name="init_location">The initial location parameter.</param>
        /// <param name="init_scale">The initial scale parameter.</param>
        /// <param name="fin_mean">The final mean estimate.</param>
        /// <param name="fin_stdv">The final standard deviation estimate.</param>
        /// <param name="wsum">The sum of the weights calculated in the routine.</param>
        /// <param name="sem">The standard error of the mean using the sum of the weights.</param>
        /// <param name="t">The t-cutoff value used in the interval calculation.</param>
        /// <param name="lcl">The lower confidence limit for the interval.</param>
        /// <param name="ucl">The upper confidence limit for the interval.</param>
        public static void MVT_Robust_Confidence_Intervals(int n, double ConfCoef, int NumbIter, bool MuSd_flag, double trimPct, double MaxMD, double[] data,
            out double init_location, out double init_scale,
            out double fin_mean, out double fin_stdv, out double wsum,
            out double sem, out double t, out double lcl, out double ucl)
        {
            // Find out of robust estimates.
            MVT_Results(n, NumbIter, MuSd_flag, trimPct, MaxMD, data,
                out  init_location, out  init_scale, out  wsum, out  fin_mean, out  fin_stdv);

            // Get t-test values and construct confidence interval using weighted sums.
            sem = ((fin_stdv) / System.Math.Sqrt(wsum));
            // The t lookup takes the effective size from the trimmed weights.
            t = ScoutLib.Calc.T_Cutoff_Two_Sided(wsum, ConfCoef);
            lcl = fin_mean - t * sem;
            ucl = fin_mean + t * sem;
        }

        /// <summary>
        /// Calculates the statistics required for constructing Maximum Variance Trimming Mahalanobis distances 
        ///     robust prediction intervals.
        /// </summary>
        /// <param name="n">Number of observations.</param>
        /// <param name="next_k">Number of future means to predict based on sample mean and standard deviation.</param>
        /// <param name="ConfCoef">Confidence coefficient for the interval.</param>
        /// <param name="NumbIter">Number of iterations to use in the calculation,</param>
        /// <param name="MuSd_flag">True if the initial locatio and scale values will be the mean and stdv respectively</param>
        /// <param name="trimPct">The percent of the data distribution to trim.</param>
        /// <param name="MaxMD">The maximum Mahalanobis distance to consider.</param>
        /// <param name="data">The Data vector for the interval calculation.</param>
        /// <param name="init_location">The initial location parameter.</param>
        /// <param name="init_scale">The initial scale parameter.</param>
        /// <param name="fin_mean">The final mean estimate.</param>
        /// <param name="fin_stdv">The final standard deviation estimate.</param>
        /// <param name="wsum">The sum of the weights calculated in the routine.</param>
        /// <param name="sem">The standard error of the mean using the sum of the weights.</param>
        /// <param name="t_value">The t-cutoff value used in the interval calculation.</param>
        /// <param name="lpl">The lower predicion limit for the interval.</param>
        /// <param name="upl">The upper prediction limit for the interval.</param>
        public static void MVT_Robust_Prediction_Intervals(int n, int next_k, double ConfCoef, int NumbIter, bool MuSd_flag, double trimPct, double MaxMD, double[] data,
            out double init_location, out double init_scale,
            out double fin_mean, out double fin_stdv, out double wsum,
            out double sem, out double t_value, out double lpl, out double upl)
        {
            double wary, alpha;
            alpha = 1.0 - (1.0 - ConfCoef) / 2.0;

            // Find out of robust estimates.
            MVT_Results(n, NumbIter, MuSd_flag, trimPct, MaxMD, data,
                out  init_location, out  init_scale, out  wsum, out  fin_mean, out  fin_stdv);

            // Get t-test values and construct confidence interval using weighted sums.
            sem = ((fin_stdv) / System.Math.Sqrt(wsum));

            // The t cutoff comes from wsum at the upper-tail alpha.
            t_value = ScoutLib.Calc.T_Cutoff(wsum, next_k, alpha);
            if (next_k == 1)
            {
                wary = fin_stdv * System.Math.Sqrt(1.0 + 1.0 / wsum);
                lpl = fin_mean - t_value * wary;
                upl = fin_mean + t_value * wary;
            }
            else
            {
                //     Dixon and Massey (p. 118)
                lpl = fin_mean - t_value * fin_stdv * System.Math.Sqrt(1.0 + 1.0 / ((double)n));
                upl = fin_mean + t_value * fin_stdv * System.Math.Sqrt(1.0 + 1.0 / ((double)n));
            }
        }

        /// <summary>
        /// Calculates the statistics required for constructing Maximum Variance Trimming Mahalanobis distances 
        ///     robust simultaneous intervals.
        /// </summary>
        /// <param name="n">Number of observations.</param>
        /// <param name="ConfCoef">Confidence coefficient for the interval.</param>
        /// <param name="NumbIter">Number of iterations to use in the calculation,</param>
        /// <param name="MuSd_flag">True if the initial locatio and scale values will be the mean and stdv respectively</param>
        /// <param name="trimPct">The percent of the data distribution to trim.</param>
        /// <param name="MaxMD">The maximum Mahalanobis distance to consider.</param>
        /// <param name="data">The Data vector for the interval calculation.</param>
        /// <param name="init_location">The initial location parameter.</param>
        /// <param name="init_scale">The initial scale parameter.</param>
        /// <param name="fin_mean">The final mean estimate.</param>
        /// <param name="fin_stdv">The final standard deviation estimate.</param>
        /// <param name="wsum">The sum of the weights calculated in the routine.</param>
        /// <param name="d2max">The D2-cutoff value used in the interval calculation.</param>
        /// <param name="lsl">The lower simultaneous limit for the interval.</param>
        /// <param name="usl">The upper simultaneous limit for the interval.</param>
        public static void MVT_Robust_Simultaneous_Intervals(int n, double ConfCoef, int NumbIter, bool MuSd_flag, double trimPct, double MaxMD, double[] data,
            out double init_location, out double init_scale,
            out double fin_mean, out double fin_stdv, out double wsum,
            out double d2max, out double lsl, out double usl)
        {
            // Find out of robust estimates.
            MVT_Results(n, NumbIter, MuSd_flag, trimPct, MaxMD, data,
                out  init_location, out  init_scale, out  wsum, out  fin_mean, out  fin_stdv);

            // Get t-test values and construct confidence interval using weighted sums.
            d2max = System.Math.Sqrt(ScoutLib.RobIntervals.calc_Two_Sided_D2Max(wsum, ConfCoef));
            lsl = fin_mean - d2max * fin_stdv;
            usl = fin_mean + d2max * fin_stdv;
        }

        /// <summary>
        /// Calculates the statistics required for constructing Maximum Variance Trimming Mahalanobis distances 
        ///     robust tolerance intervals.
        /// </summary>
        /// <param name="n">Number of observations.</param>
        /// <param name="ConfCoef">Confidence coefficient for the interval.</param>
        /// <param name="Coverage">Coverage level for the distribution between the tolerance limits.</param>
        /// <param name="NumbIter">Number of iterations to use in the calculation,</param>
        /// <param name="MuSd_flag">True if the initial locatio and scale values will be the mean and stdv respectively</param>
        /// <param name="trimPct">The percent of the data distribution to trim.</param>
        /// <param name="MaxMD">The maximum Mahalanobis distance to consider.</param>
        /// <param name="data">The Data vector for the interval calculation.</param>
        /// <param name="init_location">The initial location parameter.</param>
        /// <param name="init_scale">The initial scale parameter.</param>
        /// <param name="fin_mean">The final mean estimate.</param>
        /// <param name="fin_stdv">The final standard deviation estimate.</param>
        /// <param name="wsum">The sum of the weights calculated in the routine.</param>
        /// <param name="k2">K2 Factor value.</param>
        /// <param name="ltl">The lower tolerance limit for the interval.</param>
        /// <param name="utl">The upper tolerance limit for the interval.</param>
        public static void MVT_Robust_Tolerance_Intervals(int n, double ConfCoef, double Coverage, int NumbIter, bool MuSd_flag, double trimPct, double MaxMD, double[] data,
            out double init_location, out double init_scale,
            out double fin_mean, out double fin_stdv, out double wsum,
            out double k2, out double ltl, out double utl)
        {
            // Find out of robust estimates.
            MVT_Results(n, NumbIter, MuSd_flag, trimPct, MaxMD, data,
                out  init_location, out  init_scale, out  wsum, out  fin_mean, out  fin_stdv);

            // Get k2-Factor values and construct tolerance interval using weighted sums.
            if (wsum < 30.0)
                k2 = Tol.calc_Tolerance_K2_Factor(((int)(wsum + 0.5)), Coverage, ConfCoef);
            else k2 = Tol.Calc_K2(wsum, Coverage, ConfCoef);
            ltl = fin_mean - k2 * fin_stdv;
            utl = fin_mean + k2 * fin_stdv;
        }

        /// <summary>
        /// Calculates the statistics required for constructing Maximum Variance Trimming Mahalanobis distances 
        ///     robust individual observations intervals.
        /// </summary>
        /// <param name="n">Number of observations.</param>
        /// <param name="MVT_Beta">True if the D0-cutoff value will be calculated using the Beta distribution.</param>
        /// <param name="ConfCoef">Confidence coefficient for the interval.</param>
        /// <param name="NumbIter">Number of iterations to use in the calculation,</param>
        /// <param name="MuSd_flag">True if the initial locatio and scale values will be the mean and stdv respectively</param>
        /// <param name="trimPct">The percent of the data distribution to trim.</param>
        /// <param name="MaxMD">The maximum Mahalanobis distance to consider.</param>
        /// <param name="data">The Data vector for the interval calculation.</param>
        /// <param name="init_location">The initial location parameter.</param>
        /// <param name="init_scale">The initial scale parameter.</param>
        /// <param name="fin_mean">The final mean estimate.</param>
        /// <param name="fin_stdv">The final standard deviation estimate.</param>
        /// <param name="wsum">The sum of the weights calculated in the routine.</param>
        /// <param name="d0cut">The D0-cutoff value used in the interval calculation.</param>
        /// <param name="lil">The lower indiviudal limit for the interval.</param>
        /// <param name="uil">The upper individual limit for the interval.</param>
        public static void MVT_Robust_Individual_Intervals(int n, bool MVT_Beta, double ConfCoef, int NumbIter, bool MuSd_flag, double trimPct, double MaxMD, double[] data,
            out double init_location, out double init_scale,
            out double fin_mean, out double fin_stdv, out double wsum,
            out double d0cut, out double lil, out double uil)
        {
            // Find out of robust estimates.
            MVT_Results(n, NumbIter, MuSd_flag, trimPct, MaxMD, data,
                out  init_location, out  init_scale, out  wsum, out  fin_mean, out  fin_stdv);

            // Get the D0-cutoff value and construct individual observations interval using weighted sums.
            d0cut = System.Math.Sqrt(ScoutLib.RobIntervals.calc_D0Cut(MVT_Beta, wsum, ConfCoef));
            lil = fin_mean - d0cut * fin_stdv;
            uil = fin_mean + d0cut * fin_stdv;
        }

        #endregion

        #region ROBUST Intervals: USED BY ROBUST INTERVAL CALCULATIONS ABOVE

        /// <summary>
        /// Core routine for calculation the Huber results using the input data.
        /// </summary>
        /// <param name="n">Number of observations.</param>
        /// <param name="NumbIter">Number of iterations to use in the calculation,</param>
        /// <param name="MuSd_Flag">True if the initial locatio and scale values will be the mean and stdv respectively</param>
        /// <param name="Beta_Flag">True if the D0-cutoff value will be calculated using the Beta distribution.</param>
        /// <param name="Alpha">The quantile parameter for the D0-cutoff.</param>
        /// <param name="data">The Data vector for the interval calculation.</param>
        /// <param name="init_location">The initial location parameter.</param>
        /// <param name="init_scale">The initial scale parameter.</param>
        /// <param name="fin_mean">The final mean estimate.</param>
        /// <param name="fin_stdv">The final standard deviation estimate.</param>
        /// <param name="wsum">The sum of the weights calculated in the routine.</param>
        public static void Huber_Results(int n, int NumbIter, bool MuSd_Flag, bool Beta_Flag, double Alpha, double[] data,
            out double init_location, out double init_scale,
            out double wsum, out double fin_mean, out double fin_stdv)
        {
            int its = 0;
            double d0cut;
            double wav, wsd;
            double[] dm, wgt;

            // Get the initial values.
            if (MuSd_Flag) dm = get_Mean_Stdv_Mahalanobis_Distances(n, data, out init_location, out init_scale);
            else dm = get_Median_MAD_Mahalanobis_Distances(n, data, out init_location, out init_scale);

            // Calculate the cutoff value.
            if (Beta_Flag) d0cut = ScoutLib.Calc.D0_Beta(n, 1, Alpha);
            else d0cut = ScoutLib.Calc.D0_Chi(n, 1, Alpha);

            // Iterate
            do
            {
                its++;
                wgt = Mah.get_MD_Huber_Weights(n, d0cut, dm);
                wav = ScoutLib.Calc.Weighted_Mean(n, wgt, data);
                wsd = ScoutLib.Calc.Weighted_Stdv(n, wav, wgt, data);
                // The distances are recomputed from the new weighted mean and sd. The next pass
                // reweights against the updated fit.
                dm = get_Mahalanobis_Distances(n, wav, wsd, data);

            } while (its < NumbIter);

            fin_mean = wav;
            fin_stdv = wsd;
            // wsum is the sum of the final weights. It serves as an effective sample size in the
            // t, D2 and K2 lookups of the callers.
            wsum = ScoutLib.Calc.Sum_Of_Weights(n, wgt);
        }

        /// <summary>
        /// Core routine for calculation the MVT results using the input data.
        /// </summary>
        /// <param name="n">Number of observations.</param>
        /// <param name="NumbIter">Number of iterations to use in the calculation,</param>
        /// <param name="MuSd_Flag">True if the initial locatio and scale values will be the mean and stdv respectively</param>
        /// <param name="trimPct">The percent of the data distribution to trim.</param>
        /// <param name="MaxMD">The maximum Mahalanobis distance to consider.</param>
        /// <param name="data">The Data vector for the interval calculation.</param>
        /// <param name="init_location">The initial location parameter.</param>
        /// <param name="init_scale">The initial scale parameter.</param>
        /// <param name="fin_mean">The final mean estimate.</param>
        /// <param name="fin_stdv">The final standard deviation estimate.</param>
        /// <param name="wsum">The sum of the weights calculated in the routine.</param>
        public static void MVT_Results(int n, int NumbIter, bool MuSd_Flag, double trimPct, double MaxMD, double[] data,
            out double init_location, out double init_scale,
            out double wsum, out double fin_mean, out double fin_stdv)
        {
            int its = 0;
            double wav, wsd;
            double[] dm, wgt;

            // Get the initial values.
            if (MuSd_Flag) dm = get_Mean_Stdv_Mahalanobis_Distances(n, data, out init_location, out init_scale);
            else dm = get_Median_MAD_Mahalanobis_Distances(n, data, out init_location, out init_scale);

            // Iterate
            do
            {
                its++;
                // Weights come from trimPct and the current distances.
                wgt = Mah.get_MD_MVT_Weights(n, trimPct, dm);
                wav = ScoutLib.Calc.Weighted_Mean(n, wgt, data);
                wsd = ScoutLib.Calc.Weighted_Stdv(n, wav, wgt, data);
                dm = get_Mahalanobis_Distances(n, wav, wsd, data);

            } while (its < NumbIter);

            // After the loop, the distances are refreshed from the last fit. They are then
            // reweighted with a rule bounded by MaxMD, so the final estimates do not rest on too
            // few points.
            dm = get_Mahalanobis_Distances(n, wav, wsd, data);
            wgt = Mah.get_MD_MVT_Weights_Not_Trimmed_Too_Much(n, trimPct, MaxMD, dm);
            fin_mean = ScoutLib.Calc.Weighted_Mean(n, wgt, data);
            fin_stdv = ScoutLib.Calc.Weighted_Stdv(n, fin_mean, wgt, data);
            // The wsum reported comes from the bounded weights, not from the last loop pass.
            wsum = ScoutLib.Calc.Sum_Of_Weights(n, wgt);
        }

        /// <summary>
        /// Calculates the Tukey Biweight robust initial and final estimates.
        /// </summary>
        /// <param name="n">Number of observations in the input data vector (data).</param>
        /// <param name="NumbIter">Number of iterations to use in the calculation.</param>
        /// <param name="MuSd_Flag">True if the initial locatio and scale values will be the mean and stdv respectively</param>
        /// <param name="Location_Tuning_Constant">The location constant for the Tukey procedure.</param>
        /// <param name="Scale_Tuning_Constant">The scale constant for the Tukey procedure.</param>
        /// <param name="data">Data vector for which the Tukey_Biweight will be calculated.</param>
        /// <param name="init_location">The initial location.</param>
        /// <param name="init_scale">The initial scale value.</param>
        /// <param name="wsum">The sum of the weights calculated in the routine.</param>
        /// <param name="fin_mean">The final mean estimate.</param>
        /// <param name="fin_stdv">The final standard deviation estimate.</param>
        /// <param name="fin_pred">The final predictive standard deviation estimate.</param>
        /// <param name="fin_mean_stdv">The final standard error of the mean estimate.</param>
        public static void Tukey_Biweight_Results(int n, int NumbIter, bool MuSd_Flag, double Location_Tuning_Constant, double Scale_Tuning_Constant, double[] data,
            out double init_location, out double init_scale,
            out double wsum, out double fin_mean, out double fin_stdv, out double fin_pred, out double fin_mean_stdv)
        {
            double one_step_location, one_step_scale;

            // MuSd_Flag chooses the start point. True means mean and standard deviation; false
            // means median and normalized MAD.
            if (MuSd_Flag)
            {
                init_location = ScoutLib.GStat.calc_Mean(n, data);
                init_scale = ScoutLib.GStat.calc_Standard_Deviation(n, init_location, data);
                Tukey_Biweight(n, NumbIter, init_location, init_scale,
                Location_Tuning_Constant, Scale_Tuning_Constant, data,
                out one_step_location, out one_step_scale,
                out wsum, out fin_mean, out fin_stdv, out fin_pred, out fin_mean_stdv);
            }
            else
            {
                init_location = ScoutLib.GStat.calc_Median(n, data);
                // This overload takes the location, so the MAD is measured about that median.
                init_scale = ScoutLib.GStat.calc_MAD_6745(n, init_location, data);

                // The MAD is zero when more than half the values are tied. The IQR divided by 1.35
                // is then used as a normal-consistent scale, since for normal data the IQR is
                // about 1.35 sigma. Example: IQR 2.7 gives scale 2.0. If the IQR is also zero the
                // scale stays near zero, and Tukey_Biweight returns the start values.
                if (init_scale < 0.001)
                    init_scale = (ScoutLib.GStat.calc_IQR(n, data) / 1.35);

                Tukey_Biweight(n, NumbIter, init_location, init_scale,
                Location_Tuning_Constant, Scale_Tuning_Constant, data,
                out one_step_location, out one_step_scale,
                out wsum, out fin_mean, out fin_stdv, out fin_pred, out fin_mean_stdv);
            }
        }

        /// <summary>
        /// Calculates the Lax-Kafadar Biweight robust initial and final estimates.
        ///     Default Location and Scale constants are 9.0 and 1.0
        /// </summary>
        /// <param name="n">Number of observations in the input data vector (data).</param>
        /// <param name="NumbIter">Number of iterations to use in the calculation.</param>
        /// <param name="MuSd_Flag">True if the initial locatio and scale values will be the mean and stdv respectively</param>
        /// <param name="Location_Tuning_Constant">The location constant for the Lax-Kafadar procedure.</param>
        /// <param name="Scale_Tuning_Constant">The scale constant for the Lax-Kafadar procedure.</param>
        /// <param name="data">Data vector for which the Lax_Kafadar_Biweight will be calculated.</param>
        /// <param name="init_location">The initial location.</param>
        /// <param name="init_scale">The initial scale value.</param>
        /// <param name="wsum">The sum of the weights calculated in the routine.</param>
        /// <param name="fin_mean">The final mean estimate.</param>
        /// <param name="fin_stdv">The final standard deviation estimate.</param>
        /// <param name="fin_pred">The final predictive standard deviation estimate.</param>
        /// <param name="fin_mean_stdv">The final standard error of the mean estimate.</param>
        public static void Lax_Kafadar_Biweight_Results(int n, int NumbIter, bool MuSd_Flag, double Location_Tuning_Constant, double Scale_Tuning_Constant, double[] data,
            out double init_location, out double init_scale,
            out double wsum, out double fin_mean, out double fin_stdv, out double fin_pred, out double fin_mean_stdv)
        {
            if (MuSd_Flag)
            {
                init_location = ScoutLib.GStat.calc_Mean(n, data);
                // The sd is computed about the mean just found.
                init_scale = ScoutLib.GStat.calc_Standard_Deviation(n, init_location, data);
                Lax_Kafadar_Biweight(n, NumbIter, init_location, init_scale,
                Location_Tuning_Constant, Scale_Tuning_Constant, data,
                out wsum, out fin_mean, out fin_stdv, out fin_pred, out fin_mean_stdv);
            }
            else
            {
                init_location = ScoutLib.GStat.calc_Median(n, data);
                init_scale = ScoutLib.GStat.calc_MAD_6745(n, init_location, data);

                // Same zero-MAD fallback as the Tukey path: the IQR divided by 1.35 replaces a MAD
                // below 0.001.
                if (init_scale < 0.001)
                    init_scale = (ScoutLib.GStat.calc_IQR(n, data) / 1.35);

                Lax_Kafadar_Biweight(n, NumbIter, init_location, init_scale,
                Location_Tuning_Constant, Scale_Tuning_Constant, data,
                out wsum, out fin_mean, out fin_stdv, out fin_pred, out fin_mean_stdv);
            }
        }

        /// <summary>
        /// Calculates the D(i) Mahalanobis distances between the input mean and standard deviation for a vector of data.
        /// </summary>
        /// <param name="n">Number of observations in the input data vector (data).</param>
        /// <param name="mean">The mean by which to calculate the D(i) Mahalanobis distances.</param>
        /// <param name="stdv">The standard deviation by which to calculate the D(i) Mahalanobis distances.</param>
        /// <param name="data">Data vector for which the D(i) Mahalanobis distance will be calculated.</param>
        /// <returns>Array of D(i) Mahalanobis distances calculated using the input mean and variance and the input data.</returns>
        public static double[] get_Mahalanobis_Distances(int n, double mean, double stdv, double[] data)
        {
            int i;
            double diff;
            double var;
            double[] md = new double[n];

            // The distances are squared, not plain z-scores. Example: data 7, mean 5, stdv 2 gives
            // (2²)/4 = 1.0. A zero stdv gives infinity for every point off the mean and NaN for
            // points equal to it.
            var = System.Math.Pow(stdv, 2.0);

            for (i = 0; i < n; i++)
            {
                diff = (data[i] - mean);
                md[i] = System.Math.Pow(diff, 2.0) / var;
            }
            return md;
        }

        /// <summary>
        /// Calculates the D(i) Mahalanobis distances between the mean and standard deviation for a vector of data.
        /// </summary>
        /// <param name="data">Data vector for which the D(i) Mahalanobis distance will be calculated.</param>
        /// <param name="n">Number of observations in the input data vector (data).</param>
        /// <param name="initial_location">The mean by which to calculate the D(i) Mahalanobis distances.</param>
        /// <param name="initial_scale">The standard deviation by which to calculate the D(i) Mahalanobis distances.</param>
        /// <returns>Array of D(i) Mahalanobis distances calculated using the mean and standard deviation.</returns>
        public static double[] get_Mean_Stdv_Mahalanobis_Distances(int n, double[] data, out double initial_location, out double initial_scale)
        {
            double diff;
            double mean = ScoutLib.GStat.calc_Mean(n, data);
            double var = ScoutLib.GStat.calc_Variance(n, mean, data);
            double stdv = System.Math.Sqrt(var);
            double[] md = new double[n];

            initial_location = mean;
            initial_scale = stdv;

            for (int i = 0; i < n; i++)
            {
                diff = (data[i] - mean);
                // This uses the variance from calc_Variance directly, so the distance is
                // (x-mean)²/var. Example: x = 9, mean 6, var 9 gives 1.0.
                md[i] = System.Math.Pow(diff, 2.0) / var;
            }
            return md;
        }

        /// <summary>
        /// Calculates the D(i) Mahalanobis distances between the median and MAD for a vector of data.
        /// </summary>
        /// <param name="data">Data vector for which the D(i) Mahalanobis distance will be calculated.</param>
        /// <param name="n">Number of observations in the input data vector (data).</param>
        /// <param name="initial_location">The median by which to calculate the D(i) Mahalanobis distances.</param>
        /// <param name="initial_scale">The MAD by which to calculate the D(i) Mahalanobis distances.</param>
        /// <returns>Array of D(i) Mahalanobis distances calculated using the median and MAD.</returns>
        public static double[] get_Median_MAD_Mahalanobis_Distances(int n, double[] data, out double initial_location, out double initial_scale)
        {
            // Get the initial estimates of location and scale using the
            //    median and MAD estimators.
            double diff;
            double median = ScoutLib.GStat.calc_Median(n, data);
            double mad6745 = ScoutLib.GStat.calc_MAD_6745(n, median, data);
            double[] md = new double[n];

            // A MAD under 1e-3 would make the squared distances huge or infinite. The IQR/1.35
            // scale is substituted. initial_scale reports the substituted value, not the raw MAD.
            if (mad6745 < 1.0E-3)
                mad6745 = ScoutLib.GStat.calc_IQR(n, data) / 1.35;

            // The distances are squared standardized deviations, (x-median)²/MAD². Example: x =
            // 14, median 10, MAD 2 gives 16/4 = 4.
            double var = System.Math.Pow(mad6745, 2.0);
            initial_location = median;
            initial_scale = mad6745;

            for (int i = 0; i < n; i++)
            {
                diff = (data[i] - median);
                md[i] = System.Math.Pow(diff, 2.0) / var;
            }
            return md;
        }

        /// <summary>
        /// The C1-weights for the Tukey Biweight procedure.
        /// </summary>
        /// <param name="n">Number of observations in the input data vector.</param>
        /// <param name="Tuning_Constant">The tuning constant for the Tukey Biweight procedure.</param>
        /// <param name="fin_mean">The final mean estimate.</param>
        /// <param name="fin_mean_stdv">The final standard error of the mean estimate.</param>
        /// <param name="data">Data vector for which the weights will be calculated.</param>
        /// <returns>Biweight weights.</returns>
        public static double[] get_C1_Biweight_Weights(int n, double Tuning_Constant,
             double fin_mean, double fin_mean_stdv, double[] data)
        {
            double ytilde;
            double[] wgts = new double[n];
            double wsum = 0;

            for (int i = 0; i < n; i++)
            {
                // C1 weights scale each deviation by the tuning constant times the standard error.
                // Example: deviation 3, constant 6 and se 1 give ytilde 0.5 and weight 0.5625.
                ytilde = (data[i] - fin_mean) / (Tuning_Constant * fin_mean_stdv);
                // A point at exactly |ytilde| = 1 gets weight (1-1)² = 0, the same as any point
                // past it.
                if (System.Math.Abs(ytilde) <= 1)
                    wgts[i] = (1 - ytilde * ytilde) * (1 - ytilde * ytilde);
                else wgts[i] = 0.0;
                // wsum is summed but not returned; only the weights are.
                wsum += wgts[i];
            }

            return wgts;
        }

        /// <summary>
        /// The c2-weights for the Tukey Biweight procedure.
        /// </summary>
        /// <param name="n">Number of observations in the input data vector.</param>
        /// <param name="Tuning_Constant">The tuning constant for the Tukey Biweight procedure.</param>
        /// <param name="fin_mean">The final mean estimate.</param>
        /// <param name="fin_stdv">The final standard deviation estimate.</param>
        /// <param name="data">Data vector for which the weights will be calculated.</param>
        /// <returns>Biweight weights.</returns>
        public static double[] get_C2_Biweight_Weights(int n, double Tuning_Constant,
             double fin_mean, double fin_stdv, double[] data)
        {
            double ytilde;
            double[] wgts = new double[n];
            double wsum = 0;

            for (int i = 0; i < n; i++)
            {
                // C2 weights use the sd in place of the standard error, so the window is sqrt(n)
                // times wider for the same data.
                ytilde = (data[i] - fin_mean) / (Tuning_Constant * fin_stdv);
                if (System.Math.Abs(ytilde) <= 1)
                    wgts[i] = (1 - ytilde * ytilde) * (1 - ytilde * ytilde);
                else wgts[i] = 0.0;
                // wsum is accumulated here but not returned.
                wsum += wgts[i];
            }

            return wgts;
        }

        /// <summary>
        /// A core routine for the Tukey Biweight procedure.
        ///     Default Location_Tuning_Constant = 4.685 and
        ///     Scale_Tuning_Constant = 4.685 * 1.45
        /// </summary>
        /// <param name="n">Number of observations in the input data vector.</param>
        /// <param name="NumbIter">Number of iterations to use in the calculation.</param>
        /// <param name="init_location">The initial location.</param>
        /// <param name="init_scale">The initial scale value.</param>
        /// <param name="Tukey_Location_Constant">The location constant for the Tukey procedure.</param>
        /// <param name="Tukey_Scale_Constant">The scale constant for the Tukey procedure.</param>
        /// <param name="data">Data vector for which the Tukey Biweight will be calculated.</param>
        /// <param name="One_Step_Location">The location value estimated after one-pass of the Tukey procedure.</param>
        /// <param name="One_Step_Scale">The scale value estimated after one-pass of the Tukey procedure.</param>
        /// <param name="wsum">The sum of the weights.</param>
        /// <param name="fin_mean">The final mean estimate.</param>
        /// <param name="fin_stdv">The final standard deviation estimate.</param>
        /// <param name="fin_pred">The final predictive standard deviation estimate.</param>
        /// <param name="fin_stdv_mean">The final standard error of the mean estimate.</param>
        public static void Tukey_Biweight(int n, int NumbIter, double init_location, double init_scale,
            double Tukey_Location_Constant, double Tukey_Scale_Constant,
            double[] data, out double One_Step_Location, out double One_Step_Scale,
            out double wsum, out double fin_mean, out double fin_stdv, out double fin_pred, out double fin_stdv_mean)
        {
            int i, its;
            double Tukey_Biweight_Location;
            double Tukey_Biweight_Scale;
            double taua;
            double[] avec = new double[n];
            double[] wari = new double[n];
            double Numerator_Loc;
            double Denominator_Loc;
            double Numerator_Scale;
            double Denominator_Scale;
            double tempLoc;
            double tempScale;

            double location_Constant = Tukey_Location_Constant;
            double scale_Constant = Tukey_Scale_Constant;

            // approximate mu
            tempLoc = init_location;

            // approximate sigma
            tempScale = init_scale;

            // check for zero sigma
            if (tempScale < 0.00001)
            {
                One_Step_Location = init_location;
                One_Step_Scale = init_scale;
                fin_mean = tempLoc;
                fin_stdv = tempScale;
                fin_stdv_mean = fin_stdv / System.Math.Sqrt((double)n);
                wsum =(double) n;
                fin_pred = tempScale;
                return;
            }

            for (i = 0; i < n; i++)
            {
                // avec and wari are the same deviation scaled by two different constants. avec
                // feeds the location sums and wari feeds the scale sums. Example: data 12, start
                // location 10, start scale 1, constants 4.685 and 6.793. Then avec = 2/4.685 ≈
                // 0.427 and wari = 2/6.793 ≈ 0.294.
                avec[i] = (data[i] - init_location) / (location_Constant * init_scale);
                wari[i] = (data[i] - init_location) / (scale_Constant * init_scale);
            }

            // calculate weights that are based on sigma
            taua = Tukey_Scale_Constant * init_scale;

            // Every accumulator starts at zero before the first pass. Each sum only collects
            // points whose scaled distance is below 1, so a point far from the start location adds
            // nothing.
            Numerator_Loc
                = Denominator_Loc
                = Numerator_Scale
                = Denominator_Scale
                = 0.0;

            for (i = 0; i < n; i++)
            {
                // The test is a strict "< 1.0". A point at exactly one tuning-constant width from
                // the location gets zero weight, just as it would at any greater distance.
                if (System.Math.Abs(wari[i]) < 1.0)
                {
                    Numerator_Scale +=
                          System.Math.Pow(wari[i], 2.0) *
                          System.Math.Pow((1.0 - wari[i] * wari[i]), 4.0);

                    // This term turns negative once wari² exceeds 0.2, so the sum can be small or
                    // negative. That is why the scale formula below divides by its absolute value.
                    Denominator_Scale +=
                          (1.0 - wari[i] * wari[i]) *
                          (1.0 - 5.0 * wari[i] * wari[i]);
                }

                // now calculate weights that involve robust estimate of location
                if (System.Math.Abs(avec[i]) < 1.0)
                {
                    Numerator_Loc +=
                         data[i] * System.Math.Pow((1.0 - avec[i] * avec[i]), 2.0);

                    Denominator_Loc +=
                       System.Math.Pow((1.0 - avec[i] * avec[i]), 2.0);
                }
            }// end: calculation loop 

            // Below this threshold almost no point falls within the location window. The ratio
            // would blow up, so the start location is kept.
            if (Denominator_Loc > 1.0E-06)
            {
                Tukey_Biweight_Location = Numerator_Loc / Denominator_Loc;
            }
            else { Tukey_Biweight_Location = init_location; }



            if (Denominator_Scale > 1.0E-06)
            {
                // One-step biweight scale: n/sqrt(n-1) · taua · sqrt(ΣNum) / |ΣDen|. With n = 1,
                // sqrt(0) is zero and the factor becomes infinite.
                Tukey_Biweight_Scale
                    = (((double)n) / System.Math.Sqrt((double)(n - 1))) *
                        taua * System.Math.Sqrt(Numerator_Scale) / System.Math.Abs(Denominator_Scale);
            }
            else { Tukey_Biweight_Scale = init_scale; }

            One_Step_Location = Tukey_Biweight_Location;
            One_Step_Scale = Tukey_Biweight_Scale;

            // From here on the weights are rebuilt around the newest location. The divisor stays
            // at init_scale each pass; the scale estimate is not fed back.
            its = 0;
            do
            {
                tempLoc = Tukey_Biweight_Location;

                // create weights using current location and scale estimates
                for (i = 0; i < n; i++)
                {
                    avec[i]
                        = (data[i] - tempLoc) /
                       (location_Constant * init_scale);

                    wari[i]
                        = (data[i] - tempLoc) /
                        (scale_Constant * init_scale);
                }

                Numerator_Loc
                    = Denominator_Loc
                    = Numerator_Scale
                    = Denominator_Scale = 0.0;

                for (i = 0; i < n; i++)
                {
                    if (System.Math.Abs(wari[i]) < 1.0)
                    {
                        Numerator_Scale +=
                            System.Math.Pow(wari[i], 2.0) *
                            System.Math.Pow((1.0 - wari[i] * wari[i]), 4.0);

                        Denominator_Scale +=
                            (1.0 - wari[i] * wari[i]) *
                            (1.0 - 5.0 * wari[i] * wari[i]);
                    }

                    // now calculate weights that involve robust estimate of location
                    if (System.Math.Abs(avec[i]) < 1.0)
                    {
                        Numerator_Loc +=
                           data[i] * System.Math.Pow((1.0 - avec[i] * avec[i]), 2.0);

                        Denominator_Loc +=
                            System.Math.Pow((1.0 - avec[i] * avec[i]), 2.0);
                    }
                }

                taua = Tukey_Scale_Constant * init_scale;

                if (Denominator_Loc > 1.0E-06)
                {
                    Tukey_Biweight_Location = Numerator_Loc / Denominator_Loc;
                }
                else
                {
                    // When the location window is empty, the estimate falls back to the start
                    // values, and wsum is set to n for this pass.
                    Tukey_Biweight_Location = init_location;
                    wsum = (double)n;
                    Tukey_Biweight_Scale = init_scale;
                }

                if (Denominator_Scale > 1.0E-06)
                {
                    Tukey_Biweight_Scale
                        = (((double)n) / System.Math.Sqrt((double)(n - 1))) *
                            taua * System.Math.Sqrt(Numerator_Scale) /
                            System.Math.Abs(Denominator_Scale);
                }
                else
                {
                    Tukey_Biweight_Scale = init_scale;
                    Tukey_Biweight_Location = init_location;
                    wsum = (double)n;
                }
            } while (its++ < NumbIter &&
                System.Math.Abs(Tukey_Biweight_Location - tempLoc) > 1.0E-06);// end: it loop

            fin_mean = Tukey_Biweight_Location;
            fin_stdv = Tukey_Biweight_Scale;
            // The standard error divides by sqrt(n), the raw count, not by sqrt(wsum).
            fin_stdv_mean = fin_stdv /
                System.Math.Sqrt((double)n);
            fin_pred = Tukey_Biweight_Scale;
            // The reported wsum is the final location-weight sum Σ(1-a²)². It is not n, so callers
            // get a fractional effective count. Any wsum set inside the loop is overwritten here.
            wsum = (double)Denominator_Loc;
        }

        /// <summary>
        /// An alternative Tukey Biweight routine that starts from the median and the MAD of the data.
        /// </summary>
        /// <param name="n">Number of observations in the input data vector.</param>
        /// <param name="NumbIter">Number of iterations to use in the calculation.</param>
        /// <param name="init_location">The initial location.</param>
        /// <param name="init_scale">The initial scale value.</param>
        /// <param name="location_Constant">The location constant for the Tukey procedure.</param>
        /// <param name="scale_Constant">The scale constant for the Tukey procedure.</param>
        /// <param name="data">Data vector for which the Tukey Biweight will be calculated.</param>
        /// <param name="fin_mean">The final location estimate.</param>
        /// <param name="fin_stdv">The final scale estimate.</param>
        /// <param name="fin_mean_stdv">The final standard error of the location estimate.</param>
        public static void _Tukey_Biweight(int n, int NumbIter, double init_location, double init_scale,
            double location_Constant, double scale_Constant, double[] data,
            out double fin_mean, out double fin_stdv, out double fin_mean_stdv)
        {
            int i, its;
            double tempLoc;
            double tempLocOld;
            double median, MAD;
            double[] avec = new double[n];
            double[] wari = new double[n];
            double[] yvec;
            double Numerator_Loc;
            double Denominator_Loc;
            double Numerator_Scale;
            double Denominator_Scale;

            // approximate mu
            median = ScoutLib.GStat.calc_Median(n, data);

            // approximate sigma
            MAD = ScoutLib.GStat.calc_MAD_6745(n, median, data);

            // The ordered copy only changes the summation order. The sums themselves do not depend
            // on order.
            yvec = ScoutLib.Transform.get_Ordered_Array(n, data);

            for (i = 0; i < n; i++)
            {
                avec[i] = (yvec[i] - init_location) / (location_Constant * init_scale);
                wari[i] = (yvec[i] - init_location) / (scale_Constant * init_scale);
            }

            Numerator_Loc
                = Denominator_Loc
                = Numerator_Scale
                = Denominator_Scale
                = 0.0;

            for (i = 0; i < n; i++)
            {
                if (Math.Abs(wari[i]) < 1.0)
                {
                    Numerator_Scale +=
                        System.Math.Pow((yvec[i] - median), 2.0) *
                        System.Math.Pow((1.0 - wari[i] * wari[i]), 4.0);

                    Denominator_Scale +=
                        (1.0 - wari[i] * wari[i]) *
                        (1.0 - 5.0 * wari[i] * wari[i]);
                }
                if (Math.Abs(avec[i]) < 1.0)
                {
                    Numerator_Loc +=
                        (yvec[i] - median) * System.Math.Pow((1.0 - avec[i] * avec[i]), 2.0);

                    Denominator_Loc +=
                        System.Math.Pow((1.0 - avec[i] * avec[i]), 2.0);
                }
            }

            // The first step moves the median by the weighted mean of the deviations, ΣNum/ΣDen.
            // If no point lies within the window, ΣDen is zero and the location becomes NaN or
            // infinite.
            tempLoc = median + Numerator_Loc / Denominator_Loc;

            its = 0;
            do
            {
                tempLocOld = tempLoc;

                // build weights that include updated mu
                for (i = 0; i < n; i++)
                {
                    // Inside the loop, the deviations are scaled by MAD from the median, not by
                    // the init_scale argument.
                    avec[i] = (yvec[i] - tempLocOld) / (location_Constant * MAD);
                    wari[i] = (yvec[i] - tempLocOld) / (scale_Constant * MAD);
                }

                Numerator_Loc
                    = Denominator_Loc
                    = Numerator_Scale
                    = Denominator_Scale
                    = 0.0;

                for (i = 0; i < n; i++)
                {
                    if (Math.Abs(wari[i]) < 1.0)
                    {
                        Numerator_Scale +=
                            System.Math.Pow((yvec[i] - tempLocOld), 2.0) *
                            System.Math.Pow((1.0 - wari[i] * wari[i]), 4.0);

                        Denominator_Scale +=
                            (1.0 - wari[i] * wari[i]) *
                            (1.0 - 5.0 * wari[i] * wari[i]);
                    }
                    if (Math.Abs(avec[i]) < 1.0)
                    {
                        Numerator_Loc +=
                            (yvec[i] - tempLocOld) * System.Math.Pow((1.0 - avec[i] * avec[i]), 2.0);

                        Denominator_Loc +=
                            System.Math.Pow((1.0 - avec[i] * avec[i]), 2.0);
                    }
                }

                // update mu value
                tempLoc = tempLocOld + Numerator_Loc / 34.0;

                fin_mean = tempLoc;
                // This is written every pass, so the scale reflects the last pass whichever way
                // the loop ends.
                fin_stdv =
                    (((double)n) / System.Math.Sqrt((double)(n - 1))) *
                    Math.Sqrt(Numerator_Scale) / Math.Abs(Denominator_Scale);
            } while (its++ < NumbIter &&
                Math.Abs(Numerator_Loc / Denominator_Loc) > 1.0E-06);// end: it loop

            fin_mean_stdv = fin_stdv /
                System.Math.Sqrt((double)n);
        }

        /// <summary>
        /// A core routine for calculating the Lax-Kafadar Biweight procedure.
        ///     Default Location and Scale constants are 9.0 and 1.0
        /// </summary>
        /// <param name="n">Number of observations in the input data vector.</param>
        /// <param name="NumbIter">Number of iterations to use in the calculation.</param>
        /// <param name="init_location">The initial location.</param>
        /// <param name="init_scale">The initial scale value.</param>
        /// <param name="Kafadar_Location_Constant">The location constant for the Lax-Kafadar procedure.</param>
        /// <param name="Kafadar_Scale_Constant">The scale constant for the Lax-Kafadar procedure.</param>
        /// <param name="data">Data vector for which the Lax_Kafadar_Biweight will be calculated.</param>
        /// <param name="wsum">The sum of the weights.</param>
        /// <param name="fin_mean">The final mean estimate.</param>
        /// <param name="fin_stdv">The final standard deviation estimate.</param>
        /// <param name="fin_pred">The final predictive standard deviation estimate.</param>
        /// <param name="fin_mean_stdv">The final standard error of the mean estimate.</param>
        public static void Lax_Kafadar_Biweight(int n, int NumbIter, double init_location, double init_scale,
            double Kafadar_Location_Constant, double Kafadar_Scale_Constant,
            double[] data, out double wsum,
            out double fin_mean, out double fin_stdv, out double fin_pred, out double fin_mean_stdv)
        {
            int i, j;
            double diff;
            double temp = init_location;
            double tempold;
            double tau;
            double numer, denom;
            double[] w = new double[n];
            double one_step_location, one_step_scale;
            double scale = init_scale;
            double d3, d4;
            double locationConstant = Kafadar_Location_Constant;
            double scaleConstant = Kafadar_Scale_Constant;

            for (i = 0; i < n; i++)
            {
                w[i] = 0.0;
            }

            // calculate the scale
            tau = init_scale * locationConstant;
            numer = 0.0;
            denom = 0.0;
            for (i = 0; i < n; i++)
            {
                diff =
                    (data[i] - init_location) /
                    tau;

                if (System.Math.Abs(diff) < 1.0)
                {
                    d3 = diff * diff;
                    d4 = (1.0 - d3) * (1.0 - d3);
                    numer += (1.0 - d3) * (1.0 - 5.0 * d3);
                    denom += d3 * d4 * d4;
                }
            }

            // The scale is kept only when Σ(1-d²)(1-5d²) is clearly positive. Otherwise the start
            // scale and init_scale/sqrt(n) are used.
            if (numer > 1.0E-06)
            {
                // The scale is tau·sqrt(n·ΣNum)/|ΣDen|, and the standard error is the same formula
                // without n. So scale = fin_mean_stdv·sqrt(n).
                scale = tau * System.Math.Sqrt(n * denom) / System.Math.Abs(numer);
                fin_mean_stdv = tau * System.Math.Sqrt(denom) / System.Math.Abs(numer);
            }
            else
            {
                scale = init_scale;
                fin_mean_stdv = init_scale / System.Math.Sqrt((double)n);
            }

            one_step_location = init_location;
            tau = locationConstant * scale;

            // A near-zero scale would make the window zero-width and every point would get zero
            // weight. In that case the start values are returned and wsum = n.
            if (scale > 1.0E-06)
            {
                {
                    // calculate new weights
                    int its = 0;
                    do
                    {
                        tempold = temp;
                        numer = 0.0;
                        denom = 0.0;
                        for (j = 0; j < n; j++)
                        {
                            // Weights are zeroed each pass, so a point that leaves the window does
                            // not keep its old weight.
                            w[j] = 0.0;
                            diff =
                                (data[j] - tempold) / tau;

                            if (System.Math.Abs(diff) < 1.0)
                            {
                                w[j] = (1.0 - (diff) * diff) * (1.0 - (diff) * diff);
                                numer += w[j];
                                denom += data[j] * w[j];
                            }
                        }
                        // calculate revised estimate
                        one_step_location = denom / numer;
                        temp = one_step_location;
                        // The stop test measures the change relative to the scale. It breaks out
                        // before the while test, and the while test allows up to NumbIter+1
                        // passes.
                        if (System.Math.Abs(temp - tempold) / scale < 1.0E-06) { break; }
                    } while (its++ < NumbIter);

                    // wsum is taken from the last weight pass, before numer is reused for the
                    // scale sums.
                    wsum = numer;

                    // final calculation
                    numer = 0.0;
                    denom = 0.0;
                    for (i = 0; i < n; i++)
                    {
                        diff =
                            (data[i] - one_step_location) /
                            (init_scale * scaleConstant);

                        if (System.Math.Abs(diff) < 1.0)
                        {
                            d3 = diff * diff;
                            d4 = (1.0 - d3) * (1.0 - d3);
                            numer += (1.0 - d3) * (1.0 - 5.0 * d3);
                            denom += d3 * d4 * d4;
                        }
                    }
                    if (numer > 1.0E-06)
                    {
                        one_step_scale = init_scale * scaleConstant * System.Math.Sqrt(n * denom) / System.Math.Abs(numer);
                    }
                    else
                    {
                        one_step_scale = init_scale;
                    }
                }

            }
            else
            {
                one_step_location = init_location;
                scale = init_scale;
                one_step_scale = init_scale;
                wsum = n;
            }

            fin_mean = one_step_location;
            fin_stdv = scale;
            // fin_stdv is the first-step scale and fin_pred is the final-window scale. The two are
            // reported separately.
            fin_pred = one_step_scale;
            return;
        }

        /// <summary>
        /// A core routine for calculating the Lax-Kafadar Biweight procedure.
        ///     Default Location and Scale constants are 9.0 and 1.0
        /// </summary>
        /// <param name="n">Number of observations in the input data vector.</param>
        /// <param name="NumbIter">Number of iterations to use in the calculation.</param>
        /// <param name="init_location">The initial location.</param>
        /// <param name="init_scale">The initial scale value.</param>
        /// <param name="Kafadar_Location_Constant">The location constant for the Lax-Kafadar procedure.</param>
        /// <param name="Kafadar_Scale_Constant">The scale constant for the Lax-Kafadar procedure.</param>
        /// <param name="Data">Data vector for which the Lax_Kafadar_Biweight will be calculated.</param>
        /// <param name="wsum">The sum of the weights.</param>
        /// <param name="fin_mean">The final mean estimate.</param>
        /// <param name="fin_stdv">The final standard deviation estimate.</param>
        /// <param name="fin_pred">The final predictive standard deviation estimate.</param>
        /// <param name="fin_mean_stdv">The final standard error of the mean estimate.</param>
        public static void _Lax_Kafadar_Biweight(int n, int NumbIter, double init_location, double init_scale,
            double Kafadar_Location_Constant, double Kafadar_Scale_Constant,
            double[] Data, out double wsum,
            out double fin_mean, out double fin_stdv, out double fin_pred, out double fin_mean_stdv)
        {
            int i, j;
            // This works on a sorted copy, so Data itself is not reordered.
            double[] data = ScoutLib.Transform.get_Ordered_Array(n, Data);
            double diff;
            double tempScale = 0.0;
            double tempLoc;
            double tau;
            double numer, denom;
            double[] w = new double[n];
            double meanStdv = 0.0;
            double Lax_Kafadar_Biweight_Location;
            double Lax_Kafadar_Biweight_Scale = 0.0;
            double Lax_Kafadar_Biweight_Location_Temp = init_location;
            double d3, d4;

            double locationConstant = Kafadar_Location_Constant;
            double scaleConstant = Kafadar_Scale_Constant;

            for (i = 0; i < n; i++)
            {
                w[i] = 0.0;
            }

            tau = locationConstant * init_scale;
            numer = 0.0;
            denom = 0.0;

            for (i = 0; i < n; i++)
            {
                diff =
                    (data[i] - init_location) / tau;

                if (System.Math.Abs(diff) < 1.0)
                {
                    d3 = diff * diff;
                    d4 = (1.0 - d3) * (1.0 - d3);
                    numer += (1.0 - d3) * (1.0 - 5.0 * d3);
                    denom += d3 * d4 * d4;
                }
            }

            if (numer > 1.0E-06)
            {
                tempScale = tau * System.Math.Sqrt(n * denom) / System.Math.Abs(numer);
                meanStdv = tau * System.Math.Sqrt(denom) / System.Math.Abs(numer);
            }

            Lax_Kafadar_Biweight_Location = init_location;

            tau = locationConstant * tempScale;

            // An exact zero test. It is reached when the first scale step was rejected and
            // tempScale kept its 0.0 start.
            if (tempScale != 0.0)
            {
                int its = 0;
                {
                    // calculate new weights
                    do
                    {
                        tempLoc = Lax_Kafadar_Biweight_Location_Temp;
                        numer = 0.0;
                        denom = 0.0;
                        for (j = 0; j < n; j++)
                        {
                            diff =
                                (data[j] - Lax_Kafadar_Biweight_Location_Temp) / tau;

                            if (System.Math.Abs(diff) < 1.0)
                            {
                                w[j] = (1.0 - (diff) * diff) * (1.0 - (diff) * diff);
                                numer += w[j];
                                denom += data[j] * w[j];
                            }
                        }
                        // calculate revised estimate
                        Lax_Kafadar_Biweight_Location = denom / numer;
                        Lax_Kafadar_Biweight_Location_Temp = Lax_Kafadar_Biweight_Location;
                        // Same relative-change stop rule as Lax_Kafadar_Biweight, using tempScale
                        // as the divisor.
                        if (System.Math.Abs(Lax_Kafadar_Biweight_Location_Temp - tempLoc) / tempScale < 1.0E-06) { break; }
                    } while (its++ < NumbIter);

                    wsum = numer;

                    // final calculation
                    numer = 0.0;
                    denom = 0.0;
                    for (i = 0; i < n; i++)
                    {
                        diff =
                            (data[i] - Lax_Kafadar_Biweight_Location) / (init_scale * scaleConstant);

                        if (System.Math.Abs(diff) < 1.0)
                        {
                            d3 = diff * diff;
                            d4 = (1.0 - d3) * (1.0 - d3);
                            numer += (1.0 - d3) * (1.0 - 5.0 * d3);
                            denom += d3 * d4 * d4;
                        }
                    }
                    if (numer > 1.0E-06)
                    {
                        Lax_Kafadar_Biweight_Scale =
                            (init_scale * scaleConstant) * System.Math.Sqrt(n * denom) / System.Math.Abs(numer);
                    }
                    else
                    {
                        Lax_Kafadar_Biweight_Scale = init_scale * scaleConstant;
                    }
                }

            }
            else
            {
                Lax_Kafadar_Biweight_Location = init_location;
                tempScale = init_scale;
                Lax_Kafadar_Biweight_Scale = init_scale;
                // In the fallback branch meanStdv stays 0.0, so fin_mean_stdv reports zero.
                wsum = (double)n;
            }

            fin_mean = Lax_Kafadar_Biweight_Location;
            fin_stdv = tempScale;
            fin_mean_stdv = meanStdv;
            fin_pred = Lax_Kafadar_Biweight_Scale;
            return;
        }

        /// <summary>
        /// A core routine for calculating the Lax-Kafadar Biweight procedure.
        ///     Default Location and Scale constants are 9.0 and 1.0
        /// </summary>
        /// <param name="n">Number of observations in the input data vector.</param>
        /// <param name="NumbIter">Number of iterations to use in the calculation.</param>
        /// <param name="init_location">The initial location.</param>
        /// <param name="init_scale">The initial scale value.</param>
        /// <param name="Kafadar_Location_Constant">The location constant for the Lax-Kafadar procedure.</param>
        /// <param name="Kafadar_Scale_Constant">The scale constant for the Lax-Kafadar procedure.</param>
        /// <param name="Data">Data vector for which the Lax_Kafadar_Biweight will be calculated.</param>
        /// <param name="fin_mean">The final mean estimate.</param>
        /// <param name="fin_stdv">The final standard deviation estimate.</param>
        /// <param name="fin_mean_stdv">The final standard error of the mean estimate.</param>
        public static void _Lax_Kafadar_Biweight(int n, int NumbIter, double init_location, double init_scale,
            double Kafadar_Location_Constant, double Kafadar_Scale_Constant,
            double[] Data, out double fin_mean, out double fin_stdv, out double fin_mean_stdv)
        {
            int i, j;
            double[] data = ScoutLib.Transform.get_Ordered_Array(n, Data);
            double diff;
            double temp;
            double tempScale = 0.0;
            double tempLoc = init_location;
            double tau;
            double numer, denom;
            double[] w = new double[n];
            double wvar = 0.0;
            double Lax_Kafadar_Biweight_Location = 0.0;
            double d3, d4;
            double locationConstant = Kafadar_Location_Constant;
            double scaleConstant = Kafadar_Scale_Constant;


            for (i = 0; i < n; i++)
            {
                w[i] = 0.0;
            }

            tau = locationConstant * init_scale;
            numer = 0.0;
            denom = 0.0;

            for (i = 0; i < n; i++)
            {
                diff =
                    (data[i] - tempLoc) / tau;

                if (System.Math.Abs(diff) < 1.0)
                {
                    d3 = diff * diff;
                    d4 = (1.0 - d3) * (1.0 - d3);
                    numer += (1.0 - d3) * (1.0 - 5.0 * d3);
                    denom += d3 * d4 * d4;
                }
            }

            // If this sum is not positive, wvar stays 0.0 and the location falls back to
            // init_location. fin_stdv and fin_mean_stdv then come back as 0.
            if (numer > 1.0E-06)
            {
                wvar =
                    tau * System.Math.Sqrt(n * denom) / System.Math.Abs(numer);

                tempScale =
                    tau * System.Math.Sqrt(denom) / System.Math.Abs(numer);
            }

            if (wvar != 0.0)
            {
                int its = 0;

                // Later windows are tau·locationConstant, with tau being the first scale estimate.
                tau = wvar;

                {
                    // calculate new weights
                    do
                    {
                        temp = tempLoc;
                        numer = 0.0;
                        denom = 0.0;
                        for (j = 0; j < n; j++)
                        {
                            w[j] = 0.0;
                            diff =
                                (data[j] - tempLoc) / (tau * locationConstant);

                            if (System.Math.Abs(diff) < 1.0)
                            {
                                w[j] = (1.0 - (diff) * diff) * (1.0 - (diff) * diff);
                                numer += w[j];
                                denom += data[j] * w[j];
                            }
                        }
                        // calculate revised estimate
                        Lax_Kafadar_Biweight_Location = denom / numer;
                        tempLoc = Lax_Kafadar_Biweight_Location;
                        // The relative change is divided by wvar, the current scale estimate.
                        if (System.Math.Abs(tempLoc - temp) / wvar < 1.0E-06) { break; }
                    } while (its++ < NumbIter);

                    // final calculation
                    numer = 0.0;
                    denom = 0.0;
                    for (i = 0; i < n; i++)
                    {
                        diff =
                            (data[i] - Lax_Kafadar_Biweight_Location) /
                            (init_scale * scaleConstant);

                        if (System.Math.Abs(diff) < 1.0)
                        {
                            d3 = diff * diff;
                            d4 = (1.0 - d3) * (1.0 - d3);
                            numer += (1.0 - d3) * (1.0 - 5.0 * d3);
                            denom += d3 * d4 * d4;
                        }
                    }
                    if (numer > 1.0E-06)
                    {
                        // The scale update multiplies the previous wvar. tempScale then uses the
                        // already updated wvar.
                        wvar =
                            wvar * System.Math.Sqrt(n * denom) / System.Math.Abs(numer);

                        tempScale =
                            wvar * System.Math.Sqrt(denom) / System.Math.Abs(numer);
                    }
                }
            }
            else
            {
                Lax_Kafadar_Biweight_Location = init_location;
            }

            fin_mean = Lax_Kafadar_Biweight_Location;
            fin_stdv = wvar;
            fin_mean_stdv = tempScale;
            return;
        }

        /// <summary>
        /// Routine to calculate the X-MAD value of a dataset.
        /// </summary>
        /// <param name="n">Number of observations in the input data vector.</param>
        /// <param name="data">Array of data for which the X-MAD value will be calculated.</param>
        /// <returns>X-MAD value of the input dataset.</returns>
        public static double calc_XMAD(int n, double[] data)
        {
            int i;
            double xMAD;
            double xMED = ScoutLib.GStat.calc_Median(n, data);
            double[] dataMed = new double[n];

            for (i = 0; i < n; i++)
            {
                // Any NaN value makes the whole result NaN. Missing values cannot be silently
                // skipped.
                if (double.IsNaN(data[i])) { return double.NaN; }
                dataMed[i] = System.Math.Abs(data[i] - xMED);
            }

            // This is the raw median absolute deviation with no 0.6745 normalization. That is why
            // the early exit in calc_FORTRAN_Biweight divides by 0.6745.
            xMAD = ScoutLib.GStat.calc_Median(n, dataMed);
            return xMAD;
        }

        /// <summary>
        /// Calculates the Tukey Biweight weights using the FORTRAN methodology.
        ///     Default Location_Tuning_Constant = 4.685 and
        ///     Scale_Tuning_Constant = 4.685 * 1.45
        /// </summary>
        /// <param name="n">Number of observations in the input data vector.</param>
        /// <param name="NumbIter">Number of iterations to use in the calculation.</param>
        /// <param name="location_Constant">The location constant for the Tukey procedure.</param>
        /// <param name="scale_Constant">The scale constant for the Tukey procedure.</param>
        /// <param name="data">Array of data for which the Tukey Biweight will be calculated.</param>
        /// <param name="bw_location">The Tukey Biweight Location value.</param>
        /// <param name="bw_scale">The Tukey Biweight Scale value.</param>
        /// <param name="init_location">The initial location.</param>
        /// <param name="init_scale">The initial scale value.</param>
        public static void calc_FORTRAN_Biweight(int n, int NumbIter,
             double location_Constant, double scale_Constant, double[] data,
             out double bw_location, out double bw_scale, out double init_location, out double init_scale)
        {
            int i, its;
            double c = location_Constant;
            double s = scale_Constant;
            double location;
            double Med = ScoutLib.GStat.calc_Median(n, data);
            double Scale;
            double xMAD = calc_XMAD(n, data);
            double[] u = new double[n];
            double[] ui = new double[n];
            double[] xx = ScoutLib.Transform.get_Ordered_Array(n, data);

            location = Med;

            Scale = xMAD;

            // For a near-zero MAD, the median is returned as the location and the raw MAD as
            // bw_scale. init_scale is the normalized MAD. Example: MAD 0.00005 gives init_scale ≈
            // 0.0000741.
            if (Scale < 0.0001)
            {
                bw_location = location;
                init_location = location;
                bw_scale = Scale;
                init_scale = Scale / 0.6745;
                return;
            }

            for (i = 0; i < n; i++)
            {
                u[i] = (xx[i] - location) / (c * Scale);
                ui[i] = (xx[i] - location) / (s * Scale);
            }

            double tmp = 0.0;
            double bot;
            double top;
            double numes;
            double denoms;

            denoms = tmp;
            bot = tmp;
            top = tmp;
            numes = tmp;
            for (i = 0; i < n; i++)
            {
                if (System.Math.Abs(ui[i]) < 1.0)
                {
                    numes += System.Math.Pow((xx[i] - location), 2.0) *
                        System.Math.Pow((1 - ui[i] * ui[i]), 4.0);

                    denoms += (1 - ui[i] * ui[i]) * (1 - 5.0 * ui[i] * ui[i]);
                }
                if (System.Math.Abs(u[i]) < 1.0)
                {
                    top += (xx[i] - location) * System.Math.Pow((1 - u[i] * u[i]), 2.0);
                    bot += System.Math.Pow((1 - u[i] * u[i]), 2.0);
                }
            }

            // This first step is the same as in _Tukey_Biweight: median plus Σtop/Σbot, then the
            // biweight scale formula with n/sqrt(n-1).
            init_location = location + (top / bot);
            init_scale = n / System.Math.Sqrt((double)(n - 1)) * System.Math.Sqrt(numes) / System.Math.Abs(denoms);

            double tempLocation = init_location;
            double tempLocationOld;
            double tempScale = init_scale;

            its = 0;
            do
            {
                tempLocationOld = tempLocation;

                for (i = 0; i < n; i++)
                {
                    // The loop windows stay scaled by the raw MAD (Scale) each pass. tempScale is
                    // reported but not fed back.
                    u[i] = (xx[i] - tempLocation) / (c * Scale);
                    ui[i] = (xx[i] - tempLocation) / (s * Scale);
                }

                tmp = 0.0;

                denoms = tmp;
                bot = tmp;
                top = tmp;
                numes = tmp;
                for (i = 0; i < n; i++)
                {
                    if (System.Math.Abs(ui[i]) < 1.0)
                    {
                        numes += System.Math.Pow((xx[i] - tempLocation), 2.0) *
                            System.Math.Pow((1 - ui[i] * ui[i]), 4.0);

                        denoms += (1 - ui[i] * ui[i]) * (1 - 5.0 * ui[i] * ui[i]);
                    }
                    if (System.Math.Abs(u[i]) < 1.0)
                    {
                        top += (xx[i] - tempLocation) * System.Math.Pow((1 - u[i] * u[i]), 2.0);
                        bot += System.Math.Pow((1 - u[i] * u[i]), 2.0);
                    }
                }

                // The update adds top/34.0, while the stop test uses top/bot.
                tempLocation = tempLocationOld + top / 34.0;

                tempScale = n / System.Math.Sqrt((double)(n - 1)) * System.Math.Sqrt(numes) / System.Math.Abs(denoms);

                bw_location = tempLocation;
                bw_scale = tempScale;

            } while (its++ < NumbIter && System.Math.Abs(top / bot) > 1.0E-06);
        }

        /// <summary>
        /// Calculates the (n-1)-percent one-sided D2-Max value.
        /// </summary>
        /// <param name="wsum">Number of observations in the investigator's dataset.</param>
        /// <param name="ConfCoef">The confidence coefficient for the constructed interval.</param>
        /// <returns>The (n-1)-percent one-sided D2-Max value.</returns>
        public static double calc_One_Sided_D2Max(double wsum, double ConfCoef)
        {

            double alpha;
            double p;
            double q;

            double t1;
            double t2;

            // With fewer than about 2.5 effective points, q = (wsum-2)/2 is at or near zero and
            // the Beta quantile is undefined. NaN is returned, and callers' sqrt keeps it NaN.
            if (wsum < 2.5)
                return double.NaN;

            // The one-sided form doubles the tail. Example: ConfCoef 0.95 gives alpha 0.10.
            alpha =
                (2.0 * (1.0 - ConfCoef));

            p =
                0.5;

            q =
                (wsum - 2.0) / 2.0;

            t1 =
                (wsum - 1.0) *
                (wsum - 1.0);

            // The Beta quantile is taken at (wsum-alpha)/wsum. Example: wsum 20, alpha 0.10 gives
            // 0.995.
            t2 =
                (wsum - alpha) / wsum;

            // The result is (wsum-1)²·Beta⁻¹(t2; 0.5, (wsum-2)/2)/wsum, a squared distance.
            // Callers take sqrt to get a multiplier of the sd. Example: wsum 10, ConfCoef 0.95
            // gives t1 = 81, t2 = 0.995 and q = 4.
            return
                t1 * ScoutLib.Calc.InverseCumulativeBeta(t2, p, q) / wsum;
        }

        /// <summary>
        /// Calculates the two-sided D2-Max value.
        /// </summary>
        /// <param name="wsum">Number of observations in the investigator's dataset.</param>
        /// <param name="ConfCoef">The confidence coefficient for the constructed interval.</param>
        /// <returns>Two-sided (n-1)-percent D2-Max value.</returns>
        private static double calc_Two_Sided_D2Max(double wsum, double ConfCoef)
        {

            double alpha;
            double p;
            double q;
            double t1;
            double t2;

            // Returns NaN when wsum < 2.5, for the same reason as the one-sided form.
            if (wsum < 2.5)
                return double.NaN;

            // The two-sided form uses the plain 1-ConfCoef. Example: ConfCoef 0.95 gives alpha
            // 0.05 and t2 = (10-0.05)/10 = 0.995 for wsum 10.
            alpha =
                 (1.0 - ConfCoef);

            p =
                0.5;

            q =
                (wsum - 2.0) / 2.0;

            t1 =
                (wsum - 1.0) *
                (wsum - 1.0);

            t2 =
                (wsum - alpha) / wsum;

            return
                t1 * ScoutLib.Calc.InverseCumulativeBeta(t2, p, q) / wsum;
        }

        /// <summary>
        /// Routine to calculate the D0-cutoff to use when determining individual observation intervals.
        /// </summary>
        /// <param name="Beta_Flag">True if the Beta distribution will be used to get the quantile.</param>
        /// <param name="wsum">Number of points in the data distribution.</param>
        /// <param name="ConfCoef">Confidence coefficient to use for the calculation.</param>
        /// <returns>The D0-Cutoff value.</returns>
        private static double calc_D0Cut(bool Beta_Flag, double wsum, double ConfCoef)
        {
            double p, q;

            // A small effective size gives NaN rather than a Beta call with q ≤ 0.25.
            if (wsum < 2.5)
                return double.NaN;

            if (Beta_Flag)
            {
                p = 0.5;
                q = (wsum - 2.0) / 2.0;
                // The Beta route scales the quantile by (wsum-1)²/wsum, the same scaling as D2Max.
                // Example: wsum 10 gives factor 8.1.
                return (wsum - 1.0) * (wsum - 1.0) * ScoutLib.Calc.InverseBeta(ConfCoef, p, q) / wsum;
            }
            else { return ScoutLib.Calc.InverseChi(1.0 - ConfCoef, 1.0); }

        }

        /// <summary>
        /// Core routine for calculation the Robust results using the input data.
        /// </summary>
        /// <param name="n">Number of observations.</param>
        /// <param name="NumbIter">Number of iterations to use in the calculation,</param>
        /// <param name="MuSd_Flag">True if the initial locatio and scale values will be the mean and stdv respectively</param>
        /// <param name="Beta_Flag">True if the D0-cutoff value will be calculated using the Beta distribution.</param>
        /// <param name="Alpha">The quantile parameter for the D0-cutoff.</param>
        /// <param name="data">The Data vector for the interval calculation.</param>
        /// <param name="init_location">The initial location parameter.</param>
        /// <param name="init_scale">The initial scale parameter.</param>
        /// <param name="fin_mean">The final mean estimate.</param>
        /// <param name="fin_stdv">The final standard deviation estimate.</param>
        /// <param name="wsum">The sum of the weights calculated in the routine.</param>
        public static void PROP_Results(int n, int NumbIter, bool MuSd_Flag, bool Beta_Flag, double Alpha, double[] data,
            out double init_location, out double init_scale,
            out double wsum, out double fin_mean, out double fin_stdv)
        {
            int its = 0;
            double d0cut;
            double wav, wsd;
            double[] dm, wgt;

            // Get the initial values.
            if (MuSd_Flag) dm = get_Mean_Stdv_Mahalanobis_Distances(n, data, out init_location, out init_scale);
            else dm = get_Median_MAD_Mahalanobis_Distances(n, data, out init_location, out init_scale);

            // Calculate the cutoff value.
            if (Beta_Flag) d0cut = ScoutLib.Calc.D0_Beta(n, 1, Alpha);
            else d0cut = ScoutLib.Calc.D0_Chi(n, 1, Alpha);

            // Iterate
            do
            {
                its++;
                // Same loop as Huber_Results; only the weight function differs. At least one pass
                // always runs.
                wgt = Mah.get_MD_PROP_Weights(n, d0cut, dm);
                wav = ScoutLib.Calc.Weighted_Mean(n, wgt, data);
                wsd = ScoutLib.Calc.Weighted_Stdv(n, wav, wgt, data);
                dm = get_Mahalanobis_Distances(n, wav, wsd, data);

            } while (its < NumbIter);

            fin_mean = wav;
            fin_stdv = wsd;
            // wsum is the effective sample size passed on to the t, D2 and K2 lookups.
            wsum = ScoutLib.Calc.Sum_Of_Weights(n, wgt);
        }

        #endregion
        #region Display Vectors and Valid Display Vectors

        /// <summary>
        /// Returns the interval display vector that will be used in the ICS display code.
        /// </summary>
        /// <param name="n">Number of observationsin the Data.</param>
        /// <param name="LowLimit">The interval's lower limit.</param>
        /// <param name="mean">The interval's mean estimates.</param>
        /// <param name="median">The interval's median estimate.</param>
        /// <param name="HighLimit">The interval's upper limit.</param>
        /// <param name="dataVector">Investigator's data on which the interval calculations are based.</param>
        /// <returns>A double precision vector of values for the ICS client to display on their plots.</returns>
        public static double[] get_Interval_Display_Vector(int n, double LowLimit, double mean,
            double median, double HighLimit, double[] dataVector)
        {
            // The first six slots are fixed: mean, low, high, median, min, max. Every out-of-range
            // value adds one slot. Example: n 5 with 2 below and 1 above gives length 9.
            int cnt = 6;
            int i;

            for (i = 0; i < n; i++)
            {
                if (dataVector[i] < LowLimit) { cnt++; }
                // A value cannot be both below and above unless LowLimit > HighLimit, so the count
                // and fill loops stay in step.
                if (dataVector[i] > HighLimit) { cnt++; }
            }

            double[] diVect = new double[cnt];

            diVect[0] = mean;
            diVect[1] = LowLimit;
            diVect[2] = HighLimit;
            diVect[3] = median;
            // calc_Minimum and calc_Maximum cover the whole data, including outliers.
            diVect[4] = ScoutLib.GStat.calc_Minimum(n, dataVector);
            diVect[5] = ScoutLib.GStat.calc_Maximum(n, dataVector);

            if (cnt > 6)
            {
                int it = 6;

                for (i = 0; i < n; i++)
                {
                    // Outliers follow in data order, not sorted. Values equal to a limit are kept
                    // out.
                    if (dataVector[i] < LowLimit) { diVect[it++] = dataVector[i]; }
                    else if (dataVector[i] > HighLimit) { diVect[it++] = dataVector[i]; }
                }
            }

            return diVect;
        }

        /// <summary>
        /// Returns the interval outlier vector that will be used in the ICS client code.
        /// </summary>
        /// <param name="n">Number of observations in the Data.</param>
        /// <param name="LowLimit">The interval's lower limit.</param>
        /// <param name="HighLimit">The interval's upper limit.</param>
        /// <param name="dataVector">Investigator's data on which the interval calculations are based.</param>
        public static string[] get_Interval_Outlier_Vector(int n, double LowLimit, double HighLimit, double[] dataVector)
        {
            // The same sizing as the display vector, so index k in both arrays refers to the same
            // item.
            int cnt = 6;
            int i;

            for (i = 0; i < n; i++)
            {
                if (dataVector[i] < LowLimit) { cnt++; }
                if (dataVector[i] > HighLimit) { cnt++; }
            }

            string[] dvOutlierVector = new string[cnt];

            // The six leading slots are blank so that the labels line up with the fixed summary
            // values.
            dvOutlierVector[0] = "";
            dvOutlierVector[1] = "";
            dvOutlierVector[2] = "";
            dvOutlierVector[3] = "";
            dvOutlierVector[4] = "";
            dvOutlierVector[5] = "";

            if (cnt > 6)
            {
                int it = 6;

                for (i = 0; i < n; i++)
                {
                    // The labels are 1-based observation numbers. Example: data index 0 becomes
                    // "1".
                    if (dataVector[i] < LowLimit) { dvOutlierVector[it++] = ((int)(i + 1)).ToString(); }
                    else if (dataVector[i] > HighLimit) { dvOutlierVector[it++] = ((int)(i + 1)).ToString(); }
                }
            }

            return dvOutlierVector;
        }

        /// <summary>
        /// Returns the confidence interval display vector that will be used in the ICS client code.
        /// </summary>
        /// <param name="n">Number of observations in the Data.</param>
        /// <param name="LowerConfidenceLimit">The interval's lower limit.</param>
        /// <param name="mean">The interval's mean estimates.</param>
        /// <param name="median">The interval's median estimate.</param>
        /// <param name="UpperConfidenceLimit">The interval's upper limit.</param>
        /// <param name="dataVector">Investigator's data on which the interval calculations are based.</param>
        public static double[] get_Confidence_Display_Interval_Vector(int n, double LowerConfidenceLimit, double mean,
            double median, double UpperConfidenceLimit, double[] dataVector)
        {
            int cnt = 6;
            double LowLimit;
            double HighLimit;
            int i;

            // The outlier cut here comes from the data's hinge limits, not from the confidence
            // limits. Narrow confidence bounds would otherwise flag most points.
            LowLimit
                = ScoutLib.GStat.calc_Lower_Hinge_Limit(n, dataVector);

            HighLimit
                = ScoutLib.GStat.calc_Upper_Hinge_Limit(n, dataVector);

            for (i = 0; i < n; i++)
            {
                if (dataVector[i] < LowLimit) { cnt++; }
                if (dataVector[i] > HighLimit) { cnt++; }
            }

            double[] diVect = new double[cnt];

            diVect[0] = mean;
            diVect[1] = LowerConfidenceLimit;
            diVect[2] = UpperConfidenceLimit;
            diVect[3] = median;
            diVect[4] = ScoutLib.GStat.calc_Minimum(n, dataVector);
            diVect[5] = ScoutLib.GStat.calc_Maximum(n, dataVector);

            if (cnt > 6)
            {
                int it = 6;

                for (i = 0; i < n; i++)
                {
                    if (dataVector[i] < LowLimit) { diVect[it++] = dataVector[i]; }
                    else if (dataVector[i] > HighLimit) { diVect[it++] = dataVector[i]; }
                }
            }
            return diVect;
        }

        /// <summary>
        /// Returns the confidence interval outlier vector for the client code.
        /// </summary>
        /// <param name="n">>Number of observations in the Data.</param>
        /// <param name="dataVector">Investigator's data on which the interval calculations are based.</param>
        public static string[] get_Confidence_Display_Outlier_Vector(int n,
            double[] dataVector)
        {
            int cnt = 6;
            int i;
            double LowLimit;
            double HighLimit;
            // Must use the same hinge limits as get_Confidence_Display_Interval_Vector so that the
            // labels match the plotted values.
            LowLimit = ScoutLib.GStat.calc_Lower_Hinge_Limit(n, dataVector);
            HighLimit = ScoutLib.GStat.calc_Upper_Hinge_Limit(n, dataVector);

            for (i = 0; i < n; i++)
            {
                if (dataVector[i] < LowLimit) { cnt++; }
                if (dataVector[i] > HighLimit) { cnt++; }
            }

            string[] dvOutlierVector = new string[cnt];

            dvOutlierVector[0] = "";
            dvOutlierVector[1] = "";
            dvOutlierVector[2] = "";
            dvOutlierVector[3] = "";
            dvOutlierVector[4] = "";
            dvOutlierVector[5] = "";

            if (cnt > 6)
            {
                int it = 6;

                for (i = 0; i < n; i++)
                {
                    if (dataVector[i] < LowLimit) { dvOutlierVector[it++] = ((int)(i + 1)).ToString(); }
                    else if (dataVector[i] > HighLimit) { dvOutlierVector[it++] = ((int)(i + 1)).ToString(); }
                }
            }
            return dvOutlierVector;
        }

        /// <summary>
        /// Determines if the input Display_Vector is valid
        /// </summary>
        /// <param name="Display_Vector">The display vector being evaluated.</param>
        /// <returns>True if the display vector is valid. Else false.</returns>
        public static bool Valid_Display_Vector(double[] Display_Vector)
        {
            // Only the first four entries (mean, low, high, median) are checked for NaN. Min, max
            // and outliers are not checked.
            if (Display_Vector.Length < 4) { return false;}

            for (int i = 0; i < 4; i++)
            {
                if (double.IsNaN(Display_Vector[i])) 
                { return false; }
            }
            return true;
        }
        #endregion

        #region KM Classical Intervals

        /// <summary>
        /// Calculates the statistics required for constructing Kaplan-Meier Classical Confidence intervals on the mean.
        /// </summary>
        /// <param name="n">Number of observations.</param>
        /// <param name="data">The Data vector for the interval calculation.</param>
        /// <param name="detects">The censored data vector containing 1's and 0's.</param>
        /// <param name="ConfCoef">Confidence coefficient for the interval.</param>
        /// <param name="mean">The mean of the Data vector.</param>
        /// <param name="median">The median of the Data vector.</param>
        /// <param name="stdv">The standard deviation of the Data vector.</param>
        /// <param name="mad6745">The normalized median of the absolute deviations from the median (MAD) of the Data vector.</param>
        /// <param name="sem">The standard error of the mean of the Data vector.</param>
        /// <param name="t_value">The t-cutoff value used in the interval calculation.</param>
        /// <param name="lcl">The lower confidence limit for the interval.</param>
        /// <param name="ucl">The upper confidence limit for the interval.</param>
        public static void Classical_KM_Confidence_Intervals(int n, double ConfCoef, double[] data, double[] detects,
            out double mean, out double median, out double stdv, out double mad6745,
            out double sem, out double t_value, out double lcl, out double ucl)
        {

            double var;
            // The two-sided lookup takes ConfCoef directly, as the classical routine does.
            t_value = ScoutLib.Calc.T_Cutoff_Two_Sided(n, ConfCoef);

            mean = ScoutLib.KM.calc_Kaplan_Meier_Mean(n, data, detects);
            var = ScoutLib.KM.calc_Kaplan_Meier_Variance(n, data, detects);
            stdv = ScoutLib.KM.calc_Kaplan_Meier_Standard_Deviation(var);
            // The median and MAD are computed on the raw values, with no regard to which are
            // non-detects.
            median = ScoutLib.GStat.calc_Median(n, data);
            mad6745 = ScoutLib.GStat.calc_MAD_6745(n, data);
            // The KM standard error comes from the KM routine, not from stdv/sqrt(n).
            sem = ScoutLib.KM.calc_Kaplan_Meier_SEM(n, data, detects);
            // The t limits get the KM variance and ConfCoef.
            lcl = ScoutLib.Conf.calc_Student_T_LCL(n, ConfCoef, mean, var);
            ucl = ScoutLib.Conf.calc_Student_T_UCL(n, ConfCoef, mean, var);
        }

        /// <summary>
        /// Calculates the statistics required for constructing Kaplan-Meier Classical prediction intervals on the mean.
        /// </summary>
        /// <param name="n">Number of observations.</param>
        /// <param name="next_k">Number of future means to predict based on sample mean and standard deviation.</param>
        /// <param name="data">The Data vector for the interval calculation.</param>
        /// <param name="detects">The censored data vector containing 1's and 0's.</param>
        /// <param name="ConfCoef">Confidence coefficient for the interval.</param>
        /// <param name="mean">The mean of the Data vector.</param>
        /// <param name="median">The median of the Data vector.</param>
        /// <param name="stdv">The standard deviation of the Data vector.</param>
        /// <param name="mad6745">The normalized median of the absolute deviations from the median (MAD) of the Data vector.</param>
        /// <param name="sem">The standard error of the mean of the Data vector.</param>
        /// <param name="t_value">The t-cutoff value used in the interval calculation.</param>
        /// <param name="lpl">The lower prediction limit for the interval.</param>
        /// <param name="upl">The upper prediction limit for the interval.</param>
        public static void Classical_KM_Prediction_Intervals(int n, int next_k, double ConfCoef, double[] data, double[] detects,
            out double mean, out double median, out double stdv, out double mad6745,
            out double sem, out double t_value, out double lpl, out double upl)
        {
            double var, wary;
            double alpha = 1.0 - (1.0 - ConfCoef) / 2.0;

            t_value = ScoutLib.Calc.T_Cutoff(n, next_k, alpha);

            mean = ScoutLib.KM.calc_Kaplan_Meier_Mean(n, data, detects);
            var = ScoutLib.KM.calc_Kaplan_Meier_Variance(n, data, detects);
            stdv = ScoutLib.KM.calc_Kaplan_Meier_Standard_Deviation(var);
            median = ScoutLib.GStat.calc_Median(n, data);
            mad6745 = ScoutLib.GStat.calc_MAD_6745(n, data);
            sem = ScoutLib.KM.calc_Kaplan_Meier_SEM(n, data, detects);
            // The spread is the KM sd times sqrt(1+1/n). Example: sd 3, n 8 gives 3·1.0607 ≈ 3.18.
            wary = stdv * System.Math.Sqrt(1.0 + 1.0 / ((double)n));

            if (next_k == 1)
            {
                lpl = mean - t_value * wary;
                upl = mean + t_value * wary;
            }
            else
            {
                //     Dixon and Massey (p. 118)

                lpl = mean - t_value * stdv * System.Math.Sqrt(1.0 + 1.0 / ((double)n));
                upl = mean + t_value * stdv * System.Math.Sqrt(1.0 + 1.0 / ((double)n));
            }
        }

        /// <summary>
        /// Calculates the statistics required for constructing Kaplan-Meier Classical Simultaneous intervals on the mean.
        /// </summary>
        /// <param name="n">Number of observations.</param>
        /// <param name="data">The Data vector for the interval calculation.</param>
        /// <param name="detects">The censored data vector containing 1's and 0's.</param>
        /// <param name="ConfCoef">Confidence coefficient for the interval.</param>
        /// <param name="mean">The mean of the Data vector.</param>
        /// <param name="median">The median of the Data vector.</param>
        /// <param name="stdv">The standard deviation of the Data vector.</param>
        /// <param name="mad6745">The normalized median of the absolute deviations from the median (MAD) of the Data vector.</param>
        /// <param name="d2max">The D2-cutoff value used in the interval calculation.</param>
        /// <param name="lsl">The lower simultaneous limit for the interval.</param>
        /// <param name="usl">The upper simultaneous limit for the interval.</param>
        public static void Classical_KM_Simultaneous_Intervals(int n, double ConfCoef, double[] data, double[] detects,
            out double mean, out double median, out double stdv, out double mad6745,
            out double d2max, out double lsl, out double usl)
        {
            mean = ScoutLib.KM.calc_Kaplan_Meier_Mean(n, data, detects);
            double var = ScoutLib.KM.calc_Kaplan_Meier_Variance(n, data, detects);
            stdv = ScoutLib.KM.calc_Kaplan_Meier_Standard_Deviation(var);
            median = ScoutLib.GStat.calc_Median(n, data);
            mad6745 = ScoutLib.GStat.calc_MAD_6745(n, data);
            // The D2 multiplier uses the full n, counting censored values.
            d2max = System.Math.Sqrt(ScoutLib.RobIntervals.calc_Two_Sided_D2Max(n, ConfCoef));
            lsl = mean - d2max * stdv;
            usl = mean + d2max * stdv;
        }

        /// <summary>
        /// Calculates the statistics required for constructing Kaplan-Meier Classical Tolerance intervals on the mean.
        /// </summary>
        /// <param name="n">Number of observations.</param>
        /// <param name="data">The Data vector for the interval calculation.</param>
        /// <param name="detects">The censored data vector containing 1's and 0's.</param>
        /// <param name="ConfCoef">Confidence coefficient for the interval.</param>
        /// <param name="Coverage">Coverage level for the distribution between the tolerance limits.</param>
        /// <param name="mean">The mean of the Data vector.</param>
        /// <param name="median">The median of the Data vector.</param>
        /// <param name="stdv">The standard deviation of the Data vector.</param>
        /// <param name="mad6745">The normalized median of the absolute deviations from the median (MAD) of the Data vector.</param>
        /// <param name="k2">K2 Factor value.</param>
        /// <param name="ltl">The lower tolerance limit for the interval.</param>
        /// <param name="utl">The upper tolerance limit for the interval.</param>
        public static void Classical_KM_Tolerance_Intervals(int n, double ConfCoef, double Coverage, double[] data, double[] detects,
            out double mean, out double median, out double stdv, out double mad6745,
            out double k2, out double ltl, out double utl)
        {
            mean = ScoutLib.KM.calc_Kaplan_Meier_Mean(n, data, detects);
            double var = ScoutLib.KM.calc_Kaplan_Meier_Variance(n, data, detects);
            stdv = ScoutLib.KM.calc_Kaplan_Meier_Standard_Deviation(var);
            median = ScoutLib.GStat.calc_Median(n, data);
            mad6745 = ScoutLib.GStat.calc_MAD_6745(n, data);
            // The integer K2 lookup uses the full n.
            k2 = Tol.calc_Tolerance_K2_Factor(n, Coverage, ConfCoef);
            ltl = mean - k2 * stdv;
            utl = mean + k2 * stdv;
        }

        /// <summary>
        /// Calculates the statistics required for constructing Kaplan-Meier Classical Individual observations intervals.
        /// </summary>
        /// <param name="n">Number of observations.</param>
        /// <param name="Class_Beta">getting the distribution-free Beta quantiles (true), else using chi-square quantiles.</param>
        /// <param name="data">The Data vector for the interval calculation.</param>
        /// <param name="detects">The censored data vector containing 1's and 0's.</param>
        /// <param name="ConfCoef">Confidence coefficient for the interval.</param>
        /// <param name="mean">The mean of the Data vector.</param>
        /// <param name="median">The median of the Data vector.</param>
        /// <param name="stdv">The standard deviation of the Data vector.</param>
        /// <param name="mad6745">The normalized median of the absolute deviations from the median (MAD) of the Data vector.</param>
        /// <param name="d0cut">The D0-cutoff value used in the interval calculation.</param>
        /// <param name="lil">The lower indiviudal limit for the interval.</param>
        /// <param name="uil">The upper individual limit for the interval.</param>
        public static void Classical_KM_Individual_Intervals(int n, bool Class_Beta, double ConfCoef, double[] data, double[] detects,
            out double mean, out double median, out double stdv, out double mad6745,
            out double d0cut, out double lil, out double uil)
        {
            mean = ScoutLib.KM.calc_Kaplan_Meier_Mean(n, data, detects);
            double var = ScoutLib.KM.calc_Kaplan_Meier_Variance(n, data, detects);
            stdv = ScoutLib.KM.calc_Kaplan_Meier_Standard_Deviation(var);
            median = ScoutLib.GStat.calc_Median(n, data);
            mad6745 = ScoutLib.GStat.calc_MAD_6745(n, data);
            // The D0 cutoff uses n, and Class_Beta chooses Beta or chi-square.
            d0cut = System.Math.Sqrt(ScoutLib.RobIntervals.calc_D0Cut(Class_Beta, n, ConfCoef));
            lil = mean - d0cut * stdv;
            uil = mean + d0cut * stdv;
        }

        /// <summary>
        /// One-sided KM upper prediction limit. The t cutoff takes ConfCoef directly, with no
        /// two-sided halving.
        /// </summary>
        public static void Classical_KM_Prediction_Upper_Limit(int n, int next_k, double ConfCoef, double[] data, double[] detects,
             out double mean, out double median, out double stdv, out double mad6745,
             out double sem, out double t_value, out double upl)
        {
            double var, wary;

            t_value = ScoutLib.Calc.T_Cutoff(n, next_k, ConfCoef);

            mean = ScoutLib.KM.calc_Kaplan_Meier_Mean(n, data, detects);
            var = ScoutLib.KM.calc_Kaplan_Meier_Variance(n, data, detects);
            stdv = ScoutLib.KM.calc_Kaplan_Meier_Standard_Deviation(var);
            median = ScoutLib.GStat.calc_Median(n, data);
            mad6745 = ScoutLib.GStat.calc_MAD_6745(n, data);
            sem = ScoutLib.KM.calc_Kaplan_Meier_SEM(n, data, detects);
            // With an int n, 1.0/n is floating-point division because of the 1.0 literal.
            wary = stdv * Math.Sqrt(1.0 + 1.0 / n);

            if (next_k == 1)
            { upl = mean + t_value * wary; }
            else
            {
                //     Dixon and Massey (p. 118)
                upl = mean + t_value * stdv * Math.Sqrt(1.0 + 1.0 / ((double)n));
            }
        }

        /// <summary>
        /// One-sided KM upper confidence limit built from the KM mean and variance.
        /// </summary>
        public static void Classical_KM_Confidence_Upper_Limit(int n, double ConfCoef, double[] data, double[] detects,
             out double mean, out double median, out double stdv, out double mad6745,
             out double sem, out double t_value, out double ucl)
        {
            double var;
            // Uses the two-sided lookup with ConfCoef, while the UCL call gets ConfCoef.
            t_value = ScoutLib.Calc.T_Cutoff_Two_Sided(n, ConfCoef);
            mean = ScoutLib.KM.calc_Kaplan_Meier_Mean(n, data, detects);
            var = ScoutLib.KM.calc_Kaplan_Meier_Variance(n, data, detects);
            stdv = ScoutLib.KM.calc_Kaplan_Meier_Standard_Deviation(var);
            median = ScoutLib.GStat.calc_Median(n, data);
            mad6745 = ScoutLib.GStat.calc_MAD_6745(n, data);
            sem = ScoutLib.KM.calc_Kaplan_Meier_SEM(n, data, detects);
            ucl = ScoutLib.Conf.calc_Student_T_UCL(n, ConfCoef, mean, var);
        }

        /// <summary>
        /// The one-sided D2 uses a doubled tail, 2·(1-ConfCoef).
        /// </summary>
        public static void Classical_KM_Simultaneous_Upper_Limit(int n, double ConfCoef, double[] data, double[] detects,
            out double mean, out double median, out double stdv, out double mad6745,
            out double d2max, out double usl)
        {
            mean = ScoutLib.KM.calc_Kaplan_Meier_Mean(n, data, detects);
            double var = ScoutLib.KM.calc_Kaplan_Meier_Variance(n, data, detects);
            stdv = ScoutLib.KM.calc_Kaplan_Meier_Standard_Deviation(var);
            median = ScoutLib.GStat.calc_Median(n, data);
            mad6745 = ScoutLib.GStat.calc_MAD_6745(n, data);
            // Returns NaN for n < 2.5 via calc_One_Sided_D2Max.
            d2max = System.Math.Sqrt(ScoutLib.RobIntervals.calc_One_Sided_D2Max(n, ConfCoef));
            usl = mean + d2max * stdv;
        }

        /// <summary>
        /// One-sided KM upper tolerance limit.
        /// </summary>
        public static void Classical_KM_Tolerance_Upper_Limit(int n, double ConfCoef, double Coverage, double[] data, double[] detects,
            out double mean, out double median, out double stdv, out double mad6745,
            out double k2, out double utl)
        {
            mean = ScoutLib.KM.calc_Kaplan_Meier_Mean(n, data, detects);
            double var = ScoutLib.KM.calc_Kaplan_Meier_Variance(n, data, detects);
            stdv = ScoutLib.KM.calc_Kaplan_Meier_Standard_Deviation(var);
            median = ScoutLib.GStat.calc_Median(n, data);
            mad6745 = ScoutLib.GStat.calc_MAD_6745(n, data);
            // A one-sided K factor is used here, not the two-sided K2.
            k2 = ScoutLib.Tol.calc_Tolerance_K_Factor(n, Coverage, ConfCoef);
            utl = mean + k2 * stdv;
        }

        /// <summary>
        /// One-sided KM upper individual limit, using the same D0 cutoff as the two-sided form.
        /// </summary>
        public static void Classical_KM_Individual_Upper_Limit(int n, bool Class_Beta, double ConfCoef, double[] data, double[] detects,
            out double mean, out double median, out double stdv, out double mad6745,
            out double d0cut, out double uil)
        {
            mean = ScoutLib.KM.calc_Kaplan_Meier_Mean(n, data, detects);
            double var = ScoutLib.KM.calc_Kaplan_Meier_Variance(n, data, detects);
            stdv = ScoutLib.KM.calc_Kaplan_Meier_Standard_Deviation(var);
            median = ScoutLib.GStat.calc_Median(n, data);
            mad6745 = ScoutLib.GStat.calc_MAD_6745(n, data);
            d0cut = System.Math.Sqrt(ScoutLib.RobIntervals.calc_D0Cut(Class_Beta, n, ConfCoef));
            uil = mean + d0cut * stdv;
        }
        #endregion
    }
}
