/*
 * Builds summary-statistics and percentile tables, for raw data and for log-transformed data, and
 * writes them through an IOutputFormatter. Each table has a header method and a body method. The
 * header method writes headings, a bold title and a 12-cell row of column labels. The body method
 * writes one 12-cell row of values for a single named column. Every body method passes its input
 * through PStat.get_Scout_Fix_Data_Array, counts the array that comes back, computes values from
 * it with GStat, and formats each number with SForm.get_String using the full-precision setting
 * from the VarValTable. Each header and its body use the same 12-entry int array, so labels and
 * values line up by index.
 */
using System.Windows.Forms;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread;
using System.Drawing;
using ScoutLib;

namespace CyriRel
{
	public partial class StatsLibOutputFormatter
	{
        private Validation validate = new Validation();
        #region Constructor - - - - - - - - - - - - - - - - - - - - - - - - -

		public StatsLibOutputFormatter ()
		{ }

		#endregion   Constructor

		#region Raw Full Statistics - - - - - - - - - - - - - - - - - - - - -

		/// <summary>
		/// Writes the opening block of the raw summary-statistics output in this order: a "From
		/// File" heading, a blank heading, a bold title, a blank sub-heading and the 12 column
		/// labels.
		/// </summary>
		public void menuSS_FULL_Raw_Statistics_Header (
			int         count,  // count up # of file opened up
			string      fileName ,
			IOutputFormatter   outputF )
		{
			// The title is a single cell, so each parallel array passed with it (value, int,
			// style, color, char) has exactly one entry.
			object[] seventies   = new object[1];
			int     [] ssss      = {                12        };
			FontStyle[] blankB   = { FontStyle.Bold            };
			Color     [] black   = { Color.Black               };
			char    [] TTTT      = {'c'                        };
			// The label row has 12 cells. The int array gives the first cell 2 and every other
			// cell 1, and the body row uses the same array, so a label added or removed here must
			// also be added or removed in the body method and in every parallel array.
			object [] sixties    = new object[12];
			int    [] pppp       = {2,1,1,1,1,1,1,1,1,1,1,1    };
			FontStyle[] Bold     = { FontStyle.Bold,    FontStyle.Bold,
							         FontStyle.Bold,    FontStyle.Bold,
							         FontStyle.Bold,    FontStyle.Bold,
							         FontStyle.Bold,    FontStyle.Bold,
							         FontStyle.Bold,    FontStyle.Bold,
							         FontStyle.Bold,    FontStyle.Bold };
			Color  [] colors     = { Color.Black, Color.Black, Color.Black, 
							         Color.Black, Color.Black, Color.Black,
							         Color.Black, Color.Black, Color.Black,	
							         Color.Black, Color.Black, Color.Black,
							         Color.Black, Color.Black                };
			char   [] ccc        = {'c',          'c',         'c', 
							        'c',          'c',         'c',
							        'c',          'c',         'c',	
                                    'c',          'c',         'c'        };
			// Plain string concatenation, so a null fileName gives just "From File: ".
			string fileN         = "From File: " + fileName;

			//add 'From File' xxxx.dat 
			outputF.PrintHeading (fileN ,13, Color.Brown);  //File Name 

			//add in a blank line
			outputF.PrintHeading (""    ,13, Color.Brown);  

			//print 'Summary Statistics for Raw Full Data Sets' - - - - - - - - - - - - 	       
			if (count  > 1)
				seventies[0] = "Summary Statistics for Raw Full Data Sets";
			else
				seventies[0] = "Summary Statistics for Raw Full Dataset";
	        
			// The title chosen above depends only on count. A count of 2 or more gives the plural
			// "Data Sets" wording; 1, 0 or a negative count gives the singular "Dataset".
			outputF.PrintLine (seventies , ssss, blankB, black, TTTT  );

			outputF.PrintSubHeading (""  ,13, Color.Brown);  //add in a blank line

				//print header
			sixties[0]  = "Variable";
			// Labels 1 to 11 are in the same order the body fills wwww[1] to wwww[11]: count,
			// minimum, maximum, mean, median, variance, SD, MAD, skewness, kurtosis and CV.
			sixties[1]  = "NumObs";
			sixties[2]  = "Minimum";
			sixties[3]  = "Maximum";
			sixties[4]  = "Mean";
			sixties[5]  = "Median";
			sixties[6]  = "Variance";
			sixties[7]  = "SD";
			sixties[8]  = "MAD/0.675";
			sixties[9]  = "Skewness";
			sixties[10] = "Kurtosis";
			sixties[11] = "CV";

            // Header rows use the five-argument PrintLine with per-cell styles and colors. Body
            // rows use the three-argument form, which takes only the int and char arrays.
            outputF.PrintLine (sixties, pppp, Bold, colors , ccc );


		} // menuSS_FULL_Raw_Statistics_Header

