/*
 * Defines the means control chart, where each plotted point is one raw calculator's mean and the
 * centre line is the overall mean. Sigma is estimated from the average range and the sample size.
 * It is the only SPC chart whose Lcl may fall below zero.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SysaVo.ChartFX.Base;
using Galleries = SysaVo.ChartFX.Galleries;

namespace SysaVo.ChartFX.Statistical.WinForms
{
	/// <summary>
	/// XChart IGallery implementation.
	/// </summary>
	public sealed class XChart : SpcChart, IGalleryType
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:XChart"/> class.
		/// </summary>
		public XChart() : base()
		{
			_gallery = Galleries.Gallery.XChart;
		}

		internal override void	Attach( Statistics statistics )
		{
			base.Attach(statistics);
			_galleryLine = statistics._chartCore.GetGalleryObj(Gallery.Line);
		}

		#region IGalleryType Members
		GalleryProp	IGalleryType.GetProperties( int nIndex )
		{
			return	(GalleryProp)0x11444;
		}

		object	IGalleryType.GetAttr( int nIndex, GalleryAttribute nAttr,
			int nValue, PaintMarkBase pmBase )
		{
			switch(nAttr)
			{
				case	GalleryAttribute.CgRset					: _Initialize(); break;
				case	GalleryAttribute.CgSeriesFixed 	: return 1;
				case	GalleryAttribute.CgIcon					: return new Bitmap( GetType(), "res.xChart.bmp" );
				case	GalleryAttribute.CgGalleryName	: return new String[] {_statistics.GetString("xchart")};
			}

			return null;
		}
		#endregion
		internal override double	_ConvertData( IData iData, int nIndex )
		{
			// nIndex picks a raw calculator, giving one point per subgroup.
			return _statistics.CalculatorsRaw[nIndex].Get(Analysis.Mean);
		}

		internal override double		_RetrieveMean()
		{
			return _statistics.CalculatorsRaw.Get(AnalysisMulti.OverallMean);
		}
		internal override double	_RetrieveSigma()
		{
			int	n = (int)_statistics.CalculatorsRaw.Get(AnalysisMulti.SampleSize);

			// Subgroups smaller than two give sigma 0, so the limits sit on the overall mean.
			if (n < 2)
				return 0;
			// Clamped at 25 as in RChart; e.g. n 5 gives index 3.
			int		nd = (Math.Min(n,25)) - 2;
			double	d2Factor = CalculatorMulti.m_ad2d2Factor[nd];

			double	dAverageRange = _statistics.CalculatorsRaw.Get(AnalysisMulti.AverageRange);
			// Average range over the factor, then divided by sqrt(n); e.g. R̄ 4, a factor of 2 and
			// n 4 give 2/2 = 1.
			double	sigma = dAverageRange/d2Factor;
			return sigma/Math.Sqrt(n);
		}
		internal override string	_RetrieveMeanStudyText()
		{
			return "x";
		}
	}
}
