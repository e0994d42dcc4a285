/// File: RobLimits.cs
///		It contains equations that produce classical and robust Confidence,
///		Prediction, Simultaneous, Tolerance and Individual limits.

using System;
//

namespace ScoutLib
{
	/// <summary>
	/// Each public limit method computes a location and a spread, then returns the location plus a
	/// multiplier times the spread. Classical methods take the location and spread from the raw
	/// sample. Robust methods take them from one of the iterative *_Results helpers, and they also
	/// report the starting location and scale and the final sum of weights. That weight sum
	/// replaces n as the effective sample size.
	/// </summary>
	public class RobLimits
	{
		/// <summary>
		/// Upper confidence limit for the mean from the ordinary sample moments; n is passed to
		/// every helper as the count of data values to use.
		/// </summary>
		public static void Classical_Confidence_Limit( int n,
				double ConfCoef, double[] data,
				out double mean,
				out double median,	out double stdv,
				out double mad6745,	out double sem,
				out double t_value,
				out double ucl )
		{
			double var;
			// t_value is returned for reporting only; ucl is computed further down by
			// UCL.calc_Student_T_UCL from the mean and variance, not from this value.
			t_value = Calc.T_Cutoff_One_Sided( n, ConfCoef );
			mean = GStat.calc_Mean( n, data );
			// The variance is kept in a local because it feeds both the standard deviation and the
			// UCL call at the end.
			var = GStat.calc_Variance( n, mean, data );
			stdv = GStat.calc_Standard_Deviation( var );
			median = GStat.calc_Median( n, data );
			mad6745 = GStat.calc_MAD_6745( n, data );
			// This call passes the raw data, whereas the prediction limit passes stdv to its
			// calc_Standard_Error_of_the_Mean call.
			sem = GStat.calc_Standard_Error_of_the_Mean( n, data );

			ucl = UCL.calc_Student_T_UCL( n, ConfCoef, mean, var );
			return;
		}//

		/// <summary>
		/// Upper prediction limit; next_k reaches only the t cutoff, so the number of future values
		/// changes the multiplier and not the spread.
		/// </summary>
		public static void Classical_Prediction_Limit( int n, int next_k,
			double ConfCoef, double[] data, out double mean,
			out double median, out double stdv, out double mad6745, out double sem,
			out double t_value, out double upl )
		{
			double var;
			t_value = Calc.T_Cutoff( n, next_k, ConfCoef );
			mean = GStat.calc_Mean( n, data );
			var = GStat.calc_Variance( n, mean, data );
			stdv = GStat.calc_Standard_Deviation( var );
			median = GStat.calc_Median( n, data );
			mad6745 = GStat.calc_MAD_6745( n, data );
			sem = GStat.calc_Standard_Error_of_the_Mean( n, stdv );

			// The spread for a new value adds the variance of the mean to that of one observation:
			// with n = 4 the factor is sqrt(1.25), about 1.118.
			double ss = (stdv * Math.Sqrt( 1.0 + (1.0/n)));
			upl = mean + t_value * ss;
			return;
		}//

		/// <summary>
		/// Upper simultaneous limit: mean plus the square root of the D2max cutoff times the
		/// standard deviation.
		/// </summary>
		public static void Classical_Simultaneous_Limit( int n,
				double ConfCoef, double[] data,
				out double mean,
				out double median,	out double stdv,
				out double mad6745, out double d2max,
				out double usl )
		{
			double var;
			mean = GStat.calc_Mean( n, data );
			var = GStat.calc_Variance( n, mean, data );
			stdv = GStat.calc_Standard_Deviation( var );
			median = GStat.calc_Median( n, data );
			mad6745 = GStat.calc_MAD_6745( n, data );

			// n is cast because calc_One_Sided_D2Max takes the fractional weight sum used by the
			// robust variants; for n of 2 or less it returns NaN, the square root keeps NaN, and
			// usl becomes NaN.
			d2max = Math.Sqrt( calc_One_Sided_D2Max( (double) n, ConfCoef ) );

			usl = mean + d2max * stdv;
			return;
		}//

		/// <summary>
		/// Upper tolerance limit: the mean plus k standard deviations, where k depends on n, the
		/// Coverage proportion and the confidence coefficient.
		/// </summary>
		public static void Classical_Tolerance_Limit( int n, double ConfCoef,
			double Coverage, double[] data, out double mean, out double median,
			out double stdv, out double mad6745, out double k, out double utl )
		{
			double var;
			mean = GStat.calc_Mean( n, data );
			var = GStat.calc_Variance( n, mean, data );
			stdv = GStat.calc_Standard_Deviation( var );
			median = GStat.calc_Median( n, data );
			mad6745 = GStat.calc_MAD_6745( n, data );
			k = Tol.calc_Tolerance_K_Factor( n, Coverage, ConfCoef );

			utl = mean + k * stdv;
		}
		/// <summary>
		/// Upper limit for individual observations; Class_Beta chooses the beta branch over the
		/// chi-square branch inside calc_D0Cut.
		/// </summary>
		public static void Classical_Individual_Limit( int n, bool Class_Beta, double ConfCoef, double[] data,
			out double mean, out double median, out double stdv, out double mad6745, out double d0cut, out double uil )
		{
			double var;
			mean = GStat.calc_Mean( n, data );
			var = GStat.calc_Variance( n, mean, data );
			stdv = GStat.calc_Standard_Deviation( var );
			median = GStat.calc_Median( n, data );
			mad6745 = GStat.calc_MAD_6745( n, data );
			// As with the simultaneous limit, n of 2 or less makes d0cut and uil NaN.
			d0cut = Math.Sqrt( calc_D0Cut( Class_Beta, n, ConfCoef ) );

			uil = mean + d0cut * stdv;
		}//end classical
		
