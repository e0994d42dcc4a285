/*
 * Keeps a slider's state: its bounds, thumb rectangle, style flags and a position from 0 to a
 * maximum. Track turns mouse movement since the drag start into a new position, clamps it, and
 * reports whether the position changed.
 */
using System;
using System.Drawing;

namespace SysaVo.ChartFX
{
	internal sealed class Slider
	{
		public const int DefaultSize = 8;

		private Rectangle   c_bounds;
		private Rectangle   c_thumb;
		private int         c_thumbSize;
		private int         c_max;
		private int         c_position;
		private SliderStyle c_style;
		private bool        c_tracking;
		private int         c_startPosition;
		private Point       c_startPoint;

		internal bool HitTest(int x, int y)
		{
			return c_thumb.Contains(x, y);
		}

		internal bool Track(int x, int y)
		{
			bool bHorizontal = (c_style & SliderStyle.Horizontal) != 0;
			int length = bHorizontal ? c_bounds.Width : c_bounds.Height;
			int pos;

			if (bHorizontal)
			{
				// The pixel offset is scaled by max over the usable travel (length minus 3 minus
				// thumb size). For example, with width 100, thumb 8 and max 89, a 10-pixel drag
				// from 0 gives 10*89/89 = 10.
				pos = c_startPosition + (x - c_startPoint.X) * c_max / (length - 3 - c_thumbSize);
			}
			else
			{
				// Moving the mouse up raises the position unless Reversed flips the direction.
				int delta = c_startPoint.Y - y;
				if ((c_style & SliderStyle.Reversed) != 0)
					delta = -delta;

				pos = c_startPosition + delta * c_max / (length - 3 - c_thumbSize);
			}

			pos = Math.Min(pos, c_max);
			pos = Math.Max(pos, 0);

			// Returns true only when the clamped value differs from the old position.
			bool bChanged = pos != c_position;
			c_position = pos;
			return bChanged;
		}

		internal void EndTracking()
		{
			c_tracking = false;
		}

		internal bool IsTracking()
		{
			return c_tracking;
		}

		internal int Position
		{
			get { return c_position; }
		}

		internal Rectangle Bounds
		{
			get { return c_bounds; }
		}

		internal bool IsHorizontal
		{
			get { return (c_style & SliderStyle.Horizontal) != 0; }
		}

		internal enum SliderStyle
		{
			Horizontal = 1,
			Enabled = 2,
			Reversed = 4
		}
	}
}
