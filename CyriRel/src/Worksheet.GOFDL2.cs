/*
 * Builds DL/2-substitution goodness-of-fit Q-Q plots for normal, gamma and lognormal fits, and
 * bootstrap reports for full data and for data with nondetects, from columns the user picks on the
 * worksheet. Each menu entry point first stops on an empty worksheet (and, for nondetect methods,
 * on a worksheet without a detect column), then opens a selection dialog and reads the chosen
 * columns through dal.GetData. Every column is passed on its own to a statsLibOutputF method that
 * also receives the shared varValTable of settings. The gamma and lognormal plot handlers read a
 * group flag from varValTable to choose between one window per column and one combined window.
 * Bootstrap handlers write a header into one Output window, then append one body per column, then
 * show the window.
 */
using System;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using BlockA;
using BlockC;

namespace CyriRel
{
	public partial class Worksheet : Form
	{
        #region GOF DL/2

        /// <summary>
        /// Draws one normal Q-Q window per selected column or group, using DL/2 substitution for
        /// non-detects. A column whose computation returns no data is skipped, and later
        /// columns still get a window.
        /// </summary>
        private void menuGOF_WND_DL2_Normal_Individual(ISelectedData selectedData)
        {
            // Unboxing these entries from varValTable throws if the stored value is null or not a
            // bool, so a missing setting stops the method before any data is read or any window is
            // created.
            bool flagUseBoxWhiskerPlot = (bool)varValTable[VAR.b_GOF_WND_DL2_NORMAL_BW_FLAG];
            bool flagAddRegressionLine = (bool)varValTable[VAR.b_GOF_WND_DL2_NORMAL_REGRESS_LINE];

            // Declared outside the loop and reassigned for every column that reaches the drawing
            // step.
            String windowTitle;
            // Parts 1 and 2 wrap the legend name to form the chart title, and parts 3 and 4 are
            // passed unchanged after that title to DrawQQPlotDetects for every window.
            String normalQQTitlePart1 = "Normal Q-Q Plot for ";
            String normalQQTitlePart2 = "\nStatistics using DL/2 Substitution Method";
            String normalQQTitlePart3 = "Theoretical Quantiles (Standard Normal)";
            String normalQQTitlePart4 = "Ordered Observations";


            // The X column indices and detect column indices both come from the same dialog result
            // and are handed together to GetData, which pairs them.
            int[] xCols = selectedData.GetXSelectedColIndices();
            int[] detCols = selectedData.GetDetectColIndices();

            object[] xColumnsData, detData;
            string[] xDataColNames;
            // Set to null only to give them a value; the out arguments of GetData overwrite them.
            string[] xDetGroupNames = null;
            string[] legendNames = null;

            // A value of -1 means no grouping variable; the legend-name expressions below test for
            // exactly that value.
            int groupVar = selectedData.GetGroupColVar();
            //
            // Retrieve the X values and the Detection values
            // and the variable/group names and store them in
            // xDataColNames, xDetGroupNames
            //
            dal.GetData(xCols, detCols, groupVar,
                out xColumnsData, out detData,
                out xDataColNames, out xDetGroupNames,
                true);

            // All four arrays are sized by the entry count GetData returned, not by xCols.Length,
            // so index i lines up with xDataColNames[i], xDetGroupNames[i] and detData[i].
            object[] uncensData = new Object[xColumnsData.Length];
            object[] normalQuantiles = new Object[xColumnsData.Length];
            object[] xValues = new Object[xColumnsData.Length];
            AnalysisStudy[] analysisStudies = new AnalysisStudy[xColumnsData.Length];

            //
            // create one window for each X value
            //
            legendNames = new string[xColumnsData.Length];
            // Iterations are independent: a failed column only skips its own window, and later
            // columns are still processed.
            for (int i = 0; i < xColumnsData.Length; i++)
            {
                // Both casts require the GetData entries to be double arrays; any other element
                // type throws InvalidCastException and ends the whole loop.
                double[] tempXData = (double[])xColumnsData[i];
                double[] tempDetData = (double[])detData[i];

                // Example: column "Lead" with group value "Site1" gives "Lead (Site1)"; with
                // groupVar -1 the parentheses are left out and xDetGroupNames[i] is appended
                // straight after the column name. The result is reused as legend, title text and
                // log text.
                legendNames[i] = xDataColNames[i]
                    + (groupVar == -1 ? "" : " (")
                                + xDetGroupNames[i]
                                    + (groupVar == -1 ? "" : ")");

                //
                // PERFORM THE COMPUTATION
                //
                double[] uncensData_tmp, normalQuantiles_tmp, xValues_tmp;
                // Filled by the computation; each entry becomes one message in this column's
                // AnalysisStudy.
                string[] analysisMessages;
                // The DL/2 normal computation gets one column's values and detect flags plus the
                // settings table, and returns three parallel result arrays and the messages
                // through out parameters.
                statsLibOutputF.menuGOF_WND_DL2_Normal(tempXData, tempDetData, varValTable,
                    out uncensData_tmp, out normalQuantiles_tmp, out xValues_tmp, out analysisMessages);

                // A null or empty result means the computation rejected this column. Skipping
                // it keeps an empty plot from being drawn, and the remaining columns are still
                // plotted.
                if (uncensData_tmp == null || uncensData_tmp.Length == 0)
                {
                    // The problem is only logged as a warning; no exception is raised, so the user
                    // sees the message and the other columns' windows.
                    LogMessage.LogWarning("Encountered problems with data in column: "
                        + legendNames[i] + ". Check the data!");
                    // Leaves slot i of every result array null and jumps to the next column
                    // without creating a window.
                    continue;
                }
                //
                // add analysis messages to the analysis study
                // 
                AnalysisStudy as_tmp = new AnalysisStudy();
                // The legend name is added as the study title before the messages, which are added
                // in the order the computation returned them.
                as_tmp.AddTitle(legendNames[i]);
                // Relies on analysisMessages being non-null whenever the result data is non-empty;
                // a null array here would throw.
                for (int tmpIDX = 0; tmpIDX < analysisMessages.Length; tmpIDX++)
                {
                    as_tmp.AddMessage(analysisMessages[tmpIDX]);
                }

                //
                // ad the results to graphs
                //
                uncensData[i] = uncensData_tmp; // double[]
                // NORMAL or LOGNORMAL QQ-PLOT
                normalQuantiles[i] = normalQuantiles_tmp;
                // Results are kept in slot i of the method-wide arrays, but each window below
                // reads back only its own slot.
                xValues[i] = xValues_tmp;
                analysisStudies[i] = as_tmp;


                // Example: legend "Lead (Site1)" gives the window title "NormQQ_Lead (Site1)".
                windowTitle = "NormQQ_" + legendNames[i];

                //
                // Graphical ouput
                //	
                Graph ws = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, windowTitle);


                // A fresh GraphF per window; every Load call below wraps the single column's value
                // in a one-element array, so each chart gets exactly one series.
                GraphF graphF = new GraphF();
                // The three data Load calls receive the computation's three outputs in the same
                // order for every plot in this region: uncensored data, quantiles, then xValues.
                graphF.LoadXValuesArray(new object[] { uncensData[i] });
                graphF.LoadYValuesArray(new object[] { normalQuantiles[i] });
                graphF.LoadDXYValuesArray(new object[] { xValues[i] });
                graphF.LoadLegendNames(new String[] { legendNames[i] });
                // The study attached here carries the title and messages built above for this
                // column only.
                graphF.LoadASArray(new AnalysisStudy[] { analysisStudies[i] });
                // Example: legend "Lead (Site1)" gives "Normal Q-Q Plot for Lead (Site1)", a line
                // break, then "Statistics using DL/2 Substitution Method".
                String wndTitle = normalQQTitlePart1
                    + legendNames[i]
                    + normalQQTitlePart2;

                // Drawing happens only after all Load calls, onto the new window's Chart1; the two
                // flags read at the top are passed through unchanged.
                graphF.DrawQQPlotDetects(ws.Chart1, wndTitle,
                    normalQQTitlePart3,
                    normalQQTitlePart4, flagAddRegressionLine, flagUseBoxWhiskerPlot);
                // Shown inside the loop, so N columns that pass the check open N separate windows.
                ws.Show();

                // Reached only when creating, drawing and showing did not throw for this column.
                LogMessage.LogInformation("Normal Q-Q Plot graph for "
                    + legendNames[i] + " using DL/2 dataset was generated!");

            }//end for i
        }
        /// <summary>
        /// Entry point for DL/2 gamma Q-Q plots: checks the worksheet, checks for detect data, asks
        /// for variables, then dispatches to the combined or per-column method.
        /// </summary>
        private void menuGOF_WND_DL2_Gamma_Click(object sender, EventArgs e)
        {
            // An empty worksheet stops here with a warning, before any dialog is shown.
            if (dal.isWorksheetEmpty(true))
            {
                LogMessage.LogWarning("Worksheet is empty. "
                    + "Please add data before executing the statistical methods.");
                return;
            }

            // Gamma DL/2 plots need detect flags, so a worksheet without a usable detect column
            // stops here; the message shows the expected naming as an example.
            if (!dal.hasDetData(true))
            {
                LogMessage.LogWarning("Worksheet does not have a valid ND column "
                    + "with data. For example: If variable = 'X', ND column could be "
                    + "'D_X' or 'd_X'.");
                return;
            }

            // Uses the detect-aware selection form so the user picks both X columns and their
            // detect columns; the GUITYPE value identifies this method to the dialog.
            ISelectedData selectedData = GetUserVariablesSelection(
                                                SELECTION_FORM.VAR_SELECT_DETECTS_FORM,
                                                GUITYPE.GOF_WND_DL2_Gamma);
            // A null selection ends the handler silently: no window and no log message.
            if (selectedData == null)
            {
                return;
            }

            // Both plot paths run inside this try, but only LicenseException is caught; any other
            // exception leaves the handler.
            try
            {
            // True sends all selected columns to one combined window; false opens one window per
            // column.
            if ((bool)this.varValTable[VAR.b_GOF_WND_DL2_GAMMA_GRP_FLAG])
            {
                menuGOF_WND_DL2_Gamma_Group(selectedData);
            }
            else
            {
                menuGOF_WND_DL2_Gamma_Individual(selectedData);
            }
            }
            catch (System.ComponentModel.LicenseException ex)
            {
                // Hands this form and the caught exception to Graph.Refused instead of letting the
                // exception propagate.
                Graph.Refused(this, ex);
            }
        }
        /// <summary>
        /// Computes gamma Q-Q results for every selected column and draws all of them as series of
        /// one chart in one window.
        /// </summary>
        private void menuGOF_WND_DL2_Gamma_Group(ISelectedData selectedData)
        {
            bool flagUseBoxWhiskerPlot = (bool)this.varValTable[VAR.b_GOF_WND_DL2_GAMMA_BW_FLAG];
            bool flagAddRegressionLine = (bool)this.varValTable[VAR.b_GOF_WND_DL2_GAMMA_REGRESS_LINE];
            // Switches the title to the plural wording; it becomes true when a column after index
            // 0 produces data.
            bool useGroupOutput = false;

            String windowTitle = "";
            String graphTitle = "";
            // Title1 is the singular form with the list on the same line; Title2 is the plural
            // form with a line break before the list of legend names.
            String strGraphTitle1 = "Gamma Q-Q Plot for Group using DL/2 Substitution Method for ";
            String strGraphTitle2 = "Gamma Q-Q Plots for Group using DL/2 Substitution Method" + "\nfor ";

            // The axis texts are the same for every series, since all columns share one chart.
            String normalQQTitlePart3 = "Theoretical Quantiles of Gamma Distribution";
            String normalQQTitlePart4 = "Ordered Observations";

            int[] xCols = selectedData.GetXSelectedColIndices();
            int[] detCols = selectedData.GetDetectColIndices();

            object[] xColumnData, detData;
            string[] xDataColNames;
            string[] xDetGroupNames = null;
            string[] legendNames = null;

            int groupVar = selectedData.GetGroupColVar();
            //
            // Retrieve the X values and the Detection values
            // and the variable/group names and store them in
            // xDataColNames, xDetGroupNames
            //
            dal.GetData(xCols, detCols, groupVar,
                out xColumnData, out detData,
                out xDataColNames, out xDetGroupNames,
                true);

            // These arrays are passed whole to GraphF later, so a column that fails keeps a null
            // entry at its index while legendNames still holds its name.
            object[] uncensData = new Object[xColumnData.Length];
            object[] gammaQuantiles = new Object[xColumnData.Length];
            object[] xValues = new Object[xColumnData.Length];
            AnalysisStudy[] analysisStudies = new AnalysisStudy[xColumnData.Length];
            //
            // collect the results of each X value for one plot
            //
            legendNames = new string[xColumnData.Length];
            // Unlike the per-column methods, nothing is drawn inside this loop; it only collects
            // results and builds the title.
            for (int i = 0; i < xColumnData.Length; i++)
            {
                // A non-double array entry from GetData throws here and aborts the combined plot
                // for all columns.
                double[] tempXData = (double[])xColumnData[i];
                double[] tempDetData = (double[])detData[i];

                // Example: "Zinc" with group "Well2" gives "Zinc (Well2)"; this name goes both
                // into the legend and into the combined title.
                legendNames[i] = xDataColNames[i]
                    + (groupVar == -1 ? "" : " (")
                    + xDetGroupNames[i] + (groupVar == -1 ? "" : ")");

                //
                // PERFORM THE COMPUTATION
                //
                double[] uncensData_tmp, gammaQuantiles_tmp, xValues_tmp;
                // Each message is added to the study of the column it came from, so messages stay
                // attached to the right series.
                string[] analysisMessages;
                // Same gamma computation as the per-column path, called once per column with the
                // shared settings table.
                statsLibOutputF.menuGOF_WND_DL2_Gamma(tempXData, tempDetData, varValTable,
                    out uncensData_tmp, out gammaQuantiles_tmp, out xValues_tmp, out analysisMessages);

                // As in the per-column plots, a failed column here only logs a warning, and
                // the other columns are still plotted.
                if (uncensData_tmp == null || uncensData_tmp.Length == 0)
                {
                    // A failing column adds nothing to the title and leaves its result slots null;
                    // the loop continues.
                    LogMessage.LogWarning("Encountered problems with data in column: "
                        + legendNames[i] + ". Check the data!");
                }
                else
                {
                    // The separator is added before every successful column whose index is above
                    // 0. Example: columns "X" and "Y" both succeed, giving "X, Y".
                    if (i > 0)
                    {
                        // Once set, it stays true for the rest of the loop.
                        useGroupOutput = true;
                        graphTitle = graphTitle + ", ";
                    }
                    // The legend name is appended after any separator.
                    graphTitle = graphTitle + legendNames[i];

                    //
                    // add analysis messages to the analysis study
                    // 
                    AnalysisStudy as_tmp = new AnalysisStudy();
                    // The title is set before the messages so the study is headed by its column's
                    // legend name.
                    as_tmp.AddTitle(legendNames[i]);
                    for (int tmpIDX = 0; tmpIDX < analysisMessages.Length; tmpIDX++)
                    {
                        as_tmp.AddMessage(analysisMessages[tmpIDX]);
                    }

                    //
                    // ad the results to graphs
                    //
                    uncensData[i] = uncensData_tmp; // double[]
                    // Stored at the same index i as the legend name, keeping data and legend
                    // aligned for GraphF.
                    gammaQuantiles[i] = gammaQuantiles_tmp;
                    xValues[i] = xValues_tmp;
                    // A null slot remains here for each failed column, matching the null data
                    // slots.
                    analysisStudies[i] = as_tmp;
                }
            }//end for i

            // Example: "X" and "Y" succeed gives "Gamma Q-Q Plots for Group using DL/2
            // Substitution Method", a line break, "for X, Y"; only "X" succeeding gives the
            // singular title ending in "for X".
            if (useGroupOutput)
            {
                graphTitle = strGraphTitle2 + graphTitle;
            }
            else
            {
                graphTitle = strGraphTitle1 + graphTitle;
            }

            // The window title is fixed and does not depend on which columns were plotted.
            windowTitle = "GammaQQ_Group";

            //
            // Graphical ouput
            //	
            Graph ws = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH,
                                                                    windowTitle);


