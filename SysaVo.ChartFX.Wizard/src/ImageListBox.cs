/*
 * A list box that draws each item as its text with an icon at the right edge, taken from a strip
 * image. The constructor loads an embedded PNG and splits it into 20x20 images, with magenta as
 * transparent. Each item uses a pair of images: normal first, then selected.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
namespace SysaVo.ChartFX.Wizard
{
	[ToolboxItem(false)]
	public class ImageListBox : System.Windows.Forms.ListBox
	{
		ImageList m_il;
		int m_iIndent;
		public ImageListBox() : base()
		{
			m_il = new ImageList();
			m_il.ColorDepth = ColorDepth.Depth8Bit;
			m_il.ImageSize = new Size(20,20);
			m_il.TransparentColor = Color.Magenta;
			this.DrawMode = DrawMode.OwnerDrawFixed;
			Bitmap bitmap = new Bitmap(GetType(),"Res.ListBoxIcons.png");
			m_il.Images.AddStrip(bitmap);
		}
		// +++ Properties
		[DefaultValue(0)]
		public int ImageOffset
		{
			get
			{
				return(m_iIndent);
			}
			set
			{
				// Shifts which image pair the items use; the repaint makes the icons change at
				// once.
				m_iIndent = value;
				this.Invalidate();
			}
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ImageList ImageList
		{
			get 
			{
				return(m_il);
			}	
		}
		// +++ Behaviour
		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			// Skips the -1 index passed for an empty list and any index past the current items.
			if(e.Index < 0) return;
			if(e.Index >= Items.Count) return;
			Graphics g = e.Graphics;
			Brush brush = new SolidBrush(e.BackColor);
			g.FillRectangle(brush,e.Bounds);
			brush.Dispose();
			// For example, ImageOffset 1 and item 2 give (1+2)*2 = 6, or 7 when selected, so the
			// strip must hold images up to the highest such index.
			int iImageIndex = (m_iIndent+e.Index)*2;
			if((e.State & DrawItemState.Selected) != 0) 
			{
				iImageIndex++; // next image (selected)
				brush = new SolidBrush(Color.White);
			}
			else
			{
				brush = new SolidBrush(e.ForeColor);
			}
			StringFormat sf = new StringFormat();
			sf.LineAlignment = StringAlignment.Center;
			g.DrawString(Items[e.Index].ToString(),e.Font,brush,e.Bounds,sf);
			sf.Dispose();
			brush.Dispose();
			// Drawn last so the icon sits over the text, right-aligned and unscaled.
			g.DrawImageUnscaled(m_il.Images[iImageIndex],e.Bounds.Right-m_il.ImageSize.Width,e.Bounds.Y);
		}
	}
}
