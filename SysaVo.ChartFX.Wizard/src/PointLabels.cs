/*
 * Provides the wizard page that switches a chart's point labels on and off and sets their angle
 * and alignment. The page's controls write each change straight to the chart, then repaint the
 * preview pane through the wizard. LabelAlignSelector is a 3×3 grid that turns a click into a
 * column flag combined with a row flag and raises AlignmentChanged. The page needs its Chart set
 * before Load, because Load reads the chart's current label settings to fill the controls. Apply
 * therefore only advances the state.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SysaVo.ChartFX.Wizard
{
  /// <summary>
  /// Draws nine bevelled tiles, shades the tile that matches the current alignment and marks the
  /// centre with a dot.
  /// </summary>
  internal class LabelAlignSelector : System.Windows.Forms.Control
  {
    LabelAlign labelAlign;

    EventHandler m_valueChanged;

    public LabelAlignSelector()
    {
      // update the ui colors
      BackColor = Color.FromArgb (241, 241, 241);
    }

    public event EventHandler AlignmentChanged
    {
      add
      {
        m_valueChanged += value;
      }
      remove
      {
        m_valueChanged -= value;
      }
    }

    protected virtual void OnAlignmentChanged(EventArgs e)
    {
      if (m_valueChanged != null)
        m_valueChanged (this, e);
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public LabelAlign Alignment
    {
      get
      {
        return labelAlign;
      }
      set
      {
        // Setting the value from code repaints the grid but does not raise AlignmentChanged; only
        // clicks raise it.
        labelAlign = value;
        Invalidate();
      }
    }

    protected override void OnPaint (PaintEventArgs pea)
    {
      Graphics g = pea.Graphics;
      // draw the border
      g.DrawRectangle (Pens.Black, 0, 0, Width-1, Height-1);
      // draw the inner sections
      int w = Width / 3;
      int h = Height / 3;
      g.DrawLine(Pens.Black, h, 0, h, Width);
      g.DrawLine(Pens.Black, 2*h, 0, 2*h, Width);
      g.DrawLine(Pens.Black, 0, w, Height, w);
      g.DrawLine(Pens.Black, 0, 2*w, Height, 2*w);
      // draw the tiles
      DrawTiles(g);
      // draw the active selector
      Rectangle sr = new Rectangle(1, 1, w-1, h-1);
      // Right is tested before Center; with neither flag set, the left column is used. Rows follow
      // the same order with Bottom, Middle and then the top row.
      if ((labelAlign & LabelAlign.Right) != 0)
        sr.X = 2*w + 1;
      else if ((labelAlign & LabelAlign.Center) != 0)
        sr.X = w + 1;
      if ((labelAlign & LabelAlign.Bottom) != 0)
        sr.Y = 2*h + 1;
      else if ((labelAlign & LabelAlign.Middle) != 0)
        sr.Y = h + 1;
      SolidBrush backBrush = new SolidBrush (Color.FromArgb(182, 182, 182));
      Pen borderPen = new Pen (Color.FromArgb(103, 103, 103));
      g.FillRectangle (backBrush, sr);
      g.DrawLine (borderPen, sr.X, sr.Y, sr.Right-1, sr.Y);
      g.DrawLine (borderPen, sr.X, sr.Y, sr.X, sr.Bottom-1);
      backBrush.Dispose();
      borderPen.Dispose();
      // draw the center indicator
      int cx = Width / 2 - 4;
      int cy = Height / 2 - 4;
      g.FillEllipse (Brushes.Black, cx, cy, 7, 7);

      base.OnPaint (pea);
    }

    protected override void OnMouseDown (MouseEventArgs mea)
    {
      int w = Width / 3;
      int h = Height / 3;
      // the selector area
      LabelAlign newSelection = LabelAlign.Auto;

      // Example for the 70×70 instance: w = h = 23, so a click at (30, 50) gives Center (30 ≤ 46)
      // and Bottom (50 > 46).
      if (mea.X <= w)
        newSelection |= LabelAlign.Left;
      else if (mea.X <= w + w)
        newSelection |= LabelAlign.Center;
      else
        newSelection |= LabelAlign.Right;

      if (mea.Y <= h)
        newSelection |= LabelAlign.Top;
      else if (mea.Y <= h + h)
        newSelection |= LabelAlign.Middle;
      else
        newSelection |= LabelAlign.Bottom;

      // The event fires only when the clicked cell differs from the current alignment.
      if (newSelection != labelAlign)
      {
        labelAlign = newSelection;
        OnAlignmentChanged (EventArgs.Empty);
        Invalidate();
      }

      base.OnMouseDown (mea);
    }

    void DrawTiles (Graphics g)
    {
      // White on the top and left edges with grey on the bottom and right makes each tile look
      // raised.
      Pen topPen = Pens.White;
      Pen bottomPen = new Pen (Color.FromArgb (182, 182, 182));
      int w = Width / 3;
      int h = Height / 3;
      Rectangle r = new Rectangle (1, 1, w-1, h-1);
      for (int x=0; x < 3; x++)
      {
        for (int y=0; y < 3; y++)
        {
          r.X = x*w + 1;
          r.Y = y*h + 1;
          DrawTile (g, r, topPen, bottomPen);
        }
      }
      bottomPen.Dispose();
    }

    void DrawTile (Graphics g, Rectangle r, Pen topPen, Pen bottomPen)
    {
      g.DrawLine (topPen, r.X, r.Y, r.Right-1, r.Y);
      g.DrawLine (topPen, r.X, r.Y, r.X, r.Bottom-1);
      g.DrawLine (bottomPen, r.X+1, r.Bottom-1, r.Right-1, r.Bottom-1);
      g.DrawLine (bottomPen, r.Right-1, r.Y+1, r.Right-1, r.Bottom-1);
    }
  }

  // ####################### PointLabels ################

  [System.ComponentModel.ToolboxItem(false)]
  public class PointLabelsPage : System.Windows.Forms.UserControl, IWizardPage
  {
    private ImageListBox m_listLabelAngle;
    private SysaVo.ChartFX.Wizard.LabelAlignSelector m_labelAlignSelector;
    protected internal WizardPanel m_panelWork;
    private WizardPanel wizardPanel5;
    private WizardPanel wizardPanel6;
    private WizardPanel wizardPanel1;
    private WizardPanel wizardPanel2;
    private WizardPanel wizardPanel3;
    private WizardPanel m_panelControls;
    private System.Windows.Forms.LinkLabel m_linkShowPointLabels;
    private System.ComponentModel.IContainer components = null;
    private Chart m_ctrlChart;
		private Wizard m_helper;

    public PointLabelsPage()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

    private void InitializeComponent()
    {
      this.wizardPanel5 = new WizardPanel();
      this.m_panelWork = new WizardPanel();
      this.wizardPanel6 = new WizardPanel();
      this.wizardPanel3 = new WizardPanel();
      this.m_listLabelAngle = new ImageListBox();
      this.wizardPanel2 = new WizardPanel();
      this.m_labelAlignSelector = new LabelAlignSelector();
      this.wizardPanel1 = new WizardPanel();
      this.m_linkShowPointLabels = new System.Windows.Forms.LinkLabel();
      this.m_panelControls = new WizardPanel();
      this.wizardPanel5.SuspendLayout();
      this.wizardPanel6.SuspendLayout();
      this.wizardPanel3.SuspendLayout();
      this.wizardPanel2.SuspendLayout();
      this.wizardPanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // wizardPanel5
      // 
      this.wizardPanel5.BackColor = System.Drawing.Color.Transparent;
      this.wizardPanel5.BorderType = BorderTypes.Right | BorderTypes.Bottom | BorderTypes.Auto;
      this.wizardPanel5.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                               this.m_panelWork,
                                                                               this.wizardPanel6,
                                                                               this.m_panelControls});
      this.wizardPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
      this.wizardPanel5.ForeColor = System.Drawing.Color.FromArgb(142, 142, 164);
      this.wizardPanel5.Name = "wizardPanel5";
      this.wizardPanel5.Size = new System.Drawing.Size(488, 328);
      this.wizardPanel5.Style = PanelStyle.WorkArea;
      this.wizardPanel5.TabIndex = 3;
      this.wizardPanel5.Text = null;
      // 
      // m_panelWork
      // 
      this.m_panelWork.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
      this.m_panelWork.BackColor = System.Drawing.Color.Transparent;
      this.m_panelWork.Location = new System.Drawing.Point(151, 31);
      this.m_panelWork.Name = "m_panelWork";
      this.m_panelWork.Size = new System.Drawing.Size(329, 289);
      this.m_panelWork.Style = PanelStyle.WorkArea;
      this.m_panelWork.ColorStyle = ColorStyle.Light50;
      this.m_panelWork.TabIndex = 3;
      this.m_panelWork.Text = null;
      this.m_panelWork.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaintWorkArea);
      // 
      // wizardPanel6
      // 
      this.wizardPanel6.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
      this.wizardPanel6.BackColor = System.Drawing.Color.Transparent;
      this.wizardPanel6.BorderType = BorderTypes.Right | BorderTypes.Bottom | BorderTypes.Auto;
      this.wizardPanel6.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                               this.wizardPanel3,
                                                                               this.wizardPanel2,
                                                                               this.wizardPanel1});
      this.wizardPanel6.Location = new System.Drawing.Point(8, 8);
      this.wizardPanel6.Name = "wizardPanel6";
      this.wizardPanel6.Size = new System.Drawing.Size(144, 312);
      this.wizardPanel6.Style = PanelStyle.ActionArea;
      this.wizardPanel6.TabIndex = 1;
      this.wizardPanel6.Text = null;
      // 
      // wizardPanel3
      // 
      this.wizardPanel3.BackColor = System.Drawing.Color.Transparent;
      this.wizardPanel3.BorderType = BorderTypes.Right | BorderTypes.Bottom | BorderTypes.Auto;
      this.wizardPanel3.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                               this.m_listLabelAngle});
      this.wizardPanel3.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.wizardPanel3.Location = new System.Drawing.Point(8, 176);
      this.wizardPanel3.Name = "wizardPanel3";
      this.wizardPanel3.Size = new System.Drawing.Size(128, 89);
      this.wizardPanel3.Style = PanelStyle.Action;
      this.wizardPanel3.ColorStyle = ColorStyle.Light75;
      this.wizardPanel3.TabIndex = 3;
      this.wizardPanel3.Text = "Label Angle:";
      this.wizardPanel3.Visible = false;
      // 
      // m_listLabelAngle
      // 
      this.m_listLabelAngle.BackColor = System.Drawing.Color.FromArgb(240, 240, 243);
      this.m_listLabelAngle.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.m_listLabelAngle.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_listLabelAngle.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.m_listLabelAngle.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.m_listLabelAngle.ForeColor = System.Drawing.Color.Gray;
      this.m_listLabelAngle.ImageOffset = 9;
      this.m_listLabelAngle.IntegralHeight = false;
      this.m_listLabelAngle.ItemHeight = 20;
      this.m_listLabelAngle.Location = new System.Drawing.Point(1, 23);
      this.m_listLabelAngle.Name = "m_listLabelAngle";
      this.m_listLabelAngle.Size = new System.Drawing.Size(126, 65);
      this.m_listLabelAngle.TabIndex = 0;
      this.m_listLabelAngle.SelectedIndexChanged += new System.EventHandler(this.OnListPointLabelAngleSelectedIndexChanged);
      // 
      // wizardPanel2
      // 
      this.wizardPanel2.BackColor = System.Drawing.Color.Transparent;
      this.wizardPanel2.BorderType = BorderTypes.Right | BorderTypes.Bottom | BorderTypes.Auto;
      this.wizardPanel2.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                               this.m_labelAlignSelector});
      this.wizardPanel2.Location = new System.Drawing.Point(8, 59);
      this.wizardPanel2.Name = "wizardPanel2";
      this.wizardPanel2.Size = new System.Drawing.Size(128, 114);
      this.wizardPanel2.Style = PanelStyle.Action;
      this.wizardPanel2.ColorStyle = ColorStyle.Light75;
      this.wizardPanel2.TabIndex = 1;
      this.wizardPanel2.Text = "Alignment:";
      this.wizardPanel2.Visible = false;
      // 
      // m_labelAlignSelector
      // 
      this.m_labelAlignSelector.BackColor = System.Drawing.Color.FromArgb(241, 241, 241);
      this.m_labelAlignSelector.ForeColor = System.Drawing.Color.FromArgb(142, 142, 164);
      this.m_labelAlignSelector.Location = new System.Drawing.Point(29, 33);
      this.m_labelAlignSelector.Name = "m_labelAlignSelector";
      this.m_labelAlignSelector.Size = new System.Drawing.Size(70, 70);
      this.m_labelAlignSelector.TabIndex = 0;
      this.m_labelAlignSelector.TabStop = false;
      this.m_labelAlignSelector.AlignmentChanged += new EventHandler(this.OnLabelAlignChanged);
      // 
      // wizardPanel1
      // 
      this.wizardPanel1.BackColor = System.Drawing.Color.Transparent;
      this.wizardPanel1.BorderType = BorderTypes.Right | BorderTypes.Bottom | BorderTypes.Auto;
      this.wizardPanel1.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                               this.m_linkShowPointLabels});
      this.wizardPanel1.Location = new System.Drawing.Point(8, 8);
      this.wizardPanel1.Name = "wizardPanel1";
      this.wizardPanel1.Size = new System.Drawing.Size(129, 49);
      this.wizardPanel1.Style = PanelStyle.Action;
      this.wizardPanel1.ColorStyle = ColorStyle.Light50;
      this.wizardPanel1.TabIndex = 0;
      this.wizardPanel1.Text = "Point Labels";
      // 
      // m_linkShowPointLabels
      // 
      this.m_linkShowPointLabels.ActiveLinkColor = System.Drawing.Color.Black;
      this.m_linkShowPointLabels.BackColor = System.Drawing.Color.Transparent;
      this.m_linkShowPointLabels.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.m_linkShowPointLabels.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.m_linkShowPointLabels.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
      this.m_linkShowPointLabels.LinkColor = System.Drawing.Color.FromArgb(142, 142, 164);
      this.m_linkShowPointLabels.Location = new System.Drawing.Point(6, 28);
      this.m_linkShowPointLabels.Name = "m_linkShowPointLabels";
      this.m_linkShowPointLabels.Size = new System.Drawing.Size(117, 14);
      this.m_linkShowPointLabels.TabIndex = 3;
      this.m_linkShowPointLabels.TabStop = true;
      this.m_linkShowPointLabels.Text = "• Show Point Labels";
      this.m_linkShowPointLabels.VisitedLinkColor = System.Drawing.Color.FromArgb(142, 142, 164);
      this.m_linkShowPointLabels.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_linkShowPointLabels_LinkClicked);
      // 
      // m_panelControls
      // 
      this.m_panelControls.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
      this.m_panelControls.BackColor = System.Drawing.Color.Transparent;
      this.m_panelControls.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.m_panelControls.Location = new System.Drawing.Point(151, 8);
      this.m_panelControls.Name = "m_panelControls";
      this.m_panelControls.Size = new System.Drawing.Size(329, 24);
      this.m_panelControls.Style = PanelStyle.MainControls;
      this.m_panelControls.TabIndex = 2;
      this.m_panelControls.Text = null;
      // 
      // PointLabelsPage
      // 
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                  this.wizardPanel5});
      this.Name = "PointLabelsPage";
      this.Size = new System.Drawing.Size(488, 328);
      this.wizardPanel5.ResumeLayout(false);
      this.wizardPanel6.ResumeLayout(false);
      this.wizardPanel3.ResumeLayout(false);
      this.wizardPanel2.ResumeLayout(false);
      this.wizardPanel1.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Requires IWizardPage.Chart to be set first, because m_ctrlChart is read here. The helper
    /// stored here is later used to paint the work area.
    /// </summary>
    void IWizardPage.Load (Wizard helper, PageInfo pi)
    {
			m_helper = helper;

      // label angle listbox
      ListBox.ObjectCollection items = m_listLabelAngle.Items;
      items.Add("0°");
      items.Add("45°");
      items.Add("90°");

      // select the current point label angle
      switch (m_ctrlChart.PointLabelAngle)
      {
        case 0:
          m_listLabelAngle.SelectedIndex = 0;
          break;
        case 45:
          m_listLabelAngle.SelectedIndex = 1;
          break;
        case 90:
          m_listLabelAngle.SelectedIndex = 2;
          break;
      }

      // select the current point alignment
      m_labelAlignSelector.Alignment = m_ctrlChart.PointLabelAlign;

      // update the visibility status of the point labels ui
      UpdatePointLabelsUI();
    }

    /// <summary>
    /// Nothing is written here because every control change is already pushed to the chart as it
    /// happens.
    /// </summary>
    int IWizardPage.Apply (Wizard helper, int state)
    {
      return state + 1;
    }

    WizardPageFlags IWizardPage.Flags
    {
      get
      {
        return WizardPageFlags.None;
      }
    }
    Chart IWizardPage.Chart
    {
      set
      {
        m_ctrlChart = value;
      }
    }

    private void m_linkShowPointLabels_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      // Toggles the chart setting first, so UpdatePointLabelsUI reads the new value.
      m_ctrlChart.PointLabels = !m_ctrlChart.PointLabels;
      UpdatePointLabelsUI();
      m_panelWork.Invalidate();
    }

    void UpdatePointLabelsUI()
    {
      // The alignment and angle panels are shown only while labels are on.
      bool haveLabels = m_ctrlChart.PointLabels;
      // update the direct ui
      wizardPanel2.Visible = haveLabels;
      wizardPanel3.Visible = haveLabels;
      // update the control action
      m_linkShowPointLabels.Text = ((haveLabels) ? "• Hide " : "• Show ") + "Point Labels";
    }

    private void OnPaintWorkArea(object sender, PaintEventArgs e)
    {
			// Redraws the chart preview into the work pane, using the helper from Load.
			m_helper.PaintChartInPane (e.Graphics, m_panelWork);
    }

    private void OnListPointLabelAngleSelectedIndexChanged(object sender, EventArgs e)
    {
      switch (m_listLabelAngle.SelectedIndex)
      {
        case 0:
          m_ctrlChart.PointLabelAngle = 0;
          break;
        case 1:
          m_ctrlChart.PointLabelAngle = 45;
          break;
        case 2:
          m_ctrlChart.PointLabelAngle = 90;
          break;
      }
      m_panelWork.Invalidate();
    }

    private void OnLabelAlignChanged(object sender, EventArgs e)
    {
      m_ctrlChart.PointLabelAlign = m_labelAlignSelector.Alignment;
      m_panelWork.Invalidate();
    }
  }
}
