/*
 * Estimates a robust location and scale for a single array of values, and in the longer overloads
 * also a weighted skewness and kurtosis. Most routines pick a starting location and scale, turn
 * each value into a squared standardized distance, and then repeat two steps: weight the values
 * from those distances, and recompute a weighted mean and standard deviation. The starting point
 * is either the mean and standard deviation, the median and MAD with an IQR fallback, a sequential
 * cutoff pass, or MCD.Derive_MCD_Values. The biweight routines work differently: they iterate a
 * weighted location from scaled residuals and derive the scale in closed form. Calls share no
 * state, and every result comes back through out parameters.
 */
using System;

namespace ScoutLib
{
	/// <summary>
	/// All members are static. n is passed apart from data, and every loop reads data[0..n-1], so n
	/// must not exceed data.Length.
	/// </summary>
	public class RStat
	{
		/// <summary>
		/// Takes location and scale directly from MCD.Derive_MCD_Values with no reweighting loop.
		/// It then builds distances, lets MCD.get_MCD_Weights turn them into weights, and derives
		/// the weight sum, skewness and kurtosis from those same weights.
		/// </summary>
		public static void MCD_Results(int n, double[] data, out double wsum, out double fin_mean, out double fin_stdv, out double robust_skewness, out double robust_Kurtosis)
		{
			MCD.Derive_MCD_Values(n, data, out fin_mean, out fin_stdv); 
			double[] md = (double[])new double[n];
			for(int i = 0; i < n; i++)
			{
				// A squared distance in units of scale: value 7, mean 5 and stdv 2 give
				// (7-5)^2/2^2 = 1.
				md[i] = Math.Pow(data[i] - fin_mean, 2.0) / Math.Pow(fin_stdv, 2.0);
			}
	
			double[] wts = (double[])MCD.get_MCD_Weights(n, 1, md);
			wsum = MatVec.calc_Sum_of_Vector(n, wts);
			robust_skewness = MVNM.calc_Weighted_Multivariate_Skewness(n, fin_mean, fin_stdv, wts, data);
			robust_Kurtosis = MOut.calc_Weighted_Multivariate_Kurtosis(n, wts, md);
		}

		/// <summary>
		/// MuSd_Flag picks the start: true gives mean and standard deviation, false gives median
		/// and MAD. Beta_Flag picks which helper turns InfluAlpha into the cutoff D0. D0 then stays
		/// fixed while weights, the weighted mean and stdv, and the distances are recomputed in
		/// turn.
		/// </summary>
		public static void PROP_Results(int n, int NumbIter, bool MuSd_Flag, bool Beta_Flag, double InfluAlpha, double[] data, out double init_location, out double init_scale, out double wsum, out double fin_mean, out double fin_stdv, out double fin_variance)
		{
			int i = 0;
			double D0, tmpmean, tmpstdv;
			D0 = tmpmean = tmpstdv = 0.0;
			double[] md = null; 
			double[] wts = null; 
			if(MuSd_Flag)
			{
				md = (double[])get_Mean_Stdv_Mahalanobis_Distances(n, data, out init_location, out init_scale); 
			}
			else
			{
				md = (double[])get_Median_MAD_Mahalanobis_Distances(n, data, out init_location, out init_scale);
			}
			if(Beta_Flag)
			{
				// The cutoff is computed once, before the loop, so it does not follow how many
				// values keep full weight.
				D0 = Calc.D0_Beta(n, 1, InfluAlpha);
			}
			else
			{
				D0 = Calc.D0_Chi(n, 1, InfluAlpha); 
			}
			// Runs max(NumbIter, 1) passes, because i is bumped before the test. NumbIter = 3
			// gives passes at i = 1, 2 and 3, and NumbIter = 0 still gives one pass.
			do
			{
				i++;
				// Weights come from the previous pass's distances, or from the starting distances
				// on pass one.
				wts = (double[])Mah.get_MD_PROP_Weights(n, D0, md);
				tmpmean = Calc.Weighted_Mean(n, wts, data); 
				tmpstdv = Calc.Weighted_Stdv(n, tmpmean, wts, data); 
				md = (double[])get_Mahalanobis_Distances(n, tmpmean, tmpstdv, data);
			} while(i < NumbIter);

			fin_mean = tmpmean;
			fin_stdv = tmpstdv;
			// The variance is the square of the final weighted stdv, not a separate weighted sum.
			fin_variance = Math.Pow(fin_stdv, 2.0); 
			wsum = Calc.Sum_Of_Weights(n, wts);
		}

