/*
 * Menu handlers on the main worksheet form run statistical reports and draw histograms and box
 * plots from the worksheet's columns. Each report handler follows the same sequence. It rejects an
 * empty worksheet, and for the non-detect methods also a worksheet without a detect column. It
 * then asks the user to pick variables through GetUserVariablesSelection, opens an output window
 * and writes a header. Next it pulls the selected columns from dal, split by the optional group
 * column, writes one body block per resulting series and shows the window. Paired full-data UCL
 * menu items share one private worker, and the chart methods follow the same data path but pass
 * each series through statsLibOutputF.ScoutFix before handing the arrays to GraphF.
 */
using System;
using System.Windows.Forms;

using BlockA;
using ScoutLib;

using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;

using BlockC;

namespace CyriRel
{
    /// <summary>
    /// The main worksheet. This class maintaines logic for everything
    /// accessible through the main form of CyriRel.
    /// </summary>
    public partial class Worksheet : Form
    {
        #region Project EventHandlers

        #region Basic Stat Results For Records With Non-Detects
        /// <summary>
        /// Generates Basic Stat Results For Records With Non-Detects
        /// (Lognormal method).
        /// </summary>
        private void menuBS_WND_Lognormal_Click(object sender, EventArgs e) {
            // The empty-worksheet check runs first, so the detect-column check and the selection
            // dialog are never reached without data. Each failed guard logs a warning and leaves
            // the handler before any window is created.
            if (dal.isWorksheetEmpty(true)) {
                LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }else if(!dal.hasDetData(true)){
                // Non-detect methods need a detect column paired with each variable; the warning
                // shows the user the naming that is expected for it.
                LogMessage.LogWarning("Worksheet does not have a valid ND column with data. For example: If variable = 'X', ND column could be 'D_X' or 'd_X'.");
                return;
            }

            // The detects form lets the user pick both value columns and their detect columns; the
            // GUITYPE value tells the dialog which method it is serving.
            ISelectedData selection = GetUserVariablesSelection(Worksheet.SELECTION_FORM.VAR_SELECT_DETECTS_FORM, GUITYPE.BS_WND_Lognormal);
            // A null selection means the dialog produced no choice, so the handler stops without
            // opening an output window.
            if(selection == null){
                return;
            }

            //Create window
            Output conoutput = (Output)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "LOGwND_BS");
            // The window is created before anything is written, so the header and every body block
            // go to the same formatter; the string given to CreateWindow is the window's name.
            IOutputFormatter output = conoutput;

            //Print Header
            String dataFile = wioh.FileName;
            // The header is written exactly once per run, before any series, and receives the
            // worksheet's file name and the shared option table varValTable.
            statsLibOutputF.menuBS_WND_Lognormal_Header(dataFile, output, varValTable);

            // Value columns and detect columns come back as two separate index arrays, and both
            // are handed to GetData together.
            int[] selectedVarColIndex = selection.GetXSelectedColIndices();
            int[] detectVarColIndex = selection.GetDetectColIndices();

            Object[] xValues;
            Object[] dValues;
            String[] colNames;
            String[] groupNames = null;
            String dataTitle = "";
            // A group column of -1 means no grouping; below, that only changes how series titles
            // are formed.
            int grpCol = selection.GetGroupColVar();
            // GetData fills parallel arrays: entry i of xValues, dValues, colNames and groupNames
            // all describe the same series. That is why one index drives every lookup in the loop,
            // and why colNames and dValues must be at least as long as xValues.
            dal.GetData(selectedVarColIndex, detectVarColIndex, grpCol, out xValues, out dValues, out colNames, out groupNames, true);

            //Print Body
            for(int i=0; i<xValues.Length; i++)
            {
                // Each entry is cast to double[]; an entry of any other type throws
                // InvalidCastException here, after the window already exists but before it is
                // shown.
                double[] xValue = (double[])xValues[i];
                double[] dValue = (double[])dValues[i];
                // With a group column, a variable Arsenic in group Site1 gives the title Arsenic
                // (Site1); with grpCol equal to -1 the parentheses are left out.
                dataTitle = colNames[i] + (grpCol == -1 ? "" : " (") + groupNames[i] + (grpCol == -1 ? "" : ")");

                // One body block is appended per series, in the order GetData returned them, under
                // the header written above.
                statsLibOutputF.menuBS_WND_Lognormal_Body(xValue, dValue, dataTitle, output, varValTable);
            }

            //Show
            ((Form)conoutput).Show();
            // Logged only after the window has been shown, so the message marks a run that reached
            // the end.
            LogMessage.LogInformation("Generated results!");
        }
        #endregion
        
        #region Basic Stat Results For Records With Non-Detects
        /// <summary>
        /// Generates Basic Stat Results For Records With Non-Detects
        /// (Non-Parametric method).
        /// </summary>
        private void menuBS_WND_NonParametric_Click(object sender, EventArgs e) {
            // The same two guards in the same order: emptiness first, then the detect column.
            if (dal.isWorksheetEmpty(true)) {
                LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }else if(!dal.hasDetData(true)){
                LogMessage.LogWarning("Worksheet does not have a valid ND column with data. For example: If variable = 'X', ND column could be 'D_X' or 'd_X'.");
                return;
            }

            // Same detects form as the lognormal handler, configured here through the
            // non-parametric GUITYPE.
            ISelectedData selection = GetUserVariablesSelection(Worksheet.SELECTION_FORM.VAR_SELECT_DETECTS_FORM, GUITYPE.BS_WND_NonParametric);
            if(selection == null){
                return;
            }

            //Create window
            Output conoutput = (Output)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "NP_wND_BS");
            // The window name differs from the lognormal handler, so both reports can be open as
            // separate windows.
            IOutputFormatter output = conoutput;

