/*
 * Concrete options dialogs, each choosing by its GUITYPE the VarValTable keys of one job family
 * and stacking rows with the ConfLevelBaseForm helpers. Every constructor runs the base
 * constructor first, then a switch whose cases differ only in the keys they pass. A GUITYPE that a
 * dialog does not list throws with UNKNOWN_GUITYPE. The order of the Add calls is the
 * top-to-bottom order of the rows, because each helper places its row at the base's running top.
 * Nothing here reads or writes the table after construction: the base OK handler runs the checks
 * these rows registered and only then stores the keys.
 */
using System;

namespace CyriRel
{
	/// <summary>
	/// Goodness-of-fit options for the gamma cases: the confidence level, Anderson-Darling or
	/// Kolmogorov-Smirnov, individual or group graphs, regression lines and the display colours.
	/// It is the gamma counterpart of ConfLevel_SWForm.
	/// </summary>
	public class ConfLevel_ADForm : ConfLevelBaseForm
	{
		/// <summary>
		/// The six gamma cases share one layout; each case passes its own five keys in the
		/// parameter order of AddRows, so swapping two arguments would bind a row's texts to the
		/// wrong key.
		/// </summary>
		public ConfLevel_ADForm(VarValTable varValTable, GUITYPE guiType)
			: base(varValTable, guiType, "Goodness-of-Fit (Gamma)")
		{
			switch (guiType)
			{
				case GUITYPE.GOF_FULL_Gamma:
					AddRows(VAR.d_GOF_FULL_GAMMA_CC, VAR.b_GOF_FULL_GAMMA_AD_TEST, VAR.b_GOF_FULL_GAMMA_REGRESS_LINE, VAR.b_GOF_FULL_GAMMA_GRP_FLAG, VAR.b_GOF_FULL_GAMMA_BW_FLAG);
					break;
				case GUITYPE.GOF_WND_Gamma:
					AddRows(VAR.d_GOF_WND_GAMMA_CC, VAR.b_GOF_WND_GAMMA_AD_TEST, VAR.b_GOF_WND_GAMMA_REGRESS_LINE, VAR.b_GOF_WND_GAMMA_GRP_FLAG, VAR.b_GOF_WND_GAMMA_BW_FLAG);
					break;
				case GUITYPE.GOF_WND_NROS_Gamma:
					AddRows(VAR.d_GOF_WND_NROS_GAMMA_CC, VAR.b_GOF_WND_NROS_GAMMA_AD_TEST, VAR.b_GOF_WND_NROS_GAMMA_REGRESS_LINE, VAR.b_GOF_WND_NROS_GAMMA_GRP_FLAG, VAR.b_GOF_WND_NROS_GAMMA_BW_FLAG);
					break;
				case GUITYPE.GOF_WND_GROS_Gamma:
					AddRows(VAR.d_GOF_WND_GROS_GAMMA_CC, VAR.b_GOF_WND_GROS_GAMMA_AD_TEST, VAR.b_GOF_WND_GROS_GAMMA_REGRESS_LINE, VAR.b_GOF_WND_GROS_GAMMA_GRP_FLAG, VAR.b_GOF_WND_GROS_GAMMA_BW_FLAG);
					break;
				case GUITYPE.GOF_WND_LROS_Gamma:
					AddRows(VAR.d_GOF_WND_LROS_GAMMA_CC, VAR.b_GOF_WND_LROS_GAMMA_AD_TEST, VAR.b_GOF_WND_LROS_GAMMA_REGRESS_LINE, VAR.b_GOF_WND_LROS_GAMMA_GRP_FLAG, VAR.b_GOF_WND_LROS_GAMMA_BW_FLAG);
					break;
				case GUITYPE.GOF_WND_DL2_Gamma:
					AddRows(VAR.d_GOF_WND_DL2_GAMMA_CC, VAR.b_GOF_WND_DL2_GAMMA_AD_TEST, VAR.b_GOF_WND_DL2_GAMMA_REGRESS_LINE, VAR.b_GOF_WND_DL2_GAMMA_GRP_FLAG, VAR.b_GOF_WND_DL2_GAMMA_BW_FLAG);
					break;
				// Any other GUITYPE ends construction with an exception, after the base
				// constructor has already built the OK and Cancel buttons.
				default:
					throw new Exception(UNKNOWN_GUITYPE);
			}
		}

