/*
 * Turns a log-scale mean and variance into lognormal summary values, and estimates the mean and
 * standard deviation of samples that mix detected and non-detected values. The data-driven
 * estimators take NDStat's rightmost uncensored values as the observed set and seed a root search
 * from the private calc_MMLE_Mean and calc_MMLE_Stdv helpers. They refine that root by Newton
 * steps, fall back to bisection when needed, and convert the root back to the data scale.
 * get_Suspect_MLE_String runs that mean estimate after a chain of sample checks and reports the
 * first failing check as a message.
 */
namespace ScoutLib
{
  using System;

  public class MLE
  {
    /// <summary>
    /// Lognormal mean exp(meanx + varx/2); meanx = 1 and varx = 0.5 give exp(1.25), about 3.49.
    /// </summary>
    public static double calc_MLE_Mean(double meanx, double varx)
    {
      if (double.IsNaN(meanx))
      {
        return double.NaN;
      }

      if (double.IsNaN(varx))
      {
        return double.NaN;
      }

      return Math.Exp(meanx + (varx / 2.0));
    }

    /// <summary>
    /// With meanx = 0 and varx = ln 2 the two factors under the root are 2 and 1, so the result is
    /// sqrt(2), about 1.414.
    /// </summary>
    public static double calc_MLE_Stdv(double meanx, double varx)
    {
      if (double.IsNaN(meanx))
      {
        return double.NaN;
      }

      if (double.IsNaN(varx))
      {
        return double.NaN;
      }

      return Math.Sqrt(Math.Exp((2.0 * meanx) + varx) * (Math.Exp(varx) - 1.0));
    }

    /// <summary>
    /// Any varx at or below zero makes exp(varx) &lt;= 1 and returns the marker -1.0 in place of a
    /// square root; varx = ln 2 gives 1.
    /// </summary>
    public static double calc_MLE_CV(double varx)
    {
      if (double.IsNaN(varx))
      {
        return double.NaN;
      }

      if (Math.Exp(varx) <= 1.0)
      {
        return -1.0;
      }

      return Math.Sqrt(Math.Exp(varx) - 1.0);
    }

    public static double calc_MLE_Median(double meanx)
    {
      if (double.IsNaN(meanx))
      {
        return double.NaN;
      }

      return Math.Exp(meanx);
    }

    /// <summary>
    /// The result is cv^3 + 3*cv, so varx = ln 2 gives cv = 1 and skewness 4. A varx at or below
    /// zero, or a NaN varx, fails the exp test and returns 0.0.
    /// </summary>
    public static double calc_MLE_Skewness(double varx)
    {
      double MLE_cv = 0.0;
      double skew = 0.0;

      MLE_cv = calc_MLE_CV(varx);

      if (Math.Exp(varx) > 1.0)
      {
        skew = Math.Pow(MLE_cv, 3.0) + (3.0 * MLE_cv);
      }

      return skew;
    }

    /// <summary>
    /// percent must lie strictly inside (0, 100); 95 becomes wp = 0.05 before Calc.Normal_Quantile,
    /// and the z it returns scales stdx on the log scale.
    /// </summary>
    public static double calc_MLE_Quantile(double percent, double meanx, double stdx)
    {
      if (double.IsNaN(percent))
      {
        return double.NaN;
      }

      if (double.IsNaN(meanx))
      {
        return double.NaN;
      }

      if (double.IsNaN(meanx))
      {
        return double.NaN;
      }

      if ((percent <= 0) || (percent >= 100))
      {
        return double.NaN;
      }

      double wp = 1.0 - (percent / 100.0);
      double z_center = Calc.Normal_Quantile(wp);

      return Math.Exp(meanx + (z_center * stdx));
    }

