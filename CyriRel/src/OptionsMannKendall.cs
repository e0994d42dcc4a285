/*
 * Shows a settings dialog for a Mann-Kendall trend test. It loads its values from a shared
 * VarValTable, lets the user edit them, and writes them back only when OK passes validation. Three
 * bool fields mirror the checkboxes through their CheckedChanged handlers. Wax hides or shows the
 * title and trend-line controls from Graph_Flag. On OK, the confidence text must parse as an
 * invariant-culture double strictly between 0.5 and 1 and the title must be non-empty;
 * UpdateUserSelection then stores the values and the form closes, while Cancel closes with nothing
 * stored.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using System.Resources;
using ChartFX.WinForms;
namespace CyriRel
{
	/// <summary>
	/// Options dialog for the Mann-Kendall trend test.
	/// </summary>
	public class OptionsMannKendall : Form
	{
		private GroupBox groupBoxConfLevel;
		private TextBox textBoxConfLevel;
		private CheckBox checkBoxDisplayGraphics;
		private TextBox textBoxTitleStr;
		private Button buttonCancel;
		private Button buttonOK;
		private Label labelTitle;
		private ErrorProvider errorProvider1;
		private CheckBox checkBoxDisplayRegressionLine;
		private CheckBox checkBoxTheilSenLine;
		private ErrorProvider errorProvider2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;


		/// <summary>
		/// Shared settings store keyed by VAR: read once in LoadCurrentState and written only by
		/// UpdateUserSelection.
		/// </summary>
		VarValTable varValTable= null;

		GUITYPE guiType = GUITYPE.NONE;

		/// <summary>
		/// These three flags track the checkboxes; their initial values are replaced in
		/// LoadCurrentState before the user sees the form.
		/// </summary>
		bool Graph_Flag = true;
		bool TS_Line = true;
		bool OLS_Line = true;
		/// <summary>
		/// Holds the last confidence value that passed the range check; UpdateUserSelection writes
		/// it to the table.
		/// </summary>
		double ConfCoef = 0;

		public OptionsMannKendall(VarValTable varValTable, 
			
			GUITYPE guiType)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.varValTable = varValTable;
			this.guiType = guiType;
            
			// Runs last because it needs both the controls and the table; a null table throws
			// here.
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
		private void  InitializeComponent()
		{
			this.groupBoxConfLevel = new System.Windows.Forms.GroupBox();
			this.textBoxConfLevel = new System.Windows.Forms.TextBox();
			this.checkBoxDisplayGraphics = new System.Windows.Forms.CheckBox();
			this.labelTitle = new System.Windows.Forms.Label();
			this.textBoxTitleStr = new System.Windows.Forms.TextBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
			this.checkBoxDisplayRegressionLine = new System.Windows.Forms.CheckBox();
			this.checkBoxTheilSenLine = new System.Windows.Forms.CheckBox();
			this.errorProvider2 = new System.Windows.Forms.ErrorProvider();
			this.groupBoxConfLevel.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxConfLevel
			// 
			this.groupBoxConfLevel.Controls.Add(this.textBoxConfLevel);
			this.groupBoxConfLevel.Location = new System.Drawing.Point(64, 24);
			this.groupBoxConfLevel.Name = "groupBoxConfLevel";
			this.groupBoxConfLevel.Size = new System.Drawing.Size(136, 56);
			this.groupBoxConfLevel.TabIndex = 11;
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
			// checkBoxDisplayGraphics
			// 
			this.checkBoxDisplayGraphics.Location = new System.Drawing.Point(74, 92);
			this.checkBoxDisplayGraphics.Name = "checkBoxDisplayGraphics";
			this.checkBoxDisplayGraphics.Size = new System.Drawing.Size(116, 24);
			this.checkBoxDisplayGraphics.TabIndex = 32;
			this.checkBoxDisplayGraphics.Text = "Display Graphics ";
			this.checkBoxDisplayGraphics.CheckedChanged += new System.EventHandler(this.checkBoxDisplayGraphics_CheckedChanged);
			// 
			// labelTitle
			// 
			this.labelTitle.Location = new System.Drawing.Point(64, 192);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(144, 23);
			this.labelTitle.TabIndex = 31;
			this.labelTitle.Text = "Title for Graph:";
			this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// textBoxTitleStr
			// 
			this.textBoxTitleStr.Location = new System.Drawing.Point(16, 216);
			this.textBoxTitleStr.Name = "textBoxTitleStr";
			this.textBoxTitleStr.Size = new System.Drawing.Size(232, 20);
			this.textBoxTitleStr.TabIndex = 30;
			this.textBoxTitleStr.Text = "";
			this.textBoxTitleStr.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(160, 248);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 34;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(32, 248);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 33;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// checkBoxDisplayRegressionLine
			// 
			this.checkBoxDisplayRegressionLine.Location = new System.Drawing.Point(44, 168);
			this.checkBoxDisplayRegressionLine.Name = "checkBoxDisplayRegressionLine";
			this.checkBoxDisplayRegressionLine.Size = new System.Drawing.Size(176, 24);
			this.checkBoxDisplayRegressionLine.TabIndex = 35;
			this.checkBoxDisplayRegressionLine.Text = "Display OLS Regression Line";
			this.checkBoxDisplayRegressionLine.CheckedChanged += new System.EventHandler(this.checkBoxDisplayRegressionLine_CheckedChanged);
			// 
			// checkBoxTheilSenLine
			// 
			this.checkBoxTheilSenLine.Location = new System.Drawing.Point(44, 136);
			this.checkBoxTheilSenLine.Name = "checkBoxTheilSenLine";
			this.checkBoxTheilSenLine.Size = new System.Drawing.Size(176, 24);
			this.checkBoxTheilSenLine.TabIndex = 36;
			this.checkBoxTheilSenLine.Text = "DisplayTheil-Sen Trend Line";
			this.checkBoxTheilSenLine.CheckedChanged += new System.EventHandler(this.checkBoxTheilSenLine_CheckedChanged);
			// 
			// errorProvider2
			// 
			this.errorProvider2.ContainerControl = this;
			// 
			// OptionsMannKendall
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(264, 286);
			this.Controls.Add(this.checkBoxTheilSenLine);
			this.Controls.Add(this.checkBoxDisplayRegressionLine);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.checkBoxDisplayGraphics);
			this.Controls.Add(this.labelTitle);
			this.Controls.Add(this.textBoxTitleStr);
			this.Controls.Add(this.groupBoxConfLevel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OptionsMannKendall";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Mann-Kendall Options";
			this.groupBoxConfLevel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void LoadCurrentState()
		{
			// Unboxing throws if the stored value is not a bool.
			Graph_Flag = (bool)varValTable[VAR.b_TREND_TESTS_MANN_KENDALL_GRAPHICS];

			TS_Line = (bool)varValTable[VAR.b_TREND_TESTS_MANN_KENDALL_TS_LINE];

			OLS_Line = (bool)varValTable[VAR.b_TREND_TESTS_MANN_KENDALL_OLS_LINE];

			// Formatted with the invariant culture so the text matches the invariant parse in
			// buttonOK_Click; a stored 0.95 shows as "0.95", never "0,95".
			this.textBoxConfLevel.Text = Convert.ToString(varValTable[VAR.d_TREND_TESTS_MANN_KENDALL_CONFCOEF], CultureInfo.InvariantCulture);

			// The stored title is shown as-is.
			this.textBoxTitleStr.Text = varValTable[VAR.s_TREND_TESTS_MANN_KENDALL_TITLE_STRING].ToString();

			// Setting Checked fires the CheckedChanged handlers, which copy the box back into the
			// fields, so the fields must be loaded first.
			checkBoxDisplayGraphics.Checked = Graph_Flag;
			this.checkBoxTheilSenLine.Checked = TS_Line;
			this.checkBoxDisplayRegressionLine.Checked = OLS_Line;

			// Needed even after setting Checked: if the stored flag is false, the box stays
			// unchecked, no CheckedChanged fires, and the title and line options would stay
			// visible.
			Wax();

		}

		/// <summary>
		/// Shows the title and trend-line options only while graphics are on; the line checkboxes
		/// call this too, but only Graph_Flag matters.
		/// </summary>
		private void Wax()
		{
			if(Graph_Flag)
			{
				this.labelTitle.Visible = true; 
				this.textBoxTitleStr.Visible = true;
				this.checkBoxDisplayRegressionLine.Visible = true;
				this.checkBoxTheilSenLine.Visible = true;
			}

			else
			{
				this.labelTitle.Visible = false; 
				this.textBoxTitleStr.Visible = false;
				this.checkBoxDisplayRegressionLine.Visible = false;
				this.checkBoxTheilSenLine.Visible = false;
			}
		}

		private void txtBoxConfidenceLevel_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			System.Text.RegularExpressions.Regex	r = new System.Text.RegularExpressions.Regex(@"[^.0-9]");

			this.textBoxConfLevel.Text = r.Replace(this.textBoxConfLevel.Text, @"");

			if(this.textBoxConfLevel.Text != "")
				errorProvider1.SetError(this.textBoxConfLevel, "");
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// Closes without writing anything to the table.
			this.Close();
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// Collects failures instead of returning early, so one click runs every check and
			// marks each bad field.
			bool inputERR = false;

			/*Validate Confidence Level input************************************/
			if (this.textBoxConfLevel.Text == "") 
			{
				errorProvider1.SetError(this.textBoxConfLevel, 
					"Enter a confidence level");
				inputERR = true;
			}
			else
				errorProvider1.SetError(this.textBoxConfLevel, "");

			// With empty text TryParse also fails, so the parse message below replaces the "Enter
			// a confidence level" message set above.
			double cParsedDoubleValue;

			// Invariant culture, so '.' is the only decimal separator: "0.95" parses, "0,95" does
			// not.
			if(double.TryParse(this.textBoxConfLevel.Text,
				System.Globalization.NumberStyles.Float,
				System.Globalization.CultureInfo.InvariantCulture.NumberFormat,
				out cParsedDoubleValue))
			{
				// The range is open at both ends: 0.5 and 1 are rejected, 0.95 is accepted.
				if( cParsedDoubleValue <= .5)
				{
					errorProvider1.SetError(this.textBoxConfLevel,
						"Confidence level must be greater than 0.50");
					inputERR = true;
				}
				else if( cParsedDoubleValue >= 1)
				{
					errorProvider1.SetError(this.textBoxConfLevel,
						"Confidence level must be less than 1.00");
					inputERR = true;
				}
				else
				{
					// Set only when valid; nothing is saved unless every check passes.
					ConfCoef = cParsedDoubleValue;
				}

			}
			else
			{
				errorProvider1.SetError(this.textBoxConfLevel,
					"Unable to parse entry as a double value");
				inputERR = true;
			}

			/**********************************************************************/

			/*Validate  Title************************************/
			if (this.textBoxTitleStr.Text == "") 
			{
				errorProvider2.SetError(this.textBoxTitleStr, 
					"Enter a title for your graph");
				inputERR = true;
			}
			else
				errorProvider2.SetError(this.textBoxTitleStr, "");


			/**********************************************************************/
			if(!inputERR)
			{
				// The table is written before closing, so a caller that reads it after the form
				// closes sees the new values.
				UpdateUserSelection();
				this.Close();
			}

		}

		void UpdateUserSelection()
		{
			// With graphics on, the user's title and line choices are stored; with graphics off,
			// fixed values replace them: this title, no Theil-Sen line and the OLS line on.
			if(Graph_Flag)
			{
				varValTable[VAR.s_TREND_TESTS_MANN_KENDALL_TITLE_STRING] = 
				this.textBoxTitleStr.Text;

				varValTable[VAR.b_TREND_TESTS_MANN_KENDALL_TS_LINE] = TS_Line; 

				varValTable[VAR.b_TREND_TESTS_MANN_KENDALL_OLS_LINE] = OLS_Line; 
			}

			else
			{
				varValTable[VAR.s_TREND_TESTS_MANN_KENDALL_TITLE_STRING] =
					"Mann-Kendall Trend Line";

				varValTable[VAR.b_TREND_TESTS_MANN_KENDALL_TS_LINE] = false;

				varValTable[VAR.b_TREND_TESTS_MANN_KENDALL_OLS_LINE] = true; 

			}

			// Written on every OK, whatever the graphics setting.
			varValTable[VAR.b_TREND_TESTS_MANN_KENDALL_GRAPHICS] = Graph_Flag; 

			// UpdateUserSelection is called only after every check passes, so ConfCoef here is the
			// value just parsed.
			varValTable[VAR.d_TREND_TESTS_MANN_KENDALL_CONFCOEF] = ConfCoef; 

		}

		private void checkBoxDisplayGraphics_CheckedChanged(object sender, EventArgs e)
		{
			// Reads the box instead of toggling the field, so the field cannot drift from the
			// checkbox even when Checked is set in code.
			Graph_Flag = this.checkBoxDisplayGraphics.Checked;
			Wax();

		}

		private void checkBoxDisplayRegressionLine_CheckedChanged(object sender, EventArgs e)
		{
			// Keeps OLS_Line in step with the box; UpdateUserSelection stores it only while
			// graphics are on.
			OLS_Line = this.checkBoxDisplayRegressionLine.Checked;
			Wax();
		}

		private void checkBoxTheilSenLine_CheckedChanged(object sender, EventArgs e)
		{
			// Keeps TS_Line in step with the box; when graphics are off, UpdateUserSelection
			// stores false instead of this value.
			TS_Line = this.checkBoxTheilSenLine.Checked;
			Wax();
		}



	}
}