		/// <summary>
		/// Rows appear in call order: the 90/95/99 % choice, then four radio pairs. In each flag
		/// the first text is the false button, so a stored AD_TEST of true checks Anderson-Darling
		/// and false checks Kolmogorov-Smirnov. A stored value that is not a bool matches neither
		/// and falls back to the first, false, button.
		/// </summary>
		private void AddRows(VAR cc, VAR adTest, VAR regressLine, VAR groupFlag, VAR bwFlag)
		{
			// A stored level of 0.92 matches none of 0.90, 0.95 and 0.99, so 95 % is checked and
			// OK writes 0.95 back over it.
			AddConfLevelChoice(cc);
			AddFlag(adTest, "Method", "Kolmogorov-Smirnov", "Anderson-Darling");
			AddFlag(regressLine, "Display Regression Lines", "Do Not Display", "Display Regression Lines");
			AddFlag(groupFlag, "Graphs by Group", "Individual Graphs", "Group Graphs");
			AddFlag(bwFlag, "Graphical Display Options", "Color Gradient", "For Export (BW Printers)");
		}
	}

	/// <summary>
	/// Confidence level of the goodness-of-fit statistics, for full data or data with
	/// non-detects.
	/// </summary>
	public class GOF_ConfLevelForm : ConfLevelBaseForm
	{
		/// <summary>
		/// A single radio choice, so OK never shows an error here; the FULL and WND cases differ
		/// only in the key they write.
		/// </summary>
		public GOF_ConfLevelForm(VarValTable varValTable, GUITYPE guiType)
			: base(varValTable, guiType, "Goodness-of-Fit Statistics")
		{
			switch (guiType)
			{
				case GUITYPE.GOF_STATS_FULL:
					AddConfLevelChoice(VAR.d_GOF_STATS_FULL_CC);
					break;
				case GUITYPE.GOF_STATS_WND:
					AddConfLevelChoice(VAR.d_GOF_STATS_WND_CC);
					break;
				default:
					throw new Exception(UNKNOWN_GUITYPE);
			}
		}
	}

	/// <summary>
	/// Confidence level of the normal UCL.
	/// </summary>
	public class ConfLevelForm : ConfLevelBaseForm
	{
		/// <summary>
		/// A single text row: OK accepts 0.5 &lt; value &lt; 1.0, so 0.95 passes, while 0.5 is
		/// marked "Confidence Level must be greater than 0.50" and 1 is marked "Confidence Level
		/// must be less than 1.00".
		/// </summary>
		public ConfLevelForm(VarValTable varValTable, GUITYPE guiType)
			: base(varValTable, guiType, "UCL Options")
		{
			switch (guiType)
			{
				case GUITYPE.UCL_FULL_Normal:
					AddConfLevel(VAR.d_UCL_FULL_NORMAL_CC);
					break;
				default:
					throw new Exception(UNKNOWN_GUITYPE);
			}
		}
	}

	/// <summary>
	/// Confidence level and number of bootstrap operations of the UCLs.
	/// </summary>
	public class ConfLevel_NBootForm : ConfLevelBaseForm
	{
		public ConfLevel_NBootForm(VarValTable varValTable, GUITYPE guiType)
			: base(varValTable, guiType, "UCL Options")
		{
			// Each UCL case maps to its own confidence and bootstrap pair. Both are text rows, so
			// a bad entry in either keeps the dialog open and neither key is stored.
			switch (guiType)
			{
				case GUITYPE.UCL_FULL_Gamma:			AddRows(VAR.d_UCL_FULL_GAMMA_CC, VAR.i_UCL_FULL_GAMMA_NBOOT); break;
				case GUITYPE.UCL_FULL_Lognormal:		AddRows(VAR.d_UCL_FULL_LOG_CC, VAR.i_UCL_FULL_LOG_NBOOT); break;
				case GUITYPE.UCL_FULL_NonParametric:	AddRows(VAR.d_UCL_FULL_NP_CC, VAR.i_UCL_FULL_NP_NBOOT); break;
				case GUITYPE.UCL_FULL_All:				AddRows(VAR.d_UCL_FULL_ALL_CC, VAR.i_UCL_FULL_ALL_NBOOT); break;
				case GUITYPE.UCL_WND_Normal:			AddRows(VAR.d_UCL_WND_NORMAL_CC, VAR.i_UCL_WND_NORMAL_NBOOT); break;
				case GUITYPE.UCL_WND_Gamma:				AddRows(VAR.d_UCL_WND_GAMMA_CC, VAR.i_UCL_WND_GAMMA_NBOOT); break;
				case GUITYPE.UCL_WND_Lognormal:			AddRows(VAR.d_UCL_WND_LOG_CC, VAR.i_UCL_WND_LOG_NBOOT); break;
				case GUITYPE.UCL_WND_NonParametric:		AddRows(VAR.d_UCL_WND_NP_CC, VAR.i_UCL_WND_NP_NBOOT); break;
				case GUITYPE.UCL_WND_All:				AddRows(VAR.d_UCL_WND_ALL_CC, VAR.i_UCL_WND_ALL_NBOOT); break;
				default:
					throw new Exception(UNKNOWN_GUITYPE);
			}
		}