		/// <summary>
		/// Robust confidence limit from PROP reweighting. MuSd_flag chooses mean/stdv or median/MAD
		/// as the start, Beta_Flag and Alpha set the weighting cutoff, and NumbIter sets the
		/// reweighting passes.
		/// </summary>
		public static void PROP_Robust_Confidence_Limit(
				int n, double ConfCoef, int NumbIter, bool MuSd_flag, bool Beta_Flag,
				double Alpha, double[] data,
				out double init_location, out double init_scale,
				out double fin_mean, out double fin_stdv, out double wsum,
				out double sem, out double t, out double ucl )
		{
            PROP_Results( n, NumbIter, MuSd_flag, Beta_Flag, Alpha,
                data,
				out init_location,
				out init_scale,
				out wsum,
				out fin_mean,
				out fin_stdv );
            // The final weight sum stands in for n, so down-weighted outliers shrink the effective
            // sample size: fin_stdv 2 with wsum 16 gives sem 0.5.
            sem = fin_stdv / Math.Sqrt( wsum );
            // The cutoff is called with the double weight sum, so a fractional effective size is
            // passed as is.
            t = Calc.T_Cutoff_One_Sided( wsum, ConfCoef );
            // Example: fin_mean 10, sem 0.5 and a t of 1.75 give ucl 10.875.
            ucl = fin_mean + t * sem; 
        }
        //
        public static void PROP_Robust_Prediction_Limit( int n, int next_k,
        double ConfCoef, int NumbIter, bool MuSd_flag, bool Beta_Flag,
			double Alpha, double[] data,
			out double init_location, out double init_scale,
			out double fin_mean, out double fin_stdv, out double wsum,
			out double sem, out double t_value, out double upl )
		{
            // Same PROP estimates as the confidence limit; only the multiplier and the spread
            // differ.
            PROP_Results( n, NumbIter, MuSd_flag, Beta_Flag, Alpha, data,
				out init_location, out init_scale,
				out wsum, out fin_mean, out fin_stdv );
            sem = fin_stdv / Math.Sqrt( wsum );
            // The t cutoff uses wsum, while the spread factor on the next line uses the raw count
            // n.
            t_value = Calc.T_Cutoff( wsum, next_k, ConfCoef );
            // With n = 9 the factor is sqrt(1 + 1/9), about 1.054, and it is applied to fin_stdv
            // rather than to sem.
            upl = fin_mean + t_value * fin_stdv * Math.Sqrt( 1.0 + (1.0 / n) ); ;
		}

        //

        public static void PROP_Robust_Simultaneous_Limit( int n,
			double ConfCoef, int NumbIter, bool MuSd_flag, bool Beta_Flag,double Alpha,
			double[] data, out double init_location, out double init_scale,
			out double fin_mean, out double fin_stdv, out double wsum,
			out double d2max, out double usl )
		{
			PROP_Results( n, NumbIter, MuSd_flag, Beta_Flag, Alpha, data,out init_location,out init_scale, out wsum, out fin_mean,
				out fin_stdv );
			// A weight sum below 2.5 makes calc_One_Sided_D2Max return NaN, which passes through
			// the square root into usl.
			d2max = Math.Sqrt( calc_One_Sided_D2Max( wsum, ConfCoef ) );
			usl = fin_mean + d2max * fin_stdv;
		}//end function proportional

		public static void PROP_Robust_Tolerance_Limit( int n, double ConfCoef,double Coverage, int NumbIter, bool MuSd_flag, bool Beta_Flag,double Alpha,
			double[] data, out double init_location, out double init_scale,
			out double fin_mean, out double fin_stdv,out double wsum, out double k, out double utl )
		{
			PROP_Results( n, NumbIter, MuSd_flag, Beta_Flag,Alpha, data,out init_location,out init_scale, out wsum, out fin_mean,
				out fin_stdv );
			// The tolerance factor takes an integer size, so the positive weight sum is rounded
			// half up: 17.4 gives 17 and 17.6 gives 18.
			k = Tol.calc_Tolerance_K_Factor( (int) (wsum + 0.5), Coverage, ConfCoef );
			utl = fin_mean + k * fin_stdv;
		}//end function proportional

