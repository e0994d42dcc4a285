/*
 * Plots a function of x as a line or a filled area over the chart's visible X range. Calculate
 * samples the formula delegate at Steps evenly spaced x values and caches the results along with
 * their minimum and maximum. Render turns that cache into pixel points and draws them.
 * Recalculation is lazy: Invalidate only sets a flag and repaints, and CheckScrollView
 * recalculates when that flag is set or the X axis scroll view has moved. Reading CurveMin,
 * CurveMax, XMin or XMax runs that check first, so a read can trigger Calculate.
 */
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using SysaVo.ChartFX.Base;
using System.Windows.Forms;

namespace SysaVo.ChartFX.Statistical.WinForms {
[
	TypeConverterAttribute(typeof(InstanceDescriptorConverter))
]
public class StudyFormula: StudyLine, IStudy {
	private bool iSpline;
	private int iSteps;
	private bool iFillArea;
	private bool iAutoscaleCurve;
	private bool iAutoscale;
	private double[] yi;
	private double iCurveMin;
	private double iCurveMax;
	private double iXMin;
	private double iXMax;
	private FormulaDelegate iFormula;

	// @attr DefaultValue(50) | Steps | Number of steps to render the formula
	[
	NotifyParentProperty (true),
	DefaultValue (50)
	]
	public int Steps {
		get {
			return iSteps;
		}
		set {
			iSteps = value;
			Invalidate ();
		}
	}

	[
	NotifyParentProperty (true)
	]
	public bool FillArea {
		get {
			return iFillArea;
		}
		set {
			iFillArea = value;
			Repaint ();
		}
	}

	// A distribution study fills its area by default, any other formula study does not.
	[
	EditorBrowsable (EditorBrowsableState.Never)
	]
	public bool ShouldSerializeFillArea () {
		return iFillArea != (this is StudyDistribution);
	}

	[
	DefaultValue (true),
	NotifyParentProperty (true)
	]
	public bool Spline {
		get {
			return iSpline;
		}
		set {
			iSpline = value;
			Repaint ();
		}
	}

	[
	DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden),
	Browsable (false)
	]
	public double CurveMin {
		get {
			CheckScrollView ();
			return iCurveMin;
		}
	}

	[
	DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden),
	Browsable (false)
	]
	public double CurveMax {
		get {
			CheckScrollView ();
			return iCurveMax;
		}
	}

	[
	DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden),
	Browsable (false)
	]
	public double XMin {
		get {
			CheckScrollView ();
			return iXMin;
		}
	}

	[
	DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden),
	Browsable (false)
	]
	public double XMax {
		get {
			CheckScrollView ();
			return iXMax;
		}
	}

	[
	DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden),
	Browsable (false)
	]
	public FormulaDelegate Formula {
		get {
			return iFormula;
		}
		set {
			iFormula = value;
			Invalidate ();
		}
	}

	/// <summary>
	/// Setting Curve also resets iSteps to the array's length, so Render draws as many points as
	/// the array holds.
	/// </summary>
	internal double[] Curve {
		get {
			return yi;
		}
		set {
			yi = value;
			iSteps = value.Length;
		}
	}

	/// <summary>
	/// Controls iAutoscaleCurve, which CurveValue uses to stretch the curve over the Y view. The
	/// recalculation flag is the separate field iAutoscale.
	/// </summary>
	internal bool Autoscale {
		get {
			return iAutoscaleCurve;
		}
		set {
			iAutoscaleCurve = value;
			Repaint ();
		}
	}

