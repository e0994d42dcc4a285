/*
 * Computes upper prediction limits for one future value, for k future values or for their mean.
 * The parametric forms add a Calc cutoff times stdv times a width factor to a mean; log-scale
 * forms exponentiate that sum. Other forms use a Chebyshev cutoff, order statistics from ascending
 * data, a binomial search for an order or achieved confidence, bootstrap-t resampling, or
 * Kaplan–Meier estimates. Several return NaN, or −1 for the integer order, when an input or
 * intermediate statistic is invalid.
 */
using System;

namespace ScoutLib
{
	///<summary>
	///Upper Prediction Limits.
	///</summary>
	public class UPL
	{
		/// <summary>
		/// The width factor √(1+1/n) covers one new value plus the error in the mean; for n=4 it is
		/// √1.25≈1.118.
		/// </summary>
		public static double calc_Normal_UPL(int n, double mean, double stdv, double ConfCoef)
		{
			double ts = 0;
			double ucut = 0;
		
			ts = Calc.T_Cutoff(n, ConfCoef);
			if(double.IsNaN(ts)) { return double.NaN; }
		
			ucut = mean + ts * stdv * Math.Sqrt(1 + 1.0 / n);
			return(ucut);
		}
		
		/// <summary>
		/// meanx and stdvx are on the log scale, and Exp returns the limit in original units.
		/// </summary>
		public static double calc_Log_UPL(int n, double meanx, double stdvx, double ConfCoef)
		{
			double ts = 0;
			double upl = 0;
		
			ts = Calc.T_Cutoff(n, ConfCoef);
			if(double.IsNaN(ts)) { return double.NaN; }
		
			upl = Math.Exp(meanx + ts * stdvx * Math.Sqrt(1 + 1.0 / n));
			return(upl);
		}

		/// <summary>
		/// The mean and standard deviation are computed here from data, and a Chebyshev cutoff
		/// takes the place of the t cutoff.
		/// </summary>
		public static double calc_Chebyshev_UPL(int n, double ConfCoef, double[] data)
		{
			double m = 0;
			double s = 0;
			double z = 0;
			double upl = 0;
		
			z = Calc.Chebyshev_Cutoff(ConfCoef);
			if(double.IsNaN(z)) { return double.NaN; }
		
			m = GStat.calc_Mean(n, data);
			if(double.IsNaN(m)) { return double.NaN; }
		
			s = GStat.calc_Standard_Deviation(n, m, data);
			if(double.IsNaN(s)) { return double.NaN; }
		
			upl = m + z * s * Math.Sqrt(1 + 1.0 / n);
			return(upl);
		}
		
		/// <summary>
		/// Interpolates at the rank ConfCoef·(n+1) in ascending ordered_data. For n=10 and 0.5,
		/// trank is 5.5, so the result lies midway between ordered_data[4] and ordered_data[5].
		/// </summary>
		public static double calc_Nonparametric_UPL(int n, double ConfCoef, double[] ordered_data)
		{
			int lcut = 0;
			int ucut = 0;
			double rank = 0;
			double trank = 0;
			double drank = 0;
			double diff = 0;
		
			if(n < 2) { return double.NaN; }
			if(ConfCoef <= 0 || ConfCoef >= 1) { return double.NaN; }

			trank = ConfCoef * (n + 1);
			// For n=9 and 0.95, trank is 9.5, so the largest value is returned.
			if(trank >= n) { return ordered_data[n - 1]; }
		
			// ucut is the zero-based index of rank floor(trank). Because the cast truncates toward
			// zero, trank=0.6 gives ucut=0 and lcut=0, and the result is ordered_data[0].
			ucut = (int)(trank - 1);
				//Casting truncates.
			lcut = (int)(trank);
				
			drank = trank - lcut;
			diff = ordered_data[lcut] - ordered_data[ucut];
			rank = ordered_data[ucut] + drank * diff;
			return(rank);
		}
		
		/// <summary>
		/// Only the cutoff depends on k; the width factor stays that of a single observation.
		/// </summary>
		public static double calc_Log_UPL_Next_K_Observations(int n, int k, double meanx, double stdvx,
		double ConfCoef)
		{
			double ts = 0;
			double upl = 0;

			ts = Calc.T_Cutoff(n, k, ConfCoef);
			if(double.IsNaN(ts)) { return double.NaN; }
		
			upl = Math.Exp(meanx + ts * stdvx * Math.Sqrt(1 + 1.0 / n));
			return(upl);
		}
		
		/// <summary>
		/// For the mean of k future values the width is √(1/n+1/k), with the single-value t cutoff.
		/// </summary>
		public static double calc_Log_UP_Mean_Next_K_Observations(int n, int k, double meanx, 
		double stdvx, double ConfCoef)
		{
			double ts = 0;
			double upl = 0;
		
			ts = Calc.T_Cutoff(n, ConfCoef);
			if(double.IsNaN(ts)) { return double.NaN; }
		
			upl = Math.Exp(meanx + ts * stdvx * Math.Sqrt(1.0 / n + 1.0 / k));
			return(upl);
		}
		
