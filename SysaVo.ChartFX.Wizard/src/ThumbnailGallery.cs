/*
 * Shows thumbnail items as a grid of cells, each with a shared background image, the item's
 * picture and an optional caption, scrolled by rows with a vertical scroll bar docked on the
 * right. Adding or clearing items triggers a layout that recomputes columns, spacing and the
 * scroll range, then a full repaint; OnPaint draws from the first item of the scrolled-to row. A
 * click maps the point to an item index through HitTest, moves the highlight by invalidating the
 * old and new cells, and raises ItemClicked. SelectItem sorts the items once after each change to
 * the list and finds one by its description with a binary search.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace SysaVo.ChartFX.Wizard
{	
	internal sealed partial class ThumbnailGallery: Control
	{
	
		//================================================================================================
		//**********************
		VScrollBar m_scrollBar = null;
		//**********************
		ArrayList m_image = null;
		/// <summary>
		/// Background drawn in every cell; its size plus m_pt gives the cell size, and layout does
		/// nothing while it is null.
		/// </summary>
		Image m_imgBack = null;
		/// <summary>
		/// Spacing between cells set by UpdateClientArea; half of each coordinate is the margin
		/// before the first cell.
		/// </summary>
		Point m_pt;
		/// <summary>
		/// Columns that fit, and rows painted: the visible rows plus one for a row cut off at the
		/// bottom.
		/// </summary>
		int m_iHCells;
		int m_iVCells;
		Point m_ptImgOffset = new Point (0,0); // offset for images
		Point m_ptImgSelectted = new Point(0,0); // offset for selected cell
		Point m_ptImgSelectbr = new Point(0,0); // offset for selected cell (bottom-right)
		/// <summary>
		/// Index of the selected item: highlighted by OnPaint, returned by SelectedItem and changed
		/// by clicks, SelectItem and SelectedIndex.
		/// </summary>
		int m_iFirstImageIndex = 0;
		//**********************************
		EventHandler m_eventPageChanged = null;
		//**********************************
		bool m_bSorted = false;
		//---------------------------------------------------
		// +++ Constructors
		//---------------------------------------------------
		public ThumbnailGallery() : base()
		{
			// Painting happens only in OnPaint into a buffer, and any resize repaints the whole
			// control.
			this.SetStyle(ControlStyles.UserPaint
				| ControlStyles.AllPaintingInWmPaint 
				| ControlStyles.DoubleBuffer
				| ControlStyles.ResizeRedraw, true);
	
			m_image = new ArrayList();
			m_scrollBar = new VScrollBar();
			m_scrollBar.Dock = DockStyle.Right;
			m_scrollBar.Minimum = 0;
			m_scrollBar.SmallChange = 1;
			// UpdateClientArea replaces this range once the background image and the items are
			// known.
			m_scrollBar.Maximum = 1;
			m_scrollBar.LargeChange = 1;
			m_scrollBar.ValueChanged +=  new EventHandler(OnScrollBarChanged);
			this.Controls.Add(m_scrollBar);
		}
		//---------------------------------------------------
		public void AddItem(ThumbnailItem imgInfo)
		{
			m_image.Add(imgInfo);
			// Layout runs UpdateClientArea and repaints; the new item breaks the sort order
			// SelectItem relies on.
			this.PerformLayout();
			m_bSorted = false;
		}
		//---------------------------------------------------
		public void ClearItems()
		{
			m_image.Clear();
			this.PerformLayout();
			m_bSorted = false;

		}
		//---------------------------------------------------
		public Point ImageShift
		{
			get{return(m_ptImgOffset);}
			set{m_ptImgOffset = value;}
		}
		//---------------------------------------------------
		public void SetHighlight(Point pt1, Point pt2)
		{
			m_ptImgSelectted = pt1;
			m_ptImgSelectbr = pt2;
		}
		//---------------------------------------------------
		public int SelectedIndex
		{
			get
			{
				return(m_iFirstImageIndex);
			}
			set
			{
				m_iFirstImageIndex = value;
				// The scroll bar counts rows: index 7 with 3 columns scrolls to row 2; the row
				// must lie in the scroll bar's range or setting Value throws.
				m_scrollBar.Value = m_iFirstImageIndex/m_iHCells;
			}
		}
		//---------------------------------------------------
		public ThumbnailItem SelectedItem
		{
			get
			{
				if(m_image.Count == 0) return(null);
				return((ThumbnailItem)m_image[m_iFirstImageIndex]);
			}
		}
		//---------------------------------------------------
		public bool SelectItem(string description)
		{
			if(m_image.Count == 0) return false;
			if(!m_bSorted)
			{
				// Sorting reorders the items, so indexes held from before then refer to other
				// items.
				m_image.Sort(new ThumbnailItem());
				m_bSorted = true;
			}
			// A probe item carrying only the description is compared with the same comparer as the
			// sort; a negative result means no match.
			int idx = m_image.BinarySearch(new ThumbnailItem(null,null,description,null,false), new ThumbnailItem());
			if(idx >= 0)
			{
				m_iFirstImageIndex = idx;
				return true;
			}
			return false;
		}
		//---------------------------------------------------
		public System.Collections.IEnumerable	Items {get{return m_image;}}
		//---------------------------------------------------
		public int	ItemCount {get{return m_image.Count;}}
		//---------------------------------------------------
		protected override void OnSizeChanged (System.EventArgs e)
		{
			base.OnSizeChanged (e);
			UpdateClientArea();
		}
		//---------------------------------------------------
		// Painting
		//---------------------------------------------------
		protected override void OnPaint (System.Windows.Forms.PaintEventArgs e)
		{
			Graphics gr = e.Graphics;
			Size sz1 = Image1BitmapSize;
			Size szCell = CellSize;
			int cbSize = m_image.Count;
			int yOff = m_pt.Y/2;
			// First item painted: the scrolled-to row times the columns.
			int j1 = m_scrollBar.Value*m_iHCells;
			gr.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

			for(int j = 0; j < m_iVCells;j++)
			{
				if(j1 >= cbSize) 
					return;
				int xOffset = m_pt.X/2;
				for(int i = 0; i < m_iHCells;i++)
				{
					// picture's bitmap
					gr.DrawImage(m_imgBack, xOffset,yOff);
					ThumbnailItem imgInfo = (ThumbnailItem)m_image[j1];
					PaintImageCaption(gr, xOffset, yOff, imgInfo);
					
					Image srcImg = imgInfo.Picture;
					
					// The picture is scaled into a fixed 105 by 78 rectangle, placed by ImageShift
					// within the background.
					gr.DrawImage(srcImg,
						new Rectangle(xOffset + m_ptImgOffset.X, yOff + m_ptImgOffset.Y, 105, 78),
						0,0, srcImg.Width, srcImg.Height, GraphicsUnit.Pixel);		

					if(j1 == m_iFirstImageIndex)
					{
						Pen pen = new Pen(System.Drawing.SystemBrushes.ActiveCaption, 2);
						// The highlight is inset from the background image by the two corners
						// given to SetHighlight.
						gr.DrawRectangle(pen, xOffset + m_ptImgSelectted.X, yOff + m_ptImgSelectted.Y,
							sz1.Width - m_ptImgSelectted.X - m_ptImgSelectbr.X,
							sz1.Height - m_ptImgSelectted.Y - m_ptImgSelectbr.Y);
						pen.Dispose();
					}
					xOffset+= szCell.Width;
					j1++;
					if(j1 >= cbSize) 
					{
						break;
					}
				}
				yOff+= szCell.Height;
			}
		}
		void PaintImageCaption(Graphics gr, int xOff, int yOff, ThumbnailItem imgInfo)
		{
			// label (if specified)
			if(!imgInfo.ShowLabel) return;
			int textWidth = (int)gr.MeasureString(imgInfo.ToolTip, new System.Drawing.Font("Arial",7,FontStyle.Bold)).Width; 
			int width = 105;
			int xOffset;
			// Example: a caption 65 wide starts at (105-65)/2+20 = 40 and is drawn 124 wide.
			if(textWidth < width)
			{
				xOffset = (width - textWidth)/2;
				xOffset+=20;
				width = 120;
			}
			else
			{
				// Wider captions get a gray band 131 wide behind them, centred when they fit in it
				// and otherwise starting at 10.
				width = 131;
				if(textWidth < width)
				{
					xOffset= (width - textWidth)/2;
					xOffset += 6;
				}
				else xOffset = 10;
				Brush br_gray = new SolidBrush(Color.FromArgb(225,225,232));
				gr.FillRectangle(br_gray, xOff+ 10,yOff+95,131, 12);
			}
			width+= 4;
			gr.DrawString(imgInfo.ToolTip,
				new System.Drawing.Font("Tahoma",7,FontStyle.Bold),
				new SolidBrush(Color.FromArgb(86,95,108)),
				new Rectangle((int)(xOff + xOffset),yOff+95,(int)width,12),
				System.Drawing.StringFormat.GenericDefault);
		}

		public event EventHandler ItemClicked 
		{
			add { this.m_eventPageChanged += value; }
			remove { this.m_eventPageChanged -= value; }
		}
		internal void RaiseItemClicked(EventArgs e)
		{
			if(null!=m_eventPageChanged)	
				m_eventPageChanged(this, e);
		}
		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseDown (e);
			
			int CellUnderCursor = HitTest(e.X, e.Y);
			// Clicks outside any cell, on the selected cell or past the last item change nothing.
			if(CellUnderCursor < 0 || CellUnderCursor == m_iFirstImageIndex || CellUnderCursor >= m_image.Count) return;
			// Only the old and new cells repaint, which moves the highlight.
			this.Invalidate(CellRect(m_iFirstImageIndex));
			this.Invalidate(CellRect(CellUnderCursor));
			m_iFirstImageIndex = CellUnderCursor;
			RaiseItemClicked(EventArgs.Empty);
		}
		protected override void OnLayout (System.Windows.Forms.LayoutEventArgs levent)
		{
			base.OnLayout (levent);
			UpdateClientArea();
			this.Invalidate();
		}


		public Image Image
		{
			get{return(m_imgBack);}
			// Setting the background lays the cells out again for its size.
			set{m_imgBack = value; UpdateClientArea();}
		}
		Size Image1BitmapSize{get{return(m_imgBack.Size);}}
		/// <summary>
		/// Both sizes read the background image, so painting needs Image to be set.
		/// </summary>
		Size CellSize{get{return(new Size(m_imgBack.Width + m_pt.X, m_imgBack.Height + m_pt.Y));}}
		// +++ Scrollbar Stuff
		private void OnScrollBarChanged(object sender, EventArgs e)
		{
			// Scrolling shifts every cell, so the whole control repaints.
			this.Invalidate();
		}
		// +++ Layout Stuff
		private int HitTest( int x, int y)
		{
			Rectangle rc = this.ClientRectangle;
			rc.Inflate(-m_pt.X/2, -m_pt.Y/2);
			if(!rc.Contains(x,y)) return(-1);
			Size sz = CellSize;
			y = (y-rc.Top)/sz.Height;
			x = (x-rc.Left)/sz.Width;
			// Example: cells 170 by 130, margin 10 by 5, click at (200,140): column 190/170 = 1,
			// row 135/130 = 1; with the scroll bar at row 2 and 3 columns the index is (2+1)*3+1 =
			// 10.
			return((m_scrollBar.Value + y)*m_iHCells + x);
		}
		private Rectangle CellRect(int ii)
		{
			// Inverse of HitTest: index 10, scroll row 2 and 3 columns give row (10-6)/3 = 1 and
			// column 10-9 = 1 on screen.
			int y = (ii - m_scrollBar.Value*m_iHCells)/m_iHCells;
			int x = ii -(y + m_scrollBar.Value)*m_iHCells ;
			Size sz = CellSize;
			Rectangle rc = new Rectangle( new Point(m_pt.X/2 + x*sz.Width, m_pt.Y/2 + y*sz.Height), Image1BitmapSize);
			// larger rectangle
			rc.Inflate(m_pt.X/2, m_pt.Y/2);
			return(rc);
		}
	}
}
