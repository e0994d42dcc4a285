/*
 * Turns a statistical distribution into a curve drawn by the formula study it extends. Each
 * constructor derives the distribution kind from iId. It then presets From and To to a range that
 * suits that kind and installs EvaluateDistribution as the formula. When the base study samples
 * the formula across the visible X range, EvaluateDistribution maps each sample linearly onto
 * From..To before calling Distributions. Setting From, To or CustomParams marks the cached curve
 * stale, so it is recomputed on the next read or render.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SysaVo.ChartFX;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX.Statistical.WinForms {
[
	TypeConverterAttribute(typeof(InstanceDescriptorConverter))
]
public sealed class StudyDistribution: StudyFormula, IStudy {
	private double iFrom;
	private double iTo;
	private double[] iCustomParams;
	private DistributionFormula iDistribution;

	[
	DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden),
	Browsable (false)
	]
	public double From {
		get {
			return iFrom;
		}
		set {
			iFrom = value;
			Invalidate ();
		}
	}

	[
	DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden),
	Browsable (false)
	]
	public double To {
		get {
			return iTo;
		}
		set {
			iTo = value;
			Invalidate ();
		}
	}

	[
	DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden),
	Browsable (false)
	]
	public double[] CustomParams {
		get {
			return iCustomParams;
		}
		set {
			iCustomParams = value;
			Invalidate ();
		}
	}

// methods

	[
	EditorBrowsable (EditorBrowsableState.Never)
	]
	public StudyDistribution (): base () {
		InitDistribution ();
	}

	[
	EditorBrowsable (EditorBrowsableState.Never)
	]
	public StudyDistribution (int id): base (id) {
		InitDistribution ();
	}

	public StudyDistribution (DistributionFormula distribution): base (StudyType.Distribution, (int)distribution) {
		InitDistribution ();
	}

	private void InitDistribution () {
		// The distribution kind is iId modulo 100. For example, an iId of 105 and one of 5 select
		// the same kind.
		iDistribution = (DistributionFormula)(iId % 100);
		// Must run after the line above, because GetRange switches on iDistribution to pick the
		// preset range.
		GetRange (out iFrom, out iTo);
		Formula = new FormulaDelegate (EvaluateDistribution);
		Autoscale = true;
		FillArea = true;
	}

	internal override void Persist (bool persisting, IPersistBase p) {
		base.Persist (persisting, p);
		p.Serialize("From", ref iFrom, Double.NaN);
		p.Serialize("To", ref iTo, Double.NaN);
		iCustomParams = (double[])p.Serialize("CustomParams", (object)iCustomParams, null, ObjFlags.IsTypeConverter);
	}

// math functions

	public double EvaluateDistribution (double x) {
		// Maps x linearly from the visible X range onto From..To. For example, with an X view of
		// 0..10 and the normal range -4..4, x = 5 becomes 0 and x = 10 becomes 4.
		x = (x - XMin) / (XMax - XMin) * (iTo - iFrom) + iFrom;
		// When CustomParams is null or too short, each parameter falls back to 10. Values are
		// truncated to int, so 2.9 becomes 2.
		int param1 = iCustomParams != null && iCustomParams.Length >= 1 ? (int)iCustomParams[0] : 10;
		// t always holds the same value as param1.
		int t = param1;
		int param2 = iCustomParams != null && iCustomParams.Length >= 2 ? (int)iCustomParams[1] : 10;
		switch (iDistribution) {
		case DistributionFormula.Normal:
			return Distributions.Normal (x);
		case DistributionFormula.T:
			return Distributions.T (x, t);
		case DistributionFormula.F:
			return Distributions.F (x, param1, param2);
		case DistributionFormula.ChiSquare:
			return Distributions.ChiSquare (x, param1);
		case DistributionFormula.CumulativeNormal:
			return Distributions.CumulativeNormal (x);
		case DistributionFormula.CumulativeT:
			return Distributions.CumulativeT (x, t);
		case DistributionFormula.CumulativeF:
			return Distributions.CumulativeF (x, param1, param2);
		case DistributionFormula.CumulativeChiSquare:
			return Distributions.CumulativeChiSquare (x, t);
		case DistributionFormula.InverseCumulativeNormal:
			return Distributions.InverseCumulativeNormal (x);
		case DistributionFormula.InverseCumulativeT:
			return Distributions.InverseCumulativeT (x, t);
		case DistributionFormula.InverseCumulativeF:
			return Distributions.InverseCumulativeF (x, param1, param2);
		case DistributionFormula.InverseCumulativeChiSquare:
			return Distributions.InverseCumulativeChiSquare (x, t);
		// A kind not listed here returns the mapped x itself, which draws a straight line across
		// From..To.
		default:
			return x;
		}
	}

	public void GetRange (out double from, out double to) {
		switch (iDistribution) {
		case DistributionFormula.Normal:
		case DistributionFormula.CumulativeNormal:
			from = -4;
			to = 4;
			break;
		case DistributionFormula.T:
		case DistributionFormula.CumulativeT:
			from = -6;
			to = 6;
			break;
		case DistributionFormula.F:
		case DistributionFormula.CumulativeF:
			from = 0;
			to = 5;
			break;
		case DistributionFormula.ChiSquare:
		case DistributionFormula.CumulativeChiSquare:
			from = 0;
			to = 10;
			break;
		case DistributionFormula.InverseCumulativeNormal:
		case DistributionFormula.InverseCumulativeT:
		case DistributionFormula.InverseCumulativeF:
		case DistributionFormula.InverseCumulativeChiSquare:
			// The inverse cumulative kinds take a probability as input, so the preset range covers
			// the central 95 percent, 0.025 to 0.975.
			from = 0.025;
			to = 0.975;
			break;
		default:
			from = 0;
			to = 1;
			break;
		}
	}
}
}