		/// <summary>
		/// Steps i upward from 2 until Binomial_CDF(n,i,Coverage) reaches ConfCoef. It then returns
		/// that CDF or the previous one, whichever lies closer to ConfCoef, with ties going to the
		/// upper one. The result is the confidence achieved, not a data value.
		/// </summary>
		public static double calc_UTL_Achieve(int n, double Coverage, double ConfCoef)
		{
			int i = 1;
			double upl = 0;
			double lower = 0;
			double cbc = 0;
			double lldiff = 0;
			double lmdiff = 0;
		
			if(n < 2) { return double.NaN; }
			if(ConfCoef <= 0 || ConfCoef >= 1) { return double.NaN; }
			if(Coverage <= 0 || Coverage >= 1) { return double.NaN; }
		
			cbc = Calc.Binomial_CDF(n, i, Coverage);
			if(double.IsNaN(cbc)) { return double.NaN; }

			do { 
				i++;
				lower = cbc;
				cbc = Calc.Binomial_CDF(n, i, Coverage);
			} while(cbc < ConfCoef);
			
			lldiff = ConfCoef - lower;
			lmdiff = cbc - ConfCoef;

			if(lmdiff <= lldiff) { upl = cbc; }
			else { upl = lower; }
		
			return(upl);
		}

		/// <summary>
		/// Scans downward for the highest zero in ordered_detects and returns its index plus one,
		/// or 0 if no zero exists. For {0,0,1,1} it returns 2.
		/// </summary>
		public static int calc_ND_Order(int n, double[] ordered_detects)
		{
			int index = 0;
			int i = 0;
		
			for(i = n - 1; i >= 0; i--)
			{
				if(ordered_detects[i] == 0) { index = i + 1; break; }
			}
			return(index);
		}
		
		/// <summary>
		/// Uses the same search as calc_UTL_Achieve but returns the 1-based rank i, or i−1 when the
		/// previous CDF is closer to ConfCoef.
		/// </summary>
		public static int calc_UTL_Order(int n, double Coverage, double ConfCoef)
		{
			int i = 1;
			int order = 0;
			double lower = 0;
			double cbc = 0;
			double lldiff = 0;
			double lmdiff = 0;
						
			if(n < 2) { return -1; }
			if(ConfCoef <= 0 || ConfCoef >= 1) { return -1; }
			if(Coverage <= 0 || Coverage >= 1) { return -1; }
		
			cbc = Calc.Binomial_CDF(n, i, Coverage);
			if(double.IsNaN(cbc)) { return -1; }

			do { 
				i++;
				lower = cbc;
				cbc = Calc.Binomial_CDF(n, i, Coverage);
			} while(cbc < ConfCoef);
			
			lldiff = ConfCoef - lower;
			lmdiff = cbc - ConfCoef;

			if(lmdiff <= lldiff) { order = i; }
			else { order = i - 1; }
		
			return(order);
		}
		
		public static double calc_Normal_UPL_Next_K_Observations(int n, int k, double mean, double stdv,
		double ConfCoef)
		{
			double ts = 0;
			double ucut = 0;

			ts = Calc.T_Cutoff(n, k, ConfCoef);
			if(double.IsNaN(ts)) { return double.NaN; }
		
			ucut = mean + ts * stdv * Math.Sqrt(1 + 1.0 / n);
			return(ucut);
		}

		public static double calc_Normal_UP_Mean_Next_K_Observations(int n, int k, double mean, double stdv,
		double ConfCoef)
		{
			double ts = 0;
			double ucut = 0;
		
			ts = Calc.T_Cutoff(n, ConfCoef);
			if(double.IsNaN(ts)) { return double.NaN; }
		
			ucut = mean + ts * stdv * Math.Sqrt(1.0 / n + 1.0 / k);
			return(ucut);
		}

