// A plain stand-in for the commercial chart engine: the interfaces between the chart and its
// extensions and galleries. Their members are exactly those the extensions implement and call.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX.Base
{
	/// <summary>Something the chart can paint as its background.</summary>
	public partial interface IAdornment
	{
	}

	/// <summary>A command of a command bar.</summary>
	public partial interface ICommand
	{
	}

	/// <summary>The command bar as seen by extensions and editors.</summary>
	public partial interface ICommandBar
	{
		bool IgnoreDirty { get; set; }
		int ReserveCommands(int count);
		ICommand GetCommandFromPos(int pos);
		CommandPainter Painter { get; }
		void PushCommand(Control control, int pos, ICommand command, Point point, CommandEventHandler handler, CommandMenuFlags flags);
	}

	/// <summary>Where the chart keeps its settings.</summary>
	public static partial class ChartInfo
	{
		public static string RegistryPath
		{
			get { return @"Software\SysaVo\ChartFX"; }
		}
	}
}

namespace SysaVo.ChartFX.Extensions
{
	/// <summary>An add-on of the chart. Adding it to Chart.Extensions attaches it.</summary>
	public partial interface IExtensionX
	{
		ExtensionInfo ExtensionInfo { get; }
		bool Attach(IContainerX container);
		bool InitializeCommands(CommandBar commands);
	}
}

namespace SysaVo.ChartFX
{
	public partial interface IAxisBase
	{
		void AdjustScale();
		void ResetScale();
		int Decimals { get; set; }
		ValueFormat GetValueFormat(bool secondary);
		double Max { get; set; }
		double Min { get; set; }
		double MinorStep { get; set; }
		double StepBase { get; set; }
		AxisPosition Position { get; set; }
		AxisStyle Style { get; }
		bool Visible { get; set; }
		bool YAxis { get; set; }
		double PixelToValue(int pixel);
		int ValueToPixel(double value);
	}

	public partial interface IDataArray
	{
		bool HasData { get; }
		double this[int series, int point] { get; set; }
	}

	public partial interface IData
	{
		void OpenData(COD cod, int nSeries, int nPoints);
		void CloseData(COD cod);
		int Points { get; }
		int Series { get; }
		IDataArray Values { get; }
		IDataArray XValues { get; }
	}

	public partial interface IChartData
	{
		IData Data { get; }
		IData RawData { get; }
		bool DualData { get; set; }
		IAxisBase GetAxis(int index);
		string[] GetLegendList(bool bCopy);
		string[] GetSerLegList(bool bCopy);
		void ReuseLabelList(bool bLegends, bool bSerLegs);
	}

	public partial interface IContainerX
	{
		void AddBar(object bar, bool bVisible);
		void RemoveBar(object bar);
		LicenseTypes CheckExtension(string name, out string message);
		IPersistBase CreateBinaryReader(Stream stream);
		IPersistBase CreateBinaryWriter(Stream stream);
		ChartFrame Frame { get; }
		Color[] GetPaletteColors();
	}

	public partial interface IDataX
	{
		bool DataChanged(COD changed);
	}

	/// <summary>The display the chart draws on.</summary>
	public partial interface IDisplayInfo
	{
		int XScrToPrn(int pixels);
	}

	public partial interface IRequiresDisplayInfo
	{
		void SetDisplayInfo(IDisplayInfo di);
	}

	public partial interface IMouseX
	{
		bool MouseDown(MouseEventArgs e);
		bool MouseMove(MouseEventArgs e);
		bool MouseUp(MouseEventArgs e);
	}

	public partial interface IPaintX
	{
		bool PaintBackground(IGraphicsEx sim, Rectangle rcBounds, bool b3D, int dwCookie, int nPhase);
		bool PaintBefore(IGraphicsEx sim, Rectangle rcBounds, bool b3D, int dwCookie, int nPhase);
		bool PaintAfter(IGraphicsEx sim, Rectangle rcBounds, bool b3D, int dwCookie, int nPhase);
		bool PaintRecalc(IGraphicsEx sim, Rectangle rcBounds, bool b3D);
	}

	public partial interface IGalleryType
	{
		object GetAttr(int hPlot, GalleryAttribute galAttr, int nValue, PaintMarkBase paintMark);
		int GetNumSeries(int hPlot);
		GalleryProp GetProperties(int hPlot);
		void Paint(int hPlot, PaintMarkBase paintMark, out int nSeriesSkip, out int nValuesSkip);
		void Reset();
	}

	public partial interface IGalleryTypeEx
	{
		void Activate(int hPlot, bool bEnable, int nPoints, IChartData iData);
		bool CanActivate(int hPlot, int nElement);
		bool ConvertData(int hPlot, COD cod);
		bool ScaleResize(int hPlot, IGraphicsEx ix, ref Rectangle rcOut, bool bGallery);
	}

	public partial interface IGraphicsEx
	{
		Region Clip { get; set; }
		void DrawCurve(Pen pen, Point[] points, int offset, int numberOfSegments, float tension);
		void DrawLine(Pen pen, int x1, int y1, int x2, int y2);
		void DrawPath(Pen pen, GraphicsPath path);
		void FillPath(Brush brush, GraphicsPath path);
	}

	public partial interface IHighlightManager
	{
		event HighlightEventHandler Highlighted;
	}

	public partial interface IToolBar
	{
		bool Dirty { get; set; }
	}

	public partial interface IBarClient
	{
		BarObj Bar { get; }
		Docked Docked { get; set; }
	}

	public partial interface IFrameAmbient
	{
		Color GetElementColor(ElementColor element, Color defaultColor);
	}

	/// <summary>The IGraphicsEx the chart hands to extensions: a Graphics.</summary>
	public partial class GraphicsEx : IGraphicsEx
	{
		private readonly Graphics m_g;

		public GraphicsEx(Graphics g)
		{
			m_g = g;
		}

		public Graphics Graphics
		{
			get { return m_g; }
		}

		public Region Clip
		{
			get { return m_g.Clip; }
			set { m_g.Clip = value; }
		}

		public void DrawCurve(Pen pen, Point[] points, int offset, int numberOfSegments, float tension)
		{
			m_g.DrawCurve(pen, points, offset, numberOfSegments, tension);
		}

		public void DrawLine(Pen pen, int x1, int y1, int x2, int y2)
		{
			m_g.DrawLine(pen, x1, y1, x2, y2);
		}

		public void DrawPath(Pen pen, GraphicsPath path)
		{
			m_g.DrawPath(pen, path);
		}

		public void FillPath(Brush brush, GraphicsPath path)
		{
			m_g.FillPath(brush, path);
		}
	}
}
