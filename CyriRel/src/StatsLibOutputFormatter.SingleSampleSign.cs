/*
 * Runs a one-sample sign test on a column of values and writes its report, and separately prints
 * the option header for the single-sample Wilcoxon signed rank test. Both methods read their
 * settings from the VarValTable by VAR key and cast each one to a fixed type. The sign-test body
 * first cleans the data array. It then computes summary statistics and above/equal/below counts
 * against the action level, picks one of four hypothesis forms from the form code, and gets a test
 * value and p-value from HT. Output goes line by line through IOutputFormatter.PrintLine using
 * small parallel arrays of text, width, font, colour and justification that are changed in place
 * between calls, so each line keeps whatever the previous line left set.
 */
using System;
using System.Drawing;
using ScoutLib;

namespace CyriRel
{

    /// <summary>
    /// 
    /// Summary description for StatsLibOutputFormatter.
    /// 
    /// </summary>
    public partial class StatsLibOutputFormatter
    {
        /// <summary>
        /// Computes the sign test for DataArray against the configured action level, then prints
        /// raw statistics, the null hypothesis, the test value, the p-value and the conclusion
        /// under ColumnName. Form codes 0 to 3 each select one branch. Any other code leaves the
        /// test outputs at their initial values, so no hypothesis block prints and the closing
        /// p-value line comes out blank with centred black text.
        /// </summary>
        public void menuHT_SS_FULL_Sign_Body(double[] DataArray, string ColumnName, IOutputFormatter outputF,
                                                    VarValTable varValTable)
        {
            // These are unboxing casts, so each table entry must be stored as exactly bool, double
            // or int, otherwise the cast throws InvalidCastException.
            bool b_FULL_PRECISION = (bool)varValTable[VAR.b_FULL_PRECISION];

            double d_HT_SS_FULL_SIGN_CC = (double)varValTable[VAR.d_HT_SS_FULL_SIGN_CC];
            double d_HT_SS_FULL_SIGN_COMPLIMIT = (double)varValTable[VAR.d_HT_SS_FULL_SIGN_COMPLIMIT];
            double d_HT_SS_FULL_SIGN_SUBDIFF = (double)varValTable[VAR.d_HT_SS_FULL_SIGN_SUBDIFF];
            // Going by the hypothesis text printed later: 0 is median <= limit (Form 1), 1 is
            // median >= limit (Form 2), 2 is median >= limit + S (Form 2), and 3 is median =
            // limit, two-sided.
            int i_HT_SS_FULL_SIGN_FORM_CODE = (int)varValTable[VAR.i_HT_SS_FULL_SIGN_FORM_CODE];

            int ii_N;
            int ii_Distinct_Count;
            int ii_Count_Above;
            int ii_Count_Below;
            int ii_Count_Equal;

            bool boo_Test_Result = false;
            double d_Alpha;

            bool boo_Is_Null_Form_1 = true;
            // The significance level is the complement of the confidence coefficient, e.g. CC 0.95
            // gives alpha 0.05; every accept/reject decision below compares the p-value with this.
            d_Alpha = 1.0 - d_HT_SS_FULL_SIGN_CC;

            // ---- Single Sample Sign Test (Full Data sets with No ND's)

            double d_Test_Value = 0.0;

            // NaN marks values a branch does not compute: only form 3 fills Lower and Upper, and
            // only forms 0 to 2 fill the single critical value.
            double d_Test_Critical_Value = double.NaN;
            double d_Test_Critical_Value_Upper = double.NaN;
            double d_Test_Critical_Value_Lower = double.NaN;

            double d_Test_P_Value = double.NaN;

            double d_Minimum = double.NaN;
            double d_Maximum = double.NaN;
            double d_Mean = double.NaN;
            double d_Median = double.NaN;
            double d_Std_Sample = double.NaN;
            double d_Std_Err_Mean = double.NaN;

            //------------------------------------------------------------
            // Calculate all of the necessary outputs for this test
            //------------------------------------------------------------

            int ii_N_Orig = PStat.calc_Number_Observations(DataArray);
            // Counted from the original array before cleaning; the count is only used for the
            // optional "Number of Missing Values" row.
            int ii_No_Cnt = PStat.get_No_Observation_Count(ii_N_Orig, DataArray);

            // From here on every statistic and test call works on Sample and its own count ii_N,
            // not on DataArray.
            double[] Sample = PStat.get_Scout_Fix_Data_Array(ii_N_Orig, DataArray);

            ii_N = PStat.calc_Number_Observations(Sample);

            ii_Distinct_Count = Calc.Distinct_Count(ii_N, Sample);
            d_Minimum = GStat.calc_Minimum(ii_N, Sample);
            d_Maximum = GStat.calc_Maximum(ii_N, Sample);
            d_Mean = GStat.calc_Mean(ii_N, Sample);
            d_Median = GStat.calc_Median(ii_N, Sample);
            d_Std_Err_Mean = GStat.calc_Standard_Error_of_the_Mean(ii_N, Sample);
            // Needs d_Mean from the line above, so the mean must be computed first.
            d_Std_Sample = GStat.calc_Standard_Deviation(ii_N, d_Mean, Sample);

            // Specific Calculations for Single Sample Sign Test
            ii_Count_Below = HT.calc_Single_Sample_Count_Below(ii_N, d_HT_SS_FULL_SIGN_COMPLIMIT, Sample);
            // Counts against the plain action level; form 2 overwrites all three with counts
            // against the shifted level, so the printed counts always match the threshold actually
            // tested.
            ii_Count_Equal = HT.calc_Single_Sample_Count_Equal(ii_N, d_HT_SS_FULL_SIGN_COMPLIMIT, Sample);
            ii_Count_Above = HT.calc_Single_Sample_Count_Above(ii_N, d_HT_SS_FULL_SIGN_COMPLIMIT, Sample);
            boo_Is_Null_Form_1 = true;
            if (i_HT_SS_FULL_SIGN_FORM_CODE == 0)
            {

                // Forms 0, 1 and 3 test against the plain action level; only form 2 adds the
                // substantial difference.
                d_Test_Value = HT.calc_Sign_One_Sample_Test_Value(ii_N, d_HT_SS_FULL_SIGN_COMPLIMIT,
                                                        Sample);

                // The out values (count bounds, achieved alpha and CC) come back from HT but the
                // report prints none of them.
                d_Test_Critical_Value = HT.calc_Sign_One_Sample_Critical_Value_Form1(ii_N, d_HT_SS_FULL_SIGN_COMPLIMIT,
                                                                d_HT_SS_FULL_SIGN_CC, Sample, out int ii_Count_Min,
                                                                out int ii_Count_Max, out double d_Alpha_Actual,
                                                                out double d_CC_Actual);

                d_Test_P_Value = HT.calc_Sign_One_Sample_P_Value_Form1(ii_N, d_HT_SS_FULL_SIGN_COMPLIMIT, d_HT_SS_FULL_SIGN_CC,
                                                        Sample);


                if (boo_Is_Null_Form_1)
                {
                    // True means "do not reject H0"; it requires a strictly greater p-value, e.g.
                    // p 0.12 with alpha 0.05 gives true, while p exactly equal to alpha gives
                    // false.
                    boo_Test_Result = (d_Test_P_Value > d_Alpha);
                }
                else
                {
                    boo_Test_Result = (d_Test_Value < d_Test_Critical_Value);
                }


            }

            if (i_HT_SS_FULL_SIGN_FORM_CODE == 1)
            {
                d_Test_Value = HT.calc_Sign_One_Sample_Test_Value(ii_N, d_HT_SS_FULL_SIGN_COMPLIMIT,
                                                        Sample);

                // Form 1 uses the Form2 routines of HT because its null hypothesis points the
                // other way (median >= limit).
                d_Test_Critical_Value = HT.calc_Sign_One_Sample_Critical_Value_Form2(ii_N, d_HT_SS_FULL_SIGN_COMPLIMIT,
                                                                d_HT_SS_FULL_SIGN_CC, Sample, out int ii_Count_Min,
                                                                out int ii_Count_Max, out double d_Alpha_Actual,
                                                                out double d_CC_Actual);

                d_Test_P_Value = HT.calc_Sign_One_Sample_P_Value_Form2(ii_N, d_HT_SS_FULL_SIGN_COMPLIMIT, d_HT_SS_FULL_SIGN_CC,
                                                        Sample);

                if (boo_Is_Null_Form_1)
                {
                    boo_Test_Result = (d_Test_P_Value > d_Alpha);
                }
                else
                {
                    boo_Test_Result = (d_Test_Value > d_Test_Critical_Value);
                }
            }


            if (i_HT_SS_FULL_SIGN_FORM_CODE == 2)
            {
                // The threshold is shifted by S, e.g. limit 10 and S 2 means values are classed as
                // above, equal or below 12, and the test value, critical value and p-value below
                // all use the same 12.
                ii_Count_Below = HT.calc_Single_Sample_Count_Below(ii_N, (d_HT_SS_FULL_SIGN_COMPLIMIT + d_HT_SS_FULL_SIGN_SUBDIFF),
                             Sample);
                ii_Count_Equal = HT.calc_Single_Sample_Count_Equal(ii_N, (d_HT_SS_FULL_SIGN_COMPLIMIT + d_HT_SS_FULL_SIGN_SUBDIFF),
                             Sample);
                ii_Count_Above = HT.calc_Single_Sample_Count_Above(ii_N, (d_HT_SS_FULL_SIGN_COMPLIMIT + d_HT_SS_FULL_SIGN_SUBDIFF),
                             Sample);

                d_Test_Value = HT.calc_Sign_One_Sample_Test_Value(ii_N, (d_HT_SS_FULL_SIGN_COMPLIMIT + d_HT_SS_FULL_SIGN_SUBDIFF), Sample);

                d_Test_Critical_Value = HT.calc_Sign_One_Sample_Critical_Value_Form2(ii_N, (d_HT_SS_FULL_SIGN_COMPLIMIT + d_HT_SS_FULL_SIGN_SUBDIFF),
                                                                                         d_HT_SS_FULL_SIGN_CC, Sample, out int ii_Count_Min,
                                                                                         out int ii_Count_Max, out double d_Alpha_Actual,
                                                                                         out double d_CC_Actual);

                d_Test_P_Value = HT.calc_Sign_One_Sample_P_Value_Form2(ii_N, (d_HT_SS_FULL_SIGN_COMPLIMIT + d_HT_SS_FULL_SIGN_SUBDIFF),
                                 d_HT_SS_FULL_SIGN_CC, Sample);
                if (boo_Is_Null_Form_1)
                {
                    boo_Test_Result = (d_Test_P_Value > d_Alpha);
                }
                else
                {
                    boo_Test_Result = (d_Test_Value > d_Test_Critical_Value);
                }

            }

            if (i_HT_SS_FULL_SIGN_FORM_CODE == 3)
            {
                d_Test_Value = HT.calc_Sign_One_Sample_Test_Value(ii_N, d_HT_SS_FULL_SIGN_COMPLIMIT,
                                                        Sample);

                // The two-sided form needs both bounds; the upper call below reuses the same out
                // variables, so after it they hold the upper call's values.
                d_Test_Critical_Value_Lower = HT.calc_Sign_One_Sample_Critical_Value_2_Sided_Lower(ii_N, d_HT_SS_FULL_SIGN_COMPLIMIT,
                                                     d_HT_SS_FULL_SIGN_CC, Sample, out int ii_Count_Min,
                                                     out int ii_Count_Max, out double d_Alpha_Actual,
                                                     out double d_CC_Actual);


                d_Test_Critical_Value_Upper = HT.calc_Sign_One_Sample_Critical_Value_2_Sided_Upper(ii_N, d_HT_SS_FULL_SIGN_COMPLIMIT,
                                     d_HT_SS_FULL_SIGN_CC, Sample, out ii_Count_Min,
                                     out ii_Count_Max, out d_Alpha_Actual, out d_CC_Actual);

                d_Test_P_Value = HT.calc_Sign_One_Sample_P_Value_2_Sided(ii_N, d_HT_SS_FULL_SIGN_COMPLIMIT,
                                 d_HT_SS_FULL_SIGN_CC, Sample);


                if (boo_Is_Null_Form_1)
                {
                    boo_Test_Result = (d_Test_P_Value > d_Alpha);
                }
                else
                {
                    boo_Test_Result = (d_Test_Value > d_Test_Critical_Value_Lower &&
                                                d_Test_Value < d_Test_Critical_Value_Upper);
                }
            }

            // Print the Raw statistics on the results of the computation
            //
            // Output data
            object[] textA = new Object[1];
            // Single-column layout used for titles, blank separators, hypothesis and conclusion
            // lines.
            int[] widthA = { 9 };

            // fontA stays bold throughout, so every single-column line, conclusions included,
            // prints bold.
            FontStyle[] fontA = { FontStyle.Bold };
            Color[] colorA = { Color.Black };
            char[] justA = { 'l' };

            // An empty text cell prints a blank separator line; the same pattern recurs
            // throughout.
            textA[0] = "";
            outputF.PrintLine(textA, widthA, fontA, colorA, justA);

            textA[0] = ColumnName;
            outputF.PrintLine(textA, widthA, fontA, colorA, justA);

            textA[0] = "";
            outputF.PrintLine(textA, widthA, fontA, colorA, justA);

            // Switches to centred for the title and "Raw Statistics". It stays centred until a
            // form block resets it to 'l', which is why an unmatched form code leaves the final
            // lines centred.
            justA[0] = 'c';
            textA[0] = "Single Sample Sign Test";
            outputF.PrintLine(textA, widthA, fontA, colorA, justA);

            textA[0] = "";
            outputF.PrintLine(textA, widthA, fontA, colorA, justA);

            textA[0] = "Raw Statistics";
            outputF.PrintLine(textA, widthA, fontA, colorA, justA);

            // Two-column layout for label/value rows.
            object[] textB = new object[2];
            int[] widthB = { 5, 1 };

            // Left at the default FontStyle value (Regular), so label/value rows print in normal
            // weight.
            FontStyle[] fontB = new FontStyle[2];

            Color[] colorB = { Color.Black, Color.Black };
            // Labels are right-aligned so they line up against the left-aligned values.
            char[] justB = { 'r', 'l' };

            textB[0] = "Number of Valid Observations";
            // Counts are cast to double because get_String formats doubles.
            textB[1] = SForm.get_String(b_FULL_PRECISION, (double)ii_N);
            outputF.PrintLine(textB, widthB, fontB, colorB, justB);

            // The missing-values row appears only when at least one value was counted as missing.
            if (ii_No_Cnt > 0)
            {
                textB[0] = "Number of Missing Values";
                textB[1] = SForm.get_String(b_FULL_PRECISION, (double)ii_No_Cnt);

                outputF.PrintLine(textB, widthB, fontB, colorB, justB);
            }

            textB[0] = "Number of Distinct Observations";
            textB[1] = SForm.get_String(b_FULL_PRECISION, (double)ii_Distinct_Count);
            outputF.PrintLine(textB, widthB, fontB, colorB, justB);

            textB[0] = "Minimum";
            textB[1] = SForm.get_String(b_FULL_PRECISION, d_Minimum);
            outputF.PrintLine(textB, widthB, fontB, colorB, justB);


            textB[0] = "Maximum";
            textB[1] = SForm.get_String(b_FULL_PRECISION, d_Maximum);
            outputF.PrintLine(textB, widthB, fontB, colorB, justB);

            textB[0] = "Mean";
            textB[1] = SForm.get_String(b_FULL_PRECISION, d_Mean);
            outputF.PrintLine(textB, widthB, fontB, colorB, justB);


            textB[0] = "Median";
            textB[1] = SForm.get_String(b_FULL_PRECISION, d_Median);
            outputF.PrintLine(textB, widthB, fontB, colorB, justB);

            textB[0] = "SD";
            textB[1] = SForm.get_String(b_FULL_PRECISION, d_Std_Sample);
            outputF.PrintLine(textB, widthB, fontB, colorB, justB);

            textB[0] = "SE of Mean";
            textB[1] = SForm.get_String(b_FULL_PRECISION, d_Std_Err_Mean);
            outputF.PrintLine(textB, widthB, fontB, colorB, justB);

            // Form 2 counted against action level + S, so its labels carry "+ S" to show which
            // threshold the counts refer to.
            if (i_HT_SS_FULL_SIGN_FORM_CODE == 2)
            {
                textB[0] = "Number Above Action Level + S";
                textB[1] = SForm.get_String(b_FULL_PRECISION, (double)ii_Count_Above);
                outputF.PrintLine(textB, widthB, fontB, colorB, justB);


                textB[0] = "Number Equal Action Level + S";
                textB[1] = SForm.get_String(b_FULL_PRECISION, (double)ii_Count_Equal);
                outputF.PrintLine(textB, widthB, fontB, colorB, justB);
                textB[0] = "Number Below Action Level + S";
                textB[1] = SForm.get_String(b_FULL_PRECISION, (double)ii_Count_Below);
                outputF.PrintLine(textB, widthB, fontB, colorB, justB);
            }
            else
            {
                textB[0] = "Number Above Action Level";
                textB[1] = SForm.get_String(b_FULL_PRECISION, (double)ii_Count_Above);
                outputF.PrintLine(textB, widthB, fontB, colorB, justB);
                textB[0] = "Number Equal Action Level";
                textB[1] = SForm.get_String(b_FULL_PRECISION, (double)ii_Count_Equal);
                outputF.PrintLine(textB, widthB, fontB, colorB, justB);
                textB[0] = "Number Below Action Level";
                textB[1] = SForm.get_String(b_FULL_PRECISION, (double)ii_Count_Below);
                outputF.PrintLine(textB, widthB, fontB, colorB, justB);
            }
            // Blank line between the raw statistics and the hypothesis block.
            textA[0] = "";
            outputF.PrintLine(textA, widthA, fontA, colorA, justA);

            if (i_HT_SS_FULL_SIGN_FORM_CODE == 0)
            {
                // Resets to left alignment after the centred headings, for the hypothesis and
                // conclusion lines.
                justA[0] = 'l';
                // Trim strips any padding get_String adds, so the number sits tight inside the
                // sentence.
                textA[0] = "H0: Site Median <= "
                + SForm.get_String(b_FULL_PRECISION, d_HT_SS_FULL_SIGN_COMPLIMIT).Trim() + "   (Form 1)";

                outputF.PrintLine(textA, widthA, fontA, colorA, justA);

                textA[0] = "";
                outputF.PrintLine(textA, widthA, fontA, colorA, justA);

                textB[0] = "Test Value";
                textB[1] = SForm.get_String(b_FULL_PRECISION, d_Test_Value);
                outputF.PrintLine(textB, widthB, fontB, colorB, justB);
                textB[0] = "P-Value";
                textB[1] = SForm.get_String(b_FULL_PRECISION, d_Test_P_Value);
                outputF.PrintLine(textB, widthB, fontB, colorB, justB);

                textA[0] = "";
                outputF.PrintLine(textA, widthA, fontA, colorA, justA);
                // Alpha here is formatted with the precision flag forced to false, while the
                // closing p-value line formats it with b_FULL_PRECISION.
                textA[0] = "Conclusion with Alpha = "
                + SForm.get_String(false, d_Alpha).Trim();

                outputF.PrintLine(textA, widthA, fontA, colorA, justA);

                if (boo_Test_Result)
                {
                    // colorA is shared, so blue (do not reject) or red (reject) stays in force for
                    // the following lines until something changes it again.
                    colorA[0] = Color.Blue;
                    textA[0] = "   Do Not Reject H0 at the specified level of significance ("
                    + SForm.get_String(false, d_Alpha).Trim() + "), Conclude Median <= "
                    + SForm.get_String(b_FULL_PRECISION, d_HT_SS_FULL_SIGN_COMPLIMIT).Trim();
                }
                else
                {
                    colorA[0] = Color.Red;
                    textA[0] = "   Reject H0 at the specified level of significance ("
                    + SForm.get_String(false, d_Alpha).Trim() + "), Conclude Median > "
                    + SForm.get_String(b_FULL_PRECISION, d_HT_SS_FULL_SIGN_COMPLIMIT).Trim();
                }
                outputF.PrintLine(textA, widthA, fontA, colorA, justA);
            }

            if (i_HT_SS_FULL_SIGN_FORM_CODE == 1)
            {
                justA[0] = 'l';
                // Same layout as Form 1, with the inequalities reversed in both the null
                // hypothesis and the conclusions.
                textA[0] = "H0: Site Median >= "
                + SForm.get_String(b_FULL_PRECISION, d_HT_SS_FULL_SIGN_COMPLIMIT).Trim() + "   (Form 2)";

                outputF.PrintLine(textA, widthA, fontA, colorA, justA);

                textA[0] = "";
                outputF.PrintLine(textA, widthA, fontA, colorA, justA);

                textB[0] = "Test Value";
                textB[1] = SForm.get_String(b_FULL_PRECISION, d_Test_Value);
                outputF.PrintLine(textB, widthB, fontB, colorB, justB);
                textB[0] = "P-Value";
                textB[1] = SForm.get_String(b_FULL_PRECISION, d_Test_P_Value);
                outputF.PrintLine(textB, widthB, fontB, colorB, justB);
                textA[0] = "";
                outputF.PrintLine(textA, widthA, fontA, colorA, justA);
                textA[0] = "Conclusion with Alpha = "
                + SForm.get_String(false, d_Alpha).Trim();
                outputF.PrintLine(textA, widthA, fontA, colorA, justA);

                if (boo_Test_Result)
                {
                    colorA[0] = Color.Blue;
                    textA[0] = "   Do Not Reject H0 at the specified level of significance ("
                    + SForm.get_String(false, d_Alpha).Trim() + "), Conclude Median >= "
                    + SForm.get_String(b_FULL_PRECISION, d_HT_SS_FULL_SIGN_COMPLIMIT).Trim();
                }
                else
                {
                    colorA[0] = Color.Red;
                    textA[0] = "   Reject H0 at the specified level of significance ("
                    + SForm.get_String(false, d_Alpha).Trim() + "), Conclude Median < "
                    + SForm.get_String(b_FULL_PRECISION, d_HT_SS_FULL_SIGN_COMPLIMIT).Trim();
                }
                outputF.PrintLine(textA, widthA, fontA, colorA, justA);
            }

            if (i_HT_SS_FULL_SIGN_FORM_CODE == 2)
            {
                justA[0] = 'l';
                // Prints the limit and S separately rather than their sum, e.g. "10 + 2" instead
                // of 12.
                textA[0] = "H0: Site Median >= "
                + SForm.get_String(b_FULL_PRECISION, d_HT_SS_FULL_SIGN_COMPLIMIT).Trim()
                + " + " + SForm.get_String(b_FULL_PRECISION, d_HT_SS_FULL_SIGN_SUBDIFF).Trim() + " (Form 2)";

                outputF.PrintLine(textA, widthA, fontA, colorA, justA);

                textA[0] = "";
                outputF.PrintLine(textA, widthA, fontA, colorA, justA);

                textB[0] = "Test Value";
                textB[1] = SForm.get_String(b_FULL_PRECISION, d_Test_Value);
                outputF.PrintLine(textB, widthB, fontB, colorB, justB);

                textB[0] = "P-Value";
                textB[1] = SForm.get_String(b_FULL_PRECISION, d_Test_P_Value);
                outputF.PrintLine(textB, widthB, fontB, colorB, justB);

                textA[0] = "";
                outputF.PrintLine(textA, widthA, fontA, colorA, justA);
                textA[0] = "Conclusion with Alpha = "
                + SForm.get_String(false, d_Alpha).Trim();
                outputF.PrintLine(textA, widthA, fontA, colorA, justA);

                if (boo_Test_Result)
                {
                    colorA[0] = Color.Blue;
                    textA[0] = "   Do Not Reject H0 at the specified level of significance ("
                    + SForm.get_String(false, d_Alpha).Trim() + "), Conclude Median >= "
                    + SForm.get_String(b_FULL_PRECISION, d_HT_SS_FULL_SIGN_COMPLIMIT).Trim()
                    + " + " + SForm.get_String(b_FULL_PRECISION, d_HT_SS_FULL_SIGN_SUBDIFF).Trim();
                }
                else
                {
                    colorA[0] = Color.Red;
                    textA[0] = "   Reject H0 at the specified level of significance ("
                    + SForm.get_String(false, d_Alpha).Trim() + "), Conclude Median < "
                    + SForm.get_String(b_FULL_PRECISION, d_HT_SS_FULL_SIGN_COMPLIMIT).Trim()
                    + " + " + SForm.get_String(b_FULL_PRECISION, d_HT_SS_FULL_SIGN_SUBDIFF).Trim();
                }
                outputF.PrintLine(textA, widthA, fontA, colorA, justA);
            }

            if (i_HT_SS_FULL_SIGN_FORM_CODE == 3)
            {
                justA[0] = 'l';
                // The two-sided form prints no form label after the hypothesis.
                textA[0] = "H0: Site Median = "
                + SForm.get_String(b_FULL_PRECISION, d_HT_SS_FULL_SIGN_COMPLIMIT).Trim();

                outputF.PrintLine(textA, widthA, fontA, colorA, justA);

                textA[0] = "";
                outputF.PrintLine(textA, widthA, fontA, colorA, justA);

                textB[0] = "Test Value";
                textB[1] = SForm.get_String(b_FULL_PRECISION, d_Test_Value);
                outputF.PrintLine(textB, widthB, fontB, colorB, justB);
                textB[0] = "P-Value";
                textB[1] = SForm.get_String(b_FULL_PRECISION, d_Test_P_Value);
                outputF.PrintLine(textB, widthB, fontB, colorB, justB);

                textA[0] = "";
                outputF.PrintLine(textA, widthA, fontA, colorA, justA);
                textA[0] = "Conclusion with Alpha = "
                + SForm.get_String(false, d_Alpha).Trim();
                outputF.PrintLine(textA, widthA, fontA, colorA, justA);

                if (boo_Test_Result)
                {
                    colorA[0] = Color.Blue;
                    textA[0] = "   Do Not Reject H0 at the specified level of significance ("
                    + SForm.get_String(false, d_Alpha).Trim() + "), Conclude Median = "
                    + SForm.get_String(b_FULL_PRECISION, d_HT_SS_FULL_SIGN_COMPLIMIT).Trim();
                }
                else
                {
                    colorA[0] = Color.Red;
                    // Rejecting the two-sided hypothesis concludes only that the median differs,
                    // printed as "<>".
                    textA[0] = "   Reject H0 at the specified level of significance ("
                    + SForm.get_String(false, d_Alpha).Trim() + "), Conclude Median <> "
                    + SForm.get_String(b_FULL_PRECISION, d_HT_SS_FULL_SIGN_COMPLIMIT).Trim();
                }
                outputF.PrintLine(textA, widthA, fontA, colorA, justA);
            }

            // A summary comparison printed after whichever form block ran. Greater and equal both
            // print blue, less prints red. If none holds, as with a NaN p-value, textA and colorA
            // keep what the previous line set, and that text is printed again.
            if (d_Test_P_Value > d_Alpha)
            {
                colorA[0] = Color.Blue;
                textA[0] = "   P-Value > Alpha ("
                + SForm.get_String(b_FULL_PRECISION, d_Alpha).Trim() + ")";
            }

            if (d_Test_P_Value < d_Alpha)
            {
                colorA[0] = Color.Red;
                textA[0] = "   P-Value < Alpha ("
                + SForm.get_String(b_FULL_PRECISION, d_Alpha).Trim() + ")";
            }

            if (d_Test_P_Value == d_Alpha)
            {
                colorA[0] = Color.Blue;
                textA[0] = "   P-Value = Alpha ("
                + SForm.get_String(b_FULL_PRECISION, d_Alpha).Trim() + ")";
            }
            outputF.PrintLine(textA, widthA, fontA, colorA, justA);
            // The trailing blank line is printed with whatever colour the line above left in
            // colorA.
            textA[0] = "";
            outputF.PrintLine(textA, widthA, fontA, colorA, justA);
        }