		/// <summary>
		/// Uses the same fixed-cutoff loop as the overload above, but IE_Code picks the start and
		/// the method also returns skewness and kurtosis. Alpha sets D0, while CritAlpha matters
		/// only for the sequential start (IE_Code 1).
		/// </summary>
		public static void PROP_Results(int n, int NumbIter, int IE_Code, bool Beta_Flag, double Alpha, double CritAlpha, double[] data, out double init_location, out double init_scale, out double wsum, out double fin_mean, out double fin_stdv, out double robust_skewness, out double robust_Kurtosis)
		{
			int i = 0;
			double D0, tmpmean, tmpstdv;
			D0 = tmpmean = tmpstdv = 0.0;
			double[] md = null; 
			double[] wts = null; 
			// Code 0 and any unknown code start from mean and stdv. Code 1 uses the sequential
			// classical pass, codes 2 to 4 all use median and MAD, and code 5 uses
			// MCD.Derive_MCD_Values.
			switch(IE_Code)
			{
				case 0: 
					md = (double[])get_Mean_Stdv_Mahalanobis_Distances(n, data, out init_location, out init_scale); 
					break;
				case 1: 
					// NumbIter bounds both the passes of this sequential start and the passes of
					// the main loop below.
					md = (double[])get_Sequential_Classical_Initial_MD(n, NumbIter, CritAlpha, data, out init_location, out init_scale);
					break;
				case 2: 
					md = (double[])get_Median_MAD_Mahalanobis_Distances(n, data, out init_location, out init_scale);
					break;
				case 3: 
					md = (double[])get_Median_MAD_Mahalanobis_Distances(n, data, out init_location, out init_scale);
					break;
				case 4: 
					md = (double[])get_Median_MAD_Mahalanobis_Distances(n, data, out init_location, out init_scale);
					break;
				case 5: 
					// MCD.Derive_MCD_Values returns only location and scale, so the distances are
					// built here with the same formula as get_Mahalanobis_Distances.
					MCD.Derive_MCD_Values(n, data, out init_location, out init_scale); 
					md = new double[n];
					for(int j = 0; j < n; j++)
					{
						md[j] = Math.Pow(data[j] - init_location, 2.0) / Math.Pow(init_scale, 2.0);
					}
					break;
				default: 
					md = (double[])get_Mean_Stdv_Mahalanobis_Distances(n, data, out init_location, out init_scale);
					break;
			}
			if(Beta_Flag)
			{
				D0 = Calc.D0_Beta(n, 1, Alpha);
			}
			else
			{
				D0 = Calc.D0_Chi(n, 1, Alpha); 
			}
			do
			{
				i++;
				wts = (double[])Mah.get_MD_PROP_Weights(n, D0, md);
				tmpmean = Calc.Weighted_Mean(n, wts, data); 
				tmpstdv = Calc.Weighted_Stdv(n, tmpmean, wts, data); 
				md = (double[])get_Mahalanobis_Distances(n, tmpmean, tmpstdv, data);
			} while(i < NumbIter);

			fin_mean = tmpmean;
			fin_stdv = tmpstdv;
			// md was rebuilt from the final mean and stdv, while wts came from the distances one
			// pass earlier. Skewness and kurtosis therefore pair weights and distances that are
			// one pass apart.
			robust_skewness = MVNM.calc_Weighted_Multivariate_Skewness(n, fin_mean, fin_stdv, wts, data);
			robust_Kurtosis = MOut.calc_Weighted_Multivariate_Kurtosis(n, wts, md);
			wsum = Calc.Sum_Of_Weights(n, wts);
		}

		/// <summary>
		/// Same control flow as the matching PROP_Results overload; only the weight function
		/// differs (Mah.get_MD_Huber_Weights). A change to the loop normally belongs in both
		/// methods.
		/// </summary>
		public static void Huber_Results(int n, int NumbIter, bool MuSd_Flag, bool Beta_Flag, double InfluAlpha, double[] data, out double init_location, out double init_scale, out double wsum, out double fin_mean, out double fin_stdv, out double fin_variance)
		{
			int i = 0;
			double D0, tmpmean, tmpstdv;
			D0 = tmpmean = tmpstdv = 0.0;
			double[] md = null; 
			double[] wts = null; 
			if(MuSd_Flag)
			{
				md = (double[])get_Mean_Stdv_Mahalanobis_Distances(n, data, out init_location, out init_scale); 
			}
			else
			{
				md = (double[])get_Median_MAD_Mahalanobis_Distances(n, data, out init_location, out init_scale);
			}
			if(Beta_Flag)
			{
				D0 = Calc.D0_Beta(n, 1, InfluAlpha);
			}
			else
			{
				D0 = Calc.D0_Chi(n, 1, InfluAlpha); 
			}
			do
			{
				i++;
				wts = (double[])Mah.get_MD_Huber_Weights(n, D0, md);
				tmpmean = Calc.Weighted_Mean(n, wts, data); 
				tmpstdv = Calc.Weighted_Stdv(n, tmpmean, wts, data); 
				md = (double[])get_Mahalanobis_Distances(n, tmpmean, tmpstdv, data);
			} while(i < NumbIter);

			fin_mean = tmpmean;
			fin_stdv = tmpstdv;
			fin_variance = Math.Pow(fin_stdv, 2.0); 
			wsum = Calc.Sum_Of_Weights(n, wts);
		}

