/*
 * Builds a printed background-statistics report for one data column. The lognormal body builds
 * fixed_Array from the raw values and transforms it to logs when Test.is_Log_Transformable allows.
 * It takes summary statistics, a goodness-of-fit test and lognormal percentiles and limits from
 * the log values, and Chebyshev and bootstrap limits from fixed_Array itself. All values are
 * computed first and printed afterwards through outputF, and printing can stop early on two
 * checks. The nonparametric header and body methods read their options from the same varValTable
 * keys, so the settings echoed in the header match those used for the computation.
 */
using System;
using ScoutLib;

namespace CyriRel
{
    /// <summary>summary for class StatsLibOutputFormatter
    /// </summary>
    public partial class StatsLibOutputFormatter
    {
        //------------------------------------------------------------------- Data

        /// <summary>
        /// Print bootstrap full sample lontransformed results (experimental)
        /// </summary>
        /// <param name="dataArray"></param>
        /// <param name="columnName"></param>
        /// <param name="fp_Flag"></param>
        /// <param name="k"> number of observations to use for UPL kinda has 
        /// meaning for groundwater monitoring.</param>
        /// <param name="outputF"></param>
        private void BS_FULL_Lognormal_Body(
            double[] dataArray,
            string columnName,
            bool fp_Flag,
            int k, //number of observations to use for UPL
            int nboot,
            double ConfCoef, double Coverage,
            IOutputFormatter outputF)
        {
            // Computes every value first and then prints in a fixed order, stopping after the
            // Maximum row when validate.Failed_No_NDs returns true or the data cannot be
            // log-transformed. CC and CT are the label forms of ConfCoef and Coverage, and they
            // are reused in every limit row label below.
            string CC = SForm.get_Confidence_Coefficient_String(ConfCoef);
            string CT = SForm.get_Coverage_String(Coverage);

            // n counts the raw entries and missing is derived from it; the missing row is printed
            // only when missing is above zero.
            int n = PStat.calc_Number_Observations(dataArray);
            int missing = PStat.get_No_Observation_Count(n, dataArray);

            //need to handle missing values
            double[] fixed_Array = PStat.get_Scout_Fix_Data_Array(n, dataArray);

            // count is taken from fixed_Array, not dataArray, and sizes every later statistic,
            // bootstrap and tolerance call.
            int count = PStat.calc_Number_Observations(fixed_Array);
            GStat.calc_Maximum(count, fixed_Array);
            Test.is_Normal_Distribution(count, fixed_Array);
            Test.is_Gamma_Distribution(count, fixed_Array);
            Test.is_Approximate_Gamma_Distribution(count, fixed_Array);

            double[] log_data = Transform.get_Log_Transformed_Array(count, fixed_Array);
            Test.is_Lognormal_Distribution(count, log_data);

            // Every variable here is assigned in both branches of the loggable test (ck just
            // after), which keeps them all definitely assigned for the printing code. A new
            // statistic needs a value in each branch, or reading it will not compile.
            double second_max, mean, var, sd, UTL,
                UPL, osl, one,
                first_qu, median, third_qu,
                error_Critical, test_Stat, per_CC, per90, per95, per99,
                upl_next_k, upl_mean_next_k,
                cheb_UPL, bca_UTL, boot_UTL, ck;

            int np, distinct;
            // Only the loggable branch sets testPass, so it stays false when the data cannot be
            // log-transformed.
            bool testPass = false;

            bool loggable = Test.is_Log_Transformable(count, fixed_Array);
            if (loggable)
            {
                double[] logData = Transform.get_Log_Transformed_Array(count, fixed_Array);
                // Index 0 is printed as Minimum and index count-1 as Maximum, so this relies on
                // ascending order. It also needs count of at least 1, because with zero values
                // ordered_Array[count - 1] throws IndexOutOfRangeException.
                double[] ordered_Array = Transform.get_Ordered_Array(count, logData);
                np = PStat.calc_Number_Observations(logData);
                distinct = Calc.Distinct_Count(count, logData);

                osl = ordered_Array[0];
                one = ordered_Array[count - 1];
                // With a single observation there is no second value, so second_max is NaN; with
                // count 5 it is ordered_Array[3].
                if (count > 1)
                    second_max = ordered_Array[count - 2];
                else
                    second_max = double.NaN;
                mean = GStat.calc_Mean(count, logData);
                var = GStat.calc_Variance(count, mean, logData);
                sd = GStat.calc_Standard_Deviation(var);

                // Quartiles are read from the ordered log values, while the median call receives
                // the unordered logData.
                first_qu = Calc.Quartile(count, 0.25, ordered_Array);
                median = GStat.calc_Median(count, logData);
                third_qu = Calc.Quartile(count, 0.75, ordered_Array);

                // Sample size chooses the test: count 50 uses Shapiro-Wilk, count 51 uses
                // Lilliefors. Both critical values are taken at 0.95, matching the "5%" labels
                // printed later.
                if (count <= 50)
                {
                    test_Stat = GOF.calc_Shapiro_Wilk_Test(count,
                        logData);
                    error_Critical = GOF.calc_Shapiro_Wilk_Critical(count, 0.95);
                    // Shapiro-Wilk passes when the statistic is above its critical value;
                    // Lilliefors below passes instead, so the comparison direction differs by
                    // branch.
                    testPass = (test_Stat > error_Critical);
                }
                else
                {
                    test_Stat = GOF.calc_Lilliefors_Test(count,
                        logData);
                    error_Critical = GOF.calc_Lilliefors_Critical(count, 0.95);
                    testPass = (test_Stat < error_Critical);
                }
                // The Chebyshev and bootstrap limits are computed from fixed_Array on the original
                // scale, not from the log values. They are reported under the nonparametric
                // heading.
                cheb_UPL = UBS.calc_Chebyshev_UPL(count, ConfCoef, fixed_Array);

                UBS.calc_Bootstrap_T_UPL(count, nboot, ConfCoef, fixed_Array);
                boot_UTL = UBS.calc_Percentile_Bootstrap_UTL(count, nboot, ConfCoef, Coverage,
                    fixed_Array);
                bca_UTL = UBS.calc_BCA_Bootstrap_UTL(count, nboot, ConfCoef, Coverage, fixed_Array);

                // These lognormal limits and percentiles use only count and the log-scale mean and
                // sd, plus k for the next-k limits; the data array itself is not passed.
                UTL = UBS.calc_Log_UTL(count, mean, sd, Coverage, ConfCoef);
                UPL = UBS.calc_Log_UPL(count, mean, sd, ConfCoef);
                upl_next_k = UBS.calc_Log_UPL_Next_K_Observations(
                    count, k, mean, sd, ConfCoef);
                upl_mean_next_k =
                    UBS.calc_Log_UP_Mean_Next_K_Observations(
                    count, k, mean, sd, ConfCoef);
                // per_CC is the percentile at the chosen confidence coefficient; the printing code
                // inserts it among the fixed 90, 95 and 99 rows.
                per_CC = UBS.calc_Log_Percentile(count, mean, sd, ConfCoef);
                per90 = UBS.calc_Log_Percentile(count, mean, sd, .9);
                per95 = UBS.calc_Log_Percentile(count, mean, sd, .95);
                per99 = UBS.calc_Log_Percentile(count, mean, sd, .99);
            }
            else
            {
                // The NaN and zero placeholders exist so the shared printing code has values. Only
                // np, distinct, osl and one are printed before the not-loggable warning returns.
                np = 0;
                distinct = 0;
                per_CC = double.NaN;
                upl_mean_next_k = double.NaN;
                upl_next_k = double.NaN;
                test_Stat = double.NaN;
                error_Critical = double.NaN;
                sd = double.NaN;
                var = double.NaN;
                mean = double.NaN;
                second_max = double.NaN;
                one = double.NaN;
                osl = double.NaN;
                boot_UTL = double.NaN;
                UTL = double.NaN;
                third_qu = double.NaN;
                first_qu = double.NaN;
                median = double.NaN;
                per99 = double.NaN;
                per95 = double.NaN;
                per90 = double.NaN;
                UPL = double.NaN;
                bca_UTL = double.NaN;
                cheb_UPL = double.NaN;
            }
            // ck is computed outside the branch from count, Coverage and ConfCoef alone, so it is
            // set for either case.
            ck = Tol.calc_Tolerance_K_Factor(count, Coverage, ConfCoef);

            // A blank line, the column name and another blank line separate this column's block
            // from the one before it.
            outputF.PrintLine(new object[]{""}, new int[]{6}, 
                new System.Drawing.FontStyle[]{System.Drawing.FontStyle.Bold}, 
                new System.Drawing.Color[]{System.Drawing.Color.Black}, 
                new char[]{'l'});
            outputF.PrintLine(new object[]{columnName}, new int[]{6}, 
                new System.Drawing.FontStyle[]{System.Drawing.FontStyle.Bold}, 
                new System.Drawing.Color[]{System.Drawing.Color.Black}, 
                new char[]{'l'});
            outputF.PrintLine(new object[]{""}, new int[]{6}, 
                new System.Drawing.FontStyle[]{System.Drawing.FontStyle.Bold}, 
                new System.Drawing.Color[]{System.Drawing.Color.Black}, 
                new char[]{'l'});

            //LOG TRANsFORMED DATA
            object[] data1 = {"Log-Transformed Statistics", ""};
            // Two-cell rows use widths 5 and 1, with the label right-justified and the value
            // left-justified. data1 is reused for each row, so both cells are overwritten before
            // every PrintLine.
            int[] w1 = {5, 1};
            char[] just1 = { 'r', 'l'};
            System.Drawing.FontStyle[] fonts = 
				{System.Drawing.FontStyle.Regular, System.Drawing.FontStyle.Regular};
            System.Drawing.Color[] foreCs = {System.Drawing.Color.Black, 
                                                System.Drawing.Color.Black};

            outputF.PrintLine(new object[]{"Log-Transformed Statistics"}, new int[]{6}, 
                new System.Drawing.FontStyle[]{System.Drawing.FontStyle.Bold}, 
                new System.Drawing.Color[]{System.Drawing.Color.Black}, 
                new char[]{'c'});

            // np counts the log values, so a column that cannot be transformed reports 0 valid
            // observations here.
            data1[0] = "Number of Valid Observations";
            data1[1] = SForm.get_String(fp_Flag, np);
            outputF.PrintLine(data1, w1, fonts, foreCs, just1);

            if (missing > 0)
            {
                data1[0] = "Number of Missing Values";
                data1[1] = SForm.get_String(fp_Flag, missing);
                outputF.PrintLine(data1, w1, fonts, foreCs, just1);
            }

            data1[0] = "Number of Distinct Observations";
            data1[1] = SForm.get_String(fp_Flag, distinct);
            outputF.PrintLine(data1, w1, fonts, foreCs, just1);

            data1[0] = "Minimum";
            data1[1] = SForm.get_String(fp_Flag, osl);
            outputF.PrintLine(data1, w1, fonts, foreCs, just1);

            data1[0] = "Maximum";
            data1[1] = SForm.get_String(fp_Flag, one);
            outputF.PrintLine(data1, w1, fonts, foreCs, just1);

            // The count, distinct, minimum and maximum rows are printed before this check, so they
            // appear even when the method stops here.
            if(validate.Failed_No_NDs(count, fixed_Array, columnName, outputF))
                return;


            // The warning is printed after the summary rows, and nothing below runs for such a
            // column.
            if (!loggable)
            {
                outputF.PrintWarningLine("Data Set contains values <= 0.0 therefore cannot Log Transform." 
                    + "  " + columnName + " was not processed!");
                return;
            }

            //LOG TRANsFORMED DATA
            data1[0] = "Second Largest";
            data1[1] = SForm.get_String(fp_Flag, second_max);
            outputF.PrintLine(data1, w1, fonts, foreCs, just1);

            data1[0] = "Mean";
            data1[1] = SForm.get_String(fp_Flag, mean);
            outputF.PrintLine(data1, w1, fonts, foreCs, just1);

            data1[0] = "First Quartile";
            data1[1] = SForm.get_String(fp_Flag, first_qu);
            outputF.PrintLine(data1, w1, fonts, foreCs, just1);

            data1[0] = "Median";
            data1[1] = SForm.get_String(fp_Flag, median);
            outputF.PrintLine(data1, w1, fonts, foreCs, just1);

            data1[0] = "Third Quartile";
            data1[1] = SForm.get_String(fp_Flag, third_qu);
            outputF.PrintLine(data1, w1, fonts, foreCs, just1);

            data1[0] = "SD";
            data1[1] = SForm.get_String(fp_Flag, sd);
            outputF.PrintLine(data1, w1, fonts, foreCs, just1);

            validate.Data_With_No_NDs(true, count, fixed_Array,
                outputF);

            outputF.PrintLine(new object[]{""}, new int[]{6}, 
                new System.Drawing.FontStyle[]{System.Drawing.FontStyle.Bold}, 
                new System.Drawing.Color[]{System.Drawing.Color.Black}, 
                new char[]{'c'});
            outputF.PrintLine(new object[]{"Lognormal Distribution Test"}, new int[]{6}, 
                new System.Drawing.FontStyle[]{System.Drawing.FontStyle.Bold}, 
                new System.Drawing.Color[]{System.Drawing.Color.Black}, 
                new char[]{'c'});

            // Uses the same count threshold as the computation, so the labels name the test that
            // produced test_Stat. The two checks of 50 must change together.
            if (count <= 50)
            {
                data1[0] = "Shapiro Wilk Test Statistic";
                data1[1] = SForm.get_String(fp_Flag, test_Stat);
                outputF.PrintLine(data1, w1, fonts, foreCs, just1);
                data1[0] = "5% Shapiro Wilk Critical Value";
                data1[1] = SForm.get_String(fp_Flag, error_Critical);
            }
            else
            {
                data1[0] = "Lilliefors Test Statistic";
                data1[1] = SForm.get_String(fp_Flag, test_Stat);
                outputF.PrintLine(data1, w1, fonts, foreCs, just1);
                data1[0] = "5% Lilliefors Critical Value";
                data1[1] = SForm.get_String(fp_Flag, error_Critical);
            }

            // Prints the critical-value row set in whichever branch ran; only the statistic row is
            // printed inside the branches.
            outputF.PrintLine(data1, w1, fonts, foreCs, just1);

            // The verdict line is blue when the test passed and red otherwise, using the
            // comparison chosen for the test.
            if (testPass)
            {
                outputF.PrintLine(
                    new object[]{ "Data appear Lognormal at 5% Significance Level"}, new int[]{6}, 
                    new System.Drawing.FontStyle[]{System.Drawing.FontStyle.Bold}, 
                    new System.Drawing.Color[]{System.Drawing.Color.Blue}, new char[]{'c'});
            }
            else
            {
                outputF.PrintLine(
                    new object[]{ "Data not Lognormal at 5% Significance Level"}, new int[]{6}, 
                    new System.Drawing.FontStyle[]{System.Drawing.FontStyle.Bold}, 
                    new System.Drawing.Color[]{System.Drawing.Color.Red}, new char[]{'c'});
            }

            outputF.PrintLine(new object[]{""}, new int[]{6}, 
                new System.Drawing.FontStyle[]{System.Drawing.FontStyle.Bold}, 
                new System.Drawing.Color[]{System.Drawing.Color.Black}, 
                new char[]{'c'});
            outputF.PrintLine(
                new object[]{ "Background Statistics Assuming Lognormal Distribution"},
                new int[]{6},
                new System.Drawing.FontStyle[]{System.Drawing.FontStyle.Bold},
                new System.Drawing.Color[]{System.Drawing.Color.Black},
                new char[]{'c'});

            // The confidence-coefficient percentile is placed so the rows stay in ascending order.
            // For example, 0.925 prints between the 90% and 95% rows. Exactly 0.90, 0.95 or 0.99
            // matches no condition, so no duplicate row appears.
            if (ConfCoef < 0.90)
            {
                data1[0] = CC + "% Percentile (z)";
                data1[1] = SForm.get_String(fp_Flag, per_CC);
                outputF.PrintLine(data1, w1, fonts, foreCs, just1);
            }

            data1[0] = "90% Percentile (z)";
            data1[1] = SForm.get_String(fp_Flag, per90);
            outputF.PrintLine(data1, w1, fonts, foreCs, just1);

            if (ConfCoef > .9 && ConfCoef < .95)
            {
                data1[0] = CC + "% Percentile (z)";
                data1[1] = SForm.get_String(fp_Flag, per_CC);
                outputF.PrintLine(data1, w1, fonts, foreCs, just1);
            }

            data1[0] = "95% Percentile (z)";
            data1[1] = SForm.get_String(fp_Flag, per95);
            outputF.PrintLine(data1, w1, fonts, foreCs, just1);

            if (ConfCoef > .95 && ConfCoef < .99)
            {
                data1[0] = CC + "% Percentile (z)";
                data1[1] = SForm.get_String(fp_Flag, per_CC);
                outputF.PrintLine(data1, w1, fonts, foreCs, just1);
            }

            data1[0] = "99% Percentile (z)";
            data1[1] = SForm.get_String(fp_Flag, per99);
            outputF.PrintLine(data1, w1, fonts, foreCs, just1);

            if (ConfCoef > .99)
            {
                data1[0] = CC + "% Percentile (z)";
                data1[1] = SForm.get_String(fp_Flag, per_CC);
                outputF.PrintLine(data1, w1, fonts, foreCs, just1);
            }


            // The UPL and UTL rows use the log-scale limits computed above. The tolerance factor
            // ck is printed between them.
            data1[0] = CC + "% UPL";
            data1[1] = SForm.get_String(fp_Flag, UPL);
            outputF.PrintLine(data1, w1, fonts, foreCs, just1);

            data1[0] = "Tolerance Factor K";
            data1[1] = SForm.get_String(fp_Flag, ck);
            outputF.PrintLine(data1, w1, fonts, foreCs, just1);

            data1[0] = CC + "% UTL with " + CT + "% Coverage";
            data1[1] = SForm.get_String(fp_Flag, UTL);
            outputF.PrintLine(data1, w1, fonts, foreCs, just1);


            // With k of 1 or less, the rows for the next k observations and their mean are left
            // out, though both values were computed.
            if (k > 1)
            {
                data1[0] = CC + "% UPL for Next " + k + " Observations";
                data1[1] = SForm.get_String(fp_Flag, upl_next_k);
                outputF.PrintLine(data1, w1, fonts, foreCs, just1);
                data1[0] = CC + "% UPL for Mean of " + k + " Observations";
                data1[1] = SForm.get_String(fp_Flag, upl_mean_next_k);
                outputF.PrintLine(data1, w1, fonts, foreCs, just1);
            }

            outputF.PrintLine(new object[]{""}, new int[]{6}, 
                new System.Drawing.FontStyle[]{System.Drawing.FontStyle.Bold}, 
                new System.Drawing.Color[]{System.Drawing.Color.Black}, 
                new char[]{'c'});

            // The values in this section come from fixed_Array on the original scale. They still
            // print only for data that passed the loggable check.
            outputF.PrintLine(
                new object[]{ "Some Nonparametric Background Statistics"}, new int[]{6}, 
                new System.Drawing.FontStyle[]{System.Drawing.FontStyle.Bold}, 
                new System.Drawing.Color[]{System.Drawing.Color.Black}, new char[]{'c'});

            data1[0] = CC + "% Chebyshev UPL";
            data1[1] = SForm.get_String(fp_Flag, cheb_UPL);
            outputF.PrintLine(data1, w1, fonts, foreCs, just1);

            data1[0] = CC + "% Bootstrap BCA UTL with " + CT + "% Coverage";
            data1[1] = SForm.get_String(fp_Flag, bca_UTL);
            outputF.PrintLine(data1, w1, fonts, foreCs, just1);

            data1[0] = CC + "% Percentile Bootstrap UTL with " + CT + "% Coverage";
            data1[1] = SForm.get_String(fp_Flag, boot_UTL);
            outputF.PrintLine(data1, w1, fonts, foreCs, just1);

            outputF.PrintLine(new object[]{""}, new int[]{6}, 
                new System.Drawing.FontStyle[]{System.Drawing.FontStyle.Bold}, 
                new System.Drawing.Color[]{System.Drawing.Color.Black}, 
                new char[]{'c'});

            // A brown sub-heading closes this column's block in the output.
            outputF.PrintSubHeading("", 6, System.Drawing.Color.Brown);
        }

