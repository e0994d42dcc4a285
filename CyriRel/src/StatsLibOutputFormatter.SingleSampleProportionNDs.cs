/*
 * Summarizes one column of data that contains non-detects and runs a one-sample proportion test on
 * it against a user action level and hypothesized proportion. Settings are read from a VarValTable
 * keyed by VAR constants, and every printed row goes to an IOutputFormatter. The body method first
 * computes all statistics and test results, then prints a raw-statistics block followed by either
 * a large-sample z-test section or an exact p-value section. The same branch choice drives both
 * phases. A second method prints the option header for a single-sample sign test.
 */
using System;

using System.Drawing;

using ScoutLib;

using CyriRel;

  namespace CyriRel
  {
     public partial class StatsLibOutputFormatter
	  {
     #region PROPORTION

	   /// <summary>
	   /// DataArray and DetectArray run in parallel, one detect flag per value. The method only
	   /// computes and prints, and it returns nothing. If the dataset fails the validity check, it
	   /// prints a warning block and returns before any hypothesis section is printed.
	   /// </summary>
	   public void menuHT_SS_WND_Proportion_Body(double[] DataArray, double[] DetectArray, string ColumnName,
		        CyriRel.IOutputFormatter outputF, VarValTable varValTable)
      {
        // Compute some basic statistics

          bool useFullPrecision = (bool)varValTable[VAR.b_FULL_PRECISION];

	    // Values are unboxed with direct casts, so each entry must already be stored with exactly
	    // this type or the cast throws.
	    double userCC = (double)varValTable[VAR.d_HT_SS_WND_PROP_CC];
	    double userLimit = (double)varValTable[VAR.d_HT_SS_WND_PROP_COMPLIMIT];
        double userProportion = (double)varValTable[VAR.d_HT_SS_WND_PROP_PROPORTION];
        // Form code 0 is printed as H0 "<=" (Form 1), 1 as ">=" (Form 2), and 2 as "="
        // (two-sided). Any other value leaves the test results at their NaN or false defaults.
        int userFormCode = (int)varValTable[VAR.i_HT_SS_WND_PROP_FORM_CODE];

		double tmpMax = Double.NaN;
		double tmpMin = Double.NaN;
		double tmpMinND = Double.NaN;
		double tmpMaxND = Double.NaN;
        double tmpPercntND = Double.NaN;
        double tmpMean = Double.NaN;
		double tmpSD = Double.NaN;
		double tmpMedian = Double.NaN;

		// Alpha is derived from the confidence coefficient, so a coefficient of 0.95 gives conlev
		// 0.05. This value is both the threshold for the p-value and the value printed as "Alpha".
		double conlev = 1.0 - userCC;

		int numSuperExceedences;


		// The NaN defaults stay in place on any path that does not assign them. For example, the
		// small-sample path never computes a test or critical value.
		double tmpPropTestValue = Double.NaN, criticalValue = Double.NaN, pValue = Double.NaN;
		bool isRejectNullHypothesis1 = false, isLargeSampleTest, isValidTest;

		// The raw array is counted first so that the missing-value count and the cleaned arrays
		// can be built from it. nMissingValues and nInvalid come from the same call.
		int nTotal = PStat.calc_Number_Observations(DataArray);
		int nMissingValues = PStat.get_No_Observation_Count(nTotal, DataArray);

		int nInvalid = PStat.get_No_Observation_Count(nTotal, DataArray);
	    // The cleaned value and detect arrays are built from the same inputs so they stay
	    // index-aligned. Every later statistic uses these arrays, not the raw ones.
	    double[] clnData = PStat.get_Scout_Fix_Data_Array(nTotal, DataArray, DetectArray);
		double[] clnDetect = PStat.get_Scout_Fix_Detect_Array(nTotal, DataArray, DetectArray);

	    // n is the size of the cleaned data and serves as the sample size for percentages and for
	    // all test calls.
	    int n = PStat.calc_Number_Observations(clnData);
		// dataArrayX holds the observed values produced from the cleaned data and detect flags.
		// Its length is passed as nTotalDetect, so mean, SD and median describe detected values
		// only.
		double[] dataArrayX = Transform.get_Observed_Data_Array(n, clnData, clnDetect);
		int nTotalDetect = NDStat.get_Detect_Count(n, clnDetect);
		int nND = NDStat.get_Nondetect_Count(n, clnDetect);
        int nDistinct = Calc.Distinct_Count(n, clnData);


		tmpMean = GStat.calc_Mean(nTotalDetect, dataArrayX);
		tmpSD = GStat.calc_Standard_Deviation(nTotalDetect, tmpMean, dataArrayX);
		tmpMedian = GStat.calc_Median(nTotalDetect, dataArrayX);
		// Minimum and maximum are computed separately for non-detects and detects, each over the
		// full cleaned arrays using the detect flags.
		tmpMinND = NDStat.calc_Minimum_Nondetect(n, clnData, clnDetect);
		tmpMaxND = NDStat.calc_Maximum_Nondetect(n, clnData, clnDetect);
		tmpMin = NDStat.calc_Minimum_Detect(n, clnData, clnDetect);
		tmpMax = NDStat.calc_Maximum_Detect(n, clnData, clnDetect);


        // assign this as a double so you do not have to cast it later
        tmpPercntND = 100.0 * nND / n;


        // compute numExceedances
	    numSuperExceedences = HT.calc_Proportion_One_Sample_xCalc_Value(n, userLimit, clnData);
        // This is the value printed as "Sample Proportion of Exceedances". The count above it is
        // what the small-sample p-value functions receive.
        double numProportionTestValue = HT.calc_Proportion_One_Sample_Proportion_Value(n, userLimit, clnData);

        // When this check fails, the Maximum Non-detect row is shown in red and the report stops
        // after a warning, even though test values were already computed below.
        isValidTest = HT.is_Valid_Hypothesis_Test_Dataset(n, userLimit, clnData, clnDetect);

        // The assignment inside the condition stores which test was chosen. The printing phase
        // branches on isLargeSampleTest again, so its output matches the statistic that was
        // actually computed.
        if (isLargeSampleTest = HT.can_Calc_Proportion_One_Sample_Large_Test(n, userProportion))
        {
          if (userFormCode == 0)
          {
            tmpPropTestValue = HT.calc_Proportion_One_Sample_Large_Test_Value(n, userLimit, userProportion, clnData);
            criticalValue = HT.calc_Proportion_One_Sample_Large_Critical_Value_Form1(n, userCC);
            pValue = HT.calc_Proportion_One_Sample_Large_P_Value_Form1(tmpPropTestValue);

            // For Form 1, the flag is true when z falls below the critical value. In the printing
            // phase a true flag means "Do Not Reject H0".
            isRejectNullHypothesis1 = tmpPropTestValue < criticalValue;
          }

          if (userFormCode == 1)
          {
            tmpPropTestValue = HT.calc_Proportion_One_Sample_Large_Test_Value(n, userLimit, userProportion, clnData);
            criticalValue = HT.calc_Proportion_One_Sample_Large_Critical_Value_Form2(n, userCC);
            pValue = HT.calc_Proportion_One_Sample_Large_P_Value_Form2(tmpPropTestValue);

            // For Form 2 the comparison is reversed: the flag is true when z exceeds the critical
            // value.
            isRejectNullHypothesis1 = tmpPropTestValue > criticalValue;
          }

          if (userFormCode == 2)
          {
            tmpPropTestValue = HT.calc_Proportion_One_Sample_Large_Test_Value(n, userLimit, userProportion, clnData);
            criticalValue = HT.calc_Proportion_One_Sample_Large_Critical_Value_2_Sided(n, userCC);
            pValue = HT.calc_Proportion_One_Sample_Large_P_Value_2_Sided(tmpPropTestValue);

            // The sign of z picks which bound is compared. With criticalValue 1.96, z = 1.2 gives
            // true because 1.2 < 1.96, so H0 is not rejected. z = -2.5 gives false because -2.5 is
            // not greater than -1.96, so H0 is rejected.
            if (tmpPropTestValue > 0)
            {
              isRejectNullHypothesis1 = tmpPropTestValue < criticalValue;
            }
            else
            {
              isRejectNullHypothesis1 = tmpPropTestValue > -criticalValue;
            }
          }

        }
        else
        {
          // In the small-sample path only an exact p-value is computed, from n, the exceedance
          // count and the hypothesized proportion.
          if (userFormCode == 0)
          {
           pValue = HT.calc_Proportion_One_Sample_Small_P_Value_Form1(n, numSuperExceedences, userProportion);
          }

          if (userFormCode == 1)
          {
           pValue = HT.calc_Proportion_One_Sample_Small_P_Value_Form2(n, numSuperExceedences, userProportion);
          }

          if (userFormCode == 2)
          {
           pValue = HT.calc_Proportion_One_Sample_Small_P_Value_2_Sided(n, numSuperExceedences, userProportion);
          }

          // Here the flag is true when the p-value exceeds alpha. With alpha 0.05 and p = 0.12 the
          // flag is true, so "Do Not Reject" is printed.
          isRejectNullHypothesis1 = conlev < pValue;
        }


        // These one-element arrays describe a single full-width column. They are mutated in place
        // and reused for every single-column row, so alignment and color changes carry over to
        // later rows until reset.
        object[] args = new object[]{""};
        int[] flags = new int[]{6};
        FontStyle[] font = new FontStyle[]{FontStyle.Bold};
        Color[] color = new Color []{Color.Black};
        char[] alignKey = new char[]{'l'};

        // An empty args entry prints a blank spacer line.
        outputF.PrintLine(args,flags,font,color,alignKey);


        args[0] = ColumnName;
           outputF.PrintLine(args,flags,font,color,alignKey);



        args[0] = "";
           outputF.PrintLine(args,flags,font,color,alignKey);

        // Center alignment set here stays in effect for "Raw Statistics", the spacer at the end of
        // that block and the non-detect warning lines, until a hypothesis section switches back to
        // 'l'.
        alignKey[0] = 'c';
        args[0] = "Single Sample Proportion Test";
           outputF.PrintLine(args,flags,font,color,alignKey);


        args[0] = "";
        outputF.PrintLine(args,flags,font,color,alignKey);

         args[0] = "Raw Statistics";
           outputF.PrintLine(args,flags,font,color,alignKey);


        // Two-column rows put a right-aligned label beside a left-aligned value. Only args2 is
        // replaced per row, while the flag, font, color and alignment arrays are shared.
        Color []color2 = new Color []{Color.Black, Color.Black};
        char []alignKey2 = new char[]{'r', 'l'};
        object[] args2 = new object[] {"Number of Valid Data", SForm.get_String(useFullPrecision, n)};
        int[] flags2 = new int[]{4, 1};
        FontStyle[] font2 = new FontStyle[]{FontStyle.Regular, FontStyle.Regular};

        outputF.PrintLine(args2,flags2,font2,color2,alignKey2);

		// The missing-values row appears only when at least one missing value was counted.
		if (nMissingValues > 0)
        {
       	   args2 = new object[] {"Number of Missing Values", SForm.get_String(useFullPrecision, nMissingValues)};
              outputF.PrintLine(args2,flags2,font2,color2,alignKey2);
		}

        args2 = new object[] {"Number of Distinct Data", SForm.get_String(useFullPrecision, nDistinct)};
              outputF.PrintLine(args2,flags2,font2,color2,alignKey2);

            args2 = new object[] {"Number of Non-Detect Data", SForm.get_String(useFullPrecision, nND)};
              outputF.PrintLine(args2,flags2,font2,color2,alignKey2);

        args2 = new object[] {"Number of Detected Data", SForm.get_String(useFullPrecision, nTotalDetect)};
              outputF.PrintLine(args2,flags2,font2,color2,alignKey2);

        // This value bypasses SForm and always shows two decimals. 100.0 makes the division
        // floating-point, so 1 non-detect out of 3 prints 33.33% rather than a truncated integer.
        args2 = new object[] {"Percent Non-Detects", tmpPercntND.ToString("F2") + @"%"};
              outputF.PrintLine(args2,flags2,font2,color2,alignKey2);

        args2 = new object[] {"Minimum Non-detect", SForm.get_String(useFullPrecision, tmpMinND)};
              outputF.PrintLine(args2,flags2,font2,color2,alignKey2);

        // Both cells of this row turn red when a non-detect value makes the dataset invalid, which
        // points at the cause of the warning printed later.
        if (!isValidTest) color2[0] = color2[1] = Color.Red;
        args2 = new object[] {"Maximum Non-detect", SForm.get_String(useFullPrecision, tmpMaxND)};
              outputF.PrintLine(args2,flags2,font2,color2,alignKey2);
        // Reset to black so the remaining statistic rows and later two-column rows are not colored
        // red.
        color2[0] = color2[1] =  Color.Black;

        args2 = new object[] {"Minimum Detected", SForm.get_String(useFullPrecision, tmpMin)};
              outputF.PrintLine(args2,flags2,font2,color2,alignKey2);

        args2 = new object[] {"Maximum Detected", SForm.get_String(useFullPrecision, tmpMax)};
              outputF.PrintLine(args2,flags2,font2,color2,alignKey2);

        args2 = new object[] {"Mean of Detected Data", SForm.get_String(useFullPrecision, tmpMean)};
              outputF.PrintLine(args2,flags2,font2,color2,alignKey2);

        args2 = new object[] {"Median of Detected Data", SForm.get_String(useFullPrecision, tmpMedian)};
              outputF.PrintLine(args2,flags2,font2,color2,alignKey2);

        args2 = new object[] {"SD of Detected Data", SForm.get_String(useFullPrecision, tmpSD)};
              outputF.PrintLine(args2,flags2,font2,color2,alignKey2);

        args2 = new object[] {"Number of Exceedances", SForm.get_String(useFullPrecision, numSuperExceedences)};
              outputF.PrintLine(args2,flags2,font2,color2,alignKey2);

        args2 = new object[] {"Sample Proportion of Exceedances", SForm.get_String(useFullPrecision, numProportionTestValue)};
              outputF.PrintLine(args2,flags2,font2,color2,alignKey2);



        args[0] = "";
           outputF.PrintLine(args,flags,font,color,alignKey);


	    // On invalid data the three warning lines print in red with centered alignment, and the
	    // method returns. No hypothesis, p-value or conclusion is printed.
	    if (!isValidTest)
		{
          color[0] = Color.Red;
		  args[0] = @"Some Non-Detect Values Exceed";

            outputF.PrintLine(args,flags,font,color,alignKey);

		  args[0] = @"The User Selected Action Level";

           outputF.PrintLine(args,flags,font,color,alignKey);

		  args[0] = @"Unable to do Proportion Test with such parameters";

           outputF.PrintLine(args,flags,font,color,alignKey);

              return;
		}

        // Printing follows the branch chosen during computation. Large samples show z, critical
        // value and p-value, while small samples show only the exact p-value.
        if (isLargeSampleTest)
        {
          if (userFormCode == 0)
          {
            alignKey[0] = 'l';
            // Trim strips any padding that SForm.get_String adds, so the proportion sits directly
            // after the operator text.
            args[0] = @"H0: Site Proportion <= " + SForm.get_String(useFullPrecision, userProportion).Trim() +  @"   (Form 1)";

            outputF.PrintLine(args,flags,font,color,alignKey);


            args[0] = "";

           outputF.PrintLine(args,flags,font,color,alignKey);

            args2 = new object[]{"Large Sample z-Test Value", SForm.get_String(useFullPrecision, tmpPropTestValue)};
              outputF.PrintLine(args2,flags2,font2,color2,alignKey2);

            // The alpha shown in labels is always formatted with full precision off, whatever the
            // user's setting.
            args2 = new object[]{@"Critical Value (" + SForm.get_String(false, conlev).Trim() + @")", SForm.get_String(useFullPrecision, criticalValue)};
              outputF.PrintLine(args2,flags2,font2,color2,alignKey2);

            args2 = new object[]{"P-Value", SForm.get_String(useFullPrecision, pValue)};
              outputF.PrintLine(args2,flags2,font2,color2,alignKey2);

            args[0] = "";

           outputF.PrintLine(args,flags,font,color,alignKey);

            args[0] = @"Conclusion with Alpha = " + SForm.get_String(false, conlev).Trim();

           outputF.PrintLine(args,flags,font,color,alignKey);

            // A true flag prints the "Do Not Reject" wording in blue, and false prints "Reject" in
            // red. The operator in each message mirrors this form's H0 and its alternative.
            if (isRejectNullHypothesis1)
          {
              color[0] = Color.Blue;
              args[0] = @"   Do Not Reject H0, Conclude Site Proportion <= " + SForm.get_String(useFullPrecision, userProportion).Trim();
        }
            else
          {
              color[0] = Color.Red;
              args[0] = @"   Reject H0, Conclude Site Proportion > " + SForm.get_String(useFullPrecision, userProportion).Trim();
          }

            // color[0] keeps the blue or red from the conclusion, so the spacer printed after it
            // also uses that color until it is reassigned.
            outputF.PrintLine(args,flags,font,color,alignKey);



          }

          if (userFormCode == 1)
          {

            alignKey[0] = 'l';
            args[0] = @"H0: Site Proportion >= " + SForm.get_String(useFullPrecision, userProportion).Trim() + @"   (Form 2)";

            outputF.PrintLine(args,flags,font,color,alignKey);


            args[0] = "";

           outputF.PrintLine(args,flags,font,color,alignKey);

            args2 = new object[]{"Large Sample z-Test Value", SForm.get_String(useFullPrecision, tmpPropTestValue)};
              outputF.PrintLine(args2,flags2,font2,color2,alignKey2);

            args2 = new object[]{@"Critical Value (" + SForm.get_String(false, conlev).Trim() + @")", SForm.get_String(useFullPrecision, criticalValue)};
              outputF.PrintLine(args2,flags2,font2,color2,alignKey2);

            args2 = new object[]{"P-Value", SForm.get_String(useFullPrecision, pValue)};
              outputF.PrintLine(args2,flags2,font2,color2,alignKey2);

            args[0] = "";

           outputF.PrintLine(args,flags,font,color,alignKey);

            args[0] = @"Conclusion with Alpha = " + SForm.get_String(false, conlev).Trim();

           outputF.PrintLine(args,flags,font,color,alignKey);

            if (isRejectNullHypothesis1)
          {
              color[0] = Color.Blue;
              args[0] = @"   Do Not Reject H0, Conclude Site Proportion >= " + SForm.get_String(useFullPrecision, userProportion).Trim();
        }
            else
          {
              color[0] = Color.Red;
              args[0] = @"   Reject H0, Conclude Site Proportion < " + SForm.get_String(useFullPrecision, userProportion).Trim();
          }

            outputF.PrintLine(args,flags,font,color,alignKey);


          }




          if (userFormCode == 2)
          {

            alignKey[0] = 'l';
            // The two-sided hypothesis line carries no "(Form n)" suffix, unlike Forms 1 and 2.
            args[0] = @"H0: Site Proportion = " + SForm.get_String(useFullPrecision, userProportion).Trim();

            outputF.PrintLine(args,flags,font,color,alignKey);


            args[0] = "";

           outputF.PrintLine(args,flags,font,color,alignKey);

            args2 = new object[]{"Large Sample z-Test Value", SForm.get_String(useFullPrecision, tmpPropTestValue)};
              outputF.PrintLine(args2,flags2,font2,color2,alignKey2);

            // The label reads "Two Sided Critical Value". The value is the one from the two-sided
            // critical-value call, which the decision compares against in both signs.
            args2 = new object[]{@"Two Sided Critical Value (" + SForm.get_String(false, conlev).Trim() + @")", SForm.get_String(useFullPrecision, criticalValue)};
              outputF.PrintLine(args2,flags2,font2,color2,alignKey2);

            args2 = new object[]{"P-Value", SForm.get_String(useFullPrecision, pValue)};
              outputF.PrintLine(args2,flags2,font2,color2,alignKey2);

            args[0] = "";

           outputF.PrintLine(args,flags,font,color,alignKey);

            args[0] = @"Conclusion with Alpha = " + SForm.get_String(false, conlev).Trim();

           outputF.PrintLine(args,flags,font,color,alignKey);

            if (isRejectNullHypothesis1)
          {
              color[0] = Color.Blue;
              args[0] = @"   Do Not Reject H0, Conclude Site Proportion = " + SForm.get_String(useFullPrecision, userProportion).Trim();
          }
            else
            {
              color[0] = Color.Red;
              args[0] = @"   Reject H0, Conclude Site Proportion <> " + SForm.get_String(useFullPrecision, userProportion).Trim();
          }


            outputF.PrintLine(args,flags,font,color,alignKey);

          }


       args[0] = "";

           outputF.PrintLine(args,flags,font,color,alignKey);

       // All three comparisons are false when pValue is NaN, for example with an unmatched form
       // code. In that case none of the branches runs and the line prints whatever args[0] and
       // color[0] already hold.
       if (pValue > conlev)
	      {
          color[0] = Color.Blue;
          args[0] = @"   P-Value > Alpha (" + SForm.get_String(useFullPrecision, conlev).Trim() + @")";
		  }

       if (pValue < conlev)
	      {
          color[0] = Color.Red;
          args[0] = @"   P-Value < Alpha (" + SForm.get_String(useFullPrecision, conlev).Trim() + @")";
	      }

       // Exact equality with alpha is reported in blue, the same color as the "P-Value > Alpha"
       // case.
       if (pValue == conlev)
	       {
          color[0] = Color.Blue;
          args[0] = @"   P-Value = Alpha (" + SForm.get_String(useFullPrecision, conlev).Trim() + @")";
	       }

           outputF.PrintLine(args,flags,font,color,alignKey);


       args[0] = "";

           outputF.PrintLine(args,flags,font,color,alignKey);

      }
      else
  {

        // This is the small-sample section. It shows the exact p-value in place of z and the
        // critical value, and the decision flag comes from the p-value comparison made earlier.
        if (userFormCode == 0)
        {
          alignKey[0] = 'l';
          args[0] = @"H0: Site Proportion <= " + SForm.get_String(useFullPrecision, userProportion).Trim() +  @"   (Form 1)";

          outputF.PrintLine(args,flags,font,color,alignKey);


          args[0] = "";

           outputF.PrintLine(args,flags,font,color,alignKey);

          // No critical value is printed here because none is computed on the small-sample path,
          // where criticalValue stays NaN.
          args2 = new object[]{"Exact P-Value", SForm.get_String(useFullPrecision, pValue)};
              outputF.PrintLine(args2,flags2,font2,color2,alignKey2);

          args[0] = "";

           outputF.PrintLine(args,flags,font,color,alignKey);

          args[0] = @"Conclusion with Alpha = " + SForm.get_String(false, conlev).Trim();

           outputF.PrintLine(args,flags,font,color,alignKey);

          // The flag was set from conlev < pValue, so blue "Do Not Reject" appears exactly when
          // the exact p-value exceeds alpha.
          if (isRejectNullHypothesis1)
          {
              color[0] = Color.Blue;
              args[0] = @"   Do Not Reject H0, Conclude Site Proportion <= " + SForm.get_String(useFullPrecision, userProportion).Trim();

          }
          else
          {
              color[0] = Color.Red;
              args[0] = @"   Reject H0, Conclude Site Proportion > " + SForm.get_String(useFullPrecision, userProportion).Trim();

          }

            outputF.PrintLine(args,flags,font,color,alignKey);

		}


        if (userFormCode == 1)
        {
          alignKey[0] = 'l';
          args[0] = @"H0: Site Proportion >= " + SForm.get_String(useFullPrecision, userProportion).Trim() +  @"   (Form 2)";

          outputF.PrintLine(args,flags,font,color,alignKey);


          args[0] = "";

           outputF.PrintLine(args,flags,font,color,alignKey);

          args2 = new object[]{"Exact P-Value", SForm.get_String(useFullPrecision, pValue)};
              outputF.PrintLine(args2,flags2,font2,color2,alignKey2);

          args[0] = "";

           outputF.PrintLine(args,flags,font,color,alignKey);

          args[0] = @"Conclusion with Alpha = " + SForm.get_String(false, conlev).Trim();

           outputF.PrintLine(args,flags,font,color,alignKey);

          if (isRejectNullHypothesis1)
          {
              color[0] = Color.Blue;
              args[0] = @"   Do Not Reject H0, Conclude Site Proportion >= " + SForm.get_String(useFullPrecision, userProportion).Trim();

          }
          else
          {
              color[0] = Color.Red;
              args[0] = @"   Reject H0, Conclude Site Proportion < " + SForm.get_String(useFullPrecision, userProportion).Trim();

          }

            outputF.PrintLine(args,flags,font,color,alignKey);

		}


        if (userFormCode == 2)
        {
          alignKey[0] = 'l';
          args[0] = @"H0: Site Proportion = " + SForm.get_String(useFullPrecision, userProportion).Trim();

          outputF.PrintLine(args,flags,font,color,alignKey);


          args[0] = "";

           outputF.PrintLine(args,flags,font,color,alignKey);

          args2 = new object[]{"Exact P-Value", SForm.get_String(useFullPrecision, pValue)};
              outputF.PrintLine(args2,flags2,font2,color2,alignKey2);

          args[0] = "";

           outputF.PrintLine(args,flags,font,color,alignKey);

          args[0] = @"Conclusion with Alpha = " + SForm.get_String(false, conlev).Trim();

           outputF.PrintLine(args,flags,font,color,alignKey);

          if (isRejectNullHypothesis1)
          {
              color[0] = Color.Blue;
              args[0] = @"   Do Not Reject H0, Conclude Site Proportion = " + SForm.get_String(useFullPrecision, userProportion).Trim();

          }
          else
          {
              color[0] = Color.Red;
              args[0] = @"   Reject H0, Conclude Site Proportion <> " + SForm.get_String(useFullPrecision, userProportion).Trim();

          }

            outputF.PrintLine(args,flags,font,color,alignKey);

		}


       // Unlike the large-sample section, no blank line is printed first, so this line follows the
       // conclusion line directly.
       if (pValue > conlev)
	      {
          color[0] = Color.Blue;
          args[0] = @"   P-Value > Alpha (" + SForm.get_String(useFullPrecision, conlev).Trim() + @")";
		  }

       if (pValue < conlev)
	      {
          color[0] = Color.Red;
          args[0] = @"   P-Value < Alpha (" + SForm.get_String(useFullPrecision, conlev).Trim() + @")";
	      }

       if (pValue == conlev)
	       {
          color[0] = Color.Blue;
          args[0] = @"   P-Value = Alpha (" + SForm.get_String(useFullPrecision, conlev).Trim() + @")";
	       }

           outputF.PrintLine(args,flags,font,color,alignKey);


       args[0] = "";

           outputF.PrintLine(args,flags,font,color,alignKey);

		}

    } // menuHT_SS_WND_Proportion_Body

    #endregion

    #region SIGN

    /// <summary>
    /// This method prints only the title and the user-selected options for the sign test. It
    /// computes nothing and reads each setting from varValTable with a direct cast.
    /// </summary>
    public void menuHT_SS_WND_Sign_Header(string fileName, CyriRel.IOutputFormatter outputF, VarValTable varValTable)
       {

        // Print Header -------------------------------------------------

      object[] args = new object[]{"", ""};
      // Each array holds two entries, one per column: a right-aligned label and a left-aligned
      // value. Both args entries are overwritten before every row.
      int[] flags = new int[]{3, 9};
      FontStyle[] font = new FontStyle[]{FontStyle.Bold, FontStyle.Bold};
      FontStyle[] fontF = new FontStyle[]{FontStyle.Regular, FontStyle.Regular};
	  // Only the title row uses the brown color set. All option rows use the black set, with
	  // regular font after the bold heading.
	  Color[] color = new Color[] {Color.Brown, Color.Brown};
	  Color[] colorB = new Color[] {Color.Black, Color.Black};
      char[] alignKeyH = new char[]{'r', 'l'};

      args[0] = "";
	  args[1] = "Single Sample Sign Hypothesis Test for Data Sets with Non-Detects";
	  outputF.PrintLine(args,flags,font,color,alignKeyH);


      args[0] = "User Selected Options";
	  args[1] = "";
      outputF.PrintLine(args,flags,font,colorB,alignKeyH);

 	  args[0] = "From File   ";
	  args[1] = fileName;
      outputF.PrintLine(args,flags,fontF,colorB,alignKeyH);



      args[0] = "Full Precision   ";
      // The boolean setting is shown as ON or OFF instead of a numeric form.
      args[1] = (bool)varValTable[VAR.b_FULL_PRECISION] ? "ON" : "OFF";

      outputF.PrintLine(args,flags,fontF,colorB,alignKeyH);

      double tmpCC = (double)varValTable[VAR.d_HT_SS_WND_SIGN_CC];
	  // The formatted coefficient gets a "%" suffix. TrimStart removes leading spaces so the value
	  // starts flush against the left-aligned column.
	  string ccperc = SForm.get_Confidence_Coefficient_String(tmpCC) +  @"%";
	  args[0] = "Confidence Coefficient   ";
      args[1] = ccperc.TrimStart(' ');
      outputF.PrintLine(args,flags,fontF,colorB,alignKeyH);

      double diff = (double)varValTable[VAR.d_HT_SS_WND_SIGN_SUBDIFF];
	  args[0] = "Substantial Difference   ";
	  // Difference and action level are fixed at three decimals, so 2.5 prints as "2.500".
	  args[1] = diff.ToString(@"F3");
      outputF.PrintLine(args,flags,fontF,colorB,alignKeyH);


      double limit = (double)varValTable[VAR.d_HT_SS_WND_SIGN_COMPLIMIT];
      args[0] = "Action Level   ";
	  args[1] = limit.ToString(@"F3");
      outputF.PrintLine(args,flags,fontF,colorB,alignKeyH);

      int formCode = (int)varValTable[VAR.i_HT_SS_WND_SIGN_FORM_CODE];
      args[0] = "Selected Null Hypothesis   ";
      // Four form codes are recognised here (0 to 3), one more than in the proportion test. Codes
      // 2 and 3 describe the limit together with the substantial difference, and the two-sided
      // case.
      if (formCode == 0)
      {
        args[1] = "Median Less Than or Equal to Action Level (Form 1)";
      }
      else if (formCode == 1)
      {
        args[1] = "Median Greater Than or Equal to Action Level (Form 2)";
      }
      else if (formCode == 2)
      {
        args[1] = "Median Greater Than or Equal to Action/Complaince Limit + Substantial Difference, S (Form 2)";
      }
      else if (formCode == 3)
      {
        args[1] = "Median Equal to Action/Complaince Limit (Two Sided Alternative)";
      }

      // For a code outside 0 to 3 no branch sets args[1]. The row then repeats the previously
      // printed action-level value as the hypothesis text.
      outputF.PrintLine(args,flags,fontF,colorB,alignKeyH);

      // The alternative hypotheses follow the same code order as the null hypotheses above, so
      // each code's pair of lines is consistent.
      args[0] = "Alternative Hypothesis   ";
      if (formCode == 0)
      {
        args[1] = "Median Greater Than the Action Level";
      }
      else if (formCode == 1)
      {
        args[1] = "Median Less Than the Action Level";
      }
      else if (formCode == 2)
      {
        args[1] = "Median Less Than the Action/Complaince Limit + Substantial Difference, S";
      }
      else if (formCode == 3)
      {
        args[1] = "Median Not Equal to Action/Complaince Limit";
      }

      outputF.PrintLine(args,flags,fontF,colorB,alignKeyH);

	}

  	#endregion SIGN

	}  // class

}  //namespace
