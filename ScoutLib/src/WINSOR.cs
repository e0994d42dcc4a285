/*
 * Winsorizes data that contain nondetects. nl is n minus NDStat.get_Rightmost_Uncensored_Count,
 * and after sorting, the nl lowest and nl highest values are replaced by the nearest retained
 * values. The mean is computed from that array, and the standard deviation is rescaled using the
 * count of untouched values.
 */
namespace ScoutLib
{
	///<summary>
	///Winsorized statistics.
	///</summary>
	public class WINSOR
	{
		public static double calc_Winsor_Mean(int n, double[] data, double[] detects)
		{
			int nd = 0;
			double mean = 0;
			double[] tdata = get_Winsorized_Data_Array(n, data, detects, out nd);
			
			if(tdata == null) { return double.NaN; }
			
			mean = GStat.calc_Mean(n, tdata);
			return(mean);
		}

		public static double calc_Winsor_Stdv(int n, double[] data, double[] detects)
		{
			int nd = 0;
			double stdv = 0;
			double[] tdata = get_Winsorized_Data_Array(n, data, detects, out nd);
			

			if(tdata == null) { return double.NaN; }
			
			// The out value nd equals n−2·nl. For n=10 and nl=2, nd is 6 and the scaling factor is
			// 9/5.
			stdv = GStat.calc_Standard_Deviation(n, tdata) * (n - 1.0) / (nd - 1.0);
			return(stdv);
		}
		
		public static double[] get_Winsorized_Data_Array(int n, double[] data, 
		double[] detects, out int v)
		{
			int i = 0;
			int nc = 0;
			int nl = 0;
			double minval = 0;
			double maxval = 0;
			double[] temp = null;
			
			nc = NDStat.get_Rightmost_Uncensored_Count(n, data, detects);
			
			temp = Transform.get_Ordered_Array(n, data);
			if(temp == null) 
			{ 
				nl = 0;
				v = 0;
				return(null);
			}
			
			nl = n - nc;
			v = n - 2 * nl;
			
			// At least one value must remain between the replaced ends; for n=5 and nl=2 the
			// result is null.
			if(2 * nl + 1 >= n) { return null; }
			minval = temp[nl];

			for(i = 0; i < nl; i++)
			{
				temp[i] = minval;	//Uses the first observation - nl + 1.
			}
			
			maxval = temp[n - nl - 1];

			for(i = n - nl - 1; i < n; i++)
			{
				temp[i] = maxval;	//Uses the last - nl observation(s).
			}
			return(temp);	//The Winsorized data.
		}
	}
}
