/*
 * Computes upper tolerance limits. Normal and lognormal forms add stdv times Tol's K factor to the
 * mean, exponentiating on the log scale. Nonparametric forms read an order statistic or an
 * interpolated percentile from ascending data. The bootstrap form takes the ConfCoef quantile of
 * the resampled Coverage percentiles.
 */
using System;

namespace ScoutLib
{
	///<summary>
	///Upper Tolerance Limits.
	///</summary>
	public class UTL
	{
		public static double calc_Normal_UTL(int n, double mean, double stdv, double proportion,
		double ConfCoef)
		{
			double utl = 0;
			
			utl = mean + stdv * Tol.calc_Tolerance_K_Factor(n, proportion, ConfCoef);
			
			return(utl);
		}
		
		/// <summary>
		/// order is a 1-based rank, as produced by UPL.calc_UTL_Order; order 5 reads
		/// ordered_data[4].
		/// </summary>
		public static double calc_Nonparametric_UTL(int n, int order, double[] ordered_data)
		{
			double utl = 0;
		
			utl = ordered_data[order - 1];
			return(utl);
		}
		
		public static double calc_Nonparametric_Percentile(int n, double p, double[] ordered_data)
		{
			if(n < 1 || ordered_data == null || double.IsNaN(p))	{ return double.NaN; }
			if(n == 1) { return ordered_data[0]; }
			double rank = 0;
			double trank = 0;
			int lcut = 0;
			int ucut = 0;
			double drank = 0;
			double diff = 0;
						
			// For n=5 and p=0.9, trank=3.6, lcut=3 and drank=0.6, giving
			// ordered_data[3]+0.6·(ordered_data[4]−ordered_data[3]).
			trank = p * (n - 1);
														//Casting truncates.
			lcut = (int)(trank);	
			ucut = lcut + 1;
							
			drank = trank - lcut;
			// With p=1, trank is exactly n−1, and this branch keeps ucut=n from being read.
			if(drank == 0) { rank = ordered_data[lcut]; }
			else 
			{
				diff = ordered_data[ucut] - ordered_data[lcut];
				rank = ordered_data[lcut] + drank * diff;
			}
			return(rank);
		}

		public static double calc_Percentile_Bootstrap_UTL(int n, int nboot, double ConfCoef, 
		double Coverage, double[] data)
		{
			int i = 0;
			int j = 0;
			int uindex = 0;
			double sum = 0;
			double[] bsample = new double[n];
			double[] temp;
			double[] bs = new double[nboot];
			Random rand = Utility.Rand();
			
			if(ConfCoef <= 0 || ConfCoef >= 1) { return double.NaN; }
			// The ordered copy serves only as a null check here; each resample replaces it.
			temp = Transform.get_Ordered_Array(n, data);
			if(temp == null) { return double.NaN; }
			if(!Test.is_Difference(n, data)) { return double.NaN; }
		
			do {
				bs[i] = 0;
				sum = 0;
				do {
					for(j = 0; j < n; j++)
					{
						uindex = rand.Next(0, n);
						bsample[j] = data[uindex];
						sum += bsample[j];
					}
				} while(!Test.is_Difference(n, bsample));
				temp = Transform.get_Ordered_Array(n, bsample);
				bs[i] = Calc.Percentile(n, Coverage, temp);
				i++;
			} while(i < nboot);
		
			Sort.bobsort(bs, 0, nboot - 1);
			// For nboot=1000 and ConfCoef=0.9, bs[899] is returned.
			uindex = (int)(nboot * ConfCoef - 1);
			return(bs[uindex]);
		}

		public static double calc_Log_UTL(int n, double meanx, double stdvx, double proportion, 
		double ConfCoef)
		{
			double K = 0;
			double utl = 0;

			K = Tol.calc_Tolerance_K_Factor(n, proportion, ConfCoef);
			utl = Math.Exp(meanx + stdvx * K);
			return(utl);
		}
	}
}