            // All arrays are handed over whole, so series i, legend i and study i come from the
            // same column.
            GraphF graphF = new GraphF();
            graphF.LoadXValuesArray(uncensData);
            graphF.LoadYValuesArray(gammaQuantiles);
            graphF.LoadDXYValuesArray(xValues);
            graphF.LoadLegendNames(legendNames);
            graphF.LoadASArray(analysisStudies);

            // One draw call places every collected series on the same chart with the shared axis
            // texts and flags.
            graphF.DrawQQPlotDetects(ws.Chart1, graphTitle,
                normalQQTitlePart3,
                normalQQTitlePart4, flagAddRegressionLine, flagUseBoxWhiskerPlot);
            // The single window is shown only after all series are drawn.
            ws.Show();

            // The group log is written once, after showing, whatever the number of columns.
            LogMessage.LogInformation("Gamma Q-Q Plot Graph for Group using DL/2 dataset was generated!");

        }
        /// <summary>
        /// Per-column gamma counterpart of the combined method: same data retrieval and
        /// computation, but one window per column that produces data.
        /// </summary>
        private void menuGOF_WND_DL2_Gamma_Individual(ISelectedData selectedData)
        {
            // Reads the same gamma flags as the combined method, so both paths draw with the same
            // options.
            bool flagUseBoxWhiskerPlot = (bool)this.varValTable[VAR.b_GOF_WND_DL2_GAMMA_BW_FLAG];
            bool flagAddRegressionLine = (bool)this.varValTable[VAR.b_GOF_WND_DL2_GAMMA_REGRESS_LINE];


            // Parts 1 and 2 form each window's chart title around the legend name; parts 3 and 4
            // are passed as the fixed axis texts.
            String gammaQQTitlePart1 = "Gamma Q-Q Plot for ";
            String gammaQQTitlePart2 = "\nStatistics using DL/2 Substitution Method";
            String gammaQQTitlePart3 = "Theoretical Quantiles of Gamma Distribution";
            String gammaQQTitlePart4 = "Ordered Observations";


            int[] xCols = selectedData.GetXSelectedColIndices();
            int[] detCols = selectedData.GetDetectColIndices();

            object[] xColumnsData, detData;
            string[] xDataColNames;
            string[] xDetGroupNames = null;
            string[] legendNames = null;

            int groupVar = selectedData.GetGroupColVar();
            //
            // Retrieve the X values and the Detection values
            // and the variable/group names and store them in
            // xDataColNames, xDetGroupNames
            //
            dal.GetData(xCols, detCols, groupVar,
                out xColumnsData, out detData,
                out xDataColNames, out xDetGroupNames,
                true);

            object[] uncensData = new Object[xColumnsData.Length];
            object[] gammaQuantiles = new Object[xColumnsData.Length];
            object[] xValues = new Object[xColumnsData.Length];
            // Each slot is filled only for columns that pass the check; each window reads back its
            // own slot.
            AnalysisStudy[] analysisStudies = new AnalysisStudy[xColumnsData.Length];
            //
            // create one window for each X value
            //
            legendNames = new String[xColumnsData.Length];
            // A failing column only skips its own window; the loop carries on with the next one.
            for (int i = 0; i < xColumnsData.Length; i++)
            {
                double[] tempXData = (double[])xColumnsData[i];
                double[] tempDetData = (double[])detData[i];

                // Same legend rule as elsewhere: parentheses around the group value only when
                // groupVar is not -1.
                legendNames[i] = xDataColNames[i]
                    + (groupVar == -1 ? "" : " (")
                    + xDetGroupNames[i] + (groupVar == -1 ? "" : ")");


                //
                // PERFORM THE COMPUTATION
                //
                double[] uncensData_tmp, gammaQuantiles_tmp, xValues_tmp;
                string[] analysisMessages;
                // Same computation call as the combined gamma method, so per-column and combined
                // plots show identical values for a column.
                statsLibOutputF.menuGOF_WND_DL2_Gamma(tempXData, tempDetData, varValTable,
                    out uncensData_tmp, out gammaQuantiles_tmp, out xValues_tmp, out analysisMessages);

                // The else branch below plays the role of the continue in the normal per-column
                // method: nothing is created for a failed column.
                if (uncensData_tmp == null || uncensData_tmp.Length == 0)
                {
                    // The column's legend name is included so the user can tell which column
                    // failed.
                    LogMessage.LogWarning("Encountered problems with data in column: "
                        + legendNames[i] + ". Check the data!");
                }
                else
                {

                    //
                    // add analysis messages to the analysis study
                    // 
                    AnalysisStudy as_tmp = new AnalysisStudy();
                    as_tmp.AddTitle(legendNames[i]);
                    // Messages are added in the order the computation produced them.
                    for (int tmpIDX = 0; tmpIDX < analysisMessages.Length; tmpIDX++)
                    {
                        as_tmp.AddMessage(analysisMessages[tmpIDX]);
                    }

                    //
                    // ad the results to graphs
                    //
                    uncensData[i] = uncensData_tmp; // double[]
                    gammaQuantiles[i] = gammaQuantiles_tmp;
                    xValues[i] = xValues_tmp;
                    analysisStudies[i] = as_tmp;


                    // Example: legend "Zinc (Well2)" gives the window title "GammaQQ_Zinc
                    // (Well2)".
                    String windowTitle = "GammaQQ_" + legendNames[i];

                    //
                    // Graphical ouput
                    //	
                    Graph ws = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH,
                                                                            windowTitle);

                    // One-element arrays make this GraphF hold a single series.
                    GraphF graphF = new GraphF();
                    graphF.LoadXValuesArray(new object[] { uncensData[i] });
                    graphF.LoadYValuesArray(new object[] { gammaQuantiles[i] });
                    graphF.LoadDXYValuesArray(new object[] { xValues[i] });
                    graphF.LoadLegendNames(new String[] { legendNames[i] });
                    graphF.LoadASArray(new AnalysisStudy[] { analysisStudies[i] });
                    // Example: "Gamma Q-Q Plot for Zinc (Well2)", a line break, then the DL/2
                    // statistics line.
                    String wndTitle = gammaQQTitlePart1
                        + legendNames[i]
                        + gammaQQTitlePart2;

                    // All Load calls must precede this draw call, which reads what was loaded.
                    graphF.DrawQQPlotDetects(ws.Chart1, wndTitle,
                        gammaQQTitlePart3,
                        gammaQQTitlePart4, flagAddRegressionLine, flagUseBoxWhiskerPlot);
                    // Each column's window is shown as soon as it is drawn, before the next column
                    // is computed.
                    ws.Show();

                    // Logged per column, only after that column's window was shown.
                    LogMessage.LogInformation("Gamma Q-Q Plot graph for "
                        + legendNames[i] + " using DL/2 dataset was generated!");
                }

            }//end for i
        }
        /// <summary>
        /// Entry point for DL/2 lognormal Q-Q plots; same checks and dispatch as the gamma handler,
        /// but with the lognormal flags and GUITYPE.
        /// </summary>
        private void menuGOF_WND_DL2_Lognormal_Click(object sender, EventArgs e)
        {
            // Stops on an empty worksheet before the detect check and the dialog.
            if (dal.isWorksheetEmpty(true))
            {
                LogMessage.LogWarning("Worksheet is empty. "
                    + "Please add data before executing the statistical methods.");
                return;
            }

            // A detect column is required for this method as well.
            if (!dal.hasDetData(true))
            {
                LogMessage.LogWarning("Worksheet does not have a valid ND column "
                    + "with data. For example: If variable = 'X', ND column could be "
                    + "'D_X' or 'd_X'.");
                return;
            }


            // GUITYPE.GOF_WND_DL2_Lognormal tells the dialog which method it is selecting for.
            ISelectedData selectedData = GetUserVariablesSelection(
                                                SELECTION_FORM.VAR_SELECT_DETECTS_FORM,
                                                GUITYPE.GOF_WND_DL2_Lognormal);
            if (selectedData == null)
            {
                return;
            }

            try
            {
            // The lognormal group flag chooses combined versus per-column output, independent of
            // the gamma flag.
            if ((bool)this.varValTable[VAR.b_GOF_WND_DL2_LOG_GRP_FLAG])
            {
                menuGOF_WND_DL2_Lognormal_Group(selectedData);
            }
            else
            {
                menuGOF_WND_DL2_Lognormal_Individual(selectedData);
            }
            }
            catch (System.ComponentModel.LicenseException ex)
            {
                // Only license failures are handled here; other exceptions propagate out of the
                // click handler.
                Graph.Refused(this, ex);
            }
        }
        /// <summary>
        /// Collects lognormal Q-Q results for all selected columns and draws them as series of one
        /// chart in the "LogQQ_Group" window.
        /// </summary>
        private void menuGOF_WND_DL2_Lognormal_Group(ISelectedData selectedData)
        {
            // The lognormal flag entries are shared with the per-column lognormal method.
            bool flagUseBoxWhiskerPlot = (bool)this.varValTable[VAR.b_GOF_WND_DL2_LOG_BW_FLAG];
            bool flagAddRegressionLine = (bool)this.varValTable[VAR.b_GOF_WND_DL2_LOG_REGRESS_LINE];
            // Becomes true when any column after index 0 produces data, choosing the plural title.
            bool useGroupOutput = false;

            String windowTitle = "";
            String graphTitle = "";
            String strGraphTitle1 = "Lognormal Q-Q Plot using DL/2 Substitution Method for";
            String strGraphTitle2 = "Lognormal Q-Q Plots using DL/2 Substitution Method" + "\nfor";

            // The axis text is the standard normal one, the same as the normal Q-Q plots use.
            String normalQQTitlePart3 = "Theoretical Quantiles (Standard Normal)";
            String normalQQTitlePart4 = "Ordered Observations";

            int[] xCols = selectedData.GetXSelectedColIndices();
            int[] detCols = selectedData.GetDetectColIndices();

            object[] xColumnData, detData;
            string[] xDataColNames;
            string[] xDetGroupNames = null;
            string[] legendNames = null;

            int groupVar = selectedData.GetGroupColVar();
            //
            // Retrieve the X values and the Detection values
            // and the variable/group names and store them in
            // xDataColNames, xDetGroupNames
            //
            dal.GetData(xCols, detCols, groupVar,
                out xColumnData, out detData,
                out xDataColNames, out xDetGroupNames,
                true);

            // Slots of failed columns stay null and are passed to GraphF as they are.
            object[] uncensData = new Object[xColumnData.Length];
            object[] normalQuantiles = new Object[xColumnData.Length];
            object[] xValues = new Object[xColumnData.Length];
            AnalysisStudy[] analysisStudies = new AnalysisStudy[xColumnData.Length];
            //
            // collect the results of each X value for one plot
            //
            legendNames = new String[xColumnData.Length];
            // Collects results only; no window is created inside the loop.
            for (int i = 0; i < xColumnData.Length; i++)
            {
                double[] tempXData = (double[])xColumnData[i];
                double[] tempDetData = (double[])detData[i];
                // Legend names are filled for every column, including ones whose computation later
                // fails.
                legendNames[i] = xDataColNames[i]
                    + (groupVar == -1 ? "" : " (")
                    + xDetGroupNames[i] + (groupVar == -1 ? "" : ")");

                //
                // PERFORM THE COMPUTATION
                //
                double[] uncensData_tmp, normalQuantiles_tmp, xValues_tmp;
                string[] analysisMessages;
                // DL/2 lognormal computation per column; outputs are three parallel arrays plus
                // messages.
                statsLibOutputF.menuGOF_WND_DL2_Lognormal(tempXData, tempDetData, varValTable,
                    out uncensData_tmp, out normalQuantiles_tmp, out xValues_tmp, out analysisMessages);

                // A failing column is logged and otherwise ignored, adding nothing to the title.
                if (uncensData_tmp == null || uncensData_tmp.Length == 0)
                {
                    LogMessage.LogWarning("Encountered problems with data in column: "
                        + legendNames[i] + ". Check the data!");
                }
                else
                {
                    // One study per successful column, headed by its legend name.
                    AnalysisStudy as_tmp = new AnalysisStudy();
                    as_tmp.AddTitle(legendNames[i]);
                    for (int tmpIDX = 0; tmpIDX < analysisMessages.Length; tmpIDX++)
                    {
                        as_tmp.AddMessage(analysisMessages[tmpIDX]);
                    }

                    //
                    // ad the results to graphs
                    //
                    uncensData[i] = uncensData_tmp; // double[]
                    // NORMAL or LOGNORMAL QQ-PLOT
                    normalQuantiles[i] = normalQuantiles_tmp;
                    xValues[i] = xValues_tmp;
                    analysisStudies[i] = as_tmp;
                    // The title is extended after the results are stored, the reverse of the gamma
                    // combined method, with the same outcome.
                    if (i > 0)
                    {
                        useGroupOutput = true;
                        // Example: "X" and "Y" both succeeding builds "X, Y".
                        graphTitle = graphTitle + ", ";
                    }
                    graphTitle = graphTitle + legendNames[i];
                }
            }

            // Picks the plural or singular title prefix and prepends it to the list of names.
            if (useGroupOutput)
            {
                graphTitle = strGraphTitle2 + graphTitle;
            }
            else
            {
                graphTitle = strGraphTitle1 + graphTitle;
            }

            // Fixed window title for the combined lognormal plot.
            windowTitle = "LogQQ_Group";

            //
            // Graphical ouput
            //	
            Graph ws = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH,
                                                                    windowTitle);


            // Whole arrays go to GraphF so every series keeps its own legend and study by index.
            GraphF graphF = new GraphF();
            graphF.LoadXValuesArray(uncensData);
            graphF.LoadYValuesArray(normalQuantiles);
            graphF.LoadDXYValuesArray(xValues);
            graphF.LoadLegendNames(legendNames);
            graphF.LoadASArray(analysisStudies);

            // One draw call produces every series on the single chart.
            graphF.DrawQQPlotDetects(ws.Chart1, graphTitle,
                normalQQTitlePart3,
                normalQQTitlePart4, flagAddRegressionLine, flagUseBoxWhiskerPlot);
            // The window is shown once after drawing.
            ws.Show();

            // One log line for the whole group plot.
            LogMessage.LogInformation("Lognormal Q-Q Plot Graph for "
                + "Group using DL/2 dataset was generated!");

        }
        /// <summary>
        /// Per-column lognormal counterpart: one "LogQQ_" window per column whose computation
        /// returns data.
        /// </summary>
        private void menuGOF_WND_DL2_Lognormal_Individual(ISelectedData selectedData)
        {
            // Same flag entries as the combined lognormal method.
            bool flagUseBoxWhiskerPlot = (bool)this.varValTable[VAR.b_GOF_WND_DL2_LOG_BW_FLAG];
            bool flagAddRegressionLine = (bool)this.varValTable[VAR.b_GOF_WND_DL2_LOG_REGRESS_LINE];


            // Parts 1 and 2 wrap the legend name into the chart title; parts 3 and 4 are the fixed
            // axis texts.
            String lognormalQQTitlePart1 = "Lognormal Q-Q Plot for ";
            String lognormalQQTitlePart2 = "\nStatistics using DL/2 Substitution Method";
            String lognormalQQTitlePart3 = "Theoretical Quantiles (Standard Normal)";
            String lognormalQQTitlePart4 = "Ordered Observations";

            int[] xCols = selectedData.GetXSelectedColIndices();
            int[] detCols = selectedData.GetDetectColIndices();

            object[] xColumnsData, detData;
            string[] xDataColNames;
            string[] xDetGroupNames = null;
            string[] legendNames = null;

            // -1 means no group variable, which removes the parentheses from legend names.
            int groupVar = selectedData.GetGroupColVar();
            //
            // Retrieve the X values and the Detection values
            // and the variable/group names and store them in
            // xDataColNames, xDetGroupNames
            //
            dal.GetData(xCols, detCols, groupVar,
                out xColumnsData, out detData,
                out xDataColNames, out xDetGroupNames,
                true);

            object[] uncensData = new Object[xColumnsData.Length];
            object[] normalQuantiles = new Object[xColumnsData.Length];
            object[] xValues = new Object[xColumnsData.Length];
            AnalysisStudy[] analysisStudies = new AnalysisStudy[xColumnsData.Length];
            //
            // create one window for each X value
            //
            legendNames = new string[xColumnsData.Length];
            // Each iteration handles one column and, if it succeeds, one window.
            for (int i = 0; i < xColumnsData.Length; i++)
            {
                // A non-double entry throws here and stops the remaining columns too.
                double[] tempXData = (double[])xColumnsData[i];
                double[] tempDetData = (double[])detData[i];

                legendNames[i] = xDataColNames[i]
                    + (groupVar == -1 ? "" : " (")
                    + xDetGroupNames[i] + (groupVar == -1 ? "" : ")");

                //
                // PERFORM THE COMPUTATION
                //
                double[] uncensData_tmp, normalQuantiles_tmp, xValues_tmp;
                string[] analysisMessages;
                // Same lognormal computation as in the combined method.
                statsLibOutputF.menuGOF_WND_DL2_Lognormal(tempXData, tempDetData, varValTable,
                    out uncensData_tmp, out normalQuantiles_tmp, out xValues_tmp, out analysisMessages);

                // A failed column gets a warning and no window; later columns continue.
                if (uncensData_tmp == null || uncensData_tmp.Length == 0)
                {
                    LogMessage.LogWarning("Encountered problems with data in column: "
                        + legendNames[i] + ". Check the data!");
                }
                else
                {
                    // Study built with the legend name as title, then the messages in order.
                    AnalysisStudy as_tmp = new AnalysisStudy();
                    as_tmp.AddTitle(legendNames[i]);
                    for (int tmpIDX = 0; tmpIDX < analysisMessages.Length; tmpIDX++)
                    {
                        as_tmp.AddMessage(analysisMessages[tmpIDX]);
                    }

                    //
                    // ad the results to graphs
                    //
                    uncensData[i] = uncensData_tmp; // double[]
                    // NORMAL or LOGNORMAL QQ-PLOT
                    normalQuantiles[i] = normalQuantiles_tmp;
                    xValues[i] = xValues_tmp;
                    analysisStudies[i] = as_tmp;


                    // Example: legend "Copper" without grouping gives the window title
                    // "LogQQ_Copper".
                    String windowTitle = "LogQQ_" + legendNames[i];

                    //
                    // Graphical ouput
                    //	
                    Graph ws = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH,
                                                                            windowTitle);

                    // Single-series GraphF for this column only.
                    GraphF graphF = new GraphF();
                    graphF.LoadXValuesArray(new object[] { uncensData[i] });
                    graphF.LoadYValuesArray(new object[] { normalQuantiles[i] });
                    graphF.LoadDXYValuesArray(new object[] { xValues[i] });
                    graphF.LoadLegendNames(new String[] { legendNames[i] });
                    graphF.LoadASArray(new AnalysisStudy[] { analysisStudies[i] });
                    // Example: "Lognormal Q-Q Plot for Copper", a line break, then the DL/2
                    // statistics line.
                    String wndTitle = lognormalQQTitlePart1
                        + legendNames[i]
                        + lognormalQQTitlePart2;

                    // Draws onto the new window's Chart1 with the lognormal flags.
                    graphF.DrawQQPlotDetects(ws.Chart1, wndTitle,
                        lognormalQQTitlePart3,
                        lognormalQQTitlePart4, flagAddRegressionLine, flagUseBoxWhiskerPlot);
                    // Shown right away, so windows appear column by column.
                    ws.Show();

                    // Logged per column after the window is shown.
                    LogMessage.LogInformation("Lognormal Q-Q Plot graph for "
                        + legendNames[i] + " using DL/2 dataset was generated!");
                }

            }//end for i
        }
        #endregion // GOF DL/2
        #region Bootstrap Normal
        /// <summary>
        /// Both bootstrap normal menu items run the same method, so they behave the same.
        /// </summary>
        private void menuBS_Normal_Click(object sender, EventArgs e)
        {
            BS_Normal();
        }
        private void menuBS_FULL_Normal_Click(object sender, EventArgs e)
        {
            BS_Normal();
        }
        /// <summary>
        /// Full-data normal bootstrap: checks the worksheet, asks for variables, then writes header
        /// and per-column bodies into one Output window.
        /// </summary>
        private void BS_Normal()
        {
            // No detect check here: this path works on the X columns alone.
            if (dal.isWorksheetEmpty(true))
            {
                LogMessage.LogWarning("Worksheet is empty. "
                    + "Please add data before executing the statistical methods.");
                return;
            }

            // Uses the plain variable form, so no detect columns are selected.
            ISelectedData selectedData = GetUserVariablesSelection(SELECTION_FORM.VAR_SELECT_FORM,
                                                        GUITYPE.BS_FULL_Normal);
            // A null selection ends the method with no window and no log.
            if (selectedData != null)
            {
                // The Output window is created before any data is read, so it exists even when
                // GetData returns no columns.
                Output output = (Output)WindowGenerator.GetInstance().CreateWindow(
                                                WINDOW_TYPE.OUTPUT, "NorFull_BS");

                // The window is used through IOutputFormatter so the statsLibOutputF methods can
                // write into it.
                IOutputFormatter iop = output;

                // The current file name from wioh is passed to the header method.
                String fileName = this.wioh.FileName;
                // The header is written once into the formatter before any column body.
                this.statsLibOutputF.menuBS_FULL_Normal_Header(fileName, iop, this.varValTable);


                int[] xCols = selectedData.GetXSelectedColIndices();

                object[] xData;
                String[] xDataNames;
                String[] xGroupNames = null;
                String xVarString = "";
                // -1 means no group variable; it controls the parentheses in xVarString.
                int groupVar = selectedData.GetGroupColVar();

                //
                // X cols with possibly one group Variable
                //
                dal.GetData(xCols, groupVar, out xData, out xDataNames, out xGroupNames, true);
                // One body is appended per entry GetData returned, in that order, all into the
                // same formatter.
                for (int j = 0; j < xData.Length; j++)
                {
                    // Each entry must be a double array; any other type throws and no later body
                    // is written.
                    double[] xData_tmp = (double[])xData[j];
                    // Example: "Lead" with group "Site1" gives "Lead (Site1)", the label passed to
                    // the body method.
                    xVarString = xDataNames[j] + (groupVar == -1 ? "" : " (")
                        + xGroupNames[j] + (groupVar == -1 ? "" : ")");

                    // Each body call gets its column's values, label, the shared formatter and the
                    // settings table.
                    this.statsLibOutputF.menuBS_FULL_Normal_Body(xData_tmp, xVarString, iop, this.varValTable);
                }
                ((Form)output).Show();

                // Logged only after every body ran and the window was shown without an exception.
                LogMessage.LogInformation("Generated results!");
            }
        }
        #endregion // Bootstrap Normal
        #region Bootstrap Gamma
        /// <summary>
        /// Both bootstrap gamma menu items share BS_Gamma.
        /// </summary>
        private void menuBS_Gamma_Click(object sender, EventArgs e)
        {
            BS_Gamma();
        }
        private void menuBS_FULL_Gamma_Click(object sender, EventArgs e)
        {
            BS_Gamma();
        }
        /// <summary>
        /// Full-data gamma bootstrap; same flow as BS_Normal with the gamma header and body methods
        /// and the "GamFull_BS" window.
        /// </summary>
        private void BS_Gamma()
        {
            if (dal.isWorksheetEmpty(true))
            {
                LogMessage.LogWarning("Worksheet is empty. "
                    + "Please add data before executing the statistical methods.");
                return;
            }

            // Plain variable form; no detect column is needed.
            ISelectedData selectedData = GetUserVariablesSelection(SELECTION_FORM.VAR_SELECT_FORM,
                                                            GUITYPE.BS_FULL_Gamma);
            if (selectedData != null)
            {
                // Created before reading data, so the window is shown even if there are no
                // columns.
                Output output = (Output)WindowGenerator.GetInstance().CreateWindow(
                                                                WINDOW_TYPE.OUTPUT, "GamFull_BS");
                IOutputFormatter iop = output;

                String fileName = this.wioh.FileName;
                // Header first, so it comes before every column body in this window.
                this.statsLibOutputF.menuBS_FULL_Gamma_Header(fileName, iop, this.varValTable);


                int[] xCols = selectedData.GetXSelectedColIndices();

                object[] xData;
                String[] xDataNames;
                String[] xGroupNames = null;
                String xVarString = "";
                int groupVar = selectedData.GetGroupColVar();

                //
                // X cols with possibly one group Variable
                //
                dal.GetData(xCols, groupVar, out xData, out xDataNames, out xGroupNames, true);
                // One gamma body per GetData entry, appended in order.
                for (int j = 0; j < xData.Length; j++)
                {
                    double[] xData_tmp = (double[])xData[j];
                    // Label built the same way as in every other bootstrap method.
                    xVarString = xDataNames[j] + (groupVar == -1 ? "" : " (")
                        + xGroupNames[j] + (groupVar == -1 ? "" : ")");

                    this.statsLibOutputF.menuBS_FULL_Gamma_Body(xData_tmp, xVarString, iop, this.varValTable);
                }
                ((Form)output).Show();

                // Reached only when no body threw.
                LogMessage.LogInformation("Generated results!");
            }
        }
        #endregion // Bootstrap Gamma
        #region Bootstrap Lognormal
        /// <summary>
        /// Both bootstrap lognormal menu items share BS_Lognormal.
        /// </summary>
        private void menuBS_Lognormal_Click(object sender, EventArgs e)
        {
            BS_Lognormal();
        }
        private void menuBS_FULL_Lognormal_Click(object sender, EventArgs e)
        {
            BS_Lognormal();
        }
        /// <summary>
        /// Full-data lognormal bootstrap; same flow as BS_Normal with lognormal methods and the
        /// "LogFull_BS" window.
        /// </summary>
        private void BS_Lognormal()
        {
            if (dal.isWorksheetEmpty(true))
            {
                LogMessage.LogWarning("Worksheet is empty. "
                    + "Please add data before executing the statistical methods.");
                return;
            }

            // Plain variable form without detect columns.
            ISelectedData selectedData = GetUserVariablesSelection(SELECTION_FORM.VAR_SELECT_FORM,
                                                GUITYPE.BS_FULL_Lognormal);
            if (selectedData != null)
            {
                Output output = (Output)WindowGenerator.GetInstance().CreateWindow(
                                                            WINDOW_TYPE.OUTPUT, "LogFull_BS");
                IOutputFormatter iop = output;

                String fileName = this.wioh.FileName;
                // Header is written before the column loop.
                this.statsLibOutputF.menuBS_FULL_Lognormal_Header(fileName, iop, this.varValTable);


                int[] xCols = selectedData.GetXSelectedColIndices();

                object[] xData;
                String[] xDataNames;
                String[] xGroupNames = null;
                String xVarString = "";
                int groupVar = selectedData.GetGroupColVar();

                //
                // X cols with possibly one group Variable
                //
                dal.GetData(xCols, groupVar, out xData, out xDataNames, out xGroupNames, true);
                // One lognormal body per returned entry, all into the same formatter.
                for (int j = 0; j < xData.Length; j++)
                {
                    double[] xData_tmp = (double[])xData[j];
                    xVarString = xDataNames[j] + (groupVar == -1 ? "" : " (")
                        + xGroupNames[j] + (groupVar == -1 ? "" : ")");

                    // Body receives the values, the label, the formatter and the settings table.
                    this.statsLibOutputF.menuBS_FULL_Lognormal_Body(xData_tmp, xVarString, iop, this.varValTable);
                }
                ((Form)output).Show();

                // Success log after the window is shown.
                LogMessage.LogInformation("Generated results!");
            }
        }
        #endregion // Bootstrap Lognormal
        #region Bootstrap NonParametric
        /// <summary>
        /// Both nonparametric bootstrap menu items share BS_NonParametric.
        /// </summary>
        private void menuBS_NonParametric_Click(object sender, EventArgs e)
        {
            BS_NonParametric();
        }
        private void menuBS_FULL_NonParametric_Click(object sender, EventArgs e)
        {
            BS_NonParametric();
        }
        /// <summary>
        /// Full-data nonparametric bootstrap; same flow as BS_Normal with nonparametric methods and
        /// the "NP_Full_BS" window.
        /// </summary>
        private void BS_NonParametric()
        {
            if (dal.isWorksheetEmpty(true))
            {
                LogMessage.LogWarning("Worksheet is empty. "
                    + "Please add data before executing the statistical methods.");
                return;
            }

            // Plain variable form; no detect columns are involved.
            ISelectedData selectedData = GetUserVariablesSelection(SELECTION_FORM.VAR_SELECT_FORM,
                                                GUITYPE.BS_FULL_NonParametric);
            if (selectedData != null)
            {
                Output output = (Output)WindowGenerator.GetInstance().CreateWindow(
                                                                WINDOW_TYPE.OUTPUT, "NP_Full_BS");
                IOutputFormatter tempOutput = output;

                String fileName = this.wioh.FileName;
                // The header goes into the formatter before any body.
                this.statsLibOutputF.menuBS_FULL_NonParametric_Header(fileName, tempOutput, this.varValTable);


                int[] xCols = selectedData.GetXSelectedColIndices();

                object[] xData;
                String[] xDataNames;
                String[] xGroupNames = null;
                String xVarString = "";
                int groupVar = selectedData.GetGroupColVar();

                //
                // X cols with possibly one group Variable
                //
                dal.GetData(xCols, groupVar, out xData, out xDataNames, out xGroupNames, true);
                // One nonparametric body per entry, in GetData order.
                for (int j = 0; j < xData.Length; j++)
                {
                    double[] xData_tmp = (double[])xData[j];
                    xVarString = xDataNames[j] + (groupVar == -1 ? "" : " (")
                        + xGroupNames[j] + (groupVar == -1 ? "" : ")");

                    // Each body writes its output for one labelled column into the same formatter.
                    this.statsLibOutputF.menuBS_FULL_NonParametric_Body(xData_tmp, xVarString, tempOutput, this.varValTable);
                }

                ((Form)output).Show();

                // Logged only after all bodies finished and the window was shown.
                LogMessage.LogInformation("Generated results!");
            }
        }
        #endregion // Bootstrap NonParametric
        #region Bootstrap All
        /// <summary>
        /// Both "all" bootstrap menu items share BS_All.
        /// </summary>
        private void menuBS_All_Click(object sender, EventArgs e)
        {
            BS_All();
        }
        private void menuBS_FULL_All_Click(object sender, EventArgs e)
        {
            BS_All();
        }
        /// <summary>
        /// Runs the "all" bootstrap header and bodies into one "AllFull_BS" window, with the same
        /// checks and order as the other full-data bootstraps.
        /// </summary>
        private void BS_All()
        {
            if (dal.isWorksheetEmpty(true))
            {
                LogMessage.LogWarning("Worksheet is empty. "
                    + "Please add data before executing the statistical methods.");
                return;
            }

            // Plain variable form, as in the other full-data bootstraps.
            ISelectedData selectedData = GetUserVariablesSelection(SELECTION_FORM.VAR_SELECT_FORM,
                                                GUITYPE.BS_FULL_All);
            if (selectedData != null)
            {
                Output output = (Output)WindowGenerator.GetInstance().CreateWindow(
                                                        WINDOW_TYPE.OUTPUT, "AllFull_BS");

                IOutputFormatter tempOutput = output;

                String fileName = this.wioh.FileName;
                // Header written once before the loop.
                this.statsLibOutputF.menuBS_FULL_All_Header(fileName, tempOutput, this.varValTable);


                int[] xCols = selectedData.GetXSelectedColIndices();

                object[] xData;
                String[] xDataNames;
                String[] xGroupNames = null;
                String xVarString = "";
                int groupVar = selectedData.GetGroupColVar();

                //
                // X cols with possibly one group Variable
                //
                dal.GetData(xCols, groupVar, out xData, out xDataNames, out xGroupNames, true);
                // One body per returned entry, appended in order.
                for (int j = 0; j < xData.Length; j++)
                {
                    double[] xData_tmp = (double[])xData[j];
                    xVarString = xDataNames[j] + (groupVar == -1 ? "" : " (")
                        + xGroupNames[j] + (groupVar == -1 ? "" : ")");

                    // Uses the shared formatter and settings table like the other bootstrap
                    // bodies.
                    this.statsLibOutputF.menuBS_FULL_All_Body(xData_tmp, xVarString, tempOutput, this.varValTable);
                }
                ((Form)output).Show();

                // Success log after showing the window.
                LogMessage.LogInformation("Generated results!");
            }
        }
        #endregion // Bootstrap All

        #region Bootstrap Normal with nondetects
        /// <summary>
        /// Normal bootstrap with nondetects: needs a detect column and passes detect flags with
        /// each column's values.
        /// </summary>
        private void menuBS_WND_Normal_Click(object sender, EventArgs e)
        {
            // Empty-worksheet check comes before the detect check.
            if (dal.isWorksheetEmpty(true))
            {
                LogMessage.LogWarning("Worksheet is empty. "
                    + "Please add data before executing the statistical methods.");
                return;
            }

            // Without a valid detect column the method stops with a warning before any dialog.
            if (!dal.hasDetData(true))
            {
                LogMessage.LogWarning("Worksheet does not have a valid ND column "
                    + "with data. For example: If variable = 'X', ND column could be "
                    + "'D_X' or 'd_X'.");
                return;
            }

            // Detect-aware form, so the selection carries both X and detect column indices.
            ISelectedData selectedData = GetUserVariablesSelection(SELECTION_FORM.VAR_SELECT_DETECTS_FORM,
                                                GUITYPE.BS_WND_Normal);

            // A null selection produces no window and no log.
            if (selectedData != null)
            {
                // The "NORwND_BS" window is created before any data is read.
                Output output = (Output)WindowGenerator.GetInstance().CreateWindow(
                                                WINDOW_TYPE.OUTPUT, "NORwND_BS");
                IOutputFormatter iop = output;

                String fileName = this.wioh.FileName;
                // The header is written into the formatter before any column body.
                this.statsLibOutputF.menuBS_WND_Normal_Header(fileName, iop, this.varValTable);


                int[] xCols = selectedData.GetXSelectedColIndices();
                // Detect indices go to GetData together with the X indices so the two are returned
                // paired.
                int[] detCols = selectedData.GetDetectColIndices();

                object[] xColumnData, detData;
                string[] xDataColNames, xDetGroupNames = null;
                string xVarString = "";
                int groupVar = selectedData.GetGroupColVar();
                //
                // Retrieve the X values and the Detection values
                // and the variable/group names and store them in
                // xDataColNames, xDetGroupNames
                //
                dal.GetData(xCols, detCols, groupVar, out xColumnData, out detData,
                    out xDataColNames, out xDetGroupNames, true);

                // Body i gets xColumnData[i] with its matching detData[i]; one body per entry, in
                // order.
                for (int i = 0; i < xColumnData.Length; i++)
                {
                    // Both casts need double arrays; a mismatch throws and ends the loop.
                    double[] tempXData = (double[])xColumnData[i];
                    double[] tempDetData = (double[])detData[i];

                    // Label example: "Lead" with group "Site1" gives "Lead (Site1)".
                    xVarString = xDataColNames[i] + (groupVar == -1 ? "" : " (")
                        + xDetGroupNames[i]
                        + (groupVar == -1 ? "" : ")");

                    // Each body receives values, detect flags, label, shared formatter and
                    // settings.
                    this.statsLibOutputF.menuBS_WND_Normal_Body(tempXData, tempDetData, xVarString, iop, this.varValTable);

                }
                ((Form)output).Show();

                // Reached only if every body ran and the window was shown.
                LogMessage.LogInformation("Generated results!");
            }
        }
        #endregion // Bootstrap Normal with nondetects

        #region Bootstrap Gamma with nondetects
        /// <summary>
        /// Gamma bootstrap with nondetects; same checks and flow as the normal version, with the
        /// gamma methods and the "GAMwND_BS" window.
        /// </summary>
        private void menuBS_WND_Gamma_Click(object sender, EventArgs e)
        {
            // Stops on an empty worksheet first.
            if (dal.isWorksheetEmpty(true))
            {
                LogMessage.LogWarning("Worksheet is empty. "
                    + "Please add data before executing the statistical methods.");
                return;
            }

            // A usable detect column is required before the dialog opens.
            if (!dal.hasDetData(true))
            {
                LogMessage.LogWarning("Worksheet does not have a valid ND column "
                    + "with data. For example: If variable = 'X', ND column could be "
                    + "'D_X' or 'd_X'.");
                return;
            }

            // Detect-aware selection form with this method's GUITYPE.
            ISelectedData selectedData = GetUserVariablesSelection(SELECTION_FORM.VAR_SELECT_DETECTS_FORM,
                                                        GUITYPE.BS_WND_Gamma);
            if (selectedData != null)
            {
                // The window exists before data retrieval and is shown even with no columns.
                Output output = (Output)WindowGenerator.GetInstance().CreateWindow(
                                                                WINDOW_TYPE.OUTPUT, "GAMwND_BS");
                IOutputFormatter iop = output;

                String fileName = this.wioh.FileName;
                // Header before the loop, so it precedes all gamma bodies.
                this.statsLibOutputF.menuBS_WND_Gamma_Header(fileName, iop, this.varValTable);

                int[] xCols = selectedData.GetXSelectedColIndices();
                int[] detCols = selectedData.GetDetectColIndices();

                object[] xColumnData, detData;
                string[] xDataColNames, xDetGroupNames = null;
                string xVarString = "";
                int groupVar = selectedData.GetGroupColVar();
                //
                // Retrieve the X values and the Detection values
                // and the variable/group names and store them in
                // xDataColNames, xDetGroupNames
                //
                dal.GetData(xCols, detCols, groupVar, out xColumnData, out detData,
                    out xDataColNames, out xDetGroupNames, true);

                // Values and detect flags at the same index are passed together to one body call.
                for (int i = 0; i < xColumnData.Length; i++)
                {
                    double[] tempXData = (double[])xColumnData[i];
                    double[] tempDetData = (double[])detData[i];

                    // Same label rule as all other methods here.
                    xVarString = xDataColNames[i] + (groupVar == -1 ? "" : " (")
                            + xDetGroupNames[i]
                            + (groupVar == -1 ? "" : ")");

                    // Appends this column's gamma bootstrap output to the shared formatter.
                    this.statsLibOutputF.menuBS_WND_Gamma_Body(tempXData, tempDetData, xVarString, iop, this.varValTable);

                }
                ((Form)output).Show();

                // Success is logged after showing the window, once per run.
                LogMessage.LogInformation("Generated results!");
            }
        }
        #endregion // Bootstrap Gamma with nondetects
    }
}
