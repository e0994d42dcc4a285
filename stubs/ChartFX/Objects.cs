// A plain stand-in for the commercial chart engine: the objects a chart keeps (titles, series and
// point attributes, constant lines, legends, tool bars, borders, backgrounds) and its event types.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX
{
	public delegate void MouseEventHandlerX(object sender, MouseEventArgsX e);
	public delegate void CommandUIEventHandler(object sender, CommandUIEventArgs e);
	public delegate void HighlightEventHandler(object sender, HighlightEventArgs e);
	public delegate void CommandEventHandler(object sender, CommandsEventArgs e);

	/// <summary>A mouse event with what the mouse is on.</summary>
	public partial class MouseEventArgsX : System.Windows.Forms.MouseEventArgs
	{
		public MouseEventArgsX(System.Windows.Forms.MouseEventArgs e, HitType hitType, int series, int point)
			: base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
		{
			HitType = hitType;
			Series = series;
			Point = point;
		}

		public HitType HitType { get; private set; }
		public int Series { get; private set; }
		public int Point { get; private set; }
	}

	public partial class CommandUIEventArgs : EventArgs
	{
		public CommandUIEventArgs(int id)
		{
			ID = id;
		}

		public int ID { get; private set; }
	}

	public partial class CommandsEventArgs : EventArgs
	{
		public int nID;

		public CommandsEventArgs(int id)
		{
			nID = id;
		}
	}

	public partial class HighlightEventArgs : EventArgs
	{
		public HighlightEventArgs(HighlightMode mode, int series)
		{
			Mode = mode;
			Series = series;
		}

		public HighlightMode Mode { get; private set; }
		public int Series { get; private set; }
	}

	/// <summary>A chart title.</summary>
	public partial class Title
	{
		public string Text { get; set; } = "";
		public Font Font { get; set; }
		public StringAlignment Alignment { get; set; } = StringAlignment.Center;
	}

	/// <summary>A title that can be docked on a side of the chart.</summary>
	public partial class TitleDockable : Title, IPersistable
	{
		public TitleDockable()
		{
		}

		public DockArea DockArea { get; set; }
		public Color TextColor { get; set; } = Color.Black;

		void IPersistable.Serialize(bool bWrite, IPersistBase pb)
		{
			int dock = (int)DockArea, alignment = (int)Alignment;
			Color textColor = TextColor;
			Text = (string)pb.Serialize("Text", Text, "");
			Font = (Font)pb.Serialize("Font", Font, null, ObjFlags.IsTypeConverter);
			pb.Serialize("Alignment", ref alignment, (int)StringAlignment.Center);
			pb.Serialize("DockArea", ref dock, 0);
			pb.Serialize("TextColor", ref textColor, Color.Black);
			if (!bWrite)
			{
				DockArea = (DockArea)dock;
				Alignment = (StringAlignment)alignment;
				TextColor = textColor;
			}
		}
	}

	/// <summary>A list that grows to the index asked for.</summary>
	public partial class GrowingList<T> : IEnumerable<T> where T : class
	{
		private readonly List<T> m_items = new List<T>();
		private readonly Func<T> m_create;

		internal GrowingList(Func<T> create)
		{
			m_create = create;
		}

		internal T Get(int index)
		{
			if (index < 0)
				throw new ArgumentOutOfRangeException("index");
			while (index >= m_items.Count)
				m_items.Add(m_create());
			return m_items[index];
		}

		public int Count
		{
			get { return m_items.Count; }
		}

		internal void SetCount(int count)
		{
			if (count < m_items.Count)
				m_items.RemoveRange(count, m_items.Count - count);
			else if (count > 0)
				Get(count - 1);
		}

		public void Clear()
		{
			m_items.Clear();
		}

		public IEnumerator<T> GetEnumerator()
		{
			return m_items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return m_items.GetEnumerator();
		}

		// Count, then each item.
		internal void Serialize(bool bWrite, IPersistBase pb, string name)
		{
			int count = m_items.Count;
			pb.Serialize(name + "Count", ref count, 0);
			if (!bWrite)
				SetCount(count);
			for (int i = 0; i < count; i++)
				m_items[i] = (T)pb.Serialize(name + i, m_items[i], null);
		}
	}

	public partial class TitleCollection : GrowingList<TitleDockable>
	{
		internal TitleCollection() : base(() => new TitleDockable()) { }

		public TitleDockable this[int index]
		{
			get { return Get(index); }
		}
	}

	/// <summary>A line drawn across the chart at a value of an axis.</summary>
	public partial class ConstantLine : IPersistable
	{
		public ConstantLine()
		{
		}

		public double Value { get; set; }
		public AxisItem Axis { get; set; } = AxisItem.Y;
		public Color Color { get; set; } = Color.Black;
		public DashStyle Style { get; set; } = DashStyle.Solid;
		public string Text { get; set; } = "";
		public Color TextColor { get; set; } = Color.Black;
		public Font Font { get; set; }

		void IPersistable.Serialize(bool bWrite, IPersistBase pb)
		{
			double value = Value;
			int axis = (int)Axis, style = (int)Style;
			Color color = Color, textColor = TextColor;
			pb.Serialize("Value", ref value, 0);
			pb.Serialize("Axis", ref axis, (int)AxisItem.Y);
			pb.Serialize("Color", ref color, Color.Black);
			pb.Serialize("Style", ref style, 0);
			pb.Serialize("TextColor", ref textColor, Color.Black);
			Text = (string)pb.Serialize("Text", Text, "");
			Font = (Font)pb.Serialize("Font", Font, null, ObjFlags.IsTypeConverter);
			if (!bWrite)
			{
				Value = value;
				Axis = (AxisItem)axis;
				Style = (DashStyle)style;
				Color = color;
				TextColor = textColor;
			}
		}
	}

	public partial class ConstantLineCollection : GrowingList<ConstantLine>
	{
		internal ConstantLineCollection() : base(() => new ConstantLine()) { }

		public ConstantLine this[int index]
		{
			get { return Get(index); }
		}
	}

	/// <summary>The look of one series. Unset values follow the chart.</summary>
	public partial class SeriesAttributes : IPersistable
	{
		internal Chart m_chart;
		internal int m_index;
		private Color m_color = Color.Empty;
		private Gallery? m_gallery;
		private MarkerShape? m_markerShape;
		private short? m_markerSize;
		private short? m_lineWidth;
		private bool? m_pointLabels;

		public SeriesAttributes()
		{
		}

		public Color Color
		{
			get { return m_color.IsEmpty && m_chart != null ? m_chart.PaletteColor(m_index) : m_color; }
			set { m_color = value; }
		}

		public Gallery Gallery
		{
			get { return m_gallery ?? (m_chart != null ? m_chart.Gallery : Gallery.Bar); }
			set { m_gallery = value; }
		}

		public MarkerShape MarkerShape
		{
			get { return m_markerShape ?? (m_chart != null ? m_chart.MarkerShape : MarkerShape.Rectangle); }
			set { m_markerShape = value; }
		}

		public short MarkerSize
		{
			get { return m_markerSize ?? (m_chart != null ? m_chart.MarkerSize : (short)2); }
			set { m_markerSize = value; }
		}

		public short LineWidth
		{
			get { return m_lineWidth ?? (m_chart != null ? m_chart.LineWidth : (short)1); }
			set { m_lineWidth = value; }
		}

		public bool PointLabels
		{
			get { return m_pointLabels ?? (m_chart != null && m_chart.PointLabels); }
			set { m_pointLabels = value; }
		}

		public string Legend { get; set; } = "";
		public DashStyle LineStyle { get; set; } = DashStyle.Solid;

		void IPersistable.Serialize(bool bWrite, IPersistBase pb)
		{
			int gallery = m_gallery.HasValue ? (int)m_gallery.Value : -1;
			int shape = m_markerShape.HasValue ? (int)m_markerShape.Value : -1;
			int size = m_markerSize ?? -1, width = m_lineWidth ?? -1, style = (int)LineStyle;
			int labels = m_pointLabels.HasValue ? (m_pointLabels.Value ? 1 : 0) : -1;
			pb.Serialize("Color", ref m_color, Color.Empty);
			pb.Serialize("Gallery", ref gallery, -1);
			pb.Serialize("MarkerShape", ref shape, -1);
			pb.Serialize("MarkerSize", ref size, -1);
			pb.Serialize("LineWidth", ref width, -1);
			pb.Serialize("PointLabels", ref labels, -1);
			pb.Serialize("LineStyle", ref style, 0);
			Legend = (string)pb.Serialize("Legend", Legend, "");
			if (!bWrite)
			{
				m_gallery = gallery < 0 ? (Gallery?)null : (Gallery)gallery;
				m_markerShape = shape < 0 ? (MarkerShape?)null : (MarkerShape)shape;
				m_markerSize = size < 0 ? (short?)null : (short)size;
				m_lineWidth = width < 0 ? (short?)null : (short)width;
				m_pointLabels = labels < 0 ? (bool?)null : labels == 1;
				LineStyle = (DashStyle)style;
			}
		}
	}

	public partial class SeriesAttributesCollection : GrowingList<SeriesAttributes>
	{
		private readonly Chart m_chart;

		internal SeriesAttributesCollection(Chart chart) : base(() => new SeriesAttributes())
		{
			m_chart = chart;
		}

		public SeriesAttributes this[int index]
		{
			get
			{
				SeriesAttributes attributes = Get(index);
				attributes.m_chart = m_chart;
				attributes.m_index = index;
				return attributes;
			}
		}
	}

	/// <summary>The look of one point, or of one point index in every series.</summary>
	public partial class PointAttributes : IPersistable
	{
		public PointAttributes()
		{
		}

		public Color Color { get; set; } = Color.Empty;
		public short MarkerSize { get; set; } = -1;
		public bool PointLabels { get; set; }
		public object Tag { get; set; }

		void IPersistable.Serialize(bool bWrite, IPersistBase pb)
		{
			Color color = Color;
			int size = MarkerSize;
			bool labels = PointLabels;
			pb.Serialize("Color", ref color, Color.Empty);
			pb.Serialize("MarkerSize", ref size, -1);
			pb.Serialize("PointLabels", ref labels, false);
			Tag = pb.Serialize("Tag", Tag, null, ObjFlags.Remove);
			if (!bWrite)
			{
				Color = color;
				MarkerSize = (short)size;
				PointLabels = labels;
			}
		}
	}

	public partial class PointAttributesCollection : IPersistable
	{
		// Key (series, point); series -1 is the point index in every series.
		private readonly Dictionary<long, PointAttributes> m_points = new Dictionary<long, PointAttributes>();

		internal PointAttributesCollection()
		{
		}

		private static long Key(int series, int point)
		{
			return ((long)series << 32) | (uint)point;
		}

		public PointAttributes this[int series, int point]
		{
			get
			{
				PointAttributes attributes;
				if (!m_points.TryGetValue(Key(series, point), out attributes))
					m_points[Key(series, point)] = attributes = new PointAttributes();
				return attributes;
			}
		}

		public PointAttributes this[int point]
		{
			get { return this[-1, point]; }
		}

		/// <summary>The attributes of a point, or null when none were set.</summary>
		internal PointAttributes Find(int series, int point)
		{
			PointAttributes attributes;
			if (m_points.TryGetValue(Key(series, point), out attributes) || m_points.TryGetValue(Key(-1, point), out attributes))
				return attributes;
			return null;
		}

		internal void Clear()
		{
			m_points.Clear();
		}

		void IPersistable.Serialize(bool bWrite, IPersistBase pb)
		{
			long[] keys = new long[m_points.Count];
			m_points.Keys.CopyTo(keys, 0);
			keys = (long[])pb.Serialize("Keys", keys, null);
			if (!bWrite)
				m_points.Clear();
			for (int i = 0; keys != null && i < keys.Length; i++)
			{
				PointAttributes attributes;
				m_points.TryGetValue(keys[i], out attributes);
				m_points[keys[i]] = (PointAttributes)pb.Serialize("Point" + i, attributes, null, ObjFlags.New);
			}
		}
	}

	/// <summary>A list of strings indexed from 0, like the series legends.</summary>
	public partial class StringIndexer
	{
		private readonly List<string> m_items = new List<string>();

		internal StringIndexer()
		{
		}

		public string this[int index]
		{
			get { return index < m_items.Count ? m_items[index] : ""; }
			set
			{
				while (index >= m_items.Count)
					m_items.Add("");
				m_items[index] = value ?? "";
			}
		}

		public void Clear()
		{
			m_items.Clear();
		}

		internal string[] ToArray()
		{
			return m_items.ToArray();
		}

		internal void Set(string[] items)
		{
			m_items.Clear();
			if (items != null)
				m_items.AddRange(items);
		}
	}

	/// <summary>The frame of a bar (legend box, data editor): its border.</summary>
	public partial class BarObj
	{
		public ToolBorder ToolBorder { get; set; } = ToolBorder.Single;
	}

	/// <summary>A bar docked on the chart: legends and the data editor.</summary>
	public partial class LegendBoxBase : IBarClient
	{
		private readonly BarObj m_bar = new BarObj();

		public BarObj Bar
		{
			get { return m_bar; }
		}

		public Docked Docked { get; set; } = Docked.Right;
		public ToolAlignment Alignment { get; set; } = ToolAlignment.Near;
		public Font Font { get; set; }
		public Color TextColor { get; set; } = Color.Black;
	}

	/// <summary>The series legend box.</summary>
	public partial class LegendBox : LegendBoxBase
	{
	}

	public partial class DataEditorObj : LegendBoxBase
	{
		public Interlaced Interlaced { get; set; }
		public bool ShowHeader { get; set; } = true;
	}

	public partial class UserLegendBoxItem
	{
		public string Label { get; set; } = "";
		public Color Color { get; set; } = Color.Black;
		public Color BorderColor { get; set; } = Color.Black;
		public BorderEffect BorderEffect { get; set; }
		public MarkerShape MarkerShape { get; set; } = MarkerShape.Rectangle;
	}

	public partial class UserLegendBoxItemCollection : GrowingList<UserLegendBoxItem>
	{
		internal UserLegendBoxItemCollection() : base(() => new UserLegendBoxItem()) { }

		public UserLegendBoxItem this[int index]
		{
			get { return Get(index); }
		}
	}

	/// <summary>A legend box whose items the program writes.</summary>
	public partial class UserLegendBox : LegendBoxBase
	{
		private readonly UserLegendBoxItemCollection m_items = new UserLegendBoxItemCollection();

		public UserLegendBoxItemCollection Item
		{
			get { return m_items; }
		}

		public ToolBorder ToolBorder
		{
			get { return Bar.ToolBorder; }
			set { Bar.ToolBorder = value; }
		}
	}

	public partial class MenuBar
	{
		public bool Visible { get; set; }
	}

	/// <summary>Highlighting of the series under the mouse.</summary>
	public partial class HighlightObj : IHighlightManager
	{
		public bool Enabled { get; set; } = true;

		public event HighlightEventHandler Highlighted;

		internal void Raise(object chart, HighlightMode mode, int series)
		{
			if (Enabled && Highlighted != null)
				Highlighted(chart, new HighlightEventArgs(mode, series));
		}
	}

	/// <summary>A chart border, with its colour.</summary>
	public partial class BorderObject
	{
		public Color Color { get; set; } = Color.Black;

		/// <summary>Draws the border around a rectangle.</summary>
		public virtual void Draw(Graphics g, Rectangle rc, Color color)
		{
			using (Pen pen = new Pen(color))
				g.DrawRectangle(pen, rc.X, rc.Y, rc.Width - 1, rc.Height - 1);
		}
	}

	public partial class DefaultBorder : BorderObject
	{
		public DefaultBorder()
		{
		}

		public DefaultBorder(BorderType type)
		{
			Type = type;
		}

		public BorderType Type { get; private set; }

		public override void Draw(Graphics g, Rectangle rc, Color color)
		{
			if (Type != BorderType.None)
				base.Draw(g, rc, color);
		}
	}

	/// <summary>The frame of a chart.</summary>
	public partial class ChartFrame
	{
		private readonly Chart m_chart;

		internal ChartFrame(Chart chart)
		{
			m_chart = chart;
		}

		/// <summary>Lays the chart out again after its bars changed.</summary>
		public void RecalcLayout(object bar, LayoutFlag flag)
		{
			m_chart.Invalidate();
		}
	}

	public partial class ExtensionInfo
	{
		public ExtensionInfo()
		{
		}

		public string Name { get; set; }
		public int Version { get; set; }
	}

	/// <summary>Attribute targets of the designer (the stand-in has no designer).</summary>
	public partial class VerbDesigner : System.ComponentModel.Design.ComponentDesigner
	{
	}

	public partial class DropDownEditor : System.Drawing.Design.UITypeEditor
	{
	}

	public partial class InstanceDescriptorConverter : System.ComponentModel.TypeConverter
	{
	}
}

