/*
 * Runs a simple linear regression of one Y column on one X column and writes the results to an
 * IOutputFormatter, with an optional XY chart. It also prints a lack-of-fit ANOVA table and starts
 * the Mann-Kendall trend test. User settings come from varValTable. Regression_Body cleans both
 * columns with DC.ScoutFix and computes the OLS quantities. It then hands them to printOLS or
 * print_Reduced_OLS, and each of those calls Print_ANOVA_Table. The Mann-Kendall handler opens one
 * output window, prints the header once, then runs the body once per selected group before showing
 * the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;
using SysaVo.ChartFX;
using BlockA;
using BlockC;
using ScoutLib;

namespace CyriRel
{
	public partial class Worksheet: System.Windows.Forms.Form
	{
		#region Statistical methods
		#region Regression

		/// <summary>
		/// Computes and prints an OLS fit, then optionally plots it. The slope B and intercept A
		/// feed the chart. Bvec, StdvB and the ANOVA array A_Tab feed the printed tables.
		/// </summary>
		private void Regression_Body(double[] Raw_Y_Data, double[] Raw_X_Data, string Y_Name , string X_Name , IOutputFormatter outF)
		{
			// Each setting is unboxed with a direct cast, so a varValTable entry of another type
			// throws InvalidCastException before any output is written.
			bool Nparm = (bool)varValTable[VAR.b_REGRESSION_INTERVALS_FLAG];
			bool Tflag = (bool)varValTable[VAR.b_REGRESSION_DIAGNOSTICS_FLAG];
			bool DTflag = (bool)varValTable[VAR.b_REGRESSION_DISPLAY_TABLES_FLAG];
			bool XYflag = (bool)varValTable[VAR.b_REGRESSION_XY_GRAPH];
			bool Cflag = (bool)varValTable[VAR.b_REGRESSION_CONF_INTERVALS];
			bool Pflag = (bool)varValTable[VAR.b_REGRESSION_PRED_INTERVALS];
			double ConfCoef = (double)varValTable[VAR.d_REGRESSION_CONFCOEF];
			string Title = (string)varValTable[VAR.s_REGRESSION_XY_TITLE_STRING];
			
			// P counts the predictors (one here). PP counts the parameters including the
			// intercept, so varName has PP = 2 slots: "Intercept" and the X name.
			int n, P=1, PP=P+1;
			double[] Y=null, X=null;
			string[] YN=null, varName = new string[]{"Intercept", X_Name};			

			DC.ScoutFix ( Raw_Y_Data, out n, out Y, out YN);
			// The X call runs last, so the n and YN used below hold the values it returns.
			DC.ScoutFix ( Raw_X_Data, out n, out X, out YN);
			bool Precision = (bool)varValTable[VAR.b_FULL_PRECISION];
			//			(a-16 and a-17 of variables for subregion)
			//			Regression and regression graphs are done here
			int j;
			// With P = 1 the condition j < P is false at once, so this loop body does not run.
			for( j=1; j < P; j++)
				varName[j]=SForm.get_Shorten_Name(varName[j]);
			MatVec.get_String_Vector_with_Replaced_String( PP, 0, Y_Name, varName);
			
			//			Derive OLS Regression Estimates
			double A, B;
			// The out order matters: slope goes to B, intercept to A. The chart code below uses
			// these two scalars, not Bvec.
			OLS.OLS_Slope_Intercept(n, X, Y, out B, out A);
			
			double[] Bvec = OLS.get_OLS_Beta_Vector( n, Y, X);
			double[] Yhat = OLS.get_OLS_Y_Hat_Vector( n, B, A, X);			
			
			double[] Resid = OLS.get_OLS_Residuals_Vector( n, Y, Yhat);
			double MSE    = OLS.calc_OLS_MSE( n, Y, Yhat);
			double[] StdvB = OLS.get_OLS_Stdv_Beta_Vector( n, MSE, X);
			
			double Sigma2 = OLS.calc_OLS_Sigma2( n, Resid);
			double[] Stand = OLS.get_OLS_Standardized_Residual_Vector( n, Sigma2, Resid);
			// A_Tab index layout as read in this file: [2] total SS, [3] error SS, [4] regression
			// SS, [5] regression MS, [6] error MS, [7] F-value, [8] P-value.
			double[] A_Tab = OLS.get_OLS_ANOVA_Table( n, Y, Yhat);
			double Rsquare = OLS.calc_OLS_R_Square( A_Tab[3], A_Tab[2]);
			double AdjRxR = OLS.calc_OLS_Adjusted_R_Square( n, A_Tab[3], A_Tab[2]);
			double Pvalue = A_Tab[8];
			double Wvalue;
			// The full report is chosen only when the error mean square exceeds 1e-10. A
			// near-perfect fit takes the reduced report instead, which leaves out standardized
			// residuals, the X vector and the prediction/confidence summary.
			if( A_Tab[6] > 1.0e-10)
			{
				printOLS ( outF, n, PP, Nparm, DTflag, varName, Rsquare, AdjRxR, ConfCoef,
					Bvec, StdvB, A_Tab, Y, X, Yhat, Resid, Stand);
			}
			else
				print_Reduced_OLS ( outF, n, PP, Nparm, varName, Rsquare, AdjRxR, Bvec, StdvB, A_Tab, Y, Yhat, Resid);

			/*********  Begin Regression Graphs - Uses B and A *********************/
			if( XYflag)
			{
				string[] Var = new string[P];
				// R-square is adjusted here only after both reports have printed it, so the change
				// affects the chart panel alone.
				Rsquare = MFix.fix_Double ( Rsquare);
				
				// Wvalue depends only on n and ConfCoef and is used only by the four band calls
				// below.
				Wvalue = OLS.calc_W_Value ( n, ConfCoef);
				
				
				for ( j = 0; j < P; j++) 
				{
					Var[j] = varName[j+1];
				}
				// A refused chart licence is logged; the printed output above stays complete.
				try
				{
				// Everything chart-related sits inside this try. A LicenseException is passed to
				// Graph.Refused, and win.Show is then never reached.
				Graph win = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, "REG XY Plot");
				
				AnalysisStudy[] stData = { new AnalysisStudy() };
				double[] tempX = X;
				REG.calc_Classical_Correlation_Coefficient( n, tempX, Y);
				stData[0].AddMessage ( "OLS");
				stData[0].AddNameInteger( "  n", n);
				stData[0].AddNameValue( "  Slope", B);
				stData[0].AddNameValue( "  Intercept", A);
				stData[0].AddNameValue( "  R-sq", Rsquare);
				// R is derived from the slope and R-square rather than taken from the correlation
				// call above.
				stData[0].AddNameValue( "  R", REG.calc_Coefficient_Of_Correlation( B, Rsquare));
				// The scale estimate shown is the square root of MSE, the same quantity printed as
				// "Sqrt(MSE) = Scale" in the tables.
				stData[0].AddNameValue( "  Scale Estimate", Math.Sqrt( MSE));
				stData[0].AddNameValue( "  P-value", Pvalue);
				// The confidence coefficient is listed on the chart only when at least one band
				// will be drawn.
				if ( Cflag || Pflag )
				{
					stData[0].AddMessage("");
					stData[0].AddNameValue( "  Confidence Coefficient", ConfCoef);
				}			
				object[] xP = { Y }, yP = { tempX };
			
				string[] obsP = new string[n];
				for(j=0; j<n; j++)
				{
					// Point labels are 1-based observation numbers, so n = 3 gives "1", "2", "3".
					obsP[j] = ((int)(j+1)).ToString();
				}

				CQQ cqqs0 = new CQQ(win.Chart1, Title, X_Name, Y_Name, 
					null, obsP, null, stData, xP, yP, null,null, false, false);
				// plot fitted OLS without forcing straight line
				double min_X = win.Chart1.AxisX.Min;
				double max_X = win.Chart1.AxisX.Max;
				double min_Y = win.Chart1.AxisY.Min;
				double max_Y = win.Chart1.AxisY.Max;
				
				double x1, x2, y1, y2;
				double[] xl, yl;
				bool fflag1;
				
				// When this returns false, the line and all bands are skipped and only a warning
				// is logged; the chart is still shown.
				if ( ScoutLib.REG.Fit_Regression_Line ( min_X, max_X, min_Y, max_Y, B, A, out x1, out x2, out y1, out y2))
				{
					// The endpoints from the call above are recomputed here against the X data,
					// and these new values are what the line and bands use.
					ScoutLib.GraphLib.Fit_Line_To_Data ( n, min_X, max_X, min_Y, max_Y, B, A, tempX, out x1, out x2, out y1, out y2);			
					cqqs0.draw_Line ( win.Chart1, x1, y1, x2, y2, "OLS", System.Drawing.Drawing2D.DashStyle.Dot, Color.Black);
					
					if ( Cflag)
					{
						// Each band call overwrites xl and yl, so each curve must be drawn before
						// the next band is computed. fflag1 is not read.
						ScoutLib.REG.Fit_Lower_Limit_For_Confidence_Band ( n, x1, x2, y1, y2, x1, x2, y1, y2, MSE, Wvalue, tempX, out xl, out yl, out fflag1);
						cqqs0.draw_Curved_Line ( win.Chart1, xl, yl, Color.Green, true, "              LCL");
						ScoutLib.REG.Fit_Upper_Limit_For_Confidence_Band ( n, x1, x2, y1, y2, x1, x2, y1, y2, MSE, Wvalue, tempX, out xl, out yl, out fflag1);
						cqqs0.draw_Curved_Line ( win.Chart1, xl, yl, Color.Green, true, "UCL              ");
					}
					if ( Pflag)
					{
						ScoutLib.REG.Fit_Lower_Limit_For_Prediction_Band ( n, x1, x2, y1, y2, x1, x2, y1, y2, MSE, Wvalue, tempX, out xl, out yl, out fflag1);
						cqqs0.draw_Curved_Line ( win.Chart1, xl, yl, Color.Red, true, "              LPL");
						ScoutLib.REG.Fit_Upper_Limit_For_Prediction_Band ( n, x1, x2, y1, y2, x1, x2, y1, y2, MSE, Wvalue, tempX, out xl, out yl, out fflag1);
						cqqs0.draw_Curved_Line ( win.Chart1, xl, yl, Color.Red, true, "UPL            ");
					}
				}
				else
				{
					LogMessage.LogWarning("OLS Regression Line off Screen!");					
				}

				// The window appears only after every line has been added to the chart.
				win.Show();
				}
				catch (System.ComponentModel.LicenseException ex)
				{
					Graph.Refused(this, ex);
				}
			}
		}
	#endregion	
 	#region Linear Mixed Model - Twoway ANOVA
 		/// <summary>
 		/// Prints a lack-of-fit F-test. MnsYvec is compared with Yhat for the lack-of-fit sum of
 		/// squares and with Y for the pure-error sum of squares. C_Count is the number of distinct
 		/// observations and p the number of regression variables.
 		/// </summary>
 		private void Print_LOF_ANOVA_Table ( int n, int p, int C_Count, int R_Count, double[] Y, double[] Yhat, double[] MnsYvec, IOutputFormatter outF)
 		{
 			int[] Jlen = { 4, 2}, Jlen2;
 			double LOF_SS, PureSS, LOF_dof, Pure_dof, LOF_MS, Pure_MS, LOF_F, PureP;
 			
 			// With no replicates there is no pure-error term, so a message is printed instead of
 			// the table.
 			if ( n == C_Count) 
 			{
 				outF.PrintBlankLine( 6);
				outF.PrintMessageLine( 6 , FontStyle.Bold , Color.Red , 'c', "No replicates in the data - Lack of Fit ANOVA Table not displayed");
 				outF.PrintBlankLine( 6);
 				return;
 			}	
 			
 			// Lack-of-fit needs more distinct observations than regression variables. Passing this
 			// check also guarantees LOF_dof below is at least zero.
 			if ( C_Count <= p) 
 			{
 				outF.PrintBlankLine( 6);
 				outF.PrintTwoColumnLine( Jlen, "Number of Observations", "  " + n.ToString());
 				outF.PrintTwoColumnLine( Jlen, "Number of Regression Variables", "  " + p.ToString());
 				outF.PrintTwoColumnLine( Jlen, "Number of Distinct Observations", "  " + C_Count.ToString());
				outF.PrintMessageLine( 6 , FontStyle.Bold , Color.Red , 'c', "Number of Distinct Observations <= Number of Regression Variables!");
				outF.PrintMessageLine( 6 , FontStyle.Bold , Color.Red , 'c', "Lack of Fit ANOVA Table cannot be displayed");
 				outF.PrintBlankLine( 6);
 				return;
 			}	
 			
 			outF.PrintBlankLine ( 6);
			outF.PrintMessageLine( 6 , FontStyle.Bold , Color.Blue , 'c', "Replicates found in the data - Lack of Fit ANOVA Table is displayed!");
 			outF.PrintBlankLine ( 6);
 			outF.PrintTwoColumnLine( Jlen, "Number of Observations", "  " + n.ToString());
 			outF.PrintTwoColumnLine( Jlen, "Number of Regression Variables", "  " + p.ToString());
 			outF.PrintTwoColumnLine( Jlen, "Number of Distinct Observations", "  " + C_Count.ToString());
 			outF.PrintTwoColumnLine( Jlen, "Number of Replicates", "  " + R_Count.ToString());
 			outF.PrintBlankLine( 6);

			// Column width weights for the six-column rows: the label plus SS, DOF, MS, F and P.
			Jlen2 = new int[] { 3, 1, 1, 1, 1, 1};
			
 			LOF_SS = REG.calc_Sum_of_Squares_LOF ( n, MnsYvec, Yhat);
 			PureSS = REG.calc_Sum_of_Squares_LOF ( n, Y, MnsYvec);
 			// For example, n = 10, p = 1 and C_Count = 4 give a lack-of-fit DOF of 4 - 2 = 2 and a
 			// pure error DOF of 10 - 4 = 6.
 			LOF_dof = C_Count - ( p+1);
 			// Pure_dof is never zero here, because n == C_Count already returned.
 			Pure_dof = n - C_Count;
 			// When C_Count == p + 1, LOF_dof is 0 and this double division yields Infinity or NaN
 			// rather than throwing, so MS, F and P carry that value into the table.
 			LOF_MS = LOF_SS/LOF_dof;
 			Pure_MS = PureSS/Pure_dof;
 			LOF_F = LOF_MS/Pure_MS;
 			PureP = REG.calc_ANOVA_P_Value ( LOF_F, LOF_dof, Pure_dof);
 			
 			// This runs after the MS and F values are already computed, so it only changes what is
 			// displayed. A zero DOF shows as NaN, and the Total row's DOF sum becomes NaN as well.
 			if( LOF_dof <= 0.0)
 				LOF_dof = double.NaN;
 			outF.PrintTitleLine ( 8, "Lack of Fit Error (ANOVA) Table");
 			outF.PrintSixColumnLine ( Jlen2, "Source of Variation     ", "   SS", "   DOF", "   MS", " F-Value", " P-Value");
			outF.PrintSixColumnLine ( Jlen2, "Lack of Fit Error  ", SForm.get_String( false, LOF_SS), 
				SForm.get_String( false, LOF_dof), SForm.get_String( false, LOF_MS), SForm.get_String( false, LOF_F), SForm.get_String( false, PureP));
			outF.PrintSixColumnLine ( Jlen2, "Pure Error  ", SForm.get_String( false, PureSS), 
				SForm.get_String( false, Pure_dof), SForm.get_String( false, Pure_MS), "", "");
			outF.PrintSixColumnLine ( Jlen2, "Total Error  ", SForm.get_String( false, LOF_SS+PureSS), 
				SForm.get_String( false, LOF_dof+Pure_dof), "", "", "");
 			outF.PrintBlankLine( 8);
 		}
 			
		/// <summary>
		/// Prints the full OLS report in order: estimates and inference table, ANOVA table, fit
		/// statistics, an optional per-observation regression table (Display_Table), then an
		/// optional 11-column prediction/confidence summary (InterFlag).
		/// </summary>
		private void printOLS ( IOutputFormatter outF, int n, int pp, bool InterFlag, bool Display_Table, string [] varNames, double Rsquare, double AdjRxR, 
			double ConfCoef, double[] Bvec, double[] StdvBeta, double[] A_Tab, double[] Y, double[] Xvec, double[] Yhat, double[] Resid, double[] Stand)
 		{
			int[] Jlen = {4, 1};
			int Count; 
			bool Precision;
			string[] names, testNAME, headNames;
			double[,] XMat;
			
 			Precision = (bool)varValTable[VAR.b_FULL_PRECISION];
			names = new string[]{"Obs", "Y Vector", "  Yhat", "Residuals", "Res/Scale"};
 			testNAME = null;
 
 			// HNames holds only the predictor names, without the intercept slot, so with pp = 2 it
 			// is just the X name.
 			string [] HNames = new string [ pp-1];
 			XMat = OLS.get_OLS_Regression_Matrix ( n, Y, Yhat, Resid, Stand);
 			for ( Count = 0; Count < ( pp-1) ; Count++) 
 			{
 				HNames[Count] = varNames[Count+1];
 			}
 			
 			double[] t_Test_Vec      = OLS.get_OLS_T_Value_For_Regression_Parameters_Vector ( Bvec, StdvBeta);
			double[] P_Value_T_V     = OLS.get_OLS_P_Vector_For_T_Value_Vector ( n, t_Test_Vec);
 			// Both limit vectors are passed as null to the estimates table builder.
 			double[] Lower_C_Limit   = null, Upper_C_Limit = null;
 			
 			int k1;
 			double[,] Tab2;			
 			ScoutLib.REG.Derive_Regression_Estimates_Table ( pp, Bvec, StdvBeta, t_Test_Vec, P_Value_T_V, Lower_C_Limit, Upper_C_Limit,
 				HNames, out k1, out testNAME, out headNames, out Tab2);
 				
 			outF.PrintBlankLine ( pp);
			outF.PrintDataMatrix( "Regression Estimates and Inference Table", pp, k1, testNAME, headNames, Tab2);

 			/***** Print ANOVA Table *****/
 			Print_ANOVA_Table ( outF, n, pp, 1, Precision, n, A_Tab);
 								
 			// The scale is the square root of the error mean square, A_Tab[6].
 			double RMSE = Math.Sqrt ( A_Tab[6]);
 			outF.PrintBlankLine ( 4);
			outF.PrintTwoColumnLine( Jlen, "R Square", ScoutLib.SForm.get_String ( Precision, Rsquare));
			outF.PrintTwoColumnLine( Jlen, "Adjusted R Square", ScoutLib.SForm.get_String ( Precision, AdjRxR));
			outF.PrintTwoColumnLine( Jlen, "Sqrt(MSE) = Scale", ScoutLib.SForm.get_String ( Precision, RMSE));

			if ( Display_Table)
			{
				outF.PrintBlankLine(8);
				outF.PrintDataMatrix( "Regression Table", n, 5, names, XMat);
				outF.PrintBlankLine(8);
			}
			
			XMat = null;
	    	// The summary matrix is built even when InterFlag is false. Its 11 columns line up
	    	// with the 11 names in testNAME.
	    	XMat  = ScoutLib.REG.get_Estimates_Inference_Table_With_Xvector ( n, ConfCoef, Y, Yhat, Xvec);
 			testNAME = new string[]{"Obs", "X Vector", "Y Vector", "  Yhat", "s(Yhat)", "s(pred)", "LCL", "UCL", "LPL", "UPL", "Residuals"};
 			if ( InterFlag) 
 			{
				outF.PrintDataMatrix( "Summary Table for Prediction and Confidence Limits", n, 11, testNAME, XMat);
				outF.PrintBlankLine(8);
 			}
 		}		
 		
 		/// <summary>
 		/// Reduced report used when the error mean square is at or below 1e-10. It prints the same
 		/// estimates, ANOVA and fit-statistics sections, then always prints a four-column
 		/// regression table with no standardized residuals or prediction limits.
 		/// </summary>
 		private void print_Reduced_OLS ( IOutputFormatter outF, int n, int pp, bool InterFlag, string[] varNames, double Rsquare, double AdjRxR, 
			double[] Bvec, double[] StdvBeta, double[] A_Tab, double[] Y, double[] Yhat, double[] Resid)
 		{
			int[] Jlen = {4, 1};
 			double[,] XMat;
 			bool Precision;
 			string[] names = {"Obs", "Y Vector", "  Yhat", "Residuals"}, testNAME, headNames;
 
 			Precision = (bool)varValTable[VAR.b_FULL_PRECISION];
 			string[] HNames = new string [ pp-1];
 			int Count;
 			for ( Count = 0; Count < ( pp-1); Count++)
 			{
 				HNames[Count] = varNames[Count+1];
 			}

			double[] Lo_C_Link  = null, T_V = null, low;
			// low receives the t-values and T_V the p-values computed from them.
			low = OLS.get_OLS_T_Value_For_Regression_Parameters_Vector ( Bvec, StdvBeta);
			T_V = OLS.get_OLS_P_Vector_For_T_Value_Vector ( n, low);

			double[] unused = null;
 			double[,] TestDat1;
 			// Count is reused as the out column count of the estimates table once the name-copy
 			// loop no longer needs it.
 			ScoutLib.REG.Derive_Regression_Estimates_Table ( pp, Bvec, StdvBeta, low, T_V, Lo_C_Link, unused,
 				HNames, out Count, out testNAME, out headNames, out TestDat1);
 			
 			outF.PrintBlankLine ( pp);
			outF.PrintDataMatrix( "Regression Estimates and Inference Table", pp, Count, testNAME, headNames, TestDat1);

			/***** Print ANOVA Table *****/
 			Print_ANOVA_Table ( outF, n, pp, 1, Precision, n, A_Tab);
			
 								
 			double RMSE = Math.Sqrt ( A_Tab[6]);
 			outF.PrintBlankLine ( 5);
			outF.PrintTwoColumnLine( Jlen, "R Square", ScoutLib.SForm.get_String ( Precision, Rsquare));
			outF.PrintTwoColumnLine( Jlen, "Adjusted R Square", ScoutLib.SForm.get_String ( Precision, AdjRxR));
			outF.PrintTwoColumnLine( Jlen, "Sqrt(MSE) = Scale", ScoutLib.SForm.get_String ( Precision, RMSE));
			
 			outF.PrintBlankLine ( 6);
			XMat = OLS.get_Reduced_OLS_Regression_Matrix ( n, Y, Yhat, Resid);
			outF.PrintDataMatrix( "Regression Table", n, 4, names, XMat);
			outF.PrintBlankLine ( 6);
 		}

  		/// <summary>
  		/// Writes a three-row ANOVA table (Regression, Error, Total) from A_Table, laid out as
  		/// listed in Regression_Body. It prints nothing when wsum is NaN or the table is null.
  		/// </summary>
  		private void Print_ANOVA_Table ( IOutputFormatter outF, int n, int pp, int Title_Code, bool Fp_Flag, double wsum, double[] A_Table)
 		{
 			if ( double.IsNaN (wsum) || A_Table == null)
 				return;
 			
			int recg = pp-1;
			// A total SS at or below 1e-15 means Y is effectively constant, so the regression SS
			// and MS are shown as 0.
			bool Y_Ave_Flag = A_Table[2] <= 1.0e-15;
			// An error MS at or below 1e-10 would make F meaningless, so F and P are shown as NaN.
			bool Err_NaN_Flag = A_Table[6] <= 1.0e-10;

			// Degrees of freedom come from wsum. For example, wsum = 10 and pp = 2 give regression
			// 1, error 8 and total 9.
			double recE = wsum - pp;
			double total = wsum - 1;
			int[] Jlen = { 3, 1, 1, 1, 1, 1};
			object[] Tab = new object[6];
			string[] Tab2 = new string[6];
			FontStyle[] fs1 = { FontStyle.Bold, FontStyle.Bold, FontStyle.Bold , FontStyle.Bold,
					    FontStyle.Bold, FontStyle.Bold};
			
			FontStyle[] fs2 = { FontStyle.Bold, FontStyle.Regular, FontStyle.Regular, FontStyle.Regular,
					    FontStyle.Regular, FontStyle.Regular};
			Color[] fc1 = { Color.Black, Color.Black, Color.Black , Color.Black, Color.Black, Color.Black};
			char[]  cc1 = { 'c', 'c', 'c', 'c', 'c', 'c'};
			char[]  cc2 = { 'r', 'l', 'l', 'l', 'l', 'l'};
			
			outF.PrintBlankLine ( 7);
			// Only the heading text depends on Title_Code; any code other than 1 to 4 gets the
			// generic "ANOVA Table".
			switch ( Title_Code)
			{
				case 1:
					outF.PrintHeaderTitle ( 0, 7, "OLS ANOVA Table");
					break;
				case 2:
					outF.PrintHeaderTitle ( 0, 7, "LMS ANOVA Table");
					break;
				case 3:
					outF.PrintHeaderTitle ( 0, 7, "Reweighted LPS ANOVA Table");
					break;
				case 4:
					outF.PrintHeaderTitle ( 0, 7, "Reweighted LMS ANOVA Table");
					break;
				default:
					outF.PrintHeaderTitle ( 0, 7, "ANOVA Table");
					break;
			}

			Tab[0] = "Source of Variation";
			Tab[1] = "SS";
			Tab[2] = "DOF";
			Tab[3] = "MS";
			Tab[4] = "F-Value";
			Tab[5] = "P-Value";
			outF.PrintLine ( Tab, Jlen, fs1, fc1, cc1);
			Tab2[0] = "Regression    ";
 			if ( Y_Ave_Flag)
 			{
				Tab2[1] = ScoutLib.SForm.get_String ( Fp_Flag, 0.0);
				Tab2[3] = ScoutLib.SForm.get_String ( Fp_Flag, 0.0);
 			}
			else
			{	
				Tab2[1] = ScoutLib.SForm.get_String ( Fp_Flag, A_Table[4]);
				Tab2[3] = ScoutLib.SForm.get_String ( Fp_Flag, A_Table[5]);
			}

			Tab2[2] = ScoutLib.SForm.get_String ( Fp_Flag, recg);
			if ( Err_NaN_Flag)
			{
				Tab2[4] = Tab2[5] = ScoutLib.SForm.get_String ( Fp_Flag, double.NaN);
			}
			else
			{
				Tab2[4] = ScoutLib.SForm.get_String ( Fp_Flag, A_Table[7]);
				// The P-value uses the fixed four-decimal formatter regardless of Fp_Flag, padded
				// with three spaces.
				Tab2[5] = "   " + ScoutLib.SForm.get_Format_F4_String ( A_Table[8]);
			}
			
			outF.PrintLine ( Tab2, Jlen, fs2, fc1, cc2);

			// Tab2 is reused for each row, so cells that a row does not use are reset to "" before
			// printing.
			Tab2[0] = "Error    ";
 			if ( Y_Ave_Flag)
 			{
				Tab2[1] = ScoutLib.SForm.get_String ( Fp_Flag, 0.0);
				Tab2[3] = ScoutLib.SForm.get_String ( Fp_Flag, 0.0);
 			}
			else
			{
				Tab2[1] = ScoutLib.SForm.get_String ( Fp_Flag, A_Table[3]);
				Tab2[3] = ScoutLib.SForm.get_String ( Fp_Flag, A_Table[6]);
			}
			Tab2[2] = ScoutLib.SForm.get_String ( Fp_Flag, recE);
 			Tab2[4] = "";
 			Tab2[5] = "";
			outF.PrintLine ( Tab2, Jlen, fs2, fc1, cc2);

			Tab2[0] = "Total    ";
			Tab2[1] = ScoutLib.SForm.get_String ( Fp_Flag, A_Table[2]);
			Tab2[2] = ScoutLib.SForm.get_String ( Fp_Flag, total);
 			Tab2[3] = "";
 			Tab2[4] = "";
 			Tab2[5] = "";
			outF.PrintLine ( Tab2, Jlen, fs2, fc1, cc2);
 		}
		#endregion
		#region Mann-Kendall
		/// <summary>
		/// Menu handler for the Mann-Kendall trend test. It stops with a warning on an empty
		/// worksheet and returns quietly when the selection dialog is cancelled. Otherwise it reads
		/// the options, opens one output window and prints the header once.
		/// </summary>
		private void menuMannKendall_Click( System.Object sender, System.EventArgs e)
		{
			double[] Y0;
			int n0;
			
			if( dal.isWorksheetEmpty(true))
			{
				LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods." );                			
				return;
			}
			
			//time is the x-axis which has to be continuous
			ISelectedData selectedData = GetUserVariablesSelection(
				Worksheet.SELECTION_FORM.VAR_TREND_TEST_MANN_KENDALL, GUITYPE.TREND_TESTS_MANN_KENDALL);
			if(selectedData == null)
				return;				// cancel selected
			
			bool Fp_Flag = (bool)varValTable[VAR.b_FULL_PRECISION];
			bool Gr_flag = (bool)varValTable[VAR.b_TREND_TESTS_MANN_KENDALL_GRAPHICS];
			bool flagT = (bool)varValTable[VAR.b_TREND_TESTS_MANN_KENDALL_TS_LINE];
			bool flagO = (bool)varValTable[VAR.b_TREND_TESTS_MANN_KENDALL_OLS_LINE];
			double ConfCoef = (double)varValTable[VAR.d_TREND_TESTS_MANN_KENDALL_CONFCOEF];
			string Title = (string)varValTable[VAR.s_TREND_TESTS_MANN_KENDALL_TITLE_STRING];
 
			int groupIndex = selectedData.GetSelectedGroupIndex();
			int selectedX = selectedData.GetSelectedXIndex();
			int selectedY = selectedData.GetSelectedYIndex();
			Output outid= null;
			
			string Grp = "";
			string TestVar = "";
			string fileName = wioh.FileName;

			double[] Xvec, Yvec;
			double[] X1;
			int tn;

			string[] NameX;
			// A negative group index means no grouping was chosen, so the whole X and Y columns
			// are analysed once.
			if ( groupIndex < 0)
			{
				string[] YNames;
				dal.GetDataColumn( selectedY, out Yvec, out TestVar);
				dal.GetDataColumn( selectedX, out Xvec, out Grp);
				
				// NameX from the Y column is the name array later passed to the body.
				DC.ScoutFix( Yvec, out n0, out Y0, out NameX); 
			    DC.ScoutFix( Xvec, out tn, out X1, out YNames); // = Timebase
				
				outid = (Output)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "MannKendall");
				IOutputFormatter outF = outid as IOutputFormatter;

				Mann_Kendall_Header ( Fp_Flag, ConfCoef, fileName, outF);
				
				Mann_Kendall_Body( Fp_Flag, Gr_flag, flagT, flagO, tn, n0, ConfCoef, X1, Y0, Title, Grp, TestVar, NameX, outF);
				outid.Show();
			}
			else
			{
				outid = (Output)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "MannKendall");
				IOutputFormatter outF = outid as IOutputFormatter;			
				Mann_Kendall_Header ( Fp_Flag, ConfCoef, fileName, outF);
				
				string[] subGroups = Extract.Group_Items( dal, selectedData, groupIndex);
				// Every subgroup is written into the same output window, one body per group, in
				// the order returned by Group_Items.
				for(int i=0 ; i<subGroups.Length ; i++)
				{									
					Extract.Group_Data_X_Vector( dal, selectedData, subGroups[i],out tn, out Xvec, out Grp);
					Extract.Group_Data_Y_Vector( dal, selectedData, subGroups[i],out n0, out Yvec, out TestVar);

					DC.ScoutFix( Xvec, out tn, out X1, out NameX); 
					// The Y call runs second, so NameX passed on holds the names from the Y
					// column.
					DC.ScoutFix( Yvec, out n0, out Y0, out NameX);
					Mann_Kendall_Body( Fp_Flag, Gr_flag, flagT, flagO, tn, n0, ConfCoef, X1, Y0, Title, Grp, TestVar, NameX, outF);
				}
				outid.Show();
			}
		}

		/// <summary>
		/// Prints the options block. The level of significance is shown as 1 - ConfCoef, so 0.95
		/// prints as 0.05.
		/// </summary>
		private void Mann_Kendall_Header ( bool Fp_Flag, double ConfCoef, string fileName, IOutputFormatter outF)
		{
		    outF.PrintHeaderTitle( 3, 9, "Mann-Kendall Trend Test Analysis");
		    outF.PrintHeaderLine( "User Selected Options", "");
 		    outF.PrintHeaderLine( "Date/Time of Computation", ScoutLib.SForm.get_Date_Time_String());
 		    outF.PrintHeaderLine( "From File", fileName);
		    string temp = ((bool) varValTable[VAR.b_FULL_PRECISION]) ? "ON" : "OFF";
		    outF.PrintHeaderLine( "Full Precision", temp);
		    outF.PrintHeaderLine( "Confidence Coefficient", ScoutLib.SForm.get_String( Fp_Flag, ConfCoef).Trim());
		    outF.PrintHeaderLine( "Level of Significance", ScoutLib.SForm.get_String( Fp_Flag, 1.0 - ConfCoef).Trim()); 
		    outF.PrintBlankLine( 12);
		}
		
 		#endregion
		#endregion
	}
}
