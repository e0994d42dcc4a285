/*
 * Computes goodness-of-fit statistics for one data column and writes them as formatted rows
 * through an IOutputFormatter. The body method first computes its statistics: counts, range, mean
 * and standard deviation, normal tests on the raw values, and, only when the data pass the
 * log-transformable check, gamma tests and lognormal tests on the logged values. It then prints
 * them section by section, reusing small row arrays that it mutates between calls. Precision and
 * confidence coefficient come from the VarValTable passed in. The header method reads a different
 * confidence-coefficient key and prints the title and the user's options.
 */
using System;
using System.Drawing;
using ScoutLib;

namespace CyriRel
{
  public partial class StatsLibOutputFormatter
  {
    public void menuGOF_FULL_Stats_Body(double[] dataArray, string columnName,IOutputFormatter outputF,VarValTable varValTable)
    {
      // Both settings are unboxed from the table, so each key must hold a boxed value of exactly
      // that type or the cast throws.
      bool fullPrecision = (bool)(varValTable[VAR.b_FULL_PRECISION]);
      // givenCC is shown inside the critical-value labels. Its complement, significanceLevel = 1 -
      // givenCC, is shown in every verdict line, so 0.95 gives 0.05.
      double givenCC = (double)(varValTable[VAR.d_GOF_STATS_FULL_CC]);
      int n;   //number of entries in the data array
      int number_Observations;   //number of valid observations
      int number_Missing;
      int number_Distinct;
      bool log_Transformable=true;
      bool normal_Distribution=false;
      bool gamma_Distribution=false;
      bool approx_Gamma_Distribution=false;
      bool lnormal_Distribution=false;

      double significanceLevel;  //1 - user input confidence coefficient
      double minx;    //minimum of observations
      double maxx;    //maximum of observations
      double mean;    //mean of observations
      double sd;      //standard deviation of observations
      double k_hat;   //estimate of gamma shape 'k'
      // These NaN defaults stay in place for any value whose computing branch does not run, such
      // as the log-only values when the data are not log transformable.
      double noNDs_CorrelationCoefficient = double.NaN;  //normal correlation coefficient 'r'
      double gamma_CorrelationCoefficient = double.NaN;  //gamma correlation coefficient 'r'
      double lp_CorrelationCoefficient = double.NaN;     //lognormal correlation coefficient 'r'
      double k_star = double.NaN;  //k_hat adjusted with 'n'
      double log_Mean = double.NaN;  //mean of logs
      double log_SD = double.NaN;    //standard deviation of logs
      double shaPar;  //Shapiro-Wilk critical value
      double approx_SW_Test = double.NaN;    //approximate Shapiro-Wilk statistic
      double testStatistic = double.NaN;     //Shapiro-Wilk test statistic
      double approx_SW_PValue = double.NaN;  //approximate Shapiro-Wilk p value
      double noNDs_Critical;     //Lilliefors critical value
      double noNDs_Test;         //Lilliefors test statistic
      double gamma_Critical = double.NaN;  //Anderson-Darling critical value
      double gamma_Test = double.NaN;      //Anderson-Darling 'a^2' statistic
      double crit_Xsqr = double.NaN;       //Kolmogorov-Smirnov critical value
      double chi_Sqr = double.NaN;         //Kolmogorov-Smirnov 'D' statistic
      double lp_Critical = double.NaN;     //Shapiro-Wilk critical value for logs
      double lp_Test = double.NaN;         //Shapiro-Wilk test statistic for logs
      double chi_Slo = double.NaN;         //approximate Shapiro-Wilk statistic for logs
      double chi_Int = double.NaN;         //approximate Shapiro-Wilk p value for logs
      double log_Critical = double.NaN;    //Lilliefors critical value for logs
      double log_Test = double.NaN;        //Lilliefors test statistic for logs

      //-------------------
      significanceLevel = 1.0 - givenCC;
      // n is the count for the incoming array and number_Observations is the count after
      // get_Scout_Fix_Data_Array. Their difference is reported as missing: counts of 12 and 10
      // give 2 missing values.
      n = PStat.calc_Number_Observations(dataArray);
      double[] x = PStat.get_Scout_Fix_Data_Array(n,dataArray);      
      number_Observations = PStat.calc_Number_Observations(x);
      number_Missing = n - number_Observations;
      // Every later call is limited to the first number_Observations entries of x rather than to
      // dataArray.
      number_Distinct = Calc.Distinct_Count(number_Observations,x);
      minx = GStat.calc_Minimum(number_Observations,x);
      maxx = GStat.calc_Maximum(number_Observations,x);
      mean = GStat.calc_Mean(number_Observations,x);
      sd = GStat.calc_Standard_Deviation(number_Observations,mean,x);
      // The exact Shapiro-Wilk statistic and critical value are computed only up to 50
      // observations. Above that they are NaN, and the printing below uses the same threshold, so
      // the NaN values are never shown.
      if(number_Observations <= 50)
      {
        shaPar = GOF.calc_Shapiro_Wilk_Critical(number_Observations,givenCC);
        testStatistic = GOF.calc_Shapiro_Wilk_Test(number_Observations,x);
      }
      else
      {
        shaPar = testStatistic = double.NaN;
      }
      // Only the first and last outputs of Derive_Shapiro_Wilk are used. The two middle out
      // arguments need variables to receive them, and nothing reads these afterwards.
      double derive_Dummy1 = 0.0;
      double derive_Dummy2 = 0.0;
      GOF.Derive_Shapiro_Wilk(number_Observations,x,out approx_SW_Test,
        out derive_Dummy1,out derive_Dummy2,out approx_SW_PValue);
      noNDs_Critical = GOF.calc_Lilliefors_Critical(number_Observations,givenCC);
      noNDs_Test = GOF.calc_Lilliefors_Test(number_Observations,x);
      // The normal verdict comes from Test.is_Normal_Distribution. It is not derived here by
      // comparing the printed statistics with the printed critical values.
      normal_Distribution = Test.is_Normal_Distribution(number_Observations,givenCC,x);
      noNDs_CorrelationCoefficient = GOF.calc_Normal_Correlation_Coefficient(number_Observations,x);

      //gamma and lognormal tests only apply to log transformable data
      if(log_Transformable=Test.is_Log_Transformable(number_Observations,x))
      {
        // The enclosing condition assigns the check's result to log_Transformable, and the
        // printing sections reuse it. When the check fails, this whole block is skipped, k_hat is
        // never set, and the gamma and lognormal values keep their NaN defaults.
        k_hat = GAM.calc_K_Hat(number_Observations,x);
        k_star = GAM.calc_K_Star(number_Observations,k_hat);
        gamma_CorrelationCoefficient = GOF.calc_Gamma_Correlation_Coefficient(number_Observations,x);
        // The Anderson-Darling and Kolmogorov-Smirnov critical values depend on givenCC and on the
        // shape estimate k_hat. Their test statistics are computed from x alone.
        gamma_Critical = GOF.calc_Anderson_Darling_Critical_Value(number_Observations,givenCC,k_hat);
        gamma_Test = GOF.calc_Anderson_Darling_A_Square_Value(number_Observations,x);

        crit_Xsqr = GOF.calc_Kolmogorov_Smirnov_Critical_Value(number_Observations,givenCC,k_hat);
        chi_Sqr = GOF.calc_Kolmogorov_Smirnov_D_Value(number_Observations,x);
        gamma_Distribution = Test.is_Gamma_Distribution(number_Observations,k_hat,givenCC,x);
        // Both gamma verdicts are computed here. The printing below reports the approximate one
        // only when the full gamma check is false.
        approx_Gamma_Distribution = Test.is_Approximate_Gamma_Distribution(number_Observations,k_hat,givenCC,x);
        lp_CorrelationCoefficient = GOF.calc_Lognormal_Correlation_Coefficient(number_Observations,x);
        // The lognormal tests reuse the normal-test routines, but on Zx, the log-transformed copy
        // of x.
        double[] Zx = Transform.get_Log_Transformed_Array(number_Observations,x);
        log_Mean = GStat.calc_Mean(number_Observations,Zx);
        log_SD = GStat.calc_Standard_Deviation(number_Observations,Zx);
        // The same 50-observation cutoff as for the raw data decides whether the exact
        // Shapiro-Wilk values for the logs are computed.
        if(number_Observations <= 50)
        {
          lp_Critical = GOF.calc_Shapiro_Wilk_Critical(number_Observations,givenCC);
          lp_Test = GOF.calc_Shapiro_Wilk_Test(number_Observations,Zx);
        }
        else
        {
          lp_Critical = lp_Test = double.NaN;
        }
        // The throwaway out targets are reset and reused for the second Derive_Shapiro_Wilk call,
        // this time on the logged data.
        derive_Dummy1 = 0.0;
        derive_Dummy2 = 0.0;
        GOF.Derive_Shapiro_Wilk(number_Observations,Zx,out chi_Slo,
          out derive_Dummy1,out derive_Dummy2,out chi_Int);
        log_Critical = GOF.calc_Lilliefors_Critical(number_Observations,givenCC);
        log_Test = GOF.calc_Lilliefors_Test(number_Observations,Zx);
        lnormal_Distribution = Test.is_Lognormal_Distribution(number_Observations,givenCC,Zx);
      }

      // A single-cell row is described by five parallel one-element arrays. They are changed in
      // place between PrintLine calls, so a change to color[0] or how[0] stays in effect until it
      // is set back.
      object[] obj=new object[1];
      int[] spread = {6};
      FontStyle[] fontStyle = {FontStyle.Bold};
      Color[] color = {Color.Black};
      char[] how = {'l'};
      // The column name is printed bold and left-aligned between two blank rows.
      obj[0] = "";
      outputF.PrintLine(obj,spread,fontStyle,color,how);
      obj[0] = columnName;
      outputF.PrintLine(obj,spread,fontStyle,color,how);
      obj[0] = "";
      outputF.PrintLine(obj,spread,fontStyle,color,how);
      // From here on, section headings printed through obj are centered.
      how[0] = 'c';
      // A two-cell row has a right-aligned label across 5 units and a left-aligned value across 1.
      // fontStyle2 is never filled, so both cells use the enum's zero value, which is Regular.
      object[] obj2 = new object[2];
      int[] spread2 = new int[2];
      spread2[0] = 5;
      spread2[1] = 1;
      FontStyle[] fontStyle2 = new FontStyle[2];
      Color[] color2 = new Color[2];
      color2[0] = Color.Black;
      color2[1] = Color.Black;
      char[] how2 = new char[2];
      how2[0] = 'r';
      how2[1] = 'l';
      obj[0] = "Raw Statistics";
      outputF.PrintLine(obj,spread,fontStyle,color,how);
      obj2[0] = "Number of Valid Observations";
      // Integer counts are cast to double so that they pass through the same SForm formatter as
      // the other values.
      obj2[1] = SForm.get_String(fullPrecision,(double)number_Observations);
      outputF.PrintLine(obj2,spread2,fontStyle2,color2,how2);
      // The missing count appears only when at least one value was lost.
      if(number_Missing>0)
      {
        obj2[0] = "Number of Missing Values";
        obj2[1] = SForm.get_String(fullPrecision,(double)number_Missing);
        outputF.PrintLine(obj2,spread2,fontStyle2,color2,how2);
      }
      obj2[0] = "Number of Distinct Observations";
      obj2[1] = SForm.get_String(fullPrecision,(double)number_Distinct);
      outputF.PrintLine(obj2,spread2,fontStyle2,color2,how2);
      obj2[0] ="Minimum";
      obj2[1] = SForm.get_String(fullPrecision,minx);
      outputF.PrintLine(obj2,spread2,fontStyle2,color2,how2);
      obj2[0] = "Maximum";
      obj2[1] = SForm.get_String(fullPrecision,maxx);
      outputF.PrintLine(obj2,spread2,fontStyle2,color2,how2);
      // When validate.Failed_No_NDs returns true, output stops after the count, minimum and
      // maximum rows. The mean, the standard deviation and all test sections are then skipped,
      // even though they were already computed above.
      if(validate.Failed_No_NDs(number_Observations,x,columnName,outputF))
      {
        return;
      }
      obj2[0] = "Mean of Raw Data";
      obj2[1] = SForm.get_String(fullPrecision,mean);
      outputF.PrintLine(obj2,spread2,fontStyle2,color2,how2);
      obj2[0] = "Standard Deviation of Raw Data";
      obj2[1] = SForm.get_String(fullPrecision,sd);
      outputF.PrintLine(obj2,spread2,fontStyle2,color2,how2);
      // Kstar and the log mean and SD appear only when the log block ran, so their NaN defaults
      // are never printed.
      if(log_Transformable)
      {
        obj2[0] = "Kstar";
        obj2[1] = SForm.get_String(fullPrecision,k_star);
        outputF.PrintLine(obj2,spread2,fontStyle2,color2,how2);
        obj2[0] = "Mean of Log Transformed Data";
        obj2[1] = SForm.get_String(fullPrecision,log_Mean);
        outputF.PrintLine(obj2,spread2,fontStyle2,color2,how2);
        obj2[0] = "Standard Deviation of Log Transformed Data";
        obj2[1] = SForm.get_String(fullPrecision,log_SD);
        outputF.PrintLine(obj2,spread2,fontStyle2,color2,how2);
      }
      obj[0] = "";
      outputF.PrintLine(obj,spread,fontStyle,color,how);
      obj[0] = "Normal Distribution Test Results";
      outputF.PrintLine(obj,spread,fontStyle,color,how);
      obj[0] = "";
      outputF.PrintLine(obj,spread,fontStyle,color,how);
      obj2[0] = "Correlation Coefficient R";
      obj2[1] = SForm.get_String(fullPrecision,noNDs_CorrelationCoefficient);
      outputF.PrintLine(obj2,spread2,fontStyle2,color2,how2);
      // The Shapiro-Wilk output is chosen by sample size. With 30 observations, the exact
      // statistic, its critical value and the approximate p value are printed. With 100, only the
      // approximate statistic and p value are printed. With 2500, no Shapiro-Wilk rows appear, and
      // only the Lilliefors rows follow.
      if(number_Observations <= 50)
      {
        obj2[0] = "Shapiro Wilk Test Statistic";
        obj2[1] = SForm.get_String(fullPrecision,testStatistic);
        outputF.PrintLine(obj2,spread2,fontStyle2,color2,how2);
        // The label embeds the trimmed, formatted givenCC, so the level shown follows the
        // full-precision setting.
        obj2[0] = "Shapiro Wilk Critical (" + SForm.get_String(fullPrecision,givenCC).Trim() + ") Value";
        obj2[1] = SForm.get_String(fullPrecision,shaPar);
        outputF.PrintLine(obj2,spread2,fontStyle2,color2,how2);
        obj2[0] = "Approximate Shapiro Wilk P Value";
        obj2[1] = SForm.get_String(fullPrecision,approx_SW_PValue);
        outputF.PrintLine(obj2,spread2,fontStyle2,color2,how2);
      }
      else if(number_Observations <= 2000)
      {
        obj2[0] = "Approximate Shapiro Wilk Test Statistic";
        obj2[1] = SForm.get_String(fullPrecision,approx_SW_Test);
        outputF.PrintLine(obj2,spread2,fontStyle2,color2,how2);
        obj2[0] = "Approximate Shapiro Wilk P Value";
        obj2[1] = SForm.get_String(fullPrecision,approx_SW_PValue);
        outputF.PrintLine(obj2,spread2,fontStyle2,color2,how2);
      }
      obj2[0] = "Lilliefors Test Statistic";
      obj2[1] = SForm.get_String(fullPrecision,noNDs_Test);
      outputF.PrintLine(obj2,spread2,fontStyle2,color2,how2);
      obj2[0] = "Lilliefors Critical (" + SForm.get_String(fullPrecision,givenCC).Trim() + ") Value";
      obj2[1] = SForm.get_String(fullPrecision,noNDs_Critical);
      outputF.PrintLine(obj2,spread2,fontStyle2,color2,how2);
      // The verdict line is left-aligned and colored blue when the data are accepted and red when
      // they are not.
      how[0] = 'l';
      if(normal_Distribution)
      {
        obj[0] = "Data appear Normal at (" + SForm.get_String(fullPrecision,significanceLevel).Trim() + ") Significance Level";
        color[0] = Color.Blue;
      }
      else
      {
        obj[0] = "Data not Normal at (" + SForm.get_String(fullPrecision,significanceLevel).Trim() + ") Significance Level";
        color[0] = Color.Red;
      }
      outputF.PrintLine(obj,spread,fontStyle,color,how);
      // Color and alignment are set back to black and centered because the same arrays print the
      // next section's headings.
      color[0] = Color.Black;
      how[0] = 'c';
      // The gamma and lognormal sections use the log_Transformable value set by the assignment
      // inside the earlier condition.
      if(log_Transformable)
      {
        obj[0] = "";
        outputF.PrintLine(obj,spread,fontStyle,color,how);
        obj[0] = "Gamma Distribution Test Results";
        outputF.PrintLine(obj,spread,fontStyle,color,how);
        obj[0] = "";
        outputF.PrintLine(obj,spread,fontStyle,color,how);
        obj2[0] = "Correlation Coefficient R";
        obj2[1] = SForm.get_String(fullPrecision,gamma_CorrelationCoefficient);
        outputF.PrintLine(obj2,spread2,fontStyle2,color2,how2);
        obj2[0] = "A-D Test Statistic";
        obj2[1] = SForm.get_String(fullPrecision,gamma_Test);
        outputF.PrintLine(obj2,spread2,fontStyle2,color2,how2);
        obj2[0] = "A-D Critical (" + SForm.get_String(fullPrecision,givenCC).Trim() + ") Value";
        obj2[1] = SForm.get_String(fullPrecision,gamma_Critical);
        outputF.PrintLine(obj2,spread2,fontStyle2,color2,how2);
        obj2[0] = "K-S Test Statistic";
        obj2[1] = SForm.get_String(fullPrecision,chi_Sqr);
        outputF.PrintLine(obj2,spread2,fontStyle2,color2,how2);
        obj2[0] = "K-S Critical(" + SForm.get_String(fullPrecision,givenCC).Trim() + ")  Value";
        obj2[1] = SForm.get_String(fullPrecision,crit_Xsqr);
        outputF.PrintLine(obj2,spread2,fontStyle2,color2,how2);
        how[0] = 'l';
        // Full gamma is checked first. The approximate-gamma wording appears only when the full
        // check fails and the approximate one passes.
        if(gamma_Distribution)
        {
          obj[0] = "Data appear Gamma Distributed at (" + SForm.get_String(fullPrecision,significanceLevel).Trim() + ") Significance Level";
          color[0] = Color.Blue;
        }
        else if(approx_Gamma_Distribution)
        {
          obj[0] = "Data follow Appr. Gamma Distribution at (" + SForm.get_String(fullPrecision,significanceLevel).Trim() + ") Significance Level";
          color[0] = Color.Blue;
        }
        else
        {
          obj[0] = "Data not Gamma Distributed at (" + SForm.get_String(fullPrecision,significanceLevel).Trim() + ") Significance Level";
          color[0] = Color.Red;
        }
        outputF.PrintLine(obj,spread,fontStyle,color,how);
        // The same reset is needed before the lognormal headings reuse these arrays.
        color[0] = Color.Black;
        how[0] = 'c';
        obj[0] = "";
        outputF.PrintLine(obj,spread,fontStyle,color,how);
        obj[0] = "Lognormal Distribution Test Results";
        outputF.PrintLine(obj,spread,fontStyle,color,how);
        obj[0] = "";
        outputF.PrintLine(obj,spread,fontStyle,color,how);
        obj2[0] = "Correlation Coefficient R";
        obj2[1] = SForm.get_String(fullPrecision,lp_CorrelationCoefficient);
        outputF.PrintLine(obj2,spread2,fontStyle2,color2,how2);
        // The logged data follow the same size rule as the raw data. chi_Int, the approximate p
        // value for the logs, is printed in both the exact and the approximate branch.
        if(number_Observations <= 50)
        {
          obj2[0] = "Shapiro Wilk Test Statistic";
          obj2[1] = SForm.get_String(fullPrecision,lp_Test);
          outputF.PrintLine(obj2,spread2,fontStyle2,color2,how2);
          obj2[0] = "Shapiro Wilk Critical (" + SForm.get_String(fullPrecision,givenCC).Trim() + ") Value";
          obj2[1] = SForm.get_String(fullPrecision,lp_Critical);
          outputF.PrintLine(obj2,spread2,fontStyle2,color2,how2);
          obj2[0] = "Approximate Shapiro Wilk P Value";
          obj2[1] = SForm.get_String(fullPrecision,chi_Int);
          outputF.PrintLine(obj2,spread2,fontStyle2,color2,how2);
        }
        else if(number_Observations <= 2000)
        {
          obj2[0] = "Approximate Shapiro Wilk Test Statistic";
          obj2[1] = SForm.get_String(fullPrecision,chi_Slo);
          outputF.PrintLine(obj2,spread2,fontStyle2,color2,how2);
          obj2[0] = "Approximate Shapiro Wilk P Value";
          obj2[1] = SForm.get_String(fullPrecision,chi_Int);
          outputF.PrintLine(obj2,spread2,fontStyle2,color2,how2);
        }
        obj2[0] = "Lilliefors Test Statistic";
        obj2[1] = SForm.get_String(fullPrecision,log_Test);
        outputF.PrintLine(obj2,spread2,fontStyle2,color2,how2);
        obj2[0] = "Lilliefors Critical (" + SForm.get_String(fullPrecision,givenCC).Trim() + ") Value";
        obj2[1] = SForm.get_String(fullPrecision,log_Critical);
        outputF.PrintLine(obj2,spread2,fontStyle2,color2,how2);
        how[0] = 'l';
        // This is the last row printed. The red or blue color is not reset because the arrays are
        // local and the method ends here.
        if(lnormal_Distribution)
        {
          obj[0] = "Data appear Lognormal at (" + SForm.get_String(fullPrecision,significanceLevel).Trim() + ") Significance Level";
          color[0] = Color.Blue;
        }
        else
        {
          obj[0] = "Data not Lognormal at (" + SForm.get_String(fullPrecision,significanceLevel).Trim() + ") Significance Level";
          color[0] = Color.Red;
        }
        outputF.PrintLine(obj,spread,fontStyle,color,how);
      }
    }
    /// <summary>
    /// Prints the report title and the options in effect. The confidence coefficient is read from
    /// d_GOF_STATS_WND_CC, not from the key the body method uses.
    /// </summary>
    public void menuGOF_WND_Stats_Header(string fileName,IOutputFormatter outputF,VarValTable varValTable)
    {
      object[] obj= new object[2];
      // The first cell spans 3 units and is right-aligned for labels. The second spans 9 and is
      // left-aligned for values. The trailing spaces in the labels pad them away from the value
      // column.
      int[] spread={3,9};
      FontStyle[] fontStyleN={FontStyle.Bold,FontStyle.Bold};
      // fontStyleS is left at the enum default, Regular, for the option rows. fontStyleN with
      // colorN gives the bold brown title.
      FontStyle[] fontStyleS=new FontStyle[2];
      Color[] colorN={Color.Brown,Color.Brown};
      Color[] colorS={Color.Black,Color.Black};
      char[] how={'r','l'};
      double confCoef;

      obj[0]="";
      obj[1]="Goodness-of-Fit Test Statistics for Data Sets with Non-Detects";
      outputF.PrintLine(obj,spread,fontStyleN,colorN,how);
      obj[0]="User Selected Options";
      obj[1]="";
      // The "User Selected Options" row is bold but uses the black colors, unlike the brown title
      // above it.
      outputF.PrintLine(obj,spread,fontStyleN,colorS,how);
      obj[0]="From File   ";
      obj[1]=fileName;
      outputF.PrintLine(obj,spread,fontStyleS,colorS,how);
      obj[0]="Full Precision   ";
      // The stored flag is unboxed and shown as ON or OFF.
      obj[1]=((bool)varValTable[VAR.b_FULL_PRECISION])? "ON" : "OFF";
      outputF.PrintLine(obj,spread,fontStyleS,colorS,how);
      confCoef=(double)(varValTable[VAR.d_GOF_STATS_WND_CC]);
      char[] trimChar={' '};
      obj[0]="Confidence Coefficient   ";
      // The coefficient is always formatted with full precision off, whatever the user's setting.
      obj[1]=SForm.get_String(false,confCoef).Trim();
      outputF.PrintLine(obj,spread,fontStyleS,colorS,how);
      // The header ends with a PrintHeading call that has empty text.
      outputF.PrintHeading("",12,Color.Brown);
    }
  }
}