		public static void PROP_Robust_Individual_Limit( int n, double ConfCoef, int NumbIter, bool MuSd_flag, bool Beta_Flag, double Alpha, double[] data,
			out double init_location, out double init_scale,
			out double fin_mean, out double fin_stdv,
			out double wsum,
			out double d0cut, out double uil )
		{
			PROP_Results( n, NumbIter, MuSd_flag, Beta_Flag, Alpha, data, out init_location, out init_scale, out wsum, out fin_mean, out fin_stdv );
			// Beta_Flag acts twice on this path: inside PROP_Results it chose the weighting
			// cutoff, and here it chooses the beta or chi-square D0 cutoff.
			d0cut = Math.Sqrt( calc_D0Cut( Beta_Flag, wsum, ConfCoef ) );
			uil = fin_mean + d0cut * fin_stdv;
		}//end function proportional

		/// <summary>
		/// Mirrors the PROP confidence limit, with Huber weights in place of PROP weights.
		/// </summary>
		public static void Huber_Robust_Confidence_Limit( int n, double ConfCoef, int NumbIter, bool MuSd_flag, bool Beta_Flag,
			double Alpha, double[] data,
			out double init_location, out double init_scale,
			out double fin_mean, out double fin_stdv, out double wsum,
			out double sem, out double t, out double ucl )
		{
            Huber_Results( n, NumbIter, MuSd_flag, Beta_Flag, Alpha, data,
				out init_location, out init_scale,
				out wsum, out fin_mean, out fin_stdv );
            // Same effective-size rule as PROP: fin_stdv is divided by the square root of the
            // final weight sum.
            sem = fin_stdv / Math.Sqrt( wsum );
            t = Calc.T_Cutoff_One_Sided( wsum, ConfCoef );
            ucl = fin_mean + t * sem;
        }
        //
        public static void Huber_Robust_Prediction_Limit( int n, int next_k,
        double ConfCoef, int NumbIter, bool MuSd_flag, bool Beta_Flag,
			double Alpha, double[] data,
			out double init_location, out double init_scale,
			out double fin_mean, out double fin_stdv, out double wsum,
			out double sem, out double t_value, out double upl )
		{
            Huber_Results( n, NumbIter, MuSd_flag, Beta_Flag, Alpha, data,
				out init_location, out init_scale,
				out wsum, out fin_mean, out fin_stdv );
            sem = fin_stdv / Math.Sqrt( wsum );
            t_value = Calc.T_Cutoff( wsum, next_k, ConfCoef );
            // The sqrt(1 + 1/n) factor uses n, while the t cutoff on the line above used wsum.
            upl = fin_mean + t_value * fin_stdv * Math.Sqrt( 1.0+(1.0/n) );
        }

        //

        public static void Huber_Robust_Simultaneous_Limit( int n,
			double ConfCoef, int NumbIter, bool MuSd_flag, bool Beta_Flag, double Alpha,
			double[] data, out double init_location, out double init_scale,
			out double fin_mean, out double fin_stdv, out double wsum,
			out double d2max, out double usl )
		{
			Huber_Results( n, NumbIter, MuSd_flag, Beta_Flag, Alpha, data, out init_location,out init_scale,out wsum, out fin_mean, out fin_stdv );
			
			// NaN whenever wsum is below 2.5.
			d2max = Math.Sqrt( calc_One_Sided_D2Max( wsum, ConfCoef ) );
			usl = fin_mean + d2max * fin_stdv;
		}//end function

		public static void Huber_Robust_Tolerance_Limit( int n,double ConfCoef, double Coverage, int NumbIter, bool MuSd_flag,bool Beta_Flag,double Alpha,
			double[] data, out double init_location, out double init_scale,
			out double fin_mean, out double fin_stdv,out double wsum, out double k, out double utl )
		{
			Huber_Results( n, NumbIter, MuSd_flag, Beta_Flag, Alpha, data, out init_location, out init_scale, out wsum, out fin_mean,
				out fin_stdv );
			// Rounded weight sum, for example 12.5 becomes 13.
			k = Tol.calc_Tolerance_K_Factor( (int) (wsum + 0.5), Coverage, ConfCoef );
			utl = fin_mean + k * fin_stdv;
		}//

