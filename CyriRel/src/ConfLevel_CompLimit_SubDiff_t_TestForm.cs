/*
 * A dialog that edits the settings for a single-sample t test held in a shared VarValTable:
 * confidence level, action level, substantial difference, and a null hypothesis form code. The
 * constructor builds the controls, then LoadCurrentState copies the table entries for the given
 * GUITYPE into the text boxes and checks the radio button for the stored form code. Each radio
 * button's CheckedChanged handler writes its code into fc. OK validates all three boxes, each with
 * its own ErrorProvider, and only when none fails does UpdateUserSelection write the values and fc
 * back to the table before the form closes; Cancel closes without writing.
 */
namespace CyriRel
{
	public class ConfLevel_CompLimit_SubDiff_t_TestForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox textBox2;

		private System.Windows.Forms.Label label4;

		private System.Windows.Forms.TextBox txtBoxConfidenceLevel;

		private System.Windows.Forms.Label label3;

		private System.Windows.Forms.GroupBox groupBox2;

		private System.Windows.Forms.RadioButton radioButton10;

		private System.Windows.Forms.RadioButton radioButton9;

		private System.Windows.Forms.RadioButton radioButton8;

		private System.Windows.Forms.RadioButton radioButton7;

		private System.Windows.Forms.Button btnCancel;

		private System.Windows.Forms.Button btnOK;

		private System.Windows.Forms.Label label2;

		private System.Windows.Forms.TextBox textBox1;

		private System.Windows.Forms.Label label1;

		private System.Windows.Forms.ErrorProvider errorProvider1;

		private System.Windows.Forms.ErrorProvider errorProvider2;

		private System.Windows.Forms.ErrorProvider errorProvider3;

		private System.Windows.Forms.Label label5;

		/// <summary>
		/// Form code of the chosen null hypothesis: 0 for radioButton7, 1 for radioButton8, 2 for
		/// radioButton10, 3 for radioButton9.
		/// </summary>
		private int fc = 0;

		private System.ComponentModel.Container components = null;

		private GUITYPE guiType = GUITYPE.NONE;

		private VarValTable varValTable = null;

