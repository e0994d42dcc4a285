/*
 * Builds report sections for single-sample hypothesis tests by reading user options from a
 * VarValTable and writing formatted rows through an IOutputFormatter. The Wilcoxon signed rank
 * body cleans a data column and computes summary statistics and counts against the action level.
 * It then chooses a large-sample z form or a small-sample table form by sample size, and prints
 * the hypothesis, test value, critical values, P-value and a colored conclusion. The two header
 * methods print the chosen options for the percentile and proportion tests, and the percentile
 * body gathers the same cleaned-data statistics as the Wilcoxon body. Each printed row passes
 * parallel arrays of values, widths, font styles, colors and justification letters to PrintLine,
 * one entry per column.
 */
using ScoutLib;
using System.Drawing;

namespace CyriRel
{
  public partial class StatsLibOutputFormatter
  {
    /// <summary>
    /// Runs and reports a one-sample Wilcoxon signed rank test on one column. formCode selects the
    /// hypothesis: 0 is Form 1 (median at most the action level), 1 is Form 2 (median at least the
    /// action level), 2 is Form 2 against action level plus substantial difference, and 3 is
    /// two-sided. Each varValTable entry is unboxed with a direct cast, so it must already hold
    /// exactly a bool, double or int as used here, or the cast throws.
    /// </summary>
    public void menuHT_SS_FULL_WSR_Body(
      double[] DataArray,
      string ColumnName,
      IOutputFormatter outputF,
      VarValTable varValTable)
    {
      bool fullPrecision = (bool) varValTable[VAR.b_FULL_PRECISION];
      double confidenceCoefficient = (double) varValTable[VAR.d_HT_SS_FULL_WSR_CC];
      double actionLevel = (double) varValTable[VAR.d_HT_SS_FULL_WSR_COMPLIMIT];
      double substantialDifference = (double) varValTable[VAR.d_HT_SS_FULL_WSR_SUBDIFF];
      int formCode = (int) varValTable[VAR.i_HT_SS_FULL_WSR_FORM_CODE];
      // alpha is the complement of the confidence coefficient; a coefficient of 0.95 gives alpha
      // 0.05. It is used in the critical value labels, the conclusion heading and the final
      // P-value comparison.
      double alpha = 1.0 - confidenceCoefficient;
      // ObsCount is taken from the raw array, and both missingCount and FixedData are derived from
      // it. All later statistics use ValidCount and FixedData rather than the raw array.
      int ObsCount = PStat.calc_Number_Observations(DataArray);
      int missingCount = PStat.get_No_Observation_Count(ObsCount, DataArray);
      double[] FixedData = PStat.get_Scout_Fix_Data_Array(ObsCount, DataArray);
      // ValidCount is recounted from FixedData so that every helper below iterates over the
      // cleaned values only, not the original length.
      int ValidCount = PStat.calc_Number_Observations(FixedData);
      int distinctCount = Calc.Distinct_Count(ValidCount, FixedData);
      double Minimum_ = GStat.calc_Minimum(ValidCount, FixedData);
      double Maximum_ = GStat.calc_Maximum(ValidCount, FixedData);
      double Mean_ = GStat.calc_Mean(ValidCount, FixedData);
      double Median_ = GStat.calc_Median(ValidCount, FixedData);
      double standardErrorOfTheMean = GStat.calc_Standard_Error_of_the_Mean(ValidCount, FixedData);
      double StdDev = GStat.calc_Standard_Deviation(ValidCount, Mean_, FixedData);
      int Count_BelowLimit;
      int Count_EqualLimit;
      int Count_AboveLimit;
      double T_Plus;
      double T_Minus;
      // Only code 2 shifts the comparison point. For example, action level 10 and S 2 compare
      // every value against 12, while every other code, including values outside 0 to 3, uses the
      // action level itself. T-plus and T-minus are computed against the same point as the counts,
      // so the printed counts and rank sums agree.
      if (formCode == 2)
      {
        Count_BelowLimit = HT.calc_Single_Sample_Count_Below(ValidCount, actionLevel + substantialDifference, FixedData);
        Count_EqualLimit = HT.calc_Single_Sample_Count_Equal(ValidCount, actionLevel + substantialDifference, FixedData);
        Count_AboveLimit = HT.calc_Single_Sample_Count_Above(ValidCount, actionLevel + substantialDifference, FixedData);
        T_Plus = HT.calc_Wilcoxon_Signed_Rank_Tplus_Value(ValidCount, actionLevel + substantialDifference, FixedData);
        T_Minus = HT.calc_Wilcoxon_Signed_Rank_Tminus_Value(ValidCount, actionLevel + substantialDifference, FixedData);
      }
      else
      {
        Count_BelowLimit = HT.calc_Single_Sample_Count_Below(ValidCount, actionLevel, FixedData);
        Count_EqualLimit = HT.calc_Single_Sample_Count_Equal(ValidCount, actionLevel, FixedData);
        Count_AboveLimit = HT.calc_Single_Sample_Count_Above(ValidCount, actionLevel, FixedData);
        T_Plus = HT.calc_Wilcoxon_Signed_Rank_Tplus_Value(ValidCount, actionLevel, FixedData);
        T_Minus = HT.calc_Wilcoxon_Signed_Rank_Tminus_Value(ValidCount, actionLevel, FixedData);
      }
      // More than 20 valid values selects the normal approximation, so a sample of exactly 20
      // still uses the small-sample branch and 21 uses the z form. The NaN and false defaults stay
      // in place for any formCode not matched below and are printed as they are.
      bool largeSample = ValidCount > 20;
      double TestStat = double.NaN;
      double CriticalValue = double.NaN;
      double LowerCriticalValue = double.NaN;
      double UpperCriticalValue = double.NaN;
      bool Reject = false;
      double P = double.NaN;
      if (largeSample)
      {
        // Form 1 builds a z statistic from T-plus and its variance about the action level, and
        // sets Reject when the statistic falls below the critical value.
        if (formCode == 0)
        {
          double Variance = HT.calc_Wilcoxon_Signed_Rank_varTplus(ValidCount, actionLevel, FixedData);
          TestStat = HT.calc_Wilcoxon_Signed_Rank_Large_Test_Statistic_Form_1(ValidCount, T_Plus, Variance);
          CriticalValue = HT.calc_Wilcoxon_Signed_Rank_Large_Critical_Value_Form1(confidenceCoefficient);
          P = HT.calc_Wilcoxon_Signed_Rank_Large_P_Value_Form1(TestStat);
          Reject = TestStat < CriticalValue;
        }
        // Form 2 uses the same variance call but the Form 2 statistic, critical value and P-value,
        // and compares in the opposite direction (statistic above the critical value).
        if (formCode == 1)
        {
          double Variance = HT.calc_Wilcoxon_Signed_Rank_varTplus(ValidCount, actionLevel, FixedData);
          TestStat = HT.calc_Wilcoxon_Signed_Rank_Large_Test_Statistic_Form_2(ValidCount, T_Plus, Variance);
          CriticalValue = HT.calc_Wilcoxon_Signed_Rank_Large_Critical_Value_Form2(confidenceCoefficient);
          P = HT.calc_Wilcoxon_Signed_Rank_Large_P_Value_Form2(TestStat);
          Reject = TestStat > CriticalValue;
        }
        // Identical to code 1 except that the variance is computed about action level plus S,
        // which matches the T-plus computed for this code above.
        if (formCode == 2)
        {
          double Variance = HT.calc_Wilcoxon_Signed_Rank_varTplus(ValidCount, actionLevel + substantialDifference, FixedData);
          TestStat = HT.calc_Wilcoxon_Signed_Rank_Large_Test_Statistic_Form_2(ValidCount, T_Plus, Variance);
          CriticalValue = HT.calc_Wilcoxon_Signed_Rank_Large_Critical_Value_Form2(confidenceCoefficient);
          P = HT.calc_Wilcoxon_Signed_Rank_Large_P_Value_Form2(TestStat);
          Reject = TestStat > CriticalValue;
        }
        // The two-sided P-value is derived from both one-sided statistics. The decision compares
        // the absolute value of the two-sided statistic with a single critical value.
        if (formCode == 3)
        {
          double Variance = HT.calc_Wilcoxon_Signed_Rank_varTplus(ValidCount, actionLevel, FixedData);
          TestStat = HT.calc_Wilcoxon_Signed_Rank_Large_Test_Statistic_2_Sided(ValidCount, T_Plus, Variance);
          CriticalValue = HT.calc_Wilcoxon_Signed_Rank_Large_Critical_Value_2_Sided(confidenceCoefficient);
          P = HT.calc_Wilcoxon_Signed_Rank_Large_P_Value_2_Sided(HT.calc_Wilcoxon_Signed_Rank_Large_Test_Statistic_Form_1(ValidCount, T_Plus, Variance), HT.calc_Wilcoxon_Signed_Rank_Large_Test_Statistic_Form_2(ValidCount, T_Plus, Variance));
          Reject = System.Math.Abs(TestStat) < CriticalValue;
        }
      }
      else
      {
        // In the small-sample branch, T-plus itself is the test value. The critical values depend
        // only on ValidCount and the confidence coefficient, not on the data.
        TestStat = T_Plus;
        if (formCode == 0)
        {
          CriticalValue = HT.calc_Wilcoxon_Signed_Rank_Small_Critical_Value_Form1(ValidCount, confidenceCoefficient);
          P = HT.calc_Wilcoxon_Signed_Rank_Small_P_Value_Form1(ValidCount, actionLevel, FixedData);
          Reject = TestStat < CriticalValue;
        }
        if (formCode == 1)
        {
          CriticalValue = HT.calc_Wilcoxon_Signed_Rank_Small_Critical_Value_Form2(ValidCount, confidenceCoefficient);
          P = HT.calc_Wilcoxon_Signed_Rank_Small_P_Value_Form2(ValidCount, actionLevel, FixedData);
          Reject = TestStat > CriticalValue;
        }
        // Code 2 shares Form 2's critical value and comparison direction; only the P-value is
        // computed about action level plus S.
        if (formCode == 2)
        {
          CriticalValue = HT.calc_Wilcoxon_Signed_Rank_Small_Critical_Value_Form2(ValidCount, confidenceCoefficient);
          P = HT.calc_Wilcoxon_Signed_Rank_Small_P_Value_Form2(ValidCount, actionLevel + substantialDifference, FixedData);
          Reject = TestStat > CriticalValue;
        }
        // Two-sided small samples use a lower and an upper critical value instead of one. Reject
        // is true only when T-plus lies strictly between them, so a value equal to either bound
        // gives false. CriticalValue stays NaN here, which is why the report prints the two bounds
        // for this case.
        if (formCode == 3)
        {
          LowerCriticalValue = HT.calc_Wilcoxon_Signed_Rank_Small_Critical_Value_2_Sided_Lower(ValidCount, confidenceCoefficient);
          UpperCriticalValue = HT.calc_Wilcoxon_Signed_Rank_Small_Critical_Value_2_Sided_Upper(ValidCount, confidenceCoefficient);
          P = HT.calc_Wilcoxon_Signed_Rank_Small_P_Value_2_Sided(ValidCount, actionLevel, FixedData);
          Reject = TestStat > LowerCriticalValue && TestStat < UpperCriticalValue;
        }
      }
      // This one-element color array is shared: the conclusion rows overwrite its single entry,
      // and the final P-value row prints with whatever color was set last.
      Color[] lineColor = new Color[1]{ Color.Black };
      // Blank bold rows act as spacers around the column name and titles. Each single-column row
      // passes one-element arrays, with the justification letter picking left ('l') or centered
      // ('c') placement.
      outputF.PrintLine(new object[1]{ "" }, new int[1]{ 6 }, new FontStyle[1]{ FontStyle.Bold }, new Color[1]
      {
        Color.Black
      }, new char[1]{ 'l' });
      outputF.PrintLine(new object[1]{ ColumnName }, new int[1]{ 6 }, new FontStyle[1]
      {
        FontStyle.Bold
      }, new Color[1]{ Color.Black }, new char[1]{ 'l' });
      outputF.PrintLine(new object[1]{ "" }, new int[1]{ 6 }, new FontStyle[1]
      {
        FontStyle.Bold
      }, new Color[1]{ Color.Black }, new char[1]{ 'l' });
      outputF.PrintLine(new object[1]
      {
        "Single Sample Wilcoxon Signed Rank Test"
      }, new int[1]{ 6 }, new FontStyle[1]
      {
        FontStyle.Bold
      }, new Color[1]{ Color.Black }, new char[1]
      {
        'c'
      });
      outputF.PrintLine(new object[1]{ "" }, new int[1]{ 6 }, new FontStyle[1]
      {
        FontStyle.Bold
      }, new Color[1]{ Color.Black }, new char[1]
      {
        'c'
      });
      outputF.PrintLine(new object[1]
      {
        "Raw Statistics"
      }, new int[1]{ 6 }, new FontStyle[1]
      {
        FontStyle.Bold
      }, new Color[1]{ Color.Black }, new char[1]
      {
        'c'
      });
      // Vars_ is one two-element array that is refilled for every label and value row, and each
      // row overwrites both slots before printing. Counts are cast to double because
      // SForm.get_String is called with doubles throughout.
      object[] Vars_ = new object[2];
      Vars_[0] = "Number of Valid Observations";
      Vars_[1] = SForm.get_String(fullPrecision, (double) ValidCount);
      outputF.PrintLine(Vars_, new int[2]{ 4, 1 }, new FontStyle[2], new Color[2]
      {
        Color.Black,
        Color.Black
      }, new char[2]{ 'r', 'l' });
      // The missing-values row appears only when the raw column had at least one missing entry.
      if (missingCount > 0)
      {
        Vars_[0] = "Number of Missing Values";
        Vars_[1] = SForm.get_String(fullPrecision, (double) missingCount);
        outputF.PrintLine(Vars_, new int[2]{ 4, 1 }, new FontStyle[2], new Color[2]
        {
          Color.Black,
          Color.Black
        }, new char[2]{ 'r', 'l' });
      }
      Vars_[0] = "Number of Distinct Observations";
      Vars_[1] = SForm.get_String(fullPrecision, (double) distinctCount);
      outputF.PrintLine(Vars_, new int[2]{ 4, 1 }, new FontStyle[2], new Color[2]
      {
        Color.Black,
        Color.Black
      }, new char[2]{ 'r', 'l' });
      Vars_[0] = "Minimum";
      Vars_[1] = SForm.get_String(fullPrecision, Minimum_);
      outputF.PrintLine(Vars_, new int[2]{ 4, 1 }, new FontStyle[2], new Color[2]
      {
        Color.Black,
        Color.Black
      }, new char[2]{ 'r', 'l' });
      Vars_[0] = "Maximum";
      Vars_[1] = SForm.get_String(fullPrecision, Maximum_);
      outputF.PrintLine(Vars_, new int[2]{ 4, 1 }, new FontStyle[2], new Color[2]
      {
        Color.Black,
        Color.Black
      }, new char[2]{ 'r', 'l' });
      Vars_[0] = "Mean";
      Vars_[1] = SForm.get_String(fullPrecision, Mean_);
      outputF.PrintLine(Vars_, new int[2]{ 4, 1 }, new FontStyle[2], new Color[2]
      {
        Color.Black,
        Color.Black
      }, new char[2]{ 'r', 'l' });
      Vars_[0] = "Median";
      Vars_[1] = SForm.get_String(fullPrecision, Median_);
      outputF.PrintLine(Vars_, new int[2]{ 4, 1 }, new FontStyle[2], new Color[2]
      {
        Color.Black,
        Color.Black
      }, new char[2]{ 'r', 'l' });
      Vars_[0] = "SD";
      Vars_[1] = SForm.get_String(fullPrecision, StdDev);
      outputF.PrintLine(Vars_, new int[2]{ 4, 1 }, new FontStyle[2], new Color[2]
      {
        Color.Black,
        Color.Black
      }, new char[2]{ 'r', 'l' });
      Vars_[0] = "SE of Mean";
      Vars_[1] = SForm.get_String(fullPrecision, standardErrorOfTheMean);
      outputF.PrintLine(Vars_, new int[2]{ 4, 1 }, new FontStyle[2], new Color[2]
      {
        Color.Black,
        Color.Black
      }, new char[2]{ 'r', 'l' });
      // Code 2 labels the three counts with "+ S" because they were taken against action level
      // plus substantial difference rather than the action level alone.
      if (formCode == 2)
      {
        Vars_[0] = "Number Above Limit + S";
        Vars_[1] = SForm.get_String(fullPrecision, (double) Count_AboveLimit);
        outputF.PrintLine(Vars_, new int[2]{ 4, 1 }, new FontStyle[2], new Color[2]
        {
          Color.Black,
          Color.Black
        }, new char[2]{ 'r', 'l' });
        Vars_[0] = "Number Equal Limit + S";
        Vars_[1] = SForm.get_String(fullPrecision, (double) Count_EqualLimit);
        outputF.PrintLine(Vars_, new int[2]{ 4, 1 }, new FontStyle[2], new Color[2]
        {
          Color.Black,
          Color.Black
        }, new char[2]{ 'r', 'l' });
        Vars_[0] = "Number Below Limit + S";
        Vars_[1] = SForm.get_String(fullPrecision, (double) Count_BelowLimit);
        outputF.PrintLine(Vars_, new int[2]{ 4, 1 }, new FontStyle[2], new Color[2]
        {
          Color.Black,
          Color.Black
        }, new char[2]{ 'r', 'l' });
      }
      else
      {
        Vars_[0] = "Number Above Limit";
        Vars_[1] = SForm.get_String(fullPrecision, (double) Count_AboveLimit);
        outputF.PrintLine(Vars_, new int[2]{ 4, 1 }, new FontStyle[2], new Color[2]
        {
          Color.Black,
          Color.Black
        }, new char[2]{ 'r', 'l' });
        Vars_[0] = "Number Equal Limit";
        Vars_[1] = SForm.get_String(fullPrecision, (double) Count_EqualLimit);
        outputF.PrintLine(Vars_, new int[2]{ 4, 1 }, new FontStyle[2], new Color[2]
        {
          Color.Black,
          Color.Black
        }, new char[2]{ 'r', 'l' });
        Vars_[0] = "Number Below Limit";
        Vars_[1] = SForm.get_String(fullPrecision, (double) Count_BelowLimit);
        outputF.PrintLine(Vars_, new int[2]{ 4, 1 }, new FontStyle[2], new Color[2]
        {
          Color.Black,
          Color.Black
        }, new char[2]{ 'r', 'l' });
      }
      // T-plus and T-minus are printed for every form, including large samples, where the test
      // value shown later is the z statistic instead.
      Vars_[0] = "T-plus";
      Vars_[1] = SForm.get_String(fullPrecision, T_Plus);
      outputF.PrintLine(Vars_, new int[2]{ 4, 1 }, new FontStyle[2], new Color[2]
      {
        Color.Black,
        Color.Black
      }, new char[2]{ 'r', 'l' });
      Vars_[0] = "T-minus";
      Vars_[1] = SForm.get_String(fullPrecision, T_Minus);
      outputF.PrintLine(Vars_, new int[2]{ 4, 1 }, new FontStyle[2], new Color[2]
      {
        Color.Black,
        Color.Black
      }, new char[2]{ 'r', 'l' });
      outputF.PrintLine(new object[1]{ "" }, new int[1]{ 6 }, new FontStyle[1]
      {
        FontStyle.Bold
      }, new Color[1]{ Color.Black }, new char[1]
      {
        'c'
      });
      // Each of the four form blocks prints the same sequence: null hypothesis, spacer, test
      // value, critical value or values, P-value, spacer, the alpha line, and a colored
      // conclusion.
      if (formCode == 0)
      {
        // The action level is formatted according to fullPrecision and trimmed so the surrounding
        // text carries no padding.
        Vars_ = new object[1]
        {
          "H0: Site Median <= " + SForm.get_String(fullPrecision, actionLevel).Trim() + "   (Form 1)"
        };
        outputF.PrintLine(Vars_, new int[1]{ 6 }, new FontStyle[1]
        {
          FontStyle.Bold
        }, new Color[1]{ Color.Black }, new char[1]
        {
          'l'
        });
        Vars_ = new object[1]{ "" };
        outputF.PrintLine(Vars_, new int[1]{ 6 }, new FontStyle[1]
        {
          FontStyle.Bold
        }, new Color[1]{ Color.Black }, new char[1]
        {
          'l'
        });
        // A fresh two-element array is needed here because the hypothesis and spacer rows just
        // before this replaced Vars_ with one-element arrays.
        Vars_ = new object[2];
        Vars_[0] = largeSample ? "Large Sample z-Test Value" : "Test Value";
        Vars_[1] = SForm.get_String(fullPrecision, TestStat);
        outputF.PrintLine(Vars_, new int[2]{ 4, 1 }, new FontStyle[2], new Color[2]
        {
          Color.Black,
          Color.Black
        }, new char[2]{ 'r', 'l' });
        // The alpha in the label is formatted with get_String(false, ...) and so ignores the
        // full-precision setting, while the critical value itself follows fullPrecision.
        Vars_[0] = "Critical Value (" + SForm.get_String(false, alpha).Trim() + ")";
        Vars_[1] = SForm.get_String(fullPrecision, CriticalValue);
        outputF.PrintLine(Vars_, new int[2]{ 4, 1 }, new FontStyle[2], new Color[2]
        {
          Color.Black,
          Color.Black
        }, new char[2]{ 'r', 'l' });
        Vars_[0] = "P-Value";
        Vars_[1] = SForm.get_String(fullPrecision, P);
        outputF.PrintLine(Vars_, new int[2]{ 4, 1 }, new FontStyle[2], new Color[2]
        {
          Color.Black,
          Color.Black
        }, new char[2]{ 'r', 'l' });
        Vars_ = new object[1]{ "" };
        outputF.PrintLine(Vars_, new int[1]{ 6 }, new FontStyle[1]
        {
          FontStyle.Bold
        }, new Color[1]{ Color.Black }, new char[1]
        {
          'l'
        });
        Vars_ = new object[1]{ "Conclusion with Alpha = " + SForm.get_String(false, alpha).Trim() };
        outputF.PrintLine(Vars_, new int[1]{ 6 }, new FontStyle[1]
        {
          FontStyle.Bold
        }, new Color[1]{ Color.Black }, new char[1]
        {
          'l'
        });
        // When Reject is true, the blue "Do Not Reject" text is printed; when it is false, the red
        // "Reject" text is printed. The color is set on the shared lineColor, so the final P-value
        // row starts from it.
        if (Reject)
        {
          lineColor[0] = Color.Blue;
          Vars_ = new object[1]{ "   Do Not Reject H0, Conclude Mean/Median <= " + SForm.get_String(fullPrecision, actionLevel).Trim() };
        }
        else
        {
          lineColor[0] = Color.Red;
          Vars_ = new object[1]{ "   Reject H0, Conclude Mean/Median > " + SForm.get_String(fullPrecision, actionLevel).Trim() };
        }
        outputF.PrintLine(Vars_, new int[1]{ 6 }, new FontStyle[1]
        {
          FontStyle.Bold
        }, lineColor, new char[1]
        {
          'l'
        });
      }
      // Form 2 block: same layout as Form 1, with the inequality reversed in the hypothesis and
      // conclusion texts.
      if (formCode == 1)
      {
        Vars_ = new object[1]
        {
          "H0: Site Median >= " + SForm.get_String(fullPrecision, actionLevel).Trim() + "   (Form 2)"
        };
        outputF.PrintLine(Vars_, new int[1]{ 6 }, new FontStyle[1]
        {
          FontStyle.Bold
        }, new Color[1]{ Color.Black }, new char[1]
        {
          'l'
        });
        Vars_ = new object[1]{ "" };
        outputF.PrintLine(Vars_, new int[1]{ 6 }, new FontStyle[1]
        {
          FontStyle.Bold
        }, new Color[1]{ Color.Black }, new char[1]
        {
          'l'
        });
        Vars_ = new object[2];
        Vars_[0] = largeSample ? "Large Sample z-Test Value" : "Test Value";
        Vars_[1] = SForm.get_String(fullPrecision, TestStat);
        outputF.PrintLine(Vars_, new int[2]{ 4, 1 }, new FontStyle[2], new Color[2]
        {
          Color.Black,
          Color.Black
        }, new char[2]{ 'r', 'l' });
        Vars_[0] = "Critical Value (" + SForm.get_String(false, alpha).Trim() + ")";
        Vars_[1] = SForm.get_String(fullPrecision, CriticalValue);
        outputF.PrintLine(Vars_, new int[2]{ 4, 1 }, new FontStyle[2], new Color[2]
        {
          Color.Black,
          Color.Black
        }, new char[2]{ 'r', 'l' });
        Vars_[0] = "P-Value";
        Vars_[1] = SForm.get_String(fullPrecision, P);
        outputF.PrintLine(Vars_, new int[2]{ 4, 1 }, new FontStyle[2], new Color[2]
        {
          Color.Black,
          Color.Black
        }, new char[2]{ 'r', 'l' });
        Vars_ = new object[1]{ "" };
        outputF.PrintLine(Vars_, new int[1]{ 6 }, new FontStyle[1]
        {
          FontStyle.Bold
        }, new Color[1]{ Color.Black }, new char[1]
        {
          'l'
        });
        Vars_ = new object[1]{ "Conclusion with Alpha = " + SForm.get_String(false, alpha).Trim() };
        outputF.PrintLine(Vars_, new int[1]{ 6 }, new FontStyle[1]
        {
          FontStyle.Bold
        }, new Color[1]{ Color.Black }, new char[1]
        {
          'l'
        });
        if (Reject)
        {
          lineColor[0] = Color.Blue;
          Vars_ = new object[1]{ "   Do Not Reject H0, Conclude Mean/Median >= " + SForm.get_String(fullPrecision, actionLevel).Trim() };
        }
        else
        {
          lineColor[0] = Color.Red;
          Vars_ = new object[1]{ "   Reject H0, Conclude Mean/Median < " + SForm.get_String(fullPrecision, actionLevel).Trim() };
        }
        outputF.PrintLine(Vars_, new int[1]{ 6 }, new FontStyle[1]
        {
          FontStyle.Bold
        }, lineColor, new char[1]
        {
          'l'
        });
      }
      // The hypothesis and conclusion texts show the action level and S as two separately
      // formatted numbers joined by " + ", not their computed sum.
      if (formCode == 2)
      {
        Vars_ = new object[1]
        {
          "H0: Site Median >= " + SForm.get_String(fullPrecision, actionLevel).Trim() + " + " + SForm.get_String(fullPrecision, substantialDifference).Trim() + " (Form 2)"
        };
        outputF.PrintLine(Vars_, new int[1]{ 6 }, new FontStyle[1]
        {
          FontStyle.Bold
        }, new Color[1]{ Color.Black }, new char[1]
        {
          'l'
        });
        Vars_ = new object[1]{ "" };
        outputF.PrintLine(Vars_, new int[1]{ 6 }, new FontStyle[1]
        {
          FontStyle.Bold
        }, new Color[1]{ Color.Black }, new char[1]
        {
          'l'
        });
        Vars_ = new object[2];
        Vars_[0] = largeSample ? "Large Sample z-Test Value" : "Test Value";
        Vars_[1] = SForm.get_String(fullPrecision, TestStat);
        outputF.PrintLine(Vars_, new int[2]{ 4, 1 }, new FontStyle[2], new Color[2]
        {
          Color.Black,
          Color.Black
        }, new char[2]{ 'r', 'l' });
        Vars_[0] = "Critical Value (" + SForm.get_String(false, alpha).Trim() + ")";
        Vars_[1] = SForm.get_String(fullPrecision, CriticalValue);
        outputF.PrintLine(Vars_, new int[2]{ 4, 1 }, new FontStyle[2], new Color[2]
        {
          Color.Black,
          Color.Black
        }, new char[2]{ 'r', 'l' });
        Vars_[0] = "P-Value";
        Vars_[1] = SForm.get_String(fullPrecision, P);
        outputF.PrintLine(Vars_, new int[2]{ 4, 1 }, new FontStyle[2], new Color[2]
        {
          Color.Black,
          Color.Black
        }, new char[2]{ 'r', 'l' });
        Vars_ = new object[1]{ "" };
        outputF.PrintLine(Vars_, new int[1]{ 6 }, new FontStyle[1]
        {
          FontStyle.Bold
        }, new Color[1]{ Color.Black }, new char[1]
        {
          'l'
        });
        Vars_ = new object[1]{ "Conclusion with Alpha = " + SForm.get_String(false, alpha).Trim() };
        outputF.PrintLine(Vars_, new int[1]{ 6 }, new FontStyle[1]
        {
          FontStyle.Bold
        }, new Color[1]{ Color.Black }, new char[1]
        {
          'l'
        });
        if (Reject)
        {
          lineColor[0] = Color.Blue;
          Vars_ = new object[1]{ "  Do Not Reject H0, Conclude Mean/Median >= " + SForm.get_String(fullPrecision, actionLevel).Trim() + " + " + SForm.get_String(fullPrecision, substantialDifference).Trim() };
        }
        else
        {
          lineColor[0] = Color.Red;
          Vars_ = new object[1]{ "  Reject H0, Conclude Mean/Median < " + SForm.get_String(fullPrecision, actionLevel).Trim() + " + " + SForm.get_String(fullPrecision, substantialDifference).Trim() };
        }
        outputF.PrintLine(Vars_, new int[1]{ 6 }, new FontStyle[1]
        {
          FontStyle.Bold
        }, lineColor, new char[1]
        {
          'l'
        });
      }
      if (formCode == 3)
      {
        // Unlike the one-sided blocks, the two-sided hypothesis text carries no form label.
        Vars_ = new object[1]
        {
          "H0: Site Median = " + SForm.get_String(fullPrecision, actionLevel).Trim()
        };
        outputF.PrintLine(Vars_, new int[1]{ 6 }, new FontStyle[1]
        {
          FontStyle.Bold
        }, new Color[1]{ Color.Black }, new char[1]
        {
          'l'
        });
        Vars_ = new object[1]{ "" };
        outputF.PrintLine(Vars_, new int[1]{ 6 }, new FontStyle[1]
        {
          FontStyle.Bold
        }, new Color[1]{ Color.Black }, new char[1]
        {
          'l'
        });
        Vars_ = new object[2];
        Vars_[0] = largeSample ? "Large Sample z-Test Value" : "Test Value";
        Vars_[1] = SForm.get_String(fullPrecision, TestStat);
        outputF.PrintLine(Vars_, new int[2]{ 4, 1 }, new FontStyle[2], new Color[2]
        {
          Color.Black,
          Color.Black
        }, new char[2]{ 'r', 'l' });
        // Large samples print one two-sided critical value labeled with alpha. Small samples print
        // the lower and upper bounds, each labeled with alpha / 2, for example 0.025 when alpha is
        // 0.05.
        if (largeSample)
        {
          Vars_[0] = "Two-Sided Critical Value (" + SForm.get_String(false, alpha).Trim() + ")";
          Vars_[1] = SForm.get_String(fullPrecision, CriticalValue);
          outputF.PrintLine(Vars_, new int[2]{ 4, 1 }, new FontStyle[2], new Color[2]
          {
            Color.Black,
            Color.Black
          }, new char[2]{ 'r', 'l' });
        }
        else
        {
          Vars_[0] = "Lower Critical Value (" + SForm.get_String(false, alpha / 2.0).Trim() + ")";
          Vars_[1] = SForm.get_String(fullPrecision, LowerCriticalValue);
          outputF.PrintLine(Vars_, new int[2]{ 4, 1 }, new FontStyle[2], new Color[2]
          {
            Color.Black,
            Color.Black
          }, new char[2]{ 'r', 'l' });
          Vars_[0] = "Upper Critical Value (" + SForm.get_String(false, alpha / 2.0).Trim() + ")";
          Vars_[1] = SForm.get_String(fullPrecision, UpperCriticalValue);
          outputF.PrintLine(Vars_, new int[2]{ 4, 1 }, new FontStyle[2], new Color[2]
          {
            Color.Black,
            Color.Black
          }, new char[2]{ 'r', 'l' });
        }
        Vars_[0] = "P-Value";
        Vars_[1] = SForm.get_String(fullPrecision, P);
        outputF.PrintLine(Vars_, new int[2]{ 4, 1 }, new FontStyle[2], new Color[2]
        {
          Color.Black,
          Color.Black
        }, new char[2]{ 'r', 'l' });
        Vars_ = new object[1]{ "" };
        outputF.PrintLine(Vars_, new int[1]{ 6 }, new FontStyle[1]
        {
          FontStyle.Bold
        }, new Color[1]{ Color.Black }, new char[1]
        {
          'l'
        });
        Vars_ = new object[1]{ "Conclusion with Alpha = " + SForm.get_String(false, alpha).Trim() };
        outputF.PrintLine(Vars_, new int[1]{ 6 }, new FontStyle[1]
        {
          FontStyle.Bold
        }, new Color[1]{ Color.Black }, new char[1]
        {
          'l'
        });
        // This uses the same Reject-to-text and color mapping as the other forms, with "=" and
        // "<>" as the two conclusions.
        if (Reject)
        {
          lineColor[0] = Color.Blue;
          Vars_ = new object[1]{ "   Do Not Reject H0, Conclude Mean/Median = " + SForm.get_String(fullPrecision, actionLevel).Trim() };
        }
        else
        {
          lineColor[0] = Color.Red;
          Vars_ = new object[1]{ "   Reject H0, Conclude Mean/Median <> " + SForm.get_String(fullPrecision, actionLevel).Trim() };
        }
        outputF.PrintLine(Vars_, new int[1]{ 6 }, new FontStyle[1]
        {
          FontStyle.Bold
        }, lineColor, new char[1]
        {
          'l'
        });
      }
      // The last row writes into Vars_[0] of the array left by the preceding conclusion row and
      // prints it with single-column settings. Blue is used when P is at or above alpha and red
      // when it is below; for example, P 0.03 against alpha 0.05 gives the red "P-Value < Alpha"
      // row. Alpha here follows fullPrecision, unlike the earlier labels.
      if (P > alpha)
      {
        lineColor[0] = Color.Blue;
        Vars_[0] = "   P-Value > Alpha (" + SForm.get_String(fullPrecision, alpha).Trim() + ")";
      }
      if (P < alpha)
      {
        lineColor[0] = Color.Red;
        Vars_[0] = "   P-Value < Alpha (" + SForm.get_String(fullPrecision, alpha).Trim() + ")";
      }
      if (P == alpha)
      {
        lineColor[0] = Color.Blue;
        Vars_[0] = "   P-Value = Alpha (" + SForm.get_String(fullPrecision, alpha).Trim() + ")";
      }
      outputF.PrintLine(Vars_, new int[1]{ 6 }, new FontStyle[1]
      {
        FontStyle.Bold
      }, lineColor, new char[1]
      {
        'l'
      });
    }

