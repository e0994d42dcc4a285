using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX.Statistical.WinForms
{
	// The names under which the Histogram, FrequencyPolygon and Ogive reach their base.
	public abstract partial class IntervalChart
	{
		internal Galleries.Gallery _gallery
		{
			get { return m_gallery; }
			set { m_gallery = value; }
		}

		/// <summary>The chart's own gallery that draws the intervals.</summary>
		internal IGalleryType _galleryLine
		{
			get { return m_implBarChart; }
			set { m_implBarChart = value; }
		}

		internal Statistics _statistics
		{
			get { return m_chartX; }
		}

		/// <summary>Each interval holds the count of every interval up to it.</summary>
		internal bool _bCumulative
		{
			get { return m_bDesigning; }
			set { m_bDesigning = value; }
		}

		internal void Reset()
		{
			CFX_RESET();
		}

		internal void _SerializeCommon(bool bSerializing, IPersistBase ipaSource)
		{
			Serialize(bSerializing, ipaSource);
		}
	}
}
