/*
 * Dialog that edits the number of outliers for the Rosner test, one of three stored counts chosen
 * by the GUITYPE passed in. The constructor loads the chosen count from the shared VarValTable
 * into the text box. OK parses the entry, truncates it to an int, requires 1 to 10, and on success
 * writes it back to the same key and closes. Cancel closes without writing. Any other GUITYPE
 * makes loading throw, so the form cannot be built for it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
//Using System.Windows namespace brings in the Control, DesignMode, Application, REQUIRED to sub-class
//GUI elements.
using System.Windows.Forms;

namespace CyriRel
{
	/// <summary>
	/// Summary description for OutlierForm.
	/// </summary>
	public class OutlierForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxNumber_Outliers;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.Label label2;
		private System.ComponentModel.Container components = null;
		private VarValTable varValTable = null;
		/// <summary>
		/// Selects which VAR key LoadCurrentState and UpdateUserSelection use, so both switches
		/// must list the same cases.
		/// </summary>
		private GUITYPE guiType = GUITYPE.NONE;

		/// <summary>
		/// Constructor...
		/// </summary>
		public OutlierForm(VarValTable varValTable, GUITYPE guiType)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.varValTable = varValTable;
			this.guiType = guiType;

			// Must follow InitializeComponent, since it fills the text box created there; it
			// throws for an unsupported guiType.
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
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxNumber_Outliers = new System.Windows.Forms.TextBox();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(224, 96);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(136, 48);
			this.btnCancel.TabIndex = 15;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(24, 96);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(136, 48);
			this.btnOK.TabIndex = 14;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(32, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(256, 20);
			this.label1.TabIndex = 12;
			this.label1.Text = "Number of Outliers for Rosner Test:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.label1.Click += new System.EventHandler(this.label1_Click);
			// 
			// textBoxNumber_Outliers
			// 
			this.textBoxNumber_Outliers.Location = new System.Drawing.Point(304, 16);
			this.textBoxNumber_Outliers.Name = "textBoxNumber_Outliers";
			this.textBoxNumber_Outliers.Size = new System.Drawing.Size(56, 20);
			this.textBoxNumber_Outliers.TabIndex = 16;
			this.textBoxNumber_Outliers.Text = "";
			this.textBoxNumber_Outliers.TextChanged += new System.EventHandler(this.textBoxNumber_Outliers_TextChanged);
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(32, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(328, 32);
			this.label2.TabIndex = 17;
			this.label2.Text = "Applicable to Rosner\'s test (N >= 25) Only\r\nDixon\'s test (N < 25) only tests for o" +
				"ne outlier.";
			this.label2.Click += new System.EventHandler(this.label2_Click);
			// 
			// OutlierForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(392, 166);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textBoxNumber_Outliers);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.label1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OutlierForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Select Number Outliers (Rosner Test)";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// STATIC & PRIVATE METHODS...
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			bool error = false;
			// The empty check only sets a message; an empty entry also fails the parse below,
			// which then overwrites that message.
			if( textBoxNumber_Outliers.Text == "" )
			{
				errorProvider1.SetError( textBoxNumber_Outliers, "Enter the number of outliers");
				error = true;
			}
			else
			{
				errorProvider1.SetError( textBoxNumber_Outliers, "");
			}

			string s = textBoxNumber_Outliers.Text;
			double value;
			if( Double.TryParse( textBoxNumber_Outliers.Text, System.Globalization.NumberStyles.Float, 
				System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out value ) ) 
			{
				// The cast truncates toward zero, so "2.7" passes as 2, "0.9" becomes 0 and is
				// rejected, and "10.5" becomes 10 and passes.
				int i = (int) value;
				if( i < 1 )
				{
					errorProvider1.SetError( textBoxNumber_Outliers, "You must select at least one outlier for Rosner test");
					error = true;
				}
				if( i > 10 )
				{
					errorProvider1.SetError( textBoxNumber_Outliers, "You may select no more than 10 outliers for Rosner test");
					error = true;
				}
			}
			else
			{
				errorProvider1.SetError( textBoxNumber_Outliers, "Unable to parse entry as a number of outliers value");
				error = true;
			}
			// btnOK has no DialogResult, so on error the form stays open with the icon shown.
			if( !error )
			{
				UpdateUserSelection();
				this.Close();
			}
		}

		private void LoadCurrentState()
		{
			// Each case reads a different stored count, and the default throws for any guiType
			// outside these three.
			switch( guiType )
			{
				case GUITYPE.OUTLIER_TEST_FULL:
					textBoxNumber_Outliers.Text = varValTable[VAR.i_OT_FULL_NUM_OUTLIERS].ToString();
					break;
				case GUITYPE.OUTLIER_TEST_WND_ExcludeNDs:
					textBoxNumber_Outliers.Text = varValTable[VAR.i_OT_WND_ExcludeNDs_NUM_OUTLIERS].ToString();
					break;
				case GUITYPE.OUTLIER_TEST_WND_DL2:
					textBoxNumber_Outliers.Text = varValTable[VAR.i_OT_WND_DL2_NUM_OUTLIERS].ToString();
					break;
				default:
					throw new Exception( "This should never happen. Update the GUIBuilder enum!!! - Messg for developer only.");
			}
		}

		/// <summary>
		/// btnCancel also carries DialogResult.Cancel, which closes a dialog shown modally; Close
		/// ends any other display.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Runs only after btnOK_Click has accepted the text; it parses the text again and
		/// truncates it with an int cast, as the check did.
		/// </summary>
		private void UpdateUserSelection()
		{
			switch( guiType )
			{
				case GUITYPE.OUTLIER_TEST_FULL:
					varValTable[VAR.i_OT_FULL_NUM_OUTLIERS] = (int) double.Parse( textBoxNumber_Outliers.Text);
					break;
				case GUITYPE.OUTLIER_TEST_WND_ExcludeNDs:
					varValTable[VAR.i_OT_WND_ExcludeNDs_NUM_OUTLIERS] = (int) double.Parse( textBoxNumber_Outliers.Text);
					break;
				case GUITYPE.OUTLIER_TEST_WND_DL2:
					varValTable[VAR.i_OT_WND_DL2_NUM_OUTLIERS] = (int) double.Parse( textBoxNumber_Outliers.Text);
					break;
				default:
					throw new Exception( "This should never happen. Update the GUIBuilder enum!!! - Messg for developer only.");
			}

		}

		/// <summary>
		/// Removes every character except digits and periods, so "3 outliers" becomes "3", and
		/// clears the error icon when something is left.
		/// </summary>
		private void txtBoxConfidenceLevel_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			System.Text.RegularExpressions.Regex Regx = new System.Text.RegularExpressions.Regex("[^.0-9]");
			this.textBoxNumber_Outliers.Text = Regx.Replace(this.textBoxNumber_Outliers.Text, "");
			if( this.textBoxNumber_Outliers.Text != "" )
			{
				errorProvider1.SetError( textBoxNumber_Outliers, "");
			}
		}

		private void textBoxNumber_Outliers_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void label2_Click(object sender, System.EventArgs e)
		{
		
		}

		private void label1_Click(object sender, System.EventArgs e)
		{
		
		}
	}
	
}
