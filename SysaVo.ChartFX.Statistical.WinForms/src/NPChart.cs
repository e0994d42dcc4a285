/*
 * Defines the np control chart, where each plotted point is row 0 over row 1 of the raw data,
 * scaled by the mean of raw calculator 1. ProportionChart calls _ConvertData for every point and
 * then recalculates. After that, SpcChart reads _RetrieveMean and _RetrieveSigma, through Mean and
 * Sigma, to place the centre line and the LCL and UCL lines.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SysaVo.ChartFX.Base;
using Galleries = SysaVo.ChartFX.Galleries;

namespace SysaVo.ChartFX.Statistical.WinForms
{
	/// <summary>
	/// NPChart	IGallery implementation.
	/// </summary>
	public sealed class NPChart : ProportionChart, IGalleryType
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:NPChart"/> class.
		/// </summary>
		public  NPChart() : base()
		{
			_gallery = Galleries.Gallery.NPChart;
		}

		#region IGalleryType Members

		object IGalleryType.GetAttr( int nIndex, GalleryAttribute nAttr,
			int nValue, PaintMarkBase pmBase )
		{
			switch(nAttr)
			{
				case	GalleryAttribute.CgRset					: _Initialize(); break;
				case	GalleryAttribute.CgSeriesFixed 	: return 1;
				case	GalleryAttribute.CgIcon					: return new Bitmap( GetType(), "res.npChart.bmp" );
				case	GalleryAttribute.CgGalleryName	: return new String[] {_statistics.GetString("npchart")};
			}

			return null;
		}

		#endregion
		internal override double	_ConvertData( IData iData, int nIndex )
		{
			// Row 0 is divided by row 1 and multiplied by the raw calculator 1 mean; e.g. 3 over
			// 50 with a mean of 100 gives 6.
			double	dVal1 = iData.Values[0, nIndex],
							dVal2 = iData.Values[1, nIndex];

			// A value of 1e108 in either row is passed through unchanged instead of entering the
			// division.
			if (dVal1 == 1e108 || dVal2 == 1e108)
				return 1e108;
			double	dN = _statistics.CalculatorsRaw[1].Get(Analysis.Mean);
			return (dVal1/dVal2)*dN;
		}

		internal override double		_RetrieveMean()
		{
			return _statistics.Calculators[0].Get(Analysis.Mean);
		}

		internal override double	_RetrieveSigma()
		{
			Calculator	calcX = _statistics.CalculatorsRaw[1];
			double			dMean_X = calcX.Get(Analysis.Mean);

			// A mean below 1 gives sigma 0, so LCL, mean and UCL all coincide.
			if (dMean_X < 1.0)
				return 0;

			Calculator	calcNP = _statistics.Calculators[0];
			double			dMean_NP = calcNP.Get(Analysis.Mean);
			// sqrt(np·(1 − np/n)); e.g. np 6 and n 100 give sqrt(6·0.94) ≈ 2.37.
			double			npOverN = dMean_NP / dMean_X;
			return Math.Sqrt(dMean_NP * (1 - npOverN));
		}

		internal override string	_RetrieveMeanStudyText()
		{
			return "np";
		}
	}
}
