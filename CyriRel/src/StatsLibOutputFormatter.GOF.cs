/*
 * Builds Q-Q plot coordinates and legend text for full-data goodness-of-fit checks against normal,
 * gamma and lognormal distributions. Each method reads a significance value and a test-choice flag
 * from the VarValTable. It passes the raw data through PStat's fix-data step and recounts the
 * result, then gets Q-Q x/y arrays and the line's slope, intercept and correlation from GOF. One
 * test is chosen by the flag and, for normal and lognormal, by sample size. Its statistic is
 * compared with a critical value to give a verdict line. All results leave through out parameters,
 * and the methods use no instance state.
 */
using System;
using ScoutLib;
namespace CyriRel
{
public partial class StatsLibOutputFormatter {

    /// <summary>
    /// Returns all three outputs as null for invalid data, so callers must check for null.
    /// Otherwise it returns a legend of 12, 9 or 10 entries, depending on which test branch ran.
    /// </summary>
    public void menuGOF_FULL_Normal(double[] dataArray, VarValTable varValTable,
    out double[] xArray, out double[] yArray, out string[] legendArray) {

        // tempCC is only assigned by Derive_Shapiro_Wilk in the two Shapiro-Wilk branches. Case 1
        // of the switch reads it, and the compiler cannot tie m == 1 to that assignment, so the
        // NaN initializer is required for the code to compile.
        double x, y, tempCC = double.NaN;
        double fc, hx, hy, hz;
        double p, d;
        int n, m, k;
        bool swTest;
        string s1, s2, s3, s4;
        double Val1, Val2;
        double[] tempArray;

        // hz is used as the significance level: the label shows 1 - hz, so hz = 0.05 prints
        // "Critical Val(0.95)".
        hz = (double) varValTable[VAR.d_GOF_FULL_NORMAL_CC];
        swTest = (bool) varValTable[VAR.b_GOF_FULL_NORMAL_SW_TEST];

        // The raw count k only sizes the fix-data call. Every later step uses n, which is
        // recounted from the returned array.
        k = PStat.calc_Number_Observations(dataArray);
        tempArray = PStat.get_Scout_Fix_Data_Array(k, dataArray);
        n = PStat.calc_Number_Observations(tempArray);

        if (Test.Not_Valid_Data_No_NDS(n, tempArray)) {
            xArray = yArray = null;
            legendArray = null;
            return;
        }

        xArray = GOF.get_Full_QQ_Normal_X_Array(n);
        yArray = GOF.get_Full_QQ_Normal_Y_Array(n, tempArray);

        x = GStat.calc_Mean(n, tempArray);
        y = GStat.calc_Standard_Deviation(n, x, tempArray);
        fc = GOF.calc_Raw_QQ_Slope(n, yArray);
        hx = GOF.calc_Raw_QQ_Intercept(n, yArray);
        hy = GOF.calc_Raw_QQ_Correlation_Coefficient(n, yArray);

        // Picks one of three tests. With the flag on and n <= 50 it runs the exact Shapiro-Wilk
        // with a critical value (m = 1). With the flag on and n from 51 to 2000 it runs the
        // approximate Shapiro-Wilk with a p-value only (m = 2). Otherwise it runs Lilliefors (m =
        // 3). For example, n = 30 gives m = 1, n = 500 gives m = 2, and n = 2001 gives Lilliefors
        // even with the flag on.
        if (swTest == true && n <= 50) {
            m = 1;
            s1 = "Shapiro-Wilk Test";
            Val1 = GOF.calc_Shapiro_Wilk_Critical(n, hz);
            Val2 = GOF.calc_Shapiro_Wilk_Test(n, tempArray);
            s2 = "Exact Test Value = " + SForm.get_Format_F3_String(Val2);

            p = 1.0D - hz;
            // A NaN critical value prints the level with three decimals plus "N/A". A numeric one
            // prints the level with two decimals, so hz = 0.05 gives "Critical Val(0.950) = N/A"
            // or "Critical Val(0.95) = ...".
            if (double.IsNaN(Val1)) {
                s3 = "Critical Val(" + p.ToString("F3") + ") = N/A";
            }
            else {
                s3 = "Critical Val(" + p.ToString("F2") + ") = " +
                    SForm.get_Format_F3_String(Val1);
            }

            // The verdict is left blank when either number is NaN, so a missing critical value
            // never produces a normal or not-normal claim.
            if (double.IsNaN(Val2) || double.IsNaN(Val1)) {
                s4 = "";
            }
            else {
                // The Shapiro-Wilk statistic is accepted when it reaches the critical value;
                // values below it reject normality.
                if (Val2 >= Val1) {
                    s4 = "Data Appear Normal";
                }
                else {
                    s4 = "Data Not Normal";
                }
            }

            // The approximate derivation also runs in the exact branch, so slots 10 and 11 of the
            // 12-entry legend can show the approximate statistic and p-value next to the exact
            // result.
            GOF.Derive_Shapiro_Wilk(n, tempArray, out d, out tempCC);
        }
        else if (swTest == true && n < 2001) {
            m = 2;
            s1 = "Shapiro-Wilk Test";
            GOF.Derive_Shapiro_Wilk(n, tempArray, out d, out tempCC);
            s2 = "Approx. Test Value = " + SForm.get_Format_F3_String(d);
            s3 = "p-Value = " + SForm.get_Format_F3_String(tempCC);
            s4 = "";
        }
        else {
            m = 3;
            s1 = "Lilliefors Test";
            Val1 = GOF.calc_Lilliefors_Critical(n, hz);
            d = GOF.calc_Lilliefors_Test(n, tempArray);

            s2 = "Test Value = " + SForm.get_Format_F3_String(d);

            p = 1.0D - hz;

            if (double.IsNaN(Val1)) {
                s3 = "Critical Val(" + p.ToString("F3") + ") = N/A";
            }
            else {
                s3 = "Critical Val(" + p.ToString("F2") + ") = " +
                    SForm.get_Format_F3_String(Val1);
            }

            if (double.IsNaN(d) || double.IsNaN(Val1)) {
                s4 = "";
            }
            else {
                // The comparison runs the other way from Shapiro-Wilk. The Lilliefors distance d
                // rejects normality when it exceeds the critical value, so equality counts as
                // normal.
                if (Val1 >= d) {
                    s4 = "Data Appear Normal";
                }
                else {
                    s4 = "Data Not Normal";
                }
            }
        }

        // Slots 0–5 are shared by every case: count, mean, sd, slope, intercept and R. Slot 6 is
        // the test name, 7 the statistic, and 8 the critical value or p-value. Cases 1 and 3 add
        // the verdict in slot 9, and case 1 adds the approximate statistic and p-value in slots
        // 10–11. m is always set to 1, 2 or 3 above, so the default branch is not reached.
        switch (m) {
            case (1):
                legendArray = new string[12];
                legendArray[0] = "n = " + n.ToString();
                legendArray[1] = "Mean = " + SForm.get_String(false, x).Trim();
                legendArray[2] = "Sd = " + SForm.get_String(false, y).Trim();
                legendArray[3] = "Slope = " + SForm.get_String(false, fc).Trim();
                legendArray[4] = "Intercept = " + SForm.get_String(false, hx).Trim();
                legendArray[5] = "Correlation, R = " + SForm.get_String(false, hy).Trim();
                legendArray[6] = s1;
                legendArray[7] = s2;
                legendArray[8] = s3;
                legendArray[9] = s4;
                legendArray[10] = "Approx. Test Value = " + SForm.get_Format_F3_String(d);
                // The p-value is formatted with get_String rather than the F3 formatter used for
                // it in case 2.
                legendArray[11] = "p-Value = " + SForm.get_String(false, tempCC).Trim();
                break;
            case (2):
                legendArray = new string[9];
                legendArray[0] = "n = " + n.ToString();
                legendArray[1] = "Mean = " + SForm.get_String(false, x).Trim();
                legendArray[2] = "Sd = " + SForm.get_String(false, y).Trim();
                legendArray[3] = "Slope = " + SForm.get_String(false, fc).Trim();
                legendArray[4] = "Intercept = " + SForm.get_String(false, hx).Trim();
                legendArray[5] = "Correlation, R = " + SForm.get_String(false, hy).Trim();
                legendArray[6] = s1;
                legendArray[7] = s2;
                legendArray[8] = s3;
                break;
            case (3):
                legendArray = new string[10];
                legendArray[0] = "n = " + n.ToString();
                legendArray[1] = "Mean = " + SForm.get_String(false, x).Trim();
                legendArray[2] = "Sd = " + SForm.get_String(false, y).Trim();
                legendArray[3] = "Slope = " + SForm.get_String(false, fc).Trim();
                legendArray[4] = "Intercept = " + SForm.get_String(false, hx).Trim();
                legendArray[5] = "Correlation, R = " + SForm.get_String(false, hy).Trim();
                legendArray[6] = s1;
                legendArray[7] = s2;
                legendArray[8] = s3;
                legendArray[9] = s4;
                break;
            default:
                legendArray = null;
                break;
        }
    }

