/*
 * Shows an options dialog for the time-series event-and-data trend plot. It reads its settings
 * from the shared VarValTable and writes them back only when OK passes validation. The constructor
 * builds the controls and then loads the stored title, confidence coefficient and three flags. The
 * flag fields mirror the check boxes, and each check-box handler refreshes which controls are
 * enabled through Wax. OK checks the confidence entry only when a Theil-Sen line is wanted on
 * separate graphs, then checks the title, and on success stores everything before closing, while
 * Cancel closes without writing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
//Using System.Windows namespace brings in the Control, DesignMode, Application, REQUIRED to sub-class basic forms.
using System.Windows.Forms;

namespace CyriRel
{
	/// <summary>
	/// Summary description for OptionsTimeSeriesEventAndData.
	/// </summary>
	public class OptionsTimeSeriesEventAndData : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBoxConfLevel;
		private System.Windows.Forms.TextBox textBoxConfLevel;
		private System.Windows.Forms.CheckBox checkBoxTheilSenLine;
		private System.Windows.Forms.CheckBox checkBoxDisplayRegressionLine;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.TextBox textBoxTitleStr;
		private System.Windows.Forms.ErrorProvider errorProvider1;

		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Shared settings table passed in by the caller; it is read in LoadCurrentState and
		/// written only in UpdateUserSelection.
		/// </summary>
		private VarValTable varValTable = null;
		private GUITYPE guiType = GUITYPE.NONE;
		private System.Windows.Forms.ErrorProvider errorProvider2;
		private System.Windows.Forms.Label labelGroupGraphs;
		private System.Windows.Forms.GroupBox groupBoxOne_Graph;
		private System.Windows.Forms.CheckBox checkBoxOne_Graph;
		private System.Windows.Forms.Label labelTheilSenWarning;
		/// <summary>
		/// Working copies of the three check boxes; each CheckedChanged handler keeps its field in
		/// step, and Wax and the OK logic read these fields rather than the controls.
		/// </summary>
		private bool One_Graph = true;
		private bool TS_Line = true;
		private bool OLS_Line = true;
		/// <summary>
		/// Holds the accepted confidence entry; it is set only when the parsed value lies strictly
		/// between 0.5 and 1.0.
		/// </summary>
		private double ConfCoef = 0.0;

		/// <summary>
		/// Constructor...
		/// </summary>
		public OptionsTimeSeriesEventAndData(VarValTable varValTable, GUITYPE guiType)
		{
			InitializeComponent();

			this.varValTable = varValTable;
			this.guiType = guiType;
			// Runs after InitializeComponent because it writes into the controls that method
			// creates.
			LoadCurrentState();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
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
			this.groupBoxConfLevel = new System.Windows.Forms.GroupBox();
			this.textBoxConfLevel = new System.Windows.Forms.TextBox();
			this.checkBoxTheilSenLine = new System.Windows.Forms.CheckBox();
			this.checkBoxDisplayRegressionLine = new System.Windows.Forms.CheckBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.labelTitle = new System.Windows.Forms.Label();
			this.textBoxTitleStr = new System.Windows.Forms.TextBox();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
			this.errorProvider2 = new System.Windows.Forms.ErrorProvider();
			this.groupBoxOne_Graph = new System.Windows.Forms.GroupBox();
			this.labelGroupGraphs = new System.Windows.Forms.Label();
			this.checkBoxOne_Graph = new System.Windows.Forms.CheckBox();
			this.labelTheilSenWarning = new System.Windows.Forms.Label();
			this.groupBoxConfLevel.SuspendLayout();
			this.groupBoxOne_Graph.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxConfLevel
			// 
			this.groupBoxConfLevel.Controls.Add(this.textBoxConfLevel);
			this.groupBoxConfLevel.Location = new System.Drawing.Point(216, 16);
			this.groupBoxConfLevel.Name = "groupBoxConfLevel";
			this.groupBoxConfLevel.Size = new System.Drawing.Size(136, 56);
			this.groupBoxConfLevel.TabIndex = 49;
			this.groupBoxConfLevel.TabStop = false;
			this.groupBoxConfLevel.Text = "Confidence Coefficient";
			// 
			// textBoxConfLevel
			// 
			this.textBoxConfLevel.Location = new System.Drawing.Point(32, 24);
			this.textBoxConfLevel.Name = "textBoxConfLevel";
			this.textBoxConfLevel.Size = new System.Drawing.Size(72, 20);
			this.textBoxConfLevel.TabIndex = 8;
			this.textBoxConfLevel.Text = "";
			this.textBoxConfLevel.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// checkBoxTheilSenLine
			// 
			this.checkBoxTheilSenLine.Location = new System.Drawing.Point(16, 44);
			this.checkBoxTheilSenLine.Name = "checkBoxTheilSenLine";
			this.checkBoxTheilSenLine.Size = new System.Drawing.Size(176, 24);
			this.checkBoxTheilSenLine.TabIndex = 48;
			this.checkBoxTheilSenLine.Text = "DisplayTheil-Sen Trend Line";
			this.checkBoxTheilSenLine.CheckedChanged += new System.EventHandler(this.checkBoxTheilSenLine_CheckedChanged);
			// 
			// checkBoxDisplayRegressionLine
			// 
			this.checkBoxDisplayRegressionLine.Location = new System.Drawing.Point(16, 16);
			this.checkBoxDisplayRegressionLine.Name = "checkBoxDisplayRegressionLine";
			this.checkBoxDisplayRegressionLine.Size = new System.Drawing.Size(176, 24);
			this.checkBoxDisplayRegressionLine.TabIndex = 47;
			this.checkBoxDisplayRegressionLine.Text = "Display OLS Regression Line";
			this.checkBoxDisplayRegressionLine.CheckedChanged += new System.EventHandler(this.checkBoxDisplayRegressionLine_CheckedChanged);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(272, 168);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 46;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(176, 168);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 45;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// labelTitle
			// 
			this.labelTitle.Location = new System.Drawing.Point(176, 112);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(144, 23);
			this.labelTitle.TabIndex = 44;
			this.labelTitle.Text = "Title for Graph:";
			this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// textBoxTitleStr
			// 
			this.textBoxTitleStr.Location = new System.Drawing.Point(152, 136);
			this.textBoxTitleStr.Name = "textBoxTitleStr";
			this.textBoxTitleStr.Size = new System.Drawing.Size(208, 20);
			this.textBoxTitleStr.TabIndex = 43;
			this.textBoxTitleStr.Text = "";
			this.textBoxTitleStr.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// errorProvider2
			// 
			this.errorProvider2.ContainerControl = this;
			// 
			// groupBoxOne_Graph
			// 
			this.groupBoxOne_Graph.Controls.Add(this.labelGroupGraphs);
			this.groupBoxOne_Graph.Controls.Add(this.checkBoxOne_Graph);
			this.groupBoxOne_Graph.Location = new System.Drawing.Point(16, 96);
			this.groupBoxOne_Graph.Name = "groupBoxOne_Graph";
			this.groupBoxOne_Graph.Size = new System.Drawing.Size(128, 100);
			this.groupBoxOne_Graph.TabIndex = 51;
			this.groupBoxOne_Graph.TabStop = false;
			this.groupBoxOne_Graph.Text = "Plot Groups Together";
			// 
			// labelGroupGraphs
			// 
			this.labelGroupGraphs.Location = new System.Drawing.Point(24, 40);
			this.labelGroupGraphs.Name = "labelGroupGraphs";
			this.labelGroupGraphs.Size = new System.Drawing.Size(81, 48);
			this.labelGroupGraphs.TabIndex = 52;
			this.labelGroupGraphs.Text = "Must Select a Group Column All Groups Same Size";
			this.labelGroupGraphs.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// checkBoxOne_Graph
			// 
			this.checkBoxOne_Graph.Location = new System.Drawing.Point(16, 16);
			this.checkBoxOne_Graph.Name = "checkBoxOne_Graph";
			this.checkBoxOne_Graph.Size = new System.Drawing.Size(96, 24);
			this.checkBoxOne_Graph.TabIndex = 51;
			this.checkBoxOne_Graph.Text = "Group Graphs ";
			this.checkBoxOne_Graph.CheckedChanged += new System.EventHandler(this.checkBoxOne_Graph_CheckedChanged);
			// 
			// labelTheilSenWarning
			// 
			this.labelTheilSenWarning.Location = new System.Drawing.Point(16, 72);
			this.labelTheilSenWarning.Name = "labelTheilSenWarning";
			this.labelTheilSenWarning.Size = new System.Drawing.Size(200, 23);
			this.labelTheilSenWarning.TabIndex = 52;
			this.labelTheilSenWarning.Text = "Minimal Theil-Sen Stats Displayed";
			// 
			// OptionsTimeSeriesEventAndData
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(368, 206);
			this.Controls.Add(this.labelTheilSenWarning);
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
			this.Name = "OptionsTimeSeriesEventAndData";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "OptionsTimeSeriesEventAndData";
			this.groupBoxConfLevel.ResumeLayout(false);
			this.groupBoxOne_Graph.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// PRIVATE METHODS....
		/// </summary>
		private void LoadCurrentState()
		{
			// The fields are filled before any check box is set, because setting Checked raises
			// CheckedChanged, whose handlers call Wax and must see the loaded flags rather than
			// the defaults. The casts expect boxed bool values in the table.
			One_Graph = (bool)varValTable[VAR.b_TREND_TESTS_TIME_SERIES_EVENT_DATA_ONE_GRAPH];
			TS_Line = (bool)varValTable[VAR.b_TREND_TESTS_TIME_SERIES_EVENT_DATA_TS_LINE];
			OLS_Line = (bool)varValTable[VAR.b_TREND_TESTS_TIME_SERIES_EVENT_DATA_OLS_LINE];
			// Formatted with the invariant culture, so the OK handler's invariant parse reads the
			// same text back; for example 0.95 becomes "0.95".
			textBoxConfLevel.Text = Convert.ToString(varValTable[VAR.d_TREND_TESTS_TIME_SERIES_EVENT_DATA_CONFCOEF], System.Globalization.CultureInfo.InvariantCulture);
			textBoxTitleStr.Text = varValTable[VAR.s_TREND_TESTS_TIME_SERIES_EVENT_DATA_TITLE_STRING].ToString();

			checkBoxOne_Graph.Checked = One_Graph;
			checkBoxDisplayRegressionLine.Checked = OLS_Line;
			checkBoxTheilSenLine.Checked = TS_Line;
			// Setting Checked to the value it already has raises no event, so this call makes the
			// enabled state match the loaded flags even when no handler ran.
			Wax();
		}

		/// <summary>
		/// The confidence box is enabled only when the Theil-Sen line is on and groups are not
		/// plotted together; plotting together disables it and shows the warning label. For
		/// example, TS_Line true with One_Graph true leaves the box disabled and the warning
		/// visible.
		/// </summary>
		private void Wax()
		{
			groupBoxConfLevel.Enabled = false;
			labelTheilSenWarning.Visible= false;
			if(TS_Line)
				groupBoxConfLevel.Enabled = true;
			if(One_Graph)
			{
				groupBoxConfLevel.Enabled = false;
				labelTheilSenWarning.Visible = true;
			}
		}
		private void checkBoxDisplayRegressionLine_CheckedChanged(object sender, System.EventArgs e)
		{
			OLS_Line = checkBoxDisplayRegressionLine.Checked;
		}

		private void checkBoxTheilSenLine_CheckedChanged(object sender, System.EventArgs e)
		{
			TS_Line = checkBoxTheilSenLine.Checked;
			Wax();
		}

		private void checkBoxOne_Graph_CheckedChanged(object sender, System.EventArgs e)
		{
			One_Graph = checkBoxOne_Graph.Checked;
			Wax();
		}
	
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
	
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			bool error = false;

			//====================================================
			// Validate Confidence INTERVAL
			//====================================================
			errorProvider1.SetError(textBoxConfLevel, "");
			// Uses the same condition as Wax and UpdateUserSelection, so the entry is checked only
			// while its box is enabled. Otherwise the box is reset to 0.95 to match the value
			// stored on save.
			if(TS_Line && !One_Graph) //if check fails, set ConfCoef default
			{
				if( textBoxConfLevel.Text == "" )
				{
					errorProvider1.SetError( textBoxConfLevel, "Enter a confidence level");
					error = true;
				}
				else
				{
					errorProvider1.SetError( textBoxConfLevel, "");
				}

				string s = textBoxConfLevel.Text;
				double value;
				// The accepted range is open at both ends: 0.5 and 1.0 are rejected and 0.9 is
				// kept. An empty entry also fails this parse, so its message is replaced by the
				// parse message.
				if( Double.TryParse( textBoxConfLevel.Text, System.Globalization.NumberStyles.Float,
					System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out value ) ) 
				{
					if( value <= 0.5 )
					{
						errorProvider1.SetError( textBoxConfLevel, "Confidence level must be greater than 0.50");
						error = true;
					}
					else if( value >= 1.0 )
					{
						errorProvider1.SetError( textBoxConfLevel, "Confidence level must be less than 1.00");
						error = true;
					}
					else
					{
						ConfCoef = value;
					}
				}
				else
				{
					errorProvider1.SetError( textBoxConfLevel, "Unable to parse entry as a double value");
					error = true;
				}
			}
			else
			{
				this.textBoxConfLevel.Text = "0.95";
			}

			//====================================================
			// Validate TITLE STRING
			//====================================================
			if( textBoxTitleStr.Text == "" )
			{
				errorProvider2.SetError( textBoxTitleStr, "Enter a title for your graph");
				error = true;
			}
			else
			{
				errorProvider2.SetError( textBoxTitleStr, "");
			}

			// Any failure leaves the dialog open with the error icons showing, and nothing is
			// written to the table.
			if( !error )
			{
				UpdateUserSelection();
				this.Close();
			}


		}

		private void UpdateUserSelection()
		{
			varValTable[VAR.s_TREND_TESTS_TIME_SERIES_EVENT_DATA_TITLE_STRING] = textBoxTitleStr.Text;
			varValTable[VAR.b_TREND_TESTS_TIME_SERIES_EVENT_DATA_ONE_GRAPH] = One_Graph;
			varValTable[VAR.b_TREND_TESTS_TIME_SERIES_EVENT_DATA_TS_LINE] =	TS_Line;
			varValTable[VAR.b_TREND_TESTS_TIME_SERIES_EVENT_DATA_OLS_LINE] = OLS_Line;
			// When the box was not checked, ConfCoef may hold an older value, so the default .95
			// is stored instead.
			if(TS_Line && !One_Graph)
			{
				varValTable[VAR.d_TREND_TESTS_TIME_SERIES_EVENT_DATA_CONFCOEF] = ConfCoef;
			}
			else //Rest to default
			{
				varValTable[VAR.d_TREND_TESTS_TIME_SERIES_EVENT_DATA_CONFCOEF] = .95;
			}
		}
	}
}
