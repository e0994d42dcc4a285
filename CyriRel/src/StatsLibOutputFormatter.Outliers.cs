/*
 * Builds outlier-test reports and Q-Q plot inputs for data columns that may carry non-detect
 * flags. The Body methods clean the raw value and detect arrays with DC.ScoutFix. The
 * non-detect-at-half variant halves non-detects, while the exclude variant keeps only the array
 * from NDStat.get_Detection_Array. Both then choose a test by sample size: Dixon for 3 to 24
 * values, Rosner for 25 to 5000, and menuOT_No_Test otherwise. Header methods print the user
 * options from the same VarValTable keys their Body methods read. Printed rows go through
 * IOutputFormatter.PrintLine as parallel per-cell arrays of data, column widths, font styles,
 * colors and justification characters.
 */
using System;
using ScoutLib;
using System.Drawing;
using BlockA;

namespace CyriRel
{
    public partial class StatsLibOutputFormatter
    {
        /// <summary>
        /// Runs Rosner's multi-outlier test for num_outliers suspected values and prints a summary,
        /// a per-step table and a verdict at the 5% and 1% levels. It returns early, after printing
        /// a warning, when the standard deviation is below 1e-10, so none of the UOut Rosner
        /// routines are called for near-constant data.
        /// </summary>
        private void menuOT_Rosner_Test(int n, int num_outliers, double[] data,
                                        string columnName, IOutputFormatter outputF)
        {
            int i;

            int outlier_Test_5 = 0; //Using "Statistical Decision Making,
            int outlier_Test_1 = 0; //Barnett & Lewis, pp. 302, Table 4"
            bool print_Full_Precision = false;

            // The single-cell title style set: bold, black and centred. It is reused for the blank
            // line and for the heading.
            Object[] theData = new Object[1];

            int[] theCols = { 8 };
            FontStyle[] theFontStyle = { FontStyle.Bold };
            Color[] theFontColor = { Color.Black };
            char[] theJust = { 'c' };

            Object[] theData3 = new Object[1];
            int[] theCols3 = { 12 };
            // A freshly allocated FontStyle array holds the zero value, which is
            // FontStyle.Regular, so the message rows print unbolded.
            FontStyle[] theFontStyle3 = new FontStyle[1];
            Color[] theFontColor3 = { Color.Black };
            char[] theJust3 = { 'l' };

            theData[0] = "";
            outputF.PrintLine(theData, theCols, theFontStyle, theFontColor, theJust);

            theData[0] = "Rosner's Outlier Test for " + columnName;
            outputF.PrintLine(theData, theCols, theFontStyle, theFontColor, theJust);
            outputF.PrintBlankLine(7);
            outputF.PrintBlankLine(5);

            // From here on, theCols is the two-cell layout (label right-justified, value
            // left-justified) used for the summary rows.
            theCols = new int[2];
            theCols[0] = 3;
            theCols[1] = 2;

            FontStyle[] theFontStyle2 = new FontStyle[2];
            theFontStyle2[0] = FontStyle.Bold;
            theFontStyle2[1] = FontStyle.Bold;

            Color[] theFontColor2 = new Color[2];
            theFontColor2[0] = Color.Black;
            theFontColor2[1] = Color.Black;

            char[] theJust2 = new char[2];
            theJust2[0] = 'r';
            theJust2[1] = 'l';
            theData = new Object[2];
            theData[0] = "Mean";
            theData[1] = SForm.get_String(false, GStat.calc_Mean(n, data));
            outputF.PrintLine(theData, theCols, theFontStyle2, theFontColor2, theJust2);
            theData[0] = "Standard Deviation";
            theData[1] = SForm.get_String(false, GStat.calc_Standard_Deviation(n, data));
            outputF.PrintLine(theData, theCols, theFontStyle2, theFontColor2, theJust2);
            // The threshold 1e-10 treats the data as constant, because a near-zero standard
            // deviation would make the Rosner test values meaningless. Both messages use theCols3,
            // and the second switches the colour to blue.
            if (GStat.calc_Standard_Deviation(n, data) < (1e-10))
            {
                theFontColor3[0] = Color.Red;
                outputF.PrintBlankLine(12);
                theData3[0] = "Since there is little variation Rosner Test won't work - No calculations will be performed";
                outputF.PrintLine(theData3, theCols3, theFontStyle3, theFontColor3, theJust3);
                outputF.PrintBlankLine(12);
                theFontColor3[0] = Color.Blue;
                theData3[0] = "Note: Since SD is small the chances of having an outlier in this dataset are also small.";
                outputF.PrintLine(theData3, theCols3, theFontStyle3, theFontColor3, theJust3);
                outputF.PrintBlankLine(12);

                return;
            }
            double[] xArray;
            double[] criticalValue_Level_5 = new double[num_outliers];
            double[] criticalValue_Level_1 = new double[num_outliers];
            double[] rosnerValue_det = new double[num_outliers];
            bool[] boolean_test_5 = new bool[num_outliers];
            bool[] boolean_test_1 = new bool[num_outliers];

            string outlier_5 = null;
            string outlier_1 = null;

            string[] tempArray;

            int j;

            double[,] xArray1;
            // xArray1 holds one row per removal step. The table headers show its columns: 0 is the
            // mean, 1 is the sd, 2 is the suspected value and 3 is the observation number stored
            // as a double. xArray holds the matching test statistic per step.
            xArray1 = UOut.calc_Rosner_Suspected_Outlier_Values(n, num_outliers, data);
            xArray = UOut.calc_Rosner_Test_Values(n, num_outliers, data);

            for (i = 0; i < num_outliers; i++)
            {
                criticalValue_Level_5[i] = UOut.get_R95(n, i + 1);
                criticalValue_Level_1[i] = UOut.get_R95(n, i + 1);
            }
            // The 0.95 and 0.99 confidence levels correspond to the 5% and 1% significance levels
            // named in the printed verdicts. Each call returns one flag per step.
            boolean_test_5 = UOut.calc_Rosner_Test(data, 0.95, num_outliers);
            boolean_test_1 = UOut.calc_Rosner_Test(data, 0.99, num_outliers);

            // Step numbers passed to the critical-value lookups are 1-based (j + 1), so row j of
            // the table pairs with the critical value for removing j + 1 values.
            for (j = 0; j < num_outliers; j++)
            {
                criticalValue_Level_5[j] = UOut.get_R95(n, j + 1);
                criticalValue_Level_1[j] = UOut.get_R99(n, j + 1);
            }
            // The count of outliers is the highest step whose flag is true, not the number of true
            // flags. For example, with four steps flagged {true, false, true, false}, the loop
            // stops at 3, so the first three suspected values are reported. If num_outliers is 0,
            // the count stays 0.
            outlier_Test_5 = num_outliers;

            while (outlier_Test_5 > 0 && boolean_test_5[outlier_Test_5 - 1] == false)
                --outlier_Test_5;

            // The comma list is built only for two or more outliers, because a single outlier gets
            // its own sentence built from xArray1[0, 2]. Further down, outlier_5 is read only
            // inside the branch where outlier_Test_5 > 1, so it is non-null there.
            if (outlier_Test_5 > 1)
            {
                outlier_5 = SForm.get_String(print_Full_Precision, xArray1[0, 2]).Trim();

                for (i = 1; i < outlier_Test_5; i++)
                    outlier_5 = outlier_5 + ", " + SForm.get_String(print_Full_Precision, xArray1[i, 2]).Trim();
            }

            // This is the same backward scan as above, applied to the 1% flags, so the two levels
            // can report different counts.
            outlier_Test_1 = num_outliers;

            while (outlier_Test_1 > 0 && boolean_test_1[outlier_Test_1 - 1] == false)
                --outlier_Test_1;

            if (outlier_Test_1 > 1)
            {
                outlier_1 = SForm.get_String(print_Full_Precision, xArray1[0, 2]).Trim();
                for (i = 1; i < outlier_Test_1; i++)
                    outlier_1 = outlier_1 + ", " + SForm.get_String(print_Full_Precision, xArray1[i, 2]).Trim();
            }
            theData[0] = "Number of data";
            theData[1] = "  " + n.ToString();
            outputF.PrintLine(theData, theCols, theFontStyle2, theFontColor2, theJust2);
            theData[0] = "Number of suspected outliers";
            theData[1] = "  " + num_outliers.ToString();
            outputF.PrintLine(theData, theCols, theFontStyle2, theFontColor2, theJust2);
            outputF.PrintBlankLine(7);

            // The results table has eight equal-width right-justified columns. It gets two header
            // rows followed by one row per step.
            Object[] theData4 = new Object[8];

            int[] theCols1 = { 1, 1, 1, 1, 1, 1, 1, 1 };
            // Left at the zero value, FontStyle.Regular, for every table cell.
            FontStyle[] theFontStyle1 = new FontStyle[8];

            Color[] theFontColor1 = new Color[8];
            theFontColor1[0] = Color.Black;
            theFontColor1[1] = Color.Black;
            theFontColor1[2] = Color.Black;
            theFontColor1[3] = Color.Black;
            theFontColor1[4] = Color.Black;
            theFontColor1[5] = Color.Black;
            theFontColor1[6] = Color.Black;
            theFontColor1[7] = Color.Black;

            char[] theJust1 = { 'r', 'r', 'r', 'r', 'r', 'r', 'r', 'r' };

            theData4[0] = "";
            theData4[1] = "";
            theData4[2] = "";
            theData4[3] = "Potential";
            theData4[4] = "Obs.";
            theData4[5] = "Test";
            theData4[6] = "Critical";
            theData4[7] = "Critical";
            outputF.PrintLine(theData4, theCols1, theFontStyle1, theFontColor1, theJust1);
            theData4[0] = "#";
            theData4[1] = "Mean";
            theData4[2] = "sd";
            theData4[3] = "outlier";
            theData4[4] = "Number";
            theData4[5] = "value";
            theData4[6] = "value (5%)";
            theData4[7] = "value (1%)";

            outputF.PrintLine(theData4, theCols1, theFontStyle1, theFontColor1, theJust1);
            for (j = 0; j < num_outliers; j++)
            {
                theData4[0] = (j + 1).ToString();
                theData4[1] = SForm.get_String(false, xArray1[j, 0]);
                theData4[2] = SForm.get_String(false, xArray1[j, 1]);
                theData4[3] = SForm.get_String(false, xArray1[j, 2]);
                // The observation number is stored as a double. Adding 0.01 before truncating
                // keeps a value such as 4.9999999 from becoming 4 instead of 5.
                theData4[4] = SForm.get_String(false, (int)(xArray1[j, 3] + 0.01));
                theData4[5] = SForm.get_String(false, xArray[j]);
                theData4[6] = SForm.get_String(false, criticalValue_Level_5[j]);
                theData4[7] = SForm.get_String(false, criticalValue_Level_1[j]);
                outputF.PrintLine(theData4, theCols1, theFontStyle1, theFontColor1, theJust1);
            }
            outputF.PrintBlankLine(8);

            // This branch has three outcomes: exactly one outlier (named in red), several (listed
            // in red) or none (a blue message).
            if (outlier_Test_5 > 0)
            {
                if (outlier_Test_5 == 1)
                {
                    // The colour is reset to black because the shared theFontColor3 array may
                    // still hold a colour set by earlier output.
                    theFontColor3[0] = Color.Black;
                    tempArray = new string[1];
                    tempArray[0] = "For 5% Significance Level, there is 1 Potential Outlier";
                    outputF.PrintLine(tempArray, theCols3, theFontStyle3,
                                      theFontColor3, theJust3);
                    theFontColor3[0] = Color.Red;
                    tempArray = new string[1];
                    tempArray[0] = "Therefore, Observation " +
                                    SForm.get_String(print_Full_Precision, xArray1[0, 2]).Trim() +
                                   " is a Potential Statistical Outlier";
                    outputF.PrintLine(tempArray, theCols3, theFontStyle3, theFontColor3,
                                     theJust3);
                }
                else
                {
                    theFontColor3[0] = Color.Black;
                    tempArray = new string[1];
                    tempArray[0] = "For 5% significance level, there are " +
                                                       outlier_Test_5.ToString() +
                                                       " Potential Outliers";
                    outputF.PrintLine(tempArray, theCols3, theFontStyle3,
                                     theFontColor3, theJust3);
                    tempArray[0] = "Therefore, Potential Statistical Outliers are";
                    outputF.PrintLine(tempArray, theCols3, theFontStyle3,
                                     theFontColor3, theJust3);
                    theFontColor3[0] = Color.Red;

                    // When the joined list is longer than 120 characters, each suspected value is
                    // printed on its own indented line instead of as one long row.
                    if (outlier_5.Length > 120)
                    {
                        for (i = 0; i < outlier_Test_5; i++)
                        {
                            tempArray[0] = "   " + xArray1[i, 2].ToString().Trim();

                            outputF.PrintLine(tempArray, theCols3, theFontStyle3,
                                             theFontColor3, theJust3);
                        }
                    }
                    else
                    {
                        tempArray[0] = outlier_5;
                        outputF.PrintLine(tempArray, theCols3, theFontStyle3, theFontColor3,
                                          theJust3);
                    }
                }
            }
            else
            {
                theFontColor3[0] = Color.Blue;
                tempArray = new string[1];
                tempArray[0] = "For 5% Significance Level, there is no Potential Outlier ";
                outputF.PrintLine(tempArray, theCols3, theFontStyle3,
                                 theFontColor3, theJust3);
            }
            outputF.PrintBlankLine(7);
            // This mirrors the 5% block using the 1% count and outlier_1. The only differences are
            // the indent on the per-line listing and the wording of the messages.
            if (outlier_Test_1 > 0)
            {
                if (outlier_Test_1 == 1)
                {
                    theFontColor3[0] = Color.Black;
                    tempArray = new string[1];
                    tempArray[0] = "For 1% Significance Level, there is 1 Potential Outlier";
                    outputF.PrintLine(tempArray, theCols3, theFontStyle3,
                                     theFontColor3, theJust3);
                    theFontColor3[0] = Color.Red;
                    tempArray = new string[1];
                    tempArray[0] = "Therefore, Observation " +
                                    SForm.get_String(print_Full_Precision, xArray1[0, 2]).Trim() +
                                   " is a Potential Statistical Outlier";
                    outputF.PrintLine(tempArray, theCols3, theFontStyle3, theFontColor3,
                                     theJust3);
                }
                else
                {
                    theFontColor3[0] = Color.Black;
                    tempArray = new string[1];
                    tempArray[0] = "For 1% Significance Level, there are " +
                                                       outlier_Test_1.ToString() +
                                                       " Potential Outliers";
                    outputF.PrintLine(tempArray, theCols3, theFontStyle3,
                                     theFontColor3, theJust3);
                    tempArray[0] = "Therefore, Potential Statistical Outliers are";
                    outputF.PrintLine(tempArray, theCols3, theFontStyle3,
                                     theFontColor3, theJust3);
                    theFontColor3[0] = Color.Red;
                    if (outlier_1.Length > 120)
                    {
                        for (i = 0; i < outlier_Test_1; i++)
                        {
                            tempArray[0] = "  " + xArray1[i, 2].ToString().Trim();
                            outputF.PrintLine(tempArray, theCols3, theFontStyle3,
                                             theFontColor3, theJust3);
                        }
                    }
                    else
                    {
                        tempArray[0] = outlier_1;
                        outputF.PrintLine(tempArray, theCols3, theFontStyle3,
                                         theFontColor3, theJust3);
                    }
                }
            }
            else
            {
                theFontColor3[0] = Color.Blue;
                tempArray = new string[1];
                tempArray[0] = "For 1% Significance Level, there is no Potential Outlier ";
                outputF.PrintLine(tempArray, theCols3, theFontStyle3,
                                  theFontColor3, theJust3);
            }
            outputF.PrintBlankLine(7);
        }