    /// <summary>
    /// Prints the options block for the single-sample percentile test: a brown bold title row, a
    /// bold "User Selected Options" row, then one regular-style row per option. Every row has two
    /// columns with the label right-justified and the value left-justified, and all rows reuse one
    /// Vars_ array.
    /// </summary>
    public void menuHT_SS_FULL_Percentile_Header(
      string fileName,
      IOutputFormatter outputF,
      VarValTable varValTable)
    {
      object[] Vars_ = new object[2];
      int[] WidthArray = new int[2]{ 3, 9 };
      FontStyle[] fsa = new FontStyle[2]
      {
        FontStyle.Bold,
        FontStyle.Bold
      };
      // This array is left at its default, FontStyle.Regular, for both columns and is used by the
      // option rows.
      FontStyle[] fss = new FontStyle[2];
      Color[] cDV = new Color[2]
      {
        Color.Brown,
        Color.Brown
      };
      Color[] cOV = new Color[2]
      {
        Color.Black,
        Color.Black
      };
      char[] JustifyArray = new char[2]{ 'r', 'l' };
      Vars_[0] = "";
      Vars_[1] = "Single Sample Percentile Hypothesis Test for Full Data Sets";
      outputF.PrintLine(Vars_, WidthArray, fsa, cDV, JustifyArray);
      Vars_[0] = "User Selected Options";
      Vars_[1] = "";
      outputF.PrintLine(Vars_, WidthArray, fsa, cOV, JustifyArray);
      Vars_[0] = "From File   ";
      Vars_[1] = fileName;
      outputF.PrintLine(Vars_, WidthArray, fss, cOV, JustifyArray);
      Vars_[0] = "Full Precision   ";
      // The stored boolean is negated in the test, so true prints ON and false prints OFF.
      Vars_[1] = !(bool) varValTable[VAR.b_FULL_PRECISION] ? "OFF" : "ON";
      outputF.PrintLine(Vars_, WidthArray, fss, cOV, JustifyArray);
      // The formatted coefficient gets a percent sign appended, and any leading spaces are trimmed
      // before printing.
      string confidenceString = SForm.get_Confidence_Coefficient_String((double) varValTable[VAR.d_HT_SS_FULL_PERC_CC]) + "%";
      Vars_[0] = "Confidence Coefficient   ";
      Vars_[1] = confidenceString.TrimStart(' ');
      outputF.PrintLine(Vars_, WidthArray, fss, cOV, JustifyArray);
      double percentile = (double) varValTable[VAR.d_HT_SS_FULL_PERC_PERCENTILE];
      Vars_[0] = "Percentile   ";
      // Numeric options print with three decimals regardless of the full-precision flag; for
      // example, 0.95 becomes 0.950 (the decimal separator follows the current culture).
      Vars_[1] = percentile.ToString("F3");
      outputF.PrintLine(Vars_, WidthArray, fss, cOV, JustifyArray);
      double substantialDifference = (double) varValTable[VAR.d_HT_SS_FULL_PERC_SUBDIFF];
      Vars_[0] = "Substantial Difference (S)   ";
      Vars_[1] = substantialDifference.ToString("F3");
      outputF.PrintLine(Vars_, WidthArray, fss, cOV, JustifyArray);
      double actionLevel = (double) varValTable[VAR.d_HT_SS_FULL_PERC_COMPLIMIT];
      Vars_[0] = "Action Level   ";
      Vars_[1] = actionLevel.ToString("F3");
      outputF.PrintLine(Vars_, WidthArray, fss, cOV, JustifyArray);
      int formCode = (int) varValTable[VAR.i_HT_SS_FULL_PERC_FORM_CODE];
      Vars_[0] = "Selected test   ";
      // The four codes map to the same hypothesis forms as the Wilcoxon test, with code 2 adding
      // the substantial difference to the action level.
      if (formCode == 0)
        Vars_[1] = "Selected Percentile <= Action Level (Form 1)";
      else if (formCode == 1)
        Vars_[1] = "Selected Percentile >= Action Level (Form 2)";
      else if (formCode == 2)
        Vars_[1] = "Selected Percentile >= Action Level + Substantial Difference (Form 2)";
      else if (formCode == 3)
        Vars_[1] = "Selected Percentile != Action Level (2 Sided)";
      outputF.PrintLine(Vars_, WidthArray, fss, cOV, JustifyArray);
    }