		/// <summary>
		/// Huber counterpart of the IE_Code overload of PROP_Results, with the same starts, the
		/// same fixed cutoff from Alpha and the same max(NumbIter, 1) passes.
		/// </summary>
		public static void Huber_Results(int n, int NumbIter, int IE_Code, bool Beta_Flag, double Alpha, double CritAlpha, double[] data, out double init_location, out double init_scale, out double wsum, out double fin_mean, out double fin_stdv, out double robust_skewness, out double robust_Kurtosis)
		{
			int i = 0;
			double D0, tmpmean, tmpstdv;
			D0 = tmpmean = tmpstdv = 0.0;
			double[] md = null; 
			double[] wts = null; 
			switch(IE_Code)
			{
				case 0: 
					md = (double[])get_Mean_Stdv_Mahalanobis_Distances(n, data, out init_location, out init_scale); 
					break;
				case 1: 
					md = (double[])get_Sequential_Classical_Initial_MD(n, NumbIter, CritAlpha, data, out init_location, out init_scale);
					break;
				case 2: 
					md = (double[])get_Median_MAD_Mahalanobis_Distances(n, data, out init_location, out init_scale);
					break;
				case 3: 
					md = (double[])get_Median_MAD_Mahalanobis_Distances(n, data, out init_location, out init_scale);
					break;
				case 4: 
					md = (double[])get_Median_MAD_Mahalanobis_Distances(n, data, out init_location, out init_scale);
					break;
				case 5: 
					MCD.Derive_MCD_Values(n, data, out init_location, out init_scale); 
					md = new double[n];
					for(int j = 0; j < n; j++)
					{
						md[j] = Math.Pow(data[j] - init_location, 2.0) / Math.Pow(init_scale, 2.0);
					}
					break;
				default: 
					md = (double[])get_Mean_Stdv_Mahalanobis_Distances(n, data, out init_location, out init_scale);
					break;
			}
			if(Beta_Flag)
			{
				D0 = Calc.D0_Beta(n, 1, Alpha);
			}
			else
			{
				D0 = Calc.D0_Chi(n, 1, Alpha); 
			}
			do
			{
				i++;
				wts = (double[])Mah.get_MD_Huber_Weights(n, D0, md);
				tmpmean = Calc.Weighted_Mean(n, wts, data); 
				tmpstdv = Calc.Weighted_Stdv(n, tmpmean, wts, data); 
				md = (double[])get_Mahalanobis_Distances(n, tmpmean, tmpstdv, data);
			} while(i < NumbIter);

			fin_mean = tmpmean;
			fin_stdv = tmpstdv;
			robust_skewness = MVNM.calc_Weighted_Multivariate_Skewness(n, fin_mean, fin_stdv, wts, data);
			robust_Kurtosis = MOut.calc_Weighted_Multivariate_Kurtosis(n, wts, md);
			wsum = Calc.Sum_Of_Weights(n, wts);
		}

		/// <summary>
		/// Has no cutoff: trimPct goes straight to Mah.get_MD_MVT_Weights on each pass, together
		/// with the current distances.
		/// </summary>
		public static void MVT_Results(int n, int NumbIter, int IE_Code, double trimPct, double CritAlpha, double[] data, out double init_location, out double init_scale, out double wsum, out double fin_mean, out double fin_stdv, out double robust_skewness, out double robust_Kurtosis)
		{
			int i = 0;
			double tmpmean, tmpstdv;
			tmpmean = tmpstdv = 0.0;
			double[] wts = null; 
			double[] md = null; 
			switch(IE_Code)
			{
				case 0: 
					md = (double[])get_Mean_Stdv_Mahalanobis_Distances(n, data, out init_location, out init_scale); 
					break;
				case 1: 
					md = (double[])get_Sequential_Classical_Initial_MD(n, NumbIter, CritAlpha, data, out init_location, out init_scale);
					break;
				case 2: 
					md = (double[])get_Median_MAD_Mahalanobis_Distances(n, data, out init_location, out init_scale);
					break;
				case 3: 
					md = (double[])get_Median_MAD_Mahalanobis_Distances(n, data, out init_location, out init_scale);
					break;
				case 4: 
					md = (double[])get_Median_MAD_Mahalanobis_Distances(n, data, out init_location, out init_scale);
					break;
				case 5: 
					MCD.Derive_MCD_Values(n, data, out init_location, out init_scale); 
					md = new double[n];
					for(int j = 0; j < n; j++)
					{
						md[j] = Math.Pow(data[j] - init_location, 2.0) / Math.Pow(init_scale, 2.0);
					}
					break;
				default: 
					md = (double[])get_Mean_Stdv_Mahalanobis_Distances(n, data, out init_location, out init_scale);
					break;
			}

			do
			{
				i++;
				wts = (double[])Mah.get_MD_MVT_Weights(n, trimPct, md);
				tmpmean = Calc.Weighted_Mean(n, wts, data); 
				tmpstdv = Calc.Weighted_Stdv(n, tmpmean, wts, data); 
				md = (double[])get_Mahalanobis_Distances(n, tmpmean, tmpstdv, data);
			} while(i < NumbIter);

			// wts and data have not changed since the last pass, so this repeats that pass's call
			// with the same inputs. fin_stdv below is centred on tmpmean.
			fin_mean = Calc.Weighted_Mean(n, wts, data);       
			fin_stdv = Calc.Weighted_Stdv(n, tmpmean, wts, data);
			robust_skewness = MVNM.calc_Weighted_Multivariate_Skewness(n, fin_mean, fin_stdv, wts, data);
			robust_Kurtosis = MOut.calc_Weighted_Multivariate_Kurtosis(n, wts, md);
			wsum = Calc.Sum_Of_Weights(n, wts);
		}