        /// <summary>
        /// Runs Dixon's test for a single outlier at each tail and prints the 10%, 5% and 1%
        /// critical values, the test statistic per tail and a verdict per level. Callers in this
        /// class pass n of at least 3, and the code reads dataArray1[n - 1] and dataArray1[0].
        /// </summary>
        public void menuOT_Dixon_Test(int n, double[] data,
                                      string columnName, IOutputFormatter outputF)
        {
            // The test statistics and the reported values come from this ordered copy. Index n - 1
            // is labelled the upper tail and index 0 the lower tail, so the code treats the
            // ordering as ascending.
            double[] dataArray1 = Transform.get_Ordered_Array(n, data);
            double test_Statistic_High = UOut.calc_Dixon_Test_High_Values(n, dataArray1);
            double test_Statistic_Low = UOut.calc_Dixon_Test_Low_Values(n, dataArray1);

            double critical_Value_90 = UOut.get_Dixon_Test_Critical_Value(n, 0.90);
            double critical_Value_95 = UOut.get_Dixon_Test_Critical_Value(n, 0.95);
            double critical_Value_99 = UOut.get_Dixon_Test_Critical_Value(n, 0.99);

            // do_Dixon_Test receives the unordered data, and the third argument selects the tail:
            // true for upper, false for lower.
            bool test_Outlier_High_90 = UOut.do_Dixon_Test(data, 0.90, true);
            bool test_Outlier_High_95 = UOut.do_Dixon_Test(data, 0.95, true);
            bool test_Outlier_High_99 = UOut.do_Dixon_Test(data, 0.99, true);

            bool test_Outlier_Low_90 = UOut.do_Dixon_Test(data, 0.90, false);
            bool test_Outlier_Low_95 = UOut.do_Dixon_Test(data, 0.95, false);
            bool test_Outlier_Low_99 = UOut.do_Dixon_Test(data, 0.99, false);

            Object[] theData = new Object[1];

            int[] theCols = { 5 };
            FontStyle[] theFontStyle = { FontStyle.Bold };
            Color[] theFontColor = { Color.Black };
            char[] theJust = { 'c' };
            theData[0] = "";
            outputF.PrintLine(theData, theCols, theFontStyle, theFontColor, theJust);

            theData[0] = "Dixon's Outlier Test for " + columnName;
            outputF.PrintLine(theData, theCols, theFontStyle, theFontColor, theJust);
            outputF.PrintSubHeading("");

            int[] theCols1 = { 5 };
            // Starts as FontStyle.Regular. The single style and colour cells are then switched
            // between bold and regular, and between black and red, as each row is printed.
            FontStyle[] theFontStyle1 = new FontStyle[1];

            Color[] theFontColor1 = new Color[1];
            theFontColor1[0] = Color.Black;

            char[] theJust1 = { 'l' };

            theData[0] = "Number of data = " + n.ToString();
            outputF.PrintLine(theData, theCols1, theFontStyle1, theFontColor1, theJust1);

            theData[0] = "10% critical value: " + critical_Value_90.ToString();
            outputF.PrintLine(theData, theCols1, theFontStyle1, theFontColor1, theJust1);

            theData[0] = "5% critical value: " + critical_Value_95.ToString();
            outputF.PrintLine(theData, theCols1, theFontStyle1, theFontColor1, theJust1);

            theData[0] = "1% critical value: " + critical_Value_99.ToString();
            outputF.PrintLine(theData, theCols1, theFontStyle1, theFontColor1, theJust1);

            outputF.PrintSubHeading("");
            theData[0] = "1.  Data Value " + dataArray1[n - 1] + " is a Potential Outlier (Upper Tail)?";
            theFontStyle1[0] = FontStyle.Bold;
            outputF.PrintLine(theData, theCols1, theFontStyle1, theFontColor1, theJust1);

            outputF.PrintSubHeading("");
            theData[0] = "Test Statistic: " + test_Statistic_High.ToString("F3");
            theFontStyle1[0] = FontStyle.Regular;
            outputF.PrintLine(theData, theCols1, theFontStyle1, theFontColor1, theJust1);

            outputF.PrintSubHeading("");
            // A true result from do_Dixon_Test is reported in black as "not an outlier". A false
            // result is reported in red as "an outlier".
            if (test_Outlier_High_90 == true)
            {
                theData[0] = "For 10% significance level, " + dataArray1[n - 1] + " is not an outlier.";
                theFontColor1[0] = Color.Black;
            }
            else
            {
                theFontColor1[0] = Color.Red;
                theData[0] = "For 10% significance level, " + dataArray1[n - 1] + " is an outlier. ";
            }
            outputF.PrintLine(theData, theCols1, theFontStyle1, theFontColor1, theJust1);
            if (test_Outlier_High_95 == true)
            {
                theFontColor1[0] = Color.Black;
                theData[0] = "For 5% significance level, " + dataArray1[n - 1] + " is not an outlier.";
            }
            else
            {
                theFontColor1[0] = Color.Red;
                theData[0] = "For 5% significance level, " + dataArray1[n - 1] + " is an outlier.";
            }
            outputF.PrintLine(theData, theCols1, theFontStyle1, theFontColor1, theJust1);
            if (test_Outlier_High_99 == true)
            {
                theFontColor1[0] = Color.Black;
                theData[0] = "For 1% significance level, " + dataArray1[n - 1] + " is not an outlier.";
            }
            else
            {
                theFontColor1[0] = Color.Red;
                theData[0] = "For 1% significance level, " + dataArray1[n - 1] + " is an outlier.";
            }
            outputF.PrintLine(theData, theCols1, theFontStyle1, theFontColor1, theJust1);

            outputF.PrintSubHeading("");
            // The last upper-tail verdict may have left the shared colour red, so it is set back
            // to black before the lower-tail heading.
            theFontColor1[0] = Color.Black;
            theData[0] = "2. Data Value " + dataArray1[0] + " is a Potential Outlier (Lower Tail)?";
            theFontStyle1[0] = FontStyle.Bold;
            outputF.PrintLine(theData, theCols1, theFontStyle1, theFontColor1, theJust1);

            outputF.PrintSubHeading("");
            theData[0] = "Test Statistic: " + test_Statistic_Low.ToString("F3");
            theFontStyle1[0] = FontStyle.Regular;
            outputF.PrintLine(theData, theCols1, theFontStyle1, theFontColor1, theJust1);

            outputF.PrintSubHeading("");
            if (test_Outlier_Low_90 == true)
            {
                theData[0] = "For 10% significance level, " + dataArray1[0] + " is not an outlier.";
                theFontColor1[0] = Color.Black;
            }
            else
            {
                theFontColor1[0] = Color.Red;
                theData[0] = "For 10% significance level, " + dataArray1[0] + " is an outlier. ";
            }
            outputF.PrintLine(theData, theCols1, theFontStyle1, theFontColor1, theJust1);
            if (test_Outlier_Low_95 == true)
            {
                theFontColor1[0] = Color.Black;
                theData[0] = "For 5% significance level, " + dataArray1[0] + " is not an outlier.";
            }
            else
            {
                theFontColor1[0] = Color.Red;
                theData[0] = "For 5% significance level, " + dataArray1[0] + " is an outlier.";
            }
            outputF.PrintLine(theData, theCols1, theFontStyle1, theFontColor1, theJust1);
            if (test_Outlier_Low_99 == true)
            {
                theFontColor1[0] = Color.Black;
                theData[0] = "For 1% significance level, " + dataArray1[0] + " is not an outlier.";
            }
            else
            {
                theFontColor1[0] = Color.Red;
                theData[0] = "For 1% significance level, " + dataArray1[0] + " is an outlier.";
            }
            outputF.PrintLine(theData, theCols1, theFontStyle1, theFontColor1, theJust1);
            outputF.PrintSubHeading("");
        }

