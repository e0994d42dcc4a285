// A plain stand-in for the commercial chart engine: the Chart control.
// It keeps what the program gives it (data, attributes, titles, axes, legends, constant lines,
// galleries, commands, tool bars), raises the events the program subscribes to, hosts
// extensions, and saves and reads itself in the stand-in's plain format. It draws the chart
// plainly: background, titles, axes, the series through their galleries, constant lines, legend.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using SysaVo.ChartFX.Base;
using SysaVo.ChartFX.Borders;

namespace SysaVo.ChartFX
{
	public partial class Chart : ChartCore, IContainerX, IChartData, IFrameAmbient, IDisplayInfo
	{
		// The colours series take in turn.
		private static readonly Color[] s_palette =
		{
			Color.FromArgb(0, 92, 170), Color.FromArgb(200, 40, 40), Color.FromArgb(40, 150, 60), Color.FromArgb(230, 140, 0),
			Color.FromArgb(120, 60, 160), Color.FromArgb(0, 150, 160), Color.FromArgb(160, 100, 40), Color.FromArgb(220, 80, 160),
			Color.FromArgb(90, 90, 90), Color.FromArgb(150, 170, 0), Color.FromArgb(60, 120, 220), Color.FromArgb(240, 200, 0),
			Color.FromArgb(110, 30, 30), Color.FromArgb(20, 80, 40), Color.FromArgb(180, 180, 220), Color.FromArgb(0, 0, 0)
		};

		private readonly ChartDataSet m_raw;
		private readonly ChartDataSet m_dual;
		private bool m_dualData;
		private readonly StringIndexer m_serLeg = new StringIndexer();
		private readonly StringIndexer m_legend = new StringIndexer();
		private readonly SeriesAttributesCollection m_series;
		private readonly PointAttributesCollection m_points = new PointAttributesCollection();
		private readonly ConstantLineCollection m_constantLines = new ConstantLineCollection();
		private readonly TitleCollection m_titles = new TitleCollection();
		private readonly ExtensionManager m_extensions;
		private readonly CommandBar m_commands;
		private readonly ChartToolBar m_toolBar = new ChartToolBar();
		private readonly MenuBar m_menuBar = new MenuBar();
		private readonly HighlightObj m_highlight = new HighlightObj();
		private readonly LegendBox m_serLegBox = new LegendBox();
		private readonly UserLegendBox m_userLegendBox = new UserLegendBox();
		private readonly DataEditorObj m_dataEditor = new DataEditorObj();
		private readonly ChartFrame m_frame;
		private readonly List<object> m_bars = new List<object>();
		private Gallery m_gallery = Gallery.Bar;
		private object m_galleryObj;
		private CultureInfo m_culture;
		private int m_highlighted = -1;

		public Chart()
		{
			m_raw = new ChartDataSet(this);
			m_dual = new ChartDataSet(this);
			m_series = new SeriesAttributesCollection(this);
			m_extensions = new ExtensionManager(this);
			m_commands = new CommandBar(this);
			m_frame = new ChartFrame(this);
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			BackColor = Color.White;
			InsideColor = Color.White;
			PageColor = Color.White;
			Palette = "Default.Windows";
			MarkerShape = MarkerShape.Rectangle;
			MarkerSize = 2;
			LineWidth = 1;
			ContextMenus = true;
			ShowTips = true;
			BorderObject = new DefaultBorder();
			m_serLegBox.Docked = Docked.Right;
			m_userLegendBox.Docked = Docked.Bottom;
		}

		// ---------------------------------------------------------------- events

		public new event MouseEventHandlerX MouseDown;
		public event CommandUIEventHandler UserCommand;
		public event CommandUIEventHandler InternalCommand;

		// ---------------------------------------------------------------- data

		/// <summary>Opens the data (values, x values) or the constant lines for writing.</summary>
		public void OpenData(COD cod, int nSeries, int nPoints)
		{
			if ((cod & COD.ConstantLines) != 0)
				m_constantLines.SetCount(Math.Max(nSeries, 0));
			if ((cod & (COD.Values | COD.XValues)) != 0)
				m_raw.OpenData(cod, nSeries, nPoints);
		}