		/// <summary>
		/// Starts from mean and stdv, then runs exactly NumbIter passes. Each pass weights the
		/// values against D0 and recomputes D0 from the weight sum, so the cutoff follows the count
		/// of values kept.
		/// </summary>
		public static void Sequential_Classical_Results(int n, int NumbIter, double Crit_Alpha, double[] data, out double init_location, out double init_scale, out double wsum, out double fin_mean, out double fin_stdv, out double robust_skewness, out double robust_Kurtosis)
		{
			int i, nprev;
			nprev = n;
			double D0;
			D0 = Calc.D2_Cutoff_Max(n, 1, Crit_Alpha); 
			double[] md = new double[n];
			double[] wts = new double[n];
			md = (double[])get_Mean_Stdv_Mahalanobis_Distances(n, data, out init_location, out init_scale); 
			// With NumbIter <= 0 the body never runs, and wts stays the all-zero array it was
			// allocated as.
			for(i = 0; i < NumbIter; i++)
			{
				wts = (double[])Mah.get_MD_Classical_Weights(n, D0, md);
				// The (int) cast truncates, so a weight sum of 17.9 sets the next cutoff from 17.
				nprev = (int)MatVec.calc_Sum_of_Vector(n, wts);
				D0 = Calc.D2_Cutoff_Max(nprev, 1, Crit_Alpha); 
				fin_mean = MatVec.calc_Weighted_Mean(n, wts, data);
				fin_stdv = Calc.Weighted_Stdv(n, fin_mean, wts, data);
				md = (double[])get_Mahalanobis_Distances(n, fin_mean, fin_stdv, data);
			}
			fin_mean = MatVec.calc_Weighted_Mean(n, wts, data);
			fin_stdv = Calc.Weighted_Stdv(n, fin_mean, wts, data);
			robust_skewness = MVNM.calc_Weighted_Multivariate_Skewness(n, fin_mean, fin_stdv, wts, data);
			robust_Kurtosis = MOut.calc_Weighted_Multivariate_Kurtosis(n, wts, md);
			wsum = MatVec.calc_Sum_of_Vector(n, wts);
		}

		/// <summary>
		/// Keeps only the location, scale, weight sum and squared scale from Tukey_Biweight. The
		/// one-step values, fin_pred, fin_stdv_mean and the weights are dropped.
		/// </summary>
		public static void Tukey_Biweight_Results(int n, int NumbIter, bool MuSd_Flag, double Location_Tuning_Constant, double Scale_Tuning_Constant, double[] data, out double init_location, out double init_scale, out double wsum, out double fin_mean, out double fin_stdv, out double fin_variance)
		{
			double One_Step_Location, One_Step_Scale, fin_pred, fin_stdv_mean;
			One_Step_Location = One_Step_Scale = fin_pred = fin_stdv_mean = 0.0;

			if(MuSd_Flag)
			{
				init_location = GStat.calc_Mean(n, data); 
				init_scale = GStat.calc_Standard_Deviation(n,	init_location, data);
			}
			else
			{
				init_location = GStat.calc_Median(n, data); 
				init_scale = GStat.calc_MAD_6745(n, init_location, data); 
				// A scale below .001 would inflate every scaled residual, so the IQR is used
				// instead. Dividing the IQR by 1.35 puts it on the standard deviation scale for
				// normal data.
				if(init_scale < .001)
				{
					init_scale = GStat.calc_IQR(n, data) / 1.35;
				}
			}
			double[] wts;
			Tukey_Biweight(n, NumbIter, init_location, init_scale, Location_Tuning_Constant, Scale_Tuning_Constant, data, out One_Step_Location, out One_Step_Scale, out wsum, out fin_mean, out fin_stdv, out fin_pred, out fin_stdv_mean, out wts);
			fin_variance = Math.Pow(fin_stdv, 2.0);
		}

