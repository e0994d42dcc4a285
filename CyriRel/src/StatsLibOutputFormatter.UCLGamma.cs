/*
 * Prints a full-data-set report for one column. Summary statistics come first, then gamma
 * parameter estimates and goodness-of-fit results, then skewness-adjusted, bootstrap and gamma
 * UCLs, and finally a verdict block that suggests a UCL or another family of UCLs.
 * UCL_FULL_Gamma_Body computes every value before printing anything. It writes rows through
 * IOutputFormatter.PrintLine using shared layout arrays, whose colour and justification entries
 * are changed in place between rows. The two public lognormal methods read the user's options from
 * a VarValTable: one prints the option header, and the other passes the same settings to
 * UCL_FULL_Lognormal_Body.
 */
using System;
using System.Drawing;
using ScoutLib;

namespace CyriRel
{
    public partial class StatsLibOutputFormatter
    {
        /// <summary>
        /// Computes all statistics for one column first, then prints them in a fixed order. fp_Flag
        /// is passed to every SForm.get_String call to pick the number format. nboot sets the size
        /// of both bootstrap UCLs. ConfCoef sets the level of every UCL and chi-square value, but
        /// not of the goodness-of-fit critical values. If the validate check after Maximum fails,
        /// the method returns early, so nothing after that point is printed, including the closing
        /// subheading.
        /// </summary>
        private void UCL_FULL_Gamma_Body(double[] dataArray, String columnName, bool fp_Flag, int nboot, double ConfCoef, IOutputFormatter outputF)
        { 
            // Set when the coefficient is anything other than exactly 0.95. With 0.90, for
            // example, no UCL row is highlighted blue, and the verdict block prints a red notice
            // instead of a recommended UCL.
            bool ign_Conf_Coef_Flag = false;
            if (ConfCoef != .95)
                ign_Conf_Coef_Flag = true;

            // These two strings only build row labels. The first is the percentage prefix of each
            // UCL label. The second goes after a literal "." in the two chi-square labels.
            string strConf_Coef = ScoutLib.SForm.get_Confidence_Coefficient_String(ConfCoef);
            string strConf_Coef_Compliment = ScoutLib.SForm.get_Confidence_Coefficient_Inverse_String(ConfCoef);
            
            // n is counted on the raw array and is used only to get the missing-value count and to
            // build x. Every statistic below is computed from x.
            int n = ScoutLib.PStat.calc_Number_Observations(dataArray);
            int no_Obs_Count = ScoutLib.PStat.get_No_Observation_Count(n, dataArray);
            double[] x = ScoutLib.PStat.get_Scout_Fix_Data_Array(n, dataArray);

            int temp_n, numObs, numObs_D;

            // temp_n and numObs hold the same count of x. temp_n feeds the calculations, and
            // numObs is the value printed as the number of valid observations.
            temp_n = numObs = ScoutLib.PStat.calc_Number_Observations(x);
            numObs_D = ScoutLib.Calc.Distinct_Count(temp_n, x);

            // All descriptive statistics are computed even if the validate check further down ends
            // the report after Maximum.
            double min = ScoutLib.GStat.calc_Minimum(temp_n, x);
            double max = ScoutLib.GStat.calc_Maximum(temp_n, x);
            double mean = ScoutLib.GStat.calc_Mean(temp_n, x);
            double geo_Mean = ScoutLib.GStat.calc_Geometric_Mean(temp_n, x);
            double med = ScoutLib.GStat.calc_Median(temp_n, x);
            double var = ScoutLib.GStat.calc_Variance(temp_n, mean, x);
            double sd = ScoutLib.GStat.calc_Standard_Deviation(var);
            double cv = ScoutLib.GStat.calc_Coefficient_of_Variation(mean, sd);
            double se = ScoutLib.GStat.calc_Standard_Error_of_the_Mean(temp_n, sd);

            // Skewness is NaN when the library flags it as not available for this count and
            // standard deviation. It is then printed as "N/A". Because NaN < 0.0 is false, the
            // negative-skew note at the end is also skipped in that case.
            double skew;
            bool skew_NA_Flag = ScoutLib.Test.get_Skewness_NA_Flag(temp_n, sd);
            if (skew_NA_Flag)
                skew = double.NaN;
            else
                skew = ScoutLib.GStat.calc_Skewness(temp_n, mean, sd, x);

            // These distribution tests run on the data itself and decide the order of the verdict
            // block: normal first, then gamma or approximate gamma, then lognormal.
            bool normal_Flag = ScoutLib.Test.is_Normal_Distribution(temp_n, x);
            bool gamma_Flag = ScoutLib.Test.is_Gamma_Distribution(temp_n, x);
            bool app_Gamma_Flag = ScoutLib.Test.is_Approximate_Gamma_Distribution(temp_n, x);

            // The lognormal test is given the log-transformed copy, not x.
            double[] x_Ln = ScoutLib.Transform.get_Log_Transformed_Array(temp_n, x);
            bool lognormal_Flag = ScoutLib.Test.is_Lognormal_Distribution(temp_n, x_Ln);

            // Every variable below must be definitely assigned on both branches, because the
            // switch and the printing code read them. That is why the else branch fills them with
            // NaN.
            double kHat, kStar, thetaHat, thetaStar, mnStar, sdStar, nuHat, nuStar, chiApp, critBeta, chiModif, ADcrit, ADtest, KStestSt, KScrit, gamma_UCL, adj_Gamma_UCL;

            bool adj_Gamma_NA_Flag;
            // All gamma estimates, goodness-of-fit values and gamma UCLs depend on this check. If
            // it fails, they are all NaN, and the gamma section is replaced by a one-line notice.
            bool have_k_hat_Flag = ScoutLib.Test.can_Calc_K_Hat(temp_n, x);
            if (have_k_hat_Flag)
            {
                kHat = ScoutLib.GAM.calc_K_Hat(temp_n, x);
                kStar = ScoutLib.GAM.calc_K_Star(temp_n, kHat);
                thetaHat = ScoutLib.GAM.calc_Theta_Hat(mean, kHat);
                thetaStar = ScoutLib.GAM.calc_Theta_Star(mean, kStar);
                // The bias-corrected mean is k·θ and the sd is √(k·θ²), written here as √(mean·θ).
                // For example, kStar = 2 and thetaStar = 3 give a mean of 6 and an sd of √18 ≈
                // 4.24.
                mnStar = kStar * thetaStar;
                sdStar = Math.Sqrt(mnStar * thetaStar);
                nuHat = ScoutLib.GAM.calc_NU_Hat(temp_n, kHat);
                nuStar = ScoutLib.GAM.calc_NU_Star(temp_n, kStar);

                chiApp = ScoutLib.GAM.calc_Approximate_Chi_Square_Value(temp_n, ConfCoef, x);

                // When the critical beta cannot be computed for this count and coefficient, both
                // the adjusted significance level and the adjusted chi-square become NaN. Their
                // rows are still printed.
                bool testAdjusted_GammaUCL = ScoutLib.Test.can_Calc_Crit_Beta(temp_n, ConfCoef);
                if (testAdjusted_GammaUCL)
                {
                    critBeta = ScoutLib.Calc.Crit_Beta(temp_n, ConfCoef);
                    chiModif = ScoutLib.GAM.calc_Adjusted_Chi_Square_Value(temp_n, ConfCoef, x);
                }
                else
                {
                    critBeta = chiModif = double.NaN;
                }

                // Both critical values use a fixed 0.95 whatever ConfCoef is, which matches the
                // "5% Significance Level" wording of the verdict row. They depend on kHat, so they
                // are only computed here.
                ADcrit = ScoutLib.GOF.calc_Anderson_Darling_Critical_Value(temp_n, 0.95, kHat);
                ADtest = ScoutLib.GOF.calc_Anderson_Darling_A_Square_Value(temp_n, x);

                KScrit = ScoutLib.GOF.calc_Kolmogorov_Smirnov_Critical_Value(temp_n, 0.95, kHat);
                KStestSt = ScoutLib.GOF.calc_Kolmogorov_Smirnov_D_Value(temp_n, x);

                // The approximate gamma UCL is always computed in this branch. The adjusted UCL
                // becomes NaN when the library's NA flag is set, and that flag also makes its row
                // read "N/A".
                gamma_UCL = ScoutLib.UCL.calc_Approximate_Gamma_UCL(temp_n, ConfCoef, x);

                adj_Gamma_NA_Flag = ScoutLib.Test.get_Adjusted_Gamma_UCL_NA_Flag(temp_n, ConfCoef);
                if (adj_Gamma_NA_Flag)
                    adj_Gamma_UCL = double.NaN;
                else
                    adj_Gamma_UCL = ScoutLib.UCL.calc_Adjusted_Gamma_UCL(temp_n, ConfCoef, x);
            }
            else
            {
                // This branch never prints the adjusted-gamma row, so the flag's value here only
                // satisfies definite assignment.
                adj_Gamma_NA_Flag = false;
                chiModif = critBeta = chiApp = nuStar = nuHat = sdStar = mnStar = thetaStar = thetaHat = kStar = kHat = double.NaN;
                gamma_UCL = adj_Gamma_UCL = KStestSt = KScrit = ADtest = ADcrit = double.NaN;
            }

            // A recommendation table is chosen only when k hat exists, the data are not normal,
            // and either gamma test passed. Otherwise it stays NONE, which later prints "Proper
            // Gamma UCL N/A" when the verdict reaches the gamma branch.
            UCL_Table rec_Table = UCL_Table.NONE;
            if (have_k_hat_Flag)
            {
                if (!normal_Flag)
                {
                    if ((gamma_Flag || app_Gamma_Flag))
                        rec_Table = calc_Recommendation_Code_Gamma_Distribution(temp_n, x);
                }
            }

            // These four UCLs are computed for every column, but they are printed only inside the
            // gamma section. The two bootstrap UCLs use nboot resamples.
            double adj_CLT_UCL = ScoutLib.UCL.calc_Adjusted_CLT_UCL(temp_n, ConfCoef, mean, sd, x);
            double T_Modif_UCL = ScoutLib.UCL.calc_Modified_T_UCL(temp_n, ConfCoef, mean, var, x);
            double T_Boot_UCL = ScoutLib.UCL.calc_Bootstrap_T_UCL(temp_n, nboot, ConfCoef, x);
            double Halls_Boot_UCL = ScoutLib.UCL.calc_Halls_Bootstrap_UCL(temp_n, nboot, ConfCoef, x);

            // Single-column layout used for the title, the spacer lines and the verdict block.
            // PrintLine receives these arrays, not copies of them, so any later change to an
            // element alters every row printed after it.
            Object[] lineElems = new object[1];

            int[] columnWidths = { 6 };
            FontStyle[] columnFormats = { FontStyle.Bold };
            Color[] columnColor = { Color.Black };
            char[] justify = { 'l' };

            lineElems[0] = "";
            // The column name is printed between two empty rows.
            outputF.PrintLine(lineElems, columnWidths, columnFormats, columnColor, justify);

            lineElems[0] = columnName;
            outputF.PrintLine(lineElems, columnWidths, columnFormats, columnColor, justify);

            lineElems[0] = "";
            outputF.PrintLine(lineElems, columnWidths, columnFormats, columnColor, justify);

            // From here on, single-column rows in the verdict block are centred rather than
            // left-aligned.
            justify[0] = 'c';
            // Label-and-value layout: the label is right-justified in the wider column and the
            // value is left-justified in the narrow one. Its widths add up to the same 6 as the
            // single-column layout.
            var lineElems_V1 = new Object[2];

            int[] columnWidths_V1 = { 5, 1 };
            FontStyle[] columnFormats_V1 = { FontStyle.Regular, FontStyle.Regular };
            Color[] columnColor_V1 = { Color.Black, Color.Black };
            char[] justify_V1 = { 'r', 'l' };

            // A centred single column for section titles and the gamma fit verdict. Its colour
            // entry is switched to blue or red and back again.
            var lineElems_V2 = new Object[1];

            int[] columnWidths_V2 = { 6 };
            FontStyle[] columnFormats_V2 = { FontStyle.Regular };
            Color[] columnColor_V2 = { Color.Black };
            char[] justify_V2 = { 'c' };

            lineElems_V1[0] = "Number of Valid Observations";
            lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, numObs);
            outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);

