/*
 * Lets the user edit four sample-size inputs for one of six hypothesis-test types, chosen by the
 * GUITYPE passed in: Alpha, Beta, Delta, and a standard deviation or proportion. The constructor
 * loads the stored values from the shared VarValTable into private fields and controls, and marks
 * that test as canceled in the table before the user acts. Radio-button handlers overwrite Alpha
 * and Beta as the user clicks. OK parses and range-checks both text boxes, and only when every
 * check passes does it write all four fields back and clear the canceled flag. Cancel, or closing
 * the window any other way, leaves the stored values untouched and the flag set.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;

namespace CyriRel
{
	/// <summary>
	/// Summary description for OptionsSampleSizeHT.
	/// </summary>
	public class OptionsSampleSizeHT : System.Windows.Forms.Form
	{
		/// <summary>
		/// Clicking this button also assigns DialogResult.Cancel to the form, and its Click handler
		/// sets the test's canceled flag before closing.
		/// </summary>
		private System.Windows.Forms.Button		buttonCancel;
		private System.Windows.Forms.Button		buttonOK;
		private System.Windows.Forms.GroupBox	groupBoxStdv;
		private System.Windows.Forms.TextBox	textBoxStdv;
		private System.Windows.Forms.GroupBox	groupBoxDelta;
		private System.Windows.Forms.TextBox	textBoxDelta;
		private System.Windows.Forms.GroupBox	groupBoxAlpha;
		/// <summary>
		/// Eight Alpha and eight Beta choices, each wired to a handler that writes one fixed value.
		/// Placing them in groupBoxAlpha and groupBoxBeta makes each set exclusive only among
		/// itself, so one Alpha and one Beta can be checked together.
		/// </summary>
		private System.Windows.Forms.RadioButton	radioButtonAlpha10;
		private System.Windows.Forms.RadioButton	radioButtonAlpha15;
		private System.Windows.Forms.RadioButton	radioButtonAlpha25;
		private System.Windows.Forms.RadioButton	radioButtonAlpha20;
		private System.Windows.Forms.RadioButton	radioButtonAlpha05;
		private System.Windows.Forms.RadioButton	radioButtonAlpha025;
		private System.Windows.Forms.RadioButton	radioButtonAlpha01;
		private System.Windows.Forms.RadioButton	radioButtonAlpha005;
		private System.Windows.Forms.RadioButton	radioButtonBeta10;
		private System.Windows.Forms.RadioButton	radioButtonBeta15;
		private System.Windows.Forms.RadioButton	radioButtonBeta25;
		private System.Windows.Forms.RadioButton	radioButtonBeta20;
		private System.Windows.Forms.RadioButton	radioButtonBeta05;
		private System.Windows.Forms.RadioButton	radioButtonBeta025;
		private System.Windows.Forms.RadioButton	radioButtonBeta01;
		private System.Windows.Forms.RadioButton	radioButtonBeta005;
		private System.Windows.Forms.GroupBox		groupBoxBeta;
		/// <summary>
		/// errorProvider1 reports only problems with textBoxDelta and errorProvider2 only those
		/// with textBoxStdv, so each box's message can be set or cleared without touching the
		/// other.
		/// </summary>
		private System.Windows.Forms.ErrorProvider	errorProvider1;
		private System.Windows.Forms.ErrorProvider	errorProvider2;
		/// <summary>
		/// Stays blank unless LoadCurrentState fills it for the two rank tests.
		/// </summary>
		private System.Windows.Forms.Label			labelStdv;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Settings table indexed by VAR keys. The dialog reads and writes it through this
		/// reference, so its writes land in the table the caller passed in.
		/// </summary>
		private VarValTable varValTable = null;
		/// <summary>
		/// Selects which test's VAR keys, captions and validation rules apply. A value that matches
		/// no case, such as the default NONE, makes LoadCurrentState and UpdateUserSelections do
		/// nothing.
		/// </summary>
		private GUITYPE     guiType     = GUITYPE.NONE;
		/// <summary>
		/// Working copies edited by the dialog and written to the table only by
		/// UpdateUserSelections. For the proportion test, Stdv holds the desirable proportion P0
		/// rather than a standard deviation.
		/// </summary>
		private double      Alpha = 0.0;
		private double      Beta  = 0.0;
		private double      Delta = 0.0;
		private double      Stdv  = 0.0;

		public OptionsSampleSizeHT(VarValTable varValTable, GUITYPE guiType)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.varValTable = varValTable;
			this.guiType     = guiType;
            // Runs after InitializeComponent and after both fields are set, because it branches on
            // guiType, reads through varValTable and writes to controls that must already exist.
            this.LoadCurrentState();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is false when called from a finalizer, where other managed objects must
			// not be touched, so components is released only on an explicit Dispose.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.groupBoxStdv = new System.Windows.Forms.GroupBox();
			this.textBoxStdv = new System.Windows.Forms.TextBox();
			this.groupBoxDelta = new System.Windows.Forms.GroupBox();
			this.textBoxDelta = new System.Windows.Forms.TextBox();
			this.groupBoxAlpha = new System.Windows.Forms.GroupBox();
			this.radioButtonAlpha10 = new System.Windows.Forms.RadioButton();
			this.radioButtonAlpha15 = new System.Windows.Forms.RadioButton();
			this.radioButtonAlpha25 = new System.Windows.Forms.RadioButton();
			this.radioButtonAlpha20 = new System.Windows.Forms.RadioButton();
			this.radioButtonAlpha05 = new System.Windows.Forms.RadioButton();
			this.radioButtonAlpha025 = new System.Windows.Forms.RadioButton();
			this.radioButtonAlpha01 = new System.Windows.Forms.RadioButton();
			this.radioButtonAlpha005 = new System.Windows.Forms.RadioButton();
			this.radioButtonBeta10 = new System.Windows.Forms.RadioButton();
			this.radioButtonBeta15 = new System.Windows.Forms.RadioButton();
			this.radioButtonBeta25 = new System.Windows.Forms.RadioButton();
			this.radioButtonBeta20 = new System.Windows.Forms.RadioButton();
			this.radioButtonBeta05 = new System.Windows.Forms.RadioButton();
			this.radioButtonBeta025 = new System.Windows.Forms.RadioButton();
			this.radioButtonBeta01 = new System.Windows.Forms.RadioButton();
			this.radioButtonBeta005 = new System.Windows.Forms.RadioButton();
			this.groupBoxBeta = new System.Windows.Forms.GroupBox();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
			this.errorProvider2 = new System.Windows.Forms.ErrorProvider();
			this.labelStdv = new System.Windows.Forms.Label();
			this.groupBoxStdv.SuspendLayout();
			this.groupBoxDelta.SuspendLayout();
			this.groupBoxAlpha.SuspendLayout();
			this.groupBoxBeta.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(512, 208);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(64, 23);
			this.buttonCancel.TabIndex = 70;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(400, 208);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(64, 23);
			this.buttonOK.TabIndex = 69;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// groupBoxStdv
			// 
			this.groupBoxStdv.Controls.Add(this.labelStdv);
			this.groupBoxStdv.Controls.Add(this.textBoxStdv);
			this.groupBoxStdv.Location = new System.Drawing.Point(400, 104);
			this.groupBoxStdv.Name = "groupBoxStdv";
            this.groupBoxStdv.Size = new System.Drawing.Size(176, 88);
			this.groupBoxStdv.TabIndex = 67;
			this.groupBoxStdv.TabStop = false;
            this.groupBoxStdv.Text = "Estimate of Standard Deviation";
			// 
			// textBoxStdv
			// 
			this.textBoxStdv.Location = new System.Drawing.Point(38, 26);
			this.textBoxStdv.Name = "textBoxStdv";
			this.textBoxStdv.TabIndex = 0;
			this.textBoxStdv.Text = "";
			this.textBoxStdv.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// groupBoxDelta
			// 
			this.groupBoxDelta.Controls.Add(this.textBoxDelta);
			this.groupBoxDelta.Location = new System.Drawing.Point(400, 8);
			this.groupBoxDelta.Name = "groupBoxDelta";
            this.groupBoxDelta.Size = new System.Drawing.Size(176, 88);
			this.groupBoxDelta.TabIndex = 66;
			this.groupBoxDelta.TabStop = false;
            this.groupBoxDelta.Text = "Width of Gray Region [Delta]";
			// 
			// textBoxDelta
			// 
			this.textBoxDelta.Location = new System.Drawing.Point(38, 24);
			this.textBoxDelta.Name = "textBoxDelta";
			this.textBoxDelta.TabIndex = 0;
			this.textBoxDelta.Text = "";
			this.textBoxDelta.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// groupBoxAlpha
			// 
			this.groupBoxAlpha.Controls.Add(this.radioButtonAlpha10);
			this.groupBoxAlpha.Controls.Add(this.radioButtonAlpha15);
			this.groupBoxAlpha.Controls.Add(this.radioButtonAlpha25);
			this.groupBoxAlpha.Controls.Add(this.radioButtonAlpha20);
			this.groupBoxAlpha.Controls.Add(this.radioButtonAlpha05);
			this.groupBoxAlpha.Controls.Add(this.radioButtonAlpha025);
			this.groupBoxAlpha.Controls.Add(this.radioButtonAlpha01);
			this.groupBoxAlpha.Controls.Add(this.radioButtonAlpha005);
			this.groupBoxAlpha.Location = new System.Drawing.Point(16, 8);
			this.groupBoxAlpha.Name = "groupBoxAlpha";
			this.groupBoxAlpha.Size = new System.Drawing.Size(176, 224);
			this.groupBoxAlpha.TabIndex = 65;
			this.groupBoxAlpha.TabStop = false;
            this.groupBoxAlpha.Text = "False Rejection Rate [Alpha]";
			// 
			// radioButtonAlpha10
			// 
			this.radioButtonAlpha10.Location = new System.Drawing.Point(36, 120);
			this.radioButtonAlpha10.Name = "radioButtonAlpha10";
			this.radioButtonAlpha10.TabIndex = 7;
			this.radioButtonAlpha10.Text = "0.100  [10.  %]";
			this.radioButtonAlpha10.CheckedChanged += new System.EventHandler(this.radioButtonAlpha10_CheckedChanged);
			// 
			// radioButtonAlpha15
			// 
			this.radioButtonAlpha15.Location = new System.Drawing.Point(36, 144);
			this.radioButtonAlpha15.Name = "radioButtonAlpha15";
			this.radioButtonAlpha15.TabIndex = 6;
			this.radioButtonAlpha15.Text = "0.150  [15.  %]";
			this.radioButtonAlpha15.CheckedChanged += new System.EventHandler(this.radioButtonAlpha15_CheckedChanged);
			// 
			// radioButtonAlpha25
			// 
			this.radioButtonAlpha25.Location = new System.Drawing.Point(36, 192);
			this.radioButtonAlpha25.Name = "radioButtonAlpha25";
			this.radioButtonAlpha25.TabIndex = 5;
			this.radioButtonAlpha25.Text = "0.250  [25.  %]";
			this.radioButtonAlpha25.CheckedChanged += new System.EventHandler(this.radioButtonAlpha25_CheckedChanged);
			// 
			// radioButtonAlpha20
			// 
			this.radioButtonAlpha20.Location = new System.Drawing.Point(36, 168);
			this.radioButtonAlpha20.Name = "radioButtonAlpha20";
			this.radioButtonAlpha20.TabIndex = 4;
			this.radioButtonAlpha20.Text = "0.200  [20  %]";
			this.radioButtonAlpha20.CheckedChanged += new System.EventHandler(this.radioButtonAlpha20_CheckedChanged);
			// 
			// radioButtonAlpha05
			// 
			this.radioButtonAlpha05.Location = new System.Drawing.Point(36, 96);
			this.radioButtonAlpha05.Name = "radioButtonAlpha05";
			this.radioButtonAlpha05.TabIndex = 3;
			this.radioButtonAlpha05.Text = "0.050  [5.0  %]";
			this.radioButtonAlpha05.CheckedChanged += new System.EventHandler(this.radioButtonAlpha05_CheckedChanged);
			// 
			// radioButtonAlpha025
			// 
			this.radioButtonAlpha025.Location = new System.Drawing.Point(36, 72);
			this.radioButtonAlpha025.Name = "radioButtonAlpha025";
			this.radioButtonAlpha025.TabIndex = 2;
			this.radioButtonAlpha025.Text = "0.025  [2.5 %]";
			this.radioButtonAlpha025.CheckedChanged += new System.EventHandler(this.radioButtonAlpha025_CheckedChanged);
			// 
			// radioButtonAlpha01
			// 
			this.radioButtonAlpha01.Location = new System.Drawing.Point(36, 48);
			this.radioButtonAlpha01.Name = "radioButtonAlpha01";
			this.radioButtonAlpha01.TabIndex = 1;
			this.radioButtonAlpha01.Text = "0.010  (1.0 %)";
			this.radioButtonAlpha01.CheckedChanged += new System.EventHandler(this.radioButtonAlpha01_CheckedChanged);
			// 
			// radioButtonAlpha005
			// 
			this.radioButtonAlpha005.Location = new System.Drawing.Point(36, 24);
			this.radioButtonAlpha005.Name = "radioButtonAlpha005";
			this.radioButtonAlpha005.TabIndex = 0;
			this.radioButtonAlpha005.Text = "0.005  (0.5 %)";
			this.radioButtonAlpha005.CheckedChanged += new System.EventHandler(this.radioButtonAlpha005_CheckedChanged);
			// 
			// radioButtonBeta10
			// 
			this.radioButtonBeta10.Location = new System.Drawing.Point(36, 120);
			this.radioButtonBeta10.Name = "radioButtonBeta10";
			this.radioButtonBeta10.TabIndex = 7;
			this.radioButtonBeta10.Text = "0.100  [10.  %]";
			this.radioButtonBeta10.CheckedChanged += new System.EventHandler(this.radioButtonBeta10_CheckedChanged);
			// 
			// radioButtonBeta15
			// 
			this.radioButtonBeta15.Location = new System.Drawing.Point(36, 144);
			this.radioButtonBeta15.Name = "radioButtonBeta15";
			this.radioButtonBeta15.TabIndex = 6;
			this.radioButtonBeta15.Text = "0.150  [15.  %]";
			this.radioButtonBeta15.CheckedChanged += new System.EventHandler(this.radioButtonBeta15_CheckedChanged);
			// 
			// radioButtonBeta25
			// 
			this.radioButtonBeta25.Location = new System.Drawing.Point(36, 192);
			this.radioButtonBeta25.Name = "radioButtonBeta25";
			this.radioButtonBeta25.TabIndex = 5;
			this.radioButtonBeta25.Text = "0.250  [25.  %]";
			this.radioButtonBeta25.CheckedChanged += new System.EventHandler(this.radioButtonBeta25_CheckedChanged);
			// 
			// radioButtonBeta20
			// 
			this.radioButtonBeta20.Location = new System.Drawing.Point(36, 168);
			this.radioButtonBeta20.Name = "radioButtonBeta20";
			this.radioButtonBeta20.TabIndex = 4;
			this.radioButtonBeta20.Text = "0.200  [20  %]";
			this.radioButtonBeta20.CheckedChanged += new System.EventHandler(this.radioButtonBeta20_CheckedChanged);
			// 
			// radioButtonBeta05
			// 
			this.radioButtonBeta05.Location = new System.Drawing.Point(36, 96);
			this.radioButtonBeta05.Name = "radioButtonBeta05";
			this.radioButtonBeta05.TabIndex = 3;
			this.radioButtonBeta05.Text = "0.050  [5.0  %]";
			this.radioButtonBeta05.CheckedChanged += new System.EventHandler(this.radioButtonBeta05_CheckedChanged);
			// 
			// radioButtonBeta025
			// 
			this.radioButtonBeta025.Location = new System.Drawing.Point(36, 72);
			this.radioButtonBeta025.Name = "radioButtonBeta025";
			this.radioButtonBeta025.TabIndex = 2;
			this.radioButtonBeta025.Text = "0.025  [2.5 %]";
			this.radioButtonBeta025.CheckedChanged += new System.EventHandler(this.radioButtonBeta025_CheckedChanged);
			// 
			// radioButtonBeta01
			// 
			this.radioButtonBeta01.Location = new System.Drawing.Point(36, 48);
			this.radioButtonBeta01.Name = "radioButtonBeta01";
			this.radioButtonBeta01.TabIndex = 1;
			this.radioButtonBeta01.Text = "0.010  (1.0 %)";
			this.radioButtonBeta01.CheckedChanged += new System.EventHandler(this.radioButtonBeta01_CheckedChanged);
			// 
			// radioButtonBeta005
			// 
			this.radioButtonBeta005.Location = new System.Drawing.Point(36, 24);
			this.radioButtonBeta005.Name = "radioButtonBeta005";
			this.radioButtonBeta005.TabIndex = 0;
			this.radioButtonBeta005.Text = "0.005  (0.5 %)";
			this.radioButtonBeta005.CheckedChanged += new System.EventHandler(this.radioButtonBeta005_CheckedChanged);
			// 
			// groupBoxBeta
			// 
			this.groupBoxBeta.Controls.Add(this.radioButtonBeta10);
			this.groupBoxBeta.Controls.Add(this.radioButtonBeta15);
			this.groupBoxBeta.Controls.Add(this.radioButtonBeta25);
			this.groupBoxBeta.Controls.Add(this.radioButtonBeta20);
			this.groupBoxBeta.Controls.Add(this.radioButtonBeta05);
			this.groupBoxBeta.Controls.Add(this.radioButtonBeta025);
			this.groupBoxBeta.Controls.Add(this.radioButtonBeta01);
			this.groupBoxBeta.Controls.Add(this.radioButtonBeta005);
			this.groupBoxBeta.Location = new System.Drawing.Point(208, 8);
			this.groupBoxBeta.Name = "groupBoxBeta";
			this.groupBoxBeta.Size = new System.Drawing.Size(176, 224);
			this.groupBoxBeta.TabIndex = 68;
			this.groupBoxBeta.TabStop = false;
            this.groupBoxBeta.Text = "False Acceptance Rate [Beta]";
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// errorProvider2
			// 
			this.errorProvider2.ContainerControl = this;
			// 
			// labelStdv
			// 
			this.labelStdv.Location = new System.Drawing.Point(8, 56);
			this.labelStdv.Name = "labelStdv";
			this.labelStdv.Size = new System.Drawing.Size(160, 23);
			this.labelStdv.TabIndex = 1;
			this.labelStdv.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// OptionsSampleSizeHT
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(592, 246);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.groupBoxBeta);
			this.Controls.Add(this.groupBoxStdv);
			this.Controls.Add(this.groupBoxDelta);
			this.Controls.Add(this.groupBoxAlpha);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OptionsSampleSizeHT";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "OptionsSampleSizeHT";
			this.groupBoxStdv.ResumeLayout(false);
			this.groupBoxDelta.ResumeLayout(false);
			this.groupBoxAlpha.ResumeLayout(false);
			this.groupBoxBeta.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region METHODS
		/// <summary>
		/// Copies the current test's four stored values into the fields, then shows them in the
		/// controls. Alpha and Beta are matched by exact double equality against the eight button
		/// values. A stored value that is not exactly one of them leaves no button checked, and the
		/// field keeps that value, so OK writes it back unchanged. Checking a button raises its
		/// CheckedChanged handler, which reassigns the same value.
		/// </summary>
		private void LoadCurrentState()
		{
			// A guiType with no case here, including SAMPLE_SIZES_ESTIMATE_MEAN, leaves every
			// field at 0.0, no radio button checked and both boxes showing 0.
			switch(this.guiType)
			{
				case GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_T_TEST:
					this.Alpha = (double)varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_T_TEST_ALPHA];
					this.Beta  = (double)varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_T_TEST_BETA];
					this.Delta = (double)varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_T_TEST_DELTA];
					this.Stdv  = (double)varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_T_TEST_STDV];
					// The flag is set true before the user does anything, so closing the window
					// without a successful OK is reported as canceled. Only UpdateUserSelections
					// sets it back to false.
					this.varValTable[VAR.b_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_T_TEST_CANCELED] = true;
					this.Text = "Single Sample t Test Sample Size Options";
				break;
				case GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_PROPORTION:
					this.Alpha = (double)varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_PROPORTION_ALPHA];
					this.Beta  = (double)varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_PROPORTION_BETA];
					this.Delta = (double)varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_PROPORTION_DELTA];
					// The proportion test keeps P0 in the Stdv field, so the Stdv text box and its
					// handling in buttonOK_Click are reused for it with different captions.
					this.Stdv  = (double)varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_PROPORTION_PROPORTION];
					this.varValTable[VAR.b_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_PROPORTION_CANCELED] = true;
					this.Text = "Single Sample Proportion Test Sample Size Options";
					this.groupBoxDelta.Text = "Width of Gray Region [Delta]";
					this.groupBoxStdv.Text = "Desirable Proportion [P0]";
				break;
				case GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_SIGN_TEST:
					this.Alpha = (double)varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_SIGN_TEST_ALPHA];
					this.Beta  = (double)varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_SIGN_TEST_BETA];
					this.Delta = (double)varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_SIGN_TEST_DELTA];
					this.Stdv  = (double)varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_SIGN_TEST_STDV];
					this.varValTable[VAR.b_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_SIGN_TEST_CANCELED] = true;
					this.Text = "Single Sample Sign Test Sample Size Options";
				break;
				case GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_WSR_TEST:
					this.Alpha = (double)varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_WSR_TEST_ALPHA];
					this.Beta  = (double)varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_WSR_TEST_BETA];
					this.Delta = (double)varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_WSR_TEST_DELTA];
					this.Stdv  = (double)varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_WSR_TEST_STDV];
					this.varValTable[VAR.b_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_WSR_TEST_CANCELED] = true;
					this.Text = "Single Sample Wilcoxon Signed Rank Test Sample Size Options";
					// Only the two rank tests put text in labelStdv, to qualify the standard
					// deviation caption in the group box above it.
					this.labelStdv.Text = "(of the Test Statistic)";
				break;
				case GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_T_TEST:
					this.Alpha = (double)varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_T_TEST_ALPHA];
					this.Beta  = (double)varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_T_TEST_BETA];
					this.Delta = (double)varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_T_TEST_DELTA];
					this.Stdv  = (double)varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_T_TEST_STDV];
					this.varValTable[VAR.b_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_T_TEST_CANCELED] = true;
					this.Text = "Two Sample t Test Sample Size Options";
					this.groupBoxStdv.Text = "Estimate of Pooled SD";
				break;
				case GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_WMW_TEST:
					this.Alpha = (double)varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_WMW_TEST_ALPHA];
					this.Beta  = (double)varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_WMW_TEST_BETA];
					this.Delta = (double)varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_WMW_TEST_DELTA];
					this.Stdv  = (double)varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_WMW_TEST_STDV];
					this.varValTable[VAR.b_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_WMW_TEST_CANCELED] = true;
					this.Text = "Two Sample Wilcoxon Mann-Whitney Test Sample Size Options";
					this.labelStdv.Text = "(of the Test Statistic)";
				break;
			}

			// Alpha RadioButtons
			if(this.Alpha == 0.005)
				this.radioButtonAlpha005.Checked = true;
			else if(this.Alpha == 0.01)
				this.radioButtonAlpha01.Checked = true;
			else if(this.Alpha == 0.025)
				this.radioButtonAlpha025.Checked = true;
			else if(this.Alpha == 0.05)
				this.radioButtonAlpha05.Checked = true;
			else if(this.Alpha == 0.1)
				this.radioButtonAlpha10.Checked = true;
			else if(this.Alpha == 0.15)
				this.radioButtonAlpha15.Checked = true;
			else if(this.Alpha == 0.2)
				this.radioButtonAlpha20.Checked = true;
			else if(this.Alpha == 0.25)
				this.radioButtonAlpha25.Checked = true;

			// Beta RadioButtons
			if(this.Beta == 0.005)
				this.radioButtonBeta005.Checked = true;
			else if(this.Beta == 0.01)
				this.radioButtonBeta01.Checked = true;
			else if(this.Beta == 0.025)
				this.radioButtonBeta025.Checked = true;
			else if(this.Beta == 0.05)
				this.radioButtonBeta05.Checked = true;
			else if(this.Beta == 0.1)
				this.radioButtonBeta10.Checked = true;
			else if(this.Beta == 0.15)
				this.radioButtonBeta15.Checked = true;
			else if(this.Beta == 0.2)
				this.radioButtonBeta20.Checked = true;
			else if(this.Beta == 0.25)
				this.radioButtonBeta25.Checked = true;

			// InvariantCulture formatting matches the InvariantCulture parse in buttonOK_Click. A
			// value such as 0.5 therefore shows as 0.5 and reparses, even where the local decimal
			// separator is a comma.
			this.textBoxDelta.Text = Delta.ToString(CultureInfo.InvariantCulture);
			this.textBoxStdv.Text  = Stdv.ToString(CultureInfo.InvariantCulture);
		}
		#endregion METHODS

		#region EVENT_HANDLERS_AND_RELATED_METHODS
		/// <summary>
		/// CheckedChanged is raised both when this button becomes checked and when it becomes
		/// unchecked. The handler does not read Checked, and simply stores its fixed value.
		/// </summary>
		private void radioButtonAlpha005_CheckedChanged(object sender, System.EventArgs e)
		{
			this.Alpha = 0.005;
		}

		private void radioButtonAlpha01_CheckedChanged(object sender, System.EventArgs e)
		{
			this.Alpha = 0.01;
		}

		private void radioButtonAlpha025_CheckedChanged(object sender, System.EventArgs e)
		{
			this.Alpha = 0.025;
		}

		private void radioButtonAlpha05_CheckedChanged(object sender, System.EventArgs e)
		{
			this.Alpha = 0.05;
		}

		private void radioButtonAlpha10_CheckedChanged(object sender, System.EventArgs e)
		{
			this.Alpha = 0.1;
		}

		private void radioButtonAlpha15_CheckedChanged(object sender, System.EventArgs e)
		{
			this.Alpha = 0.15;
		}

		private void radioButtonAlpha20_CheckedChanged(object sender, System.EventArgs e)
		{
			this.Alpha = 0.2;
		}

		private void radioButtonAlpha25_CheckedChanged(object sender, System.EventArgs e)
		{
			this.Alpha = 0.25;
		}

		/// <summary>
		/// Beta counterparts of the Alpha handlers, with the same behaviour. The Beta buttons share
		/// no container with the Alpha buttons, so clicking one never changes Alpha.
		/// </summary>
		private void radioButtonBeta005_CheckedChanged(object sender, System.EventArgs e)
		{
			this.Beta = 0.005;
		}

		private void radioButtonBeta01_CheckedChanged(object sender, System.EventArgs e)
		{
			this.Beta = 0.01;
		}

		private void radioButtonBeta025_CheckedChanged(object sender, System.EventArgs e)
		{
			this.Beta = 0.025;
		}

		private void radioButtonBeta05_CheckedChanged(object sender, System.EventArgs e)
		{
			this.Beta = 0.05;
		}

		private void radioButtonBeta10_CheckedChanged(object sender, System.EventArgs e)
		{
			this.Beta = 0.1;
		}

		private void radioButtonBeta15_CheckedChanged(object sender, System.EventArgs e)
		{
			this.Beta = 0.15;
		}

		private void radioButtonBeta20_CheckedChanged(object sender, System.EventArgs e)
		{
			this.Beta = 0.2;
		}

		private void radioButtonBeta25_CheckedChanged(object sender, System.EventArgs e)
		{
			this.Beta = 0.25;
		}

		/// <summary>
		/// Sets the current test's canceled flag and closes without writing any values, so changes
		/// made by radio clicks or partial OK attempts are discarded. For the six tests loaded by
		/// LoadCurrentState the flag is already true. The SAMPLE_SIZES_ESTIMATE_MEAN case has no
		/// counterpart in LoadCurrentState or UpdateUserSelections.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			switch(this.guiType)
			{
				case GUITYPE.SAMPLE_SIZES_ESTIMATE_MEAN:
					this.varValTable[VAR.b_SAMPLE_SIZES_ESTIMATE_MEAN_CANCELED] = true;
				break;
				case GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_T_TEST:
					this.varValTable[VAR.b_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_T_TEST_CANCELED] = true;
				break;
				case GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_PROPORTION:
					this.varValTable[VAR.b_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_PROPORTION_CANCELED] = true;
				break;
				case GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_SIGN_TEST:
					this.varValTable[VAR.b_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_SIGN_TEST_CANCELED] = true;
				break;
				case GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_WSR_TEST:
					this.varValTable[VAR.b_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_WSR_TEST_CANCELED] = true;
				break;
				case GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_T_TEST:
					this.varValTable[VAR.b_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_T_TEST_CANCELED] = true;
				break;
				case GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_WMW_TEST:
					this.varValTable[VAR.b_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_WMW_TEST_CANCELED] = true;
				break;
			}

			this.Close();
		}

		/// <summary>
		/// Validates the Delta box and then the Stdv box, checking both even when the first fails
		/// so every error icon shows at once. b_Error_Condition collects the failures. A box that
		/// passes updates its field immediately, but nothing reaches the table unless both pass. A
		/// nonempty box first has its old error cleared, then set again if parsing or the range
		/// check fails.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			bool b_Error_Condition = false;

			// DELTA [Width of the Gray Region]
			double doubleValue;
			// Only the proportion test limits Delta to the open range 0 to 1. For example, 0.05
			// passes, 1 or 1.5 fails with the less-than-1.0 message, and 0 fails with the
			// greater-than-0.0 message.
			if(this.guiType == GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_PROPORTION)
			{
				// An empty box gets its message without a prior clear, because SetError replaces
				// any earlier message on the same control.
				if(this.textBoxDelta.Text == "")
				{
					this.errorProvider1.SetError(this.textBoxDelta, "Enter a Value for the Width of the Gray Region [Delta]");
					b_Error_Condition = true;
				}
				else
				{
					this.errorProvider1.SetError(this.textBoxDelta, "");
					// NumberStyles.Float with InvariantCulture accepts forms such as 0.1, -2, 1e-3
					// and surrounding spaces. It accepts no comma as decimal or group separator,
					// so 0,1 fails here and reports the parse error.
					if(double.TryParse(this.textBoxDelta.Text,
									   NumberStyles.Float,
									   CultureInfo.InvariantCulture.NumberFormat,
									   out doubleValue) == true)
					{
						if(doubleValue <= 0.0)
						{
							this.errorProvider1.SetError(this.textBoxDelta, "Delta must be greater than 0.0");
							b_Error_Condition = true;
						}
						else if(doubleValue >= 1.0)
						{
							this.errorProvider1.SetError(this.textBoxDelta, "Delta must be less than 1.0");
							b_Error_Condition = true;
						}
						else
						{
							this.Delta = doubleValue;
						}
					}
					else
					{
						this.errorProvider1.SetError(this.textBoxDelta, "Unable to parse entry as a double value");
						b_Error_Condition = true;
					}
				}
			}
			else
			{
				// Every other test only requires Delta to be positive, with no upper bound. For
				// example, 25 is accepted.
				if(this.textBoxDelta.Text == "")
				{
					this.errorProvider1.SetError(this.textBoxDelta, "Enter a Value for the Width of the Gray Region [Delta]");
					b_Error_Condition = true;
				}
				else
				{
					this.errorProvider1.SetError(this.textBoxDelta, "");
					if(double.TryParse(this.textBoxDelta.Text,
									   NumberStyles.Float,
									   CultureInfo.InvariantCulture.NumberFormat,
									   out doubleValue) == true)
					{
						if(doubleValue <= 0.0)
						{
							this.errorProvider1.SetError(this.textBoxDelta, "Delta must be greater than 0.0");
							b_Error_Condition = true;
						}
						else
						{
							this.Delta = doubleValue;
						}
					}
					else
					{
						this.errorProvider1.SetError(this.textBoxDelta, "Unable to parse entry as a double value");
						b_Error_Condition = true;
					}
				}
			}

			// The Stdv box has three rule sets. For the proportion test, P0 must lie above 0 and
			// up to 1 inclusive, so 1.0 passes here although Delta 1.0 did not. The two-sample t
			// test and the remaining tests only require a positive value and differ just in their
			// messages.
			if(this.guiType == GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_PROPORTION)
			{
				if(this.textBoxStdv.Text == "")
				{
					this.errorProvider2.SetError(this.textBoxStdv, "Enter a Value for the Proportion/Action Level");
					b_Error_Condition = true;
				}
				else
				{
					this.errorProvider2.SetError(this.textBoxStdv, "");
					if(double.TryParse(this.textBoxStdv.Text,
									   NumberStyles.Float,
									   CultureInfo.InvariantCulture.NumberFormat,
									   out doubleValue) == true)
					{
						if(doubleValue <= 0.0)
						{
							this.errorProvider2.SetError(this.textBoxStdv, "Proportion (P0) must be Positive");
							b_Error_Condition = true;
						}
						else if(doubleValue > 1.0)
						{
							this.errorProvider2.SetError(this.textBoxStdv, "Proportion (P0) must be less than or equal to 1.0");
							b_Error_Condition = true;
						}
						else
						{
							// UpdateUserSelections writes this value to the PROPORTION key, not a
							// STDV key.
							this.Stdv = doubleValue;
						}
					}
					else
					{
						this.errorProvider2.SetError(this.textBoxStdv, "Unable to parse entry as a double value");
						b_Error_Condition = true;
					}
				}
			}
			else if(this.guiType == GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_T_TEST)
			{
				if(this.textBoxStdv.Text == "")
				{
					this.errorProvider2.SetError(this.textBoxStdv, "Enter a Value for the Estimate of Pooled Standard Deviation");
					b_Error_Condition = true;
				}
				else
				{
					this.errorProvider2.SetError(this.textBoxStdv, "");
					if(double.TryParse(this.textBoxStdv.Text,
									   NumberStyles.Float,
									   CultureInfo.InvariantCulture.NumberFormat,
									   out doubleValue) == true)
					{
						if(doubleValue <= 0.0)
						{
							this.errorProvider2.SetError(this.textBoxStdv, "Estimate of Pooled Standard Deviation must be Positive");
							b_Error_Condition = true;
						}
						else
						{
							this.Stdv = doubleValue;
						}
					}
					else
					{
						this.errorProvider2.SetError(this.textBoxStdv, "Unable to parse entry as a double value");
						b_Error_Condition = true;
					}
				}
			}
			else
			{
				if(this.textBoxStdv.Text == "")
				{
					this.errorProvider2.SetError(this.textBoxStdv, "Enter a Value for the Estimated Standard Deviation");
					b_Error_Condition = true;
				}
				else
				{
					this.errorProvider2.SetError(this.textBoxStdv, "");
					if(double.TryParse(this.textBoxStdv.Text,
									   NumberStyles.Float,
									   CultureInfo.InvariantCulture.NumberFormat,
									   out doubleValue) == true)
					{
						if(doubleValue <= 0.0)
						{
							this.errorProvider2.SetError(this.textBoxStdv, "Estimated Standard Deviation must be Positive");
							b_Error_Condition = true;
						}
						else
						{
							this.Stdv = doubleValue;
						}
					}
					else
					{
						this.errorProvider2.SetError(this.textBoxStdv, "Unable to parse entry as a double value");
						b_Error_Condition = true;
					}
				}
			}

			// Only when both boxes pass are the values saved and the form closed. Otherwise the
			// dialog stays open with its error icons, and any field that did pass already holds
			// its new value.
			if(b_Error_Condition == false)
			{
				this.UpdateUserSelections();
				this.Close();
			}
		}

		/// <summary>
		/// Writes the four fields to the current test's keys and sets its canceled flag false,
		/// undoing the true set in LoadCurrentState. It is called only after buttonOK_Click's
		/// checks pass. A guiType with no case writes nothing.
		/// </summary>
		private void UpdateUserSelections()
		{
			switch(this.guiType)
			{
				case GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_T_TEST:
					this.varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_T_TEST_ALPHA] = Alpha;
					this.varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_T_TEST_BETA]  = Beta;
					this.varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_T_TEST_DELTA] = Delta;
					this.varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_T_TEST_STDV]  = Stdv;
					this.varValTable[VAR.b_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_T_TEST_CANCELED] = false;
				break;
				case GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_PROPORTION:
					this.varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_PROPORTION_ALPHA]     = Alpha;
					this.varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_PROPORTION_BETA]      = Beta;
					this.varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_PROPORTION_DELTA]     = Delta;
					// Stdv carries P0 here, matching the PROPORTION key that LoadCurrentState
					// reads it from.
					this.varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_PROPORTION_PROPORTION] = Stdv;
					this.varValTable[VAR.b_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_PROPORTION_CANCELED]  = false;
				break;
				case GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_SIGN_TEST:
					this.varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_SIGN_TEST_ALPHA] = Alpha;
					this.varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_SIGN_TEST_BETA]  = Beta;
					this.varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_SIGN_TEST_DELTA] = Delta;
					this.varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_SIGN_TEST_STDV]  = Stdv;
					this.varValTable[VAR.b_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_SIGN_TEST_CANCELED] = false;
				break;
				case GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_WSR_TEST:
					this.varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_WSR_TEST_ALPHA] = Alpha;
					this.varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_WSR_TEST_BETA]  = Beta;
					this.varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_WSR_TEST_DELTA] = Delta;
					this.varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_WSR_TEST_STDV]  = Stdv;
					this.varValTable[VAR.b_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_WSR_TEST_CANCELED] = false;
				break;
				case GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_T_TEST:
					this.varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_T_TEST_ALPHA] = Alpha;
					this.varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_T_TEST_BETA]  = Beta;
					this.varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_T_TEST_DELTA] = Delta;
					this.varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_T_TEST_STDV]  = Stdv;
					this.varValTable[VAR.b_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_T_TEST_CANCELED] = false;
				break;
				case GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_WMW_TEST:
					this.varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_WMW_TEST_ALPHA] = Alpha;
					this.varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_WMW_TEST_BETA]  = Beta;
					this.varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_WMW_TEST_DELTA] = Delta;
					this.varValTable[VAR.d_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_WMW_TEST_STDV]  = Stdv;
					this.varValTable[VAR.b_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_WMW_TEST_CANCELED] = false;
				break;
			}
		}
		#endregion EVENT_HANDLERS_AND_RELATED_METHODS
	}
}