        /// <summary>
        /// Prints the option block for the non-detect-at-half outlier run. It shows the source file
        /// name, the full-precision flag, a fixed Dixon count of 1 and the Rosner suspected-outlier
        /// count from VarValTable.
        /// </summary>
        public void menuOT_WND_DL2_Header(string fileName, IOutputFormatter outputF,
                                          VarValTable varValTable)
        {
            bool b_FULL_PRECISION;
            int i_OT_WND_DL2_NUM_OUTLIERS;

            Object[] theData = new Object[2];

            int[] theCols = { 4, 8 };
            FontStyle[] theFontStyle = { FontStyle.Bold, FontStyle.Bold };
            FontStyle[] theFontStyle1 = new FontStyle[2];

            Color[] theFontColor = { Color.Brown, Color.Brown };
            Color[] theFontColor1 = new Color[2];
            theFontColor1[0] = Color.Black;
            theFontColor1[1] = Color.Black;

            char[] theJust = { 'r', 'l' };

            theData[0] = "";
            theData[1] = "Outlier Tests for Selected Variables";
            outputF.PrintLine(theData, theCols, theFontStyle, theFontColor, theJust);

            theData[0] = "User Selected Options";
            theData[1] = "";
            // This row uses bold styles with the black colours, unlike the brown title row above
            // it.
            outputF.PrintLine(theData, theCols, theFontStyle, theFontColor1, theJust);

            theData[0] = "From File   ";
            theData[1] = fileName;
            outputF.PrintLine(theData, theCols, theFontStyle1, theFontColor1, theJust);

            // Unboxing with (bool) requires the table entry to hold a boxed bool. Any other stored
            // type throws InvalidCastException.
            b_FULL_PRECISION = (bool)varValTable[VAR.b_FULL_PRECISION];
            theData[0] = "Full Precision   ";
            theData[1] = b_FULL_PRECISION ? "ON" : "OFF";
            outputF.PrintLine(theData, theCols, theFontStyle1, theFontColor1, theJust);

            theData[0] = "Test for Suspected Outliers with Dixon test   ";
            // A boxed int is stored here, while the other value cells hold strings. PrintLine
            // takes object cells, so both are accepted.
            theData[1] = 1;
            outputF.PrintLine(theData, theCols, theFontStyle1, theFontColor1, theJust);
            // The (int) unboxing likewise needs a boxed int under this key, and
            // menuOT_WND_DL2_Body reads the same key.
            i_OT_WND_DL2_NUM_OUTLIERS =
                    (int)varValTable[VAR.i_OT_WND_DL2_NUM_OUTLIERS];
            theData[0] = "Test for Suspected Outliers for Rosner test   ";
            theData[1] = i_OT_WND_DL2_NUM_OUTLIERS.ToString();
            outputF.PrintLine(theData, theCols, theFontStyle1, theFontColor1, theJust);
            outputF.PrintHeading("", 12, Color.Brown);
        }