		/// <summary>
		/// Bootstrap-t limit built from 2000 resamples.
		/// </summary>
		public static double calc_Bootstrap_T_UPL(int n, double ConfCoef, double[] data)
		{
			int i = 0;
			int j = 0;
			int uindex = 0;
			int boot = 2000;
			double mean = 0;
			double stdv = 0;
			double m = 0;
			double s = 0;
			double p = 0;
			double uw = 0;
			double[] temp = new double[n];
			double[] bs = new double[boot];
			Random rand = Utility.Rand();

			if(ConfCoef <= 0 || ConfCoef >= 1) { return double.NaN; }
			if(!Test.is_Difference(n, data)) { return double.NaN; }
			mean = GStat.calc_Mean(n, data);
			if(double.IsNaN(mean)) { return double.NaN; }
			stdv = GStat.calc_Standard_Deviation(n, mean, data);
			if(double.IsNaN(stdv)) { return double.NaN; }
		
			do {
				bs[i] = 0;
				// Redraws a resample until Test.is_Difference accepts it, so s cannot be computed
				// from a sample that fails that test.
				do {
					for(j = 0; j < n; j++)
					{
						uindex = rand.Next(0, n);
						temp[j] = data[uindex];
					}
				} while(!Test.is_Difference(n, temp));
				m = GStat.calc_Mean(n, temp);
				s = GStat.calc_Standard_Deviation(n, m, temp);
				// A randomly drawn original value stands in for the future observation in each
				// t-like ratio.
				p = data[rand.Next(0, n)];
				bs[i] = (m - p) / (s * Math.Sqrt(1 + 1.0 / n));
				i++;
			} while(i < boot);
		
			// The ascending sort lets uindex pick the lower tail. For ConfCoef=0.95,
			// uindex=(int)(2000·0.05−1)=99.
			Sort.bobsort(bs, 0, boot - 1);
			uindex = (int)(boot * (1 - ConfCoef) - 1);
			p = bs[uindex];
		
			// The limit is the sample mean minus that lower-tail quantile times stdv·√(1+1/n).
			uw = mean - p * stdv * Math.Sqrt(1 + 1.0 / n);
			return(uw);
		}
		
		/// <summary>
		/// Same resampling and final scale stdv * sqrt(1 + 1/n) as the fixed-count overload, with
		/// at least 100 resamples.
		/// </summary>
		public static double calc_Bootstrap_T_UPL(int n, int nboot, double ConfCoef, double[] data)
		{
			int i = 0;
			int j = 0;
			int uindex = 0;
			double mean = 0;
			double stdv = 0;
			double m = 0;
			double s = 0;
			double bound = 0;
			double p = 0;
			double[] temp = new double[n];
			double[] bs = new double[nboot];
			Random rand = Utility.Rand();
			// This check runs after temp and bs have already been allocated.
			if(nboot < 100) { return double.NaN; }
			if(!Test.is_Difference(n, data)) { return double.NaN; }
			if(ConfCoef <= 0 || ConfCoef >= 1) { return double.NaN; }
								
			mean = GStat.calc_Mean(n, data);
			if(double.IsNaN(mean)) { return double.NaN; }
			stdv = GStat.calc_Standard_Deviation(n, mean, data);
			if(double.IsNaN(stdv)) { return double.NaN; }
		
			do {
				bs[i] = 0;
				do {
					for(j = 0; j < n; j++)
					{
						uindex = rand.Next(0, n);
						temp[j] = data[uindex];
					}
				} while(!Test.is_Difference(n, temp));
				m = GStat.calc_Mean(n, temp);
				s = GStat.calc_Standard_Deviation(n, m, temp);
				p = data[rand.Next(0, n)];
				bs[i] = (m - p) / (s * Math.Sqrt(1 + 1.0 / n));
				i++;
			} while(i < nboot);
			Sort.bobsort(bs, 0, nboot - 1);
			// For nboot=1000 and ConfCoef=0.9, the selected index is 99.
			uindex = (int)(nboot * (1 - ConfCoef) - 1);
			bound = bs[uindex];
			return(mean - bound * stdv * Math.Sqrt(1 + 1.0 / n));
		}
		
		/// <summary>
		/// The mean and standard deviation come from Kaplan–Meier estimates over data and detects.
		/// The cutoff is not checked, so a NaN from T_Cutoff carries through to the result.
		/// </summary>
		public static double calc_KM_UPL_Next_K_Observations(int n, int k, double ConfCoef,
		double[] data, double[] detects)
		{
			double ts = 0;
			double upl = 0;
			double mean = 0;
			double stdv = 0;

			ts = Calc.T_Cutoff(n, k, ConfCoef);
			mean = KM.calc_Kaplan_Meier_Mean(n, data, detects);
			stdv = KM.calc_Kaplan_Meier_Standard_Deviation(n, data, detects);
			upl = mean + ts * stdv * Math.Sqrt(1 + 1.0 / n);
			return(upl);
		}

		/// <summary>
		/// Uses the Kaplan–Meier mean and standard deviation with the mean-of-k width √(1/n+1/k).
		/// </summary>
		public static double calc_KM_UP_Mean_Next_K_Observations(int n, int k, double ConfCoef,
		double[] data, double[] detects)
		{
			double ts = 0;
			double upl = 0;
			double mean = 0;
			double stdv = 0;
		
			ts = Calc.T_Cutoff(n, ConfCoef);
			mean = KM.calc_Kaplan_Meier_Mean(n, data, detects);
			stdv = KM.calc_Kaplan_Meier_Standard_Deviation(n, data, detects);
			upl = mean + ts * stdv * Math.Sqrt(1.0 / n + 1.0 / k);
			return(upl);
		}
	}
}
