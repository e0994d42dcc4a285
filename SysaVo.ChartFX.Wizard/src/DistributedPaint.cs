using System.Drawing;
using System.Windows.Forms;

namespace SysaVo.ChartFX.Wizard
{
    public sealed class DistributedPaint 
	{
		Image			m_bmpPaint;
		Rectangle		m_rectRegion;
		Control			m_parComp;
		Control			m_hookComp;
		PaintEventHandler m_eventPaint;

		Size			m_parentOld;

		AnchorStyles	m_parAnchors;

		public DistributedPaint(Image img, Rectangle r, Control control)
		{
			m_bmpPaint = img;
			m_rectRegion = r;
			// The overlay is anchored top-right, so a parent resize shifts the region and does not
			// stretch it.
			m_parAnchors = AnchorStyles.Top|AnchorStyles.Right;
			m_parComp = control;
			m_parentOld = control.Size;
			// This subscribes to the parent's Resize for the lifetime of the object.
			m_parComp.Resize += new System.EventHandler (OnParentResize);
		}


		public Image Image
		{
			get { return m_bmpPaint; }
			set 
			{ 
				m_bmpPaint = value;
				Invalidate ();
			}
		}
		
		public void Invalidate()
		{
			// invalidate parent to paint a background
			Invalidate (m_parComp, false);
			// invalidate children controls to paint icon
			Invalidate(m_hookComp, true);
		}
	
		// called for every particular control
		public void Invalidate(Control control, bool recursive)
		{
			// parent is a source of the background to be paint in client space
			// child is a destination to update

			// child clip rectangle is our destination rectangle
			Rectangle childRect = control.RectangleToScreen(control.ClientRectangle);
			// source rectange (m_parBitmap) in parent's control
			Rectangle screenRect = m_parComp.RectangleToScreen(m_rectRegion);
			
			// invalidate region is intersection, the parent has an image to paint
			Rectangle inv = screenRect;
			inv.Intersect(childRect);
			// The emptiness test is on the child rectangle, not on the intersection. A child
			// outside the region still invalidates an empty area.
			if (!childRect.IsEmpty)
			{
				// rectangle to update
				Rectangle  client = control.RectangleToClient(inv);

				control.Invalidate(client, false);
				if (recursive)
				{
					foreach (Control childControl in control.Controls)
					{
						// Only WizardPanel children are followed, the same ones HookPaint attaches
						// to.
						if (childControl is WizardPanel)
							Invalidate(childControl, recursive);
					}
					
				}
			}
			
		}

		// each painting occures in an appropriate component aligned to the top-right corner
		public void Paint(Graphics g, Control control)
		{
			Rectangle childRect = control.RectangleToScreen(control.ClientRectangle);

			Rectangle screenRect = m_parComp.RectangleToScreen(m_rectRegion);

			Rectangle inv = screenRect;
			inv.Intersect (childRect);
			if (!childRect.IsEmpty)
			{
				// rectangle to update
				Rectangle  client = control.RectangleToClient (inv);

				// The source offset is the position of the visible part within the region. The
				// image is drawn 1:1 in pixels, with no scaling.
				g.DrawImage (m_bmpPaint, client, inv.X-screenRect.X, inv.Y-screenRect.Y, client.Width, client.Height, GraphicsUnit.Pixel);
			}
		}

		public void HookPaint(Control control, bool hook)
		{
			m_hookComp = control;
			// When hook is false, the last handler created is detached, or a null one if none was
			// created before.
			if (hook)
				m_eventPaint = new PaintEventHandler (OnPostPaint);

			// pure .NET does not call control.Paint if
			// control is dynamically created
			foreach (Control child in control.Controls)
			{
				if (child is WizardPanel)
				{
					if (hook)
						child.Paint += m_eventPaint;
					else
						child.Paint -= m_eventPaint;
				}
			}
		}

		private void OnPostPaint(object sender, PaintEventArgs pe)
		{
			Paint (pe.Graphics, (Control)sender);
		}

		private void OnParentResize(object sender, System.EventArgs e)
		{
			Size size = m_parComp.Size;
			if ((m_parAnchors & AnchorStyles.Right) != 0)
			{
				// control size must be changed
				int iDelta = size.Width - m_parentOld.Width;
				if ((m_parAnchors & AnchorStyles.Left) != 0)
					m_rectRegion.Width += iDelta;
				else
					m_rectRegion.X += iDelta;
			}
			if ((m_parAnchors & AnchorStyles.Bottom) != 0)
			{
				// control size must be changed
				int iDelta = size.Height - m_parentOld.Height;
				if ((m_parAnchors & AnchorStyles.Top) != 0)
					m_rectRegion.Height += iDelta;
				else
					m_rectRegion.Y += iDelta;
			}
			// The new size is stored so the next resize applies only its own change.
			m_parentOld = size;
		}
	}
}