		/// <summary>
		/// Uses the same start and call as the overload above. It also returns fin_pred and
		/// fin_mean_stdv, and pairs the biweight weights with fresh distances to get skewness and
		/// kurtosis.
		/// </summary>
		public static void Tukey_Biweight_Results(int n, int NumbIter, bool MuSd_Flag, double CritAlpha, double Location_Tuning_Constant, double Scale_Tuning_Constant, double[] data, out double init_location, out double init_scale, out double wsum, out double fin_mean, out double fin_stdv, out double fin_pred, out double fin_mean_stdv, out double robust_skewness, out double robust_Kurtosis)
		{
			double One_Step_Location, One_Step_Scale; 
			One_Step_Location = One_Step_Scale = 0.0;

			if(MuSd_Flag)
			{
				init_location = GStat.calc_Mean(n, data); 
				init_scale = GStat.calc_Standard_Deviation(n, init_location, data);
			}
			else
			{
				init_location = GStat.calc_Median(n, data); 
				init_scale = GStat.calc_MAD_6745(n, init_location, data); 
				if(init_scale < .001)
				{
					init_scale = GStat.calc_IQR(n, data) / 1.35;
				}
			}
			double[] wts;
			Tukey_Biweight(n, NumbIter, init_location, init_scale, Location_Tuning_Constant, Scale_Tuning_Constant, data, out One_Step_Location, out One_Step_Scale, out wsum, out fin_mean, out fin_stdv, out fin_pred, out fin_mean_stdv, out wts);
			double[] md = new double[n];
			for(int i = 0; i < n; i++)
			{
				md[i] = Math.Pow(data[i] - fin_mean, 2.0) / Math.Pow(fin_stdv, 2.0);
			}
			robust_skewness = MVNM.calc_Weighted_Multivariate_Skewness(n, fin_mean, fin_stdv, wts, data);
			robust_Kurtosis = MOut.calc_Weighted_Multivariate_Kurtosis(n, wts, md);
		}

