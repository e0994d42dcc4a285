/*
 * An abstract wizard page that edits one chart axis in place, with a show/hide link, a title box,
 * a gridline list, and a label format box with a decimals spinner. Load copies the axis state into
 * these controls, then calls the subclass's InitControls and RefreshState. Each change handler
 * writes straight to CurrentAxis and then invalidates WorkPanel. WorkPanel's Paint handler asks
 * the stored Wizard to draw the chart, so the preview tracks every edit. Setting control values
 * during Load raises those same handlers, so the axis is written while Load runs.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace SysaVo.ChartFX.Wizard
{
/// <summary>
/// Base for the axis pages; a subclass must set CurrentAxis and AxisTitle through its
/// IWizardPage.Chart setter before Load runs, since Load reads both without null checks.
/// </summary>
[ToolboxItem(false)]
public abstract class AxisPage : System.Windows.Forms.UserControl, IWizardPage
{
	internal SysaVo.ChartFX.Wizard.WizardPanel WorkPanel;
	private SysaVo.ChartFX.Wizard.WizardPanel ActionAreaPanel;
	private SysaVo.ChartFX.Wizard.WizardPanel ControlsPanel;
	private SysaVo.ChartFX.Wizard.WizardPanel GridPanel;
	internal SysaVo.ChartFX.Wizard.WizardPanel FormatPanel;
	private SysaVo.ChartFX.Wizard.WizardPanel TitlePanel;
	private System.Windows.Forms.LinkLabel ShowLink;
	internal System.Windows.Forms.TextBox TitleBox;
	internal SysaVo.ChartFX.Wizard.ImageListBox GridList;
	private SysaVo.ChartFX.Wizard.WizardPanel WorkAreaPanel;
	private SysaVo.ChartFX.Wizard.WizardPanel OptionsPanel;
	internal System.Windows.Forms.NumericUpDown DecimalsBox;
	internal System.Windows.Forms.ComboBox FormatBox;
	internal System.Windows.Forms.Label DecimalsLabel;
	private Wizard m_wiz;
	/// <summary>
	/// Stored by the IWizardPage.Chart setter; nothing in this class reads it.
	/// </summary>
	internal Chart CurrentChart;
	/// <summary>
	/// The live axis every handler edits; this class never assigns it.
	/// </summary>
	internal Axis CurrentAxis;
	internal string AxisTitle;

	private System.ComponentModel.Container components = null;

	protected AxisPage()
	{
		this.InitializeComponent();
	}
	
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

	#region Component Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent() {
        this.WorkAreaPanel = new SysaVo.ChartFX.Wizard.WizardPanel();
        this.WorkPanel = new SysaVo.ChartFX.Wizard.WizardPanel();
        this.ActionAreaPanel = new SysaVo.ChartFX.Wizard.WizardPanel();
        this.GridPanel = new SysaVo.ChartFX.Wizard.WizardPanel();
        this.GridList = new SysaVo.ChartFX.Wizard.ImageListBox();
        this.FormatPanel = new SysaVo.ChartFX.Wizard.WizardPanel();
        this.DecimalsLabel = new System.Windows.Forms.Label();
        this.FormatBox = new System.Windows.Forms.ComboBox();
        this.DecimalsBox = new System.Windows.Forms.NumericUpDown();
        this.TitlePanel = new SysaVo.ChartFX.Wizard.WizardPanel();
        this.TitleBox = new System.Windows.Forms.TextBox();
        this.OptionsPanel = new SysaVo.ChartFX.Wizard.WizardPanel();
        this.ShowLink = new System.Windows.Forms.LinkLabel();
        this.ControlsPanel = new SysaVo.ChartFX.Wizard.WizardPanel();
        this.WorkAreaPanel.SuspendLayout();
        this.ActionAreaPanel.SuspendLayout();
        this.GridPanel.SuspendLayout();
        this.FormatPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.DecimalsBox)).BeginInit();
        this.TitlePanel.SuspendLayout();
        this.OptionsPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // WorkAreaPanel
        // 
        this.WorkAreaPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.WorkAreaPanel.BackColor = System.Drawing.Color.FromArgb(((byte)(248)), ((byte)(248)), ((byte)(250)));
        this.WorkAreaPanel.BorderType = (SysaVo.ChartFX.Wizard.BorderTypes.Bottom | SysaVo.ChartFX.Wizard.BorderTypes.Right | SysaVo.ChartFX.Wizard.BorderTypes.Auto);
        this.WorkAreaPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
        this.WorkPanel,
        this.ActionAreaPanel,
        this.ControlsPanel});
        this.WorkAreaPanel.Name = "wizardPanel15";
        this.WorkAreaPanel.Size = new System.Drawing.Size(488, 328);
        this.WorkAreaPanel.Style = SysaVo.ChartFX.Wizard.PanelStyle.WorkArea;
        this.WorkAreaPanel.TabIndex = 2;
        this.WorkAreaPanel.Text = null;
        // 
        // WorkPanel
        // 
        this.WorkPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.WorkPanel.BackColor = System.Drawing.Color.FromArgb(((byte)(215)), ((byte)(215)), ((byte)(225)));
        this.WorkPanel.ColorStyle = SysaVo.ChartFX.Wizard.ColorStyle.Light50;
        this.WorkPanel.Location = new System.Drawing.Point(151, 31);
        this.WorkPanel.Name = "m_panelWork";
        this.WorkPanel.Size = new System.Drawing.Size(329, 289);
        this.WorkPanel.Style = SysaVo.ChartFX.Wizard.PanelStyle.WorkArea;
        this.WorkPanel.TabIndex = 3;
        this.WorkPanel.Text = null;
        this.WorkPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.work_Paint);
        // 
        // ActionAreaPanel
        // 
        this.ActionAreaPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)));
        this.ActionAreaPanel.BackColor = System.Drawing.Color.FromArgb(((byte)(180)), ((byte)(180)), ((byte)(200)));
        this.ActionAreaPanel.BorderType = (SysaVo.ChartFX.Wizard.BorderTypes.Bottom | SysaVo.ChartFX.Wizard.BorderTypes.Right | SysaVo.ChartFX.Wizard.BorderTypes.Auto);
        this.ActionAreaPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
        this.GridPanel,
        this.FormatPanel,
        this.TitlePanel,
        this.OptionsPanel});
        this.ActionAreaPanel.Location = new System.Drawing.Point(8, 8);
        this.ActionAreaPanel.Name = "m_panelActionArea";
        this.ActionAreaPanel.Size = new System.Drawing.Size(144, 312);
        this.ActionAreaPanel.Style = SysaVo.ChartFX.Wizard.PanelStyle.ActionArea;
        this.ActionAreaPanel.TabIndex = 1;
        this.ActionAreaPanel.Text = null;
        // 
        // GridPanel
        // 
        this.GridPanel.BackColor = System.Drawing.Color.FromArgb(((byte)(248)), ((byte)(248)), ((byte)(250)));
        this.GridPanel.BorderType = (SysaVo.ChartFX.Wizard.BorderTypes.Bottom | SysaVo.ChartFX.Wizard.BorderTypes.Right | SysaVo.ChartFX.Wizard.BorderTypes.Auto);
        this.GridPanel.ColorStyle = SysaVo.ChartFX.Wizard.ColorStyle.Light75;
        this.GridPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
        this.GridList});
        this.GridPanel.Location = new System.Drawing.Point(8, 119);
        this.GridPanel.Name = "wizardPanel3";
        this.GridPanel.Size = new System.Drawing.Size(128, 84);
        this.GridPanel.Style = SysaVo.ChartFX.Wizard.PanelStyle.Action;
        this.GridPanel.TabIndex = 6;
        this.GridPanel.Text = "Grid:";
        this.GridPanel.Visible = false;
        // 
        // GridList
        // 
        this.GridList.BackColor = System.Drawing.Color.FromArgb(((byte)(240)), ((byte)(240)), ((byte)(243)));
        this.GridList.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.GridList.Dock = System.Windows.Forms.DockStyle.Fill;
        this.GridList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
        this.GridList.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.GridList.ForeColor = System.Drawing.Color.Gray;
        this.GridList.IntegralHeight = false;
        this.GridList.ItemHeight = 20;
        this.GridList.Location = new System.Drawing.Point(1, 23);
        this.GridList.Name = "m_listGrid";
        this.GridList.Size = new System.Drawing.Size(126, 60);
        this.GridList.TabIndex = 1;
        this.GridList.SelectedIndexChanged += new System.EventHandler(this.OnGridChanged);
        // 
        // FormatPanel
        // 
        this.FormatPanel.BackColor = System.Drawing.Color.FromArgb(((byte)(248)), ((byte)(248)), ((byte)(250)));
        this.FormatPanel.BorderType = (SysaVo.ChartFX.Wizard.BorderTypes.Bottom | SysaVo.ChartFX.Wizard.BorderTypes.Right | SysaVo.ChartFX.Wizard.BorderTypes.Auto);
        this.FormatPanel.ColorStyle = SysaVo.ChartFX.Wizard.ColorStyle.Light75;
        this.FormatPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
        this.DecimalsLabel,
        this.FormatBox,
        this.DecimalsBox});
        this.FormatPanel.Location = new System.Drawing.Point(8, 205);
        this.FormatPanel.Name = "wizardPanel4";
        this.FormatPanel.Size = new System.Drawing.Size(128, 104);
        this.FormatPanel.Style = SysaVo.ChartFX.Wizard.PanelStyle.Action;
        this.FormatPanel.TabIndex = 7;
        this.FormatPanel.Text = "Format:";
        this.FormatPanel.Visible = false;
        // 
        // DecimalsLabel
        // 
        this.DecimalsLabel.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.DecimalsLabel.Location = new System.Drawing.Point(11, 67);
        this.DecimalsLabel.Name = "m_labelDecimals";
        this.DecimalsLabel.Size = new System.Drawing.Size(63, 17);
        this.DecimalsLabel.TabIndex = 2;
        this.DecimalsLabel.Text = "Decimals:";
        // 
        // FormatBox
        // 
        this.FormatBox.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.FormatBox.Location = new System.Drawing.Point(10, 32);
        this.FormatBox.Name = "m_cbFormat";
        this.FormatBox.Size = new System.Drawing.Size(110, 24);
        this.FormatBox.TabIndex = 1;
        this.FormatBox.SelectedIndexChanged += new System.EventHandler(this.OnFormatChanged);
        // 
        // DecimalsBox
        // 
        this.DecimalsBox.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.DecimalsBox.Location = new System.Drawing.Point(79, 65);
        this.DecimalsBox.Name = "m_udDecimals";
        this.DecimalsBox.Size = new System.Drawing.Size(41, 20);
        this.DecimalsBox.TabIndex = 0;
        this.DecimalsBox.ValueChanged += new System.EventHandler(this.OnDecimalsChanged);
        // 
        // TitlePanel
        // 
        this.TitlePanel.BackColor = System.Drawing.Color.FromArgb(((byte)(248)), ((byte)(248)), ((byte)(250)));
        this.TitlePanel.BorderType = (SysaVo.ChartFX.Wizard.BorderTypes.Bottom | SysaVo.ChartFX.Wizard.BorderTypes.Right | SysaVo.ChartFX.Wizard.BorderTypes.Auto);
        this.TitlePanel.ColorStyle = SysaVo.ChartFX.Wizard.ColorStyle.Light75;
        this.TitlePanel.Controls.AddRange(new System.Windows.Forms.Control[] {
        this.TitleBox});
        this.TitlePanel.Location = new System.Drawing.Point(8, 59);
        this.TitlePanel.Name = "wizardPanel2";
        this.TitlePanel.Size = new System.Drawing.Size(128, 58);
        this.TitlePanel.Style = SysaVo.ChartFX.Wizard.PanelStyle.Action;
        this.TitlePanel.TabIndex = 5;
        this.TitlePanel.Text = "Title:";
        this.TitlePanel.Visible = false;
        // 
        // TitleBox
        // 
        this.TitleBox.Location = new System.Drawing.Point(10, 30);
        this.TitleBox.Name = "m_textBoxTitle";
        this.TitleBox.Size = new System.Drawing.Size(109, 20);
        this.TitleBox.TabIndex = 0;
        this.TitleBox.Text = "";
        this.TitleBox.TextChanged += new System.EventHandler(this.OnTitleChanged);
        // 
        // OptionsPanel
        // 
        this.OptionsPanel.BackColor = System.Drawing.Color.FromArgb(((byte)(215)), ((byte)(215)), ((byte)(225)));
        this.OptionsPanel.BorderType = (SysaVo.ChartFX.Wizard.BorderTypes.Bottom | SysaVo.ChartFX.Wizard.BorderTypes.Right | SysaVo.ChartFX.Wizard.BorderTypes.Auto);
        this.OptionsPanel.ColorStyle = SysaVo.ChartFX.Wizard.ColorStyle.Light50;
        this.OptionsPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
        this.ShowLink});
        this.OptionsPanel.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.OptionsPanel.Location = new System.Drawing.Point(8, 8);
        this.OptionsPanel.Name = "wizardPanel1";
        this.OptionsPanel.Size = new System.Drawing.Size(129, 49);
        this.OptionsPanel.Style = SysaVo.ChartFX.Wizard.PanelStyle.Action;
        this.OptionsPanel.TabIndex = 4;
        this.OptionsPanel.Text = "Axis";
        // 
        // ShowLink
        // 
        this.ShowLink.ActiveLinkColor = System.Drawing.Color.Black;
        this.ShowLink.BackColor = System.Drawing.Color.Transparent;
        this.ShowLink.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.ShowLink.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.ShowLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
        this.ShowLink.LinkColor = System.Drawing.Color.FromArgb(((byte)(142)), ((byte)(142)), ((byte)(164)));
        this.ShowLink.Location = new System.Drawing.Point(6, 28);
        this.ShowLink.Name = "m_linkShowAxis";
        this.ShowLink.Size = new System.Drawing.Size(117, 14);
        this.ShowLink.TabIndex = 3;
        this.ShowLink.TabStop = true;
        this.ShowLink.Text = "• Show";
        this.ShowLink.VisitedLinkColor = System.Drawing.Color.FromArgb(((byte)(142)), ((byte)(142)), ((byte)(164)));
        this.ShowLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnTurnOnOff);
        // 
        // ControlsPanel
        // 
        this.ControlsPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.ControlsPanel.BackColor = System.Drawing.Color.Transparent;
        this.ControlsPanel.Location = new System.Drawing.Point(151, 8);
        this.ControlsPanel.Name = "m_panelControls";
        this.ControlsPanel.Size = new System.Drawing.Size(329, 24);
        this.ControlsPanel.Style = SysaVo.ChartFX.Wizard.PanelStyle.MainControls;
        this.ControlsPanel.TabIndex = 2;
        this.ControlsPanel.Text = null;
        // 
        // AxisPage
        // 
        this.Controls.AddRange(new System.Windows.Forms.Control[] {
        this.WorkAreaPanel});
        this.Name = "AxisPage";
        this.Size = new System.Drawing.Size(488, 328);
        this.WorkAreaPanel.ResumeLayout(false);
        this.ActionAreaPanel.ResumeLayout(false);
        this.GridPanel.ResumeLayout(false);
        this.FormatPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.DecimalsBox)).EndInit();
        this.TitlePanel.ResumeLayout(false);
        this.OptionsPanel.ResumeLayout(false);
        this.ResumeLayout(false);

    }
	#endregion
	// IWizardPage implementation
	void IWizardPage.Load(Wizard w, PageInfo info)
	{
		// work_Paint draws through this Wizard, so any paint before Load would find it null.
		this.m_wiz = w;

		this.OptionsPanel.Text = this.AxisTitle;

		// List order is the contract with OnGridChanged: 0 no gridlines, 1 gridlines, 2 gridlines
		// plus interlaced.
		ListBox.ObjectCollection items = this.GridList.Items;
		items.Add("None");
		items.Add("Normal");
		items.Add("Interlaced");
		this.GridList.ImageOffset = 6;
		// Interlaced is only consulted when Gridlines is on, so an axis with Interlaced set but no
		// gridlines shows as "None".
		if(!this.CurrentAxis.Gridlines)
			this.GridList.SelectedIndex = 0;
		else
		{
			// Changing SelectedIndex from its initial -1 raises OnGridChanged. So an axis with
			// Interlaced set but no gridlines has Interlaced cleared here when index 0 is chosen.
			if(!this.CurrentAxis.Interlaced)
				this.GridList.SelectedIndex = 1;
			else
				this.GridList.SelectedIndex = 2;
		}
		
		// Item order must match the indices handled in OnFormatChanged; any format not listed
		// falls back to "None" in the list while the axis keeps its own value.
		ComboBox.ObjectCollection formats = this.FormatBox.Items;
		formats.Add("None");
		formats.Add("Currency");
		formats.Add("Number");
		formats.Add("Percentage");
		formats.Add("Scientific");
		// Setting SelectedIndex here raises OnFormatChanged, which writes the same format back and
		// invalidates the preview.
		switch(this.CurrentAxis.LabelsFormat.Format)
		{
			case SysaVo.ChartFX.AxisFormat.None:
				this.FormatBox.SelectedIndex = 0;
				break;
			case SysaVo.ChartFX.AxisFormat.Currency:
				this.FormatBox.SelectedIndex = 1;
				break;
			case SysaVo.ChartFX.AxisFormat.Number:
				this.FormatBox.SelectedIndex = 2;
				break;
			case SysaVo.ChartFX.AxisFormat.Percentage:
				this.FormatBox.SelectedIndex = 3;
				break;
			case SysaVo.ChartFX.AxisFormat.Scientific:
				this.FormatBox.SelectedIndex = 4;
				break;
			default:
				// Selecting index 0 raises OnFormatChanged, which writes AxisFormat.None. The
				// saved format is written back afterwards so that an unlisted format survives
				// Load.
				AxisFormat keepFormat = this.CurrentAxis.LabelsFormat.Format;
				this.FormatBox.SelectedIndex = 0;
				this.CurrentAxis.LabelsFormat.Format = keepFormat;
				break;
		}
		// Assigning Value raises ArgumentOutOfRangeException if Decimals lies outside the box's
		// Minimum..Maximum.
		this.DecimalsBox.Value = this.CurrentAxis.LabelsFormat.Decimals;
		// A changed Text raises OnTitleChanged, which writes the same title straight back to the
		// axis.
		this.TitleBox.Text = this.CurrentAxis.Title.Text;
		
		// Runs after the shared lists are filled so a subclass can reuse or replace FormatPanel's
		// controls.
		this.InitControls();
		// Panel visibility comes last, after the subclass has had its chance to adjust controls.
		this.RefreshState();
	}
	int IWizardPage.Apply(Wizard w, int step)
	{
		// No changes are held back here: every edit goes straight to CurrentAxis, so Apply only
		// moves on one step.
		return step + 1;
	}
	WizardPageFlags IWizardPage.Flags
	{
		// No page flags are raised for axis pages.
		get{ return 0; }
	}
	Chart IWizardPage.Chart
	{
		set{ this.CurrentChart = value; }
	}
	

	/// <summary>
	/// Called exactly once per Load, after every shared control holds the axis values and before
	/// RefreshState sets panel visibility.
	/// </summary>
	protected abstract void InitControls();

	/// <summary>
	/// Title, grid and format panels are shown only while the axis is visible; the link text names
	/// the opposite action.
	/// </summary>
	private void RefreshState()
	{
		bool b = this.CurrentAxis.Visible;
		this.TitlePanel.Visible = b;
		this.GridPanel.Visible = b;
		this.FormatPanel.Visible = b;
		// This replaces the designer's fixed link text on every call. For example, a visible axis
		// titled "Y Axis" shows "• Hide Y Axis", and a hidden one shows "• Show Y Axis".
		this.ShowLink.Text = (!b ? "• Show " : "• Hide ") + this.AxisTitle;
	}
	private void work_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
	{
		// Every handler's Invalidate ends here, so the preview redraws from the axis state as it
		// stands at that moment.
		this.m_wiz.PaintChartInPane(e.Graphics, this.WorkPanel);
	}
	private void OnTurnOnOff(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
	{
		// Toggling the live axis means the preview and the chart change together; RefreshState
		// must follow to keep panels in step.
		this.CurrentAxis.Visible = !this.CurrentAxis.Visible;
		this.RefreshState();
		this.WorkPanel.Invalidate();
	}
	private void OnGridChanged(object sender, System.EventArgs e)
	{
		// The indices follow the item order added in Load. A SelectedIndex of -1 matches no case,
		// so both flags stay as they are and only the repaint runs.
		switch(this.GridList.SelectedIndex)
		{
			case 0:
				this.CurrentAxis.Gridlines = false;
				this.CurrentAxis.Interlaced = false;
				break;
			case 1:
				this.CurrentAxis.Gridlines = true;
				this.CurrentAxis.Interlaced = false;
				break;
			case 2:
				this.CurrentAxis.Gridlines = true;
				this.CurrentAxis.Interlaced = true;
				break;
		}
		this.WorkPanel.Invalidate();
	}
	private void OnFormatChanged(object sender, System.EventArgs e)
	{
		// An index of -1 or beyond 4 leaves the format as it was but still repaints.
		switch(this.FormatBox.SelectedIndex)
		{
			case 0:
				this.CurrentAxis.LabelsFormat.Format = AxisFormat.None;
				break;
			case 1:
				this.CurrentAxis.LabelsFormat.Format = AxisFormat.Currency;
				break;
			case 2:
				this.CurrentAxis.LabelsFormat.Format = AxisFormat.Number;
				break;
			case 3:
				this.CurrentAxis.LabelsFormat.Format = AxisFormat.Percentage;
				break;
			case 4:
				this.CurrentAxis.LabelsFormat.Format = AxisFormat.Scientific;
				break;
		}
		this.WorkPanel.Invalidate();
	}
	private void OnDecimalsChanged(object sender, System.EventArgs e)
	{
		// NumericUpDown yields a decimal; the cast drops any fraction, so DecimalPlaces above zero
		// would be truncated.
		this.CurrentAxis.LabelsFormat.Decimals = (int)this.DecimalsBox.Value;
		// The repaint follows the write so that the preview shows labels with the new decimal
		// count.
		this.WorkPanel.Invalidate();
	}
	private void OnTitleChanged(object sender, System.EventArgs e)
	{
		// The text is copied on every TextChanged, so the axis title follows each keystroke rather
		// than waiting for Apply.
		this.CurrentAxis.Title.Text = this.TitleBox.Text;
		this.WorkPanel.Invalidate();
	}
}

}
