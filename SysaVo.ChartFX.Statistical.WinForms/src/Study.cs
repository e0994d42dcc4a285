using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using SysaVo.ChartFX;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX.Statistical.WinForms {

/// <summary>Kinds of study.</summary>
public enum StudyType {
	/// <summary>A study whose text and value are set by the program.</summary>
	Custom,
	/// <summary>A study computed from each series; ids below 31 are the <see cref="Analysis"/> values.</summary>
	Analysis,
	/// <summary>A curve of a <see cref="DistributionFormula"/>.</summary>
	Distribution,
	/// <summary>A line of text, with a value when one is set.</summary>
	Text,
	TEXT_VALUE = Text
}

/// <summary>Where a study that is not listed in the legend box is written on the chart.</summary>
public enum StudyLocation {
	TopLeft
}

/// <summary>A function of x drawn by a <see cref="StudyFormula"/>.</summary>
public delegate double FormulaDelegate (double x);

/// <summary>What the legend box needs from a study.</summary>
public interface IStudy {
	Color Color { get; }
	string GetLegend (int index);
}

/// <summary>Handles <see cref="Statistics.StudyChanged"/>.</summary>
public delegate void StudyChangedEventHandler (object sender, StudyChangedEventArgs e);

/// <summary>Tells which study the user changed.</summary>
public class StudyChangedEventArgs: EventArgs {
	private Study iStudy;

	public StudyChangedEventArgs (Study study) {
		iStudy = study;
	}

	public Study Study {
		get {
			return iStudy;
		}
	}
}

/// <summary>
/// A study of the <see cref="Statistics"/> extension: a text and a value shown in the legend box
/// or at a place on the chart, or a statistic of each series, or a drawing made from the data.
/// </summary>
public class Study: IPersistable {
	private static readonly Color[] iPalette = {
		Color.Red, Color.Blue, Color.Green, Color.DarkOrange, Color.Purple, Color.Teal, Color.Brown, Color.Magenta
	};

	internal Statistics owner;
	internal StudyType iType;
	internal int iId;
	internal string iText;
	internal bool iVisible;
	internal bool iSet;
	internal bool iIsSerie;
	internal bool iInteractive;
	internal int iLineAxis;
	internal StudyLocation? iLocation;
	private double iValue;
	private int iDecimals;

	[
	EditorBrowsable (EditorBrowsableState.Never)
	]
	public Study (): this (StudyType.Custom, 0) {
	}

	[
	EditorBrowsable (EditorBrowsableState.Never)
	]
	public Study (int id): this (StudyType.Custom, id) {
	}

	public Study (StudyType studyType, int id) {
		iType = studyType;
		iId = id;
		iVisible = true;
		iInteractive = true;
		// Statistics of the data give one value per series; texts give one line.
		iIsSerie = studyType == StudyType.Analysis;
		iLineAxis = -1;
		iValue = double.NaN;
		iDecimals = 2;
	}

	public Study (StudyType studyType, StudyLocation location): this (studyType, 0) {
		iLocation = location;
	}

	void IPersistable.Serialize (bool bWrite, IPersistBase pb) {
		Persist (bWrite, pb);
	}

	internal virtual void Persist (bool persisting, IPersistBase p) {
		iType = (StudyType)p.Serialize ("Type", iType, StudyType.Custom);
		p.Serialize ("ID", ref iId, 0);
		iText = (string)p.Serialize ("Text", iText, null);
		p.Serialize ("Value", ref iValue, double.NaN);
		p.Serialize ("ValueSet", ref iSet, false);
		p.Serialize ("Decimals", ref iDecimals, 2);
		p.Serialize ("LineAxis", ref iLineAxis, -1);
		iLocation = (StudyLocation?)p.Serialize ("Location", iLocation, null);
	}

// properties

	public int ID {
		get {
			return iId;
		}
	}

	[
	NotifyParentProperty (true)
	]
	public string Text {
		get {
			if (iText != null) {
				return iText;
			}
			return IsAnalysis ? ((Analysis)iId).ToString () : string.Empty;
		}
		set {
			iText = value;
			Changed ();
		}
	}

	/// <summary>
	/// The value set, or for a statistic of the data, the statistic of the current series (the
	/// first series when all are studied).
	/// </summary>
	[
	NotifyParentProperty (true)
	]
	public double Value {
		get {
			if (iSet || !IsAnalysis || owner == null) {
				return iValue;
			}
			return GetValue (owner.CurrentSeries == -1 ? 0 : owner.CurrentSeries);
		}
		set {
			iValue = value;
			iSet = true;
			Changed ();
		}
	}

	[
	NotifyParentProperty (true),
	DefaultValue (2)
	]
	public int Decimals {
		get {
			return iDecimals;
		}
		set {
			iDecimals = value;
			Changed ();
		}
	}

	[
	NotifyParentProperty (true),
	DefaultValue (true)
	]
	public bool Visible {
		get {
			return iVisible;
		}
		set {
			iVisible = value;
			if (value) {
				Enable ();
			} else {
				Disable ();
			}
			Changed ();
		}
	}

	// A study of one of the Analysis statistics.
	private bool IsAnalysis {
		get {
			return iType == StudyType.Analysis && iId >= (int)Analysis.N && iId <= (int)Analysis.StandardError;
		}
	}

	/// <summary>The value set by the program, which takes the place of the computed one; NaN when none is set.</summary>
	internal double Score {
		get {
			return iSet ? iValue : double.NaN;
		}
	}

	internal CalculatorMulti data {
		get {
			return owner == null ? null : owner.Calculators;
		}
	}

	internal int DataSeries {
		get {
			CalculatorMulti calc = data;
			return calc == null ? 0 : calc.Count;
		}
	}

// methods

	// The value of the study for one calculated series.
	private double GetValue (int series) {
		if (iSet || !IsAnalysis) {
			return iValue;
		}
		CalculatorMulti calc = data;
		if (calc == null || series < 0 || series >= calc.Count) {
			return double.NaN;
		}
		return calc[series].Get ((Analysis)iId);
	}

	/// <summary>
	/// The legend line of the study: its text and, when it has one, its value with Decimals
	/// decimals. Index is the calculated series for studies made per series.
	/// </summary>
	public string GetLegend (int index) {
		string text = Text;
		double value = iIsSerie ? GetValue (index) : Value;
		if (double.IsNaN (value)) {
			return text;
		}
		CultureInfo culture = owner != null ? owner.Culture : CultureInfo.CurrentCulture;
		string number = value.ToString ("F" + Math.Max (0, iDecimals).ToString (CultureInfo.InvariantCulture), culture);
		return text.Length == 0 ? number : text + ": " + number;
	}

	/// <summary>The axis index a line of the study uses: its own line axis, or the given one.</summary>
	internal int CurveAxis (int axis) {
		return iLineAxis != -1 ? iLineAxis : axis;
	}

	/// <summary>A colour by the study's place among the extension's studies.</summary>
	internal Color GetDefaultColor () {
		int index = owner == null ? 0 : Math.Max (0, ((IList)owner.Studies).IndexOf (this));
		return iPalette[index % iPalette.Length];
	}

	internal void Repaint () {
		if (owner != null && owner._chart != null) {
			owner._chart.Repaint ();
		}
	}

	// The legend box and the chart show the change.
	internal void Changed () {
		if (owner != null && owner.c_legend != null) {
			owner.c_legend.StudyChanged (true);
		}
		Repaint ();
	}

	internal virtual void Enable () {
	}

	internal virtual void Disable () {
	}

	internal virtual void OnDataChanged () {
		Changed ();
	}

	// Studies draw over the series; nothing is drawn beneath them.
	internal bool PaintStudyBefore (IGraphicsEx g, Rectangle rect, bool b3D, int iRow, int iCol) {
		return false;
	}

	internal bool PaintStudyAfter (IGraphicsEx g, Rectangle rect, bool b3D, int iRow, int iCol) {
		return Render (g, rect, b3D, iRow, iCol);
	}

	/// <summary>
	/// A study placed on the chart writes its legend line there, below the placed studies before
	/// it. Other studies are only listed in the legend box.
	/// </summary>
	internal virtual bool Render (IGraphicsEx g, Rectangle rect, bool asBitmap, int iRow, int iCol) {
		if (!iLocation.HasValue || owner == null) {
			return false;
		}
		Font font = owner.c_legend != null ? owner.c_legend.Font : SystemFonts.DefaultFont;
		int line = 0;
		foreach (Study study in owner.Studies) {
			if (study == this) {
				break;
			}
			if (study.iVisible && study.iLocation == iLocation) {
				line++;
			}
		}
		Rectangle area = owner.ChartData != null ? owner.ChartData.DrawingArea : rect;
		IStudy istudy = this as IStudy;
		Color color = istudy != null ? istudy.Color : GetDefaultColor ();
		Point at = new Point (area.Left + 4, area.Top + 4 + line * font.Height);
		DrawText (g, istudy != null ? istudy.GetLegend (0) : GetLegend (0), font, color, at);
		return false;
	}

	/// <summary>Writes text with its top left corner at the given point.</summary>
	internal static void DrawText (IGraphicsEx g, string text, Font font, Color color, Point at) {
		if (string.IsNullOrEmpty (text)) {
			return;
		}
		GraphicsPath path = new GraphicsPath ();
		// The path takes the font size in pixels.
		path.AddString (text, font.FontFamily, (int)font.Style, font.SizeInPoints * 96f / 72f, at, StringFormat.GenericDefault);
		Brush brush = new SolidBrush (color);
		g.FillPath (brush, path);
		brush.Dispose ();
		path.Dispose ();
	}
}

/// <summary>Base of the studies drawn as a line in one colour.</summary>
public abstract class StudyLine: Study {
	private Color iColor;

	public StudyLine (): base () {
	}

	public StudyLine (int id): base (id) {
	}

	public StudyLine (StudyType studyType, int id): base (studyType, id) {
	}

	[
	NotifyParentProperty (true)
	]
	public Color Color {
		get {
			return iColor.IsEmpty ? GetDefaultColor () : iColor;
		}
		set {
			iColor = value;
			Repaint ();
		}
	}

	internal Pen GetPen () {
		return new Pen (Color);
	}

	internal override void Persist (bool persisting, IPersistBase p) {
		base.Persist (persisting, p);
		p.Serialize ("Color", ref iColor, Color.Empty);
	}
}

/// <summary>Base of the studies the user may change on the chart.</summary>
public abstract class StudyInteractive: Study {
	public StudyInteractive (): base () {
	}

	public StudyInteractive (int id): base (id) {
	}

	public StudyInteractive (StudyType studyType, int id): base (studyType, id) {
	}

	public StudyInteractive (StudyType studyType, StudyLocation location): base (studyType, location) {
	}
}

/// <summary>A horizontal line at the study's value across the plot area, with its text as label.</summary>
public class StudyConstant: Study {
	private ConstantLine iLine;
	private bool iShowLabel;

	internal StudyConstant (): this (StudyType.Custom, 0) {
	}

	public StudyConstant (StudyType studyType, int id): base (studyType, id) {
		iIsSerie = false;
		iLine = new ConstantLine ();
		iLine.Font = SystemFonts.DefaultFont;
	}

	public bool ShowLabel {
		get {
			return iShowLabel;
		}
		set {
			iShowLabel = value;
			Repaint ();
		}
	}

	/// <summary>The line drawn; its font writes the label.</summary>
	public IEnumerable<ConstantLine> ConstantLines {
		get {
			return new ConstantLine[] { iLine };
		}
	}

	internal override void Persist (bool persisting, IPersistBase p) {
		base.Persist (persisting, p);
		p.Serialize ("ShowLabel", ref iShowLabel, false);
	}

	internal override bool Render (IGraphicsEx g, Rectangle rect, bool asBitmap, int iRow, int iCol) {
		double value = Value;
		if (owner == null || owner.Core == null || double.IsNaN (value)) {
			return false;
		}
		Rectangle area = owner.ChartData.DrawingArea;
		int y = ((ChartCore)owner.Core).AxisY.ValueToPixel (value);
		if (y < area.Top || y > area.Bottom) {
			return false;
		}
		Color color = GetDefaultColor ();
		Pen pen = new Pen (color);
		g.DrawLine (pen, area.Left, y, area.Right, y);
		pen.Dispose ();
		if (iShowLabel) {
			DrawText (g, Text, iLine.Font, color, new Point (area.Left + 2, y - iLine.Font.Height - 1));
		}
		return false;
	}
}
}