		public static void Huber_Robust_Individual_Limit( int n, double ConfCoef, int NumbIter, bool MuSd_flag, bool Beta_Flag, double Alpha, double[] data, out double init_location, out double init_scale,
			out double fin_mean, out double fin_stdv, out double wsum,
			out double d0cut, out double uil )
		{
			Huber_Results( n, NumbIter, MuSd_flag, Beta_Flag, Alpha, data, out init_location, out init_scale, out wsum, out fin_mean, out fin_stdv );
			// The Huber path reuses Beta_Flag for the D0 cutoff, just as the PROP path does.
			d0cut = Math.Sqrt( calc_D0Cut( Beta_Flag, wsum, ConfCoef ) );
			uil = fin_mean + d0cut * fin_stdv;
		}
		/// <summary>
		/// Tukey biweight confidence limit; the two tuning constants go straight to the biweight
		/// routine, and MuSd_Flag chooses the start as in Tukey_Biweight_Results.
		/// </summary>
		public static void Tukey_Robust_Confidence_Limit( int n, double ConfCoef, int NumbIter, bool MuSd_Flag,
			double Tukey_Location_Constant, double Tukey_Scale_Constant, double[] data,
			out double init_location, out double init_scale,
			out double fin_mean, out double fin_stdv, out double wsum,
			out double sem, out double t_value, out double ucl )
		{
			// The biweight routine returns two extra values: fin_pred is not used here, and
			// fin_mean_stdv is the spread applied to ucl.
			double fin_pred, fin_mean_stdv;

			Tukey_Biweight_Results( n, NumbIter, MuSd_Flag,
				Tukey_Location_Constant, Tukey_Scale_Constant, data,
                out init_location, out init_scale, out wsum, out fin_mean, out fin_stdv, out fin_pred, out fin_mean_stdv );
            sem = fin_stdv / Math.Sqrt( wsum );
            t_value = Calc.T_Cutoff_One_Sided( wsum, ConfCoef );
            // ucl scales t_value by fin_mean_stdv from the biweight routine, not by the sem
            // computed above; sem is only handed back to the caller.
            ucl = fin_mean + t_value * fin_mean_stdv;
        }
        //
        public static void Tukey_Robust_Prediction_Limit( int n, int next_k,
        double ConfCoef, int NumbIter, bool MuSd_Flag,
			double Tukey_Location_Constant, double Tukey_Scale_Constant, double[] data,
			out double init_location, out double init_scale,
			out double fin_mean, out double fin_stdv, out double wsum,
			out double sem, out double t_value, out double upl )
		{
			double fin_pred, fin_mean_stdv;
			// fin_pred and fin_mean_stdv are received because the routine's signature requires
			// them; this limit builds upl from fin_stdv.
			Tukey_Biweight_Results( n, NumbIter, MuSd_Flag,
				Tukey_Location_Constant, Tukey_Scale_Constant, data,
                out init_location, out init_scale, out wsum, out fin_mean, out fin_stdv, out fin_pred, out fin_mean_stdv );
            sem = fin_stdv / Math.Sqrt( wsum );
            t_value = Calc.T_Cutoff( wsum, next_k, ConfCoef );
            // The factor uses n, as in the other robust prediction limits.
            upl = fin_mean + t_value * fin_stdv * Math.Sqrt( 1 + (1.0 / n) );
        }

        //

        public static void Tukey_Robust_Simultaneous_Limit( int n,
			double ConfCoef, int NumbIter, bool MuSd_Flag,
			double Tukey_Location_Constant, double Tukey_Scale_Constant, double[] data,
			out double init_location, out double init_scale,
			out double fin_mean, out double fin_stdv, out double wsum,
			out double d2max, out double usl )
		{
			double fin_pred, fin_mean_stdv;
			Tukey_Biweight_Results( n, NumbIter, MuSd_Flag,
				Tukey_Location_Constant, Tukey_Scale_Constant, data,
				out init_location, out init_scale, out wsum, out fin_mean, out fin_stdv, out fin_pred, out fin_mean_stdv );
			// NaN when the biweight weight sum is below 2.5.
			d2max = Math.Sqrt( calc_One_Sided_D2Max( wsum, ConfCoef ) );
			usl = fin_mean + d2max * fin_stdv;
		}//end function

		public static void Tukey_Robust_Tolerance_Limit( int n,double ConfCoef, double Coverage, int NumbIter,bool MuSd_Flag,double Tukey_Location_Constant, double Tukey_Scale_Constant, double[] data, out double init_location, out double init_scale,
			out double fin_mean, out double fin_stdv,out double wsum, out double k, out double utl )
		{
			double fin_pred, fin_mean_stdv;
			Tukey_Biweight_Results( n, NumbIter, MuSd_Flag,
				Tukey_Location_Constant, Tukey_Scale_Constant, data,
				out init_location, out init_scale, out wsum, out fin_mean, out fin_stdv, out fin_pred, out fin_mean_stdv );
			// The weight sum is rounded half up to an integer size before the k factor is looked
			// up.
			k = Tol.calc_Tolerance_K_Factor( (int) (wsum + 0.5), Coverage, ConfCoef );
			utl = fin_mean + k * fin_stdv;
		}//

		/// <summary>
		/// Same as the Tukey confidence limit, but with the Lax-Kafadar biweight and its own tuning
		/// constants.
		/// </summary>
		public static void Lax_Kafadar_Robust_Confidence_Limit( int n, double ConfCoef, int NumbIter, bool MuSd_Flag,
			double Kafadar_Location_Constant, double Kafadar_Scale_Constant, double[] data,
			out double init_location, out double init_scale,
			out double fin_mean, out double fin_stdv, out double wsum,
			out double sem, out double t_value, out double ucl )
		{
			double fin_pred, fin_mean_stdv;

			Lax_Kafadar_Biweight_Results( n, NumbIter, MuSd_Flag,
				Kafadar_Location_Constant, Kafadar_Scale_Constant, data,
				out init_location, out init_scale, out wsum, out fin_mean, out fin_stdv, out fin_pred, out fin_mean_stdv );
			sem = fin_stdv / Math.Sqrt( wsum );
			t_value = Calc.T_Cutoff_One_Sided( wsum, ConfCoef );
			// As in the Tukey variant, ucl uses fin_mean_stdv, and sem is returned separately.
			ucl = fin_mean + t_value * fin_mean_stdv;
		}//end function
		