namespace SysaVo.ChartFX.Borders
{
	/// <summary>A border drawn as a frame of one colour.</summary>
	public partial class ImageBorder : BorderObject
	{
		public ImageBorder(ImageBorderType type)
		{
			Type = type;
		}

		public ImageBorder(ImageBorderType type, Color color) : this(type)
		{
			Color = color;
		}

		public ImageBorderType Type { get; private set; }

		public override void Draw(Graphics g, Rectangle rc, Color color)
		{
			using (Pen pen = new Pen(color, 2))
				g.DrawRectangle(pen, rc.X + 1, rc.Y + 1, rc.Width - 2, rc.Height - 2);
		}
	}

	/// <summary>A background going from one colour to another.</summary>
	public partial class GradientBackground : IAdornment
	{
		public GradientBackground()
		{
		}

		public GradientBackground(GradientType type)
		{
			Type = type;
		}

		public GradientType Type { get; set; }
		public Color ColorFrom { get; set; } = Color.White;
		public Color ColorTo { get; set; } = Color.LightGray;

		internal void Paint(Graphics g, Rectangle rc)
		{
			if (rc.Width <= 0 || rc.Height <= 0)
				return;
			float angle = Type == GradientType.Horizontal ? 0 : Type == GradientType.Vertical ? 90 : Type == GradientType.Diagonal ? 45 : 135;
			using (LinearGradientBrush brush = new LinearGradientBrush(rc, ColorFrom, ColorTo, angle))
				g.FillRectangle(brush, rc);
		}
	}
}
