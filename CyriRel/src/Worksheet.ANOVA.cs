/*
 * These are Worksheet form menu handlers for three kinds of analysis on worksheet data: hypothesis
 * tests that use ND (detect) columns, one-way ANOVA (classical and Kruskal-Wallis), and ordinary
 * least squares regression. Each handler checks the worksheet through dal, asks the user for a
 * variable selection, and does nothing more if the selection comes back null. Otherwise it creates
 * an Output window through WindowGenerator and prints a header once. It then prints one body
 * section per selected column, per column/group combination, or per group, and finally shows the
 * window. Options are read from the shared varValTable, keyed by VAR constants. Every header and
 * body writes lines to the same IOutputFormatter in call order, so the header must be printed
 * before any body.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using FarPoint.CalcEngine;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

using ChartFX.Borders;

using BlockA;
using ScoutLib;



namespace CyriRel
{
	#region class Worksheet

	public partial class Worksheet : System.Windows.Forms.Form
	{
		//-----------------------------------------------------------------------------
		
		
		
		#region HT SS / WND methods
		
		private void menuHT_SS_WND_Proportion_Click(object sender, System.EventArgs e)
		{
			if ( dal.isWorksheetEmpty(true) ) {
				LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
				return;
			}
			// These tests need ND columns as well as data, so a worksheet without them is rejected
			// before any selection dialog opens.
			if ( !dal.hasDetData(true) )	{
				LogMessage.LogWarning("Worksheet does not have a valid ND column with data. For example: If variable = 'X', ND column could be 'D_X' or 'd_X'.");
				return;
			}

			// The result is null-checked only further down, so the title below is built from the
			// stored form code even when no selection is returned.
			ISelectedData selectedData = GetUserVariablesSelection(Worksheet.SELECTION_FORM.SINGLE_VAR_SELECT_DETECTS_FORM, GUITYPE.HT_SS_WND_Proportion);
			
			string winTitle = "HTSS_WND_Prop";
			// The title suffix follows the stored form code: 0 gives "HTSS_WND_PropF1", 1 gives
			// "HTSS_WND_PropF2" and 2 gives "HTSS_WND_Prop2S". Any other value keeps the bare base
			// title. The unboxing cast needs the table entry to hold a boxed int, otherwise it
			// throws InvalidCastException.
			switch( (int)varValTable[VAR.i_HT_SS_WND_PROP_FORM_CODE] ) {
				case 0: winTitle += "F1";
						break; 
				
				case 1: winTitle += "F2";
						break; 

				case 2: winTitle += "2S";
						break;
			}
			if ( selectedData != null ) {
				// The output window is created only inside this check, so no window opens when the
				// selection is null.
				Output outputWindow = (Output)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, winTitle);

				IOutputFormatter outF = outputWindow;
				
				string fileName  = this.wioh.FileName;
				
				// The header is written once, with the worksheet file name and the options table,
				// before any per-combination body.
				this.statsLibOutputF.menuHT_SS_WND_Proportion_Header(fileName, outF, this.varValTable);
				
				int [] data_cols = selectedData.GetXSelectedColIndices();
				int [] detect_cols = selectedData.GetDetectColIndices();
				
				object[] Data_vals, Dects_vals;
				string[] colNames;
				string[]  groupVals;
				string group_name;
				int groupCol;
				
				groupCol = selectedData.GetGroupColVar();
				
				// GetData fills parallel out arrays. Data_vals[i], Dects_vals[i], colNames[i] and
				// groupVals[i] describe the same data/detect combination, and the loop below
				// indexes all four with the same i up to Data_vals.Length.
				dal.GetData(data_cols, detect_cols, groupCol, out Data_vals, out Dects_vals, out colNames, out groupVals, true);
				
				for ( int i = 0; i < Data_vals.Length; i++) {
					// Each element is cast from object to double[], so GetData must return double
					// arrays here or the cast throws.
					double [] Data_vec = (double [])Data_vals[i];
					double [] Dect_vec = (double [])Dects_vals[i];
					
					// The parentheses are added only when a group column was chosen, so column "X"
					// with group value "A" becomes "X (A)". With groupCol == -1 no parentheses are
					// added, but groupVals[i] is still appended.
					group_name =   colNames[i] +
								   ( (groupCol == -1) ? "" : " (") +	
									groupVals[i]  +
								   ( (groupCol == -1) ? "" : ")" );
					
					//For each combination of data and detects ------------------------------ 
					this.statsLibOutputF.menuHT_SS_WND_Proportion_Body(Data_vec, Dect_vec, group_name, outF, this.varValTable);
					//----------------------------------------------------------------------				
				}//end for each combination of Data, Dect
				
				// Display results window.
				outputWindow.Show();
				
			    LogMessage.LogInformation("Generated results!");
			}//endif someone said OK to the Dialog
		}
		
		
		
		
		private void menuHT_SS_WND_Sign_Test_Click(object sender, System.EventArgs e)
		{
			if ( dal.isWorksheetEmpty(true) ) {
				LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
				return;
			}
			if ( !dal.hasDetData(true) )	{
				LogMessage.LogWarning("Worksheet does not have a valid ND column with data. For example: If variable = 'X', ND column could be 'D_X' or 'd_X'.");
				return;
			}

			ISelectedData selectedData = GetUserVariablesSelection(Worksheet.SELECTION_FORM.SINGLE_VAR_SELECT_DETECTS_FORM, GUITYPE.HT_SS_WND_Sign);
			
			string winTitle = "HTSS_WND_Sign";
			// The Sign test has four form codes: 0 gives F1, 1 gives F2, 2 gives SD and 3 gives
			// 2S. Other values keep the base title "HTSS_WND_Sign".
			switch( (int)varValTable[VAR.i_HT_SS_WND_SIGN_FORM_CODE] ) {
				case 0: winTitle += "F1";
						break; 
				
				case 1: winTitle += "F2";
						break; 

				case 2: winTitle += "SD";
						break; 

				case 3: winTitle += "2S";
						break;
			}
			if ( selectedData != null ) {
				Output outputWindow = (Output)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, winTitle);

				IOutputFormatter outF = outputWindow;
				
				string fileName  = this.wioh.FileName;
				
				// The flow matches the proportion handler; only the header and body writers and
				// the GUITYPE differ.
				this.statsLibOutputF.menuHT_SS_WND_Sign_Header(fileName, outF, this.varValTable);
				
				int [] data_cols = selectedData.GetXSelectedColIndices();
				int [] detect_cols = selectedData.GetDetectColIndices();
				
				object[] Data_vals, Dects_vals;
				string[] colNames;
				string[]  groupVals;
				string group_name;
				int groupCol;
				
				groupCol = selectedData.GetGroupColVar();
				
				dal.GetData(data_cols, detect_cols, groupCol, out Data_vals, out Dects_vals, out colNames, out groupVals, true);
				
				for ( int i = 0; i < Data_vals.Length; i++) {
					double [] Data_vec = (double [])Data_vals[i];
					double [] Dect_vec = (double [])Dects_vals[i];
					
					group_name =   colNames[i] +
								   ( (groupCol == -1) ? "" : " (") +	
									groupVals[i]  +
								   ( (groupCol == -1) ? "" : ")" );
					
					//For each combination of data and detects ------------------------------ 
					this.statsLibOutputF.menuHT_SS_WND_Sign_Body(Data_vec, Dect_vec, group_name, outF, this.varValTable);
					//----------------------------------------------------------------------				
				}//end for each combination of Data, Dect
				
				// Display results window.
				outputWindow.Show();
				
			    LogMessage.LogInformation("Generated results!");
			}//endif someone said OK to the Dialog
		}
		
		
		
		
		private void menuHT_SS_WND_WSR_Click(object sender, System.EventArgs e)
		{
			if ( dal.isWorksheetEmpty(true) ) {
				LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
				return;
			}
			if ( !dal.hasDetData(true) )	{
				LogMessage.LogWarning("Worksheet does not have a valid ND column with data. For example: If variable = 'X', ND column could be 'D_X' or 'd_X'.");
				return;
			}

			ISelectedData selectedData = GetUserVariablesSelection(Worksheet.SELECTION_FORM.SINGLE_VAR_SELECT_DETECTS_FORM, GUITYPE.HT_SS_WND_WSR);
			
			string winTitle = "HTSS_WND_WSR_";
			// Unlike the other test titles, this base title ends in an underscore, so form code 2
			// gives "HTSS_WND_WSR_SD".
			switch( (int)varValTable[VAR.i_HT_SS_WND_WSR_FORM_CODE] ) {
				case 0: winTitle += "F1";
						break; 
				
				case 1: winTitle += "F2";
						break; 

				case 2: winTitle += "SD";
						break; 

				case 3: winTitle += "2S";
						break;
			}
			if ( selectedData != null ) {
				Output outputWindow = (Output)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, winTitle);

				IOutputFormatter outF = outputWindow;
				
				string fileName  = this.wioh.FileName;
				
				// The header is printed once with the file name and options table, before the loop
				// over combinations.
				this.statsLibOutputF.menuHT_SS_WND_WSR_Header(fileName, outF, this.varValTable);
				
				int [] data_cols = selectedData.GetXSelectedColIndices();
				int [] detect_cols = selectedData.GetDetectColIndices();
				
				object[] Data_vals, Dects_vals;
				string[] colNames;
				string[]  groupVals;
				string group_name;
				int groupCol;
				
				groupCol = selectedData.GetGroupColVar();
				
				dal.GetData(data_cols, detect_cols, groupCol, out Data_vals, out Dects_vals, out colNames, out groupVals, true);
				
				for ( int i = 0; i < Data_vals.Length; i++) {
					double [] Data_vec = (double [])Data_vals[i];
					double [] Dect_vec = (double [])Dects_vals[i];
					
					group_name =   colNames[i] +
								   ( (groupCol == -1) ? "" : " (") +	
									groupVals[i]  +
								   ( (groupCol == -1) ? "" : ")" );
					
					//For each combination of data and detects ------------------------------ 
					this.statsLibOutputF.menuHT_SS_WND_WSR_Body(Data_vec, Dect_vec, group_name, outF, this.varValTable);
					//----------------------------------------------------------------------				
				}//end for each combination of Data, Dect
				
				// Display results window.
				outputWindow.Show();
				
			    LogMessage.LogInformation("Generated results!");
			}//endif someone said OK to the Dialog			
		}
		
		
		
		
		
		private void menuHT_SS_WND_Percentile_Click(object sender, System.EventArgs e)
		{
			if ( dal.isWorksheetEmpty(true) ) {
				LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
				return;
			}
			if ( !dal.hasDetData(true) )	{
				LogMessage.LogWarning("Worksheet does not have a valid ND column with data. For example: If variable = 'X', ND column could be 'D_X' or 'd_X'.");
				return;
			}

			ISelectedData selectedData = GetUserVariablesSelection(Worksheet.SELECTION_FORM.SINGLE_VAR_SELECT_DETECTS_FORM, GUITYPE.HT_SS_WND_Percentile);
			
			string winTitle = "HTSS_WND_Perc";
			// Percentile uses the same four-way suffix scheme as the Sign test, read from its own
			// form-code entry.
			switch( (int)varValTable[VAR.i_HT_SS_WND_PERC_FORM_CODE] ) {
				case 0: winTitle += "F1";
						break; 
				
				case 1: winTitle += "F2";
						break; 

				case 2: winTitle += "SD";
						break; 

				case 3: winTitle += "2S";
						break;
			}
			if ( selectedData != null ) {
				Output outputWindow = (Output)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, winTitle);

				IOutputFormatter outF = outputWindow;
				
				string fileName  = this.wioh.FileName;
				
				// As in the other handlers, the header goes to the formatter first and each
				// combination's body is appended after it.
				this.statsLibOutputF.menuHT_SS_WND_Percentile_Header(fileName, outF, this.varValTable);
				
				int [] data_cols = selectedData.GetXSelectedColIndices();
				int [] detect_cols = selectedData.GetDetectColIndices();
				
				object[] Data_vals, Dects_vals;
				string[] colNames;
				string[]  groupVals;
				string group_name;
				int groupCol;
				
				groupCol = selectedData.GetGroupColVar();
				
				dal.GetData(data_cols, detect_cols, groupCol, out Data_vals, out Dects_vals, out colNames, out groupVals, true);
				
				for ( int i = 0; i < Data_vals.Length; i++) {
					double [] Data_vec = (double [])Data_vals[i];
					double [] Dect_vec = (double [])Dects_vals[i];
					
					group_name =   colNames[i] +
								   ( (groupCol == -1) ? "" : " (") +	
									groupVals[i]  +
								   ( (groupCol == -1) ? "" : ")" );
					
					//For each combination of data and detects ------------------------------ 
					this.statsLibOutputF.menuHT_SS_WND_Percentile_Body(Data_vec, Dect_vec, group_name, outF, this.varValTable);
					//----------------------------------------------------------------------				
				}//end for each combination of Data, Dect
				
				// Display results window.
				outputWindow.Show();
				
			    LogMessage.LogInformation("Generated results!");
			}//endif someone said OK to the Dialog			
		}
		
		
		
		
		#endregion
		
		//----------------------------------------------------------------
		

		
		
		#region ANOVA methods
		//-------------------------------------------------
		private void menuANOVA_Classical_Click(object sender, System.EventArgs e)
		{
			// Only emptiness is checked here; unlike the tests above, ANOVA does not need ND
			// columns.
			if ( dal.isWorksheetEmpty(true) ) {
				LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
				return;
			}

			// This selection form requires a group variable, because the body splits each column
			// by group labels.
			ISelectedData selectedData = GetUserVariablesSelection(Worksheet.SELECTION_FORM.GROUP_REQUIRED_VAR_SELECT_DATA_FORM, GUITYPE.ANOVA_CLASSICAL);
			if ( selectedData != null ) {
				
				int groupIndex   = selectedData.GetGroupColVar();
				int [] Data_cols = selectedData.GetXSelectedColIndices();
				
				object [] Data_vals;
				string [] Data_col_names, grp_names;
				// The group label vector is fetched once and reused for every selected data
				// column.
				string [] group_vec   = Extract.Get_Group_String_Vector(this.dal, selectedData);

				// The data is fetched with -1 as the group column, so columns come back whole; the
				// grouping is done later inside the body using group_vec.
				this.dal.GetData(Data_cols, -1, out Data_vals, out Data_col_names, out grp_names, true);
				
				Output outputWindow = (Output)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "ANOVACLASS");

				IOutputFormatter outF = outputWindow;
				
				OneWay_Classical_Header("ANOVA", outF);
					
				// One body section is printed per selected column, and each is paired with the
				// same group vector.
				for( int i = 0; i < Data_vals.Length; i++) {
					double[]  Raw_DataArray = (double[])Data_vals[i];
					string   varName        = Data_col_names[i];
					
					OneWay_Classical_Body(varName, group_vec, Raw_DataArray, outF);
					
				}				

				// Display results window.	
				outputWindow.Show();	
			}	
		}
		
		
		
		/// <summary>
		/// Prints the title, computation time, the given name as "From File", and the
		/// full-precision setting shown as ON or OFF.
		/// </summary>
		private void OneWay_Classical_Header(string fileName, IOutputFormatter outF)
		{
			outF.PrintHeaderTitle(3, 9, "Classical One-Way ANOVA");
			outF.PrintHeaderLine("Date/Time of Computation", SForm.get_Date_Time_String());
			outF.PrintHeaderLine("From File", fileName);
			
			// The unboxing cast needs the stored full-precision entry to be a boxed bool.
			string s_Dummy= ( (bool)varValTable[VAR.b_FULL_PRECISION] == true ) ? "ON" : "OFF";
			outF.PrintHeaderLine("Full Precision", s_Dummy);
	
			outF.PrintBlankLine(12);			
		}
		
		
		
		
		
		
		
		/// <summary>
		/// Cleans the data and group arrays, computes overall and per-group count, mean, SD and
		/// variance, then builds the ANOVA table from total and between-group sums of squares. It
		/// prints a summary table, the ANOVA table, the pooled SD and R-Sq.
		/// </summary>
		private void OneWay_Classical_Body(string varName, string[] Raw_Grp_Vector, double[] Raw_DataArray, IOutputFormatter outF)
		{		
			// Layout arrays for the formatter have one entry per printed column: two entries for
			// PrintTwoColumnLine and five for PrintFiveColumnLine.
			int[] pL1 = {3, 1};
			int[] pL2 = {3, 1, 1, 1, 1};
			
			int n;
			int n_group;
	
			int[]    nArray   = null;
	
			double  dataMean    = 0.0;
			double  dataSD      = 0.0;
			double  dataVar     = 0.0;
			double  sstVal      = 0.0;
			double  ssbVal      = 0.0;
		
			double[] groupMeanArray = null;
			double[] groupSDArray	= null;
			double[] groupVarArray	= null;
			double[] anovaTab		= null;
		
			double[] DataArray   = null;
			string[] GrpArray    = null;
		
			string[] grpNamesArray   = null;
			string[] uniqueGrpVector = null;

			// ScoutFix returns the count n together with the cleaned data, the group arrays and
			// the group names. Every later statistic uses n and DataArray, not the raw inputs.
			DC.ScoutFix(Raw_DataArray, Raw_Grp_Vector, out n, out DataArray, out GrpArray, out grpNamesArray);
		
			//Data Summary ---------------------------------------------------------
			dataMean = GStat.calc_Mean(n, DataArray);
			dataSD   = GStat.calc_Standard_Deviation(n, dataMean, DataArray);
			// The variance is derived by squaring the SD; an SD of 3.0 gives 9.0.
			dataVar  = dataSD*dataSD;
			
			//Unique Groups.
			uniqueGrpVector = GraphLib.get_Group_Items(GrpArray);			
			// The number of distinct group labels sizes the four per-group arrays below.
			n_group         = uniqueGrpVector.Length;
					
			nArray 			= new int[n_group];
			groupMeanArray 	= new double[n_group];
			groupSDArray 	= new double[n_group];
			groupVarArray 	= new double[n_group];
					    			
			for( int itr=0; itr < n_group; itr++) {
				
				double[]  Group_DataArray = null;
				string[]  rcVector        = null;
				int n1;
				
				// Extract pulls the rows belonging to one group label. n1 is that group's count
				// and feeds both that group's statistics and SSB.
				DC.Extract(DataArray, uniqueGrpVector[itr], GrpArray, grpNamesArray, out n1, out Group_DataArray, out rcVector);
		
				nArray[itr]      = n1;
				groupMeanArray[itr] = GStat.calc_Mean(n1, Group_DataArray);
				groupSDArray[itr]   = GStat.calc_Standard_Deviation(n1, groupMeanArray[itr], Group_DataArray);
				groupVarArray[itr]  = groupSDArray[itr] * groupSDArray[itr];
			}//end for-each Group			
			//------------------------------------------------------------------------------------
		
			//ANOVA computations ------------------------------------------------------------------
			sstVal = ANOVA.calc_SSTotal(n, dataMean, DataArray);
			// SSB is computed from each group's count and mean against the grand mean, so nArray
			// and groupMeanArray must be filled by the loop above first.
			ssbVal = ANOVA.calc_SSBetween(n_group, nArray, dataMean, groupMeanArray);
			// The table array is read by index later. Index 0 holds SSB, 1 SSE, 2 SST, 3 to 5 the
			// between, within and total DOF, 6 MSB, 7 the within mean square, 8 F and 9 the
			// P-value, so it needs at least 10 entries.
			anovaTab = ANOVA.get_Classical_ANOVA_Table_ProUCL(n, n_group, sstVal, ssbVal);
			//-----------------------------------------------------------------------------------
		
			//Display output-----------------------------------------------------
			outF.PrintBlankLine(12);
			
			outF.PrintTitleLine(4, varName);
			outF.PrintBlankLine(4);	
			
			// The flag is read once and applies to every summary line printed here.
			bool fullPrecision = (bool)varValTable[VAR.b_FULL_PRECISION];
			
			// Counts are printed through the same double formatter as the other statistics, so
			// they follow the precision setting.
			outF.PrintFiveColumnLine(pL2, "Group", "Obs",  "Mean", "SD", "Variance");

			//By groups.
			for( int itr=0; itr < n_group; itr++)
				outF.PrintFiveColumnLine(pL2, uniqueGrpVector[itr], SForm.get_String(fullPrecision, (double)nArray[itr]), SForm.get_String(fullPrecision, groupMeanArray[itr]), SForm.get_String(fullPrecision, groupSDArray[itr]), 
				                                                    SForm.get_String(fullPrecision, groupVarArray[itr]));
			
			//Overall.
			outF.PrintFiveColumnLine(pL2, "Grand Statistics (All data)", SForm.get_String(fullPrecision, (double)n), SForm.get_String(fullPrecision, dataMean), 
			                         SForm.get_String(fullPrecision, dataSD), SForm.get_String(fullPrecision, dataVar));
			
			outF.PrintBlankLine(8);
			
			//ANOVA Table printing.
			Print_ANOVA_Table(anovaTab, outF);
			
			// The pooled SD is the square root of the within-groups mean square; a within MS of
			// 4.0 prints 2.0.
			outF.PrintTwoColumnLine(pL1, "Pooled Standard Deviation  ", SForm.get_String(fullPrecision, Math.Sqrt(anovaTab[7])));
			// R-Sq is computed as 1 − SSE/SST; SSE 30 and SST 120 give 0.75. A zero SST makes the
			// double division yield NaN or infinity rather than throw.
			outF.PrintTwoColumnLine(pL1, "R-Sq  ", SForm.get_String(fullPrecision, (1.0 - (anovaTab[1]/anovaTab[2]))));
			
			outF.PrintBlankLine(8);
		}	
		
		
		
		
		
		/// <summary>
		/// Prints a three-row table (between, within and total) from the ten-value array layout.
		/// Every number is formatted with false as the precision flag, whatever the user's
		/// full-precision option is.
		/// </summary>
		private void Print_ANOVA_Table(double[] A_Tab, IOutputFormatter outF)
		{
			//Memory alloc for printing.
			int[] pL2 = {2, 1, 1, 1, 1, 1};
			
			//ANOVA Table.
			double ssbVal = A_Tab[0];
			// SSE, the within-groups sum of squares, appears only in the within row, beside the
			// within DOF and mean square.
			double sseVal = A_Tab[1];
			double sstVal = A_Tab[2];
									
			double dofBetween = A_Tab[3];
			double dofWithin  = A_Tab[4];
			double dofTotal   = A_Tab[5];
			
			// MSB and the within mean square are read ready-made from the table, not recomputed
			// here.
			double msbVal = A_Tab[6];
			double v_msVal = A_Tab[7];
			double  anovaFstat = A_Tab[8];
			double anovaPVal = A_Tab[9];
			
			//BODY.
			outF.PrintTitleLine(7, "Classical One-Way Analysis of Variance Table");
			// The header cells carry padding spaces that shape the column text; the layout array
			// gives six entries for the six cells.
			outF.PrintSixColumnLine(pL2, "Source  ","   SS",  "   DOF",  "   MS",  "V.R.(F Stat)",  " P-Value");
			outF.PrintSixColumnLine(pL2, "Between Groups  ", SForm.get_String(false, ssbVal), SForm.get_String(false, dofBetween), SForm.get_String(false, msbVal), 
			                        SForm.get_String(false, anovaFstat), SForm.get_String(false, anovaPVal));
			// The within row fills only SS, DOF and MS, leaving F and P blank. The total row below
			// fills only SS and DOF.
			outF.PrintSixColumnLine(pL2, "Within Groups  ", SForm.get_String(false, sseVal), SForm.get_String(false, dofWithin), SForm.get_String(false, v_msVal), "", "");
			outF.PrintSixColumnLine(pL2, "Total  ", SForm.get_String(false, sstVal), SForm.get_String(false, dofTotal), "", "", "");

			outF.PrintBlankLine(8);
		}
		
		
		
		
		
		//-------------------------------------------------
		private void menuANOVA_Nonparametric_Click(object sender, System.EventArgs e)
		{
			// Like classical ANOVA, this needs data but not ND columns.
			if ( dal.isWorksheetEmpty(true) ) {
				LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
				return;
			}

			// This selection form requires a group variable, because the body ranks each column by
			// group labels.
			ISelectedData selectedData = GetUserVariablesSelection(Worksheet.SELECTION_FORM.GROUP_REQUIRED_VAR_SELECT_DATA_FORM, GUITYPE.ANOVA_NONPARAMETRIC);
			if ( selectedData != null ) {
				
				int groupIndex   = selectedData.GetSelectedGroupIndex();
				int [] Data_cols = selectedData.GetXSelectedColIndices();
				
				object [] Data_vals;
				string [] Data_col_names, grp_names;
				// As in the classical handler, the group labels are fetched once and columns are
				// fetched ungrouped with -1.
				string [] group_vec   = Extract.Get_Group_String_Vector(this.dal, selectedData);

				this.dal.GetData(Data_cols, -1, out Data_vals, out Data_col_names, out grp_names, true);
				
				Output outputWindow = (Output)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "ANOVA1NP");

				IOutputFormatter outF = outputWindow;
				
				// The header is printed once before the per-column Kruskal-Wallis sections.
				OneWay_Nonparametric_Header("ANOVA_NP", outF);
					
				for( int i = 0; i < Data_vals.Length; i++) {
					double[]  Raw_DataArray = (double[])Data_vals[i];
					string   varName        = Data_col_names[i];
					
					OneWay_Nonparametric_Body(varName, group_vec, Raw_DataArray, outF);					
				}				

				// Display results window.	
				outputWindow.Show();	
			}		
		}
		
		
		
		/// <summary>
		/// Prints the title, an empty options line, the computation time, the given name as "From
		/// File", and the ON/OFF full-precision setting.
		/// </summary>
		private void OneWay_Nonparametric_Header(string fileName, IOutputFormatter outF)
		{
			outF.PrintHeaderTitle(3, 9, "Nonparametric One Way ANOVA (Kruskal-Wallis Test)");
			
			outF.PrintHeaderLine("User Selected Options", "");
			outF.PrintHeaderLine("Date/Time of Computation", SForm.get_Date_Time_String());
			outF.PrintHeaderLine("From File", fileName);
			
			string s_Dummy= ( (bool)varValTable[VAR.b_FULL_PRECISION] == true ) ? "ON" : "OFF";
			outF.PrintHeaderLine("Full Precision", s_Dummy);
	
			outF.PrintBlankLine(12);
		}
		
		
		
		
		
		
		/// <summary>
		/// Cleans one column with its group labels, runs the Kruskal-Wallis computation, and prints
		/// per-group and overall rows. It then prints the H statistic, unadjusted and adjusted for
		/// ties, with its DOF and approximate chi-square P-values.
		/// </summary>
		private void OneWay_Nonparametric_Body(string varName, string[] Raw_Grp_Vector, double[] Raw_DataArray, IOutputFormatter outF)
		{
			//Y varirable statistics. ----------------------------------------------------
			int n;
			double[] Y_DataArray;
			string[] Y_grp_names, Y_GrpArray;
			
			// All later computation uses n and the cleaned arrays returned here, not the raw
			// inputs.
			DC.ScoutFix(Raw_DataArray, Raw_Grp_Vector, out n, out Y_DataArray, out Y_GrpArray, out Y_grp_names);
			
			// Layout arrays have one entry per column: four for the H-statistic lines and five for
			// the group table.
			int[] pL1 = {2, 1, 1, 2};
			int[] pL5 = {2, 1, 1, 1, 1};
			
			int nGroup, n_ord;
			double k_stat;
			string[] k_Names;
			double[] k_summ_stat;
			int[] k_cnt;
			
			int[] tiesFactor;
			double[] k_rank;
			double[] k_rank_star;
			
			// The call returns group names, the group count, per-group counts, tie factors, an
			// overall statistic k_stat, per-group summary values and two per-group rank arrays.
			// The print code below shows these as Median, Ave Rank and Z.
			ANOVA.get_Nonparametric_ANOVA_Table(n, Y_GrpArray, Y_DataArray, 
			                                    out k_Names, out nGroup, out n_ord, 
			                                    out k_cnt, out tiesFactor, out k_stat, 
			                                    out k_summ_stat, out k_rank,
			                                    out k_rank_star);
			
			// H is built from n, the per-group counts, k_stat and the per-group average ranks.
			double H_Stat          = ANOVA.Nonparametric_ANOVA_H_Stat(n, k_cnt, k_stat, k_rank );
			// The adjusted H reuses the unadjusted H and corrects it with the tie factors, so it
			// must be computed after H_Stat.
			double H_Stat_Adjusted = ANOVA.Nonparametric_ANOVA_H_Adjusted_Stat(n, H_Stat, tiesFactor);
		
			double H_P_Val         = ANOVA.Nonparametric_ANOVA_H_P_Value_ProUCL(nGroup, H_Stat);
			// Both P-values use the same nGroup-based call, so they differ only through the
			// statistic passed in.
			double H_Adj_P_Val     = ANOVA.Nonparametric_ANOVA_H_P_Value_ProUCL(nGroup, H_Stat_Adjusted);
			//---------------------------------------------------------------------------
			
			//The body -----------------------------------------------------------------
			outF.PrintBlankLine(12);
			
			outF.PrintTitleLine(4, varName);
			outF.PrintBlankLine(4);	
			
			bool fullPrecision = (bool)varValTable[VAR.b_FULL_PRECISION];
			
			
			outF.PrintFiveColumnLine(pL5, "   Group     ", "       Obs ",  "   Median ",  "  Ave Rank",  "          Z");

			// One row is printed per group. k_Names, k_cnt, k_summ_stat, k_rank and k_rank_star
			// are indexed together from 0 to nGroup − 1.
			for (int itr=0; itr < nGroup; itr++)
				outF.PrintFiveColumnLine(pL5, k_Names[itr] + "   ", "    "+k_cnt[itr].ToString(), SForm.get_String(fullPrecision, k_summ_stat[itr]), SForm.get_String(fullPrecision, k_rank[itr]), SForm.get_String(fullPrecision, k_rank_star[itr]));
			
			// The overall median comes from the cleaned data of all groups together.
			double My_Median = GStat.calc_Median(n, Y_DataArray);
	
			// The overall row places k_stat in the Ave Rank column and leaves Z blank.
			outF.PrintFiveColumnLine(pL5, "Overall   ", "    "+n.ToString(), SForm.get_String(fullPrecision, My_Median), SForm.get_String(fullPrecision, k_stat), "");
	
			outF.PrintBlankLine(6);

			outF.PrintFourColumnLine(pL1, "K-W (H-Stat)", "     DOF",  "   P-Value", "(Approx. Chisquare)");
			// DOF is printed as nGroup − 1, so three groups show 2.
			outF.PrintFourColumnLine(pL1, SForm.get_String(fullPrecision, H_Stat) + "   ", SForm.get_String(fullPrecision, (double)(nGroup-1)), SForm.get_String(fullPrecision, H_P_Val), "");
			outF.PrintFourColumnLine(pL1, SForm.get_String(fullPrecision, H_Stat_Adjusted) + "   ", SForm.get_String(fullPrecision, (double)(nGroup-1)), SForm.get_String(fullPrecision, H_Adj_P_Val),  "     (Adjusted for Ties)");
			
			outF.PrintBlankLine(12);	
		}
			
		#endregion
		
		//----------------------------------------
		
		

		
		
		
		#region Regression Methods
		//-------------------------------------------------
		private void menuRegression_Click(object sender, System.EventArgs e)
		{
			// Regression needs data but not ND columns.
			if ( dal.isWorksheetEmpty(true) ) {
				LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
				return;
			}

			ISelectedData selectedData = GetUserVariablesSelection(Worksheet.SELECTION_FORM.VAR_SELECT_REGRESSION_DATA_FORM, GUITYPE.TREND_TESTS_REGRESSION);
			if ( selectedData != null ) {
				
				// A negative group index means no group was chosen, which selects the single
				// ungrouped regression below.
				int groupIndex   = selectedData.GetSelectedGroupIndex();
				
				int yIndex       = selectedData.GetSelectedYIndex();
				int xIndex       = selectedData.GetSelectedXIndex();
				
				double[] yVector = null;
				double[] xVector = null;
				
				string yVarName = "";
				string xVarName = "";
				
				string fileName = wioh.FileName;

				// Y and X are read as whole columns by index, and the per-group path filters them
				// afterwards.
				this.dal.GetDataColumn(yIndex, out yVector, out yVarName);
				this.dal.GetDataColumn(xIndex, out xVector, out xVarName);
				
				Output outputWindow = (Output)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "REGRESS");
				IOutputFormatter outF = outputWindow;

				// The header is printed once, even when several per-group bodies follow.
				Regression_Header(fileName, outF);
					
				if ( groupIndex < 0 ) {
					
					Regression_Body(yVector, xVector, yVarName, xVarName, outF);
					
				} else { //Group indexed Regression.
				
					//group_vec.
					string[] group_vec = Extract.Get_Group_String_Vector(this.dal, selectedData);
					// arr_size is the number of group labels; it is passed to the helpers that
					// filter Y and X.
					int arr_size = group_vec.Length;
					
					//Ordered names.
					string[] ordGroup_vec = MatVec.get_Ordered_Group_Items_Vector(arr_size, group_vec);
					
					for ( int g=0; g < ordGroup_vec.Length; g++) {
						double[] yVector_local, xVector_local;
						string xVarName_local, yVarName_local;
						
						// Y and X are filtered with the same group label and group vector, so
						// their pairs stay aligned only when both columns are row-aligned with
						// group_vec.
						yVector_local = MatVec.get_Group_Data_Vector_From_Full_Data_Vector(arr_size, ordGroup_vec[g], group_vec, yVector);
						xVector_local = MatVec.get_Group_Data_Vector_From_Full_Data_Vector(arr_size, ordGroup_vec[g], group_vec, xVector);
						
						// Each group's variable names get the group as a suffix; "Y" in group "A"
						// becomes "Y_A".
						xVarName_local = xVarName + "_" + ordGroup_vec[g];
						yVarName_local = yVarName + "_" + ordGroup_vec[g];

						Regression_Body(yVector_local, xVector_local, yVarName_local, xVarName_local, outF);
					}//end for g.
					
				}//end else GroupIndexed Regression.			
				// Display results window.
				outputWindow.Show();
			}
		}
		
		
		
		
		
		/// <summary>
		/// Reads the regression options and prints them after the common header lines. Some lines
		/// appear only when their controlling flag is set.
		/// </summary>
		private void Regression_Header(string fileName, IOutputFormatter outF)
		{
			// Each unboxing cast needs the stored entry to hold exactly that type: bool, double or
			// string. Otherwise it throws InvalidCastException.
			bool   rL = (bool)varValTable[VAR.b_REGRESSION_INTERVALS_FLAG];
			bool   rD = (bool)varValTable[VAR.b_REGRESSION_DIAGNOSTICS_FLAG];
			bool   rT = (bool)varValTable[VAR.b_REGRESSION_DISPLAY_TABLES_FLAG];
			               
			bool   rG = (bool)varValTable[VAR.b_REGRESSION_XY_GRAPH];
			bool   rB = (bool)varValTable[VAR.b_REGRESSION_CONF_INTERVALS];
			bool   rP = (bool)varValTable[VAR.b_REGRESSION_PRED_INTERVALS];
			double rC = (double)varValTable[VAR.d_REGRESSION_CONFCOEF];
			String rS = (string)varValTable[VAR.s_REGRESSION_XY_TITLE_STRING];
		
			outF.PrintHeaderTitle(3, 9, " Ordinary Least Squares Linear Regression Output Sheet");
			
			outF.PrintHeaderLine("User Selected Options", "");
			outF.PrintHeaderLine("Date/Time of Computation", SForm.get_Date_Time_String());
			outF.PrintHeaderLine("From File", fileName);
			
			string s_Dummy= ( (bool)varValTable[VAR.b_FULL_PRECISION] == true ) ? "ON" : "OFF";
			outF.PrintHeaderLine("Full Precision", s_Dummy);
	
			outF.PrintBlankLine(12);
	
			outF.PrintHeaderLine("Display Limits", rL.ToString());
			// The confidence level is printed here only when limits are displayed. It is printed
			// again under the plot options when the XY graph is selected.
			if ( rL ) {
				outF.PrintHeaderLine("Confidence Level for Intervals", rC.ToString());
			}
			outF.PrintHeaderLine("Display Regresion Diagnostics", rD.ToString());
			outF.PrintHeaderLine("Display Regresion Tables", rT.ToString());
			           
			// When the XY graph is off, its title, band and confidence settings are not printed,
			// even though they were read above.
			if ( rG ) {
				outF.PrintHeaderLine("Title For Y vs X Plots", rS);
				outF.PrintHeaderLine("Confidence Level for Regression Line", rC.ToString());
				outF.PrintHeaderLine("Display Confidence Band", rB.ToString());
				outF.PrintHeaderLine("Display Prediction Band", rP.ToString());
			} else {
				outF.PrintHeaderLine("Y vs X Plots", "Not Selected");
			}
			
			outF.PrintBlankLine(12);
		}
		#endregion
	}
	
	#endregion	
}
