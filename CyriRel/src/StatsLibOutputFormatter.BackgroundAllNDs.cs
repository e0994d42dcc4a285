/*
 * Builds a background-statistics report for one data column that holds non-detects: every estimate
 * is computed first, then printed row by row through an IOutputFormatter. Settings come from a
 * VarValTable, the raw value and detect arrays pass through DC.ScoutFix, and a column whose valid
 * rows hold no non-detect goes to BS_FULL_All_Body instead. The method families are DL/2
 * substitution, MLE, log ROS, gamma ROS with Wilson-Hilferty and Hawkins-Wixley limits, and
 * Kaplan-Meier. Each family fills its own locals, and the locals of the guarded families start as
 * NaN for when a guard test skips them. The printing half reuses a few sets of parallel value,
 * size, style, colour and justify arrays, so an edit to one entry carries into every later row
 * until it is set back.
 */
using System;
using System.Drawing;

using ScoutLib;
using BlockA;

namespace CyriRel
{
	public partial class StatsLibOutputFormatter
	{
		/// <summary>
		/// Prints the whole report for one column. raw_dataArray and raw_detectArray are read as a
		/// parallel pair, columnName titles the report and names the column in the log error, and
		/// varValTable supplies the flags and parameters. The method returns early in three places:
		/// when the detect column is too short, when there are no non-detects, and when the data
		/// validation after the general counts fails.
		/// </summary>
		public void menuBS_WND_All_Body(double[] raw_dataArray,  double[] raw_detectArray, string columnName, IOutputFormatter outputF, VarValTable varValTable)
		{
			// Each entry is unboxed with a direct cast, so the table must hold a boxed bool, int
			// or double of exactly that type. A boxed int stored under one of the double keys, for
			// example, throws InvalidCastException instead of converting.
			bool b_FULL_PRECISION = (bool)varValTable[VAR.b_FULL_PRECISION];
			// k is the number of future observations used by every next-k prediction limit below.
			// Those limits are computed for any k, but each row that shows them is printed only
			// when k > 1.
			int k = (int)varValTable[VAR.i_BS_WND_ALL_K];
			// B is the resample count passed to the BCA and percentile bootstrap UTLs on the log
			// ROS data, and it is used nowhere else in this method.
			int B = (int)varValTable[VAR.i_BS_WND_ALL_NBOOT];
			// Confidence and coverage are fractions such as 0.95. The confidence is also compared
			// exactly with 0.90, 0.95 and 0.99 further down, and those comparisons decide where
			// the confidence-level percentile row is placed among the fixed percentile rows.
			double d_confidence_a = (double)varValTable[VAR.d_BS_WND_ALL_CC];
			double d_coverage_a   = (double)varValTable[VAR.d_BS_WND_ALL_COVERAGE];

			string[] critValue = null;
			double crit_value;


			// These strings are placed in front of each "%" in the labels. A UTL label, for
			// example, is built as strConfCoef + "% UTL" + strCoverage + "% Coverage", so the
			// strings must not carry their own percent sign.
			string strConfCoef = SForm.get_Confidence_Coefficient_String(d_confidence_a);

			string strCoverage = SForm.get_Confidence_Coefficient_String(d_coverage_a);

			string strCoverage95 = SForm.get_Confidence_Coefficient_String(0.95);

			string strCoverage975 = SForm.get_Confidence_Coefficient_String(0.975);

			string strCoverage99 = SForm.get_Confidence_Coefficient_String(0.99);


			// nobs and num_missing are taken from the raw column before ScoutFix filters it.
			// num_missing feeds only the "Number of Missing Values" row, which is printed only
			// when the count is above zero.
			int nobs = PStat.calc_Number_Observations(raw_dataArray);
			int num_missing = PStat.get_No_Observation_Count(nobs, raw_dataArray);

			int detect_n;

			double[] detect_dataArray;
			double[] detect_detectArray;

			// ScoutFix turns the raw pair into detect_n valid rows, held in detect_dataArray and
			// detect_detectArray. Every statistic after this point works on those outputs and not
			// on the raw arrays; the one exception is the no-non-detect hand-off, which passes
			// raw_dataArray.
			DC.ScoutFix(raw_dataArray, raw_detectArray, out detect_n, out detect_dataArray, out detect_detectArray, out critValue);

			// When the data column is longer than its detect column, the method logs an error
			// naming the column and returns before anything is written to outputF.
			if (raw_dataArray.Length > raw_detectArray.Length)
			{
				LogMessage.LogError("Encountered problems with non-detects column: " + columnName + ". Check the data!");
				return;
			}

			// With zero non-detects among the valid rows, the raw data goes whole to
			// BS_FULL_All_Body with the same flag, k, confidence and coverage. The literal 2000 is
			// passed in the place where B might be expected.
			if (NDStat.get_Nondetect_Count(detect_n, detect_detectArray) == 0)
			{
				BS_FULL_All_Body(raw_dataArray, columnName, b_FULL_PRECISION, k, 2000, d_confidence_a,d_coverage_a,outputF);
				return;
			}

			// The tolerance factor is taken over all detect_n valid rows, detected or not, and
			// appears only in the general statistics block.
			double calc_tol = Tol.calc_Tolerance_K_Factor(detect_n, d_coverage_a, d_confidence_a);
	
			// dmin and dmax are the smallest and largest non-detect values. The test dmin < dmax
			// later marks data with more than one detection limit and switches on the single-DL
			// notes; with a single limit the two are equal.
			double dmin = NDStat.calc_Minimum_Nondetect(detect_n, detect_dataArray, detect_detectArray);
			double dmax = NDStat.calc_Maximum_Nondetect(detect_n, detect_dataArray, detect_detectArray);

			Test.is_Left_Censored_Dataset(detect_n, detect_dataArray, detect_detectArray);

			// lucl_count and its complement gucl_count split detect_n for the single-DL scenario.
			// lucl_count is printed as the number treated as detected and gucl_count as the number
			// treated as non-detect. For example, detect_n = 10 with lucl_count = 6 gives
			// gucl_count = 4, and pct_left_censored = 100.0 * 4 / 10 = 40.0, shown as 40.00%.
			int lucl_count = NDStat.get_Rightmost_Uncensored_Count(detect_n, detect_dataArray, detect_detectArray);
			int gucl_count = detect_n - lucl_count;

			double pct_left_censored = 100.0 * gucl_count / detect_n;
			
			// detect_data_array keeps only the detected values. All distribution tests, the raw
			// and log summaries of detects, and the gamma fit of detects work on this shorter
			// array, which is why the report headings say "with Detected Values Only".
			double[] detect_data_array	= Transform.get_Observed_Data_Array(detect_n, detect_dataArray, detect_detectArray);
			
			int detect_count	= PStat.calc_Number_Observations(detect_data_array);
			int n_non_detects	= NDStat.get_Nondetect_Count(detect_n, detect_detectArray);
			int distinct_detect = Calc.Distinct_Count(detect_count, detect_data_array);

			// The 100.0 factor makes the division floating point. Three non-detects in eight valid
			// rows give 100.0 * 3 / 8 = 37.5, printed with two decimals as 37.50%; integer
			// arithmetic would have dropped the fraction and given 37.
			double d_percent_non	= 100.0 * n_non_detects / detect_n;

			double d_min_detect = GStat.calc_Minimum(detect_count, detect_data_array);
			double d_max_detect = GStat.calc_Maximum(detect_count, detect_data_array);

			// Mean, variance and SD of the detects feed the raw half of the summary table. The
			// mean also feeds the gamma scale estimate further down.
			double d_mean_detect	= GStat.calc_Mean(detect_count, detect_data_array);
			double var_detect	= GStat.calc_Variance(detect_count, d_mean_detect, detect_data_array);
			double d_stdv_detect	= GStat.calc_Standard_Deviation(var_detect);

			// The four flags choose the summary text in results and are checked in the order
			// normal, gamma, approximate gamma, lognormal. is_normal_detect and
			// is_lognormal_detect also colour the normal and lognormal verdicts in the test table.
			bool is_normal_detect	= Test.is_Normal_Distribution(detect_count, detect_data_array);
			bool is_gamma_detect	= Test.is_Gamma_Distribution(detect_count, detect_data_array);
			bool is_gamma_approx_detect		= Test.is_Approximate_Gamma_Distribution(detect_count, detect_data_array);

			// The lognormal test runs on the logs of the detected values only. This is separate
			// from the transformability test below, which looks at all valid rows.
			double[] yval = Transform.get_Log_Transformed_Array(detect_count, detect_data_array);
			bool is_lognormal_detect	= Test.is_Lognormal_Distribution(detect_count, yval);
 
			// The log summary values stay NaN when the data cannot be logged. In that case the
			// rows that would print them are replaced by a "Not Available" notice and blank cells.
			double log_dmin	= double.NaN;
			double log_dmax = double.NaN;

			double log_dmin_detected   = double.NaN;
			double log_dmax_detected   = double.NaN;
			double d_mean_log_detect	= double.NaN;
			double var_log_detect		= double.NaN;
			double d_stdv_log_detect	= double.NaN;
			
			// Log statistics require every valid value, detected or not, to pass
			// is_Log_Transformable. The flag is reused to choose the printed layout of the
			// summary, test, DL/2 and MLE/ROS sections.
			bool is_log_transformable	= Test.is_Log_Transformable(detect_n, detect_dataArray);
			if (is_log_transformable)
			{
				// yval1 logs all valid rows so that the smallest and largest non-detect can be
				// read on the log scale with the same detect flags. yval2 logs only the detected
				// values, for the log mean, SD, minimum and maximum of detects.
				double[] yval1 = Transform.get_Log_Transformed_Array(detect_n, detect_dataArray);

				log_dmin = NDStat.calc_Minimum_Nondetect(detect_n, yval1, detect_detectArray);
				log_dmax = NDStat.calc_Maximum_Nondetect(detect_n, yval1, detect_detectArray);

				double[] yval2 = Transform.get_Log_Transformed_Array(detect_count, detect_data_array);

				log_dmax_detected	= GStat.calc_Maximum(detect_count, yval2);
				log_dmin_detected	= GStat.calc_Minimum(detect_count, yval2);
				d_mean_log_detect	= GStat.calc_Mean(detect_count, yval2);
				var_log_detect		= GStat.calc_Variance(detect_count, d_mean_log_detect, yval2);
				d_stdv_log_detect = GStat.calc_Standard_Deviation(var_log_detect);
			}

			double d_gof_test;
			double d_gof_critical;

			// Shapiro-Wilk is used for up to 50 detected values and Lilliefors above that. The
			// same <= 50 split recurs in the log test and in every label and verdict of the test
			// table, so all of them have to change together. Both critical values are taken at
			// 0.95, which matches the "5%" in the printed labels.
			if (detect_count <= 50)
			{
				d_gof_test			= GOF.calc_Shapiro_Wilk_Test(detect_count, detect_data_array);
				d_gof_critical		= GOF.calc_Shapiro_Wilk_Critical(detect_count, 0.95);
			}
			else
			{
				d_gof_test			= GOF.calc_Lilliefors_Test(detect_count, detect_data_array);
				d_gof_critical		= GOF.calc_Lilliefors_Critical(detect_count, 0.95);
			}

			// ydata holds the data for all detect_n rows that the report labels "DL/2 Substitution
			// Method". Its mean and SD drive the normal limits here; after a log transform they
			// also drive the lognormal DL/2 limits further down.
			double[] ydata = Transform.get_DL_Over_2_Array(detect_n, detect_dataArray, detect_detectArray);

			double d_mean_dl		= GStat.calc_Mean(detect_n, ydata);
			double d_stdv_dl		= GStat.calc_Standard_Deviation(detect_n, d_mean_dl, ydata);

			// These are normal-theory UTL, UPL and percentiles from the DL/2 mean and SD. zpct is
			// the percentile at the confidence level itself. It is printed only when that level is
			// not exactly one of the fixed 90, 95 or 99 percent rows.
			double d_ntl_mean_dl_i	= UBS.calc_Normal_UTL(detect_n, d_mean_dl, d_stdv_dl, d_coverage_a, d_confidence_a, out crit_value); 
			double d_upl_mean_dl	= UBS.calc_Normal_UPL(detect_n, d_mean_dl, d_stdv_dl, d_confidence_a);
			double zpct				= UBS.calc_Normal_Percentile(detect_n, d_mean_dl, d_stdv_dl, d_confidence_a);
			double zp90				= UBS.calc_Normal_Percentile(detect_n, d_mean_dl, d_stdv_dl, 0.90);
			double zp95				= UBS.calc_Normal_Percentile(detect_n, d_mean_dl, d_stdv_dl, 0.95);
			double zp99				= UBS.calc_Normal_Percentile(detect_n, d_mean_dl, d_stdv_dl, 0.99);

			// Prediction limits for the next k single values and for the mean of the next k
			// values. Both are computed for every k, but they are printed only when k > 1.
			double d_upl_dl_knew	= UBS.calc_Normal_UPL_Next_K_Observations(detect_n, k, d_mean_dl, d_stdv_dl, d_confidence_a);
			double d_upl_dl_kbar	= UBS.calc_Normal_UP_Mean_Next_K_Observations(detect_n, k, d_mean_dl, d_stdv_dl, d_confidence_a);

			// The MLE results start as NaN and stay so unless can_Calc_MLE accepts the data. When
			// it does not, the report prints "N/A" for the MLE column instead of these values.
			double d_mean_mle		= double.NaN;
			double d_stdv_mle		= double.NaN;

			double d_ntl_mean_mle_i	= double.NaN;
			double d_upl_mean_mle	= double.NaN;
			double mle_zpct			= double.NaN;
			double mle_zp90		= double.NaN;
			double mle_zp95		= double.NaN;
			double mle_zp99		= double.NaN;

			double d_upl_mle_knew	= double.NaN;
			double d_upl_mle_kbar	= double.NaN;

			bool can_calc_MLE = Test.can_Calc_MLE(detect_n, detect_dataArray, detect_detectArray);
			if (can_calc_MLE)
			{
				// The MLE mean and SD are estimated from all valid rows together with their detect
				// flags. They then feed the same normal-theory limit routines that the DL/2 data
				// uses above.
				d_mean_mle			= ScoutLib.MLE.calc_MLE_Mean(detect_n, detect_dataArray, detect_detectArray);
				d_stdv_mle			= ScoutLib.MLE.calc_MLE_Stdv(detect_n, detect_dataArray, detect_detectArray);

				d_ntl_mean_mle_i	= UBS.calc_Normal_UTL(detect_n, d_mean_mle, d_stdv_mle, d_coverage_a, d_confidence_a, out crit_value);
				d_upl_mean_mle		= UBS.calc_Normal_UPL(detect_n, d_mean_mle, d_stdv_mle, d_confidence_a);
				mle_zpct			= UBS.calc_Normal_Percentile(detect_n, d_mean_mle, d_stdv_mle, d_confidence_a);
				mle_zp90			= UBS.calc_Normal_Percentile(detect_n, d_mean_mle, d_stdv_mle, 0.90); 
				mle_zp95			= UBS.calc_Normal_Percentile(detect_n, d_mean_mle, d_stdv_mle, 0.95);
				mle_zp99			= UBS.calc_Normal_Percentile(detect_n, d_mean_mle, d_stdv_mle, 0.99);

				d_upl_mle_knew		= UBS.calc_Normal_UPL_Next_K_Observations(detect_n, k, d_mean_mle, d_stdv_mle, d_confidence_a);
				d_upl_mle_kbar		= UBS.calc_Normal_UP_Mean_Next_K_Observations(detect_n, k, d_mean_mle, d_stdv_mle, d_confidence_a);
			}

			// These defaults cover every value computed inside the log block below. Each one stays
			// NaN when the valid data cannot be logged.
			double d_log_gof_test		= double.NaN;
			double d_log_gof_critical	= double.NaN;

			double d_mean_log_dl	= double.NaN;
			double d_stdv_log_dl	= double.NaN;

			double d_karslon_utl		= double.NaN;
			double d_upl_log_i_dl		= double.NaN;
			double d_upl_log_knew		= double.NaN;
			double d_upl_log_p90		= double.NaN;
			double d_upl_log_p95		= double.NaN;
			double d_upl_log_p99		= double.NaN;
			double d_upl_log_n_k		= double.NaN;
			double d_upl_log_k_n_k	= double.NaN;

			double ros_lmean		= double.NaN;
			double ros_lstdv		= double.NaN;
			double mean_ros		= double.NaN;
			double ros_stdv		= double.NaN;

			double ros_utl			= double.NaN;
			double ros_upl			= double.NaN;
			double ros_zpct		= double.NaN;
			double ros_p90			= double.NaN;
			double ros_p95			= double.NaN;
			double ros_p99			= double.NaN;
			double ros_upl_knew	= double.NaN;
			double ros_upl_kbar	= double.NaN;

			double bca_utl			= double.NaN;
			double boot_utl		= double.NaN;

			// need_KHat stays false unless the log block runs and the detected values support a
			// gamma shape estimate. Its final value selects the whole gamma-or-KM layout near the
			// end of the report.
			bool need_KHat = false;

			double kHat			= double.NaN;
			double kStar			= double.NaN;
			double thetaStar		= double.NaN;
			double nu_star		= double.NaN;
			double test			= double.NaN;
			double crit			= double.NaN;
			double hTest			= double.NaN;
			double hCrit			= double.NaN;

			// This is the same test as is_log_transformable, so this block and the earlier log
			// summary run or skip together. It holds the lognormal DL/2 limits, the log ROS
			// estimates, the bootstrap UTLs and the gamma fit of detects.
			if (Test.is_Log_Transformable(detect_n, detect_dataArray))
			{

				// The log-scale normality test also runs on detected values only, with the same <=
				// 50 split between Shapiro-Wilk and Lilliefors as the raw test.
				double[] yval3 = Transform.get_Log_Transformed_Array(detect_count, detect_data_array);

				if (detect_count <= 50)
				{
					d_log_gof_test		= GOF.calc_Shapiro_Wilk_Test(detect_count, yval3);
					d_log_gof_critical	= GOF.calc_Shapiro_Wilk_Critical(detect_count, 0.95);
				}
				else
				{
					d_log_gof_test		= GOF.calc_Lilliefors_Test(detect_count, yval3);
					d_log_gof_critical	= GOF.calc_Lilliefors_Critical(detect_count, 0.95);
				}

				// log_ydata is the DL/2 data on the log scale. Its mean and SD are printed as
				// "Mean (Log Scale)" and "SD (Log Scale)" and drive the lognormal DL/2 limits.
				double[] log_ydata = Transform.get_Log_Transformed_Array(detect_n, ydata);

				d_mean_log_dl	= GStat.calc_Mean(detect_n, log_ydata);
				d_stdv_log_dl	= GStat.calc_Standard_Deviation(detect_n, d_mean_log_dl, log_ydata);

				d_karslon_utl		= UBS.calc_Log_UTL(detect_n, d_mean_log_dl, d_stdv_log_dl, d_coverage_a, d_confidence_a);
				d_upl_log_i_dl		= UBS.calc_Log_UPL(detect_n, d_mean_log_dl, d_stdv_log_dl, d_confidence_a);
				// d_upl_log_knew holds the lognormal percentile at the confidence level, not a
				// next-k limit. It is printed beside zpct in the confidence-level "% Percentile
				// (z)" rows.
				d_upl_log_knew		= UBS.calc_Log_Percentile(detect_n, d_mean_log_dl, d_stdv_log_dl, d_confidence_a);

				d_upl_log_p90		= UBS.calc_Log_Percentile(detect_n, d_mean_log_dl, d_stdv_log_dl, 0.90);
				d_upl_log_p95		= UBS.calc_Log_Percentile(detect_n, d_mean_log_dl, d_stdv_log_dl, 0.95);
				d_upl_log_p99		= UBS.calc_Log_Percentile(detect_n, d_mean_log_dl, d_stdv_log_dl, 0.99);

				// These two values are the lognormal next-k limits on the DL/2 data: one for k
				// single values and one for the mean of k values. They are printed only when k >
				// 1.
				d_upl_log_n_k		= UBS.calc_Log_UPL_Next_K_Observations(detect_n, k, d_mean_log_dl, d_stdv_log_dl, d_confidence_a);
				d_upl_log_k_n_k	= UBS.calc_Log_UP_Mean_Next_K_Observations(detect_n, k, d_mean_log_dl, d_stdv_log_dl, d_confidence_a);

				// The ROS estimates fill in a value for every one of the detect_n rows. The limits
				// use the mean and SD of their logs (ros_lmean, ros_lstdv). The untransformed mean
				// and SD are printed only as the "in Original Scale" summary.
				double[] ros_hybrid_ydata	= ROS.get_ROS_Log_Estimated_Array(detect_n, detect_dataArray, detect_detectArray);

				double[] ys = Transform.get_Log_Transformed_Array(detect_n, ros_hybrid_ydata);

				// y-transform
				ros_lmean		= GStat.calc_Mean(detect_n, ys);
				ros_lstdv		= GStat.calc_Standard_Deviation(detect_n, ros_lmean, ys);

				// No transform
				mean_ros = GStat.calc_Mean(detect_n, ros_hybrid_ydata);
				ros_stdv = GStat.calc_Standard_Deviation(detect_n, mean_ros, ros_hybrid_ydata);

				// Every log ROS limit comes from the log-scale mean and SD through the lognormal
				// routines, so the log-scale pair must be computed before this point.
				ros_utl		= UBS.calc_Log_UTL(detect_n, ros_lmean, ros_lstdv, d_coverage_a, d_confidence_a);
				ros_upl		= UBS.calc_Log_UPL(detect_n, ros_lmean, ros_lstdv, d_confidence_a);
				ros_zpct	= UBS.calc_Log_Percentile(detect_n, ros_lmean, ros_lstdv, d_confidence_a);

				ros_p90		= UBS.calc_Log_Percentile(detect_n, ros_lmean, ros_lstdv, 0.90);
				ros_p95		= UBS.calc_Log_Percentile(detect_n, ros_lmean, ros_lstdv, 0.95);
				ros_p99		= UBS.calc_Log_Percentile(detect_n, ros_lmean, ros_lstdv, 0.99);

				ros_upl_knew		= UBS.calc_Log_UPL_Next_K_Observations(detect_n, k, ros_lmean, ros_lstdv, d_confidence_a);
				ros_upl_kbar		= UBS.calc_Log_UP_Mean_Next_K_Observations(detect_n, k, ros_lmean, ros_lstdv, d_confidence_a);

				// Both bootstrap UTLs resample the ROS-filled data B times. They are printed only
				// in the log ROS column of the branch where MLE is also available.
				bca_utl = UBS.calc_BCA_Bootstrap_UTL(detect_n, B, d_confidence_a, d_coverage_a, ros_hybrid_ydata);

				boot_utl = UBS.calc_Percentile_Bootstrap_UTL(detect_n, B, d_confidence_a, d_coverage_a, ros_hybrid_ydata);

				// The gamma fit of detects sits inside the log block. When the data cannot be
				// logged, need_KHat therefore stays false and the report takes the "Gamma
				// Statistics Not Available" branch, even if the gamma ROS block below still runs.
				need_KHat = Test.can_Calc_K_Hat(detect_count, detect_data_array);

				if (need_KHat)
				{
					// kStar is the bias-corrected shape from kHat. thetaStar follows from kStar
					// and the mean of detects, and nu_star follows from kStar and the count of
					// detects.
					kHat				= GAM.calc_K_Hat(detect_count, detect_data_array);
					kStar				= GAM.calc_K_Star(detect_count, kHat);

					GAM.calc_Theta_Hat(d_mean_detect, kHat);

					thetaStar	= GAM.calc_Theta_Star(d_mean_detect, kStar);

					GAM.calc_NU_Hat(detect_count, kHat);
					nu_star		= GAM.calc_NU_Star(detect_count, kStar);
	
					// The A-D and K-S critical values are taken at 0.95 and depend on kHat, so
					// they exist only when a shape estimate does. These four numbers later decide
					// the printed gamma verdict.
					crit			= GOF.calc_Anderson_Darling_Critical_Value(detect_count, 0.95, kHat);
					test			= GOF.calc_Anderson_Darling_A_Square_Value(detect_count, detect_data_array);

					hCrit			= GOF.calc_Kolmogorov_Smirnov_Critical_Value(detect_count, 0.95, kHat);
					hTest			= GOF.calc_Kolmogorov_Smirnov_D_Value(detect_count, detect_data_array);

					GAM.calc_Approximate_Chi_Square_Value(detect_count, d_confidence_a, detect_data_array);

					if (!Test.get_Adjusted_Gamma_UCL_NA_Flag(detect_n, d_confidence_a))
					{
						UCL.calc_Adjusted_Gamma_UCL(detect_n, d_confidence_a, detect_dataArray);
					}
				}
			}
			else
			{
				double NH			= double.NaN;
				nu_star			= NH;
				thetaStar			= NH;
				kStar				= NH;
				kHat				= NH;
			}

			double gmean			= double.NaN;
			double gstdv			= double.NaN;
			double gmedian		= double.NaN;

			double gkStar			= double.NaN;
			double gthetaStar		= double.NaN;
			double gnu_star		= double.NaN;
			double gp90			= double.NaN;
			double gp95			= double.NaN;
			double gp99			= double.NaN;
			double gpc			= double.NaN;
			double gv				= double.NaN;

			double wh_upl_ros			= double.NaN;
			double hw_upl_ros			= double.NaN;
			double wh_utl_ros			= double.NaN;
			double hw_utl_ros			= double.NaN;
			double wh_upl_next_k_ros	= double.NaN;
			double hw_upl_next_k_ros	= double.NaN;

			// Gamma ROS runs independently of log transformability. When
			// can_Calc_Gamma_Regression_Estimates rejects the data, every gamma ROS local stays
			// NaN. Its results are printed only in the need_KHat branch, so they appear only when
			// the detected values also support a gamma fit.
			if (Test.can_Calc_Gamma_Regression_Estimates(detect_n, detect_dataArray, detect_detectArray))
			{
				double[] ros_gamma_ydata		= ROS.get_ROS_Gamma_Estimated_Array(detect_n, CONSTANT.Default_Low_Gamma_ROS, detect_dataArray, detect_detectArray);

				gmean			= GStat.calc_Mean(detect_n, ros_gamma_ydata);
				double gvar		= GStat.calc_Variance(detect_n, gmean, ros_gamma_ydata);
				gstdv = GStat.calc_Standard_Deviation(gvar);


				gmedian		= GStat.calc_Median(detect_n, ros_gamma_ydata);

				// A second shape check is made on the ROS-filled data itself. When it fails, the
				// shape, scale, nu and percentile values stay NaN, while the WH and HW limits
				// below are still computed from the same data.
				bool need_KGHat = Test.can_Calc_K_Hat(detect_n, ros_gamma_ydata);

				if (need_KGHat)
				{
					double gkHat				= GAM.calc_K_Hat(detect_n, ros_gamma_ydata);
					gkStar				= GAM.calc_K_Star(detect_n, gkHat);
				
					GAM.calc_Theta_Hat(gmean, gkHat);

					gthetaStar			= GAM.calc_Theta_Star(gmean, gkStar);

					GAM.calc_NU_Hat(detect_n, gkHat);
					gnu_star			= GAM.calc_NU_Star(detect_n, gkStar);

					// The 90, 95 and 99 percent gamma percentiles, plus gpc at the confidence
					// level, all come from the bias-corrected shape and scale of the ROS data.
					gp90				= UBS.calc_Gamma_Percentile(gkStar, gthetaStar, 0.90);
					gp95				= UBS.calc_Gamma_Percentile(gkStar, gthetaStar, 0.95);
					gp99				= UBS.calc_Gamma_Percentile(gkStar, gthetaStar, 0.99);
					gpc				= UBS.calc_Gamma_Percentile(gkStar, gthetaStar, d_confidence_a);

					// gv is the chi-square percentile at the confidence level with 2 * gkStar
					// degrees of freedom; a gkStar of 1.5, for example, gives 3 degrees of
					// freedom. It is printed as "% Percentile of Chisquare (2k)".
					gv					= GAM.calc_P_Chi_Square(d_confidence_a, 2 * gkStar);
				}

				// The Wilson-Hilferty and Hawkins-Wixley approximations each give a UPL, a UTL at
				// the chosen coverage and a next-k limit from the ROS data. The report shows them
				// as pairs, and shows the next-k pair only when k > 1.
				wh_upl_ros			= GAM.calc_Wilson_Hilferty_Approximate_Gamma_Rightsided_UPL(detect_n, d_confidence_a, ros_gamma_ydata);
				hw_upl_ros			= GAM.calc_Hawkins_Wixley_Approximate_Gamma_Rightsided_UPL(detect_n, d_confidence_a, ros_gamma_ydata);

				wh_utl_ros			= GAM.calc_Wilson_Hilferty_Approximate_Gamma_Rightsided_UTL(detect_n, d_confidence_a, d_coverage_a, ros_gamma_ydata);
				hw_utl_ros			= GAM.calc_Hawkins_Wixley_Approximate_Gamma_Rightsided_UTL(detect_n, d_confidence_a, d_coverage_a, ros_gamma_ydata);

				wh_upl_next_k_ros	= GAM.calc_Wilson_Hilferty_Approximate_Gamma_Rightsided_Next_K_Prediction_Limits(detect_n, k, d_confidence_a, ros_gamma_ydata);
				hw_upl_next_k_ros	= GAM.calc_Hawkins_Wixley_Approximate_Gamma_Rightsided_Next_K_Prediction_Limits(detect_n, k, d_confidence_a, ros_gamma_ydata);
			}

			// Kaplan-Meier estimates use all valid rows with their detect flags and are computed
			// in every case, because both the gamma branch and the no-gamma branch print a KM
			// column.
			double km_mean	= KM.calc_Kaplan_Meier_Mean(detect_n, detect_dataArray, detect_detectArray);
			double km_se	= KM.calc_Kaplan_Meier_SEM(detect_n, detect_dataArray, detect_detectArray);

			KM.calc_Kaplan_Meier_Variance(detect_n, detect_dataArray, detect_detectArray);
			double km_stdv	= KM.calc_Kaplan_Meier_Standard_Deviation(detect_n, detect_dataArray, detect_detectArray);

			// The KM Chebyshev UPL is computed from the data directly. The KM percentiles, UTL and
			// UPLs below instead apply the normal-theory routines to the KM mean and SD.
			double km_upl_cheb	= UBS.calc_KM_Chebyshev_UPL(detect_n, d_confidence_a, detect_dataArray, detect_detectArray);

			double km_zpct		= UBS.calc_Normal_Percentile(detect_n, km_mean, km_stdv, d_confidence_a);
			double km_zp90		= UBS.calc_Normal_Percentile(detect_n, km_mean, km_stdv, 0.90);
			double km_zp95		= UBS.calc_Normal_Percentile(detect_n, km_mean, km_stdv, 0.95);
			double km_zp99		= UBS.calc_Normal_Percentile(detect_n, km_mean, km_stdv, 0.99);

			double km_ntl_mean_i	= UBS.calc_Normal_UTL(detect_n, km_mean, km_stdv, d_coverage_a, d_confidence_a, out crit_value); 
			double km_upl_mean_i	= UBS.calc_Normal_UPL(detect_n, km_mean, km_stdv, d_confidence_a);

			double km_upl_mean_knew	= UBS.calc_Normal_UPL_Next_K_Observations(detect_n, k, km_mean, km_stdv, d_confidence_a);
			double km_upl_mean_kbar	= UBS.calc_Normal_UP_Mean_Next_K_Observations(detect_n, k, km_mean, km_stdv, d_confidence_a);

			// The first matching test wins, so data that pass both the normal and the lognormal
			// test are reported as normal. results2 is empty in every branch, which leaves a blank
			// cell in each row that prints it.
			string results = "";
			string results2 = "";

			if (is_normal_detect)
			{
				results = "Data appear Normal at 5% Significance Level";
				results2 = "";
			}
			else if (is_gamma_detect)
			{
				results = "Data appear Gamma Distributed at 5% Significance Level";
				results2 = "";
			}
			else if (is_gamma_approx_detect)
			{
				results = "Data follow Appr. Gamma Distribution at 5% Significance Level";
				results2 = "";
			}
			else if (is_lognormal_detect)
			{
				results = "Data appear Lognormal at 5% Significance Level";
				results2 = "";
			}
			else
			{
				results = "Data do not follow a Discernable Distribution (0.05)";
				results2 = "";
			}

			// Every PrintLine call takes five parallel arrays of the same length: cell values,
			// sizes, font styles, colours and justification codes 'l', 'c' or 'r'. The arrays are
			// reused and edited in place, so a style or colour change stays in effect for every
			// later row until the code sets it back.
			object[] outputValues1 = new object[] {""};
			int[] sizeValues1 = new int[]          {12};
			FontStyle[] fontStyleArray1 = new FontStyle[]    {FontStyle.Bold};
			Color[] colorArray1 = new Color[]        {Color.Black};
			char[] justifyArray1 = new char[]       {'l'};
			outputF.PrintLine(outputValues1,
						  sizeValues1, 
						  fontStyleArray1, 
						  colorArray1,
						  justifyArray1);

			// The column name is printed as a bold title between two empty rows, all with the same
			// one-cell arrays.
			outputValues1[0] = columnName;
			outputF.PrintLine(outputValues1,
						  sizeValues1, 
						  fontStyleArray1, 
						  colorArray1,
						  justifyArray1);

			outputValues1[0] = "";
			outputF.PrintLine(outputValues1,
						  sizeValues1, 
						  fontStyleArray1, 
						  colorArray1,
						  justifyArray1);

			// From here on the one-cell title rows are centred. Only the closing note switches
			// this cell to 'l', and it switches it back afterwards.
			justifyArray1[0] = 'c';

// The four-cell layout holds two label and value pairs, each with the label right-aligned and the
// value left-aligned. The left pair carries the raw or first method and the right pair the log or
// second method.
object[] outputValues4 = new object[4];
int[] sizeValues2 = new int[]          {5, 1, 5, 1};
FontStyle[] fontStyleArray2 = new FontStyle[] {FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular};
Color[] colorArray2 = new Color[] {Color.Black, Color.Black, Color.Black, Color.Black};
char[] justifyArray2 = new char[] {'r', 'l', 'r', 'l'};

// Two bold centred cells, used for the paired section headings and for the normal and lognormal
// verdicts.
object[] outputValues6 = new object[2];
int[] sizeValues6 = new int[]          {6, 6};
FontStyle[] fontStyleArray6 = new FontStyle[] {FontStyle.Bold, FontStyle.Bold};
Color[] colorArray6 = new Color[] {Color.Black, Color.Black};
char[] justifyArray6 = new char[] {'c', 'c'};

// A label and value on the left with a bold centred cell on the right, used where a right-hand
// heading or verdict sits beside a left-hand value.
object[] outputValues13 = new object[3];
int[] sizeValues13 = new int[]          {5, 1, 6};
FontStyle[] fontStyleArray13 = new FontStyle[] {FontStyle.Regular, FontStyle.Regular, FontStyle.Bold};
Color[] colorArray13 = new Color[] {Color.Black, Color.Black, Color.Black};
char[] justifyArray13 = new char[] {'r', 'l', 'c'};

// A bold centred cell on the left with a label and value on the right. The multiple-DL notes and
// the gamma verdict restyle its first cell and then restore it.
object[] outputValues7 = new object[3];
int[] sizeValues7 = new int[]          {6, 5, 1};
FontStyle[] fontStyleArray7 = new FontStyle[] {FontStyle.Bold, FontStyle.Regular, FontStyle.Regular};
Color[] colorArray7 = new Color[] {Color.Black, Color.Black, Color.Black};
char[] justifyArray7 = new char[] {'c', 'r', 'l'};

outputValues1[0] = "General Statistics";
outputF.PrintLine(outputValues1, sizeValues1, fontStyleArray1, colorArray1, justifyArray1);

// The valid count is detect_n, the rows kept by ScoutFix. The detected count is the length measure
// of the detect-only array.
outputValues4[0] = "Number of Valid Data";
outputValues4[1] = SForm.get_String(b_FULL_PRECISION, detect_n);
outputValues4[2] = "Number of Detected Data";
outputValues4[3] = SForm.get_String(b_FULL_PRECISION, detect_count);
outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

outputValues4[0] = "Number of Distinct Detected Data";
outputValues4[1] = SForm.get_String(b_FULL_PRECISION, distinct_detect);

outputValues4[2] = "Number of Non-Detect Data";
outputValues4[3] = SForm.get_String(b_FULL_PRECISION, n_non_detects);
outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

// When this validation fails, the report stops after the general counts and nothing more is
// printed for the column.
if (validate.Failed_Data_With_NDs(detect_n, detect_dataArray, detect_detectArray, columnName, outputF))
{
   return;
}

// This check receives outputF, so anything it writes lands between the counts and the tolerance
// row. The method continues whatever it returns.
validate.Data_Has_Too_Few_Detects(detect_n, detect_dataArray, detect_detectArray, outputF);

outputValues4[0] = "Tolerance Factor";
outputValues4[1] = SForm.get_String(b_FULL_PRECISION, calc_tol);

outputValues4[2] = "Percent Non-Detects";
outputValues4[3] = ""+d_percent_non.ToString("F2")+"%";
outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

if (num_missing > 0)
{
   outputValues4[0] = "Number of Missing Values";
   outputValues4[1] = SForm.get_String(b_FULL_PRECISION, num_missing);
   outputValues4[2] = outputValues4[3] = "";
   outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
}

outputValues1[0] = "";
outputF.PrintLine(outputValues1, sizeValues1, fontStyleArray1, colorArray1, justifyArray1);

outputValues6[0] = "Raw Statistics";
outputValues6[1] = "Log-transformed Statistics";
outputF.PrintLine(outputValues6, sizeValues6, fontStyleArray6, colorArray6, justifyArray6);

// With loggable data each row pairs a raw statistic with its log counterpart. Otherwise the right
// half stays blank, apart from a notice on the first row.
if (is_log_transformable)
{
	outputValues4[0] = "Minimum Detected";
	outputValues4[1] = SForm.get_String(b_FULL_PRECISION, d_min_detect);
	outputValues4[2] = "Minimum Detected";
	outputValues4[3] = SForm.get_String(b_FULL_PRECISION, log_dmin_detected);
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	outputValues4[0] = "Maximum Detected";
	outputValues4[1] = SForm.get_String(b_FULL_PRECISION, d_max_detect);
	outputValues4[2] = "Maximum Detected";
	outputValues4[3] = SForm.get_String(b_FULL_PRECISION, log_dmax_detected);
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	outputValues4[0] = "Mean of Detected";
	outputValues4[1] = SForm.get_String(b_FULL_PRECISION, d_mean_detect);
	outputValues4[2] = "Mean of Detected";
	outputValues4[3] = SForm.get_String(b_FULL_PRECISION, d_mean_log_detect);
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	outputValues4[0] = "SD of Detected";
	outputValues4[1] = SForm.get_String(b_FULL_PRECISION, d_stdv_detect);
	outputValues4[2] = "SD of Detected";
	outputValues4[3] = SForm.get_String(b_FULL_PRECISION, d_stdv_log_detect);
	outputF.PrintLine( outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	outputValues4[0] = "Minimum Non-Detect";
	outputValues4[1] = SForm.get_String(b_FULL_PRECISION, dmin);
	outputValues4[2] = "Minimum Non-Detect";
	outputValues4[3] = SForm.get_String(b_FULL_PRECISION, log_dmin);
	outputF.PrintLine( outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	outputValues4[0] = "Maximum Non-Detect";
	outputValues4[1] = SForm.get_String(b_FULL_PRECISION, dmax);
	outputValues4[2] = "Maximum Non-Detect";
	outputValues4[3] = SForm.get_String(b_FULL_PRECISION, log_dmax);
	outputF.PrintLine( outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	outputValues4[0] = "";
	outputValues4[1] = "";
	outputValues4[2] = "";
	outputValues4[3] = "";
	outputF.PrintLine( outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
}
else
{

	outputValues4[0] = "Minimum Detected";
	outputValues4[1] = SForm.get_String(b_FULL_PRECISION, d_min_detect);

	// The notice cell is centred and red only for this one row. It is set back to 'r' and black
	// straight after, because justifyArray2 and colorArray2 are shared by every later four-cell
	// row.
	justifyArray2[2] = 'c';
	colorArray2[2] = Color.Red;
	outputValues4[2] = "Log Statistics Not Avaliable";
	outputValues4[3] = "";
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	justifyArray2[2] = 'r';
	colorArray2[2] = Color.Black;
	outputValues4[0] = "Maximum Detected";
	outputValues4[1] = SForm.get_String(b_FULL_PRECISION, d_max_detect);
	outputValues4[2] = "";
	outputValues4[3] = "";
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	outputValues4[0] = "Mean of Detected";
	outputValues4[1] = SForm.get_String(b_FULL_PRECISION, d_mean_detect);
	outputF.PrintLine( outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	outputValues4[0] = "SD of Detected";
	outputValues4[1] = SForm.get_String(b_FULL_PRECISION, d_stdv_detect);
	outputF.PrintLine( outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	outputValues4[0] = "Minimum Non-Detect";
	outputValues4[1] = SForm.get_String(b_FULL_PRECISION, dmin);
	outputF.PrintLine( outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	outputValues4[0] = "Maximum Non-Detect";
	outputValues4[1] = SForm.get_String(b_FULL_PRECISION, dmax);
	outputF.PrintLine( outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	outputValues4[0] = "";
	outputValues4[1] = "";
	outputValues4[2] = "";
	outputValues4[3] = "";
	outputF.PrintLine( outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
}


// dmin < dmax means the non-detects carry more than one detection limit, so the report adds the
// single-DL counts from lucl_count and gucl_count together with the percentage. With one limit
// this block is skipped.
if (dmin < dmax)
{

	outputValues6[0] = "Data with Multiple Detection Limits";
	outputValues6[1] = "Single Detection Limit Scenario";
	outputF.PrintLine( outputValues6, sizeValues6, fontStyleArray6, colorArray6, justifyArray6);

	// The first cell becomes a regular red left-aligned note for the three note rows. It is set
	// back to a bold black centred heading at the end of the block.
	justifyArray7[0] = 'l';
	colorArray7[0] = Color.Red;
	fontStyleArray7[0] = FontStyle.Regular;

	outputValues7[0] = "Note: Data have multiple DLs - Use of KM Method is recommended";
	outputValues7[1] = "Number treated as Non-Detect with Single DL";
	outputValues7[2] =  gucl_count;
	outputF.PrintLine( outputValues7, sizeValues7, fontStyleArray7, colorArray7, justifyArray7);

	outputValues7[0] = "For all methods (except KM, DL/2, and ROS Methods),";
	outputValues7[1] = "Number treated as Detected with Single DL";
	outputValues7[2] =  lucl_count;
	outputF.PrintLine( outputValues7, sizeValues7, fontStyleArray7, colorArray7, justifyArray7);

	outputValues7[0] = "Observations < Largest ND are treated as NDs";
	outputValues7[1] = "Single DL Non-Detect Percentage";
	outputValues7[2] = ""+pct_left_censored.ToString("F2")+"%";
	outputF.PrintLine( outputValues7, sizeValues7, fontStyleArray7, colorArray7, justifyArray7);

	justifyArray7[0] = 'c';
	colorArray7[0] = Color.Black;
	fontStyleArray7[0] = FontStyle.Bold;
}

outputValues1[0] = "";
outputF.PrintLine(outputValues1, sizeValues1, fontStyleArray1, colorArray1, justifyArray1);

// This second validation runs between the data summary and the background statistics. Its result
// does not stop the report.
validate.Data_With_NDs(detect_n, detect_dataArray, detect_detectArray, outputF);

outputValues1[0] = "Background Statistics";
outputF.PrintLine(outputValues1, sizeValues1, fontStyleArray1, colorArray1, justifyArray1);

outputValues6[0] = "Normal Distribution Test with Detected Values Only";
outputValues6[1] = "Lognormal Distribution Test with Detected Values Only";
outputF.PrintLine(outputValues6, sizeValues6, fontStyleArray6, colorArray6, justifyArray6);

// critStat is set here for the branch without log statistics. The log branch sets it again,
// together with critCrit, using the same 50-value split.
string critStat;
if (detect_count <= 50)
{
	critStat = "Shapiro Wilk Test Statistic";
}
else
{
	critStat = "Lilliefors Test Statistic";
}

if (is_log_transformable)
{
	string critCrit;
	if (detect_count <= 50)
	{
		critStat = "Shapiro Wilk Test Statistic";
		critCrit = "5% Shapiro Wilk Critical Value";
	}
	else
	{
		critStat = "Lilliefors Test Statistic";
		critCrit = "5% Lilliefors Critical Value";
	}

	outputValues4[0] = critStat;
	outputValues4[1] = SForm.get_String(b_FULL_PRECISION, d_gof_test);
	outputValues4[2] = critStat;
	outputValues4[3] = SForm.get_String(b_FULL_PRECISION, d_log_gof_test);
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	outputValues4[0] = critCrit;
	outputValues4[1] = SForm.get_String(b_FULL_PRECISION, d_gof_critical);
	outputValues4[2] = critCrit;
	outputValues4[3] = SForm.get_String(b_FULL_PRECISION, d_log_gof_critical);
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	// In the log branch the verdicts come straight from the is_normal_detect and
	// is_lognormal_detect flags; blue marks a pass and red a failure.
	if (is_normal_detect)
	{
		colorArray6[0] = Color.Blue;
		outputValues6[0] = "Data appear Normal at 5% Significance Level";
	}
	else
	{
		colorArray6[0] = Color.Red;
		outputValues6[0] = "Data not Normal at 5% Significance Level";
	}

	if (is_lognormal_detect)
	{
		colorArray6[1] = Color.Blue;
		outputValues6[1] = "Data appear Lognormal at 5% Significance Level";
	}
	else
	{
		outputValues6[1] = "Data not Lognormal at 5% Significance Level";
		colorArray6[1] = Color.Red;
	}

	outputF.PrintLine(outputValues6, sizeValues6, fontStyleArray6, colorArray6, justifyArray6);
}
else
{
	if (detect_count <= 50)
	{
		outputValues4[0] = critStat;
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, d_gof_test);
	}
	else
	{
		outputValues4[0] = critStat;
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, d_gof_test);
	}

	outputValues4[2] = "Not Available";
	outputValues4[3] = "";
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	if (detect_count <= 50)
	{
		outputValues4[0] = "5% Shapiro Wilk Critical Value";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, d_gof_critical);
	}
	else
	{
		outputValues4[0] = "5% Lilliefors Critical Value";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, d_gof_critical);
	}

	outputValues4[2] = "";
	outputValues4[3] = "";
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	// Without log statistics the normal verdict is worked out again from the printed numbers. A
	// Shapiro-Wilk statistic above its critical value counts as normal, while a Lilliefors
	// statistic counts as normal when it is at or below its critical value. For example, W = 0.95
	// against 0.90 passes, and D = 0.15 against 0.12 fails.
	if ((detect_count <= 50) ? (d_gof_test > d_gof_critical) : (d_gof_test <= d_gof_critical))
	{
		outputValues6[0] = "Data appear Normal at 5% Significance Level";
		colorArray6[0] = Color.Blue;
	}
	else
	{
		outputValues6[0] = "Data not Normal at 5% Significance Level";
		colorArray6[0] = Color.Red;
	}
	outputValues6[1] = "";
	outputF.PrintLine(outputValues6, sizeValues6, fontStyleArray6, colorArray6, justifyArray6);

}
// Resets both heading colours after the verdict row, so that later paired headings print in black.
colorArray6[0] = Color.Black;
colorArray6[1] = Color.Black;

outputValues6[0] = "";
outputValues6[1] = "";
outputF.PrintLine(outputValues6, sizeValues6, fontStyleArray6, colorArray6, justifyArray6);

outputValues6[0] = "Assuming Normal Distribution";
outputValues6[1] = "Assuming Lognormal Distribution";
outputF.PrintLine(outputValues6, sizeValues6, fontStyleArray6, colorArray6, justifyArray6);

// In the loggable layout, every DL/2 row pairs the normal result on the left with its lognormal
// counterpart on the right.
if (is_log_transformable)
{
	outputValues4[0] = "DL/2 Substitution Method";
	outputValues4[1] = "";
	outputValues4[2] = "DL/2 Substitution Method";
	outputValues4[3] = "";
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	outputValues4[0] = "Mean";
	outputValues4[1] = SForm.get_String(b_FULL_PRECISION, d_mean_dl);
	outputValues4[2] = "Mean (Log Scale)";
	outputValues4[3] = SForm.get_String(b_FULL_PRECISION, d_mean_log_dl);
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	outputValues4[0] = "SD";
	outputValues4[1] = SForm.get_String(b_FULL_PRECISION, d_stdv_dl);
	outputValues4[2] = "SD (Log Scale)";
	outputValues4[3] = SForm.get_String(b_FULL_PRECISION, d_stdv_log_dl);
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	outputValues4[0] = strConfCoef + "% UTL" + strCoverage + "% Coverage";
	outputValues4[1] = SForm.get_String(b_FULL_PRECISION, d_ntl_mean_dl_i);
	outputValues4[2] = strConfCoef + "% UTL" + strCoverage + "% Coverage";
	outputValues4[3] = SForm.get_String(b_FULL_PRECISION, d_karslon_utl);
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	outputValues4[0] = strConfCoef + "% UPL (t)";
	outputValues4[1] = SForm.get_String(b_FULL_PRECISION, d_upl_mean_dl);
	outputValues4[2] = strConfCoef + "% UPL (t)";
	outputValues4[3] = SForm.get_String(b_FULL_PRECISION, d_upl_log_i_dl);
	outputF.PrintLine( outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);


	// The confidence-level percentile row is slotted among the fixed 90, 95 and 99 percent rows so
	// that the rows stay in ascending order: 0.85 goes before the 90% row, 0.975 between the 95%
	// and 99% rows, and 0.995 after the 99% row. At exactly 0.90, 0.95 or 0.99 none of the four
	// tests hold, because a fixed row already shows that level.
	if (d_confidence_a < 0.90)
	{
		outputValues4[0] = strConfCoef + "% Percentile (z)";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, zpct);
		outputValues4[2] = strConfCoef + "% Percentile (z)";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, d_upl_log_knew);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
	}

	outputValues4[0] = "90% Percentile (z)";
	outputValues4[1] = SForm.get_String(b_FULL_PRECISION, zp90);
	outputValues4[2] = "90% Percentile (z)";
	outputValues4[3] = SForm.get_String(b_FULL_PRECISION, d_upl_log_p90);
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	if (d_confidence_a > 0.90 && d_confidence_a < 0.95)
	{
		outputValues4[0] = strConfCoef + "% Percentile (z)";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, zpct);
		outputValues4[2] = strConfCoef + "% Percentile (z)";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, d_upl_log_knew);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
	}

	outputValues4[0] = "95% Percentile (z)";
	outputValues4[1] = SForm.get_String(b_FULL_PRECISION, zp95);
	outputValues4[2] = "95% Percentile (z)";
	outputValues4[3] = SForm.get_String(b_FULL_PRECISION, d_upl_log_p95);
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	if (d_confidence_a > 0.95 && d_confidence_a < 0.99)
	{
		outputValues4[0] = strConfCoef + "% Percentile (z)";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, zpct);
		outputValues4[2] = strConfCoef + "% Percentile (z)";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, d_upl_log_knew);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
	}

	outputValues4[0] = "99% Percentile (z)";
	outputValues4[1] = SForm.get_String(b_FULL_PRECISION, zp99);
	outputValues4[2] = "99% Percentile (z)";
	outputValues4[3] = SForm.get_String(b_FULL_PRECISION, d_upl_log_p99);
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	if (d_confidence_a > 0.99)
	{
		outputValues4[0] = strConfCoef + "% Percentile (z)";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, zpct);
		outputValues4[2] = strConfCoef + "% Percentile (z)";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, d_upl_log_knew);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
	}