            //Print Header
            String dataFile = wioh.FileName;
            // The header and body calls come from the non-parametric set of statsLibOutputF
            // methods; apart from these, the window name and the GUITYPE, the flow matches the
            // lognormal handler.
            statsLibOutputF.menuBS_WND_NonParametric_Header(dataFile, output, varValTable);

            int[] selectedVarColIndex = selection.GetXSelectedColIndices();
            int[] detectVarColIndex = selection.GetDetectColIndices();

            Object[] xValues;
            Object[] dValues;
            String[] colNames;
            String[] groupNames = null;
            String dataTitle = "";
            int grpCol = selection.GetGroupColVar();
            // Same detect-aware GetData overload, so xValues and dValues again line up by index.
            dal.GetData(selectedVarColIndex, detectVarColIndex, grpCol, out xValues, out dValues, out colNames, out groupNames, true);

            //Print Body
            for(int i=0; i<xValues.Length; i++)
            {
                double[] xValue = (double[])xValues[i];
                double[] dValue = (double[])dValues[i];
                // The title is formed exactly as in the lognormal handler, so the two reports
                // label matching series identically.
                dataTitle = colNames[i] + (grpCol == -1 ? "" : " (") + groupNames[i] + (grpCol == -1 ? "" : ")");

                // Each series is written with its own detect array, dValue, taken at the same
                // index as its values.
                statsLibOutputF.menuBS_WND_NonParametric_Body(xValue, dValue, dataTitle, output, varValTable);
            }