		public void CloseData(COD cod)
		{
			if ((cod & (COD.Values | COD.XValues)) != 0)
				m_raw.CloseData(cod);
			else
				Invalidate();
		}

		// The displayed data follow the raw data: the gallery converts them, then extensions hear of it.
		internal void DataClosed(ChartDataSet data, COD cod)
		{
			if (data == m_raw)
			{
				IGalleryTypeEx galleryEx = m_galleryObj as IGalleryTypeEx;
				if (galleryEx != null && m_dualData)
					galleryEx.ConvertData(0, COD.Values);
				foreach (object extension in m_extensions)
				{
					IDataX dataX = extension as IDataX;
					if (dataX != null)
						dataX.DataChanged(COD.ChartedData);
				}
			}
			Invalidate();
		}

		public int NSeries
		{
			get { return m_raw.Series; }
		}

		public int NValues
		{
			get { return m_raw.Points; }
		}

		public ValueIndexer Value
		{
			get { return m_raw.ValueIndexer; }
		}

		public ValueIndexer XValue
		{
			get { return m_raw.XValueIndexer; }
		}

		public StringIndexer SerLeg
		{
			get { return m_serLeg; }
		}

		public SeriesAttributesCollection Series
		{
			get { return m_series; }
		}

		public PointAttributesCollection Point
		{
			get { return m_points; }
		}

		public ConstantLineCollection ConstantLines
		{
			get { return m_constantLines; }
		}

		public TitleCollection Titles
		{
			get { return m_titles; }
		}

		// ---------------------------------------------------------------- IChartData

		IData IChartData.Data
		{
			get { return m_dualData ? m_dual : m_raw; }
		}

		IData IChartData.RawData
		{
			get { return m_raw; }
		}

		/// <summary>While true, a gallery writes the data shown into a set of its own.</summary>
		bool IChartData.DualData
		{
			get { return m_dualData; }
			set
			{
				if (value && !m_dualData)
					m_dual.OpenData(COD.Values | COD.XValues, 0, 0);
				m_dualData = value;
				Invalidate();
			}
		}

		IAxisBase IChartData.GetAxis(int index)
		{
			return Axis[index];
		}

		string[] IChartData.GetLegendList(bool bCopy)
		{
			return m_legend.ToArray();
		}

		string[] IChartData.GetSerLegList(bool bCopy)
		{
			return m_serLeg.ToArray();
		}

		/// <summary>The stand-in keeps one set of labels, which the displayed data always use.</summary>
		void IChartData.ReuseLabelList(bool bLegends, bool bSerLegs)
		{
		}

		private ChartDataSet Shown
		{
			get { return m_dualData ? m_dual : m_raw; }
		}

		internal override bool GetAxisDataRange(Axis axis, out double min, out double max)
		{
			ChartDataSet data = Shown;
			if (axis.YAxis)
				return data.GetRange(false, out min, out max);
			if (data.HasXValues)
				return data.GetRange(true, out min, out max);
			min = 0;
			max = Math.Max(data.Points - 1, 0);
			return data.Points > 0;
		}

		private double XOf(ChartDataSet data, int series, int point)
		{
			return data.HasXValues ? data.Get(true, series, point) : point;
		}

		public override Point MarkerToPixel(int series, int point)
		{
			ChartDataSet data = Shown;
			return new Point(AxisX.ValueToPixel(XOf(data, series, point)), AxisY.ValueToPixel(data.Get(false, series, point)));
		}

		// ---------------------------------------------------------------- settings

		public CultureInfo Culture
		{
			get { return m_culture ?? CultureInfo.CurrentCulture; }
			set { m_culture = value; }
		}

		public Gallery Gallery
		{
			get { return m_gallery; }
			set
			{
				GalleryObj = value;
			}
		}

