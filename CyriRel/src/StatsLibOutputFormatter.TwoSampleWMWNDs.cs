/*
 * Produces report output for three analyses on data columns that may carry nondetect flags: a
 * lognormal Q-Q plot legend built from the DL-over-2 and log transforms of the data, a two-sample
 * Wilcoxon-Mann-Whitney site versus background report, and an outlier test report. Each public
 * method reads its options from the VarValTable by key and casts them to the expected type. It
 * passes its input through the PStat fix helpers and then recounts the observations on the
 * returned arrays. Header methods print the selected options. Body methods print the statistics
 * and pick a test routine by sample size. All text goes through IOutputFormatter.PrintLine, which
 * takes parallel arrays holding one width, style, color and alignment per column.
 */
using System;
using System.Drawing;
using ScoutLib;

namespace CyriRel
{
  public partial class StatsLibOutputFormatter
  {

    #region Goodness-of-Fit Methods

    /// <summary>
    /// Builds the points and legend for a lognormal Q-Q plot of data with nondetects. xArray and
    /// yArray hold the plot coordinates. dxyArray holds the detect flags, reordered with the sorted
    /// log values. legendArray holds the text rows. When the data fail validation or cannot be
    /// log-transformed, xArray and yArray come back empty and dxyArray and legendArray come back
    /// null, so callers must check for that before plotting.
    /// </summary>
    public void menuGOF_WND_DL2_Lognormal(double[] dataArray,
                                          double[] detectArray,
                                          VarValTable varValTable,
                                          out double[] xArray, 
                                          out double[] yArray,
                                          out double[] dxyArray,
                                          out String[] legendArray)
    {
      // The confidence coefficient sets both the critical values and alpha below, and useSW picks
      // between Shapiro-Wilk and Lilliefors.
      double confCoefficient = (double) varValTable[VAR.d_GOF_WND_DL2_LOG_CC];
      bool useSW = (bool) varValTable[VAR.b_GOF_WND_DL2_LOG_SW_TEST];
      
      int numObs = PStat.calc_Number_Observations(dataArray);
      double[] fixedArray = PStat.get_Scout_Fix_Data_Array(numObs, dataArray, detectArray);
      // The detect array is fixed against the original count and data, and the count is then taken
      // again from the fixed data, so every later call uses the length of the fixed arrays.
      dxyArray = PStat.get_Scout_Fix_Detect_Array(numObs, dataArray, detectArray);
      numObs = PStat.calc_Number_Observations(fixedArray);
      if (Test.Not_Valid_Data_With_NDS(numObs, fixedArray, dxyArray) ||
          !Test.is_Log_Transformable(numObs, fixedArray))
      {
        xArray = new double[0];
        yArray = new double[0];
        dxyArray = null;
        legendArray = null;
        return;
      }

      // Nondetect entries are replaced through the DL-over-2 transform before the log transform,
      // so the Q-Q values, mean and Sd are all on the log scale of the substituted data.
      double[] halfDLArray = Transform.get_DL_Over_2_Array(numObs, fixedArray, dxyArray);
      double[] logArray = Transform.get_Log_Transformed_Array(numObs, halfDLArray);
      // Both arrays are sorted over indices 0 to numObs - 1 together, so each detect flag in
      // dxyArray stays with its log value. The Q-Q Y values and the plotted flags rely on this
      // sorted order.
      Sort.dualsort(0, numObs - 1, logArray, dxyArray);
      double logMean = GStat.calc_Mean(numObs, logArray);
      double logSd = GStat.calc_Standard_Deviation(numObs, logMean, logArray);
      // The X array depends only on numObs, while the slope, intercept and correlation are all
      // computed from the Y array that holds the sorted log values.
      xArray = GOF.get_Full_QQ_Log_X_Array(numObs);
      yArray = GOF.get_Full_QQ_Log_Y_Array(numObs, logArray);
      double slope = GOF.calc_Raw_QQ_Slope(numObs, yArray);
      double intercept = GOF.calc_Raw_QQ_Intercept(numObs, yArray);
      double correlation = GOF.calc_Raw_QQ_Correlation_Coefficient(numObs, yArray);

      int testCode;
      String testName, valueLine, detailLine;
      String conclusion = "";
      double criticalValue, approxValue;
      // pValue starts as NaN and is set only by Derive_Shapiro_Wilk. It is printed only in the
      // Shapiro-Wilk branches.
      double pValue = double.NaN;
      // With a confidence coefficient of 0.95, alpha is 0.05, and it prints as "Critical
      // Val(0.05)" when a critical value exists.
      double alpha = 1.0 - confCoefficient;

      // The test depends on useSW and n. With useSW set, n = 30 takes the exact Shapiro-Wilk
      // branch (code 1) and n = 500 takes the approximate branch (code 2). n = 3000, or any n with
      // useSW cleared, falls to Lilliefors (code 3).
      if (useSW && numObs <= 50)
      {
        testCode = 1;
        testName = "Shapiro-Wilk Test";
        criticalValue = GOF.calc_Shapiro_Wilk_Critical(numObs, confCoefficient);
        double exactValue = GOF.calc_Shapiro_Wilk_Test(numObs, logArray);
        valueLine = "Exact Test Value = " + SForm.get_Format_F3_String(exactValue);
        if (double.IsNaN(criticalValue))
          detailLine = "Critical Val(" + alpha.ToString("F3") + ") = N/A";
        else
          detailLine = "Critical Val(" + alpha.ToString("F2") + ") = " + SForm.get_Format_F3_String(criticalValue);
        // A NaN statistic or critical value leaves the conclusion empty. Otherwise a W at or above
        // the critical value is read as lognormal.
        if (double.IsNaN(exactValue) || double.IsNaN(criticalValue))
          conclusion = "";
        else if (exactValue >= criticalValue)
          conclusion = "Data Appear Lognormal";
        else
          conclusion = "Data Not Lognormal";
        // The exact branch also derives the approximate statistic and p-value, and both are shown
        // as two extra legend rows.
        GOF.Derive_Shapiro_Wilk(numObs, logArray, out approxValue, out pValue);
      }
      else if (useSW && numObs <= 2000)
      {
        testCode = 2;
        testName = "Shapiro-Wilk Test";
        // For 51 to 2000 observations only the approximate statistic and its p-value are reported.
        // No critical value is computed and no conclusion is drawn, so the conclusion row is left
        // out of the legend.
        GOF.Derive_Shapiro_Wilk(numObs, logArray, out approxValue, out pValue);
        valueLine = "Approx. Test Value = " + SForm.get_Format_F3_String(approxValue);
        detailLine = "p-Value = " + SForm.get_Format_F3_String(pValue);
        conclusion = "";
      }
      else
      {
        testCode = 3;
        testName = "Lilliefors Test";
        criticalValue = GOF.calc_Lilliefors_Critical(numObs, confCoefficient);
        approxValue = GOF.calc_Lilliefors_Test(numObs, logArray);
        valueLine = "Test Value = " + SForm.get_Format_F3_String(approxValue);
        if (double.IsNaN(criticalValue))
          detailLine = "Critical Val(" + alpha.ToString("F3") + ") = N/A";
        else
          detailLine = "Critical Val(" + alpha.ToString("F2") + ") = " + SForm.get_Format_F3_String(criticalValue);
        // The comparison goes the opposite way from Shapiro-Wilk: the data read as lognormal when
        // the Lilliefors statistic does not exceed the critical value.
        if (double.IsNaN(approxValue) || double.IsNaN(criticalValue))
          conclusion = "";
        else if (criticalValue >= approxValue)
          conclusion = "Data Appear Lognormal";
        else
          conclusion = "Data Not Lognormal";
      }

      // Legend length is 9 fixed rows plus the optional rows. Code 1 adds a conclusion, two
      // approximation rows and two note rows, giving 14. Code 2 adds only the two note rows,
      // giving 11. Code 3 adds a conclusion and the two note rows, giving 12. The sizes must stay
      // in step with the filling code below.
      switch (testCode)
      {
        case 1:
          legendArray = new String[14];
          break;
        case 2:
          legendArray = new String[11];
          break;
        case 3:
          legendArray = new String[12];
          break;
        default:
          legendArray = null;
          return;
      }
      legendArray[0] = "n = " + numObs.ToString();
      // The legend uses the non-full-precision format with its padding trimmed, whatever the
      // user's full precision setting is.
      legendArray[1] = "Mean = " + SForm.get_String(false, logMean).Trim();
      legendArray[2] = "Sd = " + SForm.get_String(false, logSd).Trim();
      legendArray[3] = "Slope = " + SForm.get_String(false, slope).Trim();
      legendArray[4] = "Intercept = " + SForm.get_String(false, intercept).Trim();
      legendArray[5] = "Correlation, R = " + SForm.get_String(false, correlation).Trim();
      legendArray[6] = testName;
      legendArray[7] = valueLine;
      legendArray[8] = detailLine;
      // Rows from index 9 onward depend on the test, so a running index places them and the note
      // rows always end in the last slot.
      int index = 9;
      if (testCode != 2)
        legendArray[index++] = conclusion;
      if (testCode == 1)
      {
        legendArray[index++] = "Approx. Test Value = " + SForm.get_Format_F3_String(approxValue);
        legendArray[index++] = "p-Value = " + SForm.get_String(false, pValue).Trim();
      }
      // The note is split across the last two rows, which keeps each legend line short.
      legendArray[index++] = "NOTE: Proxy Methods";
      legendArray[index] = "are not recommended";
    }

