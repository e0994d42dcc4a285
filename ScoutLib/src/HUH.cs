/*
 * Computes sample third-moment quantities. calc_Sum_Cubed returns n·Σ(x−mean)³/((n−1)(n−2)), and
 * the other two methods build on it. calc_ModCon_Value turns it into zcut +
 * sum·(1+2·zcut²)/(6·√n·stdv³), and calc_AA divides it by std³ and then by 6·√n.
 */
using System;

namespace ScoutLib
{
	public class HUH
	{
		public static double calc_ModCon_Value(int n, double stdv, double zcut, double[] data)
		{
			double sum = 0;
			double modCon = 0;
		
			sum = calc_Sum_Cubed(n, data);
			
			modCon = zcut + sum * (1 + 2 * zcut * zcut) / 
			(6 * Math.Sqrt(n) * Math.Pow(stdv, 3));
		
			return(modCon);
		}
		
		public static double calc_Sum_Cubed(int n, double[] data)
		{
			int i = 0;
			double sum = 0;
			
			double sumcube = 0;
			double mean = 0;

			// Fewer than three values would make (n−2) zero or negative in the final divisor.
			if(n < 3) { return double.NaN; }
			
			for(i = 0; i < n; i++)
			{
				// Any NaN among the first n values stops the method before the mean is formed.
				if(double.IsNaN(data[i]))	{ return double.NaN; }
				sum += data[i];
			}
		
			mean = sum / n;
			for(i = 0; i < n; i++)
			{
				sumcube += Math.Pow(data[i] - mean, 3);
			}
			return(n * sumcube / ((n - 1.0) * (n - 2.0)));
		}

		public static double calc_AA(int n, double[] data)
		{
			double ares = 0;
			double std = 0;
			double k = 0;
			double sum = 0;

			if(n < 3) { return double.NaN; }

			std = GStat.calc_Standard_Deviation(n, data);
			sum = calc_Sum_Cubed(n, data);
			// An exactly zero cubed sum yields NaN here, though calc_ModCon_Value has no such
			// check.
			if(sum == 0) { return double.NaN; }

			k = sum / Math.Pow(std, 3);
			ares = k / (6 * Math.Sqrt(n));
			return(ares);
		}
	}
}