    /// <summary>
    /// Reads the percentile test options and cleans the column the same way as the Wilcoxon body:
    /// raw count, then missing count, then the fixed array, then statistics over the valid values
    /// only.
    /// </summary>
    public void menuHT_SS_FULL_Percentile_Body(
      double[] DataArray,
      string ColumnName,
      IOutputFormatter outputF,
      VarValTable varValTable)
    {
      bool fullPrecision = (bool) varValTable[VAR.b_FULL_PRECISION];
      double confidenceCoefficient = (double) varValTable[VAR.d_HT_SS_FULL_PERC_CC];
      double actionLevel = (double) varValTable[VAR.d_HT_SS_FULL_PERC_COMPLIMIT];
      double substantialDifference = (double) varValTable[VAR.d_HT_SS_FULL_PERC_SUBDIFF];
      double test_Percentile = (double) varValTable[VAR.d_HT_SS_FULL_PERC_PERCENTILE];
      int formCode = (int) varValTable[VAR.i_HT_SS_FULL_PERC_FORM_CODE];
      int ObsCount = PStat.calc_Number_Observations(DataArray);
      int missingCount = PStat.get_No_Observation_Count(ObsCount, DataArray);
      double[] FixedData = PStat.get_Scout_Fix_Data_Array(ObsCount, DataArray);
      int ValidCount = PStat.calc_Number_Observations(FixedData);
      int distinctCount = Calc.Distinct_Count(ValidCount, FixedData);
      double Minimum_ = GStat.calc_Minimum(ValidCount, FixedData);
      double Maximum_ = GStat.calc_Maximum(ValidCount, FixedData);
      double Mean_ = GStat.calc_Mean(ValidCount, FixedData);
      double Median_ = GStat.calc_Median(ValidCount, FixedData);
      double standardErrorOfTheMean = GStat.calc_Standard_Error_of_the_Mean(ValidCount, FixedData);
      double StdDev = GStat.calc_Standard_Deviation(ValidCount, Mean_, FixedData);
    }