    #endregion

    #region Hypothesis Testing Methods

    /// <summary>
    /// Prints the heading block for the WMW report. It shows the source file, the precision
    /// setting, the confidence coefficient, the substantial difference S, and the null and
    /// alternative hypotheses chosen by the form code. The two-column arrays are reused for every
    /// row, with column 0 right-aligned labels and column 1 left-aligned values.
    /// </summary>
    public void menuHT_TS_WND_WMW_Header(String fileName,
                                         IOutputFormatter outputF, 
                                         VarValTable varValTable)
    {
      object[] printArray = new object[2];
      int[] colWidth = { 3, 9 };
      FontStyle[] colFontStyle = { FontStyle.Bold, FontStyle.Bold };
      FontStyle[] colFontStyle2 = { FontStyle.Regular, FontStyle.Regular };
      Color[] colColor = { Color.Brown, Color.Brown };
      Color[] colColor2 = { Color.Black, Color.Black };
      char[] alignment = { 'r','l' };
      double confCoefficient = (double) varValTable[VAR.d_HT_TS_WND_WMW_CC];
      // The formatted coefficient gets a percent sign here, and any leading spaces are trimmed
      // just before it is printed.
      string ccString = SForm.get_Confidence_Coefficient_String(confCoefficient)+"%";
      double subDiff = (double) varValTable[VAR.d_HT_TS_WND_WMW_SUBDIFF];
      int formCode = (int) varValTable[VAR.i_HT_TS_WND_WMW_FORM_CODE];
      
      printArray[0] = "";
      printArray[1] = "Wilcoxon-Mann-Whitney Site vs Background Comparison Test for Data Sets with Non-Detects";
      outputF.PrintLine(printArray, colWidth, colFontStyle, colColor,alignment);
      printArray[0] = "User Selected Options";
      printArray[1] = "";
      outputF.PrintLine(printArray, colWidth, colFontStyle, colColor2,alignment);
      printArray[0] = "From File   ";
      printArray[1] = fileName;
      outputF.PrintLine(printArray, colWidth, colFontStyle2, colColor2, alignment);
      printArray[0] = "Full Precision   ";
      printArray[1] = (bool) varValTable[VAR.b_FULL_PRECISION] ? "ON" : "OFF";
      outputF.PrintLine(printArray, colWidth, colFontStyle2, colColor2,alignment);
      printArray[0] = "Confidence Coefficient   ";
      printArray[1] = ccString.TrimStart(' ');
      outputF.PrintLine(printArray, colWidth, colFontStyle2, colColor2,alignment);
      printArray[0] = "Substantial Difference (S)   ";
      // S is always printed to three decimals, even for forms that do not use it.
      printArray[1] = subDiff.ToString("F3");
      outputF.PrintLine(printArray, colWidth, colFontStyle2, colColor2, alignment);
      printArray[0] = "Selected Null Hypothesis   ";
      // formCode 0 to 3 selects the null hypothesis text, and the same code selects the matching
      // alternative text in the next switch, so the two switches must list the same cases.
      switch (formCode)
      {
        case 0:
          printArray[1] = "Site or AOC Mean/Median Less Than or Equal to Background Mean/Median (Form 1)";
          break;
        case 1:
          printArray[1] = "Site or AOC Mean/Median Greater Than or Equal to Background Mean/Median (Form 2)";
          break;
        case 2:
          printArray[1] = "Site or AOC Mean/Median Greater Than or Equal to Background Mean/Median plus a Substantial Difference, S (Form 2)";
          break;
        case 3:
          printArray[1] = "Site or AOC Mean/Median Equal to Background Mean/Median (2 Sided Alternative";
          break;
      }
      outputF.PrintLine(printArray, colWidth, colFontStyle2, colColor2, alignment);
      printArray[0] = "Alternative Hypothesis   ";
      switch (formCode)
      {
        case 0:
          printArray[1] = "Site or AOC Mean/Median Greater Than Background Mean/Median";
          break;
        case 1:
          printArray[1] = "Site or AOC Mean/Median Less Than Background Mean/Median";
          break;
        case 2:
          printArray[1] = "Site or AOC Mean/Median Less Than Background Mean/Median plus a Substantial Difference, S";
          break;
        case 3:
          printArray[1] = "Site or AOC Mean/Median Not Equal to Background Mean/Median";
          break;
      }
      outputF.PrintLine(printArray, colWidth, colFontStyle2, colColor2, alignment);
      // Closes the header block with an empty brown heading.
      outputF.PrintHeading("", 12, Color.Brown);
    }

