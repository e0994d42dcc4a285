/*
 * Wizard pages that let the user show or hide one chart tool and edit its dock position, border
 * and alignment, with the chart repainted in a preview pane after each edit. ToolsPage builds the
 * shared layout and handles show/hide, docking and border; LegendsPage and DataViewPage supply the
 * tool through ToolName, ToolVisible and BarClient, and attach their own alignment handlers in
 * Init. The chart must be assigned through IWizardPage.Chart before Load, because Load and every
 * derived member read it. Each edit is written straight to the chart objects, so Apply has nothing
 * left to store.
 */
using SysaVo.ChartFX;
using SysaVo.ChartFX.Base;

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SysaVo.ChartFX.Wizard
{
	/// <summary>
	/// A template class for pages in the <see cref="Wizard"/> dialog.
	/// </summary>
	[ToolboxItem(false)]
	public abstract class ToolsPage : UserControl, IWizardPage
	{
		private System.Windows.Forms.LinkLabel m_linkShowLegendTool;
		private System.Windows.Forms.RadioButton m_radioNone;
		private System.Windows.Forms.RadioButton m_radioInternal;
		private System.Windows.Forms.RadioButton m_radioExternal;
		private WizardPanel wizardPanel1;
		private WizardPanel wizardPanel5;
		/// <summary>
		/// Protected internal so derived pages can set these controls from their tool and attach
		/// their own handlers; the base page gives alignment no behaviour.
		/// </summary>
		protected internal System.Windows.Forms.RadioButton m_radioNear;
		protected internal System.Windows.Forms.RadioButton m_radioFar;
		protected internal System.Windows.Forms.RadioButton m_radioCenter;
		protected internal System.Windows.Forms.RadioButton m_radioSpread;
		protected internal WizardPanel m_panelWork;
		private WizardPanel wizardPanel6;
		private WizardPanel m_panelControls;
		private WizardPanel wizardPanel2;
		private WizardPanel wizardPanel3;
		private WizardPanel wizardPanel4;

		protected internal System.Windows.Forms.CheckBox m_checkDataViewInterlaced;
		protected internal System.Windows.Forms.CheckBox m_checkDataViewHeader;

		private DockedSelector m_dockedSelector;

		internal Chart chart;

		/// <summary>
		/// Private member to store the <see cref="Wizard"/> instance we belong to.
		/// </summary>
		private Wizard m_wizard;

		/// <summary>
		/// The bar client that is associated with this page.
		/// </summary>
		private IBarClient m_barClient;

		/// <summary>
		/// Override this method from a derived class to perform any initialization that this page needs.
		/// </summary>
		protected abstract void Init();

		/// <summary>
		/// Override this property from a derived class to return the tool name.
		/// </summary>
		protected abstract string ToolName{get;}

		/// <summary>
		/// Override this property from a derived class to return the visibility of the tool.
		/// </summary>
		protected abstract bool ToolVisible{get; set;}

		/// <summary>
		/// Override this property from a derived class to return the tool's bar client.
		/// </summary>
		protected abstract IBarClient BarClient{get;}


		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="ToolsPage"/> class.
		/// </summary>
		protected ToolsPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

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

		#region Windows.Forms Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.wizardPanel4 = new WizardPanel();
			this.m_radioExternal = new System.Windows.Forms.RadioButton();
			this.m_radioInternal = new System.Windows.Forms.RadioButton();
			this.m_radioNone = new System.Windows.Forms.RadioButton();
			this.wizardPanel2 = new WizardPanel();
			this.m_dockedSelector = new SysaVo.ChartFX.Wizard.DockedSelector();
			this.wizardPanel1 = new WizardPanel();
			this.m_linkShowLegendTool = new System.Windows.Forms.LinkLabel();
			this.wizardPanel3 = new WizardPanel();
			this.m_radioSpread = new System.Windows.Forms.RadioButton();
			this.m_radioCenter = new System.Windows.Forms.RadioButton();
			this.m_radioFar = new System.Windows.Forms.RadioButton();
			this.m_radioNear = new System.Windows.Forms.RadioButton();
			this.wizardPanel5 = new WizardPanel();
			this.m_panelWork = new WizardPanel();
			this.wizardPanel6 = new WizardPanel();
			this.m_panelControls = new WizardPanel();
			this.m_checkDataViewInterlaced = new System.Windows.Forms.CheckBox();
			this.m_checkDataViewHeader = new System.Windows.Forms.CheckBox();
			this.wizardPanel4.SuspendLayout();
			this.wizardPanel2.SuspendLayout();
			this.wizardPanel1.SuspendLayout();
			this.wizardPanel3.SuspendLayout();
			this.wizardPanel5.SuspendLayout();
			this.wizardPanel6.SuspendLayout();
			this.m_panelControls.SuspendLayout();
			this.SuspendLayout();
			// 
			// wizardPanel4
			// 
			this.wizardPanel4.BackColor = System.Drawing.Color.FromArgb(248, 248, 250);
			this.wizardPanel4.BorderType = SysaVo.ChartFX.Wizard.BorderTypes.Right | SysaVo.ChartFX.Wizard.BorderTypes.Bottom | SysaVo.ChartFX.Wizard.BorderTypes.Auto;
			this.wizardPanel4.ColorStyle = SysaVo.ChartFX.Wizard.ColorStyle.Light75;
			this.wizardPanel4.Controls.AddRange(new System.Windows.Forms.Control[] {
																																							 this.m_radioExternal,
																																							 this.m_radioInternal,
																																							 this.m_radioNone});
			this.wizardPanel4.Location = new System.Drawing.Point(8, 224);
			this.wizardPanel4.Name = "wizardPanel4";
			this.wizardPanel4.Size = new System.Drawing.Size(128, 81);
			this.wizardPanel4.Style = PanelStyle.Action;
			this.wizardPanel4.TabIndex = 3;
			this.wizardPanel4.Text = "Tool Border:";
			this.wizardPanel4.Visible = false;
			// 
			// m_radioExternal
			// 
			this.m_radioExternal.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_radioExternal.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_radioExternal.Location = new System.Drawing.Point(8, 61);
			this.m_radioExternal.Name = "m_radioExternal";
			this.m_radioExternal.Size = new System.Drawing.Size(104, 16);
			this.m_radioExternal.TabIndex = 3;
			this.m_radioExternal.Text = "External";
			this.m_radioExternal.CheckedChanged += new System.EventHandler(this.OnBorderRadioChanged);
			// 
			// m_radioInternal
			// 
			this.m_radioInternal.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_radioInternal.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_radioInternal.Location = new System.Drawing.Point(8, 45);
			this.m_radioInternal.Name = "m_radioInternal";
			this.m_radioInternal.Size = new System.Drawing.Size(104, 16);
			this.m_radioInternal.TabIndex = 2;
			this.m_radioInternal.Text = "Internal";
			this.m_radioInternal.CheckedChanged += new System.EventHandler(this.OnBorderRadioChanged);
			// 
			// m_radioNone
			// 
			this.m_radioNone.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_radioNone.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_radioNone.Location = new System.Drawing.Point(8, 29);
			this.m_radioNone.Name = "m_radioNone";
			this.m_radioNone.Size = new System.Drawing.Size(56, 16);
			this.m_radioNone.TabIndex = 1;
			this.m_radioNone.Text = "None";
			this.m_radioNone.CheckedChanged += new System.EventHandler(this.OnBorderRadioChanged);
			// 
			// wizardPanel2
			// 
			this.wizardPanel2.BackColor = System.Drawing.Color.FromArgb(248, 248, 250);
			this.wizardPanel2.BorderType = SysaVo.ChartFX.Wizard.BorderTypes.Right | SysaVo.ChartFX.Wizard.BorderTypes.Bottom | SysaVo.ChartFX.Wizard.BorderTypes.Auto;
			this.wizardPanel2.ColorStyle = SysaVo.ChartFX.Wizard.ColorStyle.Light75;
			this.wizardPanel2.Controls.AddRange(new System.Windows.Forms.Control[] {
																																							 this.m_dockedSelector});
			this.wizardPanel2.Location = new System.Drawing.Point(8, 59);
			this.wizardPanel2.Name = "wizardPanel2";
			this.wizardPanel2.Size = new System.Drawing.Size(128, 95);
			this.wizardPanel2.Style = PanelStyle.Action;
			this.wizardPanel2.TabIndex = 1;
			this.wizardPanel2.Text = "Position:";
			this.wizardPanel2.Visible = false;
			// 
			// m_dockedSelector
			// 
			this.m_dockedSelector.BackColor = System.Drawing.Color.Transparent;
			this.m_dockedSelector.DockArea = SysaVo.ChartFX.DockArea.Bottom;
			this.m_dockedSelector.Location = new System.Drawing.Point(39, 34);
			this.m_dockedSelector.Name = "m_dockedSelector";
			this.m_dockedSelector.Size = new System.Drawing.Size(49, 49);
			this.m_dockedSelector.TabIndex = 0;
			this.m_dockedSelector.TabStop = false;
			this.m_dockedSelector.DockedChanged += new System.EventHandler(this.OnDockedChanged);
			// 
			// wizardPanel1
			// 
			this.wizardPanel1.BackColor = System.Drawing.Color.FromArgb(215, 215, 225);
			this.wizardPanel1.BorderType = SysaVo.ChartFX.Wizard.BorderTypes.Right | SysaVo.ChartFX.Wizard.BorderTypes.Bottom | SysaVo.ChartFX.Wizard.BorderTypes.Auto;
			this.wizardPanel1.ColorStyle = SysaVo.ChartFX.Wizard.ColorStyle.Light50;
			this.wizardPanel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																																							 this.m_linkShowLegendTool});
			this.wizardPanel1.Location = new System.Drawing.Point(8, 8);
			this.wizardPanel1.Name = "wizardPanel1";
			this.wizardPanel1.Size = new System.Drawing.Size(129, 49);
			this.wizardPanel1.Style = PanelStyle.Action;
			this.wizardPanel1.TabIndex = 0;
			this.wizardPanel1.Text = "Legend Box";
			// 
			// m_linkShowLegendTool
			// 
			this.m_linkShowLegendTool.ActiveLinkColor = System.Drawing.Color.Black;
			this.m_linkShowLegendTool.BackColor = System.Drawing.Color.Transparent;
			this.m_linkShowLegendTool.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_linkShowLegendTool.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_linkShowLegendTool.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.m_linkShowLegendTool.LinkColor = System.Drawing.Color.FromArgb(((System.Byte)(142)), ((System.Byte)(142)), ((System.Byte)(164)));
			this.m_linkShowLegendTool.Location = new System.Drawing.Point(6, 28);
			this.m_linkShowLegendTool.Name = "m_linkShowLegendTool";
			this.m_linkShowLegendTool.Size = new System.Drawing.Size(117, 14);
			this.m_linkShowLegendTool.TabIndex = 3;
			this.m_linkShowLegendTool.TabStop = true;
			this.m_linkShowLegendTool.Text = "• Show Legend Box";
			this.m_linkShowLegendTool.VisitedLinkColor = System.Drawing.Color.FromArgb(((System.Byte)(142)), ((System.Byte)(142)), ((System.Byte)(164)));
			this.m_linkShowLegendTool.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnShowToolClicked);
			// 
			// wizardPanel3
			// 
			this.wizardPanel3.BackColor = System.Drawing.Color.FromArgb(248, 248, 250);
			this.wizardPanel3.BorderType = SysaVo.ChartFX.Wizard.BorderTypes.Right | SysaVo.ChartFX.Wizard.BorderTypes.Bottom | SysaVo.ChartFX.Wizard.BorderTypes.Auto;
			this.wizardPanel3.ColorStyle = SysaVo.ChartFX.Wizard.ColorStyle.Light75;
			this.wizardPanel3.Controls.AddRange(new System.Windows.Forms.Control[] {
																																							 this.m_radioSpread,
																																							 this.m_radioCenter,
																																							 this.m_radioFar,
																																							 this.m_radioNear});
			this.wizardPanel3.Location = new System.Drawing.Point(8, 156);
			this.wizardPanel3.Name = "wizardPanel3";
			this.wizardPanel3.Size = new System.Drawing.Size(128, 66);
			this.wizardPanel3.Style = PanelStyle.Action;
			this.wizardPanel3.TabIndex = 2;
			this.wizardPanel3.Text = "Alignment:";
			this.wizardPanel3.Visible = false;
			// 
			// m_radioSpread
			// 
			this.m_radioSpread.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_radioSpread.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_radioSpread.Location = new System.Drawing.Point(61, 45);
			this.m_radioSpread.Name = "m_radioSpread";
			this.m_radioSpread.Size = new System.Drawing.Size(63, 16);
			this.m_radioSpread.TabIndex = 3;
			this.m_radioSpread.Text = "Spread";
			// 
			// m_radioCenter
			// 
			this.m_radioCenter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_radioCenter.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_radioCenter.Location = new System.Drawing.Point(61, 29);
			this.m_radioCenter.Name = "m_radioCenter";
			this.m_radioCenter.Size = new System.Drawing.Size(64, 16);
			this.m_radioCenter.TabIndex = 2;
			this.m_radioCenter.Text = "Center";
			// 
			// m_radioFar
			// 
			this.m_radioFar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_radioFar.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_radioFar.Location = new System.Drawing.Point(8, 45);
			this.m_radioFar.Name = "m_radioFar";
			this.m_radioFar.Size = new System.Drawing.Size(56, 16);
			this.m_radioFar.TabIndex = 1;
			this.m_radioFar.Text = "Far";
			// 
			// m_radioNear
			// 
			this.m_radioNear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_radioNear.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_radioNear.Location = new System.Drawing.Point(8, 29);
			this.m_radioNear.Name = "m_radioNear";
			this.m_radioNear.Size = new System.Drawing.Size(56, 16);
			this.m_radioNear.TabIndex = 0;
			this.m_radioNear.Text = "Near";
			// 
			// wizardPanel5
			// 
			this.wizardPanel5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.wizardPanel5.BackColor = System.Drawing.Color.FromArgb(248, 248, 250);
			this.wizardPanel5.BorderType = SysaVo.ChartFX.Wizard.BorderTypes.Right | SysaVo.ChartFX.Wizard.BorderTypes.Bottom | SysaVo.ChartFX.Wizard.BorderTypes.Auto;
			this.wizardPanel5.Controls.AddRange(new System.Windows.Forms.Control[] {
																																							 this.m_panelWork,
																																							 this.wizardPanel6,
																																							 this.m_panelControls});
			this.wizardPanel5.ForeColor = System.Drawing.Color.FromArgb(142, 142, 164);
			this.wizardPanel5.Name = "wizardPanel5";
			this.wizardPanel5.Size = new System.Drawing.Size(488, 328);
			this.wizardPanel5.Style = PanelStyle.WorkArea;
			this.wizardPanel5.TabIndex = 2;
			this.wizardPanel5.Text = null;
			// 
			// m_panelWork
			// 
			this.m_panelWork.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.m_panelWork.BackColor = System.Drawing.Color.FromArgb(215, 215, 225);
			this.m_panelWork.ColorStyle = SysaVo.ChartFX.Wizard.ColorStyle.Light50;
			this.m_panelWork.Location = new System.Drawing.Point(151, 31);
			this.m_panelWork.Name = "m_panelWork";
			this.m_panelWork.Size = new System.Drawing.Size(329, 289);
			this.m_panelWork.Style = PanelStyle.WorkArea;
			this.m_panelWork.TabIndex = 3;
			this.m_panelWork.Text = null;
			this.m_panelWork.Paint += new PaintEventHandler(OnWorkAreaPaintHandler);
			// 
			// wizardPanel6
			// 
			this.wizardPanel6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left));
			this.wizardPanel6.BackColor = System.Drawing.Color.FromArgb(180, 180, 200);
			this.wizardPanel6.BorderType = SysaVo.ChartFX.Wizard.BorderTypes.Right | SysaVo.ChartFX.Wizard.BorderTypes.Bottom | SysaVo.ChartFX.Wizard.BorderTypes.Auto;
			this.wizardPanel6.Controls.AddRange(new System.Windows.Forms.Control[] {
																																							 this.wizardPanel3,
																																							 this.wizardPanel4,
																																							 this.wizardPanel2,
																																							 this.wizardPanel1});
			this.wizardPanel6.Location = new System.Drawing.Point(8, 8);
			this.wizardPanel6.Name = "wizardPanel6";
			this.wizardPanel6.Size = new System.Drawing.Size(144, 312);
			this.wizardPanel6.Style = PanelStyle.ActionArea;
			this.wizardPanel6.TabIndex = 1;
			this.wizardPanel6.Text = null;
			// 
			// m_panelControls
			// 
			this.m_panelControls.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.m_panelControls.BackColor = System.Drawing.Color.Transparent;
			this.m_panelControls.Controls.AddRange(new System.Windows.Forms.Control[] {
																																									this.m_checkDataViewInterlaced,
																																									this.m_checkDataViewHeader});
			this.m_panelControls.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_panelControls.Location = new System.Drawing.Point(151, 8);
			this.m_panelControls.Name = "m_panelControls";
			this.m_panelControls.Size = new System.Drawing.Size(329, 24);
			this.m_panelControls.Style = PanelStyle.MainControls;
			this.m_panelControls.TabIndex = 2;
			this.m_panelControls.Text = null;
			// 
			// m_checkDataViewInterlaced
			// 
			this.m_checkDataViewInterlaced.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.m_checkDataViewInterlaced.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_checkDataViewInterlaced.Location = new System.Drawing.Point(188, 1);
			this.m_checkDataViewInterlaced.Name = "m_checkDataViewInterlaced";
			this.m_checkDataViewInterlaced.Size = new System.Drawing.Size(141, 24);
			this.m_checkDataViewInterlaced.TabIndex = 1;
			this.m_checkDataViewInterlaced.Text = "Interlaced Data View";
			this.m_checkDataViewInterlaced.Visible = false;
			// 
			// m_checkDataViewHeader
			// 
			this.m_checkDataViewHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.m_checkDataViewHeader.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_checkDataViewHeader.Location = new System.Drawing.Point(56, 1);
			this.m_checkDataViewHeader.Name = "m_checkDataViewHeader";
			this.m_checkDataViewHeader.Size = new System.Drawing.Size(120, 24);
			this.m_checkDataViewHeader.TabIndex = 0;
			this.m_checkDataViewHeader.Text = "Data View Header";
			this.m_checkDataViewHeader.Visible = false;
			// 
			// ToolsPage
			// 

			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																																	this.wizardPanel5});
			this.Name = "ToolsPage";
			this.Size = new System.Drawing.Size(488, 328);
			this.wizardPanel4.ResumeLayout(false);
			this.wizardPanel2.ResumeLayout(false);
			this.wizardPanel1.ResumeLayout(false);
			this.wizardPanel3.ResumeLayout(false);
			this.wizardPanel5.ResumeLayout(false);
			this.wizardPanel6.ResumeLayout(false);
			this.m_panelControls.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// BarClient is read once here and cached in m_barClient, which the dock and border
		/// handlers use from then on. The border radios are already wired in InitializeComponent,
		/// so the Checked assignments below fire OnBorderRadioChanged and write the current border
		/// back to the bar. A ToolBorder value outside the three cases leaves every border radio
		/// unchecked.
		/// </summary>
		void IWizardPage.Load(Wizard wizard, PageInfo pageInfo)
		{
			m_wizard = wizard;
			m_barClient = BarClient;
			// set the group box label to the name of the tool
			wizardPanel1.Text = ToolName;
			// do the derived class Init()
			Init();
			// mettez a jour
			UpdateState();
			// set the dock value of the dock selector control
			m_dockedSelector.Docked = m_barClient.Docked;
			switch(m_barClient.Bar.ToolBorder)
			{
				case ToolBorder.None:
					m_radioNone.Checked = true;
					break;
				case ToolBorder.External:
					m_radioExternal.Checked = true;
					break;
				case ToolBorder.Internal:
					m_radioInternal.Checked = true;
					break;
			}
		}

		/// <summary>
		/// Changes reach the chart as they are made, so applying only advances the page index; for
		/// example, 2 returns 3.
		/// </summary>
		int IWizardPage.Apply(Wizard wizard, int index)
		{
			return index+1;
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
				chart = value;
			}
		}

		/// <summary>
		/// The position, alignment and border panels are shown only while the tool is visible, and
		/// the link offers the opposite action; for example, a hidden Legend Box gives "• Show
		/// Legend Box".
		/// </summary>
		private void UpdateState()
		{
			bool visible = ToolVisible;
			wizardPanel2.Visible = visible;
			wizardPanel3.Visible = visible;
			wizardPanel4.Visible = visible;
			m_linkShowLegendTool.Text = (visible ? "• Hide " : "• Show ") + ToolName;
		}

		/// <summary>
		/// Draws the chart into the preview pane and depends on Load having stored m_wizard. Each
		/// handler below invalidates m_panelWork to trigger this repaint.
		/// </summary>
		private void OnWorkAreaPaintHandler(object so, PaintEventArgs ea)
		{
			m_wizard.PaintChartInPane(ea.Graphics, m_panelWork);
		}

		private void OnShowToolClicked(object so, LinkLabelLinkClickedEventArgs ea)
		{
			ToolVisible = !ToolVisible;
			UpdateState();
			m_panelWork.Invalidate();
		}

		private void OnDockedChanged(object so, EventArgs ea)
		{
			m_barClient.Docked = m_dockedSelector.Docked;
			m_panelWork.Invalidate();
		}

		/// <summary>
		/// Shared by all three border radios, so the sender decides the value. Any sender other
		/// than None or Internal maps to External.
		/// </summary>
		private void OnBorderRadioChanged(object so, EventArgs ea)
		{
			RadioButton rChecked = (RadioButton)so;
			if(rChecked == m_radioNone)
				m_barClient.Bar.ToolBorder = ToolBorder.None;
			else if(rChecked == m_radioInternal)
				m_barClient.Bar.ToolBorder = ToolBorder.Internal;
			else
				m_barClient.Bar.ToolBorder = ToolBorder.External;

				m_panelWork.Invalidate();
		}
	}

	/// <summary>
	/// Wizard page for manipulating the LegendBox component.
	/// </summary>
	public class LegendsPage : ToolsPage
	{
		/// <summary>
		/// The radios are set from the legend box alignment before the handlers are attached, so
		/// the initial selection does not write back to the chart. The legend box object is cast to
		/// LegendBoxBase to reach Alignment.
		/// </summary>
		protected override void Init()
		{
			switch(((LegendBoxBase)chart.SerLegBoxObj).Alignment)
			{
				case ToolAlignment.Center:
					m_radioCenter.Checked = true;
					break;
				case ToolAlignment.Far:
					m_radioFar.Checked = true;
					break;
				case ToolAlignment.Near:
					m_radioNear.Checked = true;
					break;
				case ToolAlignment.Spread:
					m_radioSpread.Checked = true;
					break;
			}
			m_radioSpread.CheckedChanged += new EventHandler(OnAlignRadioChanged);
			m_radioCenter.CheckedChanged += new EventHandler(OnAlignRadioChanged);
			m_radioFar.CheckedChanged    += new EventHandler(OnAlignRadioChanged);
			m_radioNear.CheckedChanged   += new EventHandler(OnAlignRadioChanged);
		}

		protected override string ToolName
		{
			get
			{
				return "Legend Box";
			}
		}

		/// <summary>
		/// Visibility is the chart's SerLegBox flag, while BarClient returns the matching
		/// SerLegBoxObj for dock and border edits.
		/// </summary>
		protected override bool ToolVisible
		{
			get
			{
				return chart.SerLegBox;
			}

			set
			{
				chart.SerLegBox = value;
			}
		}

		protected override IBarClient BarClient
		{
			get
			{
				return chart.SerLegBoxObj;
			}
		}

		/// <summary>
		/// Maps the sender to a ToolAlignment. A sender that is not Near, Far or Center falls to
		/// Spread, so the Center default is always overwritten.
		/// </summary>
		private void OnAlignRadioChanged(object so, EventArgs ea)
		{
			RadioButton rChecked = (RadioButton)so;
			ToolAlignment algn = ToolAlignment.Center;
			if(rChecked == m_radioNear)
				algn = ToolAlignment.Near;
			else if(rChecked == m_radioFar)
				algn = ToolAlignment.Far;
			else if(rChecked == m_radioCenter)
				algn = ToolAlignment.Center;
			else
				algn = ToolAlignment.Spread;
			((LegendBoxBase)chart.SerLegBoxObj).Alignment = algn;
			m_panelWork.Invalidate();
		}
	}

	/// <summary>
	/// Wizard page for the data view tool. Besides the shared controls, it shows the header and
	/// interlaced checkboxes that the base layout keeps hidden.
	/// </summary>
	public class DataViewPage : ToolsPage
	{
		/// <summary>
		/// Override this method from a derived class to perform any initialization that this page needs.
		/// </summary>
		protected override void Init()
		{
			m_checkDataViewHeader.Visible = true;
			m_checkDataViewInterlaced.Visible = true;

			// The checkbox and radio states are loaded before any handler is attached, so filling
			// them in does not change the chart. Only Interlaced.On shows as checked; any other
			// value shows unchecked.
			m_checkDataViewHeader.Checked = chart.DataEditorObj.ShowHeader;
			m_checkDataViewInterlaced.Checked = chart.DataEditorObj.Interlaced == Interlaced.On;
			switch(chart.DataEditorObj.Alignment)
			{
				case ToolAlignment.Center:
					m_radioCenter.Checked = true;
					break;
				case ToolAlignment.Far:
					m_radioFar.Checked = true;
					break;
				case ToolAlignment.Near:
					m_radioNear.Checked = true;
					break;
				case ToolAlignment.Spread:
					m_radioSpread.Checked = true;
					break;
			}
			m_checkDataViewInterlaced.CheckedChanged += new EventHandler(OnInterlacedChanged);
			m_checkDataViewHeader.CheckedChanged     += new EventHandler(OnHeaderChanged);
			m_radioSpread.CheckedChanged += new EventHandler(OnAlignRadioChanged);
			m_radioCenter.CheckedChanged += new EventHandler(OnAlignRadioChanged);
			m_radioFar.CheckedChanged    += new EventHandler(OnAlignRadioChanged);
			m_radioNear.CheckedChanged   += new EventHandler(OnAlignRadioChanged);
		}

		protected override string ToolName
		{
			get
			{
				return "Data View";
			}
		}


		/// <summary>
		/// Visibility is the chart's DataEditor flag, while BarClient returns DataEditorObj for
		/// dock and border edits.
		/// </summary>
		protected override bool ToolVisible
		{
			get
			{
				return chart.DataEditor;
			}

			set
			{
				chart.DataEditor = value;
			}
		}

		protected override IBarClient BarClient
		{
			get
			{
				return chart.DataEditorObj;
			}
		}

		private void OnHeaderChanged(object so, EventArgs ea)
		{
			chart.DataEditorObj.ShowHeader = m_checkDataViewHeader.Checked;
			m_panelWork.Invalidate();
		}

		private void OnInterlacedChanged(object so, EventArgs ea)
		{
			// Maps the checkbox back to On or Off only, so any other Interlaced value read in Init
			// is replaced once the box is toggled.
			chart.DataEditorObj.Interlaced = m_checkDataViewInterlaced.Checked ? Interlaced.On : Interlaced.Off;
			m_panelWork.Invalidate();
		}

		/// <summary>
		/// Uses the same mapping as the legend page's handler but writes to the data editor; an
		/// unmatched sender falls to Spread.
		/// </summary>
		private void OnAlignRadioChanged(object so, EventArgs ea)
		{
			RadioButton rChecked = (RadioButton)so;
			ToolAlignment algn = ToolAlignment.Center;
			if(rChecked == m_radioNear)
				algn = ToolAlignment.Near;
			else if(rChecked == m_radioFar)
				algn = ToolAlignment.Far;
			else if(rChecked == m_radioCenter)
				algn = ToolAlignment.Center;
			else
				algn = ToolAlignment.Spread;
			chart.DataEditorObj.Alignment = algn;
			m_panelWork.Invalidate();
		}
	}
}
