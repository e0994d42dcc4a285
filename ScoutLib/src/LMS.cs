using System;
using System.Linq;

namespace ScoutLib
{
    public class LMS
    {

         /******************************************************************
          * This routine finishes off the LMS analysis by calling other 
          * routines that calculate Beta values, residuals, and so forth.
          * See the routine for details.
          ******************************************************************/
          public static void LMS_Regression(int n, int pp, double[] BVec, 
                    double[] Y_Vector, double[, ] X_with_1s, double[, ] Hat, 
                    double[, ] dataMatrix, out double Sigma2, out double[] StdvBeta, out double[]
                    Yhat, out double[] Resid, out double[] Stand, out double[] Stud)
          {
              /* calc Y-Hat-Vector */
              Yhat = REG.get_Y_Hat_Vector(n, pp, BVec, X_with_1s);

              /* calc Residuals Vector */
              Resid = REG.get_Residuals_Vector(n, Y_Vector, Yhat);

              /* calc Sigma2 */
              Sigma2 = REG.calc_Sigma2(n, pp, Resid);

              /* calc stdvBVec */
              StdvBeta = REG.get_Stdv_Beta_Vector(n, pp, Sigma2, X_with_1s);

          /* calc Standardized Residuals */
          Stand = REG.get_Standardized_Residuals(n, Sigma2, Resid);

          /* calc Studentized Residuals */
              Stud = REG.get_Studentized_Residuals(n, Sigma2, Resid, Hat);

          }  /* End of LMS_Regression */
          
                          

          /******************************************************************
           * This routine is used to find the Ordinary Least Squares regression
           * variables to fit Y-Values to a given scatter plot of Points.
           ******************************************************************/
          public static void OLS_Values(int n, int pp, string[] varNames,
                double[] Y, double[, ] Hat, double[, ] X, 
                out double OLS_Intercept, out double OLS_Slope, 
                out double[] BVec, out double[] StdvBeta, out double[] Resid, 
                out double[] Anova_Table)
          {
              double Sigma2, Rsquare;  
              double[] Yhat;
              double[] Stand;
              double[] Stud;
              double[] DiXX;
              REG.OLS_Regression(n, pp, Y, X, Hat, out Sigma2, out Rsquare,
                  out Yhat, out BVec, out Stand, out StdvBeta, out Resid,
                  out Stud, out DiXX, out Anova_Table);

              /* Set intercept and slope values only if appropriate */
              if (pp == 2) {
                   OLS_Intercept = BVec[0];
                   OLS_Slope = BVec[1];
              }
              else  {
                   OLS_Intercept = OLS_Slope = double.NaN;
              }
              

          }  /* End of OLS_Values */             


          /*************************************************************
           * Create a special, long regression table for LMS Initial with
           * all regression data to report.
           ************************************************************/
          public static double[, ] get_LMS_Initial_Regression_Table(
                    int n, double Initial, double[] BVec, double[] Y_Hat, double[] Resid,
                    double[] Standard, double[] Student, double[] Wts, 
                    double[] Y_Vector, double[, ] Hat, double[] OLS_Resid_div_Scale)
             {
                  double[,] regTab = new double[n,10];
                  for (int i = 0; i < n; i++)   {
                        regTab[i,0] = i+1;
                        regTab[i,1] = Y_Vector[i];
                        regTab[i,2] = Y_Hat[i];
                        regTab[i,3] = Resid[i];
                        if (Hat == null) {
                              regTab[i,4] = double.NaN;
                        }
                        else {
                              regTab[i,4] = Hat[i,i];
                        }
                        regTab[i,5] = Standard[i];
                        regTab[i,6] = Student[i];
                        // Res/Scale
                        regTab[i,7] = Resid[i] / Initial;                           
                        regTab[i,8] = Wts[i];
                        regTab[i,9] = OLS_Resid_div_Scale[i];

                  }
                  return regTab;
            }
                                   
        
          /*************************************************************
           * Create a special, long regression table for reduced LMS Initial with
           * all regression data to report.  This version is called when out pp var
           * is less than or equal to 5.
           ************************************************************/
          public static double[, ] get_LMS_Reduced_Initial_Regression_Table(
                    int n, double Initial, double[] BVec, double[] Y_Hat, double[] Resid,
                    double[] Wts, double[] Y_Vector, double[, ] Hat)
             {
                  double[,] regTab = new double[n,6];
                  for (int i = 0; i < n; i++)   {
                        regTab[i,0] = i+1;
                        regTab[i,1] = Y_Vector[i];
                        regTab[i,2] = Y_Hat[i];
                        regTab[i,3] = Resid[i];
                        if (Hat == null) {
                              regTab[i,4] = double.NaN;
                        }
                        else {
                              regTab[i,4] = Hat[i,i];
                        }
                        regTab[i,5] = Wts[i];

                  }
                  return regTab;
            }
                                   
        
          /*************************************************************
           * Create a special, long regression table for LMS Final with
           * all regression data to report.
           ************************************************************/
          public static double[, ] get_LMS_Final_Regression_Table(
                    int n, double LMS_Scale, double[] BVec, double[] Y_Hat, double[] Resid,
                    double[] Standard, double[] Student, double[] Y_Vector, double[, ] Hat)
             {
                  double[,] regTab = new double[n,7];

                  // A near-zero scale would blow up Res/Scale. In that case raw residuals go into
                  // both columns 5 and 6.
                  if (LMS_Scale < 1.0E-10) {
                       for (int i = 0; i < n; i++)   {
                             regTab[i,0] = i+1;
                             regTab[i,1] = Y_Vector[i];
                             regTab[i,2] = Y_Hat[i];
                             regTab[i,3] = Resid[i];
                             // Unlike the initial tables, this routine does not check Hat for
                             // null.
                             regTab[i,4] = Hat[i,i];
                             regTab[i,5] = Resid[i];
                             regTab[i,6] = Resid[i];
                       }
                  }
                  else {
                       for (int i = 0; i < n; i++)   {
                             regTab[i,0] = i+1;
                             regTab[i,1] = Y_Vector[i];
                             regTab[i,2] = Y_Hat[i];
                             regTab[i,3] = Resid[i];
                             regTab[i,4] = Hat[i,i];
                             regTab[i,5] = Student[i];
                             regTab[i,6] = Resid[i]/LMS_Scale;
                       }
                  }
                  return regTab;
            }


           public static double[]  get_SAS_Standard_Vector(int n, double[] Resid)  {
               int ii;
               double[] standardVec = new double[n];
               for (ii = 0; ii < n; ii++) {
                    standardVec[ii] = Resid[ii];
               }
               return standardVec;


           } /* End of get_SAS_Standard_Vector */
              



          /*************************************************************
           * Create the string header for the special regression 
           * output table that includes 10 columns of data.
           ************************************************************/
          public static string[] get_LMS_Final_Regression_Table_String()
             {
                  // The array holds 10 slots but only 9 labels are set, so B[9] stays null. Column
                  // 5 is labeled Student, which get_LMS_Final_Regression_Table fills only when
                  // LMS_Scale is not near zero.
                  string[] B = new string[10];
                  B[0] = "  Obs #";
                  B[1] = "      Y";
                  B[2] = "  Yhat";
                  B[3] = " Residuals";
                  B[4] = "   Hat[i,i]";
                  B[5] = " Student";
                  B[6] = "Res/Scale";
                  B[7] = " Weights";
                  B[8] = "C Res/Scale";
                  return B;
            }
                                   

