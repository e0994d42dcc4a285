// A plain stand-in for the commercial chart engine: the extension list, what galleries are handed
// when they paint, and the built-in galleries.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using SysaVo.ChartFX.Extensions;

namespace SysaVo.ChartFX
{
	/// <summary>
	/// The chart's extensions and extra galleries. Adding an IExtensionX attaches it to the chart;
	/// one that fails to attach is not kept.
	/// </summary>
	public partial class ExtensionManager : IEnumerable
	{
		private readonly Chart m_chart;
		private readonly List<object> m_items = new List<object>();

		internal ExtensionManager(Chart chart)
		{
			m_chart = chart;
		}

		public void Add(object extension)
		{
			if (extension == null)
				throw new ArgumentNullException("extension");
			if (m_items.Contains(extension))
				return;
			IRequiresDisplayInfo requires = extension as IRequiresDisplayInfo;
			if (requires != null)
				requires.SetDisplayInfo(m_chart);
			IExtensionX x = extension as IExtensionX;
			if (x != null)
			{
				x.Attach(m_chart);
				m_items.Add(extension);
				x.InitializeCommands(m_chart.Commands);
			}
			else
				m_items.Add(extension);
		}

		public void Remove(object extension)
		{
			if (!m_items.Remove(extension))
				return;
			IExtensionX x = extension as IExtensionX;
			if (x != null)
				x.Attach(null);
			if (ReferenceEquals(m_chart.GalleryObj, extension))
				m_chart.GalleryObj = null;
		}

		/// <summary>The first extension of a type, or null.</summary>
		public object Find(Type type)
		{
			foreach (object item in m_items)
				if (type.IsInstanceOfType(item))
					return item;
			return null;
		}

		public IEnumerator GetEnumerator()
		{
			return m_items.ToArray().GetEnumerator();
		}

		internal int Count
		{
			get { return m_items.Count; }
		}
	}

	public partial struct Point3D
	{
		public int x;
		public int y;
		public int z;
	}

	public partial struct RECT
	{
		public int left;
		public int top;
		public int right;
		public int bottom;

		public int Height
		{
			get { return bottom - top; }
		}

		public int Width
		{
			get { return right - left; }
		}
	}

	/// <summary>Projection of 3D marker positions; the stand-in draws flat, so z is dropped.</summary>
	public partial class Px3D
	{
		public Point Proyect(ref Point3D p)
		{
			return new Point(p.x, p.y);
		}
	}

	/// <summary>Writes labels on the chart.</summary>
	public partial class UdtLabels
	{
		internal Color m_color = Color.Black;

		public void DrawString(Graphics g, Font font, string text, Point p)
		{
			using (SolidBrush brush = new SolidBrush(m_color))
				g.DrawString(text, font ?? SystemFonts.DefaultFont, brush, p);
		}
	}

	public partial class AttributesThis
	{
		public Color m_clrFore;
		public Color m_clrLabel;
	}

	/// <summary>The scale of the plot area being painted.</summary>
	public partial class ScaleInfo
	{
		internal Chart m_chart;
		public bool m_bUseXData;
		/// <summary>The direction of x: 1 left to right.</summary>
		public int m_iXsig = 1;
		public int m_nNumMark;
		public int m_nVisibleSeries;
		public RECT m_rcChart;
		/// <summary>The pixel of the top of the scale.</summary>
		public int m_xyMax;

		public Color GetElementColor(ElementColor element, Color color)
		{
			return m_chart != null ? m_chart.GetElementColor(element, color) : color;
		}
	}

	/// <summary>
	/// What a gallery gets to paint one point: the point (m_nCurSer, m_nCurVal), its place in pixels
	/// (m_xyIndex across, m_xyValue for the value, m_xyZero for 0) and the tools to draw with.
	/// </summary>
	public partial class PaintMarkBase
	{
		public Graphics m_gx;
		public IAxisBase m_axis;
		public IAxisBase m_axisX;
		public ScaleInfo m_scaleInfo = new ScaleInfo();
		public AttributesThis m_attributesThis = new AttributesThis();
		public UdtLabels m_udtLabels = new UdtLabels();
		public Px3D m_px3D = new Px3D();
		public Point3D m_p3DMarker;
		public Brush m_brushFill;
		public Pen m_penBorder;
		public Font m_fontLabels;
		public Region m_regionClip;
		public Outside m_nClipped;
		public bool m_b3DViewVal;
		public bool m_bDetecting;
		public bool m_bPaint = true;
		public double m_dFactor = 1;
		public int m_nCurSer;
		public int m_nCurVal;
		public int m_nFirstVal;
		public int m_nLastVal;
		public int m_nHidden;
		public int m_xyIndex;
		public int m_xyValue;
		public int m_xyZero;
		public int m_xyDist;
		public int m_xyWidth;
		public int m_zDist;
		public int m_zIncre;
		internal int m_markerSize = 3;
		internal MarkerShape m_markerShape = MarkerShape.Rectangle;
		internal Point m_lastPoint = new Point(int.MinValue, 0);