		//------------------------------------------------------------------------

		public void menuSS_FULL_Raw_Percentile_Header (
			int         count,  // count up # of file opened up
			string      fileName ,
			IOutputFormatter   outputF )
		{
			// Same label-block layout as the statistics header, but it opens with a blank
			// sub-heading instead of the "From File" headings.
			object[] seventies   = new object[1];
			int    [] ssss       = {              12        };
			FontStyle[] blankB   = { FontStyle.Bold           };
			Color     [] black   = { Color.Black              };
			char    [] TTTT      = {'c'                       };
			object [] sixties    = new object[12];
			int    [] pppp       = {2,1,1,1,1,1,1,1,1,1,1,1   };
			FontStyle[] Bold     = { FontStyle.Bold,    FontStyle.Bold,
							         FontStyle.Bold,    FontStyle.Bold,
							         FontStyle.Bold,    FontStyle.Bold,
							         FontStyle.Bold,    FontStyle.Bold,
							         FontStyle.Bold,    FontStyle.Bold,
							         FontStyle.Bold,    FontStyle.Bold };
			Color  [] colors     = { Color.Black, Color.Black, Color.Black, 
							         Color.Black, Color.Black, Color.Black,
							         Color.Black, Color.Black, Color.Black,	
							         Color.Black, Color.Black, Color.Black,
							         Color.Black, Color.Black                };
			char   [] ccc        = {'c',          'c',         'c', 
							        'c',          'c',         'c',
							        'c',          'c',         'c',	
							        'c',          'c',         'c'        };
			
			outputF.PrintSubHeading (""  ,13, Color.Brown);  //add in a blank line

			// Same count rule as the statistics title: 2 or more gives the plural wording.
			if (count  > 1)
				seventies[0] = "Percentiles for Raw Full Data Sets";
			else
				seventies[0] = "Percentiles for Raw Full Dataset";

			outputF.PrintLine (seventies , ssss, blankB, black, TTTT );
	        
			outputF.PrintSubHeading (""  ,13, Color.Brown);  //add in a blank line

			//print out percentiles - - - - - - - - - - - - - - - - - - - - - - - 
				//print header
            sixties[0] = "Variable";
            sixties[1] = "NumObs";
            // Labels 2 to 11 follow the ten fractions the body passes to calc_Percentile, 0.05
            // through 0.99, in the same order.
            sixties[2] = "5%ile";
            sixties[3] = "10%ile";
            sixties[4] = "20%ile";
            sixties[5] = "25%ile(Q1)";
            sixties[6] = "50%ile(Q2)";
            sixties[7] = "75%ile(Q3)";
            sixties[8] = "80%ile";
            sixties[9] = "90%ile";
            sixties[10] = "95%ile";
            sixties[11] = "99%ile";

            outputF.PrintLine (sixties, pppp, Bold , colors , ccc );

		} // menuSS_FULL_Raw_Percentile_Header

		//------------------------------------------------------------------------