    /// <summary>
    /// With nondetects the result is xbar - L*(xbar - c). Here xbar is the mean of the observed
    /// set, c is sort_data[j - 1] with j the count outside that set, and L is derived from the root
    /// z of l1p(z) = 0.
    /// </summary>
    public static double calc_MLE_Mean(int n, double[] data, double[] detects)
    {
      int i, j;
      int obsnum = 0;   // number of observations
      double sq2pi = Math.Sqrt(2.0 * Math.PI);
      double new_mean, new_stdv, new_z, new_uzp, new_l1p;
      double new_dl1p = 0.0000001;
      double new_d2l1p = 0;
      double spn = 0;    // sum product new_l1p
      double new_l2p = 0;
      double new_sp = 0;    // sum product
      double new_phiz = 0;
      double epsr, phicap, fz, w, mustar, nonobs_mean, xnstar, ratio, xmustar;
      double[] new_sort_data;
      double[] sort_data = new double[n];
      double[] sort_defected = new double[n];

      if (NDStat.get_Nondetect_Count(n, detects) == 0)
      {
        nonobs_mean = GStat.calc_Mean(n, data);
        return nonobs_mean;
      }

      for (i = 0; i < n; i++)
      {
        if (double.IsNaN(data[i]))
        {
          return double.NaN;
        }

        sort_data[i] = data[i];

        if (double.IsNaN(detects[i]))
        {
          return double.NaN;
        }

        sort_defected[i] = detects[i];
      }

      // Later steps read sort_data by position, so this sort must come before the index j - 1
      // below; the observed set itself is taken from the unsorted arrays.
      Sort.dualsort(0, n - 1, sort_data, sort_defected);

      new_sort_data = NDStat.get_Rightmost_Uncensored_Array(n, data, detects);

      if ((new_sort_data == null) || (new_sort_data.Length < 2))
      {
        return double.NaN;
      }

      obsnum = new_sort_data.GetLength(0);

      nonobs_mean = GStat.calc_Mean(obsnum, new_sort_data);

      if (double.IsNaN(nonobs_mean))
      {
        return double.NaN;
      }

      double nonobs_vari = GStat.calc_Biased_Variance(obsnum, nonobs_mean, new_sort_data);

      if (double.IsNaN(nonobs_vari))
      {
        return double.NaN;
      }

      // The MMLE helpers turn the observed mean and variance into the starting mean and standard
      // deviation from which the first z is formed.
      j = n - obsnum;
      new_mean = calc_MMLE_Mean(n, j, nonobs_mean, nonobs_vari, sort_data, sort_defected);
      new_stdv = calc_MMLE_Stdv(n, j, nonobs_mean, nonobs_vari, sort_data, sort_defected);

      // Work continues on negated values, so mustar - nonobs_mean equals xbar - c and w =
      // s^2/(xbar - c)^2; xbar = 5, s^2 = 4 and c = 1 give w = 0.25.
      nonobs_mean = -nonobs_mean;
      new_uzp = sort_data[j - 1];
      mustar = -new_uzp;
      // fz = j/n and phicap = fz/(1 - fz); n = 10 and j = 3 give 0.3 and about 0.4286.
      fz = (double)j / (double)n;
      phicap = fz / (1.0 - fz);    // ********  phi* = phicap
      new_z = (mustar + new_mean) / new_stdv;
      w = nonobs_vari / Math.Pow(mustar - nonobs_mean, 2.0);

      // Takes at most 100 Newton steps of size l1p/d2l1p, with phiz the standard normal density,
      // epsr = Calc.Normal_CDF(-z) and spn = phicap*phiz/epsr. A NaN z is reset to 1e-12 so the
      // iteration can go on.
      for (i = 0; i < 100; i++)
      {
        if (double.IsNaN(new_z))
        {
          new_z = 0.000000000001;
        }

        new_phiz = (Math.Exp(-(new_z * new_z) / 2.0)) / sq2pi;
        epsr = Calc.Normal_CDF(-new_z);
        spn = (phicap * new_phiz) / epsr;
        new_sp = spn * ((new_phiz / epsr) - new_z);
        new_l1p = ((1.0 - (spn * (spn + new_z))) / Math.Pow((spn + new_z), 2.0)) - w;
        new_d2l1p = ((spn * (spn + new_z)) - (new_sp * (((new_z * (spn + new_z)) + 2.0))) - 2.0) / Math.Pow((spn + new_z), 3.0);
        new_dl1p = new_l1p / new_d2l1p;
        new_z -= new_dl1p;

        if (Math.Abs(new_dl1p) < 0.000001)
        {
          break;
        }
      }

      // A last step of 1e-5 or more sends the search to bisection on [z - 1, z + 1] around the
      // starting z. This test is looser than the loop's 1e-6, so a run that ends with a step
      // between the two is kept.
      if (Math.Abs(new_dl1p) >= 0.00001)
      {
        new_z = (new_mean - new_uzp) / new_stdv;
        xnstar = new_z + 1.0;
        xmustar = new_z - 1.0;
        ratio = 0.0;

        // An l1p <= 0 moves the upper end xnstar down; otherwise the lower end xmustar moves up.
        // The loop runs at most 50 halvings and stops once the width falls below 1e-8.
        for (i = 1; i <= 50; i++)
        {
          new_z = (xnstar + xmustar) / 2.0;

          if (double.IsNaN(new_z))
          {
            new_z = 0.000000000001;
          }

          new_phiz = (Math.Exp(-(new_z * new_z) / 2.0)) / sq2pi;
          epsr = Calc.Normal_CDF(-new_z);
          spn = (phicap * new_phiz) / epsr;
          new_l1p = ((1.0 - (spn * (spn + new_z))) / Math.Pow((spn + new_z), 2.0)) - w;

          if (new_l1p <= 0)
          {
            xnstar = new_z;
          }
          else
          {
            xmustar = new_z;
          }

          ratio = Math.Abs(xnstar - xmustar);

          if (ratio < 0.00000001)
          {
            break;
          }
        }
      }

      new_phiz = (Math.Exp(-(new_z * new_z) / 2.0)) / sq2pi;

      if (double.IsNaN(new_z))
      {
        new_z = -0.000000000001;
      }

      epsr = Calc.Normal_CDF(-new_z);
      spn = (phicap * new_phiz) / epsr;
      // With L = spn/(spn + z) the return value is xbar - L*(xbar - c) on the original scale; xbar
      // = 5, c = 1 and L = 0.2 give 4.2.
      new_l2p = spn / (spn + new_z);

      return -(nonobs_mean + (new_l2p * (mustar - nonobs_mean)));
    }   // *****  End calc_MLE_Mean  *****