		public static void Lax_Kafadar_Robust_Prediction_Limit( int n, int next_k,
			double ConfCoef, int NumbIter, bool MuSd_Flag,
			double Kafadar_Location_Constant, double Kafadar_Scale_Constant, double[] data,
			out double init_location, out double init_scale,
			out double fin_mean, out double fin_stdv, out double wsum,
			out double sem, out double t_value, out double upl )
		{
			double fin_pred, fin_mean_stdv;
			Lax_Kafadar_Biweight_Results( n, NumbIter, MuSd_Flag,
				Kafadar_Location_Constant, Kafadar_Scale_Constant, data,
				out init_location, out init_scale, out wsum, out fin_mean, out fin_stdv, out fin_pred, out fin_mean_stdv );
			sem = fin_stdv / Math.Sqrt( wsum );
			t_value = Calc.T_Cutoff( wsum, next_k, ConfCoef );
			// t_value uses wsum and the spread factor uses n.
			upl = fin_mean + t_value * fin_stdv * Math.Sqrt( 1.0+(1.0/n) );
		}

		//

		public static void Lax_Kafadar_Robust_Simultaneous_Limit( int n,
			double ConfCoef, int NumbIter, bool MuSd_Flag,
			double Kafadar_Location_Constant, double Kafadar_Scale_Constant, double[] data,
			out double init_location, out double init_scale,
			out double fin_mean, out double fin_stdv, out double wsum,
			out double d2max, out double usl )
		{
			double fin_pred, fin_mean_stdv;
			Lax_Kafadar_Biweight_Results( n, NumbIter, MuSd_Flag,
				Kafadar_Location_Constant, Kafadar_Scale_Constant, data,
				out init_location, out init_scale, out wsum, out fin_mean, out fin_stdv, out fin_pred, out fin_mean_stdv );
			// A weight sum below 2.5 gives NaN for d2max and usl.
			d2max = Math.Sqrt( calc_One_Sided_D2Max( wsum, ConfCoef ) );
			usl = fin_mean + d2max * fin_stdv;
		}//end function

		public static void Lax_Kafadar_Robust_Tolerance_Limit( int n,
			double ConfCoef, double Coverage, int NumbIter, bool MuSd_Flag,
			double Kafadar_Location_Constant, double Kafadar_Scale_Constant, double[] data,
			out double init_location, out double init_scale,
			out double fin_mean, out double fin_stdv, out double wsum,
			out double k, out double utl )
		{
			double fin_pred, fin_mean_stdv;
			Lax_Kafadar_Biweight_Results( n, NumbIter, MuSd_Flag,
				Kafadar_Location_Constant, Kafadar_Scale_Constant, data,
				out init_location, out init_scale, out wsum, out fin_mean, out fin_stdv, out fin_pred, out fin_mean_stdv );
			// Rounded weight sum, as in the other robust tolerance limits.
			k = Tol.calc_Tolerance_K_Factor( (int) (wsum + 0.5), Coverage, ConfCoef );
			utl = fin_mean + k * fin_stdv;
		}//

		/// <summary>
		/// MVT variant: trimPct shapes the weights instead of an Alpha-based cutoff, so no beta
		/// flag is taken.
		/// </summary>
		public static void MVT_Robust_Confidence_Limit(
			int n, double ConfCoef, int NumbIter, bool MuSd_flag,
			double trimPct, double[] data,
			out double init_location, out double init_scale,
			out double fin_mean, out double fin_stdv, out double wsum,
			out double sem, out double t, out double ucl )
		{
			MVT_Results( n, NumbIter, MuSd_flag,
				trimPct,
				data,
				out init_location,
				out init_scale,
				out wsum,
				out fin_mean,
				out fin_stdv );
			sem = fin_stdv / Math.Sqrt( wsum );
			t = Calc.T_Cutoff_One_Sided( wsum, ConfCoef );
			// Example: fin_mean 5, fin_stdv 1.2 and wsum 9 give sem 0.4, so a t of 1.86 puts ucl
			// at 5.744.
			ucl = fin_mean + t * sem;
		}
		//

		public static void MVT_Robust_Prediction_Limit( int n, int next_k,
			double ConfCoef, int NumbIter, bool MuSd_flag,
			double trimPct, double[] data,
			out double init_location, out double init_scale,
			out double fin_mean, out double fin_stdv, out double wsum,
			out double sem, out double t_value, out double upl )
		{
			MVT_Results( n, NumbIter, MuSd_flag,
				trimPct, data,
				out init_location, out init_scale,
				out wsum, out fin_mean, out fin_stdv );
			sem = fin_stdv / Math.Sqrt( wsum );
			// The effective size wsum goes to the cutoff, together with next_k.
			t_value = Calc.T_Cutoff( wsum, next_k, ConfCoef );
			upl = fin_mean + t_value * fin_stdv * Math.Sqrt( 1.0+(1.0/n) );
		}

