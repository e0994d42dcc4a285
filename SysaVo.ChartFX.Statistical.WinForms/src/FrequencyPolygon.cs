/*
 * Defines the frequency polygon gallery, an interval chart with a normal curve that borrows the
 * host chart's Line gallery object. Attach runs the base attach first and then looks up that line
 * gallery, so the field stays unset until Attach has run. GetAttr reads _statistics to localize
 * the gallery name and answers four attributes, returning null for every other one.
 */
using System.Drawing;
using System.Windows.Forms;
using SysaVo.ChartFX.Base;
using Galleries = SysaVo.ChartFX.Galleries;

namespace SysaVo.ChartFX.Statistical.WinForms
{
	/// <summary>
	/// FrequencyPolygon IGallery implementation.
	/// </summary>
	public sealed class FrequencyPolygon : IntervalChartWithNormal, IGalleryType
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:FrequencyPolygon"/> class.
		/// </summary>
		public FrequencyPolygon() : base()
		{
			_gallery = Galleries.Gallery.FrequencyPolygon;
		}
		/// <summary>
		/// Attaches the specified statistics.
		/// </summary>
		/// <param name="statistics">The statistics.</param>
		protected internal override void	Attach( Statistics statistics )
		{
			base.Attach(statistics);
			// The host's Line gallery object is kept in _galleryLine; this is the only place this
			// class assigns it.
			_galleryLine = statistics._chartCore.GetGalleryObj(Gallery.Line);
		}
		#region IGalleryType Members
		GalleryProp IGalleryType.GetProperties( int nIndex )
		{
			return GalleryProp.ParentDataRequired |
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

		object IGalleryType.GetAttr( int nIndex, GalleryAttribute nAttr, int nValue, PaintMarkBase pmBase )
		{
			switch(nAttr)
			{
				// After Reset the switch breaks out, so a reset request returns null like any
				// unhandled attribute.
				case GalleryAttribute.CgRset			: Reset(); break;
				case GalleryAttribute.CgSeriesFixed : return 1;
				case GalleryAttribute.CgIcon				: return new Bitmap( GetType(), "res.FrequencyPolygon.bmp" );
				// The name is a one-element array localized through the statistics string table,
				// so _statistics must already be set.
				case GalleryAttribute.CgGalleryName	: return new string[] {_statistics.GetString("frequencypolygon")};
			}
			return null;
		}
		#endregion
	}
}
