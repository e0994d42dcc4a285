/*
 * Prints the report for a Wilcoxon-Mann-Whitney comparison of site data against background data,
 * writing every line through an IOutputFormatter. The header method echoes the user's options, and
 * the body method computes summary statistics for both samples. The body then hands off to a
 * large-sample or a table-based test printer, switching to the large path when either sample has
 * more than 20 valid values. All options come from a VarValTable under the same keys in every
 * method, so the header and the results describe the same settings. Each method reuses small row
 * buffers and style arrays, overwriting their cells between PrintLine calls.
 */
namespace CyriRel {
  using System;
  using System.IO;
  using System.Drawing;

  using ScoutLib;

  public partial class StatsLibOutputFormatter
  {
    //------------------------------------
    public void menuHT_TS_FULL_WMW_Header(string fileName,
        IOutputFormatter outputF, VarValTable varValTable) {
      // Two-cell row buffer, label and value, reused for every header line; each PrintLine call
      // prints whatever the cells hold at that moment.
      object[] literal2 = new object[] { "", null };

      // What format are the column headings and data?
      // width, style, color, align
      int[] widths = new int[] { 3, 9 };
      // The title row uses bold brown for both cells.
      FontStyle[] styles = new FontStyle[] { FontStyle.Bold, FontStyle.Bold };
      Color[] colors = new Color[] { Color.Brown, Color.Brown };
      // Regular black is used for the option rows that follow the title.
      FontStyle[] styles2 = new FontStyle[] { FontStyle.Regular, FontStyle.Regular };
      Color[] colors2 = new Color[] { Color.Black, Color.Black };

      // Labels are right-aligned against left-aligned values, so the option rows line up on the
      // gap between the two columns.
      char[] aligns = new char[] { 'r', 'l' };

      literal2[0] = "";
      literal2[1] = "Wilcoxon-Mann-Whitney Site vs Background Comparison Test for Full Data Sets without NDs";
      outputF.PrintLine(literal2, widths, styles, colors, aligns);

      literal2[0] = "User Selected Options";
      literal2[1] = "";
      // The section label keeps the bold styles but switches to black, mixing the title styles
      // with the option-row colors.
      outputF.PrintLine(literal2, widths, styles, colors2, aligns);

      string selectedFileName = fileName;
      literal2[0] = "From File   ";
      literal2[1] = selectedFileName;
      outputF.PrintLine(literal2, widths, styles2, colors2, aligns);

      // The unboxing cast requires the table entry to hold a bool; any other boxed type throws
      // InvalidCastException.
      bool b_FULL_PRECISION = (bool)varValTable[VAR.b_FULL_PRECISION];
      literal2[0] = "Full Precision   ";
      literal2[1] = b_FULL_PRECISION ? "ON" : "OFF";
      outputF.PrintLine(literal2, widths, styles2, colors2, aligns);

      // HT_TS_FULL_WMW Stuff
      double confidenceCoef = (double)varValTable[VAR.d_HT_TS_FULL_WMW_CC];
      // The coefficient is formatted by SForm with a percent sign appended; leading spaces are
      // then trimmed so the value sits flush in the left-aligned column.
      string cvString = SForm.get_Confidence_Coefficient_String(confidenceCoef) + "%";
      literal2[0] = "Confidence Coefficient   ";
      literal2[1] = cvString.TrimStart(" ".ToCharArray());
      outputF.PrintLine(literal2, widths, styles2, colors2, aligns);

      double subDiff = (double)varValTable[VAR.d_HT_TS_FULL_WMW_SUBDIFF];
      literal2[0] = "Substantial Difference   ";
      // Fixed three decimals, so a substantial difference of 1.5 prints as "1.500".
      literal2[1] = subDiff.ToString("F3");
      outputF.PrintLine(literal2, widths, styles2, colors2, aligns);

      // The same form code selects both the null hypothesis text here and the alternative below,
      // which keeps the two rows paired.
      int formCode = (int)varValTable[VAR.i_HT_TS_FULL_WMW_FORM_CODE];
      literal2[0] = "Selected Null Hypothesis   ";
      if (formCode == ScoutLib.HT.FORM_1_CODE) {
        literal2[1] = "Site or AOC Mean/Median Less Than or Equal to Background Mean/Median (Form 1)";
      } else if (formCode == ScoutLib.HT.FORM_2_CODE) {
        literal2[1] = "Site or AOC Mean/Median Greater Than or Equal to Background Mean/Median (Form 2)";
      } else if (formCode == ScoutLib.HT.FORM_3_CODE) {
        literal2[1] = "Site or AOC Mean/Median >= Background Mean/Median Plus Substantial Difference, S (Form 2)";
      } else if (formCode == ScoutLib.HT.FORM_4_CODE) {
        literal2[1] = "Site or AOC Mean/Median Equal to Background Mean/Median (Two Sided Alternative)";
      } // end if ()
      outputF.PrintLine(literal2, widths, styles2, colors2, aligns);

      literal2[0] = "Alternative Hypothesis   ";
      if (formCode == ScoutLib.HT.FORM_1_CODE) {
        literal2[1] = "Site or AOC Mean/Median Greater Than Background Mean/Median";
      } else if (formCode == ScoutLib.HT.FORM_2_CODE) {
        literal2[1] = "Site or AOC Mean/Median Less Than Background Mean/Median";
      } else if (formCode == ScoutLib.HT.FORM_3_CODE) {
        literal2[1] = "Site or AOC Mean/Median Less Than Background Mean/Median Plus Substantial Difference, S";
      } else if (formCode == ScoutLib.HT.FORM_4_CODE) {
        literal2[1] = "Site or AOC Mean/Median Not Equal to Background Mean/Median";
      } // end if ()
      outputF.PrintLine(literal2, widths, styles2, colors2, aligns);


      // An empty heading ends the header block before the body output starts.
      outputF.PrintHeading("", 12, Color.Brown);
    }


