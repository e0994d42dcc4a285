/*
 * Defines the regression gallery, which draws points through the host's Scatter gallery and then a
 * straight line across the plot computed by the series' calculator. Painting and naming need
 * Attach to have run first, because it supplies both _statistics and the scatter drawer. Reset,
 * persistence, data conversion and scaling do nothing here. Activation only records this as the
 * current gallery.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SysaVo.ChartFX;
using SysaVo.ChartFX.Base;
using Galleries = SysaVo.ChartFX.Galleries;

namespace SysaVo.ChartFX.Statistical.WinForms
{
	/// <summary>
	/// Regression IGallery implementation.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public sealed class Regression : IGalleryTypeEx, IGalleryType, IPersistable
	{
		internal Statistics	_statistics = null;
		/// <summary>
		/// The host's Scatter gallery object that draws the points; it is set only in Attach.
		/// </summary>
		private IGalleryType		_galleryLine;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:Regression"/> class.
		/// </summary>
		public Regression( ) : base()
		{
			_Initialize();
		}

		private void	_Initialize( )
		{
		}

		internal void	Attach( Statistics statistics )
		{
			_statistics = statistics;
			_galleryLine = statistics._chartCore.GetGalleryObj(Gallery.Scatter);
		}

		void	IPersistable.Serialize( bool bGet, IPersistBase pb )
		{
		}

		#region IGalleryType Members
		void	IGalleryType.Reset()
		{
		}

		int	IGalleryType.GetNumSeries( int nIndex )
		{
			return 1;
		}

		GalleryProp IGalleryType.GetProperties( int nIndex )
		{
			// Raw flag value cast to GalleryProp; its bits are not named here.
			return (GalleryProp)0x3662;
		}

		object IGalleryType.GetAttr( int nIndex, GalleryAttribute nAttr,
			int nValue, PaintMarkBase pmBase )
		{
			GalleryAttrFlag	gaf;
			HitType					htHit;

			switch(nAttr)
			{
				case GalleryAttribute.CgRset			: _Initialize(); break;
				case GalleryAttribute.CgSeriesFixed : return 1;
				case GalleryAttribute.CgIcon				: return new Bitmap( GetType(), "res.Regression.bmp" );
				case GalleryAttribute.CgToolTipFormat	:
					gaf = (GalleryAttrFlag)nValue;
					// The hit type is the masked part of the flag word. Only data-point hits get a
					// tooltip format; other hits break out to null.
					htHit = (HitType)(gaf & GalleryAttrFlag.GAF_MASKSHT);
					if ( htHit == HitType.TY_DATAPOINT)
						return "%s\n%v";
					break;
				case GalleryAttribute.CgGalleryName	: return new string[] {_statistics.GetString("regression")};
			}
			return null;
		}

		void	IGalleryType.Paint( int nDrawPass, PaintMarkBase paintInfo,
			out int nLines, out int nPoints )
		{
			int	x0, x, y0, y;
			double dX, dY;

			// Points are drawn first, with pass 4, so the regression line lands on top of them.
			_galleryLine.Paint(4, paintInfo,
				out nLines, out nPoints);

			if (!paintInfo.m_bDetecting)
			{
				// The line is drawn once per series, on the call for its last value, and never
				// during hit detection.
				if (!paintInfo.m_bDetecting && paintInfo.m_nCurVal == paintInfo.m_nLastVal)
				{
					int numCalc = _statistics.GetCalculatorIndex(paintInfo.m_nCurSer);
					// A negative index means no calculator is tied to this series, so no line is
					// drawn.
					if (numCalc >= 0)
					{
						Calculator calculator = _statistics.Calculators[numCalc];

						// The line is clipped to the plot region so its ends cannot spill past the
						// axes, and the clip is cleared after drawing.
						paintInfo.m_gx.Clip = paintInfo.m_regionClip;

						// With X data the line spans the axis minimum to maximum; otherwise it
						// spans 0.5 to marks + 0.5, e.g. 0.5 to 10.5 for 10 marks.
						dX = (paintInfo.m_scaleInfo.m_bUseXData ? paintInfo.m_axisX.Min : 0.5);
						dY = calculator.CalculateRegression(dX);
						x0 = paintInfo.m_axisX.ValueToPixel(dX);
						y0 = (int)paintInfo.m_axis.ValueToPixel(dY);

						dX = (paintInfo.m_scaleInfo.m_bUseXData ? paintInfo.m_axisX.Max : paintInfo.m_scaleInfo.m_nNumMark+0.5);
						dY = calculator.CalculateRegression(dX);
						x = paintInfo.m_axisX.ValueToPixel(dX);
						y = (int)paintInfo.m_axis.ValueToPixel(dY);

						paintInfo.m_gx.DrawLine(paintInfo.m_penBorder, x0,y0, x,y);

						paintInfo.m_gx.Clip = null;
					}
				}
			}
		}
		#endregion

		#region IGalleryTypeEx Members
		void IGalleryTypeEx.Activate(int nSeries, bool bActivate, int nFlag, IChartData iChartData)
		{
			if (bActivate)
				_statistics.Gallery.c_current = Galleries.Gallery.Regression;
		}
		bool IGalleryTypeEx.CanActivate(int nSeries, int nFlag)
		{
			// Always activatable, unlike SpcChart, which requires nFlag −1.
			return true;
		}

		bool IGalleryTypeEx.ConvertData( int nDataFlag, COD cod )
		{
			return false;
		}

		bool IGalleryTypeEx.ScaleResize( int nFlag, IGraphicsEx iGraphicsEx, ref Rectangle rectScaled, bool bScaleDown )
		{
			return false;
		}
		#endregion
	}
}
