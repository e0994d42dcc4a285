/*
 * Computes prediction limits for future observations, most of them a center plus or minus a
 * multiplier times a spread times sqrt(1 + 1/n). The center and spread come from ordinary,
 * log-scale, MLE, ROS-estimated or Kaplan-Meier estimates, the last three also taking a parallel
 * detects array, and the multiplier is a t cutoff, a Chebyshev cutoff or a normal quantile from
 * Calc. The t and z limits split the miss rate over two tails: UpTail = 1 - (1 - ConfCoef)/2, so
 * 0.95 gives 0.975. A NaN cutoff yields NaN limits, while the nonparametric limits interpolate
 * between order statistics.
 */
using System;

namespace ScoutLib
{
  public class Pred
  {
    /// <summary>
    /// For n = 10 the width factor is sqrt(1.1), about 1.049, so the limit is Mean + k * SD * 1.049
    /// with k from Calc.T_Cutoff at UpTail; a NaN cutoff returns NaN before the result is formed.
    /// </summary>
    public static double calc_Normal_Upper_Limit(int n,double ConfCoef,double[] data)
         {
              double  k = 0.0;
              double Result = 0.0;
              double Mean = GStat.calc_Mean(n,data);
              double SD = GStat.calc_Standard_Deviation(n,Mean,data);
              double UpTail =1.0-((1.0-ConfCoef)/2.0);
              k = Calc.T_Cutoff(n,UpTail);
              if( Double.IsNaN(k) == true)return Double.NaN;
         
              Result = Mean + (k*SD*Math.Sqrt(1.0+(1.0/n)));
              return Result;
         }

    /// <summary>
    /// Mirror of the upper limit with the same cutoff, so the two limits are symmetric around the
    /// mean.
    /// </summary>
    public static double calc_Normal_Lower_Limit(int n,double ConfCoef,double[] data)
    {
         double  k = 0.0;
         double Result = 0.0;

         double Mean = GStat.calc_Mean(n,data);
         double SD = GStat.calc_Standard_Deviation(n,Mean,data);
         double UpTail =1.0-((1.0-ConfCoef)/2.0);
         k = Calc.T_Cutoff(n,UpTail);
         if( Double.IsNaN(k) == true)return Double.NaN;
         
         Result = Mean - (k*SD*Math.Sqrt(1.0+(1.0/n)));
         return Result;
    }

    /// <summary>
    /// Uses the T_Cutoff overload that also takes k, the number of future observations, with a
    /// caller-supplied mean and standard deviation instead of data.
    /// </summary>
    public static void Normal_PL_Next_K_Observations(int n,int k,double mean,double stdv,
      double ConfCoef,out double lpl_next_k,out double upl_next_k)
    {
         double  t = 0.0;
         double UpTail =1.0-((1.0-ConfCoef)/2.0);

         t = Calc.T_Cutoff(n,k,UpTail);
         // Both outputs are set to NaN before the early return, since out parameters must be
         // assigned on every path; a NaN cutoff therefore yields two NaN limits.
         lpl_next_k = upl_next_k = Double.NaN;
         if( Double.IsNaN(t) == true)return;

         lpl_next_k = mean - (t*stdv*Math.Sqrt(1.0+(1.0/n)));
         upl_next_k = mean + (t*stdv*Math.Sqrt(1.0+(1.0/n)));
    }

    /// <summary>
    /// Same as the overload above, but the mean and standard deviation are first computed from
    /// data.
    /// </summary>
    public static void Normal_PL_Next_K_Observations(int n,int k,
      double ConfCoef,double[] data,out double lpl_next_k,out double upl_next_k)
    {
         double Mean = GStat.calc_Mean(n,data);
         double SD = GStat.calc_Standard_Deviation(n,Mean,data);
         double UpTail =1.0-((1.0-ConfCoef)/2.0);

         double t = Calc.T_Cutoff(n,k,UpTail);
         lpl_next_k = upl_next_k = Double.NaN;

         if( Double.IsNaN(t) == true)return;

         lpl_next_k = Mean - (t*SD*Math.Sqrt(1.0+(1.0/n)));
         upl_next_k = Mean + (t*SD*Math.Sqrt(1.0+(1.0/n)));
    }