		public void menuSS_FULL_Raw_Statistics_Body (
			double[]        dataArray,    // dataArray to analyze
			string          columnName,   // name of column being used in the analyzing
			IOutputFormatter       outputF,      // interface to output form

			VarValTable     varValTable
			)
		{
			int 
				nX = 0 , 
				n  = 0 , 
				nn = 0;

			// One flag sets the number format of every formatted cell in the row, the NumObs cell
			// included.
			bool
				flag = (bool) varValTable [VAR.b_FULL_PRECISION];

			double []
				xSorted;

			double
				minA      = 0 , maxA      = 0 ,
				meanA     = 0 , medianA   = 0 ,
				varianceA = 0 , 
				sdA       = 0 ,
				madA      = 0 , 
				skewA     = 0 ,
				kurtA     = 0 ,
				cvA       = 0;

			// The count is taken twice. nX counts the raw input and is passed to
			// get_Scout_Fix_Data_Array; n then counts the array it returns. Every later call uses
			// n with that returned array and never with dataArray itself.
			nX        = PStat.calc_Number_Observations (dataArray)      ;
			xSorted   = PStat.get_Scout_Fix_Data_Array (nX , dataArray) ;
			nn = n    = PStat.calc_Number_Observations (xSorted)        ;

			minA      = GStat.calc_Minimum  (n, xSorted);
			maxA      = GStat.calc_Maximum  (n, xSorted);
			meanA     = GStat.calc_Mean     (n, xSorted);
			medianA   = GStat.calc_Median   (n, xSorted);
			// These steps must stay in this order. Variance needs meanA, the SD is derived from
			// the variance, and the calls below need either meanA or sdA.
			varianceA = GStat.calc_Variance (n, meanA, xSorted);
			sdA       = GStat.calc_Standard_Deviation (varianceA);
			// MAD needs medianA, so it must run after the median. Its cell sits under the
			// "MAD/0.675" label.
			madA      = GStat.calc_MAD_6745 (n , medianA , xSorted);

			// When the skewness NA test flags this n and sdA, the value is set to NaN instead of
			// being computed, and that NaN is still formatted into its cell.
			skewA     = ( Test.get_Skewness_NA_Flag(n , sdA) == true ) ?
						 double.NaN :
                         GStat.calc_Skewness (n, meanA, sdA , xSorted);

			// Same NA rule as skewness, using the kurtosis test.
			kurtA     = ( Test.get_Kurtosis_NA_Flag (n , sdA) == true ) ?
						 double.NaN :
						 GStat.calc_Kurtosis (n, meanA, sdA , xSorted)  ;

			// CV has no NA test; it is always computed from meanA and sdA.
			cvA       = GStat.calc_Coefficient_of_Variation (meanA , sdA);

			//print summary results (1 column)
			object [] wwww = new object [12];

			// Same int array as the header's label row, so each value sits under its label. The
			// char array gives the name cell 'r' and all 11 numeric cells 'l'.
			int    [] pppp = {2,1,1,1,1,1,1,1,1,1,1,1};
			char   [] ddd  = {
                             'r','l','l','l','l','l','l','l','l','l','l','l'
			                 };

			wwww[0]  = columnName;   
			// The count is cast to double so it goes through the same formatter and flag as the
			// statistics.
			wwww[1]  = SForm.get_String (flag , (double) n);		//NumObs 

			wwww[2]  = SForm.get_String (flag , minA);				//minimum
			
			wwww[3]  = SForm.get_String (flag , maxA);				//maximum

			wwww[4]  = SForm.get_String (flag , meanA);				//mean	

			wwww[5]  = SForm.get_String (flag , medianA);				//median
			
			wwww[6]  = SForm.get_String (flag , varianceA);			//variance

			wwww[7]  = SForm.get_String (flag , sdA);					//sds	
			
			wwww[8]  = SForm.get_String (flag , madA);					//mads 

			wwww[9]  = SForm.get_String (flag , skewA);				//Skewness

			wwww[10] = SForm.get_String (flag , kurtA);				//Kurtosis

			wwww[11] = SForm.get_String (flag , cvA);				//CV

			// Three-argument overload: this row passes no style or color arrays.
			outputF.PrintLine (wwww , pppp  , ddd ) ;

		} // menuSS_FULL_Raw_Statistics_Body

		//------------------------------------------------------------------------

