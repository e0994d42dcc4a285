/*
 * Holds the program's shared settings as one process-wide Hashtable of boxed values keyed by VAR
 * members. CreateInstance builds the single object on its first call through the private
 * constructor, which fills it by calling LoadDefaultValues, and every later call returns that same
 * object. A value changed through the indexer by one caller is therefore what all other callers
 * read. The keys present are exactly those LoadDefaultValues adds, any other key reads back as
 * null, and callers must unbox each value to the exact type stored for it.
 */
using System.Windows.Forms;
using System.Collections;

namespace CyriRel
{
	/// <summary>
	/// Inherits all of Hashtable's public members, so callers use the indexer, ContainsKey, Remove
	/// and the rest directly. The class itself adds only single-instance creation and the default
	/// entries.
	/// </summary>
	public class VarValTable : Hashtable
	{
		#region  Constructor
		/// <summary>
		/// Only one instance of VarValTable should be instantiated in the application
		/// </summary>
		private VarValTable()
		{
			// Runs once for the only object, so CreateInstance hands out a table that already
			// holds every default entry.
			LoadDefaultValues();
		}
		#endregion//Constructor
		
		#region  Static object constructor
		/// <summary>
		/// The single stored instance; it stays null until the first CreateInstance call and then
		/// keeps that object for the rest of the run.
		/// </summary>
		private static VarValTable varValTable = null;
		/// <summary>
		/// Use this method to create a instance of VarValTable.
		/// </summary>
		public static VarValTable CreateInstance()
		{
			// The constructor, and with it LoadDefaultValues, runs only while this slot is still
			// null, which is on the first call.
			if (varValTable ==null)
			{
				varValTable = new VarValTable();
			}
			// Later calls skip the branch and return the stored object, so a second caller sees
			// whatever values earlier callers wrote, not fresh defaults.
			return varValTable;
		}
		#endregion//Static object constructor
		
