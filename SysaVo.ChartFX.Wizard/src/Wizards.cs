/*
 * Draws the wizard window's chrome from a set of resource bitmaps, and supplies the X and Y axis
 * pages of the chart wizard. WizardChromePainter loads its corner and edge images once. On each
 * Paint it tiles the edge images into strips, which it keeps until the client width or height
 * changes, then fills the page area and draws the title. Resize and NewPage tell the host form how
 * large it must be and which band to repaint. Each axis page receives a chart through its
 * IWizardPage.Chart setter, which picks the axis that the shared AxisPage base edits.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace SysaVo.ChartFX.Wizard
{
	#region WizardChromePainter
	
	//Encapsulated standard look

	// IWizardPainter implementation
	
	internal sealed class WizardChromePainter: IWizardPainter, IDisposable
	{
		/// <summary>
		/// The centre images are tiles that are repeated to fill a strip; the corner images are
		/// drawn once at their own size.
		/// </summary>
		private Bitmap m_imgTopLeft, m_imgTopRight, m_imgTopCenter;
		private Bitmap m_imgLeftBottom, m_imgLeftCenter;
		private Bitmap m_imgBottomCenter;
		/// <summary>
		/// These strips are built from the centre tiles and reused across paints: top and bottom
		/// are rebuilt when rc.Width differs from m_nPrevWidth, and left when rc.Height differs
		/// from m_nPrevHeight.
		/// </summary>
		private Bitmap m_imgTopCenterCache, m_imgBottomCenterCache, m_imgLeftCenterCache;
		private int m_nPrevWidth, m_nPrevHeight;
		private Font m_font;

		public WizardChromePainter(System.Resources.ResourceSet resSet)
		{
            this.m_imgTopLeft = (Bitmap)resSet.GetObject("TopLeft.png");			
            this.m_imgTopRight = (Bitmap)resSet.GetObject("TopRight.png");			
            this.m_imgTopCenter = (Bitmap)resSet.GetObject("TopCenter.png");		
            this.m_imgLeftBottom = (Bitmap)resSet.GetObject("BottomLeft.png");		
			this.m_imgLeftCenter = (Bitmap)resSet.GetObject("MiddleLeft.png");			
			this.m_imgBottomCenter = (Bitmap)resSet.GetObject("BottomCenter.png");		
            m_font = new Font("Trebuchet MS", 9.75f, FontStyle.Bold);
		}

		#region IWizardPainter members
		
		void IWizardPainter.Paint(PaintEventArgs pe, Rectangle rc, string sTitle)
		{
			int nRight, nLeft, nTotalH;
			Graphics g = pe.Graphics;
			nRight = rc.Right - m_imgTopRight.Width;
			g.DrawImageUnscaled(this.m_imgTopLeft, rc.Left, 0);
			g.DrawImageUnscaled(this.m_imgTopRight, nRight, 0);
			nLeft = rc.Left + this.m_imgTopLeft.Width;
			// Both prior sizes start at 0 and are only updated at the end of Paint, so the first
			// paint with a nonzero size builds every strip.
			if( m_nPrevWidth != rc.Width )
			{
				if( m_imgTopCenterCache != null )
					m_imgTopCenterCache.Dispose();
				m_imgTopCenterCache = RepeatBitmap( nLeft, nRight, m_imgTopCenter );
			}
			g.DrawImageUnscaled(this.m_imgTopCenterCache, nLeft, 0);
			
			// This is the row where the bottom-left corner image starts; the left strip and the
			// gradient band both end here.
			nTotalH = rc.Bottom - 8 /*shadow*/ - this.m_imgLeftBottom.Height;
			
			nLeft = 34;
			int nTop = this.m_imgTopLeft.Height;
			Graphics g2;
			// Three 1-pixel gradient lines are drawn onto the first columns of the freshly tiled
			// left strip, lightest at column 0, and are cached along with it.
			if( this.m_nPrevHeight != rc.Height )
			{
				if( m_imgLeftCenterCache != null )
					m_imgLeftCenterCache.Dispose(); 
				m_imgLeftCenterCache = RepeatBitmap2( nTop, nTotalH, m_imgLeftCenter );
				g2 = Graphics.FromImage(m_imgLeftCenterCache);
				DrawVerticalLine( g2, 2, 0, 1, m_imgLeftCenterCache.Height, Color.FromArgb(174,176,188), Color.FromArgb(147,149,167) );
				DrawVerticalLine( g2, 1, 0, 1, m_imgLeftCenterCache.Height, Color.FromArgb(183,186,199), Color.FromArgb(155,159,177) );
				DrawVerticalLine( g2, 0, 0, 1, m_imgLeftCenterCache.Height, Color.FromArgb(191,194,206), Color.FromArgb(161,164,183) );
				g2.Dispose();
			}
			g.DrawImageUnscaled(this.m_imgLeftCenterCache, nLeft, nTop);

			Color crTop = Color.FromArgb(198,201,214);
			Color crBot = Color.FromArgb(167,170,190);
			// This fills the 34-pixel left margin between the corners. The brush rectangle extends
			// one row above and below the filled area, so the fill lies inside the gradient's
			// range.
			Rectangle rcGRad = new Rectangle(0, this.m_imgTopLeft.Height-1, 34, nTotalH-this.m_imgTopLeft.Height+2);
			Brush br = new System.Drawing.Drawing2D.LinearGradientBrush(rcGRad, crTop, crBot, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
			rcGRad.Y++;
			rcGRad.Height--;
			g.FillRectangle( br, rcGRad );
			br.Dispose();
			
			g.DrawImageUnscaled(this.m_imgLeftBottom, 0, nTotalH);
			nRight = rc.Right;
			nLeft = rc.Left + this.m_imgLeftBottom.Width;
			// The bottom strip sits 13 pixels above the bottom edge, and the fills below are
			// measured from it.
			nTop = rc.Bottom - 13;
			if( this.m_nPrevWidth != rc.Width )
			{
				if( m_imgBottomCenterCache != null )
					m_imgBottomCenterCache.Dispose();
				m_imgBottomCenterCache = this.RepeatBitmap( nLeft, nRight, m_imgBottomCenter );
			}
			g.DrawImageUnscaled(this.m_imgBottomCenterCache, nLeft, nTop);

			// The background colour covers everything below the bottom strip.
			br = new SolidBrush(this.BackColor);
			g.FillRectangle( br, new Rectangle(0, nTop+this.m_imgBottomCenter.Height,
				rc.Width, rc.Bottom-this.m_imgBottomCenter.Height) );
			br.Dispose();
			// The 14-pixel band above the bottom strip, together with the rectangle starting at
			// (48,48), fills the page background from y 48 down to the bottom strip.
			br = new SolidBrush(PageColor);
			g.FillRectangle( br, new Rectangle(this.m_imgLeftBottom.Width, 
				nTop-14, rc.Width-this.m_imgLeftBottom.Width, 14) );
			g.FillRectangle( br, new Rectangle(48, 48, rc.Width-48, nTop-14-48) );
			br.Dispose();

			br = new SolidBrush(ForeColor);
			g.DrawString( sTitle, m_font, br, PageTitleLocation );
			br.Dispose();
			// These sizes are recorded only after drawing, so the next Paint compares against the
			// size just used.
			m_nPrevWidth = rc.Width;
			m_nPrevHeight = rc.Height;
		}

		/// <summary>
		/// This only ever grows the wizard. For example, a 400x300 page with BottomGap 40 needs
		/// 56+400+16 = 472 by 66+300+32+40 = 438, and a larger current size is kept.
		/// </summary>
		void IWizardPainter.Resize(Wizard wiz, Control pg)
		{
			int nW, nH;
			nH = this.PageLocation.Y + pg.Height;
			nH += 32 + wiz.BottomGap;
			nW = this.PageLocation.X + pg.Width;
			nW += 16;
			wiz.Size = new System.Drawing.Size( Math.Max(nW, wiz.Width), Math.Max(nH, wiz.Height));
		}

		/// <summary>
		/// Only the 20-pixel band at the title position is invalidated, so just the title is
		/// redrawn for the new page.
		/// </summary>
		void IWizardPainter.NewPage(Form f, IWizardPage page)
		{
			f.Invalidate( new Rectangle(this.PageTitleLocation, new System.Drawing.Size(f.Width, 
				20)) );
		}

		#endregion
		
		#region public internals

		public System.Drawing.Color BackColor
		{
			get{ return Color.FromArgb(164, 168, 188); }
		}
		public System.Drawing.Color PageColor
		{
			get{ return Color.FromArgb(228, 235, 240); }
		}
		public System.Drawing.Color ForeColor
		{
			get{ return Color.FromArgb(98, 108, 123); }
		}
		public System.Drawing.Point PageLocation
		{
			get{ return new Point(56,66); }
		}
		public System.Drawing.Font Font
		{
			get{ return m_font; }
		}

		#endregion

		#region IDispose implementation
		/// <summary>
		/// The font created in the constructor is released here.
		/// </summary>
		public void Dispose()
		{
			this.m_font.Dispose();
		}
		#endregion

		private Point PageTitleLocation
		{
			get{ return new Point(64, 48); }
		}

		/// <summary>
		/// Tiles source horizontally into a bitmap end-start wide, cropping the last tile from its
		/// left edge. For start 10, end 35 and a 10-pixel tile, full tiles go at x 0 and 10, then 5
		/// pixels at x 20. This needs end &gt; start, because the width becomes the bitmap's width.
		/// </summary>
		private Bitmap RepeatBitmap( int start, int end, Bitmap source )
		{
			int nRepWidth = source.Width;
			int nRepHeight = source.Height;
			Bitmap b = new Bitmap( end-start, nRepHeight );
			Graphics g = Graphics.FromImage(b);
			int x = 0;
			for( ; start+nRepWidth<end; x+=nRepWidth )
			{
				g.DrawImageUnscaled( source, x, 0 );
				start += nRepWidth;
			}
			if( start < end )
				g.DrawImage( source, new Rectangle(x, 0, end-start, nRepHeight), 
					new Rectangle(0, 0, end-start, nRepHeight), GraphicsUnit.Pixel );
			g.Dispose();
			return b;
		}

		/// <summary>
		/// This is the vertical counterpart of RepeatBitmap: it tiles downward into a bitmap
		/// end-start high and crops the last tile from its top.
		/// </summary>
		private Bitmap RepeatBitmap2( int start, int end, Bitmap source )
		{
			int nRepWidth = source.Width;
			int nRepHeight = source.Height;
			Bitmap b = new Bitmap( nRepWidth, end-start );
			Graphics g = Graphics.FromImage(b);
			int y = 0;
			for( ; start+nRepHeight<end; y+=nRepHeight )
			{
				g.DrawImageUnscaled( source, 0, y );
				start += nRepHeight;
			}
			if( start < end )
				g.DrawImage( source, new Rectangle(0, y, nRepWidth, end-start), 
					new Rectangle(0, 0, nRepWidth, end-start), GraphicsUnit.Pixel );
			g.Dispose();
			return b;
		}

		/// <summary>
		/// Fills rows y through y+h inclusive with a vertical gradient. The brush spans one extra
		/// row at each end, so the filled rows stay within its range.
		/// </summary>
		private void DrawVerticalLine( Graphics g, int x, int y, int w, int h, Color top, Color bottom )
		{
			Rectangle r = new Rectangle( x, y-1, w, h+2 );
			Brush b = new System.Drawing.Drawing2D.LinearGradientBrush(r, top, bottom, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
			r.Y++;
			r.Height--;
			g.FillRectangle( b, r );
			b.Dispose();
		}
	}
	#endregion
	
	#region The AxesPage
	
	/// <summary>
	/// The X axis page (of the ChartFXWizard)
	/// </summary>
	public class XAxisPage : AxisPage , IWizardPage
	{
		/// <summary>
		/// The label-layout list replaces the number-format controls on the X axis page.
		/// </summary>
		private ImageListBox m_listAngle;
		
		Chart IWizardPage.Chart
		{
			set
			{
				this.CurrentChart = value;
				this.CurrentAxis = value.AxisX;
				this.AxisTitle = "X Axis";
			}
		}

		/// <summary>
		/// This reads CurrentAxis, so the Chart setter must have assigned the axis before it runs.
		/// The new list copies GridList's look so the two lists match.
		/// </summary>
		protected override void InitControls()
		{
			this.m_listAngle = new ImageListBox();

			this.m_listAngle.BorderStyle = this.GridList.BorderStyle;
			this.m_listAngle.BackColor = this.GridList.BackColor;
			this.m_listAngle.ForeColor = this.GridList.ForeColor;
			this.m_listAngle.ItemHeight = this.GridList.ItemHeight;
			this.m_listAngle.Font = this.GridList.Font;
			this.m_listAngle.IntegralHeight = false;

			ListBox.ObjectCollection items = this.m_listAngle.Items;
			items.Add("0°");
			items.Add("45°");
			items.Add("90°");
			items.Add("Staggered");
			this.m_listAngle.ImageOffset = 9;

			// Staggered takes precedence over the angle. An angle other than 0, 45 or 90 leaves i
			// at 0 and selects "0°".
			if(this.CurrentAxis.Staggered )
				this.m_listAngle.SelectedIndex = 3;
			else
			{
				int i = 0;
				switch(this.CurrentAxis.LabelAngle)
				{
					case 0:
						i = 0;
						break;
					case 45:
						i = 1;
						break;
					case 90:
						i = 2;
						break;
				}
				this.m_listAngle.SelectedIndex = i;
			}
			
			// The handler is attached after the initial selection, so setting that selection does
			// not write back to the axis.
			this.m_listAngle.SelectedIndexChanged += new System.EventHandler(this.OnAngleChanged);

			this.m_listAngle.Dock = DockStyle.Fill;			

			// The format box and the decimals controls are removed from FormatPanel, and the angle
			// list fills the panel in their place.
			this.FormatPanel.Controls.Remove(this.FormatBox);
			this.FormatPanel.Controls.Remove(this.DecimalsLabel);
			this.FormatPanel.Controls.Remove(this.DecimalsBox);
			this.FormatPanel.Controls.Add(this.m_listAngle);
			this.FormatPanel.Text = "Label Layout:";
		}
		/// <summary>
		/// Maps the list index back to axis settings; choosing "Staggered" also resets the angle to
		/// 0. WorkPanel is invalidated so it repaints with the new settings.
		/// </summary>
		private void OnAngleChanged(object sender, System.EventArgs e)
		{
			switch(this.m_listAngle.SelectedIndex)
			{
				case 0:
					this.CurrentAxis.LabelAngle = 0;
					this.CurrentAxis.Staggered = false;
					break;
				case 1:
					this.CurrentAxis.LabelAngle = 45;
					this.CurrentAxis.Staggered = false;
					break;
				case 2:
					this.CurrentAxis.LabelAngle = 90;
					this.CurrentAxis.Staggered = false;
					break;
				case 3:
					this.CurrentAxis.LabelAngle = 0;
					this.CurrentAxis.Staggered = true;
					break;
			}
			this.WorkPanel.Invalidate();
		}
	}	

	/// <summary>
	/// The Y axis page (of the ChartFXWizard)
	/// </summary>
	public class YAxisPage : AxisPage , IWizardPage
	{
		/// <summary>
		/// This points the shared AxisPage logic at AxisY.
		/// </summary>
		Chart IWizardPage.Chart
		{
			set
			{
				this.CurrentChart = value;
				this.CurrentAxis = value.AxisY;
				this.AxisTitle = "Y Axis";
			}
		}

		/// <summary>
		/// No controls are replaced here, so the Y axis page keeps the base format controls.
		/// </summary>
		protected override void InitControls()
		{
		}
	}
	#endregion
}