		public void menuSS_FULL_Raw_Percentile_Body (
			double[]        dataArray,    // dataArray to analyze
			string          columnName,   // name of column being used in the analyzing
			IOutputFormatter       outputF,      // interface to output form

			VarValTable     varValTable
            )
		{
			int 
				n  = 0 , 
				nX = 0 , 
				nn = 0;

			bool
				flag = (bool) varValTable [VAR.b_FULL_PRECISION];

			double []
				xSorted;

			double 
				p05 = 0 , p10 = 0 , p20 = 0 ,
				p25 = 0 , p50 = 0 , p75 = 0 ,
				p80 = 0 , p90 = 0 , p95 = 0 , 
				p99 = 0;

			// Same preparation as the statistics body: count the input, pass it through
			// get_Scout_Fix_Data_Array, then count the result. The percentiles and NumObs use that
			// second count.
			nX      = PStat.calc_Number_Observations(dataArray);
			xSorted = PStat.get_Scout_Fix_Data_Array(nX , dataArray);
			nn = n  = PStat.calc_Number_Observations(xSorted);

			// Every call gets the same n and array, with one fraction from 0.05 to 0.99. Adding a
			// percentile means adding a call here, a label in the header, a wwww slot, and an
			// entry in each int and char array.
			p05 = GStat.calc_Percentile ( n, 0.05 , xSorted );
			p10 = GStat.calc_Percentile ( n, 0.10 , xSorted );
			p20 = GStat.calc_Percentile ( n, 0.20 , xSorted );
			p25 = GStat.calc_Percentile ( n, 0.25 , xSorted );
			p50 = GStat.calc_Percentile ( n, 0.50 , xSorted );
			p75 = GStat.calc_Percentile ( n, 0.75 , xSorted );
			p80 = GStat.calc_Percentile ( n, 0.80 , xSorted );
			p90 = GStat.calc_Percentile ( n, 0.90 , xSorted );
			p95 = GStat.calc_Percentile ( n, 0.95 , xSorted );
			p99 = GStat.calc_Percentile ( n, 0.99 , xSorted );

			//print percentile results (1 column) 
			object[] wwww  = new object[12];

			int    [] pppp = { 2, 1, 1, 1, 1, 1, 1, 1, 1, 1,1,1 };

			char   [] ddd  = {
                             'r','l','l','l','l','l','l','l','l','l','l','l'
			                 };

			wwww   [0]  = columnName;   
			// nn and n hold the same value here because both are set by the same assignment.
			wwww   [1]  = SForm.get_String (flag , (double) nn ); //NumObs 
			wwww   [2]  = SForm.get_String (flag , p05);
			wwww   [3]  = SForm.get_String (flag , p10);
			wwww   [4]  = SForm.get_String (flag , p20);
			wwww   [5]  = SForm.get_String (flag , p25);
			wwww   [6]  = SForm.get_String (flag , p50);
			wwww   [7]  = SForm.get_String (flag , p75);
			wwww   [8]  = SForm.get_String (flag , p80);
			wwww   [9]  = SForm.get_String (flag , p90);
			wwww   [10] = SForm.get_String (flag , p95);
			wwww   [11] = SForm.get_String (flag , p99);

			outputF.PrintLine (wwww , pppp , ddd ) ;  

		} // menuSS_FULL_Raw_Percentile_Body

		#endregion   Raw Full Statistics - - - - - - - - - - - - - - - - - -

		#region Log-Transformed Full Statistics - - - - - - - - - - - - - - -

