using System;
using System.Collections;
using System.ComponentModel.Design;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX.Statistical.WinForms {

/// <summary>
/// The studies of a <see cref="Statistics"/> extension, in the order the legend box lists them.
/// </summary>
public class StudiesCollection: CollectionBase, IPersistable {
	private Statistics iOwner;

	internal StudiesCollection () {
	}

	internal StudiesCollection (Statistics owner) {
		iOwner = owner;
	}

	public Study this [int index] {
		get {
			return (Study)List[index];
		}
	}

	public int Add (Study study) {
		return List.Add (study);
	}

	/// <summary>Removes a study; throws ArgumentException when it is not in the collection.</summary>
	public void Remove (Study study) {
		if (!List.Contains (study)) {
			throw new ArgumentException ("The study is not in the collection.", "study");
		}
		List.Remove (study);
	}

	/// <summary>The first study of this type and id, or null.</summary>
	public Study Find (StudyType type, int id) {
		foreach (Study study in InnerList) {
			if (study.iType == type && study.iId == id) {
				return study;
			}
		}
		return null;
	}

	protected override void OnValidate (object value) {
		if (!(value is Study)) {
			throw new ArgumentException ("Only studies can be added.", "value");
		}
	}

	protected override void OnInsertComplete (int index, object value) {
		Study study = (Study)value;
		study.owner = iOwner;
		if (study.iVisible && iOwner != null && iOwner.c_chart != null) {
			study.Enable ();
		}
		Changed ();
	}

	protected override void OnRemoveComplete (int index, object value) {
		Release ((Study)value);
		Changed ();
	}

	protected override void OnClear () {
		foreach (Study study in InnerList) {
			Release (study);
		}
	}

	protected override void OnClearComplete () {
		Changed ();
	}

	private static void Release (Study study) {
		study.Disable ();
		study.owner = null;
	}

	// The legend box lists the studies again and the legend command is enabled while there are any.
	private void Changed () {
		if (iOwner != null) {
			if (iOwner.c_legend != null) {
				iOwner.c_legend.StudyChanged (true);
			}
			iOwner.UpdateCommandUI ();
		}
	}

	/// <summary>After a change of the selected series or confidence: the studies take the current calculators.</summary>
	internal void CalculateSimple () {
		foreach (Study study in InnerList) {
			study.OnDataChanged ();
		}
		Changed ();
	}

	/// <summary>After the data were calculated again: the studies, read back from a file too, take the extension and its calculators.</summary>
	internal void CalculateMultiple (Statistics statistics) {
		iOwner = statistics;
		foreach (Study study in InnerList) {
			study.owner = statistics;
			study.OnDataChanged ();
		}
	}

	/// <summary>Shows the studies again after a calculator setting changed.</summary>
	internal void UpdateStudies () {
		foreach (Study study in InnerList) {
			if (study.iVisible) {
				study.Repaint ();
			}
		}
		Changed ();
	}

	/// <summary>The extension leaves the chart: the studies take back what they put on it.</summary>
	internal void Detach () {
		foreach (Study study in InnerList) {
			study.Disable ();
		}
	}

	void IPersistable.Serialize (bool bWrite, IPersistBase pb) {
		int count = Count;
		pb.Serialize ("Count", ref count, 0);
		if (!bWrite) {
			InnerList.Clear ();
		}
		for (int i = 0; i < count; i++) {
			Study study = bWrite ? this[i] : null;
			study = (Study)pb.Serialize ("Study" + i, study, null, ObjFlags.New);
			if (!bWrite && study != null) {
				study.owner = iOwner;
				InnerList.Add (study);
			}
		}
	}
}

/// <summary>Edits the studies collection at design time, offering the kinds of study that can be added.</summary>
internal class StudiesCollectionEditor: CollectionEditor {
	public StudiesCollectionEditor (Type type): base (type) {
	}

	protected override Type[] CreateNewItemTypes () {
		return new Type[] {
			typeof (StudyCustom), typeof (StudyFormula), typeof (StudyDistribution),
			typeof (StudyErrorBars), typeof (StudyLowess), typeof (StudyZScores)
		};
	}
}
}
