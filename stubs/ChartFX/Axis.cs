// A plain stand-in for the commercial chart engine: axes and number formats.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace SysaVo.ChartFX
{
	/// <summary>How an axis writes its numbers.</summary>
	public partial class ValueFormat
	{
		private readonly Axis m_axis;

		internal ValueFormat(Axis axis)
		{
			m_axis = axis;
		}

		public AxisFormat Format { get; set; }

		public int Decimals { get; set; }

		public string FormatNumber(double value)
		{
			CultureInfo culture = m_axis != null && m_axis.Chart is Chart ? ((Chart)m_axis.Chart).Culture : CultureInfo.CurrentCulture;
			string decimals = Decimals.ToString(CultureInfo.InvariantCulture);
			switch (Format)
			{
				case AxisFormat.Number:
					return value.ToString("N" + decimals, culture);
				case AxisFormat.Currency:
					return value.ToString("C" + decimals, culture);
				case AxisFormat.Scientific:
					return value.ToString("E" + decimals, culture);
				case AxisFormat.Percentage:
					return value.ToString("P" + decimals, culture);
				default:
					return Decimals > 0 ? value.ToString("F" + decimals, culture) : value.ToString("G", culture);
			}
		}
	}

	public partial class AxisGrid
	{
		public Color Color { get; set; } = Color.LightGray;
	}

	public partial class AxisLine
	{
		public Color Color { get; set; } = Color.Black;
		public short Width { get; set; } = 1;
	}

	/// <summary>
	/// An axis of the chart. Min and Max follow the data until they are set; then the scale is
	/// explicit until ResetScale or AutoScale brings it back.
	/// </summary>
	public partial class Axis : IAxisBase, IPersistable
	{
		private readonly ChartCore m_chart;
		private readonly int m_index;
		private bool m_autoScale = true;
		private double m_min, m_max, m_step, m_minorStep;
		private AxisStyle m_style;
		private readonly ValueFormat m_format;
		private TitleDockable m_title = new TitleDockable();

		internal Axis(ChartCore chart, int index, bool yAxis)
		{
			m_chart = chart;
			m_index = index;
			YAxis = yAxis;
			Visible = true;
			Gridlines = yAxis;
			m_format = new ValueFormat(this);
			Grid = new AxisGrid();
			Line = new AxisLine();
			TextColor = Color.Black;
		}

		internal ChartCore Chart
		{
			get { return m_chart; }
		}

		internal int Index
		{
			get { return m_index; }
		}

		public bool YAxis { get; set; }
		public bool Visible { get; set; }
		public bool Gridlines { get; set; }
		public bool Interlaced { get; set; }
		public bool Staggered { get; set; }
		public Font Font { get; set; }
		public Color TextColor { get; set; }
		public short LabelAngle { get; set; }
		public AxisGrid Grid { get; private set; }
		public AxisLine Line { get; private set; }
		public AxisPosition Position { get; set; }

		public TitleDockable Title
		{
			get { return m_title; }
		}

		public ValueFormat LabelsFormat
		{
			get { return m_format; }
		}

		public ValueFormat GetValueFormat(bool secondary)
		{
			return m_format;
		}

		public int Decimals
		{
			get { return m_format.Decimals; }
			set { m_format.Decimals = value; }
		}

		public bool AutoScale
		{
			get { return m_autoScale; }
			set { m_autoScale = value; }
		}

		public AxisStyle Style
		{
			get { return (m_style & ~(AxisStyle.AutoScale | AxisStyle.ExplicitScale)) | (m_autoScale ? AxisStyle.AutoScale : AxisStyle.ExplicitScale); }
			set
			{
				m_style = value;
				if ((value & AxisStyle.ExplicitScale) != 0)
					m_autoScale = false;
				else if ((value & AxisStyle.AutoScale) != 0)
					m_autoScale = true;
			}
		}

		public double Min
		{
			get
			{
				if (m_autoScale)
				{
					double min, max;
					AutoRange(out min, out max);
					return min;
				}
				return m_min;
			}
			set
			{
				if (m_autoScale)
					m_max = Max;
				m_min = value;
				m_autoScale = false;
			}
		}

		public double Max
		{
			get
			{
				if (m_autoScale)
				{
					double min, max;
					AutoRange(out min, out max);
					return max;
				}
				return m_max;
			}
			set
			{
				if (m_autoScale)
					m_min = Min;
				m_max = value;
				m_autoScale = false;
			}
		}

		/// <summary>The distance between labels; 0 lets the axis choose.</summary>
		public double Step
		{
			get { return m_step; }
			set { m_step = value; }
		}

		public double StepBase
		{
			get { return m_step; }
			set { m_step = value; }
		}

		public double MinorStep
		{
			get { return m_minorStep; }
			set { m_minorStep = value; }
		}

		/// <summary>The step used to draw labels: Step, or about ten steps over the range.</summary>
		internal double LabelStep
		{
			get
			{
				if (m_step > 0)
					return m_step;
				return NiceStep((Max - Min) / 10);
			}
		}

		public void ResetScale()
		{
			m_autoScale = true;
			m_step = 0;
		}

		/// <summary>Widens an explicit scale to whole steps.</summary>
		public void AdjustScale()
		{
			if (m_autoScale)
				return;
			double step = LabelStep;
			if (step > 0)
			{
				m_min = Math.Floor(m_min / step) * step;
				m_max = Math.Ceiling(m_max / step) * step;
			}
		}

		// The data range rounded out to steps; 0 to 1 with no data.
		private void AutoRange(out double min, out double max)
		{
			if (m_chart == null || !m_chart.GetAxisDataRange(this, out min, out max))
			{
				min = 0;
				max = 1;
				return;
			}
			if (min == max)
			{
				min -= 1;
				max += 1;
			}
			double step = NiceStep((max - min) / 10);
			min = Math.Floor(min / step) * step;
			max = Math.Ceiling(max / step) * step;
		}

		private static double NiceStep(double raw)
		{
			if (raw <= 0 || double.IsNaN(raw) || double.IsInfinity(raw))
				return 1;
			double magnitude = Math.Pow(10, Math.Floor(Math.Log10(raw)));
			double f = raw / magnitude;
			return (f <= 1 ? 1 : f <= 2 ? 2 : f <= 5 ? 5 : 10) * magnitude;
		}

		/// <summary>The visible part of the scale.</summary>
		public void GetScrollView(out double min, out double max)
		{
			min = Min;
			max = Max;
		}

		public int ValueToPixel(double value)
		{
			Rectangle plot = m_chart != null ? m_chart.PlotArea : Rectangle.Empty;
			double min = Min, max = Max;
			double f = max == min ? 0 : (value - min) / (max - min);
			if (YAxis)
				return (int)Math.Round(plot.Bottom - f * plot.Height);
			return (int)Math.Round(plot.Left + f * plot.Width);
		}

		public double PixelToValue(int pixel)
		{
			Rectangle plot = m_chart != null ? m_chart.PlotArea : Rectangle.Empty;
			double min = Min, max = Max;
			double f = YAxis ? (plot.Height == 0 ? 0 : (double)(plot.Bottom - pixel) / plot.Height)
							 : (plot.Width == 0 ? 0 : (double)(pixel - plot.Left) / plot.Width);
			return min + f * (max - min);
		}

		void IPersistable.Serialize(bool bWrite, IPersistBase pb)
		{
			bool yAxis = YAxis, visible = Visible, gridlines = Gridlines, interlaced = Interlaced, staggered = Staggered;
			int style = (int)m_style, format = (int)m_format.Format, decimals = m_format.Decimals, angle = LabelAngle;
			int position = (int)Position, lineWidth = Line.Width;
			Color textColor = TextColor, gridColor = Grid.Color, lineColor = Line.Color;
			pb.Serialize("AutoScale", ref m_autoScale, true);
			pb.Serialize("Min", ref m_min, 0);
			pb.Serialize("Max", ref m_max, 0);
			pb.Serialize("Step", ref m_step, 0);
			pb.Serialize("MinorStep", ref m_minorStep, 0);
			pb.Serialize("YAxis", ref yAxis, true);
			pb.Serialize("Visible", ref visible, true);
			pb.Serialize("Gridlines", ref gridlines, false);
			pb.Serialize("Interlaced", ref interlaced, false);
			pb.Serialize("Staggered", ref staggered, false);
			pb.Serialize("Style", ref style, 0);
			pb.Serialize("Format", ref format, 0);
			pb.Serialize("Decimals", ref decimals, 0);
			pb.Serialize("LabelAngle", ref angle, 0);
			pb.Serialize("Position", ref position, 0);
			pb.Serialize("TextColor", ref textColor, Color.Black);
			pb.Serialize("GridColor", ref gridColor, Color.LightGray);
			pb.Serialize("LineColor", ref lineColor, Color.Black);
			pb.Serialize("LineWidth", ref lineWidth, 1);
			Font = (Font)pb.Serialize("Font", Font, null, ObjFlags.IsTypeConverter);
			m_title = (TitleDockable)pb.Serialize("Title", m_title, null);
			if (!bWrite)
			{
				YAxis = yAxis;
				Visible = visible;
				Gridlines = gridlines;
				Interlaced = interlaced;
				Staggered = staggered;
				m_style = (AxisStyle)style;
				m_format.Format = (AxisFormat)format;
				m_format.Decimals = decimals;
				LabelAngle = (short)angle;
				Position = (AxisPosition)position;
				TextColor = textColor;
				Grid.Color = gridColor;
				Line.Color = lineColor;
				Line.Width = (short)lineWidth;
				if (m_title == null)
					m_title = new TitleDockable();
			}
		}
	}

	/// <summary>All the axes of a chart: 0 is Y, 1 is Y2, 2 is X, then extra axes.</summary>
	public partial class AxisCollection : IEnumerable
	{
		private readonly ChartCore m_chart;
		private readonly List<Axis> m_axes = new List<Axis>();

		internal AxisCollection(ChartCore chart)
		{
			m_chart = chart;
			m_axes.Add(new Axis(chart, 0, true));
			m_axes.Add(new Axis(chart, 1, true));
			m_axes.Add(new Axis(chart, 2, false));
			m_axes[1].Visible = false;
		}

		public int Count
		{
			get { return m_axes.Count; }
		}

		/// <summary>An axis; asking for one past the last adds a hidden Y axis.</summary>
		public Axis this[int index]
		{
			get
			{
				while (index >= m_axes.Count)
				{
					Axis axis = new Axis(m_chart, m_axes.Count, true);
					axis.Visible = false;
					m_axes.Add(axis);
				}
				return m_axes[index];
			}
		}

		public IEnumerator GetEnumerator()
		{
			return m_axes.GetEnumerator();
		}
	}
}
