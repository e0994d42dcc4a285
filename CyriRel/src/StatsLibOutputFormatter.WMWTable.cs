/*
 * Builds the printed report for a site-versus-background rank comparison. It has two parts: a
 * Wilcoxon-Mann-Whitney result table and a header block for the Gehan test that lists the user's
 * options. show_Mann_Whitney_Table first computes every statistic for the hypothesis form picked
 * by FormCode, using the HT and Calc helpers, and then prints the block matching that form.
 * menuHT_TS_WND_Gehan_Header reads precision, confidence coefficient, substantial difference and
 * form code from the VarValTable. Both methods write through IOutputFormatter.PrintLine, passing
 * parallel cell, width, style, color and alignment arrays of equal length on every call.
 */
using System;
using System.Drawing;
using ScoutLib;
namespace CyriRel
{
	public partial class StatsLibOutputFormatter
	{
		/// <summary>
		/// FormCode selects the null hypothesis: 0 is site &lt;= background, 1 is site &gt;=
		/// background, 2 is site &gt;= background + SubDiff, and 3 is two-sided equality. Any other
		/// code computes nothing, and only the title and one blank line are printed.
		/// </summary>
		private void show_Mann_Whitney_Table(int n, double[] aocdataArray, int m, double[] backdataArray, int FormCode, double ConfCoef, double SubDiff, IOutputFormatter outputF, VarValTable varValTable)
		{
			// Unboxing cast: the table entry has to hold a bool, or the cast throws.
			bool fullPrecision = (bool)varValTable[VAR.b_FULL_PRECISION];
			bool result = false;
			// Significance level shown in labels, e.g. ConfCoef 0.95 gives alpha 0.05, printed as
			// "0.050" with F3 and "0.05" with F2.
			double alpha = 1.0 - ConfCoef;
			// Statistics a form does not compute stay NaN; lowerCriticalValue and
			// upperCriticalValue are only set and printed by form 3, and largeTestValue is never
			// printed.
			double testValue = double.NaN;
			double criticalValue = double.NaN;
			double lowerCriticalValue = double.NaN;
			double upperCriticalValue = double.NaN;
			double wStat = double.NaN;
			double largeTestValue = double.NaN;
			double pValue = double.NaN;
			string conclusion = "";
			if (FormCode == 0)
			{
				wStat = HT.calc_Wilcoxon_Mann_Whitney_Table_Wstat(n, aocdataArray, m, backdataArray);
				testValue = HT.calc_Wilcoxon_Mann_Whitney_Table_Test_Value(n, aocdataArray, m, backdataArray);
				// Form 1 mirrors the table value to the upper tail by subtracting it from n*m,
				// e.g. n=5, m=6 and a table value of 7 give 30 - 7 = 23.
				criticalValue = (double)(n * m) - HT.calc_Wilcoxon_Mann_Whitney_Table_Critical_Value(n, m, 1.0 - ConfCoef);
				result = HT.do_Wilcoxon_Mann_Whitney_Form_1_Test(n, aocdataArray, m, backdataArray, ConfCoef);
				conclusion = HT.get_Form_1_String(result);
				largeTestValue = HT.calc_Wilcoxon_Mann_Whitney_Large_Test_Value_Form_1(n, aocdataArray, m, backdataArray);
				// Negating the large-sample statistic makes Normal_CDF return the upper-tail
				// probability, e.g. z = 1.645 gives about 0.05.
				pValue = Calc.Normal_CDF(-largeTestValue);
			}
			if (FormCode == 1)
			{
				wStat = HT.calc_Wilcoxon_Mann_Whitney_Table_Wstat(n, aocdataArray, m, backdataArray);
				testValue = HT.calc_Wilcoxon_Mann_Whitney_Table_Test_Value(n, aocdataArray, m, backdataArray);
				criticalValue = HT.calc_Wilcoxon_Mann_Whitney_Table_Critical_Value(n, m, 1.0 - ConfCoef);
				result = HT.do_Wilcoxon_Mann_Whitney_Form_2_Test(n, aocdataArray, m, backdataArray, ConfCoef);
				conclusion = HT.get_Form_2_String(result);
				largeTestValue = HT.calc_Wilcoxon_Mann_Whitney_Large_Test_Value_Form_2(n, aocdataArray, m, backdataArray);
				// Form 2 uses the lower tail, so the statistic is passed to Normal_CDF unnegated.
				pValue = Calc.Normal_CDF(largeTestValue);
			}
			if (FormCode == 2)
			{
				// The SubDiff overloads shift the comparison by the substantial difference; the
				// table critical value itself does not depend on SubDiff.
				wStat = HT.calc_Wilcoxon_Mann_Whitney_Table_Wstat(n, aocdataArray, m, backdataArray, SubDiff);
				testValue = HT.calc_Wilcoxon_Mann_Whitney_Table_Test_Value(n, aocdataArray, m, backdataArray, SubDiff);
				criticalValue = HT.calc_Wilcoxon_Mann_Whitney_Table_Critical_Value(n, m, 1.0 - ConfCoef);
				result = HT.do_Wilcoxon_Mann_Whitney_Form_2_Test(n, aocdataArray, m, backdataArray, SubDiff, ConfCoef);
				conclusion = HT.get_Form_2_String(result, SubDiff);
				largeTestValue = HT.calc_Wilcoxon_Mann_Whitney_Large_Test_Value_Form_2(n, aocdataArray, m, backdataArray, SubDiff);
				pValue = Calc.Normal_CDF(largeTestValue);
			}
			if (FormCode == 3)
			{
				wStat = HT.calc_Wilcoxon_Mann_Whitney_Table_Wstat(n, aocdataArray, m, backdataArray);
				testValue = HT.calc_Wilcoxon_Mann_Whitney_Table_Test_Value(n, aocdataArray, m, backdataArray);
				// The two-sided test looks up the table at half the significance level, e.g.
				// ConfCoef 0.95 gives 0.025.
				upperCriticalValue = HT.calc_Wilcoxon_Mann_Whitney_Table_Critical_Value(n, m, (1.0 - ConfCoef) / 2.0);
				// The mirrored bound n*m minus the table value is the other end of the acceptance
				// region.
				criticalValue = (double)(n * m) - upperCriticalValue;
				// Sorting the two bounds keeps lower <= upper whichever tail the table value falls
				// in, e.g. n*m = 30 and table value 8 give lower 8 and upper 22.
				lowerCriticalValue = ((upperCriticalValue < criticalValue) ? upperCriticalValue : criticalValue);
				upperCriticalValue = ((upperCriticalValue > criticalValue) ? upperCriticalValue : criticalValue);
				// The two-sided decision is made here rather than in HT: result is true when U
				// lies inside the inclusive range [lower, upper].
				result = (testValue >= lowerCriticalValue && testValue <= upperCriticalValue);
				conclusion = HT.get_Two_Sided_String(result);
				// The two-sided p-value combines the form 1 and form 2 large-sample statistics
				// instead of a single z value.
				pValue = HT.calc_Wilcoxon_Mann_Whitney_Large_P_Value_2_Sided(HT.calc_Wilcoxon_Mann_Whitney_Large_Test_Value_Form_1(n, aocdataArray, m, backdataArray), HT.calc_Wilcoxon_Mann_Whitney_Large_Test_Value_Form_2(n, aocdataArray, m, backdataArray));
			}
			// Single-cell line layout (one cell of width 7) for titles, hypotheses, blank lines
			// and conclusions; these arrays are reused and mutated by later steps.
			object[] lineCells = new object[1];
			int[] widthArray = new int[]
			{
				7
			};
			FontStyle[] lineStyles = new FontStyle[]
			{
				FontStyle.Bold
			};
			Color[] lineColors = new Color[]
			{
				Color.Black
			};
			char[] lineAlignments = new char[]
			{
				'c'
			};
			// Two-cell layout (label width 4, value width 1) for statistic rows; valueStyles stays
			// at its default of 0, FontStyle.Regular.
			object[] valueCells = new object[2];
			int[] valueWidths = new int[]
			{
				4,
				1
			};
			FontStyle[] valueStyles = new FontStyle[2];
			Color[] valueColors = new Color[]
			{
				Color.Black,
				Color.Black
			};
			char[] valueAlignments = new char[]
			{
				'r',
				'l'
			};
			lineCells[0] = "Wilcoxon-Mann-Whitney (WMW) Test";
			outputF.PrintLine(lineCells, widthArray, lineStyles, lineColors, lineAlignments);
			// The title above is centred; every single-cell line after it is left-aligned, because
			// the same alignment array is passed to each later call.
			lineAlignments[0] = 'l';
			lineCells[0] = "";
			lineStyles[0] = FontStyle.Bold;
			outputF.PrintLine(lineCells, widthArray, lineStyles, lineColors, lineAlignments);
			// Forms 0, 1 and 2 print the same rows and differ only in the H0 text and in which
			// statistics were computed above.
			if (FormCode == 0)
			{
				lineCells[0] = "H0: Mean/Median of Site or AOC <= Mean/Median of Background";
				outputF.PrintLine(lineCells, widthArray, lineStyles, lineColors, lineAlignments);
				lineCells[0] = "";
				outputF.PrintLine(lineCells, widthArray, lineStyles, lineColors, lineAlignments);
				valueCells[0] = "Site Rank Sum W-Stat";
				valueCells[1] = SForm.get_String(fullPrecision, wStat);
				outputF.PrintLine(valueCells, valueWidths, valueStyles, valueColors, valueAlignments);
				valueCells[0] = "WMW Test U-Stat";
				valueCells[1] = SForm.get_String(fullPrecision, testValue);
				outputF.PrintLine(valueCells, valueWidths, valueStyles, valueColors, valueAlignments);
				valueCells[0] = "WMW Critical Value (" + alpha.ToString("F3") + ")";
				valueCells[1] = " " + SForm.get_String(fullPrecision, criticalValue);
				outputF.PrintLine(valueCells, valueWidths, valueStyles, valueColors, valueAlignments);
				valueCells[0] = "Approximate P-Value";
				valueCells[1] = SForm.get_String(fullPrecision, pValue);
				outputF.PrintLine(valueCells, valueWidths, valueStyles, valueColors, valueAlignments);
				lineCells[0] = "";
				outputF.PrintLine(lineCells, widthArray, lineStyles, lineColors, lineAlignments);
				// Turning the shared color to blue here leaves the conclusion header and the
				// conclusion text both blue.
				lineColors[0] = Color.Blue;
				lineCells[0] = "Conclusion with Alpha = " + alpha.ToString("F2");
				outputF.PrintLine(lineCells, widthArray, lineStyles, lineColors, lineAlignments);
				lineCells[0] = "    " + conclusion;
				outputF.PrintLine(lineCells, widthArray, lineStyles, lineColors, lineAlignments);
			}
			if (FormCode == 1)
			{
				lineCells[0] = "H0: Mean/Median of Site or AOC  >= Mean/Median of Background";
				outputF.PrintLine(lineCells, widthArray, lineStyles, lineColors, lineAlignments);
				lineCells[0] = "";
				outputF.PrintLine(lineCells, widthArray, lineStyles, lineColors, lineAlignments);
				valueCells[0] = "Site Rank Sum W-Stat";
				valueCells[1] = SForm.get_String(fullPrecision, wStat);
				outputF.PrintLine(valueCells, valueWidths, valueStyles, valueColors, valueAlignments);
				valueCells[0] = "WMW Test U-Stat";
				valueCells[1] = SForm.get_String(fullPrecision, testValue);
				outputF.PrintLine(valueCells, valueWidths, valueStyles, valueColors, valueAlignments);
				valueCells[0] = "WMW Critical Value (" + alpha.ToString("F3") + ")";
				valueCells[1] = " " + SForm.get_String(fullPrecision, criticalValue);
				outputF.PrintLine(valueCells, valueWidths, valueStyles, valueColors, valueAlignments);
				valueCells[0] = "Approximate P-Value";
				valueCells[1] = SForm.get_String(fullPrecision, pValue);
				outputF.PrintLine(valueCells, valueWidths, valueStyles, valueColors, valueAlignments);
				lineCells[0] = "";
				outputF.PrintLine(lineCells, widthArray, lineStyles, lineColors, lineAlignments);
				lineColors[0] = Color.Blue;
				lineCells[0] = "Conclusion with Alpha = " + alpha.ToString("F2");
				outputF.PrintLine(lineCells, widthArray, lineStyles, lineColors, lineAlignments);
				lineCells[0] = "    " + conclusion;
				outputF.PrintLine(lineCells, widthArray, lineStyles, lineColors, lineAlignments);
			}
			if (FormCode == 2)
			{
				// The formatted SubDiff is trimmed of surrounding whitespace before it is appended
				// to the hypothesis text.
				lineCells[0] = "H0: Mean/Median of Site or AOC >= Mean/Median of Background + " + SForm.get_String(fullPrecision, SubDiff).Trim();
				outputF.PrintLine(lineCells, widthArray, lineStyles, lineColors, lineAlignments);
				lineCells[0] = "";
				outputF.PrintLine(lineCells, widthArray, lineStyles, lineColors, lineAlignments);
				valueCells[0] = "Site Rank Sum W-Stat";
				valueCells[1] = SForm.get_String(fullPrecision, wStat);
				outputF.PrintLine(valueCells, valueWidths, valueStyles, valueColors, valueAlignments);
				valueCells[0] = "WMW Test U-Stat";
				valueCells[1] = SForm.get_String(fullPrecision, testValue);
				outputF.PrintLine(valueCells, valueWidths, valueStyles, valueColors, valueAlignments);
				valueCells[0] = "WMW Critical Value (" + alpha.ToString("F3") + ")";
				valueCells[1] = " " + SForm.get_String(fullPrecision, criticalValue);
				outputF.PrintLine(valueCells, valueWidths, valueStyles, valueColors, valueAlignments);
				valueCells[0] = "Approximate P-Value";
				valueCells[1] = SForm.get_String(fullPrecision, pValue);
				outputF.PrintLine(valueCells, valueWidths, valueStyles, valueColors, valueAlignments);
				lineCells[0] = "";
				outputF.PrintLine(lineCells, widthArray, lineStyles, lineColors, lineAlignments);
				lineColors[0] = Color.Blue;
				lineCells[0] = "Conclusion with Alpha = " + alpha.ToString("F2");
				outputF.PrintLine(lineCells, widthArray, lineStyles, lineColors, lineAlignments);
				lineCells[0] = "    " + conclusion;
				outputF.PrintLine(lineCells, widthArray, lineStyles, lineColors, lineAlignments);
			}
			if (FormCode == 3)
			{
				// Form 3 prints an extra blank line before its hypothesis and another after its
				// conclusion.
				lineCells[0] = "";
				lineStyles[0] = FontStyle.Bold;
				outputF.PrintLine(lineCells, widthArray, lineStyles, lineColors, lineAlignments);
				lineCells[0] = "H0: Mean/Median of Site or AOC = Mean/Median of Background";
				outputF.PrintLine(lineCells, widthArray, lineStyles, lineColors, lineAlignments);
				lineCells[0] = "";
				outputF.PrintLine(lineCells, widthArray, lineStyles, lineColors, lineAlignments);
				valueCells[0] = "Site Rank Sum W-Stat";
				valueCells[1] = SForm.get_String(fullPrecision, wStat);
				outputF.PrintLine(valueCells, valueWidths, valueStyles, valueColors, valueAlignments);
				valueCells[0] = "WMW Test U-Stat";
				valueCells[1] = SForm.get_String(fullPrecision, testValue);
				outputF.PrintLine(valueCells, valueWidths, valueStyles, valueColors, valueAlignments);
				// Halving alpha labels the lower bound, e.g. ConfCoef 0.95 gives "0.025".
				alpha /= 2.0;
				valueCells[0] = "Lower Critical Value (" + alpha.ToString("F3") + ")";
				valueCells[1] = " " + SForm.get_String(fullPrecision, lowerCriticalValue);
				outputF.PrintLine(valueCells, valueWidths, valueStyles, valueColors, valueAlignments);
				// The upper bound is labelled with the complement of the half level, e.g. 0.975.
				alpha = 1.0 - alpha;
				valueCells[0] = "Upper Critical Value (" + alpha.ToString("F3") + ")";
				valueCells[1] = SForm.get_String(fullPrecision, upperCriticalValue);
				outputF.PrintLine(valueCells, valueWidths, valueStyles, valueColors, valueAlignments);
				valueCells[0] = "Approximate P-Value";
				valueCells[1] = SForm.get_String(fullPrecision, pValue);
				outputF.PrintLine(valueCells, valueWidths, valueStyles, valueColors, valueAlignments);
				lineCells[0] = "";
				outputF.PrintLine(lineCells, widthArray, lineStyles, lineColors, lineAlignments);
				// Restoring alpha is required, or the conclusion line would show 0.975 instead of
				// 0.05.
				alpha = 1.0 - ConfCoef;
				lineColors[0] = Color.Blue;
				lineCells[0] = "Conclusion with Alpha = " + alpha.ToString("F2");
				outputF.PrintLine(lineCells, widthArray, lineStyles, lineColors, lineAlignments);
				lineCells[0] = "    " + conclusion;
				outputF.PrintLine(lineCells, widthArray, lineStyles, lineColors, lineAlignments);
				lineCells[0] = "";
				outputF.PrintLine(lineCells, widthArray, lineStyles, lineColors, lineAlignments);
			}
		}
		/// <summary>
		/// Prints the Gehan header as two-column label/value rows, with labels right-aligned in
		/// width 3 and values left-aligned in width 9. All values are read from varValTable, so the
		/// entries named here have to be present and of the cast types.
		/// </summary>
		public void menuHT_TS_WND_Gehan_Header(string fileName, IOutputFormatter outputF, VarValTable varValTable)
		{
			object[] cells = new object[2];
			int[] widthArray = new int[]
			{
				3,
				9
			};
			FontStyle[] boldStyles = new FontStyle[]
			{
				FontStyle.Bold,
				FontStyle.Bold
			};
			FontStyle[] plainStyles = new FontStyle[2];
			Color[] brownColors = new Color[]
			{
				Color.Brown,
				Color.Brown
			};
			Color[] blackColors = new Color[]
			{
				Color.Black,
				Color.Black
			};
			char[] alignments = new char[]
			{
				'r',
				'l'
			};
			// Bold brown title in the value column, with an empty label cell.
			cells[0] = "";
			cells[1] = "Gehan Site vs Background Comparison Hypothesis Test for Data Sets with Non-Detects";
			outputF.PrintLine(cells, widthArray, boldStyles, brownColors, alignments);
			cells[0] = "User Selected Options";
			cells[1] = "";
			outputF.PrintLine(cells, widthArray, boldStyles, blackColors, alignments);
			cells[0] = "From File   ";
			cells[1] = fileName;
			outputF.PrintLine(cells, widthArray, plainStyles, blackColors, alignments);
			cells[0] = "Full Precision   ";
			// Shows ON or OFF from the boxed bool precision flag.
			cells[1] = ((bool)varValTable[VAR.b_FULL_PRECISION]) ? "ON" : "OFF";
			outputF.PrintLine(cells, widthArray, plainStyles, blackColors, alignments);
			double confidence = (double)varValTable[VAR.d_HT_TS_WND_Gehan_CC];
			// The confidence text has a percent sign appended, and leading spaces are stripped
			// before printing.
			string text = SForm.get_Confidence_Coefficient_String(confidence) + "%";
			char[] trimChars = new char[]
			{
				' '
			};
			cells[0] = "Confidence Coefficient   ";
			cells[1] = text.TrimStart(trimChars);
			outputF.PrintLine(cells, widthArray, plainStyles, blackColors, alignments);
			double subDiff = (double)varValTable[VAR.d_HT_TS_WND_Gehan_SUBDIFF];
			cells[0] = "Substantial Difference   ";
			// The substantial difference is always shown with three decimals, whatever the
			// precision setting.
			cells[1] = subDiff.ToString("F3");
			outputF.PrintLine(cells, widthArray, plainStyles, blackColors, alignments);
			// Form codes 0 through 3 each pick the text for the null hypothesis and for the
			// matching alternative hypothesis, in the same order as the FormCode cases of the WMW
			// table.
			int formCode = (int)varValTable[VAR.i_HT_TS_WND_Gehan_FORM_CODE];
			cells[0] = "Selected Null Hypothesis   ";
			if (formCode == 0)
			{
				cells[1] = "Site or AOC Mean/Median Less Than or Equal to Background Mean/Median (Form 1)";
			}
			else
			{
				if (formCode == 1)
				{
					cells[1] = "Site or AOC Mean/Median Greater Than or Equal to Background Mean/Median (Form 2)";
				}
				else
				{
					if (formCode == 2)
					{
						cells[1] = "Site or AOC Mean/Median Greater Than or Equal to Background Mean/Median plus a Substantial Difference, S (Form 2)";
					}
					else
					{
						if (formCode == 3)
						{
							cells[1] = "Site or AOC Mean/Median Equal to Background Mean/Median (Two Sided Alternative)";
						}
					}
				}
			}
			outputF.PrintLine(cells, widthArray, plainStyles, blackColors, alignments);
			cells[0] = "Alternative Hypothesis   ";
			if (formCode == 0)
			{
				cells[1] = "Site or AOC Mean/Median Greater Than Background Mean/Median";
			}
			else
			{
				if (formCode == 1)
				{
					cells[1] = "Site or AOC Mean/Median Less Than Background Mean/Median";
				}
				else
				{
					if (formCode == 2)
					{
						cells[1] = "Site or AOC Mean/Median Less Than Background Mean/Median plus a Substantial Difference, S";
					}
					else
					{
						if (formCode == 3)
						{
							cells[1] = "Site or AOC Mean/Median Not Equal to Background Mean/Median";
						}
					}
				}
			}
			outputF.PrintLine(cells, widthArray, plainStyles, blackColors, alignments);
			// An empty brown heading ends the header block.
			outputF.PrintHeading("", 12, Color.Brown);
		}
	}
}
