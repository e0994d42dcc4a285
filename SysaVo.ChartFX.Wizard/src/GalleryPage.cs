/*
 * A wizard page that lets the user pick a chart type from galleries described by the wizard's XML
 * configuration, then builds that chart when the page is applied.
 * IWizardCompiler.PrepareDependencies must run first: it fills the combo with an "Any" entry plus
 * one entry per TYPE element, compiles the per-type methods and exports their preview resources.
 * The selected combo entry drives _initControlData, which rebuilds the thumbnail gallery. In
 * detailed view, _initTreeView_ListView mirrors those thumbnails as a tree or list whose selection
 * is pushed back into the gallery, and the right-hand panel paints the selected thumbnail. Apply
 * stores "gallery.name" in the wizard state, which Load later parses to reselect the same
 * thumbnail.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Xml;
using SysaVo.ChartFX;
using SysaVo.ChartFX.Borders;

namespace SysaVo.ChartFX.Wizard
{       
    /// Summary description for GalleryPage.
    // =========================================================================
    [ToolboxItem(false)]
    public sealed class GalleryPage : UserControl, IWizardPage, IWizardCompiler
    {	   
        // =====================================================================
        // Variables ===========================================================
        // =====================================================================

        private System.Windows.Forms.LinkLabel m_linkDetailedList;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;

        /// <summary>
        /// The chart handed to the wizard's code builder in Apply; it is also written by the
        /// IWizardPage.Chart setter.
        /// </summary>
        private Chart				            m_ChartSlide;
        private Wizard			            m_wizard;
        private WizardPanel			        m_panelTitle;
        private WizardPanel			        m_panelControls;
        private WizardPanel		            m_panelImages;
        private System.Windows.Forms.CheckBox	m_check2DOnly;
        private System.Windows.Forms.CheckBox	m_checkShowWizardNextTime;
        private System.Windows.Forms.ImageList m_ImageList_ChartTypes;
        private System.Windows.Forms.ComboBox	m_cmbChartTypes;

        private WizardPanel m_wizardPanSlide;
        private ImageBorder	m_border;

	   private System.ComponentModel.Container components = null;
	   /// <summary>
	   /// The thumbnail gallery stays the single source of the current selection in both views; in
	   /// detailed view it is only removed from the panel, not cleared, so its SelectedItem still
	   /// feeds the labels and the preview panel.
	   /// </summary>
	   private ThumbnailGallery m_control = null;
	   private PageCodeBuilder m_codeBuilder = null;
	   /// <summary>
	   /// Preview images keyed by "&lt;FUNC&gt;.bmp"; filled by ExportResources only after
	   /// CompileMethods succeeds, and closed in Dispose.
	   /// </summary>
	   private ResourceSet m_resources = null;
	   private XmlElement m_types = null; 	
	   private TreeView m_TreeView_ChartTypes;
	   private ListView m_ListView_ChartTypes;
	   
	   private enum	ViewMode
	   {
	       Graphical,
		  Detailed
	   }

	   /// <summary>
	   /// Graphical shows the thumbnail gallery; Detailed hides it and shows the tree or list plus
	   /// the preview panel.
	   /// </summary>
	   private ViewMode m_galleryState = ViewMode.Graphical;

	   /// <summary>
	   /// Used as the name, tooltip and tree text of the entry-chart item, so Apply and the tree
	   /// handler can recognise that item by comparing text against it.
	   /// </summary>
	   private string noThubnail = "Current Chart";

        // =====================================================================
        // Constructor =========================================================
        // =====================================================================
	   public GalleryPage()
	   {		
		  // Frame drawn around the preview in OnDrawPanel; created before InitializeComponent so
		  // it exists before any paint of the slide panel.
		  m_border = new ImageBorder( ImageBorderType.All, Color.FromArgb( 240, 239, 242 ) );

		  InitializeComponent();			

            m_control = new ThumbnailGallery();
		  m_control.ItemClicked += new EventHandler(OnActiveImageChanged);
		  m_control.DoubleClick += new EventHandler(OnControlClicked);
		  m_panelImages.Controls.Add( m_control );
		  m_control.Dock = DockStyle.Fill;

		  // Load default image
		  Image defaultControlImage = new Bitmap(GetType(), "Res.GalleryStep.Slide.png");
		  // Scaled to a fixed 150x110, with ImageShift and highlight offsets that place thumbnails
		  // inside this frame picture.
		  m_control.Image = new Bitmap(defaultControlImage, 150, 110);
		  m_control.ImageShift = new Point(23, 17);
		  m_control.SetHighlight(new Point(5, 0), new Point(5, 0));
		  m_control.BackColor = Color.FromArgb(240, 240, 243);

		  m_ImageList_ChartTypes = new ImageList();
		  m_ImageList_ChartTypes.TransparentColor = Color.White;
		  // Load the images
		  Bitmap bitmap = new Bitmap(GetType(), "Res.ChartTypesCombo.bmp");
		  // AddStrip slices the bitmap into images of the list's ImageSize, so strip position N
		  // becomes image index N, which m_cmbChartTypes_DrawItem uses as the combo index.
		  m_ImageList_ChartTypes.Images.AddStrip(bitmap);

		  m_TreeView_ChartTypes = new TreeView();
		  m_TreeView_ChartTypes.BackColor = m_panelImages.BackColor;
		  m_TreeView_ChartTypes.BorderStyle = BorderStyle.None;
		  m_TreeView_ChartTypes.Font = new Font("Trebuchet MS", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		  m_TreeView_ChartTypes.Location = new Point(5,8);
		  m_TreeView_ChartTypes.Anchor = AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left;
		  // The tree takes 40% of the image panel's width, less a scrollbar width when AutoScroll
		  // is on; with the 488-pixel panel and AutoScroll off this is 195 pixels, leaving room
		  // for the slide panel placed at x = 200.
		  m_TreeView_ChartTypes.Size = new Size((int)(m_panelImages.Width*0.40) - (AutoScroll ? SystemInformation.VerticalScrollBarWidth : 0), m_panelImages.Height - SystemInformation.HorizontalScrollBarHeight);
		  m_TreeView_ChartTypes.HideSelection = false;
		  m_TreeView_ChartTypes.Visible = false;
		  m_panelImages.Controls.Add(m_TreeView_ChartTypes);

		  m_ListView_ChartTypes = new ListView();		  
		  m_ListView_ChartTypes.Font = new Font("Trebuchet MS", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		  // The list shares the tree's location and size because only one of them is visible at a
		  // time: the tree for "Any", the list for a specific gallery.
		  m_ListView_ChartTypes.Location = m_TreeView_ChartTypes.Location;
		  m_ListView_ChartTypes.Size = m_TreeView_ChartTypes.Size;
		  m_ListView_ChartTypes.View = View.Details;		  
		  m_ListView_ChartTypes.Anchor = AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left;
		  // The single column is narrowed by a scrollbar width so that a vertical scrollbar does
		  // not force a horizontal one.
		  m_ListView_ChartTypes.Columns.Add( "Specific Variations", m_ListView_ChartTypes.Size.Width-SystemInformation.VerticalScrollBarWidth, HorizontalAlignment.Left );
		  m_ListView_ChartTypes.HeaderStyle = ColumnHeaderStyle.None;
		  m_ListView_ChartTypes.MultiSelect = false;		  
		  m_ListView_ChartTypes.FullRowSelect = true;
		  m_ListView_ChartTypes.HideSelection = false;
		  m_ListView_ChartTypes.BackColor = m_panelImages.BackColor;
		  m_ListView_ChartTypes.BorderStyle = BorderStyle.None;
		  m_ListView_ChartTypes.Visible = false;

		  m_panelImages.Controls.Add(m_ListView_ChartTypes);

		  // Both handlers forward the chosen text to m_control.SelectItem, keeping the hidden
		  // gallery's selection in step with the detailed view.
		  m_ListView_ChartTypes.SelectedIndexChanged += new EventHandler(OnListViewSelectedIndexChanged);
		  m_TreeView_ChartTypes.AfterSelect += new TreeViewEventHandler(OnTreeViewAfterSelect);
	   }

	   // =====================================================================
	   //Code for dispose
	   // =====================================================================
	   protected override void Dispose( bool disposing )
	   {
	       if ( disposing )
	       {
	          if(components != null)
			   {
	       	   components.Dispose();
			   }

	 	       if (m_resources != null)
	 	       {
	 	           m_resources.Close();
		           m_resources.Dispose();
	 	       }
		      // The image list is created in code rather than added to components, so it has to be
		      // disposed here explicitly.
		      m_ImageList_ChartTypes.Dispose();
		  }
		  base.Dispose( disposing );
	   }

	   // =====================================================================
        #region Component Designer generated code

	   private void InitializeComponent()
	   { 
            this.m_wizardPanSlide = new SysaVo.ChartFX.Wizard.WizardPanel();

		  m_panelTitle = new WizardPanel();
		  m_checkShowWizardNextTime = new System.Windows.Forms.CheckBox();
		  m_panelControls = new WizardPanel();
		  m_check2DOnly = new System.Windows.Forms.CheckBox();
		  label4 = new System.Windows.Forms.Label();
		  m_linkDetailedList = new System.Windows.Forms.LinkLabel();
		  m_cmbChartTypes = new System.Windows.Forms.ComboBox();
		  m_panelImages = new WizardPanel();
		  label8 = new System.Windows.Forms.Label();
		  label7 = new System.Windows.Forms.Label();
		  label5 = new System.Windows.Forms.Label();
		  label6 = new System.Windows.Forms.Label();
		  m_panelControls.SuspendLayout();
		  m_panelImages.SuspendLayout();
		  this.SuspendLayout();

		  //panelTitle
		  this.m_panelTitle.BackColor = System.Drawing.Color.Empty;
		  this.m_panelTitle.BorderType = BorderTypes.Auto | BorderTypes.Right;
		  this.m_panelTitle.Dock = System.Windows.Forms.DockStyle.Top;
		  this.m_panelTitle.Name = "m_panelTitle";
		  this.m_panelTitle.Size = new System.Drawing.Size(488, 23);
		  this.m_panelTitle.TabIndex = 3;
		  this.m_panelTitle.Text = "Chart Type Graphical List";

		  //panelControls
		  this.m_panelControls.Anchor = AnchorStyles.Top|AnchorStyles.Left|AnchorStyles.Right;
		  this.m_panelControls.BackColor = System.Drawing.Color.Transparent;
		  this.m_panelControls.BorderType = BorderTypes.Auto | BorderTypes.Right;
		  this.m_panelControls.Controls.Add( this.m_check2DOnly );
		  this.m_panelControls.Controls.Add( this.label4 );
		  this.m_panelControls.Controls.Add( this.m_linkDetailedList );
		  this.m_panelControls.Controls.Add( this.m_cmbChartTypes );
		  this.m_panelControls.Font = new System.Drawing.Font("Trebuchet MS", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);		  
		  this.m_panelControls.Location = new System.Drawing.Point(0, 22);
		  this.m_panelControls.Name = "m_panelControls";
		  this.m_panelControls.Size = new System.Drawing.Size(488, 34);
		  this.m_panelControls.Style = PanelStyle.MainControls;
		  this.m_panelControls.TabIndex = 4;
		  this.m_panelControls.Text = "wizardPanel2";		  

		  //checkShowWizardNextTime
		  this.m_checkShowWizardNextTime.Anchor = AnchorStyles.Bottom|AnchorStyles.Right;
		  this.m_checkShowWizardNextTime.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		  this.m_checkShowWizardNextTime.Font = new System.Drawing.Font("Trebuchet MS", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		  this.m_checkShowWizardNextTime.Location = new System.Drawing.Point(341, 297);
		  this.m_checkShowWizardNextTime.Name = "m_checkShowWizardNextTime";
		  this.m_checkShowWizardNextTime.Size = new System.Drawing.Size(145, 19);
		  this.m_checkShowWizardNextTime.TabIndex = 10;
		  this.m_checkShowWizardNextTime.Text = "Show wizard next time";
		  this.m_checkShowWizardNextTime.CheckedChanged += new System.EventHandler(this.m_checkShowWizardNextTime_CheckedChanged);

		  //check2DOnly
		  this.m_check2DOnly.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		  this.m_check2DOnly.Location = new System.Drawing.Point(212, 7);
		  this.m_check2DOnly.Name = "m_check2DOnly";
		  this.m_check2DOnly.Size = new System.Drawing.Size(80, 20);
		  this.m_check2DOnly.TabIndex = 7;
		  this.m_check2DOnly.Text = "2D Only";
		  this.m_check2DOnly.CheckedChanged += new System.EventHandler(this.m_check2DOnly_CheckedChanged);

		  //label4
		  this.label4.Location = new System.Drawing.Point(8, 9);
		  this.label4.Name = "label4";
		  this.label4.Size = new System.Drawing.Size(40, 16);
		  this.label4.TabIndex = 6;
		  this.label4.Text = "Show:";
		  
		  //linkDetailedList
		  this.m_linkDetailedList.ActiveLinkColor = System.Drawing.Color.Black;
		  this.m_linkDetailedList.Anchor = AnchorStyles.Top|AnchorStyles.Right;
		  this.m_linkDetailedList.BackColor = System.Drawing.Color.Transparent;
		  this.m_linkDetailedList.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
		  this.m_linkDetailedList.LinkColor = System.Drawing.Color.FromArgb(142, 142, 164);
		  this.m_linkDetailedList.Location = new System.Drawing.Point(321, 10);
		  this.m_linkDetailedList.Name = "m_linkDetailedList";
		  this.m_linkDetailedList.Size = new System.Drawing.Size(146, 14);
		  this.m_linkDetailedList.TabIndex = 2;
		  this.m_linkDetailedList.TabStop = true;
		  this.m_linkDetailedList.Text = "• Switch to Detailed List";
		  this.m_linkDetailedList.VisitedLinkColor = System.Drawing.Color.FromArgb(142, 142, 164);
		  this.m_linkDetailedList.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_linkDetailedList_LinkClicked);

		  //cmbChartTypes
		  this.m_cmbChartTypes.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
		  this.m_cmbChartTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		  this.m_cmbChartTypes.Font = new System.Drawing.Font("Trebuchet MS", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		  this.m_cmbChartTypes.ForeColor = System.Drawing.SystemColors.WindowText;
		  this.m_cmbChartTypes.Location = new System.Drawing.Point(48, 7);
		  this.m_cmbChartTypes.MaxDropDownItems = 15;
		  this.m_cmbChartTypes.Name = "m_cmbChartTypes";
		  this.m_cmbChartTypes.Size = new System.Drawing.Size(152, 21);
		  this.m_cmbChartTypes.TabIndex = 0;
		  this.m_cmbChartTypes.SelectedIndexChanged += new System.EventHandler(this.m_cmbChartTypes_SelectedIndexChanged);
		  this.m_cmbChartTypes.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.m_cmbChartTypes_DrawItem);

		  //panelImages
		  this.m_panelImages.Anchor = AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
		  this.m_panelImages.BackColor = System.Drawing.Color.FromArgb(248, 248, 250);		  
		  this.m_panelImages.BorderType = BorderTypes.Auto | BorderTypes.Right;
		  this.m_panelImages.Controls.Add( this.m_wizardPanSlide );
		  this.m_panelImages.Location = new System.Drawing.Point(0, 55);
		  this.m_panelImages.Name = "m_panelImages";
		  this.m_panelImages.Size = new System.Drawing.Size(488, 237);		  
		  this.m_panelImages.Style = PanelStyle.WorkArea;
		  this.m_panelImages.TabIndex = 5;
		  this.m_panelImages.Text = "wizardPanel3";
		  		  
		  
		  // wizardPanSlide
		  this.m_wizardPanSlide.Anchor = AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right; 
		  this.m_wizardPanSlide.BackColor = System.Drawing.Color.FromArgb(215, 215, 225);
		  this.m_wizardPanSlide.BorderType = BorderTypes.Left;
		  this.m_wizardPanSlide.ColorStyle = ColorStyle.Light50;
		  this.m_wizardPanSlide.Location = new System.Drawing.Point(200, 1);
		  this.m_wizardPanSlide.Name = "m_wizardPanSlide";
		  this.m_wizardPanSlide.Size = new System.Drawing.Size(287, 235);		  
		  this.m_wizardPanSlide.Style = PanelStyle.WorkArea;
		  this.m_wizardPanSlide.TabIndex = 0;
		  this.m_wizardPanSlide.Text = "wizardPanel1";
		  this.m_wizardPanSlide.Visible = false;
		  this.m_wizardPanSlide.Paint += new PaintEventHandler(OnDrawPanel);

		  // label8
		  this.label8.Anchor = AnchorStyles.Left|AnchorStyles.Bottom;
		  this.label8.Font = new System.Drawing.Font("Trebuchet MS", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
		  this.label8.Location = new System.Drawing.Point(3, 293);
		  this.label8.Name = "label1";
		  this.label8.Size = new System.Drawing.Size(82, 16);
		  this.label8.TabIndex = 6;
		  this.label8.Text = "Gallery Type:";
		  this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		  
		  // label7
		  this.label7.Anchor = AnchorStyles.Bottom|AnchorStyles.Left;
		  this.label7.Font = new System.Drawing.Font("Trebuchet MS", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		  this.label7.Location = new System.Drawing.Point(88, 294);
		  this.label7.Name = "m_labelGallery";
		  this.label7.Size = new System.Drawing.Size(206, 16);
		  this.label7.TabIndex = 7;
		  this.label7.Text = "Bar";
		  this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		 
		  // label5
		  this.label5.Anchor = AnchorStyles.Left|AnchorStyles.Bottom;
		  this.label5.Font = new System.Drawing.Font("Trebuchet MS", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
		  this.label5.Location = new System.Drawing.Point(3, 310);
		  this.label5.Name = "label5";
		  this.label5.Size = new System.Drawing.Size(82, 16);
		  this.label5.TabIndex = 8;
		  this.label5.Text = "Chart Type:";
		  this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		  
		  // label6
		  this.label6.Anchor = AnchorStyles.Bottom|AnchorStyles.Left;
		  this.label6.Font = new System.Drawing.Font("Trebuchet MS", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		  this.label6.Location = new System.Drawing.Point(88, 311);
		  this.label6.Name = "m_labelName";
		  this.label6.Size = new System.Drawing.Size(190, 17);
		  this.label6.TabIndex = 9;
		  this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		  
		  //GalleryPage
		  this.Controls.Add( this.m_checkShowWizardNextTime );
		  this.Controls.Add( this.label6 );
		  this.Controls.Add( this.label5 );
		  this.Controls.Add( this.label7 );
		  this.Controls.Add( this.label8 );
		  this.Controls.Add( this.m_panelImages );
		  this.Controls.Add( this.m_panelControls );
		  this.Controls.Add( this.m_panelTitle );
		  this.ForeColor = System.Drawing.Color.FromArgb(142, 142, 164);
		  this.Name = "GalleryPage";
		  this.Size = new System.Drawing.Size(488, 328);
		  m_panelControls.ResumeLayout(false);
		  m_panelImages.ResumeLayout(false);
		  this.ResumeLayout(false);
	   }
	   #endregion

	   // =====================================================================
	   // Functions ===========================================================
	   // =====================================================================
	   // =====================================================================
	   public object GetResource(string name)
	   {
	       // Passing true makes the lookup ignore case in the resource name.
	       return m_resources.GetObject(name, true);
	   }

	   // =====================================================================
        // Page light implementation
        void IWizardPage.Load(Wizard wizard, PageInfo info)
        {
            // The state has the form "galleryText.itemName", as written by Apply; only the part
            // after the first dot is used to find the thumbnail by its Name.
            string state = (string)wizard.CurrentState;
            string select;
            if (state == null)
                select = String.Empty;
            else
            {
                string[] split = state.Split('.');                
                select = split[1];
            }

            // Must be assigned before Checked is set below, because the CheckedChanged handler
            // writes ShowNextFlag through m_wizard.
            m_wizard = wizard;

		  m_checkShowWizardNextTime.Checked = wizard.ShowWizardNext;
        
            // When PrepareDependencies found no TYPE marked Selected, the combo is still at -1;
            // choosing "Any" here fires SelectedIndexChanged, which fills the gallery before the
            // name search below.
            if (m_cmbChartTypes.SelectedIndex == -1)
                m_cmbChartTypes.SelectedIndex = 0;
            
            if (select.Length != 0)
            {   
                // i must match the image's position in m_control.Items, because SelectedIndex is an
                // index.
                int i = 0;
                foreach (ThumbnailItem imageItem in m_control.Items)
                {
                    if (imageItem.Name == select)
                    {
                        m_control.SelectedIndex  = i;
                        break;
                    }
                    i ++;
                }                
            }
        }

        /// <summary>
        /// Returning index + 1 moves the wizard on to the following page.
        /// </summary>
        int IWizardPage.Apply(Wizard wizard, int index)
        {
            XmlTypeItem gallery = (XmlTypeItem)m_cmbChartTypes.SelectedItem;
            ThumbnailItem image = m_control.SelectedItem;
            wizard.CurrentState = String.Format("{0}.{1}", gallery.ToString(), image.Name);
            
            // The page restores the entry chart instead of building a new one when "Current Chart"
            // is chosen. In graphical view that is index 0 of the "Any" gallery, which only exists
            // when an entry chart exists and, under 2D-only, is 2D. In detailed view it is matched by name.
            if (m_cmbChartTypes.SelectedIndex == 0 && m_wizard.CurrentEntryChart != null && (!m_check2DOnly.Checked || m_wizard.CurrentEntryChart2D) && m_galleryState == ViewMode.Graphical && m_control.SelectedIndex == 0 ||
                m_galleryState == ViewMode.Detailed && image.ToolTip == noThubnail)
                wizard.RestoreChart();
            else
            {   
                m_ChartSlide = wizard.CreateChart();
                string message = null;

                // image.Name is the FUNC attribute of the chosen variation, so the builder runs
                // the compiled method of that name on the freshly created chart, which it may
                // replace through the ref parameter.
                m_codeBuilder.RunMethod(ref m_ChartSlide, ref message, image.Name);
            }
             
            return index + 1;
        }

        WizardPageFlags IWizardPage.Flags
        {
            get { return WizardPageFlags.Default; }
        }

        Chart IWizardPage.Chart
        {
            set
            {
                m_ChartSlide = (Chart)value;
            }
        }

	   /// <summary>
	   /// In both views the thumbnails are rebuilt first, because _initTreeView_ListView reads the
	   /// gallery's current selection to decide which tree node or list row to select.
	   /// </summary>
	   private void m_cmbChartTypes_SelectedIndexChanged(object sender, EventArgs ea)
	   {
		  if (m_galleryState == ViewMode.Graphical)
		  {
            _initControlData();            		  
		  }
		  else
		  {
		      _initControlData();
			 _initTreeView_ListView();
         
			 if (m_cmbChartTypes.SelectedIndex == 0)
			 {
				this.m_ListView_ChartTypes.Visible = false; 
				this.m_TreeView_ChartTypes.Visible = true;
			 }
			 else
			 {

				this.m_ListView_ChartTypes.Visible = true; 
				this.m_TreeView_ChartTypes.Visible = false;
			 }
		  }   
	   }

        /// <summary>
        /// Rebuilds the thumbnails for the selected gallery while trying to keep the previous
        /// choice: the old item's ToolTip is remembered, and if a new item with the same ToolTip is
        /// added, its index becomes the selection once layout resumes.
        /// </summary>
        private void _initControlData()
        {
            XmlTypeItem gallery = (XmlTypeItem)m_cmbChartTypes.SelectedItem;
            m_control.SuspendLayout();

            int activeIndex = -1;

            string functN = null;
            ThumbnailItem image = m_control.SelectedItem;
            if (image != null)
                functN = image.ToolTip;

            m_control.ClearItems();
            m_control.SelectedIndex  = 0;

            // Index 0 is "Any"; only there is the entry chart offered, first in the list, and
            // under 2D-only only if that chart is itself 2D.
            if (m_cmbChartTypes.SelectedIndex == 0 && m_wizard.CurrentEntryChart != null)
                if (!m_check2DOnly.Checked || m_check2DOnly.Checked && m_wizard.CurrentEntryChart2D)
                {
                   m_control.AddItem(new ThumbnailItem(noThubnail, m_wizard.CurrentEntryChart, noThubnail, m_wizard.CurrentEntryChartGallery, false));                
                }

            foreach (XmlNode node in gallery)
            {
                bool labelAlso = false;
                // ShowLabel and TEXT are read from the parent TYPE element; TEXT becomes the item
                // type shown in the "Gallery Type" label.
                XmlAttribute att = node.ParentNode.Attributes["ShowLabel"];
                if (att != null)
                    labelAlso = att.Value == "True";
                string mainTitle = node.ParentNode.Attributes["TEXT"].Value;

                // With 2D-only checked, variations whose ThreeD attribute is not "0" are skipped;
                // for example ThreeD="1" adds no thumbnail.
                if (!m_check2DOnly.Checked || m_check2DOnly.Checked && node.Attributes.GetNamedItem("ThreeD").Value == "0")
                {
                   string funcName = node.Attributes["FUNC"].Value;
		         string specificTitle = node.Attributes["ToolTip"].Value;
		         if ( specificTitle == functN )
		         {
		             // ItemCount before AddItem equals the index the new item will get, e.g. 3
		             // when three thumbnails already exist.
		             activeIndex = m_control.ItemCount;
		         }

                   object res = GetResource( funcName + @".bmp" );
                   Image newbmp;
                   // Resources can hold either a ready picture (Metafile or Bitmap) or a stream with metafile data.
                   if (res is Image)
                   {
                      newbmp = (Image)res;
                   }
                   else
                   {
                      newbmp = new Metafile((System.IO.Stream)res);
                   }
                   if (newbmp != null)
                      m_control.AddItem(new ThumbnailItem(funcName, newbmp, specificTitle, mainTitle, labelAlso));
                }
            }

            // With no thumbnails, for example a gallery whose variations are all 3D while 2D-only
            // is checked, Next is disabled because Apply needs a selected item.
            m_wizard.NextButtonEnabled = !(m_control.ItemCount == 0);

            m_control.ResumeLayout(true);

            if (activeIndex >= 0)
                m_control.SelectedIndex = activeIndex;
            // Called directly so the labels show the current selection even when no ItemClicked
            // event fires.
            OnActiveImageChanged(null, EventArgs.Empty);
        }

        /// <summary>
        /// Builds the detailed view from the same XML and 2D filter as the thumbnails, so every
        /// text shown here is a ToolTip that the gallery can select.
        /// </summary>
        private void _initTreeView_ListView()
        {
            XmlTypeItem gallery = (XmlTypeItem)m_cmbChartTypes.SelectedItem;

            string functN = null;
            ThumbnailItem image = m_control.SelectedItem;
            if (image != null)
                functN = image.ToolTip;
            
            if (m_cmbChartTypes.SelectedIndex == 0) //ANY CHART TYPE
            {
                //CODE FOR TREEVIEW
                string auxStr = "";
                TreeNode node = null;
                TreeNode seltnode = null;

                m_TreeView_ChartTypes.Nodes.Clear();
                m_ListView_ChartTypes.Items.Clear();

                if (m_wizard.CurrentEntryChart != null)
                    if (!m_check2DOnly.Checked || m_check2DOnly.Checked && m_wizard.CurrentEntryChart2D)
                    {
                        m_TreeView_ChartTypes.Nodes.Add( noThubnail );                
                        if (functN == noThubnail)
                            seltnode = m_TreeView_ChartTypes.Nodes[0];
                    }

                foreach (XmlNode node1 in gallery)
                {
                    string actualStr = node1.ParentNode.Attributes["TEXT"].Value;
                    // Consecutive variations with the same parent TEXT are grouped under one
                    // top-level node; a group is added when the next TEXT starts, and the last one
                    // after the loop.
                    if (!actualStr.Equals(auxStr))
                    {
                        if (node != null)
                            m_TreeView_ChartTypes.Nodes.Add( node );

                        node = new TreeNode(actualStr);
                        auxStr = actualStr;
                    }
                    if (!m_check2DOnly.Checked || m_check2DOnly.Checked && node1.Attributes.GetNamedItem("ThreeD").Value == "0")
                    {
                        string specificTitle = node1.Attributes["ToolTip"].Value;
                        node.Nodes.Add( specificTitle );
                        if (specificTitle == functN)
                            seltnode = node.LastNode;    
                    }
                }

                // The final group is added only when it kept at least one child after 2D
                // filtering.
                if (node != null && node.Nodes.Count > 0)
                    m_TreeView_ChartTypes.Nodes.Add( node );

                m_TreeView_ChartTypes.ExpandAll();
                
                if (seltnode != null)
                    m_TreeView_ChartTypes.SelectedNode = seltnode;
                else                    
                    m_TreeView_ChartTypes.SelectedNode = m_TreeView_ChartTypes.Nodes[0];
            }
            else //A SPECIFIC CHART TYPE
            {
                //CODE FOR LISTVIEW
                m_TreeView_ChartTypes.Nodes.Clear();
                m_ListView_ChartTypes.Items.Clear();

                int selIndex = 0;
                foreach (XmlNode node in gallery)
                {
                    if (!m_check2DOnly.Checked || m_check2DOnly.Checked &&node.Attributes.GetNamedItem("ThreeD").Value == "0")
                    {
                        string actualStr = node.Attributes["ToolTip"].Value;
                        m_ListView_ChartTypes.Items.Add( actualStr );

                        // Rows are added in the same order as the thumbnails, so Count - 1 is the
                        // index of the row just added.
                        if (actualStr == functN)
                            selIndex = m_ListView_ChartTypes.Items.Count-1;
                    }
                }
            
                if (m_ListView_ChartTypes.Items.Count > 0)
                    m_ListView_ChartTypes.Items[selIndex].Selected = true;
            }
        }

        public void OnTreeViewAfterSelect(Object obj, TreeViewEventArgs tvea)
        {
            if (tvea.Node != null)
            {
                // A child node names a variation; a childless first top-level node while an entry
                // chart exists is the "Current Chart" entry. Both are passed to the gallery by
                // their text.
                if (tvea.Node.Parent != null || (tvea.Node.FirstNode == null && tvea.Node.Index == 0 && m_wizard.CurrentEntryChart != null))
                {
                    string text = tvea.Node.Text;
                    m_control.SelectItem( text );
                }
                else if (tvea.Node.FirstNode != null)
                {
                    // Clicking a group header redirects the selection to its first variation,
                    // which raises AfterSelect again for that child.
                    m_TreeView_ChartTypes.SelectedNode = tvea.Node.FirstNode;
                }
            }
            m_wizardPanSlide.Invalidate();
        }

        public void OnListViewSelectedIndexChanged(Object obj, EventArgs ea)
        {
            if (m_ListView_ChartTypes.SelectedItems.Count == 0)
                return;
            // MultiSelect is off, so at most one row is selected.
            string text = m_ListView_ChartTypes.SelectedItems[0].Text;
            m_control.SelectItem( text );

            m_wizardPanSlide.Invalidate();
        }

	   void IWizardCompiler.PrepareDependencies(Wizard wizard, PageInfo info)
	   {
		  m_wizard = wizard;
		  int galleryC = 0;

		  XmlElement public_root = info.configElement;
		  
		  // The Types element and code builder are created only once per page instance, so later
		  // calls reuse them.
		  if ( m_types == null )
		     m_types = public_root[ "Types" ];

		  if ( m_codeBuilder == null )
		     m_codeBuilder = new PageCodeBuilder();

		  // m_resources stays null unless CompileMethods succeeds and ExportResources assigns it.
		  m_resources = null;
		  
		  //Add type "Any"
            XmlTypeItem gItem = new XmlTypeItem(m_types);
		  //Add this XmlTypeItem
            m_cmbChartTypes.Items.Add( gItem );

		  if ( m_types != null && m_types.HasChildNodes )
		  {
			 // Retrieving the different galleries
			 XmlNodeList galleries = m_types.ChildNodes;
		
			 m_codeBuilder.Reset();
			 m_codeBuilder.BasePath = wizard.WizardPath;
			    
			 if ( m_codeBuilder.CompileMethods(galleries, public_root, wizard ) )
			 {
				m_codeBuilder.ExportResources( galleries, public_root, out m_resources, wizard );
			 }
		
			// Create the Combo with its associated Image.
			int comboSel = -1;
			foreach(XmlNode t in galleries)
			{
               if (t.Name == "TYPE")
				{
					XmlAttribute selAtt = t.Attributes["Selected"];
					if (selAtt != null && selAtt.Value.Equals("True"))
					   comboSel = galleryC+1;

					gItem = new XmlTypeItem(t);
					m_cmbChartTypes.Items.Add( gItem );
					galleryC++;
				}
			}

			if (comboSel > -1)
			   m_cmbChartTypes.SelectedIndex = comboSel;
			}
		}

		private void m_cmbChartTypes_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			// Combo index doubles as the image strip index, so strip images must follow the same
			// order as the combo items, starting with "Any". With nothing selected the box is drawn
			// with index -1, which has no item to draw.
			if (e.Index < 0)
				return;
			XmlTypeItem gItem = (XmlTypeItem)m_cmbChartTypes.Items[e.Index];
			e.DrawBackground();

			if (gItem.ShowIcon && e.Index < m_ImageList_ChartTypes.Images.Count)
		   	e.Graphics.DrawImageUnscaled(m_ImageList_ChartTypes.Images[e.Index], e.Bounds.X+2, e.Bounds.Y);

			// The text always starts one image width plus 4 pixels in, so names stay aligned
			// whether or not an icon is drawn.
			int x = this.m_ImageList_ChartTypes.ImageSize.Width+4;
			Rectangle rc = e.Bounds;
			rc.X += x;
			rc.Width -= x;
			Brush b = new SolidBrush(e.ForeColor);
			e.Graphics.DrawString(gItem.ToString(),e.Font,b,rc);
			b.Dispose();
		}

	   private void m_checkShowWizardNextTime_CheckedChanged(object sender, EventArgs ea)
	   {	
		  m_wizard.ShowNextFlag = m_checkShowWizardNextTime.Checked;
	   }
	
	   private void m_check2DOnly_CheckedChanged(object sender, EventArgs ea)
	   {
         // The thumbnails are rebuilt before the tree or list so the latter can reselect the
         // ToolTip the gallery kept.
         _initControlData();

        if (m_galleryState == ViewMode.Detailed)
             _initTreeView_ListView();
     	}

	   private void OnActiveImageChanged(object sender, EventArgs ea )
	   {
	       ThumbnailItem image = m_control.SelectedItem;
		  if (image != null)
		  {
		      // ItemType is the gallery title (TEXT) and ToolTip is the variation title, shown in
		      // the two labels at the bottom.
		      label7.Text = image.ItemType;
		      label6.Text = image.ToolTip;            
		  }
	   }

	   private void OnControlClicked(object sender, EventArgs ea )
	   {
          // Double-clicking a thumbnail behaves like the link; the event args are not used by the
          // handler, so null is passed.
          m_linkDetailedList_LinkClicked(sender, null);
	   }

	   private void m_linkDetailedList_LinkClicked(object sender, LinkLabelLinkClickedEventArgs ea )
	   {
          if (m_galleryState == ViewMode.Graphical)
          {
             m_galleryState = ViewMode.Detailed;
             // The tree or list is filled before the gallery is removed, and its initial selection
             // syncs back into the gallery through the selection handlers.
             _initTreeView_ListView();
             m_panelImages.Controls.Remove( m_control );
             
             m_panelTitle.Text = "Chart Type Detailed List";
             m_linkDetailedList.Text = "• Switch to Graphical List";               

             m_wizardPanSlide.Visible = true;
			 m_TreeView_ChartTypes.Visible = m_cmbChartTypes.SelectedIndex == 0;
			 m_ListView_ChartTypes.Visible = !(m_cmbChartTypes.SelectedIndex == 0);
          }
          else
          {
             m_galleryState = ViewMode.Graphical;
             // Rebuilding the thumbnails keeps the variation chosen in detailed view, because that
             // choice is matched again by ToolTip.
             _initControlData();
             
             m_panelTitle.Text = "Chart Type Graphical List";
             m_linkDetailedList.Text = "• Switch to Detailed List";

			 m_TreeView_ChartTypes.Visible = false;
			 m_ListView_ChartTypes.Visible = false;
             m_wizardPanSlide.Visible = false;
  		      // The gallery is added back after the tree, list and slide panel are hidden; it is
  		      // docked to fill the image panel.
  		      m_panelImages.Controls.Add( m_control );
		  }
		  Invalidate();
	   }

	   /// <summary>
	   /// Draws the selected thumbnail at 4:3 inside the slide panel. For the 287x235 panel: width
	   /// 247, height 185.25, which fits, so posy = 24 and the frame is (22, 24, 247, 185). For a
	   /// wide, short panel such as 400x200, the height 270 is too tall, so the height becomes 190,
	   /// the width 253.33 and posx = 73.
	   /// </summary>
	   private void OnDrawPanel(Object o, PaintEventArgs pea)
	   {	   
		int posy = 7;
		int posx = 22;
		double width= m_wizardPanSlide.Width - 40;
		double height = width*0.75;
		if (height > m_wizardPanSlide.Height)
		{
		    height = m_wizardPanSlide.Height - 10;
		    width = height*4.0/3.0;
		    posx = (int)((m_wizardPanSlide.Width - width)/2);
		}
		else
		{
		    posy = (int)((m_wizardPanSlide.Height - height)/2);
		}
		Rectangle rect = new Rectangle(posx, posy, (int)width, (int)height);
	   
		m_border.Draw(pea.Graphics, rect, m_wizardPanSlide.BackColor);

		int border = 22;
		ThumbnailItem cti = m_control.SelectedItem;
		if (cti != null)
		{
		    Image img = cti.Picture;
		    
		    pea.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;			    
		    // The picture is inset by the 22-pixel frame border; for the 247x185 frame at (22, 24)
		    // it lands at (43, 45) with size 206x142, and the whole source image is scaled into
		    // it.
		    pea.Graphics.DrawImage(img, new Rectangle(posx-1 + border, posy-1 + border, (int)width-border*2 + 3, (int)height+1-border*2), 0,0, img.Width, img.Height, System.Drawing.GraphicsUnit.Pixel);
		}
	   }
	}
}
