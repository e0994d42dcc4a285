/*
 * Screens a column of numbers before statistics are run on it and writes warnings and suggestions
 * to an IOutputFormatter. The Failed_ methods are gate checks: they print a "not processed"
 * message and return true when the column should be skipped, and return false otherwise. The
 * Data_With_ methods and Data_Has_Too_Few_Detects handle data that passed a gate, printing softer
 * warnings about sample size and bootstrap limits. One set handles data without non-detects; the
 * other takes a parallel detects array and counts values in the array built from data and detects.
 * The private helpers only compose message text, while the thresholds that choose them live in the
 * public methods.
 */
namespace CyriRel
{
    /// <summary>
    /// Holds no fields, so one instance can serve any number of columns, with calls in any order.
    /// </summary>
    public class Validation
    {
        public Validation() { }

        /// <summary>
        /// Returns true when the column must be skipped. The size test runs before the variance
        /// test, so a small constant set (n = 4, one repeated value) gets the too-few-observations
        /// message, not the zero-variance one. With n = 6 and one distinct value it prints the
        /// variance message; with n = 6 and two distinct values it returns false and prints
        /// nothing.
        /// </summary>
        public bool Failed_No_NDs(int n, double[] raw_data, string columnName, IOutputFormatter outputF)
        {
            int distinct_Count = ScoutLib.GStat.calc_Distinct_Count(n, raw_data);
            bool failsMinimumTest = (n < 5);
            bool dataIsConstant = (distinct_Count < 2);
            // At most one failure message is printed per call, framed by blank-line calls before
            // and after.
            if (failsMinimumTest)
            {
                outputF.PrintBlankLine(12);
                this.Data_Fails_Minimum_Number_Observations_Test(n, columnName, outputF);
                outputF.PrintBlankLine(12);
                return true;
            }
            else if (dataIsConstant)
            {
                outputF.PrintBlankLine(12);
                this.Data_Fails_Minimum_Variance_Test(n, distinct_Count, columnName, outputF);
                outputF.PrintBlankLine(12);
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Prints advisory warnings only and returns nothing, so the caller still goes on to
        /// compute. The checks are independent and can print more than one block. With BS_Flag
        /// true, n = 6 and 3 distinct values, it prints the bootstrap failure and then the
        /// small-sample warning. With n = 7 and 6 distinct values, it prints the small-sample
        /// warning and then the bootstrap caution. With BS_Flag false, only the sample-size check
        /// can print.
        /// </summary>
        public void Data_With_No_NDs(bool BS_Flag, int n, double[] raw_data, IOutputFormatter outputF)
        {
            int distinct_Count = ScoutLib.GStat.calc_Distinct_Count(n, raw_data);

            bool failsBootstrapRequirement = (distinct_Count < 5);
            bool isSmallData = (n < 8);
            bool hasFewElements = (distinct_Count < 10);

            if (failsBootstrapRequirement)
            {
                if (BS_Flag)
                {
                    outputF.PrintBlankLine(12);
                    Data_Fails_Minimum_Bootstrap_Requirements(distinct_Count, outputF);
                }
            }

            if (isSmallData)
            {
                outputF.PrintBlankLine(12);
                Data_Warning_Minimum_Number_Observations(n, outputF);
            }

            // This caution covers distinct counts of 5 to 9; counts below 5 were already reported
            // as a failure above, so this block stays silent for them.
            if (!failsBootstrapRequirement)
            {
                if (hasFewElements)
                {
                    if (BS_Flag)
                    {
                        outputF.PrintBlankLine(12);
                        Data_Warning_Bootstrap(n, distinct_Count, outputF);
                    }
                }
            }
        }

        /// <summary>
        /// Counts detects and distinct values from the array built from data and detects, while the
        /// size test still uses the full n. Checks run in order: n below 5, then zero detects, then
        /// fewer than 2 distinct values; the first match prints its message and returns true.
        /// Example: n = 10 with no detects reports all non-detects; n = 10 with three equal detects
        /// reports the single-distinct-value message.
        /// </summary>
        public bool Failed_Data_With_NDs(int n, double[] data, double[] detects,
                                         string varName, IOutputFormatter outputF)
        {
            double[] observedValues = ScoutLib.Transform.get_Observed_Data_Array(n, data, detects);
            int num_Detects = ScoutLib.PStat.calc_Number_Observations(observedValues);

            int distinct_Count = ScoutLib.GStat.calc_Distinct_Count(num_Detects, observedValues);

            bool failsMinimumTest = (n < 5);
            bool allDatumAreNDs = (num_Detects == 0);
            bool onlyOneValueDetected = (distinct_Count < 2);
            if (failsMinimumTest)
            {
                outputF.PrintBlankLine(12);
                this.Data_Fails_Minimum_Number_Observations_Test(n, varName, outputF);
                outputF.PrintBlankLine(12);
                return true;
            }
            else if (allDatumAreNDs)
            {
                outputF.PrintBlankLine(12);
                this.Data_Fails_All_Non_Detects(varName, outputF);
                outputF.PrintBlankLine(12);
                return true;
            }
            else if (onlyOneValueDetected)
            {
                outputF.PrintBlankLine(12);
                this.Data_Fails_Minimum_Detects_Test(varName, outputF);
                outputF.PrintBlankLine(12);
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Prints its own warning block and returns true when three or fewer detects remain; 3
        /// detects returns true, while 4 returns false with no output. Unlike the gate methods, it
        /// prints no blank lines around the block and does not name the variable.
        /// </summary>
        public bool Data_Has_Too_Few_Detects(int n, double[] data, double[] detects, IOutputFormatter outF)
        {
            double[] observedValues = ScoutLib.Transform.get_Observed_Data_Array(n, data, detects);
            int num_Detects = ScoutLib.PStat.calc_Number_Observations(observedValues);
            if (num_Detects <= 3) 
            { 
                outF.PrintWarningLine("Warning: Data set has only " + num_Detects + " Detected Values.");
                outF.PrintWarningLine("This is not enough to compute meaningful and reliable test statistics and estimates.");
                outF.PrintWarningLine("No statistics will be produced!");
                outF.PrintWarningLine("");
                return true; 
            }
            return false;
        }

        /// <summary>
        /// Advisory only. Fewer than 4 distinct detected values gives the failure message;
        /// otherwise the caution prints when distinct values are below 5 or detects below 10.
        /// Example: 4 distinct among 20 detects cautions on distinct values, 6 distinct among 8
        /// detects cautions on the detect count, and 6 distinct among 12 detects prints nothing.
        /// </summary>
        public void Data_With_NDs(int n, double[] data, double[] detects, IOutputFormatter outputF)
        {
            double[] observedValues = ScoutLib.Transform.get_Observed_Data_Array(n, data, detects);
            int num_Detects = ScoutLib.PStat.calc_Number_Observations(observedValues);
            int distinct_Count = ScoutLib.GStat.calc_Distinct_Count(num_Detects, observedValues);

            // The failure bound here is below 4 distinct values, one lower than the bound of 5
            // used in Data_With_No_NDs.
            bool failsROSBootstrapRequirement = (distinct_Count < 4);
            bool hasFewElements = (distinct_Count < 5 || num_Detects < 10);
            if (failsROSBootstrapRequirement)
            {
                outputF.PrintBlankLine(12);
                this.Data_Fails_ROS_Bootstrap_Minimum_Detects_Requirements(distinct_Count, outputF);
            }
            else if (!failsROSBootstrapRequirement)
            {
                if (hasFewElements)
                {
                    outputF.PrintBlankLine(12);
                    // Passes the detect count, not n, as the helper's count argument, so the
                    // helper's second message reports detected values.
                    this.Data_Warning_Minimum_Detects_Requirements_Various_Methods
                        (num_Detects, distinct_Count, outputF);
                }
            }
        }
        /// <summary>
        /// Used by both gate methods for the n below 5 case; the variable name goes into the
        /// not-processed line.
        /// </summary>
        private void Data_Fails_Minimum_Number_Observations_Test
         (int n, string varName, IOutputFormatter outF)
        {
            outF.PrintWarningLine("Warning: This data set only has " + n + " observations!");
            outF.PrintWarningLine("Data set is too small to compute reliable and meaningful statistics and estimates!");
            outF.PrintWarningLine("The data set for variable " + varName + " was not processed!");
            outF.PrintWarningLine("");
            outF.PrintSuggestion("It is suggested to collect at least 8 to 10 observations before using these statistical methods!");
            outF.PrintSuggestion("If possible, compute and collect Data Quality Objectives (DQO) based sample size and analytical results.");
            outF.PrintWarningLine("");
        }
        /// <summary>
        /// The 8-to-10 suggestion appears only for n below 8: a constant set with n = 6 gets it,
        /// one with n = 12 does not.
        /// </summary>
        private void Data_Fails_Minimum_Variance_Test(int n, int num_Distinct, string varName, IOutputFormatter outF)
        {
            outF.PrintWarningLine("Warning: There is only one distinct observation value in this data set - resulting in '0' variance!");
            outF.PrintWarningLine("ProUCL (or any other software) should not be used on such a data set! ");
            outF.PrintWarningLine("The data set for variable " + varName + " was not processed!");
            outF.PrintWarningLine("");
            if (n < 8) outF.PrintSuggestion("It is suggested to collect at least 8 to 10 observations using these statistical methods!");
            outF.PrintSuggestion("If possible, compute and collect Data Quality Objectives (DQOs) based sample size and analytical results.");
            outF.PrintWarningLine("The Project Team may decide to use alternative site specific values to estimate environmental parameters (e.g., EPC, BTV).");
            outF.PrintWarningLine("");
        }
        /// <summary>
        /// Reached only when n is at least 5 and no detects were counted; it names the variable but
        /// prints no counts.
        /// </summary>
        private void Data_Fails_All_Non_Detects(string varName, IOutputFormatter outF)
        {
            outF.PrintWarningLine("Warning: All observations are Non-Detects (NDs), therefore all statistics and estimates should also be NDs!");
            outF.PrintWarningLine("Specifically, sample mean, UCLs, UPLs, and other statistics are also NDs lying below the largest detection limit!");
            outF.PrintWarningLine("The Project Team may decide to use alternative site specific values to estimate environmental parameters (e.g., EPC, BTV).");
            outF.PrintWarningLine("");
            outF.PrintWarningLine("The data set for variable " + varName + " was not processed!");
            outF.PrintWarningLine("");
        }
        /// <summary>
        /// Reached once at least one detect exists but fewer than 2 distinct detected values were
        /// counted.
        /// </summary>
        private void Data_Fails_Minimum_Detects_Test(string varName, IOutputFormatter outF)
        {
            outF.PrintWarningLine("Warning: Only one distinct data value was detected! ProUCL (or any other software) should not be used on such a data set!");
            outF.PrintWarningLine("It is suggested to use alternative site specific values determined by the Project Team to estimate environmental parameters (e.g., EPC, BTV).");
            outF.PrintWarningLine("");
            outF.PrintWarningLine("The data set for variable " + varName + " was not processed!");
            outF.PrintWarningLine("");
        }
        /// <summary>
        /// Called with distinct counts below 5, which the text reports alongside the requirement of
        /// 4 or more.
        /// </summary>
        private void Data_Fails_Minimum_Bootstrap_Requirements(int num_Distinct, IOutputFormatter outF)
        {
            outF.PrintWarningLine("Warning:  There are only " + num_Distinct + " Distinct Values in this data");
            outF.PrintWarningLine("There are insufficient Distinct Values to perform some GOF tests and bootstrap methods.");
            outF.PrintWarningLine("Those methods will return a 'N/A' value on your output display!");
            outF.PrintWarningLine("");
            outF.PrintSuggestion("It is necessary to have 4 or more Distinct Values to compute bootstrap methods.");
            outF.PrintSuggestion("However, results obtained using 4 to 9 distinct values may not be reliable.");
            outF.PrintSuggestion("It is recommended to have 10-15 or more observations for accurate and meaningful bootstrap results.");
            outF.PrintWarningLine("");
        }
        /// <summary>
        /// Called only with distinct counts below 4. Counts below 3 get a longer opening with the
        /// project-team and DQO lines, while a count of 3 gets a one-line opening. Both paths then
        /// share the closing lines about GOF, bootstrap and ROS methods.
        /// </summary>
        private void Data_Fails_ROS_Bootstrap_Minimum_Detects_Requirements(int num_Distinct, IOutputFormatter outF)
        {
            if (num_Distinct < 3)
            {
                outF.PrintWarningLine("Warning: Data set has only " + num_Distinct + " Distinct Detected Values.");
                outF.PrintWarningLine("This may not be adequate enough to compute meaningful and reliable test statistics and estimates.");
                outF.PrintWarningLine("The Project Team may decide to use alternative site specific values to estimate environmental parameters (e.g., EPC, BTV).");
                outF.PrintWarningLine("");
                outF.PrintSuggestion("Unless Data Quality Objectives (DQOs) have been met, it is suggested to collect additional observations.");
                outF.PrintWarningLine("");
            }
            else
            {
                outF.PrintWarningLine("Warning:  There are only " + num_Distinct + " Distinct Detected Values in this data set");
            }
            outF.PrintWarningLine("The number of detected data may not be adequate enough to perform GOF tests, bootstrap, and ROS methods.");
            outF.PrintWarningLine("Those methods will return a 'N/A' value on your output display!");
            outF.PrintWarningLine("");
            outF.PrintSuggestion("It is necessary to have 4 or more Distinct Values for bootstrap methods.");
            outF.PrintSuggestion("However, results obtained using 4 to 9 distinct values may not be reliable.");
            outF.PrintSuggestion("It is recommended to have 10 to 15 or more observations for accurate and meaningful results and estimates.");
            outF.PrintWarningLine("");
        }
        /// <summary>
        /// Printed for n below 8, whether or not bootstrap was requested.
        /// </summary>
        private void Data_Warning_Minimum_Number_Observations(int n, IOutputFormatter outF)
        {
            outF.PrintWarningLine("Warning: A sample size of 'n' = " + n +
                         " may not adequate enough to compute meaningful and reliable test statistics and estimates!");
            outF.PrintWarningLine("");
            outF.PrintSuggestion("It is suggested to collect at least 8 to 10 observations using these statistical methods!");
            outF.PrintSuggestion("If possible compute and collect Data Quality Objectives (DQO) based sample size and analytical results.");
            outF.PrintWarningLine("");
        }

        /// <summary>
        /// The first matching branch picks the opening line, and any other case returns without
        /// printing. From Data_With_No_NDs the distinct count is 5 to 9, so the result depends on
        /// num_valid: n = 9 prints the values line and the note, while n = 12 prints nothing.
        /// </summary>
        private void Data_Warning_Bootstrap(int num_valid, int num_Distinct, IOutputFormatter outF)
        {
            if(num_Distinct < 5)
            {
				outF.PrintWarningLine("Warning:  There are only " + num_Distinct + " Distinct Detected Values in this data");
            }
            else if(num_valid < 10)
            {
				outF.PrintWarningLine("Warning:  There are only " + num_valid + " Values in this data");
            }
			else return;
			outF.PrintWarningLine("Note:  It should be noted that even though bootstrap methods may be performed on this data set,");
			outF.PrintWarningLine("the resulting calculations may not be reliable enough to draw conclusions");
			outF.PrintWarningLine("");
			outF.PrintSuggestion("The literature suggests to use bootstrap methods on data sets having more than 10-15 observations.");
			outF.PrintWarningLine("");
        }
        /// <summary>
        /// Prints a distinct-detected-values warning with a DQO suggestion, using only the count
        /// and the formatter.
        /// </summary>
        private void Data_Warning_Minimum_Distinct_Detected_Observations(int num_Distinct, IOutputFormatter outF)
        {
            outF.PrintWarningLine("Warning: A data set with only " + num_Distinct + " Distinct Detected Values.");
            outF.PrintWarningLine("This may not adequate enough to compute meaningful and reliable test statistics and estimates.");
            outF.PrintWarningLine("The Project Team may decide to use alternative site specific values to estimate environmental parameters (EPC, BTV).");
            outF.PrintWarningLine("");
            outF.PrintSuggestion("Unless Data Quality Objectives (DQO) have been met, it is suggested to collect additional observations.");
            outF.PrintWarningLine("");
        }
        /// <summary>
        /// Same shape as Data_Warning_Bootstrap, but n here is the detect count. The caller has
        /// already required 4 or more distinct values, so a count of 4 takes the first branch.
        /// Counts of 5 or more fall to the detects test, and when neither test holds nothing is
        /// printed.
        /// </summary>
        private void Data_Warning_Minimum_Detects_Requirements_Various_Methods(int n, int num_Distinct, IOutputFormatter outF)
        {
            if(num_Distinct < 5)
            {
                outF.PrintWarningLine("Warning:  There are only " + num_Distinct + " Distinct Detected Values in this data");
            }
            else if(n < 10)
            {
                outF.PrintWarningLine("Warning:  There are only " + n + " Detected Values in this data");
            }
            else return;
			
			outF.PrintWarningLine("Note:  It should be noted that even though bootstrap may be performed on this data set");
			outF.PrintWarningLine("the resulting calculations may not be reliable enough to draw conclusions");
			
			outF.PrintWarningLine("");
			outF.PrintSuggestion("It is recommended to have 10-15 or more distinct observations for accurate and meaningful results.");
			outF.PrintWarningLine("");
            
        }

    }

}