    //------------------------------------
    public void menuHT_TS_FULL_WMW_Body(double[] aocDataArray2, double[] backDataArray2,
        string aocColumnName, string backColumnName, IOutputFormatter outputF,
        VarValTable varValTable) {
      // The body reads the same table keys as the header, so the numbers it prints match the
      // options echoed above.
      double confCoef = (double)varValTable[VAR.d_HT_TS_FULL_WMW_CC];
      double subDiff = (double)varValTable[VAR.d_HT_TS_FULL_WMW_SUBDIFF];
      int formCode = (int)varValTable[VAR.i_HT_TS_FULL_WMW_FORM_CODE];
      bool b_FULL_PRECISION = (bool)varValTable[VAR.b_FULL_PRECISION];

      // The missing-value count is taken from the raw array before that array is replaced by its
      // valid-only version.
      int aocArrayCount2 = ScoutLib.PStat.calc_Number_Observations(aocDataArray2);
      int aocNoObsCount2 = ScoutLib.PStat.get_No_Observation_Count(aocArrayCount2, aocDataArray2);
      // Only this filtered array feeds the statistics and the test; the raw array is used just for
      // the two counts above.
      double[] aocValidDataArray = ScoutLib.PStat.get_Scout_Fix_Data_Array(aocArrayCount2, aocDataArray2);

      int aocArrayCount = ScoutLib.PStat.calc_Number_Observations(aocValidDataArray);
      // Reassigning the parameter makes every later call use the filtered data; the caller's own
      // variable is not affected by this assignment.
      aocDataArray2 = aocValidDataArray;
      aocArrayCount2 = ScoutLib.PStat.calc_Number_Observations(aocDataArray2);

      // Background data goes through the same count, missing and filter steps as the site data.
      int backArrayCount2 = ScoutLib.PStat.calc_Number_Observations(backDataArray2);
      int backNoObsCount2 = ScoutLib.PStat.get_No_Observation_Count(backArrayCount2, backDataArray2);
      double[] backValidDataArray = ScoutLib.PStat.get_Scout_Fix_Data_Array(backArrayCount2, backDataArray2);

      int backArrayCount = ScoutLib.PStat.calc_Number_Observations(backValidDataArray);
      backDataArray2 = backValidDataArray;
      backArrayCount2 = ScoutLib.PStat.calc_Number_Observations(backDataArray2);

      // The site count and the background count are both taken from the filtered arrays, so the
      // distinct counts cover valid values only.
      int aocValidDistinctObs = ScoutLib.Calc.Distinct_Count(aocArrayCount, aocDataArray2);
      int backValidDistinctObs = ScoutLib.Calc.Distinct_Count(backArrayCount2, backDataArray2);

      double aocMinimum2 = ScoutLib.GStat.calc_Minimum(aocArrayCount, aocDataArray2);
      double backMinimum2 = ScoutLib.GStat.calc_Minimum(backArrayCount2, backDataArray2);

      double aocMaximum2 = ScoutLib.GStat.calc_Maximum(aocArrayCount, aocDataArray2);
      double backMaximum2 = ScoutLib.GStat.calc_Maximum(backArrayCount2, backDataArray2);

      double aocMean2 = ScoutLib.GStat.calc_Mean(aocArrayCount, aocDataArray2);
      double backMean2 = ScoutLib.GStat.calc_Mean(backArrayCount2, backDataArray2);

      double aocMedian2 = ScoutLib.GStat.calc_Median(aocArrayCount, aocDataArray2);
      double backMedian2 = ScoutLib.GStat.calc_Median(backArrayCount2, backDataArray2);

      // Variance takes the mean computed above, so the mean must be calculated first.
      double aocVariance2 = ScoutLib.GStat.calc_Variance(aocArrayCount, aocMean2, aocDataArray2);
      double backVariance2 = ScoutLib.GStat.calc_Variance(backArrayCount2, backMean2, backDataArray2);

      // Standard deviation is derived from the variance, and the standard error below uses it with
      // the sample count.
      double aocSD2 = ScoutLib.GStat.calc_Standard_Deviation(aocVariance2);
      double backSD2 = ScoutLib.GStat.calc_Standard_Deviation(backVariance2);

      double aocSEMean2 = ScoutLib.GStat.calc_Standard_Error_of_the_Mean(aocArrayCount, aocSD2);
      double backSEMean2 = ScoutLib.GStat.calc_Standard_Error_of_the_Mean(backArrayCount2, backSD2);

      // Single-cell line format used for the data names, blank lines and section titles.
      object[] literal = new object[] { "" };
      int[] widths1 = new int[] { 7 };
      FontStyle[] styles1 = new FontStyle[] { FontStyle.Bold };
      Color[] colors1 = new Color[] { Color.Black };
      char[] aligns1 = new char[] { 'l' };

      literal[0] = "";
      outputF.PrintLine(literal, widths1, styles1, colors1, aligns1);
      literal[0] = "Area of Concern Data: " + aocColumnName;
      outputF.PrintLine(literal, widths1, styles1, colors1, aligns1);
      literal[0] = "Background Data: " + backColumnName;
      outputF.PrintLine(literal, widths1, styles1, colors1, aligns1);
      literal[0] = "";
      outputF.PrintLine(literal, widths1, styles1, colors1, aligns1);
      // From here on, single-cell lines such as the "Raw Statistics" title are centered; the lines
      // above stay left-aligned.
      aligns1[0] = 'c';

      // Three-cell layout for the column heading row: an empty label, then "Site" and
      // "Background".
      object[] literal2 = new object[] { "", null, null };

      // What format are the column headings and data?
      // width, style, color, align
      int[] widths = new int[] { 4, 1, 2 };
      FontStyle[] styles = new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular };
      Color[] colors = new Color[] { Color.Black, Color.Black, Color.Black };
      char[] aligns = new char[] { 'r', 'l', 'l' };