        /// <summary>
        /// Prepares one column with each non-detect replaced by half its value, then dispatches to
        /// no test, Dixon or Rosner by the cleaned count n.
        /// </summary>
        public void menuOT_WND_DL2_Body(double[] raw_dataArray, double[] raw_detectsArray,
                                    string columnName, IOutputFormatter outputF,
                                    VarValTable varValTable)
        {
            int i, n;

            string[] lbl_Data = null;
            double[] data_Array = null;
            double[] detects_Array = null;

            // DC.ScoutFix returns the cleaned count n and the value and detect arrays through out
            // parameters. A null array is treated as unusable data, which is logged with the
            // column name and ends the method without printing.
            DC.ScoutFix(raw_dataArray, raw_detectsArray, out n,
                        out data_Array, out detects_Array, out lbl_Data);

            if (data_Array == null || detects_Array == null)
            {
                LogMessage.LogError("Unable to process Data! Please check column: " + columnName);
                return;
            }

            // A detect flag of 0 marks a non-detect, whose value is halved in place in data_Array.
            // For example, a non-detect of 4.0 enters the tests as 2.0.
            for (i = 0; i < n; i++)
                if (detects_Array[i] == 0)
                    data_Array[i] = data_Array[i] / 2;

            int i_OT_WND_DL2_NUM_OUTLIERS =
                (int)varValTable[VAR.i_OT_WND_DL2_NUM_OUTLIERS];

            // The thresholds are: n < 3 gives no test, 3 to 24 gives Dixon, 25 to 5000 inclusive
            // gives Rosner, and anything above 5000 gives no test again. For example, n = 30 runs
            // Rosner with the configured outlier count.
            if (n < 3)
                menuOT_No_Test(columnName, outputF);
            else if (n < 25)
                menuOT_Dixon_Test(n, data_Array, columnName, outputF);
            else if (n <= 5000)
                menuOT_Rosner_Test(n, i_OT_WND_DL2_NUM_OUTLIERS, data_Array,
                                   columnName, outputF);
            else
                menuOT_No_Test(columnName, outputF);
        }

