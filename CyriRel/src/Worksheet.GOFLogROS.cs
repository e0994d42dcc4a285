using System;
using System.Windows.Forms;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Activation;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;
using FarPoint.Win;
using ChartFX.WinForms;
using BlockA;
using BlockC;
namespace CyriRel
{
    /// <summary>
    /// Summary description for Worksheet.
    /// </summary>
    public partial class Worksheet : System.Windows.Forms.Form
    {
		/// <summary>
		/// Opens one Lognormal Q-Q window per column using detected-only statistics. Unlike the ROS
		/// variants, no detect flags are passed to the graph.
		/// </summary>
		private void menuGOF_WND_Lognormal_Individual(ISelectedData selectedData)
		{
			//Initialize Variables that are used to control QQ Plot build up
			bool BW_FLAG = (bool) varValTable[VAR.b_GOF_WND_LOG_BW_FLAG];
			bool isRegressLineEnabled = (bool) varValTable[VAR.b_GOF_WND_LOG_REGRESS_LINE];

			//Initialize QQ Plot information
			string strTitle;
			string strData1_Title = "Lognormal Q-Q Plot";
			string strData2_info = " with NDs\nStatistics using Detected Data";
			string strX_Axis = "Theoretical Quantiles (Standard Normal)";
			string strY_Axis = "Ordered Observations";
			string strWindowDef;

			//Initialize Data variables used to build up graph

			//Get Raw Data columns
			int[] dataCols = selectedData.GetXSelectedColIndices();
			int[] DTCol = selectedData.GetDetectColIndices();
			int GroupCol = selectedData.GetGroupColVar();

			//Retrieve raw data from dal
			object[] obj;
			object[] obj2;
			string[] columnNames;
			string[] groupNames = null;
			// The first object array holds detected data and the second holds the paired
			// non-detect data; both are index-aligned with columnNames.
			dal.GetData(dataCols, DTCol, GroupCol, out obj, out obj2, out columnNames, out groupNames, true);


			//Initialize QQ Plot arrays
			object[] x_obj = new object[obj.Length];
			object[] y_obj = new object[obj.Length];
			AnalysisStudy[] as_obj = new AnalysisStudy[obj.Length];
		
			string[] newCN = new string[obj.Length];
			//New names
			for(int i=0;i<obj.Length;i++) 
				newCN[i] = columnNames[i] + (GroupCol == -1 ? "" : " ("+groupNames[i] + ")");


			//Declare variables that are used to transfer data from statsLibOutputF function
			double[] x_values;
			double[] y_values;
			string[] results;

			//Variable to hold ND percentage
			double ND_PCT;

			//Iterate through all data column(s)
			for (int i=0; i<obj.Length;i++)
			{
				//Split into Detected and Non-Detected pair for each column
				double[] data1 = (double[])obj[i];
				double[] data2 = (double[])obj2[i];
				

				//Call statistics function for Global Test
				statsLibOutputF.menuGOF_WND_Lognormal(data1, data2, varValTable, out x_values, out y_values, out results, out ND_PCT);

				//Load output if it's available
				if (x_values == null || x_values.Length == 0)
				{
					//Add to log if results return with errors. For example GOF test not possible
					LogMessage.LogWarning("Encountered problems with data in column: " + newCN[i] + ". Check the data!");
				}
				else
				{
					//Store x and y values into analysis study object
					AnalysisStudy as1 = new AnalysisStudy();
					//Add stats to as1
					as1.AddTitle(newCN[i]);
					//Add messages from results into analysis study object
					for (int j=0;j<results.Length;j++) as1.AddMessage(results[j]);


					x_obj[i] = x_values;
					y_obj[i] = y_values;
					as_obj[i] = as1;


					//Build graph window
					strWindowDef = "LogQQ_" + newCN[i];
					Graph win1 = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, strWindowDef);

					strTitle = strData1_Title + " for " + newCN[i] + strData2_info;

					//Build and Load QQ Graph
					GraphF g = new GraphF();
					g.LoadXValuesArray(new object[] {x_obj[i]});
					g.LoadYValuesArray(new object[] {y_obj[i]});
					g.LoadLegendNames(new string[] {newCN[i]});
					g.LoadASArray(new AnalysisStudy[] {as_obj[i]});
			
					// DrawQQPlot gets false for its fifth argument and no detect flags, so all
					// plotted points are treated the same.
					g.DrawQQPlot(win1.Chart1, strTitle, strX_Axis, strY_Axis, false, isRegressLineEnabled, BW_FLAG);

					win1.Show();

					LogMessage.LogInformation("Q-Q Plot graph for " + newCN[i] + " was generated!");
				}
			}

		}