      // Four-cell layout for the statistic rows: label, site value, background value and an empty
      // trailing cell.
      object[] literal3 = new object[] { "", null, null, null };
      char[] aligns2 = new char[] { 'r', 'l', 'l', 'l' };
      int[] widths2 = new int[] { 4, 1, 1, 1 };
      FontStyle[] styles2 = new FontStyle[] { FontStyle.Regular, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular };
      Color[] colors3 = new Color[] { Color.Black, Color.Black, Color.Black, Color.Black };

      // WMW AOC vs Back
      literal[0] = "Raw Statistics";
      outputF.PrintLine(literal, widths1, styles1, colors1, aligns1);

      literal2[0] = "";
      literal2[1] = "Site";
      literal2[2] = "Background";
      outputF.PrintLine(literal2, widths, styles, colors, aligns);

      // literal3[3] is set to an empty string here and never changed afterward, so every later row
      // keeps an empty fourth cell.
      literal3[0] = "Number of Valid Observations    ";
      literal3[1] = SForm.get_String(b_FULL_PRECISION, aocArrayCount);
      literal3[2] = SForm.get_String(b_FULL_PRECISION, backArrayCount2);
      literal3[3] = "";
      outputF.PrintLine(literal3, widths2, styles2, colors3, aligns2);

