/*
 * Builds goodness-of-fit Q-Q plot data and legend text for data sets that may contain nondetects.
 * It covers three cases: lognormal on log-transformed values, normal on log-ROS estimates, and
 * gamma on log-ROS estimates. Each method reads its option flag and confidence coefficient from
 * the VarValTable, cleans the raw arrays through PStat's Scout fix helpers and checks them with
 * Test. It then builds the Q-Q x and y arrays with GOF and picks a test by option and, for the
 * first two, by sample size. Results leave only through out parameters; when the data cannot be
 * used, the legend is null and the plot arrays are null or empty. The methods share no state and
 * can be called in any order.
 */
using System;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

using ChartFX.WinForms;
using ChartFX.WinForms.Statistics;

using ScoutLib;

namespace CyriRel
{
	public partial class StatsLibOutputFormatter
	{
		/// <summary>
		/// Produces lognormal Q-Q points, a minimum quantile and legend lines. With no nondetects,
		/// every log value is plotted and tested. With nondetects, only the points GOF's WND arrays
		/// return are plotted and tested, and the remainder are counted as NDs. The Shapiro-Wilk
		/// option selects the exact test up to 50 points and the approximate test below 2001
		/// points; otherwise Lilliefors runs.
		/// </summary>
		public void menuGOF_WND_Lognormal(	double[] dataArray,
											double[] detectArray,
											VarValTable varValTable,
			out double[] xArray, out double[] yArray, out string[] legendArray, out double minimum_quantile)
		{
			double          cc;
			bool            test_On_SW;

			// Both settings are unboxed with direct casts, so the table must hold a boxed bool and
			// a boxed double under these keys or the cast throws.
			test_On_SW  = (bool)   varValTable[ VAR.b_GOF_WND_LOG_SW_TEST ];
			// cc is later subtracted from 1 for the label, so cc = 0.05 is shown as Critical
			// Value(0.95).
			cc = (double) varValTable[ VAR.d_GOF_WND_LOG_CC ];


			double[]        scoutDataArray = null;
			double[]        scoutDetectArray = null;
			int             detectCnt;
			int             dataCnt;
			int             validCnt;
			double          maxND;
			int             test_to_Run = 0;

			double          mn;
			double          sd;
			double          slope;
			double          intercept;
			double          r;

			double          test_Stat = 0;
			double          exact_Crit = double.NaN;
			double          p_Val = double.NaN;

            double[]        log_Array;

			double nd_cnt;
			double pctND;

			String          sw_Test;
			String          test_Value;
			String          crit_Value;
			String          test_Comment;
			String          mean_Str;
			String          sd_Str;
			String          sl_Str;
			String          intcpt_Str;
			String          corr_Str;
			String          data_Cnt_Str;
			String          num_Nds_Str;
			String          pct_Nds_Str;

			double          conf_Level;


			// dataCnt, counted on the raw array, only sizes the Scout fix calls; validCnt is
			// recounted on the fixed array, and every later step uses validCnt.
			dataCnt         = PStat.calc_Number_Observations( dataArray );
			scoutDataArray  = PStat.get_Scout_Fix_Data_Array( dataCnt, dataArray, detectArray );             // fix diffs half-n-half
			scoutDetectArray = PStat.get_Scout_Fix_Detect_Array( dataCnt, dataArray, detectArray );
			validCnt        = PStat.calc_Number_Observations( scoutDataArray );
			// detectCnt holds NDStat's nondetect count; zero selects the uncensored branch below.
			detectCnt       = NDStat.get_Nondetect_Count ( validCnt, scoutDetectArray );

			// Set up front so the invalid-data branch returns a null legend without assigning it
			// again.
			legendArray = null;

			// The maximum nondetect is computed only when nondetects exist, otherwise NaN. The
			// censored branch is reached only with nondetects, so its Max DL line always gets a
			// computed value.
			if ( detectCnt > 0)
                maxND = NDStat.calc_Maximum_Nondetect( validCnt, scoutDataArray, scoutDetectArray );
			else
								maxND = Double.NaN;

			// Unusable data gives null plot arrays and a minimum_quantile of 0; the N/A strings
			// stay local, because only the arrays, the quantile and the legend are out parameters.
			if ( Test.Not_Valid_Data_With_NDS( validCnt, scoutDataArray, scoutDetectArray ) ) {
				xArray = null;
				yArray = null;
				minimum_quantile = 0.0;

				nd_cnt = 0.0;
				pctND = 0.0;

				data_Cnt_Str = "N/A";
				num_Nds_Str = "N/A";
				pct_Nds_Str = "N/A";
				corr_Str = "N/A";
				intcpt_Str = "N/A";
				sl_Str = "N/A";
				mean_Str = "N/A";
				sd_Str = "N/A";

				sw_Test = "N/A";
				test_Value = "N/A";
				crit_Value = "N/A";
				test_Comment = "N/A";
			}
			else {
				// Uncensored branch: zero nondetects and data Test accepts for log transform. Mean
				// and sd here are of all validCnt log values.
				if ( ( detectCnt == 0 ) && ( Test.is_Log_Transformable( validCnt, scoutDataArray ) ) ) {

					log_Array = Transform.get_Log_Transformed_Array( validCnt, scoutDataArray );
					mn = GStat.calc_Mean( validCnt, log_Array );
					sd = GStat.calc_Standard_Deviation( validCnt, mn, log_Array );

					// The x array depends only on the count. The negated last x entry becomes
					// minimum_quantile, so if x ends at 1.87 the caller receives -1.87.
					xArray = GOF.get_Full_QQ_Log_X_Array( validCnt );
					yArray = GOF.get_Full_QQ_Log_Y_Array( validCnt, log_Array );

					minimum_quantile = -xArray[ validCnt - 1 ];

					// Slope, intercept and R are computed from the count and the y array alone,
					// without passing xArray.
					slope     = GOF.calc_Raw_QQ_Slope( validCnt, yArray );
					intercept = GOF.calc_Raw_QQ_Intercept( validCnt, yArray );
					r         = GOF.calc_Raw_QQ_Correlation_Coefficient( validCnt, yArray );

					// With the Shapiro-Wilk option, n ≤ 50 runs the exact test (1) and 51 to 2000
					// the approximate test (2). Without the option, or for n ≥ 2001, Lilliefors
					// runs (3). test_to_Run then selects the legend layout.
					if ( test_On_SW && (validCnt <= 50) ) {
						test_to_Run = 1;
						// test_Stat receives the critical value and exact_Crit the computed
						// statistic. The check below accepts lognormality when the statistic is at
						// least the critical value, so 0.93 against 0.92 gives Data Appear
						// Lognormal.
						test_Stat = GOF.calc_Shapiro_Wilk_Critical( validCnt, cc );
						exact_Crit = GOF.calc_Shapiro_Wilk_Test( validCnt, log_Array );

						sw_Test = "Shapiro-Wilk Test";
						test_Value = "Exact Test Statistic = " + SForm.get_Format_F3_String( exact_Crit );
                        // A NaN from either call leaves the verdict blank instead of forcing a
                        // pass or fail.
                        if (double.IsNaN(exact_Crit) || double.IsNaN(test_Stat))
                            test_Comment = "";
                        else if (exact_Crit >= test_Stat)
                            test_Comment = "Data Appear Lognormal";
                        else
                            test_Comment = "Data Not Lognormal";
                        conf_Level = 1.0 - cc;
                        crit_Value = "Critical Value(" + conf_Level.ToString("F2") + ") = " + SForm.get_Format_F3_String( test_Stat );

                        // This call must come after the exact-test strings and verdict are built.
                        // It overwrites exact_Crit with the approximate statistic, which the
                        // legend then shows as Approx. Test Value beside p_Val.
                        GOF.Derive_Shapiro_Wilk(validCnt, log_Array, out exact_Crit, out p_Val);
                    }
                    else if (test_On_SW && (validCnt < 2001)) {
                        // Approximate test only: no critical value is computed, the p-value takes
                        // the critical-value line, and the verdict is blank.
                        test_to_Run = 2;
                        sw_Test = "Shapiro-Wilk Test";
                        GOF.Derive_Shapiro_Wilk(validCnt, log_Array, out exact_Crit, out p_Val);
                        test_Value = "Approx. Test Value = " + SForm.get_Format_F3_String( exact_Crit );
                        crit_Value = "p-Value = " + SForm.get_Format_F3_String( p_Val );

                        test_Comment = "";
                    } else {                     // use Lilie
                        // Lilliefors rejects on large statistics, so the comparison is reversed:
                        // the data pass when critical ≥ statistic. For example, a critical value
                        // of 0.15 against a statistic of 0.12 passes. p_Val stays NaN on this
                        // path.
                        test_to_Run = 3;
                        test_Stat = GOF.calc_Lilliefors_Critical(validCnt, cc);
                        exact_Crit = GOF.calc_Lilliefors_Test(validCnt, log_Array);
                        sw_Test = "Lilliefors Test";
                        test_Value = "Test Statistic = " + SForm.get_Format_F3_String( exact_Crit );
						if (double.IsNaN(exact_Crit) || double.IsNaN(test_Stat))
							test_Comment = "";
						else if (test_Stat >= exact_Crit)
							test_Comment = "Data Appear Lognormal";
						else
							test_Comment = "Data Not Lognormal";
						conf_Level = 1.0 - cc;
						crit_Value = "Critical Value(" + conf_Level.ToString("F2") + ") = " + SForm.get_Format_F3_String( test_Stat );
					}

					// Nothing is treated as ND in this branch, so the count and percent are fixed
					// at zero.
					data_Cnt_Str = "N = " + validCnt;
					nd_cnt = 0.0;
					pctND = 0.0;
					num_Nds_Str = "Number treated as ND = " + 0;
					pct_Nds_Str = "Percent NDs = " + "0" + "%";
					mean_Str = "Mean = " + mn.ToString( "F4" );
					sd_Str = "Sd = " + sd.ToString( "F4" );
					sl_Str = "Slope = " + slope.ToString( "F4" );
					intcpt_Str = "Intercept = " + intercept.ToString( "F4" );
					corr_Str = "Correlation, R = " + r.ToString( "F4" );

					// Legend sizes by test: 12 lines for exact Shapiro-Wilk, which adds the
					// approximate value and p-value; 9 for the approximate test, which has no
					// verdict line; 10 for Lilliefors.
					switch ( test_to_Run ) {
						case 1:
							legendArray = new string[12] {
																						 "n = " + validCnt,
																						 mean_Str,
																						 sd_Str,
																						 sl_Str,
																						 intcpt_Str,
																						 corr_Str,
																						 sw_Test,
																						 test_Value,
																						 crit_Value,
																						 test_Comment,
																						 "Approx. Test Value = " + SForm.get_Format_F3_String( exact_Crit ),
																						 "p-Value = " + SForm.get_String( false, p_Val ).Trim()
																					 };
							break;
						case 2:
							legendArray = new string[9] {
																						"n = " + validCnt,
																						mean_Str,
																						sd_Str,
																						sl_Str,
																						intcpt_Str,
																						corr_Str,
																						sw_Test,
																						test_Value,
																						crit_Value
																					};
							break;

						case 3:
							legendArray = new string[10] {
																						 "n = " + validCnt,
																						 mean_Str,
																						 sd_Str,
																						 sl_Str,
																						 intcpt_Str,
																						 corr_Str,
																						 sw_Test,
																						 test_Value,
																						 crit_Value,
																						 test_Comment
																					 };
							break;
						default:
							legendArray = null;
							break;
					}
				}
				else if ( Test.is_Log_Transformable( validCnt, scoutDataArray ) && Test.can_Plot_Censored_Log_QQ( validCnt, scoutDataArray, scoutDetectArray ) ) {

					log_Array = Transform.get_Log_Transformed_Array( validCnt, scoutDataArray );
                    // GOF builds the plot from the log values and the detect flags, so x and y can
                    // hold fewer points than validCnt. Every statistic below uses cnt and yArray,
                    // not validCnt and log_Array.
                    xArray = GOF.get_WND_QQ_Log_X_Array(validCnt, log_Array, scoutDetectArray);
                    yArray = GOF.get_WND_QQ_Log_Y_Array(validCnt, log_Array, scoutDetectArray);

                    int cnt;
                    cnt = PStat.calc_Number_Observations(xArray);
                    // cnt is PStat's count of xArray, and the last plotted x is read at cnt - 1
                    // because the arrays may be shorter than validCnt.
                    minimum_quantile = -xArray[cnt - 1];

                    slope = GOF.calc_Raw_QQ_Slope(cnt, yArray);
                    intercept = GOF.calc_Raw_QQ_Intercept(cnt, yArray);
                    r = GOF.calc_Raw_QQ_Correlation_Coefficient(cnt, yArray);
                    // Mean and sd are of the plotted y values, unlike the uncensored branch, which
                    // uses all log values.
                    mn = GStat.calc_Mean(cnt, yArray);
                    sd = GStat.calc_Standard_Deviation(cnt, mn, yArray);

					// Same three-way choice as above, keyed on cnt, the plotted count, rather than
					// validCnt.
					if ( test_On_SW && (cnt <= 50)) {
						test_to_Run = 1;
						test_Stat = GOF.calc_Shapiro_Wilk_Critical( cnt, cc );
						exact_Crit = GOF.calc_Shapiro_Wilk_Test(cnt, yArray);

						sw_Test = "Shapiro-Wilk Test";
						test_Value = "Exact Test Statistic = " + SForm.get_Format_F3_String( exact_Crit );
                        if (double.IsNaN(exact_Crit) || double.IsNaN(test_Stat))
                            test_Comment = "";
                        else if (exact_Crit >= test_Stat)
                            test_Comment = "Data Appear Lognormal";
                        else
                            test_Comment = "Data Not Lognormal";
                        conf_Level = 1.0 - cc;
                        crit_Value = "Critical Value(" + conf_Level.ToString("F2") + ") = " + SForm.get_Format_F3_String( test_Stat );

                        // As in the uncensored branch, this overwrites exact_Crit only after the
                        // exact-test strings have used it.
                        GOF.Derive_Shapiro_Wilk( cnt, yArray, out exact_Crit, out p_Val);
                    }
                    else if (test_On_SW && (cnt < 2001)) {
                        test_to_Run = 2;
                        sw_Test = "Shapiro-Wilk Test";
                        GOF.Derive_Shapiro_Wilk(cnt, yArray, out exact_Crit, out p_Val);
                        test_Value = "Approx. Test Value = " + SForm.get_Format_F3_String( exact_Crit );
                        crit_Value = "p-Value = " + SForm.get_Format_F3_String( p_Val );
                        test_Comment = "";
                    } else {                     // use Lilie
                        test_to_Run = 3;
                        test_Stat = GOF.calc_Lilliefors_Critical(cnt, cc);
                        exact_Crit = GOF.calc_Lilliefors_Test(cnt, yArray);
						sw_Test = "Lilliefors Test";
						test_Value = "Test Statistic = " + SForm.get_Format_F3_String( exact_Crit );
						if (double.IsNaN(exact_Crit) || double.IsNaN(test_Stat))
							test_Comment = "";
						else if (test_Stat >= exact_Crit)
							test_Comment = "Data Appear Lognormal";
						else
							test_Comment = "Data Not Lognormal";
						conf_Level = 1.0 - cc;
						crit_Value = "Critical Value(" + conf_Level.ToString("F2") + ") = " + SForm.get_Format_F3_String( test_Stat );
					}

					data_Cnt_Str = "N = " + cnt;
					// Points not plotted are counted as ND. validCnt 20 with cnt 12 gives nd_cnt 8
					// and pctND 40, shown as Percent NDs = 40%.
					nd_cnt = validCnt - cnt;
					pctND = (100.0 * nd_cnt)/validCnt;
					num_Nds_Str = "Number treated as ND = " + nd_cnt;
					pct_Nds_Str = "Percent NDs = " + pctND.ToString( "F0" ) + "%";
					mean_Str = "Mean = " + mn.ToString( "F4" );
					sd_Str = "Sd = " + sd.ToString( "F4" );
					sl_Str = "Slope = " + slope.ToString( "F4" );
					intcpt_Str = "Intercept = " + intercept.ToString( "F4" );
					corr_Str = "Correlation, R = " + r.ToString( "F4" );

					// The censored legend puts the total count, ND count, Max DL, plotted count
					// and percent ND ahead of the fit lines. When pctND is 50 or more, or validCnt
					// is 9 or less, one extra last line reads Distribution Test Suspect. For test
					// 1, 40% ND with 20 values gives 16 lines, and 60% gives 17.
					switch ( test_to_Run ) {
						case 1:
							if ((pctND < 50) && (validCnt > 9))
								legendArray = new string[16];
							else {
								legendArray = new string[17];
								legendArray[16] = "Distribution Test Suspect";
							}
							legendArray[0] = "Total Number of Data = " + validCnt;
							legendArray[1] = num_Nds_Str;
							legendArray[2] = "Max DL = " + SForm.get_String( false, maxND ).Trim();
							legendArray[3] = data_Cnt_Str;
							legendArray[4] = pct_Nds_Str;
							// Numbers in this layout use SForm.get_String rather than the F4
							// strings built above.
							legendArray[5] = "Mean = " + SForm.get_String( false, mn ).Trim();
							legendArray[6] = "Sd = " + SForm.get_String( false, sd ).Trim();
							legendArray[7] = "Slope = " + SForm.get_String( false, slope ).Trim();
							legendArray[8] = "Intercept = " + SForm.get_String( false, intercept ).Trim();
							legendArray[9] = "Correlation, R = " + SForm.get_String( false, r ).Trim();
							legendArray[10] = sw_Test;
							legendArray[11] = test_Value;
							legendArray[12] = crit_Value;
							legendArray[13] = test_Comment;
							legendArray[14] = "Approx. Test Value = " + SForm.get_Format_F3_String( exact_Crit );
							legendArray[15] = "p-Value = " + SForm.get_String( false, p_Val ).Trim();
							break;

						case 2:
							// Approximate-test layout: 13 lines, or 14 with the suspect warning,
							// and no verdict line.
							if ((pctND < 50) && (validCnt > 9))
								legendArray = new string[13];
							else {
								legendArray = new string[14];
								legendArray[13] = "Distribution Test Suspect";
							}
							legendArray[0] = "Total Number of Data = " + validCnt;
							legendArray[1] = num_Nds_Str;
							legendArray[2] = "Max DL = " + SForm.get_String( false, maxND ).Trim();
							legendArray[3] = data_Cnt_Str;
							legendArray[4] = pct_Nds_Str;
							legendArray[5] = "Mean = " + SForm.get_String( false, mn ).Trim();
							legendArray[6] = "Sd = " + SForm.get_String( false, sd ).Trim();
							legendArray[7] = "Slope = " + SForm.get_String( false, slope ).Trim();
							legendArray[8] = "Intercept = " + SForm.get_String( false, intercept ).Trim();
							legendArray[9] = "Correlation, R = " + SForm.get_String( false, r ).Trim();
							legendArray[10] = sw_Test;
							legendArray[11] = test_Value;
							legendArray[12] = crit_Value;
							break;

						case 3:
							// Lilliefors layout: 14 lines, or 15 with the suspect warning.
							if ((pctND < 50) && (validCnt > 9))
								legendArray = new string[14];
							else {
								legendArray = new string[15];
								legendArray[14] = "Distribution Test Suspect";
							}
							legendArray[0] = "Total Number of Data = " + validCnt;
							legendArray[1] = num_Nds_Str;
							legendArray[2] = "Max DL = " + SForm.get_String( false, maxND ).Trim();
							legendArray[3] = data_Cnt_Str;
							legendArray[4] = pct_Nds_Str;
							legendArray[5] = "Mean = " + SForm.get_String( false, mn ).Trim();
							legendArray[6] = "Sd = " + SForm.get_String( false, sd ).Trim();
							legendArray[7] = "Slope = " + SForm.get_String( false, slope ).Trim();
							legendArray[8] = "Intercept = " + SForm.get_String( false, intercept ).Trim();
							legendArray[9] = "Correlation, R = " + SForm.get_String( false, r ).Trim();
							legendArray[10] = sw_Test;
							legendArray[11] = test_Value;
							legendArray[12] = crit_Value;
							legendArray[13] = test_Comment;
							break;
						default:
							legendArray = null;
							break;
					}


				}
				else {
					// Nondetects are present, but the data cannot be log-transformed or cannot
					// form a censored log Q-Q plot; the arrays and legend are null.
					xArray = null;
					yArray = null;
                    minimum_quantile = 0.0;

                    nd_cnt = 0.0;
                    pctND = 0.0;

                    data_Cnt_Str = "N/A";
                    num_Nds_Str = "N/A";
                    pct_Nds_Str = "N/A";
                    corr_Str = "N/A";
                    intcpt_Str = "N/A";
                    sl_Str = "N/A";
                    mean_Str = "N/A";
                    sd_Str = "N/A";

                    sw_Test = "N/A";
                    test_Value = "N/A";
                    crit_Value = "N/A";
                    test_Comment = "N/A";

                    legendArray = null;
				}
			}
		}