		/// <summary>
		/// First takes one biweight step from the start, then iterates the location. Residuals are
		/// always scaled by init_scale times a tuning constant, never by the updated scale. The
		/// scale is returned twice (fin_stdv and fin_pred), and fin_stdv_mean is that scale divided
		/// by sqrt(n).
		/// </summary>
		private static void Tukey_Biweight(int n, int NumbIter, double init_location, double init_scale, double Tukey_Location_Constant, double Tukey_Scale_Constant, double[] data, out double One_Step_Location, out double One_Step_Scale, out double wsum, out double fin_mean, out double fin_stdv, out double fin_pred, out double fin_stdv_mean, out double[] wts)
		{
			wts = new double[n];
			int i, j;
			double tmpmean, tmpstdv;
			tmpmean = init_location;
			tmpstdv = init_scale;

			// A degenerate scale returns the start unchanged with wsum = n. On this path wts is
			// never filled, so it stays all zeros.
			if(tmpstdv < .00001)
			{
				One_Step_Location = init_location; 
				One_Step_Scale = init_scale;
				fin_mean = tmpmean; 
				fin_stdv = tmpstdv; 
				fin_stdv_mean = fin_stdv / Math.Sqrt(n); 
				wsum = n;
				fin_pred = tmpstdv;
				return;
			}

			double[] u = new double[n];
			double[] v = new double[n];  
			for(i = 0; i < n; i++)
			{
				// u drives the location weights and v drives the scale sums. With location
				// constant 6, init_scale 1, start 5 and value 8, u = 0.5, which gives weight
				// (1-0.25)^2 = 0.5625. Values with |u| >= 1 get no weight.
				u[i] = (data[i] - init_location) / (Tukey_Location_Constant * init_scale); 
				v[i] = (data[i] - init_location) / (Tukey_Scale_Constant * init_scale); 
			}
			double c = Tukey_Scale_Constant * init_scale;
			double aplus, bplus, cplus, dplus;
			dplus = cplus = bplus = aplus = 0.0;
			for(i = 0; i < n; i++)
			{
				if(Math.Abs(v[i]) < 1.0)
				{
					aplus = aplus + Math.Pow(v[i], 2.0) * Math.Pow(1.0 - v[i] * v[i], 4.0);
					// aplus and bplus are the numerator and denominator sums of the scale formula
					// used below.
					bplus = bplus + (1.0 - v[i] * v[i]) * (1.0 - 5.0 * v[i] * v[i]);
				}
				if(Math.Abs(u[i]) < 1.0)
				{
					cplus = cplus + data[i] * Math.Pow(1.0 - u[i] * u[i], 2.0);
					dplus = dplus + Math.Pow(1.0 - u[i] * u[i], 2.0);
				}
			}
			double Tukey_Location;
			if(dplus > .000001)
			{
				Tukey_Location = cplus / dplus; 
			}
			else
			{
				Tukey_Location = init_location; 
			}
			double Tukey_Scale;
			if(bplus > .000001)
			{
				// The scale is n/sqrt(n-1) * c * sqrt(aplus) / |bplus|. For example n = 10, c = 9,
				// aplus = 0.4 and bplus = 6 give 3.333 * 9 * 0.632 / 6 ≈ 3.16.
				Tukey_Scale = n / Math.Sqrt(n - 1) * c * Math.Sqrt(aplus) / Math.Abs(bplus);
			}
			else
			{
				Tukey_Scale = init_scale;  
			}
			// The one-step values come from this single update around the start; the loop below
			// does not change them.
			One_Step_Location = Tukey_Location;
			One_Step_Scale = Tukey_Scale;
			i = 0;
			// i++ < NumbIter tests before incrementing, so up to NumbIter + 1 passes run. The loop
			// also stops once the location moves by .000001 or less.
			do
			{
				tmpmean = Tukey_Location;
				for(j = 0; j < n; j++)
				{
					u[j] = (data[j] - tmpmean) / (Tukey_Location_Constant * init_scale); 
					v[j] = (data[j] - tmpmean) / (Tukey_Scale_Constant * init_scale); 
				}
				aplus = cplus = dplus = bplus = 0.0;
				for(j = 0; j < n; j++)
				{
					if(Math.Abs(v[j]) < 1.0)
					{
						aplus = aplus + Math.Pow(v[j], 2.0) * Math.Pow(1.0 - v[j] * v[j], 4.0); 
						bplus = bplus + (1.0 - v[j] * v[j]) * (1.0 - 5.0 * v[j] * v[j]); 
					}
					if(Math.Abs(u[j]) < 1.0)
					{
						cplus = cplus + data[j] * Math.Pow(1.0 - u[j] * u[j], 2.0); 
						dplus = dplus + Math.Pow(1.0 - u[j] * u[j], 2.0); 
						// Final weights come from the last pass, centred on tmpmean, which is the
						// location entering that pass and not the one the pass produced.
						wts[j] = Math.Pow(1.0 - u[j] * u[j], 2.0);
					}
					else
					{
						wts[j] = 0.0;
					}
				}
				c = Tukey_Scale_Constant * init_scale;
				if(dplus > .000001)
				{
					Tukey_Location = cplus / dplus; 
				}
				else
				{
					// The fallbacks inside the loop set wsum, but after the loop wsum is
					// overwritten with dplus.
					Tukey_Location = init_location; 
					wsum = n;
					Tukey_Scale = init_scale;
				}
				if(bplus > .000001)
				{
					Tukey_Scale = (n / Math.Sqrt(n - 1) * c * Math.Sqrt(aplus)) / Math.Abs(bplus);
				}
				else
				{
					Tukey_Scale = init_scale; 
					// Resetting the location here makes the next pass start again from
					// init_location.
					Tukey_Location = init_location;
					wsum = n;
				}
			} while(i++ < NumbIter && Math.Abs(Tukey_Location - tmpmean) > .000001);

			fin_mean = Tukey_Location;
			fin_stdv = Tukey_Scale;
			fin_stdv_mean = fin_stdv / Math.Sqrt(n); 
			fin_pred = Tukey_Scale;
			// The reported weight sum is dplus: the sum of (1-u^2)^2 over the values inside the
			// window on the last pass.
			wsum = dplus;
		}

		/// <summary>
		/// Uses the same start selection as Tukey_Biweight_Results, then keeps the location, scale
		/// a, weight sum and a^2.
		/// </summary>
		public static void Lax_Kafadar_Biweight_Results(int n, int NumbIter, bool MuSd_Flag, double Location_Tuning_Constant, double Scale_Tuning_Constant, double[] data, out double init_location, out double init_scale, out double wsum, out double fin_mean, out double fin_stdv, out double fin_variance)
		{
			if(MuSd_Flag)
			{
				init_location = GStat.calc_Mean(n, data); 
				init_scale = GStat.calc_Standard_Deviation(n, init_location, data); 
			}
			else
			{
				init_location = GStat.calc_Median(n, data); 
				init_scale = GStat.calc_MAD_6745(n, init_location, data); 
				if(init_scale < .001)
				{
					init_scale = GStat.calc_IQR(n, data) / 1.35;
				}
			}
			double pred, fin_mean_stdv;
			pred = fin_mean_stdv = 0.0;
			double[] wts;
			Lax_Kafadar_Biweight(n, NumbIter, init_location, init_scale, Location_Tuning_Constant, Scale_Tuning_Constant, data, out wsum, out fin_mean, out fin_stdv, out pred, out fin_mean_stdv, out wts);
			fin_variance = Math.Pow(fin_stdv, 2.0);
		}