    /// <summary>
    /// Center and spread come from GStat.calc_Meanx and calc_Stdvx on raw_data, and the limit is
    /// back-transformed with Math.Exp, so it is never negative and not symmetric around the sample
    /// mean.
    /// </summary>
    public static double calc_Log_Upper_Limit(int n,double ConfCoef,double[] raw_data)
         {
              double  k = 0.0;
              double Result = 0.0;
              double Meanx = GStat.calc_Meanx(n,raw_data);
              double Stdvx = GStat.calc_Stdvx(n,raw_data);
              double UpTail =1.0-((1.0-ConfCoef)/2.0);
              k = Calc.T_Cutoff(n,UpTail);
              if( Double.IsNaN(k) == true)return Double.NaN;
         
              Result = Math.Exp( Meanx + (k*Stdvx*Math.Sqrt(1.0+(1.0/n))) );
              return Result;
         }

    /// <summary>
    /// Lower log limit, back-transformed with Math.Exp the same way.
    /// </summary>
    public static double calc_Log_Lower_Limit(int n,double ConfCoef,double[] raw_data)
    {
         double  k = 0.0;
         double Result = 0.0;
         double Meanx = GStat.calc_Meanx(n,raw_data);
         double Stdvx = GStat.calc_Stdvx(n,raw_data);
         double UpTail =1.0-((1.0-ConfCoef)/2.0);
         k = Calc.T_Cutoff(n,UpTail);
         if( Double.IsNaN(k) == true)return Double.NaN;
         
         Result = Math.Exp( Meanx - (k*Stdvx*Math.Sqrt(1.0+(1.0/n))) );
         return Result;
    }

    /// <summary>
    /// Log-scale next-k version taking meanx and stdvx directly; both limits are exponentiated,
    /// with the same NaN handling as the normal version.
    /// </summary>
    public static void Log_PL_Next_K_Observations(int n,int k,double meanx,double stdvx,
      double ConfCoef,out double lpl_next_k,out double upl_next_k)
    {
         double  t = 0.0;
         double UpTail =1.0-((1.0-ConfCoef)/2.0);

         t = Calc.T_Cutoff(n,k,UpTail);
         lpl_next_k = upl_next_k = Double.NaN;
         if( Double.IsNaN(t) == true)return;

         lpl_next_k = Math.Exp( meanx - (t*stdvx*Math.Sqrt(1.0+(1.0/n))) );
         upl_next_k = Math.Exp( meanx + (t*stdvx*Math.Sqrt(1.0+(1.0/n))) );
    }

    /// <summary>
    /// The cutoff depends only on ConfCoef, not on n or UpTail; a NaN among the mean, standard
    /// deviation or cutoff sets both limits to NaN.
    /// </summary>
    public static void calc_Chebyshev_Limits(int n, double ConfCoef, double[] data,
            out double cheb_lpl, out double cheb_upl)
    {
         double Mean = GStat.calc_Mean(n,data);
         double SD = GStat.calc_Standard_Deviation(n,Mean,data);
         double k = Calc.Chebyshev_Two_Sided_Cutoff(ConfCoef);

         if( Double.IsNaN(Mean) == true||
            Double.IsNaN(SD) == true||
            Double.IsNaN(k) == true)
         {
              cheb_lpl = cheb_upl = Double.NaN;
              return;
         }
         cheb_lpl = Mean - (k * SD * Math.Sqrt(1.0+(1.0/n)) );
         cheb_upl = Mean + (k * SD * Math.Sqrt(1.0+(1.0/n)) );
    }

    /// <summary>
    /// Takes the order statistic at the one-based rank UpTail*(n+1) and interpolates linearly
    /// between its neighbors. For n = 10 and ConfCoef 0.8, UpTail is 0.9 and the rank 9.9 gives
    /// LocK1 = 8 and LocK2 = 9 as zero-based indexes with a fraction of about 0.9, so the result is
    /// dataA[8] + 0.9*(dataA[9] - dataA[8]).
    /// </summary>
    public static double calc_Nonparametric_Upper_Limit(int n,double ConfCoef,double[] raw_data)
         {
              int LocK1,LocK2;
              double Range,FracPart,Result;
              double UpTail =1.0-((1.0-ConfCoef)/2.0);
         
              double[] dataA = Transform.get_Ordered_Array(n,raw_data);
         
              if(n < 2) return Double.NaN;
              if(ConfCoef <= 0.0 || ConfCoef >= 1.0) return Double.NaN;
         
              Result = UpTail * (n+1);

              // A rank at or beyond n cannot be interpolated, so the sample maximum is returned; n
              // = 19 with ConfCoef 0.9 gives rank 0.95*20 = 19 and hence the maximum.
              if(Result >= n) return dataA[n-1];
         
              LocK1 = (int)(Result - 1);
              LocK2 = (int)(Result);
              // Fractional part of the rank; a whole-number rank gives zero and returns
              // dataA[LocK1] exactly.
              FracPart = Result - LocK2;
              Range = dataA[LocK2] - dataA[LocK1];
         
              return dataA[LocK1] + (FracPart * Range);
         }

