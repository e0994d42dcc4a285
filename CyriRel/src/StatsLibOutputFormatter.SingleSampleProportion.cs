/*
 * Builds report text for single-sample tests and sends it line by line to an IOutputFormatter. The
 * proportion body reads its options from the VarValTable and cleans the column's data. It then
 * computes summary statistics and the count and share of values above the limit. Next it picks
 * either a large-sample z path or an exact path, and prints the hypothesis, the test values and a
 * coloured conclusion. The sign-test header only echoes the user's selected options. Both methods
 * keep everything they compute in locals.
 */
using System;
using System.Drawing;

using System.Windows.Forms;
using FarPoint.Win;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

using ScoutLib;
using ChartFX.WinForms;
using ChartFX.Statistical.WinForms;
using ChartFX.Data;


namespace CyriRel
{
	public partial class StatsLibOutputFormatter
	{
	
		/// <summary>
		/// Prints the full One-Sample Proportion Test section for one column. Each table entry read
		/// below is cast straight to bool, double or int with no check, so the table must already
		/// hold values of those types. formCode 0, 1 and 2 select Form 1 (H0 proportion &lt;=
		/// Proportion), Form 2 (H0 proportion &gt;= Proportion) and the two-sided test. Any other
		/// value runs no test branch and prints no hypothesis or conclusion lines.
		/// </summary>
		public void menuHT_SS_FULL_Proportion_Body(double[ ] dataArray, string ColumnName, IOutputFormatter outputF, VarValTable varValTable)
		{
			// printFull is read once and passed to the number formatting of every statistic and
			// test value below.
			bool printFull = (bool)varValTable[VAR.b_FULL_PRECISION];
			double confCoef        = (double)varValTable[VAR.d_HT_SS_FULL_PROP_CC];
			double Comp            = (double)varValTable[VAR.d_HT_SS_FULL_PROP_COMPLIMIT];
			double Proportion      = (double)varValTable[VAR.d_HT_SS_FULL_PROP_PROPORTION];            
			int    formCode        = (int)   varValTable[VAR.i_HT_SS_FULL_PROP_FORM_CODE];


            // Significance Level
			 double     sigp = 1.0 - confCoef;    
					    
			 // The missing-value count is taken while dataArray and ObsCnt still describe the
			 // input as given, so it must come before the array is replaced.
			 int ObsCnt                = PStat.calc_Number_Observations(dataArray);
			       int NoObsCn             = PStat.get_No_Observation_Count(ObsCnt, dataArray);
                    // After dataArray is replaced, ObsCnt is recomputed from the new array so
                    // every statistic below pairs the same array with its own length; reusing the
                    // earlier count would mismatch them.
                    dataArray               = PStat.get_Scout_Fix_Data_Array(ObsCnt, dataArray);
                    ObsCnt                  = PStat.calc_Number_Observations(dataArray);

                 // r is the distinct-value count printed later as the number of distinct
                 // observations.
                 int r        = Calc.Distinct_Count(ObsCnt, dataArray);
                 
				double       DOMIN = GStat.calc_Minimum(        ObsCnt, dataArray);
                double       DOMAX = GStat.calc_Maximum(        ObsCnt, dataArray);
                double       DOMEANC  = GStat.calc_Mean(       ObsCnt, dataArray);
                double       DOMEDC   = GStat.calc_Median(     ObsCnt, dataArray);
            
                double       DOSE1CC  = GStat.calc_Standard_Error_of_the_Mean(ObsCnt, dataArray);
                // The standard deviation takes the mean computed just above, so DOMEANC must exist
                // first.
                double       DOSDC    = GStat.calc_Standard_Deviation(ObsCnt, DOMEANC, dataArray);
                        
                        
				// XVALUECC, an int printed as the number of exceedances, feeds the exact p-value
				// calls, and YVALUECC is printed as the sample proportion. Both are computed
				// against Comp, the limit from the table, not against Proportion.
				int           XVALUECC = HT.calc_Proportion_One_Sample_xCalc_Value(ObsCnt,Comp, dataArray); 
				double  YVALUECC = HT.calc_Proportion_One_Sample_Proportion_Value(ObsCnt, Comp, dataArray);  
				
				 // This choice depends only on the count and the hypothesised Proportion, not on
				 // the data values. It decides both which values are computed here and which
				 // report block is printed later.
				 bool can_do_Large_Analysis = HT.can_Calc_Proportion_One_Sample_Large_Test(ObsCnt, Proportion);
				
				// DECISIONCC true means do not reject H0. It starts true, so in the large branch a
				// formCode outside 0-2 leaves it true.
				bool DECISIONCC = true;
				
				// All three results start as NaN. In the exact branch PVALUECC and CVALUECC stay
				// NaN and are never printed there; only PVALUECC1 is shown.
				double       PVALUECC      = double.NaN;
                double       CVALUECC      = double.NaN;
                double       PVALUECC1     = double.NaN;
				
				if (can_do_Large_Analysis)
				{
					if (formCode==0)
					{
				         // PVALUECC here holds the statistic printed as the large-sample z-test
				         // value, and PVALUECC1 holds the p-value derived from it. Each form makes
				         // the same statistic call; only the critical-value and p-value calls
				         // differ.
				         PVALUECC      = HT.calc_Proportion_One_Sample_Large_Test_Value(ObsCnt, Comp, Proportion, dataArray);
				         CVALUECC      = HT.calc_Proportion_One_Sample_Large_Critical_Value_Form1(ObsCnt, confCoef);
				         PVALUECC1     = HT.calc_Proportion_One_Sample_Large_P_Value_Form1(PVALUECC);
 
				         // Form 1 keeps H0 when the statistic is below the critical value. With a
				         // critical value of 1.645, a statistic of 1.2 gives true (do not reject)
				         // and 2.0 gives false (reject).
				         DECISIONCC    = (PVALUECC < CVALUECC);  
				    }
					if (formCode==1)
					{
				         PVALUECC      = HT.calc_Proportion_One_Sample_Large_Test_Value(ObsCnt, Comp, Proportion, dataArray);
				         CVALUECC      = HT.calc_Proportion_One_Sample_Large_Critical_Value_Form2(ObsCnt, confCoef);
				         PVALUECC1     = HT.calc_Proportion_One_Sample_Large_P_Value_Form2(PVALUECC);
 
				         // Form 2 reverses the comparison and keeps H0 when the statistic is above
				         // the critical value. With a critical value of -1.645, a statistic of
				         // -0.5 gives true and -2.0 gives false.
				         DECISIONCC    = (PVALUECC > CVALUECC);  
				    }
					if (formCode==2)
					{
				         PVALUECC      = HT.calc_Proportion_One_Sample_Large_Test_Value(ObsCnt, Comp, Proportion, dataArray);
				         CVALUECC      = HT.calc_Proportion_One_Sample_Large_Critical_Value_2_Sided(ObsCnt, confCoef);
				         PVALUECC1     = HT.calc_Proportion_One_Sample_Large_P_Value_2_Sided(PVALUECC);
 
				         // The statistic is compared with +CVALUECC or -CVALUECC depending on its
				         // sign, so H0 is kept only when it lies strictly between them. With 1.96:
				         // 1.5 gives true, 2.3 gives false, -2.1 gives false since -2.1 > -1.96
				         // fails, and 0 takes the else path and gives true.
				         if (PVALUECC > 0) 
						   DECISIONCC    = (PVALUECC < CVALUECC);  
						 else 
						   DECISIONCC    = (PVALUECC > -CVALUECC);  
				    }
	             }
				 
				 else
				 {
					// The exact branch computes only a p-value, from the sample size, the
					// exceedance count and Proportion; there is no critical value.
					if (formCode==0)
					{     
				         PVALUECC1     = HT.calc_Proportion_One_Sample_Small_P_Value_Form1(ObsCnt, XVALUECC,Proportion);
				         // Each form keeps H0 when the exact p-value exceeds alpha; for example,
				         // 0.12 against 0.05 gives true.
				         DECISIONCC    = (PVALUECC1 > sigp);  
				    }

				    if (formCode==1)
					{     
				         PVALUECC1     = HT.calc_Proportion_One_Sample_Small_P_Value_Form2(ObsCnt, XVALUECC,Proportion);
				         DECISIONCC    = (PVALUECC1 > sigp);  
				    }

				    if (formCode==2)
					{     
				         PVALUECC1     = HT.calc_Proportion_One_Sample_Small_P_Value_2_Sided(ObsCnt, XVALUECC,Proportion);
				         DECISIONCC    = (PVALUECC1 > sigp);  
				    }  
					// Whichever form ran, the decision is set again here from the p-value alone,
					// so this line fixes the exact-branch result. If formCode is outside 0-2,
					// PVALUECC1 is still NaN, any comparison with NaN is false, and the decision
					// becomes reject.
					DECISIONCC    = (sigp < PVALUECC1); 
				 }
			     					    
                  // Each PrintLine call takes parallel arrays with one entry per column: value, an
                  // int setting, font style, colour and justification ('l', 'c' or 'r'). An empty
                  // string prints a blank spacer line.
                  outputF.PrintLine( new object[] { "" }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, new System.Drawing.Color[] { Color.Black }, new char[] { 'l' });
				  // The column name heads the section, in bold and left-justified.
				  outputF.PrintLine( new object[] { ColumnName }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, new System.Drawing.Color[] { Color.Black }, new char[] { 'l' });
		   
                  outputF.PrintLine( new object[] { "" }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, new System.Drawing.Color[] { Color.Black }, new char[] { 'l' });
	              outputF.PrintLine( new object[] { "One-Sample Proportion Test" }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, new System.Drawing.Color[] { Color.Black }, new char[] { 'c' });
                  outputF.PrintLine( new object[] { "" }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, new System.Drawing.Color[] { Color.Black }, new char[] { 'c' });
				   
                  outputF.PrintLine( new object[] { "Raw Statistics" }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, new System.Drawing.Color[] { Color.Black }, new char[] { 'c' });

                  // color is a one-element array whose entry is overwritten with Blue or Red right
                  // before each conclusion line. A line's colour therefore comes from the
                  // assignment just above its PrintLine call.
                  Color[] color = new System.Drawing.Color[]{ Color.Crimson }; 
		         
                  // row3 and its companion arrays serve every two-column line below: the label is
                  // right-justified in the first column and the value left-justified in the
                  // second. Only row3 is rewritten between calls.
                  object[] row3 = new object[2]; 
                  int[] len3 = new int[]{ 4, 1 }; 
                  FontStyle[] font3 = new System.Drawing.FontStyle[]{FontStyle.Regular, FontStyle.Regular}; 
                  Color[] color3 = new System.Drawing.Color[]{ Color.Black, Color.Black}; 
                  char[] just3 = new char[]{ 'r', 'l' }; 
		           
                  row3[0] = "Number of Valid Observations"; 
	              row3[1] = SForm.get_String(printFull, ObsCnt); 
				  outputF.PrintLine(row3, len3, font3, color3, just3);

		           
                  // The missing-value row appears only when the count taken before cleaning is
                  // positive, so a column with no gaps shows no such line.
                  if (NoObsCn > 0) 
				  {             
                     row3[0] = "Number of Missing Values"; 
	                 row3[1] = SForm.get_String(printFull, NoObsCn); 
				     outputF.PrintLine(row3, len3, font3, color3, just3);
				  }
				  
                  row3[0] = "Number of Distinct Observations"; 
	              row3[1] = SForm.get_String(printFull, r); 
				  outputF.PrintLine(row3, len3, font3, color3, just3);

                  row3[0] = "Minimum"; 
	              row3[1] = SForm.get_String(printFull, DOMIN); 
				  outputF.PrintLine(row3, len3, font3, color3, just3);
		           
                  row3[0] = "Maximum"; 
	              row3[1] = SForm.get_String(printFull, DOMAX); 
				  outputF.PrintLine(row3, len3, font3, color3, just3);
		           			       
                  row3[0] = "Mean"; 
	              row3[1] = SForm.get_String(printFull, DOMEANC); 
				  outputF.PrintLine(row3, len3, font3, color3, just3);
		           			       
                  row3[0] = "Median"; 
	              row3[1] = SForm.get_String(printFull, DOMEDC); 
				  outputF.PrintLine(row3, len3, font3, color3, just3);
		           			       
                  row3[0] = "SD"; 
	              row3[1] = SForm.get_String(printFull, DOSDC); 
				  outputF.PrintLine(row3, len3, font3, color3, just3);
		           			       
                  row3[0] = "SE of Mean"; 
	              row3[1] = SForm.get_String(printFull, DOSE1CC); 
				  outputF.PrintLine(row3, len3, font3, color3, just3);
		           			       
                  // The exceedance count comes from the int XVALUECC and the proportion below from
                  // YVALUECC, both measured against Comp.
                  row3[0] = "Number of Exceedances"; 
	              row3[1] = SForm.get_String(printFull, XVALUECC); 
				  outputF.PrintLine(row3, len3, font3, color3, just3);

                  row3[0] = "Sample Proportion of Exceedances"; 
	              row3[1] = SForm.get_String(printFull, YVALUECC); 
				  outputF.PrintLine(row3, len3, font3, color3, just3);

                  
                  outputF.PrintLine( new object[] { "" }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, new System.Drawing.Color[] { Color.Black }, new char[] { 'c' });
			    
			     // The report blocks mirror the computation branches. The large branch prints the
			     // statistic, the critical value and the p-value; the exact branch prints only the
			     // exact p-value. Both test the same flag, so the printed block matches the values
			     // computed above.
			     if (can_do_Large_Analysis)
                  {
		           if (formCode==0)
				      { 
	                 // Proportion is formatted with printFull and trimmed so it sits directly
	                 // after the H0 text.
	                 outputF.PrintLine( new object[] { "H0: Site Proportion <= " + SForm.get_String(printFull,Proportion).Trim() + "   (Form 1)" }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, new System.Drawing.Color[] { Color.Black }, new char[] { 'l' });
                     outputF.PrintLine( new object[] { "" }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, new System.Drawing.Color[] { Color.Black }, new char[] { 'l' });
	                 
                     row3[0] = "Large Sample z-Test Value"; 
	                 row3[1] = SForm.get_String(printFull, PVALUECC); 
				     outputF.PrintLine(row3, len3, font3, color3, just3);
		           			       
                     // The alpha in this label is formatted with printFull fixed to false, so the
                     // label stays short even when full precision is on. The critical value beside
                     // it still follows printFull.
                     row3[0] = "Critical Value (" + SForm.get_String(false,sigp).Trim() + ")"; 
	                 row3[1] = SForm.get_String(printFull, CVALUECC); 
				     outputF.PrintLine(row3, len3, font3, color3, just3);
		           			       
                     row3[0] = "P-Value"; 
	                 row3[1] = SForm.get_String(printFull, PVALUECC1); 
				     outputF.PrintLine(row3, len3, font3, color3, just3);

                     outputF.PrintLine( new object[] { "" }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, new System.Drawing.Color[] { Color.Black }, new char[] { 'l' });
	                 outputF.PrintLine( new object[] { "Conclusion with Alpha = " + SForm.get_String(false,sigp).Trim() }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, new System.Drawing.Color[] { Color.Black }, new char[] { 'l' });
		           
                     // DECISIONCC selects the conclusion: blue Do Not Reject when true, red Reject
                     // when false. The rejection text states the strict inequality opposite to H0.
                     if (DECISIONCC)
                     {       
		                 color[0] = System.Drawing.Color.Blue; 
	                     outputF.PrintLine( new object[] { "   Do Not Reject H0, Conclude Site Proportion <= " + SForm.get_String(printFull,Proportion).Trim() }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, color, new char[] { 'l' });         
                     }
		           
                     else
                     {       
		                 color[0] = System.Drawing.Color.Red; 
	                     outputF.PrintLine( new object[] { "   Reject H0, Conclude Site Proportion > " + SForm.get_String(printFull,Proportion).Trim() }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, color, new char[] { 'l' });         
                     }
		           } 			

		           // Form 2 reuses the Form 1 layout, with the inequalities flipped in the H0 and
		           // conclusion text.
		           if (formCode==1)
				      { 
	                 outputF.PrintLine( new object[] { "H0: Site Proportion >= " + SForm.get_String(printFull,Proportion).Trim() + "   (Form 2)" }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, new System.Drawing.Color[] { Color.Black }, new char[] { 'l' });
                     outputF.PrintLine( new object[] { "" }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, new System.Drawing.Color[] { Color.Black }, new char[] { 'l' });
	                 
                     row3[0] = "Large Sample z-Test Value"; 
	                 row3[1] = SForm.get_String(printFull, PVALUECC); 
				     outputF.PrintLine(row3, len3, font3, color3, just3);
		           			       
                     row3[0] = "Critical Value (" + SForm.get_String(false,sigp).Trim() + ")"; 
	                 row3[1] = SForm.get_String(printFull, CVALUECC); 
				     outputF.PrintLine(row3, len3, font3, color3, just3);
		           			       
                     row3[0] = "P-Value"; 
	                 row3[1] = SForm.get_String(printFull, PVALUECC1); 
				     outputF.PrintLine(row3, len3, font3, color3, just3);

                     outputF.PrintLine( new object[] { "" }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, new System.Drawing.Color[] { Color.Black }, new char[] { 'l' });
	                 outputF.PrintLine( new object[] { "Conclusion with Alpha = " + SForm.get_String(false,sigp).Trim() }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, new System.Drawing.Color[] { Color.Black }, new char[] { 'l' });
		           
                     if (DECISIONCC)
                     {       
		                 color[0] = System.Drawing.Color.Blue; 
	                     outputF.PrintLine( new object[] { "   Do Not Reject H0, Conclude Site Proportion >= " + SForm.get_String(printFull,Proportion).Trim() }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, color, new char[] { 'l' });     
                     }
		           
                     else
                     {       
		                 color[0] = System.Drawing.Color.Red; 
	                     outputF.PrintLine( new object[] { "   Reject H0, Conclude Site Proportion < " + SForm.get_String(printFull,Proportion).Trim() }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, color, new char[] { 'l' });             
                     }
		           } 		

		           // The two-sided block carries no Form tag and labels its critical value as two
		           // sided.
		           if (formCode==2)
				      { 
	                 outputF.PrintLine( new object[] { "H0: Site Proportion = " + SForm.get_String(printFull,Proportion).Trim()}, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, new System.Drawing.Color[] { Color.Black }, new char[] { 'l' });
                     outputF.PrintLine( new object[] { "" }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, new System.Drawing.Color[] { Color.Black }, new char[] { 'l' });
	                 
                     row3[0] = "Large Sample z-Test Value"; 
	                 row3[1] = SForm.get_String(printFull, PVALUECC); 
				     outputF.PrintLine(row3, len3, font3, color3, just3);
		           			       
                     row3[0] = "Two Sided Critical Value (" + SForm.get_String(false,sigp).Trim() + ")"; 
	                 row3[1] = SForm.get_String(printFull, CVALUECC); 
				     outputF.PrintLine(row3, len3, font3, color3, just3);
		           			       
                     row3[0] = "P-Value"; 
	                 row3[1] = SForm.get_String(printFull, PVALUECC1); 
				     outputF.PrintLine(row3, len3, font3, color3, just3);

                     outputF.PrintLine( new object[] { "" }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, new System.Drawing.Color[] { Color.Black }, new char[] { 'l' });
	                 outputF.PrintLine( new object[] { "Conclusion with Alpha = " + SForm.get_String(false,sigp).Trim() }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, new System.Drawing.Color[] { Color.Black }, new char[] { 'l' });
		           
                     if (DECISIONCC)
                     {       
		                 color[0] = System.Drawing.Color.Blue; 
	                     outputF.PrintLine( new object[] { "   Do Not Reject H0, Conclude Site Proportion = " + SForm.get_String(printFull,Proportion).Trim() }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, color, new char[] { 'l' });         
                     }
		           
                     else
                     {       
		                 color[0] = System.Drawing.Color.Red; 
	                     outputF.PrintLine( new object[] { "   Reject H0, Conclude Site Proportion <> " + SForm.get_String(printFull,Proportion).Trim() }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, color, new char[] { 'l' });             
                     }
		           }       			       	       
				   outputF.PrintLine( new object[] { "" }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, new System.Drawing.Color[] { Color.Black }, new char[] { 'l' });

                   // These three tests report how the p-value compares with alpha, separately from
                   // DECISIONCC, and format alpha with printFull. Exactly one of them runs for an
                   // ordinary number, while a NaN p-value matches none and prints nothing. The
                   // equality test is exact floating-point, so it fires only when the two doubles
                   // are identical.
                   if (PVALUECC1 > sigp)
                   {       
		              color[0] = System.Drawing.Color.Blue; 
		              outputF.PrintLine( new object[] { "   P-Value > Alpha (" + SForm.get_String(printFull,sigp).Trim() + ")" }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, color, new char[] { 'l' });
		           }
		           
                   if (PVALUECC1 < sigp)
                   {       
		              color[0] = System.Drawing.Color.Red; 
		              outputF.PrintLine( new object[] { "   P-Value < Alpha (" + SForm.get_String(printFull,sigp).Trim() + ")" }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, color, new char[] { 'l' });
		           }  
				   
                   if (PVALUECC1 == sigp)
                   {       
		              color[0] = System.Drawing.Color.Blue; 
		              outputF.PrintLine( new object[] { "   P-Value = Alpha (" + SForm.get_String(printFull,sigp).Trim() + ")" }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, color, new char[] { 'l' });
		           }  
		          } // canCalcHypL	
		           
				// The exact-branch blocks follow the same structure but print an exact p-value in
				// place of the z statistic, critical value and large-sample p-value.
				if (!can_do_Large_Analysis)
				    { 
		           if (formCode==0)
				      { 
	                 outputF.PrintLine( new object[] { "H0: Site Proportion <= " + SForm.get_String(printFull,Proportion).Trim() + "   (Form 1)" }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, new System.Drawing.Color[] { Color.Black }, new char[] { 'l' });
                     outputF.PrintLine( new object[] { "" }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, new System.Drawing.Color[] { Color.Black }, new char[] { 'l' });
	                 
                     row3[0] = "Exact P-Value"; 
	                 row3[1] = SForm.get_String(printFull, PVALUECC1); 
				     outputF.PrintLine(row3, len3, font3, color3, just3);
		           			       
                     outputF.PrintLine( new object[] { "" }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, new System.Drawing.Color[] { Color.Black }, new char[] { 'l' });

	                 outputF.PrintLine( new object[] { "Conclusion with Alpha = " + SForm.get_String(false,sigp).Trim() }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, new System.Drawing.Color[] { Color.Black }, new char[] { 'l' });
		           
                     // DECISIONCC here comes from the final alpha-versus-p-value comparison above.
                     // The conclusion therefore agrees with the comparison line printed below:
                     // true pairs with P-Value > Alpha, and false with < or =.
                     if (DECISIONCC)
                     {       
		                 color[0] = System.Drawing.Color.Blue; 
	                     outputF.PrintLine( new object[] { "   Do Not Reject H0, Conclude Site Proportion <= " + SForm.get_String(printFull,Proportion).Trim() }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, color, new char[] { 'l' });         
                     }
		           
                     else
                     {       
		                 color[0] = System.Drawing.Color.Red; 
	                     outputF.PrintLine( new object[] { "   Reject H0, Conclude Site Proportion > " + SForm.get_String(printFull,Proportion).Trim() }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, color, new char[] { 'l' });         
                     }
		           } 

		           if (formCode==1)
				      { 
	                 outputF.PrintLine( new object[] { "H0: Site Proportion >= " + SForm.get_String(printFull,Proportion).Trim() + "   (Form 2)" }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, new System.Drawing.Color[] { Color.Black }, new char[] { 'l' });
                     outputF.PrintLine( new object[] { "" }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, new System.Drawing.Color[] { Color.Black }, new char[] { 'l' });
	                 
                     row3[0] = "Exact P-Value"; 
	                 row3[1] = SForm.get_String(printFull, PVALUECC1); 
				     outputF.PrintLine(row3, len3, font3, color3, just3);
		           			       
                     outputF.PrintLine( new object[] { "" }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, new System.Drawing.Color[] { Color.Black }, new char[] { 'l' });

	                 outputF.PrintLine( new object[] { "Conclusion with Alpha = " + SForm.get_String(false,sigp).Trim() }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, new System.Drawing.Color[] { Color.Black }, new char[] { 'l' });
		           
                     if (DECISIONCC)
                     {       
		                 color[0] = System.Drawing.Color.Blue; 
	                     outputF.PrintLine( new object[] { "   Do Not Reject H0, Conclude Site Proportion >= " + SForm.get_String(printFull,Proportion).Trim() }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, color, new char[] { 'l' });     
                     }
		           
                     else
                     {       
		                 color[0] = System.Drawing.Color.Red; 
	                     outputF.PrintLine( new object[] { "   Reject H0, Conclude Site Proportion < " + SForm.get_String(printFull,Proportion).Trim() }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, color, new char[] { 'l' });         
                     }
		           } 		

		           if (formCode==2)
				      { 
	                 outputF.PrintLine( new object[] { "H0: Site Proportion = " + SForm.get_String(printFull,Proportion).Trim()}, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, new System.Drawing.Color[] { Color.Black }, new char[] { 'l' });
                     outputF.PrintLine( new object[] { "" }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, new System.Drawing.Color[] { Color.Black }, new char[] { 'l' });
	                 
                     row3[0] = "Exact P-Value"; 
	                 row3[1] = SForm.get_String(printFull, PVALUECC1); 
				     outputF.PrintLine(row3, len3, font3, color3, just3);
		           			       
                     outputF.PrintLine( new object[] { "" }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, new System.Drawing.Color[] { Color.Black }, new char[] { 'l' });

	                 outputF.PrintLine( new object[] { "Conclusion with Alpha = " + SForm.get_String(false,sigp).Trim() }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, new System.Drawing.Color[] { Color.Black }, new char[] { 'l' });
		           
                     if (DECISIONCC)
                     {       
		                 color[0] = System.Drawing.Color.Blue; 
	                     outputF.PrintLine( new object[] { "   Do Not Reject H0, Conclude Site Proportion = " + SForm.get_String(printFull,Proportion).Trim() }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, color, new char[] { 'l' });     
                     }
		           
                     else
                     {       
		                 color[0] = System.Drawing.Color.Red; 
	                     outputF.PrintLine( new object[] { "   Reject H0, Conclude Site Proportion <> " + SForm.get_String(printFull,Proportion).Trim() }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, color, new char[] { 'l' });         
                     }
		           }  
				  
                   
				   // These are the same p-value versus alpha lines as in the large branch.
				   if (PVALUECC1 > sigp)
                   {       
		              color[0] = System.Drawing.Color.Blue; 
		              outputF.PrintLine( new object[] { "   P-Value > Alpha (" + SForm.get_String(printFull,sigp).Trim() + ")" }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, color, new char[] { 'l' });
		           }
		           
                   if (PVALUECC1 < sigp)
                   {       
		              color[0] = System.Drawing.Color.Red; 
		              outputF.PrintLine( new object[] { "   P-Value < Alpha (" + SForm.get_String(printFull,sigp).Trim() + ")" }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, color, new char[] { 'l' });
		           }  
				   
                   if (PVALUECC1 == sigp)
                   {       
		              color[0] = System.Drawing.Color.Blue; 
		              outputF.PrintLine( new object[] { "   P-Value = Alpha (" + SForm.get_String(printFull,sigp).Trim() + ")" }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, color, new char[] { 'l' });
		           }  
				   
                   // Only the exact branch ends with a blank line after the comparison lines; the
                   // large branch prints its blank line before them.
                   outputF.PrintLine( new object[] { "" }, new int[] { 6 }, new System.Drawing.FontStyle[] { FontStyle.Bold }, new System.Drawing.Color[] { Color.Black }, new char[] { 'l' });
		          }		           
	
		}       	
		
