/*
 * Builds a text report for a two-sample t-test that compares site (area of concern) data with
 * background data. The header method prints the user's options: file name, precision, confidence
 * coefficient, substantial difference and the chosen hypothesis form. The body method removes
 * missing values from both samples and computes raw statistics for each. It runs pooled and
 * Welch-Satterthwaite tests only for the form selected by the form code (0 to 3), then ends with
 * an F test of equal variances. Both methods read the same keys from the VarValTable and write
 * every row through the IOutputFormatter passed in.
 */
#region Using Directives

using System;
using System.Drawing;

using ScoutLib;

#endregion
//-----------------------------------------------------------------------
namespace CyriRel
{
/// <summary>
/// Class StatsLibOutputFormatter
/// </summary>
public partial class StatsLibOutputFormatter
{
/// <summary>
/// Prints the option block that goes above the test results, one label/value row per option, with
/// the title row in brown bold and the others in black.
/// </summary>
public void menuHT_TS_FULL_T_TEST_Header(
	string				fileName,
	IOutputFormatter	outputF, 
	VarValTable			varValTable)
{
	// One two-cell buffer is refilled and reprinted for every row, so each row must set both cells
	// before PrintLine.
	string[]	outStr 		= new string[2];

	// Width entries pair by index with the label cell and the value cell; the formatter receives
	// them as given.
	int[]				widths 		= {3, 9};

	//-------------------------

	FontStyle[]		aFonts		= new FontStyle[2];  aFonts[0] = FontStyle.Bold; aFonts[1] = FontStyle.Bold;
	// Left at its default of FontStyle.Regular, so option rows print in regular type while the
	// title row uses aFonts (bold).
	FontStyle[]		aFonts1		= new FontStyle[2];
	Color[]			aColors  	= new Color[2];		 aColors[0] = Color.Brown; aColors[1] = Color.Brown;
	Color[]			aColors1	= new Color[2];		 aColors1[0] = Color.Black; aColors1[1] = Color.Black;

	// Labels are right-justified and values left-justified, so each label sits directly against
	// its value.
	char[]			aJustify 	= {'r', 'l'};

	//-------------------------

	outStr[0] 	= "";
	// The title goes in the value column with an empty label cell.
	outStr[1] 	= "t-Test Site vs Background Comparison for Full Data Sets without NDs";
	outputF.PrintLine(outStr, widths, aFonts, aColors, aJustify);

	outStr[0] 	= "User Selected Options";
	outStr[1] 	= "";
	outputF.PrintLine(outStr, widths, aFonts, aColors1, aJustify);

	outStr[0] 	= "From File   ";
	outStr[1] 	=  fileName; 
	outputF.PrintLine(outStr, widths, aFonts1, aColors1, aJustify);

	outStr[0] 	= "Full Precision   ";
	outStr[1] 	= ((bool)varValTable[VAR.b_FULL_PRECISION])             ? "ON" : "OFF"; 
	outputF.PrintLine(outStr, widths, aFonts1, aColors1, aJustify);

	//-------------------------

	double	cc 			= (double)varValTable[VAR.d_HT_TS_FULL_T_TEST_CC];
	// The confidence coefficient, for example 0.95, is formatted by SForm and given a percent
	// sign.
	string	ccStr 		= SForm.get_Confidence_Coefficient_String (cc) + "%";

	outStr[0] 	= "Confidence Coefficient   ";
	// Removes any leading spaces from the formatted coefficient so it lines up with the other
	// left-justified values.
	outStr[1] 	= ccStr.TrimStart(' ');				
	outputF.PrintLine(outStr, widths, aFonts1, aColors1, aJustify);

	double	danger			= (double)varValTable[VAR.d_HT_TS_FULL_T_TEST_SUBDIFF];
	outStr[0] 	= "Substantial Difference (S)   ";
	// Printed with three decimals, for example 1.5 becomes "1.500".
	outStr[1] 	= danger.ToString("F3"); 
	outputF.PrintLine(outStr, widths, aFonts1, aColors1, aJustify);

	// The form code selects the hypothesis wording here and selects the test branch in the body
	// method; only the values 0 to 3 set a new text.
	int	formCode 		= (int)varValTable[VAR.i_HT_TS_FULL_T_TEST_FORM_CODE];

	outStr[0] 	= "Selected Null Hypothesis   ";
	// Form codes 1 and 2 both show "(Form 2)"; code 2 is the variant shifted by the substantial
	// difference S.
	if		(formCode == 0)		outStr[1] = "Site or AOC Mean Less Than or Equal to Background Mean (Form 1)";
	else if	(formCode == 1)		outStr[1] = "Site or AOC Mean Greater Than or Equal to Background Mean (Form 2)";
	else if	(formCode == 2)		outStr[1] = "Site or AOC Mean Greater Than or Equal to Background Mean + Substantial Difference, S (Form 2) ";
	else if	(formCode == 3)		outStr[1] = "Site or AOC Mean Equal to Background Mean (Two Sided Alternative)";
	outputF.PrintLine(outStr, widths, aFonts1, aColors1, aJustify);

	outStr[0] 	= "Alternative Hypothesis   ";
	if		(formCode == 0)		outStr[1] = "Site or AOC Mean Greater Than the Background Mean";
	else if	(formCode == 1)		outStr[1] = "Site or AOC Mean Less Than the Background Mean";
	else if	(formCode == 2)		outStr[1] = "Site or AOC Mean Less Than the Background Mean + S";
	else if	(formCode == 3)		outStr[1] = "Site or AOC Mean Not Equal to Background Mean";
	outputF.PrintLine(outStr, widths, aFonts1, aColors1, aJustify);

	// An empty brown heading closes the option block.
	outputF.PrintHeading("", 12, Color.Brown);

	return;
}
//-----------------------------------------------------------------------
public void menuHT_TS_FULL_T_TEST_Body(
	double []			aocDataArray,
	double []			backDataArray,
	string			aocColumnName, 
	string			backColumnName,
	IOutputFormatter	outputF, 
	VarValTable			varValTable)
{
	// The body reads the same option keys as the header, so both sections of the report describe
	// the same settings.
	bool				isFullPrecision	= (bool)varValTable[VAR.b_FULL_PRECISION];
	double				userPValue		= (double)varValTable[VAR.d_HT_TS_FULL_T_TEST_CC];
	double				SubstantialDiff	= (double)varValTable[VAR.d_HT_TS_FULL_T_TEST_SUBDIFF];
	int					formCode		= (int)varValTable[VAR.i_HT_TS_FULL_T_TEST_FORM_CODE];

	// For example, a confidence of 0.95 gives alpha = 0.05; the p-values are compared against this
	// alpha and the tables print it as the "t (...)" column label.
	double				alpha			= 1.0 - userPValue;		// Convert Confidence to alpha-risk

	// The missing count is taken from the original array before it is replaced. N1 is counted
	// again afterwards so that every later statistic uses the size of the filtered array.
	int	N1 				= PStat.calc_Number_Observations(aocDataArray);
	int	NMiss1 			= PStat.get_No_Observation_Count(N1, aocDataArray);
			aocDataArray = PStat.get_Scout_Fix_Data_Array(N1, aocDataArray);	// Remove Missing Observations

	N1 				= PStat.calc_Number_Observations(aocDataArray);
	// The background sample goes through the same count, missing count, filter and recount steps
	// as the site sample.
	int	N2 				= PStat.calc_Number_Observations(backDataArray);
	int	NMiss2 			= PStat.get_No_Observation_Count(N2, backDataArray);
			backDataArray = PStat.get_Scout_Fix_Data_Array(N2, backDataArray);	// Remove Missing Observations
	N2 				= PStat.calc_Number_Observations(backDataArray);

	//-----------------------------------------------------

	int		d1 						= Calc.Distinct_Count(N1, aocDataArray);
	// Distinct counts, like all the statistics below, use the filtered arrays and their recounted
	// sizes.
	int		d2 						= Calc.Distinct_Count(N2, backDataArray);

	double	aocMin 					= GStat.calc_Minimum				(N1, aocDataArray);
	double	backMin					= GStat.calc_Minimum				(N2, backDataArray);

	double	aocMax					= GStat.calc_Maximum				(N1, aocDataArray);
	double	backMax					= GStat.calc_Maximum				(N2, backDataArray);

	double	aocMean					= GStat.calc_Mean					(N1, aocDataArray);
	double	backMean				= GStat.calc_Mean					(N2, backDataArray);

	double	aocMedian				= GStat.calc_Median					(N1, aocDataArray);
	double	backMedian				= GStat.calc_Median					(N2, backDataArray);

	double	aocSE					= GStat.calc_Standard_Error_of_the_Mean	(N1, aocDataArray);
	double	backSE					= GStat.calc_Standard_Error_of_the_Mean	(N2, backDataArray);

	// Standard deviation and variance take the mean computed above, so the means must be computed
	// first.
	double	aocSD					= GStat.calc_Standard_Deviation		(N1, aocMean, aocDataArray);
	double	backSD					= GStat.calc_Standard_Deviation		(N2, backMean, backDataArray);

	double	aocVar					= GStat.calc_Variance				(N1, aocMean, aocDataArray);
	double	backVar					= GStat.calc_Variance				(N2, backMean, backDataArray);

	// The square root of this pooled variance is printed later as "Pooled SD" for every form.
	double	Pooled_Var				= HT.calc_Pooled_Variance						(N1, aocDataArray, N2, backDataArray);

	// The pooled t value, its degrees of freedom and the Welch-Satterthwaite values are computed
	// for every form code, although only forms 0 and 1 print Pooled_Test and Satterthwaite_Test
	// directly.
	double	Pooled_Test				= HT.calc_Pooled_Two_Sample_T_Test_Value		(N1, aocDataArray, N2, backDataArray);

	double	Pooled_Degree			= HT.calc_Pooled_Degrees_of_Freedom			(N1, N2);

	double	Satterthwaite_Test		= HT.calc_Satterthwaite_Test_Value			(N1, aocDataArray, N2, backDataArray);

	double	Satterthwaite_Degree	= HT.calc_Satterthwaite_Degrees_of_Freedom	(N1, aocDataArray, N2, backDataArray);

	//-------------------------------------------------

	double	pooledPValueForm1		= 0.0;
	// Each result variable keeps its zero, false or empty default unless the branch for its form
	// code fills it, and only that form's variables are printed later.
	double	critPooledForm1			= 0.0;
	bool	Pooled_Res_Form1		= false;
	string	PRF1					= "";

	double	satterthwaitePValueForm1	= 0.0;
	double	critSatterthwaiteForm1		= 0.0;
	bool	Satterthwaite_Res_Form1		= false;
	string	SRF1						= "";

	double	pooledPValueForm2			= 0.0;
	double	critPooledF2lt				= 0.0;
	double	critPooledF2gt				= 0.0;
	bool	Pooled_Res_Form2			= false;
	string	PRF2						= "";

	double	satterthwaitePValueForm2	= 0.0;
	double	critSatterthwaiteF2lt		= 0.0;
	double	critSatterthwaiteF2gt		= 0.0;
	bool	Satterthwaite_Res_Form2		= false;
	string	SRF2						= "";

	double	pooledTestDanger			= 0.0;
	double	critPooled2Sided			= 0.0;
	double	PPValue2Sided				= 0.0;
	bool	Pooled_Res2Sided			= false;
	string	PRF2Sided					= "";

	double	satterthwaiteTestDanger		= 0.0;
	double	critSatterthwaite2Sided		= 0.0;
	double	SPValue2Sided				= 0.0;
	bool	Satterthw_Res2Sided			= false;
	string	SRF2Sided					= "";

	if(formCode == 0)
		{
		// Form 0 is the upper-tail test: the p-value uses Form_1 and the critical values are
		// positive cutoffs.
		pooledPValueForm1		= HT.calc_T_Distribution_P_Value_Form_1	(Pooled_Test, Pooled_Degree);
		// The pooled cutoff truncates Pooled_Degree + 1 to an int. The Welch cutoff rounds first:
		// a Satterthwaite_Degree of 13.6 gives Math.Round(14.6) = 15, and 13.5 gives 14.5, which
		// Math.Round's default round-half-to-even turns into 14.
		critPooledForm1			= Calc.T_Cutoff ((int)(Pooled_Degree+1), userPValue);
		critSatterthwaiteForm1	= Calc.T_Cutoff ((int)Math.Round(Satterthwaite_Degree+1,0), userPValue);
		// The pooled decision is recomputed from the raw arrays and userPValue, while the Welch
		// decision compares the already computed test value with its cutoff.
		Pooled_Res_Form1		= HT.do_Pooled_Two_Sample_T_Test_Form_1_Test (N1, aocDataArray, N2, backDataArray, userPValue);
		PRF1					= HT.get_Form_1_String (Pooled_Res_Form1);
		Satterthwaite_Res_Form1 = HT.do_Satterthwaite_Form_1_Test (Satterthwaite_Test, critSatterthwaiteForm1);
		SRF1					= HT.get_Form_1_String (Satterthwaite_Res_Form1);
		satterthwaitePValueForm1= HT.calc_T_Distribution_P_Value_Form_1 (Satterthwaite_Test, Satterthwaite_Degree);
		}

	if(formCode == 1)
		{
		// Form 1 is the lower-tail test, so the cutoffs are negated to give the critical value
		// that is printed, for example 1.734 becomes -1.734.
		pooledPValueForm2		= HT.calc_T_Distribution_P_Value_Form_2	(Pooled_Test, 			Pooled_Degree);
		critPooledF2lt			= -Calc.T_Cutoff ((int)(Pooled_Degree+1), userPValue);
		critSatterthwaiteF2lt	= -Calc.T_Cutoff ((int)Math.Round(Satterthwaite_Degree+1,0), userPValue);
		Pooled_Res_Form2		= HT.do_Pooled_Two_Sample_T_Test_Form_2_Test (N1, aocDataArray, N2, backDataArray, userPValue);
		PRF2					= HT.get_Form_2_String (Pooled_Res_Form2);
		satterthwaitePValueForm2= HT.calc_T_Distribution_P_Value_Form_2 	(Satterthwaite_Test, 	Satterthwaite_Degree);
		// In this branch the Welch decision is taken from the arrays and userPValue, not from the
		// cutoff computed above.
		Satterthwaite_Res_Form2 = HT.do_Satterthwaite_Form_2_Test (N1, aocDataArray, N2, backDataArray, userPValue);
		SRF2					= HT.get_Form_2_String (Satterthwaite_Res_Form2);
		}
	
	if(formCode == 2)
		{
		// Form 2 recomputes both test values with the substantial difference passed in. These
		// replace Pooled_Test and Satterthwaite_Test in the printed table.
		pooledTestDanger		= HT.calc_Pooled_Two_Sample_T_Test_Value (N1, aocDataArray, N2, backDataArray, SubstantialDiff);
		// The negated cutoff is printed, and negated again in the test call so the test receives
		// the positive cutoff.
		critPooledF2lt			= -Calc.T_Cutoff ((int)(Pooled_Degree+1), userPValue);
		PPValue2Sided			= HT.calc_T_Distribution_P_Value_Form_2 (pooledTestDanger, 	Pooled_Degree);
		Pooled_Res2Sided		= HT.do_Two_Sample_T_Test_Form_2_Test (pooledTestDanger, -critPooledF2lt);
		// The string overloads that take SubstantialDiff produce the conclusion text for the
		// shifted hypothesis.
		PRF2Sided				= HT.get_Form_2_String (Pooled_Res2Sided, SubstantialDiff);
		satterthwaiteTestDanger	= HT.calc_Satterthwaite_Test_Value (N1, aocDataArray, N2, backDataArray, SubstantialDiff);
		critSatterthwaiteF2lt	= -Calc.T_Cutoff ((int)Math.Round(Satterthwaite_Degree+1,0), userPValue);
		SPValue2Sided			= HT.calc_T_Distribution_P_Value_Form_2 	(satterthwaiteTestDanger, 	Satterthwaite_Degree);
		Satterthw_Res2Sided		= HT.do_Satterthwaite_Form_2_Test (satterthwaiteTestDanger, -critSatterthwaiteF2lt);
		SRF2Sided				= HT.get_Form_2_String (Satterthw_Res2Sided, SubstantialDiff);
		}

	if(formCode == 3)
		{
		// Form 3 is two-sided: the test values are the unshifted ones, and the p-value comes from
		// the two-sided distribution call.
		pooledTestDanger		= HT.calc_Pooled_Two_Sample_T_Test_Value (N1, aocDataArray, N2, backDataArray);
		// The pooled two-sided critical value uses the pooled degrees plus one, as the Welch value
		// uses its rounded degrees plus one. For example, N1 = 8 and N2 = 12 give 19.
		critPooled2Sided		= HT.calc_Student_t_One_Sample_Critical_Value_2_Sided ((int)(Pooled_Degree+1), userPValue);
		PPValue2Sided			= HT.calc_T_Distribution_P_Value_2_Sided (pooledTestDanger, Pooled_Degree);
		// The result is true when the absolute t value is below the two-sided critical value, that
		// is, when the test value falls inside the acceptance region; get_Two_Sided_String turns
		// that flag into the conclusion text.
		if		(pooledTestDanger < 0)
			Pooled_Res2Sided		= (Math.Abs(pooledTestDanger) < critPooled2Sided);
		else
			Pooled_Res2Sided		= (Math.Abs(pooledTestDanger) < critPooled2Sided);
		PRF2Sided				= HT.get_Two_Sided_String (Pooled_Res2Sided);

		satterthwaiteTestDanger = HT.calc_Satterthwaite_Test_Value (N1, aocDataArray, N2, backDataArray);
		// The Welch two-sided cutoff uses the same rounded degrees-plus-one rule as the one-sided
		// forms.
		critSatterthwaite2Sided = HT.calc_Student_t_One_Sample_Critical_Value_2_Sided ((int)Math.Round(Satterthwaite_Degree+1,0), userPValue);
		SPValue2Sided			= HT.calc_T_Distribution_P_Value_2_Sided (satterthwaiteTestDanger, Satterthwaite_Degree);
		if		(satterthwaiteTestDanger < 0)
			Satterthw_Res2Sided		= (Math.Abs(satterthwaiteTestDanger) < critSatterthwaite2Sided);
		else
			Satterthw_Res2Sided		= (Math.Abs(satterthwaiteTestDanger) < critSatterthwaite2Sided);
		SRF2Sided				= HT.get_Two_Sided_String (Satterthw_Res2Sided);
		}

	// The F test of equal variances runs for every form code; pval and qval are its numerator and
	// denominator degrees of freedom, and both feed the F distribution p-value.
	double	pval				= HT.calc_Test_Of_Dispersion_Num_Df 	(N1, aocDataArray, N2, backDataArray);
	double	qval				= HT.calc_Test_Of_Dispersion_Den_Df 	(N1, aocDataArray, N2, backDataArray);
	double	ftest				= HT.calc_Test_Of_Dispersion_Test_Value (N1, aocDataArray, N2, backDataArray);
	double	fpVal				= HT.calc_F_Distribution_P_Value		(ftest, pval, qval);

	//-------------------------------

	int [] 			mWidths 	= {7};

	// mFonts, mColors and mJustify are shared by every single-column line below and are changed in
	// place, so each change lasts until the next assignment.
	FontStyle []	mFonts		= new FontStyle[1];  	mFonts[0] = FontStyle.Bold;
	Color []		mColors 	= new Color[1];		 	mColors[0] = Color.Black;
	char []			mJustify 	= {'l'};

	// The single-cell object buffer is reused for titles, blank lines and conclusions.
	object []		oOut		= new object[1];

	//-------------------------------

	oOut[0] = "";
	// A blank line separates the header block from the data-set names.
	outputF.PrintLine(oOut, mWidths, mFonts, mColors, mJustify);

	oOut[0] = "Area of Concern Data: " + aocColumnName;
	outputF.PrintLine(oOut, mWidths, mFonts, mColors, mJustify);

	oOut[0] = "Background Data: " + backColumnName;
	outputF.PrintLine(oOut, mWidths, mFonts, mColors, mJustify);

	oOut[0] = "";
	outputF.PrintLine(oOut, mWidths, mFonts, mColors, mJustify);
	
	//-------------------------

	mJustify[0]			= 'c';

	// Three-column layout for the raw-statistics title row: an empty label, then "Site" and
	// "Background".
	object		[]	sOut1	= new object[3];
	int			[]	sWidth1	= {4, 1, 2};
	FontStyle	[]	sFonts1	= new FontStyle[3];
	Color		[]	sColor1	= new Color[3];
					sColor1[0] = Color.Black;
					sColor1[1] = Color.Black;
					sColor1[2] = Color.Black;
	// Labels are right-justified against their values, as in the header.
	char		[]	sJustify1 = {'r', 'l', 'l'};

	object		[]	sOut2	= new object[4];
	int			[]	sWidth2	= {4, 1, 1, 1};
	FontStyle	[]	sFonts2	= new FontStyle[4];
	Color		[]	sColor2	= new Color[4];
					sColor2[0] = Color.Black;
					sColor2[1] = Color.Black;
					sColor2[2] = Color.Black;
					sColor2[3] = Color.Black;
	char		[]	sJustify2 = {'r', 'l', 'l', 'l'};

	// Five-column layout for the test table: method, DF, t value, critical value and p-value.
	object		[]	sOut3	= new object[5];
	int			[]	sWidth3	= {3, 1, 1, 1, 1};
	FontStyle	[]	sFonts3	= new FontStyle[5];
	Color		[]	sColor3	= new Color[5];
					sColor3[0] = Color.Black;
					sColor3[1] = Color.Black;
					sColor3[2] = Color.Black;
					sColor3[3] = Color.Black;
					sColor3[4] = Color.Black;
	char		[]	sJustify3 = {'l', 'c', 'c', 'c', 'c'};

	// Four-column layout for the variance-test table, with every column centered.
	object		[]	sOut4	= new object[4];
	int			[]	sWidth4	= {2, 2, 2, 1};
	FontStyle	[]	sFonts4	= new FontStyle[4];
	Color		[]	sColor4	= new Color[4];
					sColor4[0] = Color.Black;
					sColor4[1] = Color.Black;
					sColor4[2] = Color.Black;
					sColor4[3] = Color.Black;
	char		[]	sJustify4 = {'c', 'c', 'c', 'c'};

	//--------------------

	oOut[0] = "";
	// The two lines after the center-justify change print centered.
	outputF.PrintLine(oOut, mWidths, mFonts, mColors, mJustify);

	oOut[0] = "Raw Statistics";
	outputF.PrintLine(oOut, mWidths, mFonts, mColors, mJustify);

	sOut1[0] = ""; sOut1[1] = "Site"; sOut1[2] = "Background";
	outputF.PrintLine(sOut1, sWidth1, sFonts1, sColor1, sJustify1);

	sOut2[0] = "Number of Valid Observations   "; sOut2[1] = SForm.get_String (isFullPrecision, N1); sOut2[2] = SForm.get_String (isFullPrecision, N2); sOut2[3] = "";
	outputF.PrintLine(sOut2, sWidth2, sFonts2, sColor2, sJustify2);

	// The missing-values row appears only when either sample had at least one missing observation.
	if(NMiss1 > 0 || NMiss2 > 0)
		{
		sOut2[0] = "Number of Missing Values   "; sOut2[1] = SForm.get_String (isFullPrecision, NMiss1); sOut2[2] = SForm.get_String (isFullPrecision, NMiss2); sOut2[3] = "";
		outputF.PrintLine(sOut2, sWidth2, sFonts2, sColor2, sJustify2);
		}

	sOut2[0] = "Number of Distinct Observations   "  ; sOut2[1] = SForm.get_String (isFullPrecision, d1); sOut2[2] = SForm.get_String (isFullPrecision, d2);     
	outputF.PrintLine(sOut2, sWidth2, sFonts2, sColor2, sJustify2);

	sOut2[0] = "Minimum   " ; sOut2[1] = SForm.get_String (isFullPrecision, aocMin); sOut2[2] = SForm.get_String (isFullPrecision, backMin);     
	outputF.PrintLine(sOut2, sWidth2, sFonts2, sColor2, sJustify2);

	sOut2[0] = "Maximum   " ; sOut2[1] = SForm.get_String (isFullPrecision, aocMax); sOut2[2] = SForm.get_String (isFullPrecision, backMax);     
	outputF.PrintLine(sOut2, sWidth2, sFonts2, sColor2, sJustify2);

	sOut2[0] = "Mean   "    ; sOut2[1] = SForm.get_String (isFullPrecision, aocMean); sOut2[2] = SForm.get_String (isFullPrecision, backMean);   
	outputF.PrintLine(sOut2, sWidth2, sFonts2, sColor2, sJustify2);

	sOut2[0] = "Median   "  ; sOut2[1] = SForm.get_String (isFullPrecision, aocMedian);   sOut2[2] = SForm.get_String (isFullPrecision, backMedian);           
	outputF.PrintLine(sOut2, sWidth2, sFonts2, sColor2, sJustify2);

	sOut2[0] = "SD   "      ; sOut2[1] = SForm.get_String (isFullPrecision, aocSD); 	sOut2[2] = SForm.get_String (isFullPrecision, backSD);         
	outputF.PrintLine(sOut2, sWidth2, sFonts2, sColor2, sJustify2);

	sOut2[0] = "SE of Mean   " ; sOut2[1] = SForm.get_String (isFullPrecision, aocSE); sOut2[2] = SForm.get_String (isFullPrecision, backSE);          
	outputF.PrintLine(sOut2, sWidth2, sFonts2, sColor2, sJustify2);

	//--------------------

	oOut[0] = "";
	outputF.PrintLine(oOut, mWidths, mFonts, mColors, mJustify);

	oOut[0] = "Site vs Background Two-Sample t-Test";
	outputF.PrintLine(oOut, mWidths, mFonts, mColors, mJustify);

	oOut[0] = "";
	outputF.PrintLine(oOut, mWidths, mFonts, mColors, mJustify);

	if(formCode == 0)
		{
		// From here single-column lines are left-justified; mFonts is still bold from its initial
		// value, so this H0 line prints bold.
		mJustify[0] = 'l';

		oOut[0] = "H0: Mu of Site - Mu of Background <= 0";
		outputF.PrintLine(oOut, mWidths, mFonts, mColors, mJustify);

		sOut3[0] = ""; sOut3[1] = ""; sOut3[2] = "t-Test"; sOut3[3] = "Critical"; sOut3[4] = "";
		outputF.PrintLine(sOut3, sWidth3, sFonts3, sColor3, sJustify3);

		// The critical-value header shows alpha, for example "t (0.050)" when the confidence is
		// 0.95.
		sOut3[0] = "Method"; sOut3[1] = "DF"; sOut3[2] = "Value"; sOut3[3] = "t (" + (1-userPValue).ToString("F3") + ")"; sOut3[4] = "P-Value";
		outputF.PrintLine(sOut3, sWidth3, sFonts3, sColor3, sJustify3);

		// Pooled_Degree is placed as a raw double, so its display is left to PrintLine, while the
		// Welch degrees are formatted to one decimal.
		sOut3[0] = "Pooled (Equal Variance)"; sOut3[1] = Pooled_Degree; sOut3[2] = Pooled_Test.ToString("F3"); sOut3[3] = critPooledForm1.ToString("F3"); sOut3[4] = pooledPValueForm1.ToString("F3");
		outputF.PrintLine(sOut3, sWidth3, sFonts3, sColor3, sJustify3);

		sOut3[0] = "Welch-Satterthwaite (Unequal Variance)"; sOut3[1] = Satterthwaite_Degree.ToString("F1"); sOut3[2] = Satterthwaite_Test.ToString("F3"); sOut3[3] = critSatterthwaiteForm1.ToString("F3"); sOut3[4] = satterthwaitePValueForm1.ToString("F3");
		outputF.PrintLine(sOut3, sWidth3, sFonts3, sColor3, sJustify3);

		mJustify[0]		= 'l';
		mFonts[0] = FontStyle.Regular;
		// Regular type is set before the pooled SD and conclusion lines; later branches and the
		// variance section set bold again where they need it.
		oOut[0]	= "Pooled SD " + Math.Sqrt(Pooled_Var).ToString("F3");
		outputF.PrintLine(oOut, mWidths, mFonts, mColors, mJustify);

		mJustify[0]		= 'l';
		mFonts[0] = FontStyle.Regular;
		oOut[0]	= "Conclusion with Alpha = " + alpha.ToString("F3");
		outputF.PrintLine(oOut, mWidths, mFonts, mColors, mJustify);

		mJustify[0]		= 'l';
		oOut[0] = "  * Student t (Pooled) Test: " + PRF1;
		outputF.PrintLine(oOut, mWidths, mFonts, mColors, mJustify);

		oOut[0] = "  * Welch-Satterthwaite Test: " + SRF1;
		outputF.PrintLine(oOut, mWidths, mFonts, mColors, mJustify);

		oOut[0] = "";
		outputF.PrintLine(oOut, mWidths, mFonts, mColors, mJustify);
		}

	// Form 1 prints the lower-tail table, whose critical values are the negated cutoffs computed
	// earlier.
	if(formCode == 1)
		{
		mJustify[0] = 'l';

		mFonts[0] = FontStyle.Bold;
		oOut[0] = "H0: Mu of Site - Mu of Background >= 0";
		outputF.PrintLine(oOut, mWidths, mFonts, mColors, mJustify);

		sOut3[0] = ""; sOut3[1] = ""; sOut3[2] = "t-Test"; sOut3[3] = "Critical"; sOut3[4] = "";
		outputF.PrintLine(sOut3, sWidth3, sFonts3, sColor3, sJustify3);

		sOut3[0] = "Method"; sOut3[1] = "DF"; sOut3[2] = "Value"; sOut3[3] = "t (" + (1-userPValue).ToString("F3") + ")"; sOut3[4] = "P-Value";
		outputF.PrintLine(sOut3, sWidth3, sFonts3, sColor3, sJustify3);

		// critPooledF2lt holds the negative cutoff, so the critical column shows a negative value.
		sOut3[0] = "Pooled (Equal Variance)"; sOut3[1] = Pooled_Degree; sOut3[2] = Pooled_Test.ToString("F3"); sOut3[3] = critPooledF2lt.ToString("F3"); sOut3[4] = pooledPValueForm2.ToString("F3");
		outputF.PrintLine(sOut3, sWidth3, sFonts3, sColor3, sJustify3);

		sOut3[0] = "Welch-Satterthwaite (Unequal Variance)"; sOut3[1] = Satterthwaite_Degree.ToString("F1"); sOut3[2] = Satterthwaite_Test.ToString("F3"); sOut3[3] = critSatterthwaiteF2lt.ToString("F3"); sOut3[4] = satterthwaitePValueForm2.ToString("F3");
		outputF.PrintLine(sOut3, sWidth3, sFonts3, sColor3, sJustify3);

		mJustify[0]		= 'l';
		mFonts[0]	= FontStyle.Regular;
		oOut[0]	= "Pooled SD: " + Math.Sqrt(Pooled_Var).ToString("F3");
		outputF.PrintLine(oOut, mWidths, mFonts, mColors, mJustify);

		mJustify[0]		= 'l';
		mFonts[0]	= FontStyle.Regular;
		oOut[0]	= "Conclusion with Alpha = " + alpha.ToString("F3");
		outputF.PrintLine(oOut, mWidths, mFonts, mColors, mJustify);

		mJustify[0]		= 'l';
		oOut[0] = "  * Student t (Pooled) Test: " + PRF2;
		outputF.PrintLine(oOut, mWidths, mFonts, mColors, mJustify);

		oOut[0] = "  * Welch-Satterthwaite Test: " + SRF2;
		outputF.PrintLine(oOut, mWidths, mFonts, mColors, mJustify);

		oOut[0] = "";
		outputF.PrintLine(oOut, mWidths, mFonts, mColors, mJustify);
		}

	// Form 2 prints the shifted test values and shows the substantial difference in the H0 line
	// with two decimals.
	if(formCode == 2)
		{
		mJustify[0] = 'l';

		mFonts[0] = FontStyle.Bold;
		// For example, SubstantialDiff = 1.5 prints "H0: Mu of Site - Mu of Background >= 1.50".
		oOut[0] = "H0: Mu of Site - Mu of Background >= " + SubstantialDiff.ToString("F2");
		outputF.PrintLine(oOut, mWidths, mFonts, mColors, mJustify);

		sOut3[0] = ""; sOut3[1] = ""; sOut3[2] = "t-Test"; sOut3[3] = "Critical"; sOut3[4] = "";
		outputF.PrintLine(sOut3, sWidth3, sFonts3, sColor3, sJustify3);

		sOut3[0] = "Method"; sOut3[1] = "DF"; sOut3[2] = "Value"; sOut3[3] = "t (" + (1-userPValue).ToString("F3") + ")"; sOut3[4] = "P-Value";
		outputF.PrintLine(sOut3, sWidth3, sFonts3, sColor3, sJustify3);

		// Variables named 2Sided hold the Form 2 values in this branch, because the form 2
		// computation above stores them there.
		sOut3[0] = "Pooled (Equal Variance)"; sOut3[1] = Pooled_Degree; sOut3[2] = pooledTestDanger.ToString("F3"); sOut3[3] = critPooledF2lt.ToString("F3"); sOut3[4] = PPValue2Sided.ToString("F3");
		outputF.PrintLine(sOut3, sWidth3, sFonts3, sColor3, sJustify3);

		sOut3[0] = "Welch-Satterthwaite (Unequal Variance)"; sOut3[1] = Satterthwaite_Degree.ToString("F1"); sOut3[2] = satterthwaiteTestDanger.ToString("F3"); sOut3[3] = critSatterthwaiteF2lt.ToString("F3"); sOut3[4] = SPValue2Sided.ToString("F3");
		outputF.PrintLine(sOut3, sWidth3, sFonts3, sColor3, sJustify3);

		mJustify[0]		= 'l';
		mFonts[0]	= FontStyle.Regular;
		oOut[0]	= "Pooled SD: " + Math.Sqrt(Pooled_Var).ToString("F3");
		outputF.PrintLine(oOut, mWidths, mFonts, mColors, mJustify);

		mJustify[0]		= 'l';
		mFonts[0]	= FontStyle.Regular;
		oOut[0]	= "Conclusion with Alpha = " + alpha.ToString("F3");
		outputF.PrintLine(oOut, mWidths, mFonts, mColors, mJustify);

		mJustify[0]		= 'l';
		oOut[0] = "  * Student t (Pooled): " + PRF2Sided;
		outputF.PrintLine(oOut, mWidths, mFonts, mColors, mJustify);

		oOut[0] = "  * Welch-Satterthwaite: " + SRF2Sided;
		outputF.PrintLine(oOut, mWidths, mFonts, mColors, mJustify);
		}

	// Form 3 prints the two-sided table with the positive two-sided critical values.
	if(formCode == 3)
		{
		mJustify[0] = 'l';

		mFonts[0] = FontStyle.Bold;
		oOut[0] = "H0: Mu of Site = Mu of Background";
		outputF.PrintLine(oOut, mWidths, mFonts, mColors, mJustify);

		sOut3[0] = ""; sOut3[1] = ""; sOut3[2] = "t-Test"; sOut3[3] = "Critical"; sOut3[4] = "";
		outputF.PrintLine(sOut3, sWidth3, sFonts3, sColor3, sJustify3);

		sOut3[0] = "Method"; sOut3[1] = "DF"; sOut3[2] = "Value"; sOut3[3] = "t (" + (1-userPValue).ToString("F3") + ")"; sOut3[4] = "P-Value";
		outputF.PrintLine(sOut3, sWidth3, sFonts3, sColor3, sJustify3);

		// The critical column shows critPooled2Sided, the value the absolute t was compared with
		// above.
		sOut3[0] = "Pooled (Equal Variance)"; sOut3[1] = Pooled_Degree; sOut3[2] = pooledTestDanger.ToString("F3"); sOut3[3] = critPooled2Sided.ToString("F3"); sOut3[4] = PPValue2Sided.ToString("F3");
		outputF.PrintLine(sOut3, sWidth3, sFonts3, sColor3, sJustify3);

		sOut3[0] = "Welch-Satterthwaite (Unequal Variance)"; sOut3[1] = Satterthwaite_Degree.ToString("F1"); sOut3[2] = satterthwaiteTestDanger.ToString("F3"); sOut3[3] = critSatterthwaite2Sided.ToString("F3"); sOut3[4] = SPValue2Sided.ToString("F3");
		outputF.PrintLine(sOut3, sWidth3, sFonts3, sColor3, sJustify3);

		mJustify[0]		= 'l';
		mFonts[0]	= FontStyle.Regular;
		oOut[0]	= "Pooled SD: " + Math.Sqrt(Pooled_Var).ToString("F3");
		outputF.PrintLine(oOut, mWidths, mFonts, mColors, mJustify);

		mJustify[0]		= 'l';
		mFonts[0]	= FontStyle.Regular;
		oOut[0]	= "Conclusion with Alpha = " + alpha.ToString("F3");
		outputF.PrintLine(oOut, mWidths, mFonts, mColors, mJustify);

		mJustify[0]		= 'l';
		oOut[0] = "  * Student t (Pooled): " + PRF2Sided;
		outputF.PrintLine(oOut, mWidths, mFonts, mColors, mJustify);

		oOut[0] = "  * Welch-Satterthwaite: " + SRF2Sided;
		outputF.PrintLine(oOut, mWidths, mFonts, mColors, mJustify);
		}

	//--------------------

	oOut[0] = "";
	// The variance section follows for every form code, after any hypothesis block.
	outputF.PrintLine(oOut, mWidths, mFonts, mColors, mJustify);

	// Centered bold text for the section title, since the form branches may have left the style
	// left-justified and regular.
	mJustify[0] = 'c';
	mFonts[0] = FontStyle.Bold;
	oOut[0] = "Test of Equality of Variances";
	outputF.PrintLine(oOut, mWidths, mFonts, mColors, mJustify);

	oOut[0] = "";
	outputF.PrintLine(oOut, mWidths, mFonts, mColors, mJustify);

	// The second value cell and the fourth cell are cleared so only the site or background
	// variance appears on each row.
	sOut2[0] = "Variance of Site   " ; sOut2[1] = SForm.get_String (isFullPrecision, aocVar); sOut2[2] = "";  sOut2[3] = "";     
	outputF.PrintLine(sOut2, sWidth2, sFonts2, sColor2, sJustify2);

	sOut2[0] = "Variance of Background   " ; sOut2[1] = SForm.get_String (isFullPrecision, backVar); sOut2[2] = "";  sOut2[3] = "";     
	outputF.PrintLine(sOut2, sWidth2, sFonts2, sColor2, sJustify2);

	oOut[0] = "";
	outputF.PrintLine(oOut, mWidths, mFonts, mColors, mJustify);

	// Column headings line up with the values row below through the same four-column arrays.
	sOut4[0] = "Numerator DF"; sOut4[1] = "Denominator DF"; sOut4[2] = "F-Test Value"; sOut4[3] = "P-Value";
	outputF.PrintLine(sOut4, sWidth4, sFonts4, sColor4, sJustify4);

	// The degrees of freedom are passed as raw doubles, while the F value and p-value are
	// formatted to three decimals.
	sOut4[0] = pval; sOut4[1] = qval; sOut4[2] = ftest.ToString("F3"); sOut4[3] = fpVal.ToString("F3");
	outputF.PrintLine(sOut4, sWidth4, sFonts4, sColor4, sJustify4);
		
	mJustify[0]	= 'l';
	mFonts[0]	= FontStyle.Regular;
	// Alpha is printed here with two decimals, for example "0.05", while the t-test conclusions
	// above print three.
	oOut[0]		= "Conclusion with Alpha = " + alpha.ToString("F2");
	outputF.PrintLine(oOut, mWidths, mFonts, mColors, mJustify);

	// The variances are called unequal only when the F p-value is below alpha. For example, alpha
	// 0.05 with fpVal 0.03 prints "not equal", and fpVal 0.20 prints "appear to be equal".
	oOut[0] = (fpVal < alpha) ? " * Two variances are not equal" : " * Two variances appear to be equal";
	outputF.PrintLine(oOut, mWidths, mFonts, mColors, mJustify);

	// An empty brown subheading closes the body section.
	outputF.PrintSubHeading("", 7, Color.Brown);
	}
  }
} // End of namespace CyriRel