		/// <summary>
		/// Fills in nondetects with log-ROS estimates and tests the whole estimated set for
		/// normality. It returns normal Q-Q points, the ROS element array for the plot and a
		/// legend. The test choice matches the lognormal method: exact Shapiro-Wilk up to 50,
		/// approximate below 2001, and Lilliefors otherwise.
		/// </summary>
		public void menuGOF_WND_LROS_Normal(	double[] dataArray,
												double[] detectArray,
												VarValTable varValTable,
			out double[] xArray, out double[] yArray, out double[] dxyArray, out string[] legendArray)
												
		{
			double          cc;
			bool            test_On_SW;

			test_On_SW  = (bool)   varValTable[ VAR.b_GOF_WND_LROS_NORMAL_SW_TEST ];
			cc = (double) varValTable[ VAR.d_GOF_WND_LROS_NORMAL_CC ];

			double[]        scoutDataArray = null;
			double[]        scoutDetectArray = null;
			int             dataCnt;
			int             validCnt;
			double          maxND;
			double[]        rosEst = null;
			int             test_to_Run = 0;

			double          mn;
			double          sd;
			double          slope;
			double          intercept;
			double          r;

			double          test_Stat = 0;
			double          exact_Crit = double.NaN;
			double          p_Val = double.NaN;

			String          sw_Test;
			String          test_Value;
			String          crit_Value;
			String          test_Comment;

			double          conf_Level;

            dataCnt         = PStat.calc_Number_Observations( dataArray );
            scoutDataArray  = PStat.get_Scout_Fix_Data_Array( dataCnt, dataArray, detectArray );             // fix diffs half-n-half
            scoutDetectArray = PStat.get_Scout_Fix_Detect_Array( dataCnt, dataArray, detectArray );
			validCnt        = PStat.calc_Number_Observations( scoutDataArray );
            maxND           = NDStat.calc_Maximum_Nondetect( validCnt, scoutDataArray, scoutDetectArray );

            #region default array setting
            legendArray = null;
            #endregion default array setting

            // rosEst stays null for invalid or non-log-transformable data, which leads to the
            // empty result at the end.
            if ( Test.Not_Valid_Data_With_NDS( validCnt, scoutDataArray, scoutDetectArray ) ) {
                rosEst = null;
                dxyArray = null;
            } else if ( Test.is_Log_Transformable( validCnt, scoutDataArray ) ) { 
                // ROS returns the estimates and a companion element array; the second is handed
                // back to the caller as dxyArray.
                rosEst = ROS.get_ROS_Log_Estimated_Array( validCnt, scoutDataArray, scoutDetectArray );
                dxyArray = ROS.get_ROS_Log_Estimated_Elements( validCnt, scoutDataArray, scoutDetectArray );
            }
            else {
				rosEst = null;
				dxyArray = null;
			}

			if ( rosEst != null ) {
				// Both arrays are passed to dualsort over indices 0 to validCnt-1 together, before
				// the Q-Q arrays are built from rosEst.
				Sort.dualsort( 0, validCnt-1, rosEst, dxyArray );

				// Every statistic and test below uses rosEst, not the raw data or their logs.
				mn = GStat.calc_Mean( validCnt, rosEst );
				sd = GStat.calc_Standard_Deviation( validCnt, mn, rosEst );

				xArray = GOF.get_Full_QQ_Normal_X_Array( validCnt );
				yArray = GOF.get_Full_QQ_Normal_Y_Array( validCnt, rosEst );

				slope     = GOF.calc_Raw_QQ_Slope( validCnt, yArray );
				intercept = GOF.calc_Raw_QQ_Intercept( validCnt, yArray );
				r         = GOF.calc_Raw_QQ_Correlation_Coefficient( validCnt, yArray );

				if ( test_On_SW && (validCnt <= 50)) {
					test_to_Run = 1;
					sw_Test = "Shapiro-Wilk Test";
					test_Stat    = GOF.calc_Shapiro_Wilk_Critical( validCnt, cc );
					exact_Crit = GOF.calc_Shapiro_Wilk_Test( validCnt, rosEst );
					
					test_Value = "Exact Test Value = " + SForm.get_Format_F3_String( exact_Crit );
					conf_Level = 1.0 - cc;

                    // A NaN critical value is shown as N/A, and the level is then printed to three
                    // decimals, for example 0.950 instead of 0.95.
                    if (double.IsNaN(test_Stat))
                    {
                        crit_Value = "Critical Val(" + conf_Level.ToString("F3") + ") = N/A";
                    }
                    else
                    {
                        crit_Value = "Critical Val(" + conf_Level.ToString("F2") + ") = " + SForm.get_Format_F3_String( test_Stat );
                    }

                    if (double.IsNaN(exact_Crit) || double.IsNaN(test_Stat))
                    {
                        test_Comment = "";
                    }
                    else if (exact_Crit >= test_Stat)
                    {
                        test_Comment = "Data Appear Normal";
                    }
                    else
                    {
                        test_Comment = "Data Not Normal";
                    }

                    // Runs after the exact strings are built and overwrites exact_Crit with the
                    // approximate statistic used in the last two legend lines.
                    GOF.Derive_Shapiro_Wilk(validCnt, rosEst, out exact_Crit, out p_Val);
				} else if (test_On_SW && (validCnt < 2001)) {
					test_to_Run = 2;
					sw_Test = "Shapiro-Wilk Test";
					GOF.Derive_Shapiro_Wilk(validCnt, rosEst, out exact_Crit, out p_Val);
					test_Value = "Approx. Test Value = " + SForm.get_Format_F3_String( exact_Crit );
					crit_Value = "p-Value = " + SForm.get_Format_F3_String( p_Val );
					test_Comment = "";
				} else {
					// Lilliefors passes the data when critical ≥ statistic, the reverse of the
					// Shapiro-Wilk rule above.
					test_to_Run = 3;
					sw_Test = "Lilliefors Test";
					test_Stat = GOF.calc_Lilliefors_Critical( validCnt, cc );
					exact_Crit = GOF.calc_Lilliefors_Test( validCnt, rosEst );

					test_Value = "Test Value = " + SForm.get_Format_F3_String( exact_Crit );
					conf_Level = 1.0 - cc;
                    if (double.IsNaN(test_Stat))
                        crit_Value = "Critical Val(" + conf_Level.ToString("F3") + ") = N/A";
                    else
                        crit_Value = "Critical Val(" + conf_Level.ToString("F2") + ") = " + SForm.get_Format_F3_String( test_Stat );
                    if ( double.IsNaN( exact_Crit ) || double.IsNaN( test_Stat ) )
                        test_Comment = "";
                    else if ( test_Stat >= exact_Crit )
                        test_Comment = "Data Appear Normal";
                    else
                        test_Comment = "Data Not Normal";
                }
				
				// Legend lines: 12 for the exact test, 9 for the approximate test and 10 for
				// Lilliefors. Each starts with n, mean, sd, slope, intercept and R.
				switch ( test_to_Run ) {
					case 1:
						legendArray = new string[12] { 
																	 "n = " + validCnt,
																	 "Mean = " + SForm.get_String( false, mn ).Trim(),
																	 "Sd = " + SForm.get_String( false, sd ).Trim(),
																	 "Slope = " + SForm.get_String( false, slope ).Trim(),
																	 "Intercept = " + SForm.get_String( false, intercept ).Trim(),
																	 "Correlation, R = " + SForm.get_String( false, r ).Trim(),
																	 sw_Test,
																	 test_Value,
																	 crit_Value,
																	 test_Comment,
																	 "Approx. Test Value = " + SForm.get_Format_F3_String( exact_Crit ),
																	 "p-Value = " + SForm.get_String( false, p_Val ).Trim()
																 };
						break;

					case 2:
						legendArray = new string[9] { 
																	"n = " + validCnt,
																	"Mean = " + SForm.get_String( false, mn ).Trim(),
																	"Sd = " + SForm.get_String( false, sd ).Trim(),
																	"Slope = " + SForm.get_String( false, slope ).Trim(),
																	"Intercept = " + SForm.get_String( false, intercept ).Trim(),
																	"Correlation, R = " + SForm.get_String( false, r ).Trim(),
																	sw_Test,
																	test_Value,
																	crit_Value
																 };
						break;

					case 3:
						legendArray = new string[10] { 
																	 "n = " + validCnt,
																	 "Mean = " + SForm.get_String( false, mn ).Trim(),
																	 "Sd = " + SForm.get_String( false, sd ).Trim(),
																	 "Slope = " + SForm.get_String( false, slope ).Trim(),
																	 "Intercept = " + SForm.get_String( false, intercept ).Trim(),
																	 "Correlation, R = " + SForm.get_String( false, r ).Trim(),
																	 sw_Test,
																	 test_Value,
																	 crit_Value,
																	 test_Comment
																 };
						break;
					default:
						legendArray = null;
						break;
				}
			}
			else {
				// Unusable data returns empty rather than null plot arrays; dxyArray was already
				// set to null above.
				xArray = new double[0];
				yArray = new double[0];
				legendArray = null;
			}
		}		