		public ConfLevel_CompLimit_SubDiff_t_TestForm(VarValTable varValTable, GUITYPE guiType)
		{
			InitializeComponent();
			this.varValTable = varValTable;
			this.guiType = guiType;
			LoadCurrentState();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			textBox2 = new System.Windows.Forms.TextBox();
			label4 = new System.Windows.Forms.Label();
			txtBoxConfidenceLevel = new System.Windows.Forms.TextBox();
			label3 = new System.Windows.Forms.Label();
			groupBox2 = new System.Windows.Forms.GroupBox();
			radioButton10 = new System.Windows.Forms.RadioButton();
			radioButton9 = new System.Windows.Forms.RadioButton();
			radioButton8 = new System.Windows.Forms.RadioButton();
			radioButton7 = new System.Windows.Forms.RadioButton();
			btnCancel = new System.Windows.Forms.Button();
			btnOK = new System.Windows.Forms.Button();
			label2 = new System.Windows.Forms.Label();
			textBox1 = new System.Windows.Forms.TextBox();
			label1 = new System.Windows.Forms.Label();
			errorProvider1 = new System.Windows.Forms.ErrorProvider();
			errorProvider2 = new System.Windows.Forms.ErrorProvider();
			errorProvider3 = new System.Windows.Forms.ErrorProvider();
			label5 = new System.Windows.Forms.Label();
			groupBox2.SuspendLayout();
			SuspendLayout();
			textBox2.Location = new System.Drawing.Point(208, 104);
			textBox2.Name = "textBox2";
			textBox2.Size = new System.Drawing.Size(80, 20);
			textBox2.TabIndex = 37;
			textBox2.Text = "";
			textBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			label4.Location = new System.Drawing.Point(40, 104);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(152, 23);
			label4.TabIndex = 36;
			label4.Text = "Action Level";
			label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			txtBoxConfidenceLevel.Location = new System.Drawing.Point(208, 16);
			txtBoxConfidenceLevel.Name = "txtBoxConfidenceLevel";
			txtBoxConfidenceLevel.Size = new System.Drawing.Size(80, 20);
			txtBoxConfidenceLevel.TabIndex = 35;
			txtBoxConfidenceLevel.Text = "";
			txtBoxConfidenceLevel.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			label3.Location = new System.Drawing.Point(40, 16);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(152, 23);
			label3.TabIndex = 34;
			label3.Text = "Confidence Level";
			label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			groupBox2.Controls.Add(radioButton10);
			groupBox2.Controls.Add(radioButton9);
			groupBox2.Controls.Add(radioButton8);
			groupBox2.Controls.Add(radioButton7);
			groupBox2.Location = new System.Drawing.Point(16, 144);
			groupBox2.Name = "groupBox2";
			groupBox2.Size = new System.Drawing.Size(288, 192);
			groupBox2.TabIndex = 33;
			groupBox2.TabStop = false;
			groupBox2.Text = "Select Null Hypothesis Form";
			radioButton10.Location = new System.Drawing.Point(8, 104);
			radioButton10.Name = "radioButton10";
			radioButton10.Size = new System.Drawing.Size(264, 40);
			radioButton10.TabIndex = 3;
			radioButton10.Text = "Mean >= Action Level + S  (Form 2)";
			radioButton10.CheckedChanged += new System.EventHandler(radioButton10_CheckedChanged);
			radioButton9.Location = new System.Drawing.Point(8, 144);
			radioButton9.Name = "radioButton9";
			radioButton9.Size = new System.Drawing.Size(264, 40);
			radioButton9.TabIndex = 2;
			radioButton9.Text = "Mean = Action Level (2 Sided Alternative)";
			radioButton9.CheckedChanged += new System.EventHandler(radioButton9_CheckedChanged);
			radioButton8.Location = new System.Drawing.Point(8, 64);
			radioButton8.Name = "radioButton8";
			radioButton8.Size = new System.Drawing.Size(264, 40);
			radioButton8.TabIndex = 1;
			radioButton8.Text = "Mean >= Action Level (Form 2)";
			radioButton8.CheckedChanged += new System.EventHandler(radioButton8_CheckedChanged);
			radioButton7.Location = new System.Drawing.Point(8, 24);
			radioButton7.Name = "radioButton7";
			radioButton7.Size = new System.Drawing.Size(264, 40);
			radioButton7.TabIndex = 0;
			radioButton7.Text = "Mean <= Action Level  (Form 1)";
			radioButton7.CheckedChanged += new System.EventHandler(radioButton7_CheckedChanged);
			btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnCancel.Location = new System.Drawing.Point(176, 344);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(104, 40);
			btnCancel.TabIndex = 32;
			btnCancel.Text = "Cancel";
			btnCancel.Click += new System.EventHandler(btnCancel_Click);
			btnOK.Location = new System.Drawing.Point(40, 344);
			btnOK.Name = "btnOK";
			btnOK.Size = new System.Drawing.Size(104, 40);
			btnOK.TabIndex = 31;
			btnOK.Text = "OK";
			btnOK.Click += new System.EventHandler(btnOK_Click);
			label2.Location = new System.Drawing.Point(328, 72);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(152, 16);
			label2.TabIndex = 30;
			label2.Text = "(Used with Test Form 2)";
			label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			textBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			textBox1.Location = new System.Drawing.Point(208, 56);
			textBox1.Name = "textBox1";
			textBox1.Size = new System.Drawing.Size(80, 22);
			textBox1.TabIndex = 29;
			textBox1.Text = "";
			textBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			label1.Location = new System.Drawing.Point(32, 56);
			label1.Name = "label1";
			label1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			label1.Size = new System.Drawing.Size(168, 16);
			label1.TabIndex = 28;
			label1.Text = "Substantial Difference, S";
			label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			errorProvider1.ContainerControl = this;
			errorProvider2.ContainerControl = this;
			errorProvider3.ContainerControl = this;
			label5.Location = new System.Drawing.Point(40, 72);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(160, 16);
			label5.TabIndex = 38;
			label5.Text = "(Used with Test Form 2)";
			label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
			base.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			base.ClientSize = new System.Drawing.Size(320, 398);
			base.Controls.Add(label5);
			base.Controls.Add(textBox2);
			base.Controls.Add(txtBoxConfidenceLevel);
			base.Controls.Add(textBox1);
			base.Controls.Add(label4);
			base.Controls.Add(label3);
			base.Controls.Add(groupBox2);
			base.Controls.Add(btnCancel);
			base.Controls.Add(btnOK);
			base.Controls.Add(label2);
			base.Controls.Add(label1);
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "ConfLevel_CompLimit_SubDiff_t_TestForm";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "Single Sample t Test Options";
			groupBox2.ResumeLayout(false);
			ResumeLayout(false);
		}

