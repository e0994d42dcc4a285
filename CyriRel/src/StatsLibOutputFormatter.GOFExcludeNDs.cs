/*
 * Builds the data for goodness-of-fit Q-Q plots, with or without non-detects (NDs). There is one
 * method for the normal distribution and one for the gamma distribution. Each reads its settings
 * from the VarValTable and normalises the data and detect arrays through PStat. It then picks a
 * full-data path, a censored path (only the detects are plotted and tested) or a not-available
 * path. It returns the plot coordinates, a minimum quantile and a legend of formatted text lines.
 * The normal method returns a null legend when no plot can be made. The gamma method always builds
 * a 14- or 15-line legend, using "N/A" text where needed.
 */
namespace CyriRel
{	
	using System;
	
	using ScoutLib;

	public partial class StatsLibOutputFormatter
	{

		// ---------------------------------------------------------------------------------------
		public void menuGOF_WND_Normal (double[] dataArray,
										double[] detectArray,
										VarValTable varValTable,
										out double[] xArray,
										out double[] yArray,
										out string[] legendArray,
										out double minimum_quantile)
			// ---------------------------------------------------------------------------------------
		{
			// Normal Q-Q plot with a normality test. With no NDs and more than two values it tests
			// all the data. Otherwise it tests only the detected values, if a censored plot is
			// possible. The test, and so the legend layout, depends on sw_Test and the sample
			// size.
			bool sw_Test;
			double cc;
			int numObs;		// Number of observations in the data array.
			int ndCount;	// Number of non-detect observations in the data array.
			int groupCount;
			int numOfND;
			int obs;
			// Selects the legend layout further down. The value is 1 after the exact Shapiro-Wilk
			// branch, 2 after the approximate Shapiro-Wilk branch and 3 after the Lilliefors
			// branch.
			int gofStatTestSw = 0;
			double testStat = Double.NaN;
			double p_Value = Double.NaN;
			double mean;
			double std;
			double maximumND;
			double[] dataArray_Fixed;
			double[] detectArray_Fixed;
			double numOfND_F;
			string testStatNum;
			string title, testPVal, criticalVal;
			double crit95;
			// Stays NaN unless the exact Shapiro-Wilk branch runs. That branch fills it from
			// Derive_Shapiro_Wilk, and legend layout 1 prints it as the extra "Approx. Test Value"
			// row.
			double anD = Double.NaN;
			double crit25, p_Val;
			string nString;
			string ndString;
			string ndStringPct; 
			double slope;
			double intercept;
			double correlationCoefficient;
			double[] detectedArray;

			cc = (double)varValTable[VAR.d_GOF_WND_NORMAL_CC];
			sw_Test = (bool)varValTable[VAR.b_GOF_WND_NORMAL_SW_TEST];

			numObs = PStat.calc_Number_Observations (dataArray);
			// From here on, every count and statistic uses the fixed arrays and their count,
			// groupCount, not the caller's arrays.
			dataArray_Fixed = PStat.get_Scout_Fix_Data_Array (numObs, dataArray, detectArray);
			detectArray_Fixed = PStat.get_Scout_Fix_Detect_Array (numObs, dataArray, detectArray);

			groupCount = PStat.calc_Number_Observations (dataArray_Fixed);
			ndCount = NDStat.get_Nondetect_Count (groupCount, detectArray_Fixed);
			// Gives a maximum detection limit only when at least one ND exists. Otherwise NaN goes
			// into the "Max DL" legend row.
			if (ndCount > 0)
				maximumND = NDStat.calc_Maximum_Nondetect (groupCount, dataArray_Fixed, detectArray_Fixed);
			else
				maximumND = double.NaN;

			// Starts as null so the early return below hands back no legend.
			legendArray = null;

			// Invalid data ends the call here with null arrays, a null legend and a minimum
			// quantile of 0.
			if (Test.Not_Valid_Data_With_NDS (groupCount, dataArray_Fixed, detectArray_Fixed))
			{
				xArray = null;
				yArray = null;
				minimum_quantile = 0.0;
				numOfND_F = 0.0;
				nString = ndString = "N/A";
				testStatNum = "N/A";
				testPVal = testStatNum;
				criticalVal = testStatNum;
				title = testStatNum;
				ndStringPct = testStatNum;
				return;
			}


			// Only data with no NDs and at least three values take this path. ND-free data with
			// two or fewer values falls through to the censored check below.
			if (groupCount > 2 && ndCount == 0)
			{
				xArray = GOF.get_Full_QQ_Normal_X_Array (groupCount);
				yArray = GOF.get_Full_QQ_Normal_Y_Array (groupCount, dataArray_Fixed);

				mean = GStat.calc_Mean (groupCount, dataArray_Fixed);
				std = GStat.calc_Standard_Deviation (groupCount, mean, dataArray_Fixed);
				// Slope, intercept and correlation are computed from the Y array alone, with the
				// count.
				slope = GOF.calc_Raw_QQ_Slope (groupCount, yArray);
				intercept = GOF.calc_Raw_QQ_Intercept (groupCount, yArray);
				correlationCoefficient = GOF.calc_Raw_QQ_Correlation_Coefficient (groupCount,
																				  yArray);
				// The minimum quantile here is the smallest data value.
				minimum_quantile = GStat.calc_Minimum (groupCount, dataArray_Fixed);

				// With sw_Test set, n ≤ 50 gets the exact Shapiro-Wilk test and 51 to 2000 gets
				// the approximate one. Larger n, or sw_Test off at any n, gets Lilliefors.
				// Example: n = 120 with sw_Test on gives layout 2, and n = 2001 gives layout 3.
				if (sw_Test == true && groupCount <= 50)
				{
					gofStatTestSw = 1;
					title = "Shapiro-Wilk Test";
					crit95 = GOF.calc_Shapiro_Wilk_Critical (groupCount, cc);
					testStat = GOF.calc_Shapiro_Wilk_Test (groupCount, dataArray_Fixed);
					testStatNum = "Exact Test Value = " + SForm.get_Format_F3_String (testStat);
					// The label shows 1 - cc, so cc = 0.95 is shown as "Critical Val(0.05)". When
					// the critical value is NaN, the F3 format gives "Critical Val(0.050) = N/A"
					// instead.
					crit25 = 1.0 - cc;
					if (!Double.IsNaN(crit95))
						criticalVal = "Critical Val(" + crit25.ToString ("F2") + ") = " + SForm.get_Format_F3_String (crit95);
					else
						criticalVal = "Critical Val(" + crit25.ToString ("F3") + ") = N/A";
					// Normal is accepted when the statistic is at least the critical value. If
					// either value is NaN, the verdict line is left empty.
					if (!Double.IsNaN(testStat) && !Double.IsNaN(crit95))
					{
						if (testStat >= crit95)
							testPVal = "Data Appear Normal";
						else
							testPVal = "Data Not Normal";
					}
					else
						testPVal = "";

                    // Runs after the exact verdict and adds the approximate statistic (anD) and
                    // p-value, which layout 1 prints in its last two rows.
                    GOF.Derive_Shapiro_Wilk(groupCount, dataArray_Fixed, out anD, out p_Value);
				}
				else if (sw_Test == true && groupCount < 2001)
				{
					gofStatTestSw = 2;
					title = "Shapiro-Wilk Test";
					// The approximate branch prints a p-value in place of a critical value and
					// gives no verdict, so testPVal is empty.
					GOF.Derive_Shapiro_Wilk (groupCount,
											 dataArray_Fixed,
											 out testStat,
											 out p_Value);
					testStatNum = "Approx. Test Value = " + SForm.get_Format_F3_String (testStat);
					criticalVal = "p-Value = " + SForm.get_Format_F3_String (p_Value);
					testPVal = "";
				}
				else
				{
					gofStatTestSw = 3;
					title = "Lilliefors Test";
					crit95 = GOF.calc_Lilliefors_Critical (groupCount, cc);
					testStat = GOF.calc_Lilliefors_Test (groupCount,
														 dataArray_Fixed);
					testStatNum = "Test Value = " + SForm.get_Format_F3_String (testStat);
					crit25 = 1.0 - cc;
					if (!Double.IsNaN(crit95))
						criticalVal = "Critical Val(" + crit25.ToString ("F2") + ") = " + SForm.get_Format_F3_String (crit95);
					else
						criticalVal = "Critical Val(" + crit25.ToString ("F3") + ") = N/A";
					if (!Double.IsNaN(testStat) && !Double.IsNaN(crit95))
					{
						// Lilliefors uses the opposite direction from Shapiro-Wilk: the data count
						// as normal when the statistic does not exceed the critical value.
						if (crit95 >= testStat)
							testPVal = "Data Appear Normal";
						else
							testPVal = "Data Not Normal";
					}
					else
						testPVal = "";
				}

				// The three layouts have 12, 9 and 10 rows and share their first nine rows. Layout
				// 1 adds the verdict and the approximate Shapiro-Wilk rows, and layout 3 adds only
				// the verdict.
				switch (gofStatTestSw)
				{
					case 1:
						legendArray = new string[12];
						legendArray[0] = "n = " + groupCount.ToString ();
						legendArray[1] = "Mean = " + SForm.get_String (false, mean).Trim ();
						legendArray[2] = "Sd = " + SForm.get_String (false, std).Trim ();
						legendArray[3] = "Slope = " + SForm.get_String (false, slope).Trim ();
						legendArray[4] = "Intercept = " + SForm.get_String (false, intercept).Trim ();
						legendArray[5] = "Correlation, R = " + SForm.get_String (false, correlationCoefficient).Trim ();
						legendArray[6] = title;
						legendArray[7] = testStatNum;
						legendArray[8] = criticalVal;
						legendArray[9] = testPVal;
						legendArray[10] = "Approx. Test Value = " + SForm.get_Format_F3_String (anD);
						legendArray[11] = "p-Value = " + SForm.get_String (false, p_Value).Trim ();
						break;

					case 2:
						legendArray = new string[9];
						legendArray[0] = "n = " + groupCount.ToString ();
						legendArray[1] = "Mean = " + SForm.get_String (false, mean).Trim ();
						legendArray[2] = "Sd = " + SForm.get_String (false, std).Trim ();
						legendArray[3] = "Slope = " + SForm.get_String (false, slope).Trim ();
						legendArray[4] = "Intercept = " + SForm.get_String (false, intercept).Trim ();
						legendArray[5] = "Correlation, R = " + SForm.get_String (false, correlationCoefficient).Trim ();
						legendArray[6] = title;
						legendArray[7] = testStatNum;
						legendArray[8] = criticalVal;
						break;

					case 3:
						legendArray = new string[10];
						legendArray[0] = "n = " + groupCount.ToString ();
						legendArray[1] = "Mean = " + SForm.get_String (false, mean).Trim ();
						legendArray[2] = "Sd = " + SForm.get_String (false, std).Trim ();
						legendArray[3] = "Slope = " + SForm.get_String (false, slope).Trim ();
						legendArray[4] = "Intercept = " + SForm.get_String (false, intercept).Trim ();
						legendArray[5] = "Correlation, R = " + SForm.get_String (false, correlationCoefficient).Trim ();
						legendArray[6] = title;
						legendArray[7] = testStatNum;
						legendArray[8] = criticalVal;
						legendArray[9] = testPVal;
						break;

					default:
						legendArray = null;
						break;
				}
			}

			else if (Test.can_Plot_Censored_Normal_QQ (groupCount, dataArray_Fixed, detectArray_Fixed))
			{
				// Plot coordinates come from the censored Q-Q routines, which are given both the
				// values and the detect flags.
				xArray = GOF.get_WND_QQ_Normal_X_Array (groupCount,
														dataArray_Fixed,
														detectArray_Fixed);

				yArray = GOF.get_WND_QQ_Normal_Y_Array (groupCount,
														dataArray_Fixed,
														detectArray_Fixed);
				
				obs = PStat.calc_Number_Observations (xArray);
				
				// The minimum quantile is the negated last element of the X array, whose length is
				// counted just above.
				minimum_quantile = -xArray[obs - 1];


				// From here, obs is reused as the number of detected values. All the statistics
				// and test choices below use that count, not groupCount.
				detectedArray = NDStat.get_Detection_Array (groupCount,
														   dataArray_Fixed,
														   detectArray_Fixed);
				obs = PStat.calc_Number_Observations (detectedArray);
				// Orders the detected values in place over indices 0 to obs - 1 before they reach
				// the QQ fit and the tests.
				Sort.bobsort (detectedArray, 0, obs - 1);

				mean = GStat.calc_Mean (obs, detectedArray);
				std = GStat.calc_Standard_Deviation (obs, mean, detectedArray);
				slope = GOF.calc_Raw_QQ_Slope (obs, detectedArray);
				intercept = GOF.calc_Raw_QQ_Intercept (obs, detectedArray);
				correlationCoefficient = GOF.calc_Raw_QQ_Correlation_Coefficient (obs,
																			 detectedArray);
				// Uses the same thresholds as the full-data path (50 and 2000), but counted on
				// detects only.
				if (sw_Test == true && obs <= 50)
				{
					// p_Value holds the critical value here and is used for the verdict.
					// Derive_Shapiro_Wilk then overwrites it with the p-value shown in the legend,
					// so the verdict must stay before that call.
					p_Value = GOF.calc_Shapiro_Wilk_Critical (obs, cc);
					testStat = GOF.calc_Shapiro_Wilk_Test (obs, detectedArray);
					testStatNum = "Exact Test Value = " + SForm.get_Format_F3_String (testStat);
					crit25 = 1.0 - cc;
					if (!Double.IsNaN(p_Value))
						criticalVal = "Critical Val(" + crit25.ToString ("F2") + ") = " + SForm.get_Format_F3_String (p_Value);
					else
						criticalVal = "Critical Val(" + crit25.ToString ("F3") + ") = N/A";
					if (!Double.IsNaN(testStat) && !Double.IsNaN(p_Value))
					{
						if (testStat >= p_Value)
							testPVal = "Data Appear Normal";
						else
							testPVal = "Data Not Normal";
					}
					else
						testPVal = "";

                    GOF.Derive_Shapiro_Wilk(obs, detectedArray, out anD, out p_Value);
					gofStatTestSw = 1;
					title = "Shapiro-Wilk Test";
				}


				else if (sw_Test == true && obs < 2001)
				{
					GOF.Derive_Shapiro_Wilk (obs, detectedArray, out testStat, out p_Value);
					gofStatTestSw = 2;
					title = "Shapiro-Wilk Test";
					testStatNum = "Approx. Test Value = " + SForm.get_Format_F3_String (testStat);
					criticalVal = "p-Value = " + SForm.get_Format_F3_String (p_Value);
					testPVal = "";
				}
				else
				{
					gofStatTestSw = 3;
					title = "Lilliefors Test";
					// p_Val holds the Lilliefors critical value. The verdict uses the same
					// direction as the full-data Lilliefors branch.
					p_Val = GOF.calc_Lilliefors_Critical (obs, cc);
					testStat = GOF.calc_Lilliefors_Test (obs, detectedArray);
					testStatNum = "Test Value = " + SForm.get_Format_F3_String (testStat);
					crit25 = 1.0 - cc;
					if (!Double.IsNaN(p_Val))
						criticalVal = "Critical Val(" + crit25.ToString ("F2") + ") = " + SForm.get_Format_F3_String (p_Val);
					else
						criticalVal = "Critical Val(" + crit25.ToString ("F3") + ") = N/A";
					if (!Double.IsNaN(testStat) && !Double.IsNaN(p_Val))
					{
						if (p_Val >= testStat)
							testPVal = "Data Appear Normal";
						else
							testPVal = "Data Not Normal";
					}
					else
						testPVal = "";
				}

				// "N" in this legend counts only the detected values that were plotted and tested.
				nString = "N = " + obs.ToString ();
				
				// Every value that is not a detect is reported as ND. Example: 20 values with 15
				// detects give 5 NDs, and 100.0 * 5 / 20 = 25.0 is printed as "25%".
				numOfND = groupCount - obs;
				numOfND_F = 100.0 * numOfND / groupCount;
				ndStringPct = "Percent NDs = " + numOfND_F.ToString ("F0") + "%";
				ndString = "Number treated as ND = " + numOfND.ToString ();
				// The layouts have 16, 13 and 14 rows: the full-data rows plus the total count, ND
				// count, Max DL and percent. Each one gains a final "Distribution Test Suspect"
				// row when the rule below applies.
				switch (gofStatTestSw)
				{
					case 1:
						// The suspect row is added when NDs are 50% or more, or when there are 9
						// values or fewer. Example: 10 values with 5 NDs (50%) get the row, and 20
						// values with 4 NDs (20%) do not.
						if (numOfND_F < 50.0 && groupCount > 9)
							legendArray = new string[16];
						else
						{
							legendArray = new string[17];
							legendArray[16] = "Distribution Test Suspect";
						}
						legendArray[0] = "Total Number of Data = " + groupCount.ToString ();
						legendArray[1] = ndString;
						legendArray[2] = "Max DL = " + SForm.get_String (false, maximumND).Trim ();
						legendArray[3] = nString;
						legendArray[4] = ndStringPct;
						legendArray[5] = "Mean = " + SForm.get_String (false, mean).Trim ();
						legendArray[6] = "Sd = " + SForm.get_String (false, std).Trim ();
						legendArray[7] = "Slope = " + SForm.get_String (false, slope).Trim ();
						legendArray[8] = "Intercept = " + SForm.get_String (false, intercept).Trim ();
						legendArray[9] = "Correlation, R = " + SForm.get_String (false, correlationCoefficient).Trim ();
						legendArray[10] = title;
						legendArray[11] = testStatNum;
						legendArray[12] = criticalVal;
						legendArray[13] = testPVal;
						legendArray[14] = "Approx. Test Value = " + SForm.get_Format_F3_String (anD);
						legendArray[15] = "p-Value = " + SForm.get_String (false, p_Value).Trim ();
						break;

					case 2:
						if (numOfND_F < 50.0 && groupCount > 9)
							legendArray = new string[13];
						else
						{
							legendArray = new string[14];
							legendArray[13] = "Distribution Test Suspect";
						}
						legendArray[0] = "Total Number of Data = " + groupCount.ToString ();
						legendArray[1] = ndString;
						legendArray[2] = "Max DL = " + SForm.get_String (false, maximumND).Trim ();
						legendArray[3] = nString;
						legendArray[4] = ndStringPct;
						legendArray[5] = "Mean = " + SForm.get_String (false, mean).Trim ();
						legendArray[6] = "Sd = " + SForm.get_String (false, std).Trim ();
						legendArray[7] = "Slope = " + SForm.get_String (false, slope).Trim ();
						legendArray[8] = "Intercept = " + SForm.get_String (false, intercept).Trim ();
						legendArray[9] = "Correlation, R = " + SForm.get_String (false, correlationCoefficient).Trim ();
						legendArray[10] = title;
						legendArray[11] = testStatNum;
						legendArray[12] = criticalVal;
						break;

					case 3:
						if (numOfND_F < 50.0 && groupCount > 9)
							legendArray = new string[14];
						else
						{
							legendArray = new string[15];
							legendArray[14] = "Distribution Test Suspect";
						}
						legendArray[0] = "Total Number of Data = " + groupCount.ToString ();
						legendArray[1] = ndString;
						legendArray[2] = "Max DL = " + SForm.get_String (false, maximumND).Trim ();
						legendArray[3] = nString;
						legendArray[4] = ndStringPct;
						legendArray[5] = "Mean = " + SForm.get_String (false, mean).Trim ();
						legendArray[6] = "Sd = " + SForm.get_String (false, std).Trim ();
						legendArray[7] = "Slope = " + SForm.get_String (false, slope).Trim ();
						legendArray[8] = "Intercept = " + SForm.get_String (false, intercept).Trim ();
						legendArray[9] = "Correlation, R = " + SForm.get_String (false, correlationCoefficient).Trim ();
						legendArray[10] = title;
						legendArray[11] = testStatNum;
						legendArray[12] = criticalVal;
						legendArray[13] = testPVal;

						break;
					default:
						legendArray = null;
						break;
				}
			}
			else
			{
				// No censored plot is possible, so all outputs are empty or null. The caller gets
				// no legend, just as on the invalid-data path.
				xArray = null;
				yArray = null;
				numOfND_F = 100.0;
				minimum_quantile = 0.0;
				nString = ndString = ndStringPct = "N/A";
				testStatNum = "N/A";
				title = testStatNum;				
				testPVal = testStatNum;
				criticalVal = testStatNum;

				legendArray = null;
			}
		}

