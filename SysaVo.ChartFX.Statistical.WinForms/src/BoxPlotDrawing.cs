using System;
using System.Drawing;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX.Statistical.WinForms
{
	public sealed partial class BoxPlot
	{
		/// <summary>
		/// Draws one half of the box, between the pixels top and bottom, width wide from left (to the
		/// right, or to the left when the x scale is reversed). A notch narrows the box toward the
		/// median: a positive notch runs down from the top edge, a negative one up from the bottom
		/// edge, and the box is a quarter of its width narrower on each side at that edge.
		/// </summary>
		private void DrawBox(PaintMarkBase paintMark, int left, int top, int width, int bottom, int notch)
		{
			int x1 = left, x2 = left + paintMark.m_scaleInfo.m_iXsig * width;
			if (x1 > x2)
			{
				int t = x1;
				x1 = x2;
				x2 = t;
			}
			if (top > bottom)
			{
				int t = top;
				top = bottom;
				bottom = t;
			}
			// The notch never reaches past the other edge of the box.
			int depth = Math.Min(Math.Abs(notch), bottom - top);
			int inset = (x2 - x1) / 4;

			Point[] pts;
			if (notch > 0 && depth > 0)
				pts = new Point[] {
					new Point(x1 + inset, top), new Point(x2 - inset, top), new Point(x2, top + depth),
					new Point(x2, bottom), new Point(x1, bottom), new Point(x1, top + depth) };
			else if (notch < 0 && depth > 0)
				pts = new Point[] {
					new Point(x1, top), new Point(x2, top), new Point(x2, bottom - depth),
					new Point(x2 - inset, bottom), new Point(x1 + inset, bottom), new Point(x1, bottom - depth) };
			else
				pts = new Point[] {
					new Point(x1, top), new Point(x2, top), new Point(x2, bottom), new Point(x1, bottom) };

			paintMark.m_gx.FillPolygon(paintMark.m_brushFill, pts);
			paintMark.m_gx.DrawPolygon(paintMark.m_penBorder, pts);
		}
	}
}