    /// <summary>
    /// Lower nonparametric limit at rank (1-UpTail)*(n+1), interpolated as in the upper limit. A
    /// rank below 1 cannot be interpolated, so the limit is capped at the sample minimum.
    /// </summary>
    public static double calc_Nonparametric_Lower_Limit(int n,double ConfCoef,double[] raw_data)
         {
              int LocK1,LocK2;
              double Range,FracPart,Result;
              double UpTail =1.0-((1.0-ConfCoef)/2.0);

              double[] dataA = Transform.get_Ordered_Array(n,raw_data);

              if(n < 2) return Double.NaN;
              if(ConfCoef <= 0.0 || ConfCoef >= 1.0) return Double.NaN;

              // For n = 10 and ConfCoef 0.8 the rank is 0.1*11 = 1.1, so LocK1 = 0, LocK2 = 1 and
              // the limit lies a tenth of the way from the smallest to the second smallest value.
              Result = (1.0-UpTail) * (n+1);

              if(Result < 1.0) return dataA[0];

              LocK1 = (int)(Result - 1);
              LocK2 = (int)(Result);
              FracPart = Result - LocK2;
              Range = dataA[LocK2] - dataA[LocK1];

              return dataA[LocK1] + (FracPart * Range);
         }

    /////////////       MLE LIMITS ///////////////////////

    public static double calc_Normal_MLE_Upper_Limit( int n, double ConfCoef, double[] data, double[] detects)
    {
      double k = 0.0;
      double Result = 0.0;

      // Mean and standard deviation come from MLE using the detects array alongside data; the
      // cutoff and width factor are those of the plain normal limit.
      double Mean =MLE.calc_MLE_Mean(n,data,detects);
      double SD = MLE.calc_MLE_Stdv(n,data,detects);
      double UpTail =1.0-((1.0-ConfCoef)/2.0);
      k = Calc.T_Cutoff(n,UpTail);
      if( Double.IsNaN(k) == true)return Double.NaN;
      
      Result = Mean + (k*SD*Math.Sqrt(1.0+(1.0/n)));
      return Result;
    }

    /// <summary>
    /// Lower counterpart of the MLE upper limit.
    /// </summary>
    public static double calc_Normal_MLE_Lower_Limit(int n,double ConfCoef,
              double[] data,double[] detects)
    {
       double k = 0.0;
       double Result = 0.0;

       double Mean =MLE.calc_MLE_Mean(n,data,detects);
       double SD = MLE.calc_MLE_Stdv(n,data,detects);

       double UpTail =1.0-((1.0-ConfCoef)/2.0);
       k = Calc.T_Cutoff(n,UpTail);
       if( Double.IsNaN(k) == true)return Double.NaN;
       
       Result = Mean - (k*SD*Math.Sqrt(1.0+(1.0/n)));
       return Result;
    }


    /// <summary>
    /// Replaces the data with the array from Transform.get_ROS_Log_Estimated_Array, takes its Meanx
    /// and Stdvx, and exponentiates the limit.
    /// </summary>
    public static double calc_Log_ROS_Upper_Limit( int n, double ConfCoef,
              double[] data, double[] detects)
    {
      double k = 0.0;
      double Result = 0.0;
      double UpTail =1.0-((1.0-ConfCoef)/2.0);
      double[] ROS_Estimated_Logged_Data =  Transform.get_ROS_Log_Estimated_Array(n,data,detects);
      double Meanx = GStat.calc_Meanx(n,ROS_Estimated_Logged_Data);
      double Stdvx = GStat.calc_Stdvx(n,ROS_Estimated_Logged_Data);

      k = Calc.T_Cutoff(n,UpTail);
      if( Double.IsNaN(k) == true)return Double.NaN;

        Result = Math.Exp( Meanx + (k*Stdvx*Math.Sqrt(1.0+(1.0/n))) );
        return Result;
  }

