/*
 * Maps each GUITYPE value to the options dialog that collects that analysis's settings and shows
 * it modally, handing every dialog the VarValTable from VarValTable.CreateInstance plus the chosen
 * GUITYPE. Callers get the single GUIGenerator through CreateInstance, since the constructor is
 * private, and then call CreateGUI with a type. CreateGUI builds at most one form per call, and
 * control does not return until that dialog closes. A GUITYPE value with no case here produces no
 * window at all.
 */
using System;
using System.Windows.Forms;

namespace CyriRel
{
	/// <summary>
	/// This class is responsible for Generating GUI,Passing VarValTable optionally and also check for states i.e What GUI to create
	/// </summary>
	public class GUIGenerator
	{
		/// <summary>
		/// Default Private Constructor
		/// </summary>
		private GUIGenerator()
		{
		}
		/// <summary>
		/// Singelton Pattern
		/// </summary>
		public static GUIGenerator CreateInstance()
		{
			// Lazy creation: the first call builds the instance and stores it in the static field,
			// and every later call returns that same object.
			if(guiGenerator == null)
			{
				guiGenerator = new GUIGenerator();			
			}
			return guiGenerator;
		}
		/// <summary>
		/// This method has a reference to different constructors of optionswindow class for passing VarValTable and hence creating 
		/// different deriving instances of OptionsWindow
		/// </summary>
		/// <param name="guiType"></param>
		public void CreateGUI(GUITYPE guiType)
		{
			// The table is fetched before the switch, even for types that end up with no form, so
			// every dialog built below gets the same table reference.
			VarValTable dataTable = VarValTable.CreateInstance();
			// Stays null when guiType matches no case, which the check after the switch relies on
			// to skip showing anything.
			Form form = null;
			// Several GUITYPE values share one form class; guiType is passed into each
			// constructor, so a shared form still gets the exact option that was picked.
			switch (guiType)
			{

				#region Goodness OF Fit Test

				// In this region each Normal and Lognormal variant opens ConfLevel_SWForm, and
				// each Gamma variant opens ConfLevel_ADForm. For example, GOF_WND_GROS_Gamma gives
				// ConfLevel_ADForm and GOF_WND_GROS_Lognormal gives ConfLevel_SWForm.
				case GUITYPE.GOF_FULL_Normal:
					form = new ConfLevel_SWForm(dataTable,guiType);
					break;
				case GUITYPE.GOF_FULL_Gamma:
					form = new ConfLevel_ADForm(dataTable,guiType);
					break;
				case GUITYPE.GOF_FULL_Lognormal:
					form = new ConfLevel_SWForm(dataTable,guiType);
					break;
				case GUITYPE.GOF_WND_Normal:
					form = new ConfLevel_SWForm(dataTable,guiType);
					break;
				case GUITYPE.GOF_WND_Gamma:
					form = new ConfLevel_ADForm(dataTable, guiType);
					break;
				case GUITYPE.GOF_WND_Lognormal:
					form = new ConfLevel_SWForm(dataTable,guiType);
					break;
				case GUITYPE.GOF_WND_NROS_Normal:
					form = new ConfLevel_SWForm(dataTable,guiType);
					break;
				case GUITYPE.GOF_WND_NROS_Gamma:
					form = new ConfLevel_ADForm(dataTable, guiType);
					break;
				case GUITYPE.GOF_WND_NROS_Lognormal:
					form = new ConfLevel_SWForm(dataTable,guiType);
					break;
				case GUITYPE.GOF_WND_GROS_Normal:
					form = new ConfLevel_SWForm(dataTable,guiType);
					break;
				case GUITYPE.GOF_WND_GROS_Gamma:
					form = new ConfLevel_ADForm(dataTable, guiType);
					break;
				case GUITYPE.GOF_WND_GROS_Lognormal:
					form = new ConfLevel_SWForm(dataTable,guiType);
					break;
				case GUITYPE.GOF_WND_LROS_Normal:
					form = new ConfLevel_SWForm(dataTable,guiType);
					break;
				case GUITYPE.GOF_WND_LROS_Gamma:
					form = new ConfLevel_ADForm(dataTable, guiType);
					break;
				case GUITYPE.GOF_WND_LROS_Lognormal:
					form = new ConfLevel_SWForm(dataTable,guiType);
					break;
				case GUITYPE.GOF_WND_DL2_Normal:
					form = new ConfLevel_SWForm(dataTable,guiType);
					break;
				case GUITYPE.GOF_WND_DL2_Gamma:
					form = new ConfLevel_ADForm(dataTable, guiType);
					break;
				case GUITYPE.GOF_WND_DL2_Lognormal:
					form = new ConfLevel_SWForm(dataTable,guiType);
					break;
				// Both summary-statistics variants, FULL and WND, share GOF_ConfLevelForm.
				case GUITYPE.GOF_STATS_FULL:
					form = new GOF_ConfLevelForm(dataTable,guiType);
					break;
				case GUITYPE.GOF_STATS_WND:
					form = new GOF_ConfLevelForm(dataTable,guiType);
					break;
				#endregion

				#region Upper Confidence Limit

				// UCL_FULL_Normal is the only upper-confidence-limit case that opens
				// ConfLevelForm; every other UCL case, FULL or WND, opens ConfLevel_NBootForm.
				case GUITYPE.UCL_FULL_Normal:
					form = new ConfLevelForm(dataTable,guiType);
					break;
				case GUITYPE.UCL_FULL_Gamma:
					form = new ConfLevel_NBootForm(dataTable,guiType);
					break;
				case GUITYPE.UCL_FULL_Lognormal:
					form = new ConfLevel_NBootForm(dataTable,guiType);
					break;
				case GUITYPE.UCL_FULL_NonParametric:
					form = new ConfLevel_NBootForm(dataTable,guiType);;
					break;
				case GUITYPE.UCL_FULL_All:
					form = new ConfLevel_NBootForm(dataTable,guiType);
					break;
				case GUITYPE.UCL_WND_Normal:
					form = new ConfLevel_NBootForm(dataTable,guiType);
					break;
				case GUITYPE.UCL_WND_Gamma:
					form = new ConfLevel_NBootForm(dataTable,guiType);
					break;
				case GUITYPE.UCL_WND_Lognormal:
					form = new ConfLevel_NBootForm(dataTable,guiType);;
					break;
				case GUITYPE.UCL_WND_NonParametric:
					form = new ConfLevel_NBootForm(dataTable,guiType);
					break;
				case GUITYPE.UCL_WND_All:
					form = new ConfLevel_NBootForm(dataTable,guiType);
					break;
				#endregion

				#region Bootstraping

				// Bootstrap choices pick among three forms: ConfLevel_Cover_KForm,
				// ConfLevel_Cover_K_NbootForm and ConfLevel_Cover_NbootForm. The FULL and WND
				// mappings differ for Gamma, which gives K_Nboot for FULL and Cover_K for WND, and
				// for NonParametric, which gives Cover_Nboot for FULL and Cover_K for WND.
				case GUITYPE.BS_FULL_Normal:
					form = new ConfLevel_Cover_KForm(dataTable,guiType);
					break;
				case GUITYPE.BS_FULL_Gamma:
					form = new ConfLevel_Cover_K_NbootForm(dataTable,guiType);
					break;
				case GUITYPE.BS_FULL_Lognormal:
					form = new ConfLevel_Cover_K_NbootForm(dataTable,guiType);
					break;
				case GUITYPE.BS_FULL_NonParametric:
					form = new ConfLevel_Cover_NbootForm(dataTable,guiType);
					break;
				case GUITYPE.BS_FULL_All:
					form = new ConfLevel_Cover_K_NbootForm(dataTable,guiType);
					break;
				case GUITYPE.BS_WND_Normal:
					form = new ConfLevel_Cover_KForm(dataTable,guiType);
					break;
				case GUITYPE.BS_WND_Gamma:
					form = new ConfLevel_Cover_KForm(dataTable,guiType);
					break;
				case GUITYPE.BS_WND_Lognormal:
					form = new ConfLevel_Cover_K_NbootForm(dataTable,guiType);
					break;
				case GUITYPE.BS_WND_NonParametric:
					form = new ConfLevel_Cover_KForm(dataTable, guiType);
					break;
				case GUITYPE.BS_WND_All:
					form = new ConfLevel_Cover_K_NbootForm(dataTable,guiType);
					break;

				#endregion

				#region Single Sample Hypothesis

				// Single-sample tests map by test name. Proportion, Sign, WSR and Percentile each
				// open the same form class in their FULL and WND variants, and only the FULL
				// variant of the t-test is listed.
				case GUITYPE.HT_SS_FULL_t_Test:
					form = new ConfLevel_CompLimit_SubDiff_t_TestForm(dataTable,guiType);
					break;
				case GUITYPE.HT_SS_FULL_Proportion:
					form = new ConfLevel_Action_Proportion_Form(dataTable,guiType);
					break;
				case GUITYPE.HT_SS_FULL_Sign:
					form = new ConfLevel_Action_SubDiff_Form(dataTable, guiType);
					break;
				case GUITYPE.HT_SS_FULL_WSR:
					form = new ConfLevel_SubDiff_CompLimit_WSR_Form(dataTable, guiType);
					break;
				case GUITYPE.HT_SS_FULL_Percentile:
					form = new ConfLevel_Percentile_SubDiff_CompLimit_Form(dataTable,guiType);
					break;
				case GUITYPE.HT_SS_WND_Proportion:
					form = new ConfLevel_Action_Proportion_Form(dataTable, guiType);
					break;
				case GUITYPE.HT_SS_WND_Sign:
					form = new ConfLevel_Action_SubDiff_Form(dataTable, guiType);
					break;
				case GUITYPE.HT_SS_WND_WSR:
					form = new ConfLevel_SubDiff_CompLimit_WSR_Form(dataTable, guiType);
					break;
				case GUITYPE.HT_SS_WND_Percentile:
					form = new ConfLevel_Percentile_SubDiff_CompLimit_Form(dataTable,guiType);
					break;
				#endregion

				#region Two Sample Hypothesis

				// The t-test, Wilcoxon-Mann-Whitney and Gehan cases open ConfLevel_SubDiffForm.
				// Slippage differs by variant: FULL opens ConfLevel_Epsilon_BetaForm, while WND
				// opens ConfLevel_SubDiffForm.
				case GUITYPE.HT_TS_FULL_t_Test:
					form = new ConfLevel_SubDiffForm(dataTable, guiType);
					break;
				case GUITYPE.HT_TS_FULL_WilcoxonMannWhitney:
					form = new ConfLevel_SubDiffForm(dataTable, guiType);
					break;
				case GUITYPE.HT_TS_FULL_Slippage:
					form = new ConfLevel_Epsilon_BetaForm(dataTable,guiType);
					break;
				// Quantile opens ConfLevel_Quantile_Form in both the FULL and WND variants.
				case GUITYPE.HT_TS_FULL_Quantile:
					form = new ConfLevel_Quantile_Form(dataTable,guiType);
					break;
				case GUITYPE.HT_TS_WND_WilcoxonMannWhitney:
					form = new ConfLevel_SubDiffForm(dataTable, guiType);
					break;
				case GUITYPE.HT_TS_WND_Gehan:
					form = new ConfLevel_SubDiffForm(dataTable, guiType);
					break;
				case GUITYPE.HT_TS_WND_Slippage:
					form = new ConfLevel_SubDiffForm(dataTable, guiType);
					break;
				case GUITYPE.HT_TS_WND_Quantile:
					form = new ConfLevel_Quantile_Form(dataTable,guiType);
					break;
				#endregion

				#region Sample Sizes

				// The mean estimate and acceptance each have their own form. The six single- and
				// two-sample test cases below all open OptionsSampleSizeHT, so for that class the
				// guiType argument is what tells the tests apart.
				case GUITYPE.SAMPLE_SIZES_ESTIMATE_MEAN:
					form = new OptionsSampleSizeMean(dataTable,guiType);
					break;
				case GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_T_TEST:
					form = new OptionsSampleSizeHT(dataTable, guiType);
					break;
				case GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_PROPORTION:
					form = new OptionsSampleSizeHT(dataTable, guiType);
					break;
				case GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_SIGN_TEST:
					form = new OptionsSampleSizeHT(dataTable, guiType);
					break;
				case GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_WSR_TEST:
					form = new OptionsSampleSizeHT(dataTable, guiType);
					break;
				case GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_T_TEST:
					form = new OptionsSampleSizeHT(dataTable, guiType);
					break;
				case GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_WMW_TEST:
					form = new OptionsSampleSizeHT(dataTable, guiType);
					break;
				case GUITYPE.SAMPLE_SIZES_ACCEPTANCE:
					form = new OptionsSampleSizeAcceptance(dataTable,guiType);
					break;
				#endregion

				#region Time Series & Trend Tests

				// Each trend and time-series option has a dedicated form class, with exactly one
				// case per class.
				case GUITYPE.TREND_TESTS_REGRESSION:
					form = new OptionsRegression(dataTable,guiType);
					break;
				case GUITYPE.TREND_TESTS_MANN_KENDALL:
					form = new OptionsMannKendall(dataTable,guiType);
					break;
				case GUITYPE.TREND_TESTS_THEIL_SEN:
					form = new OptionsTheilSen(dataTable,guiType);
					break;
				case GUITYPE.TREND_TESTS_TIME_SERIES_DATA_ONLY:
					form = new OptionsTimeSeriesData(dataTable, guiType);
					break;
				case GUITYPE.TREND_TESTS_TIME_SERIES_EVENT_DATA:
					form = new OptionsTimeSeriesEventAndData(dataTable, guiType);
					break;
				#endregion

				#region Graphs

				// Both box-plot variants share BoxPlot_AddLineForm, and the histogram opens
				// GroupForm.
				case GUITYPE.G_BOX_PLOT_FULL:
					form = new BoxPlot_AddLineForm(dataTable, guiType);
					break;
				case GUITYPE.G_BOX_PLOT_WND:
					form = new BoxPlot_AddLineForm(dataTable, guiType);
					break;
				case GUITYPE.HISTOGRAM:
					form = new GroupForm(dataTable, guiType);
					break;
				#endregion

				#region Outliers Test

				// All three outlier variants (FULL, WND with nondetects excluded, and WND DL2)
				// share OutlierForm and differ only in the guiType they receive.
				case GUITYPE.OUTLIER_TEST_FULL:
					form = new OutlierForm(dataTable, guiType);
					break;
				case GUITYPE.OUTLIER_TEST_WND_ExcludeNDs:
					form = new OutlierForm(dataTable, guiType);
					break;
				case GUITYPE.OUTLIER_TEST_WND_DL2:
					form = new OutlierForm(dataTable, guiType);
					break;
				#endregion

				#region Slope Line

				// The slope-line choice is split by variant: MQQ_FULL opens SlopeLineForm, and
				// MQQ_WND opens DL2_SlopelineForm.
				case GUITYPE.MQQ_FULL:
					form = new SlopeLineForm(dataTable, guiType);
					break;
				case GUITYPE.MQQ_WND:
					form = new DL2_SlopelineForm(dataTable, guiType);
					break;
				#endregion
				
			}

			// Covers any guiType with no matching case, so an unmapped value returns quietly
			// instead of failing on a null form.
			if(form != null)
			{
				// ShowDialog is modal, so CreateGUI blocks here until the user closes the window,
				// and any work the form does on the shared table finishes before the call returns.
				form.ShowDialog();
			}
		}
		/// <summary>
		/// Instance Variable for this class
		/// </summary>
		private static GUIGenerator guiGenerator = null;
	}
}
