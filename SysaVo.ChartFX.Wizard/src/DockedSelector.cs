/*
 * Small 49x49 control for picking a docking side by clicking near an edge of a picture. The
 * constructor loads an image strip from an embedded resource and cuts it into 49x49 frames.
 * UpdateState shows the frame indexed by the low four bits of the current Docked value. A mouse
 * press in the middle band of one edge stores that side and raises DockedChanged, while the Docked
 * and DockArea setters change the side and picture without raising the event. DockArea converts
 * between the two enums and falls back to Top for anything else.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SysaVo.ChartFX;

namespace SysaVo.ChartFX.Wizard
{
    [ToolboxItem(false)]
	public class DockedSelector : System.Windows.Forms.Control
	{
        private System.Windows.Forms.ImageList m_imageList;
        private Docked m_dockArea;
        private EventHandler eventDockedChanged;

        public DockedSelector()
		{
            this.SetStyle(ControlStyles.UserPaint |
                          ControlStyles.ResizeRedraw |
                          ControlStyles.SupportsTransparentBackColor |
                          ControlStyles.AllPaintingInWmPaint |
                          ControlStyles.DoubleBuffer,
                          true);

            this.BackColor = Color.Transparent;
            this.Size = new Size ( 49, 49 );

            m_imageList = new ImageList();
            m_imageList.ImageSize = new Size(49,49);
            // Magenta pixels in the strip are drawn transparent.
            m_imageList.TransparentColor = Color.Magenta;

            // Bitmap(Type, string) finds the embedded resource from the namespace of this
            // instance's runtime type plus this name.
            Bitmap bitmap = new Bitmap(base.GetType(), "Res.DockedPosition.png");
            // AddStrip splits the bitmap into as many 49-pixel-wide frames as fit, one picture per
            // state.
            m_imageList.Images.AddStrip(bitmap);

            this.MouseDown += new MouseEventHandler( m_OnMouseDown );
        }

        protected override void Dispose( bool disposing )
        {
            m_imageList.Dispose();
            base.Dispose (disposing);
        }

        public Docked Docked 
        {
            get 
            {
                return m_dockArea;
            }
            // Setting the side updates the picture but does not raise DockedChanged; only a mouse
            // click does.
            set 
            {
                m_dockArea = value;
                UpdateState();
            }
        }

        public DockArea DockArea
        {
            get
            {
                switch ( m_dockArea )
                {
                    case Docked.Top:
                        return DockArea.Top;
                    case Docked.Left:
                        return DockArea.Left;
                    case Docked.Bottom:
                        return DockArea.Bottom;
                    case Docked.Right:
                        return DockArea.Right;
                }

                return DockArea.Top;
            }

            set
            {
                // Any DockArea value other than the four sides leaves Top in place.
                m_dockArea = Docked.Top;
                switch ( value )
                {
                    case DockArea.Top:
                        m_dockArea = Docked.Top;
                        break;
                    case DockArea.Left:
                        m_dockArea = Docked.Left;
                        break;
                    case DockArea.Bottom:
                        m_dockArea = Docked.Bottom;
                        break;
                    case DockArea.Right:
                        m_dockArea = Docked.Right;
                        break;
                }
                UpdateState();
            }
        }
        
        private void UpdateState()
        {
            // Masks to the low four bits to pick the frame; for example, a value of 0x12 shows
            // frame 2.
            int value = (int)m_dockArea & 0xf;

            this.BackgroundImage = m_imageList.Images[value];
        }

        public event EventHandler DockedChanged
        {
            add { eventDockedChanged += value; }
            remove { eventDockedChanged -= value; }
        }

        protected virtual void OnDockedChanged( EventArgs e )
        {
            if ( eventDockedChanged != null )
            {
                eventDockedChanged( this, e );
            }
        }

        private void m_OnMouseDown( object sender, MouseEventArgs mea )
        {
            // Each axis of the 49-pixel square is split into bands: 16 or less is the near edge,
            // above 33 is the far edge, and the rest is the middle. A click counts only in the
            // middle band of one edge, so corners and the center change nothing; for example, (25,
            // 5) selects Top and (5, 5) is ignored.
            bool top = mea.Y <= 16;
            bool bottom = mea.Y > 33;
            bool left = mea.X <= 16;
            bool right = mea.X > 33;

            Docked oldDirection = m_dockArea;

            if ( top && !left && !right ) m_dockArea = Docked.Top;
            else if ( bottom && !left && !right ) m_dockArea = Docked.Bottom;
            else if ( left && !top && !bottom ) m_dockArea = Docked.Left;
            else if ( right && !top && !bottom ) m_dockArea = Docked.Right;

            // The event fires only on an actual change, so clicking the current side is silent.
            if ( m_dockArea != oldDirection )
            {
                UpdateState();
                OnDockedChanged( EventArgs.Empty );
            }
        }
    }
}
