// A plain stand-in for the commercial chart engine: the core of the chart control (axes, scale,
// export and import). The engine's renderer is not rebuilt; see Chart.Paint for what is drawn.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace SysaVo.ChartFX
{
	public abstract partial class ChartCore : Control
	{
		private readonly AxisCollection m_axes;
		private Rectangle? m_paintBounds;

		protected ChartCore()
		{
			m_axes = new AxisCollection(this);
		}

		public AxisCollection Axis
		{
			get { return m_axes; }
		}

		public Axis AxisY
		{
			get { return m_axes[0]; }
		}

		public Axis AxisY2
		{
			get { return m_axes[1]; }
		}

		public Axis AxisX
		{
			get { return m_axes[2]; }
		}

		public bool View3D { get; set; }

		/// <summary>The rectangle the chart is drawn in: the control, or the one being painted.</summary>
		internal Rectangle Bounds2D
		{
			get { return m_paintBounds ?? ClientRectangle; }
		}

		/// <summary>The part of the chart inside the axes.</summary>
		internal Rectangle PlotArea
		{
			get
			{
				Rectangle rc = Bounds2D;
				Rectangle plot = Rectangle.FromLTRB(rc.Left + 60, rc.Top + 40, rc.Right - 20 - LegendWidth, rc.Bottom - 40);
				if (plot.Width < 1)
					plot.Width = 1;
				if (plot.Height < 1)
					plot.Height = 1;
				return plot;
			}
		}

		internal virtual int LegendWidth
		{
			get { return 0; }
		}

		internal void SetPaintBounds(Rectangle? bounds)
		{
			m_paintBounds = bounds;
		}

		/// <summary>The data range an axis scales to, when it scales itself.</summary>
		internal abstract bool GetAxisDataRange(Axis axis, out double min, out double max);

		/// <summary>Where a point of the displayed data is drawn.</summary>
		public abstract Point MarkerToPixel(int series, int point);

		/// <summary>Takes the scale again from the data.</summary>
		public void RecalcScale()
		{
			foreach (Axis axis in m_axes)
				axis.AdjustScale();
			Invalidate();
		}

		/// <summary>The chart's own gallery object for a gallery.</summary>
		public IGalleryType GetGalleryObj(Gallery gallery)
		{
			return new BuiltInGallery(gallery);
		}

		internal abstract void WriteChart(PlainPersist pb);
		internal abstract void ReadChart(PlainPersist pb);
		internal abstract void PaintChart(Graphics g, Rectangle rc);

		public void Export(FileFormat format, string fileName)
		{
			using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
				Export(format, stream);
		}

		public void Import(FileFormat format, string fileName)
		{
			using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
				Import(format, stream);
		}

		/// <summary>
		/// Writes the chart: Native (and Auto) in the stand-in's plain format, MetaFile as a picture
		/// of the chart.
		/// </summary>
		public void Export(FileFormat format, Stream stream)
		{
			if (format == FileFormat.MetaFile)
			{
				Rectangle rc = new Rectangle(0, 0, Math.Max(Width, 1), Math.Max(Height, 1));
				using (Bitmap reference = new Bitmap(1, 1))
				using (Graphics rg = Graphics.FromImage(reference))
				{
					IntPtr hdc = rg.GetHdc();
					try
					{
						using (Metafile metafile = new Metafile(stream, hdc, rc, MetafileFrameUnit.Pixel, EmfType.EmfPlusDual))
						using (Graphics g = Graphics.FromImage(metafile))
							Paint(g, rc);
					}
					finally
					{
						rg.ReleaseHdc(hdc);
					}
				}
				return;
			}
			PlainPersist pb = PlainPersist.CreateWriter(stream);
			pb.WriteHeader();
			WriteChart(pb);
			stream.Flush();
		}

		/// <summary>Reads a chart written by Export in the plain format (Native or Auto).</summary>
		public void Import(FileFormat format, Stream stream)
		{
			if (format == FileFormat.MetaFile)
				throw new NotSupportedException("A chart cannot be read from a metafile.");
			PlainPersist pb = PlainPersist.CreateReader(stream);
			pb.ReadHeader();
			ReadChart(pb);
			Invalidate();
		}

		internal void Paint(Graphics g, Rectangle rc)
		{
			SetPaintBounds(rc);
			try
			{
				PaintChart(g, rc);
			}
			finally
			{
				SetPaintBounds(null);
			}
		}
	}
}