      // The missing-value row appears only when at least one sample had missing values; otherwise
      // it is left out.
      if (aocNoObsCount2 > 0 || backNoObsCount2 > 0) {
        literal3[0] = "Number of Missing Values    ";
        literal3[1] = SForm.get_String(b_FULL_PRECISION, aocNoObsCount2);
        literal3[2] = SForm.get_String(b_FULL_PRECISION, backNoObsCount2);
        literal3[3] = "";
        outputF.PrintLine(literal3, widths2, styles2, colors3, aligns2);
      } // end if ()

      // The rows from here to the standard error reuse literal3 and overwrite only the label and
      // the two value cells.
      literal3[0] = "Number of Distinct Observations    ";
      literal3[1] = SForm.get_String(b_FULL_PRECISION, aocValidDistinctObs);
      literal3[2] = SForm.get_String(b_FULL_PRECISION, backValidDistinctObs);
      outputF.PrintLine(literal3, widths2, styles2, colors3, aligns2);

      literal3[0] = "Minimum    ";
      literal3[1] = SForm.get_String(b_FULL_PRECISION, aocMinimum2);
      literal3[2] = SForm.get_String(b_FULL_PRECISION, backMinimum2);
      outputF.PrintLine(literal3, widths2, styles2, colors3, aligns2);

      literal3[0] = "Maximum    ";
      literal3[1] = SForm.get_String(b_FULL_PRECISION, aocMaximum2);
      literal3[2] = SForm.get_String(b_FULL_PRECISION, backMaximum2);
      outputF.PrintLine(literal3, widths2, styles2, colors3, aligns2);

      literal3[0] = "Mean    ";
      literal3[1] = SForm.get_String(b_FULL_PRECISION, aocMean2);
      literal3[2] = SForm.get_String(b_FULL_PRECISION, backMean2);
      outputF.PrintLine(literal3, widths2, styles2, colors3, aligns2);

      literal3[0] = "Median    ";
      literal3[1] = SForm.get_String(b_FULL_PRECISION, aocMedian2);
      literal3[2] = SForm.get_String(b_FULL_PRECISION, backMedian2);
      outputF.PrintLine(literal3, widths2, styles2, colors3, aligns2);

      literal3[0] = "SD    ";
      literal3[1] = SForm.get_String(b_FULL_PRECISION, aocSD2);
      literal3[2] = SForm.get_String(b_FULL_PRECISION, backSD2);
      outputF.PrintLine(literal3, widths2, styles2, colors3, aligns2);

      literal3[0] = "SE of Mean    ";
      literal3[1] = SForm.get_String(b_FULL_PRECISION, aocSEMean2);
      literal3[2] = SForm.get_String(b_FULL_PRECISION, backSEMean2);
      outputF.PrintLine(literal3, widths2, styles2, colors3, aligns2);

      literal[0] = "";
      outputF.PrintLine(literal, widths1, styles1, colors1, aligns1);
      // The large-sample printer runs when either filtered sample has more than 20 values. For
      // example, 15 site and 25 background values take this path, while 20 and 20 go to the table
      // path.
      if (aocArrayCount > 20 || backArrayCount2 > 20) {
        show_Mann_Whitney_Large(aocArrayCount, aocDataArray2, backArrayCount2,
            backDataArray2, formCode, confCoef, subDiff, outputF, varValTable);
      } else {
        show_Mann_Whitney_Table(aocArrayCount, aocDataArray2, backArrayCount2,
            backDataArray2, formCode, confCoef, subDiff, outputF, varValTable);
      }
      // A brown subheading ends the body section after the test results.
      outputF.PrintSubHeading("", 7, Color.Brown);
    }

