/*
 * Combo-box-like control that shows a color from the chart's palette and opens the chart's command
 * bar menu to pick another. InitInfo must be called first: it stores the chart, its command bar,
 * the command at a fixed position and the starting color as an ARGB value. Until then only the
 * background and combo frame are drawn. A pushing mouse press asks the command bar to show the
 * command's menu below the control. The command bar's callback stores the chosen palette index,
 * repaints and raises ColorChanged. SelectedColor maps that index to a color through the chart's
 * palette colors, and -1 means no selection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SysaVo.ChartFX;
using SysaVo.ChartFX.Base;
using SysaVo.ChartFX.Extensions;

namespace SysaVo.ChartFX.Wizard
{
	[ToolboxItem(false)]
	public class ColorPicker : System.Windows.Forms.Control
	{
        private SysaVo.ChartFX.Base.ICommandBar m_cmdBar;
        private SysaVo.ChartFX.Base.ICommand m_command;
		private Chart m_chart;
        /// <summary>
        /// Command position passed to both GetCommandFromPos and PushCommand; set in InitInfo.
        /// </summary>
        private int m_commandType;
        /// <summary>
        /// Toggled on each mouse press; the menu opens only on a press that sets it, and a menu
        /// choice clears it.
        /// </summary>
        private bool m_iPushed;
        /// <summary>
        /// Palette index of the chosen color, or -1 for none; passed to the painter and read by
        /// SelectedColor.
        /// </summary>
        private int m_selected;
        /// <summary>
        /// ARGB of the color given to InitInfo, handed to the painter on each draw; later
        /// selections do not change it.
        /// </summary>
        private int m_param;
		private System.ComponentModel.Container components = null;

		public ColorPicker()
		{
			InitializeComponent();
			m_iPushed = false;
            m_selected = -1;
		}

		public void InitInfo( Chart chart, Color clr )
		{
			m_chart = chart;
			m_cmdBar = chart.Commands;
            m_commandType = 22;
            m_command = m_cmdBar.GetCommandFromPos( m_commandType );
            m_param = clr.ToArgb();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

        /// <summary>
        /// With bEraseBk, fills the background (window color when enabled, control color when
        /// disabled) and draws the combo frame. It then shrinks the area and lets the command bar
        /// painter draw the command with the current selection and color; the highlight value
        /// depends on focus. For example, a 112x24 client area becomes 108x20, then loses 17 pixels
        /// of width for the drop-down button (91), then shrinks to 89x18 for the painter.
        /// </summary>
        private void Draw(System.Drawing.Graphics g, bool bEraseBk)
        {
            Rectangle r = this.ClientRectangle;
            
            HiliteFlags iHiliteType;

            if ( this.Focused ) 
            {
                iHiliteType = (HiliteFlags)1;
            }
            else
            {
                iHiliteType = (HiliteFlags)2;
            }

            CommandPaint cp = new CommandPaint();
            cp.brushBack = (Enabled)? SystemBrushes.Window: SystemBrushes.Control;

            if (bEraseBk)
            {
                g.FillRectangle(cp.brushBack, r);
                Themes.DrawCombobox(this, g, r, this.Enabled);
            }

            r.Inflate(-2, -2);

            Rectangle rDropDown = r;

            const int DX = 16;

            rDropDown.Width = rDropDown.Width - DX;
            rDropDown.Width = rDropDown.Width - 1;
            rDropDown.Inflate(-1, -1);

            if ( m_cmdBar != null )
            {
                m_cmdBar.Painter.Paint(m_cmdBar, g, ref rDropDown, (CommandPaintFlags)8728, 
                                                                   m_command, iHiliteType, ref cp, m_selected, m_param);
            }
        }

		protected override void OnPaint(PaintEventArgs e)
		{
            Draw(e.Graphics, true);
		}

        /// <summary>
        /// Menu callback: e.nID becomes the selected palette index and the pushed state is reset so
        /// the next press opens the menu again; the control repaints before listeners are notified.
        /// </summary>
        private void OnCommandEvent(object obj, CommandsEventArgs e)
        {
            m_selected = e.nID;
            m_iPushed = false;
            Refresh();
            OnColorChanged(EventArgs.Empty);
        }

		protected override void OnMouseDown(MouseEventArgs mea)
		{
            // A press made while already pushed only clears the flag and returns without opening a
            // menu.
            m_iPushed = !m_iPushed;
            if( !m_iPushed )
                return;

			// Focus may be refused when permissions are restricted; the menu still opens in that
			// case.
			try
			{
				Focus();
			}
			catch( System.Security.SecurityException )
			{
                // ignore when focus cannot be set
			}
            if( m_cmdBar != null)
            {
                // The menu is anchored at the control's bottom-left corner and reports the choice
                // through OnCommandEvent.
                m_cmdBar.PushCommand(this, m_commandType, m_command, new Point(0, this.ClientSize.Height), new CommandEventHandler(OnCommandEvent), 
                                      CommandMenuFlags.None);
            }
		}

        /// <summary>
        /// Redraws without erasing, on a graphics object created for the control and disposed
        /// afterwards, so focus changes and index updates show at once without a full repaint.
        /// </summary>
        private void UpdateState()
        {
            Graphics g = this.CreateGraphics();
            this.Draw( g, false );
            g.Dispose();
        }

		protected override void OnLostFocus(EventArgs e)
		{
            UpdateState();
		}

		protected override void OnGotFocus(EventArgs e)
		{
            UpdateState();
		}

        /// <summary>
        /// Setting the index repaints immediately but does not raise ColorChanged; only a menu
        /// choice does.
        /// </summary>
        public int SelectedIndex
        {
            get { return m_selected; }
            set
            {
                m_selected = value;
                UpdateState();
            }
        }

        public int Param
        {
            get
            {
                return m_param;
            }
        }

        [Browsable( false )]
        public Color SelectedColor
        {
            get 
            {
                // Returns Color.Empty when nothing is selected or InitInfo has not run.
                if ( m_selected == -1 || m_chart == null )
                {
                    return Color.Empty;
                }
                IContainerX chart = (IContainerX)m_chart;
                Color[] colors = chart.GetPaletteColors();
                return colors[m_selected]; 
            }

            // Selects the first palette slot whose color equals the value; an unmatched color or a
            // missing chart leaves the selection unchanged and raises no event.
            set
            {
                if ( m_chart == null )
                {
                    return;
                }

                IContainerX chart = (IContainerX)m_chart;
                Color[] colors = chart.GetPaletteColors();
                for ( int i = 0; i < colors.Length; ++i )
                {
                    if ( colors[i] == value )
                    {
                        SelectedIndex = i;
                        return;
                    }
                }
            }
        }

        private EventHandler m_eventColorChanged;
        public event EventHandler ColorChanged
        {
            add
            {
                m_eventColorChanged += value;
            }
            remove
            {
                m_eventColorChanged -= value;
            }
        }
  
        internal void OnColorChanged( EventArgs e )
        {
            if ( m_eventColorChanged != null )
            {
                m_eventColorChanged (this, e);
            }
        }

	}
}