    /// <summary>
    /// Prints the raw statistics table for site (AOC) and background data, then runs the WMW test.
    /// Both data sets go through the same steps: count, fix, recount, then nondetect statistics.
    /// The ranked arrays and the maximum detection limit are then passed to the large-sample or
    /// small-sample routine.
    /// </summary>
    public void menuHT_TS_WND_WMW_Body(double[] aocDataArray,
                                       double[] aocDetectArray,
                                       double[] backDataArray,
                                       double[] backDetectArray,
                                       String aocColumnName,
                                       String backColumnName,
                                       IOutputFormatter outputF,
                                       VarValTable varValTable)
    {
      bool fullPrecision = (bool) varValTable[VAR.b_FULL_PRECISION];
      double subDiff = (double) varValTable[VAR.d_HT_TS_WND_WMW_SUBDIFF];
      double confCoefficient = (double) varValTable[VAR.d_HT_TS_WND_WMW_CC];
      int formCode = (int) varValTable[VAR.i_HT_TS_WND_WMW_FORM_CODE];

      int numAOCObs = PStat.calc_Number_Observations(aocDataArray);
      // Missing values are counted on the raw array before the fix step, so this count reflects
      // the input as supplied.
      int numAOCNOs = PStat.get_No_Observation_Count(numAOCObs, aocDataArray);
      int numBackObs, numBackNOs;
      double[] tempDataArray, tempDetectArray;
      tempDataArray = PStat.get_Scout_Fix_Data_Array(numAOCObs, aocDataArray, aocDetectArray);
      tempDetectArray = PStat.get_Scout_Fix_Detect_Array(numAOCObs, aocDataArray, aocDetectArray);
      // Only the local parameters are reassigned to the fixed arrays. The caller's arrays are not
      // replaced, and every later statistic uses the fixed data.
      aocDataArray = tempDataArray;
      aocDetectArray = tempDetectArray;
      numAOCObs = PStat.calc_Number_Observations(aocDataArray);
      numBackObs =  PStat.calc_Number_Observations(backDataArray);
      numBackNOs = PStat.get_No_Observation_Count(numBackObs, backDataArray);
      tempDataArray = PStat.get_Scout_Fix_Data_Array(numBackObs, backDataArray, backDetectArray);
      tempDetectArray = PStat.get_Scout_Fix_Detect_Array(numBackObs, backDataArray, backDetectArray);
      backDataArray = tempDataArray;
      backDetectArray = tempDetectArray;
      numBackObs = PStat.calc_Number_Observations(backDataArray);
      int numAOCGNDs = HT.calc_Gehan_Number_of_Nondetects(numAOCObs, aocDetectArray);
      int numBackGNDs = HT.calc_Gehan_Number_of_Nondetects(numBackObs, backDetectArray);
      // Detect counts are derived as total minus Gehan nondetects. For example, 12 observations
      // with 3 nondetects give 9 detects.
      int numAOCGDs = numAOCObs - numAOCGNDs;
      int numBackGDs = numBackObs - numBackGNDs;
      // For example, 3 nondetects out of 12 observations gives 25.00 after the F2 format below.
      double percentAOCGND = ((double) numAOCGNDs) / ((double) numAOCObs) * 100.0;
      double percentBackGND = ((double) numBackGNDs) / ((double) numBackObs)* 100.0;
      double aocMinND = NDStat.calc_Minimum_Nondetect(numAOCObs, aocDataArray, aocDetectArray);
      double backMinND = NDStat.calc_Minimum_Nondetect(numBackObs, backDataArray, backDetectArray);
      double aocMinD = NDStat.calc_Minimum_Detect(numAOCObs, aocDataArray, aocDetectArray);
      double backMinD = NDStat.calc_Minimum_Detect(numBackObs, backDataArray, backDetectArray);
      double aocMaxND = NDStat.calc_Maximum_Nondetect(numAOCObs, aocDataArray, aocDetectArray);
      double backMaxND = NDStat.calc_Maximum_Nondetect(numBackObs, backDataArray, backDetectArray);
      double aocMaxD = NDStat.calc_Maximum_Detect(numAOCObs, aocDataArray, aocDetectArray);
      double backMaxD = NDStat.calc_Maximum_Detect(numBackObs, backDataArray, backDetectArray);
      double aocMedianD = NDStat.calc_Median_Detect(numAOCObs, aocDataArray, aocDetectArray);
      double backMedianD = NDStat.calc_Median_Detect(numBackObs, backDataArray, backDetectArray);
      double aocMeanD = NDStat.calc_Observed_Mean(numAOCObs, aocDataArray, aocDetectArray);
      double backMeanD = NDStat.calc_Observed_Mean(numBackObs, backDataArray, backDetectArray);
      double aocVarD = NDStat.calc_Observed_Variance(numAOCObs, aocDataArray, aocDetectArray);
      double backVarD = NDStat.calc_Observed_Variance(numBackObs, backDataArray, backDetectArray);
      double aocSdD = GStat.calc_Standard_Deviation(aocVarD); ;
      double backSdD = GStat.calc_Standard_Deviation(backVarD); ;
      // A single max detection limit is derived from both samples' largest nondetects. It is used
      // for the ranking warning below and for building both WSR arrays.
      double maxDLs = HT.calc_WSR_Max_ND(backMaxND, aocMaxND);
      double[] aocWSRDetectArray = HT.get_WSR_Detect_Array(numAOCObs, backMaxND, aocMaxND, aocDataArray);
      // Both WSR arrays are built with the same two maxima, so site and background values are
      // treated alike before the rank test.
      double[] backWSRDetectArray = HT.get_WSR_Detect_Array(numBackObs, backMaxND, aocMaxND, backDataArray);
      object[] printArray = new object[1];
      int[] titleColWidth = { 7 }; 
      
      FontStyle[] titleColFontStyle = { FontStyle.Bold };
      Color[] titleColColor = { Color.Black };
     
      char[] alignment = { 'l' };
      
      printArray[0] = "";
      outputF.PrintLine(printArray, titleColWidth, titleColFontStyle, titleColColor, alignment);
      printArray[0] = "Area of Concern Data: " + aocColumnName;
      outputF.PrintLine(printArray, titleColWidth, titleColFontStyle, titleColColor, alignment);
      printArray[0] = "Background Data: " + backColumnName;
      outputF.PrintLine(printArray, titleColWidth, titleColFontStyle, titleColColor, alignment);
      printArray[0] = "";
      outputF.PrintLine(printArray, titleColWidth, titleColFontStyle, titleColColor, alignment);
      // The first four title lines are left-aligned. From here on, single-column titles such as
      // the section headings are centered.
      alignment[0]= 'c';
      object[] two_ColPrintArray = new object[3];
      int[] two_ColColWidth = { 4, 1, 2 };
      FontStyle[] two_ColColFontStyle = { FontStyle.Regular,
                        FontStyle.Regular,
                        FontStyle.Regular
                        };
      Color[] two_ColColColor = { Color.Black,
                   Color.Black,
                   Color.Black };
      char[] two_ColAlignment = { 'r','l','l' };
      // This layout has four columns: label, site, background and an empty spare
      // column.
      object[] four_ColPrintArray = new object[4];
      int[] four_ColColWidth = { 4, 1, 1, 1 };
      FontStyle[] four_ColColFontStyle = { FontStyle.Regular, 
                                          FontStyle.Regular,
                                          FontStyle.Regular,
                                          FontStyle.Regular};
      Color[] four_ColColColor = { Color.Black,
                                    Color.Black,
                                    Color.Black,
                                    Color.Black};
      char[] four_ColAlignment = { 'r','l','l','l'};
      printArray[0] = "Raw Statistics";
      outputF.PrintLine(printArray, titleColWidth, titleColFontStyle, titleColColor, alignment);
      // The column heading row uses the three-column layout, while the data rows use the
      // four-column one.
      two_ColPrintArray[0] = "";
      two_ColPrintArray[1] = "Site";
      two_ColPrintArray[2] = "Background"; 
      outputF.PrintLine(two_ColPrintArray, two_ColColWidth, two_ColColFontStyle, two_ColColColor, two_ColAlignment);
      four_ColPrintArray[0] = "Number of Valid Data    ";
      four_ColPrintArray[1] = numAOCObs.ToString();
      four_ColPrintArray[2] = numBackObs.ToString();
      four_ColPrintArray[3] = "";
      outputF.PrintLine(four_ColPrintArray, four_ColColWidth, four_ColColFontStyle, four_ColColColor, four_ColAlignment);
     
      // The missing-values row is printed only when at least one sample had missing entries.
      if (numAOCNOs > 0 || numBackNOs > 0)
      {
        four_ColPrintArray[0] = "Number of Missing Values    ";
        four_ColPrintArray[1] = numAOCNOs.ToString();
        four_ColPrintArray[2] = numBackNOs.ToString();
        four_ColPrintArray[3] = "";
        outputF.PrintLine(four_ColPrintArray, four_ColColWidth, four_ColColFontStyle, four_ColColColor, four_ColAlignment);
      }
      
      four_ColPrintArray[0] = "Number of Non-Detect Data    ";
      four_ColPrintArray[1] = numAOCGNDs.ToString();
      four_ColPrintArray[2] = numBackGNDs.ToString();
      four_ColPrintArray[3] = "";
      outputF.PrintLine(four_ColPrintArray, four_ColColWidth, four_ColColFontStyle, four_ColColColor, four_ColAlignment);
      four_ColPrintArray[0] = "Number of Detect Data    ";
      four_ColPrintArray[1] = numAOCGDs.ToString();
      four_ColPrintArray[2] = numBackGDs.ToString();
      four_ColPrintArray[3] = "";
      outputF.PrintLine(four_ColPrintArray, four_ColColWidth, four_ColColFontStyle, four_ColColColor, four_ColAlignment);
      four_ColPrintArray[0] = "Minimum Non-Detect    ";
      // The fourth column is not reset on these rows. It still holds the empty string set by the
      // earlier rows.
      four_ColPrintArray[1] = SForm.get_String(fullPrecision, aocMinND);
      four_ColPrintArray[2] = SForm.get_String(fullPrecision, backMinND);
      outputF.PrintLine(four_ColPrintArray, four_ColColWidth, four_ColColFontStyle, four_ColColColor, four_ColAlignment);
      four_ColPrintArray[0] = "Maximum Non-Detect    ";
      four_ColPrintArray[1] = SForm.get_String(fullPrecision, aocMaxND);
      four_ColPrintArray[2] = SForm.get_String(fullPrecision, backMaxND);
      outputF.PrintLine(four_ColPrintArray, four_ColColWidth, four_ColColFontStyle, four_ColColColor, four_ColAlignment);
      four_ColPrintArray[0] = "Percent Non detects    ";
      four_ColPrintArray[1] = percentAOCGND.ToString("F2")+"%";
      four_ColPrintArray[2] = percentBackGND.ToString("F2")+"%";
      four_ColPrintArray[3] = "";
      outputF.PrintLine(four_ColPrintArray, four_ColColWidth, four_ColColFontStyle, four_ColColColor, four_ColAlignment);
      four_ColPrintArray[0] = "Minimum Detected    ";
      four_ColPrintArray[1] = SForm.get_String(fullPrecision, aocMinD);
      four_ColPrintArray[2] = SForm.get_String(fullPrecision, backMinD);
      outputF.PrintLine(four_ColPrintArray, four_ColColWidth, four_ColColFontStyle, four_ColColColor, four_ColAlignment);
      four_ColPrintArray[0] = "Maximum Detected    ";
      four_ColPrintArray[1] = SForm.get_String(fullPrecision, aocMaxD);
      four_ColPrintArray[2] = SForm.get_String(fullPrecision, backMaxD);
      outputF.PrintLine(four_ColPrintArray, four_ColColWidth, four_ColColFontStyle, four_ColColColor, four_ColAlignment);
      four_ColPrintArray[0] = "Mean of Detected Data    ";
      four_ColPrintArray[1] = SForm.get_String(fullPrecision, aocMeanD);
      four_ColPrintArray[2] = SForm.get_String(fullPrecision, backMeanD);
      outputF.PrintLine(four_ColPrintArray, four_ColColWidth, four_ColColFontStyle, four_ColColColor, four_ColAlignment);
      four_ColPrintArray[0] = "Median of Detected Data    ";
      four_ColPrintArray[1] = SForm.get_String(fullPrecision, aocMedianD);
      four_ColPrintArray[2] = SForm.get_String(fullPrecision, backMedianD);
      outputF.PrintLine(four_ColPrintArray, four_ColColWidth, four_ColColFontStyle, four_ColColColor, four_ColAlignment);
      four_ColPrintArray[0] = "SD of Detected Data    ";
      four_ColPrintArray[1] = SForm.get_String(fullPrecision, aocSdD);
      four_ColPrintArray[2] = SForm.get_String(fullPrecision, backSdD);
      outputF.PrintLine(four_ColPrintArray, four_ColColWidth, four_ColColFontStyle, four_ColColColor, four_ColAlignment);

      // Hypothesis Test
      
      printArray[0] = "";
      outputF.PrintLine(printArray, titleColWidth, titleColFontStyle, titleColColor, alignment);
      printArray[0] = "Wilcoxon-Mann-Whitney Site vs Background Test";
      outputF.PrintLine(printArray, titleColWidth, titleColFontStyle, titleColColor, alignment);
      // The warning appears when the max detection limit exceeds any sample's minimum nondetect or
      // minimum detect, since values at or below it then share a rank.
      if ((maxDLs > aocMinND) ||
          (maxDLs > backMinND) ||
          (maxDLs > aocMinD)||
          (maxDLs > backMinD))
      {
        // The title color array is set to red for this one line and then set back to black,
        // because the same array is used for the lines that follow.
        printArray[0] = "All observations <= " + SForm.get_String(fullPrecision, maxDLs).Trim() + " (Max DL) are ranked the same";
        (titleColColor)[0] = Color.Red;
        outputF.PrintLine(printArray, titleColWidth, titleColFontStyle, titleColColor, alignment);
        (titleColColor)[0] = Color.Black;
      }
      // The large-sample routine runs when either sample has more than 20 observations. For
      // example, sizes 15 and 25 use it, while 20 and 20 use the table routine.
      if ((numAOCObs > 20) || (numBackObs > 20)) // Use Method for Large Datasets
      {
        show_Mann_Whitney_Large(numAOCObs,
                          aocWSRDetectArray,
                          numBackObs,
                          backWSRDetectArray,
                          formCode,
                          confCoefficient,
                          subDiff,
                          outputF, varValTable);
      }
      else
      {
        show_Mann_Whitney_Table(numAOCObs,
                          aocWSRDetectArray,
                          numBackObs,
                          backWSRDetectArray,
                          formCode,
                          confCoefficient,
                          subDiff ,
                          outputF, varValTable);
      }
      // Ends the report section with an empty brown subheading.
      outputF.PrintSubHeading("", 7, Color.Brown);
    } // end menuHT_TS_WND_WMW_Body()
    #endregion

