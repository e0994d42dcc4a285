/*
 * Runs the application's main MDI window. The constructor builds the controls, registers the form
 * with WindowGenerator, shows a splash screen and starts a background thread that, after a pause,
 * marshals UpdateUI(true) back to the UI thread to close the splash. Worksheets, outputs and
 * graphs open as MDI children, each tied to a navigation ListView entry through its Tag, and two
 * handlers keep the list selection and the active child in step. File handlers open saved windows
 * by extension or import an Excel workbook sheet by sheet. The sample size handlers run a dialog,
 * read its cancel flag from the shared VarValTable and only then compute, while toolbar buttons
 * fire their matching menu items so both share one code path.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Diagnostics;

using FarPoint.Win.Spread;


using BlockA;


namespace CyriRel
{
/// <summary>
/// Main MDI container. Each child listed in the navigation panel is stored in its item's Tag, and
/// the selection and activation handlers use that link in both directions.
/// </summary>
public class CyriRelForm : System.Windows.Forms.Form
{
   /// <summary>
   /// Matches UpdateUI's signature, so a worker thread can hand that method to Control.Invoke and
   /// have it run on the thread that owns the form's controls.
   /// </summary>
   public delegate void UpdateUIDelegate(bool IsDataLoaded);

   /// <summary>
   /// Body of the background loader thread. It never touches a control directly: after its pause,
   /// its only UI effect goes through Invoke, which runs UpdateUI(true) on the UI thread to set
   /// "Done." and close the splash.
   /// </summary>
   private void LoadDlls()
    { 
        // Only this worker sleeps, so the UI thread keeps pumping messages while the splash stays
        // up for about four seconds after the thread starts.
        Thread.Sleep(4000);

        UpdateUIDelegate uiDelegate = new UpdateUIDelegate(UpdateUI);
        // Invoke takes the delegate's arguments as an object array matched by position, so this
        // one-element array fills UpdateUI's single bool parameter with a boxed true.
        object[] args1 = new object[1]                              ;
        args1[0] = (object)true                                     ;
        // Invoke is synchronous: the worker waits here until UpdateUI has returned on the UI
        // thread, and then the thread ends.
        this.Invoke(uiDelegate, args1)                              ;
    }



   /// <summary>
   /// Touches controls, so it must run on the UI thread. From a worker thread, go through Invoke as
   /// LoadDlls does.
   /// </summary>
   private  void UpdateUI(bool IsDataLoaded)
         {
            // True means loading has finished; false is the starting state the constructor sets
            // before the loader thread begins.
            if(IsDataLoaded == true)
            {
                statusBar1.Text = "Done.";
                // Guards the case where no splash screen was created.
                if (splashScreen != null)
                {
                    // The splash is closed only here, so it stays on screen until the loader
                    // thread calls back with true.
                    splashScreen.Close();
                }
            }
            else
            {
                // This text stays in the status bar from the constructor's call until the loader
                // thread's callback replaces it.
                statusBar1.Text = "Loading internal files ...";
            }

		}

      /// <summary>
      /// Windows Forms and the common file dialogs need a single-threaded apartment.
      /// </summary>
      [STAThread]
      static void Main()
      {
         // Application.Run shows the form and runs the message loop until the form closes; by then
         // the constructor has already shown the splash and started the loader thread.
         Application.Run(new CyriRelForm());
      }
      
      #region Instance Variables

      private System.Windows.Forms.MainMenu mainMenu1; 
      /// <summary>
      /// Container created in InitializeComponent and passed to both image lists, so disposing it
      /// in Dispose releases them together.
      /// </summary>
      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.MenuItem menuItem2;
      private System.Windows.Forms.MenuItem menuNewWorksheet;
      /// <summary>
      /// Public, so code outside this form can set the status text directly.
      /// </summary>
      public System.Windows.Forms.StatusBar statusBar1;

      /// <summary>
      /// Assigned in the constructor and closed by UpdateUI(true); it stays null only if the form
      /// is used without the constructor's splash step.
      /// </summary>
      private Splash splashScreen = null;
      /// <summary>
      /// Filled by the field initializer, which runs before the constructor body. The sample size
      /// handlers read their cancel flags from it, and the full precision toggle writes into it.
      /// </summary>
      private VarValTable varValTable = VarValTable.CreateInstance();
      /// <summary>
      /// Used as the window title and as the caption of the About, support and help message boxes.
      /// </summary>
      public string productName  = "ProUCL 4.1";
      /// <summary>
      /// Assigned in the constructor once richTextBox1 exists. The handlers below log through the
      /// static LogMessage methods and never read this field.
      /// </summary>
      private BlockA.LogMessage logMessage = null;

        private System.Windows.Forms.MenuItem menuOpenWorksheet;
        
        private System.Windows.Forms.MenuItem menuFile;

        private System.Windows.Forms.ImageList imageList1;

        private System.Windows.Forms.MenuItem menuExit;
        private System.Windows.Forms.MenuItem menuWindow;
        private System.Windows.Forms.MenuItem menuCascade;
        private System.Windows.Forms.MenuItem menuTileVertically;
        private System.Windows.Forms.MenuItem menuTileHorizontally;
        
        /// <summary>
        /// Source of the toolbar images; each ToolBarButton.ImageIndex, including the ICONS values
        /// set by the panel toggle, indexes into this list.
        /// </summary>
        private System.Windows.Forms.ImageList menuIconsImageList;
        private System.Windows.Forms.ToolBar menuToolbar;
        private System.Windows.Forms.ToolBarButton tbbNew;
        private System.Windows.Forms.ToolBarButton tbbOpen;
        /// <summary>
        /// Its image is switched between two ICONS values by menuPanelOnOff_Click to show whether
        /// the panels are hidden.
        /// </summary>
        private System.Windows.Forms.ToolBarButton tbbPanels;
        private System.Windows.Forms.ToolBarButton tbbCascade;
        private System.Windows.Forms.ToolBarButton tbbTileHorizontally;
        private System.Windows.Forms.ToolBarButton tbbTileVertically;
        private System.Windows.Forms.ToolBarButton tbbSeparator1;
        /// <summary>
        /// Its Checked state is the single record of whether the side and bottom panels are
        /// currently visible.
        /// </summary>
        private System.Windows.Forms.MenuItem menuPanelOnOff;
        private System.Windows.Forms.ToolBarButton tbbSeparator2;
        private System.Windows.Forms.TabControl tabControlNavigation;
        private System.Windows.Forms.TabPage tabPageLeftPanel;
        private System.Windows.Forms.TabControl tabControlBottomPanel;
        private System.Windows.Forms.TabPage tabPageLog;
        private System.Windows.Forms.MenuItem menuHelp;
        private System.Windows.Forms.MenuItem menuAboutProUCL;
        private System.Windows.Forms.ContextMenu logPanelContextMenu;
        private System.Windows.Forms.MenuItem menuLogPanelClearAll;
        private System.Windows.Forms.MenuItem menuTechnicalSupport;
        private System.Windows.Forms.MenuItem menuExitBar;
        private System.Windows.Forms.MenuItem menuLoadExcelData;
        /// <summary>
        /// Checked starts false and is flipped on each click, with the b_FULL_PRECISION entry
        /// written to match the new state.
        /// </summary>
        private System.Windows.Forms.MenuItem menuFullPrecisionOnOff;
        private System.Windows.Forms.MenuItem menuStatHelp;
        private System.Windows.Forms.MenuItem menuItemNumberSamples;
        private System.Windows.Forms.MenuItem menuNumberSamplesEstimateMean;
        private System.Windows.Forms.MenuItem menuNumberSamplesHT;
        private System.Windows.Forms.MenuItem menuNumberSamplesHTSS;
        private System.Windows.Forms.MenuItem menuNumberSamplesHTSS_tTest;
        private System.Windows.Forms.MenuItem menuNumberSamplesHTSS_Proportion;
        private System.Windows.Forms.MenuItem menuNumberSamplesHTSS_SignTest;
        private System.Windows.Forms.MenuItem menuNumberSamplesHTSS_WSR;
        private System.Windows.Forms.MenuItem menuNumberSamplesHT2S;
        private System.Windows.Forms.MenuItem menuNumberSamplesHT2S_tTest;
        private System.Windows.Forms.MenuItem menuNumberSamplesHT2S_WMW;
        private System.Windows.Forms.MenuItem menuNumberSamplesAcceptance;


        #region Standard Methods

        /// Initializes Instance
		public CyriRelForm()
		{
            // LogMessage wraps richTextBox1, so it must be created after InitializeComponent
            // builds that control.
            InitializeComponent();

            logMessage = new BlockA.LogMessage(richTextBox1);

            // set Window Title
            this.Text = productName;
            // Needs imageList1, which exists only after InitializeComponent, and must run before
            // any entry is added so every entry uses the details view and icon list.
            AddHeaders(listView1);
            // Until this runs, toolbar clicks do nothing, because the click handler acts only on
            // buttons whose Tag is a MenuItem.
            InitToolBarButtons();


            // instantiate guiGenerator
            WindowGenerator wg = WindowGenerator.GetInstance();
            // The generator needs this form before anything creates windows through it.
            // CyriRelForm_Load does so as soon as the form loads.
            wg.SetMainFormInstance(this);
            // The status bar shows the loading text until UpdateUI(true) runs, and that call also
            // closes the splash screen.
            UpdateUI(false);

              // Shown modelessly before Application.Run starts the message loop, and closed later
              // by UpdateUI(true) on the UI thread.
              splashScreen = new Splash();
              splashScreen.Show();

              // LoadDlls runs on a worker thread and reaches UpdateUI through Invoke.
              Thread loadThread = new Thread(new ThreadStart(LoadDlls));
              // A background thread does not keep the process alive, so closing the main window
              // during the pause ends the program without waiting for the sleep.
              loadThread.IsBackground = true;
              // Started only after splashScreen is assigned, so the callback's null check finds
              // the splash it has to close.
              loadThread.Start();

    }

		#endregion Standard Methods
        #region Initialization

        /// <summary>
        /// Sets up the navigation list as a single-column details view with small icons from
        /// imageList1; the ImageIndex given to each entry later indexes that list.
        /// </summary>
        private void AddHeaders(ListView listView)
        {
            // Keeps the selected entry highlighted while focus is in a child window.
            listView.HideSelection = false;
            // Column headers and SmallImageList icons are shown in the Details view, which is why
            // the view is set here before the column is added.
            listView.View = System.Windows.Forms.View.Details;
            listView.GridLines = false;
            listView.FullRowSelect = true;
            // With single selection, SelectedItems[0] in the selection handler is always the one
            // chosen entry.
            listView.MultiSelect = false;
            listView.SmallImageList = imageList1;
            ColumnHeader columnHeader1 = new ColumnHeader();
            columnHeader1.Text = "Name";
            // 148 pixels fits inside the 152-pixel wide list.
            columnHeader1.Width = 148;
            listView.Columns.Add(columnHeader1);
        }

        #endregion Initialization

        /// <summary>
        /// Standard dispose pattern: managed resources are released only when called with disposing
        /// true, not from a finalizer.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			// False means the call came from a finalizer, when other managed objects may already
			// be gone, so only the base class runs.
			if( disposing )
			{
				if(components != null)
				{
					// Components owns the two image lists created with it in InitializeComponent.
					components.Dispose();
				}
			}
			// The base class disposes the form's child controls and its window handle.
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
        /// <summary>
        /// Public, so code outside this form can write to or read from the log panel's text box.
        /// </summary>
        public System.Windows.Forms.RichTextBox richTextBox1;
        /// <summary>
        /// Public navigation list; every entry's Tag holds the window it stands for, and
        /// get_Unique_Name checks new names against the entries' texts.
        /// </summary>
        public System.Windows.Forms.ListView listView1;
        

		/// <summary>
		/// Builds every control, menu and toolbar button and wires their events, with layout
		/// suspended until the end. MergeOrder values group the File items (1 to 3, 48 to 49),
		/// Configure (60s), Number of Samples (70s and 80s), Window (900s) and Help (950s), so
		/// merged child menus land in those positions. Window's MdiList appends the open children.
		/// The title set here is replaced by the constructor, and tbbNew's string Tag is later
		/// replaced by InitToolBarButtons.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CyriRelForm));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuFile = new System.Windows.Forms.MenuItem();
            this.menuNewWorksheet = new System.Windows.Forms.MenuItem();
            this.menuOpenWorksheet = new System.Windows.Forms.MenuItem();
            this.menuLoadExcelData = new System.Windows.Forms.MenuItem();
            this.menuExitBar = new System.Windows.Forms.MenuItem();
            this.menuExit = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuPanelOnOff = new System.Windows.Forms.MenuItem();
            this.menuFullPrecisionOnOff = new System.Windows.Forms.MenuItem();
            this.menuItemNumberSamples = new System.Windows.Forms.MenuItem();
            this.menuNumberSamplesEstimateMean = new System.Windows.Forms.MenuItem();
            this.menuNumberSamplesHT = new System.Windows.Forms.MenuItem();
            this.menuNumberSamplesHTSS = new System.Windows.Forms.MenuItem();
            this.menuNumberSamplesHTSS_tTest = new System.Windows.Forms.MenuItem();
            this.menuNumberSamplesHTSS_Proportion = new System.Windows.Forms.MenuItem();
            this.menuNumberSamplesHTSS_SignTest = new System.Windows.Forms.MenuItem();
            this.menuNumberSamplesHTSS_WSR = new System.Windows.Forms.MenuItem();
            this.menuNumberSamplesHT2S = new System.Windows.Forms.MenuItem();
            this.menuNumberSamplesHT2S_tTest = new System.Windows.Forms.MenuItem();
            this.menuNumberSamplesHT2S_WMW = new System.Windows.Forms.MenuItem();
            this.menuNumberSamplesAcceptance = new System.Windows.Forms.MenuItem();
            this.menuWindow = new System.Windows.Forms.MenuItem();
            this.menuCascade = new System.Windows.Forms.MenuItem();
            this.menuTileVertically = new System.Windows.Forms.MenuItem();
            this.menuTileHorizontally = new System.Windows.Forms.MenuItem();
            this.menuHelp = new System.Windows.Forms.MenuItem();
            this.menuAboutProUCL = new System.Windows.Forms.MenuItem();
            this.menuStatHelp = new System.Windows.Forms.MenuItem();
            this.menuTechnicalSupport = new System.Windows.Forms.MenuItem();
            this.statusBar1 = new System.Windows.Forms.StatusBar();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.logPanelContextMenu = new System.Windows.Forms.ContextMenu();
            this.menuLogPanelClearAll = new System.Windows.Forms.MenuItem();
            this.listView1 = new System.Windows.Forms.ListView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.menuIconsImageList = new System.Windows.Forms.ImageList(this.components);
            this.menuToolbar = new System.Windows.Forms.ToolBar();
            this.tbbNew = new System.Windows.Forms.ToolBarButton();
            this.tbbOpen = new System.Windows.Forms.ToolBarButton();
            this.tbbSeparator1 = new System.Windows.Forms.ToolBarButton();
            this.tbbCascade = new System.Windows.Forms.ToolBarButton();
            this.tbbTileHorizontally = new System.Windows.Forms.ToolBarButton();
            this.tbbTileVertically = new System.Windows.Forms.ToolBarButton();
            this.tbbSeparator2 = new System.Windows.Forms.ToolBarButton();
            this.tbbPanels = new System.Windows.Forms.ToolBarButton();
            this.tabControlNavigation = new System.Windows.Forms.TabControl();
            this.tabPageLeftPanel = new System.Windows.Forms.TabPage();
            this.tabControlBottomPanel = new System.Windows.Forms.TabControl();
            this.tabPageLog = new System.Windows.Forms.TabPage();
            this.tabControlNavigation.SuspendLayout();
            this.tabPageLeftPanel.SuspendLayout();
            this.tabControlBottomPanel.SuspendLayout();
            this.tabPageLog.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuFile,
            this.menuItem2,
            this.menuItemNumberSamples,
            this.menuWindow,
            this.menuHelp});
            // 
            // menuFile
            // 
            this.menuFile.Index = 0;
            this.menuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuNewWorksheet,
            this.menuOpenWorksheet,
            this.menuLoadExcelData,
            this.menuExitBar,
            this.menuExit});
            this.menuFile.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuFile.Text = "&File";
            // 
            // menuNewWorksheet
            // 
            this.menuNewWorksheet.Index = 0;
            this.menuNewWorksheet.MergeOrder = 1;
            this.menuNewWorksheet.Text = "New";
            this.menuNewWorksheet.Click += new System.EventHandler(this.menuNewWorksheet_Click);
            // 
            // menuOpenWorksheet
            // 
            this.menuOpenWorksheet.Index = 1;
            this.menuOpenWorksheet.MergeOrder = 2;
            this.menuOpenWorksheet.Text = "Open ...";
            this.menuOpenWorksheet.Click += new System.EventHandler(this.menuOpenWorksheet_Click);
            // 
            // menuLoadExcelData
            // 
            this.menuLoadExcelData.Index = 2;
            this.menuLoadExcelData.MergeOrder = 3;
            this.menuLoadExcelData.Text = "Load Excel Data";
            this.menuLoadExcelData.Click += new System.EventHandler(this.menuLoadExcelData_Click);
            // 
            // menuExitBar
            // 
            this.menuExitBar.Index = 3;
            this.menuExitBar.MergeOrder = 48;
            this.menuExitBar.Text = "-";
            // 
            // menuExit
            // 
            this.menuExit.Index = 4;
            this.menuExit.MergeOrder = 49;
            this.menuExit.Text = "Exit";
            this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 1;
            this.menuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuPanelOnOff,
            this.menuFullPrecisionOnOff});
            this.menuItem2.MergeOrder = 60;
            this.menuItem2.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuItem2.Text = "C&onfigure";
            // 
            // menuPanelOnOff
            // 
            this.menuPanelOnOff.Checked = true;
            this.menuPanelOnOff.Index = 0;
            this.menuPanelOnOff.MergeOrder = 61;
            this.menuPanelOnOff.Text = "Panel On/Off";
            this.menuPanelOnOff.Click += new System.EventHandler(this.menuPanelOnOff_Click);
            // 
            // menuFullPrecisionOnOff
            // 
            this.menuFullPrecisionOnOff.Index = 1;
            this.menuFullPrecisionOnOff.MergeOrder = 62;
            this.menuFullPrecisionOnOff.Text = "Full Precision On ";
            this.menuFullPrecisionOnOff.Click += new System.EventHandler(this.menuFullPrecisionOnOff_Click);
            // 
            // menuItemNumberSamples
            // 
            this.menuItemNumberSamples.Index = 2;
            this.menuItemNumberSamples.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuNumberSamplesEstimateMean,
            this.menuNumberSamplesHT,
            this.menuNumberSamplesAcceptance});
            this.menuItemNumberSamples.MergeOrder = 70;
            this.menuItemNumberSamples.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuItemNumberSamples.Text = "Number of Samples";
            // 
            // menuNumberSamplesEstimateMean
            // 
            this.menuNumberSamplesEstimateMean.Index = 0;
            this.menuNumberSamplesEstimateMean.MergeOrder = 71;
            this.menuNumberSamplesEstimateMean.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuNumberSamplesEstimateMean.Text = "Estimate Mean";
            this.menuNumberSamplesEstimateMean.Click += new System.EventHandler(this.menuNumberSamplesEstimateMean_Click);
            // 
            // menuNumberSamplesHT
            // 
            this.menuNumberSamplesHT.Index = 1;
            this.menuNumberSamplesHT.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuNumberSamplesHTSS,
            this.menuNumberSamplesHT2S});
            this.menuNumberSamplesHT.MergeOrder = 72;
            this.menuNumberSamplesHT.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuNumberSamplesHT.Text = "Hypothesis Tests";
            // 
            // menuNumberSamplesHTSS
            // 
            this.menuNumberSamplesHTSS.Index = 0;
            this.menuNumberSamplesHTSS.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuNumberSamplesHTSS_tTest,
            this.menuNumberSamplesHTSS_Proportion,
            this.menuNumberSamplesHTSS_SignTest,
            this.menuNumberSamplesHTSS_WSR});
            this.menuNumberSamplesHTSS.MergeOrder = 73;
            this.menuNumberSamplesHTSS.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuNumberSamplesHTSS.Text = "Single Sample Tests";
            // 
            // menuNumberSamplesHTSS_tTest
            // 
            this.menuNumberSamplesHTSS_tTest.Index = 0;
            this.menuNumberSamplesHTSS_tTest.MergeOrder = 74;
            this.menuNumberSamplesHTSS_tTest.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuNumberSamplesHTSS_tTest.Text = "t-Test";
            this.menuNumberSamplesHTSS_tTest.Click += new System.EventHandler(this.menuNumberSamplesHTSS_tTest_Click);
            // 
            // menuNumberSamplesHTSS_Proportion
            // 
            this.menuNumberSamplesHTSS_Proportion.Index = 1;
            this.menuNumberSamplesHTSS_Proportion.MergeOrder = 75;
            this.menuNumberSamplesHTSS_Proportion.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuNumberSamplesHTSS_Proportion.Text = "Proportion";
            this.menuNumberSamplesHTSS_Proportion.Click += new System.EventHandler(this.menuNumberSamplesHTSS_Proportion_Click);
            // 
            // menuNumberSamplesHTSS_SignTest
            // 
            this.menuNumberSamplesHTSS_SignTest.Index = 2;
            this.menuNumberSamplesHTSS_SignTest.MergeOrder = 76;
            this.menuNumberSamplesHTSS_SignTest.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuNumberSamplesHTSS_SignTest.Text = "Sign Test";
            this.menuNumberSamplesHTSS_SignTest.Click += new System.EventHandler(this.menuNumberSamplesHTSS_SignTest_Click);
            // 
            // menuNumberSamplesHTSS_WSR
            // 
            this.menuNumberSamplesHTSS_WSR.Index = 3;
            this.menuNumberSamplesHTSS_WSR.MergeOrder = 77;
            this.menuNumberSamplesHTSS_WSR.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuNumberSamplesHTSS_WSR.Text = "Wilcoxon Signed Rank";
            this.menuNumberSamplesHTSS_WSR.Click += new System.EventHandler(this.menuNumberSamplesHTSS_WSR_Click);
            // 
            // menuNumberSamplesHT2S
            // 
            this.menuNumberSamplesHT2S.Index = 1;
            this.menuNumberSamplesHT2S.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuNumberSamplesHT2S_tTest,
            this.menuNumberSamplesHT2S_WMW});
            this.menuNumberSamplesHT2S.MergeOrder = 80;
            this.menuNumberSamplesHT2S.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuNumberSamplesHT2S.Text = "Two Sample Tests";
            // 
            // menuNumberSamplesHT2S_tTest
            // 
            this.menuNumberSamplesHT2S_tTest.Index = 0;
            this.menuNumberSamplesHT2S_tTest.MergeOrder = 81;
            this.menuNumberSamplesHT2S_tTest.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuNumberSamplesHT2S_tTest.Text = "t-Test";
            this.menuNumberSamplesHT2S_tTest.Click += new System.EventHandler(this.menuNumberSamplesHT2S_tTest_Click);
            // 
            // menuNumberSamplesHT2S_WMW
            // 
            this.menuNumberSamplesHT2S_WMW.Index = 1;
            this.menuNumberSamplesHT2S_WMW.MergeOrder = 82;
            this.menuNumberSamplesHT2S_WMW.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuNumberSamplesHT2S_WMW.Text = "Wilcoxon Mann-Whitney";
            this.menuNumberSamplesHT2S_WMW.Click += new System.EventHandler(this.menuNumberSamplesHT2S_WMW_Click);
            // 
            // menuNumberSamplesAcceptance
            // 
            this.menuNumberSamplesAcceptance.Index = 2;
            this.menuNumberSamplesAcceptance.MergeOrder = 85;
            this.menuNumberSamplesAcceptance.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuNumberSamplesAcceptance.Text = "Acceptance Sampling ";
            this.menuNumberSamplesAcceptance.Click += new System.EventHandler(this.menuNumberSamplesAcceptance_Click);
            // 
            // menuWindow
            // 
            this.menuWindow.Index = 3;
            this.menuWindow.MdiList = true;
            this.menuWindow.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuCascade,
            this.menuTileVertically,
            this.menuTileHorizontally});
            this.menuWindow.MergeOrder = 900;
            this.menuWindow.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuWindow.Text = "&Window";
            // 
            // menuCascade
            // 
            this.menuCascade.Index = 0;
            this.menuCascade.MergeOrder = 901;
            this.menuCascade.Text = "Cascade";
            this.menuCascade.Click += new System.EventHandler(this.menuCascade_Click);
            // 
            // menuTileVertically
            // 
            this.menuTileVertically.Index = 1;
            this.menuTileVertically.MergeOrder = 902;
            this.menuTileVertically.Text = "Tile Vertically";
            this.menuTileVertically.Click += new System.EventHandler(this.menuTileVertically_Click);
            // 
            // menuTileHorizontally
            // 
            this.menuTileHorizontally.Index = 2;
            this.menuTileHorizontally.MergeOrder = 903;
            this.menuTileHorizontally.Text = "Tile Horizontally";
            this.menuTileHorizontally.Click += new System.EventHandler(this.menuTileHorizontally_Click);
            // 
            // menuHelp
            // 
            this.menuHelp.Index = 4;
            this.menuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuAboutProUCL,
            this.menuStatHelp,
            this.menuTechnicalSupport});
            this.menuHelp.MergeOrder = 950;
            this.menuHelp.Text = "&Help";
            // 
            // menuAboutProUCL
            // 
            this.menuAboutProUCL.Index = 0;
            this.menuAboutProUCL.MergeOrder = 952;
            this.menuAboutProUCL.Text = "About ProUCL";
            this.menuAboutProUCL.Click += new System.EventHandler(this.menuAboutProUCL_Click);
            // 
            // menuStatHelp
            // 
            this.menuStatHelp.Index = 1;
            this.menuStatHelp.MergeOrder = 953;
            this.menuStatHelp.Text = "Statistical Help";
            this.menuStatHelp.Click += new System.EventHandler(this.menuStatHelp_Click);
            // 
            // menuTechnicalSupport
            // 
            this.menuTechnicalSupport.Index = 2;
            this.menuTechnicalSupport.MergeOrder = 955;
            this.menuTechnicalSupport.Text = "Technical Support";
            this.menuTechnicalSupport.Click += new System.EventHandler(this.menuTechnicalSupport_Click);
            // 
            // statusBar1
            // 
            this.statusBar1.Location = new System.Drawing.Point(0, 618);
            this.statusBar1.Name = "statusBar1";
            this.statusBar1.Size = new System.Drawing.Size(994, 16);
            this.statusBar1.TabIndex = 5;
            // 
            // richTextBox1
            // 
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox1.ContextMenu = this.logPanelContextMenu;
            this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.richTextBox1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richTextBox1.Location = new System.Drawing.Point(0, 0);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(822, 82);
            this.richTextBox1.TabIndex = 11;
            this.richTextBox1.Text = "";
            // 
            // logPanelContextMenu
            // 
            this.logPanelContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuLogPanelClearAll});
            // 
            // menuLogPanelClearAll
            // 
            this.menuLogPanelClearAll.Index = 0;
            this.menuLogPanelClearAll.Text = "Clear All";
            this.menuLogPanelClearAll.Click += new System.EventHandler(this.menuLogPanelClearAll_Click);
            // 
            // listView1
            // 
            this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listView1.Dock = System.Windows.Forms.DockStyle.Left;
            this.listView1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listView1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(152, 557);
            this.listView1.TabIndex = 13;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // menuIconsImageList
            // 
            this.menuIconsImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.menuIconsImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("menuIconsImageList.ImageStream")));
            this.menuIconsImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // menuToolbar
            // 
            this.menuToolbar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.tbbNew,
            this.tbbOpen,
            this.tbbSeparator1,
            this.tbbCascade,
            this.tbbTileHorizontally,
            this.tbbTileVertically,
            this.tbbSeparator2,
            this.tbbPanels});
            this.menuToolbar.DropDownArrows = true;
            this.menuToolbar.ImageList = this.menuIconsImageList;
            this.menuToolbar.Location = new System.Drawing.Point(0, 0);
            this.menuToolbar.Name = "menuToolbar";
            this.menuToolbar.ShowToolTips = true;
            this.menuToolbar.Size = new System.Drawing.Size(994, 28);
            this.menuToolbar.TabIndex = 15;
            this.menuToolbar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.menuToolbar_ButtonClick);
            // 
            // tbbNew
            // 
            this.tbbNew.ImageIndex = 2;
            this.tbbNew.Tag = "menuNew";
            this.tbbNew.ToolTipText = "New";
            // 
            // tbbOpen
            // 
            this.tbbOpen.ImageIndex = 3;
            this.tbbOpen.ToolTipText = "Open";
            // 
            // tbbSeparator1
            // 
            this.tbbSeparator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbbCascade
            // 
            this.tbbCascade.ImageIndex = 4;
            this.tbbCascade.ToolTipText = "Cascade";
            // 
            // tbbTileHorizontally
            // 
            this.tbbTileHorizontally.ImageIndex = 6;
            this.tbbTileHorizontally.ToolTipText = "Tile horizontally";
            // 
            // tbbTileVertically
            // 
            this.tbbTileVertically.ImageIndex = 5;
            this.tbbTileVertically.ToolTipText = "Tile vertically";
            // 
            // tbbSeparator2
            // 
            this.tbbSeparator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbbPanels
            // 
            this.tbbPanels.ImageIndex = 1;
            // 
            // tabControlNavigation
            // 
            this.tabControlNavigation.Controls.Add(this.tabPageLeftPanel);
            this.tabControlNavigation.Dock = System.Windows.Forms.DockStyle.Left;
            this.tabControlNavigation.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControlNavigation.Location = new System.Drawing.Point(0, 28);
            this.tabControlNavigation.Name = "tabControlNavigation";
            this.tabControlNavigation.SelectedIndex = 0;
            this.tabControlNavigation.Size = new System.Drawing.Size(160, 590);
            this.tabControlNavigation.TabIndex = 17;
            // 
            // tabPageLeftPanel
            // 
            this.tabPageLeftPanel.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageLeftPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tabPageLeftPanel.Controls.Add(this.listView1);
            this.tabPageLeftPanel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabPageLeftPanel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.tabPageLeftPanel.Location = new System.Drawing.Point(4, 25);
            this.tabPageLeftPanel.Name = "tabPageLeftPanel";
            this.tabPageLeftPanel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tabPageLeftPanel.Size = new System.Drawing.Size(152, 561);
            this.tabPageLeftPanel.TabIndex = 0;
            this.tabPageLeftPanel.Text = "Navigation Panel";
            // 
            // tabControlBottomPanel
            // 
            this.tabControlBottomPanel.Controls.Add(this.tabPageLog);
            this.tabControlBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tabControlBottomPanel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControlBottomPanel.Location = new System.Drawing.Point(160, 503);
            this.tabControlBottomPanel.Name = "tabControlBottomPanel";
            this.tabControlBottomPanel.Padding = new System.Drawing.Point(29, 3);
            this.tabControlBottomPanel.SelectedIndex = 0;
            this.tabControlBottomPanel.Size = new System.Drawing.Size(834, 115);
            this.tabControlBottomPanel.TabIndex = 18;
            // 
            // tabPageLog
            // 
            this.tabPageLog.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tabPageLog.Controls.Add(this.richTextBox1);
            this.tabPageLog.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabPageLog.Location = new System.Drawing.Point(4, 25);
            this.tabPageLog.Name = "tabPageLog";
            this.tabPageLog.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tabPageLog.Size = new System.Drawing.Size(826, 86);
            this.tabPageLog.TabIndex = 0;
            this.tabPageLog.Text = "Log Panel";
            // 
            // CyriRelForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(994, 655);
            this.Controls.Add(this.tabControlBottomPanel);
            this.Controls.Add(this.tabControlNavigation);
            this.Controls.Add(this.menuToolbar);
            this.Controls.Add(this.statusBar1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.Menu = this.mainMenu1;
            this.Name = "CyriRelForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "productName";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.MdiChildActivate += new System.EventHandler(this.Form1_MdiChildActivate);
            this.Load += new System.EventHandler(this.CyriRelForm_Load);
            this.tabControlNavigation.ResumeLayout(false);
            this.tabPageLeftPanel.ResumeLayout(false);
            this.tabControlBottomPanel.ResumeLayout(false);
            this.tabPageLog.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
      #endregion
      #region Construction
  
      /// <summary>
      /// 256 columns by 65536 rows are the sheet limits of the .xls format.
      /// </summary>
      public static int DEFAULT_COLUMN_SIZE = 256;
      public static int DEFAULT_ROW_SIZE    = 65536;
      public static int MAX_COLUMN_SIZE = 256;
      public static int MAX_ROW_SIZE    = 65536;
      /// <summary>
      /// Instance copies of the defaults; the .wst open path passes these to the Worksheet
      /// constructor, so changing them changes the size of worksheets opened afterwards.
      /// </summary>
      public int ROW_SIZE    = DEFAULT_ROW_SIZE;
      public int COLUMN_SIZE = DEFAULT_COLUMN_SIZE;

      /// <summary>
      /// Returns the base name without extension, while the list holds titles with extension,
      /// compared case-insensitively. With "WorkSheet.wst" and "WorkSheet_a.wst" listed,
      /// "WorkSheet" gives "WorkSheet_b". With an empty list or a free name the base name is
      /// returned as is, and if "_a" to "_z" are all taken the base name is returned unchanged.
      /// </summary>
      private string get_Unique_Name(string name, string extension)
      {
        // Read once, as nothing in this method adds or removes entries while it scans.
        int count = listView1.Items.Count;
        string windowtitle = name + extension;
        char byte_letter;

        ListViewItem listViewItem;
        int i;
        bool same_name_exist = false;

        for (i = 0; i < count; i++)
        {
            listViewItem = listView1.Items[i];
            // Both sides are upper-cased, so "worksheet.WST" counts as taken when "WorkSheet.wst"
            // is the candidate.
            if (windowtitle.ToUpper() == listViewItem.Text.ToUpper())
            {
                same_name_exist = true;
                break;
            }
        }
        // The bare name is free, so no suffix is added.
        if (!same_name_exist)
            return name;
        // Tries the letters in order and returns the first free one, so with "_a" and "_c" taken
        // it returns "_b".
        for (byte_letter = 'a'; (byte_letter <= 'z'); byte_letter++)
        {
            windowtitle = name + "_" + (byte_letter) + extension;
            // Reset for each candidate; the inner loop has no break and scans every entry before
            // the candidate is judged.
            same_name_exist = false;
            for (i = 0; i < count; i++)
            {
                listViewItem = listView1.Items[i];
                if (windowtitle.ToUpper() == listViewItem.Text.ToUpper())
                    same_name_exist = true;
            }
            if (!same_name_exist)
                return name + "_" + (byte_letter);
        }
        return name;
      }
      /// <summary>
      /// Creates a new empty worksheet through WindowGenerator, which also lists it, under a name
      /// made unique against the navigation list.
      /// </summary>
      private void menuNewWorksheet_Click(object sender, System.EventArgs e)
      {
          // The base name is made unique against the navigation list, and CreateWindow receives it
          // without ".wst".
          string szName = get_Unique_Name("WorkSheet", ".wst");
          // The cast assumes WindowGenerator returns a Worksheet for WINDOW_TYPE.WORKSHEET; any
          // other type would throw InvalidCastException here.
          Worksheet ws = (Worksheet)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.WORKSHEET, szName);
          ws.Show();
          BlockA.LogMessage.LogInformation("worksheet.wst created!");

          // Called after Show, as on every path in this form that shows a worksheet, and before
          // Focus.
          ws.Update_Worksheet_Menu();
          ws.Focus();
      }

      private void menuExit_Click(object sender, System.EventArgs e)
      {
          // Closing the main form also closes its MDI children and ends Application.Run, which
          // returns from Main.
          this.Close();
      }

      private void menuCascade_Click(object sender, System.EventArgs e)
      {
          // LayoutMdi arranges only this container's MDI children; the docked panels keep their
          // place.
          this.LayoutMdi(MdiLayout.Cascade);        
      }

      private void menuTileVertically_Click(object sender, System.EventArgs e)
      {
          this.LayoutMdi(MdiLayout.TileVertical);
      }

      private void menuTileHorizontally_Click(object sender, System.EventArgs e)
      {
          this.LayoutMdi(MdiLayout.TileHorizontal);
      }

      #endregion Construction
      #region Menu Event Handlers

      /// <summary>
      /// Also raised when code sets an entry's Selected, as the activation handler and the open
      /// paths do, so it is the single place where picking an entry brings its window forward.
      /// </summary>
      private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
      {
          
            // The selection count is zero while one entry is deselected before the next is
            // selected, so the handler returns then. It also returns when the list holds more than
            // 30 entries, and then picking an entry brings no window forward.
            if (listView1.SelectedIndices.Count <= 0 || listView1.Items.Count > 30)
            {
                return;

            }
      
            
            // MultiSelect is off, so this is the only selected item.
            ListViewItem item = listView1.SelectedItems[0];
            // An entry whose Tag is null or of another type passes none of the checks below, and
            // nothing is activated.
            Object frm = item.Tag;
              
            // Tag holds the child window itself, and any other tag type is ignored. Only
            // worksheets refresh the worksheet menu before taking focus.
            if (frm is Worksheet)
            {
                Worksheet ws = (Worksheet)frm;
                ws.Update_Worksheet_Menu();
                ws.Activate();
            }
            if (frm is Output)
            {
                Output ot = (Output)frm;
                ot.Activate();
            }
            if (frm is Graph)
            {
                Graph gs = (Graph)frm;
                gs.Activate();
            }
      }

      private void Form1_MdiChildActivate(object sender, System.EventArgs e)
      {
          // Keeps the list selection in step with the active MDI child by comparing each Tag
          // reference with ActiveMdiChild. Setting Selected raises SelectedIndexChanged, which
          // focuses that same child again. If no entry matches, the selection is left as it was.
          foreach (ListViewItem item in listView1.Items)
          {
              // Compares object references. When the last child closes, ActiveMdiChild is null,
              // and only an entry with a null Tag could then match.
              if (item.Tag == this.ActiveMdiChild)
              {
                  item.Selected = true;
                  // Moves keyboard focus to the list, so the chosen entry is drawn as the focused
                  // selection.
                  listView1.Select();
                  break;
              }
          }
      }

  
      /// <summary>
      /// Opens a chosen file by its extension through four separate checks. EndsWith is
      /// case-sensitive, so only lower-case extensions pick a branch, and a path matching none
      /// opens nothing.
      /// </summary>
      private void menuOpenWorksheet_Click(object sender, System.EventArgs e)
      {

          string openFileName =LoadFileDialog();

          // Null means the dialog was not confirmed, and nothing is opened.
          if (openFileName != null)
          {
              if (openFileName.EndsWith(".xls"))
                {
                    if (openFileName == "Operation Canceled by User")
                    {
                        BlockA.LogMessage.LogInformation("Load Excel File Operation Canceled by User");
                        return;
                    }
                    if (openFileName == "Unable to open file")
                    {
                        BlockA.LogMessage.LogError("Unable to Open Excel File");
                        return;
                    }


                    // The window is named with the full chosen path, extension included, unlike
                    // Load Excel Data, which drops the ".xls".
                    Worksheet ws = (Worksheet)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.WORKSHEET, openFileName);
                    ws.Show();
                    // The sheet data is loaded after the window is shown, into the window the
                    // generator created.
                    ws.LoadExcel(openFileName);
                    BlockA.LogMessage.LogInformation(openFileName + " was imported into " + openFileName);
                    ws.Update_Worksheet_Menu();
                    ws.Focus();
              }
              // Saved worksheets, outputs and graphs are built here directly rather than through
              // WindowGenerator, so their navigation entry is added here too. Window and entry
              // appear only when the load returned true.
              if (openFileName.EndsWith(".wst"))
              {
                    // Uses the current ROW_SIZE and COLUMN_SIZE, which default to 65536 rows by
                    // 256 columns.
                    Worksheet ws = new Worksheet(productName, ROW_SIZE, COLUMN_SIZE);
                    bool isCreated = ws.WorkSheetLoadFile(openFileName);

                    if (isCreated == true)
                    {

                        // MdiParent is set before Show so the window opens inside this container
                        // instead of as a separate top-level window.
                        ws.MdiParent = this;
                        ws.Show();
                        // The entry text comes from the window's ToString, the Tag links back to
                        // the window for the selection handler, and the ICONS value picks its icon
                        // in imageList1.
                        ListViewItem li = new ListViewItem(ws.ToString());
                        li.Tag = ws;
                        li.ImageIndex = (int)ICONS.WORKSHEET;
                        listView1.Items.Add(li);
                        // Selecting the new entry raises SelectedIndexChanged, which activates the
                        // worksheet just shown.
                        li.Selected = true;
                        listView1.Select();
                    }
              }
              if (openFileName.EndsWith(".ost"))
              {
              
                    // Unlike the worksheet, an output is built without arguments, and all of its
                    // content comes from OutputLoadFile.
                    Output os = new Output();
                    bool isCreated = os.OutputLoadFile(openFileName);
               

                    if (isCreated == true)
                    {

                        os.MdiParent = this;
                        os.Show();
                        ListViewItem li = new ListViewItem(os.ToString());
                        li.Tag = os;
                        li.ImageIndex = (int)ICONS.OUTPUT;
                        listView1.Items.Add(li);
                        li.Selected = true;
                        listView1.Select();
                    }
              }
              if (openFileName.EndsWith(".gst"))
              {
                
                    // Built without arguments, like the output; its content comes only from
                    // GraphLoadFile.
                    Graph gs = new Graph();
                    bool isCreated = gs.GraphLoadFile(openFileName);
                    
                    if (isCreated == true)
                    {

                        gs.MdiParent = this;
                        gs.Show();
                        ListViewItem li = new ListViewItem(gs.ToString());
                        li.Tag = gs;
                        li.ImageIndex = (int)ICONS.GRAPH;
                        listView1.Items.Add(li);
                        li.Selected = true;
                        listView1.Select();
                    }
              }
          }
      }

      
      /// <summary>
      /// Returns the chosen path on OK and null for any other dialog result.
      /// </summary>
      public string LoadFileDialog()
      {
        
        // open file dialog on file menu
          OpenFileDialog openDialog = new OpenFileDialog();
          // Four description and pattern pairs, so the user can switch the visible file type but
          // chooses one file of one type.
          openDialog.Filter = "Excel Files (.xls)|*.xls|Worksheet files (*.wst)|*.wst|output files (*.ost)|*.ost|graph files (*.gst)|*.gst";
          openDialog.FilterIndex = 0;
          // With CheckFileExists on, the dialog itself refuses a name that does not exist, so an
          // OK result names an existing file.
          openDialog.CheckPathExists = true;
          openDialog.CheckFileExists = true;
          openDialog.DereferenceLinks = true;
          openDialog.Multiselect = false;
          openDialog.Title = "Open";
          // With RestoreDirectory false, the dialog may leave the process's current directory at
          // the folder the user browsed to.
          openDialog.RestoreDirectory = false;
         
          
          // ShowDialog is modal and blocks this handler until the dialog closes.
          if (openDialog.ShowDialog() == DialogResult.OK)
          {
              // file was selected by user
              return openDialog.FileName;
          }
          return null;
      }

      #endregion Menu Event Handlers
      #region ToolBar
      /// <summary>
      /// Forwards a toolbar click to the menu item stored in the clicked button's Tag.
      /// </summary>
      private void menuToolbar_ButtonClick(object sender,
          System.Windows.Forms.ToolBarButtonClickEventArgs e)
      {
          // Each button carries its matching MenuItem in Tag, so a click runs the menu's handler
          // through PerformClick. Separators, and any button whose Tag is not a MenuItem, do
          // nothing.
          MenuItem menu = e.Button.Tag as MenuItem;
          // The as cast yields null for separators, whose Tag is never set, and for any Tag that
          // is not a MenuItem.
          if (menu != null)
          {
              // PerformClick raises the item's Click, so the toolbar runs exactly the menu
              // handler, including the panel toggle's Checked flip.
              menu.PerformClick();
          }
          
      }

      /// <summary>
      /// Must run after InitializeComponent, which leaves tbbNew.Tag as a plain string that the
      /// toolbar click would ignore. Open, Panels, Cascade and both Tile buttons also get their
      /// menu item only here.
      /// </summary>
      private void InitToolBarButtons()
      {
          // Each line pairs a button with the menu item whose Click it should raise; the two
          // separators keep a null Tag.
          tbbNew.Tag = menuNewWorksheet;
          tbbOpen.Tag = menuOpenWorksheet;
          tbbPanels.Tag = menuPanelOnOff;
          tbbCascade.Tag = menuCascade;
          tbbTileHorizontally.Tag = menuTileHorizontally;
          tbbTileVertically.Tag = menuTileVertically;
      }
      #endregion
      private void menuPanelOnOff_Click(object sender, System.EventArgs e)
      {
          // Checked means the panels are visible now. It starts true in the designer and is
          // flipped only after the controls are updated, and the toolbar button reaches this same
          // handler, so both stay in step.
          if (menuPanelOnOff.Checked)
          {
              // Hidden state shows the highlighted arrow, while the branch below restores the
              // plain arrow.
              tbbPanels.ImageIndex = (int)ICONS.HIGHLIGHTED_ARROW;
              // listView1 and richTextBox1 sit inside the tab controls, so hiding the parents
              // already hides them; setting them too keeps their own Visible flags matching.
              this.listView1.Visible = false;
              tabControlNavigation.Visible = false;
              tabControlBottomPanel.Visible = false;
              richTextBox1.Visible = false;         
              statusBar1.Visible = false;           
          }

          else
          {
              tbbPanels.ImageIndex = (int)ICONS.ARROW;
              this.listView1.Visible = true;
              tabControlNavigation.Visible = true;
              tabControlBottomPanel.Visible = true;
              richTextBox1.Visible = true;
              statusBar1.Visible = true;
          }
                  
          menuPanelOnOff.Checked = !menuPanelOnOff.Checked;

          // Pushes the new Checked state into every child's copy of the menu.
          Show_Menu_State();
      }

      /// <summary>
      /// The flip happens before the read, so the stored flag equals the new state: unchecked
      /// before the click gives Checked true and b_FULL_PRECISION true.
      /// </summary>
      private void menuFullPrecisionOnOff_Click(object sender, System.EventArgs e)
      {
          menuFullPrecisionOnOff.Checked = !menuFullPrecisionOnOff.Checked;
          if (menuFullPrecisionOnOff.Checked)
          {
              // The flag lives in varValTable, where code holding the same table can read it; this
              // form never reads it back.
              varValTable[VAR.b_FULL_PRECISION]= true;          
              menuFullPrecisionOnOff.Text = "Full Precision";
          }
          else
          {
              varValTable[VAR.b_FULL_PRECISION] = false;
              menuFullPrecisionOnOff.Text = "Full Precision";
          }
          Show_Menu_State();
      }

      /// <summary>
      /// Under Mono each child shows a copy of this window's menu, which does not follow its later changes.
      /// </summary>
      private void Show_Menu_State()
      {
          // MdiChildren includes every child, outputs and graphs as well as worksheets, and each
          // one is handed to Worksheet.Copy_Menu_State.
          foreach (Form child in this.MdiChildren)
              Worksheet.Copy_Menu_State(this.Menu, child, false);
      }

      /// <summary>
      /// Public static, and set only for the duration of the multi-sheet import loop in
      /// menuLoadExcelData_Click.
      /// </summary>
      public static bool IMPORT_EXCELL_FLAG=false;
      //menuNumberSamplesEstimateMean
      private void menuNumberSamplesEstimateMean_Click(object sender, System.EventArgs e)
      {
          // The cancel flag is read right after CreateGUI returns, so the dialog must have written
          // it by then. Every sample size handler below follows this same order: build the dialog,
          // read its flag, then compute or log.
          GUIGenerator guiGen = GUIGenerator.CreateInstance();
          // Builds the estimate mean dialog; the cancel flag for this dialog type is read on the
          // next line.
          guiGen.CreateGUI(GUITYPE.SAMPLE_SIZES_ESTIMATE_MEAN);
          // An unboxing cast, so the table entry must hold a bool or InvalidCastException is
          // thrown.
          bool SrcNumberSamplesEstimateMeancanceled = (bool)varValTable[VAR.b_SAMPLE_SIZES_ESTIMATE_MEAN_CANCELED];
          //ensure ok was clicked and do statistics
          if (! SrcNumberSamplesEstimateMeancanceled)
          {
              // Built without arguments; this handler passes it no values and only picks which
              // computation it runs.
              FormatNumberSamples FormatNS = new FormatNumberSamples();
              FormatNS.Sample_Size_Estimate_Mean();
          }
          else
          {
              BlockA.LogMessage.LogInformation("Sample Sise for Estimated Mean canceled by User!");
          }


      }

      //menuNumberSamplesHTSS_tTest
      private void menuNumberSamplesHTSS_tTest_Click(object sender, System.EventArgs e)
      {
          GUIGenerator guiGen = GUIGenerator.CreateInstance();
          guiGen.CreateGUI(GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_T_TEST);
          // Each handler pairs one GUITYPE with its own cancel key; reading another dialog's key
          // here would act on a stale flag.
          bool SrcNumberSamplesEstimateMeancanceled = (bool)varValTable[VAR.b_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_T_TEST_CANCELED];
          //ensure ok was clicked and do statistics
          if (!SrcNumberSamplesEstimateMeancanceled)
          {
              FormatNumberSamples FormatNS = new FormatNumberSamples();
              FormatNS.Sample_Size_Hypothesis_Tests_SST_T_Test();
          }
          else
          {
              BlockA.LogMessage.LogInformation("Sample Sise for Single Sided Hypothesis t Test canceled by User!");
          }

      }
      //menuNumberSamplesHTSS_Proportion
      private void menuNumberSamplesHTSS_Proportion_Click(object sender, System.EventArgs e)
      {
          GUIGenerator guiGen = GUIGenerator.CreateInstance();
          // Single sample proportion dialog, paired with the PROPORTION cancel key read below.
          guiGen.CreateGUI(GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_PROPORTION);
          bool canceled = (bool)varValTable[VAR.b_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_PROPORTION_CANCELED];
          //ensure ok was clicked and do statistics
          if (!canceled)
          {
              FormatNumberSamples FormatNS = new FormatNumberSamples();
              FormatNS.Sample_Size_Hypothesis_Tests_SST_Proportion();
          }
          else
          {
              BlockA.LogMessage.LogInformation("Sample Sise for Single Sided Hypothesis Proportion Test canceled by User!");
          }
      }

      //menuNumberSamplesHTSS_SignTest
      private void menuNumberSamplesHTSS_SignTest_Click(object sender, System.EventArgs e)
      {
          GUIGenerator guiGen = GUIGenerator.CreateInstance();
          // Sign test dialog, paired with the SIGN_TEST cancel key read below.
          guiGen.CreateGUI(GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_SIGN_TEST);
          bool canceled = (bool)varValTable[VAR.b_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_SIGN_TEST_CANCELED];
          //ensure ok was clicked and do statistics
          if (!canceled)
          {
              FormatNumberSamples FormatNS = new FormatNumberSamples();
              FormatNS.Sample_Size_Hypothesis_Tests_SST_Sign_Test();
          }
          else
          {
              BlockA.LogMessage.LogInformation("Sample Sise for Single Sided Hypothesis Sign Test canceled by User!");
          }
      }

      //menuNumberSamplesHTSS_WSR
      private void menuNumberSamplesHTSS_WSR_Click(object sender, System.EventArgs e)
      {
          GUIGenerator guiGen = GUIGenerator.CreateInstance();
          // Wilcoxon signed rank dialog, paired with the WSR_TEST cancel key read below.
          guiGen.CreateGUI(GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_WSR_TEST);
          bool canceled = (bool)varValTable[VAR.b_SAMPLE_SIZES_HYPOTHESIS_TESTS_SST_WSR_TEST_CANCELED];
          //ensure ok was clicked and do statistics
          if (!canceled)
          {
              FormatNumberSamples FormatNS = new FormatNumberSamples();
              FormatNS.Sample_Size_Hypothesis_Tests_SST_WSR_Test();
          }
          else
          {
              BlockA.LogMessage.LogInformation("Sample Sise for Single Sided Hypothesis WSR Test canceled by User!");
          }
      }

      //menuNumberSamplesHT2S_tTest
      private void menuNumberSamplesHT2S_tTest_Click(object sender, System.EventArgs e)
      {
          GUIGenerator guiGen = GUIGenerator.CreateInstance();
          // Two sample t-test dialog, paired with the 2ST_T_TEST cancel key read below.
          guiGen.CreateGUI(GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_T_TEST);
          bool canceled = (bool)varValTable[VAR.b_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_T_TEST_CANCELED];
          //ensure ok was clicked and do statistics

          if (!canceled)
          {
              FormatNumberSamples FormatNS = new FormatNumberSamples();
              FormatNS.Sample_Size_Hypothesis_Tests_2ST_T_Test();
          }
          else
          {
              BlockA.LogMessage.LogInformation("Sample Sise for Two Sided Hypothesis t Test canceled by User!");
          }
      }

      //menuNumberSamplesHT2S_WMW
      private void menuNumberSamplesHT2S_WMW_Click(object sender, System.EventArgs e)
      {
          GUIGenerator guiGen = GUIGenerator.CreateInstance();
          // Two sample Wilcoxon Mann-Whitney dialog, paired with the 2ST_WMW_TEST cancel key read
          // below.
          guiGen.CreateGUI(GUITYPE.SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_WMW_TEST);
          bool canceled = (bool)varValTable[VAR.b_SAMPLE_SIZES_HYPOTHESIS_TESTS_2ST_WMW_TEST_CANCELED];
          //ensure ok was clicked and do statistics
          if (!canceled)
          {
              FormatNumberSamples FormatNS = new FormatNumberSamples();
              FormatNS.Sample_Size_Hypothesis_Tests_2ST_WMW_Test();
          }
          else
          {
              BlockA.LogMessage.LogInformation("Sample Sise for Two Sided Hypothesis Wilcoxon-Mann-Whitney Test canceled by User!");
          }
      }
      
      //menuNumberSamplesAcceptance
      private void menuNumberSamplesAcceptance_Click(object sender, System.EventArgs e)
      {
          GUIGenerator guiGen = GUIGenerator.CreateInstance();
          // Acceptance sampling dialog, paired with the ACCEPTANCE cancel key read below.
          guiGen.CreateGUI(GUITYPE.SAMPLE_SIZES_ACCEPTANCE);
          bool SrcNumberSamplesAcceptancecanceled = (bool)varValTable[VAR.b_SAMPLE_SIZES_ACCEPTANCE_CANCELED];
          //ensure ok was clicked and do statistics

          if (!SrcNumberSamplesAcceptancecanceled)
          {
              FormatNumberSamples FormatNS = new FormatNumberSamples();
              FormatNS.Sample_Size_Acceptance_Sampling();
          }
          else
          {
              BlockA.LogMessage.LogInformation("Sample Sise for Discrete Samples canceled by User!");
          }

      }
      //menuAboutProUCL
      private void menuAboutProUCL_Click(object sender, System.EventArgs e)
      {
          // Help, About shows this message, with productName as the box caption.
          About_ProUCL_41();
      }

      private void About_ProUCL_40()
      {
          MessageBox.Show ( "                                                                                    ProUCL Version 4.0\n                                                                                     (Version 4.00.07)\n\n" +
              "ProUCL 4.00.07, an upgrade of ProUCL 4.00.05 is a comprehensive statistical software package equipped with rigorous statistical and graphical\n" +
              "methods needed to address environmental sampling and statistical issues described in various CERCLA and RCRA guidance documents. Specifically,\n" +
              "ProUCL 4.00.07 (and its earlier versions) provides defensible statistical methods to address statistical issues originating from exposure and risk\n" +
              "assessment studies, background (e.g., reference area, upgradient wells) area and site (e.g., survey units, areas of concern, monitoring wells)\n" +
              "evaluations and comparison studies. Environmental decisions are often made based upon upper limits including upper confidence limits (UCLs), upper\n" +
              "prediction limits (UPLs) and upper tolerance limits (UTLs). ProUCL provides defensible and rigorous parametric and nonparametric (including computer\n" +
              "intensive bootstrap methods) methods to compute these decision making upper limits based upon full uncensored data sets and left-censored data sets\n" +
              "consisting of nondetects (NDs) with multiple detection limits.  In addition to simple substitution methods, Kaplan-Meier (KM) method and Regression\n" +
              "on Order Statistics (ROS) methods are also available in ProUCL to compute various decision-making statistics. Version 4.00.07 of ProUCL can also be\n" +
              "used to compute parametric UPLs and UTLs based upon gamma distributed data sets.\n\n" +
              "ProUCL offers single sample (e.g., Sign test, test for proportions) and two sample (e.g., t-test, Wilcoxon Rank Sum (WRS) test, Gehan and Quantile\n" +
              "tests) hypotheses testing approaches for both full data sets and for data sets consisting of NDs with multiple detection limits (e.g., Gehan test).\n" +
              "Two sample hypotheses testing approaches are often used to perform reference area versus survey unit comparisons, to compare concentrations of two\n" +
              "or more site areas of concern (AOCs), or to compare concentrations of two or more monitoring wells (MWs). " +
              "Single sample tests (e.g., proportion test)\n" +
              "and upper limits such as UTLs and UPLs can be used to perform intra-well comparisons as described in RCRA documents.\n\n" +
              "The Sample Size determination module of ProUCL 4.00.06 has a straight forward mechanism to enter the desired/pre-specified decision parameters/DQOs\n" +
              "needed to compute minimum sample size(s) for the selected statistical application (e.g., Sign test, WRS test).  Both parametric (assuming normality)\n" +
              "and nonparametric (e.g., Sign test) sample size determination methods as described in  CERCLA, RCRA, and MARSIMM guidance documents are available\n" +
              "in ProUCL 4.00.06.  The sample size determination methods are available for most of the parametric and nonparametric single sample (e.g., Sign test,\n" +
              "test for proportion) and two sample (e.g., t-test, WRS test) hypotheses testing approaches as incorporated in ProUCL 4.0. Additionally, sample size\n" +
              "determination methods are also available for acceptance sampling used in RCRA applications such as sampling of drums consisting of hazardous waste.\n\n" +
              "U.S. Environmental Protection Agency (EPA). 1989. Methods for Evaluating the Attainment of Cleanup Standards,\n" +
              "Vol. 1, Soils and Solid Media. Publication EPA 230/2-89/042.\n\n" +
              "U.S. Environmental Protection Agency (EPA). 1992. Statistical Analysis of Ground-water Monitoring Data at RCRA Facilities.\n" +
              "Addendum to Interim Final Guidance. Washington DC: Office of Solid Waste. July 1992.\n\n" +
              "U.S. Environmental Protection Agency (EPA), U.S. Nuclear Regulatory Commission, et al. 2000 Multi Agency Radiation Survey and Site Investigation Manual (MARSSIM). Revision 1. EPA 402-R-97-016.  Available at http://www.epa.gov/radiation/marssim/ or from http://bookstore.gpo.gov/index.html (GPO Stock Number for Revision 1 is 052 020 00814 1).\n\n" +
              "USEPA. 2002a. Calculating Upper Confidence Limits for Exposure Point Concentrations at Hazardous Waste Sites.\n" +
              "OSWER 9285.6-10. December 2002.\n\n" +
              "USEPA. 2002b. Guidance for Comparing Background and Chemical Concentrations in Soil for CERCLA Sites.\n" +
              "EPA 540-R-01-003-OSWER 9285.7-41. September 2002.\n\n" +
              "U.S. Environmental Protection Agency (EPA). 2002c. RCRA Waste Sampling, Draft Technical Guidance – Planning, Implementation and Assessment.\n" +
              "EPA 530-D-02-002, 2002.\n\n" +
              "U.S. Environmental Protection Agency (EPA). 2006. Data Quality Assessment: Statistical Methods for Practitioners, EPA QA/G-9S. EPA/240/B-06/003. Office of Environmental Information, Washington, DC. Download from: http://www.epa.gov/quality/qs-docs/g9s-final.pdf\n\n",productName);


      }

      /// <summary>
      /// Shows one modal message box built from fixed text, with productName as caption; nothing is
      /// logged or changed.
      /// </summary>
      private void About_ProUCL_41()
      {
          MessageBox.Show("                                                                                                              ProUCL Version 4.1\n                                                                                                                (Version 4.1.01)\n\n" +
              "ProUCL 4.1, a statistical software package is an upgrade of all earlier versions of ProUCL. ProUCL 4.1 is equipped with statistical and graphical methods needed to address sampling and statistical issues described in various CERCLA and RCRA guidance documents listed below. Specifically, ProUCL 4.1 provides methods to address statistical issues originating from exposure and risk assessment projects; site (e.g., survey units, areas of concern, monitoring wells) versus background (e.g., reference area, upgradient wells) comparisons and evaluations studies; and groundwater monitoring applications. ProUCL provides parametric and nonparametric (including bootstrap methods) methods to compute various decision making statistics such as upper confidence limits (UCLs) of mean, percentiles; upper prediction limits (UPL) for future k (=1) observations, and upper tolerance limits (UTL) based upon full uncensored data sets and left-censored data sets consisting of nondetects (NDs) with multiple detection limits. In addition to simple substitution methods, Kaplan-Meier (KM) method and Regression on Order Statistics (ROS) methods are also available in ProUCL to compute various decision-making statistics. ProUCL 4.1 can also compute parametric UPLs and UTLs based upon gamma distributed data sets.\n\n" +

              "ProUCL offers single sample (e.g., t-test, Sign test, test for proportions) and two sample (e.g., t-test, Wilcoxon Rank Sum (WRS) test, Gehan and Quantile tests) hypotheses testing approaches for both full uncensored data sets and for data sets consisting of NDs with multiple detection limits (e.g., Gehan test). Two sample hypotheses testing approaches are used to: perform reference area versus site area comparisons; compare concentrations of two or more site areas of concern (AOCs); and compare concentrations of two or more monitoring wells (MWs). Single sample tests (e.g., Sign test, proportion test) and upper limits such as UTLs and UPLs can be used to perform intra-well comparisons as described in RCRA documents. Two new modules: ANOVA and Trend Tests have been incorporated in ProUCL 4.1. Oneway ANOVA is used to perform inter-well comparisons. Trend tests module has Mann-Kendall and Theil-Sen tests; Ordinary Least Squares (OLS) regression; and time series plots which can be used to identify trends in groundwater monitoring projects.\n\n" +

              "The Sample Size determination module of ProUCL 4.1 has a straight forward mechanism to enter the desired/pre-specified decision parameters and DQOs needed to compute minimum sample size(s) for the selected statistical application including estimation of mean, single and two sample hypothesis testing approaches. Both parametric (e.g., for t-tests) and nonparametric (e.g., Sign test, test for proportions, WRS test) sample size determination methods as described in CERCLA, RCRA, and MARSIMM guidance documents are available in ProUCL 4.1. ProUCL 4.1 also has the sample size determination methods for acceptance sampling used in RCRA applications such as sampling of drums consisting of hazardous waste.\n\n" +

              "US EPA, U.S. Nuclear Regulatory Commission, et al. (2000). Multi Agency Radiation Survey and Site Investigation Manual (MARSSIM). Revision 1. EPA 402-R-97-016.  http://www.epa.gov/radiation/marssim/\n\n" +
              "USEPA(2002a). Guidance for Comparing Background and Chemical Concentrations in Soil for CERCLA Sites. EPA 540-R-01-003-OSWER 9285.7-41.\n\n" +
              "USEPA (2002b). Calculating Upper Confidence Limits for Exposure Point Concentrations at Hazardous Waste Sites. OSWER 9285.6-10.\n\n" +
              "USEPA (2002c). RCRA Waste Sampling, Draft Technical Guidance – Planning, Implementation and Assessment. EPA 530-D-02-002.\n\n" +
              "USEPA (2006). Data Quality Assessment: Statistical Methods for Practitioners, EPA QA/G-9S. EPA/240/B-06/003. http://www.epa.gov/quality/qs-docs/g9s-final.pdf\n\n" +
              "USEPA (2009). Statistical Analysis of Groundwater Monitoring Data at RCRA Facilities. EPA/530/R-09-007 http://www.epa.gov/osw/hazard/correctiveaction/resources/guidance/sitechar/gwstats/unified-guid.pdf\n\n",productName);

      }


      private void CyriRelForm_Load(object sender, System.EventArgs e)
      {
          // Created on Load rather than in the constructor, by which point the generator already
          // holds this form. The fixed name needs no uniqueness check because no window has been
          // listed yet.
          Worksheet ws = (Worksheet)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.WORKSHEET, "WorkSheet");
          ws.Show();
          BlockA.LogMessage.LogInformation("worksheet.wst created!");
      }

      private void menuLogPanelClearAll_Click(object sender, System.EventArgs e)
      {
          // Clears only the log panel text. The navigation list and open windows are untouched.
          richTextBox1.Clear();
      }

      /// <summary>
      /// Shows fixed contact text in a modal box with productName as caption; nothing is read,
      /// logged or changed.
      /// </summary>
      private void menuTechnicalSupport_Click(object sender, System.EventArgs e)
      {
        MessageBox.Show("               Technical Support\n                 (Version 4.1.01)\n\nJordan Ellis\nHazardous Substances Technical Liaison\nUS EPA, Region 4\n100 Example Street\nSample City, ST  00000\nTelephone: (555) 010-0100\nFax: (555) 010-0101\nE-mail: support@techsupport.example\n\n", productName);

      }

      /// <summary>
      /// Imports every sheet of one chosen workbook into its own worksheet window, stopping at the
      /// first index for which ImportExcel returns false, then logs how many sheets were imported.
      /// </summary>
      private void menuLoadExcelData_Click(object sender, System.EventArgs e)
      {
          string szSrcExcelFile;
          string szSourceName;
          // Serves both as the sheet index passed to ImportExcel and as the running count logged
          // after the loop.
          int ExcelSheetIndex = 0;
          // Overwritten by the first ImportExcel call before the loop condition is ever read.
          bool anotherRun = true;
          //loop this xls
          szSrcExcelFile = this.GetExcelFileDialog();

          // GetExcelFileDialog reports cancel and failure as these exact strings, not as null, so
          // the texts here must match the ones returned there.
          if (szSrcExcelFile == "Operation Canceled by User")
          {
              BlockA.LogMessage.LogInformation("Load Excel File Operation Canceled by User");
              return;
          }

          if (szSrcExcelFile == "Unable to open file")
          {
              BlockA.LogMessage.LogError("Unable to Open Excel File");
              return;
          }

          // The body runs at least once and always starts at sheet index 0.
          do
          {
              // Set again on every pass, and stays true through all passes until it is cleared
              // after the loop.
              IMPORT_EXCELL_FLAG = true;       //hack for Change outputname
              // Drops the last four characters, the ".xls" the dialog filter asks for, so
              // "C:\data\site.xls" becomes "C:\data\site".
              szSourceName = szSrcExcelFile.Substring(0, szSrcExcelFile.Length - 4);
              string DestExcelFile;
              Worksheet ws = (Worksheet)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.WORKSHEET, szSourceName);
              // This window is never shown. Its handle is made so that ws.Close() below runs the
              // worksheet's Closing and Closed handlers, which take its navigation entry out; Close()
              // on a window without a handle only disposes it.
              IntPtr handle = ws.Handle;
              //load data
              anotherRun = ws.ImportExcel(ExcelSheetIndex, szSrcExcelFile, out DestExcelFile);
              // A false result ends the loop after closing the window, so nothing from this index
              // is shown.
              if (anotherRun == false)
              {

                  // Closing here leaves no window for this index, and the loop ends because
                  // anotherRun is false.
                  ws.Close();
              }
              else
              {
                  // The first ImportExcel only yields the destination name of the sheet. That
                  // window is closed and a new one is created under DestExcelFile so its title
                  // matches, and the same sheet index is imported again into it.
                  ws.Close();
                  // Named with the destination name from the first import, so the title and
                  // navigation entry match the imported sheet.
                  Worksheet ws1 = (Worksheet)WindowGenerator.GetInstance().CreateWindow(WINDOW_TYPE.WORKSHEET, DestExcelFile);
                  string DestExcelFile1;
                  // Its result is not checked; whether the loop continues was already decided by
                  // the first import of this index.
                  ws1.ImportExcel(ExcelSheetIndex, szSrcExcelFile, out DestExcelFile1);
                  BlockA.LogMessage.LogInformation("Worksheet " + DestExcelFile1 + " was imported into " + DestExcelFile1 + ".wst");
                  ws1.Show();
                  ws1.Update_Worksheet_Menu();
                  ws1.Focus();
                  // Counts imported sheets, so after the loop it equals the number shown. For
                  // example, indices 0, 1 and 2 import, index 3 returns false, and the log reports
                  // 3.
                  ExcelSheetIndex++;
              }
          }while (anotherRun == true);

          // Cleared once the loop has ended, after the last window for this workbook has been
          // created.
          IMPORT_EXCELL_FLAG = false;       //hack for Change outputname
          BlockA.LogMessage.LogInformation(ExcelSheetIndex.ToString() + " Sheets from " + szSrcExcelFile + " were imported!");
      }

      /// <summary>
      /// Asks for one .xls file. It returns the chosen path on OK and one of two fixed texts
      /// otherwise, never null, so callers must compare the texts instead of testing for null.
      /// </summary>
      public string GetExcelFileDialog()
      {

          OpenFileDialog openDialog = new OpenFileDialog();
          // A single filter, so only .xls files are listed, which the caller's four-character trim
          // relies on.
          openDialog.Filter = "excel files (*.xls)|*.xls";
          openDialog.FilterIndex = 0;
          openDialog.CheckPathExists = true;
          openDialog.CheckFileExists = true;
          openDialog.DereferenceLinks = true;
          openDialog.Multiselect = false;           //one file at a time
          openDialog.Title = "Import Excel from file";
          openDialog.RestoreDirectory = false;
          // Stored so the result can be compared against both OK and Cancel without showing the
          // dialog twice.
          DialogResult openStatus = openDialog.ShowDialog();
          if (openStatus == DialogResult.OK)
          {
              // file was selected by user
              return openDialog.FileName;
          }
          // Cancel gets its own text. Any other result except OK is reported as "Unable to open
          // file", and callers compare both strings literally.
          if (openStatus == DialogResult.Cancel)
          {
              return "Operation Canceled by User";
          }
          return "Unable to open file";
      }

      private void menuStatHelp_Click(object sender, System.EventArgs e)
      {
        // The help file is looked for in the executable's folder.
        // If that file is absent, an error is logged instead of starting a process.
        string s = System.Windows.Forms.Application.ExecutablePath;
        // GetDirectoryName drops the executable's own file name, so the help file is expected
        // beside the program.
        string f = Path.Combine(Path.GetDirectoryName(s), "ProUCL_Help.chm");
        // File.Exists returns false for a missing file and also for a path it cannot check, so
        // both cases log the error below.
        if (File.Exists(f))
        {
          // Opens the .chm with whatever program the shell associates with that type.
          Process.Start(f);
        }
        else
        {
          // Logged to the log panel instead of a message box, so the user keeps working without a
          // dialog.
          BlockA.LogMessage.LogError("Unable to Open Help File");
        }


      }

    }


}