    /// <summary>
    /// Unlike the normal method, invalid data yields empty arrays and still a full 10-entry legend.
    /// The test lines read "N/A" and the numeric lines show the zero initializers of fc, hx, hy and
    /// kStar.
    /// </summary>
    public void menuGOF_FULL_Gamma(double[] dataArray, VarValTable varValTable,
    out double[] xArray, out double[] yArray, out string[] legendArray) {
        double y, kS, cv, test;
        double fc = 0D, hx = 0D, hy = 0D, kf;
        double p, kStar = 0D;
        int n, m;
        bool adTest;
        double[] tempArray;
        string kL, kT, statName, sCV;

        kS = (double) varValTable[VAR.d_GOF_FULL_GAMMA_CC];
        adTest = (bool) varValTable[VAR.b_GOF_FULL_GAMMA_AD_TEST];

        n = PStat.calc_Number_Observations(dataArray);
        tempArray = PStat.get_Scout_Fix_Data_Array(n, dataArray);
        m = PStat.calc_Number_Observations(tempArray);

        // The mean is computed before the validity check, so the legend shows it even when the
        // data are rejected.
        y = GStat.calc_Mean(m, tempArray);

        if (Test.Not_Valid_Data_No_NDS(m, tempArray)) {
            xArray = new double[0];
            yArray = new double[0];
            kL = kT = statName = sCV = "N/A";
        }
        else {
            // The gamma x array is built from the data as well as the count, whereas the normal
            // and lognormal x arrays take only the count.
            xArray = GOF.get_Full_QQ_Gamma_X_Array(m, tempArray);
            yArray = GOF.get_Full_QQ_Gamma_Y_Array(m, tempArray);
            fc = GOF.calc_Gamma_QQ_Slope(m, yArray);
            hx = GOF.calc_Gamma_QQ_Intercept(m, yArray);
            hy = GOF.calc_Gamma_QQ_Correlation_Coefficient(m, yArray);

            // kf is the value passed into both critical-value functions below, so the critical
            // value depends on the data. kStar is only displayed.
            kf = GAM.calc_K_Hat(m, yArray);
            kStar = GAM.calc_K_Star(m, kf);

            // Only the flag chooses the test here; there is no sample-size cutoff like the normal
            // and lognormal methods have.
            if (adTest == true) {
                cv = GOF.calc_Anderson_Darling_Critical_Value(m, kS, kf);
                test = GOF.calc_Anderson_Darling_A_Square_Value(m, yArray);
                statName = "Anderson-Darling Test";
                kL = "Test Statistic = " + test.ToString("F3");
            }
            else {
                cv = GOF.calc_Kolmogorov_Smirnov_Critical_Value(m, kS, kf);
                test = GOF.calc_Kolmogorov_Smirnov_D_Value(m, yArray);
                statName = "Kolmogorov-Smirnov Test";
                kL = "Test Statistic = " + test.ToString("F3");
            }

            p = 1.0D - kS;
            // There is no NaN substitution here, so a NaN critical value is printed as the
            // culture's NaN text rather than "N/A".
            sCV = "Critical Value(" + p.ToString("F2") + ") = " + cv.ToString("F3");

            if (double.IsNaN(test) || double.IsNaN(cv)) {
                kT = "";
            }
            else {
                // Both the Anderson-Darling and Kolmogorov-Smirnov statistics reject for large
                // values. Acceptance is strict, so test == cv is reported as not gamma.
                if (test < cv) {
                    kT = "Data appear Gamma Distributed";
                }
                else {
                    kT = "Data not Gamma Distributed";
                }
            }
        }

        // The legend is always 10 entries. Numbers use fixed four-decimal formatting, and the
        // count is labelled "N" rather than "n".
        legendArray = new string[10];
        legendArray[0] = "N = " + m.ToString();
        legendArray[1] = "Mean = " + y.ToString("F4");
        legendArray[2] = "k star = " + kStar.ToString("F4");
        legendArray[3] = "Slope = " + fc.ToString("F4");
        legendArray[4] = "Intercept = " + hx.ToString("F4");
        legendArray[5] = "Correlation, R = " + hy.ToString("F4");
        legendArray[6] = statName;
        legendArray[7] = kL;
        legendArray[8] = sCV;
        legendArray[9] = kT;
        return;
    }

