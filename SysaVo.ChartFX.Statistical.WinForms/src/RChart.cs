/*
 * Defines the range control chart, where each plotted point is the range of one raw calculator.
 * The centre line is the average range, and sigma comes from two factor tables indexed by sample
 * size. SpcChart fills one value per raw calculator through _ConvertData, then reads _RetrieveMean
 * and _RetrieveSigma to place the lines.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SysaVo.ChartFX.Base;
using Galleries = SysaVo.ChartFX.Galleries;

namespace SysaVo.ChartFX.Statistical.WinForms
{
	/// <summary>
	/// RChart IGallery implementation.
	/// </summary>
	public sealed class RChart : SpcChart, IGalleryType
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:RChart"/> class.
		/// </summary>
		public RChart() : base()
		{
			_gallery = Galleries.Gallery.RChart;
		}

		internal override void	Attach( Statistics statistics )
		{
			base.Attach(statistics);
			_galleryLine = statistics._chartCore.GetGalleryObj(Gallery.Line);
		}

		#region IGalleryType Members
		GalleryProp IGalleryType.GetProperties( int nIndex )
		{
			return	(GalleryProp)0x11444;
		}

		object IGalleryType.GetAttr( int nIndex, GalleryAttribute nAttr,
			int nValue, PaintMarkBase pmBase )
		{
			switch(nAttr)
			{
				case	GalleryAttribute.CgRset					: _Initialize(); break;
				case	GalleryAttribute.CgSeriesFixed 	: return 1;
				case	GalleryAttribute.CgIcon					: return new Bitmap( GetType(), "res.RChart.bmp" );
				case	GalleryAttribute.CgGalleryName	: return new String[] {_statistics.GetString("rchart")};
			}

			return null;
		}

		#endregion
		internal override double	_ConvertData( IData iData, int nIndex )
		{
			// nIndex selects a raw calculator, matching SpcChart, which opens one point per
			// calculator.
			return _statistics.CalculatorsRaw[nIndex].Get(Analysis.Range);
		}

		internal override double	_RetrieveMean()
		{
			return _statistics.CalculatorsRaw.Get(AnalysisMulti.AverageRange);
		}

		internal override double	_RetrieveSigma()
		{
			int		n = (int)_statistics.CalculatorsRaw.Get(AnalysisMulti.SampleSize);
			// Sample sizes below two give sigma 0, so the limits sit on the average range, with
			// LCL clamped at zero.
			if (n < 2)
				return 0;
			// Sizes above 25 share the last table entry; e.g. n 5 uses index 3 and n 40 uses index
			// 23.
			int		nd = (Math.Min(n,25)) - 2;
			double	nAverageRange = _statistics.CalculatorsRaw.Get(AnalysisMulti.AverageRange);

			// Average range times the ratio of the two factor tables at the same index.
			return CalculatorMulti.m_ad3d3Factor[nd] * nAverageRange/CalculatorMulti.m_ad2d2Factor[nd]; 
		}

		internal override string	_RetrieveMeanStudyText()
		{
			return "R";
		}
	}
}
