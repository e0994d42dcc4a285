/*
 * Draws a sunken 3D border with a combo drop-down button inside it; ProcessControl does nothing.
 */
using System.Drawing;
using System.Windows.Forms;
namespace SysaVo.ChartFX.Wizard
{
	public class Themes
	{
		public Themes()
		{
		}
		static public void ProcessControl(Control control)
		{
		}
		static public void DrawCombobox(Control control, Graphics g, Rectangle r, bool enabled)
		{
			ControlPaint.DrawBorder3D(g,r,Border3DStyle.Sunken);
			// The button is 16 pixels wide, 18 in from the right edge.
			ControlPaint.DrawComboButton(g,r.Right-18,r.Top+2,16,r.Height-2,enabled ? ButtonState.Normal : ButtonState.Inactive);
		}
	}
}
