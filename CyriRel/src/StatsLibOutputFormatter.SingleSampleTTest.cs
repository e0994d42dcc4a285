/*
 * Computes and prints a one-sample Student t-test report for one data column, and prints a header
 * block listing the user's options for a single-sample proportion test. The t-test method reads
 * its settings from the VarValTable and cleans the data through ScoutLib.PStat. It then computes
 * summary statistics with ScoutLib.GStat and uses the form code to choose which ScoutLib.HT
 * routines produce the t statistic, critical value and p-value. Every row is printed through
 * IOutputFormatter.PrintLine, which takes parallel arrays of cell text, column spans, font styles,
 * colors and alignment characters. Both methods change those arrays in place between calls, so a
 * style set for one row carries into later rows until it is reassigned.
 */
using System;
using System.Drawing;
using ScoutLib;
using System.IO;

namespace CyriRel
{
    public partial class StatsLibOutputFormatter
    {

        /// <summary>
        /// Builds the whole report for one column: a raw statistics block, then the hypothesis,
        /// test values and conclusion for the chosen form, then a p-value comparison line. Form
        /// codes 0 to 3 are handled. Any other code leaves the t statistic, critical value and
        /// p-value at NaN and prints only the raw statistics followed by blank lines. Reassigning
        /// dataArray below changes only the local reference, not the caller's variable.
        /// </summary>
        public void menuHT_SS_FULL_t_Test_Body(double[] dataArray,
            string ColumnName,
            IOutputFormatter outputF,
            VarValTable varValTable)
        {

            // The NaN starting values are what remain when formCode matches no branch below. Any
            // comparison with NaN is false, so none of the p-value branches at the end fires in
            // that case.
            double criticalValue = Double.NaN, pValue = Double.NaN, tCalcValue = Double.NaN;
            int number_Observations, emptyCells, activeCells;
            double minimum, maximum, mean, median, stddev, stddevmean;
            // A true value means "do not reject H0". It stays true when no form branch runs.
            bool formal_decision_rule = true;

            bool isFullPrecision = (bool)varValTable[VAR.b_FULL_PRECISION];

            double userDefConfidenceCoef = (double)varValTable[VAR.d_HT_SS_FULL_T_TEST_CC];
            // Alpha is the significance level shown in the labels and compared with the p-value. A
            // confidence coefficient of 0.95 gives alpha of about 0.05; the double subtraction is
            // not exactly 0.05.
            double alpha = (1 - userDefConfidenceCoef);

            // The screening level is the hypothesized mean passed to the t statistic routine and
            // printed in every H0 and conclusion line.
            double userDefScreeningLevel = (double)varValTable[VAR.d_HT_SS_FULL_T_TEST_COMPLIMIT];

            // userDif is read for every form but only form 2 uses it, both in the t statistic and
            // in the printed hypothesis text.
            double userDif = (double)varValTable[VAR.d_HT_SS_FULL_T_TEST_SUBDIFF];

            int formCode = (int)varValTable[VAR.i_HT_SS_FULL_T_TEST_FORM_CODE];


            // Order matters here. The missing-value count uses the count and array as received,
            // before the array is replaced. The count is then recomputed on the replaced array, so
            // every statistic and the printed degrees of freedom use the post-fix count.
            number_Observations = ScoutLib.PStat.calc_Number_Observations(dataArray);
            emptyCells = ScoutLib.PStat.get_No_Observation_Count(number_Observations, dataArray);
            dataArray = ScoutLib.PStat.get_Scout_Fix_Data_Array(number_Observations, dataArray);
            number_Observations = ScoutLib.PStat.calc_Number_Observations(dataArray);
            // activeCells holds the distinct-value count, which is printed under the label "Number
            // of Distinct Observations".
            activeCells = ScoutLib.Calc.Distinct_Count(number_Observations, dataArray);
            minimum = ScoutLib.GStat.calc_Minimum(number_Observations, dataArray);
            maximum = ScoutLib.GStat.calc_Maximum(number_Observations, dataArray);
            mean = ScoutLib.GStat.calc_Mean(number_Observations, dataArray);
            median = ScoutLib.GStat.calc_Median(number_Observations, dataArray);
            stddevmean = ScoutLib.GStat.calc_Standard_Error_of_the_Mean(number_Observations, dataArray);
            // The standard deviation routine takes the mean computed above, so the mean must be
            // computed before this line.
            stddev = ScoutLib.GStat.calc_Standard_Deviation(number_Observations, mean, dataArray);


            // Form 0 tests H0 that the mean is at most the screening level, and H0 stands while t
            // stays below the critical value. For example, with a critical value of 1.83, t = 1.2
            // gives true (do not reject), while t = 2.1 gives false (reject).
            if (formCode == 0)
            {
                tCalcValue = ScoutLib.HT.calc_Student_t_One_Sample_tCalc(number_Observations, userDefScreeningLevel, dataArray);
                criticalValue = ScoutLib.HT.calc_Student_t_One_Sample_Critical_Value_Form1(number_Observations, userDefConfidenceCoef);
                pValue = ScoutLib.HT.calc_Student_t_One_Sample_P_Value_Form1(number_Observations, tCalcValue);
                formal_decision_rule = (criticalValue > tCalcValue);
            }
            else if (formCode == 1)
            {
                // Form 1 tests H0 that the mean is at least the screening level, using the Form2
                // critical value and p-value routines. The comparison mirrors form 0: H0 stands
                // while t stays above the critical value.
                tCalcValue = ScoutLib.HT.calc_Student_t_One_Sample_tCalc(number_Observations, userDefScreeningLevel, dataArray);
                criticalValue = ScoutLib.HT.calc_Student_t_One_Sample_Critical_Value_Form2(number_Observations, userDefConfidenceCoef);
                pValue = ScoutLib.HT.calc_Student_t_One_Sample_P_Value_Form2(number_Observations, tCalcValue);
                formal_decision_rule = (criticalValue < tCalcValue);
            }
            else if (formCode == 2)
            {
                // Form 2 makes the same decision comparison as form 1, but calls the tCalc
                // overload that also takes userDif. The critical value and p-value routines are
                // the same as in form 1 and do not receive userDif.
                tCalcValue = ScoutLib.HT.calc_Student_t_One_Sample_tCalc(number_Observations, userDefScreeningLevel, userDif, dataArray);
                criticalValue = ScoutLib.HT.calc_Student_t_One_Sample_Critical_Value_Form2(number_Observations, userDefConfidenceCoef);
                pValue = ScoutLib.HT.calc_Student_t_One_Sample_P_Value_Form2(number_Observations, tCalcValue);
                formal_decision_rule = (criticalValue < tCalcValue);
            }
            else if (formCode == 3)
            {
                // Form 3 is two-sided: the critical value bounds t from above and its negation
                // bounds t from below. With a critical value of 2.0, t = 1.5 gives 1.5 < 2.0 (do
                // not reject), while t = -2.5 gives -2.5 > -2.0, which is false (reject).
                tCalcValue = ScoutLib.HT.calc_Student_t_One_Sample_tCalc(number_Observations, userDefScreeningLevel, dataArray);
                criticalValue = ScoutLib.HT.calc_Student_t_One_Sample_Critical_Value_2_Sided(number_Observations, userDefConfidenceCoef);
                pValue = ScoutLib.HT.calc_Student_t_One_Sample_P_Value_2_Sided(number_Observations, tCalcValue);

                // A t of exactly 0 takes the else branch and is compared against -criticalValue.
                if (tCalcValue > 0)
                {
                    formal_decision_rule = (tCalcValue < criticalValue);
                }
                else
                {
                    formal_decision_rule = (tCalcValue > (-criticalValue));
                }
            }


            // This defines a single-cell row spanning 6 columns, bold black and left aligned.
            // These five arrays are reused for every full-width line and changed in place, so each
            // PrintLine sees their contents as of that call.
            string[] cellData = new string[1];
            int[] cellDataXSpan = new int[] { 6 };
            FontStyle[] cellDataFontStyle = new FontStyle[] { FontStyle.Bold };
            Color[] cellDataFontColor = new Color[] { Color.Black };
            char[] cellDataOrientation = new char[] { 'l' };

            cellData[0] = "";
            outputF.PrintLine(cellData, cellDataXSpan, cellDataFontStyle, cellDataFontColor, cellDataOrientation);
            
            cellData[0] = ColumnName;
            outputF.PrintLine(cellData, cellDataXSpan, cellDataFontStyle, cellDataFontColor, cellDataOrientation);

            cellData[0] = "";
            outputF.PrintLine(cellData, cellDataXSpan, cellDataFontStyle, cellDataFontColor, cellDataOrientation);

            // The switch to centered alignment persists for the title, the "Raw Statistics" line
            // and the blank line after the raw statistics. Alignment is set back to left only
            // inside a form block.
            cellDataOrientation[0] = 'c';
            cellData[0] = "Single Sample t-Test";
            outputF.PrintLine(cellData, cellDataXSpan, cellDataFontStyle, cellDataFontColor, cellDataOrientation);
            cellData[0] = "";
            outputF.PrintLine(cellData, cellDataXSpan, cellDataFontStyle, cellDataFontColor, cellDataOrientation);

            cellData[0] = "Raw Statistics";
            outputF.PrintLine(cellData, cellDataXSpan, cellDataFontStyle, cellDataFontColor, cellDataOrientation);


            // This defines a two-cell label/value row: the label spans 4 columns right aligned and
            // the value spans 1 column left aligned.
            string[] cellData2 = new string[2];

            int[] cellDataXSpan2 = new int[] { 4, 1 };
            // Left at the default FontStyle value, which is Regular, so label/value rows are not
            // bold.
            FontStyle[] cellDataFontStyle2 = new FontStyle[2];
            // This color array is never changed, so every label/value row stays black. The
            // single-cell rows are different: their color changes at the conclusion.
            Color[] cellDataFontColor3 = new Color[] { Color.Black, Color.Black };
            char[] cellDataOrientation2 = new char[] { 'r', 'l' };

            cellData2[0] = "Number of Valid Observations";
            // Counts go through the same SForm.get_String call as the double statistics, with the
            // same full-precision flag.
            cellData2[1] = SForm.get_String(isFullPrecision, number_Observations);
            outputF.PrintLine(cellData2, cellDataXSpan2, cellDataFontStyle2, cellDataFontColor3, cellDataOrientation2);

            // This row appears only when at least one missing value was counted, so the raw
            // statistics block can differ by one row between columns.
            if (emptyCells > 0)
            {  
                cellData2[0] = "Number of Missing Values";
                cellData2[1] = SForm.get_String(isFullPrecision, emptyCells);
                outputF.PrintLine(cellData2, cellDataXSpan2, cellDataFontStyle2, cellDataFontColor3, cellDataOrientation2);
            }

            cellData2[0] = "Number of Distinct Observations";
            cellData2[1] = SForm.get_String(isFullPrecision, activeCells);
            outputF.PrintLine(cellData2, cellDataXSpan2, cellDataFontStyle2, cellDataFontColor3, cellDataOrientation2);

            cellData2[0] = "Minimum";
            cellData2[1] = SForm.get_String(isFullPrecision, minimum);
            outputF.PrintLine(cellData2, cellDataXSpan2, cellDataFontStyle2, cellDataFontColor3, cellDataOrientation2);

            cellData2[0] = "Maximum";
            cellData2[1] = SForm.get_String(isFullPrecision, maximum);
            outputF.PrintLine(cellData2, cellDataXSpan2, cellDataFontStyle2, cellDataFontColor3, cellDataOrientation2);

            cellData2[0] = "Mean";
            cellData2[1] = SForm.get_String(isFullPrecision, mean);
            outputF.PrintLine(cellData2, cellDataXSpan2, cellDataFontStyle2, cellDataFontColor3, cellDataOrientation2);

            cellData2[0] = "Median";
            cellData2[1] = SForm.get_String(isFullPrecision, median);
            outputF.PrintLine(cellData2, cellDataXSpan2, cellDataFontStyle2, cellDataFontColor3, cellDataOrientation2);

            cellData2[0] = "SD";
            cellData2[1] = SForm.get_String(isFullPrecision, stddev);
            outputF.PrintLine(cellData2, cellDataXSpan2, cellDataFontStyle2, cellDataFontColor3, cellDataOrientation2);

            cellData2[0] = "SE of Mean";
            cellData2[1] = SForm.get_String(isFullPrecision, stddevmean);
            outputF.PrintLine(cellData2, cellDataXSpan2, cellDataFontStyle2, cellDataFontColor3, cellDataOrientation2);

            // This blank line still uses the centered alignment set before the title.
            cellData[0] = "";
            outputF.PrintLine(cellData, cellDataXSpan, cellDataFontStyle, cellDataFontColor, cellDataOrientation);

            // Each form block prints the same sequence: H0 line, blank, test value, degrees of
            // freedom, critical value, p-value, blank, conclusion heading and a colored decision
            // line. A change to one block usually needs matching changes in the other three.
            if (formCode == 0)
            {
                // Trim strips any surrounding whitespace from the formatted number so it sits
                // directly after the operator text.
                cellData[0] = "H0: Site Mean <= " + SForm.get_String(isFullPrecision, userDefScreeningLevel).Trim() + "   (Form 1)";
                cellDataOrientation[0] = 'l';
                outputF.PrintLine(cellData, cellDataXSpan, cellDataFontStyle, cellDataFontColor, cellDataOrientation);
                cellData[0] = "";
                outputF.PrintLine(cellData, cellDataXSpan, cellDataFontStyle, cellDataFontColor, cellDataOrientation);


                cellData2[0] = "Test Value";
                cellData2[1] = SForm.get_String(isFullPrecision, tCalcValue);
                outputF.PrintLine(cellData2, cellDataXSpan2, cellDataFontStyle2, cellDataFontColor3, cellDataOrientation2);

                cellData2[0] = "Degrees of Freedom";
                // Degrees of freedom are printed as the post-fix count minus one; for example, 10
                // valid observations give 9.
                cellData2[1] = SForm.get_String(isFullPrecision, number_Observations - 1);
                outputF.PrintLine(cellData2, cellDataXSpan2, cellDataFontStyle2, cellDataFontColor3, cellDataOrientation2);

                // In labels, alpha is always formatted with full precision off, whatever the
                // user's flag. The p-value comparison line at the end formats alpha with the
                // user's flag.
                cellData2[0] = "Critical Value (" + SForm.get_String(false, alpha).Trim() + ")";
                cellData2[1] = SForm.get_String(isFullPrecision, criticalValue);
                outputF.PrintLine(cellData2, cellDataXSpan2, cellDataFontStyle2, cellDataFontColor3, cellDataOrientation2);

                cellData2[0] = "P-Value";
                cellData2[1] = SForm.get_String(isFullPrecision, pValue);
                outputF.PrintLine(cellData2, cellDataXSpan2, cellDataFontStyle2, cellDataFontColor3, cellDataOrientation2);                

                cellData[0] = "";
                outputF.PrintLine(cellData, cellDataXSpan, cellDataFontStyle, cellDataFontColor, cellDataOrientation);
                cellData[0] = "Conclusion with Alpha = " + SForm.get_String(false, alpha).Trim();
                outputF.PrintLine(cellData, cellDataXSpan, cellDataFontStyle, cellDataFontColor, cellDataOrientation);
                // Blue marks "do not reject" and red marks "reject". The color written into
                // cellDataFontColor[0] stays set for the p-value line and the trailing blank
                // unless it is overwritten.
                if (formal_decision_rule)
                {
                    cellDataFontColor[0] = Color.Blue;
                    cellData[0] = "   Do Not Reject H0, Conclude Mean <= " + SForm.get_String(isFullPrecision, userDefScreeningLevel).Trim();
                }
                else
                {
                    cellDataFontColor[0] = Color.Red;
                    cellData[0] = "   Reject H0, Conclude Mean > " + SForm.get_String(isFullPrecision, userDefScreeningLevel).Trim();
                }
           
                outputF.PrintLine(cellData, cellDataXSpan, cellDataFontStyle, cellDataFontColor, cellDataOrientation);
            }

            if (formCode == 1)
            {
                // Form 1 text reverses the operators of form 0; the layout is otherwise identical.
                cellData[0] = "H0: Site Mean >= " + SForm.get_String(isFullPrecision, userDefScreeningLevel).Trim() + "   (Form 2)";
                cellDataOrientation[0] = 'l';
                outputF.PrintLine(cellData, cellDataXSpan, cellDataFontStyle, cellDataFontColor, cellDataOrientation);
                cellData[0] = "";
                outputF.PrintLine(cellData, cellDataXSpan, cellDataFontStyle, cellDataFontColor, cellDataOrientation);


                cellData2[0] = "Test Value";
                cellData2[1] = SForm.get_String(isFullPrecision, tCalcValue);
                outputF.PrintLine(cellData2, cellDataXSpan2, cellDataFontStyle2, cellDataFontColor3, cellDataOrientation2);

                cellData2[0] = "Degrees of Freedom";
                cellData2[1] = SForm.get_String(isFullPrecision, number_Observations - 1);
                outputF.PrintLine(cellData2, cellDataXSpan2, cellDataFontStyle2, cellDataFontColor3, cellDataOrientation2);

                cellData2[0] = "Critical Value (" + SForm.get_String(false, alpha).Trim() + ")";
                cellData2[1] = SForm.get_String(isFullPrecision, criticalValue);
                outputF.PrintLine(cellData2, cellDataXSpan2, cellDataFontStyle2, cellDataFontColor3, cellDataOrientation2);

                cellData2[0] = "P-Value";
                cellData2[1] = SForm.get_String(isFullPrecision, pValue);
                outputF.PrintLine(cellData2, cellDataXSpan2, cellDataFontStyle2, cellDataFontColor3, cellDataOrientation2);

                cellData[0] = "";
                outputF.PrintLine(cellData, cellDataXSpan, cellDataFontStyle, cellDataFontColor, cellDataOrientation);
                cellData[0] = "Conclusion with Alpha = " + SForm.get_String(false, alpha).Trim();
                outputF.PrintLine(cellData, cellDataXSpan, cellDataFontStyle, cellDataFontColor, cellDataOrientation);
                if (formal_decision_rule)
                {
                    cellDataFontColor[0] = Color.Blue;
                    cellData[0] = "   Do Not Reject H0, Conclude Mean >= " + SForm.get_String(isFullPrecision, userDefScreeningLevel).Trim();
                }
                else
                {
                    cellDataFontColor[0] = Color.Red;
                    cellData[0] = "   Reject H0, Conclude Mean < " + SForm.get_String(isFullPrecision, userDefScreeningLevel).Trim();
                }

                outputF.PrintLine(cellData, cellDataXSpan, cellDataFontStyle, cellDataFontColor, cellDataOrientation);
            }


            if (formCode == 2)
            {
                // The shift is printed as the text "limit + difference", not as a computed sum; a
                // limit of 10 and a difference of 2 show as "10 + 2".
                cellData[0] = "H0: Site Mean >= " + SForm.get_String(isFullPrecision, userDefScreeningLevel).Trim() 
                    + " + " + SForm.get_String(isFullPrecision, userDif).Trim() + " (Form 2)";
                cellDataOrientation[0] = 'l';
                outputF.PrintLine(cellData, cellDataXSpan, cellDataFontStyle, cellDataFontColor, cellDataOrientation);
                cellData[0] = "";
                outputF.PrintLine(cellData, cellDataXSpan, cellDataFontStyle, cellDataFontColor, cellDataOrientation);

                cellData2[0] = "Test Value";
                cellData2[1] = SForm.get_String(isFullPrecision, tCalcValue);
                outputF.PrintLine(cellData2, cellDataXSpan2, cellDataFontStyle2, cellDataFontColor3, cellDataOrientation2);

                cellData2[0] = "Degrees of Freedom";
                cellData2[1] = SForm.get_String(isFullPrecision, number_Observations - 1);
                outputF.PrintLine(cellData2, cellDataXSpan2, cellDataFontStyle2, cellDataFontColor3, cellDataOrientation2);

                cellData2[0] = "Critical Value (" + SForm.get_String(false, alpha).Trim() + ")";
                cellData2[1] = SForm.get_String(isFullPrecision, criticalValue);
                outputF.PrintLine(cellData2, cellDataXSpan2, cellDataFontStyle2, cellDataFontColor3, cellDataOrientation2);

                cellData2[0] = "P-Value";
                cellData2[1] = SForm.get_String(isFullPrecision, pValue);
                outputF.PrintLine(cellData2, cellDataXSpan2, cellDataFontStyle2, cellDataFontColor3, cellDataOrientation2);

                cellData[0] = "";
                outputF.PrintLine(cellData, cellDataXSpan, cellDataFontStyle, cellDataFontColor, cellDataOrientation);
                cellData[0] = "Conclusion with Alpha = " + SForm.get_String(false, alpha).Trim();
                outputF.PrintLine(cellData, cellDataXSpan, cellDataFontStyle, cellDataFontColor, cellDataOrientation);
                if (formal_decision_rule)
                {
                    cellDataFontColor[0] = Color.Blue;
                    cellData[0] = "  Do Not Reject H0, Conclude Mean >= "
                        + SForm.get_String(isFullPrecision, userDefScreeningLevel).Trim() + " + "
                        + SForm.get_String(isFullPrecision, userDif).Trim();
                }
                else
                {
                    cellDataFontColor[0] = Color.Red;
                    cellData[0] = "  Reject H0, Conclude Mean < " + SForm.get_String(isFullPrecision, userDefScreeningLevel).Trim()
                        + " + " + SForm.get_String(isFullPrecision, userDif).Trim();
                }

                outputF.PrintLine(cellData, cellDataXSpan, cellDataFontStyle, cellDataFontColor, cellDataOrientation);
            }


            if (formCode == 3)
            {
                // The form 3 H0 line carries no form number, and its critical value row is
                // labelled "Two Sided".
                cellData[0] = "H0: Site Mean = " + SForm.get_String(isFullPrecision, userDefScreeningLevel).Trim();
                cellDataOrientation[0] = 'l';
                outputF.PrintLine(cellData, cellDataXSpan, cellDataFontStyle, cellDataFontColor, cellDataOrientation);
                cellData[0] = "";
                outputF.PrintLine(cellData, cellDataXSpan, cellDataFontStyle, cellDataFontColor, cellDataOrientation);

                cellData2[0] = "Test Value";
                cellData2[1] = SForm.get_String(isFullPrecision, tCalcValue);
                outputF.PrintLine(cellData2, cellDataXSpan2, cellDataFontStyle2, cellDataFontColor3, cellDataOrientation2);

                cellData2[0] = "Degrees of Freedom";
                cellData2[1] = SForm.get_String(isFullPrecision, number_Observations - 1);
                outputF.PrintLine(cellData2, cellDataXSpan2, cellDataFontStyle2, cellDataFontColor3, cellDataOrientation2);

                // The same critical value serves as both bounds in the decision above, so only one
                // value is printed.
                cellData2[0] = "Two Sided Critical Value (" + SForm.get_String(false, alpha).Trim() + ")";
                cellData2[1] = SForm.get_String(isFullPrecision, criticalValue);
                outputF.PrintLine(cellData2, cellDataXSpan2, cellDataFontStyle2, cellDataFontColor3, cellDataOrientation2);

                cellData2[0] = "P-Value";
                cellData2[1] = SForm.get_String(isFullPrecision, pValue);
                outputF.PrintLine(cellData2, cellDataXSpan2, cellDataFontStyle2, cellDataFontColor3, cellDataOrientation2);
   
                cellData[0] = "";
                outputF.PrintLine(cellData, cellDataXSpan, cellDataFontStyle, cellDataFontColor, cellDataOrientation);
                cellData[0] = "Conclusion with Alpha = " + SForm.get_String(false, alpha).Trim();
                outputF.PrintLine(cellData, cellDataXSpan, cellDataFontStyle, cellDataFontColor, cellDataOrientation);
                if (formal_decision_rule)
                {
                    cellDataFontColor[0] = Color.Blue;
                    cellData[0] = "   Do Not Reject H0, Conclude Mean = " + SForm.get_String(isFullPrecision, userDefScreeningLevel).Trim();
                }
                else
                {
                    cellDataFontColor[0] = Color.Red;
                    // "<>" is the not-equal symbol as it appears in the report.
                    cellData[0] = "   Reject H0, Conclude Mean <> " + SForm.get_String(isFullPrecision, userDefScreeningLevel).Trim();
                }

                outputF.PrintLine(cellData, cellDataXSpan, cellDataFontStyle, cellDataFontColor, cellDataOrientation);
                 
            }

            // These are three separate ifs, not an else-if chain; for any numeric p-value exactly
            // one of them matches. When the p-value is NaN, none matches, so the PrintLine below
            // reprints whatever text and color cellData still holds from the previous line.
            if (pValue > alpha)
            {
                cellDataFontColor[0] = Color.Blue;
                cellData[0] = "   P-Value > Alpha (" + SForm.get_String(isFullPrecision, alpha).Trim() + ")";
            }
            if (pValue < alpha)
            {
                cellDataFontColor[0] = Color.Red;
                cellData[0] = "   P-Value < Alpha (" + SForm.get_String(isFullPrecision, alpha).Trim() + ")";
            }
            // An exact tie is shown in blue, the same color as the greater-than case and as "do
            // not reject".
            if (pValue == alpha)
            {
                cellDataFontColor[0] = Color.Blue;
                cellData[0] = "   P-Value = Alpha (" + SForm.get_String(isFullPrecision, alpha).Trim() + ")";
            }
            outputF.PrintLine(cellData, cellDataXSpan, cellDataFontStyle, cellDataFontColor, cellDataOrientation);
            // This trailing blank line ends the column's report. It is printed in whatever color
            // the p-value line left set.
            cellData[0] = "";
            outputF.PrintLine(cellData, cellDataXSpan, cellDataFontStyle, cellDataFontColor, cellDataOrientation);

        }