    #region Outlier Methods

    /// <summary>
    /// Prints the heading block for the outlier report. It shows the file, the precision setting
    /// and the test options. The Dixon row always shows 1, and the Rosner row shows the number of
    /// outliers set in the VarValTable.
    /// </summary>
    public void menuOT_Compute_Header(String fileName,
                                      IOutputFormatter outputF, 
                                      VarValTable varValTable)
    {
      object[] printArray = new object[2];
      int[] colWidth = { 4, 8 };
      FontStyle[] colFontStyle = { FontStyle.Bold, FontStyle.Bold };
      FontStyle[] colFontStyle2 = { FontStyle.Regular, FontStyle.Regular };
      Color[] colColor = { Color.Brown, Color.Brown };
      Color[] colColor2 = { Color.Black, Color.Black };
      char[] alignment = { 'r','l' };
      int numOutliers = (int) varValTable[VAR.i_OT_FULL_NUM_OUTLIERS];

      printArray[0] = "";
      printArray[1] = "Outlier Tests for Selected Variables";
      outputF.PrintLine(printArray, colWidth, colFontStyle, colColor,alignment);
      printArray[0] = "User Selected Options";
      printArray[1] = "";
      outputF.PrintLine(printArray, colWidth, colFontStyle, colColor2,alignment);
      printArray[0] = "From File   ";
      printArray[1] = fileName;
      outputF.PrintLine(printArray, colWidth, colFontStyle2, colColor2, alignment);
      printArray[0] = "Full Precision   ";
      printArray[1] = (bool) varValTable[VAR.b_FULL_PRECISION] ? "ON" : "OFF";
      outputF.PrintLine(printArray, colWidth, colFontStyle2, colColor2,alignment);
      printArray[0] = "Test for Suspected Outliers with Dixon test   ";
      // This cell gets a boxed integer rather than a string, while the Rosner row below passes a
      // string.
      printArray[1] = 1;
      outputF.PrintLine(printArray, colWidth, colFontStyle2, colColor2,alignment);
      printArray[0] = "Test for Suspected Outliers with Rosner test   ";
      printArray[1] = numOutliers.ToString();
      outputF.PrintLine(printArray, colWidth, colFontStyle2, colColor2,alignment);
      outputF.PrintHeading("", 12, Color.Brown);
    }