		/// <summary>
		/// Writes the same heading sequence and 12 labels as the raw statistics header, with
		/// log-transformed wording. Its single-cell title int array holds 13 instead of 12.
		/// </summary>
		public void menuSS_FULL_Log_Transformed_Header (
			int         count,  // count up # of file opened up
			string      fileName ,
			IOutputFormatter   outputF )
		{
			object[] seventies   = new object[1];
			int    [] ssss       = {                13        };
			FontStyle[] blankB   = {  FontStyle.Bold          };
			Color     [] black   = {  Color.Black             };
			char    [] TTTT      = {'c'                       };
			object [] sixties    = new object[12];
			int    [] pppp       = {2,1,1,1,1,1,1,1,1,1,1,1   };
			FontStyle[] Bold     = { FontStyle.Bold,    FontStyle.Bold,
							         FontStyle.Bold,    FontStyle.Bold,
							         FontStyle.Bold,    FontStyle.Bold,
							         FontStyle.Bold,    FontStyle.Bold,
							         FontStyle.Bold,    FontStyle.Bold,
							         FontStyle.Bold,    FontStyle.Bold };
			Color  [] colors     = { Color.Black, Color.Black, Color.Black, 
							         Color.Black, Color.Black, Color.Black,
							         Color.Black, Color.Black, Color.Black,	
							         Color.Black, Color.Black, Color.Black,
							         Color.Black, Color.Black                };
			char   [] ccc        = {'c',          'c',         'c', 
							        'c',          'c',         'c',
							        'c',          'c',         'c',	
                                    'c',          'c',         'c'       };
			// The file name is concatenated as given, the same as in the raw header.
			string fileN         = "From File: " + fileName;

			//add 'From File' xxxx.dat 
			outputF.PrintHeading (fileN ,13, Color.Brown);  //File Name 

			//add in a blank line
			outputF.PrintHeading (""    ,13, Color.Brown);  

			//print 'Summary Statistics for Log-Transformed Full Data Sets' - - - - - - - 	       
			if (count  > 1)
				seventies[0] = "Summary Statistics for Log-Transformed Full Data Sets";
			else
				seventies[0] = "Summary Statistics for Log-Transformed Full Dataset";
	        
			// Title chosen by the same count rule: 2 or more gives "Data Sets".
			outputF.PrintLine (seventies , ssss, blankB, black, TTTT );

			outputF.PrintSubHeading (""  ,13, Color.Brown);  //add in a blank line

				//print header
			sixties[0]  = "Variable";
			sixties[1]  = "NumObs";
			sixties[2]  = "Minimum";
			sixties[3]  = "Maximum";
			sixties[4]  = "Mean";
			sixties[5]  = "Median";
			sixties[6]  = "Variance";
			sixties[7]  = "SD";
			sixties[8]  = "MAD/0.675";
			sixties[9]  = "Skewness";
			sixties[10] = "Kurtosis";
            sixties[11] = "CV";

            // The labels match the order in which the log body fills its 12-cell row.
            outputF.PrintLine (sixties, pppp, Bold, colors , ccc ); //12

		} // menuSS_FULL_Log_Transformed_Header
        
		//------------------------------------------------------------------------

		public void menuSS_FULL_Log_Transformed_Percentile_Header (
			int         count,  // count up # of file opened up
			string      fileName ,
			IOutputFormatter   outputF )
		{
			// Label block for the log-transformed percentile table. It has the same layout as the
			// raw percentile header and also opens with a blank sub-heading.
			object[] seventies   = new object[1];
			int    [] ssss       = {                12        };
			FontStyle[] blankB   = { FontStyle.Bold           };
			Color     [] black   = { Color.Black              };
			char    [] TTTT      = {'c'                       };
			object [] sixties    = new object[12];
			int    [] pppp       = {2,1,1,1,1,1,1,1,1,1,1,1   };
			FontStyle[] Bold     = { FontStyle.Bold,    FontStyle.Bold,
							         FontStyle.Bold,    FontStyle.Bold,
							         FontStyle.Bold,    FontStyle.Bold,
							         FontStyle.Bold,    FontStyle.Bold,
							         FontStyle.Bold,    FontStyle.Bold,
							         FontStyle.Bold,    FontStyle.Bold };
			Color  [] colors     = { Color.Black, Color.Black, Color.Black, 
							         Color.Black, Color.Black, Color.Black,
							         Color.Black, Color.Black, Color.Black,	
							         Color.Black, Color.Black, Color.Black,
							         Color.Black, Color.Black                };
			char   [] ccc        = {'c',          'c',         'c', 
							        'c',          'c',         'c',
							        'c',          'c',         'c',	
							        'c',          'c',         'c'        };
			
			outputF.PrintSubHeading (""  ,13, Color.Brown);  //add in a blank line

			// Plural wording only when count is 2 or more.
			if (count  > 1)
				seventies[0] = "Percentiles for Log-Transformed Full Data Sets";
			else
				seventies[0] = "Percentiles for Log-Transformed Full Dataset";

			outputF.PrintLine (seventies , ssss, blankB, black, TTTT );
	        
			outputF.PrintSubHeading (""  ,13, Color.Brown);  //add in a blank line

			//print out percentiles - - - - - - - - - - - - - - - - - - - - - - - 
				//print header
            sixties[0] = "Variable";
            sixties[1] = "NumObs";
            sixties[2] = "5%ile";
            sixties[3] = "10%ile";
            sixties[4] = "20%ile";
            sixties[5] = "25%ile(Q1)";
            sixties[6] = "50%ile(Q2)";
            sixties[7] = "75%ile(Q3)";
            sixties[8] = "80%ile";
            sixties[9] = "90%ile";
            sixties[10] = "95%ile";
            sixties[11] = "99%ile";

            // Labels follow the fractions 0.05 to 0.99 used on the log-transformed array in the
            // body method.
            outputF.PrintLine (sixties, pppp, Bold , colors , ccc );

		} // menuSS_FULL_Log_Transformed_Percentile_Header