        /// <summary>
        /// Prints the same option block as the non-detect-at-half header, but reads the Rosner
        /// count from the ExcludeNDs key.
        /// </summary>
        public void menuOT_WND_ExcludeNDs_Header(string fileName, IOutputFormatter outputF,
                                                  VarValTable varValTable)
        {
            bool b_FULL_PRECISION;
            int i_OT_WND_ExcludeNDs_NUM_OUTLIERS;

            Object[] theData = new Object[2];

            int[] theCols = { 4, 8 };
            FontStyle[] theFontStyle = { FontStyle.Bold, FontStyle.Bold };
            FontStyle[] theFontStyle1 = new FontStyle[2];

            Color[] theFontColor = { Color.Brown, Color.Brown };
            Color[] theFontColor1 = new Color[2];
            theFontColor1[0] = Color.Black;
            theFontColor1[1] = Color.Black;

            char[] theJust = { 'r', 'l' };

            theData[0] = "";
            theData[1] = "Outlier Tests for Selected Variables";
            outputF.PrintLine(theData, theCols, theFontStyle, theFontColor, theJust);

            theData[0] = "User Selected Options";
            theData[1] = "";
            outputF.PrintLine(theData, theCols, theFontStyle, theFontColor1, theJust);

            theData[0] = "From File   ";
            theData[1] = fileName;
            outputF.PrintLine(theData, theCols, theFontStyle1, theFontColor1, theJust);

            b_FULL_PRECISION = (bool)varValTable[VAR.b_FULL_PRECISION];
            theData[0] = "Full Precision   ";
            theData[1] = b_FULL_PRECISION ? "ON" : "OFF";
            outputF.PrintLine(theData, theCols, theFontStyle1, theFontColor1, theJust);

            theData[0] = "Test for Suspected Outliers with Dixon test   ";
            theData[1] = 1;
            outputF.PrintLine(theData, theCols, theFontStyle1, theFontColor1, theJust);
            i_OT_WND_ExcludeNDs_NUM_OUTLIERS =
                    (int)varValTable[VAR.i_OT_WND_ExcludeNDs_NUM_OUTLIERS];

            theData[0] = "Test for Suspected Outliers for Rosner test   ";
            theData[1] = i_OT_WND_ExcludeNDs_NUM_OUTLIERS.ToString();
            outputF.PrintLine(theData, theCols, theFontStyle1, theFontColor1, theJust);
            outputF.PrintHeading("", 12, Color.Brown);
        }

