/*
 * A wizard page that edits the chart's first title: its text, dock area, alignment and font. Each
 * handler writes straight into sourceChart.Titles[0] and then invalidates m_panelWork, whose Paint
 * handler asks the wizard to draw the chart preview. The Chart setter has to run before Load, and
 * Load stores the wizard that the preview painting uses. The selector, radio buttons and font
 * button start disabled and are only enabled while the title text is non-empty.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace SysaVo.ChartFX.Wizard
{
	[ToolboxItem(false)]
	public class TitlePage : System.Windows.Forms.UserControl, IWizardPage  
	{
		private System.ComponentModel.IContainer components = null;

		public TitlePage()
			: base()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TitlePage));
			this.m_panelOuter = new WizardPanel();
			this.m_btnChangeFont = new System.Windows.Forms.Button();
			this.m_panelTitle = new WizardPanel();
			this.m_dockedSelector = new DockedSelector();
			this.m_panelText = new WizardPanel();
			this.m_textBoxTitle = new System.Windows.Forms.TextBox();
			this.m_panelAlignment = new WizardPanel();
			this.m_radioCenter = new System.Windows.Forms.RadioButton();
			this.m_radioFar = new System.Windows.Forms.RadioButton();
			this.m_radioNear = new System.Windows.Forms.RadioButton();
			this.m_panelContainer = new WizardPanel();
			this.m_panelWork = new WizardPanel();
			this.m_panelInner = new WizardPanel();
			this.m_panelControls = new WizardPanel();
			this.m_panelOuter.SuspendLayout();
			this.m_panelTitle.SuspendLayout();
			this.m_panelText.SuspendLayout();
			this.m_panelAlignment.SuspendLayout();
			this.m_panelContainer.SuspendLayout();
			this.m_panelInner.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_panelOuter
			// 
			this.m_panelOuter.BackColor = System.Drawing.Color.FromArgb(248, 248, 250);
			this.m_panelOuter.BorderType = BorderTypes.Right | BorderTypes.Bottom | BorderTypes.Auto;
			this.m_panelOuter.ColorStyle = ColorStyle.Light75;
			this.m_panelOuter.Controls.AddRange(new System.Windows.Forms.Control[] {
																					   this.m_btnChangeFont});
			this.m_panelOuter.Location = new System.Drawing.Point(8, 252);
			this.m_panelOuter.Name = "wizardPanel4";
			this.m_panelOuter.Size = new System.Drawing.Size(128, 56);
			this.m_panelOuter.Style = PanelStyle.Action;
			this.m_panelOuter.TabIndex = 3;
			this.m_panelOuter.Text = "Font:";
			// 
			// m_btnChangeFont
			// 
			this.m_btnChangeFont.BackColor = System.Drawing.SystemColors.Control;
			this.m_btnChangeFont.Enabled = false;
			this.m_btnChangeFont.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_btnChangeFont.ForeColor = System.Drawing.SystemColors.ControlText;
			this.m_btnChangeFont.Location = new System.Drawing.Point(12, 28);
			this.m_btnChangeFont.Name = "m_btnChangeFont";
			this.m_btnChangeFont.Size = new System.Drawing.Size(101, 21);
			this.m_btnChangeFont.TabIndex = 0;
			this.m_btnChangeFont.Text = "Change Font";
			this.m_btnChangeFont.Click += new System.EventHandler(this.OnChangeFont);
			// 
			// m_panelTitle
			// 
			this.m_panelTitle.BackColor = System.Drawing.Color.FromArgb(248, 248, 250);
			this.m_panelTitle.BorderType = BorderTypes.Right | BorderTypes.Bottom | BorderTypes.Auto;
			this.m_panelTitle.ColorStyle = ColorStyle.Light75;
			this.m_panelTitle.Controls.AddRange(new System.Windows.Forms.Control[] {
																					   this.m_dockedSelector});
			this.m_panelTitle.Location = new System.Drawing.Point(8, 155);
			this.m_panelTitle.Name = "wizardPanel2";
			this.m_panelTitle.Size = new System.Drawing.Size(128, 95);
			this.m_panelTitle.Style = PanelStyle.Action;
			this.m_panelTitle.TabIndex = 1;
			this.m_panelTitle.Text = "Position:";
			// 
			// m_dockedSelector
			// 
			this.m_dockedSelector.BackColor = System.Drawing.Color.Transparent;
			this.m_dockedSelector.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("m_dockedSelector.BackgroundImage")));
			this.m_dockedSelector.DockArea = SysaVo.ChartFX.DockArea.Inside;
			this.m_dockedSelector.Docked = SysaVo.ChartFX.Docked.Center | SysaVo.ChartFX.Docked.Left | SysaVo.ChartFX.Docked.Right;
			this.m_dockedSelector.Enabled = false;
			this.m_dockedSelector.Location = new System.Drawing.Point(39, 34);
			this.m_dockedSelector.Name = "m_dockedSelector";
			this.m_dockedSelector.Size = new System.Drawing.Size(49, 49);
			this.m_dockedSelector.TabIndex = 0;
			this.m_dockedSelector.TabStop = false;
			this.m_dockedSelector.DockedChanged += new System.EventHandler(this.OnDockedSelectorChanged);
			// 
			// m_panelText
			// 
			this.m_panelText.BackColor = System.Drawing.Color.FromArgb(215, 215, 225);
			this.m_panelText.BorderType = BorderTypes.Right | BorderTypes.Bottom | BorderTypes.Auto;
			this.m_panelText.ColorStyle = ColorStyle.Light50;
			this.m_panelText.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.m_textBoxTitle});
			this.m_panelText.Location = new System.Drawing.Point(8, 8);
			this.m_panelText.Name = "wizardPanel1";
			this.m_panelText.Size = new System.Drawing.Size(129, 57);
			this.m_panelText.Style = PanelStyle.Action;
			this.m_panelText.TabIndex = 0;
			this.m_panelText.Text = "Chart Title:";
			// 
			// m_textBoxTitle
			// 
			this.m_textBoxTitle.Location = new System.Drawing.Point(8, 29);
			this.m_textBoxTitle.Name = "m_textBoxTitle";
			this.m_textBoxTitle.Size = new System.Drawing.Size(112, 20);
			this.m_textBoxTitle.TabIndex = 0;
			this.m_textBoxTitle.Text = "";
			this.m_textBoxTitle.TextChanged += new System.EventHandler(this.OnTextChanged);
			// 
			// m_panelAlignment
			// 
			this.m_panelAlignment.BackColor = System.Drawing.Color.FromArgb(248, 248, 250);
			this.m_panelAlignment.BorderType = BorderTypes.Right | BorderTypes.Bottom | BorderTypes.Auto;
			this.m_panelAlignment.ColorStyle = ColorStyle.Light75;
			this.m_panelAlignment.Controls.AddRange(new System.Windows.Forms.Control[] {
																							this.m_radioCenter,
																							this.m_radioFar,
																							this.m_radioNear});
			this.m_panelAlignment.Location = new System.Drawing.Point(8, 67);
			this.m_panelAlignment.Name = "wizardPanel3";
			this.m_panelAlignment.Size = new System.Drawing.Size(128, 86);
			this.m_panelAlignment.Style = PanelStyle.Action;
			this.m_panelAlignment.TabIndex = 2;
			this.m_panelAlignment.Text = "Alignment:";
			// 
			// m_radioCenter
			// 
			this.m_radioCenter.Enabled = false;
			this.m_radioCenter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_radioCenter.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, (System.Drawing.FontStyle.Bold), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_radioCenter.Location = new System.Drawing.Point(8, 47);
			this.m_radioCenter.Name = "m_radioCenter";
			this.m_radioCenter.Size = new System.Drawing.Size(64, 16);
			this.m_radioCenter.TabIndex = 2;
			this.m_radioCenter.Text = "Center";
			this.m_radioCenter.CheckedChanged += new System.EventHandler(this.OnRadioButtonChanged);
			// 
			// m_radioFar
			// 
			this.m_radioFar.Enabled = false;
			this.m_radioFar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_radioFar.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, (System.Drawing.FontStyle.Bold), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_radioFar.Location = new System.Drawing.Point(8, 64);
			this.m_radioFar.Name = "m_radioFar";
			this.m_radioFar.Size = new System.Drawing.Size(56, 16);
			this.m_radioFar.TabIndex = 1;
			this.m_radioFar.Text = "Far";
			this.m_radioFar.CheckedChanged += new System.EventHandler(this.OnRadioButtonChanged);
			// 
			// m_radioNear
			// 
			this.m_radioNear.Enabled = false;
			this.m_radioNear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_radioNear.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, (System.Drawing.FontStyle.Bold), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_radioNear.Location = new System.Drawing.Point(8, 29);
			this.m_radioNear.Name = "m_radioNear";
			this.m_radioNear.Size = new System.Drawing.Size(56, 16);
			this.m_radioNear.TabIndex = 0;
			this.m_radioNear.Text = "Near";
			this.m_radioNear.CheckedChanged += new System.EventHandler(this.OnRadioButtonChanged);
			// 
			// m_panelContainer
			// 
			this.m_panelContainer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.m_panelContainer.BackColor = System.Drawing.Color.FromArgb(248, 248, 250);
			this.m_panelContainer.BorderType = BorderTypes.Right | BorderTypes.Bottom | BorderTypes.Auto;
			this.m_panelContainer.Controls.AddRange(new System.Windows.Forms.Control[] {
																						   this.m_panelWork,
																						   this.m_panelInner,
																						   this.m_panelControls});
			this.m_panelContainer.ForeColor = System.Drawing.Color.FromArgb(142, 142, 164);
			this.m_panelContainer.Name = "wizardPanel5";
			this.m_panelContainer.Size = new System.Drawing.Size(488, 328);
			this.m_panelContainer.Style = PanelStyle.WorkArea;
			this.m_panelContainer.TabIndex = 2;
			this.m_panelContainer.Text = null;
			// 
			// m_panelWork
			// 
			this.m_panelWork.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.m_panelWork.BackColor = System.Drawing.Color.FromArgb(215, 215, 225);
			this.m_panelWork.ColorStyle = ColorStyle.Light50;
			this.m_panelWork.Location = new System.Drawing.Point(151, 31);
			this.m_panelWork.Name = "m_panelWork";
			this.m_panelWork.Size = new System.Drawing.Size(329, 289);
			this.m_panelWork.Style = PanelStyle.WorkArea;
			this.m_panelWork.TabIndex = 3;
			this.m_panelWork.Text = null;
			this.m_panelWork.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaintPreview);
			// 
			// m_panelInner
			// 
			this.m_panelInner.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left));
			this.m_panelInner.BackColor = System.Drawing.Color.FromArgb(180, 180, 200);
			this.m_panelInner.BorderType = BorderTypes.Right | BorderTypes.Bottom | BorderTypes.Auto;
			this.m_panelInner.Controls.AddRange(new System.Windows.Forms.Control[] {
																					   this.m_panelAlignment,
																					   this.m_panelOuter,
																					   this.m_panelTitle,
																					   this.m_panelText});
			this.m_panelInner.Location = new System.Drawing.Point(8, 8);
			this.m_panelInner.Name = "wizardPanel6";
			this.m_panelInner.Size = new System.Drawing.Size(144, 312);
			this.m_panelInner.Style = PanelStyle.ActionArea;
			this.m_panelInner.TabIndex = 1;
			this.m_panelInner.Text = null;
			// 
			// m_panelControls
			// 
			this.m_panelControls.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.m_panelControls.BackColor = System.Drawing.Color.Transparent;
			this.m_panelControls.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, (System.Drawing.FontStyle.Bold), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_panelControls.Location = new System.Drawing.Point(151, 8);
			this.m_panelControls.Name = "m_panelControls";
			this.m_panelControls.Size = new System.Drawing.Size(329, 24);
			this.m_panelControls.Style = PanelStyle.MainControls;
			this.m_panelControls.TabIndex = 2;
			this.m_panelControls.Text = null;
			// 
			// TitlePage
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.m_panelContainer});
			this.Name = "TitlePage";
			this.Size = new System.Drawing.Size(488, 328);
			this.m_panelOuter.ResumeLayout(false);
			this.m_panelTitle.ResumeLayout(false);
			this.m_panelText.ResumeLayout(false);
			this.m_panelAlignment.ResumeLayout(false);
			this.m_panelContainer.ResumeLayout(false);
			this.m_panelInner.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#region IWizardPage Members
		/// <summary>
		/// Setting the text box here raises OnTextChanged, which enables the other controls. An
		/// alignment other than the three handled cases leaves every radio button unchecked.
		/// </summary>
		void IWizardPage.Load(Wizard wizard, PageInfo info)
		{
			m_wizard = wizard;
			m_dockedSelector.DockArea = sourceChart.Titles[0].DockArea;
			switch (((Title)sourceChart.Titles[0]).Alignment)
			{
				case StringAlignment.Near:
					m_radioNear.Checked = true;
					break;
				case StringAlignment.Center:
					m_radioCenter.Checked = true;
					break;
				case StringAlignment.Far:
					m_radioFar.Checked = true;
					break;
			}
			string text = ((Title)sourceChart.Titles[0]).Text;
			if (text.Length>0)
			{
				m_textBoxTitle.Text = text;
				EnableControls(true);
			}
		}
		/// <summary>
		/// Changes nothing in the chart, because the handlers have already applied every edit. It
		/// just moves on, so page 2 returns 3.
		/// </summary>
		int IWizardPage.Apply(Wizard wizard, int page)
		{
			return page+1;
		}
		WizardPageFlags IWizardPage.Flags
		{
			get
			{
				return 0;
			}
		}
		Chart IWizardPage.Chart
		{
			set
			{
				sourceChart = value;
			}
		}
		#endregion

		#region privates
		/// <summary>
		/// The text box is not touched here, so the title can always be typed back in.
		/// </summary>
		private void EnableControls(bool enable)
		{
			m_dockedSelector.Enabled = enable;
			m_radioNear.Enabled = enable;
			m_radioCenter.Enabled = enable;
			m_radioFar.Enabled = enable;
			m_btnChangeFont.Enabled = enable;
		}
		internal Chart sourceChart;
		WizardPanel m_panelInner;
		protected internal WizardPanel m_panelWork;
		WizardPanel m_panelContainer;
		WizardPanel m_panelOuter;
		WizardPanel m_panelTitle;
		DockedSelector m_dockedSelector;
		TextBox m_textBoxTitle;
		Button m_btnChangeFont;
		RadioButton m_radioNear;
		RadioButton m_radioCenter;
		RadioButton m_radioFar;
		WizardPanel m_panelText;
		WizardPanel m_panelAlignment;
		Wizard m_wizard;
		private WizardPanel m_panelControls;
		#endregion

		#region message handlers
		private void OnDockedSelectorChanged(object sender, EventArgs e)
		{
			sourceChart.Titles[0].DockArea = m_dockedSelector.DockArea;
			m_panelWork.Invalidate();
		}
	
		/// <summary>
		/// Needs m_wizard, which is only assigned in Load.
		/// </summary>
		private void OnPaintPreview(object sender, PaintEventArgs e)
		{
			m_wizard.PaintChartInPane(e.Graphics, m_panelWork);
		}

		/// <summary>
		/// Clearing the box sets the title to the empty string and disables the other controls. The
		/// first non-empty character turns them back on.
		/// </summary>
		private void OnTextChanged(object sender, EventArgs e)
		{
			string text = m_textBoxTitle.Text;
			if (text.Length>0)
			{
				((Title)sourceChart.Titles[0]).Text = text;
				if (!m_dockedSelector.Enabled)
				{
					EnableControls(true);
				}
			}
			else
			{
				((Title)sourceChart.Titles[0]).Text=string.Empty;
				EnableControls(false);
			}
			m_panelWork.Invalidate();
		}

		private void OnRadioButtonChanged(object sender, EventArgs e)
		{
			RadioButton rb = (RadioButton)sender;
			if (rb == m_radioNear)
				((Title)sourceChart.Titles[0]).Alignment = StringAlignment.Near;
			else if (rb == m_radioCenter)
				((Title)sourceChart.Titles[0]).Alignment = StringAlignment.Center;
			else if (rb == m_radioFar)
				((Title)sourceChart.Titles[0]).Alignment = StringAlignment.Far;
			m_panelWork.Invalidate();
		}

		/// <summary>
		/// The preview is redrawn even when the dialog is cancelled.
		/// </summary>
		private void OnChangeFont(object sender, EventArgs e)
		{
			FontDialog fd = new FontDialog();
			fd.Font = ((Title)sourceChart.Titles[0]).Font;
			if (fd.ShowDialog()==DialogResult.OK)
			{
				((Title)sourceChart.Titles[0]).Font = fd.Font;
			}
			m_panelWork.Invalidate();
		}
		#endregion
	}
}