		/// <summary>Takes the marker position from m_xyIndex and m_xyValue.</summary>
		public void GetPointPos()
		{
			m_p3DMarker.x = m_xyIndex;
			m_p3DMarker.y = m_xyValue;
		}

		/// <summary>Screen pixels to printer pixels.</summary>
		public int XScrToPrn(int pixels)
		{
			return (int)Math.Round(pixels * m_dFactor);
		}

		/// <summary>Draws the marker of the current series at (x, y).</summary>
		public void DrawMarker(int x, int y, int flags)
		{
			if (m_gx == null || m_bDetecting || m_markerShape == MarkerShape.None)
				return;
			int size = XScrToPrn(m_markerSize);
			Rectangle rc = new Rectangle(x - size, y - size, 2 * size, 2 * size);
			if (m_markerShape == MarkerShape.Marble)
			{
				if (m_brushFill != null)
					m_gx.FillEllipse(m_brushFill, rc);
				if (m_penBorder != null)
					m_gx.DrawEllipse(m_penBorder, rc);
			}
			else
			{
				if (m_brushFill != null)
					m_gx.FillRectangle(m_brushFill, rc);
				if (m_penBorder != null)
					m_gx.DrawRectangle(m_penBorder, rc);
			}
		}
	}

	/// <summary>A gallery of the chart itself: bars, lines, curves or scatter.</summary>
	internal sealed partial class BuiltInGallery : IGalleryType
	{
		private readonly Gallery m_gallery;

		internal BuiltInGallery(Gallery gallery)
		{
			m_gallery = gallery;
		}

		internal Gallery Gallery
		{
			get { return m_gallery; }
		}

		public object GetAttr(int hPlot, GalleryAttribute galAttr, int nValue, PaintMarkBase paintMark)
		{
			if (galAttr == GalleryAttribute.Name || galAttr == GalleryAttribute.CgGalleryName)
				return m_gallery.ToString();
			return null;
		}

		public int GetNumSeries(int hPlot)
		{
			return 0;
		}

		public GalleryProp GetProperties(int hPlot)
		{
			switch (m_gallery)
			{
				case Gallery.Bar:
					return GalleryProp.HasPointLabels | GalleryProp.ICenteredPref;
				case Gallery.Scatter:
					return GalleryProp.HasPointLabels | GalleryProp.ShowMarkers;
				case Gallery.Curve:
					return GalleryProp.HasPointLabels | GalleryProp.ShowMarkers | GalleryProp.ISplineDraw;
				default:
					return GalleryProp.HasPointLabels | GalleryProp.ShowMarkers | GalleryProp.SolidLines;
			}
		}

		/// <summary>Paints the current point: a bar, or a line from the series' last point and a marker.</summary>
		public void Paint(int hPlot, PaintMarkBase paintMark, out int nSeriesSkip, out int nValuesSkip)
		{
			nSeriesSkip = 0;
			nValuesSkip = 0;
			paintMark.GetPointPos();
			if (paintMark.m_bDetecting || paintMark.m_gx == null)
				return;
			Point p = new Point(paintMark.m_xyIndex, paintMark.m_xyValue);
			if (m_gallery == Gallery.Bar)
			{
				int width = Math.Max(1, paintMark.m_xyWidth);
				Rectangle rc = Rectangle.FromLTRB(p.X - width / 2, Math.Min(p.Y, paintMark.m_xyZero), p.X - width / 2 + width, Math.Max(p.Y, paintMark.m_xyZero));
				if (paintMark.m_brushFill != null)
					paintMark.m_gx.FillRectangle(paintMark.m_brushFill, rc);
				if (paintMark.m_penBorder != null)
					paintMark.m_gx.DrawRectangle(paintMark.m_penBorder, rc);
				return;
			}
			if (m_gallery != Gallery.Scatter && paintMark.m_nCurVal != paintMark.m_nFirstVal &&
				paintMark.m_lastPoint.X != int.MinValue && paintMark.m_penBorder != null)
				paintMark.m_gx.DrawLine(paintMark.m_penBorder, paintMark.m_lastPoint, p);
			paintMark.m_lastPoint = p;
			paintMark.DrawMarker(p.X, p.Y, 0);
		}

		public void Reset()
		{
		}
	}
}