		/// <summary>
		/// The bootstrap count must be a whole number of at least 100: 99 is marked "Number of
		/// Bootstrap Operations must be at least 100", and "100.0" fails to parse because integer
		/// parsing allows no decimal point.
		/// </summary>
		private void AddRows(VAR cc, VAR nboot)
		{
			AddConfLevel(cc);
			AddNBoot(nboot);
		}
	}

	/// <summary>
	/// Confidence level, coverage and number of future values K of the background statistics.
	/// </summary>
	public class ConfLevel_Cover_KForm : ConfLevelBaseForm
	{
		public ConfLevel_Cover_KForm(VarValTable varValTable, GUITYPE guiType)
			: base(varValTable, guiType, "Background Statistics Options")
		{
			switch (guiType)
			{
				case GUITYPE.BS_FULL_Normal:		AddRows(VAR.d_BS_FULL_NORMAL_CC, VAR.d_BS_FULL_NORMAL_COVERAGE, VAR.i_BS_FULL_NORMAL_K); break;
				case GUITYPE.BS_WND_Normal:			AddRows(VAR.d_BS_WND_NORMAL_CC, VAR.d_BS_WND_NORMAL_COVERAGE, VAR.i_BS_WND_NORMAL_K); break;
				case GUITYPE.BS_WND_Gamma:			AddRows(VAR.d_BS_WND_GAMMA_CC, VAR.d_BS_WND_GAMMA_COVERAGE, VAR.i_BS_WND_GAMMA_K); break;
				case GUITYPE.BS_WND_NonParametric:	AddRows(VAR.d_BS_WND_NP_CC, VAR.d_BS_WND_NP_COVERAGE, VAR.i_BS_WND_NP_K); break;
				default:
					throw new Exception(UNKNOWN_GUITYPE);
			}
		}

		/// <summary>
		/// Coverage has the same open range as the confidence level, so 0.90 passes and 0.5 is
		/// rejected. K must be an integer of at least 1, so 0 is marked and blocks OK.
		/// </summary>
		private void AddRows(VAR cc, VAR coverage, VAR k)
		{
			AddConfLevel(cc);
			AddCoverage(coverage);
			AddK(k);
		}
	}

	/// <summary>
	/// Confidence level, coverage, K and number of bootstrap operations of the background
	/// statistics.
	/// </summary>
	public class ConfLevel_Cover_K_NbootForm : ConfLevelBaseForm
	{
		public ConfLevel_Cover_K_NbootForm(VarValTable varValTable, GUITYPE guiType)
			: base(varValTable, guiType, "Background Statistics Options")
		{
			switch (guiType)
			{
				case GUITYPE.BS_FULL_Gamma:		AddRows(VAR.d_BS_FULL_GAMMA_CC, VAR.d_BS_FULL_GAMMA_COVERAGE, VAR.i_BS_FULL_GAMMA_K, VAR.i_BS_FULL_GAMMA_NBOOT); break;
				case GUITYPE.BS_FULL_Lognormal:	AddRows(VAR.d_BS_FULL_LOG_CC, VAR.d_BS_FULL_LOG_COVERAGE, VAR.i_BS_FULL_LOG_K, VAR.i_BS_FULL_LOG_NBOOT); break;
				case GUITYPE.BS_FULL_All:		AddRows(VAR.d_BS_FULL_ALL_CC, VAR.d_BS_FULL_ALL_COVERAGE, VAR.i_BS_FULL_ALL_K, VAR.i_BS_FULL_ALL_NBOOT); break;
				case GUITYPE.BS_WND_Lognormal:	AddRows(VAR.d_BS_WND_LOG_CC, VAR.d_BS_WND_LOG_COVERAGE, VAR.i_BS_WND_LOG_K, VAR.i_BS_WND_LOG_NBOOT); break;
				case GUITYPE.BS_WND_All:		AddRows(VAR.d_BS_WND_ALL_CC, VAR.d_BS_WND_ALL_COVERAGE, VAR.i_BS_WND_ALL_K, VAR.i_BS_WND_ALL_NBOOT); break;
				default:
					throw new Exception(UNKNOWN_GUITYPE);
			}
		}