		//

		public static void MVT_Robust_Simultaneous_Limit( int n,
			double ConfCoef, int NumbIter, bool MuSd_flag,
			double trimPct, double[] data,
			out double init_location, out double init_scale,
			out double fin_mean, out double fin_stdv, out double wsum,
			out double d2max, out double usl )
		{
			MVT_Results( n, NumbIter, MuSd_flag,
				trimPct, data,
				out init_location, out init_scale,
				out wsum, out fin_mean, out fin_stdv );
			// NaN when wsum is below 2.5.
			d2max = Math.Sqrt( calc_One_Sided_D2Max( wsum, ConfCoef ) );
			usl = fin_mean + d2max * fin_stdv;
		}//end function

		public static void MVT_Robust_Tolerance_Limit( int n,
			double ConfCoef, double Coverage, int NumbIter, bool MuSd_flag,
			double trimPct, double[] data,
			out double init_location, out double init_scale,
			out double fin_mean, out double fin_stdv, out double wsum,
			out double k, out double utl )
		{
			MVT_Results( n, NumbIter, MuSd_flag,
				trimPct, data,
				out init_location, out init_scale,
				out wsum, out fin_mean, out fin_stdv );
			// The weight sum is rounded half up before the k factor is looked up.
			k = Tol.calc_Tolerance_K_Factor( (int) (wsum + 0.5), Coverage, ConfCoef );
			utl = fin_mean + k * fin_stdv;
		}//end function
		/// <summary>
		/// MVT_Beta is used only for the D0 cutoff, because the MVT weights themselves take no beta
		/// or chi-square cutoff.
		/// </summary>
		public static void MVT_Robust_Individual_Limit( int n, bool MVT_Beta, double ConfCoef, int NumbIter,
			bool MuSd_flag, double trimPct, double[] data,
			out double init_location, out double init_scale,
			out double fin_mean, out double fin_stdv,
			out double wsum,
			out double d0cut, out double uil )
		{
			MVT_Results( n, NumbIter, MuSd_flag, trimPct, data, out init_location, out init_scale, out wsum, out fin_mean, out fin_stdv );
			d0cut = Math.Sqrt( calc_D0Cut( MVT_Beta, wsum, ConfCoef ) );
			uil = fin_mean + d0cut * fin_stdv;
		}//
		
		/// <summary>
		/// Iterative reweighting: start distances, a fixed cutoff, weights, then weighted mean and
		/// stdv, repeated from the latest estimates.
		/// </summary>
		public static void PROP_Results( int n, int NumbIter, bool MuSd_Flag, bool Beta_Flag, double Alpha, double[] data,
			out double init_location, out double init_scale, out double wsum,
			out double fin_mean, out double fin_stdv )
		{
			int numb_iter = 0;
			double init_prct, new_mean, new_stdv;
			double[] weight;
			double[] mdist;

			// The starting centre and scale are handed back as init_location and init_scale along
			// with the distances.
			if ( MuSd_Flag )
			{
				mdist = RobIntervals.get_Mean_Stdv_Mahalanobis_Distances( n, data, out init_location, out init_scale );
			}//end if
			else
			{
				mdist = RobIntervals.get_Median_MAD_Mahalanobis_Distances( n, data, out init_location, out init_scale );
			}//end else
			// The cutoff is computed once, with 1 as the second argument, and reused in every
			// pass, so only the distances change between iterations.
			if ( Beta_Flag )
			{
				init_prct = Calc.D0_Beta( n, 1, Alpha );
			}//end if
			else
			{
				init_prct = Calc.D0_Chi( n, 1, Alpha );
			}//end else
			//
			weight = Mah.get_MD_PROP_Weights( n, init_prct, mdist );
			// The first weighted mean and stdv come from the starting distances and seed the loop.
			new_mean = Calc.Weighted_Mean( n, weight, data );
			new_stdv = Calc.Weighted_Stdv( n, new_mean, weight, data );
			//
			do
			{
				// The do-while always makes at least one pass: NumbIter 3 gives three passes, and
				// NumbIter 0 or less still gives one.
				numb_iter++;
				// Distances are recomputed from the previous pass's weighted estimates, not from
				// the starting location and scale.
				mdist = RobIntervals.get_Mahalanobis_Distances( n, new_mean, new_stdv, data );
				weight = Mah.get_MD_PROP_Weights( n, init_prct, mdist );
				new_mean = Calc.Weighted_Mean( n, weight, data );
				new_stdv = Calc.Weighted_Stdv( n, new_mean, weight, data );
			}while( numb_iter < NumbIter );
			
			fin_mean = new_mean;
			fin_stdv = new_stdv;
			// wsum comes from the last pass's weights, the same weights that produced fin_mean and
			// fin_stdv.
			wsum = Calc.Sum_Of_Weights( n, weight );
		}//
		