    //-------------------------------
    // Print results for Large Sample Case.
    private void show_Mann_Whitney_Large(int n,
        double[] aocdataArray, int m, double[] backdataArray, int FormCode,
        double ConfCoef, double SubDiff, IOutputFormatter outputF,
        VarValTable varValTable) {
      // Computes the statistics for the chosen hypothesis form, then prints them with a
      // conclusion. The last line compares the p-value with alpha.
      bool b_FULL_PRECISION = (bool)varValTable[VAR.b_FULL_PRECISION];

      bool resultsForStatistics = false;
      // Alpha is the complement of the confidence coefficient; a coefficient of 0.95 gives alpha =
      // 0.05.
      double alpha = 1.0 - ConfCoef;
      // Every result starts as NaN or empty. If FormCode matches none of the four forms, these
      // values are printed unchanged.
      double WMW_U_Stat = System.Double.NaN;
      double WMW_Critical_Value = System.Double.NaN;
      double Lower_Critical_Value = System.Double.NaN;
      double Upper_Critical_Value = System.Double.NaN;
      double pvalue = System.Double.NaN;
      double WMW_Rank_Sum_W_Stat = System.Double.NaN;       // W=sum of ranks.
      string formString = "";


      // For Form 1, the statistic, critical value, accept/reject flag, conclusion text and p-value
      // all come from the Form 1 variants.
      if (FormCode == ScoutLib.HT.FORM_1_CODE) {
        WMW_Rank_Sum_W_Stat = ScoutLib.HT.calc_Wilcoxon_Mann_Whitney_Large_Wstat(n,
            aocdataArray, m, backdataArray);
        WMW_U_Stat = ScoutLib.HT.calc_Wilcoxon_Mann_Whitney_Large_Test_Value_Form_1(
            n, aocdataArray, m, backdataArray);
        WMW_Critical_Value = ScoutLib.HT.calc_Wilcoxon_Mann_Whitney_Large_Critical_Value_Form_1(
            alpha);
        // The boolean result only selects the conclusion text; the printed p-value is computed
        // separately from the U statistic.
        resultsForStatistics = ScoutLib.HT.do_Wilcoxon_Mann_Whitney_Form_1_Test(
            n, aocdataArray, m, backdataArray, ConfCoef);
        formString = ScoutLib.HT.get_Form_1_String(resultsForStatistics);
        pvalue = ScoutLib.HT.calc_Wilcoxon_Mann_Whitney_Large_P_Value_Form_1(
            WMW_U_Stat);
      } // end if ()
      // Form 2 follows the same sequence as Form 1, using the Form 2 variants.
      if (FormCode == ScoutLib.HT.FORM_2_CODE) {
        WMW_Rank_Sum_W_Stat = ScoutLib.HT.calc_Wilcoxon_Mann_Whitney_Large_Wstat(n,
            aocdataArray, m, backdataArray);
        WMW_U_Stat = ScoutLib.HT.calc_Wilcoxon_Mann_Whitney_Large_Test_Value_Form_2(
            n, aocdataArray, m, backdataArray);
        WMW_Critical_Value = ScoutLib.HT.calc_Wilcoxon_Mann_Whitney_Large_Critical_Value_Form_2(
            alpha);
        resultsForStatistics = ScoutLib.HT.do_Wilcoxon_Mann_Whitney_Form_2_Test(
            n, aocdataArray, m, backdataArray, ConfCoef);
        formString = ScoutLib.HT.get_Form_2_String(resultsForStatistics);
        pvalue = ScoutLib.HT.calc_Wilcoxon_Mann_Whitney_Large_P_Value_Form_2(
            WMW_U_Stat);
      } // end if ()
      // Form 3 uses the Form 2 calls, but through overloads that also take SubDiff. The critical
      // value and p-value calls are the same Form 2 ones, without SubDiff.
      if (FormCode == ScoutLib.HT.FORM_3_CODE) {
        WMW_Rank_Sum_W_Stat = ScoutLib.HT.calc_Wilcoxon_Mann_Whitney_Large_Wstat(n,
            aocdataArray, m, backdataArray, SubDiff);
        WMW_U_Stat = ScoutLib.HT.calc_Wilcoxon_Mann_Whitney_Large_Test_Value_Form_2(
            n, aocdataArray, m, backdataArray, SubDiff);
        WMW_Critical_Value = ScoutLib.HT.calc_Wilcoxon_Mann_Whitney_Large_Critical_Value_Form_2(
            alpha);
        resultsForStatistics = ScoutLib.HT.do_Wilcoxon_Mann_Whitney_Form_2_Test(
            n, aocdataArray, m, backdataArray, SubDiff, ConfCoef);
        formString = ScoutLib.HT.get_Form_2_String(resultsForStatistics, SubDiff);
        pvalue = ScoutLib.HT.calc_Wilcoxon_Mann_Whitney_Large_P_Value_Form_2(
            WMW_U_Stat);
      } // end if ()
      // Form 4 is two-sided and builds a symmetric acceptance band instead of a single critical
      // value.
      if (FormCode == ScoutLib.HT.FORM_4_CODE) {
        WMW_Rank_Sum_W_Stat = ScoutLib.HT.calc_Wilcoxon_Mann_Whitney_Large_Wstat(n,
            aocdataArray, m, backdataArray);
        WMW_U_Stat = ScoutLib.HT.calc_Wilcoxon_Mann_Whitney_Large_Test_Value_2_Sided(
            n, aocdataArray, m, backdataArray);
        // The upper bound uses half of alpha; with alpha 0.05, the Form 1 critical value is
        // evaluated at 0.025, and the lower bound is its negation.
        Upper_Critical_Value = ScoutLib.HT.calc_Wilcoxon_Mann_Whitney_Large_Critical_Value_Form_1(
            alpha / 2.0);
        Lower_Critical_Value = -Upper_Critical_Value;
        // The result is true when the two-sided U statistic lies inside the band, endpoints
        // included.
        resultsForStatistics = WMW_U_Stat >= Lower_Critical_Value && WMW_U_Stat <= Upper_Critical_Value;
        formString = ScoutLib.HT.get_Form_3_String(resultsForStatistics);
        // The two-sided p-value is built from both one-sided test values, Form 1 and Form 2, not
        // from WMW_U_Stat itself.
        pvalue = ScoutLib.HT.calc_Wilcoxon_Mann_Whitney_Large_P_Value_2_Sided(
            ScoutLib.HT.calc_Wilcoxon_Mann_Whitney_Large_Test_Value_Form_1(n,
            aocdataArray, m, backdataArray), ScoutLib.HT.calc_Wilcoxon_Mann_Whitney_Large_Test_Value_Form_2(n,
            aocdataArray, m, backdataArray));
      } // end if ()


      // Single-cell line format for the title, hypothesis, blank lines and conclusion; its arrays
      // are changed in place further down.
      object[] literal = new object[] { "" };

      // What format are the column headings and data?
      // width, style, color, align
      int[] widths = new int[] { 7 };
      FontStyle[] styles = new FontStyle[] { FontStyle.Bold };
      Color[] colors = new Color[] { Color.Black };
      char[] aligns = new char[] { 'c' };

      // What format are the data?
      object[] literal2 = new object[] { "", null };
      // Two-cell label/value format for the statistic rows, with a wider label column.
      int[] widths2 = new int[] { 4, 1 };
      FontStyle[] styles2 = new FontStyle[] { FontStyle.Regular,
          FontStyle.Regular
        };
      Color[] colors2 = new Color[] { Color.Black, Color.Black };
      char[] aligns2 = new char[] { 'r', 'l' };

      // WMW
      literal[0] = "Wilcoxon-Mann-Whitney (WMW) Test";
      outputF.PrintLine(literal, widths, styles, colors, aligns);

      // The title above was printed centered; this and every later single-cell line is
      // left-aligned.
      aligns[0] = 'l';      // change it to left aligned data.
      literal[0] = "";      // Blank line.
      styles[0] = FontStyle.Bold;
      outputF.PrintLine(literal, widths, styles, colors, aligns);

      // All four form sections print the same sequence: hypothesis, blank line, W statistic, U
      // statistic, critical value(s), p-value, blank line and conclusion.
      if (FormCode == ScoutLib.HT.FORM_1_CODE) {
        // Form 1
        literal[0] = "H0: Mean/Median of Site or AOC  <= Mean/Median of Background";
        outputF.PrintLine(literal, widths, styles, colors, aligns); // H0

        literal[0] = "";      // Blank line.
        outputF.PrintLine(literal, widths, styles, colors, aligns);

        literal2[0] = "Site Rank Sum W-Stat";
        literal2[1] = SForm.get_String(b_FULL_PRECISION, WMW_Rank_Sum_W_Stat);
        outputF.PrintLine(literal2, widths2, styles2, colors2,
            aligns2);
        literal2[0] = "WMW Test U-Stat";
        literal2[1] = SForm.get_String(b_FULL_PRECISION, WMW_U_Stat);
        outputF.PrintLine(literal2, widths2, styles2, colors2,
            aligns2);

        // The label carries alpha to three decimals, so alpha 0.05 gives "WMW Critical Value
        // (0.050)"; the value gets a leading space.
        literal2[0] = "WMW Critical Value (" + alpha.ToString("F3") + ")";
        literal2[1] = " " + SForm.get_String(b_FULL_PRECISION, WMW_Critical_Value);
        outputF.PrintLine(literal2, widths2, styles2, colors2, aligns2);

        literal2[0] = "P-Value";
        literal2[1] = SForm.get_String(b_FULL_PRECISION, pvalue);
        outputF.PrintLine(literal2, widths2, styles2, colors2, aligns2);

        literal[0] = "";      // Blank line.
        outputF.PrintLine(literal, widths, styles, colors, aligns);

        // Once set to blue, the single-cell color stays blue for the conclusion lines until the
        // final p-value line picks its own color.
        colors[0] = Color.Blue;
        literal[0] = "Conclusion with Alpha = " + alpha.ToString("F2");
        outputF.PrintLine(literal, widths, styles, colors, aligns);

        literal[0] = "    " + formString;
        outputF.PrintLine(literal, widths, styles, colors, aligns);
      } // end if ()


      if (FormCode == ScoutLib.HT.FORM_2_CODE) {
        // Form 2
        literal[0] = "H0: Mean/Median of Site or AOC  >= Mean/Median of Background";
        outputF.PrintLine(literal, widths, styles, colors, aligns); // H0

        literal[0] = "";      // Blank line.
        outputF.PrintLine(literal, widths, styles, colors, aligns);

        literal2[0] = "Site Rank Sum W-Stat";
        literal2[1] = SForm.get_String(b_FULL_PRECISION,
            WMW_Rank_Sum_W_Stat);
        outputF.PrintLine(literal2, widths2, styles2, colors2,
            aligns2);
        literal2[0] = "WMW Test U-Stat";
        literal2[1] = SForm.get_String(b_FULL_PRECISION,
            WMW_U_Stat);
        outputF.PrintLine(literal2, widths2, styles2, colors2,
            aligns2);

        literal2[0] = "WMW Critical Value (" + alpha.ToString("F3") + ")";
        literal2[1] = " " + SForm.get_String(b_FULL_PRECISION,
            WMW_Critical_Value);
        outputF.PrintLine(literal2, widths2, styles2, colors2,
            aligns2);

        literal2[0] = "P-Value";
        literal2[1] = SForm.get_String(b_FULL_PRECISION, pvalue);
        outputF.PrintLine(literal2, widths2, styles2, colors2,
            aligns2);

        literal[0] = "";      // Blank line.
        outputF.PrintLine(literal, widths, styles, colors, aligns);

        colors[0] = Color.Blue;
        literal[0] = "Conclusion with Alpha = " + alpha.ToString("F2");
        outputF.PrintLine(literal, widths, styles, colors, aligns);

        literal[0] = "    " + formString;
        outputF.PrintLine(literal, widths, styles, colors, aligns);
      } // end if ()


      if (FormCode == ScoutLib.HT.FORM_3_CODE) {
        // Form 3
        literal[0] = "H0: Mean/Median of Site or AOC >= Mean/Median of Background + " +
          SForm.get_String(b_FULL_PRECISION, SubDiff).Trim();
        outputF.PrintLine(literal, widths, styles, colors, aligns); // H0

        literal[0] = "";      // Blank line.
        outputF.PrintLine(literal, widths, styles, colors, aligns);

        literal2[0] = "Site Rank Sum W-Stat";
        literal2[1] = SForm.get_String(b_FULL_PRECISION,
            WMW_Rank_Sum_W_Stat);
        outputF.PrintLine(literal2, widths2, styles2, colors2,
            aligns2);
        literal2[0] = "WMW Test U-Stat";
        literal2[1] = SForm.get_String(b_FULL_PRECISION,
            WMW_U_Stat);
        outputF.PrintLine(literal2, widths2, styles2, colors2,
            aligns2);

        literal2[0] = "WMW Critical Value (" + alpha.ToString("F3") + ")";
        literal2[1] = " " + SForm.get_String(b_FULL_PRECISION,
            WMW_Critical_Value);
        outputF.PrintLine(literal2, widths2, styles2, colors2,
            aligns2);

        literal2[0] = "P-Value";
        literal2[1] = SForm.get_String(b_FULL_PRECISION, pvalue);
        outputF.PrintLine(literal2, widths2, styles2, colors2,
            aligns2);

        literal[0] = "";      // Blank line.
        outputF.PrintLine(literal, widths, styles, colors, aligns);

        colors[0] = Color.Blue;
        literal[0] = "Conclusion with Alpha = " + alpha.ToString("F2");
        outputF.PrintLine(literal, widths, styles, colors, aligns);

        literal[0] = "    " + formString;
        outputF.PrintLine(literal, widths, styles, colors, aligns);
      } // end if ()


      if (FormCode == ScoutLib.HT.FORM_4_CODE) {
        // Form 4
        literal[0] = "H0: Mean/Median of Site or AOC  = Mean/Median of Background";
        outputF.PrintLine(literal, widths, styles, colors, aligns); // H0

        literal[0] = "";      // Blank line.
        outputF.PrintLine(literal, widths, styles, colors, aligns);

        literal2[0] = "Site Rank Sum W-Stat";
        literal2[1] = SForm.get_String(b_FULL_PRECISION, WMW_Rank_Sum_W_Stat);
        outputF.PrintLine(literal2, widths2, styles2, colors2,
            aligns2);
        literal2[0] = "WMW Test U-Stat";
        literal2[1] = SForm.get_String(b_FULL_PRECISION, WMW_U_Stat);
        outputF.PrintLine(literal2, widths2, styles2, colors2,
            aligns2);

        // Alpha is halved only to label the lower bound; with alpha 0.05, this prints "Lower
        // Critical Value (0.025)".
        alpha /= 2.0;
        literal2[0] = "Lower Critical Value (" + alpha.ToString("F3") + ")";
        literal2[1] = " " + SForm.get_String(b_FULL_PRECISION, Lower_Critical_Value);
        outputF.PrintLine(literal2, widths2, styles2, colors2, aligns2);


        // The upper bound's label uses the complement of the half alpha; 0.025 becomes 0.975.
        alpha = 1.0 - alpha;
        literal2[0] = "Upper Critical Value (" + alpha.ToString("F3") + ")";
        literal2[1] = SForm.get_String(b_FULL_PRECISION, Upper_Critical_Value);
        outputF.PrintLine(literal2, widths2, styles2, colors2, aligns2);

        literal2[0] = "P-Value";
        literal2[1] = SForm.get_String(b_FULL_PRECISION, pvalue);
        outputF.PrintLine(literal2, widths2, styles2, colors2,
            aligns2);

        literal[0] = "";      // Blank line.
        outputF.PrintLine(literal, widths, styles, colors, aligns);

        // Resetting alpha is required here: without it, the conclusion and the final p-value
        // comparison would use 0.975 instead of 0.05.
        alpha = 1.0 - ConfCoef;
        colors[0] = Color.Blue;
        literal[0] = "Conclusion with Alpha = " + alpha.ToString("F2");
        outputF.PrintLine(literal, widths, styles, colors, aligns);

        literal[0] = "    " + formString;
        outputF.PrintLine(literal, widths, styles, colors, aligns);

        // The extra blank line appears only in the two-sided output, before the p-value
        // comparison.
        literal[0] = "";      // Blank line.
        outputF.PrintLine(literal, widths, styles, colors,
            aligns);
      } // end if ()
      // At this point alpha equals 1 - ConfCoef for every form. A NaN p-value compares false, so
      // it falls to the red "<" line.
      if (pvalue >= alpha) {
        colors[0] = Color.Blue;
        literal[0] = "    P-Value >= alpha (" + SForm.get_String(b_FULL_PRECISION, alpha).Trim() + ")";
      } // end if ()
      else {
        // A p-value below alpha is printed in red, and one at or above alpha in blue.
        colors[0] = Color.Red;
        literal[0] = "    P-Value < alpha (" + SForm.get_String(b_FULL_PRECISION, alpha).Trim() + ")";
      } // end if ()

      outputF.PrintLine(literal, widths, styles, colors, aligns);
    }


    //------------------------------------
  }     // end class StatsLibOutputFormatter.
}       // end namespace CyriRel.