		/// <summary>
		/// The gallery drawing the chart: a Gallery value for the chart's own, or a gallery object
		/// of an extension. Null goes back to the chart's own gallery.
		/// </summary>
		public object GalleryObj
		{
			get { return m_galleryObj ?? GetGalleryObj(m_gallery); }
			set
			{
				object old = m_galleryObj;
				IGalleryTypeEx oldEx = old as IGalleryTypeEx;
				if (value is Gallery)
				{
					m_gallery = (Gallery)value;
					m_galleryObj = null;
				}
				else if (value is BuiltInGallery)
				{
					m_gallery = ((BuiltInGallery)value).Gallery;
					m_galleryObj = null;
				}
				else if (value == null || value is IGalleryType)
					m_galleryObj = value;
				else
					throw new ArgumentException("Not a gallery.", "value");
				if (oldEx != null && !ReferenceEquals(old, m_galleryObj))
					oldEx.Activate(0, false, NValues, this);
				IGalleryTypeEx newEx = m_galleryObj as IGalleryTypeEx;
				if (newEx != null && !ReferenceEquals(old, m_galleryObj) && newEx.CanActivate(0, -1))
					newEx.Activate(0, true, NValues, this);
				Invalidate();
			}
		}

		public bool Chart3D { get; set; }
		public Color InsideColor { get; set; }
		public Color PageColor { get; set; }
		public string Palette { get; set; }
		public Scheme Scheme { get; set; }
		public AxesStyle AxesStyle { get; set; }
		public MarkerShape MarkerShape { get; set; }
		public short MarkerSize { get; set; }
		public short LineWidth { get; set; }
		public bool PointLabels { get; set; }
		public string PointLabelMask { get; set; }
		public LabelAlign PointLabelAlign { get; set; }
		public short PointLabelAngle { get; set; }
		public string TipMask { get; set; }
		public bool ShowTips { get; set; }
		public bool AllowEdit { get; set; }
		public bool ContextMenus { get; set; }
		public SmoothFlags SmoothFlags { get; set; }
		public bool SerLegBox { get; set; }
		public bool UserLegendBox { get; set; }
		public bool DataEditor { get; set; }
		public FileMask FileMask { get; set; }
		/// <summary>The file of data the chart shows while it is designed.</summary>
		public string DesignTimeData { get; set; }
		public IAdornment BackObject { get; set; }
		public BorderObject BorderObject { get; set; }

		public LegendBox SerLegBoxObj
		{
			get { return m_serLegBox; }
		}

		public UserLegendBox UserLegendBoxObj
		{
			get { return m_userLegendBox; }
		}

		public DataEditorObj DataEditorObj
		{
			get { return m_dataEditor; }
		}

		public ChartToolBar ToolBarObj
		{
			get { return m_toolBar; }
		}

		public MenuBar MenuBarObj
		{
			get { return m_menuBar; }
		}

		public HighlightObj Highlight
		{
			get { return m_highlight; }
		}

		public CommandBar Commands
		{
			get { return m_commands; }
		}

		public ExtensionManager Extensions
		{
			get { return m_extensions; }
		}

		internal Color PaletteColor(int index)
		{
			return s_palette[((index % s_palette.Length) + s_palette.Length) % s_palette.Length];
		}

		/// <summary>Draws the chart again.</summary>
		public void Repaint()
		{
			Invalidate();
		}

		/// <summary>The window the chart is drawn in.</summary>
		public object Window
		{
			get { return this; }
		}

		/// <summary>The part of the chart inside the axes, in pixels.</summary>
		public Rectangle DrawingArea
		{
			get { return PlotArea; }
		}

		/// <summary>Screen pixels to the pixels of the device drawn on; the same on screen.</summary>
		int IDisplayInfo.XScrToPrn(int pixels)
		{
			return pixels;
		}

		/// <summary>Applies a new size at once.</summary>
		public void UpdateSizeNow()
		{
			PerformLayout();
			Invalidate();
		}

		// ---------------------------------------------------------------- IContainerX

		void IContainerX.AddBar(object bar, bool bVisible)
		{
			if (bar != null && !m_bars.Contains(bar))
				m_bars.Add(bar);
			Invalidate();
		}

		void IContainerX.RemoveBar(object bar)
		{
			m_bars.Remove(bar);
			Invalidate();
		}