		private void menuGOF_WND_ROS_Normal_Click(object sender, System.EventArgs e)
		{
			//Check for empty worksheet
			if (dal.isWorksheetEmpty(true))
			{
				LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
				return;
			}

			//Check for empty detects
			if (!dal.hasDetData(true))
			{
				// Both Normal click handlers require a detect column before showing the selection
				// form; the message lists the "D_" and "d_" name prefixes as examples.
				LogMessage.LogWarning("Worksheet does not have a valid ND column with data. For example: If variable = 'X', ND column could be 'D_X' or 'd_X'.");
				return;
			}
			
			//Get var selection
			ISelectedData selectedData = GetUserVariablesSelection(SELECTION_FORM.VAR_SELECT_DETECTS_FORM,GUITYPE.GOF_WND_LROS_Normal);
			
			//if user pressed cancel -> exit
			if (selectedData == null) return;

			// The group flag is read after the selection form closes, so a change made in that
			// form applies to this run; true draws one combined chart, false draws one chart per
			// column.
			try
			{
			if ((bool) varValTable[VAR.b_GOF_WND_LROS_NORMAL_GRP_FLAG])
				menuGOF_WND_ROS_Normal_Group(selectedData);			//Call Group Option
			else
				menuGOF_WND_ROS_Normal_Individual(selectedData);		//Call Individual Option
			}
			catch (System.ComponentModel.LicenseException ex)
			{
				Graph.Refused(this, ex);
			}
		}

		/// <summary>
		/// Draws every selected column on one Normal Q-Q chart using Log ROS data. A column the
		/// stats call rejects is logged and skipped, and the remaining columns are still plotted.
		/// </summary>
		private void menuGOF_WND_ROS_Normal_Group(ISelectedData selectedData)
		{
			//Initialize Variables that are used to control QQ Plot build up
			bool BW_FLAG = (bool) varValTable[VAR.b_GOF_WND_LROS_NORMAL_BW_FLAG];
			bool isRegressLineEnabled = (bool) varValTable[VAR.b_GOF_WND_LROS_NORMAL_REGRESS_LINE];
			bool isMultipleGraph = false;
			//Initialize QQ Plot information (titles of the graph)
			string strTitle = "";
			string strSelection = "";
			string strData1_Title = "Normal Q-Q Plot using Log ROS Method for ";
			string strData1_Title2 = "Normal Q-Q Plots using Log ROS Method\nfor ";
			string strX_Axis = "Theoretical Quantiles (Standard Normal)";
			string strY_Axis = "Ordered Observations";

			//Initialize Data variables used to build up graph

			//Get Raw Data columns
			int[] dataCols = selectedData.GetXSelectedColIndices();
			int[] DTCol = selectedData.GetDetectColIndices();
			int GroupCol = selectedData.GetGroupColVar();

			//Retrieve raw data from dal
			object[] DtData;
			object[] Ros;
			string[] groupNames;
			string[] columnNames = null;
			// In this method the first name array returned is the base label and the second is
			// appended in parentheses, which is the reverse of the individual methods' naming.
			dal.GetData(dataCols, DTCol, GroupCol, out DtData, out Ros, out groupNames, out columnNames , true);


			//Initialize QQ Plot arrays
			object[] x_obj = new object[DtData.Length];
			object[] y_obj = new object[DtData.Length];
			object[] dxy_obj = new object[DtData.Length];
			AnalysisStudy[] as_obj = new AnalysisStudy[DtData.Length];
			
        
			string[] newCN = new string[DtData.Length];
			//New names
			for(int i=0;i<DtData.Length;i++) 
				newCN[i] = groupNames[i] + (GroupCol == -1 ? "" : " ("+columnNames[i] + ")");

			//Declare variables that are used to transfer data from statsLibOutputF function
			double[] x_values;
			double[] y_values;
			double[] dxy_values;
			string[] results;

			//Iterate through all data column(s)
			for (int i=0; i<DtData.Length;i++)
			{

				//Split into Detected and Non-Detected pair for each column
				double[] data1 = (double[])DtData[i];
				// The two object arrays from GetData are index-aligned, so Ros[i] belongs to
				// DtData[i].
				double[] data2 = (double[])Ros[i];


				//Call statistics function for Global Test
				statsLibOutputF.menuGOF_WND_LROS_Normal(data1, data2, varValTable, out x_values, out y_values, out dxy_values, out results);

				//Load output if it's available
				if (x_values == null || x_values.Length == 0)
				{
					//Add to log if results return with errors. For example GOF test not possible
					LogMessage.LogWarning("Encountered problems with data in column: " + newCN[i] + ". Check the data!");
					// Skipping leaves x_obj[i], y_obj[i], dxy_obj[i] and as_obj[i] null. This
					// keeps every array index-aligned with newCN for the graph loaders.
					continue;
				}
				else
				{
					// A separator is added only after an earlier column has succeeded, so skipped
					// columns leave no stray commas. With "A" ok, "B" failing and "C" ok, the
					// result is "A, C".
					if (strSelection.Length > 0) 
					{
						// The plural title is used only when at least two columns produced data,
						// even if more were selected.
						isMultipleGraph = true;
						strSelection += ", ";
					}

					strSelection += newCN[i];

					//Store x and y values into analysis study object
					AnalysisStudy as1 = new AnalysisStudy();
					//Add stats to as1
					as1.AddTitle(newCN[i]);
					//Add messages from results into analysis study object
					for (int j=0;j<results.Length;j++) as1.AddMessage(results[j]);

					x_obj[i] = x_values;
					y_obj[i] = y_values;
					dxy_obj[i] = dxy_values;
					as_obj[i] = as1;
				}
			}

			// Example: successes "A" and "B" give "Normal Q-Q Plots using Log ROS Method\nfor A,
			// B"; "A" alone gives "Normal Q-Q Plot using Log ROS Method for A".
			if (isMultipleGraph)
				strTitle = strData1_Title2 + strSelection;
			else
				strTitle = strData1_Title + strSelection;

			//Build graph window
			Graph win1 = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, "NormQQ_Group");
			//Build and Load QQ Graph
			GraphF g = new GraphF();
			// All five arrays must have the same length and order, because the graph pairs them by
			// index to match x, y, detect flags, legend and study.
			g.LoadXValuesArray(x_obj);
			g.LoadYValuesArray(y_obj);
			g.LoadDXYValuesArray(dxy_obj);
			g.LoadLegendNames(newCN);
			g.LoadASArray(as_obj);
			
