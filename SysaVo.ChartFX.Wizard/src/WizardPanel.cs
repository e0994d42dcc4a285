/*
 * Draws one region of a wizard frame itself, chosen by Style: a Title or Action caption bar, a
 * gradient MainControls area, or a flat WorkArea or ActionArea, each with optional border lines.
 * Style decides the colours, the caption layout and the inner DisplayRectangle for child controls.
 * A ColorStyle of Default is resolved per Style through GetDefaultColorStyle, and GetColor turns
 * each ColorStyle into a fixed shade or Color.Empty; BackColor and OnPaint both get their colours
 * this way.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace SysaVo.ChartFX.Wizard {
  public enum PanelStyle {
    Title=0,
    MainControls=1,
    WorkArea=2,
    ActionArea=3,
    Action=4
  }

	[DefaultProperty("Style")]
  [ToolboxItemAttribute(false)]
  [DesignerAttribute(typeof(ParentControlDesigner))]
  public sealed class WizardPanel : UserControl {

		/// <summary>
		/// The caption icon is static and loaded from the embedded resource only once, with red
		/// made transparent, so every panel shares one bitmap.
		/// </summary>
		public WizardPanel() {
			InitializeComponent();		
			
      SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer,true);
      BackColor = Color.Transparent;
      m_border = BorderTypes.Auto;
      if (g_icon == null) {
        g_icon = new Bitmap(GetType(),"Res.CaptionIcon.png");
        g_icon.MakeTransparent(Color.Red);
      }
      m_alignment = TextAlignment.Default;
      m_colorStyle = ColorStyle.Default;
		}

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		//Required by the Windows Form Designer
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Required method for Designer support - do not modify the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			// 
			// this
			// 
			this.Name = "WizardPanel";
			this.Size = new System.Drawing.Size(224, 32);
		}
		#endregion

    PanelStyle m_style;
    [DefaultValue(PanelStyle.Title)]
    public PanelStyle Style {
      get {
        return m_style;
      }
      // Once Style is assigned, double buffering stays on only for WorkArea; the constructor turns
      // it on for every panel.
      set {
        m_style = value;
        SetStyle(ControlStyles.DoubleBuffer, m_style == PanelStyle.WorkArea);
        Invalidate();
      }
    }

    ColorStyle m_colorStyle;
    [DefaultValue(ColorStyle.Default)]
    public ColorStyle ColorStyle {
      get {
        return m_colorStyle;
      }
      set {
        m_colorStyle = value;
      }
    }

    string m_text;
    [Browsable(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [NotifyParentProperty(true)]
    public override string Text {
      get {
        // Mono's window creation reads Text and fails on null; OnPaint reads m_text, where null
        // means no caption.
        return m_text ?? "";
      }
      set {
        m_text = value;
        Invalidate();
      }
    }

    [Browsable(false)]
    public override Color BackColor {
      get {
        if (m_style == PanelStyle.MainControls) {
          return Color.Transparent;
        }
        else {
          return GetColor(m_style,m_colorStyle);
        }
      }
      set {
        base.BackColor = value;
      }
    }

    BorderTypes m_border;
    [DefaultValue(BorderTypes.Auto)]
    public BorderTypes BorderType {
      get {
        return m_border;
      }
      set {
        m_border = value;
        Invalidate();
      }
    }

    static Bitmap g_icon;
    TextAlignment m_alignment;
    [DefaultValue(TextAlignment.Default)]
    public TextAlignment Alignment {
      get {
        return m_alignment;
      }
      set {
        m_alignment = value;
      }
    }

    protected override void OnPaint(PaintEventArgs e) {
      // color1 and color2 make the vertical background gradient (solid when color2 is empty),
      // color3 is the caption text, color4 the border and color5 the bar below the caption strip.
      Color color1, color2 = Color.Empty, color3 = Color.Empty, color4 = GetColor(ColorStyle.Dark75), color5 = Color.Empty;
      string text = null;
      int xmargin = 0, ymargin = 0, right = 0;
      StringAlignment strAlign = StringAlignment.Near;
      Font strFont = null;
      Rectangle rc = ClientRectangle;
      BorderTypes borderType = m_border;
      bool icon = true;

      switch (m_style) {
        case PanelStyle.Title:
        case PanelStyle.Action:
          ColorStyle style = m_colorStyle;
          if (style == ColorStyle.Default) {
            style = GetDefaultColorStyle(m_style);
          }
          color5 = GetColor(style);
          // A light Action panel gets a light gradient with dark text; every other Title or Action
          // panel gets a dark gradient with white text.
          if (m_style == PanelStyle.Action && style == ColorStyle.Light75) {
            color1 = GetColor(ColorStyle.Light75);
            color2 = GetColor(ColorStyle.Light50);
            color3 = GetColor(ColorStyle.Dark75);
          }
          else {
            color1 = GetColor(ColorStyle.Dark75);
            color2 = GetColor(ColorStyle.Dark50);
            color3 = Color.White;
          }
          text = m_text;
          xmargin = 6;
          ymargin = 4;
          // Title centres its caption by default and draws no icon.
          if (m_style == PanelStyle.Title) {
            icon = false;
            right = 6;
            strFont = Font;
            if (m_alignment == TextAlignment.Default) {
              strAlign = StringAlignment.Center;
            }
            else {
              strAlign = (StringAlignment)m_alignment;
            }
          }
          else {
            // Action keeps the caption to a 23-pixel strip with 20 pixels on the right for the
            // icon; unless None is set, Right and Bottom are OR-ed into the field itself, so they
            // persist for later paints and show in BorderType.
            right = 20;
            strFont = Font;
            strAlign = StringAlignment.Near;
            rc.Height = 23;
            if ((m_border & BorderTypes.None) == 0) {
              m_border |= BorderTypes.Right | BorderTypes.Bottom;
            }
          }
          break;
        case PanelStyle.MainControls:
          color1 = Color.White;
          color2 = GetColor(m_style,m_colorStyle);
          break;
        case PanelStyle.WorkArea:
          color1 = GetColor(m_style,m_colorStyle);
          break;
        case PanelStyle.ActionArea:
          color1 = GetColor(m_style,m_colorStyle);
          break;
        // Any value outside the enum paints nothing.
        default:
          return;
      }
      Graphics graphics = e.Graphics;
      Size client = Parent.Size;
      Brush bkgBrush;
      if (color2.IsEmpty) {
        bkgBrush = new SolidBrush(color1);
      }
      else {
        bkgBrush = new LinearGradientBrush(rc,color1,color2,LinearGradientMode.Vertical);
      }
      graphics.FillRectangle(bkgBrush,rc);
      bkgBrush.Dispose();
      // A null Text skips caption and icon. Example for a 224-wide Action panel: text box X 6,
      // width 224 - 6 - 20 - 8 = 190, Y 4, height 23 - 8 = 15, icon at X 204.
      if (text != null) {
        Rectangle rcText = rc;
        rcText.X += xmargin; rcText.Width -= xmargin + right + 8;
        rcText.Y += ymargin; rcText.Height -= 2 * ymargin;
        SolidBrush txtBrush = new SolidBrush(color3);
        StringFormat str = new StringFormat();
        str.FormatFlags |= StringFormatFlags.NoWrap;
        str.Alignment = strAlign;
        str.LineAlignment = StringAlignment.Center;
        graphics.DrawString(text,strFont,txtBrush,rcText,str);
        txtBrush.Dispose();
        str.Dispose();
        if (icon) {
          graphics.DrawImageUnscaled(g_icon,rcText.Right + 8,rcText.Y);
        }
      }
      // Fills the area under the caption strip; for Title the strip is the whole panel, so nothing
      // remains to fill.
      if (!color5.IsEmpty) {
        Rectangle rcBar = ClientRectangle;
        rcBar.Y += rc.Height;
        rcBar.Height -= rc.Height;
        bkgBrush = new SolidBrush(color5);
        graphics.FillRectangle(bkgBrush,rcBar);
        bkgBrush.Dispose();
      }
      // The None bit turns off every line; when the caption strip is shorter than the panel, a
      // line is drawn under it and the rectangle grows back to full height for the outline.
      if ((borderType & BorderTypes.None) == 0) {
        Rectangle rcBorder = Bounds;
        Pen pen = new Pen(color4);
        if (rc.Height != Height) {
          graphics.DrawLine(pen,rc.Left,rc.Bottom - 1,rc.Right,rc.Bottom - 1);
          rc.Height = Height;
        }
        if ((m_border & (BorderTypes.Left | BorderTypes.Auto)) != 0) {
          graphics.DrawLine(pen,rc.Left,rc.Top,rc.Left,rc.Bottom);
        }
        if ((m_border & (BorderTypes.Top | BorderTypes.Auto)) != 0) {
          graphics.DrawLine(pen,rc.Left,rc.Top,rc.Right,rc.Top);
        }
        // Auto adds right and bottom lines only where the panel's edge, in parent coordinates,
        // differs from Parent.Size, so an edge flush with the parent gets no line.
        if ((m_border & BorderTypes.Right) != 0 || ((m_border & BorderTypes.Auto) != 0 && rcBorder.Right != client.Width)) {
          graphics.DrawLine(pen,rc.Right - 1,rc.Top,rc.Right - 1,rc.Bottom);
        }
        if ((m_border & BorderTypes.Bottom) != 0 || ((m_border & BorderTypes.Auto) != 0 && rcBorder.Bottom != client.Height)) {
          graphics.DrawLine(pen,rc.Left,rc.Bottom - 1,rc.Right,rc.Bottom - 1);
        }
        pen.Dispose();
      }
      base.OnPaint (e);
    }

    /// <summary>
    /// Inner area for child layout: ActionArea keeps a 10-pixel margin, Action starts below the
    /// 23-pixel caption inside a 1-pixel border, WorkArea keeps a 1-pixel border. Example: a 200 by
    /// 100 Action panel gives (1, 23, 198, 76).
    /// </summary>
    public override Rectangle DisplayRectangle {
      get {
        Rectangle rc = Bounds;
        switch (m_style) {
          case PanelStyle.ActionArea:
            return new Rectangle(10,10,rc.Width - 20,rc.Height - 20);
          case PanelStyle.Action:
            return new Rectangle(1,23,rc.Width - 2,rc.Height - 24);
          case PanelStyle.WorkArea:
            return new Rectangle(1,1,rc.Width - 2,rc.Height - 2);
          default:
            return base.DisplayRectangle;
        }
      }
    }

    /// <summary>
    /// Resolves Default to the panel style's own shade before looking up the colour.
    /// </summary>
    Color GetColor(PanelStyle v_panel,ColorStyle v_color) {
      if (v_color == ColorStyle.Default) {
        v_color = GetDefaultColorStyle(v_panel);
      }
      return GetColor(v_color);
    }

    ColorStyle GetDefaultColorStyle(PanelStyle panel) {
      switch (panel) {
        case PanelStyle.Action:
        case PanelStyle.Title:
          return ColorStyle.Transparent;

        case PanelStyle.MainControls:
          return ColorStyle.Light50;

        case PanelStyle.WorkArea:
          return ColorStyle.Light75;

        case PanelStyle.ActionArea:
          return ColorStyle.Dark50;
      }
      // Fallback for values outside the enum.
      return ColorStyle.Light50;
    }

    /// <summary>
    /// Fixed grey-blue shades from lightest to darkest; Transparent and Default give Color.Empty,
    /// which OnPaint reads as no gradient or no bar.
    /// </summary>
    Color GetColor(ColorStyle v_color) {
      switch (v_color) {
        case ColorStyle.Transparent:
          return Color.Empty;
        case ColorStyle.Light75:
          return Color.FromArgb(248,248,250);
        case ColorStyle.Light50:
          return Color.FromArgb(215,215,225);
        case ColorStyle.Dark50:
          return Color.FromArgb(180,180,200);
        case ColorStyle.Dark75:
          return Color.FromArgb(125,125,150);
      }
      return Color.Empty;
    }
  }
}