		#region  Other class methods
		/// <summary>
		/// Inserts one entry per key with Hashtable.Add, which throws ArgumentException when the
		/// key is already present. Calling this again on the filled instance therefore fails at the
		/// first key instead of restoring defaults. The same would happen during construction if
		/// two VAR members used here held equal keys.
		/// </summary>
		public void  LoadDefaultValues()
		{
			// In every entry below, the key's prefix matches the boxed value's type: b_ with bool,
			// d_ with double, i_ with int, s_ with string, and t_ with null. Blank lines only
			// group related keys. Hashtable does not keep insertion order, so enumerating the
			// table will not follow this listing.
			Add( VAR.b_FULL_PRECISION, false);
			Add( VAR.b_ANITA, false);
			
			// Each group stores its own entries, so writing a new value to one group's key leaves
			// the matching key of every other group at its default.
			Add( VAR.b_SAMPLE_SIZES_ESTIMATE_MEAN_CANCELED, false);
			Add( VAR.d_SAMPLE_SIZES_ESTIMATE_MEAN_CONFCOEF, 0.95d);
			Add( VAR.d_SAMPLE_SIZES_ESTIMATE_MEAN_DELTA, 10.0d);
			Add( VAR.d_SAMPLE_SIZES_ESTIMATE_MEAN_STDV, 3.0d);
			
			Add( VAR.b_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_T_TEST_CANCELED, false);
			Add( VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_T_TEST_ALPHA, 0.05d);
			Add( VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_T_TEST_BETA, 0.1d);
			Add( VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_T_TEST_DELTA, 2.0d);
			Add( VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_T_TEST_STDV, 3.0d);
			
			Add( VAR.b_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_PROPORTION_CANCELED, false);
			Add( VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_PROPORTION_ALPHA, 0.05d);
			Add( VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_PROPORTION_BETA, 0.1d);
			Add( VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_PROPORTION_DELTA, 0.15d);
			Add( VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_PROPORTION_PROPORTION, 0.3d);
			
			Add( VAR.b_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_SIGN_TEST_CANCELED, false);
			Add( VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_SIGN_TEST_ALPHA, 0.05d);
			Add( VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_SIGN_TEST_BETA, 0.1d);
			Add( VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_SIGN_TEST_DELTA, 2.0d);
			Add( VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_SIGN_TEST_STDV, 3.0d);
			
			Add( VAR.b_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_WSR_TEST_CANCELED, false);
			Add( VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_WSR_TEST_ALPHA, 0.05d);
			Add( VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_WSR_TEST_BETA, 0.1d);
			Add( VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_WSR_TEST_DELTA, 2.0d);
			Add( VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_WSR_TEST_STDV, 3.0d);
			
			Add( VAR.b_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_T_TEST_CANCELED, false);
			Add( VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_T_TEST_ALPHA, 0.05d);
			Add( VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_T_TEST_BETA, 0.1d);
			Add( VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_T_TEST_DELTA, 2.0d);
			Add( VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_T_TEST_STDV, 3.0d);
			
			Add( VAR.b_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_WMW_TEST_CANCELED, false);
			Add( VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_WMW_TEST_ALPHA, 0.05d);
			Add( VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_WMW_TEST_BETA, 0.1d);
			Add( VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_WMW_TEST_DELTA, 2.0d);
			Add( VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_WMW_TEST_STDV, 3.0d);
			
			Add( VAR.b_SAMPLE_SIZES_ACCEPTANCE_CANCELED, false);
			// Stored as a boxed int, so it must be read as (int)table[key]. Unboxing it as
			// (double) throws InvalidCastException even though the number is 0.
			Add( VAR.i_SAMPLE_SIZES_ACCEPTANCE_EXCEEDANCE, 0);
			Add( VAR.d_SAMPLE_SIZES_ACCEPTANCE_CONFCOEF, 0.95d);
			Add( VAR.d_SAMPLE_SIZES_ACCEPTANCE_PROPORTION, 0.05d);
			
			// In this section the FULL NORMAL group has only a double entry, while each of the
			// other groups pairs an int 2000 with a double 0.95.
			Add( VAR.d_UCL_FULL_NORMAL_CC, 0.95d);
			
			// 2000 is boxed as int here, unlike the double 0.95 beside it, so
			// (double)table[VAR.i_UCL_FULL_GAMMA_NBOOT] throws InvalidCastException; read it with
			// (int).
			Add( VAR.i_UCL_FULL_GAMMA_NBOOT, 2000);
			Add( VAR.d_UCL_FULL_GAMMA_CC, 0.95d);
			
			Add( VAR.i_UCL_FULL_LOG_NBOOT, 2000);
			Add( VAR.d_UCL_FULL_LOG_CC, 0.95d);
			
			Add( VAR.i_UCL_FULL_NP_NBOOT, 2000);
			Add( VAR.d_UCL_FULL_NP_CC, 0.95d);
			
			Add( VAR.i_UCL_FULL_ALL_NBOOT, 2000);
			Add( VAR.d_UCL_FULL_ALL_CC, 0.95d);
			
			Add( VAR.i_UCL_WND_NORMAL_NBOOT, 2000);
			Add( VAR.d_UCL_WND_NORMAL_CC, 0.95d);
			
			Add( VAR.i_UCL_WND_GAMMA_NBOOT, 2000);
			Add( VAR.d_UCL_WND_GAMMA_CC, 0.95d);

			Add( VAR.i_UCL_WND_LOG_NBOOT, 2000);
			Add( VAR.d_UCL_WND_LOG_CC, 0.95d);
			
			Add( VAR.i_UCL_WND_NP_NBOOT, 2000);
			Add( VAR.d_UCL_WND_NP_CC, 0.95d);
			
			Add( VAR.i_UCL_WND_ALL_NBOOT, 2000);
			Add( VAR.d_UCL_WND_ALL_CC, 0.95d);
			
			// SUBDIFF and COMPLIMIT start as boxed double 0.0 and FORM_CODE as boxed int 0. A
			// boxed double and a boxed int are never Equals, so
			// table[VAR.d_HT_SS_FULL_T_TEST_SUBDIFF].Equals(0) is false, while Equals(0.0d) is
			// true.
			Add( VAR.d_HT_SS_FULL_T_TEST_CC, 0.95d);
			Add( VAR.d_HT_SS_FULL_T_TEST_SUBDIFF, 0.0d);
			Add( VAR.d_HT_SS_FULL_T_TEST_COMPLIMIT, 0.0d);
			Add( VAR.i_HT_SS_FULL_T_TEST_FORM_CODE,0);
			
			Add( VAR.d_HT_SS_FULL_PROP_CC, 0.95d);
			// Unlike the 0.95 CC keys, the PROPORTION default here is 0.90; the WND PROP group
			// below starts at 0.50.
			Add( VAR.d_HT_SS_FULL_PROP_PROPORTION, 0.90d);
			Add( VAR.d_HT_SS_FULL_PROP_COMPLIMIT, 0.0d);
			Add( VAR.i_HT_SS_FULL_PROP_FORM_CODE, 0);
			
			Add( VAR.d_HT_SS_FULL_SIGN_CC, 0.95d);
			Add( VAR.d_HT_SS_FULL_SIGN_SUBDIFF, 0.0d);
			Add( VAR.d_HT_SS_FULL_SIGN_COMPLIMIT, 0.0d);
			Add( VAR.i_HT_SS_FULL_SIGN_FORM_CODE, 0);
			
			Add( VAR.d_HT_SS_FULL_WSR_CC, 0.95d);
			Add( VAR.d_HT_SS_FULL_WSR_SUBDIFF, 0.0d);
			Add( VAR.d_HT_SS_FULL_WSR_COMPLIMIT, 0.0d);
			Add( VAR.i_HT_SS_FULL_WSR_FORM_CODE, 0);
			
			Add( VAR.d_HT_SS_FULL_PERC_CC, 0.95d);
			Add( VAR.d_HT_SS_FULL_PERC_PERCENTILE, 0.90d);
			Add( VAR.d_HT_SS_FULL_PERC_SUBDIFF, 0.0d);
			Add( VAR.d_HT_SS_FULL_PERC_COMPLIMIT, 0.0d);
			Add( VAR.i_HT_SS_FULL_PERC_FORM_CODE, 0);
			
			Add( VAR.d_HT_SS_WND_PROP_CC, 0.95d);
			Add( VAR.d_HT_SS_WND_PROP_PROPORTION, 0.50d);
			Add( VAR.d_HT_SS_WND_PROP_COMPLIMIT, 0.0d);
			Add( VAR.i_HT_SS_WND_PROP_FORM_CODE, 0);
			
			Add( VAR.d_HT_SS_WND_SIGN_CC, 0.95d);
			Add( VAR.d_HT_SS_WND_SIGN_SUBDIFF, 0.0d);
			Add( VAR.d_HT_SS_WND_SIGN_COMPLIMIT, 0.0d);
			Add( VAR.i_HT_SS_WND_SIGN_FORM_CODE, 0);
			
			Add( VAR.d_HT_SS_WND_WSR_CC, 0.95d);
			Add( VAR.d_HT_SS_WND_WSR_SUBDIFF, 0.0d);
			Add( VAR.d_HT_SS_WND_WSR_COMPLIMIT, 0.0d);
			Add( VAR.i_HT_SS_WND_WSR_FORM_CODE, 0);
			
			Add( VAR.d_HT_SS_WND_PERC_CC, 0.95d);
			Add( VAR.d_HT_SS_WND_PERC_PERCENTILE, 0.90d);
			Add( VAR.d_HT_SS_WND_PERC_SUBDIFF, 0.0d);
			Add( VAR.d_HT_SS_WND_PERC_COMPLIMIT, 0.0d);
			Add( VAR.i_HT_SS_WND_PERC_FORM_CODE, 0);
			
			// The HT_TS groups add no COMPLIMIT keys, so reading such a key returns null and
			// unboxing that null throws NullReferenceException.
			Add( VAR.d_HT_TS_FULL_T_TEST_CC, 0.95d);
			Add( VAR.d_HT_TS_FULL_T_TEST_SUBDIFF, 0.0d);
			Add( VAR.i_HT_TS_FULL_T_TEST_FORM_CODE,0);
			
			Add( VAR.d_HT_TS_FULL_WMW_CC, 0.95d);
			Add( VAR.d_HT_TS_FULL_WMW_SUBDIFF, 0.0d);
			Add( VAR.i_HT_TS_FULL_WMW_FORM_CODE, 0);	
			
			// The SLIPPAGE groups hold EPS and BETA doubles in place of the SUBDIFF and FORM_CODE
			// entries used by the neighbouring groups.
			Add( VAR.d_HT_TS_FULL_SLIPPAGE_CC, 0.95d);
			Add( VAR.d_HT_TS_FULL_SLIPPAGE_EPS, 0.1d);
			Add( VAR.d_HT_TS_FULL_SLIPPAGE_BETA, 0.8d);
			
			Add( VAR.d_HT_TS_FULL_QUANTILE_CC, 0.95d);
			Add( VAR.d_HT_TS_FULL_QUANTILE_SUBDIFF, 0.0d);
			Add( VAR.i_HT_TS_FULL_QUANTILE_FORM_CODE, 0);
			
			Add( VAR.d_HT_TS_WND_Gehan_CC, 0.95d);
			Add( VAR.d_HT_TS_WND_Gehan_SUBDIFF, 0.0d);
			Add( VAR.i_HT_TS_WND_Gehan_FORM_CODE, 0);	
			
			Add( VAR.d_HT_TS_WND_WMW_CC, 0.95d);
			Add( VAR.d_HT_TS_WND_WMW_SUBDIFF, 0.0d);
			Add( VAR.i_HT_TS_WND_WMW_FORM_CODE, 0);
			
			Add( VAR.d_HT_TS_WND_SLIPPAGE_CC, 0.95d);
			Add( VAR.d_HT_TS_WND_SLIPPAGE_EPS, 0.1d);
			Add( VAR.d_HT_TS_WND_SLIPPAGE_BETA, 0.8d);
			
			Add( VAR.d_HT_TS_WND_QUANTILE_CC, 0.95d);
			Add( VAR.d_HT_TS_WND_QUANTILE_SUBDIFF, 0.0d);
			Add( VAR.i_HT_TS_WND_QUANTILE_FORM_CODE, 0);	
			
			// Each BS group starts its CC at 0.95 and its COVERAGE at 0.90. Where a K key exists
			// it is boxed int 1, and NBOOT keys are boxed int 2000.
			Add( VAR.d_BS_FULL_NORMAL_CC, 0.95d);
			Add( VAR.d_BS_FULL_NORMAL_COVERAGE, 0.90d);
			Add( VAR.i_BS_FULL_NORMAL_K, 1);
			
			Add( VAR.d_BS_FULL_GAMMA_CC, 0.95d);
			Add( VAR.d_BS_FULL_GAMMA_COVERAGE, 0.90d);
			Add( VAR.i_BS_FULL_GAMMA_K, 1);
			Add( VAR.i_BS_FULL_GAMMA_NBOOT, 2000);
			
			Add( VAR.d_BS_FULL_LOG_CC, 0.95d);
			Add( VAR.d_BS_FULL_LOG_COVERAGE, 0.90d);
			Add( VAR.i_BS_FULL_LOG_K, 1);
			Add( VAR.i_BS_FULL_LOG_NBOOT, 2000);
			
			// This group adds NBOOT but no K key, while the WND NP group below adds K but no
			// NBOOT; only keys added here exist in the table.
			Add( VAR.d_BS_FULL_NP_CC, 0.95d);
			Add( VAR.d_BS_FULL_NP_COVERAGE, 0.90d);
			Add( VAR.i_BS_FULL_NP_NBOOT, 2000);

			Add( VAR.d_BS_FULL_ALL_CC, 0.95d);
			Add( VAR.d_BS_FULL_ALL_COVERAGE, 0.90d);
			Add( VAR.i_BS_FULL_ALL_K, 1);
			Add( VAR.i_BS_FULL_ALL_NBOOT, 2000);						
									
			Add( VAR.d_BS_WND_NORMAL_CC, 0.95d);
			Add( VAR.d_BS_WND_NORMAL_COVERAGE, 0.90d);
			Add( VAR.i_BS_WND_NORMAL_K, 1);
			
			Add( VAR.d_BS_WND_GAMMA_CC, 0.95d);
			Add( VAR.d_BS_WND_GAMMA_COVERAGE, 0.90d);
			Add( VAR.i_BS_WND_GAMMA_K, 1);
			
			Add( VAR.d_BS_WND_LOG_CC, 0.95d);
			Add( VAR.d_BS_WND_LOG_COVERAGE, 0.90d);
			Add( VAR.i_BS_WND_LOG_K, 1);
			Add( VAR.i_BS_WND_LOG_NBOOT, 2000);
			
			Add( VAR.d_BS_WND_NP_CC, 0.95d);
			Add( VAR.d_BS_WND_NP_COVERAGE, 0.90d);
			Add( VAR.i_BS_WND_NP_K, 1);

			Add( VAR.d_BS_WND_ALL_CC, 0.95d);
			Add( VAR.d_BS_WND_ALL_COVERAGE, 0.90d);
			Add( VAR.i_BS_WND_ALL_K, 1);
			Add( VAR.i_BS_WND_ALL_NBOOT, 2000);						
						
			// Each GOF group holds REGRESS_LINE and a test flag set to true, BW_FLAG and GRP_FLAG
			// set to false, and one double CC of 0.95.
			Add( VAR.b_GOF_FULL_NORMAL_REGRESS_LINE, true);
			Add( VAR.b_GOF_FULL_NORMAL_BW_FLAG, false);
			Add( VAR.b_GOF_FULL_NORMAL_SW_TEST, true);
			Add( VAR.d_GOF_FULL_NORMAL_CC, 0.95d);
			Add( VAR.b_GOF_FULL_NORMAL_GRP_FLAG, false);
			
			Add( VAR.b_GOF_FULL_GAMMA_REGRESS_LINE, true);
			Add( VAR.b_GOF_FULL_GAMMA_BW_FLAG, false);
			// GAMMA groups carry an AD_TEST flag where the NORMAL and LOG groups carry SW_TEST, so
			// the flag's key name depends on the distribution part of the group.
			Add( VAR.b_GOF_FULL_GAMMA_AD_TEST, true);
			Add( VAR.d_GOF_FULL_GAMMA_CC, 0.95d);
			Add( VAR.b_GOF_FULL_GAMMA_GRP_FLAG, false);
			
			Add( VAR.b_GOF_FULL_LOG_REGRESS_LINE, true);
			Add( VAR.b_GOF_FULL_LOG_BW_FLAG, false);
			Add( VAR.b_GOF_FULL_LOG_SW_TEST, true);
			Add( VAR.d_GOF_FULL_LOG_CC, 0.95d);
			Add( VAR.b_GOF_FULL_LOG_GRP_FLAG, false);
			
			// A standalone double that belongs to no group, placed between the FULL and WND sets
			// of GOF groups.
			Add( VAR.d_GOF_STATS_FULL_CC, 0.95d);
			
			Add( VAR.b_GOF_WND_NORMAL_REGRESS_LINE, true);
			Add( VAR.b_GOF_WND_NORMAL_BW_FLAG, false);
			Add( VAR.b_GOF_WND_NORMAL_SW_TEST, true);
			Add( VAR.d_GOF_WND_NORMAL_CC, 0.95d);
			Add( VAR.b_GOF_WND_NORMAL_GRP_FLAG, false);
			
			Add( VAR.b_GOF_WND_GAMMA_REGRESS_LINE, true);
			Add( VAR.b_GOF_WND_GAMMA_BW_FLAG, false);
			Add( VAR.b_GOF_WND_GAMMA_AD_TEST, true);
			Add( VAR.d_GOF_WND_GAMMA_CC, 0.95d);
			Add( VAR.b_GOF_WND_GAMMA_GRP_FLAG, false);
			
			Add( VAR.b_GOF_WND_LOG_REGRESS_LINE, true);
			Add( VAR.b_GOF_WND_LOG_BW_FLAG, false);
			Add( VAR.b_GOF_WND_LOG_SW_TEST, true);
			Add( VAR.d_GOF_WND_LOG_CC, 0.95d);
			Add( VAR.b_GOF_WND_LOG_GRP_FLAG, false);
			
			Add( VAR.b_GOF_WND_NROS_NORMAL_REGRESS_LINE, true);
			Add( VAR.b_GOF_WND_NROS_NORMAL_BW_FLAG, false);
			Add( VAR.b_GOF_WND_NROS_NORMAL_SW_TEST, true);
			Add( VAR.d_GOF_WND_NROS_NORMAL_CC, 0.95d);
			Add( VAR.b_GOF_WND_NROS_NORMAL_GRP_FLAG, false);
			
			Add( VAR.b_GOF_WND_NROS_GAMMA_REGRESS_LINE, true);
			Add( VAR.b_GOF_WND_NROS_GAMMA_BW_FLAG, false);
			Add( VAR.b_GOF_WND_NROS_GAMMA_AD_TEST, true);
			Add( VAR.d_GOF_WND_NROS_GAMMA_CC, 0.95d);
			Add( VAR.b_GOF_WND_NROS_GAMMA_GRP_FLAG, false);
						
			Add( VAR.b_GOF_WND_NROS_LOG_REGRESS_LINE, true);
			Add( VAR.b_GOF_WND_NROS_LOG_BW_FLAG, false);
			Add( VAR.b_GOF_WND_NROS_LOG_SW_TEST, true);
			Add( VAR.d_GOF_WND_NROS_LOG_CC, 0.95d);
			Add( VAR.b_GOF_WND_NROS_LOG_GRP_FLAG, false);
			
			Add( VAR.b_GOF_WND_GROS_NORMAL_REGRESS_LINE, true);
			Add( VAR.b_GOF_WND_GROS_NORMAL_BW_FLAG, false);
			Add( VAR.b_GOF_WND_GROS_NORMAL_SW_TEST, true);
			Add( VAR.d_GOF_WND_GROS_NORMAL_CC, 0.95d);
			Add( VAR.b_GOF_WND_GROS_NORMAL_GRP_FLAG, false);
	
			Add( VAR.b_GOF_WND_GROS_GAMMA_REGRESS_LINE, true);
			Add( VAR.b_GOF_WND_GROS_GAMMA_BW_FLAG, false);
			Add( VAR.b_GOF_WND_GROS_GAMMA_AD_TEST, true);
			Add( VAR.d_GOF_WND_GROS_GAMMA_CC, 0.95d);
			Add( VAR.b_GOF_WND_GROS_GAMMA_GRP_FLAG, false);
						
			Add( VAR.b_GOF_WND_GROS_LOG_REGRESS_LINE, true);
			Add( VAR.b_GOF_WND_GROS_LOG_BW_FLAG, false);
			Add( VAR.b_GOF_WND_GROS_LOG_SW_TEST, true);
			Add( VAR.d_GOF_WND_GROS_LOG_CC, 0.95d);
			Add( VAR.b_GOF_WND_GROS_LOG_GRP_FLAG, false);
			
			// Standalone like d_GOF_STATS_FULL_CC, it is kept separate from the per-group CC
			// entries around it.
			Add( VAR.d_GOF_STATS_WND_CC, 0.95d);
			
			Add( VAR.b_GOF_WND_LROS_NORMAL_REGRESS_LINE, true);
			Add( VAR.b_GOF_WND_LROS_NORMAL_BW_FLAG, false);
			Add( VAR.b_GOF_WND_LROS_NORMAL_SW_TEST, true);
			Add( VAR.d_GOF_WND_LROS_NORMAL_CC, 0.95d);
			Add( VAR.b_GOF_WND_LROS_NORMAL_GRP_FLAG, false);
			
			Add( VAR.b_GOF_WND_LROS_GAMMA_REGRESS_LINE, true);
			Add( VAR.b_GOF_WND_LROS_GAMMA_BW_FLAG, false);
			Add( VAR.b_GOF_WND_LROS_GAMMA_AD_TEST, true);
			Add( VAR.d_GOF_WND_LROS_GAMMA_CC, 0.95d);
			Add( VAR.b_GOF_WND_LROS_GAMMA_GRP_FLAG, false);
			
			Add( VAR.b_GOF_WND_LROS_LOG_REGRESS_LINE, true);
			Add( VAR.b_GOF_WND_LROS_LOG_BW_FLAG, false);
			Add( VAR.b_GOF_WND_LROS_LOG_SW_TEST, true);
			Add( VAR.d_GOF_WND_LROS_LOG_CC, 0.95d);
			Add( VAR.b_GOF_WND_LROS_LOG_GRP_FLAG, false);
			
			Add( VAR.b_GOF_WND_DL2_NORMAL_REGRESS_LINE, true);
			Add( VAR.b_GOF_WND_DL2_NORMAL_BW_FLAG, false);
			Add( VAR.b_GOF_WND_DL2_NORMAL_SW_TEST, true);
			Add( VAR.d_GOF_WND_DL2_NORMAL_CC, 0.95d);
			Add( VAR.b_GOF_WND_DL2_NORMAL_GRP_FLAG, false);
			
			Add( VAR.b_GOF_WND_DL2_GAMMA_REGRESS_LINE, true);
			Add( VAR.b_GOF_WND_DL2_GAMMA_BW_FLAG, false);
			Add( VAR.b_GOF_WND_DL2_GAMMA_AD_TEST, true);
			Add( VAR.d_GOF_WND_DL2_GAMMA_CC, 0.95d);
			Add( VAR.b_GOF_WND_DL2_GAMMA_GRP_FLAG, false);
			
			Add( VAR.b_GOF_WND_DL2_LOG_REGRESS_LINE, true);
			Add( VAR.b_GOF_WND_DL2_LOG_BW_FLAG, false);
			Add( VAR.b_GOF_WND_DL2_LOG_SW_TEST, true);
			Add( VAR.d_GOF_WND_DL2_LOG_CC, 0.95d);
			Add( VAR.b_GOF_WND_DL2_LOG_GRP_FLAG, false);
			
			// Each of these counts starts as boxed int 1, so each must be read as (int).
			Add( VAR.i_OT_FULL_NUM_OUTLIERS, 1);
			Add( VAR.i_OT_WND_ExcludeNDs_NUM_OUTLIERS, 1);
			Add( VAR.i_OT_WND_DL2_NUM_OUTLIERS, 1);
						
			Add( VAR.b_HISTO_GRP_FLAG, false);
			Add( VAR.b_HISTO_BW_FLAG, false);
			
			Add( VAR.b_GF_BOXPLOT_FULL_GRP_FLAG, false);
			Add( VAR.b_GF_BOXPLOT_FULL_BW_FLAG, false);
			
			// Each boxplot group keeps four parallel slots: a bool, a label and a double share the
			// suffix 1 to 4.
			Add( VAR.b_GF_BOXPLOT_FULL_CheckBox1, false);
			Add( VAR.b_GF_BOXPLOT_FULL_CheckBox2, false);
			Add( VAR.b_GF_BOXPLOT_FULL_CheckBox3, false);
			Add( VAR.b_GF_BOXPLOT_FULL_CheckBox4, false);
			// The label entries hold null. ContainsKey still returns true for them, while the
			// indexer returns null for these keys just as it does for absent ones, so only
			// ContainsKey tells the two apart.
			Add( VAR.t_GF_BOXPLOT_FULL_Label1, null);
			Add( VAR.t_GF_BOXPLOT_FULL_Label2, null);
			Add( VAR.t_GF_BOXPLOT_FULL_Label3, null);
			Add( VAR.t_GF_BOXPLOT_FULL_Label4, null);
			Add( VAR.d_GF_BOXPLOT_FULL_Value1, 0.0d);
			Add( VAR.d_GF_BOXPLOT_FULL_Value2, 0.0d);
			Add( VAR.d_GF_BOXPLOT_FULL_Value3, 0.0d);
			Add( VAR.d_GF_BOXPLOT_FULL_Value4, 0.0d);
			
			Add( VAR.b_GF_BOXPLOT_WND_GRP_FLAG, false);
			Add( VAR.b_GF_BOXPLOT_WND_BW_FLAG, false);
			
			Add( VAR.b_GF_BOXPLOT_WND_CheckBox1, false);
			Add( VAR.b_GF_BOXPLOT_WND_CheckBox2, false);
			Add( VAR.b_GF_BOXPLOT_WND_CheckBox3, false);
			Add( VAR.b_GF_BOXPLOT_WND_CheckBox4, false);
			// Same null start as the FULL labels above; writing a string through the indexer
			// replaces the null without adding a key.
			Add( VAR.t_GF_BOXPLOT_WND_Label1, null);
			Add( VAR.t_GF_BOXPLOT_WND_Label2, null);
			Add( VAR.t_GF_BOXPLOT_WND_Label3, null);
			Add( VAR.t_GF_BOXPLOT_WND_Label4, null);
			Add( VAR.d_GF_BOXPLOT_WND_Value1, 0.0d);
			Add( VAR.d_GF_BOXPLOT_WND_Value2, 0.0d);
			Add( VAR.d_GF_BOXPLOT_WND_Value3, 0.0d);
			Add( VAR.d_GF_BOXPLOT_WND_Value4, 0.0d);
			
			Add( VAR.b_MQQ_FULL_SLOPELINE, false);
			Add( VAR.b_MQQ_FULL_BW_FLAG, false);
			Add( VAR.b_MQQ_WND_SLOPELINE, false);
			Add( VAR.b_MQQ_WND_BW_FLAG, false);
			// The one MQQ int entry; its default is 2 and it is boxed as int like the other i_
			// keys.
			Add( VAR.i_MQQ_WND_ND_CODE, 2);
			
			Add( VAR.b_REGRESSION_INTERVALS_FLAG, true);
			Add( VAR.b_REGRESSION_DIAGNOSTICS_FLAG, true);
			Add( VAR.b_REGRESSION_DISPLAY_TABLES_FLAG, true);
			Add( VAR.b_REGRESSION_XY_GRAPH, false);
			Add( VAR.b_REGRESSION_CONF_INTERVALS, false);
			Add( VAR.b_REGRESSION_PRED_INTERVALS, false);
			Add( VAR.d_REGRESSION_CONFCOEF, 0.95d);
			// String values are immutable, so changing a title means storing a new string under
			// the key through the indexer.
			Add( VAR.s_REGRESSION_XY_TITLE_STRING, "Classical Regression");
			
			// Mann-Kendall starts with graphics and the OLS line on and the TS line off, whereas
			// the Theil-Sen group below starts with both lines on.
			Add( VAR.b_TREND_TESTS_MANN_KENDALL_GRAPHICS, true); 
			Add( VAR.b_TREND_TESTS_MANN_KENDALL_OLS_LINE, true); 
			Add( VAR.b_TREND_TESTS_MANN_KENDALL_TS_LINE, false); 
			Add( VAR.d_TREND_TESTS_MANN_KENDALL_CONFCOEF, 0.95d); 
			Add( VAR.s_TREND_TESTS_MANN_KENDALL_TITLE_STRING, "Mann-Kendall Trend Test"); 

			Add( VAR.b_TREND_TESTS_THEIL_SEN_OLS_LINE, true); 
			Add( VAR.b_TREND_TESTS_THEIL_SEN_TS_LINE, true); 
			Add( VAR.d_TREND_TESTS_THEIL_SEN_CONFCOEF, 0.95d); 
			Add( VAR.s_TREND_TESTS_THEIL_SEN_TITLE_STRING, "Theil-Sen Trend Line and OLS Regression Line"); 
			
			// All three flags of the event-data group start false, so nothing is switched on until
			// a caller writes true.
			Add( VAR.b_TREND_TESTS_TIME_SERIES_EVENT_DATA_ONE_GRAPH, false); 
			Add( VAR.b_TREND_TESTS_TIME_SERIES_EVENT_DATA_TS_LINE, false); 
			Add( VAR.b_TREND_TESTS_TIME_SERIES_EVENT_DATA_OLS_LINE, false); 
			Add( VAR.d_TREND_TESTS_TIME_SERIES_EVENT_DATA_CONFCOEF, 0.95d); 
			Add( VAR.s_TREND_TESTS_TIME_SERIES_EVENT_DATA_TITLE_STRING, "Time-Series Trend Analysis");
 
			Add( VAR.b_TREND_TESTS_TIME_SERIES_DATA_ONLY_ONE_GRAPH, false); 
			// START and STEP are both boxed double 1.0, so reading either as (int) throws
			// InvalidCastException.
			Add( VAR.d_TREND_TESTS_TIME_SERIES_DATA_ONLY_STEP_VALUE, 1.0d); 
			Add( VAR.d_TREND_TESTS_TIME_SERIES_DATA_ONLY_START_VALUE, 1.0d); 
			Add( VAR.b_TREND_TESTS_TIME_SERIES_DATA_ONLY_TS_LINE, false); 
			Add( VAR.b_TREND_TESTS_TIME_SERIES_DATA_ONLY_OLS_LINE, false); 
			Add( VAR.d_TREND_TESTS_TIME_SERIES_DATA_ONLY_CONFCOEF, 0.95d); 
			// The EVENT_NAME default is the string "Event", stored next to a title string that is
			// the same text as the event-data group's title.
			Add( VAR.s_TREND_TESTS_TIME_SERIES_DATA_ONLY_EVENT_NAME, "Event"); 
			Add( VAR.s_TREND_TESTS_TIME_SERIES_DATA_ONLY_TITLE_STRING, "Time-Series Trend Analysis");		
				
		}
		#endregion  //Other class methods
	}
	
}