        /// <summary>
        /// Runs the outlier tests on the array from NDStat.get_Detection_Array instead of the full
        /// cleaned data. The test is chosen by that array's observation count rather than by n.
        /// </summary>
        public void menuOT_WND_ExcludeNDs_Body(double[] raw_dataArray, double[] raw_detectsArray,
                                    string columnName, IOutputFormatter outputF,
                                    VarValTable varValTable)
        {
            int n, n_Detects;

            string[] lbl_Data = null;
            double[] data_Array = null;
            double[] detects_Array = null;

            DC.ScoutFix(raw_dataArray, raw_detectsArray, out n,
                        out data_Array, out detects_Array, out lbl_Data);

            if (data_Array == null || detects_Array == null)
            {
                LogMessage.LogError("Unable to process Data! Please check column: " + columnName);
                return;
            }

            // n_Detects is counted from xArray itself with PStat.calc_Number_Observations, and it
            // is the length passed on to the Dixon or Rosner routine.
            double[] xArray = NDStat.get_Detection_Array(n, data_Array, detects_Array);

            n_Detects = PStat.calc_Number_Observations(xArray);

            int i_OT_WND_ExcludeNDs_NUM_OUTLIERS =
                (int)varValTable[VAR.i_OT_WND_ExcludeNDs_NUM_OUTLIERS];

            // This uses the same size thresholds as the non-detect-at-half body (3, 25 and 5000),
            // applied to n_Detects.
            if (n_Detects < 3)
                menuOT_No_Test(columnName, outputF);
            else if (n_Detects < 25)
                menuOT_Dixon_Test(n_Detects, xArray, columnName, outputF);
            else if (n_Detects <= 5000)
                menuOT_Rosner_Test(n_Detects, i_OT_WND_ExcludeNDs_NUM_OUTLIERS, xArray,
                                   columnName, outputF);
            else
                menuOT_No_Test(columnName, outputF);
        }