		/// <summary>
		/// The same three rows as ConfLevel_Cover_KForm, with the bootstrap count added below them.
		/// </summary>
		private void AddRows(VAR cc, VAR coverage, VAR k, VAR nboot)
		{
			AddConfLevel(cc);
			AddCoverage(coverage);
			AddK(k);
			AddNBoot(nboot);
		}
	}

	/// <summary>
	/// Confidence level, coverage and number of bootstrap operations of the nonparametric
	/// background statistics.
	/// </summary>
	public class ConfLevel_Cover_NbootForm : ConfLevelBaseForm
	{
		public ConfLevel_Cover_NbootForm(VarValTable varValTable, GUITYPE guiType)
			: base(varValTable, guiType, "Background Statistics Options")
		{
			switch (guiType)
			{
				// The nonparametric FULL case has no K row, unlike the WND nonparametric case,
				// which ConfLevel_Cover_KForm builds.
				case GUITYPE.BS_FULL_NonParametric:
					AddConfLevel(VAR.d_BS_FULL_NP_CC);
					AddCoverage(VAR.d_BS_FULL_NP_COVERAGE);
					AddNBoot(VAR.i_BS_FULL_NP_NBOOT);
					break;
				default:
					throw new Exception(UNKNOWN_GUITYPE);
			}
		}
	}

	/// <summary>
	/// Single-sample proportion test: confidence level, proportion, action level and the null
	/// hypothesis form (codes 0 to 2).
	/// </summary>
	public class ConfLevel_Action_Proportion_Form : ConfLevelBaseForm
	{
		public ConfLevel_Action_Proportion_Form(VarValTable varValTable, GUITYPE guiType)
			: base(varValTable, guiType, "Single Sample Proportion Test Options")
		{
			switch (guiType)
			{
				case GUITYPE.HT_SS_FULL_Proportion:
					AddRows(VAR.d_HT_SS_FULL_PROP_CC, VAR.d_HT_SS_FULL_PROP_PROPORTION, VAR.d_HT_SS_FULL_PROP_COMPLIMIT, VAR.i_HT_SS_FULL_PROP_FORM_CODE);
					break;
				case GUITYPE.HT_SS_WND_Proportion:
					AddRows(VAR.d_HT_SS_WND_PROP_CC, VAR.d_HT_SS_WND_PROP_PROPORTION, VAR.d_HT_SS_WND_PROP_COMPLIMIT, VAR.i_HT_SS_WND_PROP_FORM_CODE);
					break;
				default:
					throw new Exception(UNKNOWN_GUITYPE);
			}
		}

		private void AddRows(VAR cc, VAR proportion, VAR actionLevel, VAR formCode)
		{
			AddConfLevel(cc);
			// The proportion range is open at 0 and closed at 1: 0 is marked "Specified Proportion
			// must be greater than 0.00", 1 passes, and 1.2 is marked "Specified Proportion must
			// be less than or equal to 1.00".
			AddDouble(proportion, "Specified Proportion", 0.0, false, 1.0, true);
			// The action level may be zero but not negative: -1 is marked "Action Level cannot be
			// negative".
			AddActionLevel(actionLevel);
			// The codes here run 0 to 2, and 2 is the two-sided test, whereas AddSingleSampleRows
			// uses 2 for Form 2 with S and 3 for two-sided. A stored code outside 0 to 2 shows
			// Form 1. The stored value is matched with Equals on boxed ints, so a code held as any
			// other numeric type also falls back to Form 1.
			AddChoice(formCode, "Select Null Hypothesis Form", new object[] { 0, 1, 2 }, new string[] {
				"Site Proportion <= Specified Proportion (Form 1)",
				"Site Proportion >= Specified Proportion (Form 2)",
				"Site Proportion = Specified Proportion (2 Sided Alternative)" }, 0);
		}
	}

