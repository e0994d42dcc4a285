using System;
using System.Linq;

namespace ScoutLib
{
public class UBS {

public static double calc_Log_UTL( int n , double meanx , double stdvx , double proportion , double ConfCoef ) 
{
	//--- Compute the log upper tolerance limit from summary statistics
	//---------------------------------------------------------------------------------
	//--- n          = the number of samples
	//--- meanx      = the mean of the logs
	//--- stdvx      = the standard deviation of the logs
	//--- proportion = proportion coverage of the tolerance limit
	//--- ConfCoef   = confidence coefficient
	//---------------------------------------------------------------------------------
	double retVal = System.Math.Exp( meanx + stdvx * Tol.calc_Tolerance_K_Factor( n , proportion , ConfCoef ) ) ;
	return  retVal  ;
}

public static double calc_Log_UPL_Next_K_Observations( int n , int k, double meanx , double stdvx , double ConfCoef ) 
{
	//--- Compute the log upper prediction limit for the next k observations given summary statistics
	//---------------------------------------------------------------------------------
	//--- n         = the number of samples
	//--- k         = the number of future values for which we wish to predict
	//--- meanx     = the mean of the logs
	//--- stdvx     = the standard deviation of the logs
	//--- ConfCoef  = confidence coefficient
	//---------------------------------------------------------------------------------
    double tVal = 0;
    double retVal = 0;

	tVal = Calc.T_Cutoff( n , k , ConfCoef ) ;
	if( double.IsNaN( tVal ) )
		return double.NaN;

	// The factor sqrt(1+1/n) is for one new value. Only the t cutoff depends on k.
	retVal = System.Math.Exp( meanx + tVal * stdvx * System.Math.Sqrt( 1.0 + 1.0/n ) ) ;
	return  retVal ;
}

public static double calc_Log_UP_Mean_Next_K_Observations( int n , int k , double meanx , double stdvx , double ConfCoef ) 
{  
	//--- Compute the log upper prediction limit on the mean of the next k observations given summary statistics
	//-------------------------------------------------------------------------------------------------
	//--- n         = the number of samples
	//--- k         = the number of future values for which we wish to compute the upper prediction limit
	//--- meanx     = the mean of the logs
	//--- stdvx     = the standard deviation of the logs
	//--- ConfCoef  = confidence coefficient
	//-------------------------------------------------------------------------------------------------
    
    double tVal = 0;
    double retVal = 0;

	tVal = Calc.T_Cutoff( n , ConfCoef ) ;
	if( double.IsNaN( tVal ) )
		return double.NaN;
	// sqrt(1/n + 1/k) is the standard error of the difference between the sample mean and the mean
	// of k future values. k must be nonzero.
	retVal = System.Math.Exp( meanx + tVal * stdvx * System.Math.Sqrt( 1.0 / n + 1.0/k ) ) ;
	return  retVal;
}



public static double calc_UTL_Achieve( int n , double Coverage , double ConfCoef ) 
{  
	//-- Purpose: Calculates the confidence achieved by the order statistic UTL
	//--   Note: Calls:  Calc.Binomial_CDF .  The UTL will be the "r" order value. 
    int r = 1;
    double u, t;
	if ( n < 2 ) return double.NaN;
	if ( ConfCoef<=0 || ConfCoef>=1 ) return double.NaN;
	if ( Coverage<=0 || Coverage>=1 ) return double.NaN;
	t = Calc.Binomial_CDF( n , r , Coverage ) ;
	if ( double.IsNaN( t ) )
		return double.NaN;
	// r starts at 1 and grows until the binomial confidence first reaches ConfCoef. u keeps the
	// confidence of the previous rank. If no rank up to the limit reaches ConfCoef, termination
	// depends on what Binomial_CDF returns for r beyond n.
	do { 
		r++;  //--- While the confidence is from t is less than the requested confidence,
		//---        keep increasing r.
		u = t;
		t = Calc.Binomial_CDF( n , r , Coverage ) ;
	} while ( t< ConfCoef );
	//--- Figure out which confidence better matches the desired confidence 
	double distU, distT;
	distU = ConfCoef - u;
	distT = t- ConfCoef;
	// Ties go to the rank that meets or exceeds ConfCoef. Example: ConfCoef 0.95 with u=0.93 and
	// t=0.97 returns t, because 0.02 <= 0.02.
	if ( distT <= distU ) 
		return  t ; 
	else             
		return  u;
} 

public static int calc_ND_Order( int n , double[] ordered_detects ) 
{  //-- Purpose:  Calculates the rank of the nondetect, given the data
    // Scans from the top, so the result is the 1-based rank of the highest value flagged 0. It
    // returns 0 when none is flagged. Only the first n entries are read.
    for (int i=n-1; i>=0; i-- )
    {
        if ( ordered_detects[i] == 0 )
            return i+1;
    }
    return 0;
} 


public static int calc_UTL_Order( int n , double Coverage , double ConfCoef )
{
	//-- Purpose: Calculates the rank or order statistic for a UTL.
  
    int r = 1; 
    double u, t;
	// -1 flags invalid input. A caller passing it as the order to calc_Nonparametric_UTL would
	// index position -2.
	if ( n < 2 ) return -1;
	if ( ConfCoef<=0 || ConfCoef>=1 ) return -1;
	if ( Coverage<=0 || Coverage>=1 ) return -1;
	t = Calc.Binomial_CDF( n , r , Coverage );
	if ( double.IsNaN( t ) )
		return -1; 
    do { 
        r++;  //-- While the confidence is from t is less than the requested confidence,
        //--      keep increasing r.
        u = t;
        t = Calc.Binomial_CDF( n , r , Coverage );
    } while ( t< ConfCoef );
    //-- Figure out which confidence better matches the desired confidence.
    double distU, distT;
    distU = ConfCoef - u;
    distT = t- ConfCoef;
    // Returns the rank whose achieved confidence is nearer ConfCoef. With r-1, the achieved
    // confidence can fall below the request. This must agree with calc_UTL_Achieve, which uses the
    // same rule to report the confidence.
    if ( distT <= distU )  
        return r; 
    else        
        return r - 1;
} 
 
	
public static double calc_Normal_UTL(int n , double mean , double stdv , double proportion , double ConfCoef ) 
{  //--- Compute the upper tolerance limit from summary statistics
	//---------------------------------------------------------------------------------
	//--- n          = the number of samples
	//--- mean       = the mean
	//--- stdv       = the standard deviation
	//--- proportion = proportion coverage of the tolerance limit 
	//--- ConfCoef   = confidence coefficient
	//---------------------------------------------------------------------------------
    double retVal = 0;
    double factor = Tol.calc_Tolerance_K_Factor( n , proportion , ConfCoef );
	retVal = mean + stdv * factor;        
	return retVal;
} 
	

	
public static double calc_Normal_UTL(int n , double mean , double stdv , double proportion , double ConfCoef , out double K2 ) 
{  //--- Compute the upper tolerance limit from summary statistics
	//---------------------------------------------------------------------------------
	//--- n          = the number of samples
	//--- mean       = the mean
	//--- stdv       = the standard deviation
	//--- proportion = proportion coverage of the tolerance limit 
	//--- ConfCoef   = confidence coefficient
    //--- K2         = tolerance factor (output variable)
	//---------------------------------------------------------------------------------
    double retVal = 0;
    
    K2 = Tol.calc_Tolerance_K_Factor( n , proportion , ConfCoef );
	retVal = mean + stdv * K2;        
	return retVal;
} 
	

//-------------------------------------
	