	// Both next-k rows appear only when k > 1. Their labels embed k, so k = 3 reads "UPL for Next
	// 3 Observations".
	if (k > 1)
	{
		outputValues4[0] = strConfCoef + "% UPL for Next " + k + " Observations";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, d_upl_dl_knew);
		outputValues4[2] = strConfCoef + "% UPL for Next " + k + " Observations";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, d_upl_log_n_k);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

		outputValues4[0] = strConfCoef + "% UPL for Mean of " + k + " Observations";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, d_upl_dl_kbar);
		outputValues4[2] = strConfCoef + "% UPL for Mean of " + k + " Observations";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, d_upl_log_k_n_k);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
	}

	outputValues4[0] = "";
	outputValues4[1] = "";
	outputValues4[2] = "";
	outputValues4[3] = "";
	outputF.PrintLine( outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
}
else
{

	// Without log statistics the right half shows "N/A" once in the header, and the right cells
	// are then blanked for every DL/2 row that follows.
	outputValues4[0] = "DL/2 Substitution Method";
	outputValues4[1] = "";
	outputValues4[2] = "DL/2 Substitution Method";
	outputValues4[3] = "N/A";
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	outputValues4[0] = "Mean";
	outputValues4[1] = SForm.get_String(b_FULL_PRECISION, d_mean_dl);
	outputValues4[2] = "";
	outputValues4[3] = "";
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	outputValues4[0] = "SD";
	outputValues4[1] = SForm.get_String(b_FULL_PRECISION, d_stdv_dl);
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	outputValues4[0] = strConfCoef + "% UTL" + strCoverage + "% Coverage";
	outputValues4[1] = SForm.get_String(b_FULL_PRECISION, d_ntl_mean_dl_i);
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	outputValues4[0] = strConfCoef + "% UPL (t)";
	outputValues4[1] = SForm.get_String(b_FULL_PRECISION, d_upl_mean_dl);
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	outputValues4[0] = "90% Percentile (z)";
	outputValues4[1] = SForm.get_String(b_FULL_PRECISION, zp90);
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	outputValues4[0] = "95% Percentile (z)";
	outputValues4[1] = SForm.get_String(b_FULL_PRECISION, zp95);
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	outputValues4[0] = "99% Percentile (z)";
	outputValues4[1] = SForm.get_String(b_FULL_PRECISION, zp99);
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);


	// In this layout the confidence-level row comes after the 99% row whenever the level is not
	// exactly 0.9, 0.95 or 0.99, instead of being slotted in order.
	if (d_confidence_a != 0.9 && d_confidence_a != 0.95 && d_confidence_a != 0.99)
	{
		outputValues4[0] = strConfCoef + "% Percentile (z)";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, zpct);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
	}

	if (k > 1)
	{
		outputValues4[0] = strConfCoef + "% UPL for Next " + k + " Observations";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, d_upl_dl_knew);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

		outputValues4[0] = strConfCoef + "% UPL for Mean of " + k + " Observations";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, d_upl_dl_kbar);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
	}
	// Only the left pair is cleared here. The right pair still holds the empty strings set on the
	// Mean row of this branch.
	outputValues4[0] = "";
	outputValues4[1] = "";
	outputF.PrintLine( outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
}