		// ---------------------------------------------------------------------
		public void menuGOF_WND_Gamma (double[] dataArray,
									   double[] detectArray,
									   VarValTable varValTable,
									   out double[] xArray,
									   out double[] yArray,
									   out string[] legendArray,
									   out double minimum_quantile)
			// ---------------------------------------------------------------------
		{
			// Gamma Q-Q plot with an Anderson-Darling or Kolmogorov-Smirnov test. Unlike the
			// normal method, it never returns early. Every path, including the invalid one, falls
			// through to the shared legend builder at the end.
			bool sw_Test;
			double cc;
			int numObs;		// Number of observations in the (dataArray, detectArray).
			int ndCount;	// Number of non-detects in the (dataArray, detectArray).
			int groupCount;
			int numOfND;
			int N;
			double maximumND;
			double[] dataArray_Fixed;
			double[] detectArray_Fixed;
			double numOfND_Q;
			double mean;
			double slope;
			double intercept;
			double correlationCoefficient;
			string titleStr, testStPVal;
			double k_hat, k_star;
			double cv;
			double cvN;
			string testPValue;
			double crit25;
			string nString;
			string ndString;
			string ndStringPct; 
			string kHat;
			string kStar;
			string testStatName;
			string titleStr1;
			string titleStr2;
			string titleStrMain;

			cc = (double)varValTable[VAR.d_GOF_WND_GAMMA_CC];
			// When true this flag selects Anderson-Darling; when false it selects
			// Kolmogorov-Smirnov.
			sw_Test = (bool)varValTable[VAR.b_GOF_WND_GAMMA_AD_TEST];

			numObs = PStat.calc_Number_Observations (dataArray);
			dataArray_Fixed = PStat.get_Scout_Fix_Data_Array (numObs, dataArray, detectArray);
			detectArray_Fixed = PStat.get_Scout_Fix_Detect_Array (numObs, dataArray, detectArray);

			groupCount = PStat.calc_Number_Observations (dataArray_Fixed);
			ndCount = NDStat.get_Nondetect_Count (groupCount, detectArray_Fixed);
			maximumND = NDStat.calc_Maximum_Nondetect (groupCount, dataArray_Fixed, detectArray_Fixed);

			// Replaces the value computed above: the maximum ND only when NDs exist, otherwise NaN
			// for the "Max DL" row.
			if (ndCount > 0)
				maximumND = NDStat.calc_Maximum_Nondetect (groupCount, dataArray_Fixed, detectArray_Fixed);
			else
				maximumND = double.NaN;
			
			// Invalid data fills every legend string with "N/A" and sets the ND percent to 0. A
			// legend is still built below.
			if (Test.Not_Valid_Data_With_NDS (groupCount,
											  dataArray_Fixed,
											  detectArray_Fixed))
			{
				xArray = null;
				yArray = null;
				minimum_quantile = 0.0;
				numOfND_Q = 0.0;
				nString = ndString = ndStringPct = testStatName = "N/A";
				titleStr = testStatName;
				kHat = kStar = titleStr;
				titleStr1 = titleStr2 = titleStr;
				testPValue = titleStr;
				testStPVal = titleStr;
				titleStrMain = titleStr;
			}
			else if (ndCount == 0)
			{
				xArray = GOF.get_Full_QQ_Gamma_X_Array (groupCount, dataArray_Fixed);
				yArray = GOF.get_Full_QQ_Gamma_Y_Array (groupCount, dataArray_Fixed);
				// The minimum quantile here is the smallest value of the X array, not of the data.
				minimum_quantile = GStat.calc_Minimum (groupCount, xArray);
				mean = GStat.calc_Mean (groupCount, dataArray_Fixed);
				slope = GOF.calc_Gamma_QQ_Slope (groupCount, yArray);
				intercept = GOF.calc_Gamma_QQ_Intercept (groupCount, yArray);
				correlationCoefficient = GOF.calc_Gamma_QQ_Correlation_Coefficient (groupCount,
																					yArray);
				// k_hat is estimated from the Y array, and k_star is derived from k_hat and the
				// count. The critical values below depend on k_hat.
				k_hat = GAM.calc_K_Hat (groupCount, yArray);
				k_star = GAM.calc_K_Star (groupCount, k_hat);
				if (sw_Test == true)
				{
					cv = GOF.calc_Anderson_Darling_Critical_Value (groupCount,
																	cc,
																	k_hat);
					cvN = GOF.calc_Anderson_Darling_A_Square_Value (groupCount,
																	yArray);
					testStatName = "Anderson-Darling Test";
					testStPVal = "Test Statistic = " + cvN.ToString ("F3");
				}
				else
				{
					cv = GOF.calc_Kolmogorov_Smirnov_Critical_Value (groupCount,
																	   cc,
																	   k_hat);
					cvN = GOF.calc_Kolmogorov_Smirnov_D_Value (groupCount,
																yArray);
					testStatName = "Kolmogorov-Smirnov Test";
					testStPVal = "Test Statistic = " + cvN.ToString ("F3");
				}
				crit25 = 1.0 - cc;
				testPValue = "Critical Value(" + crit25.ToString ("F2") +
							 ") = " + cv.ToString ("F3");
				// Gamma is accepted only when the statistic is strictly below the critical value.
				// If either value is NaN, the verdict line is empty.
				if (!Double.IsNaN(cv) && !double.IsNaN(cvN))
				{
					if (cvN < cv)
						titleStr = "Data appear Gamma Distributed";
					else
						titleStr = "Data not Gamma Distributed";
				}
				else
					titleStr = "";
				nString = "N = " + groupCount.ToString ();
				numOfND = 0;
				numOfND_Q = 0.0;
				ndString = "Number treated as ND = 0";
				ndStringPct = "Percent NDs = 0%";
				// The kHat string holds the mean text, and it fills legend row 5.
				kHat = "Mean = " + mean.ToString ("F4");
				kStar = "k star = " + k_star.ToString ("F4");
				titleStr1 = "Slope = " + slope.ToString ("F4");
				titleStr2 = "Intercept = " + intercept.ToString ("F4");
				titleStrMain = "Correlation, R = " + correlationCoefficient.ToString ("F4");
			}

			//  We assume at least one ND here.
			else if (Test.can_Plot_Censored_Gamma_QQ (groupCount,
													  dataArray_Fixed,
													   detectArray_Fixed))
			{
				xArray = GOF.get_WND_QQ_Gamma_X_Array (groupCount,
														dataArray_Fixed,
														detectArray_Fixed);
				yArray = GOF.get_WND_QQ_Gamma_Y_Array (groupCount,
														dataArray_Fixed,
														detectArray_Fixed);
				// In the censored path the minimum quantile is the first element of the X array.
				minimum_quantile = xArray[0];
				// N counts the values plotted, the detects. Fit statistics and k_star use N.
				N = PStat.calc_Number_Observations (yArray);

				// Slope, intercept, mean, k_hat and the tests all use N, the count of the Y array,
				// and not groupCount.
				slope = GOF.calc_Gamma_QQ_Slope (N, yArray);
				intercept = GOF.calc_Gamma_QQ_Intercept (N, yArray);
				correlationCoefficient = GOF.calc_Gamma_QQ_Correlation_Coefficient (N, yArray);
				mean = GStat.calc_Mean (N, yArray);
				k_hat = GAM.calc_K_Hat (N, yArray);
				k_star = GAM.calc_K_Star (N, k_hat);
				if (sw_Test == true)
				{
					testStatName = "Anderson-Darling Test";
					cv = GOF.calc_Anderson_Darling_Critical_Value (N,
																cc,
																k_hat);
					cvN = GOF.calc_Anderson_Darling_A_Square_Value (N,
																	yArray);
					testStPVal = "Test Statistic = " + cvN.ToString ("F3");
				}
				else
				{
					testStatName = "Kolmogorov-Smirnov Test";
					cv = GOF.calc_Kolmogorov_Smirnov_Critical_Value (N,
																	cc,
																	k_hat);
					cvN = GOF.calc_Kolmogorov_Smirnov_D_Value (N,
																yArray);
					testStPVal = "Test Statistic = " + cvN.ToString ("F3");

				}
				if (!Double.IsNaN(cv) && !Double.IsNaN(cvN))
				{
					if (cvN < cv)
						titleStr = "Data appear Gamma Distributed";
					else
						titleStr = "Data not Gamma Distributed";
				}
				else
					titleStr = "";
				crit25 = 1.0 - cc;
				testPValue = "Critical Value(" + crit25.ToString ("F2") +
							 ") = " + cv.ToString ("F3");
				nString = "N = " + N.ToString ();
				// Every fixed value that is not counted in N is reported as ND. Example:
				// groupCount 12 with N = 9 gives 3 NDs and 25%.
				numOfND = groupCount - N;
				numOfND_Q = 100.0 * numOfND / groupCount;
				ndString = "Number treated as ND = " + numOfND.ToString ();
				ndStringPct = "Percent NDs = " + numOfND_Q.ToString ("F0") + "%";
				kHat = "Mean = " + mean.ToString ("F4");
				kStar = "k star = " + k_star.ToString ("F4");
				titleStr1 = "Slope = " + slope.ToString ("F4");
				titleStr2 = "Intercept = " + intercept.ToString ("F4");
				titleStrMain = "Correlation, R = " + correlationCoefficient.ToString ("F4");
			}
			else
			{
				xArray = null;
				yArray = null;
				numOfND_Q = 0.0;
				minimum_quantile = 0.0;
				nString = ndString = ndStringPct = testStatName = "N/A";
				titleStr = testStatName;
				kHat = kStar = titleStr;
				titleStr1 = titleStr2 = titleStr;
				testPValue = titleStr;
				testStPVal = titleStr;
				titleStrMain = titleStr;
			}
			// Same suspect rule as the normal method. On the N/A paths the percent is 0, so only a
			// groupCount of 9 or fewer adds the "Distribution Test Suspect" row.
			if (numOfND_Q < 50.0 && groupCount > 9)
				legendArray = new string[14];
			else
			{
				legendArray = new string[15];
				legendArray[14] = "Distribution Test Suspect";
			}

			// The total here is numObs, counted before the fixing step. The ND count and percent
			// are based on groupCount.
			legendArray[0] = "Total Number of Data = " + numObs.ToString ();
			legendArray[1] = ndString;
			legendArray[2] = "Max DL = " + SForm.get_String (false, maximumND).Trim ();
			legendArray[3] = nString;
			legendArray[4] = ndStringPct;
			legendArray[5] = kHat;
			legendArray[6] = kStar;
			legendArray[7] = titleStr1;
			legendArray[8] = titleStr2;
			legendArray[9] = titleStrMain;
			legendArray[10] = testStatName;
			legendArray[11] = testStPVal;
			legendArray[12] = testPValue;
			legendArray[13] = titleStr;
		}
	}
}
