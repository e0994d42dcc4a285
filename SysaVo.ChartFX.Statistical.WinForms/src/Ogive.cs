/*
 * Defines the ogive gallery, an interval chart that the constructor switches to cumulative mode
 * and that is drawn through the host's Line gallery. Paint needs Attach to have run first, because
 * Attach resolves the line gallery that Paint delegates to. Persistence writes only the common
 * interval-chart settings. Its properties match the frequency polygon's, except that parent data
 * is optional.
 */
using System.Drawing;
using System.Windows.Forms;
using SysaVo.ChartFX.Base;
using Galleries = SysaVo.ChartFX.Galleries;

namespace SysaVo.ChartFX.Statistical.WinForms
{
	/// <summary>
	/// Ogive IGallery implementation.
	/// </summary>
	public sealed class Ogive : IntervalChart, IGalleryType, IPersistable
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:Ogive"/> class.
		/// </summary>
		public Ogive() : base()
		{
			_gallery = Galleries.Gallery.Ogive;
			// Cumulative mode is fixed for this gallery; nothing in this class turns it off.
			_bCumulative = true;
		}

		void	IPersistable.Serialize( bool bGet, IPersistBase pb )
		{
			_SerializeCommon(bGet, pb);
		}

		/// <summary>
		/// For internal use only.
		/// </summary>
		protected internal override void Attach( Statistics statistics )
		{
			base.Attach(statistics);
			_galleryLine = statistics._chartCore.GetGalleryObj(Gallery.Line);
		}

		void	IGalleryType.Paint( int nDrawPass, PaintMarkBase paintInfo,
			out int nLines, out int nPoints )
		{
			// Drawing is delegated with draw pass 2, whatever pass this call received.
			_galleryLine.Paint(2, paintInfo, out nLines, out nPoints);

			// The counts the line gallery returns are discarded and replaced with 0 lines and 1
			// point.
			nLines = 0;
			nPoints = 1;
		}

		#region IGalleryType Members
		GalleryProp IGalleryType.GetProperties( int nIndex )
		{
			// ParentDataOptional in place of ParentDataRequired is the only difference from
			// FrequencyPolygon's flags.
			return GalleryProp.ParentDataOptional |
						 GalleryProp.NumSeriesBag |
						 GalleryProp.NumSeriesFixed |
						 GalleryProp.ShowMarkers |
						 GalleryProp.HasPointLabels |
						 GalleryProp.SeriesNonUniform |
						 GalleryProp.AllowUniformity |
						 GalleryProp.SolidLines |
						 GalleryProp.NumSeriesBagPie2D |
						 GalleryProp.HasLSML |
						 GalleryProp.HasLSM |
						 GalleryProp.HasLegendMarkersML;
		}

		object IGalleryType.GetAttr( int nIndex, GalleryAttribute nAttr,
			int nValue, PaintMarkBase pmBase )
		{
			switch(nAttr)
			{
				case GalleryAttribute.CgRset			: Reset(); break;
				case GalleryAttribute.CgSeriesFixed : return 1;
				case GalleryAttribute.CgIcon				: return new Bitmap( GetType(), "res.Ogive.bmp" );
				case GalleryAttribute.CgGalleryName	: return new string[] {_statistics.GetString("ogive")};
			}
			return null;
		}
		#endregion
	}
}
