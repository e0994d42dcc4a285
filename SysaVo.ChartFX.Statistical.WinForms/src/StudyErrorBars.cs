/*
 * Draws an error bar at each data point: a vertical line centred on the point's marker, with a
 * horizontal cap at each end. Only the selected series is drawn, or every series when none is
 * selected. The bar's half-height in data units is Score when Score is set, otherwise the series
 * statistic chosen by Analysis.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX.Statistical.WinForms {
[
	TypeConverterAttribute(typeof(InstanceDescriptorConverter))
]
public sealed class StudyErrorBars: StudyLine, IStudy {
	private Analysis iAnalysis = Analysis.StandardError;
	private int iMarkerSize = 4;

	[
	NotifyParentProperty (true),
	DefaultValue (Analysis.StandardError)
	]
	public Analysis Analysis {
		get {
			return iAnalysis;
		}
		set {
			iAnalysis = value;
			OnDataChanged ();
		}
	}

	[
	NotifyParentProperty (true),
	DefaultValue (Analysis.StandardError)
	]
	public int MarkerSize {
		get {
			return iMarkerSize;
		}
		set {
			iMarkerSize = value;
			OnDataChanged ();
		}
	}

// methods

	[
	EditorBrowsable (EditorBrowsableState.Never)
	]
	public StudyErrorBars (): base (StudyType.Analysis, 32) {
	}

	[
	EditorBrowsable (EditorBrowsableState.Never)
	]
	public StudyErrorBars (int id): base (id) {
	}

	internal override void Persist (bool persisting, IPersistBase p) {
		base.Persist (persisting, p);
		p.Serialize("MarkerSize", ref iMarkerSize, 4);
		iAnalysis = (Analysis)p.Serialize("Analysis", iAnalysis, Analysis.StandardError);
	}

	internal override bool Render (IGraphicsEx g, Rectangle rect, bool asBitmap, int iRow, int iCol) {
		int j, k;
		int iFirstS, iLastS;
		int selectedSerie = owner.SelectedSeries;
		if (selectedSerie == -1) {
			iFirstS = 0;
			iLastS = DataSeries - 1;
		} else {
			iFirstS = iLastS = selectedSerie;
		}
		IData idata = ((IChartData)owner.ChartData).Data;
		IDataArray values = idata.Values;
		int points = idata.Points;
		Pen pen = GetPen ();
		// The half-width of each cap is the marker size converted by XScrToPrn.
		int delta = owner.Scale.XScrToPrn (iMarkerSize);
		for (j = iFirstS; j <= iLastS; j++) {
			// A NaN Score means no fixed value is set, so each series supplies its own statistic.
			double sd = Double.IsNaN (Score) ? data[j].Get (iAnalysis) : Score;
			int axes = data[j].Axis;
			Axis axis = ((ChartCore)owner.Core).Axis[CurveAxis (axes)];
			for (k = 0; k < points; k++) {
				Point point = ((ChartCore)owner.Core).MarkerToPixel (axes, k);
				double value = values[j, k];
				int y1 = axis.ValueToPixel (value - sd);
				int y2 = axis.ValueToPixel (value + sd);
				// Only the pixel distance between value - sd and value + sd is kept, and the bar
				// is re-centred on the marker. For example, pixels 200 and 160 give delta2 = 20
				// and a bar from point.Y - 20 to point.Y + 20.
				int delta2 = (y1 - y2)/2;
				y1 = point.Y - delta2;
				y2 = point.Y + delta2;
				g.DrawLine (pen, point.X, y1, point.X, y2);
				g.DrawLine (pen, point.X - delta, y1, point.X + delta, y1);
				g.DrawLine (pen, point.X - delta, y2, point.X + delta, y2);
			}
		}
		pen.Dispose ();

		return false;
	}
}
}
