using System;

namespace ScoutLib
{
	/// <summary>
	/// The form codes of the two-sample tests, as the option screens store them: Form 1, Form 2,
	/// Form 2 with a substantial difference S, and the two-sided test. The conclusion strings and
	/// the 5-argument WMW table calls the program makes.
	/// </summary>
	public partial class HT
	{
		public const int FORM_1_CODE = 0;
		public const int FORM_2_CODE = 1;
		public const int FORM_3_CODE = 2;
		public const int FORM_4_CODE = 3;

		public static string get_Two_Sided_String(bool Test_Result) { return get_2_Sided_Test_String(Test_Result); }
		public static string get_Form_3_String(bool Test_Result) { return get_2_Sided_Test_String(Test_Result); }

		// The background values are shifted by SubDiff first, as in the other SubDiff overloads; a
		// missing background value gives NaN, as in the 4-argument forms.
		public static Double calc_Wilcoxon_Mann_Whitney_Table_Test_Value(
			int n, Double[] aoc_data, int m, Double[] back_data, Double SubDiff) 
		{
			Double[] back_subdiff = get_Sunstantial_Difference_Adjusted_Array(m, SubDiff, back_data);
			return (back_subdiff == null) ? Double.NaN :
				calc_Wilcoxon_Mann_Whitney_Table_Test_Value(n, aoc_data, m, back_subdiff);
		}
		public static Double calc_Wilcoxon_Mann_Whitney_Table_Wstat(
			int n, Double[] aoc_data, int m, Double[] back_data, Double SubDiff) 
		{
			Double[] back_subdiff = get_Sunstantial_Difference_Adjusted_Array(m, SubDiff, back_data);
			return (back_subdiff == null) ? Double.NaN :
				calc_Wilcoxon_Mann_Whitney_Table_Wstat(n, aoc_data, m, back_subdiff);
		}
	}
}