          /*************************************************************
           * Create the string header for the special regression 
           * output table that includes 10 columns of data.
           ************************************************************/
          public static string[] get_LMS_Initial_Regression_Table_String()
             {
                  // The header order matches the 10 columns filled by
                  // get_LMS_Initial_Regression_Table.
                  string[] B = new string[10];
                  B[0] = "  Obs #";
                  B[1] = "      Y";
                  B[2] = "  Yhat";
                  B[3] = " Residuals";
                  B[4] = "   Hat[i,i]";
                  B[5] = " Res/Sigma";
                  B[6] = " Student";
                  B[7] = "Res/Scale";
                  B[8] = " Weights";
                  B[9] = "C Res/Scale";
                  return B;
            }
           
          /*************************************************************
           * Create the string header for the reduced special regression 
           * output table that includes 6 columns of data.
           ************************************************************/
          public static string[] get_LMS_Reduced_Initial_Regression_Table_String()
             {
                  string[] B = new string[6];
                  B[0] = "  Obs #";
                  B[1] = "      Y";
                  B[2] = "  Yhat";
                  B[3] = " Residuals";
                  B[4] = "   Hat[i,i]";
                  B[5] = " Weights";
                  return B;
            }
                                   

          /**************************************************************
           * This routine is used to find the LMS Analysis of Variance 
           * table Values.
           *************************************************************/
          public static double[] get_LMS_ANOVA_Table(int n, int pp, double[] wts, 
                    double[] Y, double[] Yhat)
          {
             int ii;
             double sumWts, sumY, mean_Y, sum_Squares_of_Y, sum_Squares_Resid;
             double regression_Sum_of_Squares, dfRegression, dfError, regression_Mean_Square;
             double error_Mean_Square, F_statistic, pVal;
             double[] anovaVals = new double[9];

             // First find the sum of all of the weighted Y Values
             sumWts = sumY = 0.0;
             for (ii = 0; ii < n; ii++) {
                   sumWts += wts[ii];
                   sumY += Y[ii] * wts[ii];
             }
             // The mean is weighted, so zero-weight points do not count. sumWts of 0 gives a NaN
             // mean.
             mean_Y = sumY/sumWts;

             // Now calculate the sum of squares of Y minus mean Y
             sumY = 0.0;
             // The two sums of squares below are weighted. Trimmed points do not add to them,
             // matching the mean and dfError, which use only the weighted count.
             for (ii = 0; ii < n; ii++)  {
                 sumY += wts[ii] * Math.Pow((Y[ii] - mean_Y), 2.0);
             }
             sum_Squares_of_Y = sumY;

             // Now calculate the sum of squares of Y minus Y-Hat
             sumY = 0.0;
             for (ii = 0; ii < n; ii++)  {
                   sumY += wts[ii] * Math.Pow((Y[ii] - Yhat[ii]),2.0);
             }
             sum_Squares_Resid = sumY;
            
             regression_Sum_of_Squares = sum_Squares_of_Y - sum_Squares_Resid;
             dfRegression = pp - 1.0;
             // sumWts stands in for the number of observations, so with 0/1 weights dfError is the
             // number of kept points minus pp.
             dfError = sumWts - pp;
             // If pp is 1, dfRegression is 0 and the mean square becomes infinite or NaN.
             regression_Mean_Square = regression_Sum_of_Squares / dfRegression;
             error_Mean_Square = sum_Squares_Resid / dfError;
             F_statistic = regression_Mean_Square/error_Mean_Square;

             pVal = MatVec.calc_ANOVA_P_Value(
                  F_statistic, pp-1, sumWts-pp);

          
             // Now create and return the table of Values
             anovaVals[0] = n;
             anovaVals[1] = mean_Y;
             anovaVals[2] = sum_Squares_of_Y;
             anovaVals[3] = sum_Squares_Resid;
             anovaVals[4] = regression_Sum_of_Squares;
             anovaVals[5] = regression_Mean_Square;
             anovaVals[6] = error_Mean_Square;
             anovaVals[7] = F_statistic;
             anovaVals[8] = pVal;

             return anovaVals;
          }


          /*************************************************************
          * This routine will calculate the LMS INITIAL Scale
          * and Final Sigma2 Value.  It assumes that all of the trimmed
          * values will be set with a weight of zero.
          *************************************************************/
          public static void Scale_Estimates_And_Weights(int n, int pp, double[] Resid, 
                    out double Initial, out double Final, out double[] Weights)
          {

               // Calculate Weights
               int pMinus1 = pp-1;
               double Initial_Sum_of_Squared_Resid = 0.0;
               double CDivScale = 0.0;
               double dfFinal, Median_Residuals_Squared;
               double[] ResidualsSquared = MatVec.get_Squared_Vector(n, Resid);
             
              
               Median_Residuals_Squared = GStat.calc_Median(n, ResidualsSquared);
               Weights = new double[n];


               /*  STEP 2a.  Calculate the INTIAL SCALE ESTIMATE, which is the
                *         square root of the median of the squared residuals, 
                *         multiplied by the finite-sample correction factor.
                */
                Initial = 1.4826 * Math.Sqrt(Median_Residuals_Squared )
                         * (1.0 + (5.0/((double)(n-pMinus1))) );
              
  
               /*  STEP 2b.  Calculate the weights for each of the observations  */
              for (int ii = 0; ii < n; ii++) {
                    // A zero scale would make the division below infinite or NaN. So when Initial
                    // is 0, every point keeps weight 1 and nothing is trimmed.
                    if ((Resid[ii] == 0.0) || (Initial == 0.0)) {
                         Weights[ii] = 1.0;
                    }
                    else if (Math.Abs(Resid[ii]/Initial) <= 2.5) {
                         Weights[ii] = 1.0;
                    }
                    else {
                         Weights[ii] = 0.0;
                    }
 
               } 
 

               /*  STEP 3.  Calculate the LMS Final Sigma Squared Value  */
               for (int ii = 0; ii < n; ii++) {
                    CDivScale += Weights[ii];
                    Initial_Sum_of_Squared_Resid += Weights[ii] * ResidualsSquared[ii];
               }
               // Because the weights are 0 or 1, CDivScale is the number of kept points, and the
               // degrees of freedom are kept - (pp-1). For example, 18 kept points with pp = 3
               // give 16.
               dfFinal = (CDivScale - (pMinus1));
               Final = Initial_Sum_of_Squared_Resid/dfFinal;
          
          } /* End of Scale_Estimates_And_Weights   */

