/*
 * Builds the data behind goodness-of-fit Q-Q plots for samples with nondetects: normal, gamma and
 * lognormal plots after ROS estimates fill the nondetects, and normal and gamma plots after the
 * DL/2 values from Transform.get_DL_Over_2_Array fill them. Each method reads a confidence level
 * and a test choice from the VarValTable and cleans the raw values and detect flags with PStat. It
 * then fills the nondetects, sorts the filled values and passes them to GOF routines for the Q-Q
 * coordinates, the fitted line and a test statistic with its critical value. Results leave through
 * four out parameters: plot x and y, a companion array sorted along with the filled values, and
 * legend strings whose count depends on the test path. When the data fail the checks, the plot
 * arrays come back empty and the legend is null, except in the DL2 gamma method, which always
 * builds a legend.
 */
using System;
using System.Windows.Forms;
using ChartFX.WinForms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using ScoutLib;

namespace CyriRel
{
	public partial class StatsLibOutputFormatter
	{

        //-----------------------------------------------------------------
        //--- public subroutines
        //-----------------------------------------------------------------

        public  void menuGOF_WND_NROS_Normal ( double[] dataArray , double[] detectArray , VarValTable varValTable ,
                                               out double[] xArray , out double[] yArray , out double[] dxyArray , out string[] legendArray )
        /*---------------------------------------------------------------*/
		{
            // Returns normal Q-Q points and legend text for the ROS-filled sample. Estimates are
            // made only when the fixed data pass both the validity check and the log-transformable
            // check; otherwise yTestArray stays null and the empty-plot branch at the end runs.
            // The filled values themselves are not checked again here, so zero or negative
            // estimates still reach the plot, unlike in the gamma and lognormal methods.
            bool b_SW_Value;
            double d_CC_Value;
            int i_Data_Size, i_Non_Detect_Size;
            // kFit records which test path ran and selects the legend layout: 1 is the exact
            // Shapiro-Wilk path for n up to 50, 2 is the approximate Shapiro-Wilk path for n from
            // 51 to 2000, and 3 is Lilliefors. It is set on every path inside the non-null branch.
            int kFit = -1;
            double[] xFixArray, yFixArray, yTestArray;
            double m, sd, sw_Test = double.NaN, sw_Critical_Value;
            // median is reused for different numbers on different paths: in paths 1 and 2 it holds
            // the first out value of Derive_Shapiro_Wilk, which is shown as the approximate test
            // value, and in path 3 it holds the Lilliefors statistic.
            double median = double.NaN;

            // These unboxing casts need the table to hold a boxed double and a boxed bool under
            // these keys, or they throw InvalidCastException. d_CC_Value acts as a confidence
            // level: the labels print 1 - d_CC_Value, so 0.95 appears as 0.05. b_SW_Value picks
            // Shapiro-Wilk over Lilliefors.
            d_CC_Value = ( double )varValTable[VAR.d_GOF_WND_NROS_NORMAL_CC];
            b_SW_Value = ( bool   )varValTable[VAR.b_GOF_WND_NROS_NORMAL_SW_TEST];

            // The count of dataArray only sizes the fixing step. Every later call uses
            // i_Non_Detect_Size, the count of the fixed data array, as n.
            i_Data_Size        = PStat.calc_Number_Observations ( dataArray );
            xFixArray          = PStat.get_Scout_Fix_Data_Array ( i_Data_Size , dataArray , detectArray );
            yFixArray          = PStat.get_Scout_Fix_Detect_Array ( i_Data_Size , dataArray , detectArray );

            i_Non_Detect_Size  = PStat.calc_Number_Observations ( xFixArray );

            NDStat.calc_Maximum_Nondetect ( i_Non_Detect_Size , xFixArray , yFixArray );

            // On invalid data both plot arrays become empty and yTestArray becomes null, which
            // sends control to the final else. dxyArray has to be assigned here because that else
            // branch does not set this out parameter.
            if( Test.Not_Valid_Data_With_NDS ( i_Non_Detect_Size , xFixArray , yFixArray ) )
            {
                xArray       = new double[ 0 ];
                yArray       = new double[ 0 ];
                dxyArray     = null;
                yTestArray   = null;
            }
            else
            {
                // Only the fixed data are tested here. When the test fails, no ROS estimates are
                // made and the method returns an empty plot and a null legend without any message.
                if( Test.is_Log_Transformable ( i_Non_Detect_Size , xFixArray ) )
                {
                    // Both arrays come from the same fixed inputs, and the sort below reorders
                    // them together.
                    yTestArray = ROS.get_ROS_Normal_Estimated_Array ( i_Non_Detect_Size , xFixArray , yFixArray );
                    dxyArray   = ROS.get_ROS_Normal_Estimated_Elements ( i_Non_Detect_Size , xFixArray , yFixArray );
                }
                else
                {
                    yTestArray = null;
                    dxyArray   = null;
                }
            }

            if( yTestArray != null )
            {
                // Sorts indices 0 to n−1 of yTestArray and passes dxyArray along, so the returned
                // companion array follows the sorted order. This has to run before the Q-Q, mean
                // and test calls, which all read the sorted values.
                Sort.dualsort ( 0 , i_Non_Detect_Size - 1 , yTestArray , dxyArray );

                // The normal X array depends only on n, while the Y array comes from the sorted
                // estimates. The slope, intercept and correlation below are computed from yArray
                // alone.
                xArray = GOF.get_Full_QQ_Normal_X_Array ( i_Non_Detect_Size );
                yArray = GOF.get_Full_QQ_Normal_Y_Array ( i_Non_Detect_Size , yTestArray );

                m      = GStat.calc_Mean ( i_Non_Detect_Size , yTestArray );
                sd     = GStat.calc_Standard_Deviation ( i_Non_Detect_Size , m , yTestArray );

                double slope     = GOF.calc_Raw_QQ_Slope ( i_Non_Detect_Size , yArray );
                double intercept = GOF.calc_Raw_QQ_Intercept ( i_Non_Detect_Size , yArray );
                double corrCo    = GOF.calc_Raw_QQ_Correlation_Coefficient ( i_Non_Detect_Size , yArray );

                string text, lcl, anderson_Test_Result_Status, anderson_Test_Result;
                // Test selection, traced: with b_SW_Value true, n = 30 gives kFit 1 and n = 500
                // gives kFit 2. Either n = 2001 or b_SW_Value false gives kFit 3, the Lilliefors
                // test.
                if( b_SW_Value && i_Non_Detect_Size <= 50 )
                {
                    kFit = 1;

                    text = "Shapiro-Wilk Test";
                    sw_Critical_Value = GOF.calc_Shapiro_Wilk_Critical ( i_Non_Detect_Size , d_CC_Value );

                    sw_Test           = GOF.calc_Shapiro_Wilk_Test ( i_Non_Detect_Size , yTestArray );

                    // The exact statistic is formatted now because the Derive_Shapiro_Wilk call at
                    // the end of this path overwrites sw_Test.
                    anderson_Test_Result_Status = "Exact Test Value = " + SForm.get_Format_F3_String ( sw_Test );

                    // With d_CC_Value = 0.95, cc is 0.05 and prints as "0.05" in the normal label,
                    // or as "0.050" (F3) in the N/A label.
                    double cc = 1.0 - d_CC_Value;
                    if( double.IsNaN ( sw_Critical_Value ) )
                        lcl = "Critical Val(" + cc.ToString ( "F3" ) + ") = N/A";
                    else
                        lcl = "Critical Val(" + cc.ToString ( "F2" ) + ") = " + SForm.get_Format_F3_String ( sw_Critical_Value );

                    // A Shapiro-Wilk statistic at or above the critical value reads as normal; for
                    // example, 0.940 against 0.927 gives "Data Appear Normal". A NaN in either
                    // value leaves the conclusion empty.
                    if( double.IsNaN ( sw_Test ) || double.IsNaN ( sw_Critical_Value ) )
                        anderson_Test_Result = "";
                    else
                        if( sw_Test >= sw_Critical_Value )
                            anderson_Test_Result = "Data Appear Normal";
                        else
                            anderson_Test_Result = "Data Not Normal";

                    // Runs last so path 1 can also show the approximate statistic and p-value.
                    // median receives the first out value, shown in legend[10], and sw_Test is
                    // overwritten by the second, shown as the p-value in legend[11].
                    GOF.Derive_Shapiro_Wilk ( i_Non_Detect_Size , yTestArray , out median, out sw_Test );
                }
                else
                    if( b_SW_Value && i_Non_Detect_Size < 2001 )
                    {
                        kFit = 2;

                        text = "Shapiro-Wilk Test";
                        // Path 2 reports only the approximate statistic and p-value. lcl carries
                        // the p-value line, and the conclusion stays empty because no critical
                        // value is computed.
                        GOF.Derive_Shapiro_Wilk ( i_Non_Detect_Size , yTestArray , out median, out sw_Test );

                        anderson_Test_Result_Status = "Approx. Test Value = " + SForm.get_Format_F3_String ( median );
                        lcl                         = "p-Value = " + SForm.get_Format_F3_String( sw_Test );
                        anderson_Test_Result                = "";
                    }
                    else
                    {
                        kFit = 3;

                        text                   = "Lilliefors Test";
                        // Lilliefors reverses the comparison: a statistic at or below the critical
                        // value reads as normal. For example, a statistic of 0.12 against a
                        // critical value of 0.16 gives "Data Appear Normal". median holds the
                        // statistic on this path.
                        sw_Critical_Value      = GOF.calc_Lilliefors_Critical ( i_Non_Detect_Size , d_CC_Value );
                        median                 = GOF.calc_Lilliefors_Test ( i_Non_Detect_Size , yTestArray );
                        anderson_Test_Result_Status = "Test Value = " + SForm.get_Format_F3_String( median );
                        double cc              = 1.0 - d_CC_Value;
                        if( double.IsNaN ( sw_Critical_Value ) )
                            lcl = "Critical Val(" + cc.ToString ( "F3" ) + ") = N/A";
                        else
                            lcl = "Critical Val(" + cc.ToString ( "F2" ) + ") = " + SForm.get_Format_F3_String( sw_Critical_Value );

                        if( double.IsNaN ( median ) || double.IsNaN ( sw_Critical_Value ) )
                            anderson_Test_Result = "";
                        else
                            if( sw_Critical_Value >= median )
                                anderson_Test_Result = "Data Appear Normal";
                            else
                                anderson_Test_Result = "Data Not Normal";
                    }

                //legend:: array for n , mean() , std( count ) , slope , intercept , correlation coef . , Shapiro - Wilk Statistic , critical at 0.1 , Lilliefors Statistic , text and p - Value
                switch( kFit )
                {
                    // Indices 0 to 5 are the same in all layouts. Path 1 has 12 entries, adding
                    // the conclusion plus the approximate value and p-value. Path 2 has 9 and
                    // drops the empty conclusion. Path 3 has 10.
                    case 1:
                        legendArray    = new string[12];
                        legendArray[0] = "n = " + i_Non_Detect_Size.ToString();
                        legendArray[1] = "Mean = " + SForm.get_String ( false , m ).Trim();
                        legendArray[2] = "Sd = " + SForm.get_String ( false , sd ).Trim();
                        legendArray[3] = "Slope = " + SForm.get_String ( false , slope ).Trim();
                        legendArray[4] = "Intercept = " + SForm.get_String ( false , intercept ).Trim();
                        legendArray[5] = "Correlation, R = " + SForm.get_String ( false , corrCo ).Trim();
                        legendArray[6] = text;
                        legendArray[7] = anderson_Test_Result_Status;
                        legendArray[8] = lcl;
                        legendArray[9] = anderson_Test_Result;
                        legendArray[10] = "Approx. Test Value = " + SForm.get_Format_F3_String( median );
                        // This p-value goes through SForm.get_String, while path 2 formats its
                        // p-value with get_Format_F3_String.
                        legendArray[11] = "p-Value = " + SForm.get_String ( false , sw_Test ).Trim();
                        break;
                    case 2:
                        legendArray    = new string[9];
                        legendArray[0] = "n = " + i_Non_Detect_Size.ToString();
                        legendArray[1] = "Mean = " + SForm.get_String ( false , m ).Trim();
                        legendArray[2] = "Sd = " + SForm.get_String ( false , sd ).Trim();
                        legendArray[3] = "Slope = " + SForm.get_String ( false , slope ).Trim();
                        legendArray[4] = "Intercept = " + SForm.get_String ( false , intercept ).Trim();
                        legendArray[5] = "Correlation, R = " + SForm.get_String ( false , corrCo ).Trim();
                        legendArray[6] = text;
                        legendArray[7] = anderson_Test_Result_Status;
                        legendArray[8] = lcl;
                        break;
                    case 3:
                        legendArray    = new string[10];
                        legendArray[0] = "n = " + i_Non_Detect_Size.ToString();
                        legendArray[1] = "Mean = " + SForm.get_String ( false , m ).Trim();
                        legendArray[2] = "Sd = " + SForm.get_String ( false , sd ).Trim();
                        legendArray[3] = "Slope = " + SForm.get_String ( false , slope ).Trim();
                        legendArray[4] = "Intercept = " + SForm.get_String ( false , intercept ).Trim();
                        legendArray[5] = "Correlation, R = " + SForm.get_String ( false , corrCo ).Trim();
                        legendArray[6] = text;
                        legendArray[7] = anderson_Test_Result_Status;
                        legendArray[8] = lcl;
                        legendArray[9] = anderson_Test_Result;
                        break;
                    default:
                        legendArray = null;
                        break;
                }
            }
            else
            {
                // dxyArray is not assigned here because both earlier branches already set it.
                xArray      = new double[ 0 ];
                yArray      = new double[ 0 ];
                legendArray = null;
            }
		}
        //---------------------------------------------------------------
        // Gamma
        public  void menuGOF_WND_NROS_Gamma ( double[] dataArray , double[] detectArray , VarValTable varValTable ,
                                               out double[] xArray , out double[] yArray , out double[] dxyArray , out string[] legendArray )
        /*---------------------------------------------------------------*/
		{
            // Builds Gamma Q-Q data and legend from the same regression-filled values. A message
            // box appears whenever the fixed data fail the log-transformable check. The check can
            // be false when the input is invalid, because result is also set false in that branch.
            bool b_AD_Value;
            // Follows the same fixing, ROS and sorting steps as the normal method, then tests with
            // Anderson-Darling or Kolmogorov-Smirnov using a shape estimate. It produces one fixed
            // ten-entry legend.
            double d_CC_Value;
            int i_Data_Size, i_Non_Detect_Size;
            double[] xFixArray, yFixArray, yTestArray;
            double anderson_Test_Result_critical_value, anderson_Test_Result_a_squared;
            bool result;

            d_CC_Value = (double)varValTable[VAR.d_GOF_WND_NROS_GAMMA_CC];
            b_AD_Value = (bool)varValTable[VAR.b_GOF_WND_NROS_GAMMA_AD_TEST];

            i_Data_Size = PStat.calc_Number_Observations ( dataArray );
            xFixArray = PStat.get_Scout_Fix_Data_Array ( i_Data_Size , dataArray , detectArray );
            yFixArray = PStat.get_Scout_Fix_Detect_Array ( i_Data_Size , dataArray , detectArray );

            i_Non_Detect_Size = PStat.calc_Number_Observations ( xFixArray );

            if( Test.Not_Valid_Data_With_NDS ( i_Non_Detect_Size , xFixArray , yFixArray ) )
            {
                xArray = new double[ 0 ];
                yArray = new double[ 0 ];
                dxyArray = null;
                yTestArray = null;
                result = false;
            }
            else
            {
                result = Test.is_Log_Transformable ( i_Non_Detect_Size , xFixArray );
                if( result )
                {
                    yTestArray = ROS.get_ROS_Normal_Estimated_Array ( i_Non_Detect_Size , xFixArray , yFixArray );
                    dxyArray = ROS.get_ROS_Normal_Estimated_Elements ( i_Non_Detect_Size , xFixArray , yFixArray );
                }
                else
                {
                    yTestArray = null;
                    dxyArray = null;
                }
            }

            // Normal ROS can fill nondetects with zero or negative estimates even when the fixed
            // data are positive, so the estimates themselves must pass the check for a gamma plot.
            if( yTestArray != null && Test.is_Log_Transformable ( i_Non_Detect_Size , yTestArray ) )
            {
                // Sorting must come before the gamma Q-Q arrays, which are built from the data
                // values.
                Sort.dualsort ( 0 , i_Non_Detect_Size - 1 , yTestArray , dxyArray );

                double m = GStat.calc_Mean ( i_Non_Detect_Size , yTestArray );
                // Unlike the normal X array, the gamma X array needs the sorted sample as well as
                // n.
                xArray = GOF.get_Full_QQ_Gamma_X_Array ( i_Non_Detect_Size , yTestArray );
                yArray = GOF.get_Full_QQ_Gamma_Y_Array ( i_Non_Detect_Size , yTestArray );

                double slope = GOF.calc_Gamma_QQ_Slope ( i_Non_Detect_Size , yArray );
                double intercept = GOF.calc_Gamma_QQ_Intercept ( i_Non_Detect_Size , yArray );
                double corrCo = GOF.calc_Gamma_QQ_Correlation_Coefficient ( i_Non_Detect_Size , yArray );

                // k_Hat is taken from the Q-Q Y array and feeds both critical-value routines.
                // k_Star is derived from n and k_Hat and appears only in the legend.
                double k_Hat = GAM.calc_K_Hat ( i_Non_Detect_Size , yArray );
                double k_Star = GAM.calc_K_Star ( i_Non_Detect_Size , k_Hat );

                string text, lcl, anderson_Test_Result_Status, anderson_Test_Result;
                // Both branches fill the same critical-value and statistic variables, so the label
                // and conclusion code after them is shared.
                if( b_AD_Value )
                {
                    anderson_Test_Result_critical_value = GOF.calc_Anderson_Darling_Critical_Value ( i_Non_Detect_Size , d_CC_Value , k_Hat );
                    anderson_Test_Result_a_squared = GOF.calc_Anderson_Darling_A_Square_Value ( i_Non_Detect_Size , yArray );
                    text = "Anderson-Darling Test";
                    anderson_Test_Result_Status = "Test Statistic = " + anderson_Test_Result_a_squared.ToString ( "F3" );
                }
                else
                {
                    anderson_Test_Result_critical_value = GOF.calc_Kolmogorov_Smirnov_Critical_Value ( i_Non_Detect_Size , d_CC_Value , k_Hat );
                    anderson_Test_Result_a_squared = GOF.calc_Kolmogorov_Smirnov_D_Value ( i_Non_Detect_Size , yArray );
                    text = "Kolmogorov-Smirnov Test";
                    anderson_Test_Result_Status = "Test Statistic = " + anderson_Test_Result_a_squared.ToString ( "F3" );
                }
                // Unlike the normal paths, there is no N/A branch here. A NaN critical value is
                // printed by double.ToString as the culture's NaN symbol, and the conclusion is
                // left empty.
                double cc = 1.0 - d_CC_Value;
                lcl = "Critical Value(" + cc.ToString ( "F2" ) + ") = " + anderson_Test_Result_critical_value.ToString ( "F3" );
                if( double.IsNaN ( anderson_Test_Result_a_squared ) || double.IsNaN ( anderson_Test_Result_critical_value ) )
                    anderson_Test_Result = "";
                else
                    if( anderson_Test_Result_a_squared < anderson_Test_Result_critical_value )
                        anderson_Test_Result = "Data appear Gamma Distributed";
                    else
                        anderson_Test_Result="Data not Gamma Distributed";

                //legend:: array for n , mean() , std( count ) , slope , intercept , correlation coef . , Anderson - Darling critical value , 
                //statistic and conclusion
                legendArray = new string[ 10 ];
                // These entries are formatted with ToString("F4") directly rather than through
                // SForm, and the count label uses a capital N.
                legendArray[ 0 ] = "N = " + i_Non_Detect_Size.ToString();
                legendArray[ 1 ] = "Mean = " + m.ToString ( "F4" );
                legendArray[ 2 ] = "k star = " + k_Star.ToString ( "F4" );
                legendArray[ 3 ] = "Slope = " + slope.ToString ( "F4" );
                legendArray[ 4 ] = "Intercept = " + intercept.ToString ( "F4" );
                legendArray[ 5 ] = "Correlation, R = " + corrCo.ToString ( "F4" );
                legendArray[ 6 ] = text;
                legendArray[ 7 ] = anderson_Test_Result_Status;
                legendArray[ 8 ] = lcl;
                legendArray[ 9 ] = anderson_Test_Result;
                
            }
            else
            {
                // This branch is also reached when the fixed data passed but the estimates failed
                // the second check. In that case result is true, no message appears, and the
                // caller gets empty arrays and a null legend.
                if( !result )
                {
                    System.String messageBoxText = "Normal ROS Estimate includes Zero or Negative values!";
                    System.String caption = "Cannot Produce Gamma Q-Q Plot";
                    System.Windows.Forms.MessageBoxButtons button = System.Windows.Forms.MessageBoxButtons.OK;

                    // Display message box
                    System.Windows.Forms.MessageBox.Show ( messageBoxText , caption , button );
                }
                xArray = new double[ 0 ];
                yArray = new double[ 0 ];
                dxyArray=null;
                legendArray    = null;
            }
		}
         
