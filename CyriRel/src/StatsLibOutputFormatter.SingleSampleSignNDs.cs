/*
 * Runs a single-sample sign test on a dataset with non-detects and writes the summary statistics,
 * the test result and a conclusion through an IOutputFormatter. The body method reads its settings
 * from varValTable and cleans the raw values with their detect flags. It counts values below, at
 * and above the action level, then lets FORM_CODE pick which HT test value, critical value and
 * P-value calls are made. It prints a report whose single-column and two-column layout arrays are
 * changed as printing goes on. The header method prints the user-selected options block for the
 * Wilcoxon signed rank variant from its own varValTable keys.
 */
using System;
using System.Drawing;
using ScoutLib;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;

namespace CyriRel
{
	public partial class StatsLibOutputFormatter
	{
	    //*--------------------------------*
	    //*--------------------------------*
	    //* METHODS
	    //*--------------------------------*
	    //*--------------------------------*

	    //*-----------------------------------------------------------------*
	    //* SINGLE SAMPLE -  SIGN TEST FOR DATASETS WITH NON-DETECTS OUTPUT
	    //*-----------------------------------------------------------------*
	    public void menuHT_SS_WND_Sign_Body(double[] DataArray, double[] DetectArray, string ColumnName, IOutputFormatter outputF, VarValTable varValTable)
		{
            // Each setting is unboxed with a cast, so the key must hold a value of exactly that
            // type (bool, double or int), or the cast throws InvalidCastException.
            bool full_precision = (bool)varValTable[VAR.b_FULL_PRECISION];
			double Confidence_Coefficient = (double) varValTable[VAR.d_HT_SS_WND_SIGN_CC];
            // SubDifference is added to the action level only in FORM_CODE 2; every other form
            // tests against Compliance_Limit alone.
            double Compliance_Limit = (double)varValTable[VAR.d_HT_SS_WND_SIGN_COMPLIMIT];              // action level
			double SubDifference = (double)varValTable[VAR.d_HT_SS_WND_SIGN_SUBDIFF];
            // FORM_CODE 0 tests median <= limit, 1 tests median >= limit, 2 tests median >= limit
            // + S, and 3 tests median = limit; any other value runs no test and prints no
            // hypothesis section.
            int    FORM_CODE = (int)varValTable[VAR.i_HT_SS_WND_SIGN_FORM_CODE];


            // The Less, Equal and Greater counts are taken against Compliance_Limit, but FORM_CODE
            // 2 reassigns them against the shifted level before they are printed.
            int Site_No_Observation_Count;
            int Site_Distinct_Count;
			int Site_Detect_Count;
			int Site_Nondetect_Count;
            int Site_Less_Count;
            int Site_Equal_Count;
            int Site_Greater_Count;
            int Site_Discard_Count;
			double Site_Mean;
			double Site_Std_Dev;
			double Site_Median;
			double Site_Minimum_Nd;
			double Site_Maximum_Nd;
			double Site_Minimum_D;
			double Site_Maximum_D;
			double Site_Percent_ND;

			double Probability_Less;
			double Critical_Le_Val;
			double Critical_Gt_Val;
			// Test_Value and P_Value start as NaN and keep that value when FORM_CODE matches no
			// case.
			double Test_Value = double.NaN;
			double P_Value = double.NaN;
            // Target_Alpha is the complement of the confidence coefficient: 0.95 gives 0.05, up to
            // floating-point rounding, and that value is what P_Value is compared with.
            double Target_Alpha;

			bool Use_Normal;
			bool Use_Binomial;
			bool Goodness_Of_Fit;
			bool Use_P_Value;
            //----------
			Target_Alpha = 1.0 - Confidence_Coefficient;
            //----------
			int No_Observation_Count;
            int Observation_Count;
            int detect_count;
            int nondetect_count;

			// The first count is taken on the raw DataArray, and the missing-value count derived
			// from it is reported only when it is positive.
			No_Observation_Count = PStat.calc_Number_Observations(DataArray);
			Site_No_Observation_Count = PStat.get_No_Observation_Count(No_Observation_Count, DataArray);
			PStat.get_No_Observation_Count(No_Observation_Count, DataArray);

			// Both cleaned arrays are built from the same raw count and inputs, so Fix_Data_Array
			// and Fix_Detect_Array stay paired index by index; every later call passes them
			// together.
			double[] Fix_Data_Array   = PStat.get_Scout_Fix_Data_Array(No_Observation_Count, DataArray, DetectArray);
			double[] Fix_Detect_Array = PStat.get_Scout_Fix_Detect_Array(No_Observation_Count, DataArray, DetectArray);
            // The count is taken again on the cleaned array; this count sizes every later call,
            // divides the percent of non-detects and is printed as the number of valid data.
            Observation_Count = PStat.calc_Number_Observations(Fix_Data_Array);
            //--
			double[] XDataArray = Transform.get_Observed_Data_Array(Observation_Count, Fix_Data_Array, Fix_Detect_Array);
			// The detect and non-detect counts both come from the flags in Fix_Detect_Array over
			// the cleaned length.
			Site_Detect_Count = NDStat.get_Detect_Count(Observation_Count, Fix_Detect_Array);
			Site_Nondetect_Count = NDStat.get_Nondetect_Count(Observation_Count, Fix_Detect_Array);
			// The distinct count runs over Fix_Data_Array, so it covers detected and non-detect
			// values alike.
			Site_Distinct_Count = Calc.Distinct_Count(Observation_Count, Fix_Data_Array);
            //--
			Site_Mean     = GStat.calc_Mean(Site_Detect_Count, XDataArray);
			Site_Std_Dev  = GStat.calc_Standard_Deviation(Site_Detect_Count, Site_Mean, XDataArray);
			Site_Median   = GStat.calc_Median(Site_Detect_Count, XDataArray);
			// The minimum and maximum are taken separately for the non-detect and the detected
			// values, using the detect flags.
			Site_Minimum_Nd = NDStat.calc_Minimum_Nondetect(Observation_Count, Fix_Data_Array, Fix_Detect_Array);
			Site_Maximum_Nd = NDStat.calc_Maximum_Nondetect(Observation_Count, Fix_Data_Array, Fix_Detect_Array);
			Site_Minimum_D  = NDStat.calc_Minimum_Detect(Observation_Count, Fix_Data_Array, Fix_Detect_Array);
			Site_Maximum_D  = NDStat.calc_Maximum_Detect(Observation_Count, Fix_Data_Array, Fix_Detect_Array);
			// The percent is computed in double arithmetic: 3 non-detects out of 20 valid values
			// gives 15.0, and an empty cleaned array (0/0) gives NaN.
			Site_Percent_ND = 100.0 * Site_Nondetect_Count / Observation_Count;

			// Each observation is classed against the action level, with both its value and its
			// detect flag passed in.
			Site_Less_Count     = HT.calc_Single_Sample_Count_Below(Observation_Count, Compliance_Limit, Fix_Data_Array, Fix_Detect_Array);
			Site_Equal_Count    = HT.calc_Single_Sample_Count_Equal(Observation_Count, Compliance_Limit, Fix_Data_Array, Fix_Detect_Array);
            Site_Greater_Count  = HT.calc_Single_Sample_Count_Above(Observation_Count, Compliance_Limit, Fix_Data_Array, Fix_Detect_Array);
            Site_Discard_Count  = HT.calc_Single_Sample_Count_Discard(Observation_Count, Compliance_Limit, Fix_Data_Array, Fix_Detect_Array);

            // restricted_valid is the negation of the validity check, so it is true when the
            // dataset fails that check; it then gates the discard-count row and the red warning.
            bool restricted_valid = !HT.is_Valid_Hypothesis_Test_Dataset(Observation_Count, Compliance_Limit, Fix_Data_Array, Fix_Detect_Array);
            //--
			if (Observation_Count > 40)      {Use_Normal = true;}   else {Use_Normal = false;}
			// The coefficient is compared for exact double equality, so only values stored as
			// exactly 0.90, 0.95 or 0.99 set Use_Binomial.
			if (Confidence_Coefficient == 0.90
				|| Confidence_Coefficient == 0.95
				|| Confidence_Coefficient == 0.99) {Use_Binomial = true;}  else {Use_Binomial = false;}
			Goodness_Of_Fit = (Use_Normal  || Use_Binomial) ?  false : true;
            // Goodness_Of_Fit ends up true whatever the line above computed, so each case below
            // takes its P-value branch and decides by comparing P_Value with Target_Alpha.
            Goodness_Of_Fit = true;
      //---------------------------------
            //-------------------------------------------------------------------
            //==  TEST CALCULATIONS
            //== 
            bool b_Is_Null_Hypothesis_Rejected = false;
		    //--
            switch(FORM_CODE)
            {
                // Form 1 computes the test value, the Form1 critical value and the Form1 P-value
                // against the unshifted action level.
                case 0:     //============= (<=): re(Cs) + H0 1 =============
                    Test_Value = HT.calc_Sign_One_Sample_Test_Value(Observation_Count, Compliance_Limit, Fix_Data_Array, Fix_Detect_Array);

                    // These out targets are declared in the first case but are in scope for the
                    // whole switch block, so cases 1 to 3 reuse them; their values are not read
                    // later in this method.
                    int Last_L_R = 0;
                    int Last_Z_R = 0;
                    double Last_Z_Dif = 0.0;
                    double Last_P_Dif = 0.0;
                    // The critical value is filled in, but with Goodness_Of_Fit true only P_Value
                    // decides the flag set below.
                    Critical_Le_Val = HT.calc_Sign_One_Sample_Critical_Value_Form1(Observation_Count, Compliance_Limit, Confidence_Coefficient, Fix_Data_Array, Fix_Detect_Array, 
                                        out Last_L_R, out Last_Z_R, out Last_Z_Dif, out Last_P_Dif);
                    //--
                    P_Value = HT.calc_Sign_One_Sample_P_Value_Form1(Observation_Count, Compliance_Limit, Confidence_Coefficient, Fix_Data_Array, Fix_Detect_Array);
                    //--
				    if (Goodness_Of_Fit) 
                    {Use_P_Value = true;  b_Is_Null_Hypothesis_Rejected = P_Value > Target_Alpha;} 
                    else              
                    {Use_P_Value = false; b_Is_Null_Hypothesis_Rejected = Test_Value < Critical_Le_Val;}
                    //--
                    break;
		        //-----
                case 1:     //============= (>=): rg(Cs) + H0 2 =============
                    // Form 2 uses the same test value call as Form 1 but the Form2 critical value
                    // and P-value routines.
                    Test_Value = HT.calc_Sign_One_Sample_Test_Value(Observation_Count, Compliance_Limit, Fix_Data_Array, Fix_Detect_Array);

                    Critical_Gt_Val = HT.calc_Sign_One_Sample_Critical_Value_Form2(Observation_Count, Compliance_Limit, Confidence_Coefficient, Fix_Data_Array, Fix_Detect_Array, 
                                            out Last_L_R, out Last_Z_R, out Last_Z_Dif, out Last_P_Dif);
                    P_Value = HT.calc_Sign_One_Sample_P_Value_Form2(Observation_Count, Compliance_Limit, Confidence_Coefficient, Fix_Data_Array, Fix_Detect_Array);
                    //--
				    if (Goodness_Of_Fit) 
                    {Use_P_Value = true;  b_Is_Null_Hypothesis_Rejected = P_Value > Target_Alpha;} 
                    else              
                    {Use_P_Value = false; b_Is_Null_Hypothesis_Rejected = Test_Value > Critical_Gt_Val;}
                    //--
				    break;
		        //-----
                case 2:     //============= (>=): rg(Cs+H0)>=Cs =============
                    // Form 2 with S reclassifies against the shifted level, for example 10 + 2 =
                    // 12, so the printed counts match the test; Site_Discard_Count keeps the count
                    // taken against the unshifted level.
                    Site_Less_Count = HT.calc_Single_Sample_Count_Below(Observation_Count, Compliance_Limit + SubDifference, Fix_Data_Array, Fix_Detect_Array);
                    Site_Equal_Count = HT.calc_Single_Sample_Count_Equal(Observation_Count, Compliance_Limit + SubDifference, Fix_Data_Array, Fix_Detect_Array);
                    Site_Greater_Count = HT.calc_Single_Sample_Count_Above(Observation_Count, Compliance_Limit + SubDifference, Fix_Data_Array, Fix_Detect_Array);

                    // Test value, critical value and P-value all receive Compliance_Limit +
                    // SubDifference, so the whole test runs on the shifted level.
                    Test_Value = HT.calc_Sign_One_Sample_Test_Value(Observation_Count, Compliance_Limit + SubDifference, Fix_Data_Array, Fix_Detect_Array);

                    Critical_Gt_Val = HT.calc_Sign_One_Sample_Critical_Value_Form2(Observation_Count, Compliance_Limit + SubDifference, Confidence_Coefficient, Fix_Data_Array, Fix_Detect_Array,
                                            out Last_L_R, out Last_Z_R, out Last_Z_Dif, out Last_P_Dif);
                    P_Value = HT.calc_Sign_One_Sample_P_Value_Form2(Observation_Count, Compliance_Limit + SubDifference, Confidence_Coefficient, Fix_Data_Array, Fix_Detect_Array);
                    //--
                    if (Goodness_Of_Fit) { Use_P_Value = true; b_Is_Null_Hypothesis_Rejected = P_Value > Target_Alpha; }
                    else { Use_P_Value = false; b_Is_Null_Hypothesis_Rejected = Test_Value > Critical_Gt_Val; }
                    //--
                    break;
		        //-----
                case 3:     //============= (==): re(Cs) + rg(Cs) = 2*alpha =============
                    Test_Value = HT.calc_Sign_One_Sample_Test_Value(Observation_Count, Compliance_Limit, Fix_Data_Array, Fix_Detect_Array);

                    // The two-sided case makes two critical value calls; the second call
                    // overwrites the out values written by the first.
                    double Critical_Lt_Val = HT.calc_Sign_One_Sample_Critical_Value_2_Sided_Lower(Observation_Count, Compliance_Limit, Confidence_Coefficient, Fix_Data_Array, Fix_Detect_Array,
                                            out Last_L_R, out Last_Z_R, out Last_Z_Dif, out Last_P_Dif);
                    Critical_Gt_Val = HT.calc_Sign_One_Sample_Critical_Value_2_Sided_Upper(Observation_Count, Compliance_Limit, Confidence_Coefficient, Fix_Data_Array, Fix_Detect_Array,
                                            out Last_L_R, out Last_Z_R, out Last_Z_Dif, out Last_P_Dif);

                    // The decision below compares this two-sided P-value with Target_Alpha, not
                    // with half of it.
                    P_Value = HT.calc_Sign_One_Sample_P_Value_2_Sided(Observation_Count, Compliance_Limit, Confidence_Coefficient, Fix_Data_Array, Fix_Detect_Array);
                    //--
				    if (Goodness_Of_Fit) 
                    {Use_P_Value = true;  b_Is_Null_Hypothesis_Rejected = P_Value > Target_Alpha;} 
                    else              
                    {Use_P_Value = false; b_Is_Null_Hypothesis_Rejected = Test_Value > Critical_Lt_Val && Test_Value < Critical_Gt_Val;}
                    //--
				    break;
		        //-----
                default:
				// With no matching case, b_Is_Null_Hypothesis_Rejected stays false and Test_Value
				// and P_Value stay NaN.
				break;
            }
            //--
            //-------------------------------------------------------------------
            //====  REPORT
            //=== 
			object[] line = new object [1];
			// W, F, C and R are parallel per-column arrays for width, font style, color and
			// alignment character; this set has one column and is used for titles and messages.
			int[] W = {10};
			// The code changes R[0] and C[0] later without copying, and each change applies to
			// every later PrintLine call that uses these arrays.
			FontStyle[] F = {FontStyle.Bold};
			Color[] C = {Color.Black};
			char[] R = {'l'};
			//--
			line[0] = "";
			// A blank line, the column name and another blank line open each column's report.
			outputF.PrintLine(line, W, F, C, R);
			//--
			line[0] = ColumnName;
			outputF.PrintLine(line, W, F, C, R);
			line[0] = "";
			outputF.PrintLine(line, W, F, C, R);
			//--
			R[0] = 'c';
			// R[0] was just set to 'c', so the titles are centered, and single-column lines stay
			// centered until a form block sets 'l' again.
			line[0] = "Single Sample Sign Test";
			outputF.PrintLine(line, W, F, C, R);
			line[0] = "";
			outputF.PrintLine(line, W, F, C, R);
			//--
			line[0] = "Raw Statistics";
			outputF.PrintLine(line, W, F, C, R);
			//--
			object[] Row = new object [2];
			// Two-column rows print the label right-aligned in width 5 and the value left-aligned
			// in width 1.
			int[] RowW = {5,1};
			// RowF is created without values, so each entry is FontStyle.Regular, the enum's zero
			// value.
			FontStyle[] RowF = new FontStyle [2];
			Color[] RowC = {Color.Black,Color.Black};
			char[] RowA = {'r','l'};
			//--
			Row[0] = "Number of Valid Data";
			// Counts and statistics go through SForm.get_String with the full_precision flag, so
			// that switch controls how every numeric cell is formatted.
			Row[1] = SForm.get_String(full_precision, Observation_Count);
			outputF.PrintLine(Row, RowW, RowF, RowC, RowA);
			//--
            if (Site_No_Observation_Count > 0)
            {
                // The missing-values row appears only when the raw data had missing entries.
                Row[0] = "Number of Missing Values";
                Row[1] = SForm.get_String(full_precision, Site_No_Observation_Count);
                outputF.PrintLine(Row, RowW, RowF, RowC, RowA);
            }

            Row[0] = "Number of Distinct Data";
			Row[1] = SForm.get_String(full_precision, Site_Distinct_Count);
			outputF.PrintLine(Row, RowW, RowF, RowC, RowA);
			//--
			Row[0] = "Number of Non-Detect Data";
			Row[1] = SForm.get_String(full_precision, Site_Nondetect_Count);
			outputF.PrintLine(Row, RowW, RowF, RowC, RowA);
			//--
			Row[0] = "Number of Detected Data";
			Row[1] = SForm.get_String(full_precision, Site_Detect_Count);
			outputF.PrintLine(Row, RowW, RowF, RowC, RowA);
			//--
			Row[0] = "Percent Non-Detects";
			// Unlike the other rows, the percent uses a fixed two-decimal format, so 15.0 prints
			// as "15.00%" whatever full_precision is set to.
			Row[1] = Site_Percent_ND.ToString("F2") + "%";
			outputF.PrintLine(Row, RowW, RowF, RowC, RowA);
			//--
			Row[0] = "Minimum Non-detect";
			// The non-detect minimum and maximum rows are printed even when there are no
			// non-detects.
			Row[1] = SForm.get_String(full_precision, Site_Minimum_Nd);
			outputF.PrintLine(Row, RowW, RowF, RowC, RowA);
			//--
			Row[0] = "Maximum Non-detect";
			Row[1] = SForm.get_String(full_precision, Site_Maximum_Nd);
			outputF.PrintLine(Row, RowW, RowF, RowC, RowA);
			//--
			Row[0] = "Minimum Detected";
			Row[1] = SForm.get_String(full_precision, Site_Minimum_D);
			outputF.PrintLine(Row, RowW, RowF, RowC, RowA);
			//--
			Row[0] = "Maximum Detected";
			Row[1] = SForm.get_String(full_precision, Site_Maximum_D);
			outputF.PrintLine(Row, RowW, RowF, RowC, RowA);
			//--
			Row[0] = "Mean of Detected Data";
			// Mean, median and SD rows show the values computed from the detected data only.
			Row[1] = SForm.get_String(full_precision, Site_Mean);
			outputF.PrintLine(Row, RowW, RowF, RowC, RowA);
			//--
			Row[0] = "Median of Detected Data";
			Row[1] = SForm.get_String(full_precision, Site_Median);
			outputF.PrintLine(Row, RowW, RowF, RowC, RowA);
			//--
			Row[0] = "SD of Detected Data";
			Row[1] = SForm.get_String(full_precision, Site_Std_Dev);
			outputF.PrintLine(Row, RowW, RowF, RowC, RowA);
            //--
			if (FORM_CODE == 2)
            {
                // Form 2 with S labels the counts with "+ S" because they were reclassified
                // against the shifted level in the switch.
                Row[0] = "Number Above Action Level + S";
                Row[1] = SForm.get_String(full_precision, Site_Greater_Count);
                outputF.PrintLine(Row, RowW, RowF, RowC, RowA);
                  //--
                Row[0] = "Number Equal Action Level + S";
                Row[1] = SForm.get_String(full_precision, Site_Equal_Count);
                outputF.PrintLine(Row, RowW, RowF, RowC, RowA);
                  //--
                Row[0] = "Number Below Action Level + S";
                Row[1] = SForm.get_String(full_precision, Site_Less_Count);
                outputF.PrintLine(Row, RowW, RowF, RowC, RowA);
            }
            else
            {
                // Every form other than 2, including an unmatched FORM_CODE, prints the counts
                // taken against the unshifted action level.
                Row[0] = "Number Above Action Level";
                Row[1] = SForm.get_String(full_precision, Site_Greater_Count);
                outputF.PrintLine(Row, RowW, RowF, RowC, RowA);
                  //--
                Row[0] = "Number Equal Action Level";
                Row[1] = SForm.get_String(full_precision, Site_Equal_Count);
                outputF.PrintLine(Row, RowW, RowF, RowC, RowA);
                  //--
                Row[0] = "Number Below Action Level";
                Row[1] = SForm.get_String(full_precision, Site_Less_Count);
                outputF.PrintLine(Row, RowW, RowF, RowC, RowA);
            }
            //--
			if (restricted_valid)
            {
                // The discard row shows only when the validity check failed, matching the warning
                // lines printed below.
                Row[0] = "Number Observations Discarded";
                Row[1] = SForm.get_String(full_precision, Site_Discard_Count);
                outputF.PrintLine(Row, RowW, RowF, RowC, RowA);
            }
			// This blank line ends the raw statistics block.
			line[0] = "";
			outputF.PrintLine(line, W, F, C, R);
			//--
			//if non-detect(s) are greater than Action Level, they will be discarded from the dataset and a message is issued
			if (restricted_valid)
			{
				// The warning prints in red, and C[0] is set back to black before the blank line
				// so later lines do not inherit red.
				C[0] = Color.Red;
				line[0] = "Non-Detects exceeding the Action Level";
				outputF.PrintLine(line, W, F, C, R);
				line[0] = "have been discarded";
				outputF.PrintLine(line, W, F, C, R);
				C[0] = Color.Black;
				line[0] = "";
				outputF.PrintLine(line, W, F, C, R);
			}
			//--
            if (FORM_CODE==0)
            {
                // Each form block sets single-column alignment back to left before printing its
                // hypothesis lines.
                R[0] = 'l';
                // Trim strips any padding SForm.get_String adds, so the number sits directly after
                // the operator in the text.
                line[0] = "H0: Site Median <= " + SForm.get_String(full_precision, Compliance_Limit).Trim() + "   (Form 1)";
                outputF.PrintLine(line, W, F, C, R);
                line[0] = "";
                outputF.PrintLine(line, W, F, C, R);
                //----
                Row[0] = "Test Value";
                Row[1] = SForm.get_String(full_precision, Test_Value);
                outputF.PrintLine(Row, RowW, RowF, RowC, RowA);
                Row[0] = "P-Value";
                Row[1] = SForm.get_String(full_precision, P_Value);
                outputF.PrintLine(Row, RowW, RowF, RowC, RowA);
                //= CONCLUSION:
                line[0] = "";
                outputF.PrintLine(line, W, F, C, R);
                // Alpha in the conclusion header is always formatted with full precision off,
                // while the P-value summary line further down uses the full_precision setting.
                line[0] = "Conclusion with Alpha = " + SForm.get_String(false, Target_Alpha).Trim();
                outputF.PrintLine(line, W, F, C, R);
                // The flag is true when P_Value > Target_Alpha, and that case prints the blue "Do
                // Not Reject" line; for example, P = 0.12 with alpha 0.05 prints Do Not Reject,
                // and P = 0.01 prints the red Reject line.
                if (b_Is_Null_Hypothesis_Rejected)
                {
                    C[0] = Color.Blue;
                    line[0] = "   Do Not Reject H0 at the specified level of significance (" + SForm.get_String(false, Target_Alpha).Trim() + "), Conclude Median <= " + SForm.get_String(full_precision, Compliance_Limit).Trim();
                }
                else
                {
                    C[0] = Color.Red;
                    line[0] = "   Reject H0 at the specified level of significance (" + SForm.get_String(false, Target_Alpha).Trim() + "), Conclude Median > " + SForm.get_String(full_precision, Compliance_Limit).Trim();
                }
                // The color set here stays in C[0] until the P-value summary below sets its own
                // color.
                outputF.PrintLine(line, W, F, C, R);
            }
            //--
            if (FORM_CODE==1)
            {
                R[0] = 'l';
                // Form 2 follows the Form 1 layout with the inequality reversed in the hypothesis
                // and in both conclusions.
                line[0] = "H0: Site Median >= " + SForm.get_String(full_precision, Compliance_Limit).Trim() + "   (Form 2)";
                outputF.PrintLine(line, W, F, C, R);
                line[0] = "";
                outputF.PrintLine(line, W, F, C, R);
                //----
                Row[0] = "Test Value";
                Row[1] = SForm.get_String(full_precision, Test_Value);
                outputF.PrintLine(Row, RowW, RowF, RowC, RowA);
                Row[0] = "P-Value";
                Row[1] = SForm.get_String(full_precision, P_Value);
                outputF.PrintLine(Row, RowW, RowF, RowC, RowA);
                //= CONCLUSION:
                line[0] = "";
                outputF.PrintLine(line, W, F, C, R);
                line[0] = "Conclusion with Alpha = " + SForm.get_String(false, Target_Alpha).Trim();
                outputF.PrintLine(line, W, F, C, R);
                // As in Form 1, a true flag means P_Value exceeded Target_Alpha and leads to the
                // Do Not Reject text.
                if (b_Is_Null_Hypothesis_Rejected)
                {
                    C[0] = Color.Blue;
                    line[0] = "   Do Not Reject H0 at the specified level of significance (" + SForm.get_String(false, Target_Alpha).Trim() + "), Conclude Median >= " + SForm.get_String(full_precision, Compliance_Limit).Trim();
                }
                else
                {
                    C[0] = Color.Red;
                    line[0] = "   Reject H0 at the specified level of significance (" + SForm.get_String(false, Target_Alpha).Trim() + "), Conclude Median < " + SForm.get_String(full_precision, Compliance_Limit).Trim();
                }
                outputF.PrintLine(line, W, F, C, R);
            }
            //--
            if (FORM_CODE == 2)
            {
                R[0] = 'l';
                // The shifted level is shown as the action level and S printed separately, for
                // example "10 + 2" rather than the sum 12.
                line[0] = "H0: Site Median >= " + SForm.get_String(full_precision, Compliance_Limit).Trim() + " + " + SForm.get_String(full_precision, SubDifference).Trim() + " (Form 2)";
                outputF.PrintLine(line, W, F, C, R);
                line[0] = "";
                outputF.PrintLine(line, W, F, C, R);
                //----
                Row[0] = "Test Value";
                Row[1] = SForm.get_String(full_precision, Test_Value);
                outputF.PrintLine(Row, RowW, RowF, RowC, RowA);
                Row[0] = "P-Value";
                Row[1] = SForm.get_String(full_precision, P_Value);
                outputF.PrintLine(Row, RowW, RowF, RowC, RowA);
                //= CONCLUSION:
                line[0] = "";
                outputF.PrintLine(line, W, F, C, R);
                line[0] = "Conclusion with Alpha = " + SForm.get_String(false, Target_Alpha).Trim();
                outputF.PrintLine(line, W, F, C, R);
                if (b_Is_Null_Hypothesis_Rejected)
                {
                    C[0] = Color.Blue;
                    // The conclusion repeats the action level and S as two terms, matching the
                    // hypothesis line.
                    line[0] = "   Do Not Reject H0 at the specified level of significance (" + SForm.get_String(false, Target_Alpha).Trim() + "), Conclude Median >= " + SForm.get_String(full_precision, Compliance_Limit).Trim() + " + " + SForm.get_String(full_precision, SubDifference).Trim();
                }
                else
                {
                    C[0] = Color.Red;
                    line[0] = "  Reject H0 at the specified level of significance (" + SForm.get_String(false, Target_Alpha).Trim() + "), Conclude Median < " + SForm.get_String(full_precision, Compliance_Limit).Trim() + " + " + SForm.get_String(full_precision, SubDifference).Trim();
                }
                outputF.PrintLine(line, W, F, C, R);
            }
            //--
            if (FORM_CODE == 3)
            {
                R[0] = 'l';
                // The two-sided form prints no form label, and its Reject text uses "<>" for not
                // equal.
                line[0] = "H0: Site Median = " + SForm.get_String(full_precision, Compliance_Limit).Trim();
                outputF.PrintLine(line, W, F, C, R);
                line[0] = "";
                outputF.PrintLine(line, W, F, C, R);
                //----
                
                Row[0] = "Test Value";
                Row[1] = SForm.get_String(full_precision, Test_Value);
                outputF.PrintLine(Row, RowW, RowF, RowC, RowA);

                Row[0] = "P-Value";
                Row[1] = SForm.get_String(full_precision, P_Value);
                outputF.PrintLine(Row, RowW, RowF, RowC, RowA);
                //-- CONCLUSION:
                line[0] = "";
                outputF.PrintLine(line, W, F, C, R);

                line[0] = "Conclusion with Alpha = " + SForm.get_String(false, Target_Alpha).Trim();
                outputF.PrintLine(line, W, F, C, R);
                // A true flag again means P_Value > Target_Alpha, which prints the blue Do Not
                // Reject line.
                if (b_Is_Null_Hypothesis_Rejected)
                {
                    C[0] = Color.Blue;
                    line[0] = "   Do Not Reject H0 at the specified level of significance (" + SForm.get_String(false, Target_Alpha).Trim() + "), Conclude Median = " + SForm.get_String(full_precision, Compliance_Limit).Trim();
                }
                else
                {
                    C[0] = Color.Red;
                    line[0] = "   Reject H0 at the specified level of significance (" + SForm.get_String(false, Target_Alpha).Trim() + "), Conclude Median <> " + SForm.get_String(full_precision, Compliance_Limit).Trim();
                }
                outputF.PrintLine(line, W, F, C, R);
            }
            //--
            if (P_Value > Target_Alpha)
            {
                // The P-value summary follows whichever form block ran; with P = 0.03 and alpha
                // 0.05 the red "P-Value < Alpha" line is chosen.
                C[0] = Color.Blue;
                line[0] = "   P-Value > Alpha (" + SForm.get_String(full_precision, Target_Alpha).Trim() + ")";
            }
            // When P_Value is NaN, all three comparisons are false, so the line printed below
            // keeps the previous text and color in line[0] and C[0].
            if (P_Value < Target_Alpha)
            {
                C[0] = Color.Red;
                line[0] = "   P-Value < Alpha (" + SForm.get_String(full_precision, Target_Alpha).Trim() + ")";
            }
            // Exact equality prints in blue, the same color as the greater-than case.
            if (P_Value == Target_Alpha)
            {
                C[0] = Color.Blue;
                line[0] = "   P-Value = Alpha (" + SForm.get_String(full_precision, Target_Alpha).Trim() + ")";
            }
            //--
            outputF.PrintLine(line, W, F, C, R);
            // The closing blank line is printed with whatever color the summary set in C[0].
            line[0] = "";
            outputF.PrintLine(line, W, F, C, R);
            //-------------------------------------------------------------------
		}// EO.void menuHT_SS_WND_Sign_Body

