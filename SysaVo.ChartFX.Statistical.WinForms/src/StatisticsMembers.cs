using System;
using SysaVo.ChartFX;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX.Statistical.WinForms
{
	/// <summary>Commands the extension adds to the chart's command bar, as offsets from its first command ID.</summary>
	public enum StatisticsCommandID
	{
		/// <summary>Shows or hides the legend box.</summary>
		LegendBox
	}

	// The names under which the galleries and the studies reach the extension's chart and state.
	public partial class Statistics
	{
		internal ChartCore _chartCore
		{
			get { return c_chart; }
		}

		internal Chart _chart
		{
			get { return c_chart; }
		}

		internal Chart _controlChart
		{
			get { return c_chart; }
		}

		internal Chart m_chart
		{
			get { return c_chart; }
		}

		internal Chart m_extContainer
		{
			get { return c_chart; }
		}

		/// <summary>The chart as the studies draw on it: axes and plot area.</summary>
		internal Chart Core
		{
			get { return c_chart; }
		}

		internal Chart ChartData
		{
			get { return c_chart; }
		}

		/// <summary>Converts screen sizes to the output device's.</summary>
		internal IDisplayInfo Scale
		{
			get { return c_display; }
		}

		/// <summary>The series the studies are calculated for; -1 for all.</summary>
		internal int CurrentSeries
		{
			get { return c_studySeries; }
		}

		/// <summary>The gallery that receives the mouse events.</summary>
		internal IMouseX m_iMouseX
		{
			get { return c_mouseX; }
			set { c_mouseX = value; }
		}

		/// <summary>Mouse tracking mode the active gallery asked for; -1 when none.</summary>
		internal int m_nFlag = -1;

		internal string GetMessage(string stGetString)
		{
			return GetString(stGetString);
		}

		/// <summary>The calculator of a chart series; -1 for an ignored series.</summary>
		internal int GetCalculatorIndex(int series)
		{
			return MapSeriesIndex(series);
		}

		/// <summary>Returns to the calculators of the chart's own data after a gallery replaced them.</summary>
		internal void Refresh_Reactive()
		{
			Recalculate();
		}
	}
}
