using System;
using System.Drawing;
using System.Windows.Forms;

namespace SysaVo.ChartFX.Wizard
{
	internal sealed partial class ThumbnailGallery
	{
		//---------------------------------------------------
		// +++ Layout Stuff
		//---------------------------------------------------
		/// <summary>
		/// Lays the cells out in the width left of the scroll bar: as many columns as fit with at
		/// least 10 pixels between them, the spare width shared out as spacing. The scroll bar
		/// moves by rows.
		/// </summary>
		private void UpdateClientArea()
		{
			if(m_imgBack == null) return;
			Size sz = m_imgBack.Size;
			int width = this.ClientRectangle.Width - m_scrollBar.Width;
			m_iHCells = Math.Max(1, width/(sz.Width + 10));
			m_pt = new Point(Math.Max(10, width/m_iHCells - sz.Width), 10);
			int rows = (m_image.Count + m_iHCells - 1)/m_iHCells;
			// Whole rows that fit; one more is painted where the last row is cut off.
			int visibleRows = Math.Max(1, (this.ClientRectangle.Height - m_pt.Y/2)/CellSize.Height);
			m_iVCells = visibleRows + 1;
			m_scrollBar.Maximum = Math.Max(0, rows - 1);
			m_scrollBar.LargeChange = visibleRows;
			m_scrollBar.Enabled = rows > visibleRows;
		}
	}
}