          /***********************************************************************
           * This routine is used to get the B-Vector(s) that minimizes the
           * H-order statistics between the specified P Values using a sub-set of IndexNumbers
           * from the Y-Vector.  The method is a QUICK approach to get a consistent
           * B Vector derived from a sorting of the H-Order-Statistics.
           **********************************************************************/
          public static double[] get_Best_B_Vector_Quick(
                int n, int p,
                int H_Code, double percentile,
                double[] Y_Vector, double[, ] dataMatrix,
                out int numbSets, out int badSets, out int[] BestSubset)
          {
               int pp = p + 1;
               int count = 0;
               int bad_Sets = 0;
               int[] bestIndexVec = null;
               bool exitFlag = false;
               bool all_Flag = derive_Quick_All_Flag(n, p);

               double hOrderStat = double.MaxValue;
               double bestHOrderStat = double.MaxValue;
               double[] regBVec = null;
               double[] B = new double[pp];
               double[] y;         // Sub-set of 'p' y-Values
               double[, ] x;       // Sub-set of 'p' x-Values
               double[, ] X;       // 'n' x 1 + p  matrix of X Values

               X = REG.get_X_Matrix(n, p,dataMatrix);
               numbSets = calc_Required_Subsamples_Quick(p);
               BestSubset = new int[pp];

               while (!exitFlag) {

                    // Set all_Sets is equal to n choose (p+1) Sets
                    if (all_Flag) {
                         // The previous combination is passed in so the enumerator can step to the
                         // next one. It starts from null and returns null when every
                         // n-choose-(p+1) set has been used.
                         bestIndexVec = get_Next_All_Combinations(n, p, bestIndexVec);
                         if (bestIndexVec == null) {
                              exitFlag = true;
                              break;
                         }

                    }
                    else {   // Create random sets of (p+1) data points
                         bestIndexVec = get_Next_Random_Combination(n, p, count);
                         count++;
                         // Here count is the number of random sets produced so far, including this
                         // one. The set that trips the flag is still scored, because the loop
                         // checks exitFlag only at the top.
                         if (count >= numbSets) {
                              exitFlag = true;
                         }
                    }

                    y = get_Y_Subset_Vector(n, p, bestIndexVec, Y_Vector);
                    x = get_X_Subset_Matrix(n, p, bestIndexVec, dataMatrix );

                    switch(H_Code) {
                        case 1:    // H Order Statistic 
                              hOrderStat =  calc_H_Order_Statistic(
                                   n, p, y, Y_Vector, x, X, out regBVec);
                              break;
                        case 2:    // R H Order Statistic Estimate
                              hOrderStat =  calc_R_H_Order_Statistic(
                                   n, p, y, Y_Vector, x, X, out regBVec);
                              break;
                        case 3:    // SAS H Order Statistic Estimate
                              hOrderStat =  calc_SAS_H_Order_Statistic(
                                   n, p, y, Y_Vector, x, X, out regBVec);
                              break;
                        case 4:    // Percentile H Order Statistic Estimate
                              hOrderStat =  calc_Percentile_H_Order_Statistic(
                                   n, p, percentile, y, Y_Vector, x, X, out regBVec);
                              break;
                        default:
                              break;
                   }  /* end of switch */

               
                   // The four calc_*_H_Order_Statistic routines return double.MaxValue exactly
                   // when the subset is singular, so this equality test is reliable. An
                   // unrecognized H_Code leaves hOrderStat at its earlier value. On the first pass
                   // that is MaxValue, so every set is counted bad and B stays all zero.
                   if (hOrderStat == double.MaxValue) {
                            bad_Sets++;   // Bad regression Values found.
                    }
                    else if (hOrderStat < bestHOrderStat) {
                            // B and BestSubset are copied element by element, not re-pointed at
                            // regBVec and bestIndexVec. bestIndexVec is passed back into
                            // get_Next_All_Combinations on the next pass.
                            for (int ii = 0; ii < pp; ii++) {
                                 B[ii] = regBVec[ii];
                            }
                            for (int ii = 0; ii < pp; ii++)  {
                                 BestSubset[ii] = bestIndexVec[ii];  // best set of x & y Values
                            }
                         bestHOrderStat = hOrderStat;
                    }
                
              } /* End of while (! exitFlag) */
               // In all-combinations mode count is never incremented, so numbSets comes back as
               // zero even though many sets were scored. get_Best_B_Vector_Extensive and
               // get_Best_B_Vector_All count with used_Sets instead.
               numbSets = count;
               badSets = bad_Sets;
               return B;


          }  /* End of get_Best_B_Vector_Quick */



          /***********************************************************************
           * This routine is used to get the B-Vector(s) that minimizes the
           * H-order statistics between the specified P Values using a sub-set of IndexNumbers
           * from the Y-Vector.  The method is an EXTENSIVE approach that
           * considers a much larger set of random combinations of IndexNumbers to
           * search for the best possible B Vector.
           **********************************************************************/
          public static double[] get_Best_B_Vector_Extensive(
                int n, int p, int H_Code,
                double percentile,
                double[] Y_Vector, double[, ] dataMatrix,
                out int numbSets, out int badSets, out int[] BestSubset)
          {
               int pp = p + 1;
               int count = 0;
               int used_Sets = 0;
               int bad_Sets = 0;
               int[] bestIndexVec = null;
               bool exitFlag = false;
               bool all_Flag = derive_Extensive_All_Flag(n, p);

               double hOrderStat = double.MaxValue;
               double bestHOrderStat = double.MaxValue;
               double[] regBVec = null;
               double[] B = new double[pp];
               double[] y;         // Sub-set of 'p' y-Values
               double[, ] x;       // Sub-set of 'p' x-Values
               double[, ] X;       // 'n' x 1 + p  matrix of X Values

               BestSubset = new int[pp];
             

               numbSets = calc_Required_Subsamples_Extensive(p);

               X = REG.get_X_Matrix(n, p,dataMatrix);

               while (!exitFlag) {
                    // Get the indices of the pp points that will be used in the p+1 point regression.

                    // Set all_Flag is equal to n choose (p+1) Sets
                    if (all_Flag) {
                         bestIndexVec = get_Next_All_Combinations(n, p, bestIndexVec);
                         if (bestIndexVec == null) {
                              exitFlag = true;
                              break;
                         }

                    }
                    else {   // Create random sets of (p+1) data points
                         bestIndexVec = get_Next_Random_Combination(n, p, count);
                         count++;
                         if (count >= numbSets) {
                              exitFlag = true;
                         }
                    }

                    y = get_Y_Subset_Vector(n, p,	bestIndexVec, Y_Vector );
                    x = get_X_Subset_Matrix(n, p,	bestIndexVec, dataMatrix );

                    switch (H_Code) {
                        case 1: //  H Order Statistic 
                              hOrderStat =  calc_H_Order_Statistic(
                                   n, p, y, Y_Vector, x, X, out regBVec);
                              break;
                        case 2: //  R H Order Statistic Estimate
                              hOrderStat =  calc_R_H_Order_Statistic(
                                   n, p, y, Y_Vector, x, X, out regBVec);
                              break;
                        case 3: //  SAS H Order Statistic Estimate
                              hOrderStat =  calc_SAS_H_Order_Statistic(
                                   n, p, y, Y_Vector, x, X, out regBVec);
                              break;
                        case 4: //  Percentile H Order Statistic Estimate
                              hOrderStat =  calc_Percentile_H_Order_Statistic(
                                   n, p, percentile, y, Y_Vector, x, X, out regBVec);
                              break;
                        default:
                              break;
                   }

                   // used_Sets is incremented after the null check, so it counts only the
                   // combinations actually scored, in both modes.
                   used_Sets++;
                   if (hOrderStat == double.MaxValue) {
                            bad_Sets++;   // Bad regression Values found.
                    }
                    else if (hOrderStat < bestHOrderStat) {
                            for (int ii = 0; ii < pp; ii++) {
                                 B[ii] = regBVec[ii];
                            }
                            for (int ii = 0; ii < pp; ii++)  {
                                 BestSubset[ii] = bestIndexVec[ii];  // best set of x & y Values
                            }

                         bestHOrderStat = hOrderStat;
                    }
                       
              } /* End of while */

               numbSets = used_Sets;
               badSets = bad_Sets;

               return B;


          }  /* End of get_Best_B_Vector_Extensive */