    /// <summary>
    /// There are three output shapes. Invalid data gives empty arrays and a null legend. Data that
    /// fail the log-transform check give empty arrays and a one-entry legend holding only the
    /// count. Otherwise the 12/9/10-entry legends of the normal method are built from the
    /// log-transformed values.
    /// </summary>
    public void menuGOF_FULL_Lognormal(double[] dataArray, VarValTable varValTable,
    out double[] xArray, out double[] yArray, out string[] legendArray) {
        double t, u, cv, test;
        double fc, hx, hy, temp;
        // pValue needs its NaN initializer for the same reason as tempCC in the normal method:
        // only the Shapiro-Wilk branches assign it, yet case 1 reads it. d is assigned on all
        // three branches.
        double p, d, pValue = double.NaN;
        int n, m, option;
        bool swTest;
        double[] positiveArray, tempArray;
        string s1, s2, s3, s4, legendVar1, legendVar2, legendVar3, legendVar4, legendVar5;
        t = (double) varValTable[VAR.d_GOF_FULL_LOG_CC];
        swTest = (bool) varValTable[VAR.b_GOF_FULL_LOG_SW_TEST];

        n = PStat.calc_Number_Observations(dataArray);
        positiveArray = PStat.get_Scout_Fix_Data_Array(n, dataArray);
        m = PStat.calc_Number_Observations(positiveArray);

        if (Test.Not_Valid_Data_No_NDS(m, positiveArray)) {
            xArray = new double[0];
            yArray = new double[0];
            s1 = s2 = s3 = s4 = "N/A";
            legendVar1 = legendVar2 = legendVar3 = legendVar4 = legendVar5 = "N/A";
            legendArray = null;
        }
        else {
            // Every test below runs on the logged values, so a normality result for them is
            // reported as a lognormal verdict.
            if (Test.is_Log_Transformable(m, positiveArray)) {
                tempArray = Transform.get_Log_Transformed_Array(m, positiveArray);
                u = GStat.calc_Mean(m, tempArray);
                // This uses the two-argument standard deviation overload, whereas the normal
                // method passes a precomputed mean.
                temp = GStat.calc_Standard_Deviation(m, tempArray);
                xArray = GOF.get_Full_QQ_Log_X_Array(m);
                yArray = GOF.get_Full_QQ_Log_Y_Array(m, tempArray);
                fc = GOF.calc_Raw_QQ_Slope(m, yArray);
                hx = GOF.calc_Raw_QQ_Intercept(m, yArray);
                hy = GOF.calc_Raw_QQ_Correlation_Coefficient(m, yArray);

                if (swTest == true && m <= 50) {
                    option = 1;
                    cv = GOF.calc_Shapiro_Wilk_Critical(m, t);
                    test = GOF.calc_Shapiro_Wilk_Test(m, tempArray);
                    // The string roles differ from the normal method: s3 holds the test name, s2
                    // the statistic, s1 the critical value or p-value, and s4 the verdict. The
                    // legend switch writes them in the order s3, s2, s1, s4.
                    s3 = "Shapiro-Wilk Test";
                    s2 = "Exact Test Statistic = " + SForm.get_Format_F3_String(test);

                    if (double.IsNaN(test) || double.IsNaN(cv)) {
                        s4 = "";
                    }
                    else if (test >= cv) {
                        s4 = "Data Appear Lognormal";
                    }
                    else {
                        s4 = "Data Not Lognormal";
                    }

                    p = 1.0D - t;
                    // The critical-value line is built the same way whether or not cv is NaN; no
                    // "N/A" text is used here.
                    s1 = "Critical Value(" + p.ToString("F2") + ") = " + SForm.get_Format_F3_String(cv);

                    GOF.Derive_Shapiro_Wilk(m, tempArray, out d, out pValue);
                }
                else if (swTest == true && m < 2001) {
                    option = 2;
                    s3 = "Shapiro-Wilk Test";
                    GOF.Derive_Shapiro_Wilk(m, tempArray, out d, out pValue);
                    s2 = "Approx. Test Value = " + SForm.get_Format_F3_String(d);
                    s1 = "p-Value = " + SForm.get_Format_F3_String(pValue);
                    s4 = "";
                }
                else {
                    option = 3;
                    cv = GOF.calc_Lilliefors_Critical(m, t);
                    d = GOF.calc_Lilliefors_Test(m, tempArray);
                    s3 = "Lilliefors Test";
                    s2 = "Test Statistic = " + SForm.get_Format_F3_String(d);

                    if (double.IsNaN(d) || double.IsNaN(cv)) {
                        s4 = "";
                    }
                    else if (cv >= d) {
                        s4 = "Data Appear Lognormal";
                    }
                    else {
                        s4 = "Data Not Lognormal";
                    }

                    p = 1.0D - t;
                    s1 = "Critical Value(" + p.ToString("F2") + ") = " + SForm.get_Format_F3_String(cv);
                }
                // These five lines are built once and shared by all three legend layouts.
                legendVar1 = "Mean = " + SForm.get_String(false, u).Trim();
                legendVar2 = "Sd = " + SForm.get_String(false, temp).Trim();
                legendVar3 = "Slope = " + SForm.get_String(false, fc).Trim();
                legendVar4 = "Intercept = " + SForm.get_String(false, hx).Trim();
                legendVar5 = "Correlation, R = " + SForm.get_String(false, hy).Trim();
                switch (option) {
                    case (1):
                        legendArray = new string[12];
                        legendArray[0] = "n = " + m.ToString();
                        legendArray[1] = legendVar1;
                        legendArray[2] = legendVar2;
                        legendArray[3] = legendVar3;
                        legendArray[4] = legendVar4;
                        legendArray[5] = legendVar5;
                        legendArray[6] = s3;
                        legendArray[7] = s2;
                        legendArray[8] = s1;
                        legendArray[9] = s4;
                        legendArray[10] = "Approx. Test Value = " + SForm.get_Format_F3_String(d);
                        legendArray[11] = "p-Value = " + SForm.get_String(false, pValue).Trim();
                        break;
                    case (2):
                        legendArray = new string[9];
                        legendArray[0] = "n = " + m.ToString();
                        legendArray[1] = legendVar1;
                        legendArray[2] = legendVar2;
                        legendArray[3] = legendVar3;
                        legendArray[4] = legendVar4;
                        legendArray[5] = legendVar5;
                        legendArray[6] = s3;
                        legendArray[7] = s2;
                        legendArray[8] = s1;
                        break;
                    case (3):
                        legendArray = new string[10];
                        legendArray[0] = "n = " + m.ToString();
                        legendArray[1] = legendVar1;
                        legendArray[2] = legendVar2;
                        legendArray[3] = legendVar3;
                        legendArray[4] = legendVar4;
                        legendArray[5] = legendVar5;
                        legendArray[6] = s3;
                        legendArray[7] = s2;
                        legendArray[8] = s1;
                        legendArray[9] = s4;
                        break;
                    default:
                        legendArray = null;
                        break;
                }
            }
            else {
                // The only legend entry is the count, and it keeps the uppercase "N" label.
                xArray = new double[0];
                yArray = new double[0];
                s1 = s2 = s3 = s4 = "N/A";
                legendVar1 = legendVar2 = legendVar3 = legendVar4 = legendVar5 = "N/A";
                legendArray = new string[1];
                legendArray[0] = "N = " + m.ToString();
            }
        }
    }
}
}
