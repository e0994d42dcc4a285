/*
 * Wizard page that lets the user choose the chart's color palette from a list, with a preview.
 * Load fills the list from the Palette elements under the page's Types configuration and selects
 * the entry whose NAME equals the chart's current palette. Because the selection handler is
 * attached at construction, that preselection also runs OnPaletteChanged, which returns early
 * since the names already match. Choosing another entry sets the chart's palette and invalidates
 * the work panel, whose Paint handler has the wizard redraw the chart. The Chart setter must run
 * before Load.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Globalization;
using SysaVo.ChartFX;

namespace SysaVo.ChartFX.Wizard
{
    [ToolboxItem(false)]
    public sealed class ColorPage : System.Windows.Forms.UserControl, IWizardPage
    {
        private Chart m_chart;
        private Wizard m_wizard;
        private WizardPanel m_panelLeft;
        private WizardPanel m_panelActionArea;
        private WizardPanel m_panelActions;
        private ListBox m_listPalettes;
        private WizardPanel m_panelWork;
        private WizardPanel m_panelControls;
		private System.ComponentModel.Container components = null;

        public ColorPage()
        {
            InitializeComponent();
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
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
            this.m_panelLeft = new WizardPanel();
            this.m_panelWork = new WizardPanel();
            this.m_panelActionArea = new WizardPanel();
            this.m_panelActions = new WizardPanel();
            this.m_listPalettes = new ListBox();
            this.m_panelControls = new WizardPanel();

            m_panelLeft.SuspendLayout();
            m_panelActionArea.SuspendLayout();
            m_panelActions.SuspendLayout();
            SuspendLayout();

            // wizardPanel1
            this.m_panelLeft.Anchor = ( (AnchorStyles)( ( ( AnchorStyles.Top | AnchorStyles.Bottom )
                | AnchorStyles.Left )
                | AnchorStyles.Right ) );
            this.m_panelLeft.BackColor = System.Drawing.Color.Transparent;
            this.m_panelLeft.BorderType = BorderTypes.Right | BorderTypes.Bottom | BorderTypes.Auto;
            this.m_panelLeft.Controls.AddRange( new System.Windows.Forms.Control[] {
                                                                                       this.m_panelWork,
                                                                                       this.m_panelActionArea,
                                                                                       this.m_panelControls} );
            this.m_panelLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelLeft.Name = "wizardPanel1";
            this.m_panelLeft.Size = new System.Drawing.Size( 488, 328 );
            this.m_panelLeft.Style = PanelStyle.WorkArea;
            this.m_panelLeft.TabIndex = 1;
            this.m_panelLeft.Text = null;
            // 
            // m_panelWork
            // 
            this.m_panelWork.Anchor = ( (AnchorStyles)( ( ( AnchorStyles.Top | AnchorStyles.Bottom )
                | AnchorStyles.Left )
                | AnchorStyles.Right ) );
            this.m_panelWork.BackColor = System.Drawing.Color.Transparent;
            this.m_panelWork.Location = new System.Drawing.Point( 151, 31 );
            this.m_panelWork.Name = "m_panelWork";
            this.m_panelWork.Size = new System.Drawing.Size( 329, 289 );
            this.m_panelWork.Style = PanelStyle.WorkArea;
            this.m_panelWork.ColorStyle = ColorStyle.Light50;
            this.m_panelWork.TabIndex = 3;
            this.m_panelWork.Text = null;
            this.m_panelWork.Paint += new PaintEventHandler( this.m_panelWork_Paint );
            // 
            // m_panelActionArea
            // 
            this.m_panelActionArea.Anchor = ( (AnchorStyles)( ( AnchorStyles.Top | AnchorStyles.Bottom )
                | AnchorStyles.Left ) );
            this.m_panelActionArea.BackColor = System.Drawing.Color.Transparent;
            this.m_panelActionArea.BorderType = BorderTypes.Right | BorderTypes.Bottom | BorderTypes.Auto;
            this.m_panelActionArea.Controls.AddRange( new System.Windows.Forms.Control[] {
                                                                                             this.m_panelActions} );
            this.m_panelActionArea.Font = new Font( "Trebuchet MS", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ( (Byte)( 0 ) ) );
            this.m_panelActionArea.Location = new System.Drawing.Point( 8, 8 );
            this.m_panelActionArea.Name = "m_panelActionArea";
            this.m_panelActionArea.Size = new System.Drawing.Size( 144, 312 );
            this.m_panelActionArea.Style = PanelStyle.ActionArea;
            this.m_panelActionArea.TabIndex = 1;
            this.m_panelActionArea.Text = null;
            // 
            // m_panelActions
            // 
            this.m_panelActions.Anchor = ( (AnchorStyles)( ( AnchorStyles.Top | AnchorStyles.Bottom )
                | AnchorStyles.Left ) );
            this.m_panelActions.BackColor = System.Drawing.Color.Transparent;
            this.m_panelActions.BorderType = BorderTypes.Right | BorderTypes.Bottom | BorderTypes.Auto;
            this.m_panelActions.Controls.AddRange( new System.Windows.Forms.Control[] {
                                                                                          this.m_listPalettes} );
            this.m_panelActions.Font = new Font( "Trebuchet MS", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ( (Byte)( 0 ) ) );
            this.m_panelActions.Location = new System.Drawing.Point( 8, 8 );
            this.m_panelActions.Name = "wizardPanel4";
            this.m_panelActions.Size = new System.Drawing.Size( 129, 288 );
            this.m_panelActions.Style = PanelStyle.Action;
            this.m_panelActions.TabIndex = 0;
            this.m_panelActions.Text = "Color Palettes";
            // 
            // m_listPalettes
            // 
            this.m_listPalettes.BackColor = System.Drawing.Color.FromArgb( ((int) (((byte) (240)))), ((int) (((byte) (240)))), ((int) (((byte) (243)))) );
            this.m_listPalettes.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_listPalettes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_listPalettes.Font = new System.Drawing.Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ( (Byte)( 0 ) ));
            this.m_listPalettes.ForeColor = System.Drawing.Color.Black;
            this.m_listPalettes.IntegralHeight = false;
            this.m_listPalettes.Location = new System.Drawing.Point(1, 23);
            this.m_listPalettes.Name = "m_listPalettes";
            this.m_listPalettes.Size = new System.Drawing.Size(127, 264);
            this.m_listPalettes.TabIndex = 0;
            this.m_listPalettes.SelectedIndexChanged += new EventHandler( this.OnPaletteChanged );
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
            // ColorPage
            //
            this.Controls.AddRange( new System.Windows.Forms.Control[] {
                                                                           this.m_panelLeft} );
            this.Name = "ColorPage";
            this.Size = new System.Drawing.Size( 488, 328 );

            m_panelLeft.ResumeLayout( false );
            m_panelActionArea.ResumeLayout( false );
            m_panelActions.ResumeLayout( false );
            ResumeLayout( false );

        }
		#endregion

		#region IWizardPage Members
        /// <summary>
        /// With no configuration or no Palette elements, the list stays empty and nothing is
        /// selected. For example, Palette elements with NAME="Spectrum" and NAME="Gray" become
        /// entries 0 and 1; if the chart's palette is "Gray", entry 1 is selected.
        /// </summary>
        void IWizardPage.Load( Wizard w, PageInfo pageInfo )
        {
            m_wizard = w;

            ListBox.ObjectCollection items = m_listPalettes.Items;

            XmlElement elemPage = pageInfo.configElement;
            // szukamy sekcji <Types>
            if ( elemPage != null )
            {
                XmlElement elemTypes = elemPage["Types"];
                if ( elemTypes != null && elemTypes.HasChildNodes )
                {
                    // przechodzimy po wszystkie podelementy sekcji
                    // 	<Types>
                    // 		at. Spectrum  <Palette name="Spectrum" text="Spectrum" />
                    // 		at. Gray      <Palette name="Gray" text="Gray" />
                    // 		....
                    // 	</Types>
                    XmlNodeList elems = elemTypes.ChildNodes;
                    if ( elems != null )
                    {
                        // Counts only added Palette entries, so it equals the list index of the
                        // next item even when other nodes are skipped.
                        int i = 0;
                        foreach( XmlNode node in elems )
                        {
                            // wszelkie elementy inne niz palette traktujemy jak komentarze
                            if ( node.Name.ToUpper(CultureInfo.CurrentCulture).Equals("PALETTE") )
                            {
                                XmlAttributeCollection coll = node.Attributes;
                                if ( coll != null )
                                {
                                    // Each Palette element needs both NAME and TEXT attributes,
                                    // since GetNamedItem yields null for an absent one.
                                    string modeName = coll.GetNamedItem("NAME").Value;
                                    items.Add( new PaletteItem( modeName, coll.GetNamedItem("TEXT").Value ));

                                    // Plain string equality, so an entry differing from the
                                    // chart's palette name only in letter case is not preselected.
                                    if ( modeName == m_chart.Palette )
                                    {
                                        m_listPalettes.SelectedIndex = i;
                                    }
                                    ++i;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The palette is set on the chart as soon as it is picked, so Apply only advances to the
        /// next page index.
        /// </summary>
        int IWizardPage.Apply( Wizard w, int currentPageIndex )
        {
            return currentPageIndex + 1;
        }

        WizardPageFlags IWizardPage.Flags
        {
            get { return WizardPageFlags.None; }
        }

		Chart IWizardPage.Chart
		{
			set { m_chart = value; }
		}

		#endregion

		/// <summary>
		/// Also receives the change event raised when Load preselects the current palette; the name
		/// check below turns that into a no-op.
		/// </summary>
		private void OnPaletteChanged( object sender, EventArgs e )
		{
			PaletteItem pi = m_listPalettes.SelectedItem as PaletteItem;
			if ( pi != null )
			{
				// tylko, gdy naprawde rozne - mozna pominac
				if ( m_chart.Palette == pi.Name )
					return;

				m_chart.Palette = pi.Name;
				m_panelWork.Invalidate();
			}
		}

		/// <summary>
		/// Paints the chart preview into the work panel through the wizard.
		/// </summary>
		private void m_panelWork_Paint( object sender, PaintEventArgs e )
		{
			m_wizard.PaintChartInPane( e.Graphics, m_panelWork );
		}

        /// <summary>
        /// List entry holding the palette name given to the chart and the text the ListBox displays
        /// through ToString.
        /// </summary>
        private class PaletteItem
        {
            public string Name;
            public string Description;
            public PaletteItem( string name, string description )
            {
                this.Name = name;
                this.Description = description;
            }
            public override string ToString()
            {
                return Description;
            }
        }
    }
}
