/*
 * Edits three acceptance-sampling settings (a proportion P, an allowable non-conforming count m
 * and a confidence coefficient) held in a VarValTable shared with the caller. The constructor
 * builds the controls, then LoadCurrentState copies the table's values into private fields and the
 * text boxes. buttonOK_Click checks each box against its range and stores passing values in the
 * fields. Only when all three pass does UpdateUserSelections write them back and clear the
 * cancelled flag, so any other exit leaves the table's values as they were and the flag true.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace CyriRel
{
	/// <summary>
	/// Summary description for OptionsSampleSizeAcceptance.
	/// </summary>
	public class OptionsSampleSizeAcceptance : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBoxConfCoef;
		private System.Windows.Forms.Label labelCC;
		private System.Windows.Forms.TextBox textBoxConfCoef;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.GroupBox groupBoxM;
		private System.Windows.Forms.Label labelM;
		private System.Windows.Forms.TextBox textBoxM;
		private System.Windows.Forms.GroupBox groupBoxP;
		private System.Windows.Forms.Label labelP;
		private System.Windows.Forms.TextBox textBoxP;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.ErrorProvider errorProvider2;
		private System.Windows.Forms.ErrorProvider errorProvider3;

		/// <summary>
		/// Working copies of the three settings. A failed OK can update some of them and not
		/// others, but the table only sees them through UpdateUserSelections, so a later Cancel
		/// discards them.
		/// </summary>
		private int m;
		private double ConfCoef;
		private double p;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Shared with the caller; every read and write goes straight to this table, which is how
		/// results reach the caller.
		/// </summary>
		private VarValTable varValTable = null;
		private GUITYPE guiType = GUITYPE.NONE;
		/// <summary>
		/// InitializeComponent must run before LoadCurrentState, because loading writes into text
		/// boxes that it creates.
		/// </summary>
		public OptionsSampleSizeAcceptance(VarValTable varValTable,GUITYPE guiType)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.varValTable = varValTable;
			this.guiType = guiType;

			LoadCurrentState();

			// Start out cancelled, so closing the dialog any way other than a valid OK leaves the
			// flag true. Only UpdateUserSelections clears it.
			this.varValTable[VAR.b_SAMPLE_SIZES_ACCEPTANCE_CANCELED] = true;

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
			this.groupBoxConfCoef = new System.Windows.Forms.GroupBox();
			this.labelCC = new System.Windows.Forms.Label();
			this.textBoxConfCoef = new System.Windows.Forms.TextBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.groupBoxM = new System.Windows.Forms.GroupBox();
			this.labelM = new System.Windows.Forms.Label();
			this.textBoxM = new System.Windows.Forms.TextBox();
			this.groupBoxP = new System.Windows.Forms.GroupBox();
			this.labelP = new System.Windows.Forms.Label();
			this.textBoxP = new System.Windows.Forms.TextBox();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
			this.errorProvider2 = new System.Windows.Forms.ErrorProvider();
			this.errorProvider3 = new System.Windows.Forms.ErrorProvider();
			this.groupBoxConfCoef.SuspendLayout();
			this.groupBoxM.SuspendLayout();
			this.groupBoxP.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxConfCoef
			// 
			this.groupBoxConfCoef.Controls.Add(this.labelCC);
			this.groupBoxConfCoef.Controls.Add(this.textBoxConfCoef);
			this.groupBoxConfCoef.Location = new System.Drawing.Point(8, 8);
			this.groupBoxConfCoef.Name = "groupBoxConfCoef";
			this.groupBoxConfCoef.Size = new System.Drawing.Size(288, 80);
			this.groupBoxConfCoef.TabIndex = 68;
			this.groupBoxConfCoef.TabStop = false;
			this.groupBoxConfCoef.Text = "Confidence Coefficient (CC)";
			this.groupBoxConfCoef.Enter += new System.EventHandler(this.groupBoxConfCoef_Enter);
			// 
			// labelCC
			// 
			this.labelCC.Location = new System.Drawing.Point(80, 49);
			this.labelCC.Name = "labelCC";
			this.labelCC.Size = new System.Drawing.Size(128, 23);
			this.labelCC.TabIndex = 1;
			this.labelCC.Text = "(0.25 <= CC < 1.00 )";
			this.labelCC.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// textBoxConfCoef
			// 
			this.textBoxConfCoef.Location = new System.Drawing.Point(94, 24);
			this.textBoxConfCoef.Name = "textBoxConfCoef";
			this.textBoxConfCoef.TabIndex = 0;
			this.textBoxConfCoef.Text = "";
			this.textBoxConfCoef.TextAlign = HorizontalAlignment.Center;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(192, 296);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(64, 23);
			this.buttonCancel.TabIndex = 67;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(32, 296);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(64, 23);
			this.buttonOK.TabIndex = 66;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// groupBoxM
			// 
			this.groupBoxM.Controls.Add(this.labelM);
			this.groupBoxM.Controls.Add(this.textBoxM);
			this.groupBoxM.Location = new System.Drawing.Point(8, 200);
			this.groupBoxM.Name = "groupBoxM";
			this.groupBoxM.Size = new System.Drawing.Size(288, 80);
			this.groupBoxM.TabIndex = 65;
			this.groupBoxM.TabStop = false;
			this.groupBoxM.Text = "Number of allowable non-conforming items";
			this.groupBoxM.Enter += new System.EventHandler(this.groupBoxM_Enter);
			// 
			// labelM
			// 
			this.labelM.Location = new System.Drawing.Point(94, 48);
			this.labelM.Name = "labelM";
			this.labelM.TabIndex = 1;
			this.labelM.Text = "(Maximum 100)";
			this.labelM.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// textBoxM
			// 
			this.textBoxM.Location = new System.Drawing.Point(94, 24);
			this.textBoxM.Name = "textBoxM";
			this.textBoxM.TabIndex = 0;
			this.textBoxM.Text = "";
			this.textBoxM.TextAlign = HorizontalAlignment.Center;
			// 
			// groupBoxP
			// 
			this.groupBoxP.Controls.Add(this.labelP);
			this.groupBoxP.Controls.Add(this.textBoxP);
			this.groupBoxP.Location = new System.Drawing.Point(8, 104);
			this.groupBoxP.Name = "groupBoxP";
			this.groupBoxP.Size = new System.Drawing.Size(288, 80);
			this.groupBoxP.TabIndex = 64;
			this.groupBoxP.TabStop = false;
			this.groupBoxP.Text = "Pre-specified Proportion (P) of non-conforming items";
			this.groupBoxP.Enter += new System.EventHandler(this.groupBoxP_Enter);
			// 
			// labelP
			// 
			this.labelP.Location = new System.Drawing.Point(75, 49);
			this.labelP.Name = "labelP";
			this.labelP.Size = new System.Drawing.Size(138, 23);
			this.labelP.TabIndex = 1;
			this.labelP.Text = "(0.0 <  P  <= 0.90)";
			this.labelP.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// textBoxP
			// 
			this.textBoxP.Location = new System.Drawing.Point(94, 24);
			this.textBoxP.Name = "textBoxP";
			this.textBoxP.TabIndex = 0;
			this.textBoxP.Text = "";
			this.textBoxP.TextAlign = HorizontalAlignment.Center;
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
			// OptionsSampleSizeAcceptance
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(304, 334);
			this.Controls.Add(this.groupBoxConfCoef);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.groupBoxM);
			this.Controls.Add(this.groupBoxP);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OptionsSampleSizeAcceptance";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Acceptance Sampling Options";
			this.groupBoxConfCoef.ResumeLayout(false);
			this.groupBoxM.ResumeLayout(false);
			this.groupBoxP.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void LoadCurrentState()
		{

			// The casts take the stored values to be a double, a double and an int for these keys.
			ConfCoef = (double)varValTable[VAR.d_SAMPLE_SIZES_ACCEPTANCE_CONFCOEF];
			p = (double)varValTable[VAR.d_SAMPLE_SIZES_ACCEPTANCE_PROPORTION];
			m = (int)varValTable[VAR.i_SAMPLE_SIZES_ACCEPTANCE_EXCEEDANCE];
			varValTable[VAR.b_SAMPLE_SIZES_ACCEPTANCE_CANCELED] = true;
			

			// Invariant culture writes '.' as the decimal separator, which matches the invariant
			// parsing in buttonOK_Click.
			textBoxP.Text = p.ToString(NumberFormatInfo.InvariantInfo);
			textBoxM.Text = m.ToString();
			textBoxConfCoef.Text = ConfCoef.ToString(NumberFormatInfo.InvariantInfo);

		}

		/// <summary>
		/// The button's DialogResult of Cancel already closes a modal dialog; Close also makes it
		/// work when the form is shown modelessly.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// The flag is already true from construction; setting it again keeps Cancel correct on
			// its own.
			varValTable[VAR.b_SAMPLE_SIZES_ACCEPTANCE_CANCELED] = true;
			Close();
		}

		/// <summary>
		/// Validates all three entries and commits them together, or shows a message beside each
		/// bad field and keeps the dialog open.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			bool gotError = false;
			int x;
			double xx;

			// All three fields are checked even after an earlier one fails, so every error shows
			// at once.
			if (this.textBoxP.Text=="")
			{
				errorProvider1.SetError(this.textBoxP,"Enter a Value for the Pre-specified proportion of non-conforming items");
				gotError = true;
			} 
			else 
			{
				// Clear any earlier message before this entry is checked again.
				errorProvider1.SetError(this.textBoxP,"");
				// NumberStyles.Float allows surrounding spaces, a sign and an exponent, so "9E-1"
				// parses to 0.9 and is accepted, while "-0.1" parses and then fails the
				// greater-than-zero check.
				if (double.TryParse(this.textBoxP.Text,NumberStyles.AllowDecimalPoint | NumberStyles.Float,NumberFormatInfo.InvariantInfo,out xx))
				{
					// Accepts above 0.0 through 0.9 inclusive.
					if (xx <= 0.0) 
					{
						errorProvider1.SetError(this.textBoxP,"Pre-specified proportion of non-conforming items must be greater than 0.0");
						gotError = true;
					} 
					else if (xx > 0.9) 
					{
						errorProvider1.SetError(this.textBoxP,"Pre-specified proportion of non-conforming items must be less than or equal to 0.90");
						gotError = true;
					} 
					else 
					{
						// This only updates the field. The table changes only if all three entries
						// pass.
						this.p = xx;
					}
				}
				else
				{
					errorProvider1.SetError(this.textBoxP,"Unable to parse entry as a double value");
					gotError = true;
				} 
			}

			// Now for the M exceeding
			if (this.textBoxM.Text=="")
			{
				errorProvider2.SetError(this.textBoxM,"Enter a Value for the Number of allowable non-conforming items");
				gotError = true;
			} 
			else 
			{
				errorProvider2.SetError(this.textBoxM,"");
				// With AllowDecimalPoint, "5.0" parses to 5, but "5.5" throws because its
				// fractional part is not zero. The catch treats every exception, overflow
				// included, as a parse failure.
				try
				{x = int.Parse(this.textBoxM.Text,NumberStyles.AllowDecimalPoint | NumberStyles.Float,NumberFormatInfo.InvariantInfo);}
				catch{x = -9999;}
				// -9999 marks a failed parse.
				if (x != -9999)
				{
					// Accepts 0 through 100 inclusive: "100" is kept, "101" gets the maximum
					// message.
					if (x < 0) 
					{
						errorProvider2.SetError(this.textBoxM,"Number of allowable non-conforming items must be greater than or equal to 0");
						gotError = true;
					} 
					else if (x > 100) 
					{
						errorProvider2.SetError(this.textBoxM,"Number of allowable non-conforming items must be less than or equal to 100");
						gotError = true;
					} 
					else 
					{
						this.m = x;
					}
				}
				else
				{
					errorProvider2.SetError(this.textBoxM,"Unable to parse entry as an integer value");
					gotError = true;
				} 
			}

			if (this.textBoxConfCoef.Text=="")
			{
				errorProvider3.SetError(this.textBoxConfCoef,"Enter a Value for the Confidence Coefficient");
				gotError = true;
			} 
			else 
			{
				errorProvider3.SetError(this.textBoxConfCoef,"");
				// Uses the same parse rules as P, so "0.95" and "9.5E-1" are both accepted.
				if (double.TryParse(this.textBoxConfCoef.Text,NumberStyles.AllowDecimalPoint | NumberStyles.Float,NumberFormatInfo.InvariantInfo,out xx))
				{
					// Accepts 0.25 up to but not including 1.0.
					if (xx < 0.25) 
					{
						errorProvider3.SetError(this.textBoxConfCoef,"Confidence Coefficient must be greater than or equal to 0.25");
						gotError = true;
					} 
					else if (xx >= 1.0) 
					{
						errorProvider3.SetError(this.textBoxConfCoef,"Confidence Coefficient must be less than 1.0");
						gotError = true;
					} 
					else 
					{
						this.ConfCoef = xx;
					}
				}
				else
				{
					errorProvider3.SetError(this.textBoxConfCoef,"Unable to parse entry as a double value");
					gotError = true;
				} 
			}

			// The OK button has no DialogResult, so on any error the dialog stays open with the
			// messages shown.
			if (!gotError)
			{
				// The table is written before Close, so the caller sees the new values and the
				// cleared flag once the dialog is gone.
				UpdateUserSelections();
				Close();
			}
		}

		/// <summary>
		/// Copies the fields into the table without checking them again; callers must validate
		/// first, as buttonOK_Click does.
		/// </summary>
		private void UpdateUserSelections()
		{

			varValTable[VAR.i_SAMPLE_SIZES_ACCEPTANCE_EXCEEDANCE] = m;
			varValTable[VAR.d_SAMPLE_SIZES_ACCEPTANCE_CONFCOEF] = ConfCoef;
			varValTable[VAR.d_SAMPLE_SIZES_ACCEPTANCE_PROPORTION] = p;
			// This is the only place the cancelled flag becomes false, after all three values have
			// passed.
			varValTable[VAR.b_SAMPLE_SIZES_ACCEPTANCE_CANCELED] = false;		
		
		}

		/// <summary>
		/// This handler and the two below are empty but subscribed in InitializeComponent. Removing
		/// one means removing its subscription there too.
		/// </summary>
		private void groupBoxM_Enter(object sender, System.EventArgs e)
		{
		}

		private void groupBoxConfCoef_Enter(object sender, System.EventArgs e)
		{
		}

		private void groupBoxP_Enter(object sender, System.EventArgs e)
		{
		}

	}
}
