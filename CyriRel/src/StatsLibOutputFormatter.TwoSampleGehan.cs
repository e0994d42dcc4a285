/*
 * Builds the text report for a two-sample Gehan comparison of site (area of concern) data against
 * background data. It also holds the header and option hand-off for a full-data normal background
 * statistics report. The Gehan body reads its options from the VarValTable and replaces each
 * sample's data and detect arrays with arrays returned by PStat. It then computes counts and
 * summary statistics and uses a numeric form code to choose how the z value, critical value, pass
 * flag and p-value are obtained. Output goes through IOutputFormatter.PrintLine as rows of
 * parallel arrays (cells, tabs, styles, colors, alignment), several of which are changed in place
 * between calls, so the order of assignments matters. The normal header prints the chosen options,
 * and the normal body only unpacks options and forwards them with the data.
 */
using System;
using System.Drawing;
using ScoutLib;

namespace CyriRel
{
/// <summary>
/// Summary description for StatsLibOutputFormatter.
/// </summary>
public partial class StatsLibOutputFormatter
{
//=============================================================================
//
//
//-----------------------------------------------------------------------------
public void menuHT_TS_WND_Gehan_Body( double[] aocDataArray,    double[] aocDetectArray,
                                      double[] backDataArray,   double[] backDetectArray,
                                      String aocColumnName,     String backColumnName,
                                      IOutputFormatter outputF, VarValTable varValTable )
{
// Every option is read by unboxing a table entry, so an entry stored as another type throws on the
// cast before any output is written.
var b_FULL_PRECISION = (bool)varValTable[VAR.b_FULL_PRECISION];

double d_HT_TS_WND_Gehan_SUBDIFF = (double)varValTable[VAR.d_HT_TS_WND_Gehan_SUBDIFF];
double d_HT_TS_WND_Gehan_CC      = (double)varValTable[VAR.d_HT_TS_WND_Gehan_CC];
// The form code selects both a computing block and a matching printing block below for 0, 1, 2 and
// 3. Any other value skips all of them, leaving z, critical and p-value at NaN and the answer
// string empty.
int    i_HT_TS_WND_Gehan_FORM_CODE = (int)varValTable[VAR.i_HT_TS_WND_Gehan_FORM_CODE];

int       n, n_AOC, n_AOC_Missing, n_BACK, n_BACK_Missing, 
          n_AOC_NonDetects, n_AOC_Detected, n_BACK_NonDetects, n_BACK_Detected;
int       n_AOC_Distinct, n_BACK_Distinct;

double    max_AOC_NonDetect, max_BACK_NonDetect, 
          min_AOC_NonDetect, min_BACK_NonDetect, 
          percent_AOC_NonDetect, percent_BACK_NonDetect, 
          percent_AOC_Detect, percent_BACK_Detect,                  
          max_AOC_Detect, max_BACK_Detect, 
          min_AOC_Detect, min_BACK_Detect,
          median_AOC_Detect, median_BACK_Detect,
          mean_AOC, mean_BACK,
          mean_AOC_Detect, mean_BACK_Detect,
          median_AOC, median_BACK,
          var_AOC_Detect, var_BACK_Detect,
          sd_AOC_Detect, sd_BACK_Detect;


// These NaN and empty defaults are the values that reach the report when no form block runs.
double    alpha         = Double.NaN;
double    z_test_value  = Double.NaN;
double    z_critical    = Double.NaN;
double    p_value       = Double.NaN;
bool      test_passed   = false;
String    test_answer_str = "";

// Alpha is the complement of the confidence coefficient, e.g. 0.95 gives 0.05. It is changed
// inside the form 3 blocks and recomputed before the final comparison.
alpha = 1.0 - d_HT_TS_WND_Gehan_CC;

// Calculate statistics for AOC portion of output
//
                                             
n          = PStat.calc_Number_Observations( aocDataArray );
// The missing count is taken from the caller's array before the reference is swapped below, so it
// reflects the input as passed in.
n_AOC_Missing = PStat.get_No_Observation_Count( n, aocDataArray );
                                             
// Both replacement arrays are built from the same original pair, so both calls must run before
// either reference is reassigned. Reassigning aocDataArray first would feed the new array into the
// detect call.
double[] new_aocDataArray = PStat.get_Scout_Fix_Data_Array( n, 
                                                           aocDataArray, 
                                                           aocDetectArray );
double[] new_aocDetectArray = PStat.get_Scout_Fix_Detect_Array( n, 
                                                                aocDataArray, 
                                                                aocDetectArray );
aocDataArray   = new_aocDataArray;     // change the reference of aocDataArray
aocDetectArray = new_aocDetectArray;   // change the reference of aocDetectArray

// n is recounted on the replaced array, so every later AOC statistic and the Gehan calls get a
// count that matches the arrays they receive.
n          = PStat.calc_Number_Observations( aocDataArray );

n_BACK     = PStat.calc_Number_Observations( backDataArray );
n_BACK_Missing = PStat.get_No_Observation_Count( n_BACK, backDataArray );

// The new_aoc temporaries are reused for the background pair, and the same rule applies: build
// both arrays from the original pair, then reassign.
new_aocDataArray = PStat.get_Scout_Fix_Data_Array( n_BACK, 
                                                   backDataArray, 
                                                   backDetectArray );
new_aocDetectArray = PStat.get_Scout_Fix_Detect_Array( n_BACK, 
                                                       backDataArray, 
                                                       backDetectArray );
backDataArray   = new_aocDataArray;     // change the reference of backDataArray
backDetectArray = new_aocDetectArray;   // change the reference of backDetectArray

// Recounted for the same reason as n, so background statistics use the size of the replaced
// arrays.
n_BACK     = PStat.calc_Number_Observations( backDataArray );

n_AOC_Distinct       = Calc.Distinct_Count( n, aocDataArray );
n_BACK_Distinct      = Calc.Distinct_Count( n_BACK, backDataArray );

n_AOC_NonDetects     = HT.calc_Gehan_Number_of_Nondetects( n, aocDetectArray );
n_BACK_NonDetects    = HT.calc_Gehan_Number_of_Nondetects( n_BACK, backDetectArray );

// Detected counts come by subtraction, e.g. 12 values with 3 non-detects give 9 detects.
n_AOC_Detected       = n - n_AOC_NonDetects;
n_BACK_Detected      = n_BACK - n_BACK_NonDetects;

// The non-detect share is scaled to a percentage, so 3 of 12 prints as 25.00% after F2 formatting.
// With a count of zero, the floating-point division yields NaN instead of throwing.
percent_AOC_NonDetect    = ((double)n_AOC_NonDetects / (double)n) * 100.0;
percent_AOC_Detect       = ((double)n_AOC_Detected  / (double)n);
percent_BACK_NonDetect   = ((double)n_BACK_NonDetects / (double)n_BACK) * 100.0;
percent_BACK_Detect      = ((double)n_BACK_Detected  / (double)n_BACK);


// The non-detect and detect summaries come from NDStat calls, which take the data and detect
// arrays together with the matching count.
min_AOC_NonDetect   = NDStat.calc_Minimum_Nondetect( n, aocDataArray, aocDetectArray );
min_BACK_NonDetect  = NDStat.calc_Minimum_Nondetect( n_BACK, backDataArray, backDetectArray );

min_AOC_Detect      = NDStat.calc_Minimum_Detect( n, aocDataArray, aocDetectArray );
min_BACK_Detect     = NDStat.calc_Minimum_Detect( n_BACK, backDataArray, backDetectArray );

max_AOC_NonDetect    = NDStat.calc_Maximum_Nondetect( n, aocDataArray, aocDetectArray );
max_BACK_NonDetect   = NDStat.calc_Maximum_Nondetect( n_BACK, backDataArray, backDetectArray );

max_AOC_Detect      = NDStat.calc_Maximum_Detect( n, aocDataArray, aocDetectArray );
max_BACK_Detect     = NDStat.calc_Maximum_Detect( n_BACK, backDataArray, backDetectArray );

median_AOC_Detect   = NDStat.calc_Median_Detect( n, aocDataArray, aocDetectArray );
median_BACK_Detect  = NDStat.calc_Median_Detect( n_BACK, backDataArray, backDetectArray );

// These GStat mean and median calls receive only the data array and count, with no detect flags
// passed.
mean_AOC         = GStat.calc_Mean( n, aocDataArray );
mean_BACK        = GStat.calc_Mean( n_BACK, backDataArray );

median_AOC       = GStat.calc_Median( n, aocDataArray );
median_BACK      = GStat.calc_Median( n_BACK, backDataArray );

mean_AOC_Detect  = NDStat.calc_Observed_Mean( n, aocDataArray, aocDetectArray );
mean_BACK_Detect = NDStat.calc_Observed_Mean( n_BACK, backDataArray, backDetectArray );

var_AOC_Detect   = NDStat.calc_Observed_Variance( n, aocDataArray, aocDetectArray );
var_BACK_Detect  = NDStat.calc_Observed_Variance( n_BACK, backDataArray, backDetectArray );

// Standard deviations are derived from the detected-data variances computed just above, so they
// must follow those lines.
sd_AOC_Detect    = GStat.calc_Standard_Deviation( var_AOC_Detect );
sd_BACK_Detect   = GStat.calc_Standard_Deviation( var_BACK_Detect );

// Form 0 takes its critical value from the normal quantile at alpha and its p-value as the upper
// tail 1 minus the normal CDF of z.
if ( i_HT_TS_WND_Gehan_FORM_CODE == 0 )
   {
   z_critical     = Calc.Normal_Quantile( alpha );
   z_test_value = HT.calc_Gehan_Statistic( n, aocDataArray, aocDetectArray, 
                                      n_BACK, backDataArray, backDetectArray );
   test_passed  = HT.do_Gehan_Form_1_Test( n, aocDataArray, aocDetectArray, 
                                      n_BACK, backDataArray, backDetectArray, d_HT_TS_WND_Gehan_CC );                                         
   test_answer_str = HT.get_Form_1_String( test_passed );
   // For example, z = 1.645 gives a CDF near 0.95 and so a p-value near 0.05.
   p_value       = 1.0 - Calc.Normal_CDF( z_test_value );
   }
   
// Form 1 takes the critical value at the confidence coefficient and the p-value as the lower tail,
// the normal CDF of z itself.
if ( i_HT_TS_WND_Gehan_FORM_CODE == 1 )
   {
   z_critical    = Calc.Normal_Quantile( d_HT_TS_WND_Gehan_CC );
   z_test_value = HT.calc_Gehan_Statistic( n, aocDataArray, aocDetectArray, 
                                      n_BACK, backDataArray, backDetectArray );
   test_passed  = HT.do_Gehan_Form_2_Test( n, aocDataArray, aocDetectArray, 
                                      n_BACK, backDataArray, backDetectArray, d_HT_TS_WND_Gehan_CC );
   test_answer_str = HT.get_Form_2_String( test_passed );
   p_value       = Calc.Normal_CDF( z_test_value );
   }
   
// Form 2 repeats form 1 but passes the substantial-difference setting to the statistic, the pass
// test and the answer text, so all three use the same value.
if ( i_HT_TS_WND_Gehan_FORM_CODE == 2 )
   {
   double sub_diff = d_HT_TS_WND_Gehan_SUBDIFF;
   z_critical    = Calc.Normal_Quantile( d_HT_TS_WND_Gehan_CC );
   z_test_value = HT.calc_Gehan_Statistic( n, aocDataArray, aocDetectArray, 
                                      n_BACK, backDataArray, backDetectArray, sub_diff);
   test_passed  = HT.do_Gehan_Form_2_Test( n, aocDataArray, aocDetectArray, 
                                      n_BACK, backDataArray, backDetectArray, d_HT_TS_WND_Gehan_CC, sub_diff );
   test_answer_str = HT.get_Form_2_String( test_passed, sub_diff );
   p_value       = Calc.Normal_CDF( z_test_value );
   }
   
if ( i_HT_TS_WND_Gehan_FORM_CODE == 3 )
   {
   alpha         = 1.0 - d_HT_TS_WND_Gehan_CC;
   
   z_critical    = Calc.Normal_Quantile( alpha/2 );
   z_test_value = HT.calc_Gehan_Statistic( n, aocDataArray, aocDetectArray, 
                                      n_BACK, backDataArray, backDetectArray );
   test_passed  = HT.do_Gehan_2_Sided_Test( n, aocDataArray, aocDetectArray, 
                                      n_BACK, backDataArray, backDetectArray, d_HT_TS_WND_Gehan_CC);
   test_answer_str = HT.get_Two_Sided_String( test_passed );
   p_value       = HT.calc_Gehan_Two_Sided_P_Value( z_test_value );

   }
   
// Establish formatting requirements
//
object[] outline = new object[1];
// The one-cell outline row is reused for titles, blank lines and conclusions. Its align and color
// arrays are edited in place further down, and each edit persists for every later PrintLine that
// passes them.
int[] outline_tabs = {7};
FontStyle[] outline_fontStyle = {FontStyle.Bold};
Color[] outline_colors = {Color.Black};
char[] outline_align = {'l'};

// The header row is an empty label cell followed by the two sample titles. The tab, style, color
// and align arrays are indexed in parallel with the cells.
object[] raw_outline_header = {"", "Site", "Background"};
int[] raw_outline_header_tabs = {4,1,2};
FontStyle[] raw_outline_header_fontStyle = {FontStyle.Regular,FontStyle.Regular,FontStyle.Regular};
Color[] raw_outline_header_colors = {Color.Black, Color.Black, Color.Black};
char[] raw_outline_header_align = {'r','l','l'};

// Two-cell rows carry the test results: a label right-aligned at tab 4 and a value left-aligned
// after it.
object[] stat_outline = new object[2];
int[] stat_outline_tabs = {4,1};
FontStyle[] stat_outline_fontStyle = {FontStyle.Regular, FontStyle.Regular};
Color[] stat_outline_colors = {Color.Black, Color.Black};

char[] stat_outline_align = {'r','l'};

// Output Stuff
//
outline[0]        = "";
outputF.PrintLine( outline, outline_tabs, outline_fontStyle, outline_colors, outline_align );
 
outline[0]        = "Area of Concern Data: "+aocColumnName;
outputF.PrintLine( outline, outline_tabs, outline_fontStyle, outline_colors, outline_align );

outline[0]        = "Background Data: "+backColumnName;
outputF.PrintLine( outline, outline_tabs, outline_fontStyle, outline_colors, outline_align );

outline[0]        = "";
outputF.PrintLine( outline, outline_tabs, outline_fontStyle, outline_colors, outline_align );

// Alignment switches to centred for the section titles and stays centred until it is set back to
// 'l' before the hypothesis lines.
outline_align[0] = 'c';

outline[0]        = "Raw Statistics";
outputF.PrintLine( outline, outline_tabs, outline_fontStyle, outline_colors, outline_align );

outputF.PrintLine( raw_outline_header, raw_outline_header_tabs, raw_outline_header_fontStyle, 
                   raw_outline_header_colors, raw_outline_header_align );
               
// Four-cell rows hold a label, the site value, the background value and a fourth cell. The fourth
// cell is set to "" on the count rows and keeps that value on rows that do not assign it.
object[] data_outline = new object[4];
int[] data_outline_tabs = {4,1,1,1};
FontStyle[] data_outline_fontStyle = {FontStyle.Regular,FontStyle.Regular,FontStyle.Regular,FontStyle.Regular};               
Color[] data_outline_colors = {Color.Black,Color.Black,Color.Black,Color.Black};
char[] data_outline_align = {'r','l','l','l'};

data_outline[0]        = "Number of Valid Data    ";
// These are the recounted sizes after array replacement, not the lengths of the arrays the caller
// passed.
data_outline[1]        = n.ToString();
data_outline[2]        = n_BACK.ToString();
data_outline[3]        = "";
outputF.PrintLine( data_outline, data_outline_tabs, data_outline_fontStyle, 
                   data_outline_colors, data_outline_align );

// The missing-values row is printed only when at least one sample reported missing entries.
if ( n_AOC_Missing > 0 ||
     n_BACK_Missing > 0 )
   {                  
   data_outline[0]        = "Number of Missing Values    ";
   data_outline[1]        = n_AOC_Missing.ToString();
   data_outline[2]        = n_BACK_Missing.ToString();
   data_outline[3]        = "";
   outputF.PrintLine( data_outline, data_outline_tabs, data_outline_fontStyle, 
                     data_outline_colors, data_outline_align );
   }
   
data_outline[0]        = "Number of Non-Detect Data    ";
data_outline[1]        = n_AOC_NonDetects.ToString();
data_outline[2]        = n_BACK_NonDetects.ToString();
data_outline[3]        = "";
outputF.PrintLine( data_outline, data_outline_tabs, data_outline_fontStyle,   
                  data_outline_colors, data_outline_align );

data_outline[0]        = "Number of Detect Data    ";
data_outline[1]        = n_AOC_Detected.ToString();
data_outline[2]        = n_BACK_Detected.ToString();
data_outline[3]        = "";
outputF.PrintLine( data_outline, data_outline_tabs, data_outline_fontStyle,   
                  data_outline_colors, data_outline_align );


data_outline[0]        = "Minimum Non-Detect    ";
// Numeric statistics are turned into text by SForm.get_String with the full-precision flag, so the
// displayed digits follow that option.
data_outline[1]        = SForm.get_String( b_FULL_PRECISION, min_AOC_NonDetect );
data_outline[2]        = SForm.get_String( b_FULL_PRECISION, min_BACK_NonDetect );
outputF.PrintLine( data_outline, data_outline_tabs, data_outline_fontStyle,   
                  data_outline_colors, data_outline_align );

data_outline[0]        = "Maximum Non-Detect    ";
data_outline[1]        = SForm.get_String( b_FULL_PRECISION, max_AOC_NonDetect );
data_outline[2]        = SForm.get_String( b_FULL_PRECISION, max_BACK_NonDetect );
outputF.PrintLine( data_outline, data_outline_tabs, data_outline_fontStyle,   
                  data_outline_colors, data_outline_align );

data_outline[0]        = "Percent Non detects    ";
data_outline[1]        = percent_AOC_NonDetect.ToString("F2")+"%";
data_outline[2]        = percent_BACK_NonDetect.ToString("F2")+"%";
data_outline[3]        = "";
outputF.PrintLine( data_outline, data_outline_tabs, data_outline_fontStyle,   
                  data_outline_colors, data_outline_align );

//
//   lines for detects
//
data_outline[0]        = "Minimum Detected    ";
data_outline[1]        = SForm.get_String( b_FULL_PRECISION, min_AOC_Detect );
data_outline[2]        = SForm.get_String( b_FULL_PRECISION, min_BACK_Detect );
outputF.PrintLine( data_outline, data_outline_tabs, data_outline_fontStyle,   
                  data_outline_colors, data_outline_align );

data_outline[0]        = "Maximum Detected    ";
data_outline[1]        = SForm.get_String( b_FULL_PRECISION, max_AOC_Detect );
data_outline[2]        = SForm.get_String( b_FULL_PRECISION, max_BACK_Detect );
outputF.PrintLine( data_outline, data_outline_tabs, data_outline_fontStyle,   
                  data_outline_colors, data_outline_align );

data_outline[0]        = "Mean of Detected Data    ";
data_outline[1]        = SForm.get_String( b_FULL_PRECISION, mean_AOC_Detect );
data_outline[2]        = SForm.get_String( b_FULL_PRECISION, mean_BACK_Detect );
outputF.PrintLine( data_outline, data_outline_tabs, data_outline_fontStyle,   
                  data_outline_colors, data_outline_align );

// As with the other detect rows, each side is formatted separately from its own sample's value.
data_outline[0]        = "Median of Detected Data    ";
data_outline[1]        = SForm.get_String( b_FULL_PRECISION, median_AOC_Detect );
data_outline[2]        = SForm.get_String( b_FULL_PRECISION, median_BACK_Detect );
outputF.PrintLine( data_outline, data_outline_tabs, data_outline_fontStyle,   
                  data_outline_colors, data_outline_align );

data_outline[0]        = "SD of Detected Data    ";
data_outline[1]        = SForm.get_String( b_FULL_PRECISION, sd_AOC_Detect );
data_outline[2]        = SForm.get_String( b_FULL_PRECISION, sd_BACK_Detect );
outputF.PrintLine( data_outline, data_outline_tabs, data_outline_fontStyle,   
                  data_outline_colors, data_outline_align );

outline[0]        = "";
outputF.PrintLine( outline, outline_tabs, outline_fontStyle, outline_colors, outline_align );
   
// This title is still centred, because the alignment was set to 'c' earlier and is not reset until
// just below.
outline[0]        = "Site vs Background Gehan Test";
outputF.PrintLine( outline, outline_tabs, outline_fontStyle, outline_colors, outline_align );

outline[0]        = "";
outputF.PrintLine( outline, outline_tabs, outline_fontStyle, outline_colors, outline_align );
 
// From here the hypothesis lines are left-aligned. Each form block prints H0, the z value, the
// critical value(s), the p-value and then the conclusion.
outline_align[0]  = 'l';
if ( i_HT_TS_WND_Gehan_FORM_CODE == 0 )
   {
   outline[0]        = "H0: Mean/Median of Site or AOC <= Mean/Median of background";
   outputF.PrintLine( outline, outline_tabs, outline_fontStyle, outline_colors, outline_align );
   outline[0]        = "";
   outputF.PrintLine( outline, outline_tabs, outline_fontStyle, outline_colors, outline_align );

   stat_outline[0]        = "Gehan z Test Value";
   stat_outline[1]        = SForm.get_String( b_FULL_PRECISION, z_test_value );
   outputF.PrintLine( stat_outline, stat_outline_tabs, stat_outline_fontStyle, 
                      stat_outline_colors, stat_outline_align );
       
   // The label prints 1 - alpha, e.g. 0.95, next to the quantile computed at alpha in the form 0
   // computing block.
   stat_outline[0]        = "Critical z ("+
                            (1.0 - alpha).ToString("F2")+")";
   stat_outline[1]        = SForm.get_String( b_FULL_PRECISION, z_critical );
   outputF.PrintLine( stat_outline, stat_outline_tabs, stat_outline_fontStyle, 
                               stat_outline_colors, stat_outline_align );
       
   stat_outline[0]        = "P-Value";
   stat_outline[1]        = SForm.get_String( b_FULL_PRECISION, p_value );
   outputF.PrintLine( stat_outline, stat_outline_tabs, stat_outline_fontStyle, 
                               stat_outline_colors, stat_outline_align );
   
   outline[0]        = "";
   outputF.PrintLine( outline, outline_tabs, outline_fontStyle, outline_colors, outline_align );
   
   // The blue color set here is not reset, so the conclusion and answer lines print blue until the
   // final p-value line picks its own color.
   outline_colors[0]= Color.Blue;
   outline[0]        = "Conclusion with Alpha = "+
                       alpha.ToString("F2");
   outputF.PrintLine( outline, outline_tabs, outline_fontStyle, outline_colors, outline_align );
   outline[0]        = "    "+test_answer_str;
   outputF.PrintLine( outline, outline_tabs, outline_fontStyle, outline_colors, outline_align );

            
   }
if ( i_HT_TS_WND_Gehan_FORM_CODE == 1 )
   {
   outline[0]        = "H0: Mu of Site or AOC >= Mu of background";
   outputF.PrintLine( outline, outline_tabs, outline_fontStyle, outline_colors, outline_align );
   outline[0]        = "";
   outputF.PrintLine( outline, outline_tabs, outline_fontStyle, outline_colors, outline_align );

   stat_outline[0]        = "Gehan z Test Value";
   stat_outline[1]        = SForm.get_String( b_FULL_PRECISION, z_test_value );
   outputF.PrintLine( stat_outline, stat_outline_tabs, stat_outline_fontStyle, 
                      stat_outline_colors, stat_outline_align );
       
   stat_outline[0]        = "Critical z ("+
                            alpha.ToString("F2")+")";
   stat_outline[1]        = SForm.get_String( b_FULL_PRECISION, z_critical );
   outputF.PrintLine( stat_outline, stat_outline_tabs, stat_outline_fontStyle, 
                               stat_outline_colors, stat_outline_align );
       
   stat_outline[0]        = "P-Value";
   stat_outline[1]        = SForm.get_String( b_FULL_PRECISION, p_value );
   outputF.PrintLine( stat_outline, stat_outline_tabs, stat_outline_fontStyle, 
                               stat_outline_colors, stat_outline_align );
   
   outline[0]        = "";
   outputF.PrintLine( outline, outline_tabs, outline_fontStyle, outline_colors, outline_align );
   
   outline_colors[0]= Color.Blue;
   outline[0]        = "Conclusion with Alpha = "+
                       alpha.ToString("F2");
   outputF.PrintLine( outline, outline_tabs, outline_fontStyle, outline_colors, outline_align );
   outline[0]        = "    "+test_answer_str;
   outputF.PrintLine( outline, outline_tabs, outline_fontStyle, outline_colors, outline_align );

   }
if ( i_HT_TS_WND_Gehan_FORM_CODE == 2 )
   {
   outline_align[0]  = 'l';
   // The substantial-difference value is appended to the H0 text after Trim removes surrounding
   // whitespace from the formatted string.
   outline[0]        = "H0: Mu of Site or AOC >= Mu of background "+SForm.get_String( b_FULL_PRECISION, d_HT_TS_WND_Gehan_SUBDIFF ).Trim();
   outputF.PrintLine( outline, outline_tabs, outline_fontStyle, outline_colors, outline_align );
   
   outline[0]        = "";
   outputF.PrintLine( outline, outline_tabs, outline_fontStyle, outline_colors, outline_align );

   stat_outline[0]        = "Gehan z Test Value";
   stat_outline[1]        = SForm.get_String( b_FULL_PRECISION, z_test_value );
   outputF.PrintLine( stat_outline, stat_outline_tabs, stat_outline_fontStyle, 
                      stat_outline_colors, stat_outline_align );
       
   // The label shows the confidence coefficient with two decimals, matching the argument used for
   // z_critical in the form 2 computing block.
   stat_outline[0]        = "Critical z ("+
                            d_HT_TS_WND_Gehan_CC.ToString("F2")+")";
   stat_outline[1]        = SForm.get_String( b_FULL_PRECISION, z_critical );
   outputF.PrintLine( stat_outline, stat_outline_tabs, stat_outline_fontStyle, 
                               stat_outline_colors, stat_outline_align );
       
   stat_outline[0]        = "P-Value";
   stat_outline[1]        = SForm.get_String( b_FULL_PRECISION, p_value );
   outputF.PrintLine( stat_outline, stat_outline_tabs, stat_outline_fontStyle, 
                               stat_outline_colors, stat_outline_align );
   
   outline[0]        = "";
   outputF.PrintLine( outline, outline_tabs, outline_fontStyle, outline_colors, outline_align );
   
   outline_colors[0]= Color.Blue;
   outline[0]        = "Conclusion with Alpha = "+
                       alpha.ToString("F2");
   outputF.PrintLine( outline, outline_tabs, outline_fontStyle, outline_colors, outline_align );
   outline[0]        = "    "+test_answer_str;
   outputF.PrintLine( outline, outline_tabs, outline_fontStyle, outline_colors, outline_align );

   }
if ( i_HT_TS_WND_Gehan_FORM_CODE == 3 )
   {
   // Alpha is used here only for labels and takes three values in turn: 0.05 becomes 0.025 for the
   // lower label, then 0.975 for the upper label, and is reset to 0.05 before the conclusion line.
   alpha         = 1.0 - d_HT_TS_WND_Gehan_CC;
   outline_align[0]  = 'l';
   outline[0]        = "H0: Mu of Site or AOC = Mu of background";
   outputF.PrintLine( outline, outline_tabs, outline_fontStyle, outline_colors, outline_align );
   
   outline[0]        = "";
   outputF.PrintLine( outline, outline_tabs, outline_fontStyle, outline_colors, outline_align );

   stat_outline[0]        = "Gehan z Test Value";
   stat_outline[1]        = SForm.get_String( b_FULL_PRECISION, z_test_value );
   outputF.PrintLine( stat_outline, stat_outline_tabs, stat_outline_fontStyle, 
                      stat_outline_colors, stat_outline_align );
       
   alpha /= 2;
   stat_outline[0]        = "Lower Critical z ("+
                            alpha.ToString("F3")+")";
   stat_outline[1]        = " "+
                            SForm.get_String( b_FULL_PRECISION, -z_critical );
   outputF.PrintLine( stat_outline, stat_outline_tabs, stat_outline_fontStyle, 
                               stat_outline_colors, stat_outline_align );
                               
   alpha = 1 - alpha;
   
   
   stat_outline[0]        = "Upper Critical z ("+
                                 alpha.ToString("F3")+")";
   // The upper row prints the stored z_critical unchanged, while the lower row above prints its
   // negation with a leading space.
   stat_outline[1]        = SForm.get_String( b_FULL_PRECISION, z_critical );
   outputF.PrintLine( stat_outline, stat_outline_tabs, stat_outline_fontStyle, 
                               stat_outline_colors, stat_outline_align );
       
   stat_outline[0]        = "P-Value";
   stat_outline[1]        = SForm.get_String( b_FULL_PRECISION, p_value );
   outputF.PrintLine( stat_outline, stat_outline_tabs, stat_outline_fontStyle, 
                               stat_outline_colors, stat_outline_align );
   
   outline[0]        = "";
   outputF.PrintLine( outline, outline_tabs, outline_fontStyle, outline_colors, outline_align );
   
   alpha         = 1.0 - d_HT_TS_WND_Gehan_CC;
   outline_colors[0]= Color.Blue;
   outline[0]        = "Conclusion with Alpha = "+
                       alpha.ToString("F2");
   outputF.PrintLine( outline, outline_tabs, outline_fontStyle, outline_colors, outline_align );
   outline[0]        = "    "+test_answer_str;
   outputF.PrintLine( outline, outline_tabs, outline_fontStyle, outline_colors, outline_align );

   }

// Alpha is recomputed from the table because the form 3 block leaves it modified. The closing line
// is blue when p >= alpha and red otherwise. A NaN p-value, as when no form ran, compares false
// and falls into the red branch.
alpha = 1.0 - d_HT_TS_WND_Gehan_CC;
if (p_value >= alpha)
   {
   outline_colors[0]= Color.Blue;
   outline[0]          = "    P-Value >= alpha ("+
                         SForm.get_String( b_FULL_PRECISION, alpha ).Trim()+")";   
   }
else
   {
   outline_colors[0]= Color.Red;
   outline[0]          = "    P-Value < alpha ("+
                         SForm.get_String( b_FULL_PRECISION, alpha ).Trim()+")";   
   }
 
outputF.PrintLine( outline, outline_tabs, outline_fontStyle, outline_colors, outline_align );

// An empty brown sub-heading is written to close the Gehan section.
outputF.PrintSubHeading( "", 7, Color.Brown );
}
//=============================================================================
//
//
//-----------------------------------------------------------------------------
public void menuBS_FULL_Normal_Header(String fileName, IOutputFormatter outputF, VarValTable varValTable)
{
// Every header row has two cells: a right-aligned label at tab 3 and a left-aligned value at tab
// 9. Style and color arrays are chosen per call.
object[] line    = new object[2];
int[] tabs       = {3,9};
char[] line_type = {'r','l'};

FontStyle[] longStyles  = {FontStyle.Bold, FontStyle.Bold};
FontStyle[] shortStyles = {FontStyle.Regular, FontStyle.Regular};
// shorStyles holds the brown pair, used only for the title row. lonStyles holds the black pair
// used for every other row.
Color[] shorStyles      = {Color.Brown, Color.Brown};
Color[] lonStyles       = {Color.Black, Color.Black};
line[0] = "";
line[1] = "Normal Background Statistics for Full Data Sets";
outputF.PrintLine( line, tabs, longStyles, shorStyles, line_type );

line[0] = "User Selected Options";
line[1] = "";
outputF.PrintLine( line, tabs, longStyles, lonStyles, line_type );

line[0] = "From File   ";
line[1] = fileName;
outputF.PrintLine( line, tabs, shortStyles, lonStyles, line_type );

line[0] = "Full Precision   ";
// The precision option is shown as ON or OFF from the boolean stored in the table.
line[1] = (bool)varValTable[VAR.b_FULL_PRECISION] ? "ON" : "OFF";
outputF.PrintLine( line, tabs, shortStyles, lonStyles, line_type );

double d_BS_FULL_NORMAL_CC = (double)varValTable[VAR.d_BS_FULL_NORMAL_CC];
// Confidence and coverage are formatted by the same SForm helper with a percent sign appended.
// Leading spaces are trimmed so the value starts at its tab.
String ccString = SForm.get_Confidence_Coefficient_String( d_BS_FULL_NORMAL_CC ) + "%";

line[0] = "Confidence Coefficient   ";
line[1] = ccString.TrimStart( ' ' );
outputF.PrintLine( line, tabs, shortStyles, lonStyles, line_type );

double d_BS_FULL_NORMAL_COVERAGE = (double)varValTable[VAR.d_BS_FULL_NORMAL_COVERAGE];
String coverString = SForm.get_Confidence_Coefficient_String( d_BS_FULL_NORMAL_COVERAGE ) + "%";

line[0] = "Coverage   ";
line[1] = coverString.TrimStart( ' ' );
outputF.PrintLine( line, tabs, shortStyles, lonStyles, line_type );

int    i_BS_FULL_NORMAL_K  = (int)varValTable[VAR.i_BS_FULL_NORMAL_K];
line[0] = "Different or Future K Values   ";
line[1] = i_BS_FULL_NORMAL_K.ToString();
outputF.PrintLine( line, tabs, shortStyles, lonStyles, line_type );

// An empty brown heading closes the header block.
outputF.PrintHeading( "", 12, Color.Brown );
}
//=============================================================================
//
//
//-----------------------------------------------------------------------------
public void menuBS_FULL_Normal_Body( double[] dataArray, String columnName,
                                   IOutputFormatter outputF, VarValTable varValTable )
{
// The four options are unpacked from the table and passed as plain values with the data to
// BS_FULL_Normal_Body. An entry holding another type throws on its cast before that call.
bool b_FULL_PRECISION = (bool)varValTable[VAR.b_FULL_PRECISION];
int    i_BS_FULL_NORMAL_K  = (int)varValTable[VAR.i_BS_FULL_NORMAL_K];
double d_BS_FULL_NORMAL_CC         = (double)varValTable[VAR.d_BS_FULL_NORMAL_CC];
double d_BS_FULL_NORMAL_COVERAGE   = (double)varValTable[VAR.d_BS_FULL_NORMAL_COVERAGE];
BS_FULL_Normal_Body(dataArray,columnName,
                    b_FULL_PRECISION,
                    i_BS_FULL_NORMAL_K,
                    d_BS_FULL_NORMAL_CC,
                    d_BS_FULL_NORMAL_COVERAGE,
                    outputF);
}
//=============================================================================
//
//
//-----------------------------------------------------------------------------

}//------------ End Of Class -------------------------
}// End of Name space
