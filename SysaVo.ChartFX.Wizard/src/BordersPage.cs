/*
 * Wizard page for choosing a chart border and its color, with a live preview in a work panel. Load
 * fills the list with a fixed "Default" entry at index 0, then one entry per Border element in the
 * page's Types configuration. It preselects the entry that matches the chart's current image
 * border and records which entries disable the color picker. OnBorderNameChanged is subscribed
 * only after the list is filled, so the initial selection does not replace the chart's border.
 * Picking a border or a color writes to the chart and invalidates the work panel, whose Paint
 * handler asks the wizard to redraw the chart. The Chart setter must run before Load, since Load
 * reads the chart.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using SysaVo.ChartFX;
using SysaVo.ChartFX.Borders;

namespace SysaVo.ChartFX.Wizard
{
    [ToolboxItem(false)]
    public class BordersPage : System.Windows.Forms.UserControl, IWizardPage
    {
        private WizardPanel m_panelBorders;
        private ListBox m_listBorders;
        private WizardPanel m_panelLeft;
        private WizardPanel m_panelWork;
        private WizardPanel m_panelActionArea;
        private WizardPanel m_panelControls;
        private Chart m_chart;
        private Wizard m_wizard;
        private ColorPicker m_colorPicker;
        /// <summary>
        /// Last color picked in the picker, or Color.Empty until the user picks one; it is
        /// reapplied to each new border object so that changing the border keeps the chosen color.
        /// </summary>
        private Color m_clr = Color.Empty;
        private WizardPanel wizardPanel3;
        /// <summary>
        /// Per-list-index flag set by a NOCOLOR attribute. Index 0 (Default) is never set. The
        /// array has one slot more than the child nodes of Types, so every Border entry index fits
        /// even when non-Border nodes are skipped.
        /// </summary>
        private bool[] m_noColor;
		private System.ComponentModel.Container components = null;

        public BordersPage()
        {
            InitializeComponent();
        }

        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if ( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Component Designer generated code
        private void InitializeComponent()
        {
            this.m_panelBorders = new WizardPanel();
            this.m_listBorders = new System.Windows.Forms.ListBox();
            this.m_panelLeft = new WizardPanel();
            this.m_panelWork = new WizardPanel();
            this.m_panelActionArea = new WizardPanel();
            this.wizardPanel3 = new WizardPanel();
            this.m_colorPicker = new ColorPicker();
            this.m_panelControls = new WizardPanel();
            this.m_panelBorders.SuspendLayout();
            this.m_panelLeft.SuspendLayout();
            this.m_panelActionArea.SuspendLayout();
            this.wizardPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizardPanel4
            // 
            this.m_panelBorders.BackColor = System.Drawing.Color.Transparent;
            this.m_panelBorders.BorderType = BorderTypes.Right | BorderTypes.Bottom | BorderTypes.Auto;
            this.m_panelBorders.Controls.AddRange( new System.Windows.Forms.Control[] {
                                                                                          this.m_listBorders} );
            this.m_panelBorders.Location = new System.Drawing.Point( 8, 8 );
            this.m_panelBorders.Name = "wizardPanel4";
            this.m_panelBorders.Size = new System.Drawing.Size( 128, 232 );
            this.m_panelBorders.Style = PanelStyle.Action;
            this.m_panelBorders.TabIndex = 0;
            this.m_panelBorders.Text = "Border Styles";
            // 
            // m_listBorders
            // 
            this.m_listBorders.Anchor = ( (AnchorStyles)( ( AnchorStyles.Top | AnchorStyles.Bottom )
                | AnchorStyles.Left ) );
            this.m_listBorders.BackColor = Color.FromArgb( ((int) (((byte) (240)))), ((int) (((byte) (240)))), ((int) (((byte) (243))))
                );
            this.m_listBorders.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_listBorders.Font = new Font( "Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ( (Byte)( 0 ) ) );
            this.m_listBorders.IntegralHeight = false;
            this.m_listBorders.ItemHeight = 16;
            this.m_listBorders.Location = new System.Drawing.Point( 1, 23 );
            this.m_listBorders.Name = "m_listBorders";
            this.m_listBorders.Size = new System.Drawing.Size( 126, 208 );
            this.m_listBorders.TabIndex = 0;
            // 
            // wizardPanel1
            // 
            this.m_panelLeft.BackColor = System.Drawing.Color.Transparent;
            this.m_panelLeft.BorderType = BorderTypes.Right | BorderTypes.Bottom | BorderTypes.Auto;
            this.m_panelLeft.Controls.AddRange( new System.Windows.Forms.Control[] {
                                                                                       this.m_panelWork,
                                                                                       this.m_panelActionArea,
                                                                                       this.m_panelControls} );
            this.m_panelLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelLeft.ForeColor = System.Drawing.Color.Black;
            this.m_panelLeft.Name = "wizardPanel1";
            this.m_panelLeft.Size = new System.Drawing.Size( 488, 328 );
            this.m_panelLeft.Style = PanelStyle.WorkArea;
            this.m_panelLeft.TabIndex = 2;
            this.m_panelLeft.Text = null;
            // 
            // m_panelWork
            // 
            this.m_panelWork.Anchor = ( (AnchorStyles)( ( ( AnchorStyles.Top | AnchorStyles.Bottom )
                | AnchorStyles.Left )
                | AnchorStyles.Right ) );
            this.m_panelWork.BackColor = System.Drawing.Color.Transparent;
            this.m_panelWork.ColorStyle = ColorStyle.Light50;
            this.m_panelWork.Location = new System.Drawing.Point( 151, 31 );
            this.m_panelWork.Name = "m_panelWork";
            this.m_panelWork.Size = new System.Drawing.Size( 329, 289 );
            this.m_panelWork.Style = PanelStyle.WorkArea;
            this.m_panelWork.TabIndex = 3;
            this.m_panelWork.Text = null;
            this.m_panelWork.Paint += new PaintEventHandler( this.m_panelWork_Paint );
            // 
            // wizardPanel2
            // 
            this.m_panelActionArea.Anchor = ( (AnchorStyles)( ( AnchorStyles.Top | AnchorStyles.Bottom )
                | AnchorStyles.Left ) );
            this.m_panelActionArea.BackColor = System.Drawing.Color.Transparent;
            this.m_panelActionArea.BorderType = BorderTypes.Right | BorderTypes.Bottom | BorderTypes.Auto;
            this.m_panelActionArea.Controls.AddRange( new System.Windows.Forms.Control[] {
                                                                                             this.m_panelBorders,
                                                                                             this.wizardPanel3} );
            this.m_panelActionArea.Location = new System.Drawing.Point( 8, 8 );
            this.m_panelActionArea.Name = "wizardPanel2";
            this.m_panelActionArea.Size = new System.Drawing.Size( 144, 312 );
            this.m_panelActionArea.Style = PanelStyle.ActionArea;
            this.m_panelActionArea.TabIndex = 1;
            this.m_panelActionArea.Text = null;
            // 
            // wizardPanel3
            // 
            this.wizardPanel3.BackColor = System.Drawing.Color.Transparent;
            this.wizardPanel3.BorderType = BorderTypes.Right | BorderTypes.Bottom | BorderTypes.Auto;
            this.wizardPanel3.ColorStyle = ColorStyle.Light75;
            this.wizardPanel3.Controls.AddRange( new System.Windows.Forms.Control[] {
                                                                                        this.m_colorPicker} );
            this.wizardPanel3.Location = new System.Drawing.Point( 8, 243 );
            this.wizardPanel3.Name = "wizardPanel3";
            this.wizardPanel3.Size = new System.Drawing.Size( 128, 66 );
            this.wizardPanel3.Style = PanelStyle.Action;
            this.wizardPanel3.TabIndex = 1;
            this.wizardPanel3.Text = "Color";
            // 
            // m_colorPicker
            // 
            this.m_colorPicker.Location = new System.Drawing.Point( 8, 32 );
            this.m_colorPicker.Name = "m_colorPicker";
            this.m_colorPicker.SelectedIndex = -1;
            this.m_colorPicker.Size = new System.Drawing.Size( 112, 24 );
            this.m_colorPicker.TabIndex = 0;
            this.m_colorPicker.Text = "label1";
            this.m_colorPicker.ColorChanged += new EventHandler( this.OnColorChanged );
            // 
            // m_panelControls
            // 
            this.m_panelControls.Anchor = ( (AnchorStyles)( ( ( AnchorStyles.Top | AnchorStyles.Bottom )
                | AnchorStyles.Left )
                | AnchorStyles.Right ) );
            this.m_panelControls.BackColor = System.Drawing.Color.Transparent;
            this.m_panelControls.Location = new System.Drawing.Point( 151, 8 );
            this.m_panelControls.Name = "m_panelControls";
            this.m_panelControls.Size = new System.Drawing.Size( 329, 24 );
            this.m_panelControls.Style = PanelStyle.MainControls;
            this.m_panelControls.TabIndex = 2;
            this.m_panelControls.Text = null;
            // 
            // BordersPage
            // 
            this.Controls.AddRange( new System.Windows.Forms.Control[] {
                                                                           this.m_panelLeft} );
            this.Name = "BordersPage";
            this.Size = new System.Drawing.Size( 488, 328 );
            this.m_panelBorders.ResumeLayout( false );
            this.m_panelLeft.ResumeLayout( false );
            this.m_panelActionArea.ResumeLayout( false );
            this.wizardPanel3.ResumeLayout( false );
            this.ResumeLayout( false );

        }
		#endregion

		#region IWizardPage Members
        /// <summary>
        /// For example, two Border elements with TYPE="ZigZag" and TYPE="Dragon" NOCOLOR="true"
        /// become list entries 1 and 2 and set m_noColor[2]; if the chart currently has a Dragon
        /// image border, entry 2 is selected.
        /// </summary>
        void IWizardPage.Load( Wizard w, PageInfo pageInfo )
        {
            m_wizard = w;
            m_colorPicker.InitInfo( m_chart, m_chart.BorderObject.Color );

            XmlElement elemPage = pageInfo.configElement;

            ListBox.ObjectCollection items = m_listBorders.Items;
            // Index 0 is the Default entry; OnBorderNameChanged handles index 0 on its own with a
            // DefaultBorder and never reads this entry's BorderType.
            items.Add( new BorderItem( (ImageBorderType)(-1), "Default" ) );

            // Holds the enum name of the chart's current image border, which is compared below
            // with each TYPE attribute; it stays null for any other border kind, so Default
            // remains selected.
            string borderName = null;
            if ( m_chart.BorderObject != null && m_chart.BorderObject is ImageBorder )
            {
                ImageBorder imageBorder = (ImageBorder)m_chart.BorderObject;
                borderName = imageBorder.Type.ToString();
            }
            // Default is selected before the config entries are added, so it stays selected when
            // no entry matches; the change handler is not attached yet, so this leaves the chart
            // untouched.
            m_listBorders.SelectedIndex = 0;

            if ( elemPage != null )
            {
                // szukamy sekcji <Types>
                XmlElement elemTypes = elemPage["Types"];

                if ( elemTypes != null && elemTypes.HasChildNodes )
                {
                    // przechodzimy po wszystkie podelementy sekcji
                    // 	<Types>
                    // 		at. ZigZag    <Border Type="ZigZag" text="Zig Zag" />		// ZigZag, Type=Zigzag, Text="Zig Zag"
                    // 		at. Dragon    <Border Type="Dragon" text="Dragon" />
                    // 		....
                    // 	</Types>
                    XmlNodeList elems = elemTypes.ChildNodes;
                    if ( elems != null )
                    {
                        // List index of the next entry. It starts at 1 because Default holds index
                        // 0 and advances only for Border elements that were actually added.
                        int i = 1;
                        m_noColor = new bool[elems.Count + 1];

                        foreach( XmlNode node in elems )
                        {
                            // wszelkie elementy inne niz border traktujemy jak komentarze
                            if ( node.Name.ToUpper(System.Globalization.CultureInfo.CurrentCulture).Equals("BORDER") )
                            {
                                // <Type="...." text="......."
                                XmlAttributeCollection coll = node.Attributes;
                                if ( coll != null )
                                {
                                    string typeStr = coll.GetNamedItem("TYPE").Value;
                                    // Enum.Parse is case-sensitive here and throws if TYPE names
                                    // no ImageBorderType member.
                                    object typeObj = Enum.Parse( typeof(ImageBorderType), typeStr );
                                    items.Add( new BorderItem( (ImageBorderType)typeObj, coll.GetNamedItem("TEXT").Value ) );

                                    // Compared with the enum's ToString, so it matches only when
                                    // TYPE is spelled exactly as the member name.
                                    if ( borderName != null && borderName.Equals(typeStr) )
                                    {
                                        m_listBorders.SelectedIndex = i;
                                    }

                                    XmlNode noColor = coll.GetNamedItem("NOCOLOR");
                                    // Only the exact string "true" counts; any other value leaves
                                    // the color picker enabled for this entry.
                                    if ( noColor != null && noColor.Value.Equals("true") )
                                    {
                                        m_noColor[i] = true;
                                    }

                                    ++i;
                                }
                            }
                        }
                    }
                }
            }

            m_listBorders.SelectedIndexChanged += new EventHandler( this.OnBorderNameChanged );
        }

        /// <summary>
        /// Choices are written to the chart as soon as they are made, so Apply only advances to the
        /// following page index.
        /// </summary>
        int IWizardPage.Apply( Wizard w, int currentPageIndex )
        {
            return currentPageIndex + 1;
        }

        WizardPageFlags IWizardPage.Flags
        {
            get
            {
                return WizardPageFlags.None;
            }
        }

		Chart IWizardPage.Chart
		{
			set { m_chart = value; }
		}

		#endregion

		/// <summary>
		/// Draws the chart preview inside the work panel; every handler that changes the chart
		/// invalidates this panel to trigger it.
		/// </summary>
		private void m_panelWork_Paint( object sender, PaintEventArgs e )
		{
			m_wizard.PaintChartInPane( e.Graphics, m_panelWork );
		}

		/// <summary>
		/// Index 0 installs a DefaultBorder and enables the picker. Any other entry installs an
		/// ImageBorder of the item's type and enables the picker unless that index was flagged
		/// NOCOLOR. The remembered color is then reapplied, because the border was just replaced by
		/// a new object.
		/// </summary>
		private void OnBorderNameChanged( object sender, EventArgs e )
		{
            if ( m_listBorders.SelectedIndex == 0 )
            {
                m_chart.BorderObject = new DefaultBorder();
                m_colorPicker.Enabled = true;
            }
            else
            {
                BorderItem bi = m_listBorders.SelectedItem as BorderItem;
                if ( bi != null )
                {
                    ImageBorder imageBorder = new ImageBorder( bi.BorderType );
                    m_chart.BorderObject = imageBorder;
                    m_colorPicker.Enabled = !m_noColor[m_listBorders.SelectedIndex];
                }
            }

            // Skipped until the user has picked a color, so the new border keeps whatever color it
            // was created with.
            if ( !m_clr.IsEmpty )
            {
                m_chart.BorderObject.Color = m_clr;
            }

			m_panelWork.Invalidate();
		}

		/// <summary>
		/// Remembers the picked color for later border changes and applies it to the current border
		/// at once.
		/// </summary>
		private void OnColorChanged( object sender, EventArgs e )
		{
            m_clr = m_colorPicker.SelectedColor;
			m_chart.BorderObject.Color = m_clr;
            m_panelWork.Invalidate();
		}

        /// <summary>
        /// List entry pairing a border type with its display text; ToString supplies the text the
        /// ListBox shows.
        /// </summary>
        private class BorderItem
        {
            public ImageBorderType BorderType;
            public string Description;
            public BorderItem( ImageBorderType ImageBorderType, string description )
            {
                BorderType = ImageBorderType;
                Description = description;
            }
            public override string ToString()
            {
                return Description;
            }
        }
    }
}