    public static double calc_Normal_UTL(int n, double ConfCoef , double proportion , double[] data)
    {   //-- Purpose: Compute the upper tolerance limit 
        //--        output is the upper tolerance limit
        double retVal = 0;
        double mean;
        double stdv;
        mean = GStat.calc_Mean( n , data);
        stdv = GStat.calc_Standard_Deviation(n, mean, data);
        retVal = mean +  stdv * Tol.calc_Tolerance_K_Factor( n , proportion , ConfCoef );
        return retVal;
    } 
	
//--------------------------------

    public static double calc_Normal_UPL_Next_K_Observations(int n, int k, double mean, double stdv, double ConfCoef)
    {   //--- Compute the upper prediction limit 
        double retVal = 0;
        double tVal = 0;
        tVal = Calc.T_Cutoff( n , k , ConfCoef ) ;
        if( double.IsNaN( tVal ) )
            return double.NaN;
        // Same form as the log version without exp, so the limit is on the data scale.
        retVal = mean + tVal * stdv * System.Math.Sqrt( 1.0+1.0/n ) ;
        return retVal;
    }


    public static double calc_Normal_UPL_Next_K_Observations(int n, int k, double ConfCoef, double[] data)
    {            //-- Purpose: Compute the upper prediction limit for next k observations.
        //-- From SAS 8.2 document
        //-- n = the number of samples
        //-- mean      = the mean
        //-- stdv      = the standard deviation
        //-- coef      = confidence coefficient
        
        double retVal = 0;
        double tVal=0 ;
        double mean;
        double stdv ;
        mean = GStat.calc_Mean( n , data ) ;
        stdv = GStat.calc_Standard_Deviation( n , mean , data ) ;
        tVal = Calc.T_Cutoff( n , k , ConfCoef ) ;
        if( double.IsNaN( tVal ) )
            return double.NaN;
        retVal = mean + tVal * stdv * System.Math.Sqrt( 1.0+1.0/n ) ; 
        return retVal ; 
    } 