        /// <summary>
        /// Prints the title and the user's chosen options for a single-sample proportion test as
        /// label/value rows. It only reads settings from varValTable and computes no statistics.
        /// </summary>
        public void menuHT_SS_FULL_Proportion_Header(String fileName, 
            IOutputFormatter outputF, 
            VarValTable varValTable
            )
        {
            string[] cellData = new string[2];
            // Labels span 3 columns right aligned; values span 9 columns left aligned.
            int[] cellDataXSpan = new int[] { 3, 9 };
            FontStyle[] cellDataFontStyle = new FontStyle[] { FontStyle.Bold, FontStyle.Bold };
            Color[] cellDataFontColor = new Color[] { Color.Brown, Color.Brown };
            // The option-row style array is left at the default Regular, so option rows are plain,
            // while the title row uses bold brown.
            FontStyle[] cellDataHeadFontStyle = new FontStyle[2];
            Color[] cellDataHeadFontColor = new Color[] { Color.Black, Color.Black };
            char[] cellDataOrientation = new char[] { 'r', 'l' };
            String tempStr;
            double cc;
            int formCode;
            // ch holds the space character that TrimStart removes from the front of the confidence
            // coefficient text.
            char[] ch = {' '};
            

            // First Title
            cellData[0] = "";
            cellData[1] = "Single Sample Proportion Test for Full Data Sets";
            outputF.PrintLine(cellData, cellDataXSpan, cellDataFontStyle, cellDataFontColor, cellDataOrientation);

            cellData[0] = "User Selected Options";
            cellData[1] = "";
            // This row combines the bold title styles with the black option colors.
            outputF.PrintLine(cellData, cellDataXSpan, cellDataFontStyle, cellDataHeadFontColor, cellDataOrientation);

            cellData[0] = "From File   ";
            cellData[1] = fileName;
            outputF.PrintLine(cellData, cellDataXSpan, cellDataHeadFontStyle, cellDataHeadFontColor, cellDataOrientation);

            cellData[0] = "Full Precision   ";
            cellData[1] = ((bool)varValTable[VAR.b_FULL_PRECISION])? "ON" : "OFF";
            outputF.PrintLine(cellData, cellDataXSpan, cellDataHeadFontStyle, cellDataHeadFontColor, cellDataOrientation);

            // cc is reused for three different settings in turn: the confidence coefficient, the
            // user proportion and the limit.
            cc = (double)varValTable[VAR.d_HT_SS_FULL_PROP_CC];
            // The "%" is appended before trimming, and TrimStart removes only leading spaces, so
            // the suffix is kept.
            tempStr = SForm.get_Confidence_Coefficient_String(cc) + "%";
            cellData[0] = "Confidence Coefficient   ";
            cellData[1] = tempStr.TrimStart(ch);
            outputF.PrintLine(cellData, cellDataXSpan, cellDataHeadFontStyle, cellDataHeadFontColor, cellDataOrientation);

            cc = (double)varValTable[VAR.d_HT_SS_FULL_PROP_PROPORTION];
            cellData[0] = "User Specified Proportion   ";
            // "F3" gives three fixed decimals in the current culture; 0.5 prints as "0.500" where
            // the period is the decimal separator.
            cellData[1] = cc.ToString("F3");
            outputF.PrintLine(cellData, cellDataXSpan, cellDataHeadFontStyle, cellDataHeadFontColor, cellDataOrientation);

            cc = (double)varValTable[VAR.d_HT_SS_FULL_PROP_COMPLIMIT];
            cellData[0] = "Action/Complaince Limit   ";
            cellData[1] = cc.ToString("F3");
            outputF.PrintLine(cellData, cellDataXSpan, cellDataHeadFontStyle, cellDataHeadFontColor, cellDataOrientation);

            // Codes 0, 1 and 2 map to Form 1, Form 2 and two-sided. In the t-test above, code 2 is
            // instead the shifted Form 2 and code 3 is two-sided. Any other code leaves
            // cellData[1] holding the limit text from the previous row, so that text is printed
            // again in both hypothesis rows.
            formCode = (int)varValTable[VAR.i_HT_SS_FULL_PROP_FORM_CODE];
            cellData[0] = "Select Null Hypothesis   ";
            if (formCode == 0)
            {
                cellData[1] = "Site Proportion (P) Less Than or Equal to User Specified Proportion (Form 1)";
            }
            else if (formCode == 1)
            {
                cellData[1] = "Site Proportion (P) Greater Than or Equal to User Specified Proportion (Form 2)";
            }
            else if (formCode == 2)
            {
                cellData[1] = "Site Proportion (P) Equal to User Specified Proportion (2 Sided Alternative)";
            }
            outputF.PrintLine(cellData, cellDataXSpan, cellDataHeadFontStyle, cellDataHeadFontColor, cellDataOrientation);

            // The alternative text for each code is the complement of the null text above, so the
            // two if chains must be edited together.
            cellData[0] = "Alternative Hypothesis   ";
            if (formCode == 0)
            {
                cellData[1] = "Site Proportion (P) Greater Than the User Specified Proportion";
            }
            else if (formCode == 1)
            {
                cellData[1] = "Site Proportion (P) Less Than the User Specified Proportion";
            }
            else if (formCode == 2)
            {
                cellData[1] = "Site Proportion (P) Not Equal to User Specified Proportion";
            }
           outputF.PrintLine(cellData, cellDataXSpan, cellDataHeadFontStyle, cellDataHeadFontColor, cellDataOrientation);  
        }

    }
}