          /***********************************************************************
           * This routine is used to get the B-Vector(s) that minimizes the
           * H-order statistics between the specified P Values using a sub-set of IndexNumbers
           * from the Y-Vector.  The method is an CUSTOM approach that
           * allows the analyst to search each element in a numbSets long time
           **********************************************************************/
          public static double[] get_Best_B_Vector_Custom(
                int n, int p, bool All_Flag, int numbSets,
                int H_Code, double percentile,
                double[] Y_Vector, double[, ] dataMatrix,
                out int count, out int badSets, out int[] BestSubset)
          {
               int pp = p + 1;
               int bad_Sets = 0;
               int[] bestIndexVec = null;
               bool exitFlag = false;

               double hOrderStat = double.MaxValue;
               double bestHOrderStat = double.MaxValue;
               double[] regBVec = null;
               double[] B = new double[pp];
               double[] y;         // Sub-set of 'p' y-Values
               double[, ] x;       // Sub-set of 'p' x-Values
               double[, ] X;       // 'n' x 1 + p  matrix of X Values

               count = 0;
               BestSubset = new int[pp];

               X = REG.get_X_Matrix(n, p,dataMatrix);

               while (!exitFlag) {
                    // Get the indices of the pp points that will be used in the p+1 point regression.
                    // Set all_Sets is equal to n choose (p+1) Sets
                    if (All_Flag) {
                         bestIndexVec = get_Next_All_Combinations(n, p, bestIndexVec);
                         if (bestIndexVec == null) {
                              exitFlag = true;
                              break;
                         }
                         // In all mode count is incremented only after the null check, so it ends
                         // equal to the number of combinations scored. numbSets is ignored in this
                         // mode.
                         count++;      // Add one to total count on this iteration

                    }
                    else {   // Create random sets of (p+1) data points
                         // Passing count lets the first two calls return the fixed first and last
                         // blocks of points. Any sets after that are random.
                         bestIndexVec = get_Next_Random_Combination(n, p, count);
                         count++;
                         // numbSets of zero or one still scores one set, because the test comes
                         // after the first set is drawn.
                         if (count >= numbSets) {
                              exitFlag = true;
                         }
                    }


                    y = get_Y_Subset_Vector(n, p,bestIndexVec,Y_Vector );
                    x = get_X_Subset_Matrix(n, p, bestIndexVec,dataMatrix );

                    switch (H_Code) {
                        case 1:    // H Order Statistic 
                              hOrderStat =  calc_H_Order_Statistic(
                                   n, p, y, Y_Vector, x, X, out regBVec);
                              break;
                        case 2:// R H Order Statistic Estimate
                              hOrderStat =  calc_R_H_Order_Statistic(
                                   n, p, y, Y_Vector, x, X, out regBVec);
                              break;
                        case 3:    // SAS H Order Statistic Estimate
                              hOrderStat =  calc_SAS_H_Order_Statistic(
                                   n, p, y, Y_Vector, x, X, out regBVec);
                              break;
                        case 4:    // Percentile H Order Statistic Estimate
                              hOrderStat =  calc_Percentile_H_Order_Statistic(
                                   n, p, percentile, y, Y_Vector, x, X, out regBVec);
                              break;
                        default:
                              break;
                   }

                   if (hOrderStat == double.MaxValue) {
                        bad_Sets++;   // Bad regression Values found.
                   } else if (hOrderStat < bestHOrderStat) {
                         for (int ii = 0; ii < pp; ii++)  {
                              B[ii] = regBVec[ii];
                         }
                         for (int ii = 0; ii < pp; ii++)  {
                              BestSubset[ii] = bestIndexVec[ii];  // best set of x & y Values
                         }
                         bestHOrderStat = hOrderStat;
                    }
                                   
              } /* End of while */

               badSets = bad_Sets;

               return B;


          }  /* End of get_Best_B_Vector_Custom */



          /***********************************************************************
           * This routine is used to get the B-Vector(s) that minimizes the
           * H-order statistics between the specified P Values using a sub-set of IndexNumbers
           * from the Y-Vector.  The method is an ALL approach that
           * derives the best possible outcome by running through all possible
           * combinations of the X Vector.
           **********************************************************************/
          public static double[] get_Best_B_Vector_All(
                int n, int p, int H_Code,
                double percentile,
                double[] Y_Vector, double[, ] dataMatrix,
                out int numbSets, out int badSets, out int[] BestSubset)
          {
               int pp = p + 1;
               int used_Sets = 0;
               int bad_Sets = 0;
               int[] bestIndexVec = null;
               bool exitFlag = false;
               double hOrderStat = double.MaxValue;
               double bestHOrderStat = double.MaxValue;
               double[] regBVec = null;
               double[] B = new double[pp];
               double[] y;         // Sub-set of 'p' y-Values
               double[, ] x;       // Sub-set of 'p' x-Values
               double[, ] X;       // 'n' x 1 + p  matrix of X Values


               BestSubset = new int[pp];
               X = REG.get_X_Matrix(n, p,dataMatrix);

               while (!exitFlag) {
                    // Get the indices of the pp points that will be used in the p+1 point regression.
                    // Set all_Sets is equal to n choose (p+1) Sets
                    bestIndexVec = get_Next_All_Combinations(n, p, bestIndexVec);
                    if (bestIndexVec == null) {
                         exitFlag = true;
                         break;
                    }
                    used_Sets++;

                    y = get_Y_Subset_Vector(n, p, bestIndexVec, Y_Vector );
                    x = get_X_Subset_Matrix(n, p, bestIndexVec, dataMatrix );

                    switch (H_Code) {
                        case 1:    // H Order Statistic 
                              hOrderStat =  calc_H_Order_Statistic(
                                   n, p, y, Y_Vector, x, X, out regBVec);
                              break;
                        case 2:    // R H Order Statistic Estimate
                              hOrderStat =  calc_R_H_Order_Statistic(
                                   n, p, y, Y_Vector, x, X, out regBVec);
                              break;
                        case 3:    // SAS H Order Statistic Estimate
                              hOrderStat =  calc_SAS_H_Order_Statistic(
                                   n, p, y, Y_Vector, x, X, out regBVec);
                              break;
                        case 4:    // Percentile H Order Statistic Estimate
                              hOrderStat =  calc_Percentile_H_Order_Statistic(
                                   n, p, percentile, y, Y_Vector, x, X, out regBVec);
                              break;
                        default:
                              break;
                   }

                   if (hOrderStat == double.MaxValue) {
                         bad_Sets++;   // Bad regression Values found.

                    } else if (hOrderStat < bestHOrderStat ) {
                         for (int ii = 0; ii < pp; ii++)  {
                              B[ii] = regBVec[ii];
                         }
                         for (int ii = 0; ii < pp; ii++)  {
                              BestSubset[ii] = bestIndexVec[ii];  // best set of x & y Values
                         }
                         bestHOrderStat = hOrderStat;
                    }
             } /* End of while */

               numbSets = used_Sets;
               badSets = bad_Sets;

               return B;


          }  /* End of get_Best_B_Vector_All */

                              
          /*************************************************************
           * This routine is used to find the Ordered Absolute Residuals.
           *************************************************************/
          public static double[] get_Ordered_Absolute_Residuals(int n, 
                    double[] Residuals)
          {
             if (n < 1) {
                  return null;
             }
     
             double[] ordAbsRes = new double[n];
             for (int ii = 0; ii < n; ii++) {
                  ordAbsRes[ii] = Math.Abs(Residuals[ii]);
             }

             // The sort covers indices 0..n-1 inclusive. The n < 1 guard above keeps the upper
             // bound from being -1.
             Sort.bobsort(ordAbsRes,0,n-1);
             return ordAbsRes;
          }


