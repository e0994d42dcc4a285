/*
 * A dialog that edits the time-series trend plot settings held in a shared VarValTable. The
 * constructor builds the controls and then LoadCurrentState copies the table entries into private
 * working fields and onto the controls. The check box handlers keep those fields in step with the
 * boxes and call Wax to enable or disable the confidence coefficient input. OK validates every
 * text box, marks each bad one with its own error provider, and only when all pass writes the
 * fields back through UpdateUserSelection and closes. Cancel closes without writing anything.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;

namespace CyriRel {
    public class OptionsTimeSeriesData : System.Windows.Forms.Form {
        private System.Windows.Forms.GroupBox groupBoxOne_Graph;
        private System.Windows.Forms.Label labelGroupGraphs;
        private System.Windows.Forms.CheckBox checkBoxOne_Graph;
        private System.Windows.Forms.GroupBox groupBoxConfLevel;
        private System.Windows.Forms.TextBox textBoxConfLevel;
        private System.Windows.Forms.CheckBox checkBoxTheilSenLine;
        private System.Windows.Forms.CheckBox checkBoxDisplayRegressionLine;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.TextBox textBoxTitleStr;
        private System.Windows.Forms.GroupBox groupBoxStep;
        private System.Windows.Forms.Label labelStep;
        private System.Windows.Forms.TextBox textBoxStep;
        private System.Windows.Forms.GroupBox groupBoxInitialStart;
        private System.Windows.Forms.Label labelStartVal;
        private System.Windows.Forms.TextBox textBoxStart;
        private System.Windows.Forms.GroupBox groupBoxEventName;
        private System.Windows.Forms.TextBox textBoxEventName;
        private System.Windows.Forms.Label labelTheilSenWarning;

        /// <summary>
        /// Each provider is paired with one text box in buttonOK_Click (1 confidence, 2 start, 3
        /// step, 4 event name, 5 title), so each message can be set and cleared without touching
        /// the others.
        /// </summary>
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.ErrorProvider errorProvider2;
        private System.Windows.Forms.ErrorProvider errorProvider3;
        private System.Windows.Forms.ErrorProvider errorProvider4;
        private System.Windows.Forms.ErrorProvider errorProvider5;

        private System.ComponentModel.Container components = null;

        private GUITYPE guiType = GUITYPE.NONE;
        private VarValTable varValTable = null;

        /// <summary>
        /// Working copy of the settings. The table is written only by UpdateUserSelection, so edits
        /// made here are discarded unless OK succeeds.
        /// </summary>
        private bool One_Graph = false;
        private bool TS_Line = false;
        private bool OLS_Line = false;
        private Double StartVal = 0.0;
        private Double StepVal = 0.0;
        private Double ConfCoef = 0.0;
        private string EventName = "";
        private string TitleStr = "";
        /// <summary>
        /// InitializeComponent must run first, because LoadCurrentState sets properties on the
        /// controls it creates. The table must also be stored before LoadCurrentState reads from
        /// it.
        /// </summary>
        public OptionsTimeSeriesData(VarValTable varValTable, GUITYPE guiType) {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            this.varValTable = varValTable;
            this.guiType = guiType;
            LoadCurrentState();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components!=null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.groupBoxOne_Graph = new System.Windows.Forms.GroupBox();
            this.labelGroupGraphs = new System.Windows.Forms.Label();
            this.checkBoxOne_Graph = new System.Windows.Forms.CheckBox();
            this.groupBoxConfLevel = new System.Windows.Forms.GroupBox();
            this.textBoxConfLevel = new System.Windows.Forms.TextBox();
            this.checkBoxTheilSenLine = new System.Windows.Forms.CheckBox();
            this.checkBoxDisplayRegressionLine = new System.Windows.Forms.CheckBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.labelTitle = new System.Windows.Forms.Label();
            this.textBoxTitleStr = new System.Windows.Forms.TextBox();
            this.groupBoxStep = new System.Windows.Forms.GroupBox();
            this.labelStep = new System.Windows.Forms.Label();
            this.textBoxStep = new System.Windows.Forms.TextBox();
            this.groupBoxInitialStart = new System.Windows.Forms.GroupBox();
            this.labelStartVal = new System.Windows.Forms.Label();
            this.textBoxStart = new System.Windows.Forms.TextBox();
            this.groupBoxEventName = new System.Windows.Forms.GroupBox();
            this.textBoxEventName = new System.Windows.Forms.TextBox();
            this.labelTheilSenWarning = new System.Windows.Forms.Label();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
            this.errorProvider2 = new System.Windows.Forms.ErrorProvider();
            this.errorProvider3 = new System.Windows.Forms.ErrorProvider();
            this.errorProvider4 = new System.Windows.Forms.ErrorProvider();
            this.errorProvider5 = new System.Windows.Forms.ErrorProvider();
            this.groupBoxOne_Graph.SuspendLayout();
            this.groupBoxConfLevel.SuspendLayout();
            this.groupBoxStep.SuspendLayout();
            this.groupBoxInitialStart.SuspendLayout();
            this.groupBoxEventName.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxOne_Graph
            // 
            this.groupBoxOne_Graph.Controls.Add(this.labelGroupGraphs);
            this.groupBoxOne_Graph.Controls.Add(this.checkBoxOne_Graph);
            this.groupBoxOne_Graph.Location = new System.Drawing.Point(16, 211);
            this.groupBoxOne_Graph.Name = "groupBoxOne_Graph";
            this.groupBoxOne_Graph.Size = new System.Drawing.Size(128, 100);
            this.groupBoxOne_Graph.TabIndex = 59;
            this.groupBoxOne_Graph.TabStop = false;
            this.groupBoxOne_Graph.Text = "Plot Groups Together";
            // 
            // labelGroupGraphs
            // 
            this.labelGroupGraphs.Location = new System.Drawing.Point(24, 40);
            this.labelGroupGraphs.Name = "labelGroupGraphs";
            this.labelGroupGraphs.Size = new System.Drawing.Size(81, 48);
            this.labelGroupGraphs.TabIndex = 52;
            this.labelGroupGraphs.Text = "Must Select a Group Column"+
" All Groups Same Size";
            this.labelGroupGraphs.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBoxOne_Graph
            // 
            this.checkBoxOne_Graph.Location = new System.Drawing.Point(16, 16);
            this.checkBoxOne_Graph.Name = "checkBoxOne_Graph";
            this.checkBoxOne_Graph.Size = new System.Drawing.Size(96, 24);
            this.checkBoxOne_Graph.TabIndex = 51;
            this.checkBoxOne_Graph.Text = "Group Graphs ";
            this.checkBoxOne_Graph.CheckedChanged +=
new System.EventHandler(this.checkBoxOne_Graph_CheckedChanged);
            // 
            // groupBoxConfLevel
            // 
            this.groupBoxConfLevel.Controls.Add(this.textBoxConfLevel);
            this.groupBoxConfLevel.Location = new System.Drawing.Point(200, 109);
            this.groupBoxConfLevel.Name = "groupBoxConfLevel";
            this.groupBoxConfLevel.Size = new System.Drawing.Size(168, 56);
            this.groupBoxConfLevel.TabIndex = 58;
            this.groupBoxConfLevel.TabStop = false;
            this.groupBoxConfLevel.Text = "Confidence Coefficient";
            // 
            // textBoxConfLevel
            // 
            this.textBoxConfLevel.Location = new System.Drawing.Point(48, 24);
            this.textBoxConfLevel.Name = "textBoxConfLevel";
            this.textBoxConfLevel.Size = new System.Drawing.Size(72, 20);
            this.textBoxConfLevel.TabIndex = 8;
            this.textBoxConfLevel.Text = "";
            this.textBoxConfLevel.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // checkBoxTheilSenLine
            // 
            this.checkBoxTheilSenLine.Location = new System.Drawing.Point(16, 144);
            this.checkBoxTheilSenLine.Name = "checkBoxTheilSenLine";
            this.checkBoxTheilSenLine.Size = new System.Drawing.Size(176, 24);
            this.checkBoxTheilSenLine.TabIndex = 57;
            this.checkBoxTheilSenLine.Text = "DisplayTheil-Sen Trend Line";
            this.checkBoxTheilSenLine.CheckedChanged +=
new System.EventHandler(this.checkBoxTheilSenLine_CheckedChanged);
            // 
            // checkBoxDisplayRegressionLine
            // 
            this.checkBoxDisplayRegressionLine.Location = new System.Drawing.Point(16, 112);
            this.checkBoxDisplayRegressionLine.Name = "checkBoxDisplayRegressionLine";
            this.checkBoxDisplayRegressionLine.Size = new System.Drawing.Size(176, 24);
            this.checkBoxDisplayRegressionLine.TabIndex = 56;
            this.checkBoxDisplayRegressionLine.Text = "Display OLS Regression Line";
checkBoxDisplayRegressionLine.CheckedChanged+=new System.EventHandler(this.checkBoxDisplayRegressionLine_CheckedChanged);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(280, 288);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TabIndex = 55;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler
(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(176, 288);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TabIndex = 54;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // labelTitle
            // 
            this.labelTitle.Location = new System.Drawing.Point(176, 231);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(144, 23);
            this.labelTitle.TabIndex = 53;
            this.labelTitle.Text = "Title for Graph:";
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxTitleStr
            // 
            this.textBoxTitleStr.Location = new System.Drawing.Point(152, 259);
            this.textBoxTitleStr.Name = "textBoxTitleStr";
            this.textBoxTitleStr.Size = new System.Drawing.Size(216, 20);
            this.textBoxTitleStr.TabIndex = 52;
            this.textBoxTitleStr.Text = "";
            this.textBoxTitleStr.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // groupBoxStep
            // 
            this.groupBoxStep.Controls.Add(this.labelStep);
            this.groupBoxStep.Controls.Add(this.textBoxStep);
            this.groupBoxStep.Location = new System.Drawing.Point(200, 16);
            this.groupBoxStep.Name = "groupBoxStep";
            this.groupBoxStep.Size = new System.Drawing.Size(168, 88);
            this.groupBoxStep.TabIndex = 61;
            this.groupBoxStep.TabStop = false;
            this.groupBoxStep.Text = "Event/Index Increments";
            // 
            // labelStep
            // 
            this.labelStep.Location = new System.Drawing.Point(14, 56);
            this.labelStep.Name = "labelStep";
            this.labelStep.Size = new System.Drawing.Size(140, 23);
            this.labelStep.TabIndex = 9;
            this.labelStep.Text = "Greater Than 0";
            this.labelStep.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // textBoxStep
            // 
            this.textBoxStep.Location = new System.Drawing.Point(48, 24);
            this.textBoxStep.Name = "textBoxStep";
            this.textBoxStep.Size = new System.Drawing.Size(72, 20);
            this.textBoxStep.TabIndex = 8;
            this.textBoxStep.Text = "";
            this.textBoxStep.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // groupBoxInitialStart
            // 
            this.groupBoxInitialStart.Controls.Add(this.labelStartVal);
            this.groupBoxInitialStart.Controls.Add(this.textBoxStart);
            this.groupBoxInitialStart.Location = new System.Drawing.Point(16, 16);
            this.groupBoxInitialStart.Name = "groupBoxInitialStart";
            this.groupBoxInitialStart.Size = new System.Drawing.Size(168, 88);
            this.groupBoxInitialStart.TabIndex = 60;
            this.groupBoxInitialStart.TabStop = false;
            this.groupBoxInitialStart.Text = "Select Initial Start Value";
            // 
            // labelStartVal
            // 
            this.labelStartVal.Location = new System.Drawing.Point(10, 56);
            this.labelStartVal.Name = "labelStartVal";
            this.labelStartVal.Size = new System.Drawing.Size(148, 23);
            this.labelStartVal.TabIndex = 9;
            this.labelStartVal.Text = "Event/Index";
            this.labelStartVal.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // textBoxStart
            // 
            this.textBoxStart.Location = new System.Drawing.Point(48, 24);
            this.textBoxStart.Name = "textBoxStart";
            this.textBoxStart.Size = new System.Drawing.Size(72, 20);
            this.textBoxStart.TabIndex = 8;
            this.textBoxStart.Text = "";
            this.textBoxStart.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // groupBoxEventName
            // 
            this.groupBoxEventName.Controls.Add(this.textBoxEventName);
            this.groupBoxEventName.Location = new System.Drawing.Point(200, 170);
            this.groupBoxEventName.Name = "groupBoxEventName";
            this.groupBoxEventName.Size = new System.Drawing.Size(168, 56);
            this.groupBoxEventName.TabIndex = 62;
            this.groupBoxEventName.TabStop = false;
            this.groupBoxEventName.Text = "Event/Index Label";
            // 
            // textBoxEventName
            // 
            this.textBoxEventName.Location = new System.Drawing.Point(48, 24);
            this.textBoxEventName.Name = "textBoxEventName";
            this.textBoxEventName.Size = new System.Drawing.Size(72, 20);
            this.textBoxEventName.TabIndex = 8;
            this.textBoxEventName.Text = "";
            this.textBoxEventName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // labelTheilSenWarning
            // 
            this.labelTheilSenWarning.Location = new System.Drawing.Point(16, 168);
            this.labelTheilSenWarning.Name = "labelTheilSenWarning";
            this.labelTheilSenWarning.Size = new System.Drawing.Size(176, 23);
            this.labelTheilSenWarning.TabIndex = 63;
            this.labelTheilSenWarning.Text = "Minimal Theil-Sen Stats Provided";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // errorProvider2
            // 
            this.errorProvider2.ContainerControl = this;
            // 
            // errorProvider3
            // 
            this.errorProvider3.ContainerControl = this;
            // 
            // errorProvider4
            // 
            this.errorProvider4.ContainerControl = this;
            // 
            // errorProvider5
            // 
            this.errorProvider5.ContainerControl = this;
            // 
            // OptionsTimeSeriesData
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(384, 326);
            this.Controls.Add(this.labelTheilSenWarning);
            this.Controls.Add(this.groupBoxEventName);
            this.Controls.Add(this.groupBoxStep);
            this.Controls.Add(this.groupBoxInitialStart);
            this.Controls.Add(this.groupBoxOne_Graph);
            this.Controls.Add(this.groupBoxConfLevel);
            this.Controls.Add(this.checkBoxTheilSenLine);
            this.Controls.Add(this.checkBoxDisplayRegressionLine);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.textBoxTitleStr);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsTimeSeriesData";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "OptionsTimeSeriesData";
            this.groupBoxOne_Graph.ResumeLayout(false);
            this.groupBoxConfLevel.ResumeLayout(false);
            this.groupBoxStep.ResumeLayout(false);
            this.groupBoxInitialStart.ResumeLayout(false);
            this.groupBoxEventName.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void LoadCurrentState () {
            // All fields are filled before any control is set. Setting Checked raises
            // CheckedChanged, whose handlers call Wax, and Wax reads these fields.
            One_Graph = (bool)varValTable[VAR.b_TREND_TESTS_TIME_SERIES_DATA_ONLY_ONE_GRAPH];
            TS_Line   = (bool)varValTable[VAR.b_TREND_TESTS_TIME_SERIES_DATA_ONLY_TS_LINE];
            OLS_Line  = (bool)varValTable[VAR.b_TREND_TESTS_TIME_SERIES_DATA_ONLY_OLS_LINE];
            StartVal  = (Double)varValTable[VAR.d_TREND_TESTS_TIME_SERIES_DATA_ONLY_START_VALUE];
            StepVal   = (Double)varValTable[VAR.d_TREND_TESTS_TIME_SERIES_DATA_ONLY_STEP_VALUE];
            ConfCoef  =
(Double)varValTable[VAR.d_TREND_TESTS_TIME_SERIES_DATA_ONLY_CONFCOEF];
            EventName =
(string)varValTable[VAR.s_TREND_TESTS_TIME_SERIES_DATA_ONLY_EVENT_NAME];
            TitleStr  =
(string)varValTable[VAR.s_TREND_TESTS_TIME_SERIES_DATA_ONLY_TITLE_STRING];

            checkBoxOne_Graph.Checked           = One_Graph;
            checkBoxTheilSenLine.Checked        = TS_Line;
            checkBoxDisplayRegressionLine.Checked = OLS_Line;
            // Invariant culture makes the text round-trip with the invariant TryParse in
            // buttonOK_Click. For example, 0.95 is shown as "0.95" and never as "0,95" under a
            // comma-decimal culture.
            textBoxConfLevel.Text               = ConfCoef.ToString(CultureInfo.InvariantCulture);
            textBoxEventName.Text               = EventName;
            textBoxStart.Text                   = StartVal.ToString(CultureInfo.InvariantCulture);
            textBoxStep.Text                    = StepVal.ToString(CultureInfo.InvariantCulture);
            textBoxTitleStr.Text                = TitleStr;

            // CheckedChanged fires only when a value actually changes. If both flags load as
            // false, no handler runs, so this call sets the initial enable state explicitly.
            Wax();
        }

        /// <summary>
        /// The confidence box ends up enabled only when TS_Line is true and One_Graph is false. The
        /// warning label shows whenever One_Graph is true. Example: TS_Line true and One_Graph true
        /// disables the box and shows the warning.
        /// </summary>
        private void Wax() {
            groupBoxConfLevel.Enabled = false;
            labelTheilSenWarning.Visible = false;
            if (TS_Line) groupBoxConfLevel.Enabled = true;
            if (One_Graph) {
                groupBoxConfLevel.Enabled = false;
                labelTheilSenWarning.Visible = true;
            }
        }

        private void checkBoxDisplayRegressionLine_CheckedChanged(object sender,
            EventArgs e) {
            // The OLS line does not affect which inputs are enabled, so Wax is not called here.
            OLS_Line = checkBoxDisplayRegressionLine.Checked;
        }

        private void checkBoxTheilSenLine_CheckedChanged(object sender,
            EventArgs e) {
            TS_Line = checkBoxTheilSenLine.Checked;
            Wax();
        }

        private void checkBoxOne_Graph_CheckedChanged(object sender, EventArgs e) {
            One_Graph = checkBoxOne_Graph.Checked;
            Wax();
        }

        /// <summary>
        /// Closes without calling UpdateUserSelection, so check box changes held in the fields
        /// never reach the table.
        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e) {
            this.Close();
        }

        private void buttonOK_Click(object sender, System.EventArgs e) {
            bool IsError = false;

            // Clears any earlier messages first, so a field the user has corrected no longer shows
            // a stale error.
            errorProvider1.SetError(textBoxConfLevel, "");
            errorProvider2.SetError(textBoxStart, "");
            errorProvider3.SetError(textBoxStep, "");
            errorProvider4.SetError(textBoxEventName, "");
            errorProvider5.SetError(textBoxTitleStr, "");

            Double result;

            // The confidence level is checked under the same condition Wax uses to enable its box.
            // When the box is disabled, its text is reset to 0.95 and its value is not validated.
            if (TS_Line && (!One_Graph)) {
                // Empty text also fails the TryParse below. That SetError replaces this message,
                // so the parse message is the one shown.
                if (textBoxConfLevel.Text == "") {
                    errorProvider1.SetError(textBoxConfLevel, "Enter a confidence level");
                    IsError = true;
                }

                if (Double.TryParse(textBoxConfLevel.Text, NumberStyles.Float,
                   CultureInfo.InvariantCulture.NumberFormat, out result)) {
                    // The accepted range is open at both ends: 0.5 and 1.0 are rejected, 0.95 is
                    // accepted.
                    if (result <= 0.5) {
                        errorProvider1.SetError(textBoxConfLevel, "Confidence level must be greater than 0.50");
                        IsError = true;
                    }
                    else if (result >= 1.0) {
                        errorProvider1.SetError(textBoxConfLevel, "Confidence level must be less than 1.00");
                        IsError = true;
                    }
                    else {
                        ConfCoef = result;
                    }
                }
                else {
                    errorProvider1.SetError(textBoxConfLevel, "Unable to parse entry as a double value");
                    IsError = true;
                }
            }
            else {
                textBoxConfLevel.Text = "0.95";
            }

            // Any parseable value is accepted as the start, including zero or a negative number.
            if (textBoxStart.Text == "") {
                errorProvider2.SetError(textBoxStart, "Enter a Start Value for Time/Event");
                IsError = true;
            }
            else if (Double.TryParse(textBoxStart.Text, NumberStyles.Float,
              CultureInfo.InvariantCulture.NumberFormat, out result)) {
                StartVal = result;
            }
            else {
                errorProvider2.SetError(textBoxStart, "Unable to parse entry as a double value");
                IsError = true;
            }

            if (textBoxStep.Text == "") {
                errorProvider3.SetError(textBoxStep, "Enter a Step Increment Value");
                IsError = true;
            }
            else if (Double.TryParse(textBoxStep.Text, NumberStyles.Float,
              CultureInfo.InvariantCulture.NumberFormat, out result)) {
                // The step must be strictly positive: 0 or -1 is rejected, 0.5 is accepted.
                if (result <= 0.0) {
                    errorProvider3.SetError(textBoxStep, "Step Imcrement Value must be positive");
                    IsError = true;
                }
                else {
                    StepVal = result;
                }
            }
            else {
                errorProvider3.SetError(textBoxStep, "Unable to parse entry as a double value");
                IsError = true;
            }

            // Event name and title are only checked for being non-empty, so whitespace alone
            // passes.
            if (textBoxEventName.Text == "") {
                errorProvider4.SetError(textBoxEventName, "Enter a Name for the Time/Event line on the graph");
                IsError = true;
            }
            else {
                EventName = textBoxEventName.Text;
            }

            if (textBoxTitleStr.Text == "") {
                errorProvider5.SetError(textBoxTitleStr, "Enter a Title on the graph");
                IsError = true;
            }
            else {
                TitleStr = textBoxTitleStr.Text;
            }

            // Every field is checked before this point, so all errors are shown at once. On error
            // the dialog stays open and the table is left unchanged, even if some fields were
            // already updated.
            if (!IsError) {
                UpdateUserSelection();
                this.Close();
            }
        }

        /// <summary>
        /// Copies every working field back into the shared table. It is called only after
        /// validation in buttonOK_Click succeeds.
        /// </summary>
        private void UpdateUserSelection() {
            varValTable[VAR.b_TREND_TESTS_TIME_SERIES_DATA_ONLY_ONE_GRAPH] =
                One_Graph;
            varValTable[VAR.b_TREND_TESTS_TIME_SERIES_DATA_ONLY_TS_LINE] = TS_Line;
            varValTable[VAR.b_TREND_TESTS_TIME_SERIES_DATA_ONLY_OLS_LINE] = OLS_Line;
            varValTable[VAR.d_TREND_TESTS_TIME_SERIES_DATA_ONLY_START_VALUE] =
                StartVal;
            varValTable[VAR.d_TREND_TESTS_TIME_SERIES_DATA_ONLY_STEP_VALUE] =
                StepVal;
            // Uses the same condition as the OK check. When the confidence value was not
            // validated, 0.95 is stored in place of the field.
            if (TS_Line && !One_Graph) {
                varValTable[VAR.d_TREND_TESTS_TIME_SERIES_DATA_ONLY_CONFCOEF] = ConfCoef;
            }
            else {
                varValTable[VAR.d_TREND_TESTS_TIME_SERIES_DATA_ONLY_CONFCOEF] = 0.95;
            }
            varValTable[VAR.s_TREND_TESTS_TIME_SERIES_DATA_ONLY_EVENT_NAME] =
                EventName;
            varValTable[VAR.s_TREND_TESTS_TIME_SERIES_DATA_ONLY_TITLE_STRING] =
                TitleStr;
        }

    } // end class
}
