/*
 * Reads the active column's name from SpreadHead once, in the constructor. On OK it trims the
 * typed name. A blank result puts an error mark on the text box and leaves the dialog open.
 * Otherwise the mark is cleared, SpreadHead.ChangeHName receives the name and the form closes.
 * Cancel closes without touching SpreadHead.
 */
using System;
using System.Windows.Forms;

namespace CyriRel
{
	/// <summary>
	/// Renames the variable of the worksheet's active column through SpreadHead. The box opens
	/// with the current name; an empty name is refused, since a column without a name is shown as
	/// "C" and its index.
	/// </summary>
	public class HeaderNameBox : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxHeaderName;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.ComponentModel.Container components = null;
		private BlockA.SpreadHead spreadHead = null;

		public HeaderNameBox(BlockA.SpreadHead spreadHead)
		{
			InitializeComponent();
			this.spreadHead = spreadHead;
			// CHName is read only here, so the box shows the name as it was when the dialog was
			// built.
			textBoxHeaderName.Text = spreadHead.CHName();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Enter runs btnOK_Click through AcceptButton. The Cancel button also carries
		/// DialogResult.Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxHeaderName = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
			this.SuspendLayout();
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = "Header Name";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.textBoxHeaderName.Location = new System.Drawing.Point(136, 16);
			this.textBoxHeaderName.Name = "textBoxHeaderName";
			this.textBoxHeaderName.Size = new System.Drawing.Size(160, 20);
			this.textBoxHeaderName.TabIndex = 1;
			this.textBoxHeaderName.Text = "";
			this.btnOK.Location = new System.Drawing.Point(40, 56);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(96, 32);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(176, 56);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(96, 32);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.errorProvider1.ContainerControl = this;
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(320, 104);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBoxHeaderName);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HeaderNameBox";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Header Name";
			this.ResumeLayout(false);
		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// After trimming, a name of only spaces counts as empty, and the stored name has no
			// leading or trailing spaces.
			string headerName = textBoxHeaderName.Text.Trim();
			// The dialog stays open on an empty name, and the header keeps its old name.
			if (headerName == "")
			{
				errorProvider1.SetError(textBoxHeaderName, "Enter a header name");
				return;
			}
			errorProvider1.SetError(textBoxHeaderName, "");
			spreadHead.ChangeHName(headerName);
			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
