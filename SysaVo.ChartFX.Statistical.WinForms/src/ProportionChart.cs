/*
 * Shared base for the p and np charts, which turn a two-row raw data set into one plotted series
 * of per-point proportions. Its _ConvertData override sizes the output by the raw point count,
 * whereas SpcChart sizes it by the number of raw calculators. CanActivate allows it only when
 * exactly two raw calculators exist. The derived charts supply the per-point conversion, the mean
 * and the sigma.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SysaVo.ChartFX.Base;
using Galleries = SysaVo.ChartFX.Galleries;

namespace SysaVo.ChartFX.Statistical.WinForms
{
	/// <summary>
	/// ProportionChart IGallery implementation.
	/// </summary>
	public abstract class ProportionChart : SpcChart, IGalleryTypeEx, IGalleryType
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:ProportionChart"/> class.
		/// </summary>
		public ProportionChart() : base()
		{
		}

		internal override void	Attach( Statistics statistics )
		{
			base.Attach(statistics);
			// Stores the host's Line gallery so that SpcChart's Paint has something to delegate
			// to.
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
				case	GalleryAttribute.CgIcon					: return new Bitmap( GetType(), "res.pChart.bmp" );
				case	GalleryAttribute.CgGalleryName	: return new String[] {_statistics.GetString("pchart")};
			}

			return null;
		}

		int	IGalleryType.GetNumSeries( int nIndex )
		{
			return 1;
		}
		#endregion

		#region IGalleryTypeEx Members
		bool IGalleryTypeEx.CanActivate(int nSeries, int nFlag)
		{
			// Exactly two raw calculators are required; both derived sigma methods read raw
			// calculator 1.
			return _statistics.CalculatorsRaw.Count == 2;
		}

		/// <summary>
		/// For internal use only.
		/// </summary>
		internal override void	_ConvertData( IChartData iChartData )
		{
			IData				dataRaw = iChartData.RawData;

			// With no raw values, nothing is rewritten and the limits are not recomputed.
			if (!dataRaw.Values.HasData)	// no data source
				return;

			IData				data = iChartData.Data;
			IData				dataRawValues = iChartData.RawData;
			IAxisBase		axis = iChartData.GetAxis(0);

			// The scale is reset first so the new values and limits define it again.
			if ((axis.Style & AxisStyles.AutomaticScaling) != 0){
				axis.ResetScale();
			}

			int					i;
			int					nPoints = dataRaw.Points;

			// One series of nPoints values, each produced by the per-point overload for raw column
			// i.
			data.OpenData(COD.ValuesAndLabels | COD.ValuesSingle, 1, nPoints);
			for (i=0;i<nPoints;i++){
				data.Values[0,i] =  _ConvertData(dataRawValues, i);
			}
			data.CloseData(COD.Values);

			// Must run before _Sigma_changed, whose Mean and Sigma defaults read the recalculated
			// calculators.
			_statistics.Calculate();

			_Sigma_changed(axis);
		}
		#endregion
	}
}
