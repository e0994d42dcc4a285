/*
 * Computes a full background-statistics report for one column of values and writes it row by row
 * through an IOutputFormatter. Every statistic is computed first, in a fixed order, and all output
 * comes after: general counts, raw and log-transformed summaries, normality tests, normal and
 * lognormal limits, gamma fits and limits, and nonparametric limits. The statistical work is
 * delegated to the PStat, GStat, Calc, Test, Transform, GOF, UBS, GAM and Tol helpers, and every
 * number is formatted with SForm.get_String. Several statistics can only be computed for some
 * inputs, namely the log transform, the gamma fit and the IQR limit, and these keep NaN until
 * their guard passes. The output branches on the same guards so that unset values are not printed.
 */
using FarPoint.Win.Spread;
using ScoutLib;
using System;
using System.Drawing;

using System.Windows.Forms;
using System.Drawing.Drawing2D;
using FarPoint.Win.Spread.Model;

namespace CyriRel
{
	public partial class StatsLibOutputFormatter
	{
		/// <summary>
		/// Runs the whole report in one pass. dataArray is the raw column, and its detected values
		/// become fixArray, which every later statistic uses. k is the count for the next-k
		/// prediction limits, nboot is passed to the bootstrap routines, and ConfCoef and Coverage
		/// are fractions such as 0.95. Each row printed is a set of parallel arrays (values,
		/// widths, styles, colours, alignment chars) of equal length, and the widths in every row
		/// total 12. Rows use one of these layouts: {12}, {6,6}, {5,1,5,1}, {5,1,6} or {6,5,1}.
		/// </summary>
		private void BS_FULL_All_Body(double[] dataArray, string columnName, bool fp_Flag, int k, int nboot, double ConfCoef, double Coverage, IOutputFormatter outputF)
		{
			// Percentage labels built from ConfCoef and Coverage, concatenated into row captions
			// such as cfstr + "% UPL (t)".
			string cfstr, covstr;
			// Distribution flags from the raw-data tests. Lognormal_Flag stays false unless the
			// data can be log-transformed, so the decision chain below can never pick lognormal
			// for data that cannot be logged.
			bool Normal_Flag = false, Gamma_Flag = false, Agamma_Flag = false, Lognormal_Flag = false;

			// NDs comes from the full dataArray, while n and n_Distinct count only the detected
			// values in fixArray.
			int NDs, n = 0, n_Distinct;
			double[] fixArray = null;
			double Tol_k_Val;
			double[] ordArray;
			double min, max, smax;
			double mean, geo_mean, median, var, sd, cv;
			double q1, q3;
			// skew starts as NaN and stays NaN whenever the skewness flag says it cannot be
			// computed.
			double skew = double.NaN;
			bool skew_Flag;


			// The log statistics are assigned only inside the log-transformable guards, so C#
			// definite assignment needs these NaN initial values wherever a value is read outside
			// the guard.
			double logmin = double.NaN, logmax = double.NaN, logsmax = double.NaN, logmean = double.NaN, logmedian = double.NaN, logsd = double.NaN, logvar = double.NaN;
			double logq1 = double.NaN, logq3 = double.NaN;
			double[] logfixArray;
			double[] logordArray;

			double swStatistics = double.NaN;
			double logswStatistics = double.NaN;

			// sw_critical is assigned on both the n <= 50 and n > 50 paths, so it needs no initial
			// value; logsw_critical is only set inside the log guard, so it starts at NaN.
			double sw_critical, logsw_critical = double.NaN;

			double gof_Limit;
			double utl, upl, upl_n_klimit, UPL_Nmean, perc_cv, k99_cv, k95_cv, k90_cv;
			double logutl = double.NaN, logupl = double.NaN;
			double logupl_n_klimit = double.NaN, logUPL_Nmean = double.NaN, logperc_cv = double.NaN, logk99_cv = double.NaN, logk95_cv = double.NaN, logk90_cv = double.NaN;


			// The gamma estimates are only filled in when canCalcKhat is true; the NaN start
			// values satisfy definite assignment for the later reads.
			double betaHat, kHat = double.NaN, kstar = double.NaN, tsMean = double.NaN, tsSD = double.NaN, tsTheta = double.NaN;
			double nyHat = double.NaN, nyStar = double.NaN, pChiSq;
			double ad_A_square = double.NaN, ad_critical = double.NaN;
			double ks_D_Val = double.NaN, ks_critical = double.NaN;

			double gamma_cv = double.NaN, gamma_cv90 = double.NaN, gamma_cv95 = double.NaN, gamma_cv99 = double.NaN;

			// Wilson-Hilferty (WH) and Hawkins-Wixley (HW) approximate gamma limits, printed only
			// in the gamma branch of the output.
			double upl_WH = double.NaN, upl_HW = double.NaN;
			double utl_WH = double.NaN, utl_HW = double.NaN;
			double upl_WH_next = double.NaN, upl_HW_next = double.NaN;

			// UTLnum is a 1-based rank into the sorted detects, used to pick an order statistic as
			// the nonparametric UTL.
			int UTLnum;


			double tol_achi;
			double nonpar_upl, bca_utl, percentile_utl, upperlimit;
			double np_perc_cv, np_k90_cv, np_k95_cv, np_k99_cv;
			// Holds the order statistic chosen by UTLnum, or NaN when there is no sorted array or
			// the rank is not positive.
			double UDLcvurdum = double.NaN;

			//testing results with sig level 0.05
			string decision_02_str, decision_05_str;

			// Confidence and coverage are formatted separately, so a 95% confidence, 90% coverage
			// run labels the UTL row with both numbers.
			cfstr = SForm.get_Confidence_Coefficient_String(ConfCoef);
			covstr = SForm.get_Confidence_Coefficient_String(Coverage);

			//number of values, reported and calculated
			int nn = PStat.calc_Number_Observations(dataArray);
			// The count passed to SForm.get_String for "Number of Missing Values" comes from the
			// full array and its reported size nn.
			NDs = PStat.get_No_Observation_Count(nn, dataArray);

			//array of detects, if any
			fixArray = PStat.get_Scout_Fix_Data_Array(nn, dataArray);

			//number of detects, if any
			n = PStat.calc_Number_Observations(fixArray);
			// The tolerance factor uses n, the number of detected values, not nn, so missing
			// entries do not inflate the sample size behind the factor.
			Tol_k_Val = Tol.calc_Tolerance_K_Factor(n, Coverage, ConfCoef);


			//sort the data array
			ordArray = Transform.get_Ordered_Array(n, fixArray);
			// The sorted copy of the detects feeds min, max, the quartiles, the order statistic
			// UTL and the nonparametric percentiles and limits.
			n_Distinct = PStat.calc_Number_Observations(fixArray);
			// The value printed as "Number of Distinct Observations" is the one from
			// Calc.Distinct_Count over the n detects.
			n_Distinct = Calc.Distinct_Count(n, fixArray);

			// With a sorted array, min and max are its ends; for example sorted {1,2,3,4,5} gives
			// min 1, max 5 and second largest 4.
			if (ordArray != null)
			{
				min = ordArray[0];
				max = ordArray[n - 1];
				// A single detect has no second-largest value, so smax becomes NaN instead of
				// reading index -1.
				if (n > 1)
				{
					smax = ordArray[n - 2];
				}
				else
				{
					smax = double.NaN;
				}
			}
			else
			{
				// Without a sorted array all three extremes are NaN, and the report prints them
				// through get_String like any other value.
				min = smax = max = double.NaN;
			}

			//calculate various and sundry statistics
			mean = GStat.calc_Mean(n, fixArray);
			geo_mean = GStat.calc_Geometric_Mean(n, fixArray);
			// The median and quartiles come from different helpers: the median from the unsorted
			// detects, the quartiles from the sorted array at 0.25 and 0.75.
			median = GStat.calc_Median(n, fixArray);
			var = GStat.calc_Variance(n, mean, fixArray);
			sd = GStat.calc_Standard_Deviation(var);
			cv = GStat.calc_Coefficient_of_Variation(mean, sd);
			q1 = Calc.Quartile(n, 0.25, ordArray);
			q3 = Calc.Quartile(n, 0.75, ordArray);
			// The skewness flag is decided from n and sd alone; when it is set, skew is left NaN
			// and both summary branches print "N/A" in its place.
			skew_Flag = Test.get_Skewness_NA_Flag(n, sd);
			if (skew_Flag == true)
			{
				skew = double.NaN;;
			}
			else
			{
				skew = GStat.calc_Skewness(n, mean, sd, fixArray);
			}

			//test for normal and log-normal properties
			//this will be true only if some of the data values fit
			//these parameters.
			Normal_Flag = Test.is_Normal_Distribution(n, fixArray);

			Gamma_Flag = Test.is_Gamma_Distribution(n, fixArray);
			Agamma_Flag = Test.is_Approximate_Gamma_Distribution(n, fixArray);

			// The log transform is attempted only when this test passes; the same flag later picks
			// which output layout is printed.
			bool isLogtransformable = Test.is_Log_Transformable(n, fixArray);

			if (isLogtransformable)
			{
				// Summary statistics of the logged detects are computed the same way as the raw
				// ones, from a transformed array and its sorted copy.
				logfixArray = Transform.get_Log_Transformed_Array(n, fixArray);
				Lognormal_Flag = Test.is_Lognormal_Distribution(n, logfixArray);

				logordArray = Transform.get_Ordered_Array(n, logfixArray);

				logmax = logordArray[n - 1];
				logmin = logordArray[0];
				// As with the raw data, one logged value gives no second largest, so logsmax stays
				// NaN.
				if (n > 1)
				{
					logsmax = logordArray[n - 2];
				}
				else
				{
					logsmax = double.NaN;
				}

				logmean = GStat.calc_Mean(n, logfixArray);
				logmedian = GStat.calc_Median(n, logfixArray);
				logvar = GStat.calc_Variance(n, logmean, logfixArray);
				logsd = GStat.calc_Standard_Deviation(logvar);
				logq1 = Calc.Quartile(n, 0.25, logordArray);
				logq3 = Calc.Quartile(n, 0.75, logordArray);
			}

			//These are background distribution tests loosely based on
			// the Guidance Documents
			if (n <= 50)
			{
				// Up to 50 detects use Shapiro-Wilk, and more use Lilliefors; both results go into
				// swStatistics and sw_critical, and the output labels follow the same n <= 50
				// split. Both critical values are taken at 0.95.
				swStatistics = GOF.calc_Shapiro_Wilk_Test(n, fixArray);
				sw_critical = GOF.calc_Shapiro_Wilk_Critical(n, 0.95);
			}
			else
			{
				swStatistics = GOF.calc_Lilliefors_Test(n, fixArray);
				sw_critical = GOF.calc_Lilliefors_Critical(n, 0.95);
			}


			//these parameters relate to Normal statistics
			utl = UBS.calc_Normal_UTL(n, mean, sd, Coverage, ConfCoef, out gof_Limit);
			// The normal-theory limits are computed for every input, since the raw-statistics
			// column of the output is printed whether or not logs exist.
			upl = UBS.calc_Normal_UPL(n, mean, sd, ConfCoef);
			upl_n_klimit = UBS.calc_Normal_UPL_Next_K_Observations(n, k, mean, sd, ConfCoef);
			UPL_Nmean = UBS.calc_Normal_UP_Mean_Next_K_Observations(n, k, mean, sd, ConfCoef);
			// perc_cv uses the user's ConfCoef; the 0.90, 0.95 and 0.99 percentiles are always
			// computed so the report can list the fixed levels plus the chosen one when it
			// differs.
			perc_cv = UBS.calc_Normal_Percentile(n, mean, sd, ConfCoef);
			k90_cv = UBS.calc_Normal_Percentile(n, mean, sd, 0.90);
			k95_cv = UBS.calc_Normal_Percentile(n, mean, sd, 0.95);
			k99_cv = UBS.calc_Normal_Percentile(n, mean, sd, 0.99);
			//parameters for log-normal calculations
			isLogtransformable = Test.is_Log_Transformable(n, fixArray);
			// The log tests and log limits share the log-transformable guard, so for data that
			// cannot be logged every value here keeps its NaN start.
			if (isLogtransformable)
			{
				logfixArray = Transform.get_Log_Transformed_Array(n, fixArray);

				// The log test follows the same size split as the raw test, so each output row
				// shows the raw and log statistics of the same test type.
				if (n <= 50)
				{
					logswStatistics = GOF.calc_Shapiro_Wilk_Test(n, logfixArray);
					logsw_critical = GOF.calc_Shapiro_Wilk_Critical(n, 0.95);
				}
				else
				{
					logswStatistics = GOF.calc_Lilliefors_Test(n, logfixArray);
					logsw_critical = GOF.calc_Lilliefors_Critical(n, 0.95);
				}

				// The log-based limits are built from logmean and logsd of the transformed detects
				// rather than from the raw mean and sd.
				logupl_n_klimit = UBS.calc_Log_UPL_Next_K_Observations(n, k, logmean, logsd, ConfCoef);
				logUPL_Nmean = UBS.calc_Log_UP_Mean_Next_K_Observations(n, k, logmean, logsd, ConfCoef);
				logperc_cv = UBS.calc_Log_Percentile(n, logmean, logsd, ConfCoef);
				logk90_cv = UBS.calc_Log_Percentile(n, logmean, logsd, 0.90);
				logk95_cv = UBS.calc_Log_Percentile(n, logmean, logsd, 0.95);
				logk99_cv = UBS.calc_Log_Percentile(n, logmean, logsd, 0.99);
				logupl = UBS.calc_Log_UPL(n, logmean, logsd, ConfCoef);
				logutl = UBS.calc_Log_UTL(n, logmean, logsd, Coverage, ConfCoef);
			}

			//calculation of gamma statistics
			//booleans below allow only the calculations to occur
			//then the message to appear at the bottom
			bool canCalcKhat = Test.can_Calc_K_Hat(n, fixArray);
			// All gamma quantities depend on a usable k-hat; when this test fails they stay NaN
			// and the output prints a "not available" block instead.
			if (canCalcKhat)
			{
				//khat calc.
				kHat = GAM.calc_K_Hat(n, fixArray);
				//Kstar
				kstar = GAM.calc_K_Star(n, kHat);

				// The theta and nu estimates are derived from the fitted shape, with theta from
				// the raw mean and nu from n.
				betaHat = GAM.calc_Theta_Hat(mean, kHat);
				nyHat = GAM.calc_NU_Hat(n, kHat);


				//Theta Star
				//ts equals theta star
				tsTheta = GAM.calc_Theta_Star(mean, kstar);
				// The gamma mean is shape times scale; for example kstar 2 and tsTheta 3 give
				// tsMean 6.
				tsMean = kstar * tsTheta;
				//NuStar
				nyStar = GAM.calc_NU_Star(n, kstar);
				//chi-sq p value
				pChiSq = GAM.calc_P_Chi_Square(ConfCoef, 2 * kstar);

				//goodness of fit tests
				ad_A_square = GOF.calc_Anderson_Darling_A_Square_Value(n, fixArray);
				// The Anderson-Darling and Kolmogorov-Smirnov critical values depend on kHat as
				// well as n, and both use 0.95. The output compares them against the test
				// statistics to word the gamma decision.
				ad_critical = GOF.calc_Anderson_Darling_Critical_Value(n, 0.95, kHat);
				ks_D_Val = GOF.calc_Kolmogorov_Smirnov_D_Value(n, fixArray);
				ks_critical = GOF.calc_Kolmogorov_Smirnov_Critical_Value(n, 0.95, kHat);

				// The gamma standard deviation is sqrt(k * theta^2), which is theta * sqrt(k);
				// with kstar 2 and tsTheta 3 that is sqrt(18), about 4.243.
				tsSD = Math.Sqrt(kstar * tsTheta * tsTheta);

				//============ some tolerance limit statistics are calculated

				//UPLs
				upl_WH = GAM.calc_Wilson_Hilferty_Approximate_Gamma_Rightsided_UPL(n, ConfCoef, fixArray);
				// WH and HW give two approximate gamma UPLs and UTLs from the detects, and the
				// next-k variants take k. All of them are printed side by side in the gamma
				// section.
				upl_HW = GAM.calc_Hawkins_Wixley_Approximate_Gamma_Rightsided_UPL(n, ConfCoef, fixArray);
				utl_WH = GAM.calc_Wilson_Hilferty_Approximate_Gamma_Rightsided_UTL(n, ConfCoef, Coverage, fixArray);
				utl_HW = GAM.calc_Hawkins_Wixley_Approximate_Gamma_Rightsided_UTL(n, ConfCoef, Coverage, fixArray);
				upl_WH_next = GAM.calc_Wilson_Hilferty_Approximate_Gamma_Rightsided_Next_K_Prediction_Limits(n, k, ConfCoef, fixArray);
				upl_HW_next = GAM.calc_Hawkins_Wixley_Approximate_Gamma_Rightsided_Next_K_Prediction_Limits(n, k, ConfCoef, fixArray);
				//============ End of Tolerance Limit Section

				gamma_cv = UBS.calc_Gamma_Percentile(kstar, tsTheta, ConfCoef);
				// Gamma percentiles use the bias-adjusted kstar and tsTheta, not kHat, at the
				// chosen level and at the fixed 0.90, 0.95 and 0.99.
				gamma_cv90 = UBS.calc_Gamma_Percentile(kstar, tsTheta, 0.9);
				gamma_cv95 = UBS.calc_Gamma_Percentile(kstar, tsTheta, 0.95);
				gamma_cv99 = UBS.calc_Gamma_Percentile(kstar, tsTheta, 0.99);
			}

			// The rank and its achieved level depend only on n, Coverage and ConfCoef, so they are
			// computed outside the gamma guard for the nonparametric column.
			UTLnum = UBS.calc_UTL_Order(n, Coverage, ConfCoef);
			tol_achi = UBS.calc_UTL_Achieve(n, Coverage, ConfCoef);
			// UTLnum is 1-based, so rank 59 reads ordArray[58], the 59th smallest detect; a
			// non-positive rank or a null array leaves NaN.
			if ((ordArray != null) && (UTLnum > 0))
			{
				UDLcvurdum = ordArray[UTLnum - 1];
			}
			else
			{
				UDLcvurdum = double.NaN;
			}
			//nonparametric bootstrap statistics
			bca_utl = UBS.calc_BCA_Bootstrap_UTL(n, nboot, ConfCoef, Coverage, ordArray);
			// The bootstrap UTLs resample the sorted detects nboot times; the nonparametric UPL is
			// read from the same sorted array.
			percentile_utl = UBS.calc_Percentile_Bootstrap_UTL(n, nboot, ConfCoef, Coverage, ordArray);
			nonpar_upl = UBS.calc_Nonparametric_UPL(n, ConfCoef, ordArray);

			UBS.calc_Bootstrap_T_UPL(n, nboot, ConfCoef, fixArray);

			//chebyshev
			double chebyOut = UBS.calc_Chebyshev_UPL(n, ConfCoef, fixArray);

			//nonparametric percentiles
			np_perc_cv = UBS.calc_Nonparametric_Percentile(n, ConfCoef, ordArray);
			// Nonparametric percentiles at the chosen level and at 0.90, 0.95 and 0.99 are all
			// taken from ordArray.
			np_k90_cv = UBS.calc_Nonparametric_Percentile(n, 0.9, ordArray);
			np_k95_cv = UBS.calc_Nonparametric_Percentile(n, 0.95, ordArray);
			np_k99_cv = UBS.calc_Nonparametric_Percentile(n, 0.99, ordArray);

			// these are used to estimate outliers
			if (n > 3)
			{
				// The IQR-based upper limit is computed only for more than three detects; for
				// example n = 3 prints NaN through get_String.
				upperlimit = UBS.calc_IQR_Upper_Limit(n, ordArray);
			}
			else
			{
				upperlimit = double.NaN;
			}

			// create text message using this decision
			// made at 0.05
			if (Normal_Flag)
			{
				// Only the first true flag in the chain sets the text, so data that pass both the
				// normal and gamma tests are reported as normal. decision_05_str is printed in the
				// gamma section's right column.
				decision_05_str = "Data appear Normal at 5% Significance Level";
				decision_02_str = "";
			}
			else if (Gamma_Flag)
			{
				decision_05_str = "Data appear Gamma Distributed at 5% Significance Level";
				decision_02_str = "";
			}
			else if (Agamma_Flag)
			{
				decision_05_str = "Data Follow Appr. Gamma Distribution at 5% Significance Level";
				decision_02_str = "";
			}
			else if (Lognormal_Flag)
			{
				decision_05_str = "Data appear Lognormal at 5% Significance Level";
				decision_02_str = "";
			}
			else
			{
				decision_05_str = ("Data do not follow a Discernable Distribution (0.05)");
				decision_02_str = ("");
			} //end determination of normal , lognormal distributions

			#region OUTPUT
			//-------------------------------------------------------Printing Stats_Library results-------------------------------------------------------------------------

			//---------- Printing Results --------------
			outputF.PrintLine(new object[] { "" }, new int[] { 12 }, new FontStyle[] { FontStyle.Bold }, new Color[] { Color.Black }, new char[] { 'l' });
			// The report opens with the column name framed by blank bold rows.
			outputF.PrintLine(new object[] { columnName }, new int[] { 12 }, new FontStyle[] { FontStyle.Bold }, new Color[] { Color.Black }, new char[] { 'l' });
			outputF.PrintLine(new object[] { "" }, new int[] { 12 }, new FontStyle[] { FontStyle.Bold }, new Color[] { Color.Black }, new char[] { 'l' });

			outputF.PrintLine(new object[] { "General Statistics" }, new int[] { 12 }, new FontStyle[] { FontStyle.Bold }, new Color[] { Color.Black }, new char[] { 'c' });
			// These counts use n, the detects, not nn, so the total shown excludes missing
			// entries.
			outputF.PrintLine(new object[] { "Total Number of Observations", SForm.get_String(fp_Flag, (double)n), "Number of Distinct Observations", SForm.get_String(fp_Flag, (double)n_Distinct) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
			// The missing-value count is shown only when NDs is above zero; otherwise the right
			// half of the tolerance row is blank.
			if (NDs > 0)
			{
				outputF.PrintLine(new object[] { "Tolerance Factor", SForm.get_String(fp_Flag, Tol_k_Val), "Number of Missing Values", SForm.get_String(fp_Flag, (double)NDs) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
			}
			else
			{
				outputF.PrintLine(new object[] { "Tolerance Factor", SForm.get_String(fp_Flag, Tol_k_Val), "", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
			}
			// Everything up to here is printed even for data that fail the check below.
			outputF.PrintLine(new object[] { "" }, new int[] { 12 }, new FontStyle[] { FontStyle.Bold }, new Color[] { Color.Black }, new char[] { 'c' });

			// if we don't have enough distinct values, stop right here.
			if (validate.Failed_No_NDs(n, fixArray, columnName, outputF))
			{
				// When the validation reports a failure, the method ends after the general
				// statistics, and every later computed value goes unused.
				return;
			}
			// Raw and log statistics sit in two {5,1,5,1} halves: label and value for raw on the
			// left, then for logs on the right.
			outputF.PrintLine(new object[] { "Raw Statistics", "Log-Transformed Statistics" }, new int[] { 6, 6 }, new FontStyle[] { FontStyle.Bold, FontStyle.Bold }, new Color[] { Color.Black, Color.Black }, new char[] { 'c', 'c' });
			if (isLogtransformable)
			{
				// In the log layout each raw row is paired with its log counterpart, except that
				// the log column has no geometric mean, coefficient of variation or skewness.
				outputF.PrintLine(new object[] { "Minimum", SForm.get_String(fp_Flag, min), "Minimum", SForm.get_String(fp_Flag, logmin) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				outputF.PrintLine(new object[] { "Maximum", SForm.get_String(fp_Flag, max), "Maximum", SForm.get_String(fp_Flag, logmax) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				outputF.PrintLine(new object[] { "Second Largest", SForm.get_String(fp_Flag, smax), "Second Largest", SForm.get_String(fp_Flag, logsmax) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				outputF.PrintLine(new object[] { "First Quartile", SForm.get_String(fp_Flag, q1), "First Quartile", SForm.get_String(fp_Flag, logq1) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				outputF.PrintLine(new object[] { "Median", SForm.get_String(fp_Flag, median), "Median", SForm.get_String(fp_Flag, logmedian) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				outputF.PrintLine(new object[] { "Third Quartile", SForm.get_String(fp_Flag, q3), "Third Quartile", SForm.get_String(fp_Flag, logq3) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });

				outputF.PrintLine(new object[] { "Mean", SForm.get_String(fp_Flag, mean), "Mean", SForm.get_String(fp_Flag, logmean) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				// The log SD sits beside the raw geometric mean, which keeps the log column one
				// row shorter.
				outputF.PrintLine(new object[] { "Geometric Mean", SForm.get_String(fp_Flag, geo_mean), "SD", SForm.get_String(fp_Flag, logsd) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				outputF.PrintLine(new object[] { "SD", SForm.get_String(fp_Flag, sd), "", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				outputF.PrintLine(new object[] { "Coefficient of Variation", SForm.get_String(fp_Flag, cv), "", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				if (skew_Flag)
				{
					outputF.PrintLine(new object[] { "Skewness", "N/A", "", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				}
				else
				{
					outputF.PrintLine(new object[] { "Skewness", SForm.get_String(fp_Flag, skew), "", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				}
			}
			else
			{
				// Without logs, the first two rows carry the "Log Statistics Not Avaliable" text,
				// red on the minimum row and black on the maximum row, and the rest leave the
				// right half blank.
				outputF.PrintLine(new object[] { "Minimum", SForm.get_String(fp_Flag, min), "Log Statistics Not Avaliable", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Red, Color.Black }, new char[] { 'r', 'l', 'c', 'l' });
				outputF.PrintLine(new object[] { "Maximum", SForm.get_String(fp_Flag, max), "Log Statistics Not Avaliable", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				outputF.PrintLine(new object[] { "Second Largest", SForm.get_String(fp_Flag, smax), "", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				outputF.PrintLine(new object[] { "First Quartile", SForm.get_String(fp_Flag, q1), "", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				outputF.PrintLine(new object[] { "Median", SForm.get_String(fp_Flag, median), "", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				outputF.PrintLine(new object[] { "Third Quartile", SForm.get_String(fp_Flag, q3), "", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				outputF.PrintLine(new object[] { "Mean", SForm.get_String(fp_Flag, mean), "", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				outputF.PrintLine(new object[] { "Geometric Mean", SForm.get_String(fp_Flag, geo_mean), "", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				outputF.PrintLine(new object[] { "SD", SForm.get_String(fp_Flag, sd), "", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				outputF.PrintLine(new object[] { "Coefficient of Variation", SForm.get_String(fp_Flag, cv), "", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				if (skew_Flag)
				{
					outputF.PrintLine(new object[] { "Skewness", "N/A", "", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				}
				else
				{
					outputF.PrintLine(new object[] { "Skewness", SForm.get_String(fp_Flag, skew), "", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				}
			}
			// not really necessary, but adds space
			outputF.PrintLine(new object[] { "" }, new int[] { 12 }, new FontStyle[] { FontStyle.Bold }, new Color[] { Color.Black }, new char[] { 'c' });

			// Called only after the early-return check has passed, just before the background
			// section starts.
			validate.Data_With_No_NDs(true, n, fixArray, outputF);

			// Normal and lognormal test results sit side by side, with the test names following
			// the same n <= 50 split as the computation.
			outputF.PrintLine(new object[] { "Background Statistics" }, new int[] { 12 }, new FontStyle[] { FontStyle.Bold }, new Color[] { Color.Black }, new char[] { 'c' });
			outputF.PrintLine(new object[] { "Normal Distribution Test", "Lognormal Distribution Test" }, new int[] { 6, 6 }, new FontStyle[] { FontStyle.Bold, FontStyle.Bold }, new Color[] { Color.Black, Color.Black }, new char[] { 'c', 'c' });

			if (isLogtransformable)
			{
				if (n <= 50)
				{
					// Both halves report the same test type because the raw and log tests were
					// chosen with the same size threshold.
					outputF.PrintLine(new object[] { "Shapiro Wilk Test Statistic", SForm.get_String(fp_Flag, swStatistics), "Shapiro Wilk Test Statistic", SForm.get_String(fp_Flag, logswStatistics) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
					outputF.PrintLine(new object[] { "Shapiro Wilk Critical Value", SForm.get_String(fp_Flag, sw_critical), "Shapiro Wilk Critical Value", SForm.get_String(fp_Flag, logsw_critical) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				}
				else
				{
					outputF.PrintLine(new object[] { "Lilliefors Test Statistic", SForm.get_String(fp_Flag, swStatistics), "Lilliefors Test Statistic", SForm.get_String(fp_Flag, logswStatistics) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
					outputF.PrintLine(new object[] { "Lilliefors Critical Value", SForm.get_String(fp_Flag, sw_critical), "Lilliefors Critical Value", SForm.get_String(fp_Flag, logsw_critical) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				}
				// Each verdict is blue when its flag holds and red otherwise; both print in one
				// {6,6} row beneath the test values.
				string normal_str, lognormal_str;
				Color normal_Color, lognormal_Color;
				if (Normal_Flag)
				{
					normal_str = "Data appear Normal at 5% Significance Level";
					normal_Color = Color.Blue;
				}
				else
				{
					normal_str = "Data not Normal at 5% Significance Level";
					normal_Color = Color.Red;
				}
				if (Lognormal_Flag)
				{
					lognormal_str = "Data appear Lognormal at 5% Significance Level";
					lognormal_Color = Color.Blue;
				}
				else
				{
					lognormal_str = "Data not Lognormal at 5% Significance Level";
					lognormal_Color = Color.Red;
				}
				outputF.PrintLine(new object[] { normal_str, lognormal_str }, new int[] { 6, 6 }, new FontStyle[] { FontStyle.Bold, FontStyle.Bold }, new Color[] { normal_Color, lognormal_Color }, new char[] { 'c', 'c' });
			}
			else
			{
				// Without logs, only the normal test is reported and the lognormal half reads "Not
				// Available" or stays blank.
				if (n <= 50)
				{
					outputF.PrintLine(new object[] { "Shapiro Wilk Test Statistic", SForm.get_String(fp_Flag, swStatistics), "Not Available", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
					outputF.PrintLine(new object[] { "Shapiro Wilk Critical Value", SForm.get_String(fp_Flag, sw_critical), "", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				}
				else
				{
					outputF.PrintLine(new object[] { "Lilliefors Test Statistic", SForm.get_String(fp_Flag, swStatistics), "Not Available", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
					outputF.PrintLine(new object[] { "Lilliefors Critical Value", SForm.get_String(fp_Flag, sw_critical), "", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				}
				// The single verdict line keeps the {6,6} layout with an empty right cell so it
				// lines up with the log layout.
				if (Normal_Flag)
				{
					outputF.PrintLine(new object[] { "Data appear Normal at 5% Significance Level", "" }, new int[] { 6, 6 }, new FontStyle[] { FontStyle.Bold, FontStyle.Bold }, new Color[] { Color.Blue, Color.Black }, new char[] { 'c', 'c' });
				}
				else
				{
					outputF.PrintLine(new object[] { "Data not Normal at 5% Significance Level", "" }, new int[] { 6, 6 }, new FontStyle[] { FontStyle.Bold, FontStyle.Bold }, new Color[] { Color.Red, Color.Black }, new char[] { 'c', 'c' });
				}
			}

			outputF.PrintLine(new object[] { "", "" }, new int[] { 6, 6 }, new FontStyle[] { FontStyle.Bold, FontStyle.Bold }, new Color[] { Color.Black, Color.Black }, new char[] { 'c', 'c' });


			//----------------------------------------------------------------------------------------------------------------
			outputF.PrintLine(new object[] { "Assuming Normal Distribution", "Assuming Lognormal Distribution" }, new int[] { 6, 6 }, new FontStyle[] { FontStyle.Bold, FontStyle.Bold }, new Color[] { Color.Black, Color.Black }, new char[] { 'c', 'c' });
			// The limit rows pair each normal-theory value with its lognormal counterpart computed
			// from logmean and logsd.
			if (isLogtransformable)
			{
				outputF.PrintLine(new object[] { cfstr + "% UTL with" + covstr + "% Coverage", SForm.get_String(fp_Flag, utl), cfstr + "% UTL with" + covstr + "% Coverage", SForm.get_String(fp_Flag, logutl) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				outputF.PrintLine(new object[] { cfstr + "% UPL (t)", SForm.get_String(fp_Flag, upl), cfstr + "% UPL (t)", SForm.get_String(fp_Flag, logupl) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				// if these have already been printed, don't repeat the loop
				if (ConfCoef < .9)
				{
					// Percentile rows run in ascending level order, and the ConfCoef row is
					// slotted in where its value falls; for example 0.925 lands between the 90%
					// and 95% rows, and 0.975 between 95% and 99%.
					outputF.PrintLine(new object[] { cfstr + "% Percentile (z)", SForm.get_String(fp_Flag, perc_cv), cfstr + "% Percentile (z)", SForm.get_String(fp_Flag, logperc_cv) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				}
				outputF.PrintLine(new object[] { "90% Percentile (z)", SForm.get_String(fp_Flag, k90_cv), "90% Percentile (z)", SForm.get_String(fp_Flag, logk90_cv) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				// Strict comparisons leave exactly 0.90, 0.95 and 0.99 out of every slot, since
				// those levels already have fixed rows.
				if (ConfCoef > .9 && ConfCoef < .95)
				{
					outputF.PrintLine(new object[] { cfstr + "% Percentile (z)", SForm.get_String(fp_Flag, perc_cv), cfstr + "% Percentile (z)", SForm.get_String(fp_Flag, logperc_cv) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				}
				outputF.PrintLine(new object[] { "95% Percentile (z)", SForm.get_String(fp_Flag, k95_cv), "95% Percentile (z)", SForm.get_String(fp_Flag, logk95_cv) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				if (ConfCoef > .95 && ConfCoef < .99)
				{
					outputF.PrintLine(new object[] { cfstr + "% Percentile (z)", SForm.get_String(fp_Flag, perc_cv), cfstr + "% Percentile (z)", SForm.get_String(fp_Flag, logperc_cv) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				}
				outputF.PrintLine(new object[] { "99% Percentile (z)", SForm.get_String(fp_Flag, k99_cv), "99% Percentile (z)", SForm.get_String(fp_Flag, logk99_cv) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				if (ConfCoef > .99)
				{
					outputF.PrintLine(new object[] { cfstr + "% Percentile (z)", SForm.get_String(fp_Flag, perc_cv), cfstr + "% Percentile (z)", SForm.get_String(fp_Flag, logperc_cv) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				}
				// The next-k rows are printed only when k is greater than 1, although the values
				// are computed for any k.
				if (k > 1)
				{
					outputF.PrintLine(new object[] { cfstr + "% UPL for Next " + k + " Observations", SForm.get_String(fp_Flag, upl_n_klimit), cfstr + "% UPL for Next " + k + " Observations", SForm.get_String(fp_Flag, logupl_n_klimit) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
					outputF.PrintLine(new object[] { cfstr + "% UPL for Mean of " + k + " Observations", SForm.get_String(fp_Flag, UPL_Nmean), cfstr + "% UPL for Mean of " + k + " Observations", SForm.get_String(fp_Flag, logUPL_Nmean) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				}
			}
			else
			{
				// In the layout without logs the right column carries only the "Cannot Derive"
				// note, and the ConfCoef percentile row comes after the three fixed rows.
				outputF.PrintLine(new object[] { cfstr + "% UTL" + covstr + "% Coverage", SForm.get_String(fp_Flag, utl), "Cannot Derive Log-Transformed Statistics", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				outputF.PrintLine(new object[] { cfstr + "% UPL (t)", SForm.get_String(fp_Flag, upl), "", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				outputF.PrintLine(new object[] { "90% Percentile (z)", SForm.get_String(fp_Flag, k90_cv), "", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				outputF.PrintLine(new object[] { "95% Percentile (z)", SForm.get_String(fp_Flag, k95_cv), "", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				outputF.PrintLine(new object[] { "99% Percentile (z)", SForm.get_String(fp_Flag, k99_cv), "", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				// Uses exact double equality with 0.9, 0.95 and 0.99, so for example 0.975 prints
				// a row after the 99% row here. A level equal to one of those literals adds no
				// row.
				if (!((ConfCoef == .9) || (ConfCoef == .95) || (ConfCoef == .99)))
				{
					outputF.PrintLine(new object[] { cfstr + "% Percentile (z)", SForm.get_String(fp_Flag, perc_cv), "", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				}
				if (k > 1)
				{
					outputF.PrintLine(new object[] { cfstr + "% UPL for Next " + k + " Observations", SForm.get_String(fp_Flag, upl_n_klimit), "", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
					outputF.PrintLine(new object[] { cfstr + "% UPL for Mean of " + k + " Observations", SForm.get_String(fp_Flag, UPL_Nmean), "", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				}
			} //end of Lognormal.

			// A blank {6,6} row separates the normal/lognormal block from the gamma block.
			outputF.PrintLine(new object[] { "", "" }, new int[] { 6, 6 }, new FontStyle[] { FontStyle.Bold, FontStyle.Bold }, new Color[] { Color.Black, Color.Black }, new char[] { 'c', 'c' });

			//gamma statistics
			outputF.PrintLine(new object[] { "Gamma Distribution Test", "Data Distribution Test" }, new int[] { 6, 6 }, new FontStyle[] { FontStyle.Bold, FontStyle.Bold }, new Color[] { Color.Black, Color.Black }, new char[] { 'c', 'c' });
			// The gamma branch prints its fit values on the left and, on the right, the
			// data-distribution verdict followed by the nonparametric statistics.
			if (canCalcKhat)
			{
				// Row widths {5,1,6} give the gamma value a label/value pair and the verdict a
				// full half; the verdict cell is always blue.
				outputF.PrintLine(new object[] { "k star ", SForm.get_String(fp_Flag, kstar), decision_05_str }, new int[] { 5, 1, 6 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Bold }, new Color[] { Color.Black, Color.Black, Color.Blue }, new char[] { 'r', 'l', 'c' });
				outputF.PrintLine(new object[] { "Theta Star", SForm.get_String(fp_Flag, tsTheta), decision_02_str }, new int[] { 5, 1, 6 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Bold }, new Color[] { Color.Black, Color.Black, Color.Blue }, new char[] { 'r', 'l', 'c' });
				outputF.PrintLine(new object[] { "MLE of Mean", SForm.get_String(fp_Flag, tsMean), "", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				outputF.PrintLine(new object[] { "MLE of Standard Deviation", SForm.get_String(fp_Flag, tsSD), "", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				outputF.PrintLine(new object[] { "nu star", SForm.get_String(fp_Flag, nyStar), "", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				outputF.PrintLine(new object[] { "", "", "", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });


				// The nonparametric heading and its 90/95/99 percentiles share rows with the A-D
				// and K-S gamma test values.
				outputF.PrintLine(new object[] { "A-D Test Statistic", SForm.get_String(fp_Flag, ad_A_square), "Nonparametric Statistics" }, new int[] { 5, 1, 6 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Bold }, new Color[] { Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'c' });
				outputF.PrintLine(new object[] { "5% A-D Critical Value", SForm.get_String(fp_Flag, ad_critical), "90% Percentile", SForm.get_String(fp_Flag, np_k90_cv) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				outputF.PrintLine(new object[] { "K-S Test Statistic", SForm.get_String(fp_Flag, ks_D_Val), "95% Percentile", SForm.get_String(fp_Flag, np_k95_cv) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				outputF.PrintLine(new object[] { "5% K-S Critical Value", SForm.get_String(fp_Flag, ks_critical), "99% Percentile", SForm.get_String(fp_Flag, np_k99_cv) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });

				string gamma_str;
				Color gamma_Color;
				// This gamma verdict is decided again from the A-D and K-S values just computed,
				// separately from the Gamma_Flag and Agamma_Flag used for decision_05_str.
				if (ScoutLib.Test.is_Gamma_Distribution(ad_A_square, ad_critical, ks_D_Val, ks_critical))
				{
					gamma_str = "Data appear Gamma Distributed at 5% Significance Level";
					gamma_Color = Color.Blue;
				}
				else if (ScoutLib.Test.is_Approximate_Gamma_Distribution(ad_A_square, ad_critical, ks_D_Val, ks_critical))
				{
					gamma_str = "Data follow Appx. Gamma Distribution at 5% Significance Level";
					gamma_Color = Color.Blue;
				}
				else
				{
					gamma_str = "Data not Gamma Distributed at 5% Significance Level";
					gamma_Color = Color.Red;
				}
				// The chosen-level nonparametric percentile is added only when ConfCoef is not one
				// of the three fixed levels.
				if (ConfCoef != .90 && ConfCoef != .95 && ConfCoef != .99)
				{
					outputF.PrintLine(new object[] { gamma_str, cfstr + "% Percentile", SForm.get_String(fp_Flag, np_perc_cv) }, new int[] { 6, 5, 1 }, new FontStyle[] { FontStyle.Bold, FontStyle.Regular, FontStyle.Regular }, new Color[] { gamma_Color, Color.Black, Color.Black }, new char[] { 'c', 'r', 'l' });
				}
				else
				{
					outputF.PrintLine(new object[] { gamma_str, "", "" }, new int[] { 6, 5, 1 }, new FontStyle[] { FontStyle.Bold, FontStyle.Regular, FontStyle.Regular }, new Color[] { gamma_Color, Color.Black, Color.Black }, new char[] { 'c', 'r', 'l' });
				}

				outputF.PrintLine(new object[] { "", "", "" }, new int[] { 6, 5, 1 }, new FontStyle[] { FontStyle.Bold, FontStyle.Regular, FontStyle.Regular }, new Color[] { gamma_Color, Color.Black, Color.Black }, new char[] { 'c', 'r', 'l' });

				// The right half shows the order-statistic UTL picked by UTLnum, and the left half
				// opens the gamma-limit block.
				outputF.PrintLine(new object[] { "Assuming Gamma Distribution", cfstr + "% UTL with" + covstr + "% Coverage", SForm.get_String(fp_Flag, UDLcvurdum) }, new int[] { 6, 5, 1 }, new FontStyle[] { FontStyle.Bold, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black }, new char[] { 'c', 'r', 'l' });
				outputF.PrintLine(new object[] { "90% Percentile", SForm.get_String(fp_Flag, gamma_cv90), cfstr + "% Percentile Bootstrap UTL with" + covstr + "% Coverage", SForm.get_String(fp_Flag, percentile_utl) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				outputF.PrintLine(new object[] { "95% Percentile", SForm.get_String(fp_Flag, gamma_cv95), cfstr + "% BCA Bootstrap UTL with" + covstr + "% Coverage", SForm.get_String(fp_Flag, bca_utl) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				outputF.PrintLine(new object[] { "99% Percentile", SForm.get_String(fp_Flag, gamma_cv99), cfstr + "% UPL", SForm.get_String(fp_Flag, nonpar_upl) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				// The same exact-level test decides whether the gamma percentile at ConfCoef is
				// shown; the Chebyshev UPL is printed in either case.
				if (ConfCoef != .90 && ConfCoef != .95 && ConfCoef != .99)
				{
					outputF.PrintLine(new object[] { cfstr + "% Percentile", SForm.get_String(fp_Flag, gamma_cv), cfstr + "% Chebyshev UPL", SForm.get_String(fp_Flag, chebyOut) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				}
				else
				{
					outputF.PrintLine(new object[] { "", "", cfstr + "% Chebyshev UPL", SForm.get_String(fp_Flag, chebyOut) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				}
				// The IQR limit is paired with the WH gamma UPL; for three or fewer detects it
				// prints as NaN.
				outputF.PrintLine(new object[] { cfstr + "% WH Approx. Gamma UPL", SForm.get_String(fp_Flag, upl_WH), "Upper Threshold Limit Based upon IQR", SForm.get_String(fp_Flag, upperlimit) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				outputF.PrintLine(new object[] { cfstr + "% HW Approx. Gamma UPL", SForm.get_String(fp_Flag, upl_HW), "", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				// The WH and HW next-k limits follow the same k > 1 rule as the normal and
				// lognormal ones.
				if (k > 1)
				{
					outputF.PrintLine(new object[] { cfstr + "% Wilson Hilferty (WH) UPL for Next " + k + " Observations", SForm.get_String(fp_Flag, upl_WH_next), "", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
					outputF.PrintLine(new object[] { cfstr + "% Hawkins Wixley (HW) UPL for Next " + k + " Observations", SForm.get_String(fp_Flag, upl_HW_next), "", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				}
				outputF.PrintLine(new object[] { cfstr + "% WH Approx. Gamma UTL with" + covstr + "% Coverage", SForm.get_String(fp_Flag, utl_WH), "", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				outputF.PrintLine(new object[] { cfstr + "% HW Approx. Gamma UTL with" + covstr + "% Coverage", SForm.get_String(fp_Flag, utl_HW), "", "" }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
			}
			else
			{
				// Without a gamma fit, the left half carries the red notice and the right half
				// still shows the data-distribution decision strings.
				outputF.PrintLine(new object[] { "Gamma Statistics Not Available", decision_05_str }, new int[] { 6, 6 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Red, Color.Black }, new char[] { 'c', 'c' });
				outputF.PrintLine(new object[] { "", decision_02_str }, new int[] { 6, 6 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black }, new char[] { 'c', 'c' });
				outputF.PrintLine(new object[] { "", "" }, new int[] { 6, 6 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black }, new char[] { 'c', 'c' });


				// The nonparametric block moves to the right half with empty left cells so the
				// columns stay aligned with the gamma layout.
				outputF.PrintLine(new object[] { "", "", "Nonparametric Statistics" }, new int[] { 5, 1, 6 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Bold }, new Color[] { Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'c' });
				outputF.PrintLine(new object[] { "", "", "90% Percentile", SForm.get_String(fp_Flag, np_k90_cv) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				outputF.PrintLine(new object[] { "", "", "95% Percentile", SForm.get_String(fp_Flag, np_k95_cv) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				outputF.PrintLine(new object[] { "", "", "99% Percentile", SForm.get_String(fp_Flag, np_k99_cv) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				if (!((ConfCoef == .9) || (ConfCoef == .95) || (ConfCoef == .99)))
				{
					outputF.PrintLine(new object[] { "", "", cfstr + "% Percentile", SForm.get_String(fp_Flag, np_perc_cv) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				}
				// The order-statistic UTL appears here under an "Approximate" caption, whereas the
				// gamma branch labels the same value as a plain UTL.
				outputF.PrintLine(new object[] { "", "", "Approximate" + cfstr + "% Confidence with" + covstr + "% Coverage" + " UTL", SForm.get_String(fp_Flag, UDLcvurdum) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				outputF.PrintLine(new object[] { "", "", cfstr + "% Percentile Bootstrap UTL with" + covstr + "% Coverage", SForm.get_String(fp_Flag, percentile_utl) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				outputF.PrintLine(new object[] { "", "", cfstr + "% BCA Bootstrap UTL with" + covstr + "% Coverage", SForm.get_String(fp_Flag, bca_utl) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				outputF.PrintLine(new object[] { "", "", cfstr + "% UPL", SForm.get_String(fp_Flag, nonpar_upl) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				outputF.PrintLine(new object[] { "", "", cfstr + "% Chebyshev UPL", SForm.get_String(fp_Flag, chebyOut) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
				outputF.PrintLine(new object[] { "", "", "Upper Threshold Limit Based upon IQR", SForm.get_String(fp_Flag, upperlimit) }, new int[] { 5, 1, 5, 1 }, new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular }, new Color[] { Color.Black, Color.Black, Color.Black, Color.Black }, new char[] { 'r', 'l', 'r', 'l' });
			}  //end of canCalkHat

			#endregion

			//print note
			outputF.PrintLine(new object[] { "" }, new int[] { 12 }, new FontStyle[] { FontStyle.Bold }, new Color[] { Color.Black }, new char[] { 'c' });
			// The closing note always prints on this path, after a blank spacer, whichever
			// distribution branch ran.
			outputF.PrintSubHeading("Note: UPL represents a preferred estimate of BTV ", 12, Color.Brown);
		}

	}
}
