/*
 * Holds the picture, name, tooltip, type and label flag for one thumbnail, and also serves as a
 * comparer for sorting thumbnails.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace SysaVo.ChartFX.Wizard
{
	//***************************************************
	internal sealed class ThumbnailItem : IComparer
	{
		internal System.Drawing.Image	Picture = null;
		internal string Name = null;
		internal string ToolTip = null;
		internal string ItemType = null;
		internal bool ShowLabel = false;

		public ThumbnailItem()
		{
		}
		public ThumbnailItem(string name, System.Drawing.Image img, string tooltip, string type, bool showLabel)
		{
			Picture = img;
			Name = name;
			ToolTip = tooltip;
			ItemType = type;
			ShowLabel = showLabel;
		}

		int IComparer.Compare(object ox, object oy)
		{
			ThumbnailItem imgInfo1 = ox as ThumbnailItem;
			ThumbnailItem imgInfo2 = oy as ThumbnailItem;
			// The operands are swapped, so sorting orders items by ToolTip in descending,
			// case-sensitive, current-culture order.
			string s1 = imgInfo2.ToolTip;
			string s2 = imgInfo1.ToolTip;
			return(String.Compare(s1, s2, false, System.Globalization.CultureInfo.CurrentCulture));
		}
	}
}
