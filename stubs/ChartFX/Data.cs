// A plain stand-in for the commercial chart engine: the chart's data.
// Values and XValues are kept series by point. Cells never written hold Hidden (1e108), the value
// the program writes for points that are not shown.
using System;
using System.Collections.Generic;

namespace SysaVo.ChartFX
{
	/// <summary>One set of chart data: NSeries series of NValues points, values and x values.</summary>
	public partial class ChartDataSet : IData
	{
		/// <summary>The value of a point that is not shown.</summary>
		public const double Hidden = 1e108;

		private readonly Chart m_chart;
		private int m_nSeries;
		private int m_nPoints;
		private double[][] m_values = new double[0][];
		private double[][] m_xValues = new double[0][];
		private readonly ValueIndexer m_valueIndexer;
		private readonly ValueIndexer m_xValueIndexer;

		internal ChartDataSet(Chart chart)
		{
			m_chart = chart;
			m_valueIndexer = new ValueIndexer(this, false);
			m_xValueIndexer = new ValueIndexer(this, true);
		}

		public int Series
		{
			get { return m_nSeries; }
		}

		public int Points
		{
			get { return m_nPoints; }
		}

		public IDataArray Values
		{
			get { return m_valueIndexer; }
		}

		public IDataArray XValues
		{
			get { return m_xValueIndexer; }
		}

		internal ValueIndexer ValueIndexer
		{
			get { return m_valueIndexer; }
		}

		internal ValueIndexer XValueIndexer
		{
			get { return m_xValueIndexer; }
		}

		/// <summary>True when some x value was written.</summary>
		internal bool HasXValues
		{
			get
			{
				for (int s = 0; s < m_nSeries; s++)
					for (int p = 0; p < m_nPoints; p++)
						if (Get(true, s, p) != Hidden)
							return true;
				return false;
			}
		}

		/// <summary>
		/// Opens the data for writing. Without AllocHidden the values (or x values) are cleared.
		/// A positive count of series or a count of points of 0 or more sets that size; 0 series or
		/// -1 points leave the size to the writes that follow.
		/// </summary>
		public void OpenData(COD cod, int nSeries, int nPoints)
		{
			bool keep = (cod & COD.AllocHidden) != 0;
			if (!keep)
			{
				if ((cod & COD.Values) != 0)
					m_values = new double[0][];
				if ((cod & COD.XValues) != 0)
					m_xValues = new double[0][];
				if (m_values.Length == 0 && m_xValues.Length == 0)
				{
					m_nSeries = 0;
					m_nPoints = 0;
				}
			}
			if (nSeries > 0)
				m_nSeries = nSeries;
			if (nPoints >= 0)
				m_nPoints = nPoints;
			Resize();
		}

		public void CloseData(COD cod)
		{
			if (m_chart != null)
				m_chart.DataClosed(this, cod);
		}

		internal double Get(bool x, int series, int point)
		{
			double[][] data = x ? m_xValues : m_values;
			if (series < 0 || point < 0 || series >= m_nSeries || point >= m_nPoints)
				throw new ArgumentOutOfRangeException(series < 0 || series >= m_nSeries ? "series" : "point");
			if (series >= data.Length || point >= data[series].Length)
				return Hidden;
			return data[series][point];
		}

		internal void Set(bool x, int series, int point, double value)
		{
			if (series < 0 || point < 0)
				throw new ArgumentOutOfRangeException(series < 0 ? "series" : "point");
			if (series >= m_nSeries)
				m_nSeries = series + 1;
			if (point >= m_nPoints)
				m_nPoints = point + 1;
			Resize();
			(x ? m_xValues : m_values)[series][point] = value;
		}

		private void Resize()
		{
			m_values = Resize(m_values);
			m_xValues = Resize(m_xValues);
		}

		private double[][] Resize(double[][] data)
		{
			if (data.Length == m_nSeries && (m_nSeries == 0 || data[0].Length == m_nPoints))
				return data;
			double[][] result = new double[m_nSeries][];
			for (int s = 0; s < m_nSeries; s++)
			{
				result[s] = new double[m_nPoints];
				int copied = 0;
				if (s < data.Length)
				{
					copied = Math.Min(m_nPoints, data[s].Length);
					Array.Copy(data[s], result[s], copied);
				}
				for (int p = copied; p < m_nPoints; p++)
					result[s][p] = Hidden;
			}
			return result;
		}

		/// <summary>The smallest and largest shown value, or false when there is none.</summary>
		internal bool GetRange(bool x, out double min, out double max)
		{
			min = double.MaxValue;
			max = double.MinValue;
			for (int s = 0; s < m_nSeries; s++)
				for (int p = 0; p < m_nPoints; p++)
				{
					double v = Get(x, s, p);
					if (IsShown(v))
					{
						min = Math.Min(min, v);
						max = Math.Max(max, v);
					}
				}
			return min <= max;
		}

		internal static bool IsShown(double v)
		{
			return !double.IsNaN(v) && !double.IsInfinity(v) && Math.Abs(v) < 1e100;
		}
	}

	/// <summary>Value[series, point] or XValue[series, point] of a data set.</summary>
	public partial class ValueIndexer : IDataArray
	{
		private readonly ChartDataSet m_data;
		private readonly bool m_x;

		internal ValueIndexer(ChartDataSet data, bool x)
		{
			m_data = data;
			m_x = x;
		}

		public double this[int series, int point]
		{
			get { return m_data.Get(m_x, series, point); }
			set { m_data.Set(m_x, series, point, value); }
		}

		public bool HasData
		{
			get { return m_data.Series > 0 && m_data.Points > 0; }
		}
	}
}