    public static double calc_Normal_UP_Mean_Next_K_Observations(int n, int k, double mean, double stdv, double ConfCoef)
    {   //--- Compute the upper prediction limit on the mean of the next k observations.
        double retVal = 0;
        double tVal = 0;
        tVal = Calc.T_Cutoff( n , ConfCoef ) ;
        if( double.IsNaN( tVal ) )
            return double.NaN;
        // k must be nonzero.
        retVal = mean + tVal * stdv * System.Math.Sqrt( 1.0/n + 1.0/k ) ;
        return retVal;
    }

//****************************************************
//****************************************************
//****************************************************	

	
public static double calc_Nonparametric_UTL( int n , int order , double[] ordered_data ) 
{  //-- Purpose: This returns the order_th value of the data.
    // order is a 1-based rank, for example from calc_UTL_Order, so it must be between 1 and n.
    return  ordered_data[order-1];
} 

//******************************
//******************************
//******************************

public static double calc_Percentile_Bootstrap_UTL(int n, int nboot, double ConfCoef, double Coverage, double[] data)
{
    int i;
    int j;
    int k;
    
    double []  resample = new double[n];
    double []  boot = new double[nboot];
    double [] new_data ;
    double sum;
    Random rnd = Utility.Rand();
    
    //-- Purpose: Calculate an approximate upper tolerance limit (UTL) based on
    //--          the percentile bootstrap method.
    //-- See Hahn and Meeker "Statistical Intervals: A Guide for Practitioners", (1991)
    //-- and practice problem 7 of chapter 6
    
    if (ConfCoef<=0 || ConfCoef>=1) 
        return double.NaN;
    if (n<5) 
        return double.NaN;
    if (Calc.Distinct_Count(n, data)<4) 
        return double.NaN;


    // The ordered copy is used only as a null check here and is overwritten inside the loop.
    new_data = Transform.get_Ordered_Array( n ,  data );
    if ( new_data == null ) 
        return double.NaN;
    
    k=0;
    do {
        boot[k] = 0;
        sum = 0;
        for (j=0; j<n; j++) {
            i =  rnd.Next(0, n); 
            resample[j]  = data[i];
            sum = sum + resample[j];
        };
        // Resamples with every value equal are discarded and redrawn, so k only advances on a
        // usable resample. Data that never yields a differing resample would loop without end,
        // which is why at least 4 distinct values are required above.
        if ( Test.is_Difference( n , resample ) )  // Make sure resampled values differ 
        {
            new_data = Transform.get_Ordered_Array(n, resample);
            boot[k] = calc_Percentile(n, Coverage, new_data);
            k++;
        }
    } while (k<nboot);

                   
    // Sorts boot in place over its full range, from 0 to nboot-1.
    Sort.bobsort( boot , 0  , nboot-1);
    // Picks the bootstrap percentile at ConfCoef by zero-based index. Example: nboot=1000,
    // ConfCoef=0.95 gives 949, the 950th smallest value. When nboot*ConfCoef is below 1 the index
    // is negative and the array access throws.
    i =  (int)(nboot * ConfCoef - 1);
    return boot[i];
} 

//******************************

public static double calc_BCA_Bootstrap_UTL(int n, int nboot, double ConfCoef, double Coverage, double[] data)
{
    //-- Purpose: Calculate an approximate upper tolerance limit (UTL), the upper ConfCoef
    //--          bias-corrected and accelerated (BCA) bootstrap limit of the Coverage percentile,
    //--          as UCL.calc_BCA_Bootstrap_UCL does for the mean.
    int i, j, k, nlow = 0;
    double[] resample = new double[n];
    double[] jdata;
    double[] jarray = new double[n];
    double[] boot = new double[nboot];
    double theta, jknife_mean = 0.0, sum_cube = 0.0, sqr_sum = 0.0, skewness, z0, tmp, alpha_prime;
    Random rnd = Utility.Rand();

    if (nboot < 100 || ConfCoef <= 0 || ConfCoef >= 1) return double.NaN;
    if (n < 5) return double.NaN;
    if (Calc.Distinct_Count(n, data) < 4) return double.NaN;

    theta = calc_Percentile(n, Coverage, Transform.get_Ordered_Array(n, data));
    if (double.IsNaN(theta)) return double.NaN;
    jdata = new double[n - 1];

    // Leave-one-out percentiles give the jackknife estimate of the acceleration.
    for (i = 0; i < n; i++)
    {
        for (j = 0, k = 0; j < n; j++) if (j != i) jdata[k++] = data[j];
        jarray[i] = calc_Percentile(n - 1, Coverage, Transform.get_Ordered_Array(n - 1, jdata));
        jknife_mean += jarray[i] / n;
    }
    for (i = 0; i < n; i++)
    {
        sum_cube += Math.Pow(jknife_mean - jarray[i], 3.0);
        sqr_sum += Math.Pow(jknife_mean - jarray[i], 2.0);
    }
    skewness = sum_cube / (6.0 * Math.Pow(sqr_sum, 1.5));

    k = 0;
    do {
        for (j = 0; j < n; j++) resample[j] = data[rnd.Next(0, n)];
        if ( Test.is_Difference( n , resample ) )  // Make sure resampled values differ 
        {
            boot[k] = calc_Percentile(n, Coverage, Transform.get_Ordered_Array(n, resample));
            if (boot[k] < theta) nlow++;
            k++;
        }
    } while (k<nboot);

    z0 = Calc.Normal_Quantile(1.0 - (nlow / (double)nboot));
    tmp = z0 + Calc.Normal_Quantile(1.0 - ConfCoef);
    alpha_prime = Calc.Normal_CDF(z0 + tmp / (1.0 - skewness * tmp));

    Sort.bobsort( boot , 0  , nboot-1);
    i = (int)(nboot * alpha_prime - 1);
    if (i < 0) return double.NaN;
    return boot[i];
} 



	



//********************************************************************
//********************************************************************

       
	