        /// <summary>
        /// Produces normal Q-Q plot coordinates and six legend lines for one column without
        /// printing anything. Results come back only through the three out parameters.
        /// </summary>
        public void menuMQQ_FULL(double[] dataArray, VarValTable varValTable,
                                 out double[] xArray, out double[] yArray, out String[] legendArray)
        {
            int n_Detects;

            // The raw count is taken before cleaning, and the count is taken again on the array
            // from PStat.get_Scout_Fix_Data_Array. The second count, n_Detects, sizes every later
            // computation.
            int n_raw_data = PStat.calc_Number_Observations(dataArray);

            double[] final = PStat.get_Scout_Fix_Data_Array(n_raw_data, dataArray);

            n_Detects = PStat.calc_Number_Observations(final);
            xArray = GOF.get_Full_QQ_Normal_X_Array(n_Detects);
            yArray = GOF.get_Full_QQ_Normal_Y_Array(n_Detects, final);

            double mean = GStat.calc_Mean(n_Detects, final);
            double sd = GStat.calc_Standard_Deviation(n_Detects, mean, final);

            // Slope, intercept and correlation are all derived from yArray alone, with n_Detects
            // as its length.
            double slope = GOF.calc_Raw_QQ_Slope(n_Detects, yArray);
            double intercept = GOF.calc_Raw_QQ_Intercept(n_Detects, yArray);
            double cc = GOF.calc_Raw_QQ_Correlation_Coefficient(n_Detects, yArray);

            // The legend order is fixed: N, Mean, Sd, Slope, Intercept, then Correlation R, each
            // number formatted with four decimals ("F4").
            legendArray = new String[6];

            legendArray[0] = "N = " + n_Detects.ToString();
            legendArray[1] = "Mean = " + mean.ToString("F4");
            legendArray[2] = "Sd = " + sd.ToString("F4");
            legendArray[3] = "Slope = " + slope.ToString("F4");
            legendArray[4] = "Intercept = " + intercept.ToString("F4");
            legendArray[5] = "Correlation, R = " + cc.ToString("F4");
        }