        //-----------------------------------------------------------------
        // Lognormal
        public  void menuGOF_WND_NROS_Lognormal ( double[] dataArray , double[] detectArray , VarValTable varValTable ,
                                               out double[] xArray , out double[] yArray , out double[] dxyArray , out string[] legendArray )
        /*---------------------------------------------------------------*/
		{
            // Same flow as the normal ROS method, except that the estimates must pass the
            // log-transformable check and are then log-transformed. The mean, SD, Q-Q Y values and
            // test statistics are all computed on the log scale.
            bool b_SW_Value;
            double d_CC_Value;
            int i_Data_Size, i_Non_Detect_Size;
            int kFit = -1;
            double[] xFixArray, yFixArray, yTestArray;
            double sw_Critical_Value, sw_Test, anderson_Test_Result_a_squared;
            // Here anderson_Test_Result_a_squared takes the first out value of Derive_Shapiro_Wilk
            // (the approximate statistic) and median takes the second (the p-value). That is the
            // reverse of how the normal method names the same two values.
            double median = double.NaN;

            d_CC_Value = ( double )varValTable[VAR.d_GOF_WND_NROS_LOG_CC];
            b_SW_Value = ( bool   )varValTable[VAR.b_GOF_WND_NROS_LOG_SW_TEST];

            i_Data_Size        = PStat.calc_Number_Observations ( dataArray );
            xFixArray          = PStat.get_Scout_Fix_Data_Array ( i_Data_Size , dataArray , detectArray );
            yFixArray          = PStat.get_Scout_Fix_Detect_Array ( i_Data_Size , dataArray , detectArray );

            i_Non_Detect_Size  = PStat.calc_Number_Observations ( xFixArray );

            if( Test.Not_Valid_Data_With_NDS ( i_Non_Detect_Size , xFixArray , yFixArray ) )
            {
                xArray       = new double[ 0 ];
                yArray       = new double[ 0 ];
                dxyArray     = null;
                yTestArray   = null;
            }
            else
            {
                if( Test.is_Log_Transformable ( i_Non_Detect_Size , xFixArray ) )
                {
                    yTestArray = ROS.get_ROS_Normal_Estimated_Array ( i_Non_Detect_Size , xFixArray , yFixArray );
                    dxyArray   = ROS.get_ROS_Normal_Estimated_Elements ( i_Non_Detect_Size , xFixArray , yFixArray );
                }
                else
                {
                    yTestArray = null;
                    dxyArray   = null;
                }
            }

            // The second check guards the log transform below, which is applied to the ROS
            // estimates rather than to the fixed data.
            if( yTestArray != null && Test.is_Log_Transformable ( i_Non_Detect_Size , yTestArray ) )
            {
                Sort.dualsort ( 0 , i_Non_Detect_Size - 1 , yTestArray , dxyArray );

                // The legend's Mean and Sd are log-scale values. For example, estimates 1, e and
                // e² give logs 0, 1 and 2, so the Mean shown is 1, not the raw mean.
                double[] logTransformed_yTestArray = Transform.get_Log_Transformed_Array ( i_Non_Detect_Size , yTestArray );
                double m  = GStat.calc_Mean ( i_Non_Detect_Size , logTransformed_yTestArray );
                double sd = GStat.calc_Standard_Deviation ( i_Non_Detect_Size , m , logTransformed_yTestArray );
                // The X array depends only on n, while the Y array is built from the logged
                // values.
                xArray     = GOF.get_Full_QQ_Log_X_Array ( i_Non_Detect_Size );
                yArray     = GOF.get_Full_QQ_Log_Y_Array ( i_Non_Detect_Size , logTransformed_yTestArray );

                double slope     = GOF.calc_Raw_QQ_Slope ( i_Non_Detect_Size , yArray );
                double intercept = GOF.calc_Raw_QQ_Intercept ( i_Non_Detect_Size , yArray );
                double corrCo    = GOF.calc_Raw_QQ_Correlation_Coefficient ( i_Non_Detect_Size , yArray );

                string text, lcl, anderson_Test_Result_Status, anderson_Test_Result;
                if( b_SW_Value && i_Non_Detect_Size <= 50 )
                {
                    kFit = 1;

                    text      = "Shapiro-Wilk Test";
                    sw_Critical_Value = GOF.calc_Shapiro_Wilk_Critical ( i_Non_Detect_Size , d_CC_Value );

                    // The exact test runs on the logged values, so a pass reads as lognormal, not
                    // normal.
                    sw_Test           = GOF.calc_Shapiro_Wilk_Test ( i_Non_Detect_Size , logTransformed_yTestArray );

                    anderson_Test_Result_Status = "Exact Test Value = " + SForm.get_Format_F3_String ( sw_Test );

                    double cc = 1.0 - d_CC_Value;
                    if( double.IsNaN ( sw_Critical_Value ) )
                        lcl = "Critical Val(" + cc.ToString ( "F3" ) + ") = N/A";
                    else
                        lcl = "Critical Val(" + cc.ToString ( "F2" ) + ") = " + SForm.get_Format_F3_String ( sw_Critical_Value );

                    if( double.IsNaN ( sw_Test ) || double.IsNaN ( sw_Critical_Value ) )
                        anderson_Test_Result = "";
                    else
                        if( sw_Test >= sw_Critical_Value )
                            anderson_Test_Result = "Data Appear Lognormal";
                        else
                            anderson_Test_Result = "Data Not Lognormal";

                    // Runs after the exact-path strings are built and leaves sw_Test untouched. It
                    // fills the approximate statistic and p-value shown in legend[10] and
                    // legend[11].
                    GOF.Derive_Shapiro_Wilk ( i_Non_Detect_Size , logTransformed_yTestArray , out anderson_Test_Result_a_squared, out median );
                }
                else
                    if( b_SW_Value && i_Non_Detect_Size < 2001 )
                    {
                        kFit = 2;

                        text = "Shapiro-Wilk Test";
                        // On path 2 the approximate statistic goes into the status line and the
                        // p-value into lcl, and there is no conclusion.
                        GOF.Derive_Shapiro_Wilk ( i_Non_Detect_Size , logTransformed_yTestArray , out anderson_Test_Result_a_squared, out median );

                        anderson_Test_Result_Status = "Approx. Test Value = " + SForm.get_Format_F3_String ( anderson_Test_Result_a_squared );
                        lcl                         = "p-Value = " + SForm.get_Format_F3_String( median );
                        anderson_Test_Result                = "";
                    }
                    else
                    {
                        kFit = 3;

                        text                   = "Lilliefors Test";
                        sw_Critical_Value      = GOF.calc_Lilliefors_Critical ( i_Non_Detect_Size , d_CC_Value );
                        // The Lilliefors statistic is stored in anderson_Test_Result_a_squared. It
                        // reads as lognormal when it is at or below the critical value.
                        anderson_Test_Result_a_squared                 = GOF.calc_Lilliefors_Test ( i_Non_Detect_Size , logTransformed_yTestArray );
                        anderson_Test_Result_Status = "Test Value = " + SForm.get_Format_F3_String( anderson_Test_Result_a_squared );
                        double cc              = 1.0 - d_CC_Value;
                        if( double.IsNaN ( sw_Critical_Value ) )
                            lcl = "Critical Val(" + cc.ToString ( "F3" ) + ") = N/A";
                        else
                            lcl = "Critical Val(" + cc.ToString ( "F2" ) + ") = " + SForm.get_Format_F3_String( sw_Critical_Value );

                        if( double.IsNaN ( anderson_Test_Result_a_squared ) || double.IsNaN ( sw_Critical_Value ) )
                            anderson_Test_Result = "";
                        else
                            if( sw_Critical_Value >= anderson_Test_Result_a_squared )
                                anderson_Test_Result = "Data Appear Lognormal";
                            else
                                anderson_Test_Result = "Data Not Lognormal";
                    }

                //legend:: array for n , mean() , std( count ) , slope , intercept , correlation coef . , Shapiro - Wilk Statistic , critical at 0.1 , Lilliefors Statistic , text and p - Value
                switch( kFit )
                {
                    // Same layouts as the normal method, with 12, 9 and 10 entries for paths 1, 2
                    // and 3.
                    case 1:
                        legendArray    = new string[12];
                        legendArray[0] = "n = " + i_Non_Detect_Size.ToString();
                        legendArray[1] = "Mean = " + SForm.get_String ( false , m ).Trim();
                        legendArray[2] = "Sd = " + SForm.get_String ( false , sd ).Trim();
                        legendArray[3] = "Slope = " + SForm.get_String ( false , slope ).Trim();
                        legendArray[4] = "Intercept = " + SForm.get_String ( false , intercept ).Trim();
                        legendArray[5] = "Correlation, R = " + SForm.get_String ( false , corrCo ).Trim();
                        legendArray[6] = text;
                        legendArray[7] = anderson_Test_Result_Status;
                        legendArray[8] = lcl;
                        legendArray[9] = anderson_Test_Result;
                        legendArray[10] = "Approx. Test Value = " + SForm.get_Format_F3_String( anderson_Test_Result_a_squared );
                        legendArray[11] = "p-Value = " + SForm.get_String ( false , median ).Trim();
                        break;
                    case 2:
                        legendArray    = new string[9];
                        legendArray[0] = "n = " + i_Non_Detect_Size.ToString();
                        legendArray[1] = "Mean = " + SForm.get_String ( false , m ).Trim();
                        legendArray[2] = "Sd = " + SForm.get_String ( false , sd ).Trim();
                        legendArray[3] = "Slope = " + SForm.get_String ( false , slope ).Trim();
                        legendArray[4] = "Intercept = " + SForm.get_String ( false , intercept ).Trim();
                        legendArray[5] = "Correlation, R = " + SForm.get_String ( false , corrCo ).Trim();
                        legendArray[6] = text;
                        legendArray[7] = anderson_Test_Result_Status;
                        legendArray[8] = lcl;
                        break;
                    case 3:
                        legendArray    = new string[10];
                        legendArray[0] = "n = " + i_Non_Detect_Size.ToString();
                        legendArray[1] = "Mean = " + SForm.get_String ( false , m ).Trim();
                        legendArray[2] = "Sd = " + SForm.get_String ( false , sd ).Trim();
                        legendArray[3] = "Slope = " + SForm.get_String ( false , slope ).Trim();
                        legendArray[4] = "Intercept = " + SForm.get_String ( false , intercept ).Trim();
                        legendArray[5] = "Correlation, R = " + SForm.get_String ( false , corrCo ).Trim();
                        legendArray[6] = text;
                        legendArray[7] = anderson_Test_Result_Status;
                        legendArray[8] = lcl;
                        legendArray[9] = anderson_Test_Result;
                        break;
                    default:
                        legendArray = null;
                        break;
                }
            }
            else
            {
                // This also resets dxyArray to null, discarding any ROS elements computed when
                // only the estimate check failed.
                xArray      = new double[ 0 ];
                yArray      = new double[ 0 ];
                dxyArray    = null;
                legendArray = null;
            }
		}
        //---------------------------------------------------------------
        // DL2 Normal
        public  void menuGOF_WND_DL2_Normal ( double[] dataArray , double[] detectArray , VarValTable varValTable ,
                                               out double[] xArray , out double[] yArray , out double[] dxyArray , out string[] legendArray )
        /*---------------------------------------------------------------*/
		{
            // Replaces nondetects with DL/2 values and makes no ROS or log-transform check. Test
            // selection and statistics match the normal ROS method, and every legend ends with two
            // note lines about proxy methods.
            bool b_SW_Value;
            double d_CC_Value;
            int i_Data_Size, i_Non_Detect_Size;
            int kFit = -1;
            double[] xFixArray, y;
            // anderson_Test_Result_a_squared and median start as NaN. Only the Shapiro-Wilk paths
            // assign them, and only legend layout 1 reads them after the exact test.
            double m, sd, slope, intercept, corrCo, sw_Critical_Value, sw_Test, anderson_Test_Result_a_squared = double.NaN;
            double median = double.NaN;

            d_CC_Value = ( double )varValTable[VAR.d_GOF_WND_DL2_NORMAL_CC];
            b_SW_Value = ( bool   )varValTable[VAR.b_GOF_WND_DL2_NORMAL_SW_TEST];

            i_Data_Size        = PStat.calc_Number_Observations ( dataArray );
            xFixArray          = PStat.get_Scout_Fix_Data_Array ( i_Data_Size , dataArray , detectArray );
            // The out parameter dxyArray is the fixed detect array itself, so the caller receives
            // the detect flags reordered by the sort below.
            dxyArray           = PStat.get_Scout_Fix_Detect_Array ( i_Data_Size , dataArray , detectArray );

            i_Non_Detect_Size  = PStat.calc_Number_Observations ( xFixArray );

            NDStat.calc_Maximum_Nondetect ( i_Non_Detect_Size , xFixArray , dxyArray );

            // Substitution and sorting run before the validity test, so they also run on invalid
            // data. A failed test only nulls y, and dxyArray is returned in its sorted order
            // either way.
            y = Transform.get_DL_Over_2_Array ( i_Non_Detect_Size , xFixArray , dxyArray );
            Sort.dualsort ( 0 , i_Non_Detect_Size - 1 , y , dxyArray );
            if( Test.Not_Valid_Data_With_NDS ( i_Non_Detect_Size , xFixArray , dxyArray ) )
                y = null;

            if( y != null )
            {
                xArray = GOF.get_Full_QQ_Normal_X_Array ( i_Non_Detect_Size );
                yArray = GOF.get_Full_QQ_Normal_Y_Array ( i_Non_Detect_Size , y );

                m      = GStat.calc_Mean ( i_Non_Detect_Size , y );
                sd     = GStat.calc_Standard_Deviation ( i_Non_Detect_Size , m , y );

                slope     = GOF.calc_Raw_QQ_Slope ( i_Non_Detect_Size , yArray );
                intercept = GOF.calc_Raw_QQ_Intercept ( i_Non_Detect_Size , yArray );
                corrCo    = GOF.calc_Raw_QQ_Correlation_Coefficient ( i_Non_Detect_Size , yArray );

                string text, lcl, anderson_Test_Result_Status, anderson_Test_Result;
                // Same thresholds as the ROS methods: up to 50 takes the exact Shapiro-Wilk path,
                // below 2001 the approximate path, and otherwise (or with b_SW_Value false) the
                // Lilliefors path.
                if( b_SW_Value && i_Non_Detect_Size <= 50 )
                {
                    kFit = 1;

                    text      = "Shapiro-Wilk Test";
                    sw_Critical_Value = GOF.calc_Shapiro_Wilk_Critical ( i_Non_Detect_Size , d_CC_Value );

                    sw_Test           = GOF.calc_Shapiro_Wilk_Test ( i_Non_Detect_Size , y );

                    anderson_Test_Result_Status = "Exact Test Value = " + SForm.get_Format_F3_String ( sw_Test );

                    double cc = 1.0 - d_CC_Value;
                    if( double.IsNaN ( sw_Critical_Value ) )
                        lcl = "Critical Val(" + cc.ToString ( "F3" ) + ") = N/A";
                    else
                        lcl = "Critical Val(" + cc.ToString ( "F2" ) + ") = " + SForm.get_Format_F3_String ( sw_Critical_Value );

                    if( double.IsNaN ( sw_Test ) || double.IsNaN ( sw_Critical_Value ) )
                        anderson_Test_Result = "";
                    else
                        if( sw_Test >= sw_Critical_Value )
                            anderson_Test_Result = "Data Appear Normal";
                        else
                            anderson_Test_Result = "Data Not Normal";

                    // Fills the approximate statistic and p-value for legend[10] and legend[11]
                    // after the exact-test strings are built.
                    GOF.Derive_Shapiro_Wilk ( i_Non_Detect_Size , y , out anderson_Test_Result_a_squared, out median );
                }
                else
                    if( b_SW_Value && i_Non_Detect_Size < 2001 )
                    {
                        kFit = 2;

                        text = "Shapiro-Wilk Test";
                        GOF.Derive_Shapiro_Wilk ( i_Non_Detect_Size , y , out anderson_Test_Result_a_squared, out median );
                        anderson_Test_Result_Status = "Approx. Test Value = " + SForm.get_Format_F3_String ( anderson_Test_Result_a_squared );
                        lcl                         = "p-Value = " + SForm.get_Format_F3_String( median );
                        anderson_Test_Result                = "";
                    }
                    else
                    {
                        kFit = 3;

                        text                   = "Lilliefors Test";
                        sw_Critical_Value      = GOF.calc_Lilliefors_Critical ( i_Non_Detect_Size , d_CC_Value );
                        // The Lilliefors statistic is stored in sw_Test. It reads as normal when
                        // it is at or below the critical value.
                        sw_Test                 = GOF.calc_Lilliefors_Test ( i_Non_Detect_Size , y );
                        anderson_Test_Result_Status = "Test Value = " + SForm.get_Format_F3_String( sw_Test );
                        double cc              = 1.0 - d_CC_Value;
                        if( double.IsNaN ( sw_Critical_Value ) )
                            lcl = "Critical Val(" + cc.ToString ( "F3" ) + ") = N/A";
                        else
                            lcl = "Critical Val(" + cc.ToString ( "F2" ) + ") = " + SForm.get_Format_F3_String( sw_Critical_Value );

                        if( double.IsNaN ( sw_Test ) || double.IsNaN ( sw_Critical_Value ) )
                            anderson_Test_Result = "";
                        else
                            if( sw_Critical_Value >= sw_Test )
                                anderson_Test_Result = "Data Appear Normal";
                            else
                                anderson_Test_Result = "Data Not Normal";
                    }

                //legend:: array for n , mean() , std( count ) , slope , intercept , correlation coef . , Shapiro - Wilk Statistic , critical at 0.1 , 
                //Lilliefors Statistic , text and p - Value
                switch( kFit )
                {
                    // The layouts have 14, 11 and 12 entries for paths 1, 2 and 3: the ROS normal
                    // layouts plus the two note lines.
                    case 1:
                        legendArray    = new string[14];
                        legendArray[0] = "n = " + i_Non_Detect_Size.ToString();
                        legendArray[1] = "Mean = " + SForm.get_String ( false , m ).Trim();
                        legendArray[2] = "Sd = " + SForm.get_String ( false , sd ).Trim();
                        legendArray[3] = "Slope = " + SForm.get_String ( false , slope ).Trim();
                        legendArray[4] = "Intercept = " + SForm.get_String ( false , intercept ).Trim();
                        legendArray[5] = "Correlation, R = " + SForm.get_String ( false , corrCo ).Trim();
                        legendArray[6] = text;
                        legendArray[7] = anderson_Test_Result_Status;
                        legendArray[8] = lcl;
                        legendArray[9] = anderson_Test_Result;
                        legendArray[10] = "Approx. Test Value = " + SForm.get_Format_F3_String( anderson_Test_Result_a_squared );
                        legendArray[11] = "p-Value = " + SForm.get_String ( false , median ).Trim();
                        legendArray[12] = "NOTE: Proxy Methods";
                        legendArray[13] = "are not recommended";
                        break;
                    case 2:
                        legendArray    = new string[11];
                        legendArray[0] = "n = " + i_Non_Detect_Size.ToString();
                        legendArray[1] = "Mean = " + SForm.get_String ( false , m ).Trim();
                        legendArray[2] = "Sd = " + SForm.get_String ( false , sd ).Trim();
                        legendArray[3] = "Slope = " + SForm.get_String ( false , slope ).Trim();
                        legendArray[4] = "Intercept = " + SForm.get_String ( false , intercept ).Trim();
                        legendArray[5] = "Correlation, R = " + SForm.get_String ( false , corrCo ).Trim();
                        legendArray[6] = text;
                        legendArray[7] = anderson_Test_Result_Status;
                        legendArray[8] = lcl;
                        legendArray[9] = "NOTE: Proxy Methods";
                        legendArray[10] = "are not recommended";
                        break;
                    case 3:
                        legendArray    = new string[12];
                        legendArray[0] = "n = " + i_Non_Detect_Size.ToString();
                        legendArray[1] = "Mean = " + SForm.get_String ( false , m ).Trim();
                        legendArray[2] = "Sd = " + SForm.get_String ( false , sd ).Trim();
                        legendArray[3] = "Slope = " + SForm.get_String ( false , slope ).Trim();
                        legendArray[4] = "Intercept = " + SForm.get_String ( false , intercept ).Trim();
                        legendArray[5] = "Correlation, R = " + SForm.get_String ( false , corrCo ).Trim();
                        legendArray[6] = text;
                        legendArray[7] = anderson_Test_Result_Status;
                        legendArray[8] = lcl;
                        legendArray[9] = anderson_Test_Result;
                        legendArray[10] = "NOTE: Proxy Methods";
                        legendArray[11] = "are not recommended";
                        break;
                    default:
                        legendArray = null;
                        break;
                }
            }
            else{  //when y = null
                // dxyArray is not reset here, so the sorted detect flags are still returned when
                // the plot is empty.
                xArray      = new double[ 0 ];
                yArray      = new double[ 0 ];
                legendArray = null;
            }
		}
        //---------------------------------------------------------------
        // DL2 Gamma
        public  void menuGOF_WND_DL2_Gamma ( double[] dataArray , double[] detectArray , VarValTable varValTable ,
                                               out double[] xArray , out double[] yArray , out double[] dxyArray , out string[] legendArray )
        /*---------------------------------------------------------------*/
		{
            // DL/2 gamma variant. The statistics and labels start at 0.0 and empty strings because
            // the legend is built after the if/else whether or not the data are valid.
            bool b_AD_Value;
            double d_CC_Value;
            int i_Data_Size, i_Non_Detect_Size;
            double[] xFixArray, x;
            double kHat, anderson_Test_Result_a_squared, anderson_Test_Result_critical_value;
            double x_Mean = 0.0;
            double kStar = 0.0;
            double slope = 0.0;
            double intercept = 0.0;
            double corrCo = 0.0;
            string anderson_Test_Result = "";
            string anderson_Test_Result_Status = "";
            string lcl = "";
            string text = "";

            d_CC_Value    = (double)varValTable[VAR.d_GOF_WND_DL2_GAMMA_CC];
            b_AD_Value    = (bool)varValTable[VAR.b_GOF_WND_DL2_GAMMA_AD_TEST];

            i_Data_Size        = PStat.calc_Number_Observations ( dataArray );
            xFixArray          = PStat.get_Scout_Fix_Data_Array ( i_Data_Size , dataArray , detectArray );
            dxyArray           = PStat.get_Scout_Fix_Detect_Array ( i_Data_Size , dataArray , detectArray );

            i_Non_Detect_Size  = PStat.calc_Number_Observations ( xFixArray );
            // Substitution runs before the validity check. On invalid data its result is discarded
            // and dxyArray is returned unsorted.
            x                  = Transform.get_DL_Over_2_Array ( i_Non_Detect_Size , xFixArray , dxyArray );

            if( Test.Not_Valid_Data_With_NDS ( i_Non_Detect_Size , xFixArray , dxyArray ) )
            {
                x  = null;
                xArray = new double[ 0 ];
                yArray = new double[ 0 ];
            }
            else
            {
                // Sorting happens only on valid data, and the gamma Q-Q arrays that follow are
                // built from the sorted values.
                Sort.dualsort ( 0 , i_Non_Detect_Size - 1 , x , dxyArray );

                x_Mean   = GStat.calc_Mean ( i_Non_Detect_Size , x );

                xArray    = GOF.get_Full_QQ_Gamma_X_Array ( i_Non_Detect_Size , x );
                yArray    = GOF.get_Full_QQ_Gamma_Y_Array ( i_Non_Detect_Size , x );

                slope     = GOF.calc_Gamma_QQ_Slope ( i_Non_Detect_Size , yArray );
                intercept = GOF.calc_Gamma_QQ_Intercept ( i_Non_Detect_Size , yArray );
                corrCo    = GOF.calc_Gamma_QQ_Correlation_Coefficient ( i_Non_Detect_Size , yArray );

                // kHat feeds the critical-value routines. kStar is computed here from n and yArray
                // directly, while the ROS gamma method derives it from k_Hat.
                kHat      = GAM.calc_K_Hat ( i_Non_Detect_Size , yArray );
                kStar     = GAM.calc_K_Star ( i_Non_Detect_Size , yArray );

                if( b_AD_Value )
                {
                    anderson_Test_Result_critical_value = GOF.calc_Anderson_Darling_Critical_Value ( i_Non_Detect_Size , d_CC_Value , kHat );
                    anderson_Test_Result_a_squared = GOF.calc_Anderson_Darling_A_Square_Value ( i_Non_Detect_Size , yArray );
                    text = "Anderson-Darling Test";
                    anderson_Test_Result_Status = "Test Statistic = " + anderson_Test_Result_a_squared.ToString ( "F3" );
                }
                else
                {
                    anderson_Test_Result_critical_value = GOF.calc_Kolmogorov_Smirnov_Critical_Value ( i_Non_Detect_Size , d_CC_Value , kHat );
                    anderson_Test_Result_a_squared = GOF.calc_Kolmogorov_Smirnov_D_Value ( i_Non_Detect_Size , yArray );
                    text = "Kolmogorov-Smirnov Test";
                    anderson_Test_Result_Status = "Test Statistic = " + anderson_Test_Result_a_squared.ToString ( "F3" );
                }

                double cc = 1.0 - d_CC_Value;
                // As in the ROS gamma method, the critical value is always printed in F3 format
                // with no N/A branch.
                lcl = "Critical Value(" + cc.ToString ( "F2" ) + ") = " + anderson_Test_Result_critical_value.ToString ( "F3" );

                if( double.IsNaN ( anderson_Test_Result_a_squared )
                   || double.IsNaN( anderson_Test_Result_critical_value ) )
                    anderson_Test_Result = "";
                else
                    if( anderson_Test_Result_a_squared < anderson_Test_Result_critical_value )
                    {
                        anderson_Test_Result = "Data appear Gamma Distributed";
                    }
                    else
                    {
                        anderson_Test_Result = "Data not Gamma Distributed";
                    }
            }

            //legend:: array for n , mean() , std( count ) , slope , intercept , correlation coef . , Anderson - Darling critical * value , 
            //statistic and conclusion
            legendArray = new string[ 12 ];
            // On invalid data this legend still has 12 entries, showing "N = n", zeros formatted
            // as "0.0000", empty test lines and the two note lines.
            legendArray[ 0 ] = "N = " + i_Non_Detect_Size.ToString();
            legendArray[ 1 ] = "Mean = " + x_Mean.ToString ( "F4" );
            legendArray[ 2 ] = "k star = " + kStar.ToString ( "F4" );
            legendArray[ 3 ] = "Slope = " + slope.ToString ( "F4" );
            legendArray[ 4 ] = "Intercept = " + intercept.ToString ( "F4" );
            legendArray[ 5 ] = "Correlation, R = " + corrCo.ToString ( "F4" );
            legendArray[ 6 ] = text;
            legendArray[ 7 ] = anderson_Test_Result_Status;
            legendArray[ 8 ] = lcl;
            legendArray[ 9 ] = anderson_Test_Result;
            legendArray[ 10 ] = "NOTE: Proxy Methods";
            legendArray[ 11 ] = "are not recommended";
		}

	}
}
