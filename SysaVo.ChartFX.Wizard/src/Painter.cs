/*
 * Declares caption alignment values, the painter contract with paint, resize and new-page
 * callbacks plus colours, page location and font, and the wizard behaviour flags.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows;
using System.Windows.Forms;

using SysaVo.ChartFX;

namespace SysaVo.ChartFX.Wizard {
  public enum TextAlignment {
    Near=StringAlignment.Near,
    Center=StringAlignment.Center,
    Far=StringAlignment.Far,
    /// <summary>
    /// Default comes after Far and matches no StringAlignment, so WizardPanel checks for it before
    /// casting.
    /// </summary>
    Default
  }

  public interface IWizardPainter : IDisposable
  {
    void Paint(PaintEventArgs e,Rectangle r,string title);
    void Resize(Wizard wizard,Control page);
    void NewPage(Form form,IWizardPage wizardPage);

    Color ForeColor { get; }
    Color BackColor { get; }
    Color PageColor { get; }
    Point PageLocation { get; }
    Font Font { get; }
  }

  [Flags]
  public enum WizardFlags {
    DestroyInactive=1,
    Themed=2
  }
}
