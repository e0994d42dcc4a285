using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace CyriRel
{
	/// <summary>
	/// The common part of the options dialogs that GUIGenerator opens. A dialog adds one row per
	/// VAR key that its jobs read; each row shows the value the VarValTable holds. OK checks every
	/// row, marks each bad entry with its message and stays open; only when all rows pass are the
	/// keys written and the dialog closed. Cancel closes and writes nothing. Each control is named
	/// after its key (radio buttons after the key and their position), so a key's control can be
	/// found by name.
	/// </summary>
	public class ConfLevelBaseForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.ComponentModel.Container components = null;

		protected VarValTable varValTable = null;
		protected GUITYPE guiType = GUITYPE.NONE;

		// Each check reads one row and marks it when bad; each write stores one key.
		private List<Func<bool>> checks = new List<Func<bool>>();
		private List<Action> writes = new List<Action>();
		// Top of the next row.
		private int nextTop = 16;

		protected const string UNKNOWN_GUITYPE = "This should never happen. Update the GUIBuilder enum!!! - Messg for developer only.";

		protected ConfLevelBaseForm(VarValTable varValTable, GUITYPE guiType, string title)
		{
			InitializeComponent();
			this.varValTable = varValTable;
			this.guiType = guiType;
			this.Text = title;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region InitializeComponent
		private void InitializeComponent()
		{
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
			this.SuspendLayout();
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(104, 32);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(104, 32);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.errorProvider1.ContainerControl = this;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(336, 80);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The buttons go below the last row once the dialog has all its rows, and the dialog is
		/// at least as wide as its widest row (Mono scales the rows to the font before OnLoad).
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			btnOK.Location = new System.Drawing.Point(40, nextTop + 8);
			btnCancel.Location = new System.Drawing.Point(192, nextTop + 8);
			int width = 336;
			foreach (Control c in Controls)
				width = Math.Max(width, c.Right + 16);
			ClientSize = new System.Drawing.Size(width, nextTop + 56);
			base.OnLoad(e);
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Every row is checked, so all bad entries are marked at once.
			bool error = false;
			foreach (Func<bool> check in checks)
			{
				if (!check())
					error = true;
			}
			if (!error)
			{
				foreach (Action write in writes)
					write();
				this.Close();
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		#region Rows
		/// <summary>
		/// A confidence level typed as a fraction, greater than 0.50 and less than 1.00.
		/// </summary>
		protected void AddConfLevel(VAR key)
		{
			AddDouble(key, "Confidence Level", 0.5, false, 1.0, false);
		}

		/// <summary>
		/// A confidence level chosen from 90, 95 and 99 %, as the goodness-of-fit dialogs offer
		/// it. A stored level other than these three shows as 95 %.
		/// </summary>
		protected void AddConfLevelChoice(VAR key)
		{
			AddChoice(key, "Select Confidence Level", new object[] { 0.90, 0.95, 0.99 },
				new string[] { "90 %", "95 %", "99 %" }, 1);
		}

		/// <summary>
		/// The coverage is a fraction that the jobs print as they print a confidence level, and it
		/// has the same range.
		/// </summary>
		protected void AddCoverage(VAR key)
		{
			AddDouble(key, "Coverage", 0.5, false, 1.0, false);
		}

		/// <summary>
		/// The bootstrap routines give no result below 100 operations.
		/// </summary>
		protected void AddNBoot(VAR key)
		{
			AddInt(key, "Number of Bootstrap Operations", 100);
		}

		protected void AddK(VAR key)
		{
			AddInt(key, "Different or Future K Values", 1);
		}

		protected void AddSubDiff(VAR key)
		{
			AddDouble(key, "Substantial Difference, S", 0.0, true, double.PositiveInfinity, true);
		}

		protected void AddActionLevel(VAR key)
		{
			AddDouble(key, "Action Level", 0.0, true, double.PositiveInfinity, true);
		}

		/// <summary>
		/// The rows of the single-sample tests. The form codes 0 to 3 are Form 1, Form 2, Form 2
		/// with the substantial difference and the two-sided test, as the jobs read them.
		/// </summary>
		protected void AddSingleSampleRows(VAR cc, VAR subDiff, VAR actionLevel, VAR formCode, string statistic)
		{
			AddConfLevel(cc);
			AddSubDiff(subDiff);
			AddActionLevel(actionLevel);
			AddChoice(formCode, "Select Null Hypothesis Form", new object[] { 0, 1, 2, 3 }, new string[] {
				statistic + " <= Action Level (Form 1)",
				statistic + " >= Action Level (Form 2)",
				statistic + " >= Action Level + S (Form 2)",
				statistic + " = Action Level (2 Sided Alternative)" }, 0);
		}

		/// <summary>
		/// The rows of the two-sample tests, with the form codes of the single-sample tests.
		/// </summary>
		protected void AddTwoSampleRows(VAR cc, VAR subDiff, VAR formCode)
		{
			AddConfLevel(cc);
			AddSubDiff(subDiff);
			AddChoice(formCode, "Select Null Hypothesis Form", new object[] { 0, 1, 2, 3 }, new string[] {
				"Site <= Background (Form 1)",
				"Site >= Background (Form 2)",
				"Site >= Background + S (Form 2)",
				"Site = Background (2 Sided Alternative)" }, 0);
		}

		/// <summary>
		/// A double typed in a text box. low and high bound it, each one included in the range
		/// when its flag is set.
		/// </summary>
		protected void AddDouble(VAR key, string name, double low, bool lowIncluded, double high, bool highIncluded)
		{
			TextBox box = AddTextRow(key, name, ((double)varValTable[key]).ToString(CultureInfo.InvariantCulture));
			double value = 0.0;
			checks.Add(() => ReadDouble(box, name, low, lowIncluded, high, highIncluded, out value));
			writes.Add(() => varValTable[key] = value);
		}

		/// <summary>
		/// A whole number typed in a text box, at least low.
		/// </summary>
		protected void AddInt(VAR key, string name, int low)
		{
			TextBox box = AddTextRow(key, name, ((int)varValTable[key]).ToString(CultureInfo.InvariantCulture));
			int value = 0;
			checks.Add(() => ReadInt(box, name, low, out value));
			writes.Add(() => varValTable[key] = value);
		}

		/// <summary>
		/// Radio buttons, one per value. The button of the stored value is checked, or the one at
		/// defaultIndex when the value is none of them; OK stores the value of the checked button.
		/// </summary>
		protected void AddChoice(VAR key, string title, object[] values, string[] texts, int defaultIndex)
		{
			GroupBox groupBox = new GroupBox();
			groupBox.Text = title;
			groupBox.Location = new System.Drawing.Point(16, nextTop);
			groupBox.Size = new System.Drawing.Size(304, 24 + 26 * texts.Length);
			RadioButton[] buttons = new RadioButton[texts.Length];
			int checkedIndex = defaultIndex;
			for (int i = 0; i < texts.Length; i++)
			{
				buttons[i] = new RadioButton();
				buttons[i].Name = key.ToString() + "_" + i;
				buttons[i].Text = texts[i];
				buttons[i].Tag = values[i];
				buttons[i].Location = new System.Drawing.Point(16, 20 + 26 * i);
				buttons[i].Size = new System.Drawing.Size(280, 24);
				groupBox.Controls.Add(buttons[i]);
				if (values[i].Equals(varValTable[key]))
					checkedIndex = i;
			}
			buttons[checkedIndex].Checked = true;
			Controls.Add(groupBox);
			nextTop += groupBox.Height + 8;
			writes.Add(() => varValTable[key] = Array.Find(buttons, b => b.Checked).Tag);
		}

		/// <summary>
		/// A yes/no key as a pair of radio buttons: the first stands for false, the second for
		/// true.
		/// </summary>
		protected void AddFlag(VAR key, string title, string falseText, string trueText)
		{
			AddChoice(key, title, new object[] { false, true }, new string[] { falseText, trueText }, 0);
		}

		/// <summary>
		/// One of the lines a box plot can add: a check box, the line's label and its value on
		/// the Y axis. The label and the value are checked and stored only when the line is on;
		/// the plot reads them only then.
		/// </summary>
		protected void AddLine(VAR checkKey, VAR labelKey, VAR valueKey, string name)
		{
			CheckBox checkBox = new CheckBox();
			checkBox.Name = checkKey.ToString();
			checkBox.Text = name;
			checkBox.Checked = (bool)varValTable[checkKey];
			checkBox.Location = new System.Drawing.Point(16, nextTop);
			checkBox.Size = new System.Drawing.Size(72, 20);
			TextBox labelBox = NewTextBox(labelKey, varValTable[labelKey] == null ? "" : varValTable[labelKey].ToString(), 96, 120);
			TextBox valueBox = NewTextBox(valueKey, ((double)varValTable[valueKey]).ToString(CultureInfo.InvariantCulture), 232, 80);
			Controls.Add(checkBox);
			nextTop += 28;

			double value = 0.0;
			checks.Add(() =>
			{
				errorProvider1.SetError(labelBox, "");
				errorProvider1.SetError(valueBox, "");
				if (!checkBox.Checked)
					return true;
				bool labelGiven = labelBox.Text.Trim() != "";
				if (!labelGiven)
					errorProvider1.SetError(labelBox, "Enter a label for " + name);
				return ReadDouble(valueBox, name + " Value", double.NegativeInfinity, true, double.PositiveInfinity, true, out value) && labelGiven;
			});
			writes.Add(() =>
			{
				varValTable[checkKey] = checkBox.Checked;
				if (checkBox.Checked)
				{
					varValTable[labelKey] = labelBox.Text.Trim();
					varValTable[valueKey] = value;
				}
			});
		}

		/// <summary>
		/// A bold caption above the rows that follow.
		/// </summary>
		protected void AddCaption(string text)
		{
			Label label = new Label();
			label.Text = text;
			label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			label.Location = new System.Drawing.Point(16, nextTop);
			label.Size = new System.Drawing.Size(304, 20);
			Controls.Add(label);
			nextTop += 24;
		}
		#endregion

		#region Helpers
		private TextBox AddTextRow(VAR key, string name, string text)
		{
			Label label = new Label();
			label.Text = name;
			label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			label.Location = new System.Drawing.Point(16, nextTop);
			label.Size = new System.Drawing.Size(200, 20);
			label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			Controls.Add(label);
			TextBox box = NewTextBox(key, text, 224, 80);
			nextTop += 28;
			return box;
		}

		private TextBox NewTextBox(VAR key, string text, int left, int width)
		{
			TextBox box = new TextBox();
			box.Name = key.ToString();
			box.Text = text;
			box.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			box.Location = new System.Drawing.Point(left, nextTop);
			box.Size = new System.Drawing.Size(width, 20);
			Controls.Add(box);
			return box;
		}

		/// <summary>
		/// Parses the box with the invariant culture, so the decimal point is a dot, and marks
		/// it with the first rule it breaks. Returns true when the entry is good.
		/// </summary>
		private bool ReadDouble(TextBox box, string name, double low, bool lowIncluded, double high, bool highIncluded, out double value)
		{
			string error = "";
			value = 0.0;
			if (box.Text == "")
				error = "Enter a " + name;
			else if (!double.TryParse(box.Text, NumberStyles.Float, CultureInfo.InvariantCulture.NumberFormat, out value))
				error = "Unable to parse entry as a double value";
			else if (lowIncluded ? value < low : value <= low)
				error = (low == 0.0 && lowIncluded) ? name + " cannot be negative"
					: name + " must be greater than " + low.ToString("0.00", CultureInfo.InvariantCulture);
			else if (highIncluded ? value > high : value >= high)
				error = name + " must be less than " + (highIncluded ? "or equal to " : "") + high.ToString("0.00", CultureInfo.InvariantCulture);
			errorProvider1.SetError(box, error);
			return error == "";
		}

		private bool ReadInt(TextBox box, string name, int low, out int value)
		{
			string error = "";
			value = 0;
			if (box.Text == "")
				error = "Enter a " + name;
			else if (!int.TryParse(box.Text, NumberStyles.Integer, CultureInfo.InvariantCulture.NumberFormat, out value))
				error = "Unable to parse entry as an integer value";
			else if (value < low)
				error = name + " must be at least " + low;
			errorProvider1.SetError(box, error);
			return error == "";
		}
		#endregion
	}
}