    /// <summary>
    /// Prints the options block for the single-sample proportion test with non-detects, in the same
    /// two-column layout and styles as the percentile header. It has three form codes instead of
    /// four (0 and 1 one-sided, 2 two-sided) and prints no substantial difference row.
    /// </summary>
    public void menuHT_SS_WND_Proportion_Header(
      string fileName,
      IOutputFormatter outputF,
      VarValTable varValTable)
    {
      object[] Vars_ = new object[2];
      int[] WidthArray = new int[2]{ 3, 9 };
      FontStyle[] fsa = new FontStyle[2]
      {
        FontStyle.Bold,
        FontStyle.Bold
      };
      FontStyle[] fss = new FontStyle[2];
      Color[] cDV = new Color[2]
      {
        Color.Brown,
        Color.Brown
      };
      Color[] cOV = new Color[2]
      {
        Color.Black,
        Color.Black
      };
      char[] JustifyArray = new char[2]{ 'r', 'l' };
      Vars_[0] = "";
      Vars_[1] = "Single Sample Proportion Test for Data Sets with Non-Detects";
      outputF.PrintLine(Vars_, WidthArray, fsa, cDV, JustifyArray);
      Vars_[0] = "User Selected Options";
      Vars_[1] = "";
      outputF.PrintLine(Vars_, WidthArray, fsa, cOV, JustifyArray);
      Vars_[0] = "From File   ";
      Vars_[1] = fileName;
      outputF.PrintLine(Vars_, WidthArray, fss, cOV, JustifyArray);
      Vars_[0] = "Full Precision   ";
      Vars_[1] = !(bool) varValTable[VAR.b_FULL_PRECISION] ? "OFF" : "ON";
      outputF.PrintLine(Vars_, WidthArray, fss, cOV, JustifyArray);
      string confidenceString = SForm.get_Confidence_Coefficient_String((double) varValTable[VAR.d_HT_SS_WND_PROP_CC]) + "%";
      Vars_[0] = "Confidence Coefficient   ";
      Vars_[1] = confidenceString.TrimStart(' ');
      outputF.PrintLine(Vars_, WidthArray, fss, cOV, JustifyArray);
      // The proportion and action level are printed with three decimals, like the percentile
      // header's numeric options.
      double proportion = (double) varValTable[VAR.d_HT_SS_WND_PROP_PROPORTION];
      Vars_[0] = "Proportion   ";
      Vars_[1] = proportion.ToString("F3");
      outputF.PrintLine(Vars_, WidthArray, fss, cOV, JustifyArray);
      double actionLevel = (double) varValTable[VAR.d_HT_SS_WND_PROP_COMPLIMIT];
      Vars_[0] = "Action Level   ";
      Vars_[1] = actionLevel.ToString("F3");
      outputF.PrintLine(Vars_, WidthArray, fss, cOV, JustifyArray);
      int formCode = (int) varValTable[VAR.i_HT_SS_WND_PROP_FORM_CODE];
      Vars_[0] = "Select Null Hypothesis   ";
      // The null hypothesis and its alternative are chosen by the same code in two separate if
      // chains, so each form prints a matching pair. For example, code 0 pairs "Less Than or
      // Equal" with "Greater Than".
      if (formCode == 0)
        Vars_[1] = "Site Proportion (P) Less Than or Equal to User Specified Proportion (Form 1)";
      else if (formCode == 1)
        Vars_[1] = "Site Proportion (P) Greater Than or Equal to User Specified Proportion (Form 2)";
      else if (formCode == 2)
        Vars_[1] = "Site Proportion (P) Equal to User Specified Proportion (2 Sided Alternative)";
      outputF.PrintLine(Vars_, WidthArray, fss, cOV, JustifyArray);
      Vars_[0] = "Alternative Hypothesis   ";
      if (formCode == 0)
        Vars_[1] = "Site Proportion (P) Greater Than the User Specified Proportion";
      else if (formCode == 1)
        Vars_[1] = "Site Proportion (P) Less Than the User Specified Proportion";
      else if (formCode == 2)
        Vars_[1] = "Site Proportion (P) Not Equal to User Specified Proportion";
      outputF.PrintLine(Vars_, WidthArray, fss, cOV, JustifyArray);
    }
  }
}
