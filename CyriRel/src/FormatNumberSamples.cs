/*
 * Builds report windows for sample-size calculations. Each public method reads its decision
 * parameters from the shared VarValTable and creates an Output window through WindowGenerator. It
 * then writes a header that echoes the inputs, followed by a body whose counts come from SSize,
 * and only then shows the window. The header and body helpers write in sequence to the same
 * IOutputFormatter, so the header must be called first for the inputs to appear above the results.
 * The window is shown after all lines have been written.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ScoutLib;

namespace CyriRel
{
	public class FormatNumberSamples
	{
		/// <summary>
		/// Created together with this object and read by every public report method, which pulls
		/// its inputs from it by VAR key instead of taking parameters.
		/// </summary>
		private VarValTable	varValTable = VarValTable.CreateInstance();


		public FormatNumberSamples()
		{
		}

		/// <summary>
		/// Report for the sample size needed to estimate a mean at a chosen confidence coefficient,
		/// allowable error and standard deviation estimate.
		/// </summary>
		public void Sample_Size_Estimate_Mean()
		{
			double  ConfCoef;
			double	Delta;
			double	Stdv;

			// Each entry is cast explicitly to double, so the value stored under these keys must
			// convert by that cast or the read fails before any window is created.
			ConfCoef = ((double) varValTable[VAR.d_SAMPLE_SIZES_ESTIMATE_MEAN_CONFCOEF]);
			Delta    = ((double) varValTable[VAR.d_SAMPLE_SIZES_ESTIMATE_MEAN_DELTA]);
			Stdv     = ((double) varValTable[VAR.d_SAMPLE_SIZES_ESTIMATE_MEAN_STDV]);


			// The reference cast to Output throws if the created window is of another type. The
			// same object is then used through its IOutputFormatter interface for all printing.
			Output	    output = (Output) WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "SizeMean");
			IOutputFormatter   outF   = output;
			// The header and body get the same three values, so the echoed options always match
			// the numbers used in the computation.
			Estimate_Mean_Header(ConfCoef, Delta, Stdv, outF);
			Sample_Size_Estimate_Mean_Body(ConfCoef, Delta, Stdv, outF);
			
			// Shown only after every line is written, so the window opens with the full report.
			output.Show();
		}

		/// <summary>
		/// Prints two title lines, the computation time, and the three user inputs, then a blank
		/// spacer before the body. The standard deviation row's label is held in a local so it can
		/// be passed in the same call shape as the other rows.
		/// </summary>
		private void Estimate_Mean_Header(double ConfCoef, double Delta, double Stdv, IOutputFormatter outF)
		{
			string	seg;
			string	label;

			label = "Estimate of Standard Deviation";

			seg = "  Sample Size for Estimation of Mean";
			outF.PrintHeaderTitle(3, 9, seg);
			seg = "  Based on Specified Values of Decision Parameters/DQOs (Data Quality Objectives)";
			outF.PrintHeaderTitle(3, 9, seg);

			// Each value after the first row is prefixed with two spaces, except the confidence
			// row, which is built from SForm's confidence string with a "%" appended.
			outF.PrintHeaderLine("Date/Time of Computation", "  " + SForm.get_Date_Time_String());
			outF.PrintHeaderLine("User Selected Options", "");
			// Unlike the acceptance-sampling header, which prints ConfCoef.ToString() as is, this
			// row formats the coefficient through SForm and adds a percent sign.
			outF.PrintHeaderLine("Confidence Coefficient",   SForm.get_Confidence_Coefficient_String(ConfCoef) + "%");
			outF.PrintHeaderLine("Allowable Error Margin",   "  " + Delta.ToString());
			outF.PrintHeaderLine(label,                        "  " + Stdv.ToString());

			outF.PrintBlankLine(12);
		}

		/// <summary>
		/// Computes one minimum sample size with SSize.calc_Mean_Sample_Size and prints it under a
		/// column heading. The confidence coefficient is placed in the left column as the row
		/// label.
		/// </summary>
		private void Sample_Size_Estimate_Mean_Body(double ConfCoef, double Delta, double Stdv, IOutputFormatter outF)
		{
			int Ns;
			int[] tLen = new int[] { 4, 3 };

			// This is the only computation in the report; the header shows inputs only.
			Ns = SSize.calc_Mean_Sample_Size(ConfCoef, Delta, Stdv);

			string spa = "                      ";

			outF.PrintTwoColumnLine(tLen, "", " Approximate Minimum Sample Size");
			// The spa run of spaces pushes the count further right in its column. get_String with
			// false formats the integer for display.
			outF.PrintTwoColumnLine(tLen, SForm.get_Confidence_Coefficient_String(ConfCoef) + 
				                        "% Confidence Coefficient:  ", spa + SForm.get_String(false, Ns));
		}

		/// <summary>
		/// Shared header for the single-sample t, sign and Wilcoxon signed rank tests and the
		/// two-sample t and Wilcoxon-Mann-Whitney tests. The guiType only picks the title and the
		/// label of the last input row. The four numeric rows are printed identically for every
		/// test.
		/// </summary>
		private void Sample_Size_Header(GUITYPE guiType, double Alpha, double Beta, double Delta, double Stdv, IOutputFormatter outF)
		{
			string	seg = "";
			string	label = "";

			// The two-sample t test labels its spread input "Estimate of Pooled SD", while the
			// others say "Estimate of Standard Deviation". There is no default branch, so any
			// other guiType leaves seg and label as empty strings, and an empty title and row
			// label are printed.
			switch (guiType)
			{
				case GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_T_TEST :
					label = "Estimate of Standard Deviation";
					seg = "  Sample Sizes for Single Sample t Test";
					break;
				case GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_SIGN_TEST :
					label = "Estimate of Standard Deviation";
					seg = "  Sample Sizes for Single Sample Sign Test";
					break;
				case GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_WSR_TEST :
					label = "Estimate of Standard Deviation";
					seg = "  Sample Sizes for Single Sample Wilcoxon Signed Rank Test";
					break;
				case GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_T_TEST :
					label = "Estimate of Pooled SD";
					seg = "  Sample Sizes for Two Sample t Test";
					break;
				case GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_WMW_TEST :
					label = "Estimate of Standard Deviation";
					seg = "  Sample Sizes for Two Sample Wilcoxon-Mann-Whitney Test";
					break;
			}
			// After the switch, seg is reused for the fixed second title line. The first title
			// must therefore be printed before it is overwritten.
			outF.PrintHeaderTitle(4, 8, seg);
			seg = "  Based on Specified Values of Decision Parameters/DQOs (Data Quality Objectives)";
			outF.PrintHeaderTitle(4, 8, seg);

			outF.PrintHeaderLine(4, 8, "Date/Time of Computation", "  " + SForm.get_Date_Time_String());
			outF.PrintHeaderLine(4, 8, "User Selected Options", "");
			outF.PrintHeaderLine(4, 8, "False Rejection Rate [Alpha]", "  " + Alpha.ToString());
			outF.PrintHeaderLine(4, 8, "False Acceptance Rate [Beta]", "  " + Beta.ToString());
			outF.PrintHeaderLine(4, 8, "Width of Gray Region [Delta]", "  " + Delta.ToString());
			outF.PrintHeaderLine(4, 8, label,                        "  " + Stdv.ToString());
			outF.PrintBlankLine(12);
		}

		/// <summary>
		/// Header for the single-sample proportion report, built like Sample_Size_Header but with a
		/// fixed title. The value passed in as Stdv is printed under the P0 label; its caller
		/// passes Pzero in that position.
		/// </summary>
		private void Proportion_Header(double Alpha, double Beta, double Delta, double Stdv, IOutputFormatter outF)
		{
			string	seg;
			string	label;

			// The label names the proportion or action level even though the parameter carrying
			// its value is named Stdv.
			label = "Proportion/Action Level [P0]";
			seg = "  Sample Sizes for Single Sample Proportion Test";
			outF.PrintHeaderTitle(4, 8, seg);
			seg = "  Based on Specified Values of Decision Parameters/DQOs (Data Quality Objectives)";
			outF.PrintHeaderTitle(4, 8, seg);

			outF.PrintHeaderLine(4, 8, "Date/Time of Computation", "  " + SForm.get_Date_Time_String());
			outF.PrintHeaderLine(4, 8, "User Selected Options", "");
			outF.PrintHeaderLine(4, 8, "False Rejection Rate [Alpha]", "  " + Alpha.ToString());
			outF.PrintHeaderLine(4, 8, "False Acceptance Rate [Beta]", "  " + Beta.ToString());
			outF.PrintHeaderLine(4, 8, "Width of Gray Region [Delta]", "  " + Delta.ToString());
			outF.PrintHeaderLine(4, 8, label,                        "  " + Stdv.ToString());
			outF.PrintBlankLine(12);
		}

		/// <summary>
		/// Single-sample t test report that reads alpha, beta, delta and standard deviation from
		/// the table. It then prints the shared header and the one-sided and two-sided sizes.
		/// </summary>
		public void Sample_Size_Hypothesis_Tests_SST_T_Test()
		{
			double	Alpha;
			double	Beta;
			double	Delta;
			double	Stdv;

			Alpha = ((double) varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_T_TEST_ALPHA]);
			Beta  = ((double) varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_T_TEST_BETA]);
			Delta = ((double) varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_T_TEST_DELTA]);
			Stdv  = ((double) varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_T_TEST_STDV]);

			// The string passed to CreateWindow differs between some reports and is shared by
			// others, such as the two-sample tests and acceptance sampling.
			Output	    output = (Output) WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "SizeSStTest");
			IOutputFormatter   outF   = output;
			Sample_Size_Header(GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_T_TEST, Alpha, Beta, Delta, Stdv, outF);
			Sample_Size_Hypothesis_Tests_SST_T_Test_Body(Alpha, Beta, Delta, Stdv, outF);
			
			output.Show();
		}
		/// <summary>
		/// Computes one-sided and two-sided sizes with separate SSize calls and prints them as two
		/// rows under one heading row with an empty left cell.
		/// </summary>
		private void Sample_Size_Hypothesis_Tests_SST_T_Test_Body
			(double Alpha, double Beta, double Delta, double Stdv, IOutputFormatter outF)
		{
			int	Ns_Single, Ns_Double_Sided;
			
			Ns_Single  = SSize.calc_Single_Sample_t_Test_Single_Side(Alpha, Beta, Delta, Stdv);
			Ns_Double_Sided = SSize.calc_Single_Sample_t_Test_Double_Sided(Alpha, Beta, Delta, Stdv);

			int[] tLen = new int[] { 4, 3 };
			string spa = "                      ";

			outF.PrintTwoColumnLine(tLen,                         "",                                  " Approximate Minimum Sample Size");
			outF.PrintTwoColumnLine(tLen, "Single Sided Alternative Hypothesis:  ", spa + SForm.get_String(false, Ns_Single));
			outF.PrintTwoColumnLine(tLen,   "Two Sided Alternative Hypothesis:  ", spa + SForm.get_String(false, Ns_Double_Sided));
		}

		/// <summary>
		/// Single-sample proportion report. It differs from the other hypothesis-test reports
		/// because SSize can report that a configuration is not feasible.
		/// </summary>
		public void Sample_Size_Hypothesis_Tests_SST_Proportion()
		{
			double	Alpha;
			double	Beta;
			double	Delta;
			double	Pzero;

			Alpha = ((double) varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_PROPORTION_ALPHA]);
			Beta  = ((double) varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_PROPORTION_BETA]);
			Delta = ((double) varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_PROPORTION_DELTA]);
			Pzero = ((double) varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_PROPORTION_PROPORTION]);

			// Pzero takes the place that Stdv holds in the other reports, both for the header and
			// the body.
			Output	    output = (Output) WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "SizeSSProp");
			IOutputFormatter   outF   = output;
			Proportion_Header(Alpha, Beta, Delta, Pzero, outF);
			Sample_Size_Hypothesis_Tests_SST_Proportion_Body(Alpha, Beta, Delta, Pzero, outF);
			
			output.Show();
		}
		
		/// <summary>
		/// Prints the right-sided, left-sided and two-sided results. Each result is either a count
		/// or a "Not Feasible" message, chosen by the flags that SSize returns through out
		/// parameters. Rows that show the message use tLenNF instead of tLen.
		/// </summary>
		private void Sample_Size_Hypothesis_Tests_SST_Proportion_Body
			(double Alpha, double Beta, double Delta, double Pzero, IOutputFormatter outF)
		{
			bool	l2r, r2l, lowerOk, upperOk, tSide;
			int	Nl, Nu;
			
			// l2r decides whether Ns1 is printed for the right-sided row and r2l decides for Ns2
			// on the left-sided row. When a flag is false, the computed count is ignored and the
			// message row is printed instead.
			int Ns1 = SSize.calc_Single_Sample_Proportion_Form_1(Alpha, Beta, Delta, Pzero, out l2r);
			int Ns2 = SSize.calc_Single_Sample_Proportion_Form_2(Alpha, Beta, Delta, Pzero, out r2l);
			// Form 3 returns a combined count Ns3 together with separate lower and upper counts Nl
			// and Nu, their feasibility flags, and tSide. These drive the two-sided branch below.
			int Ns3 = SSize.calc_Single_Sample_Proportion_Form_3(Alpha, Beta, Delta, Pzero, out lowerOk, out upperOk, out tSide, out Nl, out Nu);

			int[] tLen = new int[] { 4, 3 };
			int[] tLenNF = new int[] { 4, 6 };
			string spa = "                      ";

			// This heading row has no leading space, unlike the heading rows in the other bodies.
			outF.PrintTwoColumnLine(tLen,                           "",                                                "Approximate Minimum Sample Size");
			// The out flags are assigned by the SSize calls above, so all three calls must run
			// before any of these branches.
			if (l2r)
				outF.PrintTwoColumnLine(tLen, "Right Sided Alternative Hypothesis:  ", spa + SForm.get_String(false, Ns1));
			else
				outF.PrintTwoColumnLine(tLenNF, "Right Sided Alternative Hypothesis:  ",       "  Not Feasible - Please check your Decision Parameters/DQOs");
			if (r2l)
				outF.PrintTwoColumnLine(tLen,  "Left Sided Alternative Hypothesis:  ", spa + SForm.get_String(false, Ns2));
			else
				outF.PrintTwoColumnLine(tLenNF,  "Left Sided Alternative Hypothesis:  ",       "  Not Feasible - Please check your Decision Parameters/DQOs");

			outF.PrintBlankLine(7);

			// The first branch is for when both one-sided bounds are feasible. In that case only
			// the combined "max(...)" row is printed, and Ns3 is not shown.
			if (lowerOk && upperOk)
			{
				// The row shows the text "max(Nl, Nu)" rather than the larger number itself. For
				// example, Nl = 12 and Nu = 15 print as "max(12, 15)". Trim strips padding from
				// the formatted counts so they sit tight inside the parentheses.
				outF.PrintTwoColumnLine(tLen,   "Two Sided Alternative Hypothesis:  ",  "                 max(" +
					                                                       SForm.get_String(false, Nl).Trim()
					                                                       + ", " +
                                                                      SForm.get_String(false, Nu).Trim() + ")");
				// Returning here skips the lower and upper rows and the Ns3 row below.
				return;
			}
			// Reached only when at least one bound is infeasible. If tSide is also false, the
			// whole two-sided case is reported as not feasible in a single row.
			if (!tSide)
			{
				outF.PrintTwoColumnLine(tLenNF,  "Two Sided Alternative Hypothesis:  ",       "  Not Feasible - Please check your Decision Parameters/DQOs");
				return;
			}


			// With tSide true, each bound gets its own row, either a count or the message. For
			// example, lowerOk true and upperOk false prints Nl on the Lower row and "Not
			// Feasible" on the Upper row.
			if (lowerOk)
				outF.PrintTwoColumnLine(tLen, "Two Sided Alternative Hypothesis (Lower):  ", spa + SForm.get_String(false, Nl));
			else
				outF.PrintTwoColumnLine(tLenNF, "Two Sided Alternative Hypothesis (Lower):  ",       "  Not Feasible - Please check your Decision Parameters/DQOs");
			if (upperOk)
				outF.PrintTwoColumnLine(tLen, "Two Sided Alternative Hypothesis (Upper):  ", spa + SForm.get_String(false, Nu));
			else
				outF.PrintTwoColumnLine(tLenNF, "Two Sided Alternative Hypothesis (Upper):  ",       "  Not Feasible - Please check your Decision Parameters/DQOs");
			
			// Ns3 is printed on this path whatever the two bound flags are, after the lower and
			// upper rows.
			outF.PrintTwoColumnLine(tLen,   "Two Sided Alternative Hypothesis:  ",  spa + SForm.get_String(false, Ns3));
		}

		/// <summary>
		/// Sign test report; it follows the same read, header, body and show sequence as the t test
		/// but uses the sign-test keys and title.
		/// </summary>
		public void Sample_Size_Hypothesis_Tests_SST_Sign_Test()
		{
			double	Alpha;
			double	Beta;
			double	Delta;
			double	Stdv;

			Alpha = ((double) varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_SIGN_TEST_ALPHA]);
			Beta  = ((double) varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_SIGN_TEST_BETA]);
			Delta = ((double) varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_SIGN_TEST_DELTA]);
			Stdv  = ((double) varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_SIGN_TEST_STDV]);

			Output	    output = (Output) WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "SizeSS_Sign");
			IOutputFormatter   outF   = output;
			Sample_Size_Header(GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_SIGN_TEST, Alpha, Beta, Delta, Stdv, outF);
			Sample_Size_Hypothesis_Tests_SST_Sign_Test_Body(Alpha, Beta, Delta, Stdv, outF);
			
			output.Show();
		}
		/// <summary>
		/// Same layout as the t test body, with both sizes taken from the sign-test functions in
		/// SSize.
		/// </summary>
		private void Sample_Size_Hypothesis_Tests_SST_Sign_Test_Body
			(double Alpha, double Beta, double Delta, double Stdv, IOutputFormatter outF)
		{
			int	Ns_Single, Ns_Double_Sided;
			
			Ns_Single  = SSize.calc_Single_Sample_Sign_Test_Single_Side(Alpha, Beta, Delta, Stdv);
			Ns_Double_Sided = SSize.calc_Single_Sample_Sign_Test_Double_Sided(Alpha, Beta, Delta, Stdv);

			int[] tLen = new int[] { 4, 3 };
			string spa = "                      ";

			outF.PrintTwoColumnLine(tLen,                         "",                                  " Approximate Minimum Sample Size");
			outF.PrintTwoColumnLine(tLen, "Single Sided Alternative Hypothesis:  ", spa + SForm.get_String(false, Ns_Single));
			outF.PrintTwoColumnLine(tLen,   "Two Sided Alternative Hypothesis:  ", spa + SForm.get_String(false, Ns_Double_Sided));
		}

		/// <summary>
		/// Wilcoxon signed rank test report; only the VAR keys, window name, title and SSize
		/// functions differ from the sign test.
		/// </summary>
		public void Sample_Size_Hypothesis_Tests_SST_WSR_Test()
		{
			double	Alpha;
			double	Beta;
			double	Delta;
			double	Stdv;

			Alpha = ((double) varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_WSR_TEST_ALPHA]);
			Beta  = ((double) varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_WSR_TEST_BETA]);
			Delta = ((double) varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_WSR_TEST_DELTA]);
			Stdv  = ((double) varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_WSR_TEST_STDV]);

			Output	    output = (Output) WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "SizeSStWSR");
			IOutputFormatter   outF   = output;
			Sample_Size_Header(GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_WSR_TEST, Alpha, Beta, Delta, Stdv, outF);
			Sample_Size_Hypothesis_Tests_SST_WSR_Test_Body(Alpha, Beta, Delta, Stdv, outF);
			
			output.Show();
		}
		/// <summary>
		/// Prints the one-sided and two-sided signed rank sizes in the common two-row layout.
		/// </summary>
		private void Sample_Size_Hypothesis_Tests_SST_WSR_Test_Body
			(double Alpha, double Beta, double Delta, double Stdv, IOutputFormatter outF)
		{
			int	Ns_Single, Ns_Double_Sided;
			
			Ns_Single  = SSize.calc_Single_Sample_WSR_Test_Single_Side(Alpha, Beta, Delta, Stdv);
			Ns_Double_Sided = SSize.calc_Single_Sample_WSR_Test_Double_Sided(Alpha, Beta, Delta, Stdv);

			int[] tLen = new int[] { 4, 3 };
			string spa = "                      ";

			outF.PrintTwoColumnLine(tLen,                         "",                                  " Approximate Minimum Sample Size");
			outF.PrintTwoColumnLine(tLen, "Single Sided Alternative Hypothesis:  ", spa + SForm.get_String(false, Ns_Single));
			outF.PrintTwoColumnLine(tLen,   "Two Sided Alternative Hypothesis:  ", spa + SForm.get_String(false, Ns_Double_Sided));
		}

		/// <summary>
		/// Two-sample t test report. Its standard deviation input is shown in the header as a
		/// pooled estimate.
		/// </summary>
		public void Sample_Size_Hypothesis_Tests_2ST_T_Test()
		{
			double	Alpha;
			double	Beta;
			double	Delta;
			double	Stdv;

			Alpha = ((double) varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_T_TEST_ALPHA]);
			Beta  = ((double) varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_T_TEST_BETA]);
			Delta = ((double) varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_T_TEST_DELTA]);
			Stdv  = ((double) varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_T_TEST_STDV]);

			Output	    output = (Output) WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "SizeSStTest");
			IOutputFormatter   outF   = output;
			Sample_Size_Header(GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_T_TEST, Alpha, Beta, Delta, Stdv, outF);
			Sample_Size_Hypothesis_Tests_2ST_T_Test_Body(Alpha, Beta, Delta, Stdv, outF);
			
			output.Show();
		}
		/// <summary>
		/// The spread argument is named Pooled_Stdv here and passed unchanged to both two-sample t
		/// functions.
		/// </summary>
		private void Sample_Size_Hypothesis_Tests_2ST_T_Test_Body
			(double Alpha, double Beta, double Delta, double Pooled_Stdv, IOutputFormatter outF)
		{
			int	Ns_Single, Ns_Double_Sided;
			
			Ns_Single  = SSize.calc_Two_Sample_t_Test_Single_Side(Alpha, Beta, Delta, Pooled_Stdv);
			Ns_Double_Sided = SSize.calc_Two_Sample_t_Test_Double_Sided(Alpha, Beta, Delta, Pooled_Stdv);

			int[] tLen = new int[] { 4, 3 };
			string spa = "                      ";

			outF.PrintTwoColumnLine(tLen,                         "",                                  " Approximate Minimum Sample Size");
			outF.PrintTwoColumnLine(tLen, "Single Sided Alternative Hypothesis:  ", spa + SForm.get_String(false, Ns_Single));
			outF.PrintTwoColumnLine(tLen,   "Two Sided Alternative Hypothesis:  ", spa + SForm.get_String(false, Ns_Double_Sided));
		}

		/// <summary>
		/// Two-sample Wilcoxon-Mann-Whitney report. Its body prints two sets of sizes from the same
		/// four inputs.
		/// </summary>
		public void Sample_Size_Hypothesis_Tests_2ST_WMW_Test()
		{
			double	Alpha;
			double	Beta;
			double	Delta;
			double	Stdv;

			Alpha = ((double) varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_WMW_TEST_ALPHA]);
			Beta  = ((double) varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_WMW_TEST_BETA]);
			Delta = ((double) varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_WMW_TEST_DELTA]);
			Stdv  = ((double) varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_WMW_TEST_STDV]);

			Output	    output = (Output) WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "SizeSStTest");
			IOutputFormatter   outF   = output;
			Sample_Size_Header(GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_WMW_TEST, Alpha, Beta, Delta, Stdv, outF);
			Sample_Size_Hypothesis_Tests_2ST_WMW_Test_Body(Alpha, Beta, Delta, Stdv, outF);
			
			output.Show();
		}

		/// <summary>
		/// Computes four sizes from identical inputs: one-sided and two-sided WMW, then one-sided
		/// and two-sided from the MARSSIM WRS functions. They are printed as two blocks.
		/// </summary>
		private void Sample_Size_Hypothesis_Tests_2ST_WMW_Test_Body
			(double Alpha, double Beta, double Delta, double Stdv, IOutputFormatter outF)
		{
			int	Ns_Single, Ns_Double_Sided;
			int	Ns_MARSSIM_Single, Ns_MARSSIM_Double_Sided;
			
			Ns_Single          = SSize.calc_Two_Sample_WMW_Test_Single_Side(Alpha, Beta, Delta, Stdv);
			Ns_Double_Sided    = SSize.calc_Two_Sample_WMW_Test_Double_Sided(Alpha, Beta, Delta, Stdv);
			// The second pair uses separate SSize functions, so the two blocks can show different
			// counts for the same parameters.
			Ns_MARSSIM_Single  = SSize.calc_Two_Sample_WRS_MARSSIM_Test_Single_Side(Alpha, Beta, Delta, Stdv);
			Ns_MARSSIM_Double_Sided = SSize.calc_Two_Sample_WRS_MARSSIM_Test_Double_Sided(Alpha, Beta, Delta, Stdv);

			int[] tLen = new int[] { 4, 3 };
			string spa = "                      ";

			outF.PrintTwoColumnLine(tLen,                         "",                                  " Approximate Minimum Sample Size");
			outF.PrintTwoColumnLine(tLen, "Single Sided Alternative Hypothesis:  ", spa + SForm.get_String(false, Ns_Single));
			outF.PrintTwoColumnLine(tLen,   "Two Sided Alternative Hypothesis:  ", spa + SForm.get_String(false, Ns_Double_Sided));
			outF.PrintBlankLine(7);
			// A blank spacer and a black heading separate the MARSSIM block. That block repeats
			// the heading row and the two size rows.
			outF.PrintHeading("MARSSIM WRS Test (Noether, 1987)", 7, System.Drawing.Color.Black);
			outF.PrintTwoColumnLine(tLen,                         "",                                  " Approximate Minimum Sample Size");
			outF.PrintTwoColumnLine(tLen, "Single Sided Alternative Hypothesis:  ", spa + SForm.get_String(false, Ns_MARSSIM_Single));
			outF.PrintTwoColumnLine(tLen,   "Two Sided Alternative Hypothesis:  ", spa + SForm.get_String(false, Ns_MARSSIM_Double_Sided));
		}

		/// <summary>
		/// Acceptance sampling report, built from an allowed count of non-conforming items, a
		/// confidence coefficient and a proportion. It prints exact and approximate sample sizes.
		/// </summary>
		public void Sample_Size_Acceptance_Sampling()
		{
			int		M;
			double	ConfCoef;
			double	Prop;

			// The allowed count is read with an int key and cast to int, while the other two
			// inputs are cast to double.
			M        = ((int)    varValTable[VAR.i_SAMPLE_SIZES_ACCEPTANCE_EXCEEDANCE]);
			ConfCoef = ((double) varValTable[VAR.d_SAMPLE_SIZES_ACCEPTANCE_CONFCOEF]);
			Prop     = ((double) varValTable[VAR.d_SAMPLE_SIZES_ACCEPTANCE_PROPORTION]);

			Output	    output = (Output) WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "SizeSStTest");
			IOutputFormatter   outF   = output;
			Sample_Size_Acceptance_Sampling_Header(M, ConfCoef, Prop, outF);
			Sample_Size_Acceptance_Sampling_Body(M, ConfCoef, Prop, outF);
			
			output.Show();
		}

		/// <summary>
		/// Prints the acceptance-sampling titles and inputs in the order confidence, proportion,
		/// then allowed count, followed by a spacer line.
		/// </summary>
		private void Sample_Size_Acceptance_Sampling_Header(int m, double ConfCoef, double Prop, IOutputFormatter outF)
		{
			string	seg;

			seg = "  Acceptance Sampling for Pre-specified Proportion of Non-conforming Items";
			outF.PrintHeaderTitle(5, 7, seg);
			seg = "  Based on Specified Values of Decision Parameters/DQOs";
			outF.PrintHeaderTitle(5, 7, seg);

			outF.PrintHeaderLine(5, 7, "Date/Time of Computation", "  " + SForm.get_Date_Time_String());
			outF.PrintHeaderLine(5, 7, "User Selected Options", "");
			// The confidence coefficient is printed with ToString and no percent sign, unlike the
			// mean report.
			outF.PrintHeaderLine(5, 7, "Confidence Coefficient", "  " + ConfCoef.ToString());
			outF.PrintHeaderLine(5, 7, "Pre-specified proportion of non-conforming items in the lot", "  " + Prop.ToString());
			outF.PrintHeaderLine(5, 7, "Number of allowable non-conforming items in the lot", "  " + m.ToString());
			outF.PrintBlankLine(12);
		}

		/// <summary>
		/// Computes the exact and approximate sizes and prints them in rows labelled by method. It
		/// uses tLen values {5, 3} and ends with a blank spacer line.
		/// </summary>
		private void Sample_Size_Acceptance_Sampling_Body(int m, double ConfCoef, double Prop, IOutputFormatter outF)
		{
			int Ns_Exact, Ns_Approx;

			int[] tLen = new int[] { 5, 3 };
			string spa = "                      ";

			// Both sizes use the same three inputs, so the two rows can be compared directly for
			// one configuration.
			Ns_Exact  = SSize.calc_Tolerance_Exact(m, ConfCoef, Prop);
			Ns_Approx = SSize.calc_Tolerance_Approximate(m, ConfCoef, Prop);

			outF.PrintTwoColumnLine(tLen,                         "",                                           " Approximate Minimum Sample Size");
			// Each row's left column names the method and the right column holds the space-padded
			// count from get_String.
			outF.PrintTwoColumnLine(tLen, "Exact Binomial/Beta Distribution",      spa + SForm.get_String(false, Ns_Exact));
			outF.PrintTwoColumnLine(tLen, "Approximate Chisquare Distribution (Tukey-Scheffe)", spa + SForm.get_String(false, Ns_Approx));
			outF.PrintBlankLine(7);
		}
	}
}