		/// <summary>The licence check for add-ons: the stand-in licenses none.</summary>
		LicenseTypes IContainerX.CheckExtension(string name, out string message)
		{
			// This stub refuses every add-on, whatever its name, while ChartFX accepts an add-on
			// for which it finds a licence.
			message = "The " + name + " add-on is not licensed for this chart.";
			return LicenseTypes.Invalid;
		}

		IPersistBase IContainerX.CreateBinaryReader(Stream stream)
		{
			return PlainPersist.CreateReader(stream);
		}

		IPersistBase IContainerX.CreateBinaryWriter(Stream stream)
		{
			return PlainPersist.CreateWriter(stream);
		}

		ChartFrame IContainerX.Frame
		{
			get { return m_frame; }
		}

		public Color[] GetPaletteColors()
		{
			return (Color[])s_palette.Clone();
		}

		// ---------------------------------------------------------------- IFrameAmbient

		/// <summary>The colour of an element: the one given, or the chart's own when it is empty.</summary>
		public Color GetElementColor(ElementColor element, Color color)
		{
			if (!color.IsEmpty)
				return color;
			switch (element)
			{
				case ElementColor.BackFrom:
					return BackColor;
				case ElementColor.BackTo:
					return InsideColor;
				case ElementColor.Inner:
					return Color.FromArgb(64, PaletteColor(0));
				default:
					return Color.FromArgb(64, PaletteColor(1));
			}
		}

		// ---------------------------------------------------------------- mouse and commands

		/// <summary>The series and point at a pixel, within the marker's reach.</summary>
		private bool HitTest(int x, int y, out int series, out int point)
		{
			ChartDataSet data = Shown;
			series = -1;
			point = -1;
			int best = int.MaxValue;
			for (int s = 0; s < data.Series; s++)
			{
				int reach = Math.Max(Series[s].MarkerSize, (short)2) + 3;
				for (int p = 0; p < data.Points; p++)
				{
					if (!ChartDataSet.IsShown(data.Get(false, s, p)) || !ChartDataSet.IsShown(XOf(data, s, p)))
						continue;
					Point m = MarkerToPixel(s, p);
					int d = Math.Max(Math.Abs(m.X - x), Math.Abs(m.Y - y));
					if (d <= reach && d < best)
					{
						best = d;
						series = s;
						point = p;
					}
				}
			}
			return series >= 0;
		}

