/*
 * Builds goodness-of-fit Q-Q plots for worksheet data with nondetects, in gamma and lognormal
 * forms on Gamma ROS estimates and in normal and gamma forms on ROS Normal estimates. Each Click
 * handler checks that the worksheet has data, asks the user for variables, then reads a group flag
 * from varValTable. That flag picks a Group method, which draws every dataset on one chart, or an
 * Individual method, which opens one chart per dataset. Both paths take datasets from dal.GetData
 * and pass each through a statsLibOutputF routine, skipping any it returns no points for. Each
 * kept dataset gets an AnalysisStudy of its summary lines, and the arrays go to GraphF before the
 * Graph window is shown. LicenseException thrown while plotting is caught in the handlers and
 * handed to Graph.Refused.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;
using ScoutLib;

namespace CyriRel
{
    public partial class Worksheet : System.Windows.Forms.Form
    {
        /// <summary>
        /// Draws every dataset of the selection on one gamma Q-Q chart using Gamma ROS estimates. A
        /// dataset the stats routine returns no points for is logged and leaves null slots in the
        /// output arrays, but its legend label is still filled in and loaded.
        /// </summary>
        private void menuGOF_WND_GROS_Gamma_Group(ISelectedData selectedData)
        {
            // Both display options are unboxing casts from varValTable, so the stored entries must
            // be boxed bools or the cast throws InvalidCastException.
            bool showBW = (bool)varValTable[VAR.b_GOF_WND_GROS_GAMMA_BW_FLAG];
            bool showRegressLine = (bool)varValTable[VAR.b_GOF_WND_GROS_GAMMA_REGRESS_LINE];
            bool multipleVars = false;
            string title = "";
            string varNames = "";
            string titleSingleVar = "Gamma Q-Q Plot using Gamma ROS Estimates for ";
            string titleMultipleVars = "Gamma Q-Q Plots using Gamma ROS Estimates\nfor ";
            string xAxisLabel = "Theoretical Quantiles of Gamma Distribution";
            string yAxisLabel = "Ordered Observations";
            // Fixed window key for the combined chart; the ROS Normal gamma group method further
            // down passes the same string to CreateWindow.
            string key = "GammaQQ_Group";
            int[] variableColIndices = selectedData.GetXSelectedColIndices();
            int[] detectColIndices = selectedData.GetDetectColIndices();
            object[] xVals_I;
            object[] yVals_I;
            string[] legendNames;
            // More control info
            string[] legendNames2;
            string[] controlColValues = null;

            // The legend code below treats -1 as meaning no group column, and then builds labels
            // without parentheses.
            int grpColIndex = selectedData.GetGroupColVar();
            // GetData yields one entry per dataset in xVals_I and yVals_I. The loop reads
            // legendNames and controlColValues at the same index for every i below xVals_I.Length,
            // so both must be at least that long.
            dal.GetData(variableColIndices, detectColIndices, grpColIndex, out xVals_I, out yVals_I, out legendNames, out controlColValues, true);

            // intialize arrays to count the number of datasets
            object[] xVals_O = new object[xVals_I.Length];
            // All output arrays take the input length so that index i stays aligned across values,
            // detection limits, studies and legend labels when they are handed to GraphF together.
            object[] yVals_O = new object[xVals_I.Length];
            object[] xDetLimit = new object[xVals_I.Length];
            BlockC.AnalysisStudy[] statsVals = new BlockC.AnalysisStudy[xVals_I.Length];
            // More control info
            legendNames2 = new string[xVals_I.Length];

            int i;
            double[] xVals, yVals, xValues, yValues, xDetLimits;
            string[] complementaryStats;
            BlockC.AnalysisStudy study;
            int j;
            // One pass per dataset; each xVals_I and yVals_I entry must really be a double[], or
            // the cast throws InvalidCastException.
            for (i = 0; i < xVals_I.Length; i++)
            {
                xVals = (double[])(xVals_I[i]);
                // The label built next is the column name plus the group value, for example "As"
                // and "Site1" with a group column give "As (Site1)". With -1 the brackets are
                // dropped but controlColValues[i] is still appended directly.
                yVals = (double[])(yVals_I[i]);
                // More control info
                legendNames2[i] = legendNames[i] + (grpColIndex == -1 ? "" : " (") + controlColValues[i] + (grpColIndex == -1 ? "" : ")");
                // The stats routine reads its own settings from varValTable and fills four
                // outputs: the x values for the theoretical-quantile axis, the y values for the
                // ordered observations, the per-point detection-limit data loaded with
                // LoadDXYValuesArray, and summary text lines.
                statsLibOutputF.menuGOF_WND_GROS_Gamma(xVals, yVals, varValTable, out xValues, out yValues, out xDetLimits, out complementaryStats);
                // only continue if the data was valid
                if (xValues == null || xValues.Length == 0)
                {
                    // The continue skips the title text, the study and the output slots for this
                    // dataset, so only the label survives for it.
                    BlockA.LogMessage.LogWarning("Encountered problems with data in column: " + legendNames2[i] + ". Check the data!");
                    continue;
                }
                // output to user with variable names
                if (i > 0)
                {
                    // The plural title and comma depend on the loop index. For three kept datasets
                    // A, B and C, varNames ends as "A, B, C" and multipleVars is true, while a
                    // lone dataset at index 0 gives "A" and the singular title.
                    multipleVars = true;
                    varNames += ", ";
                }
                varNames += legendNames2[i];
                // save the stats
                study = new BlockC.AnalysisStudy();
                // The study takes the legend label as its title and one message per summary line,
                // in the order the stats routine returned them.
                study.AddTitle(legendNames2[i]);
                for (j = 0; j < complementaryStats.Length; j++)
                    study.AddMessage(complementaryStats[j]);
                // save results from the analysis to send to graph
                xVals_O[i] = xValues;
                // Results are stored at index i, not compacted, so they stay paired with
                // legendNames2[i] in the arrays loaded below.
                yVals_O[i] = yValues;
                xDetLimit[i] = xDetLimits;
                statsVals[i] = study;
            }

            // set the title
            if (multipleVars)
                title = titleMultipleVars + varNames;
            else
                title = titleSingleVar + varNames;

            // draw the graph
            Graph graph = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, key);
            // Each array is loaded before DrawQQPlotDetects, which receives only the chart, texts
            // and display flags, so graphF must already hold the data when it draws.
            BlockC.GraphF graphF = new BlockC.GraphF();
            graphF.LoadXValuesArray(xVals_O);
            graphF.LoadYValuesArray(yVals_O);
            graphF.LoadDXYValuesArray(xDetLimit);
            graphF.LoadLegendNames(legendNames2);
            graphF.LoadASArray(statsVals);
            // The title holds a newline only in the plural form, for example "Gamma Q-Q Plots
            // using Gamma ROS Estimates" then "for A, B".
            graphF.DrawQQPlotDetects(graph.Chart1, title, xAxisLabel, yAxisLabel, showRegressLine, showBW);
            // The window is shown only after the chart has been drawn, and the information message
            // is logged after that.
            graph.Show();
            BlockA.LogMessage.LogInformation("Gamma Q-Q Plot Graph for Group using Gamma ROS Estimates was generated!");
        }

        /// <summary>
        /// Opens a separate gamma Q-Q window for each dataset that yields points, using Gamma ROS
        /// estimates. Each window is keyed and titled by that dataset's legend label, so a skipped
        /// dataset gets a warning and no window.
        /// </summary>
        private void menuGOF_WND_GROS_Gamma_Individual(ISelectedData selectedData)
        {
            bool showBW = (bool)varValTable[VAR.b_GOF_WND_GROS_GAMMA_BW_FLAG];
            bool showRegressLine = (bool)varValTable[VAR.b_GOF_WND_GROS_GAMMA_REGRESS_LINE];
            string titleString_Part1 = "Gamma Q-Q Plot for ";
            string titleString_Part2 = "\nStatistics using Gamma ROS Estimates";
            string title;
            string xAxisLabel = "Theoretical Quantiles of Gamma Distribution";
            string yAxisLabel = "Ordered Observations";
            string key;
            // Column indices and the group column come from the selection made in the Click
            // handler and are passed unchanged to GetData.
            int[] variableColIndices = selectedData.GetXSelectedColIndices();
            int[] detectColIndices = selectedData.GetDetectColIndices();
            object[] xVals_I, yVals_I;
            string[] legendNames;
            // More control info
            string[] legendNames2 = null;
            string[] controlColValues = null;

            int grpColIndex = selectedData.GetGroupColVar();
            dal.GetData(variableColIndices, detectColIndices, grpColIndex, out xVals_I, out yVals_I, out legendNames, out controlColValues, true);

            // intialize arrays to count the number of datasets
            object[] xVals_O = new object[xVals_I.Length];
            object[] yVals_O = new object[xVals_I.Length];
            object[] xDetLimit = new object[xVals_I.Length];
            BlockC.AnalysisStudy[] statsVals = new BlockC.AnalysisStudy[xVals_I.Length];
            // More control info
            legendNames2 = new string[xVals_I.Length];

            // Windows are created inside this loop, so a selection of three valid datasets opens
            // three charts in dataset order.
            for (int i = 0; i < xVals_I.Length; i++)
            {
                double[] xVals = (double[])(xVals_I[i]);
                // The label built next follows the same rule as the group plots: "As" with group
                // value "Site1" becomes "As (Site1)" when a group column is set.
                double[] yVals = (double[])(yVals_I[i]);
                // More control info
                legendNames2[i] = legendNames[i] + (grpColIndex == -1 ? "" : " (") + controlColValues[i] + (grpColIndex == -1 ? "" : ")");
                // The out variables are declared inline, so every pass gets fresh values from the
                // stats routine rather than values left over from the previous dataset.
                statsLibOutputF.menuGOF_WND_GROS_Gamma(xVals, yVals, varValTable, out double[] xValues, out double[] yValues, out double[] xDetLimits, out string[] complementaryStats);
                // only continue if the data was valid
                if (xValues == null || xValues.Length == 0)
                {
                    // Logged with the legend label; the continue also skips window creation for
                    // this dataset.
                    BlockA.LogMessage.LogWarning("Encountered problems with data in column: " + legendNames2[i] + ". Check the data!");
                    continue;
                }
                // save the stats
                BlockC.AnalysisStudy study = new BlockC.AnalysisStudy();
                // The study titled with the label and filled with the summary lines becomes the
                // only study loaded for this window.
                study.AddTitle(legendNames2[i]);
                for (int j = 0; j < complementaryStats.Length; j++)
                    study.AddMessage(complementaryStats[j]);
                // save results from the analysis to send to graph
                xVals_O[i] = xValues;
                // The output arrays are filled as in the group plot but read back only at the same
                // index, one dataset per window.
                yVals_O[i] = yValues;
                xDetLimit[i] = xDetLimits;
                statsVals[i] = study;
                // set the title
                key = "GammaQQ_" + legendNames2[i];
                // draw the graph
                Graph graph = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, key);
                // The window created just above is keyed "GammaQQ_" plus the label, for example
                // "GammaQQ_As (Site1)", so two datasets with the same label pass the same key.
                BlockC.GraphF graphF = new BlockC.GraphF();
                // Each Load call gets a one-element array wrapping this dataset's entry, so GraphF
                // sees exactly one series, one legend name and one study.
                graphF.LoadXValuesArray(new object[] { xVals_O[i] });
                graphF.LoadYValuesArray(new object[] { yVals_O[i] });
                graphF.LoadDXYValuesArray(new object[] { xDetLimit[i] });
                graphF.LoadLegendNames(new string[] { legendNames2[i] });
                graphF.LoadASArray(new BlockC.AnalysisStudy[] { statsVals[i] });
                // For label "As" the title reads "Gamma Q-Q Plot for As", then on a new line
                // "Statistics using Gamma ROS Estimates".
                title = titleString_Part1 + legendNames2[i] + titleString_Part2;
                graphF.DrawQQPlotDetects(graph.Chart1, title, xAxisLabel, yAxisLabel, showRegressLine, showBW);
                // Shown as soon as it is drawn, before the next dataset is processed.
                graph.Show();
                BlockA.LogMessage.LogInformation("Gamma Q-Q Plot graph for " + legendNames2[i] + " using Gamma ROS Estimates was generated!");
            }
        }

        /// <summary>
        /// Entry point for the lognormal plot on Gamma ROS estimates: checks for data, opens the
        /// detects selection form, and then dispatches on the lognormal group flag.
        /// </summary>
        private void menuGOF_WND_GROS_Lognormal_Click(object sender, System.EventArgs e)
        {
            // check to see there is data in the worksheet
            if (dal.isWorksheetEmpty(true))
            {
                // The empty-worksheet warning ends the handler before any selection form opens.
                BlockA.LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }

            // A null selection ends the handler with nothing drawn or logged.
            ISelectedData selectedData = GetUserVariablesSelection(SELECTION_FORM.VAR_SELECT_DETECTS_FORM, GUITYPE.GOF_WND_GROS_Lognormal);
            if (selectedData == null)
                return;

            try
            {
            // The group flag is an unboxing cast from varValTable and must hold a bool; true means
            // one combined chart, false means one chart per dataset.
            if ((bool)varValTable[VAR.b_GOF_WND_GROS_LOG_GRP_FLAG])
                menuGOF_WND_GROS_Lognormal_Group(selectedData);
            else
                menuGOF_WND_GROS_Lognormal_Individual(selectedData);
            }
            catch (System.ComponentModel.LicenseException ex)
            {
                // Only LicenseException is caught here; any other exception from the plotting
                // methods passes on to the caller of the handler.
                Graph.Refused(this, ex);
            }
        }

        /// <summary>
        /// Draws every dataset of the selection on one lognormal Q-Q chart using Gamma ROS
        /// estimates, with the same skip, label and title rules as the gamma group plot.
        /// </summary>
        private void menuGOF_WND_GROS_Lognormal_Group(ISelectedData selectedData)
        {
            // These display flags are the lognormal entries of varValTable, separate from the
            // gamma ones.
            bool showBW = (bool)varValTable[VAR.b_GOF_WND_GROS_LOG_BW_FLAG];
            bool showRegressLine = (bool)varValTable[VAR.b_GOF_WND_GROS_LOG_REGRESS_LINE];
            bool multipleVars = false;
            string title = "";
            string varNames = "";
            string titleSingleVar = "Lognormal Q-Q Plot using Gamma ROS Estimates for ";
            string titleMultipleVars = "Lognormal Q-Q Plots using Gamma ROS Estimates\nfor ";
            // This lognormal plot uses the standard normal quantile axis label rather than the
            // gamma quantile label.
            string xAxisLabel = "Theoretical Quantiles (Standard Normal)";
            string yAxisLabel = "Ordered Observations";
            // Fixed key for the combined lognormal chart.
            string key = "LogQQ_Group";
            int[] variableColIndices = selectedData.GetXSelectedColIndices();
            int[] detectColIndices = selectedData.GetDetectColIndices();
            object[] xVals_I;
            object[] yVals_I;
            string[] legendNames;
            // More control info
            string[] legendNames2;
            string[] controlColValues = null;

            int grpColIndex = selectedData.GetGroupColVar();
            // Same data pull as the other plots; each returned dataset is one series on the chart.
            dal.GetData(variableColIndices, detectColIndices, grpColIndex, out xVals_I, out yVals_I, out legendNames, out controlColValues, true);

            // intialize arrays to count the number of datasets
            object[] xVals_O = new object[xVals_I.Length];
            object[] yVals_O = new object[xVals_I.Length];
            object[] xDetLimit = new object[xVals_I.Length];
            BlockC.AnalysisStudy[] statsVals = new BlockC.AnalysisStudy[xVals_I.Length];
            // More control info
            legendNames2 = new string[xVals_I.Length];

            for (int i = 0; i < xVals_I.Length; i++)
            {
                double[] xVals = (double[])(xVals_I[i]);
                // With no group column the label is the column name followed directly by
                // controlColValues[i]; with one it is "name (value)".
                double[] yVals = (double[])(yVals_I[i]);
                // More control info
                legendNames2[i] = legendNames[i] + (grpColIndex == -1 ? "" : " (") + controlColValues[i] + (grpColIndex == -1 ? "" : ")");
                // The lognormal stats routine fills the same four outputs as the gamma one, and an
                // empty or null xValues marks the dataset as unusable.
                statsLibOutputF.menuGOF_WND_GROS_Lognormal(xVals, yVals, varValTable, out double[] xValues, out double[] yValues, out double[] xDetLimits, out string[] complementaryStats);
                // only continue if the data was valid
                if (xValues == null || xValues.Length == 0)
                {
                    BlockA.LogMessage.LogWarning("Encountered problems with data in column: " + legendNames2[i] + ". Check the data!");
                    continue;
                }
                // output to user with variable names
                if (i > 0)
                {
                    // A kept dataset at index 1 or above makes the title plural and puts ", "
                    // before its name in varNames.
                    multipleVars = true;
                    varNames += ", ";
                }
                varNames += legendNames2[i];
                // save the stats
                BlockC.AnalysisStudy study = new BlockC.AnalysisStudy();
                // The study is titled with the same label used in the legend, so chart series and
                // statistics share one name.
                study.AddTitle(legendNames2[i]);
                for (int j = 0; j < complementaryStats.Length; j++)
                    study.AddMessage(complementaryStats[j]);
                // save results from the analysis to send to graph
                xVals_O[i] = xValues;
                // Stored at the dataset's own index so the loaded arrays stay parallel with
                // legendNames2.
                yVals_O[i] = yValues;
                xDetLimit[i] = xDetLimits;
                statsVals[i] = study;
            }

            // set the title
            if (multipleVars)
                title = titleMultipleVars + varNames;
            else
                title = titleSingleVar + varNames;

            // draw the graph
            Graph graph = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, key);
            // Arrays are loaded before drawing, as DrawQQPlotDetects takes no data arguments.
            BlockC.GraphF graphF = new BlockC.GraphF();
            graphF.LoadXValuesArray(xVals_O);
            graphF.LoadYValuesArray(yVals_O);
            graphF.LoadDXYValuesArray(xDetLimit);
            graphF.LoadLegendNames(legendNames2);
            graphF.LoadASArray(statsVals);
            graphF.DrawQQPlotDetects(graph.Chart1, title, xAxisLabel, yAxisLabel, showRegressLine, showBW);
            // The window is shown after drawing, and the message is logged once for the whole
            // group.
            graph.Show();
            BlockA.LogMessage.LogInformation("Lognormal Q-Q Plot Graph for Group using Gamma ROS Estimates was generated!");
        }

        /// <summary>
        /// Opens one lognormal Q-Q window per dataset that yields points, using Gamma ROS
        /// estimates, keyed "LogQQ_" plus the dataset's legend label.
        /// </summary>
        private void menuGOF_WND_GROS_Lognormal_Individual(ISelectedData selectedData)
        {
            bool showBW = (bool)varValTable[VAR.b_GOF_WND_GROS_LOG_BW_FLAG];
            bool showRegressLine = (bool)varValTable[VAR.b_GOF_WND_GROS_LOG_REGRESS_LINE];
            string titleString_Part1 = "Lognormal Q-Q Plot for ";
            string titleString_Part2 = "\nStatistics using Gamma ROS Estimates";
            string title;
            string xAxisLabel = "Theoretical Quantiles (Standard Normal)";
            string yAxisLabel = "Ordered Observations";
            string key;
            int[] variableColIndices = selectedData.GetXSelectedColIndices();
            int[] detectColIndices = selectedData.GetDetectColIndices();
            object[] xVals_I, yVals_I;
            string[] legendNames;
            // More control info
            string[] legendNames2 = null;
            string[] controlColValues = null;

            int grpColIndex = selectedData.GetGroupColVar();
            // Each returned dataset may become its own window, so a large selection opens many
            // charts.
            dal.GetData(variableColIndices, detectColIndices, grpColIndex, out xVals_I, out yVals_I, out legendNames, out controlColValues, true);

            // intialize arrays to count the number of datasets
            object[] xVals_O = new object[xVals_I.Length];
            object[] yVals_O = new object[xVals_I.Length];
            object[] xDetLimit = new object[xVals_I.Length];
            BlockC.AnalysisStudy[] statsVals = new BlockC.AnalysisStudy[xVals_I.Length];
            // More control info
            legendNames2 = new string[xVals_I.Length];

            for (int i = 0; i < xVals_I.Length; i++)
            {
                double[] xVals = (double[])(xVals_I[i]);
                // The label rule matches the group plots: "name (value)" with a group column, else
                // the value appended with no brackets.
                double[] yVals = (double[])(yVals_I[i]);
                // More control info
                legendNames2[i] = legendNames[i] + (grpColIndex == -1 ? "" : " (") + controlColValues[i] + (grpColIndex == -1 ? "" : ")");
                // Inline out variables give each pass fresh results from the lognormal stats
                // routine.
                statsLibOutputF.menuGOF_WND_GROS_Lognormal(xVals, yVals, varValTable, out double[] xValues, out double[] yValues, out double[] xDetLimits, out string[] complementaryStats);
                // only continue if the data was valid
                if (xValues == null || xValues.Length == 0)
                {
                    // A skipped dataset gets this warning and no window.
                    BlockA.LogMessage.LogWarning("Encountered problems with data in column: " + legendNames2[i] + ". Check the data!");
                    continue;
                }
                // save the stats
                BlockC.AnalysisStudy study = new BlockC.AnalysisStudy();
                study.AddTitle(legendNames2[i]);
                for (int j = 0; j < complementaryStats.Length; j++)
                    study.AddMessage(complementaryStats[j]);
                // save results from the analysis to send to graph
                xVals_O[i] = xValues;
                // Filled at index i and read back at the same index for this window only.
                yVals_O[i] = yValues;
                xDetLimit[i] = xDetLimits;
                statsVals[i] = study;
                // set the title
                key = "LogQQ_" + legendNames2[i];
                // draw the graph
                Graph graph = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, key);
                // The window created just above has key "LogQQ_" plus the label, for example
                // "LogQQ_As (Site1)".
                BlockC.GraphF graphF = new BlockC.GraphF();
                // One-element arrays restrict GraphF to this dataset's series, legend and study.
                graphF.LoadXValuesArray(new object[] { xVals_O[i] });
                graphF.LoadYValuesArray(new object[] { yVals_O[i] });
                graphF.LoadDXYValuesArray(new object[] { xDetLimit[i] });
                graphF.LoadLegendNames(new string[] { legendNames2[i] });
                graphF.LoadASArray(new BlockC.AnalysisStudy[] { statsVals[i] });
                // For label "As" this gives "Lognormal Q-Q Plot for As", then "Statistics using
                // Gamma ROS Estimates" on a second line.
                title = titleString_Part1 + legendNames2[i] + titleString_Part2;
                graphF.DrawQQPlotDetects(graph.Chart1, title, xAxisLabel, yAxisLabel, showRegressLine, showBW);
                graph.Show();
                BlockA.LogMessage.LogInformation("Lognormal Q-Q Plot graph for " + legendNames2[i] + " using Gamma ROS Estimates was generated!");
            }
        }

        /// <summary>
        /// Entry point for the normal Q-Q plot on ROS Normal estimates; of the handlers here it is
        /// the only one that also requires a nondetect column before the selection form opens.
        /// </summary>
        private void menuGOF_WND_NROS_Normal_Click(object sender, System.EventArgs e)
        {
            // check to see there is data in the worksheet
            if (dal.isWorksheetEmpty(true))
            {
                BlockA.LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }
            // hasDetData is checked after the empty test; the warning text shows the expected
            // nondetect column naming for a variable.
            if(!dal.hasDetData(true))
            {
                BlockA.LogMessage.LogWarning("Worksheet does not have a valid ND column with data. For example: If variable = 'X', ND column could be 'D_X' or 'd_X'.");
                return;
            }

            // A null selection ends the handler with nothing drawn.
            ISelectedData selectedData = GetUserVariablesSelection(SELECTION_FORM.VAR_SELECT_DETECTS_FORM, GUITYPE.GOF_WND_NROS_Normal);
            if (selectedData == null)
                return;

            try
            {
            // The normal group flag chooses one combined chart when true and one chart per dataset
            // when false.
            if ((bool)varValTable[VAR.b_GOF_WND_NROS_NORMAL_GRP_FLAG])
                menuGOF_WND_NROS_Normal_Group(selectedData);
            else
                menuGOF_WND_NROS_Normal_Individual(selectedData);
            }
            catch (System.ComponentModel.LicenseException ex)
            {
                // Licence refusals go to Graph.Refused with this form; other exceptions are not
                // caught here.
                Graph.Refused(this, ex);
            }
        }

        /// <summary>
        /// Draws every dataset on one normal Q-Q chart using ROS Normal estimates, skipping and
        /// labelling datasets as the other group plots do.
        /// </summary>
        private void menuGOF_WND_NROS_Normal_Group(ISelectedData selectedData)
        {
            bool showBW = (bool)varValTable[VAR.b_GOF_WND_NROS_NORMAL_BW_FLAG];
            bool showRegressLine = (bool)varValTable[VAR.b_GOF_WND_NROS_NORMAL_REGRESS_LINE];
            bool multipleVars = false;
            string title = "";
            string varNames = "";
            string titleSingleVar = "Normal Q-Q Plot using ROS Normal Estimates for ";
            string titleMultipleVars = "Normal Q-Q Plots using ROS Normal Estimates\nfor ";
            // The normal plot uses the standard normal quantile axis label.
            string xAxisLabel = "Theoretical Quantiles (Standard Normal)";
            string yAxisLabel = "Ordered Observations";
            int[] variableColIndices = selectedData.GetXSelectedColIndices();
            int[] detectColIndices = selectedData.GetDetectColIndices();
            object[] xVals_I;
            object[] yVals_I;
            string[] legendNames = null;
            // More control info
            string[] legendNames2;
            string[] controlColValues = null;

            int grpColIndex = selectedData.GetGroupColVar();
            // The initial null given to legendNames is replaced by the out argument here.
            dal.GetData(variableColIndices, detectColIndices, grpColIndex, out xVals_I, out yVals_I, out legendNames, out controlColValues, true);

            // intialize arrays to count the number of datasets
            object[] xVals_O = new object[xVals_I.Length];
            object[] yVals_O = new object[xVals_I.Length];
            object[] xDetLimit = new object[xVals_I.Length];
            BlockC.AnalysisStudy[] statsVals = new BlockC.AnalysisStudy[xVals_I.Length];
            // More control info
            legendNames2 = new string[xVals_I.Length];

            for (int i = 0; i < xVals_I.Length; i++)
            {
                double[] xVals = (double[])(xVals_I[i]);
                // The label built next is "name (value)" with a group column and the name followed
                // directly by the value without one.
                double[] yVals = (double[])(yVals_I[i]);
                // More control info
                legendNames2[i] = legendNames[i] + (grpColIndex == -1 ? "" : " (") + controlColValues[i] + (grpColIndex == -1 ? "" : ")");
                // The normal stats routine fills x values, y values, detection-limit data and
                // summary lines, and an empty x result means the dataset is skipped.
                statsLibOutputF.menuGOF_WND_NROS_Normal(xVals, yVals, varValTable, out double[] xValues, out double[] yValues, out double[] xDetLimits, out string[] complementaryStats);
                // only continue if the data was valid
                if (xValues == null || xValues.Length == 0)
                {
                    BlockA.LogMessage.LogWarning("Encountered problems with data in column: " + legendNames2[i] + ". Check the data!");
                    continue;
                }
                // output to user with variable names
                if (i > 0)
                {
                    // For kept datasets A at index 0 and B at index 1, varNames becomes "A, B" and
                    // the plural title is used.
                    multipleVars = true;
                    varNames += ", ";
                }
                varNames += legendNames2[i];
                // save the stats
                BlockC.AnalysisStudy study = new BlockC.AnalysisStudy();
                // One message is added per summary line, in the order returned, under the label as
                // title.
                study.AddTitle(legendNames2[i]);
                for (int j = 0; j < complementaryStats.Length; j++)
                    study.AddMessage(complementaryStats[j]);
                // save results from the analysis to send to graph
                xVals_O[i] = xValues;
                // Kept at index i so that the loaded arrays line up with legendNames2.
                yVals_O[i] = yValues;
                xDetLimit[i] = xDetLimits;
                statsVals[i] = study;
            }

            // set the title
            if (multipleVars)
                title = titleMultipleVars + varNames;
            else
                title = titleSingleVar + varNames;

            // draw the graph
            Graph graph = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, "NormQQ_Group");
            // The window created just above uses the literal key "NormQQ_Group" instead of a local
            // variable; the arrays are loaded before drawing.
            BlockC.GraphF graphF = new BlockC.GraphF();
            graphF.LoadXValuesArray(xVals_O);
            graphF.LoadYValuesArray(yVals_O);
            graphF.LoadDXYValuesArray(xDetLimit);
            graphF.LoadLegendNames(legendNames2);
            graphF.LoadASArray(statsVals);
            graphF.DrawQQPlotDetects(graph.Chart1, title, xAxisLabel, yAxisLabel, showRegressLine, showBW);
            // Shown after drawing, followed by a single log message for the group.
            graph.Show();
            BlockA.LogMessage.LogInformation("Normal Q-Q Plot Graph for Group using ROS Normal Estimates was generated!");
        }

        /// <summary>
        /// Opens one normal Q-Q window per dataset that yields points, using ROS Normal estimates,
        /// keyed "NormQQ_" plus the legend label.
        /// </summary>
        private void menuGOF_WND_NROS_Normal_Individual(ISelectedData selectedData)
        {
            bool showBW = (bool)varValTable[VAR.b_GOF_WND_NROS_NORMAL_BW_FLAG];
            bool showRegressLine = (bool)varValTable[VAR.b_GOF_WND_NROS_NORMAL_REGRESS_LINE];
            string titleString_Part1 = "Normal Q-Q Plot for ";
            string titleString_Part2 = "\nStatistics using ROS Normal Estimates";
            string title;
            string xAxisLabel = "Theoretical Quantiles (Standard Normal)";
            string yAxisLabel = "Ordered Observations";
            string key;
            int[] variableColIndices = selectedData.GetXSelectedColIndices();
            int[] detectColIndices = selectedData.GetDetectColIndices();
            object[] xVals_I, yVals_I;
            string[] legendNames = null;
            // More control info
            string[] legendNames2 = null;
            string[] controlColValues = null;

            int grpColIndex = selectedData.GetGroupColVar();
            // The datasets returned here are processed one by one, each drawn as soon as it is
            // computed.
            dal.GetData(variableColIndices, detectColIndices, grpColIndex, out xVals_I, out yVals_I, out legendNames, out controlColValues, true);

            // intialize arrays to count the number of datasets
            object[] xVals_O = new object[xVals_I.Length];
            object[] yVals_O = new object[xVals_I.Length];
            object[] xDetLimit = new object[xVals_I.Length];
            BlockC.AnalysisStudy[] statsVals = new BlockC.AnalysisStudy[xVals_I.Length];
            // More control info
            legendNames2 = new string[xVals_I.Length];

            for (int i = 0; i < xVals_I.Length; i++)
            {
                double[] xVals = (double[])(xVals_I[i]);
                // The label rule is the same as in the group plot, and the label feeds the key,
                // the legend and the title.
                double[] yVals = (double[])(yVals_I[i]);
                // More control info
                legendNames2[i] = legendNames[i] + (grpColIndex == -1 ? "" : " (") + controlColValues[i] + (grpColIndex == -1 ? "" : ")");
                // Results come back per dataset; a null or empty x array sends the loop to the
                // next dataset without opening a window.
                statsLibOutputF.menuGOF_WND_NROS_Normal(xVals, yVals, varValTable, out double[] xValues, out double[] yValues, out double[] xDetLimits, out string[] complementaryStats);
                // only continue if the data was valid
                if (xValues == null || xValues.Length == 0)
                {
                    BlockA.LogMessage.LogWarning("Encountered problems with data in column: " + legendNames2[i] + ". Check the data!");
                    continue;
                }
                // save the stats
                BlockC.AnalysisStudy study = new BlockC.AnalysisStudy();
                // The study for this window holds the label and every summary line of this
                // dataset.
                study.AddTitle(legendNames2[i]);
                for (int j = 0; j < complementaryStats.Length; j++)
                    study.AddMessage(complementaryStats[j]);
                // save results from the analysis to send to graph
                xVals_O[i] = xValues;
                yVals_O[i] = yValues;
                xDetLimit[i] = xDetLimits;
                statsVals[i] = study;
                // set the title
                key = "NormQQ_" + legendNames2[i];
                // draw the graph
                Graph graph = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, key);
                // The window created just above has a key such as "NormQQ_As (Site1)"; this GraphF
                // instance serves only that window.
                BlockC.GraphF graphF = new BlockC.GraphF();
                // The single-element arrays make this chart show one series with its own detection
                // limits and study.
                graphF.LoadXValuesArray(new object[] { xVals_O[i] });
                graphF.LoadYValuesArray(new object[] { yVals_O[i] });
                graphF.LoadDXYValuesArray(new object[] { xDetLimit[i] });
                graphF.LoadLegendNames(new string[] { legendNames2[i] });
                graphF.LoadASArray(new BlockC.AnalysisStudy[] { statsVals[i] });
                // For label "As" the title is "Normal Q-Q Plot for As", then "Statistics using ROS
                // Normal Estimates" on a new line.
                title = titleString_Part1 + legendNames2[i] + titleString_Part2;
                graphF.DrawQQPlotDetects(graph.Chart1, title, xAxisLabel, yAxisLabel, showRegressLine, showBW);
                graph.Show();
                BlockA.LogMessage.LogInformation("Normal Q-Q Plot graph for " + legendNames2[i] + " using ROS Normal Estimates was generated!");
            }
        }

        /// <summary>
        /// Entry point for the gamma Q-Q plot on ROS Normal estimates: checks for data, opens the
        /// detects selection form, then dispatches on the matching group flag.
        /// </summary>
        private void menuGOF_WND_NROS_Gamma_Click(object sender, System.EventArgs e)
        {
            // check to see there is data in the worksheet
            if (dal.isWorksheetEmpty(true))
            {
                BlockA.LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }

            // A null selection returns with nothing drawn.
            ISelectedData selectedData = GetUserVariablesSelection(SELECTION_FORM.VAR_SELECT_DETECTS_FORM, GUITYPE.GOF_WND_NROS_Gamma);
            if (selectedData == null)
                return;

            try
            {
            // The flag is read as a boxed bool; true selects the combined chart.
            if ((bool)varValTable[VAR.b_GOF_WND_NROS_GAMMA_GRP_FLAG])
                menuGOF_WND_NROS_Gamma_Group(selectedData);
            else
                menuGOF_WND_NROS_Gamma_Individual(selectedData);
            }
            catch (System.ComponentModel.LicenseException ex)
            {
                // Only licence refusals are caught and handed to Graph.Refused.
                Graph.Refused(this, ex);
            }
        }

        /// <summary>
        /// Draws every dataset on one gamma Q-Q chart using ROS Normal estimates, with the same
        /// skip, label and title rules as the other group plots.
        /// </summary>
        private void menuGOF_WND_NROS_Gamma_Group(ISelectedData selectedData)
        {
            bool showBW = (bool)varValTable[VAR.b_GOF_WND_NROS_GAMMA_BW_FLAG];
            bool showRegressLine = (bool)varValTable[VAR.b_GOF_WND_NROS_GAMMA_REGRESS_LINE];
            bool multipleVars = false;
            string title = "";
            string varNames = "";
            string titleSingleVar = "Gamma Q-Q Plot using ROS Normal Estimates for ";
            string titleMultipleVars = "Gamma Q-Q Plots using ROS Normal Estimates\nfor ";
            string xAxisLabel = "Theoretical Quantiles of Gamma Distribution";
            string yAxisLabel = "Ordered Observations";
            // This key string is the same one the Gamma ROS gamma group plot passes to
            // CreateWindow.
            string key = "GammaQQ_Group";
            int[] variableColIndices = selectedData.GetXSelectedColIndices();
            int[] detectColIndices = selectedData.GetDetectColIndices();
            object[] xVals_I;
            object[] yVals_I;
            string[] legendNames;
            // More control info
            string[] legendNames2;
            string[] controlColValues = null;

            int grpColIndex = selectedData.GetGroupColVar();
            dal.GetData(variableColIndices, detectColIndices, grpColIndex, out xVals_I, out yVals_I, out legendNames, out controlColValues, true);

            // intialize arrays to count the number of datasets
            object[] xVals_O = new object[xVals_I.Length];
            object[] yVals_O = new object[xVals_I.Length];
            object[] xDetLimit = new object[xVals_I.Length];
            BlockC.AnalysisStudy[] statsVals = new BlockC.AnalysisStudy[xVals_I.Length];
            // More control info
            legendNames2 = new string[xVals_I.Length];

            for (int i = 0; i < xVals_I.Length; i++)
            {
                double[] xVals = (double[])(xVals_I[i]);
                double[] yVals = (double[])(yVals_I[i]);
                // More control info
                legendNames2[i] = legendNames[i] + (grpColIndex == -1 ? "" : " (") + controlColValues[i] + (grpColIndex == -1 ? "" : ")");
                // The gamma stats routine for ROS Normal estimates fills the same four outputs
                // that the plotting code expects.
                statsLibOutputF.menuGOF_WND_NROS_Gamma(xVals, yVals, varValTable, out double[] xValues, out double[] yValues, out double[] xDetLimits, out string[] complementaryStats);
                // only continue if the data was valid
                if (xValues == null || xValues.Length == 0)
                {
                    BlockA.LogMessage.LogWarning("Encountered problems with data in column: " + legendNames2[i] + ". Check the data!");
                    continue;
                }
                // output to user with variable names
                if (i > 0)
                {
                    // A kept dataset at index 1 or later switches to the plural title and adds a
                    // comma before its name.
                    multipleVars = true;
                    varNames += ", ";
                }
                varNames += legendNames2[i];
                // save the stats
                BlockC.AnalysisStudy study = new BlockC.AnalysisStudy();
                study.AddTitle(legendNames2[i]);
                for (int j = 0; j < complementaryStats.Length; j++)
                    study.AddMessage(complementaryStats[j]);
                // save results from the analysis to send to graph
                xVals_O[i] = xValues;
                yVals_O[i] = yValues;
                xDetLimit[i] = xDetLimits;
                // Stored at the dataset's index so that studies and legend labels stay paired when
                // loaded.
                statsVals[i] = study;
            }

            // set the title
            if (multipleVars)
                title = titleMultipleVars + varNames;
            else
                title = titleSingleVar + varNames;

            // draw the graph
            Graph graph = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, key);
            // Loading precedes drawing because DrawQQPlotDetects takes no data arguments.
            BlockC.GraphF graphF = new BlockC.GraphF();
            graphF.LoadXValuesArray(xVals_O);
            graphF.LoadYValuesArray(yVals_O);
            graphF.LoadDXYValuesArray(xDetLimit);
            graphF.LoadLegendNames(legendNames2);
            graphF.LoadASArray(statsVals);
            graphF.DrawQQPlotDetects(graph.Chart1, title, xAxisLabel, yAxisLabel, showRegressLine, showBW);
            graph.Show();
            // Logged once after the combined window is shown.
            BlockA.LogMessage.LogInformation("Gamma Q-Q Plot Graph for Group using ROS Gamma Estimates was generated!");
        }

        /// <summary>
        /// Opens one gamma Q-Q window per dataset that yields points, using ROS Normal estimates,
        /// keyed "GammaQQ_" plus the label, the same key pattern as the Gamma ROS individual gamma
        /// plot.
        /// </summary>
        private void menuGOF_WND_NROS_Gamma_Individual(ISelectedData selectedData)
        {
            bool showBW = (bool)varValTable[VAR.b_GOF_WND_NROS_GAMMA_BW_FLAG];
            bool showRegressLine = (bool)varValTable[VAR.b_GOF_WND_NROS_GAMMA_REGRESS_LINE];
            string titleString_Part1 = "Gamma Q-Q Plot for ";
            string titleString_Part2 = "\nStatistics using ROS Normal Estimates";
            string title;
            string xAxisLabel = "Theoretical Quantiles of Gamma Distribution";
            string yAxisLabel = "Ordered Observations";
            string key;
            int[] variableColIndices = selectedData.GetXSelectedColIndices();
            int[] detectColIndices = selectedData.GetDetectColIndices();
            object[] xVals_I, yVals_I;
            string[] legendNames;
            // More control info
            string[] legendNames2 = null;
            string[] controlColValues = null;

            int grpColIndex = selectedData.GetGroupColVar();
            dal.GetData(variableColIndices, detectColIndices, grpColIndex, out xVals_I, out yVals_I, out legendNames, out controlColValues, true);

            // intialize arrays to count the number of datasets
            object[] xVals_O = new object[xVals_I.Length];
            object[] yVals_O = new object[xVals_I.Length];
            object[] xDetLimit = new object[xVals_I.Length];
            BlockC.AnalysisStudy[] statsVals = new BlockC.AnalysisStudy[xVals_I.Length];
            // More control info
            legendNames2 = new string[xVals_I.Length];

            for (int i = 0; i < xVals_I.Length; i++)
            {
                double[] xVals = (double[])(xVals_I[i]);
                double[] yVals = (double[])(yVals_I[i]);
                // More control info
                legendNames2[i] = legendNames[i] + (grpColIndex == -1 ? "" : " (") + controlColValues[i] + (grpColIndex == -1 ? "" : ")");
                // Each pass gets fresh outputs through the inline out variables.
                statsLibOutputF.menuGOF_WND_NROS_Gamma(xVals, yVals, varValTable, out double[] xValues, out double[] yValues, out double[] xDetLimits, out string[] complementaryStats);
                // only continue if the data was valid
                if (xValues == null || xValues.Length == 0)
                {
                    // A skipped dataset is logged by label and gets no window.
                    BlockA.LogMessage.LogWarning("Encountered problems with data in column: " + legendNames2[i] + ". Check the data!");
                    continue;
                }
                // save the stats
                BlockC.AnalysisStudy study = new BlockC.AnalysisStudy();
                study.AddTitle(legendNames2[i]);
                for (int j = 0; j < complementaryStats.Length; j++)
                    study.AddMessage(complementaryStats[j]);
                // save results from the analysis to send to graph
                xVals_O[i] = xValues;
                yVals_O[i] = yValues;
                xDetLimit[i] = xDetLimits;
                statsVals[i] = study;
                // set the title
                key = "GammaQQ_" + legendNames2[i];
                // draw the graph
                Graph graph = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, key);
                // The window created just above uses the key "GammaQQ_" plus the label; this
                // GraphF receives only this dataset.
                BlockC.GraphF graphF = new BlockC.GraphF();
                graphF.LoadXValuesArray(new object[] { xVals_O[i] });
                graphF.LoadYValuesArray(new object[] { yVals_O[i] });
                graphF.LoadDXYValuesArray(new object[] { xDetLimit[i] });
                graphF.LoadLegendNames(new string[] { legendNames2[i] });
                graphF.LoadASArray(new BlockC.AnalysisStudy[] { statsVals[i] });
                // For label "As" this gives "Gamma Q-Q Plot for As", then "Statistics using ROS
                // Normal Estimates" on a second line.
                title = titleString_Part1 + legendNames2[i] + titleString_Part2;
                graphF.DrawQQPlotDetects(graph.Chart1, title, xAxisLabel, yAxisLabel, showRegressLine, showBW);
                graph.Show();
                BlockA.LogMessage.LogInformation("Gamma Q-Q Plot graph for " + legendNames2[i] + " using ROS Gamma Estimates was generated!");
            }
        }

        /// <summary>
        /// Entry point for the lognormal plot on ROS Normal estimates: checks for data, opens the
        /// detects selection form, then dispatches on the matching group flag.
        /// </summary>
        private void menuGOF_WND_NROS_Lognormal_Click(object sender, System.EventArgs e)
        {
            // check to see there is data in the worksheet
            if (dal.isWorksheetEmpty(true))
            {
                BlockA.LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }

            // A null selection ends the handler with nothing drawn.
            ISelectedData selectedData = GetUserVariablesSelection(SELECTION_FORM.VAR_SELECT_DETECTS_FORM, GUITYPE.GOF_WND_NROS_Lognormal);
            if (selectedData == null)
                return;

            try
            {
            // True selects the combined lognormal chart and false selects one chart per dataset.
            if ((bool)varValTable[VAR.b_GOF_WND_NROS_LOG_GRP_FLAG])
                menuGOF_WND_NROS_Lognormal_Group(selectedData);
            else
                menuGOF_WND_NROS_Lognormal_Individual(selectedData);
            }
            catch (System.ComponentModel.LicenseException ex)
            {
                // LicenseException from either plotting path ends up here; other exceptions
                // propagate.
                Graph.Refused(this, ex);
            }
        }
    }
}