	/// <summary>
	/// Sign test: confidence level, substantial difference, action level and the null
	/// hypothesis form.
	/// </summary>
	public class ConfLevel_Action_SubDiff_Form : ConfLevelBaseForm
	{
		public ConfLevel_Action_SubDiff_Form(VarValTable varValTable, GUITYPE guiType)
			: base(varValTable, guiType, "Single Sample Sign Test Options")
		{
			switch (guiType)
			{
				case GUITYPE.HT_SS_FULL_Sign:
					// The statistic name fills the radio texts, as in "Median <= Action Level
					// (Form 1)". Rows run confidence level, S, action level, then the four forms.
					AddSingleSampleRows(VAR.d_HT_SS_FULL_SIGN_CC, VAR.d_HT_SS_FULL_SIGN_SUBDIFF, VAR.d_HT_SS_FULL_SIGN_COMPLIMIT, VAR.i_HT_SS_FULL_SIGN_FORM_CODE, "Median");
					break;
				case GUITYPE.HT_SS_WND_Sign:
					AddSingleSampleRows(VAR.d_HT_SS_WND_SIGN_CC, VAR.d_HT_SS_WND_SIGN_SUBDIFF, VAR.d_HT_SS_WND_SIGN_COMPLIMIT, VAR.i_HT_SS_WND_SIGN_FORM_CODE, "Median");
					break;
				default:
					throw new Exception(UNKNOWN_GUITYPE);
			}
		}
	}

	/// <summary>
	/// Wilcoxon signed rank test: confidence level, substantial difference, action level and
	/// the null hypothesis form.
	/// </summary>
	public class ConfLevel_SubDiff_CompLimit_WSR_Form : ConfLevelBaseForm
	{
		public ConfLevel_SubDiff_CompLimit_WSR_Form(VarValTable varValTable, GUITYPE guiType)
			: base(varValTable, guiType, "Single Sample Wilcoxon Signed Rank Test Options")
		{
			switch (guiType)
			{
				case GUITYPE.HT_SS_FULL_WSR:
					// The same rows as the sign test, with "Mean/Median" in the form texts, such
					// as "Mean/Median >= Action Level + S (Form 2)".
					AddSingleSampleRows(VAR.d_HT_SS_FULL_WSR_CC, VAR.d_HT_SS_FULL_WSR_SUBDIFF, VAR.d_HT_SS_FULL_WSR_COMPLIMIT, VAR.i_HT_SS_FULL_WSR_FORM_CODE, "Mean/Median");
					break;
				case GUITYPE.HT_SS_WND_WSR:
					AddSingleSampleRows(VAR.d_HT_SS_WND_WSR_CC, VAR.d_HT_SS_WND_WSR_SUBDIFF, VAR.d_HT_SS_WND_WSR_COMPLIMIT, VAR.i_HT_SS_WND_WSR_FORM_CODE, "Mean/Median");
					break;
				default:
					throw new Exception(UNKNOWN_GUITYPE);
			}
		}
	}

	/// <summary>
	/// Percentile test: confidence level, percentile, substantial difference, action level and
	/// the null hypothesis form.
	/// </summary>
	public class ConfLevel_Percentile_SubDiff_CompLimit_Form : ConfLevelBaseForm
	{
		public ConfLevel_Percentile_SubDiff_CompLimit_Form(VarValTable varValTable, GUITYPE guiType)
			: base(varValTable, guiType, "Single Sample Percentile Test Options")
		{
			switch (guiType)
			{
				case GUITYPE.HT_SS_FULL_Percentile:
					// The percentile row is added before AddSingleSampleRows, so it sits above the
					// confidence level. Its range is open at both ends: 0.5 passes, while 0 and 1
					// are both rejected.
					AddDouble(VAR.d_HT_SS_FULL_PERC_PERCENTILE, "Percentile", 0.0, false, 1.0, false);
					AddSingleSampleRows(VAR.d_HT_SS_FULL_PERC_CC, VAR.d_HT_SS_FULL_PERC_SUBDIFF, VAR.d_HT_SS_FULL_PERC_COMPLIMIT, VAR.i_HT_SS_FULL_PERC_FORM_CODE, "Percentile");
					break;
				case GUITYPE.HT_SS_WND_Percentile:
					AddDouble(VAR.d_HT_SS_WND_PERC_PERCENTILE, "Percentile", 0.0, false, 1.0, false);
					AddSingleSampleRows(VAR.d_HT_SS_WND_PERC_CC, VAR.d_HT_SS_WND_PERC_SUBDIFF, VAR.d_HT_SS_WND_PERC_COMPLIMIT, VAR.i_HT_SS_WND_PERC_FORM_CODE, "Percentile");
					break;
				default:
					throw new Exception(UNKNOWN_GUITYPE);
			}
		}
	}