	public static double calc_KM_Chebyshev_UPL( int n , double ConfCoef , double[] data , double[] detects ) 
	{  //--- Compute the Kaplan-Meier Chebyshev upper prediction limit
        //--- n        = the number of samples
        //--- data     = data sample
        //--- detects  = 1 if the data value is detected, otherwise detects is equal to 0
        //--- coef     = confidence coefficient
		double tVal = 0 ;
		double kmmean = 0 ;
		double kmvar = 0 ;
		double retVal = 0 ;
        
        tVal = Calc.Chebyshev_Cutoff( ConfCoef );
        if( double.IsNaN( tVal ) )
            return double.NaN;
        kmmean = KM.calc_Kaplan_Meier_Mean( n , data , detects ) ;
        kmvar = KM.calc_Kaplan_Meier_Standard_Deviation( n, data, detects ) ;
        // The Chebyshev cutoff is distribution free and uses Kaplan-Meier estimates of the mean
        // and standard deviation so that nondetects are handled. The value named kmvar holds the
        // standard deviation routine's result.
        retVal = kmmean + tVal * kmvar*Math.Sqrt( 1.0 + 1.0/n ) ;
		return retVal ;
	} 
	
	//*********************************
	//*********************************
	//*********************************

 
public static double calc_Normal_UPL (int n, double mean, double stdv, double ConfCoef )
{  //--- Compute the upper prediction limit from summary statistics
	//---------------------------------------------------------------------------------
	//--- n         = the number of samples
	//--- mean      = the mean
	//--- stdv      = the standard deviation
	//--- coef      = confidence coefficient
	//---------------------------------------------------------------------------------
	double retVal = 0;
    double tVal = Calc.T_Cutoff( n , ConfCoef );	
    if( double.IsNaN( tVal ) )
        return double.NaN;

    retVal = mean + tVal * stdv * System.Math.Sqrt(1.0 + 1.0/n);
	return retVal;
} 
	

	
//---------------------------------
//---------------------------------
//---------------------------------	
	


	
public static double calc_Normal_UPL(int n , double ConfCoef , double[] data)
{  //-- Purpose: Compute the upper prediction limit on the next observation.
	//--        output is the upper prediction limit
	
	double retVal = 0 ;
	double tVal = 0 ;
	double mean ;
	double stdv ;
    mean = GStat.calc_Mean( n , data) ;
    stdv = GStat.calc_Standard_Deviation( n , mean , data ) ;
    tVal = Calc.T_Cutoff( n , ConfCoef ) ;
    if (double.IsNaN(tVal))
        return double.NaN;
    retVal = mean + tVal * stdv * System.Math.Sqrt( 1.0+1.0/n ) ; 
    return retVal ;
}
	
//-----------------------------------------
//-----------------------------------------
//-----------------------------------------

public static double calc_Log_UPL(int n, double meanx, double stdvx, double ConfCoef)
{ //--- Compute the log upper prediction limit from summary statistics
    //---------------------------------------------------------------------------------
    //--- n = the number of samples
    //--- meanx = the mean 
    //--- stdvx = the standard deviation
    //--- ConfCoef = confidence coefficient
    //---------------------------------------------------------------------------------
    double retVal = 0;
    double tVal = Calc.T_Cutoff(n, ConfCoef);
    if (double.IsNaN(tVal))
        return double.NaN;
    retVal = System.Math.Exp(meanx + tVal * stdvx * System.Math.Sqrt(1.0 + 1.0 / n));
    return retVal;
}

//****************************
//****************************
//****************************
//****************************
	
public static double calc_Log_USL( int n , double meanx , double stdvx , double ConfCoef ) 
{  //-- Purpose: Compute log upper simultaneous limit 
    
	double D2max ;
    double retVal ;
	D2max = RobLimits.calc_One_Sided_D2Max( n , ConfCoef ) ;
    // Adds sqrt(D2max) standard deviations on the log scale, then transforms back.
    retVal = System.Math.Exp( meanx + System.Math.Sqrt( D2max ) * stdvx ) ;  
	return retVal ;
} 
	
//*********************************
//*********************************
//*********************************



public static double calc_Nonparametric_UPL( int n , double ConfCoef , double[] ordered_data ) 
{  //-- Purpose: Computes a nonparametric upper prediction limit
    if (n<2) return double.NaN;
    if (ConfCoef<=0 || ConfCoef>=1) return double.NaN;
    int x,y ;
    double temp = 0 ;
    double d;
    double diff;
    // Uses the (n+1)-based plotting position. Example: n=19, ConfCoef=0.95 gives temp 19, which is
    // not below n, so the maximum is returned. With n=9 and 0.9, temp is 9, which again returns
    // the maximum.
    temp = ConfCoef * ( n + 1 ) ;
    if ( temp >= n )   return ordered_data[n-1] ;
    // x and y are neighboring zero-based ranks around temp-1, and the result is interpolated
    // between them. Example: temp=4.5 gives x=3, y=4, d=0.5. Because temp is below n, y never
    // passes n-1. When temp is below 1, x is negative.
    x = (int)(temp-1); y = (int)(temp);
    d = temp - y; diff = ordered_data[y] - ordered_data[x];
    
    return ordered_data[x] + d * diff;
} 




//**********************
//**********************
//**********************



public static double calc_Bootstrap_T_UPL( int n , double ConfCoef , double[] data ) 
{ 
    int i; int j; int k; int nboot=2000; 
    double m,s,newmean,news,newobs, tstat;
    double [] newdata=new double[n]; 
    double [] order=new double[nboot];
    Random rnd = Utility.Rand();
    
	if (ConfCoef<=0 || ConfCoef>=1) return double.NaN;
	if (n<5) return double.NaN;
	if (Calc.Distinct_Count(n, data) < 4) return double.NaN;

	m = GStat.calc_Mean( n , data );
    if (double.IsNaN(m)) return double.NaN;

	s = GStat.calc_Standard_Deviation(n, m, data );
    if (double.IsNaN(s)) return double.NaN;

	k=0;
	do 
    {
        order[k] = 0;
        for (j=0; j<n; j++) {
                                i = rnd.Next(0, n); 
                                newdata[j] = data[i];
        };
        // Constant resamples give a zero standard deviation and would divide by zero in the t
        // statistic, so they are redrawn instead of counted.
        if ( Test.is_Difference( n , newdata ) ) // Make sure bootstrap sample is not a constant
        {
            newmean = GStat.calc_Mean( n , newdata );
            news = GStat.calc_Standard_Deviation(n, newmean, newdata );
            // The future observation is drawn from the original data, not the resample.
            newobs = data[ rnd.Next(0, n) ] ;
            order[k] = (newmean - newobs) / (news * System.Math.Sqrt(1.0 + 1.0/n));
            k++; 
        } 
    } while ( k < nboot );

	Sort.bobsort( order, 0  , nboot-1);
	// Picks the lower (1-ConfCoef) tail of the bootstrap t values. Example: nboot=2000,
	// ConfCoef=0.95 gives index 99, the 100th smallest. The statistic is (mean - newobs), so its
	// lower tail maps to the upper limit.
	i = (int)(nboot * (1.0 - ConfCoef) - 1);
	tstat = order[i];
	// Subtracting the lower-tail statistic, which is usually negative, raises the limit above the
	// sample mean.
	return (m - tstat * s * System.Math.Sqrt(1.0 + 1.0/n));
} 
	
//******************************
//******************************
//******************************

public static double calc_Chebyshev_UPL(int n, double ConfCoef, double[] data)
{
	double m;				
	double upl;
	double sndev;
	double tVal;

    // The Chebyshev cutoff depends only on ConfCoef, so it is checked first and invalid confidence
    // exits before any data work.
    tVal = Calc.Chebyshev_Cutoff(ConfCoef);
    if (double.IsNaN(tVal)) return double.NaN;

	m = GStat.calc_Mean(n, data);
    if (double.IsNaN(m)) return double.NaN;

	sndev = GStat.calc_Standard_Deviation(n, m, data);
    if (double.IsNaN(sndev)) return double.NaN;

	upl = m + tVal * sndev * System.Math.Sqrt(1.0 + 1.0/n);
	return upl;
}