// The MLE and log ROS columns are printed in one of four combinations of is_log_transformable and
// can_calc_MLE. A method that cannot run shows "N/A" on its header row.
if (is_log_transformable)
{
	if (can_calc_MLE)
	{
	
		outputValues4[0] = "Maximum Likelihood Estimate(MLE) Method";
		outputValues4[1] = "";
		outputValues4[2] = "Log ROS Method";
		outputValues4[3] = "";
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

		outputValues4[0] = "Mean";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, d_mean_mle);
		outputValues4[2] = "Mean in Original Scale";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, mean_ros);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

		outputValues4[0] = "SD";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, d_stdv_mle);
		outputValues4[2] = "SD in Original Scale";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, ros_stdv);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

		// The MLE UTL comes from the normal routine on the MLE mean and SD, and the ROS UTL from
		// the lognormal routine on the log ROS mean and SD. Both use the same confidence and
		// coverage.
		outputValues4[0] = strConfCoef + "% UTL with" + strCoverage + "% Coverage";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, d_ntl_mean_mle_i);
		outputValues4[2] = strConfCoef + "% UTL with" +	strCoverage + "% Coverage";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, ros_utl);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

		// The bootstrap UTL rows have no MLE counterpart, so the left pair is blank on these two
		// rows.
		outputValues4[0] = "";
		outputValues4[1] = "";
		outputValues4[2] = strConfCoef + "% BCA UTL with" +	strCoverage + "% Coverage";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, bca_utl);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

		outputValues4[0] = "";
		outputValues4[1] = "";
		outputValues4[2] = strConfCoef + "% Bootstrap (%) UTL with" +
			strCoverage + "% Coverage";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, boot_utl);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

		if (k > 1)
		{
			outputValues4[0] = strConfCoef + "% UPL for Next " + k + " Observations";
			outputValues4[1] = SForm.get_String(b_FULL_PRECISION, d_upl_mle_knew);
			outputValues4[2] = strConfCoef + "% UPL for Next " + k + " Observations";
			outputValues4[3] = SForm.get_String(b_FULL_PRECISION, ros_upl_knew);
			outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

			outputValues4[0] = strConfCoef + "% UPL for Mean of " + k + " Observations";
			outputValues4[1] = SForm.get_String(b_FULL_PRECISION, d_upl_mle_kbar);
			outputValues4[2] = strConfCoef + "% UPL for Mean of " + k + " Observations";
			outputValues4[3] = SForm.get_String(b_FULL_PRECISION, ros_upl_kbar);
			outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
		}

		outputValues4[0] = strConfCoef + "% UPL (t)";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, d_upl_mean_mle);
		outputValues4[2] = strConfCoef + "% UPL (t)";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, ros_upl);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

		outputValues4[0] = "90% Percentile (z)";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, mle_zp90);
		outputValues4[2] = "90% Percentile (z)";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, ros_p90);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

		outputValues4[0] = "95% Percentile (z)";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, mle_zp95);
		outputValues4[2] = "95% Percentile (z)";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, ros_p95);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

		outputValues4[0] = "99% Percentile (z)";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, mle_zp99);
		outputValues4[2] = "99% Percentile (z)";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, ros_p99);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);


		if (d_confidence_a != 0.9 && d_confidence_a != 0.95 && d_confidence_a != 0.99)
		{
			outputValues4[0] = strConfCoef + "% Percentile (z)";
			outputValues4[1] = SForm.get_String(b_FULL_PRECISION, mle_zpct);
			outputValues4[2] = strConfCoef + "% Percentile (z)";
			outputValues4[3] = SForm.get_String(b_FULL_PRECISION, ros_zpct);
			outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
		}

		if (k > 1)
		{
			outputValues4[0] = strConfCoef + "% UPL for Next " + k + " Observations";
			outputValues4[1] = SForm.get_String(b_FULL_PRECISION, d_upl_mle_knew);
			outputValues4[2] = strConfCoef + "% UPL for Next " + k + " Observations";
			outputValues4[3] = SForm.get_String(b_FULL_PRECISION, ros_upl_knew);
			outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

			outputValues4[0] = strConfCoef + "% UPL for Mean of " + k + " Observations";
			outputValues4[1] = SForm.get_String(b_FULL_PRECISION, d_upl_mle_kbar);
			outputValues4[2] = strConfCoef + "% UPL for Mean of " + k + " Observations";
			outputValues4[3] = SForm.get_String(b_FULL_PRECISION, ros_upl_kbar);
			outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
		}
	}
	else
	{
		// When MLE is unavailable but the data can be logged, the ROS column also shows the
		// log-scale mean and SD. The MLE-and-ROS layout does not print those two values.
		outputValues4[0] = "Maximum Likelihood Estimate(MLE) Method";
		outputValues4[1] = "N/A";
		outputValues4[2] = "Log ROS Method";
		outputValues4[3] = "";
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

		// The left pair is blanked once, and only the right pair is reassigned in the rows that
		// follow, so the MLE column stays empty for the rest of this block.
		outputValues4[0] = "";
		outputValues4[1] = "";
		outputValues4[2] = "Mean in Original Scale";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, mean_ros);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
		outputValues4[2] = "SD in Original Scale";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, ros_stdv);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
		outputValues4[2] = "Mean in Log Scale";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, ros_lmean);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
		outputValues4[2] = "SD in Log Scale";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, ros_lstdv);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
		outputValues4[2] = strConfCoef + "% UTL" + strCoverage + "% Coverage";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, ros_utl);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
		outputValues4[2] = strConfCoef + "% UPL (t)";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, ros_upl);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
		outputValues4[2] = "90% Percentile (z)";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, ros_p90);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
		outputValues4[2] = "95% Percentile (z)";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, ros_p95);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
		outputValues4[2] = "99% Percentile (z)";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, ros_p99);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

		if (d_confidence_a != 0.9 && d_confidence_a != 0.95 && d_confidence_a != 0.99)
		{
			outputValues4[2] = strConfCoef + "% Percentile (z)";
			outputValues4[3] = SForm.get_String(b_FULL_PRECISION, ros_zpct);
			outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
		}

		if (k > 1)
		{
			outputValues4[2] = strConfCoef + "% UPL for Next " + k + " Observations";
			outputValues4[3] = SForm.get_String(b_FULL_PRECISION, ros_upl_knew);
			outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
			outputValues4[2] = strConfCoef + "% UPL for Mean of Next " + k + " Observations";
			outputValues4[3] = SForm.get_String(b_FULL_PRECISION, ros_upl_kbar);
			outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
		}
	}
}
else
{
	// Without log statistics only the MLE column can print values. The ROS header shows "N/A", and
	// the right pair is left blank for the rows that follow.
	if (can_calc_MLE)
	{
		outputValues4[0] = "Maximum Likelihood Estimate(MLE) Method";
		outputValues4[1] = "";
		outputValues4[2] = "Log ROS Method";
		outputValues4[3] = "N/A";
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

		outputValues4[0] = "Mean";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, d_mean_mle);
		outputValues4[2] = "";
		outputValues4[3] = "";
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

		outputValues4[0] = "SD";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, d_stdv_mle);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

		outputValues4[0] = strConfCoef + "% UTL" + strCoverage + "% Coverage";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, d_ntl_mean_mle_i);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

		outputValues4[0] = "90% Percentile (z)";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, mle_zp90);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

		outputValues4[0] = "95% Percentile (z)";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, mle_zp95);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

		outputValues4[0] = "99% Percentile (z)";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, mle_zp99);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

		if (d_confidence_a != 0.9 && d_confidence_a != 0.95 && d_confidence_a != 0.99)
		{
			outputValues4[0] = strConfCoef + "% Percentile (z)";
			outputValues4[1] = SForm.get_String(b_FULL_PRECISION, mle_zpct);
			outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
		}
	}
	else
	{
		// Neither method can run, so this layout prints a single header row with "N/A" for both.
		outputValues4[0] = "Maximum Likelihood Estimate(MLE) Method";
		outputValues4[1] = "N/A";
		outputValues4[2] = "Log ROS Method";
		outputValues4[3] = "N/A";
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
	}
}

