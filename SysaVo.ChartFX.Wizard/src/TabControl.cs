using System;
using System.ComponentModel;

#if !COMPACT_FRAMEWORK
using System.ComponentModel.Design;
#endif

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using System.Windows.Forms;
using SysaVo.ChartFX;

namespace SysaVo.ChartFX.Wizard
{
	[ToolboxItem(false)]
	public class TabControl: System.Windows.Forms.Control
	{
		private string[] m_pages;

		private EventHandler m_tabChanged;
		protected virtual void OnTabChanged(EventArgs e)
		{
			if (m_tabChanged != null)
			{
				m_tabChanged(this, e);
			}
		}

		public int ActivePage{get{return m_activePage;}}
		public event EventHandler TabChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add     
			{
				m_tabChanged += value;
			}   
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove  
			{   
				m_tabChanged -= value;
			}   
		}
		Color m_socle1 = Color.FromArgb(234,234,242);
		Color m_faceact = Color.FromArgb(245,244,248);
		Color m_gradleft = Color.FromArgb(194,209,220);
		Color m_gradright = Color.FromArgb(228,235,240);
        
		int m_activePage = 0;
		public TabControl(string[] pages)
		{
			m_pages = pages;
			this.SetStyle(ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint, true);
			BackColor = Color.Transparent;
			ForeColor = Color.FromArgb(44,82,112);
			Height = 18;
		}
        
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
            
			int npages = m_pages.Length;
			if (npages == 0)
				return;
            
			Rectangle r = ClientRectangle;
			int tw = Math.Min((r.Width - 10) / npages,100);
			int by = r.Height - 1;
			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.HighQuality;
            
			Rectangle rc = new Rectangle(0, 1, tw, by - 1);
			Pen penOut = new Pen(Color.FromArgb(99,119,133));
			StringFormat fmt = new StringFormat();
            
			fmt.Alignment = StringAlignment.Center;
			fmt.LineAlignment = StringAlignment.Center;
			Brush fg = new SolidBrush(ForeColor);
			LinearGradientBrush brInactive = new LinearGradientBrush(rc,m_gradleft,m_gradright,LinearGradientMode.Vertical);
			Blend blend = new Blend(3);
			blend.Factors[0] = 0.5f;
			blend.Factors[1] = 1f;
			blend.Factors[2] = 0f;
			blend.Positions[0] = 0f;
			blend.Positions[1] = 0.6f;
			blend.Positions[2] = 1f;
			brInactive.Blend = blend;

			rc.Width +=10;
            int i;
			for (i=0;i<m_activePage;i++)
			{
				PaintTab(g, brInactive, penOut, rc, m_pages[i], Font, fg, fmt);
				rc.X += tw;
			}
			rc.X = tw*(npages-1);
			for (i=npages-1;i>m_activePage;i--)
			{
				PaintTab(g, brInactive, penOut, rc, m_pages[i], Font, fg, fmt);
				rc.X -= tw;
			}
            
			LinearGradientBrush brsoc = new LinearGradientBrush(rc,m_faceact,m_socle1,LinearGradientMode.Vertical);
			blend.Factors[0] = 0f;
			blend.Factors[1] = 1f;
			blend.Factors[2] = 0f;
			blend.Positions[0] = 0f;
			blend.Positions[1] = 0.4f;
			blend.Positions[2] = 1f;
			brsoc.Blend = blend;

			rc.X = m_activePage*tw;
			rc.Y -=1;
			rc.Height += 2;
			if (npages>1)
				PaintTab(g, brsoc, penOut, rc, m_pages[m_activePage],Font, fg, fmt);
			else
				g.DrawLine(penOut,rc.X,r.Bottom-1,rc.Right,r.Bottom-1);
			g.DrawLine(penOut, rc.Right,r.Bottom-1, r.Right,r.Bottom-1);
			((Brush)brsoc).Dispose();
			penOut.Dispose();
			fmt.Dispose();
			fg.Dispose();
		}
		void PaintTab(Graphics g, Brush fillBrush, Pen borderPen, Rectangle r, string text, Font font, Brush fontBrush, StringFormat fmt)
		{
			GraphicsPath path = new GraphicsPath();
			path.AddLine(r.X,r.Bottom,r.Right,r.Bottom);
			path.AddArc(r.Right-14,r.Y,10,r.Height, -45,-45);
			path.AddArc(r.X+4,r.Y,10,r.Height, 270,-45);
			path.CloseFigure();
			g.FillPath(fillBrush, path);
			g.DrawPath(borderPen, path);
			g.DrawString(text,font,fontBrush,r,fmt);
		}
        
		protected override void OnMouseMove(MouseEventArgs e)
		{
            
			int newPage = GetPageFromMouse(e.X,e.Y);
			if (newPage != m_activePage)
			{
				Cursor = Cursors.Hand;
			}
			else
				Cursor = Cursors.Arrow;
			base.OnMouseMove(e);
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);
            
			int newPage = GetPageFromMouse(e.X,e.Y);
			if (newPage != m_activePage)
			{
				m_activePage = newPage;
                
				OnTabChanged(EventArgs.Empty);
				Invalidate();
			}
		}
		int GetPageFromMouse(int x, int y)
		{
			int npages = m_pages.Length;
			if (npages == 0)
				return m_activePage;
			Rectangle r = ClientRectangle;
			int tw = Math.Min((r.Width - 10) / npages,100);
            
			int page = (x-5)/tw;
			if (page<0 || page>=npages)
				return m_activePage;
            
			return page;
		}
	}
}