		/// <summary>
		/// Same scheme as PROP_Results; the only difference is the weight function,
		/// get_MD_Huber_Weights.
		/// </summary>
		public static void Huber_Results( int n, int NumbIter, bool MuSd_Flag, bool Beta_Flag, double Alpha, double[] data,
			out double init_location, out double init_scale, out double wsum,
			out double fin_mean, out double fin_stdv )
		{
			int numb_iter = 0;
			double init_prct, new_mean, new_stdv;
			double[] weight;
			double[] mdist;

			if ( MuSd_Flag )
			{
				mdist = RobIntervals.get_Mean_Stdv_Mahalanobis_Distances( n, data, out init_location, out init_scale );
			}//end if
			else
			{
				mdist = RobIntervals.get_Median_MAD_Mahalanobis_Distances( n, data, out init_location, out init_scale );
			}//end else
			
			// The cutoff is fixed before iteration and applies to every pass.
			if ( Beta_Flag )
			{
				init_prct = Calc.D0_Beta( n, 1, Alpha );
			}//end if
			else
			{
				init_prct = Calc.D0_Chi( n, 1, Alpha );
			}//end else
			//
			weight = Mah.get_MD_Huber_Weights( n, init_prct, mdist );
			new_mean = Calc.Weighted_Mean( n, weight, data );
			new_stdv = Calc.Weighted_Stdv( n, new_mean, weight, data );
			//
			do
			{
				// Pass counting matches PROP_Results: at least one pass, and NumbIter passes when
				// it is positive.
				numb_iter++;
				mdist = RobIntervals.get_Mahalanobis_Distances( n, new_mean, new_stdv, data );
				weight = Mah.get_MD_Huber_Weights( n, init_prct, mdist );
				new_mean = Calc.Weighted_Mean( n, weight, data );
				new_stdv = Calc.Weighted_Stdv( n, new_mean, weight, data );
			}while( numb_iter < NumbIter );

			fin_mean = new_mean;
			fin_stdv = new_stdv;
			// The final weight sum is what the Huber limit methods use as their effective sample
			// size.
			wsum = Calc.Sum_Of_Weights( n, weight );
		}//Huber_Results

		/// <summary>
		/// MVT reweighting has no cutoff stage: trimPct goes to the weight function on every pass.
		/// </summary>
		public static void MVT_Results( int n, int NumbIter, bool MuSd_Flag,
			double trimPct, double[] data,
			out double init_location, out double init_scale, out double wsum,
			out double fin_mean, out double fin_stdv )
		{
			int numb_iter = 0;
			double new_mean, new_stdv;
			double[] weight;
			double[] mdist;

			if ( MuSd_Flag )
			{
				mdist = RobIntervals.get_Mean_Stdv_Mahalanobis_Distances( n, data, out init_location, out init_scale );
			}//end if
			else
			{
				mdist = RobIntervals.get_Median_MAD_Mahalanobis_Distances( n, data, out init_location, out init_scale );
			}//end else

			//
			weight = Mah.get_MD_MVT_Weights( n, trimPct, mdist );
			// The first weighted estimates come from the starting distances.
			new_mean = Calc.Weighted_Mean( n, weight, data );
			new_stdv = Calc.Weighted_Stdv( n, new_mean, weight, data );
			//
			do
			{
				// The loop makes at least one pass, even when NumbIter is 0.
				numb_iter++;
				mdist = RobIntervals.get_Mahalanobis_Distances( n, new_mean, new_stdv, data );
				weight = Mah.get_MD_MVT_Weights( n, trimPct, mdist );
				new_mean = Calc.Weighted_Mean( n, weight, data );
				new_stdv = Calc.Weighted_Stdv( n, new_mean, weight, data );
			}while( numb_iter < NumbIter );
			fin_mean = new_mean;
			fin_stdv = new_stdv;
			// wsum is taken from the final pass's weights.
			wsum = Calc.Sum_Of_Weights( n, weight );
		}//
		
		/// <summary>
		/// Chooses a starting location and scale, then hands all iteration to
		/// RobIntervals.Tukey_Biweight; bw_location and bw_scale are received there and then
		/// dropped.
		/// </summary>
		public static void Tukey_Biweight_Results( int n, int NumbIter, bool MuSd_Flag,
			double Location_Tuning_Constant, double Scale_Tuning_Constant, double[] data,
			out double init_location, out double init_scale, out double wsum,
			out double fin_mean, out double fin_stdv,
			out double fin_pred, out double fin_mean_stdv )
		{
			double bw_location, bw_scale;

			if ( MuSd_Flag )
			{
				init_location = GStat.calc_Mean( n, data );
				// This call passes the computed mean, unlike the variance-based call in the
				// classical limits.
				init_scale = GStat.calc_Standard_Deviation( n, init_location, data );
				RobIntervals.Tukey_Biweight( n, NumbIter, init_location, init_scale,
					Location_Tuning_Constant, Scale_Tuning_Constant, data,
					out bw_location, out bw_scale, out wsum,
					out fin_mean, out fin_stdv, out fin_pred, out fin_mean_stdv );
			}//end if
			else
			{
				init_location = GStat.calc_Median( n, data );
				init_scale = GStat.calc_MAD_6745( n, init_location, data );
				// A MAD under 0.001 would give a near-zero starting scale, for example when more
				// than half the values equal the median; the interquartile range divided by 1.35
				// replaces it.
				if ( init_scale < 0.001 )
				{
					init_scale = GStat.calc_IQR( n, data ) / 1.35;
				}//
				RobIntervals.Tukey_Biweight( n, NumbIter, init_location, init_scale,
					Location_Tuning_Constant, Scale_Tuning_Constant, data,
					out bw_location, out bw_scale, out wsum,
					out fin_mean, out fin_stdv, out fin_pred, out fin_mean_stdv );
			}//end else
		}//