	/// <summary>
	/// Two-sample tests: confidence level, substantial difference and the null hypothesis form.
	/// The WND slippage test reads its confidence level only.
	/// </summary>
	public class ConfLevel_SubDiffForm : ConfLevelBaseForm
	{
		public ConfLevel_SubDiffForm(VarValTable varValTable, GUITYPE guiType)
			: base(varValTable, guiType, "Two Sample Test Options")
		{
			// Five cases: four get the Site/Background rows, and the WND slippage case gets a
			// single text row.
			switch (guiType)
			{
				case GUITYPE.HT_TS_FULL_t_Test:
					AddTwoSampleRows(VAR.d_HT_TS_FULL_T_TEST_CC, VAR.d_HT_TS_FULL_T_TEST_SUBDIFF, VAR.i_HT_TS_FULL_T_TEST_FORM_CODE);
					break;
				case GUITYPE.HT_TS_FULL_WilcoxonMannWhitney:
					AddTwoSampleRows(VAR.d_HT_TS_FULL_WMW_CC, VAR.d_HT_TS_FULL_WMW_SUBDIFF, VAR.i_HT_TS_FULL_WMW_FORM_CODE);
					break;
				case GUITYPE.HT_TS_WND_WilcoxonMannWhitney:
					AddTwoSampleRows(VAR.d_HT_TS_WND_WMW_CC, VAR.d_HT_TS_WND_WMW_SUBDIFF, VAR.i_HT_TS_WND_WMW_FORM_CODE);
					break;
				case GUITYPE.HT_TS_WND_Gehan:
					AddTwoSampleRows(VAR.d_HT_TS_WND_Gehan_CC, VAR.d_HT_TS_WND_Gehan_SUBDIFF, VAR.i_HT_TS_WND_Gehan_FORM_CODE);
					break;
				case GUITYPE.HT_TS_WND_Slippage:
					// The dialog then holds one row and the buttons, and OnLoad still keeps its
					// minimum width of 336.
					AddConfLevel(VAR.d_HT_TS_WND_SLIPPAGE_CC);
					break;
				default:
					throw new Exception(UNKNOWN_GUITYPE);
			}
		}
	}

	/// <summary>
	/// Slippage test on full data: confidence level, epsilon and 1 - beta.
	/// </summary>
	public class ConfLevel_Epsilon_BetaForm : ConfLevelBaseForm
	{
		public ConfLevel_Epsilon_BetaForm(VarValTable varValTable, GUITYPE guiType)
			: base(varValTable, guiType, "Slippage Test Options")
		{
			switch (guiType)
			{
				case GUITYPE.HT_TS_FULL_Slippage:
					AddConfLevel(VAR.d_HT_TS_FULL_SLIPPAGE_CC);
					// Epsilon and 1 - Beta each lie strictly between 0 and 1. When both are out of
					// range, both boxes are marked at once, because OK runs every check before it
					// decides.
					AddDouble(VAR.d_HT_TS_FULL_SLIPPAGE_EPS, "Epsilon", 0.0, false, 1.0, false);
					AddDouble(VAR.d_HT_TS_FULL_SLIPPAGE_BETA, "1 - Beta", 0.0, false, 1.0, false);
					break;
				default:
					throw new Exception(UNKNOWN_GUITYPE);
			}
		}
	}

	/// <summary>
	/// Quantile test: confidence level, substantial difference and the null hypothesis form.
	/// </summary>
	public class ConfLevel_Quantile_Form : ConfLevelBaseForm
	{
		public ConfLevel_Quantile_Form(VarValTable varValTable, GUITYPE guiType)
			: base(varValTable, guiType, "Quantile Test Options")
		{
			switch (guiType)
			{
				case GUITYPE.HT_TS_FULL_Quantile:
					// The FULL and WND quantile cases differ only in keys; the form texts compare
					// Site with Background.
					AddTwoSampleRows(VAR.d_HT_TS_FULL_QUANTILE_CC, VAR.d_HT_TS_FULL_QUANTILE_SUBDIFF, VAR.i_HT_TS_FULL_QUANTILE_FORM_CODE);
					break;
				case GUITYPE.HT_TS_WND_Quantile:
					AddTwoSampleRows(VAR.d_HT_TS_WND_QUANTILE_CC, VAR.d_HT_TS_WND_QUANTILE_SUBDIFF, VAR.i_HT_TS_WND_QUANTILE_FORM_CODE);
					break;
				default:
					throw new Exception(UNKNOWN_GUITYPE);
			}
		}
	}
}