    /// <summary>
    /// Shares the setup and root search of the data-driven calc_MLE_Mean, but takes obsnum from
    /// PStat.calc_Number_Observations and stops bisection at a width of 1e-6. Without nondetects it
    /// returns the square root of GStat.calc_Variance of the data.
    /// </summary>
    public static double calc_MLE_Stdv(int n, double[] data, double[] detects)
    {
      int i, j;
      int obsnum = 0;   // number of observations
      double sq2pi = Math.Sqrt(2.0 * Math.PI);
      double new_mean, new_stdv, new_z, new_uzp, new_l1p;
      double new_dl1p = 0.0000001;
      double new_d2l1p = 0.0;
      double spn = 0.0;
      double new_l2p = 0.0;
      double new_sp = 0.0;    // sum product
      double new_phiz = 0.0;
      double epsr, phicap, fz, w, mustar, varstar, nonobs_mean, xnstar, sigstar, ratio, xmustar, nonobs_vari, nonobs_var;
      double[] new_sort_data;
      double[] sort_data = new double[n];
      double[] sort_defected = new double[n];

      if (NDStat.get_Nondetect_Count(n, detects) == 0)
      {
        nonobs_var = GStat.calc_Variance(n, data);

        if (double.IsNaN(nonobs_var))
        {
          return double.NaN;
        }

        return Math.Sqrt(nonobs_var);
      }

      for (i = 0; i < n; i++)
      {
        if (double.IsNaN(data[i]))
        {
          return double.NaN;
        }

        sort_data[i] = data[i];

        if (double.IsNaN(detects[i]))
        {
          return double.NaN;
        }

        sort_defected[i] = detects[i];
      }

      Sort.dualsort(0, n - 1, sort_data, sort_defected);

      new_sort_data = NDStat.get_Rightmost_Uncensored_Array(n, data, detects);

      if ((new_sort_data == null) || (new_sort_data.Length < 2))
      {
        return double.NaN;
      }

      obsnum = PStat.calc_Number_Observations(new_sort_data);
      nonobs_mean = GStat.calc_Mean(obsnum, new_sort_data);
      nonobs_vari = GStat.calc_Biased_Variance(obsnum, nonobs_mean, new_sort_data);
      j = n - obsnum;

      new_mean = calc_MMLE_Mean(n, j, nonobs_mean, nonobs_vari, sort_data, sort_defected);
      new_stdv = calc_MMLE_Stdv(n, j, nonobs_mean, nonobs_vari, sort_data, sort_defected);

      nonobs_mean = -nonobs_mean;
      new_uzp = sort_data[j - 1];
      mustar = -new_uzp;
      fz = (double)j / (double)n;
      phicap = fz / (1.0 - fz);    // ********  phi* = phicap
      new_z = (mustar + new_mean) / new_stdv;
      w = nonobs_vari / Math.Pow(mustar - nonobs_mean, 2.0);

      for (i = 0; i < 100; i++)
      {
        if (double.IsNaN(new_z))
        {
          new_z = 0.000000000001;
        }

        new_phiz = (Math.Exp(-(new_z * new_z) / 2.0)) / sq2pi;
        epsr = Calc.Normal_CDF(-new_z);
        spn = (phicap * new_phiz) / epsr;
        new_sp = spn * ((new_phiz / epsr) - new_z);
        new_l1p = ((1.0 - (spn * (spn + new_z))) / Math.Pow((spn + new_z), 2.0)) - w;
        new_d2l1p = ((spn * (spn + new_z)) - (new_sp * (((new_z * (spn + new_z)) + 2.0))) - 2.0) / Math.Pow((spn + new_z), 3.0);
        new_dl1p = new_l1p / new_d2l1p;
        new_z -= new_dl1p;

        if (Math.Abs(new_dl1p) < 0.000001)
        {
            break;
        }
      }

      if (Math.Abs(new_dl1p) >= 0.00001)
      {
        new_z = (new_mean - new_uzp) / new_stdv;
        xnstar = new_z + 1.0;
        xmustar = new_z - 1.0;
        ratio = 0.0;

        for (i = 1; i <= 50; i++)
        {
          new_z = (xnstar + xmustar) / 2.0;

          if (double.IsNaN(new_z))
          {
            new_z = 0.000000000001;
          }

          new_phiz = (Math.Exp(-(new_z * new_z) / 2.0)) / sq2pi;
          epsr = Calc.Normal_CDF(-new_z);
          spn = (phicap * new_phiz) / epsr;
          new_l1p = ((1.0 - (spn * (spn + new_z))) / Math.Pow((spn + new_z), 2.0)) - w;

          if (new_l1p <= 0)
          {
            xnstar = new_z;
          }
          else
          {
             xmustar = new_z;
          }

          ratio = Math.Abs(xnstar - xmustar);

          if (ratio < 0.000001)
          {
            break;
          }
        }
      }

      new_phiz = (Math.Exp(-(new_z * new_z) / 2.0)) / sq2pi;

      if (double.IsNaN(new_z))
      {
        new_z = 0.000000000001;
      }

      epsr = Calc.Normal_CDF(-new_z);
      spn = (phicap * new_phiz) / epsr;
      new_l2p = spn / (spn + new_z);
      // The variance is s^2 + L*(xbar - c)^2, floored at s^2 in case L is negative. For example,
      // s^2 = 4, L = 0.2 and xbar - c = 4 give 7.2, so about 2.683.
      sigstar = new_l2p * Math.Pow(mustar - nonobs_mean, 2.0);
      varstar = nonobs_vari + sigstar;

      if (varstar <= nonobs_vari)
      {
        varstar = nonobs_vari;
      }

      varstar = Math.Sqrt(varstar);

      return varstar;
    }   // *****  End calc_MLE_Stdv  *****

