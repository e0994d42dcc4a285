using System;
using System.Drawing;
using System.Windows.Forms;

namespace CyriRel
{
	/// <summary>
	/// Small window without caption buttons, shown in the middle of the screen, while the program loads. CyriRelForm
	/// shows it in its constructor and closes it in UpdateUI(true), once LoadDlls has run.
	/// </summary>
	public class Splash : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelLoading;

		public Splash()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.labelLoading = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// labelLoading
			// 
			this.labelLoading.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelLoading.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
			this.labelLoading.Name = "labelLoading";
			this.labelLoading.Text = "Loading internal files ...";
			this.labelLoading.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// Splash
			// 
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(360, 160);
			this.Controls.Add(this.labelLoading);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.ControlBox = false;
			this.Name = "Splash";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.TopMost = true;
			this.ResumeLayout(false);
		}
	}
}