        /// <summary>
        /// Prints the options block for the Wilcoxon signed rank test with non-detects, read from
        /// the WSR keys of varValTable; it prints no data and computes no statistics.
        /// </summary>
        public void menuHT_SS_WND_WSR_Header(string fileName, IOutputFormatter outputF, VarValTable varValTable)
        {
            //--
            object[] Row = new object[2];
            // Two columns of width 3 and 9; F with C gives the bold brown title row, and S with T
            // gives the regular black option rows.
            int[] W = { 3, 9 };
            FontStyle[] F = { FontStyle.Bold, FontStyle.Bold };
            FontStyle[] S = { FontStyle.Regular, FontStyle.Regular };
            Color[] C = { Color.Brown, Color.Brown };
            Color[] T = { Color.Black, Color.Black };
            char[] R = { 'r', 'l' };
            //--
            Row[0] = "";          //--header line1
            // The title sits in the second column while the first column is left empty.
            Row[1] = "Single Sample Wilcoxon Signed Rank Test for Data Sets with Non-Detects";
            outputF.PrintLine(Row, W, F, C, R);
            Row[0] = "User Selected Options";   //--
            Row[1] = "";
            // This row uses the bold style with black text, so it reads as a subheading above the
            // option rows.
            outputF.PrintLine(Row, W, F, T, R);
            Row[0] = "From File   ";       //--
            Row[1] = fileName;
            outputF.PrintLine(Row, W, S, T, R);
            Row[0] = "Full Precision   ";           //--
            // The full-precision flag prints as "ON" or "OFF" rather than as a boolean.
            Row[1] = (bool)varValTable[VAR.b_FULL_PRECISION] ? "ON" : "OFF";
            outputF.PrintLine(Row, W, S, T, R);

            //--
            double CONFIDENCE_COEFFICIENT = (double)varValTable[VAR.d_HT_SS_WND_WSR_CC];
            // Any leading spaces returned by the coefficient formatter are removed with TrimStart,
            // so the percent value starts at the column edge.
            string confidence = SForm.get_Confidence_Coefficient_String(CONFIDENCE_COEFFICIENT) + "%";
            char[] charsToTrim = { ' ' };
            Row[0] = "Confidence Coefficient   ";           //--
            Row[1] = confidence.TrimStart(charsToTrim);
            outputF.PrintLine(Row, W, S, T, R);
            //--
            double SUBDIFFERENCE = (double)varValTable[VAR.d_HT_SS_WND_WSR_SUBDIFF];
            Row[0] = "Substantial Difference   ";       //--
            // The substantial difference and the action level are always shown with three
            // decimals, for example 2.5 as "2.500", whatever the full-precision setting is.
            Row[1] = SUBDIFFERENCE.ToString("F3");
            outputF.PrintLine(Row, W, S, T, R);
            //--
            double COMPLIANCELIMIT = (double)varValTable[VAR.d_HT_SS_WND_WSR_COMPLIMIT];
            Row[0] = "Action Level   ";           //--
            Row[1] = COMPLIANCELIMIT.ToString("F3");
            outputF.PrintLine(Row, W, S, T, R);
            //--
            int FORM_CODE = (int)varValTable[VAR.i_HT_SS_WND_WSR_FORM_CODE];

            Row[0] = "Selected Null Hypothesis   ";      //--
            // If FORM_CODE is outside 0 to 3, no assignment runs and Row[1] still holds the action
            // level string, which is then printed as the null hypothesis.
            if (FORM_CODE == 0) Row[1] = "Mean/Median Less Than or Equal to Action Level (Form 1)";
            if (FORM_CODE == 1) Row[1] = "Mean/Median Greater Than or Equal to Action Level (Form 2)";
            if (FORM_CODE == 2) Row[1] = "Mean/Median Greater Than or Equal to Action/Complaince Limit + Substantial Difference, S (Form 2)";
            if (FORM_CODE == 3) Row[1] = "Mean/Median Equal to Action/Complaince Limit (Two Sided Alternative)";
            outputF.PrintLine(Row, W, S, T, R);
            Row[0] = "Alternative Hypothesis   ";   //--
            // The alternative row likewise keeps the previous Row[1] text when FORM_CODE is
            // outside 0 to 3, so it repeats the line printed above it.
            if (FORM_CODE == 0) Row[1] = "Mean/Median Greater Than the Action Level";
            if (FORM_CODE == 1) Row[1] = "Mean/Median Less Than the Action Level";
            if (FORM_CODE == 2) Row[1] = "Mean/Median Less Than the Action/Complaince Limit + Substantial Difference, S";
            if (FORM_CODE == 3) Row[1] = "Mean/Median Not Equal to Action/Complaince Limit";
            outputF.PrintLine(Row, W, S, T, R);
        }  //--- EO.void menuHT_SS_WND_WSR_Header

      //------------------------------------------------------------------------       
    }//End of Class
}
