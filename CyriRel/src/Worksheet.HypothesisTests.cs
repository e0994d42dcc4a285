/*
 * These are the Worksheet form's handlers that turn a user's column selection into box-plot
 * windows or text reports for goodness-of-fit, two-sample and single-sample tests. Each report
 * handler first asks dal whether the worksheet has data (and, for non-detect variants, a detect
 * column), then asks the user for a selection. On a non-null selection it creates a window through
 * the WindowGenerator singleton, has statsLibOutputF write a header, pulls columns with
 * dal.GetData and writes one body per variable or group. It shows the window last. Settings are
 * read from the shared varValTable throughout.
 */
namespace CyriRel
{
	using System;
	using System.Windows.Forms;
	using Microsoft.Win32;
	using ChartFX.WinForms;
	using BlockA;
	using BlockC;
	using ScoutLib;
	using FarPoint.Win.Spread;
	using FarPoint.Win.Spread.CellType;
	

	public partial class Worksheet : Form
	{
		/***************
		 * Graphs Menus
		 * *************/
		
		private void menuBoxPlot_WND_Group(ISelectedData selectedData)
		{
			// Whisker style and the four optional reference lines below are read from varValTable,
			// so they reflect whatever was last stored there.
			bool useBoxWhisker = (bool) varValTable[VAR.b_GF_BOXPLOT_WND_BW_FLAG];
			bool hasMultipleBoxes = false;
			double boxNoNDValue;
			// Starts at double.MinValue so the first box's value always replaces it. If GetData
			// returns no boxes, it stays at MinValue and is still drawn as the fifth reference
			// line.
			double boxNoNDValueMax = double.MinValue;
			object[] boxNDYValues = null;
			object[] boxNoNDYValues = null;
			string[] legendItems = null;
			double[] boxNDYValuesArray = null;
			double[] boxNoNDYValuesArray = null;
			double[] boxNoNDStripped;
			int[] varColIndices = selectedData.GetXSelectedColIndices();
			int[] ndColIndices = selectedData.GetDetectColIndices();
			int groupVarColIndex = selectedData.GetGroupColVar();
			string[] boxGroupItems = null;
			string[] boxSpecialItems = null;
			string boxPlotTitle = "Box Plot for ";
			string boxPlotTitleMultiple = "Box Plots for ";
			string varGroups = "";
			
			
			
			
			// This overload takes detect columns as well. It fills two parallel object arrays
			// whose element i is cast to double[] for the same box i, plus the two label arrays
			// used to build legends.
			dal.GetData(varColIndices, ndColIndices, groupVarColIndex, out boxNDYValues, 
			            out boxNoNDYValues, out boxGroupItems, out boxSpecialItems, true);
			
			// One slot per box, kept in the same order as boxNDYValues so legend i matches data i.
			object[] boxNoNDYValuesStripped = new object[boxNDYValues.Length];
			
			for (int i = 0; i < boxNDYValues.Length; ++i)
			{
				boxNDYValuesArray = (double[])boxNDYValues[i];
				boxNoNDYValuesArray = (double[])boxNoNDYValues[i];
				// NonDetectStrip reports success as a bool and, on success, yields this box's
				// value for the reference line and the stripped array that is actually plotted.
				if (statsLibOutputF.NonDetectStrip(boxNDYValuesArray, boxNoNDYValuesArray,  
				                                   out boxNoNDValue, out boxNoNDStripped))
				{
					// check for max ND value
					if (boxNoNDValue > boxNoNDValueMax)
					{
						// Keeps the largest value over all boxes; for example, boxes giving 2.5
						// and 4.0 leave 4.0 as the single line drawn across the combined plot.
						boxNoNDValueMax = boxNoNDValue;
					}
					boxNoNDYValuesStripped[i] = boxNoNDStripped;
				}
				else
				{
					// Any one box failing aborts the whole plot: no window is created and earlier
					// boxes' results are discarded.
					LogMessage.LogError("Unable to generate Box Plot!  Please check Data!");
					return;
				}
			}
			

			// With a group column the legend is "item (special)", e.g. "A" and "B" give "A (B)".
			// With groupVarColIndex == -1 the two strings are joined directly with nothing between
			// them.
			legendItems = new string[boxGroupItems.Length];
			for (int i = 0; i < boxGroupItems.Length; ++i)
			{
				legendItems[i] = boxGroupItems[i] + ((groupVarColIndex == -1) ? "" : " (") + boxSpecialItems[i] + ((groupVarColIndex == -1) ? "" : ")");
				// Labels after the first are comma-separated in varGroups, and the flag flips as
				// soon as a second label exists, selecting the plural title.
				if (i > 0)
				{
					varGroups += ", ";
					hasMultipleBoxes = true;
				}
				varGroups += legendItems[i];
			}
			
			string boxPlotTitle2;
			
			if (hasMultipleBoxes)
			{
				boxPlotTitle2 = boxPlotTitleMultiple + varGroups;
			}
			else
			{
				boxPlotTitle2 = boxPlotTitle + varGroups;
			}
			
			
			// Five parallel reference-line slots are used. Slots 0–3 come from the four
			// checkbox/value/label settings; a disabled slot keeps value 0 and a null name. Slot 4
			// is always enabled.
			string[] linenames = new string[5];
			double[] statTypes = new double[5];
			bool[] statEnabled = new bool[5];
			
			statEnabled[0] = (bool) varValTable[VAR.b_GF_BOXPLOT_WND_CheckBox1];
			if (statEnabled[0])
			{
				statTypes[0] = (double) varValTable[VAR.d_GF_BOXPLOT_WND_Value1];
				linenames[0] = varValTable[VAR.t_GF_BOXPLOT_WND_Label1].ToString();
			}
				
			statEnabled[1] = (bool) varValTable[VAR.b_GF_BOXPLOT_WND_CheckBox2];
			if (statEnabled[1])
			{
				statTypes[1] = (double) varValTable[VAR.d_GF_BOXPLOT_WND_Value2];
				linenames[1] = varValTable[VAR.t_GF_BOXPLOT_WND_Label2].ToString();
			}
				
			statEnabled[2] = (bool) varValTable[VAR.b_GF_BOXPLOT_WND_CheckBox3];
			if (statEnabled[2])
			{
				statTypes[2] = (double) varValTable[VAR.d_GF_BOXPLOT_WND_Value3];
				linenames[2] = varValTable[VAR.t_GF_BOXPLOT_WND_Label3].ToString();
			}
				
			statEnabled[3] = (bool) varValTable[VAR.b_GF_BOXPLOT_WND_CheckBox4];
			if (statEnabled[3])
			{
				statTypes[3] = (double) varValTable[VAR.d_GF_BOXPLOT_WND_Value4];
				linenames[3] = varValTable[VAR.t_GF_BOXPLOT_WND_Label4].ToString();
			}
			
			// must be last
			statEnabled[4] = true;
			// Slot 4 holds the maximum value gathered in the strip loop, so one line is shared by
			// every box in this combined chart.
			statTypes[4] = boxNoNDValueMax;
			// The value is formatted by SForm.get_String and trimmed before being appended to the
			// fixed label text.
			linenames[4] = "Maximum Non-Detect Value " + SForm.get_String(false, boxNoNDValueMax).Trim();
		
			// generate the graph window
			Graph boxWin = (Graph) WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, "Box_Group_WND");
			GraphF boxPlot = new GraphF();
			// All stripped arrays are loaded together, so the chart draws one box per element in
			// the same order as legendItems.
			boxPlot.LoadYValuesArray(boxNoNDYValuesStripped);
			boxPlot.LoadLegendNames(legendItems);
			// The comma-joined title can grow with the number of boxes, so it is passed through
			// SForm.get_Shortened_Title. The Y axis is labelled "Observed Data".
			boxPlot.DrawBoxPlot(boxWin.Chart1, SForm.get_Shortened_Title(boxPlotTitle2), "", "Observed Data", useBoxWhisker, statEnabled, linenames, statTypes);
			boxWin.Show();
			LogMessage.LogInformation("Box Plot WND was generated!");
		}
		
		
		/// <summary>
		/// Draws the same box plot as menuBoxPlot_WND_Group, but opens one window per box. Each
		/// window's fifth reference line is that box's own value rather than the maximum over all
		/// boxes.
		/// </summary>
		private void menuBoxPlot_WND_Individual(ISelectedData selectedData)
		{			
			bool useBoxWhisker = (bool) varValTable[VAR.b_GF_BOXPLOT_WND_BW_FLAG];
			
			double boxNoNDValue;
			double[] boxNoNDValues;
			
			object[] boxNDYValues = null;
			object[] boxNoNDYValues = null;
			
			double[] boxNDYValuesArray = null;
			double[] boxNoNDYValuesArray = null;
			
			string[] legendItems = null;
			double[] boxNoNDStripped;
			string boxPlotTitle;
			
			int[] varColIndices = selectedData.GetXSelectedColIndices();
			int[] ndColIndices = selectedData.GetDetectColIndices();
			int groupVarColIndex = selectedData.GetGroupColVar();
			
			string[] boxGroupItems = null;
			string[] boxSpecialItems = null;
			
			dal.GetData(varColIndices, ndColIndices, groupVarColIndex, out boxNDYValues, 
			            out boxNoNDYValues, out boxGroupItems, out boxSpecialItems, true);

			object[] boxNoNDYValuesStripped = new object[boxNDYValues.Length];
			
			// Stores each box's value by index so the drawing loop can give every window its own
			// reference line.
			boxNoNDValues = new double[boxNDYValues.Length];
					
			for (int i = 0; i < boxNDYValues.Length; ++i)
			{
				boxNDYValuesArray = (double[])boxNDYValues[i];
				boxNoNDYValuesArray = (double[])boxNoNDYValues[i];
				if (statsLibOutputF.NonDetectStrip(boxNDYValuesArray, boxNoNDYValuesArray, 
				                                   out boxNoNDValue, out boxNoNDStripped))
				{
					boxNoNDValues[i] = boxNoNDValue;
					boxNoNDYValuesStripped[i] = boxNoNDStripped;
				}
				else
				{
					// As in the group variant, one failing box stops everything before any window
					// is opened.
					LogMessage.LogError("Unable to generate Box Plot!  Please check Data!");					
					return;
				}
			}  
			
			
			legendItems = new string[boxGroupItems.Length];
			// The line arrays are built once and reused for every window. Slots 0–3 are identical
			// across windows, and only slot 4 is overwritten per box.
			string[] linenames = new string[5];
			
			double[] statTypes = new double[5];
			
			bool[] statEnabled = new bool[5];
			statEnabled[0] = (bool) varValTable[VAR.b_GF_BOXPLOT_WND_CheckBox1];
			if (statEnabled[0])
			{
				statTypes[0] = (double) varValTable[VAR.d_GF_BOXPLOT_WND_Value1];
				linenames[0] = varValTable[VAR.t_GF_BOXPLOT_WND_Label1].ToString();
			}
				
			statEnabled[1] = (bool) varValTable[VAR.b_GF_BOXPLOT_WND_CheckBox2];
			if (statEnabled[1])
			{
				statTypes[1] = (double) varValTable[VAR.d_GF_BOXPLOT_WND_Value2];
				linenames[1] = varValTable[VAR.t_GF_BOXPLOT_WND_Label2].ToString();
			}
				
			statEnabled[2] = (bool) varValTable[VAR.b_GF_BOXPLOT_WND_CheckBox3];
			if (statEnabled[2])
			{
				statTypes[2] = (double) varValTable[VAR.d_GF_BOXPLOT_WND_Value3];
				linenames[2] = varValTable[VAR.t_GF_BOXPLOT_WND_Label3].ToString();
			}
				
			statEnabled[3] = (bool) varValTable[VAR.b_GF_BOXPLOT_WND_CheckBox4];
			if (statEnabled[3])
			{
				statTypes[3] = (double) varValTable[VAR.d_GF_BOXPLOT_WND_Value4];
				linenames[3] = varValTable[VAR.t_GF_BOXPLOT_WND_Label4].ToString();
			}
			
			// must be last
			statEnabled[4] = true;
			
			string boxWinTitle;
			
			for (int i = 0; i < boxGroupItems.Length; ++i)
			{
				// loop through each box generating graph
				legendItems[i] = boxGroupItems[i] + ((groupVarColIndex == -1) ? "" : " (") + boxSpecialItems[i] + ((groupVarColIndex == -1) ? "" : ")");
				// Window names are derived from the legend text, so two boxes with identical
				// labels request the same window name.
				boxWinTitle = "Box_" + legendItems[i];
				// Overwrites the shared slot 4 before each draw. This is why the arrays can be
				// reused without rebuilding them.
				statTypes[4] = boxNoNDValues[i];
				linenames[4] = "Maximum Non-Detect Value " + SForm.get_String(false, boxNoNDValues[i]).Trim();
			
				// generate the graph window
				Graph boxWin = (Graph) WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, boxWinTitle);
				GraphF boxPlot = new GraphF();
				// The chart gets a one-element array, so each window shows exactly one box.
				boxPlot.LoadYValuesArray(new object[1]{boxNoNDYValuesStripped[i]});
				boxPlot.LoadLegendNames(new string[1]{legendItems[i]});
				// This title is not passed through get_Shortened_Title, unlike the group
				// variant's.
				boxPlotTitle = "Box Plot for " + legendItems[i];
				boxPlot.DrawBoxPlot(boxWin.Chart1, boxPlotTitle, "", "Observed Data", useBoxWhisker, statEnabled, linenames, statTypes);
				boxWin.Show();
				LogMessage.LogInformation("Box Plot was generated for " + legendItems[i]);
			}
		}
		
		#region GOF Stats Menu Events
		/// <summary>
		/// Both GOF menu entries route to the same method, so the two items behave identically.
		/// </summary>
		private void menuGOF_Stats_Click(object sender, System.EventArgs e)
		{
			GOF_Stats_NoNDs();
		}
		
		private void menuGOF_FULL_GOF_Stats_Click(object sender, System.EventArgs e)
		{
			GOF_Stats_NoNDs();
		}
		
		/// <summary>
		/// Runs goodness-of-fit statistics on full data with no detect columns, writing one body
		/// section per selected variable or group into a single output window.
		/// </summary>
		private void GOF_Stats_NoNDs()
		{	
			// The empty-worksheet check runs before the selection form opens, so an empty sheet
			// never prompts the user.
			if(dal.isWorksheetEmpty(true))
			{
				LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
				return;
			}

			// A null selection ends the method with no window created and nothing logged.
			ISelectedData selectedData = GetUserVariablesSelection(SELECTION_FORM.VAR_SELECT_FORM, GUITYPE.GOF_STATS_FULL);
			if (selectedData != null)
			{
				Output output = (Output) WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "GOF_Stats_Full");
				IOutputFormatter opF = output;
				string filename = wioh.FileName;
				// The header must be written before the body loop, because the bodies are appended
				// into the same formatter.
				statsLibOutputF.menuGOF_FULL_Stats_Header(filename, opF, varValTable);
				
				int[] varIndices = selectedData.GetXSelectedColIndices();
				int groupColIndex = selectedData.GetGroupColVar();
				object[] Data;
				string[] varGroupItems;
				string[] varSpecialItems = null;
				string varGroup = "";
				
				
				// This overload has no detect columns and returns one double[] per variable, or
				// per group when a group column is chosen, with matching label arrays.
				dal.GetData(varIndices, groupColIndex, out Data, out varGroupItems, out varSpecialItems, true);
				
				for (int i = 0; i<Data.Length; i++)
				{
					double[] xData = (double[]) Data[i];
					// Same label rule as the box plots: "item (special)" when a group column is
					// set, otherwise the two strings joined directly.
					varGroup = varGroupItems[i] + ((groupColIndex == -1) ? "" : " (") + varSpecialItems[i] + ((groupColIndex == -1) ? "" : ")");
					
					statsLibOutputF.menuGOF_FULL_Stats_Body(xData, varGroup, opF, varValTable);
				}
				
				output.Show();
				LogMessage.LogInformation("Goodness-of-Fit Statistics for Full Data (without Non-detects) Generated!");				
			}
		}
		#endregion
		
		#region GOF wND Stats Menu Events
		/// <summary>
		/// Goodness-of-fit variant for data with non-detects. It adds a detect-column check and
		/// pairs each data array with its detect array.
		/// </summary>
		private void menuGOF_WND_GOF_Stats_Click(object sender, System.EventArgs e)
		{  
			if(dal.isWorksheetEmpty(true))
			{
				LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
				return;
			}
			// This second guard runs only after the empty check passes. It stops early when dal
			// finds no usable detect column, and the warning shows the expected D_ naming.
			if(!dal.hasDetData(true))
			{
				LogMessage.LogWarning("Worksheet does not have a valid ND column with data. For example: If variable = 'X', ND column could be 'D_X' or 'd_X'.");
				return;
			}
			
			ISelectedData selectedData = GetUserVariablesSelection(SELECTION_FORM.VAR_SELECT_DETECTS_FORM, GUITYPE.GOF_STATS_WND);
			if (selectedData != null)
			{
				Output output = (Output) WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "GOF_Stats_wND");				
				IOutputFormatter opF = output;
				string filename = wioh.FileName;
				statsLibOutputF.menuGOF_WND_Stats_Header(filename, opF, varValTable);

				int[] varIndices = selectedData.GetXSelectedColIndices();
				int[] ndIndices =  selectedData.GetDetectColIndices();
			    int groupColIndex = selectedData.GetGroupColVar();
				object[] varData;
				object[] ndData;
				string[] varGroupItems;
				string[] varSpecialItems = null;
				string varGroup = "";			
				
				// varData[i] and ndData[i] are parallel, so the loop can pair them by index.
				dal.GetData(varIndices, ndIndices, groupColIndex, out varData, out ndData, out varGroupItems, out varSpecialItems, true);
				
				for (int i = 0; i<varData.Length; i++)
				{
					double[] xData = (double[])varData[i];
					double[] ndData2 = (double[])ndData[i];
					varGroup = varGroupItems[i] + ((groupColIndex == -1) ? "" : " (") + varSpecialItems[i] + ((groupColIndex == -1) ? "" : ")");
					
					// Each body call receives the value array and its matching detect array for
					// one variable or group.
					statsLibOutputF.menuGOF_WND_Stats_Body(xData, ndData2, varGroup, opF, varValTable);
				}
				

				output.Show();
				LogMessage.LogInformation("Goodness-of-Fit Statistics for data with Non-Detects Generated!");
			}
		}		
		#endregion
		
		

		/****************
		 * OTHER
		 * **************/
		#region HT TS FULL Data Slippage Events
		private void menuHT_TS_FULL_Slippage_Click(object sender, System.EventArgs e)
		{		
			// Two-sample slippage test on full data, comparing exactly two samples taken either
			// from two variables or from two groups of one variable.
			if(dal.isWorksheetEmpty(true))
			{
				LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
				return;
			}
			// The BAC_AOC selection form supplies either two variables or one variable plus two
			// selected group items.
			ISelectedData selectedData = GetUserVariablesSelection(SELECTION_FORM.BAC_AOC_SELECT_FORM, GUITYPE.HT_TS_FULL_Slippage);
			if (selectedData != null)
			{
				Output output = (Output) WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "HT_Full_Slip");
				IOutputFormatter opF = output;
				string filename = wioh.FileName;
				statsLibOutputF.menuHT_TS_FULL_Slippage_Header(filename, opF, varValTable);
				int[] varIndices = selectedData.GetXSelectedColIndices();
				int groupColIndex = selectedData.GetGroupColVar();
				string[] groupColSelectedRowItems = selectedData.GetSelectedGroupItems();
				object[] Data;
				string[] varGroupItems;
				string[] varSpecialItems = null;
				string var1Group ="";
				double[] xData;
				double[] yData;
				string xName;
			
				
				// With one variable, the samples come from the group column: selected item 1 is
				// passed before item 0. GetData returns the two arrays and their labels directly.
				if (varIndices.Length == 1)
				{
					dal.GetData(varIndices[0], groupColIndex, groupColSelectedRowItems[1], groupColSelectedRowItems[0], out xData, out var1Group, out yData, out xName, true);
				}
				else
				{
					// With several variables only elements 0 and 1 are used. Element 1 supplies
					// xData and the var1Group label, and element 0 supplies yData and the xName
					// label.
					dal.GetData(varIndices, groupColIndex, out Data, out varGroupItems, out varSpecialItems, true);
					var1Group = varGroupItems[1] + ((groupColIndex == -1) ? "" : " (") + varSpecialItems[1] + ((groupColIndex == -1) ? "" : ")");
					xData = (double[]) Data[1];
					xName = varGroupItems[0] + ((groupColIndex == -1) ? "" : " (") + varSpecialItems[0] + ((groupColIndex == -1) ? "" : ")");
					yData = (double[]) Data[0];
				}
				
				// The body receives xData/var1Group from the second choice and yData/xName from
				// the first, matching the assignments above.
				statsLibOutputF.menuHT_TS_FULL_Slippage_Body(xData, yData, var1Group, xName, opF, varValTable);
				
				output.Show();
				LogMessage.LogInformation("Generated results!");
			}
		}
		#endregion
		#region HT TS FULL Data Quantile Events
		/// <summary>
		/// Both quantile menu items share HT_TS_Quantile, so they produce identical output.
		/// </summary>
		private void menuHT_TS_Quantile_Click(object sender, System.EventArgs e)
		{
			HT_TS_Quantile();
		}
		private void menuHT_TS_FULL_Quantile_Click(object sender, System.EventArgs e)
		{
			HT_TS_Quantile();
		}
		
		/// <summary>
		/// Same selection and data split as the full-data slippage handler, but the header and body
		/// produce the quantile test.
		/// </summary>
		private void HT_TS_Quantile()
		{
			if(dal.isWorksheetEmpty(true))
			{
				LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
				return;
			}
			
			ISelectedData selectedData = GetUserVariablesSelection(SELECTION_FORM.BAC_AOC_SELECT_FORM, GUITYPE.HT_TS_FULL_Quantile);
			if (selectedData != null)
			{
				Output output = (Output) WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "HT_Full_Quant");
				IOutputFormatter opF = output;
				string filename = wioh.FileName;
				statsLibOutputF.menuHT_TS_FULL_Quantile_Header(filename, opF, varValTable);
				
				int[] varIndices = selectedData.GetXSelectedColIndices();
				int groupColIndex = selectedData.GetGroupColVar();
				string[] groupColSelectedRowItems = selectedData.GetSelectedGroupItems();
				object[] Data;
				string[] varGroupItems;
				string[] varSpecialItems = null;
				string var1Group ="";
				double[] xData;
				double[] yData;
				string xName;
			
				
				if (varIndices.Length == 1)
				{
					// Same reversed group order as the slippage handler: item 1 is passed before
					// item 0.
					dal.GetData(varIndices[0], groupColIndex, groupColSelectedRowItems[1], groupColSelectedRowItems[0], out xData, out var1Group, out yData, out xName, true);
				}
				else
				{
					// Again only elements 0 and 1 are read: element 1 becomes xData/var1Group,
					// element 0 becomes yData/xName.
					dal.GetData(varIndices, groupColIndex, out Data, out varGroupItems, out varSpecialItems, true);
					var1Group = varGroupItems[1] + ((groupColIndex == -1) ? "" : " (") + varSpecialItems[1] + ((groupColIndex == -1) ? "" : ")");
					xData = (double[]) Data[1];
					xName = varGroupItems[0] + ((groupColIndex == -1) ? "" : " (") + varSpecialItems[0] + ((groupColIndex == -1) ? "" : ")");
					yData = (double[]) Data[0];
				}

				statsLibOutputF.menuHT_TS_FULL_Quantile_Body(xData, yData, var1Group, xName, opF, varValTable);
				output.Show();
				LogMessage.LogInformation("Generated results!");
			}
		}
		#endregion
		#region HT TS wND Data Slippage Events

		/// <summary>
		/// Two-sample slippage test with non-detects. Each sample carries a value array (y) and a
		/// detect array (x), taken from two variables or from two groups of one variable.
		/// </summary>
		private void menuHT_TS_WND_Slippage_Click(object sender, System.EventArgs e)
		{
			if(dal.isWorksheetEmpty(true))
			{
				LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
				return;
			}
			if(!dal.hasDetData(true))
			{
				LogMessage.LogWarning("Worksheet does not have a valid ND column with data. For example: If variable = 'X', ND column could be 'D_X' or 'd_X'.");
				return;
			}
			
			ISelectedData selectedData = GetUserVariablesSelection(SELECTION_FORM.BAC_AOC_SELECT_DETECTS_FORM,GUITYPE.HT_TS_WND_Slippage);
			if (selectedData != null)
			{
				Output output = (Output) WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "Slip_wND");
				IOutputFormatter opF = output;
				string filename = wioh.FileName;
				statsLibOutputF.menuHT_TS_WND_Slippage_Header(filename, opF, varValTable);
				
				// The first selected variable is needed by both branches. The ungrouped branch
				// also reads a second variable.
				int varIndex = selectedData.GetXSelectedColIndices()[0];
				int iGrpCol = selectedData.GetGroupColVar();
				int varIndex1;
				int varIndex2;
				int ndIndex1;
				int ndIndex2;
				double[] y1;
				double[] y2;
				double[] x1;
				double[] x2;
				string varname1;
				string varname2;
				int[] varIndices;
				int[] ndIndices;
				object[] Data;
				object[] ndData;
				string[] varGroupItems;
				string[] varSpecialItems;
				
				// Without a group column the user picked two variables, each with its own detect
				// column, and both pairs are fetched in one GetData call.
				if (iGrpCol == -1)
				{
					varIndex1 = varIndex;
					varIndex2 = selectedData.GetXSelectedColIndices()[1];
					ndIndex1 = selectedData.GetDetectColIndices()[0];
					ndIndex2 = selectedData.GetDetectColIndices()[1];
					
					y1 = null;
					y2 = null;
					x1 = null;
					x2 = null;
					varname1 = null;
					varname2 = null;

					// Element 0 of each index array is the first variable and its detect column,
					// and element 1 is the second. The casts below rely on this order.
					varIndices = new int[2]{varIndex1,varIndex2};
					ndIndices = new int[2]{ndIndex1,ndIndex2};
					Data = null;
					ndData = null;
					varGroupItems = null;
					varSpecialItems = null;
					
					dal.GetData(varIndices, ndIndices, iGrpCol, out Data, out ndData, out varGroupItems, out varSpecialItems, true);
					// Value arrays become y and detect arrays become x, index by index.
					y1 = (double[]) Data[0];
					x1 = (double[]) ndData[0];
					y2 = (double[]) Data[1];
					x2 = (double[]) ndData[1];
					varname1 = varGroupItems[0];
					varname2 = varGroupItems[1];

					// The second variable's data and name are passed before the first's, so the
					// body treats the later selection as its first sample.
					statsLibOutputF.menuHT_TS_WND_Slippage_Body(y2, x2, y1, x1, varname2, varname1, opF, varValTable);
					output.Show();
					LogMessage.LogInformation("Generated results!");
					// The early return keeps the grouped path below from also running and writing
					// a second result into the same window.
					return;
				}
				
				// else if Categorical was checked then create output only for the selected row
				ndIndex1 = selectedData.GetDetectColIndices()[0];
				y1 = null;
				x1 = null;
				string iGrpRowSel1 = selectedData.GetSelectedGroupItems()[0];
				string iGrpRowSel2 =  selectedData.GetSelectedGroupItems()[1];

				// This overload returns the variable name through varname2 together with both y/x
				// pairs, one pair per selected group item.
				dal.GetData(varIndex, ndIndex1, iGrpCol, iGrpRowSel1, iGrpRowSel2, out varname2, out y1, out x1, out y2, out x2, true);
				// Labels take the form "name(item)" with no space, e.g. "X" and "G1" give "X(G1)".
				// This differs from the " (" used in the other handlers.
				iGrpRowSel1 = varname2 + "(" +  iGrpRowSel1 + ")";
				iGrpRowSel2 = varname2 + "(" +  iGrpRowSel2 + ")";
				// As in the ungrouped branch, the second group's arrays and label come first.
				statsLibOutputF.menuHT_TS_WND_Slippage_Body(y2, x2, y1, x1, iGrpRowSel2, iGrpRowSel1, opF, varValTable);
				output.Show();
				LogMessage.LogInformation("Generated results!");
			}
		}
		#endregion
		#region HT TS wND Data Quantile Events
		
		/// <summary>
		/// Quantile counterpart of the non-detect slippage handler, with identical branching,
		/// ordering and labels; only the header and body calls differ.
		/// </summary>
		private void menuHT_TS_WND_Quantile_Click(object sender, System.EventArgs e)
		{
			if(dal.isWorksheetEmpty(true))
			{
				LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
				return;
			}
			if(!dal.hasDetData(true))
			{
				LogMessage.LogWarning("Worksheet does not have a valid ND column with data. For example: If variable = 'X', ND column could be 'D_X' or 'd_X'.");
				return;
			}
			
			ISelectedData selectedData = GetUserVariablesSelection(SELECTION_FORM.BAC_AOC_SELECT_DETECTS_FORM,GUITYPE.HT_TS_WND_Quantile);
			if (selectedData != null)
			{
				Output output = (Output) WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "Quant_wND");
				IOutputFormatter opF = output;
				string filename = wioh.FileName;
				statsLibOutputF.menuHT_TS_WND_Quantile_Header(filename, opF, varValTable);
				
				int varIndex = selectedData.GetXSelectedColIndices()[0];
				int iGrpCol = selectedData.GetGroupColVar();
				int varIndex1;
				int varIndex2;
				int ndIndex1;
				int ndIndex2;
				double[] y1;
				double[] y2;
				double[] x1;
				double[] x2;
				string varname1;
				string varname2;				
				int[] varIndices;
				int[] ndIndices;
				object[] Data;
				object[] ndData;
				string[] varGroupItems;
				string[] varSpecialItems;
				
				// Ungrouped path: two variables, each paired with its own detect column, fetched
				// together.
				if (iGrpCol == -1)
				{
					varIndex1 = varIndex;
					varIndex2 = selectedData.GetXSelectedColIndices()[1];
					ndIndex1 = selectedData.GetDetectColIndices()[0];
					ndIndex2 = selectedData.GetDetectColIndices()[1];

					y1 = null;
					y2 = null;
					x1 = null;
					x2 = null;
					varname1 = null;
					varname2 = null;

					varIndices = new int[2]{varIndex1,varIndex2};
					ndIndices = new int[2]{ndIndex1,ndIndex2};
					Data = null;
					ndData = null;
					varGroupItems = null;
					varSpecialItems = null;
					
					dal.GetData(varIndices, ndIndices, iGrpCol, out Data, out ndData, out varGroupItems, out varSpecialItems, true);
					y1 = (double[]) Data[0];
					x1 = (double[]) ndData[0];
					y2 = (double[]) Data[1];
					x2 = (double[]) ndData[1];
					varname1 = varGroupItems[0];
					varname2 = varGroupItems[1];
					
					// The second selection's arrays and name are passed first, matching the
					// slippage handler.
					statsLibOutputF.menuHT_TS_WND_Quantile_Body(y2, x2, y1, x1, varname2, varname1, opF, varValTable);
					
					output.Show();
					LogMessage.LogInformation("Generated results!");
					// The return keeps the grouped branch from writing a second result.
					return;
				}
				// else if Categorical was checked then create output only for the selected row
				ndIndex1 = selectedData.GetDetectColIndices()[0];
				y1 = null;
				x1 = null;
				string iGrpRowSel1 = selectedData.GetSelectedGroupItems()[0];
				string iGrpRowSel2 =  selectedData.GetSelectedGroupItems()[1];

				dal.GetData(varIndex, ndIndex1, iGrpCol, iGrpRowSel1, iGrpRowSel2, out varname2, out y1, out x1, out y2, out x2, true);
				// Produces "name(item)" labels with no space before the parenthesis.
				iGrpRowSel1 = varname2 + "(" +  iGrpRowSel1 + ")";
				iGrpRowSel2 = varname2 + "(" +  iGrpRowSel2 + ")";
				statsLibOutputF.menuHT_TS_WND_Quantile_Body(y2, x2, y1, x1, iGrpRowSel2, iGrpRowSel1, opF, varValTable);
				output.Show();
				LogMessage.LogInformation("Generated results!");
			}
			
		}
		#endregion
		
		#region HT_SS FULL Single Sample Student's t Test Event
		/// <summary>
		/// Both t-test menu items call HT_SS_T_Test and therefore behave identically.
		/// </summary>
		private void menuHT_SS_T_Test_Click(object sender, System.EventArgs e)
		{
			HT_SS_T_Test();
		}
		private void menuHT_SS_Full_T_Test_Click(object sender, System.EventArgs e)
		{			
			HT_SS_T_Test();
		}
		
		/// <summary>
		/// Single-sample t test on full data. It names the window by the stored form code and
		/// writes one body per variable or group.
		/// </summary>
		private void HT_SS_T_Test()
		{
			if(dal.isWorksheetEmpty(true))
			{
				LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
				return;
			}
			
			// The selection form opens before the window name is computed, so the form can change
			// the stored form code read just below.
			ISelectedData selectedData = GetUserVariablesSelection(SELECTION_FORM.SINGLE_VAR_SELECT_FORM,GUITYPE.HT_SS_FULL_t_Test);
			
			string winName = "HTSS_FULL_tTest";
			// Form codes 0–3 append F1, F2, SD or 2S, so code 2 gives "HTSS_FULL_tTestSD". Any
			// other code leaves the base name unchanged.
			switch ((int)varValTable[VAR.i_HT_SS_FULL_T_TEST_FORM_CODE])
			{
				case 0:
					winName += "F1";
					break;
				case 1:
					winName += "F2";
					break;
				case 2:
					winName += "SD";
					break;
				case 3:
					winName += "2S";
					break;
			}
			// The window name is computed even when the user cancels, but no window is created
			// unless a selection exists.
			if (selectedData != null)
			{
				Output output = (Output) WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, winName);
				IOutputFormatter opF = output;
				string filename = wioh.FileName;
				statsLibOutputF.menuHT_SS_FULL_t_Test_Header(filename, opF, varValTable);
				
				int[] varIndices = selectedData.GetXSelectedColIndices();
				int groupColIndex = selectedData.GetGroupColVar();
				object[] Data;
				string[] varGroupItems;
				string[] varSpecialItems = null;
				string varGroup = "";			
				
				// Each returned array is one variable, or one group when a group column is set.
				// The loop below writes them in order into the one window.
				dal.GetData(varIndices, groupColIndex, out Data, out varGroupItems, out varSpecialItems, true);
				
				for (int i = 0; i<Data.Length; i++)
				{
					double[] xData = (double[]) Data[i];
					varGroup = varGroupItems[i] + ((groupColIndex == -1) ? "" : " (") + varSpecialItems[i] + ((groupColIndex == -1) ? "" : ")");
					
					statsLibOutputF.menuHT_SS_FULL_t_Test_Body(xData, varGroup, opF, varValTable);
				}
				
				output.Show();
				LogMessage.LogInformation("Generated results!");
			}
		}
		#endregion
		#region HT_SS FULL Single Sample Proportion Test Event
		/// <summary>
		/// Both proportion menu items share HT_SS_Proportion.
		/// </summary>
		private void menuHT_SS_Proportion_Click(object sender, System.EventArgs e)
		{
			HT_SS_Proportion();
		}
		private void menuHT_SS_FULL_Proportion_Click(object sender, System.EventArgs e)
		{			
			HT_SS_Proportion();
		}
		
		/// <summary>
		/// Single-sample proportion test on full data. It follows the t-test flow, but its form
		/// code table has only three entries.
		/// </summary>
		private void HT_SS_Proportion()
		{
			if(dal.isWorksheetEmpty(true))
			{
				LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
				return;
			}
			
			ISelectedData selectedData = GetUserVariablesSelection(SELECTION_FORM.SINGLE_VAR_SELECT_FORM,GUITYPE.HT_SS_FULL_Proportion);
			string winName = "HTSS_FULL_Prop";
			// Codes 0–2 map to F1, F2 and 2S; there is no SD case. For example, code 2 gives
			// "HTSS_FULL_Prop2S".
			switch ((int)varValTable[VAR.i_HT_SS_FULL_PROP_FORM_CODE])
			{
				case 0:
					winName += "F1";
					break;
				case 1:
					winName += "F2";
					break;
				case 2:
					winName += "2S";
					break;
			}
			
			if (selectedData != null)
			{
				Output output = (Output) WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, winName);
				IOutputFormatter opF = output;
				string filename = wioh.FileName;
				statsLibOutputF.menuHT_SS_FULL_Proportion_Header(filename, opF, varValTable);
				
				int[] varIndices = selectedData.GetXSelectedColIndices();
				int groupColIndex = selectedData.GetGroupColVar();
				object[] Data;
				string[] varGroupItems;
				string[] varSpecialItems = null;
				string varGroup = "";			
				
				// Same grouping and label rule as the other single-sample handlers; one body is
				// written per returned array.
				dal.GetData(varIndices, groupColIndex, out Data, out varGroupItems, out varSpecialItems, true);
				
				for (int i = 0; i<Data.Length; i++)
				{
					double[] xData = (double[]) Data[i];
					varGroup = varGroupItems[i] + ((groupColIndex == -1) ? "" : " (") + varSpecialItems[i] + ((groupColIndex == -1) ? "" : ")");
					
					statsLibOutputF.menuHT_SS_FULL_Proportion_Body(xData, varGroup, opF, varValTable);
				}

				output.Show();
				LogMessage.LogInformation("Generated results!");
			}
		}
		#endregion
		#region HT_SS FULL Single Sample Sign Test Event
		/// <summary>
		/// Both sign-test menu items share HT_SS_Sign.
		/// </summary>
		private void menuHT_SS_Sign_Click(object sender, System.EventArgs e)
		{
			HT_SS_Sign();
		}
		private void menuHT_SS_Full_Sign_Click(object sender, System.EventArgs e)
		{			
			HT_SS_Sign();
		}
		
		/// <summary>
		/// Single-sample sign test on full data, with the same four-code window naming and
		/// per-group body loop as the t test.
		/// </summary>
		private void HT_SS_Sign()
		{
			if(dal.isWorksheetEmpty(true))
			{
				LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
				return;
			}
			
			ISelectedData selectedData = GetUserVariablesSelection(SELECTION_FORM.SINGLE_VAR_SELECT_FORM,GUITYPE.HT_SS_FULL_Sign);
			string winName = "HTSS_FULL_Sign";
			// Codes 0–3 append F1, F2, SD or 2S; for example, code 0 gives "HTSS_FULL_SignF1".
			switch ((int)varValTable[VAR.i_HT_SS_FULL_SIGN_FORM_CODE])
			{
				case 0:
					winName += "F1";
					break;
				case 1:
					winName += "F2";
					break;
				case 2:
					winName += "SD";
					break;
				case 3:
					winName += "2S";
					break;
			}
			
			if (selectedData != null)
			{
				Output output = (Output) WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, winName);
				IOutputFormatter opF = output;
				string filename = wioh.FileName;
				statsLibOutputF.menuHT_SS_FULL_Sign_Header(filename, opF, varValTable);
				
				int[] varIndices = selectedData.GetXSelectedColIndices();
				int groupColIndex = selectedData.GetGroupColVar();
				object[] Data;
				string[] varGroupItems;
				string[] varSpecialItems = null;
				string varGroup = "";			
				
				dal.GetData(varIndices, groupColIndex, out Data, out varGroupItems, out varSpecialItems, true);
				
				for (int i = 0; i<Data.Length; i++)
				{
					double[] xData = (double[]) Data[i];
					varGroup = varGroupItems[i] + ((groupColIndex == -1) ? "" : " (") + varSpecialItems[i] + ((groupColIndex == -1) ? "" : ")");
					
					statsLibOutputF.menuHT_SS_FULL_Sign_Body(xData, varGroup, opF, varValTable);
				}

				output.Show();
				LogMessage.LogInformation("Generated results!");
			}
		}
		#endregion
		
		#region HT_SS FULL Single Sample Wilcoxon Signed Rank Test Event
		/// <summary>
		/// Both Wilcoxon signed rank menu items share HT_SS_WSR.
		/// </summary>
		private void menuHT_SS_WSR_Click(object sender, System.EventArgs e)
		{
			HT_SS_WSR();
		}
		private void menuHT_SS_FULL_WSR_Click(object sender, System.EventArgs e)
		{			
			HT_SS_WSR();
		}
		
		/// <summary>
		/// Single-sample Wilcoxon signed rank test on full data, following the same selection,
		/// naming and body-loop pattern.
		/// </summary>
		private void HT_SS_WSR()
		{
			if(dal.isWorksheetEmpty(true))
			{
				LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
				return;
			}
			
			ISelectedData selectedData = GetUserVariablesSelection(SELECTION_FORM.SINGLE_VAR_SELECT_FORM,GUITYPE.HT_SS_FULL_WSR);
			// The base name ends in an underscore, so code 1 yields "HTSS_FULL_WSR_F2", unlike the
			// other single-sample window names.
			string winName = "HTSS_FULL_WSR_";
			switch ((int)varValTable[VAR.i_HT_SS_FULL_WSR_FORM_CODE])
			{
				case 0:
					winName += "F1";
					break;
				case 1:
					winName += "F2";
					break;
				case 2:
					winName += "SD";
					break;
				case 3:
					winName += "2S";
					break;
			}
			
			if (selectedData != null)
			{
				Output output = (Output) WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, winName);
				IOutputFormatter opF = output;
				string filename = wioh.FileName;
				statsLibOutputF.menuHT_SS_FULL_WSR_Header(filename, opF, varValTable);
				
				int[] varIndices = selectedData.GetXSelectedColIndices();
				int groupColIndex = selectedData.GetGroupColVar();
				object[] Data;
				string[] varGroupItems;
				string[] varSpecialItems = null;
				string varGroup = "";			
				
				dal.GetData(varIndices, groupColIndex, out Data, out varGroupItems, out varSpecialItems, true);
				
				for (int i = 0; i<Data.Length; i++)
				{
					double[] xData = (double[]) Data[i];
					varGroup = varGroupItems[i] + ((groupColIndex == -1) ? "" : " (") + varSpecialItems[i] + ((groupColIndex == -1) ? "" : ")");
					
					statsLibOutputF.menuHT_SS_FULL_WSR_Body(xData, varGroup, opF, varValTable);
				}
				
				output.Show();
				LogMessage.LogInformation("Generated results!");
			}
		}
		#endregion
		#region HT_SS FULL Single Sample Percentile Comparision Event
		
		/// <summary>
		/// Single-sample percentile comparison on full data. It uses the same four-code window
		/// naming and writes one body per variable or group.
		/// </summary>
		private void menuHT_SS_FULL_Percentile_Click(object sender, System.EventArgs e)
		{
			if(dal.isWorksheetEmpty(true))
			{
				LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
				return;
			}
			
			ISelectedData selectedData = GetUserVariablesSelection(SELECTION_FORM.SINGLE_VAR_SELECT_FORM,GUITYPE.HT_SS_FULL_Percentile);
			string winName = "HTSS_FULL_Perc";
			// Codes 0–3 append F1, F2, SD or 2S; for example, code 3 gives "HTSS_FULL_Perc2S".
			switch ((int)varValTable[VAR.i_HT_SS_FULL_PERC_FORM_CODE])
			{
				case 0:
					winName += "F1";
					break;
				case 1:
					winName += "F2";
					break;
				case 2:
					winName += "SD";
					break;
				case 3:
					winName += "2S";
					break;
			}
			
			
			if (selectedData != null)
			{
				Output output = (Output) WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, winName);
				IOutputFormatter opF = output;
				string filename = wioh.FileName;
				statsLibOutputF.menuHT_SS_FULL_Percentile_Header(filename, opF, varValTable);
				
				int[] varIndices = selectedData.GetXSelectedColIndices();
				int groupColIndex = selectedData.GetGroupColVar();
				object[] Data;
				string[] varGroupItems;
				string[] varSpecialItems = null;
				string varGroup = "";			
				
				// As in the other handlers, the arrays and labels come back in matching order, so
				// index i pairs data with its label.
				dal.GetData(varIndices, groupColIndex, out Data, out varGroupItems, out varSpecialItems, true);
				
				for (int i = 0; i<Data.Length; i++)
				{
					double[] xData = (double[]) Data[i];
					varGroup = varGroupItems[i] + ((groupColIndex == -1) ? "" : " (") + varSpecialItems[i] + ((groupColIndex == -1) ? "" : ")");
					
					statsLibOutputF.menuHT_SS_FULL_Percentile_Body(xData, varGroup, opF, varValTable);
				}
				
				output.Show();
				LogMessage.LogInformation("Generated results!");
			}
		}
		#endregion
	}
}
