/*
 * Builds goodness-of-fit Q-Q plots for gamma, lognormal and normal distributions from Worksheet
 * menu actions, either on plain values or on values paired with a detect (ND) column. Each click
 * handler first checks that the worksheet has data, and for the ND variants that it also has a
 * detect column. It then asks the user for a variable selection, and a boolean in varValTable
 * picks one of two routines. A group routine overlays every selected data set in one graph window;
 * an individual routine opens one window per data set. Both kinds pull arrays through dal.GetData,
 * run each data set through the matching statsLibOutputF method, wrap its text lines in an
 * AnalysisStudy, and pass the x/y arrays, legend names and studies to GraphF.DrawQQPlot on the
 * window's Chart1. A LicenseException raised inside a routine is handed to Graph.Refused; any
 * other exception leaves the handler.
 */
using System;
using System.Windows.Forms;
using System.Data;
using BlockA;
using BlockC;
using FarPoint.Win.Spread;

namespace CyriRel
{
	public partial class Worksheet : System.Windows.Forms.Form
	{
        #region GOF with NO NDs
        
        /// <summary>
        /// Draws one gamma Q-Q plot per selected data set, each in its own graph window named from
        /// that data set's label. The drawing options are read from varValTable on every call, so a
        /// changed setting takes effect on the next run. A data set whose x output comes back null
        /// or empty is logged as a warning and skipped, and no window is created for it.
        /// </summary>
        private void menuGOF_FULL_Gamma_Individual(ISelectedData selectedData)
        {
            // drawBWFlag is passed as the last DrawQQPlot argument and drawRegressLine as the one
            // before it, in this and every other routine of this file.
            bool drawBWFlag = (bool)varValTable[VAR.b_GOF_FULL_GAMMA_BW_FLAG];
            bool drawRegressLine = (bool)varValTable[VAR.b_GOF_FULL_GAMMA_REGRESS_LINE];
            
            // Title prefix; the data set label is appended once per window, so label 'Zn' gives
            // 'Gamma Q-Q Plot for Zn'.
            string chartName = "Gamma Q-Q Plot for ";
            string title;
            string yAxisCaption = "Theoretical Quantiles of Gamma Distribution";
            string xAxisCaption = "Ordered Observations";
            string windowName;  
            
            //Retrieving selected data from respective group columns
            int[] selectedVarIndices = selectedData.GetXSelectedColIndices();
            // Filled by GetData below; the loop casts each element to double[] without a type
            // check, so every element must be a double array.
            object[] selectedValsArr;
            string[] selectedPopNames = null;
            string[] selectedValsGroupType = null;
            string[] selectedGroupVarNames = null;
            int selectedValGroupCol = selectedData.GetGroupColVar();            
            // GetData fills selectedValsArr with one double[] per data set, and fills
            // selectedPopNames and selectedValsGroupType so that index i of each belongs to data
            // set i; the loop reads all three with the same index.
            dal.GetData(selectedVarIndices, selectedValGroupCol, out selectedValsArr, out selectedPopNames, out selectedValsGroupType, true);

            //Graph represents data wrt the selected valGroupCol
            object[] graphXValues = new object[selectedValsArr.Length];
            // Sized to the number of data sets and indexed by i, so a data set skipped by the
            // check below leaves its slot null.
            object[] graphYValues = new object[selectedValsArr.Length];
            AnalysisStudy[] graphAS = new AnalysisStudy[selectedValsArr.Length];

            selectedGroupVarNames = new string[selectedValsArr.Length];
            for (int i = 0; i < selectedValsArr.Length; i++)
            {
                double[] simpleData = (double[])selectedValsArr[i];               
                // Builds the label used in log messages, the study title, the legend and the
                // window name. With a group column (any index other than -1), the group value is
                // wrapped in parentheses: population 'Cu' and group '2' give 'Cu (2)'. With -1,
                // the two strings are joined with nothing between them.
                selectedGroupVarNames[i] = selectedPopNames[i] + (selectedValGroupCol == -1 ? "" : " (") + selectedValsGroupType[i] + (selectedValGroupCol == -1 ? "" : ")");

                double[] xArr, yArr;   //Values to represent x and y axis in graph
                string[] statsLibOut; //Output form 'C' stats Library (could have varying text in diff. cases)
                // Returns the plot coordinates in xArr and yArr and the study text in statsLibOut;
                // all three are out parameters declared inside the loop, so no value carries over
                // from a previous data set.
                statsLibOutputF.menuGOF_FULL_Gamma(simpleData, varValTable, out xArr, out yArr, out statsLibOut);

                // Only xArr is tested here. A null or empty x array counts as a failed computation
                // for this data set, and the loop moves on without building a study or a window.
                if (xArr == null || xArr.Length == 0)
                {
                    LogMessage.LogWarning("Encountered problems with data in column: " + selectedGroupVarNames[i] + ". Check the data!");
                    continue;
                }

                //Create output
                AnalysisStudy studyToAdd = new AnalysisStudy();
                // Each study holds the label as its title, followed by every line returned by the
                // stats call in the order returned.
                studyToAdd.AddTitle(selectedGroupVarNames[i]);
                for (int j = 0; j < statsLibOut.Length; j++)
                {
                    studyToAdd.AddMessage(statsLibOut[j]);
                }

                //Graph data
                graphXValues[i] = xArr;
                // The coordinates and study are stored at index i so they stay aligned with
                // selectedGroupVarNames[i].
                graphYValues[i] = yArr;
                graphAS[i] = studyToAdd;
                
                //Create window name
                windowName = "GammaQQ_" + selectedGroupVarNames[i];

                // One window per data set: the name embeds the label, so data sets with different
                // labels ask for different windows. The returned window is cast to Graph, and its
                // Chart1 is the drawing target below.
                Graph graph = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, windowName);

                //Drawing Graph
                GraphF drawGraph = new GraphF();
                // One-element arrays restrict the plot to this data set alone, whereas the group
                // routines pass the full arrays and get one series per data set.
                drawGraph.LoadXValuesArray(new object[] { graphXValues[i] });
                drawGraph.LoadYValuesArray(new object[] { graphYValues[i] });
                drawGraph.LoadLegendNames(new string[] { selectedGroupVarNames[i] });
                drawGraph.LoadASArray(new AnalysisStudy[] { graphAS[i] });                

                // Per-window title, for example 'Gamma Q-Q Plot for Cu (2)'.
                title = chartName + selectedGroupVarNames[i];

                // The fifth argument is true in every gamma call in this file and false in every
                // normal and lognormal call.
                drawGraph.DrawQQPlot(graph.Chart1, title, yAxisCaption, xAxisCaption, true, drawRegressLine, drawBWFlag);

                // The window is shown only after the plot is drawn, and the success message is
                // logged after that, once per data set that passed the check.
                graph.Show();
                LogMessage.LogInformation("Q-Q Plot graph for " + selectedGroupVarNames[i] + " was generated!");
            }//loop thru all avail data values to produce output in UI

        }

