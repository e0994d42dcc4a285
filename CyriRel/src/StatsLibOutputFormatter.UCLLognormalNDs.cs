/*
 * Builds the report for a lognormal UCL run on data with non-detects, and the header for the
 * nonparametric non-detect run. menuUCL_WND_Lognormal_Body reads its options from the VarValTable
 * and cleans the column through DC.ScoutFix. Data with no non-detects goes to
 * UCL_FULL_Lognormal_Body; otherwise every statistic is computed before anything is printed.
 * Printing then runs through general, raw, log-transformed, DL/2, Log ROS and Kaplan Meier
 * sections, ending early if validation fails or the values cannot be log-transformed. All output
 * goes through IOutputFormatter, using shared style arrays that later lines change, so the order
 * of prints and style changes matters.
 */
using System;
using System.Drawing;
using BlockA;
using ScoutLib;

namespace CyriRel
{
	/// <summary>
	/// Produces formatted Input/Output output for the various ProUCL functions 
	/// </summary>
	public partial class StatsLibOutputFormatter
	{

		//
		/// <summary>
		/// output the results of menuUCL_WND_Lognormal
		/// </summary>
		public void menuUCL_WND_Lognormal_Body
		(double[] raw_dataArray, double[] raw_detectArray,
		 string columnName, IOutputFormatter outputF, VarValTable varValTable)
		{

			// These are unboxing casts, so each table entry must hold exactly a Boolean, an Int32
			// or a Double; a value of another numeric type stored under these keys throws
			// InvalidCastException. nBoot and confCoef feed every bootstrap and UCL call below.
			Boolean bFullPrecision = ((Boolean)varValTable[ VAR.b_FULL_PRECISION ]);
			Int32 nBoot = ((Int32)varValTable[ VAR.i_UCL_WND_LOG_NBOOT ]);
			Double confCoef = ((Double)varValTable[ VAR.d_UCL_WND_LOG_CC ]);
			
			//	Init this for the output
			
            Boolean bNormalAppearing= false;
            // The distribution flags are tested on detected values only and later choose which
            // "Potential UCL to Use" branch prints.
            Boolean bGammaAppearing= false;
            Boolean bApproxGammaAppearing= false;
            // normal_log is first set by Test.is_Lognormal_Distribution and may later be forced
            // true by the goodness-of-fit check on the logged detects; nothing sets it back to
            // false.
            Boolean normal_log= false;
			// Set when the recommended UCL is larger than the largest detected value, which adds a
			// red warning line after the recommendation.
			Boolean flag_max = false;
			
			// Label text for the user's level and for the three fixed Chebyshev levels, reused in
			// the UCL row labels.
			String confCoefString = SForm.get_Confidence_Coefficient_String( confCoef );
			String confCoefString0_95 = SForm.get_Confidence_Coefficient_String( 0.95 );
			String confCoefString0_975 = SForm.get_Confidence_Coefficient_String( 0.975 );
			String confCoefString0_99 = SForm.get_Confidence_Coefficient_String( 0.99 );
			
			
			// Both counts come from the raw column before cleaning; the second is printed under
			// "Number of Missing Values".
			Int32 valid_count_original =
				PStat.calc_Number_Observations( raw_dataArray );
			Int32 observed_count_original =
				PStat.get_No_Observation_Count( valid_count_original, raw_dataArray );

			int valid_count = 0;
			double []values;
			//	UniqueNonDetects0 is dimless!
			double []uniqueNonDetects0;
			String []includedLines;
			
			// ScoutFix fills valid_count and the arrays values and uniqueNonDetects0, which every
			// later censored statistic reads together with valid_count.
			DC.ScoutFix( raw_dataArray, raw_detectArray, out valid_count, out values,
				out uniqueNonDetects0, out includedLines );


			// Logs an error and returns when the data column is longer than the detect column, so
			// nothing is printed for this column.
			if( raw_dataArray.Length > raw_detectArray.Length )
			{
				BlockA.LogMessage.LogError( "Encountered problems with non-detects column: " + 
					columnName + ". Check the data!" );
				return;
			}

			else if ( NDStat.get_Nondetect_Count( valid_count, uniqueNonDetects0 ) == 0 )
			{
				// With no non-detects the full-data lognormal report is printed instead and this
				// method ends, so none of the censored statistics below are computed.
				UCL_FULL_Lognormal_Body( raw_dataArray, columnName, 
					bFullPrecision, nBoot, confCoef, outputF  );
				return;
			}

			double nondetect_min_original;
			double nondetect_max_original;
			
			// Smallest and largest non-detect values, shown in the Raw Statistics rows.
			nondetect_min_original = NDStat.calc_Minimum_Nondetect( valid_count, values,
				uniqueNonDetects0 );
			nondetect_max_original = NDStat.calc_Maximum_Nondetect( valid_count, values,
				uniqueNonDetects0 );


			//	get some handy numbers
			bool is_left_censored_dataset = Test.is_Left_Censored_Dataset( valid_count,
				values, uniqueNonDetects0 );
			int rightmost_uncensored_count =
				NDStat.get_Rightmost_Uncensored_Count( valid_count, values, uniqueNonDetects0 );
			int rightmost_censored_count = valid_count - rightmost_uncensored_count;
			double rightmost_censored_percent = 100.0 * rightmost_censored_count / valid_count;
			// uncensorValues holds the detected values only; detect_count below is its count and
			// sizes every statistic computed from it.
			double[] uncensorValues = Transform.get_Observed_Data_Array( valid_count,
				values, uniqueNonDetects0 );
			
			

			int nondetect_count = NDStat.get_Nondetect_Count( valid_count, uniqueNonDetects0 );
			int detect_count= PStat.calc_Number_Observations( uncensorValues );
			// Count of distinct detected values, printed in General Statistics only.
			int distinct_count= Calc.Distinct_Count( detect_count, uncensorValues );
			// Percent of valid entries that are non-detects; e.g. 6 of 20 gives 30.0, printed as
			// "30.00%". It also selects a branch in the recommendation tree.
			double nondetect_percent = 100.0 * nondetect_count / valid_count;

			

			//	test the distributions of the detected values

			bNormalAppearing = Test.is_Normal_Distribution( detect_count, uncensorValues );
			bGammaAppearing = Test.is_Gamma_Distribution( detect_count, uncensorValues );
			bApproxGammaAppearing =
				Test.is_Approximate_Gamma_Distribution( detect_count, uncensorValues );

			// This logged array is used only by the first lognormal test; the block below logs the
			// same detects again into uncenXln.
			double[] logUncensorValues=
				Transform.get_Log_Transformed_Array( detect_count, uncensorValues );
			normal_log = Test.is_Lognormal_Distribution( detect_count, logUncensorValues );


			double uncensor_max_original;
			double uncensor_min_original;
			double uncensor_mean_original;
			double uncensor_var_original;
			double uncensor_sd_original;
			

			
			// Summary of detected values in original units; uncensor_max_original is also the
			// ceiling each recommended UCL is checked against.
			uncensor_max_original = GStat.calc_Maximum( detect_count, uncensorValues );
			uncensor_min_original = GStat.calc_Minimum( detect_count, uncensorValues );
			uncensor_mean_original = GStat.calc_Mean( detect_count, uncensorValues );
			uncensor_var_original = GStat.calc_Variance( detect_count, uncensor_mean_original,
				uncensorValues );
			uncensor_sd_original = GStat.calc_Standard_Deviation( detect_count, uncensorValues );


			double ux_mean;
			double ux_var;
			double ux_sd;
			// Only one test pair is filled below, chosen by detect_count, and printing uses the
			// same detect_count <= 50 test, so the pair shown is always the filled one.
			double uxshapiro_wilk_test = double.NaN;
			double uxshapiro_wilk_critical = double.NaN;
			double uxlilliefors_test = double.NaN;
			double uxlilliefors_critical = double.NaN;

			double dlover2_mean;
			double dlover2_sd;
			double dlover2_log_mean;
			double dlover2_log_sd;
			Boolean overTwo_CalcLogH;
			double DLOverTwoCensoredLogHStatUCL;

			double llros_mean;
			double llros_sd;
			double ros_mean;
			double ros_sd;
			double llros_stud_t_UCL;
			double llros_percent_boot_UCL;
			double llros_BCA_boot_UCL;
			double llros_H_UCL;

			double km_mean;
			double km_sem;
			double km_sd;
			double km_tcutoff_UCL;
			double km_bca_UCL;
			double km_chebyshev_UCL;
			double km_chebyshev95_UCL;
			double km_chebyshev975_UCL;
			double km_chebyshev99_UCL;
			double km_boot_UCL;

			// Records whether the log block ran; when it did not, every estimate is NaN and
			// printing stops after the raw statistics.
			Boolean canTransformDetectArray;
			
			// The assignment inside the condition keeps the result for the printing stage. The
			// check runs on all valid values, detects and non-detects alike.
			if( canTransformDetectArray = Test.is_Log_Transformable( valid_count, values) )
			{
				double ux_max;
				double ux_min;
				
				//	get an array of logged, uncensored stuff
				double[] uncenXln = Transform.get_Log_Transformed_Array( detect_count, 
					uncensorValues );

				ux_max = GStat.calc_Maximum( detect_count, uncenXln );
				ux_min = GStat.calc_Minimum( detect_count, uncenXln );

				// Mean and SD of the logged detects, printed under Log-Transformed Statistics;
				// ux_sd also picks the band of the recommendation tree (up to 1.0, 1.5, 2.0, or
				// above).
				ux_mean = GStat.calc_Mean( detect_count, uncenXln );

				ux_var = GStat.calc_Variance( detect_count, ux_mean,
					uncenXln );

				// The SD is taken from the variance just computed rather than from the array
				// again.
				ux_sd = GStat.calc_Standard_Deviation( ux_var );

				//  do some statistical tests on the logged detected data to see if its normal
			
				if ( detect_count <= 50 )
				{
					// Shapiro-Wilk is used for up to 50 detects and Lilliefors above that, both at
					// 0.95, which the report labels as the 5% level.
					uxshapiro_wilk_test = GOF.calc_Shapiro_Wilk_Test( detect_count,
						uncenXln);
				
					uxshapiro_wilk_critical= GOF.calc_Shapiro_Wilk_Critical( detect_count,
						0.95 );
					
					// The logged detects pass when W reaches its critical value; e.g. W 0.93
					// against 0.91 sets normal_log true.
					if (uxshapiro_wilk_test >= uxshapiro_wilk_critical )
						normal_log= true;
					
				}
				else
				{
					
					uxlilliefors_test=
						GOF.calc_Lilliefors_Test( detect_count, uncenXln );

                    uxlilliefors_critical=
                        GOF.calc_Lilliefors_Critical( detect_count, 0.95 );
                    
					// Lilliefors passes the other way round: the statistic must not exceed the
					// critical value, e.g. 0.12 against 0.15 passes.
					if ( uxlilliefors_critical >= uxlilliefors_test )
                        normal_log = true;
					
				}

				// The DL/2 array has valid_count entries covering detects and non-detects; its
				// plain and logged mean and SD fill the DL/2 section.
				double[] dlover2Array =
					Transform.get_DL_Over_2_Array( valid_count, values,
					uniqueNonDetects0 );

				double[] dlover2Array_log =
					Transform.get_Log_Transformed_Array( valid_count, dlover2Array);

				dlover2_mean =
					GStat.calc_Mean( valid_count, dlover2Array);
					
				dlover2_sd =
					GStat.calc_Standard_Deviation( valid_count, dlover2_mean,
					dlover2Array);


				dlover2_log_mean =
					GStat.calc_Mean( valid_count, dlover2Array_log );

				dlover2_log_sd =
					GStat.calc_Standard_Deviation( valid_count, dlover2_log_mean,
					dlover2Array_log);
				

				String dummyReturnValue = Test.get_Calc_Log_DL2_UCL_Info_String(
					valid_count, confCoef, values, uniqueNonDetects0 );
												   

                // The H-statistic UCL is computed only when this check passes; otherwise it stays
                // NaN and its row prints "N/A".
                overTwo_CalcLogH= Test.can_Calc_Log_DL_Over_2_H_Stat_UCL_For_Scout(
					valid_count, confCoef, values, uniqueNonDetects0 );

				
				if ( overTwo_CalcLogH )
				{
					DLOverTwoCensoredLogHStatUCL =
						UCL.calc_Log_DL_Over_2_H_Stat_UCL( valid_count, confCoef, values,
						uniqueNonDetects0 );
				}
				
				else
				{
					DLOverTwoCensoredLogHStatUCL= double.NaN;
				}



				// 48  ********** Log-ROS Statistics ************************

				double[] logRosCensoredArray  =
					ROS.get_ROS_Log_Estimated_Array( valid_count, values, uniqueNonDetects0 );

				// logRosCensoredArray has valid_count values in original units; its log gives
				// llros_mean and llros_sd for the H-UCL, while ros_mean and ros_sd in original
				// units feed the t UCL.
				double[] rosCensoredLogArray  =
					Transform.get_Log_Transformed_Array( valid_count, logRosCensoredArray  );

				llros_mean =
					GStat.calc_Mean (valid_count, rosCensoredLogArray );

				llros_sd=
					GStat.calc_Standard_Deviation (valid_count, llros_mean,
					rosCensoredLogArray );

				ros_mean =
					GStat.calc_Mean( valid_count, logRosCensoredArray );

				ros_sd= 
					GStat.calc_Standard_Deviation( valid_count, ros_mean,
						logRosCensoredArray);

				// The t UCL call takes a variance, hence ros_sd squared.
				llros_stud_t_UCL=
                    UCL.calc_Student_T_UCL( valid_count, confCoef, ros_mean,
					ros_sd * ros_sd );


				//  BCA Bootstrap
                
                llros_BCA_boot_UCL
					= UCL.calc_BCA_Bootstrap_UCL( valid_count, nBoot, confCoef, logRosCensoredArray );
                
                //  Percent Bootstrap
                
                llros_percent_boot_UCL
					= UCL.calc_Percentile_Bootstrap_UCL( valid_count, nBoot, confCoef,
						logRosCensoredArray  );


				// Land's H-UCL works on the log-scale mean and SD of the ROS array.
				llros_H_UCL
					= UCL.calc_Lands_H_UCL( valid_count, confCoef, llros_mean,
						llros_sd);
				

				
				//   Kaplan Meier Estimates

				km_mean
					= KM.calc_Kaplan_Meier_Mean( valid_count, values, uniqueNonDetects0 );
				// The Kaplan Meier figures are computed from values and uniqueNonDetects0 directly
				// rather than from a filled-in array.
				km_sem
					= KM.calc_Kaplan_Meier_SEM( valid_count, values, uniqueNonDetects0 );
				double temp
					= KM.calc_Kaplan_Meier_Variance( valid_count, values, uniqueNonDetects0 );
				km_sd
					= KM.calc_Kaplan_Meier_Standard_Deviation( valid_count, values,
						uniqueNonDetects0 ); 
				km_tcutoff_UCL
					= UCL.calc_Kaplan_Meier_T_Cutoff_UCL( valid_count, confCoef, values,
						uniqueNonDetects0 );

				km_bca_UCL
					= UCL.calc_Kaplan_Meier_BCA_UCL( valid_count, nBoot, confCoef, values,
						uniqueNonDetects0 );

				km_chebyshev_UCL= UCL.calc_Kaplan_Meier_Chebyshev_UCL( valid_count,
					confCoef, values, uniqueNonDetects0);

				// The Chebyshev UCL at the user's level and at fixed 0.95, 0.975 and 0.99 are all
				// computed, because the report always lists the fixed levels and the
				// recommendation tree picks among them.
				km_chebyshev95_UCL=
					UCL.calc_Kaplan_Meier_Chebyshev_UCL( valid_count, 0.95, values,
						uniqueNonDetects0 );
				km_chebyshev975_UCL =
					UCL.calc_Kaplan_Meier_Chebyshev_UCL( valid_count, 0.975, values,
						uniqueNonDetects0 );
				km_chebyshev99_UCL
					= UCL.calc_Kaplan_Meier_Chebyshev_UCL( valid_count, 0.99, values,
						uniqueNonDetects0 );

				//		km_boot_UCL    ' = % Bootstrap KM UCL
				km_boot_UCL =
					UCL.calc_Kaplan_Meier_Percentile_UCL( valid_count, nBoot, confCoef, 
						values, uniqueNonDetects0 );
			}
			
			else
			{
				// these are not all returned value.

				overTwo_CalcLogH = false;

				// Every variable printed later must be definitely assigned on both paths, so they
				// get NaN here; printing returns before reaching them when this branch runs.
				ux_mean = double.NaN;
				ux_var = double.NaN;
				ux_sd = double.NaN;

                DLOverTwoCensoredLogHStatUCL = double.NaN;
                dlover2_mean = double.NaN;
                dlover2_sd = double.NaN;
                dlover2_log_mean = double.NaN;
                dlover2_log_sd = double.NaN;
				
                llros_mean = double.NaN;
                llros_sd = double.NaN;
                ros_mean = double.NaN;
                ros_sd = double.NaN;
                llros_stud_t_UCL = double.NaN;
                llros_BCA_boot_UCL = double.NaN;
                llros_percent_boot_UCL = double.NaN;
                llros_H_UCL = double.NaN;
			

				km_mean = double.NaN;
				km_sem = double.NaN;

				km_sd = double.NaN;

				km_tcutoff_UCL = double.NaN;
				km_bca_UCL = double.NaN;
				km_chebyshev_UCL = double.NaN;
				km_boot_UCL = double.NaN;

				km_chebyshev95_UCL = double.NaN;
				km_chebyshev975_UCL = double.NaN;
				km_chebyshev99_UCL = double.NaN;
			}
			
			
			
			
			// Style arrays for one-column lines. PrintLine reads them on each call, so changing
			// colors[0] or justify[0] affects every later one-column line until reset.
			Object[] lineitem = new Object[1];
			Int32 []sizes= { 12};

			FontStyle []faces = { System.Drawing.FontStyle.Bold};

			Color []colors= {Color.Black};

			char []justify= {'l'};


			lineitem[0] = "";
			
			outputF.PrintLine(lineitem, sizes, faces, colors, justify);
			lineitem[0] = columnName;
			outputF.PrintLine(lineitem, sizes, faces, colors, justify);
			lineitem[0] = "";
			outputF.PrintLine(lineitem, sizes, faces, colors, justify);
			// Headings after the column name are centered until justify[0] is reset near the end.
			justify[0] = 'c';

			object[]items= new Object[4];
			// Four-column rows hold label, value, label, value.
			Int32 []widths= {5, 1, 4, 5 };
			FontStyle []faces2= {FontStyle.Regular,
									FontStyle.Regular,
									FontStyle.Regular,
									FontStyle.Regular };
			Color []colors2 = { Color.Black,
									Color.Black,
									Color.Black,
									Color.Black };
			char []justify2 = {'r', 'l', 'r', 'l'};

			// Three-column layout for the recommendation block; its colors and justification are
			// replaced just before that block prints.
			object[]items3 = new Object[3];
			Int32 []widths3 = { 6, 5, 1 };
			FontStyle []faces3 = {FontStyle.Bold,
									 FontStyle.Regular,
									 FontStyle.Regular};
			Color []colors3 = {Color.Black,
								   Color.Black,
								   Color.Black };
			char []justify3 = {'c', 'r', 'l'};
			
			
			lineitem[0] = "General Statistics";
			outputF.PrintLine(lineitem, sizes, faces, colors, justify);
			items[0] = "Number of Valid Data";
			items[1] = SForm.get_String( bFullPrecision, valid_count);
			items[2] = "Number of Detected Data";
			items[3] = SForm.get_String( bFullPrecision, detect_count);
			outputF.PrintLine(items, widths, faces2, colors2, justify2);
			
			items[0] = "Number of Distinct Detected Data";
			items[1] = SForm.get_String( bFullPrecision, distinct_count);


			items[2] = "Number of Non-Detect Data";
			items[3] = SForm.get_String( bFullPrecision, nondetect_count );
			outputF.PrintLine( items, widths, faces2, colors2,
				justify2);

			// The missing-values pair prints only when positive; otherwise both cells are blank so
			// the non-detect percent still lands in the right-hand pair.
			if ( observed_count_original > 0 )
			{
				items[0] = "Number of Missing Values";
				

				items[1] =
					SForm.get_String( bFullPrecision, observed_count_original );

			}
			else
				items[0] = items[1]= "";

			items[2] = "Percent Non-Detects";
			// "F2" gives two decimals using the current culture's decimal separator.
			items[3] = nondetect_percent.ToString( "F2" )+ "%";
			outputF.PrintLine( items, widths, faces2, colors2, justify2);

			
			
			lineitem[0] = "";
			outputF.PrintLine(lineitem, sizes, faces, colors, justify);
			lineitem[0]= "Raw Statistics";

			outputF.PrintLine( lineitem, sizes, faces, colors, justify);
			items[0] = "Minimum Detected";
			items[1] =
                SForm.get_String( bFullPrecision, uncensor_min_original);
			items[2] = "Minimum Non-detect";
			items[3] =
                SForm.get_String( bFullPrecision, nondetect_min_original);

			outputF.PrintLine(items, widths, faces2, colors2, justify2);

			items[0] = "Maximum Detected";
			items[1] =
                SForm.get_String( bFullPrecision, uncensor_max_original);
			items[2] = "Maximum Non-detect";
			items[3] =
                SForm.get_String( bFullPrecision, nondetect_max_original);
			outputF.PrintLine(items, widths, faces2, colors2, justify2);

			
			// When this validation fails the report ends after the raw minimum and maximum rows.
			if ( validate.Failed_Data_With_NDs( 
				valid_count, 
				values, 
				uniqueNonDetects0,
				columnName, outputF ))
			{

				return;
			}
			

			items[0] = "Mean of Detected Data";
			items[1] = SForm.get_String( bFullPrecision, uncensor_mean_original );
			items[2] = "SD of Detected Data";
			items[3] = SForm.get_String( bFullPrecision, uncensor_sd_original );
			outputF.PrintLine(items, widths, faces2, colors2, justify2);

			// A row of four empty cells separates the raw statistics from the next section.
			items[0]= items[1]= items[2]= items[3] = "";
			outputF.PrintLine( items, widths, faces2, colors2, justify2);
			
			
		

			// When the log transform was not possible, the two red lines end the report; colors[0]
			// is left red because nothing prints afterwards.
			if ( canTransformDetectArray == false)
            {
				colors[0] = Color.Red;
				lineitem[0] = "Log-Transformed Statistics Not Available";
				outputF.PrintLine(lineitem, sizes, faces, colors, justify);
				lineitem[0] = "Data is cannot be Log-Transformed!";
				outputF.PrintLine(lineitem, sizes, faces, colors, justify);

				return;
			}
			

			lineitem[0] = "Log-Transformed Statistics";
			outputF.PrintLine(lineitem, sizes, faces, colors, justify);
			items[0] = "Mean of Detected Data";
			items[1] =
                SForm.get_String( bFullPrecision, ux_mean);
			items[2] = "SD of Detected Data";
			items[3] =
                SForm.get_String( bFullPrecision, ux_sd);
			outputF.PrintLine(items, widths, faces2, colors2, justify2);

			// Runs after the log-transformed row, so anything it prints appears before the
			// distribution test heading.
			validate.Data_With_NDs( valid_count, values, uniqueNonDetects0, outputF);

			lineitem[0] = "";

			outputF.PrintLine(lineitem, sizes, faces, colors, justify);
			lineitem[0] = "Lognormal Distribution Test with Detected Values Only";

			outputF.PrintLine(lineitem, sizes, faces, colors, justify);
			


			if ( detect_count <= 50 )
			{
				items[0] = "Shapiro Wilk Test Statistic";
				items[1] =
                    SForm.get_String( bFullPrecision, uxshapiro_wilk_test);
				items[2] = "5% Shapiro Wilk Critical Value";
				items[3] =
                    SForm.get_String( bFullPrecision, uxshapiro_wilk_critical);
			}
            
			else
			{
				items[0] = "Lilliefors Test Statistic";
				items[1] =
                    SForm.get_String( bFullPrecision, uxlilliefors_test);
                
				items[2] = "5% Lilliefors Critical Value";
				items[3] =
                    SForm.get_String( bFullPrecision, uxlilliefors_critical);
			}

			outputF.PrintLine( items, widths, faces2, colors2, justify2);
			
			// The verdict prints blue when normal_log is true and red otherwise; colors[0] goes
			// back to black right after so later headings are not tinted.
			if ( normal_log )
			{
				lineitem[0] = "Data appear Lognormal at 5% Significance Level";
				colors[0] = Color.Blue;
			}

			else
			{
				lineitem[0] = "Data not Lognormal at 5% Significance Level";
				colors[0] = Color.Red;
			}
            

			outputF.PrintLine( lineitem, sizes, faces, colors, justify);
			colors[0] = Color.Black;

			//   Print Estimates
			lineitem[0] = "";
			outputF.PrintLine(lineitem, sizes, faces, colors, justify);
			lineitem[0] = "";
			outputF.PrintLine(lineitem, sizes, faces, colors, justify);
			lineitem[0] = "DL/2 Substitution Method";
			outputF.PrintLine(lineitem, sizes, faces, colors, justify);

			
			items[0] = "Mean";
			items[1] =
                SForm.get_String( bFullPrecision, dlover2_mean);

			
			// The row label is the same either way; only the value changes to "N/A" when the
			// H-statistic could not be computed.
			if ( overTwo_CalcLogH )
			{
				items[2] = confCoefString.ToString() + "% H-Stat (DL/2) UCL";
				items[3] =
                    SForm.get_String( bFullPrecision, DLOverTwoCensoredLogHStatUCL);

			}
			
			else
			{
				items[2] = confCoefString.ToString() + "% H-Stat (DL/2) UCL";
				items[3] = "N/A";
			}
            
			outputF.PrintLine(items, widths, faces2, colors2, justify2);

			items[0] = "SD";
			items[1] = SForm.get_String( bFullPrecision, dlover2_sd);
			// Clearing the right-hand pair keeps the log-scale rows that follow from repeating the
			// H-UCL.
			items[2] = "";
			items[3] = "";
			outputF.PrintLine(items, widths, faces2, colors2, justify2);

			items[0] = "Mean (in Log Scale)";
			items[1] = SForm.get_String( bFullPrecision, dlover2_log_mean);
			outputF.PrintLine( items, widths, faces2, colors2, justify2);

			items[0] = "SD (in Log Scale)";
			items[1] = SForm.get_String( bFullPrecision, dlover2_log_sd);
			outputF.PrintLine( items, widths, faces2, colors2, justify2);

			
			

			// Each Log ROS row pairs one ROS mean or SD with one of its UCLs at the user's level.
			if ( canTransformDetectArray == false )
			{
				lineitem[0] = "";
				outputF.PrintLine(lineitem, sizes, faces, colors, justify);
				lineitem[0] = "Log ROS";
				outputF.PrintLine(lineitem, sizes, faces, colors, justify);
				lineitem[0] = "Not Appilicable for This Data";
				outputF.PrintLine(lineitem, sizes, faces, colors, justify);
			}
			else
			{
				lineitem[0] = "";
				outputF.PrintLine(lineitem, sizes, faces, colors, justify);
				lineitem[0] = "Log ROS Method";
				outputF.PrintLine(lineitem, sizes, faces, colors, justify);

				items[0] = "Mean";
				items[1] = SForm.get_String( bFullPrecision, ros_mean);
				items[2] = confCoefString.ToString() + "% t UCL";
				items[3] = 
					SForm.get_String( bFullPrecision, llros_stud_t_UCL);
				outputF.PrintLine( items, widths, faces2, colors2, justify2);

				items[0] = "SD";
				items[1] =
					SForm.get_String( bFullPrecision, ros_sd);
				items[2] = confCoefString.ToString() + "% Percentile Bootstrap UCL";
				items[3] =
					SForm.get_String( bFullPrecision, llros_percent_boot_UCL);
				outputF.PrintLine( items, widths, faces2, colors2, justify2);

				items[0] = "Mean (in Log Scale)";
				items[1] = SForm.get_String( bFullPrecision, llros_mean);
				items[2] = confCoefString.ToString() + "% BCA Bootstrap UCL";
				items[3] =
					SForm.get_String( bFullPrecision, llros_BCA_boot_UCL);
				outputF.PrintLine( items, widths, faces2, colors2, justify2);

				items[0] = "SD (in Log Scale)";
				items[1] = SForm.get_String( bFullPrecision, llros_sd);
				items[2] = confCoefString.ToString() + "% H-UCL (Log ROS)";
				items[3] =
					SForm.get_String( bFullPrecision, llros_H_UCL);
				outputF.PrintLine( items, widths, faces2, colors2, justify2);
			}
			

		

			// Kaplan Meier rows pair the KM mean, SD and standard error with the t, BCA and
			// percentile bootstrap UCLs.
			lineitem[0] = "";
			outputF.PrintLine(lineitem, sizes, faces, colors, justify);
			lineitem[0] = "Kaplan Meier (KM) Method";
			outputF.PrintLine(lineitem, sizes, faces, colors, justify);

			
			items[0] = "Mean";
			items[1] = SForm.get_String( bFullPrecision, km_mean);
			items[2] = confCoefString.ToString() + "% KM (t) UCL";
			items[3] = SForm.get_String(bFullPrecision, km_tcutoff_UCL);
			outputF.PrintLine(items, widths, faces2, colors2, justify2);
                       

			items[0] = "SD";
			items[1] =
				SForm.get_String( bFullPrecision, km_sd);
			items[2] = confCoefString.ToString() + "% KM (BCA) UCL";
			items[3] =
				SForm.get_String( bFullPrecision, km_bca_UCL);
			outputF.PrintLine( items, widths, faces2, colors2, justify2);


			items[0] = "SE of Mean";
			items[1] =
				SForm.get_String( bFullPrecision, km_sem);
			items[2] = confCoefString.ToString() + "% KM (% Bootstrap) UCL";
			items[3] =
				SForm.get_String( bFullPrecision, km_boot_UCL);
			outputF.PrintLine( items, widths, faces2, colors2, justify2);

			

			// The left cells are blanked once and stay empty for every Chebyshev row below.
			items[0] = "";
			items[1] = "";
			// Chebyshev rows list the user's level in order among 95%, 97.5% and 99%. For 0.90 the
			// rows are 90, 95, 97.5, 99; for 0.95 they are 95, 97.5, 99; for 0.98 they are 95,
			// 97.5, 98, 99.
			if ( confCoef < 0.95 )
			{
				items[2] = confCoefString.ToString() + "% KM (Chebyshev) UCL";
				items[3] =
					SForm.get_String( bFullPrecision, km_chebyshev_UCL);
			}
			else
			{
				items[2] = confCoefString0_95.ToString() + "% KM (Chebyshev) UCL";
				items[3] =
					SForm.get_String( bFullPrecision, km_chebyshev95_UCL);
			}
			outputF.PrintLine( items, widths, faces2, colors2,
				justify2 );

			items[0] = "";
			items[1] = "";
			if ( confCoef < 0.95 )
			{
				items[2] = confCoefString0_95.ToString() + "% KM (Chebyshev) UCL";
				items[3] =
					SForm.get_String( bFullPrecision, km_chebyshev95_UCL);

				outputF.PrintLine( items, widths, faces2, colors2,
					justify2 );
			}

			
			// A level strictly between 0.95 and 0.975 gets its own row after the 95% row.
			if ( confCoef > 0.95 && confCoef < 0.975 )
			{
				items[2] = confCoefString.ToString() + "% KM (Chebyshev) UCL";
				items[3] =
					SForm.get_String( bFullPrecision, km_chebyshev_UCL);
				
				outputF.PrintLine( items, widths, faces2, colors2,
					justify2 );
			}
			
			
			// The 97.5% row is printed for every level.
			items[2] = confCoefString0_975.ToString() + "% KM (Chebyshev) UCL";
			items[3] = SForm.get_String( bFullPrecision, km_chebyshev975_UCL );
			
			
			outputF.PrintLine( items, widths, faces2, colors2,
				justify2 );

				
			// A level strictly between 0.975 and 0.99 goes between the 97.5% and 99% rows.
			if ( confCoef > 0.975 && confCoef < 0.99 )
			{
				items[2] = confCoefString.ToString() + "% KM (Chebyshev) UCL";
				items[3] =
					SForm.get_String( bFullPrecision, km_chebyshev_UCL);
				
				outputF.PrintLine( items, widths, faces2, colors2,
					justify2 );
			}
			
			
			// The 99% row is printed for every level.
			items[2] = confCoefString0_99.ToString() + "% KM (Chebyshev) UCL";
			items[3] = SForm.get_String( bFullPrecision, km_chebyshev99_UCL);
			
			
			outputF.PrintLine( items, widths, faces2, colors2,
				justify2 );
				


			// A level above 0.99 comes last, after the 99% row.
			if ( confCoef > 0.99 )
			{				
				items[2] = confCoefString.ToString() + "% KM (Chebyshev) UCL";
				items[3] =
					SForm.get_String( bFullPrecision, km_chebyshev_UCL);
				
				outputF.PrintLine( items, widths, faces2, colors2,
					justify2 );
			}
			
			
			
			lineitem[0] = "";
			outputF.PrintLine( lineitem, sizes, faces, colors, justify);
	
			// The recommendation block prints in blue, right-aligned label first.
			colors3[0] = Color.Blue;
			colors3[1] = Color.Blue;
			colors3[2] = Color.Blue;

			justify3[0] = 'r';
			justify3[1] = 'c';
			justify3[2] = 'l';

			// Only the first line of the block carries this label; each branch clears items3[0]
			// before its second line.
			items3[0] = "Potential UCL to Use";
			items3[2] = "";

			// The first matching distribution wins, so data that test both Normal and lognormal
			// get the Normal advice and never reach the lognormal tree.
			if ( bNormalAppearing )
			{
				items3[1] = "Data appear Normal (0.05)";
				outputF.PrintLine(items3, widths3, faces3, colors3, justify3);
				items3[0] = "";
				items3[1] = "May want to try Normal UCLs";
				outputF.PrintLine(items3, widths3, faces3, colors3, justify3);
			}

			else if (bGammaAppearing)
			{
				items3[1] = "Data appear Gamma Distributed (0.05)";
				outputF.PrintLine(items3, widths3, faces3, colors3, justify3);
				items3[0] = "";
				items3[1] = "May want to try Gamma UCLs";
				outputF.PrintLine(items3, widths3, faces3, colors3, justify3);
			}
			else if (bApproxGammaAppearing)
			{
				items3[1] = "Data follow Appr. Gamma Distribution (0.05)";
				outputF.PrintLine(items3, widths3, faces3, colors3, justify3);
				items3[0] = "";
				items3[1] = "May want to try Gamma UCLs";
				outputF.PrintLine(items3, widths3, faces3, colors3, justify3);
			}
			else if (normal_log)
			{
				// This is an exact equality test; any other level prints a red notice instead of a
				// recommended UCL.
				if (confCoef != 0.95)
				{
					colors3[1] = Color.Red;
					items3[1] = "Recommendation Provided only";
					outputF.PrintLine(items3, widths3, faces3, colors3, justify3);
					items3[0] = "";
					items3[1] = "for 95% Confidence Coeficient";
					outputF.PrintLine(items3, widths3, faces3, colors3, justify3);
				}
				else
				{
                    //   Now Do first line of recommendations
					justify3[1] = 'r';
					// Example: ux_sd 0.8, 10% non-detects and 50 values give the 95% KM Chebyshev
					// UCL; with 80 values the KM BCA UCL is chosen instead.
					if (ux_sd <= 1.0)
					{
						if (nondetect_percent < 20.0)
						{
							if (valid_count < 70)
							{
								//   KM (Chebyshev) 95%
								if (km_chebyshev95_UCL > uncensor_max_original )
								{
									flag_max= true;
								}
								items3[1] = confCoefString0_95.ToString() + "% KM (Chebyshev) UCL";
								items3[2] = SForm.get_String(bFullPrecision, km_chebyshev95_UCL);
							}
							else
							{
								if (km_bca_UCL > uncensor_max_original) 
								{
									flag_max= true;
								}

								items3[1] = confCoefString.ToString() + "% KM (BCA) UCL";
								items3[2] = SForm.get_String(bFullPrecision, km_bca_UCL);
							}
						}
						else if (nondetect_percent < 40.0)
						{
							if (km_bca_UCL > uncensor_max_original)
							{
								flag_max= true;
							}

							items3[1] = confCoefString.ToString() + "% KM (BCA) UCL";
							items3[2] = SForm.get_String(bFullPrecision, km_bca_UCL);
						}
						else
						{
							// At 40% non-detects or more two UCLs are suggested: the KM t row
							// prints here and the percentile bootstrap row is printed by the
							// shared call below.
							if (km_tcutoff_UCL > uncensor_max_original)
							{
								flag_max= true;
							}

							items3[1] = confCoefString.ToString() + "% KM (t) UCL";
							items3[2] = SForm.get_String(bFullPrecision, km_tcutoff_UCL );
							outputF.PrintLine(items3, widths3, faces3, colors3, justify3);
							if (km_boot_UCL > uncensor_max_original)
							{
								flag_max= true;
							}
							items3[0] = "";
							items3[1] = confCoefString.ToString() + "% KM (% Bootstrap) UCL";
							items3[2] = SForm.get_String(bFullPrecision, km_boot_UCL );
						}
						outputF.PrintLine(items3, widths3, faces3, colors3, justify3);
					}
					else if (ux_sd <= 1.5)
					{
						// For ux_sd above 1.0 up to 1.5, under 50% non-detects picks a Chebyshev
						// level by sample size, otherwise KM BCA.
						if (nondetect_percent < 50.0)
						{
							if (valid_count < 40)
							{
								if (km_chebyshev975_UCL > uncensor_max_original)
								{
									flag_max= true;
								}
								items3[1] = confCoefString0_975.ToString() + "% KM (Chebyshev) UCL";
								items3[2] = SForm.get_String(bFullPrecision, km_chebyshev975_UCL);
							}
							else
							{
								if (km_chebyshev95_UCL > uncensor_max_original)
								{
									flag_max= true;
								}
								items3[1] = confCoefString0_95.ToString() + "% KM (Chebyshev) UCL";
								items3[2] = SForm.get_String(bFullPrecision, km_chebyshev95_UCL);
							}
						}
						else
						{
							if (km_bca_UCL > uncensor_max_original)
							{
								flag_max= true;
							}
							items3[1] = confCoefString.ToString() + "% KM (BCA) UCL";
							items3[2] = SForm.get_String(bFullPrecision, km_bca_UCL);
						}
						outputF.PrintLine(items3, widths3, faces3, colors3, justify3);
					}
					else if (ux_sd <= 2.0)
					{
						// This band uses "<= 50" where the previous band uses "< 50", so exactly
						// 50% non-detects falls in the first branch here.
						if ( nondetect_percent <= 50.0 )
						{
							if (valid_count < 40)
							{
								if (km_chebyshev99_UCL > uncensor_max_original)
								{
									flag_max= true;
								}
								items3[1] = confCoefString0_99.ToString() + "% KM (Chebyshev) UCL";
								items3[2] = 
									SForm.get_String( bFullPrecision, km_chebyshev99_UCL );
							}
							else
							{
								if (km_chebyshev975_UCL > uncensor_max_original)
								{
									flag_max= true;
								}
								items3[1] = confCoefString0_975.ToString() + "% KM (Chebyshev) UCL";
								items3[2] = SForm.get_String( bFullPrecision, km_chebyshev975_UCL);
							}
						}
						else if (valid_count < 40)
						{
							if (km_chebyshev975_UCL > uncensor_max_original)
							{
								flag_max= true;
							}
							items3[1] = confCoefString0_975.ToString() + "% KM (Chebyshev) UCL";
							items3[2] = SForm.get_String( bFullPrecision, km_chebyshev975_UCL);
						}
						else
						{
							if (km_chebyshev95_UCL > uncensor_max_original)
							{
								flag_max= true;
							}

							items3[1] = confCoefString0_95.ToString() + "% KM (Chebyshev) UCL";
							items3[2] = SForm.get_String( bFullPrecision, km_chebyshev95_UCL);
						}
						outputF.PrintLine(items3, widths3, faces3, colors3, justify3);
					}
					else
					{
						// Above 2.0 only the sample size matters: under 60 values gets the 99%
						// Chebyshev UCL, otherwise 97.5%.
						if (valid_count < 60)
						{
							if (km_chebyshev99_UCL > uncensor_max_original)
							{
								flag_max= true;
							}
							items3[1] = confCoefString0_99.ToString() + "% KM (Chebyshev) UCL";
							items3[2] = 
								SForm.get_String( bFullPrecision, km_chebyshev99_UCL );
						}
						else
						{
							if (km_chebyshev975_UCL > uncensor_max_original)
							{
								flag_max= true;
							}
							items3[1] = confCoefString0_975.ToString() + "% KM (Chebyshev) UCL";
							items3[2] = SForm.get_String( bFullPrecision, km_chebyshev975_UCL);
						}
						outputF.PrintLine(items3, widths3, faces3, colors3, justify3);
					}

					// One flag covers both suggested UCLs in the 40%-or-more branch, so the
					// warning shows if either exceeds the maximum detect.
					if (flag_max) // this is the obs max
					{
						colors[0] = Color.Red;
						lineitem[0] = "Warning: Recommended UCL exceeds the maximum observation";
						outputF.PrintLine(lineitem, sizes, faces, colors, justify);
					}
					outputF.PrintBlankLine(6);
					// These notes print only after a lognormal recommendation at the 95% level.
					outputF.PrintWarningLine("Note: Suggestions regarding the selection of a 95% UCL are provided to help the user to select the most appropriate 95% UCL.");
					outputF.PrintWarningLine("These recommendations are based upon the results of the simulation studies summarized in Doe, Roe, and Poe (2006).");
					outputF.PrintWarningLine("For additional insight, the user may want to consult a statistician.");
				}
            }

            else
            {
                // Reached when none of the four distribution tests passed.
                items3[1] = "Data do not follow a Discernable Distribution (0.05)";
                outputF.PrintLine(items3, widths3, faces3, colors3, justify3);
                items3[0] = "";
                items3[1] = "May want to try Nonparametric UCLs";
                outputF.PrintLine( items3, widths3, faces3, colors3, justify3);
            }

			// Every path that reaches this point ends with the DL/2 note, then restores left-hand
			// styles to center and black.
			justify[0] = 'l';
			lineitem[0] =
				"Note: DL/2 is not a recommended method.";
			colors[0] = Color.Red;
			outputF.PrintLine( lineitem, sizes, faces, colors, justify);
			justify[0] = 'c';
			lineitem[0] = "";
			colors[0] = Color.Black;

			// An empty brown sub-heading closes the section.
			outputF.PrintSubHeading( "", 10, Color.Brown );
			return;
		}
		
		
		//
		/// <summary>
		/// print teh heading for the windowed nonparametric output
		/// </summary>
		public void menuUCL_WND_Non_Parametric_Header( String fileName, IOutputFormatter outputF, VarValTable varValTable )
		{

			// Two-column lines: a right-aligned label and a left-aligned value.
			object[] items2= new Object[2];

			int []sizes3 = { 3, 9 };
			
			FontStyle []faces3 = { FontStyle.Bold, FontStyle.Bold };
			
			FontStyle []faces4 = { FontStyle.Regular, FontStyle.Regular };
			
			// Only the title line uses brown; the option lines print in black.
			Color []colors3 = { Color.Brown, Color.Brown };
			Color []colors4 = { Color.Black, Color.Black };


			char []justify3 = { 'r', 'l' };

			items2[0] = "";
			items2[1] = "Nonparametric UCL Statistics for Data Sets with Non-Detects";

			outputF.PrintLine( items2, sizes3, faces3, colors3, justify3);
			items2[0] = "User Selected Options";
			items2[1] = "";
			// The "User Selected Options" line keeps the bold faces but uses black.
			outputF.PrintLine( items2, sizes3, faces3, colors4, justify3);

			items2[0] = "From File   ";
			items2[1] =  fileName;	
			outputF.PrintLine( items2, sizes3, faces4, colors4, justify3);


			
			items2[0] = "Full Precision   ";
            // Unboxing cast; the entry must hold a Boolean, shown as ON or OFF.
            items2[1] = ((Boolean) varValTable[VAR.b_FULL_PRECISION]) ? "ON" : "OFF";
			outputF.PrintLine( items2, sizes3, faces4,  colors4, justify3);


			// The confidence coefficient and bootstrap count here are read from the nonparametric
			// keys, not the lognormal keys used by the body method.
			Double confCoef = (Double) varValTable[ VAR.d_UCL_WND_NP_CC ];
			String numConfS=  SForm.get_Confidence_Coefficient_String( confCoef ) + "%";

			char[] currentWhitespaceChar = { ' ' };
            items2[0] = "Confidence Coefficient   ";
            
			// TrimStart removes any leading spaces from the formatted percentage so it lines up
			// against the label.
			items2[1] =  numConfS.TrimStart( currentWhitespaceChar );

			outputF.PrintLine( items2, sizes3, faces4, colors4, justify3 );


			
			Int32 nBoot = (Int32) varValTable[ VAR.i_UCL_WND_NP_NBOOT ];

            items2[0] = "Number of Bootstrap Operations   ";
			items2[1] = nBoot.ToString();

			outputF.PrintLine( items2, sizes3, faces4, colors4, justify3);


			// An empty brown heading closes the header block.
			outputF.PrintHeading("", 12, Color.Brown);
			return;
		}
		




	}
}