        /// <summary>
        /// Builds Q-Q plot coordinates and an eight-line legend for a column with non-detects. The
        /// plotted values and statistics come from the detection array returned by
        /// NDStat.get_Detection_Array.
        /// </summary>
        public void menuMQQ_WND_NDL(double[] raw_dataArray, double[] raw_detectArray,
                                    VarValTable varValTable,
                                    out double[] xArray, out double[] yArray,
                                    out String[] legendArray)
        {
            int n, n_Detects, n_Non_Detects, n_Detect_Count;
            double mean, sd, slope, intercept, cc;

            string[] labels = null;
            double[] data_array = null;
            double[] detects_array = null;

            DC.ScoutFix(raw_dataArray, raw_detectArray, out n,
                        out data_array, out detects_array, out labels);

            // n_Detects (the observation count of this array) sizes the plot and the statistics.
            // The legend's detect and non-detect counts instead come from the flags in
            // detects_array, so the two kinds of count are computed separately.
            double[] yArray1 = NDStat.get_Detection_Array(n, data_array, detects_array);

            n_Detects = PStat.calc_Number_Observations(yArray1);
            n_Detect_Count = NDStat.get_Detect_Count(n, detects_array);
            n_Non_Detects = NDStat.get_Nondetect_Count(n, detects_array);

            // The X and Y values come from GOF.get_Full_QQ_X_Array and GOF.get_Full_QQ_Y_Array,
            // not the normal-score variants used by menuMQQ_FULL.
            xArray = GOF.get_Full_QQ_X_Array(n_Detects);
            yArray = GOF.get_Full_QQ_Y_Array(n_Detects, yArray1);

            mean = GStat.calc_Mean(n_Detects, yArray1);
            sd = GStat.calc_Standard_Deviation(n_Detects, mean, yArray1);

            slope = GOF.calc_Raw_QQ_Slope(n_Detects, yArray);
            intercept = GOF.calc_Raw_QQ_Intercept(n_Detects, yArray);
            cc = GOF.calc_Raw_QQ_Correlation_Coefficient(n_Detects, yArray);

            // The first three legend lines are the total, non-detect and detect counts. The
            // remaining five are the same F4-formatted statistics as in menuMQQ_FULL.
            legendArray = new String[8];

            legendArray[0] = "Total Number of Data = " + n.ToString();
            legendArray[1] = "Number of Non-Detects = " + n_Non_Detects.ToString();
            legendArray[2] = "Number of Detects = " + n_Detect_Count.ToString();

            string mn = "Mean = " + mean.ToString("F4");
            string std = "Sd = " + sd.ToString("F4");
            string slp = "Slope = " + slope.ToString("F4");
            string intc = "Intercept = " + intercept.ToString("F4");
            string rr1 = "Correlation, R = " + cc.ToString("F4");

            legendArray[3] = mn;
            legendArray[4] = std;
            legendArray[5] = slp;
            legendArray[6] = intc;
            legendArray[7] = rr1;
        }


        /// <summary>
        /// Counts the observations in dataArray with PStat.calc_Number_Observations and returns the
        /// array from PStat.get_Scout_Fix_Data_Array for that count.
        /// </summary>
        public void ScoutFix(double[] dataArray, out double[] xArray)
        {
            int n_raw_data;
          
            n_raw_data = PStat.calc_Number_Observations(dataArray);
            xArray = PStat.get_Scout_Fix_Data_Array(n_raw_data, dataArray);
         

        }

        /// <summary>
        /// Cleans a value and detect pair with DC.ScoutFix and, if both arrays come back non-null,
        /// returns the maximum non-detect and the box plot array from
        /// GraphLib.get_WND_BoxPlot_Array.
        /// </summary>
        public bool NonDetectStrip(double[] raw_dataArray, double[] raw_detectArray, out double maxNonDetect,
                                    out double[] xArray)
        {
            int n;

            string[] labels = null;
            double[] x = null;
            double[] y = null;

            DC.ScoutFix(raw_dataArray, raw_detectArray, out n, out x, out y, out labels);            

            // On unusable data, the method returns false with maxNonDetect set to NaN and xArray
            // set to null, so callers must check the return value before using either output.
            if (x == null || y == null)
            {
                maxNonDetect = Double.NaN;
                xArray = null;
                return false;
            }
            // Both outputs are computed from the same cleaned count n and the value and detect
            // arrays, so they describe the same filtered data.
            maxNonDetect = NDStat.calc_Maximum_Nondetect(n, x, y);
            xArray = GraphLib.get_WND_BoxPlot_Array(n, x, y);

            return true;
        }

     
    }
}