outputValues6[0] = "";
outputValues6[1] = "";
outputF.PrintLine(outputValues6, sizeValues6, fontStyleArray6, colorArray6, justifyArray6);

outputValues6[0] = "Gamma Distribution Test with Detected Values Only";
outputValues6[1] = "Data Distribution Test with Detected Values Only";
outputF.PrintLine(outputValues6, sizeValues6, fontStyleArray6, colorArray6, justifyArray6);

// need_KHat picks the layout of the lower half. With a gamma fit of detects, the left side carries
// the gamma tests, the gamma ROS statistics and the gamma percentiles beside the KM column.
// Without one, only the KM column is printed, beside the "Gamma Statistics Not Available" notice.
if (need_KHat)
{
	// The right cell of the three-cell layout becomes regular blue text for the summary verdict in
	// results, then red for results2. It is set back to bold black at the A-D row for the
	// "Nonparametric Statistics" heading.
	fontStyleArray13[2] = FontStyle.Regular;
	colorArray13[2] = Color.Blue;
	outputValues13[0] = "k star (bias corrected)";
	outputValues13[1] = SForm.get_String(b_FULL_PRECISION, kStar);
	outputValues13[2] = results;
	outputF.PrintLine(outputValues13, sizeValues13, fontStyleArray13, colorArray13, justifyArray13);

	colorArray13[2] = Color.Red;
	outputValues13[0] = "Theta Star";
	outputValues13[1] = SForm.get_String(b_FULL_PRECISION, thetaStar);
	outputValues13[2] = results2;
	outputF.PrintLine(outputValues13, sizeValues13, fontStyleArray13, colorArray13, justifyArray13);

	outputValues4[0] = "nu star";
	outputValues4[1] = SForm.get_String(b_FULL_PRECISION, nu_star);
	outputValues4[2] = "";
	outputValues4[3] = "";
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	outputValues4[0] = "";
	outputValues4[1] = "";
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	fontStyleArray13[2] = FontStyle.Bold;
	colorArray13[2] = Color.Black;
	outputValues13[0] = "A-D Test Statistic";
	outputValues13[1] = SForm.get_String(b_FULL_PRECISION, test);
	outputValues13[2] = "Nonparametric Statistics";
	outputF.PrintLine(outputValues13, sizeValues13, fontStyleArray13, colorArray13, justifyArray13);

	outputValues4[0] = "5% A-D Critical Value";
	outputValues4[1] = SForm.get_String(b_FULL_PRECISION, crit);
	outputValues4[2] = "Kaplan-Meier (KM) Method";
	outputValues4[3] = "";
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	outputValues4[0] = "K-S Test Statistic";
	outputValues4[1] = SForm.get_String(b_FULL_PRECISION, hTest);
	outputValues4[2] = "Mean";
	outputValues4[3] = SForm.get_String(b_FULL_PRECISION, km_mean);
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	outputValues4[0] = "5% K-S Critical Value";
	outputValues4[1] = SForm.get_String(b_FULL_PRECISION, hCrit);
	outputValues4[2] = "SD";
	outputValues4[3] = SForm.get_String(b_FULL_PRECISION, km_stdv);
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	// The printed gamma verdict is decided again from the A-D and K-S statistics and their
	// critical values shown just above: first as a full gamma fit, then as an approximate one.
	// Blue marks either pass and red a failure.
	if (Test.is_Gamma_Distribution(test, crit, hTest, hCrit))
	{
		colorArray7[0] = Color.Blue;
		outputValues7[0] = "Data appear " + "Gamma" + " Distributed at 5% Significance Level";
	}
	else if (Test.is_Approximate_Gamma_Distribution(test, crit, hTest, hCrit))
	{
		colorArray7[0] = Color.Blue;
		outputValues7[0] = "Data follow Appx. Gamma Distribution at 5% Significance Level";
	}
	else
	{
		colorArray7[0] = Color.Red;
		outputValues7[0] = "Data not Gamma Distributed at 5% Significance Level";
	}

	outputValues7[1] = "SE of Mean";
	outputValues7[2] = SForm.get_String(b_FULL_PRECISION, km_se);
	outputF.PrintLine(outputValues7, sizeValues7, fontStyleArray7, colorArray7, justifyArray7);

	outputValues4[0] = "";
	outputValues4[1] = "";
	outputValues4[2] = strConfCoef + "% KM UTL with " + strCoverage + "% Coverage";
	outputValues4[3] = SForm.get_String(b_FULL_PRECISION, km_ntl_mean_i);
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	if (k > 1)
	{
		outputValues4[0] = "";
		outputValues4[1] = "";
		outputValues4[2] = strConfCoef + "% UPL for Next " + k + " Observations";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, km_upl_mean_knew);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
		outputValues4[2] = strConfCoef + "% UPL for Mean of " + k + " Observations";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, km_upl_mean_kbar);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
	}

	// Restores the left heading cell to bold black after the coloured verdict, because later
	// three-cell rows use it for section headings.
	colorArray7[0] = Color.Black;
	fontStyleArray7[0] = FontStyle.Bold;
	outputValues7[0] = "Assuming Gamma Distribution";
	outputValues7[1] = strConfCoef + "% KM Chebyshev UPL";
	outputValues7[2] = SForm.get_String(b_FULL_PRECISION, km_upl_cheb);
	outputF.PrintLine(outputValues7, sizeValues7, fontStyleArray7, colorArray7, justifyArray7);

	outputValues4[0] = "Gamma ROS Statistics with Extrapolated Data";
	outputValues4[1] = "";
	outputValues4[2] = strConfCoef + "% KM UPL (t)";
	outputValues4[3] = SForm.get_String(b_FULL_PRECISION, km_upl_mean_i);
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	// Each branch pairs four gamma ROS rows on the left with four KM percentile rows on the right,
	// placing the confidence-level row in order among the 90, 95 and 99 percent rows. For example,
	// 0.93 gives 90, 0.93, 95, 99, and 0.975 gives 90, 95, 0.975, 99. A level of exactly 0.90,
	// 0.95 or 0.99 falls to the last branch, where the k star row then has an empty right pair.
	if (d_confidence_a < 0.90)
	{
		outputValues4[0] = "Mean";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, gmean);
		outputValues4[2] = strConfCoef + "% Percentile (z)";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, km_zpct);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
		outputValues4[0] = "Median";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, gmedian);
		outputValues4[2] = "90% Percentile (z)";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, km_zp90);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
		outputValues4[0] = "SD";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, gstdv);
		outputValues4[2] = "95% Percentile (z)";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, km_zp95);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
		outputValues4[0] = "k star";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, gkStar);
		outputValues4[2] = "99% Percentile (z)";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, km_zp99);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
	}
	else if (d_confidence_a > 0.9 && d_confidence_a < 0.95)
	{
		outputValues4[0] = "Mean";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, gmean);
		outputValues4[2] = "90% Percentile (z)";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, km_zp90);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
		outputValues4[0] = "Median";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, gmedian);
		outputValues4[2] = strConfCoef + "% Percentile (z)";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, km_zpct);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
		outputValues4[0] = "SD";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, gstdv);
		outputValues4[2] = "95% Percentile (z)";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, km_zp95);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
		outputValues4[0] = "k star";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, gkStar);
		outputValues4[2] = "99% Percentile (z)";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, km_zp99);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
	}
	else if (d_confidence_a > 0.95 && d_confidence_a < 0.99)
	{
		outputValues4[0] = "Mean";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, gmean);
		outputValues4[2] = "90% Percentile (z)";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, km_zp90);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
		outputValues4[0] = "Median";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, gmedian);
		outputValues4[2] = "95% Percentile (z)";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, km_zp95);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
		outputValues4[0] = "SD";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, gstdv);
		outputValues4[2] = strConfCoef + "% Percentile (z)";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, km_zpct);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
		outputValues4[0] = "k star";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, gkStar);
		outputValues4[2] = "99% Percentile (z)";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, km_zp99);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
	}
	else
	{
		outputValues4[0] = "Mean";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, gmean);
		outputValues4[2] = "90% Percentile (z)";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, km_zp90);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
		outputValues4[0] = "Median";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, gmedian);
		outputValues4[2] = "95% Percentile (z)";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, km_zp95);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
		outputValues4[0] = "SD";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, gstdv);
		outputValues4[2] = "99% Percentile (z)";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, km_zp99);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
		outputValues4[0] = "k star";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, gkStar);

		if (d_confidence_a > 0.99)
		{
			outputValues4[2] = strConfCoef + "% Percentile (z)";
			outputValues4[3] = SForm.get_String(b_FULL_PRECISION, km_zpct);
		}
		else
		{
			outputValues4[2] = "";
			outputValues4[3] = "";
		}
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
	}
	fontStyleArray13[2] = FontStyle.Bold;
	colorArray13[2] = Color.Black;
	// Restating bold black here keeps the "Gamma ROS Limits" heading styled like the earlier
	// right-hand headings, whatever the verdict rows left in the third cell.
	outputValues13[0] = "Theta star";
	outputValues13[1] = SForm.get_String(b_FULL_PRECISION, gthetaStar);
	outputValues13[2] = "Gamma ROS Limits with Extrapolated Data";
	outputF.PrintLine(outputValues13, sizeValues13, fontStyleArray13, colorArray13, justifyArray13);

	outputValues4[0] = "Nu star";
	outputValues4[1] = SForm.get_String(b_FULL_PRECISION, gnu_star);
	outputValues4[2] = strConfCoef + "% Wilson Hilferty (WH) Approx. Gamma UPL";
	outputValues4[3] = SForm.get_String(b_FULL_PRECISION, wh_upl_ros);
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
	// gv is printed beside the HW UPL. Its label states the degrees-of-freedom rule, 2k, used when
	// it was computed.
	outputValues4[0] = strConfCoef + "% Percentile of Chisquare (2k)";
	outputValues4[1] = SForm.get_String(b_FULL_PRECISION, gv);
	outputValues4[2] = strConfCoef + "% Hawkins Wixley (HW) Approx. Gamma UPL";
	outputValues4[3] = SForm.get_String(b_FULL_PRECISION, hw_upl_ros);
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	// The WH and HW next-k limits are printed only when k > 1, with the left pair blank on both
	// rows.
	if (k > 1)
	{
		outputValues4[0] = "";
		outputValues4[1] = "";
		outputValues4[2] = strConfCoef + "% Wilson Hilferty UPL for Next " + k + " Observations";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, wh_upl_next_k_ros);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
		outputValues4[2] = strConfCoef + "% Hawkins Wixley UPL for Next " + k + " Observations";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, hw_upl_next_k_ros);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
	}

	colorArray7[0] = Color.Black;
	// The percentile heading is printed beside the WH UTL only when k > 1. With k == 1 that cell
	// is left blank.
	if (k == 1)
	{
		outputValues7[0] = "";
	}
	else
	{
		outputValues7[0] = "Gamma ROS Percentiles with Extrapolated Data";

	}
	outputValues7[1] = strConfCoef + "% WH Approx. Gamma UTL with " + strCoverage + "% Coverage";
	outputValues7[2] = SForm.get_String(b_FULL_PRECISION, wh_utl_ros);
	outputF.PrintLine(outputValues7, sizeValues7, fontStyleArray7, colorArray7, justifyArray7);

	// Below a confidence of 0.90, the confidence-level gamma percentile takes the place of the 90%
	// row beside the HW UTL. At 0.90 and above, the 90% percentile is shown there.
	if (d_confidence_a < 0.9)
	{
		outputValues4[0] = strConfCoef + "% Percentile";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, gpc);
		outputValues4[2] = strConfCoef + "% HW Approx. Gamma UTL with" + strCoverage + "% Coverage";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, hw_utl_ros);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
	}
	else
	{
		outputValues4[0] = "90% Percentile";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, gp90);
		outputValues4[2] = strConfCoef + "% HW Approx. Gamma UTL with" + strCoverage + "% Coverage";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, hw_utl_ros);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
	}
	// Clears the right pair so that the remaining gamma percentile rows print with an empty right
	// half.
	outputValues4[2] = "";
	outputValues4[3] = "";
	// The confidence-level gamma percentile is slotted in order: 0.93 goes before the 95% row,
	// 0.975 between the 95% and 99% rows, and 0.995 after the 99% row.
	if (d_confidence_a > 0.9 && d_confidence_a < 0.95)
	{
		outputValues4[0] = strConfCoef + "% Percentile";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, gpc);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
	}

	outputValues4[0] = "95% Percentile";
	outputValues4[1] = SForm.get_String(b_FULL_PRECISION, gp95);
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	if (d_confidence_a > 0.95 && d_confidence_a < 0.99)
	{
		outputValues4[0] = strConfCoef + "% Percentile";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, gpc);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
	}

	outputValues4[0] = "99% Percentile";
	outputValues4[1] = SForm.get_String(b_FULL_PRECISION, gp99);
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	if (d_confidence_a > 0.99)
	{
		outputValues4[0] = strConfCoef + "% Percentile";
		outputValues4[1] = SForm.get_String(b_FULL_PRECISION, gpc);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
	}
}
else // Can't calc KStar
{
	// Without a gamma fit, the left heading shows the red notice and the right heading carries the
	// summary verdict. These style changes are never set back, and no later row in the method uses
	// the two-cell arrays.
	fontStyleArray6[0] = FontStyle.Regular;
	colorArray6[0] = Color.Red;
	fontStyleArray6[1] = FontStyle.Regular;
	colorArray6[1] = Color.Blue;
	outputValues6[0] = "Gamma Statistics Not Available";
	outputValues6[1] = results;
	outputF.PrintLine(outputValues6, sizeValues6, fontStyleArray6, colorArray6, justifyArray6);
	outputValues6[0] = "";
	outputValues6[1] = results2;
	outputF.PrintLine(outputValues6, sizeValues6, fontStyleArray6, colorArray6, justifyArray6);
	outputValues6[0] = "";
	outputValues6[1] = "";
	outputF.PrintLine(outputValues6, sizeValues6, fontStyleArray6, colorArray6, justifyArray6);

	fontStyleArray13[2] = FontStyle.Bold;
	outputValues13[0] = "";
	outputValues13[1] = "";
	outputValues13[2] = "Nonparametric Statistics";
	outputF.PrintLine(outputValues13, sizeValues13, fontStyleArray13, colorArray13, justifyArray13);

	// The left pair is blanked once. Only the right pair changes in the rows below, so the full KM
	// block prints as a single right-hand column.
	outputValues4[0] = "";
	outputValues4[1] = "";
	outputValues4[2] = "Kaplan-Meier (KM) Method";
	outputValues4[3] = "";
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	outputValues4[2] = "Mean";
	outputValues4[3] = SForm.get_String(b_FULL_PRECISION, km_mean);
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
	outputValues4[2] = "SD";
	outputValues4[3] = SForm.get_String(b_FULL_PRECISION, km_stdv);
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
	outputValues4[2] = "SE of Mean";
	outputValues4[3] = SForm.get_String(b_FULL_PRECISION, km_se);
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
	outputValues4[2] = strConfCoef + "% KM UTL with " + strCoverage + "% Coverage";
	outputValues4[3] = SForm.get_String(b_FULL_PRECISION, km_ntl_mean_i);
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	if (k > 1)
	{
		outputValues4[2] = strConfCoef + "% UPL for Next " + k + " Observations";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, km_upl_mean_knew);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
		outputValues4[2] = strConfCoef + "% UPL for Mean of Next " + k + " Observations";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, km_upl_mean_kbar);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
	}

	outputValues4[2] = strConfCoef + "% KM Chebyshev UPL";
	outputValues4[3] = SForm.get_String(b_FULL_PRECISION, km_upl_cheb);
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
	outputValues4[2] = strConfCoef + "% KM UPL (t)";
	outputValues4[3] = SForm.get_String(b_FULL_PRECISION, km_upl_mean_i);
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	// The KM confidence-level percentile is slotted among the fixed rows with the same exclusive
	// bounds as the DL/2 section, so at exactly 0.90, 0.95 or 0.99 no extra row appears.
	if (d_confidence_a < 0.90)
	{
		outputValues4[2] = strConfCoef + "% Percentile (z)";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, km_zpct);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
	}

	outputValues4[2] = "90% Percentile (z)";
	outputValues4[3] = SForm.get_String(b_FULL_PRECISION, km_zp90);
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	if (d_confidence_a > 0.90 && d_confidence_a < 0.95)
	{
		outputValues4[2] = strConfCoef + "% Percentile (z)";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, km_zpct);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
	}

	outputValues4[2] = "95% Percentile (z)";
	outputValues4[3] = SForm.get_String(b_FULL_PRECISION, km_zp95);
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	if (d_confidence_a > 0.95 && d_confidence_a < 0.99)
	{
		outputValues4[2] = strConfCoef + "% Percentile (z)";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, km_zpct);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
	}

	outputValues4[2] = "99% Percentile (z)";
	outputValues4[3] = SForm.get_String(b_FULL_PRECISION, km_zp99);
	outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);

	if (d_confidence_a > 0.99)
	{
		outputValues4[2] = strConfCoef + "% Percentile (z)";
		outputValues4[3] = SForm.get_String(b_FULL_PRECISION, km_zpct);
		outputF.PrintLine(outputValues4, sizeValues2, fontStyleArray2, colorArray2, justifyArray2);
	}
}

outputValues1[0] = "";
outputF.PrintLine(outputValues1, sizeValues1, fontStyleArray1, colorArray1, justifyArray1);

// The closing note is printed left-aligned in red. Justification and colour are then set back to
// 'c' and black before the report closes.
justifyArray1[0] = 'l';
outputValues1[0] = "Note: DL/2 is not a recommended method.";
colorArray1[0] = Color.Red;
outputF.PrintLine(outputValues1, sizeValues1, fontStyleArray1, colorArray1, justifyArray1);

justifyArray1[0] = 'c';
outputValues1[0] = "";
colorArray1[0] = Color.Black;
// Ends the column's report with an empty sub-heading, size 12, in brown.
outputF.PrintSubHeading("", 12, Color.Brown);
		}
	}
}