            // The missing-value row appears only when at least one missing value was counted.
            if (no_Obs_Count > 0)
            {
                lineElems_V1[0] = "Number of Missing Values";
                lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, no_Obs_Count);
                outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);
            }

            lineElems_V1[0] = "Number of Distinct Observations";
            lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, numObs_D);
            outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);

            lineElems_V1[0] = "Minimum";
            lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, min);
            outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);

            lineElems_V1[0] = "Maximum";
            lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, max);
            outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);

            // If this validation fails, it writes its own output through outputF and the method
            // stops here. The mean, spread and everything after them are not printed.
            if (validate.Failed_No_NDs(temp_n, x, columnName, outputF))
                return;

            lineElems_V1[0] = "Mean";
            lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, mean);
            outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);

            lineElems_V1[0] = "Geometric Mean";
            lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, geo_Mean);
            outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);

            lineElems_V1[0] = "Median";
            lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, med);
            outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);

            lineElems_V1[0] = "Standard Deviation";
            lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, sd);
            outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);

            lineElems_V1[0] = "Variance";
            lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, var);
            outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);

            lineElems_V1[0] = "Std. Error of Mean";
            lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, se);
            outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);

            lineElems_V1[0] = "Coefficient of Variation";
            lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, cv);
            outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);

            // Prints "N/A" instead of a formatted NaN when skewness could not be computed.
            lineElems_V1[0] = "Skewness";
            if (skew_NA_Flag)
                lineElems_V1[1] = "N/A";
            else
                lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, skew);
            outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);

            // The gamma section covers the estimates, goodness-of-fit results, the fit verdict and
            // all UCL tables. It is printed only when k hat could be computed.
            if (have_k_hat_Flag)
            {
                lineElems_V1[0] = "k hat (MLE)";
                lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, kHat);
                outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);

                lineElems_V1[0] = "k star (bias corrected MLE)";
                lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, kStar);
                outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);

                lineElems_V1[0] = "Theta Hat (MLE)";
                lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, thetaHat);
                outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);

                lineElems_V1[0] = "Theta star (bias corrected MLE)";
                lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, thetaStar);
                outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);

                lineElems_V1[0] = "nu hat (MLE)";
                lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, nuHat);
                outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);

                lineElems_V1[0] = "nu star (based upon bias corrected estimates)";
                lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, nuStar);
                outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);

                lineElems_V1[0] = "MLE Mean (based upon bias corrected estimates)";
                lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, mnStar);
                outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);

                lineElems_V1[0] = "MLE Sd (based upon bias corrected estimates)";
                lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, sdStar);
                outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);

                // Both chi-square labels are built from a literal "." followed by the complement
                // string for ConfCoef.
                lineElems_V1[0] = "Approximate Chi Square Value (." + strConf_Coef_Compliment + ")";
                lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, chiApp);
                outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);

                lineElems_V1[0] = "Adjusted Level of Significance";
                lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, critBeta);
                outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);

                lineElems_V1[0] = "Adjusted Chi Square Value (." + strConf_Coef_Compliment + ")";
                lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, chiModif);
                outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);

                lineElems_V2[0] = "";
                outputF.PrintLine(lineElems_V2, columnWidths_V2, columnFormats_V2, columnColor_V2, justify_V2);

                // Called with true right before the test statistics. Any output it produces goes
                // to outputF ahead of the Anderson-Darling rows.
                validate.Data_With_No_NDs(true, temp_n, x, outputF);
                lineElems_V1[0] = "Anderson-Darling Test Statistic";
                lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, ADtest);
                outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);

                lineElems_V1[0] = "Anderson-Darling Critical Value";
                lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, ADcrit);
                outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);

                lineElems_V1[0] = "Kolmogorov-Smirnov Test Statistic";
                lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, KStestSt);
                outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);

                lineElems_V1[0] = "Kolmogorov-Smirnov Critical Value";
                lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, KScrit);
                outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);

                // This overload decides the fit from the four printed statistics. The full gamma
                // test is checked first, so approximate gamma is reported only when that test
                // fails. Both passing outcomes are blue; a failure is red.
                if (ScoutLib.Test.is_Gamma_Distribution(ADtest, ADcrit, KStestSt, KScrit))
                {
                    columnColor_V2[0] = Color.Blue;
                    lineElems_V2[0] = "Data appear Gamma distributed at 5% Significance Level";
                }
                else if (ScoutLib.Test.is_Approximate_Gamma_Distribution(ADtest, ADcrit, KStestSt, KScrit))
                {
                    columnColor_V2[0] = Color.Blue;
                    lineElems_V2[0] = "Data follow Appr. Gamma distribution at 5% Significance Level";
                }
                else
                {
                    columnColor_V2[0] = Color.Red;
                    lineElems_V2[0] = "Data not Gamma distributed at 5% Significance Level";
                }

                outputF.PrintLine(lineElems_V2, columnWidths_V2, columnFormats_V2, columnColor_V2, justify_V2);
                // Sets the shared colour entry back to black, so the spacer and the titles after
                // it are not printed in the verdict colour.
                lineElems_V2[0] = "";
                columnColor_V2[0] = Color.Black;
                outputF.PrintLine(lineElems_V2, columnWidths_V2, columnFormats_V2, columnColor_V2, justify_V2);

                // The section title ends in a CR/LF pair, so it carries its own line break inside
                // the single cell.
                lineElems_V2[0] = strConf_Coef + "% UCLs (Adjusted for Skewness)\r\n";
                outputF.PrintLine(lineElems_V2, columnWidths_V2, columnFormats_V2, columnColor_V2, justify_V2);

                lineElems_V1[0] = strConf_Coef + "% Adjusted-CLT UCL (Chen-1995)";
                lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, adj_CLT_UCL);
                outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);

                lineElems_V1[0] = strConf_Coef + "% Modified-t UCL (Johnson-1978)";
                lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, T_Modif_UCL);
                outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);

                lineElems_V2[0] = "";
                outputF.PrintLine(lineElems_V2, columnWidths_V2, columnFormats_V2, columnColor_V2, justify_V2);

                lineElems_V2[0] = strConf_Coef + "% Non-Parametric UCLs";
                outputF.PrintLine(lineElems_V2, columnWidths_V2, columnFormats_V2, columnColor_V2, justify_V2);

                // Both bootstrap rows are highlighted blue only at exactly 0.95 and only when the
                // recommendation is the bootstrap table. The highlight is set back to black after
                // the Hall's row.
                if (!(ign_Conf_Coef_Flag) && rec_Table == UCL_Table.Boot_T_OR_Halls)
                {
                    columnColor_V1[0] = columnColor_V1[1] = Color.Blue;
                }

                lineElems_V1[0] = strConf_Coef + "% Bootstrap-t UCL";
                lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, T_Boot_UCL);
                outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);

                lineElems_V1[0] = strConf_Coef + "% Hall's Bootstrap UCL";
                lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, Halls_Boot_UCL);
                outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);

                columnColor_V1[0] = columnColor_V1[1] = Color.Black;
                lineElems_V2[0] = "";
                outputF.PrintLine(lineElems_V2, columnWidths_V2, columnFormats_V2, columnColor_V2, justify_V2);

                lineElems_V2[0] = strConf_Coef + "% Gamma UCLs(Assuming Gamma Distribution)";
                outputF.PrintLine(lineElems_V2, columnWidths_V2, columnFormats_V2, columnColor_V2, justify_V2);

                // Only one gamma UCL row can be highlighted. The colour is reset after the
                // approximate row so that the adjusted row is blue only when it is the recommended
                // one.
                if (!(ign_Conf_Coef_Flag) && rec_Table == UCL_Table.Approximate_Gamma)
                {
                    columnColor_V1[0] = columnColor_V1[1] = Color.Blue;
                }

                lineElems_V1[0] = strConf_Coef + "% Approximate Gamma UCL (Use when n >= 40)";
                lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, gamma_UCL);
                outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);
                columnColor_V1[0] = columnColor_V1[1] = Color.Black;

                if (!(ign_Conf_Coef_Flag) && rec_Table == UCL_Table.Adjusted_Gamma)
                {
                    columnColor_V1[0] = columnColor_V1[1] = Color.Blue;
                }

                lineElems_V1[0] = strConf_Coef + "% Adjusted Gamma UCL (Use when n < 40)";
                // "N/A" replaces the value when the library flags the adjusted gamma UCL as not
                // available. adj_Gamma_UCL is NaN in that case anyway.
                if (adj_Gamma_NA_Flag)
                    lineElems_V1[1] = "N/A";
                else
                    lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, adj_Gamma_UCL);

                outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);
                columnColor_V1[0] = columnColor_V1[1] = Color.Black;
            }
            else
            {
                lineElems_V2[0] = "";
                outputF.PrintLine(lineElems_V2, columnWidths_V2, columnFormats_V2, columnColor_V2, justify_V2);

                lineElems_V2[0] = "Dataset does not support Gamma Statistics";
                outputF.PrintLine(lineElems_V2, columnWidths_V2, columnFormats_V2, columnColor_V2, justify_V2);
            }

            // The verdict block starts in bold blue. Branches that need a warning switch the
            // shared colour entry to red.
            columnColor[0] = Color.Blue;
            columnFormats[0] = FontStyle.Bold;
            lineElems[0] = "";
            outputF.PrintLine(lineElems, columnWidths, columnFormats, columnColor, justify);

            // These two flags collect conditions found inside the switch. The notes for them are
            // printed after the whole verdict chain.
            bool impossible_value_Flag = false;
            bool bootstrap_Test_Flag = false;

            // The chain is checked in order, so data that pass the normal test get the normal
            // suggestion even if a gamma test also passed. This matches rec_Table, which is chosen
            // only for non-normal data.
            if (normal_Flag)
            {
                lineElems[0] = "Data appear Normal (0.05)";
                outputF.PrintLine(lineElems, columnWidths, columnFormats, columnColor, justify);

                lineElems[0] = "";
                outputF.PrintLine(lineElems, columnWidths, columnFormats, columnColor, justify);

                lineElems[0] = "May want to try Normal UCLs";
                outputF.PrintLine(lineElems, columnWidths, columnFormats, columnColor, justify);
            }
            else if ((gamma_Flag || app_Gamma_Flag))
            {
                lineElems[0] = "Potential UCL to Use";
                outputF.PrintLine(lineElems, columnWidths, columnFormats, columnColor, justify);

                // At any coefficient other than exactly 0.95, no UCL is suggested. The row is
                // printed in red, and the impossible-value and bootstrap notes cannot be
                // triggered.
                if (ign_Conf_Coef_Flag)
                {
                    lineElems[0] = "";
                    outputF.PrintLine(lineElems, columnWidths, columnFormats, columnColor, justify);

                    lineElems[0] = "Recommendation Provided only for 95% Confidence Coefficient";
                    columnColor[0] = Color.Red;
                    outputF.PrintLine(lineElems, columnWidths, columnFormats, columnColor, justify);
                }
                else
                {
                    // Both cells of each suggested-UCL row are blue.
                    columnColor_V1[0] = columnColor_V1[1] = Color.Blue;

                    switch (rec_Table)
                    {
                        case UCL_Table.Approximate_Gamma:
                            lineElems_V1[0] = "Use Approximate Gamma UCL";
                            lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, gamma_UCL);
                            // A suggested UCL above the largest observation sets the flag for the
                            // red note after the chain. A NaN UCL never sets it, because
                            // comparisons with NaN are false.
                            if (gamma_UCL > max)
                                impossible_value_Flag = true;

                            outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);
                            break;

                        case UCL_Table.Adjusted_Gamma:
                            lineElems_V1[0] = "Use Adjusted Gamma UCL";
                            lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, adj_Gamma_UCL);
                            if (adj_Gamma_UCL > max)
                                impossible_value_Flag = true;

                            outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);
                            break;

                        // The bootstrap table suggests two values, bootstrap-t and Hall's. Either
                        // one above the maximum sets the impossible-value flag, and this case also
                        // asks for the bootstrap caution lines.
                        case UCL_Table.Boot_T_OR_Halls:
                            lineElems_V1[0] = "Use Bootstrap-T UCL";
                            lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, T_Boot_UCL);
                            if (T_Boot_UCL > max)
                                impossible_value_Flag = true;

                            outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);

                            lineElems_V1[0] = "Use Hall's UCL";
                            lineElems_V1[1] = ScoutLib.SForm.get_String(fp_Flag, Halls_Boot_UCL);
                            if (Halls_Boot_UCL > max)
                                impossible_value_Flag = true;

                            columnColor_V2[0] = Color.Blue;
                            outputF.PrintLine(lineElems_V1, columnWidths_V1, columnFormats_V1, columnColor_V1, justify_V1);
                            bootstrap_Test_Flag = true;
                            break;

                        // Reached when a gamma test passed but no table was chosen, for example
                        // because k hat could not be computed.
                        case UCL_Table.NONE:
                        default:
                            lineElems_V2[0] = "Proper Gamma UCL N/A";
                            columnColor_V2[0] = Color.Red;
                            outputF.PrintLine(lineElems_V2, columnWidths_V2, columnFormats_V2, columnColor_V2, justify_V2);
                            break;
                    }

                    // The blank line and the three warning lines follow every recommendation made
                    // at 0.95, whatever case the switch took.
                    outputF.PrintBlankLine(6);

                    outputF.PrintWarningLine("Note: Suggestions regarding the selection of a 95% UCL are provided to help the user to select the most appropriate 95% UCL.");
                    outputF.PrintWarningLine("These recommendations are based upon the results of the simulation studies summarized in Brisavia, Brisavia, and Garlarex (2002)");
                    outputF.PrintWarningLine(" and Brisavia and Brisavia (2003).   For additional insight, the user may want to consult a statistician.");
                }
            }
            else if (lognormal_Flag)
            {
                lineElems[0] = "Data appear Lognormal (0.05)";
                outputF.PrintLine(lineElems, columnWidths, columnFormats, columnColor, justify);

                lineElems[0] = "";
                outputF.PrintLine(lineElems, columnWidths, columnFormats, columnColor, justify);

                lineElems[0] = "May want to try Lognormal UCLs";
                outputF.PrintLine(lineElems, columnWidths, columnFormats, columnColor, justify);
            }
            else
            {
                lineElems[0] = "Data do not follow a Discernable Distribution (0.05)";
                outputF.PrintLine(lineElems, columnWidths, columnFormats, columnColor, justify);

                lineElems[0] = "";
                outputF.PrintLine(lineElems, columnWidths, columnFormats, columnColor, justify);

                lineElems[0] = "May want to try Nonparametric UCLs";
                outputF.PrintLine(lineElems, columnWidths, columnFormats, columnColor, justify);
            }

            // Printed in red after any branch of the chain, but only the switch sets this flag.
            if (impossible_value_Flag)
            {
                columnColor[0] = Color.Red;
                lineElems[0] = "Recommended UCL exceeds the maximum observation";
                outputF.PrintLine(lineElems, columnWidths, columnFormats, columnColor, justify);
            }

            // A two-row red caution that follows only the bootstrap-table recommendation.
            if (bootstrap_Test_Flag)
            {
                columnColor[0] = Color.Red;
                lineElems[0] = "In Case Bootsrap t or Hall's Bootstrap yields an unreasonably";
                outputF.PrintLine(lineElems, columnWidths, columnFormats, columnColor, justify);

                lineElems[0] = "large UCL Value, use 97.5% or 99% Chebyshev (Mean, Sd) UCL";
                outputF.PrintLine(lineElems, columnWidths, columnFormats, columnColor, justify);
            }

            // Printed whenever the computed skewness is negative, whatever the fit verdict was. It
            // is skipped when skewness is NaN.
            if (skew < 0.0)
            {
                columnColor[0] = Color.Red;
                lineElems[0] = "Note: For highly negative-skewed data, confidence limits";
                outputF.PrintLine(lineElems, columnWidths, columnFormats, columnColor, justify);

                lineElems[0] = "(e.g., Chen, Johnson, Lognormal, and Gamma) may not be";
                outputF.PrintLine(lineElems, columnWidths, columnFormats, columnColor, justify);

                lineElems[0] = "reliable.  Chen's and Johnson's methods provide";
                outputF.PrintLine(lineElems, columnWidths, columnFormats, columnColor, justify);

                lineElems[0] = "adjustments for positvely skewed data sets.";
                outputF.PrintLine(lineElems, columnWidths, columnFormats, columnColor, justify);
            }

            // Closes the column's report with an empty brown subheading. An early return after the
            // validation check skips it.
            outputF.PrintSubHeading("", 6, Color.Brown);
        }

        /// <summary>
        /// Prints the report title and the user's chosen options in a two-column layout with widths
        /// 3 and 9, followed by an empty brown heading. Rows built with new FontStyle[2] get
        /// default entries, which is FontStyle.Regular. Each unboxing cast throws if the table
        /// holds a value of a different type under that key.
        /// </summary>
        public void menuUCL_FULL_Lognormal_Header(string fileName, IOutputFormatter outputF, VarValTable varValTable)
        {
            outputF.PrintLine(new object[] { "", "Lognormal UCL Statistics for Full Data Sets" }, new int[] { 3, 9 }, new FontStyle[] { FontStyle.Bold, FontStyle.Bold }, new Color[] { Color.Brown, Color.Brown }, new char[] { 'r', 'l' });
            outputF.PrintLine(new object[] { "User Selected Options", "" }, new int[] { 3, 9 }, new FontStyle[] { FontStyle.Bold, FontStyle.Bold }, new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });
            outputF.PrintLine(new object[] { "From File   ", fileName }, new int[] { 3, 9 }, new FontStyle[2], new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });
            outputF.PrintLine(new object[] { "Full Precision   ", (bool)varValTable[VAR.b_FULL_PRECISION] ? "ON" : "OFF" }, new int[] { 3, 9 }, new FontStyle[2], new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });
            // The coefficient string gets a "%" appended and has its leading spaces trimmed before
            // it is shown. The number of bootstrap operations is printed with plain ToString,
            // without the precision setting.
            double cc = (double)varValTable[VAR.d_UCL_FULL_LOG_CC];
            string dd = ScoutLib.SForm.get_Confidence_Coefficient_String(cc) + '%';
            outputF.PrintLine(new object[] { "Confidence Coefficient   ", dd.TrimStart(' ') }, new int[] { 3, 9 }, new FontStyle[2], new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });
            int ee = (int)varValTable[VAR.i_UCL_FULL_LOG_NBOOT];
            outputF.PrintLine(new object[] { "Number of Bootstrap Operations   ", ee.ToString() }, new int[] { 3, 9 }, new FontStyle[2], new Color[] { Color.Black, Color.Black }, new char[] { 'r', 'l' });
            outputF.PrintHeading("", 12, Color.Brown);
        }

        /// <summary>
        /// Reads the precision flag, the bootstrap count and the coefficient from the same keys the
        /// header prints, then passes them in that order to UCL_FULL_Lognormal_Body.
        /// </summary>
        public void menuUCL_FULL_Lognormal_Body(double[] dataArray, String columnName, IOutputFormatter outputF, VarValTable varValTable)
        {
            bool fp_Flag = (bool)varValTable[VAR.b_FULL_PRECISION];
            int nboot = (int)varValTable[VAR.i_UCL_FULL_LOG_NBOOT];
            double ConfCoef = (double)varValTable[VAR.d_UCL_FULL_LOG_CC];
            UCL_FULL_Lognormal_Body(dataArray, columnName, fp_Flag, nboot, ConfCoef, outputF);
        }
    }
}