		/// <summary>
		/// Both lognormal menu entries route to the same routine, so the group-or-individual choice
		/// depends only on the stored flag, not on which entry was clicked.
		/// </summary>
		private void menuGOF_Lognormal_Click( object sender, System.EventArgs e)
		{
			GOF_Lognormal_NoNDs();
		}

		/// <summary>
		/// Same target as the handler above; either menu entry runs the identical flow.
		/// </summary>
		private void menuGOF_FULL_Lognormal_Click(object sender, EventArgs e)
		{
			GOF_Lognormal_NoNDs();
		}

		/// <summary>
		/// Runs the entry checks in order: empty worksheet first, then the selection dialog; either
		/// one ends the call before any drawing. Only LicenseException is caught around the drawing
		/// routines. It is passed to Graph.Refused together with this form, and any other exception
		/// propagates to the caller.
		/// </summary>
		private void GOF_Lognormal_NoNDs()
		{
			// The argument true is passed to isWorksheetEmpty here as in every handler of this
			// file; on an empty sheet only a warning is logged.
			if (dal.isWorksheetEmpty(true))
			{
				LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
				return;
			}

			// Opens the plain variable selection form, without detect columns, for the lognormal
			// full-data settings.
			var selectedData = GetUserVariablesSelection(SELECTION_FORM.VAR_SELECT_FORM, GUITYPE.GOF_FULL_Lognormal);
			// A null selection ends the call without logging anything.
			if (selectedData == null) return;
			
			try
			{
			// The group flag is read at click time: true overlays all data sets in one window,
			// false opens one window per data set.
			if ((bool)varValTable[VAR.b_GOF_FULL_LOG_GRP_FLAG])
				menuGOF_FULL_Lognormal_Group(selectedData);
			else 
				menuGOF_FULL_Lognormal_Individual(selectedData);		
			}
			catch (System.ComponentModel.LicenseException ex)
			{
				Graph.Refused(this, ex);
			}
		}

		/// <summary>
		/// Overlays the lognormal Q-Q plots of all selected data sets in one window named
		/// 'LogQQ_Group'. For each data set it builds the label, runs the stats call, stores the
		/// coordinates and study at index i, and appends the label to the title list. The single
		/// drawing happens once, after the loop.
		/// </summary>
		private void menuGOF_FULL_Lognormal_Group(ISelectedData selectedData)
		{
			// Becomes true only when a data set after the first passes the check, which switches
			// the title to the plural prefix.
			bool multiSelect = false;
			bool drawBWFlag = (bool)varValTable[VAR.b_GOF_FULL_LOG_BW_FLAG];
            bool drawRegressLine = (bool)varValTable[VAR.b_GOF_FULL_LOG_REGRESS_LINE];
			string title = "";
			string chartName = "Lognormal Q-Q Plot for ";
            string chartMultiName = "Lognormal Q-Q Plots for ";
			// Comma-separated list of labels that ends up in the title.
			string chartPopNames = "";
			string yAxisCaption = "Theoretical Quantiles (Standard Normal)";
			string xAxisCaption = "Ordered Observations";
			
			//Retrieving selected data from respective group columns
			int[] selectedVarIndices = selectedData.GetXSelectedColIndices();
			object[] selectedValsArr;
			string[] selectedPopNames = null;
			string[] selectedValsGroupType = null;
			string[] selectedGroupVarNames = null;
			int selectedValGroupCol = selectedData.GetGroupColVar();
			// Same GetData overload as the full-data gamma routine: one double[] per data set plus
			// index-aligned population and group names.
			dal.GetData(selectedVarIndices, selectedValGroupCol, out selectedValsArr, out selectedPopNames, out selectedValsGroupType, true);

			object[] graphXValues = new object[selectedValsArr.Length];
			object[] graphYValues = new object[selectedValsArr.Length];
			AnalysisStudy[] graphAS = new AnalysisStudy[selectedValsArr.Length];

			selectedGroupVarNames = new string[selectedValsArr.Length];
			for (int i = 0; i < selectedValsArr.Length; i++)
			{
				double[] simpleData = (double[])selectedValsArr[i];
				selectedGroupVarNames[i] = selectedPopNames[i] + (selectedValGroupCol == -1 ? "" : " (") + selectedValsGroupType[i] + (selectedValGroupCol == -1 ? "" : ")");				

				double[] xArr, yArr;   //Values to represent x and y axis in graph
				string[] statsLibOut; //Output form 'C' stats Library (could have varying text in diff. cases)			
				// The same full-data lognormal stats call as in the individual routine; the group
				// and individual variants differ only in how the results are drawn.
				statsLibOutputF.menuGOF_FULL_Lognormal(simpleData, varValTable, out xArr, out yArr, out statsLibOut);
				
				// Stricter than the gamma and ND routines: a null statsLibOut, or a null or empty
				// yArr, also skips the data set before any study is built.
				if (xArr == null || yArr == null || statsLibOut == null || xArr.Length == 0 || yArr.Length == 0)
				{
					LogMessage.LogWarning("Unable to create output for " + selectedGroupVarNames[i]);
					continue;
				}

				//Create output
				AnalysisStudy studyToAdd = new AnalysisStudy();
				studyToAdd.AddTitle(selectedGroupVarNames[i]);
				for (int j = 0; j < statsLibOut.Length; j++)
				{
					studyToAdd.AddMessage(statsLibOut[j]);
				}

				//Graphing data				
				graphXValues[i] = xArr;
				graphYValues[i] = yArr;
				graphAS[i] = studyToAdd;

				// A separator is added before every passing label except the one at index 0, so
				// labels 'A', 'B', 'C' give 'A, B, C'. A data set skipped by the check above adds
				// nothing to the list.
				if (i > 0)
				{
					multiSelect = true;
					chartPopNames += ", ";
				}
				chartPopNames += selectedGroupVarNames[i];
			}
			
			// One passing data set gives 'Lognormal Q-Q Plot for A'; several give 'Lognormal Q-Q
			// Plots for A, B'.
			if (multiSelect)
            {
                title = chartMultiName + chartPopNames;                
            }
			else
            {
				title = chartName + chartPopNames;				
            }

            // The lognormal ND group routine uses the same window name, so both ask
            // WindowGenerator for a window under 'LogQQ_Group'.
            string windowName = "LogQQ_Group";
            Graph graph = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, windowName);