  /// <summary>
  /// Lower ROS counterpart, exponentiated the same way.
  /// </summary>
  public static double calc_Log_ROS_Lower_Limit( int n, double ConfCoef,
              double[] data, double[] detects)
  {
        double k = 0.0;
        double Result = 0.0;
        double UpTail =1.0-((1.0-ConfCoef)/2.0);
        double[] ROS_Estimated_Logged_Data =  Transform.get_ROS_Log_Estimated_Array(n,data,detects);
        double Meanx = GStat.calc_Meanx(n,ROS_Estimated_Logged_Data);
        double Stdvx = GStat.calc_Stdvx(n,ROS_Estimated_Logged_Data);

        k = Calc.T_Cutoff(n,UpTail);
        if( Double.IsNaN(k) == true)return Double.NaN;

        Result = Math.Exp( Meanx - (k*Stdvx*Math.Sqrt(1.0+(1.0/n))) );
        return Result;
  }


    /// <summary>
    /// Kaplan-Meier mean and standard deviation from data and detects feed the next-k t limits;
    /// both outputs start as NaN and stay so when the cutoff is NaN.
    /// </summary>
    public static void KM_Normal_PL_Next_K_Observations(int n,int k,
              double ConfCoef,double[] data,double[] detects,out double lpl_next_k,out double upl_next_k)
            {
                  double KaplanMeier_Mean = KM.calc_Kaplan_Meier_Mean(n,data,detects);

                  double KaplanMeier_SD = KM.calc_Kaplan_Meier_Standard_Deviation(n,data,detects);

                  double UpTail =1.0-((1.0-ConfCoef)/2.0);

	      double t = Calc.T_Cutoff(n,k,UpTail);
	      lpl_next_k = upl_next_k = Double.NaN;

	      if( Double.IsNaN(t) == true)return;

	      lpl_next_k = KaplanMeier_Mean - (t*KaplanMeier_SD*Math.Sqrt(1.0+(1.0/n)));
	      upl_next_k = KaplanMeier_Mean + (t*KaplanMeier_SD*Math.Sqrt(1.0+(1.0/n)));
	}


    /// <summary>
    /// Logs the data with Transform.get_Log_Transformed_Array, keeps the same detects array,
    /// estimates the Kaplan-Meier mean and standard deviation on that scale, and exponentiates both
    /// limits.
    /// </summary>
    public static void KM_Log_PL_Next_K_Observations(
    	      int n,int k,double ConfCoef,double[] data,double[] detects,out double lpl_next_k,out double upl_next_k)
    {
         double[] KM_t_Logged_Data = Transform.get_Log_Transformed_Array(n,data);

         double KM_Log_Mean = KM.calc_Kaplan_Meier_Mean(n,KM_t_Logged_Data,detects);

         double KM_Log_StD = KM.calc_Kaplan_Meier_Standard_Deviation(n,KM_t_Logged_Data,detects);

         double UpTail =1.0-((1.0-ConfCoef)/2.0);
         double t = Calc.T_Cutoff(n,k,UpTail);

         lpl_next_k = upl_next_k = Double.NaN;

         if( Double.IsNaN(t) == true)return;

         lpl_next_k = Math.Exp(KM_Log_Mean - (t*KM_Log_StD*Math.Sqrt(1.0+(1.0/n))));
         upl_next_k = Math.Exp( KM_Log_Mean + (t*KM_Log_StD*Math.Sqrt(1.0+(1.0/n))) );
    }

    /// <summary>
    /// The cutoff is checked first, so a NaN cutoff returns before any Kaplan-Meier estimate is
    /// computed; the estimates themselves are not tested and pass through the arithmetic.
    /// </summary>
    public static double calc_KM_Chebyshev_Upper_Limit( int n, double ConfCoef,
            double[] data, double[] detects)
    {
         double Mean = 0.0, SD = 0.0,k = 0.0,Result = 0.0;

         k = Calc.Chebyshev_Two_Sided_Cutoff(ConfCoef);
         if( Double.IsNaN(k) == true)return Double.NaN;

         Mean = KM.calc_Kaplan_Meier_Mean(n,data,detects);
         SD = KM.calc_Kaplan_Meier_Standard_Deviation(n,data,detects);
         Result = Mean + (k * SD * Math.Sqrt(1.0+(1.0/n)) );
         return Result;
    }