          /****************************************************************
           * Form an Y-Vector that includes the Y-Values found in the 
           * subset of IndexNumbers specified.
           ***************************************************************/
          public static double[] get_Y_Subset_Vector(
                    int n, int p,
                    int[] IndexVec, double[] Y_Vector )
          {

               int ii, jj; 
               double[] y_Vector = new double[p+1];

               for (ii = 0; ii <= p; ii++) {
                    jj = IndexVec[ii];
                    y_Vector[ii] = Y_Vector[jj];

               }

               return y_Vector;
          }


          /****************************************************************
           * Form an X-Matrix that includes the X-Values found in the 
           * subset of IndexNumbers specified.
           ***************************************************************/
          public static double[, ] get_X_Subset_Matrix(
                    int n, int p,
                    int[] IndexVec, double[, ] dataMatrix )
          {

               int ii, jj, mm;
               // Each row is one chosen observation with its p regressor columns. The column of 1s
               // is added later by REG.get_X_Matrix.
               double[, ] x_Matrix = new double[p+1,p];

               for (ii = 0; ii <= p; ii++) {
                    mm = IndexVec[ii];
                    for (jj = 0; jj < p; jj++) {
                         x_Matrix[ii,jj] = dataMatrix[mm, jj];
                    }
               }
               return x_Matrix;
          }
                              

          /*****************************************************************
           * This routine returns 'true' when it must look at 
           * using a complete set (n choose p+1) of the data when looking 
           * for the best fitting solution.  
           *****************************************************************/
          public static bool derive_Extensive_All_Flag(int n, int p)
          {
               // This is the limit get_Best_B_Vector_Extensive uses. It differs from
               // Extensive_All_Flag at p = 3, which allows n up to 25 here but only 22 there.
               if ((p==1) && (n <= 500)) return true;
               if ((p==2) && (n <= 50)) return true;
               if ((p==3) && (n <= 25)) return true;
               if ((p==4) && (n <= 17)) return true;
               if ((p==5) && (n <= 15)) return true;
               if ((p==6) && (n <= 14)) return true;
               return false;

          }  /* end of All_Flag */


          /***************************************************************
           * This routine make a calculation of the total number of subsamples
           * for 'p' regressors and 'n' observations IF 'All_Flag' is true.
           * If 'All_Flag' is true, the calculation is n choose (p+1).
           ***************************************************************/
          public static int calc_Choose(int n, int pp)
          {
               int ii;
               double nn2 = n, nn = 1.0, div = 1.0;
               // nn2 builds n(n-1)...(n-pp+1) and nn builds pp!. For example, n = 5 and pp = 3
               // give 60/6 = 10. When pp is 1 or less the loop does not run and div stays 1.0, not
               // n.
               for (ii = 1; ii < pp; ii++)  {
                    nn2 *= (n-ii);
                    nn *= (ii+1);
                    div = nn2/nn;
               }

               // The product is kept in double so that large counts can be detected as too large.
               // -1 means the count does not fit in an int.
               if (div > int.MaxValue) {
                    return -1;
               }

               return (int) div;
          }

          


          /************************************************************
          * Steps through every set of 'p+1' index positions from 0 to
          * n-1 in lexicographic order. A null previous set gives the
          * first one {0, 1, ..., p}; after the last one {n-p-1, ..., n-1}
          * the result is null.
          ************************************************************/
          public static int[] get_Next_All_Combinations(int n, int p, int[] previous)
          {
               int ii, jj;
               int[] indexVec = new int[p+1];

               if (previous == null) {
                    for (ii = 0; ii <= p; ii++) {
                         indexVec[ii] = ii;
                    }
                    return indexVec;
               }
               for (ii = 0; ii <= p; ii++) {
                    indexVec[ii] = previous[ii];
               }
               // The rightmost position that can still move up is advanced, and the positions
               // after it restart just above it.
               for (ii = p; ii >= 0; ii--) {
                    if (indexVec[ii] < n-p-1+ii) {
                         indexVec[ii]++;
                         for (jj = ii+1; jj <= p; jj++) {
                              indexVec[jj] = indexVec[jj-1]+1;
                         }
                         return indexVec;
                    }
               }
               return null;
          }


          /************************************************************
          * This method will return the next available combination of
          * IndexNumbers used to select 'p+1' index positions from between
          * 0 and n-1.  Count is zero on the first call to this routine,
          * thus, this routine 'resets' itself at that first attempt.
          ************************************************************/
          public static int[] get_Next_Random_Combination(int n, int p, int count)
          {
               int ii, jj;
               int[] indexVec = new int[p+1];
               bool exitFlag;
               
               // The generator comes from Utility.Rand() on every call. Whether successive sets
               // are independent depends on what that method returns.
               System.Random rdm = Utility.Rand();            


               // The first time, return the Vector of the first p+1.
               if (count == 0)  {
                    for (ii = 0; ii <= p; ii++) {
                         indexVec[ii] = ii;
                    }
                    return indexVec;
               }
               
               // The second time, return the Vector of the last p+1.
               if (count == 1)  {
                    for (ii = 0; ii <= p; ii++) {
                         // For example, n = 10 and p = 2 give indices 7, 8, 9. The block needs n
                         // >= p+1, or the indices go negative.
                         indexVec[ii] = n-p+ii-1;
                    }
                    return indexVec;
               }


               // Create a Vector of 'p+1' elements based on 'n' random selections
               // from the first 'n' integers (0 to n-1).
               ii = 0;
               while (ii <= p)  {
                    exitFlag = false;
                      
                    // Create a random number from 0 to n-1 and
                    // make sure it does not match any of the previous selections
                    int itmp = rdm.Next(0, n);
                    for (jj = 0; jj < ii; jj++)  {
                          if (itmp == indexVec[jj])  {
                              exitFlag = true;
                         }
                    }
                    indexVec[ii] = itmp;
                    if (exitFlag) {
                         continue;
                    }
                    ii++;
               }
               return indexVec;
          }


