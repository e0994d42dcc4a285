/*
 * Produces report sections for upper confidence limits (UCLs) on a data column that contains
 * non-detects. menuUCL_WND_Normal_Body reads its options from varValTable and uses
 * ScoutLib.DC.ScoutFix to turn the raw value and detect arrays into vector_count, dupcen_vector
 * and nd_uncen_vector, which every later ScoutLib call receives. It computes all statistics first:
 * counts, detected-only summaries, distribution tests, DL/2 substitution, maximum likelihood and
 * Kaplan-Meier estimates. It then writes rows through outputF and ends with a suggestion block
 * picked from the distribution flags. Output can stop early on a length mismatch, on data with no
 * non-detects (which goes to UCL_FULL_Normal_Body instead), or when validate.Failed_Data_With_NDs
 * reports failure. menuUCL_WND_Gamma_Header prints the title and user-selected options block for
 * the gamma variant.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;


namespace CyriRel
{
	public partial class StatsLibOutputFormatter
	{
		/// <summary>
		/// Takes a value array and its parallel detect array. It returns without printing anything
		/// if the value array is longer than the detect array or if no non-detects remain after
		/// ScoutFix. It stops after the summary rows if validation fails. Otherwise it prints a
		/// single section for columnName that covers the summary, the normality test, DL/2, MLE, KM
		/// and a suggestion block.
		/// </summary>
		public void menuUCL_WND_Normal_Body( double[] raw_dataArray, double[] raw_detectArray, string columnName, 
			 IOutputFormatter outputF, VarValTable varValTable  )
		{			
			// The casts expect the table to hold values of exactly these types, and they are read
			// under the normal-variant keys: full precision, bootstrap count and confidence
			// coefficient.
			bool b_FULL_PRECISION = (bool) varValTable[VAR.b_FULL_PRECISION];
			int i_UCL_WND_NORMAL_NBOOT = (int) varValTable[VAR.i_UCL_WND_NORMAL_NBOOT];
			double d_UCL_WND_NORMAL_CC = (double) varValTable[VAR.d_UCL_WND_NORMAL_CC];
			

			int obs_count = raw_dataArray.Length;
			
			double conf_coefficient	= d_UCL_WND_NORMAL_CC;			
			string[] columnNameVector	= null;
			string cc;
			bool mle_possible;
			bool isprop;
			bool is_gamma_dist	= false;
			bool is_normal_dist	= false;
			bool is_approx_gamma_dist = false;
			bool is_lognormal_dist = false;
							
			double[] dupcen_vector;			//vector of dupcen
			double[] nd_uncen_vector;		//vector of nd_uncen

			// no_obs_count is the number of missing entries in raw_dataArray. It appears as
			// "Number of Missing Values" later, but only when it is above zero.
			int total_no_obs = ScoutLib.PStat.calc_Number_Observations(raw_dataArray);
			int no_obs_count = ScoutLib.PStat.get_No_Observation_Count(total_no_obs, raw_dataArray);
		
			int vector_count;
			// ScoutFix yields vector_count and the two parallel vectors. Every count, test and
			// estimate below is taken from these, not from the raw arrays.
			ScoutLib.DC.ScoutFix( raw_dataArray, raw_detectArray, out vector_count, out dupcen_vector, out nd_uncen_vector, out columnNameVector );

			// This check runs after ScoutFix. A value array longer than the detect array logs an
			// error naming the column, and nothing is written to outputF.
			if ( raw_dataArray.Length > raw_detectArray.Length )
			{
				BlockA.LogMessage.LogError( "Encountered problems with non-detects column: " + columnName + 
					". Check the data!" );
				return;
			}

			//check for the case no non-detects data.  Treat it by a special case -- call
			//UCL_FULL_Normal_Body()
			//
			if ( ScoutLib.NDStat.get_Nondetect_Count( vector_count, nd_uncen_vector ) == 0 )
			{
				// With no non-detects the full-data normal section is used instead, with the same
				// precision flag and coefficient. The bootstrap count is not passed on.
				UCL_FULL_Normal_Body( raw_dataArray, columnName, b_FULL_PRECISION, d_UCL_WND_NORMAL_CC, outputF );
				return;
			}


		
			// cc prefixes every UCL label below, as in cc + "% KM (t) UCL".
			cc = ScoutLib.SForm.get_Confidence_Coefficient_String( conf_coefficient );

			
			// These two values are printed in the summary. They are also compared further down:
			// when they differ, the data has more than one detection limit and the multiple-DL
			// notes are printed.
			double minimum_nd = ScoutLib.NDStat.calc_Minimum_Nondetect( vector_count, dupcen_vector, nd_uncen_vector );
			double maximum_nd = ScoutLib.NDStat.calc_Maximum_Nondetect( vector_count, dupcen_vector, nd_uncen_vector );
			
			
			// is_left_censored chooses which multiple-DL note is printed and whether the "Single
			// Detection Limit Scenario" blocks appear. Those blocks are printed only when this
			// flag is false.
			bool is_left_censored	= ScoutLib.Test.is_Left_Censored_Dataset( vector_count, dupcen_vector, nd_uncen_vector );
			int single_dl_detected_count	= ScoutLib.NDStat.get_Rightmost_Uncensored_Count( vector_count, dupcen_vector, nd_uncen_vector );
			
			// Example: 20 values of which 6 stay detected above the largest DL gives
			// single_dl_nondetect_count 14 and single_dl_nondetect_percent 70.0.
			int single_dl_nondetect_count	= vector_count - single_dl_detected_count;
			double single_dl_nondetect_percent	= 100.0 * single_dl_nondetect_count / vector_count;			
			
			// obs_data holds only detected values. The counts, minimum, maximum, mean, SD and all
			// distribution tests below use this array, not the full vector.
			double[] obs_data		= ScoutLib.Transform.get_Observed_Data_Array( vector_count, dupcen_vector, nd_uncen_vector );
			int nondetect_count		= ScoutLib.NDStat.get_Nondetect_Count( vector_count, nd_uncen_vector );
			int obs_detected_count	= ScoutLib.PStat.calc_Number_Observations( obs_data );
			double obs_maximum		= ScoutLib.GStat.calc_Maximum( obs_detected_count, obs_data );
			double obs_minimum		= ScoutLib.GStat.calc_Minimum( obs_detected_count, obs_data );
			double obs_mean			= ScoutLib.GStat.calc_Mean( obs_detected_count, obs_data );
			double obs_stdv			= ScoutLib.GStat.calc_Standard_Deviation( obs_detected_count, obs_mean, 
													obs_data );
			// This uses vector_count as the denominator. For example, 5 non-detects among 20
			// values gives 25.0, which prints as "25.00%".
			double nondetect_ratio	= 100.0 * nondetect_count / vector_count;
		
			// These flags come from ScoutLib's own tests on the detected values, with lognormality
			// tested on their log transform. The suggestion block at the end checks them in order:
			// normal, gamma, approximate gamma, lognormal.
			is_normal_dist		= ScoutLib.Test.is_Normal_Distribution( obs_detected_count, obs_data );
			is_gamma_dist		= ScoutLib.Test.is_Gamma_Distribution( obs_detected_count, obs_data );
			is_approx_gamma_dist	= ScoutLib.Test.is_Approximate_Gamma_Distribution( obs_detected_count, obs_data );
			
			double[] obs_log_data = ScoutLib.Transform.get_Log_Transformed_Array( obs_detected_count, obs_data );
			is_lognormal_dist	= ScoutLib.Test.is_Lognormal_Distribution( obs_detected_count, obs_log_data );

			// The goodness-of-fit step can only set is_normal_dist to true and never clears it, so
			// the final flag is true if either the ScoutLib test or this step accepts normality.
			// Up to 50 detected values use Shapiro-Wilk; more use Lilliefors, both at 0.95. The
			// printout further down branches on the same threshold of 50 and must stay in step
			// with this one.
			if ( obs_detected_count <= 50 )
			{
				double sw_stat			= ScoutLib.GOF.calc_Shapiro_Wilk_Test( obs_detected_count, obs_data );
				double sw_critical	= ScoutLib.GOF.calc_Shapiro_Wilk_Critical( obs_detected_count, 0.95 );
				
				// Shapiro-Wilk accepts normality when the statistic is at or above the critical
				// value. For example, a statistic of 0.93 against a critical value of 0.905 sets
				// the flag.
				if ( sw_stat >= sw_critical )
					is_normal_dist = true;
			}
			else
			{
				double lt_stat			= ScoutLib.GOF.calc_Lilliefors_Test( obs_detected_count, obs_data );
				double lt_critical	= ScoutLib.GOF.calc_Lilliefors_Critical( obs_detected_count, 0.95 );
			
				// Lilliefors works the other way round: normality is accepted only when the
				// statistic is strictly below the critical value.
				if ( lt_critical > lt_stat )
					is_normal_dist = true;
			}
			
			// The DL/2 substitution covers all vector_count entries, not just detected ones, so
			// its mean and SD mix detected values with substituted non-detects.
			double[] has_dl_by_2_array = ScoutLib.Transform.get_DL_Over_2_Array( vector_count, dupcen_vector, nd_uncen_vector );
			double _50_dl_2_mean = ScoutLib.GStat.calc_Mean( vector_count, has_dl_by_2_array );
			double _50_dl_2_stdv = ScoutLib.GStat.calc_Standard_Deviation( vector_count, _50_dl_2_mean, has_dl_by_2_array );
			double _50_dl_t		 = ScoutLib.UCL.calc_Censored_DL_Over_2_UCL( vector_count, conf_coefficient, 
													dupcen_vector, nd_uncen_vector );


			double mle_mean;
			double mle_stdv;
			double mle_t_ucl;
			double mle_tiku_ucl;
			
			// The assignment inside the condition stores the test result in mle_possible. When MLE
			// cannot be computed, all four MLE outputs become NaN. The printout later tests
			// can_Calc_MLE again and also checks mle_mean for NaN.
			if ( mle_possible = ScoutLib.Test.can_Calc_MLE( vector_count, dupcen_vector, nd_uncen_vector ) )
			{

				mle_mean    = ScoutLib.MLE.calc_MLE_Mean( vector_count, dupcen_vector, nd_uncen_vector );
				mle_stdv    = ScoutLib.MLE.calc_MLE_Stdv( vector_count, dupcen_vector, nd_uncen_vector );


				isprop = ScoutLib.Test.is_Suspect_MLE_Estimate( mle_mean, vector_count, dupcen_vector, nd_uncen_vector );
	
				string mle_string = ScoutLib.MLE.get_Suspect_MLE_String( isprop, mle_mean );

				mle_t_ucl   = ScoutLib.UCL.calc_MLE_T_Cutoff_UCL( vector_count, conf_coefficient, 
						dupcen_vector, nd_uncen_vector );

				mle_tiku_ucl = ScoutLib.UCL.calc_MLE_Tiku_UCL( vector_count, conf_coefficient, 
						dupcen_vector, nd_uncen_vector );

				
			}else
			{
				string mle_string = ScoutLib.MLE.get_Suspect_MLE_String( mle_possible, double.NaN );	
				mle_mean =  double.NaN;
				mle_stdv =  double.NaN;
				mle_tiku_ucl =  double.NaN;
				mle_t_ucl =  double.NaN;
			}
				

			// The Kaplan-Meier mean, SEM, variance and SD all come from the same censored vectors.
			// Only mean, SD and SEM are printed.
			double km_mean	= ScoutLib.KM.calc_Kaplan_Meier_Mean( vector_count, dupcen_vector, nd_uncen_vector );
			double km_sem	= ScoutLib.KM.calc_Kaplan_Meier_SEM( vector_count, dupcen_vector, nd_uncen_vector );
			double km_var	= ScoutLib.KM.calc_Kaplan_Meier_Variance( vector_count, dupcen_vector, nd_uncen_vector );			
			double km_stdv	= ScoutLib.KM.calc_Kaplan_Meier_Standard_Deviation( vector_count, dupcen_vector, nd_uncen_vector );

			double km_t_ucl	= ScoutLib.UCL.calc_Kaplan_Meier_T_Cutoff_UCL( vector_count, conf_coefficient, dupcen_vector, nd_uncen_vector );	
			double km_z_ucl	= ScoutLib.UCL.calc_Kaplan_Meier_Z_UCL( vector_count, conf_coefficient, dupcen_vector, nd_uncen_vector );	


			
			// Both bootstrap UCLs use the i_UCL_WND_NORMAL_NBOOT resamples read from the option
			// table.
			double km_bca_ucl	= ScoutLib.UCL.calc_Kaplan_Meier_BCA_UCL( vector_count,	i_UCL_WND_NORMAL_NBOOT,
				conf_coefficient, dupcen_vector, nd_uncen_vector );

			double km_pct_ucl	= ScoutLib.UCL.calc_Kaplan_Meier_Percentile_UCL( vector_count,
				i_UCL_WND_NORMAL_NBOOT, conf_coefficient, dupcen_vector, nd_uncen_vector );



			// PrintLine takes parallel arrays, one entry per cell: text, position, font style,
			// color and justification ('l', 'r' or 'c'). Every row below keeps the arrays the same
			// length as its text array.
			outputF.PrintLine( new object[]{""},
				new int[]{6},
				new FontStyle[]{FontStyle.Bold},
				new Color[]{Color.Black},
				new char[]{'l'}
			);
			
			outputF.PrintLine( new object[]{columnName},
				new int[]{6},
				new FontStyle[]{FontStyle.Bold},
				new Color[]{Color.Black},
				new char[]{'l'}
			);
			
			outputF.PrintLine( new object[]{ "" },
				new int[]{ 6 },
				new FontStyle[]{ FontStyle.Bold },
				new Color[]{ Color.Black },
				new char[] { 'l' }
				);
			
			// The total reported is vector_count, the count after ScoutFix, rather than the raw
			// array length.
			outputF.PrintLine( new object[]{ "Total Number of Data", ScoutLib.SForm.get_String( b_FULL_PRECISION, vector_count ) },
				new int[]{ 5, 1},
				new FontStyle[]{FontStyle.Regular,
				                FontStyle.Regular}, 
				new Color[]{Color.Black,
				            Color.Black},
				new char[]{'r',
					'r'}
				);
			if ( no_obs_count > 0 )
			{
				outputF.PrintLine( new object[]{ "Number of Missing Values", ScoutLib.SForm.get_String( b_FULL_PRECISION, no_obs_count ) },
					new int[]{ 5, 1},
					new FontStyle[]{FontStyle.Regular,
					                FontStyle.Regular}, 
					new Color[]{Color.Black,
					            Color.Black},
					new char[]{'r',
						'r'}
					);
			}
			outputF.PrintLine( new object[]{ "Number of Non-Detect Data", ScoutLib.SForm.get_String( b_FULL_PRECISION, nondetect_count ) },
				new int[]{ 5, 1},
				new FontStyle[]{FontStyle.Regular,
				                FontStyle.Regular}, 
				new Color[]{Color.Black,
				            Color.Black},
				new char[]{'r',
					'r'}
				);
			
			outputF.PrintLine( new object[]{ "Number of Detected Data", ScoutLib.SForm.get_String( b_FULL_PRECISION, obs_detected_count ) },
				new int[]{ 5, 1},
				new FontStyle[]{FontStyle.Regular,
				                FontStyle.Regular}, 
				new Color[]{Color.Black,
				            Color.Black},
				new char[]{'r',
					'r'}
				);
	
			outputF.PrintLine( new object[]{ "Minimum Detected", ScoutLib.SForm.get_String( b_FULL_PRECISION, obs_minimum ) },
				new int[]{ 5, 1},
				new FontStyle[]{FontStyle.Regular,
				                FontStyle.Regular}, 
				new Color[]{Color.Black,
				            Color.Black},
				new char[]{'r',
					'r'}
				);
			
			outputF.PrintLine( new object[]{ "Maximum Detected", ScoutLib.SForm.get_String( b_FULL_PRECISION, obs_maximum ) },
				new int[]{ 5, 1},
				new FontStyle[]{FontStyle.Regular,
				                FontStyle.Regular}, 
				new Color[]{Color.Black,
				            Color.Black},
				new char[]{'r',
					'r'}
				);
			
			// "F2" formats the percentage with two decimals before the "%" sign is appended.
			outputF.PrintLine( new object[]{ "Percent Non-Detects", nondetect_ratio.ToString( "F2" ) + "%" },
				new int[]{ 5, 1},
				new FontStyle[]{FontStyle.Regular,
				                FontStyle.Regular}, 
				new Color[]{Color.Black,
				            Color.Black},
				new char[]{'r',
					'r'}
				);
			outputF.PrintLine( new object[]{ "Minimum Non-detect", ScoutLib.SForm.get_String( b_FULL_PRECISION, minimum_nd ) },
				new int[]{ 5, 1},
				new FontStyle[]{FontStyle.Regular,
				                FontStyle.Regular}, 
				new Color[]{Color.Black,
				            Color.Black},
				new char[]{'r',
					'r'}
				);
			
			outputF.PrintLine( new object[]{ "Maximum Non-detect", ScoutLib.SForm.get_String( b_FULL_PRECISION, maximum_nd ) },
				new int[]{ 5, 1},
				new FontStyle[]{FontStyle.Regular,
				                FontStyle.Regular}, 
				new Color[]{Color.Black,
				            Color.Black},
				new char[]{'r',
					'r'}
				);

			// A failed data check ends the section here, so the report then holds only the column
			// name and summary counts printed above.
			if ( validate.Failed_Data_With_NDs( vector_count, dupcen_vector, nd_uncen_vector, columnName, outputF ) )
			{
				return;
			}
			
			outputF.PrintLine( new object[]{ "", "" }, 
				new int[]{ 5, 1},
				new FontStyle[]{FontStyle.Regular,
				                FontStyle.Regular},
				new Color[]{Color.Black,
				            Color.Black},
				new char[]{'r',
					'r'}
				);
			
			outputF.PrintLine( new object[]{ "Mean of Detected Data", ScoutLib.SForm.get_String( b_FULL_PRECISION, obs_mean ) },
				new int[]{ 5, 1 },
				new FontStyle[]{FontStyle.Regular,
				                FontStyle.Regular}, 
				new Color[]{Color.Black,
				            Color.Black},
				new char[]{'r',
					'r'}
				);
			
			outputF.PrintLine( new object[]{ "SD of Detected Data", ScoutLib.SForm.get_String( b_FULL_PRECISION, obs_stdv ) },
				new int[]{ 5, 1 },
				new FontStyle[]{FontStyle.Regular,
				                FontStyle.Regular}, 
				new Color[]{Color.Black,
				            Color.Black},
				new char[]{'r',
					'r'}
				);
			
			// A minimum non-detect below the maximum means there are at least two distinct
			// detection limits. Equal values skip this whole block.
			if ( minimum_nd < maximum_nd )
			{
				outputF.PrintLine( new object[]{ "Data with Multiple Detection Limits" },
					new int[]{ 6 },
					new FontStyle[]{FontStyle.Bold},
					new Color[]{ Color.Black },
					new char[]{'c'}
					);
				
				
				outputF.PrintLine( new object[]{ "" },
					new int[]{ 6 },
					new FontStyle[]{FontStyle.Bold},
					new Color[]{ Color.Red},
					new char[]{'l'}
					);

				outputF.PrintLine( new object[]{ "Note: Data have multiple DLs - Use of KM Method is recommended" },
					new int[]{ 6 },
					new FontStyle[]{FontStyle.Bold},
					new Color[]{Color.Red},
					new char[]{'l'}
					);
				
				outputF.PrintLine( new object[]{ "For all methods (except KM, DL/2, and ROS Methods) " },
					new int[]{ 6 },
					new FontStyle[]{FontStyle.Bold},
					new Color[]{Color.Red},
					new char[]{'l'}
					);
			
				// For left-censored data the note says the largest DL is used for all NDs.
				// Otherwise it says detected values below the largest DL count as NDs.
				if ( is_left_censored )
				{			
					outputF.PrintLine( new object[]{ " the Largest DL value is used for all NDs" },
						new int[]{ 6 },
						new FontStyle[]{FontStyle.Bold},
						new Color[]{Color.Red},
						new char[]{'l'}
						);
				}
				else
				{
					outputF.PrintLine( new object[]{  " Observations < Largest DL are treated as NDs" },
						new int[]{ 6 },
						new FontStyle[]{FontStyle.Bold},
						new Color[]{Color.Red},
						new char[]{'l'}
						);

				}
				
				outputF.PrintLine( new object[]{ "" },
					new int[]{ 6 },
					new FontStyle[]{FontStyle.Bold},
					new Color[]{ Color.Black},
					new char[]{'c'}
					);
						
				
				// This block prints the counts computed earlier from the rightmost-uncensored
				// count. For example, 14 treated as non-detect, 6 treated as detected, and
				// "70.00%".
				if ( !is_left_censored )
				{
					outputF.PrintLine( new object[]{ "Single Detection Limit Scenario" },
						new int[]{ 6 },
						new FontStyle[]{FontStyle.Bold},
						new Color[]{ Color.Black },
						new char[]{'c'}
						);
					
					outputF.PrintLine( new object[]{ "" },
						new int[]{ 6 },
						new FontStyle[]{FontStyle.Bold},
						new Color[]{ Color.Red},
						new char[]{'l'}
						);					
				
					outputF.PrintLine( new object[]{ "Number treated as Non-Detect with Single DL", ScoutLib.SForm.get_String( b_FULL_PRECISION, single_dl_nondetect_count ) },
						new int[]{ 5, 1 },
						new FontStyle[]{FontStyle.Regular,
						                FontStyle.Regular},
						new Color[]{ Color.Black,
						             Color.Black },
						new char[]{ 'r',
							'r'}
						);
				
					outputF.PrintLine( new object[]{ "Number treated as Detected with Single DL", ScoutLib.SForm.get_String( b_FULL_PRECISION, single_dl_detected_count ) },
						new int[]{ 5, 1 },
						new FontStyle[]{FontStyle.Regular,
						                FontStyle.Regular},
						new Color[]{ Color.Black,
						             Color.Black },
						new char[]{ 'r',
							'r'}
						);
				
					outputF.PrintLine( new object[]{ "Single DL Non-Detect Percentage", single_dl_nondetect_percent.ToString( "F2" ) + "%" },
						new int[]{ 5, 1 },
						new FontStyle[]{FontStyle.Regular,
						                FontStyle.Regular},
						new Color[]{ Color.Black,
						             Color.Black },
						new char[]{ 'r',
							'r'}
						);

				
					outputF.PrintLine( new object[]{ "" },
						new int[]{ 6 },
						new FontStyle[]{FontStyle.Bold},
						new Color[]{ Color.Black},
						new char[]{'c'}
						);
				}
			}
			// Validation output for the censored data is written between the summary and the
			// normality test section.
			validate.Data_With_NDs( vector_count, dupcen_vector, nd_uncen_vector, outputF );
				

			outputF.PrintLine( new object[]{ "", "" }, 
				new int[]{ 6, 1},
				new FontStyle[]{ FontStyle.Regular,
				                 FontStyle.Regular},
				new Color[]{ Color.Black,
				             Color.Black },
				new char[] { 'c',
					'r'}
				);


			outputF.PrintLine( new object[]{ "Normal Distribution Test with Detected Values Only", "" }, 
				new int[]{ 6, 1},
				new FontStyle[]{ FontStyle.Regular,
				                 FontStyle.Regular},
				new Color[]{ Color.Black,
				             Color.Black },
				new char[] { 'c',
					'r'}
				);


			// The test statistics are computed again here for display, using the same threshold of
			// 50 as the decision above. Because the ScoutLib test can also set the flag, the
			// verdict printed below may read "Normal" even when these numbers alone would reject.
			if ( obs_detected_count <= 50 )
			{
				outputF.PrintLine( new object[]{ "Shapiro Wilk Test Statistic", ScoutLib.SForm.get_String( b_FULL_PRECISION, ScoutLib.GOF.calc_Shapiro_Wilk_Test( obs_detected_count, obs_data ) ) },
					new int[]{ 5, 1},
					new FontStyle[]{ FontStyle.Regular,
					                 FontStyle.Regular},
					new Color[]{ Color.Black,
					             Color.Black },
					new char[] { 'r',
						'r'}
					);

				outputF.PrintLine( new object[]{ "5% Shapiro Wilk Critical Value", ScoutLib.SForm.get_String( b_FULL_PRECISION, ScoutLib.GOF.calc_Shapiro_Wilk_Critical( obs_detected_count, 0.95 ) ) },
					new int[]{ 5, 1},
					new FontStyle[]{ FontStyle.Regular,
					                 FontStyle.Regular},
					new Color[]{ Color.Black,
					             Color.Black },
					new char[] { 'r',
						'r'}
					);

			}
			else
			{
								
				outputF.PrintLine( new object[]{ "Lilliefors Test Statistic", 
					ScoutLib.SForm.get_String( b_FULL_PRECISION, ScoutLib.GOF.calc_Lilliefors_Test( obs_detected_count, obs_data ) ) },
					new int[]{ 5, 1},
					new FontStyle[]{ FontStyle.Regular,
					                 FontStyle.Regular},
					new Color[]{ Color.Black,
					             Color.Black },
					new char[] { 'r',
						'r'}
					);

				outputF.PrintLine( new object[]{ "5% Lilliefors Critical Value", 
					ScoutLib.SForm.get_String( b_FULL_PRECISION, ScoutLib.GOF.calc_Lilliefors_Critical( obs_detected_count, 0.95 ) ) },
					new int[]{ 5, 1},
					new FontStyle[]{ FontStyle.Regular,
					                 FontStyle.Regular},
					new Color[]{ Color.Black,
					             Color.Black },
					new char[] { 'r',
						'r'}
					);
			}

			// The verdict uses the combined flag, printed blue when normal and red when not.
			if ( is_normal_dist )
			{
				outputF.PrintLine( new object[]{ "Data appear Normal at 5% Significance Level", "" },
					new int[]{ 6, 1},
					new FontStyle[]{ FontStyle.Regular,
					                 FontStyle.Regular},
					new Color[]{ Color.Blue,
					             Color.Black },
					new char[] { 'c',
						'r'}
					);
			}
			else
			{
				outputF.PrintLine( new object[]{ "Data not Normal at 5% Significance Level", "" },
					new int[]{ 6, 1},
					new FontStyle[]{ FontStyle.Regular,
					                 FontStyle.Regular},
					new Color[]{ Color.Red,
					             Color.Black },
					new char[] { 'c',
						'r'}
					);
			}

			outputF.PrintLine( new object[]{ "", "" }, 
				new int[]{ 5, 1},
				new FontStyle[]{ FontStyle.Regular,
				                 FontStyle.Regular},
				new Color[]{ Color.Black,
				             Color.Black },
				new char[] { 'r',
					'r'}
				);


			outputF.PrintLine( new object[]{ "DL/2 Substitution Method", "" }, 
				new int[]{ 5, 1},
				new FontStyle[]{ FontStyle.Regular,
				                 FontStyle.Regular},
				new Color[]{ Color.Black,
				             Color.Black },
				new char[] { 'r',
					'r'}
				);
			
			outputF.PrintLine( new object[]{ "Mean", ScoutLib.SForm.get_String( b_FULL_PRECISION, _50_dl_2_mean ) },
				new int[]{ 5, 1},
				new FontStyle[]{ FontStyle.Regular,
				                 FontStyle.Regular},
				new Color[]{ Color.Black,
				             Color.Black },
				new char[] { 'r',
					'r'}
				);

			outputF.PrintLine( new object[]{ "SD", ScoutLib.SForm.get_String( b_FULL_PRECISION, _50_dl_2_stdv ) },
				new int[]{ 5, 1},
				new FontStyle[]{ FontStyle.Regular,
				                 FontStyle.Regular},
				new Color[]{ Color.Black,
				             Color.Black },
				new char[] { 'r',
					'r'}
				);

			
			// _50_dl_t is the censored DL/2 t-UCL from the ScoutLib UCL routine, not a value
			// derived from the mean and SD printed just above.
			outputF.PrintLine( new object[]{ cc + "% DL/2 (t) UCL", ScoutLib.SForm.get_String( b_FULL_PRECISION, _50_dl_t ) },
				new int[]{ 5, 1},
				new FontStyle[]{ FontStyle.Regular,
				                 FontStyle.Regular},
				new Color[]{ Color.Black,
				             Color.Black },
				new char[] { 'r',
					'r'}
				);


			outputF.PrintLine( new object[]{ "Note: DL/2 is not a recommended method." },
				new int[]{ 6 },
				new FontStyle[]{ FontStyle.Bold },
				new Color[]{ Color.Red },
				new char[] { 'l' }
				);

			outputF.PrintLine( new object[]{ "",""},
				new int[]{ 5, 1},
				new FontStyle[]{ FontStyle.Regular,
				                 FontStyle.Regular},				
				new Color[]{ Color.Black,
				             Color.Black},
				new char[]{'r',
					'r'}
				);

			// Both conditions are checked. can_Calc_MLE is evaluated again, and a NaN mean from
			// the MLE routine is also treated as not available, so the row shows "N/A" in either
			// case.
			if ( (!ScoutLib.Test.can_Calc_MLE( vector_count, dupcen_vector, nd_uncen_vector ) ) || 
				( Double.IsNaN( mle_mean ) ) )
			{
				// When the data is not left-censored, the MLE section gets the single-DL scenario
				// heading. The "N/A" branch adds a blank line after it.
				if ( !is_left_censored )
				{
				
					outputF.PrintLine( new object[]{ "Multiple Detection Limits - Single Detection Limit Scenario" },
						new int[]{ 6 },
						new FontStyle[]{ FontStyle.Bold},
						new Color[]{ Color.Red },
						new char[]{ 'c' }
						);

					outputF.PrintLine( new object[]{ "" },
						new int[]{ 6 },
						new FontStyle[]{ FontStyle.Bold},
						new Color[]{ Color.Black },
						new char[]{ 'c' }
						);
				}

				outputF.PrintLine( new object[]{ "Maximum Likelihood Method","N/A"},
					new int[]{ 5, 1 },
					new FontStyle[]{ FontStyle.Regular,
					                 FontStyle.Regular},				
					new Color[]{ Color.Black,
					             Color.Black},
					new char[]{'r',
						'r'}
					);
				
			}else
			{
				// The same heading appears here without the trailing blank line, just before the
				// MLE mean, SD and two UCL rows.
				if ( !is_left_censored )
				{
					outputF.PrintLine( new object[]{ "Multiple Detection Limits - Single Detection Limit Scenario" },
						new int[]{ 6 },
						new FontStyle[]{ FontStyle.Bold},
						new Color[]{ Color.Red },
						new char[]{ 'c' }
						);
				}
				outputF.PrintLine( new object[]{ "Maximum Likelihood Method", "" },
					new int[]{ 5, 1 },
					new FontStyle[]{ FontStyle.Regular,
					                 FontStyle.Regular},
					new Color[]{ Color.Black,
					             Color.Black},
					new char[]{ 'r',
						'r'}
					);

				outputF.PrintLine( new object[]{ "Mean", ScoutLib.SForm.get_String( b_FULL_PRECISION, mle_mean ) },
					new int[]{ 5, 1},
					new FontStyle[]{ FontStyle.Regular,
					                 FontStyle.Regular},
					new Color[]{ Color.Black,
					             Color.Black},
					new char[]{ 'r',
						'r'}
					);
				
				outputF.PrintLine( new object[]{ "SD", ScoutLib.SForm.get_String( b_FULL_PRECISION, mle_stdv ) },
					new int[]{ 5, 1},
					new FontStyle[]{ FontStyle.Regular,
					                 FontStyle.Regular},
					new Color[]{ Color.Black,
					             Color.Black},
					new char[]{ 'r',
						'r'}
					);

				
				outputF.PrintLine( new object[]{ cc + "% MLE (t) UCL", ScoutLib.SForm.get_String( b_FULL_PRECISION, mle_t_ucl ) },
					new int[]{ 5, 1},
					new FontStyle[]{ FontStyle.Regular,
					                 FontStyle.Regular},
					new Color[]{ Color.Black,
					             Color.Black},
					new char[]{ 'r',
						'r'}
					);
			
			
			
				outputF.PrintLine( new object[]{ cc + "% MLE (Tiku) UCL", ScoutLib.SForm.get_String( b_FULL_PRECISION, mle_tiku_ucl )},
					new int[]{ 5, 1},
					new FontStyle[]{ FontStyle.Regular,
					                 FontStyle.Regular},
					new Color[]{ Color.Black,
					             Color.Black},
					new char[]{ 'r',
						'r'}
					);
			}				

			outputF.PrintLine( new object[]{ "",""},
				new int[]{ 5, 1},
				new FontStyle[]{ FontStyle.Regular,
				                 FontStyle.Regular},
				new Color[]{ Color.Black,
				             Color.Black},
				new char[]{ 'r',
					'r'}
				);
			
			// The KM block is printed every time with mean, SD, SEM and four UCLs. Bootstrap rows
			// reflect the configured resample count.
			outputF.PrintLine( new object[]{ "Kaplan Meier(KM) Method", "" },
				 new int[]{ 5, 1 },
				new FontStyle[]{ FontStyle.Regular,
				                 FontStyle.Regular},
				new Color[]{ Color.Black,
				             Color.Black},
				new char[]{ 'r',
					'r'}
				);					

			outputF.PrintLine( new object[]{ "Mean", ScoutLib.SForm.get_String( b_FULL_PRECISION, km_mean ) },
				new int[]{ 5, 1},
				new FontStyle[]{ FontStyle.Regular,
				                 FontStyle.Regular},
				new Color[]{ Color.Black,
				             Color.Black},
				new char[]{ 'r',
					'r'}
				);			
			
			outputF.PrintLine( new object[]{ "SD", ScoutLib.SForm.get_String( b_FULL_PRECISION, km_stdv ) },
				new int[]{ 5, 1},
				new FontStyle[]{ FontStyle.Regular,
				                 FontStyle.Regular},
				new Color[]{ Color.Black,
				             Color.Black},
				new char[]{ 'r',
					'r'}
				);			
			
			outputF.PrintLine( new object[]{ "Standard Error of Mean", ScoutLib.SForm.get_String( b_FULL_PRECISION, km_sem ) },
				new int[]{ 5, 1},
				new FontStyle[]{ FontStyle.Regular,
				                 FontStyle.Regular},
				new Color[]{ Color.Black,
				             Color.Black},
				new char[]{ 'r',
					'r'}
				);			

			outputF.PrintLine( new object[]{ cc + "% KM (t) UCL", ScoutLib.SForm.get_String( b_FULL_PRECISION, 
				km_t_ucl ) },
				new int[]{ 5, 1},
				new FontStyle[]{ FontStyle.Regular,
				                 FontStyle.Regular},
				new Color[]{ Color.Black,
				             Color.Black},
				new char[]{ 'r',
					'r'}
				);			
			outputF.PrintLine( new object[]{ cc + "% KM (z) UCL", ScoutLib.SForm.get_String( b_FULL_PRECISION, km_z_ucl ) },
				new int[]{ 5, 1},
				new FontStyle[]{ FontStyle.Regular,
				                 FontStyle.Regular},
				new Color[]{ Color.Black,
				             Color.Black},
				new char[]{ 'r',
					'r'}
				);
			
			outputF.PrintLine( new object[]{ cc + "% KM (BCA) UCL",  ScoutLib.SForm.get_String( b_FULL_PRECISION, km_bca_ucl ) },
				new int[]{ 5, 1},
				new FontStyle[]{ FontStyle.Regular,
				                 FontStyle.Regular},
				new Color[]{ Color.Black,
				             Color.Black},
				new char[]{ 'r',
					'r'}
				);			
			
			outputF.PrintLine( new object[]{ cc + "% KM (Percentile Bootstrap) UCL", 
				ScoutLib.SForm.get_String( b_FULL_PRECISION, 
				km_pct_ucl ) },
				new int[]{ 5, 1},
				new FontStyle[]{ FontStyle.Regular,
				                 FontStyle.Regular},
				new Color[]{ Color.Black,
				             Color.Black},
				new char[]{ 'r',
					'r'}
				);
			
			outputF.PrintLine( new object[]{ "" },
				new int[]{ 6 },
				new FontStyle[]{ FontStyle.Bold},
				new Color[]{ Color.Black},
				new char[]{ 'c' }
				);
			
			// Suggested UCLs are given only when the coefficient equals 0.95 exactly and the data
			// were judged normal. Any other coefficient with normal data goes to the branch that
			// says recommendations cover only 95%.
			if ( ( ( conf_coefficient == 0.95 ) && ( is_normal_dist ) ) )
			{

				outputF.PrintLine( new object[]{ "Potential UCLs to Use"},
					new int[]{ 6 },
					new FontStyle[]{ FontStyle.Bold},
					new Color[]{ Color.Blue},
					new char[]{ 'c' }
					);

				// The warning line is raised if either suggested KM UCL, t or percentile
				// bootstrap, is above the largest detected value. For example, a km_t_ucl of 12.4
				// with a maximum detected value of 11.0 triggers it.
				bool exceedsMaxIssue = false;
				
				if ( km_t_ucl > obs_maximum )
				{
					exceedsMaxIssue = true;
				}

				outputF.PrintLine( new object[]{ cc + "% KM (t) UCL", ScoutLib.SForm.get_String( b_FULL_PRECISION, 
					km_t_ucl ) },
					new int[]{ 5, 1},
					new FontStyle[]{ FontStyle.Regular,
					                 FontStyle.Regular},
					new Color[]{ Color.Blue,
					             Color.Blue},
					new char[]{ 'r',
						'r'}
					);
				
				if ( km_pct_ucl > obs_maximum )
				{
					exceedsMaxIssue = true;
				}

				outputF.PrintLine( new object[]{ cc + "% KM (Percentile Bootstrap) UCL", 
					ScoutLib.SForm.get_String( b_FULL_PRECISION, km_pct_ucl ) },
					new int[]{ 5, 1},
					new FontStyle[]{ FontStyle.Regular,
					                 FontStyle.Regular},
					new Color[]{ Color.Blue,
					             Color.Blue},
					new char[]{ 'r',
						'r'}
					);
				
				if ( exceedsMaxIssue )
				{
				    outputF.PrintLine( new object[]{"Recommended UCL exceeds the maximum observation"},
						    new int[]{6},
							new FontStyle[]{FontStyle.Bold},
							new Color[]{ Color.Red},
							new char[]{'c'}
				       );
				}
				
				// The blank line and three warning lines follow the suggested UCLs only in this
				// 95% normal branch.
				outputF.PrintBlankLine(6);
				outputF.PrintWarningLine("Note: Suggestions regarding the selection of a 95% UCL are provided to help the user to select the most appropriate 95% UCL.");
				outputF.PrintWarningLine("These recommendations are based upon the results of the simulation studies summarized in Carver, Holloway, and Pratt (2006).");
				outputF.PrintWarningLine("For additional insight, the user may want to consult a statistician.");
			}else if ( is_normal_dist )
			{
				outputF.PrintLine( new object[]{ "Potential UCLs to Use" },
					new int[]{ 6 },
					new FontStyle[]{ FontStyle.Bold},
					new Color[]{ Color.Blue},
					new char[]{ 'c' }
					);

				
				outputF.PrintLine( new object[]{ "" },
					new int[]{ 6 },
					new FontStyle[]{ FontStyle.Bold},
					new Color[]{ Color.Blue},
					new char[]{ 'c' }
					);

				// For normal data with a coefficient other than 0.95, no UCL values are suggested,
				// only this notice.
				outputF.PrintLine( new object[]{ "Recommendation Provided only for 95% Confidence Coefficient" },
					new int[]{ 6 },
					new FontStyle[]{ FontStyle.Bold},
					new Color[]{ Color.Red},
					new char[]{ 'c' }
					);
			}else if ( is_gamma_dist )
			{
                // The branches run in a fixed order, and only the first true flag is reported. For
                // example, data that are not normal but pass both the gamma and lognormal tests
                // get only the gamma message.
                outputF.PrintLine( new object[]{"Data appear Gamma Distributed (0.05)" },
					new int[]{6},
					new FontStyle[]{FontStyle.Bold},
					new Color[]{ Color.Blue},
					new char[]{'c'}
					);
			

			
				outputF.PrintLine( new object[]{ ""},
					new int[]{6},
					new FontStyle[]{FontStyle.Bold},
					new Color[]{ Color.Blue},
					new char[]{'c'}
					);
			
				outputF.PrintLine( new object[]{ "May want to try Gamma UCLs"},
					new int[]{6},
					new FontStyle[]{FontStyle.Bold},
					new Color[]{ Color.Blue},
					new char[]{'c'}
					);
			}else if ( is_approx_gamma_dist )
			{
			
				outputF.PrintLine( new object[]{ "Data follow Appr. Gamma Distribution (0.05)"},
					new int[]{6},
					new FontStyle[]{FontStyle.Bold},
					new Color[]{ Color.Blue},
					new char[]{'c'}
					);
			

				outputF.PrintLine( new object[]{ ""},
					new int[]{6},
					new FontStyle[]{FontStyle.Bold},
					new Color[]{ Color.Blue},
					new char[]{'c'}
					);
			
				outputF.PrintLine( new object[]{ "May want to try Gamma UCLs"},
					new int[]{6},
					new FontStyle[]{FontStyle.Bold},
					new Color[]{ Color.Blue},
					new char[]{'c'}
					);
			}else if ( is_lognormal_dist )
			{
				outputF.PrintLine( new object[]{ "Data appear Lognormal (0.05)"},
					new int[]{6},
					new FontStyle[]{FontStyle.Bold},
					new Color[]{ Color.Blue},
					new char[]{'c'}
					);
			
				outputF.PrintLine( new object[]{ ""},
					new int[]{6},
					new FontStyle[]{FontStyle.Bold},
					new Color[]{ Color.Blue},
					new char[]{'c'}
					);
			
				outputF.PrintLine( new object[]{ "May want to try Lognormal UCLs"},
					new int[]{6},
					new FontStyle[]{FontStyle.Bold},
					new Color[]{ Color.Blue},
					new char[]{'c'}
					);
			} else
			{
		    // This is reached only when the normal, gamma, approximate gamma and lognormal flags
		    // are all false.
		    outputF.PrintLine( new object[]{ "Data do not follow a Discernable Distribution (0.05)"},
					new int[]{6},
					new FontStyle[]{FontStyle.Bold},
					new Color[]{ Color.Blue},
					new char[]{'c'}
					);
			
				outputF.PrintLine( new object[]{ ""},
					new int[]{6},
					new FontStyle[]{FontStyle.Bold},
					new Color[]{ Color.Blue},
					new char[]{'c'}
					);
			
				outputF.PrintLine( new object[]{ "May want to try Non-Parametric UCLs"},
					new int[]{6},
					new FontStyle[]{FontStyle.Bold},
					new Color[]{ Color.Blue},
					new char[]{'c'}
					);
			}

			// An empty subheading closes the section after whichever suggestion branch ran.
			outputF.PrintSubHeading( "" );
		}
		
		
   	/// <summary>
   	/// Writes the header block for the gamma non-detect report: a title row followed by rows for
   	/// the source file, precision, confidence coefficient and bootstrap count. These are read from
   	/// the gamma-specific option keys.
   	/// </summary>
   	public void menuUCL_WND_Gamma_Header( string fileName, IOutputFormatter outputF, VarValTable varValTable )
   	{
		// The same position, style, color and justify arrays are shared by every two-cell row
		// below. The label is right-justified at the first position and the value left-justified
		// at the second.
		int[] posi = new int[]{3, 9};
		FontStyle[] format1 = new FontStyle[]{FontStyle.Bold, FontStyle.Bold};
		FontStyle[] format2 = new FontStyle[]{FontStyle.Regular, FontStyle.Regular};
		Color[] colors1 = new Color[]{ Color.Brown, Color.Brown};
		Color[] colors2 = new Color[]{ Color.Black, Color.Black};
		char[] justify = new char[]{'r', 'l'};
		
		
   		// The title row uses an empty first cell so the title starts at the second position, in
   		// bold brown.
   		outputF.PrintLine( new object[]{ "", "Gamma UCL Statistics for Data Sets with Non-Detects"}, //headings
   	 		posi, //x position
   			format1,
   			colors1, //heading colors
   			justify
   	      );
   	  
		// The "User Selected Options" row is bold, like the title, but black.
		outputF.PrintLine(new object[]{"User Selected Options", ""},
			posi,
			format1,
			colors2,
			justify
		);
		
		outputF.PrintLine(new object[]{"From File   ", fileName},
			posi,
			format2,
			colors2,
			justify
		);

		bool b_FULL_PRECISION = (bool)varValTable[VAR.b_FULL_PRECISION];
		outputF.PrintLine(new object[]{"Full Precision   ", b_FULL_PRECISION ? "ON" : "OFF"},
			posi,
			format2,
			colors2,
			justify
		);
		
		
		double d_UCL_WND_GAMMA_CC = (double)varValTable[VAR.d_UCL_WND_GAMMA_CC]; 
		// TrimStart removes any leading spaces in the formatted coefficient string so the value
		// lines up after the "%" is appended.
		string cc = ScoutLib.SForm.get_Confidence_Coefficient_String(d_UCL_WND_GAMMA_CC) +"%";
		outputF.PrintLine(new object[]{"Confidence Coefficient   ", cc.TrimStart(' ')},
			posi,
			format2,
			colors2,
			justify
		);
		
		// The bootstrap count is printed as a plain integer string, without the precision
		// formatting used elsewhere.
		int i_UCL_WND_GAMMA_NBOOT = (int) varValTable[VAR.i_UCL_WND_GAMMA_NBOOT];
		outputF.PrintLine(new object[]{"Number of Bootstrap Operations   ", 
			i_UCL_WND_GAMMA_NBOOT.ToString()},
			posi,
			format2,
			colors2,
			justify
		);
			
		
		// An empty brown heading ends the header block.
		outputF.PrintHeading("", 12, Color.Brown);
   	}

	}

}