		public static void Lax_Kafadar_Biweight_Results(int n, int NumbIter, bool MuSd_Flag, double Location_Tuning_Constant, double Scale_Tuning_Constant, double Crit_Alpha, double[] data, out double init_location, out double init_scale, out double wsum, out double fin_mean, out double fin_stdv, out double fin_pred, out double fin_mean_stdv, out double robust_skewness, out double robust_Kurtosis)
		{
			if(MuSd_Flag)
			{
				init_location = GStat.calc_Mean(n, data); 
				init_scale = GStat.calc_Standard_Deviation(n, init_location, data); 
			}
			else
			{
				init_location = GStat.calc_Median(n, data); 
				init_scale = GStat.calc_MAD_6745(n, init_location, data); 
				if(init_scale < .001)
				{
					init_scale = GStat.calc_IQR(n, data) / 1.35;
				}
			}
			double[] wts;
			Lax_Kafadar_Biweight(n, NumbIter, init_location, init_scale, Location_Tuning_Constant, Scale_Tuning_Constant, data, out wsum, out fin_mean, out fin_stdv, out fin_pred, out fin_mean_stdv, out wts);

			double[] md = new double[n];
			for(int i = 0; i < n; i++)
			{
				md[i] = Math.Pow(data[i] - fin_mean, 2.0) / Math.Pow(fin_stdv, 2.0);
			}
			robust_skewness = MVNM.calc_Weighted_Multivariate_Skewness(n, fin_mean, fin_stdv, wts, data);
			robust_Kurtosis = MOut.calc_Weighted_Multivariate_Kurtosis(n, wts, md);
		}

		/// <summary>
		/// Works in three stages. First it computes a scale a from the start using the location
		/// constant. Next it iterates a weighted location inside a window of c*a. Finally it
		/// computes a second scale s around that location using the scale constant. a becomes
		/// fin_stdv, s becomes fin_pred, and a/sqrt(n) becomes fin_mean_stdv.
		/// </summary>
		private static void Lax_Kafadar_Biweight(int n, int NumbIter, double init_location, double init_scale, double Kafadar_Location_Constant, double Kafadar_Scale_Constant, double[] data, out double wsum, out double fin_mean, out double fin_stdv, out double fin_pred, out double fin_mean_stdv, out double[] wts)
		{
			wts = new double[n];
			int i, j;
			double tmpmean = init_location;
			double[] wt = new double[n];
			double c = Kafadar_Location_Constant;
			double d = Kafadar_Scale_Constant;
			double a = 0.0;
			double s = 0.0;
			double Tukey_Stdv_Mean = 0.0;
			double bl = 0;
			for(i = 0; i < n; i++)
			{
				wt[i] = 0;
			}
			double tmpsd, u, v1, v2;
			double q = init_scale * c;
			double bw = 0;
			double aw = 0;
			for(i = 0; i < n; i++)
			{
				u = (data[i] - init_location) / q;
				if(Math.Abs(u) < 1)
				{
					v1 = u * u;
					v2 = (1 - v1) * (1 - v1);
					bw = bw + (1 - v1)*(1 - 5 * v1);
					aw = aw + v1 * v2 * v2;
				}
			}
			if(bw > .000001)
			{
				a = q * Math.Sqrt(n * aw) / Math.Abs(bw);
				// This equals a/sqrt(n): for example n = 25 and a = 2 give 0.4. The fallback
				// branch keeps the same relation.
				Tukey_Stdv_Mean = q * Math.Sqrt(aw) / Math.Abs(bw);
			}
			else
			{
				a = init_scale; 
				Tukey_Stdv_Mean = init_scale / Math.Sqrt(n);
			}
			bl = init_location;
			// The location window is rescaled from the starting scale to the new scale a.
			q = c * a;
			// A scale of .000001 or less skips the iteration and returns the start with unit
			// weights.
			if(a > .000001)
			{
				i = 0;
				do
				{
					tmpsd = tmpmean; 
					bw = 0; 
					aw = 0; 
					for(j = 0; j < n; j++)
					{
						wt[j] = 0;
						u = (data[j] - tmpmean) / q; 
						if(Math.Abs(u) < 1)
						{
							wt[j] = (1 - u * u) * (1 - u * u); 
							bw = bw + wt[j]; 
							aw = aw + data[j] * wt[j];
						}
					}
					bl = aw / bw; 
					// Convergence is measured relative to a: with a = 2, the loop stops once the
					// location moves less than .000002.
					if(Math.Abs(bl - tmpsd) / a < .000001)
					{
						break;
					}
					tmpmean = bl;
				} while(i++ < NumbIter);
				// Captures the last pass's weight sum before bw is reused for the scale sums.
				wsum = bw; 
				bw = 0; 
				aw = 0;
				for(j = 0; j < n; j++)
				{
					// The second scale uses a window of init_scale times the scale constant, not
					// a.
					u = (data[j] - bl) / (init_scale * d);
					if(Math.Abs(u) < 1)
					{
						v1 = u * u;
						v2 = (1 - v1) * (1 - v1); 
						bw = bw + (1 - v1)*(1 - 5 * v1); 
						aw = aw + v1*v2*v2;
					}
				}
				if(bw > .000001)
				{
					s = init_scale * d * (Math.Sqrt(n * aw)) / Math.Abs(bw);
				}
				else
				{
					s = init_scale;
				}
			}
			else
			{
				bl = init_location; 
				a = init_scale; 
				s = init_scale; 
				wsum = n;
				for(j = 0; j < n; j++)
				{
					wts[j] = 1.0;
				}
				fin_mean = bl; 
				fin_stdv = a; 
				fin_mean_stdv = Tukey_Stdv_Mean; 
				fin_pred = s;
				return;
			}
			// Weights are copied out only on the iterated path; they are centred on the location
			// that entered the last pass.
			for(j = 0; j < n; j++)
			{
				wts[j] = wt[j];
			}
			fin_mean = bl; 
			fin_stdv = a; 
			fin_mean_stdv = Tukey_Stdv_Mean; 
			fin_pred = s;
		}