    /// <summary>
    /// k counts the values below the observed set and j = n - k. On negated values ratio is (xbar -
    /// x_k)/(x_last - x_k) and step_dz is s^2/(x_last - x_k)^2, with x_k = ordered_data[k] and
    /// x_last the final sorted value. Equal x_k and x_last make both divisions by zero.
    /// </summary>
    private static double calc_MMLE_Mean(int n, int k, double obs_mean, double obs_vari, double[] ordered_data, double[] ordered_detects)
    {
      int j = n - k;
      double sqrt_2_Pi = Math.Sqrt(2.0 * Math.PI);

      obs_mean = -obs_mean;
      double mu_star = -ordered_data[n - 1];
      double sigma_star = -ordered_data[k];

      double z, prob_term1, prob_term1_star, prob_term1_star_dz, left_deriv, left_term1, left_term2, ratio, step_dz;

		  // trun = k/n is kept inside (0, 1), so 1 - trun never reaches 0 or 1 and trun is never a
		  // zero divisor.
		  double trun = (double)k/(double)n;
      // prob_term1 and left_deriv stay zero, so the formulas below reduce to ratio, step_dz and
      // the two star terms.
      prob_term1 = prob_term1_star_dz = 0d;
      left_deriv = prob_term1_star = 0d;

      ratio = ((sigma_star - obs_mean) / (sigma_star - mu_star));

      step_dz = (obs_vari / (Math.Pow((sigma_star - mu_star), 2.0)));

      if (trun <= 0) 
      {
        trun = 1.0e-12;
      }

      if (trun >= 1)
      {
        trun = 0.999999999999;
      }

			z = Calc.Normal_CDF_Inverse(1.0 - trun);
			prob_term1_star_dz = -(Math.Exp(-(z*z)/2.0)/sqrt_2_Pi)*((z - (Math.Exp(-(z*z)/2.0)/sqrt_2_Pi)/trun)/trun);
			prob_term1_star = (Math.Exp(-(z*z)/2.0)/sqrt_2_Pi)/trun - prob_term1_star_dz*z;
      // Both star terms are scaled by trun*n/j, which is k/j; n = 10 and k = 3 give 3/7.
      prob_term1_star = prob_term1_star * (trun * n) / j;
      prob_term1_star_dz = prob_term1_star_dz * (trun * n) / j;

      left_term1 = (left_deriv + (ratio - prob_term1) * (prob_term1_star - left_deriv) / (1.0 + prob_term1_star_dz - prob_term1)) / 2.0;
			left_term2 = step_dz + (Math.Pow(ratio, 2)) - prob_term1 - (Math.Pow((ratio - prob_term1), 2.0)) / (1.0 + prob_term1_star_dz - prob_term1);

			// termd and termD have the form of a quadratic's discriminant and root; a non-positive
			// termd falls back to s/(x_last - x_k).
			double termd = Math.Pow(left_term1, 2.0) + left_term2;
			double termD;

			if (termd <= 0) 
      {
        termD = (Math.Sqrt(obs_vari)) / (sigma_star - mu_star);
      }
      else
      {
        termD = left_term1 + Math.Sqrt(termd);
      }

			// p_j_star is a fraction of the span x_last - x_k; the mean moves sigma_star by that
			// fraction and then negates back.
			double p_j_star = (ratio - prob_term1) / (1 + prob_term1_star_dz - prob_term1) - (prob_term1_star - left_deriv) * termD / (1.0 + prob_term1_star_dz - prob_term1);
			double outvalue = -( sigma_star - (sigma_star - mu_star) * p_j_star);

			return outvalue;
    }