			// DrawQQPlotDetects takes the detect/non-detect flags loaded through
			// LoadDXYValuesArray, so non-detects can be drawn apart from detects.
			g.DrawQQPlotDetects(win1.Chart1, strTitle, strX_Axis, strY_Axis, isRegressLineEnabled, BW_FLAG);

			win1.Show();

			LogMessage.LogInformation("Normal Q-Q Plot Graph for Group using Log ROS was generated!");
		}

		/// <summary>
		/// Opens one Normal Q-Q window per column using Log ROS data. A column that fails is logged
		/// and skipped, and the other columns still get their own windows.
		/// </summary>
		private void menuGOF_WND_ROS_Normal_Individual(ISelectedData selectedData)
		{
			//Initialize Variables that are used to control QQ Plot build up
			bool BW_FLAG = (bool) varValTable[VAR.b_GOF_WND_LROS_NORMAL_BW_FLAG];
			bool isRegressLineEnabled = (bool) varValTable[VAR.b_GOF_WND_LROS_NORMAL_REGRESS_LINE];

			//Initialize QQ Plot information
			string strTitle;
			string strData1_Title = "Normal Q-Q Plot for ";
			string strData2_info = "\nStatistics using Log ROS Method";
			string strWindowDef;
			string strX_Axis = "Theoretical Quantiles (Standard Normal)";
			string strY_Axis = "Ordered Observations";

			//Initialize Data variables used to build up graph

			//Get Raw Data columns
			int[] dataCols = selectedData.GetXSelectedColIndices();
			int[] DTCol = selectedData.GetDetectColIndices();
			int GroupCol = selectedData.GetGroupColVar();

			//Retrieve raw data from dal
			//DetData<Var1, DetVar1, Var2, DetVar2, ..... => object1<double[]>
			//Ros <Ros_Var1, Ros_Var2, .... => object2<double[]>
			//GroupNames, <x,x,x,x
			// ColumnNames, <x,x,x,x
			object[] obj;		//DetData
			object[] Ros;
			string[] columnNames = null;
			string[] groupNames = null;
			// Here the first name array is the column name and the second is the group name, so
			// labels read "column (group)".
			dal.GetData(dataCols, DTCol, GroupCol, out obj, out Ros, out columnNames, out groupNames, true);

			//Initialize QQ Plot arrays
			object[] x_obj = new object[obj.Length];
			object[] y_obj = new object[obj.Length];
			object[] dxy_obj = new object[obj.Length];
			AnalysisStudy[] as_obj = new AnalysisStudy[obj.Length];
		
			string[] newCN = new string[obj.Length];
			//New names
			for(int i=0;i<obj.Length;i++) 
				newCN[i] = columnNames[i] + (GroupCol == -1 ? "" : " ("+groupNames[i] + ")");


			//Declare variables that are used to transfer data from statsLibOutputF function
			double[] x_values;
			double[] y_values;
			double[] dxy_values;
			string[] results;

			//Iterate through all data column(s)
			for (int i=0; i<obj.Length;i++)
			{
					//Split into Detected and Non-Detected pair for each column
					double[] data1 = (double[])obj[i];
					double[] data2 = (double[])Ros[i];
				

					//Call statistics function for Global Test
					statsLibOutputF.menuGOF_WND_LROS_Normal(data1, data2, varValTable, out x_values, out y_values, out dxy_values, out results);

					//Load output if it's available
					if (x_values == null || x_values.Length == 0)
					{
						//Add to log if results return with errors. For example GOF test not possible
						LogMessage.LogWarning("Encountered problems with data in column: " + newCN[i] + ". Check the data!");
						continue;
					}
					else
					{
						//Store x and y values into analysis study object
						AnalysisStudy as1 = new AnalysisStudy();
						//Add stats to as1
						as1.AddTitle(newCN[i]);
						//Add messages from results into analysis study object
						for (int j=0;j<results.Length;j++) as1.AddMessage(results[j]);

						x_obj[i] = x_values;
						y_obj[i] = y_values;
						dxy_obj[i] = dxy_values;
						as_obj[i] = as1;


						//Build graph window
						strWindowDef = "NormQQ_" + newCN[i];
						Graph win1 = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, strWindowDef);

						strTitle = strData1_Title + newCN[i] + strData2_info;

						//Build and Load QQ Graph
						GraphF g = new GraphF();
						// Each array is wrapped as a one-element array so the same multi-series
						// loaders can draw a single series.
						g.LoadXValuesArray(new object[] {x_obj[i]});
						g.LoadYValuesArray(new object[] {y_obj[i]});
						g.LoadDXYValuesArray(new object[] {dxy_obj[i]});
						g.LoadLegendNames(new string[] {newCN[i]});
						g.LoadASArray(new AnalysisStudy[] {as_obj[i]});
			
						g.DrawQQPlotDetects(win1.Chart1, strTitle, strX_Axis, strY_Axis, isRegressLineEnabled, BW_FLAG);

						win1.Show();

						LogMessage.LogInformation("Normal Q-Q Plot graph for " + newCN[i] + " using Log ROS was generated!");
					}
			}
		}

		/// <summary>
		/// Same flow as the Normal Log ROS entry: check the worksheet, get the selection, then
		/// branch on the Gamma group flag.
		/// </summary>
		private void menuGOF_WND_ROS_Gamma_Click(object sender, System.EventArgs e)
		{
			//Check for empty worksheet
			if (dal.isWorksheetEmpty(true))
			{
				LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
				return;
			}

			//Get var selection
			ISelectedData selectedData = GetUserVariablesSelection(SELECTION_FORM.VAR_SELECT_DETECTS_FORM, GUITYPE.GOF_WND_LROS_Gamma);

			//if user pressed cancel -> exit
			if (selectedData == null) return;
		
			try
			{
			if ((bool) varValTable[VAR.b_GOF_WND_LROS_GAMMA_GRP_FLAG])
				menuGOF_WND_ROS_Gamma_Group(selectedData);					//Call Group Option
			else
				menuGOF_WND_ROS_Gamma_Individual(selectedData);				//Call Individual Option
			}
			catch (System.ComponentModel.LicenseException ex)
			{
				Graph.Refused(this, ex);
			}
		}

		/// <summary>
		/// Draws every selected column on one Gamma Q-Q chart using Log ROS data. Failing columns
		/// are logged and skipped, and their slots stay null.
		/// </summary>
		private void menuGOF_WND_ROS_Gamma_Group(ISelectedData selectedData)
		{
			//Initialize Variables that are used to control QQ Plot build up
			bool BW_FLAG = (bool) varValTable[VAR.b_GOF_WND_LROS_GAMMA_BW_FLAG];
			bool isRegressLineEnabled = (bool) varValTable[VAR.b_GOF_WND_LROS_GAMMA_REGRESS_LINE];
			bool isMultipleGraph = false;
			//Initialize QQ Plot information (titles of the graph)
			string strTitle = "";
			string strSelection = "";
			string strData1_Title = "Gamma Q-Q Plot using Log ROS Method for ";
			string strData1_Title2 = "Gamma Q-Q Plots using Log ROS Method\nfor ";
			string strWindowDef;
			string strX_Axis = "Theoretical Quantiles of Gamma Distribution";
			string strY_Axis = "Ordered Observations";

			//Initialize Data variables used to build up graph

			//Get Raw Data columns
			int[] dataCols = selectedData.GetXSelectedColIndices();
			int[] DTCol = selectedData.GetDetectColIndices();
			int GroupCol = selectedData.GetGroupColVar();

			//Retrieve raw data from dal
			object[] x_obj;
			object[] y_obj;
			string[] groupNames;
			string[] columnNames;
			// Here x_obj and y_obj hold the raw detect data and the Log ROS data, not plot
			// coordinates. The plot output goes into the *_out arrays.
			dal.GetData(dataCols, DTCol, GroupCol, out x_obj, out y_obj, out groupNames, out columnNames, true);


			//Initialize QQ Plot arrays
			object[] x_obj_out = new object[x_obj.Length];
			object[] y_obj_out = new object[x_obj.Length];
			object[] dxy_obj_out = new object[x_obj.Length];
			AnalysisStudy[] as_obj = new AnalysisStudy[x_obj.Length];
		
			string[] newCN = new string[x_obj.Length];
			//New names
			for(int i=0;i<x_obj.Length;i++) 
				newCN[i] = groupNames[i] + (GroupCol == -1 ? "" : " ("+columnNames[i] + ")");


			//Declare variables that are used to transfer data from statsLibOutputF function
			double[] x_values;
			double[] y_values;
			double[] dxy_values;
			string[] results;

			//Iterate through all data column(s)
			for (int i=0; i<x_obj.Length;i++)
			{

				//Split into Detected and Non-Detected pair for each column
				double[] data1 = (double[])x_obj[i];
				double[] data2 = (double[])y_obj[i];


				//Call statistics function for Global Test
				statsLibOutputF.menuGOF_WND_LROS_Gamma(data1, data2, varValTable, out x_values, out y_values, out dxy_values, out results);

				//Load output if it's available
				if (x_values == null || x_values.Length == 0)
				{
					//Add to log if results return with errors. For example GOF test not possible
					LogMessage.LogWarning("Encountered problems with data in column: " + newCN[i] + ". Check the data!");
					continue;
				}
				else
				{
					// The separator and plural flag depend only on earlier successes, not on the
					// loop index.
					if (strSelection.Length > 0) 
					{
						isMultipleGraph = true;
						strSelection += ", ";
					}

					strSelection += newCN[i];

					//Store x and y values into analysis study object
					AnalysisStudy as1 = new AnalysisStudy();
					//Add stats to as1
					as1.AddTitle(newCN[i]);
					//Add messages from results into analysis study object
					for (int j=0;j<results.Length;j++) as1.AddMessage(results[j]);

					x_obj_out[i] = x_values;
					y_obj_out[i] = y_values;
					dxy_obj_out[i] = dxy_values;
					as_obj[i] = as1;
				}
			}

			if (isMultipleGraph)
				strTitle = strData1_Title2 + strSelection;
			else
				strTitle = strData1_Title + strSelection;


			//Build graph window
			strWindowDef = "GammaQQ_Group";
			Graph win1 = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, strWindowDef);
			//Build and Load QQ Graph
			GraphF g = new GraphF();
			g.LoadXValuesArray(x_obj_out);
			g.LoadYValuesArray(y_obj_out);
			g.LoadDXYValuesArray(dxy_obj_out);
			g.LoadLegendNames(newCN);
			g.LoadASArray(as_obj);
			
			g.DrawQQPlotDetects(win1.Chart1, strTitle, strX_Axis, strY_Axis, isRegressLineEnabled, BW_FLAG);

			win1.Show();

			LogMessage.LogInformation("Gamma Q-Q Plot Graph for Group using Log ROS was generated!");
		}

		/// <summary>
		/// Opens one Gamma Q-Q window per column using Log ROS data. On the x axis are gamma
		/// quantiles, not standard normal ones.
		/// </summary>
		private void menuGOF_WND_ROS_Gamma_Individual(ISelectedData selectedData)
		{
			//Initialize Variables that are used to control QQ Plot build up
			bool BW_FLAG = (bool) varValTable[VAR.b_GOF_WND_LROS_GAMMA_BW_FLAG];
			bool isRegressLineEnabled = (bool) varValTable[VAR.b_GOF_WND_LROS_GAMMA_REGRESS_LINE];

			//Initialize QQ Plot information
			string strTitle;
			string strData1_Title = "Gamma Q-Q Plot for ";
			string strData2_info = "\nStatistics using Log ROS Method";
			string strWindowDef;
			string strX_Axis = "Theoretical Quantiles of Gamma Distribution";
			string strY_Axis = "Ordered Observations";

			//Initialize Data variables used to build up graph

			//Get Raw Data columns
			int[] dataCols = selectedData.GetXSelectedColIndices();
			int[] DTCol = selectedData.GetDetectColIndices();
			int GroupCol = selectedData.GetGroupColVar();

			//Retrieve raw data from dal
			object[] obj;
			object[] obj2;
			string[] columnNames = null;
			string[] groupNames = null;
			dal.GetData(dataCols, DTCol, GroupCol, out obj, out obj2, out columnNames, out groupNames, true);

			//Initialize QQ Plot arrays
			object[] x_obj = new object[obj.Length];
			object[] y_obj = new object[obj.Length];
			object[] dxy_obj = new object[obj.Length];
			AnalysisStudy[] as_obj = new AnalysisStudy[obj.Length];
		
			string[] newCN = new string[obj.Length];
			//New names
			for(int i=0;i<obj.Length;i++) 
				newCN[i] = columnNames[i] + (GroupCol == -1 ? "" : " ("+groupNames[i] + ")");

			//Declare variables that are used to transfer data from statsLibOutputF function
			double[] x_values;
			double[] y_values;
			double[] dxy_values;
			string[] results;

			//Iterate through all data column(s)
			for (int i=0; i<obj.Length;i++)
			{
					//Split into Detected and Non-Detected pair for each column
					double[] data1 = (double[])obj[i];
					double[] data2 = (double[])obj2[i];
				

					//Call statistics function for Global Test
					statsLibOutputF.menuGOF_WND_LROS_Gamma(data1, data2, varValTable, out x_values, out y_values, out dxy_values, out results);

					//Load output if it's available
					if (x_values == null || x_values.Length == 0)
					{
						//Add to log if results return with errors. For example GOF test not possible
						LogMessage.LogWarning("Encountered problems with data in column: " + newCN[i] + ". Check the data!");
						continue;
					}
					else
					{
						//Store x and y values into analysis study object
						AnalysisStudy as1 = new AnalysisStudy();
						//Add stats to as1
						as1.AddTitle(newCN[i]);
						//Add messages from results into analysis study object
						for (int j=0;j<results.Length;j++) as1.AddMessage(results[j]);

						x_obj[i] = x_values;
						y_obj[i] = y_values;
						dxy_obj[i] = dxy_values;
						as_obj[i] = as1;


						//Build graph window
						strWindowDef = "GammaQQ_" + newCN[i];
						Graph win1 = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, strWindowDef);

						strTitle = strData1_Title + newCN[i] + strData2_info;

						//Build and Load QQ Graph
						GraphF g = new GraphF();
						g.LoadXValuesArray(new object[] {x_obj[i]});
						g.LoadYValuesArray(new object[] {y_obj[i]});
						g.LoadDXYValuesArray(new object[] {dxy_obj[i]});
						g.LoadLegendNames(new string[] {newCN[i]});
						g.LoadASArray(new AnalysisStudy[] {as_obj[i]});
			
						g.DrawQQPlotDetects(win1.Chart1, strTitle, strX_Axis, strY_Axis, isRegressLineEnabled, BW_FLAG);

						win1.Show();

						LogMessage.LogInformation("Gamma Q-Q Plot graph for " + newCN[i] + " using Log ROS was generated!");
					}
			}
		}



        private void menuGOF_WND_ROS_Lognormal_Click(object sender, System.EventArgs e)
		{
			//Check for empty worksheet
			if (dal.isWorksheetEmpty(true))
			{
				LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
				return;
			}

			//Get var selection
			ISelectedData selectedData = GetUserVariablesSelection(SELECTION_FORM.VAR_SELECT_DETECTS_FORM, GUITYPE.GOF_WND_LROS_Lognormal);

			//if user pressed cancel -> exit
			if (selectedData == null) return;

			// The Lognormal Log ROS flag picks between one combined chart and one chart per
			// column.
			try
			{
			if ((bool) varValTable[VAR.b_GOF_WND_LROS_LOG_GRP_FLAG])
				menuGOF_WND_LROS_Lognormal_Group(selectedData);			//Call Group Option
			else
				menuGOF_WND_LROS_Lognormal_Individual(selectedData);		//Call Individual Option
			}
			catch (System.ComponentModel.LicenseException ex)
			{
				Graph.Refused(this, ex);
			}
        }
		
		/// <summary>
		/// Draws every selected column on one Lognormal Q-Q chart using Log ROS data. The x axis is
		/// standard normal quantiles, and failing columns are skipped.
		/// </summary>
		private void menuGOF_WND_LROS_Lognormal_Group(ISelectedData selectedData)
		{
			//Initialize Variables that are used to control QQ Plot build up
			bool BW_FLAG = (bool) varValTable[VAR.b_GOF_WND_LROS_LOG_BW_FLAG];
			bool isRegressLineEnabled = (bool) varValTable[VAR.b_GOF_WND_LROS_LOG_REGRESS_LINE];
			bool isMultipleGraph = false;
			//Initialize QQ Plot information (titles of the graph)
			string strTitle = "";
			string strSelection = "";
			string strData1_Title = "Lognormal Q-Q Plot using Log ROS Method for ";
			string strData1_Title2 = "Lognormal Q-Q Plots using Log ROS Method\nfor ";
			string strWindowDef;
			string strX_Axis = "Theoretical Quantiles (Standard Normal)";
			string strY_Axis = "Ordered Observations";

			//Initialize Data variables used to build up graph

			//Get Raw Data columns
			int[] dataCols = selectedData.GetXSelectedColIndices();
			int[] DTCol = selectedData.GetDetectColIndices();
			int GroupCol = selectedData.GetGroupColVar();

			//Retrieve raw data from dal
			object[] x_obj;
			object[] y_obj;
			string[] groupNames;
			string[] columnNames;
			dal.GetData(dataCols, DTCol, GroupCol, out x_obj, out y_obj, out groupNames, out columnNames, true);


			//Initialize QQ Plot arrays
			object[] x_obj_out = new object[x_obj.Length];
			object[] y_obj_out = new object[x_obj.Length];
			object[] dxy_obj_out = new object[x_obj.Length];
			AnalysisStudy[] as_obj = new AnalysisStudy[x_obj.Length];
		
			string[] newCN = new string[x_obj.Length];
			//New names
			for(int i=0;i<x_obj.Length;i++) 
				newCN[i] = groupNames[i] + (GroupCol == -1 ? "" : " ("+columnNames[i]+ ")");


			//Declare variables that are used to transfer data from statsLibOutputF function
			double[] x_values;
			double[] y_values;
			double[] dxy_values;
			string[] results;

			//Iterate through all data column(s)
			for (int i=0; i<x_obj.Length;i++)
			{

				//Split into Detected and Non-Detected pair for each column
				double[] data1 = (double[])x_obj[i];
				double[] data2 = (double[])y_obj[i];


				//Call statistics function for Global Test
				statsLibOutputF.menuGOF_WND_LROS_Lognormal(data1, data2, varValTable, out x_values, out y_values, out dxy_values, out results);

				//Load output if it's available
				if (x_values == null || x_values.Length == 0)
				{
					//Add to log if results return with errors. For example GOF test not possible
					LogMessage.LogWarning("Encountered problems with data in column: " + newCN[i] + ". Check the data!");
					continue;
				}
				else
				{
					if (strSelection.Length > 0) 
					{
						isMultipleGraph = true;
						strSelection += ", ";
					}

					strSelection += newCN[i];

					//Store x and y values into analysis study object
					AnalysisStudy as1 = new AnalysisStudy();
					//Add stats to as1
					as1.AddTitle(newCN[i]);
					//Add messages from results into analysis study object
					for (int j=0;j<results.Length;j++) as1.AddMessage(results[j]);

					x_obj_out[i] = x_values;
					y_obj_out[i] = y_values;
					dxy_obj_out[i] = dxy_values;
					as_obj[i] = as1;
				}
			}

			if (isMultipleGraph)
				strTitle = strData1_Title2 + strSelection;
			else
				strTitle = strData1_Title + strSelection;

			//Build graph window
			strWindowDef = "LogQQ_Group";
			Graph win1 = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, strWindowDef);
			//Build and Load QQ Graph
			GraphF g = new GraphF();
			g.LoadXValuesArray(x_obj_out);
			g.LoadYValuesArray(y_obj_out);
			g.LoadDXYValuesArray(dxy_obj_out);
			g.LoadLegendNames(newCN);
			g.LoadASArray(as_obj);
			
			g.DrawQQPlotDetects(win1.Chart1, strTitle, strX_Axis, strY_Axis, isRegressLineEnabled, BW_FLAG);

			win1.Show();

			LogMessage.LogInformation("Lognormal Q-Q Plot Graph for Group using Log ROS was generated!");
		}

		/// <summary>
		/// Opens one Lognormal Q-Q window per column using Log ROS data, with columns labelled
		/// "column (group)".
		/// </summary>
		private void menuGOF_WND_LROS_Lognormal_Individual(ISelectedData selectedData)
		{
			//Initialize Variables that are used to control QQ Plot build up
			bool BW_FLAG = (bool) varValTable[VAR.b_GOF_WND_LROS_LOG_BW_FLAG];
			bool isRegressLineEnabled = (bool) varValTable[VAR.b_GOF_WND_LROS_LOG_REGRESS_LINE];

			//Initialize QQ Plot information
			string strTitle;
			string strData1_Title = "Lognormal Q-Q Plot for ";
			string strData2_info = "\nStatistics using Log ROS Method";
			string strWindowDef;
			string strX_Axis = "Theoretical Quantiles (Standard Normal)";
			string strY_Axis = "Ordered Observations";

			//Initialize Data variables used to build up graph

			//Get Raw Data columns
			int[] dataCols = selectedData.GetXSelectedColIndices();
			int[] DTCol = selectedData.GetDetectColIndices();
			int GroupCol = selectedData.GetGroupColVar();

			//Retrieve raw data from dal
			//DetData<Var1, DetVar1, Var2, DetVar2, ..... => object1<double[]>
			//Ros <Ros_Var1, Ros_Var2, .... => object2<double[]>
			//GroupNames, <x,x,x,x
			// ColumnNames, <x,x,x,x
			object[] obj;
			object[] obj2;
			string[] columnNames = null;
			string[] groupNames = null;
			dal.GetData(dataCols, DTCol, GroupCol, out obj, out obj2, out columnNames, out groupNames, true);

			//Initialize QQ Plot arrays
			object[] x_obj = new object[obj.Length];
			object[] y_obj = new object[obj.Length];
			object[] dxy_obj = new object[obj.Length];
			AnalysisStudy[] as_obj = new AnalysisStudy[obj.Length];
		
			string[] newCN = new string[obj.Length];
			//New names
			for(int i=0;i<obj.Length;i++) 
				newCN[i] = columnNames[i] + (GroupCol == -1 ? "" : " ("+groupNames[i] + ")");


			//Declare variables that are used to transfer data from statsLibOutputF function
			double[] x_values;
			double[] y_values;
			double[] dxy_values;
			string[] results;

			//Iterate through all data column(s)
			for (int i=0; i<obj.Length;i++)
			{
					//Split into Detected and Non-Detected pair for each column
					double[] data1 = (double[])obj[i];
					double[] data2 = (double[])obj2[i];
				

					//Call statistics function for Global Test
					statsLibOutputF.menuGOF_WND_LROS_Lognormal(data1, data2, varValTable, out x_values, out y_values, out dxy_values, out results);

					//Load output if it's available
					if (x_values == null || x_values.Length == 0)
					{
						//Add to log if results return with errors. For example GOF test not possible
						LogMessage.LogWarning("Encountered problems with data in column: " + newCN[i] + ". Check the data!");
						continue;
					}
					else
					{
						//Store x and y values into analysis study object
						AnalysisStudy as1 = new AnalysisStudy();
						//Add stats to as1
						as1.AddTitle(newCN[i]);
						//Add messages from results into analysis study object
						for (int j=0;j<results.Length;j++) as1.AddMessage(results[j]);

						x_obj[i] = x_values;
						y_obj[i] = y_values;
						dxy_obj[i] = dxy_values;
						as_obj[i] = as1;


						//Build graph window
						strWindowDef = "LogQQ_" + newCN[i];
						Graph win1 = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, strWindowDef);

						strTitle = strData1_Title + newCN[i] + strData2_info;

						//Build and Load QQ Graph
						GraphF g = new GraphF();
						g.LoadXValuesArray(new object[] {x_obj[i]});
						g.LoadYValuesArray(new object[] {y_obj[i]});
						g.LoadDXYValuesArray(new object[] {dxy_obj[i]});
						g.LoadLegendNames(new string[] {newCN[i]});
						g.LoadASArray(new AnalysisStudy[] {as_obj[i]});
			
						g.DrawQQPlotDetects(win1.Chart1, strTitle, strX_Axis, strY_Axis, isRegressLineEnabled, BW_FLAG);

						win1.Show();

						LogMessage.LogInformation("Lognormal Q-Q Plot graph for " + newCN[i] + " using Log ROS dataset was generated!");
					}
			}
		}


		
		private void menuGOF_WND_DL2_Normal_Click(object sender, System.EventArgs e)
		{
			//Check for empty worksheet
			if (dal.isWorksheetEmpty(true))
			{
				LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
				return;
			}

			//Check for empty detects
			if (!dal.hasDetData(true))
			{
				LogMessage.LogWarning("Worksheet does not have a valid ND column with data. For example: If variable = 'X', ND column could be 'D_X' or 'd_X'.");
				return;
			}

			//Get var selection
			ISelectedData selectedData = GetUserVariablesSelection(SELECTION_FORM.VAR_SELECT_DETECTS_FORM, GUITYPE.GOF_WND_DL2_Normal);

			//if user pressed cancel -> exit
			if (selectedData == null) return;

			// The DL/2 Normal flag picks between the combined chart and one chart per column.
			try
			{
			if ((bool) varValTable[VAR.b_GOF_WND_DL2_NORMAL_GRP_FLAG])
				menuGOF_WND_DL2_Normal_Group(selectedData);			//Call Group Option
			else
				menuGOF_WND_DL2_Normal_Individual(selectedData);		//Call Individual Option
			}
			catch (System.ComponentModel.LicenseException ex)
			{
				Graph.Refused(this, ex);
			}
		}

		/// <summary>
		/// Draws every selected column on one Normal Q-Q chart using DL/2 substitution. Unlike the
		/// Log ROS group methods, this one stops at the first column that fails.
		/// </summary>
		private void menuGOF_WND_DL2_Normal_Group(ISelectedData selectedData)
		{
			//Initialize Variables that are used to control QQ Plot build up
			bool BW_FLAG = (bool) varValTable[VAR.b_GOF_WND_DL2_NORMAL_BW_FLAG];
			bool isRegressLineEnabled = (bool) varValTable[VAR.b_GOF_WND_DL2_NORMAL_REGRESS_LINE];
			bool isMultipleGraph = false;
			//Initialize QQ Plot information (titles of the graph)
			string strTitle = "";
			string strSelection = "";
			string strData1_Title = "Normal Q-Q Plot using DL/2 Substitution Method for ";
			string strData1_Title2 = "Normal Q-Q Plots using DL/2 Substitution Method\nfor ";
			string strWindowDef;
			string strX_Axis = "Theoretical Quantiles (Standard Normal)";
			string strY_Axis = "Ordered Observations";

			//Initialize Data variables used to build up graph

			//Get Raw Data columns
			int[] dataCols = selectedData.GetXSelectedColIndices();
			int[] DTCol = selectedData.GetDetectColIndices();
			int GroupCol = selectedData.GetGroupColVar();

			//Retrieve raw data from dal
			object[] x_obj;
			object[] y_obj;
			string[] groupNames;
			string[] columnNames;
			dal.GetData(dataCols, DTCol, GroupCol, out x_obj, out y_obj, out groupNames, out columnNames, true);


			//Initialize QQ Plot arrays
			object[] x_obj_out = new object[x_obj.Length];
			object[] y_obj_out = new object[x_obj.Length];
			object[] dxy_obj_out = new object[x_obj.Length];
			AnalysisStudy[] as_obj = new AnalysisStudy[x_obj.Length];
			
			string[] newCN = new string[x_obj.Length];
			//New names
			for(int i=0;i<x_obj.Length;i++) 
				newCN[i] = groupNames[i] + (GroupCol == -1 ? "" : " ("+columnNames[i] + ")");


			//Declare variables that are used to transfer data from statsLibOutputF function
			double[] x_values;
			double[] y_values;
			double[] dxy_values;
			string[] results;

			//Iterate through all data column(s)
			for (int i=0; i<x_obj.Length;i++)
			{

				//Split into Detected and Non-Detected pair for each column
				double[] data1 = (double[])x_obj[i];
				double[] data2 = (double[])y_obj[i];


				//Call statistics function for Global Test
				statsLibOutputF.menuGOF_WND_DL2_Normal(data1, data2, varValTable, out x_values, out y_values, out dxy_values, out results);

				//Load output if it's available
				if (x_values == null || x_values.Length == 0)
				{
					//Add if results return with errors -> stop and add to log. For example GOF test not possible
					LogMessage.LogWarning("Encountered problems with data in column: " + newCN[i] + ". Check the data!");
					// The column is skipped, and the later columns are still plotted.
					continue;
				}
				else
				{
					// The separator depends on the index, not on how many columns have succeeded
					// so far, as in the gamma plot.
					if (i>0) 
					{
						isMultipleGraph = true;
						strSelection += ", ";
					}

					strSelection += newCN[i];

					//Store x and y values into analysis study object
					AnalysisStudy as1 = new AnalysisStudy();
					//Add stats to as1
					as1.AddTitle(newCN[i]);
					//Add messages from results into analysis study object
					for (int j=0;j<results.Length;j++) as1.AddMessage(results[j]);

					x_obj_out[i] = x_values;
					y_obj_out[i] = y_values;
					dxy_obj_out[i] = dxy_values;
					as_obj[i] = as1;
				}
			}

			if (isMultipleGraph)
				strTitle = strData1_Title2 + strSelection;
			else
				strTitle = strData1_Title + strSelection;

			//Build graph window
			strWindowDef = "NormQQ_Group";
			Graph win1 = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, strWindowDef);
			//Build and Load QQ Graph
			GraphF g = new GraphF();
			g.LoadXValuesArray(x_obj_out);
			g.LoadYValuesArray(y_obj_out);
			g.LoadDXYValuesArray(dxy_obj_out);
			g.LoadLegendNames(newCN);
			g.LoadASArray(as_obj);
			
			// The DL/2 results also carry detect flags, so the chart can tell substituted values
			// apart from detected ones.
			g.DrawQQPlotDetects(win1.Chart1, strTitle, strX_Axis, strY_Axis, isRegressLineEnabled, BW_FLAG);

			win1.Show();

			LogMessage.LogInformation("Normal Q-Q Plot Graph for Group using DL/2 dataset was generated!");
		}

	}
}