 /******************************************************************
 * This method computes the approximated number of subsamples that
 * should be created in an attempt to find a robust diagnostic method.
 ******************************************************************/
 public static int calc_Required_Subsamples(int p,
                 double ConfCoef, double e)
 {
        int loops = 0;

        // For confidence coefficient of 0.99 and at least 15 data points,
        // Values higher than these suggest we enter infinite loop
        if (ConfCoef > 0.99)  {
            if ((p > 15) && (e >= 0.49))
                return -1;

            if ((p > 20) && (e >= 0.39))
                return -1;

            if ((p > 30) && (e >= 0.29))
                return -1;

            if ((p > 40) && (e >= 0.24))
                return -1;

            if ((p > 50) && (e >= 0.19))
                return -1;

            if ((p > 80) && (e >= 0.14))
                return -1;
        } else if (ConfCoef > 0.95) {
            if ((p > 19) && (e >= 0.49))
                return -1;

            if ((p > 24) && (e >= 0.39))
                return -1;

            if ((p > 39) && (e >= 0.29))
                return -1;

            if ((p > 49) && (e >= 0.24))
                return -1;

            if ((p > 70) && (e >= 0.19))
                return -1;
        } else if (ConfCoef > 0.90) {
            if ((p > 20) && (e >= 0.49))
                return -1;

            if ((p > 29) && (e >= 0.39))
                return -1;

            if ((p > 39) && (e >= 0.29))
                return -1;

            if ((p > 55) && (e >= 0.24))
                return -1;

            if ((p > 70) && (e >= 0.19))
                return -1;
        } else    {
            if ((p > 22) && (e >= 0.49))
                return -1;

            if ((p > 30) && (e >= 0.39))
                return -1;

            // This tier tests e > 0.29, while the other tiers use >=.
            if ((p > 45) && (e >  0.29))
                return -1;

            if ((p > 59) && (e >= 0.24))
                return -1;

            if ((p > 75) && (e >= 0.19))
                return -1;
        }


        double pBad, NsubSamples;

        do {
            // loops is an int and can never exceed int.MaxValue, so this guard only stops at that
            // exact value. The cutoff tables above keep the loop from running that long.
            if (loops >= int.MaxValue)
                return -1;
            loops++;
            // pBad is the chance that all p sampled points are good when a fraction e is
            // contaminated. The loop finds the smallest count m with 1-(1-pBad)^m >= ConfCoef. For
            // example, p = 2, e = 0.5 and ConfCoef 0.95 give pBad = 0.25 and m = 11.
            pBad = (Math.Pow(1.0-e, (double)p));
            NsubSamples = (Math.Pow(1.0-pBad, (double)loops));
        }
        while ((1.0-NsubSamples) < ConfCoef);


        return loops;         // Optimal value number of subsamples

 } /* End of calc_Required_Subsamples */

 /*****************************************************************
  * This routine returns 'true' when it must look at 
  * using a complete set (n choose p+1) of the data when looking 
  * for the best fitting solution.  
  *****************************************************************/
 public static bool derive_Quick_All_Flag(
                int n, int p)
 {
          // This returns true when n-choose-(p+1) is small enough to try every subset instead of
          // sampling. Any p outside 1..5 always falls back to random sampling.
          bool exitFlag = false;
          switch (p)   {
               case 1:
                    if (n <= 150)  {
                         exitFlag = true;
                    }
                    break;
               case 2:
                    if (n <= 25)  {
                         exitFlag = true;
                    }
                    break;
               case 3:
                    if (n <= 15)  {
                         exitFlag = true;
                    }
                    break;
               case 4:
                    if (n <= 12)  {
                         exitFlag = true;
                    }
                    break;
               case 5:
                    if (n <= 11)  {
                         exitFlag = true;
                    }
                    break;
               default:                    
                    break;
          }

          return exitFlag;

 }  /* end of All_Flag */


 /***************************************************************
  * This routine make a calculation of the total number of subsamples
  * for 'p' regressors and 'n' observations IF 'All_Flag' is true.
  * If 'All_Flag' is true, the calculation is n choose (p+1).
  ***************************************************************/
 public static int calc_Required_Subsamples_Quick(int p)
 {
          int numbSubSamples = 1;

          switch (p)   {
               case 1:
                    numbSubSamples = 149;
                    break;
               case 2:
                    numbSubSamples = 299;
                    break;
               case 3:
                    numbSubSamples = 399;
                    break;
               case 4:
                    numbSubSamples = 499;
                    break;
               case 5:
                    numbSubSamples = 599;
                    break;
               case 6:
                    numbSubSamples = 699;
                    break;
               case 7:
                    numbSubSamples = 849;
                    break;
               case 8:
                    numbSubSamples = 1249;
                    break;
               case 9:
                    numbSubSamples = 1499;
                    break;
               default:
                    numbSubSamples = 1499;
                    break;
          }

               
          // The returned count is one more than the table value. For example, p = 1 gives 150
          // sets, and any p above 9 gives 1500.
          return (numbSubSamples+1);

 }  /* End of calc_Required_Subsamples_Quick */


 /*****************************************************************
  * This routine returns 'true' when it must look at 
  * using a complete set (n choose p+1) of the data when looking 
  * for the best fitting solution.  
  *****************************************************************/
 public static bool Extensive_All_Flag(
                int n, int p)
 {
          bool exitFlag = false;
          switch (p)   {
               case 1:
                    if (n <= 500)  {
                         exitFlag = true;
                    }
                    break;
               case 2:
                    if (n <= 50)  {
                         exitFlag = true;
                    }
                    break;
               case 3:
                    if (n <= 22)  {
                         exitFlag = true;
                    }
                    break;
               case 4:
                    if (n <= 17)  {
                         exitFlag = true;
                    }
                    break;
               case 5:
                    if (n <= 15)  {
                         exitFlag = true;
                    }
                    break;
               case 6:
                    if (n <= 14)  {
                         exitFlag = true;
                    }
                    break;
               default:                    
                    break;
          }

          return exitFlag;

 }  /* end of All_Flag */





 /***************************************************************
  * This routine make a calculation of the total number of subsamples
  * for 'p' regressors and 'n' observations IF 'All_Flag' is true.
  * If 'All_Flag' is true, the calculation is n choose (p+1).
  ***************************************************************/
 public static int calc_Required_Subsamples_Extensive(int p)
 {
          int numbSubSamples = 1;

          switch (p)   {
               case 1:
                    numbSubSamples = 499;
                    break;
               case 2:
                    numbSubSamples = 999;
                    break;
               case 3:
                    numbSubSamples = 1499;
                    break;
               case 4:
                    numbSubSamples = 1999;
                    break;
               case 5:
                    numbSubSamples = 2499;
                    break;
               default:
                    numbSubSamples = 2999;
                    break;
          }

               
          // As in the quick version, the table value plus one is returned. For example, p = 1
          // gives 500 sets, and any p of 6 or more gives 3000.
          return (numbSubSamples+1);

 }  /* End of calc_Required_Subsamples_Extensive */





 

       /******************************************************************
        * This routine calculates the LMS residuals from the given
        * B-Vector, Y-Vector and X-Matrix.
        ******************************************************************/
        public static double[] get_LMS_Residuals(int n, int pp, double[] BVec,
                  double[] Y_Vector, double[, ] X_Matrix)
        {
                /* calc Y-Hat-Vector */
                double[] YHat = REG.get_Y_Hat_Vector(n, pp, BVec, X_Matrix);

                /* calc Residuals Vector */
                double[] Resid = REG.get_Residuals_Vector(n, Y_Vector, YHat);
               

                return Resid;


        }  /* End of get_LMS_Residuals */


        /*********************************************************************
         * This routine returns the p-Order Statistics (Absolute residuals)
         * for the H value in the input as an integer between 1 and n.
         *********************************************************************/
          public static double calc_H_Order_Statistic(
                int n, 
                int p, double[] Y_Subset, double[] Y_Vector,   
                double[, ] X_Subset, double[, ] X_Matrix,
                out double[] BVec )
          {

               int pp = p + 1;
               // The index is zero-based, so h picks the (n/2)-th smallest squared residual. For
               // example, n = 10 gives h = 4, the 5th smallest value. With n below 2 the index is
               // negative and the lookup throws.
               int h = ((n/2)-1);

               double[] H_Order_Stat;     // orderStat;
               double[, ] X_sub = REG.get_X_Matrix(pp, p, X_Subset);
               double[, ] X_XXInv = REG.get_InverseXX_Transpose_Matrix(pp, pp, X_sub);
              
               // A singular X'X for this (p+1)-point subset cannot give a fit. Returning
               // double.MaxValue is the signal the search loops count as a bad set. BVec is null
               // here, so callers must test the statistic before reading BVec.
               if (X_XXInv == null) {
                   BVec = null;
                   return double.MaxValue;
               }
               // Beta comes from the p+1 subset points only, so the line or plane passes exactly
               // through them. The residuals below are then taken over all n observations.
               BVec = REG.get_Beta_Vector(pp,pp, Y_Subset, X_sub, X_XXInv);
               double[] H_Y_Hat = REG.get_Y_Hat_Vector(n, pp, BVec, X_Matrix);
               double[] H_Residuals = REG.get_Residuals_Vector(n, Y_Vector, H_Y_Hat);
               // Get the residuals and order them from smallest to largest
               H_Order_Stat = MatVec.get_Squared_Vector(n, H_Residuals);
               // Sort the Vector from smallest to largest
               Sort.bobsort(H_Order_Stat, 0, n-1);
               // Return the H_order_Statistic
               return H_Order_Stat[h];

          }  /* End of calc_H_Order_Statistic */

