/*
 * Menu handlers on the worksheet form for data with a detect indicator column, plus two-sample
 * hypothesis tests and box plots. Most handlers follow one path. They refuse an empty worksheet,
 * and for detect-based methods also one with no detect column. They then ask for variables through
 * GetUserVariablesSelection and pull the chosen columns through dal.GetData. Finally they hand the
 * arrays to statsLibOutputF or GraphF, which fill an Output or Graph window that WindowGenerator
 * returns for a string key, and the window is shown afterwards. The ROS handlers instead write
 * estimated columns back into the worksheet through dal.AddColumn and set wioh.isModified.
 * Options, flags and form codes all come from the shared varValTable.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;
using BlockA;
using BlockC;
using ScoutLib;
using ChartFX.WinForms;
using ChartFX.WinForms.Statistics;


namespace CyriRel
{
	public partial class Worksheet : System.Windows.Forms.Form
	{
        /// <summary>
        /// Draws a single Q-Q plot holding every selected series, where a series is a column or a
        /// column-and-group pair. Each series goes through
        /// statsLibOutputF.menuGOF_WND_NROS_Lognormal. Its three returned arrays become the plot's
        /// X, Y and DXY values, and its header lines become an AnalysisStudy titled with the series
        /// legend. A series whose first array is null or empty is logged and skipped, which leaves
        /// null at its index in every array given to GraphF.
        /// </summary>
        private void menuGOF_WND_NROS_Lognormal_Group(ISelectedData selectedData)
        {
            // Both options are unboxed straight to bool, so varValTable must hold a boolean under
            // each key. A null entry throws NullReferenceException and another type throws
            // InvalidCastException. The two flags are passed unchanged to DrawQQPlotDetects.
            bool isBWFlag = (bool)varValTable[VAR.b_GOF_WND_NROS_LOG_BW_FLAG];
            bool isRegress = (bool)varValTable[VAR.b_GOF_WND_NROS_LOG_REGRESS_LINE];

            // Becomes true once a series at index 1 or later succeeds, and then selects the plural
            // title, which breaks the line before the list of names.
            bool isMultipleInputs = false;
            string msgTitle = "";
            string inputVarNames = "";
            string graphTitle = "Lognormal Q-Q Plot using ROS Normal Estimates for ";
            string graphTitlePlural = "Lognormal Q-Q Plots using ROS Normal Estimates\nfor ";
            string xAxisTitle = "Theoretical Quantiles (Standard Normal)";
            string yAxisTitle = "Ordered Observations";
            // A fixed key, so every group Q-Q request asks WindowGenerator for the same window
            // key, unlike the individual variant, which keys by legend.
            string windowKey = "LogQQ_Group";

            int[] xIndices = selectedData.GetXSelectedColIndices();
            int[] detIndices = selectedData.GetDetectColIndices();
            int iGrpVar = selectedData.GetGroupColVar();

            object[] xValues, yValues;
            string[] varNames, legends, grpItems;
            grpItems = null;

            // Fills parallel arrays. For series i, xValues[i] and yValues[i] hold its two double[]
            // arrays, varNames[i] its column name and grpItems[i] its group item. The casts below
            // throw if an entry is not a double[].
            dal.GetData(xIndices, detIndices, iGrpVar, out xValues, out yValues, out varNames, out grpItems, true);

            // Sized to the number of returned series; the slot of a skipped series stays null in
            // all four arrays.
            double[][] valuesX = new double[xValues.Length][];
            double[][] valuesY = new double[xValues.Length][];
            double[][] valuesDxy = new double[xValues.Length][];
            AnalysisStudy[] asArray = new AnalysisStudy[xValues.Length];

            legends = new string[xValues.Length];

            for (int i=0; i<xValues.Length; i++)
            {
                double[] x = (double[])xValues[i];
                double[] y = (double[])yValues[i];

                // With a group column, name "Cu" and group item "A" give "Cu (A)". With no group
                // column (iGrpVar is -1) no parentheses are added and grpItems[i] is appended
                // directly after the name; a null item adds nothing.
                legends[i] = varNames[i]  + (iGrpVar == -1 ? "" : " (") + grpItems[i] + (iGrpVar == -1 ? "" : ")");

                double[] yhat, yDev, yRvse;
                string[] outputHead;
                // Options are read from varValTable inside the call. yhat, yDev and yRvse come
                // back as the plot's point arrays, and outputHead as the text lines shown with the
                // plot.
                statsLibOutputF.menuGOF_WND_NROS_Lognormal(x, y, varValTable, out yhat, out yDev, out yRvse, out outputHead);
                // A null or empty yhat is the only failure signal tested here; yDev, yRvse and
                // outputHead are used without checks.
                if ((yhat == null) || (yhat.Length == 0))
                {
                    LogMessage.LogWarning("Encountered problems with data in column: " + legends[i] + ". Check the data!");
                    // Skipping happens before the title list and the arrays are touched, so a
                    // failing series shows up only in the log.
                    continue;
                }

                // A separator goes before each successful series whose index is above 0; two
                // successful series "Cu" and "Zn" yield "Cu, Zn".
                if (i > 0)
                {
                    isMultipleInputs = true;
                    inputVarNames += ", ";
                }
                inputVarNames += legends[i];

                // One AnalysisStudy per series, titled with the legend and carrying each header
                // line as a message. It is stored at the same index as the series data, so GraphF
                // can pair them.
                AnalysisStudy outputHeadAS = new AnalysisStudy();
                outputHeadAS.AddTitle(legends[i]);

                for (int j=0; j < outputHead.Length; j++)
                {
                    outputHeadAS.AddMessage(outputHead[j]);
                }

                // yhat is loaded as the X values, yDev as the Y values and yRvse as the DXY
                // values. Writing all four arrays at index i keeps legend, data and study aligned.
                valuesX[i] = yhat;
                valuesY[i] = yDev;
                valuesDxy[i] = yRvse;
                asArray[i] = outputHeadAS;
            }

            // Two series "Cu" and "Zn" give "Lognormal Q-Q Plots using ROS Normal Estimates\nfor
            // Cu, Zn"; a single series gives the singular one-line title.
            if (isMultipleInputs)
            {
                msgTitle = graphTitlePlural + inputVarNames;
            }
            else
            {
                msgTitle = graphTitle + inputVarNames;
            }

            // The returned window is cast to Graph, so the GRAPH window type must yield a Graph or
            // the cast throws InvalidCastException.
            Graph qqGraph = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, windowKey);
            GraphF iGraph = new GraphF();

            // All five arrays, indexed alike, are loaded into GraphF before DrawQQPlotDetects
            // draws into the window's Chart1 with the title, the axis titles and the two option
            // flags.
            iGraph.LoadXValuesArray(valuesX);
            iGraph.LoadYValuesArray(valuesY);
            iGraph.LoadDXYValuesArray(valuesDxy);
            iGraph.LoadLegendNames(legends);
            iGraph.LoadASArray(asArray);
            iGraph.DrawQQPlotDetects(qqGraph.Chart1, msgTitle, xAxisTitle, yAxisTitle, isRegress, isBWFlag);

            // The window is shown only after the chart has been drawn into it.
            qqGraph.Show();
            LogMessage.LogInformation("Lognormal Q-Q Plot Graph for Group using ROS Normal Estimates was generated!");
        }

        /// <summary>
        /// Runs the same per-series computation as the group variant, but each successful series
        /// gets its own graph window, keyed by its legend. Three good series open three plots. The
        /// shared arrays are filled at index i as in the group variant, but each window only reads
        /// its own index within the same pass.
        /// </summary>
        private void menuGOF_WND_NROS_Lognormal_Individual(ISelectedData selectedData)
        {
            // Same unboxing as in the group variant; each entry must be a boxed bool.
            bool isBWFlag = (bool)varValTable[VAR.b_GOF_WND_NROS_LOG_BW_FLAG];
            bool isRegress = (bool)varValTable[VAR.b_GOF_WND_NROS_LOG_REGRESS_LINE];

            string msgTitle = "Lognormal Q-Q Plot for ";
            // Appended after the legend to form a two-line title, such as "Lognormal Q-Q Plot for
            // Cu (A)\nStatistics using ROS Normal Estimates".
            string msgTitle2 = "\nStatistics using ROS Normal Estimates";
            string xAxisTitle = "Theoretical Quantiles (Standard Normal)";
            string yAxisTitle = "Ordered Observations";

            string windowKey;

            int[] xIndices = selectedData.GetXSelectedColIndices();
            int[] detIndices = selectedData.GetDetectColIndices();
            int iGrpVar = selectedData.GetGroupColVar();

            object[] xValues, yValues;
            string[] varNames, grpItems;
            varNames = null; grpItems = null;

            dal.GetData(xIndices, detIndices, iGrpVar, out xValues, out yValues, out varNames, out grpItems, true);

            double[][] valuesX = new double[xValues.Length][];
            double[][] valuesY = new double[xValues.Length][];
            double[][] valuesDxy = new double[xValues.Length][];
            AnalysisStudy[] asArray = new AnalysisStudy[xValues.Length];

            for (int i=0; i<xValues.Length; i++)
            {
                double[] x = (double[])xValues[i];
                double[] y = (double[])yValues[i];

                // Built the same way as the group legends, for example "Cu (A)", and reused below
                // for the title, the study and the window key.
                string legend = varNames[i] + (iGrpVar == -1 ? "" : " (") + grpItems[i] + (iGrpVar == -1 ? "" : ")");

                double[] yhat, yDev, yRvse;
                string[] outputHead;
                statsLibOutputF.menuGOF_WND_NROS_Lognormal(x, y, varValTable, out yhat, out yDev, out yRvse, out outputHead);
                // A failing series is logged and opens no window; later series are still
                // processed.
                if ((yhat == null) || (yhat.Length == 0))
                {
                    LogMessage.LogWarning("Encountered problems with data in column: " + legend + ". Check the data!");
                    continue;
                }

                // The study carries this series' header lines, titled with its legend.
                AnalysisStudy outputHeadAS = new AnalysisStudy();
                outputHeadAS.AddTitle(legend);
                for (int j=0; j < outputHead.Length; j++)
                    outputHeadAS.AddMessage(outputHead[j]);

                valuesX[i] = yhat;
                valuesY[i] = yDev;
                valuesDxy[i] = yRvse;
                asArray[i] = outputHeadAS;

                // A key such as "LogQQ_Cu (A)", so two series with the same legend request the
                // same key.
                windowKey = "LogQQ_" + legend;
                Graph qqGraph = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, windowKey);
                GraphF iGraph = new GraphF();

                // Each array wraps this series alone in a one-element jagged array, so GraphF
                // receives the same shapes it gets for the multi-series plot.
                iGraph.LoadXValuesArray(new double[][]{valuesX[i]});
                iGraph.LoadYValuesArray(new double[][]{valuesY[i]});
                iGraph.LoadDXYValuesArray(new double[][]{valuesDxy[i]});
                iGraph.LoadLegendNames(new string[]{legend});
                iGraph.LoadASArray(new AnalysisStudy[]{asArray[i]});
                string graphTitle = msgTitle + legend + msgTitle2;
                iGraph.DrawQQPlotDetects(qqGraph.Chart1, graphTitle, xAxisTitle, yAxisTitle, isRegress, isBWFlag);

                qqGraph.Show();
                // Logged once per window, naming the series.
                LogMessage.LogInformation("Lognormal Q-Q Plot graph for " + legend + " using ROS Normal Estimates was generated!");
            }
        }
        /// <summary>
        /// Adds one estimated column per selected series, computed by
        /// ScoutLib.ROS.get_ROS_Normal_Position_Array. The column is named "NROS_" plus the series
        /// legend and is written only when dal accepts that name. Each series stands alone, so one
        /// failure does not stop the rest.
        /// </summary>
        private void menuROS_Normal_Click(object sender, System.EventArgs e)
        {
            // first make sure not to process empty worksheets
            if (dal.isWorksheetEmpty(true))
            {
                // The empty check runs before any dialog opens, so nothing is asked of the user on
                // an empty worksheet.
                LogMessage.LogWarning(
                    "Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }

            // ROS needs a detect column, so the handler stops here when dal.hasDetData finds none.
            if (dal.hasDetData(true) == false)
            {
                LogMessage.LogWarning(
                    "Worksheet does not have a valid ND column with data. For example: If variable = 'X', ND column could be 'D_X' or 'd_X'.");
                return;
            }
            
            // A null selection ends the handler with no output and no change to the worksheet.
            ISelectedData selectedData = GetUserVariablesSelection(
                SELECTION_FORM.VAR_SELECT_DETECTS_FORM, GUITYPE.NONE);

            if (selectedData != null)
            {
                int[] xIndices = selectedData.GetXSelectedColIndices();
                int[] detIndices = selectedData.GetDetectColIndices();
                int iGrpVar = selectedData.GetGroupColVar();

                object[] xValues, yValues;
                string[] varNames, grpItems;
                varNames = null;
                grpItems = null;

                // Reassigned for every series; the null-result warning further down uses the
                // header of the current series.
                string header = "";

                dal.GetData(xIndices, detIndices, iGrpVar, out xValues, out yValues, out varNames, out grpItems, true);

                int varCount = xValues.Length;

                for (int i=0; i<varCount; i++)
                {
                    // The first array comes from xValues and the second from yValues; both are
                    // passed to the ROS routine in that order.
                    double[] valuesND = (double[])xValues[i];
                    double[] valuesD = (double[])yValues[i];

                    // A series whose first array is longer than its second is logged as an error
                    // and skipped, while equal lengths pass. For example, 10 values against 9
                    // entries is refused.
                    if (valuesND.Length > valuesD.Length)
                    {
                        LogMessage.LogError("Unable to generate ROS Data.  Please Check Data for " + varNames[i] + (iGrpVar == -1 ? "" : " (") + grpItems[i] + (iGrpVar == -1 ? "" : ")"));
                        continue;
                    }

                    // The count handed to the ROS routine is the length of the first array.
                    int N = valuesND.Length;
                    // A null return is treated as a failed estimate and reported in the else
                    // branch below.
                    double[] newNDArray = ScoutLib.ROS.get_ROS_Normal_Position_Array(N, valuesND, valuesD);

                    // For "Cu" in group "A" this gives "NROS_Cu (A)". Without a group column it is
                    // "NROS_" plus the name followed by grpItems[i].
                    header = "NROS_" + varNames[i] + (iGrpVar == -1 ? "" : " (") + grpItems[i] + (iGrpVar == -1 ? "" : ")");
                    if (newNDArray != null)
                    {

                        // When isValidColumnName rejects the header, nothing is written, and the
                        // warning reports the header as already present in the worksheet.
                        if (dal.isValidColumnName(header))
                        {
                            dal.AddColumn(header, newNDArray);

                            LogMessage.LogInformation("Generated Normal ROS Estimated ND Data in Column: " + header);

                            // to enable modification detection to free from the ball when you want to close worksheet..
                            wioh.isModified = true;
                        }
                        else
                        {
                            LogMessage.LogWarning(header + " already exists in this worksheet!");
                        }
                    }
                    else
                    {
                        // Logged per series, so one failed estimate does not stop the remaining
                        // series.
                        LogMessage.LogWarning("Could not generated Normal ROS Estimated ND Data for " + header);
                    }
                }
            }
        }

		/// <summary>
		/// Gamma variant of the ROS column generator, with the same guards, selection and length
		/// check as the normal one. It calls get_ROS_Gamma_Position_Array with
		/// ScoutLib.CONSTANT.Default_ProUCL_Gamma_ROS as an extra argument and names columns with
		/// the "GROS_" prefix.
		/// </summary>
		private void menuROS_Gamma_Click(object sender, System.EventArgs e)
		{
            // first make sure not to process empty worksheets
            if (dal.isWorksheetEmpty(true))
            {
                LogMessage.LogWarning(
                    "Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }

            if (dal.hasDetData(true) == false)
            {
                LogMessage.LogWarning(
                    "Worksheet does not have a valid ND column with data. For example: If variable = 'X', ND column could be 'D_X' or 'd_X'.");
                return;
            }
            
            ISelectedData selectedData = GetUserVariablesSelection(
                SELECTION_FORM.VAR_SELECT_DETECTS_FORM, GUITYPE.NONE);

            if (selectedData != null)
            {
                int[] xIndices = selectedData.GetXSelectedColIndices();
                int[] detIndices = selectedData.GetDetectColIndices();
                int iGrpVar = selectedData.GetGroupColVar();

                object[] xValues, yValues;
                string[] varNames, grpItems;
                varNames = null;
                grpItems = null;

                string header = "";

                dal.GetData(xIndices, detIndices, iGrpVar, out xValues, out yValues, out varNames, out grpItems, true);

                int varCount = xValues.Length;

                for (int i=0; i<varCount; i++)
                {
                    double[] valuesND = (double[])xValues[i];
                    double[] valuesD = (double[])yValues[i];

                    // Same rule as the normal variant: the first array may not be longer than the
                    // second.
                    if (valuesND.Length > valuesD.Length)
                    {
                        LogMessage.LogError("Unable to generate ROS Data.  Please Check Data for " + varNames[i] + (iGrpVar == -1 ? "" : " (") + grpItems[i] + (iGrpVar == -1 ? "" : ")"));
                        continue;
                    }

                    int N = valuesND.Length;
                    // The library constant is passed as the second argument, between the count N
                    // and the two arrays.
                    double[] newNDArray = ScoutLib.ROS.get_ROS_Gamma_Position_Array(N, ScoutLib.CONSTANT.Default_ProUCL_Gamma_ROS, valuesND, valuesD);

                    // Gives for example "GROS_Cu (A)", so gamma, normal and lognormal columns for
                    // one series get distinct names.
                    header = "GROS_" + varNames[i] + (iGrpVar == -1 ? "" : " (") + grpItems[i] + (iGrpVar == -1 ? "" : ")");

                    if (newNDArray != null)
                    {
                        if (dal.isValidColumnName(header))
                        {
                            dal.AddColumn(header, newNDArray);

                            LogMessage.LogInformation("Generated Gamma ROS Estimated ND Data in Column: " + header);

                            // Logged after every column added here; kstar is neither computed nor
                            // checked in this handler.
                            LogMessage.LogWarning("Gamma ROS Estimates may be unreliable when kstar is less than 0.1");

                            // Marks the worksheet as changed so that closing it can detect the new
                            // column, as in the normal ROS handler.
                            wioh.isModified = true;
                        }
                        else
                        {
                            LogMessage.LogWarning(header + " already exists in this worksheet!");
                        }
                    }
                    else
                    {
                        LogMessage.LogWarning("Could not generated  Gamma ROS Estimated ND Data for " + header);
                    }
                }
            }
		}

		/// <summary>
		/// Lognormal variant of the ROS column generator. It differs from the normal one only in
		/// calling get_ROS_Log_Position_Array and in its "LnROS_" column prefix.
		/// </summary>
		private void menuROS_Lognormal_Click(object sender, System.EventArgs e)
		{
            // first make sure not to process empty worksheets
            if (dal.isWorksheetEmpty(true))
            {
                LogMessage.LogWarning(
                    "Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }

            if (dal.hasDetData(true) == false)
            {
                LogMessage.LogWarning(
                    "Worksheet does not have a valid ND column with data. For example: If variable = 'X', ND column could be 'D_X' or 'd_X'.");
                return;
            }
            
            ISelectedData selectedData = GetUserVariablesSelection(
                SELECTION_FORM.VAR_SELECT_DETECTS_FORM, GUITYPE.NONE);

            if (selectedData != null)
            {
                int[] xIndices = selectedData.GetXSelectedColIndices();
                int[] detIndices = selectedData.GetDetectColIndices();
                int iGrpVar = selectedData.GetGroupColVar();

                object[] xValues, yValues;
                string[] varNames, grpItems;
                varNames = null;
                grpItems = null;

                string header = "";

                dal.GetData(xIndices, detIndices, iGrpVar, out xValues, out yValues, out varNames, out grpItems, true);

                int varCount = xValues.Length;

                for (int i=0; i<varCount; i++)
                {
                    double[] valuesND = (double[])xValues[i];
                    double[] valuesD = (double[])yValues[i];

                    if (valuesND.Length > valuesD.Length)
                    {
                        LogMessage.LogError("Unable to generate ROS Data.  Please Check Data for " + varNames[i] + (iGrpVar == -1 ? "" : " (") + grpItems[i] + (iGrpVar == -1 ? "" : ")"));
                        continue;
                    }

                    int N = valuesND.Length;
                    // Takes the same three arguments as the normal routine, with no extra
                    // constant.
                    double[] newNDArray = ScoutLib.ROS.get_ROS_Log_Position_Array(N, valuesND, valuesD);

                    // Gives for example "LnROS_Cu (A)".
                    header = "LnROS_" + varNames[i] + (iGrpVar == -1 ? "" : " (") + grpItems[i] + (iGrpVar == -1 ? "" : ")");

                    if (newNDArray != null)
                    {
                        if (dal.isValidColumnName(header))
                        {
                            dal.AddColumn(header, newNDArray);

                            LogMessage.LogInformation("Generated Lognormal ROS Estimated ND Data in Column: " + header);

                            // Flags the worksheet as modified only when a column was actually
                            // added.
                            wioh.isModified = true;
                        }
                        else
                        {
                            LogMessage.LogWarning(header + " already exists in this worksheet!");
                        }
                    }
                    else
                    {
                        LogMessage.LogWarning("Could not generated Lognormal ROS Estimated ND Data for " + header);
                    }
                }
            }
		}

        /// <summary>
        /// Runs an outlier test on detect-based selections. Unlike the ROS handlers, it does not
        /// call hasDetData before opening the dialog. It gets the "Outlier" output window, writes
        /// one header from the worksheet file name and options, then writes one body block per
        /// series in order, and shows the window after all series are written.
        /// </summary>
        private void menuOT_WND_ExcludeNDs_Click(object sender, System.EventArgs e)
        {
            // first make sure not to process empty worksheets
            if (dal.isWorksheetEmpty(true))
            {
                LogMessage.LogWarning(
                    "Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }

            ISelectedData selectedData = GetUserVariablesSelection(
                SELECTION_FORM.VAR_SELECT_DETECTS_FORM, GUITYPE.OUTLIER_TEST_WND_ExcludeNDs);

            if (selectedData != null)
            {
                // The window key "Outlier" is the same key that menuOT_WND_DL2_Click requests.
                Output ouput = (Output)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "Outlier");
                IOutputFormatter oFormatter = (IOutputFormatter)ouput;

                string fileName = wioh.FileName;

                // The header is written once, before any data is read, so the body blocks follow
                // it in the window.
                statsLibOutputF.menuOT_WND_ExcludeNDs_Header(fileName, oFormatter, varValTable);

                int[] xIndices = selectedData.GetXSelectedColIndices();
                int[] detIndices = selectedData.GetDetectColIndices();
                int iGrpVar = selectedData.GetGroupColVar();

                object[] xValues, yValues;
                string[] varNames, grpItems;
                varNames = null;
                grpItems = null;

                dal.GetData(xIndices, detIndices, iGrpVar, out xValues, out yValues, out varNames, out grpItems, true);

                string varName = "";
                for (int i=0; i<xValues.Length; i++)
                {
                    double[] x = (double[])xValues[i];
                    double[] y = (double[])yValues[i];

                    // The series label uses the same name-and-group form as the legends above, for
                    // example "Cu (A)".
                    varName = varNames[i] + (iGrpVar == -1 ? "" : " (") + grpItems[i] + (iGrpVar == -1 ? "" : ")");

                    // No length or failure check is made here; every returned series is passed to
                    // the body writer with its label.
                    statsLibOutputF.menuOT_WND_ExcludeNDs_Body(x, y, varName, oFormatter, varValTable);
                }

                // Shown once after the loop, with all series written.
                ouput.Show();
                LogMessage.LogInformation("Generated results!");

            }
        }

        /// <summary>
        /// Second outlier variant with the same flow as the ExcludeNDs handler. Only the GUITYPE
        /// passed to the dialog and the header and body routines differ, and it uses the same
        /// "Outlier" window key.
        /// </summary>
        private void menuOT_WND_DL2_Click(object sender, System.EventArgs e)
        {
            // first make sure not to process empty worksheets
            if (dal.isWorksheetEmpty(true))
            {
                LogMessage.LogWarning(
                    "Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }

            ISelectedData selectedData = GetUserVariablesSelection(
                SELECTION_FORM.VAR_SELECT_DETECTS_FORM, GUITYPE.OUTLIER_TEST_WND_DL2);

            if (selectedData != null)
            {
                Output ouput = (Output)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "Outlier");
                IOutputFormatter oFormatter = (IOutputFormatter)ouput;

                string fileName = wioh.FileName;

                // The header is written once before the series loop, from the file name and
                // varValTable.
                statsLibOutputF.menuOT_WND_DL2_Header(fileName, oFormatter, varValTable);

                int[] xIndices = selectedData.GetXSelectedColIndices();
                int[] detIndices = selectedData.GetDetectColIndices();
                int iGrpVar = selectedData.GetGroupColVar();

                object[] xValues, yValues;
                string[] varNames, grpItems;
                varNames = null;
                grpItems = null;

                dal.GetData(xIndices, detIndices, iGrpVar, out xValues, out yValues, out varNames, out grpItems, true);

                string varName = "";
                for (int i=0; i<xValues.Length; i++)
                {
                    double[] x = (double[])xValues[i];
                    double[] y = (double[])yValues[i];

                    varName = varNames[i] + (iGrpVar == -1 ? "" : " (") + grpItems[i] + (iGrpVar == -1 ? "" : ")");

                    // One body block per series, in the order GetData returned them.
                    statsLibOutputF.menuOT_WND_DL2_Body(x, y, varName, oFormatter, varValTable);
                }

                ouput.Show();
                LogMessage.LogInformation("Generated results!");
            }
        }

        /// <summary>
        /// Both t-test menu items run the same routine.
        /// </summary>
        private void menuHT_TS_T_Test_Click(object sender, System.EventArgs e)
        {
            HT_TS_T_Test();
            return;
        }

        private void menuHT_TS_Full_T_TEST_Click(object sender, System.EventArgs e)
        {
            HT_TS_T_Test();
            return;
        }
        
        /// <summary>
        /// Two-sample t-test. The two samples come either from one column split by two group items
        /// or from two separate columns. Both paths end with two arrays and two names that go to
        /// the header and body writers in a window keyed by the form code.
        /// </summary>
        private void HT_TS_T_Test()
        {
            // first make sure not to process empty worksheets
            if (dal.isWorksheetEmpty(true))
            {
                LogMessage.LogWarning(
                    "Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }
            
            // Uses the background-versus-site selection form rather than the plain variable form.
            ISelectedData selectedData = GetUserVariablesSelection(
                SELECTION_FORM.BAC_AOC_SELECT_FORM, GUITYPE.HT_TS_FULL_t_Test);

            string windowKey = "HTTS_WND_tTest";
            // The code is unboxed and the key built before the selection is checked for null, so
            // varValTable must hold an int here even when the dialog returned nothing. Codes 0 to
            // 3 append "F1", "F2", "SD" or "2S", so code 2 gives "HTTS_WND_tTestSD". Any other
            // code leaves the bare "HTTS_WND_tTest".
            switch ((int)varValTable[VAR.i_HT_TS_FULL_T_TEST_FORM_CODE])
            {
                case 0:
                    windowKey += "F1";
                    break;
                case 1:
                    windowKey += "F2";
                    break;
                case 2:
                    windowKey += "SD";
                    break;
                case 3:
                    windowKey += "2S";
                    break;
            }

            if (selectedData != null)
            {
                Output ouput = (Output)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, windowKey);
                IOutputFormatter oFormatter = (IOutputFormatter)ouput;

                string fileName = wioh.FileName;

                // The header is written before the data is fetched, from the file name and the
                // options.
                statsLibOutputF.menuHT_TS_FULL_T_TEST_Header(fileName, oFormatter, varValTable);

                int[] xIndices = selectedData.GetXSelectedColIndices();
                int iGrpVar = selectedData.GetGroupColVar();

                string[] varNames, grpItems;
                varNames = null;
                grpItems = null;

                string varName1, varName2;
                double[] values1, values2;

                // With one selected column, the samples are two group items of that column, so
                // GetSelectedGroupItems must return at least two entries or indexing throws
                // IndexOutOfRangeException. Item 1 is passed in the position whose outputs are
                // values2 and varName2, and item 0 in the position for values1 and varName1.
                if (xIndices.Length == 1)
                {
                    dal.GetData(xIndices[0], iGrpVar, selectedData.GetSelectedGroupItems()[1], selectedData.GetSelectedGroupItems()[0], out values2, out varName2, out values1, out varName1, true);
                }
                else
                {
                    object[] xValues;
                    // With two or more columns, only the first two returned series are used: index
                    // 0 becomes sample 1 and index 1 becomes sample 2. Any further columns are
                    // ignored.
                    dal.GetData(xIndices, iGrpVar, out xValues, out varNames, out grpItems, true);

                    varName2 = varNames[1] + (iGrpVar == -1 ? "" : " (") + grpItems[1] + (iGrpVar == -1 ? "" : ")");
                    // to keep it double[] instead of OptionParam<double>[]
                    values2 = (double[])xValues[1];

                    varName1 = varNames[0] + (iGrpVar == -1 ? "" : " (") + grpItems[0] + (iGrpVar == -1 ? "" : ")");
                    // to keep it double[] instead of OptionParam<double>[]
                    values1 = (double[])xValues[0];
                }

                // In both branches, sample 2 and its name come first in the body call, followed by
                // sample 1.
                statsLibOutputF.menuHT_TS_FULL_T_TEST_Body(values2, values1, varName2, varName1, oFormatter, varValTable);

                ouput.Show();
                LogMessage.LogInformation("Generated results!");
            }            
        }

        /// <summary>
        /// Both Wilcoxon-Mann-Whitney menu items run the same routine.
        /// </summary>
        private void menuHT_TS_WMW_Click(object sender, System.EventArgs e)
        {
            HT_TS_WMW();
            return;
        }

        private void menuHT_TS_FULL_WMW_Click(object sender, System.EventArgs e)
        {
            HT_TS_WMW();
            return;
        }

        /// <summary>
        /// Wilcoxon-Mann-Whitney test without detect handling. It has the same structure and sample
        /// order as the t-test routine, but uses its own form-code key and the window prefix
        /// "HTTS_FULL_WMW_".
        /// </summary>
        private void HT_TS_WMW()
        {
            // first make sure not to process empty worksheets
            if (dal.isWorksheetEmpty(true))
            {
                LogMessage.LogWarning(
                    "Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }
            
            ISelectedData selectedData = GetUserVariablesSelection(
                SELECTION_FORM.BAC_AOC_SELECT_FORM, GUITYPE.HT_TS_FULL_WilcoxonMannWhitney);

            string windowKey = "HTTS_FULL_WMW_";
            // As with the t-test, the code is read before the null check; code 3 gives
            // "HTTS_FULL_WMW_2S".
            switch ((int)varValTable[VAR.i_HT_TS_FULL_WMW_FORM_CODE])
            {
                case 0:
                    windowKey += "F1";
                    break;
                case 1:
                    windowKey += "F2";
                    break;
                case 2:
                    windowKey += "SD";
                    break;
                case 3:
                    windowKey += "2S";
                    break;
            }


            if (selectedData != null)
            {
                Output ouput = (Output)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, windowKey);
                IOutputFormatter oFormatter = (IOutputFormatter)ouput;

                string fileName = wioh.FileName;

                statsLibOutputF.menuHT_TS_FULL_WMW_Header(fileName, oFormatter, varValTable);

                int[] xIndices = selectedData.GetXSelectedColIndices();
                int iGrpVar = selectedData.GetGroupColVar();

                string[] varNames, grpItems;
                varNames = null;
                grpItems = null;

                string varName1, varName2;
                double[] values1, values2;

                // One column means two group items, item 1 filling values2 and item 0 filling
                // values1; otherwise the first two columns are used.
                if (xIndices.Length == 1)
                {
                    dal.GetData(xIndices[0], iGrpVar, selectedData.GetSelectedGroupItems()[1], selectedData.GetSelectedGroupItems()[0], out values2, out varName2, out values1, out varName1, true);
                }
                else
                {
                    object[] xValues;
                    dal.GetData(xIndices, iGrpVar, out xValues, out varNames, out grpItems, true);

                    varName2 = varNames[1] + (iGrpVar == -1 ? "" : " (") + grpItems[1] + (iGrpVar == -1 ? "" : ")");

                    values2 = (double[])xValues[1];   // convert the OptionParam<double>[] to double[]

                    varName1 = varNames[0] + (iGrpVar == -1 ? "" : " (") + grpItems[0] + (iGrpVar == -1 ? "" : ")");

                    values1 = (double[])xValues[0];
                }

                // Sample 2 comes before sample 1, matching the t-test body call.
                statsLibOutputF.menuHT_TS_FULL_WMW_Body(values2, values1, varName2, varName1, oFormatter, varValTable);

                ouput.Show();
                LogMessage.LogInformation("Generated results!");
            }            
        }

        /// <summary>
        /// Wilcoxon-Mann-Whitney test with detect columns. It handles two selection shapes. With no
        /// group column, there are two value columns, each paired with its own detect column. With
        /// a group column, there is one value column and its detect column, split by two group
        /// items.
        /// </summary>
        private void menuHT_TS_WND_WMW_Click(object sender, System.EventArgs e)
        {
            // first make sure not to process empty worksheets
            if (dal.isWorksheetEmpty(true))
            {
                LogMessage.LogWarning(
                    "Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }

            if (dal.hasDetData(true) == false)
            {
                LogMessage.LogWarning(
                    "Worksheet does not have a valid ND column with data. For example: If variable = 'X', ND column could be 'D_X' or 'd_X'.");
                return;
            }
            
            ISelectedData selectedData = GetUserVariablesSelection(
                SELECTION_FORM.BAC_AOC_SELECT_DETECTS_FORM, GUITYPE.HT_TS_WND_WilcoxonMannWhitney);

            // Prefix "HTSS_WND_WMW_"; the code is read before the null check, so code 1 gives
            // "HTSS_WND_WMW_F2".
            string windowKey = "HTSS_WND_WMW_";
            switch ((int)varValTable[VAR.i_HT_TS_WND_WMW_FORM_CODE])
            {
                case 0:
                    windowKey += "F1";
                    break;
                case 1:
                    windowKey += "F2";
                    break;
                case 2:
                    windowKey += "SD";
                    break;
                case 3:
                    windowKey += "2S";
                    break;
            }


            if (selectedData != null)
            {
                Output ouput = (Output)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, windowKey);
                IOutputFormatter oFormatter = (IOutputFormatter)ouput;

                string fileName = wioh.FileName;

                statsLibOutputF.menuHT_TS_WND_WMW_Header(fileName, oFormatter, varValTable);

                // Index 0 is read before branching, so at least one column must be selected
                // whichever branch runs.
                int xIndex = selectedData.GetXSelectedColIndices()[0];
                int iGrpVar = selectedData.GetGroupColVar();

                // -1 means no group column was chosen, so the two samples come from two separate
                // columns.
                if (iGrpVar == -1)
                {
                    int xIndex1, xIndex2, detIndex1, detIndex2;
                    xIndex1 = xIndex;
                    // This branch reads index 1 of both the value and detect lists, so each must
                    // hold at least two entries.
                    xIndex2 = selectedData.GetXSelectedColIndices()[1];

                    detIndex1 = selectedData.GetDetectColIndices()[0];
                    detIndex2 = selectedData.GetDetectColIndices()[1];

                    double[] valuesD1, valuesX1, valuesD2, valuesX2;
                    valuesD1 = valuesX1 = valuesD2 = valuesX2 = null;

                    string varNameD1, varNameD2;
                    varNameD1 = varNameD2 = null;

                    // iGrpVarArray holds the two value column indices and is passed to GetData as
                    // its column list, with grouping off.
                    int[] iGrpVarArray = new int[]{xIndex1, xIndex2};
                    int[] detIndexArray = new int[]{detIndex1, detIndex2};

                    object[] xValues, yValues;
                    string[] varNames, grpItems;
                    varNames = null;
                    grpItems = null;

                    dal.GetData(iGrpVarArray, detIndexArray, iGrpVar, out xValues, out yValues, out varNames, out grpItems, true);

                    // Arrays are assigned by position. Series 0's two arrays go to valuesD1 and
                    // valuesD2, and series 1's go to valuesX1 and valuesX2. The names are
                    // varNames[0] for varNameD1 and varNames[1] for varNameD2.
                    valuesD1 = (double[])xValues[0];
                    valuesD2 = (double[])yValues[0];
                    valuesX1 = (double[])xValues[1];
                    valuesX2 = (double[])yValues[1];


                    varNameD1 = varNames[0];
                    varNameD2 = varNames[1];

                    // The body receives X1, X2, D1, D2 in that order, then the second name before
                    // the first.
                    statsLibOutputF.menuHT_TS_WND_WMW_Body(valuesX1, valuesX2, valuesD1, valuesD2, varNameD2, varNameD1, oFormatter, varValTable);
                }
                else
                {
                    // The grouped case uses one detect column index for both groups.
                    int detIndex = selectedData.GetDetectColIndices()[0];
                    double[] valuesD1, valuesX1, valuesD2, valuesX2;
                    valuesD1 = valuesX1 = valuesD2 = valuesX2 = null;

                    string varNameD, grpName1, grpName2;
                    varNameD = grpName1 = grpName2 = null;

                    grpName1 = selectedData.GetSelectedGroupItems()[0];
                    grpName2 = selectedData.GetSelectedGroupItems()[1];

                    // This overload takes both group item names and returns the column name plus
                    // four arrays, in the order D1, D2, X1, X2.
                    dal.GetData(xIndex, detIndex, iGrpVar, grpName1, grpName2, out varNameD, out valuesD1, out valuesD2, out valuesX1, out valuesX2, true);

                    // Labels have no space before the parenthesis, for example "Cu(A)", unlike the
                    // "Cu (A)" legends used elsewhere.
                    grpName1 = varNameD + "(" + grpName1 + ")";
                    grpName2 = varNameD + "(" + grpName2 + ")";

                    // Uses the same argument order as the ungrouped call, with the second group's
                    // label before the first.
                    statsLibOutputF.menuHT_TS_WND_WMW_Body(valuesX1, valuesX2, valuesD1, valuesD2, grpName2, grpName1, oFormatter, varValTable);
                }

                ouput.Show();
                LogMessage.LogInformation("Generated results!");
            }            
        }

        /// <summary>
        /// Gehan test with detect columns. Its flow and data mapping match the detect-based
        /// Wilcoxon-Mann-Whitney handler. Only the GUITYPE, the form-code key, the window prefix
        /// "HTSS_WND_Gehan" and the header and body routines differ.
        /// </summary>
        private void menuHT_TS_WND_Gehan_Click(object sender, System.EventArgs e)
        {
            // first make sure not to process empty worksheets
            if (dal.isWorksheetEmpty(true))
            {
                LogMessage.LogWarning(
                    "Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }

            if (dal.hasDetData(true) == false)
            {
                LogMessage.LogWarning(
                    "Worksheet does not have a valid ND column with data. For example: If variable = 'X', ND column could be 'D_X' or 'd_X'.");
                return;
            }
            
            ISelectedData selectedData = GetUserVariablesSelection(
                SELECTION_FORM.BAC_AOC_SELECT_DETECTS_FORM, GUITYPE.HT_TS_WND_Gehan);

            string windowKey = "HTSS_WND_Gehan";
            // There is no underscore before the suffix, so code 0 gives "HTSS_WND_GehanF1".
            switch ((int)varValTable[VAR.i_HT_TS_WND_Gehan_FORM_CODE])
            {
                case 0:
                    windowKey += "F1";
                    break;
                case 1:
                    windowKey += "F2";
                    break;
                case 2:
                    windowKey += "SD";
                    break;
                case 3:
                    windowKey += "2S";
                    break;
            }


            if (selectedData != null)
            {
                Output ouput = (Output)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, windowKey);
                IOutputFormatter oFormatter = (IOutputFormatter)ouput;

                string fileName = wioh.FileName;

                statsLibOutputF.menuHT_TS_WND_Gehan_Header(fileName, oFormatter, varValTable);

                int xIndex = selectedData.GetXSelectedColIndices()[0];

                int iGrpVar = selectedData.GetGroupColVar();

                if (iGrpVar == -1)
                {
                    int xIndex1, xIndex2, detIndex1, detIndex2;
                    xIndex1 = xIndex;
                    xIndex2 = selectedData.GetXSelectedColIndices()[1];

                    detIndex1 = selectedData.GetDetectColIndices()[0];
                    detIndex2 = selectedData.GetDetectColIndices()[1];

                    double[] valuesD1, valuesX1, valuesD2, valuesX2;
                    valuesD1 = valuesX1 = valuesD2 = valuesX2 = null;

                    string varNameD1, varNameD2;
                    varNameD1 = varNameD2 = null;

                    int[] iGrpVarArray = new int[]{xIndex1, xIndex2};
                    int[] detIndexArray = new int[]{detIndex1, detIndex2};

                    object[] xValues, yValues;
                    string[] varNames, grpItems;
                    varNames = null;
                    grpItems = null;

                    // Positional mapping matches the WMW handler: series 0 fills valuesD1 and
                    // valuesD2, series 1 fills valuesX1 and valuesX2.
                    dal.GetData(iGrpVarArray, detIndexArray, iGrpVar, out xValues, out yValues, out varNames, out grpItems, true);

                    valuesD1 = (double[])xValues[0];
                    valuesD2 = (double[])yValues[0];
                    valuesX1 = (double[])xValues[1];
                    valuesX2 = (double[])yValues[1];

                    varNameD1 = varNames[0];
                    varNameD2 = varNames[1];

                    statsLibOutputF.menuHT_TS_WND_Gehan_Body(valuesX1, valuesX2, valuesD1, valuesD2, varNameD2, varNameD1, oFormatter, varValTable);
                }
                else
                {
                    int detIndex = selectedData.GetDetectColIndices()[0];
                    double[] valuesD1, valuesX1, valuesD2, valuesX2;
                    valuesD1 = valuesX1 = valuesD2 = valuesX2 = null;

                    string varNameD, grpName1, grpName2;
                    varNameD = grpName1 = grpName2 = null;

                    grpName1 = selectedData.GetSelectedGroupItems()[0];
                    grpName2 = selectedData.GetSelectedGroupItems()[1];

                    // The grouped overload returns the column name and the four arrays in the
                    // order D1, D2, X1, X2.
                    dal.GetData(xIndex, detIndex, iGrpVar, grpName1, grpName2, out varNameD, out valuesD1, out valuesD2, out valuesX1, out valuesX2, true);

                    grpName1 = varNameD + "(" + grpName1 + ")";
                    grpName2 = varNameD + "(" + grpName2 + ")";

                    // The second group's label, for example "Cu(B)", is passed before the first.
                    statsLibOutputF.menuHT_TS_WND_Gehan_Body(valuesX1, valuesX2, valuesD1, valuesD2, grpName2, grpName1, oFormatter, varValTable);
                }

                ouput.Show();
                LogMessage.LogInformation("Generated results!");
            }
        }

        /// <summary>
        /// Both box plot menu items without detect handling share this routine.
        /// </summary>
        private void menuG_BoxPlot_NoNDs_Click(object sender, System.EventArgs e)
        {
            Graphs_BoxPlot_NoNDs();
            return;
        }

        private void menuG_BoxPlot_Full_Click(object sender, System.EventArgs e)
        {
            Graphs_BoxPlot_NoNDs();
            return;
        }

        /// <summary>
        /// Box plots without detect handling. A varValTable flag picks one combined plot or one
        /// plot per series. Only a LicenseException thrown by either builder is caught, and it goes
        /// to Graph.Refused with this form as owner; any other exception propagates to the caller.
        /// </summary>
        private void Graphs_BoxPlot_NoNDs()
        {
            // first make sure not to process empty worksheets
            if (dal.isWorksheetEmpty(true))
            {
                LogMessage.LogWarning(
                    "Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }

            ISelectedData selectedData = GetUserVariablesSelection(
                SELECTION_FORM.VAR_SELECT_FORM, GUITYPE.G_BOX_PLOT_FULL);

            // Returns before the flag is read, so a cancelled selection never touches varValTable.
            if (selectedData == null) return;

            try
            {
            // The flag is unboxed inside the try block, but a failed cast is not a
            // LicenseException and is therefore not caught.
            if ((bool)varValTable[VAR.b_GF_BOXPLOT_FULL_GRP_FLAG])
            {
                menuBoxPlot_FULL_Group(selectedData);
            }
            else
            {
                menuBoxPlot_FULL_Individual(selectedData);
            }
            }
            catch (System.ComponentModel.LicenseException ex)
            {
                Graph.Refused(this, ex);
            }
        }

        /// <summary>
        /// Detect-based box plots. The flow is the same as for the plain box plots, except that
        /// hasDetData is checked, the detect selection form is used, and b_GF_BOXPLOT_WND_GRP_FLAG
        /// chooses between menuBoxPlot_WND_Group and menuBoxPlot_WND_Individual.
        /// </summary>
        private void menuG_BoxPlot_WND_Click(object sender, System.EventArgs e)
        {
            // first make sure not to process empty worksheets
            if (dal.isWorksheetEmpty(true))
            {
                LogMessage.LogWarning(
                    "Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }

            if (dal.hasDetData(true) == false)
            {
                LogMessage.LogWarning(
                    "Worksheet does not have a valid ND column with data. For example: If variable = 'X', ND column could be 'D_X' or 'd_X'.");
                return;
            }

            ISelectedData selectedData = GetUserVariablesSelection(
                SELECTION_FORM.VAR_SELECT_DETECTS_FORM, GUITYPE.G_BOX_PLOT_WND);

            // A null selection ends the handler before the flag is read.
            if (selectedData == null) return;

            try
            {
            if ((bool)varValTable[VAR.b_GF_BOXPLOT_WND_GRP_FLAG])
            {
                menuBoxPlot_WND_Group(selectedData);
            }
            else
            {
                menuBoxPlot_WND_Individual(selectedData);
            }
            }
            catch (System.ComponentModel.LicenseException ex)
            {
                // Only the license refusal is reported through Graph.Refused; other exceptions
                // from the plot builders propagate.
                Graph.Refused(this, ex);
            }
        }

	} // class
} // ns