            //Show
            ((Form)conoutput).Show();
            LogMessage.LogInformation("Generated results!");
        }
        #endregion
        
        #region Basic Stat Results For Records With Non-Detects
        /// <summary>
        /// Generates Basic Stat Results For Records With Non-Detects
        /// (Lognormal, Non_Parametric).
        /// </summary>
        private void menuBS_WND_All_Click(object sender, EventArgs e) {
            // The All variant keeps both guards, because its body call also takes detect arrays.
            if (dal.isWorksheetEmpty(true)) {
                LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }else if(!dal.hasDetData(true)){
                LogMessage.LogWarning("Worksheet does not have a valid ND column with data. For example: If variable = 'X', ND column could be 'D_X' or 'd_X'.");
                return;
            }

            // This variant differs from the two handlers above only in its GUITYPE, window name
            // and the statsLibOutputF header/body pair it calls.
            ISelectedData selection = GetUserVariablesSelection(Worksheet.SELECTION_FORM.VAR_SELECT_DETECTS_FORM, GUITYPE.BS_WND_All);
            if(selection == null){
                return;
            }

            //Create window
            Output conoutput = (Output)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "ALLwND_BS");
            IOutputFormatter output = conoutput;

            //Print Header
            String dataFile = wioh.FileName;
            // The All header is written once, like the single-method headers.
            statsLibOutputF.menuBS_WND_All_Header(dataFile, output, varValTable);

            int[] selectedVarColIndex = selection.GetXSelectedColIndices();
            int[] detectVarColIndex = selection.GetDetectColIndices();

            Object[] xValues;
            Object[] dValues;
            String[] colNames;
            String[] groupNames = null;
            String dataTitle = "";
            int grpCol = selection.GetGroupColVar();
            // GetData is called after the header, so a cast failure in the loop leaves a window
            // with only a header, which is never shown.
            dal.GetData(selectedVarColIndex, detectVarColIndex, grpCol, out xValues, out dValues, out colNames, out groupNames, true);

            //Print Body
            for(int i=0; i<xValues.Length; i++)
            {
                double[] xValue = (double[])xValues[i];
                double[] dValue = (double[])dValues[i];
                dataTitle = colNames[i] + (grpCol == -1 ? "" : " (") + groupNames[i] + (grpCol == -1 ? "" : ")");

                // The body call for each series receives the values, the detects, the title and
                // the shared options, like the single-method handlers.
                statsLibOutputF.menuBS_WND_All_Body(xValue, dValue, dataTitle, output, varValTable);
            }

            //Show
            ((Form)conoutput).Show();
            LogMessage.LogInformation("Generated results!");
        }
        #endregion

        #region UCL 95% For Full Data Sets
        /// <summary>
        /// Both the menuUCL_Normal and menuUCL_FULL_Normal items route to one worker, so the two
        /// menu entries always produce the same output.
        /// </summary>
        private void menuUCL_Normal_Click(object sender, System.EventArgs e) {
            UCL_Normal();
        }

        private void menuUCL_FULL_Normal_Click(object sender, System.EventArgs e) {
            UCL_Normal();
        }

        /// <summary>
        /// Full-data UCL needs no detect column, so only the empty-worksheet guard runs before the
        /// selection dialog.
        /// </summary>
        private void UCL_Normal() {
            if (dal.isWorksheetEmpty(true)) {
                LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }

            // VAR_SELECT_FORM picks value columns only; no detect indices are read from this
            // selection.
            ISelectedData selection = GetUserVariablesSelection(Worksheet.SELECTION_FORM.VAR_SELECT_FORM, GUITYPE.UCL_FULL_Normal);
            if(selection == null){
                return;
            }

            //Create window
            Output conoutput = (Output)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "NorFullUCL");
            IOutputFormatter output = conoutput;

            //Print Header
            String dataFile = wioh.FileName;
            // The header comes from the full-data Normal set of statsLibOutputF methods and is
            // written before any data is read.
            statsLibOutputF.menuUCL_FULL_Normal_Header(dataFile, output, varValTable);

            int[] varColIndex = selection.GetXSelectedColIndices();
            Object[] varValues;
            String[] colNames;
            String[] groupNames = null;
            String dataTitle = "";
            int grpCol = selection.GetGroupColVar();
            // This GetData overload takes no detect columns and fills only values, column names
            // and group names, still aligned by index.
            dal.GetData(varColIndex, grpCol, out varValues, out colNames, out groupNames, true);

            //Print Body
            for(int i=0; i<varValues.Length; i++)
            {
                double[] varValue = (double[])varValues[i];
                // The same title rule as the non-detect handlers: column name, plus the group name
                // in parentheses when a group column is set.
                dataTitle = colNames[i] + (grpCol == -1 ? "" : " (") + groupNames[i] + (grpCol == -1 ? "" : ")");                
                // One body block per series, written in GetData order.
                statsLibOutputF.menuUCL_FULL_Normal_Body(varValue, dataTitle, output, varValTable);
            }

            //Show
            ((Form)conoutput).Show();
            LogMessage.LogInformation("Generated results!");
        }
        #endregion

        #region UCL 95% For Full Data Sets
        /// <summary>
        /// Paired menu item; both entries share UCL_Gamma.
        /// </summary>
        private void menuUCL_Gamma_Click(object sender, System.EventArgs e) {
            UCL_Gamma();
        }

        private void menuUCL_FULL_Gamma_Click(object sender, System.EventArgs e) {
            UCL_Gamma();
        }

        /// <summary>
        /// Same single-guard flow as UCL_Normal, with the Gamma GUITYPE, window name and output
        /// methods.
        /// </summary>
        private void UCL_Gamma() {
            if (dal.isWorksheetEmpty(true)) {
                LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }

            // The unqualified SELECTION_FORM names the same enum as Worksheet.SELECTION_FORM
            // elsewhere, because the code is inside Worksheet.
            ISelectedData selection = GetUserVariablesSelection(SELECTION_FORM.VAR_SELECT_FORM, GUITYPE.UCL_FULL_Gamma);
            if(selection == null){
                return;
            }

            //Create window
            Output conoutput = (Output)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "GamFullUCL");
            IOutputFormatter output = conoutput;

            //Print Header
            String dataFile = wioh.FileName;
            // The header is written before data retrieval, so it appears even when the selection
            // yields no series.
            statsLibOutputF.menuUCL_FULL_Gamma_Header(dataFile, output, varValTable);

            int[] varColIndex = selection.GetXSelectedColIndices();
            Object[] varValues;
            String[] colNames;
            String[] groupNames = null;
            String dataTitle = "";
            int grpCol = selection.GetGroupColVar();
            // When GetData returns an empty varValues, the loop below does not run and the window
            // shows only the header.
            dal.GetData(varColIndex, grpCol, out varValues, out colNames, out groupNames, true);

            for(int i=0; i<varValues.Length; i++)
            {
                double[] varValue = (double[])varValues[i];
                dataTitle = colNames[i] + (grpCol == -1 ? "" : " (") + groupNames[i] + (grpCol == -1 ? "" : ")");
                // Each series gets its own body block from the full-data Gamma method set.
                statsLibOutputF.menuUCL_FULL_Gamma_Body(varValue, dataTitle, output, varValTable);
            }

            //Show
            ((Form)conoutput).Show();
            LogMessage.LogInformation("Generated results!");
        }
        #endregion

        #region UCL 95% For Full Data Sets
        /// <summary>
        /// Paired menu item; both entries share UCL_Lognormal.
        /// </summary>
        private void menuUCL_Lognormal_Click(object sender, System.EventArgs e) {
            UCL_Lognormal();
        }

        private void menuUCL_FULL_Lognormal_Click(object sender, System.EventArgs e) {
            UCL_Lognormal();
        }

        private void UCL_Lognormal() {
            if (dal.isWorksheetEmpty(true)) {
                LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }

            // The selection uses the Lognormal GUITYPE, so the dialog is set up for that method.
            ISelectedData selection = GetUserVariablesSelection(SELECTION_FORM.VAR_SELECT_FORM, GUITYPE.UCL_FULL_Lognormal);
            if(selection == null){
                return;
            }

            //Create window
            Output conoutput = (Output)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "LogFullUCL");
            IOutputFormatter output = conoutput;

            //Print Header
            String dataFile = wioh.FileName;
            // The header comes from the full-data Lognormal set of statsLibOutputF methods.
            statsLibOutputF.menuUCL_FULL_Lognormal_Header(dataFile, output, varValTable);

            int[] varColIndex = selection.GetXSelectedColIndices();
            Object[] varValues;
            String[] colNames;
            String[] groupNames = null;
            String dataTitle = "";
            int grpCol = selection.GetGroupColVar();
            // Values are read without detect columns, as in the other full-data workers.
            dal.GetData(varColIndex, grpCol, out varValues, out colNames, out groupNames, true);


            //Print Body
            for(int i=0; i<varValues.Length; i++)
            {
                double[] varValue = (double[])varValues[i];
                dataTitle = colNames[i] + (grpCol == -1 ? "" : " (") + groupNames[i] + (grpCol == -1 ? "" : ")");
                // One body block per series, titled by the same column-and-group rule.
                statsLibOutputF.menuUCL_FULL_Lognormal_Body(varValue, dataTitle, output, varValTable);
            }

            //Show
            ((Form)conoutput).Show();
            LogMessage.LogInformation("Generated results!");
        }
        #endregion

        #region UCL 95% For Full Data Sets
        /// <summary>
        /// Paired menu item; both entries share UCL_NonParametric.
        /// </summary>
        private void menuUCL_NonParametric_Click(object sender, System.EventArgs e) {
            UCL_NonParametric();
        }

        private void menuUCL_FULL_NonParametric_Click(object sender, System.EventArgs e) {
            UCL_NonParametric();
        }

        private void UCL_NonParametric() {
            if (dal.isWorksheetEmpty(true)) {
                LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }

            // The selection uses the non-parametric full-data GUITYPE.
            ISelectedData selection = GetUserVariablesSelection(SELECTION_FORM.VAR_SELECT_FORM, GUITYPE.UCL_FULL_NonParametric);
            if(selection == null){
                return;
            }

            //Create window
            Output conoutput = (Output)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "NP_FullUCL");
            IOutputFormatter output = conoutput;

            //Print Header
            String dataFile = wioh.FileName;
            // The header comes from the full-data non-parametric set of statsLibOutputF methods.
            statsLibOutputF.menuUCL_FULL_NonParametric_Header(dataFile, output, varValTable);

            int[] varColIndex = selection.GetXSelectedColIndices();
            Object[] varValues;
            String[] colNames;
            String[] groupNames = null;
            String dataTitle = "";
            int grpCol = selection.GetGroupColVar();
            // The same no-detect GetData overload as the other full-data workers.
            dal.GetData(varColIndex, grpCol, out varValues, out colNames, out groupNames, true);

            //Print Body
            for(int i=0; i<varValues.Length; i++)
            {
                double[] varValue = (double[])varValues[i];
                dataTitle = colNames[i] + (grpCol == -1 ? "" : " (") + groupNames[i] + (grpCol == -1 ? "" : ")");
                // Each series is written in its own body block under the shared header.
                statsLibOutputF.menuUCL_FULL_NonParametric_Body(varValue, dataTitle, output, varValTable);
            }

            //Show
            ((Form)conoutput).Show();
            LogMessage.LogInformation("Generated results!");
        }
        #endregion

        #region UCL 95% For Full Data Sets
        /// <summary>
        /// Paired menu item; both entries share UCL_All.
        /// </summary>
        private void menuUCL_All_Click(object sender, System.EventArgs e) {
            UCL_All();
        }

        private void menuUCL_FULL_All_Click(object sender, System.EventArgs e) {
            UCL_All();
        }

        private void UCL_All() {
            if (dal.isWorksheetEmpty(true)) {
                LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }

            // The selection uses the UCL_FULL_All GUITYPE; as with the other full-data workers,
            // only value columns are read.
            ISelectedData selection = GetUserVariablesSelection(SELECTION_FORM.VAR_SELECT_FORM, GUITYPE.UCL_FULL_All);
            if(selection == null){
                return;
            }

            //Create window
            Output conoutput = (Output)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "AllFullUCL");
            IOutputFormatter output = conoutput;

            //Print Header
            String dataFile = wioh.FileName;
            // The All header is written once before any series.
            statsLibOutputF.menuUCL_FULL_All_Header(dataFile, output, varValTable);

            int[] varColIndex = selection.GetXSelectedColIndices();
            Object[] varValues;
            String[] colNames;
            String[] groupNames = null;
            String dataTitle = "";
            int grpCol = selection.GetGroupColVar();
            // Values, names and group names come back in one aligned set, one entry per series.
            dal.GetData(varColIndex, grpCol, out varValues, out colNames, out groupNames, true);

            //Print Body
            for(int i=0; i<varValues.Length; i++)
            {
                double[] varValue = (double[])varValues[i];
                dataTitle = colNames[i] + (grpCol == -1 ? "" : " (") + groupNames[i] + (grpCol == -1 ? "" : ")");

                // The All body call takes the same arguments as the single-method full-data
                // bodies.
                statsLibOutputF.menuUCL_FULL_All_Body(varValue, dataTitle, output, varValTable);
            }

            //Show
            ((Form)conoutput).Show();
            LogMessage.LogInformation("Generated results!");
        }
        #endregion

        #region UCL 95% For Data Sets With Non-Detect Observations
        /// <summary>
        /// Generates 95% UCL For Data Sets With Non-Detect Observations
        /// (Normal)
        /// </summary>
        private void menuUCL_WND_Normal_Click(object sender, EventArgs e) {
            // The non-detect UCL handlers repeat the non-detect basic-stat pattern: both guards,
            // the detects form, then paired value and detect arrays.
            if (dal.isWorksheetEmpty(true)) {
                LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }else if(!dal.hasDetData(true)){
                LogMessage.LogWarning("Worksheet does not have a valid ND column with data. For example: If variable = 'X', ND column could be 'D_X' or 'd_X'.");
                return;
            }

            // The Normal non-detect GUITYPE configures the detects form for this report.
            ISelectedData selection = GetUserVariablesSelection(Worksheet.SELECTION_FORM.VAR_SELECT_DETECTS_FORM, GUITYPE.UCL_WND_Normal);
            if(selection == null){
                return;
            }

            //Create window
            Output conoutput = (Output)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "NORwND_UCL");
            // The window is named distinctly from the full-data Normal report, so the two can be
            // open side by side.
            IOutputFormatter output = conoutput;

            //Print Header
            String dataFile = wioh.FileName;
            // The header comes from the non-detect Normal set of statsLibOutputF methods.
            statsLibOutputF.menuUCL_WND_Normal_Header(dataFile, output, varValTable);

            int[] selectedVarColIndex = selection.GetXSelectedColIndices();
            int[] detectVarColIndex = selection.GetDetectColIndices();

            Object[] xValues;
            Object[] dValues;
            String[] colNames;
            String[] groupNames = null;
            String dataTitle = "";
            int grpCol = selection.GetGroupColVar();
            // The detect-aware overload is used, so dValues is filled alongside xValues.
            dal.GetData(selectedVarColIndex, detectVarColIndex, grpCol, out xValues, out dValues, out colNames, out groupNames, true);

            //Print Body
            for(int i=0; i<xValues.Length; i++)
            {
                double[] xValue = (double[])xValues[i];
                double[] dValue = (double[])dValues[i];
                // The title follows the same rule as every other report, keeping labels consistent
                // across windows.
                dataTitle = colNames[i] + (grpCol == -1 ? "" : " (") + groupNames[i] + (grpCol == -1 ? "" : ")");

                // Each body call gets the values and detect flags of one series together.
                statsLibOutputF.menuUCL_WND_Normal_Body(xValue, dValue, dataTitle, output, varValTable);
            }

            //Show
            ((Form)conoutput).Show();
            LogMessage.LogInformation("Generated results!");
        }
        #endregion

        #region UCL 95% For Data Sets With Non-Detect Observations
        /// <summary>
        /// Generates UCL For Data Sets With Non-Detect Observations
        /// (Gamma)
        /// </summary>
        private void menuUCL_WND_Gamma_Click(object sender, EventArgs e) {
            // Both guards again, since the Gamma non-detect body needs detect arrays.
            if (dal.isWorksheetEmpty(true)) {
                LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }else if(!dal.hasDetData(true)){
                LogMessage.LogWarning("Worksheet does not have a valid ND column with data. For example: If variable = 'X', ND column could be 'D_X' or 'd_X'.");
                return;
            }

            // The detects form runs with the Gamma non-detect GUITYPE.
            ISelectedData selection = GetUserVariablesSelection(Worksheet.SELECTION_FORM.VAR_SELECT_DETECTS_FORM, GUITYPE.UCL_WND_Gamma);
            if(selection == null){
                return;
            }

            //Create window
            Output conoutput = (Output)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "GAMwND_UCL");
            IOutputFormatter output = conoutput;

            //Print Header
            String dataFile = wioh.FileName;
            // The header comes from the non-detect Gamma set of statsLibOutputF methods.
            statsLibOutputF.menuUCL_WND_Gamma_Header(dataFile, output, varValTable);

            int[] selectedVarColIndex = selection.GetXSelectedColIndices();
            int[] detectVarColIndex = selection.GetDetectColIndices();

            Object[] xValues;
            Object[] dValues;
            String[] colNames;
            String[] groupNames = null;
            String dataTitle = "";
            int grpCol = selection.GetGroupColVar();
            // xValues and dValues come back paired by index, one entry per series.
            dal.GetData(selectedVarColIndex, detectVarColIndex, grpCol, out xValues, out dValues, out colNames, out groupNames, true);

            //Print Body
            for(int i=0; i<xValues.Length; i++)
            { 
                double[] xValue = (double[])xValues[i];
                double[] dValue = (double[])dValues[i];
                dataTitle = colNames[i] + (grpCol == -1 ? "" : " (") + groupNames[i] + (grpCol == -1 ? "" : ")");

                // One body block per series, each with its own detect array.
                statsLibOutputF.menuUCL_WND_Gamma_Body(xValue, dValue, dataTitle, output, varValTable);
            }

            //Show
            ((Form)conoutput).Show();
            LogMessage.LogInformation("Generated results!");
        }
        #endregion

        #region UCL 95% For Data Sets With Non-Detect Observations
        /// <summary>
        /// Generates UCL For Data Sets With Non-Detect Observations
        /// (Lognormal)
        /// </summary>
        private void menuUCL_WND_Lognormal_Click(object sender, EventArgs e) {
            // The same guard order: an empty worksheet is reported before a missing detect column.
            if (dal.isWorksheetEmpty(true)) {
                LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }else if(!dal.hasDetData(true)){
                LogMessage.LogWarning("Worksheet does not have a valid ND column with data. For example: If variable = 'X', ND column could be 'D_X' or 'd_X'.");
                return;
            }

            // The detects form runs with the Lognormal non-detect GUITYPE.
            ISelectedData selection = GetUserVariablesSelection(Worksheet.SELECTION_FORM.VAR_SELECT_DETECTS_FORM, GUITYPE.UCL_WND_Lognormal);
            if(selection == null){
                return;
            }

            //Create window
            Output conoutput = (Output)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "LOGwND_UCL");
            IOutputFormatter output = conoutput;

            //Print Header
            String dataFile = wioh.FileName;
            // The header comes from the non-detect Lognormal set of statsLibOutputF methods.
            statsLibOutputF.menuUCL_WND_Lognormal_Header(dataFile, output, varValTable);

            int[] selectedVarColIndex = selection.GetXSelectedColIndices();
            int[] detectVarColIndex = selection.GetDetectColIndices();

            Object[] xValues;
            Object[] dValues;
            String[] colNames;
            String[] groupNames = null;
            String dataTitle = "";
            int grpCol = selection.GetGroupColVar();
            // The detect-aware GetData overload, so both value and detect arrays are filled.
            dal.GetData(selectedVarColIndex, detectVarColIndex, grpCol, out xValues, out dValues, out colNames, out groupNames, true);

            //Print Body
            for(int i=0; i<xValues.Length; i++)
            {
                double[] xValue = (double[])xValues[i];
                double[] dValue = (double[])dValues[i];
                dataTitle = colNames[i] + (grpCol == -1 ? "" : " (") + groupNames[i] + (grpCol == -1 ? "" : ")");

                // Each series is written with its values and detects under the shared header.
                statsLibOutputF.menuUCL_WND_Lognormal_Body(xValue, dValue, dataTitle, output, varValTable);
            }

            //Show
            ((Form)conoutput).Show();
            LogMessage.LogInformation("Generated results!");
        }
        #endregion

        #region UCL 95% For Data Sets With Non-Detect Observations
        /// <summary>
        /// Generates UCL For Data Sets With Non-Detect Observations
        /// (Non-Parametric)
        /// </summary>
        private void menuUCL_WND_Non_Parametric_Click(object sender, EventArgs e) {
            // The guards match the other non-detect handlers.
            if (dal.isWorksheetEmpty(true)) {
                LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }else if(!dal.hasDetData(true)){
                LogMessage.LogWarning("Worksheet does not have a valid ND column with data. For example: If variable = 'X', ND column could be 'D_X' or 'd_X'.");
                return;
            }

            // The GUITYPE here is UCL_WND_NonParametric, while the handler and output method names
            // use Non_Parametric.
            ISelectedData selection = GetUserVariablesSelection(Worksheet.SELECTION_FORM.VAR_SELECT_DETECTS_FORM, GUITYPE.UCL_WND_NonParametric);
            if(selection == null){
                return;
            }

            //Create window
            Output conoutput = (Output)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "NP_wND_UCL");
            IOutputFormatter output = conoutput;

            //Print Header
            String dataFile = wioh.FileName;
            // The header comes from the non-detect non-parametric set of statsLibOutputF methods.
            statsLibOutputF.menuUCL_WND_Non_Parametric_Header(dataFile, output, varValTable);

            int[] selectedVarColIndex = selection.GetXSelectedColIndices();
            int[] detectVarColIndex = selection.GetDetectColIndices();

            Object[] xValues;
            Object[] dValues;
            String[] colNames;
            String[] groupNames = null;
            String dataTitle = "";
            int grpCol = selection.GetGroupColVar();
            // The paired value and detect arrays are aligned by index.
            dal.GetData(selectedVarColIndex, detectVarColIndex, grpCol, out xValues, out dValues, out colNames, out groupNames, true);

            //Print Body
            for(int i=0; i<xValues.Length; i++)
            {
                double[] xValue = (double[])xValues[i];
                double[] dValue = (double[])dValues[i];
                dataTitle = colNames[i] + (grpCol == -1 ? "" : " (") + groupNames[i] + (grpCol == -1 ? "" : ")");

                // One body block per series, in GetData order.
                statsLibOutputF.menuUCL_WND_Non_Parametric_Body(xValue, dValue, dataTitle, output, varValTable);
            }

            //Show
            ((Form)conoutput).Show();
            LogMessage.LogInformation("Generated results!");
        }
        #endregion

        #region UCL 95% For Data Sets With Non-Detect Observations
        /// <summary>
        /// Generates UCL For Data Sets With Non-Detect Observations
        /// (All)
        /// </summary>
        private void menuUCL_WND_All_Click(object sender, EventArgs e) {
            // The last non-detect handler keeps the same two guards.
            if (dal.isWorksheetEmpty(true)) {
                LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }else if(!dal.hasDetData(true)){
                LogMessage.LogWarning("Worksheet does not have a valid ND column with data. For example: If variable = 'X', ND column could be 'D_X' or 'd_X'.");
                return;
            }

            // The selection uses the UCL_WND_All GUITYPE.
            ISelectedData selection = GetUserVariablesSelection(Worksheet.SELECTION_FORM.VAR_SELECT_DETECTS_FORM, GUITYPE.UCL_WND_All);
            if(selection == null){
                return;
            }

            //Create window
            Output conoutput = (Output)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.OUTPUT, "ALLwND_UCL");
            IOutputFormatter output = conoutput;

            //Print Header
            String dataFile = wioh.FileName;
            // The All header for non-detect UCL is written once.
            statsLibOutputF.menuUCL_WND_All_Header(dataFile, output, varValTable);

            int[] selectedVarColIndex = selection.GetXSelectedColIndices();
            int[] detectVarColIndex = selection.GetDetectColIndices();

            Object[] xValues;
            Object[] dValues;
            String[] colNames;
            String[] groupNames = null;
            String dataTitle = "";
            int grpCol = selection.GetGroupColVar();
            // The detect-aware overload again; each series index covers values, detects, a name
            // and a group.
            dal.GetData(selectedVarColIndex, detectVarColIndex, grpCol, out xValues, out dValues, out colNames, out groupNames, true);

            //Print Body
            for(int i=0; i<xValues.Length; i++)
            {
                double[] xValue = (double[])xValues[i];
                double[] dValue = (double[])dValues[i];
                dataTitle = colNames[i] + (grpCol == -1 ? "" : " (") + groupNames[i] + (grpCol == -1 ? "" : ")");

                // Each series is written with its values and detects through the All body method.
                statsLibOutputF.menuUCL_WND_All_Body(xValue, dValue, dataTitle, output, varValTable);
            }

            //Show
            ((Form)conoutput).Show();
            LogMessage.LogInformation("Generated results!");
        }
        #endregion

        #region Histograms
        private void menuHistogram_Click(object sender, EventArgs e) {

            // Chart drawing needs data as well, so the same empty-worksheet guard applies, but no
            // detect column is required.
            if (dal.isWorksheetEmpty(true)) {
                LogMessage.LogWarning("Worksheet is empty. Please add data before executing the statistical methods.");
                return;
            }

            // A histogram uses the plain variable form; a null result ends the handler without
            // drawing anything.
            ISelectedData selectedData = GetUserVariablesSelection(SELECTION_FORM.VAR_SELECT_FORM, GUITYPE.HISTOGRAM);
            if (selectedData == null) {
                return;
            }

            // Both drawing paths sit inside the try, so a LicenseException raised while building a
            // chart goes to Graph.Refused instead of escaping the click handler.
            try
            {
            // This option chooses between one chart holding every selected series and one chart
            // window per series; it is cast to bool, so the table must hold a boolean under this
            // key.
            if ((bool)varValTable[VAR.b_HISTO_GRP_FLAG])
            {
                menuHistogram_Group(selectedData);
            }
            else{
                menuHistogram_Individual(selectedData);
            }
            }
            catch (System.ComponentModel.LicenseException ex)
            {
                // Only LicenseException is handled here; any other exception leaves the handler.
                Graph.Refused(this, ex);
            }
        }

        private void menuHistogram_Group(ISelectedData selectedData) {

            //Start Code//
            bool multipleSeries = false;
            // This flag is read once and passed through to DrawHistogramPlot; nothing else here
            // depends on it.
            bool bandwidthFlag = (bool)varValTable[VAR.b_HISTO_BW_FLAG];

            // The singular prefix is used for one series and the plural one for more.
            String prefixTitle = "Histogram for ";
            String prefixTitleLong = "Histograms for ";
            String title;
            String dataTitle = "";

            Object[] dataSetObj = null;
            double[] dataSetDouble;
            double[] dataSetDouble2;
            String[] dataLegend = null;
            // A fixed window name, since a single chart holds every selected series.
            String graphName = "Histo_Group";

            int[] colIndices = selectedData.GetXSelectedColIndices();
            //Get data From DataStruct
            int grpCol = selectedData.GetGroupColVar();
            String[] colNames = null;
            String[] groupNames = null;
            // The same no-detect GetData overload as the full-data reports, returning one entry
            // per column-and-group series.
            dal.GetData(colIndices, grpCol, out dataSetObj, out colNames, out groupNames, true);

            //Fix O's outside of valid bounds
            Object[] dataArrayFixed = new Object[dataSetObj.Length];
            
            // Each series is passed through ScoutFix and the result is stored at the same index,
            // so dataArrayFixed stays aligned with the legends built below.
            for (int i = 0; i < dataSetObj.Length; i++)
            {
                dataSetDouble = (double[])dataSetObj[i];
                statsLibOutputF.ScoutFix(dataSetDouble, out dataSetDouble2);

                dataArrayFixed[i] = dataSetDouble2;
            }

            //Create Title - Start
            dataLegend = new String[colNames.Length];

            // Builds the legend for each series and joins them into one title; legends A and B
            // give Histograms for A, B, and A alone gives Histogram for A.
            for (int j = 0; j < colNames.Length; j++)
            {
                dataLegend[j] = colNames[j] + (grpCol == -1 ? "" : " (") + groupNames[j] + (grpCol == -1 ? "" : ")");
                // Only the second and later legends set the plural flag and get a comma separator,
                // so the title never starts with a comma.
                if (j > 0) {
                    multipleSeries = true;
                    dataTitle += ", ";
                }
                dataTitle += dataLegend[j];
            }
            if (multipleSeries)
            {
                title = prefixTitleLong + dataTitle;
            }
            else
            {
                title = prefixTitle + dataTitle;
            }

            //Graph
            Graph congraph = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, graphName);
            // GraphF is given its Y series and legend names before drawing; both arrays share
            // indices, so legend j labels series j.
            GraphF graph = new GraphF();
            {
                graph.LoadYValuesArray(dataArrayFixed);
                graph.LoadLegendNames(dataLegend);
                // The joined title grows with every series, so it is shortened before drawing; the
                // per-series path draws its single-legend title unshortened.
                string shortenedTitle = SForm.get_Shortened_Title(title);
                graph.DrawHistogramPlot(congraph.Chart1, shortenedTitle, "Data", "Frequency", bandwidthFlag);
            }

            //Show
            ((Form)congraph).Show();
            // Logged after the window is shown.
            LogMessage.LogInformation("Histogram was generated!");
        }
        private void menuHistogram_Individual(ISelectedData selectedData) {

            // The per-series path reads the same bandwidth flag and passes it to every chart it
            // draws.
            bool bandwidthFlag = (bool)varValTable[VAR.b_HISTO_BW_FLAG];

            Object[] dataSetObj = null;
            double[] dataSetDouble;
            double[] dataSetDouble2;
            String[] dataLegend = null;
            // This starting name is replaced inside the loop, so each window is named after its
            // own series.
            String graphName = "Histo_Group";
            String title = null;

            //Get data From StatsLib
            int[] colIndices = selectedData.GetXSelectedColIndices();
            int grpCol = selectedData.GetGroupColVar();
            String[] colNames = null;
            String[] groupNames = null;
            // Data is read exactly as in the grouped path, so both paths draw the same series.
            dal.GetData(colIndices, grpCol, out dataSetObj, out colNames, out groupNames, true);

            //Fix O's outside of valid bounds
            Object[] dataArrayFixed = new Object[dataSetObj.Length];

            // Each series is passed through ScoutFix, index for index, as in the grouped path.
            for (int i = 0; i < dataSetObj.Length; i++)
            {
                dataSetDouble = (double[])dataSetObj[i];
                statsLibOutputF.ScoutFix(dataSetDouble, out dataSetDouble2);

                dataArrayFixed[i] = dataSetDouble2;
            }

            //Create Title - Start
            dataLegend = new String[colNames.Length];

            // One graph window per series: the legend Arsenic (Site1) gives a window named
            // Histo_Arsenic (Site1) titled Histogram for Arsenic (Site1).
            for (int j = 0; j < colNames.Length; j++)
            {
                dataLegend[j] = colNames[j] + (grpCol == -1 ? "" : " (") + groupNames[j] + (grpCol == -1 ? "" : ")");
                graphName = "Histo_" + dataLegend[j];
                title = "Histogram for " + dataLegend[j];

                //Graph
                Graph congraph = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, graphName);
                GraphF graph = new GraphF();
                {
                    // Each chart receives a one-element array, so GraphF sees a single series with
                    // a single legend.
                    graph.LoadYValuesArray(new Object[] { dataArrayFixed[j] });
                    graph.LoadLegendNames(new String[] { dataLegend[j] });
                    graph.DrawHistogramPlot(congraph.Chart1, title, "Data", "Frequency", bandwidthFlag);
                }
                //Show
                ((Form)congraph).Show();
            }
            // Logged once, after every window has been shown.
            LogMessage.LogInformation("Histogram was generated!");
        }

        /// <summary>
        /// Draws one box-plot chart for every selected series, following the grouped-histogram data
        /// path, plus four optional reference slots read from varValTable.
        /// </summary>
        private void menuBoxPlot_FULL_Group(ISelectedData selectedData) {
            // The box plot has its own bandwidth flag in varValTable, separate from the histogram
            // flag.
            bool bandwidthFlag = (bool)varValTable[VAR.b_GF_BOXPLOT_FULL_BW_FLAG];

            //Start Code//
            bool multipleSeries = false;

            String prefixTitle = "Box Plot for ";
            String prefixTitleLong = "Box Plots for ";
            String dataTitle = "";
            String title;

            Object[] dataSetObj = null;
            String[] dataLegend = null;
            double[] dataSetDouble1;
            double[] dataSetDouble2;

            //Get data From StatsLib
            int[] colIndices = selectedData.GetXSelectedColIndices();
            int grpCol = selectedData.GetGroupColVar();
            String[] colNames = null;
            String[] groupNames = null;
            // The same no-detect GetData overload; each entry is one column or one
            // column-and-group series.
            dal.GetData(colIndices, grpCol, out dataSetObj, out colNames, out groupNames, true);

            //Fix - Start
            Object[] dataArrayFixed = new Object[dataSetObj.Length];

            // Each series is passed through ScoutFix and kept at its original index, aligned with
            // dataLegend.
            for (int i = 0; i < dataSetObj.Length; i++)
            {
                dataSetDouble1 = (double[])dataSetObj[i];
                statsLibOutputF.ScoutFix(dataSetDouble1, out dataSetDouble2);

                dataArrayFixed[i] = dataSetDouble2;
            }

            //Create Title
            dataLegend = new String[colNames.Length];
            // Legends and the joined title are built as in the grouped histogram; two or more
            // series switch the prefix to Box Plots for.
            for (int j = 0; j < colNames.Length; j++)
            {
                dataLegend[j] = colNames[j] + (grpCol == -1 ? "" : " (") + groupNames[j] + (grpCol == -1 ? "" : ")");

                if (j > 0)
                {
                    dataTitle += ", ";
                    multipleSeries = true;
                }
                dataTitle += dataLegend[j];
            }

            if (multipleSeries)
            {
                title = prefixTitleLong + dataTitle;
            }
            else {
                title = prefixTitle + dataTitle;
            }

            //Create Legends 
            String[] legends = new String[4];
            // Four slots share the same index across legends, fractions and check; a slot whose
            // flag is false keeps the defaults 0.0 and null, and all three arrays are still passed
            // to DrawBoxPlot.
            double[] fractions = new double[4];
            bool[] check = new bool[4];

            // Each slot's value is cast to double and its label taken with ToString, so a checked
            // slot needs a double value and a non-null label object in the table.
            check[0] = (bool)varValTable[VAR.b_GF_BOXPLOT_FULL_CheckBox1];
            if (check[0])
            {
                // Read only when the first slot is enabled.
                fractions[0] = (double)varValTable[VAR.d_GF_BOXPLOT_FULL_Value1];
                legends[0] = varValTable[VAR.t_GF_BOXPLOT_FULL_Label1].ToString();
            }
            // Second slot, read the same way under its own keys.
            check[1] = (bool)varValTable[VAR.b_GF_BOXPLOT_FULL_CheckBox2];
            if (check[1])
            {
                fractions[1] = (double)varValTable[VAR.d_GF_BOXPLOT_FULL_Value2];
                legends[1] = varValTable[VAR.t_GF_BOXPLOT_FULL_Label2].ToString();
            }
            // Third slot, read the same way.
            check[2] = (bool)varValTable[VAR.b_GF_BOXPLOT_FULL_CheckBox3];
            if (check[2])
            {
                fractions[2] = (double)varValTable[VAR.d_GF_BOXPLOT_FULL_Value3];
                legends[2] = varValTable[VAR.t_GF_BOXPLOT_FULL_Label3].ToString();
            }
            // Fourth slot, read the same way.
            check[3] = (bool)varValTable[VAR.b_GF_BOXPLOT_FULL_CheckBox4];
            if (check[3])
            {
                fractions[3] = (double)varValTable[VAR.d_GF_BOXPLOT_FULL_Value4];
                legends[3] = varValTable[VAR.t_GF_BOXPLOT_FULL_Label4].ToString();
            }
            //Graph
            Graph congraph = (Graph)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.GRAPH, "Box_Group");
            // The chart is loaded with the fixed series and their legends before DrawBoxPlot is
            // called.
            GraphF graph = new GraphF();
            {
                graph.LoadYValuesArray(dataArrayFixed);
                graph.LoadLegendNames(dataLegend);
                // The title is shortened as in the grouped histogram; the x-axis label is empty
                // and the y-axis label is Observed Data.
                graph.DrawBoxPlot(congraph.Chart1, SForm.get_Shortened_Title(title), "", "Observed Data", bandwidthFlag, check, legends, fractions);
            }

            //Show
            ((Form)congraph).Show();
            // Logged after the box-plot window is shown.
            LogMessage.LogInformation("Box Plot was generated!");
        }
        #endregion  
      
        #endregion
    }
}
