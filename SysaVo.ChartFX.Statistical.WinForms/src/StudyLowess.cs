using System;
using System.Drawing;
using System.ComponentModel;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX.Statistical.WinForms {
[
	TypeConverterAttribute(typeof(InstanceDescriptorConverter))
]
public sealed class StudyLowess: StudyFormula, IStudy {
	private double[][] yAverage;
	private double[][] yWeights;
	private double[][] yResiduals;
	private double iTension;

	// @attr DefaultValue(0.2) | Tension | Degree of smoothing (0..1)
	[
	DefaultValue (0.2),
	NotifyParentProperty (true)
	]
	public double Tension {
		get {
			return iTension;
		}
		set {
			iTension = value;
			Invalidate ();
		}
	}

	[
	DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden),
	Browsable (false)
	]
	public double[][] Weights {
		get {
			return yWeights;
		}
	}

	[
	DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden),
	Browsable (false)
	]
	public double[][] Residuals {
		get {
			return yResiduals;
		}
	}

// methods

	public StudyLowess (): base (StudyType.Analysis, 33) {
		iTension = 0.2;
	}

	[
	EditorBrowsable (EditorBrowsableState.Never)
	]
	public StudyLowess (int id): base (id) {
		iTension = 0.2;
	}

	internal override void Persist (bool persisting, IPersistBase p) {
		base.Persist (persisting, p);
		p.Serialize("Tension", ref iTension, 0.5);
	}

	internal override void Calculate () {
		// One output array per series, sized to that series' point count.
		yAverage = new double[DataSeries][];
		yWeights = new double[DataSeries][];
		yResiduals = new double[DataSeries][];

		for (int k = 0; k < DataSeries; k++) {
			Calculator serie = data[k];
			int points = serie.YValues.Length;
			yAverage[k] = new double[points];
			yWeights[k] = new double[points];
			yResiduals[k] = new double[points];
			double[] xx = new double[points];
			double[] yy = new double[points];
			serie.XValues.CopyTo (xx, 0);
			serie.YValues.CopyTo (yy, 0);
			// Sorts x and carries y along, because Lowess needs increasing x. Results stay in
			// sorted order.
			Array.Sort (xx, yy);
			// nsteps 0 means a single non-robust pass. Delta 0 fits every point unless there are
			// more than 100 points.
			Lowess (xx, yy, points, iTension, 0, 0, yAverage[k], yWeights[k], yResiduals[k]);
		}
	}

	//--------------------------------

	internal override bool Render (IGraphicsEx g, Rectangle rect, bool asBitmap, int iRow, int iCol) {
		// Checked once here so the per-series base Render calls find nothing pending and do not
		// recalculate.
		CheckScrollView ();
		for (int k = 0; k < DataSeries; k++) {
			// Swapping each series into Curve also resets the step count to that series' length.
			Curve = yAverage[k];
			base.Render (g, rect, asBitmap, iRow, iCol);
		}
		return false;
	}

	// LOWESS from StatLib Library
	// 
	// @syntax bool Lowess (double[] x, double[] y, int n, double f, int nsteps, double delta, double[] ys, double[] rw, double[] res)
	// @cat special
	//
	// <p><parameter>Lowess</parameter> computes smooth ground of data by robust locally
	// weighted regression.
	//
	// <p>This function returns a <parameter>boolean</parameter> value indicating success.
	// If <parameter>Lowess</parameter> returns <parameter>false</parameter>, fewer than
	// two points were given and only the first value was copied.
	//
	// <ul>
	// <li> <parameter>x[]</parameter> - input : abscissas of the points on the scatter plot.
	// The <parameter>x</parameter> values must be increasing
	// <li> <parameter>y[]</parameter> - input : ordinates of the points on the scatter plot.
	// <li> <parameter>n</parameter> - input : dimension of X and Y.
	// <li> <parameter>f</parameter> - input : amount of smoothing. F is between 0 and
	// 1 and gives the fraction of the points used in each local fit.
	// <li> <parameter>nsteps</parameter> - input : the number of iterations in the robust
	// fit. If <parameter>nsteps</parameter> = 0, no robust steps are performed.
	// <li> <parameter>delta</parameter> - input : nonnegative parameter which may be used
	// to save computations. Points closer than DELTA to the last fitted point are
	// computed by linear interpolation. If N is greater than 100, DELTA is replaced
	// by one fiftieth of the range of X.
	// <li> <parameter>ys[]</parameter> - output : an array of smoothed values of the y components.
	// <li> <parameter>rw[]</parameter> - output : an array of robustness weights.
	// <li> <parameter>res[]</parameter> - output : an array of residuals (the y components minus the ys values).
	// </ul>
	private bool Lowess (double[] x, double[] y, int n, double f, int nsteps, double delta, double[] ys, double[] rw, double[] res) {
		// Needs at least one point. A single point is copied unchanged.
		if (n < 2) {
			ys[0] = y[0];
			return false;
		}
		if (n > 100) {
			// For example, x spanning 0..500 gives delta 10.
			delta = (x[n - 1] - x[0]) / 50;
		}

		// Window size is f * n, clamped to [2, n]. For example, f 0.2 and n 30 give 6 points.
		int nn = Math.Max (Math.Min ((int)(f * n), n), 2);
		for (int pass = 0; pass <= nsteps; pass++) {
			int nleft = 0;
			int nright = nn - 1;
			int ml = -1;
			int j = 0;
			int m;

			for (;;) {
				// Slides the window right while the point past its right edge is closer to x[j]
				// than its left edge.
				while (nright < n - 1) {
					if (x[j] - x[nleft] <= x[nright + 1] - x[j]) {
						break;
					}
					nleft++;
					nright++;
				}

				// res serves as scratch weights here. It is overwritten with real residuals only
				// after the pass. If every weight is zero, the raw y is kept.
				bool done = Lowest (x, y, n, x[j], out ys[j], nleft, nright, res, pass > 1, rw);
				if (!done) {
					ys[j] = y[j];
				}

				double denom, alpha;

				// Points skipped within delta are linearly interpolated between the last two
				// fitted points.
				if (ml < j - 1) {
					denom = x[j] - x[ml];
					for (m = ml + 1; m < j; m++) {
						alpha = (x[m] - x[ml]) / denom;
						ys[m] = alpha * ys[j] + (1 - alpha) * ys[ml];
					}
				}

				ml = j;

				// Points within delta of the last fit are skipped. Ties with x[ml] copy its fitted
				// value directly.
				double next = x[ml] + delta;
				j = ml + 1;
				for (; j < n; j++) {
					if (x[j] > next) {
						break;
					}
					if (x[j] == x[ml]) {
						ys[j] = ys[ml];
						ml = j;
					}
				}

				// The next fit lands on the last point within delta, but at least one index past
				// ml.
				j = Math.Max (ml + 1, j - 1);
				if (ml >= n - 1) {
					break;
				}
			}

			for (j = 0; j < n; j++) {
				res[j] = y[j] - ys[j];
			}

			for (j = 0; j < n; j++) {
				rw[j] = Math.Abs (res[j]);
			}
			Array.Sort (rw);
			int m1 = n / 2;
			int m2 = n - m1 - 1;
			// About six times the median absolute residual, which becomes the bisquare scale.
			double cmad = 3.0 * (rw[m1] + rw[m2]);
			double c9 = 0.999 * cmad;
			double c1 = 0.001 * cmad;

			// Bisquare robustness weights: 1 below 0.1% of cmad, 0 above 99.9%, else (1 -
			// (r/cmad)^2)^2. For example, r = cmad/2 gives 0.5625.
			for (j = 0; j < n; j++) {
				double r = Math.Abs (res[j]);
				if (r <= c1) {
					rw[j] = 1;
				} else if (r <= c9) {
					double tmp = 1 - r / cmad * (r / cmad);
					rw[j] = tmp * tmp;
				} else {
					rw[j] = 0;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Weighted local linear fit at xs over the window. w is filled with weights that finally
	/// combine y into the fitted value.
	/// </summary>
	private bool Lowest (double[] x, double[] y, int n, double xs, out double ys, int nleft, int nright, double[] w, bool userw, double[] rw) {
		double range = x[n - 1] - x[0];
		double h = Math.Max (xs - x[nleft], x[nright] - xs);
		double h9 = 0.999 * h;
		double h1 = 0.001 * h;
		double a = 0;
		double h2;
		ys = 0;
		int j = nleft;
		for (; j < n; j++) {
			w[j] = 0;
			h2 = Math.Abs (x[j] - xs);
			if (h2 <= h9) {
				if (h2 > h1) {
					// Tricube weight. For example, a distance of h/2 gives (1 - 0.125)^3, about
					// 0.67.
					w[j] = Math.Pow (1 - Math.Pow (h2 / h, 3), 3);
				} else {
					w[j] = 1;
				}
				if (userw) {
					w[j] = rw[j] * w[j];
				}
				a += w[j];
			} else if (x[j] > xs) {
				break;
			}
		}
		int r = j - 1;

		if (a <= 0) {
			return false;
		}

		for (j = nleft; j <= r; j++) {
			w[j] = w[j] / a;
		}

		if (h > 0) {
			a = 0;
			for (j = nleft; j <= r; j++) {
				a += w[j] * x[j];
			}
			double b = xs - a;
			double c = 0;
			for (j = nleft; j <= r; j++) {
				c += w[j] * (x[j] - a) * (x[j] - a);
			}
			// A slope is fitted only if the weighted x spread exceeds 0.1% of the full x range.
			// Otherwise the weighted mean is used.
			if (Math.Sqrt (c) > 0.001 * range) {
				b /= c;
				for (j = nleft; j <= r; j++) {
					w[j] = w[j] * (1 + b * (x[j] - a));
				}
			}
		}

		ys = 0;
		for (j = nleft; j <= r; j++) {
			ys += w[j] * y[j];
		}

		return true;
	}
}
}