		//------------------------------------------------------------------------

		public void menuSS_FULL_Log_Transformed_Body (
			double[]        dataArray,    // dataArray to analyze
			string          columnName,   // name of column being used in the analyzing
			IOutputFormatter       outputF,      // interface to output form
			VarValTable     varValTable
			)
		{
			int 
				nX = 0 , 
				n  = 0 , 
				nn = 0;

			// logFlag is assigned inside the if condition below and read again when the row is
			// printed. The choice of computed values and the choice of row layout therefore always
			// come from the same test.
			bool
				logFlag,
				flag = (bool) varValTable [VAR.b_FULL_PRECISION];

			// min0 stays NaN unless the data fails the log test. Only that branch sets it and
			// prints it.
			double 
				min0  = double.NaN;

			double []
				xLogged;

			double []
				xSorted;

			double
				minA  = 0 ,
				maxA  = 0 ,
				meanA = 0 ,
				medianA = 0 ,
				varianceA  = 0 , 
				sdA = 0 ,
				madA  = 0 , 
				skewA  = 0 ,
				kurtA  = 0,
                cvA = 0;

			nX        = PStat.calc_Number_Observations (dataArray)         ;
			xSorted   = PStat.get_Scout_Fix_Data_Array (nX , dataArray)    ;
			nn = n    = PStat.calc_Number_Observations (xSorted   )        ;
			// nn is assigned from the same call twice, so it always equals n.
			nn        = PStat.calc_Number_Observations (xSorted   )        ;

			//try log transforming data
			if (logFlag = Test.is_Log_Transformable (n, xSorted))
			{
				// From here on, every statistic comes from xLogged, so minimum, maximum, mean,
				// median and the rest are on the log scale, not in the original units.
				xLogged   =  Transform.get_Log_Transformed_Array (n, xSorted);

				minA      = GStat.calc_Minimum   (n, xLogged);
				maxA      = GStat.calc_Maximum   (n, xLogged);
				meanA     = GStat.calc_Mean      (n, xLogged);
				medianA   = GStat.calc_Median    (n, xLogged);
				// The same ordering rule as the raw body holds: variance needs meanA, and sdA is
				// derived from the variance.
				varianceA = GStat.calc_Variance  (n, meanA , xLogged);
				sdA       = GStat.calc_Standard_Deviation (varianceA);

				madA      = GStat.calc_MAD_6745 (n , medianA  , xLogged);

				// The NA tests take the n and sdA of the logged data. A flagged result becomes NaN
				// and is still formatted.
				skewA     = ( Test.get_Skewness_NA_Flag(n , sdA) == true ) ?
							double.NaN :
  							GStat.calc_Skewness (n, meanA , sdA , xLogged);

				kurtA     = ( Test.get_Kurtosis_NA_Flag (n , sdA) == true ) ?
							double.NaN :
							GStat.calc_Kurtosis (n, meanA , sdA , xLogged);

				cvA       = GStat.calc_Coefficient_of_Variation (meanA, sdA);
			}
			else
			{ //find min 
				// Data that fails the test keeps only its untransformed minimum, which the message
				// row uses to explain why no statistics are shown.
				min0  = GStat.calc_Minimum (n, xSorted);

				// Chained assignment sets all ten statistics to NaN. The not-transformable row
				// printed below shows none of them.
				minA      = 
				maxA      = 
				meanA     = 
				medianA   = 
				varianceA = 
				sdA       = 
				madA      = 
				skewA     = 
				kurtA     = 
				cvA       = double.NaN;
			}
            // Declared without values because each branch of the next if builds arrays of a
            // different length.
            object[] wwww;
            int[] pppp;
            char[] ddd;

			//print summary results (1 column)
			if (logFlag == true)
			{
				// Transformable case: a 12-cell row built the same way as the raw statistics row,
				// under the same labels.
				wwww  = new object[12];

				pppp  = new int []  {2,1,1,1,1,1,1,1,1,1,1,1};
   		        ddd   = new char [] { 
                                          'r','l','l','l','l','l','l','l','l','l','l','l'
                                    };
				wwww[0]  = columnName;   
				wwww[1]  = SForm.get_String (flag , (double) n);		//NumObs 
				wwww[2]  = SForm.get_String (flag , minA);				//minimum
                            
				wwww[3]  = SForm.get_String (flag , maxA);				//maximum

				wwww[4]  = SForm.get_String (flag , meanA);;				//mean
                               
				wwww[5]  = SForm.get_String (flag , medianA);				//median
				wwww[6]  = SForm.get_String (flag , varianceA);			//variance
				wwww[7]  = SForm.get_String (flag , sdA);					//sds	
				wwww[8]  = SForm.get_String (flag , madA);					//mads 

				wwww[9]  = SForm.get_String (flag , skewA);				//Skewness

				wwww[10] = SForm.get_String (flag , kurtA);				//Kurtosis 

				wwww[11] = SForm.get_String(flag, cvA);

				outputF.PrintLine (wwww , pppp  , ddd ) ;   
			} //done with YES ! log transform
			else
			{ //does not log transform 
				// Not-transformable case: 4 cells (name, count, minimum, message) replace the 12
				// statistic cells. The int entries 2+1+3+7 add up to 13, the same total as 2 plus
				// eleven 1s in the 12-cell rows.
				wwww  = new object [4];
				pppp  = new int []  { 2, 1, 3, 7};
				ddd   = new char [] {'r','l','c','c',};
				// Only the message cell is bold and red; the name, count and minimum cells stay
				// regular black.
				FontStyle[] Bold = { 
                                     FontStyle.Regular    , FontStyle.Regular    ,
									 FontStyle.Regular    , FontStyle.Bold       
                                   };

				Color[] colors   = {
                                     Color.Black          , Color.Black          ,
									 Color.Black          , Color.Red           
                                   };
				

				wwww[0]  = columnName;
				wwww[1]  = SForm.get_String (flag , (double) nn);
				// The minimum is formatted with the same precision flag as the other numbers and
				// shares one cell with its label text.
				wwww[2]  = "Minimum Data Value = " + SForm.get_String (flag , min0);

				// A negative minimum selects the "< Zero" message. Any other value, including
				// zero, a positive value or NaN, selects the "= Zero" message. For example, min0 =
				// -3.2 gives "< Zero" and min0 = 0 gives "= Zero".
				if (min0 < 0)
					wwww[3]  = "Dataset contains values < Zero (0.0) - Can't Log Transform!";
				else
					wwww[3]  = "Dataset contains values = Zero (0.0) - Can't Log Transform!";

				// Five-argument overload, because this row needs its own style and color arrays.
				outputF.PrintLine (wwww , pppp , Bold, colors , ddd);

			} //done with not log transformed - bad min.

		}  //menuSS_FULL_Log_Transformed_Body
       
