/*
 * Draws a vertical strip of wizard step tabs from two stacked bitmaps, one with every step in its
 * active look and one with every step inactive. For each step it takes a tabHeight-tall slice,
 * centred vertically in the control. The inactive image supplies the steps above and below the
 * current one, and the active image supplies only the current step. Mouse input is mapped back to
 * a step index by the same centring arithmetic, so a click changes the page and raises TabChanged.
 */
using System;
using System.Drawing;

namespace SysaVo.ChartFX.Wizard
{
  [System.ComponentModel.ToolboxItem (false)]
  public class ImageTabControl : System.Windows.Forms.Control
  {

    Bitmap imageSelected;
    Bitmap imageNonSelected;
    int steps;
    /// <summary>
    /// Height in pixels of one step slice in both bitmaps; painting and hit testing both divide by
    /// it.
    /// </summary>
    int tabHeight = 59;
    int activePage;
    EventHandler TabChangedEvent;

    public ImageTabControl ()
    {
      SetStyle (
        System.Windows.Forms.ControlStyles.AllPaintingInWmPaint |
        System.Windows.Forms.ControlStyles.DoubleBuffer |
        System.Windows.Forms.ControlStyles.UserPaint |
        System.Windows.Forms.ControlStyles.ResizeRedraw |
        System.Windows.Forms.ControlStyles.SupportsTransparentBackColor,
        true
        );
      BackColor = Color.Transparent;
      Size = new Size (49, 49);
      imageSelected = new Bitmap (GetType(), "Res.stepsactive.png");
      imageNonSelected = new Bitmap (GetType(), "Res.stepsinactive.png");
      steps = 4;
    }

    public int TabHeight
    {
      get
      {
        return tabHeight;
      }
    }

    protected override void Dispose (bool disposing)
    {
      imageSelected.Dispose ();
      imageNonSelected.Dispose ();
      base.Dispose (disposing);
    }

    public int Steps
    {
      get
      {
        return steps;
      }
      set
      {
        steps = value;
        Invalidate ();
      }
    }

    public int ActivePage
    {
      get
      {
        return activePage;
      }
      set
      {
        // Only values below steps are stored; anything else is ignored. Setting the page here does
        // not raise TabChanged.
        if (value < steps)
        {
          activePage = value;
          Invalidate ();
        }
      }
    }

    public event EventHandler TabChanged
    {
      add
      {
        TabChangedEvent += value;
      }
      remove
      {
        TabChangedEvent -= value;
      }
    }

    protected virtual void OnTabChanged (EventArgs e)
    {
      if (TabChangedEvent != null)
        TabChangedEvent (this, e);
    }

    protected override void OnPaint (System.Windows.Forms.PaintEventArgs e)
    {
      base.OnPaint (e);
      // Centres the whole strip vertically. Example: Height 300, 4 steps, tabHeight 59 gives top =
      // (300 - 236) / 2 = 32.
      int top = (ClientRectangle.Height - steps * tabHeight) / 2;
      Rectangle r = new Rectangle (0, 0, imageNonSelected.Width, tabHeight);
      Graphics g = e.Graphics;      
      // Copies the inactive slices above the active step as one block, from source row 0 down to
      // activePage * tabHeight.
      if (activePage > 0)
      {
        r.Height = activePage * tabHeight;
        g.DrawImage (imageNonSelected, 0, top, r, GraphicsUnit.Pixel);
      }
      // Copies the inactive slices below the active step, starting at the source row just after
      // it.
      if (activePage < steps - 1)
      {
        r.Y = (activePage + 1) * tabHeight;
        r.Height = (steps - activePage - 1) * tabHeight;
        g.DrawImage (imageNonSelected, 0, top + (activePage + 1) * tabHeight, r, GraphicsUnit.Pixel);
      }
      r.Height = tabHeight;
      r.Y = activePage * tabHeight;
      g.DrawImage (
        imageSelected,
        0,
        r.Y + top,
        r,
        GraphicsUnit.Pixel);
    }

    protected override void OnMouseMove (System.Windows.Forms.MouseEventArgs e)
    {
      int index = PageIndexFromPoint (e.X, e.Y);
      Cursor = (index != -1 && index != activePage) ? 
        System.Windows.Forms.Cursors.Hand : 
        System.Windows.Forms.Cursors.Arrow;
    }

    protected override void OnMouseDown (System.Windows.Forms.MouseEventArgs e)
    {
      base.OnMouseDown (e);
      int index = PageIndexFromPoint (e.X, e.Y);
      if (index != -1 && index != activePage)
      {
        // The page is set before the event is raised, so TabChanged handlers already see the new
        // ActivePage.
        activePage = index;
        OnTabChanged (EventArgs.Empty);
        Invalidate ();
      }
    }

    int PageIndexFromPoint (int x, int y)
    {
      // Uses the same centring as OnPaint so clicks line up with the drawn slices. Only y is
      // tested. Example with top 32: y 150 gives (150 - 32) / 59 = 2; y 20 and y 270 (index 4)
      // both give -1.
      int top = (ClientRectangle.Height - steps * tabHeight) / 2;
      if (y < top)
        return -1;

      int index = (y-top)/tabHeight;
      if (index >= steps)
        return -1;

      return index;
    }
  }
}