	//****************************
	//****************************
	//****************************
	

public static double calc_IQR_Upper_Limit( int n , double[] ordered_data ) 
{ 
    //-- Purpose: Calculates the 1.5 IQR outlier boundary for the upper tail

    double iqq=0 ;
    double uqq=0 ;
    
    if ( n < 2 ) return double.NaN ;
    iqq = calc_Quartile( n , 0.25 , ordered_data ) ;
    uqq = calc_Quartile( n , 0.75 , ordered_data ) ;
    // Upper fence Q3 + 1.5(Q3 - Q1). Example: Q1=2, Q3=6 gives 12.
    return  uqq + 1.5*( uqq - iqq ) ;
} 

//************************
//************************
//************************


	

   //-----------------------------------
public static double calc_Percentile(int n, double p , double[] ordered_data ) 
{ // --- Calculate the p'th percentile from the ordered data
    //--- Purpose: Computes the p'th percentile using the formula 
    //---     of Gumbel, E. J., 1939, La Probabilite des Hypotheses: 
    //---     Comptes Rendus de l'Academie des Sciences, Paris, v. 209, p. 645-647
    
    if (ordered_data == null)  return double.NaN;
    
	// Zero-based position p(n-1). Example: n=11, p=0.9 gives w=9.0 and an exact element. n=10,
	// p=0.9 gives w=8.1, which is 10% of the way from index 8 to 9. p=1 returns the last element
	// without reading beyond the array.
	double w = p * (n-1) ;
    int x = (int)w;
	int y = (int)w;
    double d = w - y;
    if ( d == 0)
        return ordered_data[y];
                     
    return ordered_data[y] + d * ( ordered_data[y+1] - ordered_data[y] );
} 

//*********************
//*********************
//*********************

public static double calc_Nonparametric_Percentile(int n , double p , double[] ordered_data ) 
{  //--- Calculate the p'th nonparametric percentile from the ordered data
    //--- Purpose: Computes the p'th percentile 
    
    if ( n < 1 ) return double.NaN;
    if (ordered_data == null)    return double.NaN; 

	// Same interpolation as calc_Percentile, with p expected in [0,1].
	double w = p * (n-1); 
    int x = (int)w; 
    int y = (int)w; 
    double d = w - y;

    if ( d == 0)
        return ordered_data[y];
                     
    return ordered_data[y] + d * ( ordered_data[y+1] - ordered_data[y] );
} 

//******************
//******************
//******************



public static double calc_Quartile( int n , double p , double[] ordered_data ) 
{ //--- Calculate the p'th quartile from the ordered data
    //--- Purpose: Computes the p'th percentile using the formula 
    //---     of Gumbel, E. J., 1939, La Probabilite des Hypotheses: 
    //---     Comptes Rendus de l'Academie des Sciences, Paris, v. 209, p. 645-647
    
    if (ordered_data == null)  return double.NaN;
    
    double temp ;
    int x , y ;
    double d ;
    
    // Example: n=8, p=0.25 gives temp 1.75, which is 75% of the way from index 1 to 2.
    temp = p * (n-1) ; x = (int)(temp); y = (int)(temp) ;
    d = temp - y ;
    if ( d == 0)
        return ordered_data[y];
                     
    return ordered_data[y] + d * ( ordered_data[y+1] - ordered_data[y] );
} 

//*******************
//*******************
//*******************


/*******************************************************/
public static double calc_Normal_Percentile(int n , double mean, double stdv , double ConfCoef )
{ //-- Purpose: Returns the p'th percentile of the fit normal distribution
 
	double q ;
	
    // The parameter is turned into its complement before taking the quantile. ConfCoef=0.05 takes
    // the 0.95 normal quantile, about 1.645. So callers pass the upper-tail area, not the
    // percentile level.
    ConfCoef = 1.0 - ConfCoef;
	q = Calc.Normal_Quantile( ConfCoef );
    if ( double.IsNaN( q ) ) return double.NaN;
	return mean + q * stdv ;
}

/***************************************/
public static double calc_Log_Percentile( int n , double meanx , double stdvx , double ConfCoef ) 
{  //-- Purpose: Returns the p'th percentile of the fit lognormal distribution
    //--   Note: Calls Calc.Normal_Quantile
    double q ;
    double retVal ;

    // The complement is taken as in calc_Normal_Percentile, then exponentiated, so the result is
    // on the original (not log) scale.
    ConfCoef = 1.0 - ConfCoef;

    q = Calc.Normal_Quantile( ConfCoef ) ;
    if( double.IsNaN( q ) )
        return double.NaN;
    retVal = System.Math.Exp( meanx + q * stdvx ) ;
    
    return retVal ; 
}
/***************************************/

public static double calc_Gamma_Percentile( double K_star , double Theta_star , double ConfCoef ) 
{  //-- Purpose: Returns the p'th percentile of the fit gamma distribution
    //--   Note: Calls Calc.Ppchi2
    double q ;
    double retVal ;

    // Gamma quantile through chi-square: if X is gamma(K, Theta), then 2X/Theta is chi-square with
    // 2K degrees of freedom. This is why the result is scaled by Theta/2. Unlike the normal and
    // log versions, ConfCoef is used as is.
    q = Calc.Ppchi2( ConfCoef , 2.0 * K_star ) ;

    if( double.IsNaN( q ) )
        return double.NaN;
    retVal = q * Theta_star/2.0 ;
    return retVal ;
} 


//********************************************************
//********************************************************

public static double calc_Bootstrap_T_UPL( int n , int nboot , double ConfCoef , double[] data ) 
{ 
    int i; int j; int k; 
	double m,s,newmean,news,newobs;
    double tstat;
    double []xnew=new double[n]; 
    double [] order=new double[nboot]; 
    Random rnd = Utility.Rand();

	if (ConfCoef<=0 || ConfCoef>=1) return double.NaN;
	if (n<5) return double.NaN;
	if (Calc.Distinct_Count(n, data) < 4) return double.NaN;
	m = GStat.calc_Mean( n , data );
    if (double.IsNaN(m)) return double.NaN;
	s = GStat.calc_Standard_Deviation(n, m, data );
    if (double.IsNaN(s)) return double.NaN;

	k=0;
	do 
    {
        order[k] = 0;
        for (j=0; j<n; j++) 
        {
	            i =  rnd.Next(0, n); 
	            xnew[j] = data[i];
        };
        if ( Test.is_Difference(  n , xnew ) ) // make sure the new sample is not a constant
        {
            newmean = GStat.calc_Mean(n, xnew);
            news = GStat.calc_Standard_Deviation(n, newmean, xnew);
            newobs = data[ rnd.Next(0, n) ];
            order[k] = (newmean - newobs) / (news * System.Math.Sqrt(1.0 + 1.0/n));
            k=k+1;
        } 
	} while ( k < nboot ) ;

	Sort.bobsort( order , 0 , nboot-1);
	// Lower-tail index as in the fixed-size overload. Example: nboot=500, ConfCoef=0.9 gives index
	// 49. A product below 1 gives a negative index.
	i =  (int) (nboot * (1.0 - ConfCoef) - 1);
	tstat = order[i];
	return (m - tstat * s * System.Math.Sqrt(1.0 + 1.0/n));
} 
	
//***************
//***************
}
//***************
} // namespace ScoutLib
