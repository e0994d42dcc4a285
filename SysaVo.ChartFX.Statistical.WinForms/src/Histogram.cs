/*
 * Defines the histogram gallery, an interval chart with a normal curve. It differs from the
 * frequency polygon in four ways: it borrows the host's Bar gallery, it has its own icon and name,
 * and it reports its properties as a raw flag value instead of named flags.
 */
using System.Drawing;
using System.Windows.Forms;
using SysaVo.ChartFX.Base;
using Galleries = SysaVo.ChartFX.Galleries;

namespace SysaVo.ChartFX.Statistical.WinForms
{
	/// <summary>
	/// Histogram IGallery implementation.
	/// </summary>
	public sealed class Histogram : IntervalChartWithNormal, IGalleryType
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:Histogram"/> class.
		/// </summary>
		public Histogram() : base()
		{
			_gallery = Galleries.Gallery.Histogram;
		}
		/// <summary>
		/// Attaches the specified statistics.
		/// </summary>
		/// <param name="statistics">The statistics.</param>
		protected internal override void	Attach( Statistics statistics )
		{
			base.Attach(statistics);
			// Bar rather than Line: the host's bar gallery object is what this class keeps in
			// _galleryLine, despite the field name.
			_galleryLine = statistics._chartCore.GetGalleryObj(Gallery.Bar);
		}
		#region IGalleryType Members
		GalleryProp IGalleryType.GetProperties( int nIndex )
		{
			// Raw flag combination cast straight to GalleryProp; its bits are not named here.
			return (GalleryProp)0x4011808;
		}

		object IGalleryType.GetAttr( int nIndex, GalleryAttribute nAttr, int nValue, PaintMarkBase pmBase )
		{
			switch(nAttr)
			{
				// After Reset the switch breaks out and null is returned.
				case GalleryAttribute.CgRset			: Reset(); break;
				case GalleryAttribute.CgSeriesFixed : return 1;
				case GalleryAttribute.CgIcon				: return new Bitmap( GetType(), "res.Histogram.bmp" );
				case GalleryAttribute.CgGalleryName	: return new string[] {_statistics.GetString("histogram")};
			}
			return null;
		}
		#endregion
	}
}