		private bool ForwardMouse(Func<IMouseX, bool> call)
		{
			foreach (object extension in m_extensions)
			{
				IMouseX mouseX = extension as IMouseX;
				if (mouseX != null && call(mouseX))
					return true;
			}
			return false;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (ForwardMouse(x => x.MouseDown(e)))
				return;
			int series, point;
			bool hit = HitTest(e.X, e.Y, out series, out point);
			if (MouseDown != null)
				MouseDown(this, new MouseEventArgsX(e, hit ? HitType.Point : HitType.None, series, point));
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (ForwardMouse(x => x.MouseMove(e)))
				return;
			int series, point;
			HitTest(e.X, e.Y, out series, out point);
			if (series != m_highlighted)
			{
				m_highlighted = series;
				m_highlight.Raise(this, series >= 0 ? HighlightMode.Mouse : HighlightMode.None, series);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (ForwardMouse(x => x.MouseUp(e)))
				return;
			if (e.Button == MouseButtons.Right && ContextMenus)
				ShowCommandMenu(e.Location);
		}

		// A menu of the commands that have a text; a sub-command list becomes a sub-menu.
		private void ShowCommandMenu(Point location)
		{
			ContextMenuStrip menu = new ContextMenuStrip();
			HashSet<int> subCommands = new HashSet<int>();
			foreach (Command command in m_commands.Commands)
				for (int i = 0; i < command.SubCommandID.Count; i++)
					subCommands.Add(command.SubCommandID[i]);
			foreach (Command command in m_commands.Commands)
				if (!subCommands.Contains(command.ID) && (command.Text.Length > 0 || command.SubCommandID.Count > 0))
					menu.Items.Add(MenuItem(command));
			if (menu.Items.Count == 0)
			{
				menu.Dispose();
				return;
			}
			menu.Closed += delegate { menu.BeginInvoke(new MethodInvoker(menu.Dispose)); };
			menu.Show(this, location);
		}

		private ToolStripMenuItem MenuItem(Command command)
		{
			ToolStripMenuItem item = new ToolStripMenuItem(command.Text.Length > 0 ? command.Text : command.ID.ToString(CultureInfo.InvariantCulture));
			item.Enabled = command.Enabled;
			item.Checked = (command.Style & CommandStyle.CheckBox) != 0 && command.Checked;
			item.Image = m_commands.GetPicture(command.Picture);
			for (int i = 0; i < command.SubCommandID.Count; i++)
				if (command.SubCommandID[i] != 0)
					item.DropDownItems.Add(MenuItem(m_commands[command.SubCommandID[i]]));
			if (command.SubCommandID.Count == 0)
			{
				int id = command.ID;
				item.Click += delegate { RunCommand(id); };
			}
			return item;
		}

		/// <summary>Runs a command: an extension's command raises InternalCommand, any other UserCommand.</summary>
		internal void RunCommand(int id)
		{
			CommandUIEventArgs args = new CommandUIEventArgs(id);
			CommandUIEventHandler handler = m_commands.IsReserved(id) ? InternalCommand : UserCommand;
			if (handler != null)
				handler(this, args);
		}

		// ---------------------------------------------------------------- painting

		protected override void OnPaint(PaintEventArgs e)
		{
			Paint(e.Graphics, ClientRectangle);
		}

		public new void Paint(Graphics g, Rectangle rc, PaintFlags flags)
		{
			Paint(g, rc);
		}

		internal override int LegendWidth
		{
			get { return SerLegBox ? 110 : 0; }
		}

		internal override void PaintChart(Graphics g, Rectangle rc)
		{
			using (SolidBrush page = new SolidBrush(PageColor.IsEmpty ? BackColor : PageColor))
				g.FillRectangle(page, rc);
			GradientBackground gradient = BackObject as GradientBackground;
			if (gradient != null)
				gradient.Paint(g, rc);
			Rectangle plot = PlotArea;
			using (SolidBrush inside = new SolidBrush(InsideColor))
				g.FillRectangle(inside, plot);

			Font font = Font;
			int top = rc.Top + 4;
			foreach (TitleDockable title in m_titles)
			{
				if (string.IsNullOrEmpty(title.Text))
					continue;
				Font titleFont = title.Font ?? font;
				using (SolidBrush brush = new SolidBrush(title.TextColor))
				using (StringFormat format = new StringFormat { Alignment = title.Alignment })
					g.DrawString(title.Text, titleFont, brush, new RectangleF(rc.Left, top, rc.Width, titleFont.Height), format);
				top += titleFont.Height;
			}

			PaintAxis(g, AxisY, plot);
			PaintAxis(g, AxisX, plot);
			if (AxisY2.Visible)
				PaintAxis(g, AxisY2, plot);

			GraphicsEx gx = new GraphicsEx(g);
			foreach (object extension in m_extensions)
				if (extension is IPaintX)
					((IPaintX)extension).PaintBefore(gx, plot, Chart3D, 0, 0);

			Region clip = g.Clip;
			g.SetClip(plot);
			PaintSeries(g, plot);
			PaintConstantLines(g, plot);
			g.Clip = clip;

			foreach (object extension in m_extensions)
				if (extension is IPaintX)
					((IPaintX)extension).PaintAfter(gx, plot, Chart3D, 0, 0);

			if (SerLegBox)
				PaintLegend(g, new Rectangle(plot.Right + 10, plot.Top, LegendWidth - 10, plot.Height));
			if (BorderObject != null)
				BorderObject.Draw(g, rc, BorderObject.Color);
		}

		private void PaintAxis(Graphics g, Axis axis, Rectangle plot)
		{
			if (!axis.Visible)
				return;
			double min = axis.Min, max = axis.Max, step = axis.LabelStep;
			Font font = axis.Font ?? Font;
			using (Pen line = new Pen(axis.Line.Color, axis.Line.Width))
			using (Pen grid = new Pen(axis.Grid.Color))
			using (SolidBrush text = new SolidBrush(axis.TextColor))
			{
				if (axis.YAxis)
					g.DrawLine(line, plot.Left, plot.Top, plot.Left, plot.Bottom);
				else
					g.DrawLine(line, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
				if (step > 0 && (max - min) / step <= 100)
					for (double v = Math.Ceiling(min / step) * step; v <= max + step / 1000; v += step)
					{
						int p = axis.ValueToPixel(v);
						string label = axis.LabelsFormat.FormatNumber(v);
						SizeF size = g.MeasureString(label, font);
						if (axis.YAxis)
						{
							if (axis.Gridlines)
								g.DrawLine(grid, plot.Left + 1, p, plot.Right, p);
							g.DrawString(label, font, text, plot.Left - size.Width - 4, p - size.Height / 2);
						}
						else
						{
							if (axis.Gridlines)
								g.DrawLine(grid, p, plot.Top, p, plot.Bottom - 1);
							g.DrawString(label, font, text, p - size.Width / 2, plot.Bottom + 4);
						}
					}
				if (!string.IsNullOrEmpty(axis.Title.Text))
				{
					Font titleFont = axis.Title.Font ?? font;
					using (SolidBrush brush = new SolidBrush(axis.Title.TextColor))
					{
						if (axis.YAxis)
							g.DrawString(axis.Title.Text, titleFont, brush, plot.Left - 58, plot.Top - titleFont.Height - 4);
						else
							g.DrawString(axis.Title.Text, titleFont, brush, plot.Left + plot.Width / 2 - g.MeasureString(axis.Title.Text, titleFont).Width / 2, plot.Bottom + 20);
					}
				}
			}
		}

		// Every shown point of every series goes through its gallery.
		private void PaintSeries(Graphics g, Rectangle plot)
		{
			ChartDataSet data = Shown;
			IGalleryType extensionGallery = m_galleryObj as IGalleryType;
			PaintMarkBase mark = new PaintMarkBase();
			mark.m_gx = g;
			mark.m_axis = AxisY;
			mark.m_axisX = AxisX;
			mark.m_b3DViewVal = Chart3D;
			mark.m_fontLabels = Font;
			mark.m_regionClip = g.Clip;
			mark.m_scaleInfo.m_chart = this;
			mark.m_scaleInfo.m_bUseXData = data.HasXValues;
			mark.m_scaleInfo.m_nNumMark = data.Points;
			mark.m_scaleInfo.m_nVisibleSeries = data.Series;
			mark.m_scaleInfo.m_rcChart = new RECT { left = plot.Left, top = plot.Top, right = plot.Right, bottom = plot.Bottom };
			mark.m_scaleInfo.m_xyMax = plot.Top;
			mark.m_xyDist = data.Points > 0 ? plot.Width / data.Points : plot.Width;
			mark.m_xyWidth = Math.Max(1, mark.m_xyDist * 2 / 3 / Math.Max(1, data.Series));
			mark.m_xyZero = AxisY.ValueToPixel(Math.Max(AxisY.Min, Math.Min(0, AxisY.Max)));
			for (int s = 0; s < data.Series; s++)
			{
				SeriesAttributes attributes = Series[s];
				IGalleryType gallery = extensionGallery ?? new BuiltInGallery(attributes.Gallery);
				mark.m_nCurSer = s;
				mark.m_nFirstVal = 0;
				mark.m_nLastVal = data.Points - 1;
				mark.m_lastPoint = new Point(int.MinValue, 0);
				mark.m_markerShape = attributes.MarkerShape;
				mark.m_nHidden = 0;
				for (int p = 0; p < data.Points; p++)
				{
					double v = data.Get(false, s, p), x = XOf(data, s, p);
					if (!ChartDataSet.IsShown(v) || !ChartDataSet.IsShown(x))
					{
						mark.m_nHidden++;
						mark.m_lastPoint = new Point(int.MinValue, 0);
						continue;
					}
					PointAttributes pointAttributes = m_points.Find(s, p);
					Color color = pointAttributes != null && !pointAttributes.Color.IsEmpty ? pointAttributes.Color : attributes.Color;
					mark.m_markerSize = pointAttributes != null && pointAttributes.MarkerSize >= 0 ? pointAttributes.MarkerSize : attributes.MarkerSize;
					mark.m_attributesThis.m_clrFore = color;
					mark.m_attributesThis.m_clrLabel = Color.Black;
					mark.m_nCurVal = p;
					mark.m_xyIndex = AxisX.ValueToPixel(x);
					mark.m_xyValue = AxisY.ValueToPixel(v);
					mark.m_p3DMarker = new Point3D { x = mark.m_xyIndex, y = mark.m_xyValue };
					using (SolidBrush fill = new SolidBrush(color))
					using (Pen border = new Pen(color, attributes.LineWidth) { DashStyle = attributes.LineStyle })
					{
						mark.m_brushFill = fill;
						mark.m_penBorder = border;
						int skipSeries, skipValues;
						gallery.Paint(0, mark, out skipSeries, out skipValues);
					}
					mark.m_brushFill = null;
					mark.m_penBorder = null;
					bool labels = pointAttributes != null ? pointAttributes.PointLabels || attributes.PointLabels : attributes.PointLabels;
					if (labels)
						PaintPointLabel(g, s, p, v, pointAttributes, new Point(mark.m_xyIndex, mark.m_xyValue));
				}
			}
		}

		// The label mask: %v value, %x x value, %s series legend, %L the point's tag.
		private void PaintPointLabel(Graphics g, int series, int point, double value, PointAttributes attributes, Point p)
		{
			string mask = string.IsNullOrEmpty(PointLabelMask) ? "%v" : PointLabelMask;
			string tag = attributes != null && attributes.Tag != null ? Convert.ToString(attributes.Tag, Culture) : "";
			string text = mask.Replace("%v", AxisY.LabelsFormat.FormatNumber(value))
							  .Replace("%x", AxisX.LabelsFormat.FormatNumber(XOf(Shown, series, point)))
							  .Replace("%s", m_serLeg[series])
							  .Replace("%L", tag);
			if (text.Length > 0)
				g.DrawString(text, Font, Brushes.Black, p.X + 4, p.Y - Font.Height);
		}

		private void PaintConstantLines(Graphics g, Rectangle plot)
		{
			foreach (ConstantLine line in m_constantLines)
			{
				using (Pen pen = new Pen(line.Color) { DashStyle = line.Style })
				using (SolidBrush text = new SolidBrush(line.TextColor))
				{
					Font font = line.Font ?? Font;
					if (line.Axis == AxisItem.X)
					{
						int x = AxisX.ValueToPixel(line.Value);
						g.DrawLine(pen, x, plot.Top, x, plot.Bottom);
						if (line.Text.Length > 0)
							g.DrawString(line.Text, font, text, x + 2, plot.Top + 2);
					}
					else
					{
						int y = (line.Axis == AxisItem.Y2 ? AxisY2 : AxisY).ValueToPixel(line.Value);
						g.DrawLine(pen, plot.Left, y, plot.Right, y);
						if (line.Text.Length > 0)
							g.DrawString(line.Text, font, text, plot.Left + 2, y - font.Height);
					}
				}
			}
		}

		private void PaintLegend(Graphics g, Rectangle rc)
		{
			Font font = m_serLegBox.Font ?? Font;
			int y = rc.Top;
			using (SolidBrush text = new SolidBrush(m_serLegBox.TextColor))
				for (int s = 0; s < NSeries && y < rc.Bottom; s++)
				{
					string legend = m_serLeg[s].Length > 0 ? m_serLeg[s] : Series[s].Legend;
					if (legend.Length == 0)
						continue;
					using (SolidBrush swatch = new SolidBrush(Series[s].Color))
						g.FillRectangle(swatch, rc.Left, y + 3, 10, 10);
					g.DrawString(legend, font, text, rc.Left + 14, y);
					y += font.Height + 2;
				}
		}
	}
}