    /// <summary>
    /// Repeats calc_MMLE_Mean's setup line for line and returns termD scaled by the span x_last -
    /// x_k, so a change to the shared formulas belongs in both helpers.
    /// </summary>
    private static double calc_MMLE_Stdv(int n, int k, double obs_mean, double obs_vari, double[] ordered_data, double[] ordered_detects)
    {
      int j = n - k;
      double sqrt_2_Pi = Math.Sqrt(2.0 * Math.PI);

      obs_mean = -obs_mean;
      double mu_star = -ordered_data[n - 1];
      double sigma_star = -ordered_data[k];

      double z, prob_term1, prob_term1_star, prob_term1_star_dz, left_deriv, left_term1, left_term2, ratio, step_dz;

		  double trun = (double)k/(double)n;
      prob_term1 = prob_term1_star_dz = 0d;
      left_deriv = prob_term1_star = 0d;

      ratio = ((sigma_star - obs_mean) / (sigma_star - mu_star));

      step_dz = (obs_vari / (Math.Pow((sigma_star - mu_star), 2.0)));

      if (trun <= 0) 
      {
        trun = 1.0e-12;
      }

      if (trun >= 1)
      {
        trun = 0.999999999999;
      }

			z = Calc.Normal_CDF_Inverse(1.0 - trun);
			prob_term1_star_dz = -(Math.Exp(-(z*z)/2.0)/sqrt_2_Pi)*((z - (Math.Exp(-(z*z)/2.0)/sqrt_2_Pi)/trun)/trun);
			prob_term1_star = (Math.Exp(-(z*z)/2.0)/sqrt_2_Pi)/trun - prob_term1_star_dz*z;
      prob_term1_star = prob_term1_star * (trun * n) / j;
      prob_term1_star_dz = prob_term1_star_dz * (trun * n) / j;

      left_term1 = (left_deriv + (ratio - prob_term1) * (prob_term1_star - left_deriv) / (1.0 + prob_term1_star_dz - prob_term1)) / 2.0;
			left_term2 = step_dz + (Math.Pow(ratio, 2)) - prob_term1 - (Math.Pow((ratio - prob_term1), 2.0)) / (1.0 + prob_term1_star_dz - prob_term1);

			double termd = Math.Pow(left_term1, 2.0) + left_term2;
			double termD;

			if (termd <= 0) 
      {
        termD = (Math.Sqrt(obs_vari)) / (sigma_star - mu_star);
      }
      else
      {
        termD = left_term1 + Math.Sqrt(termd);
      }

      return termD * (sigma_star - mu_star);
    }