        //---------------------------------------------------------------- Methods
        public void menuBS_FULL_NonParametric_Header(string fileName,
            IOutputFormatter outputF, VarValTable varValTable)
        {
            // Each unboxing cast throws InvalidCastException if varValTable holds a different type
            // under the key. These are the same keys the body method reads.
            bool fp_flag = (bool)varValTable[VAR.b_FULL_PRECISION];
            double CC = (double)varValTable[VAR.d_BS_FULL_NP_CC];
            double COVERAGE = (double)varValTable[VAR.d_BS_FULL_NP_COVERAGE];

            object[] dataHeading = {
									   "",
									   "Nonparametric Background Statistics for Full Data Sets"};
            // Widths 3 and 9 with right/left justification apply to every header row. Brown is
            // used for the title row and black for the options.
            int[] w1 = {3, 9};
            System.Drawing.FontStyle[] 
			fontH = {System.Drawing.FontStyle.Bold, System.Drawing.FontStyle.Bold};
            System.Drawing.FontStyle[] fontD = {System.Drawing.FontStyle.Regular, System.Drawing.FontStyle.Regular};
            System.Drawing.Color[] foreCs = {System.Drawing.Color.Brown, System.Drawing.Color.Brown};
            System.Drawing.Color[] foreCD = {System.Drawing.Color.Black, System.Drawing.Color.Black};
            char[] just1 = {'r','l'};
            outputF.PrintLine(dataHeading, w1, fontH, foreCs, just1);

            dataHeading[0] = "User Selected Options";
            dataHeading[1] = "";
            outputF.PrintLine(dataHeading, w1, fontH, foreCD, just1);

            dataHeading[0] = "From File   ";
            dataHeading[1] = fileName;
            outputF.PrintLine(dataHeading, w1, fontD, foreCD, just1);

            dataHeading[0] = "Full Precision   ";
            dataHeading[1] = (fp_flag ? "ON" : "OFF");
            outputF.PrintLine(dataHeading, w1, fontD, foreCD, just1);

            // The formatted coefficient gets "%" appended, and leading spaces are trimmed so the
            // value sits flush against the left-justified cell.
            string s = SForm.get_Confidence_Coefficient_String(CC) + "%";
            dataHeading[0] = "Confidence Coefficient   ";
            dataHeading[1] = s.TrimStart(' ');
            outputF.PrintLine(dataHeading, w1, fontD, foreCD, just1);

            // Coverage is also formatted with the confidence-coefficient formatter, so both
            // percentages share one style.
            string s2 = SForm.get_Confidence_Coefficient_String(COVERAGE) + "%";
            dataHeading[0] = "Coverage   ";
            dataHeading[1] = s2.TrimStart(' ');
            outputF.PrintLine(dataHeading, w1, fontD, foreCD, just1);

            // The bootstrap count is printed with plain ToString, without the full-precision
            // formatting applied to the percentages.
            int x = (int)varValTable[VAR.i_BS_FULL_NP_NBOOT];
            dataHeading[0] = "Number of Bootstrap Operations   ";
            dataHeading[1] = x.ToString();
            outputF.PrintLine(dataHeading, w1, fontD, foreCD, just1);

            // A brown heading of size 12 ends the header block.
            outputF.PrintHeading("", 12, System.Drawing.Color.Brown);
        }


        public void menuBS_FULL_NonParametric_Body(
            double[] dataArray,
            string columnName, 
            IOutputFormatter outputF, VarValTable varValTable)
        {

            // Reads the same option keys as the header, then forwards them unchanged. No k value
            // is read or passed for the nonparametric report.
            bool fp_flag = (bool)varValTable[VAR.b_FULL_PRECISION];
            int NBOOT = (int)varValTable[VAR.i_BS_FULL_NP_NBOOT];
            double CC = (double)varValTable[VAR.d_BS_FULL_NP_CC];
            double COVERAGE = (double)varValTable[VAR.d_BS_FULL_NP_COVERAGE];

            BS_FULL_NonParametric_Body(dataArray,
                columnName, fp_flag, NBOOT, CC, COVERAGE,
                outputF);
        }

    }
}