		/// <summary>
		/// Same start choice and MAD fallback as Tukey_Biweight_Results, but delegates to
		/// RobIntervals.Lax_Kafadar_Biweight, which returns no separate biweight location or scale.
		/// </summary>
		public static void Lax_Kafadar_Biweight_Results( int n, int NumbIter, bool MuSd_Flag,
			double Location_Tuning_Constant, double Scale_Tuning_Constant, double[] data,
			out double init_location, out double init_scale, out double wsum,
			out double fin_mean, out double fin_stdv,
			out double fin_pred, out double fin_mean_stdv )
		{
			if ( MuSd_Flag )
			{
				init_location = GStat.calc_Mean( n, data );
				init_scale = GStat.calc_Standard_Deviation( n, init_location, data );
				RobIntervals.Lax_Kafadar_Biweight( n, NumbIter, init_location, init_scale, Location_Tuning_Constant, Scale_Tuning_Constant, data, out wsum, out fin_mean, out fin_stdv, out fin_pred, out fin_mean_stdv );
			}//end if
			else
			{
				init_location = GStat.calc_Median( n, data );
				init_scale = GStat.calc_MAD_6745( n, init_location, data );
				// Same fallback rule: a MAD below 0.001 is replaced by the IQR divided by 1.35.
				if ( init_scale < 0.001 )
				{
					init_scale = GStat.calc_IQR( n, data ) / 1.35;
				}//
				RobIntervals.Lax_Kafadar_Biweight( n, NumbIter, init_location, init_scale,
					Location_Tuning_Constant, Scale_Tuning_Constant,
					data, out wsum,
					out fin_mean, out fin_stdv, out fin_pred, out fin_mean_stdv );
			}//end else
		}//
		/// <summary>
		/// Squared D2max cutoff built from Calc.InverseCumulativeBeta; callers take its square
		/// root, and wsum may be fractional.
		/// </summary>
		public static double calc_One_Sided_D2Max( double wsum, double ConfCoef )
		{
			double beta_mean = 0.5;
			// delta is twice the tail probability: ConfCoef 0.95 gives 0.1.
			double delta = 2.0 * (1.0 - ConfCoef);
			double degr_free = (wsum - 2.0) / 2.0;
			// degr_free is computed before this check, but nothing uses it before the NaN return;
			// the threshold means at least 3 whole observations are needed.
			if ( wsum < 2.5 )
			{
				return double.NaN;
			}
			// Example: wsum 20 and ConfCoef 0.95 give beta_val 19.9/20 = 0.995 and degr_free 9,
			// and finval is 19*19/20 = 18.05 times the inverse beta value.
			double beta_val = (wsum - delta) / wsum;
			double finval = (wsum - 1.0) * (wsum - 1.0) * Calc.InverseCumulativeBeta( beta_val, beta_mean, degr_free ) / wsum;

			return finval;
		}

		/// <summary>
		/// Squared cutoff for individual limits. The Classical, PROP, Huber and MVT
		/// individual-limit methods call it and take its square root.
		/// </summary>
		private static double calc_D0Cut( bool Beta_Flag, double wsum, double ConfCoef )
		{
			// Returns NaN for wsum below 2.5 in both branches, even though the chi-square branch
			// never uses wsum.
			if ( wsum < 2.5 )
			{
				return double.NaN;
			}
			if ( Beta_Flag )
			{
				double beta_mean = 0.5;
				double degr_free = (wsum - 2.0) / 2.0;
				// Same (wsum - 1)^2 / wsum scaling as D2max, but ConfCoef itself is passed as the
				// beta probability: wsum 10 gives 8.1 times the inverse beta value, with degr_free
				// 4.
				return ( wsum - 1.0) * (wsum - 1.0) * Calc.InverseBeta( ConfCoef, beta_mean, degr_free ) / wsum;
			}//end if
			else
			{
				// Chi-square branch: Calc.InverseChi at 1 - ConfCoef with 1 as its second
				// argument, so the result does not depend on the sample size.
				return Calc.InverseChi( 1.0 - ConfCoef, 1.0 );
			}//
		}//
	}
}
