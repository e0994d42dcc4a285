/*
 * Edits the regression settings held in a VarValTable through a dialog. LoadCurrentState copies
 * eight entries into fields and onto the controls, and the CheckedChanged handlers keep those
 * fields in step with the check boxes. Wax shows the confidence-coefficient box only when a
 * coefficient will be used. buttonOK_Click tests that same condition before it validates the
 * coefficient, and UpdateUserSelections tests it before it stores the coefficient, so the three
 * must change together. Nothing reaches the table until OK passes validation.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;

namespace CyriRel {
	public class OptionsRegression : Form {
	
		private GroupBox groupBoxXY_Lines;
		private CheckBox checkBoxPredection;
		private CheckBox checkBoxConfidence;
		private CheckBox checkBoxDisplayRegressionTable;
		private CheckBox checkBoxDiagnostics;
		private GroupBox groupBoxConfCoef;
		private TextBox textBoxConfCoef;
		private CheckBox checkBoxIntervals;
		private Button buttonCancel;
		private Button buttonOK;
		private CheckBox checkBoxXY;
		private System.Windows.Forms.TextBox textBoxXYTitleStr;
		private System.Windows.Forms.Label labelXY;
		/// <summary>
		/// errorProvider1 marks only the coefficient box and errorProvider2 only the title box, so
		/// each error can be set or cleared on its own.
		/// </summary>
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.ErrorProvider errorProvider2;
		private System.ComponentModel.Container components = null;

		GUITYPE guiType = GUITYPE.NONE;
		VarValTable varValTable = null;
		/// <summary>
		/// These fields are working copies of the table entries. The table changes only in
		/// UpdateUserSelections, so closing by Cancel discards any edits.
		/// </summary>
		bool InterFlag;
		bool Diag_Flag;
		bool DisplayTab;
		bool XY_Graph;
		bool Conf_Flag;
		bool Pred_Flag;
		double ConfCoef;
		string XY_Title;

	
		/// <summary>
		/// InitializeComponent must run first, because LoadCurrentState writes into the controls it
		/// creates. varValTable must be assigned before LoadCurrentState reads from it.
		/// </summary>
		public OptionsRegression(VarValTable varValTable, GUITYPE guiType) {
			InitializeComponent();
			this.varValTable = varValTable;
			this.guiType = guiType;
			LoadCurrentState();
		}
	
		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.groupBoxXY_Lines = new System.Windows.Forms.GroupBox();
			this.textBoxXYTitleStr = new System.Windows.Forms.TextBox();
			this.labelXY = new System.Windows.Forms.Label();
			this.checkBoxXY = new System.Windows.Forms.CheckBox();
			this.checkBoxPredection = new System.Windows.Forms.CheckBox();
			this.checkBoxConfidence = new System.Windows.Forms.CheckBox();
			this.checkBoxDisplayRegressionTable = new System.Windows.Forms.CheckBox();
			this.checkBoxDiagnostics = new System.Windows.Forms.CheckBox();
			this.groupBoxConfCoef = new System.Windows.Forms.GroupBox();
			this.textBoxConfCoef = new System.Windows.Forms.TextBox();
			this.checkBoxIntervals = new System.Windows.Forms.CheckBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
			this.errorProvider2 = new System.Windows.Forms.ErrorProvider();
			this.groupBoxXY_Lines.SuspendLayout();
			this.groupBoxConfCoef.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxXY_Lines
			// 
			this.groupBoxXY_Lines.Controls.Add(this.textBoxXYTitleStr);
			this.groupBoxXY_Lines.Controls.Add(this.labelXY);
			this.groupBoxXY_Lines.Controls.Add(this.checkBoxXY);
			this.groupBoxXY_Lines.Controls.Add(this.checkBoxPredection);
			this.groupBoxXY_Lines.Controls.Add(this.checkBoxConfidence);
			this.groupBoxXY_Lines.Location = new System.Drawing.Point(192, 8);
			this.groupBoxXY_Lines.Name = "groupBoxXY_Lines";
			this.groupBoxXY_Lines.Size = new System.Drawing.Size(344, 120);
			this.groupBoxXY_Lines.TabIndex = 73;
			this.groupBoxXY_Lines.TabStop = false;
			this.groupBoxXY_Lines.Text = "Graphics Options";
			// 
			// textBoxXYTitleStr
			// 
			this.textBoxXYTitleStr.Location = new System.Drawing.Point(16, 80);
			this.textBoxXYTitleStr.Name = "textBoxXYTitleStr";
			this.textBoxXYTitleStr.Size = new System.Drawing.Size(168, 20);
			this.textBoxXYTitleStr.TabIndex = 77;
			this.textBoxXYTitleStr.Text = "";
			this.textBoxXYTitleStr.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// labelXY
			// 
			this.labelXY.Location = new System.Drawing.Point(16, 56);
			this.labelXY.Name = "labelXY";
			this.labelXY.Size = new System.Drawing.Size(168, 24);
			this.labelXY.TabIndex = 78;
			this.labelXY.Text = "XY Plot Title";
			this.labelXY.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// checkBoxXY
			// 
			this.checkBoxXY.Location = new System.Drawing.Point(16, 24);
			this.checkBoxXY.Name = "checkBoxXY";
			this.checkBoxXY.Size = new System.Drawing.Size(128, 24);
			this.checkBoxXY.TabIndex = 75;
			this.checkBoxXY.Text = "XY Plot ";
			this.checkBoxXY.CheckedChanged += new System.EventHandler(this.checkBoxXY_CheckedChanged);
			// 
			// checkBoxPredection
			// 
			this.checkBoxPredection.Location = new System.Drawing.Point(200, 64);
			this.checkBoxPredection.Name = "checkBoxPredection";
			this.checkBoxPredection.Size = new System.Drawing.Size(120, 24);
			this.checkBoxPredection.TabIndex = 9;
			this.checkBoxPredection.Text = "Predection Interval";
			this.checkBoxPredection.CheckedChanged += new System.EventHandler(this.checkBoxPredection_CheckedChanged);
			// 
			// checkBoxConfidence
			// 
			this.checkBoxConfidence.Location = new System.Drawing.Point(200, 24);
			this.checkBoxConfidence.Name = "checkBoxConfidence";
			this.checkBoxConfidence.Size = new System.Drawing.Size(124, 24);
			this.checkBoxConfidence.TabIndex = 8;
			this.checkBoxConfidence.Text = "Confidence Interval";
			this.checkBoxConfidence.CheckedChanged += new System.EventHandler(this.checkBoxConfidence_CheckedChanged);
			// 
			// checkBoxDisplayRegressionTable
			// 
			this.checkBoxDisplayRegressionTable.Location = new System.Drawing.Point(16, 108);
			this.checkBoxDisplayRegressionTable.Name = "checkBoxDisplayRegressionTable";
			this.checkBoxDisplayRegressionTable.Size = new System.Drawing.Size(152, 24);
			this.checkBoxDisplayRegressionTable.TabIndex = 82;
			this.checkBoxDisplayRegressionTable.Text = "Display Regression Table";
			this.checkBoxDisplayRegressionTable.CheckedChanged += new System.EventHandler(this.checkBoxDisplayRegressionTable_CheckedChanged);
			// 
			// checkBoxDiagnostics
			// 
			this.checkBoxDiagnostics.Location = new System.Drawing.Point(16, 138);
			this.checkBoxDiagnostics.Name = "checkBoxDiagnostics";
			this.checkBoxDiagnostics.Size = new System.Drawing.Size(152, 24);
			this.checkBoxDiagnostics.TabIndex = 81;
			this.checkBoxDiagnostics.Text = "Display Diagnostics";
			this.checkBoxDiagnostics.Visible = false;
			this.checkBoxDiagnostics.CheckedChanged += new System.EventHandler(this.checkBoxDiagnostics_CheckedChanged);
			// 
			// groupBoxConfCoef
			// 
			this.groupBoxConfCoef.Controls.Add(this.textBoxConfCoef);
			this.groupBoxConfCoef.Location = new System.Drawing.Point(16, 46);
			this.groupBoxConfCoef.Name = "groupBoxConfCoef";
			this.groupBoxConfCoef.Size = new System.Drawing.Size(152, 56);
			this.groupBoxConfCoef.TabIndex = 80;
			this.groupBoxConfCoef.TabStop = false;
			this.groupBoxConfCoef.Text = "Confidence Coefficient";
			// 
			// textBoxConfCoef
			// 
			this.textBoxConfCoef.Location = new System.Drawing.Point(40, 24);
			this.textBoxConfCoef.Name = "textBoxConfCoef";
			this.textBoxConfCoef.Size = new System.Drawing.Size(72, 20);
			this.textBoxConfCoef.TabIndex = 49;
			this.textBoxConfCoef.Text = "";
			this.textBoxConfCoef.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// checkBoxIntervals
			// 
			this.checkBoxIntervals.Location = new System.Drawing.Point(16, 16);
			this.checkBoxIntervals.Name = "checkBoxIntervals";
			this.checkBoxIntervals.Size = new System.Drawing.Size(120, 24);
			this.checkBoxIntervals.TabIndex = 79;
			this.checkBoxIntervals.Text = "Display Intervals";
			this.checkBoxIntervals.CheckedChanged += new System.EventHandler(this.checkBoxIntervals_CheckedChanged);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(472, 136);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(56, 24);
			this.buttonCancel.TabIndex = 78;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(376, 136);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(56, 24);
			this.buttonOK.TabIndex = 77;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// errorProvider2
			// 
			this.errorProvider2.ContainerControl = this;
			// 
			// OptionsRegression
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(552, 174);
			this.Controls.Add(this.checkBoxDisplayRegressionTable);
			this.Controls.Add(this.checkBoxDiagnostics);
			this.Controls.Add(this.groupBoxConfCoef);
			this.Controls.Add(this.checkBoxIntervals);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.groupBoxXY_Lines);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OptionsRegression";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "OptionsRegression";
			this.groupBoxXY_Lines.ResumeLayout(false);
			this.groupBoxConfCoef.ResumeLayout(false);
			this.ResumeLayout(false);

		}


		void LoadCurrentState() {
			InterFlag               = (bool)   varValTable[VAR.b_REGRESSION_INTERVALS_FLAG];
			Diag_Flag 		    = (bool)   varValTable[VAR.b_REGRESSION_DIAGNOSTICS_FLAG];
			DisplayTab  		    = (bool)   varValTable[VAR.b_REGRESSION_DISPLAY_TABLES_FLAG];
			XY_Graph   		    = (bool)   varValTable[VAR.b_REGRESSION_XY_GRAPH];
			Conf_Flag		    = (bool)   varValTable[VAR.b_REGRESSION_CONF_INTERVALS];
			Pred_Flag		    = (bool)   varValTable[VAR.b_REGRESSION_PRED_INTERVALS];
			ConfCoef       		    = (double) varValTable[VAR.d_REGRESSION_CONFCOEF];
			XY_Title       		    = (string) varValTable[VAR.s_REGRESSION_XY_TITLE_STRING];

			// Formatted with the invariant culture so buttonOK_Click can parse it back the same
			// way.
			textBoxConfCoef.Text        = ConfCoef.ToString(CultureInfo.InvariantCulture);
			// The title is shown as stored. It is trimmed only when OK accepts it.
			textBoxXYTitleStr.Text 	    = XY_Title;
	
			checkBoxIntervals.Checked             = InterFlag ;
			checkBoxDiagnostics.Checked           = Diag_Flag ;
			checkBoxDisplayRegressionTable.Checked= DisplayTab ;
			checkBoxConfidence.Checked            = Conf_Flag ;
			checkBoxPredection.Checked            = Pred_Flag;
			checkBoxXY.Checked                    = XY_Graph;
			// Setting Checked above raises the handlers only for changed values, so visibility is
			// recomputed here from the fully loaded fields.
			Wax();
		}

		/// <summary>
		/// The coefficient box shows when intervals are on, or when the XY plot is on with at least
		/// one band.
		/// </summary>
		void Wax() {
			// Hiding the box leaves its text as it is. If the box is shown again, the old entry
			// comes back. With InterFlag off, XY on and only Conf_Flag on, the box is visible.
			// With XY on and no band, it is hidden.
			groupBoxConfCoef.Visible = false;
			if(InterFlag)  {
				groupBoxConfCoef.Visible = true;
			}
			if(XY_Graph) {
				if(Pred_Flag || Conf_Flag) {
					groupBoxConfCoef.Visible = true;
				}
			}
		}

		private void checkBoxXY_CheckedChanged(object sender, System.EventArgs e) {
			XY_Graph = checkBoxXY.Checked;
			Wax();
		}

		private void checkBoxConfidence_CheckedChanged(object sender, System.EventArgs e) {
			Conf_Flag = checkBoxConfidence.Checked;
			Wax();
		}

		private void checkBoxPredection_CheckedChanged(object sender, System.EventArgs e) {
			Pred_Flag = checkBoxPredection.Checked;
			Wax();
		}

		private void checkBoxIntervals_CheckedChanged(object sender, System.EventArgs e) {
			InterFlag = checkBoxIntervals.Checked;
			Wax();
		}

		/// <summary>
		/// The table and diagnostics flags play no part in the coefficient condition, so these two
		/// handlers do not call Wax.
		/// </summary>
		private void checkBoxDisplayRegressionTable_CheckedChanged(object sender, System.EventArgs e) {
			DisplayTab = checkBoxDisplayRegressionTable.Checked;
		}

		/// <summary>
		/// checkBoxDiagnostics is never made visible, yet its value is still loaded and written
		/// back unchanged unless code elsewhere shows the box.
		/// </summary>
		private void checkBoxDiagnostics_CheckedChanged(object sender, System.EventArgs e) {
			Diag_Flag = checkBoxDiagnostics.Checked;
		}


		/// <summary>
		/// Closes without writing anything to the settings table.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e) {
			Close();
		}

		/// <summary>
		/// Every check runs before the early return, so all bad fields are flagged in one click.
		/// Nothing is saved and the dialog stays open while any error is set.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e) {

			bool e_flag = false;
			NumberFormatInfo fmt = CultureInfo.InvariantCulture.NumberFormat;

			// Clear the title error from an earlier click. It is set again below only if the title
			// is still blank.
			errorProvider2.SetError(textBoxXYTitleStr, "");

			// The condition matches Wax, so only a visible coefficient box is checked. Junk text
			// in a hidden box does not block OK.
			if ( (InterFlag || (XY_Graph && (Pred_Flag || Conf_Flag))) && textBoxConfCoef.Text == "" ) {
					errorProvider1.SetError(textBoxConfCoef , "Enter a Confidence Coefficient Value");
					e_flag = true;
			} else {
					errorProvider1.SetError(textBoxConfCoef , "");
			}

			if ( InterFlag || (XY_Graph && (Pred_Flag || Conf_Flag)) ) {
					double temp_dt;
					// Parsing uses the invariant culture to match how LoadCurrentState wrote the
					// value. NumberStyles.Float allows no group separator, so "0,95" fails to
					// parse and is reported.
					if(Double.TryParse(textBoxConfCoef.Text, NumberStyles.Float, fmt , out temp_dt)) {
						// The valid range is open at both ends: 0.95 is kept, while 0.5 and 1.0
						// are both rejected.
						if(temp_dt <= 0.5) {
							errorProvider1.SetError(textBoxConfCoef , "Confidence Coefficient must be greater than 0.50");
							e_flag = true;
						}
						else if(temp_dt >= 1.0) {
							errorProvider1.SetError(textBoxConfCoef , "Confidence Coefficient must be less than 1.00");
							e_flag = true;
						}
						else  {
							// ConfCoef changes only for an in-range value. When the value is
							// rejected, the field keeps its loaded value, but the early return
							// stops it from being saved.
							ConfCoef = temp_dt;
						}
					} else {
						errorProvider1.SetError(textBoxConfCoef , "Unable to parse entry as a double value");
						e_flag= true;
					}
			}

			// A title of only spaces counts as blank. A valid title is stored trimmed, so "  Sales
			// " becomes "Sales".
			if ( XY_Graph ) {
				if (textBoxXYTitleStr.Text.Trim() == "") {
					errorProvider2.SetError(textBoxXYTitleStr , "Please enter a title for the XY Plot");
					e_flag = true;
				} else {
					XY_Title = textBoxXYTitleStr.Text.Trim();
				}
			}

			// Returning here leaves the error icons showing. The next click re-runs every check
			// from the start.
			if ( e_flag ) return;
			UpdateUserSelections();
			this.Close();
		}
	
		/// <summary>
		/// Writes the working fields back into the shared table that the caller passed in. It is
		/// called only after buttonOK_Click has found no error.
		/// </summary>
		void UpdateUserSelections() {
			varValTable[VAR.b_REGRESSION_INTERVALS_FLAG] = InterFlag;
			varValTable[VAR.b_REGRESSION_DIAGNOSTICS_FLAG] = Diag_Flag;
			varValTable[VAR.b_REGRESSION_XY_GRAPH] = XY_Graph;
			varValTable[VAR.b_REGRESSION_DISPLAY_TABLES_FLAG] = DisplayTab;
			// The coefficient is stored only when intervals are on or the XY plot shows a band, and
			// the title and band flags only when the XY plot is on. Otherwise the stored values stay
			// as they were.
			if( InterFlag || (XY_Graph && (Pred_Flag || Conf_Flag)) ) {
				varValTable[VAR.d_REGRESSION_CONFCOEF] = ConfCoef;
			}
			if ( XY_Graph ) {
				varValTable[VAR.s_REGRESSION_XY_TITLE_STRING] = XY_Title;
				varValTable[VAR.b_REGRESSION_CONF_INTERVALS] = Conf_Flag;
				varValTable[VAR.b_REGRESSION_PRED_INTERVALS] = Pred_Flag;
			}
		}
	
	}
}