		/// <summary>
		/// Gives the squared distance of each value from mean in units of stdv: mean 10, stdv 2 and
		/// value 13 give 9/4 = 2.25.
		/// </summary>
		public static double[] get_Mahalanobis_Distances(int n, double mean, double stdv, double[] data)
		{
			double stdv_sqr = Math.Pow(stdv, 2.0);
			double[] MD = (double[])new double[n];
			for(int i = 0; i < n; i++)
			{
				MD[i] = Math.Pow(data[i] - mean, 2.0) / stdv_sqr;
			}
			return MD;
		}

		public static double[] get_Mean_Stdv_Mahalanobis_Distances(int n, double[] data, out double initial_location, out double initial_scale)
		{
			double mean = GStat.calc_Mean(n, data);
			double variance = GStat.calc_Variance(n, mean, data);
			double[] MD = (double[])new double[n];
			initial_location = mean; 
			initial_scale = Math.Sqrt(variance);
			for(int i = 0; i < n; i++)
			{
				MD[i] = Math.Pow(data[i] - mean, 2.0) / variance;
			}
			return MD;
		}

		/// <summary>
		/// The IQR fallback is applied before initial_scale is set, so callers receive the same
		/// scale the distances were divided by.
		/// </summary>
		public static double[] get_Median_MAD_Mahalanobis_Distances(int n, double[] data, out double initial_location, out double initial_scale)
		{
			double med = GStat.calc_Median(n, data);
			double mad = GStat.calc_MAD_6745(n, med, data);
			double[] MD = (double[])new double[n];
			if(mad < .001)
			{
				mad = GStat.calc_IQR(n, data) / 1.35;
			}
			initial_location = med; 
			initial_scale = mad; 
			double variance = Math.Pow(mad, 2.0);
			for(int i = 0; i < n; i++)
			{
				MD[i] = Math.Pow(data[i] - med, 2.0) / variance;
			}
			return MD;
		}

		/// <summary>
		/// Returns the classical distances at once if no value reaches D0. Otherwise it runs
		/// NumbIter passes of weighting and recomputing D0, then replaces the start with the
		/// weighted mean and stdv. The returned md is always the classical one.
		/// </summary>
		public static double[] get_Sequential_Classical_Initial_MD(int n, int NumbIter, double Crit_Alpha, double[] data, out double initial_location, out double initial_scale)
		{
			int i, nprev;
			nprev = n;
			bool noOut = true;
			double D0 = Calc.D2_Cutoff_Max(n, 1, Crit_Alpha); 
			double mean = GStat.calc_Mean(n, data);
			double variance = GStat.calc_Variance(n, mean, data);
			double[] md = new double[n];
			double[] wts = new double[n];
			initial_location = mean; 
			initial_scale = Math.Sqrt(variance);
			for(i = 0; i < n; i++)
			{
				md[i] = Math.Pow(data[i] - mean, 2.0) / variance;
				wts[i] = 1;
				if(md[i] >= D0)
				{
					noOut = false;
				}
			}
			if(noOut)
			{
				return md;
			}
			// md stays fixed across these passes, so each pass weights the same distances against
			// a cutoff set by the previous pass's count.
			for(i = 0; i < NumbIter; i++)
			{
				wts = (double[])Mah.get_MD_Classical_Weights(n, D0, md);
				nprev = (int)MatVec.calc_Sum_of_Vector(n, wts);
				D0 = Calc.D2_Cutoff_Max(nprev, 1, Crit_Alpha); 
			}
			initial_location = MatVec.calc_Weighted_Mean(n, wts, data);
			initial_scale = Calc.Weighted_Stdv(n, initial_location, wts, data);
			return md;
		}
	}
}
