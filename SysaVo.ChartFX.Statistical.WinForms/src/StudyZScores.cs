/*
 * Shows an extra axis that labels one series' values in standard deviations from its mean. Enable
 * configures that axis from the chosen series' mean and standard deviation and makes it visible.
 * Disable hides it, and a data change runs Enable again while the study is visible.
 */
using System.Drawing;
using System.ComponentModel;
using SysaVo.ChartFX;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX.Statistical.WinForms {
[
	TypeConverterAttribute(typeof(InstanceDescriptorConverter))
]
public sealed class StudyZScores: StudyInteractive, IStudy {
	private Color iColor;
	private int iSeries;
	private int iAxis = -1;

	[
	NotifyParentProperty (true)
	]
	public Color Color {
		get {
			// An empty colour means none was set, so the default colour is returned and
			// ShouldSerializeColor reports nothing to save.
			if (iColor.IsEmpty) {
				return GetDefaultColor ();
			} else {
				return iColor;
			}
		}
		set {
			iColor = value;
		}
	}

	Color IStudy.Color {
		get {
			return Color;
		}
	}

	[
	NotifyParentProperty (true),
	DefaultValue (0)
	]
	public int Series {
		get {
			return iSeries;
		}
		set {
			iSeries = value;
			OnDataChanged ();
		}
	}

	[
	EditorBrowsable (EditorBrowsableState.Never)
	]
	public StudyZScores (): base (StudyType.Analysis, 31) {
	}

	[
	EditorBrowsable (EditorBrowsableState.Never)
	]
	public StudyZScores (int id): base (id) {
	}

	[
	EditorBrowsable (EditorBrowsableState.Never)
	]
	public bool ShouldSerializeColor () {
		return !iColor.IsEmpty;
	}

	string IStudy.GetLegend (int index) {
		return null;
	}

	internal override void Persist (bool persisting, IPersistBase p) {
		base.Persist (persisting, p);
		p.Serialize("ScoresAxis", ref iAxis, -1);
	}

	internal override void Enable () {
		if (owner != null) {
			// -1 means no axis has been assigned yet. The first Enable takes the index one past
			// the existing axes, and Persist keeps that index under ScoresAxis.
			if (iAxis == -1) {
				iAxis = ((ChartCore)owner.Core).Axis.Count;
			}
			Axis axis = ((ChartCore)owner.Core).Axis[iAxis];
			Axis axis1 = ((ChartCore)owner.Core).Axis[owner.CurrentSeries == -1 ? 0 : owner.CurrentSeries];
			axis.Gridlines = true;
			axis.Grid.Color = Color;
			Calculator calc = data[iSeries];
			double stdDev = calc.Get (Analysis.StandardDeviation);
			double average = calc.Get (Analysis.Mean);
			axis.LabelsFormat.Decimals = 0;
			// The axis runs from the z-score of 0 to the z-score of the current axis's maximum.
			// For a mean of 50, a standard deviation of 10 and a maximum of 100, that gives -5 to
			// 5, with one label per standard deviation.
			axis.Min = - average/stdDev;
			axis.Max = (axis1.Max - average)/stdDev;
			axis.Step = 1;
			axis.YAxis = axis1.YAxis;
			axis.Visible = true;
			axis.Title.Text = Text;
		}
	}

	internal override void Disable () {
		if (owner != null && iAxis != -1) {
			((ChartCore)owner.Core).Axis[iAxis].Visible = false;
		}
	}

	internal override void OnDataChanged () {
		base.OnDataChanged ();
		if (iVisible) {
			Enable ();
		}
	}
}
}
