/*
 * Builds the UCL report for one data column that contains non-detects. It reads the precision
 * flag, bootstrap count and confidence coefficient from the settings table, cleans the paired
 * value and detect arrays, and hands any column without non-detects to UCL_FULL_All_Body. For
 * censored data it computes detected-only summaries and fit tests, then DL/2, MLE, log ROS, gamma
 * ROS and Kaplan-Meier estimates, each left as NaN when its precondition check fails. A decision
 * tree, run only when the coefficient is exactly 0.95, picks one or two recommended KM UCLs.
 * Everything is then printed row by row through the IOutputFormatter, reusing shared cell, style,
 * colour and justification arrays that must be reset after each temporary change.
 */
using System;


namespace CyriRel
{
  public partial class StatsLibOutputFormatter
  {
	  /// <summary>
	  /// raw_dataArray and raw_detectArray are read as parallel arrays, one detect flag per value.
	  /// Nothing is returned: all results go to outputF, and errors go to the log. The method can
	  /// stop early in three places: when the data array is longer than the detect array (nothing
	  /// printed), when there are no non-detects (delegated), and when the failed-data check fires
	  /// after the general statistics are printed.
	  /// </summary>
	  public void menuUCL_WND_All_Body(double[] raw_dataArray, double[] raw_detectArray, String columnName, IOutputFormatter outputF, VarValTable varValTable){

		  // These are unboxing casts, so a settings entry stored as a different boxed type throws
		  // InvalidCastException before any output is written.
		  bool full_precision = (Boolean) varValTable[VAR.b_FULL_PRECISION];
		  int n_Boot = (Int32) varValTable[VAR.i_UCL_WND_ALL_NBOOT];
		  // cc is the user's confidence coefficient. It is compared with == against 0.95, 0.975
		  // and 0.99 below, so only exactly those double values select the standard paths.
		  double cc = (double) varValTable[VAR.d_UCL_WND_ALL_CC];
		  
		  // This is only a first value. ScoutFix overwrites raw_Samples through its out parameter,
		  // and every later loop bound uses that updated count.
		  int raw_Samples = raw_dataArray.Length;

		  //Control parameters
		  Boolean anormal_CC = false;
		  //Set when a recommended UCL exceeds the maximum detected value
		  Boolean exceeds_max = false;

		  //The standard confidence Coefficient
		  String c_str = ScoutLib.SForm.get_Confidence_Coefficient_String(cc);
		  // The fixed 95%, 97.5% and 99% labels are used for the three Chebyshev UCLs, which are
		  // always computed at those levels whatever cc is.
		  String c95_str = ScoutLib.SForm.get_Confidence_Coefficient_String(0.95);

		  String c975_str = ScoutLib.SForm.get_Confidence_Coefficient_String(0.975);
		  // It is used only with the 99% Chebyshev UCL.
		  String c99_str = ScoutLib.SForm.get_Confidence_Coefficient_String(0.99);

		  // The normal and lognormal flags are first set by the library tests and then overwritten
		  // by the explicit goodness-of-fit comparisons further down. The gamma flags may be
		  // recomputed when k hat can be calculated.
		  Boolean normal_b = false;
		  Boolean gamma_b = false;
		  Boolean approxgamma_b = false;

		  Boolean lognormal_b = false;

		  //Warning Message
		  String[] msg = null;

		  //Recommended UCL
		  String[] UCL_type_id = new String[] { "", "" };
		  // Index 0 holds the first recommended UCL and index 1 the optional second one. They
		  // start as empty strings because the wording of potential_str and the printed rows
		  // depend on whether index 1 stays empty.
		  String[] UCL_Value_id = new String[] { "", "" };
		  // distribution_str and distribution_str2 are set in every branch of the recommendation
		  // block, so they are never null by the time they are printed.
		  String distribution_str = null;
		  String distribution_str2 = null;

		  // Any coefficient other than exactly 0.95 turns on the red "no recommendation" layout in
		  // the final tables.
		  if (cc != 0.95) {
		      anormal_CC = true;
		  }

		  // These counts come from the uncleaned array. DV_num is reassigned later to the number
		  // of detected values, while Missingdata_num keeps this early figure for the "Number of
		  // Missing Values" row.
		  int DV_num = ScoutLib.PStat.calc_Number_Observations(raw_dataArray);
		  int Missingdata_num = ScoutLib.PStat.get_No_Observation_Count(DV_num, raw_dataArray);

//****
//Get the Data
//****
		  double[] dataArray;
		  double[] detectArray;
		  // From here on, statistics use the cleaned dataArray and detectArray and the raw_Samples
		  // count returned here, not the raw arrays passed in.
		  ScoutLib.DC.ScoutFix(raw_dataArray, raw_detectArray, out raw_Samples, out dataArray, out detectArray, out msg);
		 
		  // This compares the original argument arrays. If the data array has more entries than
		  // the detect array, an error naming the column is logged and the method returns before
		  // printing anything for this column.
		  if (raw_dataArray.Length > raw_detectArray.Length){
			  BlockA.LogMessage.LogError("Encountered problems with non-detects column: " + columnName
				 + ". Check the data!" );
			  return;
		  }

		  // The non-detect count is taken from the cleaned detect flags. This count decides
		  // whether the censored path below runs at all.
		  int ND_num = ScoutLib.NDStat.get_Nondetect_Count(raw_Samples, detectArray);

		  // With no non-detects the whole report is produced by the uncensored routine. It
		  // receives the raw data array, not the cleaned one, and the detect array is not passed
		  // on.
		  if (ND_num == 0){
			  //Data with No NDs
			  UCL_FULL_All_Body(raw_dataArray, columnName, full_precision, n_Boot, cc, outputF);
			  return;
		  }

//******
//For Data with non-detects and DVs
		  double ND_min = ScoutLib.NDStat.calc_Minimum_Nondetect(raw_Samples, dataArray, detectArray);
		  // ND_min and ND_max are the smallest and largest non-detect values. When they differ,
		  // the multiple-detection-limit note is printed later.
		  double ND_max = ScoutLib.NDStat.calc_Maximum_Nondetect(raw_Samples, dataArray, detectArray);
          //Testing if the ND set is left censored dataset
		  Boolean data_Set_is_Censored = ScoutLib.Test.is_Left_Censored_Dataset(raw_Samples, dataArray, detectArray);
		  
		  // ND_Rightmost counts the values still treated as detected under a single detection
		  // limit, and the rest count as censored. For example, with 20 samples and 15 rightmost
		  // values, ND_Censored_Num is 5 and NDpercent is 100.0*5/20 = 25.0.
		  int ND_Rightmost = ScoutLib.NDStat.get_Rightmost_Uncensored_Count(raw_Samples, dataArray, detectArray);
		  int ND_Censored_Num = raw_Samples - ND_Rightmost;

		  // 100.0 is written first so that the division happens in floating point. With ints, 5/20
		  // would truncate to 0 before the multiplication.
		  double NDpercent = 100.0* ND_Censored_Num/raw_Samples;
		  
		  // The observed array holds only the detected values. The detected minimum, maximum, mean
		  // and SD below come from it, and max also serves as the threshold for the
		  // exceeds-maximum warning.
		  double[] observed_raw_dataArray = ScoutLib.Transform.get_Observed_Data_Array(raw_Samples, dataArray, detectArray);

		  ND_num = ScoutLib.NDStat.get_Nondetect_Count(raw_Samples, detectArray);

		  // DV_num now becomes the number of detected values. Every detected-only statistic and
		  // fit test below uses it as the array length.
		  DV_num = ScoutLib.PStat.calc_Number_Observations(observed_raw_dataArray);
		  int distinct_num = ScoutLib.Calc.Distinct_Count(DV_num, observed_raw_dataArray);
		  // ND_percent is the share of flagged non-detects, used by the recommendation cut-offs
		  // and the "Percent Non-Detects" row. For example, 3 non-detects in 12 samples gives
		  // 25.0. NDpercent above instead uses the single-DL censored count.
		  double ND_percent = 100.0* ND_num/raw_Samples;

//Get the Data Types
		  //Normal
		  normal_b = ScoutLib.Test.is_Normal_Distribution(DV_num, observed_raw_dataArray);

		  //Gamma
		  gamma_b = ScoutLib.Test.is_Gamma_Distribution(DV_num, observed_raw_dataArray);

		  //Approximate Gamma distribution
		  approxgamma_b = ScoutLib.Test.is_Approximate_Gamma_Distribution(DV_num, observed_raw_dataArray);

		  //Lognormal
		  double[] log_observed_raw_dataArray = ScoutLib.Transform.get_Log_Transformed_Array(DV_num, observed_raw_dataArray);

		  // The log array here is built without checking is_Log_Transformable. The lognormal
		  // result is replaced by the explicit log fit test only when the data are
		  // log-transformable.
		  lognormal_b = ScoutLib.Test.is_Lognormal_Distribution(DV_num, log_observed_raw_dataArray);

//Raw Data Statistics
		  double min = ScoutLib.GStat.calc_Minimum(DV_num, observed_raw_dataArray);
		  double max = ScoutLib.GStat.calc_Maximum(DV_num, observed_raw_dataArray);
		  double mean = ScoutLib.GStat.calc_Mean(DV_num, observed_raw_dataArray);

		  double variance = ScoutLib.GStat.calc_Variance(DV_num, mean, observed_raw_dataArray);
		  double stdv = ScoutLib.GStat.calc_Standard_Deviation(variance);

//Log Statistics
		  double log_min = Double.NaN, log_max = Double.NaN, log_mean = Double.NaN, log_variance = Double.NaN, log_stdv = Double.NaN;
		  double log_ND_min = Double.NaN, log_ND_max = Double.NaN;

		  // The log-transform check runs on the full cleaned data, including non-detects, while
		  // the log minimum, maximum, mean and SD are taken over detected values only.
		  Boolean log_trans_b = ScoutLib.Test.is_Log_Transformable(raw_Samples, dataArray);
		  if (log_trans_b) {
			  double[] log_raw_dataArray = ScoutLib.Transform.get_Log_Transformed_Array(raw_Samples, dataArray);

			  double[] log_observed_dataArray = ScoutLib.Transform.get_Log_Transformed_Array(DV_num, observed_raw_dataArray);

			  log_max = ScoutLib.GStat.calc_Maximum(DV_num, log_observed_dataArray);
			  log_min = ScoutLib.GStat.calc_Minimum(DV_num, log_observed_dataArray);
			  log_mean = ScoutLib.GStat.calc_Mean(DV_num, log_observed_dataArray);

			  log_variance = ScoutLib.GStat.calc_Variance(DV_num, log_mean, log_observed_dataArray);
			  log_stdv = ScoutLib.GStat.calc_Standard_Deviation(log_variance);

			  // The non-detect extremes in log scale come from the log of the full data array,
			  // filtered by the same detect flags as the raw ND_min and ND_max.
			  log_ND_min = ScoutLib.NDStat.calc_Minimum_Nondetect(raw_Samples, log_raw_dataArray, detectArray);
			  log_ND_max = ScoutLib.NDStat.calc_Maximum_Nondetect(raw_Samples, log_raw_dataArray, detectArray);
		  }

//Shapiro Wilk Test or Lilliefors Test
		  double raw_GOF_stat, raw_GOF_cri;
		  // Up to 50 detected values, the Shapiro-Wilk test is used, and normality holds when W is
		  // at or above the 5% critical value. Above 50, the Lilliefors test is used, where
		  // normality holds when the statistic is at or below the critical value, so the
		  // comparison is reversed. The printed labels repeat this same 50 cut-off.
		  if (DV_num <= 50){
		     raw_GOF_stat = ScoutLib.GOF.calc_Shapiro_Wilk_Test(DV_num, observed_raw_dataArray);
		     raw_GOF_cri = ScoutLib.GOF.calc_Shapiro_Wilk_Critical(DV_num, 0.95);
      
		     // This overwrites the earlier is_Normal_Distribution result, so the recommendation
		     // tree sees only this test's outcome.
		     normal_b = (raw_GOF_stat >= raw_GOF_cri);
		  }
		  else {
		      raw_GOF_stat = ScoutLib.GOF.calc_Lilliefors_Test(DV_num, observed_raw_dataArray);
		      raw_GOF_cri = ScoutLib.GOF.calc_Lilliefors_Critical(DV_num, 0.95);
 
		      normal_b = (raw_GOF_cri >= raw_GOF_stat);
		  }

//DL/2 Substitution
		  double[] nonD_DL_OVER_2_array = ScoutLib.Transform.get_DL_Over_2_Array(raw_Samples, dataArray, detectArray);
		  double DL_OVER_2_mean = ScoutLib.GStat.calc_Mean(raw_Samples, nonD_DL_OVER_2_array);
		  double DL_OVER_2_stdv = ScoutLib.GStat.calc_Standard_Deviation(raw_Samples, DL_OVER_2_mean, nonD_DL_OVER_2_array);
		  double DL_OVER_2_t_UCL = ScoutLib.UCL.calc_Censored_DL_Over_2_UCL(raw_Samples, cc, dataArray, detectArray);

//Maximum Likelihood Estimation
		  double MLE_mean, MLE_stdv, MLE_t_UCL, MLE_Tiku_UCL;
		  String MLE_msg;
		  Boolean suspect_MLE = false;
		  // MLE estimates are attempted only when the library allows it. Otherwise every MLE
		  // figure is NaN and suspect_MLE is forced true, so the full MLE table is never printed
		  // for that case.
		  Boolean can_MLE = ScoutLib.Test.can_Calc_MLE(raw_Samples, dataArray, detectArray);

		  if (can_MLE) {
		      MLE_mean = ScoutLib.MLE.calc_MLE_Mean(raw_Samples, dataArray, detectArray);
		      MLE_stdv = ScoutLib.MLE.calc_MLE_Stdv(raw_Samples, dataArray, detectArray);

		      // A suspect estimate does not stop the UCLs being computed. It only switches the
		      // printed layout to show MLE_msg instead of the MLE numbers when the data are
		      // log-transformable.
		      suspect_MLE = ScoutLib.Test.is_Suspect_MLE_Estimate(MLE_mean, raw_Samples, dataArray, detectArray);

		      MLE_msg = ScoutLib.MLE.get_Suspect_MLE_String(suspect_MLE, MLE_mean);

		      MLE_t_UCL = ScoutLib.UCL.calc_MLE_T_Cutoff_UCL(raw_Samples, cc, dataArray, detectArray);

		      MLE_Tiku_UCL = ScoutLib.UCL.calc_MLE_Tiku_UCL(raw_Samples, cc, dataArray, detectArray);
		  }
		  else {
		      suspect_MLE = true;
		      
		      // The message is built from can_MLE, which is false here, with a NaN mean. The
		      // success branch passes suspect_MLE instead.
		      MLE_msg = ScoutLib.MLE.get_Suspect_MLE_String(can_MLE, Double.NaN);

		      double MLE_val = Double.NaN;
		      MLE_Tiku_UCL = MLE_val;
		      MLE_t_UCL = MLE_val;
		      MLE_stdv = MLE_val;
		      MLE_mean = MLE_val;
		  }

//Log-transformed tests, DL/2, ROS and Gamma statistics
		  double log_GOF_stat = Double.NaN, log_GOF_cri = Double.NaN;
		  double log_DL_OVER_2_mean = Double.NaN, log_DL_OVER_2_stdv = Double.NaN;
		  double log_DL_OVER_2_UCL = Double.NaN;

		  double log_ROS_mean = Double.NaN, log_ROS_stdv = Double.NaN;
		  double ROS_mean = Double.NaN, ROS_stdv = Double.NaN;
		  double ROS_t_UCL = Double.NaN, ROS_percent_boot_UCL = Double.NaN, ROS_BCA_boot_UCL = Double.NaN, ROS_H_UCL = Double.NaN;

		  Boolean can_K_hat = false;
		  double k_hat = Double.NaN, k_star = Double.NaN, theta_star = Double.NaN, nu_star = Double.NaN;
		  double A2 = Double.NaN, D = Double.NaN, Anderson_Critical = Double.NaN, K_S_Critical = Double.NaN;

		  // This repeats the earlier log-transform check on the same arguments. The log fit test,
		  // log DL/2 and ROS and gamma work all sit inside it.
		  log_trans_b = ScoutLib.Test.is_Log_Transformable(raw_Samples, dataArray);
		  if (log_trans_b) {
		      double[] log_observed_dataArray = ScoutLib.Transform.get_Log_Transformed_Array(DV_num, observed_raw_dataArray);
		      // This uses the same 50-value cut-off and the same reversed comparison as the raw
		      // fit test. Its result overwrites lognormal_b only when the data can be
		      // log-transformed.
		      if (DV_num <= 50) {
		          log_GOF_stat = ScoutLib.GOF.calc_Shapiro_Wilk_Test(DV_num, log_observed_dataArray);
		          log_GOF_cri = ScoutLib.GOF.calc_Shapiro_Wilk_Critical(DV_num, 0.95);
      
		          lognormal_b = (log_GOF_stat >= log_GOF_cri);
		      }
		      else {
		          log_GOF_stat = ScoutLib.GOF.calc_Lilliefors_Test(DV_num, log_observed_dataArray);
		          log_GOF_cri = ScoutLib.GOF.calc_Lilliefors_Critical(DV_num, 0.95);
 
		          lognormal_b = (log_GOF_cri >= log_GOF_stat);
		      }
		  
		      // The log DL/2 statistics use the log of the substituted array over all raw_Samples,
		      // in the same way as the raw DL/2 statistics.
		      double[] log_DL_OVER_2_array = ScoutLib.Transform.get_Log_Transformed_Array(raw_Samples, nonD_DL_OVER_2_array);

		      log_DL_OVER_2_mean = ScoutLib.GStat.calc_Mean(raw_Samples, log_DL_OVER_2_array);

		      log_DL_OVER_2_stdv = ScoutLib.GStat.calc_Standard_Deviation(raw_Samples, log_DL_OVER_2_mean, log_DL_OVER_2_array);

		      String log_DL_OVER_2_info_msg = ScoutLib.Test.get_Calc_Log_DL2_UCL_Info_String(raw_Samples, cc, dataArray, detectArray);

		      // The H-statistic DL/2 UCL is computed only when the library allows it for these
		      // data and cc. Otherwise it stays NaN and is printed through get_String like any
		      // other value.
		      if (ScoutLib.Test.can_Calc_Log_DL_Over_2_H_Stat_UCL_For_Scout(raw_Samples, cc, dataArray, detectArray)) {
		          log_DL_OVER_2_UCL = ScoutLib.UCL.calc_Log_DL_Over_2_H_Stat_UCL(raw_Samples, cc, dataArray, detectArray);
		      }
		      else {
		          log_DL_OVER_2_UCL = Double.NaN;
		      }

		      ND_num = ScoutLib.NDStat.get_Nondetect_Count(raw_Samples, detectArray);

		      // ROS runs only with at least one non-detect. Otherwise all ROS figures keep their
		      // NaN defaults.
		      if (ND_num > 0) {
			  //Do the ROS computation
			  double[] raw_ROS_array = ScoutLib.ROS.get_ROS_Log_Estimated_Array(raw_Samples, dataArray, detectArray);

			  double[] log_ROS_array = ScoutLib.Transform.get_Log_Transformed_Array(raw_Samples, raw_ROS_array);
			  log_ROS_mean = ScoutLib.GStat.calc_Mean(raw_Samples, log_ROS_array);
			  log_ROS_stdv = ScoutLib.GStat.calc_Standard_Deviation(raw_Samples, log_ROS_mean, log_ROS_array);

			  ROS_mean = ScoutLib.GStat.calc_Mean(raw_Samples, raw_ROS_array);
			  ROS_stdv = ScoutLib.GStat.calc_Standard_Deviation(raw_Samples, ROS_mean, raw_ROS_array);

			  // The Student t routine takes a variance, hence the square of the ROS SD. The two
			  // bootstrap UCLs resample the ROS array n_Boot times.
			  ROS_t_UCL = ScoutLib.UCL.calc_Student_T_UCL(raw_Samples, cc, ROS_mean, ROS_stdv * ROS_stdv);
			  ROS_BCA_boot_UCL = ScoutLib.UCL.calc_BCA_Bootstrap_UCL(raw_Samples, n_Boot, cc, raw_ROS_array);
			  ROS_percent_boot_UCL = ScoutLib.UCL.calc_Percentile_Bootstrap_UCL(raw_Samples, n_Boot, cc, raw_ROS_array);

//Hstat
			  ROS_H_UCL = ScoutLib.UCL.calc_H_UCL(raw_Samples, cc, log_ROS_mean, log_ROS_stdv);
		      }

		      // k hat must be computable from the detected values. If not, k_star and theta_star
		      // stay NaN, the gamma flags keep their earlier values, and the print section uses
		      // the KM-only layout.
		      can_K_hat = ScoutLib.Test.can_Calc_K_Hat(DV_num, observed_raw_dataArray);
		      if (can_K_hat) {
			  gamma_b = ScoutLib.Test.is_Gamma_Distribution(DV_num, observed_raw_dataArray);
			  approxgamma_b = ScoutLib.Test.is_Approximate_Gamma_Distribution(DV_num, observed_raw_dataArray);

			  // k_star is the bias-corrected shape used by the recommendation tiers. theta_star
			  // and nu_star come from the detected mean and the detected count.
			  k_hat = ScoutLib.GAM.calc_K_Hat(DV_num, observed_raw_dataArray);
			  k_star = ScoutLib.GAM.calc_K_Star(DV_num, k_hat);

			  double theta_hat = ScoutLib.GAM.calc_Theta_Hat(mean, k_hat);
			  theta_star = ScoutLib.GAM.calc_Theta_Star(mean, k_star);

			  double nu_hat = ScoutLib.GAM.calc_NU_Hat(DV_num, k_hat);
			  nu_star = ScoutLib.GAM.calc_NU_Star(DV_num, k_star);

			  // The Anderson-Darling and Kolmogorov-Smirnov critical values depend on k_hat, so
			  // they are computed after it. The four values are later passed to the gamma test
			  // overloads that decide the colour of the printed gamma result.
			  Anderson_Critical = ScoutLib.GOF.calc_Anderson_Darling_Critical_Value(DV_num, 0.95, k_hat);
			  A2 = ScoutLib.GOF.calc_Anderson_Darling_A_Square_Value(DV_num, observed_raw_dataArray);
			  K_S_Critical = ScoutLib.GOF.calc_Kolmogorov_Smirnov_Critical_Value(DV_num, 0.95, k_hat);
			  D = ScoutLib.GOF.calc_Kolmogorov_Smirnov_D_Value(DV_num, observed_raw_dataArray);

			  double Chi2_val = ScoutLib.GAM.calc_Approximate_Chi_Square_Value(DV_num, cc, observed_raw_dataArray);
			  double Approx_Gamma_UCL = ScoutLib.UCL.calc_Approximate_Gamma_UCL(DV_num, cc, observed_raw_dataArray);
			  // The adjusted gamma UCL is computed only when the N/A flag for this count and cc is
			  // false.
			  if (!ScoutLib.Test.get_Adjusted_Gamma_UCL_NA_Flag(DV_num, cc)) {
			      double Adj_Gamma_UCL = ScoutLib.UCL.calc_Adjusted_Gamma_UCL(DV_num, cc, observed_raw_dataArray);
			  }
		      }
		  }

//Gamma Regression Estimation Results
		  double Gamma_REG_max = Double.NaN, Gamma_REG_min = Double.NaN, Gamma_REG_mean = Double.NaN, Gamma_REG_variance = Double.NaN, Gamma_REG_stdv = Double.NaN;
		  double Gamma_REG_median = Double.NaN;
		  double Gamma_REG_k_hat = Double.NaN, Gamma_REG_k_star = Double.NaN, Gamma_REG_theta_star = Double.NaN, Gamma_REG_nu_star = Double.NaN;
		  double Gamma_REG_Chi2_val = Double.NaN;
		  double Gamma_REG_k_UCL = Double.NaN, Gamma_REG_k_adj_UCL = Double.NaN;
		  // adj_gamma_NA starts true, so the adjusted gamma UCL prints as N/A unless the
		  // regression block below clears the flag.
		  Boolean adj_gamma_NA = true;

		  // Gamma ROS fills in the non-detects with gamma-based estimates, using the library's
		  // default low value. All its summaries run over all raw_Samples entries. If the check
		  // fails, every Gamma_REG value stays NaN.
		  if (ScoutLib.Test.can_Calc_Gamma_Regression_Estimates(raw_Samples, dataArray, detectArray)) {
		  
		      double[] Gamma_REG_est_array = ScoutLib.ROS.get_ROS_Gamma_Estimated_Array(raw_Samples, ScoutLib.CONSTANT.Default_Low_Gamma_ROS, dataArray, detectArray);
		      
		      //Calcs for Gamma_REG_summary statistics
		      Gamma_REG_max = ScoutLib.GStat.calc_Maximum(raw_Samples, Gamma_REG_est_array);
		      Gamma_REG_min = ScoutLib.GStat.calc_Minimum(raw_Samples, Gamma_REG_est_array);
		      Gamma_REG_mean = ScoutLib.GStat.calc_Mean(raw_Samples, Gamma_REG_est_array);
		      Gamma_REG_variance = ScoutLib.GStat.calc_Variance(raw_Samples, Gamma_REG_mean, Gamma_REG_est_array);
		      Gamma_REG_stdv = ScoutLib.GStat.calc_Standard_Deviation(Gamma_REG_variance);
		      
		      Gamma_REG_median = ScoutLib.GStat.calc_Median(raw_Samples, Gamma_REG_est_array);

		      // k star, theta star, nu star and the approximate gamma UCL need a computable k hat
		      // on the filled array. The chi-square value and the adjusted UCL below are computed
		      // whether or not this holds.
		      if (ScoutLib.Test.can_Calc_K_Hat(raw_Samples, Gamma_REG_est_array)) {
			  Gamma_REG_k_hat = ScoutLib.GAM.calc_K_Hat(raw_Samples, Gamma_REG_est_array);
			  Gamma_REG_k_star = ScoutLib.GAM.calc_K_Star(raw_Samples, Gamma_REG_k_hat);

			  double Gamma_REG_theta_hat = ScoutLib.GAM.calc_Theta_Hat(Gamma_REG_mean, Gamma_REG_k_hat);
			  Gamma_REG_theta_star = ScoutLib.GAM.calc_Theta_Star(Gamma_REG_mean, Gamma_REG_k_star);

			  double Gamma_REG_nu_hat = ScoutLib.GAM.calc_NU_Hat(raw_Samples, Gamma_REG_k_hat);
			  Gamma_REG_nu_star = ScoutLib.GAM.calc_NU_Star(raw_Samples, Gamma_REG_k_star);

			  Gamma_REG_k_UCL = ScoutLib.UCL.calc_Approximate_Gamma_UCL(raw_Samples, cc, Gamma_REG_est_array);
		      }

		      Gamma_REG_Chi2_val = ScoutLib.GAM.calc_Approximate_Chi_Square_Value(raw_Samples, cc, Gamma_REG_est_array);

		      // The N/A decision uses the detected count DV_num and cc, while the adjusted UCL
		      // itself, when produced, is computed over all raw_Samples filled values.
		      adj_gamma_NA = ScoutLib.Test.get_Adjusted_Gamma_UCL_NA_Flag(DV_num, cc);
		      if (adj_gamma_NA) {
			  Gamma_REG_k_adj_UCL = Double.NaN;
		      }
		      else {
			  Gamma_REG_k_adj_UCL = ScoutLib.UCL.calc_Adjusted_Gamma_UCL(raw_Samples, cc, Gamma_REG_est_array);
		      }
		  }

//Kaplan Meier Statistics
		  double KM_mean = ScoutLib.KM.calc_Kaplan_Meier_Mean(raw_Samples, dataArray, detectArray);
		  double KM_SEmean = ScoutLib.KM.calc_Kaplan_Meier_SEM(raw_Samples, dataArray, detectArray);
		  double KM_variance = ScoutLib.KM.calc_Kaplan_Meier_Variance(raw_Samples, dataArray, detectArray);
		  double KM_SD = ScoutLib.KM.calc_Kaplan_Meier_Standard_Deviation(raw_Samples, dataArray, detectArray);

		  double KM_t_UCL = ScoutLib.UCL.calc_Kaplan_Meier_T_Cutoff_UCL(raw_Samples, cc, dataArray, detectArray);

		  double KM_z_UCL = ScoutLib.UCL.calc_Kaplan_Meier_Z_UCL(raw_Samples, cc, dataArray, detectArray);

		  double KM_jackknife_UCL = ScoutLib.UCL.calc_Kaplan_Meier_Jackknife_UCL(raw_Samples, cc, dataArray, detectArray);

		  double KM_boot_t_UCL = ScoutLib.UCL.calc_Kaplan_Meier_Bootstrap_T_UCL(raw_Samples, n_Boot, cc, dataArray, detectArray);

		  double KM_BCA_UCL = ScoutLib.UCL.calc_Kaplan_Meier_BCA_UCL(raw_Samples, n_Boot, cc, dataArray, detectArray);

		  double KM_percent_boot_UCL = ScoutLib.UCL.calc_Kaplan_Meier_Percentile_UCL(raw_Samples, n_Boot, cc, dataArray, detectArray);

		  // KM_Chebyshev_UCL uses the user's cc. The three fixed-level versions that follow feed
		  // both the lognormal tiers and the ordered Chebyshev rows in the tables.
		  double KM_Chebyshev_UCL = ScoutLib.UCL.calc_Kaplan_Meier_Chebyshev_UCL(raw_Samples, cc, dataArray, detectArray);

		  double KM_Chebyshev_UCL_95 = ScoutLib.UCL.calc_Kaplan_Meier_Chebyshev_UCL(raw_Samples, 0.95, dataArray, detectArray);

		  double KM_Chebyshev_UCL_975 = ScoutLib.UCL.calc_Kaplan_Meier_Chebyshev_UCL(raw_Samples, 0.975, dataArray, detectArray);

		  double KM_Chebyshev_UCL_99 = ScoutLib.UCL.calc_Kaplan_Meier_Chebyshev_UCL(raw_Samples, 0.99, dataArray, detectArray);

//Recommended UCL
		  if (cc == 0.95) {
		      // Normal data get two UCLs, KM t and KM percentile bootstrap, which also makes
		      // potential_str plural.
		      if (normal_b) {
			  if (KM_t_UCL > max) {
			      exceeds_max = true;
			  }
			  UCL_type_id[0] = c_str + "% KM (t) UCL";
			  UCL_Value_id[0] = ScoutLib.SForm.get_String(full_precision, KM_t_UCL);
			  UCL_type_id[1] = c_str + "% KM (Percentile Bootstrap) UCL";
			  if (KM_percent_boot_UCL > max) {
			      exceeds_max = true;
			  }
			  UCL_Value_id[1] = ScoutLib.SForm.get_String(full_precision, KM_percent_boot_UCL);
			  distribution_str = "Data appear Normal at 5% Significance Level";
			  distribution_str2 = "";
		      }
		      else if (gamma_b || approxgamma_b) {
			  if (gamma_b) {
			      distribution_str = "Data appear Gamma Distributed at 5% Significance Level";
			      distribution_str2 = "";
			  }
			  else {
			      distribution_str = "Data Follow Appr. Gamma Distribution at 5% Significance Level";
			      distribution_str2 = "";
			  }
			  // The tiers run on k_star. At or below 1, the cut-offs are under 30% non-detects for
			  // Chebyshev and under 50% for BCA, with t otherwise. For example, k_star 0.8 with
			  // 35% non-detects gives KM BCA. If k_star is NaN, every comparison is false and the
			  // choice falls through to the tier for k_star above 2.
			  if (k_star <= 1.0) {
			      if (ND_percent < 30.0) {
				  if (KM_Chebyshev_UCL > max) {
				      exceeds_max = true;
				  }
				  UCL_type_id[0] = c_str + "% KM (Chebyshev) UCL";
				  UCL_Value_id[0] = ScoutLib.SForm.get_String(full_precision, KM_Chebyshev_UCL);
			      }
			      else if (ND_percent < 50.0) {
				  if (KM_BCA_UCL > max) {
				      exceeds_max = true;
				  }
				  UCL_type_id[0] = c_str + "% KM (BCA) UCL";
				  UCL_Value_id[0] = ScoutLib.SForm.get_String(full_precision, KM_BCA_UCL);
			      }
			      else {
				  if (KM_t_UCL > max) {
				      exceeds_max = true;
				  }
				  UCL_type_id[0] = c_str + "% KM (t) UCL";
				  UCL_Value_id[0] = ScoutLib.SForm.get_String(full_precision, KM_t_UCL);
			      }
			  }
			  else if (k_star <= 2.0) {
			      if (ND_percent <= 10.0) {
				  if (KM_Chebyshev_UCL > max) {
				      exceeds_max = true;
				  }
				  UCL_type_id[0] = c_str + "% KM (Chebyshev) UCL";
				  UCL_Value_id[0] = ScoutLib.SForm.get_String(full_precision, KM_Chebyshev_UCL);
			      }
			      else if (ND_percent < 25.0) {
				  if (KM_BCA_UCL > max) {
				      exceeds_max = true;
				  }
				  UCL_type_id[0] = c_str + "% KM (BCA) UCL";
				  UCL_Value_id[0] = ScoutLib.SForm.get_String(full_precision, KM_BCA_UCL);
			      }
			      else if (ND_percent < 40.0) {
				  if (KM_percent_boot_UCL > max) {
				      exceeds_max = true;
				  }
				  UCL_type_id[0] = c_str + "% KM (Percentile Bootstrap) UCL";
				  UCL_Value_id[0] = ScoutLib.SForm.get_String(full_precision, KM_percent_boot_UCL);
			      }
			      else {
				  if (KM_t_UCL > max) {
				      exceeds_max = true;
				  }
				  UCL_type_id[0] = c_str + "% KM (t) UCL";
				  UCL_Value_id[0] = ScoutLib.SForm.get_String(full_precision, KM_t_UCL);
			      }
			  }
			  else if (ND_percent <= 20.0) {
			      if (KM_BCA_UCL > max) {
				  exceeds_max = true;
			      }
			      UCL_type_id[0] = c_str + "% KM (BCA) UCL";
			      UCL_Value_id[0] = ScoutLib.SForm.get_String(full_precision, KM_BCA_UCL);
			  }
			  else if (ND_percent < 40.0) {
			      if (KM_percent_boot_UCL > max) {
				  exceeds_max = true;
			      }
			      UCL_type_id[0] = c_str + "% KM (Percentile Bootstrap) UCL";
			      UCL_Value_id[0] = ScoutLib.SForm.get_String(full_precision, KM_percent_boot_UCL);
			  }
			  else {
			      if (KM_t_UCL > max) {
				  exceeds_max = true;
			      }
			      UCL_type_id[0] = c_str + "% KM (t) UCL";
			      UCL_Value_id[0] = ScoutLib.SForm.get_String(full_precision, KM_t_UCL);
			  }
		      }
		      else {
			  //Lognormal data and data without a discernable distribution share the same recommendation
			  if (lognormal_b) {
			      distribution_str = "Data appear Lognormal at 5% Significance Level";
			  }
			  else {
			      distribution_str = "Data do not follow a Discernable Distribution (0.05)";
			  }
			  distribution_str2 = "";

			  // These tiers use the detected-value log SD. When the data are not
			  // log-transformable, log_stdv is NaN, every <= test fails, and the choice comes from
			  // the final sample-size rule: 99% Chebyshev below 60 samples, 97.5% otherwise.
			  if (log_stdv <= 1.0) {
			      // Below 20% non-detects, fewer than 70 samples give the 95% Chebyshev and
			      // otherwise BCA is used. Under 40% gives BCA. Anything higher gives the t UCL
			      // plus the percentile bootstrap UCL as a second recommendation.
			      if (ND_percent < 20.0) {
				  if (raw_Samples < 70) {
				      if (KM_Chebyshev_UCL_95 > max) {
					  exceeds_max = true;
				      }
				      UCL_type_id[0] = c95_str + "% KM (Chebyshev) UCL";
				      UCL_Value_id[0] = ScoutLib.SForm.get_String(full_precision, KM_Chebyshev_UCL_95);
				  }
				  else {
				      if (KM_BCA_UCL > max) {
					  exceeds_max = true;
				      }
				      UCL_type_id[0] = c_str + "% KM (BCA) UCL";
				      UCL_Value_id[0] = ScoutLib.SForm.get_String(full_precision, KM_BCA_UCL);
				  }
			      }
			      else if (ND_percent < 40.0) {
				  if (KM_BCA_UCL > max) {
				      exceeds_max = true;
				  }
				  UCL_type_id[0] = c_str + "% KM (BCA) UCL";
				  UCL_Value_id[0] = ScoutLib.SForm.get_String(full_precision, KM_BCA_UCL);
			      }
			      else {
				  if (KM_t_UCL > max) {
				      exceeds_max = true;
				  }
				  UCL_type_id[0] = c_str + "% KM (t) UCL";
				  UCL_Value_id[0] = ScoutLib.SForm.get_String(full_precision, KM_t_UCL);
				  if (KM_percent_boot_UCL > max) {
				      exceeds_max = true;
				  }
				  UCL_type_id[1] = c_str + "% KM (% Bootstrap) UCL";
				  UCL_Value_id[1] = ScoutLib.SForm.get_String(full_precision, KM_percent_boot_UCL);
			      }
			  }
			  else if (log_stdv <= 1.5) {
			      if (ND_percent < 50.0) {
				  if (raw_Samples < 40) {
				      if (KM_Chebyshev_UCL_975 > max) {
					  exceeds_max = true;
				      }
				      UCL_type_id[0] = c975_str + "% KM (Chebyshev) UCL";
				      UCL_Value_id[0] = ScoutLib.SForm.get_String(full_precision, KM_Chebyshev_UCL_975);
				  }
				  else {
				      if (KM_Chebyshev_UCL_95 > max) {
					  exceeds_max = true;
				      }
				      UCL_type_id[0] = c95_str + "% KM (Chebyshev) UCL";
				      UCL_Value_id[0] = ScoutLib.SForm.get_String(full_precision, KM_Chebyshev_UCL_95);
				  }
			      }
			      else {
				  if (KM_BCA_UCL > max) {
				      exceeds_max = true;
				  }
				  UCL_type_id[0] = c_str + "% KM (BCA) UCL";
				  UCL_Value_id[0] = ScoutLib.SForm.get_String(full_precision, KM_BCA_UCL);
			      }
			  }
			  else if (log_stdv <= 2.0) {
			      if (ND_percent <= 50.0) {
				  if (raw_Samples < 40) {
				      if (KM_Chebyshev_UCL_99 > max) {
					  exceeds_max = true;
				      }
				      UCL_type_id[0] = c99_str + "% KM (Chebyshev) UCL";
				      UCL_Value_id[0] = ScoutLib.SForm.get_String(full_precision, KM_Chebyshev_UCL_99);
				  }
				  else {
				      if (KM_Chebyshev_UCL_975 > max) {
					  exceeds_max = true;
				      }
				      UCL_type_id[0] = c975_str + "% KM (Chebyshev) UCL";
				      UCL_Value_id[0] = ScoutLib.SForm.get_String(full_precision, KM_Chebyshev_UCL_975);
				  }
			      }
			      else if (raw_Samples < 40) {
				  if (KM_Chebyshev_UCL_975 > max) {
				      exceeds_max = true;
				  }
				  UCL_type_id[0] = c975_str + "% KM (Chebyshev) UCL";
				  UCL_Value_id[0] = ScoutLib.SForm.get_String(full_precision, KM_Chebyshev_UCL_975);
			      }
			      else {
				  if (KM_Chebyshev_UCL_95 > max) {
				      exceeds_max = true;
				  }
				  UCL_type_id[0] = c95_str + "% KM (Chebyshev) UCL";
				  UCL_Value_id[0] = ScoutLib.SForm.get_String(full_precision, KM_Chebyshev_UCL_95);
			      }
			  }
			  else if (raw_Samples < 60) {
			      if (KM_Chebyshev_UCL_99 > max) {
				  exceeds_max = true;
			      }
			      UCL_type_id[0] = c99_str + "% KM (Chebyshev) UCL";
			      UCL_Value_id[0] = ScoutLib.SForm.get_String(full_precision, KM_Chebyshev_UCL_99);
			  }
			  else {
			      if (KM_Chebyshev_UCL_975 > max) {
				  exceeds_max = true;
			      }
			      UCL_type_id[0] = c975_str + "% KM (Chebyshev) UCL";
			      UCL_Value_id[0] = ScoutLib.SForm.get_String(full_precision, KM_Chebyshev_UCL_975);
			  }
		      }
		  }
		  else {
		      if (normal_b) {
			  distribution_str = "Data appear Normal at 5% Significance Level";
			  distribution_str2 = "";
		      }
		      else if (gamma_b || approxgamma_b) {
			  if (gamma_b) {
			      distribution_str = "Data appear Gamma Distributed at 5% Significance Level";
			      distribution_str2 = "";
			  }
			  else {
			      distribution_str = "Data Follow Appr. Gamma Distribution at 5% Significance Level";
			      distribution_str2 = "";
			  }
		      }
		      else if (lognormal_b) {
			  distribution_str = "Data appear Lognormal at 5% Significance Level";
			  distribution_str2 = "";
		      }
		      else {
			  distribution_str = "Data do not follow a Discernable Distribution (0.05)";
			  distribution_str2 = "";
		      }
		      UCL_Value_id[0] = "";
		      UCL_Value_id[1] = "";
		      // The two type slots carry a two-line notice instead of UCL names. Later rows print
		      // them in red wherever a recommendation would otherwise appear.
		      UCL_type_id[0] = "   Recommendation Provided only";
		      UCL_type_id[1] = "   for 95% Confidence Coeficient";
		  }

//******************************************
//Print the results
//******************************************

		  //Four column body rows
		  object[] Data_BodyL = new object[4];
		  // Each row layout splits the same 12 width units as the single-cell lines (5+1+5+1, 6+6,
		  // 5+1+6, 6+5+1). A new layout should keep that total so that columns line up.
		  int[] body_Widths = new int[] { 5, 1, 5, 1 };
		  System.Drawing.FontStyle[] body_Styles = new System.Drawing.FontStyle[] { System.Drawing.FontStyle.Regular, System.Drawing.FontStyle.Regular, System.Drawing.FontStyle.Regular, System.Drawing.FontStyle.Regular };
		  System.Drawing.Color[] body_Colors = new System.Drawing.Color[] { System.Drawing.Color.Black, System.Drawing.Color.Black, System.Drawing.Color.Black, System.Drawing.Color.Black };
		  char[] body_Just = new char[] { 'r', 'r', 'r', 'r' };

		  //Two column headings
		  object[] Head_Data = new object[2];
		  int[] head_Widths = new int[] { 6, 6 };
		  System.Drawing.FontStyle[] head_Styles = new System.Drawing.FontStyle[] { System.Drawing.FontStyle.Bold, System.Drawing.FontStyle.Bold };
		  System.Drawing.Color[] head_Colors = new System.Drawing.Color[] { System.Drawing.Color.Black, System.Drawing.Color.Black };
		  char[] head_Just = new char[] { 'c', 'c' };

		  //Three column rows with a wide right column
		  object[] Gamma_Data = new object[3];
		  int[] gamma_Widths = new int[] { 5, 1, 6 };
		  System.Drawing.FontStyle[] gamma_Styles = new System.Drawing.FontStyle[] { System.Drawing.FontStyle.Regular, System.Drawing.FontStyle.Regular, System.Drawing.FontStyle.Bold };
		  System.Drawing.Color[] gamma_Colors = new System.Drawing.Color[] { System.Drawing.Color.Black, System.Drawing.Color.Black, System.Drawing.Color.Black };
		  char[] gamma_Just = new char[] { 'r', 'r', 'c' };

		  //Three column rows with a wide left column
		  object[] Note_Data = new object[3];
		  int[] note_Widths = new int[] { 6, 5, 1 };
		  System.Drawing.FontStyle[] note_Styles = new System.Drawing.FontStyle[] { System.Drawing.FontStyle.Bold, System.Drawing.FontStyle.Regular, System.Drawing.FontStyle.Regular };
		  System.Drawing.Color[] note_Colors = new System.Drawing.Color[] { System.Drawing.Color.Black, System.Drawing.Color.Black, System.Drawing.Color.Black };
		  char[] note_Just = new char[] { 'c', 'r', 'r' };

		  // The column name is printed between two blank rows, each a single 12-unit bold cell.
		  outputF.PrintLine(new object[] { "" }, new int[] { 12 }, new System.Drawing.FontStyle[] { System.Drawing.FontStyle.Bold }, new System.Drawing.Color[] { System.Drawing.Color.Black }, new char[] { 'l' });
		  outputF.PrintLine(new object[] { columnName }, new int[] { 12 }, new System.Drawing.FontStyle[] { System.Drawing.FontStyle.Bold }, new System.Drawing.Color[] { System.Drawing.Color.Black }, new char[] { 'l' });
		  outputF.PrintLine(new object[] { "" }, new int[] { 12 }, new System.Drawing.FontStyle[] { System.Drawing.FontStyle.Bold }, new System.Drawing.Color[] { System.Drawing.Color.Black }, new char[] { 'l' });

		  //Summary 1 for General Statistics Data
		  outputF.PrintLine(new object[] { "General Statistics" }, new int[] { 12 }, new System.Drawing.FontStyle[] { System.Drawing.FontStyle.Bold }, new System.Drawing.Color[] { System.Drawing.Color.Black }, new char[] { 'c' });

		  Data_BodyL[0] = "Number of Valid Data";
		  // The counts are passed as doubles so that they go through the same get_String
		  // formatting as every other value.
		  Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, (double)raw_Samples);
		  Data_BodyL[2] = "Number of Detected Data";
		  Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, (double)DV_num);
		  outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		  Data_BodyL[0] = "Number of Distinct Detected Data";
		  Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, (double)distinct_num);
		  Data_BodyL[2] = "Number of Non-Detect Data";
		  Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, (double)ND_num);
		  outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		  // The missing-value slot is left blank when there are none, so the row still carries the
		  // non-detect percentage on the right.
		  if (Missingdata_num > 0) {
		      Data_BodyL[0] = "Number of Missing Values";
		      Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, (double)Missingdata_num);
		  }
		  else {
		      Data_BodyL[0] = "";
		      Data_BodyL[1] = "";
		  }
		  Data_BodyL[2] = "Percent Non-Detects";
		  // "F2" gives two decimals, for example 25 becomes "25.00%". ToString uses the current
		  // culture, so the decimal separator can vary.
		  Data_BodyL[3] = ND_percent.ToString("F2") + "%";
		  outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		  //Summary for failed data
		  if (validate.Failed_Data_With_NDs(raw_Samples, dataArray, detectArray, columnName, outputF)) {
		      return;
		  }

		  outputF.PrintLine(new object[] { "" }, new int[] { 12 }, new System.Drawing.FontStyle[] { System.Drawing.FontStyle.Bold }, new System.Drawing.Color[] { System.Drawing.Color.Black }, new char[] { 'c' });

		  //Summary 2 for Raw and Log-tranformed Raw
		  Head_Data[0] = "Raw Statistics";
		  Head_Data[1] = "Log-transformed Statistics";
		  outputF.PrintLine(Head_Data, head_Widths, head_Styles, head_Colors, head_Just);

		  // The log-transformable layout fills both columns and ends with a blank row. Otherwise
		  // the right column shows one red notice and stays empty afterwards.
		  if (log_trans_b) {
		      Data_BodyL[0] = "Minimum Detected";
		      Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, min);
		      Data_BodyL[2] = "Minimum Detected";
		      Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, log_min);
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      Data_BodyL[0] = "Maximum Detected";
		      Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, max);
		      Data_BodyL[2] = "Maximum Detected";
		      Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, log_max);
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      Data_BodyL[0] = "Mean of Detected";
		      Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, mean);
		      Data_BodyL[2] = "Mean of Detected";
		      Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, log_mean);
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      Data_BodyL[0] = "SD of Detected";
		      Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, stdv);
		      Data_BodyL[2] = "SD of Detected";
		      Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, log_stdv);
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      Data_BodyL[0] = "Minimum Non-Detect";
		      Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, ND_min);
		      Data_BodyL[2] = "Minimum Non-Detect";
		      Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, log_ND_min);
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      Data_BodyL[0] = "Maximum Non-Detect";
		      Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, ND_max);
		      Data_BodyL[2] = "Maximum Non-Detect";
		      Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, log_ND_max);
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      Data_BodyL[0] = "";
		      Data_BodyL[1] = "";
		      Data_BodyL[2] = "";
		      Data_BodyL[3] = "";
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);
		  }
		  else {
		      Data_BodyL[0] = "Minimum Detected";
		      Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, min);

		      // body_Just and body_Colors are shared by every later body row. The centering and
		      // red colour apply only to this row and are restored straight after the print.
		      body_Just[2] = 'c';
		      body_Colors[2] = System.Drawing.Color.Red;
		      Data_BodyL[2] = "Log Statistics Not Avaliable";
		      Data_BodyL[3] = "";
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);
		      body_Just[2] = 'r';
		      body_Colors[2] = System.Drawing.Color.Black;

		      Data_BodyL[0] = "Maximum Detected";
		      Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, max);
		      Data_BodyL[2] = "";
		      Data_BodyL[3] = "";
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      Data_BodyL[0] = "Mean of Detected";
		      Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, mean);
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      Data_BodyL[0] = "SD of Detected";
		      Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, stdv);
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      Data_BodyL[0] = "Minimum Non-Detect";
		      Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, ND_min);
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      Data_BodyL[0] = "Maximum Non-Detect";
		      Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, ND_max);
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);
		  }

		  //Data with multiple detection limits
		  if (ND_min < ND_max){
		      note_Just[0] = 'l';
		      note_Colors[0] = System.Drawing.Color.Red;
		      note_Styles[0] = System.Drawing.FontStyle.Regular;

		      Note_Data[0] = "Note: Data have multiple DLs - Use of KM Method is recommended";
		      Note_Data[1] = "Number treated as Non-Detect";
		      // Note_Data cells are objects, so the integer counts are printed as boxed ints
		      // without get_String formatting.
		      Note_Data[2] = ND_Censored_Num;
		      outputF.PrintLine(Note_Data, note_Widths, note_Styles, note_Colors, note_Just);
		      
		      Note_Data[0] = "For all methods (except KM, DL/2, and ROS Methods),";
		      Note_Data[1] = "Number treated as Detected";
		      Note_Data[2] = ND_Rightmost;
		      outputF.PrintLine(Note_Data, note_Widths, note_Styles, note_Colors, note_Just);

		      Note_Data[0] = "Observations < Largest ND are treated as NDs";
		      Note_Data[1] = "Single DL Non-Detect Percentage";
		      Note_Data[2] = NDpercent.ToString("F2") + "%";
		      outputF.PrintLine(Note_Data, note_Widths, note_Styles, note_Colors, note_Just);

		      note_Just[0] = 'c';
		      note_Colors[0] = System.Drawing.Color.Black;
		      note_Styles[0] = System.Drawing.FontStyle.Bold;
		  }

		  // Printed after the summary tables and before the UCL section, so anything this check
		  // writes appears between them.
		  validate.Data_With_NDs(raw_Samples, dataArray, detectArray, outputF);

		  //UCL Statistics and log-tranformed stat
		  outputF.PrintLine(new object[] { "" }, new int[] { 12 }, new System.Drawing.FontStyle[] { System.Drawing.FontStyle.Bold }, new System.Drawing.Color[] { System.Drawing.Color.Black }, new char[] { 'c' });

		  outputF.PrintLine(new object[] { "UCL Statistics" }, new int[] { 12 }, new System.Drawing.FontStyle[] { System.Drawing.FontStyle.Bold }, new System.Drawing.Color[] { System.Drawing.Color.Black }, new char[] { 'c' });

		  Head_Data[0] = "Normal Distribution Test with Detected Values Only";
		  Head_Data[1] = "Lognormal Distribution Test with Detected Values Only";
		  outputF.PrintLine(Head_Data, head_Widths, head_Styles, head_Colors, head_Just);
		  
		  // The labels must follow the same 50-value cut-off used when choosing the fit test, or
		  // the printed name would not match the statistic shown.
		  if (log_trans_b) {
		      if (DV_num <= 50) {
		          Data_BodyL[0] = "Shapiro Wilk Test Statistic";
		          Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, raw_GOF_stat);
		          Data_BodyL[2] = "Shapiro Wilk Test Statistic";
		          Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, log_GOF_stat);
		      }
		      else {
		          Data_BodyL[0] = "Lilliefors Test Statistic";
		          Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, raw_GOF_stat);
		          Data_BodyL[2] = "Lilliefors Test Statistic";
		          Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, log_GOF_stat);
		      }
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      if (DV_num <= 50){
		          Data_BodyL[0] = "5% Shapiro Wilk Critical Value";
		          Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, raw_GOF_cri);
		          Data_BodyL[2] = "5% Shapiro Wilk Critical Value";
		          Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, log_GOF_cri);
		      }
		      else {
		          Data_BodyL[0] = "5% Lilliefors Critical Value";
		          Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, raw_GOF_cri);
		          Data_BodyL[2] = "5% Lilliefors Critical Value";
		          Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, log_GOF_cri);
		      }
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      // head_Colors is changed per cell here to colour the result lines. It is set back to
		      // black at the blank row that follows, before the next headings.
		      if (normal_b) {
		          head_Colors[0] = System.Drawing.Color.Blue;
		          Head_Data[0] = "Data appear Normal at 5% Significance Level";
		      }
		      else {
		          head_Colors[0] = System.Drawing.Color.Red;
		          Head_Data[0] = "Data not Normal at 5% Significance Level";
		      }
		      if (lognormal_b) {
		          Head_Data[1] = "Data appear Lognormal at 5% Significance Level";
		          head_Colors[1] = System.Drawing.Color.Blue;
		      }
		      else {
		          Head_Data[1] = "Data not Lognormal at 5% Significance Level";
		          head_Colors[1] = System.Drawing.Color.Red;
		      }
		      outputF.PrintLine(Head_Data, head_Widths, head_Styles, head_Colors, head_Just);
		  }
		  else {
		      if (DV_num <= 50) {
		          Data_BodyL[0] = "Shapiro Wilk Test Statistic";
		          Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, raw_GOF_stat);
		      }
		      else {
		          Data_BodyL[0] = "Lilliefors Test Statistic";
		          Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, raw_GOF_stat);
		      }
		      Data_BodyL[2] = "Not Available";
		      Data_BodyL[3] = "";
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      if (DV_num <= 50) {
		          Data_BodyL[0] = "5% Shapiro Wilk Critical Value";
		          Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, raw_GOF_cri);
		      }
		      else {
		          Data_BodyL[0] = "5% Lilliefors Critical Value";
		          Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, raw_GOF_cri);
		      }
		      Data_BodyL[2] = "";
		      Data_BodyL[3] = "";
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      if (normal_b) {
		          Head_Data[0] = "Data appear Normal at 5% Significance Level";
		          head_Colors[0] = System.Drawing.Color.Blue;
		      }
		      else {
		          Head_Data[0] = "Data not Normal at 5% Significance Level";
		          head_Colors[0] = System.Drawing.Color.Red;
		      }
		      Head_Data[1] = "";
		      outputF.PrintLine(Head_Data, head_Widths, head_Styles, head_Colors, head_Just);
		  }

		  head_Colors[0] = System.Drawing.Color.Black;
		  head_Colors[1] = System.Drawing.Color.Black;
		  Head_Data[0] = "";
		  Head_Data[1] = "";
		  outputF.PrintLine(Head_Data, head_Widths, head_Styles, head_Colors, head_Just);

		  Head_Data[0] = "Assuming Normal Distribution";
		  Head_Data[1] = "Assuming Lognormal Distribution";
		  outputF.PrintLine(Head_Data, head_Widths, head_Styles, head_Colors, head_Just);

		  //DL/2 Substitution Method
		  if (log_trans_b) {
		      Data_BodyL[0] = "DL/2 Substitution Method";
		      Data_BodyL[1] = "";
		      Data_BodyL[2] = "DL/2 Substitution Method";
		      Data_BodyL[3] = "";
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      Data_BodyL[0] = "Mean";
		      Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, DL_OVER_2_mean);
		      Data_BodyL[2] = "Mean";
		      Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, log_DL_OVER_2_mean);
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      Data_BodyL[0] = "SD";
		      Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, DL_OVER_2_stdv);
		      Data_BodyL[2] = "SD";
		      Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, log_DL_OVER_2_stdv);
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      Data_BodyL[0] = c_str + "% DL/2 (t) UCL";
		      Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, DL_OVER_2_t_UCL);
		      Data_BodyL[2] = c_str + "%  H-Stat (DL/2) UCL";
		      Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, log_DL_OVER_2_UCL);
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      Data_BodyL[0] = "";
		      Data_BodyL[1] = "";
		      Data_BodyL[2] = "";
		      Data_BodyL[3] = "";
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);
		  }
		  else {
		      Data_BodyL[0] = "DL/2 Substitution Method";
		      Data_BodyL[1] = "";
		      Data_BodyL[2] = "DL/2 Substitution Method";
		      Data_BodyL[3] = "N/A";
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      Data_BodyL[0] = "Mean";
		      Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, DL_OVER_2_mean);
		      Data_BodyL[2] = "";
		      Data_BodyL[3] = "";
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      Data_BodyL[0] = "SD";
		      Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, DL_OVER_2_stdv);
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      Data_BodyL[0] = c_str + "% DL/2 (t) UCL";
		      Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, DL_OVER_2_t_UCL);
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      Data_BodyL[0] = "";
		      Data_BodyL[1] = "";
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);
		  }

		  //MLE and Log ROS Methods
		  if (log_trans_b) {
		      // The full MLE table appears only when MLE succeeded and is not suspect. Otherwise
		      // MLE shows "N/A" with MLE_msg, while the log ROS figures still print on the right.
		      if (can_MLE && !suspect_MLE) {
		          Data_BodyL[0] = "Maximum Likelihood Estimate(MLE) Method";
		          Data_BodyL[1] = "";
		          Data_BodyL[2] = "Log ROS Method";
		          Data_BodyL[3] = "";
		          outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		          Data_BodyL[0] = "Mean";
		          Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, MLE_mean);
		          Data_BodyL[2] = "Mean in Log Scale";
		          Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, log_ROS_mean);
		          outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		          Data_BodyL[0] = "SD";
		          Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, MLE_stdv);
		          Data_BodyL[2] = "SD in Log Scale";
		          Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, log_ROS_stdv);
		          outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		          Data_BodyL[0] = c_str + "% MLE (t) UCL";
		          Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, MLE_t_UCL);
		          Data_BodyL[2] = "Mean in Original Scale";
		          Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, ROS_mean);
		          outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		          Data_BodyL[0] = c_str + "% MLE (Tiku) UCL";
		          Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, MLE_Tiku_UCL);
		          Data_BodyL[2] = "SD in Original Scale";
		          Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, ROS_stdv);
		          outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		          Data_BodyL[0] = "";
		          Data_BodyL[1] = "";
		          Data_BodyL[2] = c_str + "% t UCL";
		          Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, ROS_t_UCL);
		          outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		          Data_BodyL[0] = "";
		          Data_BodyL[1] = "";
		          Data_BodyL[2] = c_str + "% Percentile Bootstrap UCL";
		          Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, ROS_percent_boot_UCL);
		          outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		          Data_BodyL[2] = c_str + "% BCA Bootstrap UCL";
		          Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, ROS_BCA_boot_UCL);
		          outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		          Data_BodyL[2] = c_str + "% H UCL";
		          Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, ROS_H_UCL);
		          outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);
		      }
		      else {
		          Data_BodyL[0] = "Maximum Likelihood Estimate(MLE) Method";
		          Data_BodyL[1] = "N/A";
		          Data_BodyL[2] = "Log ROS Method";
		          Data_BodyL[3] = "";
		          outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		          // The message goes into the wide left cell of the note layout so that longer MLE
		          // text fits beside the ROS mean.
		          Note_Data[0] = MLE_msg;
		          Note_Data[1] = "Mean in Log Scale";
		          Note_Data[2] = ScoutLib.SForm.get_String(full_precision, log_ROS_mean);
		          outputF.PrintLine(Note_Data, note_Widths, note_Styles, note_Colors, note_Just);

		          Data_BodyL[0] = "";
		          Data_BodyL[1] = "";
		          Data_BodyL[2] = "SD in Log Scale";
		          Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, log_ROS_stdv);
		          outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		          Data_BodyL[2] = "Mean in Original Scale";
		          Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, ROS_mean);
		          outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		          Data_BodyL[2] = "SD in Original Scale";
		          Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, ROS_stdv);
		          outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		          Data_BodyL[2] = c_str + "% t UCL";
		          Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, ROS_t_UCL);
		          outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		          Data_BodyL[2] = c_str + "% Percentile Bootstrap UCL";
		          Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, ROS_percent_boot_UCL);
		          outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		          Data_BodyL[2] = c_str + "% BCA Bootstrap UCL";
		          Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, ROS_BCA_boot_UCL);
		          outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		          Data_BodyL[2] = c_str + "% H-UCL";
		          Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, ROS_H_UCL);
		          outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);
		      }
		  }
		  else if (can_MLE) {
		      Data_BodyL[0] = "Maximum Likelihood Estimate(MLE) Method";
		      Data_BodyL[1] = "";
		      Data_BodyL[2] = "Log ROS Method";
		      Data_BodyL[3] = "N/A";
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      Data_BodyL[0] = "Mean";
		      Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, MLE_mean);
		      Data_BodyL[2] = "";
		      Data_BodyL[3] = "";
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      Data_BodyL[0] = "SD";
		      Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, MLE_stdv);
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      Data_BodyL[0] = c_str + "% MLE (t) UCL";
		      Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, MLE_t_UCL);
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      Data_BodyL[0] = c_str + "% MLE (Tiku) UCL";
		      Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, MLE_Tiku_UCL);
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);
		  }
		  else {
		      Data_BodyL[0] = "Maximum Likelihood Estimate(MLE) Method";
		      Data_BodyL[1] = "N/A";
		      Data_BodyL[2] = "Log ROS Method";
		      Data_BodyL[3] = "N/A";
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);
		  }

		  Head_Data[0] = "";
		  Head_Data[1] = "";
		  outputF.PrintLine(Head_Data, head_Widths, head_Styles, head_Colors, head_Just);

		  Head_Data[0] = "Gamma Distribution Test with Detected Values Only";
		  Head_Data[1] = "Data Distribution Test with Detected Values Only";
		  outputF.PrintLine(Head_Data, head_Widths, head_Styles, head_Colors, head_Just);

		  // This is plural only when a second recommended value was filled in, which happens in
		  // the normal branch and in the high-non-detect low-log-SD lognormal branch at 0.95.
		  String potential_str = (UCL_Value_id[1] == "") ? "Potential UCL to Use" : "Potential UCLs to Use";

		  // When k hat is available, gamma results run down the left column while Kaplan-Meier
		  // results run down the right, interleaved row by row. Otherwise only the Kaplan-Meier
		  // block and the recommendation are printed.
		  if (can_K_hat) {
		      // The distribution wording is shown in blue beside k star and theta star. It is
		      // reset to black before the nonparametric heading.
		      gamma_Colors[2] = System.Drawing.Color.Blue;
		      Gamma_Data[0] = "k star (bias corrected)";
		      Gamma_Data[1] = ScoutLib.SForm.get_String(full_precision, k_star);
		      Gamma_Data[2] = distribution_str;
		      outputF.PrintLine(Gamma_Data, gamma_Widths, gamma_Styles, gamma_Colors, gamma_Just);

		      Gamma_Data[0] = "Theta Star";
		      Gamma_Data[1] = ScoutLib.SForm.get_String(full_precision, theta_star);
		      Gamma_Data[2] = distribution_str2;
		      outputF.PrintLine(Gamma_Data, gamma_Widths, gamma_Styles, gamma_Colors, gamma_Just);

		      Data_BodyL[0] = "nu star";
		      Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, nu_star);
		      Data_BodyL[2] = "";
		      Data_BodyL[3] = "";
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      Data_BodyL[0] = "";
		      Data_BodyL[1] = "";
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      gamma_Colors[2] = System.Drawing.Color.Black;
		      Gamma_Data[0] = "A-D Test Statistic";
		      Gamma_Data[1] = ScoutLib.SForm.get_String(full_precision, A2);
		      Gamma_Data[2] = "Nonparametric Statistics";
		      outputF.PrintLine(Gamma_Data, gamma_Widths, gamma_Styles, gamma_Colors, gamma_Just);

		      Data_BodyL[0] = "5% A-D Critical Value";
		      Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, Anderson_Critical);
		      Data_BodyL[2] = "Kaplan-Meier (KM) Method";
		      Data_BodyL[3] = "";
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      Data_BodyL[0] = "K-S Test Statistic";
		      Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, D);
		      Data_BodyL[2] = "Mean";
		      Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, KM_mean);
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      Data_BodyL[0] = "5% K-S Critical Value";
		      Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, K_S_Critical);
		      Data_BodyL[2] = "SD";
		      Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, KM_SD);
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      // The colour and wording come from this separate overload of the gamma tests, which
		      // uses the Anderson-Darling and K-S values just printed. The recommendation tree
		      // instead uses the gamma flags set earlier.
		      if (ScoutLib.Test.is_Gamma_Distribution(A2, Anderson_Critical, D, K_S_Critical)) {
		          note_Colors[0] = System.Drawing.Color.Blue;
		          Note_Data[0] = "Data appear Gamma Distributed at 5% Significance Level";
		      }
		      else if (ScoutLib.Test.is_Approximate_Gamma_Distribution(A2, Anderson_Critical, D, K_S_Critical)) {
		          note_Colors[0] = System.Drawing.Color.Blue;
		          Note_Data[0] = "Data follow Appr. Gamma Distribution at 5% Significance Level";
		      }
		      else {
		          note_Colors[0] = System.Drawing.Color.Red;
		          Note_Data[0] = "Data not Gamma Distributed at 5% Significance Level";
		      }
		      Note_Data[1] = "SE of Mean";
		      Note_Data[2] = ScoutLib.SForm.get_String(full_precision, KM_SEmean);
		      outputF.PrintLine(Note_Data, note_Widths, note_Styles, note_Colors, note_Just);

		      Data_BodyL[0] = "";
		      Data_BodyL[1] = "";
		      Data_BodyL[2] = c_str + "% KM (t) UCL";
		      Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, KM_t_UCL);
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      // note_Colors is reset here because the gamma-test row above may have made it red or
		      // blue.
		      note_Colors[0] = System.Drawing.Color.Black;
		      note_Styles[0] = System.Drawing.FontStyle.Bold;
		      Note_Data[0] = "Assuming Gamma Distribution";
		      Note_Data[1] = c_str + "% KM (z) UCL";
		      Note_Data[2] = ScoutLib.SForm.get_String(full_precision, KM_z_UCL);
		      outputF.PrintLine(Note_Data, note_Widths, note_Styles, note_Colors, note_Just);

		      Data_BodyL[0] = "Gamma ROS Statistics using Extrapolated Data";
		      Data_BodyL[1] = "";
		      Data_BodyL[2] = c_str + "% KM (jackknife) UCL";
		      Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, KM_jackknife_UCL);
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      Data_BodyL[0] = "Minimum";
		      Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, Gamma_REG_min);
		      Data_BodyL[2] = c_str + "% KM (bootstrap t) UCL";
		      Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, KM_boot_t_UCL);
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      Data_BodyL[0] = "Maximum";
		      Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, Gamma_REG_max);
		      Data_BodyL[2] = c_str + "% KM (BCA) UCL";
		      Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, KM_BCA_UCL);
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      Data_BodyL[0] = "Mean";
		      Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, Gamma_REG_mean);
		      Data_BodyL[2] = c_str + "% KM (Percentile Bootstrap) UCL";
		      Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, KM_percent_boot_UCL);
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      // The adjusted gamma UCL shows "    N/A" whenever the flag set in the regression
		      // block is true, including when that block did not run.
		      String adj_gamma_str = adj_gamma_NA ? "    N/A" : ScoutLib.SForm.get_String(full_precision, Gamma_REG_k_adj_UCL);

		      // For the three standard levels, the Chebyshev rows are the fixed 95, 97.5 and 99
		      // values, without a separate row for cc. The recommendation rows follow the nu star
		      // row.
		      if (cc == 0.95 || cc == 0.975 || cc == 0.99) {
		          Data_BodyL[0] = "Median";
		          Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, Gamma_REG_median);
		          Data_BodyL[2] = "95% KM (Chebyshev) UCL";
		          Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, KM_Chebyshev_UCL_95);
		          outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		          Data_BodyL[0] = "SD";
		          Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, Gamma_REG_stdv);
		          Data_BodyL[2] = "97.5% KM (Chebyshev) UCL";
		          Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, KM_Chebyshev_UCL_975);
		          outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		          Data_BodyL[0] = "k star";
		          Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, Gamma_REG_k_star);
		          Data_BodyL[2] = "99% KM (Chebyshev) UCL";
		          Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, KM_Chebyshev_UCL_99);
		          outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		          Data_BodyL[0] = "Theta star";
		          Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, Gamma_REG_theta_star);
		          Data_BodyL[2] = "";
		          Data_BodyL[3] = "";
		          outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		          gamma_Colors[2] = System.Drawing.Color.Blue;
		          Gamma_Data[0] = "Nu star";
		          Gamma_Data[1] = ScoutLib.SForm.get_String(full_precision, Gamma_REG_nu_star);
		          Gamma_Data[2] = potential_str;
		          outputF.PrintLine(Gamma_Data, gamma_Widths, gamma_Styles, gamma_Colors, gamma_Just);

		          // Within this branch, anormal_CC means cc is 0.975 or 0.99. The right cells then
		          // show the red two-line notice in the gamma layout instead of a UCL name and
		          // value.
		          if (anormal_CC) {
		              gamma_Colors[2] = System.Drawing.Color.Red;

		              Gamma_Data[0] = "AppChi2";
		              Gamma_Data[1] = ScoutLib.SForm.get_String(full_precision, Gamma_REG_Chi2_val);
		              Gamma_Data[2] = UCL_type_id[0];
		              outputF.PrintLine(Gamma_Data, gamma_Widths, gamma_Styles, gamma_Colors, gamma_Just);

		              Gamma_Data[0] = c_str + "% Gamma Approximate UCL (Use when n >= 40)";
		              Gamma_Data[1] = ScoutLib.SForm.get_String(full_precision, Gamma_REG_k_UCL);
		              Gamma_Data[2] = UCL_type_id[1];
		              outputF.PrintLine(Gamma_Data, gamma_Widths, gamma_Styles, gamma_Colors, gamma_Just);
		          }
		          else {
		              // At exactly 0.95 the recommended names and values go in blue in the right
		              // two columns of the body layout. body_Colors is not reset after this.
		              body_Colors[2] = System.Drawing.Color.Blue;
		              body_Colors[3] = System.Drawing.Color.Blue;

		              Data_BodyL[0] = "AppChi2";
		              Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, Gamma_REG_Chi2_val);
		              Data_BodyL[2] = UCL_type_id[0];
		              Data_BodyL[3] = UCL_Value_id[0];
		              outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		              Data_BodyL[0] = c_str + "% Gamma Approximate UCL (Use when n >= 40)";
		              Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, Gamma_REG_k_UCL);
		              Data_BodyL[2] = UCL_type_id[1];
		              Data_BodyL[3] = UCL_Value_id[1];
		              outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);
		          }

		          Data_BodyL[0] = c_str + "% Adjusted Gamma UCL (Use when n < 40)";
		          Data_BodyL[1] = adj_gamma_str;
		          Data_BodyL[2] = "";
		          Data_BodyL[3] = "";
		          outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);
		      }
		      else {
		          //The user's Chebyshev UCL is listed in order among the standard ones
		          String[] cheb_label;
		          double[] cheb_value;
		          if (cc < 0.95) {
		              cheb_label = new String[] { c_str + "% KM (Chebyshev) UCL", "95% KM (Chebyshev) UCL", "97.5% KM (Chebyshev) UCL", "99% KM (Chebyshev) UCL" };
		              cheb_value = new double[] { KM_Chebyshev_UCL, KM_Chebyshev_UCL_95, KM_Chebyshev_UCL_975, KM_Chebyshev_UCL_99 };
		          }
		          else if (cc < 0.975) {
		              cheb_label = new String[] { "95% KM (Chebyshev) UCL", c_str + "% KM (Chebyshev) UCL", "97.5% KM (Chebyshev) UCL", "99% KM (Chebyshev) UCL" };
		              cheb_value = new double[] { KM_Chebyshev_UCL_95, KM_Chebyshev_UCL, KM_Chebyshev_UCL_975, KM_Chebyshev_UCL_99 };
		          }
		          else if (cc < 0.99) {
		              cheb_label = new String[] { "95% KM (Chebyshev) UCL", "97.5% KM (Chebyshev) UCL", c_str + "% KM (Chebyshev) UCL", "99% KM (Chebyshev) UCL" };
		              cheb_value = new double[] { KM_Chebyshev_UCL_95, KM_Chebyshev_UCL_975, KM_Chebyshev_UCL, KM_Chebyshev_UCL_99 };
		          }
		          else {
		              cheb_label = new String[] { "95% KM (Chebyshev) UCL", "97.5% KM (Chebyshev) UCL", "99% KM (Chebyshev) UCL", c_str + "% KM (Chebyshev) UCL" };
		              cheb_value = new double[] { KM_Chebyshev_UCL_95, KM_Chebyshev_UCL_975, KM_Chebyshev_UCL_99, KM_Chebyshev_UCL };
		          }

		          Data_BodyL[0] = "Median";
		          Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, Gamma_REG_median);
		          Data_BodyL[2] = cheb_label[0];
		          Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, cheb_value[0]);
		          outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		          Data_BodyL[0] = "SD";
		          Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, Gamma_REG_stdv);
		          Data_BodyL[2] = cheb_label[1];
		          Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, cheb_value[1]);
		          outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		          Data_BodyL[0] = "k star";
		          Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, Gamma_REG_k_star);
		          Data_BodyL[2] = cheb_label[2];
		          Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, cheb_value[2]);
		          outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		          Data_BodyL[0] = "Theta star";
		          Data_BodyL[1] = ScoutLib.SForm.get_String(full_precision, Gamma_REG_theta_star);
		          Data_BodyL[2] = cheb_label[3];
		          Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, cheb_value[3]);
		          outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		          Gamma_Data[0] = "Nu star";
		          Gamma_Data[1] = ScoutLib.SForm.get_String(full_precision, Gamma_REG_nu_star);
		          Gamma_Data[2] = "";
		          outputF.PrintLine(Gamma_Data, gamma_Widths, gamma_Styles, gamma_Colors, gamma_Just);

		          gamma_Colors[2] = System.Drawing.Color.Blue;
		          Gamma_Data[0] = "AppChi2";
		          Gamma_Data[1] = ScoutLib.SForm.get_String(full_precision, Gamma_REG_Chi2_val);
		          Gamma_Data[2] = potential_str;
		          outputF.PrintLine(Gamma_Data, gamma_Widths, gamma_Styles, gamma_Colors, gamma_Just);

		          //The confidence coefficient is not 95% here, so no UCL is recommended
		          gamma_Colors[2] = System.Drawing.Color.Red;

		          Gamma_Data[0] = c_str + "% Gamma Approximate UCL (Use when n >= 40)";
		          Gamma_Data[1] = ScoutLib.SForm.get_String(full_precision, Gamma_REG_k_UCL);
		          Gamma_Data[2] = UCL_type_id[0];
		          outputF.PrintLine(Gamma_Data, gamma_Widths, gamma_Styles, gamma_Colors, gamma_Just);

		          Gamma_Data[0] = c_str + "% Adjusted Gamma UCL (Use when n < 40)";
		          Gamma_Data[1] = adj_gamma_str;
		          Gamma_Data[2] = UCL_type_id[1];
		          outputF.PrintLine(Gamma_Data, gamma_Widths, gamma_Styles, gamma_Colors, gamma_Just);
		      }
		  }
		  else {
		      // Without gamma statistics, the headings are printed in regular style and restored
		      // to bold before the potential-UCL heading.
		      head_Styles[0] = System.Drawing.FontStyle.Regular;
		      head_Styles[1] = System.Drawing.FontStyle.Regular;
		      Head_Data[0] = "Gamma Statistics Not Available";
		      Head_Data[1] = distribution_str;
		      outputF.PrintLine(Head_Data, head_Widths, head_Styles, head_Colors, head_Just);

		      Head_Data[0] = "";
		      Head_Data[1] = distribution_str2;
		      outputF.PrintLine(Head_Data, head_Widths, head_Styles, head_Colors, head_Just);

		      Head_Data[0] = "";
		      Head_Data[1] = "";
		      outputF.PrintLine(Head_Data, head_Widths, head_Styles, head_Colors, head_Just);

		      head_Styles[0] = System.Drawing.FontStyle.Bold;
		      head_Colors[0] = System.Drawing.Color.Blue;
		      head_Styles[1] = System.Drawing.FontStyle.Bold;
		      head_Colors[1] = System.Drawing.Color.Black;
		      Head_Data[0] = potential_str;
		      Head_Data[1] = "Nonparametric Statistics";
		      outputF.PrintLine(Head_Data, head_Widths, head_Styles, head_Colors, head_Just);

		      // With a non-0.95 cc the left cells show the red notice text. At 0.95 the
		      // recommended names and values print in blue in the left two columns of the body
		      // layout.
		      if (anormal_CC) {
		          note_Colors[0] = System.Drawing.Color.Red;
		          Note_Data[0] = UCL_type_id[0];
		          Note_Data[1] = "Kaplan-Meier (KM) Method";
		          Note_Data[2] = "";
		          outputF.PrintLine(Note_Data, note_Widths, note_Styles, note_Colors, note_Just);

		          Note_Data[0] = UCL_type_id[1];
		          Note_Data[1] = "Mean";
		          Note_Data[2] = ScoutLib.SForm.get_String(full_precision, KM_mean);
		          outputF.PrintLine(Note_Data, note_Widths, note_Styles, note_Colors, note_Just);
		      }
		      else {
		          body_Colors[0] = System.Drawing.Color.Blue;
		          body_Colors[1] = System.Drawing.Color.Blue;
		          Data_BodyL[0] = UCL_type_id[0];
		          Data_BodyL[1] = UCL_Value_id[0];
		          Data_BodyL[2] = "Kaplan-Meier (KM) Method";
		          Data_BodyL[3] = "";
		          outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		          Data_BodyL[0] = UCL_type_id[1];
		          Data_BodyL[1] = UCL_Value_id[1];
		          Data_BodyL[2] = "Mean";
		          Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, KM_mean);
		          outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);
		      }

		      Data_BodyL[0] = "";
		      Data_BodyL[1] = "";
		      Data_BodyL[2] = "SD";
		      Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, KM_SD);
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      Data_BodyL[2] = "SE of Mean";
		      Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, KM_SEmean);
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      Data_BodyL[2] = c_str + "% KM (t) UCL";
		      Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, KM_t_UCL);
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      Data_BodyL[2] = c_str + "% KM (z) UCL";
		      Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, KM_z_UCL);
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      Data_BodyL[2] = c_str + "% KM (jackknife) UCL";
		      Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, KM_jackknife_UCL);
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      Data_BodyL[2] = c_str + "% KM (bootstrap t) UCL";
		      Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, KM_boot_t_UCL);
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      Data_BodyL[2] = c_str + "% KM (BCA) UCL";
		      Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, KM_BCA_UCL);
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      Data_BodyL[2] = c_str + "% KM (Percentile Bootstrap) UCL";
		      Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, KM_percent_boot_UCL);
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      // The cc-level Chebyshev row is inserted in ascending order among the fixed levels
		      // using strict comparisons. For example, cc 0.97 prints after the 95% row. A cc
		      // equal to 0.95, 0.975 or 0.99 gets no extra row, because the fixed row already
		      // shows it.
		      if (cc < 0.95) {
		          Data_BodyL[2] = c_str + "% KM (Chebyshev) UCL";
		          Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, KM_Chebyshev_UCL);
		          outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);
		      }

		      Data_BodyL[2] = "95% KM (Chebyshev) UCL";
		      Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, KM_Chebyshev_UCL_95);
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      if (cc > 0.95 && cc < 0.975) {
		          Data_BodyL[2] = c_str + "% KM (Chebyshev) UCL";
		          Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, KM_Chebyshev_UCL);
		          outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);
		      }

		      Data_BodyL[2] = "97.5% KM (Chebyshev) UCL";
		      Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, KM_Chebyshev_UCL_975);
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      if (cc > 0.975 && cc < 0.99) {
		          Data_BodyL[2] = c_str + "% KM (Chebyshev) UCL";
		          Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, KM_Chebyshev_UCL);
		          outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);
		      }

		      Data_BodyL[2] = "99% KM (Chebyshev) UCL";
		      Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, KM_Chebyshev_UCL_99);
		      outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);

		      if (cc > 0.99) {
		          Data_BodyL[2] = c_str + "% KM (Chebyshev) UCL";
		          Data_BodyL[3] = ScoutLib.SForm.get_String(full_precision, KM_Chebyshev_UCL);
		          outputF.PrintLine(Data_BodyL, body_Widths, body_Styles, body_Colors, body_Just);
		      }
		  }

		  // The flag is set only in the 0.95 recommendation tree, when a chosen UCL is greater
		  // than the largest detected value.
		  if (exceeds_max) {
		      outputF.PrintLine(new object[] { "Warning: Recommended UCL exceeds the maximum observation" }, new int[] { 12 }, new System.Drawing.FontStyle[] { System.Drawing.FontStyle.Bold }, new System.Drawing.Color[] { System.Drawing.Color.Red }, new char[] { 'c' });
		  }

		  // This DL/2 note prints for every censored column that reaches this point, whatever cc
		  // is.
		  outputF.PrintLine(new object[] { "Note: DL/2 is not a recommended method." }, new int[] { 12 }, new System.Drawing.FontStyle[] { System.Drawing.FontStyle.Bold }, new System.Drawing.Color[] { System.Drawing.Color.Red }, new char[] { 'l' });

		  // The guidance notes follow six blank lines and appear only at exactly 0.95, the only
		  // coefficient with a recommendation.
		  if (cc == 0.95) {
		      outputF.PrintBlankLine(6);
		      outputF.PrintWarningLine("Note: Suggestions regarding the selection of a 95% UCL are provided to help the user to select the most appropriate 95% UCL.");
		      outputF.PrintWarningLine("These recommendations are based upon the results of the simulation studies summarized in Harlow, Brent, and Quill (2006).");
		      outputF.PrintWarningLine("For additional insight, the user may want to consult a statistician.");
		  }

		  // An empty brown sub-heading closes the column's section of the report.
		  outputF.PrintSubHeading("", 12, System.Drawing.Color.Brown);
	  }  // menuUCL_WND_All_body
  }
}