    /// <summary>
    /// Lower Kaplan-Meier Chebyshev limit with the same early return.
    /// </summary>
    public static double calc_KM_Chebyshev_Lower_Limit( int n, double ConfCoef,
            double[] data, double[] detects)
    {
         double Mean = 0.0, SD = 0.0,k = 0.0,Result = 0.0;

         k = Calc.Chebyshev_Two_Sided_Cutoff(ConfCoef);
         if( Double.IsNaN(k) == true)return Double.NaN;

         Mean = KM.calc_Kaplan_Meier_Mean(n,data,detects);
         SD = KM.calc_Kaplan_Meier_Standard_Deviation(n,data,detects);
         Result = Mean - (k * SD * Math.Sqrt(1.0+(1.0/n)) );
         return Result;
    }

         /// <summary>
         /// Kaplan-Meier estimates combined with the t cutoff at UpTail.
         /// </summary>
         public static double calc_KM_T_Upper_Limit(int n,double ConfCoef,double[] data,double[] detects)
         {
              double  k = 0.0;
              double Result = 0.0;
         
              double Mean = KM.calc_Kaplan_Meier_Mean(n,data,detects);
              double Stdv = KM.calc_Kaplan_Meier_Standard_Deviation(n,data,detects);
              double UpTail =1.0-((1.0-ConfCoef)/2.0);
              k = Calc.T_Cutoff(n,UpTail);
              if( Double.IsNaN(k) == true)return Double.NaN;

              Result = Mean + (k*Stdv*Math.Sqrt(1.0+(1.0/n)));
              return Result;
         }

         /// <summary>
         /// Lower counterpart of the Kaplan-Meier t limit.
         /// </summary>
         public static double calc_KM_T_Lower_Limit(int n,double ConfCoef,double[] data,double[] detects)
         {
              double  k = 0.0;
              double Result = 0.0;

              double Mean = KM.calc_Kaplan_Meier_Mean(n,data,detects);
              double Stdv = KM.calc_Kaplan_Meier_Standard_Deviation(n,data,detects);
              double UpTail =1.0-((1.0-ConfCoef)/2.0);
              k =Calc.T_Cutoff(n,UpTail);
              if( Double.IsNaN(k) == true)
                   return Double.NaN;

              Result = Mean - (k*Stdv*Math.Sqrt(1.0+(1.0/n)));
              return Result;
         }
    
         /// <summary>
         /// Uses a normal z quantile instead of t, so the cutoff does not depend on n. zp is the
         /// upper-tail quantile for 1-UpTail, which is positive for usual coefficients, so lpl
         /// is the smaller of the two outputs.
         /// </summary>
         public static void KM_Z_Prediction_Limits(int n,double ConfCoef,  double[] data,double[] detects,
                  out double lpl, out double upl)
         {
              double UpTail =1.0-((1.0-ConfCoef)/2.0);
              double Mean = KM.calc_Kaplan_Meier_Mean(n, data, detects);
              double Stdv = KM.calc_Kaplan_Meier_Standard_Deviation(n, data, detects);
              // For ConfCoef 0.95 the argument is 0.025.
              double zp = Calc.Normal_Quantile(1.0-UpTail);

              lpl = upl = Double.NaN;

              // UpTail lies strictly between 0 and 1 only when ConfCoef lies strictly between -1
              // and 1; outside that range, or when the quantile or either estimate is NaN, both
              // limits stay NaN. The quantile is computed before this test.
              if( UpTail <= 0.0 || UpTail >= 1.0 || Double.IsNaN(zp) == true ||
                  Double.IsNaN(Mean) == true || Double.IsNaN(Stdv) == true) return;
    
              lpl = Mean - (zp * Stdv * Math.Sqrt(1.0 + (1.0/n)));
              upl = Mean + (zp * Stdv * Math.Sqrt(1.0 + (1.0/n)));
         }
}
}
