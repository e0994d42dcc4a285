using System;
using System.Collections.Generic;
using MathNet.Numerics;
using MathNet.Numerics.Statistics;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX.Statistical.WinForms
{
	/// <summary>
	/// The basic statistics a <see cref="Calculator"/> gives for one series.
	/// </summary>
	public enum Analysis
	{
		N,
		Mean,
		Median,
		LowerQuartile,
		UpperQuartile,
		IQR,
		Range,
		StandardDeviation,
		StandardError
	}

	/// <summary>
	/// The statistics a <see cref="CalculatorMulti"/> gives over all its series.
	/// </summary>
	public enum AnalysisMulti
	{
		OverallMean,
		OverallMin,
		OverallMax,
		AverageRange,
		SampleSize
	}

	/// <summary>
	/// Basic statistics of one series of the chart.
	/// </summary>
	public class Calculator : IPersistable
	{
		/// <summary>The value the chart uses to mark a missing point.</summary>
		internal const double Hidden = 1e108;

		private double[] iX;
		private double[] iY;
		private double[] iSorted;
		private bool iSample;
		private int iAxis;
		private double iLsl = double.NaN;
		private double iUsl = double.NaN;
		private double iSigma = double.NaN;
		private double iMean, iStdDev, iIntercept, iSlope;

		internal Calculator()
		{
			iX = iY = iSorted = new double[0];
			iSample = true;
			Process();
		}

		/// <summary>
		/// Takes the points of one series. Missing points (NaN or the chart's hidden value) are left
		/// out of the statistics. With sample set, the standard deviation divides by N - 1,
		/// otherwise by N.
		/// </summary>
		internal Calculator(double[] x, double[] y, bool sample, int axis)
		{
			iX = x;
			iY = y;
			iSample = sample;
			iAxis = axis;
			Process();
		}

		internal static bool IsMissing(double value)
		{
			return double.IsNaN(value) || value == Hidden;
		}

		private void Process()
		{
			List<double> xs = new List<double>();
			List<double> ys = new List<double>();
			for (int i = 0; i < iY.Length; i++)
			{
				if (IsMissing(iY[i]) || IsMissing(iX[i]))
					continue;
				xs.Add(iX[i]);
				ys.Add(iY[i]);
			}

			iSorted = ys.ToArray();
			Array.Sort(iSorted);

			iMean = ArrayStatistics.Mean(iSorted);
			iStdDev = iSample ? ArrayStatistics.StandardDeviation(iSorted) : ArrayStatistics.PopulationStandardDeviation(iSorted);

			if (xs.Count >= 2)
			{
				var line = Fit.Line(xs.ToArray(), ys.ToArray());
				iIntercept = line.Item1;
				iSlope = line.Item2;
			}
			else
			{
				iIntercept = iSlope = double.NaN;
			}
		}

		void IPersistable.Serialize(bool bWrite, IPersistBase pb)
		{
			iX = (double[])pb.Serialize("XValues", iX, null);
			iY = (double[])pb.Serialize("YValues", iY, null);
			pb.Serialize("SampleData", ref iSample, true);
			pb.Serialize("Axis", ref iAxis, 0);
			pb.Serialize("Lsl", ref iLsl, double.NaN);
			pb.Serialize("Usl", ref iUsl, double.NaN);
			pb.Serialize("Sigma", ref iSigma, double.NaN);

			if (!bWrite)
			{
				if (iY == null)
					iY = new double[0];
				if (iX == null)
					iX = DefaultXValues(iY.Length);
				Process();
			}
		}

		/// <summary>X values of a series charted without them: 1, 2, ... n.</summary>
		internal static double[] DefaultXValues(int points)
		{
			double[] x = new double[points];
			for (int i = 0; i < points; i++)
				x[i] = i + 1;
			return x;
		}

		/// <summary>Returns one statistic of the series; NaN when the series has no values.</summary>
		public double Get(Analysis analysis)
		{
			int n = iSorted.Length;
			switch (analysis)
			{
			case Analysis.N:
				return n;
			case Analysis.Mean:
				return iMean;
			case Analysis.Median:
				return SortedArrayStatistics.Median(iSorted);
			case Analysis.LowerQuartile:
				return Quartile(0.25);
			case Analysis.UpperQuartile:
				return Quartile(0.75);
			case Analysis.IQR:
				return Quartile(0.75) - Quartile(0.25);
			case Analysis.Range:
				return n == 0 ? double.NaN : iSorted[n - 1] - iSorted[0];
			case Analysis.StandardDeviation:
				return iStdDev;
			case Analysis.StandardError:
				return iStdDev / Math.Sqrt(n);
			default:
				throw new ArgumentOutOfRangeException("analysis");
			}
		}

		// Quartiles interpolate between the sorted values (position (n - 1) * p).
		private double Quartile(double p)
		{
			return SortedArrayStatistics.QuantileCustom(iSorted, p, QuantileDefinition.R7);
		}

		/// <summary>The least-squares line of the Y values on the X values, at x.</summary>
		public double CalculateRegression(double x)
		{
			return iIntercept + iSlope * x;
		}

		/// <summary>How many standard deviations x lies from the mean.</summary>
		public double CalculateZScore(double x)
		{
			return (x - iMean) / iStdDev;
		}

		/// <summary>The standard normal density at the z-score of x.</summary>
		public double NormalDistribution(double x)
		{
			return Distributions.Normal(CalculateZScore(x));
		}

		/// <summary>The values of the series, missing points left out, in ascending order.</summary>
		public double[] SortedValues
		{
			get { return iSorted; }
		}

		/// <summary>Number of values in the series, missing points left out.</summary>
		public int SampleCount
		{
			get { return iSorted.Length; }
		}

		/// <summary>The X value of every point of the series.</summary>
		public double[] XValues
		{
			get { return iX; }
		}

		/// <summary>The Y value of every point of the series.</summary>
		public double[] YValues
		{
			get { return iY; }
		}

		/// <summary>The Y axis the series is plotted on.</summary>
		public int Axis
		{
			get { return iAxis; }
		}

		/// <summary>Lower specification limit.</summary>
		public double Lsl
		{
			get { return iLsl; }
			set { iLsl = value; }
		}

		/// <summary>Upper specification limit.</summary>
		public double Usl
		{
			get { return iUsl; }
			set { iUsl = value; }
		}

		/// <summary>The process sigma: the value set, or the standard deviation of the series.</summary>
		public double Sigma
		{
			get { return double.IsNaN(iSigma) ? iStdDev : iSigma; }
			set { iSigma = value; }
		}
	}

	/// <summary>
	/// One <see cref="Calculator"/> per calculated series of the chart's data, and the figures
	/// over all of them.
	/// </summary>
	public class CalculatorMulti : IPersistable
	{
		/// <summary>d2 control chart factors for samples of 2 to 25 values.</summary>
		internal static readonly double[] m_ad2d2Factor = {
			1.128, 1.693, 2.059, 2.326, 2.534, 2.704, 2.847, 2.970, 3.078, 3.173, 3.258, 3.336,
			3.407, 3.472, 3.532, 3.588, 3.640, 3.689, 3.735, 3.778, 3.819, 3.858, 3.895, 3.931 };

		/// <summary>d3 control chart factors for samples of 2 to 25 values.</summary>
		internal static readonly double[] m_ad3d3Factor = {
			0.853, 0.888, 0.880, 0.864, 0.848, 0.833, 0.820, 0.808, 0.797, 0.787, 0.778, 0.770,
			0.763, 0.756, 0.750, 0.744, 0.739, 0.734, 0.729, 0.724, 0.720, 0.716, 0.712, 0.708 };

		private List<Calculator> iCalcs = new List<Calculator>();
		private int[] iIgnored;
		private bool iSample = true;

		/// <summary>Allocates an empty set of calculators.</summary>
		public CalculatorMulti()
		{
		}

		/// <summary>Series numbers, in ascending order, that get no calculator.</summary>
		internal int[] IgnoredSeriesInternal
		{
			get { return iIgnored; }
			set { iIgnored = value; }
		}

		/// <summary>Whether the data are a sample of a larger population.</summary>
		internal bool SampleData
		{
			get { return iSample; }
			set { iSample = value; }
		}

		/// <summary>
		/// Builds one calculator per series of the data that is not ignored. While frozen, a set
		/// that already holds calculators keeps them.
		/// </summary>
		internal void ProcessArray(IData data, bool sampleData, bool freeze)
		{
			if (freeze && iCalcs.Count > 0)
				return;

			iSample = sampleData;
			iCalcs.Clear();
			if (data == null || !data.Values.HasData)
				return;

			int points = data.Points;
			IDataArray xData = data.XValues;
			for (int s = 0, n = data.Series; s < n; s++)
			{
				if (iIgnored != null && Array.IndexOf(iIgnored, s) >= 0)
					continue;
				double[] y = new double[points];
				double[] x = new double[points];
				// A series charted without X values gets 1, 2, ... n.
				bool hasX = false;
				for (int p = 0; p < points; p++)
				{
					y[p] = data.Values[s, p];
					x[p] = xData != null && xData.HasData ? xData[s, p] : Calculator.Hidden;
					hasX |= !Calculator.IsMissing(x[p]);
				}
				iCalcs.Add(new Calculator(hasX ? x : Calculator.DefaultXValues(points), y, iSample, 0));
			}
		}

		void IPersistable.Serialize(bool bWrite, IPersistBase pb)
		{
			int count = iCalcs.Count;
			pb.Serialize("SampleData", ref iSample, true);
			iIgnored = (int[])pb.Serialize("IgnoredSeries", iIgnored, null, ObjFlags.Remove);
			pb.Serialize("Count", ref count, 0);
			if (!bWrite)
				iCalcs.Clear();
			for (int i = 0; i < count; i++)
			{
				Calculator calc = bWrite ? iCalcs[i] : null;
				calc = (Calculator)pb.Serialize("Calculator" + i, calc, null, ObjFlags.New);
				if (!bWrite)
					iCalcs.Add(calc);
			}
		}

		/// <summary>Number of calculated series.</summary>
		public int Count
		{
			get { return iCalcs.Count; }
		}

		/// <summary>The calculator of the index-th calculated series.</summary>
		public Calculator this[int index]
		{
			get { return iCalcs[index]; }
		}

		/// <summary>Returns one figure over all the series; NaN when there are none.</summary>
		public double Get(AnalysisMulti analysis)
		{
			double total = 0, min = double.NaN, max = double.NaN;
			int count = 0;

			foreach (Calculator calc in iCalcs)
			{
				int n = calc.SampleCount;
				if (n == 0)
					continue;
				double[] values = calc.SortedValues;
				switch (analysis)
				{
				case AnalysisMulti.OverallMean:
					for (int i = 0; i < n; i++)
						total += values[i];
					count += n;
					break;
				case AnalysisMulti.OverallMin:
					if (double.IsNaN(min) || values[0] < min)
						min = values[0];
					break;
				case AnalysisMulti.OverallMax:
					if (double.IsNaN(max) || values[n - 1] > max)
						max = values[n - 1];
					break;
				case AnalysisMulti.AverageRange:
					total += values[n - 1] - values[0];
					count++;
					break;
				case AnalysisMulti.SampleSize:
					total += n;
					count++;
					break;
				}
			}

			switch (analysis)
			{
			case AnalysisMulti.OverallMin:
				return min;
			case AnalysisMulti.OverallMax:
				return max;
			case AnalysisMulti.OverallMean:
			case AnalysisMulti.AverageRange:
			case AnalysisMulti.SampleSize:
				return count == 0 ? double.NaN : total / count;
			default:
				throw new ArgumentOutOfRangeException("analysis");
			}
		}
	}
}