		private void LoadCurrentState()
		{
			double num = 0.0;
			double num2 = 0.0;
			double num3 = 0.0;
			// Only HT_SS_FULL_t_Test is handled; any other GUITYPE throws before any control is
			// touched.
			switch (guiType)
			{
			case GUITYPE.HT_SS_FULL_t_Test:
				num = (double)varValTable[VAR.d_HT_SS_FULL_T_TEST_CC];
				num2 = (double)varValTable[VAR.d_HT_SS_FULL_T_TEST_COMPLIMIT];
				num3 = (double)varValTable[VAR.d_HT_SS_FULL_T_TEST_SUBDIFF];
				fc = (int)varValTable[VAR.i_HT_SS_FULL_T_TEST_FORM_CODE];
				break;
			default:
				throw new System.Exception("This should never happen. Update the GUIBuilder enum!!! - Messg for developer only.");
			}
			// Invariant culture gives a '.' decimal separator, matching the invariant parsing in
			// btnOK_Click and UpdateUserSelection, so a shown value parses back unchanged.
			txtBoxConfidenceLevel.Text = num.ToString(System.Globalization.CultureInfo.InvariantCulture);
			textBox1.Text = num3.ToString(System.Globalization.CultureInfo.InvariantCulture);
			textBox2.Text = num2.ToString(System.Globalization.CultureInfo.InvariantCulture);
			// Checking a button raises its CheckedChanged handler, which sets fc again. A stored
			// code outside 1 to 3, such as 7, checks radioButton7, whose handler sets fc to 0, so
			// that 0 is what OK writes back.
			switch (fc)
			{
			case 1:
				radioButton8.Checked = true;
				break;
			case 2:
				radioButton10.Checked = true;
				break;
			case 3:
				radioButton9.Checked = true;
				break;
			default:
				radioButton7.Checked = true;
				break;
			}
		}

