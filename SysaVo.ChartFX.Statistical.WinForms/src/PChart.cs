/*
 * Defines the p control chart, which plots each point as the fraction of row 0 over row 1 of the
 * raw data and shows the axis as percentages. The base chart calls _ConvertData for every point
 * and recalculates. It then reads _RetrieveMean and _RetrieveSigma, through Mean and Sigma, to
 * place the centre and control lines.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SysaVo.ChartFX.Base;
using Galleries = SysaVo.ChartFX.Galleries;

namespace SysaVo.ChartFX.Statistical.WinForms
{
	/// <summary>
	/// PChart IGallery implementation.
	/// </summary>
	public sealed class PChart : ProportionChart, IGalleryType
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:PChart"/> class.
		/// </summary>
		public PChart() : base()
		{
			_gallery = Galleries.Gallery.PChart;
		}

		#region IGalleryType Members
		object IGalleryType.GetAttr( int nIndex, GalleryAttribute nAttr,
			int nValue, PaintMarkBase pmBase )
		{
			switch(nAttr)
			{
				case	GalleryAttribute.CgRset					: _Initialize(); break;
				case	GalleryAttribute.CgSeriesFixed 	: return 1;
				case	GalleryAttribute.CgIcon					: return new Bitmap( GetType(), "res.pChart.bmp" );
				case	GalleryAttribute.CgGalleryName	: return new String[] {_statistics.GetString("pchart")};
			}

			return null;
		}
		#endregion
		internal override double	_ConvertData( IData iData, int nIndex )
		{
			double	dVal1 = iData.Values[0, nIndex],
							dVal2 = iData.Values[1, nIndex];

			if (dVal1 == 1e108 || dVal2 == 1e108)
				return 1e108;
			// E.g. 3 over 50 gives 0.06, shown as 6% once _Sigma_changed sets the percent format.
			return (dVal1)/(dVal2);
		}

		internal override double		_RetrieveMean()
		{
			return _statistics.Calculators[0].Get(Analysis.Mean);
		}

		internal override double		_RetrieveSigma()
		{
			Calculator	calcX = _statistics.CalculatorsRaw[1];
			double			dMean_X = calcX.Get(Analysis.Mean);

			// A mean sample size below 1 gives sigma 0, so both limits sit on the mean.
			if (dMean_X < 1.0)
				return 0;

			Calculator	calcP = _statistics.Calculators[0];
			double			dMean_P = calcP.Get(Analysis.Mean);
			// sqrt(p̄(1 − p̄)/n̄); e.g. p̄ 0.06 and n̄ 100 give sqrt(0.000564) ≈ 0.0237.
			return Math.Sqrt(dMean_P * (1 - dMean_P)/dMean_X);;
		}

		internal override string	_RetrieveMeanStudyText()
		{
			return "p";
		}

		internal override void	_Sigma_changed(IAxisBase axis)
		{
			// The percent format is set before the base positions the lines. Deactivation restores
			// the format SpcChart saved on activation.
			axis.GetValueFormat(false).Format = AxisFormat.Percent;
			base._Sigma_changed(axis);
		}
	}
}
