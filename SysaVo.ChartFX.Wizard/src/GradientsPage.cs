/*
 * A wizard page that lets the user pick a chart background gradient and its two end colors, with a
 * live preview. The host wizard must set the chart through the IWizardPage.Chart setter before
 * calling Load, because Load reads the chart's current background, fills the list and selects the
 * matching entry. Picking a list entry rewrites the chart's BackObject, Scheme and InsideColor at
 * once. The two color pickers store their choice in fields and also push it into the gradient held
 * in m_gradback. Each change invalidates the preview panel, whose Paint handler asks the wizard to
 * draw the chart.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

using SysaVo.ChartFX;
using SysaVo.ChartFX.Borders;

using SysaVo.ChartFX.Sampler.Resources;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX.Wizard
{	
	[ToolboxItem(false)]
	public class GradientsPage : System.Windows.Forms.UserControl, IWizardPage
	{
		WizardPanel m_wizardPanel1;
		WizardPanel m_wizardPanel2;
		WizardPanel m_wizardPanel3;
		WizardPanel m_wizardPanel4;
		ImageListBox m_listGradients;
		WizardPanel m_panelControls;
		Chart m_wch;
		/// <summary>
		/// Read from the page configuration in Load; when false, the On Series entry is not added
		/// to the list.
		/// </summary>
		bool m_bShowOnSeries = true;
		Wizard m_dlgWizard;
		WizardPanel m_wizardPanel5;
		ColorPicker m_colorPickerFrom;
		ColorPicker m_colorPickerTo;
		/// <summary>
		/// Last colors chosen in the pickers, Color.Empty until the user picks one; they are copied
		/// into each new gradient so a color choice survives switching gradient types.
		/// </summary>
		Color m_colorFrom;
		Color m_colorTo;
		/// <summary>
		/// The gradient currently applied to the chart, or null while None or On Series is
		/// selected; the color pickers edit it directly.
		/// </summary>
		GradientBackground	m_gradback;
		WizardPanel m_wizardPanel6;
		//********************************************************************
		private class GradientOption
		{
			public GradientType	Gradient;
			public string	Description;
			/// <summary>
			/// Marks the On Series entry, which switches the chart to the Web scheme instead of
			/// building a background, so its Gradient value is never used.
			/// </summary>
			public bool	IsOnSeries;

			public GradientOption(GradientType gradientType, string description) : this(gradientType, description, false){}
			public GradientOption(GradientType gradientType, string description, bool series)
			{
				Gradient = gradientType;
				Description = description;
				IsOnSeries = series;
			}

			public override string ToString() { return(Description); }
		}
		//********************************************************************
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		// +++ Constructors
		public GradientsPage()
		{
			// Required for Windows Form Designer support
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
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		void IWizardPage.Load(Wizard wizard, PageInfo pageinfo)
		{
			m_dlgWizard = wizard;
			IFrameAmbient fa = m_wch;
			if(m_wch.BackObject != null && m_wch.BackObject.GetType().Name == "GradientBackground")
			{
				m_gradback = (GradientBackground)m_wch.BackObject;
				m_colorPickerFrom.InitInfo(m_wch, fa.GetElementColor(ElementColor.BackFrom, m_gradback.ColorFrom));
		 		m_colorPickerTo.InitInfo(m_wch, fa.GetElementColor(ElementColor.BackTo, m_gradback.ColorTo));
			}

			else
			{
				m_colorPickerFrom.InitInfo(m_wch, fa.GetElementColor(ElementColor.BackFrom, Color.Empty));
				m_colorPickerTo.InitInfo(m_wch, fa.GetElementColor(ElementColor.BackTo, Color.Empty));
			}	

			XmlElement node = pageinfo.configElement;
			string sValue;
			sValue = ((XmlNode)node).Attributes.GetNamedItem("ShowOnSeries").Value;
			m_bShowOnSeries = sValue == "1";
			ListBox.ObjectCollection items = this.m_listGradients.Items;
			// List order matters: the switch below maps gradient types to indices 0 to 5, and
			// OnGradientSelChanged treats index 0 as None. The -1 type never reaches a
			// GradientBackground because None and On Series are handled before one is built.
			items.Add(new GradientOption((GradientType)(-1),"None"));
			items.Add(new GradientOption(GradientType.Diagonal, "Diagonal"));
			items.Add(new GradientOption(GradientType.Horizontal,"Horizontal"));
			items.Add(new GradientOption(GradientType.DiagonalBack,"Diagonal Back"));
			items.Add(new GradientOption(GradientType.Vertical,"Vertical"));
			if(m_bShowOnSeries)
			{
				items.Add(new GradientOption((GradientType)(-1),"On Series",true));
			}
			// Stays 0 (None) for a background object that is not a GradientBackground; for
			// example, a Horizontal gradient selects index 2.
			int gi = 0;
			if(m_wch.BackObject != null)
			{
				if(m_wch.BackObject is GradientBackground)
				{
					GradientBackground gb = (GradientBackground)m_wch.BackObject;
					GradientType type = gb.Type;
					switch(type)
					{
						case GradientType.Diagonal:		gi = 1; break;
						case GradientType.Horizontal:		gi = 2; break;
						case GradientType.DiagonalBack:		gi = 3; break;
						case GradientType.Vertical:		gi = 4; break;
					}
				}
			}
			else if(m_wch.Scheme == Scheme.Web && m_bShowOnSeries)
			{
				// A Web scheme with no background is shown as On Series only when that entry was
				// added, since index 5 exists only then.
				gi = 5;
			}
			m_listGradients.SelectedIndex = gi;
			// Subscribed after the initial selection so that setting SelectedIndex above does not
			// rebuild the chart's background.
			m_listGradients.SelectedIndexChanged += new EventHandler(OnGradientSelChanged);
		}
		int IWizardPage.Apply(Wizard wizard, int iIndex)
		{
			// Leaves the chart as it is and moves on to the next page index.
			return(iIndex + 1);
		}
		WizardPageFlags IWizardPage.Flags { get { return(0); } }
		Chart IWizardPage.Chart { set { m_wch = value; } }
		// +++ Behaviour
		void OnGradientSelChanged(object sender, System.EventArgs e)
		{
			// Cleared first so the pickers stop editing a gradient the chart no longer uses.
			m_gradback = null;
			if(m_listGradients.SelectedIndex == 0)	// None
			{
				m_wch.BackObject = null;
				m_wch.Scheme = Scheme.Default;
			}
			else
			{
				GradientOption info = m_listGradients.SelectedItem as GradientOption;
				if(info != null)
				{
					if(info.IsOnSeries)
					{
						m_wch.BackObject = null;
						m_wch.Scheme = Scheme.Web;
					}
					else
					{
						m_gradback = new GradientBackground(info.Gradient);
						m_wch.BackObject = m_gradback;
						if(m_wch.Chart3D)
						{
							// In 3D the inside color keeps its RGB but gets alpha 80 so the
							// gradient shows through; in 2D the inside is made fully transparent.
							m_wch.InsideColor = Color.FromArgb(80, m_wch.InsideColor);
						}
						else
							m_wch.InsideColor = Color.Transparent;
						// An empty color means nothing was picked yet, so the new gradient's color
						// stays as constructed.
						if(!m_colorFrom.IsEmpty)
							m_gradback.ColorFrom = m_colorFrom;
						if(!m_colorTo.IsEmpty)
							m_gradback.ColorTo = m_colorTo;
					}
				}
			}	
			// Repaint the preview so OnPreviewAreaPaint redraws the chart with the new settings.
			m_wizardPanel2.Invalidate();
		}

		private void OnPreviewAreaPaint(object sender, PaintEventArgs e)
		{
			m_dlgWizard.PaintChartInPane(e.Graphics, m_wizardPanel2);
		}

		private void OnColorFrom(object sender, EventArgs e)
		{
			m_colorFrom = m_colorPickerFrom.SelectedColor;
			// The color is stored even with no gradient selected, so it is applied when one is
			// chosen later.
			if(m_gradback != null)
			{
				m_gradback.ColorFrom = m_colorFrom;
			}
			m_wizardPanel2.Invalidate();
		}

		private void OnColorTo(object sender, EventArgs e)
		{
			m_colorTo = m_colorPickerTo.SelectedColor;
			if(m_gradback != null)
			{
				m_gradback.ColorTo = m_colorTo;
			}
			m_wizardPanel2.Invalidate();
		}
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_wizardPanel1 = new SysaVo.ChartFX.Wizard.WizardPanel();
			this.m_wizardPanel2 = new SysaVo.ChartFX.Wizard.WizardPanel();
			this.m_wizardPanel3 = new SysaVo.ChartFX.Wizard.WizardPanel();
			this.m_wizardPanel6 = new SysaVo.ChartFX.Wizard.WizardPanel();
			this.m_colorPickerTo = new SysaVo.ChartFX.Wizard.ColorPicker();
			this.m_wizardPanel4 = new SysaVo.ChartFX.Wizard.WizardPanel();
			this.m_listGradients = new SysaVo.ChartFX.Wizard.ImageListBox();
			this.m_wizardPanel5 = new SysaVo.ChartFX.Wizard.WizardPanel();
			this.m_colorPickerFrom = new SysaVo.ChartFX.Wizard.ColorPicker();
			this.m_panelControls = new SysaVo.ChartFX.Wizard.WizardPanel();
			this.m_wizardPanel1.SuspendLayout();
			this.m_wizardPanel3.SuspendLayout();
			this.m_wizardPanel6.SuspendLayout();
			this.m_wizardPanel4.SuspendLayout();
			this.m_wizardPanel5.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_wizardPanel1
			// 
			this.m_wizardPanel1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.m_wizardPanel1.BackColor = System.Drawing.Color.Transparent;
			this.m_wizardPanel1.BorderType = SysaVo.ChartFX.Wizard.BorderTypes.Right | SysaVo.ChartFX.Wizard.BorderTypes.Bottom | SysaVo.ChartFX.Wizard.BorderTypes.Auto;
			this.m_wizardPanel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																						 this.m_wizardPanel2,
																						 this.m_wizardPanel3,
																						 this.m_panelControls});
			this.m_wizardPanel1.Name = "wizardPanel1";
			this.m_wizardPanel1.Size = new System.Drawing.Size(488, 328);
			this.m_wizardPanel1.Style = SysaVo.ChartFX.Wizard.PanelStyle.WorkArea;
			this.m_wizardPanel1.TabIndex = 2;
			this.m_wizardPanel1.Text = null;
			// 
			// m_wizardPanel2
			// 
			this.m_wizardPanel2.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.m_wizardPanel2.BackColor = System.Drawing.Color.Transparent;
			this.m_wizardPanel2.ColorStyle = SysaVo.ChartFX.Wizard.ColorStyle.Light50;
			this.m_wizardPanel2.Location = new System.Drawing.Point(151, 31);
			this.m_wizardPanel2.Name = "m_panelWork";
			this.m_wizardPanel2.Size = new System.Drawing.Size(329, 289);
			this.m_wizardPanel2.Style = SysaVo.ChartFX.Wizard.PanelStyle.WorkArea;
			this.m_wizardPanel2.TabIndex = 3;
			this.m_wizardPanel2.Text = null;
			this.m_wizardPanel2.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPreviewAreaPaint);
			// 
			// m_wizardPanel3
			// 
			this.m_wizardPanel3.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.m_wizardPanel3.BackColor = System.Drawing.Color.Transparent;
			this.m_wizardPanel3.BorderType = SysaVo.ChartFX.Wizard.BorderTypes.Right | SysaVo.ChartFX.Wizard.BorderTypes.Bottom | SysaVo.ChartFX.Wizard.BorderTypes.Auto;
			this.m_wizardPanel3.Controls.AddRange(new System.Windows.Forms.Control[] {
																						 this.m_wizardPanel6,
																						 this.m_wizardPanel4,
																						 this.m_wizardPanel5});
			this.m_wizardPanel3.Location = new System.Drawing.Point(8, 8);
			this.m_wizardPanel3.Name = "m_panelActionArea";
			this.m_wizardPanel3.Size = new System.Drawing.Size(144, 312);
			this.m_wizardPanel3.Style = SysaVo.ChartFX.Wizard.PanelStyle.ActionArea;
			this.m_wizardPanel3.TabIndex = 1;
			this.m_wizardPanel3.Text = null;
			// 
			// m_wizardPanel6
			// 
			this.m_wizardPanel6.BackColor = System.Drawing.Color.Transparent;
			this.m_wizardPanel6.BorderType = SysaVo.ChartFX.Wizard.BorderTypes.Right | SysaVo.ChartFX.Wizard.BorderTypes.Bottom | SysaVo.ChartFX.Wizard.BorderTypes.Auto;
			this.m_wizardPanel6.ColorStyle = SysaVo.ChartFX.Wizard.ColorStyle.Light75;
			this.m_wizardPanel6.Controls.AddRange(new System.Windows.Forms.Control[] {
																						 this.m_colorPickerTo});
			this.m_wizardPanel6.Location = new System.Drawing.Point(8, 243);
			this.m_wizardPanel6.Name = "wizardPanel2";
			this.m_wizardPanel6.Size = new System.Drawing.Size(129, 66);
			this.m_wizardPanel6.Style = SysaVo.ChartFX.Wizard.PanelStyle.Action;
			this.m_wizardPanel6.TabIndex = 3;
			this.m_wizardPanel6.Text = "To Color";
			// 
			// m_colorPickerTo
			// 
			this.m_colorPickerTo.Location = new System.Drawing.Point(9, 32);
			this.m_colorPickerTo.Name = "m_colorPickerTo";
			this.m_colorPickerTo.SelectedIndex = -1;
			this.m_colorPickerTo.Size = new System.Drawing.Size(112, 24);
			this.m_colorPickerTo.TabIndex = 2;
			this.m_colorPickerTo.Text = "label1";
			this.m_colorPickerTo.ColorChanged += new System.EventHandler(this.OnColorTo);
			// 
			// m_wizardPanel4
			// 
			this.m_wizardPanel4.BackColor = System.Drawing.Color.Transparent;
			this.m_wizardPanel4.BorderType = SysaVo.ChartFX.Wizard.BorderTypes.Right | SysaVo.ChartFX.Wizard.BorderTypes.Bottom | SysaVo.ChartFX.Wizard.BorderTypes.Auto;
			this.m_wizardPanel4.Controls.AddRange(new System.Windows.Forms.Control[] {
																						 this.m_listGradients});
			this.m_wizardPanel4.Location = new System.Drawing.Point(8, 8);
			this.m_wizardPanel4.Name = "wizardPanel4";
			this.m_wizardPanel4.Size = new System.Drawing.Size(129, 160);
			this.m_wizardPanel4.Style = SysaVo.ChartFX.Wizard.PanelStyle.Action;
			this.m_wizardPanel4.TabIndex = 0;
			this.m_wizardPanel4.Text = "Gradients";
			// 
			// m_listGradients
			// 
			this.m_listGradients.BackColor = System.Drawing.Color.FromArgb(240, 240, 243);
			this.m_listGradients.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_listGradients.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.m_listGradients.Font = new System.Drawing.Font("Trebuchet MS", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_listGradients.ForeColor = System.Drawing.Color.Gray;
			this.m_listGradients.IntegralHeight = false;
			this.m_listGradients.ItemHeight = 20;
			this.m_listGradients.Location = new System.Drawing.Point(1, 23);
			this.m_listGradients.Name = "m_listGradients";
			this.m_listGradients.Size = new System.Drawing.Size(127, 136);
			this.m_listGradients.TabIndex = 0;
			// 
			// m_wizardPanel5
			// 
			this.m_wizardPanel5.BackColor = System.Drawing.Color.Transparent;
			this.m_wizardPanel5.BorderType = SysaVo.ChartFX.Wizard.BorderTypes.Right | SysaVo.ChartFX.Wizard.BorderTypes.Bottom | SysaVo.ChartFX.Wizard.BorderTypes.Auto;
			this.m_wizardPanel5.ColorStyle = SysaVo.ChartFX.Wizard.ColorStyle.Light75;
			this.m_wizardPanel5.Controls.AddRange(new System.Windows.Forms.Control[] {
																						 this.m_colorPickerFrom});
			this.m_wizardPanel5.Location = new System.Drawing.Point(8, 175);
			this.m_wizardPanel5.Name = "wizardPanel3";
			this.m_wizardPanel5.Size = new System.Drawing.Size(129, 66);
			this.m_wizardPanel5.Style = SysaVo.ChartFX.Wizard.PanelStyle.Action;
			this.m_wizardPanel5.TabIndex = 2;
			this.m_wizardPanel5.Text = "From Color";
			// 
			// m_colorPickerFrom
			// 
			this.m_colorPickerFrom.Location = new System.Drawing.Point(9, 32);
			this.m_colorPickerFrom.Name = "m_colorPickerFrom";
			this.m_colorPickerFrom.SelectedIndex = -1;
			this.m_colorPickerFrom.Size = new System.Drawing.Size(112, 24);
			this.m_colorPickerFrom.TabIndex = 0;
			this.m_colorPickerFrom.Text = "label1";
			this.m_colorPickerFrom.ColorChanged += new System.EventHandler(this.OnColorFrom);
			// 
			// m_panelControls
			// 
			this.m_panelControls.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.m_panelControls.BackColor = System.Drawing.Color.Transparent;
			this.m_panelControls.Location = new System.Drawing.Point(151, 8);
			this.m_panelControls.Name = "m_panelControls";
			this.m_panelControls.Size = new System.Drawing.Size(329, 24);
			this.m_panelControls.Style = SysaVo.ChartFX.Wizard.PanelStyle.MainControls;
			this.m_panelControls.TabIndex = 2;
			this.m_panelControls.Text = null;
			// 
			// GradientsPage
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.m_wizardPanel1});
			this.Name = "GradientsPage";
			this.Size = new System.Drawing.Size(488, 328);
			this.m_wizardPanel1.ResumeLayout(false);
			this.m_wizardPanel3.ResumeLayout(false);
			this.m_wizardPanel6.ResumeLayout(false);
			this.m_wizardPanel4.ResumeLayout(false);
			this.m_wizardPanel5.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
