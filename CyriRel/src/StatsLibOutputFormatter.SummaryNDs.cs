/*
 * Prints summary-statistics tables for data sets with non-detects (NDs) through an
 * IOutputFormatter, building every printed line from parallel arrays of cell values, column
 * widths, font styles, colors and justification codes. Each table has a header method that prints
 * the file name, a title and the column labels, and a body method, called once per variable, that
 * prints one row. Each body method cleans the column with ScoutFix, counts detects and
 * non-detects, and computes statistics on the detected values only. The log-transformed body
 * prints a red explanation row instead when any valid value is at or below zero. A third method
 * prints the header and user-selected options for the normal UCL table. Numeric cells depend on
 * the full-precision flag read from the VarValTable.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using ScoutLib;
using BlockA;

namespace CyriRel
{
    public partial class StatsLibOutputFormatter
    {
        /// <summary>
        /// Prints the raw-statistics header block: a brown file-name heading, a blank heading, the
        /// bold table title, a blank subheading, a caption line and the row of column labels. Every
        /// label line is centered and bold black.
        /// </summary>
        public void menuSS_WND_Raw_Statistics_Header(int count, string fileName, IOutputFormatter outputF)
        {
            // PrintLine(Data, ColSize, FStyle,FontColor,Justify)
            //         Data = string array to be printed
            //     ColSize = integer array holding column sizes
            //      FStyle = FontStyle array - one entry for each column
            //   FontColor = Color array - one entry for each column
            //    Justify = char array - one entry for each column

            object[] SW_RAW_STATISTICS_HEADER_objArray;
            // These arrays are rebuilt before each PrintLine call because each printed line has
            // its own number of columns, and PrintLine expects one width, style, color and justify
            // entry per column.
            int[] col_array;
            System.Drawing.FontStyle[] fontstyle_array;
            System.Drawing.Color[] fontcolor_array;
            char[] justify_array;

            // header

            col_array = new int[] { 12 };

            fontstyle_array = new System.Drawing.FontStyle[] { FontStyle.Bold };
            fontcolor_array = new System.Drawing.Color[] { Color.Black };
            justify_array = new char[] { 'c'};

            string title;
            title = "From File: " + fileName;
            // The file name and the blank spacer are printed as headings at size 13 in brown,
            // before any table line.
            outputF.PrintHeading(title, 13, Color.Brown);
            outputF.PrintHeading("", 13, Color.Brown);
            // A count above 1 selects the plural title, which states that only detected data are
            // used. A count of 1, zero or a negative value gives the singular title.
            if (count > 1)
            {
                SW_RAW_STATISTICS_HEADER_objArray = new object[] { 
                "Summary Statistics for Raw Data Sets with NDs using Detected Data Only"
                };
            }
            else
            {
                SW_RAW_STATISTICS_HEADER_objArray = new object[] { 
                "Summary Statistics for Raw Dataset with NDs"
                };
            }
            // The title is printed as one centered bold cell spanning a width of 12.
            outputF.PrintLine(SW_RAW_STATISTICS_HEADER_objArray,
                col_array, fontstyle_array, fontcolor_array, justify_array);


            // interior lines under the header
            outputF.PrintSubHeading("", 13, Color.Brown);

            // The empty first cell, width 5, pushes the caption into the wider second cell, width
            // 8.
            SW_RAW_STATISTICS_HEADER_objArray = new object[]{
                "",
                "Raw Statistics using Detected Observations"
                };
            col_array = new int[] { 5, 8 };
            fontstyle_array = new System.Drawing.FontStyle[] { FontStyle.Bold, FontStyle.Bold };
            fontcolor_array = new System.Drawing.Color[] { Color.Black, Color.Black };
            justify_array = new char[] { 'c', 'c' };

            outputF.PrintLine(SW_RAW_STATISTICS_HEADER_objArray,
                col_array, fontstyle_array, fontcolor_array, justify_array);

            // header above the stats

            SW_RAW_STATISTICS_HEADER_objArray = new object[]{
                "Variable",
                "Num Ds",
                "NumNDs",
                "% NDs",
                "Minimum",
                "Maximum",
                "Mean",
                "Median",
                "SD",
                "MAD/0.675",
                "Skewness",
                "CV"
                };

            // The Variable column gets two width units and each statistic gets one, so the
            // Variable column is twice as wide as the others.
            col_array = new int[] { 2, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
            fontstyle_array = new System.Drawing.FontStyle[] { FontStyle.Bold, FontStyle.Bold,
            FontStyle.Bold, FontStyle.Bold, FontStyle.Bold, FontStyle.Bold,
            FontStyle.Bold, FontStyle.Bold, FontStyle.Bold, FontStyle.Bold,
            FontStyle.Bold, FontStyle.Bold, FontStyle.Bold, FontStyle.Bold};
            fontcolor_array = new System.Drawing.Color[] { Color.Black, Color.Black,
            Color.Black, Color.Black, Color.Black, Color.Black, Color.Black, Color.Black, Color.Black,
            Color.Black, Color.Black, Color.Black, Color.Black, Color.Black, Color.Black, Color.Black};

            justify_array = new char[]{'c','c','c','c','c','c','c','c','c','c','c','c','c','c'};

            // This label row is the last line of the header, so body rows printed after it sit
            // directly under these labels.
            outputF.PrintLine(SW_RAW_STATISTICS_HEADER_objArray, col_array,
                fontstyle_array, fontcolor_array, justify_array);
        }

        /// <summary>
        /// Prints one row of raw statistics for one variable. The column is cleaned first, then the
        /// detects and non-detects are counted, and then the statistics are taken from the detected
        /// values only. If cleaning fails, the row is skipped and an error is logged.
        /// </summary>
        public void menuSS_WND_Raw_Statistics_Body(double[] raw_dataArray, double[] raw_detectArray, string columnName, 
            IOutputFormatter outputF, VarValTable varValTable)
        {
            int valid_Observations;
            int detect_Count;
            int nondetect_Count;
            double pctND;
            double minimum;
            double maximum;
            double mean;
            double median;
            double var;
            double sd;
            double cv;
            double mad;
            double skewness;
            double[] raw_dataArrayNew = null;
            double[] raw_detectArrayNew = null;
            double[] observed_dataArray;

            string[] objArray = null;

            ScoutLib.PStat.calc_Number_Observations(raw_dataArray);

            // ScoutFix yields the cleaned data and detect arrays plus valid_Observations. All
            // later counts and percentages come from these outputs, never from the arrays passed
            // in.
            ScoutLib.DC.ScoutFix(raw_dataArray, raw_detectArray,
                out valid_Observations, out raw_dataArrayNew, out raw_detectArrayNew, out objArray);

            // If ScoutFix returns no cleaned arrays, the error names the column and the method
            // returns, so this variable gets no row. The header already printed stays in place.
            if (raw_dataArrayNew == null || raw_detectArrayNew == null)
            {
                LogMessage.LogError(
                    "Unable to process Data! Please check column: " + columnName);
                return;
            }

            // Both counts look only at the first valid_Observations entries of the cleaned detect
            // array.
            detect_Count = NDStat.get_Detect_Count(valid_Observations, raw_detectArrayNew);
            nondetect_Count = NDStat.get_Nondetect_Count(valid_Observations, raw_detectArrayNew);
            // Percent of non-detects among the observations that ScoutFix kept, not among all
            // input rows. Example: 3 NDs out of 12 valid observations gives 25.00%. A
            // valid_Observations of zero would give NaN or infinity here, since the division is
            // done in double.
            pctND = 100.0 * nondetect_Count / (valid_Observations);

            // From here on every statistic uses only the detected values, so the counts passed to
            // the GStat calls are detect_Count, not valid_Observations.
            observed_dataArray = Transform.get_Observed_Data_Array(valid_Observations, raw_dataArrayNew, raw_detectArrayNew);

            minimum = GStat.calc_Minimum(detect_Count, observed_dataArray);
            maximum = GStat.calc_Maximum(detect_Count, observed_dataArray);
            mean = GStat.calc_Mean(detect_Count, observed_dataArray);
            median = GStat.calc_Median(detect_Count, observed_dataArray);
            // Order matters here. The variance needs the mean computed above, the SD comes from
            // the variance, and the CV comes from the mean and SD.
            var = GStat.calc_Variance(detect_Count, mean, observed_dataArray);
            sd = GStat.calc_Standard_Deviation(var);
            cv = GStat.calc_Coefficient_of_Variation(mean, sd);
            // The MAD is taken around the median, so the median must be computed before this line.
            mad = GStat.calc_MAD_6745(detect_Count, median, observed_dataArray);

            // When the test flag is true for this detect count and SD, skewness is set to NaN and
            // calc_Skewness is not called.
            if (Test.get_Skewness_NA_Flag(detect_Count, sd) == true)
            {
                skewness = Double.NaN;
            }
            else
            {
                skewness = GStat.calc_Skewness(detect_Count, mean, sd, observed_dataArray);
            }

            // The 12 cells follow the order of the header labels. Counts are cast to double so
            // they pass through the same SForm.get_String formatting as the statistics. The % NDs
            // cell ignores the precision flag and always has two decimals, for example 25 becomes
            // "25.00%" (the decimal separator follows the current culture).
            object[] SW_RAW_STATISTICS_BODY_objArray = new object[]{
                columnName,
                SForm.get_String((bool)varValTable[VAR.b_FULL_PRECISION], (double)detect_Count),
                SForm.get_String((bool)varValTable[VAR.b_FULL_PRECISION], (double)nondetect_Count),
                pctND.ToString("F2") + "%",
                SForm.get_String((bool)varValTable[VAR.b_FULL_PRECISION], minimum),
                SForm.get_String((bool)varValTable[VAR.b_FULL_PRECISION], maximum),
                SForm.get_String((bool)varValTable[VAR.b_FULL_PRECISION], mean),
                SForm.get_String((bool)varValTable[VAR.b_FULL_PRECISION], median),
                SForm.get_String((bool)varValTable[VAR.b_FULL_PRECISION], sd),
                SForm.get_String((bool)varValTable[VAR.b_FULL_PRECISION], mad),
                SForm.get_String((bool)varValTable[VAR.b_FULL_PRECISION], skewness),
                SForm.get_String((bool)varValTable[VAR.b_FULL_PRECISION], cv)
            };

            // These widths total 13, with the variable name right-justified and the numbers
            // left-justified. This overload takes no style or color arrays.
            int[] col_array = { 2, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
            char[] justify_array = { 'r', 'l', 'l', 'l', 'l', 'l', 'l', 'l', 'l', 'l', 'l', 'l' };

            outputF.PrintLine(SW_RAW_STATISTICS_BODY_objArray, col_array, justify_array);
        }

        /// <summary>
        /// Prints the log-transformed statistics header. It matches the raw header except for its
        /// wording and a title width of 13.
        /// </summary>
        public void menuSS_WND_Log_Transformed_Header(int count, string fileName, IOutputFormatter outputF)
        {
            // PrintLine(Data, ColSize, FStyle,FontColor,Justify)
            //         Data = string array to be printed
            //     ColSize = integer array holding column sizes
            //      FStyle = FontStyle array - one entry for each column
            //   FontColor = Color array - one entry for each column
            //    Justify = char array - one entry for each column

            object[] SW_LOG_STATISTICS_HEADER_objArray;
            int[] col_array;
            System.Drawing.FontStyle[] fontstyle_array;
            System.Drawing.Color[] fontcolor_array;
            char[] justify_array;

            // header

            col_array = new int[] { 13 };

            // The title line is one centered bold black cell.
            fontstyle_array = new System.Drawing.FontStyle[] { FontStyle.Bold };
            fontcolor_array = new System.Drawing.Color[] { Color.Black };
            justify_array = new char[] { 'c' };

            string title;
            title = "From File: " + fileName;
            outputF.PrintHeading(title, 13, Color.Brown);
            outputF.PrintHeading("", 13, Color.Brown);
            // As in the raw header, only a count above 1 gives the plural title that mentions
            // detected data only.
            if (count > 1)
            {
                SW_LOG_STATISTICS_HEADER_objArray = new object[] { 
                "Simple Summary Statistics for Log-transformed Data Sets with NDs using Detected Data Only"
                };
            }
            else
            {
                SW_LOG_STATISTICS_HEADER_objArray = new object[] { 
                "Simple Summary Statistics for Log-transformed Dataset with NDs"
                };
            }
            outputF.PrintLine(SW_LOG_STATISTICS_HEADER_objArray,
                col_array, fontstyle_array, fontcolor_array, justify_array);


            // interior lines under the header
            outputF.PrintSubHeading("", 13, Color.Brown);

            // The caption sits in the second, wider cell, after an empty cell of width 5.
            SW_LOG_STATISTICS_HEADER_objArray = new object[]{
                "",
                "Statistics using Detected Log-transformed Observations"
                };
            col_array = new int[] { 5, 8 };
            fontstyle_array = new System.Drawing.FontStyle[] { FontStyle.Bold, FontStyle.Bold };
            fontcolor_array = new System.Drawing.Color[] { Color.Black, Color.Black };
            justify_array = new char[] { 'c', 'c' };

            outputF.PrintLine(SW_LOG_STATISTICS_HEADER_objArray,
                col_array, fontstyle_array, fontcolor_array, justify_array);

            // header above the stats

            SW_LOG_STATISTICS_HEADER_objArray = new object[]{
                "Variable",
                "Num Ds",
                "NumNDs",
                "% NDs",
                "Minimum",
                "Maximum",
                "Mean",
                "Median",
                "SD",
                "MAD/0.675",
                "Skewness",
                "CV"
                };

            // Twelve widths and twelve justify codes, one per label, with the Variable column
            // twice as wide as each statistic.
            col_array = new int[] { 2, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
            fontstyle_array = new System.Drawing.FontStyle[] { FontStyle.Bold, FontStyle.Bold,
            FontStyle.Bold, FontStyle.Bold, FontStyle.Bold, FontStyle.Bold,
            FontStyle.Bold, FontStyle.Bold, FontStyle.Bold, FontStyle.Bold,
            FontStyle.Bold, FontStyle.Bold};
            fontcolor_array = new System.Drawing.Color[] { Color.Black, Color.Black,
            Color.Black, Color.Black, Color.Black, Color.Black, Color.Black, Color.Black, Color.Black,
            Color.Black, Color.Black, Color.Black, Color.Black, Color.Black };

            justify_array = new char[] { 'c', 'c', 'c', 'c', 'c', 'c', 'c', 'c', 'c', 'c', 'c', 'c' };

            // The label row closes the header, and the log body rows follow it.
            outputF.PrintLine(SW_LOG_STATISTICS_HEADER_objArray, col_array,
                fontstyle_array, fontcolor_array, justify_array);
        }

        /// <summary>
        /// Prints one row of log-scale statistics for one variable. When the column cannot be
        /// log-transformed, it prints a row giving the minimum value and the reason instead.
        /// Cleaning, counting and the null check work the same way as in the raw body.
        /// </summary>
        public void menuSS_WND_Log_Transformed_Body(double[] raw_dataArray, double[] raw_detectArray, string columnName, 
            IOutputFormatter outputF, VarValTable varValTable)
        {
            int valid_Observations;
            double[] raw_dataArrayNew = null;
            double[] raw_detectArrayNew = null;
            double[] observed_dataArray;
            int detect_Count;
            int nondetect_Count;
            double pctND;
            // Minimum, capitalized, is a separate variable from minimum. It holds the smallest raw
            // value and is shown only in the row that cannot be transformed. It starts as NaN
            // because C# definite-assignment rules cannot see that the second if only reads it on
            // the branch that sets it.
            double Minimum = double.NaN;
            double minimum;
            double maximum;
            double mean;
            double median;
            double var;
            double sd;
            double cv;
            double mad;
            double skewness;
            // The test result is kept so the printing step below can choose the row layout without
            // running the test again.
            bool is_Log_Transformable;
            double[] log_observed_dataArray;
            string[] objArray = null;
            int[] col_array;
            char[] justify_array;

            ScoutLib.PStat.calc_Number_Observations(raw_dataArray);
            ScoutLib.DC.ScoutFix(raw_dataArray, raw_detectArray,
                out valid_Observations, out raw_dataArrayNew, out raw_detectArrayNew, out objArray);

            // A failed cleaning logs the column name and returns before any row is printed.
            if (raw_dataArrayNew == null || raw_detectArrayNew == null)
            {
                LogMessage.LogError(
                    "Unable to process Data! Please check column: " + columnName);
                return;
            }

            detect_Count = NDStat.get_Detect_Count(valid_Observations, raw_detectArrayNew);
            nondetect_Count = NDStat.get_Nondetect_Count(valid_Observations, raw_detectArrayNew);
            // Same percentage as in the raw body: non-detects over valid observations, computed in
            // double.
            pctND = 100.0 * nondetect_Count / (valid_Observations);

            observed_dataArray = Transform.get_Observed_Data_Array(valid_Observations, raw_dataArrayNew, raw_detectArrayNew);

            // The test runs on all valid observations in raw_dataArrayNew, non-detects included,
            // not just on the detected values. One value at or below zero anywhere in the column
            // blocks the whole log table row.
            if ((is_Log_Transformable = Test.is_Log_Transformable(valid_Observations, raw_dataArrayNew)) == true)
            {

                // Only the detect_Count detected values are transformed, and all statistics in
                // this branch are on the log scale, including the CV from the log mean and log SD.
                log_observed_dataArray = Transform.get_Log_Transformed_Array(detect_Count, observed_dataArray);

                minimum = GStat.calc_Minimum(detect_Count, log_observed_dataArray);
                maximum = GStat.calc_Maximum(detect_Count, log_observed_dataArray);
                mean = GStat.calc_Mean(detect_Count, log_observed_dataArray);
                median = GStat.calc_Median(detect_Count, log_observed_dataArray);
                var = GStat.calc_Variance(detect_Count, mean, log_observed_dataArray);
                sd = GStat.calc_Standard_Deviation(var);
                cv = GStat.calc_Coefficient_of_Variation(mean, sd);
                mad = GStat.calc_MAD_6745(detect_Count, median, log_observed_dataArray);

                // Skewness gets the same NaN guard as in the raw body, here tested with the
                // log-scale SD.
                if (Test.get_Skewness_NA_Flag(detect_Count, sd) == true)
                {
                    skewness = Double.NaN;
                }
                else
                {
                    skewness = GStat.calc_Skewness(detect_Count, mean, sd, log_observed_dataArray);
                }

            }
            else
            {
                // The minimum is taken over all valid observations, non-detects included, so the
                // row shows the value that blocked the transform.
                Minimum = GStat.calc_Minimum(valid_Observations, raw_dataArrayNew);

                // The statistics are set to NaN so every local is assigned on both branches. They
                // are not printed when the column is not transformable.
                minimum = Double.NaN;
                maximum = Double.NaN;
                mean = Double.NaN;
                median = Double.NaN;
                var = Double.NaN;
                sd = Double.NaN;
                cv = Double.NaN;
                mad = Double.NaN;
                skewness = Double.NaN;
            }

            // The row layout depends on the stored test result, not on whether the statistics are
            // NaN.
            if (is_Log_Transformable == true)
            {

                // Same 12-cell layout and formatting as the raw row, filled with log-scale values.
                object[] SW_RAW_STATISTICS_BODY_objArray = new object[]{
                columnName,
                SForm.get_String((bool)varValTable[VAR.b_FULL_PRECISION], (double)detect_Count),
                SForm.get_String((bool)varValTable[VAR.b_FULL_PRECISION], (double)nondetect_Count),
                pctND.ToString("F2") + "%",
                SForm.get_String((bool)varValTable[VAR.b_FULL_PRECISION], minimum),
                SForm.get_String((bool)varValTable[VAR.b_FULL_PRECISION], maximum),
                SForm.get_String((bool)varValTable[VAR.b_FULL_PRECISION], mean),
                SForm.get_String((bool)varValTable[VAR.b_FULL_PRECISION], median),
                SForm.get_String((bool)varValTable[VAR.b_FULL_PRECISION], sd),
                SForm.get_String((bool)varValTable[VAR.b_FULL_PRECISION], mad),
                SForm.get_String((bool)varValTable[VAR.b_FULL_PRECISION], skewness),
                SForm.get_String((bool)varValTable[VAR.b_FULL_PRECISION], cv)
            };

                col_array = new int[] { 2, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
                justify_array = new char[] { 'r', 'l', 'l', 'l', 'l', 'l', 'l', 'l', 'l', 'l', 'l', 'l' };

                outputF.PrintLine(SW_RAW_STATISTICS_BODY_objArray, col_array, justify_array);

            }
            else
            {

                // A four-cell row: the name, the detect count, the minimum and a message. A
                // negative Minimum such as -0.5 selects the "< Zero" message, and a Minimum of 0
                // selects the "= Zero" message. A NaN Minimum would also get the "= Zero" message,
                // because NaN < 0 is false.
                object[] SW_RAW_STATISTICS_BODY_objArray = new object[]{
                columnName,
                SForm.get_String((bool)varValTable[VAR.b_FULL_PRECISION], (double)detect_Count),
                "Minimum Data Value = " + SForm.get_String((bool)varValTable[VAR.b_FULL_PRECISION], Minimum),
                (Minimum < 0) ? "Dataset contains values < Zero (0.0) - Can't Log Transform!" :
                                "Dataset contains values = Zero (0.0) - Can't Log Transform!",
   
            };

                // The widths 2, 1, 3 and 7 sum to 13, so the message cell takes the widest span.
                // Only the message is bold and red.
                col_array = new int[] { 2, 1, 3, 7 };
                System.Drawing.FontStyle[] fontstyle_array = new System.Drawing.FontStyle[]{FontStyle.Regular,
                FontStyle.Regular,FontStyle.Regular,FontStyle.Bold};

                System.Drawing.Color[] fontcolor_array = new System.Drawing.Color[] { Color.Black, Color.Black,
                Color.Black, Color.Red };

                // The name is right-justified as in the statistics rows, the count is
                // left-justified, and the minimum and the message are centered.
                justify_array = new char[] { 'r', 'l', 'c', 'c' };

                outputF.PrintLine(SW_RAW_STATISTICS_BODY_objArray, col_array,
                                fontstyle_array, fontcolor_array, justify_array);


            }

        }

        /// <summary>
        /// Prints the title and the user-selected options for the normal UCL table: the file name,
        /// full precision, the confidence coefficient and the bootstrap count, followed by a blank
        /// brown heading. It reads three VarValTable entries and unboxes them as bool, double and
        /// int. An entry holding another boxed type would throw InvalidCastException.
        /// </summary>
        public void menuUCL_WND_Normal_Header(string fileName, IOutputFormatter outputF, VarValTable varValTable)
        {

            // PrintLine(Data, ColSize, FStyle,FontColor,Justify)
            //         Data = string array to be printed
            //     ColSize = integer array holding column sizes
            //      FStyle = FontStyle array - one entry for each column
            //   FontColor = Color array - one entry for each column
            //    Justify = char array - one entry for each column

            object[] output_array;
            int[] col_array;
            System.Drawing.FontStyle[] fontstyle_array_bold, fontstyle_array_regular;
            System.Drawing.Color[] fontcolor1_array, fontcolor2_array;
            char[] justify_array;

            // Every line uses two columns. Labels are right-justified in width 3 and values are
            // left-justified in width 9, and the trailing spaces in the labels keep them apart
            // from the values.
            col_array = new int[] {3, 9};

            fontstyle_array_bold = new System.Drawing.FontStyle[]{FontStyle.Bold,
            FontStyle.Bold};

            fontstyle_array_regular = new System.Drawing.FontStyle[]{
                FontStyle.Regular,FontStyle.Regular};

            // Brown is used only for the title line. All option lines use the black array.
            fontcolor1_array = new System.Drawing.Color[] { Color.Brown, Color.Brown };

            fontcolor2_array = new System.Drawing.Color[] { Color.Black, Color.Black };

            justify_array = new char[] { 'r', 'l' };

            // The empty label cell places the title in the wider value column.
            output_array = new object[]{
                "",
                "Normal UCL Statistics for Data Sets with Non-Detects",
                };

            outputF.PrintLine(output_array, col_array,
                fontstyle_array_bold, fontcolor1_array, justify_array);

            // The section label is bold black, and its value cell is left empty.
            output_array = new object[]{
                "User Selected Options",
                ""
                };

            outputF.PrintLine(output_array, col_array,
                fontstyle_array_bold, fontcolor2_array, justify_array);

            output_array = new object[]{
                "From File   ",
                fileName
                };

            outputF.PrintLine(output_array, col_array,
                fontstyle_array_regular, fontcolor2_array, justify_array);

            // The boolean flag is shown as ON or OFF, not as True or False.
            output_array = new object[]{
                "Full Precision   ",
                (bool)varValTable[VAR.b_FULL_PRECISION] ? "ON" : "OFF"
                };

            outputF.PrintLine(output_array, col_array,
                fontstyle_array_regular, fontcolor2_array, justify_array);

            double confCoeff = (double)varValTable[VAR.d_UCL_WND_NORMAL_CC];
            // The SForm text gets a percent sign, and any leading spaces are trimmed so the value
            // starts at the left edge of its left-justified cell.
            string confCoeffString = 
                SForm.get_Confidence_Coefficient_String(confCoeff) + "%";

            output_array = new object[]{
                "Confidence Coefficient   ",
                confCoeffString.TrimStart(' ')
                };

            outputF.PrintLine(output_array, col_array,
                fontstyle_array_regular, fontcolor2_array, justify_array);

            // The bootstrap count is printed as a plain integer, with no precision formatting.
            int bootCount = (int)varValTable[VAR.i_UCL_WND_NORMAL_NBOOT];

            output_array = new object[]{
                "Number of Bootstrap Operations   ",
                bootCount.ToString()
                };

            outputF.PrintLine(output_array, col_array,
                fontstyle_array_regular, fontcolor2_array, justify_array);

            // interior lines under the header
            outputF.PrintHeading("", 12, Color.Brown);
        }
    }
}