		/// <summary>
		/// Prints the header for the single-sample sign test: the file name and the options read
		/// from the table. Each option is a two-column row with a right-justified label and a
		/// left-justified value. It reads the sign-test entries, not the proportion entries used
		/// above.
		/// </summary>
		public void menuHT_SS_FULL_Sign_Header(string fileName, IOutputFormatter outputF, VarValTable varValTable)
		{
			// row is reused for both hypothesis lines, and its second slot starts null.
			object[] row = new object[2]; 
            int[]    len          = new int[]{ 3, 9 }; 
            System.Drawing.FontStyle[] font1 = new System.Drawing.FontStyle[]{ FontStyle.Bold, FontStyle.Bold };
			System.Drawing.FontStyle[] font2 = new System.Drawing.FontStyle[]{ FontStyle.Regular, FontStyle.Regular };
		
			System.Drawing.Color[] color1 = new System.Drawing.Color[]{ Color.Brown, Color.Brown };
            System.Drawing.Color[] color2 = new System.Drawing.Color[]{ Color.Black, Color.Black };
            char[]    just = new char[]{ 'r', 'l' }; 
		
		    // The title row leaves the label column empty and puts the title in the value column
		    // in brown bold. The options row that follows is bold black.
		    outputF.PrintLine( new object[] { "", "Single Sample Sign Test for Full Data Sets without NDs"}, len, font1, color1, just); 
            outputF.PrintLine( new object[] { "User Selected Options", "" }, len, font1, color2, just);
            outputF.PrintLine( new object[] { "From File   ", fileName }, len, font2, color2, just); 
			// The flag is only echoed as ON or OFF; none of the header values are formatted with
			// it.
			bool printFull = (bool)varValTable[VAR.b_FULL_PRECISION];
            outputF.PrintLine( new object[] { "Full Precision   ", (printFull)? "ON": "OFF"}, len, font2, color2, just); 
		
			double d_confCoef = (double)varValTable[VAR.d_HT_SS_FULL_SIGN_CC];
			// A percent sign is appended, and leading spaces are stripped so the value starts
			// flush in its left-justified column.
			string strConfCoef = (SForm.get_Confidence_Coefficient_String(d_confCoef))+"%";
			char[] trim = new char[]{' '};
            outputF.PrintLine( new object[] { "Confidence Coefficient   ", strConfCoef.TrimStart(trim) }, len, font2, color2, just); 
		
			double subd = (double)varValTable[VAR.d_HT_SS_FULL_SIGN_SUBDIFF];
		    // The substantial difference and the action level always print with three decimals
		    // through ToString("F3"), so 1.5 becomes 1.500 whatever printFull says. The decimal
		    // separator follows the current culture.
		    outputF.PrintLine( new object[] { "Substantial Difference   ", subd.ToString("F3") }, len, font2, color2, just); 
		    
			double Comp = (double)varValTable[VAR.d_HT_SS_FULL_SIGN_COMPLIMIT];
		    outputF.PrintLine( new object[] { "Action Level   ", Comp.ToString("F3") }, len, font2, color2, just); 
		    
			// formCode has four cases here (0-3), unlike the three in the proportion body. A value
			// outside 0-3 assigns nothing, so both hypothesis rows print with a null value.
			int formCode = (int)varValTable[VAR.i_HT_SS_FULL_SIGN_FORM_CODE];
			row[0] = "Selected Null Hypothesis   ";
			if (formCode==0)
			          row[1] = "Median Less Than or Equal to Action Level (Form 1)";   
		    else if (formCode==1)
			          row[1] = "Median Greater Than or Equal to Action Level (Form 2)"; 
            else if (formCode==2)
			          row[1] = "Median Greater Than or Equal to Action/Complaince Limit + Substantial Difference, S (Form 2)"; 
		    else if (formCode==3)
			          row[1] = "Median Equal to Action/Complaince Limit (2 Sided Alternative)"; 
			
            outputF.PrintLine( row, len, font2, color2, just); 
            			
			// Each alternative text is the complement of the null hypothesis chosen for the same
			// formCode above. The two if-chains must stay in step: for example, case 2 pairs >=
			// limit + S with < limit + S.
			row[0] = "Alternative Hypothesis   ";
			if (formCode==0)
			         row[1] = "Median Greater Than the Action Level";   
		    else if (formCode==1)
			         row[1] = "Median Less Than the Action Level"; 
            else if (formCode==2)
			         row[1] = "Median Less Than the Action/Complaince Limit + Substantial Difference, S"; 
		    else if (formCode==3)
			         row[1] = "Median Not Equal to Action/Complaince Limit"; 
	
            outputF.PrintLine( row, len, font2, color2, just); 
		}		
	}
}