// methods

	[
	EditorBrowsable (EditorBrowsableState.Never)
	]
	public StudyFormula (): base () {
		Initialize ();
	}

	[
	EditorBrowsable (EditorBrowsableState.Never)
	]
	public StudyFormula (int id): base (id) {
	}

	[
	EditorBrowsable (EditorBrowsableState.Never)
	]
	public StudyFormula (StudyType studyType, int id): base (studyType, id) {
		Initialize ();
	}

	public StudyFormula (int id, FormulaDelegate formula): base (StudyType.Custom, id) {
		Initialize ();
		iFormula = formula;
	}

	private void Initialize () {
		iSteps = 50;
		iFillArea = false;
		iSpline = true;
		iAutoscale = true;
		iAutoscaleCurve = false;
	}

	internal override void Persist (bool persisting, IPersistBase p) {
		base.Persist (persisting, p);
		p.Serialize("Steps", ref iSteps, 50);
		p.Serialize("Steps", ref iSteps, 50);
		p.Serialize("FillArea", ref iFillArea, false);
		p.Serialize("Spline", ref iSpline, true);
	}

	internal override void OnDataChanged () {
		base.OnDataChanged ();
		Invalidate ();
	}
	
	internal virtual void Calculate () {
		if (iFormula == null) {
			return;
		}
		int j;
		double x, y;
		// Samples start at iXMin and advance by range / iSteps, so the last sample lies one step
		// short of iXMax. For 0..10 with 50 steps, x runs 0, 0.2, ..., 9.8.
		double step = (iXMax - iXMin) / iSteps;
		yi = new double[iSteps];
		// The extremes start at opposite ends of the double range, so the first sample sets both
		// of them.
		iCurveMin = double.MaxValue;
		iCurveMax = double.MinValue;
		for (j = 0, x = iXMin; j < iSteps; j++, x += step) {
			y = iFormula (x);
			yi[j] = y;
			if (y < iCurveMin) {
				iCurveMin = y;
			}
			if (y > iCurveMax) {
				iCurveMax = y;
			}
		}
	}
		
	internal void CheckScrollView () {
		// check X boundaries
		double min, max;
		Axis axis = ((ChartCore)owner.Core).AxisX;
		axis.GetScrollView (out min, out max);
		// A moved scroll view changes the x of every sample, so it forces a recalculation.
		if (min != iXMin || max != iXMax) {
			iXMin = min;
			iXMax = max;
			iAutoscale = true;
		}

		if (iAutoscale) {
			// The flag is cleared before Calculate runs. A formula that reads XMin or XMax calls
			// back into this method, finds nothing changed and does not recurse.
			iAutoscale = false;
			Calculate ();
		}
	}

	internal void Invalidate () {
		iAutoscale = true;
		Repaint ();
	}

	//--------------------------------

	internal override bool Render (IGraphicsEx g, Rectangle rect, bool asBitmap, int iRow, int iCol) {
		// Nothing is drawn in 3D view.
		if (((ChartCore)owner.Core).View3D) {
			return false;
		}
		CheckScrollView ();
		// yi stays null while no formula has been calculated, so there is nothing to draw.
		if (yi == null) {
			return false;
		}

		int j;
		double x, y, minValue, maxValue;
		// The curve uses its line axis when one is set, otherwise axis 0.
		Axis axisY = ((ChartCore)owner.Core).Axis [iLineAxis != -1 ? iLineAxis : 0];
		Axis axisX = ((ChartCore)owner.Core).AxisX;
		axisY.GetScrollView (out minValue, out maxValue);

		Point[] points = new Point [iSteps];
		// Dividing by iSteps matches the spacing used in Calculate. For example, 0..10 with 50 steps
		// spaces points 10/50 apart.
		double step = (iXMax - iXMin) / iSteps;
		for (j = 0, x = iXMin; j < iSteps; j++, x += step) {
			y = yi[j];
			points[j].X = axisX.ValueToPixel (x);
			points[j].Y = axisY.ValueToPixel (CurveValue (y, minValue, maxValue));
		}

		// Clips drawing to the chart's drawing area; the clip is reset to null after drawing.
		Region region = new Region (owner.ChartData.DrawingArea);
		g.Clip = region;
		Pen pen = GetPen ();
		if (iFillArea) {
			// The filled area closes down to the pixel of the Y view's minimum, not to the value
			// zero.
			int baseValue = axisY.ValueToPixel (minValue);

			pen.Alignment = PenAlignment.Inset;
			System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath ();
			if (iSpline) {
				path.AddCurve (points);
			}
			else {
				path.AddLines (points);
			}
			// Closes the outline along that baseline, from the last point back to the first.
			path.AddLine (points[iSteps - 1].X, baseValue, points[0].X, baseValue);
			path.CloseFigure ();
			// An alpha of 128 makes the fill half transparent in the pen's colour, so whatever
			// lies beneath shows through.
			Brush brush = new SolidBrush (Color.FromArgb (128, pen.Color));
			g.FillPath (brush, path);
			g.DrawPath (pen, path);
			brush.Dispose ();
			path.Dispose ();
		} else {
			// Draws all iSteps - 1 segments starting at offset 0, with a tension of 0.5 for a
			// spline and 0 otherwise.
			g.DrawCurve (pen, points, 0, iSteps - 1, iSpline ? 0.5f : 0.0f);
		}
		pen.Dispose ();
		g.Clip = null;
		region.Dispose ();

		return false;
	}

	private double CurveValue (double value, double minValue, double maxValue) {
		if (!iAutoscaleCurve) {
			return value;
		}
		// Stretches the curve's own min..max onto the Y view. For example, a curve range of 0..0.4
		// and a view of 0..100 map 0.2 to 50.
		return (value - iCurveMin) / (iCurveMax - iCurveMin) * (maxValue - minValue) + minValue;
	}
}
}