		/// <summary>
		/// Applies the same log-ROS step as the normal method, then fits a gamma Q-Q plot to the
		/// estimates. It runs Anderson-Darling or Kolmogorov-Smirnov depending on the option, with
		/// critical values that depend on the shape estimate kHat.
		/// </summary>
		public void menuGOF_WND_LROS_Gamma(	double[] dataArray,
											double[] detectArray,
											VarValTable varValTable,
			out double[] xArray, out double[] yArray, out double[] dxyArray, out string[] legendArray)
		
		{
			double          cc = (double) varValTable[ VAR.d_GOF_WND_LROS_GAMMA_CC ];
			bool            ad_Test;
			double[]        scoutRawFixDataArray;
            double[]        scoutRawFixDetectArray;
			double[]        rosEst;
			int             validCnt;
			int             dataCnt;

			// True selects Anderson-Darling and false selects Kolmogorov-Smirnov; sample size
			// plays no part in the choice here.
			ad_Test     = (bool)   varValTable[ VAR.b_GOF_WND_LROS_GAMMA_AD_TEST ];
			
			dataCnt = PStat.calc_Number_Observations( dataArray );
			scoutRawFixDataArray = PStat.get_Scout_Fix_Data_Array( dataCnt, dataArray, detectArray );
			scoutRawFixDetectArray = PStat.get_Scout_Fix_Detect_Array( dataCnt, dataArray, detectArray );
			validCnt = PStat.calc_Number_Observations( scoutRawFixDataArray );

			if ( Test.Not_Valid_Data_With_NDS( validCnt, scoutRawFixDataArray, scoutRawFixDetectArray ) ) {
                rosEst = null;
                dxyArray = null;
            }
            else if ( Test.is_Log_Transformable( validCnt, scoutRawFixDataArray ) ) { 
                rosEst = ROS.get_ROS_Log_Estimated_Array( validCnt, scoutRawFixDataArray, scoutRawFixDetectArray );
                dxyArray = ROS.get_ROS_Log_Estimated_Elements( validCnt, scoutRawFixDataArray, scoutRawFixDetectArray );
            }
            else {
				rosEst = null;
				dxyArray = null;
			}

			if ( rosEst != null ) {
				// As in the normal method, both arrays are passed to dualsort together before any
				// gamma statistic is computed.
				Sort.dualsort( 0, validCnt-1, rosEst, dxyArray );

				double			mn;
				double			slope;
				double			intercept;
				double			r;
				double			crit_AD;
				double			A_Sq;
				double			kHat;
				double			kStar;
				double			conf_Level;
				string			testName;
				string			ad_KS_Test;
				string			crit_Str;
				string			testComment;

				mn			= GStat.calc_Mean( validCnt, rosEst );
				// The gamma x quantiles need the estimates themselves, unlike the normal and
				// lognormal x arrays, which take only the count.
				xArray		= GOF.get_Full_QQ_Gamma_X_Array( validCnt, rosEst );
				yArray		= GOF.get_Full_QQ_Gamma_Y_Array( validCnt, rosEst );
				slope		= GOF.calc_Gamma_QQ_Slope( validCnt, yArray );
				intercept	= GOF.calc_Gamma_QQ_Intercept( validCnt, yArray );
				r			= GOF.calc_Gamma_QQ_Correlation_Coefficient( validCnt, yArray );
				// kHat is estimated from yArray and kStar from kHat. kHat feeds the critical
				// value, while only kStar appears in the legend.
				kHat		= GAM.calc_K_Hat( validCnt, yArray );
				kStar		= GAM.calc_K_Star( validCnt, kHat );
				
				if ( ad_Test ) {
					crit_AD	= GOF.calc_Anderson_Darling_Critical_Value( validCnt, cc, kHat );
					A_Sq	= GOF.calc_Anderson_Darling_A_Square_Value( validCnt, yArray );
					testName = "Anderson-Darling Test";
					ad_KS_Test = "Test Statistic = " + A_Sq.ToString("F3");
				}
				else {
					// A_Sq holds the D statistic on this path, so the shared string and comparison
					// below serve both tests.
					crit_AD	= GOF.calc_Kolmogorov_Smirnov_Critical_Value( validCnt, cc, kHat );
					A_Sq	= GOF.calc_Kolmogorov_Smirnov_D_Value( validCnt, yArray );
					testName = "Kolmogorov-Smirnov Test";
					ad_KS_Test = "Test Statistic = " + A_Sq.ToString("F3");
				}

				conf_Level = 1.0 - cc;
				
				// crit_AD is formatted without a NaN check, so a NaN critical value prints as the
				// culture's NaN text.
				crit_Str = "Critical Value(" + conf_Level.ToString("F2") + ") = " + crit_AD.ToString("F3");
				
                // Both tests reject on large statistics, and gamma is accepted only when the
                // statistic is strictly below the critical value. For example, 0.61 against 0.75
                // passes, and a tie fails.
                if (double.IsNaN(A_Sq) || double.IsNaN(crit_AD))
                    testComment = "";
				else if ( A_Sq < crit_AD )
					testComment = "Data appear Gamma Distributed";
				else
					testComment = "Data not Gamma Distributed";

				// Ten lines in fixed order, showing N and k star where the normal method shows n
				// and Sd.
				legendArray = new string[10] {	"N = " + validCnt,
																"Mean = " + mn.ToString( "F4" ),
																"k star = " + kStar.ToString( "F4" ),
																"Slope = " + slope.ToString( "F4" ),
																"Intercept = " + intercept.ToString( "F4" ),
																"Correlation, R = " + r.ToString( "F4" ),
																testName,
																ad_KS_Test,
																crit_Str,
																testComment
															};
			}	
			else {
				// As in the normal method, unusable data gives empty plot arrays and a null
				// dxyArray and legend.
				xArray = new double[0];
				yArray = new double[0];
				
				string		testComment = "N/A";
				string		ad_KS_Test = "N/A";
				string		testName = "N/A";

				dxyArray = null;
				legendArray = null;
			}
		}
    }
}