        /*********************************************************************
         * This routine returns the SAS HIGH H-Order Statistics (Absolute residuals)
         * for the H value in the input as an integer between 1 and n.
         *********************************************************************/
          public static double calc_SAS_H_Order_Statistic(
                int n, 
                int p, double[] Y_Subset, double[] Y_Vector,   
                double[, ] X_Subset, double[, ] X_Matrix,
                out double[] BVec )
          {

               int pp = p + 1;

               // Same as HIGH for large values of n, but this may push limit a bit more
               int h = (n + p +1)/2 - 1; 

               double[] H_Order_Stat;     // orderStat;
               double[, ] X_sub = REG.get_X_Matrix(pp, p, X_Subset);
               double[, ] X_XXInv = REG.get_InverseXX_Transpose_Matrix(pp, pp, X_sub);
              
               if (X_XXInv == null) {
                   BVec = null;
                   return double.MaxValue;
               }
               BVec = REG.get_Beta_Vector(pp,pp, Y_Subset, X_sub, X_XXInv);
               double[] H_Y_Hat = REG.get_Y_Hat_Vector(n, pp, BVec, X_Matrix);
               double[] H_Residuals = REG.get_Residuals_Vector(n, Y_Vector, H_Y_Hat);
               // Get the residuals and order them from smallest to largest
               H_Order_Stat = MatVec.get_Squared_Vector(n, H_Residuals);
               // Sort the Vector from smallest to largest
               Sort.bobsort(H_Order_Stat, 0, n-1);
               // Return the H_order_Statistic
               return H_Order_Stat[h];

          }  /* End of calc_SAS_H_Order_Statistic */

        /*********************************************************************
         * This routine returns the R SMALL H-Order Statistics (Absolute residuals)
         * for the H value in the input as an integer between 1 and n.
         *********************************************************************/
          public static double calc_R_H_Order_Statistic(
                int n, 
                int p, double[] Y_Subset, double[] Y_Vector,   
                double[, ] X_Subset, double[, ] X_Matrix,
                out double[] BVec )
          {

               int pp = p + 1;

               // For n = 10 this gives (11/2) - 1 = 4, and for n = 11 it gives 5. This is the
               // upper median position when n is odd, and matches calc_H_Order_Statistic's n/2 - 1
               // only when n is even.
               int h = (n+1)/2 - 1;  // defines a robust, lower percentile breakdown value

               double[] H_Order_Stat;     // orderStat;
               double[, ] X_sub = REG.get_X_Matrix(pp, p, X_Subset);
               double[, ] X_XXInv = REG.get_InverseXX_Transpose_Matrix(pp, pp, X_sub);
              
               if (X_XXInv == null) {
                   BVec = null;
                   return double.MaxValue;
               }
               BVec = REG.get_Beta_Vector(pp,pp, Y_Subset, X_sub, X_XXInv);
               double[] H_Y_Hat = REG.get_Y_Hat_Vector(n, pp, BVec, X_Matrix);
               double[] H_Residuals = REG.get_Residuals_Vector(n, Y_Vector, H_Y_Hat);
               // Get the residuals and order them from smallest to largest
               H_Order_Stat = MatVec.get_Squared_Vector(n, H_Residuals);
               // Sort the Vector from smallest to largest
               Sort.bobsort(H_Order_Stat, 0, n-1);
               // Return the H_order_Statistic
               return H_Order_Stat[h];

          }  /* End of calc_R_H_Order_Statistic */


        /*********************************************************************
         * This routine returns the Percentile H-Order Statistics (Absolute residuals)
         * for the H value in the input as an integer between 1 and n.
         *********************************************************************/
          public static double calc_Percentile_H_Order_Statistic(
                int n, int p, double percentile,
                double[] Y_Subset, double[] Y_Vector,   
                double[, ] X_Subset, double[, ] X_Matrix,
                out double[] BVec )
          {

               int pp = p + 1;

               // The cast truncates toward zero. For example, n = 25 and percentile = 0.5 give 12,
               // and after the step below the index is 11. A percentile above 1.0 makes h reach n
               // or more, and the lookup then throws.
               int h = (int) (n * percentile);   // Percentile breakdown value defined
               h -= 1;  // To count consistently, subtract one
               // Clamping to zero keeps a small n or a tiny percentile from indexing below the
               // array. In that case the smallest squared residual is used.
               if (h < 0) {
                    h = 0;
               }

               double[] H_Order_Stat;     // orderStat;
               double[, ] X_sub = REG.get_X_Matrix(pp, p, X_Subset);
               double[, ] X_XXInv = REG.get_InverseXX_Transpose_Matrix(pp, pp, X_sub);
              
               if (X_XXInv == null) {
                   BVec = null;
                   return double.MaxValue;
               }
               BVec = REG.get_Beta_Vector(pp,pp, Y_Subset, X_sub, X_XXInv);
               double[] H_Y_Hat = REG.get_Y_Hat_Vector(n, pp, BVec, X_Matrix);
               double[] H_Residuals = REG.get_Residuals_Vector(n, Y_Vector, H_Y_Hat);
               // Get the residuals and order them from smallest to largest
               H_Order_Stat = MatVec.get_Squared_Vector(n, H_Residuals);
               // Sort the Vector from smallest to largest
               Sort.bobsort(H_Order_Stat, 0, n-1);
               // Return the H_order_Statistic
               return H_Order_Stat[h];

          }  /* End of calc_Percentile_H_Order_Statistic */




        /**************************************************************
         * This is a support routine for the LMS_Regression method
         * the creates the Weights Matrix as a diagonal matrix.
         **************************************************************/
          public static double[, ] get_Weights_Matrix_From_Vector(int n, double[] wts)
          {
               // The n by n matrix grows with the square of n. Every off-diagonal entry is zero,
               // and the weights sit on the diagonal.
               double[, ] W = new double[n, n];
               for (int i = 0; i < n; i++) {
                    for (int j = 0; j < n; j++) {
                         W[i,j] = 0.0;
                    }

                    W[i,i] = wts[i];

              }
              return W;
              
          }  // End of get_Weights_Matrix_From_Vector */



