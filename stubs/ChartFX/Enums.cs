// A plain stand-in for the commercial chart engine: its enumerations.
// Only the values the program's code uses are declared.
using System;

namespace SysaVo.ChartFX
{
	public enum AxesStyle { None, Frame, Math }

	public enum AxisFormat { General, None = General, Number, Normal = Number, Currency, Scientific, Percentage, Percent = Percentage }

	public enum AxisItem { X, Y, Y2, AxisY = Y }

	[Flags]
	public enum AxisStyle
	{
		None = 0, AutoScale = 1, ExplicitScale = 2, BreakZero = 4, Custom = 8, NoGrids = 16, NoTicks = 32,
		Origin = 64, ShowEnds = 128, Staggered = 256, StaggeredLabels = Staggered
	}

	/// <summary>Values of <see cref="AxisStyle"/> under the name the gallery code gives them.</summary>
	public static partial class AxisStyles
	{
		public const AxisStyle AutomaticScaling = AxisStyle.AutoScale;
	}

	public enum AxisPosition { Near, Far }

	public enum BorderEffect { None }

	public enum BorderType { None }

	/// <summary>Chart data parts, as flags for OpenData, CloseData and DataChanged.</summary>
	[Flags]
	public enum COD
	{
		None = 0, Values = 1, XValues = 2, ConstantLines = 4, Series = 8, Points = 16, ValuesSingle = 32,
		ValuesAndLabels = 64, ChartedData = 128, ViewArea = 256,
		/// <summary>Keeps the data already there when the data is opened with new sizes.</summary>
		AllocHidden = 512
	}

	public enum CommandID { }

	[Flags]
	public enum CommandStyle { None = 0, CheckBox = 1 }

	[Flags]
	public enum CommandMenuFlags { None = 0 }

	[Flags]
	public enum CommandPaintFlags { None = 0 }

	[Flags]
	public enum HiliteFlags { None = 0 }

	public enum DockArea { Top, Bottom, Left, Right, Inside }

	[Flags]
	public enum Docked { Top = 1, Bottom = 2, Left = 4, Right = 8, Center = 16, Inside = 32 }

	public enum ElementColor { Inner, Outer, BackFrom, BackTo }

	public enum FileFormat { Auto, Native, MetaFile, Metafile = MetaFile }

	[Flags]
	public enum FileMask { None = 0 }

	[Flags]
	public enum PaintFlags { None = 0 }

	public enum Gallery { Bar, Line, Lines = Line, Curve, Scatter }

	[Flags]
	public enum GalleryAttrFlag { None = 0, GAF_MASKSHT = 0xFF }

	public enum GalleryAttribute
	{
		Name, Image, TypeMask, OffSeries, OnSelect, Uses3DSides, DataLabelFormat,
		CgGalleryName, CgIcon, CgRset, CgSeriesFixed, CgToolTipFormat
	}

	[Flags]
	public enum GalleryProp
	{
		None = 0, AllowUniformity = 1 << 0, HasLSM = 1 << 1, HasLSML = 1 << 2, HasLegendMarkersML = 1 << 3,
		HasPointLabels = 1 << 4, ICenteredPref = 1 << 5, IFloatingValues = 1 << 6, IImplicit3DDepth = 1 << 7,
		IPerpetualWidth = 1 << 8, ISplineDraw = 1 << 9, ISplineFill = 1 << 10, IValuesToBeGrouped = 1 << 11,
		NumSeriesBag = 1 << 12, NumSeriesBagPie2D = 1 << 13, NumSeriesFixed = 1 << 14, ParentDataOptional = 1 << 15,
		ParentDataRequired = 1 << 16, SeriesNonUniform = 1 << 17, ShowMarkers = 1 << 18, SolidLines = 1 << 19
	}

	[Flags]
	public enum HighlightMode { None = 0, Mouse = 1 }

	public enum HitType { None = 0, Point = 1, TY_DATAPOINT = Point }

	public enum Interlaced { Off, On }

	[Flags]
	public enum LabelAlign { Auto = 0, Left = 1, Center = 2, Right = 4, Top = 8, Middle = 16, Bottom = 32 }

	public enum LayoutFlag { New }

	[Flags]
	public enum LicenseTypes { Invalid = 1 }

	public enum MarkerShape { None, Rectangle, Marble }

	public enum Outside { Not }

	public enum Scheme { Default, Solid, Background, BWPattern, Web }

	[Flags]
	public enum SmoothFlags { None = 0 }

	public enum ToolAlignment { Near, Center, Far, Spread, TopLeft = Near }

	public enum ToolBorder { None, Single, Internal, External }
}

namespace SysaVo.ChartFX.Borders
{
	public enum GradientType { Horizontal, Vertical, Diagonal, DiagonalBack, BackwardDiagonal = DiagonalBack }

	public enum ImageBorderType { All }
}