			GraphF drawGraph = new GraphF();
			// The full arrays go to GraphF, one series per index. Slots of skipped data sets are
			// still null at this point, while their labels remain in selectedGroupVarNames.
			drawGraph.LoadXValuesArray(graphXValues);
			drawGraph.LoadYValuesArray(graphYValues);
			drawGraph.LoadLegendNames(selectedGroupVarNames);
			drawGraph.LoadASArray(graphAS);
            // Lognormal plots pass false as the fifth argument, like the normal plots.
            drawGraph.DrawQQPlot(graph.Chart1, title, yAxisCaption, xAxisCaption, false, drawRegressLine, drawBWFlag);

			graph.Show();
			LogMessage.LogInformation("Q-Q Plot Graph for Group was generated!");
		}

        /// <summary>
        /// Same flow as the gamma individual routine, but with the full-data lognormal stats call,
        /// the standard normal y-axis caption, and windows named 'LogQQ_' plus the label.
        /// </summary>
        private void menuGOF_FULL_Lognormal_Individual(ISelectedData selectedData)
        {
            bool drawBWFlag = (bool)varValTable[VAR.b_GOF_FULL_LOG_BW_FLAG];
            bool drawRegressLine = (bool)varValTable[VAR.b_GOF_FULL_LOG_REGRESS_LINE];
            string chartName = "Lognormal Q-Q Plot for ";
            string title;
            string yAxisCaption = "Theoretical Quantiles (Standard Normal)";
            string xAxisCaption = "Ordered Observations";
            string windowName;

            //Retrieving selected data from respective group columns
            int[] selectedVarIndices = selectedData.GetXSelectedColIndices();
            object[] selectedValsArr;
            string[] selectedPopNames = null;
            string[] selectedValsGroupType = null;
            string[] selectedGroupVarNames = null;
            int selectedValGroupCol = selectedData.GetGroupColVar();
            dal.GetData(selectedVarIndices, selectedValGroupCol, out selectedValsArr, out selectedPopNames, out selectedValsGroupType, true);

            //Graph represents data wrt the selected valGroupCol
            object[] graphXValues = new object[selectedValsArr.Length];
            object[] graphYValues = new object[selectedValsArr.Length];
            AnalysisStudy[] graphAS = new AnalysisStudy[selectedValsArr.Length];

            selectedGroupVarNames = new string[selectedValsArr.Length];
            for (int i = 0; i < selectedValsArr.Length; i++)
            {
                double[] simpleData = (double[])selectedValsArr[i];
                selectedGroupVarNames[i] = selectedPopNames[i] + (selectedValGroupCol == -1 ? "" : " (") + selectedValsGroupType[i] + (selectedValGroupCol == -1 ? "" : ")");

                double[] xArr, yArr;   //Values to represent x and y axis in graph
                string[] statsLibOut; //Output form 'C' stats Library (could have varying text in diff. cases)
                statsLibOutputF.menuGOF_FULL_Lognormal(simpleData, varValTable, out xArr, out yArr, out statsLibOut);

                // Uses the stricter check of the lognormal group routine: a null or empty yArr or
                // a null statsLibOut also skips the data set.
                if (xArr == null || yArr == null || statsLibOut == null || xArr.Length == 0 || yArr.Length == 0)
                {
                    LogMessage.LogWarning("Unable to create output for " + selectedGroupVarNames[i]);
                    continue;
                }

                //Create output
                AnalysisStudy studyToAdd = new AnalysisStudy();
                studyToAdd.AddTitle(selectedGroupVarNames[i]);
                for (int j = 0; j < statsLibOut.Length; j++)
                {
                    studyToAdd.AddMessage(statsLibOut[j]);
                }

                //Graph data
                graphXValues[i] = xArr;
                graphYValues[i] = yArr;
                graphAS[i] = studyToAdd;
                
                //Create window name
                windowName = "LogQQ_" + selectedGroupVarNames[i];

                // Window name 'LogQQ_' plus the label; for label 'Cu (2)' this gives 'LogQQ_Cu
                // (2)'.
                Graph graph = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, windowName);

                //Drawing Graph
                GraphF drawGraph = new GraphF();
                drawGraph.LoadXValuesArray(new object[] { graphXValues[i] });
                drawGraph.LoadYValuesArray(new object[] { graphYValues[i] });
                drawGraph.LoadLegendNames(new string[] { selectedGroupVarNames[i] });
                drawGraph.LoadASArray(new AnalysisStudy[] { graphAS[i] });

                title = chartName + selectedGroupVarNames[i];

                // Drawn with false as the fifth argument, matching the lognormal group routine.
                drawGraph.DrawQQPlot(graph.Chart1, title, yAxisCaption, xAxisCaption, false, drawRegressLine, drawBWFlag);

                graph.Show();
                LogMessage.LogInformation("Q-Q Plot graph for " + selectedGroupVarNames[i] + " was generated!");
            }//loop thru all avail data values to produce output in UI

        }


        #endregion GOFs with NO NDs

        #region GOF with NDs

        #region Normal WND

        /// <summary>
        /// Adds a detect-column check to the entry sequence and opens the detect selection form, so
        /// the selection also carries the detect column indices that the routines below read.
        /// </summary>
        private void menuGOF_WND_Normal_Click( object sender, System.EventArgs e)
		{
			if (dal.isWorksheetEmpty(true))
			{
				LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
				return;
			}

			// hasDetData is asked before the dialog opens, so a worksheet without a usable detect
			// column never shows the selection form.
			if (!dal.hasDetData(true))
			{
				LogMessage.LogWarning("Worksheet does not have a valid ND column with data. For example: If variable = 'X', ND column could be 'D_X' or 'd_X'.");
				return;
			}

			// VAR_SELECT_DETECTS_FORM is the form variant used by every ND handler in this file.
			var selectedData = GetUserVariablesSelection(SELECTION_FORM.VAR_SELECT_DETECTS_FORM, GUITYPE.GOF_WND_Normal);
			if (selectedData == null)
				return;

			try
			{
			// The normal ND group flag chooses between the overlay routine and the
			// one-window-per-data-set routine.
			if ((bool)varValTable[VAR.b_GOF_WND_NORMAL_GRP_FLAG])
				menuGOF_WND_Normal_Group(selectedData);
			else
				menuGOF_WND_Normal_Individual(selectedData);
			}
			catch (System.ComponentModel.LicenseException ex)
			{
				Graph.Refused(this, ex);
			}
		}

		/// <summary>
		/// Overlays normal Q-Q plots, computed from detected values, for all selected data sets in
		/// one window named 'NormQQ_Group'. The loop mirrors the full-data group routine, but each
		/// stats call also receives the matching detect array and returns a per-data-set value
		/// through maxNDval.
		/// </summary>
		private void menuGOF_WND_Normal_Group(ISelectedData selectedData)
		{
			// Holds the same BW flag that the other routines name drawBWFlag, and it is passed in
			// the same last position.
			bool barGraph = (bool)varValTable[VAR.b_GOF_WND_NORMAL_BW_FLAG];
            bool drawRegressLine = (bool)varValTable[VAR.b_GOF_WND_NORMAL_REGRESS_LINE];

			bool multiSelect = false;
			string chartName = "Normal Q-Q Plot (Statistics using Detected Data) for ";
			string chartMultiName = "Normal Q-Q Plots (Statistics using Detected Data)\nfor ";
            string chartPopNames = "";
			string yAxisCaption = "Theoretical Quantiles (Standard Normal)";
			string xAxisCaption = "Ordered Observations";
			string title = "";

			//Retrieving selected data from respective group columns
			int[] selectedVarIndices = selectedData.GetXSelectedColIndices();
			// Detect column indices are read alongside the value columns; the loop treats
			// selectedNDsArr[i] as the detect array belonging to selectedValsArr[i].
			int[] selectedDetIndices = selectedData.GetDetectColIndices();
			object[] selectedValsArr;
			object[] selectedNDsArr;
			string[] selectedPopNames = null;
			string[] selectedNDNames = null;
			string[] selectedGroupVarNames = null;
			// Overwritten by each stats call through its last out parameter.
			double maxNDval = 0;
			// Starts at double.MaxValue so the first passing data set always replaces it; after
			// that it keeps the smallest value seen, so 4.0, then 2.5, then 3.0 leaves 2.5.
			double minValidNDval = double.MaxValue;
			int selectedValGroupCol = selectedData.GetGroupColVar();
			// The detect overload returns values and detect arrays side by side, plus population
			// names and the names used in the label's parentheses.
			dal.GetData(selectedVarIndices, selectedDetIndices, selectedValGroupCol, out selectedValsArr, out selectedNDsArr, out selectedPopNames, out selectedNDNames, true);

			//Graph represents data wrt the selected valGroupCol
			object[] graphXValues = new object[selectedValsArr.Length];
			object[] graphYValues = new object[selectedValsArr.Length];
			AnalysisStudy[] graphAS = new AnalysisStudy[selectedValsArr.Length];
			
			selectedGroupVarNames = new string[selectedValsArr.Length];
			for (int i = 0; i < selectedValsArr.Length; i++)
			{
				double[] simpleData = (double[])selectedValsArr[i];
				double[] ndData = (double[])selectedNDsArr[i];
				// In the ND routines the parenthesised part of the label comes from
				// selectedNDNames, the last name array returned by this GetData overload.
				selectedGroupVarNames[i] = selectedPopNames[i] + (selectedValGroupCol == -1 ? "" : " (") + selectedNDNames[i] + (selectedValGroupCol == -1 ? "" : ")");

				double[] xArr, yArr;   //Values to represent x and y axis in graph
				string[] statsLibOut; //Output form 'C' stats Library (could have varying text in diff. cases)
				// Takes the values and the matching detect array; xArr, yArr, statsLibOut and
				// maxNDval are all set again for each data set.
				statsLibOutputF.menuGOF_WND_Normal(simpleData, ndData, varValTable, out xArr, out yArr, out statsLibOut, out maxNDval);

				// Only xArr is tested before the study is built, as in the gamma and other ND
				// routines.
				if (xArr == null || xArr.Length == 0)
				{
					LogMessage.LogWarning("Encountered problems with data in column: " + selectedGroupVarNames[i] + ". Check the data!");
					continue;
				}

				//Create output
				AnalysisStudy studyToAdd = new AnalysisStudy();
				studyToAdd.AddTitle(selectedGroupVarNames[i]);
				for (int j = 0; j < statsLibOut.Length; j++)
				{
					studyToAdd.AddMessage(statsLibOut[j]);
				}

				//Graph data
				graphXValues[i] = xArr;
				graphYValues[i] = yArr;
				graphAS[i] = studyToAdd;

				// Runs only for data sets that passed the check, because skipped ones leave
				// through continue above.
				if (maxNDval < minValidNDval)
					minValidNDval = maxNDval;

				// Same separator rule as the full-data group routine: ', ' goes before every
				// passing label except the one at index 0.
				if (i > 0)
				{
					multiSelect = true;
					chartPopNames += ", ";
				}
				chartPopNames += selectedGroupVarNames[i];
			}

			// The plural prefix contains a line break, so with several data sets the list of
			// labels starts on a second title line.
			if (multiSelect)
            {
                title = chartMultiName + chartPopNames;
            }
			else
            {
                title = chartName + chartPopNames;                
            }

            // Fixed name, so each run of this routine asks WindowGenerator for the same window
            // name.
            string windowName = "NormQQ_Group";
            Graph graph = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, windowName);
			
			GraphF drawGraph = new GraphF();
			drawGraph.LoadXValuesArray(graphXValues);
			drawGraph.LoadYValuesArray(graphYValues);
			drawGraph.LoadLegendNames(selectedGroupVarNames);
			drawGraph.LoadASArray(graphAS);
            // Passes false as the fifth argument, as all normal plots do.
            drawGraph.DrawQQPlot(graph.Chart1, title, yAxisCaption, xAxisCaption, false, drawRegressLine, barGraph);

			graph.Show();
			LogMessage.LogInformation("Q-Q Plot Graph for Group was generated!");
		}
		
		/// <summary>
		/// Opens one normal Q-Q window per data set with detect-based statistics, named 'NormQQ_'
		/// plus the label. Data sets with a null or empty x output are logged and skipped without a
		/// window.
		/// </summary>
		private void menuGOF_WND_Normal_Individual(ISelectedData selectedData)
		{
			bool drawBWFlag = (bool)varValTable[VAR.b_GOF_WND_NORMAL_BW_FLAG];
            bool drawRegressLine = (bool)varValTable[VAR.b_GOF_WND_NORMAL_REGRESS_LINE];
			string chartName = "Normal Q-Q Plot for ";
			// Contains a line break, so label 'A' gives 'Normal Q-Q Plot for A with NDs' on the
			// first line and 'Statistics using Detected Data' on the second.
			string chartStatsNote = " with NDs\nStatistics using Detected Data";
			string yAxisCaption = "Theoretical Quantiles (Standard Normal)";
			string xAxisCaption = "Ordered Observations";

            //Retrieving selected data from respective group columns
			int[] selectedVarIndices = selectedData.GetXSelectedColIndices();
			int[] selectedDetIndices = selectedData.GetDetectColIndices();
			object[] selectedValsArr;
			object[] selectedNDsArr;
			string[] selectedPopNames = null;
			string[] selectedNDNames = null;
			string[] selectedGroupVarNames = null;
			// Receives the per-data-set value from the stats call and is overwritten on every
			// iteration.
			double currNDval = 0;			
			int selectedValGroupCol = selectedData.GetGroupColVar();
            dal.GetData(selectedVarIndices, selectedDetIndices, selectedValGroupCol, out selectedValsArr, out selectedNDsArr, out selectedPopNames, out selectedNDNames, true);

            //Graph represents data wrt the selected valGroupCol
            object[] graphXValues = new object[selectedValsArr.Length];
            object[] graphYValues = new object[selectedValsArr.Length];
            AnalysisStudy[] graphAS = new AnalysisStudy[selectedValsArr.Length];
            selectedGroupVarNames = new string[selectedValsArr.Length];
			string windowName;
            string title;

            for (int i = 0; i < selectedValsArr.Length; i++)
            {
                double[] simpleData = (double[])selectedValsArr[i];
                double[] ndData = (double[])selectedNDsArr[i];
                selectedGroupVarNames[i] = selectedPopNames[i] + (selectedValGroupCol == -1 ? "" : " (") + selectedNDNames[i] + (selectedValGroupCol == -1 ? "" : ")");

                double[] xArr, yArr;   //Values to represent x and y axis in graph
                string[] statsLibOut; //Output form 'C' stats Library (could have varying text in diff. cases)
                // Same normal ND stats call as the group routine; the detect array at index i goes
                // with the values at index i.
                statsLibOutputF.menuGOF_WND_Normal(simpleData, ndData, varValTable, out xArr, out yArr, out statsLibOut, out currNDval);

                if (xArr == null || xArr.Length == 0)
                {
                    LogMessage.LogWarning("Encountered problems with data in column: " + selectedGroupVarNames[i] + ". Check the data!");
                    continue;
                }

                //Create output
                AnalysisStudy studyToAdd = new AnalysisStudy();
                studyToAdd.AddTitle(selectedGroupVarNames[i]);
                for (int j = 0; j < statsLibOut.Length; j++)
                {
                    studyToAdd.AddMessage(statsLibOut[j]);
                }

				//Graphing data				
				graphXValues[i] = xArr;
				graphYValues[i] = yArr;
				graphAS[i] = studyToAdd;

				//Creating window name
                windowName = "NormQQ_" + selectedGroupVarNames[i];
				// One window per label, as in the other individual routines.
				Graph graph = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, windowName);
			
				//Drawing graph
				GraphF drawGraph = new GraphF();
				// One-element arrays, so each window shows a single series.
				drawGraph.LoadXValuesArray(new object[] { graphXValues[i] });
				drawGraph.LoadYValuesArray(new object[] { graphYValues[i] });
				drawGraph.LoadLegendNames(new string[] { selectedGroupVarNames[i] });
				drawGraph.LoadASArray(new AnalysisStudy[] { graphAS[i] });

				// Title built from the prefix, the label and the two-line note.
				title = chartName + selectedGroupVarNames[i] + chartStatsNote;
	            drawGraph.DrawQQPlot(graph.Chart1, title, yAxisCaption, xAxisCaption, false, drawRegressLine, drawBWFlag);

                graph.Show();
                LogMessage.LogInformation("Q-Q Plot graph for " + selectedGroupVarNames[i] + " was generated!");
            }
        }

        #endregion Normal WND

        #region Gamma WND
        
        /// <summary>
        /// Same entry sequence as the normal ND handler (empty check, detect check, detect
        /// selection form), then the gamma ND group flag chooses the routine.
        /// </summary>
        private void menuGOF_WND_Gamma_Click(object sender, System.EventArgs e)
		{
			if (dal.isWorksheetEmpty(true))
			{
				LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
				return;
			}

			if (!dal.hasDetData(true))
			{
				LogMessage.LogWarning("Worksheet does not have a valid ND column with data. For example: If variable = 'X', ND column could be 'D_X' or 'd_X'.");
				return;
			}

			// GUITYPE.GOF_WND_Gamma selects the gamma ND settings in the selection form.
			var selectedData = GetUserVariablesSelection(SELECTION_FORM.VAR_SELECT_DETECTS_FORM, GUITYPE.GOF_WND_Gamma);
			if (selectedData == null)
				return;

			try
			{
			if ((bool)varValTable[VAR.b_GOF_WND_GAMMA_GRP_FLAG])
				menuGOF_WND_Gamma_Group(selectedData);
			else
				menuGOF_WND_Gamma_Individual(selectedData);
			}
			catch (System.ComponentModel.LicenseException ex)
			{
				Graph.Refused(this, ex);
			}
		}

		/// <summary>
		/// Overlays gamma Q-Q plots, computed from detected values, for all selected data sets in
		/// one window named 'GammQQ_WND'. The flow matches the normal ND group routine, except for
		/// the gamma stats call, the gamma y-axis caption and true as the fifth DrawQQPlot
		/// argument.
		/// </summary>
		private void menuGOF_WND_Gamma_Group(ISelectedData selectedData)
		{
			bool drawBWFlag = (bool)varValTable[VAR.b_GOF_WND_GAMMA_BW_FLAG];
            bool drawRegressLine = (bool)varValTable[VAR.b_GOF_WND_GAMMA_REGRESS_LINE];
			bool multiSelect = false;
			string chartName = "Gamma Q-Q Plot (Statistics using Detected Data) for ";
            string chartMultiName = "Gamma Q-Q Plots (Statistics using Detected Data)\nfor ";
			string chartPopNames = "";
			string yAxisCaption = "Theoretical Quantiles of Gamma Distribution";
			string xAxisCaption = "Ordered Observations";
			string title = "";

			//Retrieving selected data from respective group columns
			int[] selectedVarIndices = selectedData.GetXSelectedColIndices();
			int[] selectedDetIndices = selectedData.GetDetectColIndices();
			object[] selectedValsArr;
			object[] selectedNDsArr;
			string[] selectedPopNames = null;
			string[] selectedNDNames = null;
			string[] selectedGroupVarNames = null;
			double maxNDval = 0;
			// Starts at double.MaxValue and keeps the smallest maxNDval among the data sets that
			// pass the check.
			double minValidNDval = double.MaxValue;
			int selectedValGroupCol = selectedData.GetGroupColVar();
			dal.GetData(selectedVarIndices, selectedDetIndices, selectedValGroupCol, out selectedValsArr, out selectedNDsArr, out selectedPopNames, out selectedNDNames, true);

			//Graph represents data wrt the selected valGroupCol
			object[] graphXValues = new object[selectedValsArr.Length];
			object[] graphYValues = new object[selectedValsArr.Length];
			AnalysisStudy[] graphAS = new AnalysisStudy[selectedValsArr.Length];
			
			selectedGroupVarNames = new string[selectedValsArr.Length];
			for (int i = 0; i < selectedValsArr.Length; i++)
			{
				double[] simpleData = (double[])selectedValsArr[i];
				double[] ndData = (double[])selectedNDsArr[i];
				selectedGroupVarNames[i] = selectedPopNames[i] + (selectedValGroupCol == -1 ? "" : " (") + selectedNDNames[i] + (selectedValGroupCol == -1 ? "" : ")");

				double[] xArr, yArr;   //Values to represent x and y axis in graph
				string[] statsLibOut; //Output form 'C' stats Library (could have varying text in diff. cases)
				// The gamma ND stats call returns the coordinates, text lines and a per-data-set
				// value, like its normal counterpart.
				statsLibOutputF.menuGOF_WND_Gamma(simpleData, ndData, varValTable, out xArr, out yArr, out statsLibOut, out maxNDval);

				if (xArr == null || xArr.Length == 0)
				{
					LogMessage.LogWarning("Encountered problems with data in column: " + selectedGroupVarNames[i] + ". Check the data!");
					continue;
				}

				//Create output
				AnalysisStudy studyToAdd = new AnalysisStudy();
				studyToAdd.AddTitle(selectedGroupVarNames[i]);
				for (int j = 0; j < statsLibOut.Length; j++)
				{
					studyToAdd.AddMessage(statsLibOut[j]);
				}

				//Graph data
				graphXValues[i] = xArr;
				graphYValues[i] = yArr;
				graphAS[i] = studyToAdd;

				// Updated only for data sets that passed the check above.
				if (maxNDval < minValidNDval)
					minValidNDval = maxNDval;

				if (i > 0)
				{
					multiSelect = true;
					chartPopNames += ", ";
				}
				chartPopNames += selectedGroupVarNames[i];
			}

			// Singular prefix for one passing data set, plural prefix with a line break for
			// several.
			if (multiSelect)
            {
                title = chartMultiName + chartPopNames;
            }
			else
            {
				title = chartName + chartPopNames;
            }

            // The individual gamma windows all start with 'GammaQQ_', so no individual window name
            // can equal 'GammQQ_WND'.
            string windowName = "GammQQ_WND";
            Graph graph = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, windowName);
			
			GraphF drawGraph = new GraphF();
			drawGraph.LoadXValuesArray(graphXValues);
			drawGraph.LoadYValuesArray(graphYValues);
			drawGraph.LoadLegendNames(selectedGroupVarNames);
			drawGraph.LoadASArray(graphAS);
            // True here, as in every gamma plot in this file.
            drawGraph.DrawQQPlot(graph.Chart1, title, yAxisCaption, xAxisCaption, true, drawRegressLine, drawBWFlag);

			graph.Show();
			LogMessage.LogInformation("Q-Q Plot Graph for Group was generated!");
		}

		/// <summary>
		/// Opens one gamma Q-Q window per data set with detect-based statistics, named 'GammaQQ_'
		/// plus the label. The full-data gamma routine builds window names the same way, so both
		/// produce the same name for the same label.
		/// </summary>
		private void menuGOF_WND_Gamma_Individual(ISelectedData selectedData)
		{
			bool drawBWFlag = (bool)varValTable[VAR.b_GOF_WND_GAMMA_BW_FLAG];
			bool drawRegressLine = (bool)varValTable[VAR.b_GOF_WND_GAMMA_REGRESS_LINE];
			string chartName = "Gamma Q-Q Plot for ";
			// Line break in the note: the first title line ends with ' with NDs', and the second
			// line reads 'Statistics using Detected Data'.
			string chartStatsNote = " with NDs\nStatistics using Detected Data";
			string pageTitle;
			string yAxisCaption = "Theoretical Quantiles of Gamma Distribution";
			string xAxisCaption = "Ordered Observations";

			//Retrieving selected data from respective group columns
			int[] selectedVarIndices = selectedData.GetXSelectedColIndices();
			int[] selectedDetIndices = selectedData.GetDetectColIndices();
			object[] selectedValsArr;
			object[] selectedNDsArr;
			string[] selectedPopNames = null;
			string[] selectedNDNames = null;
			string[] selectedGroupVarNames = null;
			// Receives the per-data-set value from the stats call and is overwritten each
			// iteration.
			double currNDval = 0;			
			int selectedValGroupCol = selectedData.GetGroupColVar();
			dal.GetData(selectedVarIndices, selectedDetIndices, selectedValGroupCol, out selectedValsArr, out selectedNDsArr, out selectedPopNames, out selectedNDNames, true);

            //Graph represents data wrt the selected valGroupCol
            object[] graphXValues = new object[selectedValsArr.Length];
            object[] graphYValues = new object[selectedValsArr.Length];
            AnalysisStudy[] graphAS = new AnalysisStudy[selectedValsArr.Length];
            selectedGroupVarNames = new string[selectedValsArr.Length];
			string windowName;

            for (int i = 0; i < selectedValsArr.Length; i++)
            {
                double[] simpleData = (double[])selectedValsArr[i];
                double[] ndData = (double[])selectedNDsArr[i];
                selectedGroupVarNames[i] = selectedPopNames[i] + (selectedValGroupCol == -1 ? "" : " (") + selectedNDNames[i] + (selectedValGroupCol == -1 ? "" : ")");

                double[] xArr, yArr;   //Values to represent x and y axis in graph
                string[] statsLibOut; //Output form 'C' stats Library (could have varying text in diff. cases)
                // Gamma ND stats call on the values and detect array at index i.
                statsLibOutputF.menuGOF_WND_Gamma(simpleData, ndData, varValTable, out xArr, out yArr, out statsLibOut, out currNDval);

                // A data set with no x output is logged as a warning and produces no window.
                if (xArr == null || xArr.Length == 0)
                {
                    LogMessage.LogWarning("Encountered problems with data in column: " + selectedGroupVarNames[i] + ". Check the data!");
                    continue;
                }

                //Create output
                AnalysisStudy studyToAdd = new AnalysisStudy();
                studyToAdd.AddTitle(selectedGroupVarNames[i]);
                for (int j = 0; j < statsLibOut.Length; j++)
                {
                    studyToAdd.AddMessage(statsLibOut[j]);
                }

                //Graph data
                graphXValues[i] = xArr;
                graphYValues[i] = yArr;
                graphAS[i] = studyToAdd;
                
                //Create window name
                windowName = "GammaQQ_" + selectedGroupVarNames[i];

                // Window name 'GammaQQ_' plus the label, for example 'GammaQQ_Cu (2)'.
                Graph graph = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, windowName);

                //Drawing Graph
                GraphF drawGraph = new GraphF();
                drawGraph.LoadXValuesArray(new object[] { graphXValues[i] });
                drawGraph.LoadYValuesArray(new object[] { graphYValues[i] });
                drawGraph.LoadLegendNames(new string[] { selectedGroupVarNames[i] });
                drawGraph.LoadASArray(new AnalysisStudy[] { graphAS[i] });

                // Label 'Cu' gives 'Gamma Q-Q Plot for Cu with NDs', followed by the statistics
                // note on the next line.
                pageTitle = chartName + selectedGroupVarNames[i] + chartStatsNote;
                // True as the fifth argument, matching the other gamma plots.
                drawGraph.DrawQQPlot(graph.Chart1, pageTitle, yAxisCaption, xAxisCaption, true, drawRegressLine, drawBWFlag);

                graph.Show();
                LogMessage.LogInformation("Q-Q Plot Graph for " + selectedGroupVarNames[i] + " was generated!");
            }
        }
        
        #endregion Gamma WND
        
        #region Lognormal WND

        /// <summary>
        /// Same entry sequence as the other ND handlers; the lognormal ND group flag chooses
        /// between menuGOF_WND_Lognormal_Group and menuGOF_WND_Lognormal_Individual.
        /// </summary>
        private void menuGOF_WND_Lognormal_Click(object sender, EventArgs e)
		{
			if (dal.isWorksheetEmpty(true))
			{
				LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
				return;
			}

			// A worksheet without a detect column stops here with a warning, before the selection
			// form opens.
			if (!dal.hasDetData(true))
			{
				LogMessage.LogWarning("Worksheet does not have a valid ND column with data. For example: If variable = 'X', ND column could be 'D_X' or 'd_X'.");
				return;
			}

			var selectedData = GetUserVariablesSelection(SELECTION_FORM.VAR_SELECT_DETECTS_FORM, GUITYPE.GOF_WND_Lognormal);
			if (selectedData == null)
				return;

			try
			{
			if ((bool)varValTable[VAR.b_GOF_WND_LOG_GRP_FLAG])
				menuGOF_WND_Lognormal_Group(selectedData);
			else
				menuGOF_WND_Lognormal_Individual(selectedData);
			}
			catch (System.ComponentModel.LicenseException ex)
			{
				Graph.Refused(this, ex);
			}
		}

		/// <summary>
		/// Overlays lognormal Q-Q plots, computed from detected values, for all selected data sets
		/// in one window. The flow matches the other ND group routines: a stats call per data set
		/// with its detect array, a study per passing data set, a comma-separated title list, and
		/// one drawing after the loop.
		/// </summary>
		private void menuGOF_WND_Lognormal_Group(ISelectedData selectedData)
		{
			bool drawRegressLine = (bool)varValTable[VAR.b_GOF_WND_LOG_REGRESS_LINE];
			bool drawBWFlag = (bool)varValTable[VAR.b_GOF_WND_LOG_BW_FLAG];
			bool multiSelect = false;
			string chartName = "Lognormal Q-Q Plot (Statistics using Detected Data) for ";
            string chartMultiName = "Lognormal Q-Q Plots (Statistics using Detected Data)\nfor ";
			string chartPopNames = "";
			string yAxisCaption = "Theoretical Quantiles (Standard Normal)";
			string xAxisCaption = "Ordered Observations";
			string title = "";

			//Retrieving selected data from respective group columns
			int[] selectedVarIndices = selectedData.GetXSelectedColIndices();
			int[] selectedDetIndices = selectedData.GetDetectColIndices();
			object[] selectedValsArr;
			object[] selectedNDsArr;
			string[] selectedPopNames = null;
			string[] selectedNDNames = null;
			string[] selectedGroupVarNames = null;
			double maxNDval = 0;
			// Starts at double.MaxValue so the first passing data set sets it; afterward it keeps
			// the smallest maxNDval seen.
			double minValidNDval = double.MaxValue;
			int selectedValGroupCol = selectedData.GetGroupColVar();
			dal.GetData(selectedVarIndices, selectedDetIndices, selectedValGroupCol, out selectedValsArr, out selectedNDsArr, out selectedPopNames, out selectedNDNames, true);

			//Graph represents data wrt the selected valGroupCol
			object[] graphXValues = new object[selectedValsArr.Length];
			object[] graphYValues = new object[selectedValsArr.Length];
			AnalysisStudy[] graphAS = new AnalysisStudy[selectedValsArr.Length];
			
			selectedGroupVarNames = new string[selectedValsArr.Length];
			for (int i = 0; i < selectedValsArr.Length; i++)
			{
				double[] simpleData = (double[])selectedValsArr[i];
				double[] ndData = (double[])selectedNDsArr[i];
				selectedGroupVarNames[i] = selectedPopNames[i] + (selectedValGroupCol == -1 ? "" : " (") + selectedNDNames[i] + (selectedValGroupCol == -1 ? "" : ")");

				double[] xArr, yArr;   //Values to represent x and y axis in graph
				string[] statsLibOut; //Output form 'C' stats Library (could have varying text in diff. cases)
				// Lognormal ND stats call; maxNDval is overwritten for each data set.
				statsLibOutputF.menuGOF_WND_Lognormal(simpleData, ndData, varValTable, out xArr, out yArr, out statsLibOut, out maxNDval);

				// Only a null or empty xArr skips the data set, unlike the stricter check in the
				// full-data lognormal routines.
				if (xArr == null || xArr.Length == 0)
				{
					LogMessage.LogWarning("Encountered problems with data in column: " + selectedGroupVarNames[i] + ". Check the data!");
					continue;
				}

				//Create output
				AnalysisStudy studyToAdd = new AnalysisStudy();
				studyToAdd.AddTitle(selectedGroupVarNames[i]);
				for (int j = 0; j < statsLibOut.Length; j++)
				{
					studyToAdd.AddMessage(statsLibOut[j]);
				}

				//Graph data
				graphXValues[i] = xArr;
				graphYValues[i] = yArr;
				graphAS[i] = studyToAdd;

				if (maxNDval < minValidNDval)
					minValidNDval = maxNDval;

				// ', ' goes before each passing label after index 0, so two passing labels 'A' and
				// 'B' give 'A, B'.
				if (i > 0)
				{
					multiSelect = true;
					chartPopNames += ", ";
				}
				chartPopNames += selectedGroupVarNames[i];
			}

			// Several passing data sets give the plural prefix with a line break before the label
			// list.
			if (multiSelect)
            {
                title = chartMultiName + chartPopNames;
            }
			else
            {
                title = chartName + chartPopNames;                
            }

            // Same window name as the full-data lognormal group routine.
            string windowName = "LogQQ_Group";
            Graph graph = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, windowName);
			
			GraphF drawGraph = new GraphF();			
			drawGraph.LoadXValuesArray(graphXValues);
			drawGraph.LoadYValuesArray(graphYValues);
			drawGraph.LoadLegendNames(selectedGroupVarNames);
			drawGraph.LoadASArray(graphAS);
            // Lognormal plots pass false as the fifth argument.
            drawGraph.DrawQQPlot(graph.Chart1, title, yAxisCaption, xAxisCaption, false, drawRegressLine, drawBWFlag);

			graph.Show();
			// Logged once, after the shared window is shown.
			LogMessage.LogInformation("Q-Q Plot graph for group was generated!");
		}

        #endregion Lognormal WND

        #endregion GOF with NDs
	}
}