		private void UpdateUserSelection()
		{
			switch (guiType)
			{
			case GUITYPE.HT_SS_FULL_t_Test:
				// double.Parse cannot fail here, because btnOK_Click calls this only after
				// TryParse with the same style and culture succeeded on all three boxes.
				varValTable[VAR.d_HT_SS_FULL_T_TEST_CC] = double.Parse(txtBoxConfidenceLevel.Text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
				varValTable[VAR.d_HT_SS_FULL_T_TEST_COMPLIMIT] = double.Parse(textBox2.Text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
				varValTable[VAR.d_HT_SS_FULL_T_TEST_SUBDIFF] = double.Parse(textBox1.Text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
				varValTable[VAR.i_HT_SS_FULL_T_TEST_FORM_CODE] = fc;
				break;
			default:
				throw new System.Exception("This should never happen. Update the GUIBuilder enum!!! - Messg for developer only.");
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			bool flag = false;
			// For an empty box the TryParse below also fails, so its "Unable to parse" message
			// replaces this one.
			if (txtBoxConfidenceLevel.Text == "")
			{
				errorProvider1.SetError(txtBoxConfidenceLevel, "Enter a confidence level");
				flag = true;
			}
			else
			{
				errorProvider1.SetError(txtBoxConfidenceLevel, "");
			}
			double num = 0.0;
			if (double.TryParse(txtBoxConfidenceLevel.Text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out num))
			{
				// Accepted range is open at both ends: 0.95 passes, while 0.5 and 1.0 are
				// rejected.
				if (num <= 0.5)
				{
					errorProvider1.SetError(txtBoxConfidenceLevel, "Confidence level must be greater than 0.50");
					flag = true;
				}
				if (num >= 1.0)
				{
					errorProvider1.SetError(txtBoxConfidenceLevel, "Confidence level must be less than 1.00");
					flag = true;
				}
			}
			else
			{
				errorProvider1.SetError(txtBoxConfidenceLevel, "Unable to parse entry as a double value");
				flag = true;
			}
			// Each check runs even after an earlier one fails, so every bad box shows its message
			// in a single click.
			if (textBox1.Text == "")
			{
				errorProvider2.SetError(textBox1, "Enter a Substantial Difference");
				flag = true;
			}
			else
			{
				errorProvider2.SetError(textBox1, "");
			}
			if (double.TryParse(textBox1.Text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out num))
			{
				// Zero is accepted; only negative values are rejected.
				if (num < 0.0)
				{
					errorProvider2.SetError(textBox1, "Substantial Difference cannot be negative");
					flag = true;
				}
			}
			else
			{
				errorProvider2.SetError(textBox1, "Unable to parse entry as a double value");
				flag = true;
			}
			if (textBox2.Text == "")
			{
				errorProvider3.SetError(textBox2, "Enter a Action level");
				flag = true;
			}
			else
			{
				errorProvider3.SetError(textBox2, "");
			}
			if (double.TryParse(textBox2.Text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out num))
			{
				if (num < 0.0)
				{
					errorProvider3.SetError(textBox2, "Action Level cannot be negative");
					flag = true;
				}
			}
			else
			{
				errorProvider3.SetError(textBox2, "Unable to parse entry as a double value");
				flag = true;
			}
			// flag is true if any box failed, so the table is written only when all three values
			// are valid.
			if (!flag)
			{
				UpdateUserSelection();
				Close();
			}
		}

		private void txtBoxConfidenceLevel_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Removes every character other than digits and '.', so "-0.9" becomes "0.9" and "1e3"
			// becomes "13".
			System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[^.0-9]");
			txtBoxConfidenceLevel.Text = regex.Replace(txtBoxConfidenceLevel.Text, "");
			// An empty result keeps any error already shown on the box.
			if (txtBoxConfidenceLevel.Text != "")
			{
				errorProvider1.SetError(txtBoxConfidenceLevel, "");
			}
		}

		private void textBox1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[^.0-9]");
			textBox1.Text = regex.Replace(textBox1.Text, "");
			if (textBox1.Text != "")
			{
				errorProvider2.SetError(textBox1, "");
			}
		}

		private void textBox2_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[^.0-9]");
			textBox2.Text = regex.Replace(textBox2.Text, "");
			if (textBox2.Text != "")
			{
				errorProvider3.SetError(textBox2, "");
			}
		}

		private void radioButton7_CheckedChanged(object sender, System.EventArgs e)
		{
			// Sets code 0, the same code LoadCurrentState falls back to for any unknown stored
			// value.
			fc = 0;
		}

		private void radioButton8_CheckedChanged(object sender, System.EventArgs e)
		{
			fc = 1;
		}

		private void radioButton10_CheckedChanged(object sender, System.EventArgs e)
		{
			fc = 2;
		}

		private void radioButton9_CheckedChanged(object sender, System.EventArgs e)
		{
			fc = 3;
		}
	}
}