        /// <summary>
        /// Prints the user-selected options for the Wilcoxon signed rank test: a brown bold title,
        /// then regular-weight label/value rows for the file, precision, CC, S, action level, and
        /// the null and alternative hypotheses for the form code. It only reads settings and runs
        /// no test.
        /// </summary>
        public void menuHT_SS_FULL_WSR_Header(string fileName, IOutputFormatter outputF, VarValTable varValTable)
        {
            bool b_FULL_PRECISION = (bool)varValTable[VAR.b_FULL_PRECISION];

            double d_HT_SS_FULL_WSR_CC = (double)varValTable[VAR.d_HT_SS_FULL_WSR_CC];
            double d_HT_SS_FULL_WSR_SUBDIFF = (double)varValTable[VAR.d_HT_SS_FULL_WSR_SUBDIFF];
            double d_HT_SS_FULL_WSR_COMPLIMIT = (double)varValTable[VAR.d_HT_SS_FULL_WSR_COMPLIMIT];
            int i_HT_SS_FULL_WSR_FORM_CODE = (int)varValTable[VAR.i_HT_SS_FULL_WSR_FORM_CODE];

            object[] textA = new Object[2];
            // Two columns: right-aligned labels and left-aligned values, per justA.
            int[] widthA = { 3, 9 };

            FontStyle[] fontA = { FontStyle.Bold, FontStyle.Bold };
            // Default FontStyle entries give regular weight for the option rows.
            FontStyle[] fontB = new FontStyle[2];
            Color[] colorA = { Color.Brown, Color.Brown };

            Color[] colorB = { Color.Black, Color.Black };
            char[] justA = { 'r', 'l' };

            // The title goes in the second column with an empty first cell.
            textA[0] = "";
            textA[1] = "Single Sample Wilcoxon Signed Rank Test for Full Data Sets without NDs";

            outputF.PrintLine(textA, widthA, fontA, colorA, justA);

            textA[0] = "User Selected Options";
            textA[1] = "";

            // Uses bold fontA with black colorB, so this subheading is bold but not brown.
            outputF.PrintLine(textA, widthA, fontA, colorB, justA);


            textA[0] = "From File   ";
            textA[1] = fileName;

            outputF.PrintLine(textA, widthA, fontB, colorB, justA);

            textA[0] = "Full Precision   ";
            textA[1] = (b_FULL_PRECISION) ? "ON" : "OFF";

            outputF.PrintLine(textA, widthA, fontB, colorB, justA);

            double d = d_HT_SS_FULL_WSR_CC;
            // The CC string gets a "%" suffix; TrimStart then removes any leading spaces so the
            // value sits flush against the label.
            string CC_Str_0 = SForm.get_Confidence_Coefficient_String(d);
            CC_Str_0 = CC_Str_0 + "%";
            char[] ch = (new[] { ' ' });

            textA[0] = "Confidence Coefficient   ";
            textA[1] = CC_Str_0.TrimStart(ch);

            outputF.PrintLine(textA, widthA, fontB, colorB, justA);

            d = d_HT_SS_FULL_WSR_SUBDIFF;
            textA[0] = "Substantial Difference   ";
            // "F3" always shows three decimals in the current culture, e.g. 2.5 prints as "2.500".
            textA[1] = d.ToString("F3");
            outputF.PrintLine(textA, widthA, fontB, colorB, justA);
            d = d_HT_SS_FULL_WSR_COMPLIMIT;
            textA[0] = "Action Level   ";
            textA[1] = d.ToString("F3");
            outputF.PrintLine(textA, widthA, fontB, colorB, justA);

            //define 4 situation...
            int i = i_HT_SS_FULL_WSR_FORM_CODE;
            // The four form codes match those of the sign test. For any other code neither branch
            // assigns textA[1], so the row repeats the action level string left from the row
            // before.
            textA[0] = "Selected Null Hypothesis   ";
            if (i == 0)
            {
                textA[1] = "Mean/Median Less Than or Equal to Action Level (Form 1)";
            }
            else if (i == 1)
            {
                textA[1] = "Mean/Median Greater Than or Equal to Action Level (Form 2)";
            }
            else if (i == 2)
            {
                textA[1] = "Mean/Median Greater Than or Equal to Action/Complaince Limit + Substantial Difference, S (Form 2)";
            }
            else if (i == 3)
            {
                textA[1] = "Mean/Median Equal to Action/Complaince Limit (2 Sided Alternative)";
            }

            outputF.PrintLine(textA, widthA, fontB, colorB, justA);

            // Same mapping for the alternative hypothesis. For an unmatched code textA[1] still
            // holds the action level string carried over from above.
            textA[0] = "Alternative Hypothesis   ";
            if (i == 0)
            {
                textA[1] = "Mean/Median Greater Than the Action Level";
            }
            else if (i == 1)
            {
                textA[1] = "Mean/Median Less Than the Action Level";
            }
            else if (i == 2)
            {
                textA[1] = "Mean/Median Less Than the Action/Complaince Limit + Substantial Difference, S";
            }
            else if (i == 3)
            {
                textA[1] = "Mean/Median Not Equal to Action/Complaince Limit";
            }

            outputF.PrintLine(textA, widthA, fontB, colorB, justA);
        }
    }
}