		//------------------------------------------------------------------------

		public void menuSS_FULL_Log_Transformed_Percentile_Body (
			double[]        dataArray,    // dataArray to analyze
			string          columnName,   // name of column being used in the analyzing
			IOutputFormatter       outputF,      // interface to output form

			VarValTable     varValTable
			)
		{
			int 
				nX = 0 , 
				n  = 0 , 
				nn = 0;

			// logFlag is set in the if condition below and read again to pick the row layout.
			bool
				flag = (bool) varValTable [VAR.b_FULL_PRECISION],
				logFlag ;

			double 
				min0 = double.NaN;

			double []
				xLogged;

			double []
				xSorted;

			double 
				p05 = 0,
				p10 = 0,
				p20 = 0,
				p25 = 0,
				p50 = 0,
				p75 = 0,
				p80 = 0,
				p90 = 0,
				p95 = 0,
				p99 = 0;

			nX = PStat.calc_Number_Observations (dataArray);
			xSorted   = PStat.get_Scout_Fix_Data_Array (nX , dataArray);
			nn = n    = PStat.calc_Number_Observations (xSorted   );
			// As in the log statistics body, nn and n come from the same count of the returned
			// array.
			nn        = PStat.calc_Number_Observations (xSorted   );

			//try log transforming data
			if (logFlag = Test.is_Log_Transformable (n, xSorted) )
			{
				// Every percentile below is taken from the logged values, so results are on the
				// log scale.
				xLogged = Transform.get_Log_Transformed_Array (n, xSorted);

				p05     = GStat.calc_Percentile ( n, 0.05  , xLogged );
				p10     = GStat.calc_Percentile ( n, 0.10  , xLogged );
				p20     = GStat.calc_Percentile ( n, 0.20  , xLogged );
				p25     = GStat.calc_Percentile ( n, 0.25  , xLogged );
				p50     = GStat.calc_Percentile ( n, 0.50  , xLogged );
				p75     = GStat.calc_Percentile ( n, 0.75  , xLogged );
				p80     = GStat.calc_Percentile ( n, 0.80  , xLogged );
				p90     = GStat.calc_Percentile ( n, 0.90  , xLogged );
				p95     = GStat.calc_Percentile ( n, 0.95  , xLogged );
				p99     = GStat.calc_Percentile ( n, 0.99  , xLogged );
			}
			else //find min 
			{
				// Failing data keeps its untransformed minimum for the message row, and all ten
				// percentiles become NaN.
				min0    = GStat.calc_Minimum (n, xSorted);
		
				p05     = double.NaN;
				p10     = double.NaN;
				p20     = double.NaN;
				p25     = double.NaN;
				p50     = double.NaN;
				p75     = double.NaN;
				p80     = double.NaN;
				p90     = double.NaN;
				p95     = double.NaN;
				p99     = double.NaN;
			}

			//print percentile results (1 column)
			if (logFlag == true)
			{
                // Same 12-cell int and char arrays as the log percentile header's label row, so
                // each value lines up with its label.
                object[] wwww = new object[12];
                int[] pppp = { 2, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
                char[] ddd = {
                             'r','l','l','l','l','l','l','l','l','l','l','l'
			                 };

				wwww[0]  = columnName; 
				// NumObs is the count of the array returned by get_Scout_Fix_Data_Array, not the
				// count of the logged array, though both are used with the same n.
				wwww[1]  = SForm.get_String (flag , (double) nn); 
				wwww[2]  = SForm.get_String (flag , p05);
				wwww[3]  = SForm.get_String (flag , p10);
				wwww[4]  = SForm.get_String (flag , p20);
				wwww[5]  = SForm.get_String (flag , p25);
				wwww[6]  = SForm.get_String (flag , p50);
				wwww[7]  = SForm.get_String (flag , p75) ;  
				wwww[8]  = SForm.get_String (flag , p80);
				wwww[9]  = SForm.get_String (flag , p90);
				wwww[10] = SForm.get_String (flag , p95);
				wwww[11] = SForm.get_String (flag , p99);

				outputF.PrintLine (wwww , pppp , ddd ) ; 
			}
			else
			{ //does not log transform 
                // The four-cell message row matches the one in the log statistics body: name,
                // count, minimum and a bold red message.
                object[] wwww = new object[4];
                int[] pppp = new int[] { 2, 1, 3, 7 };
                char[] ddd = new char[] { 'r', 'l', 'c', 'c' };
                FontStyle[] Bold = { 
										FontStyle.Regular    , FontStyle.Regular    ,
										FontStyle.Regular    , FontStyle.Bold       
									 };

				Color[] colors   = {
										Color.Black          , Color.Black          ,
										Color.Black          , Color.Red           
									  };
				
				wwww[0]  = columnName;
				wwww[1]  = SForm.get_String (flag , (double) nn);
				wwww[2]  = "Minimum Data Value = " + SForm.get_String (flag , min0);
				// Same message rule as the statistics body: only a negative min0 selects "< Zero",
				// and every other value, NaN included, selects "= Zero".
				if (min0 < 0)
					wwww[3]  = "Dataset contains values < Zero (0.0) - Can't Log Transform!";
				else
					wwww[3]  = "Dataset contains values = Zero (0.0) - Can't Log Transform!";

				// Styles and colors are passed per cell, so this row uses the five-argument
				// overload.
				outputF.PrintLine (wwww , pppp , Bold, colors , ddd);
			}
		}  //menuSS_FULL_Log_Transformed_Percentile_Body

		#endregion   Log-Transformed Full Statistics - - - - - - - - - - - -
	}
}