    /// <summary>
    /// Chooses an outlier test by the count of fixed data. Fewer than 3 observations gets no test.
    /// 3 to 24 gets Dixon, 25 to 5000 gets Rosner, and above 5000 there is again no test. For
    /// example, n = 24 runs Dixon and n = 25 runs Rosner.
    /// </summary>
    public void menuOT_Compute_Body(double[] dataArray,
                                    String columnName,
                                    IOutputFormatter outputF,
                                    VarValTable varValTable)
    {
      int numObs = PStat.calc_Number_Observations(dataArray);
      // The single-array overload of the fix helper is used, so no detect flags take part here,
      // and the count is retaken on the returned array.
      double[] tempArray = PStat.get_Scout_Fix_Data_Array(numObs, dataArray);
      numObs = PStat.calc_Number_Observations(tempArray);
      int numOutliers = (int) varValTable[VAR.i_OT_FULL_NUM_OUTLIERS];
      if (numObs < 3)
      {
        menuOT_No_Test(columnName, outputF);
        return; 
      }
      // At this point, enough observations are present to do a normal test.
      if (numObs < 25)
      {
        menuOT_Dixon_Test(numObs, tempArray, columnName, outputF);
        return;
      }
      // At this point, 25 <= number of observations   
      if (numObs <= 5000)
      {
        // Rosner receives the requested number of suspected outliers from the options table.
        menuOT_Rosner_Test(numObs, numOutliers, tempArray, columnName, outputF);
        return;
      }
      // At this point, number of observations > 5000   
      menuOT_No_Test(columnName, outputF);
    }

  #endregion
    #region Private Methods


    /// <summary>
    /// Prints a blank line and then a centered bold notice that no outlier test was run for the
    /// column. It is used for both the too-few and too-many observation cases.
    /// </summary>
    private void menuOT_No_Test(String columnName,
                                IOutputFormatter outputF)
    {
      object[] printArray = new object[1];
      int[] colWidth = { 5 };
      FontStyle[] colFontStyle = { FontStyle.Bold };
      Color[] colColor = { Color.Black };
      char[] alignment = { 'c' };
      printArray[0] = "";
      outputF.PrintLine(printArray, colWidth, colFontStyle, colColor, alignment);
      printArray[0] = "No Outlier Test for " + columnName;
      outputF.PrintLine(printArray, colWidth, colFontStyle, colColor, alignment);
    } // end menuOT_No_Test()

  #endregion
  }
}