    /// <summary>
    /// A set mle_test reports either a negative mean or one above twice the observed mean, told
    /// apart only by the sign of mle_mean; NaN is checked first.
    /// </summary>
    public static string get_Suspect_MLE_String(bool mle_test, double mle_mean)
    {
      if (double.IsNaN(mle_mean))
      {
        return "MLE method failed to converge properly";
      }

      if (mle_test)
      {
        if (mle_mean < 0)
        {
          return "MLE yields a negative mean";
        }
        else
        {
          return "MLE mean exceeds twice the mean of observed data";
        }
      }
      else
      {
        return "MLE appeared to converge properly";
      }
    }

    /// <summary>
    /// Checks run in order and the first hit wins. The share test uses (n - rightcnt)/n: n = 10
    /// with rightcnt = 6 gives 0.4 and continues, while rightcnt = 5 gives 0.5 and stops. The full
    /// calc_MLE_Mean runs only after the cheaper checks pass.
    /// </summary>
    public static string get_Suspect_MLE_String(int n, double[] data, double[] detects)
    {
      double new_mean, mle_mean;
      double[] new_data;

      int rightcnt = NDStat.get_Rightmost_Uncensored_Count(n, data, detects);
      if (rightcnt < 3)
      {
        return "Too Few RightmostDetected values to derive MLE mean";
      }

      new_data = NDStat.get_Rightmost_Uncensored_Array(n, data, detects);

      if (new_data == null)
      {
        return "Unable to derive MLE mean";
      }

      if ((double)(n - rightcnt) / (double)n > 0.4)
      {
        return "More than 40% of the observations are treated as non-detects";
      }

      new_mean = GStat.calc_Mean(rightcnt, new_data);

      if (double.IsNaN(new_mean))
      {
        return "Unable to derive MLE mean";
      }

      mle_mean = calc_MLE_Mean(n, data, detects);

      if (double.IsNaN(mle_mean))
      {
        return "MLE method failed to converge properly";
      }

      if (mle_mean < 0)
      {
        return "MLE yields a negative mean";
      }

      if (mle_mean > 2.0 * new_mean)
      {
        return "MLE mean exceeds twice mean of observed data";
      }

      return "MLE appeared to converge properly";
    }
  }
}