        /***************************************************************
         * LMS_Final_Regression
         * INPUT
         *        n                   Number of data points
         *        pp                  Number of independent variables, including 1's
         *        Y                   Dependent variable
         *        Hat                 Full Hat Matrix
         *        X_with_1s           Regressors with 1's
         *        wts                 Vector of weights
         * OUTPUT
         *        Rsquare             optional variable to return
         *        AdjRxR              optional variable to return
         *        DiXX                Diagonal of the inverse X'X matrix
         *        BVec                Beta-vector
         *        StdvBVec
         *        Yhat                The fitted values
         *        Resid                The residuals (user calculated,
         *                                        here for convenience)
         *        anovaVals           Vector containing:
         *
         *                            0. DF                        
         *                            1. Mean_Y                    
         *                            2. SS for regression model
         *                            3. SSE for error model               
         *                            4. SSM (SSmodel-SSerr) DF = (n-1)     
         *                            5. Regress Mean Square       
         *                            6. Error Mean Square         
         *                            7. Calculated F Test      
         *                            8. P Value
        ***************************************************************/
        public static void LMS_Final_Regression(int n, int pp, double[] wts,  double[] Y, double[, ] Hat, 
                  double[, ] X_with_1s, out double Rsquare,
                  out double AdjRxR, out double[] DiXX, out double[] BVec, out double[] StdvBeta, 
                  out double[] Yhat, out double[] Resid, out double[] Standard,
                  out double[] Student, out double[] Anova_Table)
        {
            double Sigma2;

            // The return value is discarded.
            REG.calc_Weights_Sum(n, wts);
            double[, ] W = get_Weights_Matrix_From_Vector(n, wts);
            double[, ] X = REG.get_Weights_X_Matrix(n, pp, W, X_with_1s);
            double[, ] X_XXInv = REG.get_Inverse_X_X_Transpose_Matrix(n, pp, X);
            // Y_Hat here holds the weighted Y vector, not fitted values. It is the input to the
            // weighted beta solve below.
            double[] Y_Hat = REG.get_Weights_Y_Vector(n, Y, W);

            DiXX = MatVec.get_Vector_From_Matrix_Diagonal(pp, X_XXInv);
            BVec = REG.get_Weighted_Beta_Vector(n, pp, Y_Hat, X, X_XXInv);

            // Fitted values and residuals use the unweighted X_with_1s. Trimmed points therefore
            // still get residuals for reporting.
            Yhat = REG.get_Y_Hat_Vector(n, pp, BVec, X_with_1s);
            Resid = REG.get_Residuals_Vector(n, Y, Yhat);
            Sigma2 = REG.calc_Sigma2(n, pp, Resid, W);

            StdvBeta = REG.get_Stdv_Beta_Vector(n, pp, Sigma2, W, X_with_1s);
            Anova_Table = REG.get_ANOVA_Table(n, pp, Y, Yhat, wts);
            Standard = REG.get_Standardized_Residuals(n, Sigma2, Resid);
            Student = REG.get_Studentized_Residuals(n, Sigma2, Resid, Hat);

            Rsquare = REG.calc_R_Square(Anova_Table[3], Anova_Table[2]);
            AdjRxR = REG.calc_Adjusted_R_Square(n, pp, Anova_Table[3], Anova_Table[2]);
            // Adjusted R-square can come out negative when the fit is poor. It is clamped to zero
            // for reporting.
            if (AdjRxR < 0.0) {
                AdjRxR = 0.0;
            }

        }  /* End of LMS_Final_Regression */

        /*****************************************************************
         * This routine calculates the breakdown values and the resulting
         * median control value (MC) from a vector of residuals (resid)
         * using the FIRST method of estimation.
         *****************************************************************/
        public static void MC_Values_First_Criteria(
                  int n, int p, double[] Resid,
                  out int position, out double MC_Value,
                  out double Breakdown_Value)
        {
             double[] tempVec = new double[n];

             // Integer division gives the lower median position, which is 1-based when used below.
             // For example, n = 11 gives position 5 and the 5th smallest squared residual.
             position = (int)(n/2);
             if (p == 1) {
                  // For p = 1 the breakdown value is (n - position)/n. For other p it is (n -
                  // position - p + 2)/n. For example, n = 11, position 5 and p = 3 give 5/11.
                  Breakdown_Value = ((double)(n - position))/(double)n;
             }
             else {
                  Breakdown_Value = ((double)(n - position-p+2))/(double)n;
             }

             for (int ii = 0; ii < n; ii++) {
                  tempVec[ii] = Resid[ii]*Resid[ii];
             }


             Sort.bobsort(tempVec, 0, n-1);

             // position is 1-based, so position-1 indexes the sorted array. When n < 2, position
             // is 0 and this throws.
             MC_Value = tempVec[position-1];

        } /* End of MC_Values_First_Criteria */

        /*****************************************************************
         * This routine calculates the breakdown values and the resulting
         * median control value (MC) from a vector of residuals (resid)
         * using the SECOND method of estimation.
         *****************************************************************/
        public static void MC_Values_Second_Criteria(
                  int n, int p, double[] Resid,
                  out int position, out double MC_Value,
                  out double Breakdown_Value)
        {
             double[] tempVec = new double[n];

             // (n+1)/2 gives the upper median position. For example, n = 10 gives 5 and n = 11
             // gives 6.
             position = (int)((n+1)/2);
             if (p == 1) {
                  Breakdown_Value = ((double)(n - position))/(double)n;
             }
             else {
                  Breakdown_Value = ((double)(n - position-p+2))/(double)n;
             }


             for (int ii = 0; ii < n; ii++) {
                  tempVec[ii] = Resid[ii]*Resid[ii];
             }


             Sort.bobsort(tempVec, 0, n-1);

             MC_Value = tempVec[position-1];

        } /* End of MC_Values_Second_Criteria */

        /*****************************************************************
         * This routine calculates the breakdown values and the resulting
         * median control value (MC) from a vector of residuals (resid)
         * using the THIRD method of estimation.
         *****************************************************************/
        public static void MC_Values_Third_Criteria(
                  int n, int p, double[] Resid,
                  out int position, out double MC_Value,
                  out double Breakdown_Value)
        {
             double[] tempVec = new double[n];

             // For example, n = 10 and p = 2 give position 6, matching the index used by
             // calc_SAS_H_Order_Statistic.
             position = (int)((n+p+1)/2);
             if (p == 1) {
                  Breakdown_Value = ((double)(n - position))/(double)n;
             }
             else {
                  Breakdown_Value = ((double)(n - position-p+2))/(double)n;
             }


             for (int ii = 0; ii < n; ii++) {
                  tempVec[ii] = Resid[ii]*Resid[ii];
             }


             Sort.bobsort(tempVec, 0, n-1);

             MC_Value = tempVec[position-1];

        } /* End of MC_Values_Third_Criteria */


        /*****************************************************************
         * This routine calculates the breakdown values and the resulting
         * median control value (MC) from a vector of residuals (resid)
         * using the FOURTH method of estimation.
         *****************************************************************/
        public static void MC_Values_Fourth_Criteria(
                  int n, int p, double Percentile, double[] Resid,
                  out int position, out double MC_Value,
                  out double Breakdown_Value)
        {
             double[] tempVec = new double[n];

             // The cast truncates. A product below 1 gives position 0 and the lookup below throws.
             // Unlike calc_Percentile_H_Order_Statistic, this routine does not clamp.
             position = (int) (Percentile * n);
             if (p == 1) {
                  Breakdown_Value = ((double)(n - position))/(double)n;
             }
             else {
                  Breakdown_Value = ((double)(n - position-p+2))/(double)n;
             }


             for (int ii = 0; ii < n; ii++) {
                  tempVec[ii] = Resid[ii]*Resid[ii];
             }


             Sort.bobsort(tempVec, 0, n-1);

             MC_Value = tempVec[position-1];

        } /* End of MC_Values_Fourth_Criteria */

    }
}
